namespace Telsadex.BelvalixCore
{
    /// <summary>
    /// Program groups of the variable codes. Each value is the device assignment of its group:
    /// BELVALIX1120 is 1, BELVALIX1110 is 2 and BELVALIX1130 is 4.
    /// </summary>
    internal struct VarGroup
    {
        public const int Sys = 7;
        public const int Cal = 3;
        public const int Std = 3;
        public const int Cmd = 1;
        public const int Dfn = 4;
        public const int Msr = 4;
    }

    /// <summary>
    /// Device groups of the variable codes; the value is the step of the assignment.
    /// </summary>
    internal struct DeviceVarGroup
    {
        public const int Sys = 0;
        public const int Cal = 1;
        public const int Cfg = 2;
    }

    /// <summary>
    /// Categories of the variable codes. Each value is the operation code that writes
    /// (Configuration) or reads (System) the variable.
    /// </summary>
    internal struct VarCategory
    {
        public const int Configuration = 8;
        public const int System = 12;
        public const int CalibrationConfiguration = 91;
        public const int CalibrationSystem = 92;
        public const int GeometryConfiguration = 98;
        public const int GeometrySystem = 97;
    }
}
