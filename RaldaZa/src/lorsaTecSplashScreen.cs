/*
 * Borderless, topmost window with a title and a version line, built in code without a designer.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace RaldaZa
{
	/// <summary>
	/// Shown while GTMain starts; GTMain_Load closes it.
	/// </summary>
	public class lorsaTecSplashScreen : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label lblTitle;
		private System.Windows.Forms.Label lblVersion;

		public lorsaTecSplashScreen()
		{
			this.lblTitle = new System.Windows.Forms.Label();
			this.lblVersion = new System.Windows.Forms.Label();
			this.SuspendLayout();
			this.lblTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 20F, System.Drawing.FontStyle.Bold);
			this.lblTitle.Location = new System.Drawing.Point(0, 60);
			this.lblTitle.Size = new System.Drawing.Size(400, 40);
			this.lblTitle.Text = "Telsadex GlossTools";
			this.lblTitle.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.lblVersion.Location = new System.Drawing.Point(0, 110);
			this.lblVersion.Size = new System.Drawing.Size(400, 20);
			this.lblVersion.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.BackColor = System.Drawing.Color.White;
			this.ClientSize = new System.Drawing.Size(400, 200);
			this.Controls.Add(this.lblTitle);
			this.Controls.Add(this.lblVersion);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.TopMost = true;
			this.ResumeLayout(false);
		}

		/// <summary>
		/// Hides Form.Show rather than overriding it, so only calls made through this type pump
		/// messages. DoEvents lets the window paint before the caller goes on with work on the same
		/// thread.
		/// </summary>
		public new void Show()
		{
			base.Show();
			System.Windows.Forms.Application.DoEvents();
		}

		public void SetVersionString(string Version)
		{
			lblVersion.Text = "Version " + Version;
			// Refresh repaints the label at once instead of waiting for the message loop to
			// process a paint.
			lblVersion.Refresh();
		}

		public void ClearVersionString()
		{
			// There is no Refresh here, so the blank label appears on the next paint.
			lblVersion.Text = "";
		}
	}
}
