using System;
using ZenviNex;
using DordaVik;
using System.Globalization;
using System.Diagnostics;

namespace ZEGTInterface
{
    /// <summary>
    /// Wraps the active head for clients. While no device is open, reads return null, false or 0,
    /// writes are ignored, and Measure returns five empty entries.
    /// </summary>
    public class lorsaTecInterfaceDevice
    {
        #region EventHandler

        /// <summary>
        /// EventHandler for the IsOnStandard Event
        /// </summary>
        /// <param name="Value">1 if the head is on standard, 0 if not</param>
        public delegate void IsOnStandardEventHandler(bool Value);

        /// <summary>
        /// EventHandler for the MeasurementCompleted Event
        /// </summary>
        /// <param name="strResult">String Array containing the results for each angle</param>
        public delegate void MeasurementCompletedEventHandler(string[] strResult);

        #endregion

        #region Events

        /// <summary>
        /// Event when device has been set to Standard (or removed by eg tursting)
        /// </summary>
        public event IsOnStandardEventHandler IsOnStandardEvent;

        /// <summary>
        /// Event when a complete measurement has been arrived (if polling is enabled) in USB-Polling
        /// </summary>
        public event MeasurementCompletedEventHandler MeasurementCompletedEvent;

        #endregion

        #region private Fields

        // private instance of the Heads
        private lorsaTecHeads mobjHeads;

        // private instance of the database
        private lorsaTecDataBase mobjDB;

        // private instance to the communication
        private lorsaTecCommunication mobjUSBComm;

        //private instance to the active head
        private lorsaTecHead mobjActiveHead;

        // private instance to a ExceptionHandler object
        private lorsaTecExceptionHandler mobjExceptionHandler;

        // private instance to lorsaTecBase object
        private lorsaTecBase mobjBase;

        // private value that indicates if the device is set as standard
        private bool mblnIsOnStandard;

        // private value that sets id the device is open or not
        private bool mblnDeviceIsOpen;

        // private value that indicates if the API is loaded or not
        private bool mblnAPILoadable;

        //private value that indicates if polling mode is set on or off
        private bool mblnEnablePolling;

        // helpful instance for excecuting external programms
        private Process mProcGT;

        //backstring for active string
        //default condfiguration is single 1st angle. If you call the Measure() or Calibrate() function it will change
        private int mintAngleBinary = 1;

        // actual serial number
        private string mstrSerialNo = "";

        // actual friendly name
        private string mstrFriendlyName = "";

        // actual customer name
        private string mstrCustomerName = "";
       
        #endregion

        #region Public Methods

        /// <summary>
        /// Constructor of the class, defines the basic settings and events to be handled
        /// </summary>
        public lorsaTecInterfaceDevice()
        {
            // init the basics
            Initialize();

            // hook up events
            mobjUSBComm.MeasureRequest += new lorsaTecCommunication.MeasureRequestHandler(mobjUSBComm_MeasureRequest);
            // These handlers run on communication events: a measure request runs a full Measure,
            // and a standard report updates the cached flag.
            mobjUSBComm.IsOnStandard += new lorsaTecCommunication.IsOnStandardHandler(mobjUSBComm_IsOnStandard);
        }

        /// <summary>
        /// Sets up the basic instances needed in this class
        /// </summary>
        private void Initialize()
        {
            // init the basic instances
            mobjBase = new lorsaTecBase();
            mobjExceptionHandler = ZEUtility.GlobalExceptionHandler;
            mobjHeads = ZEUtility.GlobalHeads;
            mobjActiveHead = mobjHeads.ActiveHead;
            mobjUSBComm = ZEUtility.GlobalCommunication;

            // init and set the database instance
            mobjDB = new lorsaTecDataBase();
            // The new database becomes the global one, so other components that read
            // ZEUtility.GlobalDataBase use this instance.
            ZEUtility.GlobalDataBase = mobjDB;

            mProcGT = new Process();

        }

        /// <summary>
        /// Gets the device, which has been selected and opens it
        /// </summary>
        /// <param name="strSerial">The serial number of the device, which has to be opened/Set active</param>
        /// <returns>Integer that indicates if the API is loaded or not</returns>
        public int OpenDevice(string strSerial)
        {
            // check if API loaded
            if (!mblnAPILoadable)
            {
                //Error: API not loaded!
                return 1;
            }

            // close device - if one is open
            if (IsOpen)
            {
                // If the current device cannot be closed, the call fails with 1 and the old device
                // stays selected.
                if (CloseDevice() != 0)
                {
                    return 1;
                }
            }
            // set the needed head to active
            if (mobjHeads.GetHeadByID(strSerial) == null)
            {
                //Error: no head with this serial number
                return 1;
            }
            mobjBase.SetActiveHead(strSerial);
            // The active head is cached again after selection, because every later open check
            // reads this field rather than the global heads list.
            mobjActiveHead = mobjHeads.ActiveHead;

            // device is open now
            mblnDeviceIsOpen = true;

            // check if polling is enabled 
            if (!mblnEnablePolling)
            {
                // polling disabled
                mobjUSBComm.AllowPolling = false;

            }
            else
            {
                // polling enabled
                mobjUSBComm.AllowPolling = true;
                // Polling is started only on the enabled path; on the other path AllowPolling is
                // cleared instead.
                mobjUSBComm.USBPollingStart();
            }

            // successfully opened
            return 0;
        }

        /// <summary>
        /// Closes the device that was selected
        /// </summary>
        /// <returns>Integer that indicates, if the device could be closed</returns>
        public int CloseDevice()
        {
            // check if device is open and active head is available
            if (IsOpen && mobjActiveHead != null && mobjActiveHead.Attached)
            {
                // A head that is still attached is unlocked before polling stops. A detached head
                // skips the unlock and only stops polling.
                mobjUSBComm.UnLockDevice();
                mobjUSBComm.USBPollingStop();
                mobjActiveHead = null;
                mblnDeviceIsOpen = false;
                return 0;
            }
            else if (IsOpen && mobjActiveHead != null && !mobjActiveHead.Attached)
            {
                // hardware is already detached!
                mobjUSBComm.USBPollingStop();
                // Clearing the cached head and the open flag together keeps the open checks
                // consistent for later calls.
                mobjActiveHead = null;
                mblnDeviceIsOpen = false;
                return 0;
            }
            else
            {
                //No device open!
                return 1;
            }
        }
        

        /// <summary>
        /// Measures the active angles
        /// </summary>
        /// <returns>A array{5} containing the measurements. You may avoid wrong data by checking if the return value is "-2"</returns>
        public string[] Measure()
        {
            // init variables
            string[] strDummy = new string[5];          //{time, angle1, angle2, angle3, head temperature in C}
            // Result layout: {time, angle1, angle2, angle3, head temperature in C}.
            double dblTemp = 0.0;

            // When no device is open, the caller gets an array of five nulls. Only a parse failure
            // returns null itself.
            if (!IsOpen || mobjActiveHead == null)
            {
                //Error no device open
                return strDummy;
            }

            // stop polling, so we have no concurrent communication
            mobjUSBComm.USBPollingStop();

            //Measure angles
            string[] strResult = mobjUSBComm.MeasureValue(mintAngleBinary, 1, 1);

            //cast decimals
            System.IFormatProvider provider = new System.Globalization.CultureInfo("de-DE", true);
            // A German culture with this pattern gives a timestamp with dotted date parts and
            // colon-separated time parts.
            CultureInfo culture = new CultureInfo("de-DE", true);
            DateTimeFormatInfo dtfi =culture.DateTimeFormat;
            dtfi.ShortDatePattern = "dd.MM.yyyy HH:mm:ss";
            strDummy[0] = DateTime.Now.ToString(dtfi.ShortDatePattern,provider); 

            // Raw result layout as used here: "-2" flags an invalid angle at indexes 4, 6 and 8,
            // the raw angle values sit at 3, 5 and 7, and the temperature is at 10.
            try
            {
                //Angle1
                if (strResult[4] == "-2")
                {
                    strDummy[1] = strResult[4];
                }
                else
                {
                    // Positive values are scaled down by ten, so 125 becomes 12.5. Zero and
                    // negative values are passed on unscaled, so -125 stays -125. The parse uses
                    // the current thread culture.
                    dblTemp = System.Convert.ToDouble(strResult[3]);//because of flash values are shifted 10 times greater in HIDReport
                    if (dblTemp > 0)
                    {
                        dblTemp /= 10;
                        strDummy[1] = dblTemp.ToString();
                    }
                    else
                        strDummy[1] = dblTemp.ToString();
                }

                //Angle2
                if (strResult[6] == "-2")
                {
                    strDummy[2] = strResult[6];
                }
                else
                {
                    dblTemp = System.Convert.ToDouble(strResult[5]);//because of flash values are shifted 10 times greater in HIDReport
                    if (dblTemp > 0)
                    {
                        dblTemp /= 10;
                        strDummy[2] = dblTemp.ToString();
                    }
                    else
                        strDummy[2] = dblTemp.ToString();
                }

                //Angle3
                if (strResult[8] == "-2")
                {
                    strDummy[3] = strResult[8];
                }
                else
                {
                    dblTemp = System.Convert.ToDouble(strResult[7]);//because of flash values are shifted 10 times greater in HIDReport
                    if (dblTemp > 0)
                    {
                        dblTemp /= 10;
                        strDummy[3] = dblTemp.ToString();

                    }
                    else
                        strDummy[3] = dblTemp.ToString();

                }

                //HeadTemp
                dblTemp = System.Convert.ToDouble(strResult[10]);//because of flash values are shifted 10 times greater in HIDReport
                // The temperature is always divided by ten, including negative values: -50 becomes
                // -5.
                dblTemp /= 10;
                strDummy[4] = dblTemp.ToString();

            }
            catch (Exception)
            {
                //Error while casting
                strDummy = null;
            }
            // start polling again
            mobjUSBComm.USBPollingStart();
            
            return strDummy;
        }

        /// <summary>
        /// Measures the head temperature
        /// </summary>
        /// <returns>String containing the head temperature. You may avoid wrong data by checking if the return value is null. If you get the return value "Not on standard!" the head temperature measurement only works on standard.</returns>
        public string MeasureTemp()
        {
            // Returns null when no device is open; a parse failure also gives null.
            if (!IsOpen || mobjActiveHead == null)
            {
                //Error: no device open
                return null;
            }
            //stop polling
            mobjUSBComm.USBPollingStop();

            //measure temperature
            string[] measuredValue = mobjUSBComm.MeasureTemp();

            string strTemp = "";
            try
            {
                //calc return values
                double dblTemp = System.Convert.ToDouble(measuredValue[3]);//because of flash values are shifted 10 times greater in HIDReport
                dblTemp /= 10;
                strTemp = dblTemp.ToString();
            }
            catch (Exception)
            {
                strTemp = null;
            }
            //start polling again
            mobjUSBComm.USBPollingStart();
            return strTemp;
        }
        
        /// <summary>
        /// Calibrates one angle of the device
        /// </summary>
        /// <param name="bteAngleNo">Sets the angle number, which has to be calibrated (valid numbers are 1-3)</param>
        /// <param name="intCalType">Sets the calibration type. 0 = Factory (associated device on standard), 1 = Customer (device need NOT be on standard)</param>
        /// <param name="dblCalValue">Sets the angle to which the device has to be calibrated. Just necessary on Customer-calibration (else empty or "0")</param>
        /// <returns>strArray{5} where return codes (inc. Retries) and calibration data is stored</returns>
        public string[] Calibrate(byte bteAngleNo, int intCalType, double dblCalValue)
        {
            // init return values for factory or customer cal
            string[] returnCode = new string[7];         // { CalFactor, Bridge-Offset, Bridge-Gain, ValidMeasurements, CalType, Temp, Retries }
            // Only this five-entry array reaches the caller. If no device is open, or the
            // calibration fails, its entries stay null.
            string[] returnCode1 = new string[5];        // { CalFactor, Bridge-Offset, Bridge-Gain, Temp, Retries }

            // init values for calibration
            string[] calNode = new string[7];            // { CalType, DUT1, DUT2, DUT3, Angle1, Angle2, Angle3 }
            double dblTarget = 0.0;                      // target angle

            if (!IsOpen || mobjActiveHead == null)
            {
                //Error: no device open
                return returnCode1;
            }

            lorsaTecCalManager cCalManager = new lorsaTecCalManager();
            // All three angle data sets are copied before calibrating, so one failed angle can be
            // restored from this snapshot.
            lorsaTecHead rollbackObject = new lorsaTecHead();
            rollbackObject.A1.CopyValues(mobjActiveHead.A1);
            rollbackObject.A2.CopyValues(mobjActiveHead.A2);
            rollbackObject.A3.CopyValues(mobjActiveHead.A3);

            try
            {
                // check if cal possible
                if (intCalType == 0 && IsOnStandard == false)
                {
                    // can not be calibrated on faktory cal if head is not on std......
                    returnCode1[0] = "2";
                    // Factory calibration needs the head on the standard. The code "2" is returned
                    // before polling is stopped, so there is nothing to restart.
                    return returnCode1;
                }
                // stop polling
                mobjUSBComm.USBPollingStop();

                if (intCalType != 0)
                {
                    // The customer value is rounded to one decimal and then scaled by ten: 12.34
                    // becomes 12.3 and then 123.
                    dblCalValue = Math.Round(dblCalValue, 1);
                    dblTarget = dblCalValue * 10;

                    // calNode index 1 to 3 holds the calibration type for that angle, and index 4
                    // to 6 holds its target. For example, angle 2 fills slots 2 and 5.
                    calNode[(int)bteAngleNo] = "Cust";
                    calNode[3 + bteAngleNo] = dblTarget.ToString();

                }
                else if (intCalType == 0)
                {
                    // set angle to std-angle
                    calNode[(int)bteAngleNo] = "Factory";

                    if (bteAngleNo == 1)
                    {
                        // The factory target is the standard value stored in flash, multiplied by
                        // ten like the customer target.
                        dblTarget = 10 * mobjActiveHead.A1.CalStandValueFlash;
                    }
                    else if (bteAngleNo == 2)
                    {
                        dblTarget = 10 * mobjActiveHead.A2.CalStandValueFlash;
                    }
                    else if (bteAngleNo == 3)
                    {
                        dblTarget = 10 * mobjActiveHead.A3.CalStandValueFlash;
                    }

                    calNode[3 + bteAngleNo] = dblTarget.ToString();
                }

                // Do calibration
                if (mobjHeads.ActiveHead.VersionID == 0x1110)
                {
                    // Only version IDs 0x1110 and 0x1120 run a calibration, and each uses its own
                    // routine.
                    returnCode = cCalManager.MakeCalibration1110(bteAngleNo, calNode, intCalType, false);
                }
                else if (mobjHeads.ActiveHead.VersionID == 0x1120)
                {
                    returnCode = cCalManager.MakeCalibration(bteAngleNo, calNode, intCalType, false, false);
                }

                // rollback if cal was not successful
                if (Convert.ToDouble(returnCode[0]) != 0)
                {
                    //restore branch
                    if (bteAngleNo == 1)
                    {
                        // A nonzero first code counts as failure. The in-memory values and the
                        // flash data for that angle are then both restored from the snapshot.
                        mobjActiveHead.A1.CopyValues(rollbackObject.A1);
                    }
                    else if (bteAngleNo == 2)
                    {
                        mobjActiveHead.A2.CopyValues(rollbackObject.A2);
                    }
                    else if (bteAngleNo == 3)
                    {
                        mobjActiveHead.A3.CopyValues(rollbackObject.A3);
                    }
                    
                    string[] retCode = cCalManager.RestoreFlashData(bteAngleNo, rollbackObject);
                    if (retCode[0] != "0")
                    {
                    }
                }
                // change results if success, else ignore
                else if (Convert.ToDouble(returnCode[0]) == 0 && Convert.ToDouble(returnCode[1]) == 0)
                {
                    // Results are stored only when both the first and the second code are 0.
                    string[] result = cCalManager.UpdateCalData(bteAngleNo, calNode, returnCode);

                    // update and save calibration data
                    if (result[0] != "0")
                    {
                        cCalManager.CalDataToObject(bteAngleNo);
                    }
                    // The output entries come from raw indexes 0, 1, 3, 5 and 6, in that order.
                    returnCode1[0] = returnCode[0];
                    returnCode1[1] = returnCode[1];
                    returnCode1[2] = returnCode[3];
                    returnCode1[3] = returnCode[5];

                    // The last entry is divided by ten, so a raw 30 is returned as 3.
                    double dblDummy = (Convert.ToDouble(returnCode[6]) / 10);
                    returnCode1[4] = (dblDummy).ToString();

                }
            }
            catch (Exception)
            {
                //Casting error
                return null;
            }
            // start polling
            mobjUSBComm.USBPollingStart();
            return returnCode1;
        }
        #endregion

        #region private Methods


        /// <summary>
        /// Checks if he head supports the angles that should be measured/calibrated
        /// </summary>
        /// <param name="intAnglesBin">Integer, which is binary encoded for angle selection (1st,2nd,3rd angle)</param>
        /// <returns>TRUE if all angles are supported by the device</returns>
        private bool CheckAnglesSupported(int intAnglesBin)
        {
            int intAnglesSupported = 0;
            if (!IsOpen || mobjActiveHead == null)
            {
                //Error: no device open
                return false;
            }
            // Both values are bit masks: bit 1 is the first angle, bit 2 the second and bit 4 the
            // third.
            intAnglesSupported = mobjActiveHead.AnglesBin;
            // check if higher angles are selected
            if (intAnglesBin > 7)
            {
                // Any value above 7 asks for an angle beyond the third and is rejected.
                return false;
            }

            // check first bit
            if ((intAnglesBin & 1) == 1 && (intAnglesSupported & 1) != 1)
            {
                return false;
            }

            // check second bit 
            if ((intAnglesBin & 2) == 2 && (intAnglesSupported & 2) != 2)
            {
                return false;
            }

            // check third bit
            if ((intAnglesBin & 4) == 4 && (intAnglesSupported & 4) != 4)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Is raised if the device responses to a measure request
        /// </summary>
        private void mobjUSBComm_MeasureRequest()
        {
            // init the result string
            string[] strResult = Measure();

            // raise the MeasurementCompleted event
            MeasurementCompletedEventHandler handler = MeasurementCompletedEvent;
            // The event fires even when Measure returned nulls, so subscribers must check each
            // entry.
            if (handler != null)
            {
                handler(strResult);
            }
        }

        /// <summary>
        /// Is raised if the device on standard state has been read out
        /// </summary>
        /// <param name="Value"></param>
        private void mobjUSBComm_IsOnStandard(bool Value)
        {
            // update the bool value
            mblnIsOnStandard = Value;

            // raise the event
            IsOnStandardEventHandler handler = IsOnStandardEvent;
            if (handler != null)
            {
                // The cached flag is updated before subscribers run, so they see the new state.
                handler(mblnIsOnStandard);
            }
        }
        #endregion

        #region Parameters

        /// <summary>
        /// Reads out the serial number of the selected device 
        /// </summary>
        public string SerialNo
        {
            get
            {
                if (!IsOpen || mobjActiveHead == null)
                {
                    //Error: no device open
                    return null;
                }
                // The serial number is read again from the head's flash data on every get.
                mstrSerialNo = mobjActiveHead.SerialIDFlash;
                return mstrSerialNo;
            }
        }

        /// <summary>
        /// Sets or gets the friendly name of the selected device
        /// </summary>
        public string FriendlyName
        {
            get
            {
                if (!IsOpen || mobjActiveHead == null)
                {
                    //Error: no device open
                    return null;
                }
                mstrFriendlyName = mobjActiveHead.FriendlyNameFlash;
                return mstrFriendlyName;
            }
            set
            {
                if (!IsOpen || mobjActiveHead == null)
                {
                    //Error: no device open
                    return;
                }
                mstrFriendlyName = value;
                mobjActiveHead.FriendlyNameFlash = mstrFriendlyName;
            }
        }

        /// <summary>
        /// Sets or gets the customer name of the selected device, which is stored in the device
        /// </summary>
        public string CustomerName
        {
            get
            {
                if (!IsOpen || mobjActiveHead == null)
                {
                    //Error: no device open
                    return null;
                }
                mstrCustomerName = mobjActiveHead.CustomerFlash;
                return mstrCustomerName;
            }
            set
            {
                if (!IsOpen || mobjActiveHead == null)
                {
                    //Error: no device open
                    return;
                }
                mstrCustomerName = value;
                mobjActiveHead.CustomerFlash = mstrCustomerName;
            }
        }

        /// <summary>
        /// Returns if the device is put on standard or not
        /// </summary>
        public bool IsOnStandard
        {
            get
            {
                if (!IsOpen || mobjActiveHead == null)
                {
                    //Error: no device open
                    return false;
                }
                // Refreshed from the head's flash flag on every read. Calibrate relies on this
                // value for the factory check.
                mblnIsOnStandard = mobjActiveHead.IsOnStdFlash;
                return mblnIsOnStandard;
            } 
        }

        /// <summary>
        /// Sets or gets the angles, which have to be measured/calibrated (binary encoded integer by bits: 0 = None, 1 = 1st Angle, 2 = 2nd Angle,, 3 = 1st + 2nd Angle, 4 = 3rd Angle, 5 = 1st + 3rd Angle....7 = all angles (1st,2nd & 3rd)
        /// </summary>
        public int ActiveAngles
        {
            get
            {
                return mintAngleBinary;
            }
            set
            {
                // only set if supported angles given
                if (CheckAnglesSupported(value))
                {
                    // An unsupported mask, or one set while no device is open, is ignored and the
                    // previous mask is kept.
                    mintAngleBinary = value;
                }
            }
        }

        /// <summary>
        /// Reads out the angles, which are supported by the device (binary encoded integer by bits: 0 = None, 1 = 1st Angle, 2 = 2nd Angle,, 3 = 1st + 2nd Angle, 4 = 3rd Angle, 5 = 1st + 3rd Angle....7 = all angles (1st,2nd & 3rd)
        /// </summary>
        public int SupportedAngles
        {
            get
            {
                if (!IsOpen || mobjActiveHead == null)
                {
                    //Error: no device open
                    return 0;
                }
                return mobjActiveHead.AnglesBin;
            }
        }

        /// <summary>
        /// Sets if the device was opened or is still closed
        /// </summary>
        public bool IsOpen
        {
            get
            {
                return mblnDeviceIsOpen;
            }
            set
            {
                mblnDeviceIsOpen = value;
            }
        }
        
        /// <summary>
        /// Sets if the device communication should be in Polling Mode (TRUE) or Request Mode (FALSE)
        /// </summary>
        public bool EnablePolling
        {
            get
            {
                return mblnEnablePolling;
            }
            set
            {
                mblnEnablePolling = value;
                // set value in global communication object
                mobjUSBComm.AllowPolling = value;
                //set polling if device IS open
                if (mblnEnablePolling && IsOpen)
                {
                    // Enabling polling while a device is open reopens the same head so that
                    // polling starts. Disabling polling only clears AllowPolling.
                    string strSerial = SerialNo;
                    CloseDevice();
                    OpenDevice(strSerial);
                }
            }
        }
        #endregion

        #region Internal Parameters
        /// <summary>
        /// Sets or gets if the GT-API is loadable
        /// </summary>
        internal bool APILoadable
        {
            get
            {
                return mblnAPILoadable;
            }
            set
            {
                mblnAPILoadable = value;
            }
        }

        /// <summary>
        /// Sets or gets the lorsaTecBase object
        /// </summary>
        internal lorsaTecBase Base
        {
            get
            {
                return mobjBase;
            }
            set
            {
                mobjBase = value;
            }
        }

        /// <summary>
        /// Returns the current head object
        /// </summary>
        internal lorsaTecHead ActiveHead
        {
            get
            {
                return mobjActiveHead;
            }
        }

        #endregion

    }
}
