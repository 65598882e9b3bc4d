/*
 * Lets a user view, edit and write the flash settings of a measuring head: one device table and
 * three per-angle tables. Defaults are read in the constructor from an XML file into
 * mdsHeadDefault. Live values are read from the attached head through the shared communication
 * object into mdsHead. Each Read button binds one table to the grid and sets one of four selection
 * flags plus the default/live flag, and Write Flash uses these to send each row's value to a fixed
 * address. Other buttons erase head memory, export or reload mdsHead as XML, open a report and set
 * the serial number.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using DordaVik;
using System.Data;

namespace RaldaZa
{
	/// <summary>
	/// Summary description for lorsaTecDeviceDetails1110.
	/// </summary>
	public class lorsaTecDeviceDetails1110 : System.Windows.Forms.Form
	{
		/// <summary>
		/// Fills the dialog. The Read handlers switch its DataSource between the default and live
		/// tables, and values typed into it go straight into the bound table, which is what Write
		/// Flash and the XML writers later use.
		/// </summary>
		private System.Windows.Forms.DataGrid dataGrid1;
		/// <summary>
		/// Disabled at start, so nothing can be written before a Read button has chosen a table and
		/// set one of the selection flags.
		/// </summary>
		private System.Windows.Forms.Button cmdWrite;
		private System.Windows.Forms.Button cmdDeviceDetails;
		private System.Windows.Forms.Button cmdAngle1;
		private System.Windows.Forms.Button cmdAngle2;
		private System.Windows.Forms.Button cmdAngle3;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.Button cmdHotAngle3;
		private System.Windows.Forms.Button cmdHotAngle2;
		private System.Windows.Forms.Button cmdHotAngle1;
		private System.Windows.Forms.Button cmdHotDeviceDetails;
		private System.Windows.Forms.Button btnClose;
		private System.Windows.Forms.Panel panel1;
		/// <summary>
		/// Enabled only while a default table is shown; every live-read handler turns it off again.
		/// </summary>
		private System.Windows.Forms.Button btn_WriteXML;
		/// <summary>
		/// Turned on by the live-read handlers and by Write Flash, and off by the default handlers,
		/// because the report is built from mdsHead, not from the defaults.
		/// </summary>
		private System.Windows.Forms.Button btnReport;		
		private System.Windows.Forms.GroupBox grpBox3;
		/// <summary>
		/// InitializeComponent never assigns this container, so it stays null and the null check in
		/// Dispose skips it.
		/// </summary>
		private System.ComponentModel.Container components;
		private System.Windows.Forms.Button button1;
		private System.Windows.Forms.GroupBox read;
		private System.Windows.Forms.GroupBox groupBox3;
		private System.Windows.Forms.GroupBox groupBox4;
		private System.Windows.Forms.GroupBox groupBox5;
		private System.Windows.Forms.Button btnWriteDeviceXML;
		private System.Windows.Forms.SaveFileDialog saveFileDialog1;
		private System.Windows.Forms.Button btnReadDeviceValuesFromXML;
		private System.Windows.Forms.OpenFileDialog openFileDialog1;
		/// <summary>
		/// Only its assembly matters: Load passes it to Assembly.GetAssembly and records that
		/// assembly's version as a row of the SW table.
		/// </summary>
		public Type tpeRaldaZa;
		/// <summary>
		/// Same use as tpeRaldaZa: Load records the version of the assembly that defines this type.
		/// </summary>
		public Type tpeDallaLio;
		private System.Windows.Forms.Button btnClearFlash;
		private System.Windows.Forms.Button btnClearLangData;
		private System.Windows.Forms.GroupBox groupBox6;
		private System.Windows.Forms.Button btnLanguageManager;
		/// <summary>
		/// Third assembly marker for Load; like the other two, it has to be assigned by the code
		/// that creates the form.
		/// </summary>
		public Type tpeDordaVik;

		private string ClassCode = "243";

		/// <summary>
		/// Shared communication object taken from ZEUtility in the constructor. Every head read,
		/// flash write and memory fill on this form goes through it.
		/// </summary>
		private lorsaTecCommunication mobjComm;
		/// <summary>
		/// Selection flags read by cmdWrite_Click. Each Read handler sets exactly one of blnDevice,
		/// blnA1, blnA2 and blnA3 to true. All four start false, and Write stays disabled until one
		/// is chosen.
		/// </summary>
		private bool blnDevice;	
		private bool blnA1;
		private bool blnA2;
		private bool blnA3;
		/// <summary>
		/// True makes Write Flash send rows from mdsHeadDefault. The live-read handlers set it
		/// false so that the values just read into mdsHead are sent instead.
		/// </summary>
		private bool blnDefaultActive = true; //first default flag values are active

		/// <summary>
		/// Typed Head dataset that holds the defaults read from XML in the constructor. The default
		/// Read buttons bind its Device, A1, A2 and A3 tables, and Overwrite Defaults saves it
		/// back.
		/// </summary>
		private Head mdsHeadDefault = new Head();
		/// <summary>
		/// Head dataset for values read from the head or loaded from XML. Load adds its
		/// MeasuringHead and SW rows, the report and the device XML export read it, and the Head
		/// property can replace it.
		/// </summary>
		private Head mdsHead= new Head();

		/// <summary>
		/// Builds the controls, takes the global communication object and reads the defaults file.
		/// If ReadXml throws, for example on a missing or malformed file, the exception leaves the
		/// constructor and no form is created.
		/// </summary>
		public lorsaTecDeviceDetails1110()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			mobjComm = ZEUtility.GlobalCommunication;			

			// The path is built by plain string concatenation of AppPath, TablePath, a backslash
			// and the file name; no separator is inserted between AppPath and TablePath.
			mdsHeadDefault.ReadXml(ZEUtility.GlobalAppSettings.Path.AppPath + ZEUtility.GlobalAppSettings.Path.TablePath + "\\HeadFlashDefaults_1110.xml");
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// The container is released only on managed disposal; base.Dispose then disposes the
			// form and its controls.
			if( disposing )
			{
				if(components != null)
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
			this.btnClearLangData = new System.Windows.Forms.Button();
			this.btnClearFlash = new System.Windows.Forms.Button();
			this.button1 = new System.Windows.Forms.Button();
			this.grpBox3 = new System.Windows.Forms.GroupBox();
			this.btnWriteDeviceXML = new System.Windows.Forms.Button();
			this.btnReport = new System.Windows.Forms.Button();
			this.btnReadDeviceValuesFromXML = new System.Windows.Forms.Button();
			this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
			this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
			this.groupBox6 = new System.Windows.Forms.GroupBox();
			this.btnLanguageManager = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.dataGrid1)).BeginInit();
			this.groupBox1.SuspendLayout();
			this.groupBox3.SuspendLayout();
			this.read.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.panel1.SuspendLayout();
			this.groupBox4.SuspendLayout();
			this.groupBox5.SuspendLayout();
			this.grpBox3.SuspendLayout();
			this.groupBox6.SuspendLayout();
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
			this.dataGrid1.Size = new System.Drawing.Size(496, 733);
			this.dataGrid1.TabIndex = 0;
			// Mono's DataGrid throws on losing the focus while it is bound to nothing, so it is not
			// the control that has the focus when the dialog opens.
			this.dataGrid1.TabStop = false;
			// 
			// cmdWrite
			// 
			this.cmdWrite.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.cmdWrite.Enabled = false;
			this.cmdWrite.Location = new System.Drawing.Point(8, 56);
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
			this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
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
			this.btn_WriteXML.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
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
			this.groupBox2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.groupBox2.Controls.Add(this.cmdHotAngle3);
			this.groupBox2.Controls.Add(this.cmdHotAngle2);
			this.groupBox2.Controls.Add(this.cmdHotAngle1);
			this.groupBox2.Controls.Add(this.cmdHotDeviceDetails);
			this.groupBox2.Location = new System.Drawing.Point(8, 16);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(96, 192);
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
			this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnClose.Location = new System.Drawing.Point(152, 696);
			this.btnClose.Name = "btnClose";
			this.btnClose.Size = new System.Drawing.Size(80, 25);
			this.btnClose.TabIndex = 8;
			this.btnClose.Text = "Close";
			this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.groupBox6);
			this.panel1.Controls.Add(this.groupBox4);
			this.panel1.Controls.Add(this.groupBox1);
			this.panel1.Controls.Add(this.btnClose);
			this.panel1.Controls.Add(this.grpBox3);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Right;
			this.panel1.Location = new System.Drawing.Point(496, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(240, 733);
			this.panel1.TabIndex = 9;
			// 
			// groupBox4
			// 
			this.groupBox4.Controls.Add(this.groupBox5);
			this.groupBox4.Controls.Add(this.groupBox2);
			this.groupBox4.Location = new System.Drawing.Point(16, 200);
			this.groupBox4.Name = "groupBox4";
			this.groupBox4.Size = new System.Drawing.Size(216, 216);
			this.groupBox4.TabIndex = 13;
			this.groupBox4.TabStop = false;
			this.groupBox4.Text = "Head Device";
			// 
			// groupBox5
			// 
			this.groupBox5.Controls.Add(this.btnClearFlash);
			this.groupBox5.Controls.Add(this.cmdWrite);
			this.groupBox5.Controls.Add(this.button1);
			this.groupBox5.Location = new System.Drawing.Point(112, 16);
			this.groupBox5.Name = "groupBox5";
			this.groupBox5.Size = new System.Drawing.Size(96, 192);
			this.groupBox5.TabIndex = 8;
			this.groupBox5.TabStop = false;
			this.groupBox5.Text = "Write";
			// 
			// btnClearLangData
			// 
			this.btnClearLangData.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnClearLangData.Location = new System.Drawing.Point(48, 63);
			this.btnClearLangData.Name = "btnClearLangData";
			this.btnClearLangData.Size = new System.Drawing.Size(128, 32);
			this.btnClearLangData.TabIndex = 14;
			this.btnClearLangData.Text = "Clear Language Data!";
			this.btnClearLangData.Click += new System.EventHandler(this.btnClearLangData_Click);
			// 
			// btnClearFlash
			// 
			this.btnClearFlash.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnClearFlash.Location = new System.Drawing.Point(8, 88);
			this.btnClearFlash.Name = "btnClearFlash";
			this.btnClearFlash.Size = new System.Drawing.Size(80, 25);
			this.btnClearFlash.TabIndex = 13;
			this.btnClearFlash.Text = "Clear Flash!";
			this.btnClearFlash.Click += new System.EventHandler(this.btnClearFlash_Click);
			// 
			// button1
			// 
			this.button1.Location = new System.Drawing.Point(8, 24);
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
			this.grpBox3.Location = new System.Drawing.Point(16, 536);
			this.grpBox3.Name = "grpBox3";
			this.grpBox3.Size = new System.Drawing.Size(216, 144);
			this.grpBox3.TabIndex = 11;
			this.grpBox3.TabStop = false;
			this.grpBox3.Text = "Reporting";
			// 
			// btnWriteDeviceXML
			// 
			this.btnWriteDeviceXML.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnWriteDeviceXML.Enabled = false;
			this.btnWriteDeviceXML.Location = new System.Drawing.Point(48, 56);
			this.btnWriteDeviceXML.Name = "btnWriteDeviceXML";
			this.btnWriteDeviceXML.Size = new System.Drawing.Size(128, 25);
			this.btnWriteDeviceXML.TabIndex = 11;
			this.btnWriteDeviceXML.Text = "Create XML File";
			this.btnWriteDeviceXML.Click += new System.EventHandler(this.btnWriteDeviceXML_Click);
			// 
			// btnReport
			// 
			this.btnReport.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnReport.Enabled = false;
			this.btnReport.Location = new System.Drawing.Point(48, 24);
			this.btnReport.Name = "btnReport";
			this.btnReport.Size = new System.Drawing.Size(128, 25);
			this.btnReport.TabIndex = 10;
			this.btnReport.Text = "Create Excel Report";
			this.btnReport.Click += new System.EventHandler(this.btnReport_Click);
			// 
			// btnReadDeviceValuesFromXML
			// 
			this.btnReadDeviceValuesFromXML.Location = new System.Drawing.Point(48, 104);
			this.btnReadDeviceValuesFromXML.Name = "btnReadDeviceValuesFromXML";
			this.btnReadDeviceValuesFromXML.Size = new System.Drawing.Size(128, 25);
			this.btnReadDeviceValuesFromXML.TabIndex = 13;
			this.btnReadDeviceValuesFromXML.Text = "Read from XML File";
			this.btnReadDeviceValuesFromXML.Click += new System.EventHandler(this.btnReadDeviceValuesFromXML_Click);
			// 
			// groupBox6
			// 
			this.groupBox6.Controls.Add(this.btnLanguageManager);
			this.groupBox6.Controls.Add(this.btnClearLangData);
			this.groupBox6.Location = new System.Drawing.Point(16, 424);
			this.groupBox6.Name = "groupBox6";
			this.groupBox6.Size = new System.Drawing.Size(216, 104);
			this.groupBox6.TabIndex = 14;
			this.groupBox6.TabStop = false;
			this.groupBox6.Text = "Language Manager";
			// 
			// btnLanguageManager
			// 
			this.btnLanguageManager.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnLanguageManager.Location = new System.Drawing.Point(48, 19);
			this.btnLanguageManager.Name = "btnLanguageManager";
			this.btnLanguageManager.Size = new System.Drawing.Size(128, 32);
			this.btnLanguageManager.TabIndex = 15;
			this.btnLanguageManager.Text = "Language Manager...";
			this.btnLanguageManager.Click += new System.EventHandler(this.btnLanguageManager_Click);
			// 
			// lorsaTecDeviceDetails1110
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(736, 733);
			this.Controls.Add(this.dataGrid1);
			this.Controls.Add(this.panel1);
			this.Name = "lorsaTecDeviceDetails1110";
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
			this.groupBox6.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Builds a two-column name/value table by hand, one row per device setting with a fixed
		/// value. The name column is read-only, so only values can be edited in a grid. The table
		/// is passed by ref, but the reference is never reassigned. Columns.Add throws
		/// DuplicateNameException if the table already has a column named Bezeichnung or Wert, so
		/// it must start without them.
		/// </summary>
		private void InitDeviceDetails(ref DataTable Device)
		{
			Device.Columns.Add("Bezeichnung");
			Device.Columns.Add("Wert");
			Device.Columns[0].ReadOnly = true;
			// One array is reused for every row. Rows.Add copies its values into a new DataRow, so
			// changing row[0] and row[1] afterwards does not alter rows already added.
			object[] row = new object[2];
			//Get DATA and fill DATATABLE DeviceDetails
			row[0] = "Manufacturer";
			row[1] = "Telsadex Testing Instruments";
			Device.Rows.Add(row);
			row[0] = "Customer";
			//Customer
			row[1] = "Customer";
			Device.Rows.Add(row);
			row[0] = "DeviceName";
			row[1] = "BELVALIX 1120";
			Device.Rows.Add(row);
			row[0] = "DeviceVersion";
			//V 1.0
			row[1] = "V 1.0";
			Device.Rows.Add(row);
			row[0] = "DeviceSpeciality";
			//none
			row[1] = "none";
			Device.Rows.Add(row);
			row[0] = "FriendlyName";
			//"Glossmeter"
			row[1] = "Glossmeter";
			Device.Rows.Add(row);

			// Flags are stored as the strings "0" or "1", because Columns.Add with only a name
			// creates string columns.
			row[0] = "IsLocked";
			//"Messkopf Freigabe";
			row[1] = "0";
			Device.Rows.Add(row);
			
			row[0] = "IsHMILocked";
			//"Anwender Freigabe";
			row[1] = "0";
			Device.Rows.Add(row);
			
			row[0] = "IgnoreStandard";
			//"Kalibrierung ignorieren";
			row[1] = "0";
			Device.Rows.Add(row);

			row[0] = "ADCReadingCount";
			//"Messungen pro Messung";
			row[1] = "10";
			Device.Rows.Add(row);

			row[0] = "ExpiryDate";
			//"Endfrist";
			row[1] = "00.00.00";
			Device.Rows.Add(row);
			
			row[0] = "OS";
			//"Betriebsystem";
			row[1] = "Win2000";
			Device.Rows.Add(row);

			row[0] = "PW";
			//"Passworte";
			row[1] = "none";
			Device.Rows.Add(row);

			row[0] = "Error";
			//"Fehlerbyte";
			row[1] = "0";
			Device.Rows.Add(row);

			row[0] = "FirmwareVersion";
			//"Firmware Version";
			row[1] = "V 0.86";
			Device.Rows.Add(row);

			row[0] = "HLed";
			//"LED Art";
			row[1] = "LWH5000-2A-W1-3";
			Device.Rows.Add(row);

			row[0] = "Hsens";
			//"Sensor Art";
			row[1] = "Hamamatsu S5493+Filt";
			Device.Rows.Add(row);

			row[0] = "HPSoC";
			//"PSoC Art";
			row[1] = "CY8C29566-44AXI";
			Device.Rows.Add(row);

			row[0] = "HPCB";
			//"PCB Art";
			row[1] = "L04112xZe0001-01";
			Device.Rows.Add(row);

			row[0] = "HUSB";
			//"USB Controller Art";
			row[1] = "SL811HST-1.5 v1.0";
			Device.Rows.Add(row);

			row[0] = "Hmech";
			//"Mechanische Art";
			row[1] = "1.0";
			Device.Rows.Add(row);

			row[0] = "Angles";
			//"Anzahl Winkel";
			row[1] = "30";
			Device.Rows.Add(row);

			row[0] = "AnglesBinary";
			//"Winkel Felder";
			row[1] = "7";
			Device.Rows.Add(row);

			row[0] = "IsOnStandard";
			//"Messkopf auf Normal";
			row[1] = "0";
			Device.Rows.Add(row);

			row[0] = "CalInProgress";
			//"Kalibrierung i. G.";
			row[1] = "0";
			Device.Rows.Add(row);

			row[0] = "TempOffset";
			//"Temp. Offset";
			row[1] = "-4";
			Device.Rows.Add(row);

			row[0] = "TempDelay";
			//"Temp. Verspätung";
			row[1] = "1";
			Device.Rows.Add(row);

			row[0] = "IsBusy";
			//"Messkopf ist belegt";
			row[1] = "1";
			Device.Rows.Add(row);

			row[0] = "StandardSerialNo";
			row[1] = "";
			Device.Rows.Add(row);

			row[0] = "ComMode";
			//"Kommunikations-Modus";
			row[1] = "2";
			Device.Rows.Add(row);

			row[0] = "SupportedComModes";
			row[1] = "4";
			Device.Rows.Add(row);

			row[0] = "MeasureType";
			//"Messart";
			row[1] = "0";
			Device.Rows.Add(row);

			row[0] = "StatisticMode";
			//"Statistik Modus";
			row[1] = "0";
			Device.Rows.Add(row);

			row[0] = "SaveMode";
			//"Speichern";
			row[1] = "0";
			Device.Rows.Add(row);

			row[0] = "EnableBuzzer";
			//"Summer aktiv";
			row[1] = "1";
			Device.Rows.Add(row);

			row[0] = "AcitvAngles";
			//"Aktive Winkel";
			row[1] = "2";
			Device.Rows.Add(row);

			row[0] = "RFID";
			//"RFID";
			row[1] = "0";
			Device.Rows.Add(row);

			row[0] = "AutoPowerOffTime";
			//"Autom. Aus Zeit";
			row[1] = "60";
			Device.Rows.Add(row);

			row[0] = "MeasurementsIntervalTime";
			//"Messungenen im Interval";
			row[1] = "5";
			Device.Rows.Add(row);

			row[0] = "NumberOfMeasurements";
			//"Messungen in Statistik";
			row[1] = "10";
			Device.Rows.Add(row);

			row[0] = "MaxCountsSinceLastCal";
			//"empf. Messungen seit Kal";
			row[1] = "10000";
			Device.Rows.Add(row);

			row[0] = "DisplayContrast";
			row[1] = "30";
			Device.Rows.Add(row);

			row[0] = "DisplayOrientation";
			//"Drehung um 180°";
			row[1] = "0";
			Device.Rows.Add(row);

			row[0] = "AutodiagnoseTolerance";
			row[1] = "5";
			Device.Rows.Add(row);

			row[0] = "IsCalFactReminder";
			row[1] = "0";
			Device.Rows.Add(row);
		}

		/// <summary>
		/// Same pattern as InitDeviceDetails for angle 1: 32 name/value rows with a read-only name
		/// column. The rows are in the same order InitHotA1 reads them, which is also the order
		/// Write Flash maps to addresses.
		/// </summary>
		private void InitA1(ref DataTable A1)
		{
			A1.Columns.Add(" A1 Bezeichnung");
			A1.Columns.Add("Wert");
			A1.Columns[0].ReadOnly = true;
			object[] row = new object[2];

			row[0] = "A1Counter";
			//"Anzahl Messungen von Messkopf";
			row[1] = "0";
			A1.Rows.Add(row);

			row[0] = "A1Faulty";
			//"Angle 1 defective";
			row[1] = "0";
			A1.Rows.Add(row);

			row[0] = "A1RangeFactor";
			//"Range Factor";
			row[1] = "10";
			A1.Rows.Add(row);

			row[0] = "A1CalOffset";
			//"Angle 1 Cal. Offset";
			row[1] = "0";
			A1.Rows.Add(row);

			row[0] = "A1CalValue";
			//"Messwert fuer Kalibrierung";
			row[1] = "958";
			A1.Rows.Add(row);

			row[0] = "A1CalStandValue";
			//"Wert des Kalibrierstandards";
			row[1] = "958";
			A1.Rows.Add(row);

			row[0] = "A1CalStandName";
			//"Name des Kalibrierstandards";
			row[1] = "Working Standard";
			A1.Rows.Add(row);

			row[0] = "A1Cal2StandValue";
			//"Wert des 2. Kalibrierstandards";
			row[1] = "958";
			A1.Rows.Add(row);

			row[0] = "A1Cal2StandName";
			//"Name des 2. Kalibrierstandards";
			row[1] = "2. Standard";
			A1.Rows.Add(row);

			row[0] = "A1Cal2Standard";
			//"Kalibrierung mit 2. Standard";
			row[1] = "0";
			A1.Rows.Add(row);

			row[0] = "A1CalTolerance";
			//"Kalibriertoleranz";
			row[1] = "10";
			A1.Rows.Add(row);

			row[0] = "A1CalDate";
			//"Datum Kalibrierung";
			row[1] = "19.04.2005";
			A1.Rows.Add(row);

			row[0] = "A1CalInterval";
			//"Kalibrierinterval [Monate]";
			row[1] = "2";
			A1.Rows.Add(row);

			row[0] = "A1CalCounter";
			//"Kalibrierintervall";
			row[1] = "0";
			A1.Rows.Add(row);

			row[0] = "A1CalTemp";
			//"Temperatur der Kalibrierung";
			row[1] = "25";
			A1.Rows.Add(row);

			row[0] = "A1CalTempTolerance";
			//"Toleranz fuers Kaltstart";
			row[1] = "5";
			A1.Rows.Add(row);

			row[0] = "A1CalFactValue";
			//"Wert der Kalibrierfaktoren";
			row[1] = "1";
			A1.Rows.Add(row);

			row[0] = "A1CalFactDate";
			//"Datum KalibrierFaktoren";
			row[1] = "10.02.2005";
			A1.Rows.Add(row);

			row[0] = "A1CalFactInterval";
			//"Verfalltag der Kalibrierfaktoren";
			row[1] = "730";
			A1.Rows.Add(row);

			row[0] = "A1CalFactCounter";
			//"Zaehler fuer Kalibrierfaktoren";
			row[1] = "0";
			A1.Rows.Add(row);

			row[0] = "A1CalFactTemp";
			//"Temp. von KalibrierFaktor";
			row[1] = "0";
			A1.Rows.Add(row);

			row[0] = "A1CalFactVarA";
			//"Variable A von KalibrierFaktor";
			row[1] = "0";
			A1.Rows.Add(row);

			row[0] = "A1CalFactVarB";
			//"Variable B von KalibrierFaktor";
			row[1] = "0";
			A1.Rows.Add(row);

			row[0] = "A1CountAtLastCal";
			//"Anzahl Messungen der letzten 2 Korrekturen";
			row[1] = "0";
			A1.Rows.Add(row);

			row[0] = "A1LedSetCurrent";
			//"LED Stromwert";
			row[1] = "255";
			A1.Rows.Add(row);

			row[0] = "A1MeasureMode";
			//"Messmodus";
			row[1] = "0";
			A1.Rows.Add(row);

			row[0] = "A1TempCompensation";
			//"Temperaturkompensation";
			row[1] = "0";
			A1.Rows.Add(row);

			row[0] = "A1MaxdGU";
			//"MaxdGU";
			row[1] = "0";
			A1.Rows.Add(row);

			row[0] = "A1XtendThreshold";
			//"Xtend Schwellwert";
			row[1] = "0";
			A1.Rows.Add(row);

			row[0] = "A1Name";
			//"freier Name fuer A1";
			row[1] = "20";
			A1.Rows.Add(row);

			row[0] = "A1CalDeviation";
			//"erlaubte Abweichung WA-Gemittelt";
			row[1] = "0";
			A1.Rows.Add(row);

			row[0] = "A1SetGainTaps";
			//"Taps fuer Setgain A1"
			row[1] = "77";
			A1.Rows.Add(row);
		}

		/// <summary>
		/// Angle-2 version of InitA1: the same 32 row names with an A2 prefix and the same order,
		/// differing only in some default values.
		/// </summary>
		private void InitA2(ref DataTable A2)
		{
			A2.Columns.Add(" A2 Bezeichnung");
			A2.Columns.Add("Wert");
			A2.Columns[0].ReadOnly = true;
			object[] row = new object[2];

			row[0] = "A2Counter";
			//"Anzahl Messungen von Messkopf";
			row[1] = "0";
			A2.Rows.Add(row);

			row[0] = "A2Faulty";
			//"Angle 2 defective";
			row[1] = "0";
			A2.Rows.Add(row);

			row[0] = "A2RangeFactor";
			//"Range Factor";
			row[1] = "10";
			A2.Rows.Add(row);

			row[0] = "A2CalOffset";
			//"Angle 2 Cal. Offset";
			row[1] = "0";
			A2.Rows.Add(row);

			row[0] = "A2CalValue";
			//"Messwert fuer Kalibrierung";
			row[1] = "976";
			A2.Rows.Add(row);

			row[0] = "A2CalStandValue";
			//"Wert des Kalibrierstandards";
			row[1] = "976";
			A2.Rows.Add(row);

			row[0] = "A2CalStandName";
			//"Name des Kalibrierstandards";
			row[1] = "Werkstandard";
			A2.Rows.Add(row);

			row[0] = "A2Cal2StandValue";
			//"Wert des 2. Kalibrierstandards";
			row[1] = "976";
			A2.Rows.Add(row);

			row[0] = "A2Cal2StandName";
			//"Name des 2. Kalibrierstandards";
			row[1] = "2. Standard";
			A2.Rows.Add(row);

			row[0] = "A2Cal2Standard";
			//"Kalibrierung mit 2. Standard";
			row[1] = "0";
			A2.Rows.Add(row);

			row[0] = "A2CalTolerance";
			//"Kalibriertoleranz";
			row[1] = "10";
			A2.Rows.Add(row);

			row[0] = "A2CalDate";
			//"Datum Kalibrierung";
			row[1] = "21.03.2005";
			A2.Rows.Add(row);

			row[0] = "A2CalInterval";
			//"Kalibrierinterval [Monate]";
			row[1] = "2";
			A2.Rows.Add(row);

			row[0] = "A2CalCounter";
			//"Kalibrierintervall";
			row[1] = "0";
			A2.Rows.Add(row);

			row[0] = "A2CalTemp";
			//"Temperatur der Kalibrierung";
			row[1] = "25";
			A2.Rows.Add(row);

			row[0] = "A2CalTempTolerance";
			//"Toleranz fuers Kaltstart";
			row[1] = "5";
			A2.Rows.Add(row);

			row[0] = "A2CalFactValue";
			//"Wert der Kalibrierfaktoren";
			row[1] = "1";
			A2.Rows.Add(row);

			row[0] = "A2CalFactDate";
			//"Datum KalibrierFaktoren";
			row[1] = "01.01.2005";
			A2.Rows.Add(row);

			row[0] = "A2CalFactInterval";
			//"Verfalltag der Kalibrierfaktoren";
			row[1] = "730";
			A2.Rows.Add(row);

			row[0] = "A2CalFactCounter";
			//"Zaehler fuer Kalibrierfaktoren";
			row[1] = "0";
			A2.Rows.Add(row);

			row[0] = "A2CalFactTemp";
			//"Temp. von KalibrierFaktor";
			row[1] = "0";
			A2.Rows.Add(row);

			row[0] = "A2CalFactVarA";
			//"Variable A von KalibrierFaktor";
			row[1] = "0";
			A2.Rows.Add(row);

			row[0] = "A2CalFactVarB";
			//"Variable B von KalibrierFaktor";
			row[1] = "0";
			A2.Rows.Add(row);

			row[0] = "A2CountAtLastCal";
			//"Anzahl Messungen der letzten 2 Korrekturen";
			row[1] = "0";
			A2.Rows.Add(row);

			row[0] = "A2LedSetCurrent";
			//"LED Stromwert";
			row[1] = "200";
			A2.Rows.Add(row);

			row[0] = "A2MeasureMode";
			//"Messmodus";
			row[1] = "0";
			A2.Rows.Add(row);

			row[0] = "A2TempCompensation";
			//"Temperaturkompensation";
			row[1] = "0";
			A2.Rows.Add(row);

			row[0] = "A2MaxdGU";
			//"MaxdGU";
			row[1] = "0";
			A2.Rows.Add(row);

			row[0] = "A2XtendThreshold";
			//"Xtend Schwellwert";
			row[1] = "0";
			A2.Rows.Add(row);

			row[0] = "A2Name";
			//"freier Name fuer A2";
			row[1] = "60";
			A2.Rows.Add(row);

			row[0] = "A2CalDeviation";
			//"erlaubte Abweichung WA-Gemittelt";
			row[1] = "0";
			A2.Rows.Add(row);

			row[0] = "A2SetGainTaps";
			//"Taps fuer Setgain A2"
			row[1] = "77";
			A2.Rows.Add(row);
		}

		/// <summary>
		/// Angle-3 version of InitA1, with the same 32-row order and A3-prefixed names.
		/// </summary>
		private void InitA3(ref DataTable A3)
		{
			A3.Columns.Add(" A3 Bezeichnung");
			A3.Columns.Add("Wert");
			A3.Columns[0].ReadOnly = true;
			object[] row = new object[2];

			row[0] = "A3Counter";
			//"Anzahl Messungen von Messkopf";
			row[1] = "0";
			A3.Rows.Add(row);

			row[0] = "A3Faulty";
			//"Angle A3 defective";
			row[1] = "0";
			A3.Rows.Add(row);

			row[0] = "A3RangeFactor";
			//"Range Factor";
			row[1] = "10";
			A3.Rows.Add(row);

			row[0] = "A3CalOffset";
			//"Angle A3 Cal. Offset";
			row[1] = "0";
			A3.Rows.Add(row);

			row[0] = "A3CalValue";
			//"Messwert fuer Kalibrierung";
			row[1] = "999";
			A3.Rows.Add(row);

			row[0] = "A3CalStandValue";
			//"Wert des Kalibrierstandards";
			row[1] = "999";
			A3.Rows.Add(row);

			row[0] = "A3CalStandName";
			//"Name des Kalibrierstandards";
			row[1] = "Werkstandard";
			A3.Rows.Add(row);

			row[0] = "A3Cal2StandValue";
			//"Wert des 2. Kalibrierstandards";
			row[1] = "999";
			A3.Rows.Add(row);

			row[0] = "A3Cal2StandName";
			//"Name des 2. Kalibrierstandards";
			row[1] = "2. Standard";
			A3.Rows.Add(row);

			row[0] = "A3Cal2Standard";
			//"Kalibrierung mit 2. Standard";
			row[1] = "0";
			A3.Rows.Add(row);

			row[0] = "A3CalTolerance";
			//"Kalibriertoleranz";
			row[1] = "10";
			A3.Rows.Add(row);

			row[0] = "A3CalDate";
			//"Datum Kalibrierung";
			row[1] = "20.03.2005";
			A3.Rows.Add(row);

			row[0] = "A3CalInterval";
			//"Kalibrierinterval [Monate]";
			row[1] = "2";
			A3.Rows.Add(row);

			row[0] = "A3CalCounter";
			//"Kalibrierintervall";
			row[1] = "0";
			A3.Rows.Add(row);

			row[0] = "A3CalTemp";
			//"Temperatur der Kalibrierung";
			row[1] = "25";
			A3.Rows.Add(row);

			row[0] = "A3CalTempTolerance";
			//"Toleranz fuers Kaltstart";
			row[1] = "5";
			A3.Rows.Add(row);

			row[0] = "A3CalFactValue";
			//"Wert der Kalibrierfaktoren";
			row[1] = "1";
			A3.Rows.Add(row);

			row[0] = "A3CalFactDate";
			//"Datum KalibrierFaktoren";
			row[1] = "01.02.2005";
			A3.Rows.Add(row);

			row[0] = "A3CalFactInterval";
			//"Verfalltag der Kalibrierfaktoren";
			row[1] = "730";
			A3.Rows.Add(row);

			row[0] = "A3CalFactCounter";
			//"Zaehler fuer Kalibrierfaktoren";
			row[1] = "0";
			A3.Rows.Add(row);

			row[0] = "A3CalFactTemp";
			//"Temp. von KalibrierFaktor";
			row[1] = "0";
			A3.Rows.Add(row);

			row[0] = "A3CalFactVarA";
			//"Variable A von KalibrierFaktor";
			row[1] = "0";
			A3.Rows.Add(row);

			row[0] = "A3CalFactVarB";
			//"Variable B von KalibrierFaktor";
			row[1] = "0";
			A3.Rows.Add(row);

			row[0] = "A3CountAtLastCal";
			//"Anzahl Messungen der letzten 2 Korrekturen";
			row[1] = "0";
			A3.Rows.Add(row);

			row[0] = "A3LedSetCurrent";
			//"LED Stromwert";
			row[1] = "200";
			A3.Rows.Add(row);

			row[0] = "A3MeasureMode";
			//"Messmodus";
			row[1] = "0";
			A3.Rows.Add(row);

			row[0] = "A3TempCompensation";
			//"Temperaturkompensation";
			row[1] = "0";
			A3.Rows.Add(row);

			row[0] = "A3MaxdGU";
			//"MaxdGU";
			row[1] = "0";
			A3.Rows.Add(row);

			row[0] = "A3XtendThreshold";
			//"Xtend Schwellwert";
			row[1] = "0";
			A3.Rows.Add(row);

			row[0] = "A3Name";
			//"freier Name fuer A3";
			row[1] = "85";
			A3.Rows.Add(row);

			row[0] = "A3CalDeviation";
			//"erlaubte Abweichung WA-Gemittelt";
			row[1] = "0";
			A3.Rows.Add(row);

			row[0] = "A3SetGainTaps";
			//"Taps fuer Setgain A3"
			row[1] = "77";
			A3.Rows.Add(row);
		}

		/// <summary>
		/// Runs when the form loads. It titles the window with the active head's serial number,
		/// then rebuilds the reporting tables: any MeasuringHead rows are replaced by a single row
		/// valued "1", and four SW rows are added, each linked to that row through AddSWRow's
		/// parent argument.
		/// </summary>
		private void frmDeviceDetails_Load(object sender, System.EventArgs e)
		{
			// SerialID is taken once, at load. Later reads do not update the title, and a serial
			// number change closes the form instead.
			this.Text = "Head Serial Number: " + ZEUtility.GlobalHeads.ActiveHead.SerialID;

			/////////////////////////////////////
			// for reporting 
			//
			// get head data
			//////////////////////////////////////
			mdsHead.MeasuringHead.Clear();
			// The Rows[0] lookups below rely on this being the only row, since the table was just
			// cleared.
			mdsHead.MeasuringHead.AddMeasuringHeadRow("1");
			
			// get sw data
			mdsHead.SW.Clear();
			// The application settings version, recorded next to the three assembly versions that
			// follow.
			mdsHead.SW.AddSWRow("GlossTools Version", ZEUtility.GlobalAppSettings.Version.ToString(), (Head.MeasuringHeadRow)mdsHead.MeasuringHead.Rows[0]);
			// tpeDallaLio, tpeRaldaZa and tpeDordaVik are public fields that must be set before
			// the form loads; if any is null, GetAssembly throws during Load.
			mdsHead.SW.AddSWRow("DallaLio Assembly", System.Reflection.Assembly.GetAssembly(this.tpeDallaLio).GetName().Version.ToString(), (Head.MeasuringHeadRow)mdsHead.MeasuringHead.Rows[0]);
			mdsHead.SW.AddSWRow("RaldaZa Assembly", System.Reflection.Assembly.GetAssembly(this.tpeRaldaZa).GetName().Version.ToString(), (Head.MeasuringHeadRow)mdsHead.MeasuringHead.Rows[0]);
			mdsHead.SW.AddSWRow("DordaVik Assembly", System.Reflection.Assembly.GetAssembly(this.tpeDordaVik).GetName().Version.ToString(), (Head.MeasuringHeadRow)mdsHead.MeasuringHead.Rows[0]);
		}

		#region Hotvalues : Fill Datatable mdsHead with attached device data
		/// <summary>
		/// Reads the device block from the head. Only if element 2 of the reply is "1" does it
		/// replace mdsHead.Device with 46 rows that map reply elements to setting names. It uses
		/// elements 3, 5 to 47, 49 and 50, skipping 4 and 48, so the reply must hold at least 51
		/// strings. On any other status the table is left as it was, which is why
		/// cmdHotDeviceDetails_Click clears it before calling.
		/// </summary>
		public void InitHotDeviceDetails() 
		{
			string[] strDeviceDetails = null;
			// Three slots: setting name, value read from the head, and the constant "1", which
			// equals the value Load gives the MeasuringHead row. The array is reused for every
			// row.
			object[] row = new object[3];

			// One synchronous call returns the whole device block as a string array; element 2 is
			// the status tested below.
			strDeviceDetails = mobjComm.GetDeviceDetails();

			//check whether values were read successfully!
			if(strDeviceDetails[2] == "1")
			{
				//clear mdsHead datatable
				mdsHead.Device.Clear();

				//Get DATA and fill DATATABLE mdsHead
				row[0] = "Manufacturer";
				// Element 4 of the reply is not copied; Customer, the next row, takes element 5.
				row[1] = strDeviceDetails[3];
				row[2] = "1";
				mdsHead.Device.Rows.Add(row);

				row[0] = "Customer";
				row[1] = strDeviceDetails[5];
				row[2] = "1";
				mdsHead.Device.Rows.Add(row);

				row[0] = "DeviceName";
				row[1] = strDeviceDetails[6];
				row[2] = "1";
				mdsHead.Device.Rows.Add(row);

				row[0] = "DeviceVersion";
				row[1] = strDeviceDetails[7];
				row[2] = "1";
				mdsHead.Device.Rows.Add(row);

				row[0] = "DeviceSpeciality";
				row[1] = strDeviceDetails[8];
				row[2] = "1";
				mdsHead.Device.Rows.Add(row);

				row[0] = "FriendlyName";
				row[1] = strDeviceDetails[9];
				row[2] = "1";
				mdsHead.Device.Rows.Add(row);

				row[0] = "IsLocked";
				row[1] = strDeviceDetails[10];
				row[2] = "1";
				mdsHead.Device.Rows.Add(row);

				row[0] = "IsHMILocked";
				row[1] = strDeviceDetails[11];
				row[2] = "1";
				mdsHead.Device.Rows.Add(row);

				row[0] = "IgnoreStandard";
				row[1] = strDeviceDetails[12];
				row[2] = "1";
				mdsHead.Device.Rows.Add(row);

				row[0] = "ADCReadingCount";
				row[1] = strDeviceDetails[13];
				row[2] = "1";
				mdsHead.Device.Rows.Add(row);

				row[0] = "ExpiryDate";
				row[1] = strDeviceDetails[14];
				row[2] = "1";
				mdsHead.Device.Rows.Add(row);

				row[0] = "OS";
				row[1] = strDeviceDetails[15];
				row[2] = "1";
				mdsHead.Device.Rows.Add(row);

				row[0] = "PW";
				row[1] = strDeviceDetails[16];
				row[2] = "1";
				mdsHead.Device.Rows.Add(row);

				row[0] = "Error";
				row[1] = strDeviceDetails[17];
				row[2] = "1";
				mdsHead.Device.Rows.Add(row);

				row[0] = "FirmwareVersion";
				row[1] = strDeviceDetails[18];
				row[2] = "1";
				mdsHead.Device.Rows.Add(row);

				row[0] = "HLed";
				row[1] = strDeviceDetails[19];
				row[2] = "1";
				mdsHead.Device.Rows.Add(row);

				row[0] = "Hsens";
				row[1] = strDeviceDetails[20];
				row[2] = "1";
				mdsHead.Device.Rows.Add(row);

				row[0] = "HPSoC";
				row[1] = strDeviceDetails[21];
				row[2] = "1";
				mdsHead.Device.Rows.Add(row);

				row[0] = "HPCB";
				row[1] = strDeviceDetails[22];
				row[2] = "1";
				mdsHead.Device.Rows.Add(row);

				row[0] = "HUSB";
				row[1] = strDeviceDetails[23];
				row[2] = "1";
				mdsHead.Device.Rows.Add(row);

				row[0] = "Hmech";
				row[1] = strDeviceDetails[24];
				row[2] = "1";
				mdsHead.Device.Rows.Add(row);

				row[0] = "Angles";
				row[1] = strDeviceDetails[25];
				row[2] = "1";
				mdsHead.Device.Rows.Add(row);

				row[0] = "AnglesBinary";
				row[1] = strDeviceDetails[26];
				row[2] = "1";
				mdsHead.Device.Rows.Add(row);

				row[0] = "IsOnStandard";
				row[1] = strDeviceDetails[27];
				row[2] = "1";
				mdsHead.Device.Rows.Add(row);

				row[0] = "CalInProgress";
				row[1] = strDeviceDetails[28];
				row[2] = "1";
				mdsHead.Device.Rows.Add(row);

				row[0] = "TempOffset";
				row[1] = strDeviceDetails[29];
				row[2] = "1";
				mdsHead.Device.Rows.Add(row);

				row[0] = "TempDelay";
				row[1] = strDeviceDetails[30];
				row[2] = "1";
				mdsHead.Device.Rows.Add(row);

				// This table puts StandardSerialNo before IsBusy. Write Flash works by position,
				// so row 27 (StandardSerialNo) goes to address 507 and row 28 (IsBusy) to 603.
				row[0] = "StandardSerialNo";
				row[1] = strDeviceDetails[31];
				row[2] = "1";
				mdsHead.Device.Rows.Add(row);

				row[0] = "IsBusy";
				row[1] = strDeviceDetails[32];
				row[2] = "1";
				mdsHead.Device.Rows.Add(row);

				row[0] = "ComMode";
				row[1] = strDeviceDetails[33];
				row[2] = "1";
				mdsHead.Device.Rows.Add(row);

				row[0] = "SupportedComModes";
				row[1] = strDeviceDetails[34];
				row[2] = "1";
				mdsHead.Device.Rows.Add(row);

				row[0] = "MeasureType";
				row[1] = strDeviceDetails[35];
				row[2] = "1";
				mdsHead.Device.Rows.Add(row);

				row[0] = "StatisticMode";
				row[1] = strDeviceDetails[36];
				row[2] = "1";
				mdsHead.Device.Rows.Add(row);

				row[0] = "SaveMode";
				row[1] = strDeviceDetails[37];
				row[2] = "1";
				mdsHead.Device.Rows.Add(row);

				row[0] = "EnableBuzzer";
				row[1] = strDeviceDetails[38];
				row[2] = "1";
				mdsHead.Device.Rows.Add(row);

				row[0] = "ActivAngles";
				row[1] = strDeviceDetails[39];
				row[2] = "1";
				mdsHead.Device.Rows.Add(row);

				row[0] = "RFID";
				row[1] = strDeviceDetails[40];
				row[2] = "1";
				mdsHead.Device.Rows.Add(row);

				row[0] = "AutoPowerOffTime";
				row[1] = strDeviceDetails[41];
				row[2] = "1";
				mdsHead.Device.Rows.Add(row);

				// This row makes the table 46 rows long, one more than InitDeviceDetails builds.
				// As row 38 it is written to address 709, and the extra row is what lets Write
				// Flash reach its optional last address 720.
				row[0] = "EnableAutoPowerOff";
				row[1] = strDeviceDetails[42];
				row[2] = "1";
				mdsHead.Device.Rows.Add(row);

				row[0] = "MeasurementIntervalTime";
				row[1] = strDeviceDetails[43];
				row[2] = "1";
				mdsHead.Device.Rows.Add(row);

				row[0] = "NumberOfMeasurements";
				row[1] = strDeviceDetails[44];
				row[2] = "1";
				mdsHead.Device.Rows.Add(row);

				row[0] = "MaxCountsSinceCal";
				row[1] = strDeviceDetails[45];
				row[2] = "1";
				mdsHead.Device.Rows.Add(row);

				row[0] = "DisplayContrast";
				row[1] = strDeviceDetails[46];
				row[2] = "1";
				mdsHead.Device.Rows.Add(row);

				row[0] = "DisplayOrientation";
				row[1] = strDeviceDetails[47];
				row[2] = "1";
				mdsHead.Device.Rows.Add(row);

				// Element 48 of the reply is skipped. AutodiagnoseTolerance takes element 49 and
				// IsCalFactReminder element 50, the last one read.
				row[0] = "AutodiagnoseTolerance";
				row[1] = strDeviceDetails[49];
				row[2] = "1";
				mdsHead.Device.Rows.Add(row);

				row[0] = "IsCalFactReminder";
				row[1] = strDeviceDetails[50];
				row[2] = "1";
				mdsHead.Device.Rows.Add(row);
			}
		}

		/// <summary>
		/// Reads all angle-1 values with one call and, only when element 2 is "1", rebuilds
		/// mdsHead.A1 with 32 rows in the order Write Flash expects. The cursor starts at 4 and is
		/// stepped twice after the first row, skipping element 5; the remaining 31 rows take
		/// elements 6 to 36, so the reply must hold at least 37 strings. On any other status
		/// mdsHead.A1 keeps whatever rows it had.
		/// </summary>
		public void InitHotA1() 
		{
			string[] strA1 = null;
			object[] row = new object[3];
			// Reply cursor. Elements below 4 are not copied as values; element 2 is the status.
			int j = 4;

			// The first argument is 1 here, 2 in InitHotA2 and 4 in InitHotA3.
			strA1 = mobjComm.GetAxAll( 1, true); 

			//check whether values were read successfully!
			if(strA1[2] == "1")
			{
				//clear mdsHead datatable
				mdsHead.A1.Clear();

				//Get DATA and fill DATATABLE mdsHead
				row[0] = "A1Counter";
				row[1] = strA1[j++];
				row[2] = "1";
				mdsHead.A1.Rows.Add(row);
				// The extra step skips element 5: A1Counter took element 4, so A1Faulty reads
				// element 6.
				j++;

				row[0] = "A1Faulty";
				row[1] = strA1[j++];
				row[2] = "1";
				mdsHead.A1.Rows.Add(row);

				row[0] = "A1RangeFactor";
				row[1] = strA1[j++];
				row[2] = "1";
				mdsHead.A1.Rows.Add(row);

				row[0] = "A1CalOffset";
				row[1] = strA1[j++];
				row[2] = "1";
				mdsHead.A1.Rows.Add(row);

				row[0] = "A1CalValue";
				row[1] = strA1[j++];
				row[2] = "1";
				mdsHead.A1.Rows.Add(row);

				row[0] = "A1CalStandValue";
				row[1] = strA1[j++];
				row[2] = "1";
				mdsHead.A1.Rows.Add(row);

				row[0] = "A1CalStandName";
				row[1] = strA1[j++];
				row[2] = "1";
				mdsHead.A1.Rows.Add(row);

				row[0] = "A1Cal2StandValue";
				row[1] = strA1[j++];
				row[2] = "1";
				mdsHead.A1.Rows.Add(row);

				row[0] = "A1Cal2StandName";
				row[1] = strA1[j++];
				row[2] = "1";
				mdsHead.A1.Rows.Add(row);

				row[0] = "A1Cal2Standard";
				row[1] = strA1[j++];
				row[2] = "1";
				mdsHead.A1.Rows.Add(row);

				row[0] = "A1CalTolerance";
				row[1] = strA1[j++];
				row[2] = "1";
				mdsHead.A1.Rows.Add(row);

				row[0] = "A1CalDate";
				row[1] = strA1[j++];
				row[2] = "1";
				mdsHead.A1.Rows.Add(row);

				row[0] = "A1CalInterval";
				row[1] = strA1[j++];
				row[2] = "1";
				mdsHead.A1.Rows.Add(row);

				row[0] = "A1CalCounter";
				row[1] = strA1[j++];
				row[2] = "1";
				mdsHead.A1.Rows.Add(row);

				row[0] = "A1CalTemp";
				row[1] = strA1[j++];
				row[2] = "1";
				mdsHead.A1.Rows.Add(row);

				row[0] = "A1CalTempTolerance";
				row[1] = strA1[j++];
				row[2] = "1";
				mdsHead.A1.Rows.Add(row);

				row[0] = "A1CalFactValue";
				row[1] = strA1[j++];
				row[2] = "1";
				mdsHead.A1.Rows.Add(row);

				row[0] = "A1CalFactDate";
				row[1] = strA1[j++];
				row[2] = "1";
				mdsHead.A1.Rows.Add(row);

				row[0] = "A1CalFactInterval";
				row[1] = strA1[j++];
				row[2] = "1";
				mdsHead.A1.Rows.Add(row);

				row[0] = "A1CalFactCounter";
				row[1] = strA1[j++];
				row[2] = "1";
				mdsHead.A1.Rows.Add(row);

				row[0] = "A1CalFactTemp";
				row[1] = strA1[j++];
				row[2] = "1";
				mdsHead.A1.Rows.Add(row);

				row[0] = "A1CalFactVarA";
				row[1] = strA1[j++];
				row[2] = "1";
				mdsHead.A1.Rows.Add(row);

				row[0] = "A1CalFactVarB";
				row[1] = strA1[j++];
				row[2] = "1";
				mdsHead.A1.Rows.Add(row);

				row[0] = "A1CountAtLastCal";
				row[1] = strA1[j++];
				row[2] = "1";
				mdsHead.A1.Rows.Add(row);

				row[0] = "A1LedSetCurrent";
				row[1] = strA1[j++];
				row[2] = "1";
				mdsHead.A1.Rows.Add(row);

				row[0] = "A1MeasureMode";
				row[1] = strA1[j++];
				row[2] = "1";
				mdsHead.A1.Rows.Add(row);

				row[0] = "A1TempCompensation";
				row[1] = strA1[j++];
				row[2] = "1";
				mdsHead.A1.Rows.Add(row);

				row[0] = "A1MaxdGU";
				row[1] = strA1[j++];
				row[2] = "1";
				mdsHead.A1.Rows.Add(row);

				row[0] = "A1XtendThreshold";
				row[1] = strA1[j++];
				row[2] = "1";
				mdsHead.A1.Rows.Add(row);

				row[0] = "A1Name";
				row[1] = strA1[j++];
				row[2] = "1";
				mdsHead.A1.Rows.Add(row);

				row[0] = "A1CalDeviation";
				row[1] = strA1[j++];
				row[2] = "1";
				mdsHead.A1.Rows.Add(row);

				// Last row: the cursor is 36 when read here and 37 afterwards.
				row[0] = "A1SetGainTaps";
				row[1] = strA1[j++];
				row[2] = "1";
				mdsHead.A1.Rows.Add(row);
			}
		}

		/// <summary>
		/// Same as InitHotA1 for angle 2, with results in mdsHead.A2. The reply layout, the skipped
		/// element 5 and the untouched table on a failed status are identical.
		/// </summary>
		public void InitHotA2() 
		{
			string[] strA2 = null;
			object[] row = new object[3];
			int j = 4;

			strA2 = mobjComm.GetAxAll( 2, true); 

			//check whether values were read successfully!
			if(strA2[2] == "1")
			{
				//clear mdsHead datatable
				mdsHead.A2.Clear();

				//Get DATA and fill DATATABLE mdsHead
				row[0] = "A2Counter";
				row[1] = strA2[j++];
				row[2] = "1";
				mdsHead.A2.Rows.Add(row);
				// Skips element 5, as in InitHotA1.
				j++;

				row[0] = "A2Faulty";
				row[1] = strA2[j++];
				row[2] = "1";
				mdsHead.A2.Rows.Add(row);

				row[0] = "A2RangeFactor";
				row[1] = strA2[j++];
				row[2] = "1";
				mdsHead.A2.Rows.Add(row);

				row[0] = "A2CalOffset";
				row[1] = strA2[j++];
				row[2] = "1";
				mdsHead.A2.Rows.Add(row);

				row[0] = "A2CalValue";
				row[1] = strA2[j++];
				row[2] = "1";
				mdsHead.A2.Rows.Add(row);

				row[0] = "A2CalStandValue";
				row[1] = strA2[j++];
				row[2] = "1";
				mdsHead.A2.Rows.Add(row);

				row[0] = "A2CalStandName";
				row[1] = strA2[j++];
				row[2] = "1";
				mdsHead.A2.Rows.Add(row);

				row[0] = "A2Cal2StandValue";
				row[1] = strA2[j++];
				row[2] = "1";
				mdsHead.A2.Rows.Add(row);

				row[0] = "A2Cal2StandName";
				row[1] = strA2[j++];
				row[2] = "1";
				mdsHead.A2.Rows.Add(row);

				row[0] = "A2Cal2Standard";
				row[1] = strA2[j++];
				row[2] = "1";
				mdsHead.A2.Rows.Add(row);

				row[0] = "A2CalTolerance";
				row[1] = strA2[j++];
				row[2] = "1";
				mdsHead.A2.Rows.Add(row);

				row[0] = "A2CalDate";
				row[1] = strA2[j++];
				row[2] = "1";
				mdsHead.A2.Rows.Add(row);

				row[0] = "A2CalInterval";
				row[1] = strA2[j++];
				row[2] = "1";
				mdsHead.A2.Rows.Add(row);

				row[0] = "A2CalCounter";
				row[1] = strA2[j++];
				row[2] = "1";
				mdsHead.A2.Rows.Add(row);

				row[0] = "A2CalTemp";
				row[1] = strA2[j++];
				row[2] = "1";
				mdsHead.A2.Rows.Add(row);

				row[0] = "A2CalTempTolerance";
				row[1] = strA2[j++];
				row[2] = "1";
				mdsHead.A2.Rows.Add(row);

				row[0] = "A2CalFactValue";
				row[1] = strA2[j++];
				row[2] = "1";
				mdsHead.A2.Rows.Add(row);

				row[0] = "A2CalFactDate";
				row[1] = strA2[j++];
				row[2] = "1";
				mdsHead.A2.Rows.Add(row);

				row[0] = "A2CalFactInterval";
				row[1] = strA2[j++];
				row[2] = "1";
				mdsHead.A2.Rows.Add(row);

				row[0] = "A2CalFactCounter";
				row[1] = strA2[j++];
				row[2] = "1";
				mdsHead.A2.Rows.Add(row);

				row[0] = "A2CalFactTemp";
				row[1] = strA2[j++];
				row[2] = "1";
				mdsHead.A2.Rows.Add(row);

				row[0] = "A2CalFactVarA";
				row[1] = strA2[j++];
				row[2] = "1";
				mdsHead.A2.Rows.Add(row);

				row[0] = "A2CalFactVarB";
				row[1] = strA2[j++];
				row[2] = "1";
				mdsHead.A2.Rows.Add(row);

				row[0] = "A2CountAtLastCal";
				row[1] = strA2[j++];
				row[2] = "1";
				mdsHead.A2.Rows.Add(row);

				row[0] = "A2LedSetCurrent";
				row[1] = strA2[j++];
				row[2] = "1";
				mdsHead.A2.Rows.Add(row);

				row[0] = "A2MeasureMode";
				row[1] = strA2[j++];
				row[2] = "1";
				mdsHead.A2.Rows.Add(row);

				row[0] = "A2TempCompensation";
				row[1] = strA2[j++];
				row[2] = "1";
				mdsHead.A2.Rows.Add(row);

				row[0] = "A2MaxdGU";
				row[1] = strA2[j++];
				row[2] = "1";
				mdsHead.A2.Rows.Add(row);

				row[0] = "A2XtendThreshold";
				row[1] = strA2[j++];
				row[2] = "1";
				mdsHead.A2.Rows.Add(row);

				row[0] = "A2Name";
				row[1] = strA2[j++];
				row[2] = "1";
				mdsHead.A2.Rows.Add(row);

				row[0] = "A2CalDeviation";
				row[1] = strA2[j++];
				row[2] = "1";
				mdsHead.A2.Rows.Add(row);

				row[0] = "A2SetGainTaps";
				row[1] = strA2[j++];
				row[2] = "1";
				mdsHead.A2.Rows.Add(row);
			}
		}

		/// <summary>
		/// Same as InitHotA1 for angle 3, stored in mdsHead.A3. Note that the request argument is
		/// 4, not 3.
		/// </summary>
		public void InitHotA3() 
		{
			string[] strA3 = null;
			object[] row = new object[3];
			int j = 4;

			strA3 = mobjComm.GetAxAll( 4, true); 

			//check whether values were read successfully!
			if(strA3[2] == "1")
			{
				//clear mdsHead datatable
				mdsHead.A3.Clear();

				//Get DATA and fill DATATABLE mdsHead
				row[0] = "A3Counter";
				row[1] = strA3[j++];
				row[2] = "1";
				mdsHead.A3.Rows.Add(row);
				// Skips element 5, as in InitHotA1.
				j++;

				row[0] = "A3Faulty";
				row[1] = strA3[j++];
				row[2] = "1";
				mdsHead.A3.Rows.Add(row);

				row[0] = "A3RangeFactor";
				row[1] = strA3[j++];
				row[2] = "1";
				mdsHead.A3.Rows.Add(row);

				row[0] = "A3CalOffset";
				row[1] = strA3[j++];
				row[2] = "1";
				mdsHead.A3.Rows.Add(row);

				row[0] = "A3CalValue";
				row[1] = strA3[j++];
				row[2] = "1";
				mdsHead.A3.Rows.Add(row);

				row[0] = "A3CalStandValue";
				row[1] = strA3[j++];
				row[2] = "1";
				mdsHead.A3.Rows.Add(row);

				row[0] = "A3CalStandName";
				row[1] = strA3[j++];
				row[2] = "1";
				mdsHead.A3.Rows.Add(row);

				row[0] = "A3Cal2StandValue";
				row[1] = strA3[j++];
				row[2] = "1";
				mdsHead.A3.Rows.Add(row);

				row[0] = "A3Cal2StandName";
				row[1] = strA3[j++];
				row[2] = "1";
				mdsHead.A3.Rows.Add(row);

				row[0] = "A3Cal2Standard";
				row[1] = strA3[j++];
				row[2] = "1";
				mdsHead.A3.Rows.Add(row);

				row[0] = "A3CalTolerance";
				row[1] = strA3[j++];
				row[2] = "1";
				mdsHead.A3.Rows.Add(row);

				row[0] = "A3CalDate";
				row[1] = strA3[j++];
				row[2] = "1";
				mdsHead.A3.Rows.Add(row);

				row[0] = "A3CalInterval";
				row[1] = strA3[j++];
				row[2] = "1";
				mdsHead.A3.Rows.Add(row);

				row[0] = "A3CalCounter";
				row[1] = strA3[j++];
				row[2] = "1";
				mdsHead.A3.Rows.Add(row);

				row[0] = "A3CalTemp";
				row[1] = strA3[j++];
				row[2] = "1";
				mdsHead.A3.Rows.Add(row);

				row[0] = "A3CalTempTolerance";
				row[1] = strA3[j++];
				row[2] = "1";
				mdsHead.A3.Rows.Add(row);

				row[0] = "A3CalFactValue";
				row[1] = strA3[j++];
				row[2] = "1";
				mdsHead.A3.Rows.Add(row);

				row[0] = "A3CalFactDate";
				row[1] = strA3[j++];
				row[2] = "1";
				mdsHead.A3.Rows.Add(row);

				row[0] = "A3CalFactInterval";
				row[1] = strA3[j++];
				row[2] = "1";
				mdsHead.A3.Rows.Add(row);

				row[0] = "A3CalFactCounter";
				row[1] = strA3[j++];
				row[2] = "1";
				mdsHead.A3.Rows.Add(row);

				row[0] = "A3CalFactTemp";
				row[1] = strA3[j++];
				row[2] = "1";
				mdsHead.A3.Rows.Add(row);

				row[0] = "A3CalFactVarA";
				row[1] = strA3[j++];
				row[2] = "1";
				mdsHead.A3.Rows.Add(row);

				row[0] = "A3CalFactVarB";
				row[1] = strA3[j++];
				row[2] = "1";
				mdsHead.A3.Rows.Add(row);

				row[0] = "A3CountAtLastCal";
				row[1] = strA3[j++];
				row[2] = "1";
				mdsHead.A3.Rows.Add(row);

				row[0] = "A3LedSetCurrent";
				row[1] = strA3[j++];
				row[2] = "1";
				mdsHead.A3.Rows.Add(row);

				row[0] = "A3MeasureMode";
				row[1] = strA3[j++];
				row[2] = "1";
				mdsHead.A3.Rows.Add(row);

				row[0] = "A3TempCompensation";
				row[1] = strA3[j++];
				row[2] = "1";
				mdsHead.A3.Rows.Add(row);

				row[0] = "A3MaxdGU";
				row[1] = strA3[j++];
				row[2] = "1";
				mdsHead.A3.Rows.Add(row);

				row[0] = "A3XtendThreshold";
				row[1] = strA3[j++];
				row[2] = "1";
				mdsHead.A3.Rows.Add(row);

				row[0] = "A3Name";
				row[1] = strA3[j++];
				row[2] = "1";
				mdsHead.A3.Rows.Add(row);

				row[0] = "A3CalDeviation";
				row[1] = strA3[j++];
				row[2] = "1";
				mdsHead.A3.Rows.Add(row);

				row[0] = "A3SetGainTaps";
				row[1] = strA3[j++];
				row[2] = "1";
				mdsHead.A3.Rows.Add(row);
			}
		}
		#endregion

		#region send changes to the attached device !
		/// <summary>
		/// Sends the selected table to the head, one SetFlash call per row, with the row's position
		/// fixing the flash address. The table is taken from mdsHeadDefault or mdsHead according to
		/// blnDefaultActive, and is the device or an angle table according to the selection flags.
		/// Only the second column is sent, as text; names are ignored, so inserting or reordering
		/// rows shifts every later value to another address. Report and device XML export are
		/// enabled even when defaults were written.
		/// </summary>
		private void cmdWrite_Click(object sender, System.EventArgs e)
		{
			this.btnReport		.Enabled = true;
			this.btnWriteDeviceXML.Enabled = true;
			DataTable Data = null;

			// Write and Clear Flash are disabled while the writes run and re-enabled at the end.
			// There is no try/finally, so if a SetFlash call throws, both stay disabled.
			this.cmdWrite.Enabled = false;
			this.btnClearFlash.Enabled = false;
			// Row cursor shared by both branches. The handlers set only one of the four flags, so
			// when the angle branch runs, blnDevice is false and the cursor is still 0.
			int index = 0;

			if (this.blnDevice)
			{
				// Default tables come from the XML file plus any grid edits; live tables hold what
				// was last read from the head or loaded from an XML file.
				if(blnDefaultActive)
				{
					Data = this.mdsHeadDefault.Device;
				}
				else
				{
					Data = this.mdsHead.Device;
				}

				// Device rows go to addresses out of sequence: rows 0 to 5 to 400 to 405, rows 6
				// and 7 to 600 and 601, rows 8 and 9 to 501 and 502, then 406 onward. For example,
				// row 6 of the table from InitHotDeviceDetails is IsLocked and lands at 600. A
				// DBNull cell becomes an empty string through ToString and is still written.
				mobjComm.SetFlash(400, Data.Rows[index++].ItemArray[1].ToString());
				mobjComm.SetFlash(401, Data.Rows[index++].ItemArray[1].ToString());
				mobjComm.SetFlash(402, Data.Rows[index++].ItemArray[1].ToString());
				mobjComm.SetFlash(403, Data.Rows[index++].ItemArray[1].ToString());
				mobjComm.SetFlash(404, Data.Rows[index++].ItemArray[1].ToString());
				mobjComm.SetFlash(405, Data.Rows[index++].ItemArray[1].ToString());
				mobjComm.SetFlash(600, Data.Rows[index++].ItemArray[1].ToString());
				mobjComm.SetFlash(601, Data.Rows[index++].ItemArray[1].ToString());
				mobjComm.SetFlash(501, Data.Rows[index++].ItemArray[1].ToString());
				mobjComm.SetFlash(502, Data.Rows[index++].ItemArray[1].ToString());
				mobjComm.SetFlash(406, Data.Rows[index++].ItemArray[1].ToString());
				mobjComm.SetFlash(407, Data.Rows[index++].ItemArray[1].ToString());
				mobjComm.SetFlash(408, Data.Rows[index++].ItemArray[1].ToString());
				mobjComm.SetFlash(409, Data.Rows[index++].ItemArray[1].ToString());
				mobjComm.SetFlash(410, Data.Rows[index++].ItemArray[1].ToString());
				mobjComm.SetFlash(411, Data.Rows[index++].ItemArray[1].ToString());
				mobjComm.SetFlash(412, Data.Rows[index++].ItemArray[1].ToString());
				mobjComm.SetFlash(413, Data.Rows[index++].ItemArray[1].ToString());
				mobjComm.SetFlash(414, Data.Rows[index++].ItemArray[1].ToString());
				mobjComm.SetFlash(415, Data.Rows[index++].ItemArray[1].ToString());
				mobjComm.SetFlash(416, Data.Rows[index++].ItemArray[1].ToString());
				mobjComm.SetFlash(417, Data.Rows[index++].ItemArray[1].ToString());				
				// Rows 22 to 28 alternate between the 500 and 600 ranges: 503, 602, 504 to 507,
				// then 603.
				mobjComm.SetFlash(503, Data.Rows[index++].ItemArray[1].ToString());
				mobjComm.SetFlash(602, Data.Rows[index++].ItemArray[1].ToString());
				mobjComm.SetFlash(504, Data.Rows[index++].ItemArray[1].ToString());
				mobjComm.SetFlash(505, Data.Rows[index++].ItemArray[1].ToString());
				mobjComm.SetFlash(506, Data.Rows[index++].ItemArray[1].ToString());
				mobjComm.SetFlash(507, Data.Rows[index++].ItemArray[1].ToString());
				mobjComm.SetFlash(603, Data.Rows[index++].ItemArray[1].ToString());
				// Row 29 goes to 700 and rows 30 to 43 to 701 to 714; row 44 then goes to 717.
				mobjComm.SetFlash(700, Data.Rows[index++].ItemArray[1].ToString());

				mobjComm.SetFlash(701, Data.Rows[index++].ItemArray[1].ToString());
				mobjComm.SetFlash(702, Data.Rows[index++].ItemArray[1].ToString());
				mobjComm.SetFlash(703, Data.Rows[index++].ItemArray[1].ToString());
				mobjComm.SetFlash(704, Data.Rows[index++].ItemArray[1].ToString());
				mobjComm.SetFlash(705, Data.Rows[index++].ItemArray[1].ToString());
				mobjComm.SetFlash(706, Data.Rows[index++].ItemArray[1].ToString());
				mobjComm.SetFlash(707, Data.Rows[index++].ItemArray[1].ToString());
				mobjComm.SetFlash(708, Data.Rows[index++].ItemArray[1].ToString());
				mobjComm.SetFlash(709, Data.Rows[index++].ItemArray[1].ToString());
				mobjComm.SetFlash(710, Data.Rows[index++].ItemArray[1].ToString());
				mobjComm.SetFlash(711, Data.Rows[index++].ItemArray[1].ToString());
				mobjComm.SetFlash(712, Data.Rows[index++].ItemArray[1].ToString());
				mobjComm.SetFlash(713, Data.Rows[index++].ItemArray[1].ToString());
				mobjComm.SetFlash(714, Data.Rows[index++].ItemArray[1].ToString());
				mobjComm.SetFlash(717, Data.Rows[index++].ItemArray[1].ToString());
				// The 46th write runs only if the table has a 46th row. With the 46-row table from
				// InitHotDeviceDetails, the cursor is 45 after the write to 717, below Count, so
				// IsCalFactReminder goes to 720; a 45-row table stops at 717. A table with fewer
				// than 45 rows makes an earlier Rows[index] throw IndexOutOfRangeException.
				if(index < Data.Rows.Count)
				{
					mobjComm.SetFlash(720, Data.Rows[index++].ItemArray[1].ToString());
				}
			}

			//selected element is from type "Head" and has an ancestor which indicates the A1/2/3 
			if (this.blnA1 == true || this.blnA2 == true || this.blnA3 == true)
			{
				// Address base for the chosen angle: 100, 200 or 300. Each row goes to the base
				// plus a fixed offset, so the same 32-row order holds for all three angles.
				int j = 0;

				if (this.blnA1 == true)
				{
					j = 100;
					if(blnDefaultActive)
					{
						Data = this.mdsHeadDefault.A1;
					}
					else
					{
						Data = this.mdsHead.A1;
					}
				}
				else if (this.blnA2 == true)
				{
					j = 200;
					if(blnDefaultActive)
					{
						Data = this.mdsHeadDefault.A2;
					}
					else
					{
						Data = this.mdsHead.A2;
					}
				}
				else 
				{
					// Reached only when blnA3 is the flag set; the outer condition already
					// excludes the case where all three are false.
					j = 300;
					if(blnDefaultActive)
					{
						Data = this.mdsHeadDefault.A3;
					}
					else
					{
						Data = this.mdsHead.A3;
					}
				}
				
				// Offsets are not in row order: row 0 goes to base+21, row 1 to base+1, row 2 to
				// base+22. For example, with angle 2 selected the counter row is written to 221
				// and the faulty row to 201.
				mobjComm.SetFlash(j + 21, Data.Rows[	index++].ItemArray[1].ToString());
				mobjComm.SetFlash(j + 1, Data.Rows[		index++].ItemArray[1].ToString());
				mobjComm.SetFlash(j + 22, Data.Rows[	index++].ItemArray[1].ToString());
				mobjComm.SetFlash(j + 23, Data.Rows[	index++].ItemArray[1].ToString());
				mobjComm.SetFlash(j + 24, Data.Rows[	index++].ItemArray[1].ToString());
				mobjComm.SetFlash(j + 25, Data.Rows[	index++].ItemArray[1].ToString());
				mobjComm.SetFlash(j + 2, Data.Rows[		index++].ItemArray[1].ToString());
				mobjComm.SetFlash(j + 26, Data.Rows[	index++].ItemArray[1].ToString());
				mobjComm.SetFlash(j + 3, Data.Rows[		index++].ItemArray[1].ToString());
				// Row 9 goes to base+31, while offset 30 is reached only at row 22. Offsets 32 to
				// 40 then follow in order for rows 23 to 31.
				mobjComm.SetFlash(j + 31, Data.Rows[	index++].ItemArray[1].ToString());
				mobjComm.SetFlash(j + 4, Data.Rows[		index++].ItemArray[1].ToString());
				mobjComm.SetFlash(j + 5, Data.Rows[		index++].ItemArray[1].ToString());
				mobjComm.SetFlash(j + 6, Data.Rows[		index++].ItemArray[1].ToString());
				mobjComm.SetFlash(j + 27, Data.Rows[	index++].ItemArray[1].ToString());
				mobjComm.SetFlash(j + 7, Data.Rows[		index++].ItemArray[1].ToString());
				mobjComm.SetFlash(j + 8, Data.Rows[		index++].ItemArray[1].ToString());
				mobjComm.SetFlash(j + 9, Data.Rows[		index++].ItemArray[1].ToString());
				mobjComm.SetFlash(j + 10, Data.Rows[	index++].ItemArray[1].ToString());
				mobjComm.SetFlash(j + 11, Data.Rows[	index++].ItemArray[1].ToString());
				mobjComm.SetFlash(j + 28, Data.Rows[	index++].ItemArray[1].ToString());
				mobjComm.SetFlash(j + 12, Data.Rows[	index++].ItemArray[1].ToString());
				mobjComm.SetFlash(j + 29, Data.Rows[	index++].ItemArray[1].ToString());
				mobjComm.SetFlash(j + 30, Data.Rows[	index++].ItemArray[1].ToString());
				mobjComm.SetFlash(j + 32, Data.Rows[	index++].ItemArray[1].ToString());
				mobjComm.SetFlash(j + 33, Data.Rows[	index++].ItemArray[1].ToString());
				mobjComm.SetFlash(j + 34, Data.Rows[	index++].ItemArray[1].ToString());
				mobjComm.SetFlash(j + 35, Data.Rows[	index++].ItemArray[1].ToString());	
				mobjComm.SetFlash(j + 36, Data.Rows[	index++].ItemArray[1].ToString());
				mobjComm.SetFlash(j + 37, Data.Rows[	index++].ItemArray[1].ToString());
				mobjComm.SetFlash(j + 38, Data.Rows[	index++].ItemArray[1].ToString());
				mobjComm.SetFlash(j + 39, Data.Rows[	index++].ItemArray[1].ToString());
				// Last of the 32 angle writes. A table with fewer than 32 rows throws before
				// reaching it, and rows beyond 32 are not sent.
				mobjComm.SetFlash(j + 40, Data.Rows[	index++].ItemArray[1].ToString());
			}

			this.cmdWrite.Enabled = true;
			this.btnClearFlash.Enabled = true;
		}

		/// <summary>
		/// Asks in German whether all calibration data in the head should really be deleted. Only a
		/// Yes leads to the Fill_FRAM call; No changes nothing. The button is disabled while the
		/// prompt is open and re-enabled afterwards.
		/// </summary>
		private void btnClearFlash_Click(object sender, System.EventArgs e)
		{
			this.btnClearFlash.Enabled = false;
			if(DialogResult.Yes == MessageBox.Show("Wirklich alle Kalibrierdaten im Messkopf löschen?", "ACHTUNG!", MessageBoxButtons.YesNo, MessageBoxIcon.Question))
			{
				// 2048 equals 0x0800, the first argument of the first fill in the language-data
				// clear.
				mobjComm.Fill_FRAM(0x0000, 2048, "\0");
			}
			this.btnClearFlash.Enabled = true;
		}

		/// <summary>
		/// After a Yes to a German prompt about deleting all language data in the head, makes seven
		/// Fill_FRAM calls with a wait cursor. There is no try/finally, so an exception from any
		/// call leaves the wait cursor set and the button disabled.
		/// </summary>
		private void btnClearLangData_Click(object sender, System.EventArgs e)
		{
			this.btnClearLangData.Enabled = false;
			if(DialogResult.Yes == MessageBox.Show("Wirklich alle Sprachdaten im Messkopf löschen?", "ACHTUNG!", MessageBoxButtons.YesNo, MessageBoxIcon.Question))
			{
				this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
				// The first arguments run from 0x0800 to 0x9800 in steps of 0x1800, the same value
				// passed as the second argument. For example, 0x0800 + 0x1800 = 0x2000, the next
				// call's first argument, and the last call ends the series at 0x9800 + 0x1800 =
				// 0xB000.
				mobjComm.Fill_FRAM(0x0800, 0x1800, "\0");
				mobjComm.Fill_FRAM(0x2000, 0x1800, "\0");
				mobjComm.Fill_FRAM(0x3800, 0x1800, "\0");
				mobjComm.Fill_FRAM(0x5000, 0x1800, "\0");
				mobjComm.Fill_FRAM(0x6800, 0x1800, "\0");
				mobjComm.Fill_FRAM(0x8000, 0x1800, "\0"); 
				mobjComm.Fill_FRAM(0x9800, 0x1800, "\0"); 

				this.Cursor = System.Windows.Forms.Cursors.Default;
			}
			this.btnClearLangData.Enabled = true;
		}
		#endregion

		#region Buttons :click on buttons for defaults and hotvalues
		/// <summary>
		/// Shows the default device table for editing: selects the device flag, marks defaults as
		/// active and enables Write and Overwrite Defaults. Report and device XML export act on
		/// mdsHead, not on what is shown here, so they are turned off.
		/// </summary>
		private void cmdDeviceDetails_Click(object sender, System.EventArgs e)
		{
			this.btnReport		.Enabled = false;
			this.btnWriteDeviceXML.Enabled = false;
			this.cmdWrite.Enabled = true;
			this.btn_WriteXML.Enabled = true;
			this.blnDevice = true;
			// Chained assignment: all three angle flags become false, so exactly one selection
			// flag is set.
			this.blnA1 =
			this.blnA2 =
			this.blnA3 = false;
			this.blnDefaultActive = true;
			// The default table is bound directly, so grid edits change mdsHeadDefault in memory;
			// they reach the file only through Overwrite Defaults.
			this.dataGrid1.DataSource = this.mdsHeadDefault.Device; 
		}

		/// <summary>
		/// Same as the device handler, but selects angle 1 and binds mdsHeadDefault.A1.
		/// </summary>
		private void cmdAngle1_Click(object sender, System.EventArgs e)
		{
			this.btnReport		.Enabled = false;
			this.btnWriteDeviceXML.Enabled = false;
			this.cmdWrite.Enabled = true;
			this.btn_WriteXML.Enabled = true;
			this.blnDevice =
			this.blnA2 =
			this.blnA3 = false;
			this.blnA1 = true;
			this.blnDefaultActive = true;
			this.dataGrid1.DataSource = this.mdsHeadDefault.A1;
		}

		/// <summary>
		/// Same as the device handler, but selects angle 2 and binds mdsHeadDefault.A2.
		/// </summary>
		private void cmdAngle2_Click(object sender, System.EventArgs e)
		{
			this.btnReport		.Enabled = false;
			this.btnWriteDeviceXML.Enabled = false;
			this.cmdWrite.Enabled = true;
			this.btn_WriteXML.Enabled = true;
			this.blnDevice = 
			this.blnA1 =
			this.blnA3 = false;
			this.blnA2 = true;
			this.blnDefaultActive = true;
			this.dataGrid1.DataSource = this.mdsHeadDefault.A2;
		}

		/// <summary>
		/// Same as the device handler, but selects angle 3 and binds mdsHeadDefault.A3.
		/// </summary>
		private void cmdAngle3_Click(object sender, System.EventArgs e)
		{
			this.btnReport		.Enabled = false;
			this.btnWriteDeviceXML.Enabled = false;
			this.cmdWrite.Enabled = true;
			this.btn_WriteXML.Enabled = true;
			this.blnDevice = 
			this.blnA1 =
			this.blnA2 = false;
			this.blnA3 = true;
			this.blnDefaultActive = true;
			this.dataGrid1.DataSource = this.mdsHeadDefault.A3;
		}

		/// <summary>
		/// Reads the device block into mdsHead.Device and shows it with the live flag set, so Write
		/// Flash sends these values back. Overwrite Defaults is disabled because it saves
		/// mdsHeadDefault, not what is shown. The Read group is disabled while the synchronous read
		/// runs and re-enabled after it; an exception from the read leaves it disabled.
		/// </summary>
		private void cmdHotDeviceDetails_Click(object sender, System.EventArgs e)
		{
			this.btnReport		.Enabled = true;
			this.btnWriteDeviceXML.Enabled = true;
			this.cmdWrite.Enabled = true;
			this.btn_WriteXML.Enabled = false;
			this.groupBox2.Enabled = false;
			this.blnDevice = true; 
			this.blnA1 =
			this.blnA2 =
			this.blnA3 = false;
			this.blnDefaultActive = false;
			// If the head reply does not carry status "1", the table stays empty and writing is
			// disabled until a read succeeds.
			this.mdsHead.Device.Clear();
			this.InitHotDeviceDetails();
			if(this.mdsHead.Device.Rows.Count == 0)
			{
				this.cmdWrite.Enabled = false;
				this.btnReport.Enabled = false;
				this.btnWriteDeviceXML.Enabled = false;
				MessageBox.Show("Device details could not be read from the head.");
			}
			// Bound even after a failed read, so the grid shows the empty table rather than the
			// previous one.
			this.dataGrid1.DataSource = this.mdsHead.Device; 
			this.groupBox2.Enabled = true;
		}

		/// <summary>
		/// Like the live device read, but for angle 1, and mdsHead.A1 is neither cleared first nor
		/// checked for rows afterwards. After a failed status the grid shows whatever A1 held
		/// before, and Write stays enabled for those rows.
		/// </summary>
		private void cmdHotAngle1_Click(object sender, System.EventArgs e)
		{
			this.btnReport		.Enabled = true;
			this.btnWriteDeviceXML.Enabled = true;
			this.cmdWrite.Enabled = true;
			this.btn_WriteXML.Enabled = false;
			this.groupBox2.Enabled = false;
			this.blnDevice =
			this.blnA2 =
			this.blnA3 = false;
			this.blnA1 = true;
			this.blnDefaultActive = false;
			this.InitHotA1();
			this.dataGrid1.DataSource = this.mdsHead.A1;
			this.groupBox2.Enabled = true;
		}

		/// <summary>
		/// Angle-2 version of cmdHotAngle1_Click, reading into and binding mdsHead.A2.
		/// </summary>
		private void cmdHotAngle2_Click(object sender, System.EventArgs e)
		{
			this.btnReport		.Enabled = true;
			this.btnWriteDeviceXML.Enabled = true;
			this.cmdWrite.Enabled = true;
			this.btn_WriteXML.Enabled = false;
			this.groupBox2.Enabled = false;
			this.blnDevice = 
			this.blnA1 =
			this.blnA3 = false;
			this.blnA2 = true;
			this.blnDefaultActive = false;
			this.InitHotA2();
			this.dataGrid1.DataSource = this.mdsHead.A2;
			this.groupBox2.Enabled = true;
		}

		/// <summary>
		/// Angle-3 version of cmdHotAngle1_Click, reading into and binding mdsHead.A3.
		/// </summary>
		private void cmdHotAngle3_Click(object sender, System.EventArgs e)
		{
			this.btnReport		.Enabled = true;
			this.btnWriteDeviceXML.Enabled = true;
			this.cmdWrite.Enabled = true;
			this.btn_WriteXML.Enabled = false;
			this.groupBox2.Enabled = false;
			this.blnDevice = 
			this.blnA1 =
			this.blnA2 = false;
			this.blnA3 = true;
			this.blnDefaultActive = false;
			this.InitHotA3();
			this.dataGrid1.DataSource = this.mdsHead.A3;
			this.groupBox2.Enabled = true;
		}
		#endregion

		/// <summary>
		/// Closes without writing; grid edits that were not sent or saved remain only in the
		/// in-memory tables.
		/// </summary>
		private void btnClose_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		/// <summary>
		/// Saves mdsHeadDefault, including grid edits, as XML to a path built by concatenating
		/// AppPath, TablePath and the defaults file name. The button is enabled only while a
		/// default table is shown.
		/// </summary>
		private void btn_WriteXML_Click(object sender, System.EventArgs e)
		{
			this.mdsHeadDefault.WriteXml(ZEUtility.GlobalAppSettings.Path.AppPath + ZEUtility.GlobalAppSettings.Path.TablePath + "HeadFlashDefaults_1110.xml");
		}

		/// <summary>
		/// Opens the report dialog modally on mdsHead and disposes it when it closes. The report
		/// sees Load's SW rows plus whichever live or XML-loaded values are current.
		/// </summary>
		private void btnReport_Click(object sender, System.EventArgs e)
		{
			lorsaTecDeviceReport ZEDeviceReport = new lorsaTecDeviceReport();
			ZEDeviceReport.Head = this.mdsHead;
			ZEDeviceReport.ShowDialog();
			ZEDeviceReport.Dispose();
		}

		/// <summary>
		/// Asks for a new serial number and sends it only if the input is not blank after trimming
		/// and its first character is a space; the untrimmed string, leading space included, is
		/// passed on. For example, " 1234" is sent, while "1234" and a cancelled box both end with
		/// the not-changed message. On success the form closes.
		/// </summary>
		private void button1_Click(object sender, System.EventArgs e)
		{
			/////////////////////////////////
			// to change Serialnumber
			// 
			//
			/////////////////////////////////////

			string strInput = "";
			bool blnSuccessfull = false;
			
			// InputBox from Microsoft.VisualBasic returns an empty string when cancelled; the last
			// two arguments are the box's screen position.
			strInput = Microsoft.VisualBasic.Interaction.InputBox("Enter the new Serial Number, including a space character at the beginning", "Serial Number", "", 10, 10);

			if(strInput.Trim().Length > 0)
			{
				// Trim().Length > 0 guarantees at least one character, so Substring(0, 1) cannot
				// throw here.
				if((strInput.Substring(0, 1) == " "))
				{
					// normally firstserialnumber is only sent to the HMI. In order to save the firstserialno 
					// permanently call function "SetFlashLanguage"
					mobjComm.SetFirstSerialNo(strInput);
					System.Windows.Forms.MessageBox.Show("Serial Number has been changed. Please refresh the heads in the treeview in order to proceed your work");
					blnSuccessfull = true;
					this.Close();
				}
			}

			if(!blnSuccessfull)
			{
				System.Windows.Forms.MessageBox.Show("Serial Number has not been changed!");
			}
		}

		/// <summary>
		/// Saves the whole mdsHead dataset, including the MeasuringHead and SW rows from Load, to a
		/// file the user picks. OverwritePrompt is false, so an existing file is replaced without
		/// asking, and AddExtension appends .xml when the name has no extension.
		/// </summary>
		private void btnWriteDeviceXML_Click(object sender, System.EventArgs e)
		{
			string strFileName = "";

			saveFileDialog1.Filter = "XML (*.xml)|*.xml";
			saveFileDialog1.OverwritePrompt = false;
			saveFileDialog1.AddExtension = true;
			if(saveFileDialog1.ShowDialog() == DialogResult.OK)
			{
				strFileName = saveFileDialog1.FileName;
				mdsHead.WriteXml(strFileName);
			}
		}

		/// <summary>
		/// Loads mdsHead from a user-picked XML file after emptying its Device and A1 to A3 tables;
		/// MeasuringHead and SW are not cleared before ReadXml. Flags and grid binding do not
		/// change, so a later Write still uses the table chosen by the last Read button. If that
		/// was a live table, the grid already bound to it shows the loaded rows.
		/// </summary>
		private void btnReadDeviceValuesFromXML_Click(object sender, System.EventArgs e)
		{
			string strFileName = "";

			openFileDialog1.Filter = "XML (*.xml)|*.xml";
			if(openFileDialog1.ShowDialog() == DialogResult.OK)
			{
				strFileName = openFileDialog1.FileName;
				mdsHead.Device.Clear();
				mdsHead.A1.Clear();
				mdsHead.A2.Clear();
				mdsHead.A3.Clear();
				mdsHead.ReadXml(strFileName);
			}
		}

		/// <summary>
		/// Opens the language manager modally and disposes it when it closes.
		/// </summary>
		private void btnLanguageManager_Click(object sender, System.EventArgs e)
		{
			lorsaTecLanguageManager ZELanguageManager = new lorsaTecLanguageManager();
			ZELanguageManager.ShowDialog();
			ZELanguageManager.Dispose();
		}

		/// <summary>
		/// Exposes the dataset the form reads into. Setting it replaces the mdsHead reference, so a
		/// caller that wants Load's rows and later live reads in its own dataset must set it before
		/// the form loads.
		/// </summary>
		public Head Head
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
	}
}
