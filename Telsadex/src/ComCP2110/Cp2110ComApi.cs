/*
 * Static pass-throughs to the CP2110 HID-to-UART library. Each method hands its arguments
 * unchanged to the matching CP2110_DLL.Methods call and returns that call's int result unchanged,
 * so callers see the library's result codes directly. Devices are found by vid, pid and a device
 * number. HidUart_Open fills an IntPtr handle, which Close, IsOpened, Read, Write, CancelIo,
 * SetTimeouts and SetUartConfig then take as their first argument.
 */
using System;
using System.Text;
using SLAB_HID_TO_UART;

namespace Telsadex.ComCP2110
{
    /// <summary>
    /// The CP2110 library calls used here, handed on to the loaded overlay of CP2110_DLL.
    /// </summary>
    internal static class Cp2110ComApi
    {
        /// <summary>
        /// The three fields line up with the three values that HidUart_GetAttributes returns
        /// through its ref parameters.
        /// </summary>
        public struct HidAttribute
        {
            public ushort Vid;
            public ushort Pid;
            public ushort VersionNumber;
        }

        public static int HidUart_GetNumDevices(ref uint numDevices, ushort vid, ushort pid) { return CP2110_DLL.Methods.HidUart_GetNumDevices(ref numDevices, vid, pid); }
        public static int HidUart_GetString(uint deviceNum, ushort vid, ushort pid, StringBuilder deviceString, uint options) { return CP2110_DLL.Methods.HidUart_GetString(deviceNum, vid, pid, deviceString, options); }
        public static int HidUart_GetAttributes(uint deviceNum, ushort vid, ushort pid, ref ushort deviceVid, ref ushort devicePid, ref ushort deviceReleaseNumber) { return CP2110_DLL.Methods.HidUart_GetAttributes(deviceNum, vid, pid, ref deviceVid, ref devicePid, ref deviceReleaseNumber); }
        /// <summary>
        /// The device handle comes back through the ref parameter and not the return value, which
        /// carries only the library's result code.
        /// </summary>
        public static int HidUart_Open(ref IntPtr device, uint deviceNum, ushort vid, ushort pid) { return CP2110_DLL.Methods.HidUart_Open(ref device, deviceNum, vid, pid); }
        public static int HidUart_Close(IntPtr device) { return CP2110_DLL.Methods.HidUart_Close(device); }
        public static int HidUart_IsOpened(IntPtr device, ref int opened) { return CP2110_DLL.Methods.HidUart_IsOpened(device, ref opened); }
        /// <summary>
        /// The count of bytes actually read comes back through numBytesRead, so callers should take
        /// the received length from it and not from numBytesToRead.
        /// </summary>
        public static int HidUart_Read(IntPtr device, byte[] buffer, uint numBytesToRead, ref uint numBytesRead) { return CP2110_DLL.Methods.HidUart_Read(device, buffer, numBytesToRead, ref numBytesRead); }
        public static int HidUart_Write(IntPtr device, byte[] buffer, uint numBytesToWrite, ref uint numBytesWritten) { return CP2110_DLL.Methods.HidUart_Write(device, buffer, numBytesToWrite, ref numBytesWritten); }
        public static int HidUart_CancelIo(IntPtr device) { return CP2110_DLL.Methods.HidUart_CancelIo(device); }
        public static int HidUart_SetTimeouts(IntPtr device, uint readTimeout, uint writeTimeout) { return CP2110_DLL.Methods.HidUart_SetTimeouts(device, readTimeout, writeTimeout); }
        public static int HidUart_SetUartConfig(IntPtr device, uint baudRate, byte dataBits, byte parity, byte stopBits, byte flowControl) { return CP2110_DLL.Methods.HidUart_SetUartConfig(device, baudRate, dataBits, parity, stopBits, flowControl); }
    }
}
