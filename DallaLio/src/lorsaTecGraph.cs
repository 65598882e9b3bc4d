/*
 * Shows measurement rows from a DataView as an Infragistics line chart, with a rotated unit label
 * docked to its left. The caller stores AngleDesignator, the Y limits and the unit text first,
 * then assigns DataSource. That setter binds the view, uses the designator to pick which columns
 * are plotted, and applies the axis range and label text. UpdateGraphValues rebinds later and
 * shows or hides the chart by row count, and ShowUpperAndLowerRange re-picks the columns while
 * bound. A chart click is turned into the clicked row's ID and raised as ChartValueClicked,
 * invalid data hides the chart, and resizing changes the Y tick spacing.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using DordaVik;
using Infragistics.UltraChart.Resources.Appearance;
using Infragistics.Win.UltraWinChart;
using Infragistics.UltraChart.Shared.Styles;
using Infragistics.UltraChart.Shared.Events;
using CustomControl;
using CustomControl.OrientAbleTextControls;


namespace DallaLio
{
    /// <summary>
    /// Line chart of measurement values.
    /// If ShowUpperAndLowerRange is set to true, the lower and upper range columns are shown as well.
    /// </summary>
    public class lorsaTecGraph : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Raised with the ID column of the clicked row. With no subscriber the click is ignored.
        /// </summary>
        public delegate void ChartValueClickedHandler(int MeasurementID);
        /// <summary>
        /// Raised only from ctlChart_ChartDataClicked, and only after the clicked row's ID column
        /// has converted to an int.
        /// </summary>
        public event ChartValueClickedHandler ChartValueClicked; 
        public delegate void GeneralCallback();

        private System.ComponentModel.Container components;
        private double m_dValue;
        /// <summary>
        /// Used as RangeMax by InitDataDisplay, and only when mblnDynamicLimits is false.
        /// </summary>
        private double mdblUpperLimit = 1;
        private double mdblLowerLimit;
        /// <summary>
        /// Starts true, so the Y axis scales automatically until InitDataDisplay runs with dynamic
        /// limits turned off.
        /// </summary>
        private bool mblnDynamicLimits = true;
        private double m_dLowerRange;
        private double m_dUpperRange = 1;
        private double m_dMidRange = 1;
        /// <summary>
        /// Holds the last value given to ShowUpperAndLowerRange, false until it is first set.
        /// </summary>
        private bool mblnShowUpperAndLowerRange;
        private bool mblnHideChart;
        /// <summary>
        /// The bound view, shared by the DataSource setter, UpdateGraphValues and the click
        /// handler, which indexes it by the clicked chart row.
        /// </summary>
        private System.Data.DataView mdvDataSource;

        /// <summary>
        /// Passed as the class code in both exception reports made by the click handler.
        /// </summary>
        private string ClassCode = "503";

        /// <summary>
        /// Taken from ZEUtility.GlobalExceptionHandler once, in the constructor.
        /// </summary>
        private DordaVik.lorsaTecExceptionHandler mobjExceptionHandler;
        /// <summary>
        /// Read by InitDataSource and by the ShowUpperAndLowerRange setter to choose the plotted
        /// column set.
        /// </summary>
        private string mstrAngleDesignator = "";
        /// <summary>
        /// Copied into lblYUnit.Text only when InitDataDisplay runs.
        /// </summary>
        private string mstrGlossUnitsLongText = "";
        /// <summary>
        /// Rotated -90 degrees and docked left beside the chart, and hidden or shown together with
        /// it.
        /// </summary>
        private CustomControl.OrientAbleTextControls.OrientedTextLabel lblYUnit;
        /// <summary>
        /// Reused on each SaveChartPicture call, which sets its filter and options again every
        /// time.
        /// </summary>
        private System.Windows.Forms.SaveFileDialog saveFileDialog1;
        /// <summary>
        /// Docked to fill, so it takes all the space left of lblYUnit.
        /// </summary>
        private Infragistics.Win.UltraWinChart.UltraChart ctlChart;

        public lorsaTecGraph()
        {
            InitializeComponent();

            // Subscribed here rather than in InitializeComponent. lorsaTecGraph_Resize picks the Y
            // tick percentage from the control's height.
            this.Resize += new System.EventHandler(this.lorsaTecGraph_Resize);

            // Captured once, so later changes to the global handler do not reach this control.
            mobjExceptionHandler = ZEUtility.GlobalExceptionHandler;
        }

        #region Component Designer generated code

        /// <summary>
        /// The container is disposed only on an explicit Dispose. The chart and label are disposed
        /// through base.Dispose as child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Sets up a line chart with hidden X labels, one-decimal Y labels and tooltips, and
        /// unplotted nulls. It also wires the click and invalid-data handlers and adds the label
        /// and chart to Controls.
        /// </summary>
        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(lorsaTecGraph));
            this.ctlChart = new Infragistics.Win.UltraWinChart.UltraChart();
            this.lblYUnit = new CustomControl.OrientAbleTextControls.OrientedTextLabel();
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            ((System.ComponentModel.ISupportInitialize)(this.ctlChart)).BeginInit();
            this.SuspendLayout();
            // 
            // ctlChart
            // 
            this.ctlChart.ChartType = Infragistics.UltraChart.Shared.Styles.ChartType.LineChart;
            this.ctlChart.Axis.X.Extent = 10;
            this.ctlChart.Axis.X.Labels.Flip = true;
            this.ctlChart.Axis.X.Labels.HorizontalAlign = System.Drawing.StringAlignment.Near;
            this.ctlChart.Axis.X.Labels.ItemFormatString = "<ITEM_LABEL>";
            this.ctlChart.Axis.X.Labels.OrientationAngle = 0;
            this.ctlChart.Axis.X.Labels.SeriesFormatString = "";
            this.ctlChart.Axis.X.Labels.VerticalAlign = System.Drawing.StringAlignment.Center;
            this.ctlChart.Axis.X.Labels.Visible = false;
            this.ctlChart.Axis.X.LineEndCapStyle = Infragistics.UltraChart.Shared.Styles.LineCapStyle.Flat;
            this.ctlChart.Axis.X.ScrollScale.Height = 5;
            this.ctlChart.Axis.X.ScrollScale.Visible = true;
            this.ctlChart.Axis.X.ScrollScale.Width = 15;
            this.ctlChart.Axis.X.TickmarkInterval = 0;
            this.ctlChart.Axis.X2.Labels.Flip = false;
            this.ctlChart.Axis.X2.Labels.ItemFormatString = "<ITEM_LABEL>";
            this.ctlChart.Axis.X2.Labels.OrientationAngle = 0;
            this.ctlChart.Axis.X2.Labels.SeriesFormatString = "";
            this.ctlChart.Axis.X2.Labels.VerticalAlign = System.Drawing.StringAlignment.Center;
            this.ctlChart.Axis.X2.Labels.Visible = false;
            this.ctlChart.Axis.X2.ScrollScale.Height = 10;
            this.ctlChart.Axis.X2.ScrollScale.Visible = false;
            this.ctlChart.Axis.X2.ScrollScale.Width = 15;
            this.ctlChart.Axis.X2.TickmarkInterval = 0;
            this.ctlChart.Axis.Y.Extent = 44;
            this.ctlChart.Axis.Y.Labels.Flip = false;
            this.ctlChart.Axis.Y.Labels.HorizontalAlign = System.Drawing.StringAlignment.Far;
            this.ctlChart.Axis.Y.Labels.ItemFormatString = "<DATA_VALUE:00.0>";
            this.ctlChart.Axis.Y.Labels.OrientationAngle = 0;
            this.ctlChart.Axis.Y.Labels.SeriesFormatString = "";
            this.ctlChart.Axis.Y.Labels.VerticalAlign = System.Drawing.StringAlignment.Center;
            this.ctlChart.Axis.Y.ScrollScale.Height = 10;
            this.ctlChart.Axis.Y.ScrollScale.Visible = false;
            this.ctlChart.Axis.Y.ScrollScale.Width = 15;
            this.ctlChart.Axis.Y.TickmarkInterval = 0;
            this.ctlChart.Axis.Y2.Labels.Flip = false;
            this.ctlChart.Axis.Y2.Labels.HorizontalAlign = System.Drawing.StringAlignment.Near;
            this.ctlChart.Axis.Y2.Labels.ItemFormatString = "<DATA_VALUE:00.00>";
            this.ctlChart.Axis.Y2.Labels.OrientationAngle = 0;
            this.ctlChart.Axis.Y2.Labels.SeriesFormatString = "";
            this.ctlChart.Axis.Y2.Labels.VerticalAlign = System.Drawing.StringAlignment.Center;
            this.ctlChart.Axis.Y2.ScrollScale.Height = 10;
            this.ctlChart.Axis.Y2.ScrollScale.Visible = false;
            this.ctlChart.Axis.Y2.ScrollScale.Width = 15;
            this.ctlChart.Axis.Y2.TickmarkInterval = 0;
            this.ctlChart.Axis.Z.Labels.Flip = false;
            this.ctlChart.Axis.Z.Labels.HorizontalAlign = System.Drawing.StringAlignment.Near;
            this.ctlChart.Axis.Z.Labels.ItemFormatString = "";
            this.ctlChart.Axis.Z.Labels.OrientationAngle = 0;
            this.ctlChart.Axis.Z.Labels.SeriesFormatString = "";
            this.ctlChart.Axis.Z.Labels.VerticalAlign = System.Drawing.StringAlignment.Center;
            this.ctlChart.Axis.Z.ScrollScale.Height = 10;
            this.ctlChart.Axis.Z.ScrollScale.Visible = false;
            this.ctlChart.Axis.Z.ScrollScale.Width = 15;
            this.ctlChart.Axis.Z.TickmarkInterval = 0;
            this.ctlChart.Axis.Z2.Labels.Flip = false;
            this.ctlChart.Axis.Z2.Labels.HorizontalAlign = System.Drawing.StringAlignment.Near;
            this.ctlChart.Axis.Z2.Labels.ItemFormatString = "";
            this.ctlChart.Axis.Z2.Labels.Orientation = Infragistics.UltraChart.Shared.Styles.TextOrientation.VerticalLeftFacing;
            this.ctlChart.Axis.Z2.Labels.OrientationAngle = 0;
            this.ctlChart.Axis.Z2.Labels.SeriesFormatString = "";
            this.ctlChart.Axis.Z2.Labels.VerticalAlign = System.Drawing.StringAlignment.Center;
            this.ctlChart.Axis.Z2.ScrollScale.Height = 10;
            this.ctlChart.Axis.Z2.ScrollScale.Visible = false;
            this.ctlChart.Axis.Z2.ScrollScale.Width = 15;
            this.ctlChart.Axis.Z2.TickmarkInterval = 0;
            this.ctlChart.Border.Thickness = 0;
            this.ctlChart.ColorModel.AlphaLevel = ((byte)(230));
            this.ctlChart.ColorModel.ModelStyle = Infragistics.UltraChart.Shared.Styles.ColorModels.CustomLinear;
            this.ctlChart.Data.MaxValue = 10000;
            this.ctlChart.Data.MinValue = 0;
            this.ctlChart.Data.SwapRowsAndColumns = true;
            this.ctlChart.Data.UseMinMax = true;
            this.ctlChart.Data.ZeroAligned = true;
            this.ctlChart.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ctlChart.EmptyChartText = "";
            this.ctlChart.LineChart.EndStyle = Infragistics.UltraChart.Shared.Styles.LineCapStyle.RoundAnchor;
            this.ctlChart.LineChart.HighLightLines = true;
            this.ctlChart.LineChart.NullHandling = Infragistics.UltraChart.Shared.Styles.NullHandling.DontPlot;
            this.ctlChart.LineChart.StartStyle = Infragistics.UltraChart.Shared.Styles.LineCapStyle.ArrowAnchor;
            this.ctlChart.LineChart.Thickness = 2;
            this.ctlChart.Location = new System.Drawing.Point(0, 0);
            this.ctlChart.Name = "ctlChart";
            this.ctlChart.ScrollBarImage = ((System.Drawing.Bitmap)(resources.GetObject("ctlChart.ScrollBarImage")));
            this.ctlChart.Size = new System.Drawing.Size(336, 150);
            this.ctlChart.TabIndex = 0;
            this.ctlChart.TitleBottom.Extent = 0;
            this.ctlChart.TitleBottom.HorizontalAlign = System.Drawing.StringAlignment.Near;
            this.ctlChart.TitleBottom.Margins.Bottom = 0;
            this.ctlChart.TitleBottom.Margins.Left = 0;
            this.ctlChart.TitleBottom.Margins.Right = 0;
            this.ctlChart.TitleBottom.Margins.Top = 0;
            this.ctlChart.TitleBottom.Text = "";
            this.ctlChart.TitleBottom.Visible = false;
            this.ctlChart.TitleLeft.Extent = 0;
            this.ctlChart.TitleLeft.Margins.Bottom = 0;
            this.ctlChart.TitleLeft.Margins.Left = 0;
            this.ctlChart.TitleLeft.Margins.Right = 0;
            this.ctlChart.TitleLeft.Margins.Top = 0;
            this.ctlChart.TitleLeft.Text = "";
            this.ctlChart.TitleRight.Extent = 0;
            this.ctlChart.TitleTop.Extent = 0;
            this.ctlChart.TitleTop.Margins.Bottom = 0;
            this.ctlChart.TitleTop.Margins.Left = 0;
            this.ctlChart.TitleTop.Margins.Right = 0;
            this.ctlChart.TitleTop.Margins.Top = 0;
            this.ctlChart.TitleTop.Text = "";
            this.ctlChart.TitleTop.Visible = false;
            this.ctlChart.Tooltips.AlphaLevel = ((byte)(200));
            this.ctlChart.Tooltips.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(200)))), ((int)(((byte)(250)))), ((int)(((byte)(235)))), ((int)(((byte)(215)))));
            this.ctlChart.Tooltips.FormatString = "<DATA_VALUE:00.0>";
            this.ctlChart.Tooltips.HighlightFillColor = System.Drawing.Color.Gold;
            this.ctlChart.Tooltips.UseControl = false;
            this.ctlChart.ChartDataClicked += new Infragistics.UltraChart.Shared.Events.ChartDataClickedEventHandler(this.ctlChart_ChartDataClicked);
            this.ctlChart.InvalidDataReceived += new Infragistics.UltraChart.Shared.Events.ChartDataInvalidEventHandler(this.ctlChart_InvalidDataReceived);
            // 
            // lblYUnit
            // 
            this.lblYUnit.RotationAngle = -90;
            this.lblYUnit.Dock = System.Windows.Forms.DockStyle.Left;
            this.lblYUnit.Location = new System.Drawing.Point(0, 0);
            this.lblYUnit.Name = "lblYUnit";
            this.lblYUnit.Size = new System.Drawing.Size(14, 150);
            this.lblYUnit.TabIndex = 1;
            this.lblYUnit.Text = null;
            this.lblYUnit.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblYUnit.TextDirection = CustomControl.OrientAbleTextControls.Direction.Clockwise;
            this.lblYUnit.TextOrientation = CustomControl.OrientAbleTextControls.Orientation.Rotate;
            // 
            // lorsaTecGraph
            // 
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                          this.lblYUnit,
                                                                          this.ctlChart});
            this.Name = "lorsaTecGraph";
            this.Size = new System.Drawing.Size(336, 150);
            this.Load += new System.EventHandler(this.lorsaTecGraph_Load);
            ((System.ComponentModel.ISupportInitialize)(this.ctlChart)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        private void lorsaTecGraph_Load(object sender, System.EventArgs e)
        {
        }
              
        /// <summary>
        /// Same as UpdateGraphValues(false).
        /// </summary>
        public void UpdateGraphValues()
        {
            UpdateGraphValues(false);
        }

        /// <summary>
        /// Needs DataSource already set, and a parent that itself has a parent, because the wait
        /// cursor is set on the grandparent.
        /// </summary>
        public void UpdateGraphValues(bool IncludeDataBindRefresh)
        {
            this.Parent.Parent.Cursor = Cursors.WaitCursor;

            // An empty view hides the chart and unit label. One or more rows shows them, which
            // also undoes HideChart after invalid data.
            if (mdvDataSource.Count > 0)
            {
                ctlChart.Visible = true;
                lblYUnit.Visible = true;
            }
            else
            {
                ctlChart.Visible = false;
                lblYUnit.Visible = false;
            }
            // Rebinds whatever the row count, so the chart's data follows the view even while the
            // chart is hidden.
            ctlChart.Data.DataBind();

            this.Parent.Parent.Cursor = Cursors.Default;
            // Passing true repaints the child chart and label as well as this control.
            this.Invalidate(true);
        }

        /// <summary>
        /// Reads AngleDesignator, so it must be set before DataSource. Any designator other than
        /// A1, A2 or A3 leaves every column excluded, and nothing is drawn.
        /// </summary>
        private void InitDataSource()
        {
            // Data.IncludeColumn
            for (int i = 0; i <= 40; i++)
            {
                // Excludes columns 0 to 40 first, so only the three columns chosen below are
                // plotted.
                ctlChart.Data.IncludeColumn(i, false);
            }

            // ColorModel.CustomPalette
            Color[] pal = new Color[3];
            // Palette entries pair with the included columns in order: the first column is green,
            // the other two red.
            pal[0] = Color.Green;
            pal[1] = Color.Red;
            pal[2] = Color.Red;
            ctlChart.ColorModel.CustomPalette = pal;

            // Data.IncludeColumn
            if (mstrAngleDesignator == "A1")
            {
                // Columns are chosen by ordinal position in the view, not by name. For A1, column
                // 18 is drawn green and columns 19 and 21 red, taking the palette entries in
                // order.
                ctlChart.Data.IncludeColumn(18, true);  
                ctlChart.Data.IncludeColumn(19, true); 
                ctlChart.Data.IncludeColumn(21, true); 
            }
            // The three checks are separate ifs, and the designator can equal only one of the
            // strings, so at most one set is included.
            if (mstrAngleDesignator == "A2")
            {
                ctlChart.Data.IncludeColumn(24, true);  
                ctlChart.Data.IncludeColumn(25, true);  
                ctlChart.Data.IncludeColumn(27, true);  
            }
            if (mstrAngleDesignator == "A3")
            {
                ctlChart.Data.IncludeColumn(30, true);  
                ctlChart.Data.IncludeColumn(31, true);  
                ctlChart.Data.IncludeColumn(33, true);  
            }
        }

        /// <summary>
        /// Stores the limits and applies them at once. The property setters alone take effect only
        /// at the next InitDataDisplay.
        /// </summary>
        public void InitDataDisplay(bool DynamicLimits, double UpperLimit, double LowerLimit)
        {
            mblnDynamicLimits = DynamicLimits;
            mdblUpperLimit = UpperLimit;
            mdblLowerLimit = LowerLimit;

            // The overload below reads the fields just stored.
            InitDataDisplay();
        }


        /// <summary>
        /// Called by the DataSource setter and by the three-argument overload. It applies the
        /// stored limits and unit text to the chart.
        /// </summary>
        public void InitDataDisplay()
        {
            if (mblnDynamicLimits == true)
            {
                // The stored limits are left as they are, so switching dynamic limits off later
                // restores them on the next call.
                ctlChart.Axis.Y.RangeType = AxisRangeType.Automatic;
            }
            else
            {
                // Fixed range from the stored limits, by default 0 to 1. Both bounds are set
                // before RangeType switches to Custom.
                ctlChart.Axis.Y.RangeMax = mdblUpperLimit;
                ctlChart.Axis.Y.RangeMin = mdblLowerLimit;
                ctlChart.Axis.Y.RangeType = AxisRangeType.Custom;
            }
          
            // Takes whatever GlossUnitsLongText was set before this call.
            lblYUnit.Text = mstrGlossUnitsLongText;
        }

        /// <summary>
        /// Maps a clicked chart point back to its row in the view and raises ChartValueClicked with
        /// that row's ID.
        /// </summary>
        private void ctlChart_ChartDataClicked(object sender, ChartDataEventArgs e)
        {
            try
            {
                // e.DataRow indexes the view in its current sort and filter order. The ID is
                // parsed from its string form. A missing, empty or non-numeric ID throws and is
                // reported below, and ChartValueClicked is not raised.
                DataRow dr = mdvDataSource[e.DataRow].Row;
                int ID = Convert.ToInt32(dr["ID"].ToString());

                if (ChartValueClicked != null)
                    ChartValueClicked(ID);
            }
            catch (Exception exc)
            {
                // Critical and non-critical exceptions pass different codes and a different last
                // argument. Both are reported silently.
                if (mobjExceptionHandler.IsCriticalException(exc) == false)
                    mobjExceptionHandler.ReportTheException(exc, ClassCode, "100020", "100020", "000000", "000000", lorsaTecExceptionHandler.ReportMode.WriteLog, false);
                else
                    mobjExceptionHandler.ReportTheException(exc, ClassCode, "101010", "101010", "101010", "101010", lorsaTecExceptionHandler.ReportMode.WriteLog, true);
            }
        }

        /// <summary>
        /// Short charts get fewer tick marks. Below 150 px each tick is 20% of the axis, above 500
        /// px it is 5%, otherwise 10%. A height of exactly 150 gives 10%.
        /// </summary>
        private void lorsaTecGraph_Resize(object sender, System.EventArgs e)
        {
            // The client height matches the chart's height, because the chart fills the control
            // and the label docks left.
            Rectangle r = ClientRectangle;

            if (r.Height < 150)
                ctlChart.Axis.Y.TickmarkPercentage = 20;
            else if (r.Height > 500)
                ctlChart.Axis.Y.TickmarkPercentage = 5;
            else
                ctlChart.Axis.Y.TickmarkPercentage = 10;
        }

        private void mdvDataSource_ListChanged(object sender, System.ComponentModel.ListChangedEventArgs e)
        {
        }

        /// <summary>
        /// Shows or hides the chart and label together and records the state in mblnHideChart. The
        /// shown code calls it only with true.
        /// </summary>
        private void HideChart(bool Hide)
        {
            if (Hide)
            {
                ctlChart.Visible = false;
                lblYUnit.Visible = false;
                mblnHideChart = true;
            }
            else
            {
                ctlChart.Visible = true;
                lblYUnit.Visible = true;
                mblnHideChart = false;
            }
        }

        /// <summary>
        /// The chart stays hidden until DataSource is set with more than one row, or
        /// UpdateGraphValues runs with rows.
        /// </summary>
        private void ctlChart_InvalidDataReceived(object sender, ChartDataInvalidEventArgs e)
        {
            HideChart(true);
        }

        /// <summary>
        /// Lets the user choose a path and writes the chart as a JPEG there.
        /// </summary>
        public void SaveChartPicture()
        {
            string strFileName = "";

            saveFileDialog1.Filter = "Picture (*.jpg)|*.jpg";
            // No overwrite confirmation is asked. AddExtension appends .jpg when the typed name
            // has no extension. Cancel saves nothing.
            saveFileDialog1.OverwritePrompt = false;
            saveFileDialog1.AddExtension = true;

            if (saveFileDialog1.ShowDialog() == DialogResult.OK)
            {
                strFileName = saveFileDialog1.FileName;
                // SaveTo writes the chart as currently rendered. Nothing here catches a write
                // failure, so it reaches the caller.
                ctlChart.SaveTo(strFileName, System.Drawing.Imaging.ImageFormat.Jpeg);
            }
        }

        #region Properties
        
        /// <summary>
        /// Write-only. It is read only by InitDataDisplay.
        /// </summary>
        public double LowerLimit
        {
            set { mdblLowerLimit = value; }
        }

        public double UpperLimit
        {
            set { mdblUpperLimit = value; }
        }
        /// <summary>
        /// Unlike IsDynamicGraph, which switches the axis at once, this only records the choice for
        /// the next InitDataDisplay.
        /// </summary>
        public bool DynamicLimits
        {
            set { mblnDynamicLimits = value; }
        }

        public double dLowerRange
        {
            set { m_dLowerRange = value; }
        }

        public double dUpperRange
        {
            set { m_dUpperRange = value; }
        }

        public double dMidRange
        {
            set { m_dMidRange = value; }
        }

        /// <summary>
        /// Sets Value property.
        /// </summary>
        public double dValue
        {
            set
            {
                m_dValue = value;
            }
        }

        /// <summary>
        /// Sets DataSource.
        /// </summary>
        public System.Data.DataView DataSource
        {
            set
            {
                // Columns are selected before the first bind, and limits and unit text are applied
                // after it. Set AngleDesignator, the limits and GlossUnitsLongText before
                // assigning this property.
                mdvDataSource = value;
                ctlChart.Visible = false;
                ctlChart.Data.DataSource = mdvDataSource;
                InitDataSource();
                ctlChart.Data.DataBind();
                // Every assignment adds another subscription to the assigned view.
                mdvDataSource.ListChanged += new ListChangedEventHandler(this.mdvDataSource_ListChanged);
                InitDataDisplay();
                // A view with a single row leaves the chart hidden until UpdateGraphValues runs.
                if (mdvDataSource.Count > 1)
                    ctlChart.Visible = true;
            }
        }

        /// <summary>
        /// Relies on AngleDesignator already being set. Column selection is reapplied here, so this
        /// can be toggled after binding.
        /// </summary>
        public bool ShowUpperAndLowerRange
        {
            get
            {
                // Returns the stored flag, not the chart's current column selection.
                return mblnShowUpperAndLowerRange;
            }
            set
            {
                // Stored before the columns change, so the getter reflects the request even if no
                // designator matches.
                mblnShowUpperAndLowerRange = value;
                if (mblnShowUpperAndLowerRange== true)
                {
                    Color[] pal = new Color[3];
                    pal[0] = Color.Green;
                    pal[1] = Color.Red;
                    pal[2] = Color.Red;
                    ctlChart.ColorModel.CustomPalette = pal;

                    // Clears earlier exclusions, then excludes columns 0 to 40 before re-including
                    // the designator's columns.
                    ctlChart.Data.excludedColumns.Clear();
                    for(int i=0; i<=40; ++i)
                    {
                        ctlChart.Data.IncludeColumn(i, false);
                    }
                
                    // These are the same three-column sets InitDataSource uses, so setting true
                    // gives the same plot as a fresh DataSource assignment.
                    if (mstrAngleDesignator == "A1")
                    {
                        ctlChart.Data.IncludeColumn(18, true);  
                        ctlChart.Data.IncludeColumn(19, true); 
                        ctlChart.Data.IncludeColumn(21, true); 
                    }
                    if (mstrAngleDesignator == "A2")
                    {
                        ctlChart.Data.IncludeColumn(24, true);  
                        ctlChart.Data.IncludeColumn(25, true);  
                        ctlChart.Data.IncludeColumn(27, true);  
                    }
                    if (mstrAngleDesignator == "A3")
                    {
                        ctlChart.Data.IncludeColumn(30, true);  
                        ctlChart.Data.IncludeColumn(31, true);  
                        ctlChart.Data.IncludeColumn(33, true);  
                    }
                }
                else
                {
                    // Only the first column remains, so one green palette entry is enough.
                    Color[] pal = new Color[1];
                    pal[0] = Color.Green;;
                    ctlChart.ColorModel.CustomPalette = pal;

                    ctlChart.Data.excludedColumns.Clear();

                    for(int i=0; i<=40; ++i)
                    {
                        ctlChart.Data.IncludeColumn(i, false);
                    }
                    
                    // Only the first column of the designator's set is included again. The false
                    // calls keep the two range columns excluded, as the loop already left them.
                    // For A1, only column 18 is plotted, in green.
                    if (mstrAngleDesignator == "A1")
                    {
                        ctlChart.Data.IncludeColumn(18, true);
                        ctlChart.Data.IncludeColumn(19, false);
                        ctlChart.Data.IncludeColumn(21, false);
                    }
                    if (mstrAngleDesignator == "A2")
                    {
                        ctlChart.Data.IncludeColumn(24, true);
                        ctlChart.Data.IncludeColumn(25, false);
                        ctlChart.Data.IncludeColumn(27, false);
                    }
                    if (mstrAngleDesignator == "A3")
                    {
                        ctlChart.Data.IncludeColumn(30, true);
                        ctlChart.Data.IncludeColumn(31, false);
                        ctlChart.Data.IncludeColumn(33, false);
                    }
                }
             }
        }

        public string GlossUnitsLongText
        {
            set { mstrGlossUnitsLongText = value; }
        }

        /// <summary>
        /// Stored only. The column choice changes when DataSource or ShowUpperAndLowerRange is next
        /// set. The == comparison is ordinal and case-sensitive, so "a1" matches no set.
        /// </summary>
        public string AngleDesignator
        {
            set { mstrAngleDesignator = value; }
        }

        /// <summary>
        /// False switches to a custom range using whatever RangeMin and RangeMax the axis last had.
        /// UpperLimit and LowerLimit are not reread.
        /// </summary>
        public bool IsDynamicGraph
        {
            set
            {
                if (value == true)
                {
                    // This does not update mblnDynamicLimits, so a later InitDataDisplay replaces
                    // this range type with the stored choice.
                    ctlChart.Axis.Y.RangeType = AxisRangeType.Automatic;
                }
                else
                {
                    ctlChart.Axis.Y.RangeType = AxisRangeType.Custom;
                }
            }
        }
        #endregion

    }
}
