/*
 * Provides a form for testing and calibrating the device that the shared lorsaTecCommunication
 * object currently talks to. Each device call returns a string array. The form treats element 2 as
 * the success flag ("1" or "0") and reads values from fixed later positions. Users can read or
 * write single flash variables by code, or pick a named command that cmdGo_Click dispatches after
 * asking for its parameters through InputBox dialogs. The A1–A3 buttons take readings and run user
 * and factory calibration sequences. Those sequences set var code 504 to 1 before their writes and
 * back to 0 at the end, using codes in the 100, 200 and 300 ranges for the three channels.
 */
#undef ZEDEBUG



#define ADDFORMSFONT


	using System;
	using System.Drawing;
	using System.Windows.Forms;
	using Microsoft.VisualBasic;
	using DordaVik;
	using RenlaTia;
	using RaldaZa;


namespace RaldaZa
{
	/// <summary>
	/// Window form whose constructor builds the controls and fetches the shared communication
	/// object; the Load event then fills the command and device lists through init.
	/// </summary>
	public class lorsaTecFactDirectLink : System.Windows.Forms.Form
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.TextBox txtSetFlashVarCode;
		private System.Windows.Forms.TextBox txtSetFlashValue;
		private System.Windows.Forms.Button cmdSetFlash;
		private System.Windows.Forms.TextBox txtGetFlashVarCode;
		private System.Windows.Forms.Button cmdGetFlash;
		private System.Windows.Forms.TextBox txtGetFlashValue;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label lblSet;
		private System.Windows.Forms.Label lblGet;
		private System.Windows.Forms.ListBox lstDevices;
		private System.Windows.Forms.Button cmdGo;
		private System.Windows.Forms.ListBox lstCommands;
		private System.Windows.Forms.ListBox lstResult;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.GroupBox groupBox2;

		/// <summary>
		/// Communication object shared with the rest of the program, taken from
		/// ZEUtility.GlobalCommunication; every device request and flash read or write in this form
		/// goes through it.
		/// </summary>
		private lorsaTecCommunication mobjComm;
		private System.Windows.Forms.Label lblSetCount;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label lblGetCount;
		private System.Windows.Forms.Button cmdMeasureValue;
		private System.Windows.Forms.Label lblTimeSpan;
		private System.Windows.Forms.Button cmdMeasureValue2;
		private System.Windows.Forms.Button cmdMeasureValue3;
		private System.Windows.Forms.Label lblDeviceChange;

		private cZEDevices mobjDevices;
		private System.Windows.Forms.ComboBox comboBox1;
		private System.Windows.Forms.ComboBox comboBox2;
		private System.Windows.Forms.ComboBox comboBox3;

		int i = 1;
		private System.Windows.Forms.Button cmdFactCalA3;
		private System.Windows.Forms.Button cmdFactCalA2;
		private System.Windows.Forms.Button cmdFactCalA1;
		private bool mblnAllowMeasure = true;

		public lorsaTecFactDirectLink()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// Assigned after InitializeComponent and before Load fires, so init and every handler
			// can use it; a null value here would make init throw when it reads CurrentDevice.
			mobjComm = ZEUtility.GlobalCommunication;

		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only the designer container is released here; mobjComm, taken from the shared
			// global, is not touched.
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
			this.txtSetFlashVarCode = new System.Windows.Forms.TextBox();
			this.txtSetFlashValue = new System.Windows.Forms.TextBox();
			this.cmdSetFlash = new System.Windows.Forms.Button();
			this.txtGetFlashVarCode = new System.Windows.Forms.TextBox();
			this.cmdGetFlash = new System.Windows.Forms.Button();
			this.txtGetFlashValue = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.lblSet = new System.Windows.Forms.Label();
			this.lblGet = new System.Windows.Forms.Label();
			this.lstDevices = new System.Windows.Forms.ListBox();
			this.cmdGo = new System.Windows.Forms.Button();
			this.lstCommands = new System.Windows.Forms.ListBox();
			this.lstResult = new System.Windows.Forms.ListBox();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.lblGetCount = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.lblSetCount = new System.Windows.Forms.Label();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.cmdMeasureValue = new System.Windows.Forms.Button();
			this.lblTimeSpan = new System.Windows.Forms.Label();
			this.cmdMeasureValue2 = new System.Windows.Forms.Button();
			this.cmdMeasureValue3 = new System.Windows.Forms.Button();
			this.lblDeviceChange = new System.Windows.Forms.Label();
			this.cmdFactCalA3 = new System.Windows.Forms.Button();
			this.cmdFactCalA2 = new System.Windows.Forms.Button();
			this.cmdFactCalA1 = new System.Windows.Forms.Button();
			this.comboBox1 = new System.Windows.Forms.ComboBox();
			this.comboBox2 = new System.Windows.Forms.ComboBox();
			this.comboBox3 = new System.Windows.Forms.ComboBox();
			this.groupBox1.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.SuspendLayout();
			// 
			// txtSetFlashVarCode
			// 
			this.txtSetFlashVarCode.Location = new System.Drawing.Point(24, 208);
			this.txtSetFlashVarCode.Name = "txtSetFlashVarCode";
			this.txtSetFlashVarCode.Size = new System.Drawing.Size(48, 20);
			this.txtSetFlashVarCode.TabIndex = 1;
			this.txtSetFlashVarCode.Text = "400";
			this.txtSetFlashVarCode.TextChanged += new System.EventHandler(this.txtSetFlashVarCode_TextChanged);
			// 
			// txtSetFlashValue
			// 
			this.txtSetFlashValue.Location = new System.Drawing.Point(88, 208);
			this.txtSetFlashValue.Name = "txtSetFlashValue";
			this.txtSetFlashValue.Size = new System.Drawing.Size(232, 20);
			this.txtSetFlashValue.TabIndex = 2;
			this.txtSetFlashValue.Text = "";
			this.txtSetFlashValue.TextChanged += new System.EventHandler(this.txtSetFlashValue_TextChanged);
			// 
			// cmdSetFlash
			// 
			this.cmdSetFlash.Location = new System.Drawing.Point(336, 208);
			this.cmdSetFlash.Name = "cmdSetFlash";
			this.cmdSetFlash.Size = new System.Drawing.Size(72, 24);
			this.cmdSetFlash.TabIndex = 3;
			this.cmdSetFlash.Text = "SetFlash";
			this.cmdSetFlash.Click += new System.EventHandler(this.cmdSetFlash_Click);
			// 
			// txtGetFlashVarCode
			// 
			this.txtGetFlashVarCode.Location = new System.Drawing.Point(24, 256);
			this.txtGetFlashVarCode.Name = "txtGetFlashVarCode";
			this.txtGetFlashVarCode.Size = new System.Drawing.Size(48, 20);
			this.txtGetFlashVarCode.TabIndex = 4;
			this.txtGetFlashVarCode.Text = "400";
			// 
			// cmdGetFlash
			// 
			this.cmdGetFlash.Location = new System.Drawing.Point(88, 256);
			this.cmdGetFlash.Name = "cmdGetFlash";
			this.cmdGetFlash.Size = new System.Drawing.Size(72, 24);
			this.cmdGetFlash.TabIndex = 5;
			this.cmdGetFlash.Text = "GetFlash";
			this.cmdGetFlash.Click += new System.EventHandler(this.cmdGetFlash_Click);
			// 
			// txtGetFlashValue
			// 
			this.txtGetFlashValue.Enabled = false;
			this.txtGetFlashValue.Location = new System.Drawing.Point(168, 256);
			this.txtGetFlashValue.Name = "txtGetFlashValue";
			this.txtGetFlashValue.Size = new System.Drawing.Size(368, 20);
			this.txtGetFlashValue.TabIndex = 6;
			this.txtGetFlashValue.Text = "";
			this.txtGetFlashValue.TextChanged += new System.EventHandler(this.txtGetFlashValue_TextChanged);
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(24, 184);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(56, 16);
			this.label1.TabIndex = 7;
			this.label1.Text = "VarCode";
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(96, 184);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(48, 16);
			this.label2.TabIndex = 8;
			this.label2.Text = "Value";
			// 
			// lblSet
			// 
			this.lblSet.Location = new System.Drawing.Point(424, 208);
			this.lblSet.Name = "lblSet";
			this.lblSet.Size = new System.Drawing.Size(112, 16);
			this.lblSet.TabIndex = 9;
			// 
			// lblGet
			// 
			this.lblGet.Location = new System.Drawing.Point(464, 72);
			this.lblGet.Name = "lblGet";
			this.lblGet.Size = new System.Drawing.Size(104, 16);
			this.lblGet.TabIndex = 10;
			// 
			// lstDevices
			// 
			this.lstDevices.HorizontalScrollbar = true;
			this.lstDevices.Location = new System.Drawing.Point(8, 8);
			this.lstDevices.Name = "lstDevices";
			this.lstDevices.Size = new System.Drawing.Size(400, 147);
			this.lstDevices.TabIndex = 11;
			// 
			// cmdGo
			// 
			this.cmdGo.Location = new System.Drawing.Point(168, 32);
			this.cmdGo.Name = "cmdGo";
			this.cmdGo.Size = new System.Drawing.Size(56, 24);
			this.cmdGo.TabIndex = 14;
			this.cmdGo.Text = "&GO >>";
			this.cmdGo.Click += new System.EventHandler(this.cmdGo_Click);
			// 
			// lstCommands
			// 
			this.lstCommands.HorizontalScrollbar = true;
			this.lstCommands.Location = new System.Drawing.Point(16, 320);
			this.lstCommands.Name = "lstCommands";
			this.lstCommands.Size = new System.Drawing.Size(152, 212);
			this.lstCommands.TabIndex = 15;
			this.lstCommands.DoubleClick += new System.EventHandler(this.lstCommands_DoubleClick);
			// 
			// lstResult
			// 
			this.lstResult.HorizontalScrollbar = true;
			this.lstResult.Location = new System.Drawing.Point(248, 320);
			this.lstResult.Name = "lstResult";
			this.lstResult.ScrollAlwaysVisible = true;
			this.lstResult.Size = new System.Drawing.Size(288, 212);
			this.lstResult.TabIndex = 16;
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.lblGetCount);
			this.groupBox1.Controls.Add(this.label4);
			this.groupBox1.Controls.Add(this.label3);
			this.groupBox1.Controls.Add(this.lblSetCount);
			this.groupBox1.Controls.Add(this.lblGet);
			this.groupBox1.Location = new System.Drawing.Point(8, 168);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(552, 120);
			this.groupBox1.TabIndex = 17;
			this.groupBox1.TabStop = false;
			// 
			// lblGetCount
			// 
			this.lblGetCount.Location = new System.Drawing.Point(256, 72);
			this.lblGetCount.Name = "lblGetCount";
			this.lblGetCount.Size = new System.Drawing.Size(32, 16);
			this.lblGetCount.TabIndex = 3;
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(160, 72);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(96, 16);
			this.label4.TabIndex = 2;
			this.label4.Text = "Number of Chars:";
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(176, 16);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(96, 16);
			this.label3.TabIndex = 1;
			this.label3.Text = "Number of Chars:";
			// 
			// lblSetCount
			// 
			this.lblSetCount.Location = new System.Drawing.Point(272, 16);
			this.lblSetCount.Name = "lblSetCount";
			this.lblSetCount.Size = new System.Drawing.Size(32, 16);
			this.lblSetCount.TabIndex = 0;
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.cmdGo);
			this.groupBox2.Location = new System.Drawing.Point(8, 296);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(552, 248);
			this.groupBox2.TabIndex = 18;
			this.groupBox2.TabStop = false;
			// 
			// cmdMeasureValue
			// 
			this.cmdMeasureValue.Location = new System.Drawing.Point(16, 592);
			this.cmdMeasureValue.Name = "cmdMeasureValue";
			this.cmdMeasureValue.Size = new System.Drawing.Size(88, 24);
			this.cmdMeasureValue.TabIndex = 24;
			this.cmdMeasureValue.Text = "Measure A1";
			this.cmdMeasureValue.Click += new System.EventHandler(this.cmdMeasureValue_Click);
			// 
			// lblTimeSpan
			// 
			this.lblTimeSpan.Location = new System.Drawing.Point(440, 560);
			this.lblTimeSpan.Name = "lblTimeSpan";
			this.lblTimeSpan.Size = new System.Drawing.Size(160, 16);
			this.lblTimeSpan.TabIndex = 26;
			this.lblTimeSpan.Text = "TimeSpan";
			this.lblTimeSpan.Click += new System.EventHandler(this.lblTimeSpan_Click);
			// 
			// cmdMeasureValue2
			// 
			this.cmdMeasureValue2.Location = new System.Drawing.Point(16, 624);
			this.cmdMeasureValue2.Name = "cmdMeasureValue2";
			this.cmdMeasureValue2.Size = new System.Drawing.Size(88, 24);
			this.cmdMeasureValue2.TabIndex = 27;
			this.cmdMeasureValue2.Text = "Measure A2";
			this.cmdMeasureValue2.Click += new System.EventHandler(this.cmdMeasureValue2_Click);
			// 
			// cmdMeasureValue3
			// 
			this.cmdMeasureValue3.Location = new System.Drawing.Point(16, 656);
			this.cmdMeasureValue3.Name = "cmdMeasureValue3";
			this.cmdMeasureValue3.Size = new System.Drawing.Size(88, 24);
			this.cmdMeasureValue3.TabIndex = 28;
			this.cmdMeasureValue3.Text = "Measure A3";
			this.cmdMeasureValue3.Click += new System.EventHandler(this.cmdMeasureValue3_Click);
			// 
			// lblDeviceChange
			// 
			this.lblDeviceChange.Location = new System.Drawing.Point(16, 560);
			this.lblDeviceChange.Name = "lblDeviceChange";
			this.lblDeviceChange.Size = new System.Drawing.Size(264, 16);
			this.lblDeviceChange.TabIndex = 32;
			// 
			// cmdFactCalA3
			// 
			this.cmdFactCalA3.Location = new System.Drawing.Point(120, 656);
			this.cmdFactCalA3.Name = "cmdFactCalA3";
			this.cmdFactCalA3.Size = new System.Drawing.Size(88, 24);
			this.cmdFactCalA3.TabIndex = 40;
			this.cmdFactCalA3.Text = "Factory Cal A3";
			this.cmdFactCalA3.Click += new System.EventHandler(this.cmdFactCalA3_Click);
			// 
			// cmdFactCalA2
			// 
			this.cmdFactCalA2.Location = new System.Drawing.Point(120, 624);
			this.cmdFactCalA2.Name = "cmdFactCalA2";
			this.cmdFactCalA2.Size = new System.Drawing.Size(88, 24);
			this.cmdFactCalA2.TabIndex = 39;
			this.cmdFactCalA2.Text = "Factory Cal A2";
			this.cmdFactCalA2.Click += new System.EventHandler(this.cmdFactCalA2_Click);
			// 
			// cmdFactCalA1
			// 
			this.cmdFactCalA1.Location = new System.Drawing.Point(120, 592);
			this.cmdFactCalA1.Name = "cmdFactCalA1";
			this.cmdFactCalA1.Size = new System.Drawing.Size(88, 24);
			this.cmdFactCalA1.TabIndex = 38;
			this.cmdFactCalA1.Text = "Factory Cal A1";
			this.cmdFactCalA1.Click += new System.EventHandler(this.cmdFactCalA1_Click);
			// 
			// comboBox1
			// 
			this.comboBox1.Items.AddRange(new object[] {
																									 "0 - auto range",
																									 "1 - normal range",
																									 "2 - extended range"});
			this.comboBox1.Location = new System.Drawing.Point(224, 592);
			this.comboBox1.Name = "comboBox1";
			this.comboBox1.Size = new System.Drawing.Size(152, 21);
			this.comboBox1.TabIndex = 35;
			this.comboBox1.Text = " --- choose Measure Mode ---";
			this.comboBox1.SelectedIndexChanged += new System.EventHandler(this.comboBox1_SelectedIndexChanged);
			// 
			// comboBox2
			// 
			this.comboBox2.Items.AddRange(new object[] {
																									 "0 - auto range",
																									 "1 - normal range",
																									 "2 - extended range"});
			this.comboBox2.Location = new System.Drawing.Point(224, 624);
			this.comboBox2.Name = "comboBox2";
			this.comboBox2.Size = new System.Drawing.Size(152, 21);
			this.comboBox2.TabIndex = 36;
			this.comboBox2.Text = " --- choose Measure Mode ---";
			this.comboBox2.SelectedIndexChanged += new System.EventHandler(this.comboBox2_SelectedIndexChanged);
			// 
			// comboBox3
			// 
			this.comboBox3.Items.AddRange(new object[] {
																									 "0 - auto range",
																									 "1 - normal range",
																									 "2 - extended range"});
			this.comboBox3.Location = new System.Drawing.Point(224, 656);
			this.comboBox3.Name = "comboBox3";
			this.comboBox3.Size = new System.Drawing.Size(152, 21);
			this.comboBox3.TabIndex = 37;
			this.comboBox3.Text = " --- choose Measure Mode ---";
			this.comboBox3.SelectedIndexChanged += new System.EventHandler(this.comboBox3_SelectedIndexChanged);
			// 
			// lorsaTecFactDirectLink
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(616, 741);
			this.Controls.Add(this.cmdFactCalA3);
			this.Controls.Add(this.cmdFactCalA2);
			this.Controls.Add(this.cmdFactCalA1);
			this.Controls.Add(this.comboBox3);
			this.Controls.Add(this.comboBox2);
			this.Controls.Add(this.comboBox1);
			this.Controls.Add(this.lblDeviceChange);
			this.Controls.Add(this.cmdMeasureValue3);
			this.Controls.Add(this.cmdMeasureValue2);
			this.Controls.Add(this.lblTimeSpan);
			this.Controls.Add(this.cmdMeasureValue);
			this.Controls.Add(this.lstResult);
			this.Controls.Add(this.lstCommands);
			this.Controls.Add(this.lstDevices);
			this.Controls.Add(this.lblSet);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.txtGetFlashValue);
			this.Controls.Add(this.txtGetFlashVarCode);
			this.Controls.Add(this.txtSetFlashValue);
			this.Controls.Add(this.txtSetFlashVarCode);
			this.Controls.Add(this.cmdGetFlash);
			this.Controls.Add(this.cmdSetFlash);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.groupBox2);
			this.Name = "lorsaTecFactDirectLink";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Factory Direct Link";
			this.Load += new System.EventHandler(this.Form1_Load);
			this.groupBox1.ResumeLayout(false);
			this.groupBox2.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Load only calls init, so the lists are filled once the form and mobjComm both exist.
		/// </summary>
		private void Form1_Load(object sender, System.EventArgs e)
		{

			init();
		}

		private void cboVarCode_SelectedIndexChanged(object sender, System.EventArgs e)
		{

		}

		/// <summary>
		/// Parses the var code from its text box and sends the value text as typed; reply element 2
		/// equal to "1" shows OK, any other value NOK. A non-numeric code, a failing call or a
		/// reply with fewer than three elements lands in the catch, which shows the bare "NOK" text
		/// and an error box.
		/// </summary>
		private void cmdSetFlash_Click(object sender, System.EventArgs e)
		{
			int varCode = 0;
			try
			{
				varCode = Convert.ToInt32(txtSetFlashVarCode.Text);
				string[] values = mobjComm.SetFlash(varCode, txtSetFlashValue.Text );
				if(values[2]=="1")
				{
					lblSet.Text = "Result = OK";
				}
				else
				{
					lblSet.Text = "Result = NOK";
				}
			}
			catch
			{
				lblSet.Text = "NOK";
				MessageBox.Show("Error");
			}
		}

		/// <summary>
		/// On success element 3 is copied into the disabled value box, which raises
		/// txtGetFlashValue_TextChanged and so refreshes the character count; on NOK the box keeps
		/// its previous text.
		/// </summary>
		private void cmdGetFlash_Click(object sender, System.EventArgs e)
		{
			int varCode = 0;
			try
			{
				varCode = Convert.ToInt32(txtGetFlashVarCode.Text);
				string[] values = mobjComm.GetFlash(varCode);
				if(values[2]=="1")
				{
					lblGet.Text = "Result = OK";
					txtGetFlashValue.Text = values[3].ToString();
				}
				else
				{
					lblGet.Text = "Result = NOK";
				}
			}
			catch
			{
				lblGet.Text = "NOK";
				MessageBox.Show("Error");
			}

		}

		/// <summary>
		/// Shows the length of the value to be written, e.g. typing "12.5" shows 4.
		/// </summary>
		private void txtSetFlashValue_TextChanged(object sender, System.EventArgs e)
		{
			lblSetCount.Text = txtSetFlashValue.TextLength.ToString();
		}


		/// <summary>
		/// Rebuilds both lists from scratch, so calling it again (as the device-change handler
		/// does) never duplicates entries. The command strings must match the comparisons in
		/// cmdGo_Click exactly, or the dispatcher falls through to "OpCode Error".
		/// </summary>
		private void init()
		{

			lstCommands.Items.Clear();
			lstResult.Items.Clear();

			lstCommands.Items.Add("MeasureValue");
			lstCommands.Items.Add("MeasureADC");

			lstCommands.Items.Add("Calibrate");
			lstCommands.Items.Add("MeasureTemp");
			lstCommands.Items.Add("GetDeviceDetails");
			lstCommands.Items.Add("GetAxAll");
			lstCommands.Items.Add("GetIsOnStandard");
			lstCommands.Items.Add("UpdateCounters");
			lstCommands.Items.Add("AxLedOn");
			lstCommands.Items.Add("AxLedOff");
			lstCommands.Items.Add("ControlLEDOn");
			lstCommands.Items.Add("ControlLEDOff");
			lstCommands.Items.Add("GetEvent");
			lstCommands.Items.Add("SetTempOffset");
			lstCommands.Items.Add("ResetDACValue");
			lstCommands.Items.Add("SetFirstSerialNo");

			// Index 14 is "ResetDACValue" in the order added above; adding or removing a command
			// before it changes which one starts selected, and a list of fewer than 15 items would
			// make this call throw.
			lstCommands.SetSelected(14,true);


			lstDevices.Items.Clear();
			// Only the serial number of the communication object's current device is listed, not
			// every attached device.
			lstDevices.Items.Add(mobjComm.CurrentDevice.SerialNo);



		}

		/// <summary>
		/// Runs the command selected in lstCommands, asking for its parameters through InputBox
		/// dialogs, then lists each reply element in lstResult, writing "null" for null elements.
		/// Parameter errors are swallowed by the empty catch blocks and leave result null; the
		/// result list is then just cleared and the time label keeps its old text. With nothing
		/// selected, SelectedItem is null and the handler throws before any device call.
		/// </summary>
		private void cmdGo_Click(object sender, System.EventArgs e)
		{
			string[] result = null;
			string mode = lstCommands.SelectedItem.ToString();

			DateTime starttime = new DateTime(0);
			DateTime stoptime = new DateTime(0);
			TimeSpan diff = new TimeSpan(0);

			// The start time is taken before any dialog opens, so the span shown includes the time
			// the user spends typing parameters.
			starttime = DateAndTime.Now;

			if(mode == "MeasureValue")
			{
				int AngleBinary = 0;
				int Count = 0;
				try
				{
					// A cancelled InputBox returns an empty string, which Convert.ToInt32 rejects,
					// so cancelling any prompt skips the device call.
					AngleBinary = Convert.ToInt32(Interaction.InputBox("AngleBinary ?", "Eingabe", "1", 200, 200));
					Count = Convert.ToInt32(Interaction.InputBox("Count ?", "Eingabe", "1", 200, 200));
					// The temperature flag is passed on as the typed integer; values other than 0
					// and 1 are not checked here.
					int reftemp = Convert.ToInt32(Interaction.InputBox("Is Temp ?  0 = false 1 = true", "Eingabe", "1", 200, 200));

					result = mobjComm.MeasureValue(AngleBinary, Count, reftemp);
				}
				catch
				{}
			}
			else if(mode == "MeasureADC")
			{
				int AngleBinary = 0;
				int Count = 0;
				try
				{
					AngleBinary = Convert.ToInt32(Interaction.InputBox("AngleBinary ?", "Eingabe", "1", 200, 200));
					Count = Convert.ToInt32(Interaction.InputBox("Count ?", "Eingabe", "1", 200, 200));
					int reftemp = Convert.ToInt32(Interaction.InputBox("Is Temp ?  0 = false 1 = true", "Eingabe", "1", 200, 200));

					result = mobjComm.MeasureADC(AngleBinary, Count, reftemp);
				}
				catch
				{}
			}
			else if(mode == "Calibrate")
			{
				int AngleBinary = 0;
				int StandardValue;
				int CalValue = 0;
				try
				{
					// The prompt offers 1, 2 or 4, the same selectors the Measure A1, A2 and A3
					// buttons pass to MeasureValue.
					AngleBinary = Convert.ToInt32(Interaction.InputBox("AngleBinary (1, 2 or 4)?", "Eingabe", "1", 200, 200));
					StandardValue = Convert.ToInt32(Interaction.InputBox("Calibrate on 2nd Standard ?  0 = false 1 = true", "Eingabe", "0", 200, 200));
					// The value prompt appears only for a non-zero flag; otherwise CalValue stays
					// 0 and is sent as 0.
					if(StandardValue != 0)
					{
						CalValue = Convert.ToInt32(Interaction.InputBox("Value of 2nd Standard [dGU] ?", "Eingabe", "", 200, 200));
					}
					result = mobjComm.Calibrate(AngleBinary, StandardValue, CalValue);
				}
				catch
				{}
			}
			else if(mode == "MeasureTemp")
			{
				result = mobjComm.MeasureTemp();
			}
			else if(mode == "GetEvent")
			{
				result = mobjComm.GetEvent();
			}
			else if(mode == "GetDeviceDetails")
			{
				result = mobjComm.GetDeviceDetails();
			}
			else if(mode == "GetAxAll")
			{
				int AngleBinary = 0;
				try
				{
					AngleBinary = Convert.ToInt32(Interaction.InputBox("AngleBinary ?", "Eingabe", "1", 200, 200));
					result = mobjComm.GetAxAll(AngleBinary, true);
				}
				catch
				{}
			}
			else if(mode == "GetIsOnStandard")
			{
				result = mobjComm.GetIsOnStandard();
			}
			else if(mode == "UpdateCounters")
			{
				result = mobjComm.UpdateCounters();
			}
			else if(mode == "AxLedOn")
			{
				int AngleBinary = 0;
				try
				{
					AngleBinary = Convert.ToInt32(Interaction.InputBox("AngleBinary ?", "Eingabe", "1", 200, 200));
					result = mobjComm.AxLedOn(AngleBinary);
				}
				catch
				{}
			}
			else if(mode == "AxLedOff")
			{
				// Always sends 1 without asking, unlike AxLedOn.
				result = mobjComm.AxLedOff(1);
			}
			else if(mode == "ControlLEDOn")
			{
				int ledindex = 0;
				try
				{
					ledindex = Convert.ToInt32(Interaction.InputBox("LED ? 0 = Green, 1= Red", "Eingabe", "0", 200, 200));
					result = mobjComm.ControlLEDOn(ledindex);
				}
				catch
				{}
			}
			else if(mode == "ControlLEDOff")
			{
				int ledindex = 0;
				try
				{
					ledindex = Convert.ToInt32(Interaction.InputBox("LED ? 0 = Green, 1= Red", "Eingabe", "0", 200, 200));
					result = mobjComm.ControlLEDOff(ledindex);
				}
				catch
				{}
			}

			else if(mode == "SetFirstSerialNo")
			{
				string SerNo = "";
				try
				{
					SerNo = Interaction.InputBox("SerialNo? ", "Eingabe", "", 200, 200);
					// An empty entry, which is also what Cancel returns, sends nothing and leaves
					// result null.
					if(SerNo != "")
					{
						result = mobjComm.SetFirstSerialNo(SerNo);
					}
				}
				catch
				{}
			}

			else if(mode == "SetTempOffset")
			{
				string tmpString = "";
				try
				{
					// The entered temperature is parsed with the current culture's decimal
					// separator.
					tmpString = Interaction.InputBox("Aktuelle Temperatur in °C ? ", "Eingabe", "", 200, 200);
					double temp = Convert.ToDouble(tmpString);

					// Var code 505 is set to 0 before the two temperature readings, then set to
					// the difference, so the difference is computed from readings taken after the
					// reset.
					result = mobjComm.SetFlash(505, "0");

					result = mobjComm.MeasureTemp();
					// Only the second reading's element 3 is used; e.g. entered 23 and a reading
					// of "21.6" give 1.4, written as "1" because the "#0" format rounds to a whole
					// number.
					result = mobjComm.MeasureTemp();
					double tmpOffset = temp - Convert.ToDouble(result[3]);
					result = mobjComm.SetFlash(505, tmpOffset.ToString("#0"));// und einschreiben
				}
				catch
				{}
			}
			else if(mode == "ResetDACValue")
			{
				int AngleBinary = 0;
				try
				{
					AngleBinary = Convert.ToInt32(Interaction.InputBox("AngleBinary ?", "Eingabe", "1", 200, 200));
					result = mobjComm.ResetDACValue(AngleBinary);
				}
				catch
				{}
			}
			else
			{
				MessageBox.Show("OpCode Error");
			}
			
			lstResult.Items.Clear();
			// The elapsed time is shown only when a reply exists, e.g. "TimeSpan =
			// 00:00:01.2500000".
			if(result != null)
			{
				for(int i= 0; i< result.Length;i++)
				{
					if(result[i] != null)
					{
						lstResult.Items.Add(result[i].ToString());
					}
					else
					{
						lstResult.Items.Add("null");
					}
				}
				stoptime = DateAndTime.Now;
				diff = stoptime - starttime;
				lblTimeSpan.Text = "TimeSpan = " + diff;
			}


		}

		/// <summary>
		/// The text says whether the current device or another one was added or removed, then init
		/// reloads the lists so lstDevices shows the serial number the communication object reports
		/// as current after the change.
		/// </summary>
		private void mobjComm_DeviceChanged(bool CurrentDeviceHasChanged, bool IsAttached, cZEDevice USBDevice)
		{
			if(CurrentDeviceHasChanged)
			{
				if(!IsAttached)
				{
					lblDeviceChange.Text = "Current device has been removed";
				}
				else
				{
					lblDeviceChange.Text = "Current device has been attached";
				}
			}
			else
			{
				if(!IsAttached)
				{
					lblDeviceChange.Text = "A random device has been removed";
				}
				else
				{
					lblDeviceChange.Text = "A random device has been attached";
				}
			}

			init();
		}

		private void mobjComm_MeasureRequest()
		{
			MessageBox.Show("MeasureRequest Event received !!");
		}

		private void mobjComm_IsOnStandard(bool Value)
		{

		}

		private void mobjComm_HeadError(int HeadErrCode, int HeadErrDetail)
		{
			MessageBox.Show("HeadError Event received !! Codes: " + HeadErrCode.ToString() + "  " + HeadErrDetail.ToString());
		}


		private void txtGetFlashValue_TextChanged(object sender, System.EventArgs e)
		{
			lblGetCount.Text = txtGetFlashValue.TextLength.ToString();
		}

		/// <summary>
		/// Refreshes both lists by re-running init, which also resets the command selection to
		/// index 14.
		/// </summary>
		private void button1_Click_1(object sender, System.EventArgs e)
		{
			init();
		}

		private void txtSetFlashVarCode_TextChanged(object sender, System.EventArgs e)
		{

		}

		/// <summary>
		/// Sets AllowPolling on the shared object, so any other code holding the same object sees
		/// this setting too.
		/// </summary>
		private void cmdStartPoll_Click(object sender, System.EventArgs e)
		{
			mobjComm.AllowPolling = true;
		}

		private void cmdStopPoll_Click(object sender, System.EventArgs e)
		{
			mobjComm.AllowPolling = false;
		}

		/// <summary>
		/// Selector 1 puts the A1 reading in element 3, which is shown divided by 10 (e.g. "853"
		/// becomes 85.3), with element 10 shown as the temperature. There is no try block, so a
		/// short or non-numeric reply throws out of the handler.
		/// </summary>
		private void cmdMeasureValue_Click(object sender, System.EventArgs e)
		{
			string[] result = null;
			result = mobjComm.MeasureValue(1,1,1);
			if(result[2] == "1")
			{
				MessageBox.Show("Valid = " + result[2] + " ; A1Value = " + (Convert.ToDouble(result[3])/10) + " ; Temp = " + result[10]);		
			}
			else
			{
				MessageBox.Show(" Error ");
			}
		}

		/// <summary>
		/// Selector 2 puts the A2 reading in element 5; it is also shown divided by 10.
		/// </summary>
		private void cmdMeasureValue2_Click(object sender, System.EventArgs e)
		{
			string[] result = null;
			result = mobjComm.MeasureValue(2,1,1);
			if(result[2] == "1")
			{
				MessageBox.Show("Valid = " + result[2] + " ; A2Value = " + (Convert.ToDouble(result[5])/10) + " ; Temp = " + result[10]);				
			}
			else
			{
				MessageBox.Show(" Error ");
			}
		}

		/// <summary>
		/// Selector 4 puts the A3 reading in element 7; it is also shown divided by 10.
		/// </summary>
		private void cmdMeasureValue3_Click(object sender, System.EventArgs e)
		{
			string[] result = null;
			result = mobjComm.MeasureValue(4,1,1);

			if(result[2] == "1")
			{
				MessageBox.Show("Valid = " + result[2] + " ; A3Value = " + (Convert.ToDouble(result[7])/10) + " ; Temp = " + result[10]);		
			}
			else
			{
				MessageBox.Show(" Error ");
			}
		}

		/// <summary>
		/// User calibration of A1 against one standard, all while var code 504 is 1. The handler
		/// clears the user date and asks for the standard, prefilled with the stored value of 125.
		/// It then stores the standard under 125 and 124, takes one reading and stores it under
		/// 124, stores that reading's temperature under 107, copies 121 into 132 and increments
		/// counter 127. Finally it writes today's date into 105 and resets 504. Any reply whose
		/// element 2 is "0" sets fwError, but the sequence continues, so the error is reported only
		/// after every write is sent.
		/// </summary>
		private void cmdCalibrateA1_Click(object sender, System.EventArgs e)
		{
			string[] result = null;
			int standardVal; //wert in GU, eingegeben vom Benutzer
			int calValue;
			double FactCalValue;
			bool fwError = false;

			result = mobjComm.SetFlash(504, "1"); //aktiviert Kalibrierung
			result = mobjComm.SetFlash(105, "00.00.00"); //setzt Benutzer kalibrierdatum zurück
			result = mobjComm.GetFlash(125);
			if(result[2] == "0")
			{
				fwError = true;
			}

			// An empty or non-numeric entry throws here with 504 already at 1 and the user date
			// cleared, since there is no try block.
			standardVal = Convert.ToInt32(Interaction.InputBox("Standard Value? [dGU]", "Eingabe", result[3], 200, 200)); //StandardValue aus bestehender Kal abfragen
			result = mobjComm.SetFlash(125, standardVal.ToString()); //FirstStandard
			if(result[2] == "0")
			{
				fwError = true;
			}
			result = mobjComm.SetFlash(124, standardVal.ToString()); //ReCalcStandard
			if(result[2] == "0")
			{
				fwError = true;
			}

			string[] measres = mobjComm.MeasureValue(1,1,1);
			if(measres[2] == "0")
			{
				fwError = true;
			}
			calValue = Convert.ToInt32(measres[3]);
			// Var code 124 is written twice in this sequence, first with the standard and then
			// with this reading, so it ends holding the reading.
			result = mobjComm.SetFlash(124, calValue.ToString()); //ReCalcValue
			if(result[2] == "0")
			{
				fwError = true;
			}
			result = mobjComm.SetFlash(107, measres[10]); //CalcTemp
			if(result[2] == "0")
			{
				fwError = true;
			}
			
			result = mobjComm.GetFlash(121); //lese Factcalcode und kopiere es ins Usercal, da es im Hauptprogramm nicht mehr gelesen wird wegen umständlicher Handhabung
			// The value read from 121 is copied without checking its success flag.
			result = mobjComm.SetFlash(132, result[3]);

			result = mobjComm.GetFlash(127);


			int calCounter = Convert.ToInt32(result[3]);
			// A stored 999999999 is reset to 0 before the increment, so it is written back as 1.
			if(calCounter==999999999)
			{
				calCounter = 0;
			}
			calCounter ++;
			result = mobjComm.SetFlash(127, Convert.ToString(calCounter)); //Usercalcounter inkrementieren

			
			System.IFormatProvider format;
			// Only the pattern string from df is passed to ToString, and in a custom pattern the
			// dots are literal, so the result is two digits each for day, month and year separated
			// by dots, the same shape as the "00.00.00" written at the start.
			System.Globalization.DateTimeFormatInfo df = new System.Globalization.CultureInfo("de-DE", true).DateTimeFormat; 
			format = new System.Globalization.CultureInfo("de-DE", true);
			df.ShortDatePattern = "dd.MM.yy";	 
			string date = System.DateTime.Today.ToString(df.ShortDatePattern, format); // Erstelle heutiges Datum im String

			result = mobjComm.SetFlash(105, date); //setzt Benutzer kalibrierdatum zur aktuellen Kalibration

			result = mobjComm.SetFlash(504, "0"); //Kalibriermode wieder auf 0

			result = mobjComm.GetFlash(109);
			FactCalValue = Convert.ToDouble(result[3]);
			
			// Compares the new ratio with the stored factory value, e.g. standard 950 and reading
			// 1000 give 0.95; a stored 0.95 yields 0 % and a stored 1.0 yields -5 %. Because these
			// are doubles, a reading of 0 gives an infinite ratio instead of an exception.
			double newFactor = Convert.ToDouble(standardVal)/Convert.ToDouble(calValue);
			double FactDeviation = ((newFactor*100)/FactCalValue) - 100;

			MessageBox.Show("Abweichung zur Werkskalibrierung: " + FactDeviation + " %");
			
			if (fwError)
			{
				MessageBox.Show("Finished, but with error!");
			}
			else
			{
				MessageBox.Show("Finished, no error!  CalValue is: " + measres[3]);		
			}		
		}

		/// <summary>
		/// Same sequence as cmdCalibrateA1_Click for channel A2: selector 2, reading from element
		/// 5, and var codes in the 200 range in place of the 100 range.
		/// </summary>
		private void cmdCalibrateA2_Click(object sender, System.EventArgs e)
		{
			string[] result = null;
			int standardVal; //wert in GU, eingegeben vom Benutzer
			int calValue;
			double FactCalValue;
			bool fwError = false;

			result = mobjComm.SetFlash(504, "1"); //aktiviert Kalibrierung
			result = mobjComm.SetFlash(205, "00.00.00"); //setzt Benutzer kalibrierdatum zurück
			result = mobjComm.GetFlash(225);
			if(result[2] == "0")
			{
				fwError = true;
			}

			standardVal = Convert.ToInt32(Interaction.InputBox("Standard Value? [dGU]", "Eingabe", result[3], 200, 200)); //StandardValue aus bestehender Kal abfragen
			result = mobjComm.SetFlash(225, standardVal.ToString()); //FirstStandard
			if(result[2] == "0")
			{
				fwError = true;
			}
			result = mobjComm.SetFlash(224, standardVal.ToString()); //ReCalcStandard
			if(result[2] == "0")
			{
				fwError = true;
			}

			string[] measres = mobjComm.MeasureValue(2,1,1);
			if(measres[2] == "0")
			{
				fwError = true;
			}
			calValue = Convert.ToInt32(measres[5]);
			result = mobjComm.SetFlash(224, calValue.ToString()); //ReCalcValue
			if(result[2] == "0")
			{
				fwError = true;
			}
			result = mobjComm.SetFlash(207, measres[10]); //CalcTemp
			if(result[2] == "0")
			{
				fwError = true;
			}
			
			result = mobjComm.GetFlash(221); //lese Factcalcode und kopiere es ins Usercal, da es im Hauptprogramm nicht mehr gelesen wird wegen umständlicher Handhabung
			result = mobjComm.SetFlash(232, result[3]);

			result = mobjComm.GetFlash(227);


			int calCounter = Convert.ToInt32(result[3]);
			if(calCounter==999999999)
			{
				calCounter = 0;
			}
			calCounter ++;
			result = mobjComm.SetFlash(227, Convert.ToString(calCounter)); //Usercalcounter inkrementieren

			
			System.IFormatProvider format;
			System.Globalization.DateTimeFormatInfo df = new System.Globalization.CultureInfo("de-DE", true).DateTimeFormat; 
			format = new System.Globalization.CultureInfo("de-DE", true);
			df.ShortDatePattern = "dd.MM.yy";	 
			string date = System.DateTime.Today.ToString(df.ShortDatePattern, format); // Erstelle heutiges Datum im String

			result = mobjComm.SetFlash(205, date); //setzt Benutzer kalibrierdatum zur aktuellen Kalibration

			result = mobjComm.SetFlash(504, "0"); //Kalibriermode wieder auf 0

			result = mobjComm.GetFlash(209);
			FactCalValue = Convert.ToDouble(result[3]);
			
			double newFactor = Convert.ToDouble(standardVal)/Convert.ToDouble(calValue);
			double FactDeviation = ((newFactor*100)/FactCalValue) - 100;

			MessageBox.Show("Abweichung zur Werkskalibrierung: " + FactDeviation + " %");
			
			if (fwError)
			{
				MessageBox.Show("Finished, but with error!");
			}
			else
			{
				MessageBox.Show("Finished, no error!  CalValue is: " + measres[5]);		
			}		
		}

		/// <summary>
		/// Same sequence as cmdCalibrateA1_Click for channel A3: selector 4, reading from element
		/// 7, and var codes in the 300 range.
		/// </summary>
		private void cmdCalibrateA3_Click(object sender, System.EventArgs e)
		{
			string[] result = null;
			int standardVal; //wert in GU, eingegeben vom Benutzer
			int calValue;
			double FactCalValue;
			bool fwError = false;

			result = mobjComm.SetFlash(504, "1"); //aktiviert Kalibrierung
			result = mobjComm.SetFlash(305, "00.00.00"); //setzt Benutzer kalibrierdatum zurück
			result = mobjComm.GetFlash(325);
			if(result[2] == "0")
			{
				fwError = true;
			}

			standardVal = Convert.ToInt32(Interaction.InputBox("Standard Value? [dGU]", "Eingabe", result[3], 200, 200)); //StandardValue aus bestehender Kal abfragen
			result = mobjComm.SetFlash(325, standardVal.ToString()); //FirstStandard
			if(result[2] == "0")
			{
				fwError = true;
			}
			result = mobjComm.SetFlash(324, standardVal.ToString()); //ReCalcStandard
			if(result[2] == "0")
			{
				fwError = true;
			}

			string[] measres = mobjComm.MeasureValue(4,1,1);
			if(measres[2] == "0")
			{
				fwError = true;
			}
			calValue = Convert.ToInt32(measres[7]);
			result = mobjComm.SetFlash(324, calValue.ToString()); //ReCalcValue
			if(result[2] == "0")
			{
				fwError = true;
			}
			result = mobjComm.SetFlash(307, measres[10]); //CalcTemp
			if(result[2] == "0")
			{
				fwError = true;
			}
			
			result = mobjComm.GetFlash(321); //lese Factcalcode und kopiere es ins Usercal, da es im Hauptprogramm nicht mehr gelesen wird wegen umständlicher Handhabung
			result = mobjComm.SetFlash(332, result[3]);

			result = mobjComm.GetFlash(327);


			int calCounter = Convert.ToInt32(result[3]);
			if(calCounter==999999999)
			{
				calCounter = 0;
			}
			calCounter ++;
			result = mobjComm.SetFlash(327, Convert.ToString(calCounter)); //Usercalcounter inkrementieren

			
			System.IFormatProvider format;
			System.Globalization.DateTimeFormatInfo df = new System.Globalization.CultureInfo("de-DE", true).DateTimeFormat; 
			format = new System.Globalization.CultureInfo("de-DE", true);
			df.ShortDatePattern = "dd.MM.yy";	 
			string date = System.DateTime.Today.ToString(df.ShortDatePattern, format); // Erstelle heutiges Datum im String

			result = mobjComm.SetFlash(305, date); //setzt Benutzer kalibrierdatum zur aktuellen Kalibration

			result = mobjComm.SetFlash(504, "0"); //Kalibriermode wieder auf 0

			result = mobjComm.GetFlash(309);
			FactCalValue = Convert.ToDouble(result[3]);
			
			double newFactor = Convert.ToDouble(standardVal)/Convert.ToDouble(calValue);
			double FactDeviation = ((newFactor*100)/FactCalValue) - 100;

			MessageBox.Show("Abweichung zur Werkskalibrierung: " + FactDeviation + " %");
			
			if (fwError)
			{
				MessageBox.Show("Finished, but with error!");
			}
			else
			{
				MessageBox.Show("Finished, no error!  CalValue is: " + measres[7]);		
			}		
		}

		/// <summary>
		/// The click that precedes a double click selects the item, so the double-clicked command
		/// is the one cmdGo_Click runs.
		/// </summary>
		private void lstCommands_DoubleClick(object sender, System.EventArgs e)
		{
			cmdGo_Click(sender,e);
		}

		private void lblTimeSpan_Click(object sender, System.EventArgs e)
		{
		
		}

		/// <summary>
		/// The three entries are in index order, so SelectedIndex 0, 1 or 2 is written to 134 as
		/// the A1 mode digit; the reply is discarded, so a failed write is not shown.
		/// </summary>
		private void comboBox1_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			int modeIndex = comboBox1.SelectedIndex;
			mobjComm.SetFlash(134, modeIndex.ToString());
		}

		/// <summary>
		/// Same as comboBox1, writing the A2 mode to 234.
		/// </summary>
		private void comboBox2_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			int modeIndex = comboBox2.SelectedIndex;
			mobjComm.SetFlash(234, modeIndex.ToString());		
		}

		/// <summary>
		/// Same as comboBox1, writing the A3 mode to 334.
		/// </summary>
		private void comboBox3_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			int modeIndex = comboBox3.SelectedIndex;
			mobjComm.SetFlash(334, modeIndex.ToString());
		}

		/// <summary>
		/// Factory calibration of A1. It first asks how many readings to average; an empty or
		/// cancelled entry returns before any device call. With 504 at 1 it stores the standard
		/// under 125, 126 and 124 and averages the readings. It then stores the average under 124,
		/// the ratio standard/average under 109 as text of at most five characters, and the last
		/// reading's temperature under 112. It also increments counter 128, writes today's date
		/// into 110 and resets 504.
		/// </summary>
		private void cmdFactCalA1_Click(object sender, System.EventArgs e)
		{
			string[] result = null;
			string[] measres = null;

			int measCounter = 1;

			string strCount = Interaction.InputBox("Anzahl Messungen zur Mittelwertbestimmung?", "Eingabe", "5", 200, 200); //Anzahl der inputs, die gebildet werden sollen
			if(strCount.Length == 0)
			{
				return; //abgebrochen
			}
			// The count must be at least 1: with 0 the loop never runs, the integer division below
			// throws, and measres stays null for the temperature write.
			measCounter = Convert.ToInt32(strCount);

			
			int standardVal; //wert in GU, eingegeben vom Benutzer
			int calValue = 0;
			bool fwError = false;

			result = mobjComm.SetFlash(504, "1"); //aktiviert Kalibrierung
			result = mobjComm.SetFlash(105, "00.00.00"); //setzt Benutzer kalibrierdatum zurück
			result = mobjComm.GetFlash(125);
			if(result[2] == "0")
			{
				fwError = true;
			}

			standardVal = Convert.ToInt32(Interaction.InputBox("Standard Value for Factory Calibration? [dGU]", "Eingabe", result[3], 200, 200)); //StandardValue aus bestehender Kal abfragen
			result = mobjComm.SetFlash(125, standardVal.ToString()); //FirstStandard
			if(result[2] == "0")
			{
				fwError = true;
			}
			result = mobjComm.SetFlash(126, standardVal.ToString()); //FirstFactStandard
			if(result[2] == "0")
			{
				fwError = true;
			}
			result = mobjComm.SetFlash(124, standardVal.ToString()); //ReCalcStandard
			if(result[2] == "0")
			{
				fwError = true;
			}

			for(int i=0;i<measCounter;i++)
			{
				measres = mobjComm.MeasureValue(1,1,1);
				if(measres[2] == "0")
				{
					fwError = true;
				}
				calValue = calValue + Convert.ToInt32(measres[3]);
			}
			// Integer division truncates, e.g. readings totalling 5003 over 5 give 1000.
			calValue = calValue/measCounter;
			result = mobjComm.SetFlash(124, calValue.ToString()); //ReCalcValue
			if(result[2] == "0")
			{
				fwError = true;
			}
			
			double FactCalcValue = Convert.ToDouble(standardVal)/Convert.ToDouble(calValue);
			string FactCalcString = FactCalcValue.ToString(); 
			
			// Longer strings are rounded to three decimals and cut to five characters: 1000/1007 =
			// 0.99304… becomes "0.993", while a ratio of 12.3456 becomes "12.346" and then
			// "12.34". Shorter strings such as "0.95" are written as they are.
			if(FactCalcString.Length > 5)
			{
				FactCalcValue = Math.Round(FactCalcValue, 3);
				FactCalcString = FactCalcValue.ToString();
				FactCalcString = FactCalcString.Substring(0, Math.Min(5, FactCalcString.Length));
			}
			
			result = mobjComm.SetFlash(109, FactCalcString); //FactCalcCode
			if(result[2] == "0")
			{
				fwError = true;
			}
			// Only the last reading's temperature is stored, not an average.
			result = mobjComm.SetFlash(112, measres[10]); //FactCalcTemp
			if(result[2] == "0")
			{
				fwError = true;
			}
			
			result = mobjComm.GetFlash(128);

			int calCounter = Convert.ToInt32(result[3]);
			if(calCounter==999999999)
			{
				calCounter = 0;
			}
			calCounter ++;
			result = mobjComm.SetFlash(128, Convert.ToString(calCounter)); //FactCalCounter inkrementieren

			
			System.IFormatProvider format;
			System.Globalization.DateTimeFormatInfo df = new System.Globalization.CultureInfo("de-DE", true).DateTimeFormat; 
			format = new System.Globalization.CultureInfo("de-DE", true);
			df.ShortDatePattern = "dd.MM.yy";	 
			string date = System.DateTime.Today.ToString(df.ShortDatePattern, format); // Erstelle heutiges Datum im String

			result = mobjComm.SetFlash(110, date); //setzt FactCal-Date

			result = mobjComm.SetFlash(504, "0"); //Kalibriermode wieder auf 0

			// This message appears whatever fwError says; the error result follows in a second
			// box.
			MessageBox.Show("Werkskalibrierung erfolgreich abgeschlossen!");
			
			if (fwError)
			{
				MessageBox.Show("Finished, but with error!");
			}
			else
			{
				MessageBox.Show("Finished, no error!  CalValue is: " + calValue.ToString());		
			}		
		
		}

		/// <summary>
		/// Same sequence as cmdFactCalA1_Click for channel A2: selector 2, reading from element 5,
		/// and codes 224–228, 209, 210 and 212.
		/// </summary>
		private void cmdFactCalA2_Click(object sender, System.EventArgs e)
		{
			string[] result = null;
			string[] measres = null;

			int measCounter = 1;

			string strCount = Interaction.InputBox("Anzahl Messungen zur Mittelwertbestimmung?", "Eingabe", "5", 200, 200); //Anzahl der inputs, die gebildet werden sollen
			if(strCount.Length == 0)
			{
				return; //abgebrochen
			}
			measCounter = Convert.ToInt32(strCount);

			
			int standardVal; //wert in GU, eingegeben vom Benutzer
			int calValue = 0;
			bool fwError = false;

			result = mobjComm.SetFlash(504, "1"); //aktiviert Kalibrierung
			result = mobjComm.SetFlash(205, "00.00.00"); //setzt Benutzer kalibrierdatum zurück
			result = mobjComm.GetFlash(225);
			if(result[2] == "0")
			{
				fwError = true;
			}

			standardVal = Convert.ToInt32(Interaction.InputBox("Standard Value for Factory Calibration? [dGU]", "Eingabe", result[3], 200, 200)); //StandardValue aus bestehender Kal abfragen
			result = mobjComm.SetFlash(225, standardVal.ToString()); //FirstStandard
			if(result[2] == "0")
			{
				fwError = true;
			}
			result = mobjComm.SetFlash(226, standardVal.ToString()); //FirstFactStandard
			if(result[2] == "0")
			{
				fwError = true;
			}
			result = mobjComm.SetFlash(224, standardVal.ToString()); //ReCalcStandard
			if(result[2] == "0")
			{
				fwError = true;
			}

			for(int i=0;i<measCounter;i++)
			{
				measres = mobjComm.MeasureValue(2,1,1);
				if(measres[2] == "0")
				{
					fwError = true;
				}
				calValue = calValue + Convert.ToInt32(measres[5]);
			}
			calValue = calValue/measCounter;
			result = mobjComm.SetFlash(224, calValue.ToString()); //ReCalcValue
			if(result[2] == "0")
			{
				fwError = true;
			}
			
			double FactCalcValue = Convert.ToDouble(standardVal)/Convert.ToDouble(calValue);
			string FactCalcString = FactCalcValue.ToString(); 
			
			if(FactCalcString.Length > 5)
			{
				FactCalcValue = Math.Round(FactCalcValue, 3);
				FactCalcString = FactCalcValue.ToString();
				FactCalcString = FactCalcString.Substring(0, Math.Min(5, FactCalcString.Length));
			}
			
			result = mobjComm.SetFlash(209, FactCalcString); //FactCalcCode
			if(result[2] == "0")
			{
				fwError = true;
			}
			result = mobjComm.SetFlash(212, measres[10]); //FactCalcTemp
			if(result[2] == "0")
			{
				fwError = true;
			}
			
			result = mobjComm.GetFlash(228);

			int calCounter = Convert.ToInt32(result[3]);
			if(calCounter==999999999)
			{
				calCounter = 0;
			}
			calCounter ++;
			result = mobjComm.SetFlash(228, Convert.ToString(calCounter)); //FactCalCounter inkrementieren

			
			System.IFormatProvider format;
			System.Globalization.DateTimeFormatInfo df = new System.Globalization.CultureInfo("de-DE", true).DateTimeFormat; 
			format = new System.Globalization.CultureInfo("de-DE", true);
			df.ShortDatePattern = "dd.MM.yy";	 
			string date = System.DateTime.Today.ToString(df.ShortDatePattern, format); // Erstelle heutiges Datum im String

			result = mobjComm.SetFlash(210, date); //setzt FactCal-Date

			result = mobjComm.SetFlash(504, "0"); //Kalibriermode wieder auf 0

			MessageBox.Show("Werkskalibrierung erfolgreich abgeschlossen!");
			
			if (fwError)
			{
				MessageBox.Show("Finished, but with error!");
			}
			else
			{
				MessageBox.Show("Finished, no error!  CalValue is: " + calValue.ToString());		
			}		
		
		}

		/// <summary>
		/// Same sequence as cmdFactCalA1_Click for channel A3 (selector 4, element 7, codes in the
		/// 300 range), except that the readings are summed as doubles and the average is rounded
		/// instead of truncated.
		/// </summary>
		private void cmdFactCalA3_Click(object sender, System.EventArgs e)
		{
			string[] result = null;
			string[] measres = null;

			int measCounter = 1;

			string strCount = Interaction.InputBox("Anzahl Messungen zur Mittelwertbestimmung?", "Eingabe", "5", 200, 200); //Anzahl der inputs, die gebildet werden sollen
			if(strCount.Length == 0)
			{
				return; //abgebrochen
			}
			measCounter = Convert.ToInt32(strCount);

			
			int standardVal; //wert in GU, eingegeben vom Benutzer
			int calValue = 0;
			double calFloat = 0;
			bool fwError = false;

			result = mobjComm.SetFlash(504, "1"); //aktiviert Kalibrierung
			result = mobjComm.SetFlash(305, "00.00.00"); //setzt Benutzer kalibrierdatum zurück
			result = mobjComm.GetFlash(325);
			if(result[2] == "0")
			{
				fwError = true;
			}

			standardVal = Convert.ToInt32(Interaction.InputBox("Standard Value for Factory Calibration? [dGU]", "Eingabe", result[3], 200, 200)); //StandardValue aus bestehender Kal abfragen
			result = mobjComm.SetFlash(325, standardVal.ToString()); //FirstStandard
			if(result[2] == "0")
			{
				fwError = true;
			}
			result = mobjComm.SetFlash(326, standardVal.ToString()); //FirstFactStandard
			if(result[2] == "0")
			{
				fwError = true;
			}
			result = mobjComm.SetFlash(324, standardVal.ToString()); //ReCalcStandard
			if(result[2] == "0")
			{
				fwError = true;
			}

			for(int i=0;i<measCounter;i++)
			{
				measres = mobjComm.MeasureValue(4,1,1);
				if(measres[2] == "0")
				{
					fwError = true;
				}
				calFloat = calFloat + Convert.ToDouble(measres[7]);
			}
			calFloat = calFloat/measCounter;
			// Math.Round rounds halves to the even neighbour: an average of 1000.6 gives 1001
			// where integer division would give 1000, and 1000.5 gives 1000.
			calValue = (int) Math.Round(calFloat,0);

			result = mobjComm.SetFlash(324, calValue.ToString()); //ReCalcValue
			if(result[2] == "0")
			{
				fwError = true;
			}
			
			double FactCalcValue = Convert.ToDouble(standardVal)/Convert.ToDouble(calValue);
			string FactCalcString = FactCalcValue.ToString(); 
			
			if(FactCalcString.Length > 5)
			{
				FactCalcValue = Math.Round(FactCalcValue, 3);
				FactCalcString = FactCalcValue.ToString();
				FactCalcString = FactCalcString.Substring(0, Math.Min(5, FactCalcString.Length));
			}
			
			result = mobjComm.SetFlash(309, FactCalcString); //FactCalcCode
			if(result[2] == "0")
			{
				fwError = true;
			}
			result = mobjComm.SetFlash(312, measres[10]); //FactCalcTemp
			if(result[2] == "0")
			{
				fwError = true;
			}
			
			result = mobjComm.GetFlash(328);

			int calCounter = Convert.ToInt32(result[3]);
			if(calCounter==999999999)
			{
				calCounter = 0;
			}
			calCounter ++;
			result = mobjComm.SetFlash(328, Convert.ToString(calCounter)); //FactCalCounter inkrementieren

			
			System.IFormatProvider format;
			System.Globalization.DateTimeFormatInfo df = new System.Globalization.CultureInfo("de-DE", true).DateTimeFormat; 
			format = new System.Globalization.CultureInfo("de-DE", true);
			df.ShortDatePattern = "dd.MM.yy";	 
			string date = System.DateTime.Today.ToString(df.ShortDatePattern, format); // Erstelle heutiges Datum im String

			result = mobjComm.SetFlash(310, date); //setzt FactCal-Date

			result = mobjComm.SetFlash(504, "0"); //Kalibriermode wieder auf 0
			MessageBox.Show("Werkskalibrierung erfolgreich abgeschlossen!");
			
			if (fwError)
			{
				MessageBox.Show("Finished, but with error!");
			}
			else
			{
				MessageBox.Show("Finished, no error!  CalValue is: " + calValue.ToString());		
			}		
		
		}
	}

}
