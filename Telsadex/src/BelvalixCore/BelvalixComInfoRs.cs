/*
 * Describes one serial port found by DevHelper's probe, holding the port name and the line
 * settings and timeouts used for it.
 */
using System.IO.Ports;
using Telsadex.BelvalixCore;

namespace Telsadex.BelvalixCore
{
	internal class BelvalixComInfoRs : IComInfo
	{
		/// <summary>
		/// All values are set once here, and ComType is always Rs.
		/// </summary>
		public BelvalixComInfoRs(string comPort, int baudrate, Parity parity, int databits, int timeoutread, int timeoutwrite)
		{
			SetDeviceInfoHidData(BelvalixComType.Rs, comPort, baudrate, parity, databits, timeoutread, timeoutwrite);
		}

		public BelvalixComType ComType { get; private set; }
		/// <summary>
		/// DevicePath is the port name, so code that matches devices by DevicePath compares port
		/// names for serial devices.
		/// </summary>
		public string DevicePath => ComPort;
		public string ComPort { get; private set; }
		public int BaudRate { get; private set; }
		public Parity Parity { get; private set; }
		public int DataBits { get; private set; }
		public int TimeoutRead { get; private set; }
		public int TimeoutWrite { get; private set; }

		void SetDeviceInfoHidData(BelvalixComType comType, string comPort, int baudrate, Parity parity, int databits, int timeoutread, int timeoutwrite)
		{
			ComType = comType;
			ComPort = comPort;
			BaudRate = baudrate;
			Parity = parity;
			DataBits = databits;
            TimeoutRead = timeoutread;
            TimeoutWrite = timeoutwrite;
		}
	}
}
