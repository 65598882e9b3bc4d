/*
 * A Windows Forms user control that shows one measurement as a large number beside a panel of
 * statistics for the current row: count, single value, average, difference, min, max and standard
 * deviation. The caller first sets the write-only properties (data view, statistics table, angle
 * designator, display style, captions) and then calls UpdateValueValues. That method finds a row
 * index and hands it to CalcSatistics, which reads the row and the statistics table, fills the
 * labels, picks the background colour through SetBgColor and reapplies the font. The Resize
 * handler and CalcSatistics share mfltFontSize and the favourite flag through SetValueFont.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using DordaVik;


namespace DallaLio {
	/// <summary>
	/// Summary description for lorsaTecValue.
	/// </summary>
	public class lorsaTecValue : System.Windows.Forms.UserControl {
		private const string ClassCode = "504";
		private System.Windows.Forms.Label lblMin;
		private System.Windows.Forms.Label lblMax;
		private System.Windows.Forms.Label lblCount;
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// CalcSatistics overwrites the range and reference fields from the current row, and
		/// SetBgColor reads the range fields.
		/// </summary>
		private double mdblLowerRange = 0;
		private double mdblUpperRange = 0;
		private double mdblReference = 0;
		private bool mblnShowUpperAndLowerRange = false;
		private bool mblnIsFavorite = false;
		private bool mblnShowFavorite = false;
		private double mdblUpperFavorite;
		private double mdblLowerFavorite;
		private double mdblSingleValue;
		private double mdblAverage;
		private double mdblDifference;
		private double mdblBigNumber;
		/// <summary>
		/// Chooses the big number: 0 shows the single value, 1 the average, 2 the difference from
		/// the reference, and any other value the single value. It also indexes
		/// mstrValueDispModeText to pick the caption.
		/// </summary>
		private byte mbteValueDisplayStyle;
		private Label lblAverage;
		private Label lblSigma;
		private DataTable mtblDataPoints = new DataTable();
		private DataTable mtblStatistics = new DataTable();
		private DataView mdvDataSource;
      private float mfltFontSize = 11F;
      private Color clrGreen = Color.FromArgb(200, 255, 200);
      private Color clrRed = Color.FromArgb(255, 200, 200);
      /// <summary>
      /// Prefix for every column name that is read. For example, "A1" reads "A1Value", "A1Average"
      /// and "A1StdDev", and an empty prefix reads "Value".
      /// </summary>
      private string mstrAngleDesignator = "", mstrGlossUnitText = "";

      private Label lblReferenceDifference;
      private Panel pnlStatistics;
      private Label lblCountText;
      private Label lblReferenceDifferenceText;
      private Label lblAverageText;
      private Label lblMinText;
      private Label lblMaxText;
      private Label lblSigmaText;
      /// <summary>
      /// One caption per display style, indexed by mbteValueDisplayStyle.
      /// </summary>
      private string[] mstrValueDispModeText = new string[3];
      private Splitter splitter1;
      private Infragistics.Win.Misc.UltraLabel lblBigNumber;
      private Label lblSingleValueText;
      private Infragistics.Win.Misc.UltraLabel lblValueText;
      private Label lblSingleValue;

      #region Constructor
		public lorsaTecValue()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

		}
      #endregion

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing ) {
			if( disposing )
			{
				if(components != null) {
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
         Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
         this.lblMin = new System.Windows.Forms.Label();
         this.lblMax = new System.Windows.Forms.Label();
         this.lblCount = new System.Windows.Forms.Label();
         this.lblAverage = new System.Windows.Forms.Label();
         this.lblSigma = new System.Windows.Forms.Label();
         this.lblReferenceDifference = new System.Windows.Forms.Label();
         this.pnlStatistics = new System.Windows.Forms.Panel();
         this.lblSingleValueText = new System.Windows.Forms.Label();
         this.lblSingleValue = new System.Windows.Forms.Label();
         this.lblSigmaText = new System.Windows.Forms.Label();
         this.lblMaxText = new System.Windows.Forms.Label();
         this.lblMinText = new System.Windows.Forms.Label();
         this.lblAverageText = new System.Windows.Forms.Label();
         this.lblReferenceDifferenceText = new System.Windows.Forms.Label();
         this.lblCountText = new System.Windows.Forms.Label();
         this.splitter1 = new System.Windows.Forms.Splitter();
         this.lblBigNumber = new Infragistics.Win.Misc.UltraLabel();
         this.lblValueText = new Infragistics.Win.Misc.UltraLabel();
         this.pnlStatistics.SuspendLayout();
         this.SuspendLayout();
         // 
         // lblMin
         // 
         this.lblMin.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
         this.lblMin.Location = new System.Drawing.Point(85, 70);
         this.lblMin.Name = "lblMin";
         this.lblMin.Size = new System.Drawing.Size(40, 15);
         this.lblMin.TabIndex = 1;
         this.lblMin.Text = "0.0";
         this.lblMin.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
         // 
         // lblMax
         // 
         this.lblMax.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
         this.lblMax.Location = new System.Drawing.Point(85, 85);
         this.lblMax.Name = "lblMax";
         this.lblMax.Size = new System.Drawing.Size(40, 15);
         this.lblMax.TabIndex = 2;
         this.lblMax.Text = "0.0";
         this.lblMax.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
         // 
         // lblCount
         // 
         this.lblCount.Location = new System.Drawing.Point(70, 5);
         this.lblCount.Name = "lblCount";
         this.lblCount.Size = new System.Drawing.Size(55, 15);
         this.lblCount.TabIndex = 3;
         this.lblCount.Text = "0";
         this.lblCount.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
         // 
         // lblAverage
         // 
         this.lblAverage.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
         this.lblAverage.BackColor = System.Drawing.Color.Transparent;
         this.lblAverage.Location = new System.Drawing.Point(85, 40);
         this.lblAverage.Name = "lblAverage";
         this.lblAverage.Size = new System.Drawing.Size(40, 15);
         this.lblAverage.TabIndex = 4;
         this.lblAverage.Text = "0.0";
         this.lblAverage.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
         // 
         // lblSigma
         // 
         this.lblSigma.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
         this.lblSigma.BackColor = System.Drawing.Color.Transparent;
         this.lblSigma.Location = new System.Drawing.Point(85, 100);
         this.lblSigma.Name = "lblSigma";
         this.lblSigma.Size = new System.Drawing.Size(40, 15);
         this.lblSigma.TabIndex = 5;
         this.lblSigma.Text = "0.0";
         this.lblSigma.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
         // 
         // lblReferenceDifference
         // 
         this.lblReferenceDifference.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
         this.lblReferenceDifference.BackColor = System.Drawing.Color.Transparent;
         this.lblReferenceDifference.Location = new System.Drawing.Point(85, 55);
         this.lblReferenceDifference.Name = "lblReferenceDifference";
         this.lblReferenceDifference.Size = new System.Drawing.Size(40, 15);
         this.lblReferenceDifference.TabIndex = 6;
         this.lblReferenceDifference.Text = "0.0";
         this.lblReferenceDifference.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
         // 
         // pnlStatistics
         // 
         this.pnlStatistics.Controls.Add(this.lblSingleValueText);
         this.pnlStatistics.Controls.Add(this.lblSingleValue);
         this.pnlStatistics.Controls.Add(this.lblSigmaText);
         this.pnlStatistics.Controls.Add(this.lblMaxText);
         this.pnlStatistics.Controls.Add(this.lblMinText);
         this.pnlStatistics.Controls.Add(this.lblAverageText);
         this.pnlStatistics.Controls.Add(this.lblReferenceDifferenceText);
         this.pnlStatistics.Controls.Add(this.lblCountText);
         this.pnlStatistics.Controls.Add(this.lblCount);
         this.pnlStatistics.Controls.Add(this.lblReferenceDifference);
         this.pnlStatistics.Controls.Add(this.lblAverage);
         this.pnlStatistics.Controls.Add(this.lblMin);
         this.pnlStatistics.Controls.Add(this.lblMax);
         this.pnlStatistics.Controls.Add(this.lblSigma);
         this.pnlStatistics.Dock = System.Windows.Forms.DockStyle.Left;
         this.pnlStatistics.Location = new System.Drawing.Point(0, 0);
         this.pnlStatistics.Name = "pnlStatistics";
         this.pnlStatistics.Size = new System.Drawing.Size(125, 120);
         this.pnlStatistics.TabIndex = 9;
         // 
         // lblSingleValueText
         // 
         this.lblSingleValueText.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
         this.lblSingleValueText.Location = new System.Drawing.Point(5, 25);
         this.lblSingleValueText.Name = "lblSingleValueText";
         this.lblSingleValueText.Size = new System.Drawing.Size(80, 15);
         this.lblSingleValueText.TabIndex = 14;
         this.lblSingleValueText.Text = "SingleValue";
         this.lblSingleValueText.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
         // 
         // lblSingleValue
         // 
         this.lblSingleValue.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
         this.lblSingleValue.BackColor = System.Drawing.Color.Transparent;
         this.lblSingleValue.Location = new System.Drawing.Point(85, 25);
         this.lblSingleValue.Name = "lblSingleValue";
         this.lblSingleValue.Size = new System.Drawing.Size(40, 15);
         this.lblSingleValue.TabIndex = 13;
         this.lblSingleValue.Text = "0.0";
         this.lblSingleValue.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
         // 
         // lblSigmaText
         // 
         this.lblSigmaText.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
         this.lblSigmaText.Location = new System.Drawing.Point(5, 100);
         this.lblSigmaText.Name = "lblSigmaText";
         this.lblSigmaText.Size = new System.Drawing.Size(80, 15);
         this.lblSigmaText.TabIndex = 12;
         this.lblSigmaText.Text = "Std. Dev.";
         this.lblSigmaText.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
         // 
         // lblMaxText
         // 
         this.lblMaxText.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
         this.lblMaxText.Location = new System.Drawing.Point(5, 85);
         this.lblMaxText.Name = "lblMaxText";
         this.lblMaxText.Size = new System.Drawing.Size(80, 15);
         this.lblMaxText.TabIndex = 11;
         this.lblMaxText.Text = "Max";
         this.lblMaxText.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
         // 
         // lblMinText
         // 
         this.lblMinText.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
         this.lblMinText.Location = new System.Drawing.Point(5, 70);
         this.lblMinText.Name = "lblMinText";
         this.lblMinText.Size = new System.Drawing.Size(80, 15);
         this.lblMinText.TabIndex = 10;
         this.lblMinText.Text = "Min";
         this.lblMinText.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
         // 
         // lblAverageText
         // 
         this.lblAverageText.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
         this.lblAverageText.Location = new System.Drawing.Point(5, 40);
         this.lblAverageText.Name = "lblAverageText";
         this.lblAverageText.Size = new System.Drawing.Size(80, 15);
         this.lblAverageText.TabIndex = 9;
         this.lblAverageText.Text = "Average";
         this.lblAverageText.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
         // 
         // lblReferenceDifferenceText
         // 
         this.lblReferenceDifferenceText.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
         this.lblReferenceDifferenceText.Location = new System.Drawing.Point(5, 55);
         this.lblReferenceDifferenceText.Name = "lblReferenceDifferenceText";
         this.lblReferenceDifferenceText.Size = new System.Drawing.Size(80, 15);
         this.lblReferenceDifferenceText.TabIndex = 8;
         this.lblReferenceDifferenceText.Text = "Difference";
         this.lblReferenceDifferenceText.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
         // 
         // lblCountText
         // 
         this.lblCountText.Location = new System.Drawing.Point(5, 5);
         this.lblCountText.Name = "lblCountText";
         this.lblCountText.Size = new System.Drawing.Size(80, 15);
         this.lblCountText.TabIndex = 7;
         this.lblCountText.Text = "Text";
         this.lblCountText.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
         // 
         // splitter1
         // 
         this.splitter1.Enabled = false;
         this.splitter1.Location = new System.Drawing.Point(125, 0);
         this.splitter1.Name = "splitter1";
         this.splitter1.Size = new System.Drawing.Size(5, 120);
         this.splitter1.TabIndex = 10;
         this.splitter1.TabStop = false;
         // 
         // lblBigNumber
         // 
         this.lblBigNumber.AlphaBlendMode = Infragistics.Win.AlphaBlendMode.Optimized;
         appearance1.TextHAlign = Infragistics.Win.HAlign.Center;
         appearance1.TextVAlign = Infragistics.Win.VAlign.Middle;
         this.lblBigNumber.Appearance = appearance1;
         this.lblBigNumber.Dock = System.Windows.Forms.DockStyle.Fill;
         this.lblBigNumber.Location = new System.Drawing.Point(130, 23);
         this.lblBigNumber.Name = "lblBigNumber";
         this.lblBigNumber.Size = new System.Drawing.Size(100, 97);
         this.lblBigNumber.SupportThemes = false;
         this.lblBigNumber.TabIndex = 11;
         this.lblBigNumber.Text = "0.0";
         this.lblBigNumber.Visible = false;
         this.lblBigNumber.WrapText = false;
         // 
         // lblValueText
         // 
         appearance2.TextHAlign = Infragistics.Win.HAlign.Center;
         appearance2.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
         appearance2.TextVAlign = Infragistics.Win.VAlign.Middle;
         this.lblValueText.Appearance = appearance2;
         this.lblValueText.Dock = System.Windows.Forms.DockStyle.Top;
         this.lblValueText.Location = new System.Drawing.Point(130, 0);
         this.lblValueText.Name = "lblValueText";
         this.lblValueText.Size = new System.Drawing.Size(100, 23);
         this.lblValueText.TabIndex = 12;
         this.lblValueText.WrapText = false;
         // 
         // lorsaTecValue
         // 
         this.BackColor = System.Drawing.SystemColors.Window;
         this.Controls.Add(this.lblBigNumber);
         this.Controls.Add(this.lblValueText);
         this.Controls.Add(this.splitter1);
         this.Controls.Add(this.pnlStatistics);
         this.Name = "lorsaTecValue";
         this.Size = new System.Drawing.Size(230, 120);
         this.Resize += new System.EventHandler(this.lorsaTecValue_Resize);
         this.pnlStatistics.ResumeLayout(false);
         this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Colours the control and the big label together. -1 means no data and gives WhiteSmoke.
		/// When the range check is off, every value also gives WhiteSmoke. The bounds are
		/// inclusive: with lower 10 and upper 20, both 20 and 10 give green, and 20.1 gives red.
		/// </summary>
		private void SetBgColor(double val) {
         if (!(val == -1) && mblnShowUpperAndLowerRange) {
            if (val > mdblUpperRange || val < mdblLowerRange)
              this.BackColor = lblBigNumber.BackColor = clrRed;
            else {
              this.BackColor = lblBigNumber.BackColor = clrGreen;
            }
         }
         else
            this.BackColor = lblBigNumber.BackColor = Color.WhiteSmoke;

         // Repaints at once, so the new colour shows before any later work.
         this.Refresh();
		}

      /// <summary>
      /// Shows the last row of the view. An empty view gives index -1, which makes CalcSatistics
      /// reset the labels. If no data source has been set, nothing changes.
      /// </summary>
      public void UpdateValueValues() {
         int RowIndex = 0;
         if (mdvDataSource != null) {
            RowIndex = mdvDataSource.Count;
            CalcSatistics(RowIndex - 1);
         }
      }

      /// <summary>
      /// DataView.Find searches on the view's Sort key, so the view must be sorted on the
      /// measurement ID. When nothing matches, Find returns -1, which leads to the reset branch.
      /// </summary>
      public void UpdateValueValues(int MeasurementID) {
         int RowIndex = -1;
         if (mdvDataSource.Count > 0)
            RowIndex = mdvDataSource.Find(MeasurementID);

         CalcSatistics(RowIndex);
      }
		
      private void CalcSatistics(int RowIndex) {
         string strValueColumn = mstrAngleDesignator + "Value";
         DordaVik.lorsaTecHelperTools objTools = new DordaVik.lorsaTecHelperTools();

         // Needs a valid row index and a non-empty view. Every other case clears the labels to
         // zeros and sets the neutral colour.
         if (RowIndex != -1 && mdvDataSource.Count > 0) {
            // Aggregate figures (average, std dev, max, min) come only from row 0 of the
            // statistics table. The value, reference and range come from the selected row.
            DataRow drStats = mtblStatistics.Rows[0];
            DataRow drCurrent = mdvDataSource[RowIndex].Row;

            mdblSingleValue = Convert.ToDouble(drCurrent[mstrAngleDesignator + "Value"]);
            mdblAverage = Convert.ToDouble(drStats[mstrAngleDesignator + "Average"]);

            mdblReference = Convert.ToDouble(drCurrent[mstrAngleDesignator + "MidRange"]);
            // For example, a value of 52.3 and a mid range of 50 give a difference of 2.3.
            mdblDifference = mdblSingleValue - mdblReference;
            mdblUpperRange = Convert.ToDouble(drCurrent[mstrAngleDesignator + "UpperRange"]);
            mdblLowerRange = Convert.ToDouble(drCurrent[mstrAngleDesignator + "LowerRange"]);
            int intFavorite = Convert.ToInt32(drCurrent["FavoriteAngle"]);

            // The favourite check compares the end of the prefix with the row's number. For
            // example, "A2" with FavoriteAngle 2 gives true, and with 3 gives false.
            if (mstrAngleDesignator.EndsWith(intFavorite.ToString())) {
               mblnIsFavorite = true;
            }
            else {
               mblnIsFavorite = false;
            }

            if (mbteValueDisplayStyle == 0) {
               mdblBigNumber = mdblSingleValue;
               SetBgColor(mdblSingleValue);
            }
            else if (mbteValueDisplayStyle == 1) {
               mdblBigNumber = mdblAverage;
               SetBgColor(mdblAverage);
            }
            else if (mbteValueDisplayStyle == 2) {
               // The colour is still judged from the single value, because the range bounds are
               // compared against the same row's Value.
               mdblBigNumber = mdblDifference;
               SetBgColor(mdblSingleValue);
            }
            else {
               mdblBigNumber = mdblSingleValue;
               SetBgColor(mdblSingleValue);

            }

            // Set text for value (if it has been set)
            lblValueText.Text = mstrValueDispModeText[mbteValueDisplayStyle] + "  " + mstrGlossUnitText;

            // Set the BigNumber.
            lblBigNumber.Text = mdblBigNumber.ToString("#0.0");
            lblBigNumber.Visible = true;

            // Handle OverFlow condition
            int errorCode = Convert.ToInt32(drCurrent["Error"]);
            if (ZEUtility.GlobalDataBase.ErrorFieldIsInt16) {
               errorCode = objTools.ConvertFromInt16ErrorField(errorCode);
            }
            if (((errorCode & 1) == 1) && (mstrAngleDesignator == "A1")) {
               lblBigNumber.Text = "OVERFLOW";
            }
            if (((errorCode & 256) == 256) && (mstrAngleDesignator == "A2")) {
               lblBigNumber.Text = "OVERFLOW";
            }
            if (((errorCode & 65536) == 65536) && (mstrAngleDesignator == "A3")) {
               lblBigNumber.Text = "OVERFLOW";
            }

            // The font is reapplied because the favourite flag may have just changed, and the
            // underline depends on it.
            SetValueFont(mfltFontSize);

            // Display statistics on the table

            lblCount.Text = drCurrent["GrpSeed"].ToString();
            lblSingleValue.Text = mdblSingleValue.ToString("#0.0");
            lblAverage.Text = mdblAverage.ToString("#0.0");
            lblReferenceDifference.Text = mdblDifference.ToString("#0.0");

            if (drStats[mstrAngleDesignator + "StdDev"].GetType() == typeof(System.DBNull)) {
               lblSigma.Text = "";
            }
            else {
               lblSigma.Text = Convert.ToDouble(mtblStatistics.Rows[0][mstrAngleDesignator + "StdDev"]).ToString("#0.0");
            }

            lblMax.Text = Convert.ToDouble(mtblStatistics.Rows[0][mstrAngleDesignator + "Max"]).ToString("#0.0");
            lblMin.Text = Convert.ToDouble(mtblStatistics.Rows[0][mstrAngleDesignator + "Min"]).ToString("#0.0");


         } else {
            lblMax.Text = "0.0";
            lblMin.Text = "0.0";
            lblAverage.Text = "0.0";
            lblCount.Text = "0";
            lblSigma.Text = "0.0";
            lblBigNumber.Text = "";
            lblValueText.Text = "";
            lblSingleValue.Text = "0.0";
            lblReferenceDifference.Text = "0.0";

            SetBgColor(-1);
         }
		}

      /// <summary>
      /// The caption is refreshed only when data is shown. Otherwise the unit is stored and
      /// CalcSatistics uses it on its next call.
      /// </summary>
      public void SetValueTextUnit(string unit) {
         mstrGlossUnitText = unit;

         if (mdvDataSource != null && mdvDataSource.Count > 0)
            lblValueText.Text = mstrValueDispModeText[mbteValueDisplayStyle] + "  " + mstrGlossUnitText;
      }
      /// <summary>
      /// The caption is refreshed at once, so the array needs an entry at the current display style
      /// index.
      /// </summary>
      public void SetValueDispModeText(string[] dispModes) {
         mstrValueDispModeText = dispModes;
         lblValueText.Text = mstrValueDispModeText[mbteValueDisplayStyle] + "  " + mstrGlossUnitText;
      }

		#region Resize Tricks!

		/// <summary>
		/// Below a client height of 100, every statistics label and the caption are hidden, leaving
		/// only the big number. The font is then 11 below a height of 60 and 20 from 60 to 99.
		/// </summary>
		private void lorsaTecValue_Resize(object sender, System.EventArgs e) {
         Rectangle ClientRect = this.ClientRectangle;

         if (ClientRect.Height < 100)
         {
            lblAverage.Visible = false;
            lblCount.Visible = false;
            lblMin.Visible = false;
            lblMax.Visible = false;
            lblSigma.Visible = false;
            lblSingleValue.Visible = false;
            lblReferenceDifference.Visible = false;
            lblAverageText.Visible = false;
            lblCountText.Visible = false;
            lblMinText.Visible = false;
            lblMaxText.Visible = false;
            lblSigmaText.Visible = false;
            lblSingleValueText.Visible = false;
            lblReferenceDifferenceText.Visible = false;
            lblValueText.Visible = false;

            if (ClientRect.Height < 60) {
               mfltFontSize = 11;
            }
            else {
               mfltFontSize = 20;
            }
            
            SetValueFont(mfltFontSize);
         }
         else
         {
            lblAverage.Visible = true;
            lblCount.Visible = true;
            lblMin.Visible = true;
            lblMax.Visible = true;
            lblSigma.Visible = true;
            lblSingleValue.Visible = true;
            lblReferenceDifference.Visible = true;
            lblAverageText.Visible = true;
            lblCountText.Visible = true;
            lblMinText.Visible = true;
            lblMaxText.Visible = true;
            lblSigmaText.Visible = true;
            lblSingleValueText.Visible = true;
            lblReferenceDifferenceText.Visible = true;
            lblValueText.Visible = true;

            // These checks run in order, so a later match overrides an earlier one. For example,
            // 300x160 first sets 22 and then 40. A width of 180 or less keeps whatever size was
            // set before.
            if (ClientRect.Width > 180 && ClientRect.Height > 100)
               mfltFontSize = 22;
            if (ClientRect.Width > 250 && ClientRect.Height > 140)
               mfltFontSize = 40;
            if (ClientRect.Width > 320 && ClientRect.Height > 200)
               mfltFontSize = 60;
               
            SetValueFont(mfltFontSize);
         }
		}

      /// <summary>
      /// A new Font is built on each call, using the label's current family. It is underlined only
      /// when the row is the favourite and ShowFavorite is on.
      /// </summary>
      private void SetValueFont(float f_size) {

         if (mblnIsFavorite && mblnShowFavorite)
            lblBigNumber.Font = new Font(lblBigNumber.Font.FontFamily, f_size, FontStyle.Underline);
         else
            lblBigNumber.Font = new Font(lblBigNumber.Font.FontFamily, f_size);
      }


		#endregion

      #region Public Properties
      /// <summary>
      /// The property setters only store values. Nothing is redrawn until the next
      /// UpdateValueValues call.
      /// </summary>
      public DataTable TableDataPoints {
         set { mtblDataPoints = value; }
      }

      public DataTable TableStatistics {
         set { mtblStatistics = value; }
      }
     
      public DataView DataSource {
         set { mdvDataSource = value; }
      }

      public bool ShowFavorite {
         set { mblnShowFavorite = value; }
      }

      public double UpperFavorite {
         set { mdblUpperFavorite = value; }
      }

      public double LowerFavorite {
         set { mdblLowerFavorite = value; }
      }

      /// <summary>
      /// The caption setters write straight into the panel labels, so they show at once.
      /// </summary>
      public string MinPre {
         set { lblMinText.Text = value; }
      }

      public string MaxPre {
         set { lblMaxText.Text = value; }
      }

      public string AveragePre {
         set { lblAverageText.Text = value; }
      }

      public string CountPre {
         set { lblCountText.Text = value; }
      }

      /// <summary>
      /// Sets the value that is appended to value.text
      /// ie. if Text = "Value:", and Unit = "%", then value.Text = "Value: %"
      /// </summary>
      public string GlossUnitText {
         // Unlike SetValueTextUnit, this setter does not refresh the caption. The new unit appears
         // at the next update.
         set { mstrGlossUnitText = value; }
      }

      public string SigmaPre {
         set { lblSigmaText.Text = value; }
      }
      public string ReferenceDifferenceText {
         set { lblReferenceDifferenceText.Text = value; }
      }

      public string SingleValueText {
         set { lblSingleValueText.Text = value; }
      }

      /// <summary>
      /// Unlike SetValueDispModeText, this setter does not refresh the caption.
      /// </summary>
      public string[] ValueDispModeText {
         set { mstrValueDispModeText = value; }
         get { return mstrValueDispModeText; }
      }

      /// <summary>
      /// Set this before updating, because it selects both the column names and the overflow bit
      /// that is tested.
      /// </summary>
      public string AngleDesignator {
         set { mstrAngleDesignator = value; }
      }

      public byte ValueDisplayStyle {
         set { mbteValueDisplayStyle = value; }
      }

      /// <summary>
      /// When this is off, SetBgColor ignores the range and always uses the neutral colour.
      /// </summary>
      public bool ShowUpperAndLowerRange
      {
         set { mblnShowUpperAndLowerRange = value; }
      }
      #endregion
   }
}
