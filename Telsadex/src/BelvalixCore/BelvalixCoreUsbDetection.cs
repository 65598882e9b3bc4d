/*
 * Watches WMI for Plug and Play devices that appear or disappear, and turns matching ones into
 * events raised on the thread pool. A single shared instance holds two watchers, which are built
 * only on Windows NT platforms. SetRegistration keeps a list of subscriber ids, starts the
 * watchers while that list is non-empty and stops them when it empties. Each WMI event is handled
 * under the shared lock by SetEvent, which reads the device's class Guid: volumes raise
 * VolumeDetected, while HidUsb-served HID devices and the bridge class raise HidDetected with the
 * device id. Insertions and removals go through the same path, so handlers see no difference
 * between them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Management;
using System.Threading;

namespace Telsadex.BelvalixCore
{
	internal sealed class BelvalixCoreUsbDetection
	{
		#region Fields

		const string cVolumeClassGuid = "{71a27cdd-812a-11d0-bec7-08002be2092f}"; // Volume
		const string cHidClassGuid = "{745a17a0-74d3-11d0-b6fe-00a0c90f57da}"; // HumanInterfaceDevice
		const string cCp210xClassGuid = "{36fc9e60-c465-11cf-8056-444553540000}"; // ClassGuid of CP210x USB to UART Bridge

		// Property name of Management objects.
		const string cTargetInstance = "TargetInstance";
		const string cClassGuid = "ClassGuid";
		const string cDeviceID = "DeviceID";
		const string cService = "Service";
		const string cHidUsb = "HidUsb";

		/// <summary>
		/// Built lazily by Instance; volatile so that a thread reading it without the lock sees a
		/// fully constructed object.
		/// </summary>
		static volatile BelvalixCoreUsbDetection mInstance;
		/// <summary>
		/// Guards singleton creation and is also held while each WMI event is processed, so events
		/// from the two watchers are handled one at a time.
		/// </summary>
		static object mLock = new Object();
		/// <summary>
		/// Stays null on non-Windows platforms, which is why Enable uses null-conditional calls.
		/// </summary>
		ManagementEventWatcher mWatcherUSBIn;
		ManagementEventWatcher mWatcherUSBOut;

		bool mEnable = false;
		/// <summary>
		/// Ids of current subscribers; the watchers run only while this list holds at least one id.
		/// </summary>
		List<Guid> mRegistered;

		#endregion

		#region Events

		public event EventHandler<BelvalixCoreHidDetectedEventArgs> HidDetected;
		public event EventHandler VolumeDetected;

		#endregion

		#region Properties

		public static BelvalixCoreUsbDetection Instance {
			get
			{
				// The first check skips the lock once the instance exists; the second check,
				// inside the lock, stops two threads that both saw null from each building an
				// instance.
				if (mInstance == null) {
					Monitor.Enter(mLock);
					try {
						if (mInstance == null)
							mInstance = new BelvalixCoreUsbDetection();
					}
					finally {
						Monitor.Exit(Volatile.Read(ref mLock));
					}
				}
				return mInstance;
			}
		}

		public bool Enable {
			get { return mEnable; }
			// Private, so only SetRegistration turns watching on or off, and Enable mirrors
			// whether any id is registered.
			private set
			{
				if (value) {
					mWatcherUSBIn?.Start();
					mWatcherUSBOut?.Start();
				}
				else {
					mWatcherUSBIn?.Stop();
					mWatcherUSBOut?.Stop();
				}
				mEnable = value;
			}
		}

		#endregion

		#region Methods

		private BelvalixCoreUsbDetection()
		{
			mRegistered = new List<Guid>();

			// WMI exists on Windows only; elsewhere (Mono) a watcher throws, and so does its
			// finalizer, which ends the process. There no watcher is built.
			if (Environment.OSVersion.Platform != PlatformID.Win32NT)
				return;

			// WITHIN 2 makes WMI poll every two seconds, so a device can be reported up to that
			// long after it changes.
			var queryIn = "SELECT * FROM __InstanceCreationEvent WITHIN 2 WHERE TargetInstance ISA 'Win32_PnPEntity'";
			mWatcherUSBIn = new ManagementEventWatcher(queryIn);
			mWatcherUSBIn.EventArrived += WatcherUSBIn_EventArrived;

			var queryOut = "SELECT * FROM __InstanceDeletionEvent WITHIN 2 WHERE TargetInstance ISA 'Win32_PnPEntity'";
			mWatcherUSBOut = new ManagementEventWatcher(queryOut);
			mWatcherUSBOut.EventArrived += WatcherUSBOut_EventArrived;
		}

		public void SetRegistration(Guid id, bool registration)
		{
			// FirstOrDefault yields Guid.Empty when the id is absent, so a non-empty id that is
			// already present is not added again.
			if (registration) {
				if (mRegistered.FirstOrDefault(x => x == id) == Guid.Empty)
					mRegistered.Add(id);
			}
			else {
				if (mRegistered.FirstOrDefault(x => x == id) != Guid.Empty)
					mRegistered.Remove(id);
			}

			// Recomputed after each change: the first registration starts both watchers, and
			// removing the last one stops them.
			Enable = mRegistered.Count > 0;
		}

		/// <summary>
		/// A missing event object, TargetInstance or ClassGuid, or a class Guid that matches none
		/// of the three constants, ends the call with no event.
		/// </summary>
		private void SetEvent(ManagementBaseObject newEvent)
		{
			if (newEvent != null) {
				var instance = newEvent.GetPropertyValue(cTargetInstance) as ManagementBaseObject;
				if (instance != null) {
					// The same property sequence is handed to the helpers, which search it again
					// for Service and DeviceID.
					var enms = instance.Properties.OfType<PropertyData>();
					var classGuid = enms.FirstOrDefault(x => x.Name == cClassGuid);
					if (classGuid != null) {
						var classGuidValue = classGuid.Value as string;

						// A switch on a string compares exactly, so the Guid text must match the
						// case and braces that WMI reports.
						switch (classGuidValue) {
							case cVolumeClassGuid:	// Volume
								SetEventVolume();
								break;

							case cHidClassGuid:		// HumanInterfaceDevice
								SetEventHid(enms);
								break;

							case cCp210xClassGuid:  // ClassGuid of CP210x USB to UART Bridge
								SetUsbDetected(enms);
								break;
						}
					}
				}
			}
		}

		private void SetEventVolume()
		{
			// Raised on a thread-pool thread so the WMI callback and the held lock are released
			// before handlers run; the sender is this and the args are null.
			ThreadPool.QueueUserWorkItem(unused =>
			{
				if (VolumeDetected != null)
					VolumeDetected(this, null);
			});
		}

		private void SetEventHid(IEnumerable<PropertyData> enms)
		{
			// Only HID entries whose Service property is exactly HidUsb go on; other HID devices
			// are ignored.
			var service = enms.FirstOrDefault(x => x.Name == cService && x.Value as string == cHidUsb);
			if (service != null) {
				SetUsbDetected(enms);
			}
		}

		private void SetUsbDetected(IEnumerable<PropertyData> enms)
		{
			// Without a DeviceID property no event is raised; the id string is captured before
			// queueing, so the work item does not touch the WMI object.
			var devId = enms.FirstOrDefault(x => x.Name == cDeviceID);
			if (devId != null) {
				var id = devId.Value as string;
				ThreadPool.QueueUserWorkItem(unused =>
				{
					if (HidDetected != null)
						HidDetected(this, new BelvalixCoreHidDetectedEventArgs(id));
				});
			}
		}
		#endregion

		#region Event Handlers
		private void WatcherUSBIn_EventArrived(object sender, EventArrivedEventArgs e)
		{
			// Both watchers funnel into SetEvent under mLock, the same lock that guards singleton
			// creation.
			Monitor.Enter(mLock);
			try {
				SetEvent(e.NewEvent);
			}
			finally {
				Monitor.Exit(mLock);
			}
		}

		private void WatcherUSBOut_EventArrived(object sender, EventArrivedEventArgs e)
		{
			Monitor.Enter(mLock);
			try {
				SetEvent(e.NewEvent);
			}
			finally {
				Monitor.Exit(mLock);
			}
		}
		#endregion

	}
}
