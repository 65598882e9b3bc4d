/*
 * Holds one process-wide Stopwatch behind a lazily built singleton, so timing can be restarted and
 * stopped from any part of the code.
 */
using System;
using System.Collections.Concurrent;
using System.Threading;
using System.Diagnostics;

namespace Telsadex.BelvalixCore
{
	internal sealed class ZclLoggerStopWatch
	{
		static volatile ZclLoggerStopWatch mInstance;
		static object mLock = new Object();

		Stopwatch mStopwatch;

		private ZclLoggerStopWatch()
		{
			mStopwatch = new Stopwatch();
		}

		public static ZclLoggerStopWatch Instance
		{
			get
			{
				if (mInstance == null) {
					Monitor.Enter(mLock);
					try {
						if (mInstance == null)
							mInstance = new ZclLoggerStopWatch();
					}
					finally {
						Monitor.Exit(Volatile.Read(ref mLock));
					}
				}
				return mInstance;
			}
		}

		/// <summary>
		/// Restart resets the elapsed time to zero and starts counting in one call.
		/// </summary>
		public void Restart()
		{
			mStopwatch.Restart();
		}

		public void Stop()
		{
			mStopwatch.Stop();
		}

		public void WriteOut(string text)
		{
			if (mStopwatch.IsRunning) {
			}
		}
	}
}
