/*
 * Lets the user switch the application's current role by typing a role name and its password. On
 * load the form fills its texts from the global culture and shows the current role's name in a
 * read-only box. The OK button turns on once a user name has been typed. On OK, the typed name is
 * matched against the localized role names and the password against the stored one. On a match the
 * new role is written to the global settings, saved, and the dialog closes; otherwise a warning is
 * shown.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinEditors;
using DordaVik;

namespace RaldaZa
{
	/// <summary>
	/// Summary description for lorsaTecUserRole.
	/// </summary>
    public class lorsaTecUserRole : System.Windows.Forms.Form
	{
        private UltraButton btnCancel;
        private UltraButton btnOK;
        private GroupBox groupBox1;
        private GroupBox groupBox2;
        private Label lblLoggedInAs;
        private Label lblUser;
        private Label lblPW;
        private UltraTextEditor txtLoggedInAs;
        private UltraTextEditor txtUser;
        private UltraTextEditor txtPW;
        private Label lblChangeLogin;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Taken from the global culture in the constructor, so it is set before Load; SetLanguage
		/// and btnOK_Click both read it.
		/// </summary>
		private DordaVik.lorsaTecCulture mobjCulture  = null; // For Language
        /// <summary>
        /// These four role texts stay empty until SetLanguage runs. SetControls shows them as the
        /// current role's name, and btnOK_Click treats them as the user names the user must type.
        /// </summary>
        private string mstrUserText = "";
        private string mstrAdminText = "";
        private string mstrCalUserText = "";
        private string mstrPowerUserText = "";

        /// <summary>
        /// Prefix for culture keys: "lbl_" + "215" + "000" gives "lbl_215000", the dialog title.
        /// </summary>
        private string ClassCode = "215"; // for Language


        public lorsaTecUserRole()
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
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(lorsaTecUserRole));
            this.lblLoggedInAs = new System.Windows.Forms.Label();
            this.lblUser = new System.Windows.Forms.Label();
            this.lblPW = new System.Windows.Forms.Label();
            this.btnCancel = new Infragistics.Win.Misc.UltraButton();
            this.btnOK = new Infragistics.Win.Misc.UltraButton();
            this.txtLoggedInAs = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.txtUser = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.txtPW = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.lblChangeLogin = new System.Windows.Forms.Label();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            ((System.ComponentModel.ISupportInitialize)(this.txtLoggedInAs)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtUser)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtPW)).BeginInit();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblLoggedInAs
            // 
            this.lblLoggedInAs.Location = new System.Drawing.Point(16, 16);
            this.lblLoggedInAs.Name = "lblLoggedInAs";
            this.lblLoggedInAs.Size = new System.Drawing.Size(232, 32);
            this.lblLoggedInAs.TabIndex = 1;
            this.lblLoggedInAs.Text = "You are currently logged on as:";
            // 
            // lblUser
            // 
            this.lblUser.Location = new System.Drawing.Point(16, 42);
            this.lblUser.Name = "lblUser";
            this.lblUser.Size = new System.Drawing.Size(80, 16);
            this.lblUser.TabIndex = 4;
            this.lblUser.Text = "User";
            // 
            // lblPW
            // 
            this.lblPW.Location = new System.Drawing.Point(16, 72);
            this.lblPW.Name = "lblPW";
            this.lblPW.Size = new System.Drawing.Size(80, 16);
            this.lblPW.TabIndex = 5;
            this.lblPW.Text = "Password";
            // 
            // btnCancel
            // 
            this.btnCancel.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Office2003RoundedButton;
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(192, 240);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 25);
            this.btnCancel.TabIndex = 20;
            this.btnCancel.Text = "Cancel";
            // 
            // btnOK
            // 
            this.btnOK.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Office2003RoundedButton;
            this.btnOK.Enabled = false;
            this.btnOK.Location = new System.Drawing.Point(104, 240);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 25);
            this.btnOK.TabIndex = 10;
            this.btnOK.Text = "OK";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // txtLoggedInAs
            // 
            appearance1.FontData.Bold = Infragistics.Win.DefaultableBoolean.False;
            appearance1.FontData.Italic = Infragistics.Win.DefaultableBoolean.False;
            appearance1.FontData.Name = "Microsoft Sans Serif";
            appearance1.FontData.SizeInPoints = 8.25F;
            appearance1.FontData.Strikeout = Infragistics.Win.DefaultableBoolean.False;
            appearance1.FontData.Underline = Infragistics.Win.DefaultableBoolean.False;
            this.txtLoggedInAs.Appearance = appearance1;
            this.txtLoggedInAs.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.OfficeXP;
            this.txtLoggedInAs.Enabled = false;
            this.txtLoggedInAs.Location = new System.Drawing.Point(16, 56);
            this.txtLoggedInAs.MaxLength = 200;
            this.txtLoggedInAs.Name = "txtLoggedInAs";
            this.txtLoggedInAs.Size = new System.Drawing.Size(120, 21);
            this.txtLoggedInAs.TabIndex = 30;
            // 
            // txtUser
            // 
            appearance2.FontData.Bold = Infragistics.Win.DefaultableBoolean.False;
            appearance2.FontData.Italic = Infragistics.Win.DefaultableBoolean.False;
            appearance2.FontData.Name = "Microsoft Sans Serif";
            appearance2.FontData.SizeInPoints = 8.25F;
            appearance2.FontData.Strikeout = Infragistics.Win.DefaultableBoolean.False;
            appearance2.FontData.Underline = Infragistics.Win.DefaultableBoolean.False;
            this.txtUser.Appearance = appearance2;
            this.txtUser.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.OfficeXP;
            this.txtUser.Location = new System.Drawing.Point(104, 40);
            this.txtUser.MaxLength = 16;
            this.txtUser.Name = "txtUser";
            this.txtUser.Size = new System.Drawing.Size(120, 21);
            this.txtUser.TabIndex = 40;
            this.txtUser.ValueChanged += new System.EventHandler(this.txtUser_ValueChanged);
            // 
            // txtPW
            // 
            appearance3.FontData.Bold = Infragistics.Win.DefaultableBoolean.False;
            appearance3.FontData.Italic = Infragistics.Win.DefaultableBoolean.False;
            appearance3.FontData.Name = "Microsoft Sans Serif";
            appearance3.FontData.SizeInPoints = 8.25F;
            appearance3.FontData.Strikeout = Infragistics.Win.DefaultableBoolean.False;
            appearance3.FontData.Underline = Infragistics.Win.DefaultableBoolean.False;
            this.txtPW.Appearance = appearance3;
            this.txtPW.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.OfficeXP;
            this.txtPW.Location = new System.Drawing.Point(104, 72);
            this.txtPW.MaxLength = 16;
            this.txtPW.Name = "txtPW";
            this.txtPW.PasswordChar = '*';
            this.txtPW.Size = new System.Drawing.Size(120, 21);
            this.txtPW.TabIndex = 50;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.lblChangeLogin);
            this.groupBox1.Controls.Add(this.txtPW);
            this.groupBox1.Controls.Add(this.txtUser);
            this.groupBox1.Controls.Add(this.lblUser);
            this.groupBox1.Controls.Add(this.lblPW);
            this.groupBox1.Location = new System.Drawing.Point(8, 120);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(264, 104);
            this.groupBox1.TabIndex = 46;
            this.groupBox1.TabStop = false;
            // 
            // lblChangeLogin
            // 
            this.lblChangeLogin.Location = new System.Drawing.Point(16, 16);
            this.lblChangeLogin.Name = "lblChangeLogin";
            this.lblChangeLogin.Size = new System.Drawing.Size(232, 24);
            this.lblChangeLogin.TabIndex = 46;
            this.lblChangeLogin.Text = "Change user login to:";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.txtLoggedInAs);
            this.groupBox2.Controls.Add(this.lblLoggedInAs);
            this.groupBox2.Location = new System.Drawing.Point(8, 16);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(264, 96);
            this.groupBox2.TabIndex = 47;
            this.groupBox2.TabStop = false;
            // 
            // lorsaTecUserRole
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(288, 277);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "lorsaTecUserRole";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Roles";
            this.Load += new System.EventHandler(this.lorsaTecUserRole_Load);
            ((System.ComponentModel.ISupportInitialize)(this.txtLoggedInAs)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtUser)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtPW)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Every lookup except the title falls back to an empty string, so a missing translation
		/// leaves that label or role text blank. It must run before SetControls, which reads the
		/// role texts filled here.
		/// </summary>
		private void SetLanguage()
		{
			this.Text    = this.mobjCulture.GetText("lbl_" + ClassCode + "000", "Roles"); // Roles
			this.lblChangeLogin.Text = this.mobjCulture.GetText("lbl_" + ClassCode + "001", ""); // Change user login to:
			this.lblUser.Text = this.mobjCulture.GetText("lbl_" + ClassCode + "002", ""); //User:
			this.lblPW.Text  = this.mobjCulture.GetText("lbl_" + ClassCode + "003", ""); // Password:
			this.btnOK.Text  = this.mobjCulture.GetText("lbl_" + ClassCode + "004", ""); // OK
			this.btnCancel.Text    = this.mobjCulture.GetText("lbl_" + ClassCode + "005", ""); // Cancel
			this.lblLoggedInAs.Text  = this.mobjCulture.GetText("lbl_" + ClassCode + "007", "");
            //internal strings
            this.mstrUserText = this.mobjCulture.GetText("lbl_" + ClassCode + "008", "");
            this.mstrAdminText = this.mobjCulture.GetText("lbl_" + ClassCode + "009", "");
            this.mstrCalUserText = this.mobjCulture.GetText("lbl_" + ClassCode + "010", "");
            this.mstrPowerUserText = this.mobjCulture.GetText("lbl_" + ClassCode + "011", "");
		}

        /// <summary>
        /// Maps the global role code to its display text: 23 to admin, 34 to power user, 44 to cal
        /// user. Any other value, such as 99 or 0, shows the plain user text.
        /// </summary>
        private void SetControls()
        {
            if (ZEUtility.GlobalAppSettings.User.Role == 23)
            {
                this.txtLoggedInAs.Text = mstrAdminText;
            }
            else if (ZEUtility.GlobalAppSettings.User.Role == 34)
            {
                this.txtLoggedInAs.Text = mstrPowerUserText;
            }
            else if (ZEUtility.GlobalAppSettings.User.Role == 44)
            {
                this.txtLoggedInAs.Text = mstrCalUserText;
            }
            else
            {
                this.txtLoggedInAs.Text = mstrUserText;
            }
        }

        /// <summary>
        /// The designer starts OK disabled, so the button stays off until at least one character is
        /// typed. Clearing the box turns it off again.
        /// </summary>
        private void txtUser_ValueChanged(object sender, EventArgs e)
        {
            if (this.txtUser.Text == "")
            {
                this.btnOK.Enabled = false;
            }
            else
            {
                this.btnOK.Enabled = true;
            }
        }

        /// <summary>
        /// The typed name must equal a role text exactly, with case counted. Because an empty name
        /// keeps OK disabled, a role text left blank by a missing translation can never be matched.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            int nRole = 0;
            bool blnChecker = false;
            //check for admin pw
            if (this.txtUser.Text == mstrAdminText)
            {
                lorsaTecHelperTools helpTool = new lorsaTecHelperTools();
                helpTool.Encrypt(this.txtPW.Text);
                // If no password is stored for this role, nRole stays 0 and the click ends in the
                // warning below.
                if (ZEUtility.GlobalAppSettings.User.APW != null)
                {
                    // The stored password is decrypted and compared as plain text with the typed
                    // password. For example, stored "abc" and typed "abc" sets nRole to 23.
                    string strDecryptedPW = helpTool.Decrypt(ZEUtility.GlobalAppSettings.User.APW);
                    if (strDecryptedPW == this.txtPW.Text)
                    {
                        nRole = 23;
                    }
                }
            }
            //check for power user pw
            else if (this.txtUser.Text == mstrPowerUserText)
            {
                lorsaTecHelperTools helpTool = new lorsaTecHelperTools();
                helpTool.Encrypt(this.txtPW.Text);
                if (ZEUtility.GlobalAppSettings.User.PUPW != null)
                {
                    string strDecryptedPW = helpTool.Decrypt(ZEUtility.GlobalAppSettings.User.PUPW);
                    if (strDecryptedPW == this.txtPW.Text)
                    {
                        nRole = 34;
                    }
                }
            }
            //check for cal user pw
            else if (this.txtUser.Text == mstrCalUserText)
            {
                lorsaTecHelperTools helpTool = new lorsaTecHelperTools();
                helpTool.Encrypt(this.txtPW.Text);
                if (ZEUtility.GlobalAppSettings.User.CUPW != null)
                {
                    string strDecryptedPW = helpTool.Decrypt(ZEUtility.GlobalAppSettings.User.CUPW);
                    if (strDecryptedPW == this.txtPW.Text)
                    {
                        nRole = 44;
                    }
                }
            }
            else if (this.txtUser.Text == mstrUserText)
            {
                // The plain user role needs no password; the flag alone chooses role 99 below.
                blnChecker = true;
            }
            
            // At most one of nRole or blnChecker is set. Each successful branch writes the role,
            // persists it with SaveData and then closes, so the new role is saved before the
            // dialog goes away.
            if (nRole == 44)
            {
                ZEUtility.GlobalAppSettings.User.Role = 44;
                ZEUtility.GlobalAppSettings.SaveData();
                Close();
            }
            else if (nRole == 34)
            {
                ZEUtility.GlobalAppSettings.User.Role = 34;
                ZEUtility.GlobalAppSettings.SaveData();
                Close();
            }
            else if (nRole == 23)
            {
                ZEUtility.GlobalAppSettings.User.Role = 23;
                ZEUtility.GlobalAppSettings.SaveData();
                Close();
            }
            else if (blnChecker == true)
            {
                ZEUtility.GlobalAppSettings.User.Role = 99;
                ZEUtility.GlobalAppSettings.SaveData();
                Close();
            }
            else
            {
                // Uzytkownik nieokreslony lub hasla nie zgadzaja sie
                MessageBox.Show(this.mobjCulture.GetText("lbl_" + ClassCode + "006", ""), this.mobjCulture.GetText("lbl_" + ClassCode + "000", "Roles"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// SetLanguage must come first, because SetControls displays the role texts that
        /// SetLanguage fills.
        /// </summary>
        private void lorsaTecUserRole_Load(object sender, EventArgs e)
        {
            SetLanguage();
            SetControls();
        }
	}
}
