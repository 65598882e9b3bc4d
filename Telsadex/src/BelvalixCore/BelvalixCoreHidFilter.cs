/*
 * Builds the default device filter of three VID/PID strings. All three share vendor 0x1781 and use
 * product IDs 0x07F9, 0x07F8 and 0x07FD.
 */
using System;

namespace Telsadex.BelvalixCore
{
    internal struct BelvalixCoreHidFilter
    {
        private const string cVidPid = "VID_{0}&PID_{1}";
        private const string cToHexHigherCase4Digit = "X4";
        public string[] GetDefaultFilter()
        {
            string[] ret = new string[3];
            // X4 gives four uppercase hex digits, so 0x07F9 becomes "07F9" and this entry reads
            // "VID_1781&PID_07F9".
            ret[0] = String.Format(cVidPid, ((UInt16)0x1781).ToString(cToHexHigherCase4Digit), ((UInt16)0x07F9).ToString(cToHexHigherCase4Digit));
            ret[1] = String.Format(cVidPid, ((UInt16)0x1781).ToString(cToHexHigherCase4Digit), ((UInt16)0x07F8).ToString(cToHexHigherCase4Digit));
            ret[2] = String.Format(cVidPid, ((UInt16)0x1781).ToString(cToHexHigherCase4Digit), ((UInt16)0x07FD).ToString(cToHexHigherCase4Digit));
            return ret;
        }
    }
}
