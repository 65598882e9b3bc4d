/*
 * Wraps a HidNativeCom for product id 0x07F8, which HidNativeCom opens for synchronous ASCII
 * reads, so each ReadString blocks for one report until the given timeout. Callers find a device
 * with GetFoundDevices, open it with SetCurrentDevice, then alternate WriteString and ReadString.
 */
using System;

namespace RenlaTia
{
    public class UsbHidIoSync
    {
        const ushort cPid = 0x07F8;
        const ushort cVid = 0x1775;
        const uint cTimeoutRead = 1500;
        const char cNullChar = '\0';

        public UsbHidIoSync()
        {
        }

        private HidNativeCom mHidNativeCom;
        public object WriteString(string OutputString)
        {
            // SetCurrentDevice must have succeeded first, because mHidNativeCom is used here
            // without a null check.
            return mHidNativeCom.WriteString(OutputString);
        }
        public string ReadString(ref string read, int timeout)
        {
            var rxed = mHidNativeCom.ReadString(timeout);
            // The result is stored in read and also returned. It is null on timeout or a failed
            // read; otherwise zero padding is stripped from both ends.
            read = rxed?.TrimStart(cNullChar).TrimEnd(cNullChar);
            return read;
        }

        public bool SetCurrentDevice(cZEDevice device)
        {
            // Closes any previous device first. If the open fails, mHidNativeCom becomes null.
            Shutdown();
            var info = new HidNativeInfo()
            {
                DevicePath = device.USBPath,
                Pid = (ushort)device.ProductID,
                Vid = (ushort)device.VendorID,
                TimeoutRead = cTimeoutRead,
            };
            var com = new HidNativeCom(info);
            if (com.Open())
            {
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

        public cZEDevices GetFoundDevices()
        {
            cZEDevices List = new cZEDevices();
            var helper = new ComHidNativeHelper();
            ushort PId = cPid;
            var array = helper.GetDevices(cVid, PId);
            foreach (var device in array)
            {
                var item = new cZEDevice();
                item.USBPath = device.DevicePath.ToString();
                item.SerialNo = "Serial" + Guid.NewGuid();
                item.CommMode = 0;
                item.ProductID = device.Pid;
                item.VendorID = device.Vid;
                item.VersionID = 4384;
                item.DeviceVersion = 1;
                List.Add(item);
            }
            // Returns null, not an empty list, when no device matches.
            if (List.Count <= 0)
            {
                return null;
            }

            return List;
        }
    }
}
