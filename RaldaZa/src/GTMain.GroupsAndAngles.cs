/*
 * Keeps the main form's group, sequence, angle, calibration and reference controls in step with
 * the active measuring head, the active project and the database. Selection and check-change
 * handlers write the user's choice into mobjActiveHead.Run or mobjActiveProject, then call
 * SetDBFilter, FillSequenceCombo and the angle display refreshers so the shown data follows the
 * new group or mode. The head's AnglesBin and MeasAnglesBin bit masks (0x1, 0x2 and 0x4 for A1, A2
 * and A3) decide which angle controls are shown, enabled or checked throughout. Unit handling is
 * routed to SuppressHelper or UnitHelper depending on the connected device's VersionID. Most
 * methods first test mobjActiveHead or mobjActiveProject for null and disable or clear their
 * controls when one is missing.
 */
using System;
using System.Windows.Forms;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinStatusBar;
using System.Data;

using System.Linq;

using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Win.UltraWinTabControl;
using CrystalDecisions.Windows.Forms;
using CrystalDecisions.CrystalReports.Engine;
using Infragistics.Win.UltraWinGrid.ExcelExport;

using Infragistics.Excel;



using System.Timers;

using System.Resources;

using Microsoft.VisualBasic;





using DordaVik;



using DallaLio;

namespace RaldaZa
{
    public partial class GTMain : System.Windows.Forms.Form
    {
        /// <summary>
        /// Fills cmbSequence with the stored sequences of a group and sets Run.SequenceCount and
        /// Run.SequenceMeasCountActual, the sequence number and in-sequence measurement counter for
        /// the next measurement. With syncOnly false a fresh sequence always starts at max + 1 with
        /// counter 1; with syncOnly true an unfinished current sequence is continued.
        /// </summary>
        private void FillSequenceCombo(string GroupName, bool syncOnly)
        {
            // When sequencing is off, neither the combo nor the run counters are touched.
            if (!mobjActiveHead.Run.SequenceIsActive)
                return;

            string scode = "";
            System.Data.DataTable dtable = mobjDB.GetSequences(GroupName);

            object maxObj;
            var maxSeq = 0;
            // Compute returns DBNull when the group has no sequence rows, so maxSeq stays 0 in
            // that case and also when the conversion below throws; every later branch builds on
            // maxSeq, e.g. stored sequences 1, 2, 3 give maxSeq 3.
            maxObj = dtable.Compute("Max(Sequence)", "");
            if (maxObj.GetType() == typeof(System.DBNull))

                mobjActiveHead.Run.SequenceCount = 1;
            else
            {
                try
                {
                    maxSeq = Convert.ToInt32(maxObj);
                }
                catch
                {
                }
            }

            //remove old list items on sequence combobox
            cmbSequence.Items.Clear();

            //fill sequence combo box
            foreach (DataRow drow in dtable.Rows)
            {
                // Rows with a null or empty first column are skipped, so the combo only holds real
                // sequence codes.
                if (drow[0].GetType() == typeof(System.DBNull))
                    continue;

                scode = drow[0].ToString();

                if (scode != "")
                {
                    cmbSequence.Items.Add(scode);
                }
            }

            // The last item added becomes the selection, which is the last row in the order
            // GetSequences returned them.
            if (cmbSequence.Items.Count > 0)
                cmbSequence.SelectedItem = cmbSequence.Items[(cmbSequence.Items.Count - 1)];


            // Sync mode checks whether the most recent sequence is already full. The first element
            // of the seed data is taken as the current sequence number, and the elements carrying
            // that same number are counted as its measurements so far.
            if (syncOnly)
            {
                var head = mobjDB.GetGroupSeedSequence(GroupName);
                if (head.Length > 0)
                {
                    var headSequenceValue = head.First();
                    
                    // A first value of 0 or less counts as having no current sequence, so a new
                    // one is started as in the other fallback branches.
                    if (headSequenceValue.Value > 0)
                    {
                        var currentSeqNo = head.First().Value;
                        var countOfCurrentSeqNo = head.Count(x => x.Value == currentSeqNo);

                        // Example with SequenceMeasCountFinal 5 and maxSeq 3: three entries with
                        // value 3 keep SequenceCount 3 and set the counter to 4; five entries
                        // start sequence 4 with counter 1.
                        if (countOfCurrentSeqNo >= mobjActiveHead.Run.SequenceMeasCountFinal)
                        {
                            mobjActiveHead.Run.SequenceCount = maxSeq + 1;
                            mobjActiveHead.Run.SequenceMeasCountActual = 1;
                        }
                        else
                        {
                            mobjActiveHead.Run.SequenceCount = maxSeq;
                            mobjActiveHead.Run.SequenceMeasCountActual = countOfCurrentSeqNo + 1;
                        }
                    }
                    else
                    {
                        mobjActiveHead.Run.SequenceCount = maxSeq + 1;
                        mobjActiveHead.Run.SequenceMeasCountActual = 1; 
                    }
                }
                else
                {
                    mobjActiveHead.Run.SequenceCount = maxSeq + 1;
                    mobjActiveHead.Run.SequenceMeasCountActual = 1;
                }
            }
            else
            {
                mobjActiveHead.Run.SequenceCount = maxSeq + 1;
                mobjActiveHead.Run.SequenceMeasCountActual = 1;
            }
                
        }

        
        /// <summary>
        /// Shows each angle check box only when its bit is set in AnglesBin and refreshes its
        /// caption. For example, AnglesBin 5 shows A1 and A3 and hides A2. With no head, all three
        /// are disabled but their visibility is left as it was.
        /// </summary>
        private void SetGeometrie()
        {
            if (mobjActiveHead == null) {
                this.ctlAngleA1.Enabled = false;
                this.ctlAngleA2.Enabled = false;
                this.ctlAngleA3.Enabled = false;
                return;
            }

            if ((mobjActiveHead.AnglesBin & 0x1) == 0x1) {
                this.ctlAngleA1.Visible = true;
                this.ctlAngleA1.Enabled = true;

                this.SetGeometrieCulture(0);
            }
            else {
                this.ctlAngleA1.Visible = false;
            }

            if ((mobjActiveHead.AnglesBin & 0x2) == 0x2) {
                this.ctlAngleA2.Visible = true;
                this.ctlAngleA2.Enabled = true;

                this.SetGeometrieCulture(1);
            }
            else {
                this.ctlAngleA2.Visible = false;
            }

            if ((mobjActiveHead.AnglesBin & 0x4) == 0x4) {
                this.ctlAngleA3.Visible = true;
                this.ctlAngleA3.Enabled = true;

                this.SetGeometrieCulture(2);
            }
            else {
                this.ctlAngleA3.Visible = false;
            }

            // When exactly one angle is available (AnglesBin 1, 2 or 4), all three boxes are
            // disabled so the single angle cannot be switched off. The non-short-circuit | only
            // combines plain comparisons here.
            if (mobjActiveHead.AnglesBin == 1 | mobjActiveHead.AnglesBin == 2 | mobjActiveHead.AnglesBin == 4) {
                this.ctlAngleA1.Enabled = false;
                this.ctlAngleA2.Enabled = false;
                this.ctlAngleA3.Enabled = false;
            }

            // The save-measures toggle is also synced here, so it follows the head every time the
            // geometry is refreshed.
            this.btnSaveMeasures.Checked = mobjActiveHead.SaveToDB;
        }

        /// <summary>
        /// Refreshes the captions of all three angle boxes whatever AnglesBin says, so it needs a
        /// non-null mobjActiveHead.
        /// </summary>
        private void SetSetGeometrieCulture()
        {
            for (var index = 0; index < 3; index++) {
                SetGeometrieCulture(index);
            }
        }

        /// <summary>
        /// Builds the caption as the angle name, a space, then mstrGeometryText; an index outside 0
        /// to 2 changes nothing.
        /// </summary>
        private void SetGeometrieCulture(int index)
        {
            switch (index) {
                case 0:
                    this.ctlAngleA1.Text = mobjActiveHead.A1.AngleName + " " + mstrGeometryText;
                    break;
                case 1:
                    this.ctlAngleA2.Text = mobjActiveHead.A2.AngleName + " " + mstrGeometryText;
                    break;
                case 2:
                    this.ctlAngleA3.Text = mobjActiveHead.A3.AngleName + " " + mstrGeometryText;
                    break;
            }
        }

        /// <summary>
        /// Checks each angle box from the MeasAnglesBin bit mask, which can differ from AnglesBin
        /// and marks the angles selected for measuring. Without a head, all boxes are unchecked and
        /// disabled.
        /// </summary>
        private void SetMeasureAngles()
        {
            try {
                if (mobjActiveHead != null) {
                    if ((mobjActiveHead.MeasAnglesBin & 0x1) == 0x1) {
                        ctlAngleA1.Checked = true;
                    }
                    else {
                        ctlAngleA1.Checked = false;
                    }

                    if ((mobjActiveHead.MeasAnglesBin & 0x2) == 0x2) {
                        ctlAngleA2.Checked = true;
                    }
                    else {
                        ctlAngleA2.Checked = false;
                    }

                    if ((mobjActiveHead.MeasAnglesBin & 0x4) == 0x4) {
                        ctlAngleA3.Checked = true;
                    }
                    else {
                        ctlAngleA3.Checked = false;
                    }
                }
                else {
                    ctlAngleA1.Checked = false;
                    ctlAngleA1.Enabled = false;
                    ctlAngleA2.Checked = false;
                    ctlAngleA2.Enabled = false;
                    ctlAngleA3.Checked = false;
                    ctlAngleA3.Enabled = false;
                }
            }
            catch (Exception ex) {
                // Non-critical exceptions are logged and shown with the last argument false;
                // critical ones are reported with their own code set and true.
                if (!this.mobjExceptionHandler.IsCriticalException(ex)) {
                    mobjExceptionHandler.ReportTheException(ex, ClassCode, "100020", "100020", "000000", "000000",
                        DordaVik.lorsaTecExceptionHandler.ReportMode.WriteLogAndShowMessage, false);
                }
                else {
                    mobjExceptionHandler.ReportTheException(ex, ClassCode, "101010", "101010", "101010", "101010",
                        DordaVik.lorsaTecExceptionHandler.ReportMode.WriteLogAndShowMessage, true);
                }
            }
        }

        /// <summary>
        /// Copies the run's interval, number of measures and the configured maximum into the mode
        /// controls. Single and continuous buttons are enabled only while the sensor is attached.
        /// </summary>
        private void SetMeasureMode()
        {
            if (mobjActiveHead == null) {
                btnSingle.Enabled = false;
                btnContinous.Enabled = false;
                ctlIntervall.Enabled = false;
                ctlNumbers.Enabled = false;
                btnMeassurements.Enabled = false;
                btnMaxMesures.Enabled = false;
                return;
            }

            ctlIntervall.Value = mobjActiveHead.Run.dIntervall;
            ctlNumbers.Value = mobjActiveHead.Run.NoMeasures;
            ctlMM.Text = mobjAppSettings.UBound.MaxMeasures.ToString();

            var blnIsSensorAtached = mobjActiveHead.Attached;

            btnSingle.Enabled = blnIsSensorAtached;
            btnContinous.Enabled = blnIsSensorAtached;

            // MeasureType 0, 1 and 2 all map to the measurements button and 3 to the max-measures
            // button; any other value leaves both buttons as they were.
            switch (mobjActiveHead.Run.MeasureType) {
                case 0:
                case 1:
                case 2:
                    btnMeassurements.Checked = true;
                    break;
                case 3:
                    btnMaxMesures.Checked = true;
                    break;
            }

            // MeasureMode 0 selects single and 1 selects continuous; other values leave the
            // buttons untouched.
            switch (mobjActiveHead.Run.MeasureMode) {
                case 0:
                    btnSingle.Checked = true;

                    break;
                case 1:
                    btnContinous.Checked = true;

                    break;
            }
        }

        /// <summary>
        /// The selected item's DataValue is the plain angle name set in FillAnglesCombo, which is
        /// what SetAnglesCal compares against.
        /// </summary>
        private void cmbAngles_ValueChanged(System.Object sender, System.EventArgs e)
        {
            SetAnglesCal((string)cmbAngles.SelectedItem.DataValue.ToString());
        }

        /// <summary>
        /// Stores the range control's display mode on the head's angle before redrawing, so
        /// UpdateReferenceDisplay later restores the same mode.
        /// </summary>
        private void ctlA3DisplayRanges_RangeValuesChanged()
        {
            mobjActiveHead.A3.DispValueMode = ctlA3DisplayRanges.ValueDisplayMode;
            SetAngleDisplaysValues();
        }

        private void ctlA2DisplayRanges_RangeValuesChanged()
        {
            mobjActiveHead.A2.DispValueMode = ctlA2DisplayRanges.ValueDisplayMode;
            SetAngleDisplaysValues();
        }

        /// <summary>
        /// Unlike A2 and A3, the A1 value display is told to recompute its values before the common
        /// redraw.
        /// </summary>
        private void ctlA1DisplayRanges_RangeValuesChanged()
        {
            mobjActiveHead.A1.DispValueMode = ctlA1DisplayRanges.ValueDisplayMode;
            ctlAngleDisp1.DisplayValue.UpdateValueValues();
            SetAngleDisplaysValues();
        }

        /// <summary>
        /// Enables the sample/remark, save and sequence groups from the head's attach state and
        /// loads the project's sequence settings. The sequence group stays enabled even when the
        /// head is detached.
        /// </summary>
        private void SetGroupSequenceMode()
        {
            //chkGroupIncrement
            if (mobjActiveProject == null | mobjActiveHead == null) {
                grpSampleNameAndRemarks.Enabled = false;
                grpSaveMeasures.Enabled = false;
                grpSequence.Enabled = false;
                return;
            }
            if (mobjActiveHead.Attached) {
                grpSampleNameAndRemarks.Enabled = true;
                grpSaveMeasures.Enabled = true;
                grpSequence.Enabled = true;
            }
            else {
                grpSampleNameAndRemarks.Enabled = false;
                grpSaveMeasures.Enabled = false;
                grpSequence.Enabled = true;
            }
            // The increment handler runs once with the current check state before the project's
            // setting is applied. The checkbox is only ever set to true here, never reset to
            // false.
            chkGroupIncrement_CheckedChanged(null, null);

            if (mobjActiveProject.Mode.SequenceEnabled == 1) {
                chkGroupIncrement.Checked = true;
            }

            // Any exception from assigning the project's sequence count to the numeric control is
            // ignored.
            try {
                numSequenceCount.Value = mobjActiveProject.Mode.SequenceCount;
            }
            catch {
            }
            btnDisplaySingleSeq_CheckedChanged(null, null);

            // Mode 0 selects the whole-group view; any other value selects the single-sequence
            // view and reapplies the database filter.
            if (mobjActiveProject.Display.GroupSequenceMode == 0) {
                btnDisplayEntireGroup.Checked = true;
            }
            else {
                btnDisplaySingleSeq.Checked = true;
                SetDBFilter();
            }
        }

        /// <summary>
        /// Remark and sample name are written straight into the run on every text change, so the
        /// run always holds the current box text.
        /// </summary>
        private void txtRemark_ValueChanged(System.Object sender, System.EventArgs e)
        {
            mobjActiveHead.Run.Remark = txtRemark.Text;
        }

        private void txtSampleName_ValueChanged(System.Object sender, System.EventArgs e)
        {
            mobjActiveHead.Run.SampleName = txtSampleName.Text;
        }

        /// <summary>
        /// Makes the chosen group the run's group, aligns the unit display with the unit stored for
        /// that group, and reloads filter, angle displays and sequences. Unit work is skipped until
        /// a project is loaded and a device is connected.
        /// </summary>
        private void cmbGroups_SelectionChanged(System.Object sender, System.EventArgs e)
        {
            mobjActiveHead.Run.Group = cmbGroups.Text;

            if (mblnProjectIsLoaded && mobjUSBComm != null && mobjUSBComm.CurrentDevice != null) {
                
                // Devices with VERSIONID_1130 use SuppressHelper and all others use UnitHelper. In
                // both cases a differing group unit is pushed through the unit-report handler.
                if (mobjUSBComm.CurrentDevice.VersionID == Codes.VersionIDs.VERSIONID_1130)
                {
                    DordaVik.SuppressHelper.Instance.SetGroupUnit(mobjDB, mobjActiveHead.Run.Group);
                    SetUnitDisplay(DordaVik.SuppressHelper.Instance.GroupUnit);

                    if (DordaVik.SuppressHelper.Instance.IsUnitUnequal)
                    {
                        mobjUSBComm_EventReportUnit(null, null);
                    }
                }
                else
                {
                    DordaVik.UnitHelper.Instance.SetGroupUnit(mobjDB, mobjActiveHead.Run.Group);
                    SetUnitDisplay(DordaVik.UnitHelper.Instance.GroupUnit);
                  if (DordaVik.UnitHelper.Instance.IsUnitUnequal)
                  {
                      mobjUSBComm_EventReportUnit(null, null);
                  }
                }
            }

            //copy the value
            txtGroupNameCopy.Text = cmbGroups.Text;
            SetDBFilter();
            SetAngleDisplaysValues();
            // syncOnly false means choosing a group always starts a new sequence at the group's
            // maximum plus one.
            FillSequenceCombo(cmbGroups.Text, false);

            sender.GetType().ToString();
        }

        /// <summary>
        /// Validates the typed group name when focus leaves the combo. An empty name falls back to
        /// the first item; a name that matches an existing group apart from letter case selects
        /// that existing item instead of creating a near duplicate.
        /// </summary>
        private void cmbGroups_Leave(System.Object sender, System.EventArgs e)
        {
            if (cmbGroups.Text == "" | cmbGroups.Text == null) {
                cmbGroups.SelectedItem = cmbGroups.Items[0];
            }
            else {
                //Test if this name exists in the list, ignoring case. If yes, switch the combo to this item,
                //so that the same group is not created a second time with different capitalisation.

                var tableGroups = mobjDB.GetGroups();

                var toBeSaved = cmbGroups.Text;

                String existOne = null;

                // Every string column of every group row is compared without regard to case. The
                // break only leaves the column loop, so the match from the last matching row is
                // the one kept.
                foreach (DataRow drow in tableGroups.Rows)
                {
                    foreach (var dc in drow.ItemArray)
                    {
                        if (dc is String)
                        {
                            var ecString = dc as String;
                            if (ecString.Equals(toBeSaved, StringComparison.InvariantCultureIgnoreCase))
                            {
                                existOne = ecString;
                                break;
                            }
                        }
                    }
                }

                // A match differing only in case just switches the selection. An exact match or a
                // new name carries on to save it as the run's group.
                if (existOne != null && existOne != toBeSaved)
                {
                    foreach (var t in cmbGroups.Items)
                    {
                        if (!t.ToString().Equals(existOne))
                            continue;
                        
                        cmbGroups.SelectedItem = t;
                        break;
                    }
                }
                else
                {

                    if (existOne == null)
                    {
                        existOne = toBeSaved;
                    }

                    // Rows.Contains looks the name up by the table's primary key; a name not found
                    // there is added to the combo items.
                    if (!tableGroups.Rows.Contains(existOne))
                        cmbGroups.Items.Add(existOne);

                    mobjActiveHead.Run.Group = existOne;

                    // Unlike the selection handler, the unit is updated here only while the head
                    // is attached, and no unit report is raised.
                    if (mblnProjectIsLoaded && mobjActiveHead != null && mobjActiveHead.Attached &&
                        mobjUSBComm != null &&
                        mobjUSBComm.CurrentDevice != null)
                        if (mobjUSBComm.CurrentDevice.VersionID == Codes.VersionIDs.VERSIONID_1130)
                        {
                            DordaVik.SuppressHelper.Instance.SetGroupUnit(mobjDB, mobjActiveHead.Run.Group);
                            SetUnitDisplay(DordaVik.SuppressHelper.Instance.GroupUnit);
                        }
                        else
                        {
                            DordaVik.UnitHelper.Instance.SetGroupUnit(mobjDB, mobjActiveHead.Run.Group);
                            SetUnitDisplay(DordaVik.UnitHelper.Instance.GroupUnit);
                        }
                    //copy the value
                    txtGroupNameCopy.Text = existOne;
                    SetDBFilter();
                    FillSequenceCombo(existOne, false);
                }
            }
        }

        /// <summary>
        /// Acts only when the button is both checked and enabled, so the uncheck event and
        /// programmatic changes on a disabled button are ignored. Mode 0 disables the sequence
        /// picker, refilters the data and forces all three graphs to redraw.
        /// </summary>
        private void btnDisplayEntireGroup_CheckedChanged(System.Object sender, System.EventArgs e)
        {
            if(btnDisplayEntireGroup.Checked && btnDisplayEntireGroup.Enabled)
            {
                btnSequenceShow.Enabled = false;
                mobjActiveProject.Display.GroupSequenceMode = 0;
                SetDBFilter();

                //Angle Displays
                ctlAngleDisp1.DisplayGraph.UpdateGraphValues(true);
                ctlAngleDisp2.DisplayGraph.UpdateGraphValues(true);
                ctlAngleDisp3.DisplayGraph.UpdateGraphValues(true);
            }
        }

        /// <summary>
        /// Mirror of the whole-group handler: mode 1 enables the sequence picker before refiltering
        /// and redrawing the graphs.
        /// </summary>
        private void btnDisplaySingleSeq_CheckedChanged(System.Object sender, System.EventArgs e)
        {
            if (btnDisplaySingleSeq.Checked && btnDisplaySingleSeq.Enabled)
            {
                btnSequenceShow.Enabled = true;
                mobjActiveProject.Display.GroupSequenceMode = 1;
                SetDBFilter();

                //Angle Displays
                ctlAngleDisp1.DisplayGraph.UpdateGraphValues(true);
                ctlAngleDisp2.DisplayGraph.UpdateGraphValues(true);
                ctlAngleDisp3.DisplayGraph.UpdateGraphValues(true);
            }
        }

        private void btnManageGroups_LinkClicked(System.Object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
        {
            ManageGroups();
        }

        /// <summary>
        /// Runs the group manager modally and refills the groups combo only when it closes with OK.
        /// The dialog is disposed either way.
        /// </summary>
        private void ManageGroups()
        {
            var oManageGroups = new RaldaZa.cZEDBGroupViewer();
            if (oManageGroups.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                FillGroupsCombo();
            }
            oManageGroups.Dispose();
        }

        /// <summary>
        /// Lists one entry per angle bit in AnglesBin, with the angle name as data value and name
        /// plus geometry text as display text. Only an attached head fills the list; otherwise the
        /// combo is disabled and SetAnglesCal("") clears the calibration fields.
        /// </summary>
        private void FillAnglesCombo()
        {
            this.cmbAngles.Items.Clear();
            var blnAttached = false;

            if (this.mobjActiveHead != null) {
                blnAttached = true;
                if (!this.mobjActiveHead.Attached) {
                    blnAttached = false;
                }
            }
            if (blnAttached) {
                if ((mobjActiveHead.AnglesBin & 0x1) == 0x1) {
                    this.cmbAngles.Items.Add(this.mobjActiveHead.A1.AngleName,
                        this.mobjActiveHead.A1.AngleName + " " + this.mstrGeometryText);
                }
                if ((mobjActiveHead.AnglesBin & 0x2) == 0x2) {
                    this.cmbAngles.Items.Add(this.mobjActiveHead.A2.AngleName,
                        this.mobjActiveHead.A2.AngleName + " " + this.mstrGeometryText);
                }
                if ((mobjActiveHead.AnglesBin & 0x4) == 0x4) {
                    this.cmbAngles.Items.Add(this.mobjActiveHead.A3.AngleName,
                        mobjActiveHead.A3.AngleName + " " + this.mstrGeometryText);
                }
                // The first available angle is preselected so a calibration angle is chosen
                // whenever the list is not empty.
                if (this.cmbAngles.Items.Count > 0) {
                    this.cmbAngles.SelectedIndex = 0;
                }
                this.cmbAngles.Enabled = true;
            }
            else {
                this.cmbAngles.Enabled = false;
                SetAnglesCal("");
            }
        }

        /// <summary>
        /// Copies the active head's identity, angle, expiry, firmware and standard information into
        /// the info labels, or blanks them all when no head is active.
        /// </summary>
        public void SetHeadInfo()
        {
            if (mobjActiveHead != null)
            {
                this.ctlName.Text = mobjActiveHead.FriendlyName;
                this.ctlType.Text = mobjActiveHead.DeviceName;
                //don't use ctlSerialNo.Value because this info
                //can have capital and small letters
                this.ctlSerialNo.Text = mobjActiveHead.SerialID.Trim();
                this.ctlAngles.Text = mobjActiveHead.GetAngleString();
                this.ctlExpires.Text = mobjActiveHead.GetExpiryDate();
                this.ctlFirmware.Text = mobjActiveHead.FirmwareVers;
                this.ctlVersion.Text = mobjActiveHead.DeviceVersion;
                if (mobjActiveHead.IsOnStd)
                {
                    this.ctlIsOnStandard.Text = mstrIsOnStandardYesText;
                }
                else
                {
                    this.ctlIsOnStandard.Text = mstrIsOnStandardNoText;
                }

                // An expiry date of "00.00.0000" is shown as the never-expires text.
                if (this.ctlExpires.Text == "00.00.0000")
                {
                    this.ctlExpires.Text = mstrExpiresNeverText;
                }
            }
            else
            {
                this.ctlName.Text = "";
                this.ctlType.Text = "";
                this.ctlSerialNo.Text = "";
                this.ctlAngles.Text = "";
                this.ctlExpires.Text = "";
                this.ctlFirmware.Text = "";
                this.ctlVersion.Text = "";
                this.ctlIsOnStandard.Text = "";
                this.ctlExpires.Text = "";
            }

        }

        /// <summary>
        /// Shows the calibration details of the angle whose name equals ang. All six fields are
        /// cleared first, so a missing or detached head, or a name matching no angle, such as "",
        /// leaves them blank.
        /// </summary>
        private void SetAnglesCal(string ang)
        {
            // The head is read from mobjHeads.ActiveHead here, not from the mobjActiveHead field
            // used elsewhere in this form.
            var activeHead = mobjHeads.ActiveHead;

            var a1 = "none";
            var a2 = "none";
            var a3 = "none";
            this.ctlCalStandard.Text = "";
            this.ctlCalStandVal.Text = "";
            this.ctlCalStandName.Text = "";
            this.ctlCalDate.Text = "";
            this.ctlCalFactDate.Text = "";
            this.ctlCalFactNext.Text = "";
            if (activeHead == null)
            {
                return;
            }
            else
            {
                a1 = activeHead.A1.AngleName;
                a2 = activeHead.A2.AngleName;
                a3 = activeHead.A3.AngleName;
            }

            if (activeHead.Attached == false)
            {
                return;
            }
            // The device's VersionID picks which helper converts the factory standard value;
            // custom standard values always go through UnitHelper.
            var blnIsUS11 = mobjUSBComm.CurrentDevice.VersionID == Codes.VersionIDs.VERSIONID_1130;

            // The three angle checks are independent, so if two angles shared a name the later
            // one's details would overwrite the earlier.
            if ((a1 == ang))
            {
                this.ctlCalDate.Text = activeHead.A1.GetLastCalibration();
                this.ctlCalFactDate.Text = activeHead.A1.GetLastFactoryCalibration();
                this.ctlCalFactNext.Text = activeHead.A1.GetNextFactoryCalibration();
                // When Cal2Standard is false, the factory standard is shown. For an angle whose
                // AdditionalId equals the fixed identifier, name and type are shown as "-".
                if (!activeHead.A1.Cal2Standard)
                {
                    this.ctlCalStandard.Text = activeHead.A1.AdditionalId == "27d43b99-2349-4306-8b6c-4d1df73aedc7" ? "-" : activeHead.A1.CalStandName;
                    if (blnIsUS11)
                    {
                        // On VERSIONID_1130 the conversion gets both the factory and the second
                        // standard value. Other devices pass the factory value with the angle
                        // index 0, 1 or 2.
                        ctlCalStandVal.Text = DordaVik.SuppressHelper.Instance.GetValueFromGU(activeHead.A1.CalStandValue,
                            activeHead.A1.Cal2StandValue).ToString();
                    }
                    else
                    {
                        ctlCalStandVal.Text = DordaVik.UnitHelper.Instance.GetValueFromGU(activeHead.A1.CalStandValue, 0).ToString();
                    }
                    this.ctlCalStandName.Text = activeHead.A1.AdditionalId == "27d43b99-2349-4306-8b6c-4d1df73aedc7" ? "-" : mstrStandardFactoryText;
                }
                else
                {
                    // When Cal2Standard is true, the custom standard's name and converted value
                    // are shown with the custom label.
                    this.ctlCalStandard.Text = activeHead.A1.Cal2StandName;
                    this.ctlCalStandVal.Text = DordaVik.UnitHelper.Instance.GetValueFromGU(activeHead.A1.Cal2StandValue, 0).ToString();
                    this.ctlCalStandName.Text = mstrStandardCustomText;
                }

            }
            if (a2 == ang)
            {
                this.ctlCalDate.Text = activeHead.A2.GetLastCalibration();
                this.ctlCalFactDate.Text = activeHead.A2.GetLastFactoryCalibration();
                this.ctlCalFactNext.Text = activeHead.A2.GetNextFactoryCalibration();
                if (!(activeHead.A2.Cal2Standard))
                {
                    this.ctlCalStandard.Text = activeHead.A2.AdditionalId == "27d43b99-2349-4306-8b6c-4d1df73aedc7" ? "-" : activeHead.A2.CalStandName;
                    if (blnIsUS11)
                    {
                        ctlCalStandVal.Text = DordaVik.SuppressHelper.Instance.GetValueFromGU(activeHead.A2.CalStandValue,
                            activeHead.A2.Cal2StandValue).ToString();
                    }
                    else
                    {
                        ctlCalStandVal.Text = DordaVik.UnitHelper.Instance.GetValueFromGU(activeHead.A2.CalStandValue, 1).ToString();
                    }
                    this.ctlCalStandName.Text = activeHead.A2.AdditionalId == "27d43b99-2349-4306-8b6c-4d1df73aedc7" ? "-" : mstrStandardFactoryText;
                }
                else
                {
                    this.ctlCalStandard.Text = activeHead.A2.Cal2StandName;
                    this.ctlCalStandVal.Text = DordaVik.UnitHelper.Instance.GetValueFromGU(activeHead.A2.Cal2StandValue, 1).ToString();
                    this.ctlCalStandName.Text = mstrStandardCustomText;
                }

            }
            if ((a3 == ang))
            {
                this.ctlCalDate.Text = activeHead.A3.GetLastCalibration();
                this.ctlCalFactDate.Text = activeHead.A3.GetLastFactoryCalibration();
                this.ctlCalFactNext.Text = activeHead.A3.GetNextFactoryCalibration();
                if (!(activeHead.A3.Cal2Standard))
                {
                    this.ctlCalStandard.Text = activeHead.A3.AdditionalId == "27d43b99-2349-4306-8b6c-4d1df73aedc7" ? "-" : activeHead.A3.CalStandName;
                    if (blnIsUS11)
                    {
                        ctlCalStandVal.Text = DordaVik.SuppressHelper.Instance.GetValueFromGU(activeHead.A3.CalStandValue,
                            activeHead.A3.Cal2StandValue).ToString();
                    }
                    else
                    {
                        ctlCalStandVal.Text = DordaVik.UnitHelper.Instance.GetValueFromGU(activeHead.A3.CalStandValue, 2).ToString();
                    }
                    this.ctlCalStandName.Text = activeHead.A3.AdditionalId == "27d43b99-2349-4306-8b6c-4d1df73aedc7" ? "-" : mstrStandardFactoryText;
                }
                else
                {
                    this.ctlCalStandard.Text = activeHead.A3.Cal2StandName;
                    this.ctlCalStandVal.Text = DordaVik.UnitHelper.Instance.GetValueFromGU(activeHead.A3.Cal2StandValue, 2).ToString();
                    this.ctlCalStandName.Text = mstrStandardCustomText;
                }
            }
        }

        /// <summary>
        /// Without a head, only a message box is shown. With a head and a project, the reference
        /// viewer runs modally and the references combo is refilled afterwards whatever the dialog
        /// result. With a head but no project, nothing happens.
        /// </summary>
        private void ShowManageReferencesDialog()
        {
            if (mobjActiveHead == null)
            {
                System.Windows.Forms.MessageBox.Show(mobjCulture.GetText("lbl_200062", ""), "GlossTools", MessageBoxButtons.OK,
                    MessageBoxIcon.Asterisk);
            }
            else if (mobjActiveProject != null)
            {
                var refs = new RaldaZa.lorsaTecReferenceViewer();
                refs.ShowDialog();
                refs.Dispose();
                FillReferencesCombo();
            }
        }

        /// <summary>
        /// Loads the project's reference from the global reference list and, for each angle in
        /// AnglesBin, copies its upper, mid and lower limits onto the head's angle and onto that
        /// angle's range control. The angle displays are refreshed at the end.
        /// </summary>
        private void UpdateReferenceDisplay()
        {
            if (mobjActiveHead == null | mobjActiveProject == null)
                return;

            var tmpRef = DordaVik.ZEUtility.GlobalReferences.GetItem(mobjActiveProject.General.Reference);

            //Angle 1
            if ((mobjActiveHead.AnglesBin & 0x1) == 0x1)
            {
                ctlA1DisplayRanges.lblTitle.Text = this.mobjActiveHead.A1.AngleName + " " + this.mstrGeometryText;
                ctlA1DisplayRanges.Visible = true;

                // The limits are stored on the head's angle as well as on the control, so other
                // code reading the angle sees the same reference values.
                mobjActiveHead.A1.UpperRange = tmpRef.A1UpperRange;
                mobjActiveHead.A1.MidRange = tmpRef.A1Value;
                mobjActiveHead.A1.LowerRange = tmpRef.A1LowerRange;
                

                ctlA1DisplayRanges.UpperRange = tmpRef.A1UpperRange;
                ctlA1DisplayRanges.MidRange = tmpRef.A1Value;
                ctlA1DisplayRanges.LowerRange = tmpRef.A1LowerRange;
                

                ctlA1DisplayRanges.ValueDisplayMode = mobjActiveHead.A1.DispValueMode;

                // Range bands are drawn only when at least one limit is non-zero: upper 0 and
                // lower 0 hide them, upper 2 and lower 0 show them. The result is also kept in
                // mblnA1ShowUpperLowerRange.
                if ((tmpRef.A1UpperRange == 0 & tmpRef.A1LowerRange == 0))
                {
                    ctlAngleDisp1.DisplayGraph.ShowUpperAndLowerRange = false;
                    ctlAngleDisp1.DisplayValue.ShowUpperAndLowerRange = false;
                    mblnA1ShowUpperLowerRange = false;
                }
                else
                {
                    ctlAngleDisp1.DisplayGraph.ShowUpperAndLowerRange = true;
                    ctlAngleDisp1.DisplayValue.ShowUpperAndLowerRange = true;
                    mblnA1ShowUpperLowerRange = true;
                }

            }
            else
            {
                this.ctlA1DisplayRanges.Visible = false;
            }

            //Angle 2
            if ((mobjActiveHead.AnglesBin & 0x2) == 0x2)
            {
                this.ctlA2DisplayRanges.lblTitle.Text = this.mobjActiveHead.A2.AngleName + " " + this.mstrGeometryText;
                this.ctlA2DisplayRanges.Visible = true;


                // Same steps as A1 for the second angle's limits, display mode and range band
                // flag.
                mobjActiveHead.A2.UpperRange = tmpRef.A2UpperRange;
                mobjActiveHead.A2.MidRange = tmpRef.A2Value;
                mobjActiveHead.A2.LowerRange = tmpRef.A2LowerRange;
                

                this.ctlA2DisplayRanges.UpperRange = tmpRef.A2UpperRange;
                this.ctlA2DisplayRanges.MidRange = tmpRef.A2Value;
                this.ctlA2DisplayRanges.LowerRange = tmpRef.A2LowerRange;
                

                this.ctlA2DisplayRanges.ValueDisplayMode = mobjActiveHead.A2.DispValueMode;
                if ((tmpRef.A2UpperRange == 0 & tmpRef.A2LowerRange == 0))
                {
                    ctlAngleDisp2.DisplayGraph.ShowUpperAndLowerRange = false;
                    ctlAngleDisp2.DisplayValue.ShowUpperAndLowerRange = false;
                    mblnA2ShowUpperLowerRange = false;
                }
                else
                {
                    ctlAngleDisp2.DisplayGraph.ShowUpperAndLowerRange = true;
                    ctlAngleDisp2.DisplayValue.ShowUpperAndLowerRange = true;
                    mblnA2ShowUpperLowerRange = true;
                }
            }
            else
            {
                ctlA2DisplayRanges.Visible = false;
            }

            //Angle 3
            if ((mobjActiveHead.AnglesBin & 0x4) == 0x4)
            {
                ctlA3DisplayRanges.lblTitle.Text = this.mobjActiveHead.A3.AngleName + " " + this.mstrGeometryText;
                ctlA3DisplayRanges.Visible = true;


                // Same steps as A1 for the third angle's limits, display mode and range band flag.
                mobjActiveHead.A3.UpperRange = tmpRef.A3UpperRange;
                mobjActiveHead.A3.MidRange = tmpRef.A3Value;
                mobjActiveHead.A3.LowerRange = tmpRef.A3LowerRange;
                

                ctlA3DisplayRanges.UpperRange = tmpRef.A3UpperRange;
                ctlA3DisplayRanges.MidRange = tmpRef.A3Value;
                ctlA3DisplayRanges.LowerRange = tmpRef.A3LowerRange;
                
                ctlA3DisplayRanges.ValueDisplayMode = mobjActiveHead.A3.DispValueMode;

              if ((tmpRef.A3UpperRange == 0 & tmpRef.A3LowerRange == 0))
                  {
                    ctlAngleDisp3.DisplayGraph.ShowUpperAndLowerRange = false;
                    ctlAngleDisp3.DisplayValue.ShowUpperAndLowerRange = false;
                    mblnA3ShowUpperLowerRange = false;
                }
                else
                {
                    ctlAngleDisp3.DisplayGraph.ShowUpperAndLowerRange = true;
                    ctlAngleDisp3.DisplayValue.ShowUpperAndLowerRange = true;
                    mblnA3ShowUpperLowerRange = true;
                }
            }
            else
            {
                ctlA3DisplayRanges.Visible = false;
            }

            // Redraws once after all three angles are updated, so each display sees the new limits
            // and flags together.
            SetAngleDisplaysValues();
        }
    }
}
