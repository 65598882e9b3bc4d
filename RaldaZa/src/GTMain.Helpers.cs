/*
 * Helper methods of the main form that keep its controls in step with the active project, the
 * active head and the measurement state. The DataView filters on mobjDB are rebuilt from the
 * selected group and sequence. The heads tree is rebuilt from mobjHeads and re-sorted so attached
 * and active heads come first. Checkbox, button and numeric-editor handlers copy user choices into
 * mobjActiveHead.Run and its measured-angle mask. Several lock methods switch the same controls
 * from different sides, so mblnSoftwareGUILocked is checked when a measurement ends, and
 * HeadsTreeRefresh runs a fixed sequence of device calls on mobjBase with USB master polling
 * suspended.
 */
using System;
using System.Windows.Forms;
using System.Data;
using System.Drawing;
using ZenviNex;
using Infragistics.Win.UltraWinStatusBar;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinToolbars;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinTabControl;
using Infragistics.Win.UltraWinDock;

using DordaVik;
using Infragistics.Win;
using Infragistics.Win.UltraWinTree;

namespace RaldaZa
{
    public partial class GTMain : Form
    {
        #region Helpers
        /// <summary>
        /// Builds a row filter for the current group, optionally narrowed by the selected sequence,
        /// and applies it to all four filtered views before recomputing statistics. Single quotes
        /// are doubled, so a group O'Brien becomes Grp = 'O''Brien' instead of ending the string
        /// literal early. Nothing is filtered when no project is active or the group text is empty.
        /// </summary>
        private void SetDBFilter()
        {
            if (mobjActiveProject == null)
            {
                return;
            }
            // The wait cursor covers the refiltering and the statistics run, and is reset at the
            // end whether or not a group was selected.
            Cursor = Cursors.WaitCursor;
            if ((cmbGroups.Text != "" & cmbGroups.Text != null))
            {
                string cond = "Grp = '" + cmbGroups.Text.Replace("'", "''") + "'";
                // The sequence clause is added only when the display uses group-sequence mode,
                // sequencing is enabled in the project's mode and a sequence item is selected;
                // otherwise every sequence of the group passes.
                if (mobjActiveProject.Display.GroupSequenceMode == 1)
                {
                    if (mobjActiveProject.Mode.SequenceEnabled == 1)
                    {
                        if ((cmbSequence.SelectedItem != null))
                        {
                            cond = cond + " AND Sequence = '" + cmbSequence.SelectedItem.DataValue.ToString().Replace("'", "''") + "'";
                        }
                    }
                }
                mobjDB.FilteredData.RowFilter = cond;
                // The three A-value views also drop rows with a negative value, so Grp = 'G'
                // becomes A1Value >= 0 AND Grp = 'G' here.
                mobjDB.A1FilteredData.RowFilter = "A1Value >= 0 AND " + cond;
                mobjDB.A2FilteredData.RowFilter = "A2Value >= 0 AND " + cond;
                mobjDB.A3FilteredData.RowFilter = "A3Value >= 0 AND " + cond;
                // Statistics receive the plain condition, without any of the A-value prefixes.
                mobjDB.ComputeStatistics(cmbGroups.Text, cond);
            }
            Cursor = Cursors.Default;
        }

        /// <summary>
        /// Same steps as the parameterless overload, but rows are also restricted to one SerialID;
        /// a null serial is treated as empty, giving SerialID = ''.
        /// </summary>
        private void SetDBFilter(string sn)
        {
            if (mobjActiveProject == null)
            {
                return;
            }
            Cursor = Cursors.WaitCursor;
            if ((cmbGroups.Text != "" & cmbGroups.Text != null))
            {
                string cond = "Grp = '" + cmbGroups.Text.Replace("'", "''") + "' AND SerialID = '" + (sn ?? string.Empty).Replace("'", "''") + "'";
                if (mobjActiveProject.Display.GroupSequenceMode == 1)
                {
                    if (mobjActiveProject.Mode.SequenceEnabled == 1)
                    {
                        if ((cmbSequence.SelectedItem != null))
                        {
                            cond = cond + " AND Sequence = '" + cmbSequence.SelectedItem.DataValue.ToString().Replace("'", "''") + "'";
                        }
                    }
                }
                mobjDB.FilteredData.RowFilter = cond;
                mobjDB.A1FilteredData.RowFilter = "A1Value >= 0 AND " + cond;
                mobjDB.A2FilteredData.RowFilter = "A2Value >= 0 AND " + cond;
                mobjDB.A3FilteredData.RowFilter = "A3Value >= 0 AND " + cond;
                mobjDB.ComputeStatistics(cmbGroups.Text, cond);
            }
            Cursor = Cursors.Default;
        }

        /// <summary>
        /// Packs the three check boxes into a bit mask: A1 adds 1, A2 adds 2 and A3 adds 4, so A1
        /// and A3 checked gives 5 and none checked gives 0.
        /// </summary>
        private byte GetAngleBin()
        {
            byte binstring = 0;
            if (ctlAngleA1.Checked) binstring++;
            if (ctlAngleA2.Checked) binstring += 2;
            if (ctlAngleA3.Checked) binstring += 4;
            return binstring;
        }

        /// <summary>
        /// Sets the height of the Mid dock area, using 450 when no head is active. A head whose
        /// MiddleSize is 0 gets a height chosen from AnglesBin and stores it, so later calls reuse
        /// that value instead of choosing again.
        /// </summary>
        private void SetPannels()
        {
            int msize = 450;
            if (mobjActiveHead != null)
            {

                msize = mobjActiveHead.MiddleSize;
                if (msize == 0)
                {
                    // Only a mask exactly equal to A1 gives 150 and exactly A1 plus A2 gives 300;
                    // any other value falls through to 450.
                    if (mobjActiveHead.AnglesBin == Codes.AngleBinary.A1)
                    {
                        msize = 150;
                    }
                    else if (mobjActiveHead.AnglesBin == Codes.AngleBinary.A1 + Codes.AngleBinary.A2)
                    {
                        msize = 300;
                    }
                    else
                    {
                        msize = 450;
                    }
                    mobjActiveHead.MiddleSize = msize;
                }
            }
            // The width is fixed at 223; only the height varies.
            ultraDockManager1.DockAreas["Mid"].Size = new Size(223, msize);
        }



        /// <summary>
        /// Records the software lock, then sets the toolbar caption and enabled states from it; the
        /// measurement-related panels are enabled only when a project is active and the lock is
        /// off.
        /// </summary>
        private void LockSoftwareManipulation(bool lockManip)
        {
            mblnSoftwareGUILocked = lockManip;
            if (mblnSoftwareGUILocked)
            {
                // The caption is looked up in the culture table, so the menu item reads
                // differently in the locked and unlocked states.
                ultraToolbarsManager1.Tools["LockSoftware"].SharedProps.Caption = mobjCulture.GetText("mnu_200006_6", "");
            }
            else
            {
                ultraToolbarsManager1.Tools["LockSoftware"].SharedProps.Caption = mobjCulture.GetText("mnu_200006_5", "");
            }
            // User roles and options are disabled only when a project is active and the lock is
            // on; with no project they stay available even while locked.
            if ((mobjActiveProject != null) & (mblnSoftwareGUILocked == true))
            {
                ultraToolbarsManager1.Tools["UserRoles"].SharedProps.Enabled = false;
                ultraToolbarsManager1.Tools["Options"].SharedProps.Enabled = false;
            }
            else
            {
                ultraToolbarsManager1.Tools["UserRoles"].SharedProps.Enabled = true;
                ultraToolbarsManager1.Tools["Options"].SharedProps.Enabled = true;
            }
            // With no active project these panels and ManageReferences are disabled whatever the
            // lock state.
            if ((mobjActiveProject != null) & (mblnSoftwareGUILocked == false))
            {
                Angles.Enabled = true;
                pnlGroups.Enabled = true;
                Measurement.Enabled = true;
                ultraToolbarsManager1.Tools["ManageReferences"].SharedProps.Enabled = true;
            }
            else 
            {
                Angles.Enabled = false;
                pnlGroups.Enabled = false;
                Measurement.Enabled = false;
                ultraToolbarsManager1.Tools["ManageReferences"].SharedProps.Enabled = false;
            }
		}

        /// <summary>
        /// Enables or disables every head-related control together; the parameter is the enabled
        /// state itself, so passing true unlocks.
        /// </summary>
        private void LockHead(bool Enable)
        {
            if (Enable)
            {
                ctlAngleA1.Enabled = true;
                ctlAngleA2.Enabled = true;
				ctlAngleA3.Enabled = true;
				btnSingle.Enabled = true;
                btnContinous.Enabled = true;
                lblIntervall.Enabled = true;
                ctlIntervall.Enabled = true;
                btnMeassurements.Enabled = true;
                lblNumber.Enabled = true;
                ctlNumbers.Enabled = true;
                btnSaveMeasures.Enabled = true;
                ctlA1DisplayRanges.Enabled = true;
                ctlA2DisplayRanges.Enabled = true;
                ctlA3DisplayRanges.Enabled = true;
				cmbAngles.Enabled = true;
            }
			else
            {
                ctlAngleA1.Enabled = false;
                ctlAngleA2.Enabled = false;
				ctlAngleA3.Enabled = false;
				btnSingle.Enabled = false;
                btnContinous.Enabled = false;
                lblIntervall.Enabled = false;
                ctlIntervall.Enabled = false;
                btnMeassurements.Enabled = false;
                lblNumber.Enabled = false;
                ctlNumbers.Enabled = false;
                btnSaveMeasures.Enabled = false;
                ctlA1DisplayRanges.Enabled = false;
                ctlA2DisplayRanges.Enabled = false;
                ctlA3DisplayRanges.Enabled = false;
				cmbAngles.Enabled = false;
            }
        }

        /// <summary>
        /// Switches the form between measuring and ready. Measuring disables the panels that could
        /// change the group or head, and shows the measure text in green bold on the ReadyMeasure
        /// panel.
        /// </summary>
        private void LockOnMeasurement(bool lck)
        {
            UltraStatusPanel panel = stbMainStatusBar.Panels["ReadyMeasure"];
            if (lck)
            {
                Measurement.Enabled = false;
                pnlGroups.Enabled = false;
                lstHeadTree.Enabled = false;
                btnHeadsTreeRefresh.Enabled = false;

                panel.Text = mstrStatusBarMeasureText;
                panel.Appearance.ForeColor = Color.Green;
                panel.Appearance.FontData.Bold = DefaultableBoolean.True;
                // Refresh repaints the status bar at once, so the new text is visible before the
                // caller continues.
                stbMainStatusBar.Refresh();
            }
			else
            {
                // The panels are re-enabled only while the software lock is off, so ending a
                // measurement does not undo LockSoftwareManipulation; the tree and its refresh
                // button have no such check.
                if (!mblnSoftwareGUILocked)
                {
                    Measurement.Enabled = true;
                    pnlGroups.Enabled = true;
                }
                lstHeadTree.Enabled = true;
                btnHeadsTreeRefresh.Enabled = true;

                panel.Text = mstrStatusBarReadyText;
                // Color.Empty returns the fore color to its default.
                panel.Appearance.ForeColor = Color.Empty;
                panel.Appearance.FontData.Bold = DefaultableBoolean.False;
                stbMainStatusBar.Refresh();
            }
        }

        /// <summary>
        /// This overload takes the attached state from the active head.
        /// </summary>
        private void LockMeasureBtns(bool lck)
        {
            LockMeasureBtns(lck, false);
        }
        /// <summary>
        /// Sets the measure and cancel buttons from the lock flag, but only when a head counts as
        /// attached. Passing true for OverrideAttachedHeadStatus treats the head as attached even
        /// when none is active.
        /// </summary>
        private void LockMeasureBtns(bool lck, bool OverrideAttachedHeadStatus)
        {
            bool attached = false;
            if (!OverrideAttachedHeadStatus)
            {
                if ((mobjActiveHead != null))
                {
                    if (mobjActiveHead.Attached == true)
                        attached = true;
                }
            }
            else
            {
                attached = true;
            }
            
            if (attached)
            {
                // While locked, the whole toolbar manager is disabled and only the cancel button
                // stays usable among these controls.
                if (lck)
                {
                    btnMeasure.Enabled = false;
                    btnCancelMaes.Enabled = true;
                    ultraToolbarsManager1.Enabled = false;
                }
                else
                {
                    btnMeasure.Enabled = true;
                    btnCancelMaes.Enabled = false;

                    // Unlocking also re-enables the Measurement and Calibrate tools, because the
                    // detached branch below turns them off one by one.
                    ultraToolbarsManager1.Tools["Measurement"].SharedProps.Enabled = true;
                    ultraToolbarsManager1.Tools["Calibrate"].SharedProps.Enabled = true;
                    ultraToolbarsManager1.Enabled = true;
                }
            }
			else
            {
                // With no attached head, both buttons and both tools are disabled whatever lck is,
                // and the toolbar manager's own enabled state is left as it was.
                btnMeasure.Enabled = false;
                btnCancelMaes.Enabled =  false;

                ultraToolbarsManager1.Tools["Measurement"].SharedProps.Enabled = false;
                ultraToolbarsManager1.Tools["Calibrate"].SharedProps.Enabled = false;
            }
        }

        /// <summary>
        /// Resets only the text, unlike LockOnMeasurement, which also resets the colour and bold
        /// state.
        /// </summary>
        private void SetMainStatusBarReadyMeasure()
        {
            stbMainStatusBar.Panels["ReadyMeasure"].Text = mstrStatusBarReadyText;
        }

        /// <summary>
        /// Rebuilds the heads tree under BlankNode from mobjHeads in three passes: create the
        /// nodes, move attached heads to the top, then move active heads to the top. Each move
        /// inserts at index 0, so the last head moved ends up first and an active head precedes the
        /// attached ones.
        /// </summary>
        public void FillHeadsTree()
        {
            lstHeadTree.Nodes["BlankNode"].Nodes.Clear();
            lstHeadTree.Nodes["BlankNode"].Override.NodeSpacingBefore = 6;
            lstHeadTree.Nodes["BlankNode"].Override.NodeSpacingAfter = 3;
            lstHeadTree.Nodes["BlankNode"].Override.NodeAppearance.Image = 5;
            lstHeadTree.Nodes["BlankNode"].Expanded = true;
            foreach (object o in mobjHeads.Keys)
            {
                lorsaTecHead Head = (lorsaTecHead)mobjHeads[o];
                // The node key is the serial ID, which the later passes and lstHeadTree_AfterCheck
                // use to find this node again.
                UltraTreeNode HeadNode = new UltraTreeNode(Head.SerialID.ToString(), Head.FriendlyName);
                HeadNode.Override.NodeAppearance.Image = 0;
                HeadNode.Override.NodeStyle = NodeStyle.CheckBox;
                SetNodeAppearance(ref HeadNode, Head);

                if (Head.IsActiveHead)
                {
                    HeadNode.CheckedState = CheckState.Checked;
                }
                else
                {
                    HeadNode.CheckedState = CheckState.Unchecked;
                }

                // A child node is added only when the name is not the literal "0". Child keys
                // append 1, 2 or 3 to the serial, so serial 42 gives the keys 421, 422 and 423.
                if (Head.A1.AngleName != "0")
                {
                    UltraTreeNode A = new UltraTreeNode(Head.SerialID.ToString() + "1", Head.A1.AngleName);
                    A.Override.NodeAppearance.Image = 4;
                    // Children are disabled so they show but can't be checked, and
                    // ForeColorDisabled draws them in blue.
                    A.Enabled = false;
                    A.Override.NodeAppearance.ForeColorDisabled = System.Drawing.Color.Blue;
                    HeadNode.Nodes.Add(A);
                }
                if (Head.A2.AngleName != "0")
                {
                    UltraTreeNode A = new UltraTreeNode(Head.SerialID.ToString() + "2", Head.A2.AngleName);
                    A.Override.NodeAppearance.Image = 4;
                    A.Enabled = false;
                    A.Override.NodeAppearance.ForeColorDisabled = System.Drawing.Color.Blue;
                    HeadNode.Nodes.Add(A);
                }
                if (Head.A3.AngleName != "0")
                {
                    UltraTreeNode A = new UltraTreeNode(Head.SerialID.ToString() + "3", Head.A3.AngleName);
                    A.Override.NodeAppearance.Image = 4;
                    A.Enabled = false;
                    A.Override.NodeAppearance.ForeColorDisabled = System.Drawing.Color.Blue;
                    HeadNode.Nodes.Add(A);
                }

                lstHeadTree.Nodes["BlankNode"].Nodes.Add(HeadNode);
            }

            foreach (object o in mobjHeads.Keys)
            {
                lorsaTecHead Head = (lorsaTecHead)mobjHeads[o];
                if (Head.Attached)
                {
                    lstHeadTree.Nodes["BlankNode"].Nodes[Head.SerialID.ToString()].Reposition(lstHeadTree.Nodes["BlankNode"].Nodes, 0);
                }
                else
                {
                    // Unattached heads are hidden only when no project is active; with a project
                    // they stay visible below the attached heads.
                    if (mobjActiveProject == null)
                    {
                        lstHeadTree.Nodes["BlankNode"].Nodes[Head.SerialID.ToString()].Visible = false;
                    }
                }
            }

            foreach (object o in mobjHeads.Keys)
            {
                lorsaTecHead Head = (lorsaTecHead)mobjHeads[o];
                // This pass runs last so that the active head ends at index 0.
                if (Head.IsActiveHead)
                {
                    lstHeadTree.Nodes["BlankNode"].Nodes[Head.SerialID.ToString()].Reposition(lstHeadTree.Nodes["BlankNode"].Nodes, 0);
                }
            }
        }

        /// <summary>
        /// Handles a check on a head node. Unchecking the current active head is reverted, and
        /// checking any other head makes it the only active head. mblnIgnoreChecks is raised while
        /// the handler changes CheckedState itself, so those changes don't rerun the switch.
        /// </summary>
        private void lstHeadTree_AfterCheck(object sender, NodeEventArgs e)
        {
            if (!mblnIgnoreChecks & e.TreeNode.Key != "BlankNode")
            {
                e.TreeNode.Selected = true;
                string sn = e.TreeNode.Key.ToString();
                // Reverting the uncheck keeps one head checked at all times.
                if (mobjActiveHead.SerialID == sn)
                {
                    if (e.TreeNode.CheckedState == CheckState.Unchecked)
                    {
                        e.TreeNode.CheckedState = CheckState.Checked;
                    }
                }
                else
                {
                    mblnIgnoreChecks = true;
                    // USB polling is paused and its previous setting saved, then a 120 ms sleep
                    // runs before the switch; afterwards the saved value is restored rather than
                    // true.
                    bool allowpoling = mobjUSBComm.AllowPolling;
                    mobjUSBComm.AllowPolling = false;
                    System.Threading.Thread.Sleep(120);
                    // Unchecks every other head node, so only the clicked one stays checked.
                    foreach (UltraTreeNode Node in lstHeadTree.Nodes["BlankNode"].Nodes)
                    {
                        if (e.TreeNode.Key != Node.Key)
                            Node.CheckedState = CheckState.Unchecked;
                    }
                    // mobjBase changes the active head first and SetActiveHead then updates the
                    // form. Every node's icon is redrawn afterwards because both the old and the
                    // new head changed state.
                    mobjBase.SetActiveHead(sn);
                    SetActiveHead();
                    foreach (object o in mobjHeads.Keys)
                    {
                        lorsaTecHead Head = (lorsaTecHead)mobjHeads[o];
                        UltraTreeNode Node = lstHeadTree.Nodes["BlankNode"].Nodes[Head.SerialID];
                        SetNodeAppearance(ref Node, Head);
                    }
                    mobjUSBComm.AllowPolling = allowpoling;
                }
                // Cleared here for both branches.
                mblnIgnoreChecks = false;
            }
        }

        /// <summary>
        /// Picks the node icon from the four combinations of attached and active, and uses a second
        /// image set when VersionID equals 0x1110. Each branch sets the normal and selected images
        /// to the same index.
        /// </summary>
        private void SetNodeAppearance(ref UltraTreeNode TreeNode, lorsaTecHead Head)
        {
            bool Attached = Head.Attached;
            bool Active = Head.IsActiveHead;

            if ((Attached == true & Active == true))
            {
                TreeNode.Override.NodeAppearance.Image = 1;
                TreeNode.Override.SelectedNodeAppearance.Image = 1;
                if (Head.VersionID == 0x1110)
                {
                    TreeNode.Override.NodeAppearance.Image = 8;
                    TreeNode.Override.SelectedNodeAppearance.Image = 8;
                }

            }
            if ((Attached == true & Active == false))
            {
                TreeNode.Override.NodeAppearance.Image = 0;
                TreeNode.Override.SelectedNodeAppearance.Image = 0;
                if (Head.VersionID == 0x1110)
                {
                    TreeNode.Override.NodeAppearance.Image = 7;
                    TreeNode.Override.SelectedNodeAppearance.Image = 7;
                }
            }
            if ((Attached == false & Active == true))
            {
                TreeNode.Override.NodeAppearance.Image = 3;
                TreeNode.Override.SelectedNodeAppearance.Image = 3;
                if (Head.VersionID == 0x1110)
                {
                    TreeNode.Override.NodeAppearance.Image = 10;
                    TreeNode.Override.SelectedNodeAppearance.Image = 10;
                }
            }
            if ((Attached == false & Active == false))
            {
                TreeNode.Override.NodeAppearance.Image = 2;
                TreeNode.Override.SelectedNodeAppearance.Image = 2;
                if (Head.VersionID == 0x1110)
                {
                    TreeNode.Override.NodeAppearance.Image = 9;
                    TreeNode.Override.SelectedNodeAppearance.Image = 9;
                }

            }
        }



        private void btnHeadsTreeRefresh_Click(object sender, EventArgs e)
        {
            HeadsTreeRefresh();
        }

        /// <summary>
        /// Re-detects devices and rebuilds the heads tree, showing progress of 40, 60, 80 and 100
        /// in both the dock progress bar and the HeadProgress status panel. Master polling is off
        /// for the whole run and is set to true at the end, not to its earlier value.
        /// </summary>
        private void HeadsTreeRefresh()
        {
			UltraStatusPanel panel = (UltraStatusPanel)(stbMainStatusBar.Panels["HeadProgress"]);
            btnHeadsTreeRefresh.Visible = false;
            // The refresh button is hidden and the wait label shown and repainted before the long
            // calls, because they run on this same thread and would otherwise block the repaint.
            SetlblWaitTextWidthLeft(mstrReadHeadWaitText);
            lblWait.Show();
            lblWait.Refresh();
            this.Cursor = Cursors.WaitCursor;
            mobjUSBComm.AllowPollingMaster = false;
            ctlHeadsTreeProgressBar.Value = 40;
            panel.ProgressBarInfo.Value = 40;
            stbMainStatusBar.Refresh();

            ctlHeadsTreeProgressBar.Refresh();

            // If the active head is attached after the device check, the continuous-mode handler
            // is called directly to set its dependent controls again; that handler does not read
            // its arguments.
            mobjBase.CheckDevices();
            if ((mobjActiveHead != null))
            {
                if (mobjActiveHead.Attached)
                {
                    btnContinous_CheckedChanged(null, null);
                }
            }
            ctlHeadsTreeProgressBar.Value = 60;
            panel.ProgressBarInfo.Value = 60;
            stbMainStatusBar.Refresh();
          
            
            ctlHeadsTreeProgressBar.Refresh();
            mobjBase.SetHeadsState();
            ctlHeadsTreeProgressBar.Value = 80;
            panel.ProgressBarInfo.Value = 80;
            stbMainStatusBar.Refresh();
            
			
			ctlHeadsTreeProgressBar.Refresh();
            // SetActiveHead and FillHeadsTree run after the head selection, so the form and the
            // tree show its result.
            mobjBase.SelectFirstHeadInHeads();
            ctlHeadsTreeProgressBar.Value = 100;
            panel.ProgressBarInfo.Value = 100;
            stbMainStatusBar.Refresh();
            SetActiveHead();
           
			
			ctlHeadsTreeProgressBar.Refresh();
            FillHeadsTree();
            btnHeadsTreeRefresh.Appearance.ForeColor = Color.Blue;
            btnHeadsTreeRefresh.Appearance.FontData.Bold = DefaultableBoolean.False;
            ctlHeadsTreeProgressBar.Value = 0;
            panel.ProgressBarInfo.Value = 0;
            stbMainStatusBar.Refresh();

            this.Cursor = Cursors.Default;
            btnHeadsTreeRefresh.Visible = true;
            lblWait.Hide();
            mobjUSBComm.AllowPollingMaster = true;

			// With a project loaded, unit and scan warnings follow. Devices with VERSIONID_1130
			// are checked against the three SuppressHelper flags and can show up to three
			// messages, while other devices only get the UnitHelper unit check.
			if (mblnProjectIsLoaded == true)
            {
                if ((mobjActiveProject != null))
                {
                    if ((mobjUSBComm != null) && (mobjUSBComm.CurrentDevice != null))
                    {
                        if (mobjUSBComm.CurrentDevice.VersionID == Codes.VersionIDs.VERSIONID_1130)
                        {
                            if (SuppressHelper.Instance.IsScanActive)
                            {
                                ShowMessageScanMode();
                            }
                            if (SuppressHelper.Instance.IsUnitUnequal == true)
                            {
                                ShowMessageUnit(SuppressHelper.Instance.ActiveUnit);
                            }
                            if (SuppressHelper.Instance.IsPercentToGu)
                            {
                                ShowMessageCalib();
                            }
                        }
                        else
                        {
                            if (UnitHelper.Instance.IsUnitUnequal == true)
                            {
                                ShowMessageUnit(UnitHelper.Instance.ActiveUnit);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Acts only while the check box has focus, so a change of Checked made from code does not
        /// rewrite the head's mask.
        /// </summary>
        private void ctlAngleA1_CheckedChanged(object sender, EventArgs e)
        {
            if (ctlAngleA1.Focused)
            {
                mobjActiveHead.MeasAnglesBin = GetAngleBin();
                // The flash write is queued with BeginInvoke, so it runs on the form's thread
                // after this handler returns.
                BeginInvoke(new GeneralPurposeIntegerCallback(mobjActiveHead.SetActivAnglesFlash), System.Convert.ToInt32(mobjActiveHead.MeasAnglesBin));
                SetAngleDisplaysSize();
                SetAngleDisplaysValues();
            }
            int intHeight;
            // The three panes of Mid are resized on every change, each to a third of the area
            // height using integer division, so a height of 451 gives 150 per pane.
            intHeight = ultraDockManager1.DockAreas["Mid"].Size.Height;
            ((DockableGroupPane)ultraDockManager1.DockAreas["Mid"]).Panes[0].Size = new System.Drawing.Size(1, System.Convert.ToInt32(intHeight / 3));
            ((DockableGroupPane)ultraDockManager1.DockAreas["Mid"]).Panes[1].Size = new System.Drawing.Size(1, System.Convert.ToInt32(intHeight / 3));            
            ((DockableGroupPane)ultraDockManager1.DockAreas["Mid"]).Panes[2].Size = new System.Drawing.Size(1, System.Convert.ToInt32(intHeight / 3));
        }

        /// <summary>
        /// Same steps as the A1 handler, triggered by the A2 check box.
        /// </summary>
        private void ctlAngleA2_CheckedChanged(object sender, EventArgs e)
        {
            if (ctlAngleA2.Focused)
            {
                mobjActiveHead.MeasAnglesBin = GetAngleBin();
                BeginInvoke(new GeneralPurposeIntegerCallback(mobjActiveHead.SetActivAnglesFlash), System.Convert.ToInt32(mobjActiveHead.MeasAnglesBin));
                SetAngleDisplaysSize();
                SetAngleDisplaysValues();
            }
            int intHeight;
            intHeight = ultraDockManager1.DockAreas["Mid"].Size.Height;
            ((DockableGroupPane)ultraDockManager1.DockAreas["Mid"]).Panes[0].Size = new System.Drawing.Size(1, System.Convert.ToInt32(intHeight / 3));
            ((DockableGroupPane)ultraDockManager1.DockAreas["Mid"]).Panes[1].Size = new System.Drawing.Size(1, System.Convert.ToInt32(intHeight / 3));
            ((DockableGroupPane)ultraDockManager1.DockAreas["Mid"]).Panes[2].Size = new System.Drawing.Size(1, System.Convert.ToInt32(intHeight / 3));
        }

        /// <summary>
        /// Same steps as the A1 handler, triggered by the A3 check box.
        /// </summary>
        private void ctlAngleA3_CheckedChanged(object sender, EventArgs e)
        {
            if (ctlAngleA3.Focused)
            {
                mobjActiveHead.MeasAnglesBin = GetAngleBin();
                BeginInvoke(new GeneralPurposeIntegerCallback(mobjActiveHead.SetActivAnglesFlash), System.Convert.ToInt32(mobjActiveHead.MeasAnglesBin));
                SetAngleDisplaysSize();
                SetAngleDisplaysValues();
            }
            int intHeight;
            intHeight = ultraDockManager1.DockAreas["Mid"].Size.Height;
            ((DockableGroupPane)ultraDockManager1.DockAreas["Mid"]).Panes[0].Size = new System.Drawing.Size(1, System.Convert.ToInt32(intHeight / 3));
            ((DockableGroupPane)ultraDockManager1.DockAreas["Mid"]).Panes[1].Size = new System.Drawing.Size(1, System.Convert.ToInt32(intHeight / 3));
            ((DockableGroupPane)ultraDockManager1.DockAreas["Mid"]).Panes[2].Size = new System.Drawing.Size(1, System.Convert.ToInt32(intHeight / 3));

        }

        /// <summary>
        /// Choosing single mode sets MeasureMode to 0 and disables the interval, count and type
        /// controls that btnContinous_CheckedChanged enables. Both mode buttons are enabled only
        /// while the active head is attached.
        /// </summary>
        private void btnSingle_CheckedChanged(object sender, EventArgs e)
        {
            bool Attached = mobjActiveHead.Attached;
            btnSingle.Enabled = Attached;
            btnContinous.Enabled = Attached;
            if (btnSingle.Checked)
            {
                mobjActiveHead.Run.MeasureMode = 0;

                    {
                    ctlIntervall.Enabled = false;
                    ctlNumbers.Enabled = false;
                    lblIntervall.Enabled = false;
                    lblNumber.Enabled = false;
                    
                    btnMeassurements.Enabled = btnMaxMesures.Enabled = false;
                }
            }
        }

        /// <summary>
        /// Choosing continuous mode sets MeasureMode to 1 and enables the interval, count and type
        /// controls only if the head is attached.
        /// </summary>
        private void btnContinous_CheckedChanged(object sender, EventArgs e)
        {
            bool Attached = mobjActiveHead.Attached;
            btnContinous.Enabled = Attached;
            btnSingle.Enabled = Attached;
            if (btnContinous.Checked)
            {
                mobjActiveHead.Run.MeasureMode = 1;

                    {
                    ctlIntervall.Enabled = Attached;
                    ctlNumbers.Enabled = Attached;
                    lblIntervall.Enabled = Attached;
                    lblNumber.Enabled = Attached;
                    
                    btnMeassurements.Enabled = btnMaxMesures.Enabled = Attached;
                }
            }
        }

        /// <summary>
        /// MeasureType 2 is set only in continuous mode. When the head is attached, the count
        /// editor is re-enabled, undoing btnMaxMesures_CheckedChanged, which disables it.
        /// </summary>
        private void btnMeassurements_CheckedChanged(object sender, EventArgs e)
        {
            bool Attached = mobjActiveHead.Attached;
            btnMeassurements.Enabled = Attached;
            if (btnContinous.Checked && btnMeassurements.Checked)
            {
                mobjActiveHead.Run.MeasureType = 2;
                ctlNumbers.Enabled = Attached;
            }
        }

        /// <summary>
        /// MeasureType 3 disables the count editor whether or not the head is attached.
        /// </summary>
        private void btnMaxMesures_CheckedChanged(object sender, EventArgs e)
        {
            bool Attached = mobjActiveHead.Attached;
            btnMaxMesures.Enabled = Attached;
            if (btnContinous.Checked && btnMaxMesures.Checked)
            {
                mobjActiveHead.Run.MeasureType = 3;
                ctlNumbers.Enabled = false;
            }
        }

        /// <summary>
        /// Copied on every change, so Run.dIntervall always follows the editor value.
        /// </summary>
        private void ctlIntervall_ValueChanged(object sender, EventArgs e)
        {
            mobjActiveHead.Run.dIntervall = System.Convert.ToDouble(ctlIntervall.Value);
        }

        /// <summary>
        /// Fills the culture message through string.Format with the editor's minimum and then its
        /// maximum. It then sets mblnIgnoreMeasureButtonClick, which the count editor's error
        /// handler does not do.
        /// </summary>
        private void ctlIntervall_ValidationError(object sender, ValidationErrorEventArgs e)
        {
            string Message = mobjCulture.GetText("lbl_200002_51", "");
            Message = string.Format(Message, ctlIntervall.MinValue.ToString(), ctlIntervall.MaxValue.ToString());
            MessageBox.Show(Message, "", MessageBoxButtons.OK, MessageBoxIcon.Error);
            mblnIgnoreMeasureButtonClick = true;
        }

        /// <summary>
        /// Copied on every change, so Run.NoMeasures follows the editor value.
        /// </summary>
        private void ctlNumbers_ValueChanged(object sender, EventArgs e)
        {
            mobjActiveHead.Run.NoMeasures = System.Convert.ToInt32(ctlNumbers.Value);
        }

        private void ctlNumbers_ValidationError(object sender, ValidationErrorEventArgs e)
        {
            string Message = mobjCulture.GetText("lbl_200002_51", "");
            Message = string.Format(Message, ctlNumbers.MinValue.ToString(), ctlNumbers.MaxValue.ToString());
            MessageBox.Show(Message, "", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }


        /// <summary>
        /// Fills the group combo from mobjDB and selects the first entry. With no active head the
        /// combo is disabled and returns early, keeping its old items.
        /// </summary>
        private void FillGroupsCombo()
        {
            if (mobjActiveHead == null)
            {
                cmbGroups.Enabled = false;
                return;
            }
            else
            {
                cmbGroups.Enabled = true;
            }

            cmbGroups.Items.Clear();

            DataTable Groups = mobjDB.GetGroups();
            // An empty result gets one <default> row added to the returned table, so the combo
            // still offers a group.
            if (Groups.Rows.Count == 0)
            {
                DataRow drow;
                drow = Groups.NewRow();
                drow["Grp"] = "<default>";
                Groups.Rows.Add(drow);
            }
            foreach (DataRow row in Groups.Rows)
            {
                // Rows with DBNull in the first column are skipped.
                if (row[0].GetType() != typeof(DBNull))
                {
                    cmbGroups.Items.Add(row[0].ToString());
                }
            }
            // Selecting the first item leaves a group chosen for SetDBFilter, which does nothing
            // while the group text is empty.
            if (cmbGroups.Items.Count > 0)
            {
                cmbGroups.SelectedItem = cmbGroups.Items[0];
            }
        }

        #endregion
    }
}
