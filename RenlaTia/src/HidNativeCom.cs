/*
 * Opens one HID device and exchanges text with it in one of two modes chosen by product id. For
 * 0x07FD it uses UTF-8 and listens: Listen opens a FileStream on a shared handle and chains
 * asynchronous report reads into a QueueHold, which a background thread drains, decoding each
 * buffer and raising EventDataRead. Other ids use ASCII and synchronous timed reads through the
 * device object. Close has to stop the listener before it closes the device, so that the dispatch
 * thread can exit.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using Microsoft.Win32.SafeHandles;
using RenlaTia;

namespace RenlaTia
{
    public class HidNativeCom : IDisposable
    {
        public const ushort cVidV2 = 0x1775;
        public const ushort cPidV2 = 0x07FD;

        public event Action<object, string> EventDataRead;
        private HidDevice mHidDevice;
        private HidNativeInfo mHidNativeInfo;
        private bool mIsAsync;

        private bool mListenEnabled;
        private bool mIsListening;
        private bool mEnteredQueueThread;
        private Thread mThread;
        private FileStream mFileStream;
        private Encoding mEncoding;
        private QueueHold<byte[]> mQueueReceive;
        private SafeFileHandle mReadWriteHandle;

        public HidNativeCom(HidNativeInfo info)
        {
            mHidNativeInfo = info;
            // Only product id 0x07FD takes the listening path in Open; every other id opens the
            // device for synchronous reads.
            mIsAsync = info.Pid == cPidV2;
            if (info.Pid == cPidV2)
            {
                mEncoding = Encoding.UTF8;
            }
            else
            {
                mEncoding = Encoding.ASCII;
            }
        }

        public bool IsOpen
        {
            get { return mHidDevice != null; }
        }

        /// <summary>
        /// The write result is not checked, so a read still follows a failed write. Null comes back
        /// when the device is not open or the read does not succeed.
        /// </summary>
        public string WriteRead(string text)
        {
            string read = null;
            if (IsOpen)
            {
                Write(text);
                read = Read();
            }
            return read;
        }

        public object WriteString(string text)
        {
            return Write(text);
        }

        public bool WriteOnly(string text)
        {
            if (!IsOpen)
            {
                return false;
            }
            return Write(text);
        }

        private bool Write(string text)
        {
            bool retVal = false;
            // The leading zero byte becomes the first byte of the report, where HID expects the
            // report id.
            byte[] data = mEncoding.GetBytes("\0" + text);
            try
            {
                // A FileStream exists only while listening. In that case GetSendBuffer builds the
                // report, which goes to the shared stream instead of through the device object.
                if (mFileStream != null)
                {
                    byte[] buffer = mHidDevice.GetSendBuffer(data);
                    mFileStream.Write(buffer, 0, buffer.Length);
                    retVal = true;
                }
                else
                {
                    retVal = mHidDevice.Write(data);
                }
            }
            catch (Exception)
            {
                // On any failure, the stream is closed and the error reported; without a stream,
                // the device is closed instead. Either way, false is returned.
                if (mFileStream != null)
                {
                    mFileStream.Close();
                    mFileStream = null;
                    HidErrorDetection.Instance.ReportErrorFileStream(mHidNativeInfo.DevicePath);
                }
                else if (mHidDevice != null)
                {
                    mHidDevice.CloseDevice();
                }
            }

            return retVal;
        }

        private string Read()
        {
            HidDeviceData deviceData = mHidDevice.Read((int)mHidNativeInfo.TimeoutRead);
            if (deviceData.Status != HidDeviceData.ReadStatus.Success)
            {
                return null;
            }
            return mEncoding.GetString(deviceData.Data);
        }

        /// <summary>
        /// Returns null on timeout or on any status other than Success. The bytes are decoded
        /// whole, so zero padding at the end of the report stays in the string.
        /// </summary>
        public string ReadString(int timeout)
        {
            HidDeviceData deviceData = mHidDevice.Read(timeout);
            if (deviceData.Status != HidDeviceData.ReadStatus.Success)
            {
                return null;
            }
            return mEncoding.GetString(deviceData.Data);
        }

        /// <summary>
        /// The enable flag is set first because the completion callback and the dispatch thread
        /// loop on it. When the stream is already open, this only issues another read.
        /// </summary>
        public void Listen()
        {
            mListenEnabled = true;
            if (mFileStream == null)
            {
                SafeFileHandle h = null;
                // The handle is used only if it opens and its input queue flushes. The async
                // FileStream gets a buffer of one input report.
                if (NativeMethods.FileStream.CreateSharedReadWriteHandle(mHidDevice.DevicePath, out h) && NativeMethods.FileStream.HidD_FlushQueue(h))
                {
                    mFileStream = new FileStream(h, FileAccess.ReadWrite,
                        (int)mHidDevice.Capabilities.InputReportByteLength, true);
                }
                // On failure, the half-open handle is closed and listening is disabled before the
                // throw, so Open can roll back.
                if (mFileStream == null)
                {
                    if (h != null)
                    {
                        h.Close();
                    }
                    mListenEnabled = false;
                    throw new InvalidOperationException();
                }
                mReadWriteHandle = h;
                // The queue becomes null again only when the dispatch thread exits, so this guard
                // keeps one dispatch thread per queue.
                if (mQueueReceive == null)
                {
                    mQueueReceive = new QueueHold<byte[]>();
                    mEnteredQueueThread = false;
                    mThread = new Thread((ThreadStart)(ReportListenRead));
                    mThread.IsBackground = true;
                    mThread.Start();
                }
            }
            DoListen();
        }

        /// <summary>
        /// Issues one asynchronous read of exactly one input report. AsyncReadCompleted issues the
        /// next one, so reads form a chain while mListenEnabled stays true. An error while starting
        /// a read is swallowed, and that ends the chain.
        /// </summary>
        private void DoListen()
        {
            mIsListening = true;
            try
            {
                byte[] buffer = new byte[(int)mHidDevice.Capabilities.InputReportByteLength];
                mFileStream.BeginRead(buffer, 0, (int)mHidDevice.Capabilities.InputReportByteLength,
                    new AsyncCallback(AsyncReadCompleted), (object)buffer);
            }
            catch { }
            finally
            {
                mIsListening = false;
            }
        }

        private void AsyncReadCompleted(IAsyncResult result)
        {
            if (mListenEnabled)
            {
                try
                {
                    byte[] data = (byte[])result.AsyncState;
                    mFileStream.EndRead(result);
                    if (mQueueReceive != null)
                    {
                        mQueueReceive.Add(data);
                    }
                }
                catch (IOException)
                {
                }
                catch (Exception)
                {
                }
                finally
                {
                    // Reads are issued again even after a failed read, as long as listening is
                    // still enabled.
                    if (mListenEnabled)
                    {
                        DoListen();
                    }
                }
            }
        }

        private void ReportListenRead()
        {
            ReportListenRead((object)null);
        }

        /// <summary>
        /// Handlers run on this background thread. After Release, GetNextItem returns null and
        /// GetString throws. The empty catch absorbs that, the loop sees mListenEnabled false, and
        /// setting the queue to null signals WaitClose.
        /// </summary>
        private void ReportListenRead(object obj)
        {
            mEnteredQueueThread = true;
            while (mListenEnabled)
            {
                try
                {
                    var data = mQueueReceive.GetNextItem();
                    var fromUsb = mEncoding.GetString(data);
                    if (mListenEnabled && fromUsb != null)
                    {
                        if (EventDataRead != null)
                        {
                            EventDataRead(this, fromUsb);
                        }
                    }
                }
                catch { }
            }
            mQueueReceive = null;
            mEnteredQueueThread = false;
        }

        public bool Open()
        {
            if (!IsOpen)
            {
                var devices = HidDevices.Enumerate().ToArray();
                var device = devices.FirstOrDefault(x => x.DevicePath == mHidNativeInfo.DevicePath);
                if (device != null)
                {
                    // mHidDevice is set before Listen because Listen reads its path and
                    // capabilities. If Listen throws, mHidDevice is reset so IsOpen stays false,
                    // and the exception is passed on.
                    if (mIsAsync)
                    {
                        mHidDevice = device;
                        try
                        {
                            Listen();
                        }
                        catch
                        {
                            mListenEnabled = false;
                            mHidDevice = null;
                            throw;
                        }
                        Thread.Sleep(250);
                    }
                    else if (device != null)
                    {
                        // TimeoutRead is used for both timeouts. mHidDevice is set only if the
                        // device actually opened.
                        device.OpenDevice(mHidNativeInfo.TimeoutRead, mHidNativeInfo.TimeoutRead);
                        if (device.IsOpen)
                        {
                            mHidDevice = device;
                        }
                    }
                }
            }

            return IsOpen;
        }

        public bool Close()
        {
            if (IsOpen)
            {
                // The order matters: clearing the flag stops the read chain, Release wakes the
                // dispatch thread, closing the stream ends any pending read, and WaitClose gives
                // the thread time to exit before the device closes.
                if (mListenEnabled)
                {
                    mListenEnabled = false;
                    mQueueReceive.Release();
                    if (mFileStream != null)
                    {
                        mFileStream.Close();
                        mFileStream = null;
                    }
                    WaitClose();
                }
                if (mHidDevice != null)
                {
                    mHidDevice.CloseDevice();
                    mHidDevice = null;
                }
                if (mReadWriteHandle != null)
                {
                    mReadWriteHandle.Close();
                }
            }

            return !IsOpen;
        }

        /// <summary>
        /// Polls every 5 ms until the dispatch thread clears the queue, giving up after 20 rounds,
        /// which is about 100 ms.
        /// </summary>
        void WaitClose()
        {
            for (int count = 0; (mQueueReceive != null) && (count < 100); count += 5)
            {
                Thread.Sleep(5);
            }
        }

        bool mIsDisposed;
        /// <summary>
        /// Runs Close only once; the finalizer also calls it.
        /// </summary>
        public void Dispose()
        {
            if (!mIsDisposed)
            {
                Close();
                mIsDisposed = true;
            }
        }

        ~HidNativeCom()
        {
            Dispose();
        }
    }
}
