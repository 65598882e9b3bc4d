using RenlaTia;

namespace Telsadex.ComHidNative
{
    using Microsoft.Win32.SafeHandles;
    using System.IO;
    using System.Text;
    using System.Threading;
    using Telsadex.CommonLib;

    internal partial class HidNativeCom
    {
        #region Private Fields

        /// <summary>
        /// The Hid device.
        /// </summary>
        private HidDevice mHidDevice;

        /// <summary>
        /// The device information.
        /// </summary>
        private HidNativeInfo mHidNativeInfo;

        /// <summary>
        /// Is the Hid device asynchronous.
        /// </summary>
        private bool mIsAsync;

        /// <summary>
        /// Is the Hid device is enabled to listen.
        /// </summary>
        private bool mListenEnabled;

        /// <summary>
        /// Is the Hid device listening.
        /// </summary>
        private bool mIsListening;

        /// <summary>
        /// Has the thread to report the listen value been entered.
        /// </summary>
        private bool mEnteredQueueThread;

        /// <summary>
        /// A thread for the Hid device.
        /// </summary>
        private Thread mThread;

        /// <summary>
        /// A stream for the Hid device.
        /// </summary>
        private FileStream mFileStream;

        /// <summary>
        /// An encoding for the text conversion.
        /// </summary>
        private Encoding mEncoding;

        /// <summary>
        /// A queue to receive data.
        /// </summary>
        private QueueHold<byte[]> mQueueReceive;

        /// <summary>
        /// A file handle for read/write.
        /// </summary>
        private SafeFileHandle mReadWriteHandle;

        /// <summary>
        /// Has the object been disposed.
        /// </summary>
        private bool mIsDisposed;
        #endregion
    }
}
