/*
 * Defines the abstract transport that device code talks through (open, close, a blocking
 * write-then-read, a data-read event and the framing strings) and a singleton helper that finds
 * attached devices. The helper has three independent discovery paths. HID devices come from a
 * CP2110 bridge enumeration merged with a native HID enumeration. Serial ports are each probed
 * with a fixed command, and CP210x devices are listed through Cp210xCom. Each path returns
 * IComInfo descriptors that callers later turn into connections, and the helper keeps no state
 * between calls, so the paths can be called in any order.
 */
using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Linq;
using Telsadex.ComCP2110;
using Telsadex.ComCP210x;
using Telsadex.ComHidNative;
using Telsadex.ComRs232;
using Telsadex.BelvalixCore.Extensions;

namespace Telsadex.BelvalixCore
{
	internal abstract class BelvalixCom
	{
		/// <summary>
		/// Pair of framing strings a transport reports for its messages; each implementation
		/// chooses its own, and either may be empty.
		/// </summary>
		public struct StartEndChar
		{
			string mStart;
			string mEnd;

			public StartEndChar(string start, string end)
			{
				mStart = start;
				mEnd = end;
			}

			public string Start => mStart;
			public string End => mEnd;
		}

		protected BelvalixCom() { }

		public abstract IComInfo ComInfo { get; }
		public abstract bool IsOpen { get; }
		public abstract event Action<object, string> EventDataRead;

		public abstract StartEndChar GetStartEndChar();
		/// <summary>
		/// Sends the text and waits for a reply; the serial probe in this file treats a null reply
		/// as no device.
		/// </summary>
		public abstract string WriteRead(string text);
		public abstract void Open();
		public abstract void Close();

		#region Nested

		public sealed class DevHelper
		{
			#region Members

			private static object mLock = new object();
			private static volatile DevHelper mInstance;

			#endregion
			#region Constructor

			private DevHelper() { }

			#endregion
			#region Properties

			/// <summary>
			/// Double-checked locking: the volatile field lets the unlocked first test see a fully
			/// built instance, and the second test inside the lock stops two threads that both saw
			/// null from each creating a helper.
			/// </summary>
			public static DevHelper Instance
			{
				get
				{
					if (mInstance == null)
					{
						lock (mLock)
						{
							if (mInstance == null)
							{
								mInstance = new DevHelper();
							}
						}
					}
					return mInstance;
				}
			}

			#endregion
			#region Public Methods

			public IComInfo[] GetDevicesHid()
			{
				// Keys hold PIDs and values hold VIDs, so the query below passes Value then Key,
				// the same VID-then-PID order used for the CP2110 call.
				var pvids = new KeyValuePair<ushort, ushort>[]
				{
					new KeyValuePair<ushort, ushort>(BelvalixComHid.cPid, BelvalixComHid.cVid),
					new KeyValuePair<ushort, ushort>(BelvalixComHid.cPidV2, BelvalixComHid.cVidV2),
				};

				var devs1 = from q in pvids
							select new { q, devs = new ComHidNativeHelper().GetDevices(q.Value, q.Key) };

				var dir1 = (from a in devs1 from b in a.devs select b).ToArray();

				// CP2110 bridges are searched only under the first-generation VID/PID, and each
				// one gets the fixed UART settings and read timeout from BelvalixComHid.
				List<BelvalixComInfoHid> zcih1 = (from x in new Cp2110ComApiHelper().GetDevices(BelvalixComHid.cVid, BelvalixComHid.cPid)
											 select new BelvalixComInfoHid(
												 new BelvalixComInfoHid.Input()
												 {
													 DevicePath = x.DevicePath,
													 Vid = x.Vid,
													 Pid = x.Pid,
													 DeviceType = BelvalixComInfoHid.DeviceType.Cp2110,
													 LineControl = new BelvalixComInfoHid.SerialControl()
													 {
														 BaudRate = BelvalixComHid.cBaudRate,
														 DataBits = BelvalixComHid.cDataBits,
														 Parity = BelvalixComHid.cParity,
														 StopBits = BelvalixComHid.cStopBits,
														 FlowControl = BelvalixComHid.cFlowControl,
													 },

													 TimeoutRead = BelvalixComHid.cTimeoutRead
												 })).ToList();

				// Native entries are added only for paths not yet listed, so a path found by both
				// enumerations stays a CP2110 device, and a path found under both VID/PID pairs is
				// added once. Example: CP2110 finds A and native finds A and B, giving A (Cp2110)
				// then B (Native).
				foreach (var dd in dir1)
				{
					if (zcih1.FirstOrDefault(x => x.DevicePath == dd.DevicePath) == null)
					{
						zcih1.Add(new BelvalixComInfoHid(new BelvalixComInfoHid.Input()
						{
							DevicePath = dd.DevicePath,
							Vid = dd.Vid,
							Pid = dd.Pid,
							DeviceType = BelvalixComInfoHid.DeviceType.Native,
							TimeoutRead = BelvalixComHid.cTimeoutRead
						}));
					}
				}

				return zcih1.ToArray();
			}

			public IComInfo[] GetDevicesRs()
			{
				IComInfo[] rev = null;

				string[] portNames = SerialPort.GetPortNames();

				if (portNames.ContainsItems())
				{
					// One config is reused for every port; GetIDeviceInfoFromPort sets PortName
					// before each probe, and the info object receives the values as constructor
					// arguments, so earlier results keep their own port.
					var conf = new ComRs.SerialConfig() { BaudRate = 9600, Parity = Parity.None, DataBits = 8, TimeoutRead = 2000, TimeoutWrite = 2000 };
					var dir = from q in portNames let devinfo = GetIDeviceInfoFromPort(q, conf) where devinfo != null select devinfo;
					rev = dir.ToArray();
				}

				// Returns an empty array, never null, when ContainsItems rejects the port list.
				if (rev == null) { return new IComInfo[0]; }
				return rev;
			}

			private IComInfo GetIDeviceInfoFromPort(string port, ComRs.SerialConfig conf)
			{
				conf.PortName = port;
				var com = new ComRs(conf);

				com.Open();
				// Sends a fixed probe command; any non-null reply counts as a device on this port,
				// whatever its content.
				string response = com.WriteRead("12| 44414853|xx|500:");
				com.Close();

				if (response == null) { return null; }
				return new BelvalixComInfoRs(conf.PortName, conf.BaudRate, conf.Parity, conf.DataBits, conf.TimeoutRead, conf.TimeoutWrite);
			}

			public IComInfo[] GetDevicesCp210x()
			{
				List<BelvalixComInfoCp210x> hidinfs = GetDevices();
				return hidinfs.ToArray();
			}

			private List<BelvalixComInfoCp210x> GetDevices()
			{
				List<BelvalixComInfoCp210x> lc = new List<BelvalixComInfoCp210x>();
				// Each Cp210xInfo is copied field for field into a Belvalix descriptor, keeping
				// the enumerator's order.
				foreach (Cp210xInfo ph in Cp210xCom.GetDevices(6017, 2041, 115200, 600, 2048))
				{
					var cc = new BelvalixComInfoCp210x(ph.Vid, ph.Pid, ph.DevicePath, ph.Baudrate, ph.LineControl, ph.TimeoutRead);
					lc.Add(cc);
				}
				return lc;
			}

			#endregion
			#region Static
			
			/// <summary>
			/// Drops the singleton so the next Instance call builds a new helper; references taken
			/// earlier still point to the old one.
			/// </summary>
			public static void Reset()
			{
				mInstance = null;
			}

			#endregion
		}

		#endregion
	}
}
