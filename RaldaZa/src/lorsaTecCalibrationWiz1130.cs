/*
 * Runs a two-step calibration dialog for up to three measuring angles of the active head. On load,
 * the head's values are copied into a backup head and scaled into the display unit. The first tab
 * lets the user edit one standard value per used angle, and each edit is written into that backup.
 * The Next button drives a step counter: the first press sends each used angle's standard,
 * converted back to the device unit, to the communication object and shows the returned deviation
 * against the angle's tolerance. The second press asks the device to accept, copies the standards
 * into the live head and closes with OK; a rejected calibration resets the counter so the next
 * press retries it.
 */
#region Using Directives

using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

using Infragistics.Win.UltraWinTabControl;

using ZenviNex;
using DordaVik;

#endregion Using Directives

namespace RaldaZa
{
	/// <summary>
	/// Calibration wiz for the 1131 series.
	/// </summary>
    public partial class lorsaTecCalibrationWiz1130 : Form
    {
        private const string ClassCode = "201";
        /// <summary>
        /// Result text format: the standard value with one decimal, a space, then the active unit
        /// name.
        /// </summary>
        private const string cFormatCalStand = "{0} {1}";
        private const string cFailedMark = "X";
		/// <summary>Caption's check mark representation.</summary>
        private readonly string cCheckMark = System.Char.ConvertFromUtf32(0x2713);

        /// <summary>
        /// Wizard position, raised by each Next press: 1 runs the calibration, 2 accepts and
        /// closes, and any other value closes with Cancel.
        /// </summary>
        private int m_iWizzStep;
        /// <summary>Angle values to percent representation.</summary>
        private double[] mGuToPercent;
        /// <summary>Angle values to gloss representation.</summary>
        private double[] mPercentToGu;

        private lorsaTecCulture m_cCulture;
        private lorsaTecMsrManager m_cMsrMng;
        private lorsaTecCalManager m_cCalMng;
        private lorsaTecCommunication m_cUSBComm;

        /// <summary>
        /// Live head taken from ZEUtility; its standard values change only in AcceptClib, for
        /// angles the device accepted.
        /// </summary>
        private lorsaTecHead m_cHead;
        /// <summary>
        /// Working copy that the wizard edits, holding standards in the display unit; it is filled
        /// from the live head on load.
        /// </summary>
        private lorsaTecHead m_cBackupHead;

        private DordaVik.lorsaTecExceptionHandler mobjExceptionHandler;

        #region Constructor
        /// <summary>
		/// Construtor for td/or 1131 device.
		/// </summary>
        public lorsaTecCalibrationWiz1130()
        {
            // Created before InitializeComponent because the ValueChanged handlers wired there
            // write into this object.
            m_cBackupHead = new lorsaTecHead();
            InitializeComponent();

            m_cCulture = ZEUtility.GlobalCulture;
            m_cMsrMng = ZEUtility.GlobalMeasureManager;
            m_cCalMng = new lorsaTecCalManager();
            m_cUSBComm = ZEUtility.GlobalCommunication;

            m_cHead = ZEUtility.GlobalHeads.ActiveHead;
            mobjExceptionHandler = ZEUtility.GlobalExceptionHandler;

            // Per-angle factors from the device unit to the display unit; when no conversion is
            // active, every factor is 1. For example, a Cal2StandValue of 2.0 turns a stored 45.3
            // into 90.6 on screen.
            mGuToPercent = SuppressHelper.Instance.IsConvertion ? new double[] { m_cHead.A1.Cal2StandValue, m_cHead.A2.Cal2StandValue, m_cHead.A3.Cal2StandValue } : new double[] { 1.0f, 1.0f, 1.0f };
            // Reciprocals used to convert back, so a factor of 2.0 gives 0.5 and the 90.6 shown
            // returns to 45.3.
            mPercentToGu = new double[] { 1.0 / mGuToPercent[0], 1.0 / mGuToPercent[1], 1.0 / mGuToPercent[2] };
            // Runs after InitializeComponent, since it writes captions into the controls built
            // there.
            SetCulture();
        }
        #endregion Constructor

        #region Event
        /// <summary>
        /// Window load.
        /// </summary>
        private void lorsaTecCalibrationWiz_Load(object sender, EventArgs e)
        {
            // The angle bit mask is copied first because IsUsed reads it from the backup, not from
            // the live head.
            m_cBackupHead.AnglesBin = m_cHead.AnglesBin;

            m_cBackupHead.A1.CopyValues(m_cHead.A1);
            m_cBackupHead.A2.CopyValues(m_cHead.A2);
            m_cBackupHead.A3.CopyValues(m_cHead.A3);

            // Converted and rounded to one decimal to match the editor mask nnnn.n; for example,
            // 45.27 with factor 1 becomes 45.3.
            m_cBackupHead.A1.CalStandValue = System.Math.Round(m_cBackupHead.A1.CalStandValue * mGuToPercent[0], 1);	//normalize to 1131
            m_cBackupHead.A2.CalStandValue = System.Math.Round(m_cBackupHead.A2.CalStandValue * mGuToPercent[1], 1);	//normalize to 1131
            m_cBackupHead.A3.CalStandValue = System.Math.Round(m_cBackupHead.A3.CalStandValue * mGuToPercent[2], 1);	//normalize to 1131

            // Start at step 0 so the first Next press moves to step 1 and runs the calibration.
            m_iWizzStep = 0;
            SetTabStart(m_iWizzStep);
        }
        #endregion Event

        #region Functions
		/// <summary>to set the captions.</summary>
        private void SetCulture()
        {
            this.Text = m_cCulture.GetText("lbl_201000", "Calibration Wizard");
            btnNext.Text = m_cCulture.GetText("lbl_201016", "Calibrate");	// Calibrate
            btnCancel.Text = m_cCulture.GetText("lbl_201005", "Cancel");
            lblHint.Text = m_cCulture.GetText("lbl_201018", "Please set the values according to the working standard or to the used calibration plate.");
        }
		/// <summary>to advance measuring step.</summary>
        private void SetNextTab()
        {
            // The counter is raised before the switch, so case 0 is reached only if it was -1
            // before the press.
            m_iWizzStep++;

            switch (m_iWizzStep)
            {
                case 0:
                    SetTabStart(m_iWizzStep);
                    break;
                case 1:
                    SetTabCalib(m_iWizzStep);
                    break;
                case 2:
                    AcceptClib();
                    break;
                default:
                    CloseForm();
                    break;
            }
        }
        //========================================================================================
        /// <summary>
        /// //-- Set Tab for start condition
        /// </summary>
        private void SetTabStart(int index)
        {
            this.Cursor = Cursors.WaitCursor;

            // Each angle row is shown only when its bit is set in the backup's mask; hidden rows
            // keep their old values.
            lblStandA1Val.Visible = ctlStandA1Val.Visible = lblStandA1Unit.Visible = IsUsed(0);
            if (lblStandA1Val.Visible)
            {
                lblStandA1Val.Text = m_cBackupHead.A1.AngleName;
                ctlStandA1Val.Value = m_cBackupHead.A1.CalStandValue;
                lblStandA1Unit.Text = SuppressHelper.Instance.ActiveUnit;
            }

            lblStandA2Val.Visible = ctlStandA2Val.Visible = lblStandA2Unit.Visible = IsUsed(1);
            if (lblStandA2Val.Visible)
            {
                lblStandA2Val.Text = m_cBackupHead.A2.AngleName;
                ctlStandA2Val.Value = m_cBackupHead.A2.CalStandValue;
                lblStandA2Unit.Text = SuppressHelper.Instance.ActiveUnit;
            }

            lblStandA3Val.Visible = ctlStandA3Val.Visible = lblStandA3Unit.Visible = IsUsed(2);
            if (lblStandA3Val.Visible)
            {
                lblStandA3Val.Text = m_cBackupHead.A3.AngleName;
                ctlStandA3Val.Value = m_cBackupHead.A3.CalStandValue;
                lblStandA3Unit.Text = SuppressHelper.Instance.ActiveUnit;
            }

            lblTitle.Text = m_cCulture.GetText("inf_201005", "");
            lblExplication.Text = m_cCulture.GetText("inf_201009", "");
            btnNext.Text = m_cCulture.GetText("lbl_201016", "Calibrate");	// Calibrate
            btnNext.Focus();

            tabWizzard.SelectedTab = tabWizzard.Tabs[index];
            this.Cursor = Cursors.Default;
        }
		/// <summary>
        /// //-- Set Tab for start calibration
		/// </summary>
        private void SetTabCalib(int index)
        {
            // insin is the index of the status field in the device reply, where "1" means success;
            // calNumber is passed unchanged as the calibration number.
            int insin = 2;
            int calNumber = 1;
            this.Cursor = Cursors.WaitCursor;

            // Standards are converted back to the device unit, narrowed to float and formatted
            // with the invariant culture; with a factor of 0.5, 90.6 is sent as "45.3".
            string[] cals = new string[] { ((float)(m_cBackupHead.A1.CalStandValue * mPercentToGu[0])).ToString(lorsaTecCulture.cCultureInfoInvariant), 
				((float)(m_cBackupHead.A2.CalStandValue * mPercentToGu[1])).ToString(lorsaTecCulture.cCultureInfoInvariant), ((float)(m_cBackupHead.A3.CalStandValue * mPercentToGu[2])).ToString(lorsaTecCulture.cCultureInfoInvariant)};
            // NegativeInfinity marks an angle that was not calibrated and later hides its result
            // row, while NaN marks a reply that could not be parsed.
            double[] devsInPercent = new double[] { double.NegativeInfinity, double.NegativeInfinity, double.NegativeInfinity };

			bool hasError = false;
			for (int i = 0; i < 3; i++)
			{
                // The loop stops at the first unused angle, so with a mask of 0b101 only A1 is
                // sent and A3 is skipped.
                if (!IsUsed(i))
                    break;

				// The first argument selects one angle by bit: 1, 2 or 4.
				string[] results = m_cUSBComm.AdvancedUserCalibration(1 << i, calNumber, cals[i]);
				if (results[insin] == "1")
				{
					devsInPercent[i] = GetDevInPercent(results[3]);
				}
				else
				{
					// Stops at the first rejection; any angles before it have already been sent to
					// the device.
					hasError = true;
					break;
				}
			}

            // On a rejection the counter is set back to 0 below, so the start tab stays visible
            // and the next press (counter 1) repeats the calibration.
            if(!hasError)
            {
                //-- Get deviations
                lblStandA1ValRes.Visible = lblValA1Res.Visible = lblDevA1Res.Visible = pictureBoxA1Res.Visible = !double.IsNegativeInfinity(devsInPercent[0]);
                if (lblStandA1ValRes.Visible)
                {
                    double devPercent = devsInPercent[0];
                    lblStandA1ValRes.Text = m_cBackupHead.A1.AngleName;
                    lblValA1Res.Text = string.Format(cFormatCalStand, m_cBackupHead.A1.CalStandValue.ToString("F1"), SuppressHelper.Instance.ActiveUnit);
                    lblDevA1Res.Text = !double.IsNaN(devPercent) ? devPercent.ToString() + "%" : "-";
                    // The check passes when the deviation magnitude is within the tolerance
                    // magnitude; for example, 0.4 against 0.5 shows the check mark, while -0.7 or
                    // NaN shows the failed image.
                    bool isOK = !double.IsNaN(devPercent) && System.Math.Abs(devPercent) <= System.Math.Abs(m_cBackupHead.A1.CalTolerance);
                    pictureBoxA1Res.Image = isOK ? RaldaZaResources.checkmark : RaldaZaResources.failed;
                }

                lblStandA2ValRes.Visible = lblValA2Res.Visible = lblDevA2Res.Visible = pictureBoxA2Res.Visible = !double.IsNegativeInfinity(devsInPercent[1]);
                if (lblStandA2ValRes.Visible)
                {
                    double devPercent = devsInPercent[1];
                    lblStandA2ValRes.Text = m_cBackupHead.A2.AngleName;
                    lblValA2Res.Text = string.Format(cFormatCalStand, m_cBackupHead.A2.CalStandValue.ToString("F1"), SuppressHelper.Instance.ActiveUnit);
                    lblDevA2Res.Text = !double.IsNaN(devPercent) ? devPercent.ToString() + "%" : "-";
                    bool isOK = !double.IsNaN(devPercent) && System.Math.Abs(devPercent) <= System.Math.Abs(m_cBackupHead.A2.CalTolerance);
                    pictureBoxA2Res.Image = isOK ? RaldaZaResources.checkmark : RaldaZaResources.failed;
                }

                lblStandA3ValRes.Visible = lblValA3Res.Visible = lblDevA3Res.Visible = pictureBoxA3Res.Visible = !double.IsNegativeInfinity(devsInPercent[2]);
                if (lblStandA3ValRes.Visible)
                {
                    double devPercent = devsInPercent[2];
                    lblStandA3ValRes.Text = m_cBackupHead.A3.AngleName;
                    lblValA3Res.Text = string.Format(cFormatCalStand, m_cBackupHead.A3.CalStandValue.ToString("F1"), SuppressHelper.Instance.ActiveUnit);
                    lblDevA3Res.Text = !double.IsNaN(devPercent) ? devPercent.ToString() + "%" : "-";
                    bool isOK = !double.IsNaN(devPercent) && System.Math.Abs(devPercent) <= System.Math.Abs(m_cBackupHead.A3.CalTolerance);
                    pictureBoxA3Res.Image = isOK ? RaldaZaResources.checkmark : RaldaZaResources.failed;
                }

                lblTitle.Text = m_cCulture.GetText("inf_201012", "");
                lblExplication.Text = m_cCulture.GetText("inf_201011", "");
                btnNext.Text = m_cCulture.GetText("lbl_201017", "Accept");
                btnNext.Focus();
                tabWizzard.SelectedTab = tabWizzard.Tabs[index];
            }
			else //-- If break, reset the device
                m_iWizzStep = 0;

            this.Cursor = Cursors.Default;
        }
		/// <summary>
        /// Fecho da janela
		/// </summary>
        private void AcceptClib()
        {
            this.Cursor = Cursors.WaitCursor;

			int errorCount = 0;
			int okCount = 0;
			for (int i = 0; i < 3; i++)
			{
				if (!IsUsed(i)) break;

				// The same status field (index 2, value "1") tells whether the device accepted
				// this angle.
				string[] results = m_cUSBComm.AcceptUserCalibration(1 << i, true);
				if (results[2] == "1")
				{
					switch (i)
					{
						// The display-unit standard is converted back before it is stored in the
						// live head; for example, 90.6 × 0.5 gives 45.3.
						case 0: m_cHead.A1.CalStandValue = m_cBackupHead.A1.CalStandValue * mPercentToGu[0]; break;
						case 1: m_cHead.A2.CalStandValue = m_cBackupHead.A2.CalStandValue * mPercentToGu[1]; break;
						case 2: m_cHead.A3.CalStandValue = m_cBackupHead.A3.CalStandValue * mPercentToGu[2]; break;
					}
					okCount++;
				}
				// This counter rises on every attempted angle, not only on failures, so it equals
				// the number of attempts.
				errorCount++;
            }

            // Because errorCount counts every attempt, the condition holds when every attempted
            // angle was accepted, or when none was attempted. For example, two accepted out of
            // three gives 2 >= 3, which is false.
            if (SuppressHelper.Instance.IsPercentToGu && okCount >= errorCount)	// If all calibrations were accepted.
            {
                SuppressHelper.Instance.ResetUnitPercentToGu(m_cUSBComm);
            }

            // The close is posted rather than run directly, so it happens after this handler has
            // reset the cursor. The result is OK whatever the per-angle replies were.
            this.BeginInvoke(new Action(() => { this.DialogResult = DialogResult.OK; this.Close(); }));

            this.Cursor = Cursors.Default;
        }
		/// <summary>Cancelclickcheck.</summary>
        private void CloseForm()
        {
            DialogResult = DialogResult.Cancel;
            Close();

        }
        //========================================================================================

        #region Helpers
		/// <summary>is the angle used?</summary>
        private bool IsUsed(int index)
        {
            // Bit test on the backup mask; with AnglesBin 3, indexes 0 and 1 are used and index 2
            // is not.
            int bit = 1 << index;
            return (m_cBackupHead.AnglesBin & bit) == bit;
        }
		/// <summary>Get deviations.</summary>
        private double GetDevInPercent(string data)
        {
            // A null or empty reply keeps NaN, which the result tab shows as "-" and counts as
            // failed.
            double dev = Double.NaN;

            if (!string.IsNullOrEmpty(data))
            {
                if (double.TryParse(data, NumberStyles.Any, lorsaTecCulture.cNumberFormatInfo, out dev))
                {
                    // The raw value is scaled down by 10000 and rounded to one decimal; for
                    // example, "12345" becomes 1.2.
                    dev = System.Math.Round(dev / 10000, 1);
                }
                else
                {
                    // Needed because TryParse sets the out value to 0 on failure, which would
                    // otherwise pass as a perfect deviation.
                    dev = Double.NaN;
                }
            }

            return dev;
        }
        #endregion Helpers

        #endregion Functions

        #region Value changing events

        private void ctlStandA1Val_ValueChanged(object sender, EventArgs e)
        {
            // A cleared editor reports DBNull; Next is then disabled, and the backup keeps its
            // previous value.
            if (ctlStandA1Val.Value.GetType() != typeof(System.DBNull))
            {
                m_cBackupHead.A1.CalStandValue = Convert.ToDouble(ctlStandA1Val.Value);
                btnNext.Enabled = true;
            }
            else
            {
                btnNext.Enabled = false;
            }
        }
        private void ctlStandA2Val_ValueChanged(object sender, EventArgs e)
        {
            if (ctlStandA2Val.Value.GetType() != typeof(System.DBNull))
            {
                m_cBackupHead.A2.CalStandValue = Convert.ToDouble(ctlStandA2Val.Value);
                btnNext.Enabled = true;
            }
            else
            {
                btnNext.Enabled = false;
            }
        }
        private void ctlStandA3Val_ValueChanged(object sender, EventArgs e)
        {
            if (ctlStandA3Val.Value.GetType() != typeof(System.DBNull))
            {
                m_cBackupHead.A3.CalStandValue = Convert.ToDouble(ctlStandA3Val.Value);
                btnNext.Enabled = true;
            }
            else
            {
                btnNext.Enabled = false;
            }
        }

        #endregion Value changing events

        #region button events

        /// <summary>
        /// The button also carries DialogResult.Cancel, and CloseForm sets the same result before
        /// closing.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            CloseForm();
        }
        /// <summary>
        /// The click handler only advances the step machine; all work per step happens in
        /// SetNextTab.
        /// </summary>
        private void btnNext_Click(object sender, EventArgs e)
        {
            SetNextTab();
        }
        #endregion button events
    }
}
