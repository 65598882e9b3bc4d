/*
 * Applies localized text to the main form's toolbar tools, dock panes, tabs, labels and the three
 * angle displays, and shows or hides restricted toolbar tools according to the signed-in user's
 * role. SetLanguage reads each string from mobjCulture.GetText, passing a key and a fallback text.
 * It also stores several strings in fields (status bar, gloss unit, standard and "never" texts)
 * that other methods read later. It then calls helpers that redraw parts that depend on an open
 * project or an active head. SetUnitDisplay pushes one formatted unit string to all three value
 * displays, and SetRole toggles tool visibility by comparing the numeric user role with role
 * constants.
 */
using System;
using System.Windows.Forms;

using System.Xml.Serialization;

using Infragistics.Win;
using Infragistics.Win.UltraWinDock;
using Infragistics.Win.UltraWinToolbars;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinMaskedEdit;
using Infragistics.Win.UltraWinTree;
using Infragistics.Win.UltraWinTabControl;
using Infragistics.Win.UltraWinStatusBar;

using DordaVik;
using DallaLio;
using System.IO;

namespace RaldaZa
{
	public partial class GTMain : Form
	{
		#region Language..........................................................
		/// <summary>
		/// Every caption is looked up by a fixed key, so adding a toolbar tool means adding both
		/// its key here and the tool with the exact name used as the Tools index. Some calls repeat
		/// a key (for example lbl_200004_2 for each range control), so one translation entry feeds
		/// several controls. Steps that depend on an open project or active head are guarded by
		/// null checks, so this can run before either exists.
		/// </summary>
		private void SetLanguage()
		{
            //------------------------------------------------------------------------------
            // Buttons
            ultraToolbarsManager1.Tools["File"].SharedProps.Caption = mobjCulture.GetText("mnu_200001", "");            // File
            // The toolbar tool keys used as the Tools index must match the tool names defined in
            // the toolbars manager exactly, or the lookup will not find the tool.
            ultraToolbarsManager1.Tools["Import Data"].SharedProps.Caption = mobjCulture.GetText("mnu_200001_1", "");		// Import Data
            ultraToolbarsManager1.Tools["Excel Export"].SharedProps.Caption = mobjCulture.GetText("mnu_200001_2", "");		// Excel Export
            ultraToolbarsManager1.Tools["XML Export"].SharedProps.Caption = mobjCulture.GetText("mnu_200001_4", "XML Export");   //XML Export
            ultraToolbarsManager1.Tools["Quit"].SharedProps.Caption = mobjCulture.GetText("mnu_200001_3", "");              // Quit
            ultraToolbarsManager1.Tools["OpenProject"].SharedProps.Caption = mobjCulture.GetText("mnu_200001_5", "");       // Open Project
            ultraToolbarsManager1.Tools["NewProject"].SharedProps.Caption = mobjCulture.GetText("mnu_200001_6", "");        // New Project
            ultraToolbarsManager1.Tools["CloseProject"].SharedProps.Caption = mobjCulture.GetText("mnu_200001_7", "");      // Close Project
            ultraToolbarsManager1.Tools["OpenRecent"].SharedProps.Caption = mobjCulture.GetText("mnu_200001_8", "");        //Open recent
            ultraToolbarsManager1.Tools["ClearMRUList"].SharedProps.Caption = mobjCulture.GetText("mnu_200001_9", "");      //Clear recent list
			ultraToolbarsManager1.Tools["Edit"].SharedProps.Caption = mobjCulture.GetText("mnu_200002", "");                // Edit
			ultraToolbarsManager1.Tools["Delete Group"].SharedProps.Caption = mobjCulture.GetText("mnu_200002_1", "");       // delete Group
			ultraToolbarsManager1.Tools["View"].SharedProps.Caption = mobjCulture.GetText("mnu_200003", "");                // View
			ultraToolbarsManager1.Tools["Method"].SharedProps.Caption = mobjCulture.GetText("mnu_200003_2", "");            // Method
			ultraToolbarsManager1.Tools["Columns"].SharedProps.Caption = mobjCulture.GetText("mnu_200003_3", "");           // Columns
			ultraToolbarsManager1.Tools["Full Screen"].SharedProps.Caption = mobjCulture.GetText("mnu_200003_4", "");       // Full Screen
			ultraToolbarsManager1.Tools["Reset Windows"].SharedProps.Caption = mobjCulture.GetText("mnu_200003_5", "");     // Reset Windows
            ultraToolbarsManager1.Tools["Toolbars"].SharedProps.Caption = mobjCulture.GetText("mnu_200003_6", "");          // Toolbars
			ultraToolbarsManager1.Tools["HeadsRefresh"].SharedProps.Caption = mobjCulture.GetText("mnu_200003_7", "");      // Heads refresh
			ultraToolbarsManager1.Tools["Data"].SharedProps.Caption = mobjCulture.GetText("mnu_200004", "");                // Data
			ultraToolbarsManager1.Tools["Statistics"].SharedProps.Caption = mobjCulture.GetText("mnu_200004_1", "");        // Statistics
			ultraToolbarsManager1.Tools["Search Measurement"].SharedProps.Caption = mobjCulture.GetText("mnu_200004_2", "");// Search Measurement
			ultraToolbarsManager1.Tools["DataImportWizard"].SharedProps.Caption = mobjCulture.GetText("mnu_200004_3", "");  // Data import Wizard
			ultraToolbarsManager1.Tools["Action"].SharedProps.Caption = mobjCulture.GetText("mnu_200005", "");              // Action
			ultraToolbarsManager1.Tools["Measurement"].SharedProps.Caption = mobjCulture.GetText("mnu_200005_1", "");       // Measurement
            ultraToolbarsManager1.Tools["Calibrate"].SharedProps.Caption = mobjCulture.GetText("mnu_200005_2", "");         // Calibration
            ultraToolbarsManager1.Tools["Report"].SharedProps.Caption = mobjCulture.GetText("mnu_200005_3", "");            // Report
			ultraToolbarsManager1.Tools["Tools"].SharedProps.Caption = mobjCulture.GetText("mnu_200006", "");               // Tools
			ultraToolbarsManager1.Tools["Profiles"].SharedProps.Caption = mobjCulture.GetText("mnu_200006_1", "");          // Profiles
			ultraToolbarsManager1.Tools["Options"].SharedProps.Caption = mobjCulture.GetText("mnu_200006_2", "");           // Options
			ultraToolbarsManager1.Tools["ManageReferences"].SharedProps.Caption = mobjCulture.GetText("mnu_200006_3", "");  // Manage References
			ultraToolbarsManager1.Tools["UserRoles"].SharedProps.Caption = mobjCulture.GetText("mnu_200006_4", "");			// role management
            // The caption follows mblnSoftwareGUILocked as it is at the moment of the call,
            // choosing key mnu_200006_6 when locked and mnu_200006_5 otherwise. When the flag
            // changes later, the caption only changes if it is set again.
            if (mblnSoftwareGUILocked)
                ultraToolbarsManager1.Tools["LockSoftware"].SharedProps.Caption = mobjCulture.GetText("mnu_200006_6", "");	// lock software
            else
                ultraToolbarsManager1.Tools["LockSoftware"].SharedProps.Caption = mobjCulture.GetText("mnu_200006_5", "");	// unlock software
			ultraToolbarsManager1.Tools["Administration"].SharedProps.Caption = mobjCulture.GetText("mnu_200008", "");      // Administration
			ultraToolbarsManager1.Tools["FactoryCalibration"].SharedProps.Caption = mobjCulture.GetText("mnu_200005_4", "");//  Factory Calibration
			ultraToolbarsManager1.Tools["FactoryInitialisation"].SharedProps.Caption = mobjCulture.GetText("mnu_200005_5", "");//  Factory Initisalisation
			ultraToolbarsManager1.Tools["FactoryDirectLink"].SharedProps.Caption = mobjCulture.GetText("mnu_200005_6", "");
			ultraToolbarsManager1.Tools["FactorySetIDs"].SharedProps.Caption = mobjCulture.GetText("mnu_200005_7", "");     // Factory Set IDs
			ultraToolbarsManager1.Tools["Help"].SharedProps.Caption = mobjCulture.GetText("mnu_200007", "");                // Help
			ultraToolbarsManager1.Tools["Manuals"].SharedProps.Caption = mobjCulture.GetText("mnu_200007_3", "");           // Manuals
			ultraToolbarsManager1.Tools["HelpGlossToolsManual"].SharedProps.Caption = mobjCulture.GetText("mnu_200007_4", "");
            ultraToolbarsManager1.Tools["HelpBELVALIX1110Manual"].SharedProps.Caption = mobjCulture.GetText("mnu_200007_5", "");
            ultraToolbarsManager1.Tools["HelpBELVALIX1120Manual"].SharedProps.Caption = mobjCulture.GetText("mnu_200007_6", "");
            ultraToolbarsManager1.Tools["HelpBELVALIX1130Manual"].SharedProps.Caption = mobjCulture.GetText("mnu_200007_7", "");
            ultraToolbarsManager1.Tools["Contact"].SharedProps.Caption = mobjCulture.GetText("mnu_200007_2", "");        // Contact

            // These grid tools get captions here just like the menu tools, because they live in
            // the same toolbars manager.
            ultraToolbarsManager1.Tools["GridDeleteMeasurements"].SharedProps.Caption = mobjCulture.GetText("mnu_200008_1", "");    // Delete Measurements(Grid)
            ultraToolbarsManager1.Tools["GridShowMeasurement"].SharedProps.Caption = mobjCulture.GetText("mnu_200008_2", "");       // Show Measurement(Grid)
            // This text goes into a field, not onto a control, so code that asks the user to
            // confirm deleting measurements can read the current language's wording.
            mstrDeleteMeasurementsQuestionText = mobjCulture.GetText("mnu_200008_3", "");
            ultraToolbarsManager1.Tools["GridEditMeasurement"].SharedProps.Caption = mobjCulture.GetText("mnu_200008_4", "");       // Edit Measurement(Grid)
			ultraToolbarsManager1.Tools["GridStoreMeasurementInDB"].SharedProps.Caption = mobjCulture.GetText("mnu_200008_5", "");  // store in database(Grid)
			ultraToolbarsManager1.Tools["GridDontStoreMeasurementInDB"].SharedProps.Caption = mobjCulture.GetText("mnu_200008_6", "");// don't store in database(Grid)

			// Dock panes are addressed by position: index 0 and 1 here, then 3 and 2 further down.
			// Reordering the panes in the designer would put these texts on the wrong panes.
			this.ultraDockManager1.ControlPanes[0].Text = mobjCulture.GetText("lbl_200001", "Heads");            // Heads
			this.ultraDockManager1.ControlPanes[1].Text = mobjCulture.GetText("lbl_200002", "");            // Measurements

            areGeometrie.Text = mobjCulture.GetText("lbl_200002_1", "Geometrie");                                    // Geometrie
            areMesureMode.Text = mobjCulture.GetText("lbl_200002_2", "Measure mode");                                   // Messmodes
            btnSingle.Text = mobjCulture.GetText("lbl_200002_3", "Single");                                       // single
            btnContinous.Text = mobjCulture.GetText("lbl_200002_4", "Continous");                                    // continouos
            lblIntervall.Text = mobjCulture.GetText("lbl_200002_5", "Intervall");                                    // Intervall
            chkGroupIncrement.Text = mobjCulture.GetText("lbl_200040", "");                                 // Groupincrement
            // Both sequence increment labels use the same fallback text as lblIntervall, but each
            // has its own key.
            lblSequenceIncrement1.Text = mobjCulture.GetText("lbl_200041", "Intervall");
            lblSequenceIncrement2.Text = mobjCulture.GetText("lbl_200042", "Intervall");
			lblGroupname.Text = mobjCulture.GetText("lbl_200044", "");                                      // Groupname
			lblSampleName.Text = mobjCulture.GetText("lbl_200045", "");                                     // Samplename
			lblRemark.Text = mobjCulture.GetText("lbl_200046", "");                                         // Remark
            lblSelectGeometry.Text = mobjCulture.GetText("lbl_200080", "");
            btnSequenceShow.Text = mobjCulture.GetText("lbl_200081", "");

			btnDisplayEntireGroup.Text = mobjCulture.GetText("lbl_200047", ""); // Display entire group
			btnDisplaySingleSeq.Text = mobjCulture.GetText("lbl_200048", "");   // Display single seq
			btnManageGroups.Text = mobjCulture.GetText("lbl_200049", "");		// Manage Groups
			btnReferenceManage.Text = mobjCulture.GetText("lbl_200060", "");	// Manage References
			lblReferenceSelect.Text = mobjCulture.GetText("lbl_200061", "");	// Select Reference
			lblSequenceTitle.Text = mobjCulture.GetText("lbl_200039", "");		// Sequence
            // This label uses the plain word Sequence as its lookup key rather than a numbered
            // lbl_ key.
            lblSequenceName.Text = mobjCulture.GetText("Sequence", ""); //Sequence
            lblGroupsTitle.Text = mobjCulture.GetText("lbl_200038", "");		// Group

			btnMeassurements.Text = mobjCulture.GetText("lbl_200002_8", "Measurements");     // Measurements
			lblNumber.Text = mobjCulture.GetText("lbl_200002_9", "No.");            // Number
            btnMaxMesures.Text = mobjCulture.GetText("lbl_200002_10", "Max. Measurements");		  // Maximale messungen
            areSave.Text = mobjCulture.GetText("lbl_200002_11", "Save");				  // save
            btnSaveMeasures.Text = mobjCulture.GetText("lbl_200002_12", "Save measurements");		 // save measurements
            // The ready and measure texts are stored first and then applied through
            // SetMainStatusBarReadyMeasure. That call is skipped when no project is open, so the
            // fields must be set before it.
            mstrStatusBarReadyText = mobjCulture.GetText("lbl_200002_13", "Ready");		//"Ready"
            mstrStatusBarMeasureText = mobjCulture.GetText("lbl_200002_14", "Measure");	//"Measure"
            if(mobjActiveProject != null)
                SetMainStatusBarReadyMeasure();

            // mstrGlossUnitText must be set before SetSetGeometrieCulture runs and before it is
            // handed to the three angle displays further down.
            mstrGlossUnitText = mobjCulture.GetText("lbl_200004_0", "[GU]");
            mstrGeometryText = mobjCulture.GetText("lbl_200004_1", "Geometry");
			//	Display 
			if(mobjActiveProject != null)
                SetSetGeometrieCulture();
            // The three entries are in a fixed order: single value, average, difference. The same
            // array is given to the three range controls and the three angle displays, so its
            // order matters to each of them. Its keys (lbl_200015, lbl_200011, lbl_200014) are
            // also used on their own below.
            string[] strTextValues = { mobjCulture.GetText("lbl_200015", "Single Value"), mobjCulture.GetText("lbl_200011", "Average"), 
									   mobjCulture.GetText("lbl_200014", "Difference GU")};

            // The three range controls (A1, A2, A3) receive identical texts. Each must be set
            // separately because each is its own control instance.
            ctlA1DisplayRanges.lblUpperRange.Text = mobjCulture.GetText("lbl_200004_2", "Upper range"); // Upper range
            ctlA1DisplayRanges.lblMidRange.Text = mobjCulture.GetText("lbl_200004_3", "Mid range"); // Mid range
            ctlA1DisplayRanges.lblLowerRange.Text = mobjCulture.GetText("lbl_200004_4", "Lower range"); // Lower range
            ctlA1DisplayRanges.lblValueDisplayModeText.Text = mobjCulture.GetText("lbl_200004_5", "Select mode:"); // labelcaption select mode
            ctlA1DisplayRanges.ValueDisplayModeText = strTextValues;

            ctlA2DisplayRanges.lblUpperRange.Text = mobjCulture.GetText("lbl_200004_2", "Upper range"); // Upper range
            ctlA2DisplayRanges.lblMidRange.Text = mobjCulture.GetText("lbl_200004_3", "Mid range"); // Mid range
            ctlA2DisplayRanges.lblLowerRange.Text = mobjCulture.GetText("lbl_200004_4", "Lower range"); // Lower range
            ctlA2DisplayRanges.lblValueDisplayModeText.Text = mobjCulture.GetText("lbl_200004_5", "Select mode:"); // labelcaption select mode
            ctlA2DisplayRanges.ValueDisplayModeText = strTextValues;

            ctlA3DisplayRanges.lblUpperRange.Text = mobjCulture.GetText("lbl_200004_2", "Upper range"); // Upper range
            ctlA3DisplayRanges.lblMidRange.Text = mobjCulture.GetText("lbl_200004_3", "Mid range"); // Mid range
            ctlA3DisplayRanges.lblLowerRange.Text = mobjCulture.GetText("lbl_200004_4", "Lower range"); // Lower range
            ctlA3DisplayRanges.lblValueDisplayModeText.Text = mobjCulture.GetText("lbl_200004_5", "Select mode:"); // labelcaption select mode
            ctlA3DisplayRanges.ValueDisplayModeText = strTextValues;

            // UpdateReferenceDisplay runs after the range texts are set, so the reference view is
            // redrawn with the new language.
            UpdateReferenceDisplay();
			// current head
			this.ultraDockManager1.ControlPanes[3].Text = mobjCulture.GetText("lbl_200003", "");			//"Current Head"
			// Pane 2 takes key lbl_200004, while the gloss unit and geometry strings use keys
			// lbl_200004_0 and lbl_200004_1.
			this.ultraDockManager1.ControlPanes[2].Text = mobjCulture.GetText("lbl_200004", "");
            areCurrHead.Text = mobjCulture.GetText("lbl_200003_1", "Current Head");            //"Current Head"
            lblName.Text = mobjCulture.GetText("lbl_200003_2", "Name");                   //"Name"
            lblAngles.Text = mobjCulture.GetText("lbl_200003_3", "Angles");                   //"Angles"
            lblSerialNo.Text = mobjCulture.GetText("lbl_200003_4", "Serial No");                 //"Serial No"
            lblType.Text = mobjCulture.GetText("lbl_200003_5", "Type");                   //"Type"
            lblVersion.Text = mobjCulture.GetText("lbl_200003_6", "Version");                //"Version"
            lblFirmware.Text = mobjCulture.GetText("lbl_200003_7", "Firmware");               //"Firmware"
            lblExpires.Text = mobjCulture.GetText("lbl_200003_8", "Expires");                //"Expires"
            areCalibration.Text = mobjCulture.GetText("lbl_200003_9", "Angle");        //"Calibration"
            lblStandard.Text = mobjCulture.GetText("lbl_200003_10", "Standard");               //"Standard"
            lblCalStandardVal.Text = mobjCulture.GetText("lbl_200003_11", "Standart value");          //"Standart value"
            lblCalStandName.Text = mobjCulture.GetText("lbl_200003_12", "Calibrated on");            //"Calibrated on"
            lblCalDate.Text = mobjCulture.GetText("lbl_200003_13", "Last calibration");               //"Last calibration"
            lblCalFactDate.Text = mobjCulture.GetText("lbl_200003_14", "Last factory calibration");           //"Last factory calibration"
            lblCalFactNext.Text = mobjCulture.GetText("lbl_200003_15", "Next factory calibration");         //"Next factory calibration"
            lblIsOnStandard.Text = mobjCulture.GetText("lbl_200003_16", "Head is on Standard");            //"Head is on Standard"
            // Stored for later use when a head's expiry date is shown, rather than set on a label
            // here.
            mstrExpiresNeverText = mobjCulture.GetText("lbl_200003_17", "never");           // logo expires never

            // Tabs are addressed by index. Tab 0 and tab 1 of each tab control must stay in this
            // order for the texts to match.
            ultraTabControl1.Tabs[0].Text = mobjCulture.GetText("lbl_200005", "");            // Current Head
			ultraTabControl1.Tabs[1].Text = mobjCulture.GetText("lbl_200006", "");            // Tabpage Messages

            ultraTabControl2.Tabs[0].Text = mobjCulture.GetText("lbl_200050", "");            // Tabpage Heads
            // The status tab and the status title label share key lbl_200051, so they always show
            // the same text.
            ultraTabControl2.Tabs[1].Text = mobjCulture.GetText("lbl_200051", "Status messages");            // Tabpage Statusbar
            lblStatusTitle.Text = mobjCulture.GetText("lbl_200051", "Status messages");                      // Resultstriangle Titletext

            //------------------------------------------------------------------------------
            // displays for results
            ctlAngleDisp1.stMinPre = mobjCulture.GetText("lbl_200009", "Max. ");   //"Max. "
            ctlAngleDisp1.stMaxPre = mobjCulture.GetText("lbl_200010", "Min. ");   //"Min. "
            ctlAngleDisp1.stAveragePre = mobjCulture.GetText("lbl_200011", "Av. ");   //"Av. "
            ctlAngleDisp1.stCountPre = mobjCulture.GetText("lbl_200012", "# ");   //"# "
            ctlAngleDisp1.stSigmaPre = mobjCulture.GetText("lbl_200013", "Dev. ");   //"Dev. "
            // ReferenceDifferenceText and SingleValueText reuse keys lbl_200014 and lbl_200015,
            // which are also the third and first entries of strTextValues.
            ctlAngleDisp1.ReferenceDifferenceText = mobjCulture.GetText("lbl_200014", "Dev. ");  
            ctlAngleDisp1.SingleValueText = mobjCulture.GetText("lbl_200015", "Single Value");  
            ctlAngleDisp1.ValueDispModeText = strTextValues;
            // Every angle display gets the short gloss unit text stored above and a separate long
            // form from key lbl_200004_6.
            ctlAngleDisp1.DisplayValue.GlossUnitText = mstrGlossUnitText;
            ctlAngleDisp1.DisplayGraph.GlossUnitsLongText = mobjCulture.GetText("lbl_200004_6", "Gloss units"); // gloss units long

            ctlAngleDisp2.stMinPre = mobjCulture.GetText("lbl_200009", "Max. ");   //"Max. "
            ctlAngleDisp2.stMaxPre = mobjCulture.GetText("lbl_200010", "Min. ");   //"Min. "
            ctlAngleDisp2.stAveragePre = mobjCulture.GetText("lbl_200011", "Av. ");   //"Av. "
            ctlAngleDisp2.stCountPre = mobjCulture.GetText("lbl_200012", "# ");   //"# "
            ctlAngleDisp2.stSigmaPre = mobjCulture.GetText("lbl_200013", "Dev. ");   //"Dev. "
            ctlAngleDisp2.ReferenceDifferenceText = mobjCulture.GetText("lbl_200014", "Dev. ");  
            ctlAngleDisp2.SingleValueText = mobjCulture.GetText("lbl_200015", "Single Value");  
            ctlAngleDisp2.ValueDispModeText = strTextValues;
            ctlAngleDisp2.DisplayValue.GlossUnitText = mstrGlossUnitText;
            ctlAngleDisp2.DisplayGraph.GlossUnitsLongText = mobjCulture.GetText("lbl_200004_6", "Gloss units"); // gloss units long

            ctlAngleDisp3.stMinPre = mobjCulture.GetText("lbl_200009", "Max. ");   //"Max. "
            ctlAngleDisp3.stMaxPre = mobjCulture.GetText("lbl_200010", "Min. ");   //"Min. "
            ctlAngleDisp3.stAveragePre = mobjCulture.GetText("lbl_200011", "Av. ");   //"Av. "
            ctlAngleDisp3.stCountPre = mobjCulture.GetText("lbl_200012", "# ");   //"# "
            ctlAngleDisp3.stSigmaPre = mobjCulture.GetText("lbl_200013", "Dev. ");   //"Dev. "
            ctlAngleDisp3.ReferenceDifferenceText = mobjCulture.GetText("lbl_200014", "Dev. ");  
            ctlAngleDisp3.SingleValueText = mobjCulture.GetText("lbl_200015", "Single Value");  
            ctlAngleDisp3.ValueDispModeText = strTextValues;
            ctlAngleDisp3.DisplayValue.GlossUnitText = mstrGlossUnitText;
            ctlAngleDisp3.DisplayGraph.GlossUnitsLongText = mobjCulture.GetText("lbl_200004_6", "Gloss units"); // gloss units long

            // Only with an open project does the chained assignment give all three displays the
            // mode texts through ValueDispModeTextSet. The plain ValueDispModeText assignments
            // above run in every case.
            if(mobjActiveProject != null)
                ctlAngleDisp1.ValueDispModeTextSet = ctlAngleDisp2.ValueDispModeTextSet = ctlAngleDisp3.ValueDispModeTextSet = strTextValues;

            btnMeasure.Text = mobjCulture.GetText("lbl_200022", "Measure");	//"Measure"
            btnCancelMaes.Text = mobjCulture.GetText("lbl_200021", "Cancel");	//"Cancel"


			// The custom, factory, yes and no texts are stored in fields before SetCalStandNames
			// is called on the active head. With no active head that call is skipped and the
			// fields are simply kept.
			mstrStandardCustomText = mobjCulture.GetText("lbl_200030", "Custom"); //"Custom"
			mstrStandardFactoryText = mobjCulture.GetText("lbl_200031", "Factory"); //"Factory"
			mstrIsOnStandardYesText = mobjCulture.GetText("lbl_200032", "Yes"); //"Yes"
			mstrIsOnStandardNoText = mobjCulture.GetText("lbl_200033", "No"); //"No"
			if(mobjActiveHead != null)
				mobjActiveHead.SetCalStandNames();
			
			//------------------------------------------------------------------------------
			//treeview
			if(lstHeadTree.Nodes.Count > 0)
				lstHeadTree.Nodes["BlankNode"].Text = mobjCulture.GetText("lbl_200020", "Glossmeters");       //"Glossmeters";
			// The refresh button is captioned in every case. The tree's BlankNode just above is
			// only renamed when the tree has at least one node, because indexing an empty
			// collection by key would find nothing to set.
			btnHeadsTreeRefresh.Text = mobjCulture.GetText("lbl_200024", "Refresh");		//"Refresh"

            // These two wait texts come from DordaVik.ZEUtility.GlobalCulture instead of
            // mobjCulture, so they follow that shared culture object.
            mstrPleaseWaitText = DordaVik.ZEUtility.GlobalCulture.GetText("lbl_231000", "Please Wait");      //"Please Wait"
            mstrReadHeadWaitText = DordaVik.ZEUtility.GlobalCulture.GetText("lbl_231001", "Please Wait");    // Please wait chosen head should be read out
			// The start page sets its own texts. Its recent-projects list is then refilled only
			// when mobjMRUOpenList exists.
			lorsaTecStartPage1.SetLanguage();
            if (mobjMRUOpenList != null) lorsaTecStartPage1.FillMRUList(mobjMRUOpenList);
		}

		/// <summary>
		/// Builds one unit string and sends it to all three value displays so they always show the
		/// same unit.
		/// </summary>
		private void SetUnitDisplay(string unit)
		{
            // A null unit is formatted as String.Empty through cUnitSquareBracket, so the displays
            // still get the format's fixed text and never a null string.
            string stUnit = (unit != null ? string.Format(cUnitSquareBracket, unit) : string.Format(cUnitSquareBracket, String.Empty));
			ctlAngleDisp1.DisplayValue.SetValueTextUnit(stUnit);
			ctlAngleDisp2.DisplayValue.SetValueTextUnit(stUnit);
			ctlAngleDisp3.DisplayValue.SetValueTextUnit(stUnit);
		}
		#endregion

		#region Role..............................................................
		/// <summary>
		/// Each of the three checks stands alone and sets visibility both ways. Running this again
		/// after a role change therefore both shows and hides tools. A smaller or equal role number
		/// passes the two range checks.
		/// </summary>
		private void SetRole()
		{
			// The Administration menu and factory calibration are shown together for the
			// administrator role and for any role with a smaller number.
			if (mobjAppSettings.User.Role <= (int)ZEUserRagn.cAdministrator)	// ist man Administrator oder noch hoeher
			{
				this.ultraToolbarsManager1.Tools["Administration"].SharedProps.Visible = true;
				this.ultraToolbarsManager1.Tools["FactoryCalibration"].SharedProps.Visible = true;
				
			}
			else
			{
				this.ultraToolbarsManager1.Tools["Administration"].SharedProps.Visible = false;
				this.ultraToolbarsManager1.Tools["FactoryCalibration"].SharedProps.Visible = false;
			}

			// The service check is separate from the administrator check. Which roles pass both
			// depends on the values of the ZEUserRagn constants.
			if (mobjAppSettings.User.Role <= (int)ZEUserRagn.cService) // sind wir service oder noch hoeher
			{
				this.ultraToolbarsManager1.Tools["FactoryInitialisation"].SharedProps.Visible = true;
				this.ultraToolbarsManager1.Tools["FactoryDirectLink"].SharedProps.Visible = true;
                // LineFit is only shown or hidden here; SetLanguage gives it no caption.
                this.ultraToolbarsManager1.Tools["LineFit"].SharedProps.Visible = true;
			}
			else
			{
				this.ultraToolbarsManager1.Tools["FactoryInitialisation"].SharedProps.Visible = false;
				this.ultraToolbarsManager1.Tools["FactoryDirectLink"].SharedProps.Visible = false;
                this.ultraToolbarsManager1.Tools["LineFit"].SharedProps.Visible = false;
			}

			// This uses equality, not <=, so only a role exactly equal to cFactory sees
			// FactorySetIDs. Roles with smaller numbers do not.
			if (mobjAppSettings.User.Role == (int)ZEUserRagn.cFactory) // Nur der Factory-User kann die gloss IDs einstellen
				this.ultraToolbarsManager1.Tools["FactorySetIDs"].SharedProps.Visible = true;
			else
				this.ultraToolbarsManager1.Tools["FactorySetIDs"].SharedProps.Visible = false;
            
		}
		#endregion

	}
}
