/*
 * Keeps one error counter per device path in a process-wide singleton. Items are created on first
 * lookup through the indexer. They remain until CleanItemsWithExsiting drops those whose path is
 * not in the given list. Each item counts break reports through its LastTime setter and compares
 * the count with a baseline taken by Start, so IsErrorHappened means at least one report since the
 * last Start. List access uses the static lock that also guards instance creation; the items' own
 * members are not locked.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Telsadex.BelvalixCore.Extensions;

namespace Telsadex.BelvalixCore
{
    internal sealed class BelvalixDeviceErrorManager
    {
        private static object mLock = new object();
        /// <summary>
        /// Volatile, so the unlocked first null check in Instance sees a fully published instance.
        /// </summary>
        private static volatile BelvalixDeviceErrorManager mInstance;

        #region >> Variables

        private List<DeviceErrorManagerItem> mDeviceErrorManagerItems;

        #endregion

        #region >> Constructor

        private BelvalixDeviceErrorManager()
        {
            mDeviceErrorManagerItems = new List<DeviceErrorManagerItem>();
        }

        #endregion

        #region >> Properties

        public static BelvalixDeviceErrorManager Instance
        {
            get
            {
                if (mInstance == null) 
                {
                    Monitor.Enter(mLock);
                    try
                    {
                        // The second test inside the lock stops two threads that both saw null
                        // from creating two instances.
                        if (mInstance == null)
                        {
                            mInstance = new BelvalixDeviceErrorManager();
                        }
                    }
                    finally
                    {
                        Monitor.Exit(Thread.VolatileRead(ref mLock));
                    }
                }
                return mInstance;
            }
        }

        /// <summary>
        /// Get-or-create: an unknown path adds a new item, so the indexer never returns null.
        /// </summary>
        public DeviceErrorManagerItem this[string devpath]
        {
            get
            {
                Monitor.Enter(mLock);
                try
                {
                    return GetDeviceErrorManagerItem(devpath);
                }
                finally
                {
                    Monitor.Exit(mLock);
                }
            }
        }

        public DeviceErrorManagerItem[] DeviceErrorManagerItemsWithError 
        {
            get
            {
                Monitor.Enter(mLock);
                try
                {
                    // Returns a snapshot array, so callers can iterate it after the lock is
                    // released.
                    return mDeviceErrorManagerItems.Where(x => x.IsErrorHappened).ToArray();
                }
                finally
                {
                    Monitor.Exit(mLock);
                }
            }
        }

        #endregion

        public void CleanItemsWithExsiting(string[] devpathes)
        {
            // Nothing is removed unless ContainsItems reports entries in the list.
            if (devpathes.ContainsItems())
            {
                Monitor.Enter(mLock);
                try
                {
                    // The items to drop are copied to an array first, because removing from a list
                    // while enumerating it throws.
                    DeviceErrorManagerItem[] deviceErrorManagerItems = this.mDeviceErrorManagerItems.Where(x => !devpathes.Contains(x.DevicePath)).ToArray();
                    foreach (DeviceErrorManagerItem deviceErrorManagerItem in deviceErrorManagerItems)
                    {
                        mDeviceErrorManagerItems.Remove(deviceErrorManagerItem);
                    }
                }
                finally
                {
                    Monitor.Exit(mLock);
                }            
            }
        }

        private DeviceErrorManagerItem GetDeviceErrorManagerItem(string devpath)
        {
            DeviceErrorManagerItem res = mDeviceErrorManagerItems.FirstOrDefault(x => (x.DevicePath == devpath));
            if (res == null)
            {
                res = new DeviceErrorManagerItem(devpath);
                mDeviceErrorManagerItems.Add(res);
            }
            return res;                
        }

        private void OnComBreak(string devpath)
        {
            Monitor.Enter(mLock);
            try
            {
                // Setting LastTime also raises the item's ErrorCnt by one.
                GetDeviceErrorManagerItem(devpath).LastTime = DateTime.Now;
            }
            finally
            {
                Monitor.Exit(mLock);
            }
        }
    }

    /// <summary>
    /// Example: after Start at ErrorCnt 2, two LastTime sets bring it to 4, so IsErrorHappened is
    /// true. IsErrorHappenedAndRestart then returns true and moves the baseline to 4, so the next
    /// call returns false.
    /// </summary>
    internal class DeviceErrorManagerItem
    {
        #region >> Variables

        private DateTime mLastTime;
        private int mErrorLevel;
        #endregion

        #region >> Constructor

        public DeviceErrorManagerItem(string devpath)
        {
            DevicePath = devpath;
            mLastTime = DateTime.MinValue;
            // ErrorCnt is still 0 here, so a new item starts with no error reported.
            mErrorLevel = ErrorCnt;
        }
        #endregion

        #region >> Properties

        public string DevicePath { get; private set; }
        public DateTime LastTime
        {
            get { return mLastTime; }
            set 
            { 
                mLastTime = value;
                // Every assignment counts, even one that repeats the same time value.
                ErrorCnt++;
            }
        }
        public int ErrorCnt { get; private set; }

        public bool IsErrorHappened
        {
            get
            {
                return mErrorLevel != ErrorCnt;
            }
        }
        #endregion

        #region >> Methods

        public void Start()
        {
            mErrorLevel = ErrorCnt;
        }

        public bool IsErrorHappenedAndRestart()
        {
            bool res = IsErrorHappened;
            if (res) Start();
            return res;
        }
        #endregion
    }
}
