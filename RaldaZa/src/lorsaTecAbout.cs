/*
 * Builds an About dialog. The designer code lays out a picture, contact labels, a link label and a
 * two-column version list. The constructor takes the shared culture object. The Load handler then
 * localises the texts through SetLanguage and fills three version rows: the application setting,
 * the assembly defining tpeRaldaZa, and the driver helper. Clicking the link opens a web address,
 * and any failure goes either to a localised message box or to the global exception handler.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using DordaVik;
using System.Reflection;
using System.Diagnostics;


namespace RaldaZa
{
	/// <summary>
	/// About dialog listing the vendor's contact texts, a web link and the versions of the
	/// software, the assembly containing tpeRaldaZa and the device driver.
	/// </summary>
	public class lorsaTecAbout : System.Windows.Forms.Form
	{
		#region Private Variables
		/// <summary>
		/// Passed as the class code when a critical link failure is reported to the global
		/// exception handler.
		/// </summary>
		private const string ClassCode = "206";
		private Infragistics.Win.Misc.UltraButton btnCancel;
		private System.Windows.Forms.PictureBox pictureBox1;
		private System.Windows.Forms.Label lblCompanyName;
		private System.Windows.Forms.Label lblStreet;
		private System.Windows.Forms.Label lblCity;
		private System.Windows.Forms.Label lblCountry;
		private System.Windows.Forms.Label lblVisitUs;
		private System.Windows.Forms.LinkLabel lblLink;
		private System.Windows.Forms.ListView listView1;
		private System.Windows.Forms.ColumnHeader Module;
		private System.Windows.Forms.ColumnHeader Version;
		private DordaVik.lorsaTecCulture mobjCulture;
		/// <summary>
		/// tpeRaldaZa must be set before the dialog is shown. The Load handler passes it to
		/// Assembly.GetAssembly, which throws ArgumentNullException for null.
		/// </summary>
		public Type tpeRaldaZa;
		public Type tpeDallaLio;
		public Type tpeDordaVik;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.GroupBox groupBox1;
		/// <summary>
		/// Stays empty until SetLanguage fills it, and stays empty if the culture falls back to the
		/// empty default.
		/// </summary>
		private string mstrLinkError = "";
	
		
		private System.ComponentModel.Container components = null;
		#endregion

	
		#region Constructor
		public lorsaTecAbout()
		{		
			// Required for Windows Form Designer support
			InitializeComponent();
			


			// Must be assigned here, before Load, because SetLanguage reads it to replace the
			// designer's placeholder texts.
			mobjCulture = ZEUtility.GlobalCulture;
			
			
		}
		#endregion

		
		#region Methods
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

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(lorsaTecAbout));
			this.lblCompanyName = new System.Windows.Forms.Label();
			this.btnCancel = new Infragistics.Win.Misc.UltraButton();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.lblLink = new System.Windows.Forms.LinkLabel();
			this.lblStreet = new System.Windows.Forms.Label();
			this.lblCity = new System.Windows.Forms.Label();
			this.lblCountry = new System.Windows.Forms.Label();
			this.lblVisitUs = new System.Windows.Forms.Label();
			this.listView1 = new System.Windows.Forms.ListView();
			this.Module = new System.Windows.Forms.ColumnHeader();
			this.Version = new System.Windows.Forms.ColumnHeader();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.label1 = new System.Windows.Forms.Label();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// lblCompanyName
			this.lblCompanyName.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.lblCompanyName.Location = new System.Drawing.Point(10, 415);
			this.lblCompanyName.Name = "lblCompanyName";
			this.lblCompanyName.Size = new System.Drawing.Size(190, 15);
			this.lblCompanyName.TabIndex = 10;
			this.lblCompanyName.Text = "qwer";
			// btnCancel
			this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnCancel.ButtonStyle = Infragistics.Win.UIElementButtonStyle.WindowsXPCommandButton;
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(320, 450);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 25);
			this.btnCancel.TabIndex = 11;
			this.btnCancel.Text = "OK";
			// pictureBox1
			this.pictureBox1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
			this.pictureBox1.Location = new System.Drawing.Point(5, 5);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(395, 260);
			this.pictureBox1.TabIndex = 12;
			this.pictureBox1.TabStop = false;
			this.pictureBox1.Click += new System.EventHandler(this.pictureBox1_Click);
			// lblLink
			this.lblLink.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.lblLink.Location = new System.Drawing.Point(205, 450);
			this.lblLink.Name = "lblLink";
			this.lblLink.Size = new System.Drawing.Size(110, 25);
			this.lblLink.TabIndex = 13;
			this.lblLink.TabStop = true;
			this.lblLink.Text = "www.vendor.example";
			this.lblLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lblLink_LinkClicked);
			// lblStreet
			this.lblStreet.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.lblStreet.Location = new System.Drawing.Point(10, 430);
			this.lblStreet.Name = "lblStreet";
			this.lblStreet.Size = new System.Drawing.Size(190, 15);
			this.lblStreet.TabIndex = 14;
			this.lblStreet.Text = "qwer";
			// lblCity
			this.lblCity.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.lblCity.Location = new System.Drawing.Point(10, 445);
			this.lblCity.Name = "lblCity";
			this.lblCity.Size = new System.Drawing.Size(190, 15);
			this.lblCity.TabIndex = 15;
			this.lblCity.Text = "qwer";
			// lblCountry
			this.lblCountry.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.lblCountry.Location = new System.Drawing.Point(10, 460);
			this.lblCountry.Name = "lblCountry";
			this.lblCountry.Size = new System.Drawing.Size(190, 15);
			this.lblCountry.TabIndex = 16;
			this.lblCountry.Text = "qwer";
			// lblVisitUs
			this.lblVisitUs.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.lblVisitUs.Location = new System.Drawing.Point(205, 415);
			this.lblVisitUs.Name = "lblVisitUs";
			this.lblVisitUs.Size = new System.Drawing.Size(110, 30);
			this.lblVisitUs.TabIndex = 17;
			this.lblVisitUs.Text = "qwer";
			// listView1
			this.listView1.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																						this.Module,
																						this.Version});
			this.listView1.FullRowSelect = true;
			this.listView1.GridLines = true;
			this.listView1.Location = new System.Drawing.Point(10, 20);
			this.listView1.MultiSelect = false;
			this.listView1.Name = "listView1";
			this.listView1.Size = new System.Drawing.Size(375, 105);
			this.listView1.TabIndex = 18;
			this.listView1.View = System.Windows.Forms.View.Details;
			// Module
			this.Module.Text = "Module";
			this.Module.Width = 180;
			// Version
			this.Version.Text = "Version";
			this.Version.Width = 180;
			// groupBox1
			this.groupBox1.Controls.Add(this.listView1);
			this.groupBox1.Location = new System.Drawing.Point(5, 270);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(395, 130);
			this.groupBox1.TabIndex = 19;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Version Information";
			// label1
			this.label1.Font = new System.Drawing.Font("Arial", 24F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label1.Location = new System.Drawing.Point(150, 35);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(195, 40);
			this.label1.TabIndex = 20;
			this.label1.Text = "GlossTools";
			// lorsaTecAbout
			this.AcceptButton = this.btnCancel;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.BackColor = System.Drawing.SystemColors.Window;
			this.ClientSize = new System.Drawing.Size(404, 485);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.lblVisitUs);
			this.Controls.Add(this.lblCountry);
			this.Controls.Add(this.lblCity);
			this.Controls.Add(this.lblStreet);
			this.Controls.Add(this.lblLink);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.lblCompanyName);
			this.Controls.Add(this.pictureBox1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MaximumSize = new System.Drawing.Size(440, 800);
			this.MinimizeBox = false;
			this.Name = "lorsaTecAbout";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "About";
			this.Load += new System.EventHandler(this.lorsaTecAbout_Load);
			this.groupBox1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
		/// <summary>
		/// Texts are localised here rather than in the constructor, but mobjCulture has already
		/// been assigned by then.
		/// </summary>
		private void lorsaTecAbout_Load(object sender, System.EventArgs e)
		{
			// Set default language
			SetLanguage();

			ListViewItem item = new ListViewItem("GlossTools Software");
			// The first row's version is read from the global application settings, not from any
			// assembly.
			item.SubItems.Add( ZEUtility.GlobalAppSettings.Version );
			listView1.Items.Add(item);
			
			// The name and version come from the assembly that defines tpeRaldaZa, not necessarily
			// from this one.
			item = new ListViewItem(Assembly.GetAssembly(tpeRaldaZa).GetName().Name  + " Assembly");
			item.SubItems.Add(Assembly.GetAssembly(tpeRaldaZa).GetName().Version.ToString());
			listView1.Items.Add(item);

			// The driver version row shows whatever string the helper reports in Versions.
			DordaVik.SharpIoHelper driver = new SharpIoHelper();
			// The driver helper is created on each load, so its Versions string reflects the
			// moment the dialog opens.
			item = new ListViewItem("BELVALIX 1110 Driver");
			item.SubItems.Add(driver.Versions);
			listView1.Items.Add(item);
		}
		#endregion

		#region SetLanguage
		private void SetLanguage()
		{
			
			// Each lookup takes a key and a fallback. Only the title has a non-empty fallback, so
			// a missing key leaves the other labels blank rather than showing the designer
			// placeholders.
			this.Text = mobjCulture.GetText( "lbl_206000" , "About"); // About
			this.lblLink.Text = mobjCulture.GetText( "lbl_206001" , "");
			this.lblCompanyName.Text = mobjCulture.GetText( "lbl_206002" , "");
			this.lblStreet.Text = mobjCulture.GetText("lbl_206003","");
			this.lblCity.Text = mobjCulture.GetText("lbl_206004","");
			this.lblCountry.Text = mobjCulture.GetText("lbl_206005","");
			this.lblVisitUs.Text = mobjCulture.GetText("lbl_206006","");

			// The failure message is captured here so the link handler can show it without another
			// culture lookup.
			mstrLinkError = mobjCulture.GetText("lbl_206007","");
		}
		#endregion

		#region Event Handling

		private void lblLink_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			try
			{
				VisitLink();
			}
			catch(Exception ex) 
			{
				// Non-critical failures to open the link only show the localised message. Critical
				// exceptions are logged and shown by the global handler.
				if(!DordaVik.ZEUtility.GlobalExceptionHandler.IsCriticalException(ex)) 
				{
					// Shows the text captured in SetLanguage, which may be empty.
					MessageBox.Show(this.mstrLinkError);
				}
				else 
				{
					// Logs the exception and shows a message through the shared handler, tagged
					// with this class's code.
					DordaVik.ZEUtility.GlobalExceptionHandler.ReportTheException(ex, ClassCode , "101010","101010","101010","101010",(lorsaTecExceptionHandler.ReportMode)lorsaTecExceptionHandler.ReportMode.WriteLogAndShowMessage, false);
						
				}
				
				
			}
		}

		#endregion


		#region Private
		/// <summary>
		/// LinkVisited is set before the process starts, so the link is marked visited even when
		/// starting the browser throws. The exception itself propagates to lblLink_LinkClicked.
		/// </summary>
		private void VisitLink()
		{
			// Change the color of the link text by setting LinkVisited 
			// to true.
			lblLink.LinkVisited = true;
			//Call the Process.Start method to open the default browser
			//with a URL:
			System.Diagnostics.Process.Start("http://www.vendor.example");
		}

		
		private void pictureBox1_Click(object sender, System.EventArgs e)
		{
		
		}
		#endregion

		
	}
}
