/*
 * Adapts a serial RS-232 link to the BelvalixCom interface. The constructor copies the port name,
 * baud rate, parity, data bits and both timeouts from a BelvalixComInfoRs into a
 * ComRs.SerialConfig. WriteRead, Open and Close then pass straight through to that single ComRs
 * instance. GetStartEndChar tells the transceiver to frame commands with no start marker and a
 * trailing colon.
 */
using System;
using System.IO.Ports;
using Telsadex.ComRs232;

namespace Telsadex.BelvalixCore
{
    internal class BelvalixComRs : BelvalixCom
    {
        /// <summary>
        /// Default baud rate value.
        /// </summary> 
        public const int cBaudRate = 9600;
        /// <summary>
        /// Default parity flag value.
        /// </summary> 
        public const Parity cParity = Parity.None;
        /// <summary>
        /// Default data bits value.
        /// </summary> 
        public const int cDataBits = 8;
        /// <summary>
        /// 12| 44414853|xx|500:
        /// </summary> 
        private const string cDefaultSn = "44414853";
        public const string cDefaultSnString = "12| " + cDefaultSn + "|xx|500:";
        /// <summary>
        /// Read time-out in ms
        /// </summary> 
        public const int cTimeoutRead = 2000;
        private const string cColon = ":";

        private BelvalixComInfoRs mDeviceInfoRs;
        private ComRs mSerialCom;

        #region Constructor

        /// <summary>
        /// Every port setting comes from devInfo rather than from the class constants, and the port
        /// is not opened here; a caller must call Open before WriteRead.
        /// </summary>
        public BelvalixComRs(BelvalixComInfoRs devInfo)
        {
            mDeviceInfoRs = devInfo;
            var config = new ComRs.SerialConfig()
            {
                PortName = devInfo.ComPort,
                BaudRate = devInfo.BaudRate,
                Parity = devInfo.Parity,
                DataBits = devInfo.DataBits,
                TimeoutWrite = devInfo.TimeoutWrite,
                TimeoutRead = devInfo.TimeoutRead
            };

            mSerialCom = new ComRs(config);
        }
        
        #endregion

        #region Properties

        public override IComInfo ComInfo
        {
            get { return mDeviceInfoRs; }
        }

        public override bool IsOpen
        {
            get { return false; }
        }
        
        #endregion

        public override event Action<object, string> EventDataRead;

        #region Methods

        /// <summary>
        /// BelvalixComTransceiver puts Start before the opcode and End after the last field, so
        /// over this link a frame looks like "12|sn|tid|500:" with nothing in front.
        /// </summary>
        public override StartEndChar GetStartEndChar()
        {
            return new StartEndChar(string.Empty, cColon);
        }

        /// <summary>
        /// The transceiver counts a null return from here as a timeout on its monitor item.
        /// </summary>
        public override string WriteRead(string text)
        {
            return mSerialCom.WriteRead(text);
        }

        public override void Open()
        {
            mSerialCom.Open();
        }

        public override void Close()
        {
            mSerialCom.Close();
        }
        #endregion
    }
}
