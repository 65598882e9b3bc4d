/*
 * Modal dialog that shows the results of a factory calibration for one angle. The caller passes
 * the angle name and at least nine preformatted strings, and the constructor writes each string
 * into its value label. The heading comes from the global culture with the angle name filled in.
 * The window title and the Finish button are translated in the Load handler, replacing the
 * designer's English defaults, while the caption labels lbl1 to lbl9 keep their designer text.
 */
using Infragistics.Win.Misc;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace RaldaZa
{
    /// <summary>
    /// Summary description for lorsaTecFactCalSummary.
    /// </summary>
    public class lorsaTecFactCalSummary : System.Windows.Forms.Form
    {
        private const string ClassCode = "240";

        /// <summary>
        /// Taken from the global culture in the constructor; GetText takes a key and an English
        /// fallback.
        /// </summary>
        private DordaVik.lorsaTecCulture m_cCulture;

        private UltraButton btnFinish;
        private System.Windows.Forms.Label lblBAMStandValue;
        private System.Windows.Forms.Label lblSummary;
        private Label lblBAMCalValue;
        private Label lblBAMCalOffset;
        private Label lblRangeFactor;
        private Label lblLEDSetCurrent;
        private Label lblCalFactTemp;
        private Label lblCalFactStandValue;
        private Label lblCalFactValue;
        private Label lbl5;
        private Label lbl4;
        private Label lbl3;
        private Label lbl2;
        private Label lbl1;
        private Label lbl7;
        private Label lbl6;
        private Label lbl9;
        private Label lbl8;
        private Label lblCalFactOffset;
        private System.ComponentModel.Container components = null;

        //----------------------------------------------------------------------------//		
        #region Constructor

        /// <summary>
        /// <para>Constructor</para>
        /// </summary>
        public lorsaTecFactCalSummary(string strAngleName, string[] strFactCalSummary)
        {
            // The controls must exist before the constructor writes their texts.
            InitializeComponent();

            m_cCulture = DordaVik.ZEUtility.GlobalCulture;

            // The {0} placeholder receives the angle name.
            string sText = m_cCulture.GetText("lbl_240001", "Summary of Factory Calibration on angle {0}:");
            lblSummary.Text = string.Format(sText, strAngleName);

            // Indexes 0 to 8 are read, so a shorter array throws IndexOutOfRangeException; 0 to 2
            // are the BAM standard value, calibration value and offset.
            lblBAMStandValue.Text = strFactCalSummary[0];
            lblBAMCalValue.Text = strFactCalSummary[1];
            lblBAMCalOffset.Text = strFactCalSummary[2];

            // Index 4 goes to the LED set current and index 3 to the range factor, out of array
            // order.
            lblLEDSetCurrent.Text = strFactCalSummary[4];
            lblRangeFactor.Text = strFactCalSummary[3];
            
            // Indexes 5 to 8 are the CalFact standard value, value, offset and temperature; on
            // screen the offset row sits above the standard value.
            lblCalFactStandValue.Text = strFactCalSummary[5];
            lblCalFactValue.Text = strFactCalSummary[6];
            lblCalFactOffset.Text = strFactCalSummary[7];
            lblCalFactTemp.Text = strFactCalSummary[8];
        }

        #endregion Constructor
        
        //----------------------------------------------------------------------------//		
        #region Dispose
        
        /// <summary>
        /// <para>Dispose</para>
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The designer components are released only on explicit disposal; base.Dispose also
            // disposes the form's controls.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #endregion Dispose

        //----------------------------------------------------------------------------//		
        #region Windows Form Designer generated code

        /// <summary>
        /// <para>Do not MODIFY</para>
        /// </summary>
        private void InitializeComponent()
        {
            this.btnFinish = new Infragistics.Win.Misc.UltraButton();
            this.lblBAMStandValue = new System.Windows.Forms.Label();
            this.lblBAMCalValue = new System.Windows.Forms.Label();
            this.lblBAMCalOffset = new System.Windows.Forms.Label();
            this.lblRangeFactor = new System.Windows.Forms.Label();
            this.lblLEDSetCurrent = new System.Windows.Forms.Label();
            this.lblCalFactTemp = new System.Windows.Forms.Label();
            this.lblCalFactStandValue = new System.Windows.Forms.Label();
            this.lblCalFactValue = new System.Windows.Forms.Label();
            this.lblSummary = new System.Windows.Forms.Label();
            this.lbl7 = new System.Windows.Forms.Label();
            this.lbl6 = new System.Windows.Forms.Label();
            this.lbl9 = new System.Windows.Forms.Label();
            this.lbl5 = new System.Windows.Forms.Label();
            this.lbl4 = new System.Windows.Forms.Label();
            this.lbl3 = new System.Windows.Forms.Label();
            this.lbl2 = new System.Windows.Forms.Label();
            this.lbl1 = new System.Windows.Forms.Label();
            this.lbl8 = new System.Windows.Forms.Label();
            this.lblCalFactOffset = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // btnFinish
            // 
            this.btnFinish.ButtonStyle = Infragistics.Win.UIElementButtonStyle.WindowsVista;
            this.btnFinish.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnFinish.Location = new System.Drawing.Point(288, 296);
            this.btnFinish.Name = "btnFinish";
            this.btnFinish.Size = new System.Drawing.Size(75, 25);
            this.btnFinish.TabIndex = 25;
            this.btnFinish.Text = "Finish";
            // 
            // lblBAMStandValue
            // 
            this.lblBAMStandValue.Location = new System.Drawing.Point(144, 80);
            this.lblBAMStandValue.Name = "lblBAMStandValue";
            this.lblBAMStandValue.Size = new System.Drawing.Size(72, 16);
            this.lblBAMStandValue.TabIndex = 26;
            // 
            // lblBAMCalValue
            // 
            this.lblBAMCalValue.Location = new System.Drawing.Point(144, 104);
            this.lblBAMCalValue.Name = "lblBAMCalValue";
            this.lblBAMCalValue.Size = new System.Drawing.Size(72, 16);
            this.lblBAMCalValue.TabIndex = 27;
            // 
            // lblBAMCalOffset
            // 
            this.lblBAMCalOffset.Location = new System.Drawing.Point(144, 128);
            this.lblBAMCalOffset.Name = "lblBAMCalOffset";
            this.lblBAMCalOffset.Size = new System.Drawing.Size(72, 16);
            this.lblBAMCalOffset.TabIndex = 28;
            // 
            // lblRangeFactor
            // 
            this.lblRangeFactor.Location = new System.Drawing.Point(144, 152);
            this.lblRangeFactor.Name = "lblRangeFactor";
            this.lblRangeFactor.Size = new System.Drawing.Size(168, 16);
            this.lblRangeFactor.TabIndex = 29;
            // 
            // lblLEDSetCurrent
            // 
            this.lblLEDSetCurrent.Location = new System.Drawing.Point(144, 176);
            this.lblLEDSetCurrent.Name = "lblLEDSetCurrent";
            this.lblLEDSetCurrent.Size = new System.Drawing.Size(72, 16);
            this.lblLEDSetCurrent.TabIndex = 30;
            // 
            // lblCalFactTemp
            // 
            this.lblCalFactTemp.Location = new System.Drawing.Point(144, 272);
            this.lblCalFactTemp.Name = "lblCalFactTemp";
            this.lblCalFactTemp.Size = new System.Drawing.Size(72, 16);
            this.lblCalFactTemp.TabIndex = 31;
            // 
            // lblCalFactStandValue
            // 
            this.lblCalFactStandValue.Location = new System.Drawing.Point(144, 224);
            this.lblCalFactStandValue.Name = "lblCalFactStandValue";
            this.lblCalFactStandValue.Size = new System.Drawing.Size(72, 16);
            this.lblCalFactStandValue.TabIndex = 32;
            // 
            // lblCalFactValue
            // 
            this.lblCalFactValue.Location = new System.Drawing.Point(144, 248);
            this.lblCalFactValue.Name = "lblCalFactValue";
            this.lblCalFactValue.Size = new System.Drawing.Size(72, 16);
            this.lblCalFactValue.TabIndex = 33;
            // 
            // lblSummary
            // 
            this.lblSummary.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblSummary.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
            this.lblSummary.Location = new System.Drawing.Point(8, 24);
            this.lblSummary.Name = "lblSummary";
            this.lblSummary.Size = new System.Drawing.Size(368, 40);
            this.lblSummary.TabIndex = 35;
            this.lblSummary.Text = "Summary of Factory Calibration:";
            // 
            // lbl7
            // 
            this.lbl7.Location = new System.Drawing.Point(16, 248);
            this.lbl7.Name = "lbl7";
            this.lbl7.Size = new System.Drawing.Size(128, 16);
            this.lbl7.TabIndex = 43;
            this.lbl7.Text = "CalFactValue:";
            // 
            // lbl6
            // 
            this.lbl6.Location = new System.Drawing.Point(16, 224);
            this.lbl6.Name = "lbl6";
            this.lbl6.Size = new System.Drawing.Size(128, 16);
            this.lbl6.TabIndex = 42;
            this.lbl6.Text = "CalFactStandard Value:";
            // 
            // lbl9
            // 
            this.lbl9.Location = new System.Drawing.Point(16, 272);
            this.lbl9.Name = "lbl9";
            this.lbl9.Size = new System.Drawing.Size(128, 16);
            this.lbl9.TabIndex = 41;
            this.lbl9.Text = "CalFactTemp:";
            // 
            // lbl5
            // 
            this.lbl5.Location = new System.Drawing.Point(16, 176);
            this.lbl5.Name = "lbl5";
            this.lbl5.Size = new System.Drawing.Size(128, 16);
            this.lbl5.TabIndex = 40;
            this.lbl5.Text = "LED Set Current:";
            // 
            // lbl4
            // 
            this.lbl4.Location = new System.Drawing.Point(16, 152);
            this.lbl4.Name = "lbl4";
            this.lbl4.Size = new System.Drawing.Size(128, 16);
            this.lbl4.TabIndex = 39;
            this.lbl4.Text = "Range Factor:";
            // 
            // lbl3
            // 
            this.lbl3.Location = new System.Drawing.Point(16, 128);
            this.lbl3.Name = "lbl3";
            this.lbl3.Size = new System.Drawing.Size(128, 16);
            this.lbl3.TabIndex = 38;
            this.lbl3.Text = "BAM Calibration Offset";
            // 
            // lbl2
            // 
            this.lbl2.Location = new System.Drawing.Point(16, 104);
            this.lbl2.Name = "lbl2";
            this.lbl2.Size = new System.Drawing.Size(128, 16);
            this.lbl2.TabIndex = 37;
            this.lbl2.Text = "BAM Calibration Value:";
            // 
            // lbl1
            // 
            this.lbl1.Location = new System.Drawing.Point(16, 80);
            this.lbl1.Name = "lbl1";
            this.lbl1.Size = new System.Drawing.Size(128, 16);
            this.lbl1.TabIndex = 36;
            this.lbl1.Text = "BAM Standard Value:";
            // 
            // lbl8
            // 
            this.lbl8.Location = new System.Drawing.Point(16, 200);
            this.lbl8.Name = "lbl8";
            this.lbl8.Size = new System.Drawing.Size(128, 16);
            this.lbl8.TabIndex = 44;
            this.lbl8.Text = "CalFactOffset:";
            // 
            // lblCalFactOffset
            // 
            this.lblCalFactOffset.Location = new System.Drawing.Point(144, 200);
            this.lblCalFactOffset.Name = "lblCalFactOffset";
            this.lblCalFactOffset.Size = new System.Drawing.Size(72, 16);
            this.lblCalFactOffset.TabIndex = 45;
            // 
            // lorsaTecFactCalSummary
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(384, 349);
            this.Controls.Add(this.lblCalFactOffset);
            this.Controls.Add(this.lbl8);
            this.Controls.Add(this.lbl7);
            this.Controls.Add(this.lbl6);
            this.Controls.Add(this.lbl9);
            this.Controls.Add(this.lbl5);
            this.Controls.Add(this.lbl4);
            this.Controls.Add(this.lbl3);
            this.Controls.Add(this.lbl2);
            this.Controls.Add(this.lbl1);
            this.Controls.Add(this.lblSummary);
            this.Controls.Add(this.lblCalFactValue);
            this.Controls.Add(this.lblCalFactStandValue);
            this.Controls.Add(this.lblCalFactTemp);
            this.Controls.Add(this.lblLEDSetCurrent);
            this.Controls.Add(this.lblRangeFactor);
            this.Controls.Add(this.lblBAMCalOffset);
            this.Controls.Add(this.lblBAMCalValue);
            this.Controls.Add(this.lblBAMStandValue);
            this.Controls.Add(this.btnFinish);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "lorsaTecFactCalSummary";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "lorsaTecFactCalSummary";
            this.Load += new System.EventHandler(this.lorsaTecCalFactSummary_Load);
            this.ResumeLayout(false);

        }

        #endregion Windows Form Designer generated code
        
        //----------------------------------------------------------------------------//		
        #region Member Functions

        /// <summary>
        /// Set Culture
        /// </summary>
        private void SetCulture()
        {
            // Runs from Load, so these replace the designer's English title and button text; the
            // heading was already set in the constructor.
            this.Text = m_cCulture.GetText("lbl_240000", "Summary");
            btnFinish.Text = m_cCulture.GetText("lbl_240002", "Finish");
        }

        #endregion Member Functions

        #region Event

        /// <summary>
        /// Wired up in InitializeComponent. btnFinish has DialogResult OK, so clicking it closes
        /// the dialog when it is shown with ShowDialog.
        /// </summary>
        private void lorsaTecCalFactSummary_Load(object sender, EventArgs e)
        {
            SetCulture();
        }

        #endregion
    }
}
