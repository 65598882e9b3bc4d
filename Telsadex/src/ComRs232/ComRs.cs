/*
 * Wraps a SerialPort for a send-then-receive exchange of ASCII text. The port is configured once
 * from SerialConfig, and callers must Open it before WriteRead, which returns null without sending
 * while the port is closed. Read collects a fixed 64-byte reply. A read timeout yields null, while
 * a write timeout is ignored and the read still runs.
 */
using System;
using System.IO.Ports;
using System.Text;
using Telsadex.CommonLib;

namespace Telsadex.ComRs232
{
	internal class ComRs 
	{
		public struct SerialConfig
		{
			public string PortName;
			public int BaudRate;
			public Parity Parity;
			public int DataBits;
			/// <summary>
			/// Milliseconds, the unit that SerialPort.ReadTimeout and WriteTimeout take.
			/// </summary>
			public int TimeoutRead;
			public int TimeoutWrite;
		}

		SerialPort mSerialPort;

		public ComRs(SerialConfig config)
		{
			mSerialPort = new SerialPort(config.PortName, config.BaudRate, config.Parity, config.DataBits);
			mSerialPort.WriteTimeout = config.TimeoutWrite;
			mSerialPort.ReadTimeout = config.TimeoutRead;
		}

		public bool IsOpen
		{
			get { return mSerialPort.IsOpen; }
		}

		public string WriteRead(string text)
		{
			string res = null;
			if (mSerialPort.IsOpen) {
				Write(text);
				res = Read();
			}
			return res;
		}

		private void Write(string text)
		{
			try {
				if (mSerialPort.IsOpen)
					mSerialPort.Write(text);
			}
			catch (TimeoutException) {
			}
		}

		private string Read()
		{
			string res = null;
			try {
				int read = 0;
				int bytes = 0;
				int size = 64;
				byte[] buffer = new byte[size];
				// Loops because Read can return fewer bytes than asked; each pass fills the rest
				// of the buffer from offset read, so a reply shorter than 64 bytes ends in a
				// timeout and null.
				do {
					bytes = mSerialPort.Read(buffer, read, size - read);
					// A line that is gone reads 0 bytes at once: no reply, as after the timeout.
					if (bytes == 0)
						throw new TimeoutException();
					read += bytes;
				} while (read < size);
				// The whole buffer is decoded, giving exactly 64 characters; bytes above 127
				// become '?'.
				res = Encoding.ASCII.GetString(buffer);
			}
			catch (TimeoutException) {
			}
			return res;
		}

		public void Open()
		{
			if (!mSerialPort.IsOpen)
				mSerialPort.Open();
		}

		public void Close()
		{
			if (mSerialPort.IsOpen)
				mSerialPort.Close();
		}
	}
}
