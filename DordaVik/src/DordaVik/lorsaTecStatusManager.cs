/*
 * Periodically refreshes a status table for the active measuring head and notifies subscribers. A
 * WinForms timer, started in the constructor when the configured interval is positive, raises Tick
 * through the message loop. On each tick it refreshes status and default head settings, unless
 * measuring holds a lock or updating is switched off; in that case it retries on the shorter
 * interval. UpdateHeadStatus clears the shared Hashtable, lets the head refill it, and then raises
 * StatusReceived, so handlers read a complete StatusCollection. ZEUtility.GlobalAppSettings must
 * be assigned before construction, because the constructor reads it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using ZenviNex;

namespace DordaVik
{
    public class lorsaTecStatusManager
    {
        // define the custom event handler
        public delegate void StatusReceivedHandler();
        private StatusReceivedHandler StatusReceivedEvent;

        private Timer mobjTimer = new Timer();
        private Hashtable mcolStatusCol = new Hashtable();
        private bool mblnAllowStatusUpdating = true;
        private bool mblnStatusManagerEnabled = true;
        private int mintTimerInverval;
        private int mintTimerShortInterval;

        private string ClassCode = "025";

        public lorsaTecStatusManager()
        {
            mintTimerInverval = ZEUtility.GlobalAppSettings.StatusManager.TimerInterval;
            mintTimerShortInterval = ZEUtility.GlobalAppSettings.StatusManager.TimerShortInterval;
            mblnStatusManagerEnabled = ZEUtility.GlobalAppSettings.StatusManager.StatusManagerEnabled;
            // subscribe to Tick event
            mobjTimer.Tick += new EventHandler(mobjTimer_Tick);
            // With an interval of zero or less the timer never starts, so status changes only
            // through direct UpdateHeadStatus calls.
            if (mintTimerInverval > 0)
            {
                mobjTimer.Interval = mintTimerInverval;
                mobjTimer.Start();
            }
        }

        /// <summary>
        /// Provides add and remove operation to StatusReceived event handler, this is used secure threading
        /// </summary>
        public event StatusReceivedHandler StatusReceived
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                StatusReceivedEvent = (StatusReceivedHandler)Delegate.Combine(StatusReceivedEvent, value);     //add new Delagate for update subscriptions
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                StatusReceivedEvent = (StatusReceivedHandler)Delegate.Remove(StatusReceivedEvent, value);     // delete Delagate
            }
        }

        public void UpdateHeadStatus()
        {
            UpdateHeadStatus(ZEUtility.GlobalHeads.ActiveHead);
        }

        public void UpdateHeadStatus(lorsaTecHead Head)
        {
            if (Head == null)
                return;

            // A disabled manager leaves the previous collection untouched and raises no event.
            if (mblnStatusManagerEnabled)
            {
                // Clearing first means that keys the head no longer reports disappear, instead of
                // keeping stale values.
                lorsaTecHead ThisHead = Head;

                // delete the old values
                mcolStatusCol.Clear();
                // get the new status
                ThisHead.FillStatusCollection(ref mcolStatusCol);
                // set expired info
                SetHeadExpiredStatus(ThisHead);
                

                // Handlers are invoked only when at least one StatusReceived handler is attached.
                StatusReceivedEvent?.Invoke();
            }
        }

        private void UpdateDefaultHeadSettings()
        {
            ZEUtility.GlobalAppSettings.DefaultHeads.UpdateDefaultHeadSettingValues(ZEUtility.GlobalHeads.ActiveHead);
        }

        private void SetHeadExpiredStatus(lorsaTecHead Head)
        {
            string strExpiryDate = Head.GetExpiryDate();
         }

        public Hashtable StatusCollection
        {
            get { return mcolStatusCol; }
            // The setter replaces the shared table, and the next update clears and refills
            // whichever table is set.
            set { mcolStatusCol = value; }
        }
        public bool AllowStatusUpdating
        {
            get { return mblnAllowStatusUpdating; }
            set { mblnAllowStatusUpdating = value; }
        }

        #region "Event Handling"

        private void mobjTimer_Tick(Object sender, EventArgs e)
        {
            if (!ZEUtility.GlobalMeasureManager.IsLockedForMeasuring && mblnAllowStatusUpdating)
            {
                // Restoring the normal interval here undoes any shorter interval set while updates
                // were blocked.
                mobjTimer.Interval = mintTimerInverval;
                UpdateHeadStatus();
                UpdateDefaultHeadSettings();
            }
            else
            {
                // While updates are blocked, the timer polls on the short interval, so status
                // resumes soon after the lock or flag clears.
                mobjTimer.Interval = mintTimerShortInterval;
            }
        }

        #endregion
    }

    public class lorsaTecStatus
    {
        public int Severity;
        public string Description;
        private string ClassCode = "026";
    }
}
