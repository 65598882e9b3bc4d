/*
 * Handles the main form's toolbar commands and the project lifecycle behind them.
 * ultraToolbarsManager1_ToolClick switches on the tool key and either runs a short step inline or
 * hands off to the project, import and grid helpers in this class. Most of those steps open a
 * modal dialog and then refresh head info, combos, the grid filter or the status panel. The
 * helpers share the form's fields: when mobjActiveProject is set, ProjectNew, both ProjectOpen
 * overloads and, through ProjectOpen, ImportData ask for confirmation and call ProjectClose first.
 * The version of the active or current USB device picks which wizard variant is shown, and device
 * polling is a global switch that the dispatcher saves, turns off and conditionally restores
 * around each command.
 */
using System;
using System.Collections;
using System.Data;
using System.IO;
using System.Windows.Forms;
using System.Text;
using System.Diagnostics;
using Ionic;
using DallaLio;
using ZenviNex;
using RaldaZa;
using DordaVik;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinGrid.ExcelExport;
using Infragistics.Shared;
using Infragistics.Win;

namespace RaldaZa
{
	public partial class GTMain : System.Windows.Forms.Form
	{
		#region Methods

		/// <summary>
		/// Dispatches every toolbar command by tool key. Device polling is switched off for the
		/// whole dispatch and turned back on at the end only if it was on before. The early returns
		/// of GridStoreMeasurementInDB skip that restore, so polling stays off after them.
		/// </summary>
		private void ultraToolbarsManager1_ToolClick(object sender, Infragistics.Win.UltraWinToolbars.ToolClickEventArgs e)
		{
			string sTool = e.Tool.Key;
            // The state is captured before it is forced off, so the check after the switch can
            // compare against it. A case that turns polling on again itself leaves that check
            // nothing to do.
            Boolean pollingState = ZEUtility.GlobalCommunication.AllowPolling;
            ZEUtility.GlobalCommunication.AllowPolling = false;
			switch(sTool)
			{
				case "Measurement" :
					// Runs the same handler as the measure button, passing the toolbar manager as
					// sender and null event arguments.
					btnMeasure_Click(ultraToolbarsManager1, null);
					break;
				case "Calibrate" :
					// Calibration needs an active head that is attached and a loaded project;
					// otherwise the case ends without any message.
					if (mobjActiveHead == null)
					{
						break;
					}
					if (!mblnProjectIsLoaded || !mobjActiveHead.Attached)
					{
						break;
					}

					mobjUSBComm.GetEvent();
					// The flag is true only while the modal wizard is shown and is cleared as soon
					// as it closes.
					mblnCalibrationWizardIsOpen = true;

					// A current device of version 1130 gets its own wizard; any other version, or
					// no current device, gets the generic wizard.
					if (mobjUSBComm != null && mobjUSBComm.CurrentDevice != null && mobjUSBComm.CurrentDevice.VersionID == Codes.VersionIDs.VERSIONID_1130)
					{
						lorsaTecCalibrationWiz1130 frmCalibWiz1130 = new lorsaTecCalibrationWiz1130();
						frmCalibWiz1130.ShowDialog();
						frmCalibWiz1130.Dispose();
					}
					else
					{
						lorsaTecCalibrationWiz frmCalibWiz = new lorsaTecCalibrationWiz();
						frmCalibWiz.ShowDialog();
						frmCalibWiz.Dispose();
					}
					mblnCalibrationWizardIsOpen = false;
					// Calibration can change head data, so head info, the angle list and the
					// status panel are refreshed after the dialog closes.
					SetHeadInfo();					
					FillAnglesCombo();
                    // Realtime Status-Panel and device tree aktualisieren
                    mobjStatusManager.UpdateHeadStatus(mobjActiveHead);
					break;
				case "FactoryCalibration" :
					if (mobjActiveHead == null)
					{
						break;
					}
					if (!mobjActiveHead.Attached)
					{
						break;
					}
					// Only users whose Role value is 44 or lower get past this check.
					if (mobjAppSettings.User.Role > 44)
					{
						break;
					}
					// Only versions 1120 and 1110 have a factory calibration wizard; for any other
					// version nothing opens.
					if (mobjActiveHead.USBDevice.VersionID == Codes.VersionIDs.VERSIONID_1120)
					{
						ZEUtility.GlobalCommunication.AllowPolling = false;
						lorsaTecFactCalibrationWiz frmFactCalibWiz = new lorsaTecFactCalibrationWiz();
						frmFactCalibWiz.ShowDialog();                        
						frmFactCalibWiz.Dispose();
						
						SetHeadInfo();
						FillAnglesCombo();
                        // Realtime Status-Panel und device tree aktualisieren
                        mobjStatusManager.UpdateHeadStatus(mobjActiveHead);
						// Polling is switched on and started here whatever it was before the
						// click; since the saved state is then either equal or false, the check
						// after the switch leaves it running.
						ZEUtility.GlobalCommunication.AllowPolling = true;
						ZEUtility.GlobalCommunication.USBPollingStart();
					}
					else if (mobjActiveHead.USBDevice.VersionID == Codes.VersionIDs.VERSIONID_1110)
					{
						ZEUtility.GlobalCommunication.AllowPolling = false;
						lorsaTecFactCalibrationWiz1110 frmFactCalibWiz1110 = new lorsaTecFactCalibrationWiz1110();
						frmFactCalibWiz1110.ShowDialog();
						frmFactCalibWiz1110.Dispose();
						
						SetHeadInfo();
						FillAnglesCombo();
                        // Realtime Status-Panel und device tree aktualisieren
                        mobjStatusManager.UpdateHeadStatus(mobjActiveHead);
						ZEUtility.GlobalCommunication.AllowPolling = true;
						ZEUtility.GlobalCommunication.USBPollingStart();
					}
					break;
				case "FactoryInitialisation" :
					if (mobjActiveHead == null)
					{
						break;
					}
					if (!mobjActiveHead.Attached)
					{
						break;
					}
					// This case and FactoryDirectLink accept Role values up to 34, a narrower
					// range than factory calibration.
					if (mobjAppSettings.User.Role > 34)
					{
						break;
					}
					
					if(mobjActiveHead.USBDevice.VersionID == Codes.VersionIDs.VERSIONID_1120)
					{
						ZEUtility.GlobalCommunication.AllowPolling = false;
						lorsaTecDeviceDetails frmDeviceDetails = new lorsaTecDeviceDetails();
						// The dialog receives the runtime types of the angle display control, this
						// form and the measurement manager through its tpe properties.
						frmDeviceDetails.tpeDallaLio = ctlAngleDisp1.GetType();
						frmDeviceDetails.tpeRaldaZa    = this.GetType();
						frmDeviceDetails.tpeDordaVik    = mobjMsrMng.GetType();
						frmDeviceDetails.ShowDialog();
						frmDeviceDetails.Dispose();
						frmDeviceDetails = null;
						ZEUtility.GlobalCommunication.AllowPolling = true;
						ZEUtility.GlobalCommunication.USBPollingStart();
					}
					else if (mobjActiveHead.USBDevice.VersionID == Codes.VersionIDs.VERSIONID_1110)
					{
						ZEUtility.GlobalCommunication.AllowPolling = false;
						lorsaTecDeviceDetails1110 frmDeviceDetails = new lorsaTecDeviceDetails1110();
						frmDeviceDetails.tpeDallaLio = ctlAngleDisp1.GetType();
						frmDeviceDetails.tpeRaldaZa    = this.GetType();
						frmDeviceDetails.tpeDordaVik    = mobjMsrMng.GetType();
						frmDeviceDetails.ShowDialog();
						frmDeviceDetails.Dispose();
						frmDeviceDetails = null;
						ZEUtility.GlobalCommunication.AllowPolling = true;
						ZEUtility.GlobalCommunication.USBPollingStart();
					}
					break;
				case "FactoryDirectLink" :
					if (mobjActiveHead == null)
					{
						break;
					}
					if (!mobjActiveHead.Attached)
					{
						break;
					}
					if (mobjAppSettings.User.Role > 34)
					{
						break;
					}
					ZEUtility.GlobalCommunication.AllowPolling = false;
					lorsaTecFactDirectLink frmFactDirectLink = new lorsaTecFactDirectLink();
					frmFactDirectLink.ShowDialog();
					frmFactDirectLink.Dispose();
					frmFactDirectLink = null;
					ZEUtility.GlobalCommunication.AllowPolling = true;
					ZEUtility.GlobalCommunication.USBPollingStart();
					break;
				case "FactorySetIDs":			
					// Only Role value 23 may start the ID tool; every other role leaves the case
					// at once.
					if(mobjAppSettings.User.Role != 23)
						break;
					System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
					// Worked path: if the executable exists under AppPath it starts directly; if
					// not, the zip beside the entry assembly is extracted entry by entry into
					// AppPath and the executable is looked for again; if neither exists, nothing
					// starts and only the cursor changes back.
					string program = System.IO.Path.Combine(this.mobjAppSettings.Path.AppPath, @"CP21xxCustomizationUtility\CP21xxCustomizationUtility.exe");
					bool fileexists = System.IO.File.Exists(program);
					if (!fileexists)
					{
						string src = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetEntryAssembly().Location), @"CP21xxCustomizationUtility\CP21xxCustomizationUtility.zip");
						if (System.IO.File.Exists(src))
						{
							using (Ionic.Zip.ZipFile zip = Ionic.Zip.ZipFile.Read(src))
							{
								foreach (Ionic.Zip.ZipEntry entry in zip)
								{
									entry.Extract(this.mobjAppSettings.Path.AppPath);
								}
							}
							fileexists = System.IO.File.Exists(program);
						}	
					}
					// Process.Start launches the tool as a separate process and does not wait for
					// it to exit.
					if(fileexists) Process.Start(program);

					System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
					break;
				case "DataImportWizard" :
					// mobjActiveHead is checked for null, as in the calibration cases.
					if (mobjActiveHead != null && mobjActiveHead.Attached)
					{
						ZEUtility.GlobalCommunication.AllowPolling = false;
					}
					ImportData();
					// mobjActiveHead is read again after ImportData, which may switch the active
					// head, so the restart depends on the head present after the import.
					if (mobjActiveHead != null && mobjActiveHead.Attached)
					{
						ZEUtility.GlobalCommunication.AllowPolling = true;
						ZEUtility.GlobalCommunication.USBPollingStart();
					}
					break;
				case "NewProject" :		
					ProjectNew();
					break;
				case "OpenProject" :
					ProjectOpen();
					break;
				case "MRUOpenList" :
					// The selected list item's Text is taken as the project file path and passed
					// to the overload that loads a given file.
					Infragistics.Win.UltraWinToolbars.ListTool ToolMRU = (Infragistics.Win.UltraWinToolbars.ListTool)e.Tool;
					Infragistics.Win.UltraWinToolbars.ListToolItem ToolMRUSelected = ToolMRU.SelectedItem;
					ProjectOpen(ToolMRUSelected.Text);
					break;
				case "CloseProject" :					
					ProjectClose();
					break;
				case "Excel Export" :
					lorsaTecExportExcel frmExportExcel = new lorsaTecExportExcel ();
					frmExportExcel.ShowDialog();
					frmExportExcel.Dispose();
					SetDBFilter();
					break;
				case "XML Export" :
					// saveFileDialog1 is a shared form component, so its filter and start folder
					// are set again on every XML export; the start folder is the global project's
					// path.
					saveFileDialog1.Filter = "XML (*.xml)|*.xml";
					saveFileDialog1.InitialDirectory = ZEUtility.GlobalProject.General.Path;	
					if (saveFileDialog1.ShowDialog() == DialogResult.OK)
					{
						string sFile = saveFileDialog1.FileName;
						ExportToXML(sFile);						
					}
					break;
				
				case "Report" :
                    bool flagx64 = true;
					if(flagx64)
					{
                        DordaVik.RegistryHelper reghelp = new RegistryHelper();
                        // The uninstall entry is checked in the native registry view first and,
                        // only if that comparison is false, again under Wow6432Node, where 32-bit
                        // installers register. The report dialog opens if either comparison is
                        // true.
                        bool resultreg = reghelp.IsEntryCompareLm("SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Uninstall\\{CE26F10F-C80F-4377-908B-1B7882AE2CE3}", "DisplayVersion", "10.5.2.0", RegistryHelper.Option.OptLE);
                        if (!resultreg)
                            resultreg = reghelp.IsEntryCompareLm("SOFTWARE\\Wow6432Node\\Microsoft\\Windows\\CurrentVersion\\Uninstall\\{CE26F10F-C80F-4377-908B-1B7882AE2CE3}", "DisplayVersion", "10.5.2.0", RegistryHelper.Option.OptLE);

                        if (resultreg)
                        {
                            lorsaTecExportCrystal frmExportCrystal = new lorsaTecExportCrystal();
                            frmExportCrystal.ShowDialog();
                            frmExportCrystal.Dispose();
                            SetDBFilter();
                        }
                        else
                        {
                            string caption = "Information";
                            StringBuilder message = new StringBuilder();
                            message.AppendLine("A software component is missing. The \"Crystal Reports Basic Runtime\" needs to be installed aside the GlossTools.");
                            message.AppendLine();
                            message.AppendLine("Do you want to save the CRRedist2008_x86.msi, so that you obtain the software for installation?");
                            // Without the runtime the user is offered a copy of the installer
                            // shipped beside the application; answering No ends the case.
                            DialogResult result = MessageBox.Show(message.ToString(), caption, MessageBoxButtons.YesNo);
                            if (result == DialogResult.Yes)
                            {
                                string filepath = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetEntryAssembly().Location);
                                string pathcrr = System.IO.Path.Combine(filepath, @"CRRedist\CRRedist2008_x86.msi");
                                // If the installer is not in the CRRedist folder beside the entry
                                // assembly, nothing is offered and no message is shown.
                                if (File.Exists(pathcrr))
                                {
                                    SaveFileDialog sendfile = new SaveFileDialog();
                                    sendfile.InitialDirectory = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Desktop);
                                    sendfile.FileName = "CRRedist2008_x86.msi";
                                    result = sendfile.ShowDialog();
                                    this.Cursor = Cursors.WaitCursor;
                                    if (result == DialogResult.OK)
                                    {
                                        try
                                        {
                                            // The third argument overwrites an existing file at
                                            // the chosen target; any exception from the copy is
                                            // caught and not reported.
                                            File.Copy(pathcrr, sendfile.FileName, true);
                                        }
                                        catch
                                        { }
                                    }
                                    this.Cursor = Cursors.Default;

                                }

                            }
                        }


                    }
					break;
				// Columns, Method and ChartA1SavePicture do nothing beyond the polling handling
				// around the switch.
				case "Columns" :	
					break;
				case "HeadsRefresh" :
					HeadsTreeRefresh();
					break;
				case "Full screen" :
					// Full screen unpins the first two dock areas so they slide out of view, and
					// Reset Windows pins every area again. Indexing 0 and 1 requires at least two
					// dock areas.
					this.ultraDockManager1.DockAreas[0].Unpin();
					this.ultraDockManager1.DockAreas[1].Unpin();
					break;
				case "Reset Windows" :
					this.ultraDockManager1.PinAll();
					break;
				case "Delete Group" :
					ManageGroups();
					break;
				case "Options" :
					lorsaTecSettingsDlg frmSettingsDlg = new lorsaTecSettingsDlg();				
					if (frmSettingsDlg.ShowDialog() == DialogResult.OK)
					{
						// Each changed flag from the dialog triggers only its own refresh, in this
						// order: general settings are saved, language-dependent UI is rebuilt, the
						// active head is reset if required, then head data and displays are
						// updated.
						if (frmSettingsDlg.m_blGeneralChanged)
						{
							mobjAppSettings.SaveData("AppSettings.xml");
						}
						if (frmSettingsDlg.m_blLangueChanged)
						{									
							GridCulture();
							SetLanguage();
							SetHeadInfo();
							FillAnglesCombo();
							FillHeadsTree();
							//only if average is active
							SetAverage();
						}
						if (frmSettingsDlg.SetActiveHeadNecessary)
						{					
							SetActiveHead();
						}

						// Head-related steps need an active head. The three angle displays are
						// reinitialised with their angle limits whenever the dialog returns OK and
						// a head is active, even if no head flag changed.
						if (mobjActiveHead != null)
						{
							if (frmSettingsDlg.m_blHeadChanged)
							{
								mobjHeads.SaveData();
								// 3rd: save device data to file in settings tab
								lorsaTecDefaultHeads defaultHeads = mobjAppSettings.DefaultHeads;
								// DefaultHeads may be null and is then skipped; the head list
								// itself has already been saved.
								if (defaultHeads != null)
								{
									defaultHeads.UpdateDefaultHeadSettingValues(mobjActiveHead);
									defaultHeads.SaveData();
								}
							}
							if (frmSettingsDlg.m_blHeadNameChanged)
							{
								// The new friendly name is written to the device through SetFlash.
								mobjUSBComm.SetFlash(405, mobjActiveHead.FriendlyName);
							}
							ctlAngleDisp1.DisplayGraph.InitDataDisplay(mobjActiveHead.A1.DynamicLimits,  mobjActiveHead.A1.UpperLimit,  mobjActiveHead.A1.LowerLimit);
							ctlAngleDisp2.DisplayGraph.InitDataDisplay(mobjActiveHead.A2.DynamicLimits,  mobjActiveHead.A2.UpperLimit,  mobjActiveHead.A2.LowerLimit);
							ctlAngleDisp3.DisplayGraph.InitDataDisplay(mobjActiveHead.A3.DynamicLimits,  mobjActiveHead.A3.UpperLimit,  mobjActiveHead.A3.LowerLimit);
						}
						if (frmSettingsDlg.m_blRsChanged)
						{
							// The tree refresh runs only when the baud rate reported by the
							// generic IO equals the configured RS232 rate. For example, 9600 on
							// both sides refreshes the tree, while 9600 against 19200 does not.
							int bd = mobjUSBComm.GenericIO.GetBaudRate();
							if (mobjAppSettings.Devices.RS232Device.BaudRate == bd)
							{
								HeadsTreeRefresh();// recovery of the rs232 handler
							}
						}
						if (frmSettingsDlg.m_blMeasUnitChanged)
						{
							// The selected angle's DataValue string is passed to SetAnglesCal
							// before the unit message is considered.
							SetAnglesCal(cmbAngles.SelectedItem.DataValue.ToString());
							if (!frmSettingsDlg.SetActiveHeadNecessary)  // to avoid a second messagebox
							{
								if (UnitHelper.Instance.IsUnitUnequal) ShowMessageUnit(UnitHelper.Instance.ActiveUnit);
							}					
						}					
					}
					// The dialog is disposed whichever button closed it.
					frmSettingsDlg.Dispose();
					break;				
				case "ManageReferences":
					ShowManageReferencesDialog();
					break;
                case "UserRoles":
					lorsaTecUserRole frmUserRole = new lorsaTecUserRole();
					frmUserRole.ShowDialog();
					frmUserRole.Dispose();
					// SetRole runs after the dialog whatever its result, so role-based UI follows
					// any change made in it.
					SetRole();
					break;
				case "LockSoftware":
					lorsaTecLockSoftware frmLockSoftware = new lorsaTecLockSoftware();
					// The same dialog serves both directions. When locked it asks to unlock and
					// expects Yes, which also resets the active head; when unlocked it asks to
					// lock and expects OK.
					if(mblnSoftwareGUILocked)
					{
						frmLockSoftware.LockDialog = false;
						frmLockSoftware.ShowDialog();
						if (frmLockSoftware.DialogResult == DialogResult.Yes)
						{
							LockSoftwareManipulation(false);
							SetActiveHead();
						}
					}
					else
					{
						frmLockSoftware.LockDialog = true;
						frmLockSoftware.ShowDialog();
						if (frmLockSoftware.DialogResult == DialogResult.OK)
						{
							LockSoftwareManipulation(true);
						}
					}
					frmLockSoftware.Dispose();
					SetRole();
					break;
				case "Method" :
					break;
				case "Contact":
					lorsaTecAbout frmZEAbout = new lorsaTecAbout();        
                    frmZEAbout.tpeDallaLio = ctlAngleDisp1.GetType();
                    frmZEAbout.tpeRaldaZa = this.GetType();
                    frmZEAbout.tpeDordaVik = mobjMsrMng.GetType();
					frmZEAbout.ShowDialog();
					frmZEAbout.Dispose();
					break;				
				case "HelpGlossToolsManual" :
                    // logic is declared in this case and, because a switch block is one scope,
                    // reused by the following manual cases, each of which assigns a new instance
                    // before use.
                    ManualLogic logic = new ManualLogic();
                    // The manual kind and the current culture are passed to ManualLogic.Load.
                    logic.Load(ManualLogic.ManualType.GlossTools, mobjCulture.Culture);
					break;
				case "HelpBELVALIX1110Manual" :
                    logic = new ManualLogic();
                    logic.Load(ManualLogic.ManualType.BELVALIX1110, mobjCulture.Culture);
					break;
				case "HelpBELVALIX1120Manual" :
                    logic = new ManualLogic();
                    logic.Load(ManualLogic.ManualType.BELVALIX1120, mobjCulture.Culture);
					break;
				case "HelpBELVALIX1130Manual" :
                    logic = new ManualLogic();
                    logic.Load(ManualLogic.ManualType.BELVALIX1130, mobjCulture.Culture);
					break;
				case "Quit" :
					Close();
					break;
				case "GridStoreMeasurementInDB" :
					// Only selected rows whose Save cell is false are collected by ID; rows
					// already marked for saving are skipped.
					SelectedRowsCollection SRC = ultraGrid1.Selected.Rows;
                    this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
					//first remove the marked rows from the DataTable and create a new DataTable
					//with the marked rows and the correct flag in SaveData
					//because the rows must be at the top of the table
					if (SRC.Count > 0)
					{
                        ArrayList ar = new ArrayList();
						foreach (UltraGridRow myRow in SRC)
						{
							try
							{
                                if (!System.Convert.ToBoolean(myRow.Cells["Save"].Value))
                                    ar.Add(System.Convert.ToInt32(myRow.Cells["ID"].Value));
							}
							catch (Exception ex)
							{
								// Both branches report the exception with their own codes and
								// return, ending the whole command at the first row that fails.
								if (!mobjExceptionHandler.IsCriticalException(ex))
								{
                                    mobjExceptionHandler.ReportTheException(ex, ClassCode, 
                                        "100020", "100020", "000000", "000000",
                                        DordaVik.lorsaTecExceptionHandler.ReportMode.ShowMessage, false);
									return;
								}
								mobjExceptionHandler.ReportTheException(ex, ClassCode,
                                    "101010", "101010", "101010", "101010",
                                    DordaVik.lorsaTecExceptionHandler.ReportMode.ShowMessage, false);
								return;
							}
						}
                        foreach (Int32 num in ar)
                        {
                            // Rows.Find looks the ID up through the table's primary key.
                            DataRow old = mobjDB.ProjectData.Tables[0].Rows.Find(Convert.ToInt32(num));
                            if (!System.Convert.ToBoolean(old["Save"]))
                            {
                                DataRow newrow = mobjDB.ProjectData.Tables[0].NewRow();
                                // Save is set on the old row before its values are cloned, so the
                                // copy carries true. Removing the old row and adding the copy puts
                                // the copy at the end of the Rows collection.
                                old["Save"] = true;
                                newrow.ItemArray = (object[])old.ItemArray.Clone();
                                mobjDB.ProjectData.Tables[0].Rows.Remove(old);      
                                mobjDB.ProjectData.Tables[0].Rows.Add(newrow);
                            }
                            // Each collected ID is followed by a call to UpdateDB.
                            mobjDB.UpdateDB();
                        }
					}
					this.Cursor = System.Windows.Forms.Cursors.Default;
					break;
				case "GridDontStoreMeasurementInDB" :
					SelectedRowsCollection SRCDontStore = ultraGrid1.Selected.Rows;
                    this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
					//first remove the marked rows from the DataTable and create a new DataTable
					//with the marked rows and the correct flag in SaveData
					//because the rows must be at the top of the table
					if (SRCDontStore.Count > 0)
					{
						// arIDs is sized to the selection count, so each selected row fills one
						// slot in order, whether or not its Save flag is set.
						int[] arIDs = null;
						int icntr = 0;
						arIDs = new int[SRCDontStore.Count];
						foreach (UltraGridRow myRow in SRCDontStore)
						{
							try
							{
								arIDs[icntr++] = System.Convert.ToInt32(myRow.Cells["ID"].Value);
							}
							catch (Exception ex)
							{
								// Unlike the store case, a failing row is reported and the loop
								// goes on with the next row; only the critical branch passes true
								// as the last argument.
								if (!mobjExceptionHandler.IsCriticalException(ex))
								{
                                    mobjExceptionHandler.ReportTheException(ex,  ClassCode,
                                    "100020", "100020", "000000", "000000",
                                    DordaVik.lorsaTecExceptionHandler.ReportMode.ShowMessage, false);
								}
								else
								{
                                    mobjExceptionHandler.ReportTheException(ex, ClassCode,
                                        "101010", "101010", "101010", "101010",
                                        DordaVik.lorsaTecExceptionHandler.ReportMode.ShowMessage, true);
								}
							}
						}
						for(int icnt=0;icnt < arIDs.Length;icnt++)
						{
							DataRow drData=mobjDB.ProjectData.Tables[0].Rows.Find(arIDs[icnt]);
                            // Save is cleared on each found row in the in-memory table.
                            drData["Save"] = false;

						}
						// AcceptChanges marks these edits as committed in the DataSet before the
						// IDs are passed to RemoveDirectlyFromDB.
						mobjDB.ProjectData.AcceptChanges();
						mobjDB.RemoveDirectlyFromDB(arIDs);	
					}
					this.Cursor = System.Windows.Forms.Cursors.Default;
					break;
				case "GridDeleteMeasurements" :
					
					GridDeleteMeasurements();
					break;
				case "GridShowMeasurement" :
					try
					{						
						// With no active row, reading Cells throws and the catch below absorbs it,
						// so the click has no effect.
						Int32 id = Convert.ToInt32(ultraGrid1.ActiveRow.Cells["ID"].Value);
						// Only visible displays are pointed at the measurement ID.
						if (ctlAngleDisp1.Visible)
							ctlAngleDisp1.DisplayValue.UpdateValueValues(id);
						if (ctlAngleDisp2.Visible)
							ctlAngleDisp2.DisplayValue.UpdateValueValues(id);
						if (ctlAngleDisp3.Visible)
							ctlAngleDisp3.DisplayValue.UpdateValueValues(id);						
					}
					catch(Exception ex)
					{
						ex = ex;
					}
					break;
				case "GridEditMeasurement" :
					try
					{						
						Int32 id = Convert.ToInt32(ultraGrid1.ActiveRow.Cells["ID"].Value);
						lorsaTecEditMeasDetail editMeasDetail = new lorsaTecEditMeasDetail();
						// The edit dialog is bound to the measurement ID before it opens, and
						// UpdateDB runs after it closes whatever its result; any exception ends
						// the case without a message.
						editMeasDetail.Bind(id);
						editMeasDetail.ShowDialog();
						editMeasDetail.Dispose();
						mobjDB.UpdateDB();
					}
					catch(Exception)
					{
						
					}
					break;
				case "ChartA1SavePicture" :
					break;
				case "ClearMRUList" :
					MRUListClear();
					break;
			}

            // activate polling again if it was possible before
            if (ZEUtility.GlobalCommunication.AllowPolling != pollingState)
            {
                // it would be dangerous to set it to false, because it would stop polling for 
                // event and sensor data which is needed for the status panel
                if (pollingState == true)
                {
                    // Example: polling was on before the click and Measurement left it off, so it
                    // is switched on and started here. If polling was off before and a factory
                    // case turned it on, it is left on.
                    ZEUtility.GlobalCommunication.AllowPolling = true;
                    ZEUtility.GlobalCommunication.USBPollingStart();
                }
            }
		}

		/// <summary>
		/// Starts a new project. If one is open, the user confirms and the current project is
		/// closed before the new-project dialog appears; if none is open, the dialog appears
		/// directly.
		/// </summary>
		private void ProjectNew()
		{
			bool blCreateNew = false;
			if (mobjActiveProject != null)
			{		
				string sCaption;					
				// lbl_200070 is a localised text whose format placeholder receives the open
				// project's name.
				sCaption = mobjCulture.GetText("lbl_200070", "");
				sCaption = string.Format(sCaption, mobjActiveProject.General.Name);				
				if (MessageBox.Show(sCaption, "", MessageBoxButtons.OKCancel, MessageBoxIcon.Information)  == DialogResult.OK)
				{
					ProjectClose();
					blCreateNew = true;
				}
			}
			else
			{
				blCreateNew = true;
			}

			if (blCreateNew)
			{
				lorsaTecNewProjectDlg newProjectDlg = new lorsaTecNewProjectDlg();
				// The dialog's start folder is derived from the first MRU location.
				string sInitPath = mobjAppSettings.MRUList.LastProjectLocation1;

			
				if (File.Exists(sInitPath))
				{
					// The stored value is a project file path, and two GetDirectoryName calls go
					// up to the folder that holds the project's folder: D:\Work\ProjA\ProjA.gtp
					// gives D:\Work.
					sInitPath = Path.GetDirectoryName(Path.GetDirectoryName(sInitPath));
				}
				else
				{
					// Without a usable MRU entry, a subfolder of the Personal folder is created if
					// needed; a failed creation is ignored and the Personal folder itself is used.
					sInitPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "GlossTools");
					if (!Directory.Exists(sInitPath))
					{
						try
						{
							Directory.CreateDirectory(sInitPath);
						}
						catch
						{}
					}

					if (!Directory.Exists(sInitPath))
					{
						sInitPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
					}
				}

				newProjectDlg.InitialPath = sInitPath;

				if (newProjectDlg.ShowDialog() == DialogResult.OK)
				{
					blCreateNew = true;
				}
				else
				{
					// If the user cancels here after confirming, the project closed above stays
					// closed and no project is active.
					blCreateNew = false;	
				}

			
				if (blCreateNew)
				{
					lorsaTecProject objProj = newProjectDlg.ZEProject;
					// The MRU entry is built as project path, backslash, name and .gtp, and
					// settings are saved before the project becomes active.
					mobjAppSettings.AddToMRUList(ref mobjMRUOpenList, objProj.General.Path + @"\" + objProj.General.Name+".gtp");
					mobjAppSettings.SaveData();
					SetActiveProject(objProj);
				}
				
				newProjectDlg.Dispose();
			}
		}

		/// <summary>
		/// Opens a given project file after the same confirm-and-close step. The file is loaded
		/// only if it exists, and this overload neither updates the MRU list nor saves settings.
		/// </summary>
		private void ProjectOpen(string ProjectFile)
		{
			bool blOpen = false;

			if (mobjActiveProject != null)
			{	
				string sCaption;					
				sCaption = mobjCulture.GetText("lbl_200070", "");
				sCaption = string.Format(sCaption, mobjActiveProject.General.Name);
				if (MessageBox.Show(sCaption, "", MessageBoxButtons.OKCancel, MessageBoxIcon.Information) == DialogResult.OK)
				{
					ProjectClose();
					blOpen = true;
				}
			}
			else
			{
				blOpen = true;
			}

			// If the user confirmed but the file is missing, the old project is already closed and
			// nothing replaces it.
			if ((blOpen == true) && File.Exists(ProjectFile))
			{
				lorsaTecProject objProj = new lorsaTecProject();
				objProj.LoadData(ProjectFile);
				SetActiveProject(objProj);
			}
		}

		/// <summary>
		/// Opens a project chosen in a file dialog after the same confirm-and-close step. The
		/// chosen file is loaded, added to the MRU list and settings are saved before it becomes
		/// the active project.
		/// </summary>
		private void ProjectOpen()
		{
			bool blOpen = false;

			if (mobjActiveProject != null)
			{		
				string sCaption;					
				sCaption = mobjCulture.GetText("lbl_200070", "");
				sCaption = string.Format(sCaption, mobjActiveProject.General.Name);
				if (MessageBox.Show(sCaption, "", MessageBoxButtons.OKCancel, MessageBoxIcon.Information) == DialogResult.OK)
				{
					ProjectClose();
					blOpen = true;
				}
			}
			else
			{
				blOpen = true;
			}
			
			if (blOpen)
			{			

				OpenFileDialog openFileDialog1 = new OpenFileDialog();				
				string sInitPath = mobjAppSettings.MRUList.LastProjectLocation1;

				
				if (File.Exists(sInitPath))
				{
					// As in ProjectNew, the stored project file path is reduced by two levels to
					// the folder above the project's folder.
					sInitPath = Path.GetDirectoryName(Path.GetDirectoryName(sInitPath));
				}
				else
				{
					sInitPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
				}
				openFileDialog1.InitialDirectory = sInitPath;
				openFileDialog1.Filter = "GT Project files (*.gtp)|*.gtp";
				openFileDialog1.FilterIndex = 2 ;
				// RestoreDirectory makes the dialog put the process's current directory back after
				// it closes.
				openFileDialog1.RestoreDirectory = true ;
					
				if(openFileDialog1.ShowDialog() == DialogResult.OK)
				{
					lorsaTecProject objProj = new lorsaTecProject();

					objProj.LoadData(openFileDialog1.FileName);

					mobjAppSettings.AddToMRUList(ref mobjMRUOpenList, openFileDialog1.FileName);
					mobjAppSettings.SaveData();
					SetActiveProject(objProj);
				}
				openFileDialog1.Dispose();
			}
		}

		/// <summary>
		/// Saves the open project, the heads and the active head's default settings, then clears
		/// the active project; SetActiveProject(null) runs even when no project was open.
		/// </summary>
		private void ProjectClose()
		{
			if (mobjActiveProject != null)
			{
				mobjActiveProject.SaveData();
				mobjHeads.SaveData();
				// 4th: save device data to file in settings tab
				lorsaTecDefaultHeads defaultHeads = mobjAppSettings.DefaultHeads;
				// Default heads are updated from mobjHeads.ActiveHead here, where the Options case
				// uses mobjActiveHead.
				defaultHeads.UpdateDefaultHeadSettingValues(mobjHeads.ActiveHead);
				defaultHeads.SaveData();
			}

			SetActiveProject(null);
		}

		/// <summary>
		/// Clears the MRU list in the settings and refills the start page from the same list
		/// object.
		/// </summary>
		private void MRUListClear()
		{
			mobjAppSettings.ClearMRUList(mobjMRUOpenList);
			lorsaTecStartPage1.FillMRUList(mobjMRUOpenList);
		}

		private void btnSaveMeasures_CheckedChanged(object sender, System.EventArgs e)
		{
			// Copies the toggle's checked state into the active head's SaveToDB flag.
			mobjActiveHead.SaveToDB = btnSaveMeasures.Checked;
		}

		private void FileTransfer()
		{

		}

		/// <summary>
		/// Imports data through a wizard, first showing the project open dialog when no project is
		/// active. If no project is active after that dialog, nothing is imported.
		/// </summary>
		private void ImportData()
		{
			bool blImport = false;

			if (mobjActiveProject == null)
			{
				ProjectOpen();
				if (mobjActiveProject != null)
				{
					blImport = true;
				}
				else
				{
					blImport = false;
				}
			}
			else
			{
				blImport = true;
			}

			if (blImport)
			{
                ImportWizData importData;
                // With no current device the generic wizard is used. Version 4400 uses the BELVALIX1130 import wizard
                // and filters by the imported head's serial ID.
                if (mobjUSBComm.CurrentDevice != null && mobjUSBComm.CurrentDevice.VersionID == Codes.VersionIDs.VERSIONID_1130)
                {
                    lorsaTecDataImportWizBelvalix1130 frmDataImportWiz = new lorsaTecDataImportWizBelvalix1130();
                    frmDataImportWiz.ShowDialog();
                    importData = frmDataImportWiz.ImportData;
                    frmDataImportWiz.Dispose();
                    
                    // After the wizard the groups are reloaded. When a head was imported, it
                    // becomes the active head if it differs, the group combo shows the last
                    // imported group and the grid filter is set to that head's serial ID.
                    FillGroupsCombo();
                    if (importData.LastImportHead != null)
                    {
                        if (mobjActiveHead != importData.LastImportHead)
                        {
                            mobjBase.SetActiveHead(importData.LastImportHead.SerialID);
                            SetActiveHead();
                            FillHeadsTree();
                        }
                        else
                        {
                            FillHeadsTree();
                        }
                        cmbGroups.Text = importData.LastImportGroupName;
                        SetDBFilter(importData.LastImportHead.SerialID);
                    }                    
                    
                    // This branch ends with a full heads tree refresh even when nothing was
                    // imported.
                    HeadsTreeRefresh();
                }
                else
                {
                    lorsaTecDataImportWiz frmDataImportWiz = new lorsaTecDataImportWiz();
                    frmDataImportWiz.ShowDialog();
                    importData = frmDataImportWiz.ImportData;
                    frmDataImportWiz.Dispose();
                    // The generic branch filters without a serial ID, does not refill the tree
                    // when the imported head is already active and does no final tree refresh.
                    FillGroupsCombo();
                    if (importData.LastImportHead != null)
                    {
                        if (mobjActiveHead != importData.LastImportHead)
                        {
                            mobjBase.SetActiveHead(importData.LastImportHead.SerialID);
                            SetActiveHead();
                            FillHeadsTree();
                        }
                        cmbGroups.Text = importData.LastImportGroupName;
                        SetDBFilter();
                    }
                }
			}
		}

		#endregion

        #region Fix for auto delete measuremnts; jan 2016
        /// <summary>
        /// Cancelling here keeps the grid from removing rows itself, so every delete the grid
        /// starts goes to GridDeleteMeasurements instead.
        /// </summary>
        private void ultraGrid1_BeforeRowsDeleted(object sender, Infragistics.Win.UltraWinGrid.BeforeRowsDeletedEventArgs e)
        {
            e.Cancel = true; // Cancel the grid's own delete. It's needed to avoid rows deletes without database changes
            this.GridDeleteMeasurements();
        }
        #endregion

    }
}
