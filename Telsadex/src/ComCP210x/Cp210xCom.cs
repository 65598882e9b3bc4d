/*
 * Drives a USB-to-UART bridge through the SiUSBXp native API using fixed 64-byte frames.
 * GetDevices enumerates attached devices by VID and PID and builds a Cp210xInfo for each. Open
 * finds the device whose device path matches the config, then applies baud rate, line control and
 * timeouts. WriteRead sends one frame and then waits for and reads one reply frame. The native
 * handle in mHandle is the shared state: it is non-zero only between a successful Open and Close,
 * and IsOpen reflects it.
 */
using System;
using System.Diagnostics;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text;
using SiUSBXp;

namespace Telsadex.ComCP210x
{
    internal class Cp210xCom
    {
        /// <summary>
        /// Size of every frame: writes are padded to this length, and reads wait until this many
        /// bytes are queued.
        /// </summary>
        private const uint cNumChars = 64;
        /// <summary>
        /// Upper bound in milliseconds for the polling loop in Read, measured with mStopwatch.
        /// </summary>
        private const int cReadWaitTime = 3000;
        private const int cLineControl = 0x0800;
        private const byte cFlush = 1;
        /// <summary>
        /// Queue status that Read's polling loop waits for, together with a full frame in the
        /// queue.
        /// </summary>
        private const uint cRxQueueReady = 2;
        /// <summary>
        /// Selectors passed to SI_GetProductString to choose which property string of a device is
        /// returned.
        /// </summary>
        private const uint cProductStringName = 0;
        private const uint cProductStringDevicePath = 2;
        private const uint cProductStringVid = 3;
        private const uint cProductStringPid = 4;
        /// <summary>
        /// Result codes compared against the native return values in Read's error switch.
        /// </summary>
        private const int cSuccess = 0;
        private const int cInvalidHandle = 1;
        private const int cSystemErrorCode = 12;
        private const int cReadTimedOut = 13;
        private const int cWriteTimedOut = 14;
        private const int cIoPending = 15;
        private const int cWaitTimeout = 258;
        /// <summary>
        /// Static cache of the last timeouts applied, shared by all instances, so SetTimeouts can
        /// skip redundant native calls.
        /// </summary>
        private static int mReadTimeout = 0;
        private static int mWriteTimeout = 0;
        private IntPtr mHandle;
        private Cp210xInfo mCp210xConfig = null;
        private System.Diagnostics.Stopwatch mStopwatch;

        public Cp210xCom(Cp210xInfo config)
        {
            mCp210xConfig = config;
            mHandle = IntPtr.Zero;
            mStopwatch = new Stopwatch();
            mStopwatch.Stop();
        }

        public bool IsOpen
        {
            get
            {
                return mHandle == IntPtr.Zero ? false : true;
            }
        }

        public Cp210xInfo Config
        {
            // Changing the config does not affect a handle that is already open; Open reads it
            // again only after Close.
            set { mCp210xConfig = value; }
        }

        /// <summary>
        /// Returns null when the device is not open, when the write returns non-zero, or when the
        /// read does not produce a full frame.
        /// </summary>
        public string WriteRead(string text)
        {
            string readString = null;

            if (IsOpen)
            {
                if (this.Write(text) == 0)
                {
                    readString = this.Read();
                }
            }
            return readString;
        }

        private int Write(string text)
        {
            uint numWritten = 0;
            // Text shorter than 64 bytes is zero-padded to 64; for example, "ID?" becomes 3 bytes
            // followed by 61 zero bytes. Only the first 64 bytes are ever passed to SI_Write.
            byte[] bytes = UTF8Encoding.UTF8.GetBytes(text);
            if (bytes.Length < cNumChars)
            {
                Array.Resize(ref bytes, (int)cNumChars);
            }
            // Both buffers are flushed first, so stale bytes from an earlier exchange cannot be
            // taken as this command's reply.
            SIUSBXP.SI_FlushBuffers(mHandle, cFlush, cFlush);
            int result = SIUSBXP.SI_Write(mHandle, bytes, cNumChars, ref numWritten, IntPtr.Zero);
            return result;
        }

        private string Read()
        {
            string s = null;
            int result = 0;
            uint queueSize = 0;
            uint bytesRead = 0;
            uint queueStatus = 0;
            byte[] buff = new byte[cNumChars];
            IntPtr overlappedEvent = IntPtr.Zero;

            mStopwatch.Restart();
            // Busy-polls without sleeping until the queue reports ready with at least 64 bytes, or
            // 3000 ms pass. If only 40 bytes arrive, the loop runs the full 3 s and then no read
            // is attempted.
            while (((queueStatus != cRxQueueReady) || (queueSize < cNumChars)) && (mStopwatch.ElapsedMilliseconds < cReadWaitTime))
            {
                result = SIUSBXP.SI_CheckRXQueue(mHandle, ref queueSize, ref queueStatus);
            }
            mStopwatch.Stop();

            // A partial frame is never read; its result is reported as pending instead.
            result = queueSize >= cNumChars ? SIUSBXP.SI_Read(mHandle, buff, cNumChars, ref bytesRead, overlappedEvent) : cIoPending;
            if (result == cSuccess)
            {
                // The whole 64-byte buffer is decoded, so the returned string keeps any trailing
                // '\0' characters that came with the frame.
                s = UTF8Encoding.UTF8.GetString(buff);
            }
            else
            {
                Marshal.GetLastWin32Error();
                switch (result)
                {
                    case cSystemErrorCode:
                    case cWriteTimedOut:
                        break;
                    case cInvalidHandle:
                        if (mHandle == IntPtr.Zero)
                        {
                            SIUSBXP.CloseHandle(overlappedEvent);
                            overlappedEvent = IntPtr.Zero;
                        }
                        break;
                    case cIoPending:
                        result = SIUSBXP.WaitForSingleObject(overlappedEvent, mCp210xConfig.TimeoutRead);
                        if ((result != 0) && (result == cWaitTimeout))
                        {
                            SIUSBXP.SI_CancelIo(mHandle);
                        }
                        break;
                    case cReadTimedOut:
                        SIUSBXP.SI_CancelIo(mHandle);
                        break;
                    default:
                        break;
                }
            }
            SIUSBXP.CloseHandle(overlappedEvent);
            return s;
        }

        public bool Open()
        {
            // An already open instance returns true without re-enumerating or reconfiguring the
            // device.
            if (!IsOpen)
            {
                IntPtr hOpen = IntPtr.Zero;

                uint numDevices = 0;
                SIUSBXP.SI_GetNumDevices(ref numDevices);
                // Each device is tried in index order. Any failed step closes that device's handle
                // and moves on to the next index. The first device that passes every step wins.
                for (uint index = 0; index < numDevices; index++)
                {
                    string productString = null;
                    IntPtr hOpenEach = IntPtr.Zero;
                    {   // devicepath check
                        StringBuilder productStr = new StringBuilder(512);
                        if (SIUSBXP.SI_GetProductString(index, productStr, cProductStringDevicePath) == 0)
                        {
                            productString = productStr.ToString();
                        }
                    }
                    // Only the device whose device path string exactly equals the configured
                    // DevicePath is considered.
                    if (productString == null || productString != mCp210xConfig.DevicePath)
                    {
                        continue;
                    }
                    {   // open
                        if (SIUSBXP.SI_Open(index, ref hOpenEach) != 0)
                        {
                            continue;
                        }
                    }
                    {   // baudrate
                        int result = SIUSBXP.SI_SetBaudRate(hOpenEach, (uint)mCp210xConfig.Baudrate);
                        if (result != 0)
                        {
                            SIUSBXP.SI_Close(hOpenEach);
                            continue;
                        }
                    }
                    {   // linecontrol
                        int result = SIUSBXP.SI_SetLineControl(hOpenEach, (ushort)mCp210xConfig.LineControl);
                        if (result != 0)
                        {
                            SIUSBXP.SI_Close(hOpenEach);
                            continue;
                        }
                    }
                    {   // timeout
                        // The configured read timeout is passed for both the read and write
                        // timeouts.
                        int result = SetTimeouts(mCp210xConfig.TimeoutRead, mCp210xConfig.TimeoutRead);
                        if (result != 0)
                        {
                            SIUSBXP.SI_Close(hOpenEach);
                            continue;
                        }
                    }
                    {   // success! => cache
                        hOpen = hOpenEach;
                        break;
                    }
                }
                // Stays IntPtr.Zero if no device matched or every match failed, so IsOpen then
                // returns false.
                mHandle = hOpen;
            }
            return IsOpen;
        }

        public bool Close()
        {
            bool ok = false;
            if (IsOpen)
            {
                int result = SIUSBXP.SI_Close(mHandle);
                // The handle is cleared even if SI_Close fails, so a later Open will enumerate
                // again.
                mHandle = IntPtr.Zero;
                ok = (result == cSuccess);
            }
            return ok;
        }

        /// <summary>
        /// Only devices for which all the product string lookups succeed and whose VID and PID
        /// match are returned. The baudrate, timeout and linectrl arguments are copied unchanged
        /// into each result.
        /// </summary>
        public static Cp210xInfo[] GetDevices(ushort vid, ushort pid, int baudrate, int timeout, int linectrl)
        {
            List<Cp210xInfo> devs = new List<Cp210xInfo>();

            uint numDevices = 0;
            SIUSBXP.SI_GetNumDevices(ref numDevices);
            for (uint index = 0; index < numDevices; index++)
            {
                StringBuilder productStr = new StringBuilder(512);
                if (SIUSBXP.SI_GetProductString(index, productStr, cProductStringName) == 0)
                {   // name check
                    String name = productStr.ToString();
                    int i = name.IndexOf("|");
                    if (i > 2)
                    {
                        name = name.Remove(i, name.Length - i);
                    }

                    // vid check
                    productStr = new StringBuilder(512);
                    if (SIUSBXP.SI_GetProductString(index, productStr, cProductStringVid) == 0)
                    {
                        // The VID string is parsed as hexadecimal, so "1A2B" becomes 0x1A2B, which
                        // is 6699. Convert.ToUInt16 throws if the text is not valid hex or exceeds
                        // 0xFFFF.
                        UInt16 cur_vid = Convert.ToUInt16(productStr.ToString(), 16);
                        if (cur_vid == vid)
                        {   // pid check
                            productStr = new StringBuilder(512);
                            if (SIUSBXP.SI_GetProductString(index, productStr, cProductStringPid) == 0)
                            {
                                // The PID is parsed the same way as the VID, as hexadecimal into
                                // 16 bits.
                                UInt16 cur_pid = Convert.ToUInt16(productStr.ToString(), 16);
                                if (cur_pid == pid)
                                {
                                    // devpath
                                    productStr = new StringBuilder(512);
                                    if (SIUSBXP.SI_GetProductString(index, productStr, cProductStringDevicePath) == 0)
                                    {
                                        string devpath = productStr.ToString();

                                        devs.Add(new Cp210xInfo() { Vid = cur_vid, Pid = cur_pid, DevicePath = devpath, Baudrate = baudrate, TimeoutRead = timeout, LineControl = linectrl });
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return devs.ToArray();
        }

        private static int SetTimeouts(int readtimeout, int writetimeout)
        {
            int result = -1; // fail
            // Calls the native API only when either value differs from the cached pair; otherwise
            // it reports success (0) without any device call.
            if ((mReadTimeout != readtimeout) || (mWriteTimeout != writetimeout))
            {
                mReadTimeout = readtimeout;
                mWriteTimeout = writetimeout;
                result = SIUSBXP.SI_SetTimeouts((uint)readtimeout, (uint)writetimeout);
            }
            else
            {
                result = 0; // success
            }
            return result;
        }
    }
}
