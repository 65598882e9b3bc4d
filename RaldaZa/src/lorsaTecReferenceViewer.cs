/*
 * Edits the shared reference list through a list box on the left and a detail pane on the right.
 * The form takes the global references, culture and active head when it is built. Load sets the
 * texts, shows one detail row per angle the head has, and fills the list; the list's selection
 * event then copies the chosen reference into the pane. mstrOldName ties the pane to a list entry:
 * Save adds when it is null and passes it to PutItem otherwise, and Delete removes by it. Both
 * write the whole list to its file at once and then refill the list.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;
using DordaVik;
using DallaLio;

namespace RaldaZa
{
	/// <summary>
	/// Adds, edits and removes the references of ZEUtility.GlobalReferences and saves them where
	/// they were read from: the project's data folder (ReferenceType 1) or the global table file.
	/// </summary>
    public class lorsaTecReferenceViewer : System.Windows.Forms.Form
	{
        private ListBox lstReferences;
        private Label lblName;
        private UltraTextEditor txtName;
        private Label lblValue;
        private Label lblUpperRange;
        private Label lblLowerRange;
        private lorsaTecReferenceDetailDetail ctlA1;
        private lorsaTecReferenceDetailDetail ctlA2;
        private lorsaTecReferenceDetailDetail ctlA3;
        private UltraButton btnNew;
        private UltraButton btnSave;
        private UltraButton btnDelete;
        private UltraButton btnClose;
        private GroupBox groupBox1;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		private DordaVik.lorsaTecCulture mobjCulture  = null; // For Language
        private lorsaTecReferences mobjReferences;
        /// <summary>
        /// Taken once in the constructor, so changing the active head while the form is open does
        /// not change which angle rows are shown.
        /// </summary>
        private ZenviNex.lorsaTecHead mobjActiveHead;
        /// <summary>Name of the reference shown, null for a new one.</summary>
        private string mstrOldName = null;

        /// <summary>
        /// Key prefix: "lbl_" + ClassCode + "005" gives "lbl_248005" for the New button.
        /// </summary>
        private string ClassCode = "248"; // for Language


        public lorsaTecReferenceViewer()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			//
			// Language
			//
            this.mobjCulture    = DordaVik.ZEUtility.GlobalCulture;
            this.mobjReferences = DordaVik.ZEUtility.GlobalReferences;
            this.mobjActiveHead = DordaVik.ZEUtility.GlobalHeads.ActiveHead;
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
            this.lstReferences = new System.Windows.Forms.ListBox();
            this.lblName = new System.Windows.Forms.Label();
            this.txtName = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.lblValue = new System.Windows.Forms.Label();
            this.lblUpperRange = new System.Windows.Forms.Label();
            this.lblLowerRange = new System.Windows.Forms.Label();
            this.ctlA1 = new DallaLio.lorsaTecReferenceDetailDetail();
            this.ctlA2 = new DallaLio.lorsaTecReferenceDetailDetail();
            this.ctlA3 = new DallaLio.lorsaTecReferenceDetailDetail();
            this.btnNew = new Infragistics.Win.Misc.UltraButton();
            this.btnSave = new Infragistics.Win.Misc.UltraButton();
            this.btnDelete = new Infragistics.Win.Misc.UltraButton();
            this.btnClose = new Infragistics.Win.Misc.UltraButton();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            ((System.ComponentModel.ISupportInitialize)(this.txtName)).BeginInit();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // lstReferences
            // 
            this.lstReferences.Location = new System.Drawing.Point(8, 16);
            this.lstReferences.Name = "lstReferences";
            this.lstReferences.Size = new System.Drawing.Size(150, 160);
            this.lstReferences.TabIndex = 1;
            this.lstReferences.SelectedIndexChanged += new System.EventHandler(this.lstReferences_SelectedIndexChanged);
            // 
            // lblName
            // 
            this.lblName.Location = new System.Drawing.Point(8, 20);
            this.lblName.Name = "lblName";
            this.lblName.Size = new System.Drawing.Size(80, 16);
            this.lblName.TabIndex = 2;
            this.lblName.Text = "Name";
            // 
            // txtName
            // 
            this.txtName.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.OfficeXP;
            this.txtName.Location = new System.Drawing.Point(96, 18);
            this.txtName.MaxLength = 50;
            this.txtName.Name = "txtName";
            this.txtName.Size = new System.Drawing.Size(178, 21);
            this.txtName.TabIndex = 3;
            // 
            // lblValue
            // 
            this.lblValue.Location = new System.Drawing.Point(100, 48);
            this.lblValue.Name = "lblValue";
            this.lblValue.Size = new System.Drawing.Size(55, 16);
            this.lblValue.TabIndex = 4;
            this.lblValue.Text = "Value";
            // 
            // lblUpperRange
            // 
            this.lblUpperRange.Location = new System.Drawing.Point(160, 48);
            this.lblUpperRange.Name = "lblUpperRange";
            this.lblUpperRange.Size = new System.Drawing.Size(55, 16);
            this.lblUpperRange.TabIndex = 5;
            this.lblUpperRange.Text = "Upper";
            // 
            // lblLowerRange
            // 
            this.lblLowerRange.Location = new System.Drawing.Point(220, 48);
            this.lblLowerRange.Name = "lblLowerRange";
            this.lblLowerRange.Size = new System.Drawing.Size(55, 16);
            this.lblLowerRange.TabIndex = 6;
            this.lblLowerRange.Text = "Lower";
            // 
            // ctlA1
            // 
            this.ctlA1.Location = new System.Drawing.Point(5, 66);
            this.ctlA1.Name = "ctlA1";
            this.ctlA1.Size = new System.Drawing.Size(270, 30);
            this.ctlA1.TabIndex = 7;
            // 
            // ctlA2
            // 
            this.ctlA2.Location = new System.Drawing.Point(5, 96);
            this.ctlA2.Name = "ctlA2";
            this.ctlA2.Size = new System.Drawing.Size(270, 30);
            this.ctlA2.TabIndex = 8;
            // 
            // ctlA3
            // 
            this.ctlA3.Location = new System.Drawing.Point(5, 126);
            this.ctlA3.Name = "ctlA3";
            this.ctlA3.Size = new System.Drawing.Size(270, 30);
            this.ctlA3.TabIndex = 9;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.lblName);
            this.groupBox1.Controls.Add(this.txtName);
            this.groupBox1.Controls.Add(this.lblValue);
            this.groupBox1.Controls.Add(this.lblUpperRange);
            this.groupBox1.Controls.Add(this.lblLowerRange);
            this.groupBox1.Controls.Add(this.ctlA1);
            this.groupBox1.Controls.Add(this.ctlA2);
            this.groupBox1.Controls.Add(this.ctlA3);
            this.groupBox1.Location = new System.Drawing.Point(168, 8);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(284, 168);
            this.groupBox1.TabIndex = 10;
            this.groupBox1.TabStop = false;
            // 
            // btnNew
            // 
            this.btnNew.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Office2003RoundedButton;
            this.btnNew.Location = new System.Drawing.Point(8, 188);
            this.btnNew.Name = "btnNew";
            this.btnNew.Size = new System.Drawing.Size(75, 25);
            this.btnNew.TabIndex = 20;
            this.btnNew.Text = "New";
            this.btnNew.Click += new System.EventHandler(this.btnNew_Click);
            // 
            // btnDelete
            // 
            this.btnDelete.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Office2003RoundedButton;
            this.btnDelete.Location = new System.Drawing.Point(88, 188);
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Size = new System.Drawing.Size(75, 25);
            this.btnDelete.TabIndex = 30;
            this.btnDelete.Text = "Delete";
            this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
            // 
            // btnSave
            // 
            this.btnSave.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Office2003RoundedButton;
            this.btnSave.Location = new System.Drawing.Point(296, 188);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(75, 25);
            this.btnSave.TabIndex = 40;
            this.btnSave.Text = "Save";
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // btnClose
            // 
            this.btnClose.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Office2003RoundedButton;
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.Location = new System.Drawing.Point(377, 188);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 25);
            this.btnClose.TabIndex = 50;
            this.btnClose.Text = "Close";
            // 
            // lorsaTecReferenceViewer
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.CancelButton = this.btnClose;
            this.ClientSize = new System.Drawing.Size(460, 222);
            this.Controls.Add(this.lstReferences);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.btnNew);
            this.Controls.Add(this.btnDelete);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.btnClose);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "lorsaTecReferenceViewer";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Manage References";
            this.Load += new System.EventHandler(this.lorsaTecReferenceViewer_Load);
            ((System.ComponentModel.ISupportInitialize)(this.txtName)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		#endregion

		private void SetLanguage()
		{
			this.Text    = this.mobjCulture.GetText("lbl_200060", "Manage References"); // Manage References
			this.lblName.Text = this.mobjCulture.GetText("lbl_" + ClassCode + "001", ""); // Name
			this.lblValue.Text = this.mobjCulture.GetText("lbl_" + ClassCode + "002", ""); // Value
			this.lblUpperRange.Text = this.mobjCulture.GetText("lbl_" + ClassCode + "003", ""); // Upper range
			this.lblLowerRange.Text = this.mobjCulture.GetText("lbl_" + ClassCode + "004", ""); // Lower range
			this.btnNew.Text = this.mobjCulture.GetText("lbl_" + ClassCode + "005", ""); // New
			this.btnSave.Text = this.mobjCulture.GetText("lbl_" + ClassCode + "006", ""); // Save
			this.btnDelete.Text = this.mobjCulture.GetText("lbl_" + ClassCode + "007", ""); // Delete
			this.btnClose.Text = this.mobjCulture.GetText("lbl_" + ClassCode + "008", ""); // Close
		}

        /// <summary>
        /// One detail line per angle of the active head; angles the head lacks stay hidden and
        /// keep their stored values.
        /// </summary>
        private void SetAngles()
        {
            this.ctlA1.Angle = mobjActiveHead.A1.AngleName;
            this.ctlA2.Angle = mobjActiveHead.A2.AngleName;
            this.ctlA3.Angle = mobjActiveHead.A3.AngleName;
            // Each bit of AnglesBin switches one row: with AnglesBin 5 (binary 101) rows A1 and A3
            // show and A2 hides.
            this.ctlA1.Visible = (mobjActiveHead.AnglesBin & 0x1) == 0x1;
            this.ctlA2.Visible = (mobjActiveHead.AnglesBin & 0x2) == 0x2;
            this.ctlA3.Visible = (mobjActiveHead.AnglesBin & 0x4) == 0x4;
        }

        /// <summary>
        /// Rebuilding the list drops the selection; selecting an item then raises
        /// SelectedIndexChanged, which fills the pane. strSelect is chosen if present, otherwise
        /// the first item. With no items a blank new reference is shown, so Save adds instead of
        /// going through PutItem.
        /// </summary>
        private void FillReferencesList(string strSelect)
        {
            this.lstReferences.Items.Clear();
            for (int i = 0; i < mobjReferences.Count; i++)
            {
                this.lstReferences.Items.Add(mobjReferences.Items[i]["Name"].ToString());
            }
            if (strSelect != null && this.lstReferences.Items.Contains(strSelect))
            {
                this.lstReferences.SelectedItem = strSelect;
            }
            else if (this.lstReferences.Items.Count > 0)
            {
                this.lstReferences.SelectedIndex = 0;
            }
            else
            {
                ShowReference(new lorsaTecReference(), null);
            }
        }

        /// <summary>
        /// The name passed in, not objReference.Name, decides the mode: null means the pane holds
        /// an unsaved reference, and Delete is disabled for it.
        /// </summary>
        private void ShowReference(lorsaTecReference objReference, string strName)
        {
            mstrOldName = strName;
            this.txtName.Text = objReference.Name;
            this.ctlA1.Value = objReference.A1Value;
            this.ctlA1.UpperRange = objReference.A1UpperRange;
            this.ctlA1.LowerRange = objReference.A1LowerRange;
            this.ctlA2.Value = objReference.A2Value;
            this.ctlA2.UpperRange = objReference.A2UpperRange;
            this.ctlA2.LowerRange = objReference.A2LowerRange;
            this.ctlA3.Value = objReference.A3Value;
            this.ctlA3.UpperRange = objReference.A3UpperRange;
            this.ctlA3.LowerRange = objReference.A3LowerRange;
            this.btnDelete.Enabled = strName != null;
        }

        /// <summary>
        /// Writes the list back to the file it was read from (see GTMain's project loading).
        /// </summary>
        private void SaveReferences()
        {
            // ReferenceType 1 writes ReferencesFile inside the data subfolder of the project path.
            // Every other value writes GlobalReferencesFile into AppPath joined with TablePath.
            if (mobjReferences.ReferenceType == 1)
            {
                mobjReferences.SaveData(ZEUtility.GlobalProject.General.Path + "\\data\\", ZEUtility.GlobalAppSettings.Path.ReferencesFile);
            }
            else
            {
                mobjReferences.SaveData(ZEUtility.GlobalAppSettings.Path.AppPath + ZEUtility.GlobalAppSettings.Path.TablePath, ZEUtility.GlobalAppSettings.Path.GlobalReferencesFile);
            }
        }

        private void lstReferences_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Index -1, as after ClearSelected in btnNew, is ignored, so the pane is not reloaded
            // when the selection is cleared.
            if (this.lstReferences.SelectedIndex >= 0)
            {
                string strName = this.lstReferences.SelectedItem.ToString();
                ShowReference(mobjReferences.GetItem(strName), strName);
            }
        }

        /// <summary>
        /// Clearing the selection first keeps a list row from staying highlighted while the pane
        /// holds a new, unsaved reference.
        /// </summary>
        private void btnNew_Click(object sender, EventArgs e)
        {
            this.lstReferences.ClearSelected();
            ShowReference(new lorsaTecReference(), null);
            this.txtName.Focus();
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            lorsaTecReference objReference = new lorsaTecReference();
            // The name is trimmed, so "  Gloss " is stored as "Gloss". Values of hidden angle rows
            // are taken as well.
            objReference.Name = this.txtName.Text.Trim();
            objReference.A1Value = this.ctlA1.Value;
            objReference.A1UpperRange = this.ctlA1.UpperRange;
            objReference.A1LowerRange = this.ctlA1.LowerRange;
            objReference.A2Value = this.ctlA2.Value;
            objReference.A2UpperRange = this.ctlA2.UpperRange;
            objReference.A2LowerRange = this.ctlA2.LowerRange;
            objReference.A3Value = this.ctlA3.Value;
            objReference.A3UpperRange = this.ctlA3.UpperRange;
            objReference.A3LowerRange = this.ctlA3.LowerRange;

            if (mstrOldName == null)
            {
                // Add refuses an empty name and a name already in the list.
                if (!mobjReferences.Add(objReference))
                {
                    MessageBox.Show(this.mobjCulture.GetText("lbl_" + ClassCode + "009", ""), this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
            }
            else
            {
                // PutItem receives both the edited reference and the name the pane was loaded
                // under. Add's checks for an empty or duplicate name are not made on this path.
                mobjReferences.PutItem(objReference, mstrOldName);
            }
            SaveReferences();
            // Refilling selects the saved name, which reloads the pane and sets mstrOldName to it,
            // so a second Save of the same entry goes through PutItem.
            FillReferencesList(objReference.Name);
        }

        private void btnDelete_Click(object sender, EventArgs e)
        {
            if (mstrOldName != null)
            {
                mobjReferences.Remove(mstrOldName);
                SaveReferences();
                // With null, the first remaining entry is selected, or a blank new reference is
                // shown if none is left.
                FillReferencesList(null);
            }
        }

        private void lorsaTecReferenceViewer_Load(object sender, EventArgs e)
        {
            SetLanguage();
            SetAngles();
            // Angle rows are set before the list fills, since filling triggers the selection that
            // loads values into them. The project's current reference is preselected when the list
            // holds it.
            FillReferencesList(ZEUtility.GlobalProject.General.Reference);
        }
	}
}
