/*
 * Event arguments that carry one read-only value of any type, set once in the constructor.
 */
using System;

namespace Telsadex.CommonLib
{
	internal class EventArgs<T> : EventArgs
	{
		private T mData;

		public EventArgs(T data)
		{
			mData = data;
		}

		public T Data
		{
			get { return mData; }
		}
	}
}
