using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Telsadex.ComCP210x;

namespace Telsadex.ComCP2110
{
    /// <summary>
    /// Owns one HID-to-UART handle. IsOpen asks the library on each call, so a device that has
    /// dropped reads as closed even while the handle is non-zero.
    /// </summary>
    internal class Cp2110Com
    {
        private IntPtr mHandle;
        private Cp2110Info mCp2110Info;
        private System.Threading.WaitCallback mWaitCallbackListenReport;
        private bool mListenEnabled;
        /// <summary>
        /// Volatile because Close spins on this flag from another thread while the listener loop
        /// clears it.
        /// </summary>
        private volatile bool mIsListening;
        #region "Events"
        public event System.Action<object, string> EventDataRead;
        #endregion "Events"

        public Cp2110Com(Cp2110Info info)
        {
            mCp2110Info = info;
            mHandle = IntPtr.Zero;
        }

        /// <summary>
        /// Gets an indication whether the device has been opened.
        /// </summary>
        public bool IsOpen
        {
            get
            {
                return GetIsOpened();
            }
        }

        /// <summary>
        /// Writes and then reads  string from the interface.
        /// </summary>
        /// <param name="text">The string to write.</param>
        /// <returns>The string read or null if the write or read failed.</returns>
        public string WriteRead(string text)
        {
            string readString = null;
            if (IsOpen)
            {
                this.Write(text);
                readString = this.Read();
                // Cancels any transfer still pending on the handle after the read, before the next
                // exchange starts.
                this.CancelIo();
            }
            return readString;
        }

        /// <summary>
        /// Writes a string to the interface.
        /// </summary>
        /// <param name="text">The string to write.</param>
        /// <returns>TRUE if the write completed successfully otherwise FALSE.</returns>
        public bool WriteOnly(string text)
        {
            return this.Write(text);
        }

        private bool Write(string text)
        {
            uint numBytesWritten = 0;

            byte[] bytes = System.Text.ASCIIEncoding.ASCII.GetBytes(text);
            int result = Cp2110ComApi.HidUart_Write(mHandle, bytes, (uint)bytes.Length, ref numBytesWritten);

            return (result == 0); // HID_UART_SUCCESS
        }

        /// <summary>
        /// Reads a string from the interface.
        /// </summary>
        /// <returns>The string or null if the read failed.</returns>
        private string Read()
        {
            uint bytesRead = 0;
            // Replies are fixed 64-byte frames. A shorter read counts as a failure and returns
            // null.
            byte[] readBuffer = new byte[64];
            int result = Cp2110ComApi.HidUart_Read(mHandle, readBuffer, (uint)readBuffer.Length, ref bytesRead);
            if ((result != 0) || (bytesRead != readBuffer.Length)) // HID_UART_SUCCESS=0
            {
                return null;
            }
            // The whole buffer is decoded, so a reply is always 64 characters, including any
            // trailing padding bytes.
            return System.Text.ASCIIEncoding.ASCII.GetString(readBuffer);
        }

        /// <summary>
        /// Starts listener thread.
        /// </summary>
        public void Listen()
        {
            mListenEnabled = true;
            System.Threading.ThreadPool.QueueUserWorkItem(Listen);
        }

        /// <summary>
        /// Runs on a thread-pool thread. mIsListening keeps a second queued call from starting
        /// another loop. Each reply is handed to its own work item, so slow event handlers do not
        /// hold up reading.
        /// </summary>
        private void Listen(object obj)
        {
            if (mWaitCallbackListenReport == null)
            {
                mWaitCallbackListenReport = ReportListenRead;
            }

            if (!mIsListening)
            {
                // Set before the loop so that Close waits for the loop to finish.
                mIsListening = mListenEnabled;
                while (mListenEnabled)
                {
                    string value = Read();
                    CancelIo();
                    if (value != null)
                    {
                        System.Threading.ThreadPool.QueueUserWorkItem(mWaitCallbackListenReport, value);
                    }
                }
                // Cleared only after the loop exits, which ends the wait in Close.
                mIsListening = false;
            }
        }

        /// <summary>
        /// Reports EventDataRead via threadpool
        /// </summary>
        /// <param name="obj">The string to report</param>
        private void ReportListenRead(object obj)    // WaitCallback
        {
            // Replies already queued when listening is switched off are dropped, not reported.
            if (mListenEnabled)
            {
                if (EventDataRead != null)
                {
                    EventDataRead(this, obj as string);
                }
            }
        }

        /// <summary>
        /// Opens the CP2110 device for communication.
        /// </summary>
        /// <returns>TRUE if the device was opened otherwise FALSE.</returns>
        public bool Open()
        {
            bool ok = false;

            if (!IsOpen)
            {
                IntPtr handle = IntPtr.Zero;
                try
                {
                    uint numDevices = 0;
                    // Enumeration is filtered by VID/PID. String index 3 holds the device path,
                    // the same index GetDevices reads it from.
                    if (Cp2110ComApi.HidUart_GetNumDevices(ref numDevices, mCp2110Info.Vid, mCp2110Info.Pid) == 0)
                    {   // look for specific device path
                        for (uint index = 0; index < numDevices; index++)
                        {
                            StringBuilder serial = new StringBuilder(512);
                            const uint cSerialStringIndex = 3;
                            if ((Cp2110ComApi.HidUart_GetString(index, mCp2110Info.Vid, mCp2110Info.Pid, serial, cSerialStringIndex) == 0) 
                                && (serial.ToString() == mCp2110Info.DevicePath))
                            {
                                handle = IntPtr.Zero;
                                if ((Cp2110ComApi.HidUart_Open(ref handle, index, mCp2110Info.Vid, mCp2110Info.Pid) == 0)
                                    && (Cp2110ComApi.HidUart_SetUartConfig(handle, mCp2110Info.BaudRate, mCp2110Info.DataBits, mCp2110Info.Parity, mCp2110Info.StopBits, mCp2110Info.FlowControl) == 0)
                                    && (Cp2110ComApi.HidUart_SetTimeouts(handle, mCp2110Info.TimeoutRead, mCp2110Info.TimeoutRead) == 0))
                                {
                                    mHandle = handle;   // main handle
                                    ok = true;
                                }
                            }
                        }
                    }
                    // Closes a handle that was opened but not fully configured. On success the
                    // handle is also mHandle and must stay open.
                    if (!ok && handle != IntPtr.Zero)
                    {   // close device-specific open
                        Close(ref handle);
                    }
                }
                catch
                {
                    if (handle != IntPtr.Zero)
                    {   // close device-specific open
                        Close(ref handle);
                    }
                }
            }
            return ok;
        }

        /// <summary>
        /// Closes the CP2110 device.
        /// </summary>
        public bool Close()
        {
            return Close(ref mHandle);
        }

        private bool Close(ref IntPtr handle)
        {
            bool ok = false;
            if (handle != IntPtr.Zero)
            {
                // Stops the listener and waits for it, so the loop never reads from a handle that
                // is being closed.
                if (mListenEnabled)
                {
                    mListenEnabled = false;
                    while (mIsListening) ;  // wait for listenthread completion
                }
                ok = (Cp2110ComApi.HidUart_Close(handle) == 0);
                // Zeroed even when the close call fails, so IsOpen reports false afterwards.
                handle = IntPtr.Zero;
            }
            return ok;
        }

        public bool CancelIo()
        {
            return (mHandle == IntPtr.Zero ? false : Cp2110ComApi.HidUart_CancelIo(mHandle) == 0);
        }

        /// <summary>
        /// Check device open
        /// </summary>
        private bool GetIsOpened()
        {
            bool ok = false;
            if (mHandle != IntPtr.Zero)
            {
                int opened = 0;
                // Open only when the call succeeds and the device also reports itself opened.
                ok = ((mHandle == IntPtr.Zero ? false : Cp2110ComApi.HidUart_IsOpened(mHandle, ref opened) == 0) && (opened != 0));
            }
            return ok;
        }
    }

    /// <summary>
    /// Enumerates the attached CP2110 devices.
    /// </summary>
    internal class Cp2110ComApiHelper
    {
        private const int cSerialStringLength = 8;
        /// <summary>
        /// Only devices reporting exactly this release number are listed.
        /// </summary>
        private const ushort cVersionNumber = 0x0100;  // Binary coded decimal device release number
        private const string cHexNumbers = "0123456789ABCDEF";

        public Cp2110ComApiHelper()
        { }

        /// <summary>
        /// Gets an array of CP2110 devices matching the specified VID and PID.
        /// </summary>
        /// <param name="vid">The desired VID.</param>
        /// <param name="pid">The desired PID.</param>
        /// <returns>An array of CP2110 devices.</returns>
        public Cp2110Info[] GetDevices(ushort vid, ushort pid)
        {
            List<Cp2110Info> devices = new List<Cp2110Info>();
            uint numDevices = 0;

            if (Cp2110ComApi.HidUart_GetNumDevices(ref numDevices, vid, pid) == 0)
            {
                for (uint index = 0; index < numDevices; index++)
                {
                    Cp2110ComApi.HidAttribute dev;
                    dev = new Cp2110ComApi.HidAttribute();
                    if ((Cp2110ComApi.HidUart_GetAttributes(index, vid, pid, ref dev.Vid, ref dev.Pid, ref dev.VersionNumber) == 0)
                            && (dev.VersionNumber == cVersionNumber))
                    {   // base serial string
                        StringBuilder serial = new StringBuilder(512);
                        // String index 4 must be an 8-character uppercase hex serial. For example
                        // "00A1B2C3" passes, while "00A1B2C" (7 characters) and "00a1b2c3"
                        // (lowercase) fail.
                        const uint cSerialStringIndex = 4;
                        if ((Cp2110ComApi.HidUart_GetString(index, vid, pid, serial, cSerialStringIndex) == 0) 
                            && IsValidSerialString(serial.ToString()))
                        {   // device path
                            serial = new StringBuilder(512);
                            const uint cSerialStringIndexForDevPath = 3;
                            if (Cp2110ComApi.HidUart_GetString(index, vid, pid, serial, cSerialStringIndexForDevPath) == 0)
                            {
                                // Only path, VID and PID are filled in. Serial settings and
                                // timeouts must be set before Open.
                                Cp2110Info info = new Cp2110Info { DevicePath = serial.ToString(), Vid = dev.Vid, Pid = dev.Pid };
                                devices.Add(info);
                            }
                        }
                    }
                }
            }
            return devices.ToArray();
        }

        // check a valid serial string
        private bool IsValidSerialString(string serial)
        {
            // A wrong length or null yields -1. Otherwise every one of the 8 characters must be in
            // cHexNumbers.
            return (serial != null && serial.Length == cSerialStringLength ? serial.Where(x => cHexNumbers.LastIndexOf(x) >= 0).Count() : -1) >= cSerialStringLength;
        }
    }
}
