/*
 * Operation codes for the Belvalix device protocol, kept as int constants. Each constant carries a
 * DeviceAssignOpCode attribute: the first argument is the device mask, the second is 0 on every
 * entry, and the third repeats the constant's own value. Attributes on const fields can only be
 * read by reflection over this struct's fields, so the mask never travels with the int itself.
 */
namespace Telsadex.BelvalixCore
{
    /// <summary>
    /// Each constant is an operation code, and its attribute names the devices that know it:
    /// BELVALIX1120 is 1, BELVALIX1110 is 2 and BELVALIX1130 is 4, combined with OR.
    /// </summary>
    internal struct BelvalixOpCode
    {
        /// <summary>
        /// Mask 3 is 1 | 2, so BELVALIX1120 and BELVALIX1110 accept this code and BELVALIX1130 does
        /// not. The same mask recurs on several entries below.
        /// </summary>
        [DeviceAssignOpCode(3, 0, 1)]
        public const int MeasureValue = 1;

        /// <summary>
        /// Mask 4 limits this code to BELVALIX1130 alone.
        /// </summary>
        [DeviceAssignOpCode(4, 0, 2)]
        public const int AdvancedMeasureValue = 2;

        /// <summary>
        /// Mask 7 is 1 | 2 | 4, so all three listed devices accept this code.
        /// </summary>
        [DeviceAssignOpCode(7, 0, 4)]
        public const int MeasureADC = 4;

        [DeviceAssignOpCode(4, 0, 6)]
        public const int SetAutoSend = 6;

        [DeviceAssignOpCode(7, 0, 8)]
        public const int SetFlash = 8;

        [DeviceAssignOpCode(7, 0, 12)]
        public const int GetFlash = 12;

        [DeviceAssignOpCode(7, 0, 16)]
        public const int GetDeviceEssentials = 16;

        [DeviceAssignOpCode(7, 0, 20)]
        public const int GetDeviceDetails = 20;

        [DeviceAssignOpCode(3, 0, 24)]
        public const int GetAxAll = 24;

        [DeviceAssignOpCode(7, 0, 28)]
        public const int GetIsOnStandard = 28;

        /// <summary>
        /// The third argument is 31, the same as the constant, as on every entry; keep the two
        /// values equal when one of them changes.
        /// </summary>
        [DeviceAssignOpCode(4, 0, 31)]
        public const int GetMeasureMode = 31;

        [DeviceAssignOpCode(3, 0, 32)]
        public const int UpdateCounters = 32;

        [DeviceAssignOpCode(7, 0, 36)]
        public const int MeasureTemp = 36;

        [DeviceAssignOpCode(3, 0, 40)]
        public const int AxLedOn = 40;

        [DeviceAssignOpCode(3, 0, 44)]
        public const int AxLedOff = 44;

        [DeviceAssignOpCode(3, 0, 48)]
        public const int ControlLEDOn = 48;

        [DeviceAssignOpCode(3, 0, 52)]
        public const int ControlLEDOff = 52;

        [DeviceAssignOpCode(7, 0, 56)]
        public const int Error = 56;

        [DeviceAssignOpCode(3, 0, 60)]
        public const int GetEvent = 60;

        [DeviceAssignOpCode(3, 0, 68)]
        public const int ResetDACValue = 68;

        [DeviceAssignOpCode(4, 0, 70)]
        public const int AdvancedUserCalibration = 70;

        [DeviceAssignOpCode(3, 0, 72)]
        public const int Calibrate = 72;

        /// <summary>
        /// Mask 6 is 2 | 4: BELVALIX1110 and BELVALIX1130 accept this code, but BELVALIX1120 does
        /// not.
        /// </summary>
        [DeviceAssignOpCode(6, 0, 76)]
        public const int UpdateLanguage = 76;

        [DeviceAssignOpCode(4, 0, 78)]
        public const int AcceptUserCalibration = 78;

        [DeviceAssignOpCode(7, 0, 80)]
        public const int SetDateTime = 80;

        [DeviceAssignOpCode(7, 0, 84)]
        public const int GetDateTime = 84;

        [DeviceAssignOpCode(6, 0, 88)]
        public const int ClearFRAM = 88;

        [DeviceAssignOpCode(4, 0, 90)]
        public const int GetVLEDDebugData = 90;

        [DeviceAssignOpCode(4, 0, 91)]
        public const int SetCalibrationData = 91;

        [DeviceAssignOpCode(6, 0, 92)]
        public const int GetCalibrationData = 92;

        [DeviceAssignOpCode(6, 0, 96)]
        public const int GetLanguageEssentials = 96;

        [DeviceAssignOpCode(4, 0, 97)]
        public const int GetGeometrieFileData = 97;

        [DeviceAssignOpCode(4, 0, 98)]
        public const int SetGeometrieFileData = 98;

        [DeviceAssignOpCode(4, 0, 105)]
        public const int SetUserRole = 105;

        [DeviceAssignOpCode(4, 0, 111)]
        public const int GetUserRole = 111;

        [DeviceAssignOpCode(4, 0, 112)]
        public const int ResetUserRole = 112;
    }
}
