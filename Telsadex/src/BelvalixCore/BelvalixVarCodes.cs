/*
 * Defines integer codes for device variables as public const int fields. Each field carries a
 * DeviceAssignVarCode attribute whose arguments are, in order, a VarGroup value, a DeviceVarGroup
 * value, a number equal to the constant, a System.Type, a name string, two VarCategory values and,
 * on every Ax-prefixed entry, useVarArray: true. Codes are not unique across the struct: the same
 * number recurs under different group or category arguments, so a number alone does not single out
 * one entry. The #region blocks only arrange the source, and several of them follow fixed
 * arithmetic numbering layouts described below.
 */
namespace Telsadex.BelvalixCore
{
    using System;

    /// <summary>
    /// The struct declares only const fields, and C# makes const members static, so code reads them
    /// as BelvalixVarCodes.Name without creating an instance; being internal, the codes are visible
    /// only inside this assembly. A const is a compile-time constant, which is why the attributes
    /// further down may pass the very field they decorate as their code argument. Const values are
    /// substituted at each place they are used, so after renumbering an entry the whole assembly
    /// has to be rebuilt before every use sees the new value.
    /// </summary>
    internal struct BelvalixVarCodes
    {
        #region Axial member variables

        /// <summary>
        /// Codes 0 to 12 here, and 21 to 37 below, all pair VarGroup.Cal with DeviceVarGroup.Sys
        /// and set useVarArray; no constant in the struct takes 13 to 20. The same small numbers
        /// come back later under other group pairs: 1 and 2 for AxVLedA and AxVLedB under
        /// VarGroup.Dfn, and 38 for both AxName and AxLineFitEnable. Any lookup built on these
        /// codes has to compare the group arguments as well as the number to tell such entries
        /// apart.
        /// </summary>
        [DeviceAssignVarCode(VarGroup.Cal, DeviceVarGroup.Sys, 0, typeof(string), "RefValue", VarCategory.Configuration, VarCategory.System, useVarArray: true)]
        public const int AxRefValue = 0;

        [DeviceAssignVarCode(VarGroup.Cal, DeviceVarGroup.Sys, 1, typeof(string), "Faulty", VarCategory.Configuration, VarCategory.System, useVarArray: true)]
        public const int AxFaulty = 1;

        /// <summary>
        /// The Cal and Cal2 entries come in adjacent pairs: the stand names sit at 2 and 3 and the
        /// stand values at 25 and 26, so code that walks both sets can step from the first to the
        /// second by adding one.
        /// </summary>
        [DeviceAssignVarCode(VarGroup.Cal, DeviceVarGroup.Sys, 2, typeof(string), "CalStandName", VarCategory.Configuration, VarCategory.System, useVarArray: true)]
        public const int AxCalStandName = 2;

        [DeviceAssignVarCode(VarGroup.Cal, DeviceVarGroup.Sys, 3, typeof(string), "Cal2StandName", VarCategory.Configuration, VarCategory.System, useVarArray: true)]
        public const int AxCal2StandName = 3;

        [DeviceAssignVarCode(VarGroup.Cal, DeviceVarGroup.Sys, 4, typeof(string), "CalTolerance", VarCategory.Configuration, VarCategory.System, useVarArray: true)]
        public const int AxCalTolerance = 4;

        [DeviceAssignVarCode(VarGroup.Cal, DeviceVarGroup.Sys, 5, typeof(string), "CalDate", VarCategory.Configuration, VarCategory.System, useVarArray: true)]
        public const int AxCalDate = 5;

        [DeviceAssignVarCode(VarGroup.Cal, DeviceVarGroup.Sys, 6, typeof(string), "CalInterval", VarCategory.Configuration, VarCategory.System, useVarArray: true)]
        public const int AxCalInterval = 6;

        [DeviceAssignVarCode(VarGroup.Cal, DeviceVarGroup.Sys, 7, typeof(string), "CalTemp", VarCategory.Configuration, VarCategory.System, useVarArray: true)]
        public const int AxCalTemp = 7;

        [DeviceAssignVarCode(VarGroup.Cal, DeviceVarGroup.Sys, 8, typeof(string), "CalTempTolerance", VarCategory.Configuration, VarCategory.System, useVarArray: true)]
        public const int AxCalTempTolerance = 8;

        [DeviceAssignVarCode(VarGroup.Cal, DeviceVarGroup.Sys, 9, typeof(string), "CalFactValue", VarCategory.Configuration, VarCategory.System, useVarArray: true)]
        public const int AxCalFactValue = 9;

        [DeviceAssignVarCode(VarGroup.Cal, DeviceVarGroup.Sys, 10, typeof(string), "CalFactDate", VarCategory.Configuration, VarCategory.System, useVarArray: true)]
        public const int AxCalFactDate = 10;

        /// <summary>
        /// AxCalFactInterval passes typeof(ushort) while its neighbours pass typeof(string). In
        /// this region only this entry and AxCal2Standard at 31 have a type argument other than
        /// string, so code that treats the whole axial run as text must handle these two
        /// separately.
        /// </summary>
        [DeviceAssignVarCode(VarGroup.Cal, DeviceVarGroup.Sys, 11, typeof(ushort), "CalFactInterval", VarCategory.Configuration, VarCategory.System, useVarArray: true)]
        public const int AxCalFactInterval = 11;
        
        [DeviceAssignVarCode(VarGroup.Cal, DeviceVarGroup.Sys, 12, typeof(string), "CalFactTemp", VarCategory.Configuration, VarCategory.System, useVarArray: true)]
        public const int AxCalFactTemp = 12;

        /// <summary>
        /// The numbering jumps from 12 to 21 here, then runs one by one up to AxXtendThreshold at
        /// 37. Within the VarGroup.Cal and DeviceVarGroup.Sys pair the next unused number is 38;
        /// that number appears elsewhere only under VarGroup.Std and VarGroup.Cmd.
        /// </summary>
        [DeviceAssignVarCode(VarGroup.Cal, DeviceVarGroup.Sys, 21, typeof(string), "Counter", VarCategory.Configuration, VarCategory.System, useVarArray: true)]
        public const int AxCounter = 21;

        [DeviceAssignVarCode(VarGroup.Cal, DeviceVarGroup.Sys, 22, typeof(string), "RangeFactor", VarCategory.Configuration, VarCategory.System, useVarArray: true)]
        public const int AxRangeFactor = 22;

        [DeviceAssignVarCode(VarGroup.Cal, DeviceVarGroup.Sys, 23, typeof(string), "CalOffset", VarCategory.Configuration, VarCategory.System, useVarArray: true)]
        public const int AxCalOffset = 23;

        [DeviceAssignVarCode(VarGroup.Cal, DeviceVarGroup.Sys, 24, typeof(string), "CalValue", VarCategory.Configuration, VarCategory.System, useVarArray: true)]
        public const int AxCalValue = 24;

        [DeviceAssignVarCode(VarGroup.Cal, DeviceVarGroup.Sys, 25, typeof(string), "CalStandValue", VarCategory.Configuration, VarCategory.System, useVarArray: true)]
        public const int AxCalStandValue = 25;

        [DeviceAssignVarCode(VarGroup.Cal, DeviceVarGroup.Sys, 26, typeof(string), "Cal2StandValue", VarCategory.Configuration, VarCategory.System, useVarArray: true)]
        public const int AxCal2StandValue = 26;

        [DeviceAssignVarCode(VarGroup.Cal, DeviceVarGroup.Sys, 27, typeof(string), "CalCounter", VarCategory.Configuration, VarCategory.System, useVarArray: true)]
        public const int AxCalCounter = 27;

        /// <summary>
        /// The CalFact entries are split across two runs, 9 to 12 and 28 to 30. A new entry of this
        /// kind needs a number that no other VarGroup.Cal with DeviceVarGroup.Sys entry holds; 13
        /// to 20 are unused by any constant in the struct.
        /// </summary>
        [DeviceAssignVarCode(VarGroup.Cal, DeviceVarGroup.Sys, 28, typeof(string), "CalFactCounter", VarCategory.Configuration, VarCategory.System, useVarArray: true)]
        public const int AxCalFactCounter = 28;

        [DeviceAssignVarCode(VarGroup.Cal, DeviceVarGroup.Sys, 29, typeof(string), "CalFactVarA", VarCategory.Configuration, VarCategory.System, useVarArray: true)]
        public const int AxCalFactVarA = 29;

        [DeviceAssignVarCode(VarGroup.Cal, DeviceVarGroup.Sys, 30, typeof(string), "CalFactVarB", VarCategory.Configuration, VarCategory.System, useVarArray: true)]
        public const int AxCalFactVarB = 30;

        /// <summary>
        /// AxCal2Standard is the second ushort entry of this region. Its name string starts with
        /// Cal2 like AxCal2StandName and AxCal2StandValue, but it sits apart from them at 31,
        /// between AxCalFactVarB and AxCountAtLastCal.
        /// </summary>
        [DeviceAssignVarCode(VarGroup.Cal, DeviceVarGroup.Sys, 31, typeof(ushort), "Cal2Standard", VarCategory.Configuration, VarCategory.System, useVarArray: true)]
        public const int AxCal2Standard = 31;

        [DeviceAssignVarCode(VarGroup.Cal, DeviceVarGroup.Sys, 32, typeof(string), "CountAtLastCal", VarCategory.Configuration, VarCategory.System, useVarArray: true)]
        public const int AxCountAtLastCal = 32;

        [DeviceAssignVarCode(VarGroup.Cal, DeviceVarGroup.Sys, 33, typeof(string), "LedSetCurrent", VarCategory.Configuration, VarCategory.System, useVarArray: true)]
        public const int AxLedSetCurrent = 33;

        [DeviceAssignVarCode(VarGroup.Cal, DeviceVarGroup.Sys, 34, typeof(string), "MeasureMode", VarCategory.Configuration, VarCategory.System, useVarArray: true)]
        public const int AxMeasureMode = 34;

        [DeviceAssignVarCode(VarGroup.Cal, DeviceVarGroup.Sys, 35, typeof(string), "TempCompensation", VarCategory.Configuration, VarCategory.System, useVarArray: true)]
        public const int AxTempCompensation = 35;

        [DeviceAssignVarCode(VarGroup.Cal, DeviceVarGroup.Sys, 36, typeof(string), "MaxdGU", VarCategory.Configuration, VarCategory.System, useVarArray: true)]
        public const int AxMaxdGU = 36;

        /// <summary>
        /// AxXtendThreshold at 37 closes the VarGroup.Cal run. The numbers 38 to 72 that follow in
        /// numeric order appear only further down, under VarGroup.Cmd with DeviceVarGroup.Cfg or
        /// DeviceVarGroup.Cal, and under VarGroup.Std.
        /// </summary>
        [DeviceAssignVarCode(VarGroup.Cal, DeviceVarGroup.Sys, 37, typeof(string), "XtendThreshold", VarCategory.Configuration, VarCategory.System, useVarArray: true)]
        public const int AxXtendThreshold = 37;

        #endregion

        #region Common member variables

        /// <summary>
        /// Entries in this region leave useVarArray out, so they take whatever default the
        /// attribute declares, unlike every Ax entry. The codes run 400 to 417, then 500 to 507,
        /// plus 602. Most entries pair VarGroup.Sys with DeviceVarGroup.Sys, with the exceptions
        /// noted below. Codes 418, 508 and 509, which continue these runs numerically, are declared
        /// in the BELVALIX AX region under VarGroup.Dfn.
        /// </summary>
        [DeviceAssignVarCode(VarGroup.Sys, DeviceVarGroup.Sys, 400, typeof(string), "Manufacturer", VarCategory.Configuration, VarCategory.System)]
        public const int Manufacturer = 400;

        [DeviceAssignVarCode(VarGroup.Sys, DeviceVarGroup.Sys, 401, typeof(string), "Customer", VarCategory.Configuration, VarCategory.System)]
        public const int Customer = 401;

        [DeviceAssignVarCode(VarGroup.Sys, DeviceVarGroup.Sys, 402, typeof(string), "DeviceName", VarCategory.Configuration, VarCategory.System)]
        public const int DeviceName = 402;

        [DeviceAssignVarCode(VarGroup.Sys, DeviceVarGroup.Sys, 403, typeof(string), "DeviceVersion", VarCategory.Configuration, VarCategory.System)]
        public const int DeviceVersion = 403;

        [DeviceAssignVarCode(VarGroup.Sys, DeviceVarGroup.Sys, 404, typeof(string), "DeviceSpeciality", VarCategory.Configuration, VarCategory.System)]
        public const int DeviceSpeciality = 404;

        [DeviceAssignVarCode(VarGroup.Sys, DeviceVarGroup.Sys, 405, typeof(string), "FriendlyName", VarCategory.Configuration, VarCategory.System)]
        public const int FriendlyName = 405;

        [DeviceAssignVarCode(VarGroup.Sys, DeviceVarGroup.Sys, 406, typeof(string), "ExpiryDate", VarCategory.Configuration, VarCategory.System)]
        public const int ExpiryDate = 406;

        [DeviceAssignVarCode(VarGroup.Sys, DeviceVarGroup.Sys, 407, typeof(string), "OS", VarCategory.Configuration, VarCategory.System)]
        public const int OS = 407;

        /// <summary>
        /// PW and Error switch the first argument to VarGroup.Cal while keeping DeviceVarGroup.Sys;
        /// IgnoreStandard, CalInProgress, TempOffset and TempDelay do the same further down.
        /// #region blocks have no effect on compiled code, so the grouping lives only in the
        /// attribute arguments and not in where an entry is placed.
        /// </summary>
        [DeviceAssignVarCode(VarGroup.Cal, DeviceVarGroup.Sys, 408, typeof(string), "PW", VarCategory.Configuration, VarCategory.System)]
        public const int PW = 408;

        [DeviceAssignVarCode(VarGroup.Cal, DeviceVarGroup.Sys, 409, typeof(string), "Error", VarCategory.Configuration, VarCategory.System)]
        public const int Error = 409;

        /// <summary>
        /// FirmwareVersion at 410 goes back to VarGroup.Sys and starts the run 410 to 417. That run
        /// follows directly after the two VarGroup.Cal entries at 408 and 409, so the numbers stay
        /// contiguous even though the group changes.
        /// </summary>
        [DeviceAssignVarCode(VarGroup.Sys, DeviceVarGroup.Sys, 410, typeof(string), "FirmwareVersion", VarCategory.Configuration, VarCategory.System)]
        public const int FirmwareVersion = 410;

        /// <summary>
        /// The entries 411 to 416 form one contiguous run of string-typed entries. Angles at 417
        /// ends the run with typeof(ushort).
        /// </summary>
        [DeviceAssignVarCode(VarGroup.Sys, DeviceVarGroup.Sys, 411, typeof(string), "HLed", VarCategory.Configuration, VarCategory.System)]
        public const int HLed = 411;

        [DeviceAssignVarCode(VarGroup.Sys, DeviceVarGroup.Sys, 412, typeof(string), "Hsens", VarCategory.Configuration, VarCategory.System)]
        public const int Hsens = 412;

        [DeviceAssignVarCode(VarGroup.Sys, DeviceVarGroup.Sys, 413, typeof(string), "HPSoC", VarCategory.Configuration, VarCategory.System)]
        public const int HPSoC = 413;

        [DeviceAssignVarCode(VarGroup.Sys, DeviceVarGroup.Sys, 414, typeof(string), "HPCB", VarCategory.Configuration, VarCategory.System)]
        public const int HPCB = 414;

        [DeviceAssignVarCode(VarGroup.Sys, DeviceVarGroup.Sys, 415, typeof(string), "HUSB", VarCategory.Configuration, VarCategory.System)]
        public const int HUSB = 415;

        [DeviceAssignVarCode(VarGroup.Sys, DeviceVarGroup.Sys, 416, typeof(string), "Hmech", VarCategory.Configuration, VarCategory.System)]
        public const int Hmech = 416;

        /// <summary>
        /// Angles, AnglesBinary at 503 and ActivAngles at 706 are the entries whose names contain
        /// Angles. All three have a 16-bit unsigned type argument, because UInt16 is the same type
        /// as ushort in C#.
        /// </summary>
        [DeviceAssignVarCode(VarGroup.Sys, DeviceVarGroup.Sys, 417, typeof(ushort), "Angles", VarCategory.Configuration, VarCategory.System)]
        public const int Angles = 417;

        /// <summary>
        /// The name argument here is "S/N", so it differs from the field name SerialNo by more than
        /// a missing Ax prefix. A search that expects the name string to match the field name will
        /// not find this entry. SerialNo at 500 starts the 500 to 507 run.
        /// </summary>
        [DeviceAssignVarCode(VarGroup.Sys, DeviceVarGroup.Sys, 500, typeof(string), "S/N", VarCategory.Configuration, VarCategory.System)]
        public const int SerialNo = 500;

        /// <summary>
        /// IgnoreStandard at 501 is one of the VarGroup.Cal entries in this region. It sits between
        /// SerialNo at 500 and ADCReadingCount at 502, which are both VarGroup.Sys, so the first
        /// argument changes from one code to the next.
        /// </summary>
        [DeviceAssignVarCode(VarGroup.Cal, DeviceVarGroup.Sys, 501, typeof(string), "IgnoreStandard", VarCategory.Configuration, VarCategory.System)]
        public const int IgnoreStandard = 501;

        [DeviceAssignVarCode(VarGroup.Sys, DeviceVarGroup.Sys, 502, typeof(string), "ADCReadingCount", VarCategory.Configuration, VarCategory.System)]
        public const int ADCReadingCount = 502;

        /// <summary>
        /// AnglesBinary at 503 is one of the three ushort entries in this region, together with
        /// Angles at 417 and AutoSendCluster's neighbours further down under VarGroup.Dfn.
        /// </summary>
        [DeviceAssignVarCode(VarGroup.Sys, DeviceVarGroup.Sys, 503, typeof(ushort), "AnglesBinary", VarCategory.Configuration, VarCategory.System)]
        public const int AnglesBinary = 503;

        /// <summary>
        /// CalInProgress, TempOffset and TempDelay take 504 to 506, all under VarGroup.Cal.
        /// Together with 501 they make up the VarGroup.Cal entries inside the 500 run; the other
        /// entries of that run use VarGroup.Sys, apart from 507, which uses VarGroup.Msr.
        /// </summary>
        [DeviceAssignVarCode(VarGroup.Cal, DeviceVarGroup.Sys, 504, typeof(string), "CalInProgress", VarCategory.Configuration, VarCategory.System)]
        public const int CalInProgress = 504;

        [DeviceAssignVarCode(VarGroup.Cal, DeviceVarGroup.Sys, 505, typeof(string), "TempOffset", VarCategory.Configuration, VarCategory.System)]
        public const int TempOffset = 505;

        [DeviceAssignVarCode(VarGroup.Cal, DeviceVarGroup.Sys, 506, typeof(string), "TempDelay", VarCategory.Configuration, VarCategory.System)]
        public const int TempDelay = 506;

        /// <summary>
        /// AutoSendCluster is the only entry that uses VarGroup.Msr, and the only one whose type
        /// argument is neither a primitive type nor string. StandardSerialNo also uses code 507
        /// with DeviceVarGroup.Sys and the same two categories. The two entries differ only in the
        /// first argument, the type and the name.
        /// </summary>
        [DeviceAssignVarCode(VarGroup.Msr, DeviceVarGroup.Sys, 507, typeof(ProtocolAutoSendCluster), "AutoSendCluster", VarCategory.Configuration, VarCategory.System)]
        public const int AutoSendCluster = 507;

        /// <summary>
        /// IsOnStandard at 602 sits numerically between IsHMILocked at 601 and IsBusy at 603 of the
        /// non-standard region. Unlike those two, it uses VarGroup.Sys rather than VarGroup.Std.
        /// </summary>
        [DeviceAssignVarCode(VarGroup.Sys, DeviceVarGroup.Sys, 602, typeof(string), "IsOnStandard", VarCategory.Configuration, VarCategory.System)]
        public const int IsOnStandard = 602;

        #endregion

        #region BELVALIX AX member variables

        /// <summary>
        /// From here the attributes pass the constant itself as the code, so editing the field
        /// value also changes the attribute and the two cannot differ. Codes 1 to 5 and 8 to 12
        /// pair VarGroup.Dfn and DeviceVarGroup.Sys with the CalibrationConfiguration and
        /// CalibrationSystem categories. No entry with this group pair takes 6 or 7.
        /// </summary>
        [DeviceAssignVarCode(VarGroup.Dfn, DeviceVarGroup.Sys, AxVLedA, typeof(float), "VLedA", VarCategory.CalibrationConfiguration, VarCategory.CalibrationSystem, useVarArray: true)]
        public const int AxVLedA = 1;
        
        [DeviceAssignVarCode(VarGroup.Dfn, DeviceVarGroup.Sys, AxVLedB, typeof(float), "VLedB", VarCategory.CalibrationConfiguration, VarCategory.CalibrationSystem, useVarArray: true)]
        public const int AxVLedB = 2;
        
        /// <summary>
        /// AxPrimaryGain and AxSecondaryGain, at 3 and 4, share their numbers and both group
        /// arguments with AxGeometryUserCalibCounter and AxGeometryMeasureCounter below. Only the
        /// category arguments, the type and the name tell each pair apart.
        /// </summary>
        [DeviceAssignVarCode(VarGroup.Dfn, DeviceVarGroup.Sys, AxPrimaryGain, typeof(float), "PrimaryGain", VarCategory.CalibrationConfiguration, VarCategory.CalibrationSystem, useVarArray: true)]
        public const int AxPrimaryGain = 3;

        [DeviceAssignVarCode(VarGroup.Dfn, DeviceVarGroup.Sys, AxSecondaryGain, typeof(float), "SecondaryGain", VarCategory.CalibrationConfiguration, VarCategory.CalibrationSystem, useVarArray: true)]
        public const int AxSecondaryGain = 4;

        [DeviceAssignVarCode(VarGroup.Dfn, DeviceVarGroup.Sys, AxBlackOffset, typeof(float), "BlackOffset", VarCategory.CalibrationConfiguration, VarCategory.CalibrationSystem, useVarArray: true)]
        public const int AxBlackOffset = 5;

        /// <summary>
        /// AxFactoryCalibDate and AxUserCalibDate are the two string-typed entries in this float
        /// run. Their codes 8 and 9 follow the unused 6 and 7, and 9 is shared with AxLutFile in
        /// the geometry entries.
        /// </summary>
        [DeviceAssignVarCode(VarGroup.Dfn, DeviceVarGroup.Sys, AxFactoryCalibDate, typeof(string), "FactoryCalibDate", VarCategory.CalibrationConfiguration, VarCategory.CalibrationSystem, useVarArray: true)]
        public const int AxFactoryCalibDate = 8;
        
        [DeviceAssignVarCode(VarGroup.Dfn, DeviceVarGroup.Sys, AxUserCalibDate, typeof(string), "UserCalibDate", VarCategory.CalibrationConfiguration, VarCategory.CalibrationSystem, useVarArray: true)]
        public const int AxUserCalibDate = 9;
        
        [DeviceAssignVarCode(VarGroup.Dfn, DeviceVarGroup.Sys, AxCalibrationValue, typeof(float), "CalibrationValue", VarCategory.CalibrationConfiguration, VarCategory.CalibrationSystem, useVarArray: true)]
        public const int AxCalibrationValue = 10;
        
        [DeviceAssignVarCode(VarGroup.Dfn, DeviceVarGroup.Sys, AxFactoryCalibValue, typeof(float), "FactoryCalibValue", VarCategory.CalibrationConfiguration, VarCategory.CalibrationSystem, useVarArray: true)]
        public const int AxFactoryCalibValue = 11;
        
        /// <summary>
        /// AxCalibThreshold at 12 is the last entry of the DeviceVarGroup.Sys calibration run. The
        /// next VarGroup.Dfn entry in the file starts the DeviceVarGroup.Cal entries at 999.
        /// </summary>
        [DeviceAssignVarCode(VarGroup.Dfn, DeviceVarGroup.Sys, AxCalibThreshold, typeof(float), "CalibThreshold", VarCategory.CalibrationConfiguration, VarCategory.CalibrationSystem, useVarArray: true)]
        public const int AxCalibThreshold = 12;

        /// <summary>
        /// AxNumof_TEMPCOMP_Points at 999 is the only entry in the struct with typeof(int). It sits
        /// one below 1000, where the first of the ten TEMPCOMP blocks begins. The blocks are
        /// numbered 0 to 9.
        /// </summary>
        [DeviceAssignVarCode(VarGroup.Dfn, DeviceVarGroup.Cal, 999, typeof(int), "Numof_TEMPCOMP_Points", VarCategory.CalibrationConfiguration, VarCategory.CalibrationSystem, useVarArray: true)]
        public const int AxNumof_TEMPCOMP_Points = 999;

        /// <summary>
        /// Each TEMPCOMPn block starts at 1000 + 100 × n and uses offsets 0 to 10 in one fixed
        /// order: VLED_a, VLED_b, NLED_0s, NLED_20s, NPHD_0s, NPHD_20s, NGraw_0s, NGraw_20s,
        /// Temperature_Ambient_Set, Temperature_ADC_LED, Temperature_ADC_PHD. For example,
        /// Temperature_ADC_LED in block 3 is 1000 + 300 + 9 = 1309. Every block entry is
        /// typeof(float) with VarGroup.Dfn, DeviceVarGroup.Cal and the calibration categories.
        /// </summary>
        [DeviceAssignVarCode(VarGroup.Dfn, DeviceVarGroup.Cal, 1000, typeof(float), "VLED_a_TEMPCOMP0", VarCategory.CalibrationConfiguration, VarCategory.CalibrationSystem, useVarArray: true)]
        public const int AxVLED_a_TEMPCOMP0 = 1000;

        [DeviceAssignVarCode(VarGroup.Dfn, DeviceVarGroup.Cal, 1001, typeof(float), "VLED_b_TEMPCOMP0", VarCategory.CalibrationConfiguration, VarCategory.CalibrationSystem, useVarArray: true)]
        public const int AxVLED_b_TEMPCOMP0 = 1001;

        [DeviceAssignVarCode(VarGroup.Dfn, DeviceVarGroup.Cal, 1002, typeof(float), "NLED_0s_TEMPCOMP0", VarCategory.CalibrationConfiguration, VarCategory.CalibrationSystem, useVarArray: true)]
        public const int AxNLED_0s_TEMPCOMP0 = 1002;

        [DeviceAssignVarCode(VarGroup.Dfn, DeviceVarGroup.Cal, 1003, typeof(float), "NLED_20s_TEMPCOMP0", VarCategory.CalibrationConfiguration, VarCategory.CalibrationSystem, useVarArray: true)]
        public const int AxNLED_20s_TEMPCOMP0 = 1003;

        [DeviceAssignVarCode(VarGroup.Dfn, DeviceVarGroup.Cal, 1004, typeof(float), "NPHD_0s_TEMPCOMP0", VarCategory.CalibrationConfiguration, VarCategory.CalibrationSystem, useVarArray: true)]
        public const int AxNPHD_0s_TEMPCOMP0 = 1004;

        [DeviceAssignVarCode(VarGroup.Dfn, DeviceVarGroup.Cal, 1005, typeof(float), "NPHD_20s_TEMPCOMP0", VarCategory.CalibrationConfiguration, VarCategory.CalibrationSystem, useVarArray: true)]
        public const int AxNPHD_20s_TEMPCOMP0 = 1005;

        [DeviceAssignVarCode(VarGroup.Dfn, DeviceVarGroup.Cal, 1006, typeof(float), "NGraw_0s_TEMPCOMP0", VarCategory.CalibrationConfiguration, VarCategory.CalibrationSystem, useVarArray: true)]
        public const int AxNGraw_0s_TEMPCOMP0 = 1006;

        [DeviceAssignVarCode(VarGroup.Dfn, DeviceVarGroup.Cal, 1007, typeof(float), "NGraw_20s_TEMPCOMP0", VarCategory.CalibrationConfiguration, VarCategory.CalibrationSystem, useVarArray: true)]
        public const int AxNGraw_20s_TEMPCOMP0 = 1007;

        /// <summary>
        /// Offsets 8 to 10 carry the Temperature_ names with the block index appended directly, so
        /// Temperature_Ambient_Set0 is at 1008 and Temperature_ADC_PHD0 at 1010. Offsets 11 to 99
        /// of a block hold no TEMPCOMP entry, although block 7's range also contains the separate
        /// DeviceVarGroup.Cal entries at 1750 to 1763.
        /// </summary>
        [DeviceAssignVarCode(VarGroup.Dfn, DeviceVarGroup.Cal, 1008, typeof(float), "Temperature_Ambient_Set0", VarCategory.CalibrationConfiguration, VarCategory.CalibrationSystem, useVarArray: true)]
        public const int AxTemperature_Ambient_Set0 = 1008;

        [DeviceAssignVarCode(VarGroup.Dfn, DeviceVarGroup.Cal, 1009, typeof(float), "Temperature_ADC_LED0", VarCategory.CalibrationConfiguration, VarCategory.CalibrationSystem, useVarArray: true)]
        public const int AxTemperature_ADC_LED0 = 1009;

        [DeviceAssignVarCode(VarGroup.Dfn, DeviceVarGroup.Cal, 1010, typeof(float), "Temperature_ADC_PHD0", VarCategory.CalibrationConfiguration, VarCategory.CalibrationSystem, useVarArray: true)]
        public const int AxTemperature_ADC_PHD0 = 1010;

        /// <summary>
        /// Block 1 occupies 1100 to 1110. USBSettings also uses 1100, but with DeviceVarGroup.Sys,
        /// typeof(ushort) and the Configuration and System categories, so it differs from
        /// AxVLED_a_TEMPCOMP1 in every argument except VarGroup.Dfn and the number.
        /// </summary>
        [DeviceAssignVarCode(VarGroup.Dfn, DeviceVarGroup.Cal, 1100, typeof(float), "VLED_a_TEMPCOMP1", VarCategory.CalibrationConfiguration, VarCategory.CalibrationSystem, useVarArray: true)]
        public const int AxVLED_a_TEMPCOMP1 = 1100;

        [DeviceAssignVarCode(VarGroup.Dfn, DeviceVarGroup.Cal, 1101, typeof(float), "VLED_b_TEMPCOMP1", VarCategory.CalibrationConfiguration, VarCategory.CalibrationSystem, useVarArray: true)]
        public const int AxVLED_b_TEMPCOMP1 = 1101;

        [DeviceAssignVarCode(VarGroup.Dfn, DeviceVarGroup.Cal, 1102, typeof(float), "NLED_0s_TEMPCOMP1", VarCategory.CalibrationConfiguration, VarCategory.CalibrationSystem, useVarArray: true)]
        public const int AxNLED_0s_TEMPCOMP1 = 1102;

        [DeviceAssignVarCode(VarGroup.Dfn, DeviceVarGroup.Cal, 1103, typeof(float), "NLED_20s_TEMPCOMP1", VarCategory.CalibrationConfiguration, VarCategory.CalibrationSystem, useVarArray: true)]
        public const int AxNLED_20s_TEMPCOMP1 = 1103;

        [DeviceAssignVarCode(VarGroup.Dfn, DeviceVarGroup.Cal, 1104, typeof(float), "NPHD_0s_TEMPCOMP1", VarCategory.CalibrationConfiguration, VarCategory.CalibrationSystem, useVarArray: true)]
        public const int AxNPHD_0s_TEMPCOMP1 = 1104;

        [DeviceAssignVarCode(VarGroup.Dfn, DeviceVarGroup.Cal, 1105, typeof(float), "NPHD_20s_TEMPCOMP1", VarCategory.CalibrationConfiguration, VarCategory.CalibrationSystem, useVarArray: true)]
        public const int AxNPHD_20s_TEMPCOMP1 = 1105;

        [DeviceAssignVarCode(VarGroup.Dfn, DeviceVarGroup.Cal, 1106, typeof(float), "NGraw_0s_TEMPCOMP1", VarCategory.CalibrationConfiguration, VarCategory.CalibrationSystem, useVarArray: true)]
        public const int AxNGraw_0s_TEMPCOMP1 = 1106;

        [DeviceAssignVarCode(VarGroup.Dfn, DeviceVarGroup.Cal, 1107, typeof(float), "NGraw_20s_TEMPCOMP1", VarCategory.CalibrationConfiguration, VarCategory.CalibrationSystem, useVarArray: true)]
        public const int AxNGraw_20s_TEMPCOMP1 = 1107;

        [DeviceAssignVarCode(VarGroup.Dfn, DeviceVarGroup.Cal, 1108, typeof(float), "Temperature_Ambient_Set1", VarCategory.CalibrationConfiguration, VarCategory.CalibrationSystem, useVarArray: true)]
        public const int AxTemperature_Ambient_Set1 = 1108;

        [DeviceAssignVarCode(VarGroup.Dfn, DeviceVarGroup.Cal, 1109, typeof(float), "Temperature_ADC_LED1", VarCategory.CalibrationConfiguration, VarCategory.CalibrationSystem, useVarArray: true)]
        public const int AxTemperature_ADC_LED1 = 1109;

        [DeviceAssignVarCode(VarGroup.Dfn, DeviceVarGroup.Cal, 1110, typeof(float), "Temperature_ADC_PHD1", VarCategory.CalibrationConfiguration, VarCategory.CalibrationSystem, useVarArray: true)]
        public const int AxTemperature_ADC_PHD1 = 1110;

        /// <summary>
        /// Block 2 occupies 1200 to 1210, and 1200 is shared with RS232Settings under
        /// DeviceVarGroup.Sys. Block 0 has the same overlap with MsrBtSettings at 1000. In each
        /// case only the second argument, the type, the name and the categories separate the
        /// entries.
        /// </summary>
        [DeviceAssignVarCode(VarGroup.Dfn, DeviceVarGroup.Cal, 1200, typeof(float), "VLED_a_TEMPCOMP2", VarCategory.CalibrationConfiguration, VarCategory.CalibrationSystem, useVarArray: true)]
        public const int AxVLED_a_TEMPCOMP2 = 1200;

        [DeviceAssignVarCode(VarGroup.Dfn, DeviceVarGroup.Cal, 1201, typeof(float), "VLED_b_TEMPCOMP2", VarCategory.CalibrationConfiguration, VarCategory.CalibrationSystem, useVarArray: true)]
        public const int AxVLED_b_TEMPCOMP2 = 1201;

        [DeviceAssignVarCode(VarGroup.Dfn, DeviceVarGroup.Cal, 1202, typeof(float), "NLED_0s_TEMPCOMP2", VarCategory.CalibrationConfiguration, VarCategory.CalibrationSystem, useVarArray: true)]
        public const int AxNLED_0s_TEMPCOMP2 = 1202;

        [DeviceAssignVarCode(VarGroup.Dfn, DeviceVarGroup.Cal, 1203, typeof(float), "NLED_20s_TEMPCOMP2", VarCategory.CalibrationConfiguration, VarCategory.CalibrationSystem, useVarArray: true)]
        public const int AxNLED_20s_TEMPCOMP2 = 1203;
        
        [DeviceAssignVarCode(VarGroup.Dfn, DeviceVarGroup.Cal, 1204, typeof(float), "NPHD_0s_TEMPCOMP2", VarCategory.CalibrationConfiguration, VarCategory.CalibrationSystem, useVarArray: true)]
        public const int AxNPHD_0s_TEMPCOMP2 = 1204;

        [DeviceAssignVarCode(VarGroup.Dfn, DeviceVarGroup.Cal, 1205, typeof(float), "NPHD_20s_TEMPCOMP2", VarCategory.CalibrationConfiguration, VarCategory.CalibrationSystem, useVarArray: true)]
        public const int AxNPHD_20s_TEMPCOMP2 = 1205;

        [DeviceAssignVarCode(VarGroup.Dfn, DeviceVarGroup.Cal, 1206, typeof(float), "NGraw_0s_TEMPCOMP2", VarCategory.CalibrationConfiguration, VarCategory.CalibrationSystem, useVarArray: true)]
        public const int AxNGraw_0s_TEMPCOMP2 = 1206;

        [DeviceAssignVarCode(VarGroup.Dfn, DeviceVarGroup.Cal, 1207, typeof(float), "NGraw_20s_TEMPCOMP2", VarCategory.CalibrationConfiguration, VarCategory.CalibrationSystem, useVarArray: true)]
        public const int AxNGraw_20s_TEMPCOMP2 = 1207;

        [DeviceAssignVarCode(VarGroup.Dfn, DeviceVarGroup.Cal, 1208, typeof(float), "Temperature_Ambient_Set2", VarCategory.CalibrationConfiguration, VarCategory.CalibrationSystem, useVarArray: true)]
        public const int AxTemperature_Ambient_Set2 = 1208;

        [DeviceAssignVarCode(VarGroup.Dfn, DeviceVarGroup.Cal, 1209, typeof(float), "Temperature_ADC_LED2", VarCategory.CalibrationConfiguration, VarCategory.CalibrationSystem, useVarArray: true)]
        public const int AxTemperature_ADC_LED2 = 1209;

        [DeviceAssignVarCode(VarGroup.Dfn, DeviceVarGroup.Cal, 1210, typeof(float), "Temperature_ADC_PHD2", VarCategory.CalibrationConfiguration, VarCategory.CalibrationSystem, useVarArray: true)]
        public const int AxTemperature_ADC_PHD2 = 1210;

        /// <summary>
        /// Block 3 occupies 1300 to 1310. Its first five codes, 1300 to 1304, are also taken by the
        /// Bluetooth entries under DeviceVarGroup.Cfg, so offsets 0 to 4 of this block each have a
        /// second entry that differs in the device group.
        /// </summary>
        [DeviceAssignVarCode(VarGroup.Dfn, DeviceVarGroup.Cal, 1300, typeof(float), "VLED_a_TEMPCOMP3", VarCategory.CalibrationConfiguration, VarCategory.CalibrationSystem, useVarArray: true)]
        public const int AxVLED_a_TEMPCOMP3 = 1300;

        [DeviceAssignVarCode(VarGroup.Dfn, DeviceVarGroup.Cal, 1301, typeof(float), "VLED_b_TEMPCOMP3", VarCategory.CalibrationConfiguration, VarCategory.CalibrationSystem, useVarArray: true)]
        public const int AxVLED_b_TEMPCOMP3 = 1301;

        [DeviceAssignVarCode(VarGroup.Dfn, DeviceVarGroup.Cal, 1302, typeof(float), "NLED_0s_TEMPCOMP3", VarCategory.CalibrationConfiguration, VarCategory.CalibrationSystem, useVarArray: true)]
        public const int AxNLED_0s_TEMPCOMP3 = 1302;

        [DeviceAssignVarCode(VarGroup.Dfn, DeviceVarGroup.Cal, 1303, typeof(float), "NLED_20s_TEMPCOMP3", VarCategory.CalibrationConfiguration, VarCategory.CalibrationSystem, useVarArray: true)]
        public const int AxNLED_20s_TEMPCOMP3 = 1303;

        [DeviceAssignVarCode(VarGroup.Dfn, DeviceVarGroup.Cal, 1304, typeof(float), "NPHD_0s_TEMPCOMP3", VarCategory.CalibrationConfiguration, VarCategory.CalibrationSystem, useVarArray: true)]
        public const int AxNPHD_0s_TEMPCOMP3 = 1304;

        [DeviceAssignVarCode(VarGroup.Dfn, DeviceVarGroup.Cal, 1305, typeof(float), "NPHD_20s_TEMPCOMP3", VarCategory.CalibrationConfiguration, VarCategory.CalibrationSystem, useVarArray: true)]
        public const int AxNPHD_20s_TEMPCOMP3 = 1305;

        [DeviceAssignVarCode(VarGroup.Dfn, DeviceVarGroup.Cal, 1306, typeof(float), "NGraw_0s_TEMPCOMP3", VarCategory.CalibrationConfiguration, VarCategory.CalibrationSystem, useVarArray: true)]
        public const int AxNGraw_0s_TEMPCOMP3 = 1306;

        [DeviceAssignVarCode(VarGroup.Dfn, DeviceVarGroup.Cal, 1307, typeof(float), "NGraw_20s_TEMPCOMP3", VarCategory.CalibrationConfiguration, VarCategory.CalibrationSystem, useVarArray: true)]
        public const int AxNGraw_20s_TEMPCOMP3 = 1307;

        [DeviceAssignVarCode(VarGroup.Dfn, DeviceVarGroup.Cal, 1308, typeof(float), "Temperature_Ambient_Set3", VarCategory.CalibrationConfiguration, VarCategory.CalibrationSystem, useVarArray: true)]
        public const int AxTemperature_Ambient_Set3 = 1308;

        [DeviceAssignVarCode(VarGroup.Dfn, DeviceVarGroup.Cal, 1309, typeof(float), "Temperature_ADC_LED3", VarCategory.CalibrationConfiguration, VarCategory.CalibrationSystem, useVarArray: true)]
        public const int AxTemperature_ADC_LED3 = 1309;

        [DeviceAssignVarCode(VarGroup.Dfn, DeviceVarGroup.Cal, 1310, typeof(float), "Temperature_ADC_PHD3", VarCategory.CalibrationConfiguration, VarCategory.CalibrationSystem, useVarArray: true)]
        public const int AxTemperature_ADC_PHD3 = 1310;

        /// <summary>
        /// Block 4 occupies 1400 to 1410. No other constant in the struct uses a number from 1400
        /// to 1499, so this block is the one range in the TEMPCOMP series that has no overlapping
        /// entries.
        /// </summary>
        [DeviceAssignVarCode(VarGroup.Dfn, DeviceVarGroup.Cal, 1400, typeof(float), "VLED_a_TEMPCOMP4", VarCategory.CalibrationConfiguration, VarCategory.CalibrationSystem, useVarArray: true)]
        public const int AxVLED_a_TEMPCOMP4 = 1400;

        [DeviceAssignVarCode(VarGroup.Dfn, DeviceVarGroup.Cal, 1401, typeof(float), "VLED_b_TEMPCOMP4", VarCategory.CalibrationConfiguration, VarCategory.CalibrationSystem, useVarArray: true)]
        public const int AxVLED_b_TEMPCOMP4 = 1401;

        [DeviceAssignVarCode(VarGroup.Dfn, DeviceVarGroup.Cal, 1402, typeof(float), "NLED_0s_TEMPCOMP4", VarCategory.CalibrationConfiguration, VarCategory.CalibrationSystem, useVarArray: true)]
        public const int AxNLED_0s_TEMPCOMP4 = 1402;

        [DeviceAssignVarCode(VarGroup.Dfn, DeviceVarGroup.Cal, 1403, typeof(float), "NLED_20s_TEMPCOMP4", VarCategory.CalibrationConfiguration, VarCategory.CalibrationSystem, useVarArray: true)]
        public const int AxNLED_20s_TEMPCOMP4 = 1403;

        [DeviceAssignVarCode(VarGroup.Dfn, DeviceVarGroup.Cal, 1404, typeof(float), "NPHD_0s_TEMPCOMP4", VarCategory.CalibrationConfiguration, VarCategory.CalibrationSystem, useVarArray: true)]
        public const int AxNPHD_0s_TEMPCOMP4 = 1404;

        [DeviceAssignVarCode(VarGroup.Dfn, DeviceVarGroup.Cal, 1405, typeof(float), "NPHD_20s_TEMPCOMP4", VarCategory.CalibrationConfiguration, VarCategory.CalibrationSystem, useVarArray: true)]
        public const int AxNPHD_20s_TEMPCOMP4 = 1405;

        [DeviceAssignVarCode(VarGroup.Dfn, DeviceVarGroup.Cal, 1406, typeof(float), "NGraw_0s_TEMPCOMP4", VarCategory.CalibrationConfiguration, VarCategory.CalibrationSystem, useVarArray: true)]
        public const int AxNGraw_0s_TEMPCOMP4 = 1406;

        [DeviceAssignVarCode(VarGroup.Dfn, DeviceVarGroup.Cal, 1407, typeof(float), "NGraw_20s_TEMPCOMP4", VarCategory.CalibrationConfiguration, VarCategory.CalibrationSystem, useVarArray: true)]
        public const int AxNGraw_20s_TEMPCOMP4 = 1407;

        [DeviceAssignVarCode(VarGroup.Dfn, DeviceVarGroup.Cal, 1408, typeof(float), "Temperature_Ambient_Set4", VarCategory.CalibrationConfiguration, VarCategory.CalibrationSystem, useVarArray: true)]
        public const int AxTemperature_Ambient_Set4 = 1408;

        [DeviceAssignVarCode(VarGroup.Dfn, DeviceVarGroup.Cal, 1409, typeof(float), "Temperature_ADC_LED4", VarCategory.CalibrationConfiguration, VarCategory.CalibrationSystem, useVarArray: true)]
        public const int AxTemperature_ADC_LED4 = 1409;

        [DeviceAssignVarCode(VarGroup.Dfn, DeviceVarGroup.Cal, 1410, typeof(float), "Temperature_ADC_PHD4", VarCategory.CalibrationConfiguration, VarCategory.CalibrationSystem, useVarArray: true)]
        public const int AxTemperature_ADC_PHD4 = 1410;

        /// <summary>
        /// Block 5 occupies 1500 to 1510. Four DeviceVarGroup.Sys entries reuse numbers from it:
        /// DisplayView at 1500, DisplayOrient at 1501, DisplayStatVersion at 1502 and
        /// TouchCalibCoeff_X_0 at 1510, which falls on Temperature_ADC_PHD5.
        /// </summary>
        [DeviceAssignVarCode(VarGroup.Dfn, DeviceVarGroup.Cal, 1500, typeof(float), "VLED_a_TEMPCOMP5", VarCategory.CalibrationConfiguration, VarCategory.CalibrationSystem, useVarArray: true)]
        public const int AxVLED_a_TEMPCOMP5 = 1500;

        [DeviceAssignVarCode(VarGroup.Dfn, DeviceVarGroup.Cal, 1501, typeof(float), "VLED_b_TEMPCOMP5", VarCategory.CalibrationConfiguration, VarCategory.CalibrationSystem, useVarArray: true)]
        public const int AxVLED_b_TEMPCOMP5 = 1501;

        [DeviceAssignVarCode(VarGroup.Dfn, DeviceVarGroup.Cal, 1502, typeof(float), "NLED_0s_TEMPCOMP5", VarCategory.CalibrationConfiguration, VarCategory.CalibrationSystem, useVarArray: true)]
        public const int AxNLED_0s_TEMPCOMP5 = 1502;

        [DeviceAssignVarCode(VarGroup.Dfn, DeviceVarGroup.Cal, 1503, typeof(float), "NLED_20s_TEMPCOMP5", VarCategory.CalibrationConfiguration, VarCategory.CalibrationSystem, useVarArray: true)]
        public const int AxNLED_20s_TEMPCOMP5 = 1503;

        [DeviceAssignVarCode(VarGroup.Dfn, DeviceVarGroup.Cal, 1504, typeof(float), "NPHD_0s_TEMPCOMP5", VarCategory.CalibrationConfiguration, VarCategory.CalibrationSystem, useVarArray: true)]
        public const int AxNPHD_0s_TEMPCOMP5 = 1504;

        [DeviceAssignVarCode(VarGroup.Dfn, DeviceVarGroup.Cal, 1505, typeof(float), "NPHD_20s_TEMPCOMP5", VarCategory.CalibrationConfiguration, VarCategory.CalibrationSystem, useVarArray: true)]
        public const int AxNPHD_20s_TEMPCOMP5 = 1505;

        [DeviceAssignVarCode(VarGroup.Dfn, DeviceVarGroup.Cal, 1506, typeof(float), "NGraw_0s_TEMPCOMP5", VarCategory.CalibrationConfiguration, VarCategory.CalibrationSystem, useVarArray: true)]
        public const int AxNGraw_0s_TEMPCOMP5 = 1506;

        [DeviceAssignVarCode(VarGroup.Dfn, DeviceVarGroup.Cal, 1507, typeof(float), "NGraw_20s_TEMPCOMP5", VarCategory.CalibrationConfiguration, VarCategory.CalibrationSystem, useVarArray: true)]
        public const int AxNGraw_20s_TEMPCOMP5 = 1507;

        [DeviceAssignVarCode(VarGroup.Dfn, DeviceVarGroup.Cal, 1508, typeof(float), "Temperature_Ambient_Set5", VarCategory.CalibrationConfiguration, VarCategory.CalibrationSystem, useVarArray: true)]
        public const int AxTemperature_Ambient_Set5 = 1508;

        [DeviceAssignVarCode(VarGroup.Dfn, DeviceVarGroup.Cal, 1509, typeof(float), "Temperature_ADC_LED5", VarCategory.CalibrationConfiguration, VarCategory.CalibrationSystem, useVarArray: true)]
        public const int AxTemperature_ADC_LED5 = 1509;

        [DeviceAssignVarCode(VarGroup.Dfn, DeviceVarGroup.Cal, 1510, typeof(float), "Temperature_ADC_PHD5", VarCategory.CalibrationConfiguration, VarCategory.CalibrationSystem, useVarArray: true)]
        public const int AxTemperature_ADC_PHD5 = 1510;

        /// <summary>
        /// Block 6 occupies 1600 to 1610. UserRole uses 1604, the same number as NPHD_0s_TEMPCOMP6,
        /// but under DeviceVarGroup.Cfg with a string type. That entry is the only one to reuse a
        /// number in this block.
        /// </summary>
        [DeviceAssignVarCode(VarGroup.Dfn, DeviceVarGroup.Cal, 1600, typeof(float), "VLED_a_TEMPCOMP6", VarCategory.CalibrationConfiguration, VarCategory.CalibrationSystem, useVarArray: true)]
        public const int AxVLED_a_TEMPCOMP6 = 1600;

        [DeviceAssignVarCode(VarGroup.Dfn, DeviceVarGroup.Cal, 1601, typeof(float), "VLED_b_TEMPCOMP6", VarCategory.CalibrationConfiguration, VarCategory.CalibrationSystem, useVarArray: true)]
        public const int AxVLED_b_TEMPCOMP6 = 1601;

        [DeviceAssignVarCode(VarGroup.Dfn, DeviceVarGroup.Cal, 1602, typeof(float), "NLED_0s_TEMPCOMP6", VarCategory.CalibrationConfiguration, VarCategory.CalibrationSystem, useVarArray: true)]
        public const int AxNLED_0s_TEMPCOMP6 = 1602;

        [DeviceAssignVarCode(VarGroup.Dfn, DeviceVarGroup.Cal, 1603, typeof(float), "NLED_20s_TEMPCOMP6", VarCategory.CalibrationConfiguration, VarCategory.CalibrationSystem, useVarArray: true)]
        public const int AxNLED_20s_TEMPCOMP6 = 1603;

        [DeviceAssignVarCode(VarGroup.Dfn, DeviceVarGroup.Cal, 1604, typeof(float), "NPHD_0s_TEMPCOMP6", VarCategory.CalibrationConfiguration, VarCategory.CalibrationSystem, useVarArray: true)]
        public const int AxNPHD_0s_TEMPCOMP6 = 1604;

        [DeviceAssignVarCode(VarGroup.Dfn, DeviceVarGroup.Cal, 1605, typeof(float), "NPHD_20s_TEMPCOMP6", VarCategory.CalibrationConfiguration, VarCategory.CalibrationSystem, useVarArray: true)]
        public const int AxNPHD_20s_TEMPCOMP6 = 1605;

        [DeviceAssignVarCode(VarGroup.Dfn, DeviceVarGroup.Cal, 1606, typeof(float), "NGraw_0s_TEMPCOMP6", VarCategory.CalibrationConfiguration, VarCategory.CalibrationSystem, useVarArray: true)]
        public const int AxNGraw_0s_TEMPCOMP6 = 1606;

        [DeviceAssignVarCode(VarGroup.Dfn, DeviceVarGroup.Cal, 1607, typeof(float), "NGraw_20s_TEMPCOMP6", VarCategory.CalibrationConfiguration, VarCategory.CalibrationSystem, useVarArray: true)]
        public const int AxNGraw_20s_TEMPCOMP6 = 1607;

        [DeviceAssignVarCode(VarGroup.Dfn, DeviceVarGroup.Cal, 1608, typeof(float), "Temperature_Ambient_Set6", VarCategory.CalibrationConfiguration, VarCategory.CalibrationSystem, useVarArray: true)]
        public const int AxTemperature_Ambient_Set6 = 1608;

        [DeviceAssignVarCode(VarGroup.Dfn, DeviceVarGroup.Cal, 1609, typeof(float), "Temperature_ADC_LED6", VarCategory.CalibrationConfiguration, VarCategory.CalibrationSystem, useVarArray: true)]
        public const int AxTemperature_ADC_LED6 = 1609;

        [DeviceAssignVarCode(VarGroup.Dfn, DeviceVarGroup.Cal, 1610, typeof(float), "Temperature_ADC_PHD6", VarCategory.CalibrationConfiguration, VarCategory.CalibrationSystem, useVarArray: true)]
        public const int AxTemperature_ADC_PHD6 = 1610;

        /// <summary>
        /// Block 7 occupies 1700 to 1710 and overlaps three DeviceVarGroup.Sys entries:
        /// MaxMsrFileSize at 1700, CurrentMsrFile at 1701 and RTC_Prediv_A at 1710. The entries at
        /// 1750 to 1763, such as Temp_Calib_T0, also share DeviceVarGroup.Cal but sit above this
        /// block's offsets 0 to 10.
        /// </summary>
        [DeviceAssignVarCode(VarGroup.Dfn, DeviceVarGroup.Cal, 1700, typeof(float), "VLED_a_TEMPCOMP7", VarCategory.CalibrationConfiguration, VarCategory.CalibrationSystem, useVarArray: true)]
        public const int AxVLED_a_TEMPCOMP7 = 1700;

        [DeviceAssignVarCode(VarGroup.Dfn, DeviceVarGroup.Cal, 1701, typeof(float), "VLED_b_TEMPCOMP7", VarCategory.CalibrationConfiguration, VarCategory.CalibrationSystem, useVarArray: true)]
        public const int AxVLED_b_TEMPCOMP7 = 1701;

        [DeviceAssignVarCode(VarGroup.Dfn, DeviceVarGroup.Cal, 1702, typeof(float), "NLED_0s_TEMPCOMP7", VarCategory.CalibrationConfiguration, VarCategory.CalibrationSystem, useVarArray: true)]
        public const int AxNLED_0s_TEMPCOMP7 = 1702;

        [DeviceAssignVarCode(VarGroup.Dfn, DeviceVarGroup.Cal, 1703, typeof(float), "NLED_20s_TEMPCOMP7", VarCategory.CalibrationConfiguration, VarCategory.CalibrationSystem, useVarArray: true)]
        public const int AxNLED_20s_TEMPCOMP7 = 1703;

        [DeviceAssignVarCode(VarGroup.Dfn, DeviceVarGroup.Cal, 1704, typeof(float), "NPHD_0s_TEMPCOMP7", VarCategory.CalibrationConfiguration, VarCategory.CalibrationSystem, useVarArray: true)]
        public const int AxNPHD_0s_TEMPCOMP7 = 1704;

        [DeviceAssignVarCode(VarGroup.Dfn, DeviceVarGroup.Cal, 1705, typeof(float), "NPHD_20s_TEMPCOMP7", VarCategory.CalibrationConfiguration, VarCategory.CalibrationSystem, useVarArray: true)]
        public const int AxNPHD_20s_TEMPCOMP7 = 1705;

        [DeviceAssignVarCode(VarGroup.Dfn, DeviceVarGroup.Cal, 1706, typeof(float), "NGraw_0s_TEMPCOMP7", VarCategory.CalibrationConfiguration, VarCategory.CalibrationSystem, useVarArray: true)]
        public const int AxNGraw_0s_TEMPCOMP7 = 1706;

        [DeviceAssignVarCode(VarGroup.Dfn, DeviceVarGroup.Cal, 1707, typeof(float), "NGraw_20s_TEMPCOMP7", VarCategory.CalibrationConfiguration, VarCategory.CalibrationSystem, useVarArray: true)]
        public const int AxNGraw_20s_TEMPCOMP7 = 1707;

        [DeviceAssignVarCode(VarGroup.Dfn, DeviceVarGroup.Cal, 1708, typeof(float), "Temperature_Ambient_Set7", VarCategory.CalibrationConfiguration, VarCategory.CalibrationSystem, useVarArray: true)]
        public const int AxTemperature_Ambient_Set7 = 1708;

        [DeviceAssignVarCode(VarGroup.Dfn, DeviceVarGroup.Cal, 1709, typeof(float), "Temperature_ADC_LED7", VarCategory.CalibrationConfiguration, VarCategory.CalibrationSystem, useVarArray: true)]
        public const int AxTemperature_ADC_LED7 = 1709;

        [DeviceAssignVarCode(VarGroup.Dfn, DeviceVarGroup.Cal, 1710, typeof(float), "Temperature_ADC_PHD7", VarCategory.CalibrationConfiguration, VarCategory.CalibrationSystem, useVarArray: true)]
        public const int AxTemperature_ADC_PHD7 = 1710;

        /// <summary>
        /// Block 8 occupies 1800 to 1810. Like block 4, it shares no number with any other
        /// constant.
        /// </summary>
        [DeviceAssignVarCode(VarGroup.Dfn, DeviceVarGroup.Cal, 1800, typeof(float), "VLED_a_TEMPCOMP8", VarCategory.CalibrationConfiguration, VarCategory.CalibrationSystem, useVarArray: true)]
        public const int AxVLED_a_TEMPCOMP8 = 1800;

        [DeviceAssignVarCode(VarGroup.Dfn, DeviceVarGroup.Cal, 1801, typeof(float), "VLED_b_TEMPCOMP8", VarCategory.CalibrationConfiguration, VarCategory.CalibrationSystem, useVarArray: true)]
        public const int AxVLED_b_TEMPCOMP8 = 1801;

        [DeviceAssignVarCode(VarGroup.Dfn, DeviceVarGroup.Cal, 1802, typeof(float), "NLED_0s_TEMPCOMP8", VarCategory.CalibrationConfiguration, VarCategory.CalibrationSystem, useVarArray: true)]
        public const int AxNLED_0s_TEMPCOMP8 = 1802;

        [DeviceAssignVarCode(VarGroup.Dfn, DeviceVarGroup.Cal, 1803, typeof(float), "NLED_20s_TEMPCOMP8", VarCategory.CalibrationConfiguration, VarCategory.CalibrationSystem, useVarArray: true)]
        public const int AxNLED_20s_TEMPCOMP8 = 1803;

        [DeviceAssignVarCode(VarGroup.Dfn, DeviceVarGroup.Cal, 1804, typeof(float), "NPHD_0s_TEMPCOMP8", VarCategory.CalibrationConfiguration, VarCategory.CalibrationSystem, useVarArray: true)]
        public const int AxNPHD_0s_TEMPCOMP8 = 1804;

        [DeviceAssignVarCode(VarGroup.Dfn, DeviceVarGroup.Cal, 1805, typeof(float), "NPHD_20s_TEMPCOMP8", VarCategory.CalibrationConfiguration, VarCategory.CalibrationSystem, useVarArray: true)]
        public const int AxNPHD_20s_TEMPCOMP8 = 1805;

        [DeviceAssignVarCode(VarGroup.Dfn, DeviceVarGroup.Cal, 1806, typeof(float), "NGraw_0s_TEMPCOMP8", VarCategory.CalibrationConfiguration, VarCategory.CalibrationSystem, useVarArray: true)]
        public const int AxNGraw_0s_TEMPCOMP8 = 1806;

        [DeviceAssignVarCode(VarGroup.Dfn, DeviceVarGroup.Cal, 1807, typeof(float), "NGraw_20s_TEMPCOMP8", VarCategory.CalibrationConfiguration, VarCategory.CalibrationSystem, useVarArray: true)]
        public const int AxNGraw_20s_TEMPCOMP8 = 1807;

        [DeviceAssignVarCode(VarGroup.Dfn, DeviceVarGroup.Cal, 1808, typeof(float), "Temperature_Ambient_Set8", VarCategory.CalibrationConfiguration, VarCategory.CalibrationSystem, useVarArray: true)]
        public const int AxTemperature_Ambient_Set8 = 1808;

        [DeviceAssignVarCode(VarGroup.Dfn, DeviceVarGroup.Cal, 1809, typeof(float), "Temperature_ADC_LED8", VarCategory.CalibrationConfiguration, VarCategory.CalibrationSystem, useVarArray: true)]
        public const int AxTemperature_ADC_LED8 = 1809;

        [DeviceAssignVarCode(VarGroup.Dfn, DeviceVarGroup.Cal, 1810, typeof(float), "Temperature_ADC_PHD8", VarCategory.CalibrationConfiguration, VarCategory.CalibrationSystem, useVarArray: true)]
        public const int AxTemperature_ADC_PHD8 = 1810;

        /// <summary>
        /// Block 9 is the last block. Applying 1000 + 100 × n + k with n = 9 and k = 10 gives 1910,
        /// the largest code in the struct, which is Temperature_ADC_PHD9 below.
        /// </summary>
        [DeviceAssignVarCode(VarGroup.Dfn, DeviceVarGroup.Cal, 1900, typeof(float), "VLED_a_TEMPCOMP9", VarCategory.CalibrationConfiguration, VarCategory.CalibrationSystem, useVarArray: true)]
        public const int AxVLED_a_TEMPCOMP9 = 1900;

        [DeviceAssignVarCode(VarGroup.Dfn, DeviceVarGroup.Cal, 1901, typeof(float), "VLED_b_TEMPCOMP9", VarCategory.CalibrationConfiguration, VarCategory.CalibrationSystem, useVarArray: true)]
        public const int AxVLED_b_TEMPCOMP9 = 1901;

        [DeviceAssignVarCode(VarGroup.Dfn, DeviceVarGroup.Cal, 1902, typeof(float), "NLED_0s_TEMPCOMP9", VarCategory.CalibrationConfiguration, VarCategory.CalibrationSystem, useVarArray: true)]
        public const int AxNLED_0s_TEMPCOMP9 = 1902;

        [DeviceAssignVarCode(VarGroup.Dfn, DeviceVarGroup.Cal, 1903, typeof(float), "NLED_20s_TEMPCOMP9", VarCategory.CalibrationConfiguration, VarCategory.CalibrationSystem, useVarArray: true)]
        public const int AxNLED_20s_TEMPCOMP9 = 1903;

        [DeviceAssignVarCode(VarGroup.Dfn, DeviceVarGroup.Cal, 1904, typeof(float), "NPHD_0s_TEMPCOMP9", VarCategory.CalibrationConfiguration, VarCategory.CalibrationSystem, useVarArray: true)]
        public const int AxNPHD_0s_TEMPCOMP9 = 1904;

        [DeviceAssignVarCode(VarGroup.Dfn, DeviceVarGroup.Cal, 1905, typeof(float), "NPHD_20s_TEMPCOMP9", VarCategory.CalibrationConfiguration, VarCategory.CalibrationSystem, useVarArray: true)]
        public const int AxNPHD_20s_TEMPCOMP9 = 1905;

        [DeviceAssignVarCode(VarGroup.Dfn, DeviceVarGroup.Cal, 1906, typeof(float), "NGraw_0s_TEMPCOMP9", VarCategory.CalibrationConfiguration, VarCategory.CalibrationSystem, useVarArray: true)]
        public const int AxNGraw_0s_TEMPCOMP9 = 1906;

        [DeviceAssignVarCode(VarGroup.Dfn, DeviceVarGroup.Cal, 1907, typeof(float), "NGraw_20s_TEMPCOMP9", VarCategory.CalibrationConfiguration, VarCategory.CalibrationSystem, useVarArray: true)]
        public const int AxNGraw_20s_TEMPCOMP9 = 1907;

        [DeviceAssignVarCode(VarGroup.Dfn, DeviceVarGroup.Cal, 1908, typeof(float), "Temperature_Ambient_Set9", VarCategory.CalibrationConfiguration, VarCategory.CalibrationSystem, useVarArray: true)]
        public const int AxTemperature_Ambient_Set9 = 1908;

        [DeviceAssignVarCode(VarGroup.Dfn, DeviceVarGroup.Cal, 1909, typeof(float), "Temperature_ADC_LED9", VarCategory.CalibrationConfiguration, VarCategory.CalibrationSystem, useVarArray: true)]
        public const int AxTemperature_ADC_LED9 = 1909;

        [DeviceAssignVarCode(VarGroup.Dfn, DeviceVarGroup.Cal, 1910, typeof(float), "Temperature_ADC_PHD9", VarCategory.CalibrationConfiguration, VarCategory.CalibrationSystem, useVarArray: true)]
        public const int AxTemperature_ADC_PHD9 = 1910;

        /// <summary>
        /// The geometry entries reuse codes 0 to 4 and 9 with VarGroup.Dfn and DeviceVarGroup.Sys,
        /// the same pair as AxVLedA to AxCalibThreshold. AxGeometryLabel and AxVLedA are both 1,
        /// AxCalibrationFile and AxVLedB are both 2, and AxLutFile and AxUserCalibDate are both 9.
        /// Only the GeometryConfiguration and GeometrySystem categories, set against
        /// CalibrationConfiguration and CalibrationSystem, together with the type and the name,
        /// distinguish each pair. AxGeometryUnit at 0 is the only entry with 0 under this group
        /// pair.
        /// </summary>
        [DeviceAssignVarCode(VarGroup.Dfn, DeviceVarGroup.Sys, AxGeometryUnit, typeof(string), "GeometryUnit", VarCategory.GeometryConfiguration, VarCategory.GeometrySystem, useVarArray: true)]
        public const int AxGeometryUnit = 0;

        [DeviceAssignVarCode(VarGroup.Dfn, DeviceVarGroup.Sys, AxGeometryLabel, typeof(string), "GeometryLabel", VarCategory.GeometryConfiguration, VarCategory.GeometrySystem, useVarArray: true)]
        public const int AxGeometryLabel = 1;

        [DeviceAssignVarCode(VarGroup.Dfn, DeviceVarGroup.Sys, AxCalibrationFile, typeof(string), "CalibraionFile", VarCategory.GeometryConfiguration, VarCategory.GeometrySystem, useVarArray: true)]
        public const int AxCalibrationFile = 2;

        /// <summary>
        /// AxGeometryUserCalibCounter and AxGeometryMeasureCounter are the only entries typed
        /// UInt64, which is ulong in C#. Every other counter-like entry in the struct, such as
        /// AxCounter and AxCalCounter, passes typeof(string).
        /// </summary>
        [DeviceAssignVarCode(VarGroup.Dfn, DeviceVarGroup.Sys, AxGeometryUserCalibCounter, typeof(UInt64), "GeometryUserCalibCounter", VarCategory.GeometryConfiguration, VarCategory.GeometrySystem, useVarArray: true)]
        public const int AxGeometryUserCalibCounter = 3;

        [DeviceAssignVarCode(VarGroup.Dfn, DeviceVarGroup.Sys, AxGeometryMeasureCounter, typeof(UInt64), "GeometryMeasureCounter", VarCategory.GeometryConfiguration, VarCategory.GeometrySystem, useVarArray: true)]
        public const int AxGeometryMeasureCounter = 4;

        /// <summary>
        /// AxLutFile at 9 leaves 5 to 8 unused among the geometry entries. Within the whole
        /// VarGroup.Dfn and DeviceVarGroup.Sys pair, 5 and 8 are held by AxBlackOffset and
        /// AxFactoryCalibDate, while 6 and 7 are free.
        /// </summary>
        [DeviceAssignVarCode(VarGroup.Dfn, DeviceVarGroup.Sys, AxLutFile, typeof(string), "LutFile", VarCategory.GeometryConfiguration, VarCategory.GeometrySystem, useVarArray: true)]
        public const int AxLutFile = 9;

        /// <summary>
        /// TypeId at 418 continues the common run that ends with Angles at 417. It uses
        /// VarGroup.Dfn, though, and like the common entries it sets no useVarArray and passes the
        /// Configuration and System categories.
        /// </summary>
        [DeviceAssignVarCode(VarGroup.Dfn, DeviceVarGroup.Sys, 418, typeof(string), "TypeId", VarCategory.Configuration, VarCategory.System)]
        public const int TypeId = 418;

        /// <summary>
        /// LEDWaitOnTime and MinMsrIntervalTime take 508 and 509, straight after AutoSendCluster at
        /// 507 in the common region, so the 500 run of the struct ends at 509.
        /// </summary>
        [DeviceAssignVarCode(VarGroup.Dfn, DeviceVarGroup.Sys, 508, typeof(ushort), "LEDWaitOnTime", VarCategory.Configuration, VarCategory.System)]
        public const int LEDWaitOnTime = 508;

        [DeviceAssignVarCode(VarGroup.Dfn, DeviceVarGroup.Sys, 509, typeof(ushort), "MinMsrIntervalTime", VarCategory.Configuration, VarCategory.System)]
        public const int MinMsrIntervalTime = 509;

        /// <summary>
        /// The sound entries use 520 to 522. SoundEnable and SoundVolume use DeviceVarGroup.Sys,
        /// while SoundVisible switches to DeviceVarGroup.Cfg. It is the first Cfg entry in the
        /// file.
        /// </summary>
        [DeviceAssignVarCode(VarGroup.Dfn, DeviceVarGroup.Sys, 520, typeof(ushort), "SoundEnable", VarCategory.Configuration, VarCategory.System)]
        public const int SoundEnable = 520;

        [DeviceAssignVarCode(VarGroup.Dfn, DeviceVarGroup.Sys, 521, typeof(ushort), "SoundVolume", VarCategory.Configuration, VarCategory.System)]
        public const int SoundVolume = 521;

        [DeviceAssignVarCode(VarGroup.Dfn, DeviceVarGroup.Cfg, 522, typeof(ushort), "SoundVisible", VarCategory.Configuration, VarCategory.System)]
        public const int SoundVisible = 522;

        /// <summary>
        /// MsrBtSettings, USBSettings and RS232Settings sit on the round hundreds 1000, 1100 and
        /// 1200. Each shares its number with the first entry of TEMPCOMP block 0, 1 or 2, which
        /// uses DeviceVarGroup.Cal instead of DeviceVarGroup.Sys.
        /// </summary>
        [DeviceAssignVarCode(VarGroup.Dfn, DeviceVarGroup.Sys, 1000, typeof(ushort), "MsrBtSettings", VarCategory.Configuration, VarCategory.System)]
        public const int MsrBtSettings = 1000;

        [DeviceAssignVarCode(VarGroup.Dfn, DeviceVarGroup.Sys, 1100, typeof(ushort), "USBSettings", VarCategory.Configuration, VarCategory.System)]
        public const int USBSettings = 1100;

        [DeviceAssignVarCode(VarGroup.Dfn, DeviceVarGroup.Sys, 1200, typeof(ushort), "RS232Settings", VarCategory.Configuration, VarCategory.System)]
        public const int RS232Settings = 1200;

        /// <summary>
        /// The Bluetooth entries take 1300 to 1304, all with DeviceVarGroup.Cfg and typeof(ushort).
        /// They keep the round-hundred start used by the interface entries above, and each one
        /// shares a number with offsets 0 to 4 of TEMPCOMP block 3.
        /// </summary>
        [DeviceAssignVarCode(VarGroup.Dfn, DeviceVarGroup.Cfg, 1300, typeof(ushort), "BluetoothBluetoothEnable", VarCategory.Configuration, VarCategory.System)]
        public const int BluetoothBluetoothEnable = 1300;


        [DeviceAssignVarCode(VarGroup.Dfn, DeviceVarGroup.Cfg, 1301, typeof(ushort), "BluetoothBluetoothPassKey", VarCategory.Configuration, VarCategory.System)]
        public const int BluetoothBluetoothPassKey = 1301;


        [DeviceAssignVarCode(VarGroup.Dfn, DeviceVarGroup.Cfg, 1302, typeof(ushort), "BluetoothBluetoothVisible", VarCategory.Configuration, VarCategory.System)]
        public const int BluetoothBluetoothVisible = 1302;


        [DeviceAssignVarCode(VarGroup.Dfn, DeviceVarGroup.Cfg, 1303, typeof(ushort), "BluetoothBluetoothTxTimeout", VarCategory.Configuration, VarCategory.System)]
        public const int BluetoothBluetoothTxTimeout = 1303;


        [DeviceAssignVarCode(VarGroup.Dfn, DeviceVarGroup.Cfg, 1304, typeof(ushort), "BluetoothBluetoothMacAddress", VarCategory.Configuration, VarCategory.System)]
        public const int BluetoothBluetoothMacAddress = 1304;

        /// <summary>
        /// The display entries occupy 1500 to 1502, and the touch coefficients then continue at
        /// 1510 and 1520. All of them use DeviceVarGroup.Sys.
        /// </summary>
        [DeviceAssignVarCode(VarGroup.Dfn, DeviceVarGroup.Sys, 1500, typeof(ushort), "DisplayView", VarCategory.Configuration, VarCategory.System)]
        public const int DisplayView = 1500;

        /// <summary>
        /// The field is named DisplayOrient, but its name string is "DisplayOrientation". The
        /// non-standard DisplayOrientation at 714 uses the same string, so name strings are not
        /// unique either, and a lookup by name alone would find both entries.
        /// </summary>
        [DeviceAssignVarCode(VarGroup.Dfn, DeviceVarGroup.Sys, 1501, typeof(ushort), "DisplayOrientation", VarCategory.Configuration, VarCategory.System)]
        public const int DisplayOrient = 1501;

        [DeviceAssignVarCode(VarGroup.Dfn, DeviceVarGroup.Sys, 1502, typeof(ushort), "DisplayStatVersion", VarCategory.Configuration, VarCategory.System)]
        public const int DisplayStatVersion = 1502;

        /// <summary>
        /// The touch coefficients place the axis in the tens digit and the index in the units
        /// digit: X at 1510 to 1512 and Y at 1520 to 1522. For example, TouchCalibCoeff_Y_1 is 1520
        /// + 1 = 1521. These six are the only typeof(double) entries in the struct.
        /// </summary>
        [DeviceAssignVarCode(VarGroup.Dfn, DeviceVarGroup.Sys, 1510, typeof(double), "TouchCalibCoeff_X_0", VarCategory.Configuration, VarCategory.System)]
        public const int TouchCalibCoeff_X_0 = 1510;

        [DeviceAssignVarCode(VarGroup.Dfn, DeviceVarGroup.Sys, 1511, typeof(double), "TouchCalibCoeff_X_1", VarCategory.Configuration, VarCategory.System)]
        public const int TouchCalibCoeff_X_1 = 1511;

        [DeviceAssignVarCode(VarGroup.Dfn, DeviceVarGroup.Sys, 1512, typeof(double), "TouchCalibCoeff_X_2", VarCategory.Configuration, VarCategory.System)]
        public const int TouchCalibCoeff_X_2 = 1512;

        [DeviceAssignVarCode(VarGroup.Dfn, DeviceVarGroup.Sys, 1520, typeof(double), "TouchCalibCoeff_Y_0", VarCategory.Configuration, VarCategory.System)]
        public const int TouchCalibCoeff_Y_0 = 1520;

        [DeviceAssignVarCode(VarGroup.Dfn, DeviceVarGroup.Sys, 1521, typeof(double), "TouchCalibCoeff_Y_1", VarCategory.Configuration, VarCategory.System)]
        public const int TouchCalibCoeff_Y_1 = 1521;

        [DeviceAssignVarCode(VarGroup.Dfn, DeviceVarGroup.Sys, 1522, typeof(double), "TouchCalibCoeff_Y_2", VarCategory.Configuration, VarCategory.System)]
        public const int TouchCalibCoeff_Y_2 = 1522;

        /// <summary>
        /// LanguageString, MsrMode, USBMemoryEnable and Units each start at their own tens step:
        /// 1530, 1540, 1550 and 1560. SeqMaxMsr follows MsrMode at 1541. LanguageString is the
        /// string-typed entry among these ushort neighbours.
        /// </summary>
        [DeviceAssignVarCode(VarGroup.Dfn, DeviceVarGroup.Sys, 1530, typeof(string), "LanguageString", VarCategory.Configuration, VarCategory.System)]
        public const int LanguageString = 1530;
        [DeviceAssignVarCode(VarGroup.Dfn, DeviceVarGroup.Sys, 1540, typeof(ushort), "MsrMode", VarCategory.Configuration, VarCategory.System)]
        public const int MsrMode = 1540;
        [DeviceAssignVarCode(VarGroup.Dfn, DeviceVarGroup.Sys, 1541, typeof(ushort), "SeqMaxMsr", VarCategory.Configuration, VarCategory.System)]
        public const int SeqMaxMsr = 1541;
        [DeviceAssignVarCode(VarGroup.Dfn, DeviceVarGroup.Sys, 1550, typeof(ushort), "USBMemoryEnable", VarCategory.Configuration, VarCategory.System)]
        public const int USBMemoryEnable = 1550;
        [DeviceAssignVarCode(VarGroup.Dfn, DeviceVarGroup.Sys, 1560, typeof(ushort), "Units", VarCategory.Configuration, VarCategory.System)]
        public const int Units = 1560;
        /// <summary>
        /// UserRole at 1604 uses DeviceVarGroup.Cfg with a string type. It shares its number with
        /// AxNPHD_0s_TEMPCOMP6, which uses DeviceVarGroup.Cal, and it is the only entry outside the
        /// TEMPCOMP blocks in the 1600 range.
        /// </summary>
        [DeviceAssignVarCode(VarGroup.Dfn, DeviceVarGroup.Cfg, 1604, typeof(string), "UserRole", VarCategory.Configuration, VarCategory.System)]
        public const int UserRole = 1604;

        /// <summary>
        /// MaxMsrFileSize at 1700 is ushort and CurrentMsrFile at 1701 is string. Both share
        /// numbers with the first two entries of TEMPCOMP block 7 but use DeviceVarGroup.Sys.
        /// </summary>
        [DeviceAssignVarCode(VarGroup.Dfn, DeviceVarGroup.Sys, 1700, typeof(ushort), "MaxMsrFileSize", VarCategory.Configuration, VarCategory.System)]
        public const int MaxMsrFileSize = 1700;
        [DeviceAssignVarCode(VarGroup.Dfn, DeviceVarGroup.Sys, 1701, typeof(string), "CurrentMsrFile", VarCategory.Configuration, VarCategory.System)]
        public const int CurrentMsrFile = 1701;
        /// <summary>
        /// The four RTC entries take 1710 to 1713, all ushort under DeviceVarGroup.Sys.
        /// RTC_Prediv_A shares 1710 with AxTemperature_ADC_PHD7 in DeviceVarGroup.Cal.
        /// </summary>
        [DeviceAssignVarCode(VarGroup.Dfn, DeviceVarGroup.Sys, 1710, typeof(ushort), "RTC_Prediv_A", VarCategory.Configuration, VarCategory.System)]
        public const int RTC_Prediv_A = 1710;
        [DeviceAssignVarCode(VarGroup.Dfn, DeviceVarGroup.Sys, 1711, typeof(ushort), "RTC_Prediv_S", VarCategory.Configuration, VarCategory.System)]
        public const int RTC_Prediv_S = 1711;
        [DeviceAssignVarCode(VarGroup.Dfn, DeviceVarGroup.Sys, 1712, typeof(ushort), "RTC_Calib_DCS", VarCategory.Configuration, VarCategory.System)]
        public const int RTC_Calib_DCS = 1712;
        [DeviceAssignVarCode(VarGroup.Dfn, DeviceVarGroup.Sys, 1713, typeof(ushort), "RTC_Calib_DC", VarCategory.Configuration, VarCategory.System)]
        public const int RTC_Calib_DC = 1713;
        /// <summary>
        /// The temperature calibration entries from 1750 to 1763 are float and use
        /// DeviceVarGroup.Cal like the TEMPCOMP blocks. Unlike those blocks, they pass the
        /// Configuration and System categories and set no useVarArray. The T0 and T1 pairs run 1750
        /// to 1755, two codes per name stem.
        /// </summary>
        [DeviceAssignVarCode(VarGroup.Dfn, DeviceVarGroup.Cal, 1750, typeof(float), "Temp_Calib_T0", VarCategory.Configuration, VarCategory.System)]
        public const int Temp_Calib_T0 = 1750;
        [DeviceAssignVarCode(VarGroup.Dfn, DeviceVarGroup.Cal, 1751, typeof(float), "Temp_Calib_T1", VarCategory.Configuration, VarCategory.System)]
        public const int Temp_Calib_T1 = 1751;
        /// <summary>
        /// The LED_Temp_Val and PHD_Temp_Val pairs follow Temp_Calib with the same T0-then-T1
        /// order. The T0 entry of each stem is even and the T1 entry is odd: 1752 and 1753 for LED,
        /// 1754 and 1755 for PHD.
        /// </summary>
        [DeviceAssignVarCode(VarGroup.Dfn, DeviceVarGroup.Cal, 1752, typeof(float), "LED_Temp_Val_T0", VarCategory.Configuration, VarCategory.System)]
        public const int LED_Temp_Val_T0 = 1752;
        [DeviceAssignVarCode(VarGroup.Dfn, DeviceVarGroup.Cal, 1753, typeof(float), "LED_Temp_Val_T1", VarCategory.Configuration, VarCategory.System)]
        public const int LED_Temp_Val_T1 = 1753;
        [DeviceAssignVarCode(VarGroup.Dfn, DeviceVarGroup.Cal, 1754, typeof(float), "PHD_Temp_Val_T0", VarCategory.Configuration, VarCategory.System)]
        public const int PHD_Temp_Val_T0 = 1754;
        [DeviceAssignVarCode(VarGroup.Dfn, DeviceVarGroup.Cal, 1755, typeof(float), "PHD_Temp_Val_T1", VarCategory.Configuration, VarCategory.System)]
        public const int PHD_Temp_Val_T1 = 1755;
        /// <summary>
        /// The coefficient entries restart at 1760. LED takes a and b at 1760 and 1761, and PHD
        /// takes a and b at 1762 and 1763, which leaves 1756 to 1759 unused.
        /// </summary>
        [DeviceAssignVarCode(VarGroup.Dfn, DeviceVarGroup.Cal, 1760, typeof(float), "ADC_LED_Temp_Coeff_a", VarCategory.Configuration, VarCategory.System)]
        public const int ADC_LED_Temp_Coeff_a = 1760;
        [DeviceAssignVarCode(VarGroup.Dfn, DeviceVarGroup.Cal, 1761, typeof(float), "ADC_LED_Temp_Coeff_b", VarCategory.Configuration, VarCategory.System)]
        public const int ADC_LED_Temp_Coeff_b = 1761;
        [DeviceAssignVarCode(VarGroup.Dfn, DeviceVarGroup.Cal, 1762, typeof(float), "ADC_PHD_Temp_Coeff_a", VarCategory.Configuration, VarCategory.System)]
        public const int ADC_PHD_Temp_Coeff_a = 1762;
        [DeviceAssignVarCode(VarGroup.Dfn, DeviceVarGroup.Cal, 1763, typeof(float), "ADC_PHD_Temp_Coeff_b", VarCategory.Configuration, VarCategory.System)]
        public const int ADC_PHD_Temp_Coeff_b = 1763;
        
        /// <summary>
        /// The line-fit entries use VarGroup.Cmd with DeviceVarGroup.Cfg. Enable sits at 38 and
        /// length at 39, followed by sixteen pairs numbered k = 0 to 15, with LineFitInterpolyk at
        /// 40 + 2k and LineFitDeviationk at 41 + 2k. Each Interpoly entry is ushort and each
        /// Deviation entry is signed short.
        /// </summary>
        [DeviceAssignVarCode(VarGroup.Cmd, DeviceVarGroup.Cfg, 38, typeof(ushort), "LineFitEnable", VarCategory.Configuration, VarCategory.System, useVarArray: true)]
        public const int AxLineFitEnable = 38;

        [DeviceAssignVarCode(VarGroup.Cmd, DeviceVarGroup.Cfg, 39, typeof(ushort), "LineFitLength", VarCategory.Configuration, VarCategory.System, useVarArray: true)]
        public const int AxLineFitLength = 39;

        /// <summary>
        /// The first pair, k = 0, gives 40 + 0 = 40 for LineFitInterpoly0 and 41 + 0 = 41 for
        /// LineFitDeviation0. The numbers 38 to 40 also belong to AxName, AxCalDeviation and
        /// AxSetGainTaps under VarGroup.Std and DeviceVarGroup.Sys.
        /// </summary>
        [DeviceAssignVarCode(VarGroup.Cmd, DeviceVarGroup.Cfg, 40, typeof(ushort), "LineFitInterpoly0", VarCategory.Configuration, VarCategory.System, useVarArray: true)]
        public const int AxLineFitInterpoly0 = 40;

        [DeviceAssignVarCode(VarGroup.Cmd, DeviceVarGroup.Cfg, 41, typeof(short), "LineFitDeviation0", VarCategory.Configuration, VarCategory.System, useVarArray: true)]
        public const int AxLineFitDeviation0 = 41;

        [DeviceAssignVarCode(VarGroup.Cmd, DeviceVarGroup.Cfg, 42, typeof(ushort), "LineFitInterpoly1", VarCategory.Configuration, VarCategory.System, useVarArray: true)]
        public const int AxLineFitInterpoly1 = 42; 

        [DeviceAssignVarCode(VarGroup.Cmd, DeviceVarGroup.Cfg, 43, typeof(short), "LineFitDeviation1", VarCategory.Configuration, VarCategory.System, useVarArray: true)]
        public const int AxLineFitDeviation1 = 43; 

        [DeviceAssignVarCode(VarGroup.Cmd, DeviceVarGroup.Cfg, 44, typeof(ushort), "LineFitInterpoly2", VarCategory.Configuration, VarCategory.System, useVarArray: true)]
        public const int AxLineFitInterpoly2 = 44; 

        [DeviceAssignVarCode(VarGroup.Cmd, DeviceVarGroup.Cfg, 45, typeof(short), "LineFitDeviation2", VarCategory.Configuration, VarCategory.System, useVarArray: true)]
        public const int AxLineFitDeviation2 = 45; 

        [DeviceAssignVarCode(VarGroup.Cmd, DeviceVarGroup.Cfg, 46, typeof(ushort), "LineFitInterpoly3", VarCategory.Configuration, VarCategory.System, useVarArray: true)]
        public const int AxLineFitInterpoly3 = 46; 

        [DeviceAssignVarCode(VarGroup.Cmd, DeviceVarGroup.Cfg, 47, typeof(short), "LineFitDeviation3", VarCategory.Configuration, VarCategory.System, useVarArray: true)]
        public const int AxLineFitDeviation3 = 47; 

        [DeviceAssignVarCode(VarGroup.Cmd, DeviceVarGroup.Cfg, 48, typeof(ushort), "LineFitInterpoly4", VarCategory.Configuration, VarCategory.System, useVarArray: true)]
        public const int AxLineFitInterpoly4 = 48; 

        [DeviceAssignVarCode(VarGroup.Cmd, DeviceVarGroup.Cfg, 49, typeof(short), "LineFitDeviation4", VarCategory.Configuration, VarCategory.System, useVarArray: true)]
        public const int AxLineFitDeviation4 = 49; 

        [DeviceAssignVarCode(VarGroup.Cmd, DeviceVarGroup.Cfg, 50, typeof(ushort), "LineFitInterpoly5", VarCategory.Configuration, VarCategory.System, useVarArray: true)]
        public const int AxLineFitInterpoly5 = 50; 

        [DeviceAssignVarCode(VarGroup.Cmd, DeviceVarGroup.Cfg, 51, typeof(short), "LineFitDeviation5", VarCategory.Configuration, VarCategory.System, useVarArray: true)]
        public const int AxLineFitDeviation5 = 51; 

        [DeviceAssignVarCode(VarGroup.Cmd, DeviceVarGroup.Cfg, 52, typeof(ushort), "LineFitInterpoly6", VarCategory.Configuration, VarCategory.System, useVarArray: true)]
        public const int AxLineFitInterpoly6 = 52; 

        [DeviceAssignVarCode(VarGroup.Cmd, DeviceVarGroup.Cfg, 53, typeof(short), "LineFitDeviation6", VarCategory.Configuration, VarCategory.System, useVarArray: true)]
        public const int AxLineFitDeviation6 = 53; 

        /// <summary>
        /// With k = 7, the pair lands on 40 + 14 = 54 for LineFitInterpoly7 and 41 + 14 = 55 for
        /// LineFitDeviation7. Even codes in this run always hold an Interpoly entry and odd codes
        /// always hold a Deviation entry.
        /// </summary>
        [DeviceAssignVarCode(VarGroup.Cmd, DeviceVarGroup.Cfg, 54, typeof(ushort), "LineFitInterpoly7", VarCategory.Configuration, VarCategory.System, useVarArray: true)]
        public const int AxLineFitInterpoly7 = 54; 

        [DeviceAssignVarCode(VarGroup.Cmd, DeviceVarGroup.Cfg, 55, typeof(short), "LineFitDeviation7", VarCategory.Configuration, VarCategory.System, useVarArray: true)]
        public const int AxLineFitDeviation7 = 55; 

        [DeviceAssignVarCode(VarGroup.Cmd, DeviceVarGroup.Cfg, 56, typeof(ushort), "LineFitInterpoly8", VarCategory.Configuration, VarCategory.System, useVarArray: true)]
        public const int AxLineFitInterpoly8 = 56; 

        [DeviceAssignVarCode(VarGroup.Cmd, DeviceVarGroup.Cfg, 57, typeof(short), "LineFitDeviation8", VarCategory.Configuration, VarCategory.System, useVarArray: true)]
        public const int AxLineFitDeviation8 = 57; 

        [DeviceAssignVarCode(VarGroup.Cmd, DeviceVarGroup.Cfg, 58, typeof(ushort), "LineFitInterpoly9", VarCategory.Configuration, VarCategory.System, useVarArray: true)]
        public const int AxLineFitInterpoly9 = 58; 

        [DeviceAssignVarCode(VarGroup.Cmd, DeviceVarGroup.Cfg, 59, typeof(short), "LineFitDeviation9", VarCategory.Configuration, VarCategory.System, useVarArray: true)]
        public const int AxLineFitDeviation9 = 59; 

        [DeviceAssignVarCode(VarGroup.Cmd, DeviceVarGroup.Cfg, 60, typeof(ushort), "LineFitInterpoly10", VarCategory.Configuration, VarCategory.System, useVarArray: true)]
        public const int AxLineFitInterpoly10 = 60; 

        [DeviceAssignVarCode(VarGroup.Cmd, DeviceVarGroup.Cfg, 61, typeof(short), "LineFitDeviation10", VarCategory.Configuration, VarCategory.System, useVarArray: true)]
        public const int AxLineFitDeviation10 = 61; 

        [DeviceAssignVarCode(VarGroup.Cmd, DeviceVarGroup.Cfg, 62, typeof(ushort), "LineFitInterpoly11", VarCategory.Configuration, VarCategory.System, useVarArray: true)]
        public const int AxLineFitInterpoly11 = 62; 

        [DeviceAssignVarCode(VarGroup.Cmd, DeviceVarGroup.Cfg, 63, typeof(short), "LineFitDeviation11", VarCategory.Configuration, VarCategory.System, useVarArray: true)]
        public const int AxLineFitDeviation11 = 63; 

        [DeviceAssignVarCode(VarGroup.Cmd, DeviceVarGroup.Cfg, 64, typeof(ushort), "LineFitInterpoly12", VarCategory.Configuration, VarCategory.System, useVarArray: true)]
        public const int AxLineFitInterpoly12 = 64; 

        [DeviceAssignVarCode(VarGroup.Cmd, DeviceVarGroup.Cfg, 65, typeof(short), "LineFitDeviation12", VarCategory.Configuration, VarCategory.System, useVarArray: true)]
        public const int AxLineFitDeviation12 = 65; 

        [DeviceAssignVarCode(VarGroup.Cmd, DeviceVarGroup.Cfg, 66, typeof(ushort), "LineFitInterpoly13", VarCategory.Configuration, VarCategory.System, useVarArray: true)]
        public const int AxLineFitInterpoly13 = 66; 

        [DeviceAssignVarCode(VarGroup.Cmd, DeviceVarGroup.Cfg, 67, typeof(short), "LineFitDeviation13", VarCategory.Configuration, VarCategory.System, useVarArray: true)]
        public const int AxLineFitDeviation13 = 67;

        [DeviceAssignVarCode(VarGroup.Cmd, DeviceVarGroup.Cfg, 68, typeof(ushort), "LineFitInterpoly14", VarCategory.Configuration, VarCategory.System, useVarArray: true)]
        public const int AxLineFitInterpoly14 = 68;

        [DeviceAssignVarCode(VarGroup.Cmd, DeviceVarGroup.Cfg, 69, typeof(short), "LineFitDeviation14", VarCategory.Configuration, VarCategory.System, useVarArray: true)]
        public const int AxLineFitDeviation14 = 69;

        /// <summary>
        /// The last pair, k = 15, lands on 70 and 71. The line-fit run therefore ends at 71, just
        /// before AxCalBaseValue takes 72.
        /// </summary>
        [DeviceAssignVarCode(VarGroup.Cmd, DeviceVarGroup.Cfg, 70, typeof(ushort), "LineFitInterpoly15", VarCategory.Configuration, VarCategory.System, useVarArray: true)]
        public const int AxLineFitInterpoly15 = 70;

        [DeviceAssignVarCode(VarGroup.Cmd, DeviceVarGroup.Cfg, 71, typeof(short), "LineFitDeviation15", VarCategory.Configuration, VarCategory.System, useVarArray: true)]
        public const int AxLineFitDeviation15 = 71;

        /// <summary>
        /// AxCalBaseValue at 72 keeps VarGroup.Cmd but changes to DeviceVarGroup.Cal, and it uses
        /// signed short like the Deviation entries. No constant in the struct uses 72 under any
        /// other group pair.
        /// </summary>
        [DeviceAssignVarCode(VarGroup.Cmd, DeviceVarGroup.Cal, 72, typeof(short), "CalBaseValue", VarCategory.Configuration, VarCategory.System, useVarArray: true)]
        public const int AxCalBaseValue = 72;

        
        #endregion

        #region Standard member variables axial

        /// <summary>
        /// The standard axial entries take 38 to 40 with VarGroup.Std and DeviceVarGroup.Sys, all
        /// string-typed. They share these numbers with AxLineFitEnable, AxLineFitLength and
        /// AxLineFitInterpoly0, which use VarGroup.Cmd and DeviceVarGroup.Cfg.
        /// </summary>
        [DeviceAssignVarCode(VarGroup.Std, DeviceVarGroup.Sys, 38, typeof(string), "Name", VarCategory.Configuration, VarCategory.System, useVarArray: true)]
        public const int AxName = 38;

        [DeviceAssignVarCode(VarGroup.Std, DeviceVarGroup.Sys, 39, typeof(string), "CalDeviation", VarCategory.Configuration, VarCategory.System, useVarArray: true)]
        public const int AxCalDeviation = 39;

        [DeviceAssignVarCode(VarGroup.Std, DeviceVarGroup.Sys, 40, typeof(string), "SetGainTaps", VarCategory.Configuration, VarCategory.System, useVarArray: true)]
        public const int AxSetGainTaps = 40;

        #endregion

        #region Standard member variables

        /// <summary>
        /// StandardSerialNo shares 507 and DeviceVarGroup.Sys with AutoSendCluster. It differs from
        /// that entry in using VarGroup.Std and a string type.
        /// </summary>
        [DeviceAssignVarCode(VarGroup.Std, DeviceVarGroup.Sys, 507, typeof(string), "StandardSerialNo", VarCategory.Configuration, VarCategory.System)]
        public const int StandardSerialNo = 507;

        #endregion

        #region Non standard member variables

        /// <summary>
        /// The non-standard entries use VarGroup.Std and DeviceVarGroup.Sys without useVarArray.
        /// They occupy 600, 601 and 603, leaving 602 to IsOnStandard under VarGroup.Sys, and then
        /// run from 700 upward.
        /// </summary>
        [DeviceAssignVarCode(VarGroup.Std, DeviceVarGroup.Sys, 600, typeof(string), "IsLocked", VarCategory.Configuration, VarCategory.System)]
        public const int IsLocked = 600;

        [DeviceAssignVarCode(VarGroup.Std, DeviceVarGroup.Sys, 601, typeof(string), "IsHMILocked", VarCategory.Configuration, VarCategory.System)]
        public const int IsHMILocked = 601;

        [DeviceAssignVarCode(VarGroup.Std, DeviceVarGroup.Sys, 603, typeof(string), "IsBusy", VarCategory.Configuration, VarCategory.System)]
        public const int IsBusy = 603;

        /// <summary>
        /// ComMode and SupportedComModes at 700 and 701 begin the 700 run. That run continues one
        /// by one to 715.
        /// </summary>
        [DeviceAssignVarCode(VarGroup.Std, DeviceVarGroup.Sys, 700, typeof(string), "ComMode", VarCategory.Configuration, VarCategory.System)]
        public const int ComMode = 700;

        [DeviceAssignVarCode(VarGroup.Std, DeviceVarGroup.Sys, 701, typeof(string), "SupportedComModes", VarCategory.Configuration, VarCategory.System)]
        public const int SupportedComModes = 701;

        [DeviceAssignVarCode(VarGroup.Std, DeviceVarGroup.Sys, 702, typeof(string), "MeasureType", VarCategory.Configuration, VarCategory.System)]
        public const int MeasureType = 702;

        [DeviceAssignVarCode(VarGroup.Std, DeviceVarGroup.Sys, 703, typeof(string), "StatisticMode", VarCategory.Configuration, VarCategory.System)]
        public const int StatisticMode = 703;

        [DeviceAssignVarCode(VarGroup.Std, DeviceVarGroup.Sys, 704, typeof(string), "SaveMode", VarCategory.Configuration, VarCategory.System)]
        public const int SaveMode = 704;

        [DeviceAssignVarCode(VarGroup.Std, DeviceVarGroup.Sys, 705, typeof(string), "EnableBuzzer", VarCategory.Configuration, VarCategory.System)]
        public const int EnableBuzzer = 705;

        /// <summary>
        /// ActivAngles is the only entry in the non-standard region whose type argument is not
        /// string. UInt16 is the same type as ushort, which Angles and AnglesBinary use.
        /// </summary>
        [DeviceAssignVarCode(VarGroup.Std, DeviceVarGroup.Sys, 706, typeof(UInt16), "ActivAngles", VarCategory.Configuration, VarCategory.System)]
        public const int ActivAngles = 706;

        [DeviceAssignVarCode(VarGroup.Std, DeviceVarGroup.Sys, 707, typeof(string), "RFID", VarCategory.Configuration, VarCategory.System)]
        public const int RFID = 707;

        [DeviceAssignVarCode(VarGroup.Std, DeviceVarGroup.Sys, 708, typeof(string), "AutoPowerOffTime", VarCategory.Configuration, VarCategory.System)]
        public const int AutoPowerOffTime = 708;

        [DeviceAssignVarCode(VarGroup.Std, DeviceVarGroup.Sys, 709, typeof(string), "EnableAutoPowerOff", VarCategory.Configuration, VarCategory.System)]
        public const int EnableAutoPowerOff = 709;

        [DeviceAssignVarCode(VarGroup.Std, DeviceVarGroup.Sys, 710, typeof(string), "MeasurementIntervalTime", VarCategory.Configuration, VarCategory.System)]
        public const int MeasurementIntervalTime = 710;

        [DeviceAssignVarCode(VarGroup.Std, DeviceVarGroup.Sys, 711, typeof(string), "NumberOfMeasurements", VarCategory.Configuration, VarCategory.System)]
        public const int NumberOfMeasurements = 711;

        [DeviceAssignVarCode(VarGroup.Std, DeviceVarGroup.Sys, 712, typeof(string), "MaxCountsSinceCal", VarCategory.Configuration, VarCategory.System)]
        public const int MaxCountsSinceCal = 712;

        [DeviceAssignVarCode(VarGroup.Std, DeviceVarGroup.Sys, 713, typeof(string), "DisplayContrast", VarCategory.Configuration, VarCategory.System)]
        public const int DisplayContrast = 713;

        /// <summary>
        /// This DisplayOrientation at 714 has the same name string as DisplayOrient at 1501. The
        /// two differ in code, VarGroup (Std versus Dfn) and type (string versus ushort).
        /// </summary>
        [DeviceAssignVarCode(VarGroup.Std, DeviceVarGroup.Sys, 714, typeof(string), "DisplayOrientation", VarCategory.Configuration, VarCategory.System)]
        public const int DisplayOrientation = 714;

        [DeviceAssignVarCode(VarGroup.Std, DeviceVarGroup.Sys, 715, typeof(string), "ActiveLanguage", VarCategory.Configuration, VarCategory.System)]
        public const int ActiveLanguage = 715;

        /// <summary>
        /// The 700 run skips 716 and 718. AutodiagnoseTolerance takes 717 and NumberOfLanguages
        /// takes 719, and no constant in the struct uses the two skipped numbers.
        /// </summary>
        [DeviceAssignVarCode(VarGroup.Std, DeviceVarGroup.Sys, 717, typeof(string), "AutodiagnoseTolerance", VarCategory.Configuration, VarCategory.System)]
        public const int AutodiagnoseTolerance = 717;

        [DeviceAssignVarCode(VarGroup.Std, DeviceVarGroup.Sys, 719, typeof(string), "NumberOfLanguages", VarCategory.Configuration, VarCategory.System)]
        public const int NumberOfLanguages = 719;

        /// <summary>
        /// IsCalFactReminder at 720 is the last entry and the highest code in the VarGroup.Std
        /// group.
        /// </summary>
        [DeviceAssignVarCode(VarGroup.Std, DeviceVarGroup.Sys, 720, typeof(string), "IsCalFactReminder", VarCategory.Configuration, VarCategory.System)]
        public const int IsCalFactReminder = 720;

        #endregion // Non standard member variables
    }
}
