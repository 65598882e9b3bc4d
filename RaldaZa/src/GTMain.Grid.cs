/*
 * Runs the main form's measurement grid: it lays out and styles the columns when the grid binds,
 * colours each row's three angle values against their ranges, and deletes selected measurements
 * from the project data. The layout handler registers three named appearances (ValueInRange,
 * ValueOutOfRange and NoRanges), and the row handler assigns them to the A1 to A3 value cells, so
 * the layout must exist before rows are coloured. Deletion maps each selected grid row to a
 * DataRow in mobjDB.ProjectData.Tables[0] through its ID cell and deletes it. It then updates the
 * database and rebuilds the filter, the sequence combo and the angle displays. ConvertToInt32
 * gives the deletion query an integer conversion that does not throw.
 */
using Ionic.Zip;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DallaLio;
using ZenviNex;
using DordaVik;
using Infragistics.Win.UltraWinGrid;

namespace RaldaZa
{
    public partial class GTMain : System.Windows.Forms.Form
    {
        #region grid
        /// <summary>
        /// Deletet die grid measurement results vom log.xml
        /// </summary>
        private void GridDeleteMeasurements()
        {
            // Only the rows selected in ultraGrid1 can be deleted. With no selection the
            // confirmation dialog is skipped, but the database update and refresh below still run.
            Infragistics.Win.UltraWinGrid.SelectedRowsCollection oUltRows = ultraGrid1.Selected.Rows;
            // The wait cursor is set before the confirmation dialog and is reset at the end of the
            // method, whatever the user answers.
            this.Cursor = System.Windows.Forms.Cursors.WaitCursor;

            //securedialog zeigen
            if (oUltRows.Count > 0 && System.Windows.Forms.MessageBox.Show(mstrDeleteMeasurementsQuestionText, "GlossTools", System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes)
            {
                // The wait label is shown and refreshed at once so it paints before the deletion
                // runs synchronously on the form's thread.
                SetlblWaitTextWidthLeft(mstrPleaseWaitText);
                lblWait.Show();
                lblWait.Refresh();

                // An exception thrown in this block, from a lookup or a conversion, ends the block
                // silently, and execution goes on with the database update after it.
                try
                {
                    // The query shares id between clauses: ConvertToInt32 writes the parsed ID
                    // into it in the where clause, and the following let reads it for the same
                    // row. This works because each row passes through all clauses before the next
                    // row starts.
                    int id = 0;

                    // Builds one pair for each selected row whose ID cell converts to an integer.
                    // The key is the DataRow found by primary key in ProjectData.Tables[0], and
                    // the value is true when that row's Save column is false. For example, a
                    // selected row with ID 17 and Save false yields (row 17, true).
                    var rows = from q in oUltRows.OfType<UltraGridRow>().Where(q => q != null)
                               select new { obj = q, id = q.Cells["ID"].Value } into a
                               where (a.id != null)

                               //selektierte zeile muss den key ID der ultragrid haben
                               //aus dem dataset kann der wert keinesfalls geholt werden, wenn grid sortiert ist
                               //wird m钄lichweise falsche Zeile gelesen, 
                               //grid ist nicht nach index sondern nach eingabereinfolge sortiert
                               where (ConvertToInt32(a.id, ref id))

                               //datarow des mobjDB.ProjectData.Tables[0] wird von umschaufeln auf das primary key <-- ID gesucht
                               let datarow = mobjDB.ProjectData.Tables[0].Rows.Find(id)

                               let save = !Convert.ToBoolean(datarow["Save"])

                               select new KeyValuePair<System.Data.DataRow, bool>(datarow, save);

                    // ToArray runs the deferred query once, so every DataRow lookup is finished
                    // before any row is deleted below.
                    var arrayPersons = rows.ToArray();

                    // Looks for a pair marked true, meaning a row to be deleted whose Save flag
                    // was false. With no match, FirstOrDefault returns the default KeyValuePair,
                    // whose Key is null.
                    var item = arrayPersons.FirstOrDefault(x => x.Value == true);

                    // Example: deleting rows with Save true, true and false finds one match, so
                    // changesDetected is true. Deleting only rows with Save true, or no rows at
                    // all, leaves it false.
                    bool changesDetected = item.Key != null ? true : false;

                    // Every found DataRow is deleted, whether its Save flag was set or not.
                    foreach (var x in arrayPersons) x.Key.Delete();

                    // mobjDB.AcceptChanges is called only when at least one deleted row had Save
                    // false.
                    if(changesDetected) mobjDB.AcceptChanges();

                    //schriftzug Tagesmittel im Formular ausblenden
                    //da  siummierung und der nachfolgende mittelwert der tagesmessstaffel gelöscht worden ist
                    SetLabelAverage(null);

                    //cmbSequence neue befüllen
                    //der gesetzte grpseed ist erhalten geblieben und kann weiterhin verwand werden
                    FillSequenceCombo(mobjActiveHead.Run.Group, true);

                }
                catch
                {
                }
            }
            // This runs after the confirmation block, so the database update also happens when the
            // user answered No or nothing was selected.
            mobjDB.UpdateDB();

            //sortierung im grid neu setzen nach dem mobjDB.WritXml und die ds neu sind
            SetDBFilter();

            //all values of combo cmbAngle einbinden, evtl bei manuellem löschen einzelner reihen nde
            SetAngleDisplaysValues();

            // The wait label is hidden and the cursor restored on every path, including after a
            // declined dialog.
            lblWait.Hide();
            this.Cursor = System.Windows.Forms.Cursors.Default;

        }//GridDeleteMeasurements

        //hilfsroutine
        private bool ConvertToInt32(object obj, ref int val)
        {
            // Converts obj with Convert.ToInt32 and reports success instead of throwing. On
            // failure, val keeps the value it had on entry and false is returned.
            bool ret = false;
            try
            {
                // Convert.ToInt32 rounds fractional values to the nearest integer, with ties to
                // even, so 2.5 gives 2 and 3.5 gives 4. A null object gives 0 and returns true,
                // while DBNull throws and so returns false.
                val = Convert.ToInt32(obj);
                ret = true;
            }
            catch
            {
            }
            return ret;
        }

        /// <summary>
        /// setup the layout of the grid
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ultraGrid1_InitializeLayout(object sender, Infragistics.Win.UltraWinGrid.InitializeLayoutEventArgs e)
        {
            // The display layout is reset and its appearance collection cleared, so each run
            // starts empty before the three named appearances are added. Every column is then
            // coloured, locked, hidden or ordered by its key.
            this.ultraGrid1.ResetDisplayLayout();

            e.Layout.Appearances.Clear();

            //alignment center
            Infragistics.Win.UltraWinGrid.UltraGridOverride mobj = e.Layout.Override;
            // Override settings act as defaults for all cells of the layout. The three value
            // appearances below replace the centred alignment with right alignment.
            mobj.CellAppearance.TextHAlign = Infragistics.Win.HAlign.Center;
            mobj.CellPadding = 1;
            mobj.ColumnAutoSizeMode = Infragistics.Win.UltraWinGrid.ColumnAutoSizeMode.None;

            // These three keys are looked up by name in ultraGrid1_InitializeRow, so renaming one
            // here needs the same change there.
            e.Layout.Appearances.Add("ValueInRange");
            e.Layout.Appearances["ValueInRange"].ForeColor = Color.Black;
            e.Layout.Appearances["ValueInRange"].BackColor = Color.LightGreen;
            e.Layout.Appearances["ValueInRange"].TextHAlign = Infragistics.Win.HAlign.Right;

            e.Layout.Appearances.Add("ValueOutOfRange");
            e.Layout.Appearances["ValueOutOfRange"].ForeColor = Color.Black;
            e.Layout.Appearances["ValueOutOfRange"].BackColor = Color.LightPink;
            e.Layout.Appearances["ValueOutOfRange"].TextHAlign = Infragistics.Win.HAlign.Right;

            e.Layout.Appearances.Add("NoRanges");
            e.Layout.Appearances["NoRanges"].ForeColor = Color.Black;
            e.Layout.Appearances["NoRanges"].BackColor = Color.WhiteSmoke;
            e.Layout.Appearances["NoRanges"].TextHAlign = Infragistics.Win.HAlign.Right;

            // All column keys below refer to band 0, the only band this layout configures.
            ColumnsCollection cols = e.Layout.Bands[0].Columns;
            GridCulture();

            // Lavender headers mark the device, time, group and sample metadata columns.
            cols["ID"].Header.Appearance.BackColor = Color.Lavender;
            cols["Manufacturer"].Header.Appearance.BackColor = Color.Lavender;
            cols["SerialID"].Header.Appearance.BackColor = Color.Lavender;
            cols["Customer"].Header.Appearance.BackColor = Color.Lavender;
            cols["DeviceName"].Header.Appearance.BackColor = Color.Lavender;
            cols["FriendlyName"].Header.Appearance.BackColor = Color.Lavender;

            cols["DateStmp"].Header.Appearance.BackColor = Color.Lavender;
            cols["TimeStmp"].Header.Appearance.BackColor = Color.Lavender;
            cols["ExpiryDate"].Header.Appearance.BackColor = Color.Lavender;
            cols["Grp"].Header.Appearance.BackColor = Color.Lavender;
            cols["SampleName"].Header.Appearance.BackColor = Color.Lavender;
            cols["Remark"].Header.Appearance.BackColor = Color.Lavender;
            cols["GrpSeed"].Header.Appearance.BackColor = Color.Lavender;
            cols["Sequence"].Header.Appearance.BackColor = Color.Lavender;
            cols["Save"].Header.Appearance.BackColor = Color.Lavender;

            // AliceBlue headers mark the value and range columns of the three measuring angles A1
            // to A3.
            cols["A1Value"].Header.Appearance.BackColor = Color.AliceBlue;
            cols["A1UpperRange"].Header.Appearance.BackColor = Color.AliceBlue;
            cols["A1MidRange"].Header.Appearance.BackColor = Color.AliceBlue;
            cols["A1LowerRange"].Header.Appearance.BackColor = Color.AliceBlue;
            cols["A1CalStandValue"].Header.Appearance.BackColor = Color.AliceBlue;

            cols["A2Value"].Header.Appearance.BackColor = Color.AliceBlue;
            cols["A2UpperRange"].Header.Appearance.BackColor = Color.AliceBlue;
            cols["A2MidRange"].Header.Appearance.BackColor = Color.AliceBlue;
            cols["A2LowerRange"].Header.Appearance.BackColor = Color.AliceBlue;
            cols["A2CalStandValue"].Header.Appearance.BackColor = Color.AliceBlue;

            cols["A3Value"].Header.Appearance.BackColor = Color.AliceBlue;
            cols["A3UpperRange"].Header.Appearance.BackColor = Color.AliceBlue;
            cols["A3MidRange"].Header.Appearance.BackColor = Color.AliceBlue;
            cols["A3LowerRange"].Header.Appearance.BackColor = Color.AliceBlue;
            cols["A3CalStandValue"].Header.Appearance.BackColor = Color.AliceBlue;

            // ActivateOnly lets a cell be activated but not edited, so every column listed here is
            // read-only in the grid.
            cols["ID"].CellActivation = Infragistics.Win.UltraWinGrid.Activation.ActivateOnly;
            cols["Manufacturer"].CellActivation = Infragistics.Win.UltraWinGrid.Activation.ActivateOnly;
            cols["SerialID"].CellActivation = Infragistics.Win.UltraWinGrid.Activation.ActivateOnly;
            cols["Customer"].CellActivation = Infragistics.Win.UltraWinGrid.Activation.ActivateOnly;
            cols["DeviceName"].CellActivation = Infragistics.Win.UltraWinGrid.Activation.ActivateOnly;
            cols["FriendlyName"].CellActivation = Infragistics.Win.UltraWinGrid.Activation.ActivateOnly;

            cols["DateStmp"].CellActivation = Infragistics.Win.UltraWinGrid.Activation.ActivateOnly;
            cols["TimeStmp"].CellActivation = Infragistics.Win.UltraWinGrid.Activation.ActivateOnly;

            cols["Grp"].CellActivation = Infragistics.Win.UltraWinGrid.Activation.ActivateOnly;
            cols["SampleName"].CellActivation = Infragistics.Win.UltraWinGrid.Activation.ActivateOnly;
            cols["Remark"].CellActivation = Infragistics.Win.UltraWinGrid.Activation.ActivateOnly;
            cols["GrpSeed"].CellActivation = Infragistics.Win.UltraWinGrid.Activation.ActivateOnly;
            cols["Sequence"].CellActivation = Infragistics.Win.UltraWinGrid.Activation.ActivateOnly;

            cols["A1Value"].CellActivation = Infragistics.Win.UltraWinGrid.Activation.ActivateOnly;
            cols["A1UpperRange"].CellActivation = Infragistics.Win.UltraWinGrid.Activation.ActivateOnly;
            cols["A1MidRange"].CellActivation = Infragistics.Win.UltraWinGrid.Activation.ActivateOnly;
            cols["A1LowerRange"].CellActivation = Infragistics.Win.UltraWinGrid.Activation.ActivateOnly;
            cols["A1CalStandValue"].CellActivation = Infragistics.Win.UltraWinGrid.Activation.ActivateOnly;

            cols["A2Value"].CellActivation = Infragistics.Win.UltraWinGrid.Activation.ActivateOnly;
            cols["A2UpperRange"].CellActivation = Infragistics.Win.UltraWinGrid.Activation.ActivateOnly;
            cols["A2MidRange"].CellActivation = Infragistics.Win.UltraWinGrid.Activation.ActivateOnly;
            cols["A2LowerRange"].CellActivation = Infragistics.Win.UltraWinGrid.Activation.ActivateOnly;
            cols["A2CalStandValue"].CellActivation = Infragistics.Win.UltraWinGrid.Activation.ActivateOnly;

            cols["A3Value"].CellActivation = Infragistics.Win.UltraWinGrid.Activation.ActivateOnly;
            cols["A3UpperRange"].CellActivation = Infragistics.Win.UltraWinGrid.Activation.ActivateOnly;
            cols["A3MidRange"].CellActivation = Infragistics.Win.UltraWinGrid.Activation.ActivateOnly;
            cols["A3LowerRange"].CellActivation = Infragistics.Win.UltraWinGrid.Activation.ActivateOnly;
            cols["A3CalStandValue"].CellActivation = Infragistics.Win.UltraWinGrid.Activation.ActivateOnly;
            cols["Save"].CellActivation = Infragistics.Win.UltraWinGrid.Activation.ActivateOnly;

            // Hiding a column only suppresses its display: its data stays bound, and its cells can
            // still be read from each row.
            cols["A1CalStandValue"].Hidden = true;
            cols["A2CalStandValue"].Hidden = true;
            cols["A3CalStandValue"].Hidden = true;

            cols["IgnoreStandard"].Hidden = true;
            cols["ADCReadingCount"].Hidden = true;
            cols["TempStmp"].Hidden = true;
            cols["ExpiryDate"].Hidden = true;
            cols["Error"].Hidden = true;
            cols["Angles"].Hidden = true;
            cols["A1Counter"].Hidden = true;
            cols["A2Counter"].Hidden = true;
            cols["A3Counter"].Hidden = true;
            cols["FavoriteAngle"].Hidden = true;

            //nur manche dbs sind um die spalte Unit erweitert
            var unit = cols.OfType<UltraGridColumn>().FirstOrDefault(x => x.Key == "Unit");
            // Bands without a Unit column make FirstOrDefault return null, so this step is skipped
            // for them.
            if (unit != null)
            {
                unit.Hidden = true;
            }

            /***************** VisiblePosition *******************/
            int i = 0;
            // The counter i gives each column the next position in statement order, from Save at 0
            // up to Manufacturer at 25. Moving a line here moves that column in the grid.
            cols["Save"].Header.VisiblePosition = i++;
            cols["GrpSeed"].Header.VisiblePosition = i++;
            cols["DateStmp"].Header.VisiblePosition = i++;
            cols["TimeStmp"].Header.VisiblePosition = i++;
            cols["FriendlyName"].Header.VisiblePosition = i++;
            cols["A1Value"].Header.VisiblePosition = i++;
            cols["A2Value"].Header.VisiblePosition = i++;
            cols["A3Value"].Header.VisiblePosition = i++;

            cols["Grp"].Header.VisiblePosition = i++;
            cols["Sequence"].Header.VisiblePosition = i++;
            cols["SampleName"].Header.VisiblePosition = i++;
            cols["Remark"].Header.VisiblePosition = i++;

            cols["A1UpperRange"].Header.VisiblePosition = i++;
            cols["A1MidRange"].Header.VisiblePosition = i++;
            cols["A1LowerRange"].Header.VisiblePosition = i++;

            cols["A2UpperRange"].Header.VisiblePosition = i++;
            cols["A2MidRange"].Header.VisiblePosition = i++;
            cols["A2LowerRange"].Header.VisiblePosition = i++;

            cols["A3UpperRange"].Header.VisiblePosition = i++;
            cols["A3MidRange"].Header.VisiblePosition = i++;
            cols["A3LowerRange"].Header.VisiblePosition = i++;

            // The device identification columns close the listed order at positions 21 to 25.
            cols["ID"].Header.VisiblePosition = i++;
            cols["DeviceName"].Header.VisiblePosition = i++;
            cols["SerialID"].Header.VisiblePosition = i++;
            cols["Customer"].Header.VisiblePosition = i++;
            cols["Manufacturer"].Header.VisiblePosition = i++;


            //formating value
            cols["A1Value"].Format = "0.0";
            cols["A2Value"].Format = "0.0";
            cols["A3Value"].Format = "0.0";

            // The "0.0" format shows one decimal place, so a stored 12.36 displays as 12.4 and the
            // not-measured marker -1 as -1.0. The underlying values are unchanged.
            cols["A1CalStandValue"].Format = "0.0";
            cols["A2CalStandValue"].Format = "0.0";
            cols["A3CalStandValue"].Format = "0.0";

        }//ultraGrid1_InitializeLayout

        /// <summary>
        /// individually coloring the dataset value for each angle
        /// if value is out of range, row color changes
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ultraGrid1_InitializeRow(object sender, Infragistics.Win.UltraWinGrid.InitializeRowEventArgs e)
        {
            // Runs for each row as it is initialized and makes the same three-way choice for each
            // angle. A value of -1 hides the cell; otherwise the angle's show-range flag chooses
            // between a range check and the NoRanges appearance.
            bool blna1 = false;
            bool blna2 = false;
            bool blna3 = false;

            Infragistics.Win.UltraWinGrid.UltraGridCell cell = e.Row.Cells["A1Value"];
            double UpperRange = System.Convert.ToDouble(e.Row.Cells["A1UpperRange"].Value.ToString());
            double LowerRange = System.Convert.ToDouble(e.Row.Cells["A1LowerRange"].Value.ToString());
            double Value = System.Convert.ToDouble(cell.Value.ToString());

            //if value = -1, angle 1 was not measured, and value dont needs to be displayed
            //after this check angle 2 and angle 3 and then the special cells
            if (Value == -1)
            {
                cell.Hidden = true;
                cell.Appearance.BackColor = Color.Transparent;
            }
            //only check ranges or colize cell value if ranges
            else if (mblnA1ShowUpperLowerRange)
            {
                // The check includes both limits: with LowerRange 80 and UpperRange 90, a value of
                // 90 counts as in range and 90.1 as out of range. The MidRange column is not used
                // here.
                blna1 = (LowerRange <= Value && Value <= UpperRange);
                if (blna1)
                {
                    cell.Appearance = ultraGrid1.DisplayLayout.Appearances["ValueInRange"];
                }
                else
                {
                    cell.Appearance = ultraGrid1.DisplayLayout.Appearances["ValueOutOfRange"];
                }
            }
            //no ranges defined
            else
            {
                // NoRanges is used whenever the angle's show-range flag is false, whatever the
                // stored limits are.
                cell.Appearance = ultraGrid1.DisplayLayout.Appearances["NoRanges"];
            }

            // Angle 2 repeats the same steps with its own columns and mblnA2ShowUpperLowerRange.
            // Its hidden -1 cell has its back colour set to Tomato.
            cell = e.Row.Cells["A2Value"];
            UpperRange = System.Convert.ToDouble(e.Row.Cells["A2UpperRange"].Value.ToString());
            LowerRange = System.Convert.ToDouble(e.Row.Cells["A2LowerRange"].Value.ToString());
            Value = System.Convert.ToDouble(cell.Value.ToString());
            if (Value == -1)
            {
                cell.Hidden = true;
                cell.Appearance.BackColor = Color.Tomato;
            }
            //only check ranges or colize cell value if ranges
            else if (mblnA2ShowUpperLowerRange)
            {
                blna2 = (LowerRange <= Value && Value <= UpperRange);
                if (blna2)
                {
                    cell.Appearance = ultraGrid1.DisplayLayout.Appearances["ValueInRange"];
                }
                else
                {
                    cell.Appearance = ultraGrid1.DisplayLayout.Appearances["ValueOutOfRange"];
                }
            }
            //no ranges defined
            else
            {
                cell.Appearance = ultraGrid1.DisplayLayout.Appearances["NoRanges"];
            }

            // Angle 3 repeats the same steps with the A3 columns and mblnA3ShowUpperLowerRange.
            cell = e.Row.Cells["A3Value"];
            UpperRange = System.Convert.ToDouble(e.Row.Cells["A3UpperRange"].Value.ToString());
            LowerRange = System.Convert.ToDouble(e.Row.Cells["A3LowerRange"].Value.ToString());
            Value = System.Convert.ToDouble(cell.Value.ToString());
            if (Value == -1)
            {
                cell.Hidden = true;
                cell.Appearance.BackColor = Color.Transparent;
            }
            //only check ranges or colize cell value if ranges
            else if (mblnA3ShowUpperLowerRange)
            {
                blna3 = (LowerRange <= Value && Value <= UpperRange);
                if (blna3)
                {
                    cell.Appearance = ultraGrid1.DisplayLayout.Appearances["ValueInRange"];
                }
                else
                {
                    cell.Appearance = ultraGrid1.DisplayLayout.Appearances["ValueOutOfRange"];
                }
            }
            //no ranges defined
            else
            {
                cell.Appearance = ultraGrid1.DisplayLayout.Appearances["NoRanges"];
            }

            // Hides the Unit cell in rows that have that column. Searching by key, with a null
            // check on Column, avoids relying on the column being present.
            Infragistics.Win.UltraWinGrid.UltraGridCell oCell = e.Row.Cells.OfType<UltraGridCell>().FirstOrDefault(x => x.Column != null && x.Column.Key == "Unit");
            if (oCell != null)
            {
                oCell.Hidden = true;
            }


            // Each initialized row makes the grid's first row the active one again, as long as the
            // grid has rows.
            if (ultraGrid1.Rows.Count > 0)
                ultraGrid1.Rows[0].Activate();


        }//ultraGrid1_InitializeRow
        #endregion



    }//partial class GTMain

}//namespace
