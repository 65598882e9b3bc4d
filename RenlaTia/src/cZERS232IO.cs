/*
 * Wraps one shared Rs232 connection that finds serial ports, opens one of them as the current
 * device and exchanges text frames over it. RS232_CheckPortsAvailable probes ports 1 to 32.
 * GetFoundDevices turns the usable ports into cZEDevice entries, and SetCurrentDevice closes the
 * port and reopens it on the chosen device's number. RS232_Transmit pads each frame to 64
 * characters, and RS232_Receive reads a reply, returning fixed fallback strings when the read
 * fails. The settings fields are read only when a port is opened, so changes to them take effect
 * on the next RS232_OpenPort.
 */
using System;
using System.Threading;
using System.IO.Ports;
using System.Windows.Forms;
using Microsoft.VisualBasic.CompilerServices;

namespace RenlaTia
{
    public class cZERS232IO
    {
        private int mintBaudRate;
        private int mintComPort;
        private int mintDataBit;
        private int mintTimeout;
        private int mintBytes2Read;
        private bool mblnEnableEvents;
        private bool mblnEnableAutoRx;
        private bool mblnAddCR;
        private string mstrTxTempString;
        private bool mblnErrorTolerant;

        private cZEDevices mobjFoundDevices;
        private cZEDevice mobjCurrentDevice;

        /// <summary>
        /// Routing every assignment through this setter keeps moRS232_CommEvent attached to exactly
        /// the current instance: the handler is detached from the old object before the new one is
        /// subscribed. A fresh delegate still detaches, since delegates to the same method and
        /// target compare equal.
        /// </summary>
        private Rs232 moRS232
        {
            get { return _moRS232; }
            set
            {
                Rs232.CommEventHandler commEventHandler = new Rs232.CommEventHandler(moRS232_CommEvent);
                if (_moRS232 != null)
                {
                    if (_moRS232 != null) _moRS232.CommEvent -= commEventHandler;
                }

                _moRS232 = value;

                if (_moRS232 != null)
                {
                    _moRS232.CommEvent += commEventHandler;
                }
            }
        }

        private Rs232 _moRS232;

        #region "Constructor"
        /// <summary>
        /// Assigns through the property so the event handler is wired up, then applies the
        /// defaults; the port stays closed until RS232_OpenPort is called.
        /// </summary>
        public cZERS232IO(int baudrate)
        {
            moRS232 = new Rs232();
            this.RS232_Init(baudrate);
            return;
        }
        #endregion

        #region "Properties"
        public int BaudRate
        {
            get { return mintBaudRate; }
            set { mintBaudRate = value; }
        }

        public int ComPort
        {
            get { return mintComPort; }
            set { mintComPort = value; }
        }

        public int DataBit
        {
            get { return mintDataBit; }
            set { mintDataBit = value; }
        }

        public int Timeout
        {
            get { return mintTimeout; }
            set { mintTimeout = value; }
        }

        public int Bytes2Read
        {
            get { return mintBytes2Read; }
            set { mintBytes2Read = value; }
        }

        public bool EnableEvents
        {
            get { return mblnEnableEvents; }
            set { mblnEnableEvents = value; }
        }

        public bool EnableAutoRx
        {
            get { return mblnEnableAutoRx; }
            set { mblnEnableAutoRx = value; }
        }

        public bool AddCR
        {
            get { return mblnAddCR; }
            set { mblnAddCR = value; }
        }

        public bool ErrorTolerant
        {
            get { return mblnErrorTolerant; }
            set { mblnErrorTolerant = value; }
        }

        /// <summary>
        /// Holds the collection last passed to GetFoundDevices or SetCurrentDevice, or null before
        /// either has run.
        /// </summary>
        public cZEDevices Devices
        {
            get { return mobjFoundDevices; }
        }

        public bool Opened
        {
            get { return moRS232.IsOpen; }
        }

        #endregion
        #region "For RS232"
        /// <summary>
        /// Defaults to COM1, 8 data bits, a 1500 ms timeout and 64-byte reads, with events,
        /// auto-receive and CR turned off. ErrorTolerant is left as it is.
        /// </summary>
        private void RS232_Init(int baudrate)
        {
            this.mintComPort = 1;
            this.mintBaudRate = baudrate;
            this.mintDataBit = 8;
            this.mintTimeout = 1500;
            this.mintBytes2Read = 64;

            this.mblnEnableEvents = false;
            this.mblnEnableAutoRx = false;
            this.mblnAddCR = false;

            return;
        }

        private void RS232_Init(int comPort, int baudrate, int dataBit)
        {
            this.mintComPort = comPort;
            this.mintBaudRate = baudrate;
            this.mintDataBit = dataBit;
            this.mintTimeout = 1500;
            this.mintBytes2Read = 64;
        
            this.mblnEnableEvents = false;
            this.mblnEnableAutoRx = false;
            this.mblnAddCR = false;
       
            return;
        }

        /// <summary>
        /// Probes a port with a separate temporary Rs232 so the shared connection is untouched. It
        /// uses the current baud rate and data bits with a short 200 ms timeout. Any exception
        /// counts as "cannot open", and the finally block always closes the probe.
        /// </summary>
        private bool CanOpenPort(int Port)
        {
            bool retval;
            Rs232 rs232 = new Rs232();

            try
            {
                rs232.Port = Port;
                rs232.BaudRate = this.mintBaudRate;
                rs232.DataBit = this.mintDataBit;
                rs232.StopBit = Rs232.DataStopBit.StopBit_1;
                rs232.Parity = Rs232.DataParity.Parity_None;
                rs232.Timeout = 200;

                rs232.Open();
                retval = true;
            }
            catch (CIOChannelException CIOChannelError)
            {
                retval = false;
            }
            catch (Exception err)
            {
                retval = false;
            }
            finally
            {
                if (rs232.IsOpen) rs232.Close();
            }

            return retval;
        }

        /// <summary>
        /// Returns 0 on success and 1 on any exception, so callers test the code rather than catch.
        /// Events are enabled only after Open succeeds.
        /// </summary>
        public int RS232_OpenPort()
        {
            int retval;

            try
            {
                this.moRS232.Port = mintComPort;
                this.moRS232.BaudRate = mintBaudRate;
                this.moRS232.DataBit = mintDataBit;
                this.moRS232.StopBit = Rs232.DataStopBit.StopBit_1;
                this.moRS232.Parity = Rs232.DataParity.Parity_None;
                this.moRS232.Timeout = mintTimeout;

                moRS232.Open();
                if (mblnEnableEvents) moRS232.EnableEvents();

                retval = 0;
            }
            catch (CIOChannelException CIOChannelError)
            {
                retval = 1;
            }
            catch (Exception err)
            {
                retval = 1;
            }
            finally
            {
            }

            return retval;
        }

        public void RS232_ClosePort()
        {
            if (this.moRS232.IsOpen == true)
                this.moRS232.Close();

            return;
        }

        /// <summary>
        /// Two checks are needed for a port to be listed: it must be reported available and also
        /// actually open. Matches are packed to the front, then the array is cut to the first j
        /// entries. For example, if ports 3 and 5 pass, j is 2 and the result is {3, 5}. If no port
        /// passes, j is 0 and the result is an empty array.
        /// </summary>
        public int[] RS232_CheckPortsAvailable()
        {
          
            int i;
            int j = 0;
          
            int[] comPorts = new int[32];

            for (i = 1; i <= 32; i++)
            {
                if (Rs232.IsPortAvailable(i) && this.CanOpenPort(i))
                {
                    comPorts[j] = i;
                    j++;
                }
            }

            comPorts = (int[])Microsoft.VisualBasic.CompilerServices.Utils.CopyArray(comPorts, new int[j -  1 + 1]);

            return comPorts;
        }

        /// <summary>
        /// Appends to the caller's collection without clearing it, then keeps a reference to that
        /// same collection. USBPath stores the port number as text, e.g. "3", which
        /// SetCurrentDevice later converts back to an int; SerialNo becomes "Serial3".
        /// </summary>
        public void GetFoundDevices(ref cZEDevices Devices)
        {
            int[] comPorts = RS232_CheckPortsAvailable();

            for (int i = 0; i < comPorts.Length; i++)
            {
                cZEDevice device = new cZEDevice();

                device.CommMode = cZEDevice.enConnectionMode.cComport;
                device.USBPath = comPorts[i].ToString();
                device.SerialNo = "Serial" + comPorts[i].ToString();
                Devices.Add(device);
            }

            mobjFoundDevices = Devices;
        }

        /// <summary>
        /// Still probes all 32 ports but adds only the entry whose number equals port. If that port
        /// fails the probe, nothing is added.
        /// </summary>
        public void GetFoundDevices(ref cZEDevices Devices, int port)
        {
            int[] comPorts = RS232_CheckPortsAvailable();

            for (int i = 0; i < comPorts.Length; i++)
            {
                if (comPorts[i] == port)
                {
                cZEDevice device = new cZEDevice();

                device.CommMode = cZEDevice.enConnectionMode.cComport;
                device.USBPath = comPorts[i].ToString();
                device.SerialNo = "Serial" + comPorts[i].ToString();
                Devices.Add(device);
                }
            }

            mobjFoundDevices = Devices;
        }

        /// <summary>
        /// Replaces the stored device list before selecting, so the flags cleared in the other
        /// overload are those of this list.
        /// </summary>
        public bool SetCurrentDevice(cZEDevice Device, ref cZEDevices Devices)
        {
            mobjFoundDevices = Devices;
            return SetCurrentDevice(Device);
        }

        /// <summary>
        /// Requires mobjFoundDevices to be set, because its enumerator is taken before any null
        /// check.
        /// </summary>
        public bool SetCurrentDevice(cZEDevice Device)
        {
            int cnt;

            System.Collections.DictionaryEntry DictionaryItem;
            System.Collections.IDictionaryEnumerator ReturnValue;
            ReturnValue =  mobjFoundDevices.GetEnumerator();

            if ((Device != null))
            {
                if (Device.USBPath != "")
                {

                    // The enumerator is advanced in step with the count, one MoveNext per stored
                    // device. Each pass clears that device's flag and closes the single shared
                    // port. The mintComPort written here is replaced below before any port is
                    // opened.
                    for (cnt = 0; cnt <= mobjFoundDevices.Count - 1; cnt++)
                    {
                        ReturnValue.MoveNext();
                        DictionaryItem = (System.Collections.DictionaryEntry)ReturnValue.Current;

                        mobjFoundDevices[DictionaryItem.Key.ToString()].IsCurrentDevice = false;
                        
                        mintComPort = Convert.ToInt32(mobjFoundDevices[DictionaryItem.Key.ToString()].USBPath);
                        this.RS232_ClosePort();
                    }

                    // The chosen device need not be an entry of the stored list; its USBPath alone
                    // decides which port is opened.
                    mobjCurrentDevice = Device;

                    mintComPort = Conversions.ToInteger(mobjCurrentDevice.USBPath);
                    int retval = this.RS232_OpenPort();
                    if (retval == 0)
                    {
                        mobjCurrentDevice.IsCurrentDevice = true;
                        return true;
                    }
                }
            }
                // Reached when the device is null, its path is empty or the port fails to open; only
                // a failed open clears the current flag.
                if (Device != null && Device.USBPath != "") mobjCurrentDevice.IsCurrentDevice = false;
            return false;

        }

        /// <summary>
        /// Returns 0 while the port is closed.
        /// </summary>
        public int RS232_GetInBufferCount()
        {
            if (this.moRS232.IsOpen)
            {
                return moRS232.InBufferCount;
            }
            return default(int);
        }

        /// <summary>
        /// On a timeout with ErrorTolerant set, the reply becomes the last transmitted frame with
        /// "500" replaced by "NoDevice". Otherwise a timeout gives "0|0|0|xx" and any other error
        /// gives "0|0|0|yy", so callers always get a string.
        /// </summary>
        public string RS232_Receive()
        {
            char chr;
            string rxData;

            try
            {
                this.moRS232.Read(mintBytes2Read);
                rxData = this.moRS232.InputStreamString;
            }

            catch (IOTimeoutException TimeOutError)
            {
                if(this.ErrorTolerant == true)
                {
                    rxData = mstrTxTempString.Replace ("500", "NoDevice");

                }
                else
                {
                    rxData = "0|0|0|xx";
                }


            }
            catch (Exception err)
            {
                rxData = "0|0|0|yy";
            }

            // Strips NUL characters from both ends, removing padding like that RS232_Transmit
            // appends.
            chr = '\0';
            rxData = rxData.Trim (chr);
            return rxData;

        }

        /// <summary>
        /// Both buffers are purged first so a reply read later cannot contain data from an earlier
        /// exchange.
        /// </summary>
        public void RS232_Transmit (string TxString)
        {
            string strData;
            this.moRS232.PurgeBuffer(Rs232.PurgeBuffers.RXClear | Rs232.PurgeBuffers.TxClear);

            strData = TxString;

            if (this.mblnAddCR == true)
            {
                strData += "\r";
            }

            // The copy saved here includes the optional CR but not the ":" terminator or the
            // padding. RS232_Receive falls back to it on a timeout.
            if (ErrorTolerant == true)
                this.mstrTxTempString = strData; 
            else
                this.mstrTxTempString = ""; 

            // Frames shorter than 64 characters are padded with NULs. For example, "ABC" with
            // AddCR becomes "ABC\r:", 5 characters, followed by 59 NULs. A frame already 64 or
            // more long is sent unpadded.
            strData += ":";
            while (strData.Length < 64)
            {
                strData += "\0";
            }

            this.moRS232.Write(strData);

            // With auto-receive on, a reply is read right after the write; the string it returns
            // is not kept here.
            if (this.mblnEnableAutoRx==true)
                this.RS232_Receive();

            return;
        }

        /// <summary>
        /// Shows a message box naming the port of the Rs232 that raised the event.
        /// </summary>
        private void moRS232_CommEvent(Rs232 source, RenlaTia.Rs232.EventMasks Mask)
        {
            MessageBox.Show("event received: " + source.Port.ToString());
        }

        #endregion
    }

}
