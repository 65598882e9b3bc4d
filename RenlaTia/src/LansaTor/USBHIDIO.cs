using System;
using System.Collections;
using System.Globalization;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Text;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using System.Windows.Forms;

namespace RenlaTia.LansaTor
{
    /// <summary>
    /// This class provides access to the USB-HID interface.
    /// </summary>
    public class USBHIDIO
    {

        private frmWM frmWM
        {
            get 
            {
                return _frmWM;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                // A new delegate built from the same method and target compares equal, so it
                // removes the subscription added for the previous form.
                frmWM.WMDeviceChangeEventHandler WMDeviceChangeEventHandler = new frmWM.WMDeviceChangeEventHandler(this.frmWM_WMDeviceChange);

                if (_frmWM != null)
                {
                    _frmWM.WMDeviceChange -= WMDeviceChangeEventHandler;
                }

                _frmWM = value;

                if (_frmWM != null)
                {
                    _frmWM.WMDeviceChange += WMDeviceChangeEventHandler;
                }
            }
        }

        private System.Timers.Timer mtmrUSBPollTimer
        {
            get 
            {
                return _mtmrUSBPollTimer;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _mtmrUSBPollTimer = value;
            }
        }


        public delegate void DataReceivedEventHandler(string ReadString);

        public delegate void DeviceChangedEventHandler(Message m);

        public event DeviceChangedEventHandler DeviceChanged
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                DeviceChangedEvent = (DeviceChangedEventHandler)Delegate.Combine(DeviceChangedEvent, value);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                DeviceChangedEvent = (DeviceChangedEventHandler)Delegate.Remove(DeviceChangedEvent, value);
            }
        }

        public event DataReceivedEventHandler DataReceived
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                DataReceivedEvent = (DataReceivedEventHandler)Delegate.Combine(DataReceivedEvent, value);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                DataReceivedEvent = (DataReceivedEventHandler)Delegate.Remove(DataReceivedEvent, value);
            }
        }



        public cZEDevices GetFoundDevices()
        {
            cZEDevices copyOfobjFoundDevices = default(cZEDevices);
            // Each call enumerates again and first closes the handles of devices found earlier.
            // Objects returned by a previous call should not be used for I/O afterwards.
            copyOfobjFoundDevices = FindAndFillAllDevices();
            return copyOfobjFoundDevices;
        }




        public object WriteString(string OutputString)
        {
            byte[] OutputReportData = null;
            char[] OutputCharArray = null;
            checked
            {
                OutputCharArray = OutputString.ToCharArray();
                // The extra byte stays zero and is dropped again by WriteReport. Convert.ToByte
                // throws OverflowException for characters above 255, so only single-byte
                // characters can be sent.
                OutputReportData = new byte[(OutputCharArray.Length + 1)];

                int loopTo = OutputCharArray.Length - 1;
                for (int i = 0; i <= loopTo; i++)
                    OutputReportData[i] = System.Convert.ToByte(OutputCharArray[i]);

                WriteReport(OutputReportData);
            }

            return default;
        }


        public bool ReadString(ref string StringThatWasRead)
        {
            // Waits at most 4000 ms for a report.
            return ReadString(ref StringThatWasRead, 4000);
        }


        public bool ReadString(ref string StringThatWasRead, int ReadFileTimeOut)
        {
            byte[] DataFromReport = null;
            int ReportStringPosition = 0;
            StringBuilder ReadStringBuilder = new StringBuilder();

            ReadReport(ref DataFromReport, ReadFileTimeOut);
            checked
            {
                if (DataFromReport.Length >= 2)
                {
                    int loopTo = DataFromReport.Length - 1;
                    // Index 0 holds the report ID and is skipped. Zero bytes are dropped wherever
                    // they occur, not only at the end.
                    for (int stringlength = 1; stringlength <= loopTo; stringlength++)

                    {

                        if (DataFromReport[stringlength] != 0)
                            ReadStringBuilder.Append(System.Convert.ToChar(DataFromReport[stringlength]).ToString());

                    }
                }
            }

            StringThatWasRead = ReadStringBuilder.ToString();

            // Returns true only when at least one non-zero data byte was received. On a timeout or
            // wait error, ReadReport puts its marker in byte 0, which is skipped, and zeroes bytes
            // 1 and 2.
            if (string.Compare(StringThatWasRead, "", false) != 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }


        public bool SetCurrentDevice(cZEDevice Device)
        {
            int IndexOfGivenDeviceInList = 0;
            DictionaryEntry entry;
            bool CurrentDeviceIsSet = default(bool);
            // mobjFoundDevices must already be filled by GetFoundDevices, because the enumerator
            // is taken before Device is checked.
            System.Collections.IDictionaryEnumerator itr = mobjFoundDevices.GetEnumerator();

            if (Device != null)
            {
                if (string.Compare(Device.USBPath, "", false) != 0)
                {
                    checked
                    {
                        IndexOfGivenDeviceInList = -1;
                        for (int devicecount = 0; devicecount <= mobjFoundDevices.Count - 1; devicecount++)
                        {
                            itr.MoveNext(); // get first object 
                            entry = (DictionaryEntry)itr.Current; // cast it to a dictionary entru
                            // Clears the current flag on every found device, even when the
                            // registration below fails.
                            mobjFoundDevices[Conversions.ToString(entry.Key)].IsCurrentDevice = false;
                        }

                        if (mobjCurrentDevice != null)
                        {
                            // The previous device's notification is dropped before the new one is
                            // registered. This method therefore keeps at most one registration
                            // active.
                            ApiDeclarations.UnregisterDeviceNotification(mobjCurrentDevice.DeviceNotificationHandle);
                        }

                        mobjCurrentDevice = Device;
                        // Device need not be an element of mobjFoundDevices. It becomes
                        // mobjCurrentDevice even when registration fails, but both flags then read
                        // false.
                        CurrentDeviceIsSet = RegisterHidNotification(mobjCurrentDevice.USBPath);
                        mblnCurrentDeviceIsSet = CurrentDeviceIsSet;
                        mobjCurrentDevice.IsCurrentDevice = CurrentDeviceIsSet;

                        return CurrentDeviceIsSet;
                    }
                }
                else
                {
                    mblnCurrentDeviceIsSet = false;
                    return false;
                }
            }
            else
            {
                mblnCurrentDeviceIsSet = false;
                return false;
            };
        }





        // 
        // Purpose: Identify all devices that have a matching Vendor ID, Product ID and Version Number 
        //          (Or a product ID / version id match for the CP210x derived COAG-O-METER device)
        // Returns: Device list as cZEDevices object
        private cZEDevices FindAndFillAllDevices()
        {
            checked
            {
                cZEDevices localFoundUSBDevices = new cZEDevices();

                // free objects in devices list here... 
                // free all device objects first and all invalidate object in DeviceList, which whole list of type "cZEDevices" is refering to...
                // only then physically free the list
                // 
                if ((mobjFoundDevices != null) && mobjFoundDevices.Count > 0)
                {
                    int loopTo = mobjFoundDevices.Count - 1;
                    // Closes the handles and unregisters the notifications of the old device
                    // objects before the list is replaced.
                    for (int i = 0; i <= loopTo; i++)
                        Shutdown(mobjFoundDevices.get_ItemByCount(i));
                }

                FindTheHidDevices(ref localFoundUSBDevices);

                mobjFoundDevices = localFoundUSBDevices;

                return localFoundUSBDevices;
            }
        }




        private bool FindTheHidDevices(ref cZEDevices FoundUSBDevices)
        {
            HidGuid = Guid.Empty;

            LastDevice = false;
            Security.lpSecurityDescriptor = 0;
            // -1 is the Visual Basic true value, so handles opened with this structure are
            // inheritable.
            Security.bInheritHandle = -1;
            Security.nLength = (int)Strings.Len(Security);
            Result = ApiDeclarations.HidD_GetHidGuid(ref HidGuid);
            string FunctionName = "GetHidGuid";
            DisplayResultOfAPICall(ref FunctionName);
            string Nuller = HidGuid.ToString();
            FunctionName = null;
            // DIGCF_PRESENT limits the set to attached devices. DIGCF_INTERFACEDEVICE enumerates
            // interfaces of the HID class GUID obtained above.
            DeviceInfoSet = ApiDeclarations.SetupDiGetClassDevs(ref HidGuid, ref FunctionName, 0, (int)ApiDeclarations.DIGCF_PRESENT | ApiDeclarations.DIGCF_INTERFACEDEVICE);
            FunctionName = "SetupDiClassDevs";

            DisplayResultOfAPICall(ref FunctionName);
            checked
            {
                int MemberIndex = 0;
                bool blnFound = default(bool);
                do
                {
                    // cbSize must be set before every SetupDiEnumDeviceInterfaces call.
                    MyDeviceInterfaceData.cbSize = Marshal.SizeOf(MyDeviceInterfaceData);
                    Result = ApiDeclarations.SetupDiEnumDeviceInterfaces(DeviceInfoSet, 0, ref HidGuid, MemberIndex, ref MyDeviceInterfaceData);
                    FunctionName = "SetupDiEnumDeviceInterfaces";
                    DisplayResultOfAPICall(ref FunctionName);
                    // Zero means there is no interface at this index. The loop ends after this
                    // pass, with MemberIndex counting up from 0.
                    if (Result == 0)
                    {
                        LastDevice = true;
                        //cause while loop to stop
                    }
                    if (Result != 0)
                    {
                        //  A device has been found.
                        // 
                        // Now get the device path. 
                        // Call SetupDiGetDeviceInterfaceDetail twice.
                        // First call returns the buffer length in bytes.
                        // Second call returns the structure contents.

                        ApiDeclarations.SetupDiGetDeviceInterfaceDetail(DeviceInfoSet, ref MyDeviceInterfaceData, IntPtr.Zero, 0, ref m_lBufferSize, IntPtr.Zero);
                        // The above call is expected to fail but will return the number of
                        // bytes to allocate. Otherwise it's an error or an unreliable response

                        FunctionName = "SetupDiGetDeviceInterfaceDetail";
                        DisplayResultOfAPICall(ref FunctionName);

                        // Second call: reserve memory according to above byte-count....
                        // 
                        MyDeviceInterfaceDetailData.cbSize = Marshal.SizeOf(MyDeviceInterfaceDetailData);

                        System.IntPtr MyBufferPtr = Marshal.AllocHGlobal(m_lBufferSize);
                        // SetupDiGetDeviceInterfaceDetail checks cbSize against the fixed part of
                        // the detail structure, which is a 4-byte size field plus one character,
                        // not against the whole buffer. With 2-byte characters this writes 6.
                        Marshal.WriteInt32(MyBufferPtr, 4 + Marshal.SystemDefaultCharSize);

                        ApiDeclarations.SetupDiGetDeviceInterfaceDetail(DeviceInfoSet, ref MyDeviceInterfaceData, MyBufferPtr, m_lBufferSize, ref m_lBufferSize, IntPtr.Zero);

                        FunctionName = " Result of second call: ";
                        DisplayResultOfAPICall(ref FunctionName);

                        // Get the PATH of the device, it starts after the size field (the 4 above)
                        IntPtr DevicePointer = new IntPtr(MyBufferPtr.ToInt32() + 4);

                        // Get the String containing the device path 
                        string USBPath = Marshal.PtrToStringAuto(DevicePointer);
                        // Got USB-path, free memory 
                        Marshal.FreeHGlobal(MyBufferPtr);


                        int HIDHandle = OpenReadWriteHandle(USBPath);

                        FunctionName = "CreateFile";
                        DisplayResultOfAPICall(ref FunctionName);


                        DeviceAttributes.VendorID = 0;
                        DeviceAttributes.ProductID = 0;
                        DeviceAttributes.VersionNumber = 0;
                        DeviceAttributes.Size = Marshal.SizeOf(DeviceAttributes);
                        Result = ApiDeclarations.HidD_GetAttributes(HIDHandle, ref DeviceAttributes);
                        FunctionName = "HidD_GetAttributes";
                        DisplayResultOfAPICall(ref FunctionName);

                        bool intThisOneIsTheOne;
                        bool intThisOneProductIDChecks;
                        bool intThisOneHasMatchingVersionID;

                        intThisOneIsTheOne = false;
                        intThisOneProductIDChecks = false;
                        intThisOneHasMatchingVersionID = false;


                        // Check it with the Vendor ID
                        if (mintVendorID != null)
                        {
                            int loopTo = mintVendorID.Length;
                            for (int i = 1; i <= loopTo; i++)
                            {
                                if ((DeviceAttributes.VendorID == mintVendorID[i - 1]))
                                {
                                    intThisOneIsTheOne = true;
                                }
                            }
                        }

                        // Check it with the Product ID
                        if (mintProductID != null)
                        {
                            int stopindex = mintProductID.Length;
                            int loopTo1 = stopindex;
                            for (int i = 1; i <= loopTo1; i++)
                            {
                                if ((DeviceAttributes.ProductID == mintProductID[i - 1]))
                                {
                                    intThisOneProductIDChecks = true;
                                }
                            }
                        }

                        // Workaround for the wrong versionID assigned in firmware code
                        //       USBHIDIO handles the wrongly assigned versionID with the CP210x Chip's usb descriptor
                        if (mintVersionNo != null)
                        {
                            // For this product ID the configured version list is never consulted.
                            // Only the reported version cVersionIdStdBelvalix1130 matches, and the
                            // stored version is replaced with cVersionIdBelvalix1130. mintVersionNo
                            // must still be non-null to reach this branch.
                            if (DeviceAttributes.ProductID == cProductIdBelvalix1130)
                            {
                                // The firmware reports version 1,
                                // map it to BELVALIX's default (4.40)
                                // so comparison gets a match (for 4.40) 
                                if (DeviceAttributes.VersionNumber == cVersionIdStdBelvalix1130)
                                {
                                    intThisOneHasMatchingVersionID = true;
                                    DeviceAttributes.VersionNumber = cVersionIdBelvalix1130;
                                }
                            }
                            else
                            {
                                // Regular version check covers mintVersionNo not being initialized
                                int stopindex = mintVersionNo.Length;
                                int loopTo2 = stopindex;
                                for (int i = 1; i <= loopTo2; i++)
                                {
                                    if ((DeviceAttributes.VersionNumber == mintVersionNo[i - 1]))
                                    {
                                        intThisOneHasMatchingVersionID = true;
                                    }
                                }
                            }
                        }

                        // All three criteria must match. A null ID array leaves its flag false, so
                        // while any of the three arrays is unset no device is accepted.
                        if (intThisOneIsTheOne && intThisOneProductIDChecks && intThisOneHasMatchingVersionID)
                        {
                            cZEDevice MyDevice;
                            MyDevice = new cZEDevice();

                            // Found the correct device. 
                            // Get an overlapped read handle
                            int TempReadHandle = 0;
                            TempReadHandle = OpenOverlappedReadHandle(USBPath);

                            MyDevice.USBPath = USBPath;
                            // MemberIndex is the position among all present HID interfaces in this
                            // enumeration. The same device can get a different SerialNo after
                            // other HID devices are attached or removed.
                            MyDevice.SerialNo = "Serial" + (MemberIndex).ToString();
                            MyDevice.ReadHandle = TempReadHandle;
                            MyDevice.CommMode = 0;
                            MyDevice.VendorID = DeviceAttributes.VendorID;
                            MyDevice.ProductID = DeviceAttributes.ProductID;
                            MyDevice.VersionID = DeviceAttributes.VersionNumber;
                            // Runs once for each accepted device and points mobjReadOverlap at
                            // mintReadEvent, the event ReadReport waits on.
                            InitOverlappedTransferEvent();
                            FoundUSBDevices.Add(MyDevice);
                            MyDevice = null;

                            // Only the overlapped read handle is kept in the device object. The
                            // non-overlapped handle used for HidD_GetAttributes is closed in both
                            // branches.
                            Result = ApiDeclarations.CloseHandle(HIDHandle);
                            FunctionName = "CloseHandle";
                            DisplayResultOfAPICall(ref FunctionName);
                        }
                        else
                        {
                            // Just in case and for a tidy process, close HidHandle of device not tailored for us...
                            Result = ApiDeclarations.CloseHandle(HIDHandle);
                            FunctionName = "CloseHandle";
                            DisplayResultOfAPICall(ref FunctionName);
                        }
                    }

                    MemberIndex += 1;

                } while (!(LastDevice));

                // Free the memory reserved for hDevInfo
                // by SetupDiClassDevs.

                Result = ApiDeclarations.SetupDiDestroyDeviceInfoList(DeviceInfoSet);
                FunctionName = "DestroyDeviceInfoList";
                DisplayResultOfAPICall(ref FunctionName);

                // This flag records whether any matching device was found, not whether
                // SetCurrentDevice has chosen one.
                if (FoundUSBDevices.Count > 0)
                {
                    mblnCurrentDeviceIsSet = true;
                }
                else
                {
                    mblnCurrentDeviceIsSet = false;
                }

                return blnFound;
            }
        }


        // Purpose: Registers the current device for device change notifications
        // Returns: true if a notification handle was obtained
        private bool RegisterHidNotification(string DevicePathName)
        {
            ApiDeclarations.DEV_BROADCAST_DEVICEINTERFACE DevBroadcastDeviceInterface = new ApiDeclarations.DEV_BROADCAST_DEVICEINTERFACE();
            IntPtr DevBroadcastDeviceInterfaceBuffer;
            int Size = Marshal.SizeOf(DevBroadcastDeviceInterface);

            DevBroadcastDeviceInterface.dbcc_size = Size;
            DevBroadcastDeviceInterface.dbcc_devicetype = WM_DEVICECHANGE.DBT_DEVTYP_DEVICEINTERFACE;
            DevBroadcastDeviceInterface.dbcc_reserved = 0;
            // HidGuid is filled by FindTheHidDevices, so an enumeration must run before a device
            // is registered.
            DevBroadcastDeviceInterface.dbcc_classguid = HidGuid;

            DevBroadcastDeviceInterfaceBuffer = Marshal.AllocHGlobal(Size);
            Marshal.StructureToPtr(DevBroadcastDeviceInterface, DevBroadcastDeviceInterfaceBuffer, true);

            // Notifications are sent to the hidden frmWM window. A flags value of 0 tells the API
            // that the first argument is a window handle.
            mobjCurrentDevice.DeviceNotificationHandle = ApiDeclarations.RegisterDeviceNotification(frmWM.Handle, DevBroadcastDeviceInterfaceBuffer, 0);

            Marshal.PtrToStructure(DevBroadcastDeviceInterfaceBuffer, DevBroadcastDeviceInterface);
            Marshal.FreeHGlobal(DevBroadcastDeviceInterfaceBuffer);

            // A zero handle means registration failed.
            if (mobjCurrentDevice.DeviceNotificationHandle.ToInt32() == IntPtr.Zero.ToInt32())
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        // Purpose: Registers a CP210x based device for device change notifications
        // Returns: true if a notification handle was obtained
        public bool RegisterCP210xDeviceForHidNotification(cZEDevice Device)
        {
            ApiDeclarations.DEV_BROADCAST_DEVICEINTERFACE DevBroadcastDeviceInterface = new ApiDeclarations.DEV_BROADCAST_DEVICEINTERFACE();
            IntPtr DevBroadcastDeviceInterfaceBuffer;
            Guid CP210xGuid;
            int Size = Marshal.SizeOf(DevBroadcastDeviceInterface);

            DevBroadcastDeviceInterface.dbcc_size = Size;
            DevBroadcastDeviceInterface.dbcc_devicetype = WM_DEVICECHANGE.DBT_DEVTYP_DEVICEINTERFACE;
            DevBroadcastDeviceInterface.dbcc_reserved = 0;

            string CP210xGuidString = "{3C5E1462-5695-4E18-876B-F3F3D08AAF18}";
            CP210xGuid = new Guid(CP210xGuidString);
            // Only the class GUID differs from RegisterHidNotification. The handle is stored on
            // Device rather than on mobjCurrentDevice.
            DevBroadcastDeviceInterface.dbcc_classguid = CP210xGuid;

            DevBroadcastDeviceInterfaceBuffer = Marshal.AllocHGlobal(Size);
            Marshal.StructureToPtr(DevBroadcastDeviceInterface, DevBroadcastDeviceInterfaceBuffer, true);

            Device.DeviceNotificationHandle = ApiDeclarations.RegisterDeviceNotification(frmWM.Handle, DevBroadcastDeviceInterfaceBuffer, 0);

            Marshal.PtrToStructure(DevBroadcastDeviceInterfaceBuffer, DevBroadcastDeviceInterface);
            Marshal.FreeHGlobal(DevBroadcastDeviceInterfaceBuffer);

            if (Device.DeviceNotificationHandle.ToInt32() == IntPtr.Zero.ToInt32())
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        private void DisplayResultOfAPICall(ref string FunctionName)
        {
        }


        private void GetDeviceCapabilities()
        {
        }


        // Invoked from the WMDeviceChange event.
        // Windows detected a device.
        // See whether it's the device this application communicates with.

        internal void OnDeviceChange(Message m)
        {
            bool IsCurrentDevice = default;
            bool IsGarmedexDevice = default;
            // this case covers event from class to listeners, indicating that 
            // the current device has been removed/attached...
            if ((m.WParam.ToInt32() == WM_DEVICECHANGE.DBT_DEVICEARRIVAL))
            {
                // mobjCurrentDevice must be set before arrival or removal messages come in, since
                // its path is read here.
                DeviceNameMatch(m, mobjCurrentDevice.USBPath, ref IsGarmedexDevice, ref IsCurrentDevice);
                if (IsGarmedexDevice)
                {
                    if (IsCurrentDevice)
                    {
                        // this should not occur, because the device has just been added...
                        // hmmm IsCurrentDevice is set to false, registration/assignment should have happened already...
                        RaiseDeviceChanged(true, true, mobjCurrentDevice);
                    }
                    else
                    {
                        RaiseDeviceChanged(false, true, mobjCurrentDevice);
                    }
                }
                else
                {
                    // stay silent... we don't want all HID devices to signal their changes...
                }
            }
            else
            {
                // Any other wParam value is ignored.
                if ((m.WParam.ToInt32() == WM_DEVICECHANGE.DBT_DEVICEREMOVECOMPLETE))
                {
                    DeviceNameMatch(m, mobjCurrentDevice.USBPath, ref IsGarmedexDevice, ref IsCurrentDevice);
                    if (IsGarmedexDevice)
                    {
                        if (IsCurrentDevice)
                        {
                            RaiseDeviceChanged(true, false, mobjCurrentDevice);
                        }
                        else
                        {
                            RaiseDeviceChanged(false, false, mobjCurrentDevice);
                        }
                    }
                    else
                    {
                        // stay silent... we don't want all HID devices to signal their changes...
                    }
                }
            }
        }



        internal void DeviceNameMatch(Message m, string mydevicePathName, ref bool IsTelsadexDevice, ref bool IsCurrentDevice)
        {
            try
            {
                // The WParam value identifies what kind of device event arrived.
                ApiDeclarations.DEV_BROADCAST_DEVICEINTERFACE_1 DevBroadcastDeviceInterface = new ApiDeclarations.DEV_BROADCAST_DEVICEINTERFACE_1();
                ApiDeclarations.DEV_BROADCAST_HDR DevBroadcastHeader = new ApiDeclarations.DEV_BROADCAST_HDR();
                // get DEV_BROADCAST_HDR
                Marshal.PtrToStructure(m.LParam, DevBroadcastHeader);

                // Inside this branch, stringSize counts the 2-byte characters after the 28 fixed
                // bytes of a device-interface broadcast (three 4-byte fields and a 16-byte GUID).
                // Example: a dbch_size of 200 gives (200 - 28) / 2 = 86 characters, terminator
                // included. Math.Round rounds half to even, so a size of 201 also gives 86.
                if (DevBroadcastHeader.dbch_devicetype == WM_DEVICECHANGE.DBT_DEVTYP_DEVICEINTERFACE)
                {
                    // we got our device interface 
                    int stringSize = (int)Math.Round(((DevBroadcastHeader.dbch_size - 28) / 2d));
                    DevBroadcastDeviceInterface.dbcc_name = new char[stringSize + 1];
                    Marshal.PtrToStructure(m.LParam, DevBroadcastDeviceInterface);

                    // Get the device path name of the affected device from the
                    // Message's LParam.
                    string devicePathName = new string(DevBroadcastDeviceInterface.dbcc_name, 0, stringSize);

                    bool vendorMatch = false;
                    bool productMatch = false;


                    if (mintVendorID != null)
                    {
                        checked
                        {
                            int loopTo = mintVendorID.Length;
                            for (int i = 1; i <= loopTo; i++)

                            {                                                                     // Convert to lower characters and get substring of name that will include VID / PID
                                // The search key is the ID in lowercase hex, padded to four
                                // digits. For 0x7FD it becomes "Pid_07fd" on the product side.
                                // IndexOf ignores case here, so any spelling of the key in the
                                // path matches.
                                string search = Strings.LCase(Conversion.Hex(mintVendorID[i - 1]));

                                while (search.Length < 4)
                                    search = "0" + search;

                                search = "Vid_" + search;

                                int substringPos = devicePathName.IndexOf(search, StringComparison.OrdinalIgnoreCase);

                                // A hit at positions 0 to 5 is not counted. Only a match further
                                // into the path sets the flag.
                                if (substringPos > 5)
                                {
                                    vendorMatch = true;
                                }

                            }
                        }
                    }

                    if (mintProductID != null)
                    {
                        checked
                        {
                            int loopTo = mintProductID.Length;
                            for (int i = 1; i <= loopTo; i++)

                            {                                                                   // Convert to lower characters and get substring of name that will include VID / PID
                                string search = Strings.LCase(Conversion.Hex(mintProductID[i - 1]));

                                while (search.Length < 4)
                                    search = "0" + search;

                                search = "Pid_" + search;


                                int substringPos = devicePathName.IndexOf(search, StringComparison.OrdinalIgnoreCase);

                                if (substringPos > 5)
                                {
                                    productMatch = true;
                                }

                            }
                        }
                    }

                    if (vendorMatch && productMatch)
                    {
                        IsTelsadexDevice = true;
                    }
                    else
                    {
                        IsTelsadexDevice = false;
                    }

                    // IsCurrentDevice is reset only here. When the broadcast is not a
                    // device-interface one, or an exception is caught, both ref flags keep the
                    // values the caller passed in.
                    IsCurrentDevice = false;

                    // Only the first 82 characters of the two paths are compared, ignoring case.
                    // Paths that differ only after that point still count as the current device.
                    if (IsTelsadexDevice && (string.Compare(devicePathName, 0, mydevicePathName, 0, 82, true, CultureInfo.InvariantCulture)) == 0)
                    {
                        IsCurrentDevice = true;
                    }
                }

            }

            catch (Exception e)
            {
                // The exception is shown to the user and swallowed. The caller continues with
                // whatever flags had been set.
                MessageBox.Show("Exception in USBComm" + e.Message + "  " + e.Source);
            }

        }

        public bool CheckDeviceAttachedOrRemoved(Message m)
        {
            // Every value other than arrival also returns false, so false alone does not mean
            // removal.
            if ((m.WParam.ToInt32() == WM_DEVICECHANGE.DBT_DEVICEARRIVAL))
            {
                return true;
            }
            else
            {
                if ((m.WParam.ToInt32() == WM_DEVICECHANGE.DBT_DEVICEREMOVECOMPLETE))
                {
                    return false;
                }
            }

            return default;
        }

        public bool CheckForTelsadexDevice(string mydevicePathName)
        {
            bool returnval = default(bool);

            try
            {
                bool IsTelsadexDevice = false;
                bool vendorMatch = false;
                bool productMatch = false;

                // A null path gives false.
                if (mydevicePathName != null)
                {
                    if (mintVendorID != null)
                    {
                        checked
                        {
                            // Same matching rules as DeviceNameMatch: a lowercase four-digit hex
                            // key found past position 5 in the path.
                            int loopTo = mintVendorID.Length;
                            for (int i = 1; i <= loopTo; i++)

                            {
                                // Convert to lower characters and get substring of name that will include VID / PID
                                string search = Strings.LCase(Conversion.Hex(mintVendorID[i - 1]));

                                while (search.Length < 4)
                                    search = "0" + search;

                                search = "Vid_" + search;

                                int substringPos = mydevicePathName.IndexOf(search, StringComparison.OrdinalIgnoreCase);

                                if (substringPos > 5)
                                {
                                    vendorMatch = true;
                                }

                            }
                        }
                    }

                    if (mintProductID != null)
                    {
                        checked
                        {
                            int loopTo = mintProductID.Length;
                            for (int i = 1; i <= loopTo; i++)

                            {

                                // Convert to lower characters and get substring of name that will include VID / PID
                                string search = Strings.LCase(Conversion.Hex(mintProductID[i - 1]));

                                while (search.Length < 4)
                                    search = "0" + search;

                                search = "Pid_" + search;

                                int substringPos = mydevicePathName.IndexOf(search, StringComparison.OrdinalIgnoreCase);

                                if (substringPos > 5)
                                {
                                    productMatch = true;
                                }

                            }
                        }
                    }

                }

                if (vendorMatch && productMatch)
                {
                    IsTelsadexDevice = true;
                }
                else
                {
                    IsTelsadexDevice = false;
                }

                returnval = IsTelsadexDevice;
            }

            catch (Exception e)
            {
                MessageBox.Show("Exception in USBComm" + e.Message + "  " + e.Source);
            }

            return returnval;
        }





        public string GetDeviceNameString(Message m)
        {

            String returnstring = default;

            try
            {
                // The WParam value identifies what kind of device event arrived.
                ApiDeclarations.DEV_BROADCAST_DEVICEINTERFACE_1 DevBroadcastDeviceInterface = new ApiDeclarations.DEV_BROADCAST_DEVICEINTERFACE_1();
                ApiDeclarations.DEV_BROADCAST_HDR DevBroadcastHeader = new ApiDeclarations.DEV_BROADCAST_HDR();
                // get DEV_BROADCAST_HDR
                Marshal.PtrToStructure(m.LParam, DevBroadcastHeader);

                if (DevBroadcastHeader.dbch_devicetype == WM_DEVICECHANGE.DBT_DEVTYP_DEVICEINTERFACE)
                {
                    // we got our device interface 
                    int stringSize = (int)Math.Round(((DevBroadcastHeader.dbch_size - 28) / 2.0));

                    DevBroadcastDeviceInterface.dbcc_name = new char[stringSize + 1];

                    Marshal.PtrToStructure(m.LParam, DevBroadcastDeviceInterface);

                    // Get the device path name of the affected device from the
                    // Message's LParam.
                    int nullPos = Array.IndexOf(DevBroadcastDeviceInterface.dbcc_name, '\0', 0);

                    // The terminator is overwritten with a quote, but the returned string stops at
                    // nullPos and never includes it. If there is no null, IndexOf returns -1 and
                    // the indexer throws. Null is then returned after the message box.
                    DevBroadcastDeviceInterface.dbcc_name[nullPos] = '\"';

                    string devicePathName = new string(DevBroadcastDeviceInterface.dbcc_name, 0, nullPos);

                    returnstring = devicePathName;
                }

            }

            catch (Exception e)
            {
                MessageBox.Show("Exception in USBComm" + e.Message + "  " + e.Source);
            }

            return returnstring;

        }




        // Purpose: Reads a report from the device
        // Accepts: ReadFileTimeOut to limit the time spent looking for a report.
        // Returns: byte array containing the report, and whether a report was actually found.
        private bool ReadReport(ref byte[] DataThatWasRead, int ReadFileTimeOut)
        {
            // Reads on a HID device are asynchronous (overlapped.)
            // after the read operation completes, the overlapped structure 
            // contains the handle of an event set when a handle is closed.
            // To enable using the handle more then once, call ResetEvent
            // to set the event's state to non-signaled if it's signaled.
            int ReturnValue = default;
            // 65 bytes, one report ID plus 64 data bytes, matching the length passed to ReadFile.
            byte[] InputReportBuffer = new byte[65];
            bool ReportWasRead;


            // Read the report. Because the overlapped structure is used, the function should return 0, with the
            // read completing at a later time. As an event has been set, ResetEvent needs to be called. 

            Result = ApiDeclarations.ReadFile(mobjCurrentDevice.ReadHandle, ref InputReportBuffer[0], 65, ref ReturnValue, ref mobjReadOverlap);

            string FunctionName = "ReadFile";
            DisplayResultOfAPICall(ref FunctionName);

            bAlertable = -1;

            Result = ApiDeclarations.WaitForSingleObject(mintReadEvent, ReadFileTimeOut);

            // if applicable reset event inside so it doesn't block like the next time 
            FunctionName = "WaitForSingleObject";
            DisplayResultOfAPICall(ref FunctionName);

            // The event is reset before the wait result is examined, so the next read waits for
            // its own completion and not for an earlier signal.
            ResetOverlappedTransferEvent(mintReadEvent);

            checked
            {
                switch (Result)
                {
                    case ApiDeclarations.WAIT_OBJECT_0:
                        {
                            ReportWasRead = true;
                            break;
                        }

                    case WindowsApiDeclarations.WAIT_TIMEOUT:
                        {
                            // cancel pending read as we are reusing the same handle...
                            Result = ApiDeclarations.CancelIo(mobjCurrentDevice.ReadHandle);
                            FunctionName = "CancelIo";
                            DisplayResultOfAPICall(ref FunctionName);

                            // timeout request needs some returnvalue 
                            InputReportBuffer[0] = System.Convert.ToByte("110");
                            InputReportBuffer[1] = System.Convert.ToByte("0");
                            InputReportBuffer[2] = System.Convert.ToByte("0");

                            // indicate failure...
                            ReportWasRead = false;
                            break;
                        }

                    default:
                        {
                            // unexpected error....
                            InputReportBuffer[0] = System.Convert.ToByte("120");
                            InputReportBuffer[1] = System.Convert.ToByte("0");
                            InputReportBuffer[2] = System.Convert.ToByte("0");

                            // indicate failure...
                            ReportWasRead = false;
                            break;
                        }
                }
            ;
                FunctionName = "CloseHandle (TempReadHandle)";
                DisplayResultOfAPICall(ref FunctionName);

                DataThatWasRead = InputReportBuffer;

                return ReportWasRead;
            }
        }




        // Purpose: Returns a handle to a device that can accommodate overlapped i/o
        private int OpenOverlappedReadHandle(string USBPath)
        {
            // FILE_FLAG_OVERLAPPED lets ReadFile return before data arrives. ReadReport then
            // bounds the wait with WaitForSingleObject.
            int Tempstr;
            // This should return a handle on success - 0 on failure
            //  make an overlapped read handle 
            Tempstr = ApiDeclarations.CreateFile(ref USBPath, WindowsApiDeclarations.GENERIC_WRITE | WindowsApiDeclarations.GENERIC_READ, WindowsApiDeclarations.FILE_SHARE_READ | WindowsApiDeclarations.FILE_SHARE_WRITE, ref Security, (int)WindowsApiDeclarations.OPEN_EXISTING, (int)WindowsApiDeclarations.FILE_FLAG_OVERLAPPED, 0);
            return Tempstr;
        }

        // Purpose: Returns a standard ("non-overlapped I/O") read/write handle to a device.
        private int OpenReadWriteHandle(string USBPath)
        {
            int Tempstr = ApiDeclarations.CreateFile(ref USBPath, WindowsApiDeclarations.GENERIC_WRITE | WindowsApiDeclarations.GENERIC_READ, WindowsApiDeclarations.FILE_SHARE_READ | WindowsApiDeclarations.FILE_SHARE_WRITE, ref Security, (int)WindowsApiDeclarations.OPEN_EXISTING, 0, 0);
            return Tempstr;
        }



        // Create Manual-reset event in non-signaled state
        // 
        private void InitOverlappedTransferEvent()
        {
            // initially Reset Event 
            int Tempstrresult = ApiDeclarations.ResetEvent(mintReadEvent);

            checked
            {
                // A new event is created and attached to mobjReadOverlap only when ResetEvent
                // returns zero.
                if (Tempstrresult == (int)WindowsApiDeclarations.ERROR_SUCCESS)
                {
                    // Create the event to signal when an asynchronous transfer is terminated
                    // now Pass event to overlapped structure.

                    string EventName = Conversions.ToString(0);
                    mintReadEvent = ApiDeclarations.CreateEvent(0, Conversions.ToInteger(false), Conversions.ToInteger(false), ref EventName);

                    mobjReadOverlap.Offset = 0;
                    mobjReadOverlap.OffsetHigh = 0;
                    mobjReadOverlap.hEvent = mintReadEvent;
                }
            }
        }

        // Purpose: Resets system event to non-signaled (stop blocking)
        // Accepts: event object to reset
        // Returns: int result 
        private int ResetOverlappedTransferEvent(int EventObject)
        {
            // initially Reset Event 
            int Tempstrresult = ApiDeclarations.ResetEvent(EventObject);

            return Tempstrresult;
        }




        // Purpose: Writes a report to the device 
        //          // BUGFIX   // Changed regarding USB2 API >=6.1.7000, see 
        //          docs in zip/ShadowFileDiff_20160209/readme_api.changed.for.usb2.and.win7.docs
        // Accepts: the report data
        // Returns: None.
        // When the HID doesn't use a control endpoint for Control transfers, the system attempts to send
        // Output and Feature reports through the Interrupt OUT pipe. The transfer occurs in one
        // HID-class command and an interrupt USB request block (URB) contains the report.
        // If a HID device has a control endpoint, the host uses control transfers
        // for HID-class commands. However, data associated with those commands
        // is not in a control URB. Instead, the control URB is only associated with a class-specific
        // request, such as GetReport and SetReport.

        private void WriteReport(byte[] OutputReportData)
        {
            // Pass the report to the device
            short Count;

            byte[] myfill = new byte[Math.Max(65, OutputReportData.Length + 1)];

            checked
            {
                // Byte 0 is the report ID and is sent as zero. The buffer holds at least 65 bytes,
                // one report ID plus 64 data bytes, because exactly 65 bytes are written whatever
                // the string length.
                myfill[0] = 0x0; // see BUGFIX comment at the top...

                // Inside checked, this cast throws OverflowException for reports longer than 32768
                // bytes.
                int loopTo = (short)(OutputReportData.Length - 1);

                // The loop copies OutputReportData[0] to [Length - 2] into myfill[1] onward,
                // leaving out the trailing zero that WriteString appends. Bytes beyond myfill[64]
                // are never sent. Example: "AB" arrives as [65, 66, 0] and goes out as [0, 65, 66,
                // 0, ...].
                for (Count = 1; Count <= loopTo; Count++)
                {
                    myfill[Count] = OutputReportData[Count - 1];
                }

                int dwBytesWritten = 0;

                int tempresult;

                // Each write opens its own non-overlapped handle and closes it right afterwards,
                // separate from the device's overlapped read handle.
                tempresult = OpenReadWriteHandle(mobjCurrentDevice.USBPath);

                Result = ApiDeclarations.WriteFile(tempresult, ref myfill[0], 65, ref dwBytesWritten, 0);
                ApiDeclarations.CloseHandle(tempresult);
            }
        }

        /// <summary>Routine to close USB HID device handle and clean up.</summary>
        private void Shutdown(cZEDevice Device)
        {

            // Closes both handles and unregisters the notification of one device. The object
            // itself stays in the list.
            Result = ApiDeclarations.CloseHandle(Device.Handle);
            string FunctionName = "CloseHandle (HIDHandle)";
            DisplayResultOfAPICall(ref FunctionName);
            Result = ApiDeclarations.CloseHandle(Device.ReadHandle);
            FunctionName = "CloseHandle (ReadHandle)";
            DisplayResultOfAPICall(ref FunctionName);

            ApiDeclarations.UnregisterDeviceNotification(Device.DeviceNotificationHandle);
            FunctionName = "CloseHandle (DeviceNotificationHandle)";
            DisplayResultOfAPICall(ref FunctionName);
        }

        private void RaiseDeviceChanged(bool CurrentDeviceHasChanged, bool IsAttached, cZEDevice USBDevice)
        {
        }



        // Invoked from the WMDeviceChange event.
        // Windows detected a device.
        // Pass the message on to the listeners.
        private void frmWM_WMDeviceChange(Message m)
        {
            // Copied to a local so that a handler removed on another thread, between the null
            // check and the call, cannot cause a NullReferenceException.
            DeviceChangedEventHandler DeviceChangedEvent = this.DeviceChangedEvent;
            if (DeviceChangedEvent != null)
            {
                DeviceChangedEvent(m);
            }
        }

        public object VendorID
        {
            get { return mintVendorID; }
            // Accepts only an int[] or null, and any other type throws InvalidCastException. Null
            // turns this criterion off, which makes every device fail the match.
            set { mintVendorID = (int[])value; }
        }

        public object ProductID
        {
            get { return mintProductID; }
            set { mintProductID = (int[])value; }
        }

        public object VersionNo
        {
            get { return mintVersionNo; }
            set { mintVersionNo = (int[])value; }
        }

        public USBHIDIO()
        {
            frmWM = new frmWM();
            frmWM.Visible = false;
            // CreateControl forces the window handle to exist although the form is never shown.
            // RegisterDeviceNotification and WM_DEVICECHANGE delivery both need that handle.
            frmWM.CreateControl();
            // Created with a 1000 ms interval. Nothing here starts it.
            mtmrUSBPollTimer = new System.Timers.Timer(1000);
            try
            {
                InitOverlappedTransferEvent();
            }
            catch (DllNotFoundException)
            {
                // No kernel32 (Mono off Windows): HID reports go through UsbHidIoSync/UsbHidIoAsync.
            }
            catch (EntryPointNotFoundException)
            {
            }
        }


        #region Constants
        // Constants here are related to IDs of known USB-HID devices used in the product landscape

        private const bool DEBUGMODE = false;

        private const int cProductIdBelvalix1130 = 0x7FD; // Product ID for GECKOs (BELVALIX devices), USB-HID-Communication
        private const int cVersionIdStdBelvalix1130 = 1; // USB-HID Version ID is set to 1 (firmware-bug)
        private const int cVersionIdBelvalix1130 = 4400; // Version ID for BELVALIX-devices (HID used for FW-Update & Test)

        #endregion
        #region Object State Fields
        // Global object-state

        private int mintReadEvent;

        private ApiDeclarations.OVERLAPPED mobjReadOverlap;

        // Made global because API-calls need this addresses, needn't be accessed / manipulated locally
        private int bAlertable;

        ApiDeclarations.HIDP_CAPS Capabilities = default;

        // Local vars below.... 
        string DataString;

        // globals...
        int DetailData;

        ApiDeclarations.HIDD_ATTRIBUTES DeviceAttributes; // instance of HID-Attributes struct

        IntPtr DeviceInfoSet = default;

        Guid HidGuid;

        string ResultString;

        bool LastDevice;

        ApiDeclarations.SP_DEVINFO_DATA MyDeviceInfoData;

        ApiDeclarations.SP_DEVICE_INTERFACE_DETAIL_DATA MyDeviceInterfaceDetailData;

        ApiDeclarations.SP_DEVICE_INTERFACE_DATA MyDeviceInterfaceData;
        // End of field accessed in declared API-calls

        int m_lBufferSize;

        IntPtr PreparsedData;

        int Result;
        // Result of API function call

        ApiDeclarations.SECURITY_ATTRIBUTES Security;

        bool Timeout;

        int[] mintVendorID;

        int[] mintProductID;

        int[] mintVersionNo;

        #endregion
        #region Class instantiations

        // the temporary frame (acts as windows notifications -listener)
        // see FrmWM.cs for details....
        private frmWM _frmWM;

        protected cZEDevice mobjCurrentDevice; // will point to one of mobjFoundDevices-elements

        cZEDevices mobjFoundDevices;

        bool mblnCurrentDeviceIsSet;

        bool mblnPollingEnabled;

        bool mblnReadTimerElapsed;

        private System.Timers.Timer _mtmrUSBPollTimer;

        DeviceChangedEventHandler DeviceChangedEvent;

        DataReceivedEventHandler DataReceivedEvent;
        #endregion
    }
}
