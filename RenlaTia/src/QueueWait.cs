/*
 * Blocking queue with a timeout. GetNextItemWait arms a one-shot timer whose callback sets the
 * same event that Add sets, so the wait ends on whichever comes first. On timeout the default is
 * returned: for example, null for strings when nothing is queued within 1500 ms.
 */
using System.Collections.Generic;
using System.Threading;

namespace RenlaTia
{
    public class QueueWait<T>
    {
        /// <summary>
        /// The lock is static, so all instances with the same T share it.
        /// </summary>
        private static object mLock = new object();
        private readonly T cDefaultValue;
        private Queue<T> mQueue;
        private ManualResetEvent mManualResetEvent;
        private Timer mTimer;

        public QueueWait()
        {
            cDefaultValue = default(T);
            mQueue = new Queue<T>();
            mManualResetEvent = new ManualResetEvent(false);
            mTimer = new Timer(timer_Elapsed);
        }

        public void Add(T item)
        {
            lock (mLock)
            {
                mQueue.Enqueue(item);
            }
            mManualResetEvent.Set();
        }

        public void Clear()
        {
            lock (mLock)
            {
                for (; mQueue.Count > 0; )
                    mQueue.Dequeue();
            }
        }

        public T GetNextItemWait(int timeout)
        {
            T retVal = cDefaultValue;
            mManualResetEvent.Reset();
            // A period of 0 makes the timer fire once. The later Change(-1, 0) disarms it before
            // the dequeue.
            mTimer.Change(timeout, 0);
            int queueCount;
            lock (mLock)
            {
                queueCount = mQueue.Count;
            }
            if (queueCount <= 0)
            {
                mManualResetEvent.WaitOne();
            }
            mTimer.Change(-1, 0);
            lock (mLock)
            {
                if (mQueue.Count > 0)
                {
                    retVal = mQueue.Dequeue();
                }
            }
            return retVal;
        }

        private void timer_Elapsed(object obj)
        {
            mManualResetEvent.Set();
        }
    }
}
