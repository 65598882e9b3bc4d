namespace DordaVik
{
    /// <summary>
    /// Timer for measurement series; Elapsed runs on a pool thread every Interval milliseconds
    /// between Start and Stop.
    /// </summary>
    public class lorsaTecTimer : System.Timers.Timer
    {
    }
}
