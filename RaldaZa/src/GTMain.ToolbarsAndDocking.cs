/*
 * Builds the main form's toolbar tools and menus, image list, toolbar dock areas and docked panes,
 * and routes every tool click to a single ToolClick handler.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using System.IO.Ports;


using System.Resources;

using Infragistics;
using Infragistics.Win;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinMaskedEdit;
using Infragistics.Win.UltraWinStatusBar;
using Infragistics.Win.UltraWinTabControl;
using Infragistics.Win.UltraWinToolbars;
using Infragistics.Win.UltraWinTree;
using Infragistics.Win.UltraWinDock;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Excel;


using CrystalDecisions.CrystalReports;
using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.ReportSource;
using CrystalDecisions.Shared;
using CrystalDecisions.Windows.Forms;

using Microsoft.VisualBasic;
using System.Security.Cryptography;

using DallaLio;

using System.Runtime.InteropServices;

namespace RaldaZa
{
	public partial class GTMain
      : System.Windows.Forms.Form
	{
        /// <summary>
        /// Menu entries here are created by key only. Their caption, image and visibility come from
        /// the tool with the same key added to ultraToolbarsManager1.Tools.
        /// </summary>
        private void InitializeComponentPart4()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GTMain));
            Infragistics.Win.UltraWinToolbars.ButtonTool methodButton = new Infragistics.Win.UltraWinToolbars.ButtonTool("Method");
            Infragistics.Win.Appearance methodAppearance = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool columnsButton = new Infragistics.Win.UltraWinToolbars.ButtonTool("Columns");
            Infragistics.Win.Appearance columnsAppearance = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.PopupMenuTool fileMenu = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("File");
            Infragistics.Win.UltraWinToolbars.ButtonTool fileNewProject = new Infragistics.Win.UltraWinToolbars.ButtonTool("NewProject");
            Infragistics.Win.UltraWinToolbars.ButtonTool fileOpenProject = new Infragistics.Win.UltraWinToolbars.ButtonTool("OpenProject");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool fileOpenRecent = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("OpenRecent");
            Infragistics.Win.UltraWinToolbars.ButtonTool fileCloseProject = new Infragistics.Win.UltraWinToolbars.ButtonTool("CloseProject");
            Infragistics.Win.UltraWinToolbars.ButtonTool fileQuit = new Infragistics.Win.UltraWinToolbars.ButtonTool("Quit");
            Infragistics.Win.UltraWinToolbars.ButtonTool quitButton = new Infragistics.Win.UltraWinToolbars.ButtonTool("Quit");
            Infragistics.Win.UltraWinToolbars.ButtonTool importDataButton = new Infragistics.Win.UltraWinToolbars.ButtonTool("Import Data");
            Infragistics.Win.UltraWinToolbars.ButtonTool excelExportButton = new Infragistics.Win.UltraWinToolbars.ButtonTool("Excel Export");
            Infragistics.Win.Appearance excelExportAppearance = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool deleteGroupButton = new Infragistics.Win.UltraWinToolbars.ButtonTool("Delete Group");
            Infragistics.Win.Appearance deleteGroupAppearance = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool fullScreenButton = new Infragistics.Win.UltraWinToolbars.ButtonTool("Full screen");
            Infragistics.Win.Appearance fullScreenAppearance = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool resetWindowsButton = new Infragistics.Win.UltraWinToolbars.ButtonTool("Reset Windows");
            Infragistics.Win.Appearance resetWindowsAppearance = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool toolbarsButton = new Infragistics.Win.UltraWinToolbars.ButtonTool("Toolbars");
            Infragistics.Win.UltraWinToolbars.ButtonTool statisticsButton = new Infragistics.Win.UltraWinToolbars.ButtonTool("Statistics");
            Infragistics.Win.UltraWinToolbars.ButtonTool searchMeasurementButton = new Infragistics.Win.UltraWinToolbars.ButtonTool("Search Measurement");
            Infragistics.Win.UltraWinToolbars.ButtonTool measurementButton = new Infragistics.Win.UltraWinToolbars.ButtonTool("Measurement");
            Infragistics.Win.UltraWinToolbars.ButtonTool calibrateButton = new Infragistics.Win.UltraWinToolbars.ButtonTool("Calibrate");
            Infragistics.Win.Appearance calibrateAppearance = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool reportButton = new Infragistics.Win.UltraWinToolbars.ButtonTool("Report");
            Infragistics.Win.Appearance reportAppearance = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool profilesButton = new Infragistics.Win.UltraWinToolbars.ButtonTool("Profiles");
            Infragistics.Win.UltraWinToolbars.ButtonTool optionsButton = new Infragistics.Win.UltraWinToolbars.ButtonTool("Options");
            Infragistics.Win.Appearance optionsAppearance = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool glossToolsManualButton = new Infragistics.Win.UltraWinToolbars.ButtonTool("HelpGlossToolsManual");
            Infragistics.Win.Appearance glossToolsManualAppearance = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool contactButton = new Infragistics.Win.UltraWinToolbars.ButtonTool("Contact");
            Infragistics.Win.Appearance contactAppearance = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.PopupMenuTool editMenu = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("Edit");
            Infragistics.Win.UltraWinToolbars.ButtonTool editShowMeasurement = new Infragistics.Win.UltraWinToolbars.ButtonTool("GridShowMeasurement");
            Infragistics.Win.UltraWinToolbars.ButtonTool editEditMeasurement = new Infragistics.Win.UltraWinToolbars.ButtonTool("GridEditMeasurement");
            Infragistics.Win.UltraWinToolbars.ButtonTool editStoreMeasurement = new Infragistics.Win.UltraWinToolbars.ButtonTool("GridStoreMeasurementInDB");
            Infragistics.Win.UltraWinToolbars.ButtonTool editDontStoreMeasurement = new Infragistics.Win.UltraWinToolbars.ButtonTool("GridDontStoreMeasurementInDB");
            Infragistics.Win.UltraWinToolbars.ButtonTool editDeleteMeasurements = new Infragistics.Win.UltraWinToolbars.ButtonTool("GridDeleteMeasurements");
            Infragistics.Win.UltraWinToolbars.ButtonTool editDeleteGroup = new Infragistics.Win.UltraWinToolbars.ButtonTool("Delete Group");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool viewMenu = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("View");
            Infragistics.Win.UltraWinToolbars.ButtonTool viewHeadsRefresh = new Infragistics.Win.UltraWinToolbars.ButtonTool("HeadsRefresh");
            Infragistics.Win.UltraWinToolbars.ButtonTool viewFullScreen = new Infragistics.Win.UltraWinToolbars.ButtonTool("Full screen");
            Infragistics.Win.UltraWinToolbars.ButtonTool viewResetWindows = new Infragistics.Win.UltraWinToolbars.ButtonTool("Reset Windows");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool dataMenu = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("Data");
            Infragistics.Win.UltraWinToolbars.ButtonTool dataImportWizard = new Infragistics.Win.UltraWinToolbars.ButtonTool("DataImportWizard");
            Infragistics.Win.UltraWinToolbars.ButtonTool dataReport = new Infragistics.Win.UltraWinToolbars.ButtonTool("Report");
            Infragistics.Win.UltraWinToolbars.ButtonTool dataExcelExport = new Infragistics.Win.UltraWinToolbars.ButtonTool("Excel Export");
            Infragistics.Win.UltraWinToolbars.ButtonTool dataXmlExport = new Infragistics.Win.UltraWinToolbars.ButtonTool("XML Export");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool actionMenu = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("Action");
            Infragistics.Win.UltraWinToolbars.ButtonTool actionMeasurement = new Infragistics.Win.UltraWinToolbars.ButtonTool("Measurement");
            Infragistics.Win.UltraWinToolbars.ButtonTool actionCalibrate = new Infragistics.Win.UltraWinToolbars.ButtonTool("Calibrate");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool toolsMenu = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("Tools");
            Infragistics.Win.UltraWinToolbars.ButtonTool toolsManageReferences = new Infragistics.Win.UltraWinToolbars.ButtonTool("ManageReferences");
            Infragistics.Win.UltraWinToolbars.ButtonTool toolsLockSoftware = new Infragistics.Win.UltraWinToolbars.ButtonTool("LockSoftware");
            Infragistics.Win.UltraWinToolbars.ButtonTool toolsUserRoles = new Infragistics.Win.UltraWinToolbars.ButtonTool("UserRoles");
            Infragistics.Win.UltraWinToolbars.ButtonTool toolsOptions = new Infragistics.Win.UltraWinToolbars.ButtonTool("Options");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool helpMenu = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("Help");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool helpManuals = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("Manuals");
            Infragistics.Win.UltraWinToolbars.ButtonTool helpContact = new Infragistics.Win.UltraWinToolbars.ButtonTool("Contact");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool gridContextMenu = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("PopupMenuTool1");
            Infragistics.Win.UltraWinToolbars.ButtonTool gridShowMeasurement = new Infragistics.Win.UltraWinToolbars.ButtonTool("GridShowMeasurement");
            Infragistics.Win.UltraWinToolbars.ButtonTool gridEditMeasurement = new Infragistics.Win.UltraWinToolbars.ButtonTool("GridEditMeasurement");
            Infragistics.Win.UltraWinToolbars.ButtonTool gridStoreMeasurement = new Infragistics.Win.UltraWinToolbars.ButtonTool("GridStoreMeasurementInDB");
            Infragistics.Win.UltraWinToolbars.ButtonTool gridDontStoreMeasurement = new Infragistics.Win.UltraWinToolbars.ButtonTool("GridDontStoreMeasurementInDB");
            Infragistics.Win.UltraWinToolbars.ButtonTool gridDeleteMeasurements = new Infragistics.Win.UltraWinToolbars.ButtonTool("GridDeleteMeasurements");
            Infragistics.Win.UltraWinToolbars.ButtonTool deleteMeasurementsButton = new Infragistics.Win.UltraWinToolbars.ButtonTool("GridDeleteMeasurements");
            Infragistics.Win.Appearance deleteMeasurementsAppearance = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool xmlExportButton = new Infragistics.Win.UltraWinToolbars.ButtonTool("XML Export");
            Infragistics.Win.Appearance xmlExportAppearance = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool showMeasurementButton = new Infragistics.Win.UltraWinToolbars.ButtonTool("GridShowMeasurement");
            Infragistics.Win.Appearance showMeasurementAppearance = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool editMeasurementButton = new Infragistics.Win.UltraWinToolbars.ButtonTool("GridEditMeasurement");
            Infragistics.Win.Appearance editMeasurementAppearance = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool manageReferencesButton = new Infragistics.Win.UltraWinToolbars.ButtonTool("ManageReferences");
            Infragistics.Win.Appearance manageReferencesAppearance = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool openProjectButton = new Infragistics.Win.UltraWinToolbars.ButtonTool("OpenProject");
            Infragistics.Win.Appearance openProjectAppearance = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool newProjectButton = new Infragistics.Win.UltraWinToolbars.ButtonTool("NewProject");
            Infragistics.Win.Appearance newProjectAppearance = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool closeProjectButton = new Infragistics.Win.UltraWinToolbars.ButtonTool("CloseProject");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool openRecentMenu = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("OpenRecent");
            Infragistics.Win.UltraWinToolbars.ListTool openRecentMruList = new Infragistics.Win.UltraWinToolbars.ListTool("MRUOpenList");
            Infragistics.Win.UltraWinToolbars.ButtonTool openRecentClearMruList = new Infragistics.Win.UltraWinToolbars.ButtonTool("ClearMRUList");
            Infragistics.Win.UltraWinToolbars.ListTool mruOpenList = new Infragistics.Win.UltraWinToolbars.ListTool("MRUOpenList");
            Infragistics.Win.UltraWinToolbars.ButtonTool headsRefreshButton = new Infragistics.Win.UltraWinToolbars.ButtonTool("HeadsRefresh");
            Infragistics.Win.Appearance headsRefreshAppearance = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool factoryCalibrationButton = new Infragistics.Win.UltraWinToolbars.ButtonTool("FactoryCalibration");
            Infragistics.Win.Appearance factoryCalibrationAppearance = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool userRolesButton = new Infragistics.Win.UltraWinToolbars.ButtonTool("UserRoles");
            Infragistics.Win.Appearance userRolesAppearance = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool storeMeasurementButton = new Infragistics.Win.UltraWinToolbars.ButtonTool("GridStoreMeasurementInDB");
            Infragistics.Win.Appearance storeMeasurementAppearance = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool dontStoreMeasurementButton = new Infragistics.Win.UltraWinToolbars.ButtonTool("GridDontStoreMeasurementInDB");
            Infragistics.Win.Appearance dontStoreMeasurementAppearance = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool factoryInitialisationButton = new Infragistics.Win.UltraWinToolbars.ButtonTool("FactoryInitialisation");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool administrationMenu = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("Administration");
            Infragistics.Win.UltraWinToolbars.ButtonTool adminFactoryCalibration = new Infragistics.Win.UltraWinToolbars.ButtonTool("FactoryCalibration");
            Infragistics.Win.UltraWinToolbars.ButtonTool adminFactoryInitialisation = new Infragistics.Win.UltraWinToolbars.ButtonTool("FactoryInitialisation");
            Infragistics.Win.UltraWinToolbars.ButtonTool adminFactoryDirectLink = new Infragistics.Win.UltraWinToolbars.ButtonTool("FactoryDirectLink");
            Infragistics.Win.UltraWinToolbars.ButtonTool adminFactorySetIds = new Infragistics.Win.UltraWinToolbars.ButtonTool("FactorySetIDs");
            Infragistics.Win.UltraWinToolbars.ButtonTool lockSoftwareButton = new Infragistics.Win.UltraWinToolbars.ButtonTool("LockSoftware");
            Infragistics.Win.Appearance lockSoftwareAppearance = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool2 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("PopupMenuTool2");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool contextA1ChartMenu = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("ContextA1Chart");
            Infragistics.Win.UltraWinToolbars.ButtonTool contextA1SavePicture = new Infragistics.Win.UltraWinToolbars.ButtonTool("ChartA1SavePicture");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool contextA2ChartMenu = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("ContextA2Chart");
            Infragistics.Win.UltraWinToolbars.ButtonTool contextA2SavePicture = new Infragistics.Win.UltraWinToolbars.ButtonTool("ChartA2SavePicture");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool contextA3ChartMenu = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("ContextA3Chart");
            Infragistics.Win.UltraWinToolbars.ButtonTool contextA3SavePicture = new Infragistics.Win.UltraWinToolbars.ButtonTool("ChartA3SavePicture");
            Infragistics.Win.UltraWinToolbars.ButtonTool chartA1SavePictureButton = new Infragistics.Win.UltraWinToolbars.ButtonTool("ChartA1SavePicture");
            Infragistics.Win.Appearance chartA1SavePictureAppearance = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool chartA2SavePictureButton = new Infragistics.Win.UltraWinToolbars.ButtonTool("ChartA2SavePicture");
            Infragistics.Win.Appearance chartA2SavePictureAppearance = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool chartA3SavePictureButton = new Infragistics.Win.UltraWinToolbars.ButtonTool("ChartA3SavePicture");
            Infragistics.Win.Appearance chartA3SavePictureAppearance = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool factoryDirectLinkButton = new Infragistics.Win.UltraWinToolbars.ButtonTool("FactoryDirectLink");
            Infragistics.Win.UltraWinToolbars.ButtonTool factorySetIdsButton = new Infragistics.Win.UltraWinToolbars.ButtonTool("FactorySetIDs");
            Infragistics.Win.UltraWinToolbars.ButtonTool factoryLanguageUpdateButton = new Infragistics.Win.UltraWinToolbars.ButtonTool("FactoryLanguageUpdate");
            Infragistics.Win.UltraWinToolbars.ButtonTool dataImportWizardButton = new Infragistics.Win.UltraWinToolbars.ButtonTool("DataImportWizard");
            Infragistics.Win.Appearance dataImportWizardAppearance = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.PopupMenuTool manualsMenu = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("Manuals");
            Infragistics.Win.Appearance manualsAppearance = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool manualsGlossTools = new Infragistics.Win.UltraWinToolbars.ButtonTool("HelpGlossToolsManual");
            Infragistics.Win.UltraWinToolbars.ButtonTool manualsBelvalix1110 = new Infragistics.Win.UltraWinToolbars.ButtonTool("HelpBELVALIX1110Manual");
            Infragistics.Win.UltraWinToolbars.ButtonTool manualsBelvalix1120 = new Infragistics.Win.UltraWinToolbars.ButtonTool("HelpBELVALIX1120Manual");
            Infragistics.Win.UltraWinToolbars.ButtonTool belvalix1110HelpButton = new Infragistics.Win.UltraWinToolbars.ButtonTool("HelpBELVALIX1110Manual");
            Infragistics.Win.UltraWinToolbars.ButtonTool belvalix1120HelpButton = new Infragistics.Win.UltraWinToolbars.ButtonTool("HelpBELVALIX1120Manual");
            Infragistics.Win.UltraWinToolbars.ButtonTool clearMruListButton = new Infragistics.Win.UltraWinToolbars.ButtonTool("ClearMRUList");
            Infragistics.Win.UltraWinToolbars.ButtonTool lineFitButton = new Infragistics.Win.UltraWinToolbars.ButtonTool("LineFit");
            Infragistics.Win.UltraWinToolbars.ButtonTool belvalix1130HelpButton = new Infragistics.Win.UltraWinToolbars.ButtonTool("HelpBELVALIX1130Manual");
            Infragistics.Win.Appearance appearance29 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinDock.DockAreaPane unpinnedTab1 = new Infragistics.Win.UltraWinDock.DockAreaPane(Infragistics.Win.UltraWinDock.DockedLocation.DockedLeft, new System.Guid("f751c9d3-6dd7-4006-afae-a9dc4c76d985"));
            Infragistics.Win.UltraWinDock.DockableControlPane headsPane1 = new Infragistics.Win.UltraWinDock.DockableControlPane(new System.Guid("c0822ddd-b0ed-4f41-b1b6-05ae7513b2d5"), new System.Guid("00000000-0000-0000-0000-000000000000"), -1, new System.Guid("f751c9d3-6dd7-4006-afae-a9dc4c76d985"), 0);
            Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinDock.DockAreaPane unpinnedTab2 = new Infragistics.Win.UltraWinDock.DockAreaPane(Infragistics.Win.UltraWinDock.DockedLocation.DockedRight, new System.Guid("b9876e8c-4f1b-46f7-a300-0aaf3af10834"));
            Infragistics.Win.UltraWinDock.DockableControlPane DockablePane2 = new Infragistics.Win.UltraWinDock.DockableControlPane(new System.Guid("437ddcc2-c8fe-462a-98f7-d8540213d291"), new System.Guid("4c34e1d1-39cb-4512-b006-95c9dfc5efde"), 0, new System.Guid("b9876e8c-4f1b-46f7-a300-0aaf3af10834"), 0);
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinDock.DockableControlPane DockablePane5 = new Infragistics.Win.UltraWinDock.DockableControlPane(new System.Guid("b6cab03c-c415-4e8d-9bb9-510297e62748"), new System.Guid("00000000-0000-0000-0000-000000000000"), -1, new System.Guid("b9876e8c-4f1b-46f7-a300-0aaf3af10834"), -1);
            Infragistics.Win.UltraWinDock.DockableControlPane DockablePane3 = new Infragistics.Win.UltraWinDock.DockableControlPane(new System.Guid("b6e39f7d-3e4d-496e-bc39-c70a701e136e"), new System.Guid("00000000-0000-0000-0000-000000000000"), -1, new System.Guid("b9876e8c-4f1b-46f7-a300-0aaf3af10834"), 1);
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinDock.DockAreaPane tabGroup1 = new Infragistics.Win.UltraWinDock.DockAreaPane(Infragistics.Win.UltraWinDock.DockedLocation.DockedBottom, new System.Guid("b5a0389a-bfed-49d6-9823-9212b6b74e96"));
            Infragistics.Win.UltraWinDock.DockableControlPane TabA1 = new Infragistics.Win.UltraWinDock.DockableControlPane(new System.Guid("6dac8885-6230-4fb0-9da2-a09d22d0676b"), new System.Guid("00000000-0000-0000-0000-000000000000"), -1, new System.Guid("b5a0389a-bfed-49d6-9823-9212b6b74e96"), -1);
            Infragistics.Win.UltraWinDock.DockableControlPane TabA2 = new Infragistics.Win.UltraWinDock.DockableControlPane(new System.Guid("c2857d6a-a500-4479-b03e-2f9a22e72f69"), new System.Guid("00000000-0000-0000-0000-000000000000"), -1, new System.Guid("b5a0389a-bfed-49d6-9823-9212b6b74e96"), -1);
            Infragistics.Win.UltraWinDock.DockableControlPane TabA3 = new Infragistics.Win.UltraWinDock.DockableControlPane(new System.Guid("9dcb3c47-1cb6-45d7-acc9-dbe5e9acbbae"), new System.Guid("00000000-0000-0000-0000-000000000000"), -1, new System.Guid("b5a0389a-bfed-49d6-9823-9212b6b74e96"), -1);
            Infragistics.Win.UltraWinDock.DockAreaPane tabGroup2 = new Infragistics.Win.UltraWinDock.DockAreaPane(Infragistics.Win.UltraWinDock.DockedLocation.Floating, new System.Guid("4c34e1d1-39cb-4512-b006-95c9dfc5efde"));
            Infragistics.Win.Appearance appearance37 = new Infragistics.Win.Appearance();
            // 
            // ultraToolbarsManager1
            // 
            methodAppearance.Image = 18;
            methodButton.SharedProps.AppearancesSmall.Appearance = methodAppearance;
            methodButton.SharedProps.Caption = "Method";
            methodButton.SharedProps.Enabled = false;
            methodButton.SharedProps.ShowInCustomizer = false;
            methodButton.SharedProps.Visible = false;
            columnsAppearance.Image = 2;
            columnsButton.SharedProps.AppearancesSmall.Appearance = columnsAppearance;
            columnsButton.SharedProps.Caption = "Columns";
            columnsButton.SharedProps.Enabled = false;
            columnsButton.SharedProps.Visible = false;
            fileMenu.SharedProps.Caption = "File";
            fileQuit.InstanceProps.IsFirstInGroup = true;
            fileMenu.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            fileNewProject,
            fileOpenProject,
            fileOpenRecent,
            fileCloseProject,
            fileQuit});
            quitButton.SharedProps.Caption = "Quit";
            quitButton.SharedProps.Shortcut = System.Windows.Forms.Shortcut.AltF4;
            importDataButton.SharedProps.Caption = "Import data";
            importDataButton.SharedProps.Visible = false;
            excelExportAppearance.Image = 7;
            excelExportButton.SharedProps.AppearancesSmall.Appearance = excelExportAppearance;
            excelExportButton.SharedProps.Caption = "Excel Export";
            deleteGroupAppearance.Image = 26;
            deleteGroupButton.SharedProps.AppearancesSmall.Appearance = deleteGroupAppearance;
            deleteGroupButton.SharedProps.Caption = "Delete Group";
            fullScreenAppearance.Image = 6;
            fullScreenButton.SharedProps.AppearancesSmall.Appearance = fullScreenAppearance;
            fullScreenButton.SharedProps.Caption = "Full screen";
            resetWindowsAppearance.Image = 4;
            resetWindowsButton.SharedProps.AppearancesSmall.Appearance = resetWindowsAppearance;
            resetWindowsButton.SharedProps.Caption = "Reset Windows";
            toolbarsButton.SharedProps.Caption = "Toolbars";
            toolbarsButton.SharedProps.Enabled = false;
            toolbarsButton.SharedProps.Visible = false;
            statisticsButton.SharedProps.Caption = "Statistics";
            statisticsButton.SharedProps.Visible = false;
            searchMeasurementButton.SharedProps.Caption = "Search Measurement";
            searchMeasurementButton.SharedProps.Visible = false;
            measurementButton.SharedProps.Caption = "Measurement";
            measurementButton.SharedProps.Shortcut = System.Windows.Forms.Shortcut.CtrlM;
            calibrateAppearance.Image = 16;
            calibrateButton.SharedProps.AppearancesSmall.Appearance = calibrateAppearance;
            calibrateButton.SharedProps.Caption = "Calibrate";
            calibrateButton.SharedProps.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageAndText;
            reportAppearance.Image = 9;
            reportButton.SharedProps.AppearancesSmall.Appearance = reportAppearance;
            reportButton.SharedProps.Caption = "Report";
            profilesButton.SharedProps.Caption = "Profiles";
            profilesButton.SharedProps.Visible = false;
            optionsAppearance.Image = 0;
            optionsButton.SharedProps.AppearancesSmall.Appearance = optionsAppearance;
            optionsButton.SharedProps.Caption = "Options";
            glossToolsManualAppearance.Image = 10;
            glossToolsManualButton.SharedProps.AppearancesSmall.Appearance = glossToolsManualAppearance;
            glossToolsManualButton.SharedProps.Caption = "GlossTools Help";
            contactAppearance.Image = 11;
            contactButton.SharedProps.AppearancesSmall.Appearance = contactAppearance;
            contactButton.SharedProps.Caption = "Contact us";
            editMenu.SharedProps.Caption = "&Edit";
            editMenu.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            editShowMeasurement,
            editEditMeasurement,
            editStoreMeasurement,
            editDontStoreMeasurement,
            editDeleteMeasurements,
            editDeleteGroup});
            viewMenu.SharedProps.Caption = "&View";
            viewHeadsRefresh.InstanceProps.IsFirstInGroup = true;
            viewFullScreen.InstanceProps.IsFirstInGroup = true;
            viewMenu.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            viewHeadsRefresh,
            viewFullScreen,
            viewResetWindows});
            dataMenu.SharedProps.Caption = "Da&ta";
            dataMenu.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            dataImportWizard,
            dataReport,
            dataExcelExport,
            dataXmlExport});
            actionMenu.SharedProps.Caption = "&Action";
            actionMenu.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            actionMeasurement,
            actionCalibrate});
            toolsMenu.SharedProps.Caption = "T&ools";
            toolsMenu.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            toolsManageReferences,
            toolsLockSoftware,
            toolsUserRoles,
            toolsOptions});
            helpMenu.SharedProps.Caption = "&Help";
            helpMenu.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            helpManuals,
            helpContact});
            gridContextMenu.SharedProps.Caption = "PopupMenuTool1";
            gridContextMenu.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            gridShowMeasurement,
            gridEditMeasurement,
            gridStoreMeasurement,
            gridDontStoreMeasurement,
            gridDeleteMeasurements});
            deleteMeasurementsAppearance.Image = 14;
            deleteMeasurementsButton.SharedProps.AppearancesSmall.Appearance = deleteMeasurementsAppearance;
            deleteMeasurementsButton.SharedProps.Caption = "Delete Measurements";
            xmlExportAppearance.Image = 12;
            xmlExportButton.SharedProps.AppearancesSmall.Appearance = xmlExportAppearance;
            xmlExportButton.SharedProps.Caption = "Export to XML";
            showMeasurementAppearance.Image = 13;
            showMeasurementButton.SharedProps.AppearancesSmall.Appearance = showMeasurementAppearance;
            showMeasurementButton.SharedProps.Caption = "Show this Measurement";
            editMeasurementAppearance.Image = 15;
            editMeasurementButton.SharedProps.AppearancesSmall.Appearance = editMeasurementAppearance;
            editMeasurementButton.SharedProps.Caption = "Edit this Measurement";
            manageReferencesAppearance.Image = 17;
            manageReferencesButton.SharedProps.AppearancesSmall.Appearance = manageReferencesAppearance;
            manageReferencesButton.SharedProps.Caption = "Manage References";
            openProjectAppearance.Image = 19;
            openProjectButton.SharedProps.AppearancesSmall.Appearance = openProjectAppearance;
            openProjectButton.SharedProps.Caption = "Open Project";
            newProjectAppearance.Image = 18;
            newProjectButton.SharedProps.AppearancesSmall.Appearance = newProjectAppearance;
            newProjectButton.SharedProps.Caption = "New Project";
            closeProjectButton.SharedProps.Caption = "Close Project";
            openRecentMenu.SharedProps.Caption = "Open Recent";
            openRecentMenu.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            openRecentMruList,
            openRecentClearMruList});
            mruOpenList.DisplayCheckmark = false;
            headsRefreshAppearance.Image = 20;
            headsRefreshButton.SharedProps.AppearancesSmall.Appearance = headsRefreshAppearance;
            headsRefreshButton.SharedProps.Caption = "Refresh Heads";
            factoryCalibrationAppearance.Image = 22;
            factoryCalibrationButton.SharedProps.AppearancesSmall.Appearance = factoryCalibrationAppearance;
            factoryCalibrationButton.SharedProps.Caption = "Factory Calibrate";
            factoryCalibrationButton.SharedProps.Visible = false;
            userRolesAppearance.Image = 21;
            userRolesButton.SharedProps.AppearancesSmall.Appearance = userRolesAppearance;
            userRolesButton.SharedProps.Caption = "User Roles";
            storeMeasurementAppearance.Image = 23;
            storeMeasurementButton.SharedProps.AppearancesSmall.Appearance = storeMeasurementAppearance;
            storeMeasurementButton.SharedProps.Caption = "GridStoreMeasurementInDB";
            dontStoreMeasurementAppearance.Image = 24;
            dontStoreMeasurementButton.SharedProps.AppearancesSmall.Appearance = dontStoreMeasurementAppearance;
            dontStoreMeasurementButton.SharedProps.Caption = "GridDontStoreMeasurementInDB";
            factoryInitialisationButton.SharedProps.Caption = "FactoryInitialisation";
            factoryInitialisationButton.SharedProps.Visible = false;
            administrationMenu.SharedProps.Caption = "Administration";
            administrationMenu.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            adminFactoryCalibration,
            adminFactoryInitialisation,
            adminFactoryDirectLink,
            adminFactorySetIds});
            lockSoftwareAppearance.Image = 25;
            lockSoftwareButton.SharedProps.AppearancesSmall.Appearance = lockSoftwareAppearance;
            lockSoftwareButton.SharedProps.Caption = "Lock Software";
            popupMenuTool2.SharedProps.Caption = "PopupMenuTool2";
            contextA1ChartMenu.SharedProps.Caption = "ContextA1Chart";
            contextA1ChartMenu.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            contextA1SavePicture});
            contextA2ChartMenu.SharedProps.Caption = "ContextA2Chart";
            contextA2ChartMenu.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            contextA2SavePicture});
            contextA3ChartMenu.SharedProps.Caption = "ContextA3Chart";
            contextA3ChartMenu.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            contextA3SavePicture});
            chartA1SavePictureAppearance.Image = 23;
            chartA1SavePictureButton.SharedProps.AppearancesSmall.Appearance = chartA1SavePictureAppearance;
            chartA1SavePictureButton.SharedProps.Caption = "ChartA1SavePicture";
            chartA2SavePictureAppearance.Image = 23;
            chartA2SavePictureButton.SharedProps.AppearancesSmall.Appearance = chartA2SavePictureAppearance;
            chartA2SavePictureButton.SharedProps.Caption = "ChartA2SavePicture";
            chartA3SavePictureAppearance.Image = 23;
            chartA3SavePictureButton.SharedProps.AppearancesSmall.Appearance = chartA3SavePictureAppearance;
            chartA3SavePictureButton.SharedProps.Caption = "ChartA3SavePicture";
            factoryDirectLinkButton.SharedProps.Caption = "FactoryDirectLink";
            factorySetIdsButton.SharedProps.Caption = "FactorySetIDs";
            factoryLanguageUpdateButton.SharedProps.Caption = "Factory Language Update";
            dataImportWizardAppearance.Image = 27;
            dataImportWizardButton.SharedProps.AppearancesSmall.Appearance = dataImportWizardAppearance;
            dataImportWizardButton.SharedProps.Caption = "Data Import";
            manualsAppearance.Image = 10;
            manualsMenu.SharedProps.AppearancesSmall.Appearance = manualsAppearance;
            manualsMenu.SharedProps.Caption = "Manuals";
            manualsMenu.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            manualsGlossTools,
            manualsBelvalix1110,
            manualsBelvalix1120});
            belvalix1110HelpButton.SharedProps.Caption = "BELVALIX 1110 Help";
            belvalix1120HelpButton.SharedProps.Caption = "BELVALIX 1120 Help";
            clearMruListButton.SharedProps.Caption = "Clear Project List";
            lineFitButton.SharedProps.Caption = "Line Fit";
            belvalix1130HelpButton.SharedProps.Caption = "BELVALIX 1130 Help";
            this.ultraToolbarsManager1.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            methodButton,
            columnsButton,
            fileMenu,
            quitButton,
            importDataButton,
            excelExportButton,
            deleteGroupButton,
            fullScreenButton,
            resetWindowsButton,
            toolbarsButton,
            statisticsButton,
            searchMeasurementButton,
            measurementButton,
            calibrateButton,
            reportButton,
            profilesButton,
            optionsButton,
            glossToolsManualButton,
            contactButton,
            editMenu,
            viewMenu,
            dataMenu,
            actionMenu,
            toolsMenu,
            helpMenu,
            gridContextMenu,
            deleteMeasurementsButton,
            xmlExportButton,
            showMeasurementButton,
            editMeasurementButton,
            manageReferencesButton,
            openProjectButton,
            newProjectButton,
            closeProjectButton,
            openRecentMenu,
            mruOpenList,
            headsRefreshButton,
            factoryCalibrationButton,
            userRolesButton,
            storeMeasurementButton,
            dontStoreMeasurementButton,
            factoryInitialisationButton,
            administrationMenu,
            lockSoftwareButton,
            popupMenuTool2,
            contextA1ChartMenu,
            contextA2ChartMenu,
            contextA3ChartMenu,
            chartA1SavePictureButton,
            chartA2SavePictureButton,
            chartA3SavePictureButton,
            factoryDirectLinkButton,
            factorySetIdsButton,
            factoryLanguageUpdateButton,
            dataImportWizardButton,
            manualsMenu,
            belvalix1110HelpButton,
            belvalix1120HelpButton,
            clearMruListButton,
            lineFitButton,
            belvalix1130HelpButton});
            this.ultraToolbarsManager1.ToolClick += new Infragistics.Win.UltraWinToolbars.ToolClickEventHandler(this.ultraToolbarsManager1_ToolClick);
            // 
            // imlMain
            // 
            this.imlMain.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imlMain.ImageStream")));
            this.imlMain.TransparentColor = System.Drawing.Color.Transparent;
            this.imlMain.Images.SetKeyName(0, "");
            this.imlMain.Images.SetKeyName(1, "");
            this.imlMain.Images.SetKeyName(2, "");
            this.imlMain.Images.SetKeyName(3, "");
            this.imlMain.Images.SetKeyName(4, "");
            this.imlMain.Images.SetKeyName(5, "");
            this.imlMain.Images.SetKeyName(6, "");
            this.imlMain.Images.SetKeyName(7, "");
            this.imlMain.Images.SetKeyName(8, "");
            this.imlMain.Images.SetKeyName(9, "");
            this.imlMain.Images.SetKeyName(10, "");
            this.imlMain.Images.SetKeyName(11, "");
            this.imlMain.Images.SetKeyName(12, "");
            this.imlMain.Images.SetKeyName(13, "");
            this.imlMain.Images.SetKeyName(14, "");
            this.imlMain.Images.SetKeyName(15, "");
            this.imlMain.Images.SetKeyName(16, "");
            this.imlMain.Images.SetKeyName(17, "");
            this.imlMain.Images.SetKeyName(18, "");
            this.imlMain.Images.SetKeyName(19, "");
            this.imlMain.Images.SetKeyName(20, "");
            this.imlMain.Images.SetKeyName(21, "");
            this.imlMain.Images.SetKeyName(22, "");
            this.imlMain.Images.SetKeyName(23, "");
            this.imlMain.Images.SetKeyName(24, "");
            this.imlMain.Images.SetKeyName(25, "");
            this.imlMain.Images.SetKeyName(26, "");
            this.imlMain.Images.SetKeyName(27, "");
            // 
            // _GTMain_Toolbars_Dock_Area_Left
            // 
            this._GTMain_Toolbars_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._GTMain_Toolbars_Dock_Area_Left.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(158)))), ((int)(((byte)(190)))), ((int)(((byte)(245)))));
            this._GTMain_Toolbars_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Left;
            this._GTMain_Toolbars_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
            this._GTMain_Toolbars_Dock_Area_Left.Location = new System.Drawing.Point(0, 54);
            this._GTMain_Toolbars_Dock_Area_Left.Name = "_GTMain_Toolbars_Dock_Area_Left";
            this._GTMain_Toolbars_Dock_Area_Left.Size = new System.Drawing.Size(0, 786);
            this._GTMain_Toolbars_Dock_Area_Left.ToolbarsManager = this.ultraToolbarsManager1;
            // 
            // _GTMain_Toolbars_Dock_Area_Right
            // 
            this._GTMain_Toolbars_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._GTMain_Toolbars_Dock_Area_Right.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(158)))), ((int)(((byte)(190)))), ((int)(((byte)(245)))));
            this._GTMain_Toolbars_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Right;
            this._GTMain_Toolbars_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
            this._GTMain_Toolbars_Dock_Area_Right.Location = new System.Drawing.Point(1233, 54);
            this._GTMain_Toolbars_Dock_Area_Right.Name = "_GTMain_Toolbars_Dock_Area_Right";
            this._GTMain_Toolbars_Dock_Area_Right.Size = new System.Drawing.Size(0, 786);
            this._GTMain_Toolbars_Dock_Area_Right.ToolbarsManager = this.ultraToolbarsManager1;
            // 
            // _GTMain_Toolbars_Dock_Area_Top
            // 
            this._GTMain_Toolbars_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._GTMain_Toolbars_Dock_Area_Top.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(158)))), ((int)(((byte)(190)))), ((int)(((byte)(245)))));
            this._GTMain_Toolbars_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Top;
            this._GTMain_Toolbars_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
            this._GTMain_Toolbars_Dock_Area_Top.Location = new System.Drawing.Point(0, 0);
            this._GTMain_Toolbars_Dock_Area_Top.Name = "_GTMain_Toolbars_Dock_Area_Top";
            this._GTMain_Toolbars_Dock_Area_Top.Size = new System.Drawing.Size(1233, 54);
            this._GTMain_Toolbars_Dock_Area_Top.ToolbarsManager = this.ultraToolbarsManager1;
            // 
            // _GTMain_Toolbars_Dock_Area_Bottom
            // 
            this._GTMain_Toolbars_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._GTMain_Toolbars_Dock_Area_Bottom.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(158)))), ((int)(((byte)(190)))), ((int)(((byte)(245)))));
            this._GTMain_Toolbars_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Bottom;
            this._GTMain_Toolbars_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
            this._GTMain_Toolbars_Dock_Area_Bottom.Location = new System.Drawing.Point(0, 840);
            this._GTMain_Toolbars_Dock_Area_Bottom.Name = "_GTMain_Toolbars_Dock_Area_Bottom";
            this._GTMain_Toolbars_Dock_Area_Bottom.Size = new System.Drawing.Size(1233, 0);
            this._GTMain_Toolbars_Dock_Area_Bottom.ToolbarsManager = this.ultraToolbarsManager1;
            // 
            // ultraDockManager1
            // 
            this.ultraDockManager1.AlphaBlendMode = Infragistics.Win.AlphaBlendMode.Disabled;
            this.ultraDockManager1.AnimationSpeed = Infragistics.Win.UltraWinDock.AnimationSpeed.StandardSpeedPlus1;
            this.ultraDockManager1.BorderStyleSplitterBars = Infragistics.Win.UIElementBorderStyle.Solid;
            this.ultraDockManager1.CaptionButtonStyle = Infragistics.Win.UIElementButtonStyle.Popup;
            this.ultraDockManager1.DefaultPaneSettings.AllowClose = Infragistics.Win.DefaultableBoolean.False;
            this.ultraDockManager1.DefaultPaneSettings.AllowDockBottom = Infragistics.Win.DefaultableBoolean.False;
            this.ultraDockManager1.DefaultPaneSettings.AllowDockLeft = Infragistics.Win.DefaultableBoolean.False;
            this.ultraDockManager1.DefaultPaneSettings.AllowDockRight = Infragistics.Win.DefaultableBoolean.False;
            this.ultraDockManager1.DefaultPaneSettings.AllowDockTop = Infragistics.Win.DefaultableBoolean.False;
            this.ultraDockManager1.DefaultPaneSettings.AllowDragging = Infragistics.Win.DefaultableBoolean.False;
            this.ultraDockManager1.DefaultPaneSettings.AllowFloating = Infragistics.Win.DefaultableBoolean.False;
            this.ultraDockManager1.DefaultPaneSettings.AllowMaximize = Infragistics.Win.DefaultableBoolean.False;
            this.ultraDockManager1.DefaultPaneSettings.AllowMinimize = Infragistics.Win.DefaultableBoolean.False;
            this.ultraDockManager1.DefaultPaneSettings.AllowResize = Infragistics.Win.DefaultableBoolean.True;
            appearance29.BorderColor = System.Drawing.SystemColors.ControlDark;
            this.ultraDockManager1.DefaultPaneSettings.Appearance = appearance29;
            this.ultraDockManager1.DefaultPaneSettings.CanDisplayAsMdiChild = Infragistics.Win.DefaultableBoolean.False;
            this.ultraDockManager1.DefaultPaneSettings.DoubleClickAction = Infragistics.Win.UltraWinDock.PaneDoubleClickAction.None;
            unpinnedTab1.DockedBefore = new System.Guid("b9876e8c-4f1b-46f7-a300-0aaf3af10834");
            unpinnedTab1.FloatingLocation = new System.Drawing.Point(198, 164);
            headsPane1.Control = this.pnlHeadsTree;
            headsPane1.MaximumSize = new System.Drawing.Size(300, 0);
            headsPane1.MinimumSize = new System.Drawing.Size(120, 0);
            headsPane1.OriginalControlBounds = new System.Drawing.Rectangle(265, 55, 220, 450);
            appearance5.BorderColor = System.Drawing.Color.Black;
            headsPane1.Settings.PaneAppearance = appearance5;
            headsPane1.Size = new System.Drawing.Size(100, 100);
            headsPane1.Text = "Heads";
            unpinnedTab1.Panes.AddRange(new Infragistics.Win.UltraWinDock.DockablePaneBase[] {
            headsPane1});
            unpinnedTab1.Settings.AllowFloating = Infragistics.Win.DefaultableBoolean.False;
            unpinnedTab1.Size = new System.Drawing.Size(206, 786);
            unpinnedTab2.ChildPaneStyle = Infragistics.Win.UltraWinDock.ChildPaneStyle.TabGroup;
            unpinnedTab2.DockedBefore = new System.Guid("b5a0389a-bfed-49d6-9823-9212b6b74e96");
            unpinnedTab2.FloatingLocation = new System.Drawing.Point(685, 169);
            DockablePane2.Control = this.Measurement;
            DockablePane2.MaximumSize = new System.Drawing.Size(300, 0);
            DockablePane2.MinimumSize = new System.Drawing.Size(120, 0);
            DockablePane2.OriginalControlBounds = new System.Drawing.Rectangle(165, 60, 140, 360);
            appearance2.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
            appearance2.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            DockablePane2.Settings.Appearance = appearance2;
            DockablePane2.Size = new System.Drawing.Size(223, 766);
            DockablePane2.Text = "Measurement";
            DockablePane5.Control = this.pnlGroups;
            DockablePane5.OriginalControlBounds = new System.Drawing.Rectangle(990, 715, 55, 10);
            DockablePane5.Size = new System.Drawing.Size(223, 766);
            DockablePane5.Text = "Grouping";
            DockablePane3.Control = this.Angles;
            DockablePane3.MaximumSize = new System.Drawing.Size(300, 0);
            DockablePane3.MinimumSize = new System.Drawing.Size(200, 0);
            DockablePane3.OriginalControlBounds = new System.Drawing.Rectangle(155, 70, 170, 360);
            appearance3.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
            appearance3.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            DockablePane3.Settings.Appearance = appearance3;
            DockablePane3.Size = new System.Drawing.Size(223, 766);
            DockablePane3.Text = "References";
            unpinnedTab2.Panes.AddRange(new Infragistics.Win.UltraWinDock.DockablePaneBase[] {
            DockablePane2,
            DockablePane5,
            DockablePane3});
            unpinnedTab2.Settings.AllowFloating = Infragistics.Win.DefaultableBoolean.False;
            unpinnedTab2.Size = new System.Drawing.Size(223, 786);
            tabGroup1.DockedBefore = new System.Guid("4c34e1d1-39cb-4512-b006-95c9dfc5efde");
            tabGroup1.Key = "Mid";
            TabA1.Control = this.ctlAngleDisp1;
            TabA1.Key = "A1";
            TabA1.OriginalControlBounds = new System.Drawing.Rectangle(209, 232, 635, 90);
            TabA1.Settings.ShowCaption = Infragistics.Win.DefaultableBoolean.False;
            TabA1.Size = new System.Drawing.Size(796, 149);
            TabA1.Text = "ctlAngleDisp1";
            TabA2.Control = this.ctlAngleDisp2;
            TabA2.Key = "A2";
            TabA2.OriginalControlBounds = new System.Drawing.Rectangle(209, 142, 635, 90);
            TabA2.Settings.ShowCaption = Infragistics.Win.DefaultableBoolean.False;
            TabA2.Size = new System.Drawing.Size(796, 149);
            TabA2.Text = "ctlAngleDisp2";
            TabA3.Control = this.ctlAngleDisp3;
            TabA3.Key = "A3";
            TabA3.OriginalControlBounds = new System.Drawing.Rectangle(209, 52, 635, 90);
            TabA3.Settings.ShowCaption = Infragistics.Win.DefaultableBoolean.False;
            TabA3.Size = new System.Drawing.Size(796, 143);
            TabA3.Text = "ctlAngleDisp3";
            tabGroup1.Panes.AddRange(new Infragistics.Win.UltraWinDock.DockablePaneBase[] {
            TabA1,
            TabA2,
            TabA3});
            tabGroup1.SelectedTabIndex = 1;
            tabGroup1.Size = new System.Drawing.Size(796, 450);
            tabGroup2.SelectedTabIndex = -1;
            tabGroup2.Size = new System.Drawing.Size(100, 100);
            this.ultraDockManager1.DockAreas.AddRange(new Infragistics.Win.UltraWinDock.DockAreaPane[] {
            unpinnedTab1,
            unpinnedTab2,
            tabGroup1,
            tabGroup2});
            this.ultraDockManager1.HostControl = this;
            this.ultraDockManager1.HotTracking = false;
            this.ultraDockManager1.ShowDisabledButtons = false;
            appearance37.BorderColor = System.Drawing.SystemColors.ControlDark;
            this.ultraDockManager1.SplitterBarAppearance = appearance37;
            this.ultraDockManager1.SplitterBarWidth = 4;
        }
    }
}
