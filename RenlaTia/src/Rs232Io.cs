/*
 * Finds serial ports that can be opened, wraps them as cZEDevice entries, and then keeps one open
 * port for exchanging commands. Discovery builds a SerialConfig with the stored baud rate, 8 data
 * bits, no parity and 1500 ms timeouts. It tests each port by opening and closing a throwaway
 * ComRs. SetCurrentDevice must run before TransmitReceive, because it creates and opens the shared
 * mComRs; until then TransmitReceive returns null.
 */
namespace RenlaTia
{
	using System;
	using System.IO.Ports;
	using System.Text;
	using System.Linq;

	public class Rs232Io
	{
		private const string cCom = "COM";
		private ComRs mComRs = null;
		/// <summary>
		/// Kept here so that a ComRs created later by SetCurrentDevice gets the same setting.
		/// </summary>
		private bool mErrorTolerant;

		public Rs232Io(int baudrate)
		{
			BaudRate = baudrate;
		}

		public int BaudRate
		{
			get;
			private set;
		}

		public int ComPort
		{
			get
			{
				// Returns 0 before any device is set; otherwise it returns the trailing digits of
				// the port name, e.g. COM12 gives 12.
				return (mComRs == null)
					? 0
					: mComRs.ComPort;
			}
		}

		public bool ErrorTolerant
		{
			set
			{
				mErrorTolerant = value;
				if (mComRs != null)
				{
					mComRs.ErrorTolerant = mErrorTolerant;
				}
			}
		}

		public void GetFoundDevices(ref cZEDevices Devices)
		{
			string[] Ports = SerialPort.GetPortNames();
			foreach (string PortName in Ports)
			{
				GetFoundDevices(ref Devices, PortName);
			}
		}

		public void GetFoundDevices(ref cZEDevices Devices, int port)
		{
			string sport = cCom + port;
			string[] ports = SerialPort.GetPortNames();
			// Only ports that the system currently lists are probed; e.g. port 3 is looked up as
			// COM3.
			if (ports.FirstOrDefault(x => x == sport) != null)
			{
				GetFoundDevices(ref Devices, sport);
			}
		}

		private void GetFoundDevices(ref cZEDevices Devices, string port)
		{
			cZEDevice Device = GetFoundDevice(port);
			if (Device != null)
			{
				Devices.Add(Device);
			}
		}

		private cZEDevice GetFoundDevice(string port)
		{
			cZEDevice foundDevice = null;
			ComRs.SerialConfig sc = GetSerialConfig(port);
			if (CanOpenPort(sc))
			{
				// The device stores only the part left after removing COM, e.g. COM7 gives USBPath
				// 7 and SerialNo Serial7; SetCurrentDevice adds the prefix back.
				string sComPort = port.Replace(cCom, "");
				foundDevice = new cZEDevice();
				foundDevice.CommMode = 1;
				foundDevice.USBPath = sComPort;
				foundDevice.SerialNo = "Serial" + sComPort;
			}
			return foundDevice;
		}

		private bool CanOpenPort(ComRs.SerialConfig sc)
		{
			bool result = false;
			// Any failure to open is swallowed and reported as false, and the finally block closes
			// the port again, so discovery does not keep it open.
			ComRs sp = new ComRs(sc);
			try
			{
				sp.Open();
				result = sp.IsOpen;
			}
			catch
			{
			}
			finally
			{
				sp.Close();
			}
			return result;
		}

		private ComRs.SerialConfig GetSerialConfig(string port)
		{
			ComRs.SerialConfig sc;
			sc.BaudRate = BaudRate;
			sc.DataBits = 8;
			sc.Parity = Parity.None;
			sc.PortName = port;
			sc.TimeoutRead = 1500;
			sc.TimeoutWrite = 1500;
			return sc;
		}

		public void RS232_ClosePort()
		{
			if (mComRs != null)
			{
				mComRs.Close();
			}
		}

		public string TransmitReceive(string TxString)
		{
			string RxString = null;
			// Each command is sent with a ':' appended, e.g. 500 goes out as 500:, and NUL
			// characters padding the reply are trimmed from both ends.
			string Command = TxString + ":";
			if (mComRs != null)
			{
				RxString = mComRs.WriteRead(Command);
				if (RxString != null)
				{
					RxString = RxString.TrimStart((char)0).TrimEnd((char)0);
				}
			}
			return RxString;
		}

		public bool SetCurrentDevice(cZEDevice Device)
		{
			string port = cCom + Device.USBPath;
			// A new ComRs is built only when the port name changes; otherwise the existing one is
			// reopened if it was closed. Exceptions from Open are not caught here.
			if (mComRs == null || mComRs.PortName != port)
			{
				if (mComRs != null)
				{
					mComRs.Close();
				}
				ComRs.SerialConfig sc = GetSerialConfig(port);
				mComRs = new ComRs(sc)
				{
					ErrorTolerant = mErrorTolerant
				};
			}
			mComRs.Open();
			return mComRs.IsOpen;
		}

		private class ComRs
		{
			public struct SerialConfig
			{
				public string PortName;
				public int BaudRate;
				public Parity Parity;
				public int DataBits;
				public int TimeoutRead;
				public int TimeoutWrite;
			}

			private SerialPort mSerialPort = null;

			public ComRs(ComRs.SerialConfig config)
			{
				mSerialPort = new SerialPort(config.PortName, config.BaudRate, config.Parity, config.DataBits);
				mSerialPort.WriteTimeout = config.TimeoutWrite;
				mSerialPort.ReadTimeout = config.TimeoutRead;
			}

			public bool IsOpen
			{
				get
				{
					return mSerialPort.IsOpen;
				}
			}

			public string PortName
			{
				get
				{
					return mSerialPort.PortName;
				}
			}

			public int ComPort
			{
				get
				{
					return GetComPort(mSerialPort.PortName);
				}
			}

			public bool ErrorTolerant
			{
				private get;
				set;
			}

			public string WriteRead(string text)
			{
				string buffer = null;
				if (mSerialPort.IsOpen)
				{
					Write(text);
					// Read receives the sent text so that a tolerant timeout can echo it back.
					buffer = Read(text);
				}
				return buffer;
			}

			private void Write(string text)
			{
				try
				{
					if (mSerialPort.IsOpen)
					{
						mSerialPort.Write(text);
					}
				}
				catch (TimeoutException)
				{
				}
			}

			private string Read(string text)
			{
				string buffer = null;
				try
				{
					int bytesToRead = 0;
					int bytesRead;
					byte[] readbuf = new byte[64];
					do
					{
						// The read loop keeps reading until exactly 64 bytes arrive; a reply
						// shorter than 64 bytes ends in a TimeoutException after the 1500 ms read
						// timeout, so every valid reply is a fixed 64-byte frame. A line that is
						// gone reads 0 bytes at once and ends the same way.
						bytesRead = mSerialPort.Read(readbuf, bytesToRead, 64 - bytesToRead);
						if (bytesRead == 0)
						{
							throw new TimeoutException();
						}
						bytesToRead += bytesRead;
					} while (bytesToRead < 64);
					buffer = Encoding.ASCII.GetString(readbuf);
				}
				catch (TimeoutException)
				{
					if (ErrorTolerant)
					{
						// On a timeout in tolerant mode, the sent command comes back with 500:
						// replaced by NoDevice; a command without 500: comes back exactly as sent.
						buffer = text.Replace("500:", "NoDevice");
					}
					else
					{
						// Read never returns null: a non-tolerant timeout yields the xx string and
						// any other exception yields the yy string.
						buffer = "0|0|0|xx";
					}
				}
				catch (System.Exception)
				{
					buffer = "0|0|0|yy";
				}
				return buffer;
			}

			public void Open()
			{
				if (!mSerialPort.IsOpen)
				{
					mSerialPort.Open();
				}
			}

			public void Close()
			{
				if (mSerialPort.IsOpen)
				{
					mSerialPort.Close();
				}
			}

			private int GetComPort(string port)
			{
				int nport = 0;
				string PortNumbers = "0123456789";
				int i = port.Length;
				// Scans back from the end while the characters are digits, so i ends at the first
				// digit of the trailing run; e.g. COM12 leaves i = 3 and parses 12, and a name
				// with no trailing digit gives 0.
				for (int j = i - 1; j >= 0; j--)
				{
					if (!PortNumbers.Contains(port[j]))
					{
						break;
					}
					i = j;
				}
				if (i < port.Length)
				{
					nport = Convert.ToInt32(port.Substring(i));
				}
				return nport;
			}
		}
	}
}
