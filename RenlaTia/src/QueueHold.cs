/*
 * Blocking queue between a producer and one consumer. Add enqueues and signals; GetNextItem waits
 * while the queue is empty and then dequeues. Release makes a waiting GetNextItem, or the next
 * one, return the default value instead of blocking. The lock object is static, so all instances
 * with the same T share it.
 */
using System.Collections.Generic;
using System.Threading;

namespace RenlaTia
{
    public class QueueHold<T>
    {
        private static object mLock = new object();
        private readonly T cDefaultValue;
        private Queue<T> mQueue;
        private ManualResetEvent mManualResetEvent;
        private bool mReleased;

        public QueueHold()
        {
            cDefaultValue = default(T);
            mQueue = new Queue<T>();
            mManualResetEvent = new ManualResetEvent(false);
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

        public T GetNextItem()
        {
            T retVal = cDefaultValue;
            // The event is reset before the count is read, so an Add arriving after the check
            // still sets it and WaitOne does not miss it.
            mManualResetEvent.Reset();
            int queueCount;
            bool released;
            lock (mLock)
            {
                queueCount = mQueue.Count;
                released = mReleased;
                mReleased = false;
            }
            if (queueCount <= 0 && !released)
            {
                mManualResetEvent.WaitOne();
            }
            lock (mLock)
            {
                // When Release woke the wait with nothing queued, the default value is returned.
                if (mQueue.Count > 0)
                {
                    retVal = mQueue.Dequeue();
                }
                else
                {
                    mReleased = false;
                }
            }
            return retVal;
        }

        public void Release()
        {
            lock (mLock)
            {
                mReleased = true;
            }
            mManualResetEvent.Set();
        }
    }
}
