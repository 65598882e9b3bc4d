/*
 * Wraps one HID device, found by the device path in a HidNativeInfo, and sends and receives text
 * through it. The constructor picks one of two modes from the PID. In synchronous mode the device
 * is opened with a read timeout, and Write and Read go straight to the HidDevice. In asynchronous
 * mode Open builds a shared read/write FileStream and keeps a chain of overlapped reads running,
 * each filling one input-report buffer that is queued; a background thread decodes each queued
 * buffer and raises EventDataRead. Close clears the listen flag first, then closes the stream,
 * waits for the reporting thread, and finally closes the device and handle.
 */
using System;
using System.Linq;
using System.Text;
using RenlaTia;

namespace Telsadex.ComHidNative
{
    using Microsoft.Win32.SafeHandles;
    using System.IO;
    using System.Threading;

    using Telsadex.CommonLib;

    internal partial class HidNativeCom : IDisposable
    {
        #region Public Constants

        /// <summary>
        /// VID Constant Value
        /// </summary>
        public const ushort cVidV2 = 0x1771;

        /// <summary>
        /// PID Constant Value
        /// </summary>
        public const ushort cPidV2 = 0x07fd;

        #endregion
         
        #region Public Events

        /// <summary>
        /// Event when data is read from the device.
        /// </summary>
        public event Action<object, string> EventDataRead;

        #endregion
        
        #region Constructor

        /// <summary>
        /// Construct the object.
        /// </summary> 
        /// <param name="info">The device information.</param>
        public HidNativeCom(HidNativeInfo info)
        {
            mHidNativeInfo = info;
            // The PID alone selects the mode: for example Pid 0x07fd (cPidV2) gives asynchronous
            // listening with UTF-8, and any other PID gives synchronous I/O with ASCII.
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

        #endregion

        #region Public Properties
         
        /// <summary>
        /// Is the device open.
        /// </summary>
        public bool IsOpen
        {
            get
            {
                // Open assigns mHidDevice only once the device is usable, and Close sets it back
                // to null, so this null check is the open state.
                return mHidDevice != null;
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Write and then Read the response data.
        /// </summary>
        /// <param name="text">A text to write.</param>
        /// <returns>A response text.</returns>
        public string WriteRead(string text)
        {
            // Stays null when the device is closed, or when Read reports a status other than
            // Success.
            string result = null;
            if (IsOpen)
            {
                Write(text);
                result = Read();
            }

            return result;
        }

        /// <summary>
        /// Write only.
        /// </summary>
        /// <param name="text">A text to write.</param>
        public bool WriteOnly(string text)
        {
            bool result = false;
            if (IsOpen)
            {
                result = Write(text);
            }

            return result;
        }

        /// <summary>
        /// Write a text to the device.
        /// </summary>
        /// <param name="text">A text to write.</param>
        private bool Write(string text)
        {
            bool result = false;
            // The encoding chosen in the constructor turns the text into raw bytes before any
            // report framing.
            byte[] bytes = mEncoding.GetBytes(text);
            try
            {
                // A non-null stream means asynchronous mode, where GetSendBuffer packs the bytes
                // into a report buffer that is written straight to the shared handle.
                if (mFileStream != null)
                {
                    byte[] data = mHidDevice.GetSendBuffer(bytes);
                    mFileStream.Write(data, 0, data.Length);
                    result = true;
                }
                else
                {
                    result = mHidDevice.Write(bytes);
                }
            }
            catch (Exception)
            {
                // On failure the asynchronous path drops its stream and reports the device path,
                // while the synchronous path closes the device; either way the method returns
                // false.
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

            return result;
        }

        /// <summary>
        /// Read the response data.
        /// </summary>
        /// <returns>A response text.</returns>
        private string Read()
        {
            // TimeoutRead from the device information bounds how long this read waits.
            HidDeviceData data = mHidDevice.Read((int)mHidNativeInfo.TimeoutRead);
            if (data.Status != HidDeviceData.ReadStatus.Success)
                return null;

            return mEncoding.GetString(data.Data);
        }

        /// <summary>
        /// Start listening to the device.
        /// </summary>
        private void Listen()
        {
            // The flag is set before the stream exists, so the completion callback and the
            // reporting loop both treat listening as active from the first read on.
            mListenEnabled = true;

            if (mFileStream == null)
            {
                SafeFileHandle readWriteHandle = null;
                // The shared handle is opened and the device input queue is flushed; the stream is
                // created only if both calls succeed, and it is sized to one input report with
                // asynchronous I/O on.
                if (NativeMethods.FileStream.CreateSharedReadWriteHandle(mHidDevice.DevicePath, out readWriteHandle) == true &&
                    NativeMethods.FileStream.HidD_FlushQueue(readWriteHandle) == true)
                {
                    mFileStream = new FileStream(readWriteHandle, FileAccess.ReadWrite, (int)mHidDevice.Capabilities.InputReportByteLength, true);
                }

                if (mFileStream == null)
                {
                    if (readWriteHandle != null)
                    {
                        readWriteHandle.Close();
                    }

                    // Failure closes any half-opened handle and throws; Open catches this
                    // exception and resets the object to closed.
                    throw new InvalidOperationException();
                }

                mReadWriteHandle = readWriteHandle;

                // The reporting thread and its queue are created only while no queue exists, so
                // repeated calls do not start a second consumer.
                if (mQueueReceive == null)
                {
                    mQueueReceive = new QueueHold<byte[]>();
                    mEnteredQueueThread = false;
                    mThread = new Thread(new ThreadStart(ReportListenRead));
                    mThread.IsBackground = true;
                    mThread.Start();
                }
            }

            DoListen();
        }

        /// <summary>
        /// Listen again to the device.
        /// </summary>
        private void DoListen()
        {
            mIsListening = true;

            try
            {
                // Each read gets a fresh buffer of exactly one input report, passed as the async
                // state so the completion callback receives the same array.
                byte[] buffer = new byte[mHidDevice.Capabilities.InputReportByteLength];
                mFileStream.BeginRead(buffer, 0, (int)mHidDevice.Capabilities.InputReportByteLength, new AsyncCallback(AsyncReadCompleted), buffer);
            }
            catch
            {
            }
            finally
            {
                // mIsListening is true only while BeginRead is being issued, not for the time the
                // read stays pending.
                mIsListening = false;
            }
        }

        /// <summary>
        /// Handle data read.
        /// </summary>
        /// <param name="result">The result of the asynchronous read.</param>
        private void AsyncReadCompleted(IAsyncResult result)
        {
            // Once Close has cleared the flag, a completion from the closed stream is ignored and
            // the read chain is not re-armed.
            if (mListenEnabled == false)
            {
                return;
            }

            try
            {
                byte[] buffer = (byte[])result.AsyncState;
                mFileStream.EndRead(result);

                if (mQueueReceive != null)
                {
                    // The whole report-sized buffer is queued, whatever byte count EndRead
                    // returned.
                    mQueueReceive.Add(buffer);
                }
            }
            catch (System.IO.IOException)
            {
            }
            catch (Exception)
            {
                string.Concat("Error while reading an input report from the USB Ser/HID device", Environment.NewLine, this.ToString());
            }
            finally
            {
                // If either there is a failure reading, or the read was processed,
                // go back to listening for input data.
                if (mListenEnabled == true)
                {
                    // Re-issuing the read here keeps exactly one read pending at a time, whether
                    // the last one succeeded or failed.
                    DoListen();
                }
            }
        }

        /// <summary>
        /// Report the listened value.
        /// </summary>
        private void ReportListenRead()
        {
            // This parameterless overload matches the ThreadStart delegate used to start the
            // reporting thread.
            ReportListenRead(null);
        }

        /// <summary>
        /// Report the listened value.
        /// </summary>
        /// <param name="obj">Not used.</param>
        private void ReportListenRead(object obj)
        {
            mEnteredQueueThread = true;
            while (mListenEnabled)
            {
                try
                {
                    // Each dequeued buffer is decoded in full, so trailing zero bytes of a report
                    // also reach the text.
                    byte[] data = mQueueReceive.GetNextItem();
                    string text = mEncoding.GetString(data);
                    // mListenEnabled is checked again because Close may have begun while an item
                    // was being taken from the queue.
                    if (mListenEnabled && text != null && EventDataRead != null)
                    {
                        EventDataRead(this, text);
                    }
                }
                catch
                {
                }
            }

            // Clearing the queue tells WaitClose that the reporting thread has left its loop.
            mQueueReceive = null;
            mEnteredQueueThread = false;
        }

        /// <summary>
        /// Open the device.
        /// </summary>
        /// <returns>true for success.</returns>
        public bool Open()
        {
            if (IsOpen == false)
            {
                // A fresh enumeration is searched for the exact stored path, so a device that has
                // been unplugged makes Open return false.
                HidDevice device = HidDevices.Enumerate().ToArray().FirstOrDefault(x => x.DevicePath == mHidNativeInfo.DevicePath);
                if (device != null)
                {
                    if (mIsAsync)
                    {
                        // mHidDevice must be set before Listen, which reads its path and input
                        // report length.
                        mHidDevice = device;
                        try
                        {
                            Listen();
                            Thread.Sleep(250);
                        }
                        catch (InvalidOperationException)
                        {
                            mListenEnabled = false;
                            mHidDevice = null;
                        }
                    }
                    else if (device != null)
                    {
                        // The read timeout is passed for both timeout arguments.
                        device.OpenDevice(mHidNativeInfo.TimeoutRead, mHidNativeInfo.TimeoutRead);
                        if (device.IsOpen)
                        {
                            // The device is kept only if it reports open, so a failed open leaves
                            // IsOpen false.
                            mHidDevice = device;
                        }
                    }
                }
            }

            return IsOpen;
        }

        /// <summary>
        /// Close the device.
        /// </summary>
        /// <returns>true for success.</returns>
        public bool Close()
        {
            if (IsOpen)
            {
                if (mListenEnabled)
                {
                    // Clearing the flag first stops the completion callback from re-arming reads
                    // and lets the reporting loop end once its current wait returns.
                    mListenEnabled = false;
                    mQueueReceive.Release();
                    if (mFileStream != null)
                    {
                        mFileStream.Close();
                        mFileStream = null;
                    }

                    // Waiting here, before the device is closed, gives the reporting thread time
                    // to finish using the queue.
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

            // Returns true once the device is closed, and also when it was never open.
            return IsOpen == false;
        }

        /// <summary>
        /// Wait to close the device.
        /// </summary>
        private void WaitClose()
        {
            // i rises by 5 up to 100, so this waits at most 20 sleeps of 5 ms (about 100 ms),
            // stopping sooner as soon as the reporting thread sets the queue to null.
            for (int i = 0; mQueueReceive != null && i < 100; i += 5)
            {
                Thread.Sleep(5);
            }
        }

        #endregion

        #region Cleanup

        /// <summary>
        /// Closes the device and releases the resources.
        /// </summary>
        public void Dispose()
        {
            // mIsDisposed keeps Close from running again when Dispose is called more than once,
            // including the call from the finalizer.
            if (mIsDisposed == false)
            {
                this.Close();
                mIsDisposed = true;
            }
        }

        /// <summary>
        /// Finalizer.
        /// </summary>
        ~HidNativeCom()
        {
            Dispose();
        }

        #endregion
    }
}
