using System.Collections.Concurrent;
using System.Linq;
using System.Threading;

namespace Telsadex.CommonLib
{
	internal class QueueHold <T> 
	{
		ConcurrentQueue<T> mQueue;
		ManualResetEvent mManualResetEvent;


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
			mManualResetEvent.Reset();
			if (mQueue.Count <= 0) {
				mManualResetEvent.WaitOne();
			}
			T item;
			mQueue.TryDequeue(out item);
			return item;
		}

		public void Release()
		{
			mManualResetEvent.Set();
		}

	}
}
