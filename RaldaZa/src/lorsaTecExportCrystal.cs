/*
 * Builds a printable group report. It loads one measurement group from the database into a
 * ReportData set, shows that set in a grid for review, then loads a Crystal Reports template,
 * translates and repositions some of its objects and shows it in a viewer dialog. mobjReportData
 * is the state everything shares: RefreshGrid replaces and binds it, and btnShowReport_Click hands
 * the same object to the report. Layout radios, the group combo and similar handlers only mark the
 * grid stale by colouring the Refresh caption red, and layout radios also lock Show Report until a
 * matching fill has run.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.Data.OleDb;
using System.IO;
using CrystalDecisions.Shared;
using CrystalDecisions.CrystalReports.Engine;
using DordaVik;
using ZenviNex;
using DallaLio;
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinMaskedEdit;
using Infragistics.Win.UltraWinTree;

namespace RaldaZa
{
	/// <summary>
	/// Summary description for ZEExport.
	/// </summary>
	public class lorsaTecExportCrystal : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label lblDescription;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Panel panel4;
        private Infragistics.Win.UltraWinGrid.UltraGrid ultraGrid1;
        private Infragistics.Win.Misc.UltraButton btnClose;
		// Variables
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Table names inside ReportData. They are passed to SetDataBinding as data members and
		/// compared with band keys in ultraGrid1_InitializeLayout and ultraGrid1_InitializeRow, and
		/// GROUP also serves as the fallback caption of the Grp column, so renaming one changes all
		/// of these.
		/// </summary>
		private const string GROUP		 = "Group";
		private const string SEQUENCE    = "Sequence";
		private const string MEASUREMENT = "MeasurementInfo";
        /// <summary>
        /// Captured once in the constructor. The constructor reads Run.Group from it, while
        /// FillGroupSelectionCombo and the grid column setup also accept null and then disable the
        /// combo or hide all angle columns.
        /// </summary>
        private lorsaTecHead		mobjActiveHead	= null;
        private lorsaTecCulture	mobjCulture		= null;
        private lorsaTecDataBase mobjDB			= null;

		/// <summary>
		/// Records which data set is bound to the grid. It starts at 0, which equals neither 10 nor
		/// 20, so until the first RefreshGrid any layout radio change marks the grid stale and
		/// disables Show Report.
		/// </summary>
		private int mintLastDataBinding = 0;
		/// <summary>
		/// Prefix of all culture keys this form looks up itself, for its controls and for its two
		/// file dialog filters.
		/// </summary>
		private string ClassCode = "232";
        private string strGroupOrSequence = "";
        /// <summary>
        /// Group whose data every fill loads. It starts as the active head's run group and is
        /// replaced when the user picks another item in the group combo, but the new group only
        /// reaches the data when RefreshGrid runs.
        /// </summary>
        private string mstrGroupName = "";
        /// <summary>
        /// Customer name given to both data queries. Load reads it from the database before the
        /// first fill, and btnShowReport_Click compares it with the text box to decide whether the
        /// data must be reloaded first.
        /// </summary>
        private string mstrCustomerName = string.Empty;
        /// <summary>
        /// Data shared by grid and report. The instance created here is only a placeholder, because
        /// Load calls RefreshGrid, which replaces it with the set for the checked layout.
        /// </summary>
        private ReportData mobjReportData = new ReportData();
        /// <summary>
        /// Paths of the logo file and the custom template. Both are read from the global app
        /// settings in Load and written back there by the browse handlers, so a later opening of
        /// the form starts from the last choice.
        /// </summary>
        private string mstrLogoPath = "";
        private string mstrCustomReportPath = "";
        private Infragistics.Win.Misc.UltraButton btnBrowse;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        private System.Windows.Forms.PictureBox picLogo;
        private System.Windows.Forms.Label lblLogo;
        private Infragistics.Win.Misc.UltraButton btnShowReport;
        private Infragistics.Win.Misc.UltraButton btnRefresh;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtReportName;
        private System.Windows.Forms.Label lblReportName;
        private System.Windows.Forms.RadioButton rdoSimpleGroupReport;
        private System.Windows.Forms.CheckBox chkShowLogo;
        private System.Windows.Forms.RadioButton rdoDetailedGroupReport;
        private System.Windows.Forms.GroupBox groupBox3;
        private Infragistics.Win.Misc.UltraButton btnCustomReport;
        private System.Windows.Forms.GroupBox grpAdvanced;
        private System.Windows.Forms.CheckBox chkCustomReport;
        private System.Windows.Forms.RadioButton rdoDetailedCompactGroupReport;
        private Infragistics.Win.UltraWinEditors.UltraComboEditor cmbGroupSelection;
        private System.Windows.Forms.GroupBox groupBox1;

        /// <summary>
        /// Set as a side effect of GetReportPath. When true, the localized template was missing and
        /// the en-EN template was loaded, and only then does btnShowReport_Click replace its texts
        /// with translated ones and realign fields.
        /// </summary>
        private bool mIsChangeToDefaultLanguage;
        private System.Windows.Forms.Label lblGroupSelection;
        /// <summary>
        /// Index of the last group accepted by cmbGroupSelection_SelectionChanged. -1 matches no
        /// combo item, so the first real selection is never skipped by the guard there.
        /// </summary>
        private int mintSelectedGroupIndex = -1;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtReportCustomerName;
        private System.Windows.Forms.Label lblReportCustomerName;

		/// <summary>
		/// Takes culture, database and active head from the global ZEUtility state. The preselected
		/// group name is read from the active head's run, so an active head must exist when the
		/// form is built.
		/// </summary>
		public lorsaTecExportCrystal()
		{
			// InitializeComponent has to run first so the controls exist; the global objects are
			// only stored here and put into the controls in Load.
			InitializeComponent();
            mobjCulture = ZEUtility.GlobalCulture;
            mobjDB = ZEUtility.GlobalDataBase;
            mobjActiveHead = ZEUtility.GlobalHeads.ActiveHead;
            mstrGroupName = mobjActiveHead.Run.Group;
		}
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only the designer container is disposed here; the wait forms and the report viewer
			// created elsewhere are disposed right where they are used.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
        #region CODE WINFORM
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.ValueListItem valueListItem1 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem2 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem3 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(lorsaTecExportCrystal));
            this.lblDescription = new System.Windows.Forms.Label();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.rdoDetailedCompactGroupReport = new System.Windows.Forms.RadioButton();
            this.rdoDetailedGroupReport = new System.Windows.Forms.RadioButton();
            this.rdoSimpleGroupReport = new System.Windows.Forms.RadioButton();
            this.panel1 = new System.Windows.Forms.Panel();
            this.grpAdvanced = new System.Windows.Forms.GroupBox();
            this.chkCustomReport = new System.Windows.Forms.CheckBox();
            this.btnCustomReport = new Infragistics.Win.Misc.UltraButton();
            this.btnShowReport = new Infragistics.Win.Misc.UltraButton();
            this.btnClose = new Infragistics.Win.Misc.UltraButton();
            this.panel3 = new System.Windows.Forms.Panel();
            this.panel4 = new System.Windows.Forms.Panel();
            this.lblReportCustomerName = new System.Windows.Forms.Label();
            this.txtReportCustomerName = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.lblGroupSelection = new System.Windows.Forms.Label();
            this.cmbGroupSelection = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
            this.btnRefresh = new Infragistics.Win.Misc.UltraButton();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.picLogo = new System.Windows.Forms.PictureBox();
            this.lblLogo = new System.Windows.Forms.Label();
            this.chkShowLogo = new System.Windows.Forms.CheckBox();
            this.btnBrowse = new Infragistics.Win.Misc.UltraButton();
            this.lblReportName = new System.Windows.Forms.Label();
            this.txtReportName = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.ultraGrid1 = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.groupBox2.SuspendLayout();
            this.panel1.SuspendLayout();
            this.grpAdvanced.SuspendLayout();
            this.panel3.SuspendLayout();
            this.panel4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtReportCustomerName)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbGroupSelection)).BeginInit();
            this.groupBox3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picLogo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtReportName)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGrid1)).BeginInit();
            this.SuspendLayout();
            // 
            // lblDescription
            // 
            this.lblDescription.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblDescription.BackColor = System.Drawing.Color.White;
            this.lblDescription.Location = new System.Drawing.Point(16, 8);
            this.lblDescription.Name = "lblDescription";
            this.lblDescription.Size = new System.Drawing.Size(926, 32);
            this.lblDescription.TabIndex = 1;
            this.lblDescription.Text = "To export the data to Excel, set the details and set a file. then click export";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.rdoDetailedCompactGroupReport);
            this.groupBox2.Controls.Add(this.rdoDetailedGroupReport);
            this.groupBox2.Controls.Add(this.rdoSimpleGroupReport);
            this.groupBox2.Location = new System.Drawing.Point(16, 8);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(200, 120);
            this.groupBox2.TabIndex = 26;
            this.groupBox2.TabStop = false;
            // 
            // rdoDetailedCompactGroupReport
            // 
            this.rdoDetailedCompactGroupReport.Location = new System.Drawing.Point(16, 80);
            this.rdoDetailedCompactGroupReport.Name = "rdoDetailedCompactGroupReport";
            this.rdoDetailedCompactGroupReport.Size = new System.Drawing.Size(160, 32);
            this.rdoDetailedCompactGroupReport.TabIndex = 4;
            this.rdoDetailedCompactGroupReport.Text = "Detailed Group Report";
            this.rdoDetailedCompactGroupReport.CheckedChanged += new System.EventHandler(this.rdoDetailedCompactGroupReport_CheckedChanged);
            // 
            // rdoDetailedGroupReport
            // 
            this.rdoDetailedGroupReport.Location = new System.Drawing.Point(16, 48);
            this.rdoDetailedGroupReport.Name = "rdoDetailedGroupReport";
            this.rdoDetailedGroupReport.Size = new System.Drawing.Size(160, 32);
            this.rdoDetailedGroupReport.TabIndex = 3;
            this.rdoDetailedGroupReport.Text = "Detailed Group Report";
            this.rdoDetailedGroupReport.CheckedChanged += new System.EventHandler(this.rdoDetailedGroupReport_CheckedChanged);
            // 
            // rdoSimpleGroupReport
            // 
            this.rdoSimpleGroupReport.Location = new System.Drawing.Point(16, 16);
            this.rdoSimpleGroupReport.Name = "rdoSimpleGroupReport";
            this.rdoSimpleGroupReport.Size = new System.Drawing.Size(160, 32);
            this.rdoSimpleGroupReport.TabIndex = 2;
            this.rdoSimpleGroupReport.Text = "Simple Group Report";
            this.rdoSimpleGroupReport.CheckedChanged += new System.EventHandler(this.rdoSimpleGroupReport_CheckedChanged);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.grpAdvanced);
            this.panel1.Controls.Add(this.btnShowReport);
            this.panel1.Controls.Add(this.btnClose);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 605);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(950, 56);
            this.panel1.TabIndex = 27;
            // 
            // grpAdvanced
            // 
            this.grpAdvanced.Controls.Add(this.chkCustomReport);
            this.grpAdvanced.Controls.Add(this.btnCustomReport);
            this.grpAdvanced.Location = new System.Drawing.Point(10, 5);
            this.grpAdvanced.Name = "grpAdvanced";
            this.grpAdvanced.Size = new System.Drawing.Size(336, 48);
            this.grpAdvanced.TabIndex = 26;
            this.grpAdvanced.TabStop = false;
            // 
            // chkCustomReport
            // 
            this.chkCustomReport.Location = new System.Drawing.Point(5, 20);
            this.chkCustomReport.Name = "chkCustomReport";
            this.chkCustomReport.Size = new System.Drawing.Size(210, 25);
            this.chkCustomReport.TabIndex = 26;
            this.chkCustomReport.Text = "checkBox1";
            this.chkCustomReport.CheckedChanged += new System.EventHandler(this.chkCustomReport_CheckedChanged);
            // 
            // btnCustomReport
            // 
            this.btnCustomReport.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCustomReport.ButtonStyle = Infragistics.Win.UIElementButtonStyle.WindowsXPCommandButton;
            this.btnCustomReport.Enabled = false;
            this.btnCustomReport.Location = new System.Drawing.Point(240, 16);
            this.btnCustomReport.Name = "btnCustomReport";
            this.btnCustomReport.Size = new System.Drawing.Size(88, 25);
            this.btnCustomReport.TabIndex = 25;
            this.btnCustomReport.Text = "Browse";
            this.btnCustomReport.Click += new System.EventHandler(this.btnCustomReport_Click);
            // 
            // btnShowReport
            // 
            this.btnShowReport.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnShowReport.ButtonStyle = Infragistics.Win.UIElementButtonStyle.WindowsXPCommandButton;
            this.btnShowReport.Enabled = false;
            this.btnShowReport.Location = new System.Drawing.Point(726, 20);
            this.btnShowReport.Name = "btnShowReport";
            this.btnShowReport.Size = new System.Drawing.Size(120, 25);
            this.btnShowReport.TabIndex = 23;
            this.btnShowReport.Text = "Export ...";
            this.btnShowReport.Click += new System.EventHandler(this.btnShowReport_Click);
            // 
            // btnClose
            // 
            this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnClose.ButtonStyle = Infragistics.Win.UIElementButtonStyle.WindowsXPCommandButton;
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.Location = new System.Drawing.Point(862, 20);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 25);
            this.btnClose.TabIndex = 24;
            this.btnClose.Text = "Close";
            // 
            // panel3
            // 
            this.panel3.BackColor = System.Drawing.Color.White;
            this.panel3.Controls.Add(this.lblDescription);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel3.Location = new System.Drawing.Point(0, 0);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(950, 48);
            this.panel3.TabIndex = 29;
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.lblReportCustomerName);
            this.panel4.Controls.Add(this.txtReportCustomerName);
            this.panel4.Controls.Add(this.lblGroupSelection);
            this.panel4.Controls.Add(this.cmbGroupSelection);
            this.panel4.Controls.Add(this.btnRefresh);
            this.panel4.Controls.Add(this.groupBox3);
            this.panel4.Controls.Add(this.lblReportName);
            this.panel4.Controls.Add(this.txtReportName);
            this.panel4.Controls.Add(this.groupBox2);
            this.panel4.Controls.Add(this.groupBox1);
            this.panel4.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel4.Location = new System.Drawing.Point(0, 48);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(950, 215);
            this.panel4.TabIndex = 30;
            // 
            // lblReportCustomerName
            // 
            this.lblReportCustomerName.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblReportCustomerName.Location = new System.Drawing.Point(531, 173);
            this.lblReportCustomerName.Name = "lblReportCustomerName";
            this.lblReportCustomerName.Size = new System.Drawing.Size(104, 20);
            this.lblReportCustomerName.TabIndex = 83;
            this.lblReportCustomerName.Text = "Report Customer";
            this.lblReportCustomerName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txtReportCustomerName
            // 
            this.txtReportCustomerName.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            appearance1.FontData.BoldAsString = "False";
            appearance1.FontData.ItalicAsString = "False";
            appearance1.FontData.Name = "Microsoft Sans Serif";
            appearance1.FontData.SizeInPoints = 8.25F;
            appearance1.FontData.StrikeoutAsString = "False";
            appearance1.FontData.UnderlineAsString = "False";
            appearance1.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            this.txtReportCustomerName.Appearance = appearance1;
            this.txtReportCustomerName.AutoSize = true;
            this.txtReportCustomerName.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.StandardAlternate;
            this.txtReportCustomerName.Location = new System.Drawing.Point(638, 173);
            this.txtReportCustomerName.MaxLength = 100;
            this.txtReportCustomerName.Name = "txtReportCustomerName";
            this.txtReportCustomerName.Size = new System.Drawing.Size(304, 21);
            this.txtReportCustomerName.TabIndex = 82;
            // 
            // lblGroupSelection
            // 
            this.lblGroupSelection.Location = new System.Drawing.Point(250, 31);
            this.lblGroupSelection.Name = "lblGroupSelection";
            this.lblGroupSelection.Size = new System.Drawing.Size(192, 18);
            this.lblGroupSelection.TabIndex = 80;
            this.lblGroupSelection.Text = "Select group:";
            // 
            // cmbGroupSelection
            // 
            this.cmbGroupSelection.AutoComplete = true;
            this.cmbGroupSelection.AutoSize = true;
            this.cmbGroupSelection.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.StandardAlternate;
            this.cmbGroupSelection.DropDownStyle = Infragistics.Win.DropDownStyle.DropDown;
            valueListItem1.DataValue = "ValueListItem0";
            valueListItem1.DisplayText = "Single Value";
            valueListItem2.DataValue = "ValueListItem1";
            valueListItem2.DisplayText = "Average";
            valueListItem3.DataValue = "ValueListItem2";
            valueListItem3.DisplayText = "Difference";
            this.cmbGroupSelection.Items.Add(valueListItem1);
            this.cmbGroupSelection.Items.Add(valueListItem2);
            this.cmbGroupSelection.Items.Add(valueListItem3);
            this.cmbGroupSelection.Location = new System.Drawing.Point(250, 54);
            this.cmbGroupSelection.Name = "cmbGroupSelection";
            this.cmbGroupSelection.Size = new System.Drawing.Size(195, 21);
            this.cmbGroupSelection.SupportThemes = false;
            this.cmbGroupSelection.TabIndex = 79;
            this.cmbGroupSelection.Text = null;
            this.cmbGroupSelection.SelectionChanged += new System.EventHandler(this.cmbGroupSelection_SelectionChanged);
            // 
            // btnRefresh
            // 
            this.btnRefresh.BackColor = System.Drawing.SystemColors.Control;
            this.btnRefresh.ButtonStyle = Infragistics.Win.UIElementButtonStyle.WindowsXPCommandButton;
            this.btnRefresh.Location = new System.Drawing.Point(16, 159);
            this.btnRefresh.Name = "btnRefresh";
            this.btnRefresh.Size = new System.Drawing.Size(96, 26);
            this.btnRefresh.TabIndex = 55;
            this.btnRefresh.Text = "Refresh grid";
            this.btnRefresh.Click += new System.EventHandler(this.btnRefresh_Click);
            // 
            // groupBox3
            // 
            this.groupBox3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox3.Controls.Add(this.picLogo);
            this.groupBox3.Controls.Add(this.lblLogo);
            this.groupBox3.Controls.Add(this.chkShowLogo);
            this.groupBox3.Controls.Add(this.btnBrowse);
            this.groupBox3.Location = new System.Drawing.Point(638, 8);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(304, 120);
            this.groupBox3.TabIndex = 59;
            this.groupBox3.TabStop = false;
            // 
            // picLogo
            // 
            this.picLogo.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.picLogo.Location = new System.Drawing.Point(200, 16);
            this.picLogo.Name = "picLogo";
            this.picLogo.Size = new System.Drawing.Size(90, 60);
            this.picLogo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.picLogo.TabIndex = 27;
            this.picLogo.TabStop = false;
            // 
            // lblLogo
            // 
            this.lblLogo.Location = new System.Drawing.Point(8, 88);
            this.lblLogo.Name = "lblLogo";
            this.lblLogo.Size = new System.Drawing.Size(184, 24);
            this.lblLogo.TabIndex = 53;
            this.lblLogo.Text = "lblLogo";
            this.lblLogo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // chkShowLogo
            // 
            this.chkShowLogo.Location = new System.Drawing.Point(8, 16);
            this.chkShowLogo.Name = "chkShowLogo";
            this.chkShowLogo.Size = new System.Drawing.Size(184, 32);
            this.chkShowLogo.TabIndex = 58;
            this.chkShowLogo.Text = "checkBox1";
            this.chkShowLogo.CheckedChanged += new System.EventHandler(this.chkShowLogo_CheckedChanged);
            // 
            // btnBrowse
            // 
            this.btnBrowse.ButtonStyle = Infragistics.Win.UIElementButtonStyle.WindowsXPCommandButton;
            this.btnBrowse.Enabled = false;
            this.btnBrowse.Location = new System.Drawing.Point(200, 88);
            this.btnBrowse.Name = "btnBrowse";
            this.btnBrowse.Size = new System.Drawing.Size(88, 25);
            this.btnBrowse.TabIndex = 52;
            this.btnBrowse.Text = "Browse ...";
            this.btnBrowse.Click += new System.EventHandler(this.btnBrowse_Click);
            // 
            // lblReportName
            // 
            this.lblReportName.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblReportName.Location = new System.Drawing.Point(531, 144);
            this.lblReportName.Name = "lblReportName";
            this.lblReportName.Size = new System.Drawing.Size(104, 20);
            this.lblReportName.TabIndex = 57;
            this.lblReportName.Text = "Report Name";
            this.lblReportName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txtReportName
            // 
            this.txtReportName.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            appearance2.FontData.BoldAsString = "False";
            appearance2.FontData.ItalicAsString = "False";
            appearance2.FontData.Name = "Microsoft Sans Serif";
            appearance2.FontData.SizeInPoints = 8.25F;
            appearance2.FontData.StrikeoutAsString = "False";
            appearance2.FontData.UnderlineAsString = "False";
            appearance2.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            this.txtReportName.Appearance = appearance2;
            this.txtReportName.AutoSize = true;
            this.txtReportName.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.StandardAlternate;
            this.txtReportName.Location = new System.Drawing.Point(638, 144);
            this.txtReportName.MaxLength = 100;
            this.txtReportName.Name = "txtReportName";
            this.txtReportName.Size = new System.Drawing.Size(304, 21);
            this.txtReportName.TabIndex = 56;
            // 
            // groupBox1
            // 
            this.groupBox1.Location = new System.Drawing.Point(232, 8);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(232, 120);
            this.groupBox1.TabIndex = 81;
            this.groupBox1.TabStop = false;
            // 
            // ultraGrid1
            // 
            appearance3.BackColor2 = System.Drawing.Color.LightSkyBlue;
            this.ultraGrid1.DisplayLayout.Appearance = appearance3;
            this.ultraGrid1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ultraGrid1.Location = new System.Drawing.Point(0, 263);
            this.ultraGrid1.Name = "ultraGrid1";
            this.ultraGrid1.Size = new System.Drawing.Size(950, 342);
            this.ultraGrid1.TabIndex = 31;
            this.ultraGrid1.Text = "ultraGrid1";
            this.ultraGrid1.InitializeLayout += new Infragistics.Win.UltraWinGrid.InitializeLayoutEventHandler(this.ultraGrid1_InitializeLayout);
            this.ultraGrid1.InitializeRow += new Infragistics.Win.UltraWinGrid.InitializeRowEventHandler(this.ultraGrid1_InitializeRow);
            // 
            // lorsaTecExportCrystal
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(950, 661);
            this.Controls.Add(this.ultraGrid1);
            this.Controls.Add(this.panel4);
            this.Controls.Add(this.panel3);
            this.Controls.Add(this.panel1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MinimumSize = new System.Drawing.Size(417, 347);
            this.Name = "lorsaTecExportCrystal";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "lorsaTecExportCrystal";
            this.Load += new System.EventHandler(this.lorsaTecExportCrystal_Load);
            this.groupBox2.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.grpAdvanced.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.panel4.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.txtReportCustomerName)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbGroupSelection)).EndInit();
            this.groupBox3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.picLogo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtReportName)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGrid1)).EndInit();
            this.ResumeLayout(false);

        }
        /// <summary>
        /// Like the other selection handlers, this only turns the Refresh caption red as a sign
        /// that the grid no longer matches the settings.
        /// </summary>
        private void rdoGroupsCurrent_CheckedChanged(object sender, System.EventArgs e)
        {
            btnRefresh.Appearance.ForeColor = Color.Red;
        }
        private void rdoGroupsAll_CheckedChanged(object sender, System.EventArgs e)
        {
            btnRefresh.Appearance.ForeColor = Color.Red;
        }

#endregion


        /// <summary>
        /// Order matters: the language is set first so labels are translated, and the customer name
        /// is read before the grid fill, since RefreshGrid passes mstrCustomerName to the data
        /// query. Checking the simple layout sets which data set RefreshGrid loads.
        /// </summary>
        private void lorsaTecExportCrystal_Load(object sender, System.EventArgs e)
        {
            SetLanguage();
            // The report title box starts with the project name; btnShowReport_Click later uses
            // the text as typed for the report title.
            txtReportName.Text = ZEUtility.GlobalProject.General.Name;
            // The customer name comes from the database, and the text box gets a copy that the
            // user may change before showing the report.
            mstrCustomerName = mobjDB.GetCustomerName();
            txtReportCustomerName.Text = mstrCustomerName;
            // Paths are copied into fields here; the browse handlers later change both the fields
            // and the global settings together.
            mstrLogoPath = ZEUtility.GlobalAppSettings.Path.ReportLogoPath;
            mstrCustomReportPath = ZEUtility.GlobalAppSettings.Path.ReportCustomPath;
            // Setting Checked fires rdoSimpleGroupReport_CheckedChanged. mintLastDataBinding is
            // still 0 here, so Show Report stays disabled until the RefreshGrid call below runs.
            rdoSimpleGroupReport.Checked = true;

            // Filling the combo selects the item equal to mstrGroupName, which may raise
            // cmbGroupSelection_SelectionChanged and colour the Refresh caption red. RefreshGrid
            // right after resets that colour and loads the group taken from the constructor.
            FillGroupSelectionCombo();
            RefreshGrid();
        }

		/// <summary>
		/// Every text is looked up as "lbl_" + ClassCode + a three-digit suffix, for example
		/// "lbl_232007" for the report name label. Keys 011 and 012 are used for the file dialog
		/// filters further down.
		/// </summary>
		private void SetLanguage()
		{
            // Each control text comes from the culture with an empty default, except the group
            // selection label, which falls back to "Select a group:".
            this.Text = mobjCulture.GetText("lbl_" + ClassCode + "000", "");

            lblDescription.Text = mobjCulture.GetText("lbl_" + ClassCode + "001", "");
            btnShowReport.Text = mobjCulture.GetText("lbl_" + ClassCode + "002", "");
            btnBrowse.Text = mobjCulture.GetText("lbl_" + ClassCode + "003", "");
            btnClose.Text = mobjCulture.GetText("lbl_" + ClassCode + "004", "");
            btnRefresh.Text = mobjCulture.GetText("lbl_" + ClassCode + "005", "");
            lblLogo.Text = mobjCulture.GetText("lbl_" + ClassCode + "006", "");
            lblReportName.Text = mobjCulture.GetText("lbl_" + ClassCode + "007", "");
            rdoSimpleGroupReport.Text = mobjCulture.GetText("lbl_" + ClassCode + "008", "");
            rdoDetailedGroupReport.Text = mobjCulture.GetText("lbl_" + ClassCode + "009", "");
            chkShowLogo.Text = mobjCulture.GetText("lbl_" + ClassCode + "010", "");
            grpAdvanced.Text = mobjCulture.GetText("lbl_" + ClassCode + "013", "");
            chkCustomReport.Text = mobjCulture.GetText("lbl_" + ClassCode + "014", "");
            rdoDetailedCompactGroupReport.Text = mobjCulture.GetText("lbl_" + ClassCode + "015", "");
            lblGroupSelection.Text = mobjCulture.GetText("lbl_" + ClassCode + "016", "Select a group:");
            lblReportCustomerName.Text = mobjCulture.GetText("lbl_" + ClassCode + "017", "");
        }

        /// <summary>
        /// Fills the single row of the Images table that the report reads its logo from. Without a
        /// usable logo file, empty.jpg from the database folder is loaded instead, so the table
        /// always holds one image whenever a file can be read. Any exception is swallowed, and the
        /// table may then keep its previous contents.
        /// </summary>
        private void SetReportImage(bool ShowImageInReport)
        {
            // Cleared only after the logo row has been added, so the fallback image is loaded when
            // the logo is off or its file does not exist. If reading the logo throws, control
            // jumps straight to the catch and the fallback branch does not run either.
            bool useEmptyImage = true;

            try
            {
                // Both branches clear the table before adding, so the table never holds more than
                // one image.
                if (ShowImageInReport && File.Exists(mstrLogoPath))
                {
                    FileStream fs = new FileStream(mstrLogoPath, FileMode.Open, FileAccess.Read);

                    BinaryReader br = new BinaryReader(fs);
                    mobjReportData.Images.Clear();
                    mobjReportData.Images.Rows.Clear();

                    ReportData.ImagesRow rowImage;
                    rowImage = mobjReportData.Images.NewImagesRow();
                    // Reads the whole file in one call. The length is converted to int, so a file
                    // over int.MaxValue bytes would throw and fall into the empty catch.
                    rowImage[0] = br.ReadBytes(Convert.ToInt32(br.BaseStream.Length));
                    mobjReportData.Images.AddImagesRow(rowImage);

                    useEmptyImage = false;
                }

                if (useEmptyImage)
                {
                    // The path is AppPath, DBPth and empty.jpg joined by plain concatenation, the
                    // same way GetReportPath builds template paths.
                    FileStream fs = new FileStream(ZEUtility.GlobalAppSettings.Path.AppPath +
                                                   ZEUtility.GlobalAppSettings.Path.DBPth +
                                                   @"empty.jpg", FileMode.Open, FileAccess.Read);
                    BinaryReader br = new BinaryReader(fs);

                    mobjReportData.Images.Clear();
                    mobjReportData.Images.Rows.Clear();

                    ReportData.ImagesRow rowImage;
                    rowImage = mobjReportData.Images.NewImagesRow();
                    rowImage[0] = br.ReadBytes(Convert.ToInt32(br.BaseStream.Length));
                    mobjReportData.Images.AddImagesRow(rowImage);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Only updates the on-screen preview. The image that goes into the report is set
        /// separately in SetReportImage when the report is shown.
        /// </summary>
        private void SetPreviewImage(bool ShowImage)
        {
            // Turning the logo off clears the preview at once without touching the chosen path, so
            // turning it back on shows the same logo again.
            if (!ShowImage)
            {
                picLogo.Image = null;
                return;
            }

            // A path that no longer exists clears the preview rather than keeping an older image.
            if (File.Exists(mstrLogoPath))
            {
                // Image.FromFile keeps the file open while the image is alive.
                picLogo.Image = Image.FromFile(mstrLogoPath);
            }
            else
            {
                picLogo.Image = null;
            }

        }
        /// <summary>
        /// The chosen path only replaces the current logo when the dialog returned an existing
        /// file. Cancel leaves path empty and File.Exists("") is false. The new path is also
        /// written back to the global app settings.
        /// </summary>
        private void btnBrowse_Click(object sender, System.EventArgs e)
        {
            string path = "";

            // The filter label comes from key 011 with "jpg Files" as fallback; the part after the
            // bar limits the dialog to .jpg files.
            string fileType = mobjCulture.GetText("lbl_" + ClassCode + "011", "jpg Files");
            openFileDialog1.Filter = fileType + " (*.jpg)|*.jpg";
            openFileDialog1.InitialDirectory = mstrLogoPath;

            if (openFileDialog1.ShowDialog() == DialogResult.OK)
            {
                path = openFileDialog1.FileName;
            }

            if (File.Exists(path))
            {
                mstrLogoPath = path;
                // Writing to the global settings makes Load of a later instance of this form pick
                // up the same logo.
                ZEUtility.GlobalAppSettings.Path.ReportLogoPath = path;
                // Refreshes only the preview; the report image is read from mstrLogoPath again
                // when the report is shown.
                SetPreviewImage(true);
            }
        }
        /// <summary>
        /// Reloads mobjReportData for the checked layout and binds the grid to it. The same object
        /// is later handed to the report, so a refresh is what the report prints.
        /// </summary>
        private void RefreshGrid()
        {
            // The three branches are separate tests, but the layout radios share one group box, so
            // at most one is checked and one fill runs per call. With none checked nothing is
            // reloaded and the previous data stays bound.
            if (this.rdoSimpleGroupReport.Checked)
            {
                this.Cursor = Cursors.WaitCursor;
                // The wait form is shown and DoEvents lets it paint before the database fill,
                // which runs on the UI thread and blocks the form until it returns.
                lorsaTecWait lorsaTecWaitform = new lorsaTecWait();
                lorsaTecWaitform.Show(); Application.DoEvents();

                // The new data set replaces the reference that the report will later receive, so
                // grid and report work on the latest fill.
                mobjReportData = mobjDB.FillSimpleReportData(mstrGroupName, mstrCustomerName);
                // The simple layout binds to the MeasurementInfo table, the detailed layouts to
                // the Group table with its child bands. ultraGrid1_InitializeLayout picks column
                // setup by the root band key.
                ultraGrid1.SetDataBinding(mobjReportData, MEASUREMENT);
                // 10 marks the simple data set and 20 the detailed one. The radio handlers compare
                // against these values to decide whether the bound data still fits the chosen
                // layout.
                this.mintLastDataBinding = 10;
                // The grid caption shows the group the loaded data belongs to, which can differ
                // from the combo choice until the next refresh.
                ultraGrid1.Text = mstrGroupName;
                lorsaTecWaitform.Close();
                lorsaTecWaitform.Dispose();
                this.Cursor = Cursors.Default;
            }

            if (rdoDetailedGroupReport.Checked)
            {
                this.Cursor = Cursors.WaitCursor;
                lorsaTecWait lorsaTecWaitform = new lorsaTecWait();
                lorsaTecWaitform.Show();
                Application.DoEvents();

                // Root table Group with child bands, which ultraGrid1_InitializeLayout sets up
                // through the Group, GroupSequence and SeqMeasRelationSeqID band keys.
                mobjReportData = mobjDB.FillDetailedReportData(mstrGroupName, mstrCustomerName);
                ultraGrid1.SetDataBinding(mobjReportData, GROUP);
                this.mintLastDataBinding = 20;
                ultraGrid1.Text = mstrGroupName;
                lorsaTecWaitform.Close();
                lorsaTecWaitform.Dispose();
                this.Cursor = Cursors.Default;
            }
            if (rdoDetailedCompactGroupReport.Checked)
            {
                this.Cursor = Cursors.WaitCursor;
                lorsaTecWait lorsaTecWaitform = new lorsaTecWait();
                lorsaTecWaitform.Show();
                Application.DoEvents();

                // Both detailed layouts use the same data set and both store 20, so switching
                // between them does not ask for a refresh.
                mobjReportData = mobjDB.FillDetailedReportData(mstrGroupName, mstrCustomerName);
                ultraGrid1.SetDataBinding(mobjReportData, GROUP);
                this.mintLastDataBinding = 20;
                ultraGrid1.Text = mstrGroupName;
                lorsaTecWaitform.Close();
                lorsaTecWaitform.Dispose();
                this.Cursor = Cursors.Default;
            }

            // Clears the red "refresh needed" marker that the selection handlers set.
            btnRefresh.Appearance.ForeColor = Control.DefaultForeColor;
            // Only a fill re-enables Show Report after a layout radio handler has disabled it.
            btnShowReport.Enabled = true;
        }


        /// <summary>
        /// Shows the chosen report. When no report exists in the current language, the culture is
        /// switched to the default for loading and text lookup, then restored before the viewer
        /// opens.
        /// </summary>
        private void btnShowReport_Click(object sender, System.EventArgs e)
        {
            // The culture in use is saved before any switch and restored right before the viewer
            // opens, whichever template branch runs.
            string oldCulture = mobjCulture.Culture;

            if (!mobjCulture.ReportLanguageExists())
            {
                // With an empty culture GetReportPath maps the name to en-EN, so the en-EN
                // template is loaded directly.
                mobjCulture.SetCulture("");
            }

            ReportDocument reportDocument = new ReportDocument();
            lorsaTecCrystalReportViewer reportView = new lorsaTecCrystalReportViewer();
            string reportNamePrefix = null;

            // The wait cursor stays on through the modal viewer and is only reset after it closes.
            this.Cursor = Cursors.WaitCursor;

            //Set Customer Name;
            string cstmrName = txtReportCustomerName.Text;
            // A changed customer name triggers a new fill, because the name is a parameter of the
            // data query and not only a display value.
            if (cstmrName != mstrCustomerName)
            {
                mstrCustomerName = cstmrName;
                // RefreshGrid reloads for the checked layout and the current group with the new
                // name and resets the refresh marker, so the report gets matching data.
                RefreshGrid();
            }

            // Select Report
            if (rdoSimpleGroupReport.Checked && !chkCustomReport.Checked)
            {
                // The prefix starts the culture keys for this template's text objects; an object
                // named Text4 is looked up as ZEGroupReportSimple_Text4.
                reportNamePrefix = "ZEGroupReportSimple_";
                // GetReportPath also sets mIsChangeToDefaultLanguage, which decides below whether
                // texts are replaced.
                reportDocument.Load(GetReportPath("ZEGroupReportSimple"));
            }
            // If the custom report box is checked, none of the built-in layouts load. The custom
            // template then overrides them and reportNamePrefix stays null, so no text is
            // replaced.
            if (rdoDetailedGroupReport.Checked && !chkCustomReport.Checked)
            {
                reportNamePrefix = "ZEGroupReportDetailed_";
                reportDocument.Load(GetReportPath("ZEGroupReportDetailed"));
            }
            if (rdoDetailedCompactGroupReport.Checked && !chkCustomReport.Checked)
            {
                reportNamePrefix = "ZEGroupReportDetailedCompact_";
                reportDocument.Load(GetReportPath("ZEGroupReportDetailedCompact"));
            }
            if (chkCustomReport.Checked)
            {
                // The custom path is loaded as stored, with no culture suffix and no en-EN
                // fallback.
                reportDocument.Load(mstrCustomReportPath);
            }
            // Set Report Object Text
            if (reportNamePrefix != null && this.mIsChangeToDefaultLanguage)
            {
                // Each text object goes through SetReportTextObject, which builds its key from the
                // prefix and the object name.
                foreach (ReportObject item in reportDocument.ReportDefinition.ReportObjects)
                {
                    this.SetReportTextObject(reportDocument, item, reportNamePrefix);
                }
                if (reportNamePrefix == "ZEGroupReportDetailed_" || reportNamePrefix == "ZEGroupReportDetailedCompact_")
                {
                    // Detail subreport texts use their own key prefix, so the same object name in
                    // main report and subreport can carry different texts.
                    reportNamePrefix = (reportNamePrefix == "ZEGroupReportDetailedCompact_") ? "ZEGroupReportDetailedCompactDetail_" : "ZEGroupReportDetailedDetail_";
                    // Texts and alignment of the detail subreport are only set when OpenSubreport
                    // returns an object for the name MeasurementDetail.
                    ReportDocument subReportDocument = reportDocument.OpenSubreport("MeasurementDetail");
                    if (subReportDocument != null)
                    {
                        foreach (ReportObject item in subReportDocument.ReportDefinition.ReportObjects)
                        {
                            // The main document is passed here, not the subreport, because
                            // SetReportTextObject looks up Field39 in the document it is given.
                            this.SetReportTextObject(reportDocument, item, reportNamePrefix);
                        }
                        // true selects the subreport's object names for sample name, date, remark
                        // and divider.
                        this.SetDistanceSampleNameAndAlignement(subReportDocument, true);
                    }
                }
                else
                {
                    // The simple layout has no subreport step, so the main document is aligned
                    // with its own object names.
                    this.SetDistanceSampleNameAndAlignement(reportDocument, false);
                }
            }
            // Set Image
            SetReportImage(chkShowLogo.Checked);

            // Set Data
            reportDocument.SetDataSource(mobjReportData);
            // The report title comes from the text box as typed, without translation.
            reportDocument.SummaryInfo.ReportTitle = txtReportName.Text;

            // Show Report
            reportView.crystalReportViewer1.ReportSource = reportDocument;
            // The culture is restored before ShowDialog, so the viewer and the rest of the
            // application run in the user's language. The report texts were already set above.
            mobjCulture.SetCulture(oldCulture);
            // Blocks until the user closes the viewer; only then is the cursor reset and the
            // viewer disposed.
            reportView.ShowDialog();

            this.Cursor = Cursors.Default;

            reportView.Dispose();
        }
        /// <summary>
        /// Puts the translated text into one text object and widens the object in proportion to the
        /// text length. A missing or empty translation becomes ":" so the object is never left
        /// blank. The object is never made narrower.
        /// </summary>
        private void SetReportTextObject(ReportDocument objReportDocument, ReportObject item, string reportType)
        {
            // Objects of other kinds, such as field objects, keep their text and size.
            if (item.Kind == CrystalDecisions.Shared.ReportObjectKind.TextObject)
            {
                string objectName = reportType + item.Name;
                string objectText = mobjCulture.GetText(objectName, "");

                objectText = (objectText != null && objectText != "") ? objectText : ":";

                TextObject textObject = item as TextObject;
                // Widths are compared by character count, not by measured text width, so the
                // scaling follows the number of characters.
                int textObjectWidth = textObject.Text.Length;
                int newtextObjectWidth = objectText.Length;

                // Search longer text
                if (textObjectWidth > 0 && textObjectWidth < newtextObjectWidth)
                {
                    // Example: a 4-character text at width 1000 receiving a 10-character text
                    // becomes 1000 * 10 / 4 = 2500. The width divides by the old length, so this
                    // step is only reached when the old text is shorter than the new one.
                    double newWidth = textObject.Width * ((double)newtextObjectWidth / (double)textObjectWidth);
                    // Math.Round rounds halves to the even neighbour, so 2500.5 becomes 2500 and
                    // 2501.5 becomes 2502.
                    int roundNewWidth = Convert.ToInt32(Math.Round(newWidth));

                    // Field39 sits to the right of Text21 and is moved to start where the widened
                    // Text21 ends. For cs-CZ it gets 100 more units, and because roundNewWidth is
                    // reused, Text21 itself also becomes 100 wider.
                    if (textObject.Name == "Text21")
                    {
                        foreach (ReportObject obj in objReportDocument.ReportDefinition.ReportObjects)
                        {
                            if (obj.Name == "Field39")
                            {
                                FieldObject fieldObject = obj as FieldObject;
                                if (mobjCulture.Culture == "cs-CZ")
                                {
                                    roundNewWidth = roundNewWidth + 100;
                                }
                                // Example: Text21 at Left 500 widened to 2500 puts Field39 at
                                // 3000, or at 3100 for cs-CZ.
                                fieldObject.Left = textObject.Left + roundNewWidth;
                                // Only the first object named Field39 is moved.
                                break;
                            }
                        }
                    }
                    textObject.Width = roundNewWidth;
                }

                // Set Text
                textObject.Text = objectText;
            }
        }

        /// <summary>
        /// Right-aligns the sample name, date/time and remark fields to the right edges of the A1,
        /// A2 and A3 value headers. Object names differ between main report and subreport, hence
        /// the isSubDocument switch. Each move only happens when both objects were found.
        /// </summary>
        private void SetDistanceSampleNameAndAlignement(ReportDocument objReportDocument, bool isSubDocument)
        {
            // -1 marks a header that was not found; the >= 0 tests below only move a field whose
            // header edge was found.
            int anglefield1_left = -1;
            int anglefield2_left = -1;
            int anglefield3_left = -1;
            // If a name occurs more than once, the last object with that name is kept.
            FieldObject samplename = null;
            FieldObject measurementdatetime = null;
            FieldObject remark = null;
            int headerObjectleft = -1;
            TextObject dividerSampleName = null;
            FieldObject dividerSampleNameValue = null;

            // Search Position Values
            foreach (ReportObject item in objReportDocument.ReportDefinition.ReportObjects)
            {
                // The right edge is Left + Width. Example: a header at Left 3000 with Width 800
                // gives 3800, and a field of width 1200 is then placed at Left 2600.
                if (item.Name.EndsWith("A1ValueHeader"))
                {
                    anglefield1_left = item.Left + item.Width;
                }
                else if (item.Name.EndsWith("A2ValueHeader"))
                {
                    anglefield2_left = item.Left + item.Width;
                }
                else if (item.Name.EndsWith("A3ValueHeader"))
                {
                    anglefield3_left = item.Left + item.Width;
                }
                else if (item.Name == "Field34")
                {
                    // Field34 and Field41 carry the same names in main report and subreport, so
                    // they are matched before the document-specific names. An object of another
                    // kind gives null through as and counts as not found.
                    dividerSampleNameValue = item as FieldObject;
                }
                else if (item.Name == "Field41")
                {
                    // Only Field41's Left is used; it is the reference point for the divider
                    // placement below.
                    headerObjectleft = item.Left;
                }
                else
                {
                    // Search sub report positions
                    if (isSubDocument)
                    {
                        // Subreport names: Field6 is the sample name, Field11 date and time,
                        // Field16 the remark and Text27 the sample name divider.
                        if (item.Name == "Field6")
                        {
                            samplename = item as FieldObject;
                        }
                        else if (item.Name == "Field11")
                        {
                            measurementdatetime = item as FieldObject;
                        }
                        else if (item.Name == "Field16")
                        {
                            remark = item as FieldObject;
                        }
                        else if (item.Name == "Text27")
                        {
                            dividerSampleName = item as TextObject;
                        }
                    }
                    else
                    {
                        // Search positions
                        if (item.Name == "Field5")
                        {
                            // The main report uses Field5, Field2, Field3 and Text4 for the same
                            // four roles.
                            samplename = item as FieldObject;
                        }
                        else if (item.Name == "Field2")
                        {
                            measurementdatetime = item as FieldObject;
                        }
                        else if (item.Name == "Field3")
                        {
                            remark = item as FieldObject;
                        }
                        else if (item.Name == "Text4")
                        {
                            dividerSampleName = item as TextObject;
                        }

                    }
                }
            }
            // Set Distance
            if (anglefield1_left >= 0 && samplename != null)
            {
                // Only Left changes; each field keeps its width, so its right edge lands on the
                // header's right edge.
                samplename.Left = anglefield1_left - samplename.Width;
            }
            if (anglefield2_left >= 0 && measurementdatetime != null)
            {
                measurementdatetime.Left = anglefield2_left - measurementdatetime.Width;
            }
            if (anglefield3_left >= 0 && remark != null)
            {
                remark.Left = anglefield3_left - remark.Width;
            }
            // SampleName, AlignCenter
            if (headerObjectleft >= 0 && dividerSampleName != null && dividerSampleNameValue != null)
            {

                // Computed from the positions already moved above. Both measurementdatetime and
                // remark are dereferenced here, so this step relies on those fields being present
                // whenever Field41 and both divider objects are present.
                int sampleNameObject_Left = headerObjectleft - measurementdatetime.Left - measurementdatetime.Width;
                int sampleNameObject_Width = remark.Left + remark.Width + sampleNameObject_Left;
                // Example: Field41 at Left 5000 and a date field at Left 3000 with Width 1200 give
                // 800; a remark at Left 6000 with Width 1000 then places both divider objects at
                // 6000 + 1000 + 800 = 7800.
                dividerSampleName.Left = sampleNameObject_Width;
                dividerSampleNameValue.Left = sampleNameObject_Width;
            }

        }


        /// <summary>
        /// Builds "&lt;AppPath&gt;&lt;DBPth&gt;&lt;ReportName&gt;_&lt;culture&gt;.rpt". Example:
        /// ZEGroupReportSimple with de-DE gives ZEGroupReportSimple_de-DE.rpt. An empty culture
        /// maps to en-EN.
        /// </summary>
        private string GetReportPath(string ReportName)
        {
            string culture = mobjCulture.Culture;

            // Only the empty culture is mapped; any other name, such as de-DE, goes into the file
            // name unchanged.
            if (culture == "")
            {
                culture = "en-EN";
            }
            string reportPath = ZEUtility.GlobalAppSettings.Path.AppPath +
                                  ZEUtility.GlobalAppSettings.Path.DBPth + ReportName + "_" + culture + ".rpt";
            // Side effect that btnShowReport_Click relies on: the flag records whether the en-EN
            // fallback was used. It holds the result of the last call only.
            mIsChangeToDefaultLanguage = !File.Exists(reportPath);
            if (this.mIsChangeToDefaultLanguage)
            {
                reportPath = ZEUtility.GlobalAppSettings.Path.AppPath +
                       ZEUtility.GlobalAppSettings.Path.DBPth + ReportName + "_en-EN.rpt";
            }
            return reportPath;
        }

        /// <summary>
        /// Fill group combo
        ///  - called on first load
        /// </summary>
        private void FillGroupSelectionCombo()
        {
            // Without an active head the combo is disabled and keeps its designer items.
            if (mobjActiveHead == null)
            {
                cmbGroupSelection.Enabled = false;
                return;
            }
            else
            {
                cmbGroupSelection.Enabled = true;
            }


            // Clearing removes the designer's placeholder items before the group names go in.
            cmbGroupSelection.Items.Clear();
            // The loop below reads column 0, while the placeholder row is written to the Grp
            // column, so the placeholder only shows when Grp is the first column of the table
            // GetGroups returns.
            DataTable dtbGroups = mobjDB.GetGroups();
            // An empty group table gets one "<default>" row so the combo is never empty. The row
            // is added only to this DataTable instance.
            if (dtbGroups.Rows.Count == 0)
            {
                DataRow dr = dtbGroups.NewRow();
                dr["Grp"] = "<default>";
                dtbGroups.Rows.Add(dr);
            }
            foreach (DataRow drGroups in dtbGroups.Rows)
            {
                // Null group values are skipped. Only the item equal to the current group name is
                // selected, and if several items match, the last one wins.
                if (drGroups[0].GetType() != typeof(DBNull))
                {
                    cmbGroupSelection.Items.Add(drGroups[0].ToString());
                    if (cmbGroupSelection.Items.Count > 0)
                    {
                        // The match is a case-sensitive string comparison with the group taken
                        // from the active head's run.
                        if (drGroups[0].ToString() == mstrGroupName)
                            cmbGroupSelection.SelectedItem = cmbGroupSelection.Items[cmbGroupSelection.Items.Count - 1];
                    }
                }
            }
        }

        /// <summary>
        /// The root band key shows which data set is bound: Group means the detailed data with
        /// GroupSequence and SeqMeasRelationSeqID child bands, MeasurementInfo means the simple
        /// data. The child band names must match the relations in ReportData.
        /// </summary>
        private void ultraGrid1_InitializeLayout(object sender, Infragistics.Win.UltraWinGrid.InitializeLayoutEventArgs e)
        {
            // The layout is reset first so column settings from a previously bound data set do not
            // carry over.
            ultraGrid1.ResetDisplayLayout();
            e.Layout.Appearances.Clear();
            UltraGridOverride uo = e.Layout.Override;

            uo.CellAppearance.TextHAlign = HAlign.Center;	// change the alignment of the Cell appearance for all the bands
            uo.CellPadding = 1;
            uo.ColumnAutoSizeMode = Infragistics.Win.UltraWinGrid.ColumnAutoSizeMode.None;		// set the Column autoselectmode for the color column

            // Band 0 is the data member given to SetDataBinding: MeasurementInfo for the simple
            // fill and Group for both detailed fills.
            if (e.Layout.Bands[0].Key.ToString() == GROUP)
            {
                // Band lookups go by key, so every key used here has to exist in the bound data
                // set.
                GridSetGroupCols(e.Layout.Bands[GROUP].Columns);
                GridSetSequenceCols(e.Layout.Bands["GroupSequence"].Columns);
                GridSetMeasurementCols(e.Layout.Bands["SeqMeasRelationSeqID"].Columns);
            }
            else if (e.Layout.Bands[0].Key.ToString() == SEQUENCE)
            {
                GridSetSequenceCols(e.Layout.Bands[SEQUENCE].Columns);
                GridSetMeasurementCols(e.Layout.Bands["SeqMeasRelationSeqID"].Columns);
            }
            else if (e.Layout.Bands[0].Key.ToString() == MEASUREMENT)
            {
                GridSetMeasurementCols(e.Layout.Bands[MEASUREMENT].Columns);
            }
        }
        /// <summary>
        /// Sets up measurement columns: read-only cells, fixed column order, translated captions,
        /// and per-angle column groups shown only for angles the active head measures.
        /// </summary>
        private void GridSetMeasurementCols(ColumnsCollection cols)
        {
            byte AngleBin = 0;
            string fieldPrefix = "";

            // GrpSeed gets the ascending sort indicator and becomes the first visible column
            // below.
            cols["GrpSeed"].SortIndicator = Infragistics.Win.UltraWinGrid.SortIndicator.Ascending;

            // Headers of all data columns share the steel-blue background.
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

            //Activation properties for the row

            cols["DateStmp"].CellActivation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;
            cols["TimeStmp"].CellActivation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;
            cols["Grp"].CellActivation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;
            cols["SampleName"].CellActivation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;
            cols["Remark"].CellActivation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;
            cols["GrpSeed"].CellActivation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;

            // NoEdit keeps all these cells read-only, so the data set that is later handed to the
            // report cannot be changed through the grid.
            cols["A1Value"].CellActivation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;
            cols["A1UpperRange"].CellActivation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;
            cols["A1MidRange"].CellActivation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;
            cols["A1LowerRange"].CellActivation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;

            cols["A2Value"].CellActivation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;
            cols["A2UpperRange"].CellActivation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;
            cols["A2MidRange"].CellActivation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;
            cols["A2LowerRange"].CellActivation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;

            cols["A3Value"].CellActivation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;
            cols["A3UpperRange"].CellActivation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;
            cols["A3MidRange"].CellActivation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;
            cols["A3LowerRange"].CellActivation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;

            // The standard columns stay hidden; the angle checks below never show them.
            cols["A1Standard"].Hidden = true;
            cols["A2Standard"].Hidden = true;
            cols["A3Standard"].Hidden = true;

            // Key columns are hidden in every case.
            cols["ID"].Hidden = true;
            cols["SequenceID"].Hidden = true;

            // Set GridHeader Positions
            int pos = 0;
            // Positions are assigned in sequence from 0, so the order of these lines is the column
            // order in the grid.
            cols["GrpSeed"].Header.VisiblePosition = pos++;
            cols["DateStmp"].Header.VisiblePosition = pos++;
            cols["TimeStmp"].Header.VisiblePosition = pos++;

            cols["A1Value"].Header.VisiblePosition = pos++;
            cols["A2Value"].Header.VisiblePosition = pos++;
            cols["A3Value"].Header.VisiblePosition = pos++;

            cols["Grp"].Header.VisiblePosition = pos++;

            cols["A1UpperRange"].Header.VisiblePosition = pos++;
            cols["A1MidRange"].Header.VisiblePosition = pos++;
            cols["A1LowerRange"].Header.VisiblePosition = pos++;

            cols["A2UpperRange"].Header.VisiblePosition = pos++;
            cols["A2MidRange"].Header.VisiblePosition = pos++;
            cols["A2LowerRange"].Header.VisiblePosition = pos++;

            cols["A3UpperRange"].Header.VisiblePosition = pos++;
            cols["A3MidRange"].Header.VisiblePosition = pos++;
            cols["A3LowerRange"].Header.VisiblePosition = pos++;

            cols["SampleName"].Header.VisiblePosition = pos++;
            cols["Remark"].Header.VisiblePosition = pos++;

            // Set Captions
            cols["DateStmp"].Header.Caption = mobjCulture.GetText("DateStmp", "Date of Measurement");
            cols["TimeStmp"].Header.Caption = mobjCulture.GetText("TimeStmp", "Time of Measurement");
            // GROUP doubles as the English fallback caption of the group column.
            cols["Grp"].Header.Caption = mobjCulture.GetText("Grp", GROUP);
            cols["SampleName"].Header.Caption = mobjCulture.GetText("SampleName", "Name of Sample");
            cols["Remark"].Header.Caption = mobjCulture.GetText("Remark", "Remarks");
            cols["GrpSeed"].Header.Caption = mobjCulture.GetText("GrpSeed", "No");

            if (mobjActiveHead != null)
            {
                AngleBin = mobjActiveHead.AnglesBin;
            }

            // AnglesBin is a bit set: bit 1 means angle 1, bit 2 angle 2, bit 4 angle 3. Example:
            // 5 shows A1 and A3 and hides A2. With no active head it stays 0 and all angle columns
            // are hidden.
            if ((AngleBin & 1) == 1)
            {// grid 'A1Value','A2Value','A3Value'
                cols["A1Value"].Hidden = false;
                cols["A1UpperRange"].Hidden = false;
                cols["A1MidRange"].Hidden = false;
                cols["A1LowerRange"].Hidden = false;

                // The head's angle name prefixes each caption; an angle named X with the fallback
                // text gives "X Angle 1 Measurement".
                fieldPrefix = mobjActiveHead.A1.AngleName + " ";
                cols["A1Value"].Header.Caption = fieldPrefix + mobjCulture.GetText("A1Value", "Angle 1 Measurement");
                cols["A1UpperRange"].Header.Caption = fieldPrefix + mobjCulture.GetText("A1UpperRange", "Upper Limit");
                cols["A1MidRange"].Header.Caption = fieldPrefix + mobjCulture.GetText("A3RefValue", "Referece Value");
                cols["A1LowerRange"].Header.Caption = fieldPrefix + mobjCulture.GetText("A1LowerRange", "Lower Limit");
            }
            else
            {
                cols["A1Value"].Hidden = true;
                cols["A1UpperRange"].Hidden = true;
                cols["A1MidRange"].Hidden = true;
                cols["A1LowerRange"].Hidden = true;
            }
            if ((AngleBin & 2) == 2)
            {
                cols["A2Value"].Hidden = false;
                cols["A2UpperRange"].Hidden = false;
                cols["A2MidRange"].Hidden = false;
                cols["A2LowerRange"].Hidden = false;

                fieldPrefix = mobjActiveHead.A2.AngleName + " ";
                cols["A2Value"].Header.Caption = fieldPrefix + mobjCulture.GetText("A2Value", "Messung Winkel 2");
                cols["A2UpperRange"].Header.Caption = fieldPrefix + mobjCulture.GetText("A2UpperRange", "Oberer Grenzwert");
                cols["A2MidRange"].Header.Caption = fieldPrefix + mobjCulture.GetText("A2RefValue", "Referenzwert");
                cols["A2LowerRange"].Header.Caption = fieldPrefix + mobjCulture.GetText("A2LowerRange", "Unterer Grenzwert");
            }
            else
            {
                cols["A2Value"].Hidden = true;
                cols["A2UpperRange"].Hidden = true;
                cols["A2MidRange"].Hidden = true;
                cols["A2LowerRange"].Hidden = true;
            }
            if ((AngleBin & 4) == 4)
            {
                cols["A3Value"].Hidden = false;
                cols["A3UpperRange"].Hidden = false;
                cols["A3MidRange"].Hidden = false;
                cols["A3LowerRange"].Hidden = false;

                fieldPrefix = mobjActiveHead.A3.AngleName + " ";
                cols["A3Value"].Header.Caption = fieldPrefix + mobjCulture.GetText("A3Value", "Angle 3 Measurement");
                cols["A3UpperRange"].Header.Caption = fieldPrefix + mobjCulture.GetText("A3UpperRange", "Upper Limit");
                cols["A3MidRange"].Header.Caption = fieldPrefix + mobjCulture.GetText("A3RefValue", "Referece Value");
                cols["A3LowerRange"].Header.Caption = fieldPrefix + mobjCulture.GetText("A3LowerRange", "Lower Limit");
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
        /// Same scheme as the measurement columns, for the per-sequence statistics: count, average,
        /// min, max and standard deviation for each angle.
        /// </summary>
        private void GridSetSequenceCols(ColumnsCollection cols)
        {
            byte AngleBin = 0;
            string fieldPrefix = "";

            // Name gets the sky-blue header of a leading column, the statistics the steel-blue of
            // data columns.
            cols["Name"].Header.Appearance.BackColor = Color.LightSkyBlue;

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

            //Activation properties for the row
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

            // ID and GroupID are hidden in the sequence band.
            cols["ID"].Hidden = true;
            cols["GroupID"].Hidden = true;

            // Set GridHeader Positions
            int pos = 0;
            cols["Name"].Header.VisiblePosition = pos++;

            cols["A1MeasurementsCount"].Header.VisiblePosition = pos++;
            cols["A1Average"].Header.VisiblePosition = pos++;
            cols["A1Min"].Header.VisiblePosition = pos++;
            cols["A1Max"].Header.VisiblePosition = pos++;
            cols["A1StdDeviation"].Header.VisiblePosition = pos++;

            cols["A2MeasurementsCount"].Header.VisiblePosition = pos++;
            cols["A2Average"].Header.VisiblePosition = pos++;
            cols["A2Min"].Header.VisiblePosition = pos++;
            cols["A2Max"].Header.VisiblePosition = pos++;
            cols["A2StdDeviation"].Header.VisiblePosition = pos++;

            cols["A3MeasurementsCount"].Header.VisiblePosition = pos++;
            cols["A3Average"].Header.VisiblePosition = pos++;
            cols["A3Min"].Header.VisiblePosition = pos++;
            cols["A3Max"].Header.VisiblePosition = pos++;
            cols["A3StdDeviation"].Header.VisiblePosition = pos++;

            // Set Captions
            cols["Name"].Header.Caption = mobjCulture.GetText(SEQUENCE, "");

            if (mobjActiveHead != null)
            {
                AngleBin = mobjActiveHead.AnglesBin;
            }

            if ((AngleBin & 1) == 1)
            {      // grid 'A1','A2','A3'
                cols["A1MeasurementsCount"].Hidden = false;
                cols["A1Average"].Hidden = false;
                cols["A1Min"].Hidden = false;
                cols["A1Max"].Hidden = false;
                cols["A1StdDeviation"].Hidden = false;

                // Count, Average, Min, Max and StdDeviation use one culture key each for all three
                // angles; only the angle name prefix tells the captions apart.
                fieldPrefix = mobjActiveHead.A1.AngleName + " ";
                cols["A1MeasurementsCount"].Header.Caption = fieldPrefix + mobjCulture.GetText("Count", "");
                cols["A1Average"].Header.Caption = fieldPrefix + mobjCulture.GetText("Average", "");
                cols["A1Min"].Header.Caption = fieldPrefix + mobjCulture.GetText("Min", "");
                cols["A1Max"].Header.Caption = fieldPrefix + mobjCulture.GetText("Max", "");
                cols["A1StdDeviation"].Header.Caption = fieldPrefix + mobjCulture.GetText("StdDeviation", "");
            }
            else
            {
                cols["A1MeasurementsCount"].Hidden = true;
                cols["A1Average"].Hidden = true;
                cols["A1Min"].Hidden = true;
                cols["A1Max"].Hidden = true;
                cols["A1StdDeviation"].Hidden = true;
            }
            if ((AngleBin & 2) == 2)
            {
                cols["A2MeasurementsCount"].Hidden = false;
                cols["A2Average"].Hidden = false;
                cols["A2Min"].Hidden = false;
                cols["A2Max"].Hidden = false;
                cols["A2StdDeviation"].Hidden = false;

                fieldPrefix = mobjActiveHead.A2.AngleName + " ";
                cols["A2MeasurementsCount"].Header.Caption = fieldPrefix + mobjCulture.GetText("Count", "");
                cols["A2Average"].Header.Caption = fieldPrefix + mobjCulture.GetText("Average", "");
                cols["A2Min"].Header.Caption = fieldPrefix + mobjCulture.GetText("Min", "");
                cols["A2Max"].Header.Caption = fieldPrefix + mobjCulture.GetText("Max", "");
                cols["A2StdDeviation"].Header.Caption = fieldPrefix + mobjCulture.GetText("StdDeviation", "");
            }
            else
            {
                cols["A2MeasurementsCount"].Hidden = true;
                cols["A2Average"].Hidden = true;
                cols["A2Min"].Hidden = true;
                cols["A2Max"].Hidden = true;
                cols["A2StdDeviation"].Hidden = true;
            }
            if ((AngleBin & 4) == 4)
            {
                cols["A3MeasurementsCount"].Hidden = false;
                cols["A3Average"].Hidden = false;
                cols["A3Min"].Hidden = false;
                cols["A3Max"].Hidden = false;
                cols["A3StdDeviation"].Hidden = false;

                fieldPrefix = mobjActiveHead.A3.AngleName + " ";
                cols["A3MeasurementsCount"].Header.Caption = fieldPrefix + mobjCulture.GetText("Count", "");
                cols["A3Average"].Header.Caption = fieldPrefix + mobjCulture.GetText("Average", "");
                cols["A3Min"].Header.Caption = fieldPrefix + mobjCulture.GetText("Min", "");
                cols["A3Max"].Header.Caption = fieldPrefix + mobjCulture.GetText("Max", "");
                cols["A3StdDeviation"].Header.Caption = fieldPrefix + mobjCulture.GetText("StdDeviation", "");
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
        /// Same scheme for the group band: device data followed by the per-angle statistics.
        /// </summary>
        private void GridSetGroupCols(ColumnsCollection cols)
        {
            byte AngleBin = 0;
            string fieldPrefix = "";

            // ProjectName is hidden; the group band starts with ID, captioned with the Grp key,
            // followed by the device fields and the statistics.
            cols["ProjectName"].Hidden = true;

            cols["ID"].Header.Appearance.BackColor = Color.LightSkyBlue;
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

            //Activation properties for the row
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

            // Set GridHeader Positions
            int pos = 0;
            cols["ID"].Header.VisiblePosition = pos++;
            cols["Manufacturer"].Header.VisiblePosition = pos++;
            cols["SerialID"].Header.VisiblePosition = pos++;
            cols["Customer"].Header.VisiblePosition = pos++;
            cols["DeviceName"].Header.VisiblePosition = pos++;
            cols["FriendlyName"].Header.VisiblePosition = pos++;

            cols["A1MeasurementsCount"].Header.VisiblePosition = pos++;
            cols["A1Average"].Header.VisiblePosition = pos++;
            cols["A1Min"].Header.VisiblePosition = pos++;
            cols["A1Max"].Header.VisiblePosition = pos++;
            cols["A1StdDeviation"].Header.VisiblePosition = pos++;

            cols["A2MeasurementsCount"].Header.VisiblePosition = pos++;
            cols["A2Average"].Header.VisiblePosition = pos++;
            cols["A2Min"].Header.VisiblePosition = pos++;
            cols["A2Max"].Header.VisiblePosition = pos++;
            cols["A2StdDeviation"].Header.VisiblePosition = pos++;

            cols["A3MeasurementsCount"].Header.VisiblePosition = pos++;
            cols["A3Average"].Header.VisiblePosition = pos++;
            cols["A3Min"].Header.VisiblePosition = pos++;
            cols["A3Max"].Header.VisiblePosition = pos++;
            cols["A3StdDeviation"].Header.VisiblePosition = pos++;

            // Set Captions
            cols["ID"].Header.Caption = mobjCulture.GetText("Grp", "");
            cols["Manufacturer"].Header.Caption = mobjCulture.GetText("Manufacturer", "");
            cols["SerialID"].Header.Caption = mobjCulture.GetText("SerialID", "");
            cols["Customer"].Header.Caption = mobjCulture.GetText("Customer", "");
            cols["DeviceName"].Header.Caption = mobjCulture.GetText("DeviceName", "");
            cols["FriendlyName"].Header.Caption = mobjCulture.GetText("FriendlyName", "");

            // The same bit test as in the other bands, so all three bands show the same angles for
            // one head.
            if (mobjActiveHead != null)
            {
                AngleBin = mobjActiveHead.AnglesBin;
            }

            if ((AngleBin & 1) == 1)
            {      // grid 'A1','A2','A3'
                cols["A1MeasurementsCount"].Hidden = false;
                cols["A1Average"].Hidden = false;
                cols["A1Min"].Hidden = false;
                cols["A1Max"].Hidden = false;
                cols["A1StdDeviation"].Hidden = false;

                fieldPrefix = mobjActiveHead.A1.AngleName + " ";
                cols["A1MeasurementsCount"].Header.Caption = fieldPrefix + mobjCulture.GetText("Count", "");
                cols["A1Average"].Header.Caption = fieldPrefix + mobjCulture.GetText("Average", "");
                cols["A1Min"].Header.Caption = fieldPrefix + mobjCulture.GetText("Min", "");
                cols["A1Max"].Header.Caption = fieldPrefix + mobjCulture.GetText("Max", "");
                cols["A1StdDeviation"].Header.Caption = fieldPrefix + mobjCulture.GetText("StdDeviation", "");
            }
            else
            {
                cols["A1MeasurementsCount"].Hidden = true;
                cols["A1Average"].Hidden = true;
                cols["A1Min"].Hidden = true;
                cols["A1Max"].Hidden = true;
                cols["A1StdDeviation"].Hidden = true;
            }
            if ((AngleBin & 2) == 2)
            {
                cols["A2MeasurementsCount"].Hidden = false;
                cols["A2Average"].Hidden = false;
                cols["A2Min"].Hidden = false;
                cols["A2Max"].Hidden = false;
                cols["A2StdDeviation"].Hidden = false;

                fieldPrefix = mobjActiveHead.A2.AngleName + " ";
                cols["A2MeasurementsCount"].Header.Caption = fieldPrefix + mobjCulture.GetText("Count", "");
                cols["A2Average"].Header.Caption = fieldPrefix + mobjCulture.GetText("Average", "");
                cols["A2Min"].Header.Caption = fieldPrefix + mobjCulture.GetText("Min", "");
                cols["A2Max"].Header.Caption = fieldPrefix + mobjCulture.GetText("Max", "");
                cols["A2StdDeviation"].Header.Caption = fieldPrefix + mobjCulture.GetText("StdDeviation", "");
            }
            else
            {
                cols["A2MeasurementsCount"].Hidden = true;
                cols["A2Average"].Hidden = true;
                cols["A2Min"].Hidden = true;
                cols["A2Max"].Hidden = true;
                cols["A2StdDeviation"].Hidden = true;
            }
            if ((AngleBin & 4) == 4)
            {
                cols["A3MeasurementsCount"].Hidden = false;
                cols["A3Average"].Hidden = false;
                cols["A3Min"].Hidden = false;
                cols["A3Max"].Hidden = false;
                cols["A3StdDeviation"].Hidden = false;

                fieldPrefix = mobjActiveHead.A3.AngleName + " ";
                cols["A3MeasurementsCount"].Header.Caption = fieldPrefix + mobjCulture.GetText("Count", "");
                cols["A3Average"].Header.Caption = fieldPrefix + mobjCulture.GetText("Average", "");
                cols["A3Min"].Header.Caption = fieldPrefix + mobjCulture.GetText("Min", "");
                cols["A3Max"].Header.Caption = fieldPrefix + mobjCulture.GetText("Max", "");
                cols["A3StdDeviation"].Header.Caption = fieldPrefix + mobjCulture.GetText("StdDeviation", "");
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
            // Runs for each measurement row, whether the measurement table is the root band in the
            // simple layout or the child band in the detailed ones.
            if (e.Row.Band.Key == MEASUREMENT || e.Row.Band.Key == "SeqMeasRelationSeqID")
            {
                UltraGridCell idcell;
                double AMes;
                double ARef;
                double Hyst;

                idcell = e.Row.Cells["A1Value"];
                ARef = Convert.ToDouble(e.Row.Cells["A1UpperRange"].Value.ToString());
                Hyst = Convert.ToDouble(e.Row.Cells["A1LowerRange"].Value.ToString());
                AMes = Convert.ToDouble(idcell.Value.ToString());

                // -1 in a value cell hides just that cell; the other angles of the row stay
                // visible.
                if (AMes == -1)
                {
                    idcell.Hidden = true;
                    idcell.Appearance.BackColor = Color.Transparent;
                }

                idcell = e.Row.Cells["A2Value"];
                ARef = Convert.ToDouble(e.Row.Cells["A2UpperRange"].Value.ToString());
                Hyst = Convert.ToDouble(e.Row.Cells["A2LowerRange"].Value.ToString());
                AMes = Convert.ToDouble(idcell.Value.ToString());

                if (AMes == -1)
                {
                    idcell.Hidden = true;
                    idcell.Appearance.BackColor = Color.Tomato;
                }

                idcell = e.Row.Cells["A3Value"];
                ARef = Convert.ToDouble(e.Row.Cells["A3UpperRange"].Value.ToString());
                Hyst = Convert.ToDouble(e.Row.Cells["A3LowerRange"].Value.ToString());
                AMes = Convert.ToDouble(idcell.Value.ToString());

                if (AMes == -1)
                {
                    idcell.Hidden = true;
                    idcell.Appearance.BackColor = Color.Transparent;
                }
            }

        }

        private void rdoSeqHide_CheckedChanged(object sender, System.EventArgs e)
        {
            // Same stale marker as the other selection handlers: only the Refresh caption turns
            // red.
            btnRefresh.Appearance.ForeColor = Color.Red;
        }
        private void rdoSeqShow_CheckedChanged(object sender, System.EventArgs e)
        {
            btnRefresh.Appearance.ForeColor = Color.Red;
        }

        private void btnRefresh_Click(object sender, System.EventArgs e)
        {
            // Reloads for the checked layout, the current group and mstrCustomerName; a name typed
            // in the customer box is only taken over when the report is shown.
            this.RefreshGrid();
        }

        /// <summary>
        /// Switching layout only asks for a refresh and disables Show Report when the bound data
        /// belongs to the other data set, compared through mintLastDataBinding.
        /// </summary>
        private void rdoSimpleGroupReport_CheckedChanged(object sender, System.EventArgs e)
        {
            if (this.mintLastDataBinding != 10)
            {
                this.btnRefresh.Appearance.ForeColor = Color.Red;
                this.btnShowReport.Enabled = false;
            }
        }

        private void chkShowLogo_CheckedChanged(object sender, System.EventArgs e)
        {
            // The preview follows the box at once; the report image follows it only when the
            // report is shown.
            SetPreviewImage(chkShowLogo.Checked);
            // Browse is only usable while the logo is on, so a logo can only be chosen when it
            // will be shown.
            btnBrowse.Enabled = chkShowLogo.Checked;

        }

        private void rdoDetailedGroupReport_CheckedChanged(object sender, System.EventArgs e)
        {
            if (this.mintLastDataBinding != 20)
            {
                this.btnRefresh.Appearance.ForeColor = Color.Red;
                this.btnShowReport.Enabled = false;
            }
        }

        /// <summary>
        /// Like the logo browse: the template path is only replaced by an existing file and is
        /// stored in the global app settings.
        /// </summary>
        private void btnCustomReport_Click(object sender, System.EventArgs e)
        {
            string path = "";

            string fileType = mobjCulture.GetText("lbl_" + ClassCode + "012", "rpt Files");
            // Same filter scheme as the logo dialog, with key 012 and "rpt Files" as fallback.
            openFileDialog1.Filter = fileType + " (*.rpt)|*.rpt";
            openFileDialog1.InitialDirectory = mstrCustomReportPath;

            if (openFileDialog1.ShowDialog() == DialogResult.OK)
            {
                path = openFileDialog1.FileName;
            }

            if (File.Exists(path))
            {
                mstrCustomReportPath = path;
                ZEUtility.GlobalAppSettings.Path.ReportCustomPath = path;
            }
        }

        private void chkCustomReport_CheckedChanged(object sender, System.EventArgs e)
        {
            // This only enables browsing; the custom template is used whenever the box is checked,
            // loaded from the stored path even if no file was picked in this session.
            btnCustomReport.Enabled = chkCustomReport.Checked;
        }

        private void rdoDetailedCompactGroupReport_CheckedChanged(object sender, System.EventArgs e)
        {
            if (this.mintLastDataBinding != 20)
            {
                this.btnRefresh.Appearance.ForeColor = Color.Red;
                this.btnShowReport.Enabled = false;
            }
        }

        /// <summary>
        /// The index guard skips repeated events for the same item. The new group only marks the
        /// grid as stale; data is reloaded on Refresh or when the report is shown with a changed
        /// customer name.
        /// </summary>
        private void cmbGroupSelection_SelectionChanged(object sender, System.EventArgs e)
        {
            if (this.mintSelectedGroupIndex == cmbGroupSelection.SelectedIndex) return;
            // A cleared selection keeps the previous group name and index.
            if (cmbGroupSelection.SelectedItem == null) return;

            btnRefresh.Appearance.ForeColor = Color.Red;
            // The combo item's text becomes the group name for the next fill.
            this.mstrGroupName = cmbGroupSelection.SelectedItem.ToString();
            this.mintSelectedGroupIndex = cmbGroupSelection.SelectedIndex;
        }
	}
}
