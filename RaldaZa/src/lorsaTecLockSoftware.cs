/*
 * Shows a modal password dialog that either stores a new GUI password or clears the stored one.
 * The caller sets LockDialog and then shows the form. Load hides the confirm field when unlocking
 * and pulls the texts from the shared culture. The OK handler checks the input, writes the
 * encrypted result into the user settings, saves them at once and closes with a result that tells
 * the caller which way it went. A failed attempt shows a warning and leaves the dialog open for
 * another try.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;
using DordaVik;

namespace RaldaZa
{
	/// <summary>
	/// Locks the GUI with a password (LockDialog true, closes with OK) or unlocks it again with
	/// that password (LockDialog false, closes with Yes). The password is kept encrypted in the
	/// GUIPW setting; an empty GUIPW means unlocked.
	/// </summary>
    public class lorsaTecLockSoftware : System.Windows.Forms.Form
	{
        private UltraButton btnCancel;
        private UltraButton btnOK;
        private GroupBox groupBox1;
        private Label lblDescription;
        private Label lblPW;
        private Label lblPWConfirm;
        private UltraTextEditor txtPW;
        private UltraTextEditor txtPWConfirm;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		private DordaVik.lorsaTecCulture mobjCulture  = null; // For Language
        /// <summary>
        /// Defaults to locking. It must be set before the form loads, because Load reads it once to
        /// choose the visible fields and the texts.
        /// </summary>
        private bool mblnLockDialog = true;

        /// <summary>
        /// Prefix for this form's text keys: "lbl_" + ClassCode + "001" gives "lbl_217001".
        /// </summary>
        private string ClassCode = "217"; // for Language


        public lorsaTecLockSoftware()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			//
			// Language
			//
            this.mobjCulture    = DordaVik.ZEUtility.GlobalCulture;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.lblDescription = new System.Windows.Forms.Label();
            this.lblPW = new System.Windows.Forms.Label();
            this.lblPWConfirm = new System.Windows.Forms.Label();
            this.btnCancel = new Infragistics.Win.Misc.UltraButton();
            this.btnOK = new Infragistics.Win.Misc.UltraButton();
            this.txtPW = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.txtPWConfirm = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            ((System.ComponentModel.ISupportInitialize)(this.txtPW)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtPWConfirm)).BeginInit();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblDescription
            // 
            this.lblDescription.Location = new System.Drawing.Point(16, 16);
            this.lblDescription.Name = "lblDescription";
            this.lblDescription.Size = new System.Drawing.Size(232, 32);
            this.lblDescription.TabIndex = 1;
            this.lblDescription.Text = "Enter a password to lock the software:";
            // 
            // lblPW
            // 
            this.lblPW.Location = new System.Drawing.Point(16, 56);
            this.lblPW.Name = "lblPW";
            this.lblPW.Size = new System.Drawing.Size(80, 16);
            this.lblPW.TabIndex = 4;
            this.lblPW.Text = "Password";
            // 
            // lblPWConfirm
            // 
            this.lblPWConfirm.Location = new System.Drawing.Point(16, 86);
            this.lblPWConfirm.Name = "lblPWConfirm";
            this.lblPWConfirm.Size = new System.Drawing.Size(80, 16);
            this.lblPWConfirm.TabIndex = 5;
            this.lblPWConfirm.Text = "Confirm";
            // 
            // btnCancel
            // 
            this.btnCancel.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Office2003RoundedButton;
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(192, 144);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 25);
            this.btnCancel.TabIndex = 20;
            this.btnCancel.Text = "Cancel";
            // 
            // btnOK
            // 
            this.btnOK.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Office2003RoundedButton;
            this.btnOK.Location = new System.Drawing.Point(104, 144);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 25);
            this.btnOK.TabIndex = 10;
            this.btnOK.Text = "OK";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // txtPW
            // 
            this.txtPW.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.OfficeXP;
            this.txtPW.Location = new System.Drawing.Point(104, 54);
            this.txtPW.MaxLength = 16;
            this.txtPW.Name = "txtPW";
            this.txtPW.PasswordChar = '*';
            this.txtPW.Size = new System.Drawing.Size(120, 21);
            this.txtPW.TabIndex = 40;
            // 
            // txtPWConfirm
            // 
            this.txtPWConfirm.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.OfficeXP;
            this.txtPWConfirm.Location = new System.Drawing.Point(104, 84);
            this.txtPWConfirm.MaxLength = 16;
            this.txtPWConfirm.Name = "txtPWConfirm";
            this.txtPWConfirm.PasswordChar = '*';
            this.txtPWConfirm.Size = new System.Drawing.Size(120, 21);
            this.txtPWConfirm.TabIndex = 50;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.lblDescription);
            this.groupBox1.Controls.Add(this.txtPWConfirm);
            this.groupBox1.Controls.Add(this.txtPW);
            this.groupBox1.Controls.Add(this.lblPW);
            this.groupBox1.Controls.Add(this.lblPWConfirm);
            this.groupBox1.Location = new System.Drawing.Point(8, 16);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(264, 120);
            this.groupBox1.TabIndex = 46;
            this.groupBox1.TabStop = false;
            // 
            // lorsaTecLockSoftware
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(288, 181);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "lorsaTecLockSoftware";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Lock software";
            this.Load += new System.EventHandler(this.lorsaTecLockSoftware_Load);
            ((System.ComponentModel.ISupportInitialize)(this.txtPW)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtPWConfirm)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		#endregion

		private void SetLanguage()
		{
            if (mblnLockDialog)
            {
                this.Text = this.mobjCulture.GetText("mnu_200006_5", "Lock software");
                this.lblDescription.Text = this.mobjCulture.GetText("lbl_" + ClassCode + "001", ""); // Enter a password to lock the software:
            }
            else
            {
                this.Text = this.mobjCulture.GetText("mnu_200006_6", "Unlock software");
                this.lblDescription.Text = this.mobjCulture.GetText("lbl_" + ClassCode + "002", ""); // Enter the password to unlock the software:
            }
			// Password, OK and Cancel reuse keys of the 215 series instead of this form's own
			// prefix.
			this.lblPW.Text  = this.mobjCulture.GetText("lbl_215003", ""); // Password:
			this.lblPWConfirm.Text  = this.mobjCulture.GetText("lbl_" + ClassCode + "003", ""); // Confirm:
			this.btnOK.Text  = this.mobjCulture.GetText("lbl_215004", ""); // OK
			this.btnCancel.Text    = this.mobjCulture.GetText("lbl_215005", ""); // Cancel
		}

        /// <summary>
        /// btnOK has no DialogResult of its own, so the form stays open unless one of the branches
        /// below sets DialogResult and closes.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            lorsaTecHelperTools helpTool = new lorsaTecHelperTools();
            if (mblnLockDialog)
            {
                // The password has to be typed twice alike; an empty one would leave the GUI unlocked.
                if (this.txtPW.Text != "" && this.txtPW.Text == this.txtPWConfirm.Text)
                {
                    // SaveData runs right after the change, so the new password is persisted
                    // before the dialog closes.
                    ZEUtility.GlobalAppSettings.User.GUIPW = helpTool.Encrypt(this.txtPW.Text);
                    ZEUtility.GlobalAppSettings.SaveData();
                    this.DialogResult = DialogResult.OK;
                    Close();
                    return;
                }
            }
            else
            {
                // The typed text is encrypted and compared with the stored value, so the stored
                // password is never decrypted here. A match empties GUIPW and saves at once.
                if (helpTool.Encrypt(this.txtPW.Text) == ZEUtility.GlobalAppSettings.User.GUIPW)
                {
                    ZEUtility.GlobalAppSettings.User.GUIPW = "";
                    ZEUtility.GlobalAppSettings.SaveData();
                    this.DialogResult = DialogResult.Yes;
                    Close();
                    return;
                }
            }
            // wrong or unconfirmed password
            MessageBox.Show(this.mobjCulture.GetText("lbl_" + ClassCode + "004", ""), this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        private void lorsaTecLockSoftware_Load(object sender, EventArgs e)
        {
            // Unlocking asks for the password once.
            this.lblPWConfirm.Visible = mblnLockDialog;
            this.txtPWConfirm.Visible = mblnLockDialog;
            SetLanguage();
        }

        /// <summary>
        /// True: the dialog sets a password and locks; false: it asks for it and unlocks.
        /// </summary>
        public bool LockDialog
        {
            // Write-only; the dialog never reports the mode back.
            set { mblnLockDialog = value; }
        }
	}
}
