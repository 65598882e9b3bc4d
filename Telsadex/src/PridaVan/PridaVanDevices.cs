using System;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using Telsadex.BelvalixCore;

namespace Telsadex.PridaVan
{
    /// <summary>
    /// Contains methods for searching devices and USB listening.
    /// </summary>
    public class PridaVanDevices
    {
        /// <summary>
        /// Runs once before first use of any static member, so the USB listener and the COM watcher
        /// are wired before EnableDeviceChanged or DeviceChanged can be touched.
        /// </summary>
        static PridaVanDevices()
        {
            var processName = System.Diagnostics.Process.GetCurrentProcess().ProcessName;
            mBelvalixCoreUsbHidListener = new BelvalixCoreUsbHidListener();
            mBelvalixCoreUsbHidListener.Filter = new BelvalixCoreHidFilter().GetDefaultFilter();
            mBelvalixCoreUsbHidListener.HidDetected += belvalixCoreUsbDetection_HidDetected;
            // Both the USB listener and the inter-instance COM watcher feed the same DeviceChanged
            // event, so a subscriber cannot tell which source fired.
            InterInstanceComDevices.Instance.DeviceChanged += interInstanceComDevices_DeviceChanged;
        }

        /// <summary>
        /// Gets the version of the PridaVan assembly.
        /// </summary>
        public static string Version
        {
            get { return Assembly.GetExecutingAssembly().GetName().Version.ToString(); }
        }

        /// <summary>
        /// Gets the machine's userrole
        /// </summary>
        public static PridaVanUserRole UserRole
        {
            get { return new PridaVanUserRoleHelper().GetUserRole(); }
        }

        /// <summary>
        /// Enables the change detection of the devices.
        /// </summary>
        /// <remarks>
        /// if enabled, the event <see cref="DeviceChanged" /> may be called, when a device is plug in or out.
        /// </remarks>
        public static bool EnableDeviceChanged
        {
            get
            {
                return mBelvalixCoreUsbHidListener.Enable;
            }
            set 
            { 
                // Both sources are switched together, but the getter reads only the USB listener,
                // so it reports the USB state alone.
                InterInstanceComDevices.Instance.Enable = mBelvalixCoreUsbHidListener.Enable = value;
            }
        }

        /// <summary>
        /// This event is fired when devices are added or removed.
        /// </summary>
        public static event EventHandler DeviceChanged;

        /// <summary>
        /// Searches all BELVALIX devices.
        /// </summary>
        /// <returns>a list of devices</returns>
        public static PridaVanDevice[] GetDevices()
        {
            // Each call searches again and wraps new instances, so two calls never return the same
            // objects for one physical device.
            return BelvalixComDevices.Instance.SearchDevices().Select(x => new PridaVanDevice(x)).ToArray();
        }

        /// <summary>
        /// Set the userrole to the machine.
        /// </summary>
        /// <param name="userRole">the userrole to set</param>
        /// <param name="password">the password of the userrole</param>
        /// <returns>true, when setting successful</returns>
        public static bool SetUserRole(PridaVanUserRole userRole, string password)
        {
            return new PridaVanUserRoleHelper().SetUserRole(userRole, password);
        }

        /// <summary>
        /// Determines if a com port is a valid device.
        /// </summary>
        /// <param name="port">the serial (virtual) com port</param>
        /// <param name="baudrate">the corresponding baudrate</param>
        /// <returns>returns the devices, when it is a valid BELVALIX device</returns>
        public static PridaVanDevice GetDeviceFromComPort(string port, int baudrate)
        {
            // Uses no parity, 8 data bits and 2000 for both timeouts; only port and baud rate come
            // from the caller.
            var comInfo = new BelvalixComInfoRs(port, baudrate, System.IO.Ports.Parity.None, 8, 2000, 2000);
            var device = new BelvalixComDevice(comInfo);
            // The device counts as valid only when the basic head data can be read, so an open
            // port with some other hardware attached yields null.
            var succ = device.RefreshHeadData(BelvalixHeadDataLevel.Basic, true);
            return  succ ? new PridaVanDevice(device) : null;
        }

        #region private member
        private static void belvalixCoreUsbDetection_HidDetected(object sender, EventArgs e)
        {
            OnDevicesChanged();
        }

        private static void interInstanceComDevices_DeviceChanged(object sender, EventArgs e)
        {
            OnDevicesChanged();
        }

        private static void OnDevicesChanged()
        {
            if (DeviceChanged != null)
            {
                // Sender and arguments are always null, so handlers must not rely on either.
                DeviceChanged(null, null);
            }
        }
        #endregion member

        #region private field
        static readonly BelvalixCoreUsbHidListener mBelvalixCoreUsbHidListener;
        #endregion private field
    }
}
