using System;
using System.Drawing;
using System.Windows.Forms;

namespace RaldaZa
{
	/// <summary>
	/// Small "Please Wait" window shown while a dialog works on the project data.
	/// </summary>
	public class lorsaTecWait : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label lblWait;

		public lorsaTecWait()
		{
			this.lblWait = new System.Windows.Forms.Label();
			this.SuspendLayout();
			this.lblWait.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lblWait.Text = DordaVik.ZEUtility.GlobalCulture.GetText("lbl_231000", "Please Wait");
			this.lblWait.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.ClientSize = new System.Drawing.Size(220, 60);
			this.ControlBox = false;
			this.Controls.Add(this.lblWait);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.TopMost = true;
			this.ResumeLayout(false);
		}

		public new void Show()
		{
			base.Show();
			this.Refresh();
		}
	}
}
