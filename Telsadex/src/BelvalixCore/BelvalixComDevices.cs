/*
 * Keeps the process-wide list of connected HID and CP210x devices and refreshes it on demand. A
 * refresh runs under a named mutex and asks BelvalixCom.DevHelper for descriptors of each device
 * type in turn. It reuses any already open device at the same path and probes the rest in parallel
 * for their basic head data. Open devices that disappeared are marked as plugged out before the
 * list is replaced. Removal goes through the same mutex, and serial ports are not part of the
 * search.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Telsadex.ComCP2110;
using Telsadex.ComHidNative;
using Telsadex.BelvalixCore.Extensions;

namespace Telsadex.BelvalixCore
{
	internal sealed class BelvalixComDevices
	{
		#region Members

		private static System.Threading.Mutex mMutex;
		private const string cMutexName = "Devs-2020f315-1cf4-4c84-b0e2-4089f38c9509";
		private static object mLock = new object();
		private static volatile BelvalixComDevices mInstance;
		private List<BelvalixComDevice> mBelvalixComDevices = new List<BelvalixComDevice>();

		#endregion
		#region Constructor

		/// <summary>
		/// Besides obtaining the named mutex, this clears the directories used by
		/// InterInstanceComDevices and BelvalixCoreFileLock, so building the instance again after
		/// Reset clears them again.
		/// </summary>
		private BelvalixComDevices()
		{
			mBelvalixComDevices = new List<BelvalixComDevice>();
			mMutex = mMutex.GetMutex(false, cMutexName);
			InterInstanceComDevices.Instance.ClearDirectory();
			BelvalixCoreFileLock.ClearDirectory();
		}

		#endregion
		#region Properties

		/// <summary>
		/// Unlike DevHelper, every access takes the lock, so the first caller runs the constructor
		/// and any concurrent caller waits for it.
		/// </summary>
		public static BelvalixComDevices Instance
		{
			get
			{
				lock (mLock)
				{
					if (mInstance == null)
					{
						mInstance = new BelvalixComDevices();
					}
				}

				return mInstance;
			}
		}

		public static bool Exists
		{
			get { return mInstance != null; }
		}

		/// <summary>
		/// Returns a copy, so callers can iterate it while a refresh replaces the list.
		/// </summary>
		public BelvalixComDevice[] Devices
		{
			get { return mBelvalixComDevices.ToArray(); }
		}

		#endregion
		#region Public Methods

		public BelvalixComDevice[] SearchDevices()
		{
			SyncDevices();
			return mBelvalixComDevices.ToArray();
		}

		#endregion
		#region Private Methods

		/// <summary>
		/// Open devices missing from the new scan are told they were unplugged, while closed ones
		/// are simply dropped. The list is replaced wholesale, so a device object survives only
		/// when CheckDevices reused it.
		/// </summary>
		private void SyncDevices()
		{
			if (mMutex.WaitOne())
			{
				try
				{
					BelvalixComDevice[] devs = GetNoneRsDevices();
					BelvalixComDevice[] failings = mBelvalixComDevices.Where(x => devs.FirstOrDefault(y => y.DevicePath == x.DevicePath) == null && x.IsOpen).ToArray();
					foreach (BelvalixComDevice d in failings)
					{
						d.SetPluggedOut();
					}

					mBelvalixComDevices = devs.ToList();
				}
				finally
				{
					mMutex.ReleaseMutex();
				}
			}
		}

		private BelvalixComDevice[] GetNoneRsDevices()
		{
			return GetDevicesNoneRs();
		}

		private BelvalixComDevice[] GetDevicesNoneRs()
		{
			var enu = from q in GetDevicesPerTypeNoneRs() from a in q select a;
			return enu.ToArray();
		}

		/// <summary>
		/// Requests device types by index until one returns null: 0 is HID, 1 is CP210x and 2 ends
		/// the loop, since CheckDevices never returns null. A new type needs a new case with no gap
		/// in the numbering.
		/// </summary>
		private IEnumerable<BelvalixComDevice[]> GetDevicesPerTypeNoneRs()
		{
			for (int i = 0, size = int.MaxValue; i < size; ++i)
			{
				BelvalixComDevice[] result = GetDevicesNoneRs(i);
				if (result == null)
				{
					break;
				}

				yield return result;
			}
		}

		private BelvalixComDevice[] GetDevicesNoneRs(int index)
		{
			BelvalixComDevice[] result = null;

			switch (index)
			{
				case 0: // hid
					result = GetDevicesHid();
					break;
				case 1: // cp210x
					result = GetDevicesCp210x();
					break;
			}

			return result;
		}

		private BelvalixComDevice[] GetDevicesHid()
		{
			var infos = BelvalixCom.DevHelper.Instance.GetDevicesHid();
			return CheckDevices(infos);
		}

		private BelvalixComDevice[] GetDevicesCp210x()
		{
			var infos = BelvalixCom.DevHelper.Instance.GetDevicesCp210x();
			return CheckDevices(infos);
		}

		/// <summary>
		/// Only devices open before the scan are reused. Parallel.Invoke runs one probe per
		/// descriptor and returns after all finish. Each action writes only its own
		/// CheckDeviceAction, so results are read afterwards, in descriptor order.
		/// </summary>
		private BelvalixComDevice[] CheckDevices(IComInfo[] infos)
		{
			var opens = mBelvalixComDevices.Where(x => x.IsOpen).ToArray();
			var lList = (from q in infos select GetCheckDeviceAction(q, opens)).ToArray();

			System.Threading.Tasks.Parallel.Invoke(lList.Select(x => x.Action).ToArray());

			var r = from q in lList where q.Device != null select q.Device;
			return r.ToArray();
		}

		private CheckDeviceAction GetCheckDeviceAction(IComInfo info, BelvalixComDevice[] opens)
		{
			CheckDeviceAction cda = new CheckDeviceAction();
			cda.Action = () =>
			{
				// An open device is reused without probing it again. A new one is kept only if
				// reading basic head data succeeds; otherwise its slot stays null and it is left
				// out.
				BelvalixComDevice belvalix = opens.FirstOrDefault(x => x.DevicePath == info.DevicePath);

				if (belvalix == null)
				{
					BelvalixComDevice z = new BelvalixComDevice(info);

					if (z.RefreshHeadData(BelvalixHeadDataLevel.Basic, true))
					{
						z.IsDeviceNotDefined = CheckBasicHeadData(z);
						belvalix = z;
					}
				}

				if (belvalix != null)
				{
					cda.Device = belvalix;
				}
			};

			return cda;
		}

		private bool StartDeviceErrorManagerItem(string devpath)
		{
			return true;
		}

		private bool CheckBasicHeadData(BelvalixComDevice diz)
		{
			// True, meaning not defined, when ContainsItems finds no Geos entries.
			return diz == null || !diz.Geos.ContainsItems();
		}

		#endregion
		#region Public Methods

		/// <summary>
		/// Closes the device if it is open and removes it, under the same mutex as SyncDevices; an
		/// unknown path does nothing.
		/// </summary>
		public void RemoveDevice(string devpath)
		{
			if (mMutex.WaitOne())
			{
				try
				{
					BelvalixComDevice belvalix = mBelvalixComDevices.FirstOrDefault(x => x.DevicePath == devpath);
					if (belvalix != null)
					{
						RemoveDeviceInternal(belvalix);
					}
				}
				finally
				{
					mMutex.ReleaseMutex();
				}
			}
		}

		private void RemoveDeviceInternal(BelvalixComDevice zcd)
		{
			if (zcd != null)
			{
				if (zcd.IsOpen)
				{
					zcd.Close();
				}
				// The match is by path, but Remove receives the object itself, which RemoveDevice
				// looked up from this same list.
				if (mBelvalixComDevices.Exists(x => x.DevicePath == zcd.DevicePath))
				{
					mBelvalixComDevices.Remove(zcd);
				}
			}
		}

		/// <summary>
		/// Calls Close on every listed device, open or not, without taking the mutex, and leaves
		/// the devices in the list.
		/// </summary>
		public void CloseDevices()
		{
			foreach (BelvalixComDevice diz in mBelvalixComDevices)
			{
				diz.Close();
			}
		}

		/// <summary>
		/// Also resets InterInstanceComDevices; the next Instance call constructs a new object,
		/// which clears the shared directories again.
		/// </summary>
		public static void Reset()
		{
			InterInstanceComDevices.Reset();
			mInstance = null;
		}

		#endregion
		#region Nested Classes

		/// <summary>
		/// Pairs a probe with the slot it fills; Device stays null when nothing should be listed.
		/// </summary>
		private class CheckDeviceAction
		{
			public Action Action;
			public BelvalixComDevice Device;
		}

		#endregion
	}
}
