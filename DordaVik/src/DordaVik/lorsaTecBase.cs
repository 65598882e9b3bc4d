/*
 * Sets up the shared application objects, finds attached heads through the communication layer and
 * keeps the heads collection and the active head in step with attach and detach events. Init must
 * run before the other methods: it loads AppSettings.xml unless InitAppSettings already did,
 * creates culture, exception handler, communication, heads, default heads and references objects,
 * and publishes each through ZEUtility. CheckDevicesAndSetHeadState then rebuilds head state from
 * the devices found and picks an active head. The communication object is static, and its
 * DeviceChanged events drive the handler that clears heads and raises HeadsCollectionChanged.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Security.Permissions;
using ZenviNex;
using RenlaTia;

namespace DordaVik
{
    public class lorsaTecBase
    {
        private const string ClassCode = "000";

        private ZenviNex.lorsaTecAppSettings mobjAppSet;
        private ZenviNex.lorsaTecHeads mobjHeads;
        private ZenviNex.lorsaTecDefaultHeads mobjDefaultHeads;
        private lorsaTecReferences mobjReferences;
        private lorsaTecExceptionHandler mobjExceptionHandler;
        private lorsaTecCulture mobjCulture;

        /// <summary>
        /// Static field shared by all instances; each Init call replaces it with a new object and
        /// subscribes this instance's handlers to that object.
        /// </summary>
        private static lorsaTecCommunication mobjUSBComm;
        private RenlaTia.cZEDevices mobjDevices;

        /// <summary>
        /// Raised with true on any attach, and with false after a detached head has been cleared,
        /// so a device menu can be rebuilt.
        /// </summary>
        public delegate void HeadsCollectionChangedHandler(bool DeviceAttached);
        public event HeadsCollectionChangedHandler HeadsCollectionChanged;

        public lorsaTecBase()
        {
        }

        /// <summary>
        /// Loads settings only when none are loaded yet, so a later Init reuses this object and
        /// repeated calls do nothing.
        /// </summary>
        public void InitAppSettings()
        {
            if (mobjAppSet == null)
            {
                mobjAppSet = new lorsaTecAppSettings();
                mobjAppSet.LoadData("AppSettings.xml");

                ZEUtility.GlobalAppSettings = mobjAppSet;
            }
        }

        /// <summary>
        /// Order matters: the culture exists before the exception handler that takes it, the
        /// handler's log folder comes from the settings, and default heads are loaded after heads
        /// and then hung on the settings object. Each object is published to ZEUtility as soon as
        /// it exists. There is no try block, so any exception from a loader reaches the caller;
        /// otherwise the result is true.
        /// </summary>
        public bool Init()
        {
            if (mobjAppSet == null)
            {
                mobjAppSet = new lorsaTecAppSettings();
                mobjAppSet.LoadData("AppSettings.xml");

                ZEUtility.GlobalAppSettings = mobjAppSet;
            }

            mobjCulture = new lorsaTecCulture();
            mobjCulture.SetCulture(mobjAppSet.User.Language);

            ZEUtility.GlobalCulture = mobjCulture;

            mobjExceptionHandler = new lorsaTecExceptionHandler(mobjCulture);
            // The two parts are joined with no separator inserted, so one of them must supply it;
            // the same holds for the table path below.
            mobjExceptionHandler.LogEntry.LogFileFolder = mobjAppSet.Path.AppPath + mobjAppSet.Path.LogPath;

            ZEUtility.GlobalExceptionHandler = mobjExceptionHandler;

            mobjUSBComm = new lorsaTecCommunication(mobjAppSet.Devices);
            // Subscribing right after creation routes head errors and device changes from this
            // communication object to the handlers at the end of this class.
            mobjUSBComm.HeadError += new lorsaTecCommunication.HeadErrorHandler(mobjUSBComm_HeadError);
            mobjUSBComm.DeviceChanged += new lorsaTecCommunication.DeviceChangedHandler(mobjUSBComm_DeviceChanged);

            ZEUtility.GlobalCommunication = mobjUSBComm;

            mobjHeads = new lorsaTecHeads();
            mobjHeads.LoadData(mobjAppSet.Path.AppPath + mobjAppSet.Path.TablePath);

            ZEUtility.GlobalHeads = mobjHeads;

            mobjDefaultHeads = new lorsaTecDefaultHeads();
            mobjDefaultHeads.LoadData(mobjAppSet.Path.AppPath + mobjAppSet.Path.TablePath, mobjAppSet.Path.HeadSettingsDefaultsFile);
            // The settings object keeps a reference to the default heads, so code holding only the
            // settings can reach them.
            mobjAppSet.DefaultHeads = mobjDefaultHeads;

            mobjReferences = new lorsaTecReferences();
            ZEUtility.GlobalReferences = mobjReferences;

            return true;
        }

        /// <summary>
        /// Returns 0 when startup may go on, 1 for a second GlossTools instance, 2 for a second
        /// instance of any other process name, 3 when this is not GlossTools and GlossTools is
        /// running, and 4 when GlossTools finds another process that has dordavik.dll loaded. Any
        /// exception gives 0.
        /// </summary>
        public int CheckAssemblyLoaded()
        {
            try
            {
                Process p = Process.GetCurrentProcess();
                string name = p.ProcessName;
                // The result includes the current process, so a length above 1 means another
                // process with the same name is running.
                Process[] processes = Process.GetProcessesByName(name);
                if (processes.Length > 1)
                {
                    //Process already running
                    if (name.Equals("GlossTools"))
                    {
                        // username/password login before normal application instance created -> don't create error
                        return 1;
                    }
                    return 2;
                }

                // Processes not named GlossTools only test whether GlossTools runs; the module
                // scan below runs only inside GlossTools.
                if (!name.Equals("GlossTools"))
                {
                    processes = Process.GetProcessesByName("GlossTools");
                    if (processes != null && processes.Length > 0)
                        return 3;
                    else
                        return 0;
                }

                //Check if PUR interface is used
                if (mobjAppSet.User.EnableGTInterfaceCheck != (int)eEnableGTInterfaceCheck.True)
                    return 0;

                // Checks each process whose name is not in the excluded list and returns 4 on the
                // first whose module file path, in lower case, contains dordavik.dll.
                foreach (Process proc in Process.GetProcesses())
                {
                    string currProcName = proc.ProcessName;              

                    if ((!currProcName.Equals("Idle")) &&
                        (!currProcName.Equals("DLLHOST")) &&
                        (!currProcName.Equals("devenv")) &&
                        (!currProcName.Equals("GlossTools")))
                    {
                        try
                        {
                            // Reads modules of only the first process with that name; if it exited
                            // meanwhile the array is empty and that exception is swallowed as
                            // well.
                            processes = Process.GetProcessesByName(currProcName);

                            // Listing modules of another process can throw, for example when access is
                            // denied; such a process is skipped and the scan goes on.
                            ProcessModuleCollection sMods = processes[0].Modules;

                            //Search for DordaVik.dll in all modules
                            foreach (ProcessModule mod in sMods)
                            {
                                string modFile = mod.FileName;
                                modFile = modFile.ToLower();
                                if (modFile.IndexOf("dordavik.dll", 0, modFile.Length) >= 0)
                                    return 4;
                            } // foreach (ProcessModule mod in sMods)
                        }
                        catch (Exception)
                        { }
                    }
                } // foreach (Process proc in Process.GetProcesses())
                return 0;
            }
            catch (Exception)
            { }
            return 0;
        }

        /// <summary>
        /// Order is needed: CheckDevices assigns devices to heads, SetHeadsState derives Attached
        /// from them and clears IsActiveHead, and only then is an active head chosen.
        /// </summary>
        public void CheckDevicesAndSetHeadState()
        {
            CheckDevices();
            SetHeadsState();
            SelectFirstHeadInHeads();
        }

        /// <summary>
        /// Init must have run first. Settings are saved in any case; the counter is stored and the
        /// device unlocked only for an active head that is attached.
        /// </summary>
        public void CleanUp()
        {
            mobjAppSet.SaveData("AppSettings.xml");

            lorsaTecHead tmpHead = mobjHeads.ActiveHead;
            if (tmpHead != null && tmpHead.Attached)
            {
                // save of counter data on disconnect
                tmpHead.UpdateMeasurementCounter();
                mobjUSBComm.UnLockDevice();
            }
        }

        /// <summary>
        /// Prefers the first head, in the order Keys yields, that has a USB device; if none has
        /// one, the first head becomes active anyway, and an empty collection leaves the active
        /// head unchanged.
        /// </summary>
        public void SelectFirstHeadInHeads()
        {
            bool headActive = false;
            lorsaTecHead tmpHead;

            //Set application 
            foreach (object oKey in mobjHeads.Keys)
            {
                tmpHead = new lorsaTecHead();
                tmpHead = (lorsaTecHead)mobjHeads[oKey];

                if (tmpHead.USBDevice != null)
                {
                    SetActiveHead(tmpHead.SerialID);
                    headActive = true;
                    break;
                }
            }

            if (!headActive)
                foreach (object oKey in mobjHeads.Keys)
                {
                    tmpHead = new lorsaTecHead();
                    tmpHead = (lorsaTecHead)mobjHeads[oKey];
                    SetActiveHead(tmpHead.SerialID);
                    break;
                }
        }

        /// <summary>
        /// The old active head is cleared and, if it is the current device, unlocked with polling
        /// stopped before switching. SerialID must name a head in the collection, since the lookup
        /// result is used directly. A head without a device becomes active without touching
        /// communication; otherwise the device, the protocol version from firmware and device name,
        /// polling and the lock are set in that order.
        /// </summary>
        public void SetActiveHead(string SerialID)
        {
            lorsaTecHead tmpHead = mobjHeads.ActiveHead;

            if (tmpHead != null)
            {
                tmpHead.IsActiveHead = false;

                if (tmpHead.USBDevice != null && tmpHead.USBDevice.IsCurrentDevice)
                {
                    mobjUSBComm.UnLockDevice();
                    mobjUSBComm.AllowPolling = false;
                    tmpHead.USBDevice.IsCurrentDevice = false;
                }
            }

            tmpHead = mobjHeads.GetHeadByID(SerialID);
            tmpHead.IsActiveHead = true;

            if (tmpHead.USBDevice == null)
            {
                mobjHeads.ActiveHead = tmpHead;
                return;
            }

            mobjHeads.ActiveHead = tmpHead;    
            mobjUSBComm.CurrentDevice = tmpHead.USBDevice; 
            mobjUSBComm.CommProtocolVersion = tmpHead.GetCommProtocolVersion(tmpHead.FirmwareVers, tmpHead.DeviceName);

            mobjUSBComm.AllowPolling = true;  
            mobjUSBComm.LockDevice();                   
        }

        /// <summary>
        /// Polling is paused while devices are queried and restored to its prior value at the end.
        /// All heads are first marked offline, then each found device is made current and matched
        /// by serial number against known and default heads. Known heads get fresh details and
        /// angle data; unknown ones are built from the default entry or from scratch and added. The
        /// result is true whenever the method returns.
        /// </summary>
        public bool CheckDevices()
        {
            string[] readdetails = null;
            cZEDevice tmpDev;

            lorsaTecHead tmpHead = null;
            lorsaTecHead tmpDefHead = null;

            bool allowpolling = mobjUSBComm.AllowPolling;
            mobjUSBComm.AllowPolling = false;
            System.Threading.Thread.Sleep(120);

            mobjDevices = mobjUSBComm.GetFoundDevices();

            // Check for UI messages here. Giving the previous SUID time to finish writing
            // This loop assumes that all found devices have a wrong SUID (just like right after connecting)
            if (mobjAppSet.User.Role == (int)ZEUserRagn.cService)
            {
                int i = 0;
                // Only the service role rescans while a device with an invalid serial number is
                // still reported; i++ < 10 caps this at ten rescans: the check with i at 10 fails
                // and ends the loop, and a cleared flag stops it without counting.
                while (mobjUSBComm.GenericIO.DeviceWithInvalidSerialNumberDetected && i++ < 10)
                {
                    mobjDevices = mobjUSBComm.GetFoundDevices();
                }
            }

            //Set all heads offline
            foreach (object oKey in mobjHeads.Keys)
            {
                tmpHead = null;
                tmpHead = (lorsaTecHead)mobjHeads[oKey];
                // Clearing the device here lets heads not found in this scan end up detached in
                // SetHeadsState.
                tmpHead.USBDevice = null;
                tmpHead.IsActiveHead = false;
                tmpHead.Attached = false;
            }

            //Activate and get infos for all found heads
            for (int i = 0; i < mobjDevices.Count; i++)
            {
                tmpHead = null;
                tmpDefHead = null;

                tmpDev = mobjDevices.get_ItemByCount(i);

                // Making the device current first directs the protocol, details and angle queries
                // that follow to it.
                mobjUSBComm.CurrentDevice = tmpDev;

                tmpHead = mobjHeads.GetHeadByID(tmpDev.SerialNo);
                tmpDefHead = mobjDefaultHeads.GetHeadByID(tmpDev.SerialNo);

                if (tmpHead != null)
                {
                    //Head already in the Heads collection

                    string[] commProtocolEssentials = mobjUSBComm.GetCommProtocolEssentials();
                    // The version is set before reading details; the first two returned strings go
                    // in the argument positions that SetActiveHead fills with firmware version and
                    // device name.
                    mobjUSBComm.CommProtocolVersion = tmpHead.GetCommProtocolVersion(commProtocolEssentials[0], commProtocolEssentials[1]);

                    tmpHead.USBDevice = tmpDev;

                    readdetails = mobjUSBComm.GetDeviceDetails();

                    tmpHead.SetDeviceInfo(readdetails);
                    mobjHeads.ReadAnglesData(tmpHead);

                    //each angle has to be retrieved from head, because
                    //this is the only way to get the points of the angle
                    if ((tmpHead.AnglesBin & Codes.AngleBinary.A1) == Codes.AngleBinary.A1)
                    {
                        // Each angle whose bit is set in AnglesBin is read separately; with A1 and
                        // A3 set, two GetAxAll calls are made and A2 is skipped.
                        readdetails = mobjUSBComm.GetAxAll(Codes.AngleBinary.A1, false);
                        tmpHead.SetAnglesInfo(readdetails, Codes.AngleBinary.A1);
                    }
                    if ((tmpHead.AnglesBin & Codes.AngleBinary.A2) == Codes.AngleBinary.A2)
                    {
                        readdetails = mobjUSBComm.GetAxAll(Codes.AngleBinary.A2, false);
                        tmpHead.SetAnglesInfo(readdetails, Codes.AngleBinary.A2);
                    }
                    if ((tmpHead.AnglesBin & Codes.AngleBinary.A3) == Codes.AngleBinary.A3)
                    {
                        readdetails = mobjUSBComm.GetAxAll(Codes.AngleBinary.A3, false);
                        tmpHead.SetAnglesInfo(readdetails, Codes.AngleBinary.A3);
                    }

                    //No changes on head
                    tmpHead.Attached = true;

                    // Keeps defaults in step: a known head missing from defaults is added,
                    // otherwise its default values are updated from it.
                    if (tmpDefHead == null)
                    {
                        mobjDefaultHeads.AddHead(tmpHead);
                    }
                    else
                    {
                        mobjDefaultHeads.UpdateDefaultHeadSettingValues(tmpHead);
                    }
                }
                else
                {
                    //Head is new, get head informations
                    if (tmpDefHead != null)
                    {
                        // A new head with a stored default entry reuses that object, so the same
                        // instance ends up in both collections and is not added to defaults again.
                        tmpHead = tmpDefHead;
                    }
                    else
                    {
                        tmpHead = new lorsaTecHead();
                    }

                    tmpHead.USBDevice = tmpDev;

                    // The version is read for each new head before the details and angle reads.
                    string[] commProtocolEssentials = mobjUSBComm.GetCommProtocolEssentials();
                    mobjUSBComm.CommProtocolVersion = tmpHead.GetCommProtocolVersion(commProtocolEssentials[0], commProtocolEssentials[1]);

                    readdetails = mobjUSBComm.GetDeviceDetails();

                    tmpHead.SetDeviceInfo(readdetails);

                    if (tmpDefHead == null)
                    {
                        // Only a head without defaults takes all its angles as measurement angles;
                        // a reused default keeps its stored value unless the version check below
                        // replaces it.
                        tmpHead.MeasAnglesBin = tmpHead.AnglesBin;
                    }
                        
                    // VERSIONID_1110 takes measurement angles from ActivAngles and VERSIONID_1130
                    // from AnglesBin; Convert.ToByte throws for values outside 0 to 255.
                    if (tmpHead.USBDevice.VersionID == Codes.VersionIDs.VERSIONID_1110)
                    {
                        tmpHead.MeasAnglesBin = Convert.ToByte(tmpHead.ActivAngles);
                    }
                    else if (tmpHead.USBDevice.VersionID == Codes.VersionIDs.VERSIONID_1130)
                    {
                        tmpHead.MeasAnglesBin = Convert.ToByte(tmpHead.AnglesBin);
                    }

                    mobjHeads.ReadAnglesData(tmpHead);

                    //each angle has to be retrieved from head, because
                    //this is the only way to get the points of the angle
                    if ((tmpHead.AnglesBin & Codes.AngleBinary.A1) == Codes.AngleBinary.A1)
                    {
                        readdetails = mobjUSBComm.GetAxAll(Codes.AngleBinary.A1, false);
                        tmpHead.SetAnglesInfo(readdetails, Codes.AngleBinary.A1);
                    }
                    if ((tmpHead.AnglesBin & Codes.AngleBinary.A2) == Codes.AngleBinary.A2)
                    {
                        readdetails = mobjUSBComm.GetAxAll(Codes.AngleBinary.A2, false);
                        tmpHead.SetAnglesInfo(readdetails, Codes.AngleBinary.A2);
                    }
                    if ((tmpHead.AnglesBin & Codes.AngleBinary.A3) == Codes.AngleBinary.A3)
                    {
                        readdetails = mobjUSBComm.GetAxAll(Codes.AngleBinary.A3, false);
                        tmpHead.SetAnglesInfo(readdetails, Codes.AngleBinary.A3);
                    }

                    tmpHead.Attached = true;
                    mobjHeads.AddHead(tmpHead);
                    if (tmpDefHead == null)
                    {
                        mobjDefaultHeads.AddHead(tmpHead);
                    }
                }

                if (tmpHead != null)
                {
                    // VERSIONID_1130 devices get auto send for their angles and the SuppressHelper
                    // checks; all other devices get unit conversion from the measure unit in the
                    // settings.
                    if (tmpHead.USBDevice.VersionID == Codes.VersionIDs.VERSIONID_1130)
                    {
                        mobjUSBComm.SetAutoSend(true, tmpHead.AnglesBin);
                        SuppressHelper.Instance.CheckActiveUnit(mobjUSBComm);
                        SuppressHelper.Instance.CheckScanMode(mobjUSBComm, tmpHead.FirmwareVers);
                        SuppressHelper.Instance.CheckUnitPercentToGu(mobjUSBComm);
                    }
                    else
                    {
                        UnitHelper.Instance.SetConvertion(mobjAppSet.MeasureUnit.Unit, tmpHead);
                    }
                }
            } // for (int i = 0; i < mobjDevices.Count; i++)

            mobjUSBComm.AllowPolling = allowpolling;
            return true;
        }

        /// <summary>
        /// Attached follows only from whether a USB device is assigned, and every head loses
        /// IsActiveHead, so an active head has to be chosen afterwards.
        /// </summary>
        public void SetHeadsState()
        {
            //Set all non valid heads offline
            lorsaTecHead tmpHead;
            foreach (object oKey in mobjHeads.Keys)
            {
                tmpHead = (lorsaTecHead)mobjHeads[oKey];

                tmpHead.IsActiveHead = false;
                if (tmpHead.USBDevice == null)
                {
                    tmpHead.Attached = false;
                }
                else
                {
                    tmpHead.Attached = true;
                }
            }
        }

        /// <summary>
        /// Holds the device list from the last CheckDevices scan; setting it does not trigger a
        /// rescan.
        /// </summary>
        public cZEDevices Devices
        {
            get
            {
                return this.mobjDevices;
            }
            set
            {
                this.mobjDevices = value;
            }
        }

        private void mobjUSBComm_HeadError(int HeadErrCode, int HeadErrDetail)
        {
        }

        /// <summary>
        /// Three cases: a non-current device detached, the current device detached, or any attach.
        /// The detached head must exist in the collection. A head that is not active is cleared at
        /// once; if it is active, or the current device left, the search below runs.
        /// </summary>
        private void mobjUSBComm_DeviceChanged(bool CurrentDeviceHasChanged, bool IsAttached, cZEDevice USBDevice)
        {
            bool blnDoSearchDevices = false;

            if (!CurrentDeviceHasChanged && !IsAttached)
            {
                string SerialNo = USBDevice.SerialNo;
                lorsaTecHead objHead = mobjHeads.GetHeadByID(SerialNo);

                //Not current device
                if (!objHead.IsActiveHead)
                {
                    objHead.Attached = false;
                    objHead.USBDevice = null;

                    //Update list of devices in device menu
                    if (HeadsCollectionChanged != null) HeadsCollectionChanged(false);
                }
                else
                {
                    blnDoSearchDevices = true;
                }
            }
            else if (CurrentDeviceHasChanged && !IsAttached)
            {
                // if the current device is pulled, we're not simply done. That would leave
                // GT hanging with a dead device. The same device may also have been re-attached
                // immediately upon detach, e.g. has been reset. We need to select a device to
                // use or to go to a no-device state and prompt for another device.
                blnDoSearchDevices = true;
            }
            else if (IsAttached)
            {
                //Update list of devices in device menu
                if (HeadsCollectionChanged != null) HeadsCollectionChanged(true);
            }

            if (blnDoSearchDevices)
            {
                if (mobjHeads.ActiveHead != null)
                {
                    // RS232 devices return early with no change.
                    if (mobjHeads.ActiveHead.USBDevice.CommMode == (int)ZEDeviceCommMode.eRS232)
                    {
                        // cannot handle device change on RS232
                        return;
                    }

                    // The active head is cleared only when its device compares equal to the
                    // reported one; then the first head with a device, or else the first head,
                    // becomes active and listeners get false.
                    if (mobjHeads.ActiveHead.USBDevice == USBDevice)
                    {
                        string SerialNo = mobjHeads.ActiveHead.SerialID;
                        mobjHeads.ActiveHead.Attached = false;
                        mobjHeads.ActiveHead.USBDevice = null;
                        mobjHeads.ActiveHead.IsActiveHead = false;

                        SelectFirstHeadInHeads();

                        //Update list of devices in device menu
                        if (HeadsCollectionChanged != null) HeadsCollectionChanged(false);
                    }
                }
            }
        }        
    }
}
