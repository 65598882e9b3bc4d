/*
 * Empty type holding only a parameterless constructor and no other members.
 */
namespace ZenviNex
{
    public class lorsaTecMethod
    {
        public lorsaTecMethod()
        {
        }
    }
}
