/*
 * A ConcurrentQueue that remembers the item taken by the last GetNext, so a caller can test for an
 * item and then read it in two steps.
 */
using System.Collections.Concurrent;

namespace Telsadex.CommonLib
{
	internal class ConcurrentQueueExt<T> : ConcurrentQueue<T>
	{

		private T mLastItem;

		public virtual bool GetNext()
		{
			// On an empty queue TryDequeue sets mLastItem to default(T).
			return TryDequeue(out mLastItem);
		}

		public virtual T GetLastItem()
		{
			return mLastItem;
		}

		public void Clear ()
		{
			T result;
			while (TryDequeue(out result));
		}

	}
}
