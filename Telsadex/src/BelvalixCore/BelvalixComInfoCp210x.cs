/*
 * Holds the connection settings for a device reached through a CP210x bridge: vendor and product
 * IDs, device path, baud rate, line control and read timeout, all assigned once by the
 * constructor.
 */
namespace Telsadex.BelvalixCore
{
    internal class BelvalixComInfoCp210x : IComInfo
    {
        public BelvalixComInfoCp210x(ushort vid, ushort pid, string devpath,
                      int baudrate, int linecontrol, int timeoutread)
        {
            SetDeviceInfoHidData(BelvalixComType.Cp210x, vid, pid, devpath, baudrate, linecontrol, timeoutread);
        }

        public BelvalixComType ComType { get; private set; }
        public string DevicePath { get; private set; }
        public ushort Vid { get; private set; }
        public ushort Pid { get; private set; }
        /// <summary>
        /// Baud rate and line control keep public setters and can change after construction; the
        /// other values cannot.
        /// </summary>
        public int Baudrate { get; set; }
        public int LineControl { get; set; }
        public int TimeoutRead { get; private set; }

        private void SetDeviceInfoHidData(BelvalixComType comType, ushort vid, ushort pid, string devpath,
                                 int baudrate, int linecontrol, int timeoutread)
        {
            ComType = BelvalixComType.Cp210x;
            Vid = vid;
            Pid = pid;
            DevicePath = devpath;
            Baudrate = baudrate;
            LineControl = linecontrol;
            TimeoutRead = timeoutread;
        }
    }
}
