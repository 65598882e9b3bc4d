using System;
using System.Linq;
using RenlaTia;

namespace Telsadex.ComHidNative
{
    using System.IO.Ports;

    /// <summary>
    /// ComHidNative Helper Class.
    /// </summary> 
    internal class ComHidNativeHelper
    {
        #region Consructor

        /// <summary>
        /// Constructs the object.
        /// </summary>
        public ComHidNativeHelper()
        { 
        }

        #endregion

        #region Private Constants

        /// <summary>
        /// VID/PID String Format.
        /// </summary>
        private const string cVidPid = @"vid_{0}&pid_{1}";

        /// <summary>
        /// Byte Format to convert to a hexadecimal lower-case 4-digit string.
        /// </summary>
        private const string cToHexLowerCase4Digit = "x4";

        #endregion

        #region Method

        /// <summary>
        /// Get Com device information. This method is mainly used when the object is open the first time.
        /// </summary>
        /// <param name="vid">The VID of the device.</param>
        /// <param name="pid">The PID of the device.</param>
        /// <returns>Returns a device infomation array.</returns>
        public HidNativeInfo[] GetDevices(UInt16 vid, UInt16 pid)
        {
            // For example, vid 0x1771 and pid 0x07fd give "vid_1771&pid_07fd". Contains is
            // case-sensitive, so the lower-case, zero-padded form must match the path text
            // exactly.
            string phrase = string.Format(cVidPid, vid.ToString(cToHexLowerCase4Digit), pid.ToString(cToHexLowerCase4Digit));

            // Gives an empty array when no path matches. Vid and Pid come from the arguments and
            // are not read from the device.
            return HidDevices.Enumerate().ToArray()
                    .Select(q => new { q, s = q.DevicePath })
                    .Where(a => a.s != null && a.s.Contains(phrase)).
                    Select(a => new HidNativeInfo()
                    {
                        DevicePath = a.s,
                        Vid = vid,
                        Pid = pid
                    }).ToArray();
        }

        #endregion
    }
}
