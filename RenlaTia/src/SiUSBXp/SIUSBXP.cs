using System;
using System.Runtime.InteropServices;
using System.Text;

namespace SiUSBXp
{
    /// <summary>
    /// The SiUSBXp.dll calls (CP210x USB to UART bridge) and the two kernel32 calls used with its
    /// overlapped reads. Every SI_ call returns 0 on success.
    /// </summary>
    public static class SIUSBXP
    {
        [DllImport("SiUSBXp.dll")]
        public static extern int SI_GetNumDevices(ref uint lpdwNumDevices);

        /// <summary>
        /// dwFlags: 0 product name, 2 device path, 3 VID, 4 PID (the ids as hex text).
        /// </summary>
        [DllImport("SiUSBXp.dll")]
        public static extern int SI_GetProductString(uint dwDeviceNum, StringBuilder lpvDeviceString, uint dwFlags);

        [DllImport("SiUSBXp.dll")]
        public static extern int SI_Open(uint dwDevice, ref IntPtr cyHandle);

        [DllImport("SiUSBXp.dll")]
        public static extern int SI_Close(IntPtr cyHandle);

        [DllImport("SiUSBXp.dll")]
        public static extern int SI_Read(IntPtr cyHandle, byte[] lpBuffer, uint dwBytesToRead, ref uint lpdwBytesReturned, IntPtr o);

        [DllImport("SiUSBXp.dll")]
        public static extern int SI_Write(IntPtr cyHandle, byte[] lpBuffer, uint dwBytesToWrite, ref uint lpdwBytesWritten, IntPtr o);

        [DllImport("SiUSBXp.dll")]
        public static extern int SI_CancelIo(IntPtr cyHandle);

        [DllImport("SiUSBXp.dll")]
        public static extern int SI_FlushBuffers(IntPtr cyHandle, byte FlushTransmit, byte FlushReceive);

        /// <summary>
        /// Library-wide, no handle: applies to every device opened afterwards.
        /// </summary>
        [DllImport("SiUSBXp.dll")]
        public static extern int SI_SetTimeouts(uint dwReadTimeout, uint dwWriteTimeout);

        /// <summary>
        /// lpdwQueueStatus: 0 empty, 1 overrun, 2 ready.
        /// </summary>
        [DllImport("SiUSBXp.dll")]
        public static extern int SI_CheckRXQueue(IntPtr cyHandle, ref uint lpdwNumBytesInQueue, ref uint lpdwQueueStatus);

        [DllImport("SiUSBXp.dll")]
        public static extern int SI_SetBaudRate(IntPtr cyHandle, uint dwBaudRate);

        /// <summary>
        /// wLineControl: bits 8-11 data bits, bits 4-7 parity, bits 0-3 stop bits (0x0800 is 8N1).
        /// </summary>
        [DllImport("SiUSBXp.dll")]
        public static extern int SI_SetLineControl(IntPtr cyHandle, ushort wLineControl);

        [DllImport("kernel32.dll", SetLastError = true)]
        public static extern bool CloseHandle(IntPtr hObject);

        [DllImport("kernel32.dll", SetLastError = true)]
        public static extern int WaitForSingleObject(IntPtr hHandle, int dwMilliseconds);
    }
}
