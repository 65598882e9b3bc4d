/*
 * Guides one import from a copied measurement folder. The browse step reads the chosen folder into
 * mobjGroups through lorsaTecDataImportWiz.ReadImportFolder and fills the checked list from that
 * collection. The import step hands the list and the same collection back to ImportCheckedGroups,
 * so both must come from the same read. Import stays off until a read has found at least one
 * group, which keeps the two from getting out of step.
 */
using System;
using System.IO;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using DordaVik;
using ZenviNex;

namespace RaldaZa
{
	/// <summary>
	/// Imports the measurements stored on a 1130 head into the open project. The head's storage
	/// holds one folder per group with one file per sequence, in the layout lorsaTecDataImportWiz
	/// reads; the user picks that folder, checks the groups and imports them.
	/// </summary>
	public class lorsaTecDataImportWizBelvalix1130 : System.Windows.Forms.Form
	{
		#region Private Variables
		/// <summary>
		/// Prefix for this form's culture keys: "lbl_" + ClassCode + a three-digit suffix, so
		/// suffix 001 gives lbl_247001.
		/// </summary>
		private const string ClassCode = "247";

		private System.Windows.Forms.Label lblDescription;
		private Infragistics.Win.UltraWinEditors.UltraTextEditor txtFolder;
		private Infragistics.Win.Misc.UltraButton btnBrowse;
		private System.Windows.Forms.CheckedListBox lstGroups;
		private Infragistics.Win.Misc.UltraButton btnImport;
		private Infragistics.Win.Misc.UltraButton btnCancel;
		private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog1;
		private System.ComponentModel.Container components = null;

		private lorsaTecCulture mobjCulture;
		private lorsaTecHead mobjActiveHead;
		/// <summary>
		/// Replaced, not merged, on every confirmed folder choice, so groups from an earlier folder
		/// do not carry over.
		/// </summary>
		private lorsaTecImportGroups mobjGroups = new lorsaTecImportGroups();
		#endregion

		/// <summary>Head and group of the last import; LastImportHead stays null when nothing was imported.</summary>
		public ImportWizData ImportData;

		public lorsaTecDataImportWizBelvalix1130()
		{
			InitializeComponent();

			mobjCulture = ZEUtility.GlobalCulture;
			// Culture and active head are read once here, so a head change while the dialog is
			// open is not seen by the import.
			mobjActiveHead = ZEUtility.GlobalHeads.ActiveHead;
		}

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
			this.txtFolder = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
			this.btnBrowse = new Infragistics.Win.Misc.UltraButton();
			this.lstGroups = new System.Windows.Forms.CheckedListBox();
			this.btnImport = new Infragistics.Win.Misc.UltraButton();
			this.btnCancel = new Infragistics.Win.Misc.UltraButton();
			this.folderBrowserDialog1 = new System.Windows.Forms.FolderBrowserDialog();
			((System.ComponentModel.ISupportInitialize)(this.txtFolder)).BeginInit();
			this.SuspendLayout();
			// 
			// lblDescription
			// 
			this.lblDescription.Location = new System.Drawing.Point(8, 8);
			this.lblDescription.Name = "lblDescription";
			this.lblDescription.Size = new System.Drawing.Size(336, 32);
			this.lblDescription.TabIndex = 0;
			this.lblDescription.Text = "Select the measurement folder of the glossmeter and the groups to import:";
			// 
			// txtFolder
			// 
			this.txtFolder.Location = new System.Drawing.Point(8, 44);
			this.txtFolder.Name = "txtFolder";
			this.txtFolder.ReadOnly = true;
			this.txtFolder.Size = new System.Drawing.Size(240, 21);
			this.txtFolder.TabIndex = 1;
			// 
			// btnBrowse
			// 
			this.btnBrowse.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Office2003;
			this.btnBrowse.Location = new System.Drawing.Point(256, 42);
			this.btnBrowse.Name = "btnBrowse";
			this.btnBrowse.Size = new System.Drawing.Size(88, 25);
			this.btnBrowse.TabIndex = 2;
			this.btnBrowse.Text = "Browse...";
			this.btnBrowse.Click += new System.EventHandler(this.btnBrowse_Click);
			// 
			// lstGroups
			// 
			this.lstGroups.CheckOnClick = true;
			this.lstGroups.Location = new System.Drawing.Point(8, 74);
			this.lstGroups.Name = "lstGroups";
			this.lstGroups.Size = new System.Drawing.Size(336, 124);
			this.lstGroups.TabIndex = 3;
			// 
			// btnImport
			// 
			this.btnImport.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Office2003;
			this.btnImport.Location = new System.Drawing.Point(160, 210);
			this.btnImport.Name = "btnImport";
			this.btnImport.Size = new System.Drawing.Size(88, 25);
			this.btnImport.TabIndex = 10;
			this.btnImport.Text = "Import";
			this.btnImport.Click += new System.EventHandler(this.btnImport_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Office2003;
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(256, 210);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(88, 25);
			this.btnCancel.TabIndex = 20;
			this.btnCancel.Text = "Cancel";
			// 
			// lorsaTecDataImportWizBelvalix1130
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(352, 245);
			this.Controls.Add(this.lblDescription);
			this.Controls.Add(this.txtFolder);
			this.Controls.Add(this.btnBrowse);
			this.Controls.Add(this.lstGroups);
			this.Controls.Add(this.btnImport);
			this.Controls.Add(this.btnCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "lorsaTecDataImportWizBelvalix1130";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Data Import Wizard";
			this.Load += new System.EventHandler(this.lorsaTecDataImportWizBelvalix1130_Load);
			((System.ComponentModel.ISupportInitialize)(this.txtFolder)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		private void lorsaTecDataImportWizBelvalix1130_Load(object sender, System.EventArgs e)
		{
			this.Text = mobjCulture.GetText("lbl_244000", "Data Import Wizard");
			this.lblDescription.Text = mobjCulture.GetText("lbl_" + ClassCode + "001", "");
			this.btnBrowse.Text = mobjCulture.GetText("lbl_" + ClassCode + "002", "Browse...");
			this.btnImport.Text = mobjCulture.GetText("lbl_244011", "Import");
			this.btnCancel.Text = mobjCulture.GetText("lbl_244002", "Cancel");
			// Import stays disabled until btnBrowse_Click reads a folder with at least one group.
			this.btnImport.Enabled = false;
		}

		private void btnBrowse_Click(object sender, System.EventArgs e)
		{
			// Cancelling the folder dialog keeps the previous folder, groups and button state.
			if (folderBrowserDialog1.ShowDialog() == DialogResult.OK)
			{
				txtFolder.Text = folderBrowserDialog1.SelectedPath;
				mobjGroups = lorsaTecDataImportWiz.ReadImportFolder(folderBrowserDialog1.SelectedPath);
				lorsaTecDataImportWiz.FillGroupsList(lstGroups, mobjGroups);
				this.btnImport.Enabled = mobjGroups.Count > 0;
			}
		}

		private void btnImport_Click(object sender, System.EventArgs e)
		{
			// The result is passed back only through ImportData; DialogResult is never set to OK
			// here, so callers read the field.
			ImportData = lorsaTecDataImportWiz.ImportCheckedGroups(lstGroups, mobjGroups, mobjActiveHead, ZEUtility.GlobalDataBase);
			Close();
		}
	}
}
