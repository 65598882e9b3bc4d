/*
 * Holds items for a consumer: Add enqueues and signals, while GetNextItem blocks until an item
 * arrives or Release is called, then dequeues or returns default(T).
 */
using System.Collections.Concurrent;
using System.Linq;
using System.Threading;

namespace Telsadex.CommonLib
{
	internal class QueueHold <T> 
	{
		ConcurrentQueue<T> mQueue;
		ManualResetEvent mManualResetEvent;
		volatile bool mReleased;


		public QueueHold()
		{
			mQueue = new ConcurrentQueue<T>();
			mManualResetEvent = new ManualResetEvent(false);
		}

		public void Add(T item)
		{
			mQueue.Enqueue(item);
			mManualResetEvent.Set();
		}

		public void Clear()
		{
			T itemNew;
			while (mQueue.TryDequeue(out itemNew));
		}

		/// <summary>
		/// Blocks until Add or Release; after Release on an empty queue it returns default(T).
		/// </summary>
		public T GetNextItem()
		{
			// Resetting before the count check means an Add arriving after it still sets the
			// event, so the wait ends.
			mManualResetEvent.Reset();
			if (mQueue.Count <= 0 && !mReleased) {
				mManualResetEvent.WaitOne();
			}
			// A Release only frees the next call, because the flag is cleared here.
			mReleased = false;
			T item;
			mQueue.TryDequeue(out item);
			return item;
		}

		public void Release()
		{
			mReleased = true;
			mManualResetEvent.Set();
		}

	}
}
