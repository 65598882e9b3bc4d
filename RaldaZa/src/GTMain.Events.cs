/*
 * Handlers for this main form that keep its grid, sequence controls, status bar and dialogs in
 * step with the measurement manager, the USB link and the status manager. Callbacks that can
 * arrive off the UI thread are posted back to it with BeginInvoke, or with Invoke for disconnects,
 * before they touch controls. A completed measurement runs in a fixed order: it is added to the
 * project data, the filter is reapplied, the angle displays are refreshed and the sequence and
 * lock state are cleaned up. Grid captions, column visibility and selection averages all read the
 * active head's AnglesBin bitmask and angle names, so they depend on mobjActiveHead being set.
 */
using System;
using System.Linq;

using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

using ZenviNex;
using DordaVik;
using DallaLio;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinTree;

using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinMaskedEdit;
using Infragistics.Win;
using Infragistics.Win.UltraWinTabControl;
using Infragistics.Win.UltraWinDock;
using Infragistics.Win.UltraWinStatusBar;

namespace RaldaZa
{
    public partial class GTMain : Form
    {
        /// <summary>
        /// Localises the grid's column captions and shows or hides each angle's five columns by the
        /// active head's AnglesBin bits: 1 for A1, 2 for A2, 4 for A3. For example, AnglesBin 5
        /// shows the A1 and A3 columns and hides A2. With no active head the grid is disabled and
        /// nothing else changes. The empty catch swallows any failure, such as a missing column
        /// key, and leaves later columns untouched.
        /// </summary>
        private void GridCulture()
        {
            // The null case returns before the try block, so the mobjActiveHead dereferences below
            // can assume a head exists.
            if (mobjActiveHead == null)
            {
                ultraGrid1.Enabled = false;
                return;
            }

            string strText = "";

            byte AnglesBin = 0;

            ultraGrid1.Enabled = true;

            try
            {
                ColumnsCollection col = ultraGrid1.DisplayLayout.Bands[0].Columns;

                col["ID"].Header.Caption = mobjCulture.GetText("ID", "ID");
                col["Manufacturer"].Header.Caption = mobjCulture.GetText("Manufacturer", "");
                col["SerialID"].Header.Caption = mobjCulture.GetText("SerialID", "");
                col["Customer"].Header.Caption = mobjCulture.GetText("Customer", "");
                col["DeviceName"].Header.Caption = mobjCulture.GetText("DeviceName", "");
                col["FriendlyName"].Header.Caption = mobjCulture.GetText("FriendlyName", "");
                col["DateStmp"].Header.Caption = mobjCulture.GetText("DateStmp", "Date of Measurement");
                col["TimeStmp"].Header.Caption = mobjCulture.GetText("TimeStmp", "Time of Measurement");
                col["ExpiryDate"].Header.Caption = mobjCulture.GetText("ExpiryDate", "Date of Expiry");
                col["Grp"].Header.Caption = mobjCulture.GetText("Grp", "Group");
                col["SampleName"].Header.Caption = mobjCulture.GetText("SampleName", "Name of Sample");
                col["Remark"].Header.Caption = mobjCulture.GetText("Remark", "Remarks");
                col["GrpSeed"].Header.Caption = mobjCulture.GetText("GrpSeed", "No");
                col["Sequence"].Header.Caption = mobjCulture.GetText("Sequence", "Sequence");

                col["Save"].Header.Caption = mobjCulture.GetText("Save", "Save");

                if (mobjActiveHead != null)
                    AnglesBin = mobjActiveHead.AnglesBin;

                if ((AnglesBin & 1) == 1)
                {
                    col["A1Value"].Hidden = false;
                    col["A1UpperRange"].Hidden = false;
                    col["A1MidRange"].Hidden = false;
                    col["A1LowerRange"].Hidden = false;
                    col["A1CalStandValue"].Hidden = false;

                    // Angle captions get the head's angle name plus a space as a prefix, so each
                    // angle's column set reads as belonging to that angle.
                    strText = mobjActiveHead.A1.AngleName + " ";

                    col["A1Value"].Header.Caption = strText + mobjCulture.GetText("A1Value", "Angle 1 Measurement");
                    col["A1UpperRange"].Header.Caption = strText + mobjCulture.GetText("A1UpperRange", "Upper Limit");
                    col["A1MidRange"].Header.Caption = strText + mobjCulture.GetText("A3RefValue", "Referece Value");
                    col["A1LowerRange"].Header.Caption = strText + mobjCulture.GetText("A1LowerRange", "Lower Limit");
                    col["A1CalStandValue"].Header.Caption = strText + mobjCulture.GetText("A1CalStandValue", "Standard Value");
                }
                else
                {
                    col["A1Value"].Hidden = true;
                    col["A1UpperRange"].Hidden = true;
                    col["A1MidRange"].Hidden = true;
                    col["A1LowerRange"].Hidden = true;
                    col["A1CalStandValue"].Hidden = true;
                }

                if ((AnglesBin & 2) == 2)
                {
                    col["A2Value"].Hidden = false;
                    col["A2UpperRange"].Hidden = false;
                    col["A2MidRange"].Hidden = false;
                    col["A2LowerRange"].Hidden = false;
                    col["A2CalStandValue"].Hidden = false;

                    strText = mobjActiveHead.A2.AngleName + " ";

                    col["A2Value"].Header.Caption = strText + mobjCulture.GetText("A2Value", "Messung Winkel 2");
                    col["A2UpperRange"].Header.Caption = strText + mobjCulture.GetText("A2UpperRange", "Oberer Grenzwert");
                    col["A2MidRange"].Header.Caption = strText + mobjCulture.GetText("A2RefValue", "Referenzwert");
                    col["A2LowerRange"].Header.Caption = strText + mobjCulture.GetText("A2LowerRange", "Unterer Grenzwert");
                    col["A2CalStandValue"].Header.Caption = strText + mobjCulture.GetText("A2CalStandValue", "Standardwert");
                }
                else
                {
                    col["A2Value"].Hidden = true;
                    col["A2UpperRange"].Hidden = true;
                    col["A2MidRange"].Hidden = true;
                    col["A2LowerRange"].Hidden = true;
                    col["A2CalStandValue"].Hidden = true;
                }

                if ((AnglesBin & 4) == 4)
                {
                    col["A3Value"].Hidden = false;
                    col["A3UpperRange"].Hidden = false;
                    col["A3MidRange"].Hidden = false;
                    col["A3LowerRange"].Hidden = false;
                    col["A3CalStandValue"].Hidden = false;

                    strText = mobjActiveHead.A3.AngleName + " ";

                    col["A3Value"].Header.Caption = strText + mobjCulture.GetText("A3Value", "Angle 3 Measurement");
                    col["A3UpperRange"].Header.Caption = strText + mobjCulture.GetText("A3UpperRange", "Upper Limit");
                    col["A3MidRange"].Header.Caption = strText + mobjCulture.GetText("A3RefValue", "Referece Value");
                    col["A3LowerRange"].Header.Caption = strText + mobjCulture.GetText("A3LowerRange", "Lower Limit");
                    col["A3CalStandValue"].Header.Caption = strText + mobjCulture.GetText("A3CalStandValue", "Standard Value");
                }
                else
                {
                    col["A3Value"].Hidden = true;
                    col["A3UpperRange"].Hidden = true;
                    col["A3MidRange"].Hidden = true;
                    col["A3LowerRange"].Hidden = true;
                    col["A3CalStandValue"].Hidden = true;
                }
            }
            catch { }
        }

        /// <summary>
        /// Writes the in-memory project data, not the database, to the given file as XML.
        /// </summary>
        private void ExportToXML(string file)
        {
            this.mobjDB.ProjectData.WriteXml(file);
        }
             
        /// <summary>
        /// Makes the wait label 1.8 times the rendered text width and centres it on the form. For
        /// example, 100 px of text gives a 180 px label, and on an 800 px wide form Left becomes
        /// 400 - 90 = 310.
        /// </summary>
        private void SetlblWaitTextWidthLeft(string text)
        {
            lblWait.Text = text;
            System.Drawing.Size sz = TextRenderer.MeasureText(text, lblWait.Font);
            lblWait.Width = (int)(sz.Width*1.8);
            lblWait.Left = (this.Width / 2) - (lblWait.Width / 2);
        }

        #region Callbacks and Invocation

        /// <summary>
        /// Delegate types for BeginInvoke, so that callbacks raised on other threads run their work
        /// on the form's UI thread.
        /// </summary>
        public delegate void GeneralPurposeCallback();
        public delegate void GeneralPurposeIntegerCallback(int Integer);
        public delegate void GeneralPurposeBoolCallback(bool Boolean);
        public delegate void AddMeasurementToDBCallback(lorsaTecMeasurement Measurement);
        public delegate void SetDBFilterCallback();
        public delegate void UpdateStatusViewerCallback(System.Collections.Hashtable StatusCollection);
        public delegate void MeasureButtonClickedCallback(object sender, System.EventArgs e);


        /// <summary>
        /// Off the UI thread, the call re-posts itself through BeginInvoke and returns at once, so
        /// the body only runs on the UI thread. The steps run in order: the row must be added
        /// before SetDBFilter so that the filter and displays include it. A null measurement does
        /// nothing, so buttons stay locked.
        /// </summary>
        private void mobjMsrMng_MeasurementIsCompleted(lorsaTecMeasurement Measurement, bool SequenceIsComplete)
        {
            if (this.InvokeRequired)
            {
                Action myAction = () =>
                {
                    this.mobjMsrMng_MeasurementIsCompleted(Measurement, SequenceIsComplete); ;
                };
                this.BeginInvoke(myAction);
            }
            else
            {
                if (Measurement != null)
                {
                    AddMeasurementToDB(Measurement);
                    SetDBFilter();
                    SetAngleDisplaysValues();
                    MeasurementCompletedCleanUp(SequenceIsComplete);
                }
            }
        }
        #region mobjMsrMng_MeasurementIsCompleted

        /// <summary>
        /// measureCount is taken from the filtered view before the new row is added. The limits are
        /// checked only when the head saves to the database. A count exactly one past a limit
        /// cancels the measurement and reports with false, but the row is still added. Any higher
        /// count reports with true and returns without adding. For example, with MaxMeasures 100, a
        /// count of 101 warns and adds, while 102 skips the add.
        /// </summary>
        private void AddMeasurementToDB(lorsaTecMeasurement Measurement)
        {
            int measureCount = this.mobjDB.FilteredData.Count;
            int seqCount = this.mobjDB.GroupAndSequence.Count;
            bool saveToDB = Measurement.CurrentHead.SaveToDB;
            bool unLimited = false;

            if (saveToDB)
            {
                 
                if (measureCount > this.mobjAppSettings.UBound.MaxMeasures)
                {
                    if (measureCount == this.mobjAppSettings.UBound.MaxMeasures + 1)
                    {
                        this.CancelMeasurement();
                        mobjExceptionHandler.ReportTheException(null, GTMain.ClassCode,
                            "100200", "100200",
                            "100200", "100200",
                            lorsaTecExceptionHandler.ReportMode.ShowMessage, false);
                    }
                    else if (measureCount > this.mobjAppSettings.UBound.MaxMeasures + 1)
                    {
                        this.CancelMeasurement();

                        mobjExceptionHandler.ReportTheException(null, GTMain.ClassCode,
                            "100200", "100200",
                            "100200", "100200",
                            lorsaTecExceptionHandler.ReportMode.ShowMessage, true);

                        unLimited = true;
                    }
                }

                if (measureCount > this.mobjAppSettings.UBound.MaxDBMeasures)
                {
                    if (measureCount == this.mobjAppSettings.UBound.MaxDBMeasures + 1)
                    {
                        this.CancelMeasurement();

                        mobjExceptionHandler.ReportTheException(null, GTMain.ClassCode,
                            "100201", "100201",
                            "100201", "100201",
                            lorsaTecExceptionHandler.ReportMode.ShowMessage, false);
                    }
                    // The conditions exclude each other, so this plain if behaves like the else-if
                    // used for MaxMeasures above.
                    if (measureCount > this.mobjAppSettings.UBound.MaxDBMeasures + 1)
                    {

                        this.CancelMeasurement();
                        mobjExceptionHandler.ReportTheException(null, GTMain.ClassCode,
                            "100201", "100201",
                            "100201", "100201",
                            lorsaTecExceptionHandler.ReportMode.ShowMessage, true);

                        unLimited = true;
                    }
                }
            }

            // Set only on the over-limit paths, so nothing is deleted, added or saved for a
            // measurement that was refused.
            if (unLimited)
                return;
                
            // Trims the view before adding once it holds GraphShowMeasCount rows or more. For
            // example, with a limit of 50, a count of 50 deletes the row at index 49, so the count
            // stays at 50 after the add. Which row that is depends on the view's order.
            if (measureCount > (this.mobjAppSettings.UBound.GraphShowMeasCount - 1))
            {
                this.mobjDB.FilteredData[measureCount - 1].Delete();
                // AcceptChanges right after Delete commits the deletion in the table, so the row
                // is gone and no longer pending.
                this.mobjDB.ProjectData.Tables[0].AcceptChanges();
            }
            this.mobjDB.ProjectData.Tables[0].Rows.Add(Measurement.ConsistentMeasurementData);

            // Saving heads push pending changes through UpdateDB. Otherwise the rows are marked
            // unchanged without any database call.
            if (saveToDB)
                this.mobjDB.UpdateDB();
            else
                this.mobjDB.ProjectData.AcceptChanges(); 
        }

        /// <summary>
        /// Returns the right pane to its saved tab after a measurement. In sequence mode it shows
        /// the sequence count with three digits, so 7 shows as "007".
        /// </summary>
        private void MeasurementCompletedCleanUp(bool SequenceIsComplete)
        {
            RightPaneActivateTab();

            if (mobjActiveHead.Run.SequenceIsActive)
            {
                cmbSequence.Text = mobjActiveHead.Run.SequenceCount.ToString("#000");
                 
                // When the count is dirty, an empty list first gets "001", then an item for the
                // current count is appended and selected. Nothing here stops that item from
                // duplicating an existing one.
                if (mobjActiveHead.Run.SequenceCountIsDirty)
                {
                    Infragistics.Win.ValueListItem vlItem = new ValueListItem();
                    vlItem.DataValue = vlItem.DisplayText = "001";

                    if (cmbSequence.Items.Count == 0)
                        cmbSequence.Items.Add(vlItem);

                    vlItem = new ValueListItem();
                    vlItem.DataValue = vlItem.DisplayText = mobjActiveHead.Run.SequenceCount.ToString("#000"); ;
                    cmbSequence.Items.Add(vlItem);
                    cmbSequence.SelectedItem = vlItem;
                }
            }            

            // Measure buttons, measurement lock and the manager's lock are released only at the
            // end of a whole sequence, not after each single measurement.
            if (SequenceIsComplete)
            {
                LockMeasureBtns(false);
                LockOnMeasurement(false);
                this.mobjMsrMng.IsLockedForMeasuring = false;
            }
        }

        #endregion mobjMsrMng_MeasurementIsCompleted

        private void RightPaneActivateTab()
        {
            // Uses the saved RightPaneActiveTabID directly as the pane index, with no range check
            // here.
            this.ultraDockManager1.ControlPanes[this.mobjAppSettings.User.RightPaneActiveTabID].Activate();
        }

        /// <summary>
        /// Only IDs 1 to 3 activate a pane; any other value is ignored.
        /// </summary>
        private void RightPaneActivateTab(int intTabID)
        {
            if ((intTabID > 0) && (intTabID < 4))
            {
                this.ultraDockManager1.ControlPanes[intTabID].Activate();
            }
        }

        /// <summary>
        /// Saves which of the first three panes in DockAreas[1] is the selected tab as 1, 2 or 3.
        /// If none is selected the previous value is kept; if several report selected, the last one
        /// checked wins.
        /// </summary>
        private void RightPaneReadActiveTab()
        {
            if (this.ultraDockManager1.DockAreas[1].Panes[0].IsSelectedTab)
            {
                this.mobjAppSettings.User.RightPaneActiveTabID = 1;
            }
            if (this.ultraDockManager1.DockAreas[1].Panes[1].IsSelectedTab)
            {
                this.mobjAppSettings.User.RightPaneActiveTabID = 2;
            }
            if (this.ultraDockManager1.DockAreas[1].Panes[2].IsSelectedTab)
            {
                this.mobjAppSettings.User.RightPaneActiveTabID = 3;
            }
        }

        #region mobjUSBComm_MeasureRequest

        /// <summary>
        /// Device measure requests are accepted only while the measure button is enabled, a global
        /// project exists and the project is loaded. The click handler is posted with "Head" as
        /// sender and a null EventArgs, because objParams[1] is never set.
        /// </summary>
        private void mobjUSBComm_MeasureRequest()
        {
            if (btnMeasure.Enabled && ZEUtility.GlobalProject != null && this.mblnProjectIsLoaded)
            {
                string strSender = "Head";
                MeasureButtonClickedCallback d = new MeasureButtonClickedCallback(this.btnMeasureClickBase);
                object[] objParams = new object[2];
                objParams[0] = strSender; // "Head"
                this.BeginInvoke(d, objParams);
            }
        }
        /// <summary>
        /// Same guards as the plain request, but the device result array is handed on to
        /// btnMeasureClickExt. When the request is refused, ResetDisableDevMeasure is called on the
        /// manager, if there is one.
        /// </summary>
        private void mobjUSBComm_MeasureRequestBelvalix1130(string[] res)
        {
            if (btnMeasure.Enabled && ZEUtility.GlobalProject != null && this.mblnProjectIsLoaded)
            {
                string strSender = "Head";
                this.BeginInvoke(new Action(() =>
                {
                    this.btnMeasureClickExt(strSender, res);
                }));
            }
            else
            {
                this.mobjMsrMng?.ResetDisableDevMeasure();
            }
        }

        #endregion mobjUSBComm_MeasureRequest

        #region mobjUSBComm_EventReportScan

        /// <summary>
        /// Shows the scan-mode message on the UI thread under the same three conditions as a
        /// measure request.
        /// </summary>
        private void mobjUSBComm_EventReportScan(object sender, EventArgs e)
        {
            if (btnMeasure.Enabled && ZEUtility.GlobalProject != null && this.mblnProjectIsLoaded)
            {
                this.BeginInvoke(new Action(() =>
                {
                    this.ShowMessageScanMode();
                }));              
            }
        }
        
        #endregion mobjUSBComm_EventReportScan

        #region mobjUSBComm_EventReportUnit

        /// <summary>
        /// ActiveUnit is read inside the lambda, so the message uses the unit current when the UI
        /// thread runs it, not when the report arrived.
        /// </summary>
        private void mobjUSBComm_EventReportUnit(object sender, EventArgs e)
        {
            if (btnMeasure.Enabled && ZEUtility.GlobalProject != null && this.mblnProjectIsLoaded)
            {
                this.BeginInvoke(new Action(() =>
                {
                    this.ShowMessageUnit(UnitHelper.Instance.ActiveUnit);
                }));                
            }
        }

        #endregion mobjUSBComm_EventReportUnit

        #region mobjUSBComm_EventDisconnected

        /// <summary>
        /// Uses the blocking Invoke, so the reporting thread waits until the heads tree is
        /// refreshed. The wait cursor is shown only for the length of the refresh.
        /// </summary>
        private void mobjUSBComm_EventDisconnected(object sender, EventArgs e)
        {
            this.Invoke(new Action(() =>
            {
                this.Cursor = Cursors.WaitCursor;
                this.HeadsTreeRefresh();
                this.Cursor = Cursors.Default;
            }));
        }
        #endregion mobjUSBComm_EventDisconnected

        /// <summary>
        /// Removes every single quote from the group text. If setting Text raises this handler
        /// again, the second pass finds no quote and stops.
        /// </summary>
        private void cmbGroups_ValueChanged(object sender, EventArgs e)
        {
            int index = cmbGroups.Text.IndexOf("'");
            if (index > -1)
            {
                string helpstr = cmbGroups.Text;
                cmbGroups.Text = helpstr.Replace("'", "");
            }
        }

        #region chkGroupIncrement, cmbSequence ... Value Changed

        /// <summary>
        /// The checkbox drives the head's SequenceIsActive flag, the enabled state of all sequence
        /// controls and the project's SequenceEnabled flag as 1 or 0. Turning it on also refills
        /// the sequence combo for the current group.
        /// </summary>
        private void chkGroupIncrement_CheckedChanged(object sender, EventArgs e)
        {
            bool val = this.chkGroupIncrement.Checked;
            this.mobjActiveHead.Run.SequenceIsActive = val;
            cmbSequence.Enabled = val;
            lblSequenceName.Enabled = val;
            numSequenceCount.Enabled = val;
            lblSequenceIncrement1.Enabled = val;
            lblSequenceIncrement2.Enabled = val;
            this.btnDisplayEntireGroup.Enabled = val;
            this.btnDisplaySingleSeq.Enabled = val;
            this.btnSequenceShow.Enabled = val;

            if (val)
            {
                this.mobjActiveProject.Mode.SequenceEnabled = 1;
                FillSequenceCombo(this.mobjActiveHead.Run.Group, false);
            }
            else
            {
                this.mobjActiveProject.Mode.SequenceEnabled = 0;
            }

        }

        private void cmbSequence_SelectionChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Reapplies the filter before the three angle displays recompute their values and resize.
        /// </summary>
        private void btnSequenceShow_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            SetDBFilter();
            ctlAngleDisp1.UpdateDisplayValues();
            ctlAngleDisp2.UpdateDisplayValues();
            ctlAngleDisp3.UpdateDisplayValues();

            ctlAngleDisp1.UpdCtlsSize();
            ctlAngleDisp2.UpdCtlsSize();
            ctlAngleDisp3.UpdCtlsSize();
        }

        #endregion chkGroupIncrement, cmbSequence ... Value Changed

        #region mobjUSBComm_IsOnStandard

        /// <summary>
        /// Posting is skipped once the form is disposed, because BeginInvoke needs a live window
        /// handle.
        /// </summary>
        private void mobjUSBComm_IsOnStandard(bool Value)
        {
            if (!this.IsDisposed)
                this.BeginInvoke(new GeneralPurposeBoolCallback(this.USBCommIsOnStandard), new object[]{Value});
        }

        /// <summary>
        /// Shows the yes or no text from the head's own IsOnStd flag, not from the passed value. A
        /// modal calibration wizard opens when the head is on standard and not set to ignore it.
        /// The 1130 device version gets its own wizard.
        /// </summary>
        private void USBCommIsOnStandard(bool Value)
        {
            if (this.mobjActiveHead != null)
            {
                if (this.mobjActiveHead.IsOnStd)
                    ctlIsOnStandard.Text = this.mstrIsOnStandardYesText;
                else
                    ctlIsOnStandard.Text = this.mstrIsOnStandardNoText;

                if (this.mobjActiveHead.IgnoreStd == false && this.mobjActiveHead.IsOnStd)
                {
                    // ShowDialog runs a message loop, so further posted on-standard callbacks can
                    // run while a wizard is open. This flag keeps them from opening a second
                    // wizard.
                    if (!this.mblnCalibrationWizardIsOpen)
                    {
                        if (this.mobjUSBComm != null && this.mobjUSBComm.CurrentDevice != null && this.mobjUSBComm.CurrentDevice.VersionID == Codes.VersionIDs.VERSIONID_1130)
                        {
                            lorsaTecCalibrationWiz1130 zup = new lorsaTecCalibrationWiz1130();
                            this.mblnCalibrationWizardIsOpen = true;
                            zup.ShowDialog();
                            zup.Dispose();
                            this.mblnCalibrationWizardIsOpen = false;
                        }
                        else
                        {
                            lorsaTecCalibrationWiz wiz = new lorsaTecCalibrationWiz();
                            this.mblnCalibrationWizardIsOpen = true;
                            wiz.ShowDialog();
                            wiz.Dispose();
                            this.mblnCalibrationWizardIsOpen = false;
                        }
                    }
                }
            }
        }

        #endregion mobjUSBComm_IsOnStandard

        /// <summary>
        /// Stores the sequence count in both the project mode and the head's run. It picks label
        /// text lbl_200043 for values above 1 and lbl_200042 for 1 or less.
        /// </summary>
        private void numSequenceCount_ValueChanged(object sender, EventArgs e)
        {
            int val = System.Convert.ToInt32(this.numSequenceCount.Value);
            this.mobjActiveProject.Mode.SequenceCount = val;
            this.mobjActiveHead.Run.SequenceMeasCountFinal = val;

            if (val > 1)
            {
                this.lblSequenceIncrement2.Text = this.mobjCulture.GetText("lbl_200043", "");
            }
            else
            {
                this.lblSequenceIncrement2.Text = this.mobjCulture.GetText("lbl_200042", "");
            }
        }
        /// <summary>
        /// InvokeRequired is checked on the refresh button; off the UI thread the work is posted
        /// asynchronously instead of run inline.
        /// </summary>
        private void m_cBase_HeadsCollectionChanged(bool HeadAttached)
        {
            if (btnHeadsTreeRefresh.InvokeRequired)
            {
                this.BeginInvoke(new GeneralPurposeBoolCallback(m_cBase_HeadsCollectionChanged_Method), new object[] {HeadAttached});
            }
            else
            {
                m_cBase_HeadsCollectionChanged_Method(HeadAttached);
            }
        }
        /// <summary>
        /// An attached head only highlights the refresh button in bold red and leaves the tree
        /// unchanged. A detached head first cancels a running continuous measurement, then
        /// re-selects the active head and rebuilds the tree.
        /// </summary>
        private void m_cBase_HeadsCollectionChanged_Method(bool HeadAttached)
        {
            if (HeadAttached)
            {
                this.btnHeadsTreeRefresh.Appearance.ForeColor = Color.Red;
                this.btnHeadsTreeRefresh.Appearance.FontData.Bold = DefaultableBoolean.True;
            }
            else
            {
                if (mobjMsrMng.IsLockedForMeasuring)
                    this.CancelContinousMeasurement();
                          
                this.SetActiveHead();
                this.FillHeadsTree();
            }
        }

        #region mobjStatusManager_StatusReceived

        /// <summary>
        /// The StatusCollection reference is read now, and SetStatusCollection receives it later on
        /// the UI thread.
        /// </summary>
        private void mobjStatusManager_StatusReceived()
        {
            this.BeginInvoke(new UpdateStatusViewerCallback(this.SetStatusCollection), 
                new object[] { this.mobjStatusManager.StatusCollection });
        }

        /// <summary>
        /// Counts severity 2 as errors and severity 1 in the second count; other severities are
        /// ignored. The text lbl_200002_15 is formatted with errors as {0}, severity-1 entries as
        /// {1} and the head's friendly name as {2}. For example, two errors and one warning give
        /// "2" and "1". With no such entries the status panel is cleared.
        /// </summary>
        private void SetStatusCollection(System.Collections.Hashtable StatusCollection)
        {
            ctlStatusViewer.SetStatusCollection(StatusCollection);
            this.ultraTabControl2.Tabs[0].Selected = true;

            int barCount = 0;
            int errorCount = 0;
            bool messagesExist = false;

            string statusMsg = mobjCulture.GetText("lbl_200002_15", "");

            foreach (lorsaTecStatus volStatus in StatusCollection.Values)
            {
                if (volStatus.Severity == 2)
                {
                    errorCount++;
                    messagesExist = true;
                }
                else if (volStatus.Severity == 1)
                {
                    barCount++;
                    messagesExist = true;
                }
            }

            if (messagesExist)
            {
                statusMsg = string.Format(statusMsg, 
                    errorCount.ToString(), barCount.ToString(), mobjActiveHead.FriendlyName);
            }
            else
            {
                statusMsg = "";
            }
            stbMainStatusBar.Panels["StatusMessage"].Text = statusMsg;
            stbMainStatusBar.Refresh();
        }
        #endregion mobjStatusManager_StatusReceived

        #region btnReferenceManage_LinkClicked

        private void btnReferenceManage_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            ShowManageReferencesDialog();
        }

        #endregion btnReferenceManage_LinkClicked

        /// <summary>
        /// Closing with an open project asks for confirmation. Yes sets the closing flag before
        /// ProjectClose runs, and No cancels the close. Without a project the form closes with no
        /// prompt.
        /// </summary>
        private void GTMain_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (this.mobjActiveProject != null)
            {
                string strMessageText = this.mobjCulture.GetText("lbl_200071", "");
                strMessageText = string.Format(strMessageText, this.mobjActiveProject.General.Name);

                DialogResult result = MessageBox.Show(strMessageText, "", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (DialogResult.Yes == result)
                {
                    this.mblnFormIsClosing = true;
                    this.ProjectClose();
                }
                else
                {
                    e.Cancel = true;
                }
            }
        }

        /// <summary>
        /// Ends the whole process at once with exit code 0.
        /// </summary>
        private void mobjTools_ShutDownGlossTools()
        {
            System.Environment.Exit(0);
        }

        #endregion

        private void ultraGrid1_AfterSelectChange(object sender, AfterSelectChangeEventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            SetAverage();
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Collects the data rows behind the selected grid rows. Averages are shown only when more
        /// than one row is selected; otherwise the label is cleared.
        /// </summary>
        private void SetAverage()
        {
            if (mobjActiveProject != null)
            {
                var xx = ultraGrid1.Selected.Rows.OfType<UltraGridRow>().
                    Select(x => (x.ListObject as DataRowView).Row).ToArray();
                if (xx != null && xx.Length > 1)
                {
                    SetAverage(xx);
                }
                else
                {
                    labelAverage.Text = null;
                }
            }
        }

        /// <summary>
        /// Builds one average per enabled angle, joined by four spaces. Only double values of zero
        /// or more count, so DBNull and negative entries are skipped. The result is rounded to one
        /// decimal, or "-" when none count. For example, 10.0, 12.5 and DBNull give 22.5 / 2 =
        /// 11.25, and Math.Round's default to-even rounding makes it "11.2 [2/3]".
        /// </summary>
        private void SetAverage(DataRow[] rows)
        {
            StringBuilder sb = new StringBuilder();

            var len = rows.Length;
            // Leaves a literal {0} in the template so the angle name can be put in for each angle
            // below.
            var atmp = string.Format("{0} {1}", mobjCulture.GetText("Average", "Average"), "{0}");

            byte AnglesBin = mobjActiveHead.AnglesBin;

            var angs = new string[] { mobjActiveHead.A1.AngleName, mobjActiveHead.A2.AngleName, mobjActiveHead.A3.AngleName };
            var fldNames = new string[] { "A1Value", "A2Value", "A3Value" };

            for (int i = 0; i < 3; i++)
            {
                // 1 << i gives 1, 2 and 4 for i = 0, 1, 2, the same bits GridCulture uses to show
                // angle columns.
                if ((AnglesBin & (1 << i)) != (1 << i))
                    continue;

                int cnt = 0;
                double val = 0.0;
                var fldName = fldNames[i];

                for (int j = 0; j < len; j++)
                {
                    var xx = rows[j][fldName];
                    if (xx is double)
                    {
                        double xd = (double)xx;
                        if (xd >= 0.0)
                        {
                            val += xd;
                            cnt++;
                        }
                    }
                }

                var avg = "-";
                if (cnt > 0)
                {
                    avg = Math.Round(val / cnt, 1).ToString("#0.0");
                }

                if (sb.Length > 0)
                {
                    sb.Append("    ");
                }

                var ang = string.Format(atmp, angs[i]);
                sb.Append($"{ang}: {avg} {string.Format("[{0}/{1}]", cnt, len)}");
            }
            
            this.SetLabelAverage(sb.ToString());
        }

        private void SetLabelAverage(string text)
        {
            labelAverage.Text = text;
        }

    }
}
