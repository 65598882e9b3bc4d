/*
 * A dialog for managing the groups and sequences in the shared project data. It lists groups,
 * shows the sequences of a single selected group, and lets the user delete groups or sequences or
 * rename one group. The selection handlers queue the matching DataRow arrays from the first
 * project table, and the delete and rename buttons drain those queues to edit the rows in memory.
 * OK writes the edits through UpdateDB, and Cancel reverts the table with RejectChanges.
 */
#region Imports

using System;
using System.Windows.Forms;
using DordaVik;
using ZenviNex;

#endregion

namespace RaldaZa
{

public class cZEDBGroupViewer : System.Windows.Forms.Form
{
	#region Public

	
	public cZEDBGroupViewer()
	{
		InitializeComponent();

        //set member objects
		mobjCulture = ZEUtility.GlobalCulture;
		// Both objects must be set before Load fires, because SetLanguage and SetGroupsList read
		// them there.
		mobjDB = ZEUtility.GlobalDataBase;
	}
	
    protected override void Dispose(bool disposing) 
    {             
        if (disposing && components != null)
        {
            components.Dispose();
        }
        base.Dispose(disposing); 
    } 
	
    #endregion

	#region Private
	
    private const string ClassCode			= "205";
	

	private Infragistics.Win.Misc.UltraButton btnDelete;
    private System.ComponentModel.Container components;
	private Infragistics.Win.Misc.UltraButton btnCancel;
	private System.Windows.Forms.Label lblGuidance;
	private System.Windows.Forms.Label lblGroupsFound;
	private System.Windows.Forms.ColumnHeader Group;
	/// <summary>
	/// Holds one DataRow array per selected group. Each selection change rebuilds it, and Delete
	/// Group or Rename Group drains it.
	/// </summary>
	private System.Collections.Queue mcolGroupsCollection = new System.Collections.Queue();
	/// <summary>
	/// Holds one DataRow array per selected sequence of mstrCurrentGroup, rebuilt on each sequence
	/// selection change.
	/// </summary>
	private System.Collections.Queue mcolSequencesCollection = new System.Collections.Queue();
	private lorsaTecCulture mobjCulture;
	private lorsaTecDataBase mobjDB;
	private Infragistics.Win.Misc.UltraButton btnOK;
	private System.Windows.Forms.ListView lstSeqs;
	private System.Windows.Forms.ColumnHeader columnHeader1;
	private Infragistics.Win.Misc.UltraButton btnDeleteSeq;
	private System.Windows.Forms.Label lblGuidance2;
	private System.Windows.Forms.ListView lstGroups;
	private Infragistics.Win.Misc.UltraButton btnRenameGroup;
	/// <summary>
	/// The group whose sequences are shown. The sequence row filter uses it, and it is empty when
	/// no single group is shown.
	/// </summary>
	private string mstrCurrentGroup = "";
	private System.Windows.Forms.Label lblGuidance3;
	private System.Windows.Forms.Label lblGuidance4;
	
	private void InitializeComponent()
	{
        this.lstGroups = new System.Windows.Forms.ListView();
        this.Group = new System.Windows.Forms.ColumnHeader();
        this.btnDelete = new Infragistics.Win.Misc.UltraButton();
        this.btnCancel = new Infragistics.Win.Misc.UltraButton();
        this.lblGuidance = new System.Windows.Forms.Label();
        this.lblGroupsFound = new System.Windows.Forms.Label();
        this.btnOK = new Infragistics.Win.Misc.UltraButton();
        this.lstSeqs = new System.Windows.Forms.ListView();
        this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
        this.btnDeleteSeq = new Infragistics.Win.Misc.UltraButton();
        this.lblGuidance2 = new System.Windows.Forms.Label();
        this.btnRenameGroup = new Infragistics.Win.Misc.UltraButton();
        this.lblGuidance3 = new System.Windows.Forms.Label();
        this.lblGuidance4 = new System.Windows.Forms.Label();
        this.SuspendLayout();
        // 
        // lstGroups
        // 
        this.lstGroups.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        this.lstGroups.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.Group});
        this.lstGroups.FullRowSelect = true;
        this.lstGroups.GridLines = true;
        this.lstGroups.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
        this.lstGroups.HideSelection = false;
        this.lstGroups.Location = new System.Drawing.Point(30, 40);
        this.lstGroups.Name = "lstGroups";
        this.lstGroups.Size = new System.Drawing.Size(200, 200);
        this.lstGroups.TabIndex = 30;
        this.lstGroups.View = System.Windows.Forms.View.Details;
        this.lstGroups.SelectedIndexChanged += new System.EventHandler(this.lstGroups_SelectedIndexChanged);
        // 
        // Group
        // 
        this.Group.Text = "Groups";
        this.Group.Width = 200;
        // 
        // btnDelete
        // 
        this.btnDelete.ButtonStyle = Infragistics.Win.UIElementButtonStyle.VisualStudio2005Button;
        this.btnDelete.Enabled = false;
        this.btnDelete.Location = new System.Drawing.Point(30, 290);
        this.btnDelete.Name = "btnDelete";
        this.btnDelete.Size = new System.Drawing.Size(135, 25);
        this.btnDelete.TabIndex = 50;
        this.btnDelete.Text = "Delete Group";
        this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
        // 
        // btnCancel
        // 
        this.btnCancel.ButtonStyle = Infragistics.Win.UIElementButtonStyle.VisualStudio2005Button;
        this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        this.btnCancel.Location = new System.Drawing.Point(320, 380);
        this.btnCancel.Name = "btnCancel";
        this.btnCancel.Size = new System.Drawing.Size(75, 25);
        this.btnCancel.TabIndex = 20;
        this.btnCancel.Text = "Cancel";
        this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
        // 
        // lblGuidance
        // 
        this.lblGuidance.Location = new System.Drawing.Point(30, 240);
        this.lblGuidance.Name = "lblGuidance";
        this.lblGuidance.Size = new System.Drawing.Size(200, 45);
        this.lblGuidance.TabIndex = 10;
        this.lblGuidance.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        // 
        // lblGroupsFound
        // 
        this.lblGroupsFound.Location = new System.Drawing.Point(10, 10);
        this.lblGroupsFound.Name = "lblGroupsFound";
        this.lblGroupsFound.Size = new System.Drawing.Size(530, 20);
        this.lblGroupsFound.TabIndex = 11;
        this.lblGroupsFound.Text = "Grops found:";
        // 
        // btnOK
        // 
        this.btnOK.ButtonStyle = Infragistics.Win.UIElementButtonStyle.VisualStudio2005Button;
        this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
        this.btnOK.Location = new System.Drawing.Point(235, 380);
        this.btnOK.Name = "btnOK";
        this.btnOK.Size = new System.Drawing.Size(75, 25);
        this.btnOK.TabIndex = 10;
        this.btnOK.Text = "OK";
        this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
        // 
        // lstSeqs
        // 
        this.lstSeqs.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        this.lstSeqs.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1});
        this.lstSeqs.FullRowSelect = true;
        this.lstSeqs.GridLines = true;
        this.lstSeqs.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
        this.lstSeqs.HideSelection = false;
        this.lstSeqs.Location = new System.Drawing.Point(240, 40);
        this.lstSeqs.Name = "lstSeqs";
        this.lstSeqs.Size = new System.Drawing.Size(130, 200);
        this.lstSeqs.TabIndex = 40;
        this.lstSeqs.View = System.Windows.Forms.View.Details;
        this.lstSeqs.SelectedIndexChanged += new System.EventHandler(this.lstSeqs_SelectedIndexChanged);
        // 
        // columnHeader1
        // 
        this.columnHeader1.Text = "Sequences";
        this.columnHeader1.Width = 127;
        // 
        // btnDeleteSeq
        // 
        this.btnDeleteSeq.ButtonStyle = Infragistics.Win.UIElementButtonStyle.VisualStudio2005Button;
        this.btnDeleteSeq.Enabled = false;
        this.btnDeleteSeq.Location = new System.Drawing.Point(240, 290);
        this.btnDeleteSeq.Name = "btnDeleteSeq";
        this.btnDeleteSeq.Size = new System.Drawing.Size(105, 25);
        this.btnDeleteSeq.TabIndex = 60;
        this.btnDeleteSeq.Text = "Delete Seq";
        this.btnDeleteSeq.Click += new System.EventHandler(this.btnDeleteSeq_Click);
        // 
        // lblGuidance2
        // 
        this.lblGuidance2.Location = new System.Drawing.Point(245, 240);
        this.lblGuidance2.Name = "lblGuidance2";
        this.lblGuidance2.Size = new System.Drawing.Size(130, 45);
        this.lblGuidance2.TabIndex = 16;
        this.lblGuidance2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        // 
        // btnRenameGroup
        // 
        this.btnRenameGroup.ButtonStyle = Infragistics.Win.UIElementButtonStyle.VisualStudio2005Button;
        this.btnRenameGroup.Enabled = false;
        this.btnRenameGroup.Location = new System.Drawing.Point(30, 380);
        this.btnRenameGroup.Name = "btnRenameGroup";
        this.btnRenameGroup.Size = new System.Drawing.Size(135, 25);
        this.btnRenameGroup.TabIndex = 61;
        this.btnRenameGroup.Text = "Rename Group";
        this.btnRenameGroup.Click += new System.EventHandler(this.btnRenameGroup_Click);
        // 
        // lblGuidance3
        // 
        this.lblGuidance3.Location = new System.Drawing.Point(30, 325);
        this.lblGuidance3.Name = "lblGuidance3";
        this.lblGuidance3.Size = new System.Drawing.Size(200, 25);
        this.lblGuidance3.TabIndex = 62;
        this.lblGuidance3.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
        // 
        // lblGuidance4
        // 
        this.lblGuidance4.Location = new System.Drawing.Point(30, 350);
        this.lblGuidance4.Name = "lblGuidance4";
        this.lblGuidance4.Size = new System.Drawing.Size(200, 30);
        this.lblGuidance4.TabIndex = 63;
        // 
        // cZEDBGroupViewer
        // 
        this.AcceptButton = this.btnOK;
        this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
        this.ClientSize = new System.Drawing.Size(404, 415);
        this.Controls.Add(this.lblGuidance4);
        this.Controls.Add(this.lblGuidance3);
        this.Controls.Add(this.btnRenameGroup);
        this.Controls.Add(this.lblGuidance2);
        this.Controls.Add(this.btnDeleteSeq);
        this.Controls.Add(this.lstSeqs);
        this.Controls.Add(this.btnOK);
        this.Controls.Add(this.lblGroupsFound);
        this.Controls.Add(this.lblGuidance);
        this.Controls.Add(this.btnCancel);
        this.Controls.Add(this.btnDelete);
        this.Controls.Add(this.lstGroups);
        this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.MinimumSize = new System.Drawing.Size(0, 290);
        this.Name = "cZEDBGroupViewer";
        this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
        this.Text = "cZEDBGroupViewer";
        this.Load += new System.EventHandler(this.cZEDBGroupViewer_Load);
        this.ResumeLayout(false);
	}
	#endregion

	#region Events

	private void cZEDBGroupViewer_Load(object sender, System.EventArgs e)
	{
		#region Language

		SetLanguage();
		SetGroupsList();

		#endregion // Language
	}
	#endregion
	#region Methods

	private void SetLanguage()
	{
        #region Set Form

        this.Text = mobjCulture.GetText("lbl_205000", "Groups"); //Groups
		
        #endregion // Set Form

        #region Set Controls

        lblGroupsFound.Text = mobjCulture.GetText("lbl_205001", ""); //Groups found
		lblGuidance.Text = mobjCulture.GetText("lbl_205002", "");
		btnCancel.Text = mobjCulture.GetText("lbl_205003", ""); //Cancel
		btnDelete.Text = mobjCulture.GetText("lbl_205004", ""); //Delete group
		lblGuidance2.Text = mobjCulture.GetText("lbl_205005", "");
		btnDeleteSeq.Text = mobjCulture.GetText("lbl_205006", ""); //Delete Seq
		lstGroups.Columns[0].Text = mobjCulture.GetText("lbl_205007", ""); //Groups
		lstSeqs.Columns[0].Text = mobjCulture.GetText("lbl_205008", ""); //Sequences
		lblGuidance3.Text = mobjCulture.GetText("lbl_205009", "");
        lblGuidance4.Text = mobjCulture.GetText("lbl_205012", "");
        btnRenameGroup.Text = mobjCulture.GetText("lbl_205010", ""); //Rename Group

		#endregion
	}

	private void SetGroupsList()
	{
		System.Data.DataTable tmpDataTable;
		tmpDataTable = mobjDB.GetGroups();
		lstGroups.Items.Clear();

		foreach(System.Data.DataRow item in tmpDataTable.Rows)
		{
			// Rows whose first column is DBNull are skipped, so a null group name never appears in
			// the list.
			if(item[0].GetType()!= typeof(System.DBNull))
			{
				lstGroups.Items.Add(item[0].ToString());
			}
		}
	}

	private void SetSequencesList(string GroupName)
	{
		mstrCurrentGroup = GroupName;

		lstSeqs.Items.Clear();

		// An empty name only clears the list and the current group. Deleting groups relies on this
		// to blank the sequence pane.
		if(GroupName == "")
			return;

		System.Data.DataTable tmpDataTable;
		tmpDataTable = mobjDB.GetSequences(GroupName);

		foreach(System.Data.DataRow item in tmpDataTable.Rows)
		{
			if(item[0].GetType()!= typeof(System.DBNull))
			{
				lstSeqs.Items.Add(item[0].ToString());
			}
		}
	}
	
	#endregion

	private void btnDelete_Click(object sender, System.EventArgs e)
	{
		lorsaTecWait tmpWait = new lorsaTecWait();
		tmpWait.Show();
		this.Cursor = Cursors.WaitCursor;

		// Count is read once before the loop because each Dequeue shrinks it. With three selected
		// groups, the loop dequeues exactly three arrays.
		int iCollectionCount = mcolGroupsCollection.Count;

		for(int x=0; x<iCollectionCount; x++)
		{
			System.Data.DataRow[] OneGroupCollection;
			OneGroupCollection = (System.Data.DataRow[])mcolGroupsCollection.Dequeue();

			foreach(System.Data.DataRow item in OneGroupCollection)
			{
				// Delete removes a newly added row outright and marks any other row as Deleted, so
				// Cancel can still restore it through RejectChanges.
				item.Delete();
			}
		}

		SetGroupsList();
		SetSequencesList("");
		this.Cursor = Cursors.Default;
		tmpWait.Close();
		tmpWait.Dispose();
	}

	private void lstGroups_SelectedIndexChanged(object sender, System.EventArgs e)
	{
		// Rows queued by an earlier selection are dropped, so a later delete acts only on what is
		// selected now.
		mcolGroupsCollection.Clear();
		btnRenameGroup.Enabled = false;
        
		if(lstGroups.SelectedItems.Count>0)
		{
			btnDelete.Enabled = true;
			lstSeqs.Items.Clear();
			
			foreach(ListViewItem item1 in lstGroups.SelectedItems)
			{
				System.Data.DataRow[] tmpDR;
				// Single quotes are doubled for the Select filter, so a group named a'b becomes
				// Grp = 'a''b'.
				tmpDR = mobjDB.ProjectData.Tables[0].Select("Grp = '" + item1.Text.Replace("'", "''") + "'");

				mcolGroupsCollection.Enqueue(tmpDR);
			}

			// Sequences and renaming are offered only for exactly one group; with several
			// selected, the sequence list stays empty.
			if(lstGroups.SelectedItems.Count == 1)
			{
				SetSequencesList(lstGroups.SelectedItems[0].Text);
				btnRenameGroup.Enabled = true;
			}
		}
		else
		{
			btnDelete.Enabled = false;
		}
		// The sequence list was cleared or reloaded above, so no sequence remains selected.
		btnDeleteSeq.Enabled = false;
	}

	private void btnOK_Click(object sender, System.EventArgs e)
	{
		lorsaTecWait tmpWait = new lorsaTecWait();
		tmpWait.Show();
		this.Cursor = Cursors.WaitCursor;

		// The button's DialogResult is OK, so the dialog closes after the database update returns.
		mobjDB.UpdateDB();
		
		this.Cursor = Cursors.Default;
		tmpWait.Close();
		tmpWait.Dispose();
	}

	private void btnCancel_Click(object sender, System.EventArgs e)
	{
		// This reverts every delete and rename made to the table since its last accepted state.
		// The button's DialogResult then closes the dialog.
		mobjDB.ProjectData.Tables[0].RejectChanges();
		SetGroupsList();
		
	}

	private void lstSeqs_SelectedIndexChanged(object sender, System.EventArgs e)
	{
		mcolSequencesCollection.Clear();
		
		if(lstSeqs.SelectedItems.Count>0)
		{
			btnDeleteSeq.Enabled = true;
			System.Data.DataRow[] tmpDR;
			
			foreach(ListViewItem item1 in lstSeqs.SelectedItems)
			{
				// Each sequence is matched within the current group only, so the same sequence
				// name in another group is left untouched.
				tmpDR = mobjDB.ProjectData.Tables[0].Select("Grp = '" + mstrCurrentGroup.Replace("'", "''") + "' AND Sequence = '" + item1.Text.Replace("'", "''") + "'");
				mcolSequencesCollection.Enqueue(tmpDR);
			}
		}
		else
		{
			btnDeleteSeq.Enabled = false;
		}
	}

	private void btnDeleteSeq_Click(object sender, System.EventArgs e)
	{
		int iCollectionCount = mcolSequencesCollection.Count;
		lorsaTecWait tmpWait = new lorsaTecWait();
		tmpWait.Show();
		this.Cursor = Cursors.WaitCursor;

		for(int x=0; x<iCollectionCount; x++)
		{

			System.Data.DataRow[] OneGroupCollection;
			OneGroupCollection = (System.Data.DataRow[])mcolSequencesCollection.Dequeue();

			foreach(System.Data.DataRow item in OneGroupCollection)
			{
				item.Delete();
			}
		}
		SetSequencesList(mstrCurrentGroup);
		this.Cursor = Cursors.Default;
		tmpWait.Close();
		tmpWait.Dispose();
	}

	private void btnRenameGroup_Click(object sender, System.EventArgs e)
	{
	    lorsaTecWait tmpWait = new lorsaTecWait();
		tmpWait.Show();
		this.Cursor = Cursors.WaitCursor;
		
		// Exactly one queued array matches the single-group selection that enables this button.
		if(mcolGroupsCollection.Count == 1)
		{
			string s;
            s = Microsoft.VisualBasic.Interaction.InputBox(mobjCulture.GetText("lbl_205011", ""), mobjCulture.GetText("lbl_205010", ""), "");
			
			// InputBox returns an empty string when the user cancels, so the rows and queue stay
			// unchanged. The queue is dequeued only when a name is given.
			if(s != null && s != "")
			{
				System.Data.DataRow[] tmpRows;
				tmpRows = (System.Data.DataRow[])mcolGroupsCollection.Dequeue();
				foreach(System.Data.DataRow item in tmpRows)
				{
					// Every row of the group gets the new name, which in effect merges it into any
					// existing group with that name.
					item["Grp"] = s;
				}
			}
		}
		SetGroupsList();
		this.Cursor = Cursors.Default;
		tmpWait.Close();
		tmpWait.Dispose();
	}
}
}
