/*
 * Lets a consumer wait up to a timeout for the next queued item. Add enqueues and signals the
 * event. GetNextItemWait resets the event, arms a one-shot timer that also signals it, and waits
 * only if the queue is empty. It then disarms the timer and tries a dequeue, returning default(T)
 * when nothing arrived.
 */
using System.Collections.Concurrent;
using System.Linq;
using System.Threading;

namespace Telsadex.CommonLib
{
	internal class QueueWait <T> 
	{
		ConcurrentQueue<T> mQueue;
		ManualResetEvent mManualResetEvent;
		Timer mTimer;

		public QueueWait()
		{
			mQueue = new ConcurrentQueue<T>();
			mManualResetEvent = new ManualResetEvent(false);
			mTimer = new Timer(timer_Elapsed);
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

		public T GetNextItemWait (int timeout)
		{
			mManualResetEvent.Reset();
			// A period of 0 makes the timer fire once, after timeout milliseconds.
			mTimer.Change(timeout, 0);
			if (mQueue.Count <= 0) {
				mManualResetEvent.WaitOne();
			}
			mTimer.Change(Timeout.Infinite, 0);
			T item;
			mQueue.TryDequeue(out item);
			return item;
		}

		void timer_Elapsed(object obj)
		{
			mManualResetEvent.Set();
		}

	}
}
