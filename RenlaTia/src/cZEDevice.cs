/*
 * Holds the state of one USB device: its path, serial number, handles, vendor, product and version
 * IDs, communication mode and timeout settings. Nearly every value is a plain get/set property
 * with no checks. The event-poll interval is the exception: its setter tells subscribers through
 * GetEventPollIntervalChanged when the value actually changes. A new instance starts with
 * DeviceVersion at the undefined constant and VersionID preset. Every other field keeps its type
 * default until a caller fills it in.
 */
using Microsoft.VisualBasic.CompilerServices;
using System;

namespace RenlaTia
{
    public class cZEDevice
    {
        private string mstrUSBPath;
        private string mstrSerialNo;
        private int mintHandle;
        private int mintReadHandle;
        private IntPtr mptrDeviceNotificationHandle;
        private bool mintIsCurrentDevice;
        private int mintCommMode;
        private int mintVendorID;
        private int mintProductID;
        private int mintVersionID;
        private int mintCommTimeoutEvent;
        private int mintCommTimeoutDefault;
        private int mintCommTimeoutLong;
        private double mdblCommGetEventPollInterval;
        private int mintDeviceVersion;
        /// <summary>
        /// Subscribers receive the newly stored interval, not the previous one.
        /// </summary>
        public delegate void GetEventPollIntervalChangedEventHandler(double mdblCommGetEventPollInterval);
        public event GetEventPollIntervalChangedEventHandler GetEventPollIntervalChanged;
        /// <summary>
        /// DeviceVersion is meant to hold one of these three constants, but its setter accepts any
        /// integer.
        /// </summary>
        public const int cUsbHidDeviceVersionUndefiend = 0;
        public const int cUsbHidDeviceVersion1 = 1;
        public const int cUsbHidDeviceVersion2 = 2;

        public string USBPath
        {
            get { return mstrUSBPath; }
            set { mstrUSBPath = value; }
        }
        
        public string SerialNo
        {
            get { return mstrSerialNo; }
            set { mstrSerialNo = value; }
        }

        public int Handle
        {
            get { return mintHandle; }
            set { mintHandle = value; }
        }

        public int ReadHandle
        {
            get { return mintReadHandle; }
            set { mintReadHandle = value; }
        }

        public IntPtr DeviceNotificationHandle
        {
            get { return mptrDeviceNotificationHandle; }
            set { mptrDeviceNotificationHandle = value; }
        }

        public bool IsCurrentDevice
        {
            get { return mintIsCurrentDevice; }
            set { mintIsCurrentDevice = value; }
        }

        public int CommMode
        {
            get { return mintCommMode; }
            set { mintCommMode = value; }
        }

        public int VendorID
        {
            get { return mintVendorID; }
            set { mintVendorID = value; }
        }

        public int ProductID
        {
            get { return mintProductID; }
            set { mintProductID = value; }
        }

        public int VersionID
        {
            get { return mintVersionID; }
            set { mintVersionID = value; }
        }

        public int CommTimeoutEvent
        {
            get { return mintCommTimeoutEvent; }
            set { mintCommTimeoutEvent = value; }
        }

        public int CommTimeoutDefault
        {
            get { return mintCommTimeoutDefault; }
            set { mintCommTimeoutDefault = value; }
        }

        public int CommTimeoutLong
        {
            get { return mintCommTimeoutLong; }
            set { mintCommTimeoutLong = value; }
        }

        public double CommGetEventPollInterval
        {
            get { return mdblCommGetEventPollInterval; }
            set
            {
                // This is an exact double comparison, so assigning the same value again raises no
                // event while any change does; setting 0.5 twice in a row notifies only once.
                if (mdblCommGetEventPollInterval != value)
                {
                    mdblCommGetEventPollInterval = value;
                    // Copying the delegate to a local first means a subscriber removed on another
                    // thread between the null check and the call cannot cause a null invocation.
                    GetEventPollIntervalChangedEventHandler handler = GetEventPollIntervalChanged;
                    if (handler != null)
                        handler(mdblCommGetEventPollInterval);
                }
            }
        }

        public int DeviceVersion
        {
            get { return mintDeviceVersion; }
            set { mintDeviceVersion = value; }
        }

        public cZEDevice()
        {
            // The version starts at 0 (undefined) so callers can tell it has not been determined
            // yet, while the comm fields stay at zero or null.
            mintDeviceVersion = cUsbHidDeviceVersionUndefiend;
            mintVersionID = 4384;
        }
    }
}
