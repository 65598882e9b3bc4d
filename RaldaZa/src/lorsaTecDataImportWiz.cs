using System;
using System.IO;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.ComponentModel;
using System.Windows.Forms;

using DordaVik;
using ZenviNex;

namespace RaldaZa
{
	/// <summary>
	/// Imports the measurements stored on a 1110 head into the open project. The head's index
	/// file (\MEAS\INDEX.TXT, one "group\sequence.TXT" per line) and the sequence files it names
	/// are copied from the head into a local folder of the same layout; the groups checked in the
	/// list are then written into the project's measurement file and shown in the preview.
	/// A sequence file holds one measurement per line: "date;time;sample name;A1;A2;A3", values
	/// in GU with a '.' decimal point, -1 for an angle not measured.
	/// </summary>
	public class lorsaTecDataImportWiz : System.Windows.Forms.Form
	{
		#region Private Variables
		private const string ClassCode = "244";
		private const string cDeviceFolder = "\\MEAS\\";
		private const string cIndexFile = "INDEX.TXT";

		private System.Windows.Forms.Label lblDescription;
		private System.Windows.Forms.CheckedListBox lstGroups;
		private Infragistics.Win.Misc.UltraButton btnImport;
		private Infragistics.Win.Misc.UltraButton btnCancel;
		private System.ComponentModel.Container components = null;

		private lorsaTecCulture mobjCulture;
		private lorsaTecCommunication mobjUSBComm;
		private lorsaTecHead mobjActiveHead;
		private lorsaTecImportGroups mobjGroups = new lorsaTecImportGroups();
		#endregion

		/// <summary>Head and group of the last import; LastImportHead stays null when nothing was imported.</summary>
		public ImportWizData ImportData;

		public lorsaTecDataImportWiz()
		{
			InitializeComponent();

			mobjCulture = ZEUtility.GlobalCulture;
			mobjUSBComm = ZEUtility.GlobalCommunication;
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
			this.lstGroups = new System.Windows.Forms.CheckedListBox();
			this.btnImport = new Infragistics.Win.Misc.UltraButton();
			this.btnCancel = new Infragistics.Win.Misc.UltraButton();
			this.SuspendLayout();
			// 
			// lblDescription
			// 
			this.lblDescription.Location = new System.Drawing.Point(8, 8);
			this.lblDescription.Name = "lblDescription";
			this.lblDescription.Size = new System.Drawing.Size(336, 32);
			this.lblDescription.TabIndex = 0;
			this.lblDescription.Text = "Select the groups to import from the glossmeter:";
			// 
			// lstGroups
			// 
			this.lstGroups.CheckOnClick = true;
			this.lstGroups.Location = new System.Drawing.Point(8, 44);
			this.lstGroups.Name = "lstGroups";
			this.lstGroups.Size = new System.Drawing.Size(336, 154);
			this.lstGroups.TabIndex = 1;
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
			// lorsaTecDataImportWiz
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(352, 245);
			this.Controls.Add(this.lblDescription);
			this.Controls.Add(this.lstGroups);
			this.Controls.Add(this.btnImport);
			this.Controls.Add(this.btnCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "lorsaTecDataImportWiz";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Data Import Wizard";
			this.Load += new System.EventHandler(this.lorsaTecDataImportWiz_Load);
			this.ResumeLayout(false);

		}
		#endregion

		private void SetLanguage()
		{
			this.Text = mobjCulture.GetText("lbl_" + ClassCode + "000", "Data Import Wizard");
			this.lblDescription.Text = mobjCulture.GetText("lbl_" + ClassCode + "001", "");
			this.btnImport.Text = mobjCulture.GetText("lbl_" + ClassCode + "011", "Import");
			this.btnCancel.Text = mobjCulture.GetText("lbl_" + ClassCode + "002", "Cancel");
		}

		private void lorsaTecDataImportWiz_Load(object sender, System.EventArgs e)
		{
			SetLanguage();
			if (mobjActiveHead == null || !mobjActiveHead.Attached)
			{
				MessageBox.Show(mobjCulture.GetText("err_244000_3", ""), this.Text);
				Close();
				return;
			}
			this.Cursor = Cursors.WaitCursor;
			string strFolder = Path.Combine(Path.GetTempPath(), "GlossToolsImport" + Path.DirectorySeparatorChar + mobjActiveHead.SerialID.Trim());
			// Files come over the CP210x bridge only (lorsaTecGenericIO.ReadUnmanagedFile); on
			// any other transport ReceiveFile would wait for packets that never come.
			bool blnRead = mobjUSBComm.CurrentDevice.CommMode == (int)RenlaTia.ZEDeviceCommMode.eUSBCP210x && ReadFromHead(mobjUSBComm, strFolder);
			this.Cursor = Cursors.Default;
			if (!blnRead)
			{
				MessageBox.Show(mobjCulture.GetText("lbl_" + ClassCode + "003", ""), this.Text);
				return;
			}
			mobjGroups = ReadImportFolder(strFolder);
			FillGroupsList(lstGroups, mobjGroups);
		}

		private void btnImport_Click(object sender, System.EventArgs e)
		{
			ImportData = ImportCheckedGroups(lstGroups, mobjGroups, mobjActiveHead, ZEUtility.GlobalDataBase);
			Close();
		}

		#region Import helpers (also used by lorsaTecDataImportWizBelvalix1130)

		/// <summary>
		/// Copies the index file and every sequence file it names from the head into strFolder.
		/// Returns false when the index could not be transferred.
		/// </summary>
		internal static bool ReadFromHead(lorsaTecCommunication comm, string strFolder)
		{
			if (Directory.Exists(strFolder))
			{
				Directory.Delete(strFolder, true);
			}
			string strIndex = Path.Combine(strFolder, cIndexFile);
			// Element 2 is "0" once the file has arrived.
			if (comm.FileTransfer(cDeviceFolder + cIndexFile, strIndex)[2] != "0")
			{
				return false;
			}
			foreach (string strLine in ReadLines(strIndex))
			{
				string strLocal = Path.Combine(strFolder, strLine.Replace('\\', Path.DirectorySeparatorChar));
				comm.FileTransfer(cDeviceFolder + strLine, strLocal);
			}
			File.Delete(strIndex);
			return true;
		}

		/// <summary>
		/// Lines of a file from the head without the NUL padding of its last packet; empty lines
		/// are left out.
		/// </summary>
		internal static string[] ReadLines(string strFile)
		{
			string strText = File.ReadAllText(strFile).Replace("\0", "");
			return strText.Split(new char[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
		}

		/// <summary>
		/// One group per sub folder, one sequence per file in it, both in name order.
		/// </summary>
		internal static lorsaTecImportGroups ReadImportFolder(string strFolder)
		{
			lorsaTecImportGroups groups = new lorsaTecImportGroups();
			string[] dirs = Directory.GetDirectories(strFolder);
			Array.Sort(dirs);
			foreach (string dir in dirs)
			{
				lorsaTecImportGroup group = new lorsaTecImportGroup(Path.GetFileName(dir));
				group.GroupPath = dir;
				string[] files = Directory.GetFiles(dir);
				Array.Sort(files);
				foreach (string file in files)
				{
					lorsaTecImportSequence sequence = new lorsaTecImportSequence(Path.GetFileNameWithoutExtension(file));
					sequence.SequencePath = file;
					group.Add(sequence);
				}
				if (group.Count > 0)
				{
					groups.Add(group);
				}
			}
			return groups;
		}

		internal static void FillGroupsList(CheckedListBox list, lorsaTecImportGroups groups)
		{
			list.Items.Clear();
			for (int i = 0; i < groups.Count; i++)
			{
				list.Items.Add(groups[i].GroupName, true);
			}
		}

		/// <summary>
		/// Imports the checked groups, then shows the last one in the import preview.
		/// </summary>
		internal static ImportWizData ImportCheckedGroups(CheckedListBox list, lorsaTecImportGroups groups, lorsaTecHead head, lorsaTecDataBase db)
		{
			ImportWizData importData = new ImportWizData();
			foreach (int index in list.CheckedIndices)
			{
				ImportGroup(groups[index], head, db);
				importData.LastImportHead = head;
				importData.LastImportGroupName = groups[index].GroupName;
			}
			if (importData.LastImportHead != null)
			{
				lorsaTecImportPreview frmPreview = new lorsaTecImportPreview(db.FillSimpleReportData(importData.LastImportGroupName, db.GetCustomerName()),
					head.AnglesBin.ToString(), head.Angles);
				frmPreview.ShowDialog();
				frmPreview.Dispose();
			}
			return importData;
		}

		/// <summary>
		/// Writes every measurement of the group's sequence files into the measurement file as
		/// rows of the head, numbered on from the group's highest GrpSeed. Returns the number of
		/// rows written.
		/// </summary>
		internal static int ImportGroup(lorsaTecImportGroup group, lorsaTecHead head, lorsaTecDataBase db)
		{
			DataTable table = db.ProjectData.Tables[0];
			object maxSeed = table.Compute("Max(GrpSeed)", "SerialID = '" + head.SerialID.Replace("'", "''") + "' AND Grp = '" + group.GroupName.Replace("'", "''") + "'");
			int iGrpSeed = maxSeed is DBNull ? 0 : Convert.ToInt32(maxSeed);
			cAngle[] angles = new cAngle[] { head.A1, head.A2, head.A3 };
			int count = 0;

			for (int s = 0; s < group.Count; s++)
			{
				foreach (string strLine in ReadLines(group[s].SequencePath))
				{
					string[] fields = strLine.Split(';');
					DataRow row = table.NewRow();
					row["Manufacturer"] = head.Manufacturer;
					row["SerialID"] = head.SerialID;
					row["Customer"] = head.Customer;
					row["DeviceName"] = head.DeviceName;
					row["FriendlyName"] = head.FriendlyName;
					row["ExpiryDate"] = head.ExpiryDate;
					row["Angles"] = head.AnglesBin.ToString();
					row["DateStmp"] = fields[0];
					row["TimeStmp"] = fields[1];
					row["SampleName"] = fields[2];
					row["Remark"] = "";
					row["Grp"] = group.GroupName;
					row["GrpSeed"] = ++iGrpSeed;
					row["Sequence"] = (s + 1).ToString("#000");
					for (int i = 0; i < 3; i++)
					{
						string strAx = "A" + (i + 1).ToString();
						double value = Convert.ToDouble(fields[3 + i], CultureInfo.InvariantCulture);
						// -1 marks an angle not measured and is kept; readings go to the active unit.
						if (value != -1)
						{
							value = UnitHelper.Instance.GetValueFromGU(value, i);
						}
						row[strAx + "Value"] = value.ToString("#0.0");
						if ((head.AnglesBin & (1 << i)) != 0)
						{
							row[strAx + "UpperRange"] = angles[i].UpperRange.ToString();
							row[strAx + "MidRange"] = angles[i].MidRange.ToString();
							row[strAx + "LowerRange"] = angles[i].LowerRange.ToString();
						}
					}
					// the 1130 keeps its unit itself (SuppressHelper), the other heads convert (UnitHelper)
					row["Unit"] = head.USBDevice.VersionID == Codes.VersionIDs.VERSIONID_1130 ? SuppressHelper.Instance.ActiveUnit : UnitHelper.Instance.ActiveUnit;
					row["Save"] = true;
					table.Rows.Add(row);
					count++;
				}
			}
			db.UpdateDB();
			return count;
		}
		#endregion
	}
}
