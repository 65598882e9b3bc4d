using System;

namespace Telsadex.BelvalixCore
{
    internal enum BelvalixComType
    {
        Hid,
        Rs,
        Cp210x
    }

    [Flags]
    internal enum BelvalixDeviceType
    {
        None = 0,
        BELVALIX1120 = 1,
        BELVALIX1110 = 2,
        BELVALIX1130 = 4
    }

    internal enum BelvalixUserRole
    {
        User = 0,
        CalUser,
        PowerUser,
        Admin
    }

    /// <summary>
    /// The roles are sent to the BELVALIX1130 by their names.
    /// </summary>
    internal enum BelvalixUserRoleBelvalix1130
    {
        User = 0,
        CalUser,
        FactAdmin,
        Admin
    }

    internal enum BelvalixHeadDataLevel
    {
        Basic,
        Full
    }

    internal enum BelvalixErrorCode2
    {
        CheckSum = 255
    }

    /// <summary>
    /// Error replies carry the code in field 3 and the detail in field 4, e.g. "56|sn|tid|1900|10".
    /// </summary>
    internal enum ErrorCode1110
    {
        NoRights = 402,
        Calibration = 1900
    }

    internal enum ErrorDetail1110
    {
        NotOnStandard = 10
    }

    internal enum ErrorCode1120
    {
        NoRights = 402,
        Calibration = 1900
    }

    internal enum ErrorDetail1120
    {
        NotOnStandard = 10
    }

    internal enum ErrorCode1130
    {
        NoRights = 402,
        VarCodeNotFound = 404,
        OpCodeNotFound = 405,
        Calibration = 1900
    }
}
