/*
 * Shows a measuring head's data set in a hierarchical grid and exports the grid to an Excel file
 * the user picks. A caller must assign Head before the form loads, because Load binds the grid to
 * that data set's MeasuringHead table; UltraGridSetDataBinding rebinds it after the head is
 * replaced. The layout handler captions bands 1 to 5 from the active head captured in the
 * constructor and hides their ID columns, while every row is expanded as it initializes. The
 * export button checks the chosen folder, writes the file through ExportToExcel, then either
 * confirms the export or opens the file, depending on the checkbox.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using ZenviNex;
using DordaVik;
using Infragistics.Win.UltraWinGrid;


using System.IO;
using System.Diagnostics;

namespace RaldaZa
{
	/// <summary>
	/// Summary description for lorsaTecDeviceReport.
	/// </summary>
	public class lorsaTecDeviceReport : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Panel panel1;
		private Infragistics.Win.UltraWinGrid.UltraGrid ultraGrid1;
		private Infragistics.Win.Misc.UltraButton btnExport;
		private System.Windows.Forms.CheckBox chkOpenExcel;
		private Infragistics.Win.Misc.UltraButton btnCancel;
		private System.Windows.Forms.SaveFileDialog saveFileDialog1;
		private System.ComponentModel.Container components = null;

		private Infragistics.Win.UltraWinGrid.ExcelExport.UltraGridExcelExporter ultraGridExcelExporter1;

		/// <summary>
		/// Bound data set for the grid; it stays null until Head is set, and Load and
		/// UltraGridSetDataBinding both dereference it.
		/// </summary>
		private DordaVik.Head mdsHead;
		private DordaVik.lorsaTecCulture mobjCulture;
		/// <summary>
		/// Captured once in the constructor, so band captions reflect the head that was active when
		/// the form was created.
		/// </summary>
		private ZenviNex.lorsaTecHead m_cHead;
		/// <summary>
		/// Identifies this form in reports sent to the global exception handler.
		/// </summary>
		private string ClassCode = "242";

		/// <summary>
		/// Filled in Load with the Personal folder path plus "\Export.xls" and handed to the save
		/// dialog as its InitialDirectory.
		/// </summary>
		private string strInitialDirectory="";


		#region Constructors
		public lorsaTecDeviceReport()
		{
			InitializeComponent();

			// Culture and active head come from global state, so the form depends on ZEUtility
			// being initialized before construction.
			mobjCulture = ZEUtility.GlobalCulture;
			m_cHead = ZEUtility.GlobalHeads.ActiveHead;
		}
		#endregion

		#region Windows Form Designer generated code
		
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
			this.panel1 = new System.Windows.Forms.Panel();
			this.btnCancel = new Infragistics.Win.Misc.UltraButton();
			this.chkOpenExcel = new System.Windows.Forms.CheckBox();
			this.btnExport = new Infragistics.Win.Misc.UltraButton();
			this.ultraGrid1 = new Infragistics.Win.UltraWinGrid.UltraGrid();
			this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
			this.ultraGridExcelExporter1 = new Infragistics.Win.UltraWinGrid.ExcelExport.UltraGridExcelExporter();
			this.panel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.ultraGrid1)).BeginInit();
			this.SuspendLayout();
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.btnCancel);
			this.panel1.Controls.Add(this.chkOpenExcel);
			this.panel1.Controls.Add(this.btnExport);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panel1.Location = new System.Drawing.Point(0, 533);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(552, 64);
			this.panel1.TabIndex = 0;
			// 
			// btnCancel
			// 
			this.btnCancel.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Office2003Button;
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(440, 16);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(96, 32);
			this.btnCancel.TabIndex = 55;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// chkOpenExcel
			// 
			this.chkOpenExcel.Checked = true;
			this.chkOpenExcel.CheckState = System.Windows.Forms.CheckState.Checked;
			this.chkOpenExcel.Location = new System.Drawing.Point(128, 16);
			this.chkOpenExcel.Name = "chkOpenExcel";
			this.chkOpenExcel.Size = new System.Drawing.Size(164, 29);
			this.chkOpenExcel.TabIndex = 12;
			this.chkOpenExcel.Text = "Open Excel after export";
			// 
			// btnExport
			// 
			this.btnExport.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Office2003Button;
			this.btnExport.Location = new System.Drawing.Point(320, 16);
			this.btnExport.Name = "btnExport";
			this.btnExport.Size = new System.Drawing.Size(96, 32);
			this.btnExport.TabIndex = 11;
			this.btnExport.Text = "Export Excel...";
			this.btnExport.Click += new System.EventHandler(this.btnExport_Click);
			// 
			// ultraGrid1
			// 
			this.ultraGrid1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.ultraGrid1.Location = new System.Drawing.Point(0, 0);
			this.ultraGrid1.Name = "ultraGrid1";
			this.ultraGrid1.Size = new System.Drawing.Size(552, 533);
			this.ultraGrid1.TabIndex = 1;
			this.ultraGrid1.Text = "ultraGrid1";
			this.ultraGrid1.InitializeRow += new Infragistics.Win.UltraWinGrid.InitializeRowEventHandler(this.ultraGrid1_InitializeRow);
			this.ultraGrid1.InitializeLayout += new Infragistics.Win.UltraWinGrid.InitializeLayoutEventHandler(this.ultraGrid1_InitializeLayout);
			// 
			// lorsaTecDeviceReport
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(552, 597);
			this.Controls.Add(this.ultraGrid1);
			this.Controls.Add(this.panel1);
			this.Name = "lorsaTecDeviceReport";
			this.Text = "lorsaTecDeviceReport";
			this.Load += new System.EventHandler(this.lorsaTecDeviceReport_Load);
			this.panel1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.ultraGrid1)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		#region Languages
		/// <summary>
		/// Set the languages into the GUI
		/// </summary>
		private void SetLanguage()
		{
            // Keys are concatenated from the "lbl_" prefix, this form's text group "230" and a
            // suffix, giving for example "lbl_230000" for the window title.
            this.Text = this.mobjCulture.GetText("lbl_"+"230"+"000", "");
            this.btnCancel.Text = this.mobjCulture.GetText("lbl_"+"230"+"004", "");
            this.btnExport.Text = this.mobjCulture.GetText("lbl_"+"230"+"005", "");
            this.chkOpenExcel.Text = this.mobjCulture.GetText("lbl_"+"230"+"014", "");

		}
		#endregion

		#region Setting
		/// <summary>
		/// When loading the Form set the languages and Head Data into the Form
		/// </summary>
		private void lorsaTecDeviceReport_Load(object sender, System.EventArgs e)
		{
			// Texts are localized before the grid is bound.
			SetLanguage();

			strInitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "\\Export.xls";
			//
			// Set the Grid for the Head which is changed from the file selection
			//
			ultraGrid1.SetDataBinding(mdsHead, mdsHead.MeasuringHead.TableName);
		}
		#endregion

		#region Public
		/// <summary>
		/// Export the data to excel.
		/// </summary>
		/// <param name="File">Path and filename of the Excel table</param>
		public void ExportToExcel(string File)
		{
			try
			{
				// Writes the grid as currently laid out, so hidden ID columns and band captions
				// set in InitializeLayout shape the file.
				ultraGridExcelExporter1.Export(ultraGrid1, File);

				// The confirmation appears only when Excel is not opened, because btnExport_Click
				// opens the file itself when the box is checked.
				if (!chkOpenExcel.Checked)
				{
					MessageBox.Show(mobjCulture.GetText("lbl_"+"230"+"010", 
														""), "", 
														MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				}
			}
			catch (IOException)
			{
				// IO failures get a localized message instead of going to the global handler.
				MessageBox.Show(mobjCulture.GetText("lbl_"+"230"+"011", 
														""), 
														"", MessageBoxButtons.OK, 
														MessageBoxIcon.Exclamation);
			}
			catch (Exception Ex)
			{
				// Non-critical exceptions are reported with code 100020 and a false final flag;
				// critical ones use 101010 throughout and a true flag.
				if(!ZEUtility.GlobalExceptionHandler.IsCriticalException(Ex))
				{
					ZEUtility.GlobalExceptionHandler.ReportTheException(Ex, this.ClassCode, "100020",
																		"100020", "000000", "000000",
																		lorsaTecExceptionHandler.ReportMode.ShowMessage, false);
				}
				else
				{
					ZEUtility.GlobalExceptionHandler.ReportTheException(Ex, this.ClassCode, "101010",
						"101010", "101010", "101010", 
						lorsaTecExceptionHandler.ReportMode.ShowMessage, true);
				}
			}
		}

		/// <summary>
		/// Set DataBinding of the Grid to the current Head
		/// </summary>
		public void UltraGridSetDataBinding()
		{
			// Call after assigning a new Head, since the setter alone does not rebind the grid.
			ultraGrid1.SetDataBinding(mdsHead, mdsHead.MeasuringHead.TableName);
		}

		/// <summary>
		/// Set the Head on which the Report is done.
		/// </summary>
		public DordaVik.Head Head
		{
			// Set-only; the value is read when the form loads or on rebinding.
			set { mdsHead = value;}
		}
		#endregion

		#region Event Handler
		/// <summary>
		/// Export the Grid data to Excel.
		/// </summary>
		private void btnExport_Click(object sender, System.EventArgs e)
		{
			string strFile = "";
			//
			// Open up the SaveFileDialog
			//
			saveFileDialog1.Filter = "Excel (*.xls)|*.xls";
			// AddExtension appends ".xls" when the user types a name without an extension.
			saveFileDialog1.InitialDirectory = strInitialDirectory;

			saveFileDialog1.AddExtension = true;
			
			if (saveFileDialog1.ShowDialog() == DialogResult.OK)
			{
				strFile = saveFileDialog1.FileName;
				// Only the folder is checked; the file itself may or may not exist yet.
				string strPath = Path.GetDirectoryName(strFile);
				//
				// Test if the directory exists on the place
				//
				if(Directory.Exists(strPath))
				{
					//
					// If there exist the directory export the Excel file
					//
					ExportToExcel(strFile);

					if(chkOpenExcel.Checked == true)
					{
						//
						// Start the new Excel work sheet with the exported data
						//
						try
						{
							// Starting a document path opens it with the program registered for
							// its extension.
							System.Diagnostics.Process.Start(strFile);
						}
						catch(Exception Ex)
						{
							if(!ZEUtility.GlobalExceptionHandler.IsCriticalException(Ex))
							{
								ZEUtility.GlobalExceptionHandler.ReportTheException(Ex, this.ClassCode, "100020",
									"100020", "000000", "000000",
									lorsaTecExceptionHandler.ReportMode.ShowMessage, false);
							}
							else
							{
								ZEUtility.GlobalExceptionHandler.ReportTheException(Ex, this.ClassCode, "101010",
									"101010", "101010", "101010", 
									lorsaTecExceptionHandler.ReportMode.ShowMessage, true);
							}
						}
					}
				}
				else
				{
					//
					// Tell the user that the directory does not exist
					//
					MessageBox.Show(mobjCulture.GetText("lbl_"+"230"+"013", 
																																		""), "", 
																																		MessageBoxButtons.OK, 
																																		MessageBoxIcon.Exclamation);
				}
			}
		}

		/// <summary>
		/// Closing relies on btnCancel's DialogResult being Cancel when the form is shown modally.
		/// </summary>
		private void btnCancel_Click(object sender, System.EventArgs e)
		{
		}

		private void ultraGrid1_InitializeRow(object sender, Infragistics.Win.UltraWinGrid.InitializeRowEventArgs e)
		{
			// Expanding each row as it initializes keeps the child bands visible on screen.
			e.Row.Expanded = true;
		}

		private void ultraGrid1_InitializeLayout(object sender, Infragistics.Win.UltraWinGrid.InitializeLayoutEventArgs e)
		{
			//
			// Set the HeadLines of the Grid Bands
			//
			e.Layout.Bands[1].HeaderVisible = true;
			// The bound data set must provide bands 1 to 5, each with an ID column, for these
			// indexers and the hiding below; band 1 gets a caption such as "Customer: X     Serial
			// Nr.: 7".
			e.Layout.Bands[1].Header.Caption = "Customer: " + m_cHead.Customer + "     " + "Serial Nr.: " + m_cHead.SerialID;

			e.Layout.Bands[2].HeaderVisible = true;
			e.Layout.Bands[2].Header.Caption = "Angle: " + m_cHead.A1.AngleName;

			e.Layout.Bands[3].HeaderVisible = true;
			e.Layout.Bands[3].Header.Caption = "Angle: " + m_cHead.A2.AngleName;

			e.Layout.Bands[4].HeaderVisible = true;
			e.Layout.Bands[4].Header.Caption = "Angle: " + m_cHead.A3.AngleName;

			e.Layout.Bands[5].HeaderVisible = true;
			e.Layout.Bands[5].Header.Caption = "Software";



			//
			// Set with of the column in the grid
			//
			e.Layout.Override.DefaultColWidth = 210;

			//
			// Hide the ID columns in the grid
			//
			e.Layout.Bands[1].Columns["ID"].Hidden = true;
			// Each child band's ID column is hidden the same way as band 1's.
			e.Layout.Bands[2].Columns["ID"].Hidden = true;
			e.Layout.Bands[3].Columns["ID"].Hidden = true;
			e.Layout.Bands[4].Columns["ID"].Hidden = true;
			e.Layout.Bands[5].Columns["ID"].Hidden = true;
		}
		#endregion
	}
}
