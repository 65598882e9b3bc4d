namespace RaldaZa {
    using System;
    using System.ComponentModel;
    using System.Linq;
    using System.Windows.Forms;
    
    using DordaVik;
    using ZenviNex;
    using DallaLio;
    
    
    using Microsoft.VisualBasic;

    public partial class GTMain : System.Windows.Forms.Form {

        private const string ClassCode = "200";

        public const string cUnitSquareBracket = "[{0}]";

        private ZenviNex.lorsaTecAppSettings mobjAppSettings;

        private ZenviNex.lorsaTecHeads mobjHeads;

        private ZenviNex.lorsaTecDataBase mobjDB;

        private DordaVik.lorsaTecMsrManager mobjMsrMng;

        private DordaVik.lorsaTecCulture mobjCulture;

        private DordaVik.lorsaTecCommunication mobjUSBComm;

        private ZenviNex.lorsaTecHead mobjActiveHead;

        private ZenviNex.lorsaTecProject mobjActiveProject;

        private DordaVik.lorsaTecExceptionHandler mobjExceptionHandler;

        private DordaVik.lorsaTecBase mobjBase;

        private DordaVik.lorsaTecStatusManager mobjStatusManager;

        private DordaVik.lorsaTecHelperTools mobjTools;

        private DallaLio.lorsaTecStartPage lorsaTecStartPage1;

        private bool mblnA1ShowUpperLowerRange;

        private bool mblnA2ShowUpperLowerRange;

        private bool mblnA3ShowUpperLowerRange;

        private bool mblnSoftwareGUILocked;

        private static lorsaTecSplashScreen mdlgSplash;

        private bool mblnCalibrationWizardIsOpen;

        private bool mblnProjectIsLoaded;

        private Infragistics.Win.UltraWinToolbars.ListTool mobjMRUOpenList;

        private string mstrReadHeadWaitText;

        private string mstrPleaseWaitText;

        private bool mblnIgnoreChecks;

        private bool mblnFormIsLoading = true;

        private string mstrOpenGTFromProjectFilePath = "";

        private string mstrStandardCustomText = "";

        private string mstrStandardFactoryText = "";

        private string mstrIsOnStandardNoText = "";

        private string mstrIsOnStandardYesText = "";

        private string mstrStatusBarReadyText = "";

        private string mstrStatusBarMeasureText = "";

        private string mstrDeleteMeasurementsQuestionText = "";

        private string mstrExpiresNeverText = "";

        private string mstrGeometryText = "";

        private string mstrGlossUnitText = "";

        private System.ComponentModel.IContainer components;
        
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsManager ultraToolbarsManager1;

        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _GTMain_Toolbars_Dock_Area_Left;

        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _GTMain_Toolbars_Dock_Area_Right;

        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _GTMain_Toolbars_Dock_Area_Top;

        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _GTMain_Toolbars_Dock_Area_Bottom;

        private System.Windows.Forms.ImageList imlMain;

        private Infragistics.Win.UltraWinDock.UltraDockManager ultraDockManager1;

        private Infragistics.Win.UltraWinDock.UnpinnedTabArea _GTMainUnpinnedTabAreaLeft;

        private Infragistics.Win.UltraWinDock.UnpinnedTabArea _GTMainUnpinnedTabAreaRight;

        private Infragistics.Win.UltraWinDock.UnpinnedTabArea _GTMainUnpinnedTabAreaTop;

        private Infragistics.Win.UltraWinDock.UnpinnedTabArea _GTMainUnpinnedTabAreaBottom;

        private Infragistics.Win.UltraWinDock.AutoHideControl _GTMainAutoHideControl;

        private System.Windows.Forms.Panel pnlHeadsTree;

        private Infragistics.Win.UltraWinDock.DockableWindow dockableWindow1;
        
        private Infragistics.Win.UltraWinDock.DockableWindow dockableWindow2;
        
        private System.Windows.Forms.Panel pnlCurrentHead;

        private Infragistics.Win.UltraWinDock.DockableWindow dockableWindow4;
                
        private System.Windows.Forms.ImageList imlTree;
        
        private System.Windows.Forms.Panel Measurement;
        
        private System.Windows.Forms.Panel Angles;

        private Infragistics.Win.Misc.UltraLabel ctlName;

        private Infragistics.Win.Misc.UltraLabel lblStandard;

        private Infragistics.Win.UltraWinDock.WindowDockingArea windowDockingArea1;

        private Infragistics.Win.UltraWinDock.WindowDockingArea windowDockingArea5;

        private System.Windows.Forms.RadioButton btnMeassurements;

        private Infragistics.Win.Misc.UltraLabel lblName;

        private Infragistics.Win.Misc.UltraLabel lblAngles;

        private Infragistics.Win.Misc.UltraLabel lblSerialNo;

        private Infragistics.Win.Misc.UltraLabel lblType;

        private Infragistics.Win.Misc.UltraLabel lblVersion;

        private Infragistics.Win.Misc.UltraLabel lblFirmware;

        private Infragistics.Win.Misc.UltraLabel lblExpires;

        private Infragistics.Win.UltraWinEditors.UltraComboEditor cmbGroups;

        private Infragistics.Win.UltraWinEditors.UltraCheckEditor btnSaveMeasures;

        private Infragistics.Win.Misc.UltraLabel areSave;

        private System.Windows.Forms.Label ctlMM;

        private System.Windows.Forms.Label lblNumber;

        private System.Windows.Forms.Label lblIntervall;

        private Infragistics.Win.Misc.UltraLabel areMesureMode;

        private Infragistics.Win.UltraWinEditors.UltraCheckEditor ctlAngleA3;

        private Infragistics.Win.UltraWinEditors.UltraCheckEditor ctlAngleA2;

        private Infragistics.Win.UltraWinEditors.UltraCheckEditor ctlAngleA1;

        private Infragistics.Win.Misc.UltraLabel areGeometrie;

        private Infragistics.Win.Misc.UltraLabel ctlCalFactNext;

        private Infragistics.Win.Misc.UltraLabel lblCalFactNext;

        private Infragistics.Win.Misc.UltraLabel ctlCalFactDate;

        private Infragistics.Win.Misc.UltraLabel lblCalFactDate;

        private Infragistics.Win.Misc.UltraLabel ctlCalDate;

        private Infragistics.Win.Misc.UltraLabel ctlCalStandName;

        private Infragistics.Win.Misc.UltraLabel lblCalDate;

        private Infragistics.Win.Misc.UltraLabel ctlCalStandVal;

        private Infragistics.Win.Misc.UltraLabel lblCalStandName;

        private Infragistics.Win.Misc.UltraLabel ctlCalStandard;

        private Infragistics.Win.Misc.UltraLabel lblCalStandardVal;

        private Infragistics.Win.Misc.UltraLabel ctlExpires;

        private Infragistics.Win.Misc.UltraLabel ctlFirmware;

        private Infragistics.Win.Misc.UltraLabel ctlType;

        private Infragistics.Win.Misc.UltraLabel ctlVersion;

        private Infragistics.Win.Misc.UltraLabel ctlSerialNo;

        private Infragistics.Win.Misc.UltraLabel ctlAngles;

        private Infragistics.Win.Misc.UltraLabel areCurrHead;

        private Infragistics.Win.Misc.UltraLabel areCalibration;

        #region Construction and initialization

        public GTMain(string[] args) {
            System.Threading.Thread.CurrentThread.Name = "MainThread";
            mstrOpenGTFromProjectFilePath = (args != null && args.Length > 0) ? args[0] : string.Empty;
            Init1(null);
            mdlgSplash = new lorsaTecSplashScreen();
            mdlgSplash.Show();
            mdlgSplash.SetVersionString(mobjAppSettings.Version);
            InitializeComponent();
            ctlAngleDisp1.AngleDesignator = "A1";
            ctlAngleDisp2.AngleDesignator = "A2";
            ctlAngleDisp3.AngleDesignator = "A3";
            Infragistics.Win.UltraWinDock.DockableGroupPane midArea = ultraDockManager1.DockAreas["Mid"];
            ctlAngleDisp1.Pane = (Infragistics.Win.UltraWinDock.DockableControlPane)midArea.Panes["A1"];
            ctlAngleDisp2.Pane = (Infragistics.Win.UltraWinDock.DockableControlPane)midArea.Panes["A2"];
            ctlAngleDisp3.Pane = (Infragistics.Win.UltraWinDock.DockableControlPane)midArea.Panes["A3"];
            lorsaTecStartPage1 = new DallaLio.lorsaTecStartPage();
            InitializeEvents();
            AddMenuEnrties();
        }

        // Adds the device manual to the "Manuals" popup menu
        private void AddMenuEnrties() {
            Infragistics.Win.UltraWinToolbars.PopupMenuTool[] popupMenus = ultraToolbarsManager1.Tools.OfType<Infragistics.Win.UltraWinToolbars.PopupMenuTool>().ToArray();
            Infragistics.Win.UltraWinToolbars.PopupMenuTool manualsMenu = popupMenus.FirstOrDefault(x => x.Key == "Manuals");
            manualsMenu.Tools.AddTool("HelpBELVALIX1130Manual");
        }

        private void Init1(object obj) {
            mobjBase = new DordaVik.lorsaTecBase();
            mobjBase.InitAppSettings();
            InitializeObjects();
        }

        public void CleanUp() {
            DordaVik.ZEUtility.GlobalCommunication.AllowPollingMaster = false;
            System.Threading.Thread.Sleep(120);
            if (mobjBase != null) {
                mobjBase.CleanUp();
            }
            if (mobjUSBComm != null && mobjUSBComm.GenericIO != null) {
                if (mobjUSBComm.GenericIO.USBCP210xIO != null) {
                    mobjUSBComm.GenericIO.USBCP210xIO.Release();
                }
                if (mobjUSBComm.GenericIO.UsbHidIoV2 != null) {
                    mobjUSBComm.GenericIO.UsbHidIoV2.Release();
                }
            }
        }

        [STAThread]
        static void Main(string[] args) {
            GTMain mainForm = new GTMain(args);
            int retCode = mainForm.mobjBase.CheckAssemblyLoaded();
            if (retCode != 0) {
                MessageBox.Show(mainForm.GetStringFromAssemblyCheck(retCode));
            } else {
                Application.Run(mainForm);
            }
            mainForm.CleanUp();
        }

        private static bool PrevInstance() {
            int processCount = System.Diagnostics.Process.GetProcessesByName(System.Diagnostics.Process.GetCurrentProcess().ProcessName).Length;
            return processCount > 1;
        }

        private string GetStringFromAssemblyCheck(int retCode) {
            string message = "";
            switch (retCode) {
                case 1:
                    message = "This version of GlossTools can only be started once.";
                    break;
                case 2:
                    message = "This version of GlossTools Interface can only be started once.";
                    break;
                case 3:
                    message = "Please close all running GlossTools applications before using the GlossTools Interface";
                    break;
                case 4:
                    message = "Please close all running GlossTools Interface applications before launching GlossTools";
                    break;
            }
            return message;
        }

        private void InitializeMain() {
            mdlgSplash = new lorsaTecSplashScreen();
            mdlgSplash.Show();
            mdlgSplash.ClearVersionString();
            InitializeObjects();
            mdlgSplash.SetVersionString(mobjAppSettings.Version);
            InitializeComponent();
            ctlAngleDisp1.AngleDesignator = "A1";
            ctlAngleDisp2.AngleDesignator = "A2";
            ctlAngleDisp3.AngleDesignator = "A3";
            InitializeEvents();
        }

        private void InitializeEvents() {
            ctlAngleDisp1.DisplayGraph.ChartValueClicked += DisplayGraph1_ChartValueClicked;
            ctlAngleDisp2.DisplayGraph.ChartValueClicked += DisplayGraph2_ChartValueClicked;
            ctlAngleDisp3.DisplayGraph.ChartValueClicked += DisplayGraph3_ChartValueClicked;
            mobjBase.HeadsCollectionChanged += m_cBase_HeadsCollectionChanged;
            mobjMsrMng.MeasurementIsCompleted += mobjMsrMng_MeasurementIsCompleted;
            mobjUSBComm.MeasureRequest += mobjUSBComm_MeasureRequest;
            mobjUSBComm.MeasureRequestBelvalix1130 += mobjUSBComm_MeasureRequestBelvalix1130;
            mobjUSBComm.EventReportScan += mobjUSBComm_EventReportScan;
            mobjUSBComm.EventReportUnit += mobjUSBComm_EventReportUnit;
            mobjUSBComm.EventDisconnected += mobjUSBComm_EventDisconnected;
            mobjUSBComm.IsOnStandard += mobjUSBComm_IsOnStandard;
            mobjStatusManager.StatusReceived += mobjStatusManager_StatusReceived;
            cmbReferenceSelect.ValueChanged += cmbReferenceSelect_ValueChanged;
            ctlIntervall.ValueChanged += ctlIntervall_ValueChanged;
            ctlIntervall.ValidationError += ctlIntervall_ValidationError;
            ctlNumbers.ValueChanged += ctlNumbers_ValueChanged;
            lorsaTecStartPage1.btnNewProject.Click += btnNewProject_Click;
            lorsaTecStartPage1.btnOpenProject.Click += btnOpenProject_Click;
            lorsaTecStartPage1.StartPageMRUListClicked += lorsaTecStartPage1_StartPageMRUListClicked;
        }

        private void InitializeObjects() {
            mobjBase.Init();
            mobjExceptionHandler = DordaVik.ZEUtility.GlobalExceptionHandler;
            mobjAppSettings = DordaVik.ZEUtility.GlobalAppSettings;
            mobjCulture = DordaVik.ZEUtility.GlobalCulture;
            mobjHeads = DordaVik.ZEUtility.GlobalHeads;
            mobjActiveHead = mobjHeads.ActiveHead;
            mobjUSBComm = DordaVik.ZEUtility.GlobalCommunication;
            mobjDB = new ZenviNex.lorsaTecDataBase();
            DordaVik.ZEUtility.GlobalDataBase = mobjDB;
            mobjMsrMng = new DordaVik.lorsaTecMsrManager();
            mobjStatusManager = new DordaVik.lorsaTecStatusManager();
            DordaVik.ZEUtility.GlobalMeasureManager = mobjMsrMng;
            lorsaTecStartPage1 = new DallaLio.lorsaTecStartPage();
        }

        protected override void Dispose(bool disposing) {
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion Construction and initialization


        #region Definitions
#pragma warning disable 67

        private bool mblnIgnoreMeasureButtonClick;

        private bool mblnFormIsClosing;
                
        private System.Windows.Forms.ImageList imlFlags;
        
        private Infragistics.Win.UltraWinEditors.UltraComboEditor cmbAngles;

        private Infragistics.Win.UltraWinTabControl.UltraTabControl ultraTabControl1;

        private Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage ultraTabSharedControlsPage1;

        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl1;

        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl2;

        private DallaLio.lorsaTecAngleDisplay ctlAngleDisp3;
        
        private DallaLio.lorsaTecAngleDisplay ctlAngleDisp2;
        
        private DallaLio.lorsaTecAngleDisplay ctlAngleDisp1;

        private Infragistics.Win.Misc.UltraButton btnMeasure;

        private Infragistics.Win.Misc.UltraButton btnCancelMaes;

        private System.Windows.Forms.RadioButton btnMaxMesures;
        
        private System.Windows.Forms.SaveFileDialog saveFileDialog1;

        private Infragistics.Win.UltraWinGrid.UltraGrid ultraGrid1;
                
        private System.Windows.Forms.Label lblGroupname;
                
        private System.Windows.Forms.Label lblSampleName;
                
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtRemark;

        private System.Windows.Forms.Label lblRemark;
                                
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsManager ContextMenuToolBarManager;

        private Infragistics.Win.Misc.UltraButton btnHeadsTreeRefresh;
                
        private System.Windows.Forms.Panel panel3;

        private Infragistics.Win.UltraWinProgressBar.UltraProgressBar ctlHeadsTreeProgressBar;
                
        private Infragistics.Win.UltraWinTree.UltraTree lstHeadTree;
                                
        private System.Windows.Forms.Splitter splitter1;

        private System.Windows.Forms.Panel pnlHeadInfo;
                
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtSampleName;
                
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkGroupIncrement;
                
        private Infragistics.Win.UltraWinEditors.UltraComboEditor cmbSequence;
                
        private System.Windows.Forms.Label lblSequenceName;
                
        private System.Windows.Forms.GroupBox groupBox1;
                
        private Infragistics.Win.Misc.UltraLabel ctlIsOnStandard;
                
        private Infragistics.Win.Misc.UltraLabel lblIsOnStandard;
                
        private System.Windows.Forms.GroupBox groupBox2;
                
        private System.Windows.Forms.GroupBox groupBox3;
                
        private System.Windows.Forms.RadioButton btnSingle;
                
        private System.Windows.Forms.RadioButton btnContinous;
                
        private System.Windows.Forms.Panel pnlMeasureMode;
                
        private System.Windows.Forms.NumericUpDown numSequenceCount;
                
        private System.Windows.Forms.Label lblSequenceIncrement1;
                
        private System.Windows.Forms.Label lblSequenceIncrement2;

        private DallaLio.lorsaTecDisplayRanges ctlA1DisplayRanges;

        private DallaLio.lorsaTecDisplayRanges ctlA2DisplayRanges;

        private DallaLio.lorsaTecDisplayRanges ctlA3DisplayRanges;

        private Infragistics.Win.UltraWinTabControl.UltraTabControl ultraTabControl2;

        private Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage ultraTabSharedControlsPage2;

        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl3;

        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl4;

        private DallaLio.lorsaTecStatusCol ctlStatusViewer;

        private Infragistics.Win.Misc.UltraLabel lblStatusTitle;
                
        private System.Windows.Forms.Panel pnlReferenceSelect;
                
        private Infragistics.Win.UltraWinEditors.UltraComboEditor cmbReferenceSelect;
                
        private System.Windows.Forms.Label lblReferenceSelect;
        
        private System.Windows.Forms.LinkLabel btnReferenceManage;

        private Infragistics.Win.UltraWinEditors.UltraNumericEditor ctlIntervall;
                
        private Infragistics.Win.UltraWinEditors.UltraNumericEditor ctlNumbers;

        private Infragistics.Win.UltraWinDock.WindowDockingArea windowDockingArea2;

        private Infragistics.Win.UltraWinDock.WindowDockingArea windowDockingArea3;

        private Infragistics.Win.UltraWinDock.DockableWindow dockableWindow3;

        private Infragistics.Win.UltraWinDock.DockableWindow dockableWindow5;

        private Infragistics.Win.UltraWinDock.DockableWindow dockableWindow6;
                                                
        private System.Windows.Forms.Panel panel2;

        private Infragistics.Win.UltraWinDock.WindowDockingArea windowDockingArea6;
                
        private System.Windows.Forms.Panel pnlGroups;

        private Infragistics.Win.UltraWinDock.DockableWindow dockableWindow7;
                
        private Infragistics.Win.Misc.UltraLabel lblSequenceTitle;
                
        private System.Windows.Forms.RadioButton btnDisplayEntireGroup;
                
        private System.Windows.Forms.RadioButton btnDisplaySingleSeq;
                
        private System.Windows.Forms.LinkLabel btnManageGroups;

        private System.Windows.Forms.Label lblSelectGeometry;
                
                
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtGroupNameCopy;
                
        private System.Windows.Forms.LinkLabel btnSequenceShow;

        private Infragistics.Win.UltraWinStatusBar.UltraStatusBar stbMainStatusBar;
        
        private Infragistics.Win.Misc.UltraLabel lblGroupsTitle;
        
        private System.Windows.Forms.GroupBox grpSampleNameAndRemarks;
        
        private System.Windows.Forms.GroupBox grpSaveMeasures;

        private System.Windows.Forms.GroupBox grpSequence;
        
        private System.Windows.Forms.GroupBox groupBox4;
        
        private Infragistics.Win.Misc.UltraLabel lblWait;
        private Label labelAverage;
        
        #endregion //Definitions
    }
}
