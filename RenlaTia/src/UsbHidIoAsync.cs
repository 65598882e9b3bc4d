/*
 * Wraps a listening HidNativeCom for product id 0x07FD and sorts each incoming message into one of
 * two queues. A message is split on '|', and its third field decides the route. If that field is
 * all digits, 2| and 28| lines go to the device queue, and 3| and 5| lines drive ScanDetected. Any
 * other field sends the message to the PC queue, which is read with a timeout. Callers choose a
 * device from GetFoundDevices, pass it to SetCurrentDevice, then poll ReadStringDev or wait on
 * ReadStringPc.
 */
using System;
using System.Linq;
using RenlaTia;
using System.Collections.Generic;

namespace RenlaTia
{
    public class UsbHidIoAsync
    {
        const ushort cPid = 0x07FD;
        const ushort cVid = 0x1775;
        public const uint cTimeoutRead = 1500;
        public const string cAdvancedMeasureValueStartsWith = "2|";
        public const string cIsOnStdStartsWith = "28|";
        const string cStartScanMeasureStartsWith = "3|";
        const string cStopScanMeasureStartsWith = "5|";
        const char cNullChar = '\0';

        HidNativeCom mHidNativeCom;

        public UsbHidIoAsync()
        {
            mQueueFromPc = new QueueWait<string>();
            mQueueFormDev = new Queue<string>();
        }

        QueueWait<string> mQueueFromPc;
        /// <summary>
        /// Plain Queue filled on the dispatch thread and read by callers; access is locked on the queue.
        /// </summary>
        Queue<string> mQueueFormDev;

        public bool DisableDevMeasure { get; set; }
        public bool ScanDetected { get; set; }
        bool mScanRunning;

        public object WriteString(string OutputString)
        {
            // Replies queued before this write are dropped, so a following ReadStringPc gets a
            // message that arrived after the clear.
            mQueueFromPc.Clear();
            return mHidNativeCom.WriteOnly(OutputString);
        }

        public bool SetCurrentDevice(cZEDevice device)
        {
            Shutdown();
            var info = new HidNativeInfo()
            {
                DevicePath = device.USBPath,
                Pid = (ushort)device.ProductID,
                Vid = (ushort)device.VendorID,
                TimeoutRead = cTimeoutRead,
            };
            var com = new HidNativeCom(info);
            // For this product id, Open already starts listening, so this Listen finds the stream
            // open and only issues one more read. Messages that arrive before the handler is
            // attached are not routed.
            if (com.Open())
            {
                com.EventDataRead += hnc_EventDataRead;
                com.Listen();
                mHidNativeCom = com;
            }
            else
            {
                mHidNativeCom = null;
            }

            return (mHidNativeCom != null);
        }

        public void Shutdown()
        {
            if (mHidNativeCom != null)
            {
                mHidNativeCom.Close();
            }
        }

        /// <summary>
        /// Returns null rather than an empty list when nothing matches. SerialNo is a fresh GUID on
        /// every call, so it does not identify a device across calls.
        /// </summary>
        public cZEDevices GetFoundDevices()
        {
            cZEDevices List = new cZEDevices();
            var helper = new ComHidNativeHelper();
            var array = helper.GetDevices(cVid, cPid);
            foreach (var device in array)
            {
                var item = new cZEDevice();
                item.USBPath = device.DevicePath.ToString();
                item.SerialNo = "Serial" + Guid.NewGuid();
                item.CommMode = 0;
                item.ProductID = device.Pid;
                item.VendorID = device.Vid;
                item.VersionID = 4400;
                item.DeviceVersion = 1;
                List.Add(item);
            }
            if (List.Count <= 0)
            {
                return null;
            }

            return List;
        }

        public int LifeSign { get { return mLifeSign; } }
        int mLifeSign;

        public string ReadStringPc(int timeout)
        {
            return mQueueFromPc.GetNextItemWait(timeout);
        }

        public string ReadStringDev()
        {
            lock (mQueueFormDev)
            {
                if (mQueueFormDev.Count <= 0)
                {
                    return null;
                }
                return mQueueFormDev.Dequeue();
            }
        }

        public void Release()
        {
            if (mHidNativeCom != null)
            {
                mHidNativeCom.Dispose();
                mHidNativeCom = null;
            }
        }

        /// <summary>
        /// Example: "2|a|17" gives "17". With fewer than three fields the result is null, and the
        /// message is ignored.
        /// </summary>
        string GetTid(string data)
        {
            string tid = null;
            var split = data.Split('|').ToArray();
            if (split.Length >= 3)
            {
                tid = split[2];
            }
            return tid;
        }

        /// <summary>
        /// True when every character is a decimal digit. An empty string also passes, since 0 &gt;=
        /// 0.
        /// </summary>
        bool IsOnlyNumbers(string data)
        {
            const string numbers = "0123456789";
            int textLen = data.Length;

            var containNumbers = data
                .Where(x => numbers.Contains(x));
            int numLen = containNumbers.Count();

            return (numLen >= textLen);
        }

        /// <summary>
        /// Returns the matching prefix or null. "28|" does not match the "2|" test, because its
        /// second character is '8'.
        /// </summary>
        string IsNotFiltered(string data)
        {
            string startsWith = null;
            if (data.StartsWith(cAdvancedMeasureValueStartsWith))
            {
                startsWith = cAdvancedMeasureValueStartsWith;
            }
            else if (data.StartsWith(cIsOnStdStartsWith))
            {
                startsWith = cIsOnStdStartsWith;
            }

            return startsWith;
        }

        private bool IsScan(string data)
        {
            return ((IsScanStart(data)) ||
                (IsScanStop(data)));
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
            if (!string.IsNullOrEmpty(arg2))
            {
                // Zero padding from the report buffer is stripped from both ends before parsing.
                var rxed = arg2.TrimStart(cNullChar).TrimEnd(cNullChar);
                var tid = GetTid(rxed);
                if (tid != null)
                {
                    if (IsOnlyNumbers(tid))
                    {
                        var filtered = IsNotFiltered(rxed);
                        if (filtered != null)
                        {
                            // DisableDevMeasure drops 2| lines but keeps 28| lines.
                            if ((!DisableDevMeasure) || (filtered == cIsOnStdStartsWith))
                            {
                                lock (mQueueFormDev) { mQueueFormDev.Enqueue(rxed); }
                            }
                        }
                        else if (IsScan(rxed))
                        {
                            // ScanDetected is set only by a scan start that follows a stop, or
                            // that comes when no scan has been seen. This class only ever sets it.
                            if (!mScanRunning)
                            {
                                ScanDetected = true;
                            }
                            mScanRunning = !IsScanStop(rxed);
                        }
                    }
                    else
                    {
                        mQueueFromPc.Add(rxed);
                    }
                    // LifeSign counts every message that has a third field, whichever route it
                    // took, including messages dropped by the filters.
                    mLifeSign++;
                }
            }
        }
    }
}
