/*
 * Dialog that collects a name, description and parent folder for a new project and creates the
 * project on disk. Editing either text box revalidates the name, enables Browse and OK
 * accordingly, and previews the project file path as folder\name\name.gtp. On OK it creates that
 * folder, saves the project file, creates a data subfolder and copies three template files named
 * by the application settings into it. If the folder already exists, OK sets a flag that the
 * Closing handler uses to keep the dialog open once. Load suggests the first unused name, so
 * callers should set InitialPath before showing the dialog and read ZEProject afterwards.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using ZenviNex;
using DordaVik;

namespace RaldaZa
{
  /// <summary>
  /// Summary description for lorsaTecNewProjectDlg.
  /// </summary>
  public class lorsaTecNewProjectDlg : System.Windows.Forms.Form
  {
    #region Windows Form Designer generated code
		private const string ClassCode = "211";

    private Infragistics.Win.UltraWinEditors.UltraTextEditor txtProjectName;
    private System.Windows.Forms.Label lblProjectName;
    private Infragistics.Win.UltraWinEditors.UltraTextEditor txtProjectDesc;
    private Infragistics.Win.UltraWinEditors.UltraTextEditor txtProjectPath;
    private System.Windows.Forms.Label lblProjectDesc;
    private System.Windows.Forms.Label lblProjectPath;
    private Infragistics.Win.Misc.UltraButton btnBrowse;
    private Infragistics.Win.Misc.UltraButton btnOK;
    private Infragistics.Win.Misc.UltraButton btnCancel;
    private System.ComponentModel.Container components = null;
    private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog1;
    private System.Windows.Forms.Label lblLocationFileText;
    /// <summary>
    /// Displays the full path of the project file that OK would create.
    /// </summary>
    private Infragistics.Win.Misc.UltraLabel lblLocation;

    #endregion

    #region Private Members
    // language object
    private lorsaTecCulture mobjCulture = ZEUtility.GlobalCulture;
    // used to store the word "Project" taken from the language DB
    private string mstrProjectText = "";
    // used to control the closing of the form if the name is invalid
    private bool mblnCancelClose =false;
    #endregion

    //
    // Definition of lorsaTecProject object
    //
    private lorsaTecProject mobjProject = new lorsaTecProject();

    public lorsaTecNewProjectDlg()
    {
      InitializeComponent();
    }

    #region Windows Form Designer generated code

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

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
			Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(lorsaTecNewProjectDlg));
			this.txtProjectName = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
			this.lblProjectName = new System.Windows.Forms.Label();
			this.txtProjectDesc = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
			this.txtProjectPath = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
			this.lblProjectDesc = new System.Windows.Forms.Label();
			this.lblProjectPath = new System.Windows.Forms.Label();
			this.btnBrowse = new Infragistics.Win.Misc.UltraButton();
			this.btnOK = new Infragistics.Win.Misc.UltraButton();
			this.btnCancel = new Infragistics.Win.Misc.UltraButton();
			this.folderBrowserDialog1 = new System.Windows.Forms.FolderBrowserDialog();
			this.lblLocationFileText = new System.Windows.Forms.Label();
			this.lblLocation = new Infragistics.Win.Misc.UltraLabel();
			((System.ComponentModel.ISupportInitialize)(this.txtProjectName)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.txtProjectDesc)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.txtProjectPath)).BeginInit();
			this.SuspendLayout();
			// 
			// txtProjectName
			// 
			this.txtProjectName.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2003;
			this.txtProjectName.Location = new System.Drawing.Point(25, 40);
			this.txtProjectName.MaxLength = 100;
			this.txtProjectName.Name = "txtProjectName";
			this.txtProjectName.Size = new System.Drawing.Size(224, 21);
			this.txtProjectName.TabIndex = 30;
			this.txtProjectName.ValueChanged += new System.EventHandler(this.txtProjectName_ValueChanged);
			// 
			// lblProjectName
			// 
			this.lblProjectName.Location = new System.Drawing.Point(25, 25);
			this.lblProjectName.Name = "lblProjectName";
			this.lblProjectName.Size = new System.Drawing.Size(224, 20);
			this.lblProjectName.TabIndex = 1;
			this.lblProjectName.Text = "Name";
			// 
			// txtProjectDesc
			// 
			this.txtProjectDesc.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2003;
			this.txtProjectDesc.Location = new System.Drawing.Point(25, 90);
			this.txtProjectDesc.MaxLength = 500;
			this.txtProjectDesc.Multiline = true;
			this.txtProjectDesc.Name = "txtProjectDesc";
			this.txtProjectDesc.Size = new System.Drawing.Size(325, 56);
			this.txtProjectDesc.TabIndex = 40;
			// 
			// txtProjectPath
			// 
			appearance1.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
			this.txtProjectPath.Appearance = appearance1;
			this.txtProjectPath.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2003;
			this.txtProjectPath.Location = new System.Drawing.Point(25, 175);
			this.txtProjectPath.Name = "txtProjectPath";
			this.txtProjectPath.Size = new System.Drawing.Size(224, 21);
			this.txtProjectPath.TabIndex = 50;
			this.txtProjectPath.ValueChanged += new System.EventHandler(this.txtProjectPath_ValueChanged);
			// 
			// lblProjectDesc
			// 
			this.lblProjectDesc.Location = new System.Drawing.Point(25, 75);
			this.lblProjectDesc.Name = "lblProjectDesc";
			this.lblProjectDesc.Size = new System.Drawing.Size(225, 20);
			this.lblProjectDesc.TabIndex = 4;
			this.lblProjectDesc.Text = "Description";
			// 
			// lblProjectPath
			// 
			this.lblProjectPath.Location = new System.Drawing.Point(25, 160);
			this.lblProjectPath.Name = "lblProjectPath";
			this.lblProjectPath.Size = new System.Drawing.Size(225, 20);
			this.lblProjectPath.TabIndex = 5;
			this.lblProjectPath.Text = "Location";
			// 
			// btnBrowse
			// 
			appearance2.ImageHAlign = Infragistics.Win.HAlign.Center;
			this.btnBrowse.Appearance = appearance2;
			this.btnBrowse.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Office2003Button;
			this.btnBrowse.Location = new System.Drawing.Point(255, 175);
			this.btnBrowse.Name = "btnBrowse";
			this.btnBrowse.Size = new System.Drawing.Size(95, 24);
			this.btnBrowse.TabIndex = 60;
			this.btnBrowse.Text = "&Browse";
			this.btnBrowse.Click += new System.EventHandler(this.btnBrowse_Click);
			// 
			// btnOK
			// 
			appearance3.ImageHAlign = Infragistics.Win.HAlign.Center;
			this.btnOK.Appearance = appearance3;
			this.btnOK.BackColor = System.Drawing.Color.PaleGoldenrod;
			this.btnOK.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Office2003Button;
			this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOK.Location = new System.Drawing.Point(235, 280);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(75, 25);
			this.btnOK.TabIndex = 10;
			this.btnOK.Text = "&OK";
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// btnCancel
			// 
			appearance4.ImageHAlign = Infragistics.Win.HAlign.Center;
			this.btnCancel.Appearance = appearance4;
			this.btnCancel.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Office2003Button;
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(320, 280);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 25);
			this.btnCancel.TabIndex = 20;
			this.btnCancel.Text = "&Cancel";
			// 
			// folderBrowserDialog1
			// 
			this.folderBrowserDialog1.Description = "Select location";
			// 
			// lblLocationFileText
			// 
			this.lblLocationFileText.Location = new System.Drawing.Point(25, 210);
			this.lblLocationFileText.Name = "lblLocationFileText";
			this.lblLocationFileText.Size = new System.Drawing.Size(225, 15);
			this.lblLocationFileText.TabIndex = 32;
			this.lblLocationFileText.Text = "Location";
			// 
			// lblLocation
			// 
			appearance5.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
			this.lblLocation.Appearance = appearance5;
			this.lblLocation.Location = new System.Drawing.Point(25, 230);
			this.lblLocation.Name = "lblLocation";
			this.lblLocation.Size = new System.Drawing.Size(370, 45);
			this.lblLocation.TabIndex = 33;
			this.lblLocation.Text = "ultraLabel1";
			// 
			// lorsaTecNewProjectDlg
			// 
			this.AcceptButton = this.btnOK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(409, 315);
			this.Controls.Add(this.lblLocation);
			this.Controls.Add(this.lblLocationFileText);
			this.Controls.Add(this.txtProjectPath);
			this.Controls.Add(this.txtProjectDesc);
			this.Controls.Add(this.txtProjectName);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnBrowse);
			this.Controls.Add(this.lblProjectPath);
			this.Controls.Add(this.lblProjectDesc);
			this.Controls.Add(this.lblProjectName);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "lorsaTecNewProjectDlg";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "New Project";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.lorsaTecNewProjectDlg_Closing);
			this.Load += new System.EventHandler(this.lorsaTecNewProjectDlg_Load);
			((System.ComponentModel.ISupportInitialize)(this.txtProjectName)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txtProjectDesc)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txtProjectPath)).EndInit();
			this.ResumeLayout(false);

    }
    #endregion

    #region Methods
    
    /// <summary>
    /// Translate form controls to language defined in language DB
    /// </summary>
    private void SetLanguage()
    {
            this.Text = this.mobjCulture.GetText("lbl_"+"211"+"000", "New Project");
            this.lblProjectDesc.Text = this.mobjCulture.GetText("lbl_"+"211"+"001", "Description");
            this.lblProjectName.Text = this.mobjCulture.GetText("lbl_"+"211"+"002", "Name");
            this.lblProjectPath.Text = this.mobjCulture.GetText("lbl_"+"211"+"003", "Location");
            
            this.btnCancel.Text = this.mobjCulture.GetText("lbl_"+"211"+"004", "Cancel");
            this.btnOK.Text = this.mobjCulture.GetText("lbl_"+"211"+"005", "OK");
            this.folderBrowserDialog1.Description = this.mobjCulture.GetText("lbl_"+"211"+"006", "Location");
            this.btnBrowse.Text = this.mobjCulture.GetText("lbl_"+"211"+"007", "Browse");
            // GetInitialName builds its suggestions from this word, so SetLanguage must run before
            // it, as it does in Load.
            this.mstrProjectText = this.mobjCulture.GetText("lbl_"+"211"+"008", "Project");
            this.lblLocationFileText.Text = this.mobjCulture.GetText("lbl_"+"211"+"009", "Project File");
    }

    // event handlers
    private void txtProjectName_ValueChanged(object sender, System.EventArgs e)
    {
      string strProjectName = txtProjectName.Text;
      // Beyond the platform's invalid path characters, these reject both directory separators, the
      // path list separator, the drive separator and the two wildcards, so the name is always a
      // single folder segment.
      char[] charArray = new char[6] { Path.AltDirectorySeparatorChar, 
                                       Path.DirectorySeparatorChar, 
                                       Path.PathSeparator, 
                                       Path.VolumeSeparatorChar,
                                       '*',
                                       '?' };   

      // project name must not be empty and must not contain invalid characters
      if (strProjectName.Trim().ToString() == "" ||
          strProjectName.IndexOfAny(Path.InvalidPathChars) != -1 ||
          strProjectName.IndexOfAny(charArray) != -1)
      {
          // An invalid name disables Browse too; txtProjectPath_ValueChanged reads Browse's state
          // as the name's validity.
          btnBrowse.Enabled = false;
          btnOK.Enabled = false;
      }
      else
      {
          btnBrowse.Enabled = true;
          // A valid name still needs a non-empty location before OK is enabled.
          btnOK.Enabled = txtProjectPath.Text.Trim().ToString() != "";
      }

      // With location "D:\Work" and name "Project1" the preview reads
      // "D:\Work\Project1\Project1.gtp".
      string strProjectPath = txtProjectPath.Text+ "\\" + strProjectName;
      lblLocation.Text = strProjectPath + "\\" + strProjectName + ".gtp";
    }

    private void txtProjectPath_ValueChanged(object sender, System.EventArgs e)
    {
      // project path must not be empty
      if (txtProjectPath.Text.Trim().ToString() == "")
      {
          // This checks the path; the name rules are applied in txtProjectName_ValueChanged,
          // which keeps Browse enabled only while the name is valid.
          btnOK.Enabled = false;
      }
      else
          btnOK.Enabled = btnBrowse.Enabled;

      // Same preview as in txtProjectName_ValueChanged, refreshed when the location changes.
      string strProjectPath = txtProjectPath.Text + "\\" + txtProjectName.Text;
      lblLocation.Text = strProjectPath + "\\" + txtProjectName.Text + ".gtp";
    }

    private void btnBrowse_Click(object sender, System.EventArgs e)
    {
      // The dialog is pre-positioned only on a folder that exists.
      if (Directory.Exists(txtProjectPath.Text))
        folderBrowserDialog1.SelectedPath = txtProjectPath.Text;

      if (folderBrowserDialog1.ShowDialog() == DialogResult.OK)
      {
        // Assigning Text raises txtProjectPath_ValueChanged, which refreshes OK and the preview.
        txtProjectPath.Text = folderBrowserDialog1.SelectedPath;
      }
    }

    private void btnOK_Click(object sender, System.EventArgs e)
    {
			//
			// Assign the projet name, description and date to the lorsaTecProject object
			//
			mobjProject.General.Name = txtProjectName.Text;
			mobjProject.General.Description = txtProjectDesc.Text;
			// Stored as a short date string in the current culture's format.
			mobjProject.General.DateCreated = DateTime.Now.ToShortDateString();

			// Matches the folder shown in the preview; its existence decides between creating the
			// project and rejecting the name.
			string strProjectPath = txtProjectPath.Text + "\\" + txtProjectName.Text;
			//
			// We already have a project presented with the path, name and description
			// so we need to copy all project data files.
			//
			if(!Directory.Exists(strProjectPath))
			{
				lorsaTecAppSettings lobjAppSettings = ZEUtility.GlobalAppSettings;

        // create project directory
        Directory.CreateDirectory(strProjectPath);
				// The project file is saved inside the new folder before the data subfolder is
				// created.
				mobjProject.General.Path = strProjectPath;
				mobjProject.SaveData(strProjectPath + "\\" + txtProjectName.Text + ".gtp");

        // create subdirectory data
        strProjectPath = strProjectPath + "\\data\\";
        // The trailing backslash lets the template file names be appended directly in the copies
        // below.
        Directory.CreateDirectory(strProjectPath);

        // create files whithin the data sabdirectory - project DB
        File.Copy(lobjAppSettings.Path.AppPath+
                lobjAppSettings.Path.DBPth+
                lobjAppSettings.Path.DBTemplateFile,
                strProjectPath+ lobjAppSettings.Path.DBFile);

				// create files whithin the data sabdirectory - project folder
				File.Copy(lobjAppSettings.Path.AppPath+
					lobjAppSettings.Path.TablePath+
					lobjAppSettings.Path.HeadSettingsFile,
					strProjectPath+ lobjAppSettings.Path.HeadSettingsFile);

				// Source paths are plain concatenations of the settings values, so those values
				// must carry their own separators.
				File.Copy(lobjAppSettings.Path.AppPath+
					lobjAppSettings.Path.TablePath+
					lobjAppSettings.Path.ReferencesFile,
					strProjectPath+ lobjAppSettings.Path.ReferencesFile);
			}
			else
			{
				// btnOK closes the dialog through its DialogResult, so the flag is needed to keep
				// it open after this message.
				MessageBox.Show(mobjCulture.GetText("lbl_"+"211"+"010", "Name already exists."),
												this.Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				mblnCancelClose = true;
			}
		}

    private void lorsaTecNewProjectDlg_Load(object sender, System.EventArgs e)
    {
      SetLanguage();
      // InitialPath, if set before showing, is already in the location box when this search runs.
      txtProjectName.Text = GetInitialName();
    }

    // supporing methods
    private string GetInitialName()
    {
      bool blnFinded = false;
      string strInitialName="";
      // to start the suggested name by the property
      int intCnt = 1;

      // cycle till unique name is found
      while (!blnFinded)
      {
        // With the word "Project", the first pass tries "Project1"; if that folder exists under
        // the location, the next pass tries "Project2", and so on.
        strInitialName = mstrProjectText + intCnt.ToString();

        // if the directory does not exist - use default name
        if (!Directory.Exists(txtProjectPath.Text + "\\" + strInitialName))
        {
          blnFinded = true;
        }
        // The counter also advances after a match, but the returned name was fixed on that pass.
        intCnt ++;
      }
      return strInitialName;
    }

    private void lorsaTecNewProjectDlg_Closing(object sender, System.ComponentModel.CancelEventArgs e)
    {
      // The flag is cleared after use, so a later close attempt such as Cancel is not blocked.
      e.Cancel = mblnCancelClose;
      mblnCancelClose = false;
    }

    #endregion

    #region Properties
    public string InitialPath
    {
      // Set-only; writing the text box also triggers its ValueChanged handler.
      set { txtProjectPath.Text = value; }
    }

    // object for the new project
    public lorsaTecProject ZEProject
    {
      // Name, description and date are assigned at the start of btnOK_Click, before the duplicate
      // check.
      get {return mobjProject;}
    }
		#endregion
	}
}
