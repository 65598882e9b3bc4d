// Stand-in for Windows' device notification: user32's RegisterDeviceNotification /
// UnregisterDeviceNotification and the WM_DEVICECHANGE messages Windows then sends to the registered
// window. A background thread looks at the devices of each registered interface class every 200 ms;
// when one appears or goes, it hands DBT_DEVICEARRIVAL / DBT_DEVICEREMOVECOMPLETE with a
// DEV_BROADCAST_DEVICEINTERFACE naming the device's path to the window's WndProc, on the window's
// own thread. The one class registered for is that of the CP210x bridges: its devices are the ones
// the SiUSBXp library lists, by their device path. The name comes in 8-bit characters (the _A form
// of the structure): the import stood in for names no CharSet, so it is RegisterDeviceNotificationA,
// and Mono reads a char[] field of a structure as 8-bit characters in any case.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using SiUSBXp;

namespace RenlaTia
{
    public static class DeviceNotification
    {
        private const int WM_DEVICECHANGE = 0x219;
        private const int DBT_DEVICEARRIVAL = 0x8000;
        private const int DBT_DEVICEREMOVECOMPLETE = 0x8004;
        private const int DBT_DEVTYP_DEVICEINTERFACE = 5;
        private static readonly Guid CP210xClass = new Guid("{3C5E1462-5695-4E18-876B-F3F3D08AAF18}");

        private class Registration
        {
            public Control Window;
            public Guid Class;
            public List<string> Present;
        }

        private static readonly Dictionary<IntPtr, Registration> sRegistrations = new Dictionary<IntPtr, Registration>();
        private static int sLastHandle;
        private static Thread sWatch;

        /// <summary>
        /// Flags 0: hRecipient is a window; the filter a DEV_BROADCAST_DEVICEINTERFACE naming the
        /// class. Gives zero for another kind of filter or a window that does not exist.
        /// </summary>
        public static IntPtr RegisterDeviceNotification(IntPtr hRecipient, IntPtr NotificationFilter, int Flags)
        {
            Control window = Control.FromHandle(hRecipient);
            if (Flags != 0 || window == null || Marshal.ReadInt32(NotificationFilter, 4) != DBT_DEVTYP_DEVICEINTERFACE)
            {
                return IntPtr.Zero;
            }
            byte[] guid = new byte[16];
            Marshal.Copy(NotificationFilter + 12, guid, 0, 16);
            Registration registration = new Registration { Window = window, Class = new Guid(guid) };
            registration.Present = Devices(registration.Class);
            lock (sRegistrations)
            {
                IntPtr handle = new IntPtr(++sLastHandle);
                sRegistrations.Add(handle, registration);
                if (sWatch == null)
                {
                    sWatch = new Thread(Watch) { IsBackground = true, Name = "DeviceNotification" };
                    sWatch.Start();
                }
                return handle;
            }
        }

        public static bool UnregisterDeviceNotification(IntPtr Handle)
        {
            lock (sRegistrations)
            {
                return sRegistrations.Remove(Handle);
            }
        }

        private static List<string> Devices(Guid interfaceClass)
        {
            List<string> paths = new List<string>();
            if (interfaceClass == CP210xClass)
            {
                uint count = 0;
                SIUSBXP.SI_GetNumDevices(ref count);
                for (uint i = 0; i < count; i++)
                {
                    StringBuilder path = new StringBuilder(512);
                    if (SIUSBXP.SI_GetProductString(i, path, 2) == 0)
                    {
                        paths.Add(path.ToString());
                    }
                }
            }
            return paths;
        }

        private static void Watch()
        {
            while (true)
            {
                Thread.Sleep(200);
                lock (sRegistrations)
                {
                    foreach (Registration registration in sRegistrations.Values)
                    {
                        List<string> now = Devices(registration.Class);
                        foreach (string path in registration.Present)
                        {
                            if (!now.Contains(path))
                            {
                                Send(registration.Window, DBT_DEVICEREMOVECOMPLETE, registration.Class, path);
                            }
                        }
                        foreach (string path in now)
                        {
                            if (!registration.Present.Contains(path))
                            {
                                Send(registration.Window, DBT_DEVICEARRIVAL, registration.Class, path);
                            }
                        }
                        registration.Present = now;
                    }
                }
            }
        }

        /// <summary>
        /// Calls the window's WndProc on its thread with a DEV_BROADCAST_DEVICEINTERFACE (size,
        /// type, reserved, class guid, then the path NUL-terminated) in lParam. The buffer
        /// is zeroed and never shorter than a 255-character name, as the readers take that many.
        /// </summary>
        private static void Send(Control window, int wParam, Guid interfaceClass, string path)
        {
            if (window.IsDisposed || !window.IsHandleCreated)
            {
                return;
            }
            window.BeginInvoke((MethodInvoker)delegate
            {
                byte[] name = Encoding.Default.GetBytes(path + "\0");
                int size = 28 + name.Length;
                byte[] zeros = new byte[Math.Max(size, 28 + 2 * 256)];
                IntPtr broadcast = Marshal.AllocHGlobal(zeros.Length);
                try
                {
                    Marshal.Copy(zeros, 0, broadcast, zeros.Length);
                    Marshal.WriteInt32(broadcast, 0, size);
                    Marshal.WriteInt32(broadcast, 4, DBT_DEVTYP_DEVICEINTERFACE);
                    Marshal.WriteInt32(broadcast, 8, 0);
                    Marshal.Copy(interfaceClass.ToByteArray(), 0, broadcast + 12, 16);
                    Marshal.Copy(name, 0, broadcast + 28, name.Length);
                    Message m = Message.Create(window.Handle, WM_DEVICECHANGE, new IntPtr(wParam), broadcast);
                    typeof(Control).GetMethod("WndProc", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(window, new object[] { m });
                }
                finally
                {
                    Marshal.FreeHGlobal(broadcast);
                }
            });
        }
    }
}
