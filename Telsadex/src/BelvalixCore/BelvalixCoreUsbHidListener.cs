/*
 * Forwards HID detection notices from the shared BelvalixCoreUsbDetection instance, keeping only
 * those whose data matches the filter. Setting Enable attaches or detaches the handler and
 * registers or unregisters this listener's cId with the shared instance.
 */
using System;
using System.Windows.Forms;
using Telsadex.BelvalixCore.Extensions;
using System.Linq;

namespace Telsadex.BelvalixCore
{
    internal class BelvalixCoreUsbHidListener
    {
        public readonly Guid cId = Guid.NewGuid();
        public event EventHandler HidDetected;
        private bool mEnable;
        public BelvalixCoreUsbHidListener()
        {
        }
        public bool Enable
        {
            get
            {
                return mEnable;
            }
            set
            {
                SetEnable(value);
            }
        }
        public string[] Filter
        {
            private get;
            set;
        }
        private void SetEnable(bool enable)
        {
            // Acting only on a real change stops repeated true assignments from attaching the
            // handler twice.
            if (mEnable != enable)
            {
                if (enable)
                {
                    BelvalixCoreUsbDetection.Instance.HidDetected += belvalixCoreUsbDetection_HidDetected;
                }
                else
                {
                    BelvalixCoreUsbDetection.Instance.HidDetected -= belvalixCoreUsbDetection_HidDetected;
                }
                BelvalixCoreUsbDetection.Instance.SetRegistration(cId, enable);
                mEnable = enable;
            }
        }
        private void belvalixCoreUsbDetection_HidDetected(object sender, BelvalixCoreHidDetectedEventArgs e)
        {
            if (HidDetected != null)
            {
                var filter = Filter;
                // When ContainsItems is false, every notice passes. Otherwise blank data is
                // dropped, and the data must contain one entry as a case-sensitive substring, so
                // "...VID_1781&PID_07F8..." matches.
                if (filter.ContainsItems())
                {
                    if (!String.IsNullOrWhiteSpace(e.Data))
                    {
                        if (filter.FirstOrDefault(x => e.Data.Contains(x)) != null)
                        {
                            OnHidDetected();
                        }
                    }
                }
                else
                {
                    OnHidDetected();
                }
            }
        }
        private void OnHidDetected()
        {
            if (HidDetected != null)
            {
                // Handlers get null EventArgs, so they must not read e.
                HidDetected(this, null);
            }
        }
    }
}
