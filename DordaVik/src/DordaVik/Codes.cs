/*
 * Gives names to the numbers used when talking to the device, split into nested classes of
 * constants, so callers write Codes.OpCode.GetFlash or Codes.VarCode.SerialNo instead of raw
 * values. OpCode holds command codes. VarCode holds device-wide variable numbers. AngleVarCode and
 * AngleVarCodeBelvalix1120 hold per-angle variable numbers whose upper range differs by device
 * version. AngleBinary and ErrorCodes are bit masks, combined with OR and tested with AND, while
 * ControlLED and VersionIDs are plain values. Nothing here holds state, and every member is a
 * compile-time constant.
 */
namespace DordaVik
{
    /// <summary>
    /// Codes has no members of its own and only serves as the outer name for the nested constant
    /// classes.
    /// </summary>
    public class Codes
    {
        #region "OpCodes"
        /// <summary>
        /// Because these are const, their values are copied into each calling assembly at compile
        /// time, so changing one here requires every assembly that uses it to be rebuilt.
        /// </summary>
        public class OpCode //USBHid Opcodes
        {
            /// <summary>
            /// The values are neither sequential nor in numeric order (MeasureTemp 0x24 sits among
            /// values below 0x10), so look a code up by name rather than assuming its neighbours.
            /// </summary>
            public const int MeasureValue = 0x01;
            public const int AdvancedMeasureValue = 0x02;
            public const int MeasureADC = 0x04;
            public const int SetAutoSend = 0x06;
            public const int MeasureTemp = 0x24;
            public const int SetFlash = 0x08;
            public const int GetFlash = 0x0C;
            public const int GetDeviceEssentials = 0x10;
            public const int GetDeviceDetails = 0x14;
            public const int GetAxAll = 0x18;
            public const int GetIsOnStandard = 0x1C;
            public const int GetMeasureMode = 0x1F;
            public const int UpdateCounters = 0x20;
            public const int AxLedOn = 0x28;
            public const int AxLedOff = 0x2C;
            public const int ControlLEDOn = 0x30;
            public const int ControlLEDOff = 0x34;
            public const int Error = 0x38;
            public const int GetEvent = 0x3C;
            public const int ResetDACValue = 0x44;
            public const int AdvancedUserCalibration = 0x46;
            public const int Calibrate = 0x48;
            public const int UpdateLanguage = 0x4C;
            public const int AcceptUserCalibration = 0x4E;
            public const int SetDateTime = 0x50;
            public const int GetDateTime = 0x54;
            public const int ClearFRAM = 0x58;
            public const int SetCalibrationData = 0x5B;
            public const int GetCalibrationData = 0x5C;
            public const int FileTransfer = 0x5C;
            public const int GetLanguageEssentials = 0x60;
            public const int GetGeometrieFileData = 0x61;
            public const int SetUserRole = 0x69;
        }
        #endregion

        #region "Global"
        /// <summary>
        /// Variable numbers fall into blocks that start at round decimal values: 0x190 is 400,
        /// 0x1F4 is 500, 0x258 is 600, 0x2BC is 700 and 0x618 is 1560. Each block leaves unused
        /// numbers after its last entry.
        /// </summary>
        public class VarCode
        {
            /// <summary>
            /// Retrieves manufacturer ID
            /// </summary>
            public const int Manufacturer = 0x190;

            /// <summary>
            /// Retrieves the customer ID
            /// </summary>
            public const int Customer = 0x191;

            /// <summary>
            /// Retrieves the device name
            /// </summary>
            public const int DeviceName = 0x192;

            /// <summary>
            /// Retrieves the device version
            /// </summary>
            public const int DeviceVersion = 0x193;

            /// <summary>
            /// Retrieves the product name
            /// </summary>
            public const int DeviceSpeciality = 0x194;

            /// <summary>
            /// Retrieves the friendly name
            /// </summary>
            public const int FriendlyName = 0x195;

            /// <summary>
            /// Retrieves the expiry date
            /// </summary>
            public const int ExpiryDate = 0x196;

            /// <summary>
            /// Retrieves the device firmware version
            /// </summary>
            public const int OS = 0x197;

            /// <summary>
            /// Retrieves the product password
            /// </summary>
            public const int PW = 0x198;

            /// <summary>
            /// Retrieves a device error
            /// </summary>
            public const int Error = 0x199;

            /// <summary>
            /// Retrieves the firmware version
            /// </summary>
            public const int FirmwareVersion = 0x19A;

            /// <summary>
            /// HLed through Angles continue the 0x190 block without gaps and end at 0x1A1, decimal
            /// 417.
            /// </summary>
            public const int HLed = 0x19B;
            public const int Hsens = 0x19C;
            public const int HPSoC = 0x19D;
            public const int HPCB = 0x19E;
            public const int HUSB = 0x19F;
            public const int Hmech = 0x1A0;
            public const int Angles = 0x1A1;

            /// <summary>
            /// Retrieves the serial number
            /// </summary>
            public const int SerialNo = 0x1F4;
            /// <summary>
            /// IgnoreStandard through StandardSerialNo follow SerialNo contiguously, from 0x1F5 to
            /// 0x1FB.
            /// </summary>
            public const int IgnoreStandard = 0x1F5;
            public const int ADCReadingCount = 0x1F6;
            public const int AnglesBinary = 0x1F7;
            public const int CalInProgress = 0x1F8;
            public const int TempOffset = 0x1F9;
            public const int TempDelay = 0x1FA;
            public const int StandardSerialNo = 0x1FB;
            /// <summary>
            /// The 0x258 block, decimal 600, holds the four Is flags, numbered 0x258 to 0x25B.
            /// </summary>
            public const int IsLocked = 0x258;
            public const int IsHMILocked = 0x259;
            public const int IsOnStandard = 0x25A;
            public const int IsBusy = 0x25B;
            /// <summary>
            /// The 0x2BC block, decimal 700, runs to 0x2CF but skips 0x2CC and 0x2CE, so those two
            /// numbers are unassigned in this class.
            /// </summary>
            public const int ComMode = 0x2BC;
            public const int SupportedComModes = 0x2BD;
            public const int MeasureType = 0x2BE;
            public const int StatisticMode = 0x2BF;
            public const int SaveMode = 0x2C0;
            public const int EnableBuzzer = 0x2C1;
            public const int ActivAngles = 0x2C2;
            public const int RFID = 0x2C3;
            public const int AutoPowerOffTime = 0x2C4;
            public const int EnableAutoPowerOff = 0x2C5;
            public const int MeasurementIntervalTime = 0x2C6;
            public const int NumberOfMeasurements = 0x2C7;
            public const int MaxCountsSinceCal = 0x2C8;
            public const int DisplayContrast = 0x2C9;
            public const int DisplayOrientation = 0x2CA;
            public const int ActiveLanguage = 0x2CB;
            public const int AutodiagnoseTolerance = 0x2CD;
            public const int NumberOfLanguages = 0x2CF;
            public const int IsCalFactReminder = 0x2D0;
            /// <summary>
            /// Unit and RecentlySwitchTo open a separate block at 0x618, decimal 1560.
            /// </summary>
            public const int Unit = 0x618;
            public const int RecentlySwitchTo = 0x619;
        }
        #endregion

        #region "Angle"
        /// <summary>
        /// All numbers here stay at or below 0x48, well under VarCode's lowest value 0x190, so an
        /// angle variable number never equals a device-wide one.
        /// </summary>
        public class AngleVarCode
        {
            /// <summary>
            /// AxCounter is listed first, but its value 0x15 belongs numerically after
            /// AxCalFactTemp (0x0C). No member of this class uses 0x0D to 0x14.
            /// </summary>
            public const int AxCounter = 0x15;
            public const int AxRefValue = 0x0;
            public const int AxFaulty = 0x1;
            public const int AxCalStandName = 0x2;
            public const int AxCal2StandName = 0x3;
            public const int AxCalTolerance = 0x4;
            public const int AxCalDate = 0x5;
            public const int AxCalInterval = 0x6;
            public const int AxCalTemp = 0x7;
            public const int AxCalTempTolerance = 0x8;
            public const int AxCalFactValue = 0x9;
            public const int AxCalFactDate = 0x0A;
            public const int AxCalFactInterval = 0x0B;
            public const int AxCalFactTemp = 0x0C;
            /// <summary>
            /// From AxCounter (0x15) through AxSetGainTaps, the numbers run without gaps up to
            /// 0x28.
            /// </summary>
            public const int AxRangeFactor = 0x16;
            public const int AxCalOffset = 0x17;
            public const int AxCalValue = 0x18;
            public const int AxCalStandValue = 0x19;
            public const int AxCal2StandValue = 0x1A;
            public const int AxCalCounter = 0x1B;
            public const int AxCalFactCounter = 0x1C;
            public const int AxCalFactVarA = 0x1D;
            public const int AxCalFactVarB = 0x1E;
            public const int AxCal2Standard = 0x1F;
            public const int AxCountAtLastCal = 0x20;
            public const int AxLedSetCurrent = 0x21;
            public const int AxMeasureMode = 0x22;
            public const int AxTempCompensation = 0x23;
            public const int AxMaxdGU = 0x24;
            public const int AxXtendThreshold = 0x25;
            /// <summary>
            /// From 0x26 to 0x47 these values mean something else on a 1120 device; see
            /// AngleVarCodeBelvalix1120.
            /// </summary>
            public const int AxName = 0x26;
            public const int AxCalDeviation = 0x27;
            public const int AxSetGainTaps = 0x28;
            /// <summary>
            /// AxCalBaseValue at 0x48 lies just past the end of the range that the 1120 table
            /// redefines, so no AngleVarCodeBelvalix1120 entry shares its number.
            /// </summary>
            public const int AxCalBaseValue = 0x48;
        }

        /// <summary>
        /// Reuses 0x26 to 0x47, where AngleVarCode has only AxName, AxCalDeviation and
        /// AxSetGainTaps, for line-fit settings: an enable flag, a length, and sixteen
        /// interpolation and deviation pairs.
        /// </summary>
        public class AngleVarCodeBelvalix1120
        {
            public const int AxLineFitEnable = 0x26;
            public const int AxLineFitLength = 0x27;
            /// <summary>
            /// Pair n uses Interpoly at 0x28 + 2n and Deviation at 0x29 + 2n. For n = 15 that gives
            /// 0x46 and 0x47, the last numbers of the range.
            /// </summary>
            public const int AxLineFitInterpoly0 = 0x28;
            public const int AxLineFitDeviation0 = 0x29;
            public const int AxLineFitInterpoly1 = 0x2A;
            public const int AxLineFitDeviation1 = 0x2B;
            public const int AxLineFitInterpoly2 = 0x2C;
            public const int AxLineFitDeviation2 = 0x2D;
            public const int AxLineFitInterpoly3 = 0x2E;
            public const int AxLineFitDeviation3 = 0x2F;
            public const int AxLineFitInterpoly4 = 0x30;
            public const int AxLineFitDeviation4 = 0x31;
            public const int AxLineFitInterpoly5 = 0x32;
            public const int AxLineFitDeviation5 = 0x33;
            public const int AxLineFitInterpoly6 = 0x34;
            public const int AxLineFitDeviation6 = 0x35;
            public const int AxLineFitInterpoly7 = 0x36;
            public const int AxLineFitDeviation7 = 0x37;
            public const int AxLineFitInterpoly8 = 0x38;
            public const int AxLineFitDeviation8 = 0x39;
            public const int AxLineFitInterpoly9 = 0x3A;
            public const int AxLineFitDeviation9 = 0x3B;
            public const int AxLineFitInterpoly10 = 0x3C;
            public const int AxLineFitDeviation10 = 0x3D;
            public const int AxLineFitInterpoly11 = 0x3E;
            public const int AxLineFitDeviation11 = 0x3F;
            public const int AxLineFitInterpoly12 = 0x40;
            public const int AxLineFitDeviation12 = 0x41;
            public const int AxLineFitInterpoly13 = 0x42;
            public const int AxLineFitDeviation13 = 0x43;
            public const int AxLineFitInterpoly14 = 0x44;
            public const int AxLineFitDeviation14 = 0x45;
            public const int AxLineFitInterpoly15 = 0x46;
            public const int AxLineFitDeviation15 = 0x47;
        }
        #endregion

        // --------------------------------------------------------------------------
        #region "Angles"
        /// <summary>
        /// Is used to determine which angles are supported.
        /// Every angle has its own binary code and should be combined with OR
        /// </summary>
        public class AngleBinary
        {
            /// <summary>
            /// Each angle owns one bit, so a supported-angles value is tested with AND. For
            /// example, (value &amp; A2) != 0 is true when value is A1_A2_A3.
            /// </summary>
            public const int A1 = 0x01;
            public const int A2 = 0x02;
            public const int A3 = 0x04;

            /// <summary>
            /// The combined masks evaluate to A1_A2 = 0x03, A1_A3 = 0x05, A2_A3 = 0x06 and A1_A2_A3
            /// = 0x07, so every subset of two or more angles has a name.
            /// </summary>
            public const int A1_A2 = A1 | A2;
            public const int A1_A3 = A1 | A3;
            public const int A2_A3 = A2 | A3;
            public const int A1_A2_A3 = A1 | A2 | A3;
        }
        #endregion

        // --------------------------------------------------------------------------
        #region "LED"
        public class ControlLED
        {
            /// <summary>
            /// These are plain values 0 and 1, not bit flags, so they cannot be combined with OR.
            /// </summary>
            public const int Green = 0;
            public const int Red = 1;
        }
        #endregion

        // --------------------------------------------------------------------------
        #region "VersionIDs"
        public class VersionIDs
        {
            /// <summary>
            /// The integer IDs are written in hex so their digits read like the model number.
            /// 0x1120 is 4384 in decimal, so ToString() gives "4384", while ToString("X") gives
            /// "1120", the value of the matching string constant.
            /// </summary>
            public const int VERSIONID_1120 = 0x1120;
            public const int VERSIONID_1110 = 0x1110;
            public const int VERSIONID_1130 = 0x1130;
            public const string VERSIONID_1120String = "1120";
            public const string VERSIONID_1110String = "1110";
            public const string VERSIONID_1130String = "1130";
        }
        #endregion

        // --------------------------------------------------------------------------
        #region "Error codes"
        public class ErrorCodes
        {
            // global flags
            public const int ERR_GLOBAL_BATTWARNING = 0x1000000;
            /// <summary>
            /// The global flags sit in bits 24 and 25, above the three per-angle bytes, so they can
            /// share one int with angle errors without clashing.
            /// </summary>
            public const int ERR_GLOBAL_FACTORYCAL = 0x2000000;

            // flags used in device errors for angles 1 .. 3
            public const int ERR_ADCOVERFLOW = 0x1;		// Overflow in den AD-Wandler
            /// <summary>
            /// The five per-angle flags occupy bits 0 to 4 of a byte. Each angle's byte is this
            /// same pattern shifted left by 0, 8 or 16 bits.
            /// </summary>
            public const int ERR_VALOVERFLOW = 0x2;		// Kipplagenbereich - Mess. außerhalb der 12 oder 60 Grad
            public const int ERR_CALOUTOFDATE = 0x4;	// zusätzlich errechnete Intervalldaten Ueberschritten
            public const int ERR_CALOVERDUE = 0x8;		// logische Intervalldaten Ueberschritten
            public const int ERR_TEMPLIMIT = 0x10;      // Temperatur Differenz zw. 0 und 50 Grad Grenzbereich erreicht


            // flags used in device errors for angle 1
            public const int ERR_A1_ADCOVERFLOW = ERR_ADCOVERFLOW;		            // Overflow in den AD-Wandler
            /// <summary>
            /// Angle 1 uses the unshifted byte, bits 0 to 7, so its constants equal the generic
            /// flags above.
            /// </summary>
            public const int ERR_A1_VALOVERFLOW = ERR_VALOVERFLOW;		            // Kipplagenbereich - Mess. außerhalb der 12 oder 60 Grad
            public const int ERR_A1_CALOUTOFDATE = ERR_CALOUTOFDATE;	            // zusätzlich errechnete Intervalldaten Ueberschritten
            public const int ERR_A1_CALOVERDUE = ERR_CALOVERDUE;		            // logische Intervalldaten Ueberschritten
            public const int ERR_A1_TEMPLIMIT = ERR_TEMPLIMIT;                      // Temperatur Differenz zw. 0 und 50 Grad Grenzbereich erreicht

            // flags used in device errors for angle 2
            public const int ERR_A2_ADCOVERFLOW = ERR_ADCOVERFLOW << 8;		// Overflow in den AD-Wandler
            /// <summary>
            /// Shifting by 8 moves angle 2 into bits 8 to 15. For example, ERR_A2_TEMPLIMIT is 0x10
            /// &lt;&lt; 8 = 0x1000, and (code &gt;&gt; 8) &amp; 0xFF gives back the generic flags
            /// for angle 2.
            /// </summary>
            public const int ERR_A2_VALOVERFLOW = ERR_VALOVERFLOW << 8;		// Kipplagenbereich - Mess. außerhalb der 12 oder 60 Grad
            public const int ERR_A2_CALOUTOFDATE = ERR_CALOUTOFDATE << 8;	// zusätzlich errechnete Intervalldaten Ueberschritten
            public const int ERR_A2_CALOVERDUE = ERR_CALOVERDUE << 8;		// logische Intervalldaten Ueberschritten
            public const int ERR_A2_TEMPLIMIT = ERR_TEMPLIMIT << 8;          // Temperatur Differenz zw. 0 und 50 Grad Grenzbereich erreicht

            // flags used in device errors for angle 3
            public const int ERR_A3_ADCOVERFLOW = ERR_ADCOVERFLOW << 16;		// Overflow in den AD-Wandler
            /// <summary>
            /// Shifting by 16 moves angle 3 into bits 16 to 23. For example, ERR_A3_CALOVERDUE is
            /// 0x8 &lt;&lt; 16 = 0x80000.
            /// </summary>
            public const int ERR_A3_VALOVERFLOW = ERR_VALOVERFLOW << 16;		// Kipplagenbereich - Mess. außerhalb der 12 oder 60 Grad
            public const int ERR_A3_CALOUTOFDATE = ERR_CALOUTOFDATE << 16;	// zusätzlich errechnete Intervalldaten Ueberschritten
            public const int ERR_A3_CALOVERDUE = ERR_CALOVERDUE << 16;		// logische Intervalldaten Ueberschritten
            public const int ERR_A3_TEMPLIMIT = ERR_TEMPLIMIT << 16;          // Temperatur Differenz zw. 0 und 50 Grad Grenzbereich erreicht

            /// <summary>
            /// These three are written as literals rather than built from the per-angle flags, so
            /// changing ERR_ADCOVERFLOW does not change them.
            /// </summary>
            public const int ERR_A1_ADCOVERFLOW_OLD = 0x4001;
            public const int ERR_A2_ADCOVERFLOW_OLD = 0x4002;
            public const int ERR_A3_ADCOVERFLOW_OLD = 0x4004;
        }
        #endregion

        // --------------------------------------------------------------------------

    }
}
