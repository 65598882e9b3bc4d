/*
 * Shows measurement report data in a grid and writes that grid to an Excel workbook at a path the
 * user picks. On load the form localises its captions, fills the group combo from the database,
 * sets a default file path and calls RefreshGrid. RefreshGrid loads report data for one group or
 * for all groups, then binds either the flat measurement table or the Group hierarchy, depending
 * on the sequence radio buttons. Binding raises InitializeLayout, which rebuilds appearances and
 * column settings for each band, and InitializeRow, which expands rows and colours measurement
 * values against their limits. Changing the group, the sequence option or the pass/fail option
 * turns the refresh button red and disables export until RefreshGrid runs again. Export writes the
 * bound grid through the Infragistics exporter and can then open the file through the shell.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.IO;
using System.Diagnostics;

using Infragistics.Win;
using Infragistics.Excel;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinTabControl;
using Infragistics.Win.UltraWinTree;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinGrid.ExcelExport;

namespace RaldaZa
{
	/// <summary>
	/// Dialog form whose handlers share state through the fields below, chiefly the group name, the
	/// show-all flag and the pair of binding indexes. That pair decides whether RefreshGrid reloads
	/// from the database or only rebinds the data it already holds.
	/// </summary>
	public class lorsaTecExportExcel : System.Windows.Forms.Form
	{
		/// <summary>
		/// Band keys compared with the root band in InitializeLayout and with each row's band in
		/// InitializeRow; they must match the table names in the report data.
		/// </summary>
		const string GROUP = "Group";
		const string SEQUENCE = "Sequence";
		const string MEASUREMENT = "MeasurementInfo";
		
		private Infragistics.Win.UltraWinGrid.UltraGrid ultraGrid1;
		private Infragistics.Win.UltraWinGrid.ExcelExport.UltraGridExcelExporter ultraGridExcelExporter1;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Label lblDescription;
		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.Label lblFileName;
		private System.Windows.Forms.SaveFileDialog saveFileDialog1;
		private Infragistics.Win.Misc.UltraButton btnCancel;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.GroupBox groupBox2;
		private Infragistics.Win.UltraWinEditors.UltraTextEditor txtFileName;
		private Infragistics.Win.Misc.UltraButton btnBrowse;
		private Infragistics.Win.Misc.UltraButton btnExport;
		private System.Windows.Forms.RadioButton rdoSeqShow;
		private System.Windows.Forms.RadioButton rdoSeqHide;
		/// <summary>
		/// Prefix for every culture text key and exception report built in this form, so "lbl_" +
		/// ClassCode + "005" gives "lbl_230005".
		/// </summary>
		String ClassCode = "230";
		/// <summary>
		/// Data member bound when sequences are shown; RefreshGrid sets it to "Group" on each
		/// reload and no other code here changes it.
		/// </summary>
		private String strGroupOrSequence = "";
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Taken from the global utilities in the constructor; supplies the group list and the
		/// report data.
		/// </summary>
		private ZenviNex.lorsaTecDataBase mobjDB;
		private DordaVik.lorsaTecCulture mobjCulture;
		/// <summary>
		/// Last loaded report data; RefreshGrid rebinds to it without reloading while
		/// mintActDataBinding equals mintLastDataBinding.
		/// </summary>
		private DordaVik.ReportDataExcel mobjReportData;
        private System.Windows.Forms.Panel panel3;
		/// <summary>
		/// Active head from the global head list. It may be null: group selection is then disabled,
		/// the group name stays empty and every angle column is hidden.
		/// </summary>
		private ZenviNex.lorsaTecHead mobjActiveHead;
		/// <summary>
		/// Combo index of the current group choice; it starts at 0 and is set only by
		/// cmbGroupSelection_SelectionChanged.
		/// </summary>
		private int mintActDataBinding;
		private string mstrGroupName = "";
		/// <summary>
		/// Index whose data is in mobjReportData. It starts at -1 and mintActDataBinding starts at
		/// 0, so the first RefreshGrid from Load always takes the reload branch.
		/// </summary>
		private int mintLastDataBinding = -1;
		/// <summary>
		/// True when the last combo entry is chosen; RefreshGrid then loads every group instead of
		/// the one in mstrGroupName.
		/// </summary>
		private bool mblnShowAllGroups;
		/// <summary>
		/// Localised caption of the all-groups entry. SetLanguage sets it, and
		/// FillGroupSelectionCombo then appends it as the last combo row.
		/// </summary>
		private string mstrGroupsAll = "";
		private System.Windows.Forms.GroupBox groupBox3;
		private System.Windows.Forms.CheckBox chkOpenExcel;
		private System.Windows.Forms.GroupBox groupBox4;
		private System.Windows.Forms.CheckBox chkShowUpperLowerRange;
		private Infragistics.Win.Misc.UltraButton btnRefresh;
		private Infragistics.Win.UltraWinEditors.UltraComboEditor cmbGroupSelection;
		private System.Windows.Forms.Label lblGroupSelection;
        /// <summary>
        /// Last index handled by the combo's selection handler; -1 so that the first selection of
        /// any index is always processed.
        /// </summary>
        private int mintSelectedGroupIndex = -1;
		
		/// <summary>
		/// Reads culture, database and active head from the global utilities once; every handler
		/// below uses these fields.
		/// </summary>
		public lorsaTecExportExcel()
		{
			InitializeComponent();
			mobjCulture = DordaVik.ZEUtility.GlobalCulture; 
			mobjDB = DordaVik.ZEUtility.GlobalDataBase;
			mobjActiveHead = DordaVik.ZEUtility.GlobalHeads.ActiveHead;
		}
		/// <summary>
		/// Designer components are disposed only on explicit disposal; the base form then releases
		/// its controls.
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
		/// Designer layout: the options panel is docked at the top, the button panel at the bottom
		/// and the grid fills the rest. Every event handler used below is wired here. When a head
		/// is active, FillGroupSelectionCombo clears the combo's three design-time items and adds
		/// the database groups.
		/// </summary>
		private void InitializeComponent()
		{
			Infragistics.Win.ValueListItem valueListItem1 = new Infragistics.Win.ValueListItem();
			Infragistics.Win.ValueListItem valueListItem2 = new Infragistics.Win.ValueListItem();
			Infragistics.Win.ValueListItem valueListItem3 = new Infragistics.Win.ValueListItem();
			Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(lorsaTecExportExcel));
			this.ultraGrid1 = new Infragistics.Win.UltraWinGrid.UltraGrid();
			this.panel1 = new System.Windows.Forms.Panel();
			this.btnRefresh = new Infragistics.Win.Misc.UltraButton();
			this.groupBox4 = new System.Windows.Forms.GroupBox();
			this.chkShowUpperLowerRange = new System.Windows.Forms.CheckBox();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.rdoSeqHide = new System.Windows.Forms.RadioButton();
			this.rdoSeqShow = new System.Windows.Forms.RadioButton();
			this.groupBox3 = new System.Windows.Forms.GroupBox();
			this.chkOpenExcel = new System.Windows.Forms.CheckBox();
			this.btnBrowse = new Infragistics.Win.Misc.UltraButton();
			this.txtFileName = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.lblGroupSelection = new System.Windows.Forms.Label();
			this.cmbGroupSelection = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
			this.lblFileName = new System.Windows.Forms.Label();
			this.panel2 = new System.Windows.Forms.Panel();
			this.lblDescription = new System.Windows.Forms.Label();
			this.ultraGridExcelExporter1 = new Infragistics.Win.UltraWinGrid.ExcelExport.UltraGridExcelExporter();
			this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
			this.btnExport = new Infragistics.Win.Misc.UltraButton();
			this.btnCancel = new Infragistics.Win.Misc.UltraButton();
			this.panel3 = new System.Windows.Forms.Panel();
			((System.ComponentModel.ISupportInitialize)(this.ultraGrid1)).BeginInit();
			this.panel1.SuspendLayout();
			this.groupBox4.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.groupBox3.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.txtFileName)).BeginInit();
			this.groupBox1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.cmbGroupSelection)).BeginInit();
			this.panel2.SuspendLayout();
			this.panel3.SuspendLayout();
			this.SuspendLayout();
			// 
			// ultraGrid1
			// 
			appearance1.BackColor2 = System.Drawing.Color.LightSkyBlue;
			this.ultraGrid1.DisplayLayout.Appearance = appearance1;
			this.ultraGrid1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.ultraGrid1.Location = new System.Drawing.Point(0, 184);
			this.ultraGrid1.Name = "ultraGrid1";
			this.ultraGrid1.Size = new System.Drawing.Size(792, 349);
			this.ultraGrid1.TabIndex = 0;
			this.ultraGrid1.Text = "ultraGrid1";
			this.ultraGrid1.InitializeRow += new Infragistics.Win.UltraWinGrid.InitializeRowEventHandler(this.ultraGrid1_InitializeRow);
			this.ultraGrid1.BeforeRowFilterDropDown += new Infragistics.Win.UltraWinGrid.BeforeRowFilterDropDownEventHandler(this.ultraGrid1_BeforeRowFilterDropDown);
			this.ultraGrid1.InitializeLayout += new Infragistics.Win.UltraWinGrid.InitializeLayoutEventHandler(this.ultraGrid1_InitializeLayout);
			// 
			// ultraGridExcelExporter1
			// 
			this.ultraGridExcelExporter1.BeginExport += new Infragistics.Win.UltraWinGrid.ExcelExport.BeginExportEventHandler(this.ultraGridExcelExporter1_BeginExport);
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.btnRefresh);
			this.panel1.Controls.Add(this.groupBox4);
			this.panel1.Controls.Add(this.groupBox2);
			this.panel1.Controls.Add(this.groupBox3);
			this.panel1.Controls.Add(this.btnBrowse);
			this.panel1.Controls.Add(this.txtFileName);
			this.panel1.Controls.Add(this.groupBox1);
			this.panel1.Controls.Add(this.lblFileName);
			this.panel1.Controls.Add(this.panel2);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(792, 184);
			this.panel1.TabIndex = 1;
			// 
			// btnRefresh
			// 
			this.btnRefresh.BackColor = System.Drawing.SystemColors.Control;
			this.btnRefresh.ButtonStyle = Infragistics.Win.UIElementButtonStyle.FlatBorderless;
			this.btnRefresh.Location = new System.Drawing.Point(15, 145);
			this.btnRefresh.Name = "btnRefresh";
			this.btnRefresh.Size = new System.Drawing.Size(96, 25);
			this.btnRefresh.TabIndex = 54;
			this.btnRefresh.Text = "Refresh grid";
			this.btnRefresh.Click += new System.EventHandler(this.btnRefresh_Click);
			// 
			// groupBox4
			// 
			this.groupBox4.Controls.Add(this.chkShowUpperLowerRange);
			this.groupBox4.Location = new System.Drawing.Point(405, 55);
			this.groupBox4.Name = "groupBox4";
			this.groupBox4.Size = new System.Drawing.Size(184, 80);
			this.groupBox4.TabIndex = 53;
			this.groupBox4.TabStop = false;
			// 
			// chkShowUpperLowerRange
			// 
			this.chkShowUpperLowerRange.Location = new System.Drawing.Point(16, 15);
			this.chkShowUpperLowerRange.Name = "chkShowUpperLowerRange";
			this.chkShowUpperLowerRange.Size = new System.Drawing.Size(164, 29);
			this.chkShowUpperLowerRange.TabIndex = 0;
			this.chkShowUpperLowerRange.Text = "show pass fail";
			this.chkShowUpperLowerRange.CheckedChanged += new System.EventHandler(this.chkShowUpperLowerRange_CheckedChanged);
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.rdoSeqHide);
			this.groupBox2.Controls.Add(this.rdoSeqShow);
			this.groupBox2.Location = new System.Drawing.Point(210, 55);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(184, 80);
			this.groupBox2.TabIndex = 24;
			this.groupBox2.TabStop = false;
			// 
			// rdoSeqHide
			// 
			this.rdoSeqHide.Location = new System.Drawing.Point(10, 15);
			this.rdoSeqHide.Name = "rdoSeqHide";
			this.rdoSeqHide.Size = new System.Drawing.Size(165, 28);
			this.rdoSeqHide.TabIndex = 0;
			this.rdoSeqHide.Text = "Dont show Sequences";
			this.rdoSeqHide.CheckedChanged += new System.EventHandler(this.rdoSeqHide_CheckedChanged);
			// 
			// rdoSeqShow
			// 
			this.rdoSeqShow.Location = new System.Drawing.Point(10, 45);
			this.rdoSeqShow.Name = "rdoSeqShow";
			this.rdoSeqShow.Size = new System.Drawing.Size(165, 28);
			this.rdoSeqShow.TabIndex = 1;
			this.rdoSeqShow.Text = "Show Sequences";
			this.rdoSeqShow.CheckedChanged += new System.EventHandler(this.rdoSeqShow_CheckedChanged);
			// 
			// groupBox3
			// 
			this.groupBox3.Controls.Add(this.chkOpenExcel);
			this.groupBox3.Location = new System.Drawing.Point(600, 55);
			this.groupBox3.Name = "groupBox3";
			this.groupBox3.Size = new System.Drawing.Size(184, 80);
			this.groupBox3.TabIndex = 52;
			this.groupBox3.TabStop = false;
			// 
			// chkOpenExcel
			// 
			this.chkOpenExcel.Checked = true;
			this.chkOpenExcel.CheckState = System.Windows.Forms.CheckState.Checked;
			this.chkOpenExcel.Location = new System.Drawing.Point(16, 15);
			this.chkOpenExcel.Name = "chkOpenExcel";
			this.chkOpenExcel.Size = new System.Drawing.Size(164, 29);
			this.chkOpenExcel.TabIndex = 0;
			this.chkOpenExcel.Text = "Open Excel after export";
			// 
			// btnBrowse
			// 
			this.btnBrowse.ButtonStyle = Infragistics.Win.UIElementButtonStyle.FlatBorderless;
			this.btnBrowse.Location = new System.Drawing.Point(685, 145);
			this.btnBrowse.Name = "btnBrowse";
			this.btnBrowse.Size = new System.Drawing.Size(96, 25);
			this.btnBrowse.TabIndex = 51;
			this.btnBrowse.Text = "Browse ...";
			this.btnBrowse.Click += new System.EventHandler(this.btnBrowse_Click);
			// 
			// txtFileName
			// 
			appearance2.FontData.BoldAsString = "False";
			appearance2.FontData.ItalicAsString = "False";
			appearance2.FontData.Name = "Microsoft Sans Serif";
			appearance2.FontData.SizeInPoints = 8.25F;
			appearance2.FontData.StrikeoutAsString = "False";
			appearance2.FontData.UnderlineAsString = "False";
			appearance2.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
			this.txtFileName.Appearance = appearance2;
			this.txtFileName.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2003;
			this.txtFileName.Location = new System.Drawing.Point(215, 147);
			this.txtFileName.MaxLength = 200;
			this.txtFileName.Name = "txtFileName";
			this.txtFileName.Size = new System.Drawing.Size(465, 21);
			this.txtFileName.TabIndex = 31;
			this.txtFileName.ValueChanged += new System.EventHandler(this.txtFileName_ValueChanged);
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.lblGroupSelection);
			this.groupBox1.Controls.Add(this.cmbGroupSelection);
			this.groupBox1.Location = new System.Drawing.Point(15, 55);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(184, 80);
			this.groupBox1.TabIndex = 23;
			this.groupBox1.TabStop = false;
			// 
			// lblGroupSelection
			// 
			this.lblGroupSelection.Location = new System.Drawing.Point(10, 20);
			this.lblGroupSelection.Name = "lblGroupSelection";
			this.lblGroupSelection.Size = new System.Drawing.Size(170, 18);
			this.lblGroupSelection.TabIndex = 81;
			this.lblGroupSelection.Text = "Select group:";
			// 
			// cmbGroupSelection
			// 
			this.cmbGroupSelection.AutoComplete = true;
			this.cmbGroupSelection.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2003;
			this.cmbGroupSelection.DropDownStyle = Infragistics.Win.DropDownStyle.DropDownList;
			valueListItem1.DataValue = "ValueListItem0";
			valueListItem1.DisplayText = "Single Value";
			valueListItem2.DataValue = "ValueListItem1";
			valueListItem2.DisplayText = "Average";
			valueListItem3.DataValue = "ValueListItem2";
			valueListItem3.DisplayText = "Difference";
			this.cmbGroupSelection.Items.AddRange(new Infragistics.Win.ValueListItem[] {
																						   valueListItem1,
																						   valueListItem2,
																						   valueListItem3});
			this.cmbGroupSelection.Location = new System.Drawing.Point(10, 45);
			this.cmbGroupSelection.Name = "cmbGroupSelection";
			this.cmbGroupSelection.Size = new System.Drawing.Size(165, 21);
			this.cmbGroupSelection.SupportThemes = false;
			this.cmbGroupSelection.TabIndex = 80;
			this.cmbGroupSelection.Text = null;
			this.cmbGroupSelection.SelectionChanged += new System.EventHandler(this.cmbGroupSelection_SelectionChanged);
			// 
			// lblFileName
			// 
			this.lblFileName.Location = new System.Drawing.Point(140, 147);
			this.lblFileName.Name = "lblFileName";
			this.lblFileName.Size = new System.Drawing.Size(72, 20);
			this.lblFileName.TabIndex = 2;
			this.lblFileName.Text = "File Name ..";
			this.lblFileName.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// panel2
			// 
			this.panel2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.panel2.BackColor = System.Drawing.Color.White;
			this.panel2.Controls.Add(this.lblDescription);
			this.panel2.Location = new System.Drawing.Point(0, 0);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(792, 48);
			this.panel2.TabIndex = 1;
			// 
			// lblDescription
			// 
			this.lblDescription.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.lblDescription.Location = new System.Drawing.Point(8, 8);
			this.lblDescription.Name = "lblDescription";
			this.lblDescription.Size = new System.Drawing.Size(776, 32);
			this.lblDescription.TabIndex = 0;
			this.lblDescription.Text = "To export the data to Excel, set the details and set a file. then click export";
			// 
			// btnExport
			// 
			this.btnExport.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnExport.ButtonStyle = Infragistics.Win.UIElementButtonStyle.FlatBorderless;
			this.btnExport.Enabled = false;
			this.btnExport.Location = new System.Drawing.Point(608, 8);
			this.btnExport.Name = "btnExport";
			this.btnExport.Size = new System.Drawing.Size(75, 25);
			this.btnExport.TabIndex = 21;
			this.btnExport.Text = "Export ...";
			this.btnExport.Click += new System.EventHandler(this.btnExport_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnCancel.ButtonStyle = Infragistics.Win.UIElementButtonStyle.FlatBorderless;
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(696, 8);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 25);
			this.btnCancel.TabIndex = 22;
			this.btnCancel.Text = "Cancel";
			// 
			// panel3
			// 
			this.panel3.BackColor = System.Drawing.Color.Transparent;
			this.panel3.Controls.Add(this.btnExport);
			this.panel3.Controls.Add(this.btnCancel);
			this.panel3.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panel3.Location = new System.Drawing.Point(0, 533);
			this.panel3.Name = "panel3";
			this.panel3.Size = new System.Drawing.Size(792, 40);
			this.panel3.TabIndex = 2;
			// 
			// lorsaTecExportExcel
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(792, 573);
			this.Controls.Add(this.ultraGrid1);
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.panel3);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "lorsaTecExportExcel";
			this.ShowInTaskbar = false;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "ExportExcel";
			this.Load += new System.EventHandler(this.lorsaTecExportExcel_Load);
			((System.ComponentModel.ISupportInitialize)(this.ultraGrid1)).EndInit();
			this.panel1.ResumeLayout(false);
			this.groupBox4.ResumeLayout(false);
			this.groupBox2.ResumeLayout(false);
			this.groupBox3.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.txtFileName)).EndInit();
			this.groupBox1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.cmbGroupSelection)).EndInit();
			this.panel2.ResumeLayout(false);
			this.panel3.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Replaces the designer captions with culture texts keyed "lbl_230" plus a three-digit
		/// suffix; for example, the export button uses "lbl_230005". Load calls this before
		/// FillGroupSelectionCombo because it also sets mstrGroupsAll, the caption of the
		/// all-groups entry.
		/// </summary>
		private void SetLanguage()
		{
			this.Text = mobjCulture.GetText("lbl_" + ClassCode + "000", "");
			lblDescription.Text = mobjCulture.GetText("lbl_" + ClassCode + "001", "");
			lblFileName.Text = mobjCulture.GetText("lbl_" + ClassCode + "002", "");
			btnBrowse.Text = mobjCulture.GetText("lbl_" + ClassCode + "003", "");
			btnCancel.Text = mobjCulture.GetText("lbl_" + ClassCode + "004", "");
			btnExport.Text = mobjCulture.GetText("lbl_" + ClassCode + "005", "");
			mstrGroupsAll = mobjCulture.GetText("lbl_" + ClassCode + "007", "");

			rdoSeqHide.Text = mobjCulture.GetText("lbl_" + ClassCode + "009", "");
			rdoSeqShow.Text = mobjCulture.GetText("lbl_" + ClassCode + "008", "");
			chkOpenExcel.Text = mobjCulture.GetText("lbl_" + ClassCode + "014", "");
			chkShowUpperLowerRange.Text = mobjCulture.GetText("lbl_" + ClassCode + "015", "");
			btnRefresh.Text = mobjCulture.GetText("lbl_" + ClassCode + "016", "");
			// This label uses a key outside this form's ClassCode prefix and falls back to English
			// text if no translation is found.
			lblGroupSelection.Text = mobjCulture.GetText("lbl_232016", "Select a group:");
		}

		/// <summary>
		/// Asks for an .xls target starting from the current text box value. Writing the result
		/// into the text box raises txtFileName_ValueChanged, which enables or disables export.
		/// </summary>
		private void btnBrowse_Click(object sender, System.EventArgs e)
		{
			string strFile = "";
			saveFileDialog1.Filter = "Excel (*.xls)|*.xls";
			saveFileDialog1.InitialDirectory = txtFileName.Text;
			// Overwrite is not prompted for, so an existing file is replaced on export without
			// asking.
			saveFileDialog1.OverwritePrompt = false;
			saveFileDialog1.AddExtension = true;
			if(saveFileDialog1.ShowDialog() == System.Windows.Forms.DialogResult.OK)
			{
				strFile = saveFileDialog1.FileName;
			}
			// Cancelling the dialog clears the file name, which in turn disables export.
			txtFileName.Text = strFile;
		}

		private void FillGroupSelectionCombo() {
			// With no active head there is no current group to preselect, so selection is
			// disabled.
			if (mobjActiveHead == null) {
				cmbGroupSelection.Enabled = false;
				return;
			}
			// The combo is rebuilt from scratch on each call, so calling it twice does not
			// duplicate entries.
			cmbGroupSelection.Enabled = true;
			cmbGroupSelection.Items.Clear();

			System.Data.DataTable groupsTable;
			// The loop reads each row's first column, while the appended row sets "Grp". The
			// all-groups entry therefore appears only if "Grp" is the table's first column.
			groupsTable = mobjDB.GetGroups();
			// A blank row is appended to the groups table to hold the "all groups" entry, so that
			// entry always ends up last in the combo.
			System.Data.DataRow myNewRow = groupsTable.NewRow();
			myNewRow["Grp"] = mstrGroupsAll;
			groupsTable.Rows.Add(myNewRow);
			// Entries follow the table order. For example, groups A and B give combo items A, B
			// and the all-groups entry at indexes 0, 1 and 2.
			foreach(System.Data.DataRow row in groupsTable.Rows)
			{
				// Rows with a null first column are skipped, so they get no entry in the combo.
				if (row[0].GetType() != typeof(System.DBNull))
				{
					cmbGroupSelection.Items.Add(row[0].ToString());
					if (cmbGroupSelection.Items.Count > 0)
					{
						// The combo starts out on the active head's group if that group is listed.
						if (row[0].ToString() == mstrGroupName)
						{
							// The item just added is the current row's item, so Count - 1 selects
							// exactly the matching group.
							cmbGroupSelection.SelectedItem = cmbGroupSelection.Items[cmbGroupSelection.Items.Count - 1];
						}
					}
				}
			}
		}

		

		/// <summary>
		/// Brings the grid in line with the current group choice and sequence option, behind a wait
		/// window and a wait cursor. It reloads from the database only when the combo index changed
		/// since the last load; otherwise it rebinds mobjReportData, so the layout and row handlers
		/// run again and pick up the pass/fail checkbox.
		/// </summary>
		private void RefreshGrid()
		{
			if(mblnShowAllGroups == false)
			{
				Cursor = System.Windows.Forms.Cursors.WaitCursor;
				// DoEvents lets the wait cursor and the wait window paint before the blocking load
				// starts.
				System.Windows.Forms.Application.DoEvents();
				lorsaTecWait wait = new lorsaTecWait();
                wait.Show();
				System.Windows.Forms.Application.DoEvents();

				// Equal indexes mean the loaded report data still matches the chosen group, so
				// only the bound band changes, for the sequence option or the pass/fail colouring.
				// Otherwise the data is reloaded and the index is remembered.
				if(mintActDataBinding == mintLastDataBinding)
				{
					if(rdoSeqHide.Checked == true)
					{
						// Hiding sequences binds the flat MeasurementInfo table; showing them
						// binds the Group hierarchy, whose child bands InitializeLayout expects to
						// be GroupSequence and SequenceMeasurement.
						ultraGrid1.SetDataBinding(mobjReportData, "MeasurementInfo");
					}
					if(rdoSeqShow.Checked == true)
					{
						ultraGrid1.SetDataBinding(mobjReportData, strGroupOrSequence);
					}
				}
				else
				{
					// Passing the group name loads only that group's report data into a new
					// object, which replaces the previous one.
					mobjReportData = mobjDB.FillDetailedReportDataExcel(mstrGroupName);
					// After a reload, the "show sequences" view always starts from the Group band.
					strGroupOrSequence = "Group";
					// The grid caption shows which group the loaded data belongs to.
					ultraGrid1.Text = mstrGroupName;
					// Recording the index makes later refreshes for the same group rebind only,
					// which is cheaper than a database load.
					mintLastDataBinding = mintActDataBinding;

					if(rdoSeqHide.Checked == true)
					{
						ultraGrid1.SetDataBinding(mobjReportData, "MeasurementInfo");
					}
					if(rdoSeqShow.Checked == true)
					{
						ultraGrid1.SetDataBinding(mobjReportData, strGroupOrSequence);
					}
				}
				// Binding runs synchronously above, so layout and row initialisation are finished
				// before the wait window closes.
				wait.Close();
				wait.Dispose();
				Cursor = System.Windows.Forms.Cursors.Default;
			}
			// Same flow as the single-group branch. The differences are that every group is loaded
			// and the grid caption comes from culture key lbl_230012.
			if(mblnShowAllGroups == true)
			{
				Cursor = System.Windows.Forms.Cursors.WaitCursor;
				lorsaTecWait wait = new lorsaTecWait();
                wait.Show();
				System.Windows.Forms.Application.DoEvents();

				if(mintActDataBinding == mintLastDataBinding)
				{
					if(rdoSeqHide.Checked == true)
					{
						ultraGrid1.SetDataBinding(mobjReportData, "MeasurementInfo");
					}
					if(rdoSeqShow.Checked == true)
					{
						ultraGrid1.SetDataBinding(mobjReportData, strGroupOrSequence);
					}
				}
				else
				{
					// With no group name, the whole database is loaded instead of one group.
					mobjReportData = mobjDB.FillDetailedReportDataExcel();
					strGroupOrSequence = "Group";
					ultraGrid1.Text = mobjCulture.GetText("lbl_" + ClassCode + "012", "");
					mintLastDataBinding = mintActDataBinding;

					if(rdoSeqHide.Checked == true)
					{
						ultraGrid1.SetDataBinding(mobjReportData, "MeasurementInfo");
					}
					if(rdoSeqShow.Checked == true)
					{
						ultraGrid1.SetDataBinding(mobjReportData, strGroupOrSequence);
					}
				}
				wait.Close();
				wait.Dispose();
				Cursor = System.Windows.Forms.Cursors.Default;
			}
			// Refreshing clears the red "stale" mark set by the option handlers and re-enables
			// export, which they had disabled. Export is turned back on here without checking the
			// file path.
			btnRefresh.Appearance.ForeColor = System.Windows.Forms.Control.DefaultForeColor;
			btnExport.Enabled = true;
		}

		/// <summary>
		/// Manual refresh applies any option changed since the last load and clears the red stale
		/// mark.
		/// </summary>
		private void btnRefresh_Click(object sender, System.EventArgs e)
		{
			RefreshGrid();
		}

		/// <summary>
		/// Export is allowed only while the file's directory exists. GetDirectoryName throws on
		/// invalid path characters, and that also disables export.
		/// </summary>
		private void txtFileName_ValueChanged(object sender, System.EventArgs e)
		{
			string strFile = txtFileName.Text;
			try
			{
				string strPath = Path.GetDirectoryName(strFile);
				// For "C:\Data\Export.xls" the folder checked is "C:\Data". A bare "Export.xls"
				// gives an empty directory, which does not exist, so export stays disabled.
				if(Directory.Exists(strPath) == true)
				{
					btnExport.Enabled = true;
				}
				else
				{
					btnExport.Enabled = false;
				}
			}
			catch
			{
				btnExport.Enabled = false;
			}
		}

		/// <summary>
		/// Changing the radio buttons raises CheckedChanged on both of them, one unchecking and one
		/// checking. Either handler invalidates the bound band, so export waits for a refresh.
		/// </summary>
		private void rdoSeqHide_CheckedChanged(object sender, System.EventArgs e)
		{
			btnExport.Enabled = false;
			btnRefresh.Appearance.ForeColor = System.Drawing.Color.Red;
		}

		private void rdoSeqShow_CheckedChanged(object sender, System.EventArgs e)
		{
			btnExport.Enabled = false;
			btnRefresh.Appearance.ForeColor = System.Drawing.Color.Red;
		}

		/// <summary>
		/// Handles the exporter's start event so the grid is written into a sheet with a fixed name
		/// rather than one the exporter picks.
		/// </summary>
		private void ultraGridExcelExporter1_BeginExport(object sender, Infragistics.Win.UltraWinGrid.ExcelExport.BeginExportEventArgs e)
		{
			// The exporter writes into this named sheet, which is made the active one.
			e.CurrentWorksheet = e.Workbook.Worksheets.Add("Telsadex GlossTools Export");
			e.Workbook.ActiveWorksheet = e.CurrentWorksheet;
		}


		/// <summary>
		/// Exports whatever band the last RefreshGrid bound, with its current colours and
		/// expansion, then optionally opens the file. The button is only enabled after a refresh
		/// and while the path's folder exists.
		/// </summary>
		private void btnExport_Click(object sender, System.EventArgs e)
		{
			String sFile = txtFileName.Text;
			string strPath = Path.GetDirectoryName(sFile);
			// The directory is checked again here because the text box can change between refresh
			// and export.
			if(Directory.Exists(strPath) == true)
			{
				ExportToExcel(sFile);
				// ExportToExcel handles its own errors and returns normally, so this step is
				// reached after a failed export too.
				if(chkOpenExcel.Checked == true)
				{
					try
					{
						// The file is opened through the shell, so whichever program is registered
						// for .xls opens it.
						System.Diagnostics.Process.Start(sFile);
					}
					catch (Exception myEx)
					{
						// The global handler decides whether the failure to open is critical. Each
						// branch reports with its own code set, and the last argument differs:
						// false for a non-critical failure, true for a critical one.
						if(DordaVik.ZEUtility.GlobalExceptionHandler.IsCriticalException(myEx) == false)
						{
							DordaVik.ZEUtility.GlobalExceptionHandler.ReportTheException 
								(myEx,ClassCode,"100020","100020","000000","000000",DordaVik.lorsaTecExceptionHandler.ReportMode.ShowMessage,false);
						}
						else
						{
							DordaVik.ZEUtility.GlobalExceptionHandler.ReportTheException 
								(myEx,ClassCode,"101010","101010","101010","101010",DordaVik.lorsaTecExceptionHandler.ReportMode.ShowMessage,true);
						}
					}
				}
			}
			else
			{
				// The folder vanished or the path changed after export was enabled; culture text
				// lbl_230013 is shown as a warning and nothing is written.
				System.Windows.Forms.MessageBox.Show(mobjCulture.GetText("lbl_" + ClassCode + "013", ""), "", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
			}
		}

		/// <summary>
		/// Writes ultraGrid1 to the given file through the exporter. An IOException, such as a file
		/// that another program holds open, gets a plain localised warning; any other exception
		/// goes to the global handler.
		/// </summary>
		private void ExportToExcel(string File)
		{
			try
			{
				Cursor = System.Windows.Forms.Cursors.WaitCursor;
				ultraGridExcelExporter1.Export(ultraGrid1, File);
				Cursor = System.Windows.Forms.Cursors.Default;
				// When Excel is going to be opened, the success message is left out.
				if(chkOpenExcel.Checked == false)
				{
					// Culture text lbl_230010 is the success notice, shown only when the file is
					// not about to be opened.
					System.Windows.Forms.MessageBox.Show(mobjCulture.GetText("lbl_" + ClassCode + "010", ""), "", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
				}
			}
			catch (System.IO.IOException)
			{
				System.Windows.Forms.MessageBox.Show(mobjCulture.GetText("lbl_" + ClassCode + "011", ""), "", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
			}
			catch (Exception myEx) 
			{
				if(DordaVik.ZEUtility.GlobalExceptionHandler.IsCriticalException(myEx) == false)
				{
					DordaVik.ZEUtility.GlobalExceptionHandler.ReportTheException 
						(myEx,ClassCode,"100020","100020","000000","000000",DordaVik.lorsaTecExceptionHandler.ReportMode.ShowMessage,true);
				}
				else
				{
					DordaVik.ZEUtility.GlobalExceptionHandler.ReportTheException 
						(myEx,ClassCode,"101010","101010","101010","101010",DordaVik.lorsaTecExceptionHandler.ReportMode.ShowMessage,true);
				}
			}
			finally 
			{
				// Restores the cursor on every path, including an exception thrown while the wait
				// cursor was set.
				Cursor = System.Windows.Forms.Cursors.Default;
			}

		}

		/// <summary>
		/// Order matters here. SetLanguage sets mstrGroupsAll before the combo is filled, the group
		/// name is set before the combo can preselect it, and RefreshGrid runs last with all
		/// options in place.
		/// </summary>
		private void lorsaTecExportExcel_Load(object sender, System.EventArgs e)
		{
			SetLanguage();
			// Only the active head's run supplies the starting group; without a head,
			// mstrGroupName stays empty.
			if (mobjActiveHead != null) {
				mstrGroupName = mobjActiveHead.Run.Group;
				FillGroupSelectionCombo();
			}

			// The default target is Export.xls in the project path. Setting it runs
			// txtFileName_ValueChanged, which checks that folder.
			txtFileName.Text = DordaVik.ZEUtility.GlobalProject.General.Path + "\\Export.xls";
			System.Windows.Forms.Application.DoEvents();

			// Load always starts on a single group with sequences hidden. Setting rdoSeqHide fires
			// its handler, which marks the grid stale, but the RefreshGrid call below clears that
			// mark again.
			mblnShowAllGroups = false;
			rdoSeqHide.Checked = true;

			RefreshGrid();
		}

		/// <summary>
		/// Runs on each binding. It sets up the appearances InitializeRow uses and the columns of
		/// every band that the chosen root band brings with it.
		/// </summary>
		private void ultraGrid1_InitializeLayout(object sender, Infragistics.Win.UltraWinGrid.InitializeLayoutEventArgs e)
		{
			// The layout is reset on every binding, so all appearances, column orders and captions
			// are rebuilt from scratch for whichever band is now at the root.
			ultraGrid1.ResetDisplayLayout();
			e.Layout.Appearances.Clear();
			UltraGridOverride myOverride;
			myOverride = e.Layout.Override;
			myOverride.CellAppearance.TextHAlign = Infragistics.Win.HAlign.Center;
			myOverride.CellPadding = 1;
			// Header clicks sort by several columns and row filtering is on; since these are set
			// on the layout override, they apply to every band.
			myOverride.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
			myOverride.AllowRowFiltering = Infragistics.Win.DefaultableBoolean.True;
			myOverride.ColumnAutoSizeMode = Infragistics.Win.UltraWinGrid.ColumnAutoSizeMode.Default;
			
			
			// Named appearances used by InitializeRow: green for a value in range, pink for one
			// out of range, WhiteSmoke when pass/fail is off, all right-aligned.
			e.Layout.Appearances.Add("ValueInRange");
			e.Layout.Appearances["ValueInRange"].ForeColor = Color.Black;
			e.Layout.Appearances["ValueInRange"].BackColor = Color.LightGreen;
			e.Layout.Appearances["ValueInRange"].TextHAlign = Infragistics.Win.HAlign.Right;

			e.Layout.Appearances.Add("ValueOutOfRange");
			e.Layout.Appearances["ValueOutOfRange"].ForeColor = Color.Black;
			e.Layout.Appearances["ValueOutOfRange"].BackColor = Color.LightPink;
			e.Layout.Appearances["ValueOutOfRange"].TextHAlign = Infragistics.Win.HAlign.Right;

			e.Layout.Appearances.Add("NoRanges");
			e.Layout.Appearances["NoRanges"].ForeColor = Color.Black;
			e.Layout.Appearances["NoRanges"].BackColor = Color.WhiteSmoke;
			e.Layout.Appearances["NoRanges"].TextHAlign = Infragistics.Win.HAlign.Right;

			// The root band key tells which hierarchy is bound, and so which child bands exist to
			// be set up.
			if(e.Layout.Bands[0].Key.ToString() == GROUP)
			{
				// In the Group hierarchy the child bands are keyed GroupSequence and
				// SequenceMeasurement, so all three column setups run, each on its own band.
				GridSetGroupCols(e.Layout.Bands["Group"].Columns);
				GridSetSequenceCols(e.Layout.Bands["GroupSequence"].Columns);
				GridSetMeasurementCols(e.Layout.Bands["SequenceMeasurement"].Columns);
			}
			else
			{
				if(e.Layout.Bands[0].Key.ToString() == SEQUENCE)
				{
					GridSetSequenceCols(e.Layout.Bands["Sequence"].Columns);
					GridSetMeasurementCols(e.Layout.Bands["SequenceMeasurement"].Columns);
				}
				else
				{
					// A root key other than the three constants gets only the base override and
					// appearances, with no column setup.
					if(e.Layout.Bands[0].Key.ToString() == MEASUREMENT)
					{
						GridSetMeasurementCols(e.Layout.Bands["MeasurementInfo"].Columns);
					}
				}
			}
		}

		/// <summary>
		/// Sets up a measurement band: steel-blue headers, read-only cells, hidden ID and standard
		/// columns, a fixed column order and localised captions. Each angle's value and limit
		/// columns are shown only if that angle's bit is set in the active head's AnglesBin. Every
		/// column named here must exist in the band, or the indexer lookups fail.
		/// </summary>
		private void GridSetMeasurementCols(Infragistics.Win.UltraWinGrid.ColumnsCollection cols)
		{
			byte angleBin = 0;
			string strAngle = "";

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


			cols["DateStmp"].CellActivation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;
			cols["TimeStmp"].CellActivation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;
			cols["Grp"].CellActivation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;
			cols["SampleName"].CellActivation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;
			cols["Remark"].CellActivation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;
			cols["GrpSeed"].CellActivation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;
			
			cols["A1Value"].CellActivation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;
			cols["A1UpperRange"].CellActivation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;;
			cols["A1MidRange"].CellActivation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;;
			cols["A1LowerRange"].CellActivation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;;

			cols["A2Value"].CellActivation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;
			cols["A2UpperRange"].CellActivation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;;
			cols["A2MidRange"].CellActivation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;;
			cols["A2LowerRange"].CellActivation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;;

			cols["A3Value"].CellActivation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;
			cols["A3UpperRange"].CellActivation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;;
			cols["A3MidRange"].CellActivation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;;
			cols["A3LowerRange"].CellActivation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;;


			// These five stay hidden in every case; only the per-angle groups below are switched
			// on and off.
			cols["A1Standard"].Hidden = true;
			cols["A2Standard"].Hidden = true;
			cols["A3Standard"].Hidden = true;
			cols["ID"].Hidden = true;
			cols["SequenceID"].Hidden = true;
			
			// Visible positions count up from 0 in this order, so the main readings come before
			// the group and the limit columns.
			byte a = 0;

			cols["GrpSeed"].Header.VisiblePosition = a++;
			cols["DateStmp"].Header.VisiblePosition = a++;
			cols["TimeStmp"].Header.VisiblePosition = a++;
			cols["A1Value"].Header.VisiblePosition = a++;
			cols["A2Value"].Header.VisiblePosition = a++;
			cols["A3Value"].Header.VisiblePosition = a++;
			cols["Grp"].Header.VisiblePosition = a++;
			cols["A1UpperRange"].Header.VisiblePosition = a++;
			cols["A1MidRange"].Header.VisiblePosition = a++;
			cols["A1LowerRange"].Header.VisiblePosition = a++;
			cols["A2UpperRange"].Header.VisiblePosition = a++;
			cols["A2MidRange"].Header.VisiblePosition = a++;
			cols["A2LowerRange"].Header.VisiblePosition = a++;
			cols["A3UpperRange"].Header.VisiblePosition = a++;
			cols["A3MidRange"].Header.VisiblePosition = a++;
			cols["A3LowerRange"].Header.VisiblePosition = a++;
			cols["SampleName"].Header.VisiblePosition = a++;
			cols["Remark"].Header.VisiblePosition = a++;
			
			// Captions come from culture texts keyed by the column name, with the English text as
			// the fallback.
			cols["DateStmp"].Header.Caption = mobjCulture.GetText("DateStmp", "Date of Measurement");
			cols["TimeStmp"].Header.Caption = mobjCulture.GetText("TimeStmp", "Time of Measurement");
			cols["Grp"].Header.Caption = mobjCulture.GetText("Grp", "Group");
			cols["SampleName"].Header.Caption = mobjCulture.GetText("SampleName", "Name of Sample");
			cols["Remark"].Header.Caption = mobjCulture.GetText("Remark", "Remarks");
			cols["GrpSeed"].Header.Caption = mobjCulture.GetText("GrpSeed", "No");

			// With no active head, angleBin stays 0 and all angle columns are hidden, so the
			// AngleName lookups below are never reached.
			if(mobjActiveHead != null)
			{
				angleBin = mobjActiveHead.AnglesBin;
			}
			// Bit 1 of AnglesBin enables angle 1, bit 2 angle 2 and bit 4 angle 3; 5, for example,
			// shows angles 1 and 3.
			if((angleBin & 1) == 1)
			{
				cols["A1Value"].Hidden = false;
				cols["A1UpperRange"].Hidden = false;
				cols["A1MidRange"].Hidden = false;
				cols["A1LowerRange"].Hidden = false;

				// The angle name and a space prefix each caption. For example, angle name "60"
				// with the default text gives "60 Upper Limit".
				strAngle = mobjActiveHead.A1.AngleName + " ";

				cols["A1Value"].Header.Caption = strAngle + mobjCulture.GetText("A1Value", "Angle 1 Measurement");
				cols["A1UpperRange"].Header.Caption = strAngle + mobjCulture.GetText("A1UpperRange", "Upper Limit");
				cols["A1MidRange"].Header.Caption = strAngle + mobjCulture.GetText("A3RefValue", "Referece Value");
				cols["A1LowerRange"].Header.Caption = strAngle + mobjCulture.GetText("A1LowerRange", "Lower Limit");
			}
			else
			{
				cols["A1Value"].Hidden = true;
				cols["A1UpperRange"].Hidden = true;
				cols["A1MidRange"].Hidden = true;
				cols["A1LowerRange"].Hidden = true;
			}

			if((angleBin & 2) == 2)
			{
				cols["A2Value"].Hidden = false;
				cols["A2UpperRange"].Hidden = false;
				cols["A2MidRange"].Hidden = false;
				cols["A2LowerRange"].Hidden = false;

				strAngle = mobjActiveHead.A2.AngleName + " ";

				cols["A2Value"].Header.Caption = strAngle + mobjCulture.GetText("A2Value", "Messung Winkel 2");
				cols["A2UpperRange"].Header.Caption = strAngle + mobjCulture.GetText("A2UpperRange", "Oberer Grenzwert");
				cols["A2MidRange"].Header.Caption = strAngle + mobjCulture.GetText("A2RefValue", "Referenzwert");
				cols["A2LowerRange"].Header.Caption = strAngle + mobjCulture.GetText("A2LowerRange", "Unterer Grenzwert");
			}
			else
			{
				cols["A2Value"].Hidden = true;
				cols["A2UpperRange"].Hidden = true;
				cols["A2MidRange"].Hidden = true;
				cols["A2LowerRange"].Hidden = true;
			}

			if((angleBin & 4) == 4)
			{
				cols["A3Value"].Hidden = false;
				cols["A3UpperRange"].Hidden = false;
				cols["A3MidRange"].Hidden = false;
				cols["A3LowerRange"].Hidden = false;

				strAngle = mobjActiveHead.A3.AngleName + " ";

				cols["A3Value"].Header.Caption = strAngle + mobjCulture.GetText("A3Value", "Angle 3 Measurement");
				cols["A3UpperRange"].Header.Caption = strAngle + mobjCulture.GetText("A3UpperRange", "Upper Limit");
				cols["A3MidRange"].Header.Caption = strAngle + mobjCulture.GetText("A3RefValue", "Referece Value");
				cols["A3LowerRange"].Header.Caption = strAngle + mobjCulture.GetText("A3LowerRange", "Lower Limit");
			}
			else
			{
				cols["A3Value"].Hidden = true;
				cols["A3UpperRange"].Hidden = true;
				cols["A3MidRange"].Hidden = true;
				cols["A3LowerRange"].Hidden = true;
			}
		}

		/// <summary>
		/// Same pattern for sequence rows: a name, then count, average, minimum, maximum and
		/// standard deviation for each angle. That is 16 columns at positions 0 to 15, and each
		/// angle's five columns are shown only when its AnglesBin bit is set.
		/// </summary>
		private void GridSetSequenceCols(Infragistics.Win.UltraWinGrid.ColumnsCollection cols)
		{
			byte angleBin = 0;
			string strAngle = "";

			cols["Name"].Header.Appearance.BackColor = Color.LightSteelBlue;
			cols["A1MeasurementsCount"].Header.Appearance.BackColor = Color.LightSteelBlue;
			cols["A1Average"].Header.Appearance.BackColor = Color.LightSteelBlue;
			cols["A1Min"].Header.Appearance.BackColor = Color.LightSteelBlue;
			cols["A1Max"].Header.Appearance.BackColor = Color.LightSteelBlue;
			cols["A1StdDeviation"].Header.Appearance.BackColor = Color.LightSteelBlue;
			
			cols["A2MeasurementsCount"].Header.Appearance.BackColor = Color.LightSteelBlue;
			cols["A2Average"].Header.Appearance.BackColor = Color.LightSteelBlue;
			cols["A2Min"].Header.Appearance.BackColor = Color.LightSteelBlue;
			cols["A2Max"].Header.Appearance.BackColor = Color.LightSteelBlue;
			cols["A2StdDeviation"].Header.Appearance.BackColor = Color.LightSteelBlue;
			
			cols["A3MeasurementsCount"].Header.Appearance.BackColor = Color.LightSteelBlue;
			cols["A3Average"].Header.Appearance.BackColor = Color.LightSteelBlue;
			cols["A3Min"].Header.Appearance.BackColor = Color.LightSteelBlue;
			cols["A3Max"].Header.Appearance.BackColor = Color.LightSteelBlue;
			cols["A3StdDeviation"].Header.Appearance.BackColor = Color.LightSteelBlue;


			cols["Name"].CellActivation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;

			cols["A1MeasurementsCount"].CellActivation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;
			cols["A1Average"].CellActivation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;
			cols["A1Min"].CellActivation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;
			cols["A1Max"].CellActivation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;
			cols["A1StdDeviation"].CellActivation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;
			
			cols["A2MeasurementsCount"].CellActivation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;
			cols["A2Average"].CellActivation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;
			cols["A2Min"].CellActivation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;
			cols["A2Max"].CellActivation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;
			cols["A2StdDeviation"].CellActivation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;
			
			cols["A3MeasurementsCount"].CellActivation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;
			cols["A3Average"].CellActivation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;
			cols["A3Min"].CellActivation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;
			cols["A3Max"].CellActivation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;
			cols["A3StdDeviation"].CellActivation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;


			// The key columns stay hidden whatever the angle settings are.
			cols["ID"].Hidden = true;
			cols["GroupID"].Hidden = true;

			byte a = 0;
			cols["Name"].Header.VisiblePosition = a++;

			cols["A1MeasurementsCount"].Header.VisiblePosition = a++;
			cols["A1Average"].Header.VisiblePosition = a++;
			cols["A1Min"].Header.VisiblePosition = a++;
			cols["A1Max"].Header.VisiblePosition = a++;
			cols["A1StdDeviation"].Header.VisiblePosition = a++;

			cols["A2MeasurementsCount"].Header.VisiblePosition = a++;
			cols["A2Average"].Header.VisiblePosition = a++;
			cols["A2Min"].Header.VisiblePosition = a++;
			cols["A2Max"].Header.VisiblePosition = a++;
			cols["A2StdDeviation"].Header.VisiblePosition = a++;

			cols["A3MeasurementsCount"].Header.VisiblePosition = a++;
			cols["A3Average"].Header.VisiblePosition = a++;
			cols["A3Min"].Header.VisiblePosition = a++;
			cols["A3Max"].Header.VisiblePosition = a++;
			cols["A3StdDeviation"].Header.VisiblePosition = a++;

			// The name column takes the culture text keyed "Sequence", the SEQUENCE constant, with
			// an empty fallback.
			cols["Name"].Header.Caption = mobjCulture.GetText(SEQUENCE, "");

			if(mobjActiveHead != null)
			{
				angleBin = mobjActiveHead.AnglesBin;
			}
			if((angleBin & 1) == 1)
			{
				cols["A1MeasurementsCount"].Hidden = false;
				cols["A1Average"].Hidden = false;
				cols["A1Min"].Hidden = false;
				cols["A1Max"].Hidden = false;
				cols["A1StdDeviation"].Hidden = false;

				strAngle = mobjActiveHead.A1.AngleName + " ";

				cols["A1MeasurementsCount"].Header.Caption = strAngle + mobjCulture.GetText("Count", "");
				cols["A1Average"].Header.Caption = strAngle + mobjCulture.GetText("Average", "");
				cols["A1Min"].Header.Caption = strAngle + mobjCulture.GetText("Min", "");
				cols["A1Max"].Header.Caption = strAngle + mobjCulture.GetText("Max", "");
				cols["A1StdDeviation"].Header.Caption = strAngle + mobjCulture.GetText("StdDeviation", "");
			}
			else
			{
				cols["A1MeasurementsCount"].Hidden = true;
				cols["A1Average"].Hidden = true;
				cols["A1Min"].Hidden = true;
				cols["A1Max"].Hidden = true;
				cols["A1StdDeviation"].Hidden = true;
			}

			if((angleBin & 2) == 2)
			{
				cols["A2MeasurementsCount"].Hidden = false;
				cols["A2Average"].Hidden = false;
				cols["A2Min"].Hidden = false;
				cols["A2Max"].Hidden = false;
				cols["A2StdDeviation"].Hidden = false;

				strAngle = mobjActiveHead.A2.AngleName + " ";

				cols["A2MeasurementsCount"].Header.Caption = strAngle + mobjCulture.GetText("Count", "");
				cols["A2Average"].Header.Caption = strAngle + mobjCulture.GetText("Average", "");
				cols["A2Min"].Header.Caption = strAngle + mobjCulture.GetText("Min", "");
				cols["A2Max"].Header.Caption = strAngle + mobjCulture.GetText("Max", "");
				cols["A2StdDeviation"].Header.Caption = strAngle + mobjCulture.GetText("StdDeviation", "");
			}
			else
			{
				cols["A2MeasurementsCount"].Hidden = true;
				cols["A2Average"].Hidden = true;
				cols["A2Min"].Hidden = true;
				cols["A2Max"].Hidden = true;
				cols["A2StdDeviation"].Hidden = true;
			}

			if((angleBin & 4) == 4)
			{
				cols["A3MeasurementsCount"].Hidden = false;
				cols["A3Average"].Hidden = false;
				cols["A3Min"].Hidden = false;
				cols["A3Max"].Hidden = false;
				cols["A3StdDeviation"].Hidden = false;

				strAngle = mobjActiveHead.A3.AngleName + " ";

				cols["A3MeasurementsCount"].Header.Caption = strAngle + mobjCulture.GetText("Count", "");
				cols["A3Average"].Header.Caption = strAngle + mobjCulture.GetText("Average", "");
				cols["A3Min"].Header.Caption = strAngle + mobjCulture.GetText("Min", "");
				cols["A3Max"].Header.Caption = strAngle + mobjCulture.GetText("Max", "");
				cols["A3StdDeviation"].Header.Caption = strAngle + mobjCulture.GetText("StdDeviation", "");
			}
			else
			{
				cols["A3MeasurementsCount"].Hidden = true;
				cols["A3Average"].Hidden = true;
				cols["A3Min"].Hidden = true;
				cols["A3Max"].Hidden = true;
				cols["A3StdDeviation"].Hidden = true;
			}
		}

		/// <summary>
		/// Group band setup: ID and five device columns, then five statistics per angle, at
		/// positions 0 to 20. The ID column is placed first and captioned with the "Grp" culture
		/// text. The statistic columns follow the same AnglesBin rule as the other bands.
		/// </summary>
		private void GridSetGroupCols(Infragistics.Win.UltraWinGrid.ColumnsCollection cols)
		{
			byte angleBin = 0;
			string strAngle = "";

			cols["ID"].Header.Appearance.BackColor = Color.LightSteelBlue;
			cols["Manufacturer"].Header.Appearance.BackColor = Color.LightSteelBlue;
			cols["SerialID"].Header.Appearance.BackColor = Color.LightSteelBlue;
			cols["Customer"].Header.Appearance.BackColor = Color.LightSteelBlue;
			cols["DeviceName"].Header.Appearance.BackColor = Color.LightSteelBlue;
			cols["FriendlyName"].Header.Appearance.BackColor = Color.LightSteelBlue;

			cols["A1MeasurementsCount"].Header.Appearance.BackColor = Color.LightSteelBlue;
			cols["A1Average"].Header.Appearance.BackColor = Color.LightSteelBlue;
			cols["A1Min"].Header.Appearance.BackColor = Color.LightSteelBlue;
			cols["A1Max"].Header.Appearance.BackColor = Color.LightSteelBlue;
			cols["A1StdDeviation"].Header.Appearance.BackColor = Color.LightSteelBlue;

			cols["A2MeasurementsCount"].Header.Appearance.BackColor = Color.LightSteelBlue;
			cols["A2Average"].Header.Appearance.BackColor = Color.LightSteelBlue;
			cols["A2Min"].Header.Appearance.BackColor = Color.LightSteelBlue;
			cols["A2Max"].Header.Appearance.BackColor = Color.LightSteelBlue;
			cols["A2StdDeviation"].Header.Appearance.BackColor = Color.LightSteelBlue;

			cols["A3MeasurementsCount"].Header.Appearance.BackColor = Color.LightSteelBlue;
			cols["A3Average"].Header.Appearance.BackColor = Color.LightSteelBlue;
			cols["A3Min"].Header.Appearance.BackColor = Color.LightSteelBlue;
			cols["A3Max"].Header.Appearance.BackColor = Color.LightSteelBlue;
			cols["A3StdDeviation"].Header.Appearance.BackColor = Color.LightSteelBlue;


			cols["Manufacturer"].CellActivation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;
			cols["SerialID"].CellActivation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;
			cols["Customer"].CellActivation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;
			cols["DeviceName"].CellActivation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;
			cols["FriendlyName"].CellActivation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;

			cols["A1MeasurementsCount"].CellActivation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;
			cols["A1Average"].CellActivation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;
			cols["A1Min"].CellActivation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;
			cols["A1Max"].CellActivation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;
			cols["A1StdDeviation"].CellActivation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;

			cols["A2MeasurementsCount"].CellActivation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;
			cols["A2Average"].CellActivation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;
			cols["A2Min"].CellActivation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;
			cols["A2Max"].CellActivation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;
			cols["A2StdDeviation"].CellActivation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;

			cols["A3MeasurementsCount"].CellActivation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;
			cols["A3Average"].CellActivation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;
			cols["A3Min"].CellActivation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;
			cols["A3Max"].CellActivation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;
			cols["A3StdDeviation"].CellActivation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;

			byte a = 0;
			cols["ID"].Header.VisiblePosition = a++;
			cols["Manufacturer"].Header.VisiblePosition = a++;
			cols["SerialID"].Header.VisiblePosition = a++;
			cols["Customer"].Header.VisiblePosition = a++;
			cols["DeviceName"].Header.VisiblePosition = a++;
			cols["FriendlyName"].Header.VisiblePosition = a++;

			cols["A1MeasurementsCount"].Header.VisiblePosition = a++;
			cols["A1Average"].Header.VisiblePosition = a++;
			cols["A1Min"].Header.VisiblePosition = a++;
			cols["A1Max"].Header.VisiblePosition = a++;
			cols["A1StdDeviation"].Header.VisiblePosition = a++;

			cols["A2MeasurementsCount"].Header.VisiblePosition = a++;
			cols["A2Average"].Header.VisiblePosition = a++;
			cols["A2Min"].Header.VisiblePosition = a++;
			cols["A2Max"].Header.VisiblePosition = a++;
			cols["A2StdDeviation"].Header.VisiblePosition = a++;

			cols["A3MeasurementsCount"].Header.VisiblePosition = a++;
			cols["A3Average"].Header.VisiblePosition = a++;
			cols["A3Min"].Header.VisiblePosition = a++;
			cols["A3Max"].Header.VisiblePosition = a++;
			cols["A3StdDeviation"].Header.VisiblePosition = a++;

			cols["ID"].Header.Caption = mobjCulture.GetText("Grp", "");
			cols["Manufacturer"].Header.Caption = mobjCulture.GetText("Manufacturer", "");
			cols["SerialID"].Header.Caption = mobjCulture.GetText("SerialID", "");
			cols["Customer"].Header.Caption = mobjCulture.GetText("Customer", "");
			cols["DeviceName"].Header.Caption = mobjCulture.GetText("DeviceName", "");
			cols["FriendlyName"].Header.Caption = mobjCulture.GetText("FriendlyName", "");

			if(mobjActiveHead != null)
			{
				angleBin = mobjActiveHead.AnglesBin;
			}

			// The description columns are shown for all three angles whatever AnglesBin holds;
			// only the statistic columns depend on the bits.
			cols["A1Description"].Hidden = false;
			cols["A2Description"].Hidden = false;
			cols["A3Description"].Hidden = false;

			if((angleBin & 1) == 1)
			{
				cols["A1MeasurementsCount"].Hidden = false;
				cols["A1Average"].Hidden = false;
				cols["A1Min"].Hidden = false;
				cols["A1Max"].Hidden = false;
				cols["A1StdDeviation"].Hidden = false;

				strAngle = mobjActiveHead.A1.AngleName + " ";

				cols["A1MeasurementsCount"].Header.Caption = strAngle + mobjCulture.GetText("Count", "");
				cols["A1Average"].Header.Caption = strAngle + mobjCulture.GetText("Average", "");
				cols["A1Min"].Header.Caption = strAngle + mobjCulture.GetText("Min", "");
				cols["A1Max"].Header.Caption = strAngle + mobjCulture.GetText("Max", "");
				cols["A1StdDeviation"].Header.Caption = strAngle + mobjCulture.GetText("StdDeviation", "");
			}
			else
			{
				cols["A1MeasurementsCount"].Hidden = true;
				cols["A1Average"].Hidden = true;
				cols["A1Min"].Hidden = true;
				cols["A1Max"].Hidden = true;
				cols["A1StdDeviation"].Hidden = true;
			}

			if((angleBin & 2) == 2)
			{
				cols["A2MeasurementsCount"].Hidden = false;
				cols["A2Average"].Hidden = false;
				cols["A2Min"].Hidden = false;
				cols["A2Max"].Hidden = false;
				cols["A2StdDeviation"].Hidden = false;

				strAngle = mobjActiveHead.A2.AngleName + " ";

				cols["A2MeasurementsCount"].Header.Caption = strAngle + mobjCulture.GetText("Count", "");
				cols["A2Average"].Header.Caption = strAngle + mobjCulture.GetText("Average", "");
				cols["A2Min"].Header.Caption = strAngle + mobjCulture.GetText("Min", "");
				cols["A2Max"].Header.Caption = strAngle + mobjCulture.GetText("Max", "");
				cols["A2StdDeviation"].Header.Caption = strAngle + mobjCulture.GetText("StdDeviation", "");
			}
			else
			{
				cols["A2MeasurementsCount"].Hidden = true;
				cols["A2Average"].Hidden = true;
				cols["A2Min"].Hidden = true;
				cols["A2Max"].Hidden = true;
				cols["A2StdDeviation"].Hidden = true;
			}

			if((angleBin & 4) == 4)
			{
				cols["A3MeasurementsCount"].Hidden = false;
				cols["A3Average"].Hidden = false;
				cols["A3Min"].Hidden = false;
				cols["A3Max"].Hidden = false;
				cols["A3StdDeviation"].Hidden = false;

				strAngle = mobjActiveHead.A3.AngleName + " ";

				cols["A3MeasurementsCount"].Header.Caption = strAngle + mobjCulture.GetText("Count", "");
				cols["A3Average"].Header.Caption = strAngle + mobjCulture.GetText("Average", "");
				cols["A3Min"].Header.Caption = strAngle + mobjCulture.GetText("Min", "");
				cols["A3Max"].Header.Caption = strAngle + mobjCulture.GetText("Max", "");
				cols["A3StdDeviation"].Header.Caption = strAngle + mobjCulture.GetText("StdDeviation", "");
			}
			else
			{
				cols["A3MeasurementsCount"].Hidden = true;
				cols["A3Average"].Hidden = true;
				cols["A3Min"].Hidden = true;
				cols["A3Max"].Hidden = true;
				cols["A3StdDeviation"].Hidden = true;
			}
		}

		private void ultraGrid1_InitializeRow(object sender, Infragistics.Win.UltraWinGrid.InitializeRowEventArgs e)
		{
			// Every row is expanded so that child bands are shown and exported.
			e.Row.Expanded = true;
			// The band key decides whether pass/fail colouring applies; in the Group hierarchy the
			// measurement band is keyed SequenceMeasurement, not MeasurementInfo.
			string strName = e.Row.Band.Key;
			// Only measurement rows carry per-angle values and limits; group and sequence rows
			// fall through untouched apart from being expanded. Every angle's Value, UpperRange
			// and LowerRange cell is read here even when that angle is inactive, so all three sets
			// of columns must exist in both measurement bands.
			if(strName == MEASUREMENT || strName == "SequenceMeasurement")
			{
				bool valInSpec1 = false;
				bool valInSpec2 = false;
				bool valInSpec3 = false;
				UltraGridCell myCell = e.Row.Cells["A1Value"];
				double dUpper = Convert.ToDouble(e.Row.Cells["A1UpperRange"].Value.ToString());
				double dLower = Convert.ToDouble(e.Row.Cells["A1LowerRange"].Value.ToString());
				double dValue = Convert.ToDouble(myCell.Value.ToString());
				// A value of -1 marks an angle with no reading in this row; the cell is hidden
				// instead of being coloured against its limits.
				if(dValue == -1)
				{
					myCell.Hidden = true;
					myCell.Appearance.BackColor = Color.Transparent;
				}
				else
				{
					// The checkbox is read per row only while rows initialise, which is why its
					// change handler asks for a refresh before export.
					if(chkShowUpperLowerRange.Checked == true)
					{
						// Both limits are inclusive: with lower 80 and upper 90, readings of 80
						// and 90 pass and 90.1 fails.
						valInSpec1 = (dValue >= dLower && dValue <= dUpper);
						if(valInSpec1 == true)
						{
							// The cell is given the shared layout appearance object itself, so
							// these three named appearances must exist before rows are
							// initialised; InitializeLayout creates them.
							myCell.Appearance = ultraGrid1.DisplayLayout.Appearances["ValueInRange"];
						}
						else
						{
							myCell.Appearance = ultraGrid1.DisplayLayout.Appearances["ValueOutOfRange"];
						}
					}
					else
					{
						myCell.Appearance = ultraGrid1.DisplayLayout.Appearances["NoRanges"];
					}
				}

				//Angle2
				myCell = e.Row.Cells["A2Value"];
				// Angle 2 repeats the angle 1 steps on its own columns; the limits and the value
				// are read again from this row.
				dUpper = Convert.ToDouble(e.Row.Cells["A2UpperRange"].Value.ToString());
				dLower = Convert.ToDouble(e.Row.Cells["A2LowerRange"].Value.ToString());
				dValue = Convert.ToDouble(myCell.Value.ToString());
				if(dValue == -1)
				{
					myCell.Hidden = true;
					myCell.Appearance.BackColor = Color.Tomato;
				}
				else
				{
					if(chkShowUpperLowerRange.Checked == true)
					{
						valInSpec2 = (dValue >= dLower && dValue <= dUpper);
						if(valInSpec2 == true)
						{
							myCell.Appearance = ultraGrid1.DisplayLayout.Appearances["ValueInRange"];
						}
						else
						{
							myCell.Appearance = ultraGrid1.DisplayLayout.Appearances["ValueOutOfRange"];
						}
					}
					else
					{
						myCell.Appearance = ultraGrid1.DisplayLayout.Appearances["NoRanges"];
					}
				}

				//Angle3
				myCell = e.Row.Cells["A3Value"];
				// Angle 3 repeats the same steps on its own columns.
				dUpper = Convert.ToDouble(e.Row.Cells["A3UpperRange"].Value.ToString());
				dLower = Convert.ToDouble(e.Row.Cells["A3LowerRange"].Value.ToString());
				dValue = Convert.ToDouble(myCell.Value.ToString());
				if(dValue == -1)
				{
					myCell.Hidden = true;
					myCell.Appearance.BackColor = Color.Transparent;
				}
				else
				{
					if(chkShowUpperLowerRange.Checked == true)
					{
						valInSpec3 = (dValue >= dLower && dValue <= dUpper);
						if(valInSpec3 == true)
						{
							myCell.Appearance = ultraGrid1.DisplayLayout.Appearances["ValueInRange"];
						}
						else
						{
							myCell.Appearance = ultraGrid1.DisplayLayout.Appearances["ValueOutOfRange"];
						}
					}
					else
					{
						myCell.Appearance = ultraGrid1.DisplayLayout.Appearances["NoRanges"];
					}
				}
			}
		}

		/// <summary>
		/// Pass/fail colouring is only applied in InitializeRow, so the new setting takes effect at
		/// the next refresh; export is blocked until then.
		/// </summary>
		private void chkShowUpperLowerRange_CheckedChanged(object sender, System.EventArgs e)
		{
			btnRefresh.Appearance.ForeColor = System.Drawing.Color.Red;
			btnExport.Enabled = false;
		}

		private void ultraGrid1_BeforeRowFilterDropDown(object sender, Infragistics.Win.UltraWinGrid.BeforeRowFilterDropDownEventArgs e)
		{

		}

        /// <summary>
        /// Records a new group choice without loading anything; RefreshGrid does the load when the
        /// user refreshes.
        /// </summary>
        private void cmbGroupSelection_SelectionChanged(object sender, System.EventArgs e)
        {
			// Selecting the same index again must not mark the grid stale or disable export.
			if (mintSelectedGroupIndex == cmbGroupSelection.SelectedIndex)
				return;
            btnRefresh.Appearance.ForeColor = System.Drawing.Color.Red;
			btnExport.Enabled = false;
            // For a real group, this text is the name passed to FillDetailedReportDataExcel. For
            // the all-groups entry it is the localised caption, which the show-all load does not
            // use.
            mstrGroupName = cmbGroupSelection.SelectedItem.ToString();
			// The "all groups" entry is always added last by FillGroupSelectionCombo, so the last
			// index is what switches the grid to every group. Any new entry added after it would
			// break this test.
			if(cmbGroupSelection.SelectedIndex == (cmbGroupSelection.Items.Count - 1))
			{
				// With groups A and B plus the all-groups entry, index 2 sets the flag here, while
				// index 0 or 1 clears it below.
				mblnShowAllGroups = true;
			}
			else
			{
				mblnShowAllGroups = false;
			}
            // A new index here differs from mintLastDataBinding, which is what makes RefreshGrid
            // reload the data from the database rather than only rebind.
            mintActDataBinding = cmbGroupSelection.SelectedIndex;
			mintSelectedGroupIndex = cmbGroupSelection.SelectedIndex;
        }
	}
}
