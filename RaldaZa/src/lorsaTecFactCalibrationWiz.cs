/*
 * Runs a factory calibration dialog for the active measuring head: a temperature sensor offset
 * step, a per-angle calibration against entered standard values, and an export of the head's unit
 * and calibration data to an Excel file with a matching XML file. On load the three angle values
 * of the active head are copied into m_cBackupHead, and the failure paths restore from that copy,
 * so the load handler has to run before any calibration. Go turns the checked angles into a bit
 * mask (1, 2, 4), asks for each angle's standard value and passes it to Calibrate, which drives
 * m_cCalMng and the USB communication object and ends in a summary dialog. Errors go to the shared
 * exception handler, and the form then closes.
 */
using System;
using System.IO;
using System.Drawing;
using System.Diagnostics;
using System.ComponentModel;
using System.Windows.Forms;

using DordaVik;
using ZenviNex;
using DallaLio;

namespace RaldaZa
{
	/// <summary>
	/// Interaction Logic for lorsaTecFactCalibrationWiz.
	/// </summary>
	public class lorsaTecFactCalibrationWiz : System.Windows.Forms.Form
	{
        #region "Members & Attributes"

        /// <summary>
        /// Passed as the class code with every exception report raised from this form.
        /// </summary>
        private const string ClassCode = "220";

        #region "Components"

        private System.Windows.Forms.CheckBox chk_A1;
		private System.Windows.Forms.CheckBox chk_A2;
		private System.Windows.Forms.CheckBox chk_A3;
		private Infragistics.Win.Misc.UltraButton btnGo;
        private Infragistics.Win.Misc.UltraButton btnTempOffset;
		private System.Windows.Forms.Label lblTempOffset;
        private Infragistics.Win.Misc.UltraButton btnClose;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Label lblAngleSelection;
		private System.Windows.Forms.SaveFileDialog saveFileDialog1;
		private System.Windows.Forms.GroupBox groupBox3;
        private Infragistics.Win.Misc.UltraButton btnExport;
		private System.Windows.Forms.Label lblExport;
		private System.Windows.Forms.CheckBox chkOpenExcel;

        /// <summary>
        /// Required designer variable.
        /// </summary>
		private System.ComponentModel.Container components = null;

        #endregion

        //local members
		private bool m_blnDiscardCalData;
		/// <summary>
		/// Bit mask of angles still to process (1 = angle 1, 2 = angle 2, 4 = angle 3);
		/// FactoryCalibration subtracts each handled angle's bit.
		/// </summary>
		private byte m_bAnglesToDo;
		/// <summary>
		/// Bit mask of the angles checked when Go was pressed; it stays fixed while m_bAnglesToDo
		/// counts down.
		/// </summary>
		private byte m_bAnglesBinary;
		/// <summary>
		/// Default standard values from the settings, stored at ten times the displayed value;
		/// GetBAMStandValue divides by 10 for the input box default.
		/// </summary>
		private int m_intA1BAMdGU;
		private int m_intA2BAMdGU;
		private int m_intA3BAMdGU;
		/// <summary>
		/// Control data handed to m_cCalMng.MakeCalibration: index 0 is a title, 1 to 3 a source
		/// label per angle, and 4 to 6 a tenfold value per angle, overwritten during calibration.
		/// </summary>
		private string[] m_arCalControl;
		/// <summary>
		/// Holds the result array of the last MakeFactCalibration call; element 0 other than zero
		/// means that call failed.
		/// </summary>
		private string[] m_cal_resAx;

        //global members
        private lorsaTecCulture m_cCulture;
		private lorsaTecMsrManager m_cMsrMng;
		private lorsaTecCalManager m_cCalMng;
		private lorsaTecCommunication m_cUSBComm;
		private lorsaTecHead m_cHead;
		/// <summary>
		/// Snapshot of the head's angle values taken in the load handler; AbortCalibration and the
		/// RestoreFlashData / RestoreCalFactData calls read from it.
		/// </summary>
		private lorsaTecHead m_cBackupHead = new lorsaTecHead();

		private lorsaTecExceptionHandler mobjExceptionHandler;

		#endregion

		public lorsaTecFactCalibrationWiz()
		{
            InitializeComponent();

            m_cCulture = ZEUtility.GlobalCulture;
			m_cMsrMng = ZEUtility.GlobalMeasureManager;
			// A new calibration manager per form instance, unlike the other members, which come
			// from shared ZEUtility globals.
			m_cCalMng = new lorsaTecCalManager();
            m_cUSBComm = ZEUtility.GlobalCommunication;
            m_cHead = ZEUtility.GlobalHeads.ActiveHead;
            mobjExceptionHandler = ZEUtility.GlobalExceptionHandler;

            m_blnDiscardCalData = ZEUtility.GlobalAppSettings.Calibration.DiscardCalData;
			m_intA1BAMdGU = ZEUtility.GlobalAppSettings.Calibration.A1BAMdGU;
			m_intA2BAMdGU = ZEUtility.GlobalAppSettings.Calibration.A2BAMdGU;
			m_intA3BAMdGU = ZEUtility.GlobalAppSettings.Calibration.A3BAMdGU;

			//calibration control data
			m_arCalControl = new string[7];
			m_arCalControl[0] = "Calibration control data";
			m_arCalControl[1] = "Factory";
			m_arCalControl[2] = "Factory";
			m_arCalControl[3] = "Factory";
			// Start values of the per-angle entries 4 to 6; GetBAMStandValue writes the entered
			// value times ten here, and Calibrate later replaces the entry with the reading taken
			// on the standard.
			m_arCalControl[4] = "0";
			m_arCalControl[5] = "0";
			m_arCalControl[6] = "0";

			//calibration results from lorsaTecCalManager
			m_cal_resAx = new string[7];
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
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(lorsaTecFactCalibrationWiz));
			this.chk_A1 = new System.Windows.Forms.CheckBox();
			this.chk_A2 = new System.Windows.Forms.CheckBox();
			this.chk_A3 = new System.Windows.Forms.CheckBox();
			this.btnClose = new Infragistics.Win.Misc.UltraButton();
			this.btnGo = new Infragistics.Win.Misc.UltraButton();
			this.btnTempOffset = new Infragistics.Win.Misc.UltraButton();
			this.lblTempOffset = new System.Windows.Forms.Label();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.lblAngleSelection = new System.Windows.Forms.Label();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.btnExport = new Infragistics.Win.Misc.UltraButton();
			this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
			this.lblExport = new System.Windows.Forms.Label();
			this.groupBox3 = new System.Windows.Forms.GroupBox();
			this.chkOpenExcel = new System.Windows.Forms.CheckBox();
			this.SuspendLayout();
			// 
			// chk_A1
			// 
			this.chk_A1.Location = new System.Drawing.Point(16, 144);
			this.chk_A1.Name = "chk_A1";
			this.chk_A1.Size = new System.Drawing.Size(104, 16);
			this.chk_A1.TabIndex = 0;
			this.chk_A1.Text = "Angle 1";
			this.chk_A1.Visible = false;
			this.chk_A1.CheckedChanged += new System.EventHandler(this.chk_A1_CheckedChanged);
			// 
			// chk_A2
			// 
			this.chk_A2.Location = new System.Drawing.Point(16, 168);
			this.chk_A2.Name = "chk_A2";
			this.chk_A2.Size = new System.Drawing.Size(104, 16);
			this.chk_A2.TabIndex = 1;
			this.chk_A2.Text = "Angle 2";
			this.chk_A2.Visible = false;
			this.chk_A2.CheckedChanged += new System.EventHandler(this.chk_A2_CheckedChanged);
			// 
			// chk_A3
			// 
			this.chk_A3.Location = new System.Drawing.Point(16, 192);
			this.chk_A3.Name = "chk_A3";
			this.chk_A3.Size = new System.Drawing.Size(104, 16);
			this.chk_A3.TabIndex = 2;
			this.chk_A3.Text = "Angle 3";
			this.chk_A3.Visible = false;
			this.chk_A3.CheckedChanged += new System.EventHandler(this.chk_A3_CheckedChanged);
			// 
			// btnClose
			// 
			this.btnClose.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Office2003;
			this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnClose.Location = new System.Drawing.Point(256, 352);
			this.btnClose.Name = "btnClose";
			this.btnClose.Size = new System.Drawing.Size(88, 25);
			this.btnClose.TabIndex = 34;
			this.btnClose.Text = "Close";
			this.btnClose.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// btnGo
			// 
			this.btnGo.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Office2003;
			this.btnGo.Enabled = false;
			this.btnGo.Location = new System.Drawing.Point(256, 144);
			this.btnGo.Name = "btnGo";
			this.btnGo.Size = new System.Drawing.Size(88, 25);
			this.btnGo.TabIndex = 24;
			this.btnGo.Text = "Go";
			this.btnGo.Click += new System.EventHandler(this.btnGo_Click);
			// 
			// btnTempOffset
			// 
			this.btnTempOffset.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Office2003;
			this.btnTempOffset.Location = new System.Drawing.Point(256, 34);
			this.btnTempOffset.Name = "btnTempOffset";
			this.btnTempOffset.Size = new System.Drawing.Size(88, 25);
			this.btnTempOffset.TabIndex = 20;
			this.btnTempOffset.Text = "Go";
			this.btnTempOffset.Click += new System.EventHandler(this.btnTempOffset_Click);
			// 
			// lblTempOffset
			// 
			this.lblTempOffset.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblTempOffset.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
			this.lblTempOffset.Location = new System.Drawing.Point(16, 40);
			this.lblTempOffset.Name = "lblTempOffset";
			this.lblTempOffset.Size = new System.Drawing.Size(224, 14);
			this.lblTempOffset.TabIndex = 25;
			this.lblTempOffset.Text = "Calibrate Temperature Sensor:";
			// 
			// groupBox2
			// 
			this.groupBox2.Enabled = false;
			this.groupBox2.Location = new System.Drawing.Point(8, 16);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(352, 56);
			this.groupBox2.TabIndex = 27;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "1.)  ";
			// 
			// lblAngleSelection
			// 
			this.lblAngleSelection.Location = new System.Drawing.Point(16, 104);
			this.lblAngleSelection.Name = "lblAngleSelection";
			this.lblAngleSelection.Size = new System.Drawing.Size(336, 40);
			this.lblAngleSelection.TabIndex = 28;
			this.lblAngleSelection.Text = "Select angles for factory calibration:";
			// 
			// groupBox1
			// 
			this.groupBox1.Enabled = false;
			this.groupBox1.Location = new System.Drawing.Point(8, 80);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(352, 144);
			this.groupBox1.TabIndex = 29;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "2.) ";
			// 
			// btnExport
			// 
			this.btnExport.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Office2003;
			this.btnExport.Location = new System.Drawing.Point(256, 255);
			this.btnExport.Name = "btnExport";
			this.btnExport.Size = new System.Drawing.Size(88, 25);
			this.btnExport.TabIndex = 30;
			this.btnExport.Text = "Export...";
			this.btnExport.Click += new System.EventHandler(this.btnExport_Click);
			// 
			// lblExport
			// 
			this.lblExport.Location = new System.Drawing.Point(16, 256);
			this.lblExport.Name = "lblExport";
			this.lblExport.Size = new System.Drawing.Size(232, 32);
			this.lblExport.TabIndex = 36;
			this.lblExport.Text = "Export calibration data into a Microsoft Excel file:";
			// 
			// groupBox3
			// 
			this.groupBox3.Enabled = false;
			this.groupBox3.Location = new System.Drawing.Point(8, 232);
			this.groupBox3.Name = "groupBox3";
			this.groupBox3.Size = new System.Drawing.Size(352, 96);
			this.groupBox3.TabIndex = 37;
			this.groupBox3.TabStop = false;
			this.groupBox3.Text = "3.) ";
			// 
			// chkOpenExcel
			// 
			this.chkOpenExcel.Checked = true;
			this.chkOpenExcel.CheckState = System.Windows.Forms.CheckState.Checked;
			this.chkOpenExcel.Location = new System.Drawing.Point(20, 296);
			this.chkOpenExcel.Name = "chkOpenExcel";
			this.chkOpenExcel.Size = new System.Drawing.Size(156, 29);
			this.chkOpenExcel.TabIndex = 1;
			this.chkOpenExcel.Text = "Open Excel after export";
			// 
			// lorsaTecFactCalibrationWiz
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(370, 391);
			this.Controls.Add(this.lblExport);
			this.Controls.Add(this.lblAngleSelection);
			this.Controls.Add(this.lblTempOffset);
			this.Controls.Add(this.btnTempOffset);
			this.Controls.Add(this.btnGo);
			this.Controls.Add(this.btnClose);
			this.Controls.Add(this.chk_A3);
			this.Controls.Add(this.chk_A2);
			this.Controls.Add(this.chk_A1);
			this.Controls.Add(this.groupBox2);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.btnExport);
			this.Controls.Add(this.chkOpenExcel);
			this.Controls.Add(this.groupBox3);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "lorsaTecFactCalibrationWiz";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Factory Calibration Wizard";
			this.Load += new System.EventHandler(this.lorsaTecFactCalibrationWiz_Load);
			this.ResumeLayout(false);

		}
		#endregion

		#region "Events"

		private void lorsaTecFactCalibrationWiz_Load(object sender, System.EventArgs e)
		{
			//backup the head (needed when calibration fails)
			m_cBackupHead.A1.CopyValues(m_cHead.A1);
			// The copy must exist before any calibration writes to the head, since aborts copy
			// these values back.
			m_cBackupHead.A2.CopyValues(m_cHead.A2);
			m_cBackupHead.A3.CopyValues(m_cHead.A3);

			SetCulture();
			// The angle checkboxes start hidden in the designer; only angles present on the head
			// are shown.
			ShowControls();
		}

		private void btnGo_Click(object sender, System.EventArgs e)
		{
			try
			{
                // Disabling the whole form blocks further clicks while the modal prompts and
                // device calls of the calibration run.
                this.Enabled = false;
                
				// Example: angles 1 and 3 checked gives 1 + 4 = 5.
				m_bAnglesBinary = GetAngles();
				m_bAnglesToDo = m_bAnglesBinary;
				
				// Each pass subtracts the bit of every angle in m_bAnglesBinary, so with the mask
				// unchanged the count reaches zero after one pass unless an exception leaves the
				// loop.
				while (m_bAnglesToDo != 0)
				{
					FactoryCalibration(m_bAnglesBinary);
				}

                // Reached only when no exception was thrown; every catch below closes the form
                // instead.
                this.Enabled = true;
			}
            catch (lorsaTecExitException)
            {
                // Thrown by Calibrate after it has already reported the failure and restored the
                // backup, so the form just closes without a second message.
                Close();
            }
			catch(lorsaTecException obsException)
			{
				mobjExceptionHandler.ReportTheException(obsException, ClassCode,
                    obsException.ID.ToString(), obsException.ID.ToString(), obsException.DetailID.ToString(), obsException.HelpInfo.ToString(), lorsaTecExceptionHandler.ReportMode.ShowMessage, false, "");
                
                Close();
			}
			catch(Exception objException)
			{
				// Non-critical and critical exceptions are reported with different code sets, but
				// both end by closing the form.
				if (mobjExceptionHandler.IsCriticalException(objException) == false)
				{
					mobjExceptionHandler.ReportTheException(objException, ClassCode, 
						"100050", "100050", "000000", "000000", lorsaTecExceptionHandler.ReportMode.ShowMessage, true);
                    
                    Close();
                }
                else
                {
                    mobjExceptionHandler.ReportTheException(objException, ClassCode,
                        "101010", "101010", "101010", "101010", lorsaTecExceptionHandler.ReportMode.ShowMessage, true);

                    Close();
                }
			}
		}

		private void chk_A1_CheckedChanged(object sender, System.EventArgs e)
		{
			// Each angle checkbox only re-evaluates whether Go may be enabled.
			UpdateControls();
		}

		private void chk_A2_CheckedChanged(object sender, System.EventArgs e)
		{
			UpdateControls();
		}

		private void chk_A3_CheckedChanged(object sender, System.EventArgs e)
		{
			UpdateControls();
		}

		private void btnCancel_Click(object sender, System.EventArgs e)
		{
            Close();
		}

		private void btnTempOffset_Click(object sender, System.EventArgs e)
		{
			try
			{
				// Errors from the offset step are handled the same way as in btnGo_Click, ending
				// with the form closed.
				SetTempOffset();
			}
            catch (lorsaTecExitException)
            {
                Close();
            }
			catch(lorsaTecException obsException)
			{
				mobjExceptionHandler.ReportTheException(obsException, ClassCode,
                    obsException.ID.ToString(), obsException.ID.ToString(), obsException.DetailID.ToString(), obsException.HelpInfo.ToString(), lorsaTecExceptionHandler.ReportMode.ShowMessage, false, "");
                
                Close();
            }
			catch(Exception objException)
			{
				if (mobjExceptionHandler.IsCriticalException(objException) == false)
				{
					mobjExceptionHandler.ReportTheException(objException, ClassCode, 
						"100050", "100050", "000000", "000000", lorsaTecExceptionHandler.ReportMode.ShowMessage, true);
                    
                    Close();
                }
                else
                {
                    mobjExceptionHandler.ReportTheException(objException, ClassCode,
                        "101010", "101010", "101010", "101010", lorsaTecExceptionHandler.ReportMode.ShowMessage, true);

                    Close();
                }
			}
		}

		private void btnExport_Click(object sender, System.EventArgs e)
		{
            #region "Exporting"

			lorsaTecDeviceDetails objDeviceDetails = new lorsaTecDeviceDetails();

            // The wait cursor is reset on the error return inside the export block and at the end
            // of this handler.
            this.Cursor = Cursors.WaitCursor;

            #region " -= Initialize GlossTools Product Information =- "

            //Initialize all class types
            objDeviceDetails.tpeDallaLio = (new lorsaTecAngleDisplay()).GetType();
			objDeviceDetails.tpeRaldaZa = this.GetType();
			objDeviceDetails.tpeDordaVik = (new lorsaTecMsrManager()).GetType();

			objDeviceDetails.Head.MeasuringHead.Clear();
			// A single measuring head row is created; each software row below is linked to it
			// through index 0.
			objDeviceDetails.Head.MeasuringHead.AddMeasuringHeadRow("1");

			objDeviceDetails.Head.SW.Clear();

			//Measuring Head "GlossTools Version"
			Int32 intHeadRowIndex;
			// Version rows list the application version and the assembly versions of the three
			// libraries, found through a type taken from each.
			objDeviceDetails.Head.SW.AddSWRow("GlossTools Version", 
				ZEUtility.GlobalAppSettings.Version.ToString(),
				objDeviceDetails.Head.MeasuringHead[intHeadRowIndex = 0]);
    
			//Measuring Head "DallaLio Assembly"
			objDeviceDetails.Head.SW.AddSWRow("DallaLio Assembly",
				System.Reflection.Assembly.GetAssembly(objDeviceDetails.tpeDallaLio).GetName().Version.ToString(), 
				objDeviceDetails.Head.MeasuringHead[intHeadRowIndex = 0]);

			//Measuring Head "RaldaZa Assembly"
			objDeviceDetails.Head.SW.AddSWRow("RaldaZa Assembly",
                System.Reflection.Assembly.GetAssembly(objDeviceDetails.tpeRaldaZa).GetName().Version.ToString(), 
				objDeviceDetails.Head.MeasuringHead[intHeadRowIndex = 0]);
    
			//Measuring Head "DordaVik Assembly"
			objDeviceDetails.Head.SW.AddSWRow("DordaVik Assembly", 
                System.Reflection.Assembly.GetAssembly(objDeviceDetails.tpeDordaVik).GetName().Version.ToString(), 
				objDeviceDetails.Head.MeasuringHead[intHeadRowIndex = 0]);

			//Generate all unit & calibration details in Dataset objDeviceDetails.Head
			objDeviceDetails.InitHotDeviceDetails();

			// Angle detail data is added only for angles present in the head's AnglesBin mask,
			// using the same 1, 2, 4 bits as the checkboxes.
			if ((m_cHead.AnglesBin & (byte) 1) == 1) objDeviceDetails.InitHotA1();
			if ((m_cHead.AnglesBin & (byte) 2) == 2) objDeviceDetails.InitHotA2();
			if ((m_cHead.AnglesBin & (byte) 4) == 4) objDeviceDetails.InitHotA3();

            #endregion

            //Create the report
            lorsaTecDeviceReport objDeviceReport = new lorsaTecDeviceReport();
            
			//Assign Dataset "Head" to the report
            objDeviceReport.Head = objDeviceDetails.Head;

			#region "Save report as Excel file"

			string strReportName = "" ;

			saveFileDialog1.Filter = "Excel (*.xls)|*.xls";

			// The head's serial ID, trimmed, is offered as the file name in the user's personal
			// documents folder.
			saveFileDialog1.FileName = m_cHead.SerialID.Trim();
			
			// Dynamic path determination using Environment Class
			String strPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal) ;
			saveFileDialog1.InitialDirectory = strPath;
            
			objDeviceReport.UltraGridSetDataBinding();

            saveFileDialog1.AddExtension = true;
   
			// Cancelling the dialog skips the export and only resets the cursor.
			if (saveFileDialog1.ShowDialog() == DialogResult.OK)
			{
				strReportName = saveFileDialog1.FileName;
				
				// Does the folder exist?
				if (Directory.Exists(Path.GetDirectoryName(strReportName)) == false) 
				{
					// Notify user that the folder doesn't exist
					MessageBox.Show(m_cCulture.GetText("lbl_" + "230" + "013" , ""), "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				}
				else
				{
					// Export report	
					try
					{
						// The Excel report and an XML dump of the same data set are written side
						// by side; e.g. C:\Data\S123.xls also produces C:\Data\S123.xml.
						objDeviceReport.ExportToExcel(strReportName);

						//Create the xml file containing all device information which can be used to generically display 
						//all device information

						String fileName = Path.ChangeExtension(strReportName, ".xml");

						objDeviceDetails.Head.WriteXml(fileName);
					}
					catch (Exception objExportException)
					{
						// The cursor is reset here because the return below skips the reset at the
						// end of the handler.
						this.Cursor = Cursors.Default;
						if (!(ZEUtility.GlobalExceptionHandler.IsCriticalException(objExportException)))
						{
							ZEUtility.GlobalExceptionHandler.ReportTheException(objExportException, ClassCode, 
								"100050", "100050", "000000", "000000", lorsaTecExceptionHandler.ReportMode.ShowMessage, false);
						}
						else
						{
							ZEUtility.GlobalExceptionHandler.ReportTheException(objExportException, ClassCode,
								"101010", "101010", "101010", "101010", lorsaTecExceptionHandler.ReportMode.ShowMessage, true);
						}
						return;
					}

					// Only runs when both files were written without an exception.
					if (chkOpenExcel.Checked == true)
					{
						// Open the exported file in its associated application
						try 
						{
							// Hands the exported file to the operating system so it opens in the
							// application registered for .xls files.
							Process.Start(strReportName);
						}
						catch (Exception objException)
						{
						if (!(ZEUtility.GlobalExceptionHandler.IsCriticalException(objException)))
						{
								ZEUtility.GlobalExceptionHandler.ReportTheException(objException, ClassCode, 
									"100020", "100020", "000000", "000000", lorsaTecExceptionHandler.ReportMode.ShowMessage, false);
							}
						else
							{
								ZEUtility.GlobalExceptionHandler.ReportTheException(objException, ClassCode,
									"101010", "101010", "101010", "101010", lorsaTecExceptionHandler.ReportMode.ShowMessage, true);
							}

						}
					}
				}
			}
		  
            #endregion

            this.Cursor = Cursors.Default;
        
            #endregion
        }

        #endregion

        #region "Methods"

        /// <summary>
        /// Each GetText call takes a text key and the fallback text used when the culture has no
        /// entry for it.
        /// </summary>
        private void SetCulture()
		{
			//menu/title		
			this.Text = m_cCulture.GetText("lbl_220000", "Factory Calibration Wizard");

			//controls
			btnGo.Text = m_cCulture.GetText("lbl_220002", "Go");
			btnClose.Text = m_cCulture.GetText("lbl_220003", "Close");
            // The temperature button shares the "Go" text key with btnGo.
            btnTempOffset.Text = m_cCulture.GetText("lbl_220002", "Go");
			lblTempOffset.Text = m_cCulture.GetText("lbl_220011", "Calibrate Temperature Sensor:");
			lblAngleSelection.Text = m_cCulture.GetText("lbl_220001", "Please select angles for factory calibration:");
			lblExport.Text = m_cCulture.GetText("lbl_220012", "Export calibration data into a Microsoft Excel file:");
            btnExport.Text = m_cCulture.GetText("lbl_230005", "Export...");
            chkOpenExcel.Text = m_cCulture.GetText("lbl_230014", "Open Excel after export");

            // Angle checkboxes show the head's own angle names, each prefixed with a space.
            chk_A1.Text = " " + m_cHead.A1.AngleName;
			chk_A2.Text = " " + m_cHead.A2.AngleName;
			chk_A3.Text = " " + m_cHead.A3.AngleName;
		}

		/// <summary>
		/// Computes a temperature offset from the entered actual temperature and writes it to flash
		/// entry 505 of the device; the button is locked meanwhile.
		/// </summary>
		private void SetTempOffset()
		{
			btnTempOffset.Enabled = false;

			string[] strTmpResAr;
			string strTempInput = "";
			string strEnterMsg = m_cCulture.GetText("lbl_220008", "Please enter actual temperature in °C:");
			string strInput = m_cCulture.GetText("lbl_220005", "Input");
			int locationXP = Location.X;
			int locationYP = Location.Y;

			// The input box appears at the form's screen position; an empty answer, such as from
			// Cancel, skips the whole step.
			strTempInput = Microsoft.VisualBasic.Interaction.InputBox(strEnterMsg, strInput, "", locationXP, locationYP);
			if (strTempInput.Length != 0)
			{
				double dblCalcTempOffset;
				int intTempOffset;
				double dblTempOffset;
				dblCalcTempOffset = 10.0 * Convert.ToDouble(strTempInput);
				intTempOffset = (int) Math.Round(dblCalcTempOffset);
				// The offset entry is cleared first so the following readings are raw.
				strTmpResAr = m_cUSBComm.SetFlash(505, "0");		// start with zero offset
				// Three readings are taken; only the last one's field 3 is used.
				strTmpResAr = m_cUSBComm.MeasureTemp();
				strTmpResAr = m_cUSBComm.MeasureTemp();
				strTmpResAr = m_cUSBComm.MeasureTemp();
				// Example: target 234 and reading "229" give an offset of 5, written as "5" by the
				// "#0" format.
				dblTempOffset = intTempOffset - Convert.ToDouble(strTmpResAr[3]);
				strTmpResAr = m_cUSBComm.SetFlash(505, dblTempOffset.ToString("#0"));
			}

			btnTempOffset.Enabled = true;
		}

		/// <summary>
		/// Tries flash settings 1 to 8 for entry 506, measures 20 readings each, and keeps the
		/// setting whose readings vary least, preferring one whose neighbours are also stable.
		/// </summary>
		private void SetTempDelay()
		{
			//lock controls
			btnTempOffset.Enabled = false;

			string[] arRes;
			// Start values outside any reading so the first reading sets both limits; they are
			// reset the same way after each setting.
			int intMaxValue = -65536;
			int intMinValue = 65535;
			int[,] arCnt = new int[8, 20];
			int[] arDif = new int[8];
			int intFirstZero = -1;
			int intFirstOne = -1;
			int intIndex = 1;
			bool blnSet = false;
			int intRow, intCol;

			//stop polling
			m_cUSBComm.AllowPolling = false;

			//test all
			for (intIndex = 1; intIndex <= 8; intIndex++)
			{
				//set settings of incident light regulation
				arRes = m_cUSBComm.SetFlash(506, intIndex.ToString());
				//measure 20 times
				for (intCol = 0; intCol < 20; intCol++)
				{
					arRes = m_cUSBComm.MeasureValue(1, 1, 1);
					// Field 10 of each measurement result is the value whose spread is judged.
					arCnt[intIndex-1, intCol] = Convert.ToInt32(arRes[10]);

					if (arCnt[intIndex-1, intCol] > intMaxValue) intMaxValue = arCnt[intIndex-1, intCol];
					if (arCnt[intIndex-1, intCol] < intMinValue) intMinValue = arCnt[intIndex-1, intCol];
				}

				// Spread of the 20 readings for this setting, e.g. readings between 1000 and 1003
				// give 3.
				arDif[intIndex-1] = intMaxValue - intMinValue;

				intMaxValue = -65536;
				intMinValue = 65535;
			}
			

			//find first differential of zero
			for (intRow = 0; intRow <= 7; intRow++)
			{
				// Picks the first setting whose spread and both neighbours' spreads are at most 1;
				// the first and last settings have one neighbour. Example: spreads
				// {5,3,1,0,1,4,6,7} fail rows 0 to 2 and pass row 3, giving setting 4.
				switch (intRow)
				{
					case 0:
						if (arDif[0] <= 1 && arDif[1] <= 1)
						{
							intIndex = 1;
							blnSet = true;
						}
						break;
					case 1:
						if (arDif[1] <= 1 && arDif[0] <= 1 && arDif[2] <= 1)
						{
							intIndex = 2;
							blnSet = true;
						}
						break;
					case 2:
						if (arDif[2] <= 1 && arDif[1] <= 1 && arDif[3] <= 1)
						{
							intIndex = 3;
							blnSet = true;
						}
						break;
					case 3:
						if (arDif[3] <= 1 && arDif[2] <= 1 && arDif[4] <= 1)
						{
							intIndex = 4;
							blnSet = true;
						}
						break;
					case 4:
						if (arDif[4] <= 1 && arDif[3] <= 1 && arDif[5] <= 1)
						{
							intIndex = 5;
							blnSet = true;
						}
						break;
					case 5:
						if (arDif[5] <= 1 && arDif[4] <= 1 && arDif[6] <= 1)
						{
							intIndex = 6;
							blnSet = true;
						}
						break;
					case 6:
						if (arDif[6] <= 1 && arDif[5] <= 1 && arDif[7] <= 1)
						{
							intIndex = 7;
							blnSet = true;
						}
						break;
					case 7:
						if (arDif[7] <= 1 && arDif[6] <= 1)
						{
							// Row 7 assigns setting 7, not 8, when the last two spreads are both
							// at most 1.
							intIndex = 7;
							blnSet = true;
						}
						break;
				}

				if (blnSet == true) break;
			}


			//locate correct delay
			if (blnSet == false)
			{
				// Fallback: whichever of the first zero spread and the first spread of one comes
				// earlier is chosen, e.g. spreads {5,3,0,2,4,1,6,7} give index 2, so setting 3.
				intFirstZero = Array.IndexOf(arDif, 0, 0);
				intFirstOne = Array.IndexOf(arDif, 1, 0);
				if ((intFirstZero <= intFirstOne && intFirstZero != -1) || (intFirstZero >= 0 && (intFirstOne == -1)))
				{
					intIndex = intFirstZero + 1;
				}
				else if ((intFirstOne <= intFirstZero && intFirstOne != -1) || (intFirstOne >= 0 && (intFirstZero == -1)))
				{
					intIndex = intFirstOne + 1;
				}

				//extra case:
				if (intFirstZero == -1 && intFirstOne == -1)		// value lower bigger 1
				{
					intMinValue = arDif[0];
					for (intCol = 0; intCol < 8; intCol++)
					{
						if (arDif[intCol] < intMinValue)
						{
							intFirstZero = intCol;
							intMinValue = arDif[intCol];
						}
					}
					intIndex = intFirstZero + 1;
				}
			}
			// The chosen setting, 1-based, is written back to entry 506.
			arRes = m_cUSBComm.SetFlash(506, intIndex.ToString());
			m_cUSBComm.AllowPolling = true;

			//unlock controls
			btnTempOffset.Enabled = true;
		}


		private void ShowControls()
		{
			byte arAngles = m_cHead.AnglesBin;

			// Bits 1, 2 and 4 of AnglesBin stand for angles 1, 2 and 3.
			if ((arAngles & (byte) 1) == 1) chk_A1.Show();
			if ((arAngles & (byte) 2) == 2) chk_A2.Show();
			if ((arAngles & (byte) 4) == 4) chk_A3.Show();
		}

		private void UpdateControls()
		{
			// Go is enabled only while at least one angle is checked, so GetAngles never returns 0
			// from a click.
			if(chk_A1.Checked == true || chk_A2.Checked == true || chk_A3.Checked == true)
				btnGo.Enabled = true;
			else
				btnGo.Enabled = false;		
		}

		/// <summary>
		/// Asks for the standard value of angle 1, 2 or 3 and returns it; 0 is returned for an
		/// empty input or any other angle number, which FactoryCalibration reads as skipping that
		/// angle.
		/// </summary>
		private double GetBAMStandValue(byte bAngle)
		{
			string strBAM;
			string strInput;
			double dblDefValue = 0;
			double dblValue = 0;
			int locationXP, locationYP;
	
	
			if (bAngle == 1)
			{
				// The stored value is tenfold, e.g. 934 becomes a default of 93.4 shown in the
				// input box.
				dblDefValue = Convert.ToDouble(m_intA1BAMdGU) /10;
                strBAM = m_cCulture.GetText("lbl_220004", "Please enter BAM standard value for angle {0}:");
                strBAM = String.Format(strBAM, m_cHead.A1.AngleName);
                strInput = m_cCulture.GetText("lbl_220005", "Input");
				locationXP = Location.X;
				locationYP = Location.Y;
				string tmpInput =  Microsoft.VisualBasic.Interaction.InputBox(strBAM, strInput, dblDefValue.ToString() , locationXP , locationYP);
				if (tmpInput.Length != 0)
				{
					dblValue = Convert.ToDouble(tmpInput);
					// Entry 4 of the control data receives the tenfold value, e.g. input 93.4
					// stores "934"; angles 2 and 3 use entries 5 and 6.
					double dbValue = 10.0 * dblValue;
					m_arCalControl[4] = dbValue.ToString();
				}
				return dblValue;
			}
			else if (bAngle == 2)
			{
				dblDefValue = Convert.ToDouble(m_intA2BAMdGU) /10;
                strBAM = m_cCulture.GetText("lbl_220004", "Please enter BAM standard value for angle {0}:");
                strBAM = String.Format(strBAM, m_cHead.A2.AngleName);
                strInput = m_cCulture.GetText("lbl_220005", "Input");
				locationXP = Location.X;
				locationYP = Location.Y;
				string tmpInput = Microsoft.VisualBasic.Interaction.InputBox(strBAM, strInput, dblDefValue.ToString() , locationXP , locationYP);
				if (tmpInput.Length != 0)
				{
					dblValue = Convert.ToDouble(tmpInput);
					double dbValue = 10.0 * dblValue;
					m_arCalControl[5] = dbValue.ToString();
				}
				return dblValue;
			}
			else if (bAngle == 3)
			{
				dblDefValue = Convert.ToDouble(m_intA3BAMdGU) /10;
                strBAM = m_cCulture.GetText("lbl_220004", "Please enter BAM standard value for angle {0}:");
                strBAM = String.Format(strBAM, m_cHead.A3.AngleName);
                strInput = m_cCulture.GetText("lbl_220005", "Input");
				locationXP = Location.X;
				locationYP = Location.Y;
				string tmpInput =  Microsoft.VisualBasic.Interaction.InputBox(strBAM, strInput, dblDefValue.ToString() , locationXP , locationYP);
				if (tmpInput.Length != 0)
				{
					dblValue = Convert.ToDouble(tmpInput);
					double dbValue = 10.0 * dblValue;
					m_arCalControl[6] = dbValue.ToString();
				}
				return dblValue;
			}
			else
				return dblValue;
		}

		/// <summary>
		/// Asks for and calibrates every angle whose bit is set, in the order 1, 2, 3, then removes
		/// each bit from m_bAnglesToDo even when the angle was skipped.
		/// </summary>
		private void FactoryCalibration(byte bAngles)
		{
			double dbValueA;

			if ((bAngles & 1) == 1)
			{
				dbValueA = GetBAMStandValue(1);

				// A zero value, from an empty input, skips calibration of this angle.
				if (dbValueA != 0)
				{
				Calibrate(1, dbValueA);
				}
				m_bAnglesToDo--;
			}

			if ((bAngles & 2) == 2)
			{
				dbValueA = GetBAMStandValue(2);

				if (dbValueA != 0)
				{
					Calibrate(2, dbValueA);
				}

				m_bAnglesToDo -= 2;
			}

			if ((bAngles & 4) == 4)
			{
				dbValueA = GetBAMStandValue(3);

				if (dbValueA != 0)
				{
					Calibrate(3, dbValueA);
				}

				m_bAnglesToDo -= 4;
			}
		}

		private string[] Calibrate(byte angle, double BAMStandValue)
		{
			string[] arCal = new string[7];
			string[] tmpResAr = new string[10];
			string[] arRes = null;

			string strRangeFactor = "";

			// Example: 93.4 becomes 934; the value is stored and sent at ten times the entered
			// value.
			int intBAMStandValue = Convert.ToInt32(10 * BAMStandValue);
			byte bOffsetInc = 1;
			int intOffset = 3;
			int intEndPoint;

			 // Base of this angle's flash entries: angle 2 gives 200, so entries 225 and 226 are
			 // written.
			 int intRecCommand = 100 * angle;

			string strFactCalSucc = m_cCulture.GetText("lbl_220006", "Factory calibration successfull for angle {0}");
			string strValueDev = m_cCulture.GetText("lbl_005021", "- Deviation to working standard : {0}");

			string strRangeFactWarning = m_cCulture.GetText("lbl_005022", "- Deviation to working calibration {0}%: Please clean standard!");
			string strFactCalFailed = m_cCulture.GetText("lbl_220007", "Factory calibration failed for angle {0}!");

			arCal[0] = Convert.ToString(0);

			switch (angle)
			{
				// bOffsetInc is the angle's bit passed to MeasureValue, and intOffset the index of
				// the angle's value in the measurement result.
				case 1: bOffsetInc = 1; intOffset = 3; break;
				case 2: bOffsetInc = 2; intOffset = 5; break;
				case 3: bOffsetInc = 4; intOffset = 7; break;
			}

			//API : 
			m_cal_resAx = m_cCalMng.MakeFactCalibration(angle, intBAMStandValue);

			// A failed factory calibration is retried once; a second failure restores the backup
			// factory data, reports the error and throws the exit exception that makes btnGo_Click
			// close the form.
			if (Convert.ToDouble(m_cal_resAx[0]) != 0)
			{
				m_cal_resAx = m_cCalMng.MakeFactCalibration(angle, intBAMStandValue);

				if (Convert.ToDouble(m_cal_resAx[0]) != 0)
				{
					m_cCalMng.RestoreCalFactData(angle, m_cBackupHead);
					mobjExceptionHandler.ReportTheException(null, ClassCode,
						"100210", "100210", "100210", "100210", lorsaTecExceptionHandler.ReportMode.ShowMessage, false);
                    
                    throw new lorsaTecExitException();
				}
			}

			//API
			tmpResAr = m_cUSBComm.MeasureValue(bOffsetInc, 1, 1);
			//API
            arRes = m_cUSBComm.SetFlash(intRecCommand + 25, intBAMStandValue.ToString());
            
            // A status field of "0" from the device aborts this angle; arCal[0] then carries the
            // flash entry number that was being written.
            if (arRes[2] == "0")
            {
                intEndPoint = intRecCommand + 25;
                arCal[0] = intEndPoint.ToString();
                return AbortCalibration(angle, arCal);
            }
            
            //API
			arCal = m_cCalMng.MakeCalibration(angle, m_arCalControl, 0, false, false);
            //API
            tmpResAr = m_cUSBComm.MeasureValue(bOffsetInc, 1, 1);

			// After the checks above, element 0 of the factory result is zero whenever this line
			// is reached, so this branch always runs.
			if(Convert.ToDouble(m_cal_resAx[0]) == 0)
			{
				//Continue the calibration when head is on the standard:
				string strPleaseReplace = m_cCulture.GetText("lbl_220009", "Please place measuring head on its corresponding working standard!");
				string strAttention = m_cCulture.GetText("lbl_501004", " Attention!");
				MessageBox.Show(strPleaseReplace, strAttention, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

				// Blocks until the head reports it sits on its standard.
				CheckIsOnStandard();

				int intValueChecker = 0;
				int intPointzz = 1;
				// Takes intPointzz readings 100 ms apart and averages them; with intPointzz at 1 a
				// single reading is used.
				for(int counter=0; counter<intPointzz; counter++)
				{
					tmpResAr = m_cUSBComm.MeasureValue(bOffsetInc, 1, 1);
					//Click other button
					if(tmpResAr[2] == "0")
					{
						// A status of "0" in the reading aborts with end point 1 instead of a
						// flash entry number.
						intEndPoint = 1;
						arCal[0] = intEndPoint.ToString();
						return AbortCalibration(angle, arCal);
					}
					
					System.Threading.Thread.Sleep(100);
                    intValueChecker += Convert.ToInt32(tmpResAr[intOffset]);
				}

				intValueChecker /= intPointzz;
			
				//API
			    arRes = m_cUSBComm.SetFlash(intRecCommand + 25, intValueChecker.ToString());
			
				if (arRes[2] == "0")
				{
					intEndPoint = intRecCommand + 25;
					arCal[0] = intEndPoint.ToString();
					return AbortCalibration(angle, arCal);
				}
			    //API
                arRes = m_cUSBComm.SetFlash(intRecCommand + 26, intValueChecker.ToString());
			
				if (arRes[2] == "0")
				{
					intEndPoint = intRecCommand + 25;
					arCal[0] = intEndPoint.ToString();
					return AbortCalibration(angle, arCal);
				}

				// Replaces the entered value with the measured one, e.g. angle 2 writes entry 5,
				// before the second MakeCalibration call reads the control data.
				m_arCalControl[3 + angle] = intValueChecker.ToString();

				//API
				arCal = m_cCalMng.MakeCalibration(angle, m_arCalControl, 0, false, true);

				// A calibration result with element 0 or 1 other than zero is retried once before
				// the angle is aborted.
				if(Convert.ToDouble(arCal[0]) != 0 || Convert.ToDouble(arCal[1]) != 0)
				{
					arCal = m_cCalMng.MakeCalibration(angle, m_arCalControl, 0, false, true);
				}
				if(Convert.ToDouble(arCal[0]) != 0 || Convert.ToDouble(arCal[1]) != 0)
				{
					AbortCalibration(angle, arCal);
				}
                else
                {
                    // Only a successful result is stored and followed by the range factor update
                    // and the summary dialog.
                    m_cCalMng.UpdateCalData(angle, m_arCalControl, arCal);

                    double dblFactor = m_cCalMng.SetRangeFactor(angle, Convert.ToInt32(arCal[4])); //Update the range factor

                    // A returned factor of 122 is shown as "Error !", and the factory data is then
                    // not copied into the object.
                    if (dblFactor == 122)
                    {
					    strRangeFactor = "Error !";
                    }
                    else
                    {
                        strRangeFactor = dblFactor.ToString();
                        m_cCalMng.CalFactDataToObject(angle);
                    }

					ShowCalFactSummary(angle, m_cal_resAx, arCal, strRangeFactor);
				}
			}
			return arCal;
		}

		/// <summary>
		/// A failed calibration of the angle: its values in memory, then the device flash, then
		/// the factory calibration data are restored from the backup, and the user is told.
		/// </summary>
		private string[] AbortCalibration(byte angle, string[] arCal)
		{
			string strAngle = "";
			if (angle == 1)
			{
				m_cHead.A1.CopyValues(m_cBackupHead.A1);
				strAngle = m_cHead.A1.AngleName;
			}
			else if (angle == 2)
			{
				m_cHead.A2.CopyValues(m_cBackupHead.A2);
				strAngle = m_cHead.A2.AngleName;
			}
			else if (angle == 3)
			{
				m_cHead.A3.CopyValues(m_cBackupHead.A3);
				strAngle = m_cHead.A3.AngleName;
			}

			//internal 
			if (m_cCalMng.RestoreFlashData(angle, m_cBackupHead)[0] != "0")
			{
				lorsaTecException objException = new lorsaTecException(100030, 100030, 0, 100210);
				throw objException;
			}
			m_cCalMng.RestoreCalFactData(angle, m_cBackupHead);

			string msg2 = m_cCulture.GetText("lbl_220007", "Factory Calibration on angle {0} failed!");
			msg2 = String.Format(msg2, strAngle);
			string strMsg3 = m_cCulture.GetText("lbl_501004", " Attention!");
			//Messagebox anzeigen
			MessageBox.Show(msg2, strMsg3, MessageBoxButtons.OK, MessageBoxIcon.Warning);
			// The array is returned as passed in, so arCal[0] still holds the end point set by the
			// caller.
			return arCal;
		}

		private void CheckIsOnStandard()
		{
            string strMsg3 = m_cCulture.GetText("lbl_501005", "The glossmeter is not on its corresponding working standard !");
            string strAttention = m_cCulture.GetText("lbl_501004", " Attention!");

			// The event call comes before each check of IsOnStd, and the loop ends only once that
			// flag reads true after such a call.
			m_cUSBComm.GetEvent();

			while (m_cHead.IsOnStd == false)
			{
				// Each failed check shows a warning the user must confirm before the head is
				// polled again.
				MessageBox.Show(strMsg3, strAttention, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				m_cUSBComm.GetEvent();
			}
		}

		/// <summary>
		/// Fills the nine summary fields from the factory result and the calibration result and
		/// shows them in a modal dialog, which is disposed once closed.
		/// </summary>
		private void ShowCalFactSummary(byte angle, string[] calFactData, string[] calData, string strRangeFactor)
		{
			string[] arData = new string[9];
			string header = "";
			if (angle == 1)
			{
				header = m_cHead.A1.AngleName;
			}
			else if (angle == 2)
			{
				header = m_cHead.A2.AngleName;
			}
			else if (angle == 3)
			{
				header = m_cHead.A3.AngleName;
			}

			// Tenfold values are divided back, e.g. "934" becomes 93.4; slope and offset entries
			// of the factory result are copied unchanged.
			double t = Convert.ToDouble(calFactData[4])/10;

			arData[0] = t.ToString();


			t = Convert.ToDouble(calFactData[2])/10;
			arData[1] = t.ToString();
			arData[2] = calFactData[3];//Slope
			arData[3] = strRangeFactor;//RangeFactor
			arData[4] = calFactData[5];//Offset

			// Entries 5 to 8 come from the calibration result; entries 4, 2 and 6 are divided by
			// 10 and entry 3 is copied.
			t = Convert.ToDouble(calData[4])/10;
			arData[5] = t.ToString();


			t = Convert.ToDouble(calData[2])/10;

			arData[6] = t.ToString();
			arData[7] = calData[3];

			t = Convert.ToDouble(calData[6]) / 10;


			arData[8] = t.ToString();//Offset

			lorsaTecFactCalSummary objcZEFactCalSummary = new lorsaTecFactCalSummary(header, arData);
			objcZEFactCalSummary.ShowDialog();

			objcZEFactCalSummary.Dispose();
			
		}

		/// <summary>
		/// Builds the angle bit mask from the checkboxes: 1 for angle 1, 2 for angle 2, 4 for angle
		/// 3, e.g. angles 2 and 3 give 6.
		/// </summary>
		private byte GetAngles()
		{
			byte intAngles = 0;

			if (chk_A1.Checked == true) intAngles++;
			if (chk_A2.Checked == true) intAngles += 2;
			if (chk_A3.Checked == true) intAngles += 4;

			return intAngles;
		}
        #endregion

    }
}
