using System;
using Telsadex.ComCP210x;

namespace Telsadex.BelvalixCore
{
    /// <summary>
    /// BELVALIX-Kommunikations-Interface über USB mit CP210x-Routinen. 
    /// </summary>
    internal class BelvalixComCp210x : BelvalixCom 
    {
        /// <summary>
        /// USB vendor and product id plus default line settings for the CP210x bridge; the
        /// constructor takes its actual values from devInfo, not from these constants.
        /// </summary>
        public const ushort    cVid             = 0x1781;
        public const ushort    cPid             = 0x07F9;
        public const int       cBaudrate        = 115200;
        public const int       cLineControl     = 2048;
        public const int       cTimeout         = 600;

        private BelvalixComInfoCp210x        mDeviceInfoCp210x;

        private Cp210xCom               mCp210xCom;

        /// <summary>
        /// Copies path, baud rate, line control and read timeout into the driver settings; the port
        /// is not opened here.
        /// </summary>
        public BelvalixComCp210x(BelvalixComInfoCp210x devInfo)
        {
            mDeviceInfoCp210x = devInfo;
            var info = new Cp210xInfo        {
                                    DevicePath  = devInfo.DevicePath, 

                                    Baudrate    = devInfo.Baudrate,
                                    LineControl = devInfo.LineControl,
                                    TimeoutRead = devInfo.TimeoutRead
            };
            mCp210xCom = new Cp210xCom(info);
        }
        
        public override IComInfo ComInfo 
        {
            get { return mDeviceInfoCp210x; }
        }

        /// <summary>
        /// Empty start and end markers: this transport adds no framing characters around commands.
        /// </summary>
        public override BelvalixCom.StartEndChar GetStartEndChar()
        {
            return new BelvalixCom.StartEndChar(string.Empty, string.Empty);
        }

        public override bool IsOpen
        {
            get { return mCp210xCom.IsOpen; }
        }

        /// <summary>
        /// Kommunikation laufend in Zyklen von x ms überprüfen
        /// ----- das bedeutet, für bestimmte Anwendungsfälle muss das Timeout extrem kurz eingestellt sein
        /// ----- das wiederum bedeutet permanente Kommunikation und somit Prozessorlast
        /// ----- sinnvoller wäre hier also ggf. mit ComStat wie bei CP210x.ProcessUsbEvent() zu arbeiten, welches zum OS gehört,
        /// ----- bei Änderungen im Receive- oder Transmit-Status aber (leider) vom Treiber nicht aktiv Nachricht geben kann.
        /// </summary>
        public override event Action<object, string> EventDataRead;

        /// <summary>
        /// Senden und Empfangen von Daten
        /// </summary>
        /// <param name="text">Zu schreibender String</param>
        /// <returns>Gelesene Daten</returns>
        public override string WriteRead(string text)
        {
            // Synchronous: it blocks until the reply or the driver read timeout.
            return mCp210xCom.WriteRead(text);
        }

        public override void Open()
        {
            mCp210xCom.Open();
        }

        public override void Close()
        {
            mCp210xCom.Close();
        }

    }
}
