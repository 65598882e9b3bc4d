using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace RenlaTia
{
    /// <summary>
    /// Collects the device paths whose shared file stream failed, one instance per process.
    /// </summary>
    public class HidErrorDetection
    {
        private static readonly HidErrorDetection mInstance = new HidErrorDetection();
        private readonly List<string> mErrorFileStream = new List<string>();

        private HidErrorDetection()
        {
        }

        public static HidErrorDetection Instance
        {
            get { return mInstance; }
        }

        public void ReportErrorFileStream(string devicePath)
        {
            lock (mErrorFileStream)
            {
                mErrorFileStream.Add(devicePath);
            }
            Trace.WriteLine(DateTime.Now.ToString("s") + " HID file stream error: " + devicePath);
        }
    }
}
