namespace Telsadex.ComCP2110
{
    /// <summary>
    /// Path and UART settings of one CP2110 device; the byte codes are those of the CP2110 library.
    /// </summary>
    internal class Cp2110Info
    {
        public ushort Vid { get; set; }
        public ushort Pid { get; set; }
        public string DevicePath { get; set; }
        public uint BaudRate { get; set; }
        public byte DataBits { get; set; }
        public byte Parity { get; set; }
        public byte StopBits { get; set; }
        public byte FlowControl { get; set; }
        public uint TimeoutRead { get; set; }
    }
}
