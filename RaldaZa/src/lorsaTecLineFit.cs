/*
 * A form that edits the linearity table of one angle. It reads that angle's block of var codes
 * from the gauge flash into two DataTables: a header table holding enable and length, and a values
 * table holding reference, measured and deviation. Both tables are bound to grids, and each edited
 * cell is written back to flash through SetFlash. Choosing an angle triggers RefreshData. The
 * Measure button takes a live reading and sends it through the same edit handler as a typed value.
 * Reset zeroes the whole block and then rereads it.
 */
using System;
using System.Data;
using System.Windows.Forms;
using DordaVik;
using static DordaVik.Codes;

namespace RaldaZa {
	/// <summary>
	/// Calibration window for the linearity table of one measuring angle (A1 to A3). Every edit is
	/// written straight into the gauge's flash, one var code per cell.
	/// </summary>
	public class lorsaTecLineFit : Form {

		/// <summary>
		/// The DataTable columns use these names, and the grids generate their columns from those
		/// tables with the same names. This is why the edit handlers can switch on the grid column
		/// Name.
		/// </summary>
		private const string cColumnEnabled = "Enabled";
		private const string cColumnLength = "Length";
		private const string cColumnNumber = "#";
		private const string cColumnRef = "Reference in (dGU)";
		private const string cColumnMeasured = "Measured Value (dGU)";
		private const string cColumnDev = "Devation (dGU)";
		private const string cReset = "Do you want to reset {0}?";
		private const string cZero = "0";
		private const string cA1 = "A1";
		private const string cA2 = "A2";
		private const string cA3 = "A3";
		/// <summary>
		/// Compared against the status slot (index 2) of every communication answer.
		/// </summary>
		private const string cCommunicationOK = "1";
		//offset betwwen the angles in the "flash memory" of the gauge
		private const int cAngleOffset = 100;
		/// <summary>
		/// Used both as the number of var codes per row (one pair) and as the number of header var
		/// codes at the start of an angle block.
		/// </summary>
		private const int cHeaderLength = 2;
		/// <summary>
		/// Offsets inside one angle block, added to angle × cAngleOffset. A1 uses 138 for enable,
		/// 139 for length and 140 onward for value pairs.
		/// </summary>
		private const int cEnableOffset = 38;
		private const int cLengthOffset = 39;
		private const int cValuesOffset = 40;
		/// <summary>
		/// Index is the angle mode (1 to 3); slot 0 is never read.
		/// </summary>
		private readonly int[] cAnglesBin = new int[] { 0, 3, 5, 7 };

		private System.ComponentModel.IContainer components = null;
		private Panel panelButton;
		private Button buttonMeasure;
		private TableLayoutPanel tableLayoutPanel1;
		private Button buttonClose;
		private Panel panelTop;
		private Panel panelRight;
		private GroupBox groupBoxTop;
		private GroupBox groupBoxRight;
		private Label labelInfo;
		private ComboBox comboBoxAngle;
		private Label labelMeasure;
		private NumericUpDown numericUpDownMeasurePerSample;
		private NumericUpDown numericUpDownNumberInterpoly;
		private DataGridView dataGridViewHeader;
		private DataGridView dataGridViewValues;
		private Label labelNumInterpoly;
		private Label labelMeasPerSample;
		private Button buttonReset;

		/// <summary>
		/// The header table holds a single row. The values table holds one row per
		/// measured/deviation pair, in var code order.
		/// </summary>
		private DataTable mTableHeader;
		private DataTable mTableValues;
		/// <summary>
		/// The count of public fields on AngleVarCodeBelvalix1120, taken as the number of var codes
		/// in one angle block. It sizes the read loop, the length clamp and the reset loop.
		/// </summary>
		private int mVarCodeLength;
		private int mVarCodeValuesLength;

		protected override void Dispose(bool disposing) {
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Designer layout. It also wires the grid CellEndEdit and ColumnAdded handlers that the
		/// rest of the form relies on.
		/// </summary>
		private void InitializeComponent() {
			this.panelButton = new System.Windows.Forms.Panel();
			this.labelInfo = new System.Windows.Forms.Label();
			this.buttonClose = new System.Windows.Forms.Button();
			this.buttonMeasure = new System.Windows.Forms.Button();
			this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
			this.dataGridViewHeader = new System.Windows.Forms.DataGridView();
			this.dataGridViewValues = new System.Windows.Forms.DataGridView();
			this.panelTop = new System.Windows.Forms.Panel();
			this.groupBoxTop = new System.Windows.Forms.GroupBox();
			this.labelMeasPerSample = new System.Windows.Forms.Label();
			this.labelNumInterpoly = new System.Windows.Forms.Label();
			this.numericUpDownMeasurePerSample = new System.Windows.Forms.NumericUpDown();
			this.numericUpDownNumberInterpoly = new System.Windows.Forms.NumericUpDown();
			this.comboBoxAngle = new System.Windows.Forms.ComboBox();
			this.panelRight = new System.Windows.Forms.Panel();
			this.groupBoxRight = new System.Windows.Forms.GroupBox();
			this.labelMeasure = new System.Windows.Forms.Label();
			this.buttonReset = new System.Windows.Forms.Button();
			this.panelButton.SuspendLayout();
			this.tableLayoutPanel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.dataGridViewHeader)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dataGridViewValues)).BeginInit();
			this.panelTop.SuspendLayout();
			this.groupBoxTop.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownMeasurePerSample)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownNumberInterpoly)).BeginInit();
			this.panelRight.SuspendLayout();
			this.groupBoxRight.SuspendLayout();
			this.SuspendLayout();
			// 
			// panelButton
			// 
			this.panelButton.Controls.Add(this.labelInfo);
			this.panelButton.Controls.Add(this.buttonClose);
			this.panelButton.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panelButton.Location = new System.Drawing.Point(0, 427);
			this.panelButton.Name = "panelButton";
			this.panelButton.Size = new System.Drawing.Size(574, 34);
			this.panelButton.TabIndex = 0;
			// 
			// labelInfo
			// 
			this.labelInfo.AutoSize = true;
			this.labelInfo.Location = new System.Drawing.Point(12, 11);
			this.labelInfo.Name = "labelInfo";
			this.labelInfo.Size = new System.Drawing.Size(0, 13);
			this.labelInfo.TabIndex = 2;
			// 
			// buttonClose
			// 
			this.buttonClose.Anchor = System.Windows.Forms.AnchorStyles.Right;
			this.buttonClose.Location = new System.Drawing.Point(487, 6);
			this.buttonClose.Name = "buttonClose";
			this.buttonClose.Size = new System.Drawing.Size(75, 23);
			this.buttonClose.TabIndex = 1;
			this.buttonClose.Text = "Close";
			this.buttonClose.UseVisualStyleBackColor = true;
			this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
			// 
			// buttonMeasure
			// 
			this.buttonMeasure.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
			this.buttonMeasure.Location = new System.Drawing.Point(33, 290);
			this.buttonMeasure.Name = "buttonMeasure";
			this.buttonMeasure.Size = new System.Drawing.Size(75, 23);
			this.buttonMeasure.TabIndex = 0;
			this.buttonMeasure.Text = "Measure";
			this.buttonMeasure.UseVisualStyleBackColor = true;
			this.buttonMeasure.Click += new System.EventHandler(this.buttonMeasure_Click);
			// 
			// tableLayoutPanel1
			// 
			this.tableLayoutPanel1.AutoScroll = true;
			this.tableLayoutPanel1.ColumnCount = 1;
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tableLayoutPanel1.Controls.Add(this.dataGridViewHeader, 0, 0);
			this.tableLayoutPanel1.Controls.Add(this.dataGridViewValues, 0, 2);
			this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 90);
			this.tableLayoutPanel1.Name = "tableLayoutPanel1";
			this.tableLayoutPanel1.RowCount = 3;
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 80F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanel1.Size = new System.Drawing.Size(423, 337);
			this.tableLayoutPanel1.TabIndex = 2;
			// 
			// dataGridViewHeader
			// 
			this.dataGridViewHeader.AllowUserToAddRows = false;
			this.dataGridViewHeader.AllowUserToDeleteRows = false;
			this.dataGridViewHeader.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.dataGridViewHeader.Dock = System.Windows.Forms.DockStyle.Fill;
			this.dataGridViewHeader.Location = new System.Drawing.Point(3, 3);
			this.dataGridViewHeader.Name = "dataGridViewHeader";
			this.dataGridViewHeader.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
			this.dataGridViewHeader.Size = new System.Drawing.Size(417, 74);
			this.dataGridViewHeader.TabIndex = 0;
			this.dataGridViewHeader.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridViewHeader_CellEndEdit);
			this.dataGridViewHeader.ColumnAdded += new System.Windows.Forms.DataGridViewColumnEventHandler(this.dataGridViewHeader_ColumnAdded);
			// 
			// dataGridViewValues
			// 
			this.dataGridViewValues.AllowUserToAddRows = false;
			this.dataGridViewValues.AllowUserToDeleteRows = false;
			this.dataGridViewValues.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.dataGridViewValues.Dock = System.Windows.Forms.DockStyle.Fill;
			this.dataGridViewValues.Location = new System.Drawing.Point(3, 93);
			this.dataGridViewValues.Name = "dataGridViewValues";
			this.dataGridViewValues.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
			this.dataGridViewValues.Size = new System.Drawing.Size(417, 241);
			this.dataGridViewValues.TabIndex = 1;
			this.dataGridViewValues.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridViewValues_CellEndEdit);
			this.dataGridViewValues.ColumnAdded += new System.Windows.Forms.DataGridViewColumnEventHandler(this.dataGridViewValues_ColumnAdded);
			// 
			// panelTop
			// 
			this.panelTop.Controls.Add(this.groupBoxTop);
			this.panelTop.Dock = System.Windows.Forms.DockStyle.Top;
			this.panelTop.Location = new System.Drawing.Point(0, 0);
			this.panelTop.Name = "panelTop";
			this.panelTop.Padding = new System.Windows.Forms.Padding(5);
			this.panelTop.Size = new System.Drawing.Size(574, 90);
			this.panelTop.TabIndex = 3;
			// 
			// groupBoxTop
			// 
			this.groupBoxTop.Controls.Add(this.buttonReset);
			this.groupBoxTop.Controls.Add(this.labelMeasPerSample);
			this.groupBoxTop.Controls.Add(this.labelNumInterpoly);
			this.groupBoxTop.Controls.Add(this.numericUpDownMeasurePerSample);
			this.groupBoxTop.Controls.Add(this.numericUpDownNumberInterpoly);
			this.groupBoxTop.Controls.Add(this.comboBoxAngle);
			this.groupBoxTop.Dock = System.Windows.Forms.DockStyle.Fill;
			this.groupBoxTop.Location = new System.Drawing.Point(5, 5);
			this.groupBoxTop.Name = "groupBoxTop";
			this.groupBoxTop.Size = new System.Drawing.Size(564, 80);
			this.groupBoxTop.TabIndex = 0;
			this.groupBoxTop.TabStop = false;
			this.groupBoxTop.Text = "Settings";
			// 
			// labelMeasPerSample
			// 
			this.labelMeasPerSample.Anchor = System.Windows.Forms.AnchorStyles.Right;
			this.labelMeasPerSample.AutoSize = true;
			this.labelMeasPerSample.Location = new System.Drawing.Point(216, 50);
			this.labelMeasPerSample.Name = "labelMeasPerSample";
			this.labelMeasPerSample.Size = new System.Drawing.Size(112, 13);
			this.labelMeasPerSample.TabIndex = 5;
			this.labelMeasPerSample.Text = "Measurm. per Sample:";
			// 
			// labelNumInterpoly
			// 
			this.labelNumInterpoly.Anchor = System.Windows.Forms.AnchorStyles.Right;
			this.labelNumInterpoly.AutoSize = true;
			this.labelNumInterpoly.Location = new System.Drawing.Point(216, 24);
			this.labelNumInterpoly.Name = "labelNumInterpoly";
			this.labelNumInterpoly.Size = new System.Drawing.Size(93, 13);
			this.labelNumInterpoly.TabIndex = 4;
			this.labelNumInterpoly.Text = "Num. of Interpoly.:";
			// 
			// numericUpDownMeasurePerSample
			// 
			this.numericUpDownMeasurePerSample.Anchor = System.Windows.Forms.AnchorStyles.Right;
			this.numericUpDownMeasurePerSample.Location = new System.Drawing.Point(331, 48);
			this.numericUpDownMeasurePerSample.Maximum = new decimal(new int[] { 3, 0, 0, 0 });
			this.numericUpDownMeasurePerSample.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
			this.numericUpDownMeasurePerSample.Name = "numericUpDownMeasurePerSample";
			this.numericUpDownMeasurePerSample.Size = new System.Drawing.Size(82, 20);
			this.numericUpDownMeasurePerSample.TabIndex = 2;
			this.numericUpDownMeasurePerSample.Value = new decimal(new int[] { 1, 0, 0, 0 });
			// 
			// numericUpDownNumberInterpoly
			// 
			this.numericUpDownNumberInterpoly.Anchor = System.Windows.Forms.AnchorStyles.Right;
			this.numericUpDownNumberInterpoly.Location = new System.Drawing.Point(331, 22);
			this.numericUpDownNumberInterpoly.Maximum = new decimal(new int[] { 16, 0, 0, 0 });
			this.numericUpDownNumberInterpoly.Name = "numericUpDownNumberInterpoly";
			this.numericUpDownNumberInterpoly.Size = new System.Drawing.Size(82, 20);
			this.numericUpDownNumberInterpoly.TabIndex = 1;
			// 
			// comboBoxAngle
			// 
			this.comboBoxAngle.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.comboBoxAngle.FormattingEnabled = true;
			this.comboBoxAngle.Location = new System.Drawing.Point(12, 24);
			this.comboBoxAngle.Name = "comboBoxAngle";
			this.comboBoxAngle.Size = new System.Drawing.Size(111, 21);
			this.comboBoxAngle.TabIndex = 0;
			this.comboBoxAngle.SelectedIndexChanged += new System.EventHandler(this.comboBoxAngle_SelectedIndexChanged);
			// 
			// panelRight
			// 
			this.panelRight.Controls.Add(this.groupBoxRight);
			this.panelRight.Dock = System.Windows.Forms.DockStyle.Right;
			this.panelRight.Location = new System.Drawing.Point(423, 90);
			this.panelRight.Name = "panelRight";
			this.panelRight.Padding = new System.Windows.Forms.Padding(5);
			this.panelRight.Size = new System.Drawing.Size(151, 337);
			this.panelRight.TabIndex = 4;
			// 
			// groupBoxRight
			// 
			this.groupBoxRight.Controls.Add(this.labelMeasure);
			this.groupBoxRight.Controls.Add(this.buttonMeasure);
			this.groupBoxRight.Dock = System.Windows.Forms.DockStyle.Fill;
			this.groupBoxRight.Location = new System.Drawing.Point(5, 5);
			this.groupBoxRight.Name = "groupBoxRight";
			this.groupBoxRight.Padding = new System.Windows.Forms.Padding(5);
			this.groupBoxRight.Size = new System.Drawing.Size(141, 327);
			this.groupBoxRight.TabIndex = 0;
			this.groupBoxRight.TabStop = false;
			this.groupBoxRight.Text = "Measure";
			// 
			// labelMeasure
			// 
			this.labelMeasure.AutoSize = true;
			this.labelMeasure.Dock = System.Windows.Forms.DockStyle.Fill;
			this.labelMeasure.Location = new System.Drawing.Point(5, 18);
			this.labelMeasure.MaximumSize = new System.Drawing.Size(130, 0);
			this.labelMeasure.Name = "labelMeasure";
			this.labelMeasure.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.labelMeasure.Size = new System.Drawing.Size(124, 13);
			this.labelMeasure.TabIndex = 1;
			this.labelMeasure.Text = "Select row and measure.";
			// 
			// buttonReset
			// 
			this.buttonReset.Location = new System.Drawing.Point(456, 24);
			this.buttonReset.Name = "buttonReset";
			this.buttonReset.Size = new System.Drawing.Size(75, 23);
			this.buttonReset.TabIndex = 6;
			this.buttonReset.Text = "Reset";
			this.buttonReset.UseVisualStyleBackColor = true;
			this.buttonReset.Click += new System.EventHandler(this.buttonReset_Click);
			// 
			// lorsaTecLineFit
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(574, 461);
			this.Controls.Add(this.tableLayoutPanel1);
			this.Controls.Add(this.panelRight);
			this.Controls.Add(this.panelTop);
			this.Controls.Add(this.panelButton);
			this.Name = "lorsaTecLineFit";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "lorsaTecLineFit";
			this.Load += new System.EventHandler(this.lorsaTecLineFit_Load);
			this.panelButton.ResumeLayout(false);
			this.panelButton.PerformLayout();
			this.tableLayoutPanel1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.dataGridViewHeader)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dataGridViewValues)).EndInit();
			this.panelTop.ResumeLayout(false);
			this.groupBoxTop.ResumeLayout(false);
			this.groupBoxTop.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownMeasurePerSample)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownNumberInterpoly)).EndInit();
			this.panelRight.ResumeLayout(false);
			this.groupBoxRight.ResumeLayout(false);
			this.groupBoxRight.PerformLayout();
			this.ResumeLayout(false);

		}

		#endregion

		/// <summary>
		/// Init runs here rather than in Load, so both tables exist before Load selects the first
		/// angle and triggers a read.
		/// </summary>
		public lorsaTecLineFit() {
			InitializeComponent();
			// These settings are hidden and are not read anywhere in this window.
			this.labelNumInterpoly.Visible = false;
			this.numericUpDownNumberInterpoly.Visible = false;
			this.labelMeasPerSample.Visible = false;
			this.numericUpDownMeasurePerSample.Visible = false;
			this.Init();
		}
		private void Init() {
			this.comboBoxAngle.Items.Clear();
			this.comboBoxAngle.Items.Add(cA1);
			this.comboBoxAngle.Items.Add(cA2);
			this.comboBoxAngle.Items.Add(cA3);
			//get number of A-Refernce values of the linearity Header
			System.Reflection.FieldInfo[] mFields = typeof(AngleVarCodeBelvalix1120).GetFields();
			// Must be set before any read or reset, because RefreshData and buttonReset_Click size
			// their loops from it.
			this.mVarCodeLength = mFields.Length;
			// One header pair, then one measured/deviation pair per row. For example, 42 fields
			// would give (42 - 2) / 2 = 20 rows.
			this.mVarCodeValuesLength = (this.mVarCodeLength - cHeaderLength) / 2;
			this.mTableHeader = new DataTable();
			this.AddColumnDataTable(this.mTableHeader, cColumnEnabled);
			this.AddColumnDataTable(this.mTableHeader, cColumnLength);
			this.mTableValues = new DataTable();
			this.AddColumnDataTable(this.mTableValues, cColumnNumber);
			this.AddColumnDataTable(this.mTableValues, cColumnRef);
			this.AddColumnDataTable(this.mTableValues, cColumnMeasured);
			this.AddColumnDataTable(this.mTableValues, cColumnDev);
		}
		/// <summary>
		/// Every column in both tables is Int16, including the row number and reference.
		/// </summary>
		private void AddColumnDataTable(DataTable table, string name) {
			DataColumn column = new DataColumn();
			column.ColumnName = name;
			// Int16 columns make the grid reject entries outside the short range before
			// CellEndEdit runs.
			column.DataType = typeof(Int16);
			table.Columns.Add(column);
		}
		/// <summary>
		/// Rebuilds both tables from flash for the selected angle. It unbinds the grids first so
		/// the row clearing is not shown half done, then rebinds once all rows are filled.
		/// </summary>
		private void RefreshData() {
			Cursor.Current = Cursors.WaitCursor;
			// Detach the edit handlers while rebinding, so filling the grids cannot write back to
			// flash.
			this.dataGridViewHeader.CellEndEdit -= new DataGridViewCellEventHandler(this.dataGridViewHeader_CellEndEdit);
			this.dataGridViewValues.CellEndEdit -= new DataGridViewCellEventHandler(this.dataGridViewValues_CellEndEdit);
			int angleMode = this.GetAx();
			// No angle selected means GetAx returned -1, so nothing is read.
			if (angleMode > 0) {
				// A failing conversion, such as a non-numeric or out-of-range answer, stops the
				// read partway. The grids then stay unbound, the message is shown, and the
				// handlers are still reattached below.
				try {
					this.dataGridViewHeader.DataSource = null;
					this.dataGridViewValues.DataSource = null;
					this.mTableHeader.Rows.Clear();
					this.mTableValues.Rows.Clear();
					// The angle's block starts at its enable var code. For A2 that is 238
					// (enable), then 239 (length), then value pairs from 240 on.
					int varCode = cEnableOffset + (angleMode * cAngleOffset);
					// Each pass reads two var codes. The first pass fills the single header row
					// (enable, length). Later passes fill one value row each (measured,
					// deviation).
					for (int i = 0, imax = this.mVarCodeLength / cHeaderLength; i < imax; i++) {
						string flashValue;
						// Row numbers start at 1 because pass 0 is the header. With 42 fields
						// there are 21 passes: one header and 20 value rows, matching
						// mVarCodeValuesLength.
						if (i > 0) {
							DataRow rowValues = this.mTableValues.NewRow();
							rowValues[cColumnNumber] = i;
							flashValue = this.GetFlash(varCode);
							Int16 measured = Convert.ToInt16(flashValue);
							rowValues[cColumnMeasured] = measured;
							varCode++;
							flashValue = this.GetFlash(varCode);
							Int16 dev = Convert.ToInt16(flashValue);
							rowValues[cColumnDev] = dev;
							// Only measured and deviation are stored, so the reference is rebuilt
							// from them. For example, measured 95 and deviation 3 give reference
							// 98. This mirrors dev = reference - measured in the values edit
							// handler.
							int reference = measured + dev;
							rowValues[cColumnRef] = reference;
							this.mTableValues.Rows.Add(rowValues);
						} else {
							DataRow rowHeader = this.mTableHeader.NewRow();
							flashValue = this.GetFlash(varCode);
							rowHeader[cColumnEnabled] = Convert.ToInt16(flashValue);
							varCode++;
							flashValue = this.GetFlash(varCode);
							rowHeader[cColumnLength] = Convert.ToInt16(flashValue);
							this.mTableHeader.Rows.Add(rowHeader);
						}
						// This is the second increment of each pass, so varCode moves two codes
						// per row and lands on the next pair.
						varCode++;
					}
					// Binding generates the grid columns, which raises ColumnAdded and reapplies
					// the sort and read-only settings.
					this.dataGridViewHeader.DataSource = this.mTableHeader;
					this.dataGridViewValues.DataSource = this.mTableValues;
				} catch (Exception ex) {
					MessageBox.Show(ex.Message);
				}
			}
			// Reattached on every path. The earlier -= means the handler stays attached exactly
			// once after each refresh.
			this.dataGridViewHeader.CellEndEdit += new DataGridViewCellEventHandler(this.dataGridViewHeader_CellEndEdit);
			this.dataGridViewValues.CellEndEdit += new DataGridViewCellEventHandler(this.dataGridViewValues_CellEndEdit);
			Cursor.Current = Cursors.Default;
		}
		/// <summary>
		/// Returns 1 to 3 for the selected item, or -1 when nothing is selected or the text is not
		/// one of the three names.
		/// </summary>
		private int GetAx() {
			int angleMode = -1;
			object axObj = this.comboBoxAngle.SelectedItem;
			if (axObj != null) {
				switch (axObj.ToString()) {
					case cA1:
					angleMode = 1;
					break;
					case cA2:
					angleMode = 2;
					break;
					case cA3:
					angleMode = 3;
					break;
				}
			}
			return angleMode;
		}
		private string GetFlash(int varCode) {
			string value = null;
			string[] successValue = ZEUtility.GlobalCommunication.GetFlash(varCode);
			// Index 2 of the answer is the status, and "1" means success. The payload is at index
			// 3. On failure this returns null, which Convert.ToInt16 turns into 0.
			if (successValue[2] == cCommunicationOK) {
				value = successValue[3];
			}
			return value;
		}
		/// <summary>
		/// Returns true only when the status slot equals "1". The edit handlers use false to reset
		/// the edited cell to 0.
		/// </summary>
		private bool SetFlash(int varCode, string value) {
			bool success = false;
			string[] successValue = ZEUtility.GlobalCommunication.SetFlash(varCode, value);
			if (successValue[2] == cCommunicationOK) {
				success = true;
			}
			return success;
		}
		/// <summary>
		/// Returns the reading for the selected angle. It returns -1 when the head does not report
		/// that angle, the status is not OK, or the answer slot is empty.
		/// </summary>
		private int MeasureValue() {
			int value = -1;
			int angleMode = this.GetAx();
			// Bit for the chosen angle: A1 is 1, A2 is 2, A3 is 4. A measurement is taken only if
			// the active head reports that angle.
			int bin = 1 << (angleMode - 1);
			int gaugeAngles = ZEUtility.GlobalHeads.ActiveHead.AnglesBin;
			bool mask = (bin & gaugeAngles) > 0;
			if (mask) {
				// The full angle mask of the head is requested, and only the slot for the selected
				// angle is read from the answer.
				string[] ans = ZEUtility.GlobalCommunication.MeasureValue(gaugeAngles, 1L, 1);
				if (ans[2] == cCommunicationOK) {
					// Maps the angle to its slot in the answer: A1 reads index 3, A2 index 5, A3
					// index 7.
					string strValue = ans[cAnglesBin[angleMode]];
					if (!String.IsNullOrEmpty(strValue)) {
						value = Convert.ToInt16(strValue);
					}
				}
			}
			return value;
		}
		/// <summary>
		/// Sorting is disabled so that grid row order stays equal to var code order.
		/// </summary>
		private void dataGridViewHeader_ColumnAdded(object sender, DataGridViewColumnEventArgs e) {
			e.Column.SortMode = DataGridViewColumnSortMode.NotSortable;
		}
		/// <summary>
		/// The edit handler derives the var code from e.RowIndex, so a sorted view would write to
		/// another row's var codes.
		/// </summary>
		private void dataGridViewValues_ColumnAdded(object sender, DataGridViewColumnEventArgs e) {
			e.Column.SortMode = DataGridViewColumnSortMode.NotSortable;
			string columnName = e.Column.Name;
			// Row number is only an index, and deviation is derived from the other two columns, so
			// neither may be edited.
			if ((columnName == cColumnNumber) || (columnName == cColumnDev)) {
				e.Column.ReadOnly = true;
			}
		}
		private void lorsaTecLineFit_Load(object sender, EventArgs e) {
			// Setting the index raises SelectedIndexChanged, which performs the first read from
			// flash.
			this.comboBoxAngle.SelectedIndex = 0;
		}
		/// <summary>
		/// Each angle change discards the current tables and rereads the whole block of the new
		/// angle.
		/// </summary>
		private void comboBoxAngle_SelectedIndexChanged(object sender, EventArgs e) {
			this.RefreshData();

		}
		/// <summary>
		/// Writes the edited header cell. Enable goes to angle × 100 + 38 and length to angle × 100
		/// + 39; for A3 those are 338 and 339. Other columns are ignored.
		/// </summary>
		private void dataGridViewHeader_CellEndEdit(object sender, DataGridViewCellEventArgs e) {
			Cursor.Current = Cursors.WaitCursor;
			bool success;
			int angleMode = this.GetAx();
			if (angleMode > 0) {
				object value;
				string columnName = this.dataGridViewHeader.Columns[e.ColumnIndex].Name;
				switch (columnName) {
					case cColumnEnabled:
					value = this.dataGridViewHeader.Rows[e.RowIndex].Cells[e.ColumnIndex].Value;
					Int32 enabled = 0;
					// An emptied cell becomes 0 instead of being written as DBNull.
					if (value != DBNull.Value) {
						enabled = Convert.ToInt32(value);
					} else {
						this.dataGridViewHeader.Rows[e.RowIndex].Cells[e.ColumnIndex].Value = enabled;
					}
					// The gauge stores enable as 0 or 1; any positive entry becomes 1.
					enabled = enabled > 0 ? 1 : 0;
					this.dataGridViewHeader.Rows[e.RowIndex].Cells[e.ColumnIndex].Value = enabled;
					success = this.SetFlash(((cAngleOffset * angleMode) + cEnableOffset), enabled.ToString());
					if (!success) {
						// If the write fails, the cell shows 0 instead of a value the gauge did
						// not accept.
						this.dataGridViewHeader.Rows[e.RowIndex].Cells[e.ColumnIndex].Value = 0;
					}
					break;
					case cColumnLength:
					value = this.dataGridViewHeader.Rows[e.RowIndex].Cells[e.ColumnIndex].Value;
					Int32 length = 0;
					if (value != DBNull.Value) {
						length = Convert.ToInt32(value);
					} else {
						this.dataGridViewHeader.Rows[e.RowIndex].Cells[e.ColumnIndex].Value = length;
					}
					// Length may not exceed the number of value rows the table holds.
					length = Math.Max(0, Math.Min(length, this.mVarCodeValuesLength));
					this.dataGridViewHeader.Rows[e.RowIndex].Cells[e.ColumnIndex].Value = length;
					success = this.SetFlash(((cAngleOffset * angleMode) + cLengthOffset), length.ToString());
					if (!success) {
						this.dataGridViewHeader.Rows[e.RowIndex].Cells[e.ColumnIndex].Value = 0;
					}
					break;
				}
			}
			Cursor.Current = Cursors.Default;
		}
		/// <summary>
		/// Writes a values row edit. A measured edit stores the clamped value and then the
		/// recalculated deviation. A reference edit stores only the deviation.
		/// </summary>
		private void dataGridViewValues_CellEndEdit(object sender, DataGridViewCellEventArgs e) {
			Cursor.Current = Cursors.WaitCursor;
			bool success;
			Int32 value = 0;
			int varCode = -1;
			int angleMode = this.GetAx();
			if (angleMode > 0) {
				string columnName = this.dataGridViewValues.Columns[e.ColumnIndex].Name;
				switch (columnName) {
					case cColumnMeasured:
					//AX 100-300
					varCode = cValuesOffset + (cAngleOffset * angleMode) + (e.RowIndex * cHeaderLength);
					var valueObj = this.dataGridViewValues.Rows[e.RowIndex].Cells[e.ColumnIndex].Value;
					if (valueObj != DBNull.Value) {
						value = Convert.ToInt32(this.dataGridViewValues.Rows[e.RowIndex].Cells[e.ColumnIndex].Value);
					} else {
						this.dataGridViewValues.Rows[e.RowIndex].Cells[e.ColumnIndex].Value = value;
					}
					// Keep the measured value within 0 to 32767, so it fits the Int16 columns and
					// the Int16 conversion below.
					value = Math.Min(Math.Max(0, value), 32767);
					break;
				}
				if (varCode >= 0) {
					success = this.SetFlash(varCode, value.ToString());
					if (!success) {
						this.dataGridViewValues.Rows[e.RowIndex].Cells[e.ColumnIndex].Value = 0;
					}
				}
				// The deviation is always recomputed from the cells as they now stand, whichever
				// column was edited.
				DataGridViewRow row = this.dataGridViewValues.Rows[e.RowIndex];
				Int16 measured = Convert.ToInt16(row.Cells[cColumnMeasured].Value);
				var refValue = row.Cells[cColumnRef].Value;
				Int16 dev = 0;
				if (refValue != DBNull.Value) {
					Int16 reference = Convert.ToInt16(refValue);
					// Clamp to the Int16 range before the cast, so the cast cannot wrap a
					// difference such as 32767 - (-100).
					dev = (Int16)Math.Min(Math.Max(-32768, reference - measured), 32767);
					row.Cells[cColumnDev].Value = dev;
				} else {
					row.Cells[cColumnDev].Value = dev;
				}
				// The deviation var code is always the one right after the measured one. It is
				// rewritten after any edit in this grid. Editing the reference leaves varCode at
				// -1 above, so only the deviation is stored.
				varCode = cValuesOffset + (cAngleOffset * angleMode) + (e.RowIndex * cHeaderLength) + 1;
				success = this.SetFlash(varCode, dev.ToString());
				if (!success) {
					// When the deviation write fails, the cell that was edited is set to 0, not
					// the deviation cell.
					this.dataGridViewValues.Rows[e.RowIndex].Cells[e.ColumnIndex].Value = 0;
				}
			}
			Cursor.Current = Cursors.Default;
		}
		/// <summary>
		/// Acts only on the first selected row; with full-row selection, a click on any cell
		/// selects its row.
		/// </summary>
		private void buttonMeasure_Click(object sender, EventArgs e) {
			Cursor.Current = Cursors.WaitCursor;
			if (this.dataGridViewValues.SelectedRows.Count > 0) {
				int value = this.MeasureValue();
				// A failed or unsupported measurement is stored as 0.
				value = value >= 0 ? value : 0;
				DataGridViewRow row = this.dataGridViewValues.SelectedRows[0];
				row.Cells[cColumnMeasured].Value = value;
				// The event args point at the measured column of that row, so the handler takes
				// its measured branch and writes both var codes.
				DataGridViewCellEventArgs ex = new DataGridViewCellEventArgs(this.dataGridViewValues.Columns[cColumnMeasured].Index, row.Index);
				// Reuse the edit path so the measured value and the recalculated deviation both
				// reach flash.
				this.dataGridViewValues_CellEndEdit(null, ex);
			}
			Cursor.Current = Cursors.Default;
		}
		/// <summary>
		/// Does nothing without a selected angle or a Yes answer. Failed writes are not reported,
		/// but the final reread shows what flash actually holds.
		/// </summary>
		private void buttonReset_Click(object sender, EventArgs e) {
			Cursor.Current = Cursors.WaitCursor;
			object axObj = this.comboBoxAngle.SelectedItem;
			if (axObj != null) {
				string message = String.Format(cReset, axObj.ToString());
				DialogResult result = MessageBox.Show(message, "Question", MessageBoxButtons.YesNo);
				if (result == System.Windows.Forms.DialogResult.Yes) {
					int angleMode = this.GetAx();
					// Clear enable and length first, then every value var code of this angle.
					// Reread afterwards so the grids show what flash now holds.
					this.SetFlash((angleMode * cAngleOffset) + cEnableOffset, cZero);
					this.SetFlash((angleMode * cAngleOffset) + cLengthOffset, cZero);
					int varCode = cValuesOffset + (angleMode * cAngleOffset);
					// This zeroes mVarCodeLength - 2 codes, meaning every value pair. For A1 with
					// 42 fields that is codes 140 through 179.
					int imax = varCode + this.mVarCodeLength - 2;
					for (int i = varCode; i < imax; i++) {
						this.SetFlash(i, cZero);
					}
					this.RefreshData();
				}
			}
			Cursor.Current = Cursors.Default;
		}
		private void buttonClose_Click(object sender, EventArgs e) {
			this.Close();
		}
	}
}
