using System;
using System.Data;
using System.Text;
using System.Threading;
using ZenviNex;
using RenlaTia;
using System.Windows.Forms;


namespace DordaVik
{
	//***********************************************************************
	// lorsaTecCommunication CLASS
	// ======================
	// Central class for all communications
	// Depending on the current communication mode (USB/RS232 Bridge/IrDA/..)
	// it has knowledge of how to communicate - the calling entity does not think about
	// it and only uses methods such as ReadSetting, WriteSetting, etc.
	//***********************************************************************
	public class lorsaTecCommunication
	{

		public const string cBelvalix1130Id = "27d43b99-2349-4306-8b6c-4d1df73aedc7";
		//***********************************************************************
		//***********************************************************************
		// CONSTANTS
		//***********************************************************************
		//***********************************************************************

        private const string ClassCode = "001";
        private const string DELIM = "|";
        public const string DefaultSerialNo = "44414853"; // dummy serialno for setting 1st number
        private const string NO_ERROR = "1";

		//***********************************************************************
		//***********************************************************************
		// MEMBERS & PROPERTIES
		//***********************************************************************
		//***********************************************************************

		//in order to combine the communication functionality in one module,
		//we have an abstract IO class which handles the IO itself
      private lorsaTecGenericIO mobjGenericIO;

      private cZEDevice mobjCurrentDevice;

		private int mintCommProtocolVersion = -1;
		public int CommProtocolVersion
		{
			get
			{
				return mintCommProtocolVersion;
			}
			set
			{
			mintCommProtocolVersion = value;
			}
		}

		//this timer is used to send the getevent commands in regular intervals
		private System.Timers.Timer mobjEventTimer;
		private bool mblnPollGetEvent;

        public lorsaTecGenericIO GenericIO
        {
            get
            {
                return mobjGenericIO;
            }
        }

        //this variable allows for disabling the USBPollingStart method
        //temporarily -- multiple commands sent to the device would otherwise conflict
		private bool mblnAllowPolling;
		/// <summary>
		/// Setting this to false stops the poll timer at once. Setting it to true does not restart
		/// it; the next USBPollingStart does that.
		/// </summary>
		public bool AllowPolling
		{
			get
			{
                return mblnAllowPolling;
			}
			set
			{
				mblnAllowPolling = value;
				if (!mblnAllowPolling)
				{
					USBPollingStop();
				}
			}
		}

        //this variable allows for disabling the USBPollingStart method
        //temporarily -- if master while update is running
		private bool mblnAllowPollingMaster = true;
		/// <summary>
		/// Turning the master switch back on restarts polling only if AllowPolling is also set and
		/// the timer is not already running.
		/// </summary>
		public bool AllowPollingMaster
		{
            set
              {   
                  mblnAllowPollingMaster  = value;

				//too complicated for AllowPolling, better do this here:
				if (mblnAllowPollingMaster)
				{
					if (!mobjEventTimer.Enabled && mblnAllowPolling)
					{
						USBPollingStart();
					}
				}
				else
				{
					USBPollingStop();
				}
              }
		}

		private static object mLock = new object();
		private static object mLockGetEvent = new object();
        private System.DateTime mdteEventTimerStopTime = new System.DateTime(0);

		//now we're using a command queue, which ensures the sequentiality of the commands and avoids problems due to
		//writing from different sources, e.g. polling/network commands
		//the whole class has a shared reference to this queue, which is to be lock protected when used
        private static cZEUSBCommandQueue mobjCommandQueue;

		//set while a write/read cycle is running
		private static bool mblnWRLocked;

		//number of polls without a changed lifesign before the device is checked
        private const int cLifeSignThreshold = 4;
        private int mCntLifeSign = 0; //counter which is incremented, when the lifesign was not changed
        private int mLastLifeSign = 0; //count lifesigns

        /// <summary>
        /// Kept as a field; it is not read or set anywhere in this class.
        /// </summary>
        private bool mblnDeviceWithInvalidSerialNumberDetected = false;

        // Exception Handling
        private lorsaTecExceptionHandler mobjExceptionHandler;

        // MDS
        private lorsaTecAppSettings.AppSettingsDevices mobjDeviceSettings;
        public lorsaTecAppSettings.AppSettingsDevices DeviceSettings
        {
            get
            {
                return mobjDeviceSettings;
            }
            set
            {
                mobjDeviceSettings = value;
            }

        }

		//***********************************************************************
		//***********************************************************************
		// EVENTS
		//***********************************************************************
		//***********************************************************************

		//every time a device has successfully been connected/disconnected, this event fires
		public delegate void DeviceChangedHandler(bool CurrentDeviceHasChanged, bool IsAttached, cZEDevice USBDevice);
		public event DeviceChangedHandler DeviceChanged;

		//fires when the device reports a change of being on the standard or not
		public delegate void IsOnStandardHandler(bool Value);
		public event IsOnStandardHandler IsOnStandard;

		//the device can put out REQUEST_MEASURED messages that are checked and published here
		public delegate void MeasureRequestHandler();
		public event MeasureRequestHandler MeasureRequest;

		// for BELVALIX1130 it is better to provide the event via a special delegate
		public delegate void MeasureRequestHandlerBelvalix1130(string[] res);
		public event MeasureRequestHandlerBelvalix1130 MeasureRequestBelvalix1130;

        public event EventHandler EventReportScan;

        public event EventHandler EventReportUnit;

		public event EventHandler EventDisconnected;

		//if a device has an erroneous head detected, this event fires along with the error
		public delegate void HeadErrorHandler(int HeadErrCode, int HeadErrDetail);
		public event HeadErrorHandler HeadError;

		//***********************************************************************
		//***********************************************************************
		// METHODS
		//***********************************************************************
		//***********************************************************************

		//************************************
		//CONSTRUCTOR
		//************************************
		public lorsaTecCommunication(lorsaTecAppSettings.AppSettingsDevices DeviceSettings)
		{

            mobjDeviceSettings = DeviceSettings;
		   //instantiate the objects
			mobjGenericIO = new lorsaTecGenericIO(this);
			mobjEventTimer = new System.Timers.Timer();

			//assign various event handlers to the objects in use
			mobjGenericIO.DeviceChanged += mobjGenericIO_DeviceChanged;
			mobjEventTimer.Elapsed += mobjEventTimer_Elapsed;

			//now instantiate the Command Queue
			mobjCommandQueue = new cZEUSBCommandQueue();
			mobjCommandQueue.CommandAdded += mobjCommandQueue_CommandAdded;

			//get a reference to the global exception engine
            mobjExceptionHandler = ZEUtility.GlobalExceptionHandler;
        }

		//************************************ GET EVENT TIMER *******************************

	public string[] GetEvent()
    {
        // TryEnter instead of lock: if the previous poll is still running when the timer fires
        // again, this tick is skipped and returns null rather than queuing up behind it.
        if (Monitor.TryEnter(mLockGetEvent))
        {

            try
            {

                string[] res = null;
                // While the master switch is off (for example during an update), no poll command
                // is sent and null is returned.
                if (mblnAllowPollingMaster)
                {
                    if (ZEUtility.GlobalHeads.ActiveHead.USBDevice == null)
                    {
                        return res;
                    }

                        // VersionID 4400 is the BELVALIX1130. It reports events on its own through the
                        // V2 HID reader instead of answering opcode 60.
                        if (mobjCurrentDevice.VersionID == Codes.VersionIDs.VERSIONID_1130)
                    {
                      res = GetEventBelvalix1130();                      
                    }
                    else
                    {
                        res = GetEventBase();
                    }
                }
                return res;
            }
            finally
                {
                    Monitor.Exit(mLockGetEvent);
                }
        }
        return null;
    }


		//************************************
		//GETEVENT
		//************************************
		private string[] GetEventBase()
		{
			string[] strResult = null;
			bool blnMeasureRequested = false;
			bool blnIsOnStandard = false;
            bool blnHeadErr = false;
            
            strResult = TryExecuteCommand2Times(60, mobjCurrentDevice.CommTimeoutEvent);

            if (strResult[2] == NO_ERROR)
			{
				if (strResult[3] == "1")
				{
					blnMeasureRequested = true;
				}
				else if (strResult[3] == "0")
				{
					blnMeasureRequested = false;
				}
				else
				{
					blnHeadErr = true;
				}
				if (strResult[4] == "1")
				{
					blnIsOnStandard = true;
				}
				else if (strResult[4] == "0")
				{
					blnIsOnStandard = false;
				}
				else
				{
					blnHeadErr = true;
				}
			}
			else
			{
				blnHeadErr = true;
			}

            if (blnHeadErr == true)
            {
                HeadError(0, 0);
            }
            else
            {

                // IsOnStandard fires only when the state actually changes, and the cached head
                // state is updated first so repeated polls stay quiet.
                if (ZEUtility.GlobalHeads.ActiveHead != null && ZEUtility.GlobalHeads.ActiveHead.IsOnStd != blnIsOnStandard)
                {
                    ZEUtility.GlobalHeads.ActiveHead.IsOnStd = blnIsOnStandard;

                    if (IsOnStandard != null) IsOnStandard(blnIsOnStandard);
                }

                if (blnMeasureRequested == true && MeasureRequest != null)
                {
                    MeasureRequest();
                }
            }
            return strResult;
		}

        /// <summary>
        /// Drains every string the BELVALIX1130 has pushed since the last poll, then checks for a scan
        /// and the life sign. It returns null unless the life-sign probe ran.
        /// </summary>
        private string[]  GetEventBelvalix1130()
        {
            string[] strResult = null;
            UsbHidIoAsync usb = mobjGenericIO.UsbHidIoV2;
            if (usb != null)               
            {
                string s;
 
                // Note: even if nothing there, we will check for signs of life
                // Every poll step should be performed
                while (string.IsNullOrEmpty(s = usb.ReadStringDev()) == false)
                {
                    // Might be a measure request
                    if (s.StartsWith ("2|"))
                    {
                        if (usb.DisableDevMeasure == false )
                        {
                            // While the unit does not match, the request is only reported through
                            // EventReportUnit and measuring stays enabled, so the next press is
                            // handled again.
                            if (SuppressHelper.Instance.IsUnitUnequal)
                            {
                                // Event handlers are started on the thread pool, so they do not
                                // run inside the poll and its lock.
                                ThreadPool.QueueUserWorkItem(ReportUnit);
                                continue;
                            }
                            // Disabled before the request is processed, so that further trigger
                            // presses are ignored until another part of the application enables
                            // measuring again.
                            usb.DisableDevMeasure = true; // Don't act on it after the press anymore
                            // The device sent this string on its own, so it is checked against the
                            // TID it carries instead of a newly allocated one.
                            string[] req = ExecuteCommandDevice(2, s);
                            if (MeasureRequestBelvalix1130 != null) MeasureRequestBelvalix1130( req );
                            continue;
                        }
                    }
                    // Might be IS on standard action
                    if (s.StartsWith("28|"))
                    {
                        string[] result = s.Split('|');
                        // An on-standard message is expected as four fields with the state last,
                        // for example "28|sn|tid|1". Messages of any other length are ignored.
                        if (result.Length == 4)
                        {
                            string val = result[result.Length -1];

                           bool blnIsOnStandard = (val == "1");

                            if (ZEUtility.GlobalHeads.ActiveHead != null && ZEUtility.GlobalHeads.ActiveHead.IsOnStd != blnIsOnStandard)
                            {
                                ZEUtility.GlobalHeads.ActiveHead.IsOnStd = blnIsOnStandard;

                                if (IsOnStandard != null) IsOnStandard(blnIsOnStandard);
                            }
                        }
                    }
                }

                // The flag is cleared after the report is queued, so each detected scan is
                // reported once.
                if (usb.ScanDetected)
                {
                    ThreadPool.QueueUserWorkItem(ReportScan);
                    usb.ScanDetected = false;
                }

                // Happens always in idle, thus tell switch on/offs only when device measurement event is enabled
                if (usb.DisableDevMeasure == false)
                {
                    int lifeSign = usb.LifeSign;
                    if (mLastLifeSign != lifeSign)
                    {
                        mLastLifeSign = lifeSign;
                        mCntLifeSign = 0;
                    }
                    else
                    {
                        ++mCntLifeSign;
                        // After cLifeSignThreshold (4) polls in a row with an unchanged life sign,
                        // the device is asked directly with opcode 28, a 200 ms read timeout and a
                        // 500 ms wait.
                        if (mCntLifeSign >= cLifeSignThreshold)
                        {
                            mCntLifeSign = 0;

                            // Note: may be currently actively writing some command
                            if (Monitor.TryEnter(mLock))
                            {
                                strResult = new string[3];
                                try
                                {
                                    strResult = ExecuteCommandInternal(28, new StringBuilder(), 200, 500);
                                    if (strResult[2] != NO_ERROR)
                                    {
                                        // Assume we lost device. But still listen for arrival of the device
                                        ThreadPool.QueueUserWorkItem(ReportDisconnected);
                                    }
                                }
                                finally
                                {
                                    Monitor.Exit(mLock);
                                }
                            }
                        }
                    }
                }
                else
                {
                        // don't report if disable widget event
                        mCntLifeSign = 0;
                }

            }
            return strResult;
        }


        private void ReportScan(object obj)
        {
            if (EventReportScan != null) EventReportScan(null, null);
        }

        private void ReportUnit(object obj)
        {
            if (EventReportUnit != null) EventReportUnit(null, null);
        }

        private void ReportDisconnected(object obj)
        {
            if (EventDisconnected != null) EventDisconnected(null, null);
        }
        #region ExecuteCommand


		//************************************
		//MEASURE VALUE
		//************************************
		public string[] MeasureValue(int AngleBinary, long Count, int isTemp)
		{
			//excuse, polling ! yield the processor to service the USB poll
			USBPollingStop();

			StringBuilder strCommand = new StringBuilder("");
			string[] strResult = null;

			strCommand.Append(DELIM);
			strCommand.Append(AngleBinary);
			strCommand.Append(DELIM);
			strCommand.Append(Count);
			strCommand.Append(DELIM);
			strCommand.Append(isTemp);

			strResult = ExecuteCommand(1, strCommand, mobjCurrentDevice.CommTimeoutLong);

			//this is a workaround until the bootloader and software support returning temperature readings and voltages in Celsius
			if ((strResult[2] == NO_ERROR) && (CommProtocolVersion < 2) && (CommProtocolVersion >= 1))
			{
				int iTemp = Convert.ToInt32(strResult[10]);
				iTemp = iTemp * 10;
				strResult[10] = iTemp.ToString();
			}

			//again, yield!
			USBPollingStart();

			return strResult;
		}

		public string[] AdvancedMeasureValue(int AngleBinary)
		{
			//excuse, polling ! yield the processor to service the USB poll
			USBPollingStop();

			string[] strResult = null;
			StringBuilder strCommand = new StringBuilder();
			strCommand.Append(DELIM);
			strCommand.Append(AngleBinary);

			strResult = ExecuteCommand(2, strCommand, mobjCurrentDevice.CommTimeoutLong);

			//again, yield!
			USBPollingStart();

			return strResult;
		}

        public string[] MeasureADC(int AngleBinary, long Count, int isTemp)
        {

            //excuse, polling ! yield the processor to service the USB poll
            USBPollingStop();

            string[] strResult = null;
            StringBuilder strCommand = new StringBuilder("");
            strCommand.Append(DELIM);
            strCommand.Append(AngleBinary);
            strCommand.Append(DELIM);
            strCommand.Append(Count);
            strCommand.Append(DELIM);
            strCommand.Append(isTemp);

            strResult = TryExecuteCommand2Times(4, strCommand, mobjCurrentDevice.CommTimeoutLong);

            //again, yield!
            USBPollingStart();

            return strResult;

        }

		//************************************
		//CALIBRATE
		//************************************
		public string[] Calibrate(int AngleBinary, int is2ndStandard, int secondStandardValue)
		{

			//excuse, polling ! yield the processor to service the USB poll
			USBPollingStop();

			string[] strResult = null;
			StringBuilder strCommand = new StringBuilder("");
			strCommand.Append(DELIM);
			strCommand.Append(AngleBinary);
			strCommand.Append(DELIM);
			strCommand.Append(is2ndStandard);
			strCommand.Append(DELIM);
			strCommand.Append(secondStandardValue);
			strResult = TryExecuteCommand2Times(72, strCommand, mobjCurrentDevice.CommTimeoutLong);

			//again, yield!
			USBPollingStart();

			return strResult;
		}


		//************************************
		//MEASURE TEMP
		//************************************
		public string[] MeasureTemp()
		{
			//excuse, polling ! yield the processor to service the USB poll
			USBPollingStop();

			string[] strResult = null;
			strResult = TryExecuteCommand2Times(36, mobjCurrentDevice.CommTimeoutLong);

			//this is a workaround until the bootloader and software support returning temperature readings and voltages in Celsius
			if ((strResult[2] == NO_ERROR) && (CommProtocolVersion < 2) && (CommProtocolVersion >= 1))
			{
				int iTemp = Convert.ToInt32(strResult[3]);
				iTemp = iTemp * 10;
				strResult[3] = iTemp.ToString();
			}

			//again, yield!
			USBPollingStart();

			return strResult;
		}

		//************************************
		//SET FLASH
		//************************************
		public string[] SetFlash(int VarCode, string Value)
		{
			//excuse, polling ! yield the processor to service the USB poll
			USBPollingStop();

			StringBuilder strCommand = new StringBuilder("");
			string[] strResult = null;

			bool blnIsTemp = false;
			blnIsTemp = CheckIsTempVarCode(VarCode);

			// Reverse of the read scaling for protocol version 1: the value is divided by 10 and
			// rounded. For example, "2354" is sent as 235. Value must parse as a number.
			if ((blnIsTemp) && (CommProtocolVersion < 2) && (CommProtocolVersion >= 1))
			{
				double iTemp = Convert.ToDouble(Value);
				iTemp = iTemp / 10;
				iTemp = Math.Round(iTemp);
				Value = Convert.ToInt32(iTemp).ToString();
			}

			strCommand.Append(DELIM);
			strCommand.Append(VarCode);
			strCommand.Append(DELIM);
			strCommand.Append(Value);
			strResult = TryExecuteCommand2Times(8, strCommand, mobjCurrentDevice.CommTimeoutDefault);

			//again, yield!
			USBPollingStart();

			return strResult;
		}
		//SetFlash

		//************************************
		//GET FLASH
		//************************************
		public string[] GetFlash(int VarCode)
		{
			//excuse, polling ! yield the processor to service the USB poll
			USBPollingStop();

			StringBuilder strCommand = new StringBuilder("");
			string[] strResult = null;

			strCommand.Append(DELIM);
			strCommand.Append(VarCode);

			strResult = TryExecuteCommand2Times(12, strCommand, mobjCurrentDevice.CommTimeoutDefault);

			bool blnIsTemp = false;
			blnIsTemp = CheckIsTempVarCode(VarCode);

			// For temperature variables the raw value is multiplied by 10. This runs only when the
			// read succeeded.
			if ((strResult[2] == NO_ERROR) && (blnIsTemp) && (CommProtocolVersion < 2) && (CommProtocolVersion >= 1))
			{
				int iTemp = Convert.ToInt32(strResult[3]);
				iTemp = iTemp * 10;
				strResult[3] = iTemp.ToString();
			}

			//again, yield!
			USBPollingStart();

			return strResult;
		}
		//GetFlash

		private bool CheckIsTempVarCode(int VarCode)
		{
			int _VarCode505 = Convert.ToInt32(505);
			int _VarCode7 = Convert.ToInt32(7);
			int _VarCode8 = Convert.ToInt32(8);
			int _VarCode12 = Convert.ToInt32(12);

			bool blnIsTemp = false;

			int _varCode = VarCode;
			//check for all A-B-C channels, is temperature variable?
			if (_varCode == _VarCode505)
			{
				blnIsTemp = true;
			}
			for ( int offset = 100; offset < 400; offset +=100)
			{
				if (_varCode == offset + _VarCode7 || _varCode == offset + _VarCode8 || _varCode == offset + _VarCode12)
				{
					blnIsTemp = true;
				}
			}

			return blnIsTemp;
		}

        public string[] GetDeviceEssentials()
        {
            return null;
        }

		/// <summary>
		/// Returns the nickname (variable 410) and the protocol/firmware string (variable 402).
		/// Each one falls back to a placeholder if it cannot be read, so the array never holds
		/// null.
		/// </summary>
		public string[] GetCommProtocolEssentials()
        {

            //excuse, polling ! yield the processor to service the USB poll
            USBPollingStop();

            string[] strDevice = new string[2];
            string[] strResult = null;
            bool blnHasError = false;

            // NickName
            strResult = GetFlash(410);
            if (strResult[2] != NO_ERROR || strResult[3] == null)
            {
                blnHasError = true;
            }
            else
            {
                strDevice[0] = strResult[3];
            }

            if (blnHasError)
            {
                strDevice[0] = "Default";
                blnHasError = false;

            }

            // Comm Protocol
            strResult = GetFlash(402);
            if (strResult[2] != NO_ERROR || strResult[3] == null)
            {
                blnHasError = true;
            }
            else
            {
                strDevice[1] = strResult[3];
            }

            if (blnHasError)
            {
                strDevice[1] = "BELVALIX xxxx";
                blnHasError = false;
            }

            USBPollingStart();
            return strDevice;

        }

        //Axis for measure
        private string[] GetCalibrationData(int AngleBinary, int calibSetting)
        {
            string[] strResult = null;
            StringBuilder strCommand = new StringBuilder();

            strCommand.Append(DELIM);
            strCommand.Append(AngleBinary);
            strCommand.Append(DELIM);
            strCommand.Append(calibSetting);

            strResult = ExecuteCommand(92, strCommand, mobjCurrentDevice.CommTimeoutLong);

            return strResult;
        }

        //Axis for measure
        private string[] GetGeometrieFileData(int AngleBinary, int geomSetting)
        {
            string[] strResult = null;
            StringBuilder strCommand = new StringBuilder();

            strCommand.Append(DELIM);
            strCommand.Append(AngleBinary);
            strCommand.Append(DELIM);
            strCommand.Append(geomSetting);

            strResult = ExecuteCommand(97, strCommand, mobjCurrentDevice.CommTimeoutLong);

            return strResult;
        }

        public string[] AdvancedUserCalibration(int AngleBinary, int secStd, string val)
        {
            string[] strResult = null;
            StringBuilder strCommand = new StringBuilder();
           
            strCommand.Append(DELIM);
            strCommand.Append(AngleBinary);
            strCommand.Append(DELIM);
            strCommand.Append(secStd);
            strCommand.Append(DELIM);
            strCommand.Append(val);

            strResult = ExecuteCommand(70, strCommand, mobjCurrentDevice.CommTimeoutLong);
            return strResult;
        }

        public string[] AcceptUserCalibration(int AngleBinary, bool accept)
        {
            string[] strResult = null;
            StringBuilder strCommand = new StringBuilder();

            strCommand.Append(DELIM);
            strCommand.Append(AngleBinary);
            strCommand.Append(DELIM);
            strCommand.Append(accept ? "1" : "0");

            strResult = ExecuteCommand(78, strCommand, mobjCurrentDevice.CommTimeoutLong);
            return strResult;
        }



        public string[] SetUserRole(string role, string psw)
        {
            string[] strResult = null;
            StringBuilder strCommand = new StringBuilder();

            strCommand.Append(DELIM);
            strCommand.Append(role);
            strCommand.Append(DELIM);
            strCommand.Append(psw);
            
            strResult = ExecuteCommand(105, strCommand, mobjCurrentDevice.CommTimeoutLong);
            return strResult;

        }

        public string[] SetAutoSend(bool enable, int AngleBinary)
        {

            string[] strResult = null;
            StringBuilder strCommand = new StringBuilder();

            strCommand.Append(DELIM);
            strCommand.Append(enable ? "1" : "0");
            strCommand.Append(AngleBinary);
            strCommand.Append("0");

            strResult = ExecuteCommand(6, strCommand, mobjCurrentDevice.CommTimeoutLong);

            return strResult;
        }

        public string[] GetMeasureMode()
        {
            string[] strResult = null;
            StringBuilder strCommand = new StringBuilder();
            strResult = ExecuteCommand(31, strCommand, mobjCurrentDevice.CommTimeoutLong);

            return strResult;
        }

		public string[] GetDeviceDetails()
		{

			//excuse, polling ! yield the processor to service the USB poll
			USBPollingStop();
            // Result layout: [0] opcode (20, or 56 on any failure), [1] serial number "0", [2]
            // status and [3..] values in fixed order. Variables a device version lacks still
            // advance iCount, so each slot means the same thing on every model. A failed read does
            // not advance, which shifts the later values.
            string[] strDevice = new string[51];
			string[] strResult = null;
			bool blnHasError = false;

			//0. OPCODE
			//1. SN
			//2. ERROR
			strDevice[0] = "20";
			strDevice[1] = "0";
			strDevice[2] = "0";

			int iCount = 3;

			// MU_1000_SN
			strResult = GetFlash(400);
			if (strResult[2] != NO_ERROR)
			{
				blnHasError = true;
			}
			else
			{
			strDevice[iCount++] = strResult[3];
			}

			// HW Version
			strResult = GetFlash(500);
			if (strResult[2] != NO_ERROR)
			{
				blnHasError = true;
			}
			else
			{
			strDevice[iCount++] = strResult[3];
			}

			// Doc Version
			strResult = GetFlash(401);
			if (strResult[2] != NO_ERROR)
			{
				blnHasError = true;
			}
			else
			{
			strDevice[iCount++] = strResult[3];
			}

			// FW Version
			strResult = GetFlash(402);
			if (strResult[2] != NO_ERROR)
			{
				blnHasError = true;
			}
			else
			{
			strDevice[iCount++] = strResult[3];
			}

			// Options
			strResult = GetFlash(403);
			if (strResult[2] != NO_ERROR)
			{
				blnHasError = true;
			}
			else
			{
			strDevice[iCount++] = strResult[3];
			}

			// WorkOrder
			strResult = GetFlash(404);
			if (strResult[2] != NO_ERROR)
			{
				blnHasError = true;
			}
			else
			{
			strDevice[iCount++] = strResult[3];
			}

			// Customer
			strResult = GetFlash(405);
			if (strResult[2] != NO_ERROR)
			{
				blnHasError = true;
			}
			else
			{
			strDevice[iCount++] = strResult[3];
			}

			// WaitMScanX1
			if (mobjCurrentDevice.VersionID == Codes.VersionIDs.VERSIONID_1130)
			{
				iCount++;
			}
			else
			{
				strResult = GetFlash(600);
				if (strResult[2] != NO_ERROR)
				{
					blnHasError = true;
				}
				else
				{
					strDevice[iCount++] = strResult[3];
				}
			}

			// WaitMScanX2
			if (mobjCurrentDevice.VersionID == Codes.VersionIDs.VERSIONID_1130)
			{
				iCount++;
			}
			else
			{
				strResult = GetFlash(601);
				if (strResult[2] != NO_ERROR)
				{
					blnHasError = true;
				}
				else
				{
					strDevice[iCount++] = strResult[3];
				}
			}

			// P1D10mmWork
			if (mobjCurrentDevice.VersionID == Codes.VersionIDs.VERSIONID_1130)
			{
				iCount++;
			}
			else
			{
				strResult = GetFlash(501);
				if (strResult[2] != NO_ERROR)
				{
					blnHasError = true;
				}
				else
				{
					strDevice[iCount++] = strResult[3];
				}
			}

			// P1D10mm_A Scan Range
			strResult = GetFlash(502);
			if (strResult[2] != NO_ERROR)
			{
				blnHasError = true;
			}
			else
			{
				strDevice[iCount++] = strResult[3];
			}

			// MU_coefmCor_linear
			if (mobjCurrentDevice.VersionID == Codes.VersionIDs.VERSIONID_1130)
			{
				strDevice[iCount++] = "-";
			}
			else
			{
				strResult = GetFlash(406);
				if (strResult[2] != NO_ERROR)
				{
					blnHasError = true;
				}
				else
				{
						strDevice[iCount++] = strResult[3];
				}
			}

			// MU_TConstr
			strResult = GetFlash(407);
			if (strResult[2] != NO_ERROR)
			{
				blnHasError = true;
			}
			else
			{
				strDevice[iCount++] = strResult[3];
			}

			// MU_deadtime
			if (mobjCurrentDevice.VersionID == Codes.VersionIDs.VERSIONID_1130)
			{
				iCount++;
			}
			else
			{
				strResult = GetFlash(408);
				if (strResult[2] != NO_ERROR)
				{
					blnHasError = true;
				}
				else
				{
					strDevice[iCount++] = strResult[3];
				}
			}

			// Track_scan_freq
			if (mobjCurrentDevice.VersionID == Codes.VersionIDs.VERSIONID_1130)
			{
				iCount++;
			}
			else
			{
				strResult = GetFlash(409);
				if (strResult[2] != NO_ERROR)
				{
					blnHasError = true;
				}
				else
				{
					strDevice[iCount++] = strResult[3];
				}
			}

			// New Nickname
			strResult = GetFlash(410);
			if (strResult[2] != NO_ERROR)
			{
				blnHasError = true;
			}
			else
			{
				strDevice[iCount++] = strResult[3];
			}

			// Full Scale A
			strResult = GetFlash(411);
			if (strResult[2] != NO_ERROR)
			{
				blnHasError = true;
			}
			else
			{
				strDevice[iCount++] = strResult[3];
			}

			// Full Scale B
			strResult = GetFlash(412);
			if (strResult[2] != NO_ERROR)
			{
				blnHasError = true;
			}
			else
			{
				strDevice[iCount++] = strResult[3];
			}

			// Full Scale C
			strResult = GetFlash(413);
			if (strResult[2] != NO_ERROR)
			{
				blnHasError = true;
			}
			else
			{
				strDevice[iCount++] = strResult[3];
			}

			// Full Wipes A
			strResult = GetFlash(414);
			if (strResult[2] != NO_ERROR)
			{
				blnHasError = true;
			}
			else
			{
				strDevice[iCount++] = strResult[3];
			}

			// Full Wipes B
			strResult = GetFlash(415);
			if (strResult[2] != NO_ERROR)
			{
				blnHasError = true;
			}
			else
			{
				strDevice[iCount++] = strResult[3];
			}

			// Full Wipes C
			strResult = GetFlash(416);
			if (strResult[2] != NO_ERROR)
			{
				blnHasError = true;
			}
			else
			{
				strDevice[iCount++] = strResult[3];
			}

			// Up Time Since Boot
			strResult = GetFlash(417);
			if (strResult[2] != NO_ERROR)
			{
				blnHasError = true;
			}
			else
			{
				strDevice[iCount++] = strResult[3];
			}

			// Plugged Time Counter
			strResult = GetFlash(503);
			if (strResult[2] != NO_ERROR)
			{
				blnHasError = true;
			}
			else
			{
				strDevice[iCount++] = strResult[3];
			}

			// Trigger Pull Counter
			strResult = GetFlash(602);
			if (strResult[2] != NO_ERROR)
			{
				blnHasError = true;
			}
			else
			{
				strDevice[iCount++] = strResult[3];
			}

			// P1 Ambient Temp C Max
			if (mobjCurrentDevice.VersionID == Codes.VersionIDs.VERSIONID_1130)
			{
				iCount++;
			}
			else
			{
				strResult = GetFlash(504);
				if (strResult[2] != NO_ERROR)
				{
					blnHasError = true;
				}
				else
				{
					strDevice[iCount++] = strResult[3];
				}
			}

			// P1 Ambient Temp C Min
			if (mobjCurrentDevice.VersionID == Codes.VersionIDs.VERSIONID_1130)
			{
				iCount++;
			}
			else
			{
				strResult = GetFlash(505);
				if (strResult[2] != NO_ERROR)
				{
					blnHasError = true;
				}
				else
				{
					strDevice[iCount++] = strResult[3];
				}
			}

			// P1 Ambient Temp C Average
			if (mobjCurrentDevice.VersionID == Codes.VersionIDs.VERSIONID_1130)
			{
				iCount++;
			}
			else
			{
				strResult = GetFlash(506);
				if (strResult[2] != NO_ERROR)
				{
					blnHasError = true;
				}
				else
				{
					strDevice[iCount++] = strResult[3];
				}
			}

			// P1COOLING_TEMP_DISABLED
			if (mobjCurrentDevice.VersionID != Codes.VersionIDs.VERSIONID_1110)
			{
				iCount++;
			}
			else
			{
				strResult = GetFlash(507);
				if (strResult[2] != NO_ERROR)
				{
					blnHasError = true;
				}
				else
				{
					strDevice[iCount++] = strResult[3];
				}
			}

			// Memory Failure buffer
			if (mobjCurrentDevice.VersionID != Codes.VersionIDs.VERSIONID_1110)
			{
				iCount++;
			}
			else
			{
				strResult = GetFlash(603);
				if (strResult[2] != NO_ERROR)
				{
					blnHasError = true;
				}
				else
				{
					strDevice[iCount++] = strResult[3];
				}
			}

			// LIDAR_MIN_SIGNAL_DEFAULT
			if (mobjCurrentDevice.VersionID != Codes.VersionIDs.VERSIONID_1110)
			{
				iCount++;
			}
			else
			{
				strResult = GetFlash(700);
				if (strResult[2] != NO_ERROR)
				{
					blnHasError = true;
				}
				else
				{
					strDevice[iCount++] = strResult[3];
				}
			}

			// LIDAR_LIGHT_SPEED_DEFAULT
			if (mobjCurrentDevice.VersionID != Codes.VersionIDs.VERSIONID_1110)
			{
				iCount++;
			}
			else
			{
				strResult = GetFlash(701);
				if (strResult[2] != NO_ERROR)
				{
					blnHasError = true;
				}
				else
				{
					strDevice[iCount++] = strResult[3];
				}
			}

			// LIDAR_APD_TEMP_COMP_DEFAULT
			if (mobjCurrentDevice.VersionID != Codes.VersionIDs.VERSIONID_1110)
			{
				iCount++;
			}
			else
			{
				strResult = GetFlash(702);
				if (strResult[2] != NO_ERROR)
				{
					blnHasError = true;
				}
				else
				{
					strDevice[iCount++] = strResult[3];
				}
			}

			// LIDAR_MIN_TIME_OF_FLIGHT_DEFAULT
			if (mobjCurrentDevice.VersionID != Codes.VersionIDs.VERSIONID_1110)
			{
				iCount++;
			}
			else
			{
				strResult = GetFlash(703);
				if (strResult[2] != NO_ERROR)
				{
					blnHasError = true;
				}
				else
				{
					strDevice[iCount++] = strResult[3];
				}
			}

			// LIDAR_DISTANCE_DIVIDER_1_DEFAULT
			if (mobjCurrentDevice.VersionID != Codes.VersionIDs.VERSIONID_1110)
			{
				iCount++;
			}
			else
			{
				strResult = GetFlash(704);
				if (strResult[2] != NO_ERROR)
				{
					blnHasError = true;
				}
				else
				{
					strDevice[iCount++] = strResult[3];
				}
			}

			// LIDAR_DISTANCE_DIVIDER_2_DEFAULT
			if (mobjCurrentDevice.VersionID != Codes.VersionIDs.VERSIONID_1110)
			{
				iCount++;
			}
			else
			{
				strResult = GetFlash(705);
				if (strResult[2] != NO_ERROR)
				{
					blnHasError = true;
				}
				else
				{
					strDevice[iCount++] = strResult[3];
				}
			}

			// LIDAR_SEARCH_THRESHOLD
			if (mobjCurrentDevice.VersionID != Codes.VersionIDs.VERSIONID_1110)
			{
				iCount++;
			}
			else
			{
				strResult = GetFlash(706);
				if (strResult[2] != NO_ERROR)
				{
					blnHasError = true;
				}
				else
				{
					strDevice[iCount++] = strResult[3];
				}
			}

			// LIDAR_DISTANCE_OK_COUNT_DEFAULT
			if (mobjCurrentDevice.VersionID != Codes.VersionIDs.VERSIONID_1110)
			{
				iCount++;
			}
			else
			{
				strResult = GetFlash(707);
				if (strResult[2] != NO_ERROR)
				{
					blnHasError = true;
				}
				else
				{
					strDevice[iCount++] = strResult[3];
				}
			}

			// LIDAR_DISTANCE_GAIN_DEFAULT
			if (mobjCurrentDevice.VersionID != Codes.VersionIDs.VERSIONID_1110)
			{
				iCount++;
			}
			else
			{
				strResult = GetFlash(708);
				if (strResult[2] != NO_ERROR)
				{
					blnHasError = true;
				}
				else
				{
					strDevice[iCount++] = strResult[3];
				}
			}

			// LIDAR_TARGET_VALID_THRESHOLD_DEFAULT
			if (mobjCurrentDevice.VersionID != Codes.VersionIDs.VERSIONID_1110)
			{
				iCount++;
			}
			else
			{
				strResult = GetFlash(709);
				if (strResult[2] != NO_ERROR)
				{
					blnHasError = true;
				}
				else
				{
					strDevice[iCount++] = strResult[3];
				}
			}

			// LIDAR_CALIBRATION_DATA_VERSION
			if (mobjCurrentDevice.VersionID != Codes.VersionIDs.VERSIONID_1110)
			{
				iCount++;
			}
			else
			{
				strResult = GetFlash(710);
				if (strResult[2] != NO_ERROR)
				{
					blnHasError = true;
				}
				else
				{
					strDevice[iCount++] = strResult[3];
				}
			}

			// LIDAR_CALIBRATION_1_ZERO_BINARY
			if (mobjCurrentDevice.VersionID != Codes.VersionIDs.VERSIONID_1110)
			{
				iCount++;
			}
			else
			{
				strResult = GetFlash(711);
				if (strResult[2] != NO_ERROR)
				{
					blnHasError = true;
				}
				else
				{
					strDevice[iCount++] = strResult[3];
				}
			}

			// LIDAR_CALIBRATION_1_LOWER_BINARY
			if (mobjCurrentDevice.VersionID != Codes.VersionIDs.VERSIONID_1110)
			{
				iCount++;
			}
			else
			{
				strResult = GetFlash(712);
				if (strResult[2] != NO_ERROR)
				{
					blnHasError = true;
				}
				else
				{
                  	strDevice[iCount++] = strResult[3];
				}
			}

			// LIDAR_CALIBRATION_1_HIGHER_BINARY
			if (mobjCurrentDevice.VersionID != Codes.VersionIDs.VERSIONID_1110)
			{
				iCount++;
			}
			else
			{
				strResult = GetFlash(713);
				if (strResult[2] != NO_ERROR)
				{
					blnHasError = true;
				}
				else
				{
					strDevice[iCount++] =   strResult[3];
				}
			}

			// LIDAR_CALIBRATION_2_ZERO_BINARY
			if (mobjCurrentDevice.VersionID != Codes.VersionIDs.VERSIONID_1110)
			{
				iCount++;
			}
			else
			{
				strResult = GetFlash(714);
				if (strResult[2] != NO_ERROR)
				{
					blnHasError = true;
				}
				else
				{
					strDevice[iCount++] = strResult[3];
				}
			}

			// LIDAR_CALIBRATION_2_LOWER_BINARY
			if (mobjCurrentDevice.VersionID != Codes.VersionIDs.VERSIONID_1110)
			{
				iCount++;
			}
			else
			{
				strResult = GetFlash(715);
				if (strResult[2] != NO_ERROR)
				{
					blnHasError = true;
				}
				else
				{
					strDevice[iCount++] = strResult[3];
				}
			}

			// LIDAR_CALIBRATION_2_HIGHER_BINARY
			if (mobjCurrentDevice.VersionID != Codes.VersionIDs.VERSIONID_1110)
			{
				iCount++;
			}
			else
			{
				strResult = GetFlash(717);
				if (strResult[2] != NO_ERROR)
				{
					blnHasError = true;
				}
				else
				{
					strDevice[iCount++] = strResult[3];
				}
			}

			// COMM_PAIR_DEVICE
			if (mobjCurrentDevice.VersionID != Codes.VersionIDs.VERSIONID_1110)
			{
				iCount++;
			}
			else
			{
				strResult = GetFlash(720);
				// The pairing variable is optional: a failed read stores an empty string and does
				// not fail the whole result.
				if (strResult[2] == NO_ERROR)
				{
					strDevice[iCount++] = strResult[3];
				}
				else
				{
					strDevice[iCount++] = string.Empty;
				}
			}

			if (blnHasError)
			{
				strDevice[0] = "56";
				strDevice[2] = "0";
			}
			else
			{
				strDevice[2] = NO_ERROR;
			}

			USBPollingStart();

			return strDevice;
		}

        /// <summary>
        /// For 4400 the calibration data (opcode 92) and geometry data (opcode 97) go into the
        /// fixed slots 5, 10, 15, 16 and 12, and slot 4 carries cBelvalix1130Id. Other devices read the
        /// flash variables. The result is null when no device is set.
        /// </summary>
        public string[] GetAxAll(int AngleBinary, bool showAll)
        {
			string[] strDevice = null;

			if (mobjCurrentDevice != null)
			{
				bool blnHasError = false;
				strDevice = new string[72];

				if (mobjCurrentDevice.VersionID == Codes.VersionIDs.VERSIONID_1130)
				{
					USBPollingStop();

					strDevice[0] = "24";
					strDevice[1] = "0";
					strDevice[2] = "0";
					strDevice[3] = AngleBinary.ToString();
					strDevice[4] = cBelvalix1130Id;

					//8: Cali
					string[] res = GetCalibrationData(AngleBinary, 8);

					if (res[2] != NO_ERROR)
					{
						blnHasError = true;
					}
					else
					{
						strDevice[5] = res[3];
					}

					//10: pitch
					res = GetCalibrationData(AngleBinary, 10);
					if (res[2] != NO_ERROR)
					{
						blnHasError = true;
					}
					else
					{
						strDevice[10] = res[3];
					}

					//12: Correction 
					res = GetCalibrationData(AngleBinary, 12);
					if (res[2] != NO_ERROR)
					{
						blnHasError = true;
					}
					else
					{
						strDevice[15] = res[3];
					}

					//9: Offset
					res = GetCalibrationData(AngleBinary, 9);
					if (res[2] != NO_ERROR)
					{
						blnHasError = true;
					}
					else
					{
						strDevice[16] = res[3];
					}

					// geometry file
					res = GetGeometrieFileData(AngleBinary, 10);
					if (res[2] != NO_ERROR)
					{
						blnHasError = true;
					}
					else
					{
						strDevice[12] = res[3];
					}

					if (blnHasError)
					{
						strDevice[0] = "56";
						strDevice[2] = "0";
					}
					else
					{
						strDevice[2] = NO_ERROR;
					}

					USBPollingStart();
				}
				else
				{
					strDevice = GetAxAllInternal(AngleBinary, showAll);
				}
			}
			return strDevice;

		}

		private string[] GetAxAllInternal(int AngleBinary, bool showAll)
		{

			//excuse, polling ! yield the processor to service the USB poll
			USBPollingStop();
            string[] strDevice = new string[72];
			string[] strResult = null;
			bool blnHasError = false;
			int iAngle = 0;
			// Slots 0 to 3 are the header: opcode, serial number, status and axis. Values start at
			// slot 4. Every skipped variable still advances iCount, so each value keeps a fixed
			// slot whatever the device version.
			int iCount = 4;

			lorsaTecCommunication.VarCodeHelp varCodeHelp = new VarCodeHelp();

			//Decode the angle Binary into the base address for the axis in the device
			if (AngleBinary == 1)
			{
				iAngle = 100;
			}
			else if (AngleBinary == 2)
			{
				iAngle = 200;
			}
			else if (AngleBinary == 4)
			{
				iAngle = 300;
			}
			else
			{
				blnHasError = true;
			}

			//0. OPCODE
			//1. SN
			//2. ERROR
			strDevice[0] = "24";
			strDevice[1] = "0";
			strDevice[2] = "0";

			// ANGLE BINARY
			strDevice[3] = AngleBinary.ToString();

			// MU_kZ_main
			strResult = GetFlash(iAngle + 21);

			if (strResult[2] != NO_ERROR)
			{
				blnHasError = true;
			}
			else
			{
				strDevice[iCount++] = strResult[3];
			}

			// EXT_heat
			iCount++;

			// MU_kZ_x2
			strResult = GetFlash(iAngle + 1);

			if (strResult[2] != NO_ERROR)
			{
				blnHasError = true;
			}
			else
			{
				strDevice[iCount++] = strResult[3];
			}
			// MU_Linear
			strResult = GetFlash(iAngle + 22);

			if (strResult[2] != NO_ERROR)
			{
				blnHasError = true;
			}
			else
			{
				strDevice[iCount++] = strResult[3];
			}
			// MU_TOffset
			strResult = GetFlash(iAngle + 23);

			if (strResult[2] != NO_ERROR)
			{
				blnHasError = true;
			}
			else
			{
				strDevice[iCount++] = strResult[3];
			}
			// MU_TMult
			strResult = GetFlash(iAngle + 24);

			if (strResult[2] != NO_ERROR)
			{
				blnHasError = true;
			}
			else
			{
				strDevice[iCount++] = strResult[3];
			}
			// MU_TwoCinus;
			strResult = GetFlash(iAngle + 25);

			if (strResult[2] != NO_ERROR)
			{
				blnHasError = true;
			}
			else
			{
				strDevice[iCount++] = strResult[3];
			}

			// MU_main_corr_B
			iCount++;

			// MU_Reset_1
			strResult = GetFlash(iAngle + 26);

			if (strResult[2] != NO_ERROR)
			{
				blnHasError = true;
			}
			else
			{
				strDevice[iCount++] = strResult[3];
			}

			// MU_coefmCor_linear
			strResult = GetFlash(iAngle + 3);

			if (strResult[2] != NO_ERROR)
			{
				blnHasError = true;
			}
			else
			{
				strDevice[iCount++] = strResult[3];
			}

			// MU_Reset
			strResult = GetFlash(iAngle + 31);

			if (strResult[2] != NO_ERROR)
			{
				blnHasError = true;
			}
			else
			{
				strDevice[iCount++] = strResult[3];
			}

			// MU_coefmCor_cube
			strResult = GetFlash(iAngle + 4);

			if (strResult[2] != NO_ERROR)
			{
				blnHasError = true;
			}
			else
			{
				strDevice[iCount++] = strResult[3];
			}

			// MU_coefmCor_quart
			strResult = GetFlash(iAngle + 5);

			if (strResult[2] != NO_ERROR)
			{
				blnHasError = true;
			}
			else
			{
				strDevice[iCount++] = strResult[3];
			}

			// MU_lincorrec
			strResult = GetFlash(iAngle + 6);

			if (strResult[2] != NO_ERROR)
			{
				blnHasError = true;
			}
			else
			{
				strDevice[iCount++] = strResult[3];
			}

			// Safety
			strResult = GetFlash(iAngle + 27);

			if (strResult[2] != NO_ERROR)
			{
				blnHasError = true;
			}
			else
			{
				strDevice[iCount++] = strResult[3];
			}

			// MU_VCalMU_b
			strResult = GetFlash(iAngle + 7);

			if (strResult[2] != NO_ERROR)
			{
				blnHasError = true;
			}
			else
			{
				strDevice[iCount++] = strResult[3];
			}

			// MU_TCalbtemp
			if (mobjCurrentDevice.VersionID != Codes.VersionIDs.VERSIONID_1110)
			{
				iCount++;
			}
			else
			{
				strResult = GetFlash(iAngle + 8);

				if (strResult[2] != NO_ERROR)
				{
					blnHasError = true;
				}
				else
				{
					strDevice[iCount++] = strResult[3];
				}
			}

			// MU_kV
			strResult = GetFlash(iAngle + 9);

			if (strResult[2] != NO_ERROR)
			{
				blnHasError = true;
			}
			else
			{
				strDevice[iCount++] = strResult[3];
			}

			// MU_VCoeffAB
			strResult = GetFlash(iAngle + 10);

			if (strResult[2] != NO_ERROR)
			{
				blnHasError = true;
			}
			else
			{
				strDevice[iCount++] = strResult[3];
			}

			// MU_kV_Cube
			strResult = GetFlash(iAngle + 11);

			if (strResult[2] != NO_ERROR)
			{
				blnHasError = true;
			}
			else
			{
				strDevice[iCount++] = strResult[3];
			}

			// MU_kT
			strResult = GetFlash(iAngle + 28);

			if (strResult[2] != NO_ERROR)
			{
				blnHasError = true;
			}
			else
			{
				strDevice[iCount++] = strResult[3];
			}

			strResult = GetFlash(iAngle + 12);

			if (strResult[2] != NO_ERROR)
			{
				blnHasError = true;
			}
			else
			{
				strDevice[iCount++] = strResult[3];
			}

			// MU_ZeroR
			iCount++;

			// MU_Vango
			strResult = GetFlash(iAngle + 30);

			if (strResult[2] != NO_ERROR)
			{
				blnHasError = true;
			}
			else
			{
				strDevice[iCount++] = strResult[3];
			}

			// MU_Calibrated
			strResult = GetFlash(iAngle + 32);

			if (strResult[2] != NO_ERROR)
			{
				blnHasError = true;
			}
			else
			{
				strDevice[iCount++] = strResult[3];
			}

			// MU_MaxTemplate
			strResult = GetFlash(iAngle + 33);

			if (strResult[2] != NO_ERROR)
			{
				blnHasError = true;
			}
			else
			{
				strDevice[iCount++] = strResult[3];
			}

			// MU_nstop_norm
			strResult = GetFlash(iAngle + 34);

			if (strResult[2] != NO_ERROR)
			{
				blnHasError = true;
			}
			else
			{
				strDevice[iCount++] = strResult[3];
			}

			// MU_nscan_scatter
			strResult = GetFlash(iAngle + 35);

			if (strResult[2] != NO_ERROR)
			{
				blnHasError = true;
			}
			else
			{
				strDevice[iCount++] = strResult[3];
			}

			// MU_Reflexdetect_angle_step60mm
			strResult = GetFlash(iAngle + 36);

			if (strResult[2] != NO_ERROR)
			{
				// A failed read here sets the error only when [3] is not "700" and [4] is not "2".
				// Otherwise the slot is left empty and the result still counts as good.
				if (strResult[3] != "700" && (strResult.Length < 5 || strResult[4] != "2"))
				{
					blnHasError = true;
				}
				else
				{
					iCount++;
				}
			}
			else
			{
				strDevice[iCount++] = strResult[3];
			}

			// MU_Reflexdetect_Nebula_P2_step5mm_ANGLWELL
			strResult = GetFlash(iAngle + 37);

			if (strResult[2] != NO_ERROR)
			{
				if (strResult[3] != "700" && (strResult.Length < 5 || strResult[4] != "2"))
				{
					blnHasError = true;
				}
				else
				{
					iCount++;
				}
			}
			else
			{
				strDevice[iCount++] = strResult[3];
			}

			// The helper carries the array and the running index into GetVarCodes, so that the
			// index advanced there continues the same slot numbering.
			varCodeHelp.Version = mobjCurrentDevice.VersionID;
			varCodeHelp.Result = strDevice;
			varCodeHelp.Index = iCount;

			if (mobjCurrentDevice.VersionID == Codes.VersionIDs.VERSIONID_1110)
				{
					varCodeHelp.VarCode = iAngle + 38;
					GetVarCodes(varCodeHelp);
					varCodeHelp.VarCode = iAngle + 39;
					GetVarCodes(varCodeHelp);
                    varCodeHelp.VarCode = iAngle + 40;
                    GetVarCodes(varCodeHelp);
				}
				else if (mobjCurrentDevice.VersionID == Codes.VersionIDs.VERSIONID_1120)
				{
					if (showAll)
					{
                        // for the working sheet - all flash variables
                        string[] res = GetFlash(iAngle + 71);
						if (res[2] == NO_ERROR)
						{
						varCodeHelp.VarCode = iAngle + 38; GetVarCodes(varCodeHelp);  // MU1000-Barrel-ZERO
						varCodeHelp.VarCode = iAngle + 39; GetVarCodes(varCodeHelp);  // 2nd bare range zero
						varCodeHelp.VarCode = iAngle + 40; GetVarCodes(varCodeHelp);  // BARRELCENTER_bin

						varCodeHelp.VarCode = iAngle + 41; GetVarCodes(varCodeHelp);  // MOLEN_x13
						varCodeHelp.VarCode = iAngle + 42; GetVarCodes(varCodeHelp);  // MOLEN_z13
						varCodeHelp.VarCode = iAngle + 43; GetVarCodes(varCodeHelp);  // MOLEN_a13
						varCodeHelp.VarCode = iAngle + 44; GetVarCodes(varCodeHelp);  // MOLEN_x14
						varCodeHelp.VarCode = iAngle + 45; GetVarCodes(varCodeHelp);  // MOLEN_z14
						varCodeHelp.VarCode = iAngle + 46; GetVarCodes(varCodeHelp);  // MOLEN_a14
						varCodeHelp.VarCode = iAngle + 47; GetVarCodes(varCodeHelp);  // MOLEN_x15
						varCodeHelp.VarCode = iAngle + 48; GetVarCodes(varCodeHelp);  // MOLEN_z15
						varCodeHelp.VarCode = iAngle + 49; GetVarCodes(varCodeHelp);  // MOLEN_a15
						varCodeHelp.VarCode = iAngle + 50; GetVarCodes(varCodeHelp);  // MOLEN_x16
						varCodeHelp.VarCode = iAngle + 51; GetVarCodes(varCodeHelp);  // MOLEN_z16

						varCodeHelp.VarCode = iAngle + 52; GetVarCodes(varCodeHelp);  // MOLEN_a16
						varCodeHelp.VarCode = iAngle + 53; GetVarCodes(varCodeHelp);  // MOLEN_x17
						varCodeHelp.VarCode = iAngle + 54; GetVarCodes(varCodeHelp);  // MOLEN_z17
						varCodeHelp.VarCode = iAngle + 55; GetVarCodes(varCodeHelp);  // GAIN_TEMP_COMP
						varCodeHelp.VarCode = iAngle + 56; GetVarCodes(varCodeHelp);

						varCodeHelp.VarCode = iAngle + 57; GetVarCodes(varCodeHelp);
						varCodeHelp.VarCode = iAngle + 58; GetVarCodes(varCodeHelp);

						varCodeHelp.VarCode = iAngle + 59; GetVarCodes(varCodeHelp);
						varCodeHelp.VarCode = iAngle + 60; GetVarCodes(varCodeHelp);
						varCodeHelp.VarCode = iAngle + 61; GetVarCodes(varCodeHelp);  // MH_max_normal   
						varCodeHelp.VarCode = iAngle + 62; GetVarCodes(varCodeHelp);  // Throat_AS   
						varCodeHelp.VarCode = iAngle + 63; GetVarCodes(varCodeHelp);  // Slope_AS      
						varCodeHelp.VarCode = iAngle + 64; GetVarCodes(varCodeHelp);  // MH_max_l_76   
						varCodeHelp.VarCode = iAngle + 65; GetVarCodes(varCodeHelp);  // MH_max_l    
						varCodeHelp.VarCode = iAngle + 66; GetVarCodes(varCodeHelp);  // MH_max_r   
						varCodeHelp.VarCode = iAngle + 67; GetVarCodes(varCodeHelp);  // RCT_SF    

						varCodeHelp.VarCode = iAngle + 68; GetVarCodes(varCodeHelp);
						varCodeHelp.VarCode = iAngle + 69; GetVarCodes(varCodeHelp);
						varCodeHelp.VarCode = iAngle + 70; GetVarCodes(varCodeHelp);
						varCodeHelp.VarCode = iAngle + 71; GetVarCodes(varCodeHelp);
						varCodeHelp.VarCode = iAngle + 72; GetVarCodes(varCodeHelp);
						}
					}
				}

				if (varCodeHelp.Error)
				{
					blnHasError = varCodeHelp.Error;
				}

				if (blnHasError)
				{
					strDevice[0] = "56";
					strDevice[2] = "0";
				}
				else
				{
					strDevice[2] = NO_ERROR;
				}

				USBPollingStart();

				return strDevice;
			}

		/// <summary>
		/// Reads one variable into the next slot. On 4368 a failure marks the whole result as
		/// failed. On 4384 a failure stores an empty string and is not an error. Other versions
		/// only skip the slot.
		/// </summary>
		private void GetVarCodes(VarCodeHelp varCodeHelp)
		{
			int protocolVersion = varCodeHelp.Version;

			//get all VarCode values from Unit
            switch (protocolVersion)
			{
				case Codes.VersionIDs.VERSIONID_1110:
					{
						string[] res = GetFlash(varCodeHelp.VarCode);

						if (res[2] != NO_ERROR)
						{
							varCodeHelp.Error = true;
						}
						else
						{
							varCodeHelp.Result[varCodeHelp.Index++] = res[3];
						}

						break;
					}
				case Codes.VersionIDs.VERSIONID_1120:
					{
						string[] res = GetFlash(varCodeHelp.VarCode);

						if (res[2] != NO_ERROR)
						{
							varCodeHelp.Result[varCodeHelp.Index++] = string.Empty;
						}
						else
						{
							varCodeHelp.Result[varCodeHelp.Index++] = res[3];
						}

						break;
					}
				default:
					{
                        // unhandled versions leave the entry empty
                        varCodeHelp.Index++;
					    break;
					}
			}
		}

		//***********************************************************************
		//***********************************************************************
		// SOME MISCELLANEOUS EXTERNAL INTERFACE TO THE DEVICE
		//***********************************************************************
		//***********************************************************************

		public string[] GetIsOnStandard()
		{
			//excuse, polling ! yield the processor to service the USB poll
			USBPollingStop();

			string[] strResult = null;

			strResult = TryExecuteCommand2Times(28, mobjCurrentDevice.CommTimeoutDefault);

			//again, yield!
			USBPollingStart();

			return strResult;
		}


		public string[] UpdateCounters()
		{
			//excuse, polling ! yield the processor to service the USB poll
			USBPollingStop();


			string[] strResult = null;
			strResult = TryExecuteCommand2Times(32, mobjCurrentDevice.CommTimeoutDefault);

			//again, yield!
			USBPollingStart();

			return strResult;
		}

		public string[] AxLedOn(int AngleBinary)
		{
			//excuse, polling ! yield the processor to service the USB poll
			USBPollingStop();

			StringBuilder strCommand = new StringBuilder("");
			string[] strResult = null;

			strCommand.Append(DELIM);
			strCommand.Append(AngleBinary);

			strResult = TryExecuteCommand2Times(40, strCommand, mobjCurrentDevice.CommTimeoutDefault);

			//again, yield!
			USBPollingStart();

			return strResult;
		}

		public string[] AxLedOff(int AngleBinary)
		{
			//excuse, polling ! yield the processor to service the USB poll
			USBPollingStop();

			StringBuilder strCommand = new StringBuilder("");
			string[] strResult = null;

			strCommand.Append(DELIM);
			strCommand.Append(AngleBinary);

			strResult = TryExecuteCommand2Times(44, strCommand, mobjCurrentDevice.CommTimeoutDefault);

			//again, yield!
			USBPollingStart();

			return strResult;
		}

		public string[] ControlLEDOn(int LED)
		{

			//excuse, polling ! yield the processor to service the USB poll
			USBPollingStop();

			StringBuilder strCommand = new StringBuilder("");
			string[] strResult = null;

			strCommand.Append(DELIM);
			strCommand.Append(LED);

			strResult = TryExecuteCommand2Times(48, strCommand, mobjCurrentDevice.CommTimeoutDefault);

			//again, yield!
			USBPollingStart();

			return strResult;
		}

		public string[] ControlLEDOff(int LED)
		{

			//excuse, polling ! yield the processor to service the USB poll
			USBPollingStop();

			StringBuilder strCommand = new StringBuilder("");
			string[] strResult = null;

			strCommand.Append(DELIM);
			strCommand.Append(LED);

			strResult = TryExecuteCommand2Times(52, strCommand, mobjCurrentDevice.CommTimeoutDefault);

			//again, yield!
			USBPollingStart();

			return strResult;
		}

		public string[] SetFirstSerialNo(string Value)
		{
			//excuse, polling ! yield the processor to service the USB poll
			USBPollingStop();

			StringBuilder strCommand = new StringBuilder("");
			string[] strResult = null;
			strCommand.Append(DELIM);
			strCommand.Append(500);
			strCommand.Append(DELIM);
			strCommand.Append(Value);

			//set the first serial no is the only command that works overriding the device SN
			//(i.e. does not verify that the serial number matches)
			//the command's sn is temporarily set to the default serial number
			string strSerialNo = mobjCurrentDevice.SerialNo;
			// Opcode 8 on variable 500 is accepted only with the default serial number. The real
			// number is put back afterwards for later commands.
			mobjCurrentDevice.SerialNo = DefaultSerialNo;
			strResult = ExecuteCommand(8, strCommand, mobjCurrentDevice.CommTimeoutLong);
			mobjCurrentDevice.SerialNo = strSerialNo;

			//again, yield!
			USBPollingStart();

			return strResult;
		}


		public string[] ResetDACValue(int AngleBinary)
		{

			//excuse, polling ! yield the processor to service the USB poll
			USBPollingStop();

			string[] strResult = null;

			StringBuilder strCommand = new StringBuilder("");
			strCommand.Append(DELIM);
			strCommand.Append(AngleBinary);

			//retries the command once if needed and returns the result of the last command only
			strResult = TryExecuteCommand2Times(68, strCommand, mobjCurrentDevice.CommTimeoutLong);

			//again, yield!
			USBPollingStart();

			return strResult;
		}


		//***********************************************************************
		//***********************************************************************
		// DATE/TIME
		//***********************************************************************
		//***********************************************************************
		public string[] SetDateTime(DateTime dt)
		{
			//excuse, polling ! yield the processor to service the USB poll
			USBPollingStop();

			StringBuilder strCommand = new StringBuilder("");
			string[] strResult = null;

			//change the Y2K date
			int iYear = dt.Year % 100;

			string strYear = iYear.ToString();
			string strMonth = dt.Month.ToString();
			string strDay = dt.Day.ToString();
			string strHour = dt.Hour.ToString();
			string strMinute = dt.Minute.ToString();
			string strSecond = dt.Second.ToString();

			strCommand.Append(DELIM);
			strCommand.Append(strYear);
			strCommand.Append(DELIM);
			strCommand.Append(strMonth);
			strCommand.Append(DELIM);
			strCommand.Append(strDay);
			strCommand.Append(DELIM);
			strCommand.Append(strHour);
			strCommand.Append(DELIM);
			strCommand.Append(strMinute);
			strCommand.Append(DELIM);
			strCommand.Append(strSecond);

			strResult = TryExecuteCommand2Times(80, strCommand, mobjCurrentDevice.CommTimeoutDefault);

			//again, yield!
			USBPollingStart();

			return strResult;
		}

		/// <summary>
		/// Adds the device's clock fields to the dt passed in, so the caller supplies the base
		/// date. Month and day come in 1-based and are made 0-based as offsets. For example, year
		/// 24, month 3, day 5 adds 24 years, 2 months and 4 days. If the read fails all offsets are
		/// 0 and dt is returned unchanged.
		/// </summary>
		public string[] GetDateTime(ref DateTime dt)
		{
			//excuse, polling ! yield the processor to service the USB poll
			USBPollingStop();

			string[] strResult = null;

			StringBuilder strCommand = new StringBuilder("");

			DateTime dtOffset = new DateTime(2000, 1, 1, 0, 0, 0, 0);

			int iYear = 0;
			int iMonth = 0;
			double iDay = 0;
			double iHour = 0;
			double iMinute = 0;
			double iSecond = 0;

			//get the time
			strResult = TryExecuteCommand2Times(84, strCommand, mobjCurrentDevice.CommTimeoutDefault);

			//adjust the localtime to the device time
			if (!(strResult[2] != NO_ERROR))
			{
				iYear = Convert.ToInt32(strResult[3]);
				iMonth = Convert.ToInt32(strResult[4]) - 1;
				//the timer is using 0..11 months instead
				iDay = Convert.ToDouble(strResult[5]) - 1;
				//.. and 0..30 days instead
				iHour = Convert.ToDouble(strResult[6]);
				iMinute = Convert.ToDouble(strResult[7]);
				iSecond = Convert.ToDouble(strResult[8]);
			}

			dtOffset = dt;
			dtOffset = dt.AddYears(iYear);
			dt = dtOffset;

			dtOffset = dt.AddMonths(iMonth);
			dt = dtOffset;

			dtOffset = dt.AddDays(iDay);
			dt = dtOffset;

			dtOffset = dt.AddHours(iHour);
			dt = dtOffset;

			dtOffset = dt.AddMinutes(iMinute);
			dt = dtOffset;

			dtOffset = dt.AddSeconds(iSecond);
			dt = dtOffset;

			//again, yield!
			USBPollingStart();

			return strResult;
		}


		//***********************************************************************
		//***********************************************************************
		// SOME UPDATE-RELATED STUFF
		//***********************************************************************
		//***********************************************************************

		public string[] Fill_FRAM(long lngStartAddress, int intNumBytes, string strChr)
		{
			//excuse, polling ! yield the processor to service the USB poll
			USBPollingStop();

			StringBuilder strCommand = new StringBuilder("");
			string[] strResult = null;

			strCommand.Append(DELIM);
			strCommand.Append(lngStartAddress.ToString());
			strCommand.Append(DELIM);
			strCommand.Append(intNumBytes.ToString());
			strCommand.Append(DELIM);
			strCommand.Append(strChr);

			// Waits one second before the fill command is sent.
			System.Threading.Thread.Sleep(1000);

			strResult = TryExecuteCommand2Times(88, strCommand, mobjCurrentDevice.CommTimeoutLong);

			//again, yield!
			USBPollingStart();

			return strResult;
		}

		/// <summary>
		/// Language blocks are 6 KiB (6144 bytes) each, placed after the first 2048 bytes of FRAM.
		/// For example, block 2 starts at 2048 + 2 × 6144 = 14336. A buffer of 6144 bytes or more
		/// is refused with status "2". The block is first filled with zero bytes, so a shorter text
		/// leaves no old content behind.
		/// </summary>
		public string[] UpdateLanguage(byte[] buf, int intBlockID)
		{
			StringBuilder strCommand = new StringBuilder("");
			int intResult = 0;
			string[] strResult = {"0", "0", "0", "0"};

			long lFRAMBlockStartAddress = 2048;

			int iBufLength = buf.Length;

			if (iBufLength >= 6 * 1024)
			{
				strResult[2] = "2";
				return strResult;
			}

			lFRAMBlockStartAddress = 2048 + intBlockID * (6 * 1024);
			Fill_FRAM(lFRAMBlockStartAddress, (6 * 1024), "\0");

			strCommand.Append(DELIM);
			strCommand.Append(lFRAMBlockStartAddress.ToString());
			strCommand.Append(DELIM);
			strCommand.Append(iBufLength.ToString());

			// Opcode 76 announces the address and length before the raw data is written through
			// the unmanaged file channel. A non-zero write result replaces the status.
			strResult = TryExecuteCommand2Times(76, strCommand, mobjCurrentDevice.CommTimeoutDefault);
			strCommand.Remove(0, strCommand.Length);

			intResult = mobjGenericIO.WriteUnmanagedFile(buf, true);

			if (intResult != 0)
			{
				strResult[2] = intResult.ToString();
			}

			return strResult;
		}

		/// <summary>
		/// Counts how many characters from index onward fit in the given number of UTF-8 bytes.
		/// Characters are added one at a time until their encoded length reaches the limit, then
		/// the last one is dropped if that overshot. If the end of the string is reached first, the
		/// remaining character count is returned.
		/// </summary>
		private int GetMaxUTF8StringLength(string strUTF8String, int index, int intASCIIStringLength)
		{
			//This code corrects intASCIIStringLength (number of bytes in ASCII)
			//for a special case of 3-bytes UTF8. Original intASCIIStringLength
			//contains string Length in a string including UTF-8 three byte charachters
			//as two bytes...
			int i = 0;
			int len = 0;
			string strChar;
			byte[] byteArray;
			bool finished = false;
			System.Text.UTF8Encoding utf8 = new System.Text.UTF8Encoding();

			while (len < intASCIIStringLength && !finished)
			{
				if (index + i < strUTF8String.Length)
				{
					i += 1;
					strChar = strUTF8String.Substring(index, i);
					byteArray = utf8.GetBytes(strChar);
					len = byteArray.Length;
				}
				else
				{
					finished = true;
					i = strUTF8String.Length - index;
				}
			}
			if (index + i == strUTF8String.Length)
			{
				strChar = strUTF8String.Substring(index, i);
				byteArray = utf8.GetBytes(strChar);

				return i;
			}
			else
			{
				//correction for 3 bytes UTF8
				return i = i - 1;
			}
		}

		//****************************************************************
		//File Transfer methods:
		//****************************************************************

		 ///<summary>
		 ///Receive a file from the device
		 ///</summary>
		 ///<param name="deviceFilePath">Path of file to be received include file name and extension</param>
		 ///<param name="storeFilePath">Path where file should be stored on App(PC) including file name and extension</param>
		public string[] FileTransfer(string deviceFilePath, string storeFilePath)
		{
			StringBuilder strCommand = new StringBuilder("");
			bool blnError = false;
			string[] strResult = {"0", "0", "0", "0"}; //args(0) = OPCODE; args(1) = SN; args(2) = ERROR; args(3) = file length
			int length = 0;

			strCommand.Append(DELIM);
			strCommand.Append(deviceFilePath);

			//*** Receive file from device required file length ***//


            strResult = TryExecuteCommand2Times(92, strCommand, 10000);

			// A reply of at most four fields carries the file length or a negative code in [3]: -2
			// gives status 2, and -3 gives status 3 (file not found). A failed receive gives
			// status 4. A longer reply takes its error from [4].
			if (strResult[2] == NO_ERROR && strResult.Length <= 4)
			{
				if (Convert.ToInt32(strResult[3]) > 0)
				{
					strResult[2] = "0";
					length = Convert.ToInt32(strResult[3]);
					blnError = ReceiveFile(storeFilePath, length);
                    if (blnError)
                    {
                        strResult[2] = "4";
                    }
				}
				else if (strResult[3] == "-2")
				{
					strResult[2] = "2";
				}
				else if (strResult[3] == "-3")
				{
					//ERR_FILE_NOT_FOUND
					strResult[2] = "3";
				}

				//Clean after yourself
				strCommand.Remove(0, strCommand.Length);
			}
			else if (strResult.Length > 4)
			{
				if (strResult[4] != "0")
				{
					strResult[2] = strResult[4];
				}
			}
			else
			{
				//Error 4: unknown error
				strResult[2] = "4";
			}

			return strResult;
		}


		 ///<summary>
		 ///Receive a file from the device
		 ///</summary>
		 ///<param name="filePath">Path of file to be received include file name and extension</param>
		 ///<param name="intFileLength">File Length</param>
		 ///<returns>true if an error occurred</returns>
		public bool ReceiveFile(string filePath, int intFileLength)
		{
			int intResult;
			bool blnHasError = false;
			bool writeError = false;
			int intOffset = 0;
			byte[] bBuffer = new byte[64];
			byte[] w = new byte[2];

			//create folder if not exist
			string dirPath = System.IO.Path.GetDirectoryName(filePath);
			if (!System.IO.Directory.Exists(dirPath))
			{
				System.IO.Directory.CreateDirectory(dirPath);
			}

			//Create blank file
			System.IO.FileStream fs = new System.IO.FileStream(filePath, System.IO.FileMode.Create);
			System.IO.BinaryWriter binwrt = new System.IO.BinaryWriter(fs);

			while (intOffset < intFileLength)
			{
				blnHasError = mobjGenericIO.ReadUnmanagedFile(ref bBuffer);

				if (blnHasError)
				{
				binwrt.Write ( bBuffer, 0, Math.Min(bBuffer.Length, intFileLength - intOffset));
				intOffset += 64;

				//Sent last packet
				if (intOffset < intFileLength)
				{
					w[0] = (byte) 0;
				}
				else
				{
					w[0] = (byte) 1;
				}

					intResult = mobjGenericIO.WriteUnmanagedFile(w, false);

					if (intResult != 0)
					{
						writeError = true;
					}
				}
				else
				{
					writeError = true;
					break;
				}
			}

			//close writer
			binwrt.Close();
			fs.Close();

			return writeError;

		}

		public string[] GetLanguageEssentials(int intBlockID)
		{
			//excuse, polling ! yield the processor to service the USB poll
			USBPollingStop();

			StringBuilder strCommand = new StringBuilder("");
			string[] strResult = null;
			string[] strLanguageEssentials = new string[3];

			strCommand.Append(DELIM);
			strCommand.Append(intBlockID.ToString());

			strResult = TryExecuteCommand2Times(96, strCommand, mobjCurrentDevice.CommTimeoutLong);

			// Only a "1" status fills the three fields. Otherwise all three are null, which tells
			// callers that the block is empty or unreadable.
			if (strResult[2] == "1")
			{
				strLanguageEssentials[0] = strResult[3];
				strLanguageEssentials[1] = strResult[4];
				strLanguageEssentials[2] = strResult[5];
			}
			else
			{
				strLanguageEssentials[0] = null;
				strLanguageEssentials[1] = null;
				strLanguageEssentials[2] = null;
			}

			//again, yield!
			USBPollingStart();

			return strLanguageEssentials;
		}

		/// <summary>
		/// Variable 601 acts as the lock flag, 0 for unlocked and 1 for locked. It is not touched
		/// on the BELVALIX1130 (4400).
		/// </summary>
		public void UnLockDevice()
		{
			if (mobjCurrentDevice != null)
			{
				if ( mobjCurrentDevice.VersionID != Codes.VersionIDs.VERSIONID_1130)
				{
				SetFlash (601, "0");
				}
			}
		}

		public void LockDevice()
		{
			if (mobjCurrentDevice != null)
			{
                if (mobjCurrentDevice.VersionID != Codes.VersionIDs.VERSIONID_1130)
				{
				SetFlash (601, "1");
				}
			}
		}
		#endregion ExecuteCommand
		public cZEDevices GetFoundDevices()
		{
			return mobjGenericIO.GetFoundDevicesAllCommModes();
		}

		//***********************************************************************
		//***********************************************************************
		// THE POLLING ENGINE
		//***********************************************************************
		//***********************************************************************

		public void USBPollingStart()
		{
			// Polling runs only while both switches are on. Otherwise Start also stops the timer,
			// so calling it after a command never re-enables polling that was switched off.
			if (mblnAllowPolling && mblnAllowPollingMaster)
			{
                mblnPollGetEvent = true;
                mobjEventTimer.Enabled = true;
				mobjEventTimer.Start();
			}
			else
			{
				USBPollingStop();
			}

		}

		public void USBPollingStop()
		{
            mblnPollGetEvent = false;
            mobjEventTimer.Enabled = false;
            mobjEventTimer.Stop();
		}


		private string[] TryExecuteCommand2Times(int OpCode, int ReadFileTimeout)
		{
			StringBuilder CommandString = new StringBuilder("");
			return TryExecuteCommand2Times(OpCode, CommandString, ReadFileTimeout);
		}

		/// <summary>
		/// Sends the command and, if the status is not NO_ERROR, sends it once more with double the
		/// timeout. Only the second result is returned. The retry gets a new TID, so a late reply
		/// to the first attempt is not accepted for the second.
		/// </summary>
		private string[] TryExecuteCommand2Times(int OpCode, System.Text.StringBuilder CommandString, int ReadFileTimeout)
		{
			string[] strResult = null;

			strResult = ExecuteCommand(OpCode, CommandString, ReadFileTimeout);

			//repeat the command once if it wasn't successful
			if (strResult[2] == NO_ERROR)
			{
				return strResult;
			}
			else
			{
				return ExecuteCommand(OpCode, CommandString, ReadFileTimeout * 2);
			}
		}

		//This method is used to send a command to the device
		[STAThread]
        private string[] ExecuteCommand(int OpCode, System.Text.StringBuilder CommandString, int ReadFileTimeout)
        {
            // mLock serialises every command, including the life-sign probe in GetEventBelvalix1130, so
            // only one request is waiting for a reply at a time.
            string[] strResult = null;
              
            lock(mLock)  // Keep process sequencial
            {
                strResult = ExecuteCommandInternal(OpCode, CommandString, ReadFileTimeout, -1);
            }
            return strResult;
		}


        /// <summary>
        /// Builds one request frame, queues it and waits for the reply. The frame is "OpCode|
        /// SerialNo|TID" followed by the caller's arguments, which already start with the
        /// delimiter. For example, opcode 12, serial 44414853, TID 7 and arguments "|400" give "12|
        /// 44414853|7|400". The TID lets CheckReadString pair a reply with this request. Callers
        /// either hold mLock (ExecuteCommand) or have taken it with TryEnter (the BELVALIX1130 life-sign
        /// probe).
        /// </summary>
        private string[] ExecuteCommandInternal(int OpCode, System.Text.StringBuilder CommandString, int ReadFileTimeout, int waitms)
        {
            string[] strResult = null;

            string strTID = GetNewTID();

            string strSerialNo;
            // Copy the caller's builder, because TryExecuteCommand2Times passes the same builder
            // again on its retry and it must still hold only the arguments.
            System.Text.StringBuilder s = new StringBuilder(CommandString.ToString());


            cZEUSBCommand RWCommand = new cZEUSBCommand();

            strSerialNo = mobjCurrentDevice.SerialNo;

            //put in the transfer ID to the back...
            s.Insert(0, strTID);
            s.Insert(0, "|");

            //... so we now have the command followed by the transfer ID

            //now add the serial number to the front and insert the command code at the appropriate place...
            s.Insert(0, " " + strSerialNo);
            s.Insert(0, "|");

            s.Insert(0, OpCode);
            //... so we now have the full command string

            //attach this to the command and queue it
            RWCommand.WriteString = s.ToString();

            //assign the timeout
            RWCommand.Timeout = ReadFileTimeout;

            //enqueue the command and wait until a result comes back or the wait time is over
            long curTime = DateTime.Now.Ticks;
            long time = waitms >= 0 ? curTime + waitms * 10000L : curTime + 50000000; 
            mobjCommandQueue.Enqueue(RWCommand);
            // Busy-waits until the IO layer fills ReadString or the limit passes. On a timeout
            // ReadString stays null, and CheckReadString turns that into a failed result.
            while (RWCommand.ReadString == null)
            {
                curTime = DateTime.Now.Ticks;
                if (curTime >= time) break;                
            }

            //see what we got from the device
            strResult = CheckReadString(OpCode, RWCommand.ReadString, strSerialNo, strTID);

            //one more time, free any memory associated with this class instance
            RWCommand = null;
            return strResult;
        }


        //This method is used to check a string the device sent on its own
        private string[] ExecuteCommandDevice(int OpCode, string readString)
        {
            string strSerialNo = mobjCurrentDevice.SerialNo;
            string strTID = mTidHelper.GetTid(readString);
            string[] strResult = CheckReadString(OpCode, readString, strSerialNo, strTID);            
            return strResult;
        }

		[STAThread]
		private string[] CheckReadString(int OpCode, string readString, string strSerialNo, string strTID)
		{
			string[] res = null;
			char[] delimiter = DELIM.ToCharArray();

			// Timeout
			if (readString == null || readString == "")
			{
				// A missing reply becomes a four-field failure frame, so that callers reading [2]
				// and [3] do not index past the end.
				readString = "0|0|0|Timeout";
			}

			res = readString.Split(delimiter);

			if (res[0] == OpCode.ToString() && res[1].Trim() == strSerialNo && res[2] == strTID)
			{
				res[2] = NO_ERROR;
			}
			else if (res[0] == "56" && res[1].Trim() == strSerialNo && res[2] == strTID)
			{
				res[2] = "0";
			}
			else
			{
				res[2] = "0";
			}

            // comm mode 1: RS232
            bool hasRS232Error = (mobjCurrentDevice.CommMode == 1) && res[2] == "0";

            if (hasRS232Error)
            { 
                if (mobjGenericIO.RS232ErrorCounter < 4)
                    mobjGenericIO.RS232ErrorCounter += 1;  
                else
                {
                    mobjGenericIO.RS232ErrorCounter = 0;
                    DeviceChanged(true, false, mobjCurrentDevice);  // connection lost 
                    
                }
            }

		return res;
		}

		//now we have the command queue and a WriteRead call which internally calls the (serialized) WriteString and ReadString methods
		[STAThread]
		private void WriteRead()
		{
			while (mblnWRLocked)
			{
				System.Threading.Thread.Sleep(100);
			}

			mblnWRLocked = true;
			//now remove the item from the queue and send it
			if (mobjCommandQueue.Count == 1)
			{
				cZEUSBCommand RWCommand = (cZEUSBCommand) mobjCommandQueue.Dequeue();

				mobjGenericIO.WriteStringReadString(RWCommand);
			}

			mblnWRLocked = false;
		}

		//*******************************
		//Our TID allocation function
		//*******************************
        private TidHelper mTidHelper = new TidHelper();
        private string GetNewTID()
		{
			return mTidHelper.GetNextTid();
		}

		//**************************************************************
		//EVENT HANDLER - Write Request from the Command Queue
		//**************************************************************
		private void mobjCommandQueue_CommandAdded()
		{
            WriteRead();
		}

		//**************************************************************
		//EVENT HANDLER - Device Plug State Change
		//**************************************************************

		//this is just reporting the status across the EVENT
		private void mobjGenericIO_DeviceChanged(bool CurrentDeviceHasChanged, bool IsAttached, cZEDevice USBDevice)
		{
			DeviceChanged(CurrentDeviceHasChanged, IsAttached, USBDevice);
		}

		//***********************************************
		//polling event timer's elapsed event handler
		//***********************************************
		private void mobjEventTimer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
		{
			// A tick that was already queued when the timer stopped is ignored through this flag.
			if (mblnPollGetEvent)
			{
				GetEvent();
            }

        }

        //***************************************************
        //the getevent poll interval has changed
        //***************************************************
        private void mobjCurrentDevice_GetEventPollIntervalChanged(double CommGetEventPollInterval)
        {
            // The interval is changed while the timer is stopped, then polling resumes under the
            // usual switch rules.
            USBPollingStop();
            mobjEventTimer.Interval = CommGetEventPollInterval;
            USBPollingStart();
        }

        public cZEDevice CurrentDevice
        {
            get
            {
                return mobjGenericIO.CurrentDevice;
            }
            // The handler is removed from the previous device before switching, so a device that
            // is set again does not receive duplicate interval handlers. The value must not be
            // null, because it is subscribed to right away.
            set
            {
                if (mobjCurrentDevice != null)
                    mobjCurrentDevice.GetEventPollIntervalChanged -= mobjCurrentDevice_GetEventPollIntervalChanged;

                mobjCurrentDevice = value;
                mobjCurrentDevice.GetEventPollIntervalChanged += mobjCurrentDevice_GetEventPollIntervalChanged;
                mobjGenericIO.CurrentDevice = value;
            }
        }
        
        /// <summary>
        /// Carries the running slot index and the error flag through the series of GetVarCodes
        /// calls for one axis.
        /// </summary>
        private class VarCodeHelp
        {
            //Varcode helper class
            public int Version;
            public string[] Result;
            public int Index;
            public int VarCode;
            public bool Error;
        }
    }

}
