/*
 * Polls a device every 100 ms on a timer and turns its event replies into EventGetEvent
 * notifications. The fifth reply field reports the on-standard state, which is raised only when it
 * changes. A "1" in the fourth field triggers a measurement, which is fetched at once and raised
 * with its result. Polling does work only while EnableTimer is set and the device is open.
 */
using System;
using System.Threading;
using Telsadex.BelvalixCore.Extensions;

namespace Telsadex.BelvalixCore
{
    internal class GetEventHelper
    {
        #region >> Variables

        private const int cTimerPeriodTime = 100;
        private Timer mTimer;
        private bool mEnableTimer;
        private bool mBusy;
        private bool mIsOnStandard;
        private BelvalixComDevice mDevice;

        public event EventHandler<EventArgsGetEventHelper> EventGetEvent;

        #endregion

        #region >> Constructor

        public GetEventHelper(BelvalixComDevice device)
        {
            mDevice = device;
            // The timer is created stopped, so nothing is polled until EnableTimer is set.
            mTimer = new Timer(timer_TimeElapsed);
        }

        #endregion

        #region >> Properties

        public bool EnableTimer 
        {
            get { return mEnableTimer; }
            set { SetEnableTimer(value); }
        }

        public bool Busy
        {
            get { return mBusy; }
        }
        #endregion

        #region >> Methods

        private void SetEnableTimer(bool enable)
        {
            if (enable)
            {
                // Fires at once, then every 100 ms.
                mTimer.Change(0, cTimerPeriodTime);
            }
            else
            {
                // No period is set; once mEnableTimer is false, any further callback returns
                // without work.
                mTimer.Change(0, Timeout.Infinite);
            }
            mEnableTimer = enable;
        }

        public void SetIsOnStandard(bool isOnStandard)
        {
            mIsOnStandard = isOnStandard;
        }

        private void timer_TimeElapsed(object obj)
        {
            // mBusy skips ticks that arrive while an earlier poll is still running, since timer
            // callbacks can overlap.
            if (mEnableTimer && !mBusy)
            {
                mBusy = true;
                try
                {
                    if (mDevice.IsOpen)
                    {
                        BelvalixComResult res = mDevice.GetEvent();

                        // mEnableTimer is checked again because it may have been cleared during
                        // GetEvent; a reply with fewer than five fields is ignored.
                        if (EventGetEvent != null && res.IsValid && res.Data.Length >= 5 && mEnableTimer)
                        {
                            bool isCurOnstandard = (res.Data[4] == "1");
                            if (mIsOnStandard != isCurOnstandard)
                            {
                                mIsOnStandard = isCurOnstandard;
                                EventGetEvent(mDevice, new EventArgsGetEventHelper(mIsOnStandard));
                            }

                            if (res.Data[3] == "1")
                            {
                                res = mDevice.MeasureValue();
                                EventGetEvent(mDevice, new EventArgsGetEventHelper(res));
                            }
                        }
                    }
                }
                catch { }
                // Exceptions from the device are swallowed, so this line is reached and later
                // ticks keep polling.
                mBusy = false;
            }
        }
        #endregion
    }
}
