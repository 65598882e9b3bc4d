namespace Telsadex.ComCP210x
{
    /// <summary>
    /// Path and line settings of one device behind a CP210x bridge.
    /// </summary>
    internal class Cp210xInfo
    {
        public ushort Vid { get; set; }
        public ushort Pid { get; set; }
        public string DevicePath { get; set; }
        public int Baudrate { get; set; }
        public int LineControl { get; set; }
        public int TimeoutRead { get; set; }
    }
}
