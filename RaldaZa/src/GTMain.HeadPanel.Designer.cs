using System;
using System.Drawing;
using System.Windows.Forms;
namespace RaldaZa
{
    public partial class GTMain : System.Windows.Forms.Form
    {
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GTMain));
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance10 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance11 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance12 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance13 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance14 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance15 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance16 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance17 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance18 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance19 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance20 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance21 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance22 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance23 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance24 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance25 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance26 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance27 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance28 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance29 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance30 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance31 = new Infragistics.Win.Appearance();
            this.ultraTabPageControl3 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.pnlCurrentHead = new System.Windows.Forms.Panel();
            this.cmbAngles = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
            this.areCalibration = new Infragistics.Win.Misc.UltraLabel();
            this.imlTree = new System.Windows.Forms.ImageList(this.components);
            this.ctlIsOnStandard = new Infragistics.Win.Misc.UltraLabel();
            this.lblIsOnStandard = new Infragistics.Win.Misc.UltraLabel();
            this.ctlExpires = new Infragistics.Win.Misc.UltraLabel();
            this.lblExpires = new Infragistics.Win.Misc.UltraLabel();
            this.ctlFirmware = new Infragistics.Win.Misc.UltraLabel();
            this.lblFirmware = new Infragistics.Win.Misc.UltraLabel();
            this.ctlVersion = new Infragistics.Win.Misc.UltraLabel();
            this.lblVersion = new Infragistics.Win.Misc.UltraLabel();
            this.ctlSerialNo = new Infragistics.Win.Misc.UltraLabel();
            this.lblSerialNo = new Infragistics.Win.Misc.UltraLabel();
            this.ctlCalFactNext = new Infragistics.Win.Misc.UltraLabel();
            this.lblCalFactNext = new Infragistics.Win.Misc.UltraLabel();
            this.ctlCalFactDate = new Infragistics.Win.Misc.UltraLabel();
            this.lblCalFactDate = new Infragistics.Win.Misc.UltraLabel();
            this.ctlCalDate = new Infragistics.Win.Misc.UltraLabel();
            this.ctlCalStandName = new Infragistics.Win.Misc.UltraLabel();
            this.lblCalDate = new Infragistics.Win.Misc.UltraLabel();
            this.ctlCalStandVal = new Infragistics.Win.Misc.UltraLabel();
            this.lblCalStandName = new Infragistics.Win.Misc.UltraLabel();
            this.ctlCalStandard = new Infragistics.Win.Misc.UltraLabel();
            this.lblCalStandardVal = new Infragistics.Win.Misc.UltraLabel();
            this.lblStandard = new Infragistics.Win.Misc.UltraLabel();
            this.ctlType = new Infragistics.Win.Misc.UltraLabel();
            this.ctlAngles = new Infragistics.Win.Misc.UltraLabel();
            this.ctlName = new Infragistics.Win.Misc.UltraLabel();
            this.areCurrHead = new Infragistics.Win.Misc.UltraLabel();
            this.lblName = new Infragistics.Win.Misc.UltraLabel();
            this.lblAngles = new Infragistics.Win.Misc.UltraLabel();
            this.lblType = new Infragistics.Win.Misc.UltraLabel();
            this.ultraTabPageControl4 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.lblStatusTitle = new Infragistics.Win.Misc.UltraLabel();
            this.ctlStatusViewer = new DallaLio.lorsaTecStatusCol();
            this.pnlHeadsTree = new System.Windows.Forms.Panel();
            this.splitter1 = new System.Windows.Forms.Splitter();
            this.pnlHeadInfo = new System.Windows.Forms.Panel();
            this.ultraTabControl2 = new Infragistics.Win.UltraWinTabControl.UltraTabControl();
            this.ultraTabSharedControlsPage2 = new Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage();
            this.lstHeadTree = new Infragistics.Win.UltraWinTree.UltraTree();
            this.panel3 = new System.Windows.Forms.Panel();
            this.btnHeadsTreeRefresh = new Infragistics.Win.Misc.UltraButton();
            this.ctlHeadsTreeProgressBar = new Infragistics.Win.UltraWinProgressBar.UltraProgressBar();
            this.Measurement = new System.Windows.Forms.Panel();
            this.lblSelectGeometry = new System.Windows.Forms.Label();
            this.ctlNumbers = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
            this.ctlIntervall = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
            this.pnlMeasureMode = new System.Windows.Forms.Panel();
            this.btnSingle = new System.Windows.Forms.RadioButton();
            this.btnContinous = new System.Windows.Forms.RadioButton();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.btnMaxMesures = new System.Windows.Forms.RadioButton();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.ctlMM = new System.Windows.Forms.Label();
            this.lblNumber = new System.Windows.Forms.Label();
            this.lblIntervall = new System.Windows.Forms.Label();
            this.areMesureMode = new Infragistics.Win.Misc.UltraLabel();
            this.ctlAngleA3 = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.ctlAngleA2 = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.ctlAngleA1 = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.areGeometrie = new Infragistics.Win.Misc.UltraLabel();
            this.btnMeassurements = new System.Windows.Forms.RadioButton();
            this.pnlGroups = new System.Windows.Forms.Panel();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.cmbGroups = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
            this.btnManageGroups = new System.Windows.Forms.LinkLabel();
            this.lblGroupname = new System.Windows.Forms.Label();
            this.lblSequenceTitle = new Infragistics.Win.Misc.UltraLabel();
            this.grpSaveMeasures = new System.Windows.Forms.GroupBox();
            this.btnSaveMeasures = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.grpSampleNameAndRemarks = new System.Windows.Forms.GroupBox();
            this.txtSampleName = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.lblRemark = new System.Windows.Forms.Label();
            this.txtRemark = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.lblSampleName = new System.Windows.Forms.Label();
            this.lblGroupsTitle = new Infragistics.Win.Misc.UltraLabel();
            this.areSave = new Infragistics.Win.Misc.UltraLabel();
            this.grpSequence = new System.Windows.Forms.GroupBox();
            this.lblSequenceName = new System.Windows.Forms.Label();
            this.lblSequenceIncrement2 = new System.Windows.Forms.Label();
            this.chkGroupIncrement = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.lblSequenceIncrement1 = new System.Windows.Forms.Label();
            this.btnSequenceShow = new System.Windows.Forms.LinkLabel();
            this.cmbSequence = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
            this.txtGroupNameCopy = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.numSequenceCount = new System.Windows.Forms.NumericUpDown();
            this.btnDisplaySingleSeq = new System.Windows.Forms.RadioButton();
            this.btnDisplayEntireGroup = new System.Windows.Forms.RadioButton();
            this.Angles = new System.Windows.Forms.Panel();
            this.ctlA3DisplayRanges = new DallaLio.lorsaTecDisplayRanges();
            this.ctlA2DisplayRanges = new DallaLio.lorsaTecDisplayRanges();
            this.ctlA1DisplayRanges = new DallaLio.lorsaTecDisplayRanges();
            this.pnlReferenceSelect = new System.Windows.Forms.Panel();
            this.btnReferenceManage = new System.Windows.Forms.LinkLabel();
            this.lblReferenceSelect = new System.Windows.Forms.Label();
            this.cmbReferenceSelect = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
            this.ctlAngleDisp1 = new DallaLio.lorsaTecAngleDisplay();
            this.ctlAngleDisp2 = new DallaLio.lorsaTecAngleDisplay();
            this.ctlAngleDisp3 = new DallaLio.lorsaTecAngleDisplay();
            this.ultraTabPageControl1 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.ultraGrid1 = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this.ultraTabPageControl2 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.imlFlags = new System.Windows.Forms.ImageList(this.components);
            this.ultraToolbarsManager1 = new Infragistics.Win.UltraWinToolbars.UltraToolbarsManager(this.components);
            this.imlMain = new System.Windows.Forms.ImageList(this.components);
            this._GTMain_Toolbars_Dock_Area_Left = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._GTMain_Toolbars_Dock_Area_Right = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._GTMain_Toolbars_Dock_Area_Top = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._GTMain_Toolbars_Dock_Area_Bottom = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this.ultraDockManager1 = new Infragistics.Win.UltraWinDock.UltraDockManager(this.components);
            this._GTMainUnpinnedTabAreaLeft = new Infragistics.Win.UltraWinDock.UnpinnedTabArea();
            this._GTMainUnpinnedTabAreaRight = new Infragistics.Win.UltraWinDock.UnpinnedTabArea();
            this._GTMainUnpinnedTabAreaTop = new Infragistics.Win.UltraWinDock.UnpinnedTabArea();
            this._GTMainUnpinnedTabAreaBottom = new Infragistics.Win.UltraWinDock.UnpinnedTabArea();
            this._GTMainAutoHideControl = new Infragistics.Win.UltraWinDock.AutoHideControl();
            this.dockableWindow1 = new Infragistics.Win.UltraWinDock.DockableWindow();
            this.dockableWindow2 = new Infragistics.Win.UltraWinDock.DockableWindow();
            this.dockableWindow4 = new Infragistics.Win.UltraWinDock.DockableWindow();
            this.windowDockingArea1 = new Infragistics.Win.UltraWinDock.WindowDockingArea();
            this.dockableWindow6 = new Infragistics.Win.UltraWinDock.DockableWindow();
            this.dockableWindow5 = new Infragistics.Win.UltraWinDock.DockableWindow();
            this.dockableWindow3 = new Infragistics.Win.UltraWinDock.DockableWindow();
            this.windowDockingArea5 = new Infragistics.Win.UltraWinDock.WindowDockingArea();
            this.dockableWindow7 = new Infragistics.Win.UltraWinDock.DockableWindow();
            this.ultraTabControl1 = new Infragistics.Win.UltraWinTabControl.UltraTabControl();
            this.ultraTabSharedControlsPage1 = new Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage();
            this.btnCancelMaes = new Infragistics.Win.Misc.UltraButton();
            this.btnMeasure = new Infragistics.Win.Misc.UltraButton();
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.ContextMenuToolBarManager = new Infragistics.Win.UltraWinToolbars.UltraToolbarsManager(this.components);
            this.windowDockingArea2 = new Infragistics.Win.UltraWinDock.WindowDockingArea();
            this.windowDockingArea3 = new Infragistics.Win.UltraWinDock.WindowDockingArea();
            this.panel2 = new System.Windows.Forms.Panel();
            this.labelAverage = new System.Windows.Forms.Label();
            this.windowDockingArea6 = new Infragistics.Win.UltraWinDock.WindowDockingArea();
            this.stbMainStatusBar = new Infragistics.Win.UltraWinStatusBar.UltraStatusBar();
            this.lblWait = new Infragistics.Win.Misc.UltraLabel();
            this.ultraTabPageControl3.SuspendLayout();
            this.pnlCurrentHead.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cmbAngles)).BeginInit();
            this.ultraTabPageControl4.SuspendLayout();
            this.pnlHeadsTree.SuspendLayout();
            this.pnlHeadInfo.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraTabControl2)).BeginInit();
            this.ultraTabControl2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.lstHeadTree)).BeginInit();
            this.panel3.SuspendLayout();
            this.Measurement.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ctlNumbers)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ctlIntervall)).BeginInit();
            this.pnlMeasureMode.SuspendLayout();
            this.pnlGroups.SuspendLayout();
            this.groupBox4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cmbGroups)).BeginInit();
            this.grpSaveMeasures.SuspendLayout();
            this.grpSampleNameAndRemarks.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtSampleName)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtRemark)).BeginInit();
            this.grpSequence.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cmbSequence)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtGroupNameCopy)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numSequenceCount)).BeginInit();
            this.Angles.SuspendLayout();
            this.pnlReferenceSelect.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cmbReferenceSelect)).BeginInit();
            this.ultraTabPageControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGrid1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraToolbarsManager1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraDockManager1)).BeginInit();
            this.dockableWindow1.SuspendLayout();
            this.dockableWindow2.SuspendLayout();
            this.dockableWindow4.SuspendLayout();
            this.windowDockingArea1.SuspendLayout();
            this.dockableWindow6.SuspendLayout();
            this.dockableWindow5.SuspendLayout();
            this.dockableWindow3.SuspendLayout();
            this.windowDockingArea5.SuspendLayout();
            this.dockableWindow7.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraTabControl1)).BeginInit();
            this.ultraTabControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ContextMenuToolBarManager)).BeginInit();
            this.windowDockingArea2.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // ultraTabPageControl3
            // 
            this.ultraTabPageControl3.Controls.Add(this.pnlCurrentHead);
            this.ultraTabPageControl3.Location = new System.Drawing.Point(1, 1);
            this.ultraTabPageControl3.Name = "ultraTabPageControl3";
            this.ultraTabPageControl3.Size = new System.Drawing.Size(204, 459);
            // 
            // pnlCurrentHead
            // 
            this.pnlCurrentHead.AutoScroll = true;
            this.pnlCurrentHead.BackColor = System.Drawing.SystemColors.ControlLight;
            this.pnlCurrentHead.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlCurrentHead.Controls.Add(this.cmbAngles);
            this.pnlCurrentHead.Controls.Add(this.areCalibration);
            this.pnlCurrentHead.Controls.Add(this.ctlIsOnStandard);
            this.pnlCurrentHead.Controls.Add(this.lblIsOnStandard);
            this.pnlCurrentHead.Controls.Add(this.ctlExpires);
            this.pnlCurrentHead.Controls.Add(this.lblExpires);
            this.pnlCurrentHead.Controls.Add(this.ctlFirmware);
            this.pnlCurrentHead.Controls.Add(this.lblFirmware);
            this.pnlCurrentHead.Controls.Add(this.ctlVersion);
            this.pnlCurrentHead.Controls.Add(this.lblVersion);
            this.pnlCurrentHead.Controls.Add(this.ctlSerialNo);
            this.pnlCurrentHead.Controls.Add(this.lblSerialNo);
            this.pnlCurrentHead.Controls.Add(this.ctlCalFactNext);
            this.pnlCurrentHead.Controls.Add(this.lblCalFactNext);
            this.pnlCurrentHead.Controls.Add(this.ctlCalFactDate);
            this.pnlCurrentHead.Controls.Add(this.lblCalFactDate);
            this.pnlCurrentHead.Controls.Add(this.ctlCalDate);
            this.pnlCurrentHead.Controls.Add(this.ctlCalStandName);
            this.pnlCurrentHead.Controls.Add(this.lblCalDate);
            this.pnlCurrentHead.Controls.Add(this.ctlCalStandVal);
            this.pnlCurrentHead.Controls.Add(this.lblCalStandName);
            this.pnlCurrentHead.Controls.Add(this.ctlCalStandard);
            this.pnlCurrentHead.Controls.Add(this.lblCalStandardVal);
            this.pnlCurrentHead.Controls.Add(this.lblStandard);
            this.pnlCurrentHead.Controls.Add(this.ctlType);
            this.pnlCurrentHead.Controls.Add(this.ctlAngles);
            this.pnlCurrentHead.Controls.Add(this.ctlName);
            this.pnlCurrentHead.Controls.Add(this.areCurrHead);
            this.pnlCurrentHead.Controls.Add(this.lblName);
            this.pnlCurrentHead.Controls.Add(this.lblAngles);
            this.pnlCurrentHead.Controls.Add(this.lblType);
            this.pnlCurrentHead.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlCurrentHead.Location = new System.Drawing.Point(0, 0);
            this.pnlCurrentHead.Name = "pnlCurrentHead";
            this.pnlCurrentHead.Size = new System.Drawing.Size(204, 459);
            this.pnlCurrentHead.TabIndex = 0;
            // 
            // cmbAngles
            // 
            this.cmbAngles.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            appearance1.FontData.Bold = Infragistics.Win.DefaultableBoolean.False;
            appearance1.FontData.Italic = Infragistics.Win.DefaultableBoolean.False;
            appearance1.FontData.Name = "Microsoft Sans Serif";
            appearance1.FontData.SizeInPoints = 8.25F;
            appearance1.FontData.Strikeout = Infragistics.Win.DefaultableBoolean.False;
            appearance1.FontData.Underline = Infragistics.Win.DefaultableBoolean.False;
            appearance1.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            this.cmbAngles.Appearance = appearance1;
            this.cmbAngles.AutoSize = true;
            this.cmbAngles.BorderStyle = Infragistics.Win.UIElementBorderStyle.None;
            this.cmbAngles.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.OfficeXP;
            this.cmbAngles.DropDownStyle = Infragistics.Win.DropDownStyle.DropDown;
            this.cmbAngles.Location = new System.Drawing.Point(10, 260);
            this.cmbAngles.Name = "cmbAngles";
            this.cmbAngles.Size = new System.Drawing.Size(187, 17);
            this.cmbAngles.TabIndex = 60;
            this.cmbAngles.Text = null;
            this.cmbAngles.ValueChanged += new System.EventHandler(this.cmbAngles_ValueChanged);
            // 
            // areCalibration
            // 
            this.areCalibration.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            appearance2.BackColor = System.Drawing.SystemColors.ActiveCaption;
            appearance2.BackColor2 = System.Drawing.Color.SteelBlue;
            appearance2.BackGradientStyle = Infragistics.Win.GradientStyle.None;
            appearance2.FontData.Bold = Infragistics.Win.DefaultableBoolean.False;
            appearance2.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            appearance2.Image = 6;
            this.areCalibration.Appearance = appearance2;
            this.areCalibration.BackColor = System.Drawing.SystemColors.Highlight;
            this.areCalibration.BorderStyleOuter = Infragistics.Win.UIElementBorderStyle.Solid;
            this.areCalibration.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.areCalibration.ImageList = this.imlTree;
            this.areCalibration.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.areCalibration.Location = new System.Drawing.Point(0, 235);
            this.areCalibration.Name = "areCalibration";
            this.areCalibration.Size = new System.Drawing.Size(205, 16);
            this.areCalibration.TabIndex = 54;
            this.areCalibration.Text = "Calibration";
            // 
            // imlTree
            // 
            this.imlTree.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imlTree.ImageStream")));
            this.imlTree.TransparentColor = System.Drawing.Color.Transparent;
            this.imlTree.Images.SetKeyName(0, "");
            this.imlTree.Images.SetKeyName(1, "");
            this.imlTree.Images.SetKeyName(2, "");
            this.imlTree.Images.SetKeyName(3, "");
            this.imlTree.Images.SetKeyName(4, "");
            this.imlTree.Images.SetKeyName(5, "");
            this.imlTree.Images.SetKeyName(6, "");
            this.imlTree.Images.SetKeyName(7, "");
            this.imlTree.Images.SetKeyName(8, "");
            this.imlTree.Images.SetKeyName(9, "");
            this.imlTree.Images.SetKeyName(10, "");
            // 
            // ctlIsOnStandard
            // 
            this.ctlIsOnStandard.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            appearance3.BorderColor = System.Drawing.Color.Silver;
            appearance3.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            appearance3.TextVAlign = Infragistics.Win.VAlign.Middle;
            this.ctlIsOnStandard.Appearance = appearance3;
            this.ctlIsOnStandard.BorderStyleInner = Infragistics.Win.UIElementBorderStyle.None;
            this.ctlIsOnStandard.BorderStyleOuter = Infragistics.Win.UIElementBorderStyle.Solid;
            this.ctlIsOnStandard.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.ctlIsOnStandard.Location = new System.Drawing.Point(102, 200);
            this.ctlIsOnStandard.Name = "ctlIsOnStandard";
            this.ctlIsOnStandard.Size = new System.Drawing.Size(98, 20);
            this.ctlIsOnStandard.TabIndex = 56;
            this.ctlIsOnStandard.WrapText = false;
            // 
            // lblIsOnStandard
            // 
            this.lblIsOnStandard.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            appearance4.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            appearance4.TextVAlign = Infragistics.Win.VAlign.Middle;
            this.lblIsOnStandard.Appearance = appearance4;
            this.lblIsOnStandard.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblIsOnStandard.Location = new System.Drawing.Point(10, 200);
            this.lblIsOnStandard.Name = "lblIsOnStandard";
            this.lblIsOnStandard.Size = new System.Drawing.Size(92, 20);
            this.lblIsOnStandard.TabIndex = 57;
            this.lblIsOnStandard.Text = "IsOnStd";
            this.lblIsOnStandard.WrapText = false;
            // 
            // ctlExpires
            // 
            this.ctlExpires.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            appearance5.BorderColor = System.Drawing.Color.Silver;
            appearance5.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            appearance5.TextVAlign = Infragistics.Win.VAlign.Middle;
            this.ctlExpires.Appearance = appearance5;
            this.ctlExpires.BorderStyleInner = Infragistics.Win.UIElementBorderStyle.None;
            this.ctlExpires.BorderStyleOuter = Infragistics.Win.UIElementBorderStyle.Solid;
            this.ctlExpires.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.ctlExpires.Location = new System.Drawing.Point(102, 175);
            this.ctlExpires.Name = "ctlExpires";
            this.ctlExpires.Size = new System.Drawing.Size(98, 20);
            this.ctlExpires.TabIndex = 31;
            this.ctlExpires.WrapText = false;
            // 
            // lblExpires
            // 
            this.lblExpires.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            appearance6.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            appearance6.TextVAlign = Infragistics.Win.VAlign.Middle;
            this.lblExpires.Appearance = appearance6;
            this.lblExpires.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblExpires.Location = new System.Drawing.Point(10, 175);
            this.lblExpires.Name = "lblExpires";
            this.lblExpires.Size = new System.Drawing.Size(92, 20);
            this.lblExpires.TabIndex = 53;
            this.lblExpires.Text = "Expires";
            this.lblExpires.WrapText = false;
            // 
            // ctlFirmware
            // 
            this.ctlFirmware.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            appearance7.BorderColor = System.Drawing.Color.Silver;
            appearance7.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            appearance7.TextVAlign = Infragistics.Win.VAlign.Middle;
            this.ctlFirmware.Appearance = appearance7;
            this.ctlFirmware.BorderStyleInner = Infragistics.Win.UIElementBorderStyle.None;
            this.ctlFirmware.BorderStyleOuter = Infragistics.Win.UIElementBorderStyle.Solid;
            this.ctlFirmware.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.ctlFirmware.Location = new System.Drawing.Point(102, 150);
            this.ctlFirmware.Name = "ctlFirmware";
            this.ctlFirmware.Size = new System.Drawing.Size(98, 20);
            this.ctlFirmware.TabIndex = 29;
            this.ctlFirmware.WrapText = false;
            // 
            // lblFirmware
            // 
            this.lblFirmware.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            appearance8.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            appearance8.TextVAlign = Infragistics.Win.VAlign.Middle;
            this.lblFirmware.Appearance = appearance8;
            this.lblFirmware.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblFirmware.Location = new System.Drawing.Point(10, 150);
            this.lblFirmware.Name = "lblFirmware";
            this.lblFirmware.Size = new System.Drawing.Size(92, 20);
            this.lblFirmware.TabIndex = 52;
            this.lblFirmware.Text = "Firmware";
            this.lblFirmware.WrapText = false;
            // 
            // ctlVersion
            // 
            this.ctlVersion.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            appearance9.BorderColor = System.Drawing.Color.Silver;
            appearance9.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            appearance9.TextVAlign = Infragistics.Win.VAlign.Middle;
            this.ctlVersion.Appearance = appearance9;
            this.ctlVersion.BorderStyleInner = Infragistics.Win.UIElementBorderStyle.None;
            this.ctlVersion.BorderStyleOuter = Infragistics.Win.UIElementBorderStyle.Solid;
            this.ctlVersion.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.ctlVersion.Location = new System.Drawing.Point(102, 125);
            this.ctlVersion.Name = "ctlVersion";
            this.ctlVersion.Size = new System.Drawing.Size(98, 20);
            this.ctlVersion.TabIndex = 25;
            this.ctlVersion.WrapText = false;
            // 
            // lblVersion
            // 
            this.lblVersion.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            appearance10.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            appearance10.TextVAlign = Infragistics.Win.VAlign.Middle;
            this.lblVersion.Appearance = appearance10;
            this.lblVersion.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblVersion.Location = new System.Drawing.Point(10, 125);
            this.lblVersion.Name = "lblVersion";
            this.lblVersion.Size = new System.Drawing.Size(92, 20);
            this.lblVersion.TabIndex = 51;
            this.lblVersion.Text = "Version";
            this.lblVersion.WrapText = false;
            // 
            // ctlSerialNo
            // 
            this.ctlSerialNo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            appearance11.BorderColor = System.Drawing.Color.Silver;
            appearance11.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            appearance11.TextVAlign = Infragistics.Win.VAlign.Middle;
            this.ctlSerialNo.Appearance = appearance11;
            this.ctlSerialNo.BorderStyleInner = Infragistics.Win.UIElementBorderStyle.None;
            this.ctlSerialNo.BorderStyleOuter = Infragistics.Win.UIElementBorderStyle.Solid;
            this.ctlSerialNo.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.ctlSerialNo.Location = new System.Drawing.Point(102, 75);
            this.ctlSerialNo.Name = "ctlSerialNo";
            this.ctlSerialNo.Size = new System.Drawing.Size(98, 20);
            this.ctlSerialNo.TabIndex = 23;
            this.ctlSerialNo.WrapText = false;
            // 
            // lblSerialNo
            // 
            this.lblSerialNo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            appearance12.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            appearance12.TextVAlign = Infragistics.Win.VAlign.Middle;
            this.lblSerialNo.Appearance = appearance12;
            this.lblSerialNo.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblSerialNo.Location = new System.Drawing.Point(10, 75);
            this.lblSerialNo.Name = "lblSerialNo";
            this.lblSerialNo.Size = new System.Drawing.Size(92, 20);
            this.lblSerialNo.TabIndex = 49;
            this.lblSerialNo.Text = "Serial ID";
            this.lblSerialNo.WrapText = false;
            // 
            // ctlCalFactNext
            // 
            this.ctlCalFactNext.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            appearance13.BorderColor = System.Drawing.Color.Silver;
            appearance13.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            appearance13.TextVAlign = Infragistics.Win.VAlign.Middle;
            this.ctlCalFactNext.Appearance = appearance13;
            this.ctlCalFactNext.BorderStyleInner = Infragistics.Win.UIElementBorderStyle.None;
            this.ctlCalFactNext.BorderStyleOuter = Infragistics.Win.UIElementBorderStyle.Solid;
            this.ctlCalFactNext.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.ctlCalFactNext.Location = new System.Drawing.Point(102, 420);
            this.ctlCalFactNext.Name = "ctlCalFactNext";
            this.ctlCalFactNext.Size = new System.Drawing.Size(98, 20);
            this.ctlCalFactNext.TabIndex = 46;
            this.ctlCalFactNext.WrapText = false;
            // 
            // lblCalFactNext
            // 
            this.lblCalFactNext.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            appearance14.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            appearance14.TextVAlign = Infragistics.Win.VAlign.Middle;
            this.lblCalFactNext.Appearance = appearance14;
            this.lblCalFactNext.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblCalFactNext.Location = new System.Drawing.Point(10, 420);
            this.lblCalFactNext.Name = "lblCalFactNext";
            this.lblCalFactNext.Size = new System.Drawing.Size(92, 20);
            this.lblCalFactNext.TabIndex = 45;
            this.lblCalFactNext.Text = "Next factory calibration";
            this.lblCalFactNext.WrapText = false;
            // 
            // ctlCalFactDate
            // 
            this.ctlCalFactDate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            appearance15.BorderColor = System.Drawing.Color.Silver;
            appearance15.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            appearance15.TextVAlign = Infragistics.Win.VAlign.Middle;
            this.ctlCalFactDate.Appearance = appearance15;
            this.ctlCalFactDate.BorderStyleInner = Infragistics.Win.UIElementBorderStyle.None;
            this.ctlCalFactDate.BorderStyleOuter = Infragistics.Win.UIElementBorderStyle.Solid;
            this.ctlCalFactDate.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.ctlCalFactDate.Location = new System.Drawing.Point(102, 395);
            this.ctlCalFactDate.Name = "ctlCalFactDate";
            this.ctlCalFactDate.Size = new System.Drawing.Size(98, 20);
            this.ctlCalFactDate.TabIndex = 44;
            this.ctlCalFactDate.WrapText = false;
            // 
            // lblCalFactDate
            // 
            this.lblCalFactDate.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            appearance16.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            appearance16.TextVAlign = Infragistics.Win.VAlign.Middle;
            this.lblCalFactDate.Appearance = appearance16;
            this.lblCalFactDate.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblCalFactDate.Location = new System.Drawing.Point(10, 395);
            this.lblCalFactDate.Name = "lblCalFactDate";
            this.lblCalFactDate.Size = new System.Drawing.Size(92, 20);
            this.lblCalFactDate.TabIndex = 43;
            this.lblCalFactDate.Text = "Last factory calibration";
            this.lblCalFactDate.WrapText = false;
            // 
            // ctlCalDate
            // 
            this.ctlCalDate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            appearance17.BorderColor = System.Drawing.Color.Silver;
            appearance17.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            appearance17.TextVAlign = Infragistics.Win.VAlign.Middle;
            this.ctlCalDate.Appearance = appearance17;
            this.ctlCalDate.BorderStyleInner = Infragistics.Win.UIElementBorderStyle.None;
            this.ctlCalDate.BorderStyleOuter = Infragistics.Win.UIElementBorderStyle.Solid;
            this.ctlCalDate.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.ctlCalDate.Location = new System.Drawing.Point(102, 370);
            this.ctlCalDate.Name = "ctlCalDate";
            this.ctlCalDate.Size = new System.Drawing.Size(98, 20);
            this.ctlCalDate.TabIndex = 42;
            this.ctlCalDate.WrapText = false;
            // 
            // ctlCalStandName
            // 
            this.ctlCalStandName.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            appearance18.BorderColor = System.Drawing.Color.Silver;
            appearance18.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            appearance18.TextVAlign = Infragistics.Win.VAlign.Middle;
            this.ctlCalStandName.Appearance = appearance18;
            this.ctlCalStandName.BorderStyleInner = Infragistics.Win.UIElementBorderStyle.None;
            this.ctlCalStandName.BorderStyleOuter = Infragistics.Win.UIElementBorderStyle.Solid;
            this.ctlCalStandName.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.ctlCalStandName.Location = new System.Drawing.Point(102, 345);
            this.ctlCalStandName.Name = "ctlCalStandName";
            this.ctlCalStandName.Size = new System.Drawing.Size(98, 20);
            this.ctlCalStandName.TabIndex = 40;
            this.ctlCalStandName.WrapText = false;
            // 
            // lblCalDate
            // 
            this.lblCalDate.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            appearance19.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            appearance19.TextVAlign = Infragistics.Win.VAlign.Middle;
            this.lblCalDate.Appearance = appearance19;
            this.lblCalDate.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblCalDate.Location = new System.Drawing.Point(10, 370);
            this.lblCalDate.Name = "lblCalDate";
            this.lblCalDate.Size = new System.Drawing.Size(92, 20);
            this.lblCalDate.TabIndex = 39;
            this.lblCalDate.Text = "Last calibration";
            this.lblCalDate.WrapText = false;
            // 
            // ctlCalStandVal
            // 
            this.ctlCalStandVal.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            appearance20.BorderColor = System.Drawing.Color.Silver;
            appearance20.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            appearance20.TextVAlign = Infragistics.Win.VAlign.Middle;
            this.ctlCalStandVal.Appearance = appearance20;
            this.ctlCalStandVal.BorderStyleInner = Infragistics.Win.UIElementBorderStyle.None;
            this.ctlCalStandVal.BorderStyleOuter = Infragistics.Win.UIElementBorderStyle.Solid;
            this.ctlCalStandVal.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.ctlCalStandVal.Location = new System.Drawing.Point(102, 320);
            this.ctlCalStandVal.Name = "ctlCalStandVal";
            this.ctlCalStandVal.Size = new System.Drawing.Size(98, 20);
            this.ctlCalStandVal.TabIndex = 38;
            this.ctlCalStandVal.WrapText = false;
            // 
            // lblCalStandName
            // 
            this.lblCalStandName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            appearance21.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            appearance21.TextVAlign = Infragistics.Win.VAlign.Middle;
            this.lblCalStandName.Appearance = appearance21;
            this.lblCalStandName.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblCalStandName.Location = new System.Drawing.Point(10, 345);
            this.lblCalStandName.Name = "lblCalStandName";
            this.lblCalStandName.Size = new System.Drawing.Size(92, 20);
            this.lblCalStandName.TabIndex = 37;
            this.lblCalStandName.Text = "Calibrated on";
            this.lblCalStandName.WrapText = false;
            // 
            // ctlCalStandard
            // 
            this.ctlCalStandard.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            appearance22.BorderColor = System.Drawing.Color.Silver;
            appearance22.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            appearance22.TextVAlign = Infragistics.Win.VAlign.Middle;
            this.ctlCalStandard.Appearance = appearance22;
            this.ctlCalStandard.BorderStyleInner = Infragistics.Win.UIElementBorderStyle.None;
            this.ctlCalStandard.BorderStyleOuter = Infragistics.Win.UIElementBorderStyle.Solid;
            this.ctlCalStandard.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.ctlCalStandard.Location = new System.Drawing.Point(102, 295);
            this.ctlCalStandard.Name = "ctlCalStandard";
            this.ctlCalStandard.Size = new System.Drawing.Size(98, 20);
            this.ctlCalStandard.TabIndex = 36;
            this.ctlCalStandard.WrapText = false;
            // 
            // lblCalStandardVal
            // 
            this.lblCalStandardVal.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            appearance23.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            appearance23.TextVAlign = Infragistics.Win.VAlign.Middle;
            this.lblCalStandardVal.Appearance = appearance23;
            this.lblCalStandardVal.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblCalStandardVal.Location = new System.Drawing.Point(10, 320);
            this.lblCalStandardVal.Name = "lblCalStandardVal";
            this.lblCalStandardVal.Size = new System.Drawing.Size(92, 20);
            this.lblCalStandardVal.TabIndex = 35;
            this.lblCalStandardVal.Text = "Standart value";
            this.lblCalStandardVal.WrapText = false;
            // 
            // lblStandard
            // 
            this.lblStandard.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            appearance24.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            appearance24.TextVAlign = Infragistics.Win.VAlign.Middle;
            this.lblStandard.Appearance = appearance24;
            this.lblStandard.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblStandard.Location = new System.Drawing.Point(10, 295);
            this.lblStandard.Name = "lblStandard";
            this.lblStandard.Size = new System.Drawing.Size(92, 20);
            this.lblStandard.TabIndex = 34;
            this.lblStandard.Text = "Standard";
            this.lblStandard.WrapText = false;
            // 
            // ctlType
            // 
            this.ctlType.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            appearance25.BorderColor = System.Drawing.Color.Silver;
            appearance25.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            appearance25.TextVAlign = Infragistics.Win.VAlign.Middle;
            this.ctlType.Appearance = appearance25;
            this.ctlType.BorderStyleInner = Infragistics.Win.UIElementBorderStyle.None;
            this.ctlType.BorderStyleOuter = Infragistics.Win.UIElementBorderStyle.Solid;
            this.ctlType.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.ctlType.Location = new System.Drawing.Point(102, 100);
            this.ctlType.Name = "ctlType";
            this.ctlType.Size = new System.Drawing.Size(98, 20);
            this.ctlType.TabIndex = 27;
            this.ctlType.WrapText = false;
            // 
            // ctlAngles
            // 
            this.ctlAngles.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            appearance26.BorderColor = System.Drawing.Color.Silver;
            appearance26.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            appearance26.TextVAlign = Infragistics.Win.VAlign.Middle;
            this.ctlAngles.Appearance = appearance26;
            this.ctlAngles.BorderStyleInner = Infragistics.Win.UIElementBorderStyle.None;
            this.ctlAngles.BorderStyleOuter = Infragistics.Win.UIElementBorderStyle.Solid;
            this.ctlAngles.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.ctlAngles.Location = new System.Drawing.Point(102, 50);
            this.ctlAngles.Name = "ctlAngles";
            this.ctlAngles.Size = new System.Drawing.Size(98, 20);
            this.ctlAngles.TabIndex = 21;
            this.ctlAngles.WrapText = false;
            // 
            // ctlName
            // 
            this.ctlName.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            appearance27.BorderColor = System.Drawing.Color.Silver;
            appearance27.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            appearance27.TextVAlign = Infragistics.Win.VAlign.Middle;
            this.ctlName.Appearance = appearance27;
            this.ctlName.BorderStyleInner = Infragistics.Win.UIElementBorderStyle.None;
            this.ctlName.BorderStyleOuter = Infragistics.Win.UIElementBorderStyle.Solid;
            this.ctlName.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.ctlName.Location = new System.Drawing.Point(102, 25);
            this.ctlName.Name = "ctlName";
            this.ctlName.Size = new System.Drawing.Size(98, 20);
            this.ctlName.TabIndex = 19;
            this.ctlName.WrapText = false;
            // 
            // areCurrHead
            // 
            this.areCurrHead.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            appearance28.BackColor = System.Drawing.SystemColors.ActiveCaption;
            appearance28.BackColor2 = System.Drawing.Color.SteelBlue;
            appearance28.BackGradientStyle = Infragistics.Win.GradientStyle.None;
            appearance28.FontData.Bold = Infragistics.Win.DefaultableBoolean.False;
            appearance28.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            appearance28.Image = 1;
            this.areCurrHead.Appearance = appearance28;
            this.areCurrHead.BackColor = System.Drawing.SystemColors.Highlight;
            this.areCurrHead.BorderStyleOuter = Infragistics.Win.UIElementBorderStyle.Solid;
            this.areCurrHead.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.areCurrHead.ImageList = this.imlTree;
            this.areCurrHead.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.areCurrHead.Location = new System.Drawing.Point(0, 0);
            this.areCurrHead.Name = "areCurrHead";
            this.areCurrHead.Size = new System.Drawing.Size(205, 15);
            this.areCurrHead.TabIndex = 500;
            this.areCurrHead.Text = "Current head";
            // 
            // lblName
            // 
            this.lblName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            appearance29.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            appearance29.TextVAlign = Infragistics.Win.VAlign.Middle;
            this.lblName.Appearance = appearance29;
            this.lblName.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblName.Location = new System.Drawing.Point(10, 25);
            this.lblName.Name = "lblName";
            this.lblName.Size = new System.Drawing.Size(92, 20);
            this.lblName.TabIndex = 47;
            this.lblName.Text = "Name";
            this.lblName.WrapText = false;
            // 
            // lblAngles
            // 
            this.lblAngles.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            appearance30.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            appearance30.TextVAlign = Infragistics.Win.VAlign.Middle;
            this.lblAngles.Appearance = appearance30;
            this.lblAngles.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblAngles.Location = new System.Drawing.Point(10, 50);
            this.lblAngles.Name = "lblAngles";
            this.lblAngles.Size = new System.Drawing.Size(92, 20);
            this.lblAngles.TabIndex = 48;
            this.lblAngles.Text = "Angles";
            this.lblAngles.WrapText = false;
            // 
            // lblType
            // 
            this.lblType.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            appearance31.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            appearance31.TextVAlign = Infragistics.Win.VAlign.Middle;
            this.lblType.Appearance = appearance31;
            this.lblType.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblType.Location = new System.Drawing.Point(10, 100);
            this.lblType.Name = "lblType";
            this.lblType.Size = new System.Drawing.Size(92, 20);
            this.lblType.TabIndex = 50;
            this.lblType.Text = "Type";
            this.lblType.WrapText = false;
            // 
            // ultraTabPageControl4
            // 
            this.ultraTabPageControl4.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.ultraTabPageControl4.Controls.Add(this.lblStatusTitle);
            this.ultraTabPageControl4.Controls.Add(this.ctlStatusViewer);
            //
            // InitializeComponentPart2
            //
            this.InitializeComponentPart2();
            this.InitializeComponentPart3();
            this.InitializeComponentPart4();
            this.InitializeComponentPart5();
        }

    }
}
