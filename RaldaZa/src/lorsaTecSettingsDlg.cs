/*
 * Builds the settings dialog and moves values between its controls and the objects taken from the
 * ZEUtility globals: the active head, the application settings, the culture, the active project
 * and the communication object. The constructor first copies the application settings as a
 * baseline, then each Upd method is called with false to fill its tab, and SetLanguaue runs last
 * to apply texts and angle visibility. Several handlers write into those objects as soon as a
 * control changes, such as the language, measure unit, head checkboxes and project description.
 * The OK handler calls the same Upd methods with true, then saves the project and the RS-232 data.
 * Public flags and SetActiveHeadNecessary tell the caller what changed, and tab visibility follows
 * the head's USB device version ID.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DordaVik;
using DallaLio;
using ZenviNex;

namespace RaldaZa
{
	/// <summary>
	/// A form with seven tabs that shows and edits the active head, the project, the language,
	/// general limits, device extras, RS-232 detection and the measure unit.
	/// </summary>
	public class lorsaTecSettingsDlg : System.Windows.Forms.Form
	{
		#region C O N S T R U C T O R

		/// <summary>
		/// The text keys passed to GetText in SetLanguaue use this same prefix, for example
		/// lbl_203006.
		/// </summary>
		private const string ClassCode		= "203";
        /// <summary>
        /// IsRS232 looks for this value in DeviceDetectionMode, and UpdateRsData adds or removes
        /// it.
        /// </summary>
        private const int cModeRs = 1;  // ZE deviceDetectionMOde contains RS1
        /// <summary>
        /// The three version IDs are compared with USBDevice.VersionID. 0x1110 shows the Advanced
        /// tab, 0x1120 shows the RS232 tab, and 0x1130 hides the measure-unit tab.
        /// </summary>
        private const int cVersionId1110 = 0x1110;
        private const int cVersionId1120 = 0x1120;
        private const int cVersionId1130 = 0x1130;
        /// <summary>
        /// These are the values stored in MeasureUnit.Unit. A checked measure-unit box maps to
        /// cUnitPercent, and an unchecked box maps to cUnitDegree.
        /// </summary>
        private const int cUnitDegree = 0;
        private const int cUnitPercent = 1;

		/// <summary>
		/// Set to true by a click on the auto-calibration or favorite checkbox. Nothing in this
		/// class clears it.
		/// </summary>
		public bool					m_blHeadChanged;
		/// <summary>
		/// Set when UpdCurrHeadTab(true) finds a different friendly name, or by
		/// ctlFriendly_TextChanged.
		/// </summary>
		public bool					m_blHeadNameChanged;
		/// <summary>
		/// Recalculated on every language selection by comparing with the baseline copy, so it can
		/// go back to false.
		/// </summary>
		public bool					m_blLangueChanged;
		/// <summary>
		/// Only ctlMaxDbEntries_TextChanged sets this.
		/// </summary>
		public  bool				m_blGeneralChanged;
		/// <summary>
		/// Set by UpdateRsData whenever it writes any RS-232 value into the settings.
		/// </summary>
		public bool					m_blRsChanged;
        /// <summary>
        /// Recalculated on every toggle of the measure-unit checkbox by comparing with the baseline
        /// copy.
        /// </summary>
        public bool                 m_blMeasUnitChanged;
      	/// <summary>
      	/// Backing field for SetActiveHeadNecessary. It is written only by
      	/// txtGraphShowMax_ValueChanged.
      	/// </summary>
      	private bool				mblnSetActiveHeadNecessary		= false;
		/// <summary>
		/// The active head at construction. It may be null, and most methods check for null before
		/// using it.
		/// </summary>
		private lorsaTecHead				mobjHead;
		/// <summary>
		/// The entry in DefaultHeads with the active head's SerialID. The constructor looks it up
		/// or creates it.
		/// </summary>
		private lorsaTecHead				mobjDefaultHead;
		private lorsaTecAppSettings		mobjAppSettings;
		private lorsaTecCulture			mobjCulture;
		private lorsaTecProject			mobjProject;
		private lorsaTecCommunication	mobjComm;

		/// <summary>
		/// Baseline for the language, unit and graph-count flags. Nothing in this class writes to
		/// it after it is created.
		/// </summary>
		private lorsaTecAppSettings		mAppSettingsClone;
        private Panel panel1;
        private Infragistics.Win.Misc.UltraButton btnOK;
        private Infragistics.Win.Misc.UltraButton btnCancel;

        private Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage ultraTabSharedControlsPage1;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl1;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl2;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl3;
       
        private Infragistics.Win.UltraWinEditors.UltraTextEditor ctlFriendly;
        private Label lblFriendly;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor btnAutoCalib;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor btnShowFavorite;
        private Label lblMaxHeads;
        private Label lblMaxMeas;
        private Label lblMaxDbEntries;
        private Label lblLanguage;
        private Infragistics.Win.UltraWinEditors.UltraComboEditor cmbLanguage;
        private Label lblGraphShowMax;
        private GroupBox grpGraph;
        private GroupBox grpConstraints;
        private Label lblDynGraphMax;
        private Label lblDynGraphMin;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkDynGraphA1;
        private Infragistics.Win.UltraWinEditors.UltraNumericEditor ctlDynGraphA3Max;
        private Infragistics.Win.UltraWinEditors.UltraNumericEditor ctlDynGraphA3Min;
        private Infragistics.Win.UltraWinEditors.UltraNumericEditor ctlDynGraphA2Min;
        private Infragistics.Win.UltraWinEditors.UltraNumericEditor ctlDynGraphA2Max;
        private Infragistics.Win.UltraWinEditors.UltraNumericEditor ctlDynGraphA1Min;
        private Infragistics.Win.UltraWinEditors.UltraNumericEditor ctlDynGraphA1Max;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkDynGraphA3;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkDynGraphA2;
        private Label lblDynGraphAngleText;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl4;
        private Label lblProjectName;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtProjectName;
        private Label lblProjectDescription;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtProjectDescription;
        private Label lblProjectPath;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtProjectPath;
        private Label lblProjectCreated;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtProjectCreated;
        private Infragistics.Win.UltraWinEditors.UltraNumericEditor ctlMaxHeads;
        private Infragistics.Win.UltraWinEditors.UltraNumericEditor ctlMaxMeas;
        private Infragistics.Win.UltraWinEditors.UltraNumericEditor ctlMaxDbEntries;
        private Infragistics.Win.UltraWinEditors.UltraNumericEditor txtGraphShowMax;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtCustomerName;
        private GroupBox groupBox1;
        private GroupBox groupBox2;
        private Label lblCustomerName;
        private GroupBox groupBox3;
        private GroupBox groupBox4;
        private GroupBox groupBox5;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl5;
        private GroupBox groupBox6;
        private GroupBox groupBox7;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor btnEnableBuzzer;
        private Infragistics.Win.Misc.UltraButton btnSyncDateTime;
        private Infragistics.Win.Misc.UltraButton btnGetTime;
        private Label lblHeadDateTime;
        private Label lblSyncDateTime;
        private GroupBox groupBox8;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor ultraCheckEditorEnableRs232;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor ultraCheckPortRs232;
        private NumericUpDown numericUpDowRs232;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControlRs232;
        private Infragistics.Win.UltraWinTabControl.UltraTabControl ultraTabControl1;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor ultraCheckRsBdFast;
        private Label labelRsInfo;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl6;
        private GroupBox groupBox9;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor ultraCheckEditorMeasureUnit;
        private Label labelMeasureUnitExclude;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor ultraCheckEditor1;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor ultraCheckEditor2;
        private System.ComponentModel.Container components = null;

		
        /// <summary>
        /// Working copies of the RS-232 settings. The tab's handlers edit these fields, and
        /// UpdateRsData compares them with the stored settings on OK.
        /// </summary>
        private bool mIsRs;
        private bool mIsComPort;
        private int mComPort;
        private int mBaudRate;

		/// <summary>
		/// The steps are ordered: controls are created first, then the globals are read, the
		/// baseline is copied, the tabs are filled, and the texts are applied.
		/// </summary>
		public lorsaTecSettingsDlg()
		{
			// This must come first, because every later step writes into controls that it creates.
			InitializeComponent();
			// dependant objects
			this.mobjHead = ZEUtility.GlobalHeads.ActiveHead;
			this.mobjAppSettings = ZEUtility.GlobalAppSettings;
			this.mobjCulture = ZEUtility.GlobalCulture;
			this.mobjProject = ZEUtility.GlobalProject;
			this.mobjComm = ZEUtility.GlobalCommunication;

			// Snapshot of the settings taken before anything is edited. The language, unit and
			// graph-count flags compare against it, so it must be made before any handler can
			// write to mobjAppSettings.
			this.mAppSettingsClone = new SerializeHelper().CloneObject<lorsaTecAppSettings>(mobjAppSettings);

			if (this.mobjHead != null)
			{
				// A head not yet in the default list is added and saved right away. This happens
				// in the constructor, so it is kept even if the dialog is later cancelled.
				this.mobjDefaultHead = this.mobjAppSettings.DefaultHeads.GetHeadByID(mobjHead.SerialID);
				// GetHeadByID returns null for a serial that is not yet in the list.
				if (this.mobjDefaultHead == null)	// then it is a new head
				{
					this.mobjAppSettings.DefaultHeads.AddHead(mobjHead);
					this.mobjAppSettings.DefaultHeads.SaveData();
					// Read back after adding, so mobjDefaultHead holds whatever entry the list now
					// keeps for that serial.
					this.mobjDefaultHead = this.mobjAppSettings.DefaultHeads.GetHeadByID(mobjHead.SerialID);
				}
			}

			// initialize dialog
			this.InitializeDialog();
			// insert/modify the project tab
			this.UpdProjectTab();
			// insert head settings
			this.UpdCurrHeadTab(false);
			// Each tab is filled with dir false, which reads the live objects into the controls.
			this.UpdLanguageTab(false);
			this.UpdGeneralTab(false);
			this.UpdAdvancedTab(false);
            this.UpdRs232Tab(false);
            // Setting the checkbox here can fire its CheckedChanged handler, which writes the same
            // unit back.
            this.UpdMeasureUnit(false);

			// Runs last because it sets angle visibility and names from the head. It runs again
			// after every language change.
			this.SetLanguaue();
		}
		#endregion C O N S T R U C T O R

		#region D I S P O S E
		/// <summary>
		/// Standard form disposal. The designer container is disposed only when disposing is true
		/// and it exists.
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
		#endregion D I S P O S E

		#region COMPONENT INITIALIZATION

		/// <summary>
		/// Designer layout. The order of the Tabs.AddRange array decides the tab indexes that
		/// SetLanguaue uses. Advanced (ultraTab6) sits before RS232 (ultraTab5), so reordering that
		/// array would put texts on the wrong tabs.
		/// </summary>
		private void InitializeComponent()
		{
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab1 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab2 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab3 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab4 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab6 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab5 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab7 = new Infragistics.Win.UltraWinTabControl.UltraTab();

            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(lorsaTecSettingsDlg));

            this.ultraTabPageControl4 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.groupBox5 = new System.Windows.Forms.GroupBox();
            this.lblProjectCreated = new System.Windows.Forms.Label();
            this.txtProjectCreated = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.lblProjectPath = new System.Windows.Forms.Label();
            this.txtProjectPath = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.txtProjectDescription = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.lblProjectName = new System.Windows.Forms.Label();
            this.txtProjectName = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.lblProjectDescription = new System.Windows.Forms.Label();
            this.ultraTabPageControl1 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.btnShowFavorite = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.btnAutoCalib = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.lblCustomerName = new System.Windows.Forms.Label();
            this.txtCustomerName = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.lblFriendly = new System.Windows.Forms.Label();
            this.ctlFriendly = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ultraTabPageControl2 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.cmbLanguage = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
            this.lblLanguage = new System.Windows.Forms.Label();
            this.ultraTabPageControl3 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.grpConstraints = new System.Windows.Forms.GroupBox();
            this.txtGraphShowMax = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
            this.ctlMaxDbEntries = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
            this.ctlMaxMeas = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
            this.ctlMaxHeads = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
            this.lblMaxHeads = new System.Windows.Forms.Label();
            this.lblMaxMeas = new System.Windows.Forms.Label();
            this.lblMaxDbEntries = new System.Windows.Forms.Label();
            this.lblGraphShowMax = new System.Windows.Forms.Label();
            this.grpGraph = new System.Windows.Forms.GroupBox();
            this.lblDynGraphAngleText = new System.Windows.Forms.Label();
            this.chkDynGraphA2 = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.chkDynGraphA3 = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.ctlDynGraphA1Min = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
            this.ctlDynGraphA1Max = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
            this.ctlDynGraphA2Min = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
            this.ctlDynGraphA2Max = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
            this.ctlDynGraphA3Min = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
            this.ctlDynGraphA3Max = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
            this.lblDynGraphMax = new System.Windows.Forms.Label();
            this.lblDynGraphMin = new System.Windows.Forms.Label();
            this.chkDynGraphA1 = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.ultraTabPageControl5 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.groupBox7 = new System.Windows.Forms.GroupBox();
            this.btnGetTime = new Infragistics.Win.Misc.UltraButton();
            this.lblHeadDateTime = new System.Windows.Forms.Label();
            this.lblSyncDateTime = new System.Windows.Forms.Label();
            this.btnSyncDateTime = new Infragistics.Win.Misc.UltraButton();
            this.groupBox6 = new System.Windows.Forms.GroupBox();
            this.btnEnableBuzzer = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.ultraTabPageControlRs232 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.groupBox8 = new System.Windows.Forms.GroupBox();
            this.labelRsInfo = new System.Windows.Forms.Label();
            this.ultraCheckRsBdFast = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.ultraCheckPortRs232 = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.ultraCheckEditorEnableRs232 = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.numericUpDowRs232 = new System.Windows.Forms.NumericUpDown();
            this.ultraTabPageControl6 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.labelMeasureUnitExclude = new System.Windows.Forms.Label();
            this.ultraCheckEditor1 = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.ultraCheckEditor2 = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.groupBox9 = new System.Windows.Forms.GroupBox();
            this.ultraCheckEditorMeasureUnit = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.panel1 = new System.Windows.Forms.Panel();
            this.btnCancel = new Infragistics.Win.Misc.UltraButton();
            this.btnOK = new Infragistics.Win.Misc.UltraButton();
            this.ultraTabControl1 = new Infragistics.Win.UltraWinTabControl.UltraTabControl();
            this.ultraTabSharedControlsPage1 = new Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage();

            this.ultraTabPageControl4.SuspendLayout();
            this.groupBox5.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtProjectCreated)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtProjectPath)).BeginInit();
            this.groupBox4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtProjectDescription)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtProjectName)).BeginInit();
            this.ultraTabPageControl1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtCustomerName)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ctlFriendly)).BeginInit();
            this.ultraTabPageControl2.SuspendLayout();
            this.groupBox3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cmbLanguage)).BeginInit();
            this.ultraTabPageControl3.SuspendLayout();
            this.grpConstraints.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtGraphShowMax)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ctlMaxDbEntries)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ctlMaxMeas)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ctlMaxHeads)).BeginInit();
            this.grpGraph.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ctlDynGraphA1Min)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ctlDynGraphA1Max)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ctlDynGraphA2Min)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ctlDynGraphA2Max)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ctlDynGraphA3Min)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ctlDynGraphA3Max)).BeginInit();
            this.ultraTabPageControl5.SuspendLayout();
            this.groupBox7.SuspendLayout();
            this.groupBox6.SuspendLayout();
            this.ultraTabPageControlRs232.SuspendLayout();
            this.groupBox8.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDowRs232)).BeginInit();
            this.ultraTabPageControl6.SuspendLayout();
            this.groupBox9.SuspendLayout();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraTabControl1)).BeginInit();
            this.ultraTabControl1.SuspendLayout();
            this.SuspendLayout();
            this.ultraTabPageControl4.Controls.Add((System.Windows.Forms.Control)this.groupBox5);
            this.ultraTabPageControl4.Controls.Add((System.Windows.Forms.Control)this.groupBox4);
            this.ultraTabPageControl4.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabPageControl4.Name = "ultraTabPageControl4";
            this.ultraTabPageControl4.Size = new System.Drawing.Size(558, 386);
            this.groupBox5.Controls.Add((System.Windows.Forms.Control)this.lblProjectCreated);
            this.groupBox5.Controls.Add((System.Windows.Forms.Control)this.txtProjectCreated);
            this.groupBox5.Controls.Add((System.Windows.Forms.Control)this.lblProjectPath);
            this.groupBox5.Controls.Add((System.Windows.Forms.Control)this.txtProjectPath);
            this.groupBox5.Location = new System.Drawing.Point(5, 180);
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.Size = new System.Drawing.Size(455, 110);
            this.groupBox5.TabIndex = 72;
            this.groupBox5.TabStop = false;
            this.lblProjectCreated.BackColor = System.Drawing.Color.Transparent;
            this.lblProjectCreated.Location = new System.Drawing.Point(10, 60);
            this.lblProjectCreated.Name = "lblProjectCreated";
            this.lblProjectCreated.Size = new System.Drawing.Size(110, 21);
            this.lblProjectCreated.TabIndex = 9;
            this.lblProjectCreated.Text = "Created";
            this.lblProjectCreated.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.txtProjectCreated.AutoSize = true;
            this.txtProjectCreated.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2000;
            this.txtProjectCreated.Location = new System.Drawing.Point(125, 60);
            this.txtProjectCreated.Name = "txtProjectCreated";
            this.txtProjectCreated.ReadOnly = true;
            this.txtProjectCreated.Size = new System.Drawing.Size(115, 21);
            this.txtProjectCreated.TabIndex = 70;
            this.txtProjectCreated.TabStop = false;
            this.lblProjectPath.BackColor = System.Drawing.Color.Transparent;
            this.lblProjectPath.Location = new System.Drawing.Point(10, 25);
            this.lblProjectPath.Name = "lblProjectPath";
            this.lblProjectPath.Size = new System.Drawing.Size(110, 21);
            this.lblProjectPath.TabIndex = 7;
            this.lblProjectPath.Text = "Path";
            this.lblProjectPath.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            appearance1.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            this.txtProjectPath.Appearance = appearance1;
            this.txtProjectPath.AutoSize = true;
            this.txtProjectPath.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2000;
            this.txtProjectPath.Location = new System.Drawing.Point(125, 25);
            this.txtProjectPath.Name = "txtProjectPath";
            this.txtProjectPath.ReadOnly = true;
            this.txtProjectPath.Size = new System.Drawing.Size(303, 21);
            this.txtProjectPath.TabIndex = 60;
            this.txtProjectPath.TabStop = false;
            this.groupBox4.Controls.Add((System.Windows.Forms.Control)this.txtProjectDescription);
            this.groupBox4.Controls.Add((System.Windows.Forms.Control)this.lblProjectName);
            this.groupBox4.Controls.Add((System.Windows.Forms.Control)this.txtProjectName);
            this.groupBox4.Controls.Add((System.Windows.Forms.Control)this.lblProjectDescription);
            this.groupBox4.Location = new System.Drawing.Point(5, 20);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(455, 155);
            this.groupBox4.TabIndex = 71;
            this.groupBox4.TabStop = false;
            this.txtProjectDescription.AutoSize = true;
            this.txtProjectDescription.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2000;
            this.txtProjectDescription.Location = new System.Drawing.Point(125, 70);
            this.txtProjectDescription.MaxLength = 500;
            this.txtProjectDescription.Multiline = true;
            this.txtProjectDescription.Name = "txtProjectDescription";
            this.txtProjectDescription.Size = new System.Drawing.Size(303, 75);
            this.txtProjectDescription.TabIndex = 50;
            this.txtProjectDescription.ValueChanged += new System.EventHandler(this.txtProjectDescription_ValueChanged);
            this.lblProjectName.BackColor = System.Drawing.Color.Transparent;
            this.lblProjectName.Location = new System.Drawing.Point(6, 30);
            this.lblProjectName.Name = "lblProjectName";
            this.lblProjectName.Size = new System.Drawing.Size(119, 21);
            this.lblProjectName.TabIndex = 3;
            this.lblProjectName.Text = "Name";
            this.lblProjectName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.txtProjectName.AlwaysInEditMode = true;
            this.txtProjectName.AutoSize = true;
            this.txtProjectName.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2000;
            this.txtProjectName.Location = new System.Drawing.Point(125, 30);
            this.txtProjectName.Name = "txtProjectName";
            this.txtProjectName.ReadOnly = true;
            this.txtProjectName.Size = new System.Drawing.Size(115, 21);
            this.txtProjectName.TabIndex = 40;
            this.txtProjectName.TabStop = false;
            this.lblProjectDescription.BackColor = System.Drawing.Color.Transparent;
            this.lblProjectDescription.Location = new System.Drawing.Point(6, 66);
            this.lblProjectDescription.Name = "lblProjectDescription";
            this.lblProjectDescription.Size = new System.Drawing.Size(119, 21);
            this.lblProjectDescription.TabIndex = 5;
            this.lblProjectDescription.Text = "Desc";
            this.lblProjectDescription.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.ultraTabPageControl1.Controls.Add((System.Windows.Forms.Control)this.groupBox2);
            this.ultraTabPageControl1.Controls.Add((System.Windows.Forms.Control)this.groupBox1);
            this.ultraTabPageControl1.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabPageControl1.Name = "ultraTabPageControl1";
            this.ultraTabPageControl1.Size = new System.Drawing.Size(558, 386);
            this.groupBox2.Controls.Add((System.Windows.Forms.Control)this.btnShowFavorite);
            this.groupBox2.Controls.Add((System.Windows.Forms.Control)this.btnAutoCalib);
            this.groupBox2.Location = new System.Drawing.Point(5, 140);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(455, 115);
            this.groupBox2.TabIndex = 104;
            this.groupBox2.TabStop = false;
            this.btnShowFavorite.Location = new System.Drawing.Point(15, 65);
            this.btnShowFavorite.Name = "btnShowFavorite";
            this.btnShowFavorite.Size = new System.Drawing.Size(240, 40);
            this.btnShowFavorite.TabIndex = 100;
            this.btnShowFavorite.Text = "Show favorite angle";
            this.btnShowFavorite.CheckedChanged += new System.EventHandler(this.btnShowFavorite_CheckedChanged);
            this.btnShowFavorite.Click += new System.EventHandler(this.btnShowFavorite_Click);
            this.btnAutoCalib.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Flat;
            this.btnAutoCalib.Location = new System.Drawing.Point(15, 20);
            this.btnAutoCalib.Name = "btnAutoCalib";
            this.btnAutoCalib.Size = new System.Drawing.Size(240, 45);
            this.btnAutoCalib.TabIndex = 90;
            this.btnAutoCalib.Text = "Automatic calibration if head on standard";
            this.btnAutoCalib.CheckedChanged += new System.EventHandler(this.btnAutoCalib_CheckedChanged);
            this.btnAutoCalib.Click += new System.EventHandler(this.btnAutoCalib_Click);
            this.groupBox1.Controls.Add((System.Windows.Forms.Control)this.lblCustomerName);
            this.groupBox1.Controls.Add((System.Windows.Forms.Control)this.txtCustomerName);
            this.groupBox1.Controls.Add((System.Windows.Forms.Control)this.lblFriendly);
            this.groupBox1.Controls.Add((System.Windows.Forms.Control)this.ctlFriendly);
            this.groupBox1.Location = new System.Drawing.Point(5, 20);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(455, 105);
            this.groupBox1.TabIndex = 103;
            this.groupBox1.TabStop = false;
            this.lblCustomerName.BackColor = System.Drawing.Color.Transparent;
            this.lblCustomerName.Location = new System.Drawing.Point(15, 60);
            this.lblCustomerName.Name = "lblCustomerName";
            this.lblCustomerName.Size = new System.Drawing.Size(120, 30);
            this.lblCustomerName.TabIndex = 101;
            this.lblCustomerName.Text = "Customer name";
            this.lblCustomerName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.txtCustomerName.AutoSize = true;
            this.txtCustomerName.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2000;
            this.txtCustomerName.Location = new System.Drawing.Point(135, 65);
            this.txtCustomerName.MaxLength = 40;
            this.txtCustomerName.Name = "txtCustomerName";
            this.txtCustomerName.Size = new System.Drawing.Size(265, 21);
            this.txtCustomerName.TabIndex = 102;
            this.lblFriendly.BackColor = System.Drawing.Color.Transparent;
            this.lblFriendly.Location = new System.Drawing.Point(15, 20);
            this.lblFriendly.Name = "lblFriendly";
            this.lblFriendly.Size = new System.Drawing.Size(120, 30);
            this.lblFriendly.TabIndex = 1;
            this.lblFriendly.Text = "Friendly name";
            this.lblFriendly.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.ctlFriendly.AutoSize = true;
            this.ctlFriendly.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2000;
            this.ctlFriendly.Location = new System.Drawing.Point(135, 25);
            this.ctlFriendly.MaxLength = 30;
            this.ctlFriendly.Name = "ctlFriendly";
            this.ctlFriendly.Size = new System.Drawing.Size(265, 21);
            this.ctlFriendly.TabIndex = 80;
            this.ultraTabPageControl2.Controls.Add((System.Windows.Forms.Control)this.groupBox3);
            this.ultraTabPageControl2.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabPageControl2.Name = "ultraTabPageControl2";
            this.ultraTabPageControl2.Size = new System.Drawing.Size(558, 386);
            this.groupBox3.Controls.Add((System.Windows.Forms.Control)this.cmbLanguage);
            this.groupBox3.Controls.Add((System.Windows.Forms.Control)this.lblLanguage);
            this.groupBox3.Location = new System.Drawing.Point(5, 20);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(455, 105);
            this.groupBox3.TabIndex = 121;
            this.groupBox3.TabStop = false;
            this.cmbLanguage.AutoSize = true;
            this.cmbLanguage.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.OfficeXP;
            this.cmbLanguage.DropDownStyle = Infragistics.Win.DropDownStyle.DropDown;
            this.cmbLanguage.Location = new System.Drawing.Point(125, 25);
            this.cmbLanguage.Name = "cmbLanguage";
            this.cmbLanguage.Size = new System.Drawing.Size(160, 21);
            this.cmbLanguage.TabIndex = 120;
            this.cmbLanguage.Text = null;
            this.cmbLanguage.ValueChanged += new System.EventHandler(this.cmbLanguage_ValueChanged);
            this.lblLanguage.BackColor = System.Drawing.Color.Transparent;
            this.lblLanguage.Location = new System.Drawing.Point(15, 25);
            this.lblLanguage.Name = "lblLanguage";
            this.lblLanguage.Size = new System.Drawing.Size(110, 24);
            this.lblLanguage.TabIndex = 2;
            this.lblLanguage.Text = "Language";
            this.lblLanguage.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.ultraTabPageControl3.Controls.Add((System.Windows.Forms.Control)this.grpConstraints);
            this.ultraTabPageControl3.Controls.Add((System.Windows.Forms.Control)this.grpGraph);
            this.ultraTabPageControl3.Location = new System.Drawing.Point(2, 21);
            this.ultraTabPageControl3.Name = "ultraTabPageControl3";
            this.ultraTabPageControl3.Size = new System.Drawing.Size(558, 386);
            this.grpConstraints.Controls.Add((System.Windows.Forms.Control)this.txtGraphShowMax);
            this.grpConstraints.Controls.Add((System.Windows.Forms.Control)this.ctlMaxDbEntries);
            this.grpConstraints.Controls.Add((System.Windows.Forms.Control)this.ctlMaxMeas);
            this.grpConstraints.Controls.Add((System.Windows.Forms.Control)this.ctlMaxHeads);
            this.grpConstraints.Controls.Add((System.Windows.Forms.Control)this.lblMaxHeads);
            this.grpConstraints.Controls.Add((System.Windows.Forms.Control)this.lblMaxMeas);
            this.grpConstraints.Controls.Add((System.Windows.Forms.Control)this.lblMaxDbEntries);
            this.grpConstraints.Controls.Add((System.Windows.Forms.Control)this.lblGraphShowMax);
            this.grpConstraints.Location = new System.Drawing.Point(20, 10);
            this.grpConstraints.Name = "grpConstraints";
            this.grpConstraints.Size = new System.Drawing.Size(320, 185);
            this.grpConstraints.TabIndex = 12;
            this.grpConstraints.TabStop = false;
            this.grpConstraints.Text = "groupBox2";
            this.txtGraphShowMax.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.txtGraphShowMax.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.OfficeXP;
            this.txtGraphShowMax.Location = new System.Drawing.Point(245, 130);
            this.txtGraphShowMax.MaskInput = "nnnnnn";
            this.txtGraphShowMax.MaxValue = 100000;
            this.txtGraphShowMax.MinValue = 0;
            this.txtGraphShowMax.Name = "txtGraphShowMax";
            this.txtGraphShowMax.PromptChar = ' ';
            this.txtGraphShowMax.Size = new System.Drawing.Size(55, 21);
            this.txtGraphShowMax.TabIndex = 170;
            this.txtGraphShowMax.Value = 100;
            this.txtGraphShowMax.ValueChanged += new System.EventHandler(this.txtGraphShowMax_ValueChanged);
            this.ctlMaxDbEntries.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.ctlMaxDbEntries.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.OfficeXP;
            this.ctlMaxDbEntries.Location = new System.Drawing.Point(245, 95);
            this.ctlMaxDbEntries.MaskInput = "nnnnnn";
            this.ctlMaxDbEntries.MaxValue = 100000;
            this.ctlMaxDbEntries.MinValue = 0;
            this.ctlMaxDbEntries.Name = "ctlMaxDbEntries";
            this.ctlMaxDbEntries.PromptChar = ' ';
            this.ctlMaxDbEntries.Size = new System.Drawing.Size(55, 21);
            this.ctlMaxDbEntries.TabIndex = 160;
            this.ctlMaxDbEntries.Value = 100;
            this.ctlMaxMeas.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.ctlMaxMeas.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.OfficeXP;
            this.ctlMaxMeas.Location = new System.Drawing.Point(245, 60);
            this.ctlMaxMeas.MaskInput = "nnnnnn";
            this.ctlMaxMeas.MaxValue = 100000;
            this.ctlMaxMeas.MinValue = 0;
            this.ctlMaxMeas.Name = "ctlMaxMeas";
            this.ctlMaxMeas.PromptChar = ' ';
            this.ctlMaxMeas.Size = new System.Drawing.Size(55, 21);
            this.ctlMaxMeas.TabIndex = 150;
            this.ctlMaxMeas.Value = 100;
            this.ctlMaxHeads.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.ctlMaxHeads.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.OfficeXP;
            this.ctlMaxHeads.Enabled = false;
            this.ctlMaxHeads.Location = new System.Drawing.Point(245, 25);
            this.ctlMaxHeads.MaskInput = "nn";
            this.ctlMaxHeads.MaxValue = 10;
            this.ctlMaxHeads.MinValue = 0;
            this.ctlMaxHeads.Name = "ctlMaxHeads";
            this.ctlMaxHeads.PromptChar = ' ';
            this.ctlMaxHeads.Size = new System.Drawing.Size(55, 21);
            this.ctlMaxHeads.TabIndex = 140;
            this.ctlMaxHeads.Value = 1;
            this.lblMaxHeads.AutoSize = true;
            this.lblMaxHeads.Location = new System.Drawing.Point(20, 25);
            this.lblMaxHeads.MaximumSize = new System.Drawing.Size(200, 0);
            this.lblMaxHeads.Name = "lblMaxHeads";
            this.lblMaxHeads.Size = new System.Drawing.Size(62, 13);
            this.lblMaxHeads.TabIndex = 3;
            this.lblMaxHeads.Text = "Max. heads";
            this.lblMaxHeads.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblMaxMeas.AutoSize = true;
            this.lblMaxMeas.Location = new System.Drawing.Point(20, 60);
            this.lblMaxMeas.MaximumSize = new System.Drawing.Size(200, 0);
            this.lblMaxMeas.Name = "lblMaxMeas";
            this.lblMaxMeas.Size = new System.Drawing.Size(156, 13);
            this.lblMaxMeas.TabIndex = 5;
            this.lblMaxMeas.Text = "Max. Measurements for a group";
            this.lblMaxMeas.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblMaxDbEntries.AutoSize = true;
            this.lblMaxDbEntries.Location = new System.Drawing.Point(20, 95);
            this.lblMaxDbEntries.MaximumSize = new System.Drawing.Size(200, 0);
            this.lblMaxDbEntries.Name = "lblMaxDbEntries";
            this.lblMaxDbEntries.Size = new System.Drawing.Size(82, 13);
            this.lblMaxDbEntries.TabIndex = 7;
            this.lblMaxDbEntries.Text = "Max. DB entries";
            this.lblMaxDbEntries.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblGraphShowMax.AutoSize = true;
            this.lblGraphShowMax.Location = new System.Drawing.Point(20, 130);
            this.lblGraphShowMax.MaximumSize = new System.Drawing.Size(200, 0);
            this.lblGraphShowMax.Name = "lblGraphShowMax";
            this.lblGraphShowMax.Size = new System.Drawing.Size(142, 13);
            this.lblGraphShowMax.TabIndex = 10;
            this.lblGraphShowMax.Text = "Max Measurements in Graph";
            this.lblGraphShowMax.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.grpGraph.Controls.Add((System.Windows.Forms.Control)this.lblDynGraphAngleText);
            this.grpGraph.Controls.Add((System.Windows.Forms.Control)this.chkDynGraphA2);
            this.grpGraph.Controls.Add((System.Windows.Forms.Control)this.chkDynGraphA3);
            this.grpGraph.Controls.Add((System.Windows.Forms.Control)this.ctlDynGraphA1Min);
            this.grpGraph.Controls.Add((System.Windows.Forms.Control)this.ctlDynGraphA1Max);
            this.grpGraph.Controls.Add((System.Windows.Forms.Control)this.ctlDynGraphA2Min);
            this.grpGraph.Controls.Add((System.Windows.Forms.Control)this.ctlDynGraphA2Max);
            this.grpGraph.Controls.Add((System.Windows.Forms.Control)this.ctlDynGraphA3Min);
            this.grpGraph.Controls.Add((System.Windows.Forms.Control)this.ctlDynGraphA3Max);
            this.grpGraph.Controls.Add((System.Windows.Forms.Control)this.lblDynGraphMax);
            this.grpGraph.Controls.Add((System.Windows.Forms.Control)this.lblDynGraphMin);
            this.grpGraph.Controls.Add((System.Windows.Forms.Control)this.chkDynGraphA1);
            this.grpGraph.Location = new System.Drawing.Point(20, 200);
            this.grpGraph.Name = "grpGraph";
            this.grpGraph.Size = new System.Drawing.Size(425, 115);
            this.grpGraph.TabIndex = 11;
            this.grpGraph.TabStop = false;
            this.grpGraph.Text = "groupBox1";
            this.lblDynGraphAngleText.AutoSize = true;
            this.lblDynGraphAngleText.Location = new System.Drawing.Point(20, 20);
            this.lblDynGraphAngleText.MaximumSize = new System.Drawing.Size(195, 0);
            this.lblDynGraphAngleText.Name = "lblDynGraphAngleText";
            this.lblDynGraphAngleText.Size = new System.Drawing.Size(27, 13);
            this.lblDynGraphAngleText.TabIndex = 77;
            this.lblDynGraphAngleText.Text = "Max";
            this.lblDynGraphAngleText.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.chkDynGraphA2.Location = new System.Drawing.Point(290, 25);
            this.chkDynGraphA2.Name = "chkDynGraphA2";
            this.chkDynGraphA2.Size = new System.Drawing.Size(60, 20);
            this.chkDynGraphA2.TabIndex = 200;
            this.chkDynGraphA2.Text = "A2";
            this.chkDynGraphA2.CheckedChanged += new System.EventHandler(this.chkDynGraphA2_CheckedChanged);
            this.chkDynGraphA3.Location = new System.Drawing.Point(355, 25);
            this.chkDynGraphA3.Name = "chkDynGraphA3";
            this.chkDynGraphA3.Size = new System.Drawing.Size(60, 20);
            this.chkDynGraphA3.TabIndex = 230;
            this.chkDynGraphA3.Text = "A3";
            this.chkDynGraphA3.CheckedChanged += new System.EventHandler(this.chkDynGraphA3_CheckedChanged);
            this.ctlDynGraphA1Min.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.ctlDynGraphA1Min.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.OfficeXP;
            this.ctlDynGraphA1Min.Location = new System.Drawing.Point(220, 85);
            this.ctlDynGraphA1Min.MaskInput = "nnnnn";
            this.ctlDynGraphA1Min.MaxValue = 10000;
            this.ctlDynGraphA1Min.MinValue = 0;
            this.ctlDynGraphA1Min.Name = "ctlDynGraphA1Min";
            this.ctlDynGraphA1Min.PromptChar = ' ';
            this.ctlDynGraphA1Min.Size = new System.Drawing.Size(45, 21);
            this.ctlDynGraphA1Min.TabIndex = 190;
            this.ctlDynGraphA1Max.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.ctlDynGraphA1Max.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.OfficeXP;
            this.ctlDynGraphA1Max.Location = new System.Drawing.Point(220, 54);
            this.ctlDynGraphA1Max.MaskInput = "nnnnn";
            this.ctlDynGraphA1Max.MaxValue = 10000;
            this.ctlDynGraphA1Max.MinValue = 0;
            this.ctlDynGraphA1Max.Name = "ctlDynGraphA1Max";
            this.ctlDynGraphA1Max.PromptChar = ' ';
            this.ctlDynGraphA1Max.Size = new System.Drawing.Size(45, 21);
            this.ctlDynGraphA1Max.TabIndex = 180;
            this.ctlDynGraphA1Max.Value = 100;
            this.ctlDynGraphA2Min.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.ctlDynGraphA2Min.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.OfficeXP;
            this.ctlDynGraphA2Min.Location = new System.Drawing.Point(285, 85);
            this.ctlDynGraphA2Min.MaskInput = "nnnnn";
            this.ctlDynGraphA2Min.MaxValue = 10000;
            this.ctlDynGraphA2Min.MinValue = 0;
            this.ctlDynGraphA2Min.Name = "ctlDynGraphA2Min";
            this.ctlDynGraphA2Min.PromptChar = ' ';
            this.ctlDynGraphA2Min.Size = new System.Drawing.Size(45, 21);
            this.ctlDynGraphA2Min.TabIndex = 220;
            this.ctlDynGraphA2Max.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.ctlDynGraphA2Max.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.OfficeXP;
            this.ctlDynGraphA2Max.Location = new System.Drawing.Point(285, 54);
            this.ctlDynGraphA2Max.MaskInput = "nnnnn";
            this.ctlDynGraphA2Max.MaxValue = 10000;
            this.ctlDynGraphA2Max.MinValue = 0;
            this.ctlDynGraphA2Max.Name = "ctlDynGraphA2Max";
            this.ctlDynGraphA2Max.PromptChar = ' ';
            this.ctlDynGraphA2Max.Size = new System.Drawing.Size(45, 21);
            this.ctlDynGraphA2Max.TabIndex = 210;
            this.ctlDynGraphA2Max.Value = 100;
            this.ctlDynGraphA3Min.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.ctlDynGraphA3Min.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.OfficeXP;
            this.ctlDynGraphA3Min.Location = new System.Drawing.Point(350, 85);
            this.ctlDynGraphA3Min.MaskInput = "nnnnn";
            this.ctlDynGraphA3Min.MaxValue = 10000;
            this.ctlDynGraphA3Min.MinValue = 0;
            this.ctlDynGraphA3Min.Name = "ctlDynGraphA3Min";
            this.ctlDynGraphA3Min.PromptChar = ' ';
            this.ctlDynGraphA3Min.Size = new System.Drawing.Size(45, 21);
            this.ctlDynGraphA3Min.TabIndex = 250;
            this.ctlDynGraphA3Max.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.ctlDynGraphA3Max.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.OfficeXP;
            this.ctlDynGraphA3Max.Location = new System.Drawing.Point(350, 54);
            this.ctlDynGraphA3Max.MaskInput = "nnnnn";
            this.ctlDynGraphA3Max.MaxValue = 10000;
            this.ctlDynGraphA3Max.MinValue = 0;
            this.ctlDynGraphA3Max.Name = "ctlDynGraphA3Max";
            this.ctlDynGraphA3Max.PromptChar = ' ';
            this.ctlDynGraphA3Max.Size = new System.Drawing.Size(45, 21);
            this.ctlDynGraphA3Max.TabIndex = 240;
            this.ctlDynGraphA3Max.Value = 100;
            this.lblDynGraphMax.AutoSize = true;
            this.lblDynGraphMax.Location = new System.Drawing.Point(20, 56);
            this.lblDynGraphMax.MaximumSize = new System.Drawing.Size(195, 0);
            this.lblDynGraphMax.Name = "lblDynGraphMax";
            this.lblDynGraphMax.Size = new System.Drawing.Size(27, 13);
            this.lblDynGraphMax.TabIndex = 12;
            this.lblDynGraphMax.Text = "Max";
            this.lblDynGraphMax.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblDynGraphMin.AutoSize = true;
            this.lblDynGraphMin.Location = new System.Drawing.Point(20, 85);
            this.lblDynGraphMin.MaximumSize = new System.Drawing.Size(195, 0);
            this.lblDynGraphMin.Name = "lblDynGraphMin";
            this.lblDynGraphMin.Size = new System.Drawing.Size(23, 13);
            this.lblDynGraphMin.TabIndex = 14;
            this.lblDynGraphMin.Text = "min";
            this.lblDynGraphMin.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.chkDynGraphA1.Location = new System.Drawing.Point(225, 25);
            this.chkDynGraphA1.Name = "chkDynGraphA1";
            this.chkDynGraphA1.Size = new System.Drawing.Size(60, 20);
            this.chkDynGraphA1.TabIndex = 170;
            this.chkDynGraphA1.Text = "A1";
            this.chkDynGraphA1.CheckedChanged += new System.EventHandler(this.chkDynGraphA1_CheckedChanged);
            this.ultraTabPageControl5.Controls.Add((System.Windows.Forms.Control)this.groupBox7);
            this.ultraTabPageControl5.Controls.Add((System.Windows.Forms.Control)this.groupBox6);
            this.ultraTabPageControl5.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabPageControl5.Name = "ultraTabPageControl5";
            this.ultraTabPageControl5.Size = new System.Drawing.Size(558, 386);
            this.groupBox7.Controls.Add((System.Windows.Forms.Control)this.btnGetTime);
            this.groupBox7.Controls.Add((System.Windows.Forms.Control)this.lblHeadDateTime);
            this.groupBox7.Controls.Add((System.Windows.Forms.Control)this.lblSyncDateTime);
            this.groupBox7.Controls.Add((System.Windows.Forms.Control)this.btnSyncDateTime);
            this.groupBox7.Location = new System.Drawing.Point(5, 20);
            this.groupBox7.Name = "groupBox7";
            this.groupBox7.Size = new System.Drawing.Size(455, 90);
            this.groupBox7.TabIndex = 1;
            this.groupBox7.TabStop = false;
            appearance2.ImageHAlign = Infragistics.Win.HAlign.Center;
            this.btnGetTime.Appearance = appearance2;
            this.btnGetTime.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Office2007RibbonButton;
            this.btnGetTime.Location = new System.Drawing.Point(345, 25);
            this.btnGetTime.Name = "btnGetTime";
            this.btnGetTime.Size = new System.Drawing.Size(80, 25);
            this.btnGetTime.TabIndex = 290;
            this.btnGetTime.Text = "&Read Time";
            this.btnGetTime.Click += new System.EventHandler(this.btnGetTime_Click);
            this.lblHeadDateTime.Location = new System.Drawing.Point(15, 60);
            this.lblHeadDateTime.Name = "lblHeadDateTime";
            this.lblHeadDateTime.Size = new System.Drawing.Size(410, 20);
            this.lblHeadDateTime.TabIndex = 13;
            this.lblSyncDateTime.Location = new System.Drawing.Point(15, 30);
            this.lblSyncDateTime.Name = "lblSyncDateTime";
            this.lblSyncDateTime.Size = new System.Drawing.Size(225, 15);
            this.lblSyncDateTime.TabIndex = 12;
            this.lblSyncDateTime.Text = "Synchronize date/time to PC";
            appearance3.ImageHAlign = Infragistics.Win.HAlign.Center;
            this.btnSyncDateTime.Appearance = appearance3;
            this.btnSyncDateTime.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Office2007RibbonButton;
            this.btnSyncDateTime.Location = new System.Drawing.Point(250, 25);
            this.btnSyncDateTime.Name = "btnSyncDateTime";
            this.btnSyncDateTime.Size = new System.Drawing.Size(80, 25);
            this.btnSyncDateTime.TabIndex = 280;
            this.btnSyncDateTime.Text = "&Sync";
            this.btnSyncDateTime.Click += new System.EventHandler(this.btnSyncDateTime_Click);
            this.groupBox6.Controls.Add((System.Windows.Forms.Control)this.btnEnableBuzzer);
            this.groupBox6.Location = new System.Drawing.Point(5, 125);
            this.groupBox6.Name = "groupBox6";
            this.groupBox6.Size = new System.Drawing.Size(455, 50);
            this.groupBox6.TabIndex = 0;
            this.groupBox6.TabStop = false;
            this.btnEnableBuzzer.Location = new System.Drawing.Point(10, 20);
            this.btnEnableBuzzer.Name = "btnEnableBuzzer";
            this.btnEnableBuzzer.Size = new System.Drawing.Size(240, 20);
            this.btnEnableBuzzer.TabIndex = 260;
            this.btnEnableBuzzer.Text = "Enable buzzer";
            this.btnEnableBuzzer.CheckedChanged += new System.EventHandler(this.btnEnableBuzzer_CheckedChanged);
            this.ultraTabPageControlRs232.Controls.Add((System.Windows.Forms.Control)this.groupBox8);
            this.ultraTabPageControlRs232.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabPageControlRs232.Name = "ultraTabPageControlRs232";
            this.ultraTabPageControlRs232.Size = new System.Drawing.Size(558, 386);
            this.groupBox8.Controls.Add((System.Windows.Forms.Control)this.labelRsInfo);
            this.groupBox8.Controls.Add((System.Windows.Forms.Control)this.ultraCheckRsBdFast);
            this.groupBox8.Controls.Add((System.Windows.Forms.Control)this.ultraCheckPortRs232);
            this.groupBox8.Controls.Add((System.Windows.Forms.Control)this.ultraCheckEditorEnableRs232);
            this.groupBox8.Controls.Add((System.Windows.Forms.Control)this.numericUpDowRs232);
            this.groupBox8.Location = new System.Drawing.Point(5, 20);
            this.groupBox8.Name = "groupBox8";
            this.groupBox8.Size = new System.Drawing.Size(455, 141);
            this.groupBox8.TabIndex = 1;
            this.groupBox8.TabStop = false;
            this.labelRsInfo.AutoEllipsis = true;
            this.labelRsInfo.AutoSize = true;
            this.labelRsInfo.ForeColor = System.Drawing.Color.Red;
            this.labelRsInfo.Location = new System.Drawing.Point(44, 100);
            this.labelRsInfo.MaximumSize = new System.Drawing.Size(390, 0);
            this.labelRsInfo.Name = "labelRsInfo";
            this.labelRsInfo.Size = new System.Drawing.Size(16, 13);
            this.labelRsInfo.TabIndex = 2;
            this.labelRsInfo.Text = "...";
            this.ultraCheckRsBdFast.Location = new System.Drawing.Point(27, 79);
            this.ultraCheckRsBdFast.Name = "ultraCheckRsBdFast";
            this.ultraCheckRsBdFast.Size = new System.Drawing.Size(273, 24);
            this.ultraCheckRsBdFast.TabIndex = 5;
            this.ultraCheckRsBdFast.Text = "Use RS232 Fast";
            this.ultraCheckRsBdFast.CheckedChanged += new System.EventHandler(this.ultraCheckRsBdFast_CheckedChanged);
            this.ultraCheckPortRs232.Location = new System.Drawing.Point(27, 49);
            this.ultraCheckPortRs232.Name = "ultraCheckPortRs232";
            this.ultraCheckPortRs232.Size = new System.Drawing.Size(273, 24);
            this.ultraCheckPortRs232.TabIndex = 3;
            this.ultraCheckPortRs232.Text = "Use specific Port:";
            this.ultraCheckPortRs232.CheckedChanged += new System.EventHandler(this.ultraCheckPortRs232_CheckedChanged);
            this.ultraCheckEditorEnableRs232.Location = new System.Drawing.Point(10, 20);
            this.ultraCheckEditorEnableRs232.Name = "ultraCheckEditorEnableRs232";
            this.ultraCheckEditorEnableRs232.Size = new System.Drawing.Size(439, 24);
            this.ultraCheckEditorEnableRs232.TabIndex = 2;
            this.ultraCheckEditorEnableRs232.Text = "Enable RS232";
            this.ultraCheckEditorEnableRs232.CheckedChanged += new System.EventHandler(this.ultraCheckEditorEnableRs232_CheckedChanged);
            this.numericUpDowRs232.Location = new System.Drawing.Point(301, 52);
            this.numericUpDowRs232.Maximum = new decimal(new int[] {
            255,
            0,
            0,
            0});
            this.numericUpDowRs232.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDowRs232.Name = "numericUpDowRs232";
            this.numericUpDowRs232.Size = new System.Drawing.Size(40, 20);
            this.numericUpDowRs232.TabIndex = 4;
            this.numericUpDowRs232.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDowRs232.ValueChanged += new System.EventHandler(this.numericUpDowRs232_ValueChanged);
            this.ultraTabPageControl6.Controls.Add((System.Windows.Forms.Control)this.labelMeasureUnitExclude);
            this.ultraTabPageControl6.Controls.Add((System.Windows.Forms.Control)this.ultraCheckEditor1);
            this.ultraTabPageControl6.Controls.Add((System.Windows.Forms.Control)this.ultraCheckEditor2);
            this.ultraTabPageControl6.Controls.Add((System.Windows.Forms.Control)this.groupBox9);
            this.ultraTabPageControl6.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabPageControl6.Name = "ultraTabPageControl6";
            this.ultraTabPageControl6.Size = new System.Drawing.Size(558, 386);
            this.labelMeasureUnitExclude.AutoEllipsis = true;
            this.labelMeasureUnitExclude.AutoSize = true;
            this.labelMeasureUnitExclude.Location = new System.Drawing.Point(19, 190);
            this.labelMeasureUnitExclude.MaximumSize = new System.Drawing.Size(390, 0);
            this.labelMeasureUnitExclude.Name = "labelMeasureUnitExclude";
            this.labelMeasureUnitExclude.Size = new System.Drawing.Size(48, 13);
            this.labelMeasureUnitExclude.TabIndex = 7;
            this.labelMeasureUnitExclude.Text = "Exclude:";
            this.labelMeasureUnitExclude.Visible = false;
            this.ultraCheckEditor1.Location = new System.Drawing.Point(81, 234);
            this.ultraCheckEditor1.Name = "ultraCheckEditor1";
            this.ultraCheckEditor1.Size = new System.Drawing.Size(273, 24);
            this.ultraCheckEditor1.TabIndex = 8;
            this.ultraCheckEditor1.Text = "BELVALIX1120";
            this.ultraCheckEditor1.Visible = false;
            this.ultraCheckEditor2.Location = new System.Drawing.Point(82, 206);
            this.ultraCheckEditor2.Name = "ultraCheckEditor2";
            this.ultraCheckEditor2.Size = new System.Drawing.Size(273, 24);
            this.ultraCheckEditor2.TabIndex = 6;
            this.ultraCheckEditor2.Text = "BELVALIX 1110";
            this.ultraCheckEditor2.Visible = false;
            this.groupBox9.Controls.Add((System.Windows.Forms.Control)this.ultraCheckEditorMeasureUnit);
            this.groupBox9.Location = new System.Drawing.Point(5, 20);
            this.groupBox9.Name = "groupBox9";
            this.groupBox9.Size = new System.Drawing.Size(455, 58);
            this.groupBox9.TabIndex = 2;
            this.groupBox9.TabStop = false;
            this.ultraCheckEditorMeasureUnit.Location = new System.Drawing.Point(10, 20);
            this.ultraCheckEditorMeasureUnit.Name = "ultraCheckEditorMeasureUnit";
            this.ultraCheckEditorMeasureUnit.Size = new System.Drawing.Size(439, 24);
            this.ultraCheckEditorMeasureUnit.TabIndex = 2;
            this.ultraCheckEditorMeasureUnit.Text = "Measure in %";
            this.ultraCheckEditorMeasureUnit.CheckedChanged += new System.EventHandler(this.ultraCheckEditorMeasureUnit_CheckedChanged);
            this.panel1.Controls.Add((System.Windows.Forms.Control)this.btnCancel);
            this.panel1.Controls.Add((System.Windows.Forms.Control)this.btnOK);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 409);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(562, 35);
            this.panel1.TabIndex = 0;
            appearance4.ImageHAlign = Infragistics.Win.HAlign.Center;
            this.btnCancel.Appearance = appearance4;
            this.btnCancel.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Office2007RibbonButton;
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(380, 5);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(80, 25);
            this.btnCancel.TabIndex = 20;
            this.btnCancel.Text = "&Cancel";
            appearance5.ImageHAlign = Infragistics.Win.HAlign.Center;
            this.btnOK.Appearance = appearance5;
            this.btnOK.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Office2007RibbonButton;
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(280, 5);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(80, 25);
            this.btnOK.TabIndex = 10;
            this.btnOK.Text = "&OK";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            this.ultraTabControl1.Controls.Add((System.Windows.Forms.Control)this.ultraTabSharedControlsPage1);
            this.ultraTabControl1.Controls.Add((System.Windows.Forms.Control)this.ultraTabPageControl1);
            this.ultraTabControl1.Controls.Add((System.Windows.Forms.Control)this.ultraTabPageControl2);
            this.ultraTabControl1.Controls.Add((System.Windows.Forms.Control)this.ultraTabPageControl3);
            this.ultraTabControl1.Controls.Add((System.Windows.Forms.Control)this.ultraTabPageControl4);
            this.ultraTabControl1.Controls.Add((System.Windows.Forms.Control)this.ultraTabPageControl5);
            this.ultraTabControl1.Controls.Add((System.Windows.Forms.Control)this.ultraTabPageControlRs232);
            this.ultraTabControl1.Controls.Add((System.Windows.Forms.Control)this.ultraTabPageControl6);
            this.ultraTabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ultraTabControl1.FlatMode = true;
            this.ultraTabControl1.Location = new System.Drawing.Point(0, 0);
            this.ultraTabControl1.Name = "ultraTabControl1";
            this.ultraTabControl1.SharedControlsPage = this.ultraTabSharedControlsPage1;
            this.ultraTabControl1.Size = new System.Drawing.Size(562, 409);
            this.ultraTabControl1.Style = Infragistics.Win.UltraWinTabControl.UltraTabControlStyle.VisualStudio2005;
            this.ultraTabControl1.TabIndex = 30;
            ultraTab1.TabPage = this.ultraTabPageControl4;
            ultraTab1.Text = "Active Project";
            ultraTab2.TabPage = this.ultraTabPageControl1;
            ultraTab2.Text = "Current Head";
            ultraTab3.TabPage = this.ultraTabPageControl2;
            ultraTab3.Text = "Language";
            ultraTab4.TabPage = this.ultraTabPageControl3;
            ultraTab4.Text = "General";
            ultraTab6.TabPage = this.ultraTabPageControl5;
            ultraTab6.Text = "Advanced";
            ultraTab5.TabPage = this.ultraTabPageControlRs232;
            ultraTab5.Text = "RS232";
            ultraTab7.TabPage = this.ultraTabPageControl6;
            ultraTab7.Text = "Measure Unit";
            this.ultraTabControl1.Tabs.AddRange(new Infragistics.Win.UltraWinTabControl.UltraTab[] {
            ultraTab1,
            ultraTab2,
            ultraTab3,
            ultraTab4,
            ultraTab6,
            ultraTab5,
            ultraTab7});
            this.ultraTabSharedControlsPage1.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabSharedControlsPage1.Name = "ultraTabSharedControlsPage1";
            this.ultraTabSharedControlsPage1.Size = new System.Drawing.Size(558, 386);
            this.AcceptButton = this.btnOK;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(562, 444);
            this.Controls.Add((System.Windows.Forms.Control)this.ultraTabControl1);
            this.Controls.Add((System.Windows.Forms.Control)this.panel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "lorsaTecSettingsDlg";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Settings";
            this.ultraTabPageControl4.ResumeLayout(false);
            this.groupBox5.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.txtProjectCreated)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtProjectPath)).EndInit();
            this.groupBox4.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.txtProjectDescription)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtProjectName)).EndInit();
            this.ultraTabPageControl1.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.txtCustomerName)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ctlFriendly)).EndInit();
            this.ultraTabPageControl2.ResumeLayout(false);
            this.groupBox3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.cmbLanguage)).EndInit();
            this.ultraTabPageControl3.ResumeLayout(false);
            this.grpConstraints.ResumeLayout(false);
            this.grpConstraints.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtGraphShowMax)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ctlMaxDbEntries)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ctlMaxMeas)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ctlMaxHeads)).EndInit();
            this.grpGraph.ResumeLayout(false);
            this.grpGraph.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ctlDynGraphA1Min)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ctlDynGraphA1Max)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ctlDynGraphA2Min)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ctlDynGraphA2Max)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ctlDynGraphA3Min)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ctlDynGraphA3Max)).EndInit();
            this.ultraTabPageControl5.ResumeLayout(false);
            this.groupBox7.ResumeLayout(false);
            this.groupBox6.ResumeLayout(false);
            this.ultraTabPageControlRs232.ResumeLayout(false);
            this.groupBox8.ResumeLayout(false);
            this.groupBox8.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDowRs232)).EndInit();
            this.ultraTabPageControl6.ResumeLayout(false);
            this.ultraTabPageControl6.PerformLayout();
            this.groupBox9.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ultraTabControl1)).EndInit();
            this.ultraTabControl1.ResumeLayout(false);
            this.ResumeLayout(false);
        }


        /// <summary>
        /// Applies localized texts and shows only the angle controls the head supports. It is safe
        /// to call repeatedly.
        /// </summary>
        private void SetLanguaue()
        {

            // Each GetText call takes a key and a fallback text. The fallback appears when the
            // culture has no entry for the key.
            this.Text = mobjCulture.GetText("lbl_203006","Settings");
            // ------------------ evaluate labels -------
            this.ultraTabControl1.Tabs[0].Text = mobjCulture.GetText("lbl_203004","Active Project");
			// The indexes follow the AddRange order: 0 Project, 1 Head, 2 Language, 3 General, 4
			// Advanced, 5 RS-232, 6 Measure Unit.
			this.ultraTabControl1.Tabs[1].Text = mobjCulture.GetText("lbl_203001","Current Head");
			this.ultraTabControl1.Tabs[2].Text = mobjCulture.GetText("lbl_203002","Language");
			this.ultraTabControl1.Tabs[3].Text = mobjCulture.GetText("lbl_203003","General");
			this.ultraTabControl1.Tabs[4].Text = mobjCulture.GetText("lbl_203005","Advanced");
			this.ultraTabControl1.Tabs[5].Text = mobjCulture.GetText("lbl_203007","RS-232");
			this.ultraTabControl1.Tabs[6].Text = mobjCulture.GetText("lbl_203008","Measure Unit");
			this.lblFriendly.Text = mobjCulture.GetText("lbl_203001_1","Name");
			this.lblCustomerName.Text = mobjCulture.GetText("lbl_203001_4","Friendly name");
			this.btnAutoCalib.Text = mobjCulture.GetText("lbl_203001_2","Automatic calibration if head on standard");
			this.btnShowFavorite.Text = mobjCulture.GetText("lbl_203001_3","Show favorite angle");
			this.lblLanguage.Text = mobjCulture.GetText("lbl_203002","Language");
			this.lblMaxHeads.Text = mobjCulture.GetText("lbl_203003_1","Max. heads");
			this.lblMaxMeas.Text = mobjCulture.GetText("lbl_203003_2","Max. Measurements");
			this.lblMaxDbEntries.Text =mobjCulture.GetText("lbl_203003_4","Max. DB entries");
			// The group captions get an empty fallback, so they stay blank if the culture has no
			// entry.
			this.grpConstraints.Text = mobjCulture.GetText("lbl_203003_5","");
			this.grpGraph.Text = mobjCulture.GetText("lbl_203003_6","");
			this.lblGraphShowMax.Text = mobjCulture.GetText("lbl_203003_7","");
			this.lblDynGraphAngleText.Text = mobjCulture.GetText("lbl_203003_3","Dynamic graph size");
			this.lblDynGraphMax.Text = mobjCulture.GetText("lbl_203003_8","Maximum Value");
			this.lblDynGraphMin.Text = mobjCulture.GetText("lbl_203003_9","Minimum Value");
			this.lblProjectName.Text = mobjCulture.GetText("lbl_203010","Name");
			this.lblProjectDescription.Text = mobjCulture.GetText("lbl_203011","Description");
			this.lblProjectPath.Text = mobjCulture.GetText("lbl_203012","Path");
			this.lblProjectCreated.Text = mobjCulture.GetText("lbl_203013","Date");
			this.btnEnableBuzzer.Text = mobjCulture.GetText("lbl_203014","Enable Buzzer");
			this.lblSyncDateTime.Text = mobjCulture.GetText("lbl_203016","Synchronize date/time to PC");
			this.btnSyncDateTime.Text = mobjCulture.GetText("lbl_203017","&Sync");
            this.btnGetTime.Text = mobjCulture.GetText("lbl_203018","&Read Time");
            this.btnOK.Text = mobjCulture.GetText("lbl_203019","&OK");
            this.btnCancel.Text = mobjCulture.GetText("lbl_203020","&Cancel");

			if (this.mobjHead != null)
			{
				// AnglesBin is a bit mask: bit 0 is A1, bit 1 is A2, bit 2 is A3. For example, 5
				// (binary 101) shows A1 and A3 and hides A2.
				if ((this.mobjHead.AnglesBin & 1) == 1)
				{
					ctlDynGraphA1Max.Visible = true;
					ctlDynGraphA1Min.Visible = true;
					chkDynGraphA1.Visible = true;
					// The checkbox caption comes from the head's angle name, not from the culture,
					// so it does not change with the language.
					this.chkDynGraphA1.Text = this.mobjHead.A1.AngleName; 
				}
				else
				{
					ctlDynGraphA1Max.Visible = false;
					ctlDynGraphA1Min.Visible = false;
					chkDynGraphA1.Visible = false;
				}
				if  ((this.mobjHead.AnglesBin & 2) == 2 )
				{
					ctlDynGraphA2Max.Visible = true;
					ctlDynGraphA2Min.Visible = true;
					chkDynGraphA2.Visible = true;
					this.chkDynGraphA2.Text = this.mobjHead.A2.AngleName; 
				}
				else
				{
					ctlDynGraphA2Max.Visible = false;
					ctlDynGraphA2Min.Visible = false;
					chkDynGraphA2.Visible = false;
				}
				if ( (this.mobjHead.AnglesBin & 4) == 4)
				{
					ctlDynGraphA3Max.Visible = true;
					ctlDynGraphA3Min.Visible = true;
					chkDynGraphA3.Visible = true;
					this.chkDynGraphA3.Text = this.mobjHead.A3.AngleName; 
				}
				else
				{
					ctlDynGraphA3Max.Visible = false;
					ctlDynGraphA3Min.Visible = false;
					chkDynGraphA3.Visible = false;
				}                        
			}
			else
			{
					// With no head, all nine angle controls are hidden. The General tab then shows
					// only the count limits.
					ctlDynGraphA1Max.Visible = false;
					ctlDynGraphA1Min.Visible = false;
					chkDynGraphA1.Visible = false;
					ctlDynGraphA2Max.Visible = false;
					ctlDynGraphA2Min.Visible = false;
					chkDynGraphA2.Visible = false;
					ctlDynGraphA3Max.Visible = false;
					ctlDynGraphA3Min.Visible = false;
					chkDynGraphA3.Visible = false;
			}

            // The RS-232 texts are set even when that tab is hidden, so they are correct whenever
            // it is visible.
            ultraCheckEditorEnableRs232.Text = mobjCulture.GetText("lbl_203007_1", "Enable RS-232 device detection");
            ultraCheckPortRs232.Text = mobjCulture.GetText("lbl_203007_2", "Use the specific COM port:");
            ultraCheckRsBdFast.Text = mobjCulture.GetText("lbl_203007_3", "Use RS-232 fast");
            labelRsInfo.Text = mobjCulture.GetText("lbl_203007_4", "The program needs to be closed and started new if the RS-232 fast setting is changed.");
            // The measure-unit text is fetched under its own key and formatted on the next line.
            string tabHeaderMeasureUnit = mobjCulture.GetText("lbl_203008_1", "Measure Unit");
            // The localized text is used as a format string with "%" as {0}. A text without {0} is
            // shown unchanged.
            ultraCheckEditorMeasureUnit.Text = string.Format(tabHeaderMeasureUnit, "%");

        }
		
		#endregion COMPONENT INITIALIZATION

		
        
        #region D I A L O G   I N I T I A L I Z A T I O N
		/// <summary>
		/// Sets tab availability from the project and the head's device version. Tabs hidden here
		/// stay hidden for the life of the dialog.
		/// </summary>
		private void InitializeDialog()
		{
            // A null project also leaves the project fields empty, because UpdProjectTab fills
            // nothing in that case.
            if (this.mobjProject == null)
			{
				// Without a project, the General and Active Project tabs are disabled.
				this.ultraTabPageControl3.Enabled = false;
                this.ultraTabPageControl4.Enabled = false;
			}
			// With no head, nothing here changes. The Upd methods disable the affected tabs
			// instead.
			if (this.mobjHead != null)
			{
				// Head settings can only be edited while the head is attached.
				this.ultraTabPageControl1.Enabled = this.mobjHead.Attached;
				// empty for general motherboard
				if (this.mobjHead.USBDevice != null)
				{
					// Only an exact match to 0x1110 shows the Advanced tab. Every other version
					// hides it.
					if (this.mobjHead.USBDevice.VersionID == cVersionId1110)
					{
						// The Advanced tab (buzzer, clock) is offered only for version 0x1110.
						this.ultraTabPageControl5.Tab.Visible = true;
						// The Advanced tab is visible for a detached 0x1110 head but cannot be
						// used.
						this.ultraTabPageControl5.Enabled = this.mobjHead.Attached;
					}
					else
					{
						this.ultraTabPageControl5.Tab.Visible = false;
					}

                    // The RS232 tab is shown only for version 0x1120.
                    if (this.mobjHead.USBDevice.VersionID == cVersionId1120)
                        this.ultraTabPageControlRs232.Tab.Visible = true;
                    else
                        this.ultraTabPageControlRs232.Tab.Visible = false;

                    // The measure-unit tab is hidden only for version 0x1130. It is enabled only
                    // while the head is attached.
                    ultraTabPageControl6.Tab.Visible = (this.mobjHead.USBDevice.VersionID != cVersionId1130);
                    // This enables the tab header, while the null-head path in UpdMeasureUnit
                    // disables the page control itself.
                    ultraTabPageControl6.Tab.Enabled = mobjHead.Attached;
				}
				else
				{
					// With no USB device, the Advanced tab is hidden and the measure-unit tab is
					// disabled. The RS232 tab keeps its designer visibility.
					this.ultraTabPageControl5.Tab.Visible = false;
                    ultraTabPageControl6.Tab.Enabled = false;
				}

			}

			
		}
		#endregion D I A L O G   I N I T I A L I Z A T I O N

		#region PROJECT TAB
		/// <summary>
		/// Fills the read-only project fields. With no project they are disabled and left empty.
		/// </summary>
		private void UpdProjectTab()
		{
			// The four fields are read-only except the description, which is editable up to 500
			// characters.
			if (this.mobjProject != null)
			{
                this.txtProjectName.Text = this.mobjProject.General.Name;
                this.txtProjectDescription.Text = this.mobjProject.General.Description;
                this.txtProjectPath.Text = this.mobjProject.General.Path;
                this.txtProjectCreated.Text = this.mobjProject.General.DateCreated;
			}
			else
			{
                // Disabled fields stay empty, because no text is assigned in this branch.
                this.txtProjectName.Enabled = false;
                this.txtProjectDescription.Enabled = false;
                this.txtProjectPath.Enabled = false;
                this.txtProjectCreated.Enabled = false;
			}
		}

        /// <summary>
        /// Writes the description into the project at once. It is persisted only by SaveData in
        /// btnOK_Click.
        /// </summary>
        private void txtProjectDescription_ValueChanged(object sender, EventArgs e)
        {
            // mobjProject must be non-null here. UpdProjectTab disables this field when there is
            // no project. Filling the field in UpdProjectTab also runs this handler, which writes
            // the same text back.
            this.mobjProject.General.Description = this.txtProjectDescription.Text;
        }


        #endregion PROJECT TAB
        #region CURRENT HEAD TAB
        /// <summary>
        /// dir true copies the controls into the head; false fills the controls from the head.
        /// </summary>
        private void UpdCurrHeadTab(bool dir)
        {
            // A null head disables the tab and returns for both directions, so OK writes nothing
            // into any head.
            if (this.mobjHead == null)
            {
                this.ultraTabPageControl1.Enabled = false;
                return;
            }
            if (dir)
            {
                // The old name is compared before it is overwritten below. Otherwise the flag
                // could never be set.
                if (this.mobjHead.FriendlyName != this.ctlFriendly.Text)
                    this.m_blHeadNameChanged = true;
                // The customer name is written through CustomerFlash only when it differs from the
                // current value.
                if (this.mobjHead.Customer != this.txtCustomerName.Text)
                    this.mobjHead.CustomerFlash = this.txtCustomerName.Text;
                // FriendlyName is assigned unconditionally; the changed flag is set just above,
                // before the old value is overwritten.
                this.mobjHead.FriendlyName = this.ctlFriendly.Text;
                // IgnoreStd is the inverse of the checkbox: checked auto-calibration means
                // IgnoreStd is false.
                this.mobjHead.IgnoreStd = !this.btnAutoCalib.Checked;
                this.mobjHead.ShowFavorite = this.btnShowFavorite.Checked;
            }
            else
            {
                this.ctlFriendly.Text = this.mobjHead.FriendlyName;
                this.txtCustomerName.Text = this.mobjHead.Customer;
                // Setting Checked here can fire btnAutoCalib_CheckedChanged, which writes the same
                // value back into the head.
                this.btnAutoCalib.Checked = !this.mobjHead.IgnoreStd;
                this.btnShowFavorite.Checked = this.mobjHead.ShowFavorite;
                // Editing controls follow the attach state, so a detached head shows values that
                // cannot be changed.
                this.LockCtrls(this.mobjHead.Attached);
            }
        }

		/// <summary>
		/// Control.Focus() asks for input focus and returns whether the control got it. The flag is
		/// therefore set only when the field can take focus, which a disabled or hidden field
		/// cannot.
		/// </summary>
		private void ctlFriendly_TextChanged(object sender, System.EventArgs e)
		{
			if (!this.ctlFriendly.Focus())
				return;
			this.m_blHeadNameChanged = true;
		}

		/// <summary>
		/// Writes straight into the head on every toggle, including the one caused by loading.
		/// Cancel does not revert it.
		/// </summary>
		private void btnAutoCalib_CheckedChanged(object sender, System.EventArgs e)
		{
			this.mobjHead.IgnoreStd = !this.btnAutoCalib.Checked;
		}

		private void btnShowFavorite_CheckedChanged(object sender, System.EventArgs e)
		{
			 // Like the auto-calibration handler, this writes into the head on every change,
			 // including changes made while loading.
			 this.mobjHead.ShowFavorite = this.btnShowFavorite.Checked ;
		}

		/// <summary>
		/// This only raises the flag. The value itself reaches the head through the CheckedChanged
		/// handler.
		/// </summary>
		private void btnAutoCalib_Click(object sender, System.EventArgs e)
		{
			this.m_blHeadChanged = true;
		
		}

		/// <summary>
		/// This raises the flag and writes ShowFavorite again, which is the same value that
		/// CheckedChanged already wrote.
		/// </summary>
		private void btnShowFavorite_Click(object sender, System.EventArgs e)
		{
			this.m_blHeadChanged = true;
			this.mobjHead.ShowFavorite = this.btnShowFavorite.Checked ;
		}

		/// <summary>
		/// lck true enables the controls. It covers both the head tab and the Advanced tab
		/// controls.
		/// </summary>
		public void LockCtrls( bool lck )
		{
            // Only the enabled state changes. Values and tab visibility stay as they are.
            this.txtCustomerName.Enabled = lck ;
            this.ctlFriendly.Enabled = lck ;
            this.btnAutoCalib.Enabled = lck ;
            this.btnShowFavorite.Enabled = lck ;
            this.btnEnableBuzzer.Enabled = lck ;
            this.btnSyncDateTime.Enabled = lck ;
		}
		#endregion CURRENT HEAD TAB

		#region LANGUAGE TAB
		/// <summary>
		/// Languages is keyed by index strings "0".."Count-1". Entry [1] is the culture code and
		/// entry [2] is the display name. Combo positions must match those keys, which is why items
		/// are only ever appended in key order.
		/// </summary>
		private void UpdLanguageTab(bool dir)
		{
			// dir is not used. Each call appends every language name again, so a second call would
			// duplicate the combo items.
			string[] language = null;

			for(int i=0; i<this.mobjCulture.Languages.Count;i++)
			{
				// Languages is looked up by the index as a string, and each entry is cast to a
				// string array.
				language = (string[])this.mobjCulture.Languages[i.ToString()];
				this.cmbLanguage.Items.Add(language[2]);
			}
			for (int i=0;i < this.mobjCulture.Languages.Count;i++)
			{
				language = (string[])this.mobjCulture.Languages[i.ToString()];
				// If no entry matches the current culture, nothing is selected.
				if (this.mobjCulture.Culture == language[1] )
				{
					// The loop does not stop at a match, so if several entries share the current
					// culture, the last one is selected.
					this.cmbLanguage.SelectedIndex = i;
				}
			}
		}

		/// <summary>
		/// A language change takes effect and is saved immediately, independent of OK or Cancel.
		/// Selecting the original language again clears m_blLangueChanged, because the flag
		/// compares against the snapshot.
		/// </summary>
		private void cmbLanguage_ValueChanged(object sender, System.EventArgs e)
		{
			// SelectedIndex is -1 when no item is selected, for example when the typed text
			// matches no entry, and then nothing is changed.
			if (this.cmbLanguage.SelectedIndex < 0)
				return;
			string[] language = (string[])this.mobjCulture.Languages[this.cmbLanguage.SelectedIndex.ToString()];
			// The culture is set first, and the settings store mobjCulture.Culture, which is the
			// value the culture object reports afterwards.
			this.mobjCulture.SetCulture(language[1].ToString());
			this.mobjAppSettings.User.Language = this.mobjCulture.Culture;
			this.mobjAppSettings.SaveData();
			this.m_blLangueChanged = mobjAppSettings.User.Language != mAppSettingsClone.User.Language;
            // The texts are applied again so the open dialog switches language at once.
            this.SetLanguaue();
		}
		#endregion LANGUAGE TAB

		#region GENERAL TAB
		/// <summary>
		/// dir true stores the limits into the settings and the head; false loads them into the
		/// controls.
		/// </summary>
		private void UpdGeneralTab(bool dir)
		{
			if (dir)
			{
				// These values are only assigned here. This method does not save them.
				this.mobjAppSettings.UBound.MaxHeads = System.Convert.ToInt32(this.ctlMaxHeads.Text);
				// MaxHeads, MaxMeasures and GraphShowMeasCount are parsed from the control Text,
				// while MaxDBMeasures is converted from Value.
				this.mobjAppSettings.UBound.MaxMeasures = System.Convert.ToInt32(this.ctlMaxMeas.Text);
				this.mobjAppSettings.UBound.MaxDBMeasures = System.Convert.ToInt32(this.ctlMaxDbEntries.Value);
                this.mobjAppSettings.UBound.GraphShowMeasCount = System.Convert.ToInt32(this.txtGraphShowMax.Text);
                // Angle limits are written for all three angles, even those hidden by AnglesBin.
                if (null != this.mobjHead)
                {
                    // The editors allow 0 to 10000. No rule here keeps a lower limit below its
                    // upper limit.
                    this.mobjHead.A1.UpperLimit = System.Convert.ToInt32(this.ctlDynGraphA1Max.Value);
                    this.mobjHead.A1.LowerLimit = System.Convert.ToInt32(this.ctlDynGraphA1Min.Value);
                    this.mobjHead.A2.UpperLimit = System.Convert.ToInt32(this.ctlDynGraphA2Max.Value);
                    this.mobjHead.A2.LowerLimit = System.Convert.ToInt32(this.ctlDynGraphA2Min.Value);
                    this.mobjHead.A3.UpperLimit = System.Convert.ToInt32(this.ctlDynGraphA3Max.Value);
                    this.mobjHead.A3.LowerLimit = System.Convert.ToInt32(this.ctlDynGraphA3Min.Value);
                    this.mobjHead.A1.DynamicLimits = this.chkDynGraphA1.Checked;
                    this.mobjHead.A2.DynamicLimits = this.chkDynGraphA2.Checked;
                    this.mobjHead.A3.DynamicLimits = this.chkDynGraphA3.Checked;
                }

			}
			else
			{
				// ctlMaxHeads is disabled in the designer, so this value is shown but the user
				// cannot change it. The editor's range is 0 to 10.
				this.ctlMaxHeads.Value = this.mobjAppSettings.UBound.MaxHeads;
				this.ctlMaxMeas.Value = this.mobjAppSettings.UBound.MaxMeasures;
				this.ctlMaxDbEntries.Value = this.mobjAppSettings.UBound.MaxDBMeasures;
				this.txtGraphShowMax.Value = this.mobjAppSettings.UBound.GraphShowMeasCount;
                if (null != this.mobjHead)
                {
                    // The limits are loaded only when there is a head. Otherwise the editors keep
                    // their designer defaults.
                    this.ctlDynGraphA1Max.Value = this.mobjHead.A1.UpperLimit;
                    this.ctlDynGraphA1Min.Value = this.mobjHead.A1.LowerLimit;
                    this.ctlDynGraphA2Max.Value = this.mobjHead.A2.UpperLimit;
                    this.ctlDynGraphA2Min.Value = this.mobjHead.A2.LowerLimit;
                    this.ctlDynGraphA3Max.Value = this.mobjHead.A3.UpperLimit;
                    this.ctlDynGraphA3Min.Value = this.mobjHead.A3.LowerLimit;
                    // A Checked value that becomes true fires the matching handler, which disables
                    // that angle's limit fields. A value that stays false fires nothing, but the
                    // fields are already enabled by default.
                    this.chkDynGraphA1.Checked  = this.mobjHead.A1.DynamicLimits;
                    this.chkDynGraphA2.Checked  = this.mobjHead.A2.DynamicLimits;
                    this.chkDynGraphA3.Checked  = this.mobjHead.A3.DynamicLimits;
                }
			}
		}

		/// <summary>
		/// Like ctlFriendly_TextChanged, the flag is set only when the field can take focus.
		/// </summary>
		private void ctlMaxDbEntries_TextChanged(object sender, System.EventArgs e)
		{
			if (!this.ctlMaxDbEntries.Focus())
				return;
			this.m_blGeneralChanged = true;}

		
		/// <summary>
		/// With dynamic limits on, the fixed min/max fields for that angle are disabled.
		/// </summary>
		private void chkDynGraphA1_CheckedChanged(object sender, System.EventArgs e)
		{
			// This changes only Enabled. Visibility is set separately in SetLanguaue from
			// AnglesBin.
			if (this.chkDynGraphA1.Checked)
			{
				this.ctlDynGraphA1Max.Enabled = false;
				this.ctlDynGraphA1Min.Enabled = false;
			}
			else
			{
				this.ctlDynGraphA1Max.Enabled = true;
				this.ctlDynGraphA1Min.Enabled = true;
			}

		}
		/// <summary>
		/// Same rule for angle A2.
		/// </summary>
		private void chkDynGraphA2_CheckedChanged(object sender, System.EventArgs e)
		{
			if (this.chkDynGraphA2.Checked)
			{
				this.ctlDynGraphA2Max.Enabled = false;
				this.ctlDynGraphA2Min.Enabled = false;
			}
			else
			{
				this.ctlDynGraphA2Max.Enabled = true;
				this.ctlDynGraphA2Min.Enabled = true;
			}
		
		}

		/// <summary>
		/// Same rule for angle A3.
		/// </summary>
		private void chkDynGraphA3_CheckedChanged(object sender, System.EventArgs e)
		{
			if (this.chkDynGraphA3.Checked)
			{
				this.ctlDynGraphA3Max.Enabled = false;
				this.ctlDynGraphA3Min.Enabled = false;
			}
			else
			{
				this.ctlDynGraphA3Max.Enabled = true;
				this.ctlDynGraphA3Min.Enabled = true;
			}
		
		}
		#endregion  GENERAL TAB

		#region ADVANCED TAB
		/// <summary>
		/// Buzzer handling applies only to version 0x1110 devices. For others, dir has no effect.
		/// </summary>
		private void UpdAdvancedTab(bool dir)
		{
			// A null head disables the Advanced page and returns, so OK writes no buzzer value.
			if (this.mobjHead == null )
			{
               this.ultraTabPageControl5.Enabled = false;
				return;
			}
			if  (this.mobjHead.USBDevice != null )
			{
				// Devices with any other version skip both directions. Their buzzer checkbox keeps
				// its designer state.
				if (this.mobjHead.USBDevice.VersionID == cVersionId1110)	
				{
					if (dir)
					{
						// The buzzer is written through EnableBuzzerFlash only when the checkbox
						// differs from EnableBuzzer.
						if (this.mobjHead.EnableBuzzer != this.btnEnableBuzzer.Checked )
						{
							this.mobjHead.EnableBuzzerFlash = this.btnEnableBuzzer.Checked;
						}
					}
					else
					{
						// The checkbox is loaded from EnableBuzzerFlash.
						this.btnEnableBuzzer.Checked = this.mobjHead.EnableBuzzerFlash;
						// The head and advanced controls are locked again from the attach state,
						// which is the same call UpdCurrHeadTab makes.
						this.LockCtrls(this.mobjHead.Attached);
					}
				}
			}
		}

		/// <summary>
		/// Toggling does nothing by itself. The value reaches the head only through
		/// UpdAdvancedTab(true) when OK is pressed.
		/// </summary>
		private void btnEnableBuzzer_CheckedChanged(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// Sets the head clock to the PC time and then reads it back, so the label shows what the
		/// head reports. If the read leaves dtHead untouched, the 2000-01-01 start value is what
		/// appears.
		/// </summary>
		private void btnSyncDateTime_Click(object sender, System.EventArgs e)
		{
			System.Text.StringBuilder output = new System.Text.StringBuilder("");
			// This start value stays in dtHead unless GetDateTime assigns it.
			System.DateTime dtHead = new System.DateTime(2000,1,1,0,0,0,0);
			System.DateTime dtPC = System.DateTime.Now;
			// The clock is set before it is read, so the label shows the head's value after
			// synchronisation rather than the PC time.
			this.mobjComm.SetDateTime(dtPC);
			this.mobjComm.GetDateTime(ref dtHead);
			// Date and time use the current thread culture's long formats, joined by two spaces.
			output.Append(dtHead.ToLongDateString());
			output.Append("  ");
			output.Append(dtHead.ToLongTimeString());
			this.lblHeadDateTime.Text = output.ToString();
		
		}

		/// <summary>
		/// This reads the clock only, with the same start value and the same display format as the
		/// sync button.
		/// </summary>
		private void btnGetTime_Click(object sender, System.EventArgs e)
		{
			System.Text.StringBuilder output = new System.Text.StringBuilder("");
			System.DateTime dtHead = new System.DateTime(2000,1,1,0,0,0,0);
			this.mobjComm.GetDateTime(ref dtHead ) ;
			output.Append(dtHead.ToLongDateString());
			output.Append("  ");
			output.Append(dtHead.ToLongTimeString());
			this.lblHeadDateTime.Text = output.ToString();
		}
		#endregion AVDANCED TAB


        #region RS-232 Handling

        /// <summary>
        /// Loads the RS-232 state into fields first, because the handlers and UpdateRsData work
        /// from those fields, not the controls.
        /// </summary>
        private void UpdRs232Tab(bool dir)
        {

            // dir is not used. The fields are always loaded from the stored settings.
            mIsRs = IsRS232();
            mIsComPort = mobjAppSettings.Devices.RS232Device.IsComPort;
            mComPort = mobjAppSettings.Devices.RS232Device.ComPort;
            // The baud rate is reduced to one of two values: anything from 115200 up becomes
            // 115200, everything else 9600. For example, a stored 19200 maps to 9600, and OK then
            // saves 9600 because it differs.
            mBaudRate = (mobjAppSettings.Devices.RS232Device.BaudRate >= 115200) ? 115200 : 9600;

            ultraCheckEditorEnableRs232.Checked = mIsRs;
            ultraCheckPortRs232.Checked = mIsComPort;
            // NumericUpDown accepts only its 1 to 255 range and throws for a stored port outside
            // it.
            numericUpDowRs232.Value = mComPort;
            // The checkbox uses the same 115200 threshold as mBaudRate. Setting these Checked
            // values can fire the handlers, which write matching values back into the fields.
            ultraCheckRsBdFast.Checked = (mobjAppSettings.Devices.RS232Device.BaudRate >= 115200);
            // This makes the enabled states of the sub-controls match the loaded fields.
            UpdateRsEnable();
        }

        /// <summary>
        /// RS-232 counts as enabled when any entry of DeviceDetectionMode equals cModeRs. An empty
        /// array gives false.
        /// </summary>
        private bool IsRS232()
        {
           
            // The loop stops at the first match. For example, modes {2, 1} return true at index 1.
            bool result = false;
         
            int length = mobjAppSettings.Devices.Configuration.DeviceDetectionMode.Length;
            for (int i = 0; i < length; i++)
            {
                if (mobjAppSettings.Devices.Configuration.DeviceDetectionMode[i] == cModeRs)
                {
                    result = true;
                    break;
                }
            }
            return result;
        }

        private void ultraCheckEditorEnableRs232_CheckedChanged(object sender, EventArgs e)
        {
            // Every handler updates its field and then refreshes which controls are enabled.
            mIsRs = ultraCheckEditorEnableRs232.Checked;
            UpdateRsEnable();
        }

        private void ultraCheckPortRs232_CheckedChanged(object sender, EventArgs e)
        {
            mIsComPort = ultraCheckPortRs232.Checked;
            UpdateRsEnable();
        }

        private void numericUpDowRs232_ValueChanged(object sender, EventArgs e)
        {
            // The control keeps its value within 1 to 255, so mComPort stays in that range.
            mComPort = (int)numericUpDowRs232.Value;
            UpdateRsEnable();
        }

        /// <summary>
        /// Only changes the field. Per the info label, a changed fast setting takes effect after a
        /// program restart.
        /// </summary>
        private void ultraCheckRsBdFast_CheckedChanged(object sender, EventArgs e)
        {
            // This maps to exactly the two rates UpdRs232Tab uses, so the OK comparison sees
            // either 115200 or 9600.
            mBaudRate = (ultraCheckRsBdFast.Checked) ? 115200 : 9600;
        }

        private void UpdateRsEnable()
        {
            // Re-assigning the current value forces NumericUpDown to re-apply its 1..255 range.
            int value = (int)numericUpDowRs232.Value;  // work around for minmax bug
            numericUpDowRs232.Value = value;


            // When RS-232 is off, the port, fast-rate and info controls are all disabled, but
            // their values are kept.
            ultraCheckPortRs232.Enabled = mIsRs;
            // The port number is editable only when RS-232 and a specific port are both selected.
            numericUpDowRs232.Enabled = mIsRs && mIsComPort;
            ultraCheckRsBdFast.Enabled = mIsRs;
            labelRsInfo.Enabled = mIsRs;

        }

        /// <summary>
        /// Writes the RS-232 fields back into the settings. It saves only if something differs and
        /// sets m_blRsChanged for the caller.
        /// </summary>
        private void UpdateRsData()
        {
            // changed decides whether SaveData runs. m_blRsChanged keeps the result for the caller
            // after the dialog closes.
            bool changed = false;

            // The enabled states are refreshed before writing, which has no effect on the values
            // compared below.
            UpdateRsEnable();

            // Compares against the stored mode list, so toggling the checkbox on and off again
            // changes nothing.
            if (mIsRs != IsRS232())
            {
                // The mode list is rebuilt as a new array and then assigned back to the settings
                // as a whole.
                int[] newCon = null;
                int lengthOld = mobjAppSettings.Devices.Configuration.DeviceDetectionMode.Length;
               

                if (mIsRs)
                {
                    // Enabling appends cModeRs after the existing modes and keeps their order. For
                    // example, {2} becomes {2, 1}.
                    newCon = new int[lengthOld + 1];
                    for (int i = 0; i < lengthOld; i++)
                    {
                        newCon[i] = mobjAppSettings.Devices.Configuration.DeviceDetectionMode[i];
                    }
                    newCon[lengthOld] = cModeRs;
                }
                else
                {
                    // Removal sizes the new array as length minus one. This relies on cModeRs
                    // appearing exactly once in the list.
                    newCon = new int[lengthOld - 1];
                    // j counts the kept entries. For example, {1, 2} gives a new array of length 1
                    // holding {2}.
                    int j = 0;
                    for (int i = 0; i < lengthOld; i++)
                    {
                        int value = mobjAppSettings.Devices.Configuration.DeviceDetectionMode[i];
                        if (value != cModeRs)
                        {
                            newCon[j] = value;
                            j++;
                        }
                    }
                }
                // The new array replaces the stored one.
                mobjAppSettings.Devices.Configuration.DeviceDetectionMode = newCon;
                m_blRsChanged = changed = true;
            }
            // The port flag, the port number and the baud rate are compared one by one, so only
            // fields that differ are written.
            if (mIsComPort != mobjAppSettings.Devices.RS232Device.IsComPort)
            {
                mobjAppSettings.Devices.RS232Device.IsComPort = mIsComPort;
                m_blRsChanged = changed = true;
            }
            if (mComPort != mobjAppSettings.Devices.RS232Device.ComPort)
            {
                mobjAppSettings.Devices.RS232Device.ComPort = mComPort;
                m_blRsChanged = changed = true;
            }
            if (mBaudRate != mobjAppSettings.Devices.RS232Device.BaudRate)
            {
                mobjAppSettings.Devices.RS232Device.BaudRate = mBaudRate;
                m_blRsChanged = changed = true;
            }
            // The settings are saved at most once, no matter how many of the four checks changed
            // something.
            if (changed)
            {
                this.mobjAppSettings.SaveData();
            }
        }
        #endregion RS-232 Handling

        #region MEASURE UNIT HANDLING
        /// <summary>
        /// The checkbox is loaded only for 0x1110 and 0x1120 devices. Other versions keep its
        /// default state.
        /// </summary>
        private void UpdMeasureUnit(bool dir)
        {
            // A null head disables the page. Unlike the measure-unit tab header in
            // InitializeDialog, this disables the page control itself.
            if (this.mobjHead == null)
            {
                this.ultraTabPageControl6.Enabled = false;
                return;
            }

            if (this.mobjHead.USBDevice != null)
            {
                // Only these two versions load the stored unit. For 0x1130 the tab is hidden in
                // InitializeDialog.
                if (this.mobjHead.USBDevice.VersionID == cVersionId1110 || this.mobjHead.USBDevice.VersionID == cVersionId1120)
                {
                    // Loading a checked state fires the CheckedChanged handler, which writes the
                    // unit and reconfigures the converter.
                    this.ultraCheckEditorMeasureUnit.Checked = (mobjAppSettings.MeasureUnit.Unit == cUnitPercent);
                }
            }
        }

        /// <summary>
        /// The unit is written into the settings and the converter immediately, also while loading.
        /// The flag compares against the snapshot, so returning to the original unit clears it.
        /// </summary>
        private void ultraCheckEditorMeasureUnit_CheckedChanged(object sender, EventArgs e)
        {
            // Any value other than cUnitPercent loads as unchecked. Saving then writes only 0 or
            // 1.
            mobjAppSettings.MeasureUnit.Unit = ultraCheckEditorMeasureUnit.Checked ? cUnitPercent : cUnitDegree;
            if (mobjHead != null)
            {
                // The converter is updated only when there is a head. The settings value changes
                // in either case.
                UnitHelper.Instance.SetConvertion(mobjAppSettings.MeasureUnit.Unit, this.mobjHead);
            }
            this.m_blMeasUnitChanged = (mobjAppSettings.MeasureUnit.Unit != mAppSettingsClone.MeasureUnit.Unit);
        }
        #endregion MEASURE UNIT HANDLING

        #region OK / CANCEL
		/// <summary>
		/// OK copies head, general and advanced values, then saves the project, then the RS-232
		/// data. The dialog then closes through the button's DialogResult.
		/// </summary>
		private void btnOK_Click(object sender, System.EventArgs e)
		{
			// The head values are copied first, then the general limits. The next line depends on
			// those limits already being written.
			this.UpdCurrHeadTab(true);
			this.UpdGeneralTab(true);
			// This is called directly so the flag is based on the GraphShowMeasCount that
			// UpdGeneralTab just stored. For example, with a baseline of 100 and an entry of 200,
			// it becomes true.
			this.txtGraphShowMax_ValueChanged(this, EventArgs.Empty);
			this.UpdAdvancedTab(true); 
			// The project is saved only when one exists. Head and application-settings changes are
			// not saved here.
			if (this.mobjProject != null)
			{
				this.mobjProject.SaveData();
			}
            // This runs last and saves the application settings only if an RS-232 value differs.
            UpdateRsData();
		}

		/// <summary>
		/// This is also wired to the editor's ValueChanged, but then it compares the stored
		/// settings, which change only on OK.
		/// </summary>
		private void txtGraphShowMax_ValueChanged(object sender, EventArgs e)
		{
            // Compares the stored settings value, not the control, against the snapshot.
            this.mblnSetActiveHeadNecessary = (mobjAppSettings.UBound.GraphShowMeasCount != mAppSettingsClone.UBound.GraphShowMeasCount);

		}


        #endregion OK / CANCEL

        #region PROPERTIES
        /// <summary>
        /// Tells the caller whether the active head must be set again after the dialog closes.
        /// </summary>
        public bool SetActiveHeadNecessary
        {
            // This reflects the graph-count comparison made during OK. It stays false if OK was
            // never pressed.
            get
            {
                return this.mblnSetActiveHeadNecessary;
            }
        }
        #endregion PROPERTIES

    }
}
