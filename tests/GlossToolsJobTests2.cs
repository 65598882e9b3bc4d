using System;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DordaVik;
using Infragistics.Win.UltraWinToolbars;
using Xunit;
using ZenviNex;

namespace Program.Tests
{
	/// <summary>
	/// GlossTools' jobs 9 to 16 run from the main window's menu, as the toolbar's ToolClick hands
	/// them on, with a stand-in head. Each test starts from its own application data folder
	/// (XDG_CONFIG_HOME) seeded as on a first start, whose saved role is set before the window is
	/// built. The modal dialogs a job opens are driven from a timer while they are shown.
	/// </summary>
	public class GlossToolsJobTests2 : GlossToolsWindowTests
	{
		public GlossToolsJobTests2()
			: base("glosstools2-")
		{
		}

		private string AppPath
		{
			get { return Path.Combine(mDir, "Telsadex", "GlossTools") + "/"; }
		}

		/// <summary>Seeds the settings with the given saved role, builds and shows the main window and refreshes the heads.</summary>
		private RaldaZa.GTMain Start(int role, bool refresh = true)
		{
			var settings = new lorsaTecAppSettings();
			Assert.True(settings.LoadData("AppSettings.xml"));
			settings.User.Role = role;
			// USB heads only (HID, CP210x): the serial ports are left to the tests that need them
			settings.Devices.Configuration.DeviceDetectionMode = new[] { 0, 2 };
			settings.SaveData("AppSettings.xml");

			mMain = new RaldaZa.GTMain(new string[0]);
			// the language texts sit in the entry assembly, which here is the test runner
			typeof(lorsaTecCulture).GetField("LocRM", BindingFlags.Instance | BindingFlags.NonPublic)
				.SetValue(ZEUtility.GlobalCulture, new System.Resources.ResourceManager("RaldaZa.GlossTools", typeof(RaldaZa.GTMain).Assembly));
			mMain.Show();
			Application.DoEvents();
			if (refresh)
			{
				Menu("HeadsRefresh");
			}
			return mMain;
		}

		// Administration > Factory Initialisation on a 1120 opens its device details; the
		// head's device block is read into the grid, and its Line Fit measures a fit row on the head.
		[Fact]
		public void FactoryInitialisation1120_ReadsTheHeadAndLineFitMeasuresARow()
		{
			using (StandInHead head = StandInHead.Start("1120", "hid"))
			{
				// A1's line fit enabled with 3 rows (flash 138/139)
				head.Send("set 138 1");
				head.Send("set 139 3");
				head.Send("value A1 61.5");
				Run(() =>
				{
					Start(23);
					string deviceName = null;
					double measured = -1;
					WhenShown<RaldaZa.lorsaTecDeviceDetails>(details =>
					{
						Click(details, "cmdHotDeviceDetails");
						DataTable shown = (DataTable)Field<DataGrid>(details, "dataGrid1").DataSource;
						deviceName = shown.Select("Name = 'DeviceName'")[0]["Value"].ToString();
						// the head's data written to an XML file reads back into the form
						string xml = Path.Combine(mDir, "Head1120.xml");
						Field<SaveFileDialog>(details, "saveFileDialog1").FileName = xml;
						ConfirmFileDialog();
						Click(details, "btnWriteDeviceXML");
						Assert.True(File.Exists(xml));
						int versions = details.Head.SW.Rows.Count;
						shown.Select("Name = 'DeviceName'")[0]["Value"] = "";
						Field<OpenFileDialog>(details, "openFileDialog1").FileName = xml;
						ConfirmFileDialog();
						Click(details, "btnReadDeviceValuesFromXML");
						Assert.Equal(deviceName, shown.Select("Name = 'DeviceName'")[0]["Value"].ToString());
						Assert.Equal(versions, details.Head.SW.Rows.Count);

						WhenShown<RaldaZa.lorsaTecLineFit2>(fit =>
						{
							Click(fit, "buttonMeasure");
							var item = (RaldaZa.LineFitData.LineFitItem)Field<DataGridView>(fit, "dataGridViewValues1").Rows[0].DataBoundItem;
							measured = item.MeasuredValue;
						});
						Click(details, "buttonFit");
					});
					Menu("FactoryInitialisation");
					Check();

					Assert.Equal("BELVALIX 1120", deviceName);
					Assert.Equal(61.5, measured, 3);
					// the measured value of A1's first row went to the head (flash 140, dGU)
					Assert.Equal("615", ZEUtility.GlobalCommunication.GetFlash(140)[3]);
				});
			}
		}

		// On a 1110 (CP210x) Factory Initialisation opens the 1110's device details, which
		// read the head's device block over the bridge and show the 1110 defaults.
		[Fact]
		public void FactoryInitialisation1110_ReadsTheHeadOverCp210x()
		{
			using (StandInHead head = StandInHead.Start("1110", "cp210x"))
			using (new Cp210xDriver())
			{
				Run(() =>
				{
					Start(23);
					Assert.Equal(Codes.VersionIDs.VERSIONID_1110, ZEUtility.GlobalHeads.ActiveHead.USBDevice.VersionID);
					string deviceName = null;
					int defaultRows = 0;
					WhenShown<RaldaZa.lorsaTecDeviceDetails1110>(details =>
					{
						Click(details, "cmdHotDeviceDetails");
						DataTable shown = (DataTable)Field<DataGrid>(details, "dataGrid1").DataSource;
						deviceName = shown.Select("Name = 'DeviceName'")[0]["Value"].ToString();
						Click(details, "cmdDeviceDetails");
						defaultRows = ((DataTable)Field<DataGrid>(details, "dataGrid1").DataSource).Rows.Count;
					});
					Menu("FactoryInitialisation");
					Check();

					Assert.Equal("BELVALIX 1110", deviceName);
					Assert.Equal(45, defaultRows);
				});
			}
		}

		// The 1110's device details open its Language Manager, which imports a language
		// file into the language folder of a fresh install and writes it (its firmware compatible)
		// into a language block of the head over CP210x.
		[Fact]
		public void LanguageManager1110_WritesALanguageIntoTheHead()
		{
			using (StandInHead head = StandInHead.Start("1110", "cp210x"))
			using (new Cp210xDriver())
			{
				Run(() =>
				{
					Start(23);
					string file = Path.Combine(mDir, "Swedish.lng");
					File.WriteAllText(file,
						"<Languages><Language_Info><Name>Svenska</Name><ID>SV</ID><Version>1.2</Version><Type>BELVALIX</Type><Model>1110</Model></Language_Info>" +
						"<FWCompatibility><FW>2.05</FW></FWCompatibility>" +
						"<Language_Data><Text>Svenska</Text></Language_Data><Language_Data><Text>SV</Text></Language_Data><Language_Data><Text>1.2</Text></Language_Data>" +
						"<Language_Data><Text>Mät</Text></Language_Data><Language_Data><Text>Kalibrera</Text></Language_Data></Languages>");
					bool onHead = false;
					WhenShown<RaldaZa.lorsaTecDeviceDetails1110>(details =>
					{
						WhenShown<RaldaZa.lorsaTecLanguageManager>(manager =>
						{
							WhenShown<Form>(dialog =>
							{
								All(dialog).OfType<ComboBox>().First(c => c.Text == "").Text = file;
								All(dialog).OfType<Button>().First(b => b.Text == "Open").PerformClick();
							}, "DialogForm");
							Click(manager, "btnImport");
							Assert.True(File.Exists(Path.Combine(AppPath, "BELVALIX1110LanguageFiles", "Swedish.lng")));
							ListView list = Field<ListView>(manager, "lstLanguages");
							list.Items[0].Checked = true;
							AcceptBox();
							Click(manager, "btnWriteTarget");
							onHead = list.Items[0].ImageIndex == 0;
						});
						Click(details, "btnLanguageManager");
					});
					Menu("FactoryInitialisation");
					Check();

					Assert.True(onHead, "the list does not show the language on the head");
					Assert.Equal(new[] { "Svenska", "SV", "1.2" }, ZEUtility.GlobalCommunication.GetLanguageEssentials(0));
					Assert.True(string.IsNullOrEmpty(ZEUtility.GlobalCommunication.GetLanguageEssentials(1)[0]));
					Assert.Equal("1", ZEUtility.GlobalCommunication.GetFlash(719)[3]);
				});
			}
		}

		// Administration > Factory Direct Link sets and gets flash values and runs a
		// command from its list.
		[Fact]
		public void FactoryDirectLink_SetsAndGetsFlashAndRunsACommand()
		{
			using (StandInHead head = StandInHead.Start("1120", "hid"))
			{
				head.Send("set 105 01.01.26");
				Run(() =>
				{
					Start(23);
					string read = null;
					string temperature = null;
					string a1Date = null;
					WhenShown<RaldaZa.lorsaTecFactDirectLink>(link =>
					{
						Field<TextBox>(link, "txtSetFlashVarCode").Text = "401";
						Field<TextBox>(link, "txtSetFlashValue").Text = "Paint Shop";
						Click(link, "cmdSetFlash");
						Field<TextBox>(link, "txtGetFlashVarCode").Text = "401";
						Click(link, "cmdGetFlash");
						read = Field<TextBox>(link, "txtGetFlashValue").Text;

						ListBox commands = Field<ListBox>(link, "lstCommands");
						commands.SelectedItem = "MeasureTemp";
						Click(link, "cmdGo");
						ListBox result = Field<ListBox>(link, "lstResult");
						temperature = result.Items[result.Items.Count - 1].ToString();

						// a factory calibration of A1 whose count is cancelled writes nothing
						WhenShown<Form>(count => All(count).OfType<Button>().First(b => b.Text == "Cancel").PerformClick(), "Form");
						Click(link, "cmdFactCalA1");

						// the factory calibration of A2, with the offered count and standard, resets A2's
						// user calibration date and leaves A1's
						Action<Form> ok = input => All(input).OfType<Button>().First(b => b.Text == "OK").PerformClick();
						WhenShown<Form>(count =>
						{
							WhenShown<Form>(standard =>
							{
								WhenShown<Form>(done => { AcceptBox(); done.DialogResult = DialogResult.OK; }, "MessageBoxForm");
								ok(standard);
							}, "Form");
							ok(count);
						}, "Form");
						Click(link, "cmdFactCalA2");
						a1Date = ZEUtility.GlobalCommunication.GetFlash(105)[3];
					});
					Menu("FactoryDirectLink");
					Check();

					Assert.Equal("Paint Shop", read);
					// the head's temperature, 23.5 °C in tenths
					Assert.Equal("235", temperature);
					Assert.Equal("01.01.26", a1Date);
				});
			}
		}

		/// <summary>Accepts the next message box (or any other dialog of that kind) with OK.</summary>
		private void AcceptBox(string typeName = "MessageBoxForm")
		{
			WhenShown<Form>(box => box.DialogResult = DialogResult.OK, typeName);
		}

		/// <summary>Confirms the next file dialog with its Save or Open button, keeping the file name set before.</summary>
		private void ConfirmFileDialog()
		{
			WhenShown<Form>(box => All(box).OfType<Button>().First(b => b.Text == "Save" || b.Text == "Open").PerformClick(), "DialogForm");
		}

		// Administration > Factory Set IDs (role 23, no head attached) unpacks the
		// customisation utility's archive shipped beside the exe into the data folder and starts
		// the utility (its stand-in) from there.
		[Fact]
		public void FactorySetIds_UnpacksTheUtilityAndStartsIt()
		{
			Run(() =>
			{
				Start(23, false);
				Menu("FactorySetIDs");

				string program = Path.Combine(AppPath, "CP21xxCustomizationUtility", "CP21xxCustomizationUtility.exe");
				Assert.True(File.Exists(program));
				// the started utility: a mono process running the unpacked exe
				Process utility = null;
				for (int i = 0; i < 100 && utility == null; i++)
				{
					System.Threading.Thread.Sleep(50);
					utility = Process.GetProcesses().FirstOrDefault(p => CommandLine(p).Contains("CP21xxCustomizationUtility.exe"));
				}
				Assert.NotNull(utility);
				Assert.False(utility.HasExited);
				utility.Kill();
			});
		}

		private static string CommandLine(Process process)
		{
			try
			{
				return File.ReadAllText("/proc/" + process.Id + "/cmdline");
			}
			catch (IOException)
			{
				return "";
			}
		}

		// Data > Data Import on a 1110 (CP210x) reads the measurements stored on the head
		// into the open project; the last group imported is selected.
		[Fact]
		public void DataImport1110_ReadsTheHeadsMeasurementsIntoTheProject()
		{
			using (StandInHead head = StandInHead.Start("1110", "cp210x"))
			using (new Cp210xDriver())
			{
				head.Send("clearstore");
				head.Send("store Line7 Seq1 Door");
				head.Send("store Line7 Seq1 Hood");
				head.Send("store Line8 Seq1 Roof");
				Run(() =>
				{
					Start(99);
					NewProject("Imports");
					string[] groups = null;
					WhenShown<RaldaZa.lorsaTecDataImportWiz>(wiz =>
					{
						CheckedListBox list = Field<CheckedListBox>(wiz, "lstGroups");
						groups = new string[list.CheckedItems.Count];
						list.CheckedItems.CopyTo(groups, 0);
						WhenShown<RaldaZa.lorsaTecImportPreview>(preview => { });
						Click(wiz, "btnImport");
					});
					Menu("DataImportWizard");
					Check();

					Assert.Equal(new[] { "Line7", "Line8" }, groups);
					DataRow[] rows = ProjectData.Select("SerialID = '" + ZEUtility.GlobalHeads.ActiveHead.SerialID + "'", "Grp, GrpSeed");
					Assert.Equal(new[] { "Door", "Hood", "Roof" }, Array.ConvertAll(rows, r => r["SampleName"].ToString()));
					Assert.Equal("Line8", Field<Control>(mMain, "cmbGroups").Text);
				});
			}
		}

		// On a 1130 (HID) Data Import opens the 1130's wizard, which reads the head's
		// storage from a folder the user picks.
		[Fact]
		public void DataImport1130_ReadsAPickedFolderIntoTheProject()
		{
			string storage = Path.Combine(mDir, "storage");
			Directory.CreateDirectory(Path.Combine(storage, "Batch4"));
			File.WriteAllText(Path.Combine(storage, "Batch4", "S1.TXT"), "14.12.2026;10:00:00;Panel A;93.1;88.0;71.2\r\n");
			using (StandInHead head = StandInHead.Start("1130", "hid"))
			{
				Run(() =>
				{
					Start(99);
					// the 1130 reports its unit; the program takes it back to GU and says so
					AcceptBox();
					NewProject("Imports1130");
					WhenShown<RaldaZa.lorsaTecDataImportWizBelvalix1130>(wiz =>
					{
						Field<FolderBrowserDialog>(wiz, "folderBrowserDialog1").SelectedPath = storage;
						AcceptBox("DialogForm");
						Click(wiz, "btnBrowse");
						WhenShown<RaldaZa.lorsaTecImportPreview>(preview => { });
						Click(wiz, "btnImport");
					});
					// the heads are searched again after the import, and the program again advises calibrating
					AcceptBox();
					Menu("DataImportWizard");
					Check();

					DataRow[] rows = ProjectData.Select("Grp = 'Batch4'");
					Assert.Single(rows);
					Assert.Equal("Panel A", rows[0]["SampleName"].ToString());
					Assert.Equal(ZEUtility.GlobalHeads.ActiveHead.SerialID, rows[0]["SerialID"].ToString());
				});
			}
		}

		// Data > Excel Export writes the project's measurements into an .xls that opens
		// again; Data > XML Export writes the project's data set.
		[Fact]
		public void ExcelAndXmlExport_WriteTheProjectsMeasurements()
		{
			using (StandInHead head = StandInHead.Start("1110", "cp210x"))
			using (new Cp210xDriver())
			{
				head.Send("clearstore");
				head.Send("store Line7 Seq1 Door");
				Run(() =>
				{
					Start(99);
					NewProject("Exports");
					WhenShown<RaldaZa.lorsaTecDataImportWiz>(wiz =>
					{
						WhenShown<RaldaZa.lorsaTecImportPreview>(preview => { });
						Click(wiz, "btnImport");
					});
					Menu("DataImportWizard");
					Check();

					string xls = Path.Combine(mDir, "Export.xls");
					WhenShown<RaldaZa.lorsaTecExportExcel>(export =>
					{
						Field<Control>(export, "txtFileName").Text = xls;
						Field<RadioButton>(export, "rdoSeqHide").Checked = true;
						Field<CheckBox>(export, "chkOpenExcel").Checked = false;
						Click(export, "btnRefresh");
						AcceptBox();
						Click(export, "btnExport");
					});
					Menu("Excel Export");
					Check();

					using (FileStream stream = File.OpenRead(xls))
					{
						var book = new NPOI.HSSF.UserModel.HSSFWorkbook(stream);
						NPOI.SS.UserModel.ISheet sheet = book.GetSheet("Telsadex GlossTools Export");
						Assert.NotNull(sheet);
						bool found = false;
						for (int r = 0; r <= sheet.LastRowNum; r++)
						{
							NPOI.SS.UserModel.IRow row = sheet.GetRow(r);
							for (int c = 0; row != null && c < row.LastCellNum; c++)
							{
								found |= row.GetCell(c) != null && row.GetCell(c).ToString() == "Door";
							}
						}
						Assert.True(found, "the measurement is not in the sheet");
					}

					string xml = Path.Combine(mDir, "Export.xml");
					Call(mMain, "ExportToXML", xml);
					var read = new DataSet();
					read.ReadXml(xml);
					Assert.Equal("Door", read.Tables[0].Rows[0]["SampleName"].ToString());
				});
			}
		}

		// Tools > Options renames the head (written to its flash) and switches the unit
		// to %; both are applied when the dialog closes with OK.
		[Fact]
		public void Options_RenameTheHeadAndSwitchTheUnit()
		{
			using (StandInHead head = StandInHead.Start("1120", "hid"))
			{
				Run(() =>
				{
					Start(99);
					NewProject("Options");
					WhenShown<RaldaZa.lorsaTecSettingsDlg>(options =>
					{
						Field<Control>(options, "ctlFriendly").Text = "Line 4";
						Field<CheckBox>(options, "ultraCheckEditorMeasureUnit").Checked = true;
						Click(options, "btnOK");
					});
					// the open project's group holds GU values: the program says so after the switch
					AcceptBox();
					Menu("Options");
					Check();

					Assert.Equal("Line 4", ZEUtility.GlobalHeads.ActiveHead.FriendlyName);
					Assert.Equal("Line 4", ZEUtility.GlobalCommunication.GetFlash(405)[3]);
					Assert.Equal(1, ZEUtility.GlobalAppSettings.MeasureUnit.Unit);
				});
			}
		}

		// The role-gated menus follow the saved role; Tools > User Roles logs in as the
		// plain user (no password), which saves role 99 and hides the administration menu.
		[Fact]
		public void UserRoles_MenusFollowTheSavedRoleAndTheLoginChangesIt()
		{
			Run(() =>
			{
				Start(23, false);
				Assert.True(Toolbars.Tools["Administration"].SharedProps.Visible);
				Assert.True(Offered("FactorySetIDs"));
				Assert.True(Toolbars.Tools["FactoryInitialisation"].SharedProps.Visible);

				WhenShown<RaldaZa.lorsaTecUserRole>(roles =>
				{
					Field<Control>(roles, "txtUser").Text = Field<string>(roles, "mstrUserText");
					Click(roles, "btnOK");
				});
				Menu("UserRoles");
				Check();

				Assert.Equal(99, ZEUtility.GlobalAppSettings.User.Role);
				var saved = new lorsaTecAppSettings();
				Assert.True(saved.LoadData("AppSettings.xml"));
				Assert.Equal(99, saved.User.Role);
				Assert.False(Toolbars.Tools["Administration"].SharedProps.Visible);
				Assert.False(Toolbars.Tools["FactorySetIDs"].SharedProps.Visible);
			});
		}

		// Tools > Lock Software locks the open project's options and roles behind a
		// password of the user's; the same menu unlocks them again with it.
		[Fact]
		public void LockSoftware_LocksAndUnlocksWithThePassword()
		{
			Run(() =>
			{
				Start(99, false);
				NewProject("Locked");
				WhenShown<RaldaZa.lorsaTecLockSoftware>(dlg =>
				{
					Field<Control>(dlg, "txtPW").Text = "shift-b";
					Field<Control>(dlg, "txtPWConfirm").Text = "shift-b";
					Click(dlg, "btnOK");
				});
				Menu("LockSoftware");
				Check();
				Assert.False(Toolbars.Tools["Options"].SharedProps.Enabled);
				Assert.False(Toolbars.Tools["UserRoles"].SharedProps.Enabled);

				WhenShown<RaldaZa.lorsaTecLockSoftware>(dlg =>
				{
					Field<Control>(dlg, "txtPW").Text = "shift-b";
					Click(dlg, "btnOK");
				});
				Menu("LockSoftware");
				Check();
				Assert.True(Toolbars.Tools["Options"].SharedProps.Enabled);
				Assert.True(Toolbars.Tools["UserRoles"].SharedProps.Enabled);
				Assert.Equal("", ZEUtility.GlobalAppSettings.User.GUIPW);
			});
		}

		// Help > About lists the program's parts; Help > Manuals starts the manual's PDF
		// shipped beside the exe; the status list shows the active head's state; File > Quit
		// closes, and the clean-up after it saves the settings and unlocks the head.
		[Fact]
		public void AboutManualStatusAndQuit()
		{
			using (StandInHead head = StandInHead.Start("1120", "hid"))
			{
				// A1 counted 4000 measurements since its last calibration (flash 121, 132)
				head.Send("set 121 5000");
				head.Send("set 132 1000");
				Run(() =>
				{
					Start(99);
					int parts = 0;
					WhenShown<RaldaZa.lorsaTecAbout>(about => parts = Field<ListView>(about, "listView1").Items.Count);
					Menu("Contact");
					Check();
					Assert.Equal(3, parts);

					// the culture en-US has no manual of its own: the default one (en-EN) is started,
					// a PDF shipped in the Docs folder beside the exe (Mono 6.8 hands no document to
					// a viewer, so what reaches Process.Start is looked at where ManualLogic finds it)
					Menu("HelpGlossToolsManual");
					string docs = Path.Combine(Path.GetDirectoryName(Assembly.GetEntryAssembly().Location), "AppDataDefaults", "Docs");
					foreach (ManualLogic.ManualType type in Enum.GetValues(typeof(ManualLogic.ManualType)))
					{
						string manual = ((string)Call(new ManualLogic(), "GetFile", type, "en-EN")).Replace('\\', '/');
						Assert.Equal(Path.Combine(docs, type + "_Manual_en-EN.pdf"), manual);
						Assert.StartsWith("%PDF-", File.ReadAllText(manual));
					}

					// the status list is filled for the active head of the open project
					NewProject("Status");
					Application.DoEvents();
					var status = Field<DallaLio.lorsaTecStatusCol>(mMain, "ctlStatusViewer");
					for (int i = 0; i < 100 && status.Controls.Count == 0; i++)
					{
						Application.DoEvents();
						System.Threading.Thread.Sleep(20);
					}
					Assert.Contains("Head1120", Field<Infragistics.Win.UltraWinStatusBar.UltraStatusBar>(mMain, "stbMainStatusBar").Panels["StatusMessage"].Text);
					// among the calibrations the factory dates make overdue, A1's count since its last calibration
					Assert.Contains(status.Controls.Cast<Control>(), item => item.Controls.Cast<Control>().Any(c => c.Text.Contains("4000")));

					Assert.Equal("1", ZEUtility.GlobalCommunication.GetFlash(601)[3]);
					string settings = Path.Combine(AppPath, "AppSettings.xml");
					File.Delete(settings);
					Call(mMain, "ProjectClose");
					Menu("Quit");
					Assert.False(mMain.Visible);
					mMain.CleanUp();
					Assert.True(File.Exists(settings));
					Assert.Equal("0", ZEUtility.GlobalCommunication.GetFlash(601)[3]);
				});
			}
		}
	}

	/// <summary>
	/// The registry entry an installed CP210x driver leaves (GlossTools scans CP210x heads only
	/// when it is there, DordaVik SharpIoHelper); removed again unless it was there before.
	/// </summary>
	internal sealed class Cp210xDriver : IDisposable
	{
		private const string cKey = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall\AB40C01DDBEEF33FD4A656E4F5E8FCD10CED4C46";
		private readonly bool mWasThere;

		public Cp210xDriver()
		{
			using (Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(cKey))
			{
				mWasThere = key != null;
			}
			using (Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.LocalMachine.CreateSubKey(cKey))
			{
				key.SetValue("DisplayVersion", "6.7.2.0");
			}
		}

		public void Dispose()
		{
			if (!mWasThere)
			{
				Microsoft.Win32.Registry.LocalMachine.DeleteSubKeyTree(cKey, false);
			}
		}
	}
}
