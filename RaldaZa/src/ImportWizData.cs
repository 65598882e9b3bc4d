/*
 * Plain value type pairing a ZenviNex.lorsaTecHead with a group-name string; assignment copies
 * both fields.
 */
using System.Data.OleDb;

namespace RaldaZa
{
    public struct ImportWizData
    {
        public ZenviNex.lorsaTecHead LastImportHead;
        public string LastImportGroupName;
    }
}
