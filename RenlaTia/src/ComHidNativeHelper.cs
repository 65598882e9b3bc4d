/*
 * Finds attached HID devices whose device path contains a given vendor and product id and returns
 * their paths with those ids. The ids are formatted as lowercase four-digit hex, so 0x1775 and
 * 0x07FD give the search text vid_1775&pid_07fd.
 */
using System.Linq;

namespace RenlaTia
{
    public class ComHidNativeHelper
    {
        private const string cVidPid = @"vid_{0}&pid_{1}";
        private const string cToHexLowerCase4Digit = @"x4"; 

        public HidNativeInfo[] GetDevices(ushort vid, ushort pid)
        {
            var vidPidText = string.Format(cVidPid, vid.ToString(cToHexLowerCase4Digit), pid.ToString(cToHexLowerCase4Digit));
            HidDevice[] devices = HidDevices.Enumerate().ToArray();
            // Devices with a null path are skipped, and the match is a case-sensitive substring
            // test.
            var foundDevices = devices.Select(q => new { q, s = q.DevicePath })
                .Where(a => (a.s != null) && (a.s.Contains(vidPidText)));
            var select = foundDevices.Select(a =>
                {
                    var info = new HidNativeInfo()
                    {
                        DevicePath = a.s,
                        Vid = vid,
                        Pid = pid,
                    };
                    return info;
                }
            );
            var array = select.ToArray();
            return array;
        }
    }
}
