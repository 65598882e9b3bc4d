using System;
using System.Diagnostics;
using System.Globalization;
using System.Text;
using RenlaTia.LansaTor;
using SiUSBXp;

namespace RenlaTia
{
    /// <summary>
    /// Access to heads behind a CP210x USB to UART bridge (SiUSBXp.dll). Requests and replies are
    /// 64-byte frames, requests padded with NUL.
    /// </summary>
    public class cZEUSBCP210xIO
    {
        private const int cFrameLength = 64;
        private const ushort cLineControl8N1 = 0x0800;
        private const byte cFlush = 1;
        private const uint cRxQueueReady = 2;
        private const uint cProductStringDevicePath = 2;
        private const uint cProductStringVid = 3;
        private const uint cProductStringPid = 4;
        private const int cSuccess = 0;
        private const char cNullChar = '\0';

        private int mBaudRate;
        private int mReadWriteTimeout;
        private USBHIDIO mUSBHIDIO;
        private IntPtr mDeviceHandle;
        private string mCurrentPath;
        private ASCIIEncoding mEncoding;

        public cZEUSBCP210xIO(int BaudRate, int ReadWriteTimeout, USBHIDIO USBHidIO)
        {
            mBaudRate = BaudRate;
            mReadWriteTimeout = ReadWriteTimeout;
            mUSBHIDIO = USBHidIO;
            mDeviceHandle = IntPtr.Zero;
            mEncoding = new ASCIIEncoding();
        }

        /// <summary>
        /// Accepted vendor ids; a device matches when its VID is one of them.
        /// </summary>
        public int[] VendorID { get; set; }

        /// <summary>
        /// Accepted product ids; a device matches when its PID is one of them.
        /// </summary>
        public int[] ProductID { get; set; }

        public int[] VersionNo { get; set; }

        /// <summary>
        /// Opens the bridge whose device path is the device's USBPath and sets baud rate, 8N1 and
        /// the timeouts. Any device open before is closed first.
        /// </summary>
        public bool SetCurrentDevice(cZEDevice Device)
        {
            Shutdown();
            uint numDevices = 0;
            SIUSBXP.SI_GetNumDevices(ref numDevices);
            for (uint index = 0; index < numDevices; index++)
            {
                if (GetProductString(index, cProductStringDevicePath) != Device.USBPath)
                {
                    continue;
                }
                IntPtr handle = IntPtr.Zero;
                if (SIUSBXP.SI_Open(index, ref handle) != cSuccess)
                {
                    continue;
                }
                if ((SIUSBXP.SI_SetBaudRate(handle, (uint)mBaudRate) == cSuccess)
                    && (SIUSBXP.SI_SetLineControl(handle, cLineControl8N1) == cSuccess)
                    && (SIUSBXP.SI_SetTimeouts((uint)mReadWriteTimeout, (uint)mReadWriteTimeout) == cSuccess))
                {
                    mDeviceHandle = handle;
                    mCurrentPath = Device.USBPath;
                    break;
                }
                SIUSBXP.SI_Close(handle);
            }

            if (mDeviceHandle != IntPtr.Zero)
            {
                try
                {
                    // Removal and arrival of the bridge are reported through USBHIDIO's window.
                    mUSBHIDIO.RegisterCP210xDeviceForHidNotification(Device);
                }
                catch (DllNotFoundException)
                {
                }
                catch (EntryPointNotFoundException)
                {
                }
            }
            return (mDeviceHandle != IntPtr.Zero);
        }

        /// <summary>
        /// Sends the text NUL-padded to one 64-byte frame; returns the library status (0 is
        /// success).
        /// </summary>
        public object WriteString(string OutputString, cZEDevice Device)
        {
            byte[] bytes = mEncoding.GetBytes(OutputString);
            if (bytes.Length < cFrameLength)
            {
                Array.Resize(ref bytes, cFrameLength);
            }
            return Write(bytes, Device);
        }

        /// <summary>
        /// Waits up to ReadFileTimeOut milliseconds for one 64-byte frame; on success the NUL
        /// padding is trimmed off and true returned, otherwise the string stays as it was.
        /// </summary>
        public bool ReadString(ref string StringThatWasRead, cZEDevice Device, int ReadFileTimeOut)
        {
            byte[] buffer = new byte[cFrameLength];
            bool bRet = ReadBinary(ref buffer, Device, ReadFileTimeOut);
            if (bRet)
            {
                StringThatWasRead = mEncoding.GetString(buffer).Trim(cNullChar);
            }
            return bRet;
        }

        /// <summary>
        /// Writes the bytes as they are, or with blnPadTo64Bytes padded with NUL up to a whole
        /// number of 64-byte frames; returns the library status (0 is success).
        /// </summary>
        public int WriteByteArray(byte[] writeBuffer, cZEDevice Device, bool blnPadTo64Bytes)
        {
            byte[] bytes = writeBuffer;
            if (blnPadTo64Bytes && (bytes.Length % cFrameLength) != 0)
            {
                bytes = new byte[(bytes.Length / cFrameLength + 1) * cFrameLength];
                Array.Copy(writeBuffer, bytes, writeBuffer.Length);
            }
            return Write(bytes, Device);
        }

        /// <summary>
        /// Fills readBuffer when that many bytes arrive within ReadFileTimeOut milliseconds.
        /// </summary>
        public bool ReadBinary(ref byte[] readBuffer, cZEDevice Device, int ReadFileTimeOut)
        {
            if (!IsCurrent(Device))
            {
                return false;
            }
            uint queueSize = 0;
            uint queueStatus = 0;
            Stopwatch stopwatch = Stopwatch.StartNew();
            do
            {
                SIUSBXP.SI_CheckRXQueue(mDeviceHandle, ref queueSize, ref queueStatus);
            } while (((queueStatus != cRxQueueReady) || (queueSize < readBuffer.Length))
                && (stopwatch.ElapsedMilliseconds < ReadFileTimeOut));

            uint bytesRead = 0;
            if ((queueSize < readBuffer.Length)
                || (SIUSBXP.SI_Read(mDeviceHandle, readBuffer, (uint)readBuffer.Length, ref bytesRead, IntPtr.Zero) != cSuccess))
            {
                return false;
            }
            return (bytesRead == readBuffer.Length);
        }

        /// <summary>
        /// Lists every bridge whose VID and PID are among VendorID and ProductID; an empty list
        /// when there is none.
        /// </summary>
        public cZEDevices GetFoundDevices()
        {
            cZEDevices foundDevices = new cZEDevices();
            uint numDevices = 0;
            SIUSBXP.SI_GetNumDevices(ref numDevices);
            for (uint index = 0; index < numDevices; index++)
            {
                int vid = ParseHex(GetProductString(index, cProductStringVid));
                int pid = ParseHex(GetProductString(index, cProductStringPid));
                string path = GetProductString(index, cProductStringDevicePath);
                if ((VendorID != null) && (Array.IndexOf(VendorID, vid) >= 0)
                    && (ProductID != null) && (Array.IndexOf(ProductID, pid) >= 0)
                    && !string.IsNullOrEmpty(path))
                {
                    cZEDevice device = new cZEDevice();
                    device.USBPath = path;
                    device.SerialNo = "Serial" + index.ToString();
                    device.CommMode = (int)ZEDeviceCommMode.eUSBCP210x;
                    // Heads behind the CP210x bridge are 1110s.
                    device.VersionID = 0x1110;
                    device.VendorID = vid;
                    device.ProductID = pid;
                    foundDevices.Add(device);
                }
            }
            return foundDevices;
        }

        /// <summary>
        /// Closes the open bridge.
        /// </summary>
        public void Release()
        {
            Shutdown();
        }

        private void Shutdown()
        {
            if (mDeviceHandle != IntPtr.Zero)
            {
                SIUSBXP.SI_Close(mDeviceHandle);
                mDeviceHandle = IntPtr.Zero;
                mCurrentPath = null;
            }
        }

        /// <summary>
        /// Opens the given device when another one (or none) is open.
        /// </summary>
        private bool IsCurrent(cZEDevice Device)
        {
            if ((mDeviceHandle == IntPtr.Zero) || (mCurrentPath != Device.USBPath))
            {
                SetCurrentDevice(Device);
            }
            return (mDeviceHandle != IntPtr.Zero);
        }

        private int Write(byte[] bytes, cZEDevice Device)
        {
            if (!IsCurrent(Device))
            {
                return -1;
            }
            uint numWritten = 0;
            // Leftover bytes are flushed so they are not taken for the reply to this write.
            SIUSBXP.SI_FlushBuffers(mDeviceHandle, cFlush, cFlush);
            return SIUSBXP.SI_Write(mDeviceHandle, bytes, (uint)bytes.Length, ref numWritten, IntPtr.Zero);
        }

        private string GetProductString(uint index, uint flags)
        {
            StringBuilder productString = new StringBuilder(512);
            if (SIUSBXP.SI_GetProductString(index, productString, flags) != cSuccess)
            {
                return null;
            }
            return productString.ToString();
        }

        private int ParseHex(string text)
        {
            int value;
            if (!int.TryParse(text, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out value))
            {
                return -1;
            }
            return value;
        }
    }
}
