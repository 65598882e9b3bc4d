// Stand-in for one Windows HID device (the HidDevice class over hid.dll / kernel32 the code
// opens, reads and writes). Reports are 65 bytes both ways on the device's pty: byte 0 is the
// report id 0, then the data NUL-padded to 64 bytes.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Threading;

namespace RenlaTia
{
    public class HidDevice
    {
        public const int cReportLength = 65;

        private HidReportPort mPort;
        private BlockingCollection<byte[]> mReports;

        internal HidDevice(string devicePath, string ptyPath)
        {
            DevicePath = devicePath;
            PtyPath = ptyPath;
            Capabilities = new HidDeviceCapabilities();
        }

        public string DevicePath { get; private set; }

        internal string PtyPath { get; private set; }

        public HidDeviceCapabilities Capabilities { get; private set; }

        public bool IsOpen
        {
            get { return mReports != null; }
        }

        /// <summary>
        /// Opens the device; reports that arrive from then on are kept for Read.
        /// </summary>
        public void OpenDevice(uint readTimeout, uint writeTimeout)
        {
            if (IsOpen)
            {
                return;
            }
            try
            {
                mPort = HidReportPort.Get(PtyPath);
                mReports = new BlockingCollection<byte[]>();
                mPort.Subscribe(mReports);
            }
            catch (IOException)
            {
                mPort = null;
                mReports = null;
            }
            catch (UnauthorizedAccessException)
            {
                mPort = null;
                mReports = null;
            }
        }

        public void CloseDevice()
        {
            if (mReports != null)
            {
                mPort.Unsubscribe(mReports);
                mReports = null;
            }
            NativeMethods.FileStream.CloseShared(DevicePath);
        }

        /// <summary>
        /// Waits up to timeout milliseconds (0 or less: no limit) for the next input report.
        /// </summary>
        public HidDeviceData Read(int timeout)
        {
            BlockingCollection<byte[]> reports = mReports;
            if (reports == null)
            {
                return new HidDeviceData(HidDeviceData.ReadStatus.NotConnected);
            }
            byte[] report;
            try
            {
                if (reports.IsCompleted)
                {
                    return new HidDeviceData(HidDeviceData.ReadStatus.NotConnected);
                }
                if (!reports.TryTake(out report, timeout > 0 ? timeout : Timeout.Infinite))
                {
                    return new HidDeviceData(HidDeviceData.ReadStatus.WaitTimedOut);
                }
            }
            catch (ObjectDisposedException)
            {
                return new HidDeviceData(HidDeviceData.ReadStatus.NotConnected);
            }
            if (report == null)
            {
                return new HidDeviceData(HidDeviceData.ReadStatus.NotConnected);
            }
            return new HidDeviceData(report, HidDeviceData.ReadStatus.Success);
        }

        /// <summary>
        /// Sends data (byte 0 the report id) as one output report.
        /// </summary>
        public bool Write(byte[] data)
        {
            if (!IsOpen)
            {
                return false;
            }
            try
            {
                mPort.Write(GetSendBuffer(data));
                return true;
            }
            catch (IOException)
            {
                return false;
            }
        }

        /// <summary>
        /// One output report: data copied in, cut or NUL-padded to the report length.
        /// </summary>
        public byte[] GetSendBuffer(byte[] data)
        {
            byte[] buffer = new byte[cReportLength];
            Array.Copy(data, buffer, Math.Min(data.Length, cReportLength));
            return buffer;
        }
    }

    public class HidDeviceCapabilities
    {
        public short InputReportByteLength
        {
            get { return HidDevice.cReportLength; }
        }

        public short OutputReportByteLength
        {
            get { return HidDevice.cReportLength; }
        }
    }

    /// <summary>
    /// One reader per pty for the life of the process, handing each 65-byte report to the open
    /// handles of the device (a report nobody has open is lost, as on a closed HID handle).
    /// </summary>
    internal class HidReportPort
    {
        private static readonly Dictionary<string, HidReportPort> sPorts = new Dictionary<string, HidReportPort>();

        private readonly string mPtyPath;
        private readonly System.IO.FileStream mWriteStream;
        private readonly System.IO.FileStream mReadStream;
        private readonly List<BlockingCollection<byte[]>> mSubscribers = new List<BlockingCollection<byte[]>>();
        private bool mClosed;

        private HidReportPort(string ptyPath)
        {
            mPtyPath = ptyPath;
            mReadStream = new System.IO.FileStream(ptyPath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite, 1);
            mWriteStream = new System.IO.FileStream(ptyPath, FileMode.Open, FileAccess.Write, FileShare.ReadWrite, 1);
            Thread thread = new Thread(ReadLoop);
            thread.IsBackground = true;
            thread.Name = "HID " + ptyPath;
            thread.Start();
        }

        public static HidReportPort Get(string ptyPath)
        {
            lock (sPorts)
            {
                HidReportPort port;
                if (!sPorts.TryGetValue(ptyPath, out port))
                {
                    port = new HidReportPort(ptyPath);
                    sPorts[ptyPath] = port;
                }
                return port;
            }
        }

        public void Subscribe(BlockingCollection<byte[]> reports)
        {
            lock (mSubscribers)
            {
                if (mClosed)
                {
                    throw new IOException("The device is gone: " + mPtyPath);
                }
                mSubscribers.Add(reports);
            }
        }

        public void Unsubscribe(BlockingCollection<byte[]> reports)
        {
            lock (mSubscribers)
            {
                mSubscribers.Remove(reports);
            }
            reports.CompleteAdding();
        }

        /// <summary>
        /// Drops the reports an open handle has not read yet.
        /// </summary>
        public void Flush(BlockingCollection<byte[]> reports)
        {
            byte[] report;
            while (reports.TryTake(out report))
            {
            }
        }

        public void Write(byte[] report)
        {
            lock (mWriteStream)
            {
                mWriteStream.Write(report, 0, report.Length);
                mWriteStream.Flush();
            }
        }

        private void ReadLoop()
        {
            byte[] report = new byte[HidDevice.cReportLength];
            int filled = 0;
            try
            {
                while (true)
                {
                    int read = mReadStream.Read(report, filled, report.Length - filled);
                    if (read <= 0)
                    {
                        break;
                    }
                    filled += read;
                    if (filled == report.Length)
                    {
                        Deliver(report);
                        report = new byte[HidDevice.cReportLength];
                        filled = 0;
                    }
                }
            }
            catch (IOException)
            {
            }
            // The pty went away (head unplugged): the handles read "not connected" and the next
            // open starts a new reader.
            lock (sPorts)
            {
                if (sPorts.ContainsKey(mPtyPath) && sPorts[mPtyPath] == this)
                {
                    sPorts.Remove(mPtyPath);
                }
            }
            lock (mSubscribers)
            {
                mClosed = true;
                foreach (BlockingCollection<byte[]> reports in mSubscribers)
                {
                    reports.CompleteAdding();
                }
                mSubscribers.Clear();
            }
        }

        private void Deliver(byte[] report)
        {
            lock (mSubscribers)
            {
                foreach (BlockingCollection<byte[]> reports in mSubscribers)
                {
                    reports.Add((byte[])report.Clone());
                }
            }
        }
    }
}
