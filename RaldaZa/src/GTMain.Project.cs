/*
 * Drives the main form through startup, project activation and head switching, and keeps controls,
 * toolbar tools and admin entries in step with whether a project and an attached head exist.
 * GTMain_Load locks the UI, shows the start page through SetActiveProject(null) and can then open
 * a project from a given path. Activating a project reloads heads, references and the database,
 * restores the last used head, and calls SetActiveHead to fill the displays. It then warns about
 * serial numbers found in the database that no longer belong to any head, and checks the unit
 * setup. Both projects and heads are shared through mobjActiveProject, mobjActiveHead, mobjDB and
 * the ZEUtility globals.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Reflection;
using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.Shared;
using Infragistics;
using Infragistics.Win.UltraWinTree;
using Infragistics.Win.UltraWinToolbars;
using Infragistics.Win.UltraWinTabControl;
using Infragistics.Excel;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinGrid.ExcelExport;
using Infragistics.Win.UltraWinTabs;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinDock;
using DordaVik;

namespace RaldaZa
{
	public partial class GTMain : System.Windows.Forms.Form
	{
		private void GTMain_Load(object sender, System.EventArgs e)
		{			
			// Hides the middle area and disables the tools before anything else, so nothing can be
			// used while settings and heads are still being read.
			LockProject(false);
			
			this.Text = " Telsadex GlossTools";
			mblnSoftwareGUILocked = mobjAppSettings.GetSoftwareLockedState();
			LockSoftwareManipulation(mblnSoftwareGUILocked);
			SetLanguage();	
			SetMainStatusBarReadyMeasure();
			// The MRU list must be fetched before SetActiveProject(null) below, because the start
			// page fills its recent list from mobjMRUOpenList.
			mobjMRUOpenList = (ListTool)ultraToolbarsManager1.Tools["MRUOpenList"];
			mobjAppSettings.GetMRUList(ref mobjMRUOpenList);
			mdlgSplash.Close();
			Activate();
			SetRole();
			// Lets pending paint messages from closing the splash and activating the form run
			// before the heads tree is filled.
			System.Windows.Forms.Application.DoEvents();
			FillHeadsTree();
			RightPaneActivateTab(RightPaneTab.Measurement);
			// With no project, this shows the start page, closes the database connection and
			// disables CloseProject.
			SetActiveProject(null);
			mobjStatusManager.UpdateHeadStatus(mobjActiveHead);
			
			//mod for automatikupload 27.04.2007
			if (File.Exists(mstrOpenGTFromProjectFilePath))
			{
				// Runs only when a project path was given at startup. An exception from LoadData
				// or from activating the project is caught with no message, so the form stays
				// open.
				ZenviNex.lorsaTecProject lobjProject = new ZenviNex.lorsaTecProject();
				try
				{				
					lobjProject.LoadData(mstrOpenGTFromProjectFilePath);	
					SetActiveProject(lobjProject);
				}
				catch
				{
				}
			}
			//END mod for automatikupload 27.04.2007
		}
	
		private void ultraTabControl1_SizeChanged(object sender, System.EventArgs e)
		{			
			// Saving is skipped while loading or closing. mblnFormIsLoading is cleared only in
			// SetActiveHead, so sizes seen before the first head activation are not stored.
			if (!mblnFormIsClosing && !mblnFormIsLoading) 
			{
				// The catch covers a null active head or a missing "Mid" dock area.
				try
				{
					mobjActiveHead.MiddleSize=ultraDockManager1.DockAreas["Mid"].Size.Height;
				}
				catch
				{
				}
			}
		}

		/// <summary>
		/// Stores the splitter position as the display width of the angle that matches the sender's
		/// name. For example, dragging ctlAngleDisp2 to X=350 sets A2.DispSize to 350, and an
		/// unmatched name changes nothing.
		/// </summary>
		private void OnDisplayMidSplitterSized(object sender,System.Windows.Forms.SplitterEventArgs e)
		{
			try
			{
				DallaLio.lorsaTecAngleDisplay lobjActiveDisplay=(DallaLio.lorsaTecAngleDisplay)sender;
				if (lobjActiveDisplay.Name=="ctlAngleDisp1")
					mobjActiveHead.A1.DispSize=e.X;
				if (lobjActiveDisplay.Name=="ctlAngleDisp2")
					mobjActiveHead.A2.DispSize=e.X;
				if (lobjActiveDisplay.Name=="ctlAngleDisp3")
					mobjActiveHead.A3.DispSize=e.X;
			} 
			catch
			{
				// On any failure, such as a sender that is not an angle display, all three widths
				// fall back to 200, but only when a head is active.
				if (mobjActiveHead!=null)
				{
					mobjActiveHead.A1.DispSize=200;
					mobjActiveHead.A2.DispSize=200;
					mobjActiveHead.A3.DispSize=200;				
				}
			}
		}

		/// <summary>
		/// Copies the display's visibility flag to the matching angle of the active head. Failures,
		/// including a null head, are ignored.
		/// </summary>
		private void OnDisplayVisBtnClicked(object sender, System.EventArgs e)
		{
			try
			{
				DallaLio.lorsaTecAngleDisplay lobjActiveDisplay=(DallaLio.lorsaTecAngleDisplay)sender;
				if (lobjActiveDisplay.Name=="ctlAngleDisp1")
					mobjActiveHead.A1.DispView=lobjActiveDisplay.bVisState;
				if (lobjActiveDisplay.Name=="ctlAngleDisp2")
					mobjActiveHead.A2.DispView=lobjActiveDisplay.bVisState;
				if (lobjActiveDisplay.Name=="ctlAngleDisp3")
					mobjActiveHead.A3.DispView=lobjActiveDisplay.bVisState;
			} 
			catch
			{				
			}
		}

		private void SetActiveProject(ZenviNex.lorsaTecProject Project)
		{
			// Stays false until the new project is fully set up, so code that checks it treats the
			// project as not yet loaded.
			mblnProjectIsLoaded = false;
			mobjActiveProject=Project;
			// Other classes read the project through ZEUtility.GlobalProject, so it is updated
			// together with the field, including when it is cleared to null.
			ZEUtility.GlobalProject=mobjActiveProject;
			string lstrDeviceDBexchangeMsg=null;
			string lstrMessageBoxCaption=null;
			// Paired with the ResumeLayout after both branches, so the controls are laid out once
			// at the end.
			this.SuspendLayout();		
			if (mobjActiveProject==null)
			{
				//Kein aktives Project 
				this.Text="Telsadex GlossTools "+ mobjAppSettings.Version;
				LockSoftwareManipulation(mblnSoftwareGUILocked);
				LockProject(false);
				//Densplay etc. auf StartPage Parameter umstellen
				lorsaTecStartPage1.BackColor=Color.White;
				lorsaTecStartPage1.Dock=DockStyle.Fill;
				lorsaTecStartPage1.Location=new Point(0,0);
				lorsaTecStartPage1.Name="lorsaTecStartPage1";
				// With Dock set to Fill, this size is replaced by the client area as soon as the
				// page is docked.
				lorsaTecStartPage1.Size=new Size(432,343);
				lorsaTecStartPage1.TabIndex=0;
				// The refresh hint on the start page is shown only when no head is active.
				if (mobjActiveHead == null)
				{
					lorsaTecStartPage1.ShowHeadRefreshHelp = true;	
				}
				else
				{
					lorsaTecStartPage1.ShowHeadRefreshHelp = false;	
				}
				lorsaTecStartPage1.FillMRUList(mobjMRUOpenList);
				// The start page is added only once, because activating a project removes it and
				// closing the project adds it again.
				if (!this.Controls.Contains(lorsaTecStartPage1))
				{
					this.Controls.Add(lorsaTecStartPage1);
				}
				mobjDB.CloseConnection();
				ultraToolbarsManager1.Tools["CloseProject"].SharedProps.Enabled=false;
				RightPaneReadActiveTab();
			}
			else
			{
				//aktives Projekt
				this.Cursor=Cursors.WaitCursor;
				// Shows the wait label and pumps messages so it paints before the blocking head
				// and database loads.
				SetlblWaitTextWidthLeft(mstrReadHeadWaitText);
				lblWait.Show();
				System.Windows.Forms.Application.DoEvents();
				this.Text=" " + mobjActiveProject.General.Name + " - Telsadex GlossTools "+ mobjAppSettings.Version;
				ZEUtility.GlobalProject=mobjActiveProject;
				ultraToolbarsManager1.Tools["CloseProject"].SharedProps.Enabled=true;

				// Clearing first keeps heads from the previous project out of the collection
				// before the new project's data folder is read.
				mobjHeads.Clear();
				mobjHeads.LoadData(mobjActiveProject.General.Path + "\\data\\");
				mobjBase.CheckDevicesAndSetHeadState(); //hier alle heads einlesen

				SetlblWaitTextWidthLeft(mstrPleaseWaitText);

				// A project with its own references reads them from its data folder (ReferenceType
				// 1). Otherwise the global table under the application path is used (ReferenceType
				// 0).
				if (mobjActiveProject.General.IsProjectReference)
				{
					ZEUtility.GlobalReferences.ReadData(ZEUtility.GlobalProject.General.Path + "\\data\\",ZEUtility.GlobalAppSettings.Path.ReferencesFile);
					ZEUtility.GlobalReferences.ReferenceType = 1;
				}
				else
				{
					ZEUtility.GlobalReferences.ReadData(ZEUtility.GlobalAppSettings.Path.AppPath + ZEUtility.GlobalAppSettings.Path.TablePath,ZEUtility.GlobalAppSettings.Path.GlobalReferencesFile);			
					ZEUtility.GlobalReferences.ReferenceType = 0;
				}
				FillReferencesCombo();
				#region Oeffnen DB
				mobjDB=null;
				// A new database object replaces the old one, and ZEUtility.GlobalDataBase is
				// pointed at it so that other classes use the same connection.
				mobjDB=new ZenviNex.lorsaTecDataBase();
				ZEUtility.GlobalDataBase=mobjDB;
				mobjDB.OpenConnection(mobjActiveProject.General.Path + "\\data\\",mobjAppSettings.Path.DBFile,mobjAppSettings.DBType);
				// Serial numbers stored in the database are captured now and compared later with
				// the heads in the project.
				ArrayList larrLocalSerialNumbers = mobjDB.GetSerialNumbers();
				// The grid shows the newest rows first, while the angle graphs and values read
				// rows in ascending ID order.
				mobjDB.FilteredData.Sort="ID DESC";
				mobjDB.A1FilteredData.Sort="ID";
				mobjDB.A2FilteredData.Sort="ID";
				mobjDB.A3FilteredData.Sort="ID";
				ultraGrid1.DataSource=mobjDB.FilteredData;
				ctlAngleDisp1.DisplayGraph.DataSource=mobjDB.A1FilteredData;
				ctlAngleDisp2.DisplayGraph.DataSource=mobjDB.A2FilteredData;
				ctlAngleDisp3.DisplayGraph.DataSource=mobjDB.A3FilteredData;
				ctlAngleDisp1.DisplayValue.DataSource=mobjDB.A1FilteredData;
				ctlAngleDisp2.DisplayValue.DataSource=mobjDB.A2FilteredData;
				ctlAngleDisp3.DisplayValue.DataSource=mobjDB.A3FilteredData;

				#endregion
				#region letzten Kopf holen wenn status änderung aufgetreten muss SaveData des Kopfes noch ausgeführt werden
				//letzten Kopf holen
				if (mobjActiveProject.General.LastHead!=null)
				{
					//zuletzt benutzen Kopf holen
					ZenviNex.lorsaTecHead lobjLast=mobjHeads.GetHeadByID(mobjActiveProject.General.LastHead);
					// The last used head is activated only when it still exists among the loaded
					// heads and is not already active.
					if (lobjLast!=null)
					{
						//der zuletzt benutzte Kopf ist nicht aktiv
						if (!lobjLast.IsActiveHead)
							mobjBase.SetActiveHead(lobjLast.SerialID);
					}
					FillHeadsTree();
				}
				#endregion
				// Enables the controls but leaves the middle area alone; that area is opened a few
				// steps below, after the head is set.
				LockProject(true,false);
				
				#region Pannel intitalisierung
				// aktueller Kopf abfragen
				SetActiveHead();
				// Null when there is no head or its serial is null or empty, so no serial is
				// removed from the comparison list below.
				string lstrActiveHead = (mobjActiveHead!=null && mobjActiveHead.SerialID!=null && mobjActiveHead.SerialID!=string.Empty)?mobjActiveHead.SerialID:null;
				#endregion

				mobjStatusManager.UpdateHeadStatus(mobjActiveHead);
				LockSoftwareManipulation(mblnSoftwareGUILocked);
				this.Cursor=Cursors.Default;
				// Set just before the heads are saved, after the head status and software lock
				// have been applied again.
				mblnProjectIsLoaded = true;
				mobjHeads.SaveData();
				ultraDockManager1.DockAreas["Mid"].Closed=false;
				ultraTabControl1.Visible=true;
				panel2.Visible=true;
				// Removing the start page lets the measurement layout take the client area.
				this.Controls.Remove(lorsaTecStartPage1);

				SetAngleDisplaysValues();

				#region compara with device
				lblWait.Hide();

				// An empty head collection triggers a tree refresh.
				if (mobjHeads.Count==0)
					HeadsTreeRefresh();
				RightPaneActivateTab();
				
				// Works out which serials are orphaned: database serials, minus the active head's
				// serial, minus every key in mobjHeads. For example, if the database has A, B and
				// C, A is active and the heads hold B, then only C is listed.
				if (larrLocalSerialNumbers!=null && larrLocalSerialNumbers.Count > 0)
				{

					int lintFoundPos = -1;

					// die letzte aktive SN rausnehmen, weil diese i.d.R. zum offline Heads System nicht hinzugefügt wird.
					if (lstrActiveHead != null)
					{
						lintFoundPos = larrLocalSerialNumbers.IndexOf(lstrActiveHead);
						if (lintFoundPos >= 0)
						{
							larrLocalSerialNumbers.RemoveAt(lintFoundPos);							
						}
					}

					if (larrLocalSerialNumbers.Count > 0)
					{
						// die heads rausnehmen
						foreach (DictionaryEntry ldicEntry in mobjHeads) 
						{
							// 1. d.h. Heads und "DirectLink" rausnehmen
							if (ldicEntry.Key != null)
							{
								lintFoundPos = larrLocalSerialNumbers.IndexOf(ldicEntry.Key);
								if (lintFoundPos >= 0)
								{
									larrLocalSerialNumbers.RemoveAt(lintFoundPos);
									if (larrLocalSerialNumbers.Count <= 0)
									{
										break;
									}
								}
							}
						}

						if (larrLocalSerialNumbers.Count > 0)
						{
							lstrMessageBoxCaption = mobjCulture.GetText("Information",""); // Information
							lstrDeviceDBexchangeMsg = mobjCulture.GetText("msg_200001_1",""); // Head(s) has/have been removed from the project since the last session.
							lstrDeviceDBexchangeMsg = lstrDeviceDBexchangeMsg + "\n";
							// Each remaining serial is put on its own indented line between the
							// two localized texts.
							foreach (string lstrSN in larrLocalSerialNumbers) 
							{
								lstrDeviceDBexchangeMsg = lstrDeviceDBexchangeMsg + "\n   S/N " + lstrSN;
							}
							lstrDeviceDBexchangeMsg = lstrDeviceDBexchangeMsg + "\n\n"; 
							lstrDeviceDBexchangeMsg = lstrDeviceDBexchangeMsg + mobjCulture.GetText("msg_200001_2",""); // Do you want to restore this head(s) to the project?
						}
					}
				}
				#endregion
			}
			// Runs in both branches, followed by a tree refresh, so the tree matches whichever
			// state was just set.
			this.ResumeLayout(true);
			FillHeadsTree();

			// The message is shown only after layout resumes, so the dialog appears over the
			// finished form. It has only an OK button.
			if (lstrDeviceDBexchangeMsg != null)
			{
				MessageBox.Show(lstrDeviceDBexchangeMsg, lstrMessageBoxCaption, MessageBoxButtons.OK, MessageBoxIcon.Information);
			}


			
			#region Group Unit Information
			// Unit checks run only with an open project and a known connected device.
			if (mobjActiveProject != null && mobjUSBComm != null && mobjUSBComm.CurrentDevice != null)
			{
				// Devices with VERSIONID_1130 go through SuppressHelper, which also reports scan
				// mode and a % to GU switch. Other devices use UnitHelper, which reports only a
				// unit mismatch.
				if (mobjUSBComm.CurrentDevice.VersionID == Codes.VersionIDs.VERSIONID_1130)
				{
					if (mobjActiveHead != null)
					{
						SuppressHelper.Instance.SetGroupUnit(mobjDB, mobjActiveHead.Run.Group);
						SetUnitDisplay(SuppressHelper.Instance.GroupUnit);
					}
					if ( SuppressHelper.Instance.IsScanActive ) ShowMessageScanMode();
					if ( SuppressHelper.Instance.IsUnitUnequal ) ShowMessageUnit(SuppressHelper.Instance.ActiveUnit);
					if ( SuppressHelper.Instance.IsPercentToGu ) ShowMessageCalib();
				}
				else
				{
					if (mobjActiveHead != null)
					{
						UnitHelper.Instance.SetGroupUnit(mobjDB, mobjActiveHead.Run.Group);
						SetUnitDisplay(UnitHelper.Instance.GroupUnit);
					}
					if ( UnitHelper.Instance.IsUnitUnequal ) ShowMessageUnit(UnitHelper.Instance.ActiveUnit);
				}
			}
			#endregion

			// The average is recalculated in both states, but USB polling starts only when a head
			// is active.
			SetAverage();			
			if (mobjActiveHead != null)
			{
				mobjUSBComm.USBPollingStart();
			}
		}

		private void ShowMessageScanMode()
		{
			// These notices stay silent unless the active head is attached, so a detached head
			// never shows them.
			if (mobjActiveHead != null && mobjActiveHead.Attached)
			{
				string lstrMsg = mobjCulture.GetText("lbl_200082", "\"Scan\" mode is active. Please set the device to the \"Standard\" mode.");
				string lstrTitle = mobjCulture.GetText("Information", "Information");
				MessageBox.Show(lstrMsg, lstrTitle, MessageBoxButtons.OK);
			}
		}

		private void ShowMessageUnit(string unit)
		{
			if (mobjActiveHead != null && mobjActiveHead.Attached)
			{
				string lstrMsg = string.Format(mobjCulture.GetText("lbl_200083", "Measure with the selected group and the unit {0} is not possible. Select a group with the same unit or create a new group."), unit);
				string lstrTitle = mobjCulture.GetText("Information", "Information");
				MessageBox.Show(lstrMsg, lstrTitle, MessageBoxButtons.OK);
			}
		}

		private void ShowMessageCalib()
		{
			if (mobjActiveHead != null && mobjActiveHead.Attached)
			{
				string lstrMsg = mobjCulture.GetText("lbl_200084", "The glossmeter was set from unit % to GU. It is recommended to calibrate now.");
				string lstrTitle = mobjCulture.GetText("Information", "Information");
				MessageBox.Show(lstrMsg, lstrTitle, MessageBoxButtons.OK);
			}
		}

		
		/// <summary>
		/// With EnableDisplay set, the general tools are enabled. Angles, groups, measurement and
		/// ManageReferences are enabled only while the software GUI is not locked. Measuring,
		/// Action, Measurement and Calibrate then depend on AttachedHead.
		/// </summary>
		private void LockNoActiveHead(bool EnableDisplay, bool AttachedHead)
		{
			if (EnableDisplay)
			{
				if (!mblnSoftwareGUILocked)
				{					
					Angles.Enabled=true;
					pnlGroups.Enabled=true;
					Measurement.Enabled=true;
					ultraToolbarsManager1.Tools["ManageReferences"].SharedProps.Enabled=true;					
				}
				ultraToolbarsManager1.Tools["Edit"].SharedProps.Enabled=true;
				ultraToolbarsManager1.Tools["Full screen"].SharedProps.Enabled=true;
				ultraToolbarsManager1.Tools["Reset Windows"].SharedProps.Enabled=true;
				ultraToolbarsManager1.Tools["Data"].SharedProps.Enabled=true;
				ultraToolbarsManager1.Tools["Action"].SharedProps.Enabled=true;
				ultraToolbarsManager1.Tools["Measurement"].SharedProps.Enabled=true;
				// Runs after Action and Measurement were enabled above, so a detached head
				// switches them off again; the later assignment wins.
				if (AttachedHead)
				{
					btnMeasure.Enabled=true;
					btnCancelMaes.Enabled=false;
					ultraToolbarsManager1.Tools["Action"].SharedProps.Enabled=true;
					ultraToolbarsManager1.Tools["Measurement"].SharedProps.Enabled=true;
					ultraToolbarsManager1.Tools["Calibrate"].SharedProps.Enabled=true;
				}
				else
				{
					btnMeasure.Enabled=false;
					// The cancel button is disabled in every path here, so the head is idle after
					// switching.
					btnCancelMaes.Enabled=false;					
					ultraToolbarsManager1.Tools["Action"].SharedProps.Enabled=false;
					ultraToolbarsManager1.Tools["Measurement"].SharedProps.Enabled=false;
					ultraToolbarsManager1.Tools["Calibrate"].SharedProps.Enabled=false;
				}
				
			}
			else
			{
				// Without EnableDisplay, every listed control and tool is disabled, whatever the
				// software lock state.
				Measurement.Enabled=false;
				Angles.Enabled=false;
				pnlGroups.Enabled=false;
				ultraToolbarsManager1.Tools["Edit"].SharedProps.Enabled=false;
				ultraToolbarsManager1.Tools["Full screen"].SharedProps.Enabled=false;
				ultraToolbarsManager1.Tools["Reset Windows"].SharedProps.Enabled=false;
				ultraToolbarsManager1.Tools["Data"].SharedProps.Enabled=false;
				ultraToolbarsManager1.Tools["Action"].SharedProps.Enabled=false;
				ultraToolbarsManager1.Tools["Measurement"].SharedProps.Enabled=false;
				ultraToolbarsManager1.Tools["ManageReferences"].SharedProps.Enabled=false;
				ultraToolbarsManager1.Tools["Calibrate"].SharedProps.Enabled=false;
				btnMeasure.Enabled=false;
				btnCancelMaes.Enabled=false;
			}
			UpdateAdminMenu();
		}
		private void LockProject(bool EnableDisplay)
		{
			// The middle area follows the same flag as the rest of the display.
			LockProject(EnableDisplay,EnableDisplay);
			UpdateAdminMenu();
		}

		private void LockProject(bool EnableDisplay,bool EnableMiddleArea)
		{
			// EnableMiddleArea only matters when enabling. Disabling always closes the "Mid" dock
			// area and hides the tab control and panel.
			if (EnableDisplay)
			{
				if (EnableMiddleArea)
				{
					ultraDockManager1.DockAreas["Mid"].Closed=false;
					ultraTabControl1.Visible=true;
					panel2.Visible=true;					
				}
				Angles.Enabled=true;
				pnlGroups.Enabled=true;
				Measurement.Enabled=true;
				ultraToolbarsManager1.Tools["Edit"].SharedProps.Enabled=true;
				ultraToolbarsManager1.Tools["Full screen"].SharedProps.Enabled=true;
				ultraToolbarsManager1.Tools["Reset Windows"].SharedProps.Enabled=true;
				ultraToolbarsManager1.Tools["Data"].SharedProps.Enabled=true;
				ultraToolbarsManager1.Tools["Action"].SharedProps.Enabled=true;
				ultraToolbarsManager1.Tools["ManageReferences"].SharedProps.Enabled=true;
				ultraToolbarsManager1.Tools["Measurement"].SharedProps.Enabled=true;
				ultraToolbarsManager1.Tools["Calibrate"].SharedProps.Enabled=true;
			}
			else
			{
				ultraDockManager1.DockAreas["Mid"].Closed=true;
				ultraTabControl1.Visible=false;
				panel2.Visible=false;
				Measurement.Enabled=false;
				Angles.Enabled=false;
				pnlGroups.Enabled=false;
				ultraToolbarsManager1.Tools["Edit"].SharedProps.Enabled=false;
				ultraToolbarsManager1.Tools["Full screen"].SharedProps.Enabled=false;
				ultraToolbarsManager1.Tools["Reset Windows"].SharedProps.Enabled=false;
				ultraToolbarsManager1.Tools["Data"].SharedProps.Enabled=false;
				ultraToolbarsManager1.Tools["Action"].SharedProps.Enabled=false;
				ultraToolbarsManager1.Tools["ManageReferences"].SharedProps.Enabled=false;
				ultraToolbarsManager1.Tools["Measurement"].SharedProps.Enabled=false;
				ultraToolbarsManager1.Tools["Calibrate"].SharedProps.Enabled=false;
			}

			UpdateAdminMenu();
		}
		#region Adminsettings
		/// <summary>
		/// Updated die Admin Menu abhängig vom angeschlossenen Kopf
		/// </summary>
		private void UpdateAdminMenu()
		{
			// The factory tools need an attached head. FactorySetIDs works the other way round: it
			// is enabled when there is no head or the head is detached.
			if (mobjActiveHead == null)
			{
				ultraToolbarsManager1.Tools["FactoryCalibration"].SharedProps.Enabled = false;
				ultraToolbarsManager1.Tools["FactoryInitialisation"].SharedProps.Enabled = false;
				ultraToolbarsManager1.Tools["FactoryDirectLink"].SharedProps.Enabled = false;
				ultraToolbarsManager1.Tools["FactorySetIDs"].SharedProps.Enabled = true;				
				ultraToolbarsManager1.Tools["LineFit"].SharedProps.Enabled = false;
				return;
			}

			// The three checks cover no head, detached and attached, and each returns after
			// setting all five tools.
			if (mobjActiveHead.Attached.Equals(false))
			{				
				ultraToolbarsManager1.Tools["FactoryCalibration"].SharedProps.Enabled = false;
				ultraToolbarsManager1.Tools["FactoryInitialisation"].SharedProps.Enabled = false;
				ultraToolbarsManager1.Tools["FactoryDirectLink"].SharedProps.Enabled = false;
				ultraToolbarsManager1.Tools["FactorySetIDs"].SharedProps.Enabled = true;				
				ultraToolbarsManager1.Tools["LineFit"].SharedProps.Enabled = false;
				return;
			}

			if (mobjActiveHead.Attached.Equals(true))
			{
				ultraToolbarsManager1.Tools["FactoryCalibration"].SharedProps.Enabled	= true;
				ultraToolbarsManager1.Tools["FactoryInitialisation"].SharedProps.Enabled = true;
				ultraToolbarsManager1.Tools["FactoryDirectLink"].SharedProps.Enabled	= true;
				ultraToolbarsManager1.Tools["FactorySetIDs"].SharedProps.Enabled		= false;
				ultraToolbarsManager1.Tools["LineFit"].SharedProps.Enabled				= true;
				return;
			}			
		}
		#endregion

		private void btnNewProject_Click(object sender, System.EventArgs e)
		{
			ProjectNew();
		}

		private void btnOpenProject_Click(object sender, System.EventArgs e)
		{
			ProjectOpen();
		}

		/// <summary>
		/// A recent project clicked on the start page opens through the same path-based open
		/// routine.
		/// </summary>
		private void lorsaTecStartPage1_StartPageMRUListClicked(string Path)
		{
			ProjectOpen(Path);
		}

		private void SetActiveHead()
		{			
			// The wait cursor and label are undone in the finally block, even when an exception
			// occurs.
			this.Cursor=Cursors.WaitCursor;
			SetlblWaitTextWidthLeft(mstrPleaseWaitText);
			lblWait.Show();
			System.Windows.Forms.Application.DoEvents();
			try
			{
				// Takes the head that the head collection marks as active; it may be null.
				mobjActiveHead=mobjHeads.ActiveHead;
				this.SuspendLayout();			
				SetAngleDisplaysInitalData();
				SetGeometrie();
				SetMeasureAngles();
				SetHeadInfo();
				FillAnglesCombo();
				string lstrSN ="";
				if (mobjActiveHead!=null)
					lstrSN = mobjActiveHead.SerialID;
				
				// Clearing this flag is what lets ultraTabControl1_SizeChanged begin storing the
				// middle area height.
				mblnFormIsLoading = false;
				if (mobjActiveProject!=null)  // robustheit
				{
					// Loads at most UBound.GraphShowMeasCount rows for this serial. Single quotes
					// are doubled to stay inside the SQL literal, so O'X becomes 'O''X'. A null
					// head gives SerialID = ''.
					mobjDB.FillDSFromDB("TOP "+mobjAppSettings.UBound.GraphShowMeasCount,"WHERE SerialID = '"+(lstrSN ?? string.Empty).Replace("'","''")+"'");
					
					// Filtering, sizing and filling the displays depend on the data set that was
					// just loaded, so they follow the query.
					SetDBFilter();
					SetAngleDisplaysSize();
					SetAngleDisplaysValues();
					SetPannels();					
					FillGroupsCombo();
					GridCulture();
					FillReferencesCombo();
					SetMeasureMode();
					SetGroupSequenceMode();
					mobjStatusManager.UpdateHeadStatus(mobjActiveHead);
					
					if (mobjActiveHead!=null)
					{
						if (mobjActiveHead.Attached)
						{
							// For an attached head, measuring is unlocked, USB polling is allowed
							// and an event is requested from the device.
							LockMeasureBtns(false);
							mobjUSBComm.AllowPolling=true;
							mobjUSBComm.GetEvent();
						}
						LockNoActiveHead(true,mobjActiveHead.Attached);
						// The serial is saved into the project file so that the next
						// SetActiveProject can restore this head as LastHead.
						mobjActiveProject.General.LastHead=mobjActiveHead.SerialID;
						mobjActiveProject.SaveData();

						// The sequence length for the head comes from the project's mode settings.
						mobjActiveHead.Run.SequenceMeasCountFinal = mobjActiveProject.Mode.SequenceCount;
					}
					else
					{
						LockNoActiveHead(false,false);
					}
				}
			}
			catch (Exception Exc)
			{
				//neues Exceptionhandling
				if (!mobjExceptionHandler.IsCriticalException(Exc))
				{
					mobjExceptionHandler.ReportTheException(Exc,ClassCode,"100020","100020","000000","000000",DordaVik.lorsaTecExceptionHandler.ReportMode.WriteLogAndShowMessage,true);
				}
				else 
				{
					mobjExceptionHandler.ReportTheException(Exc,ClassCode,"101010","101010","101010","101010",DordaVik.lorsaTecExceptionHandler.ReportMode.WriteLogAndShowMessage,true);
				}
			}
			finally
			{
				// Runs even on failure, so layout resumes, the wait UI is cleared and the admin
				// entries match the new head.
				this.ResumeLayout(true);
				lblWait.Hide();
				this.Cursor=Cursors.Default;
				//UpdateAdminMenu bei Wechsel des Head
				UpdateAdminMenu();
			}
		}
	}
}
