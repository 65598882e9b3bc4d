using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace RaldaZa
{
	/// <summary>
	/// Window that shows a loaded report; the caller sets crystalReportViewer1.ReportSource.
	/// </summary>
	public class lorsaTecCrystalReportViewer : System.Windows.Forms.Form
	{
		public CrystalDecisions.Windows.Forms.CrystalReportViewer crystalReportViewer1;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		private DordaVik.lorsaTecCulture mobjCulture;

		public lorsaTecCrystalReportViewer()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			mobjCulture = DordaVik.ZEUtility.GlobalCulture;
			this.Text = mobjCulture.GetText("lbl_233000", "Report");
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.crystalReportViewer1 = new CrystalDecisions.Windows.Forms.CrystalReportViewer();
			this.SuspendLayout();
			// 
			// crystalReportViewer1
			// 
			this.crystalReportViewer1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.crystalReportViewer1.Location = new System.Drawing.Point(0, 0);
			this.crystalReportViewer1.Name = "crystalReportViewer1";
			this.crystalReportViewer1.Size = new System.Drawing.Size(792, 573);
			this.crystalReportViewer1.TabIndex = 0;
			// 
			// lorsaTecCrystalReportViewer
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(792, 573);
			this.Controls.Add(this.crystalReportViewer1);
			this.Name = "lorsaTecCrystalReportViewer";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Report";
			this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
			this.ResumeLayout(false);

		}
		#endregion
	}
}
