// Stand-in for the Windows HID device list (hid.dll / setupapi behind the HidDevices class the
// code enumerates). The devices are named in the environment variable HEAD_HID_DEVICES as
// ';'-separated entries "<Windows style device path>=<pty path>", the device path holding
// vid_xxxx&pid_xxxx. A listed device whose pty does not exist is not attached.
using System;
using System.Collections.Generic;
using System.IO;

namespace RenlaTia
{
    public static class HidDevices
    {
        public const string cEnvironmentVariable = "HEAD_HID_DEVICES";

        public static IEnumerable<HidDevice> Enumerate()
        {
            List<HidDevice> devices = new List<HidDevice>();
            string list = Environment.GetEnvironmentVariable(cEnvironmentVariable);
            if (string.IsNullOrEmpty(list))
            {
                return devices;
            }
            foreach (string entry in list.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
            {
                int split = entry.LastIndexOf('=');
                if (split <= 0)
                {
                    continue;
                }
                string ptyPath = entry.Substring(split + 1);
                if (File.Exists(ptyPath))
                {
                    devices.Add(new HidDevice(entry.Substring(0, split), ptyPath));
                }
            }
            return devices;
        }

        /// <summary>
        /// The pty of a listed device path, or null when the device is not attached.
        /// </summary>
        internal static string GetPtyPath(string devicePath)
        {
            foreach (HidDevice device in Enumerate())
            {
                if (device.DevicePath == devicePath)
                {
                    return device.PtyPath;
                }
            }
            return null;
        }
    }
}
