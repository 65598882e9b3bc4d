/*
 * Runs a two-step calibration wizard over the active head's used angles, with m_iWizzStep counting
 * Next clicks. Load reloads each used angle's calibration into the head and then copies the head
 * into m_cBackupHead. That copy supplies the standard values shown and the data for any restore.
 * The first Next calibrates each used angle on the entered value, filling m_arCalControl and
 * m_arCalResult. The second Next writes the results that are within tolerance and restores the
 * rest. Closing without OK restores every angle that has a stored result, so cancelling after
 * calibrating brings back the old calibration.
 */
#region Using Directives

using System;
using System.Drawing;
using System.Windows.Forms;

using Infragistics.Win.UltraWinTabControl;

using ZenviNex;
using DordaVik;

#endregion Using Directives

namespace RaldaZa
{
	/// <summary>
	/// User calibration wizard for the 1110 and 1120 series: the working standard values are
	/// entered, every used angle is calibrated on them, and the result is kept or undone.
	/// </summary>
    public class lorsaTecCalibrationWiz : Form
    {
        private const string ClassCode = "201";
        /// <summary>
        /// Used nested in Calibrate to build "name value unit" with single spaces.
        /// </summary>
        private const string cFormatCalStand = "{0} {1}";

        /// <summary>
        /// Wizard position: 0 on the value tab, raised once per Next click in SetNextTab; 1
        /// calibrates, 2 accepts, anything higher closes as cancelled.
        /// </summary>
        private int m_iWizzStep;
        /// <summary>
        /// Calibration control data as lorsaTecCalManager reads it: slots 1 to 3 tell the standard
        /// of each angle ("Factory" or the second standard), slots 4 to 6 its value in tenths of GU.
        /// </summary>
        private string[] m_arCalControl;
        /// <summary>Calibration result per angle (1 to 3); null for an angle not calibrated.</summary>
        private string[][] m_arCalResult;

        private lorsaTecCulture m_cCulture;
        private lorsaTecCalManager m_cCalMng;
        private lorsaTecCommunication m_cUSBComm;

        /// <summary>
        /// The live active head; its AnglesBin decides through IsUsed which angle rows appear, and
        /// its angle names go into the failure message.
        /// </summary>
        private lorsaTecHead m_cHead;
        /// <summary>
        /// Snapshot of the head's angles taken at load; it gives the standard values shown, the
        /// standard choice in Calibrate and the data passed to RestoreFlashData.
        /// </summary>
        private lorsaTecHead m_cBackupHead;

        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label lblTitle;
        private System.Windows.Forms.Label lblExplication;
        private Infragistics.Win.UltraWinTabControl.UltraTabControl tabWizzard;
        private Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage ultraTabSharedControlsPage1;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl1;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl2;
        private System.Windows.Forms.Label lblStandA1Val;
        private System.Windows.Forms.Label lblStandA2Val;
        private System.Windows.Forms.Label lblStandA3Val;
        private Infragistics.Win.UltraWinMaskedEdit.UltraMaskedEdit ctlStandA1Val;
        private Infragistics.Win.UltraWinMaskedEdit.UltraMaskedEdit ctlStandA2Val;
        private Infragistics.Win.UltraWinMaskedEdit.UltraMaskedEdit ctlStandA3Val;
        private System.Windows.Forms.Label lblStandA1Unit;
        private System.Windows.Forms.Label lblStandA2Unit;
        private System.Windows.Forms.Label lblStandA3Unit;
        private Infragistics.Win.Misc.UltraLabel lblHint;
        private System.Windows.Forms.Label lblStandA1ValRes;
        private System.Windows.Forms.Label lblStandA2ValRes;
        private System.Windows.Forms.Label lblStandA3ValRes;
        private System.Windows.Forms.Label lblDevA1Res;
        private System.Windows.Forms.Label lblDevA2Res;
        private System.Windows.Forms.Label lblDevA3Res;
        private System.Windows.Forms.PictureBox pictureBoxA1Res;
        private System.Windows.Forms.PictureBox pictureBoxA2Res;
        private System.Windows.Forms.PictureBox pictureBoxA3Res;
        private System.Windows.Forms.Panel panel2;
        private Infragistics.Win.Misc.UltraButton btnNext;
        private Infragistics.Win.Misc.UltraButton btnCancel;
        private System.ComponentModel.IContainer components = null;

        #region Constructor
        public lorsaTecCalibrationWiz()
        {
            // Created before Load runs so its angles can receive the copy taken there.
            m_cBackupHead = new lorsaTecHead();
            InitializeComponent();

            m_cCulture = ZEUtility.GlobalCulture;
            m_cCalMng = new lorsaTecCalManager();
            m_cUSBComm = ZEUtility.GlobalCommunication;
            // The active head is taken once here, so every later bit test uses this same head
            // object.
            m_cHead = ZEUtility.GlobalHeads.ActiveHead;

            // Slot 0 holds a label only; slots stay at Factory and 0 until Calibrate overwrites
            // the pair for an angle it runs.
            m_arCalControl = new string[] { "Calibration control data", "Factory", "Factory", "Factory", "0", "0", "0" };
            // Four slots so the angle numbers 1 to 3 index directly; slot 0 is never set.
            m_arCalResult = new string[4][];
            // Runs after InitializeComponent because it writes to controls that only exist from
            // then on.
            SetCulture();
        }
        #endregion Constructor

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Lays out the value tab and the results tab. The value tab has three masked editors
        /// taking up to four digits and one decimal, each wired to ctlStandVal_ValueChanged. The
        /// results tab shows a name, deviation and icon per angle. Next is the form's accept
        /// button.
        /// </summary>
        private void InitializeComponent()
        {
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab1 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab2 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            this.panel1 = new System.Windows.Forms.Panel();
            this.lblExplication = new System.Windows.Forms.Label();
            this.lblTitle = new System.Windows.Forms.Label();
            this.tabWizzard = new Infragistics.Win.UltraWinTabControl.UltraTabControl();
            this.ultraTabSharedControlsPage1 = new Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage();
            this.ultraTabPageControl1 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.ultraTabPageControl2 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.lblStandA1Val = new System.Windows.Forms.Label();
            this.lblStandA2Val = new System.Windows.Forms.Label();
            this.lblStandA3Val = new System.Windows.Forms.Label();
            this.ctlStandA1Val = new Infragistics.Win.UltraWinMaskedEdit.UltraMaskedEdit();
            this.ctlStandA2Val = new Infragistics.Win.UltraWinMaskedEdit.UltraMaskedEdit();
            this.ctlStandA3Val = new Infragistics.Win.UltraWinMaskedEdit.UltraMaskedEdit();
            this.lblStandA1Unit = new System.Windows.Forms.Label();
            this.lblStandA2Unit = new System.Windows.Forms.Label();
            this.lblStandA3Unit = new System.Windows.Forms.Label();
            this.lblHint = new Infragistics.Win.Misc.UltraLabel();
            this.lblStandA1ValRes = new System.Windows.Forms.Label();
            this.lblStandA2ValRes = new System.Windows.Forms.Label();
            this.lblStandA3ValRes = new System.Windows.Forms.Label();
            this.lblDevA1Res = new System.Windows.Forms.Label();
            this.lblDevA2Res = new System.Windows.Forms.Label();
            this.lblDevA3Res = new System.Windows.Forms.Label();
            this.pictureBoxA1Res = new System.Windows.Forms.PictureBox();
            this.pictureBoxA2Res = new System.Windows.Forms.PictureBox();
            this.pictureBoxA3Res = new System.Windows.Forms.PictureBox();
            this.panel2 = new System.Windows.Forms.Panel();
            this.btnNext = new Infragistics.Win.Misc.UltraButton();
            this.btnCancel = new Infragistics.Win.Misc.UltraButton();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tabWizzard)).BeginInit();
            this.tabWizzard.SuspendLayout();
            this.ultraTabPageControl1.SuspendLayout();
            this.ultraTabPageControl2.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.White;
            this.panel1.Controls.Add(this.lblExplication);
            this.panel1.Controls.Add(this.lblTitle);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(482, 56);
            this.panel1.TabIndex = 0;
            // 
            // lblExplication
            // 
            this.lblExplication.BackColor = System.Drawing.Color.Transparent;
            this.lblExplication.Location = new System.Drawing.Point(8, 16);
            this.lblExplication.Name = "lblExplication";
            this.lblExplication.Size = new System.Drawing.Size(466, 32);
            this.lblExplication.TabIndex = 1;
            this.lblExplication.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblTitle
            // 
            this.lblTitle.BackColor = System.Drawing.SystemColors.AppWorkspace;
            this.lblTitle.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTitle.Location = new System.Drawing.Point(0, 0);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(482, 16);
            this.lblTitle.TabIndex = 0;
            // 
            // ultraTabPageControl1
            // 
            this.ultraTabPageControl1.Controls.Add(this.lblStandA1Val);
            this.ultraTabPageControl1.Controls.Add(this.lblStandA2Val);
            this.ultraTabPageControl1.Controls.Add(this.lblStandA3Val);
            this.ultraTabPageControl1.Controls.Add(this.ctlStandA1Val);
            this.ultraTabPageControl1.Controls.Add(this.ctlStandA2Val);
            this.ultraTabPageControl1.Controls.Add(this.ctlStandA3Val);
            this.ultraTabPageControl1.Controls.Add(this.lblStandA1Unit);
            this.ultraTabPageControl1.Controls.Add(this.lblStandA2Unit);
            this.ultraTabPageControl1.Controls.Add(this.lblStandA3Unit);
            this.ultraTabPageControl1.Controls.Add(this.lblHint);
            this.ultraTabPageControl1.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabPageControl1.Name = "ultraTabPageControl1";
            this.ultraTabPageControl1.Size = new System.Drawing.Size(470, 225);
            // 
            // lblStandA1Val
            // 
            this.lblStandA1Val.Location = new System.Drawing.Point(145, 53);
            this.lblStandA1Val.Name = "lblStandA1Val";
            this.lblStandA1Val.Size = new System.Drawing.Size(65, 15);
            this.lblStandA1Val.TabIndex = 2;
            // 
            // lblStandA2Val
            // 
            this.lblStandA2Val.Location = new System.Drawing.Point(145, 90);
            this.lblStandA2Val.Name = "lblStandA2Val";
            this.lblStandA2Val.Size = new System.Drawing.Size(65, 15);
            this.lblStandA2Val.TabIndex = 4;
            // 
            // lblStandA3Val
            // 
            this.lblStandA3Val.Location = new System.Drawing.Point(145, 128);
            this.lblStandA3Val.Name = "lblStandA3Val";
            this.lblStandA3Val.Size = new System.Drawing.Size(65, 15);
            this.lblStandA3Val.TabIndex = 6;
            // 
            // ctlStandA1Val
            // 
            this.ctlStandA1Val.EditAs = Infragistics.Win.UltraWinMaskedEdit.EditAsType.Double;
            this.ctlStandA1Val.InputMask = "nnnn.n";
            this.ctlStandA1Val.Location = new System.Drawing.Point(215, 50);
            this.ctlStandA1Val.Name = "ctlStandA1Val";
            this.ctlStandA1Val.PromptChar = ' ';
            this.ctlStandA1Val.Size = new System.Drawing.Size(60, 20);
            this.ctlStandA1Val.TabIndex = 40;
            this.ctlStandA1Val.ValueChanged += new System.EventHandler(this.ctlStandVal_ValueChanged);
            // 
            // ctlStandA2Val
            // 
            this.ctlStandA2Val.EditAs = Infragistics.Win.UltraWinMaskedEdit.EditAsType.Double;
            this.ctlStandA2Val.InputMask = "nnnn.n";
            this.ctlStandA2Val.Location = new System.Drawing.Point(215, 87);
            this.ctlStandA2Val.Name = "ctlStandA2Val";
            this.ctlStandA2Val.PromptChar = ' ';
            this.ctlStandA2Val.Size = new System.Drawing.Size(60, 20);
            this.ctlStandA2Val.TabIndex = 50;
            this.ctlStandA2Val.ValueChanged += new System.EventHandler(this.ctlStandVal_ValueChanged);
            // 
            // ctlStandA3Val
            // 
            this.ctlStandA3Val.EditAs = Infragistics.Win.UltraWinMaskedEdit.EditAsType.Double;
            this.ctlStandA3Val.InputMask = "nnnn.n";
            this.ctlStandA3Val.Location = new System.Drawing.Point(215, 125);
            this.ctlStandA3Val.Name = "ctlStandA3Val";
            this.ctlStandA3Val.PromptChar = ' ';
            this.ctlStandA3Val.Size = new System.Drawing.Size(60, 20);
            this.ctlStandA3Val.TabIndex = 60;
            this.ctlStandA3Val.ValueChanged += new System.EventHandler(this.ctlStandVal_ValueChanged);
            // 
            // lblStandA1Unit
            // 
            this.lblStandA1Unit.Location = new System.Drawing.Point(280, 53);
            this.lblStandA1Unit.Name = "lblStandA1Unit";
            this.lblStandA1Unit.Size = new System.Drawing.Size(55, 15);
            this.lblStandA1Unit.TabIndex = 61;
            // 
            // lblStandA2Unit
            // 
            this.lblStandA2Unit.Location = new System.Drawing.Point(280, 90);
            this.lblStandA2Unit.Name = "lblStandA2Unit";
            this.lblStandA2Unit.Size = new System.Drawing.Size(55, 15);
            this.lblStandA2Unit.TabIndex = 62;
            // 
            // lblStandA3Unit
            // 
            this.lblStandA3Unit.Location = new System.Drawing.Point(280, 128);
            this.lblStandA3Unit.Name = "lblStandA3Unit";
            this.lblStandA3Unit.Size = new System.Drawing.Size(55, 15);
            this.lblStandA3Unit.TabIndex = 63;
            // 
            // lblHint
            // 
            this.lblHint.Location = new System.Drawing.Point(130, 180);
            this.lblHint.Name = "lblHint";
            this.lblHint.Size = new System.Drawing.Size(335, 35);
            this.lblHint.TabIndex = 64;
            // 
            // ultraTabPageControl2
            // 
            this.ultraTabPageControl2.Controls.Add(this.lblStandA1ValRes);
            this.ultraTabPageControl2.Controls.Add(this.lblStandA2ValRes);
            this.ultraTabPageControl2.Controls.Add(this.lblStandA3ValRes);
            this.ultraTabPageControl2.Controls.Add(this.lblDevA1Res);
            this.ultraTabPageControl2.Controls.Add(this.lblDevA2Res);
            this.ultraTabPageControl2.Controls.Add(this.lblDevA3Res);
            this.ultraTabPageControl2.Controls.Add(this.pictureBoxA1Res);
            this.ultraTabPageControl2.Controls.Add(this.pictureBoxA2Res);
            this.ultraTabPageControl2.Controls.Add(this.pictureBoxA3Res);
            this.ultraTabPageControl2.Location = new System.Drawing.Point(0, 0);
            this.ultraTabPageControl2.Name = "ultraTabPageControl2";
            this.ultraTabPageControl2.Size = new System.Drawing.Size(470, 225);
            // 
            // lblStandA1ValRes
            // 
            this.lblStandA1ValRes.Location = new System.Drawing.Point(145, 53);
            this.lblStandA1ValRes.Name = "lblStandA1ValRes";
            this.lblStandA1ValRes.Size = new System.Drawing.Size(150, 15);
            this.lblStandA1ValRes.TabIndex = 3;
            // 
            // lblStandA2ValRes
            // 
            this.lblStandA2ValRes.Location = new System.Drawing.Point(145, 90);
            this.lblStandA2ValRes.Name = "lblStandA2ValRes";
            this.lblStandA2ValRes.Size = new System.Drawing.Size(150, 15);
            this.lblStandA2ValRes.TabIndex = 4;
            // 
            // lblStandA3ValRes
            // 
            this.lblStandA3ValRes.Location = new System.Drawing.Point(145, 128);
            this.lblStandA3ValRes.Name = "lblStandA3ValRes";
            this.lblStandA3ValRes.Size = new System.Drawing.Size(150, 15);
            this.lblStandA3ValRes.TabIndex = 5;
            // 
            // lblDevA1Res
            // 
            this.lblDevA1Res.Location = new System.Drawing.Point(300, 53);
            this.lblDevA1Res.Name = "lblDevA1Res";
            this.lblDevA1Res.Size = new System.Drawing.Size(55, 15);
            this.lblDevA1Res.TabIndex = 9;
            this.lblDevA1Res.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lblDevA2Res
            // 
            this.lblDevA2Res.Location = new System.Drawing.Point(300, 90);
            this.lblDevA2Res.Name = "lblDevA2Res";
            this.lblDevA2Res.Size = new System.Drawing.Size(55, 15);
            this.lblDevA2Res.TabIndex = 10;
            this.lblDevA2Res.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lblDevA3Res
            // 
            this.lblDevA3Res.Location = new System.Drawing.Point(300, 128);
            this.lblDevA3Res.Name = "lblDevA3Res";
            this.lblDevA3Res.Size = new System.Drawing.Size(55, 15);
            this.lblDevA3Res.TabIndex = 11;
            this.lblDevA3Res.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // pictureBoxA1Res
            // 
            this.pictureBoxA1Res.Location = new System.Drawing.Point(365, 50);
            this.pictureBoxA1Res.Name = "pictureBoxA1Res";
            this.pictureBoxA1Res.Size = new System.Drawing.Size(23, 20);
            this.pictureBoxA1Res.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pictureBoxA1Res.TabIndex = 18;
            this.pictureBoxA1Res.TabStop = false;
            // 
            // pictureBoxA2Res
            // 
            this.pictureBoxA2Res.Location = new System.Drawing.Point(365, 87);
            this.pictureBoxA2Res.Name = "pictureBoxA2Res";
            this.pictureBoxA2Res.Size = new System.Drawing.Size(23, 20);
            this.pictureBoxA2Res.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pictureBoxA2Res.TabIndex = 19;
            this.pictureBoxA2Res.TabStop = false;
            // 
            // pictureBoxA3Res
            // 
            this.pictureBoxA3Res.Location = new System.Drawing.Point(365, 125);
            this.pictureBoxA3Res.Name = "pictureBoxA3Res";
            this.pictureBoxA3Res.Size = new System.Drawing.Size(23, 20);
            this.pictureBoxA3Res.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pictureBoxA3Res.TabIndex = 20;
            this.pictureBoxA3Res.TabStop = false;
            // 
            // tabWizzard
            // 
            this.tabWizzard.Controls.Add(this.ultraTabSharedControlsPage1);
            this.tabWizzard.Controls.Add(this.ultraTabPageControl1);
            this.tabWizzard.Controls.Add(this.ultraTabPageControl2);
            this.tabWizzard.Location = new System.Drawing.Point(5, 60);
            this.tabWizzard.Name = "tabWizzard";
            this.tabWizzard.SharedControlsPage = this.ultraTabSharedControlsPage1;
            this.tabWizzard.Size = new System.Drawing.Size(470, 225);
            this.tabWizzard.Style = Infragistics.Win.UltraWinTabControl.UltraTabControlStyle.Wizard;
            this.tabWizzard.TabIndex = 5;
            ultraTab1.TabPage = this.ultraTabPageControl1;
            ultraTab1.Text = "Standard values";
            ultraTab2.TabPage = this.ultraTabPageControl2;
            ultraTab2.Text = "Calibration";
            this.tabWizzard.Tabs.AddRange(new Infragistics.Win.UltraWinTabControl.UltraTab[] {
            ultraTab1,
            ultraTab2});
            // 
            // ultraTabSharedControlsPage1
            // 
            this.ultraTabSharedControlsPage1.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabSharedControlsPage1.Name = "ultraTabSharedControlsPage1";
            this.ultraTabSharedControlsPage1.Size = new System.Drawing.Size(470, 225);
            // 
            // btnNext
            // 
            this.btnNext.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Office2003ToolbarButton;
            this.btnNext.Location = new System.Drawing.Point(287, 8);
            this.btnNext.Name = "btnNext";
            this.btnNext.Size = new System.Drawing.Size(85, 25);
            this.btnNext.TabIndex = 10;
            this.btnNext.Text = "...";
            this.btnNext.Click += new System.EventHandler(this.btnNext_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Office2003ToolbarButton;
            this.btnCancel.Location = new System.Drawing.Point(389, 8);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(85, 25);
            this.btnCancel.TabIndex = 20;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.btnCancel);
            this.panel2.Controls.Add(this.btnNext);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel2.Location = new System.Drawing.Point(0, 290);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(482, 45);
            this.panel2.TabIndex = 0;
            // 
            // lorsaTecCalibrationWiz
            // 
            this.AcceptButton = this.btnNext;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(482, 335);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.tabWizzard);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "lorsaTecCalibrationWiz";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Calibration wizard";
            this.Load += new System.EventHandler(this.lorsaTecCalibrationWiz_Load);
            this.Closing += new System.ComponentModel.CancelEventHandler(this.lorsaTecCalibrationWiz_Closing);
            this.panel1.ResumeLayout(false);
            this.ultraTabPageControl1.ResumeLayout(false);
            this.ultraTabPageControl2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.tabWizzard)).EndInit();
            this.tabWizzard.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        #region Event
        /// <summary>
        /// Window load. The head's calibration data is read from flash first, so the backup
        /// holds what the head really has and a failed or cancelled calibration can restore it.
        /// </summary>
        private void lorsaTecCalibrationWiz_Load(object sender, EventArgs e)
        {
            // The manager takes angle numbers 1 to 3 while IsUsed takes the zero-based bit index,
            // hence angle - 1.
            for (byte angle = 1; angle <= 3; angle++)
            {
                if (IsUsed(angle - 1)) m_cCalMng.CalDataToObject(angle);
            }

            m_cBackupHead.AnglesBin = m_cHead.AnglesBin;
            m_cBackupHead.A1.CopyValues(m_cHead.A1);
            m_cBackupHead.A2.CopyValues(m_cHead.A2);
            m_cBackupHead.A3.CopyValues(m_cHead.A3);

            // The wizard always opens on the value entry tab.
            m_iWizzStep = 0;
            SetTabStart(m_iWizzStep);
        }

        /// <summary>
        /// Leaving after calibrating without accepting puts the old calibration back.
        /// </summary>
        private void lorsaTecCalibrationWiz_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Only AcceptCalib sets OK before closing, so Cancel, the window's close box and a
            // step past 2 all restore here. Only slots Calibrate filled with a non-null result are
            // restored; cancelling on the value tab restores nothing.
            if (DialogResult != DialogResult.OK)
            {
                for (byte angle = 1; angle <= 3; angle++)
                {
                    if (m_arCalResult[angle] != null)
                    {
                        m_cCalMng.RestoreFlashData(angle, m_cBackupHead);
                        m_cCalMng.CalDataToObject(angle);
                    }
                }
            }
        }
        #endregion Event

        #region Functions
		/// <summary>to set the captions.</summary>
        private void SetCulture()
        {
            this.Text = m_cCulture.GetText("lbl_201000", "Calibration Wizard");
            // Next starts as Calibrate; SetTabCalib relabels it Accept for the second click.
            btnNext.Text = m_cCulture.GetText("lbl_201016", "Calibrate");	// Calibrate
            btnCancel.Text = m_cCulture.GetText("lbl_201005", "Cancel");
            lblHint.Text = m_cCulture.GetText("lbl_201018", "Please set the values according to the working standard or to the used calibration plate.");
        }
		/// <summary>to advance measuring step.</summary>
        private void SetNextTab()
        {
            // Step 0 is the value entry tab, 1 runs calibration and shows the results, 2 accepts.
            m_iWizzStep++;

            switch (m_iWizzStep)
            {
                case 1:
                    SetTabCalib(m_iWizzStep);
                    break;
                // AcceptCalib closes the form itself, so a later click does not reach this switch.
                case 2:
                    AcceptCalib();
                    break;
                // A step past 2 closes with a Cancel result.
                default:
                    CloseForm();
                    break;
            }
        }
        /// <summary>
        /// //-- Set Tab for start condition: the standard value of each used angle in the active unit
        /// </summary>
        private void SetTabStart(int index)
        {
            // The first argument is the zero-based bit index; values come from the backup, which
            // equals the head right after load.
            SetStandLine(0, m_cBackupHead.A1, lblStandA1Val, ctlStandA1Val, lblStandA1Unit);
            SetStandLine(1, m_cBackupHead.A2, lblStandA2Val, ctlStandA2Val, lblStandA2Unit);
            SetStandLine(2, m_cBackupHead.A3, lblStandA3Val, ctlStandA3Val, lblStandA3Unit);

            lblTitle.Text = m_cCulture.GetText("inf_201005", "");
            lblExplication.Text = m_cCulture.GetText("inf_201009", "");
            btnNext.Focus();

            // Selecting the tab in code is how the wizard moves between its pages.
            tabWizzard.SelectedTab = tabWizzard.Tabs[index];
        }

        private void SetStandLine(int index, cAngle angle, Label lblName, Infragistics.Win.UltraWinMaskedEdit.UltraMaskedEdit ctlValue, Label lblUnit)
        {
            // An unused angle hides its whole row, and ctlStandVal_ValueChanged ignores its
            // editor.
            lblName.Visible = ctlValue.Visible = lblUnit.Visible = IsUsed(index);
            if (IsUsed(index))
            {
                // The standard in use is the second one when the angle was set to it.
                double stand = angle.Cal2Standard ? angle.Cal2StandValue : angle.CalStandValue;
                lblName.Text = angle.AngleName;
                // Shown in the active unit; Calibrate converts the edited value back with
                // GetValueInGu using the same index.
                ctlValue.Value = UnitHelper.Instance.GetValueFromGU(stand, index);
                lblUnit.Text = UnitHelper.Instance.ActiveUnit;
            }
        }
		/// <summary>
        /// //-- Calibrate every used angle on the entered values and show the deviations
		/// </summary>
        private void SetTabCalib(int index)
        {
            // Wait cursor while three calibrations run one after another; it is reset at the end
            // of the method.
            this.Cursor = Cursors.WaitCursor;

            // Angle numbers here are 1-based; names and the Cal2Standard choice come from the same
            // backup angles that filled the editors.
            Calibrate(1, m_cBackupHead.A1, ctlStandA1Val, lblStandA1ValRes, lblDevA1Res, pictureBoxA1Res);
            Calibrate(2, m_cBackupHead.A2, ctlStandA2Val, lblStandA2ValRes, lblDevA2Res, pictureBoxA2Res);
            Calibrate(3, m_cBackupHead.A3, ctlStandA3Val, lblStandA3ValRes, lblDevA3Res, pictureBoxA3Res);

            lblTitle.Text = m_cCulture.GetText("inf_201012", "");
            lblExplication.Text = m_cCulture.GetText("inf_201011", "");
            btnNext.Text = m_cCulture.GetText("lbl_201017", "Accept");
            btnNext.Focus();
            tabWizzard.SelectedTab = tabWizzard.Tabs[index];

            this.Cursor = Cursors.Default;
        }

        private void Calibrate(byte angleNo, cAngle angle, Infragistics.Win.UltraWinMaskedEdit.UltraMaskedEdit ctlValue, Label lblName, Label lblDev, PictureBox picture)
        {
            // Zero-based bit index for IsUsed, one below the angle number.
            int index = angleNo - 1;
            // The result row of an unused angle is hidden and its slots in m_arCalControl and
            // m_arCalResult stay untouched.
            lblName.Visible = lblDev.Visible = picture.Visible = IsUsed(index);
            if (!IsUsed(index))
                return;

            double standValue = Convert.ToDouble(ctlValue.Value);
            // The head takes the standard in tenths of GU. Example: 92.5 % at factor 1 becomes 925.
            m_arCalControl[angleNo] = angle.Cal2Standard ? "Custom" : "Factory";
            // Slot 3 + angleNo is 4, 5 or 6. Convert.ToInt32 rounds halves to even, so 1.25 GU
            // gives 12.5 and is stored as 12. Each call writes only its own pair of slots, and the
            // whole shared array goes to the manager.
            m_arCalControl[3 + angleNo] = Convert.ToInt32(10 * UnitHelper.Instance.GetValueInGu(standValue, index)).ToString();

            // The 1110 calibrates itself on the target (calibrate command); the 1120 is calibrated
            // from a zero-adjusted reading of the standard.
            string[] result;
            if (m_cUSBComm.CurrentDevice.VersionID == Codes.VersionIDs.VERSIONID_1110)
            {
                result = m_cCalMng.MakeCalibration1110(angleNo, m_arCalControl, 0, false);
            }
            else
            {
                result = m_cCalMng.MakeCalibration(angleNo, m_arCalControl, 0, false, false);
            }
            // Any non-null result, even a failed one, marks the angle for AcceptCalib and for the
            // restore on closing; a null result marks nothing.
            m_arCalResult[angleNo] = result;

            // Element 0 is "0" on success, element 1 "0" within tolerance, element 5 the deviation in percent.
            bool isDone = result != null && result[0] == "0";
            // For example, angle name A1, value 92.5 and unit U give "A1 92.5 U".
            lblName.Text = string.Format(cFormatCalStand, angle.AngleName, string.Format(cFormatCalStand, standValue.ToString("F1"), UnitHelper.Instance.ActiveUnit));
            // The deviation is shown only when the run succeeded; a null or failed result shows
            // "-".
            lblDev.Text = isDone ? result[5] + "%" : "-";
            // The checkmark needs both success and a tolerance code of "0"; every other case,
            // including a null result, shows the failed image.
            picture.Image = isDone && result[1] == "0" ? RaldaZaResources.checkmark : RaldaZaResources.failed;
        }
		/// <summary>
        /// Keeps each calibration within tolerance in the head's flash; every other calibrated
        /// angle gets its old calibration back.
		/// </summary>
        private void AcceptCalib()
        {
            this.Cursor = Cursors.WaitCursor;

            string strFailed = "";
            for (byte angle = 1; angle <= 3; angle++)
            {
                // Empty slots are unused or returned null from the calibration, so nothing needs
                // restoring for them.
                string[] result = m_arCalResult[angle];
                if (result == null)
                    continue;

                string[] update = null;
                // Only a successful run within tolerance is written. Anything else leaves update
                // null and falls into the restore below.
                if (result[0] == "0" && result[1] == "0")
                {
                    update = m_cCalMng.UpdateCalData(angle, m_arCalControl, result);
                }
                // Restores when nothing was written or UpdateCalData returned null or a non-zero
                // first code.
                if (update == null || update[0] != "0")
                {
                    m_cCalMng.RestoreFlashData(angle, m_cBackupHead);
                    // Each failed angle name is added after a space, so failures on A1 and A3 give
                    // " A1 A3" for {0} of the warning.
                    strFailed += " " + (angle == 1 ? m_cHead.A1.AngleName : angle == 2 ? m_cHead.A2.AngleName : m_cHead.A3.AngleName);
                }
                // Reloaded for every calibrated angle, kept or restored, so the head object
                // follows what was just written.
                m_cCalMng.CalDataToObject(angle);
            }

            this.Cursor = Cursors.Default;

            if (strFailed != "")
            {
                MessageBox.Show(String.Format(m_cCulture.GetText("lbl_201019", "Calibration failed for angle {0}! The previous calibration has been restored."), strFailed),
                    m_cCulture.GetText("lbl_501004", " Attention!"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }

            // OK is set before Close, so the Closing handler does not restore the angles just
            // kept.
            this.DialogResult = DialogResult.OK;
            Close();
        }
		/// <summary>Cancelclickcheck.</summary>
        private void CloseForm()
        {
            // A Cancel result makes the Closing handler restore every angle calibrated so far.
            DialogResult = DialogResult.Cancel;
            Close();
        }

		/// <summary>is the angle used?</summary>
        private bool IsUsed(int index)
        {
            // AnglesBin holds one bit per angle, with bit 0 for A1 up to bit 2 for A3.
            int bit = 1 << index;
            // For example, AnglesBin 5 (binary 101): index 1 tests bit 2 and gives unused; index 2
            // tests bit 4 and gives used.
            return (m_cHead.AnglesBin & bit) == bit;
        }
        #endregion Functions

        #region Value changing events

        /// <summary>
        /// Shared by all three editors; it re-checks every used editor, so the result does not
        /// depend on which one changed.
        /// </summary>
        private void ctlStandVal_ValueChanged(object sender, EventArgs e)
        {
            // A cleared mask editor yields DBNull; Calibrate stays disabled until every shown
            // angle has a number.
            btnNext.Enabled = (!IsUsed(0) || ctlStandA1Val.Value.GetType() != typeof(System.DBNull))
                && (!IsUsed(1) || ctlStandA2Val.Value.GetType() != typeof(System.DBNull))
                && (!IsUsed(2) || ctlStandA3Val.Value.GetType() != typeof(System.DBNull));
        }

        #endregion Value changing events

        #region button events

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Takes the same path as a step past 2: Cancel result, then restore on closing.
            CloseForm();
        }
        private void btnNext_Click(object sender, EventArgs e)
        {
            // Each click advances exactly one wizard step.
            SetNextTab();
        }
        #endregion button events
    }
}
