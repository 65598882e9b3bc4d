namespace RenlaTia
{
    /// <summary>
    /// What HidNativeCom needs to find and open one HID device.
    /// </summary>
    public class HidNativeInfo
    {
        public string DevicePath { get; set; }

        public ushort Vid { get; set; }

        public ushort Pid { get; set; }

        /// <summary>
        /// Milliseconds a blocking read waits for a report.
        /// </summary>
        public uint TimeoutRead { get; set; }
    }
}
