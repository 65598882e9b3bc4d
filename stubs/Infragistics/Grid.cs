// Stands in for the Infragistics grid (Infragistics.Win.UltraWinGrid) and its Excel exporter on
// plain Windows Forms: band 0 of the bound table shows in a DataGridView, child bands come from
// the DataSet's relations, and the exporter writes a real .xls through NPOI (HSSF).
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;

namespace Infragistics.Win.UltraWinGrid
{
	public enum Activation { AllowEdit, ActivateOnly, NoEdit, Disabled }
	public enum ColumnAutoSizeMode { Default, None, VisibleRows, AllRowsInBand }
	public enum HeaderClickAction { Default, Select, SortSingle, SortMulti }
	public enum SortIndicator { Default, None, Ascending, Descending, Disabled }

	public class ColumnHeader
	{
		internal UltraGridColumn Column;
		string caption;
		int position;
		public Appearance Appearance { get; set; } = new Appearance();
		public int VisiblePosition { get { return position; } set { position = value; Column?.Band.Grid?.OrderColumns(); } }
		public string Caption { get { return caption; } set { caption = value; if (Column?.ViewColumn != null) Column.ViewColumn.HeaderText = value; } }
	}

	public class BandHeader
	{
		public string Caption { get; set; }
	}

	/// <summary>A column of a band; Caption, Hidden and VisiblePosition reach the shown grid at once.</summary>
	public class UltraGridColumn
	{
		internal DataGridViewColumn ViewColumn;
		bool hidden;
		internal UltraGridColumn(UltraGridBand band, DataColumn column)
		{
			Band = band; Key = column.ColumnName;
			Header = new ColumnHeader { Caption = column.Caption, VisiblePosition = column.Ordinal, Column = this };
		}
		public UltraGridBand Band { get; }
		public string Key { get; }
		public ColumnHeader Header { get; }
		/// <summary>
		/// Stored only: the whole grid is read-only in this stub, while in Infragistics this sets
		/// for each column whether its cells can be edited.
		/// </summary>
		public Activation CellActivation { get; set; }
		public bool Hidden { get { return hidden; } set { hidden = value; if (ViewColumn != null) ViewColumn.Visible = !value; } }
		/// <summary>
		/// Read only when the grid columns are built during binding and by the exporter, so a
		/// format set afterwards shows on screen only after the next binding, unlike Infragistics,
		/// which applies it at once.
		/// </summary>
		public string Format { get; set; }
		/// <summary>
		/// Stored only; this stub never sorts, where Infragistics sorts the band's rows by this
		/// column when the indicator is set.
		/// </summary>
		public SortIndicator SortIndicator { get; set; }
	}

	/// <summary>Keyed lists (keys compared without case), enumerable for foreach and LINQ.</summary>
	public class KeyedList<T> : IEnumerable<T>
	{
		internal readonly List<T> Items = new List<T>();
		readonly Func<T, string> key;
		internal KeyedList(Func<T, string> key) { this.key = key; }
		public int Count { get { return Items.Count; } }
		public T this[int index] { get { return Items[index]; } }
		public T this[string key]
		{
			get
			{
				foreach (var i in Items) if (string.Equals(this.key(i), key, StringComparison.OrdinalIgnoreCase)) return i;
				throw new ArgumentException("Key not found: " + key);
			}
		}
		public bool Exists(string key) { return Items.Any(i => string.Equals(this.key(i), key, StringComparison.OrdinalIgnoreCase)); }
		public IEnumerator<T> GetEnumerator() { return Items.GetEnumerator(); }
		IEnumerator IEnumerable.GetEnumerator() { return Items.GetEnumerator(); }
	}

	public class ColumnsCollection : KeyedList<UltraGridColumn> { internal ColumnsCollection() : base(c => c.Key) { } }
	public class BandsCollection : KeyedList<UltraGridBand> { internal BandsCollection() : base(b => b.Key) { } }
	public class CellsCollection : KeyedList<UltraGridCell> { internal CellsCollection() : base(c => c.Column.Key) { } }

	public class UltraGridBand
	{
		internal DataTable Table;
		internal DataRelation Relation;
		internal UltraGrid Grid;
		internal UltraGridBand(UltraGrid grid, string key, DataTable table, DataRelation relation)
		{
			Grid = grid; Key = key; Table = table; Relation = relation;
			foreach (DataColumn c in table.Columns) Columns.Items.Add(new UltraGridColumn(this, c));
		}
		public string Key { get; }
		public ColumnsCollection Columns { get; } = new ColumnsCollection();
		public BandHeader Header { get; } = new BandHeader();
		public bool HeaderVisible { get; set; }
		public int Index { get; internal set; }
		internal IEnumerable<UltraGridBand> ChildBands(UltraGridLayout layout) { return layout.Bands.Where(b => b.Relation != null && b.Relation.ParentTable == Table); }
		internal IEnumerable<UltraGridColumn> ShownColumns { get { return Columns.Where(c => !c.Hidden).OrderBy(c => c.Header.VisiblePosition); } }
	}

	/// <summary>
	/// None of these settings is read in this stub, so appearances, padding, widths, header clicks
	/// and row filtering keep the DataGridView defaults; in Infragistics they style and size the
	/// rows and cells of every band.
	/// </summary>
	public class UltraGridOverride
	{
		public Appearance CellAppearance { get; set; } = new Appearance();
		public int CellPadding { get; set; }
		public ColumnAutoSizeMode ColumnAutoSizeMode { get; set; }
		public Appearance RowAlternateAppearance { get; set; } = new Appearance();
		public Appearance RowAppearance { get; set; } = new Appearance();
		public Appearance SelectedRowAppearance { get; set; } = new Appearance();
		public int DefaultColWidth { get; set; }
		public HeaderClickAction HeaderClickAction { get; set; }
		public DefaultableBoolean AllowRowFiltering { get; set; }
	}

	public class UltraGridLayout
	{
		public AppearancesCollection Appearances { get; } = new AppearancesCollection();
		public UltraGridOverride Override { get; private set; } = new UltraGridOverride();
		public BandsCollection Bands { get; } = new BandsCollection();
		public Appearance Appearance { get; set; } = new Appearance();
		internal void Reset() { Appearances.Clear(); Override = new UltraGridOverride(); }
	}

	public class UltraGridCell
	{
		internal UltraGridCell(UltraGridRow row, UltraGridColumn column) { Row = row; Column = column; }
		public UltraGridRow Row { get; }
		public UltraGridColumn Column { get; }
		public object Value { get { return Row.Data[Column.Key]; } set { Row.Data[Column.Key] = value; } }
		public bool Hidden { get; set; }
		public Appearance Appearance { get; set; } = new Appearance();
	}

	public class UltraGridRow
	{
		internal readonly UltraGrid Grid;
		internal DataRowView Data;
		internal UltraGridRow(UltraGrid grid, UltraGridBand band, DataRowView data)
		{
			Grid = grid; Band = band; Data = data;
			foreach (var c in band.Columns) Cells.Items.Add(new UltraGridCell(this, c));
		}
		public UltraGridBand Band { get; }
		public CellsCollection Cells { get; } = new CellsCollection();
		public object ListObject { get { return Data; } }
		/// <summary>
		/// Only stored; this stub shows no child rows on screen, where Infragistics expands the row
		/// to show the rows of its child bands.
		/// </summary>
		public bool Expanded { get; set; }
		public bool Selected
		{
			get { var r = Grid.ViewRow(this); return r != null && r.Selected; }
			set { var r = Grid.ViewRow(this); if (r != null) r.Selected = value; }
		}
		public void Activate() { Grid.ActiveRow = this; }
		public bool Delete() { Data.Delete(); return true; }
		/// <summary>The rows of a child band under this row.</summary>
		internal IEnumerable<UltraGridRow> ChildRows(UltraGridBand child)
		{
			foreach (DataRowView v in Data.CreateChildView(child.Relation)) yield return Grid.Wrap(child, v);
		}
	}

	public class RowsCollection : IEnumerable<UltraGridRow>
	{
		readonly List<UltraGridRow> items;
		internal RowsCollection(List<UltraGridRow> items) { this.items = items; }
		public int Count { get { return items.Count; } }
		public UltraGridRow this[int index] { get { return items[index]; } }
		public IEnumerator<UltraGridRow> GetEnumerator() { return items.GetEnumerator(); }
		IEnumerator IEnumerable.GetEnumerator() { return items.GetEnumerator(); }
	}

	public class SelectedRowsCollection : RowsCollection { internal SelectedRowsCollection(List<UltraGridRow> items) : base(items) { } }

	public class Selected
	{
		readonly UltraGrid grid;
		internal Selected(UltraGrid grid) { this.grid = grid; }
		public SelectedRowsCollection Rows { get { return new SelectedRowsCollection(grid.SelectedRowList()); } }
	}

	public class InitializeLayoutEventArgs : EventArgs
	{
		public InitializeLayoutEventArgs(UltraGridLayout layout) { Layout = layout; }
		public UltraGridLayout Layout { get; }
	}
	public class InitializeRowEventArgs : EventArgs
	{
		public InitializeRowEventArgs(UltraGridRow row, bool reInitialize) { Row = row; ReInitialize = reInitialize; }
		public UltraGridRow Row { get; }
		public bool ReInitialize { get; }
	}
	public class AfterSelectChangeEventArgs : EventArgs { }
	public class BeforeRowFilterDropDownEventArgs : CancelEventArgs { }
	public class BeforeRowsDeletedEventArgs : CancelEventArgs
	{
		public BeforeRowsDeletedEventArgs(UltraGridRow[] rows) { Rows = rows; }
		public UltraGridRow[] Rows { get; }
		public bool DisplayPromptMsg { get; set; } = true;
	}
	public delegate void InitializeLayoutEventHandler(object sender, InitializeLayoutEventArgs e);
	public delegate void InitializeRowEventHandler(object sender, InitializeRowEventArgs e);
	public delegate void AfterSelectChangeEventHandler(object sender, AfterSelectChangeEventArgs e);
	public delegate void BeforeRowFilterDropDownEventHandler(object sender, BeforeRowFilterDropDownEventArgs e);
	public delegate void BeforeRowsDeletedEventHandler(object sender, BeforeRowsDeletedEventArgs e);

	/// <summary>
	/// Binds a DataView (or a DataSet table by name) and shows band 0 in a DataGridView. Columns
	/// come from the table's DataColumns; child bands from the relations below the table, keyed by
	/// relation name, in depth-first order. InitializeLayout runs on every binding, InitializeRow
	/// for each new or changed row.
	/// </summary>
	public class UltraGrid : Control, ISupportInitialize
	{
		readonly DataGridView view = new DataGridView();
		readonly Dictionary<UltraGridBand, Dictionary<DataRow, UltraGridRow>> rows = new Dictionary<UltraGridBand, Dictionary<DataRow, UltraGridRow>>();
		object dataSource;
		DataView bound;
		bool fresh;

		public UltraGrid()
		{
			Selected = new Selected(this);
			view.Dock = DockStyle.Fill;
			view.AutoGenerateColumns = false;
			// Makes every cell read-only, unlike Infragistics, whose grid lets the user edit cells
			// by default.
			view.ReadOnly = true;
			view.AllowUserToAddRows = false;
			view.AllowUserToDeleteRows = false;
			view.RowHeadersVisible = false;
			view.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
			view.MultiSelect = true;
			view.SelectionChanged += (s, e) => AfterSelectChange?.Invoke(this, new AfterSelectChangeEventArgs());
			view.CellFormatting += OnCellFormatting;
			view.DataBindingComplete += (s, e) => { if (fresh) { fresh = false; view.ClearSelection(); } };
			view.KeyDown += (s, e) => { if (e.KeyCode == Keys.Delete) { DeleteSelectedRows(); e.Handled = true; } };
			view.MouseDown += (s, e) => OnMouseDown(e);
			view.MouseUp += (s, e) => OnMouseUp(e);
			Controls.Add(view);
		}

		public Selected Selected { get; }
		public UltraGridLayout DisplayLayout { get; private set; } = new UltraGridLayout();
		public bool FlatMode { get; set; }
		public event InitializeLayoutEventHandler InitializeLayout;
		public event InitializeRowEventHandler InitializeRow;
		public event AfterSelectChangeEventHandler AfterSelectChange;
		public event BeforeRowsDeletedEventHandler BeforeRowsDeleted;
		/// <summary>
		/// Never raised in this stub, which shows no filter drop-downs; Infragistics raises it
		/// before showing a column's filter list when row filtering is on.
		/// </summary>
		public event BeforeRowFilterDropDownEventHandler BeforeRowFilterDropDown;

		public object DataSource { get { return dataSource; } set { SetDataBinding(value, null); } }

		public void SetDataBinding(object dataSource, string dataMember)
		{
			this.dataSource = dataSource;
			DataView dv = dataSource as DataView;
			if (dv == null && dataSource is DataSet) dv = ((DataSet)dataSource).Tables[dataMember].DefaultView;
			if (dv == null && dataSource is DataTable) dv = ((DataTable)dataSource).DefaultView;
			if (bound != null) bound.ListChanged -= OnListChanged;
			bound = dv;
			rows.Clear();
			DisplayLayout.Bands.Items.Clear();
			if (dv != null)
			{
				AddBand(dv.Table.TableName, dv.Table, null);
				bound.ListChanged += OnListChanged;
			}
			InitializeLayout?.Invoke(this, new InitializeLayoutEventArgs(DisplayLayout));
			view.DataSource = null;
			ShowColumns();
			fresh = true;
			view.DataSource = dv;
			if (view.Rows.Count > 0) { fresh = false; view.ClearSelection(); }
			foreach (var r in Rows) { }
		}

		void AddBand(string key, DataTable table, DataRelation relation)
		{
			var band = new UltraGridBand(this, key, table, relation) { Index = DisplayLayout.Bands.Count };
			DisplayLayout.Bands.Items.Add(band);
			foreach (DataRelation r in table.ChildRelations) AddBand(r.RelationName, r.ChildTable, r);
		}

		/// <summary>Clears the layout's settings; the bands of the bound data stay.</summary>
		public void ResetDisplayLayout() { DisplayLayout.Reset(); }

		/// <summary>Makes a grid column for every column of band 0, hidden ones not shown.</summary>
		void ShowColumns()
		{
			view.Columns.Clear();
			if (DisplayLayout.Bands.Count == 0) return;
			var band = DisplayLayout.Bands[0];
			foreach (var c in band.Columns)
			{
				DataGridViewColumn col = band.Table.Columns[c.Key].DataType == typeof(bool) ? (DataGridViewColumn)new DataGridViewCheckBoxColumn() : new DataGridViewTextBoxColumn();
				col.DataPropertyName = c.Key; col.Name = c.Key; col.HeaderText = c.Header.Caption; col.Visible = !c.Hidden;
				col.SortMode = DataGridViewColumnSortMode.NotSortable;
				if (c.Format != null) col.DefaultCellStyle.Format = c.Format;
				view.Columns.Add(col);
				c.ViewColumn = col;
			}
			OrderColumns();
		}

		internal void OrderColumns()
		{
			if (DisplayLayout.Bands.Count == 0 || view.Columns.Count == 0) return;
			int i = 0;
			foreach (var c in DisplayLayout.Bands[0].Columns.OrderBy(c => c.Header.VisiblePosition))
				if (c.ViewColumn != null && c.ViewColumn.DataGridView == view) c.ViewColumn.DisplayIndex = i++;
		}

		void OnListChanged(object sender, ListChangedEventArgs e)
		{
			if (e.ListChangedType == ListChangedType.ItemChanged && e.NewIndex >= 0 && e.NewIndex < bound.Count)
				InitializeRow?.Invoke(this, new InitializeRowEventArgs(Wrap(DisplayLayout.Bands[0], bound[e.NewIndex]), true));
			else foreach (var r in Rows) { }
		}

		internal UltraGridRow Wrap(UltraGridBand band, DataRowView data)
		{
			Dictionary<DataRow, UltraGridRow> map;
			if (!rows.TryGetValue(band, out map)) rows[band] = map = new Dictionary<DataRow, UltraGridRow>();
			UltraGridRow row;
			if (map.TryGetValue(data.Row, out row)) { row.Data = data; return row; }
			row = map[data.Row] = new UltraGridRow(this, band, data);
			InitializeRow?.Invoke(this, new InitializeRowEventArgs(row, false));
			return row;
		}

		/// <summary>The rows of band 0 in the order of the bound view.</summary>
		public RowsCollection Rows
		{
			get
			{
				var list = new List<UltraGridRow>();
				if (bound != null) foreach (DataRowView v in bound) list.Add(Wrap(DisplayLayout.Bands[0], v));
				return new RowsCollection(list);
			}
		}

		internal DataGridViewRow ViewRow(UltraGridRow row)
		{
			foreach (DataGridViewRow r in view.Rows) { var v = r.DataBoundItem as DataRowView; if (v != null && v.Row == row.Data.Row) return r; }
			return null;
		}

		UltraGridRow GridRow(DataGridViewRow r)
		{
			var v = r == null ? null : r.DataBoundItem as DataRowView;
			return v == null ? null : Wrap(DisplayLayout.Bands[0], v);
		}

		internal List<UltraGridRow> SelectedRowList()
		{
			return view.SelectedRows.Cast<DataGridViewRow>().OrderBy(r => r.Index).Select(GridRow).Where(r => r != null).ToList();
		}

		public UltraGridRow ActiveRow
		{
			get { return GridRow(view.CurrentRow); }
			set
			{
				var r = value == null ? null : ViewRow(value);
				var cell = r == null ? null : r.Cells.Cast<DataGridViewCell>().FirstOrDefault(c => c.Visible);
				if (cell != null) view.CurrentCell = cell;
			}
		}

		void DeleteSelectedRows()
		{
			var sel = SelectedRowList();
			if (sel.Count == 0) return;
			var e = new BeforeRowsDeletedEventArgs(sel.ToArray());
			BeforeRowsDeleted?.Invoke(this, e);
			if (e.Cancel) return;
			if (e.DisplayPromptMsg && MessageBox.Show("Delete " + sel.Count + " row(s)?", "Delete rows", MessageBoxButtons.YesNo) != DialogResult.Yes) return;
			foreach (var r in sel) r.Delete();
		}

		void OnCellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
		{
			if (e.RowIndex < 0 || e.ColumnIndex < 0) return;
			var row = GridRow(view.Rows[e.RowIndex]);
			if (row == null) return;
			var cell = row.Cells[view.Columns[e.ColumnIndex].Name];
			if (cell.Hidden) { e.Value = ""; e.FormattingApplied = true; }
			if (!cell.Appearance.BackColor.IsEmpty && cell.Appearance.BackColor != Color.Transparent) e.CellStyle.BackColor = cell.Appearance.BackColor;
		}

		protected override void OnContextMenuStripChanged(EventArgs e) { base.OnContextMenuStripChanged(e); view.ContextMenuStrip = ContextMenuStrip; }

		void ISupportInitialize.BeginInit() { }
		void ISupportInitialize.EndInit() { }
	}
}

namespace Infragistics.Win.UltraWinGrid.ExcelExport
{
	using Infragistics.Excel;

	public class BeginExportEventArgs : EventArgs
	{
		public BeginExportEventArgs(Workbook workbook, Worksheet sheet) { Workbook = workbook; CurrentWorksheet = sheet; }
		public Workbook Workbook { get; }
		public Worksheet CurrentWorksheet { get; set; }
	}
	public delegate void BeginExportEventHandler(object sender, BeginExportEventArgs e);

	/// <summary>
	/// Writes a grid into an .xls file (HSSF): per band a caption row of the shown columns in their
	/// visible order (hidden columns left out), then the rows, each followed by its child band rows
	/// indented one column further.
	/// </summary>
	public class UltraGridExcelExporter : Component
	{
		public event BeginExportEventHandler BeginExport;

		public Workbook Export(UltraGrid grid, string fileName)
		{
			var workbook = new Workbook();
			var e = new BeginExportEventArgs(workbook, null);
			BeginExport?.Invoke(this, e);
			var sheet = e.CurrentWorksheet ?? workbook.ActiveWorksheet ?? workbook.Worksheets.Add("Sheet1");

			var xls = new HSSFWorkbook();
			var bold = xls.CreateCellStyle();
			var font = xls.CreateFont(); font.IsBold = true; bold.SetFont(font);
			foreach (var w in workbook.Worksheets) xls.CreateSheet(w.Name);
			if (xls.NumberOfSheets == 0) xls.CreateSheet(sheet.Name);
			var target = xls.GetSheet(sheet.Name);
			xls.SetActiveSheet(xls.GetSheetIndex(target));

			int rowIndex = 0;
			var layout = grid.DisplayLayout;
			if (layout.Bands.Count > 0)
				WriteBand(target, bold, layout, layout.Bands[0], grid.Rows, 0, ref rowIndex);

			using (var fs = new FileStream(fileName, FileMode.Create, FileAccess.Write)) xls.Write(fs);
			// The returned Workbook holds none of the grid data, which goes only into the file
			// written through NPOI; in Infragistics the returned workbook contains the exported
			// rows.
			return workbook;
		}

		static void WriteBand(ISheet sheet, ICellStyle bold, UltraGridLayout layout, UltraGridBand band, IEnumerable<UltraGridRow> rows, int indent, ref int rowIndex)
		{
			var cols = band.ShownColumns.ToList();
			bool header = true;
			foreach (var row in rows)
			{
				if (header)
				{
					if (band.HeaderVisible && !string.IsNullOrEmpty(band.Header.Caption))
						sheet.CreateRow(rowIndex++).CreateCell(indent).SetCellValue(band.Header.Caption);
					var h = sheet.CreateRow(rowIndex++);
					for (int i = 0; i < cols.Count; i++) { var c = h.CreateCell(indent + i); c.SetCellValue(cols[i].Header.Caption ?? cols[i].Key); c.CellStyle = bold; }
					header = false;
				}
				var x = sheet.CreateRow(rowIndex++);
				for (int i = 0; i < cols.Count; i++)
				{
					var cell = row.Cells[cols[i].Key];
					if (cell.Hidden) continue;
					object v = cell.Value;
					var c = x.CreateCell(indent + i);
					if (v == null || v is DBNull) continue;
					if (v is double || v is float || v is int || v is short || v is long || v is decimal || v is byte) c.SetCellValue(Convert.ToDouble(v));
					else if (v is bool) c.SetCellValue((bool)v);
					else if (v is DateTime && cols[i].Format == null) c.SetCellValue(((DateTime)v).ToString());
					else c.SetCellValue(cols[i].Format != null && v is IFormattable ? ((IFormattable)v).ToString(cols[i].Format, null) : Convert.ToString(v));
				}
				foreach (var child in band.ChildBands(layout))
					WriteBand(sheet, bold, layout, child, row.ChildRows(child).ToList(), indent + 1, ref rowIndex);
			}
		}
	}
}
