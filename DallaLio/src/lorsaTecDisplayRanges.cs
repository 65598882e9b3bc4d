/*
 * Shows three read-only range values (mid, upper, lower) and a combo box with three value display
 * modes. Each range property writes its number to a backing field and to the matching text box.
 * The mode captions are stored first and only pushed into the combo when ValueDisplayMode is set.
 * A mode set before the Load event is kept with a pending flag and applied at Load. After Load it
 * goes straight to the combo. Every selection change in the combo stores the item's position and
 * raises RangeValuesChanged.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win;

namespace DallaLio
{
    /// <summary>
    /// Host sets the range values, captions and mode, then reads ValueDisplayMode back inside
    /// RangeValuesChanged.
    /// </summary>
    public class lorsaTecDisplayRanges : System.Windows.Forms.UserControl
    {
        #region Private and Public Member Variables ====================================

        private const string ClassCode = "520";

        public delegate void RangeValuesChangedHandler();
        /// <summary>
        /// Carries no arguments, so handlers read the new state through the properties. It is
        /// raised by the combo's selection handler, which also runs for a ValueDisplayMode set
        /// after Load.
        /// </summary>
        public event RangeValuesChangedHandler RangeValuesChanged;

        #endregion =======================================================================

        #region Windows Form Designer generated code ===================================

        public lorsaTecDisplayRanges()
        {
            // This call is required by the Windows.Forms Form Designer.
            InitializeComponent();
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // InitializeComponent never assigns components, so it stays null here and this check
            // keeps Dispose from throwing.
            if (disposing)
            {
                if(components != null)
                    components.Dispose();
            }
            base.Dispose(disposing);
        }

        private System.Windows.Forms.GroupBox groupBox1;
        public System.Windows.Forms.Label lblLowerRange;
        public System.Windows.Forms.Label lblMidRange;
        public System.Windows.Forms.Label lblUpperRange;
        public Infragistics.Win.Misc.UltraLabel lblTitle;
        public System.Windows.Forms.TextBox txtUpperRange;
        public System.Windows.Forms.TextBox txtLowerRange;
        public System.Windows.Forms.TextBox txtMidRange;
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// Places the title along the top and a group box of label and text box pairs stacked at
        /// y=10 (mid), 35 (upper) and 60 (lower). A second group box below holds the caption and
        /// the combo. The text boxes are read-only and skip tab stops, so the combo is the only
        /// input. The combo starts with no text and no selection. The three items' DataValue
        /// strings are never read by the shown code, which works only with their positions.
        /// </summary>
        private void InitializeComponent()
        {
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(lorsaTecDisplayRanges));
            Infragistics.Win.ValueListItem valueListItem1 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem2 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem3 = new Infragistics.Win.ValueListItem();
            this.lblLowerRange = new System.Windows.Forms.Label();
            this.lblMidRange = new System.Windows.Forms.Label();
            this.lblUpperRange = new System.Windows.Forms.Label();
            this.lblTitle = new Infragistics.Win.Misc.UltraLabel();
            this.txtUpperRange = new System.Windows.Forms.TextBox();
            this.txtLowerRange = new System.Windows.Forms.TextBox();
            this.txtMidRange = new System.Windows.Forms.TextBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.cmbValueDisplayStyle = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.lblValueDisplayModeText = new System.Windows.Forms.Label();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cmbValueDisplayStyle)).BeginInit();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblLowerRange
            // 
            this.lblLowerRange.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lblLowerRange.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblLowerRange.Location = new System.Drawing.Point(5, 60);
            this.lblLowerRange.Name = "lblLowerRange";
            this.lblLowerRange.Size = new System.Drawing.Size(152, 20);
            this.lblLowerRange.TabIndex = 72;
            this.lblLowerRange.Text = "Lower range";
            this.lblLowerRange.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblMidRange
            // 
            this.lblMidRange.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblMidRange.Location = new System.Drawing.Point(5, 10);
            this.lblMidRange.Name = "lblMidRange";
            this.lblMidRange.Size = new System.Drawing.Size(155, 20);
            this.lblMidRange.TabIndex = 71;
            this.lblMidRange.Text = "Mid range";
            this.lblMidRange.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblUpperRange
            // 
            this.lblUpperRange.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lblUpperRange.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblUpperRange.Location = new System.Drawing.Point(5, 35);
            this.lblUpperRange.Name = "lblUpperRange";
            this.lblUpperRange.Size = new System.Drawing.Size(152, 20);
            this.lblUpperRange.TabIndex = 70;
            this.lblUpperRange.Text = "Upper range";
            this.lblUpperRange.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblTitle
            // 
            this.lblTitle.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            appearance1.BackColor = System.Drawing.SystemColors.ActiveCaption;
            appearance1.BackColor2 = System.Drawing.Color.SteelBlue;
            appearance1.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance1.FontData.Bold = Infragistics.Win.DefaultableBoolean.True;
            appearance1.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            appearance1.Image = ((object)(resources.GetObject("appearance1.Image")));
            this.lblTitle.Appearance = appearance1;
            this.lblTitle.BackColor = System.Drawing.SystemColors.ControlDark;
            this.lblTitle.BorderStyleOuter = Infragistics.Win.UIElementBorderStyle.Etched;
            this.lblTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
            this.lblTitle.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblTitle.Location = new System.Drawing.Point(0, 5);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(221, 15);
            this.lblTitle.TabIndex = 74;
            this.lblTitle.Text = "Angle";
            // 
            // txtUpperRange
            // 
            this.txtUpperRange.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.txtUpperRange.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtUpperRange.Location = new System.Drawing.Point(165, 35);
            this.txtUpperRange.MaxLength = 5;
            this.txtUpperRange.Name = "txtUpperRange";
            this.txtUpperRange.ReadOnly = true;
            this.txtUpperRange.Size = new System.Drawing.Size(40, 20);
            this.txtUpperRange.TabIndex = 76;
            this.txtUpperRange.TabStop = false;
            this.txtUpperRange.Text = "";
            this.txtUpperRange.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // txtLowerRange
            // 
            this.txtLowerRange.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.txtLowerRange.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtLowerRange.Location = new System.Drawing.Point(165, 60);
            this.txtLowerRange.MaxLength = 5;
            this.txtLowerRange.Name = "txtLowerRange";
            this.txtLowerRange.ReadOnly = true;
            this.txtLowerRange.Size = new System.Drawing.Size(40, 20);
            this.txtLowerRange.TabIndex = 77;
            this.txtLowerRange.TabStop = false;
            this.txtLowerRange.Text = "";
            this.txtLowerRange.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // txtMidRange
            // 
            this.txtMidRange.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.txtMidRange.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtMidRange.Location = new System.Drawing.Point(165, 10);
            this.txtMidRange.MaxLength = 5;
            this.txtMidRange.Name = "txtMidRange";
            this.txtMidRange.ReadOnly = true;
            this.txtMidRange.Size = new System.Drawing.Size(40, 20);
            this.txtMidRange.TabIndex = 75;
            this.txtMidRange.TabStop = false;
            this.txtMidRange.Text = "";
            this.txtMidRange.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right))));
            this.groupBox1.Controls.Add(this.txtLowerRange);
            this.groupBox1.Controls.Add(this.txtMidRange);
            this.groupBox1.Controls.Add(this.txtUpperRange);
            this.groupBox1.Controls.Add(this.lblMidRange);
            this.groupBox1.Controls.Add(this.lblUpperRange);
            this.groupBox1.Controls.Add(this.lblLowerRange);
            this.groupBox1.Location = new System.Drawing.Point(5, 18);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(215, 85);
            this.groupBox1.TabIndex = 78;
            this.groupBox1.TabStop = false;
            // 
            // cmbValueDisplayStyle
            // 
            this.cmbValueDisplayStyle.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right))));
            this.cmbValueDisplayStyle.AutoComplete = true;
            this.cmbValueDisplayStyle.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.VisualStudio2005;
            this.cmbValueDisplayStyle.DropDownStyle = Infragistics.Win.DropDownStyle.DropDownList;
            valueListItem1.DataValue = "ValueListItem0";
            valueListItem1.DisplayText = "Single Value";
            valueListItem2.DataValue = "ValueListItem1";
            valueListItem2.DisplayText = "Average";
            valueListItem3.DataValue = "ValueListItem2";
            valueListItem3.DisplayText = "Difference";
            this.cmbValueDisplayStyle.Items.Add(valueListItem1);
            this.cmbValueDisplayStyle.Items.Add(valueListItem2);
            this.cmbValueDisplayStyle.Items.Add(valueListItem3);
            this.cmbValueDisplayStyle.Location = new System.Drawing.Point(10, 40);
            this.cmbValueDisplayStyle.Name = "cmbValueDisplayStyle";
            this.cmbValueDisplayStyle.Size = new System.Drawing.Size(195, 21);
            this.cmbValueDisplayStyle.SupportThemes = false;
            this.cmbValueDisplayStyle.TabIndex = 78;
            this.cmbValueDisplayStyle.Text = null;
            this.cmbValueDisplayStyle.SelectionChanged += new System.EventHandler(this.cmbValueDisplayStyle_SelectionChanged);
            // 
            // groupBox2
            // 
            this.groupBox2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right))));
            this.groupBox2.Controls.Add(this.lblValueDisplayModeText);
            this.groupBox2.Controls.Add(this.cmbValueDisplayStyle);
            this.groupBox2.Location = new System.Drawing.Point(5, 100);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(215, 65);
            this.groupBox2.TabIndex = 80;
            this.groupBox2.TabStop = false;
            // 
            // lblValueDisplayModeText
            // 
            this.lblValueDisplayModeText.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right))));
            this.lblValueDisplayModeText.Location = new System.Drawing.Point(10, 10);
            this.lblValueDisplayModeText.Name = "lblValueDisplayModeText";
            this.lblValueDisplayModeText.Size = new System.Drawing.Size(200, 30);
            this.lblValueDisplayModeText.TabIndex = 80;
            this.lblValueDisplayModeText.Text = "Select Display mode:";
            // 
            // lorsaTecDisplayRanges
            // 
            this.Controls.Add(this.lblTitle);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.groupBox2);
            this.Name = "lorsaTecDisplayRanges";
            this.Size = new System.Drawing.Size(221, 170);
            this.Load += new System.EventHandler(this.lorsaTecDisplayRanges_Load);
            this.groupBox1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.cmbValueDisplayStyle)).EndInit();
            this.groupBox2.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        #region Methodi del controllo ====================================================
        /// <summary>
        /// Raises the same notification as a mode change, with no state of its own.
        /// </summary>
        private void chkShowReference_CheckedChanged(object sender, System.EventArgs e)
        {
            // The null check makes this a no-op when the host has not subscribed.
            if (RangeValuesChanged != null)
                RangeValuesChanged();
        }

        /// <summary>
        /// The stored mode is the item's position (0 = first, 1 = second, 2 = third), not its
        /// DataValue string.
        /// </summary>
        private void cmbValueDisplayStyle_SelectionChanged(object sender, EventArgs e)
        {
            // SelectedIndex is -1 when nothing is selected, and Convert.ToByte throws
            // OverflowException for it, so the event is not raised in that case.
            mbteValueDisplayStyle = Convert.ToByte(cmbValueDisplayStyle.SelectedIndex);
            // Raised only after the field is written, so a handler that reads ValueDisplayMode
            // sees the position just chosen.
            if (RangeValuesChanged != null)
                RangeValuesChanged();
        }

        /// <summary>
        /// Wired in InitializeComponent. If no mode was requested before Load, the combo keeps
        /// showing nothing selected.
        /// </summary>
        private void lorsaTecDisplayRanges_Load(object sender, EventArgs e)
        {
            // Set before the pending mode is applied, so a ValueDisplayMode set from inside the
            // resulting RangeValuesChanged handler goes straight to the combo.
            mblnLoaded = true;
            // Example: the host set ValueDisplayMode = 2 before Load, so the field holds 2. Here
            // the third item is selected, SelectionChanged fires and the host gets
            // RangeValuesChanged.
            if (mblnModePending)
                cmbValueDisplayStyle.SelectedIndex = mbteValueDisplayStyle;
        }
        #endregion

        #region Properties del controllo ================================================

        /// <summary>
        /// The getter returns the stored double, never the text box contents, so the field and the
        /// box always agree after a set.
        /// </summary>
        public double UpperRange
        {
            get { return mdblUpperRange; }
            set
            {
                mdblUpperRange = value;
                // Shown with the current culture's default formatting. The box's MaxLength of 5
                // limits only typing, so longer text such as 12.345678 is still shown whole.
                this.txtUpperRange.Text = value.ToString();
            }
        }

        public double MidRange
        {
            get { return mdblMidRange; }
            set
            {
                mdblMidRange = value;
                // Mid value goes to the topmost box, above upper and lower.
                this.txtMidRange.Text = value.ToString();
            }
        }

        public double LowerRange
        {
            get { return mdblLowerRange; }
            set
            {
                mdblLowerRange = value;
                this.txtLowerRange.Text = value.ToString();
            }
        }

        public string[] ValueDisplayModeText
        {
            get 
            {
                return mstrValueDisplayModeText; 
            }
            set
            {
                // The array is kept by reference; its captions reach the combo only on the next
                // ValueDisplayMode set.
                mstrValueDisplayModeText = value;
            }
        }

        public byte ValueDisplayMode
        {
            get
            {
                // Before Load this is the requested position, even though the combo does not show
                // it yet.
                return mbteValueDisplayStyle;
            }
            set
            {
                // Needs ValueDisplayModeText set beforehand to an array of at least three entries:
                // the default array holds three nulls, and a shorter array throws here. The
                // captions are relabelled on every set, even before Load.
                cmbValueDisplayStyle.Items[0].DisplayText = mstrValueDisplayModeText[0];
                cmbValueDisplayStyle.Items[1].DisplayText = mstrValueDisplayModeText[1];
                cmbValueDisplayStyle.Items[2].DisplayText = mstrValueDisplayModeText[2];
                // Before Load the requested mode is stored and the combo is selected at Load.
                if (mblnLoaded)
                {
                    // Setting SelectedIndex raises SelectionChanged, which writes the same value
                    // back and fires RangeValuesChanged, so the host is notified by its own
                    // assignment too. The value must be 0 to 2 to match the three items.
                    cmbValueDisplayStyle.SelectedIndex = mbteValueDisplayStyle = value;
                }
                else
                {
                    mbteValueDisplayStyle = value;
                    // RangeValuesChanged is not raised for a mode stored here until Load selects
                    // it.
                    mblnModePending = true;
                }
            }
        }

        #endregion ======================================================================

        #region Private Member Variables ================================================

        /// <summary>
        /// Slots 0 to 2 match the combo items in order: first, second, third.
        /// </summary>
        private string[] mstrValueDisplayModeText = new string[3];

        private double mdblUpperRange;
        private double mdblMidRange;
        private double mdblLowerRange;

        /// <summary>
        /// Position of the selected item, 0 to 2. It defaults to 0 even while the combo shows no
        /// selection.
        /// </summary>
        private byte mbteValueDisplayStyle;
        /// <summary>
        /// Set only by the Load handler. It decides whether ValueDisplayMode writes the combo now
        /// or defers to Load.
        /// </summary>
        private bool mblnLoaded = false;
        private bool mblnModePending = false;
        private Infragistics.Win.UltraWinEditors.UltraComboEditor cmbValueDisplayStyle;
        private System.Windows.Forms.GroupBox groupBox2;
        public System.Windows.Forms.Label lblValueDisplayModeText;

        #endregion ======================================================================


    }
}
