/*
 * Presents a HID-connected device through the BelvalixCom contract by passing every call to one of
 * two private transports, chosen once in the constructor from the descriptor's DevType. The native
 * transport reports a NUL character as both start and end marker and forwards data-read
 * subscriptions only for the second-generation PID. The CP2110 transport reports an empty start
 * and a colon end, always forwards subscriptions, and serialises opening with a named mutex.
 * WriteOnly is offered here in addition to the base contract.
 */
using System;
using Telsadex.ComHidNative;
using Telsadex.ComCP2110;
using System.Threading;
using HidNativeInfo = RenlaTia.HidNativeInfo;

namespace Telsadex.BelvalixCore
{
	/// <summary>
	/// Wraps either a native HID device or a CP2110 HID-to-UART bridge behind one BelvalixCom interface.
	/// </summary>
	internal class BelvalixComHid : BelvalixCom
	{
		#region Members

		/// <summary>
		/// Both generations share a VID and differ only in PID; DevHelper searches native HID under
		/// both pairs, and CP2110 under the first only.
		/// </summary>
		public const ushort cVid = 0x1781;
		public const ushort cPid = 0x07f8;

		public const ushort cVidV2 = 0x1781;
		public const ushort cPidV2 = 0x7fd;

		/// <summary>
		/// Fixed read timeout and UART settings that DevHelper gives every CP2110 descriptor; the
		/// byte values reach Cp2110Info unchanged.
		/// </summary>
		public const uint cTimeoutRead = 1500;
		public const uint cBaudRate = 115200;
		public const byte cDataBits = 3;   /* eight data bits                 */
		public const byte cParity = 0;     /* No parity                       */
		public const byte cStopBits = 0;   /* short stop bits                 */
		public const byte cFlowControl = 0;/* No flow control                 */	

		private BelvalixComInfoHid mDeviceInfoHid;
		private IDeviceComHid mIDeviceComHid;

		#endregion
		#region Constructor

		public BelvalixComHid(BelvalixComInfoHid devInfo)
		{
			mDeviceInfoHid = devInfo;
			mIDeviceComHid = GetIDeviceComHid(devInfo);
		}

		#endregion
		#region Properties

		public override IComInfo ComInfo => mDeviceInfoHid;

		public override bool IsOpen => mIDeviceComHid.IsOpen;

		#endregion
		#region Public Methods

		public override event Action<object, string> EventDataRead
		{
			add { mIDeviceComHid.EventDataRead += value; }
			remove { mIDeviceComHid.EventDataRead -= value; }
		}

		public override BelvalixCom.StartEndChar GetStartEndChar()
		{
			return mIDeviceComHid.GetStartEndChar();
		}

		public override string WriteRead(string text)
		{
			return mIDeviceComHid.WriteRead(text);
		}

		public bool WriteOnly(string text)
		{
			return mIDeviceComHid.WriteOnly(text);
		}
				
		public override void Open()
		{
			mIDeviceComHid.Open();
		}

		public override void Close()
		{			
			mIDeviceComHid.Close();
		}

		#endregion		
		#region Private Methods

		/// <summary>
		/// Only Native and Cp2110 get a transport, and the choice holds for the object's whole
		/// lifetime.
		/// </summary>
		private IDeviceComHid GetIDeviceComHid(BelvalixComInfoHid devInfo)
		{
			IDeviceComHid dco = null;
			switch (devInfo.DevType)
			{
				case BelvalixComInfoHid.DeviceType.Native:
					dco = new DeviceComHidNative(devInfo);
					break;
				case BelvalixComInfoHid.DeviceType.Cp2110:
					dco = new DeviceComHidCp2110(devInfo);
					break;
			}
			return dco;
		}

		#endregion
		#region Nested Types

		private interface IDeviceComHid
		{
			IComInfo DeviceInfo { get; }
			bool IsOpen { get; }

			event Action<object, string> EventDataRead;

			StartEndChar GetStartEndChar();
			string WriteRead(string text);
			bool WriteOnly(string text);
			void Open();
			void Close();
		}

		private class DeviceComHidNative : IDeviceComHid
		{
			const string cNullChar = "\x00";

			private BelvalixComInfoHid mDeviceInfoHid;
			private HidNativeCom mHidNativeCom;
			bool mListenWrite;

			public DeviceComHidNative(BelvalixComInfoHid devInfo)
			{
				mDeviceInfoHid = devInfo;
				HidNativeInfo hidInfo = new HidNativeInfo()
				{
					Vid = devInfo.Vid,
					Pid = devInfo.Pid,
					DevicePath = devInfo.DevicePath,
					TimeoutRead = (uint)devInfo.TimeoutRead,
				};
				mHidNativeCom = new HidNativeCom(hidInfo);
				// Only devices with the second-generation PID forward data-read subscriptions; for
				// others add and remove do nothing, so handlers are never called.
				mListenWrite = devInfo.Pid == cPidV2;
			}

			public IComInfo DeviceInfo => mDeviceInfoHid;
			public bool IsOpen => mHidNativeCom.IsOpen;

			public event Action<object, string> EventDataRead
			{
				add		{ if (mListenWrite) { mHidNativeCom.EventDataRead += value; } }
				remove	{ if (mListenWrite) { mHidNativeCom.EventDataRead -= value; } }
			}

			public StartEndChar GetStartEndChar()
			{
				return new StartEndChar(cNullChar, cNullChar);
			}

			public string WriteRead(string text)
			{
				return mHidNativeCom.WriteRead(text);
			}

			public bool WriteOnly(string text)
			{
				return mHidNativeCom.WriteOnly(text);
			}

			public void Open()
			{
				mHidNativeCom.Open();
			}

			public void Close()
			{
				mHidNativeCom.Close();
			}
		}

		private class DeviceComHidCp2110 : IDeviceComHid
		{
			private const string cColon = ":";
			private BelvalixComInfoHid mDeviceInfoHid;
			private Cp2110Com mCp2110Com;
			bool mListenWrite;

			const string cMutexName = "Cp-2963edee-d848-4039-a347-f4a5f402fd6e";
			/// <summary>
			/// Static and named, so every CP2110 transport in this process, and any process opening
			/// the same name, waits on it; only Open is serialised, not reads, writes or Close.
			/// </summary>
			static Mutex mMutex = new Mutex(false, cMutexName);

			public DeviceComHidCp2110(BelvalixComInfoHid devInfo)
			{
				mDeviceInfoHid = devInfo;
				Cp2110Info cpInfo = new Cp2110Info() 
				{ 
					Vid				= devInfo.Vid,
					Pid				= devInfo.Pid,
					DevicePath		= devInfo.DevicePath, 
					BaudRate		= devInfo.LineControl.BaudRate,
					DataBits		= devInfo.LineControl.DataBits,
					Parity			= devInfo.LineControl.Parity,
					StopBits		= devInfo.LineControl.StopBits,
					FlowControl		= devInfo.LineControl.FlowControl,
					TimeoutRead		= (uint)devInfo.TimeoutRead,
				};
				mCp2110Com = new Cp2110Com(cpInfo);

				mListenWrite = true;
			}

			public IComInfo DeviceInfo => mDeviceInfoHid;
			public bool IsOpen => mCp2110Com.IsOpen;

			public event Action<object, string> EventDataRead
			{
                add { if (mListenWrite) { mCp2110Com.EventDataRead += value; } }
                remove { if (mListenWrite) { mCp2110Com.EventDataRead -= value; } }
			}

			public StartEndChar GetStartEndChar()
			{
				return new StartEndChar(string.Empty, cColon);
			}

			public string WriteRead(string text)
			{
				return mCp2110Com.WriteRead(text);
			}

			public bool WriteOnly(string text)
			{
				return mCp2110Com.WriteOnly(text);
			}
						
			/// <summary>
			/// Not part of IDeviceComHid, so it is reachable only through this concrete type.
			/// </summary>
			public void Listen()
			{
				mCp2110Com.Listen();
			}

			public void Open()
			{
				// WaitOne with no timeout blocks until the mutex is free; the finally releases it
				// even if Open throws.
				if (mMutex.WaitOne())
				{
					try
					{
						mCp2110Com.Open();
					}
					finally
					{
						mMutex.ReleaseMutex();
					}
				}
			}

			public void Close()
			{
				mCp2110Com.Close();
			}
		}

		#endregion
	}
}
