// Stands in for the Crystal Reports runtime (CrystalDecisions.*). A report file is plain XML:
//   <Report Title="..." Table="MeasurementInfo">
//     <Text Name="Text1" Section="Header" Top="0" Left="120" Width="2000" Text="Group report" />
//     <Field Name="Field5" Section="Detail" Field="SampleName" Left="3000" Width="1500" />
//     <Field Name="Field39" Section="Header" Field="Group.Customer" Top="200" Left="1400" Width="2000" />
//     <Subreport Name="MeasurementDetail" Table="MeasurementInfo"> ...objects... </Subreport>
//   </Report>
// Objects print on lines by Top, each at column Left/120 (twips as in the designer). Header and
// Footer objects print once (a field there shows the first row of its table), Detail objects once
// per row of the report's table. A subreport with Link="<relation>" prints under each row with
// that row's child rows, one without a Link after its report.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Xml.Linq;

namespace CrystalDecisions.Shared
{
	public enum ReportObjectKind { FieldObject, TextObject, LineObject, BoxObject, SubreportObject, PictureObject }
}

namespace CrystalDecisions.ReportSource
{
	// Kept so that the using lines naming this namespace resolve.
	internal static class NamespaceMarker { }
}

namespace CrystalDecisions.CrystalReports.Engine
{
	using CrystalDecisions.Shared;

	public class ReportObject
	{
		internal string Section = "Header";
		internal int Top;
		public string Name { get; internal set; }
		public ReportObjectKind Kind { get; internal set; }
		public int Left { get; set; }
		public int Width { get; set; }
	}

	public class TextObject : ReportObject
	{
		public string Text { get; set; }
	}

	public class FieldObject : ReportObject
	{
		/// <summary>Column name, or Table.Column for a column of another table.</summary>
		internal string Field;
	}

	public class ReportObjects : IEnumerable<ReportObject>
	{
		internal readonly List<ReportObject> Items = new List<ReportObject>();
		public int Count { get { return Items.Count; } }
		public ReportObject this[int index] { get { return Items[index]; } }
		public ReportObject this[string name] { get { return Items.First(o => o.Name == name); } }
		public IEnumerator<ReportObject> GetEnumerator() { return Items.GetEnumerator(); }
		IEnumerator IEnumerable.GetEnumerator() { return Items.GetEnumerator(); }
	}

	public class ReportDefinition
	{
		public ReportObjects ReportObjects { get; } = new ReportObjects();
	}

	public class SummaryInfo
	{
		public string ReportTitle { get; set; }
	}

	public class ReportDocument
	{
		internal string Table, Link;
		internal readonly List<ReportDocument> Subreports = new List<ReportDocument>();
		internal ReportDocument Owner;
		DataSet data;

		public ReportDefinition ReportDefinition { get; private set; } = new ReportDefinition();
		public SummaryInfo SummaryInfo { get; } = new SummaryInfo();
		internal string Name;

		public void Load(string filename)
		{
			var root = XDocument.Load(filename).Root;
			Read(root);
			SummaryInfo.ReportTitle = (string)root.Attribute("Title");
		}

		void Read(XElement e)
		{
			Name = (string)e.Attribute("Name");
			Table = (string)e.Attribute("Table");
			Link = (string)e.Attribute("Link");
			ReportDefinition = new ReportDefinition();
			Subreports.Clear();
			foreach (var x in e.Elements())
			{
				if (x.Name == "Subreport") { var sub = new ReportDocument { Owner = this }; sub.Read(x); Subreports.Add(sub); continue; }
				ReportObject o = x.Name == "Field" ? (ReportObject)new FieldObject { Field = (string)x.Attribute("Field"), Kind = ReportObjectKind.FieldObject }
					: new TextObject { Text = (string)x.Attribute("Text") ?? "", Kind = ReportObjectKind.TextObject };
				o.Name = (string)x.Attribute("Name");
				o.Section = (string)x.Attribute("Section") ?? "Header";
				o.Top = (int?)x.Attribute("Top") ?? 0;
				o.Left = (int?)x.Attribute("Left") ?? 0;
				o.Width = (int?)x.Attribute("Width") ?? 0;
				ReportDefinition.ReportObjects.Items.Add(o);
			}
		}

		/// <summary>The subreport of that name, or null.</summary>
		public ReportDocument OpenSubreport(string subreportName) { return Subreports.FirstOrDefault(s => s.Name == subreportName); }

		/// <summary>Keeps the data set the report prints; subreports print from it too.</summary>
		public void SetDataSource(object dataSet) { data = dataSet as DataSet; }

		DataSet Data { get { return data ?? Owner?.Data; } }

		static string Show(object v)
		{
			if (v == null || v is DBNull) return "";
			return v is IFormattable ? ((IFormattable)v).ToString(null, CultureInfo.CurrentCulture) : v.ToString();
		}

		string Value(FieldObject f, DataRow row)
		{
			var ds = Data;
			string field = f.Field ?? "";
			int dot = field.IndexOf('.');
			if (dot > 0)
			{
				var table = ds == null ? null : ds.Tables[field.Substring(0, dot)];
				if (row == null || row.Table != table) row = table != null && table.Rows.Count > 0 ? table.Rows[0] : null;
				field = field.Substring(dot + 1);
			}
			return row != null && row.Table.Columns.Contains(field) ? Show(row[field]) : "";
		}

		/// <summary>The report as text: header lines, the detail lines of each row (with linked
		/// subreports under it), footer lines, then the other subreports.</summary>
		internal void Render(StringBuilder sb, IEnumerable<DataRow> rows)
		{
			var objects = ReportDefinition.ReportObjects.Items;
			Lines(sb, objects.Where(o => o.Section == "Header"), null);
			var ds = Data;
			if (rows == null && ds != null && Table != null && ds.Tables.Contains(Table)) rows = ds.Tables[Table].Rows.Cast<DataRow>();
			foreach (var row in rows ?? Enumerable.Empty<DataRow>())
			{
				Lines(sb, objects.Where(o => o.Section == "Detail"), row);
				foreach (var sub in Subreports.Where(x => x.Link != null)) sub.Render(sb, row.GetChildRows(sub.Link));
			}
			Lines(sb, objects.Where(o => o.Section == "Footer"), null);
			foreach (var sub in Subreports.Where(x => x.Link == null)) { sb.AppendLine(); sub.Render(sb, null); }
		}

		void Lines(StringBuilder sb, IEnumerable<ReportObject> objects, DataRow row)
		{
			foreach (var line in objects.GroupBy(o => o.Top).OrderBy(g => g.Key))
			{
				var text = new StringBuilder();
				foreach (var o in line.OrderBy(o => o.Left))
				{
					int column = Math.Max(0, o.Left / 120);
					text.Append(text.Length < column ? new string(' ', column - text.Length) : text.Length > 0 ? " " : "");
					text.Append(o is TextObject ? ((TextObject)o).Text : Value((FieldObject)o, row));
				}
				sb.AppendLine(text.ToString().TrimEnd());
			}
		}
	}
}

namespace CrystalDecisions.CrystalReports
{
	// Kept so that the using lines naming this namespace resolve.
	internal static class NamespaceMarker { }
}

namespace CrystalDecisions.Windows.Forms
{
	using CrystalDecisions.CrystalReports.Engine;

	/// <summary>Shows its report as text: the title, the report's texts and its data rows.</summary>
	public class CrystalReportViewer : Control
	{
		readonly TextBox page = new TextBox { Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Both, WordWrap = false, Dock = DockStyle.Fill, Font = new Font(FontFamily.GenericMonospace, 9f), BackColor = Color.White };
		object source;

		public CrystalReportViewer() { Controls.Add(page); }

		public object ReportSource
		{
			get { return source; }
			set { source = value; RefreshReport(); }
		}

		public void RefreshReport()
		{
			var doc = source as ReportDocument;
			if (doc == null) { page.Text = ""; return; }
			var sb = new StringBuilder();
			if (!string.IsNullOrEmpty(doc.SummaryInfo.ReportTitle)) { sb.AppendLine(doc.SummaryInfo.ReportTitle); sb.AppendLine(); }
			doc.Render(sb, null);
			page.Text = sb.ToString().Replace("\r\n", "\n").Replace("\n", Environment.NewLine);
		}
	}
}
