// Stands in for the Infragistics chart (Infragistics.Win.UltraWinChart, Infragistics.UltraChart.*)
// on plain Windows Forms: a line chart of its DataView, one line per included numeric column over
// the rows; a click near a point raises ChartDataClicked with that row's index.
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Drawing.Imaging;
using System.Linq;
using System.Windows.Forms;

namespace Infragistics.UltraChart.Shared.Styles
{
	public enum ChartType { ColumnChart, BarChart, AreaChart, LineChart }
	public enum ColorModels { Random, CustomLinear, CustomRandom, PureRandom }
	public enum LineCapStyle { Flat, Square, Round, Triangle, NoAnchor, SquareAnchor, RoundAnchor, DiamondAnchor, ArrowAnchor }
	public enum NullHandling { Zero, DontPlot, InterpolateSimple }
	public enum TextOrientation { Horizontal, VerticalLeftFacing, VerticalRightFacing, Custom }
}

namespace Infragistics.UltraChart.Shared.Events
{
	public class ChartDataEventArgs : EventArgs
	{
		public ChartDataEventArgs(int row, int column, double value) { DataRow = row; DataColumn = column; DataValue = value; }
		public int DataRow { get; }
		public int DataColumn { get; }
		public double DataValue { get; }
	}
	public class ChartDataInvalidEventArgs : EventArgs
	{
		public ChartDataInvalidEventArgs(string text) { Text = text; }
		public string Text { get; }
	}
	public delegate void ChartDataClickedEventHandler(object sender, ChartDataEventArgs e);
	public delegate void ChartDataInvalidEventHandler(object sender, ChartDataInvalidEventArgs e);
}

namespace Infragistics.UltraChart.Resources.Appearance
{
	using Infragistics.UltraChart.Shared.Styles;

	public enum AxisRangeType { Automatic, Custom }

	public class Margins { public int Left { get; set; } public int Right { get; set; } public int Top { get; set; } public int Bottom { get; set; } }
	public class ScrollScaleAppearance { public int Height { get; set; } public int Width { get; set; } public bool Visible { get; set; } }
	public class BorderAppearance { public int Thickness { get; set; } }
	public class AxisLabelAppearance
	{
		public bool Flip { get; set; }
		public StringAlignment HorizontalAlign { get; set; }
		public StringAlignment VerticalAlign { get; set; }
		public string ItemFormatString { get; set; }
		public string SeriesFormatString { get; set; }
		public int OrientationAngle { get; set; }
		public TextOrientation Orientation { get; set; }
		public bool Visible { get; set; } = true;
	}
	public class AxisItem
	{
		public int Extent { get; set; }
		public AxisLabelAppearance Labels { get; } = new AxisLabelAppearance();
		public LineCapStyle LineEndCapStyle { get; set; }
		public ScrollScaleAppearance ScrollScale { get; } = new ScrollScaleAppearance();
		public int TickmarkInterval { get; set; }
		public int TickmarkPercentage { get; set; }
		public AxisRangeType RangeType { get; set; }
		public double RangeMin { get; set; }
		public double RangeMax { get; set; }
	}
	public class AxisAppearance
	{
		public AxisItem X { get; } = new AxisItem();
		public AxisItem X2 { get; } = new AxisItem();
		public AxisItem Y { get; } = new AxisItem();
		public AxisItem Y2 { get; } = new AxisItem();
		public AxisItem Z { get; } = new AxisItem();
		public AxisItem Z2 { get; } = new AxisItem();
	}
	public class ColorAppearance
	{
		public byte AlphaLevel { get; set; }
		public ColorModels ModelStyle { get; set; }
		public Color[] CustomPalette { get; set; }
	}
	public class LineChartAppearance
	{
		public LineCapStyle StartStyle { get; set; }
		public LineCapStyle EndStyle { get; set; }
		public bool HighLightLines { get; set; }
		public NullHandling NullHandling { get; set; }
		public int Thickness { get; set; } = 1;
	}
	public class TitleAppearance
	{
		public int Extent { get; set; }
		public StringAlignment HorizontalAlign { get; set; }
		public Margins Margins { get; } = new Margins();
		public string Text { get; set; }
		public bool Visible { get; set; }
	}
	public class TooltipAppearance
	{
		public byte AlphaLevel { get; set; }
		public Color BackColor { get; set; }
		public string FormatString { get; set; }
		public Color HighlightFillColor { get; set; }
		public bool UseControl { get; set; }
	}
	public class ExcludedColumnsList : List<int> { }

	public class DataAppearance
	{
		internal Action Changed;
		/// <summary>
		/// This stub stores UseMinMax, MinValue, MaxValue and SwapRowsAndColumns but never reads
		/// them. In Infragistics, UseMinMax makes MinValue and MaxValue set the value range, and
		/// SwapRowsAndColumns plots rows as series.
		/// </summary>
		public int MaxValue { get; set; }
		public int MinValue { get; set; }
		public bool SwapRowsAndColumns { get; set; }
		public bool UseMinMax { get; set; }
		public bool ZeroAligned { get; set; }
		public DataView DataSource { get; set; }
		public ExcludedColumnsList excludedColumns { get; } = new ExcludedColumnsList();
		public void IncludeColumn(int column, bool include)
		{
			excludedColumns.Remove(column);
			if (!include) excludedColumns.Add(column);
		}
		/// <summary>Reads the data source again and redraws.</summary>
		public void DataBind() { Changed?.Invoke(); }
	}
}

namespace Infragistics.Win.UltraWinChart
{
	using Infragistics.UltraChart.Resources.Appearance;
	using Infragistics.UltraChart.Shared.Events;
	using Infragistics.UltraChart.Shared.Styles;

	public class UltraChart : Control, System.ComponentModel.ISupportInitialize
	{
		const int Pad = 30;
		List<DataColumn> series = new List<DataColumn>();

		public UltraChart()
		{
			DoubleBuffered = true;
			BackColor = Color.White;
			Data.Changed = Rebind;
		}
		/// <summary>
		/// This stub stores ChartType but never reads it, so every value draws lines; the
		/// Infragistics chart draws columns, bars or areas according to it.
		/// </summary>
		public ChartType ChartType { get; set; }
		public AxisAppearance Axis { get; } = new AxisAppearance();
		public BorderAppearance Border { get; } = new BorderAppearance();
		public ColorAppearance ColorModel { get; } = new ColorAppearance();
		public DataAppearance Data { get; } = new DataAppearance();
		public LineChartAppearance LineChart { get; } = new LineChartAppearance();
		/// <summary>
		/// This stub keeps the titles but never draws them, whereas Infragistics shows a visible
		/// title's Text beside the plot.
		/// </summary>
		public TitleAppearance TitleTop { get; } = new TitleAppearance();
		public TitleAppearance TitleBottom { get; } = new TitleAppearance();
		public TitleAppearance TitleLeft { get; } = new TitleAppearance();
		public TitleAppearance TitleRight { get; } = new TitleAppearance();
		public TooltipAppearance Tooltips { get; } = new TooltipAppearance();
		public string EmptyChartText { get; set; }
		public Bitmap ScrollBarImage { get; set; }
		public event ChartDataClickedEventHandler ChartDataClicked;
		public event ChartDataInvalidEventHandler InvalidDataReceived;

		static bool IsNumber(Type t) { return t == typeof(double) || t == typeof(float) || t == typeof(int) || t == typeof(short) || t == typeof(long) || t == typeof(decimal) || t == typeof(byte); }

		void Rebind()
		{
			series = new List<DataColumn>();
			var view = Data.DataSource;
			if (view != null)
			{
				var included = view.Table.Columns.Cast<DataColumn>().Where(c => !Data.excludedColumns.Contains(c.Ordinal)).ToList();
				series = included.Where(c => IsNumber(c.DataType)).ToList();
				if (included.Count > 0 && series.Count == 0)
					InvalidDataReceived?.Invoke(this, new ChartDataInvalidEventArgs("No numeric column to plot."));
			}
			Invalidate();
		}

		double Value(DataRowView row, DataColumn c)
		{
			object v = row[c.ColumnName];
			return v == null || v is DBNull ? double.NaN : Convert.ToDouble(v);
		}

		void Range(out double min, out double max)
		{
			if (Axis.Y.RangeType == AxisRangeType.Custom) { min = Axis.Y.RangeMin; max = Axis.Y.RangeMax; }
			else
			{
				var all = Data.DataSource == null ? new List<double>() : Data.DataSource.Cast<DataRowView>().SelectMany(r => series.Select(c => Value(r, c))).Where(v => !double.IsNaN(v)).ToList();
				min = all.Count > 0 ? all.Min() : 0; max = all.Count > 0 ? all.Max() : 1;
				if (Data.ZeroAligned && min > 0) min = 0;
			}
			if (max <= min) max = min + 1;
		}

		PointF Point(Rectangle plot, int row, int rows, double v, double min, double max)
		{
			float x = plot.Left + (rows > 1 ? plot.Width * row / (float)(rows - 1) : plot.Width / 2f);
			float y = plot.Bottom - (float)((v - min) / (max - min) * plot.Height);
			return new PointF(x, y);
		}

		Rectangle Plot { get { return new Rectangle(Pad + 10, 10, Math.Max(1, Width - Pad - 20), Math.Max(1, Height - Pad - 10)); } }

		void Draw(Graphics g)
		{
			g.Clear(BackColor);
			var plot = Plot;
			g.DrawRectangle(Pens.Gray, plot);
			var view = Data.DataSource;
			if (view == null || view.Count == 0 || series.Count == 0)
			{
				if (!string.IsNullOrEmpty(EmptyChartText)) g.DrawString(EmptyChartText, Font, Brushes.Gray, plot);
				return;
			}
			double min, max;
			Range(out min, out max);
			g.DrawString(max.ToString("0.#"), Font, Brushes.Black, 0, plot.Top);
			g.DrawString(min.ToString("0.#"), Font, Brushes.Black, 0, plot.Bottom - Font.Height);
			var rows = view.Cast<DataRowView>().ToList();
			for (int s = 0; s < series.Count; s++)
			{
				// This stub uses only CustomPalette, whatever ModelStyle holds, and draws every
				// line blue when there is no palette; Infragistics chooses colors by ModelStyle.
				var palette = ColorModel.CustomPalette;
				var color = palette != null && palette.Length > 0 ? palette[s % palette.Length] : Color.Blue;
				using (var pen = new Pen(color, Math.Max(1, LineChart.Thickness)))
				{
					PointF? last = null;
					for (int r = 0; r < rows.Count; r++)
					{
						double v = Value(rows[r], series[s]);
						// In this stub only DontPlot changes anything: it breaks the line at a
						// missing value. Zero and InterpolateSimple both skip the point and join
						// its neighbours, unlike Infragistics, which plots a null as zero under
						// Zero.
						if (double.IsNaN(v)) { if (LineChart.NullHandling == NullHandling.DontPlot) last = null; continue; }
						var p = Point(plot, r, rows.Count, Math.Max(min, Math.Min(max, v)), min, max);
						if (last != null) g.DrawLine(pen, last.Value, p);
						g.FillEllipse(new SolidBrush(color), p.X - 2, p.Y - 2, 4, 4);
						last = p;
					}
				}
			}
		}

		protected override void OnPaint(PaintEventArgs e) { base.OnPaint(e); Draw(e.Graphics); }
		protected override void OnResize(EventArgs e) { base.OnResize(e); Invalidate(); }

		/// <summary>Raises ChartDataClicked for the row whose point lies nearest to the click.</summary>
		protected override void OnMouseClick(MouseEventArgs e)
		{
			base.OnMouseClick(e);
			var view = Data.DataSource;
			if (view == null || view.Count == 0 || series.Count == 0) return;
			double min, max;
			Range(out min, out max);
			var rows = view.Cast<DataRowView>().ToList();
			int bestRow = -1, bestCol = -1; double best = 8 * 8, bestValue = 0;
			for (int r = 0; r < rows.Count; r++)
				foreach (var c in series)
				{
					double v = Value(rows[r], c);
					if (double.IsNaN(v)) continue;
					var p = Point(Plot, r, rows.Count, Math.Max(min, Math.Min(max, v)), min, max);
					double d = (p.X - e.X) * (p.X - e.X) + (p.Y - e.Y) * (p.Y - e.Y);
					if (d <= best) { best = d; bestRow = r; bestCol = c.Ordinal; bestValue = v; }
				}
			if (bestRow >= 0) ChartDataClicked?.Invoke(this, new ChartDataEventArgs(bestRow, bestCol, bestValue));
		}

		public void SaveTo(string fileName, ImageFormat format)
		{
			using (var bmp = new Bitmap(Math.Max(1, Width), Math.Max(1, Height)))
			{
				using (var g = Graphics.FromImage(bmp)) Draw(g);
				bmp.Save(fileName, format);
			}
		}

		void System.ComponentModel.ISupportInitialize.BeginInit() { }
		void System.ComponentModel.ISupportInitialize.EndInit() { }
	}
}
