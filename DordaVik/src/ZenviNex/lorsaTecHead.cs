/*
 * Models one measuring head as a set of cached fields. Matching ...Flash properties read or write
 * numbered flash addresses through the global communication object, but only when the head is
 * attached and active; some also require one device family on the USB device. SetDeviceInfo and
 * SetAnglesInfo fill the cache by position from string records sent by the device, and the
 * per-angle data lands in the three cAngle objects selected by bit 1, 2 or 4. The DeviceName
 * setter derives VersionID, which picks protocol lookups. Helpers format the expiry date, collect
 * angle status, choose a favorite angle and copy one head into another.
 */
using System;
using System.Collections;
using System.Data;
using System.Globalization;
using System.Windows.Forms;
using DordaVik;

namespace ZenviNex {
    /// <summary>
    /// Holds one sensor head's data as a local copy of values kept in the device flash. Each plain
    /// property only changes the copy. Each matching "...Flash" property also reads or writes the
    /// device, but only while the head is Attached and IsActiveHead; otherwise it behaves like the
    /// plain property.
    /// </summary>
    public class lorsaTecHead {
        #region "Private constants"

        /// <summary>
        /// Passed to every ReportTheException call so logged errors can be traced to this class.
        /// </summary>
        private const string ClassCode = "102";

        #endregion

        #region "Private variables"

        /// <summary>
        /// The layout sizes and ViewMode hold UI state only. Nothing in this class sends them to
        /// the device, and CopyAll leaves them untouched.
        /// </summary>
        private int mintLeftSize = 200;
        private int mintRightSize = 250;
        private int mintMiddleSize;
        private string mstrViewMode = "";
        private bool mblnLockCtrls;
        private bool mblnShowFavorite;
        private double mdblUpperFavorite;
        private double mdblLowerFavorite;
        private int mintFavoriteBaseAngle;
        /// <summary>
        /// Any reading above this bound makes GetFavoriteAngle return 0. The default of 100 applies
        /// until FavoriteStopHigh is assigned.
        /// </summary>
        private int mintFavoriteStopHigh = 100;
        public bool IsTreeViewSelected;
        private int mintADCReadingCount;
        private bool mblnAttached;
        private bool mblnFastCalib;

        private string mstrManufacturer = "";
        private string mstrSerialID = "";
        private string mstrCustomer = "";
        private string mstrDeviceName = "";
        /// <summary>
        /// Only the DeviceName setter writes this field. VersionID has no setter, so assigning
        /// DeviceNameFlash or copying a head leaves it as it was.
        /// </summary>
        private int mintVersionID;
        private string mstrDeviceVersion = "";
        private string mstrFirmwareVers = "";
        private string mstrDeviceSpeciality = "";
        private string mstrExpiryDate = "";
        private string mstrOS = "";
        private string mstrPW = "";
        /// <summary>
        /// Defaults to true, so a new head is marked for saving until a caller or CopyAll changes
        /// it.
        /// </summary>
        private bool mblnSaveToDB = true;
        private string mstrHLed = "";
        private string mstrHSens = "";
        private string mstrHPSoC = "";
        private string mstrHPCB = "";
        private string mstrHUSB = "";
        private string mstrHMech = "";
        private string mstrFriendlyName = "";
        private string mstrStandardSerialID = "";
        private int mintComMode;
        private int mintSupportedComModes;
        private int mintMeasureType;
        private int mintStatisticMode;
        private bool mblnSaveMode;
        private bool mblnEnableBuzzer;
        private int mintActivAngles;
        private bool mblnRFID;
        private int mintAutoPowerOffTime;
        private bool mblnEnableAutoPowerOff;
        private int mintMeasurementIntervalTime;
        private int mintNumberOfMeasurements;
        private double mdblMaxCountsSinceCal;
        /// <summary>
        /// Defaults to true until SetDeviceInfo overwrites it from field 50 of the device-info
        /// record.
        /// </summary>
        private bool mblnIsCalFactReminder = true;
        private bool mblnPwLock;
        /// <summary>
        /// Defaults to true. SetDeviceInfo never sets it, so it changes only through IgnoreStd,
        /// IgnoreStdFlash or CopyAll.
        /// </summary>
        private bool mblnIgnoreStd = true;
        private bool mblnIsOnStd;
        /// <summary>
        /// SetDeviceInfo stores 0 here when field 17 doesn't parse, so 0 can mean either no error
        /// code or an unreadable one.
        /// </summary>
        private int mintError;
        /// <summary>
        /// Together with mblnAttached, this flag gates every flash read and write. A head that is
        /// attached but not active works only on its cache.
        /// </summary>
        private bool mblnIsActiveHead;
        private bool mblnCalInProgress;
        private bool mblnIsBusy;
        /// <summary>
        /// Starts at 1000 until a real reading replaces it, so a fresh head never looks like it has
        /// a measured temperature.
        /// </summary>
        private double mdblLastTemperatureValue = 1000;

        // Head information
        private string mstrAngles = "";
        /// <summary>
        /// A bit mask of the angles the head carries: bit 1 for A1, 2 for A2, 4 for A3. For
        /// example, 5 enables A1 and A3, and 0 makes FillStatusCollection add nothing.
        /// </summary>
        private byte mbteAnglesBin;
        /// <summary>
        /// Defaults to 1, which is the bit that stands for A1 in the angle masks used below.
        /// </summary>
        private byte mbteMeasAnglesBin = 1;
        /// <summary>
        /// The first constructor argument is the angle's bit in AnglesBin (1, 2, 4), which
        /// FillStatusCollection and SetAnglesInfo use to pick A1, A2 or A3.
        /// </summary>
        private cAngle mobjA1 = new cAngle(1, 5, 50, 40);
        private cAngle mobjA2 = new cAngle(2, 15, 65, 40);
        private cAngle mobjA3 = new cAngle(4, 20, 80, 60);

        /// <summary>
        /// Assigned from outside through USBDevice. SetDeviceInfo and the family-gated ...Flash
        /// properties dereference it, so it must be set before they are used on an attached, active
        /// head.
        /// </summary>
        private RenlaTia.cZEDevice mobjUSBDevice;
        /// <summary>
        /// Every catch in this class reports through this handler. Because it is read in the
        /// constructor, the global handler must exist before any head is created.
        /// </summary>
        private lorsaTecExceptionHandler mobjExceptionHandler;

        // Counter of measurements for each head
        private lorsaTecRun mobjRun = new lorsaTecRun();
        #endregion

        #region "Constructor"

        /// <summary>
        /// The angles are built before this constructor runs, so only their back-reference to this
        /// head has to be set here.
        /// </summary>
        public lorsaTecHead() {
            // The handler is read once here, so replacing ZEUtility.GlobalExceptionHandler later
            // does not affect heads that already exist.
            mobjExceptionHandler = ZEUtility.GlobalExceptionHandler;
            // The back-reference is set only here; the A1 to A3 property setters don't set it, so
            // an angle assigned through them keeps whatever Head it already had.
            mobjA1.Head = this;
            mobjA2.Head = this;
            mobjA3.Head = this;
        }
        #endregion

        #region "Public methods"

        /// <summary>
        /// Returns the expiry date in the current UI culture's short date format. The stored value
        /// is parsed as a German-format date, for example "31.12.2025".
        /// </summary>
        public string GetExpiryDate() {
            // Flow: return the two all-zero forms and "-" unchanged, parse anything else as a
            // German date, then reformat it for display. Any failure is reported and ends in an
            // empty string.
            try {
                // All-zero dates and "-" are returned as they are, because DateTime.Parse would
                // throw on them.
                if (mstrExpiryDate == "00.00.00" || mstrExpiryDate == "00.00.0000") {
                    return mstrExpiryDate;
                }
                if (mstrExpiryDate == "-") {
                    return mstrExpiryDate;
                }
                // German order is day, month, year, so a month-first string whose day is above 12
                // fails to parse and ends in the catch. Passing true lets the user's overrides of
                // the German culture apply to parsing.
                IFormatProvider deLocale = new CultureInfo("de-DE", true);
                DateTime d = DateTime.Parse(mstrExpiryDate, deLocale);
                // ToShortDateString already formats with the thread culture, so the second
                // ToString only returns that same string.
                return d.ToShortDateString().ToString(Application.CurrentCulture.DateTimeFormat);
            } catch (Exception ex) {
                // Non-critical failures are only written to the log with no dialog; critical ones
                // are logged and also shown. Every catch in this class uses this two-branch
                // pattern, with its own codes and report mode.
                if (!mobjExceptionHandler.IsCriticalException(ex)) {
                    mobjExceptionHandler.ReportTheException(ex, ClassCode, "100050", "100050", "000000", "000000", lorsaTecExceptionHandler.ReportMode.WriteLog, false);
                } else {
                    mobjExceptionHandler.ReportTheException(ex, ClassCode, "101010", "101010", "101010", "101010", lorsaTecExceptionHandler.ReportMode.WriteLogAndShowMessage, true);
                }
                // Any parse failure gives an empty string, never the raw stored value.
                return "";
            }
        }

        /// <summary>
        /// Adds the non-null status entries of each angle whose bit (1, 2, 4) is set in AnglesBin.
        /// Each entry is its own key, so Hashtable.Add throws if the same status object is already
        /// in the table.
        /// </summary>
        public void FillStatusCollection(ref Hashtable StatusCollection) {
            // Checks run for A1, then A2, then A3. For each angle the order is factory
            // calibration, calibration, calibration counter and calibration temperature. There is
            // no catch, so an exception from Add ends the method with the earlier entries already
            // in the table.
            lorsaTecStatus CheckElement;
            // This is a bit test, not an equality test: AnglesBin 7 runs all three blocks, and 6
            // runs only the A2 and A3 blocks.
            if ((AnglesBin & 1) == 1) {
                CheckElement = A1.StatusFactoryCalibration();
                if (CheckElement != null) {
                    StatusCollection.Add(CheckElement, CheckElement);
                }
                CheckElement = A1.StatusCalibration();
                if (CheckElement != null) {
                    StatusCollection.Add(CheckElement, CheckElement);
                }
                CheckElement = A1.StatusCalCounter();
                if (CheckElement != null) {
                    StatusCollection.Add(CheckElement, CheckElement);
                }
                CheckElement = A1.StatusCalTemp();
                if (CheckElement != null) {
                    StatusCollection.Add(CheckElement, CheckElement);
                }
            }
            if ((AnglesBin & 2) == 2) {
                CheckElement = A2.StatusFactoryCalibration();
                if (CheckElement != null) {
                    StatusCollection.Add(CheckElement, CheckElement);
                }
                CheckElement = A2.StatusCalibration();
                if (CheckElement != null) {
                    StatusCollection.Add(CheckElement, CheckElement);
                }
                CheckElement = A2.StatusCalCounter();
                if (CheckElement != null) {
                    StatusCollection.Add(CheckElement, CheckElement);
                }
                CheckElement = A2.StatusCalTemp();
                if (CheckElement != null) {
                    StatusCollection.Add(CheckElement, CheckElement);
                }
            }
            if ((AnglesBin & 4) == 4) {
                CheckElement = A3.StatusFactoryCalibration();
                if (CheckElement != null) {
                    StatusCollection.Add(CheckElement, CheckElement);
                }
                CheckElement = A3.StatusCalibration();
                if (CheckElement != null) {
                    StatusCollection.Add(CheckElement, CheckElement);
                }
                CheckElement = A3.StatusCalCounter();
                if (CheckElement != null) {
                    StatusCollection.Add(CheckElement, CheckElement);
                }
                CheckElement = A3.StatusCalTemp();
                if (CheckElement != null) {
                    StatusCollection.Add(CheckElement, CheckElement);
                }
            }
        }

        /// <summary>
        /// Reads the communication protocol lookup table
        /// </summary>
        /// <returns></returns>
        private DataSet ReadCommProtocolFile() {
            // The DataSet name is only a label. Table names come from the XML, and
            // GetCommProtocolVersion looks up tblCommProtocolLookup by that name.
            DataSet dstTmp = new DataSet("CommProtocol");
            // The path is joined by plain concatenation, so AppPath and TablePath must already end
            // with a path separator.
            string filePath = ZEUtility.GlobalAppSettings.Path.AppPath + ZEUtility.GlobalAppSettings.Path.TablePath;
            string filePathName = filePath + ZEUtility.GlobalAppSettings.Path.CommProtocolVersionFile;
            try {
                // ReadXml without a schema infers the columns as text, which is why
                // GetCommProtocolVersion converts column 2 with Convert.ToInt32.
                dstTmp.ReadXml(filePathName);
                // When the setting is on, a debug popup shows the resolved path after a successful
                // read.
                if (ZEUtility.GlobalAppSettings.Debug.PathPopup) {
                    MessageBox.Show("CommProtocol.xml Path: " + filePath + ZEUtility.GlobalAppSettings.Path.CommProtocolVersionFile);
                }
            } catch (Exception ex) {
                if (!mobjExceptionHandler.IsCriticalException(ex)) {
                    mobjExceptionHandler.ReportTheException(ex, ClassCode, "100060", "100060", "000000", "000000", lorsaTecExceptionHandler.ReportMode.WriteLogAndShowMessage, true, (filePath + ZEUtility.GlobalAppSettings.Path.CommProtocolVersionFile));
                } else {
                    mobjExceptionHandler.ReportTheException(ex, ClassCode, "101010", "101010", "101010", "101010", lorsaTecExceptionHandler.ReportMode.WriteLogAndShowMessage, true);
                }
            }
            // The DataSet is returned whether or not the read succeeded. After a failed read it
            // holds no tables.
            return dstTmp;
        }

        /// <summary>
        /// Doubles single quotes so a value can sit inside a quoted DataTable.Select literal; for
        /// example O'Brien becomes O''Brien. Null becomes an empty string.
        /// </summary>
        private static string EscapeFilterValue(string value) {
            if (value == null) {
                return "";
            }
            return value.Replace("'", "''");
        }

        /// <summary>
        /// Looks up the protocol version in tblCommProtocolLookup by device name (column 0) and
        /// firmware (column 1), and reads column 2. Returns 0 when no row matches or when lookup or
        /// conversion fails.
        /// </summary>
        public int GetCommProtocolVersion(string FirmwareVersion, string DeviceName) {
            // This DataSet is replaced by the file contents a few lines below.
            DataSet dstKnowledge = new DataSet("CommProtocol");
            DataRow[] dr;
            // Stays 0 unless a matching row is found and its column 2 converts. Callers therefore
            // get 0 for any unknown device or firmware.
            int intVersion = 0;
            string strVersion = "";
            string strTmpFirmwareVersion = "";
            string strDeviceName = "";
            strTmpFirmwareVersion = FirmwareVersion;
            strDeviceName = DeviceName;

            // Each call reads the XML file again; nothing is cached between calls.
            dstKnowledge = ReadCommProtocolFile();
            // Column names come from the file itself, so the filter follows whatever headers the
            // XML holds. These two lines are outside the try, so a missing table throws to the
            // caller.
            string fieldHeadName = dstKnowledge.Tables[0].Columns[0].ColumnName;
            string fieldFirmware = dstKnowledge.Tables[0].Columns[1].ColumnName;

            try {
                // For null or "Default" firmware, the result depends only on VersionID. The select
                // on the next line is overwritten and so has no effect on the result.
                if (strTmpFirmwareVersion == null || strTmpFirmwareVersion == "Default") {
                    dr = dstKnowledge.Tables["tblCommProtocolLookup"].Select(fieldHeadName + " = '" + EscapeFilterValue(strDeviceName) + "' AND " + fieldFirmware + " = '" + EscapeFilterValue(strTmpFirmwareVersion) + "'");
                    // 4368 is what the DeviceName setter produces for "BELVALIX 1110": the digits
                    // "1110" read as hex give 0x1110 = 4368. In the same way, 4384 corresponds to
                    // "BELVALIX 1120".
                    if (VersionID == Codes.VersionIDs.VERSIONID_1110) {
                        // Falls back to the fixed default row for this family, whatever the actual
                        // DeviceName is.
                        dr = dstKnowledge.Tables["tblCommProtocolLookup"].Select(fieldHeadName + " = 'BELVALIX 1110' AND " + fieldFirmware + " = 'Default'");
                        if (dr.Length > 0) {
                            // Only the first matching row is used. A non-numeric cell makes
                            // Convert.ToInt32 throw into the catch below, and the result stays 0.
                            strVersion = dr[0].ItemArray[2].ToString();
                            intVersion = Convert.ToInt32(strVersion);
                        }
                    } else if (VersionID == Codes.VersionIDs.VERSIONID_1120) {
                        // Same fallback as above, for the other family.
                        dr = dstKnowledge.Tables["tblCommProtocolLookup"].Select(fieldHeadName + " = 'BELVALIX 1120' AND " + fieldFirmware + " = 'Default'");
                        if (dr.Length > 0) {
                            strVersion = dr[0].ItemArray[2].ToString();
                            intVersion = Convert.ToInt32(strVersion);
                        }
                    }
                    // Any other VersionID returns 0 here.
                    return intVersion;
                } else {
                    // Reduces the firmware string to the key stored in the table. With 8 or more
                    // characters, the key is everything after the first space; if there is no
                    // space, IndexOf gives -1 and the whole string is kept. With fewer than 8, the
                    // key is the last 4 characters; for example "FW 2.05" becomes "2.05". Fewer
                    // than 4 characters throws and is reported, and 0 is returned.
                    int intLen = strTmpFirmwareVersion.Length;
                    if (intLen >= 8) {
                        // IndexOf searches the whole string. For "FW V2.10.3" (10 characters) the
                        // space is at 2, so Substring(3, 10 - 2 - 1 = 7) gives "V2.10.3".
                        int intPos = strTmpFirmwareVersion.IndexOf(' ', 0, intLen);
                        strTmpFirmwareVersion = strTmpFirmwareVersion.Substring(intPos + 1, intLen - intPos - 1);
                    } else {
                        strTmpFirmwareVersion = strTmpFirmwareVersion.Substring(intLen - 4, 4);
                    }

                    // Both values pass through EscapeFilterValue, so a quote in the device name or
                    // firmware cannot end the filter literal early.
                    dr = dstKnowledge.Tables["tblCommProtocolLookup"].Select(fieldHeadName + " = '" + EscapeFilterValue(strDeviceName) + "' AND " + fieldFirmware + " = '" + EscapeFilterValue(strTmpFirmwareVersion) + "'");
                    // The exact device-and-firmware pair wins when present; duplicates later in
                    // the file are ignored.
                    if (dr.Length > 0) {
                        strVersion = dr[0].ItemArray[2].ToString();
                        intVersion = Convert.ToInt32(strVersion);
                    } else {
                        // Device.Name is not defined in database
                        if (VersionID == Codes.VersionIDs.VERSIONID_1110) {
                            dr = dstKnowledge.Tables["tblCommProtocolLookup"].Select(fieldHeadName + " = 'BELVALIX 1110' AND " + fieldFirmware + " = 'Default'");
                            if (dr.Length > 0) {
                                strVersion = dr[0].ItemArray[2].ToString();
                                intVersion = Convert.ToInt32(strVersion);
                            }
                        } else if (VersionID == Codes.VersionIDs.VERSIONID_1120) {
                            dr = dstKnowledge.Tables["tblCommProtocolLookup"].Select(fieldHeadName + " = 'BELVALIX 1120' AND " + fieldFirmware + " = 'Default'");
                            if (dr.Length > 0) {
                                strVersion = dr[0].ItemArray[2].ToString();
                                intVersion = Convert.ToInt32(strVersion);
                            }
                        }
                    }
                }
            } catch (Exception ex) {
                // Unlike GetExpiryDate, both branches here show a message to the user. After
                // reporting, the method falls through and returns whatever intVersion holds,
                // usually 0.
                if (!mobjExceptionHandler.IsCriticalException(ex)) {
                    mobjExceptionHandler.ReportTheException(ex, ClassCode, "100050", "100050", "000000", "000000", lorsaTecExceptionHandler.ReportMode.WriteLogAndShowMessage, true);
                } else {
                    mobjExceptionHandler.ReportTheException(ex, ClassCode, "101010", "101010", "101010", "101010", lorsaTecExceptionHandler.ReportMode.WriteLogAndShowMessage, true);
                }
            }
            return intVersion;
        }
        #endregion

        /// <summary>
        /// Fills the head from the device-info record at fixed positions. res must hold at least 50
        /// entries or an index exception escapes, since only some conversions are guarded. Numeric
        /// fields that fail to convert become 0.
        /// </summary>
        internal void SetDeviceInfo(string[] res) {
            // Positions 0 to 2, 10 to 12, 29, 30 and 46 to 49 are never read. All other indexes
            // are fixed positions in the device record.
            mstrManufacturer = res[3]; //r[3]
            mstrSerialID = res[4]; //r[4]
            mstrCustomer = res[5]; //r[5]
            //der devicename setz je nach ersten eiintrag die intverison (VersionID)
            DeviceName = res[6]; //r[6]
            mstrDeviceVersion = res[7]; //r[7]
            mstrDeviceSpeciality = res[8]; //r[8]
            mstrFriendlyName = res[9]; //r[9]
            try {
                // Each numeric field has its own try, so one bad value sets only that field to 0
                // and parsing continues with the next position.
                mintADCReadingCount = Convert.ToInt32(res[13]);
            } catch {
                mintADCReadingCount = 0;
            }
            // The date text is stored as sent; GetExpiryDate parses and formats it later.
            mstrExpiryDate = res[14]; //r[14]
            mstrOS = res[15]; //r[15]
            mstrPW = res[16]; //r[16]

            try {
                mintError = Convert.ToInt32(res[17]);
            } catch {
                mintError = 0;
            }
            mstrFirmwareVers = res[18]; //r[18]
            mstrHLed = res[19]; //r[19]
            mstrHSens = res[20]; //r[20]
            mstrHPSoC = res[21]; //r[21]
            mstrHPCB = res[22]; //r[22]
            mstrHUSB = res[23]; //r[23]
            mstrHMech = res[24]; //r[24]
            // For the family checked below, Angles ends up holding the remapped id rather than the
            // one the device sent.
            mstrAngles = res[25]; //r[25]
            try {
                // mobjUSBDevice must be set before this call. A null device throws here, the catch
                // sets AnglesBin to 0, and the remaining fields are still read.
                if (mobjUSBDevice.VersionID == Codes.VersionIDs.VERSIONID_1130) {
                    // For this device family, combination ids 36 and 37 are read as 15 and 30
                    // before the lookup in AnglesCombinations.
                    if (mstrAngles == "36") {
                        mstrAngles = "15";
                    } else if (mstrAngles == "37") {
                        mstrAngles = "30";
                    }
                    // AnglesCombinations is a shared table on the global heads object, and its
                    // column 1 holds the bit mask. For example, a matching row with 5 in column 1
                    // enables A1 and A3.
                    DataRow[] dataRows = ZEUtility.GlobalHeads.AnglesCombinations.Select("IDAngleCombination = '" + EscapeFilterValue(mstrAngles) + "'");
                    // A row with fewer than 9 columns counts as no match, so AnglesBin becomes 0
                    // and no angle is enabled.
                    if (dataRows != null && dataRows.Length > 0 && dataRows[0].ItemArray != null && dataRows[0].ItemArray.Length >= 9) {
                        // Convert.ToByte throws for values above 255 or for non-numeric text, and
                        // the outer catch then sets the mask to 0.
                        mbteAnglesBin = Convert.ToByte(dataRows[0].ItemArray[1]);
                    } else {
                        mbteAnglesBin = 0;
                    }
                } else {
                    // Other families send the bit mask directly in field 26, so no table lookup is
                    // needed.
                    mbteAnglesBin = Convert.ToByte(res[26]); //bin(byte) r[26]	
                }
            } catch {
                mbteAnglesBin = 0;
            }

            // Flag fields in this record are "0" for false; any other text, including an empty
            // string, reads as true.
            if (res[27] == "0") {
                mblnIsOnStd = false;
            } else {
                mblnIsOnStd = true;
            }
            if (res[28] == "0") {
                mblnCalInProgress = false;
            } else {
                mblnCalInProgress = true;
            }
            // Field 31 holds the standard's serial; positions 29 and 30 are skipped.
            mstrStandardSerialID = res[31]; //r[31]
            if (res[32] == "0") {
                mblnIsBusy = false;
            } else {
                mblnIsBusy = true;
            }
            try {
                mintComMode = Convert.ToInt32(res[33]);
            } catch {
                mintComMode = 0;
            }
            try {
                mintSupportedComModes = Convert.ToInt32(res[34]);
            } catch {
                mintSupportedComModes = 0;
            }
            try {
                mintMeasureType = Convert.ToInt32(res[35]);
            } catch {
                mintMeasureType = 0;
            }
            try {
                mintStatisticMode = Convert.ToInt32(res[36]);
            } catch {
                mintStatisticMode = 0;
            }
            if (res[37] == "0") {
                mblnSaveMode = false;
            } else {
                mblnSaveMode = true;
            }
            if (res[38] == "0") {
                mblnEnableBuzzer = false;
            } else {
                mblnEnableBuzzer = true;
            }
            try {
                mintActivAngles = Convert.ToInt32(res[39]);
            } catch {
                mintActivAngles = 0;
            }
            if (res[40] == "0") {
                mblnRFID = false;
            } else {
                mblnRFID = true;
            }
            try {
                mintAutoPowerOffTime = Convert.ToInt32(res[41]);
            } catch {
                mintAutoPowerOffTime = 0;
            }
            if (res[42] == "0") {
                mblnEnableAutoPowerOff = false;
            } else {
                mblnEnableAutoPowerOff = true;
            }
            try {
                mintMeasurementIntervalTime = Convert.ToInt32(res[43]);
            } catch {
                mintMeasurementIntervalTime = 0;
            }
            try {
                mintNumberOfMeasurements = Convert.ToInt32(res[44]);
            } catch {
                mintNumberOfMeasurements = 0;
            }
            try {
                // Parsed with the current culture, so the decimal separator expected in field 45
                // depends on the UI language.
                mdblMaxCountsSinceCal = Convert.ToDouble(res[45]);
            } catch {
                mdblMaxCountsSinceCal = 0;
            }
            // Field 50 is the highest index this method reads.
            if (res[50] == "0") {
                mblnIsCalFactReminder = false;
            } else {
                mblnIsCalFactReminder = true;
            }

            // Store the current OS version on the head if it differs
            string strOSChecked = System.Environment.OSVersion.Version.ToString();
            // Pad with spaces up to 10 chars
            strOSChecked = strOSChecked.PadLeft(10);

            // Compared with the padded string, because the stored OS field is right-aligned to 10
            // characters. For example, "6.1.7601" becomes "  6.1.7601".
            if (strOSChecked != mstrOS) {
                // Uses OSFlashUnsafe, which writes to the device without the Attached and
                // IsActiveHead check, so this write happens even for an inactive head.
                OSFlashUnsafe = strOSChecked;
            }
        }

        /// <summary>
        /// ang is the angle's bit (1, 2 or 4), not an index. A record whose field 4 holds this
        /// fixed id is parsed with the shorter layout; any other record uses the base layout. Any
        /// other ang value changes nothing.
        /// </summary>
        public void SetAnglesInfo(string[] res, int ang) {
            // Only the res[4] read can throw into this catch, for example on a record shorter than
            // five entries. Both layout methods catch their own errors.
            try {
                // An exact, case-sensitive string comparison on field 4; any other content takes
                // the base layout.
                if (res[4] == "27d43b99-2349-4306-8b6c-4d1df73aedc7") {
                    SetAnglesInfoBelvalix1130(res, ang);
                } else {
                    SetAnglesInfoBase(res, ang);
                }
            } catch (Exception ex) {
                if (!mobjExceptionHandler.IsCriticalException(ex)) {
                    mobjExceptionHandler.ReportTheException(ex, ClassCode, "100050", "100050", "000000", "000000", lorsaTecExceptionHandler.ReportMode.WriteLog, false);
                } else {
                    mobjExceptionHandler.ReportTheException(ex, ClassCode, "101010", "101010", "101010", "101010", lorsaTecExceptionHandler.ReportMode.WriteLogAndShowMessage, true);
                }
            }
        }

        /// <summary>
        /// This layout carries only date, standard value, tolerance, factory date and
        /// second-standard value, at positions that differ from the base layout. It uses
        /// invariant-culture parsing, and values are taken unscaled; the base layout divides them
        /// by 10.
        /// </summary>
        private void SetAnglesInfoBelvalix1130(string[] res, int ang) {
            try {
                // ang is the angle bit, so case 4 means A3. Any other value matches no case and
                // changes nothing.
                switch (ang) {
                    case 1:
                        // Marks the angle as filled from this layout. SetAnglesInfoBase resets it
                        // to null.
                        A1.AdditionalId = "27d43b99-2349-4306-8b6c-4d1df73aedc7";
                        A1.CalDate = res[16];
                        // With the invariant culture, a dot is always the decimal separator
                        // whatever the UI language, so "12.5" gives 12.5.
                        A1.CalStandValue = Convert.ToDouble(res[10], lorsaTecCulture.cCultureInfoInvariant);
                        A1.CalTolerance = Convert.ToDouble(res[15], lorsaTecCulture.cCultureInfoInvariant);
                        A1.CalFactDate = res[5];
                        // No flag for a second standard is read from this layout, so it is forced
                        // off even though the second-standard value is read just below.
                        A1.Cal2Standard = false;
                        // If any conversion in a case throws, the fields assigned before it keep
                        // their new values, including AdditionalId, and the later ones keep their
                        // old values.
                        A1.Cal2StandValue = Convert.ToDouble(res[12], lorsaTecCulture.cCultureInfoInvariant);
                        break;
                    case 2:
                        A2.AdditionalId = "27d43b99-2349-4306-8b6c-4d1df73aedc7";
                        A2.CalDate = res[16];
                        A2.CalStandValue = Convert.ToDouble(res[10], lorsaTecCulture.cCultureInfoInvariant);
                        A2.CalTolerance = Convert.ToDouble(res[15], lorsaTecCulture.cCultureInfoInvariant);
                        A2.CalFactDate = res[5];
                        A2.Cal2Standard = false;
                        A2.Cal2StandValue = Convert.ToDouble(res[12], lorsaTecCulture.cCultureInfoInvariant);
                        break;
                    case 4:
                        A3.AdditionalId = "27d43b99-2349-4306-8b6c-4d1df73aedc7";
                        A3.CalDate = res[16];
                        A3.CalStandValue = Convert.ToDouble(res[10], lorsaTecCulture.cCultureInfoInvariant);
                        A3.CalTolerance = Convert.ToDouble(res[15], lorsaTecCulture.cCultureInfoInvariant);
                        A3.CalFactDate = res[5];
                        A3.Cal2Standard = false;
                        A3.Cal2StandValue = Convert.ToDouble(res[12], lorsaTecCulture.cCultureInfoInvariant);
                        break;
                }
            } catch (Exception ex) {
                if (!mobjExceptionHandler.IsCriticalException(ex)) {
                    mobjExceptionHandler.ReportTheException(ex, ClassCode, "100050", "100050", "000000", "000000", lorsaTecExceptionHandler.ReportMode.WriteLog, false);
                } else {
                    mobjExceptionHandler.ReportTheException(ex, ClassCode, "101010", "101010", "101010", "101010", lorsaTecExceptionHandler.ReportMode.WriteLogAndShowMessage, true);
                }
            }
        }

        /// <summary>
        /// Each angle has its own try, so a bad field stops only the remaining assignments for that
        /// angle. Fields already assigned keep their new values, so an angle can end up partly
        /// updated.
        /// </summary>
        internal void SetAnglesInfoBase(string[] res, int ang) {
            //res is string array of cZEU_RADIO_Report struct pointer recorded from head (SENDANG1)
            try {
                // The three try blocks are tested in turn, but only the block whose bit equals ang
                // does any work. For ang 1, 2 or 4, exactly one angle changes.
                if (ang == 1) {
                    A1.AdditionalId = null;
                    // Field 4 is read as the counter here, while SetAnglesInfo compares the same
                    // position against the fixed id. A record with the id never reaches this line.
                    A1.Counter = Convert.ToInt32(res[4]); // r[4]
                    // A null entry throws here. Any text other than "0", including an empty
                    // string, marks the angle faulty.
                    if (res[6].ToString() == "0") // r[6],
                    {
                        A1.Faulty = false;
                    } else {
                        A1.Faulty = true;
                    }

                    // Unlike SetAnglesInfoBelvalix1130, these conversions use the current thread
                    // culture, so a decimal point in the record depends on the UI language.
                    A1.RangeFactor = Convert.ToDouble(res[7]); // r[7]
                    // CalOffset must be an integer string. A value such as "12.5" throws, and the
                    // remaining A1 fields keep their old values.
                    A1.CalOffset = Convert.ToInt32(res[8]); // r[8]
                    // This is integer division before assignment: 1234 becomes 123, and the
                    // fractional part is dropped. The double fields below keep it; for example
                    // 1234 becomes 123.4.
                    A1.CalValue = Convert.ToInt32(res[9]) / 10; // r[9]
                    A1.CalStandValue = Convert.ToDouble(res[10]) / 10; // r[10]
                    // Field 11 is skipped between the two standard values.
                    A1.Cal2StandValue = Convert.ToDouble(res[12]) / 10; // r[12]
                    A1.Cal2StandName = res[13]; // r[13]
                    // Any non-zero text switches the second standard on.
                    if (res[14].ToString() == "0") // r[14]
                    {
                        A1.Cal2Standard = false;
                    } else {
                        A1.Cal2Standard = true;
                    }
                    // Tolerance and the temperature fields are taken unscaled, unlike the
                    // calibration values divided by 10.
                    A1.CalTolerance = Convert.ToDouble(res[15]); // r[15]
                    A1.CalDate = res[16]; // r[16]
                    A1.CalInterval = Convert.ToInt32(res[17]); // r[17]
                    A1.CalCounter = Convert.ToInt32(res[18]); // r[18]
                    A1.CalTemp = Convert.ToDouble(res[19]); // r[19]
                    A1.CalTempTolerance = Convert.ToInt32(res[20]); // r[20]
                    // The factory value gets the same divide-by-10 scaling as a double, so 4567
                    // becomes 456.7.
                    A1.CalFactValue = Convert.ToDouble(res[21]) / 10; // r[21]
                    A1.CalFactDate = res[22]; // r[22]
                    A1.CalFactInterval = Convert.ToInt32(res[23]); // r[23]
                    A1.CalFactCounter = Convert.ToInt32(res[24]); // r[24]
                    A1.CalFactTemp = Convert.ToDouble(res[25]); // r[25]
                    // Field 26 is skipped.
                    A1.CalFactVarB = Convert.ToDouble(res[27]); // r[27]
                    A1.CountAtLastCal = Convert.ToInt32(res[28]); // r[28]
                    A1.LedSetCurrent = Convert.ToInt32(res[29]); // r[29]
                    A1.MeasureMode = Convert.ToInt32(res[30]); // r[30]
                    A1.TempCompensation = Convert.ToInt32(res[31]); // r[31]
                    A1.MAXdGU = Convert.ToInt32(res[32]); // r[32]
                    A1.XTEND_THRESHOLD = Convert.ToDouble(res[33]); // r[33]    // also reserved, but new key factor
                    A1.Name = res[34]; // r[34]
                    A1.CalDeviation = Convert.ToDouble(res[35]); // r[35]	    // also reserved, but new tilt calibration factor   
                    // Skipped when no culture object exists yet. SetCalStandNames can fill the
                    // names later.
                    if (ZEUtility.GlobalCulture != null) {
                        SetCalStandName(0);
                    }
                }
            } catch (Exception ex) {
                if (!mobjExceptionHandler.IsCriticalException(ex)) {
                    mobjExceptionHandler.ReportTheException(ex, ClassCode, "100050", "100050", "000000", "000000", lorsaTecExceptionHandler.ReportMode.WriteLog, false);
                } else {
                    mobjExceptionHandler.ReportTheException(ex, ClassCode, "101010", "101010", "101010", "101010", lorsaTecExceptionHandler.ReportMode.WriteLogAndShowMessage, true);
                }
            }
            try {
                if (ang == 2) {
                    A2.AdditionalId = null;
                    // The A2 block follows the A1 layout field by field. When one block changes,
                    // the other two need the same change.
                    A2.Counter = Convert.ToInt32(res[4]); // r[4]
                    if (res[6].ToString() == "0") // r[6]
                    {
                        A2.Faulty = false;
                    } else {
                        A2.Faulty = true;
                    }
                    A2.RangeFactor = Convert.ToDouble(res[7]); // r[7]
                    A2.CalOffset = Convert.ToInt32(res[8]); // r[8]
                    // Integer division again: "995" gives 99.
                    A2.CalValue = Convert.ToInt32(res[9]) / 10; // r[9]
                    A2.CalStandValue = Convert.ToDouble(res[10]) / 10; // r[10]
                    A2.Cal2StandValue = Convert.ToDouble(res[12]) / 10; // r[12]
                    A2.Cal2StandName = res[13]; // r[13]
                    if (res[14].ToString() == "0") // r[14]
                    {
                        A2.Cal2Standard = false;
                    } else {
                        A2.Cal2Standard = true;
                    }
                    A2.CalTolerance = Convert.ToDouble(res[15]); // r[15]
                    A2.CalDate = res[16]; // r[16]
                    A2.CalInterval = Convert.ToInt32(res[17]); // r[17]
                    A2.CalCounter = Convert.ToInt32(res[18]); // r[18]
                    A2.CalTemp = Convert.ToDouble(res[19]); // r[19]
                    A2.CalTempTolerance = Convert.ToInt32(res[20]); // r[20]
                    A2.CalFactValue = Convert.ToDouble(res[21]) / 10; // r[21]
                    A2.CalFactDate = res[22]; // r[22]
                    A2.CalFactInterval = Convert.ToInt32(res[23]); // r[23]
                    A2.CalFactCounter = Convert.ToInt32(res[24]); // r[24]
                    A2.CalFactTemp = Convert.ToDouble(res[25]); // r[25]
                    A2.CalFactVarB = Convert.ToDouble(res[27]); // r[27]
                    A2.CountAtLastCal = Convert.ToInt32(res[28]); // r[28]
                    A2.LedSetCurrent = Convert.ToInt32(res[29]); // r[29]
                    A2.MeasureMode = Convert.ToInt32(res[30]); // r[30]
                    A2.TempCompensation = Convert.ToInt32(res[31]); // r[31]
                    A2.MAXdGU = Convert.ToInt32(res[32]); // r[32]
                    A2.XTEND_THRESHOLD = Convert.ToDouble(res[33]); // r[33] // also reserved, but new key factor
                    A2.Name = res[34]; // r[34]
                    A2.CalDeviation = Convert.ToDouble(res[35]); // r[35] // also reserved, but new tilt calibration factor
                    if (ZEUtility.GlobalCulture != null) {
                        SetCalStandName(1);
                    }
                }
            } catch (Exception ex) {
                if (!mobjExceptionHandler.IsCriticalException(ex)) {
                    mobjExceptionHandler.ReportTheException(ex, ClassCode, "100050", "100050", "000000", "000000", lorsaTecExceptionHandler.ReportMode.WriteLog, false);
                } else {
                    mobjExceptionHandler.ReportTheException(ex, ClassCode, "101010", "101010", "101010", "101010", lorsaTecExceptionHandler.ReportMode.WriteLogAndShowMessage, true);
                }
            }
            try {
                if (ang == 4) {
                    A3.AdditionalId = null;
                    // Since ang selects one block per call, a parse failure here leaves A1 and A2
                    // exactly as they were.
                    A3.Counter = Convert.ToInt32(res[4]); // r[4]
                    if (res[6].ToString() == "0") // r[6]
                    {
                        A3.Faulty = false;
                    } else {
                        A3.Faulty = true;
                    }

                    A3.RangeFactor = Convert.ToDouble(res[7]); // r[7]
                    A3.CalOffset = Convert.ToInt32(res[8]); // r[8]
                    A3.CalValue = Convert.ToInt32(res[9]) / 10; // r[9]
                    A3.CalStandValue = Convert.ToDouble(res[10]) / 10; // r[10]
                    A3.Cal2StandValue = Convert.ToDouble(res[12]) / 10; // r[12]
                    A3.Cal2StandName = res[13]; // r[13]
                    if (res[14].ToString() == "0") // r[14]
                    {
                        A3.Cal2Standard = false;
                    } else {
                        A3.Cal2Standard = true;
                    }
                    A3.CalTolerance = Convert.ToDouble(res[15]); // r[15]
                    A3.CalDate = res[16]; // r[16]
                    A3.CalInterval = Convert.ToInt32(res[17]); // r[17]
                    A3.CalCounter = Convert.ToInt32(res[18]); // r[18]
                    A3.CalTemp = Convert.ToDouble(res[19]); // r[19]
                    A3.CalTempTolerance = Convert.ToInt32(res[20]); // r[20]
                    A3.CalFactValue = Convert.ToDouble(res[21]) / 10; // r[21]
                    A3.CalFactDate = res[22]; // r[22]
                    A3.CalFactInterval = Convert.ToInt32(res[23]); // r[23]
                    A3.CalFactCounter = Convert.ToInt32(res[24]); // r[24]
                    A3.CalFactTemp = Convert.ToDouble(res[25]); // r[25]
                    A3.CalFactVarB = Convert.ToDouble(res[27]); // r[27]
                    A3.CountAtLastCal = Convert.ToInt32(res[28]); // r[28]
                    A3.LedSetCurrent = Convert.ToInt32(res[29]); // r[29]
                    A3.MeasureMode = Convert.ToInt32(res[30]); // r[30]
                    A3.TempCompensation = Convert.ToInt32(res[31]); // r[31]
                    A3.MAXdGU = Convert.ToInt32(res[32]); // r[32]
                    A3.XTEND_THRESHOLD = Convert.ToDouble(res[33]); // r[33] // also reserved, but new key factor
                    A3.Name = res[34]; // r[34]
                    A3.CalDeviation = Convert.ToDouble(res[35]); // r[35] // also reserved, but new tilt calibration factor				
                    if (ZEUtility.GlobalCulture != null) {
                        SetCalStandName(2);
                    }
                }

            } catch (Exception ex) {
                if (!mobjExceptionHandler.IsCriticalException(ex)) {
                    mobjExceptionHandler.ReportTheException(ex, ClassCode, "100050", "100050", "000000", "000000", lorsaTecExceptionHandler.ReportMode.WriteLog, false);
                } else {
                    mobjExceptionHandler.ReportTheException(ex, ClassCode, "101010", "101010", "101010", "101010", lorsaTecExceptionHandler.ReportMode.WriteLogAndShowMessage, true);
                }
            }
        }

        /// <summary>
        /// Applies the localized standard name to all three angles. It needs
        /// ZEUtility.GlobalCulture to be set, or it throws.
        /// </summary>
        public void SetCalStandNames() {
            // Indexes 0 to 2 map to A1 to A3 in SetCalStandName.
            for (int i = 0; i < 3; i++) {
                SetCalStandName(i);
            }
        }

        /// <summary>
        /// index is 0, 1 or 2 for A1, A2 or A3, unlike the bit values used by SetAnglesInfo. The
        /// same localized label is set whatever standard the device reported.
        /// </summary>
        private void SetCalStandName(int index) {
            // The text is fetched once for the call. An index outside 0 to 2 still fetches it but
            // assigns nothing.
            string calStandType = ZEUtility.GlobalCulture.GetText("lbl_102000", "");
            switch (index) {
                case 0:
                    A1.CalStandName = calStandType;
                    break;
                case 1:
                    A2.CalStandName = calStandType;
                    break;
                case 2:
                    A3.CalStandName = calStandType;
                    break;
            }
        }

        /// <summary>
        /// Copies the fields into this head and copies the angle values into its own A1–A3, so the
        /// angle objects still point back to this head. VersionID, USB device, view layout,
        /// favorite settings, run counter, temperature, CalInProgress and MeasurementIntervalTime
        /// are not copied.
        /// </summary>
        public void CopyAll(lorsaTecHead sourceHead) {
            try {
                // Fields are copied directly, not through the properties, so no flash writes
                // happen and the DeviceName setter's VersionID derivation does not run. A null
                // source throws here, before anything is copied, and is reported.
                mstrManufacturer = sourceHead.mstrManufacturer;
                mstrSerialID = sourceHead.mstrSerialID;
                mstrCustomer = sourceHead.mstrCustomer;
                mstrDeviceName = sourceHead.mstrDeviceName;
                mstrDeviceVersion = sourceHead.mstrDeviceVersion;
                mstrFirmwareVers = sourceHead.mstrFirmwareVers;
                mstrDeviceSpeciality = sourceHead.mstrDeviceSpeciality;
                mintADCReadingCount = sourceHead.mintADCReadingCount;
                mstrExpiryDate = sourceHead.mstrExpiryDate;
                mstrOS = sourceHead.mstrOS;
                mstrPW = sourceHead.mstrPW;
                mstrFriendlyName = sourceHead.mstrFriendlyName;
                // Attached and the active flag are copied too, so afterwards this head passes the
                // same flash gate as the source.
                mblnAttached = sourceHead.mblnAttached;
                mblnSaveToDB = sourceHead.mblnSaveToDB;
                mstrHLed = sourceHead.mstrHLed;
                mstrHSens = sourceHead.mstrHSens;
                mstrHPSoC = sourceHead.mstrHPSoC;
                mstrHPCB = sourceHead.mstrHPCB;
                mstrHUSB = sourceHead.mstrHUSB;
                mstrHMech = sourceHead.mstrHMech;
                mblnFastCalib = sourceHead.mblnFastCalib;
                mstrStandardSerialID = sourceHead.mstrStandardSerialID;
                mintComMode = sourceHead.mintComMode;
                mintSupportedComModes = sourceHead.mintSupportedComModes;
                mintMeasureType = sourceHead.mintMeasureType;
                mintStatisticMode = sourceHead.mintStatisticMode;
                mblnSaveMode = sourceHead.mblnSaveMode;
                mblnEnableBuzzer = sourceHead.mblnEnableBuzzer;
                mintActivAngles = sourceHead.mintActivAngles;
                mblnRFID = sourceHead.mblnRFID;
                mintAutoPowerOffTime = sourceHead.mintAutoPowerOffTime;
                mblnEnableAutoPowerOff = sourceHead.mblnEnableAutoPowerOff;
                mintNumberOfMeasurements = sourceHead.mintNumberOfMeasurements;
                mdblMaxCountsSinceCal = sourceHead.mdblMaxCountsSinceCal;
                mblnIsCalFactReminder = sourceHead.mblnIsCalFactReminder;
                mblnPwLock = sourceHead.mblnPwLock;
                mblnIgnoreStd = sourceHead.mblnIgnoreStd;
                mblnIsOnStd = sourceHead.mblnIsOnStd;
                mintError = sourceHead.mintError;
                mblnIsActiveHead = sourceHead.mblnIsActiveHead;
                mblnIsBusy = sourceHead.mblnIsBusy;
                mstrAngles = sourceHead.mstrAngles;
                // The combination id and the bit mask are copied together, so FillStatusCollection
                // stays consistent with the copied Angles text.
                mbteAnglesBin = sourceHead.mbteAnglesBin;
                mbteMeasAnglesBin = sourceHead.mbteMeasAnglesBin;
                // A null angle on the source throws here, after every field above has already been
                // copied, leaving this head partly updated.
                A1.CopyValues(sourceHead.A1);
                A2.CopyValues(sourceHead.A2);
                A3.CopyValues(sourceHead.A3);
            } catch (Exception ex) {
                if (!mobjExceptionHandler.IsCriticalException(ex)) {
                    mobjExceptionHandler.ReportTheException(ex, ClassCode, "100050", "100050", "000000", "000000", lorsaTecExceptionHandler.ReportMode.WriteLog, false);
                } else {
                    mobjExceptionHandler.ReportTheException(ex, ClassCode, "101010", "101010", "101010", "101010", lorsaTecExceptionHandler.ReportMode.WriteLogAndShowMessage, true);
                }
            }
        }
        #region "Public properties"
        public cAngle A1 {
            get { return mobjA1; }
            // Replacing an angle here does not point its Head back to this head, as the
            // constructor does.
            set { mobjA1 = value; }
        }

        public cAngle A2 {
            get { return mobjA2; }
            set { mobjA2 = value; }
        }

        public cAngle A3 {
            get { return mobjA3; }
            set { mobjA3 = value; }
        }

        /// <summary>
        /// Together with IsActiveHead, this flag decides whether each ...Flash property talks to
        /// the device or works only on the cache.
        /// </summary>
        public bool Attached {
            get { return mblnAttached; }
            set { mblnAttached = value; }
        }

        public bool SaveToDB {
            get { return mblnSaveToDB; }
            set { mblnSaveToDB = value; }
        }

        /// <summary>
        /// Joins the names of the angles whose name isn't "0", separated by spaces. If A1 is "0",
        /// the result starts with a space, for example " 60 85".
        /// </summary>
        public string GetAngleString() {
            string strTmp = "";
            // An angle whose name is "0" is left out. For example, names 20, 0 and 85 give "20
            // 85".
            if (A1.AngleName != "0") {
                strTmp = strTmp + A1.AngleName;
            }
            if (A2.AngleName != "0") {
                strTmp = strTmp + " " + A2.AngleName;
            }
            if (A3.AngleName != "0") {
                strTmp = strTmp + " " + A3.AngleName;
            }
            return strTmp;
        }

        public byte AnglesBin {
            get {
                return mbteAnglesBin;
            }
            set {
                // A plain setter that changes only the cache, which FillStatusCollection reads;
                // nothing is written to the device.
                mbteAnglesBin = value;
            }
        }

        /// <summary>
        /// Flash address 503. On reads, res[2] == "1" marks a valid reply and res[3] holds the
        /// value; otherwise the cached value is returned. The same pattern applies to every
        /// ...Flash getter below.
        /// </summary>
        public byte AnglesBinFlash {
            get {
                if (Attached && IsActiveHead) {
                    // This placeholder is always replaced by the GetFlash result. The index checks
                    // rely on that result having at least 4 entries.
                    string[] res = new string[] { "0", "0", "0", "0" };
                    res = ZEUtility.GlobalCommunication.GetFlash(503);
                    if (res[2] == "1") {
                        mbteAnglesBin = Convert.ToByte(res[3]);
                    }
                }
                return mbteAnglesBin;
            }
            // The local value is updated first and only then written to flash, so a detached head
            // still keeps the new value.
            set {
                mbteAnglesBin = value;
                if (Attached && IsActiveHead) {
                    // The mask is written as decimal text, so A1 plus A3 is sent as "5".
                    ZEUtility.GlobalCommunication.SetFlash(503, mbteAnglesBin.ToString());
                }
            }
        }

        public byte MeasAnglesBin {
            get {
                return mbteMeasAnglesBin;
            }
            set {
                // Defaults to 1. This class only stores it and copies it in CopyAll.
                mbteMeasAnglesBin = value;
            }
        }

        /// <summary>
        /// Picks which angle (1–3) to show as favorite, or 0 for none. Any value above
        /// FavoriteStopHigh turns it off, and -1 on the base angle means no reading. For example,
        /// with base 2 and bounds 10..70: A2 = 50 gives 2; A2 = 5 with A3 = 8 gives 3; A2 = 80 with
        /// A1 = 90 gives 1.
        /// </summary>
        public int GetFavoriteAngle(double A1Value, double A2Value, double A3Value) {
            // A base angle of 0 turns the feature off, so nothing is chosen whatever the readings
            // are.
            if (mintFavoriteBaseAngle == 0) {
                return 0;
            } else if (A1Value > mintFavoriteStopHigh || A2Value > mintFavoriteStopHigh || A3Value > mintFavoriteStopHigh) {
                return 0;
            } else if (mintFavoriteBaseAngle == 2) //  A2
            {
                if (A2Value == -1) {
                    return 0;
                }
                // The band is inclusive at both ends: with bounds 10..70, readings of 10 and 70
                // both pick the base angle.
                if (A2Value >= mdblLowerFavorite && A2Value <= mdblUpperFavorite) {
                    return 2;
                }
                if (A2Value < mdblLowerFavorite) {
                    // Below the band, A3 is picked when its reading is at least A2's, so a tie
                    // goes to A3.
                    if (A3Value >= A2Value) {
                        return 3;
                    } else {
                        return 0;
                    }
                } else if (A2Value > mdblUpperFavorite) {
                    // Above the band, A1 is picked when its reading is at least A2's, so a tie
                    // goes to A1.
                    if (A1Value >= A2Value) {
                        return 1;
                    } else {
                        return 0;
                    }
                }
            } else if (mintFavoriteBaseAngle == 1) //  A1
            {
                if (A1Value == -1) {
                    return 0;
                }
                if (A1Value >= mdblLowerFavorite && A1Value <= mdblUpperFavorite) {
                    return 1;
                }
                if (A1Value < mdblLowerFavorite) {
                    // With A1 as base and bounds 10..70: A1 = 5 and A2 = 3 gives 2, but A2 = 8
                    // gives 0, because A2 must not exceed A1.
                    if (A2Value <= A1Value) {
                        return 2;
                    } else {
                        return 0;
                    }
                } else if (A1Value > mdblUpperFavorite) {
                    // With A1 as base, a value above the band never switches to another angle.
                    return 0;
                }
            }
            // Any other base value, such as 3, passes the checks above and ends here with 0.
            return 0;
        }

        /// <summary>
        /// Only the active, attached head updates the device counters. For any other head, the call
        /// does nothing.
        /// </summary>
        public void UpdateMeasurementCounter() {
            // The gate reads the fields directly. Only the device counters are updated; this
            // head's Run object is left unchanged.
            if (mblnIsActiveHead && mblnAttached) {
                ZEUtility.GlobalCommunication.UpdateCounters();
            }
        }

        public string ExpiryDate {
            get { return mstrExpiryDate; }
            set { mstrExpiryDate = value; }
        }

        public string ExpiryDateFlash {
            get {
                if (Attached && IsActiveHead) {
                    string[] res = new string[] { "0", "0", "0", "0" };
                    // Address 406. The text comes back as stored and is cached unparsed;
                    // GetExpiryDate does the formatting.
                    res = ZEUtility.GlobalCommunication.GetFlash(406);
                    if (res[2] == "1") {
                        mstrExpiryDate = res[3];
                    }
                }
                return mstrExpiryDate;

            }
            set {
                mstrExpiryDate = value;
                if (Attached && IsActiveHead) {
                    ZEUtility.GlobalCommunication.SetFlash(406, mstrExpiryDate);
                }


            }
        }

        //Manufacturer
        public string Manufacturer {
            get { return mstrManufacturer; }
            set { mstrManufacturer = value; }
        }

        public string ManufacturerFlash {
            get {
                if (Attached && IsActiveHead) {
                    string[] res = new string[] { "0", "0", "0", "0" };
                    // Text values are cached exactly as the reply's fourth entry holds them, with
                    // no trimming or conversion. The same holds for the other text ...Flash
                    // getters.
                    res = ZEUtility.GlobalCommunication.GetFlash(400);
                    if (res[2] == "1") {
                        mstrManufacturer = res[3];
                    }
                }
                return mstrManufacturer;
            }
            set {
                mstrManufacturer = value;
                if (Attached && IsActiveHead) {
                    ZEUtility.GlobalCommunication.SetFlash(400, mstrManufacturer);
                }
            }
        }

        public string Customer {
            get { return mstrCustomer; }
            set { mstrCustomer = value; }
        }

        public string CustomerFlash {
            get {
                if (Attached && IsActiveHead) {
                    string[] res = new string[] { "0", "0", "0", "0" };
                    res = ZEUtility.GlobalCommunication.GetFlash(401);
                    if (res[2] == "1") {
                        mstrCustomer = res[3];
                    }
                }
                return mstrCustomer;
            }
            set {
                mstrCustomer = value;
                if (Attached && IsActiveHead) {
                    ZEUtility.GlobalCommunication.SetFlash(401, mstrCustomer);
                }
            }
        }

        public string DeviceName {
            get { return mstrDeviceName; }
            // Also derives VersionID: the digits are taken in order and read as a hex number. For
            // example, "BELVALIX 1110" becomes "1110", which is 0x1110 = 4368. Null or empty leaves
            // VersionID unchanged. A name without digits throws inside Convert and is reported,
            // leaving VersionID unchanged.
            set {
                mstrDeviceName = value;

                if (mstrDeviceName != "" && mstrDeviceName != null) {
                    System.Text.StringBuilder builder = new System.Text.StringBuilder();
                    char[] chars = mstrDeviceName.ToCharArray(0, mstrDeviceName.Length);
                    // Only ASCII digits are kept, so hex letters in the name never reach the
                    // conversion.
                    for (int i = 0; i < chars.Length; i++) {
                        if (chars[i] >= '0' && chars[i] <= '9') {
                            builder.Append(chars[i]);
                        }
                    }
                    try {
                        string strTmp = builder.ToString();
                        // Because the digits are read as hex, "215" gives 2*256 + 1*16 + 5 = 533,
                        // not 215. Nine or more digits overflow Int32 and throw; this is reported,
                        // and VersionID keeps its value.
                        mintVersionID = Convert.ToInt32(strTmp, 16);
                    } catch (Exception ex) {
                        if (!mobjExceptionHandler.IsCriticalException(ex)) {
                            mobjExceptionHandler.ReportTheException(ex, ClassCode, "100050", "100050", "000000", "000000", lorsaTecExceptionHandler.ReportMode.WriteLog, false);
                        } else {
                            mobjExceptionHandler.ReportTheException(ex, ClassCode, "101010", "101010", "101010", "101010", lorsaTecExceptionHandler.ReportMode.WriteLogAndShowMessage, true);
                        }
                    }
                }
            }
        }

        public string DeviceNameFlash {
            get {
                if (Attached && IsActiveHead) {
                    string[] res = new string[] { "0", "0", "0", "0" };
                    res = ZEUtility.GlobalCommunication.GetFlash(402);
                    if (res[2] == "1") {
                        mstrDeviceName = res[3];
                    }
                }
                return mstrDeviceName;
            }
            // Writes the field directly and skips the DeviceName setter, so VersionID is not
            // recalculated. The getter also writes the field directly.
            set {
                mstrDeviceName = value;
                if (Attached && IsActiveHead) {
                    ZEUtility.GlobalCommunication.SetFlash(402, mstrDeviceName);
                }
            }
        }

        //VersionID derived from the device name
        public int VersionID {
            // Read-only. It starts at 0 and changes only when the DeviceName setter gets a name
            // with digits.
            get { return mintVersionID; }
        }

        // friendlyname
        public string FriendlyName {
            get { return mstrFriendlyName; }
            set { mstrFriendlyName = value; }
        }

        public string FriendlyNameFlash {
            get {
                if (Attached && IsActiveHead) {
                    string[] res = new string[] { "0", "0", "0", "0" };
                    res = ZEUtility.GlobalCommunication.GetFlash(405);
                    if (res[2] == "1") {
                        mstrFriendlyName = res[3];
                    }
                }
                return mstrFriendlyName;
            }
            set {
                mstrFriendlyName = value;
                if (Attached && IsActiveHead) {
                    ZEUtility.GlobalCommunication.SetFlash(405, mstrFriendlyName);
                }
            }
        }

        //FirmwareVers
        public string FirmwareVers {
            get { return this.mstrFirmwareVers; }
            set { mstrFirmwareVers = value; }
        }

        public string FirmwareVersFlash {
            get {
                if (Attached && IsActiveHead) {
                    string[] res = new string[] { "0", "0", "0", "0" };
                    // This caches the full firmware text. GetCommProtocolVersion reduces such text
                    // to a table key before its lookup.
                    res = ZEUtility.GlobalCommunication.GetFlash(410);
                    if (res[2] == "1") {
                        mstrFirmwareVers = res[3];
                    }
                }
                return mstrFirmwareVers;
            }
            set {
                mstrFirmwareVers = value;
                if (Attached && IsActiveHead) {
                    ZEUtility.GlobalCommunication.SetFlash(410, mstrFirmwareVers);
                }
            }
        }

        public bool FastCalib {
            // A local flag only: SetDeviceInfo never sets it, and CopyAll copies it.
            get { return mblnFastCalib; }
            set { mblnFastCalib = value; }
        }

        public string DeviceVersion {
            get { return mstrDeviceVersion; }
            set { mstrDeviceVersion = value; }
        }

        public string DeviceVersionFlash {
            get {
                if (Attached && IsActiveHead) {
                    string[] res = new string[] { "0", "0", "0", "0" };
                    res = ZEUtility.GlobalCommunication.GetFlash(403);
                    if (res[2] == "1") {
                        mstrDeviceVersion = res[3];
                    }
                }
                return mstrDeviceVersion;
            }
            set {
                mstrDeviceVersion = value;
                if (Attached && IsActiveHead) {
                    ZEUtility.GlobalCommunication.SetFlash(403, mstrDeviceVersion);
                }
            }
        }

        public string HLed {
            get { return mstrHLed; }
            set { mstrHLed = value; }
        }

        public string HLedFlash {
            get {
                if (Attached && IsActiveHead) {
                    string[] res = new string[] { "0", "0", "0", "0" };
                    // Addresses 411 to 416 hold six hardware text fields: HLed, HSens, HPSoC,
                    // HPCB, HUSB and HMech. SetDeviceInfo fills the same six from record fields 19
                    // to 24 in that order.
                    res = ZEUtility.GlobalCommunication.GetFlash(411);
                    if (res[2] == "1") {
                        mstrHLed = res[3];
                    }
                }
                return mstrHLed;
            }
            set {
                mstrHLed = value;
                if (Attached && IsActiveHead) {
                    ZEUtility.GlobalCommunication.SetFlash(411, mstrHLed);
                }
            }
        }

        public string HSens {
            get { return mstrHSens; }
            set { mstrHSens = value; }
        }

        public string HSensFlash {
            get {
                if (Attached && IsActiveHead) {
                    string[] res = new string[] { "0", "0", "0", "0" };
                    res = ZEUtility.GlobalCommunication.GetFlash(412);
                    if (res[2] == "1") {
                        mstrHSens = res[3];
                    }
                }
                return mstrHSens;
            }
            set {
                mstrHSens = value;
                if (Attached && IsActiveHead) {
                    ZEUtility.GlobalCommunication.SetFlash(412, mstrHSens);
                }
            }
        }

        public string HPSoC {
            get { return mstrHPSoC; }
            set { mstrHPSoC = value; }
        }

        public string HPSoCFlash {
            get {
                if (Attached && IsActiveHead) {
                    string[] res = new string[] { "0", "0", "0", "0" };
                    res = ZEUtility.GlobalCommunication.GetFlash(413);
                    if (res[2] == "1") {
                        mstrHPSoC = res[3];
                    }
                }
                return mstrHPSoC;
            }
            set {
                mstrHPSoC = value;
                if (Attached && IsActiveHead) {
                    ZEUtility.GlobalCommunication.SetFlash(413, mstrHPSoC);
                }
            }
        }

        public string HPCB {
            get { return mstrHPCB; }
            set { mstrHPCB = value; }
        }

        public string HPCBFlash {
            get {
                if (Attached && IsActiveHead) {
                    string[] res = new string[] { "0", "0", "0", "0" };
                    res = ZEUtility.GlobalCommunication.GetFlash(414);
                    if (res[2] == "1") {
                        mstrHPCB = res[3];
                    }
                }
                return mstrHPCB;
            }
            set {
                mstrHPCB = value;
                if (Attached && IsActiveHead) {
                    ZEUtility.GlobalCommunication.SetFlash(414, mstrHPCB);
                }
            }
        }

        public string HUSB {
            get { return mstrHUSB; }
            set { mstrHUSB = value; }
        }

        public string HUSBFlash {
            get {
                if (Attached && IsActiveHead) {
                    string[] res = new string[] { "0", "0", "0", "0" };
                    res = ZEUtility.GlobalCommunication.GetFlash(415);
                    if (res[2] == "1") {
                        mstrHUSB = res[3];
                    }
                }
                return mstrHUSB;
            }
            set {
                mstrHUSB = value;
                if (Attached && IsActiveHead) {
                    ZEUtility.GlobalCommunication.SetFlash(415, mstrHUSB);
                }
            }
        }

        public string HMech {
            get { return mstrHMech; }
            set { mstrHMech = value; }
        }

        public string HMechFlash {
            get {
                if (Attached && IsActiveHead) {
                    string[] res = new string[] { "0", "0", "0", "0" };
                    res = ZEUtility.GlobalCommunication.GetFlash(416);
                    if (res[2] == "1") {
                        mstrHMech = res[3];
                    }
                }
                return mstrHMech;
            }
            set {
                mstrHMech = value;
                if (Attached && IsActiveHead) {
                    ZEUtility.GlobalCommunication.SetFlash(416, mstrHMech);
                }
            }
        }

        public string Angles {
            get { return mstrAngles; }
            // Setting Angles does not update AnglesBin; only SetDeviceInfo turns a combination id
            // into a bit mask.
            set { mstrAngles = value; }
        }

        public string AnglesFlash {
            get {
                if (Attached && IsActiveHead) {
                    string[] res = new string[] { "0", "0", "0", "0" };
                    // Address 417 holds the combination id text. Reading it here also leaves
                    // AnglesBin unchanged.
                    res = ZEUtility.GlobalCommunication.GetFlash(417);
                    if (res[2] == "1") {
                        mstrAngles = res[3];
                    }
                }
                return mstrAngles;
            }
            set {
                mstrAngles = value;
                if (Attached && IsActiveHead) {
                    ZEUtility.GlobalCommunication.SetFlash(417, mstrAngles);
                }
            }
        }

        public string OS {
            get {
                return mstrOS;
            }
            set {
                mstrOS = value;
            }
        }

        public string OSFlash {
            get {
                if (Attached && IsActiveHead) {
                    string[] res = new string[] { "0", "0", "0", "0" };
                    // Address 407. SetDeviceInfo compares the cached value with the local OS
                    // version padded to 10 characters.
                    res = ZEUtility.GlobalCommunication.GetFlash(407);
                    if (res[2] == "1") {
                        mstrOS = res[3];
                    }
                }
                return mstrOS;
            }
            set {
                mstrOS = value;
                if (Attached && IsActiveHead) {
                    ZEUtility.GlobalCommunication.SetFlash(407, mstrOS);
                }
            }
        }

        /// <summary>
        /// Writes to flash address 407 with no Attached or IsActiveHead check. It depends on
        /// ZEUtility.GlobalCommunication being ready. There is no getter.
        /// </summary>
        public string OSFlashUnsafe {
            set {
                mstrOS = value;
                ZEUtility.GlobalCommunication.SetFlash(407, mstrOS);
            }
        }

        public string PW {
            get {
                return mstrPW;
            }
            set {
                mstrPW = value;
            }
        }

        public string PWFlash {
            get {
                if (Attached && IsActiveHead) {
                    string[] res = new string[] { "0", "0", "0", "0" };
                    // Address 408. The text is sent and cached as given; this class applies no
                    // transformation to it.
                    res = ZEUtility.GlobalCommunication.GetFlash(408);
                    if (res[2] == "1") {
                        mstrPW = res[3];
                    }
                }
                return mstrPW;
            }
            set {
                mstrPW = value;
                if (Attached && IsActiveHead) {
                    ZEUtility.GlobalCommunication.SetFlash(408, mstrPW);
                }
            }
        }

        public string SerialID {
            get {
                return mstrSerialID;
            }
            set {
                mstrSerialID = value;
            }
        }

        public string SerialIDFlash {
            get {
                if (Attached && IsActiveHead) {
                    string[] res = new string[] { "0", "0", "0", "0" };
                    // Address 500 begins the 500 block, which also holds IgnoreStd (501),
                    // AnglesBin (503), CalInProgress (504) and StandardSerialID (507).
                    res = ZEUtility.GlobalCommunication.GetFlash(500);
                    if (res[2] == "1") {
                        mstrSerialID = res[3];
                    }
                }
                return mstrSerialID;
            }
            set {
                mstrSerialID = value;
                if (Attached && IsActiveHead) {
                    ZEUtility.GlobalCommunication.SetFlash(500, mstrSerialID);
                }
            }
        }

        public bool LockCtrls {
            get {
                return mblnLockCtrls;
            }
            set {
                // Local only, and not copied by CopyAll, while PwLock below is copied.
                mblnLockCtrls = value;
            }
        }

        public bool PwLock {
            get {
                return mblnPwLock;
            }
            set {
                mblnPwLock = value;
            }
        }

        public bool CalInProgress {
            get {
                return mblnCalInProgress;
            }
            set {
                mblnCalInProgress = value;
            }
        }

        /// <summary>
        /// Flash stores this as "0" or "1". Any other text read back counts as true. The boolean
        /// ...Flash properties below follow the same rule.
        /// </summary>
        public bool CalInProgressFlash {
            get {
                if (Attached && IsActiveHead) {
                    string[] res = new string[] { "0", "0", "0", "0" };
                    res = ZEUtility.GlobalCommunication.GetFlash(504);
                    if (res[2] == "1") {
                        if (res[3] == "0") {
                            mblnCalInProgress = false;
                        } else {
                            mblnCalInProgress = true;
                        }
                    }
                }
                return mblnCalInProgress;
            }

            set {
                // The cache changes even when the head isn't attached. Attaching later does not
                // push the value; only another assignment writes it, and the same holds for every
                // ...Flash setter.
                mblnCalInProgress = value;
                if (Attached && IsActiveHead) {
                    string strBuff = "0";
                    if (mblnCalInProgress == false) {
                        strBuff = "0";
                    } else {
                        strBuff = "1";
                    }
                    ZEUtility.GlobalCommunication.SetFlash(504, strBuff);
                }
            }
        }

        public bool ShowFavorite {
            get {
                return mblnShowFavorite;
            }
            set {
                // A display flag only. GetFavoriteAngle ignores it, so callers decide whether to
                // show the result.
                mblnShowFavorite = value;
            }
        }

        public double UpperFavorite {
            get {
                return this.mdblUpperFavorite;
            }
            set {
                // These two bounds form the inclusive band used by GetFavoriteAngle. If
                // LowerFavorite is set above UpperFavorite, no reading falls inside the band.
                mdblUpperFavorite = value;
            }
        }

        public double LowerFavorite {
            get {
                return this.mdblLowerFavorite;
            }
            set {
                mdblLowerFavorite = value;
            }
        }

        public int FavoriteBaseAngle {
            get {
                return this.mintFavoriteBaseAngle;
            }
            set {
                // GetFavoriteAngle handles 1 and 2; 0 and every other value give 0.
                mintFavoriteBaseAngle = value;
            }
        }

        public int FavoriteStopHigh {
            get {
                return mintFavoriteStopHigh;
            }
            set {
                // An int compared against double readings in GetFavoriteAngle; a reading equal to
                // it still counts.
                mintFavoriteStopHigh = value;
            }
        }

        public bool IsOnStd {
            get {
                return mblnIsOnStd;
            }
            set {
                mblnIsOnStd = value;
            }
        }

        public bool IsOnStdFlash {
            get {
                if (Attached && IsActiveHead) {
                    string[] res = new string[] { "0", "0", "0", "0" };
                    // Address 602 sits in the 600 block with the active flag (601) and the busy
                    // flag (603).
                    res = ZEUtility.GlobalCommunication.GetFlash(602);
                    if (res[2] == "1") {
                        if (res[3] == "0") {
                            mblnIsOnStd = false;
                        } else {
                            mblnIsOnStd = true;
                        }
                    }
                }
                return mblnIsOnStd;
            }
            set {
                mblnIsOnStd = value;
                if (Attached && IsActiveHead) {
                    string strBuff = "0";
                    if (mblnIsOnStd == false) {
                        strBuff = "0";
                    } else {
                        strBuff = "1";
                    }
                    ZEUtility.GlobalCommunication.SetFlash(602, strBuff);
                }
            }
        }

        public RenlaTia.cZEDevice USBDevice {
            get { return mobjUSBDevice; }
            // Assign this before SetDeviceInfo and before any family-gated ...Flash property is
            // used on an attached, active head.
            set { mobjUSBDevice = value; }
        }

        public bool IsCurrentUsbDevice {
            // The null check comes first, so a head without a device reports false instead of
            // throwing.
            get { return (mobjUSBDevice != null) && (mobjUSBDevice.IsCurrentDevice); }
        }

        public bool IsActiveHead {
            get { return mblnIsActiveHead; }
            // A plain setter that changes only the local flag. Address 601 is written only through
            // IsActiveHeadFlash.
            set { mblnIsActiveHead = value; }
        }

        public bool IsActiveHeadFlash {
            get {
                // For VersionID 4400, flash address 601 is neither read nor written, and only the
                // local flag changes.
                if (Attached && IsActiveHead && VersionID != Codes.VersionIDs.VERSIONID_1130) {
                    string[] res = new string[] { "0", "0", "0", "0" };
                    res = ZEUtility.GlobalCommunication.GetFlash(601);
                    if (res[2] == "1") {
                        if (res[3] == "0") {
                            mblnIsActiveHead = false;
                        } else {
                            mblnIsActiveHead = true;
                        }
                    }
                }
                return mblnIsActiveHead;

            }
            // The write condition also accepts a head that was active before the assignment, so
            // setting false on an active head is written to flash as well as setting true.
            set {
                bool blnWasActive = mblnIsActiveHead;
                mblnIsActiveHead = value;
                // For example, an attached inactive head set to false has neither flag true, so
                // nothing is written and flash keeps its old value.
                if (Attached && (IsActiveHead || blnWasActive) && VersionID != Codes.VersionIDs.VERSIONID_1130) {
                    string strBuff = "0";
                    if (mblnIsActiveHead == false) {
                        strBuff = "0";
                    } else {
                        strBuff = "1";
                    }
                    ZEUtility.GlobalCommunication.SetFlash(601, strBuff);
                }
            }
        }

        public string StandardSerialID {
            get {
                return mstrStandardSerialID;
            }
            set {
                mstrStandardSerialID = value;
            }
        }

        public string StandardSerialIDFlash {
            get {
                // Settings gated on mobjUSBDevice.VersionID exist in flash only for that device
                // family. This checks the USB device's id, not this head's VersionID.
                // mobjUSBDevice must be non-null when the head is attached and active.
                if (Attached && IsActiveHead && mobjUSBDevice.VersionID == Codes.VersionIDs.VERSIONID_1110) {
                    string[] res = new string[] { "0", "0", "0", "0" };
                    res = ZEUtility.GlobalCommunication.GetFlash(507);
                    if (res[2] == "1") {
                        mstrStandardSerialID = res[3];
                    }
                }
                return mstrStandardSerialID;
            }
            set {
                mstrStandardSerialID = value;
                if (Attached && IsActiveHead && mobjUSBDevice.VersionID == Codes.VersionIDs.VERSIONID_1110) {
                    ZEUtility.GlobalCommunication.SetFlash(507, mstrStandardSerialID);
                }
            }
        }

        public bool IgnoreStd {
            get {
                return mblnIgnoreStd;
            }
            set {
                mblnIgnoreStd = value;
            }
        }

        public bool IgnoreStdFlash {
            get {
                if (Attached && IsActiveHead) {
                    string[] res = new string[] { "0", "0", "0", "0" };
                    // Address 501. The cached value is true until a read or an assignment changes
                    // it.
                    res = ZEUtility.GlobalCommunication.GetFlash(501);
                    if (res[2] == "1") {
                        if (res[3] == "0") {
                            mblnIgnoreStd = false;
                        } else {
                            mblnIgnoreStd = true;
                        }
                    }
                }
                return mblnIgnoreStd;
            }
            set {
                mblnIgnoreStd = value;
                if (Attached && IsActiveHead) {
                    string strBuff = "0";
                    if (mblnIgnoreStd == false) {
                        strBuff = "0";
                    } else {
                        strBuff = "1";
                    }
                    ZEUtility.GlobalCommunication.SetFlash(501, strBuff);
                }
            }
        }

        public int Error {
            get { return mintError; }
            set { mintError = value; }
        }

        public int ErrorFlash {
            get {
                if (Attached && IsActiveHead) {
                    string[] res = new string[] { "0", "0", "0", "0" };
                    res = ZEUtility.GlobalCommunication.GetFlash(409);
                    if (res[2] == "1") {
                        // An unparsable reply throws from the getter, because there is no catch
                        // here. The same applies to the other numeric ...Flash getters.
                        mintError = Convert.ToInt32(res[3]);
                    }
                }
                return mintError;
            }
            set {
                mintError = value;
                if (Attached && IsActiveHead) {
                    // Written as decimal text through ToString, so negative codes keep their minus
                    // sign.
                    ZEUtility.GlobalCommunication.SetFlash(409, mintError.ToString());
                }
            }
        }

        public bool IsBusy {
            get { return mblnIsBusy; }
            set { mblnIsBusy = value; }
        }

        public bool IsBusyFlash {
            get {
                // Uses the same USB-device family gate as StandardSerialIDFlash. For other
                // families, IsBusy comes only from field 32 in SetDeviceInfo or from assignments.
                if (Attached && IsActiveHead && mobjUSBDevice.VersionID == Codes.VersionIDs.VERSIONID_1110) {
                    string[] res = new string[] { "0", "0", "0", "0" };
                    res = ZEUtility.GlobalCommunication.GetFlash(603);
                    if (res[2] == "1") {
                        if (res[3] == "0") {
                            mblnIsBusy = false;
                        } else {
                            mblnIsBusy = true;
                        }
                    }
                }
                return mblnIsBusy;

            }
            set {
                mblnIsBusy = value;
                if (Attached && IsActiveHead && mobjUSBDevice.VersionID == Codes.VersionIDs.VERSIONID_1110) {
                    string strBuff = "0";
                    if (mblnIsBusy == false) {
                        strBuff = "0";
                    } else {
                        strBuff = "1";
                    }
                    ZEUtility.GlobalCommunication.SetFlash(603, strBuff);
                }
            }
        }

        public int LeftSize {
            get { return mintLeftSize; }
            set { mintLeftSize = value; }
        }

        public int RightSize {
            get { return mintRightSize; }
            set { mintRightSize = value; }
        }

        public int MiddleSize {
            get { return mintMiddleSize; }
            set { mintMiddleSize = value; }
        }

        public string ViewMode {
            get { return mstrViewMode; }
            set { mstrViewMode = value; }
        }

        public int ComMode {
            get {
                return mintComMode;
            }
            set {
                mintComMode = value;
            }
        }

        public int ComModeFlash {
            get {
                if (Attached && IsActiveHead && mobjUSBDevice.VersionID == Codes.VersionIDs.VERSIONID_1110) {
                    string[] res = new string[] { "0", "0", "0", "0" };
                    // Addresses 700 to 712 hold the family-specific settings, and all of them use
                    // this same USB-device gate.
                    res = ZEUtility.GlobalCommunication.GetFlash(700);
                    if (res[2] == "1") {
                        mintComMode = Convert.ToInt32(res[3]);
                    }
                }
                return mintComMode;
            }
            set {
                mintComMode = value;
                if (Attached && IsActiveHead && mobjUSBDevice.VersionID == Codes.VersionIDs.VERSIONID_1110) {
                    ZEUtility.GlobalCommunication.SetFlash(700, mintComMode.ToString());
                }
            }
        }

        public int SupportedComModes {
            get {
                return mintSupportedComModes;
            }
            set {
                mintSupportedComModes = value;
            }
        }

        public int SupportedComModesFlash {
            get {
                if (Attached && IsActiveHead && mobjUSBDevice.VersionID == Codes.VersionIDs.VERSIONID_1110) {
                    string[] res = new string[] { "0", "0", "0", "0" };
                    res = ZEUtility.GlobalCommunication.GetFlash(701);
                    if (res[2] == "1") {
                        mintSupportedComModes = Convert.ToInt32(res[3]);
                    }
                }
                return mintSupportedComModes;
            }
            set {
                mintSupportedComModes = value;
                if (Attached && IsActiveHead && mobjUSBDevice.VersionID == Codes.VersionIDs.VERSIONID_1110) {
                    ZEUtility.GlobalCommunication.SetFlash(701, mintSupportedComModes.ToString());
                }
            }
        }

        public int MeasureType {
            get {
                return mintMeasureType;
            }
            set {
                mintMeasureType = value;
            }
        }

        public int MeasureTypeFlash {
            get {
                if (Attached && IsActiveHead && mobjUSBDevice.VersionID == Codes.VersionIDs.VERSIONID_1110) {
                    string[] res = new string[] { "0", "0", "0", "0" };
                    res = ZEUtility.GlobalCommunication.GetFlash(702);
                    if (res[2] == "1") {
                        mintMeasureType = Convert.ToInt32(res[3]);
                    }
                }
                return mintMeasureType;
            }
            set {
                mintMeasureType = value;
                if (Attached && IsActiveHead && mobjUSBDevice.VersionID == Codes.VersionIDs.VERSIONID_1110) {
                    ZEUtility.GlobalCommunication.SetFlash(702, mintMeasureType.ToString());
                }
            }
        }

        public int StatisticMode {
            get {
                return mintStatisticMode;
            }
            set {
                mintStatisticMode = value;
            }
        }

        public int StatisticModeFlash {
            get {
                if (Attached && IsActiveHead && mobjUSBDevice.VersionID == Codes.VersionIDs.VERSIONID_1110) {
                    string[] res = new string[] { "0", "0", "0", "0" };
                    res = ZEUtility.GlobalCommunication.GetFlash(703);
                    if (res[2] == "1") {
                        mintStatisticMode = Convert.ToInt32(res[3]);
                    }
                }
                return mintStatisticMode;
            }
            set {
                mintStatisticMode = value;
                if (Attached && IsActiveHead && mobjUSBDevice.VersionID == Codes.VersionIDs.VERSIONID_1110) {
                    ZEUtility.GlobalCommunication.SetFlash(703, mintStatisticMode.ToString());
                }
            }
        }

        public bool SaveMode {
            get {
                return mblnSaveMode;
            }
            set {
                mblnSaveMode = value;
            }
        }

        public bool SaveModeFlash {
            get {
                if (Attached && IsActiveHead && mobjUSBDevice.VersionID == Codes.VersionIDs.VERSIONID_1110) {
                    string[] res = new string[] { "0", "0", "0", "0" };
                    res = ZEUtility.GlobalCommunication.GetFlash(704);
                    if (res[2] == "1") {
                        if (res[3] == "0") {
                            mblnSaveMode = false;
                        } else {
                            mblnSaveMode = true;
                        }
                    }
                }
                return mblnSaveMode;
            }
            set {
                mblnSaveMode = value;
                if (Attached && IsActiveHead && mobjUSBDevice.VersionID == Codes.VersionIDs.VERSIONID_1110) {
                    String strBuff = "0";
                    if (mblnSaveMode == false) {
                        strBuff = "0";
                    } else {
                        strBuff = "1";
                    }
                    ZEUtility.GlobalCommunication.SetFlash(704, strBuff);
                }
            }
        }

        public bool EnableBuzzer {
            get {
                return mblnEnableBuzzer;
            }
            set {
                mblnEnableBuzzer = value;
            }
        }

        public bool EnableBuzzerFlash {
            get {
                if (Attached && IsActiveHead && mobjUSBDevice.VersionID == Codes.VersionIDs.VERSIONID_1110) {
                    string[] res = new string[] { "0", "0", "0", "0" };
                    res = ZEUtility.GlobalCommunication.GetFlash(705);
                    if (res[2] == "1") {
                        if (res[3] == "0") {
                            mblnEnableBuzzer = false;
                        } else {
                            mblnEnableBuzzer = true;
                        }
                    }
                }
                return mblnEnableBuzzer;
            }
            set {
                mblnEnableBuzzer = value;
                if (Attached && IsActiveHead && mobjUSBDevice.VersionID == Codes.VersionIDs.VERSIONID_1110) {
                    string strBuff = "0";
                    if (mblnEnableBuzzer == false) {
                        strBuff = "0";
                    } else {
                        strBuff = "1";
                    }
                    ZEUtility.GlobalCommunication.SetFlash(705, strBuff);
                }
            }
        }

        public int ActivAngles {
            get {
                return mintActivAngles;
            }
            set {
                // SetDeviceInfo fills this from field 39. Assigning here sends nothing to the
                // device.
                mintActivAngles = value;
            }
        }

        public int ActivAnglesFlash {
            get {
                // Only the flash family reads address 706. For the other family, the getter
                // returns the cache even though the setter sends to that device.
                if (Attached && IsActiveHead && mobjUSBDevice.VersionID == Codes.VersionIDs.VERSIONID_1110) {
                    string[] res = new string[] { "0", "0", "0", "0" };
                    res = ZEUtility.GlobalCommunication.GetFlash(706);
                    if (res[2] == "1") {
                        mintActivAngles = Convert.ToInt32(res[3]);
                    }
                }
                return mintActivAngles;
            }
            // Besides the flash write for 4368, a 4400 device gets the value through SetAutoSend
            // instead. Other families only update the local copy.
            set {
                mintActivAngles = value;
                if (Attached && IsActiveHead) {
                    if (mobjUSBDevice.VersionID == Codes.VersionIDs.VERSIONID_1110) {
                        // The flash family stores the value at address 706 as decimal text.
                        ZEUtility.GlobalCommunication.SetFlash(706, mintActivAngles.ToString());
                    } else if (mobjUSBDevice.VersionID == Codes.VersionIDs.VERSIONID_1130) {
                        // The first argument is always true, whatever angle value is passed.
                        ZEUtility.GlobalCommunication.SetAutoSend(true, mintActivAngles);
                    }
                }
            }
        }

        /// <summary>
        /// Method form of the ActivAnglesFlash setter, with the same device writes.
        /// </summary>
        public void SetActivAnglesFlash(int value) {
            ActivAnglesFlash = value;
        }

        public bool RFID {
            get {
                return mblnRFID;
            }
            set {
                mblnRFID = value;
            }
        }

        public bool RFIDFlash {
            get {
                if (Attached && IsActiveHead && mobjUSBDevice.VersionID == Codes.VersionIDs.VERSIONID_1110) {
                    string[] res = new string[] { "0", "0", "0", "0" };
                    res = ZEUtility.GlobalCommunication.GetFlash(707);
                    if (res[2] == "1") {
                        if (res[3] == "0") {
                            mblnRFID = false;
                        } else {
                            mblnRFID = true;
                        }
                    }
                }
                return mblnRFID;
            }
            set {
                mblnRFID = value;
                if (Attached && IsActiveHead && mobjUSBDevice.VersionID == Codes.VersionIDs.VERSIONID_1110) {
                    string strBuff = "0";
                    if (mblnRFID == false) {
                        strBuff = "0";
                    } else {
                        strBuff = "1";
                    }
                    ZEUtility.GlobalCommunication.SetFlash(707, strBuff);
                }
            }
        }

        public int AutoPowerOffTime {
            get {
                return mintAutoPowerOffTime;
            }
            set {
                mintAutoPowerOffTime = value;
            }
        }

        public int AutoPowerOffTimeFlash {
            get {
                if (Attached && IsActiveHead && mobjUSBDevice.VersionID == Codes.VersionIDs.VERSIONID_1110) {
                    string[] res = new string[] { "0", "0", "0", "0" };
                    // Address 708. A 0 here cannot be told apart from the 0 that SetDeviceInfo
                    // stores when field 41 doesn't parse.
                    res = ZEUtility.GlobalCommunication.GetFlash(708);
                    if (res[2] == "1") {
                        mintAutoPowerOffTime = Convert.ToInt32(res[3]);
                    }
                }
                return mintAutoPowerOffTime;
            }
            set {
                mintAutoPowerOffTime = value;
                if (Attached && IsActiveHead && mobjUSBDevice.VersionID == Codes.VersionIDs.VERSIONID_1110) {
                    ZEUtility.GlobalCommunication.SetFlash(708, mintAutoPowerOffTime.ToString());
                }
            }
        }

        public int MeasurementIntervalTime {
            get {
                return mintMeasurementIntervalTime;
            }
            set {
                mintMeasurementIntervalTime = value;
            }
        }

        public int MeasurementIntervalTimeFlash {
            get {
                if (Attached && IsActiveHead && mobjUSBDevice.VersionID == Codes.VersionIDs.VERSIONID_1110) {
                    string[] res = new string[] { "0", "0", "0", "0" };
                    // Address 710. SetDeviceInfo fills the cache from field 43.
                    res = ZEUtility.GlobalCommunication.GetFlash(710);
                    if (res[2] == "1") {
                        mintMeasurementIntervalTime = Convert.ToInt32(res[3]);
                    }
                }
                return mintMeasurementIntervalTime;
            }
            set {
                mintMeasurementIntervalTime = value;
                if (Attached && IsActiveHead && mobjUSBDevice.VersionID == Codes.VersionIDs.VERSIONID_1110) {
                    ZEUtility.GlobalCommunication.SetFlash(710, mintMeasurementIntervalTime.ToString());
                }
            }
        }

        public int NumberOfMeasurements {
            get {
                return mintNumberOfMeasurements;
            }
            set {
                mintNumberOfMeasurements = value;
            }
        }

        public int NumberOfMeasurementsFlash {
            get {
                if (Attached && IsActiveHead && mobjUSBDevice.VersionID == Codes.VersionIDs.VERSIONID_1110) {
                    string[] res = new string[] { "0", "0", "0", "0" };
                    // Address 711. SetDeviceInfo fills the cache from field 44.
                    res = ZEUtility.GlobalCommunication.GetFlash(711);
                    if (res[2] == "1") {
                        mintNumberOfMeasurements = Convert.ToInt32(res[3]);
                    }
                }
                return mintNumberOfMeasurements;
            }
            set {
                mintNumberOfMeasurements = value;
                if (Attached && IsActiveHead && mobjUSBDevice.VersionID == Codes.VersionIDs.VERSIONID_1110) {
                    ZEUtility.GlobalCommunication.SetFlash(711, mintNumberOfMeasurements.ToString());
                }
            }
        }

        public double MaxCountsSinceCal {
            get {
                return mdblMaxCountsSinceCal;
            }
            set {
                mdblMaxCountsSinceCal = value;
            }
        }

        public double MaxCountsSinceCalFlash {
            get {
                if (Attached && IsActiveHead && mobjUSBDevice.VersionID == Codes.VersionIDs.VERSIONID_1110) {
                    string[] res = new string[] { "0", "0", "0", "0" };
                    res = ZEUtility.GlobalCommunication.GetFlash(712);
                    if (res[2] == "1") {
                        // Parsed and written (see the setter) using the current culture, so the
                        // decimal separator in flash follows the UI culture.
                        mdblMaxCountsSinceCal = Convert.ToDouble(res[3]);
                    }
                }
                return mdblMaxCountsSinceCal;
            }
            set {
                mdblMaxCountsSinceCal = value;
                if (Attached && IsActiveHead && mobjUSBDevice.VersionID == Codes.VersionIDs.VERSIONID_1110) {
                    // ToString uses the current culture, so under German settings 1.5 is written
                    // as "1,5".
                    ZEUtility.GlobalCommunication.SetFlash(712, mdblMaxCountsSinceCal.ToString());
                }
            }
        }

        /// <summary>
        /// Gets or sets the hole run counter for all measurements
        /// </summary>
        public lorsaTecRun Run {
            get { return mobjRun; }
            // Replacing the run object drops the previous counter, and CopyAll never touches it.
            set { mobjRun = value; }
        }

        /// <summary>
        /// Gets or sets the last measured temperature of this Head
        /// </summary>
        public double LastTemperatureValue {
            get { return mdblLastTemperatureValue; }
            // Plain storage. The starting value stays until a caller sets a reading.
            set { mdblLastTemperatureValue = value; }
        }

        #endregion // Public properties

    }
}
