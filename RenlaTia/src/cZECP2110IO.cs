using System;
using System.Collections;
using System.Text;
using static SLAB_HID_TO_UART.CP2110_DLL;

namespace RenlaTia
{
    /// <summary>
    /// Note that this class assumes that the connection mode of the USB device is set to HID.
    /// </summary>
    public class cZECP2110IO
    {
        private struct HidAttribute
        {
            public int Size;
            public ushort Vid;
            public ushort Pid;
            public ushort VersionNumber;
        }

        private const ushort cPid = 0x07F8;
        private const ushort cVid = 0x1771;
        private const uint cBaudRate = 115200;

        //Configuration Parameters for UART communication through COM Port
        private const byte cDataBits = 0x03; //8 bits per byte
        private const byte cParity = 0;
        private const byte cStopBits = 0;
        private const byte cFlowControl = 0;
        
        private const char cTerminatorChar = ':';
        private const string cTerminator = ":";
        private const char cNullChar = '\0';

        /// <summary>
        /// Used for both read and write timeouts in milliseconds, so a blocking read waits at most
        /// 1.5 seconds.
        /// </summary>
        private const int cReadWriteTimeout = 1500;

        private IntPtr mDeviceHandle;
        private ASCIIEncoding mEncoding;
        private ushort mPid, mVid;

        /// <summary>
        /// Constructor
        /// </summary>
        public cZECP2110IO()
        {
            mDeviceHandle = IntPtr.Zero;
            mEncoding = new ASCIIEncoding();
        }

        /// <summary>
        /// Opens stream to USB HID device
        /// </summary>
        /// <param name="device">The USB Device associated with the slotcar to open the stream to</param>
        /// <returns>True if stream was opened successfully, false otherwise</returns>
        private bool Open(cZEDevice device)
        {
            bool bReturnValue = false;
            if (device != null)
            {
                if (device.USBPath != null && device.USBPath != string.Empty)
                {
                    try
                    {
                        uint uiNumConnectedDevices = 0;

                        // The casts keep only the low 16 bits of the device's int IDs.
                        mPid = (ushort)device.ProductID;
                        mVid = (ushort)device.VendorID;
                        int result = Methods.HidUart_GetNumDevices(ref uiNumConnectedDevices, mVid, mPid);
                        if (result == (int)HidUartStatus.HID_UART_SUCCESS)
                        {
                            //First we need to close all open connections
                            Shutdown();

                            //Find out which device has matches with the given vid/pid
                            for (uint uiDeviceIndex = 0; uiDeviceIndex < uiNumConnectedDevices; uiDeviceIndex++)
                            {
                                // Each successful open overwrites mDeviceHandle, so a handle that
                                // does not match the requested path must be closed before the next
                                // index is tried.
                                result = Methods.HidUart_Open(ref mDeviceHandle, uiDeviceIndex, mVid, mPid);
                                if (result == (int)HidUartStatus.HID_UART_SUCCESS)
                                {
                                    //Valid combination of vid/pid is found. Check if the USB path contains the given usb path
                                    StringBuilder sbOpenedPath = new StringBuilder(512);
                                    result = Methods.HidUart_GetOpenedString(mDeviceHandle, sbOpenedPath, (uint)HidStringOption.HID_UART_OPENED_PATH_STR);
                                    if (result == (int)HidUartStatus.HID_UART_SUCCESS)
                                    {
                                        string strOpenedPath = sbOpenedPath.ToString();
                                        // Several bridge chips can share one vid/pid pair; the
                                        // opened path is the only thing that picks the requested
                                        // device.
                                        if (strOpenedPath == device.USBPath)
                                        {
                                            //Configure device as uart
                                            result = Methods.HidUart_SetUartConfig(mDeviceHandle, cBaudRate, cDataBits, cParity, cStopBits, cFlowControl);
                                            // A break leaves bReturnValue false, so the finally
                                            // block closes the half-configured handle instead of
                                            // leaving it open.
                                            if (result != (int)HidUartStatus.HID_UART_SUCCESS)
                                            {
                                                break;
                                            }

                                            //Set timeouts
                                            result = Methods.HidUart_SetTimeouts(mDeviceHandle, cReadWriteTimeout, cReadWriteTimeout);
                                            if (result != (int)HidUartStatus.HID_UART_SUCCESS)
                                            {
                                                break;
                                            }

                                            bReturnValue = true;
                                            break;
                                        }
                                        else
                                        {
                                            // Closing here releases the handle before the loop
                                            // reopens the next index into the same field.
                                            Shutdown();
                                        }
                                    }
                                }
                                //else we cannot continue this with this specific index
                            }
                        }
                    }
                    catch
                    {
                    }
                    finally
                    {
                        // Every failing path, including exceptions swallowed above, ends here, so
                        // the handle is never left open unless true is returned.
                        if (!bReturnValue)
                        {
                            Shutdown();
                        }
                    }
                }
            }

            return bReturnValue;
        }

        /// <summary>
        /// Read next string from serial port (if proper termination is detected)
        /// </summary>
        /// <param name="StringThatWasRead">when this function returns true, the string that was read</param>
        /// <returns>True if serial port contains properly terminated string waiting to be read, false otherwise</returns>
        public bool ReadString(ref string StringThatWasRead)
        {
            int iCommStatus = 0;
            bool bRet = false;

            //USB packets have 64 bytes
            byte[] buffer = new byte[64];
            uint iNumBytesRead = 0;

            //It would be nice if we could read as many packets as possible and save the results in some circular
            //buffer, but since we don't know the structure of the data that is sent to us, we just have to hope that
            //the whole string is send in one packet without any invalid data.
            //HidUart_Read seems to be blocking my default. 
            iCommStatus = Methods.HidUart_Read(mDeviceHandle, buffer, (uint)buffer.Length, ref iNumBytesRead);
            if ((iCommStatus == (int)HidUartStatus.HID_UART_SUCCESS)
                && (iNumBytesRead == (uint)buffer.Length))
            {
                // The reply is decoded only when a full 64-byte packet arrives; a shorter read
                // returns false and leaves the caller's string untouched.
                string strInput = mEncoding.GetString(buffer);
                // Unused bytes in the packet stay zero, so trimming NUL characters strips the
                // padding left after a reply shorter than 64 bytes.
                StringThatWasRead = strInput.Trim(cNullChar);
                bRet = true;
            }

            return bRet;
        }

        /// <summary>
        /// Write command to serial port
        /// </summary>
        /// <param name="OutputString">The command to send</param>
        /// <returns>Status of the I/O operation (can be success, timeout or error)</returns>
        public object WriteString(string OutputString)
        {
            int iCommStatus = 0;

            //Add the terminator so slot car understands what we mean: we are done typing the command
            string strCommand = OutputString + cTerminator;
            // ASCIIEncoding replaces characters outside 7-bit ASCII with '?', so such text is not
            // sent as written.
            byte[] outputBuffer = mEncoding.GetBytes(strCommand);

            uint iNumBytesWritten = 0;

            //Do the actual write to the serial port
            iCommStatus = Methods.HidUart_Write(mDeviceHandle,
                                                    outputBuffer,
                                                    (uint)outputBuffer.Length,
                                                    ref iNumBytesWritten);
            // The status is returned boxed as an int; iNumBytesWritten is not checked, so a
            // partial write still reports the library status only.
            return iCommStatus;
        }

        public bool CancelIo()
        {
            bool bRet = false;

            // With no open handle nothing is cancelled and false is returned.
            if (mDeviceHandle != IntPtr.Zero)
            {
                int iCommStatus = Methods.HidUart_CancelIo(mDeviceHandle);
                bRet = (iCommStatus == (int)HidUartStatus.HID_UART_SUCCESS);
            }

            return bRet;
        }

        /// <summary>
        /// Sets the current USB slot car (or any other device for that matter)
        /// This function initializes the serial port and opens it. 
        /// </summary>
        /// <param name="device">The device to open a stream to</param>
        /// <returns>True if stream was opened successfully, false otherwise</returns>
        public bool SetCurrentDevice(cZEDevice device)
        {
            return Open(device);
        }

        /// <summary>
        /// Close the serial port
        /// </summary>
        public void Shutdown()
        {
            // Resetting the handle to zero lets Shutdown be called repeatedly and lets CancelIo
            // detect the closed state.
            if (mDeviceHandle != IntPtr.Zero)
            {
                Methods.HidUart_Close(mDeviceHandle);
                mDeviceHandle = IntPtr.Zero;
            }
        }

        /// <summary>
        /// Gets names of all serial ports associated with USB devices
        /// </summary>
        /// <returns>Array of serial port names associated with USB devices</returns>
        public cZEDevices GetFoundDevices()
        {
            // Only devices with this class's fixed vendor and product IDs are listed.
            cZEDevices foundDevices = new cZEDevices();
            cZEDevice[] HidDevices = GetDevices(cVid, cPid);

            if (HidDevices != null)
            {
                foreach (cZEDevice HidDevice in HidDevices)
                {
                    foundDevices.Add(HidDevice);
                }
            }

            // Like GetDevices, no matches gives null instead of an empty collection.
            if (foundDevices.Count > 0)
            {
                return foundDevices;
            }

            return null;
        }

        /// <summary>
        /// Find HID devices
        /// </summary>
        /// <param name="vid">Vendor ID</param>
        /// <param name="pid">Product ID</param>
        /// <returns>Array of HID devices (null if no devices are found)</returns>
        private cZEDevice[] GetDevices(ushort vid, ushort pid)
        {
            ArrayList arlHidDevices = new ArrayList();
            uint uiNumConnectedDevices = 0;
            int res = Methods.HidUart_GetNumDevices(ref uiNumConnectedDevices, vid, pid);
            if (res == (int)(HidUartStatus.HID_UART_SUCCESS))
            {
                // Enumeration opens each device into mDeviceHandle, so a connection that is
                // already open is closed and lost when devices are listed.
                Shutdown();
                for (uint i = 0; i < uiNumConnectedDevices; i++)
                {
                    HidAttribute hidAttribute = new HidAttribute();
                    res = Methods.HidUart_GetAttributes(i, vid, pid, ref hidAttribute.Vid, ref hidAttribute.Pid, ref hidAttribute.VersionNumber);
                    if (res == (int)(HidUartStatus.HID_UART_SUCCESS))
                    {
                        //Device name retrieved, retrieve serial number from USB path
                        res = Methods.HidUart_Open(ref mDeviceHandle, i, vid, pid);
                        if (res == (int)HidUartStatus.HID_UART_SUCCESS)
                        {
                            StringBuilder sbDevicePath = new StringBuilder(512);
                            // The status of this call is not checked, so a failed lookup yields an
                            // empty USBPath for that entry.
                            res = Methods.HidUart_GetOpenedString(mDeviceHandle, sbDevicePath, (uint)HidStringOption.HID_UART_OPENED_PATH_STR);

                            cZEDevice hidDevice = new cZEDevice();
                            hidDevice.USBPath = sbDevicePath.ToString();
                            // The serial number is built from the enumeration index, so it changes
                            // if devices are plugged in a different order.
                            hidDevice.SerialNo = "Serial" + i.ToString();
                            // This handle is closed by Shutdown a few lines down, so the stored
                            // value does not refer to an open device.
                            hidDevice.Handle = (int)mDeviceHandle;

                            //From the frameworks source code: The existence of a non-null iManufacturer, iProduct, or iSerialNumber string field in a  USB desciptor is an indication that the USB device is in HID mode, 
                            hidDevice.CommMode = 0;
                            hidDevice.ProductID = (int)hidAttribute.Pid;
                            hidDevice.VendorID = (int)hidAttribute.Vid;
                            hidDevice.VersionID = 0x1120;
                            hidDevice.DeviceVersion = 2;
                            arlHidDevices.Add(hidDevice);

                            //####Very Important: if you don't close the HID handle in time, then the
                            //inteded HidUart_Open will return an access denied error
                            Shutdown();
                        }
                    }
                }
            }

            // An empty list is reported as null rather than an empty array; callers must check for
            // null.
            if (arlHidDevices.Count > 0)
            {
                return (cZEDevice[])arlHidDevices.ToArray(typeof(cZEDevice));
            }
            else
            {
                return null;
            }
        }
    }
}
