/*
 * Reads, edits, measures and stores per-angle line-fit tables kept in device flash variables. On
 * load, GetLineFitData reads every enable flag and item pair through GetFlash into a LineFitData;
 * the grids bind to it, and later handlers update it in memory and write back through SetFlash.
 * Flash access, Measure from the button and the polling timer all go through the static mLock.
 * Most handlers start with EnterWaitStopPolling and end with ExitWaitStopPolling, which stop the
 * one-shot timer and then re-arm it. Variable codes follow a fixed layout per angle, computed from
 * cFitOffset, cFitTableOffset and cAngleOffset.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using static DordaVik.Codes;
using static DordaVik.ZEUtility;

namespace RaldaZa
{
    public partial class lorsaTecLineFit2 : Form
    {
        private const string cColumnEnabled = "Enabled";
        private const string cColumnLength = "Length";
        /// <summary>
        /// cColumnNumber through cColumnDev are applied to the value grids by column position in
        /// SetTabControl.
        /// </summary>
        private const string cColumnNumber = "#";
        private const string cColumnRef = "Reference in (dGU)";
        private const string cColumnMeasured = "Measured Value (dGU)";
        private const string cColumnDev = "Devation (dGU)";

        private const string cEnableAll = "Enable all";
        private const string cDisableAll = "Disable all";
        private const string cErrorNoDeviceReponse = "Error: Device not responding!";
        private const string cErrorLoadFile = "Error: Could not load file!";
        private const string cErrorSaveFile = "Error: Could not save file!";
        private const string cReset = "Do you want to reset?";
        /// <summary>
        /// cAx names an angle as "A" plus its one-based number, e.g. index 1 gives "A2"; cAxVal
        /// adds a value, e.g. "A2: 52.3".
        /// </summary>
        private const string cAx = "A{0}";
        private const string cAxVal = "A{0}: {1}";
        private const string cLastMeas = "Last measurement: ";
        private const string cSpace = "    ";

        /// <summary>
        /// A 50 ms due time with a period of 0 makes each Change call schedule a single callback,
        /// not a repeating one.
        /// </summary>
        private const int cTimerDueTime = 50;
        private const int cTimerPeriod = 0;
        /// <summary>
        /// Flash layout: angle n (one-based) owns the block starting at n * cAngleOffset. Its
        /// enable flag is at +cFitOffset and the next field at +cFitOffset+1. Item j's measured
        /// value is at +cFitTableOffset+2j and its deviation at +cFitTableOffset+2j+1. For angle 2,
        /// item 3 this gives 200+40+6 = 246 and 247.
        /// </summary>
        private const int cAngleOffset = 100;
        private const int cHeaderLength = 2;
        private const int cNumAngles = 3;
        private const int cFitOffset = 38;
        private const int cFitTableOffset = 40;

        /// <summary>
        /// Scale between raw flash integers and shown values: GetLineFitItem multiplies by cFactGu,
        /// so a raw 523 shows as 52.3.
        /// </summary>
        public const double cFactdGu = 10;
        public const double cFactGu = 0.1;
        private const string cZero = "0";
        /// <summary>
        /// Longest wait, in milliseconds, for mLock in GetFlash, SetFlash and buttonMeasure_Click;
        /// if the lock is held longer, those calls give up instead of blocking.
        /// </summary>
        private const int cWaitAccess = 500;
        /// <summary>
        /// Static, so every instance of this form shares it; Monitor is re-entrant, so Measure's
        /// SetFlash calls succeed while buttonMeasure_Click already holds it on the same thread.
        /// </summary>
        private readonly static object mLock = new object();
        /// <summary>
        /// Maps an angle's one-based number to the index of its value in the MeasureValue reply:
        /// angle 1 reads data[3], angle 2 data[5], angle 3 data[7]; Measure never reads element 0.
        /// </summary>
        readonly int[] cAnglesBin = new int[] { 0, 3, 5, 7 };
        /// <summary>
        /// Indexed by the active head's AnglesBin: 1 gives one angle, 3 gives two, 7 gives three,
        /// and every other value from 0 to 7 gives none; a value above 7 throws
        /// IndexOutOfRangeException.
        /// </summary>
        readonly int[] cCountFromAnglesBin = new int[] { 0, 1, 0, 2, 0, 0, 0, 3 };
        /// <summary>
        /// EnterWaitStopPolling and buttonClose_Click clear it and ExitWaitStopPolling sets it; the
        /// timer callback, which runs on another thread, checks it before working and again before
        /// re-arming.
        /// </summary>
        bool IsPollingAllowed;

        /// <summary>
        /// Set once loading has finished; buttonMeasure_Click ignores clicks until then.
        /// </summary>
        bool mIsMeasureReleased;
        /// <summary>
        /// Tables read from flash in lorsaTecLineFit2_Load; the grids bind to its geos and items,
        /// and the handlers take row counts and items from it and update it as they write to flash.
        /// </summary>
        LineFitData mLineFitData;
        /// <summary>
        /// Created without a due time, so it stays idle until ExitWaitStopPolling first calls
        /// Change.
        /// </summary>
        System.Threading.Timer mTimer;

        public lorsaTecLineFit2()
        {
            InitializeComponent();
            // The grids stay hidden until lorsaTecLineFit2_Load has bound them to data read from
            // flash.
            dataGridViewEnables.Visible = false;
            tabControl.Visible = false;
            IsPollingAllowed = true;
            mTimer = new System.Threading.Timer(timer_TimeElapsed);
        }

        void SetDataGridViewEnable(LineFitData lfd)
        {
            int count = NumAngle;

            // With no angles (count 0), the enable grid gets no data source.
            if (count > 0)
            {
                BindingList<LineFitData.LineFitGeo> bl = lfd.GetBindingListEnable();
                dataGridViewEnables.DataSource = bl;
            }
        }

        void SetTabControl(LineFitData lfd)
        {
            int lineFitCount = NumAngle;

            // Removes surplus tab pages from the end: with two angles and three pages, one removal
            // drops "A3". No pages are added here.
            int controlsCount = tabControl.Controls.Count;
            for (int i = lineFitCount; i < controlsCount; i++)
                tabControl.Controls.RemoveAt(tabControl.Controls.Count - 1);

            for (int i = 0; i < lineFitCount; i++)
            {
                // The page's first control is taken as its grid, matching the single DataGridView
                // the designer places on each page.
                TabPage tp = tabControl.Controls.OfType<TabPage>().ToArray()[i];
                DataGridView dgv = tp.Controls[0] as DataGridView;
                LineFitData.LineFitGeo lfg = lfd.LineFitGeos[i];
                BindingList<LineFitData.LineFitItem> bl = lfg.GetBindingListItems();
                dgv.DataSource = bl;

                // Headers are set by position after binding, because binding generates columns
                // from the item's properties; a fifth or later column gets an empty header.
                for (int j = 0; j < dgv.Columns.Count; j++)
                {
                    DataGridViewColumn dgvc = dgv.Columns[j];
                    string headertext = string.Empty;

                    switch (j)
                    {
                        case 0:
                            headertext = cColumnNumber;
                            break;
                        case 1:
                            headertext = cColumnRef;
                            break;
                        case 2:
                            headertext = cColumnMeasured;
                            break;
                        case 3:
                            headertext = cColumnDev;
                            break;
                    }

                    dgvc.HeaderText = headertext;
                }
            }
        }

        /// <summary>
        /// Reads AnglesBin on every access, so the count follows whichever head is active at that
        /// moment.
        /// </summary>
        int NumAngle { get { return cCountFromAnglesBin[GlobalHeads.ActiveHead.AnglesBin]; } }

        bool GetIsButtonDisabledAll(LineFitData lfd)
        {
            // True when there is no data or no geo has IsEnabled set; buttonEnable_Click then
            // enables all, and otherwise disables all.
            return lfd == null || lfd.LineFitGeos.Where(x => x.IsEnabled).Count() <= 0;
        }

        string GetTextButtonEnable(LineFitData lfd)
        {
            if (!GetIsButtonDisabledAll(lfd))
            {
                return cDisableAll;
            }
            else
            {
                return cEnableAll;
            }
        }

        /// <summary>
        /// Builds one geo per angle by reading flash, and returns null when NumAngle is 0.
        /// </summary>
        public LineFitData GetLineFitData()
        {
            LineFitData lfd = null;
            int count = NumAngle;

            if (count > 0)
            {
                LineFitData.LineFitGeo[] geos = new LineFitData.LineFitGeo[count];

                for (int i = 0; i < count; i++)
                {
                    geos[i] = GetLineFitGeo(i);
                }

                lfd = new LineFitData() { LineFitGeos = geos };
            }

            return lfd;
        }

        LineFitData.LineFitGeo GetLineFitGeo(int index)
        {
            LineFitData.LineFitGeo lfg = new LineFitData.LineFitGeo();
            // Block start for this angle: index 0 gives 38 + 100 = 138 for the enable flag, 139
            // for the next field, and items from 140.
            int varCode = cFitOffset + (index + 1) * cAngleOffset;

            string value = GetFlash(varCode);
            // A failed read yields null from GetFlash, which Convert.ToInt16 turns into 0, so the
            // angle reads as disabled.
            lfg.IsEnabled = Convert.ToInt16(value) > 0;
            varCode++;
            value = GetFlash(varCode);
            lfg.Activated = Convert.ToInt16(value);
            varCode++;
            // Labels the geo with its one-based name, e.g. index 0 gives "A1".
            lfg.SetAngle(string.Format(cAx, (index + 1).ToString()));
            lfg.Items = GetLineFitItem(varCode);

            return lfg;
        }

        LineFitData.LineFitItem[] GetLineFitItem(int varInput)
        {
            int var = varInput;
            // The item count comes from the field count of AngleVarCodeBelvalix1120, less its
            // cHeaderLength header fields, at two fields per row. For example, 22 fields give 10
            // rows.
            int itemCount = (typeof(AngleVarCodeBelvalix1120).GetFields().Length - cHeaderLength) / 2;
            LineFitData.LineFitItem[] lfis = new LineFitData.LineFitItem[itemCount];

            for (int i = 0; i < itemCount; i++)
            {
                LineFitData.LineFitItem lfi = new LineFitData.LineFitItem();
                string value = GetFlash(var);
                int input = Convert.ToInt16(value);
                var++;
                value = GetFlash(var);
                int dev = Convert.ToInt16(value);
                var++;
                // Each row spans two codes, a raw value and a raw deviation. Value is the raw
                // value times 0.1, and Ref adds the scaled deviation: raw 500 and -12 give Value
                // 50.0 and Ref 48.8.
                lfi.Value = input * cFactGu;
                lfi.Ref = lfi.Value + dev * cFactGu;
                // Row numbers start at 1.
                lfi.SetNumber(i + 1);

                lfis[i] = lfi;
            }

            return lfis;
        }

        /// <summary>
        /// Returns the reply's fourth element when its third element is "1". It returns null when
        /// that element is anything else, or when mLock is not obtained within cWaitAccess.
        /// </summary>
        string GetFlash(int varCode)
        {
            string value = null;

            if (Monitor.TryEnter(mLock, cWaitAccess))
            {
                try
                {
                    string[] data = GlobalCommunication.GetFlash(varCode);

                    if (data[2] == "1")
                    {
                        value = data[3];
                    }
                }
                finally
                {
                    Monitor.Exit(mLock);
                }
            }

            return value;
        }

        /// <summary>
        /// Returns true only when mLock is obtained within cWaitAccess and the reply's third
        /// element is "1".
        /// </summary>
        bool SetFlash(int varCode, string value)
        {
            bool isSet = false;

            if (Monitor.TryEnter(mLock, cWaitAccess))
            {
                try
                {
                    string[] data = GlobalCommunication.SetFlash(varCode, value);

                    if (data[2] == "1")
                    {
                        isSet = true;
                    }
                }
                finally
                {
                    Monitor.Exit(mLock);
                }
            }

            return isSet;
        }

        /// <summary>
        /// Switches the main editing controls together; buttonClose_Click uses it to stop input
        /// while closing.
        /// </summary>
        void SetEnable(bool enable)
        {
            dataGridViewEnables.Enabled = enable;
            tabControl.Enabled = enable;
            buttonClose.Enabled = enable;
            buttonEnable.Enabled = enable;
            buttonReset.Enabled = enable;
            buttonLoad.Enabled = enable;
            buttonSave.Enabled = enable;
            buttonMeasure.Enabled = enable;
        }

        /// <summary>
        /// Maps a zero-based angle index to its grid; any index outside 0 to 2 returns null.
        /// </summary>
        DataGridView GetDataGridView(int index)
        {
            DataGridView dgv = null;

            switch (index)
            {
                case 0:
                    dgv = dataGridViewValues1;
                    break;
                case 1:
                    dgv = dataGridViewValues2;
                    break;
                case 2:
                    dgv = dataGridViewValues3;
                    break;
            }

            return dgv;
        }

        void Measure()
        {
            EnterWaitStopPolling();

            StringBuilder sb = new StringBuilder();
            bool isAllSelected = checkBoxAll.Checked;
            // The head mask comes from the selected tab: tab index 2 gives 1 << 2 = 4, the same as
            // tabPage3's Tag. With "All angels" checked, the full AnglesBin mask is sent instead,
            // e.g. 7 for three angles.
            int selInd = tabControl.SelectedIndex;
            int activeChannelBin = 1 << selInd;
            int head = isAllSelected ? GlobalHeads.ActiveHead.AnglesBin : activeChannelBin;
            string[] data = GlobalCommunication.MeasureValue(head, 1, 1);

            // The reply counts only when its third element is "1"; otherwise no row changes and
            // the info label is cleared, since sb stays empty.
            if (data[2] == "1")
            {
                DataGridView selDataGridView = GetDataGridView(selInd);
                int numAngles = NumAngle;
                // The selected row of the visible grid is used for every angle, so angles measured
                // together all write the same row index.
                int selIndRows = selDataGridView.SelectedRows[0].Index;

                for (int i = 0; i < numAngles; i++)
                {
                    if (isAllSelected || selInd == i)
                    {
                        // The raw reply string goes to flash unchanged, while the shown value is
                        // scaled by 0.1 with negatives shown as 0: raw 523 shows 52.3, raw -4
                        // shows 0.
                        int dataIndex = cAnglesBin[i + 1];
                        string strValue = data[dataIndex];
                        double dValue = Convert.ToDouble(strValue);
                        dValue = dValue >= 0 ? dValue * cFactGu : 0;
                        DataGridView activeChannelDataGridView = GetDataGridView(i);
                        int rowCount = mLineFitData.LineFitGeos[i].Length;

                        // Rows past this geo's Length are neither written nor updated, but hopping
                        // below still moves the selection.
                        if (selIndRows < rowCount)
                        {
                            // Same layout as SetCellEndEdit: angle index 0, row 3 gives 40 + 6 +
                            // 100 = 146 for the measured value and 147 for the deviation.
                            int varCode = cFitTableOffset + selIndRows * 2 + (i + 1) * cAngleOffset;

                            if (SetFlash(varCode++, strValue))
                            {
                                LineFitData.LineFitItem lfi = activeChannelDataGridView.Rows[selIndRows].DataBoundItem as LineFitData.LineFitItem;
                                // MeasuredValue is set before the deviation for the second write
                                // is read from the same item.
                                lfi.MeasuredValue = dValue;

                                if (!SetFlash(varCode, lfi.GetDeviationInDGu().ToString()))
                                {
                                    MessageBox.Show(cErrorNoDeviceReponse);
                                }

                                // Builds the info text: the first angle gets the "Last
                                // measurement: " prefix and later ones a four-space gap, e.g.
                                // "Last measurement: A1: 52.3    A2: 48.1".
                                if (sb.Length > 0)
                                {
                                    sb.Append(cSpace);
                                }
                                else
                                {
                                    sb.Append(cLastMeas);
                                }

                                sb.Append(string.Format(cAxVal, i + 1, dValue.ToString()));
                            }
                            else
                            {
                                MessageBox.Show(cErrorNoDeviceReponse);
                            }
                        }

                        // Hopping selects the next row and wraps after the last one: with Length
                        // 10 and row 9 selected, row 0 becomes selected.
                        if (checkBoxHopping.Checked)
                        {
                            int nr = selIndRows + 1;
                            DataGridViewRow dataGridViewRow = nr < rowCount ? activeChannelDataGridView.Rows[nr] : activeChannelDataGridView.Rows[0];
                            dataGridViewRow.Selected = true;
                        }

                        activeChannelDataGridView.Invalidate();
                    }
                }
            }

            labelLastInfo.Text = sb.ToString();

            ExitWaitStopPolling();
        }

        /// <summary>
        /// Keeps the timer callback from re-arming and shows the wait cursor; a callback already
        /// scheduled still runs, finds the flag cleared and does nothing.
        /// </summary>
        void EnterWaitStopPolling()
        {
            IsPollingAllowed = false;
            Cursor.Current = Cursors.WaitCursor;
        }

        /// <summary>
        /// Re-enables polling and schedules one callback 50 ms later, which keeps re-arming itself
        /// while IsPollingAllowed stays true.
        /// </summary>
        void ExitWaitStopPolling()
        {
            IsPollingAllowed = true;
            mTimer.Change(cTimerDueTime, cTimerPeriod);
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Writes the edited row as two consecutive codes: the measured value first, then the
        /// deviation, which is sent only if the first write succeeds.
        /// </summary>
        void SetCellEndEdit(LineFitData.LineFitItem lfi, int tabIndex, int rowIndex)
        {
            int varCode = cFitTableOffset + rowIndex * 2 + (tabIndex + 1) * cAngleOffset;

            if (SetFlash(varCode++, lfi.GetMeasuredValueInDGu().ToString()))
            {
                if (!SetFlash(varCode, lfi.GetDeviationInDGu().ToString()))
                {
                    MessageBox.Show(cErrorNoDeviceReponse);
                }
            }
        }

        private void lorsaTecLineFit2_Load(object sender, EventArgs e)
        {
            EnterWaitStopPolling();

            // Setting Checked raises CheckedChanged when the stored value differs from the
            // designer default, which writes the same value back and saves the settings.
            checkBoxAll.Checked = GlobalAppSettings.IsFitAllAngles;
            checkBoxHopping.Checked = GlobalAppSettings.IsFitRowHopping;

            // Everything is read from flash before binding; the enable button text depends on
            // whether any geo is enabled.
            LineFitData lfd = GetLineFitData();
            SetDataGridViewEnable(lfd);
            buttonEnable.Text = GetTextButtonEnable(lfd);
            // The first tab is selected before SetTabControl removes surplus pages.
            tabControl.SelectedIndex = 0;
            SetTabControl(lfd);
            mLineFitData = lfd;

            dataGridViewEnables.Visible = true;
            tabControl.Visible = true;

            mIsMeasureReleased = true;

            ExitWaitStopPolling();
        }

        private void timer_TimeElapsed(object obj)
        {
            // Runs on a thread-pool thread. It tries mLock without waiting and re-arms for another
            // 50 ms while polling is allowed, so EnterWaitStopPolling ends the chain at the next
            // tick.
            if (IsPollingAllowed)
            {
                if (Monitor.TryEnter(mLock))
                {
                    try
                    {
                    }
                    finally
                    {
                        Monitor.Exit(mLock);
                    }
                }

                // Checked again, because the UI thread may have cleared the flag while the lock
                // was being tried.
                if (IsPollingAllowed)
                {
                    mTimer.Change(cTimerDueTime, cTimerPeriod);
                }
            }
        }

        private void buttonEnable_Click(object sender, EventArgs e)
        {
            EnterWaitStopPolling();

            // Writes 1 to every angle's enable flag when none is enabled, and 0 to all otherwise;
            // the first failed write shows an error and stops, and angles already written keep the
            // new value.
            int isEnabled = GetIsButtonDisabledAll(mLineFitData) ? 1 : 0;
            int count = mLineFitData.LineFitGeos.Length;

            for (int i = 0; i < count; i++)
            {
                LineFitData.LineFitGeo lfg = mLineFitData.LineFitGeos[i];
                int varCode = cFitOffset + (i + 1) * cAngleOffset;

                if (SetFlash(varCode, isEnabled.ToString()))
                {
                    lfg.Enabled = isEnabled;
                    dataGridViewEnables.Invalidate();
                }
                else
                {
                    MessageBox.Show(cErrorNoDeviceReponse);
                    break;
                }
            }

            buttonEnable.Text = GetTextButtonEnable(mLineFitData);

            ExitWaitStopPolling();
        }

        private void buttonReset_Click(object sender, EventArgs e)
        {
            EnterWaitStopPolling();

            var result = MessageBox.Show(cReset, string.Empty, MessageBoxButtons.YesNo);

            if (result == DialogResult.Yes)
            {
                // All itemCount rows are reset, whatever the geo's Length. For each selected angle
                // (every angle when "All angels" is checked), items are written from code 40 +
                // n*100 upward as measured-value and deviation pairs; a failed write ends that
                // angle's items and the loop moves on to the next angle.
                int itemCount = (typeof(AngleVarCodeBelvalix1120).GetFields().Length - cHeaderLength) / 2;
                int nums = mLineFitData.LineFitGeos.Length;

                for (int i = 0; i < nums; i++)
                {
                    if (checkBoxAll.Checked || tabControl.SelectedIndex == i)
                    {
                        LineFitData.LineFitGeo lfg = mLineFitData.LineFitGeos[i];
                        int varCode = cFitTableOffset + (i + 1) * cAngleOffset;

                        for (int j = 0; j < itemCount; j++)
                        {
                            // MeasuredValue and Reference are both zeroed in memory before the
                            // pair is written.
                            lfg.Items[j].MeasuredValue = lfg.Items[j].Reference = 0;

                            if (SetFlash(varCode++, lfg.Items[j].GetMeasuredValueInDGu().ToString()))
                            {
                                if (!SetFlash(varCode++, lfg.Items[j].GetDeviationInDGu().ToString()))
                                {
                                    MessageBox.Show(cErrorNoDeviceReponse);
                                    break;
                                }
                            }
                            else
                            {
                                MessageBox.Show(cErrorNoDeviceReponse);
                                break;
                            }
                        }

                        GetDataGridView(i).Invalidate();
                    }
                }

                ExitWaitStopPolling();
            }
        }

        private void buttonLoad_Click(object sender, EventArgs e)
        {
            EnterWaitStopPolling();

            OpenFileDialog openFileDialog = new OpenFileDialog();
            string lastFitPath = GlobalAppSettings.LastFitPath;
            // Starts in the folder of the last used file when it still exists, otherwise in the
            // user's documents folder.
            string directoryName = !string.IsNullOrEmpty(lastFitPath) ? Path.GetDirectoryName(GlobalAppSettings.LastFitPath) : null;
            openFileDialog.InitialDirectory = directoryName != null && Directory.Exists(directoryName) ? directoryName : Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            openFileDialog.Filter = "*.xml|*.xml";
            openFileDialog.Multiselect = false;

            if (openFileDialog.ShowDialog() == DialogResult.OK)
            {
                string fileName = openFileDialog.FileName;
                // The path is remembered before the file is read, so it is stored even when
                // loading fails.
                GlobalAppSettings.LastFitPath = fileName;
                LineFitData lfd = new LineFitData().GetDeserialized(fileName);

                // A null result shows cErrorLoadFile and leaves the tables unchanged.
                if (lfd != null)
                {
                    int itemCount = (typeof(AngleVarCodeBelvalix1120).GetFields().Length - cHeaderLength) / 2;
                    int f_nums = lfd.LineFitGeos.Length;
                    int o_nums = mLineFitData.LineFitGeos.Length;
                    // Only angles present both in the file and in the current tables are written:
                    // a file with three geos on a two-angle head writes two.
                    int min_nums = Math.Min(f_nums, o_nums);

                    for (int i = 0; i < min_nums; i++)
                    {
                        if (checkBoxAll.Checked || tabControl.SelectedIndex == i)
                        {
                            // For each selected angle, codes run in order: the enable flag, the
                            // next field from Length, then each item's measured value and
                            // deviation, e.g. 138, 139, 140, 141 and so on for angle index 0.
                            int varCode = cFitOffset + (i + 1) * cAngleOffset;

                            if (SetFlash(varCode++, lfd.LineFitGeos[i].Enabled.ToString()))
                            {
                                mLineFitData.LineFitGeos[i].Enabled = lfd.LineFitGeos[i].Enabled;

                                if (SetFlash(varCode++, lfd.LineFitGeos[i].Length.ToString()))
                                {
                                    mLineFitData.LineFitGeos[i].Length = lfd.LineFitGeos[i].Length;

                                    int f_nums_it = lfd.LineFitGeos[i].Items.Length;
                                    // Items beyond the file's count or beyond itemCount are left
                                    // as they are.
                                    int min_nums_it = Math.Min(f_nums_it, itemCount);

                                    for (int j = 0; j < min_nums_it; j++)
                                    {
                                        if (SetFlash(varCode++, lfd.LineFitGeos[i].Items[j].GetMeasuredValueInDGu().ToString()))
                                        {
                                            // In-memory values are copied only after the measured
                                            // value is written; the deviation written next is read
                                            // from the updated in-memory item.
                                            mLineFitData.LineFitGeos[i].Items[j].Reference = lfd.LineFitGeos[i].Items[j].Reference;
                                            mLineFitData.LineFitGeos[i].Items[j].MeasuredValue = lfd.LineFitGeos[i].Items[j].MeasuredValue;

                                            if (SetFlash(varCode++, mLineFitData.LineFitGeos[i].Items[j].GetDeviationInDGu().ToString()))
                                            {

                                            }
                                            else
                                            {
                                                // A failed item write ends this angle's items only;
                                                // a failed enable or Length write below ends the
                                                // whole angle loop.
                                                MessageBox.Show(cErrorNoDeviceReponse);
                                                break;
                                            }
                                        }
                                        else
                                        {
                                            MessageBox.Show(cErrorNoDeviceReponse);
                                            break;
                                        }

                                        DataGridView dgv = GetDataGridView(i);
                                        dgv.Invalidate();
                                    }
                                }
                                else
                                {
                                    MessageBox.Show(cErrorNoDeviceReponse);
                                    break;
                                }
                            }
                            else
                            {
                                MessageBox.Show(cErrorNoDeviceReponse);
                                break;
                            }
                        }
                    }

                    dataGridViewEnables.Invalidate();
                }
                else
                {
                    MessageBox.Show(cErrorLoadFile);
                }
            }

            ExitWaitStopPolling();
        }

        private void buttonSave_Click(object sender, EventArgs e)
        {
            EnterWaitStopPolling();

            SaveFileDialog saveFileDialog = new SaveFileDialog();
            bool lastfitpathNotEmpty = !string.IsNullOrEmpty(GlobalAppSettings.LastFitPath);
            string directoryName = lastfitpathNotEmpty ? Path.GetDirectoryName(GlobalAppSettings.LastFitPath) : null;
            saveFileDialog.InitialDirectory = directoryName != null && Directory.Exists(directoryName) ? directoryName : Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            // Proposes the last used file name in its folder, falling back to the documents folder
            // as buttonLoad_Click does.
            string fileName = lastfitpathNotEmpty ? Path.GetFileName(GlobalAppSettings.LastFitPath) : null;
            saveFileDialog.Filter = "*.xml|*.xml";
            if (!string.IsNullOrEmpty(fileName)) saveFileDialog.FileName = fileName;

            if (saveFileDialog.ShowDialog() == DialogResult.OK)
            {
                string s = saveFileDialog.FileName;
                GlobalAppSettings.LastFitPath = s;

                // Saves the in-memory tables; nothing is read from flash here.
                if (!mLineFitData.Serialize(s))
                {
                    MessageBox.Show(cErrorSaveFile);
                }
            }

            ExitWaitStopPolling();
        }

        private void buttonMeasure_Click(object sender, EventArgs e)
        {
            // mIsMeasureReleased is checked before and after taking mLock, and the lock is held
            // through all of Measure. When the lock is not obtained within cWaitAccess, the click
            // is ignored.
            if (mIsMeasureReleased && Monitor.TryEnter(mLock, cWaitAccess))
            {
                try
                {
                    if (mIsMeasureReleased)
                    {
                        Measure();
                    }
                }
                finally
                {
                    Monitor.Exit(mLock);
                }
            }
        }

        private void buttonCheckOrder_Click(object sender, EventArgs e)
        {
            EnterWaitStopPolling();

            // Works on a clone, so the sorted order can be compared with the current rows of
            // mLineFitData.
            LineFitData lfd = mLineFitData.Clone();
            int nums = lfd.LineFitGeos.Length;

            for (int i = 0; i < nums; i++)
            {
                if (checkBoxAll.Checked || tabControl.SelectedIndex == i)
                {
                    int offset = (i + 1) * cAngleOffset;
                    LineFitData.LineFitGeo lfg = lfd.LineFitGeos[i];
                    int len = lfg.Length;
                    LineFitData.LineFitItem[] lfis = new LineFitData.LineFitItem[len];

                    for (int j = 0; j < len; j++)
                    {
                        lfis[j] = lfg.Items[j];
                    }

                    // Only the first Length items are sorted, by Reference ascending. OrderBy is
                    // stable, so equal references keep their order, and items past Length stay in
                    // place.
                    lfis = lfis.OrderBy(x => x.Reference).ToArray();

                    for (int j = 0; j < len; j++)
                    {
                        lfg.Items[j] = lfis[j];
                    }

                    for (int j = 0; j < lfg.Items.Length; j++)
                    {
                        // Only rows whose Reference differs after sorting are written: references
                        // 30, 10, 20 sort to 10, 20, 30, every row differs, so all three are
                        // rewritten.
                        if (mLineFitData.LineFitGeos[i].Items[j].Reference != lfg.Items[j].Reference)
                        {
                            // Row j of angle i uses code 40 + 2j + (i+1)*100 and the next one; row
                            // 2 of angle index 0 gives 144 and 145.
                            int varCode = cFitTableOffset + j * 2 + offset;

                            if (SetFlash(varCode++, lfg.Items[j].GetMeasuredValueInDGu().ToString()))
                            {
                                // Value and Ref are copied into the bound item only after their
                                // writes succeed, and the row is renumbered j + 1.
                                mLineFitData.LineFitGeos[i].Items[j].Value = lfg.Items[j].Value;

                                if (SetFlash(varCode, lfg.Items[j].GetDeviationInDGu().ToString()))
                                {
                                    mLineFitData.LineFitGeos[i].Items[j].Ref = lfg.Items[j].Ref;
                                    mLineFitData.LineFitGeos[i].Items[j].SetNumber(j + 1);
                                }
                                else
                                {
                                    MessageBox.Show(cErrorNoDeviceReponse);
                                    break;
                                }
                            }
                            else
                            {
                                MessageBox.Show(cErrorNoDeviceReponse);
                                break;
                            }
                        }
                    }

                    DataGridView dgv = GetDataGridView(i);
                    dgv.Invalidate();
                }
            }

            ExitWaitStopPolling();
        }

        private void buttonClose_Click(object sender, EventArgs e)
        {
            // Stops polling and input and waits one timer due time (50 ms) before closing; a
            // callback scheduled before this finds IsPollingAllowed false and does not re-arm.
            IsPollingAllowed = false;
            SetEnable(false);
            Thread.Sleep(cTimerDueTime);
            Close();
        }

        private void dataGridViewEnables_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            EnterWaitStopPolling();

            LineFitData.LineFitGeo lfg = dataGridViewEnables.Rows[e.RowIndex].DataBoundItem as LineFitData.LineFitGeo;
            // The row index is the angle index: row 0 writes codes 138 and 139 with the geo's
            // Enabled and Length, and Length only if the Enabled write succeeds.
            int varCode = cFitOffset + (e.RowIndex + 1) * cAngleOffset;

            if (SetFlash(varCode++, lfg.Enabled.ToString()))
            {
                if (!SetFlash(varCode, lfg.Length.ToString()))
                {
                    MessageBox.Show(cErrorNoDeviceReponse);
                }
            }

            buttonEnable.Text = GetTextButtonEnable(mLineFitData);

            ExitWaitStopPolling();
        }

        private void dataGridViewValues1_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            EnterWaitStopPolling();

            // Edits happen on the visible page, so SelectedIndex gives the angle index that
            // belongs to this grid.
            SetCellEndEdit(dataGridViewValues1.Rows[e.RowIndex].DataBoundItem as LineFitData.LineFitItem, tabControl.SelectedIndex, e.RowIndex);

            ExitWaitStopPolling();
        }

        private void dataGridViewValues2_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            EnterWaitStopPolling();

            SetCellEndEdit(dataGridViewValues2.Rows[e.RowIndex].DataBoundItem as LineFitData.LineFitItem, tabControl.SelectedIndex, e.RowIndex);

            ExitWaitStopPolling();
        }

        private void dataGridViewValues3_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            EnterWaitStopPolling();

            SetCellEndEdit(dataGridViewValues3.Rows[e.RowIndex].DataBoundItem as LineFitData.LineFitItem, tabControl.SelectedIndex, e.RowIndex);

            ExitWaitStopPolling();
        }

        private void checkBoxAll_CheckedChanged(object sender, EventArgs e)
        {
            // Persists the choice immediately, so the next opening of the form starts with it.
            GlobalAppSettings.IsFitAllAngles = checkBoxAll.Checked;
            GlobalAppSettings.SaveData();
        }

        private void checkBoxHopping_CheckedChanged(object sender, EventArgs e)
        {
            GlobalAppSettings.IsFitRowHopping = checkBoxHopping.Checked;
            GlobalAppSettings.SaveData();
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Ctrl+M queues Measure on the UI thread with BeginInvoke, without
            // buttonMeasure_Click's mLock and mIsMeasureReleased checks; the key still passes on
            // to the base handler.
            if (keyData == (Keys.M | Keys.Control))
            {
                BeginInvoke((Action)(() => { Measure(); }));
            }

            return base.ProcessCmdKey(ref msg, keyData);
        }
    }
}
