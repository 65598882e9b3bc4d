/*
 * Lets a containing form show a calibration report as a group box with two stacked, centre-aligned
 * labels. Its caption is write-only, and each label is exposed as a property so the owner can set
 * its text and image.
 */
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;

namespace DallaLio
{
	public class lorsaTecCalibrationReport : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// Not read anywhere in this class.
		/// </summary>
		private const string ClassCode = "530";
		private System.Windows.Forms.GroupBox grpBoxCalibReport;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.ImageList imageList1;
		private System.Windows.Forms.Label lblCalibReport2;
		private System.Windows.Forms.Label lblCalibReport1;

		public lorsaTecCalibrationReport()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Only the container built in InitializeComponent, which owns the image list, is
			// disposed here; the child controls are released by the base class.
			if(disposing)
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(lorsaTecCalibrationReport));
			this.grpBoxCalibReport = new System.Windows.Forms.GroupBox();
			this.lblCalibReport1 = new System.Windows.Forms.Label();
			this.imageList1 = new System.Windows.Forms.ImageList(this.components);
			this.lblCalibReport2 = new System.Windows.Forms.Label();
			this.grpBoxCalibReport.SuspendLayout();
			this.SuspendLayout();
			// 
			// grpBoxCalibReport
			// 
			this.grpBoxCalibReport.Controls.Add(this.lblCalibReport1);
			this.grpBoxCalibReport.Controls.Add(this.lblCalibReport2);
			this.grpBoxCalibReport.Location = new System.Drawing.Point(8, 8);
			this.grpBoxCalibReport.Name = "grpBoxCalibReport";
			this.grpBoxCalibReport.Size = new System.Drawing.Size(312, 152);
			this.grpBoxCalibReport.TabIndex = 0;
			this.grpBoxCalibReport.TabStop = false;
			this.grpBoxCalibReport.Text = "groupBox1";
			// 
			// lblCalibReport1
			// 
			this.lblCalibReport1.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblCalibReport1.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
			this.lblCalibReport1.ImageList = this.imageList1;
			this.lblCalibReport1.Location = new System.Drawing.Point(8, 16);
			this.lblCalibReport1.Name = "lblCalibReport1";
			this.lblCalibReport1.Size = new System.Drawing.Size(296, 48);
			this.lblCalibReport1.TabIndex = 2;
			this.lblCalibReport1.Text = "label1";
			this.lblCalibReport1.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// imageList1
			// 
			this.imageList1.ImageSize = new System.Drawing.Size(16, 16);
			this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
			this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// lblCalibReport2
			// 
			this.lblCalibReport2.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblCalibReport2.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
			this.lblCalibReport2.ImageList = this.imageList1;
			this.lblCalibReport2.Location = new System.Drawing.Point(8, 72);
			this.lblCalibReport2.Name = "lblCalibReport2";
			this.lblCalibReport2.Size = new System.Drawing.Size(296, 72);
			this.lblCalibReport2.TabIndex = 1;
			this.lblCalibReport2.Text = "label2";
			this.lblCalibReport2.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// lorsaTecCalibrationReport
			// 
			this.Controls.Add(this.grpBoxCalibReport);
			this.Name = "lorsaTecCalibrationReport";
			this.Size = new System.Drawing.Size(328, 168);
			this.grpBoxCalibReport.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		#region Public Properties
		/// <summary>
		/// Write-only: callers can change the group box caption but cannot read it back through
		/// this control.
		/// </summary>
		public string GroupBoxText
		{
			set
			{ 
				this.grpBoxCalibReport.Text = value;
			}
		}
		/// <summary>
		/// The setter only swaps the field; the label already added to the group box in
		/// InitializeComponent stays on screen.
		/// </summary>
		public System.Windows.Forms.Label CalibReportLabel1
		{
			get
			{ 
				return this.lblCalibReport1;
			}
			set
			{ 
				this.lblCalibReport1 = value;
			}
		}
		
		public System.Windows.Forms.Label CalibReportLabel2
		{
			get
			{ 
				return this.lblCalibReport2;
			}
			set
			{ 
				this.lblCalibReport2 = value;
			}
		}
		
		#endregion
	}
}
