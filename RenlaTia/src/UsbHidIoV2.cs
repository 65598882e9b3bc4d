/*
 * Wraps a USB HID connection to a device and sorts each received pipe-separated text message into
 * one of two queues. SetCurrentDevice opens a HidNativeCom, subscribes hnc_EventDataRead and
 * starts listening. A message whose third field is all digits is treated as device traffic: it is
 * filtered by prefix or used to track scan state. Any other message with a third field is a reply
 * for the PC side. ReadStringPc waits on its queue up to a timeout, while ReadStringDev returns at
 * once. WriteString sends through the connection opened by SetCurrentDevice.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;


namespace RenlaTia
{
    public class UsbHidIoV2
    {
        private const ushort cPid = 2045;
        private const ushort cVid = 6017;
        /// <summary>
        /// Passed as TimeoutRead whenever SetCurrentDevice opens a device.
        /// </summary>
        public const uint cTimeoutRead = 1500;
        private HidNativeCom mHidNativeCom;
        private Queue<string> mQueueFromPc;
        private Queue<string> mQueueFormDev;
        /// <summary>
        /// These prefixes are matched with StartsWith against the NUL-trimmed message; "28|..."
        /// does not match "2|" because its second character is '8'.
        /// </summary>
        public const string cAdvancedMeasureValueStartsWith = "2|";
        public const string cIsOnStdStartsWith = "28|";
        private const string cStartScanMeasureStartsWith = "3|";
        private const string cStopScanMeasureStartsWith = "5|";

        /// <summary>
        /// When true, "2|" measurement messages are dropped and only "28|" messages are queued.
        /// </summary>
        public bool DisableDevMeasure { get; set; }

        /// <summary>
        /// Set by the read callback when a scan message arrives while no scan is running; it is
        /// never cleared here.
        /// </summary>
        public bool ScanDetected { get; set; }

        private bool mScanRunning;

        private const char cNullChar = '\0';
        /// <summary>
        /// Incremented once for every incoming message that has a third field, whether it is queued
        /// or dropped.
        /// </summary>
        private int mLifeSign;
        public int LifeSign
        {
            get { return mLifeSign; }
        }



        public UsbHidIoV2()
        {
            mQueueFromPc = new Queue<string>();
            mQueueFormDev = new Queue<string>();
        }

        public object WriteString(string OutputString)
        {
            // Discards stale replies so the next ReadStringPc returns one that arrived after this
            // write.
            lock (mQueueFromPc) mQueueFromPc.Clear();
            return mHidNativeCom.WriteOnly(OutputString);
        }

        public bool SetCurrentDevice(cZEDevice device)
        {
            // Closes any previous connection before the new device is opened.
            this.Shutdown();

            HidNativeInfo info = new HidNativeInfo()
            {
                DevicePath = device.USBPath, 
                Pid = (UInt16)device.ProductID,
                Vid = (UInt16)device.VendorID,
                TimeoutRead = cTimeoutRead,
            };

            HidNativeCom hnc = new HidNativeCom(info);
            // If opening fails, the field becomes null and the method returns false.
            if (hnc.Open())
            {
                hnc.EventDataRead += new Action<object, string>(hnc_EventDataRead);
                hnc.Listen();
                mHidNativeCom = hnc;
            }else
                mHidNativeCom = null;

            return (mHidNativeCom != null);
        }

        public void Shutdown()
        {
            if (mHidNativeCom != null)
                mHidNativeCom.Close();
        }


        public cZEDevices GetFoundDevices()
        {
            cZEDevices devList = new cZEDevices();
            HidNativeInfo[] hidNativeInfos = new ComHidNativeHelper().GetDevices(cVid, cPid);
            foreach (HidNativeInfo hni in hidNativeInfos)
            {
                cZEDevice dev = new cZEDevice();
                dev.USBPath = hni.DevicePath.ToString();
                // A new GUID is generated on each call, so the same device gets a different serial
                // on every enumeration.
                dev.SerialNo = "Serial" + Guid.NewGuid();
                dev.CommMode = (cZEDevice.cDevCommMode)cZEDevice.cDevCommMode.CommModeUsbHid;
                dev.ProductID = hni.Pid;
                dev.VendorID = hni.Vid;
                dev.VersionID = 4400;
                dev.DeviceVersion = 1;
                devList.Add(dev);
            }
            // Returns null rather than an empty list when nothing matches the fixed vid and pid.
            if (devList.Count <= 0)
                devList = null;
            return devList;
        }


        public string ReadStringPc(int timeout)
        {
            string returnValue = null;
            // Polls in 1 ms sleeps, so a timeout of 100 waits at least about 100 ms; the result is
            // null if nothing arrived.
            for (int wait = timeout; mQueueFromPc.Count <= 0 && wait > 0; wait--)
                Thread.Sleep(1);
            lock (mQueueFromPc)
                if (mQueueFromPc.Count > 0)
                    returnValue = mQueueFromPc.Dequeue();
            return returnValue;
        }


        public string ReadStringDev()
        {
            lock (mQueueFormDev)
            {
                if (mQueueFormDev.Count <= 0)
                    return null;
                return mQueueFormDev.Dequeue();
            }
        }

        string GetTid(string data)
        {
            string returnValue = null;
            // For example, "2|a|17|x" yields "17"; a message with fewer than three fields yields
            // null.
            string[] splteData = data.Split(new char[] { '|' }).ToArray();
            if (splteData.Length >= 3)
                returnValue = splteData[2];
            return returnValue;
        }

        bool IsOnlyNumbers(string data)
        {
            int len = data.Length;
            // An empty string counts as all digits, since 0 >= 0.
            int containedNumber = data.Where(x => "0123456789".Contains(x)).Count();
            return (containedNumber >= len);
        }

        string IsNotFiltered(string data)
        {
            string returnValue = null;
            if (data.StartsWith(cAdvancedMeasureValueStartsWith))
                returnValue = cAdvancedMeasureValueStartsWith;
            else if (data.StartsWith(cIsOnStdStartsWith))
                returnValue = cIsOnStdStartsWith;
            return returnValue;
        }

        bool IsScan(string data)
        {
            return IsScanStart(data) || IsScanStop(data);
        }


        bool IsScanStart(string data)
        {
            return data.StartsWith(cStartScanMeasureStartsWith);
        }

        bool IsScanStop(string data)
        {
            return data.StartsWith(cStopScanMeasureStartsWith);
        }

        void hnc_EventDataRead(object arg1, string arg2)
        {
            if (!String.IsNullOrEmpty(arg2))
            {
                // HID reports can be padded with NUL characters, so these are stripped before any
                // prefix checks.
                string data = arg2.TrimStart(cNullChar).TrimEnd(cNullChar);
                string tid = GetTid(data);
                if (tid != null)
                {
                    if (IsOnlyNumbers(tid))
                    {
                        string oType = IsNotFiltered(data);
                        if(oType != null)
                        {
                            // Standby-status messages are queued even when device measurements are
                            // disabled.
                            if(!DisableDevMeasure || oType == cIsOnStdStartsWith)
                                lock (mQueueFormDev) mQueueFormDev.Enqueue(data);
                        }
                        else if(IsScan(data))
                        {
                            // A start or a stop that arrives while not running raises
                            // ScanDetected; repeated starts do not, and a stop ends the running
                            // state.
                            if(mScanRunning == false)
                                this.ScanDetected = true;
                            mScanRunning = !IsScanStop(data);
                        }
                    }
                    else
                    {
                        lock (mQueueFromPc) mQueueFromPc.Enqueue(data);
                    }
                    mLifeSign++;
                }

            }
        }



    }
}
