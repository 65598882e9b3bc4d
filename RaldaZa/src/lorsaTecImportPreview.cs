/*
 * Shows a dialog whose grid is bound to the "MeasurementInfo" member of a caller-supplied report
 * data object, then shapes that grid for display. The constructor stores the report data, an angle
 * bitmask string and a geometry code, takes the global culture object, translates the form text
 * and binds the grid. Binding raises InitializeLayout, which styles, orders, hides and captions
 * columns, showing only the angle value columns whose bit is set. InitializeRow then expands each
 * row and, on measurement bands, hides angle cells equal to -1.0 and right-aligns the rest through
 * the shared "NoRanges" appearance.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;

namespace RaldaZa
{
	public class lorsaTecImportPreview : System.Windows.Forms.Form
	{
		 

		#region Private Variables
		/// <summary>
		/// Used both as the data member passed to SetDataBinding and as the band key checked by the
		/// layout and row handlers, so the two stay in step.
		/// </summary>
		private const string MEASUREMENT = "MeasurementInfo";
		private Infragistics.Win.UltraWinGrid.UltraGrid ultraGrid1;
		private Infragistics.Win.Misc.UltraButton btnClose;

		/// <summary>
		/// Must be assigned before SetLanguage and before binding, because both SetLanguage and the
		/// column setup call GetText on it.
		/// </summary>
		private DordaVik.lorsaTecCulture mobjCulture;
		private DordaVik.ReportData mobjReportData = new DordaVik.ReportData();
		private System.ComponentModel.Container components = null;
		private string ClassCode ="246";
		/// <summary>
		/// Text form of a byte bitmask, parsed with Convert.ToByte in GridSetMeasurementCols; bit 1
		/// shows angle 1, bit 2 angle 2 and bit 4 angle 3. A value above 255 makes Convert.ToByte
		/// throw an OverflowException.
		/// </summary>
		private string mstrAnglesBin = "";
		/// <summary>
		/// Passed to ReadAnglesData, which fills the three label prefixes placed in front of the
		/// angle column captions.
		/// </summary>
		private string mstrGeometryCode = "";
		#endregion

		#region Private Methods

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
			Infragistics.Win.Appearance wgeatAppearance = new Infragistics.Win.Appearance();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(lorsaTecImportPreview));
			this.ultraGrid1 = new Infragistics.Win.UltraWinGrid.UltraGrid();
			this.btnClose = new Infragistics.Win.Misc.UltraButton();
			((System.ComponentModel.ISupportInitialize)(this.ultraGrid1)).BeginInit();
			this.SuspendLayout();
			// ultraGrid1
			wgeatAppearance.BackColor2 = System.Drawing.Color.LightSkyBlue;
			this.ultraGrid1.DisplayLayout.Appearance = wgeatAppearance;
			this.ultraGrid1.Dock = System.Windows.Forms.DockStyle.Top;
			this.ultraGrid1.Location = new System.Drawing.Point(0, 0);
			this.ultraGrid1.Name = "ultraGrid1";
			this.ultraGrid1.Size = new System.Drawing.Size(562, 320);
			this.ultraGrid1.TabIndex = 1;
			this.ultraGrid1.InitializeRow += new Infragistics.Win.UltraWinGrid.InitializeRowEventHandler(this.ultraGrid1_InitializeRow);
			this.ultraGrid1.InitializeLayout += new Infragistics.Win.UltraWinGrid.InitializeLayoutEventHandler(this.ultraGrid1_InitializeLayout);
			// btnClose
			this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnClose.ButtonStyle = Infragistics.Win.UIElementButtonStyle.WindowsXPCommandButton;
			this.btnClose.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnClose.Location = new System.Drawing.Point(458, 344);
			this.btnClose.Name = "btnClose";
			this.btnClose.Size = new System.Drawing.Size(88, 25);
			this.btnClose.TabIndex = 23;
			this.btnClose.Text = "Close";
			this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
			// lorsaTecImportPreview
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(562, 381);
			this.Controls.Add(this.btnClose);
			this.Controls.Add(this.ultraGrid1);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximumSize = new System.Drawing.Size(570, 408);
			this.MinimumSize = new System.Drawing.Size(570, 408);
			this.Name = "lorsaTecImportPreview";
			this.ShowInTaskbar = false;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "lorsaTecImportPreview";
			((System.ComponentModel.ISupportInitialize)(this.ultraGrid1)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		#region SetLanguage
		/// <summary>
		/// Runs after InitializeComponent, so the culture text replaces the designer's title and
		/// "Close" caption.
		/// </summary>
		private void SetLanguage()
		{
			this.Text = this.mobjCulture.GetText("lbl_244011",""); // Import
			this.btnClose.Text = this.mobjCulture.GetText("lbl_230004","");			
		}
		#endregion
		#region Grid Events
		private void ultraGrid1_InitializeLayout(object sender, Infragistics.Win.UltraWinGrid.InitializeLayoutEventArgs e)
		{
			// Resetting the layout and clearing the named appearances means every layout pass
			// starts from defaults, so the "NoRanges" entry added below starts from an empty
			// collection.
			this.ultraGrid1.ResetDisplayLayout();
			e.Layout.Appearances.Clear();

			Infragistics.Win.UltraWinGrid.UltraGridOverride wgeatOverride;
			wgeatOverride = e.Layout.Override;
			//apply these overrides to the layout override for cell appearance.

			wgeatOverride.CellAppearance.TextHAlign = Infragistics.Win.HAlign.Center;
			// These override defaults apply to every band: centered cell text, one pixel of
			// padding and no automatic column sizing.
			wgeatOverride.CellPadding = 1;
			wgeatOverride.ColumnAutoSizeMode = Infragistics.Win.UltraWinGrid.ColumnAutoSizeMode.None;

			// InitializeRow assigns this appearance to each visible angle value cell; its right
			// alignment replaces the centered default for those cells.
			e.Layout.Appearances.Add("NoRanges");
			e.Layout.Appearances["NoRanges"].ForeColor = Color.Black;
			e.Layout.Appearances["NoRanges"].BackColor = Color.WhiteSmoke;
			e.Layout.Appearances["NoRanges"].TextHAlign = Infragistics.Win.HAlign.Right;						
			// Column setup only runs when the root band is the measurement table, which is what
			// the constructor binds.
			if(e.Layout.Bands[0].Key.ToString()== MEASUREMENT) 
			{
				this.GridSetMeasurementCols(e.Layout.Bands[MEASUREMENT].Columns);	
			}
		}
		/// <summary>
		/// Looks up every column by its fixed key, so the bound table must contain all of these
		/// column names.
		/// </summary>
		private void GridSetMeasurementCols(ColumnsCollection cols)
		{
		
			byte iAngles = 0;
			string set1 =  "";
			string set2 =  "";
			string set3 =  "";
			
			

			cols["DateStmp"].Header.Appearance.BackColor = Color.LightSteelBlue;
			cols["TimeStmp"].Header.Appearance.BackColor = Color.LightSteelBlue;
			cols["Grp"].Header.Appearance.BackColor = Color.LightSteelBlue;
			cols["SampleName"].Header.Appearance.BackColor = Color.LightSteelBlue;
			cols["Remark"].Header.Appearance.BackColor = Color.LightSteelBlue;
			cols["GrpSeed"].Header.Appearance.BackColor = Color.LightSteelBlue;

			cols["A1Value"].Header.Appearance.BackColor = Color.LightSteelBlue;
			cols["A1UpperRange"].Header.Appearance.BackColor = Color.LightSteelBlue;
			cols["A1MidRange"].Header.Appearance.BackColor = Color.LightSteelBlue;
			cols["A1LowerRange"].Header.Appearance.BackColor = Color.LightSteelBlue;

			cols["A2Value"].Header.Appearance.BackColor = Color.LightSteelBlue;
			cols["A2UpperRange"].Header.Appearance.BackColor = Color.LightSteelBlue;
			cols["A2MidRange"].Header.Appearance.BackColor = Color.LightSteelBlue;
			cols["A2LowerRange"].Header.Appearance.BackColor = Color.LightSteelBlue;

			cols["A3Value"].Header.Appearance.BackColor = Color.LightSteelBlue;
			cols["A3UpperRange"].Header.Appearance.BackColor = Color.LightSteelBlue;
			cols["A3MidRange"].Header.Appearance.BackColor = Color.LightSteelBlue;
			cols["A3LowerRange"].Header.Appearance.BackColor = Color.LightSteelBlue;
			
			// The descriptive columns and all angle value and range columns are set to AllowEdit.
			cols["DateStmp"].CellActivation = Activation.AllowEdit;
			cols["TimeStmp"].CellActivation = Activation.AllowEdit;
			cols["Grp"].CellActivation = Activation.AllowEdit;
			cols["SampleName"].CellActivation = Activation.AllowEdit;
			cols["Remark"].CellActivation = Activation.AllowEdit;
			cols["GrpSeed"].CellActivation = Activation.AllowEdit;
			
			cols["A1Value"].CellActivation = Activation.AllowEdit;
			cols["A1UpperRange"].CellActivation = Activation.AllowEdit;
			cols["A1MidRange"].CellActivation = Activation.AllowEdit;
			cols["A1LowerRange"].CellActivation = Activation.AllowEdit;

			cols["A2Value"].CellActivation = Activation.AllowEdit;
			cols["A2UpperRange"].CellActivation = Activation.AllowEdit;
			cols["A2MidRange"].CellActivation = Activation.AllowEdit;
			cols["A2LowerRange"].CellActivation = Activation.AllowEdit;

			cols["A3Value"].CellActivation = Activation.AllowEdit;
			cols["A3UpperRange"].CellActivation = Activation.AllowEdit;
			cols["A3MidRange"].CellActivation = Activation.AllowEdit;
			cols["A3LowerRange"].CellActivation = Activation.AllowEdit;

			
			cols["A1Standard"].Hidden = true;
			cols["A2Standard"].Hidden = true;
			cols["A3Standard"].Hidden = true;

			cols["ID"].Hidden = true;
			cols["SequenceID"].Hidden = true;
			// Grp, SampleName and Remark get a header color and edit rights above but are hidden
			// here.
			cols["Grp"].Hidden = true;
			cols["SampleName"].Hidden = true;
			cols["Remark"].Hidden = true;

			cols["A1UpperRange"].Hidden = true;
			cols["A1MidRange"].Hidden = true;
			cols["A1LowerRange"].Hidden = true;

			cols["A2UpperRange"].Hidden = true;
			cols["A2MidRange"].Hidden = true;
			cols["A2LowerRange"].Hidden = true;

			cols["A3UpperRange"].Hidden = true;
			cols["A3MidRange"].Hidden = true;
			cols["A3LowerRange"].Hidden = true;


			// iPos counts up from 0, giving GrpSeed 0, DateStmp 1, TimeStmp 2, A1Value to A3Value
			// 3 to 5, Grp 6, the nine range columns 7 to 15, SampleName 16 and Remark 17.
			int iPos =0;
			cols["GrpSeed"].Header.VisiblePosition = iPos++;
			cols["DateStmp"].Header.VisiblePosition = iPos++;
			cols["TimeStmp"].Header.VisiblePosition = iPos++;
			cols["A1Value"].Header.VisiblePosition = iPos++;
			cols["A2Value"].Header.VisiblePosition = iPos++;
			cols["A3Value"].Header.VisiblePosition = iPos++;
			cols["Grp"].Header.VisiblePosition = iPos++;
			
			cols["A1UpperRange"].Header.VisiblePosition = iPos++;
			cols["A1MidRange"].Header.VisiblePosition = iPos++;
			cols["A1LowerRange"].Header.VisiblePosition = iPos++;

			cols["A2UpperRange"].Header.VisiblePosition = iPos++;
			cols["A2MidRange"].Header.VisiblePosition = iPos++;
			cols["A2LowerRange"].Header.VisiblePosition = iPos++;

			cols["A3UpperRange"].Header.VisiblePosition = iPos++;
			cols["A3MidRange"].Header.VisiblePosition = iPos++;
			cols["A3LowerRange"].Header.VisiblePosition = iPos++;

			cols["SampleName"].Header.VisiblePosition = iPos++;
			cols["Remark"].Header.VisiblePosition = iPos++;


            // Each caption comes from the culture lookup by column key, with the English text as
            // the second argument.
            cols["DateStmp"].Header.Caption = mobjCulture.GetText("DateStmp", "Date of Measurement");
            cols["TimeStmp"].Header.Caption = mobjCulture.GetText("TimeStmp", "Time of Measurement");
            cols["Grp"].Header.Caption = mobjCulture.GetText("Grp", "Group");
            cols["SampleName"].Header.Caption = mobjCulture.GetText("SampleName", "Name of Sample");
            cols["Remark"].Header.Caption = mobjCulture.GetText("Remark", "Remarks");
            cols["GrpSeed"].Header.Caption = mobjCulture.GetText("GrpSeed", "No");

            // Example: "6" is binary 110, so bit 1 is clear and A1Value stays hidden, while
            // A2Value and A3Value are shown with their captions.
            iAngles = Convert.ToByte(mstrAnglesBin);
            // set1, set2 and set3 arrive empty and are filled by reference; each becomes the
            // prefix of the matching angle caption below.
            DordaVik.ZEUtility.GlobalHeads.ReadAnglesData(mstrGeometryCode, ref set1, ref set2, ref set3);
            // Each branch sets Hidden both ways, so the bitmask alone decides whether each angle
            // value column is visible.
            if ((iAngles & 1) == 1)
            {
                cols["A1Value"].Hidden = false;
                cols["A1Value"].Header.Caption = set1 + " " + mobjCulture.GetText("A1Value", "Angle 1 Measurement");
            }
            else
            {
                cols["A1Value"].Hidden = true;
            }
            if ((iAngles & 2) == 2)
            {
                cols["A2Value"].Hidden = false;
                cols["A2Value"].Header.Caption = set2 + " " + mobjCulture.GetText("A2Value", "Angle 2 Measurement");
            }
            else
            {
                cols["A2Value"].Hidden = true;
            }
            if ((iAngles & 4) == 4)
            {
                cols["A3Value"].Hidden = false;
                cols["A3Value"].Header.Caption = set3 + " " + mobjCulture.GetText("A3Value", "Angle 3 Measurement");
            }
            else
            {
                cols["A3Value"].Hidden = true;
            }

        }

		/// <summary>
		/// Runs for every row in every band; expanding each row shows any child rows beneath it.
		/// </summary>
		private void ultraGrid1_InitializeRow(object sender, Infragistics.Win.UltraWinGrid.InitializeRowEventArgs e)
		{
			
			e.Row.Expanded = true;

			// Rows from bands other than MeasurementInfo and "SequenceMeasurement" stop here,
			// after being expanded.
			string stband = e.Row.Band.Key; 
			if(stband != MEASUREMENT && stband != "SequenceMeasurement") 
			{
				return;
			}

			
			UltraGridCell cell;
			double upp,low,measure;
			cell  = e.Row.Cells["A1Value"];
			upp = Convert.ToDouble(e.Row.Cells["A1UpperRange"].Value.ToString());
			low = Convert.ToDouble(e.Row.Cells["A1LowerRange"].Value.ToString());
			measure = Convert.ToDouble(cell.Value.ToString());
			// An exact comparison: only a value equal to -1.0 hides the cell and clears its
			// background; any other value gets the shared "NoRanges" appearance.
			if(measure == -1.0)
			{
				cell.Hidden = true;
				cell.Appearance.BackColor = Color.Transparent;
			}
			else 
				cell.Appearance = this.ultraGrid1.DisplayLayout.Appearances[ "NoRanges"];
			// Angle 2 follows the same steps as angle 1, using its own value and range columns.
			cell  = e.Row.Cells["A2Value"];
			upp = Convert.ToDouble(e.Row.Cells["A2UpperRange"].Value.ToString());
			low = Convert.ToDouble(e.Row.Cells["A2LowerRange"].Value.ToString());
			measure = Convert.ToDouble(cell.Value.ToString());
			if(measure == -1.0)
			{
				cell.Hidden = true;
				cell.Appearance.BackColor = Color.Transparent;
			}
			else 
				cell.Appearance = this.ultraGrid1.DisplayLayout.Appearances[ "NoRanges"];
			// Angle 3 follows the same steps, using the A3 columns.
			cell  = e.Row.Cells["A3Value"];
			upp = Convert.ToDouble(e.Row.Cells["A3UpperRange"].Value.ToString());
			low = Convert.ToDouble(e.Row.Cells["A3LowerRange"].Value.ToString());
			measure = Convert.ToDouble(cell.Value.ToString());
			if(measure == -1.0)
			{
				cell.Hidden = true;
				cell.Appearance.BackColor = Color.Transparent;
			}
			else 
				cell.Appearance = this.ultraGrid1.DisplayLayout.Appearances[ "NoRanges"];
		


		}
		#endregion
		#endregion

		#region Constructor Code

        /// <summary>
        /// The three stored values must be set before SetDataBinding, since binding raises
        /// InitializeLayout, which reads the angle bitmask and geometry code.
        /// </summary>
        public lorsaTecImportPreview(DordaVik.ReportData reportData, string AnglesBin, string GeometryCode)
		{
					
			// Required for Windows Form Designer support
			InitializeComponent();
			this.mobjReportData = reportData;
			this.mstrAnglesBin = AnglesBin;
			this.mstrGeometryCode = GeometryCode;
			mobjCulture = DordaVik.ZEUtility.GlobalCulture;
			// Set default language
			SetLanguage();
            // Binds the grid to the MeasurementInfo member of the report data; this is the step
            // that raises the layout and row events above.
            this.ultraGrid1.SetDataBinding(this.mobjReportData, MEASUREMENT);
			
		}
		#endregion

		
		
		private void btnClose_Click(object sender, System.EventArgs e)
		{
		}

	}

}	
