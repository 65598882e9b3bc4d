/*
 * Routes device I/O for one current device over three communication modes: plain USB HID (through
 * a CP2110 object, an asynchronous object for one version ID, or a synchronous object), RS232, and
 * USB CP210x. Discovery runs per mode. Each pass probes every found device by making it the
 * current device of both this object and the shared lorsaTecCommunication, reading its flash
 * serial number and then keeping, fixing or dropping it. mobjCurrentDevice is therefore
 * overwritten during a scan and ends on the last probed device. After discovery a caller sets
 * CurrentDevice to bind the matching I/O object, and WriteStringReadString and the unmanaged file
 * calls then dispatch on that device's CommMode. The last scan result is kept so that HID plug and
 * unplug messages can be matched and passed on through DeviceChanged.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using RenlaTia;
using System.Threading;
using System.Windows.Forms;

namespace DordaVik
{
    public class lorsaTecGenericIO
    {
        /// <summary>
        /// Reentry guard for the RS232 exchange: it is cleared while TransmitReceive runs, and a
        /// call arriving meanwhile returns without sending, leaving Command.ReadString unchanged.
        /// </summary>
        private bool mblnHasRS232Received = true;

        /// <summary>
        /// Static, so the CP2110 write-read-cancel sequence is serialized across every instance of
        /// this class, not only within one.
        /// </summary>
        private static object mLock = new Object();

        // class code
        private const string ClassCode = "007";

        //#########################################################################
        //
        // declare objects
        //
        //#########################################################################
        private RenlaTia.UsbHidIoSync mUsbHidIoSync;
        private Rs232Io mobjRS232IO;
        private cZEUSBCP210xIO mobjUSBCP210xIO;
        private cZECP2110IO mobjCP2110IO;
        private RenlaTia.UsbHidIoAsync mUsbHidIoAsync;
        private RenlaTia.LansaTor.USBHIDIO mobjUSBHidIO;

        private cZEDevice mobjCurrentDevice;
        /// <summary>
        /// Replaced on each GetFoundDevicesAllCommModes call; mobjUSBHidIO_DeviceChanged looks
        /// device paths up here, and while it is null no device can be matched.
        /// </summary>
        private cZEDevices mobjAllFoundDevices;
        private lorsaTecCommunication mobjCommunication;

        /// <summary>
        /// Each of the three scan methods resets this to false on entry, so after a full scan it
        /// reflects only the mode scanned last; e.g. an invalid USB HID serial is forgotten once
        /// the RS232 scan runs.
        /// </summary>
        private bool mblnDeviceWithInvalidSerialNumberDetected = false;
        private lorsaTecExceptionHandler mobjExceptionHandler;
        /// <summary>
        /// Only stored and exposed here; nothing in this class changes it.
        /// </summary>
        private int mintRS232ErrorCounter = 0;

        //#########################################################################
        //
        // define interface to send someone messages if the
        // class detected a change in the device (e. g. has removed)
        //
        //#########################################################################
        public delegate void DeviceChangedHandler(bool CurrentDeviceHasChanged, bool IsAttached, cZEDevice USBDevice);
        /// <summary>
        /// Raised only from mobjUSBHidIO_DeviceChanged.
        /// </summary>
        public event DeviceChangedHandler DeviceChanged;


        //#########################################################################
        //
        // Constructor
        //
        //#########################################################################
        public lorsaTecGenericIO(lorsaTecCommunication Communication)
        {
            // Communication must already carry DeviceSettings, since the RS232 and CP210x objects
            // take their baud rates and timeout from it here.
            mobjCommunication = Communication;
            mobjExceptionHandler = ZEUtility.GlobalExceptionHandler;
            mUsbHidIoSync = new RenlaTia.UsbHidIoSync();
            mobjRS232IO = new Rs232Io(mobjCommunication.DeviceSettings.RS232Device.BaudRate);
            mobjUSBHidIO = new RenlaTia.LansaTor.USBHIDIO();
            mobjUSBHidIO.DeviceChanged += mobjUSBHidIO_DeviceChanged;
            // mobjUSBHidIO is created and subscribed before this line because the CP210x object
            // receives it as a constructor argument.
            mobjUSBCP210xIO = new cZEUSBCP210xIO(
                mobjCommunication.DeviceSettings.USBCP210xDevice.BaudRate, 
                mobjCommunication.DeviceSettings.USBCP210xDevice.ReadWriteTimeout_ms,
                mobjUSBHidIO);
            mobjCP2110IO = new cZECP2110IO();
            mUsbHidIoAsync = new RenlaTia.UsbHidIoAsync();

            //set VID,PID,RevNO
            mobjUSBCP210xIO.VendorID = mobjCommunication.DeviceSettings.Configuration.VendorID;
            mobjUSBCP210xIO.ProductID = mobjCommunication.DeviceSettings.Configuration.ProductID;
            mobjUSBCP210xIO.VersionNo = mobjCommunication.DeviceSettings.Configuration.ProductVersionID;
        }


        //#########################################################################
        //
        // public fields / properties
        //
        //#########################################################################
        public RenlaTia.UsbHidIoSync USBHidIO
        {
            get { return mUsbHidIoSync; }
            set { mUsbHidIoSync  = value; }
        }

        public cZEUSBCP210xIO USBCP210xIO
        {
            get { return mobjUSBCP210xIO; }
            set { mobjUSBCP210xIO = value; }
        }

        public RenlaTia.UsbHidIoAsync UsbHidIoV2
        {
            get { return mUsbHidIoAsync; }
            set { mUsbHidIoAsync = value; }
        }

        public bool DeviceWithInvalidSerialNumberDetected
        {
            get
            {
                return mblnDeviceWithInvalidSerialNumberDetected;
            }
        }

        public cZEDevice CurrentDevice
        {
            get { return mobjCurrentDevice; }
            set
            {
                mobjCurrentDevice = value;

                // The value must not be null, since CommMode is read at once. Each branch binds
                // the device to exactly one I/O object and copies that mode's event poll interval
                // from the global app settings, not from mobjCommunication.DeviceSettings, which
                // the scans use.
                if (mobjCurrentDevice.CommMode == (int)ZEDeviceCommMode.eRS232)
                {
                    mobjRS232IO.SetCurrentDevice(mobjCurrentDevice);
                    mobjCurrentDevice.CommGetEventPollInterval = ZEUtility.GlobalAppSettings.Devices.RS232Device.GetEventPollInterval;
                }
                else if (mobjCurrentDevice.CommMode == (int)ZEDeviceCommMode.eUSBCP210x)
                {
                    mobjUSBCP210xIO.SetCurrentDevice(mobjCurrentDevice);
                    mobjCurrentDevice.CommGetEventPollInterval = ZEUtility.GlobalAppSettings.Devices.USBCP210xDevice.GetEventPollInterval;
                }
                else
                {
                    // DeviceVersion 2 is tested before the version ID, so a version-2 device with
                    // VERSIONID_1130 still goes to the CP2110 object; WriteStringReadString and
                    // GetFoundDevicesUsbHid use the same order, and keeping them in step makes
                    // writes reach the object the device was bound to.
                    if (mobjCurrentDevice.DeviceVersion == 2)
                    {
                        mobjCP2110IO.SetCurrentDevice(mobjCurrentDevice);
                    }
                    else if (mobjCurrentDevice.VersionID == Codes.VersionIDs.VERSIONID_1130)
                    {
                        mUsbHidIoAsync.SetCurrentDevice(mobjCurrentDevice);
                    }
                    else
                    {
                        mUsbHidIoSync.SetCurrentDevice(mobjCurrentDevice);
                    }
                    // All three HID paths share the USB device poll interval.
                    mobjCurrentDevice.CommGetEventPollInterval = ZEUtility.GlobalAppSettings.Devices.USBDevice.GetEventPollInterval;
                }
            }
        }

        public int RS232ErrorCounter
        {
            get
            {
                return mintRS232ErrorCounter;
            }
            set
            {
                mintRS232ErrorCounter = value;
            }

        }
        //#########################################################################
        //
        // USB functions
        //
        //#########################################################################
        internal void WriteStringReadString(cZEUSBCommand Command)
        {
            // Dispatch follows CommMode and, for USB, the same DeviceVersion then VersionID order
            // as the CurrentDevice setter; mobjCurrentDevice must be set first, and a mode
            // matching none of the three branches leaves Command untouched.
            if (mobjCurrentDevice.CommMode == (int)ZEDeviceCommMode.eUSB)          // call communcation function for normal USB
            {
                if (mobjCurrentDevice.DeviceVersion == 2)
                {// is Version 2 CP210x
                    try
                    {
                        System.Threading.Monitor.Enter(mLock);

                        // The write, the read into Command.ReadString and CancelIo run as one unit
                        // under mLock, so another thread's CP2110 exchange cannot fall between
                        // this write and its read.
                        mobjCP2110IO.WriteString(Command.WriteString);
                        mobjCP2110IO.ReadString(ref Command.ReadString);
                        mobjCP2110IO.CancelIo();
                    }
                    finally
                    {
                        System.Threading.Monitor.Exit(mLock);
                    }
                }
                else
                {
                    if (mobjCurrentDevice.VersionID == Codes.VersionIDs.VERSIONID_1130)
                    {
                        mUsbHidIoAsync.WriteString(Command.WriteString);
                        // The async object returns the reply rather than filling a ref argument,
                        // and takes the command's timeout.
                        Command.ReadString = mUsbHidIoAsync.ReadStringPc(Command.Timeout);
                    }
                    else
                    {
                        mUsbHidIoSync.WriteString(Command.WriteString);
                        // The sync object fills Command.ReadString by reference, bounded by
                        // Command.Timeout.
                        mUsbHidIoSync.ReadString(ref Command.ReadString, Command.Timeout);
                    }
                }
            }
            else if (mobjCurrentDevice.CommMode == (int)ZEDeviceCommMode.eRS232)       // call communcation function for RS232
            {
                if (mblnHasRS232Received)
                {
                    mblnHasRS232Received = false;
                    // If TransmitReceive throws, the flag is set again before the exception
                    // leaves this method.
                    try
                    {
                        Command.ReadString = mobjRS232IO.TransmitReceive(Command.WriteString);
                    }
                    finally
                    {
                        mblnHasRS232Received = true;
                    }
                }

            }
            else if (mobjCurrentDevice.CommMode == (int)ZEDeviceCommMode.eUSBCP210x)  // call communcation function for USB CP210x
            {
                // The device is passed with each call here, in addition to the earlier
                // SetCurrentDevice binding.
                mobjUSBCP210xIO.WriteString(Command.WriteString, mobjCurrentDevice);
                mobjUSBCP210xIO.ReadString(ref Command.ReadString, mobjCurrentDevice, Command.Timeout);
            }
        }

        internal int WriteUnmanagedFile(Byte[] writeBuffer,bool blnPadTo64Bytes)
        {
            // Only the CP210x mode writes; in USB and RS232 modes nothing is sent and 0 is
            // returned.
            int ret = 0;
            if (mobjCurrentDevice.CommMode == (int)ZEDeviceCommMode.eUSB)        // call communcation function for normal USB
            {
            }
            else if (mobjCurrentDevice.CommMode == (int)ZEDeviceCommMode.eRS232)   // call communcation function for RS232
            {
                // not realized
            }
            else if (mobjCurrentDevice.CommMode == (int)ZEDeviceCommMode.eUSBCP210x)    // call communcation function for USB CP210x
            {
                ret = mobjUSBCP210xIO.WriteByteArray(writeBuffer, mobjCurrentDevice, blnPadTo64Bytes);
            }
            return ret;
        }

        internal bool ReadUnmanagedFile(ref Byte[] readBuffer)
        {
            // Only CP210x reads, bounded by the device's CommTimeoutDefault; other modes return
            // false and leave readBuffer as passed.
            bool isValid = false;
            if (mobjCurrentDevice.CommMode == (int)ZEDeviceCommMode.eUSB)        // call communcation function for normal USB
            {
            }
            else if (mobjCurrentDevice.CommMode == (int)ZEDeviceCommMode.eRS232)   // call communcation function for RS232
            {
                // not realized
            }
            else if (mobjCurrentDevice.CommMode == (int)ZEDeviceCommMode.eUSBCP210x) // call communcation function for USB CP210x
            {
                isValid = mobjUSBCP210xIO.ReadBinary(ref readBuffer, mobjCurrentDevice, CurrentDevice.CommTimeoutDefault);
            }
            return isValid;
        }
        
        public cZEDevices GetFoundDevicesAllCommModes()
        {
            // A new collection replaces the previous result on every call, so mobjAllFoundDevices
            // never holds devices from two scans.
            mobjAllFoundDevices = new cZEDevices();
            cZEDevices foundDevicesUSB;
            cZEDevices foundDevicesRS232;
            cZEDevices foundDevicesUSBCP210x;
            System.Collections.IDictionaryEnumerator devices;
            System.Collections.DictionaryEntry device;
            int[] intDeviceDetectionMode = mobjCommunication.DeviceSettings.Configuration.DeviceDetectionMode;

            // Modes are gathered in a fixed order, USB HID then RS232 then CP210x, whatever order
            // DeviceDetectionMode lists them in; a mode listed twice is scanned twice.
            for (int i = 0; i < intDeviceDetectionMode.Length; i++)
            {
                if (intDeviceDetectionMode[i] == (int)ZEDeviceCommMode.eUSB)
                {
                    foundDevicesUSB = GetFoundDevicesUSBHID();
                    devices = foundDevicesUSB.GetEnumerator();
                    // The loop is bounded by Count and steps the enumerator by hand; each entry is
                    // fetched again through its key, the device path.
                    for (int j = 0; j < foundDevicesUSB.Count; j++)
                    {
                        devices.MoveNext();
                        device = (System.Collections.DictionaryEntry)devices.Current;
                        mobjAllFoundDevices.Add(foundDevicesUSB.get_ItemByUSBPath(device.Key.ToString()));
                    }
                }
            }

            for (int i = 0; i < intDeviceDetectionMode.Length; i++)
            {
                if (intDeviceDetectionMode[i] == (int)ZEDeviceCommMode.eRS232)
                {
                    foundDevicesRS232 = GetFoundDevicesRS232();
                    devices = foundDevicesRS232.GetEnumerator();
                    for (int j = 0; j < foundDevicesRS232.Count; j++)
                    {
                        devices.MoveNext();
                        device = (System.Collections.DictionaryEntry)devices.Current;
                        mobjAllFoundDevices.Add(foundDevicesRS232.get_ItemByUSBPath(device.Key.ToString()));
                    }
                }
            }

            // now only when CP210xManufacturer is installed!!!!!!!!
            SharpIoHelper ioHelper = new SharpIoHelper();

            // CP210x devices are searched only when SharpIoHelper reports the latest driver;
            // otherwise that mode is skipped even when configured, with no message.
            var hasLatestDiver = ioHelper.ExistsLatestDriver;
            if (hasLatestDiver)
            // end now only when CP210xManufacturer is installed!!!!!!!!
            {
                for (int i = 0; i < intDeviceDetectionMode.Length; i++)
                {
                    if (intDeviceDetectionMode[i] == (int)ZEDeviceCommMode.eUSBCP210x)
                    {
                        foundDevicesUSBCP210x = GetFoundDevicesCP210x();
                        devices = foundDevicesUSBCP210x.GetEnumerator();
                        for (int j = 0; j < foundDevicesUSBCP210x.Count; j++)
                        {
                            devices.MoveNext();
                            device = (System.Collections.DictionaryEntry)devices.Current;
                            mobjAllFoundDevices.Add(foundDevicesUSBCP210x.get_ItemByUSBPath(device.Key.ToString()));
                        }
                    }
                }
            }

            return mobjAllFoundDevices;

        }

        //#########################################################################
        //
        // for Communication Mode RS232
        //
        //#########################################################################
        private cZEDevices GetFoundDevicesRS232()
        {
            // objFoundDevicesCopy is enumerated while devices that fail the serial check are
            // removed from objFoundDevices, so removals never touch the collection being walked.
            cZEDevices objFoundDevices = new cZEDevices();
            cZEDevices objFoundDevicesCopy = new cZEDevices();

                // If the current device sits on the port the RS232 object has open, that port is
                // closed before scanning.
                if ((mobjCurrentDevice!=null) && 
                    (mobjCurrentDevice.USBPath == mobjRS232IO.ComPort.ToString()))
                {
                    mobjRS232IO.RS232_ClosePort();
                }
                // With IsComPort set only the configured port is probed; otherwise GetFoundDevices
                // searches without a port given.
                if (mobjCommunication.DeviceSettings.RS232Device.IsComPort)
                {
                    mobjRS232IO.GetFoundDevices(ref objFoundDevicesCopy, mobjCommunication.DeviceSettings.RS232Device.ComPort);

                }
                else
                {
                    mobjRS232IO.GetFoundDevices(ref objFoundDevicesCopy);
                }

                System.Collections.IDictionaryEnumerator enumerator = objFoundDevicesCopy.GetEnumerator();

                mblnDeviceWithInvalidSerialNumberDetected = false;
                
                for (int i = 0; i < objFoundDevicesCopy.Count; i++)
                {
                    enumerator.MoveNext();
                    DictionaryEntry pair = (DictionaryEntry)enumerator.Current;


                    // This object, the communication object and the RS232 object are all moved to
                    // this candidate before GetFlash is called; after the loop they point at the
                    // last candidate, even one that was removed.
                    mobjCurrentDevice = objFoundDevicesCopy.get_ItemByUSBPath(pair.Key.ToString());

                    mobjCurrentDevice.CommTimeoutEvent = mobjCommunication.DeviceSettings.RS232Device.TimeOutEvent;
                    mobjCurrentDevice.CommTimeoutDefault = mobjCommunication.DeviceSettings.RS232Device.TimeOutDefault;
                    mobjCurrentDevice.CommTimeoutLong = mobjCommunication.DeviceSettings.RS232Device.TimeOutLong;

                    mobjCommunication.CurrentDevice = mobjCurrentDevice;
                    mobjCurrentDevice.CommGetEventPollInterval = mobjCommunication.DeviceSettings.RS232Device.GetEventPollInterval;
                    mobjRS232IO.SetCurrentDevice(mobjCurrentDevice);

                    // The old serial is kept to restore on an invalid reply; the device is added
                    // before the check and taken out again by its USBPath if it fails.
                    string tmpSerial = mobjCurrentDevice.SerialNo;
                    objFoundDevices.Add(mobjCurrentDevice);

                    // read Serial Number
                    mobjCurrentDevice.SerialNo = "44414853";
                    try
                    {
                        // ErrorTolerant is switched on only around the flash read.
                        mobjRS232IO.ErrorTolerant = true;
                        // Index 3 of the GetFlash(500) result holds the serial string.
                        string strTempSerial = mobjCommunication.GetFlash(500)[3].ToString();
                        mobjRS232IO.ErrorTolerant = false;
                        // "NoDevice" removes the candidate and closes its port; a reply with a
                        // leading space is valid and trimmed, e.g. " 0123" becomes "0123"; an
                        // empty reply keeps the device with the fixed value written above; any
                        // other reply is invalid.
                        if (strTempSerial == "NoDevice")
                        {
                            objFoundDevices.Remove(mobjCurrentDevice.USBPath);
                            if (mobjCurrentDevice.USBPath == mobjRS232IO.ComPort.ToString())
                            {
                                mobjRS232IO.RS232_ClosePort();
                            }
                        }
                        else if (strTempSerial != "")
                        {
                            char[] chSpace = new char[1];
                            chSpace = strTempSerial.ToCharArray(0, 1);

                            if ((chSpace[0] == ' '))
                            {
                                // should get fired here
                                mobjCurrentDevice.SerialNo = strTempSerial.Trim();
                            }
                            else
                            {
                                // An invalid serial shows a blocking message, restores the old
                                // serial and sets the flag. Only a service-role user may then type
                                // a new serial, written through SetFirstSerialNo while the device
                                // stays listed; an empty or cancelled entry, any other role, or
                                // missing app settings remove the device.
                                System.Windows.Forms.MessageBox.Show("Fatal error: Invalid Device detected. Serial Number is invalid: " + strTempSerial);
                                mobjCurrentDevice.SerialNo = tmpSerial;
                                mblnDeviceWithInvalidSerialNumberDetected = true;
                                if (ZEUtility.GlobalAppSettings != null)
                                {
                                    if (ZEUtility.GlobalAppSettings.User.Role == (int)ZEUserRagn.cService)
                                    {
                                        try
                                        {
                                            // Errors from the dialog or from SetFirstSerialNo are
                                            // swallowed, and the device then stays listed.
                                            string strSerialNumber = Microsoft.VisualBasic.Interaction.InputBox("Enter the new Serial Number, including a space character at the beginning", "Serial Number", " xx03984xx", 20, 50);
                                            if (strSerialNumber != "") mobjCommunication.SetFirstSerialNo(strSerialNumber);
                                            else objFoundDevices.Remove(mobjCurrentDevice.USBPath);
                                        }
                                        catch { }
                                    }
                                    else
                                    {
                                        objFoundDevices.Remove(mobjCurrentDevice.USBPath);
                                    }
                                }
                                else
                                {
                                    objFoundDevices.Remove(mobjCurrentDevice.USBPath);
                                }
                            }
                        }
                    }
                    catch (System.Exception exc)
                    {
                        // Any other failure in the probe is reported through the handler, with a
                        // separate code set for critical exceptions; the candidate is not removed
                        // here.
                        if (!mobjExceptionHandler.IsCriticalException(exc))
                            mobjExceptionHandler.ReportTheException(exc, ClassCode, "100030", "100030", "000000", "100010", lorsaTecExceptionHandler.ReportMode.WriteLogAndShowMessage, true);
                        else
                            mobjExceptionHandler.ReportTheException(exc, ClassCode, "101010", "101010", "101010", "101010", lorsaTecExceptionHandler.ReportMode.WriteLogAndShowMessage, true);
                    }
                }
            return objFoundDevices;
        }

        //#########################################################################
        //
        // for Communication Mode CP210x
        //
        //#########################################################################
        private cZEDevices GetFoundDevicesCP210x()
        {
            // Unlike the RS232 scan, removals happen on the very collection GetFoundDevices
            // returned.
            cZEDevices objFoundDevices = mobjUSBCP210xIO.GetFoundDevices();

            System.Collections.IDictionaryEnumerator enumerator = objFoundDevices.GetEnumerator();

            mblnDeviceWithInvalidSerialNumberDetected = false;

            // Keys are copied first so that Remove inside the loop does not change the collection
            // being enumerated.
            List<string> devicePaths = new List<string>();
            while (enumerator.MoveNext()) devicePaths.Add(((DictionaryEntry)enumerator.Current).Key.ToString());

            for (int i = 0; i < devicePaths.Count; i++)
            {
                mobjCurrentDevice = objFoundDevices.get_ItemByUSBPath(devicePaths[i]);

                mobjCurrentDevice.CommTimeoutEvent = mobjCommunication.DeviceSettings.USBCP210xDevice.TimeOutEvent;
                mobjCurrentDevice.CommTimeoutDefault = mobjCommunication.DeviceSettings.USBCP210xDevice.TimeOutDefault;
                mobjCurrentDevice.CommTimeoutLong = mobjCommunication.DeviceSettings.USBCP210xDevice.TimeOutLong;
                mobjCommunication.CurrentDevice = mobjCurrentDevice;
                mobjCurrentDevice.CommGetEventPollInterval = mobjCommunication.DeviceSettings.USBCP210xDevice.GetEventPollInterval;
                mobjUSBCP210xIO.SetCurrentDevice(mobjCurrentDevice);

                string tmpSerial = mobjCurrentDevice.SerialNo;

                // read Serial Number
                mobjCurrentDevice.SerialNo = "44414853";
                try
                {
                    // Event polling is stopped and 100 ms allowed to pass before the flash read;
                    // this method does not restart polling.
                    mobjCommunication.USBPollingStop(); // Stop the Event Polling to ...
                    System.Threading.Thread.Sleep(100); // Delay some milliseconds

                    // The long timeout serves as default only for the flash reads and is put back
                    // afterwards.
                    mobjCurrentDevice.CommTimeoutDefault = mobjCommunication.DeviceSettings.USBCP210xDevice.TimeOutLong;
                    string strSerialNo = mobjCommunication.GetFlash(500)[3].ToString();    // GetFlash()[SERIAL_INDEX]

                    // One retry when the first reply is "Timeout" or "200"; if the second reply is
                    // the same, that text has no leading space, so it is handled as an invalid
                    // serial below.
                    if (strSerialNo == "Timeout" || strSerialNo == "200")
                    {
                        strSerialNo = mobjCommunication.GetFlash(500)[3].ToString();    // GetFlash()[SERIAL_INDEX]
                    }
                    mobjCurrentDevice.CommTimeoutDefault = mobjCommunication.DeviceSettings.USBCP210xDevice.TimeOutDefault;


                    // Same rules as the RS232 check: a leading space means valid, and an empty
                    // reply keeps the device with the fixed serial; there is no "NoDevice" case
                    // here.
                    if (strSerialNo != "")
                    {
                        char[] chSpace = new char[1];
                        chSpace = strSerialNo.ToCharArray(0, 1);

                        if ((chSpace[0] == ' '))
                        {
                            // should get fired here
                            mobjCurrentDevice.SerialNo = strSerialNo.Trim();
                        }
                        else
                        {
                            // Same invalid-serial handling as the RS232 scan, with a different
                            // sample serial in the dialog.
                            System.Windows.Forms.MessageBox.Show("Fatal error: Invalid Device detected. Serial Number is invalid: " + strSerialNo);
                            mobjCurrentDevice.SerialNo = tmpSerial;
                            mblnDeviceWithInvalidSerialNumberDetected = true;
                            if (ZEUtility.GlobalAppSettings != null)
                            {
                                if (ZEUtility.GlobalAppSettings.User.Role == (int)ZEUserRagn.cService)
                                {
                                    try
                                    {
                                        string strSerialNumber = Microsoft.VisualBasic.Interaction.InputBox("Enter the new Serial Number, including a space character at the beginning", "Serial Number", " xx1110xxx", 20, 50);
                                        if (strSerialNumber != "") mobjCommunication.SetFirstSerialNo(strSerialNumber);
                                        else objFoundDevices.Remove(mobjCurrentDevice.USBPath);
                                    }
                                    catch { }
                                }
                                else
                                {
                                    objFoundDevices.Remove(mobjCurrentDevice.USBPath);
                                }
                            }
                            else
                            {
                                objFoundDevices.Remove(mobjCurrentDevice.USBPath);
                            }
                        }
                    }
                }
                catch (System.Exception exc)
                {
                    if (!mobjExceptionHandler.IsCriticalException(exc))
                        mobjExceptionHandler.ReportTheException(exc, ClassCode, "100030", "100030", "000000", "100010", lorsaTecExceptionHandler.ReportMode.WriteLogAndShowMessage, true);
                    else
                        mobjExceptionHandler.ReportTheException(exc, ClassCode, "101010", "101010", "101010", "101010", lorsaTecExceptionHandler.ReportMode.WriteLogAndShowMessage, true);
                }
            }

            return objFoundDevices;
        }

        //#########################################################################
        //
        // for Communication Mode USBHID
        //
        //#########################################################################
        private cZEDevices GetFoundDevicesUSBHID()
        {
            // Three lists are read from the native HID, CP2110 and asynchronous HID objects; the
            // first two are merged by device path, and the asynchronous list is probed as a
            // separate collection.
            cZEDevices hidUsbNativeDevices = mUsbHidIoSync.GetFoundDevices(); // hid usb(native)

            cZEDevices cp2110Devices = mobjCP2110IO.GetFoundDevices(); // cp2110 usb(native)
            cZEDevices hidUsbAsyncDevices = mUsbHidIoAsync.GetFoundDevices();

            mblnDeviceWithInvalidSerialNumberDetected = false;

            // The CP2110 list is passed first, so when both lists hold the same path the CP2110
            // entry is the one kept.
            cZEDevices wholeHidDevices = GetMergedHidDevices(hidUsbNativeDevices, cp2110Devices);

            cZEDevices objFoundDevicesCopy = new cZEDevices();

            GetFoundDevicesUsbHid(ref objFoundDevicesCopy, new cZEDevices[] { wholeHidDevices, hidUsbAsyncDevices });

            cZEDevices objFoundDevices = objFoundDevicesCopy;

            return objFoundDevices;
        }

        /// <summary>
        /// Adds native HID devices into the CP2110 collection itself, which is returned rather than
        /// a new one, skipping paths already present. Example: CP2110 {A}, native {A, B} gives {A
        /// from CP2110, B}. If both are empty or null the result is null, which
        /// GetFoundDevicesUsbHid skips.
        /// </summary>
        private cZEDevices GetMergedHidDevices(cZEDevices hidNatives, cZEDevices cp2110s)
        {
            var merged = cp2110s ?? new cZEDevices();

            var hidCount = hidNatives != null ? hidNatives.Count : 0;
            for (var i = 0; i < hidCount; i++)
            {
                var item = hidNatives.get_ItemByCount(i);

                // check weather by usb path
                var cp2110 = merged.get_ItemByUSBPath(item.USBPath);
                if (cp2110 == null)
                {
                    merged.Add(item);
                }
            }

            return merged.Count > 0 ? merged : null;
        }

        /// <summary>
        /// Null or empty collections are skipped. Each device gets the USB timeouts and becomes the
        /// current device of both this object and mobjCommunication before its serial is read, and
        /// only devices that pass end up in objFoundDevices.
        /// </summary>
        private void GetFoundDevicesUsbHid(ref cZEDevices objFoundDevices, cZEDevices[] cZEDevicesItems)
        {
            for (int c = 0; c < cZEDevicesItems.Length; c++)
            {
                var devices = cZEDevicesItems[c];

                if (devices != null && devices.Count > 0)
                {

                    for (int i = 0; i < devices.Count; i++)
                    {
                        cZEDevice objResetDevice = null;

                        mobjCurrentDevice = devices.get_ItemByCount(i);

                        // set DeviceVMode
                        mobjCurrentDevice.CommTimeoutEvent = mobjCommunication.DeviceSettings.USBDevice.TimeOutEvent;
                        mobjCurrentDevice.CommTimeoutDefault = mobjCommunication.DeviceSettings.USBDevice.TimeOutDefault;
                        mobjCurrentDevice.CommTimeoutLong = mobjCommunication.DeviceSettings.USBDevice.TimeOutLong;

                        mobjCommunication.CurrentDevice = mobjCurrentDevice;
                        mobjCurrentDevice.CommGetEventPollInterval = mobjCommunication.DeviceSettings.USBDevice.GetEventPollInterval;
                        // set DeviceVMode


                        string tmpSerial = mobjCurrentDevice.SerialNo;

                        // read Serial Number
                        mobjCurrentDevice.SerialNo = "44414853";

                        // The device is bound to the I/O object for its kind, probed, and that
                        // object's Shutdown is called right after; a later CurrentDevice set binds
                        // it again.
                        if (mobjCurrentDevice.DeviceVersion == 2)
                        {
                            mobjCP2110IO.SetCurrentDevice(mobjCurrentDevice);
                            objResetDevice = GetSerialNumberHid(tmpSerial);
                            mobjCP2110IO.Shutdown();
                        }
                        else if (mobjCurrentDevice.VersionID == Codes.VersionIDs.VERSIONID_1130)
                        {
                            mUsbHidIoAsync.SetCurrentDevice(mobjCurrentDevice);
                            objResetDevice = GetSerialNumberHid(tmpSerial);
                            mUsbHidIoAsync.Shutdown();
                        }
                        else
                        {
                            mUsbHidIoSync.SetCurrentDevice(mobjCurrentDevice);
                            objResetDevice = GetSerialNumberHid(tmpSerial);
                            mUsbHidIoSync.Shutdown();
                        }


                        // Only devices returned by GetSerialNumberHid are kept; unlike the RS232
                        // and CP210x scans, an empty serial reply drops the device here.
                        if (objResetDevice != null)
                        {

                            objFoundDevices.Add(objResetDevice);
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Returns mobjCurrentDevice when its flash serial starts with a space (trimmed, e.g. " 5"
        /// gives "5"), or when a service-role user enters a new serial after an invalid one. It
        /// returns null for an empty reply, a refused or failed entry, or any exception, which is
        /// reported; strTempSerial is the serial restored on an invalid reply.
        /// </summary>
        private cZEDevice GetSerialNumberHid(string strTempSerial)
        {
            cZEDevice objResetDevice = null;
            try
            {
                string[] strDataIn = mobjCommunication.GetFlash(500);

                string strTemp = strDataIn[3];

                if (strTemp != "")
                {
                    char[] chSpace = new char[1];
                    chSpace = strTemp.ToCharArray(0, 1);

                    if ((chSpace[0] == ' '))
                    {
                        // should get fired here
                        mobjCurrentDevice.SerialNo = strTemp.Trim();
                        objResetDevice = mobjCurrentDevice;
                    }
                    else
                    {
                        System.Windows.Forms.MessageBox.Show("Fatal error: Invalid Device detected. Serial Number is invalid: " + strTemp);
                        mobjCurrentDevice.SerialNo = strTempSerial;
                        mblnDeviceWithInvalidSerialNumberDetected = true;
                        if (ZEUtility.GlobalAppSettings != null &&
                            ZEUtility.GlobalAppSettings.User.Role == (int)ZEUserRagn.cService)
                        {
                            try
                            {
                                string strSerialNumber = Microsoft.VisualBasic.Interaction.InputBox("Enter the new Serial Number, including a space character at the beginning", "Serial Number", " xx1120xxx", 20, 50);
                                if (strSerialNumber != "")
                                {
                                    mobjCommunication.SetFirstSerialNo(strSerialNumber);
                                    objResetDevice = mobjCurrentDevice;
                                }
                            }
                            catch { }
                        }
                    }
                }
            }
            catch (System.Exception exc)
            {
                if (!mobjExceptionHandler.IsCriticalException(exc))
                    mobjExceptionHandler.ReportTheException(exc, ClassCode, "100030", "100030", "000000", "100010", lorsaTecExceptionHandler.ReportMode.WriteLogAndShowMessage, true);
                else
                    mobjExceptionHandler.ReportTheException(exc, ClassCode, "101010", "101010", "101010", "101010", lorsaTecExceptionHandler.ReportMode.WriteLogAndShowMessage, true);
            }

            return objResetDevice;
        }

        /// <summary>
        /// Returns the RS232 object's rate even when the current device uses another mode.
        /// </summary>
        public int GetBaudRate()
        {
            return mobjRS232IO.BaudRate;
        }


        /// <summary>
        /// Hands a plug or unplug of a found device on to the listeners; CurrentDeviceHasChanged
        /// is set when it is the current device.
        /// </summary>
        private void mobjUSBHidIO_DeviceChanged(Message m)
        {
            // Attach or removal and the device path come from the window message; the path is
            // matched only against the last full scan.
            bool blnIsAttached = mobjUSBHidIO.CheckDeviceAttachedOrRemoved(m);
            string strDevicePath = mobjUSBHidIO.GetDeviceNameString(m);
            cZEDevice objDevice = null;
            if (mobjAllFoundDevices != null && strDevicePath != null)
            {
                objDevice = mobjAllFoundDevices.get_ItemByUSBPath(strDevicePath);
            }

            // A removal is passed on only for a device from that scan, while an attach is passed
            // on even for an unknown path, then with a null device.
            if (DeviceChanged != null && (objDevice != null || blnIsAttached))
            {
                DeviceChanged(objDevice != null && objDevice == mobjCurrentDevice, blnIsAttached, objDevice);
            }
        }

    }

}
