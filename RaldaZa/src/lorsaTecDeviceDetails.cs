/*
 * Shows and edits the flash parameters of one measuring head in a grid, and writes them to the
 * head. The parameters sit in four tables: device details and the three angle tables A1, A2 and
 * A3. Each table exists in two Head datasets: mdsHeadDefault, loaded from a defaults XML file in
 * the constructor, and mdsHead, filled by the InitHot methods from replies of the shared
 * communication object. Each Read button binds one table to the grid and sets the flags blnDevice,
 * blnA1, blnA2, blnA3 and blnDefaultActive. cmdWrite_Click reads those flags to pick the table to
 * send and the flash addresses to send it to. mdsHead can also be saved to or loaded from an XML
 * file, passed to a report dialog, or replaced through the Head property.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace RaldaZa
{
	/// <summary>
	/// Summary description for ZEDeviceDetails.
	/// </summary>
	public class lorsaTecDeviceDetails : System.Windows.Forms.Form
	{
		/// <summary>
		/// The single grid shows whichever of the eight parameter tables (four in each dataset) was
		/// bound last. Edits made in it go straight into that DataTable, and cmdWrite_Click and
		/// btn_WriteXML_Click later read from it.
		/// </summary>
		private System.Windows.Forms.DataGrid dataGrid1;
		/// <summary>
		/// Starts disabled in the designer. Each of the eight Read handlers enables it, so by the
		/// time it can be clicked a table and a target flag have been chosen.
		/// </summary>
		private System.Windows.Forms.Button cmdWrite;
		/// <summary>
		/// Read buttons of the Defaults group: they bind a table of mdsHeadDefault and do not talk
		/// to the head.
		/// </summary>
		private System.Windows.Forms.Button cmdDeviceDetails;
		/// <summary>
		/// Binds mdsHeadDefault.A1 and arms a write to the A1 address block.
		/// </summary>
		private System.Windows.Forms.Button cmdAngle1;
		/// <summary>
		/// Binds mdsHeadDefault.A2 and arms a write to the A2 address block.
		/// </summary>
		private System.Windows.Forms.Button cmdAngle2;
		/// <summary>
		/// Binds mdsHeadDefault.A3 and arms a write to the A3 address block.
		/// </summary>
		private System.Windows.Forms.Button cmdAngle3;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.GroupBox groupBox2;
		/// <summary>
		/// Read buttons of the Head Device group: each queries the head through an InitHot method
		/// before binding the matching mdsHead table.
		/// </summary>
		private System.Windows.Forms.Button cmdHotAngle3;
		private System.Windows.Forms.Button cmdHotAngle2;
		private System.Windows.Forms.Button cmdHotAngle1;
		private System.Windows.Forms.Button cmdHotDeviceDetails;
		private System.Windows.Forms.Button btnClose;

		/// <summary>
		/// Any type from the assembly whose version should be listed in the SW table. Only its
		/// assembly is used, through reflection in the Load handler.
		/// </summary>
		public System.Type tpeRaldaZa;

		/// <summary>
		/// Used the same way as tpeRaldaZa, for the row labelled DallaLio Assembly.
		/// </summary>
		public System.Type tpeDallaLio;
		private System.Windows.Forms.Panel panel1;
		/// <summary>
		/// Enabled only by the Defaults Read buttons. Saves all four default tables back over the
		/// defaults file.
		/// </summary>
		private System.Windows.Forms.Button btn_WriteXML;
		/// <summary>
		/// Enabled by the head Read buttons and after a write, and disabled by the Defaults Read
		/// buttons, because the report always uses mdsHead.
		/// </summary>
		private System.Windows.Forms.Button btnReport;
		private System.Windows.Forms.GroupBox grpBox3;
		/// <summary>
		/// Designer container; it is released in Dispose.
		/// </summary>
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Writes a new serial number to the head. button1_Click explains the leading-space rule it
		/// enforces.
		/// </summary>
		private System.Windows.Forms.Button button1;
		private System.Windows.Forms.GroupBox read;
		private System.Windows.Forms.GroupBox groupBox3;
		private System.Windows.Forms.GroupBox groupBox4;
		private System.Windows.Forms.GroupBox groupBox5;
		/// <summary>
		/// Saves mdsHead to a file the user picks. It follows the same enabling rules as btnReport.
		/// </summary>
		private System.Windows.Forms.Button btnWriteDeviceXML;
		/// <summary>
		/// The same dialog instance is reused on each click; the handler sets its filter and
		/// options every time.
		/// </summary>
		private System.Windows.Forms.SaveFileDialog saveFileDialog1;
		/// <summary>
		/// Always enabled. Loads mdsHead from a file without contacting the head.
		/// </summary>
		private System.Windows.Forms.Button btnReadDeviceValuesFromXML;
		/// <summary>
		/// Reused dialog; its filter is set again on every click.
		/// </summary>
		private System.Windows.Forms.OpenFileDialog openFileDialog1;
		/// <summary>
		/// Opens the separate line-fit dialog while this form stays disabled.
		/// </summary>
		private System.Windows.Forms.Button buttonFit;
		/// <summary>
		/// Third type whose assembly version the Load handler lists, under the label DordaVik
		/// Assembly.
		/// </summary>
		public System.Type tpeDordaVik;
		/// <summary>
		/// Shared communication object taken from DordaVik.ZEUtility.GlobalCommunication in the
		/// constructor. Every read and write of the head in this form goes through it, so the form
		/// talks to whichever head that object currently addresses.
		/// </summary>
		private DordaVik.lorsaTecCommunication mobjComm;
		private string ClassCode = "241";

		/// <summary>
		/// Selects which table the next write sends. Every Read handler sets exactly one of them to
		/// true and the other three to false. Before any Read click all four are false, but
		/// cmdWrite is disabled until then.
		/// </summary>
		private bool blnDevice, blnA1, blnA2, blnA3;
		/// <summary>
		/// True when the bound table comes from mdsHeadDefault and false when it comes from
		/// mdsHead. cmdWrite_Click uses it together with the flags above to pick the source
		/// dataset.
		/// </summary>
		private bool blnDefaultActive = true;

		/// <summary>
		/// Template values for a head, filled from the defaults file in the constructor. The
		/// Defaults Read buttons bind its tables for editing.
		/// </summary>
		private DordaVik.Head mdsHeadDefault = new DordaVik.Head();
		/// <summary>
		/// Values read from the connected head or loaded from an XML file. The Head setter replaces
		/// the whole object.
		/// </summary>
		private DordaVik.Head mdsHead = new DordaVik.Head();

		/// <summary>
		/// Builds the controls first, then takes the shared communication object and loads the
		/// defaults dataset, so both are ready before any button can be clicked.
		/// </summary>
		public lorsaTecDeviceDetails()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			//
			// Initialisation
			//
			this.mobjComm = DordaVik.ZEUtility.GlobalCommunication;
			// The path is AppPath plus TablePath plus HeadFlashDefaults.xml, the same path
			// btn_WriteXML_Click writes to. ReadXml with a path throws if the file is missing or
			// unreadable, so in that case constructing the form fails.
			mdsHeadDefault.ReadXml( DordaVik.ZEUtility.GlobalAppSettings.Path.AppPath + DordaVik.ZEUtility.GlobalAppSettings.Path.TablePath + @"\HeadFlashDefaults.xml" );
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Designer components are released only on an explicit Dispose, not when called from a
			// finalizer.
			if(disposing)
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			// The base Form cleanup runs in both cases.
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.dataGrid1 = new System.Windows.Forms.DataGrid();
			this.cmdWrite = new System.Windows.Forms.Button();
			this.cmdDeviceDetails = new System.Windows.Forms.Button();
			this.cmdAngle1 = new System.Windows.Forms.Button();
			this.cmdAngle2 = new System.Windows.Forms.Button();
			this.cmdAngle3 = new System.Windows.Forms.Button();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.groupBox3 = new System.Windows.Forms.GroupBox();
			this.btn_WriteXML = new System.Windows.Forms.Button();
			this.read = new System.Windows.Forms.GroupBox();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.cmdHotAngle3 = new System.Windows.Forms.Button();
			this.cmdHotAngle2 = new System.Windows.Forms.Button();
			this.cmdHotAngle1 = new System.Windows.Forms.Button();
			this.cmdHotDeviceDetails = new System.Windows.Forms.Button();
			this.btnClose = new System.Windows.Forms.Button();
			this.panel1 = new System.Windows.Forms.Panel();
			this.groupBox4 = new System.Windows.Forms.GroupBox();
			this.groupBox5 = new System.Windows.Forms.GroupBox();
			this.button1 = new System.Windows.Forms.Button();
			this.grpBox3 = new System.Windows.Forms.GroupBox();
			this.btnWriteDeviceXML = new System.Windows.Forms.Button();
			this.btnReport = new System.Windows.Forms.Button();
			this.btnReadDeviceValuesFromXML = new System.Windows.Forms.Button();
			this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
			this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
			this.buttonFit = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.dataGrid1)).BeginInit();
			this.groupBox1.SuspendLayout();
			this.groupBox3.SuspendLayout();
			this.read.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.panel1.SuspendLayout();
			this.groupBox4.SuspendLayout();
			this.groupBox5.SuspendLayout();
			this.grpBox3.SuspendLayout();
			this.SuspendLayout();
			// 
			// dataGrid1
			// 
			this.dataGrid1.DataMember = "";
			this.dataGrid1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.dataGrid1.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			this.dataGrid1.Location = new System.Drawing.Point(0, 0);
			this.dataGrid1.Name = "dataGrid1";
			this.dataGrid1.PreferredColumnWidth = 160;
			this.dataGrid1.RowHeadersVisible = false;
			this.dataGrid1.RowHeaderWidth = 0;
			this.dataGrid1.Size = new System.Drawing.Size(496, 605);
			this.dataGrid1.TabIndex = 0;
			// Mono's DataGrid throws on losing the focus while it is bound to nothing, so it is not
			// the control that has the focus when the dialog opens.
			this.dataGrid1.TabStop = false;
			// 
			// cmdWrite
			// 
			this.cmdWrite.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right));
			this.cmdWrite.Enabled = false;
			this.cmdWrite.Location = new System.Drawing.Point(8, 24);
			this.cmdWrite.Name = "cmdWrite";
			this.cmdWrite.Size = new System.Drawing.Size(80, 25);
			this.cmdWrite.TabIndex = 1;
			this.cmdWrite.Text = "Write Flash!";
			this.cmdWrite.Click += new System.EventHandler(this.cmdWrite_Click);
			// 
			// cmdDeviceDetails
			// 
			this.cmdDeviceDetails.Location = new System.Drawing.Point(8, 16);
			this.cmdDeviceDetails.Name = "cmdDeviceDetails";
			this.cmdDeviceDetails.Size = new System.Drawing.Size(80, 25);
			this.cmdDeviceDetails.TabIndex = 2;
			this.cmdDeviceDetails.Text = "Device";
			this.cmdDeviceDetails.Click += new System.EventHandler(this.cmdDeviceDetails_Click);
			// 
			// cmdAngle1
			// 
			this.cmdAngle1.Location = new System.Drawing.Point(8, 48);
			this.cmdAngle1.Name = "cmdAngle1";
			this.cmdAngle1.Size = new System.Drawing.Size(80, 25);
			this.cmdAngle1.TabIndex = 3;
			this.cmdAngle1.Text = "Angle 1";
			this.cmdAngle1.Click += new System.EventHandler(this.cmdAngle1_Click);
			// 
			// cmdAngle2
			// 
			this.cmdAngle2.Location = new System.Drawing.Point(8, 80);
			this.cmdAngle2.Name = "cmdAngle2";
			this.cmdAngle2.Size = new System.Drawing.Size(80, 25);
			this.cmdAngle2.TabIndex = 4;
			this.cmdAngle2.Text = "Angle 2";
			this.cmdAngle2.Click += new System.EventHandler(this.cmdAngle2_Click);
			// 
			// cmdAngle3
			// 
			this.cmdAngle3.Location = new System.Drawing.Point(8, 112);
			this.cmdAngle3.Name = "cmdAngle3";
			this.cmdAngle3.Size = new System.Drawing.Size(80, 25);
			this.cmdAngle3.TabIndex = 5;
			this.cmdAngle3.Text = "Angle 3";
			this.cmdAngle3.Click += new System.EventHandler(this.cmdAngle3_Click);
			// 
			// groupBox1
			// 
			this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right));
			this.groupBox1.Controls.Add(this.groupBox3);
			this.groupBox1.Controls.Add(this.read);
			this.groupBox1.Location = new System.Drawing.Point(16, 8);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(216, 184);
			this.groupBox1.TabIndex = 6;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Defaults";
			// 
			// groupBox3
			// 
			this.groupBox3.Controls.Add(this.btn_WriteXML);
			this.groupBox3.Location = new System.Drawing.Point(112, 16);
			this.groupBox3.Name = "groupBox3";
			this.groupBox3.Size = new System.Drawing.Size(96, 160);
			this.groupBox3.TabIndex = 7;
			this.groupBox3.TabStop = false;
			this.groupBox3.Text = "Write";
			// 
			// btn_WriteXML
			// 
			this.btn_WriteXML.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right));
			this.btn_WriteXML.Enabled = false;
			this.btn_WriteXML.Location = new System.Drawing.Point(8, 16);
			this.btn_WriteXML.Name = "btn_WriteXML";
			this.btn_WriteXML.Size = new System.Drawing.Size(80, 40);
			this.btn_WriteXML.TabIndex = 9;
			this.btn_WriteXML.Text = "Overwrite Defaults";
			this.btn_WriteXML.Click += new System.EventHandler(this.btn_WriteXML_Click);
			// 
			// read
			// 
			this.read.Controls.Add(this.cmdAngle3);
			this.read.Controls.Add(this.cmdAngle1);
			this.read.Controls.Add(this.cmdAngle2);
			this.read.Controls.Add(this.cmdDeviceDetails);
			this.read.Location = new System.Drawing.Point(8, 16);
			this.read.Name = "read";
			this.read.Size = new System.Drawing.Size(96, 160);
			this.read.TabIndex = 6;
			this.read.TabStop = false;
			this.read.Text = "Read";
			// 
			// groupBox2
			// 
			this.groupBox2.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right));
			this.groupBox2.Controls.Add(this.cmdHotAngle3);
			this.groupBox2.Controls.Add(this.cmdHotAngle2);
			this.groupBox2.Controls.Add(this.cmdHotAngle1);
			this.groupBox2.Controls.Add(this.cmdHotDeviceDetails);
			this.groupBox2.Location = new System.Drawing.Point(8, 16);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(96, 153);
			this.groupBox2.TabIndex = 7;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "Read";
			// 
			// cmdHotAngle3
			// 
			this.cmdHotAngle3.Location = new System.Drawing.Point(8, 120);
			this.cmdHotAngle3.Name = "cmdHotAngle3";
			this.cmdHotAngle3.Size = new System.Drawing.Size(80, 25);
			this.cmdHotAngle3.TabIndex = 5;
			this.cmdHotAngle3.Text = "Angle 3";
			this.cmdHotAngle3.Click += new System.EventHandler(this.cmdHotAngle3_Click);
			// 
			// cmdHotAngle2
			// 
			this.cmdHotAngle2.Location = new System.Drawing.Point(8, 88);
			this.cmdHotAngle2.Name = "cmdHotAngle2";
			this.cmdHotAngle2.Size = new System.Drawing.Size(80, 25);
			this.cmdHotAngle2.TabIndex = 4;
			this.cmdHotAngle2.Text = "Angle 2";
			this.cmdHotAngle2.Click += new System.EventHandler(this.cmdHotAngle2_Click);
			// 
			// cmdHotAngle1
			// 
			this.cmdHotAngle1.Location = new System.Drawing.Point(8, 56);
			this.cmdHotAngle1.Name = "cmdHotAngle1";
			this.cmdHotAngle1.Size = new System.Drawing.Size(80, 25);
			this.cmdHotAngle1.TabIndex = 3;
			this.cmdHotAngle1.Text = "Angle 1";
			this.cmdHotAngle1.Click += new System.EventHandler(this.cmdHotAngle1_Click);
			// 
			// cmdHotDeviceDetails
			// 
			this.cmdHotDeviceDetails.Location = new System.Drawing.Point(8, 24);
			this.cmdHotDeviceDetails.Name = "cmdHotDeviceDetails";
			this.cmdHotDeviceDetails.Size = new System.Drawing.Size(80, 25);
			this.cmdHotDeviceDetails.TabIndex = 2;
			this.cmdHotDeviceDetails.Text = "Device";
			this.cmdHotDeviceDetails.Click += new System.EventHandler(this.cmdHotDeviceDetails_Click);
			// 
			// btnClose
			// 
			this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right));
			this.btnClose.Location = new System.Drawing.Point(152, 568);
			this.btnClose.Name = "btnClose";
			this.btnClose.Size = new System.Drawing.Size(80, 25);
			this.btnClose.TabIndex = 8;
			this.btnClose.Text = "Close";
			this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.groupBox4);
			this.panel1.Controls.Add(this.groupBox1);
			this.panel1.Controls.Add(this.btnClose);
			this.panel1.Controls.Add(this.grpBox3);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Right;
			this.panel1.Location = new System.Drawing.Point(496, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(240, 605);
			this.panel1.TabIndex = 9;
			// 
			// groupBox4
			// 
			this.groupBox4.Controls.Add(this.buttonFit);
			this.groupBox4.Controls.Add(this.groupBox5);
			this.groupBox4.Controls.Add(this.groupBox2);
			this.groupBox4.Location = new System.Drawing.Point(16, 198);
			this.groupBox4.Name = "groupBox4";
			this.groupBox4.Size = new System.Drawing.Size(216, 212);
			this.groupBox4.TabIndex = 13;
			this.groupBox4.TabStop = false;
			this.groupBox4.Text = "Head Device";
			// 
			// groupBox5
			// 
			this.groupBox5.Controls.Add(this.cmdWrite);
			this.groupBox5.Controls.Add(this.button1);
			this.groupBox5.Location = new System.Drawing.Point(112, 16);
			this.groupBox5.Name = "groupBox5";
			this.groupBox5.Size = new System.Drawing.Size(96, 153);
			this.groupBox5.TabIndex = 8;
			this.groupBox5.TabStop = false;
			this.groupBox5.Text = "Write";
			// 
			// button1
			// 
			this.button1.Location = new System.Drawing.Point(8, 56);
			this.button1.Name = "button1";
			this.button1.Size = new System.Drawing.Size(80, 25);
			this.button1.TabIndex = 12;
			this.button1.Text = "Set Serial N°";
			this.button1.Click += new System.EventHandler(this.button1_Click);
			// 
			// grpBox3
			// 
			this.grpBox3.Controls.Add(this.btnWriteDeviceXML);
			this.grpBox3.Controls.Add(this.btnReport);
			this.grpBox3.Controls.Add(this.btnReadDeviceValuesFromXML);
			this.grpBox3.Location = new System.Drawing.Point(16, 416);
			this.grpBox3.Name = "grpBox3";
			this.grpBox3.Size = new System.Drawing.Size(216, 144);
			this.grpBox3.TabIndex = 11;
			this.grpBox3.TabStop = false;
			this.grpBox3.Text = "Reporting";
			// 
			// btnWriteDeviceXML
			// 
			this.btnWriteDeviceXML.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right));
			this.btnWriteDeviceXML.Enabled = false;
			this.btnWriteDeviceXML.Location = new System.Drawing.Point(16, 56);
			this.btnWriteDeviceXML.Name = "btnWriteDeviceXML";
			this.btnWriteDeviceXML.Size = new System.Drawing.Size(120, 25);
			this.btnWriteDeviceXML.TabIndex = 11;
			this.btnWriteDeviceXML.Text = "Create XML File";
			this.btnWriteDeviceXML.Click += new System.EventHandler(this.btnWriteDeviceXML_Click);
			// 
			// btnReport
			// 
			this.btnReport.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right));
			this.btnReport.Enabled = false;
			this.btnReport.Location = new System.Drawing.Point(16, 24);
			this.btnReport.Name = "btnReport";
			this.btnReport.Size = new System.Drawing.Size(120, 25);
			this.btnReport.TabIndex = 10;
			this.btnReport.Text = "Create Excel Report";
			this.btnReport.Click += new System.EventHandler(this.btnReport_Click);
			// 
			// btnReadDeviceValuesFromXML
			// 
			this.btnReadDeviceValuesFromXML.Location = new System.Drawing.Point(16, 104);
			this.btnReadDeviceValuesFromXML.Name = "btnReadDeviceValuesFromXML";
			this.btnReadDeviceValuesFromXML.Size = new System.Drawing.Size(120, 25);
			this.btnReadDeviceValuesFromXML.TabIndex = 13;
			this.btnReadDeviceValuesFromXML.Text = "Read from XML File";
			this.btnReadDeviceValuesFromXML.Click += new System.EventHandler(this.btnReadDeviceValuesFromXML_Click);
			// 
			// buttonFit
			// 
			this.buttonFit.Location = new System.Drawing.Point(120, 177);
			this.buttonFit.Name = "buttonFit";
			this.buttonFit.Size = new System.Drawing.Size(80, 25);
			this.buttonFit.TabIndex = 6;
			this.buttonFit.Text = "Line Fit";
			this.buttonFit.Click += new System.EventHandler(this.buttonFit_Click);
			// 
			// lorsaTecDeviceDetails
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(736, 605);
			this.Controls.Add(this.dataGrid1);
			this.Controls.Add(this.panel1);
			this.Name = "lorsaTecDeviceDetails";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "frmDeviceDetails";
			this.Load += new System.EventHandler(this.frmDeviceDetails_Load);
			((System.ComponentModel.ISupportInitialize)(this.dataGrid1)).EndInit();
			this.groupBox1.ResumeLayout(false);
			this.groupBox3.ResumeLayout(false);
			this.read.ResumeLayout(false);
			this.groupBox2.ResumeLayout(false);
			this.panel1.ResumeLayout(false);
			this.groupBox4.ResumeLayout(false);
			this.groupBox5.ResumeLayout(false);
			this.grpBox3.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
	
		#region DataTable initialisation
		/// <summary>
		/// Builds a two-column name/value table of device values. The 27 rows follow the order in
		/// which the device branch of cmdWrite_Click writes by position, so a row's place decides
		/// its flash address and its name does not.
		/// </summary>
		private void InitDeviceDetails(ref System.Data.DataTable Device)
		{
			Device.Columns.Add("Bezeichnung"); 
			Device.Columns.Add("Wert");
			// The name column is read-only, so a grid bound to this table can change values but
			// not the parameter names.
			Device.Columns[0].ReadOnly=true;

			Device.Rows.Add(new object[] {"Manufacturer","Telsadex Testing Instruments"});
			Device.Rows.Add(new object[] {"Customer","Customer"});
			Device.Rows.Add(new object[] {"DeviceName","BELVALIX 1120"});
			Device.Rows.Add(new object[] {"DeviceVersion","V 1.0"});
			Device.Rows.Add(new object[] {"DeviceSpeciality","none"});
			Device.Rows.Add(new object[] {"FriendlyName","Glossmeter"});
			// All values are strings. cmdWrite_Click sends each one through ToString, so no typed
			// conversion happens here.
			Device.Rows.Add(new object[] {"IsLocked","0"});
			Device.Rows.Add(new object[] {"IsHMILocked","1"});
			Device.Rows.Add(new object[] {"IgnoreStandard","0"});
			Device.Rows.Add(new object[] {"ADCReadingCount","10"});
			Device.Rows.Add(new object[] {"ExpiryDate","00.00.0000"});
			Device.Rows.Add(new object[] {"OS","Win2000"});
			Device.Rows.Add(new object[] {"PW","none"});
			Device.Rows.Add(new object[] {"Error","0"});
			Device.Rows.Add(new object[] {"FirmwareVersion","V 0.86"});
			Device.Rows.Add(new object[] {"HLed","LWH5000-2A-W1-3"});
			Device.Rows.Add(new object[] {"Hsens","Hamamatsu S5493+Filt"});
			Device.Rows.Add(new object[] {"HPSoC","CY8C29566-44AXI"});
			Device.Rows.Add(new object[] {"HPCB","L04112xZe0001-01"});
			Device.Rows.Add(new object[] {"HUSB","SL811HST-1.5 v1.0"});
			Device.Rows.Add(new object[] {"Hmech","1.0"});
			Device.Rows.Add(new object[] {"Angles","30"});
			Device.Rows.Add(new object[] {"AnglesBinary","7"});
			Device.Rows.Add(new object[] {"IsOnStandard","0"});
			Device.Rows.Add(new object[] {"CalInProgress","0"});
			Device.Rows.Add(new object[] {"TempOffset","-4"});
			Device.Rows.Add(new object[] {"TempDelay","1"});
		}

		/// <summary>
		/// Builds the A1 table in the same name/value layout. Its 28 rows are in the order the
		/// angle branch of cmdWrite_Click writes, starting at row 0.
		/// </summary>
		private void InitA1(ref System.Data.DataTable A1)
		{
			A1.Columns.Add(" A1 Bezeichnung"); 
			A1.Columns.Add("Wert");
			// Read-only name column, as in InitDeviceDetails.
			A1.Columns[0].ReadOnly=true;

			A1.Rows.Add(new object[] {"A1Counter","0"});
			A1.Rows.Add(new object[] {"A1Faulty","0"});
			A1.Rows.Add(new object[] {"A1RangeFactor","10"});
			A1.Rows.Add(new object[] {"A1CalOffset","0"});
			A1.Rows.Add(new object[] {"A1CalValue","958"});
			A1.Rows.Add(new object[] {"A1CalStandValue","958"});
			A1.Rows.Add(new object[] {"A1CalStandName","Working Standard"});
			A1.Rows.Add(new object[] {"A1Cal2StandValue","958"});
			A1.Rows.Add(new object[] {"A1Cal2StandName","2. Standard"});
			A1.Rows.Add(new object[] {"A1Cal2Standard","0"});
			A1.Rows.Add(new object[] {"A1CalTolerance","10"});
			A1.Rows.Add(new object[] {"A1CalDate","19.04.2005"});
			A1.Rows.Add(new object[] {"A1CalInterval","2"});
			A1.Rows.Add(new object[] {"A1CalCounter","0"});
			A1.Rows.Add(new object[] {"A1CalTemp","25"});
			A1.Rows.Add(new object[] {"A1CalFactValue","1"});
			A1.Rows.Add(new object[] {"A1CalFactDate","10.02.2005"});
			A1.Rows.Add(new object[] {"A1CalFactInterval","730"});
			A1.Rows.Add(new object[] {"A1CalFactCounter","0"});
			A1.Rows.Add(new object[] {"A1CalFactTemp","0"});
			A1.Rows.Add(new object[] {"A1CalFactVarA","0"});
			A1.Rows.Add(new object[] {"A1CalFactVarB","0"});
			A1.Rows.Add(new object[] {"A1CountAtLastCal","0"});
			A1.Rows.Add(new object[] {"A1LedSetCurrent","255"});
			A1.Rows.Add(new object[] {"A1MeasureMode","0"});
			A1.Rows.Add(new object[] {"A1TempCompensation","0"});
			A1.Rows.Add(new object[] {"A1MaxdGU","0"});
			A1.Rows.Add(new object[] {"A1XtendThreshold","0"});
		}

		/// <summary>
		/// Same 28-row layout as InitA1 for angle 2. Only the name prefix and some values differ.
		/// </summary>
		private void InitA2(ref System.Data.DataTable A2)
		{
			A2.Columns.Add(" A2 Bezeichnung"); 
			A2.Columns.Add("Wert");
			A2.Columns[0].ReadOnly=true;

			A2.Rows.Add(new object[] {"A2Counter","0"});
			A2.Rows.Add(new object[] {"A2Faulty","0"});
			A2.Rows.Add(new object[] {"A2RangeFactor","10"});
			A2.Rows.Add(new object[] {"A2CalOffset","0"});
			A2.Rows.Add(new object[] {"A2CalValue","976"});
			A2.Rows.Add(new object[] {"A2CalStandValue","976"});
			A2.Rows.Add(new object[] {"A2CalStandName","Werkstandard"});
			A2.Rows.Add(new object[] {"A2Cal2StandValue","976"});
			A2.Rows.Add(new object[] {"A2Cal2StandName","2. Standard"});
			A2.Rows.Add(new object[] {"A2Cal2Standard","0"});
			A2.Rows.Add(new object[] {"A2CalTolerance","10"});
			A2.Rows.Add(new object[] {"A2CalDate","21.03.2005"});
			A2.Rows.Add(new object[] {"A2CalInterval","2"});
			A2.Rows.Add(new object[] {"A2CalCounter","0"});
			A2.Rows.Add(new object[] {"A2CalTemp","25"});
			A2.Rows.Add(new object[] {"A2CalFactValue","1"});
			A2.Rows.Add(new object[] {"A2CalFactDate","01.01.2005"});
			A2.Rows.Add(new object[] {"A2CalFactInterval","730"});
			A2.Rows.Add(new object[] {"A2CalFactCounter","0"});
			A2.Rows.Add(new object[] {"A2CalFactTemp","0"});
			A2.Rows.Add(new object[] {"A2CalFactVarA","0"});
			A2.Rows.Add(new object[] {"A2CalFactVarB","0"});
			A2.Rows.Add(new object[] {"A2CountAtLastCal","0"});
			A2.Rows.Add(new object[] {"A2LedSetCurrent","200"});
			A2.Rows.Add(new object[] {"A2MeasureMode","0"});
			A2.Rows.Add(new object[] {"A2TempCompensation","0"});
			A2.Rows.Add(new object[] {"A2MaxdGU","0"});
			A2.Rows.Add(new object[] {"A2XtendThreshold","0"});
		}

		/// <summary>
		/// Same 28-row layout as InitA1 for angle 3.
		/// </summary>
		private void InitA3(ref System.Data.DataTable A3)
		{
			A3.Columns.Add(" A3 Bezeichnung"); 
			A3.Columns.Add("Wert");
			A3.Columns[0].ReadOnly=true;

			A3.Rows.Add(new object[] {"A3Counter","0"});
			A3.Rows.Add(new object[] {"A3Faulty","0"});
			A3.Rows.Add(new object[] {"A3RangeFactor","10"});
			A3.Rows.Add(new object[] {"A3CalOffset","0"});
			A3.Rows.Add(new object[] {"A3CalValue","999"});
			A3.Rows.Add(new object[] {"A3CalStandValue","999"});
			A3.Rows.Add(new object[] {"A3CalStandName","Werkstandard"});
			A3.Rows.Add(new object[] {"A3Cal2StandValue","999"});
			A3.Rows.Add(new object[] {"A3Cal2StandName","2. Standard"});
			A3.Rows.Add(new object[] {"A3Cal2Standard","0"});
			A3.Rows.Add(new object[] {"A3CalTolerance","10"});
			A3.Rows.Add(new object[] {"A3CalDate","20.03.2005"});
			A3.Rows.Add(new object[] {"A3CalInterval","2"});
			A3.Rows.Add(new object[] {"A3CalCounter","0"});
			A3.Rows.Add(new object[] {"A3CalTemp","25"});
			A3.Rows.Add(new object[] {"A3CalFactValue","1"});
			A3.Rows.Add(new object[] {"A3CalFactDate","01.02.2005"});
			A3.Rows.Add(new object[] {"A3CalFactInterval","730"});
			A3.Rows.Add(new object[] {"A3CalFactCounter","0"});
			A3.Rows.Add(new object[] {"A3CalFactTemp","0"});
			A3.Rows.Add(new object[] {"A3CalFactVarA","0"});
			A3.Rows.Add(new object[] {"A3CalFactVarB","0"});
			A3.Rows.Add(new object[] {"A3CountAtLastCal","0"});
			A3.Rows.Add(new object[] {"A3LedSetCurrent","200"});
			A3.Rows.Add(new object[] {"A3MeasureMode","0"});
			A3.Rows.Add(new object[] {"A3TempCompensation","0"});
			A3.Rows.Add(new object[] {"A3MaxdGU","0"});
			A3.Rows.Add(new object[] {"A3XtendThreshold","0"});
		}
		#endregion

		/// <summary>
		/// Runs when the form is first shown. It sets the title from the active head and rebuilds
		/// the software-version part of mdsHead, which the report and the XML export carry along.
		/// </summary>
		private void frmDeviceDetails_Load(object sender, System.EventArgs e)
		{
			// The serial ID comes from the globally active head, not from mobjComm.
			this.Text = "Head Serial Number: " + DordaVik.ZEUtility.GlobalHeads.ActiveHead.SerialID;
			// MeasuringHead is reset to a single row with the key "1". The SW rows below take
			// Rows[0] as their parent, so that row has to exist before the first AddSWRow.
			mdsHead.MeasuringHead.Clear();
			mdsHead.MeasuringHead.AddMeasuringHeadRow("1");
			// SW is emptied, so a dataset handed in through Head ends up with exactly these four
			// version rows.
			mdsHead.SW.Clear();
			mdsHead.SW.AddSWRow("GlossTools Version" , DordaVik.ZEUtility.GlobalAppSettings.Version.ToString(), (DordaVik.Head.MeasuringHeadRow)mdsHead.MeasuringHead.Rows[0]);
			// tpeDallaLio, tpeRaldaZa and tpeDordaVik must be assigned by the caller before the
			// form is shown. Assembly.GetAssembly throws ArgumentNullException for a null type.
			mdsHead.SW.AddSWRow("DallaLio Assembly" , System.Reflection.Assembly.GetAssembly(this.tpeDallaLio).GetName().Version.ToString(),(DordaVik.Head.MeasuringHeadRow)mdsHead.MeasuringHead.Rows[0]);
			// Each version is read from the assembly that defines the given type, not from the
			// running executable.
			mdsHead.SW.AddSWRow("RaldaZa Assembly" , System.Reflection.Assembly.GetAssembly(this.tpeRaldaZa).GetName().Version.ToString(),(DordaVik.Head.MeasuringHeadRow)mdsHead.MeasuringHead.Rows[0]);
			mdsHead.SW.AddSWRow("DordaVik Assembly" , System.Reflection.Assembly.GetAssembly(this.tpeDordaVik).GetName().Version.ToString(),(DordaVik.Head.MeasuringHeadRow)mdsHead.MeasuringHead.Rows[0]);
		}

		/// <summary>
		/// Reads the device details of the head in one call. If element 2 of the reply is "1",
		/// mdsHead.Device is rebuilt from the reply; on any other value the table keeps its
		/// previous rows and the grid shows those.
		/// </summary>
		public void InitHotDeviceDetails()
		{
			string[] strReadBack = null;
			object[] ColumnItems = new object[3];
			
			// Reply layout as used here: element 2 is the status, element 3 the first value,
			// element 4 is not read, and elements 5 to 30 fill the remaining 26 rows in order, for
			// 27 rows in all.
			strReadBack = mobjComm.GetDeviceDetails();
			if (strReadBack[2] == "1")
			{
				// The table is cleared only after a successful reply, so a failed read never
				// leaves it empty.
				mdsHead.Device.Clear();
				// ColumnItems is reused for every row, because Rows.Add builds a new row from the
				// array's current values. The third value is always "1", the same string the Load
				// handler passes to AddMeasuringHeadRow.
				ColumnItems[0]="Manufacturer";
				ColumnItems[1]=strReadBack[3];
				ColumnItems[2]="1";
				this.mdsHead.Device.Rows.Add(ColumnItems);
				ColumnItems[0]="Customer";
				// Element 4 is skipped, so Customer takes element 5.
				ColumnItems[1]=strReadBack[5];
				ColumnItems[2]="1";
				this.mdsHead.Device.Rows.Add(ColumnItems);
				ColumnItems[0]="DeviceName";
				ColumnItems[1]=strReadBack[6];
				ColumnItems[2]="1";
				this.mdsHead.Device.Rows.Add(ColumnItems);
				ColumnItems[0]="DeviceVersion";
				ColumnItems[1]=strReadBack[7];
				ColumnItems[2]="1";
				this.mdsHead.Device.Rows.Add(ColumnItems);
				ColumnItems[0]="DeviceSpeciality";
				ColumnItems[1]=strReadBack[8];
				ColumnItems[2]="1";
				this.mdsHead.Device.Rows.Add(ColumnItems);
				ColumnItems[0]="FriendlyName";
				ColumnItems[1]=strReadBack[9];
				ColumnItems[2]="1";
				this.mdsHead.Device.Rows.Add(ColumnItems);	
				ColumnItems[0]="IsLocked";
				ColumnItems[1]=strReadBack[10];
				ColumnItems[2]="1";
				this.mdsHead.Device.Rows.Add(ColumnItems);	
				ColumnItems[0]="IsHMILocked";
				ColumnItems[1]=strReadBack[11];
				ColumnItems[2]="1";
				this.mdsHead.Device.Rows.Add(ColumnItems);	
				ColumnItems[0]="IgnoreStandard";
				ColumnItems[1]=strReadBack[12];
				ColumnItems[2]="1";
				this.mdsHead.Device.Rows.Add(ColumnItems);	
				ColumnItems[0]="ADCReadingCount";
				ColumnItems[1]=strReadBack[13];
				ColumnItems[2]="1";
				this.mdsHead.Device.Rows.Add(ColumnItems);	
				ColumnItems[0]="ExpiryDate";
				ColumnItems[1]=strReadBack[14];
				ColumnItems[2]="1";
				this.mdsHead.Device.Rows.Add(ColumnItems);	
				ColumnItems[0]="OS";
				ColumnItems[1]=strReadBack[15];
				ColumnItems[2]="1";
				this.mdsHead.Device.Rows.Add(ColumnItems);	
				ColumnItems[0]="PW";
				ColumnItems[1]=strReadBack[16];
				ColumnItems[2]="1";
				this.mdsHead.Device.Rows.Add(ColumnItems);	
				ColumnItems[0]="Error";
				ColumnItems[1]=strReadBack[17];
				ColumnItems[2]="1";
				this.mdsHead.Device.Rows.Add(ColumnItems);	
				ColumnItems[0]="FirmwareVersion";
				ColumnItems[1]=strReadBack[18];
				ColumnItems[2]="1";
				this.mdsHead.Device.Rows.Add(ColumnItems);	
				ColumnItems[0]="HLed";
				ColumnItems[1]=strReadBack[19];
				ColumnItems[2]="1";
				this.mdsHead.Device.Rows.Add(ColumnItems);	
				ColumnItems[0]="Hsens";
				ColumnItems[1]=strReadBack[20];
				ColumnItems[2]="1";
				this.mdsHead.Device.Rows.Add(ColumnItems);	
				ColumnItems[0]="HPSoC";
				ColumnItems[1]=strReadBack[21];
				ColumnItems[2]="1";
				this.mdsHead.Device.Rows.Add(ColumnItems);	
				ColumnItems[0]="HPCB";
				ColumnItems[1]=strReadBack[22];
				ColumnItems[2]="1";
				this.mdsHead.Device.Rows.Add(ColumnItems);	
				ColumnItems[0]="HUSB";
				ColumnItems[1]=strReadBack[23];
				ColumnItems[2]="1";
				this.mdsHead.Device.Rows.Add(ColumnItems);	
				ColumnItems[0]="Hmech";
				ColumnItems[1]=strReadBack[24];
				ColumnItems[2]="1";
				this.mdsHead.Device.Rows.Add(ColumnItems);	
				ColumnItems[0]="Angles";
				ColumnItems[1]=strReadBack[25];
				ColumnItems[2]="1";
				this.mdsHead.Device.Rows.Add(ColumnItems);	
				ColumnItems[0]="AnglesBinary";
				ColumnItems[1]=strReadBack[26];
				ColumnItems[2]="1";
				this.mdsHead.Device.Rows.Add(ColumnItems);	
				ColumnItems[0]="IsOnStandard";
				ColumnItems[1]=strReadBack[27];
				ColumnItems[2]="1";
				this.mdsHead.Device.Rows.Add(ColumnItems);	
				ColumnItems[0]="CalInProgress";
				ColumnItems[1]=strReadBack[28];
				ColumnItems[2]="1";
				this.mdsHead.Device.Rows.Add(ColumnItems);	
				ColumnItems[0]="TempOffset";
				ColumnItems[1]=strReadBack[29];
				ColumnItems[2]="1";
				this.mdsHead.Device.Rows.Add(ColumnItems);	
				ColumnItems[0]="TempDelay";
				// TempDelay takes element 30, the last one read. A shorter reply throws
				// IndexOutOfRangeException at the first missing element, after the table has
				// already been cleared.
				ColumnItems[1]=strReadBack[30];
				ColumnItems[2]="1";
				this.mdsHead.Device.Rows.Add(ColumnItems);			
			}
		}

		/// <summary>
		/// Reads all values of angle 1 in one call and rebuilds mdsHead.A1 when element 2 of the
		/// reply is "1". currentPos walks the reply from element 4: each row takes the next
		/// element, and the two bare increments skip elements that get no row.
		/// </summary>
		public void InitHotA1()
		{
			string[] strReadBack = null;
			object[] ColumnItems = new object[3];
			int currentPos;
	
			currentPos = 4;
			// The first argument selects the angle: 1 here, 2 in InitHotA2 and 4 in InitHotA3.
			strReadBack=mobjComm.GetAxAll(1, true);
			if (strReadBack[2] == "1")
			{
				mdsHead.A1.Clear();
				ColumnItems[0]="A1Counter";
				// Counter takes element 4.
				ColumnItems[1]=strReadBack[currentPos++];
				ColumnItems[2]="1";
				this.mdsHead.A1.Rows.Add(ColumnItems);
				// Skips element 5, so Faulty reads element 6.
				currentPos++;
				ColumnItems[0]="A1Faulty";
				ColumnItems[1]=strReadBack[currentPos++];
				ColumnItems[2]="1";
				this.mdsHead.A1.Rows.Add(ColumnItems);
				ColumnItems[0]="A1RangeFactor";
				ColumnItems[1]=strReadBack[currentPos++];
				ColumnItems[2]="1";
				this.mdsHead.A1.Rows.Add(ColumnItems);
				ColumnItems[0]="A1CalOffset";
				ColumnItems[1]=strReadBack[currentPos++];
				ColumnItems[2]="1";
				this.mdsHead.A1.Rows.Add(ColumnItems);
				ColumnItems[0]="A1CalValue";
				ColumnItems[1]=strReadBack[currentPos++];
				ColumnItems[2]="1";
				this.mdsHead.A1.Rows.Add(ColumnItems);
				ColumnItems[0]="A1CalStandValue";
				ColumnItems[1]=strReadBack[currentPos++];
				ColumnItems[2]="1";
				this.mdsHead.A1.Rows.Add(ColumnItems);
				ColumnItems[0]="A1CalStandName";
				ColumnItems[1]=strReadBack[currentPos++];
				ColumnItems[2]="1";
				this.mdsHead.A1.Rows.Add(ColumnItems);
				ColumnItems[0]="A1Cal2StandValue";
				ColumnItems[1]=strReadBack[currentPos++];
				ColumnItems[2]="1";
				this.mdsHead.A1.Rows.Add(ColumnItems);
				ColumnItems[0]="A1Cal2StandName";
				ColumnItems[1]=strReadBack[currentPos++];
				ColumnItems[2]="1";
				this.mdsHead.A1.Rows.Add(ColumnItems);
				ColumnItems[0]="A1Cal2Standard";
				ColumnItems[1]=strReadBack[currentPos++];
				ColumnItems[2]="1";
				this.mdsHead.A1.Rows.Add(ColumnItems);
				ColumnItems[0]="A1CalTolerance";
				ColumnItems[1]=strReadBack[currentPos++];
				ColumnItems[2]="1";
				this.mdsHead.A1.Rows.Add(ColumnItems);
				ColumnItems[0]="A1CalDate";
				ColumnItems[1]=strReadBack[currentPos++];
				ColumnItems[2]="1";
				this.mdsHead.A1.Rows.Add(ColumnItems);
				ColumnItems[0]="A1CalInterval";
				ColumnItems[1]=strReadBack[currentPos++];
				ColumnItems[2]="1";
				this.mdsHead.A1.Rows.Add(ColumnItems);
				ColumnItems[0]="A1CalCounter";
				ColumnItems[1]=strReadBack[currentPos++];
				ColumnItems[2]="1";
				this.mdsHead.A1.Rows.Add(ColumnItems);
				ColumnItems[0]="A1CalTemp";
				ColumnItems[1]=strReadBack[currentPos++];
				ColumnItems[2]="1";
				this.mdsHead.A1.Rows.Add(ColumnItems);
				// Skips element 20: CalTemp has just read element 19, and CalFactValue reads
				// element 21.
				currentPos++;
				ColumnItems[0]="A1CalFactValue";
				ColumnItems[1]=strReadBack[currentPos++];
				ColumnItems[2]="1";
				this.mdsHead.A1.Rows.Add(ColumnItems);
				ColumnItems[0]="A1CalFactDate";
				ColumnItems[1]=strReadBack[currentPos++];
				ColumnItems[2]="1";
				this.mdsHead.A1.Rows.Add(ColumnItems);
				ColumnItems[0]="A1CalFactInterval";
				ColumnItems[1]=strReadBack[currentPos++];
				ColumnItems[2]="1";
				this.mdsHead.A1.Rows.Add(ColumnItems);
				ColumnItems[0]="A1CalFactCounter";
				ColumnItems[1]=strReadBack[currentPos++];
				ColumnItems[2]="1";
				this.mdsHead.A1.Rows.Add(ColumnItems);
				ColumnItems[0]="A1CalFactTemp";
				ColumnItems[1]=strReadBack[currentPos++];
				ColumnItems[2]="1";
				this.mdsHead.A1.Rows.Add(ColumnItems);
				ColumnItems[0]="A1CalFactVarA";
				ColumnItems[1]=strReadBack[currentPos++];
				ColumnItems[2]="1";
				this.mdsHead.A1.Rows.Add(ColumnItems);
				ColumnItems[0]="A1CalFactVarB";
				ColumnItems[1]=strReadBack[currentPos++];
				ColumnItems[2]="1";
				this.mdsHead.A1.Rows.Add(ColumnItems);
				ColumnItems[0]="A1CountAtLastCal";
				ColumnItems[1]=strReadBack[currentPos++];
				ColumnItems[2]="1";
				this.mdsHead.A1.Rows.Add(ColumnItems);
				ColumnItems[0]="A1LedSetCurrent";
				ColumnItems[1]=strReadBack[currentPos++];
				ColumnItems[2]="1";
				this.mdsHead.A1.Rows.Add(ColumnItems);
				ColumnItems[0]="A1MeasureMode";
				ColumnItems[1]=strReadBack[currentPos++];
				ColumnItems[2]="1";
				this.mdsHead.A1.Rows.Add(ColumnItems);
				ColumnItems[0]="A1TempCompensation";
				ColumnItems[1]=strReadBack[currentPos++];
				ColumnItems[2]="1";
				this.mdsHead.A1.Rows.Add(ColumnItems);
				ColumnItems[0]="A1MaxdGU";
				ColumnItems[1]=strReadBack[currentPos++];
				ColumnItems[2]="1";
				this.mdsHead.A1.Rows.Add(ColumnItems);
				// XtendThreshold reads element 33. It is the last of the 28 rows every head gets,
				// and they match the 28 base writes in cmdWrite_Click.
				ColumnItems[0]="A1XtendThreshold";
				ColumnItems[1]=strReadBack[currentPos++];
				ColumnItems[2]="1";
				this.mdsHead.A1.Rows.Add(ColumnItems);
				// Only a head whose VersionID is VERSIONID_1120 gets the 35 line-fit rows; for any
				// other head the reply is read no further and A1 keeps 28 rows. cmdWrite_Click
				// does not look at VersionID; it probes flash itself before writing these rows.
				if (mobjComm.CurrentDevice.VersionID == DordaVik.Codes.VersionIDs.VERSIONID_1120)
				{
					ColumnItems[0]="A1LineFitEnable";
					// LineFitEnable reads element 34 and LineFitLength element 35. The sixteen
					// Intepoly/Deviation pairs then take elements 36 to 67, pair n at 36 + 2n and
					// 37 + 2n; pair 15, for example, reads 66 and 67.
					ColumnItems[1]=strReadBack[currentPos++];
					ColumnItems[2]="1";
					this.mdsHead.A1.Rows.Add(ColumnItems);
					ColumnItems[0]="A1LineFitLength";
					ColumnItems[1]=strReadBack[currentPos++];
					ColumnItems[2]="1";
					this.mdsHead.A1.Rows.Add(ColumnItems);
					ColumnItems[0]="A1LineFitIntepoly0";
					ColumnItems[1]=strReadBack[currentPos++];
					ColumnItems[2]="1";
					this.mdsHead.A1.Rows.Add(ColumnItems);
					ColumnItems[0]="A1LineFitDeviation0";
					ColumnItems[1]=strReadBack[currentPos++];
					ColumnItems[2]="1";
					this.mdsHead.A1.Rows.Add(ColumnItems);
					ColumnItems[0]="A1LineFitIntepoly1";
					ColumnItems[1]=strReadBack[currentPos++];
					ColumnItems[2]="1";
					this.mdsHead.A1.Rows.Add(ColumnItems);
					ColumnItems[0]="A1LineFitDeviation1";
					ColumnItems[1]=strReadBack[currentPos++];
					ColumnItems[2]="1";
					this.mdsHead.A1.Rows.Add(ColumnItems);
					ColumnItems[0]="A1LineFitIntepoly2";
					ColumnItems[1]=strReadBack[currentPos++];
					ColumnItems[2]="1";
					this.mdsHead.A1.Rows.Add(ColumnItems);
					ColumnItems[0]="A1LineFitDeviation2";
					ColumnItems[1]=strReadBack[currentPos++];
					ColumnItems[2]="1";
					this.mdsHead.A1.Rows.Add(ColumnItems);
					ColumnItems[0]="A1LineFitIntepoly3";
					ColumnItems[1]=strReadBack[currentPos++];
					ColumnItems[2]="1";
					this.mdsHead.A1.Rows.Add(ColumnItems);
					ColumnItems[0]="A1LineFitDeviation3";
					ColumnItems[1]=strReadBack[currentPos++];
					ColumnItems[2]="1";
					this.mdsHead.A1.Rows.Add(ColumnItems);
					ColumnItems[0]="A1LineFitIntepoly4";
					ColumnItems[1]=strReadBack[currentPos++];
					ColumnItems[2]="1";
					this.mdsHead.A1.Rows.Add(ColumnItems);
					ColumnItems[0]="A1LineFitDeviation4";
					ColumnItems[1]=strReadBack[currentPos++];
					ColumnItems[2]="1";
					this.mdsHead.A1.Rows.Add(ColumnItems);
					ColumnItems[0]="A1LineFitIntepoly5";
					ColumnItems[1]=strReadBack[currentPos++];
					ColumnItems[2]="1";
					this.mdsHead.A1.Rows.Add(ColumnItems);
					ColumnItems[0]="A1LineFitDeviation5";
					ColumnItems[1]=strReadBack[currentPos++];
					ColumnItems[2]="1";
					this.mdsHead.A1.Rows.Add(ColumnItems);
					ColumnItems[0]="A1LineFitIntepoly6";
					ColumnItems[1]=strReadBack[currentPos++];
					ColumnItems[2]="1";
					this.mdsHead.A1.Rows.Add(ColumnItems);
					ColumnItems[0]="A1LineFitDeviation6";
					ColumnItems[1]=strReadBack[currentPos++];
					ColumnItems[2]="1";
					this.mdsHead.A1.Rows.Add(ColumnItems);
					ColumnItems[0]="A1LineFitIntepoly7";
					ColumnItems[1]=strReadBack[currentPos++];
					ColumnItems[2]="1";
					this.mdsHead.A1.Rows.Add(ColumnItems);
					ColumnItems[0]="A1LineFitDeviation7";
					ColumnItems[1]=strReadBack[currentPos++];
					ColumnItems[2]="1";
					this.mdsHead.A1.Rows.Add(ColumnItems);
					ColumnItems[0]="A1LineFitIntepoly8";
					ColumnItems[1]=strReadBack[currentPos++];
					ColumnItems[2]="1";
					this.mdsHead.A1.Rows.Add(ColumnItems);
					ColumnItems[0]="A1LineFitDeviation8";
					ColumnItems[1]=strReadBack[currentPos++];
					ColumnItems[2]="1";
					this.mdsHead.A1.Rows.Add(ColumnItems);
					ColumnItems[0]="A1LineFitIntepoly9";
					ColumnItems[1]=strReadBack[currentPos++];
					ColumnItems[2]="1";
					this.mdsHead.A1.Rows.Add(ColumnItems);
					ColumnItems[0]="A1LineFitDeviation9";
					ColumnItems[1]=strReadBack[currentPos++];
					ColumnItems[2]="1";
					this.mdsHead.A1.Rows.Add(ColumnItems);
					ColumnItems[0]="A1LineFitIntepoly10";
					ColumnItems[1]=strReadBack[currentPos++];
					ColumnItems[2]="1";
					this.mdsHead.A1.Rows.Add(ColumnItems);
					ColumnItems[0]="A1LineFitDeviation10";
					ColumnItems[1]=strReadBack[currentPos++];
					ColumnItems[2]="1";
					this.mdsHead.A1.Rows.Add(ColumnItems);
					ColumnItems[0]="A1LineFitIntepoly11";
					ColumnItems[1]=strReadBack[currentPos++];
					ColumnItems[2]="1";
					this.mdsHead.A1.Rows.Add(ColumnItems);
					ColumnItems[0]="A1LineFitDeviation11";
					ColumnItems[1]=strReadBack[currentPos++];
					ColumnItems[2]="1";
					this.mdsHead.A1.Rows.Add(ColumnItems);
					ColumnItems[0]="A1LineFitIntepoly12";
					ColumnItems[1]=strReadBack[currentPos++];
					ColumnItems[2]="1";
					this.mdsHead.A1.Rows.Add(ColumnItems);
					ColumnItems[0]="A1LineFitDeviation12";
					ColumnItems[1]=strReadBack[currentPos++];
					ColumnItems[2]="1";
					this.mdsHead.A1.Rows.Add(ColumnItems);
					ColumnItems[0]="A1LineFitIntepoly13";
					ColumnItems[1]=strReadBack[currentPos++];
					ColumnItems[2]="1";
					this.mdsHead.A1.Rows.Add(ColumnItems);
					ColumnItems[0]="A1LineFitDeviation13";
					ColumnItems[1]=strReadBack[currentPos++];
					ColumnItems[2]="1";
					this.mdsHead.A1.Rows.Add(ColumnItems);
					ColumnItems[0]="A1LineFitIntepoly14";
					ColumnItems[1]=strReadBack[currentPos++];
					ColumnItems[2]="1";
					this.mdsHead.A1.Rows.Add(ColumnItems);
					ColumnItems[0]="A1LineFitDeviation14";
					ColumnItems[1]=strReadBack[currentPos++];
					ColumnItems[2]="1";
					this.mdsHead.A1.Rows.Add(ColumnItems);
					ColumnItems[0]="A1LineFitIntepoly15";
					ColumnItems[1]=strReadBack[currentPos++];
					ColumnItems[2]="1";
					this.mdsHead.A1.Rows.Add(ColumnItems);
					ColumnItems[0]="A1LineFitDeviation15";
					ColumnItems[1]=strReadBack[currentPos++];
					ColumnItems[2]="1";
					this.mdsHead.A1.Rows.Add(ColumnItems);
					// CalBaseValue reads element 68 and becomes the 63rd row. cmdWrite_Click
					// writes it to base plus 72 only after a separate probe.
					ColumnItems[0]="A1CalBaseValue";
					ColumnItems[1]=strReadBack[currentPos++];
					ColumnItems[2]="1";
					this.mdsHead.A1.Rows.Add(ColumnItems);
				}
			}
		}

		/// <summary>
		/// Same walk as InitHotA1 for angle 2, with the same element positions and skips, filling
		/// mdsHead.A2.
		/// </summary>
		public void InitHotA2()
		{
			string[] strReadBack = null;
			object[] ColumnItems = new object[3];
			int currentPos;
	
			currentPos = 4;
			// Angle argument 2. The reply is read with the same offsets as for angle 1.
			strReadBack=mobjComm.GetAxAll(2, true);
			if (strReadBack[2] == "1")
			{
				this.mdsHead.A2.Clear();
				ColumnItems[0]="A2Counter";
				ColumnItems[1]=strReadBack[currentPos++];
				ColumnItems[2]="1";
				this.mdsHead.A2.Rows.Add(ColumnItems);
				// Skips element 5 as in InitHotA1.
				currentPos++;
				ColumnItems[0]="A2Faulty";
				ColumnItems[1]=strReadBack[currentPos++];
				ColumnItems[2]="1";
				this.mdsHead.A2.Rows.Add(ColumnItems);
				ColumnItems[0]="A2RangeFactor";
				ColumnItems[1]=strReadBack[currentPos++];
				ColumnItems[2]="1";
				this.mdsHead.A2.Rows.Add(ColumnItems);
				ColumnItems[0]="A2CalOffset";
				ColumnItems[1]=strReadBack[currentPos++];
				ColumnItems[2]="1";
				this.mdsHead.A2.Rows.Add(ColumnItems);
				ColumnItems[0]="A2CalValue";
				ColumnItems[1]=strReadBack[currentPos++];
				ColumnItems[2]="1";
				this.mdsHead.A2.Rows.Add(ColumnItems);
				ColumnItems[0]="A2CalStandValue";
				ColumnItems[1]=strReadBack[currentPos++];
				ColumnItems[2]="1";
				this.mdsHead.A2.Rows.Add(ColumnItems);
				ColumnItems[0]="A2CalStandName";
				ColumnItems[1]=strReadBack[currentPos++];
				ColumnItems[2]="1";
				this.mdsHead.A2.Rows.Add(ColumnItems);
				ColumnItems[0]="A2Cal2StandValue";
				ColumnItems[1]=strReadBack[currentPos++];
				ColumnItems[2]="1";
				this.mdsHead.A2.Rows.Add(ColumnItems);
				ColumnItems[0]="A2Cal2StandName";
				ColumnItems[1]=strReadBack[currentPos++];
				ColumnItems[2]="1";
				this.mdsHead.A2.Rows.Add(ColumnItems);
				ColumnItems[0]="A2Cal2Standard";
				ColumnItems[1]=strReadBack[currentPos++];
				ColumnItems[2]="1";
				this.mdsHead.A2.Rows.Add(ColumnItems);
				ColumnItems[0]="A2CalTolerance";
				ColumnItems[1]=strReadBack[currentPos++];
				ColumnItems[2]="1";
				this.mdsHead.A2.Rows.Add(ColumnItems);
				ColumnItems[0]="A2CalDate";
				ColumnItems[1]=strReadBack[currentPos++];
				ColumnItems[2]="1";
				this.mdsHead.A2.Rows.Add(ColumnItems);
				ColumnItems[0]="A2CalInterval";
				ColumnItems[1]=strReadBack[currentPos++];
				ColumnItems[2]="1";
				this.mdsHead.A2.Rows.Add(ColumnItems);
				ColumnItems[0]="A2CalCounter";
				ColumnItems[1]=strReadBack[currentPos++];
				ColumnItems[2]="1";
				this.mdsHead.A2.Rows.Add(ColumnItems);
				ColumnItems[0]="A2CalTemp";
				ColumnItems[1]=strReadBack[currentPos++];
				ColumnItems[2]="1";
				this.mdsHead.A2.Rows.Add(ColumnItems);
				// Skips element 20 as in InitHotA1.
				currentPos++;
				ColumnItems[0]="A2CalFactValue";
				ColumnItems[1]=strReadBack[currentPos++];
				ColumnItems[2]="1";
				this.mdsHead.A2.Rows.Add(ColumnItems);
				ColumnItems[0]="A2CalFactDate";
				ColumnItems[1]=strReadBack[currentPos++];
				ColumnItems[2]="1";
				this.mdsHead.A2.Rows.Add(ColumnItems);
				ColumnItems[0]="A2CalFactInterval";
				ColumnItems[1]=strReadBack[currentPos++];
				ColumnItems[2]="1";
				this.mdsHead.A2.Rows.Add(ColumnItems);
				ColumnItems[0]="A2CalFactCounter";
				ColumnItems[1]=strReadBack[currentPos++];
				ColumnItems[2]="1";
				this.mdsHead.A2.Rows.Add(ColumnItems);
				ColumnItems[0]="A2CalFactTemp";
				ColumnItems[1]=strReadBack[currentPos++];
				ColumnItems[2]="1";
				this.mdsHead.A2.Rows.Add(ColumnItems);
				ColumnItems[0]="A2CalFactVarA";
				ColumnItems[1]=strReadBack[currentPos++];
				ColumnItems[2]="1";
				this.mdsHead.A2.Rows.Add(ColumnItems);
				ColumnItems[0]="A2CalFactVarB";
				ColumnItems[1]=strReadBack[currentPos++];
				ColumnItems[2]="1";
				this.mdsHead.A2.Rows.Add(ColumnItems);
				ColumnItems[0]="A2CountAtLastCal";
				ColumnItems[1]=strReadBack[currentPos++];
				ColumnItems[2]="1";
				this.mdsHead.A2.Rows.Add(ColumnItems);
				ColumnItems[0]="A2LedSetCurrent";
				ColumnItems[1]=strReadBack[currentPos++];
				ColumnItems[2]="1";
				this.mdsHead.A2.Rows.Add(ColumnItems);
				ColumnItems[0]="A2MeasureMode";
				ColumnItems[1]=strReadBack[currentPos++];
				ColumnItems[2]="1";
				this.mdsHead.A2.Rows.Add(ColumnItems);
				ColumnItems[0]="A2TempCompensation";
				ColumnItems[1]=strReadBack[currentPos++];
				ColumnItems[2]="1";
				this.mdsHead.A2.Rows.Add(ColumnItems);
				ColumnItems[0]="A2MaxdGU";
				ColumnItems[1]=strReadBack[currentPos++];
				ColumnItems[2]="1";
				this.mdsHead.A2.Rows.Add(ColumnItems);
				ColumnItems[0]="A2XtendThreshold";
				ColumnItems[1]=strReadBack[currentPos++];
				ColumnItems[2]="1";
				this.mdsHead.A2.Rows.Add(ColumnItems);
				// Same VersionID gate as in InitHotA1. Without it, A2 keeps its 28 base rows.
				if (mobjComm.CurrentDevice.VersionID == DordaVik.Codes.VersionIDs.VERSIONID_1120)
				{
					ColumnItems[0]="A2LineFitEnable";
					ColumnItems[1]=strReadBack[currentPos++];
					ColumnItems[2]="1";
					this.mdsHead.A2.Rows.Add(ColumnItems);
					ColumnItems[0]="A2LineFitLength";
					ColumnItems[1]=strReadBack[currentPos++];
					ColumnItems[2]="1";
					this.mdsHead.A2.Rows.Add(ColumnItems);
					ColumnItems[0]="A2LineFitIntepoly0";
					ColumnItems[1]=strReadBack[currentPos++];
					ColumnItems[2]="1";
					this.mdsHead.A2.Rows.Add(ColumnItems);
					ColumnItems[0]="A2LineFitDeviation0";
					ColumnItems[1]=strReadBack[currentPos++];
					ColumnItems[2]="1";
					this.mdsHead.A2.Rows.Add(ColumnItems);
					ColumnItems[0]="A2LineFitIntepoly1";
					ColumnItems[1]=strReadBack[currentPos++];
					ColumnItems[2]="1";
					this.mdsHead.A2.Rows.Add(ColumnItems);
					ColumnItems[0]="A2LineFitDeviation1";
					ColumnItems[1]=strReadBack[currentPos++];
					ColumnItems[2]="1";
					this.mdsHead.A2.Rows.Add(ColumnItems);
					ColumnItems[0]="A2LineFitIntepoly2";
					ColumnItems[1]=strReadBack[currentPos++];
					ColumnItems[2]="1";
					this.mdsHead.A2.Rows.Add(ColumnItems);
					ColumnItems[0]="A2LineFitDeviation2";
					ColumnItems[1]=strReadBack[currentPos++];
					ColumnItems[2]="1";
					this.mdsHead.A2.Rows.Add(ColumnItems);
					ColumnItems[0]="A2LineFitIntepoly3";
					ColumnItems[1]=strReadBack[currentPos++];
					ColumnItems[2]="1";
					this.mdsHead.A2.Rows.Add(ColumnItems);
					ColumnItems[0]="A2LineFitDeviation3";
					ColumnItems[1]=strReadBack[currentPos++];
					ColumnItems[2]="1";
					this.mdsHead.A2.Rows.Add(ColumnItems);
					ColumnItems[0]="A2LineFitIntepoly4";
					ColumnItems[1]=strReadBack[currentPos++];
					ColumnItems[2]="1";
					this.mdsHead.A2.Rows.Add(ColumnItems);
					ColumnItems[0]="A2LineFitDeviation4";
					ColumnItems[1]=strReadBack[currentPos++];
					ColumnItems[2]="1";
					this.mdsHead.A2.Rows.Add(ColumnItems);
					ColumnItems[0]="A2LineFitIntepoly5";
					ColumnItems[1]=strReadBack[currentPos++];
					ColumnItems[2]="1";
					this.mdsHead.A2.Rows.Add(ColumnItems);
					ColumnItems[0]="A2LineFitDeviation5";
					ColumnItems[1]=strReadBack[currentPos++];
					ColumnItems[2]="1";
					this.mdsHead.A2.Rows.Add(ColumnItems);
					ColumnItems[0]="A2LineFitIntepoly6";
					ColumnItems[1]=strReadBack[currentPos++];
					ColumnItems[2]="1";
					this.mdsHead.A2.Rows.Add(ColumnItems);
					ColumnItems[0]="A2LineFitDeviation6";
					ColumnItems[1]=strReadBack[currentPos++];
					ColumnItems[2]="1";
					this.mdsHead.A2.Rows.Add(ColumnItems);
					ColumnItems[0]="A2LineFitIntepoly7";
					ColumnItems[1]=strReadBack[currentPos++];
					ColumnItems[2]="1";
					this.mdsHead.A2.Rows.Add(ColumnItems);
					ColumnItems[0]="A2LineFitDeviation7";
					ColumnItems[1]=strReadBack[currentPos++];
					ColumnItems[2]="1";
					this.mdsHead.A2.Rows.Add(ColumnItems);
					ColumnItems[0]="A2LineFitIntepoly8";
					ColumnItems[1]=strReadBack[currentPos++];
					ColumnItems[2]="1";
					this.mdsHead.A2.Rows.Add(ColumnItems);
					ColumnItems[0]="A2LineFitDeviation8";
					ColumnItems[1]=strReadBack[currentPos++];
					ColumnItems[2]="1";
					this.mdsHead.A2.Rows.Add(ColumnItems);
					ColumnItems[0]="A2LineFitIntepoly9";
					ColumnItems[1]=strReadBack[currentPos++];
					ColumnItems[2]="1";
					this.mdsHead.A2.Rows.Add(ColumnItems);
					ColumnItems[0]="A2LineFitDeviation9";
					ColumnItems[1]=strReadBack[currentPos++];
					ColumnItems[2]="1";
					this.mdsHead.A2.Rows.Add(ColumnItems);
					ColumnItems[0]="A2LineFitIntepoly10";
					ColumnItems[1]=strReadBack[currentPos++];
					ColumnItems[2]="1";
					this.mdsHead.A2.Rows.Add(ColumnItems);
					ColumnItems[0]="A2LineFitDeviation10";
					ColumnItems[1]=strReadBack[currentPos++];
					ColumnItems[2]="1";
					this.mdsHead.A2.Rows.Add(ColumnItems);
					ColumnItems[0]="A2LineFitIntepoly11";
					ColumnItems[1]=strReadBack[currentPos++];
					ColumnItems[2]="1";
					this.mdsHead.A2.Rows.Add(ColumnItems);
					ColumnItems[0]="A2LineFitDeviation11";
					ColumnItems[1]=strReadBack[currentPos++];
					ColumnItems[2]="1";
					this.mdsHead.A2.Rows.Add(ColumnItems);
					ColumnItems[0]="A2LineFitIntepoly12";
					ColumnItems[1]=strReadBack[currentPos++];
					ColumnItems[2]="1";
					this.mdsHead.A2.Rows.Add(ColumnItems);
					ColumnItems[0]="A2LineFitDeviation12";
					ColumnItems[1]=strReadBack[currentPos++];
					ColumnItems[2]="1";
					this.mdsHead.A2.Rows.Add(ColumnItems);
					ColumnItems[0]="A2LineFitIntepoly13";
					ColumnItems[1]=strReadBack[currentPos++];
					ColumnItems[2]="1";
					this.mdsHead.A2.Rows.Add(ColumnItems);
					ColumnItems[0]="A2LineFitDeviation13";
					ColumnItems[1]=strReadBack[currentPos++];
					ColumnItems[2]="1";
					this.mdsHead.A2.Rows.Add(ColumnItems);
					ColumnItems[0]="A2LineFitIntepoly14";
					ColumnItems[1]=strReadBack[currentPos++];
					ColumnItems[2]="1";
					this.mdsHead.A2.Rows.Add(ColumnItems);
					ColumnItems[0]="A2LineFitDeviation14";
					ColumnItems[1]=strReadBack[currentPos++];
					ColumnItems[2]="1";
					this.mdsHead.A2.Rows.Add(ColumnItems);
					ColumnItems[0]="A2LineFitIntepoly15";
					ColumnItems[1]=strReadBack[currentPos++];
					ColumnItems[2]="1";
					this.mdsHead.A2.Rows.Add(ColumnItems);
					ColumnItems[0]="A2LineFitDeviation15";
					ColumnItems[1]=strReadBack[currentPos++];
					ColumnItems[2]="1";
					this.mdsHead.A2.Rows.Add(ColumnItems);
					// CalBaseValue from element 68, the 63rd row.
					ColumnItems[0]="A2CalBaseValue";
					ColumnItems[1]=strReadBack[currentPos++];
					ColumnItems[2]="1";
					this.mdsHead.A2.Rows.Add(ColumnItems);
				}
			}
		}

		/// <summary>
		/// Same walk as InitHotA1 for angle 3, filling mdsHead.A3. Only the argument passed to
		/// GetAxAll differs.
		/// </summary>
		public void InitHotA3()
		{
			string[] strReadBack = null;
			object[] ColumnItems = new object[3];
			int currentPos;
	
			currentPos = 4;
			// The angle argument here is 4, not 3.
			strReadBack=mobjComm.GetAxAll(4, true);
			if (strReadBack[2] == "1")
			{
				mdsHead.A3.Clear();
				ColumnItems[0]="A3Counter";
				ColumnItems[1]=strReadBack[currentPos++];
				ColumnItems[2]="1";
				this.mdsHead.A3.Rows.Add(ColumnItems);
				// Skips element 5 as in the other two angles.
				currentPos++;
				ColumnItems[0]="A3Faulty";
				ColumnItems[1]=strReadBack[currentPos++];
				ColumnItems[2]="1";
				this.mdsHead.A3.Rows.Add(ColumnItems);
				ColumnItems[0]="A3RangeFactor";
				ColumnItems[1]=strReadBack[currentPos++];
				ColumnItems[2]="1";
				this.mdsHead.A3.Rows.Add(ColumnItems);
				ColumnItems[0]="A3CalOffset";
				ColumnItems[1]=strReadBack[currentPos++];
				ColumnItems[2]="1";
				this.mdsHead.A3.Rows.Add(ColumnItems);
				ColumnItems[0]="A3CalValue";
				ColumnItems[1]=strReadBack[currentPos++];
				ColumnItems[2]="1";
				this.mdsHead.A3.Rows.Add(ColumnItems);
				ColumnItems[0]="A3CalStandValue";
				ColumnItems[1]=strReadBack[currentPos++];
				ColumnItems[2]="1";
				this.mdsHead.A3.Rows.Add(ColumnItems);
				ColumnItems[0]="A3CalStandName";
				ColumnItems[1]=strReadBack[currentPos++];
				ColumnItems[2]="1";
				this.mdsHead.A3.Rows.Add(ColumnItems);
				ColumnItems[0]="A3Cal2StandValue";
				ColumnItems[1]=strReadBack[currentPos++];
				ColumnItems[2]="1";
				this.mdsHead.A3.Rows.Add(ColumnItems);
				ColumnItems[0]="A3Cal2StandName";
				ColumnItems[1]=strReadBack[currentPos++];
				ColumnItems[2]="1";
				this.mdsHead.A3.Rows.Add(ColumnItems);
				ColumnItems[0]="A3Cal2Standard";
				ColumnItems[1]=strReadBack[currentPos++];
				ColumnItems[2]="1";
				this.mdsHead.A3.Rows.Add(ColumnItems);
				ColumnItems[0]="A3CalTolerance";
				ColumnItems[1]=strReadBack[currentPos++];
				ColumnItems[2]="1";
				this.mdsHead.A3.Rows.Add(ColumnItems);
				ColumnItems[0]="A3CalDate";
				ColumnItems[1]=strReadBack[currentPos++];
				ColumnItems[2]="1";
				this.mdsHead.A3.Rows.Add(ColumnItems);
				ColumnItems[0]="A3CalInterval";
				ColumnItems[1]=strReadBack[currentPos++];
				ColumnItems[2]="1";
				this.mdsHead.A3.Rows.Add(ColumnItems);
				ColumnItems[0]="A3CalCounter";
				ColumnItems[1]=strReadBack[currentPos++];
				ColumnItems[2]="1";
				this.mdsHead.A3.Rows.Add(ColumnItems);
				ColumnItems[0]="A3CalTemp";
				ColumnItems[1]=strReadBack[currentPos++];
				ColumnItems[2]="1";
				this.mdsHead.A3.Rows.Add(ColumnItems);
				// Skips element 20 as in the other two angles.
				currentPos++;
				ColumnItems[0]="A3CalFactValue";
				ColumnItems[1]=strReadBack[currentPos++];
				ColumnItems[2]="1";
				this.mdsHead.A3.Rows.Add(ColumnItems);
				ColumnItems[0]="A3CalFactDate";
				ColumnItems[1]=strReadBack[currentPos++];
				ColumnItems[2]="1";
				this.mdsHead.A3.Rows.Add(ColumnItems);
				ColumnItems[0]="A3CalFactInterval";
				ColumnItems[1]=strReadBack[currentPos++];
				ColumnItems[2]="1";
				this.mdsHead.A3.Rows.Add(ColumnItems);
				ColumnItems[0]="A3CalFactCounter";
				ColumnItems[1]=strReadBack[currentPos++];
				ColumnItems[2]="1";
				this.mdsHead.A3.Rows.Add(ColumnItems);
				ColumnItems[0]="A3CalFactTemp";
				ColumnItems[1]=strReadBack[currentPos++];
				ColumnItems[2]="1";
				this.mdsHead.A3.Rows.Add(ColumnItems);
				ColumnItems[0]="A3CalFactVarA";
				ColumnItems[1]=strReadBack[currentPos++];
				ColumnItems[2]="1";
				this.mdsHead.A3.Rows.Add(ColumnItems);
				ColumnItems[0]="A3CalFactVarB";
				ColumnItems[1]=strReadBack[currentPos++];
				ColumnItems[2]="1";
				this.mdsHead.A3.Rows.Add(ColumnItems);
				ColumnItems[0]="A3CountAtLastCal";
				ColumnItems[1]=strReadBack[currentPos++];
				ColumnItems[2]="1";
				this.mdsHead.A3.Rows.Add(ColumnItems);
				ColumnItems[0]="A3LedSetCurrent";
				ColumnItems[1]=strReadBack[currentPos++];
				ColumnItems[2]="1";
				this.mdsHead.A3.Rows.Add(ColumnItems);
				ColumnItems[0]="A3MeasureMode";
				ColumnItems[1]=strReadBack[currentPos++];
				ColumnItems[2]="1";
				this.mdsHead.A3.Rows.Add(ColumnItems);
				ColumnItems[0]="A3TempCompensation";
				ColumnItems[1]=strReadBack[currentPos++];
				ColumnItems[2]="1";
				this.mdsHead.A3.Rows.Add(ColumnItems);
				ColumnItems[0]="A3MaxdGU";
				ColumnItems[1]=strReadBack[currentPos++];
				ColumnItems[2]="1";
				this.mdsHead.A3.Rows.Add(ColumnItems);
				ColumnItems[0]="A3XtendThreshold";
				ColumnItems[1]=strReadBack[currentPos++];
				ColumnItems[2]="1";
				this.mdsHead.A3.Rows.Add(ColumnItems);
				// Same VersionID gate; without it, A3 keeps 28 rows.
				if (mobjComm.CurrentDevice.VersionID == DordaVik.Codes.VersionIDs.VERSIONID_1120)
				{
					ColumnItems[0]="A3LineFitEnable";
					ColumnItems[1]=strReadBack[currentPos++];
					ColumnItems[2]="1";
					this.mdsHead.A3.Rows.Add(ColumnItems);
					ColumnItems[0]="A3LineFitLength";
					ColumnItems[1]=strReadBack[currentPos++];
					ColumnItems[2]="1";
					this.mdsHead.A3.Rows.Add(ColumnItems);
					ColumnItems[0]="A3LineFitIntepoly0";
					ColumnItems[1]=strReadBack[currentPos++];
					ColumnItems[2]="1";
					this.mdsHead.A3.Rows.Add(ColumnItems);
					ColumnItems[0]="A3LineFitDeviation0";
					ColumnItems[1]=strReadBack[currentPos++];
					ColumnItems[2]="1";
					this.mdsHead.A3.Rows.Add(ColumnItems);
					ColumnItems[0]="A3LineFitIntepoly1";
					ColumnItems[1]=strReadBack[currentPos++];
					ColumnItems[2]="1";
					this.mdsHead.A3.Rows.Add(ColumnItems);
					ColumnItems[0]="A3LineFitDeviation1";
					ColumnItems[1]=strReadBack[currentPos++];
					ColumnItems[2]="1";
					this.mdsHead.A3.Rows.Add(ColumnItems);
					ColumnItems[0]="A3LineFitIntepoly2";
					ColumnItems[1]=strReadBack[currentPos++];
					ColumnItems[2]="1";
					this.mdsHead.A3.Rows.Add(ColumnItems);
					ColumnItems[0]="A3LineFitDeviation2";
					ColumnItems[1]=strReadBack[currentPos++];
					ColumnItems[2]="1";
					this.mdsHead.A3.Rows.Add(ColumnItems);
					ColumnItems[0]="A3LineFitIntepoly3";
					ColumnItems[1]=strReadBack[currentPos++];
					ColumnItems[2]="1";
					this.mdsHead.A3.Rows.Add(ColumnItems);
					ColumnItems[0]="A3LineFitDeviation3";
					ColumnItems[1]=strReadBack[currentPos++];
					ColumnItems[2]="1";
					this.mdsHead.A3.Rows.Add(ColumnItems);
					ColumnItems[0]="A3LineFitIntepoly4";
					ColumnItems[1]=strReadBack[currentPos++];
					ColumnItems[2]="1";
					this.mdsHead.A3.Rows.Add(ColumnItems);
					ColumnItems[0]="A3LineFitDeviation4";
					ColumnItems[1]=strReadBack[currentPos++];
					ColumnItems[2]="1";
					this.mdsHead.A3.Rows.Add(ColumnItems);
					ColumnItems[0]="A3LineFitIntepoly5";
					ColumnItems[1]=strReadBack[currentPos++];
					ColumnItems[2]="1";
					this.mdsHead.A3.Rows.Add(ColumnItems);
					ColumnItems[0]="A3LineFitDeviation5";
					ColumnItems[1]=strReadBack[currentPos++];
					ColumnItems[2]="1";
					this.mdsHead.A3.Rows.Add(ColumnItems);
					ColumnItems[0]="A3LineFitIntepoly6";
					ColumnItems[1]=strReadBack[currentPos++];
					ColumnItems[2]="1";
					this.mdsHead.A3.Rows.Add(ColumnItems);
					ColumnItems[0]="A3LineFitDeviation6";
					ColumnItems[1]=strReadBack[currentPos++];
					ColumnItems[2]="1";
					this.mdsHead.A3.Rows.Add(ColumnItems);
					ColumnItems[0]="A3LineFitIntepoly7";
					ColumnItems[1]=strReadBack[currentPos++];
					ColumnItems[2]="1";
					this.mdsHead.A3.Rows.Add(ColumnItems);
					ColumnItems[0]="A3LineFitDeviation7";
					ColumnItems[1]=strReadBack[currentPos++];
					ColumnItems[2]="1";
					this.mdsHead.A3.Rows.Add(ColumnItems);
					ColumnItems[0]="A3LineFitIntepoly8";
					ColumnItems[1]=strReadBack[currentPos++];
					ColumnItems[2]="1";
					this.mdsHead.A3.Rows.Add(ColumnItems);
					ColumnItems[0]="A3LineFitDeviation8";
					ColumnItems[1]=strReadBack[currentPos++];
					ColumnItems[2]="1";
					this.mdsHead.A3.Rows.Add(ColumnItems);
					ColumnItems[0]="A3LineFitIntepoly9";
					ColumnItems[1]=strReadBack[currentPos++];
					ColumnItems[2]="1";
					this.mdsHead.A3.Rows.Add(ColumnItems);
					ColumnItems[0]="A3LineFitDeviation9";
					ColumnItems[1]=strReadBack[currentPos++];
					ColumnItems[2]="1";
					this.mdsHead.A3.Rows.Add(ColumnItems);
					ColumnItems[0]="A3LineFitIntepoly10";
					ColumnItems[1]=strReadBack[currentPos++];
					ColumnItems[2]="1";
					this.mdsHead.A3.Rows.Add(ColumnItems);
					ColumnItems[0]="A3LineFitDeviation10";
					ColumnItems[1]=strReadBack[currentPos++];
					ColumnItems[2]="1";
					this.mdsHead.A3.Rows.Add(ColumnItems);
					ColumnItems[0]="A3LineFitIntepoly11";
					ColumnItems[1]=strReadBack[currentPos++];
					ColumnItems[2]="1";
					this.mdsHead.A3.Rows.Add(ColumnItems);
					ColumnItems[0]="A3LineFitDeviation11";
					ColumnItems[1]=strReadBack[currentPos++];
					ColumnItems[2]="1";
					this.mdsHead.A3.Rows.Add(ColumnItems);
					ColumnItems[0]="A3LineFitIntepoly12";
					ColumnItems[1]=strReadBack[currentPos++];
					ColumnItems[2]="1";
					this.mdsHead.A3.Rows.Add(ColumnItems);
					ColumnItems[0]="A3LineFitDeviation12";
					ColumnItems[1]=strReadBack[currentPos++];
					ColumnItems[2]="1";
					this.mdsHead.A3.Rows.Add(ColumnItems);
					ColumnItems[0]="A3LineFitIntepoly13";
					ColumnItems[1]=strReadBack[currentPos++];
					ColumnItems[2]="1";
					this.mdsHead.A3.Rows.Add(ColumnItems);
					ColumnItems[0]="A3LineFitDeviation13";
					ColumnItems[1]=strReadBack[currentPos++];
					ColumnItems[2]="1";
					this.mdsHead.A3.Rows.Add(ColumnItems);
					ColumnItems[0]="A3LineFitIntepoly14";
					ColumnItems[1]=strReadBack[currentPos++];
					ColumnItems[2]="1";
					this.mdsHead.A3.Rows.Add(ColumnItems);
					ColumnItems[0]="A3LineFitDeviation14";
					ColumnItems[1]=strReadBack[currentPos++];
					ColumnItems[2]="1";
					this.mdsHead.A3.Rows.Add(ColumnItems);
					ColumnItems[0]="A3LineFitIntepoly15";
					ColumnItems[1]=strReadBack[currentPos++];
					ColumnItems[2]="1";
					this.mdsHead.A3.Rows.Add(ColumnItems);
					ColumnItems[0]="A3LineFitDeviation15";
					ColumnItems[1]=strReadBack[currentPos++];
					ColumnItems[2]="1";
					this.mdsHead.A3.Rows.Add(ColumnItems);
					// CalBaseValue from element 68, the 63rd row.
					ColumnItems[0]="A3CalBaseValue";
					ColumnItems[1]=strReadBack[currentPos++];
					ColumnItems[2]="1";
					this.mdsHead.A3.Rows.Add(ColumnItems);
				}
			}

		}

		/// <summary>
		/// Sends the selected table to the head's flash, one SetFlash call per row, addressed by
		/// row position. The source is mdsHeadDefault if a Defaults Read button was used last and
		/// mdsHead if a Head Device Read button was. Grid edits are included, because the grid
		/// edits these same tables.
		/// </summary>
		private void cmdWrite_Click(object sender, System.EventArgs e)
		{
			// Report and export become available after any write, even a write of defaults; both
			// act on mdsHead.
			this.btnReport.Enabled = true;
			this.btnWriteDeviceXML.Enabled = true;

			// Holds the DataTable being written, whichever branch fills it.
			System.Data.DataTable blnDeviceDefault = null;
			// The button stays off while the SetFlash calls run and is switched on again at the
			// end.
			this.cmdWrite.Enabled = false;
			// Row index shared by both branches. Because the Read handlers set only one flag, at
			// most one branch runs, and it starts at row 0.
			int i = 0;
			if (blnDevice==true)				//write device details
			{
				if (this.blnDefaultActive == true)
				{
					blnDeviceDefault = mdsHeadDefault.Device; 
				}
				else
				{
					blnDeviceDefault = mdsHead.Device;
				}
				// Rows go out in table order but to non-contiguous addresses: rows 0 to 5 go to
				// 400–405, rows 6 and 7 to 600 and 601, and so on as the trailing notes show.
				// Inserting or moving a row in the table shifts every later value onto another
				// address.
				mobjComm.SetFlash(400,blnDeviceDefault.Rows[i++].ItemArray[1].ToString());		// 400 Manufacturer
				mobjComm.SetFlash(401,blnDeviceDefault.Rows[i++].ItemArray[1].ToString());		// 401 Customer
				mobjComm.SetFlash(402,blnDeviceDefault.Rows[i++].ItemArray[1].ToString());		// 402 DeviceName
				mobjComm.SetFlash(403,blnDeviceDefault.Rows[i++].ItemArray[1].ToString());		// 403 DeviceVersion
				mobjComm.SetFlash(404,blnDeviceDefault.Rows[i++].ItemArray[1].ToString());		// 404 DeviceSpeciality
				mobjComm.SetFlash(405,blnDeviceDefault.Rows[i++].ItemArray[1].ToString());		// 405 FriendlyName
				mobjComm.SetFlash(600,blnDeviceDefault.Rows[i++].ItemArray[1].ToString());		// 600 IsLocked
				mobjComm.SetFlash(601,blnDeviceDefault.Rows[i++].ItemArray[1].ToString());		// 601 IsHMILocked
				mobjComm.SetFlash(501,blnDeviceDefault.Rows[i++].ItemArray[1].ToString());		// 501 IgnoreStandard
				mobjComm.SetFlash(502,blnDeviceDefault.Rows[i++].ItemArray[1].ToString());		// 502 ADCReadingCount
				mobjComm.SetFlash(406,blnDeviceDefault.Rows[i++].ItemArray[1].ToString());		// 406 ExpiryDate
				mobjComm.SetFlash(407,blnDeviceDefault.Rows[i++].ItemArray[1].ToString());		// 407 OS
				mobjComm.SetFlash(408,blnDeviceDefault.Rows[i++].ItemArray[1].ToString());		// 408 PW
				mobjComm.SetFlash(409,blnDeviceDefault.Rows[i++].ItemArray[1].ToString());		// 409 Error
				mobjComm.SetFlash(410,blnDeviceDefault.Rows[i++].ItemArray[1].ToString());		// 410 FirmwareVersion
				mobjComm.SetFlash(411,blnDeviceDefault.Rows[i++].ItemArray[1].ToString());		// 411 HLed
				mobjComm.SetFlash(412,blnDeviceDefault.Rows[i++].ItemArray[1].ToString());		// 412 Hsens
				mobjComm.SetFlash(413,blnDeviceDefault.Rows[i++].ItemArray[1].ToString());		// 413 HPSoC
				mobjComm.SetFlash(414,blnDeviceDefault.Rows[i++].ItemArray[1].ToString());		// 414 HPCB
				mobjComm.SetFlash(415,blnDeviceDefault.Rows[i++].ItemArray[1].ToString());		// 415 HUSB
				mobjComm.SetFlash(416,blnDeviceDefault.Rows[i++].ItemArray[1].ToString());		// 416 Hmech
				mobjComm.SetFlash(417,blnDeviceDefault.Rows[i++].ItemArray[1].ToString());		// 417 Angles
				mobjComm.SetFlash(503,blnDeviceDefault.Rows[i++].ItemArray[1].ToString());		// 503 BinaryAngles
				mobjComm.SetFlash(602,blnDeviceDefault.Rows[i++].ItemArray[1].ToString());		// 602 IsOnStandard
				mobjComm.SetFlash(504,blnDeviceDefault.Rows[i++].ItemArray[1].ToString());		// 504 CalInProgress
				mobjComm.SetFlash(505,blnDeviceDefault.Rows[i++].ItemArray[1].ToString());		// 505 TempOffset
				mobjComm.SetFlash(506,blnDeviceDefault.Rows[i++].ItemArray[1].ToString());		// 506 TempDelay
			}
			// Angle branch. The first true flag decides, in the order A1, A2, A3, though only one
			// is ever set.
			if ((blnA1 == true)||(blnA2 == true)||(blnA3 == true))		//write A1, A2 or A3
			{
				// Base address of the chosen angle: 100, 200 or 300. Each row goes to the base
				// plus a fixed step for that row.
				int currentFlashOffset;
				if (blnA1 == true)
				{
					currentFlashOffset = 100;
					if (this.blnDefaultActive == true)
					{
						blnDeviceDefault = mdsHeadDefault.A1;
					}
					else
					{
						blnDeviceDefault = mdsHead.A1;
					}
				}
				else if (blnA2 == true)
				{
					currentFlashOffset = 200;
					if (this.blnDefaultActive == true)
					{
						blnDeviceDefault = mdsHeadDefault.A2;
					}
					else
					{
						blnDeviceDefault = mdsHead.A2;
					}
				}
				else 
				{
					currentFlashOffset = 300;
					if (this.blnDefaultActive == true)
					{
						blnDeviceDefault = mdsHeadDefault.A3;
					}
					else
					{
						blnDeviceDefault = mdsHead.A3;
					}
				}
				// Worked mapping for A2 with base 200: row 0 Counter goes to 221, row 1 Faulty to
				// 201, row 2 RangeFactor to 222, and row 27 XtendThreshold to 237. These 28 calls
				// must stay in the row order that InitA1 and InitHotA1 (and their A2 and A3
				// versions) produce.
				mobjComm.SetFlash(currentFlashOffset + 21,blnDeviceDefault.Rows[i++].ItemArray[1].ToString());
				mobjComm.SetFlash(currentFlashOffset + 1,blnDeviceDefault.Rows[i++].ItemArray[1].ToString());
				mobjComm.SetFlash(currentFlashOffset + 22,blnDeviceDefault.Rows[i++].ItemArray[1].ToString());
				mobjComm.SetFlash(currentFlashOffset + 23,blnDeviceDefault.Rows[i++].ItemArray[1].ToString());
				mobjComm.SetFlash(currentFlashOffset + 24,blnDeviceDefault.Rows[i++].ItemArray[1].ToString());
				mobjComm.SetFlash(currentFlashOffset + 25,blnDeviceDefault.Rows[i++].ItemArray[1].ToString());
				mobjComm.SetFlash(currentFlashOffset + 2,blnDeviceDefault.Rows[i++].ItemArray[1].ToString());
				mobjComm.SetFlash(currentFlashOffset + 26,blnDeviceDefault.Rows[i++].ItemArray[1].ToString());
				mobjComm.SetFlash(currentFlashOffset + 3,blnDeviceDefault.Rows[i++].ItemArray[1].ToString());
				mobjComm.SetFlash(currentFlashOffset + 31,blnDeviceDefault.Rows[i++].ItemArray[1].ToString());
				mobjComm.SetFlash(currentFlashOffset + 4,blnDeviceDefault.Rows[i++].ItemArray[1].ToString());
				mobjComm.SetFlash(currentFlashOffset + 5,blnDeviceDefault.Rows[i++].ItemArray[1].ToString());
				mobjComm.SetFlash(currentFlashOffset + 6,blnDeviceDefault.Rows[i++].ItemArray[1].ToString());
				mobjComm.SetFlash(currentFlashOffset + 27,blnDeviceDefault.Rows[i++].ItemArray[1].ToString());
				mobjComm.SetFlash(currentFlashOffset + 7,blnDeviceDefault.Rows[i++].ItemArray[1].ToString());
				mobjComm.SetFlash(currentFlashOffset + 9,blnDeviceDefault.Rows[i++].ItemArray[1].ToString());
				mobjComm.SetFlash(currentFlashOffset + 10,blnDeviceDefault.Rows[i++].ItemArray[1].ToString());
				mobjComm.SetFlash(currentFlashOffset + 11,blnDeviceDefault.Rows[i++].ItemArray[1].ToString());
				mobjComm.SetFlash(currentFlashOffset + 28,blnDeviceDefault.Rows[i++].ItemArray[1].ToString());
				mobjComm.SetFlash(currentFlashOffset + 12,blnDeviceDefault.Rows[i++].ItemArray[1].ToString());
				mobjComm.SetFlash(currentFlashOffset + 29,blnDeviceDefault.Rows[i++].ItemArray[1].ToString());
				mobjComm.SetFlash(currentFlashOffset + 30,blnDeviceDefault.Rows[i++].ItemArray[1].ToString());
				mobjComm.SetFlash(currentFlashOffset + 32,blnDeviceDefault.Rows[i++].ItemArray[1].ToString());
				mobjComm.SetFlash(currentFlashOffset + 33,blnDeviceDefault.Rows[i++].ItemArray[1].ToString());
				mobjComm.SetFlash(currentFlashOffset + 34,blnDeviceDefault.Rows[i++].ItemArray[1].ToString());
				mobjComm.SetFlash(currentFlashOffset + 35,blnDeviceDefault.Rows[i++].ItemArray[1].ToString());
				mobjComm.SetFlash(currentFlashOffset + 36,blnDeviceDefault.Rows[i++].ItemArray[1].ToString());
				mobjComm.SetFlash(currentFlashOffset + 37,blnDeviceDefault.Rows[i++].ItemArray[1].ToString());
				// Line-fit rows are written only if the table has a 29th row. A 28-row table, such
				// as one read from a head that is not VERSIONID_1120, stops here after 28 writes.
				if (blnDeviceDefault.Rows.Count > i)
				{
					// A row whose value is DBNull counts as absent, so a table with empty
					// extension rows gets only its first 28 rows written.
					if (blnDeviceDefault.Rows[i].ItemArray[1] != System.DBNull.Value)
					{
						// Probes base plus 71 by reading it before writing. Only when element 2 of
						// that reply is "1" do the 34 extension rows go out, so the probe decides
						// here rather than VersionID.
						string[] strReturn = mobjComm.GetFlash(currentFlashOffset + 71);
						if (strReturn[2] == "1")		//read flash successful means: this is
						{												//the modified glossmeter with linefit!
							// Rows 28 to 61 go to base plus 38 through base plus 71 in one
							// continuous run. For A1, row 28 goes to 138 and row 61 to 171.
							mobjComm.SetFlash(currentFlashOffset + 38,blnDeviceDefault.Rows[i++].ItemArray[1].ToString());
							mobjComm.SetFlash(currentFlashOffset + 39,blnDeviceDefault.Rows[i++].ItemArray[1].ToString());
							mobjComm.SetFlash(currentFlashOffset + 40,blnDeviceDefault.Rows[i++].ItemArray[1].ToString());
							mobjComm.SetFlash(currentFlashOffset + 41,blnDeviceDefault.Rows[i++].ItemArray[1].ToString());
							mobjComm.SetFlash(currentFlashOffset + 42,blnDeviceDefault.Rows[i++].ItemArray[1].ToString());
							mobjComm.SetFlash(currentFlashOffset + 43,blnDeviceDefault.Rows[i++].ItemArray[1].ToString());
							mobjComm.SetFlash(currentFlashOffset + 44,blnDeviceDefault.Rows[i++].ItemArray[1].ToString());
							mobjComm.SetFlash(currentFlashOffset + 45,blnDeviceDefault.Rows[i++].ItemArray[1].ToString());
							mobjComm.SetFlash(currentFlashOffset + 46,blnDeviceDefault.Rows[i++].ItemArray[1].ToString());
							mobjComm.SetFlash(currentFlashOffset + 47,blnDeviceDefault.Rows[i++].ItemArray[1].ToString());
							mobjComm.SetFlash(currentFlashOffset + 48,blnDeviceDefault.Rows[i++].ItemArray[1].ToString());
							mobjComm.SetFlash(currentFlashOffset + 49,blnDeviceDefault.Rows[i++].ItemArray[1].ToString());
							mobjComm.SetFlash(currentFlashOffset + 50,blnDeviceDefault.Rows[i++].ItemArray[1].ToString());
							mobjComm.SetFlash(currentFlashOffset + 51,blnDeviceDefault.Rows[i++].ItemArray[1].ToString());
							mobjComm.SetFlash(currentFlashOffset + 52,blnDeviceDefault.Rows[i++].ItemArray[1].ToString());
							mobjComm.SetFlash(currentFlashOffset + 53,blnDeviceDefault.Rows[i++].ItemArray[1].ToString());
							mobjComm.SetFlash(currentFlashOffset + 54,blnDeviceDefault.Rows[i++].ItemArray[1].ToString());
							mobjComm.SetFlash(currentFlashOffset + 55,blnDeviceDefault.Rows[i++].ItemArray[1].ToString());
							mobjComm.SetFlash(currentFlashOffset + 56,blnDeviceDefault.Rows[i++].ItemArray[1].ToString());
							mobjComm.SetFlash(currentFlashOffset + 57,blnDeviceDefault.Rows[i++].ItemArray[1].ToString());
							mobjComm.SetFlash(currentFlashOffset + 58,blnDeviceDefault.Rows[i++].ItemArray[1].ToString());
							mobjComm.SetFlash(currentFlashOffset + 59,blnDeviceDefault.Rows[i++].ItemArray[1].ToString());
							mobjComm.SetFlash(currentFlashOffset + 60,blnDeviceDefault.Rows[i++].ItemArray[1].ToString());
							mobjComm.SetFlash(currentFlashOffset + 61,blnDeviceDefault.Rows[i++].ItemArray[1].ToString());
							mobjComm.SetFlash(currentFlashOffset + 62,blnDeviceDefault.Rows[i++].ItemArray[1].ToString());
							mobjComm.SetFlash(currentFlashOffset + 63,blnDeviceDefault.Rows[i++].ItemArray[1].ToString());
							mobjComm.SetFlash(currentFlashOffset + 64,blnDeviceDefault.Rows[i++].ItemArray[1].ToString());
							mobjComm.SetFlash(currentFlashOffset + 65,blnDeviceDefault.Rows[i++].ItemArray[1].ToString());
							mobjComm.SetFlash(currentFlashOffset + 66,blnDeviceDefault.Rows[i++].ItemArray[1].ToString());
							mobjComm.SetFlash(currentFlashOffset + 67,blnDeviceDefault.Rows[i++].ItemArray[1].ToString());
							mobjComm.SetFlash(currentFlashOffset + 68,blnDeviceDefault.Rows[i++].ItemArray[1].ToString());
							mobjComm.SetFlash(currentFlashOffset + 69,blnDeviceDefault.Rows[i++].ItemArray[1].ToString());
							mobjComm.SetFlash(currentFlashOffset + 70,blnDeviceDefault.Rows[i++].ItemArray[1].ToString());
							mobjComm.SetFlash(currentFlashOffset + 71,blnDeviceDefault.Rows[i++].ItemArray[1].ToString());
							// Row 62 (CalBaseValue after a head read) gets the same treatment: it
							// must be present and non-null, and a probe of base plus 72 must
							// succeed before it is written to base plus 72.
							if (blnDeviceDefault.Rows.Count > i)
							{
								if (blnDeviceDefault.Rows[i].ItemArray[1] != System.DBNull.Value)
								{
									strReturn = mobjComm.GetFlash(currentFlashOffset + 72);
									if (strReturn[2] == "1")		//read flash successful means: this is
									{												//the modified glossmeter with linefit v3.00
										mobjComm.SetFlash(currentFlashOffset + 72,blnDeviceDefault.Rows[i++].ItemArray[1].ToString());
									}
								}
							}
						}
					}
				}
			}
			// Re-enabled after all writes, so the same table can be sent again.
			this.cmdWrite.Enabled = true;
		}

		/// <summary>
		/// Shows the device defaults for editing and arms a write of them. Report and export are
		/// switched off because they use mdsHead, which is not on screen.
		/// </summary>
		private void cmdDeviceDetails_Click(object sender, System.EventArgs e)
		{
			this.btnReport.Enabled = false;
			this.btnWriteDeviceXML.Enabled = false;
			this.cmdWrite.Enabled = true;
			this.btn_WriteXML.Enabled = true;
			this.blnDevice = true;
			this.blnA1 = false;
			this.blnA2 = false;
			this.blnA3 = false;
			this.blnDefaultActive=true;
			// Binding the DataTable directly makes grid edits change mdsHeadDefault, which
			// btn_WriteXML_Click saves and cmdWrite_Click sends.
			dataGrid1.DataSource=mdsHeadDefault.Device;
		}
	
		/// <summary>
		/// Same steps as cmdDeviceDetails_Click, for the A1 defaults.
		/// </summary>
		private void cmdAngle1_Click(object sender, System.EventArgs e)
		{
			this.btnReport.Enabled = false;
			this.btnWriteDeviceXML.Enabled = false;
			this.cmdWrite.Enabled = true;
			this.btn_WriteXML.Enabled = true;
			this.blnDevice = false;
			this.blnA1 = true;
			this.blnA2 = false;
			this.blnA3 = false;
			this.blnDefaultActive=true;
			dataGrid1.DataSource=mdsHeadDefault.A1;
		}

		/// <summary>
		/// Same steps for the A2 defaults.
		/// </summary>
		private void cmdAngle2_Click(object sender, System.EventArgs e)
		{
			this.btnReport.Enabled = false;
			this.btnWriteDeviceXML.Enabled = false;
			this.cmdWrite.Enabled = true;
			this.btn_WriteXML.Enabled = true;
			this.blnDevice = false;
			this.blnA1 = false;
			this.blnA2 = true;
			this.blnA3 = false;
			this.blnDefaultActive=true;
			dataGrid1.DataSource=mdsHeadDefault.A2;
		}

		/// <summary>
		/// Same steps for the A3 defaults.
		/// </summary>
		private void cmdAngle3_Click(object sender, System.EventArgs e)
		{
			this.btnReport.Enabled = false;
			this.btnWriteDeviceXML.Enabled = false;
			this.cmdWrite.Enabled = true;
			this.btn_WriteXML.Enabled = true;
			this.blnDevice = false;
			this.blnA1 = false;
			this.blnA2 = false;
			this.blnA3 = true;
			this.blnDefaultActive=true;
			dataGrid1.DataSource=mdsHeadDefault.A3;
		}

		/// <summary>
		/// Reads the device details from the head into mdsHead and shows them. The head Read group
		/// is disabled around the read and enabled again only after the read and the binding have
		/// finished.
		/// </summary>
		private void cmdHotDeviceDetails_Click(object sender, System.EventArgs e)
		{
			this.btnReport.Enabled = true;
			this.btnWriteDeviceXML.Enabled = true;
			this.cmdWrite.Enabled = true;
			this.btn_WriteXML.Enabled = false;
			this.groupBox2.Enabled = false;
			this.blnDevice = true;
			this.blnA1 = false;
			this.blnA2 = false;
			this.blnA3 = false;
			// False makes a following write send mdsHead, that is, the values just read and any
			// grid edits to them.
			this.blnDefaultActive=false;
			// Runs before the binding, so the grid shows the fresh rows. After a failed reply it
			// shows the rows that were there before.
			InitHotDeviceDetails();
			dataGrid1.DataSource=this.mdsHead.Device;
			this.groupBox2.Enabled = true;
		}
	
		/// <summary>
		/// Same steps as cmdHotDeviceDetails_Click, reading angle 1 through InitHotA1.
		/// </summary>
		private void cmdHotAngle1_Click(object sender, System.EventArgs e)
		{
			this.btnReport.Enabled = true;
			this.btnWriteDeviceXML.Enabled = true;
			this.cmdWrite.Enabled = true;
			this.btn_WriteXML.Enabled = false;
			this.groupBox2.Enabled = false;
			this.blnDevice = false;
			this.blnA1 = true;
			this.blnA2 = false;
			this.blnA3 = false;
			this.blnDefaultActive=false;
			InitHotA1();
			dataGrid1.DataSource=this.mdsHead.A1;
			this.groupBox2.Enabled = true;
		}

		/// <summary>
		/// Same steps, reading angle 2 through InitHotA2.
		/// </summary>
		private void cmdHotAngle2_Click(object sender, System.EventArgs e)
		{
			this.btnReport.Enabled = true;
			this.btnWriteDeviceXML.Enabled = true;
			this.cmdWrite.Enabled = true;
			this.btn_WriteXML.Enabled = false;
			this.groupBox2.Enabled = false;
			this.blnDevice = false;
			this.blnA1 = false;
			this.blnA2 = true;
			this.blnA3 = false;
			this.blnDefaultActive=false;
			InitHotA2();
			dataGrid1.DataSource=this.mdsHead.A2;
			this.groupBox2.Enabled = true;
		}

		/// <summary>
		/// Same steps, reading angle 3 through InitHotA3.
		/// </summary>
		private void cmdHotAngle3_Click(object sender, System.EventArgs e)
		{
			this.btnReport.Enabled = true;
			this.btnWriteDeviceXML.Enabled = true;
			this.cmdWrite.Enabled = true;
			this.btn_WriteXML.Enabled = false;
			this.groupBox2.Enabled = false;
			this.blnDevice = false;
			this.blnA1 = false;
			this.blnA2 = false;
			this.blnA3 = true;
			this.blnDefaultActive=false;
			InitHotA3();
			dataGrid1.DataSource=this.mdsHead.A3;
			this.groupBox2.Enabled = true;
		}

		private void btnClose_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		/// <summary>
		/// Overwrites the defaults file read in the constructor with all four default tables,
		/// including grid edits to any of them, without asking for confirmation. The next form
		/// opened then starts from these values.
		/// </summary>
		private void btn_WriteXML_Click(object sender, System.EventArgs e)
		{
			mdsHeadDefault.WriteXml( DordaVik.ZEUtility.GlobalAppSettings.Path.AppPath + DordaVik.ZEUtility.GlobalAppSettings.Path.TablePath + @"\HeadFlashDefaults.xml");
		}

		/// <summary>
		/// Passes mdsHead to the report form and disposes that form after it closes, because a form
		/// shown with ShowDialog is not disposed when it closes.
		/// </summary>
		private void btnReport_Click(object sender, System.EventArgs e)
		{
			RaldaZa.lorsaTecDeviceReport frmDeviceReport = new lorsaTecDeviceReport();
			frmDeviceReport.Head = this.mdsHead;
			frmDeviceReport.ShowDialog();
			frmDeviceReport.Dispose();
		}

		/// <summary>
		/// Gives callers the dataset that holds the head tables. Setting it replaces mdsHead, but
		/// the grid stays bound to the old tables until a Head Device Read button rebinds. A
		/// dataset set before the form is shown gets its MeasuringHead and SW tables rebuilt by the
		/// Load handler.
		/// </summary>
		public DordaVik.Head Head 
		{
			get
			{
				return mdsHead;
			}
			set
			{
				mdsHead = value;
			}
		}

		/// <summary>
		/// Asks for a serial number and sends it only if it is not blank and starts with a space.
		/// For example, " 1234" is sent as it stands, while "1234" or "   " is refused. After a
		/// successful send the form closes, and boolClose stops the refusal message from appearing
		/// as well.
		/// </summary>
		private void button1_Click(object sender, System.EventArgs e)
		{
			string strSerialNo = Microsoft.VisualBasic.Interaction.InputBox("Enter the new Serial Number, including a space character at the beginning", "Serial Number", "", 10,10);
			bool boolClose = false;
			// Trim().Length > 0 also guarantees that Substring(0,1) has a character to take.
			if (strSerialNo.Trim().Length > 0)
				if (strSerialNo.Substring(0,1) == " ")
				{
					// The string is sent with its leading space.
					mobjComm.SetFirstSerialNo(strSerialNo);
					System.Windows.Forms.MessageBox.Show("Serial Number has been changed. Please refresh the heads in the treeview in order to proceed your work");
					boolClose = true;
					// Closes this form right after the message, so further work needs a fresh
					// form.
					this.Close();
	
				}
			if (boolClose == false)
				System.Windows.Forms.MessageBox.Show("Serial Number has not been changed!");
		}

		/// <summary>
		/// Saves the whole mdsHead dataset to a chosen file, including the SW version rows and the
		/// MeasuringHead row. OverwritePrompt is off, so an existing file is replaced without
		/// asking. AddExtension lets the dialog add an extension to a name that has none.
		/// </summary>
		private void btnWriteDeviceXML_Click(object sender, System.EventArgs e)
		{
			string filename = null;
			this.saveFileDialog1.Filter="XML (*.xml)|*.xml";
			this.saveFileDialog1.OverwritePrompt=false;
			this.saveFileDialog1.AddExtension=true;
			DialogResult result = saveFileDialog1.ShowDialog();
			if (result == DialogResult.OK)
			{
				filename = saveFileDialog1.FileName;
				// Cancelling the dialog skips this, and nothing is written.
				this.mdsHead.WriteXml(filename);
			}
		}

		/// <summary>
		/// Loads a saved head dataset without contacting the head. ReadXml fills the existing table
		/// objects, so if the grid currently shows an mdsHead table it shows the loaded rows.
		/// Button states stay as they were.
		/// </summary>
		private void btnReadDeviceValuesFromXML_Click(object sender, System.EventArgs e)
		{
			string filename = "";
			this.openFileDialog1.Filter="XML (*.xml)|*.xml";
			DialogResult result = this.openFileDialog1.ShowDialog();
			if (result == DialogResult.OK)
			{
				filename = this.openFileDialog1.FileName;
				// ReadXml adds to the rows already present, so the four parameter tables are
				// emptied first to avoid duplicates. SW and MeasuringHead are cleared after them.
				this.mdsHead.Device.Clear();
				this.mdsHead.A1.Clear();
				this.mdsHead.A2.Clear();
				this.mdsHead.A3.Clear();
				this.mdsHead.SW.Clear();
				this.mdsHead.MeasuringHead.Clear();
				// After this, a write with blnDefaultActive false sends the loaded values to the
				// head instead of values read from it.
				mdsHead.ReadXml( filename );
			}
		}

		/// <summary>
		/// Opens the line-fit dialog modally and keeps this form disabled until the dialog returns,
		/// so none of its buttons can act on the head in the meantime.
		/// </summary>
		private void buttonFit_Click(object sender, System.EventArgs e)
		{
			this.Enabled = false;
			RaldaZa.lorsaTecLineFit2 frmLineFit2 = new RaldaZa.lorsaTecLineFit2();
			frmLineFit2.ShowDialog();
			this.Enabled = true;
		}
	}
}
