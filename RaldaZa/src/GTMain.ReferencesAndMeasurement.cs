// **************************************************************
// Main form of the application; Take care!
// **************************************************************

using System;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinGrid.ExcelExport;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinTabControl;
using Infragistics.Win.UltraWinTree;
using Infragistics.Win.UltraWinMaskedEdit;
using Infragistics.Win.UltraWinStatusBar;
using Infragistics.Win.UltraWinToolbars;
using Infragistics.Win.UltraWinDock;
using Infragistics.Win.Misc;


using DallaLio;
using ZenviNex;
using DordaVik;



using CrystalDecisions;
using CrystalDecisions.CrystalReports;
using CrystalDecisions.ReportSource;
using CrystalDecisions.Shared;
using CrystalDecisions.Windows.Forms;


namespace RaldaZa
{
    public partial class GTMain : System.Windows.Forms.Form
    {
        #region Reference handling

        /// <summary>
        /// Rebuilds the reference combo from the global reference list. Index 0 is always the
        /// literal entry "default", followed by one item per reference, each carrying that
        /// reference's "Name" as its DataValue. The item whose name equals the active project's
        /// General.Reference is preselected. Otherwise, including when no project is open,
        /// "default" is selected. The reference display is refreshed in every case.
        /// </summary>
        private void FillReferencesCombo()
        {
            DordaVik.lorsaTecReferences myQ = DordaVik.ZEUtility.GlobalReferences;
            Infragistics.Win.ValueListItem I;
            Infragistics.Win.ValueListItem iSet = null;
            // Clearing first lets this method be called again without duplicating entries.
            this.cmbReferenceSelect.Items.Clear();

            this.cmbReferenceSelect.Items.Add("default");

            for (int i = 0; i < myQ.Count; i++)
            {
                I = new Infragistics.Win.ValueListItem();

                I.DataValue = myQ.Items[i]["Name"].ToString();
                this.cmbReferenceSelect.Items.Add(I);

                // Names are compared as exact strings. If several references share a name, iSet is
                // overwritten on each match, so the last one wins.
                if (mobjActiveProject != null && mobjActiveProject.General.Reference == myQ.Items[i]["Name"].ToString())
                {
                    iSet = I;
                }
            }

            // A non-null iSet already means at least one reference was added, so Count is at least
            // 2 here. The fallback branch covers both "no match" and "no project".
            if (this.cmbReferenceSelect.Items.Count > 1 && iSet != null)
            {
                // Any exception from setting the selection is swallowed, leaving whatever
                // selection the combo has.
                try
                {
                    this.cmbReferenceSelect.SelectedItem = iSet;
                }
                catch
                { }
            }
            else
            {
                try
                {
                   this.cmbReferenceSelect.SelectedItem = cmbReferenceSelect.Items[0];
                }
                catch
                {
                }
                
            }

           // Runs after the selection is set, so the display reflects the item chosen above.
           UpdateReferenceDisplay();
        }

        /// <summary>
        /// Writes the combo's visible text into the active project's Reference, so picking
        /// "default" stores the string "default". IsProjectReference is derived from the
        /// ReferenceType of the global reference collection, not from the selected item. With a
        /// project open but no selection (index -1), the reference is cleared to an empty string.
        /// Without a project only the display is refreshed.
        /// </summary>
        private void cmbReferenceSelect_ValueChanged(object sender, EventArgs e)
        {
            if (mobjActiveProject != null && cmbReferenceSelect.SelectedIndex >= 0)
            {
                mobjActiveProject.General.Reference = cmbReferenceSelect.Text;
                if (DordaVik.ZEUtility.GlobalReferences.ReferenceType == 1)
                {
                    mobjActiveProject.General.IsProjectReference = true;
                }
                else
                {
                    mobjActiveProject.General.IsProjectReference = false;
                }
            }
            else if (mobjActiveProject != null)
            {
                mobjActiveProject.General.Reference = "";
            }

            UpdateReferenceDisplay();
        }

   #endregion Reference handling


        #region Measurement

        /// <summary>
        /// Checks for a unit mismatch before measuring. The device's VersionID selects the source:
        /// VERSIONID_1130 uses SuppressHelper, any other version uses UnitHelper. With no USB
        /// connection or no current device, sMessageUnit stays null and measurement starts
        /// directly. On a mismatch nothing is measured. The unit message is shown only if the
        /// button already holds focus; otherwise the button is just focused, and a later click with
        /// focus shows the message.
        /// </summary>
        private void btnMeasure_Click(object sender, EventArgs e)
        {
            string sMessageUnit = null;

            if (mobjUSBComm != null && mobjUSBComm.CurrentDevice != null)
            {
                if (mobjUSBComm.CurrentDevice.VersionID == Codes.VersionIDs.VERSIONID_1130)
               {
                   if (SuppressHelper.Instance.IsUnitUnequal == true)
                   {
                       sMessageUnit = SuppressHelper.Instance.ActiveUnit;
                   }
               }
               else
               {
                   if (UnitHelper.Instance.IsUnitUnequal == true)
                   {
                       sMessageUnit = UnitHelper.Instance.ActiveUnit;
                   }      
                }
            }

            if (sMessageUnit != null)
            {
                if (btnMeasure.ContainsFocus)
                {
                    ShowMessageUnit(sMessageUnit);
                }
                else
                {
                    btnMeasure.Focus();
                }
            }
            else
            {
                btnMeasureClickBase(sender, e);
            }
        }

        /// <summary>
        /// Passing null data routes the start to StartMeasureSequence rather than the
        /// VERSIONID_1130 variant that takes a data array.
        /// </summary>
        private void btnMeasureClickBase(object sender, EventArgs e)
        {
            btnMeasureClickExt(sender, null);
        }

        /// <summary>
        /// Shared start path. The sender is either the measure button or a string, where "Head"
        /// selects head mode and any other string or non-string selects series mode. The active
        /// right-pane tab is read before anything is locked. An UltraButton sender without focus
        /// counts as not confirmed and starts nothing.
        /// </summary>
        private void btnMeasureClickExt(object sender, string[] data)
        {
            RightPaneReadActiveTab();

            bool blnOKPressed = true;

            if (sender is Infragistics.Win.Misc.UltraButton && !btnMeasure.ContainsFocus)
            {
                blnOKPressed = false;
            }

            // The ignore flag is reset before Focus() and tested after it. If anything run during
            // the focus change sets it to true, the start is cancelled.
            mblnIgnoreMeasureButtonClick = false;

            btnMeasure.Focus();

            if (!mblnIgnoreMeasureButtonClick)
            {
                if (blnOKPressed)
                {
                    string strSender = "";
                    bool blnIsfromHead = false;

                    // Determine the mode in series (samples measument) or head (install)
                    if (sender.GetType() == strSender.GetType())
                    {
                        strSender = (string)sender;
                        if (strSender == "Head")
                        {
                            // Head mode
                            blnIsfromHead = true;
                        }
                        else
                        {
                            // Series mode
                            blnIsfromHead = false;
                        }
                    }

                    // Lock Measure 
                    mobjMsrMng.IsLockedForMeasuring = true;

                    // Lock some buttons on the Bottom Pane
                    LockMeasureBtns(true);

                    // Lock some buttons on the Left Pane        
                    LockOnMeasurement(true);

                    // send selected group
                    if (data != null)
                    {
                        // The group name comes from the cmbGroups text. The second argument is
                        // true for series mode and false for head mode. The order is lock flag,
                        // bottom buttons, left-pane controls, then start; CancelMeasurement undoes
                        // these steps.
                        mobjMsrMng.StartMeasureSequenceBelvalix1130(cmbGroups.Text, !blnIsfromHead, data);
                    }
                    else
                    {
                        mobjMsrMng.StartMeasureSequence(cmbGroups.Text, !blnIsfromHead);
                    }
                    
                }
            }
        }

        /// <summary>
        /// Cancel button handler; it delegates entirely to CancelMeasurement.
        /// </summary>
        private void btnCancelMaes_Click(object sender, EventArgs e)
        {
            CancelMeasurement();

        }

        /// <summary>
        /// Stops the running sequence first, then re-enables the bottom and left pane controls, and
        /// clears the measuring lock last. The lock therefore stays set until the UI has been
        /// unlocked.
        /// </summary>
        private void CancelMeasurement()
        {
            // Cancel Measurement
            mobjMsrMng.StopMeasureSequenz();

            // Unlock buttons at the Bottom Pane
            LockMeasureBtns(false);

            // Unlock buttons at the Left Pane
            LockOnMeasurement(false);

            // Unlock the Mesure SequenceLOCK MEASURE !!--------------------------------
            mobjMsrMng.IsLockedForMeasuring = false;

        }

        /// <summary>
        /// Same teardown as CancelMeasurement. The only difference is the extra true argument
        /// passed to LockMeasureBtns when re-enabling the bottom pane.
        /// </summary>
        private void CancelContinousMeasurement()
        {
            // Cancel Measurement
            mobjMsrMng.StopMeasureSequenz();

            // Unlock buttons at the Bottom Pane
            LockMeasureBtns(false, true);

            // Unlock buttons at the Left Pane
            LockOnMeasurement(false);

            // Unlock the Mesure SequenceLOCK MEASURE !!--------------------------------
            mobjMsrMng.IsLockedForMeasuring = false;
        }

        #endregion Measurement


        #region Angle

        /// <summary>
        /// Sets initial data for displays
        /// </summary>
        private void SetAngleDisplaysInitalData()
        {
            // Disp1

            try
            {
            // All three bindings share one try block. If binding display 1 throws, displays 2 and
            // 3 are left unbound and the error is swallowed.
            ctlAngleDisp1.DisplayGraph.DataSource = mobjDB.A1FilteredData;

            // Disp2
            ctlAngleDisp2.DisplayGraph.DataSource = mobjDB.A2FilteredData;


            // Disp3
            ctlAngleDisp3.DisplayGraph.DataSource = mobjDB.A3FilteredData;
            }
            catch { }

            // Limits are applied only when a head is active. The decimal-style upper and lower
            // limits are cast to double for the graph.
            if (mobjActiveHead != null)
            {
                ctlAngleDisp1.DisplayGraph.InitDataDisplay(mobjActiveHead.A1.DynamicLimits, (double)mobjActiveHead.A1.UpperLimit, (double)mobjActiveHead.A1.LowerLimit);
                ctlAngleDisp2.DisplayGraph.InitDataDisplay(mobjActiveHead.A2.DynamicLimits, (double)mobjActiveHead.A2.UpperLimit, (double)mobjActiveHead.A2.LowerLimit);
                ctlAngleDisp3.DisplayGraph.InitDataDisplay(mobjActiveHead.A3.DynamicLimits, (double)mobjActiveHead.A3.UpperLimit, (double)mobjActiveHead.A3.LowerLimit);
            }
        }

        /// <summary>
        /// Sets the sizes of displays and some controls
        /// </summary>
        private void SetAngleDisplaysSize()
        {
            // Shows or hides the three angle displays from a bitmask: bit 0x01 is A1, 0x02 is A2
            // and 0x04 is A3. For each display it sets visibility, the checkbox state, the dock
            // pane state and the range-panel height. It then decides which checkboxes may be
            // toggled.
            byte bActiveAngleBin = 0;
            byte bAngleBin = 0;
            int iVisNum = 0;
            bool blnA1 = false;
            bool blnA2 = false;
            bool blnA3 = false;


            // Get active and displayed Angle
            if (mobjActiveHead != null)
            {
                // Without an active head both masks stay 0, so every display is hidden and the
                // zero-visible fallback below runs.
                bActiveAngleBin = mobjActiveHead.MeasAnglesBin;
                bAngleBin = mobjActiveHead.AnglesBin;
            }

            // Only angles present in both masks are shown. For example, AnglesBin 0x07 and
            // MeasAnglesBin 0x05 give 0x05, so A1 and A3 are shown, A2 is hidden, and iVisNum ends
            // at 2. The byte AND yields an int in 0..255, so the conversion back to byte cannot
            // overflow.
            bActiveAngleBin = Convert.ToByte((bAngleBin & bActiveAngleBin));


            // Display A ------

            if ((bActiveAngleBin & 0x01) == 0x1)
            {
                iVisNum++;
                ctlAngleDisp1.Visible = true;
                blnA1 = true;

                this.ctlAngleA1.Checked = true;
                ultraDockManager1.DockAreas["Mid"].Panes["A1"].Closed = false;
                // A shown angle gets a 170-pixel range panel; a hidden one gets height 0.
                ctlA1DisplayRanges.Height = 170;

                 // A bit can only be set when mobjActiveHead was non-null, so dereferencing the
                 // head here is covered by the mask.
                 ctlAngleDisp1.iMiddleSize = mobjActiveHead.A1.DispSize;
                ctlAngleDisp1.UpdCtlsSize();
                this.ctlAngleDisp1.Refresh();
            }
            else
            {
                ctlAngleDisp1.Visible = false;
                blnA1 = false;

                this.ctlAngleA1.Checked = false;
                 ultraDockManager1.DockAreas["Mid"].Panes["A1"].Closed = true;

                 ctlA1DisplayRanges.Height = 0;
            }

            // Display B ------

            if ((bActiveAngleBin & 0x02) == 0x2)
            {
                iVisNum++;
                ctlAngleDisp2.Visible = true;
                blnA2 = true;

                this.ctlAngleA2.Checked = true;
                ultraDockManager1.DockAreas["Mid"].Panes["A2"].Closed = false;
                ctlA2DisplayRanges.Height = 170;

               ctlAngleDisp2.iMiddleSize = mobjActiveHead.A2.DispSize;
                ctlAngleDisp2.UpdCtlsSize();
                this.ctlAngleDisp2.Refresh();
            }
            else
            {
                ctlAngleDisp2.Visible = false;
                blnA2 = false;

                this.ctlAngleA2.Checked = false;
                  ultraDockManager1.DockAreas["Mid"].Panes["A2"].Closed = true;

                ctlA2DisplayRanges.Height = 0;
            }

            // Display C ------

            if ((bActiveAngleBin & 0x04) == 0x04)
            {
                iVisNum++;
                ctlAngleDisp3.Visible = true;
                blnA3 = true;

                this.ctlAngleA3.Checked = true;
                ultraDockManager1.DockAreas["Mid"].Panes["A3"].Closed = false;
                ctlA3DisplayRanges.Height = 170;

                ctlAngleDisp3.iMiddleSize = mobjActiveHead.A3.DispSize;
                ctlAngleDisp3.UpdCtlsSize();
                this.ctlAngleDisp3.Refresh();
            }
            else
            {
                ctlAngleDisp3.Visible = false;
                blnA3 = false;

                this.ctlAngleA3.Checked = false;
                 ultraDockManager1.DockAreas["Mid"].Panes["A3"].Closed = true;
                ctlA3DisplayRanges.Height = 0;
            }

            // Select only one Checkbox
            if (iVisNum == 1)
            {
                // With exactly one angle visible, only its checkbox is disabled and the other two
                // stay enabled. The single remaining display cannot be switched off from its
                // checkbox.
                if (blnA1 == true)
                {
                    ctlAngleA1.Enabled = false;
                }
                if (blnA2 == true)
                {
                    ctlAngleA2.Enabled = false;
                }
                if (blnA3 == true)
                {
                    ctlAngleA3.Enabled = false;
                }
            }

            else if (iVisNum == 0)
            {
                // When no angle is selected, display 1 and pane A1 are forced open with a fixed
                // middle size of 300. ctlAngleA1 stays unchecked and its range panel stays at
                // height 0. All three checkboxes are disabled.
                ctlAngleDisp1.Visible = true;
                ultraDockManager1.DockAreas["Mid"].Panes["A1"].Closed = false;
                ctlAngleDisp1.iMiddleSize = 300; ;
                ctlAngleDisp1.UpdCtlsSize();
                this.ctlAngleDisp1.Refresh();

                ctlAngleA1.Enabled = false;
                ctlAngleA2.Enabled = false;
                ctlAngleA3.Enabled = false;
            }
            else
            {
                // Two or three visible angles: every checkbox can be toggled.
                ctlAngleA1.Enabled = true;
                ctlAngleA2.Enabled = true;
                ctlAngleA3.Enabled = true;
            }

        }

        /// <summary>
        /// Sets the display values of all gauges
        /// </summary>
        private void SetAngleDisplaysValues()
        {
            // Refreshes only the displays that are currently visible. Each title is the angle
            // name, two spaces, then mstrGeometryText. Statistics table, favorite bounds and value
            // style are assigned only when project data exists. UpdateDisplayValues runs either
            // way, using whatever was assigned before.
            if (mobjActiveHead == null) return;

            if (ctlAngleDisp1.Visible)
            {
                ctlAngleDisp1.stTitle = mobjActiveHead.A1.AngleName + "  " + mstrGeometryText;
                ctlAngleDisp1.bVisState = mobjActiveHead.A1.DispView;
                if (mobjDB != null)
                {
                    // All three displays read the same "Statistics" table from the project data.
                    ctlAngleDisp1.DisplayValue.TableStatistics = mobjDB.ProjectData.Tables["Statistics"];
                    ctlAngleDisp1.ShowFavorite = mobjActiveHead.ShowFavorite;
                    ctlAngleDisp1.DisplayValue.UpperFavorite = mobjActiveHead.UpperFavorite;
                    ctlAngleDisp1.DisplayValue.LowerFavorite = mobjActiveHead.LowerFavorite;
                    ctlAngleDisp1.DisplayValue.ValueDisplayStyle = mobjActiveHead.A1.DispValueMode;
                }
                ctlAngleDisp1.UpdateDisplayValues();
            }


            if (ctlAngleDisp2.Visible)
            {
                ctlAngleDisp2.stTitle = mobjActiveHead.A2.AngleName + "  " + mstrGeometryText;
                ctlAngleDisp2.bVisState = mobjActiveHead.A2.DispView;
                if (mobjDB != null)
                {
                    ctlAngleDisp2.DisplayValue.TableStatistics = mobjDB.ProjectData.Tables["Statistics"];
                    ctlAngleDisp2.ShowFavorite = mobjActiveHead.ShowFavorite;
                    ctlAngleDisp2.DisplayValue.UpperFavorite = mobjActiveHead.UpperFavorite;
                    ctlAngleDisp2.DisplayValue.LowerFavorite = mobjActiveHead.LowerFavorite;
                    ctlAngleDisp2.DisplayValue.ValueDisplayStyle = mobjActiveHead.A2.DispValueMode;
                }
                ctlAngleDisp2.UpdateDisplayValues();
            }

            if (ctlAngleDisp3.Visible)
            {
                ctlAngleDisp3.stTitle = mobjActiveHead.A3.AngleName + "  " + mstrGeometryText;
                ctlAngleDisp3.bVisState = mobjActiveHead.A3.DispView;
                if (mobjDB != null)
                {
                    ctlAngleDisp3.DisplayValue.TableStatistics = mobjDB.ProjectData.Tables["Statistics"];
                    ctlAngleDisp3.ShowFavorite = mobjActiveHead.ShowFavorite;
                    ctlAngleDisp3.DisplayValue.UpperFavorite = mobjActiveHead.UpperFavorite;
                    ctlAngleDisp3.DisplayValue.LowerFavorite = mobjActiveHead.LowerFavorite;
                    ctlAngleDisp3.DisplayValue.ValueDisplayStyle = mobjActiveHead.A3.DispValueMode;
                }
                ctlAngleDisp3.UpdateDisplayValues();
            }
        }

        // Events from gauges
        private void DisplayGraph1_ChartValueClicked(int MeasurementID)
        {
            // Moves every visible display's value panel to the clicked measurement, then mirrors
            // the choice in the grid. The other two chart handlers below do exactly the same
            // regardless of which chart raised the event.
            if (ctlAngleDisp1.Visible)
            {
                ctlAngleDisp1.DisplayValue.UpdateValueValues(MeasurementID);
            }

            if (ctlAngleDisp2.Visible)
            {
                ctlAngleDisp2.DisplayValue.UpdateValueValues(MeasurementID);
            }

            if (ctlAngleDisp3.Visible)
            {
                ctlAngleDisp3.DisplayValue.UpdateValueValues(MeasurementID);
            }

            foreach (UltraGridRow row in ultraGrid1.Rows)
            {
                // Every row whose ID cell equals the clicked ID is activated and selected, and all
                // other rows are deselected. If no row matches, the grid ends with nothing
                // selected. If several match, the last one processed stays active.
                if (Convert.ToInt32(row.Cells["ID"].Value) == MeasurementID)
                {
                    row.Activate();
                    row.Selected = true;
                }
                else
                {
                    row.Selected = false;
                }
            }
        }

        // Events from gauges
        private void DisplayGraph2_ChartValueClicked(int MeasurementID)
        {
            // Same synchronisation as the chart 1 handler: visible displays first, then grid row
            // selection by ID.
            if (ctlAngleDisp1.Visible)
            {
                ctlAngleDisp1.DisplayValue.UpdateValueValues(MeasurementID);
            }

            if (ctlAngleDisp2.Visible)
            {
                ctlAngleDisp2.DisplayValue.UpdateValueValues(MeasurementID);
            }

            if (ctlAngleDisp3.Visible)
            {
                ctlAngleDisp3.DisplayValue.UpdateValueValues(MeasurementID);
            }

            foreach (UltraGridRow row in ultraGrid1.Rows)
            {
                if (Convert.ToInt32(row.Cells["ID"].Value) == MeasurementID)
                {
                    row.Activate();
                    row.Selected = true;
                }
                else
                {
                    row.Selected = false;
                }
            }
        }

        // Events from gauges
        private void DisplayGraph3_ChartValueClicked(int MeasurementID)
        {
            // Same synchronisation as the chart 1 handler: visible displays first, then grid row
            // selection by ID.
            if (ctlAngleDisp1.Visible)
            {
                ctlAngleDisp1.DisplayValue.UpdateValueValues(MeasurementID);
            }

            if (ctlAngleDisp2.Visible)
            {
                ctlAngleDisp2.DisplayValue.UpdateValueValues(MeasurementID);
            }

            if (ctlAngleDisp3.Visible)
            {
                ctlAngleDisp3.DisplayValue.UpdateValueValues(MeasurementID);
            }

            foreach (UltraGridRow row in ultraGrid1.Rows)
            {
                if (Convert.ToInt32(row.Cells["ID"].Value) == MeasurementID)
                {
                    row.Activate();
                    row.Selected = true;
                }
                else
                {
                    row.Selected = false;
                }
            }
        }

        #endregion Angle

    }
}
