/*
 * Tracks transceiver timeouts for one device and, through the nested HeadDataMonitorItem, the
 * requests made during a head-data read. IsTimeout stays true after the first timeout until Reset,
 * which also clears the nested item. The nested item reports IsBreak only when its IsBreakTimeout
 * flag is set and the parent has seen a timeout, so a timeout stops a head-data read only when a
 * caller has set that flag.
 */
namespace Telsadex.BelvalixCore
{
    internal class BelvalixComMonitorItem
    {
        private int mTimeoutCnt;
        private bool mIsTimeout;
        private HeadDataMonitorItem mHeadDataMonitorItem;

        public BelvalixComMonitorItem()
        {
            mHeadDataMonitorItem = new HeadDataMonitorItem(this);
        }

        public bool IsTimeout { get { return mIsTimeout; } }
        public int CountTimeout { get { return mTimeoutCnt; } }
        public object Tag { get; set; }
        public HeadDataMonitorItem HeadDataMonitor { get { return mHeadDataMonitorItem; } }

        /// <summary>
        /// Only Reset sets the count back to 0, so callers compare the count before and after a
        /// call.
        /// </summary>
        public void IncrementTimeout()
        {
            mTimeoutCnt++;
            mIsTimeout = true;
        }
        public void Reset()
        {
            mTimeoutCnt = 0;
            mIsTimeout = false;
            Tag = null;

            mHeadDataMonitorItem.Reset();
        }

        public class HeadDataMonitorItem
        {
            private int mCnt;
            private BelvalixComMonitorItem mBelvalixComMonitorItem;
            public HeadDataMonitorItem(BelvalixComMonitorItem zcmi)
            {
                mBelvalixComMonitorItem = zcmi;
            }

            public int Count { get { return mCnt; } }
            public bool IsBreakTimeout { get; set; }
            public bool IsBreak { get { return IsBreakTimeout && mBelvalixComMonitorItem.IsTimeout; } }
            public object Tag { get; set; }
            public void IncrementCnt()
            {
                mCnt++;
            }
            public void Reset()
            {
                mCnt = 0;
                IsBreakTimeout = false;
                Tag = null;
            }
        }
    }
}
