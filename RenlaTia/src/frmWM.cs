/*
 * A form that inspects each incoming window message and republishes selected device-change
 * notifications as the WMDeviceChange event, handing subscribers the raw message. A notification
 * is raised only when the ticks elapsed since the last raise reach lngSpan.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;

public class frmWM : Form
{
    private IContainer components;
    public delegate void WMDeviceChangeEventHandler(Message m);
    private WMDeviceChangeEventHandler WMDeviceChangeEvent;
    private DateTime mtmeStamp;
    private long lngSpan;

	protected override void Dispose(bool disposing)
	{
		if (disposing && components != null)
		{
			components.Dispose();
		}
		base.Dispose(disposing);
	}

    [DebuggerStepThrough]
    private void InitializeComponent()
    {
        base.AutoScaleBaseSize = new Size(5, 13);
        base.ClientSize = new Size(144, 117);
        this.Name = "frmWM";
        this.Text = "frmWM";
    }

    public event WMDeviceChangeEventHandler WMDeviceChange
    {
        // The synchronized accessors lock on the form instance, so subscribe and unsubscribe calls
        // on different threads cannot lose handlers.
        [MethodImpl (MethodImplOptions.Synchronized)]
        add
        {
            WMDeviceChangeEvent = (WMDeviceChangeEventHandler)Delegate.Combine(WMDeviceChangeEvent, value);
        }
        [MethodImpl (MethodImplOptions.Synchronized)]
        remove
        {
            WMDeviceChangeEvent = (WMDeviceChangeEventHandler)Delegate.Remove(WMDeviceChangeEvent, value);
        }
    }

    protected override void WndProc(ref Message m)
    {
        if (m.Msg == 537)
        {
            long lngTicks;
            // Only these two WParam values are forwarded; any other value is ignored here but
            // still reaches the base handler.
            if (m.WParam.ToInt32() == 32768 | m.WParam.ToInt32() == 32772)
            {
                // Ticks are 100-nanosecond units; mtmeStamp starts at DateTime.MinValue, so the
                // first qualifying message compares a very large difference.
                lngTicks = checked(DateTime.Now.Ticks - mtmeStamp.Ticks);
                if (lngTicks >= lngSpan)
                {
                    if (WMDeviceChangeEvent != null)
                        WMDeviceChangeEvent(m);
                    mtmeStamp = DateTime.Now;
                }
            }
        }

        // Default processing runs for every message, whether or not it was forwarded.
        base.WndProc(ref m);
    }

    private void frmWM_Load(object sender, EventArgs e)
    {

    }
}
