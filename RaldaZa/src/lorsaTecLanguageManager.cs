/*
 * A dialog for choosing which language files go into the seven language blocks of an attached
 * device. On load it reads the languages stored on the device and the XML language files in the
 * application's language folder. It merges them into one group keyed by language ID plus version
 * and shows that group as a checkable list. Each check change is tested against the English rule,
 * the seven-language limit and firmware compatibility, then recorded in the group, and a short
 * timer redraws the list from the group. The Go button writes each newly selected language to a
 * free block, blanks unused blocks and reloads everything.
 */
namespace RaldaZa { 
	using System; 
	using System.Drawing; 
	using System.Collections; 
	using System.ComponentModel; 
	using System.Windows.Forms; 
	using System.Data;
	using System.Drawing.Printing;
	using System.Threading;
	using ZenviNex; 
	using DordaVik; 

	public class lorsaTecLanguageManager : System.Windows.Forms.Form { 
		/// <summary>
		/// Lowest firmware version, compared as a double, at which the dialog stays open; for
		/// example "1.02" closes it.
		/// </summary>
		private const double MIN_FW_VERSION = 1.03;
		/// <summary>
		/// The device holds seven blocks of 6144 bytes each, starting at address 2048. 7 × 6144 =
		/// 43008, the total language space.
		/// </summary>
		private const int LANGUAGEBLOCKSIZE = 6144;
		private const int MAXFILELENGTH = 6144;
		private const int LANGUAGEBLOCKNUM = 7;
		private const int LANGUAGEBLOCKSTART = 2048;
		private const int TOTALLANGUAGEDATASPACE = 43008;

		private string ClassCode = "252";

		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Label lblDescription;
		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.OpenFileDialog openFileDialog1;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.ColumnHeader Language;
		private System.Windows.Forms.ColumnHeader ID;
		private System.Windows.Forms.ColumnHeader Version;
		private System.Windows.Forms.ListView lstLanguages;
		private System.Windows.Forms.ImageList imageList1;
		private System.Windows.Forms.Timer timer1;
		private Infragistics.Win.Misc.UltraButton btnWriteTarget;
		private Infragistics.Win.Misc.UltraButton btnImport;
		
		private string mstrFirmwareVersion;
		private string mstrFWVersionCompatibilityMessage;
		private string mstrDeviceLanguageMessage;
		private string mstrMaxLanguagesMessage;
		private string mstrOverwriteFileMessage;
		private string mstrEnglishDefaultMessage;
		private string mstrNoLanguageManagerSupport;
		private string mstrOverwriteLanguageSecurityCheck;
		private string mstrNoDeviceAttached;
		private string mstrUpdateFileTooLarge;
		private string mstrError;
		private string mstrWarning;
		private string mstrFileExtension;
		private string mstrDestLanguageDirectory;

		/// <summary>
		/// Shared application objects taken from global holders in the constructor; the dialog does
		/// not create them.
		/// </summary>
		private lorsaTecAppSettings mobjAppSettings;
		private lorsaTecHeads mobjHeads;
		private lorsaTecCommunication mobjUSBComm;
		private lorsaTecCulture mobjCulture;
		/// <summary>
		/// Languages found as files in the application's language folder, keyed by ID plus version.
		/// </summary>
		private lorsaTecLanguageGroup mobjGTLanguages = new lorsaTecLanguageGroup("GlossToolsLanguages");
		/// <summary>
		/// Languages read from the device's blocks, keyed the same way.
		/// </summary>
		private lorsaTecLanguageGroup mobjDeviceLanguages = new lorsaTecLanguageGroup("DeviceLanguages");
		/// <summary>
		/// The merged group that the list view shows. Its position order is what the check handler
		/// maps list indexes back onto.
		/// </summary>
		private lorsaTecLanguageGroup mobjLanguages = new lorsaTecLanguageGroup("Languages");

		private System.Windows.Forms.GroupBox groupBox1;
		private Infragistics.Win.Misc.UltraButton btnClose;
		private ZenviNex.lorsaTecHead mobjActiveHead;

		public lorsaTecLanguageManager() { 

			InitializeComponent();
				mobjAppSettings = ZEUtility.GlobalAppSettings;
				mobjHeads = ZEUtility.GlobalHeads;
				mobjActiveHead = mobjHeads.ActiveHead;
				mobjUSBComm = ZEUtility.GlobalCommunication;
				mobjCulture = ZEUtility.GlobalCulture;

			// Folder name is appended directly to the application path, so imported files land at
			// this prefix plus the bare file name.
			mstrDestLanguageDirectory = mobjAppSettings.Path.AppPath + mobjAppSettings.Path.BELVALIX1110LanguageFilePath;
			mstrFileExtension = mobjAppSettings.Path.LanguageFileExtension;
			// Keeps only the text after the first space of the head's firmware string. The result
			// is parsed on load and compared as a string in CheckVersionCompatibility.
			mstrFirmwareVersion = GetFirmwareVersion(mobjActiveHead.FirmwareVers);
		} 

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing) { 
			if (disposing) { 
				if (components != null) { 
					components.Dispose(); 
				} 
			} 
			base.Dispose(disposing);
		} 

		#region Windows Form Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
		this.components = new System.ComponentModel.Container();
		System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(lorsaTecLanguageManager));
		this.panel1 = new System.Windows.Forms.Panel();
		this.btnImport = new Infragistics.Win.Misc.UltraButton();
		this.btnWriteTarget = new Infragistics.Win.Misc.UltraButton();
		this.lstLanguages = new System.Windows.Forms.ListView();
		this.Language = new System.Windows.Forms.ColumnHeader();
		this.ID = new System.Windows.Forms.ColumnHeader();
		this.Version = new System.Windows.Forms.ColumnHeader();
		this.imageList1 = new System.Windows.Forms.ImageList(this.components);
		this.panel2 = new System.Windows.Forms.Panel();
		this.lblDescription = new System.Windows.Forms.Label();
		this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
		this.timer1 = new System.Windows.Forms.Timer(this.components);
		this.groupBox1 = new System.Windows.Forms.GroupBox();
		this.btnClose = new Infragistics.Win.Misc.UltraButton();
		this.panel1.SuspendLayout();
		this.panel2.SuspendLayout();
		this.groupBox1.SuspendLayout();
		this.SuspendLayout();
		// 
		// panel1
		// 
		this.panel1.Controls.Add(this.lstLanguages);
		this.panel1.Controls.Add(this.panel2);
		this.panel1.Controls.Add(this.groupBox1);
		this.panel1.Controls.Add(this.btnClose);
		this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
		this.panel1.Location = new System.Drawing.Point(0, 0);
		this.panel1.Name = "panel1";
		this.panel1.Size = new System.Drawing.Size(440, 536);
		this.panel1.TabIndex = 1;
		// 
		// btnImport
		// 
		this.btnImport.ButtonStyle = Infragistics.Win.UIElementButtonStyle.VisualStudio2005Toolbar;
		this.btnImport.Location = new System.Drawing.Point(320, 96);
		this.btnImport.Name = "btnImport";
		this.btnImport.Size = new System.Drawing.Size(80, 26);
		this.btnImport.TabIndex = 125;
		this.btnImport.Text = "Import...";
		this.btnImport.Click += new System.EventHandler(this.btnImport_Click);
		// 
		// btnWriteTarget
		// 
		this.btnWriteTarget.ButtonStyle = Infragistics.Win.UIElementButtonStyle.VisualStudio2005Toolbar;
		this.btnWriteTarget.Location = new System.Drawing.Point(320, 40);
		this.btnWriteTarget.Name = "btnWriteTarget";
		this.btnWriteTarget.Size = new System.Drawing.Size(80, 26);
		this.btnWriteTarget.TabIndex = 124;
		this.btnWriteTarget.Text = "Go";
		this.btnWriteTarget.Click += new System.EventHandler(this.btnWriteTarget_Click);
		// 
		// lstLanguages
		// 
		this.lstLanguages.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
		this.lstLanguages.CheckBoxes = true;
		this.lstLanguages.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
		this.Language,
		this.ID,
		this.Version});
		this.lstLanguages.FullRowSelect = true;
		this.lstLanguages.GridLines = true;
		this.lstLanguages.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
		this.lstLanguages.HideSelection = false;
		this.lstLanguages.Location = new System.Drawing.Point(40, 88);
		this.lstLanguages.MultiSelect = false;
		this.lstLanguages.Name = "lstLanguages";
		this.lstLanguages.Size = new System.Drawing.Size(256, 240);
		this.lstLanguages.SmallImageList = this.imageList1;
		this.lstLanguages.TabIndex = 123;
		this.lstLanguages.View = System.Windows.Forms.View.Details;
		this.lstLanguages.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.lstLanguages_ItemCheck);
		// 
		// Language
		// 
		this.Language.Text = "Language";
		this.Language.Width = 128;
		// 
		// ID
		// 
		this.ID.Text = "ID";
		this.ID.Width = 47;
		// 
		// Version
		// 
		this.Version.Text = "Version";
		// 
		// imageList1
		// 
		this.imageList1.ImageSize = new System.Drawing.Size(16, 16);
		this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
		this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
		// 
		// panel2
		// 
		this.panel2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)
		| System.Windows.Forms.AnchorStyles.Top));
		this.panel2.BackColor = System.Drawing.Color.White;
		this.panel2.Controls.Add(this.lblDescription);
		this.panel2.Location = new System.Drawing.Point(0, 0);
		this.panel2.Name = "panel2";
		this.panel2.Size = new System.Drawing.Size(440, 48);
		this.panel2.TabIndex = 1;
		// 
		// lblDescription
		// 
		this.lblDescription.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)
		| System.Windows.Forms.AnchorStyles.Top)));
		this.lblDescription.Location = new System.Drawing.Point(8, 8);
		this.lblDescription.Name = "lblDescription";
		this.lblDescription.Size = new System.Drawing.Size(424, 48);
		this.lblDescription.TabIndex = 0;
		this.lblDescription.Text = "Here you can select the desired languages to be loaded into the glossmeter. To ad" +
		"d a new language simply click the \'Import...\' button and browse for the corresp" +
		"onding language file. Click \'Go\' to start the language update.";
		// 
		// timer1
		// 
		this.timer1.Interval = 10;
		this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
		// 
		// groupBox1
		// 
		this.groupBox1.Controls.Add(this.btnWriteTarget);
		this.groupBox1.Controls.Add(this.btnImport);
		this.groupBox1.Location = new System.Drawing.Point(8, 64);
		this.groupBox1.Name = "groupBox1";
		this.groupBox1.Size = new System.Drawing.Size(424, 280);
		this.groupBox1.TabIndex = 126;
		this.groupBox1.TabStop = false;
		// 
		// btnClose
		// 
		this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
		this.btnClose.BackColor = System.Drawing.Color.Transparent;
		this.btnClose.ButtonStyle = Infragistics.Win.UIElementButtonStyle.VisualStudio2005Toolbar;
		this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
		this.btnClose.Location = new System.Drawing.Point(320, 360);
		this.btnClose.Name = "btnClose";
		this.btnClose.Size = new System.Drawing.Size(88, 25);
		this.btnClose.TabIndex = 91;
		this.btnClose.Text = "Close";
		// 
		// lorsaTecLanguageManager
		// 
		this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
		this.ClientSize = new System.Drawing.Size(440, 397);
		this.Controls.Add(this.panel1);
		this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
		this.MaximizeBox = false;
		this.MinimizeBox = false;
		this.Name = "lorsaTecLanguageManager";
		this.ShowInTaskbar = false;
		this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
		this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
		this.Text = "LanguageManager";
		this.Load += new System.EventHandler(this.lorsaTecLanguageManager_Load);
		this.panel1.ResumeLayout(false);
		this.panel2.ResumeLayout(false);
		this.groupBox1.ResumeLayout(false);
		this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Sets control captions and the message texts from the culture object, passing a text key
		/// and an English text with each call.
		/// </summary>
		private void SetLanguage() { 

			this.Text = mobjCulture.GetText("lbl_252000", "Language Manager");
			btnClose.Text = mobjCulture.GetText("lbl_252001", "Close");
			this.btnImport.Text = mobjCulture.GetText("lbl_252002", "Import...");
			this.btnWriteTarget.Text = mobjCulture.GetText("lbl_252003", "Go");
			this.lblDescription.Text = mobjCulture.GetText("lbl_252004",
				"Here you can select the desired languages to be loaded into the glossmeter. To add " +
				"a new language simply click the 'Import...' button and browse for the corresponding " +
				"language file. Click 'Go' to start the language update.");
			mstrFWVersionCompatibilityMessage = mobjCulture.GetText("lbl_252005",
				"The selected language version is not compatible with the firmware of the " +
				"currently connected glossmeter!\nPlease get the appropriate version of this " +
				"language file from www.telsadex.com.");
			mstrDeviceLanguageMessage = mobjCulture.GetText("lbl_252006",
				"");
			mstrMaxLanguagesMessage = mobjCulture.GetText("lbl_252007",
				"Max. 7 languages can be selected!");
			mstrOverwriteFileMessage = mobjCulture.GetText("lbl_252008",
				"A file with the same file name already exists in the GlossTools language file folder. " +
				"Do you want to replace the existing file?");
			mstrError = mobjCulture.GetText("lbl_252009",
				"Error");
			mstrWarning = mobjCulture.GetText("lbl_252010",
				"Warning");
			mstrEnglishDefaultMessage = mobjCulture.GetText("lbl_252011",
				"English is the default language and has always to be selected!");
			mstrNoLanguageManagerSupport = mobjCulture.GetText("lbl_252012",
				"In order to support the Language Manager functionality, your glossmeter needs " +
				"firmware version 1.03 or later!");
			mstrOverwriteLanguageSecurityCheck = mobjCulture.GetText("lbl_252013",
				"Attention:\nAre you sure you want to write the selected language files to your glossmeter?\n" +
				"All currently loaded languages that are not selected will be removed!");
			mstrUpdateFileTooLarge = mobjCulture.GetText("lbl_252014",
				"The selected language update file was too large (> 6144 bytes)");
			mstrNoDeviceAttached = mobjCulture.GetText("err_244000_3",
				"");
		}


		/// <summary>
		/// Copies a chosen language file into the application's language folder, then rebuilds both
		/// groups and the list so the new file appears.
		/// </summary>
		private void ImportLanguageFile() { 

			bool blnReadOnlyFlag = false;
			if (!blnReadOnlyFlag) {
				OpenFileDialog openFileDialog = new OpenFileDialog();
				string strInitDir = "";

				if (System.IO.File.Exists(strInitDir)) {
					strInitDir = System.IO.Path.GetDirectoryName(
						System.IO.Path.GetDirectoryName(strInitDir));
				} else {
					strInitDir = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);
				} 

				openFileDialog.InitialDirectory = strInitDir;
				string strFilter = "Telsadex Language Files (*" + mstrFileExtension + ")|*" + mstrFileExtension;
				openFileDialog.Filter = strFilter;
				openFileDialog.FilterIndex = 2;
				openFileDialog.RestoreDirectory = true;
				if (openFileDialog.ShowDialog() == DialogResult.OK) { 
					string strSourceFile = openFileDialog.FileName;
					string strDestinationFile = mstrDestLanguageDirectory + 
						System.IO.Path.GetFileName(strSourceFile);

					// An existing file of the same name is replaced only if the user says Yes. The
					// copy is skipped when the source is already that same path, compared
					// case-insensitively.
					if (System.IO.File.Exists(strDestinationFile)) { 
						if (MessageBox.Show(mstrOverwriteFileMessage, 
							mstrWarning, MessageBoxButtons.YesNo) == DialogResult.Yes) {
							if (strSourceFile.ToLower() != strDestinationFile.ToLower()) {
								System.IO.File.Copy(strSourceFile, strDestinationFile, true);
							}
						}
					} else {
						System.IO.File.Copy(strSourceFile, strDestinationFile, true);
					}
				}
				openFileDialog.Dispose();
				
				// Reloading both sources and merging again keeps device-only entries and their
				// block IDs in the list after an import.
				GetDeviceLanguages(mobjDeviceLanguages);
				GetGTLanguages(mobjGTLanguages);
				mobjLanguages = MergeLanguages(mobjDeviceLanguages, mobjGTLanguages);
				ShowCollectionInListView(mobjLanguages);
			}
		}

		/// <summary>
		/// Reads every language file in the folder as an XML DataSet into the given group. If the
		/// folder is missing it returns before clearing, so the group keeps its earlier contents.
		/// </summary>
		private void GetGTLanguages(lorsaTecLanguageGroup langGroup) {
			string Path = mstrDestLanguageDirectory;
			if (!System.IO.Directory.Exists(Path)) {
				return;
			}
			string[] File = System.IO.Directory.GetFiles(Path, "*" + mstrFileExtension );
			// Only one language with same ID can be in the GT language folder
			langGroup.Clear();
			DataSet FileToRead;
			DataRow[] LanguageInfo;
			DataRow[] FWCompatibility;
			DataRow[] LanguageData;
			for (int i = 0; i < File.Length; i++){
				FileToRead = new DataSet("Languages");
				FileToRead.ReadXml(File[i]);
				// Only the first Language_Info row is used, and its columns are taken by position:
				// name, ID, version, device type, device model.
				LanguageInfo = FileToRead.Tables["Language_Info"].Select();
				string strLanguageName = LanguageInfo[0].ItemArray[0].ToString(); //LanguageName
				string strLanguageID = LanguageInfo[0].ItemArray[1].ToString(); //LanguageID
				string strLanguageVersion = LanguageInfo[0].ItemArray[2].ToString(); //LanguageVersion
				string strDeviceType = LanguageInfo[0].ItemArray[3].ToString(); //DeviceType
				string strDeviceModel = LanguageInfo[0].ItemArray[4].ToString(); //DeviceModel
				lorsaTecLanguage language = new lorsaTecLanguage(strLanguageName);
				language.IsInGlossTools = true;
				language.LanguageID = strLanguageID;
				language.LanguageVersion = strLanguageVersion;
				language.DeviceType = strDeviceType;
				language.DeviceModel = strDeviceModel;

				FWCompatibility = FileToRead.Tables["FWCompatibility"].Select(); //FWCompatibility
				// Every cell of every FWCompatibility row becomes one accepted firmware version
				// string.
				foreach (DataRow rowFWCompatibility in FWCompatibility)
				{
					for( int column = 0; column < rowFWCompatibility.ItemArray.Length; column++ )
					{
						language.AddFWCompatibilityString(rowFWCompatibility.ItemArray[column].ToString());
					}
				}
				language.GetFWCompatibilityArray();

				LanguageData = FileToRead.Tables["Language_Data"].Select(); //LanguageData
				// Every cell of every Language_Data row is added in order. LanguageUpdate later
				// joins these strings into the block image.
				foreach (DataRow rowLanguageData in LanguageData)
				{
					for( int column = 0; column < rowLanguageData.ItemArray.Length; column++ )
					{
						language.AddLanguageString(rowLanguageData.ItemArray[column].ToString());
					}
				}

				// The key is ID and version joined, so "de-DE" with "1.1" gives "de-DE1.1". Two
				// files with the same ID and version would give the same key.
				langGroup.Add(strLanguageID + strLanguageVersion, language);
			}
		}

		/// <summary>
		/// Asks the device for the essentials of each of the seven blocks, where element 0 is the
		/// name, 1 the ID and 2 the version. Blocks with a null or empty name count as empty and
		/// are skipped.
		/// </summary>
		private void GetDeviceLanguages(lorsaTecLanguageGroup langGroup) {
			string[][] LanguageEssentials = new string[LANGUAGEBLOCKNUM][];
			for (int i = 0; i < LANGUAGEBLOCKNUM; i++) {
				LanguageEssentials[i] = mobjUSBComm.GetLanguageEssentials(i);
			}

			langGroup.Clear();
			for (int i = 0; i < LANGUAGEBLOCKNUM; i++) {
				if (LanguageEssentials[i][0] != null && LanguageEssentials[i][0] != "") {
					string strLanguageName = LanguageEssentials[i][0];
					string strLanguageID = LanguageEssentials[i][1];
					string strLanguageVersion = LanguageEssentials[i][2];
                    lorsaTecLanguage language = new lorsaTecLanguage(strLanguageName);
					
					language.IsInTarget = true;
					// Languages already on the device start out checked and remember their block
					// index, so the writer knows that block stays occupied.
					language.SelectedForDownload = true;
					language.LanguageID = strLanguageID;
					language.LanguageVersion = strLanguageVersion;
					language.LanguageBlockID = i;

					langGroup.Add(strLanguageID + strLanguageVersion, language);
				}
			}
		}

		/// <summary>
		/// Returns a new group: all folder languages, plus each device language that has no folder
		/// entry with the same ID and version. For example, device "de-DE" 1.0 and folder "de-DE"
		/// 1.1 both appear. The device copy of "de-DE" 1.0 is dropped when the folder holds that
		/// same version.
		/// </summary>
		private lorsaTecLanguageGroup MergeLanguages(lorsaTecLanguageGroup DeviceLanguages, lorsaTecLanguageGroup GTLanguages) {
			lorsaTecLanguageGroup missingLanguages = new lorsaTecLanguageGroup();
			lorsaTecLanguage language = new lorsaTecLanguage();
			lorsaTecLanguage langItem = new lorsaTecLanguage();
			lorsaTecLanguage langToCheck = new lorsaTecLanguage();
			bool isPresent = false;
			lorsaTecLanguageGroup languages = new lorsaTecLanguageGroup("Languages");
			
			foreach (DictionaryEntry item in GTLanguages) {
				languages.Add(item.Key, item.Value);
			}

			foreach (DictionaryEntry devItem in DeviceLanguages) {
				language = (lorsaTecLanguage)devItem.Value;
				isPresent = false;
				foreach (DictionaryEntry gtItem in languages) {
					langToCheck = (lorsaTecLanguage)gtItem.Value;
					
					if (language.LanguageID == langToCheck.LanguageID) {
						if (language.LanguageVersion == langToCheck.LanguageVersion) {
							isPresent = true;
							// A folder language that is also on the device takes the device's
							// in-target flag, its selection and its block index.
							langToCheck.IsInTarget = true;
							langToCheck.SelectedForDownload = true;
							langToCheck.LanguageBlockID = language.LanguageBlockID;
							break;
						}
					}
				}
				if (!isPresent) {
					if (!missingLanguages.ContainsKey(devItem.Key)) {
						missingLanguages.Add(devItem.Key, language);
					}
				}
			}

			if (missingLanguages.Count > 0) {
				foreach (DictionaryEntry item in missingLanguages) {
					if (!languages.ContainsKey(item.Key)) {
						languages.Add(item.Key, item.Value);
					}
				}
			}
					return languages;
		}

		/// <summary>
		/// Runs only for an attached head of the 1110 version ID. Otherwise it reports that no
		/// device is attached and closes the dialog.
		/// </summary>
		private void lorsaTecLanguageManager_Load(object sender, EventArgs e) { 
			SetLanguage();
			if(mobjActiveHead != null && mobjActiveHead.Attached && mobjUSBComm.CurrentDevice.VersionID == Codes.VersionIDs.VERSIONID_1110)
			{
				// check device firmware version compatibility with language manager
				double dblFWVersion = System.Convert.ToDouble(mstrFirmwareVersion, System.Globalization.CultureInfo.InvariantCulture);
				if (dblFWVersion < MIN_FW_VERSION) {
					MessageBox.Show(mstrNoLanguageManagerSupport, mstrError);
					Close();
					return;
				}
				GetGTLanguages(mobjGTLanguages);
				GetDeviceLanguages(mobjDeviceLanguages);
				mobjLanguages = MergeLanguages(mobjDeviceLanguages, mobjGTLanguages);
				ShowCollectionInListView(mobjLanguages);
			}
			else
			{
				MessageBox.Show(mstrNoDeviceAttached, mstrError);
				Close();
			}
		} 

		/// <summary>
		/// Rebuilds the list from a group. The ItemCheck handler is detached during the rebuild so
		/// that setting Checked here does not run the selection rules again.
		/// </summary>
		private void ShowCollectionInListView(lorsaTecLanguageGroup objLanguageGroup) {
			lstLanguages.ItemCheck -= new ItemCheckEventHandler(lstLanguages_ItemCheck);
			lorsaTecLanguage language = new lorsaTecLanguage();
			int i = 0;

			lstLanguages.Items.Clear();

			foreach (DictionaryEntry de in objLanguageGroup) {
				language = (lorsaTecLanguage)de.Value;
				ListViewItem itmLanguage = new ListViewItem(language.LanguageName);
				// Languages found only on the device are shown in italics. Any language on the
				// device gets image 0.
				if (language.IsInTarget && !language.IsInGlossTools) {
					itmLanguage.Font = new Font(itmLanguage.Font, itmLanguage.Font.Style | FontStyle.Italic);
				} else {
					itmLanguage.Font = new Font(itmLanguage.Font, itmLanguage.Font.Style);
				}

				itmLanguage.SubItems.Add(language.LanguageID);
				itmLanguage.SubItems.Add(language.LanguageVersion);

				lstLanguages.Items.Add(itmLanguage);

				// Indexes through i because items are added in the group's enumeration order.
				lstLanguages.Items[i].Checked = language.SelectedForDownload;
				if (language.IsInTarget) {
					lstLanguages.Items[i].ImageIndex = 0;
				}
				
				i++;
			}

			lstLanguages.ItemCheck += new ItemCheckEventHandler(lstLanguages_ItemCheck);
		}

		private void btnImport_Click(object sender, System.EventArgs e) {
			ImportLanguageFile();
		}

		/// <summary>
		/// Marks the clicked language for download. Other languages that share its ID are
		/// deselected first, so only one version per ID stays selected.
		/// </summary>
		private void ChangeLanguageSelection(int index) {
			lorsaTecLanguageGroup DuplicateLanguages = new lorsaTecLanguageGroup();
			lorsaTecLanguage language = new lorsaTecLanguage();
			
			string selectedLanguageID = lstLanguages.Items[index].SubItems[1].Text;
			bool deviceOperation = false;
			foreach (DictionaryEntry de in mobjLanguages) {
				language = (lorsaTecLanguage)de.Value;
				if (language.LanguageID == selectedLanguageID) {
					DuplicateLanguages.Add(de.Key, language);
				}
			}

			if (DuplicateLanguages.Count > 1) {
				foreach (DictionaryEntry de in DuplicateLanguages) {
					language = (lorsaTecLanguage)de.Value;
					// A selected device-only version is deselected only if the user confirms with
					// OK. On Cancel it stays selected and the clicked language is left unselected.
					if (language.IsInTarget && !language.IsInGlossTools && language.SelectedForDownload) {
						if (ShowDeviceLanguageWarning(language.LanguageName, language.LanguageVersion)) {
							language.SelectedForDownload = false;
						} else {
							language.SelectedForDownload = true;
							deviceOperation = true;
						}
					} else {
						language.SelectedForDownload = false;
					}
				}
				if (deviceOperation) {
					return;
				}
			}
			
			// Runs after the loop, so the clicked entry ends up selected even when the loop had
			// deselected it as one of the duplicates.
			language = (lorsaTecLanguage)mobjLanguages.GetByIndex(index);
			language.SelectedForDownload = true;
		}

		/// <summary>
		/// Returns a selected language that shares the clicked row's ID, but only when two or more
		/// entries have that ID. Otherwise it returns null. At the seven-language limit, this lets
		/// a version swap go ahead instead of counting as an eighth language.
		/// </summary>
		private lorsaTecLanguage CheckForSimilarSelectedLanguage(int index) {
			lorsaTecLanguageGroup DuplicateLanguages = new lorsaTecLanguageGroup();
			lorsaTecLanguage language = new lorsaTecLanguage();
			string selectedLanguageID = lstLanguages.Items[index].SubItems[1].Text;
			
			foreach (DictionaryEntry de in mobjLanguages) {
				language = (lorsaTecLanguage)de.Value;
				if (language.LanguageID == selectedLanguageID) {
					DuplicateLanguages.Add(de.Key, language);
				}
			}
			
			if (DuplicateLanguages.Count > 1) {
				foreach (DictionaryEntry de in DuplicateLanguages) {
					language = (lorsaTecLanguage)de.Value;
					if (language.SelectedForDownload) {
						return language;
					}
				}
			}
			return null;
		}

		/// <summary>
		/// Returns the text after the first space, for example "BELVALIX 1.05" gives "1.05". Without a
		/// space it returns an empty string.
		/// </summary>
		private string GetFirmwareVersion(string strFirmwareString) {
			string strFirmwareVersion = "";
			int lenFirmwareString = strFirmwareString.Length;
			int idx = strFirmwareString.IndexOf(' ', 0, lenFirmwareString);
			if (idx >= 0) {
				strFirmwareVersion = strFirmwareString.Substring(idx+1, lenFirmwareString-idx-1);
			}
			return strFirmwareVersion;
		}

		/// <summary>
		/// A language already on the device passes as soon as the array has at least one entry.
		/// Other languages pass only if a listed string equals the firmware version exactly, so
		/// "1.05" does not match "1.050". A null entry or the end of the list shows the warning and
		/// returns false.
		/// </summary>
		private bool CheckVersionCompatibility(lorsaTecLanguage language) {
			string[] strFWCompatibility = language.GetFWCompatibilityArray();

			for (int idx = 0; idx < strFWCompatibility.Length; idx++) {
				if (language.IsInTarget) {
					return true;
				}
				if (strFWCompatibility[idx] != null) {
					if (mstrFirmwareVersion == strFWCompatibility[idx]) {
						return true;
					}
				} else {
					ShowFWCompatibilityWarning();
					return false;
				}
			}

			ShowFWCompatibilityWarning();
			return false;
		}

		private void ShowFWCompatibilityWarning() { 
			MessageBox.Show(mstrFWVersionCompatibilityMessage, mstrError);
		}

		/// <summary>
		/// Formats the localized text with the name as {0} and the version as {1}. It returns true
		/// when the user chooses OK.
		/// </summary>
		private bool ShowDeviceLanguageWarning(string strLanguageName, string strLanguageVersion) { 
			string msg = String.Format(mstrDeviceLanguageMessage, strLanguageName, strLanguageVersion);
			DialogResult dr = MessageBox.Show(msg, mstrWarning, MessageBoxButtons.OKCancel);

			if (dr == DialogResult.OK) {
				return true;
			}
			else {
				return false;
			}
		}

		/// <summary>
		/// ItemCheck fires before the box changes, so CheckedItems.Count does not include this
		/// click yet. The handler only updates SelectedForDownload in the group. The timer then
		/// redraws the list from the group, which overrides whatever state the ListView itself
		/// applied.
		/// </summary>
		private void lstLanguages_ItemCheck(object sender, System.Windows.Forms.ItemCheckEventArgs e) {
			int index = e.Index;

			// At seven or more checked, a new check goes through only as a swap with a selected
			// language of the same ID; otherwise it is refused. Unchecking a language that is not
			// device-only is handled here. Unchecking a device-only language falls through to the
			// general rules below.
			if (lstLanguages.CheckedItems.Count >= LANGUAGEBLOCKNUM) {
				if (e.NewValue == CheckState.Checked) {
					lorsaTecLanguage lang = CheckForSimilarSelectedLanguage(index);
					if (lang != null) {
						lang = (lorsaTecLanguage)mobjLanguages.GetByIndex(index);
						if (CheckVersionCompatibility(lang)) {
							ChangeLanguageSelection(index);
						}
						timer1.Start();
						return;
					} else {
						MessageBox.Show(mstrMaxLanguagesMessage, mstrError);
						mobjLanguages[index].SelectedForDownload = false;
						timer1.Start();
						return;
					}
				} else if (!mobjLanguages[index].IsInTarget || mobjLanguages[index].IsInGlossTools) {
					// "en-EN" cannot be removed: unchecking it shows a message and keeps it
					// selected.
					if (mobjLanguages[index].LanguageID == "en-EN") {
						MessageBox.Show(mstrEnglishDefaultMessage);
						mobjLanguages[index].SelectedForDownload = true;
					} else {
						mobjLanguages[index].SelectedForDownload = false;
					}
					timer1.Start();
					return;
				}
			}

			if (mobjLanguages[index].LanguageID == "en-EN") {
				if (e.NewValue == CheckState.Unchecked) {	// un-selected
					MessageBox.Show(mstrEnglishDefaultMessage);
					mobjLanguages[index].SelectedForDownload = true;
					timer1.Start();
					return;
				} else {
					lorsaTecLanguage lang = new lorsaTecLanguage();
					lang = (lorsaTecLanguage)mobjLanguages.GetByIndex(index);
					if (CheckVersionCompatibility(lang)) {
						ChangeLanguageSelection(index);
					}
				}
			} else if(mobjLanguages[index].IsInTarget && !mobjLanguages[index].IsInGlossTools) {
				// Removing a language that exists only on the device needs the user's OK, because
				// the writer frees its block.
				if (e.NewValue == CheckState.Unchecked) {
					// un-selected
					if (ShowDeviceLanguageWarning(mobjLanguages[index].LanguageName, mobjLanguages[index].LanguageVersion)) {
						mobjLanguages[index].SelectedForDownload = false;
					}
				} else {
					lorsaTecLanguage newLanguage = new lorsaTecLanguage();
					newLanguage = (lorsaTecLanguage)mobjLanguages.GetByIndex(index);
					if (CheckVersionCompatibility(newLanguage)) {
						ChangeLanguageSelection(index);
					}
				}
			} else {
				if (e.NewValue == CheckState.Checked) {
					lorsaTecLanguage newLanguage = new lorsaTecLanguage();
					newLanguage = (lorsaTecLanguage)mobjLanguages.GetByIndex(index);
					if (CheckVersionCompatibility(newLanguage)) { 
						ChangeLanguageSelection(index);
					}
				} else {
					mobjLanguages[index].SelectedForDownload = false;
				}
			}
			// The 10 ms timer defers the redraw until after the ListView has finished handling
			// this check event.
			timer1.Start();
		}

		/// <summary>
		/// Writes the selection to the device after the user confirms. Languages already on the
		/// device keep their blocks. Each new language goes to the lowest free block. Blocks left
		/// unused are filled with "\0", and the count of used blocks is sent with SetFlash. Both
		/// groups are then reloaded.
		/// </summary>
		private void btnWriteTarget_Click(object sender, System.EventArgs e) {
			Int32 intLangSelected = 0;
			Int64 lngStartPosition = LANGUAGEBLOCKSTART;
			Int64 lngLanguageBlockAddress = LANGUAGEBLOCKSTART;
			Int32 intNumBytes = LANGUAGEBLOCKSIZE;
			string sInputData = "\0";
			
			if(mobjActiveHead != null && mobjActiveHead.Attached && mobjUSBComm.CurrentDevice.VersionID == Codes.VersionIDs.VERSIONID_1110)
			{
				if (MessageBox.Show(mstrOverwriteLanguageSecurityCheck,
					mstrWarning, MessageBoxButtons.OKCancel) == DialogResult.Cancel) {
					return;
				}
				this.Cursor = Cursors.WaitCursor;
				
				lorsaTecLanguageGroup languagesToUpdate = new lorsaTecLanguageGroup();
				lorsaTecLanguage language = new lorsaTecLanguage();
				int intCounter = 0;
				bool valueFound = false;
				int[] occupiedBlocks;
				// One slot for each of the seven blocks. A value of -1 means the slot is free. The
				// first loop records the block index of every selected language.
				occupiedBlocks = new int[] {-1, -1, -1, -1, -1, -1, -1};

				// for each language selected save it in the device in the first free block
				foreach (DictionaryEntry de in mobjLanguages) {
					language = (lorsaTecLanguage)de.Value;
					if (language.SelectedForDownload) {
						occupiedBlocks[intCounter++] = language.LanguageBlockID;
						if (!language.IsInTarget) {
							languagesToUpdate.Add(de.Key, language);
						}
					}
				}

				foreach (DictionaryEntry de in languagesToUpdate) {
					language = (lorsaTecLanguage)de.Value;
					// Finds the lowest block index not yet recorded, claims a free slot for it and
					// writes the language there. If the write reports an error, the slot is
					// released and this language is skipped.
					for (int i = 0; i < LANGUAGEBLOCKNUM; i++) {
						for (int j = 0; j < occupiedBlocks.Length; j++) {
							if (occupiedBlocks[j] == i) {
								valueFound = true;
								break;
							}
						}
						int idxPos = 0;
						if (!valueFound) {
							for (int j = 0; j < occupiedBlocks.Length; j++) {
								if (occupiedBlocks[j] == -1) {
									occupiedBlocks[j] = i;
									idxPos = j;
									break;
								}
							}
							int error = LanguageUpdate(language.GetLanguageStringArray(), i);
							if (error == 0) {
								break;
							} else {
								occupiedBlocks[idxPos] = -1;
								break;
							}
						} else {
							valueFound = false;
						}
					}
				}

				for (int i = 0; i < LANGUAGEBLOCKNUM; i++) {
					valueFound = false;
					for (int j = 0; j < occupiedBlocks.Length; j++) {
						if (occupiedBlocks[j] == i) {
							valueFound = true;
							intLangSelected++;
							break;
						}
					}
					if (!valueFound) {
						// Block i starts at 2048 + i × 6144, so block 3 starts at 20480, and the
						// whole 6144-byte block is filled.
						lngStartPosition = lngLanguageBlockAddress + i * LANGUAGEBLOCKSIZE;
						mobjUSBComm.Fill_FRAM(lngStartPosition, intNumBytes, sInputData);
					}
				}
				mobjUSBComm.SetFlash(719, intLangSelected.ToString());
				mobjUSBComm.SetFlash(715, "0");
				
				GetDeviceLanguages(mobjDeviceLanguages);
				GetGTLanguages(mobjGTLanguages);
				mobjLanguages = MergeLanguages(mobjDeviceLanguages, mobjGTLanguages);
				ShowCollectionInListView(mobjLanguages);
				
				this.Cursor = System.Windows.Forms.Cursors.Default;
			}
			else
			{
				MessageBox.Show(mstrNoDeviceAttached, mstrError);
			}
		}

		/// <summary>
		/// Joins the non-null strings, each ended by a NUL. It turns a literal backslash-n into a
		/// newline and U+0085 into "...", then keeps only the low byte of each UTF-16 code unit.
		/// The returned code is 0 after sending and 1 when the image is too large.
		/// </summary>
		private int LanguageUpdate(string[] strLanguageData, int intBlockID) {
			System.Text.StringBuilder updateString = new System.Text.StringBuilder("");

			for (int i = 0; i < strLanguageData.Length; i++) {
				if (strLanguageData[i] != null) {
					updateString = updateString.Append(strLanguageData[i]);
					updateString = updateString.Append("\0");
				}
			}
			
			updateString = updateString.Replace("\\n", "\n");
			updateString = updateString.Replace("\x0085", "...");
			byte[] updateData = new Byte[updateString.Length + 1];
			System.Text.UnicodeEncoding encoding = new System.Text.UnicodeEncoding();
			updateData = encoding.GetBytes(updateString.ToString());
			int intStrLen = updateData.Length / 2;
			// The array is one byte longer than the character count, so it ends in a zero byte.
			// For example, "Ja\0Nein\0" has 8 characters, gives 16 UTF-16 bytes and becomes a
			// 9-byte image; the limit of 6144 counts that final byte.
			byte[] bytUpdateData = new Byte[intStrLen+1];
			int counter = 0;
			for (int i = 0; i < updateData.Length ; i+=2) {
				bytUpdateData[counter++] = updateData[i];
			}
			if (bytUpdateData.Length <= MAXFILELENGTH ){
				mobjUSBComm.UpdateLanguage(bytUpdateData, intBlockID);
			} else {
				MessageBox.Show(mstrUpdateFileTooLarge, mstrError);
				return 1;
			}
			return 0;
		}

		/// <summary>
		/// Stops itself first, so each check event causes only one redraw from the group.
		/// </summary>
		private void timer1_Tick(object sender, System.EventArgs e) {
			timer1.Stop();
			ShowCollectionInListView(mobjLanguages);
		}
	} 
}    
