/*
 * Exercises GlossTools' dialogs and wizards without showing them modally, by reaching their
 * private fields, handlers and static helpers through reflection and calling them as their buttons
 * would. The constructor points XDG_CONFIG_HOME at a fresh temporary folder. Each test then brings
 * the core up either offline (InitOffline) or with one head found over a single transport
 * (InitWithHead), leaving the results in the ZEUtility globals that the dialogs read.
 * OpenFreshMeasurementFile copies the database template into the folder and publishes it as the
 * global database. Dispose undoes this in order: polling and the HID reader stop first, then the
 * database closes, then the variable and the folder go.
 */
using System;
using System.Collections;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DordaVik;
using RaldaZa;
using Xunit;
using ZenviNex;

namespace Program.Tests
{
	/// <summary>
	/// GlossTools' dialogs doing their jobs through the core calls they make. Each
	/// test gets its own application data folder (XDG_CONFIG_HOME) seeded from AppDataDefaults.
	/// Dialog handlers are invoked as the buttons would; no dialog is shown modally.
	/// </summary>
	public class GlossToolsDialogTests : IDisposable
	{
		/// <summary>
		/// Per-test folder that XDG_CONFIG_HOME points at; it also holds the measurement file and
		/// the import and storage folders, and Dispose deletes it recursively.
		/// </summary>
		private readonly string mDir;
		/// <summary>
		/// Set only by InitWithHead; Dispose treats a non-null value as the sign that communication
		/// was started and must be shut down.
		/// </summary>
		private lorsaTecBase mBase;

		public GlossToolsDialogTests()
		{
			// The "N" format has no hyphens, so the first eight characters are hex digits; a new
			// GUID per test keeps tests from sharing a folder.
			mDir = Path.Combine(Path.GetTempPath(), "dialogs-" + Guid.NewGuid().ToString("N").Substring(0, 8));
			Directory.CreateDirectory(mDir);
			// Set in the constructor, before any test builds core objects, so whatever they read
			// or write through this variable goes to the test's own folder.
			Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", mDir);
		}

		public void Dispose()
		{
			// Only a test that started the core with a head has polling and a transport to stop;
			// offline tests go straight to the database.
			if (mBase != null)
			{
				// Polling is switched off and stopped before the HID transport is released.
				ZEUtility.GlobalCommunication.AllowPolling = false;
				ZEUtility.GlobalCommunication.USBPollingStop();
				// as GlossTools' CleanUp: the listening HID transport (1130) ends its reader
				if (ZEUtility.GlobalCommunication.GenericIO.UsbHidIoV2 != null)
				{
					ZEUtility.GlobalCommunication.GenericIO.UsbHidIoV2.Release();
				}
			}
			// Runs whether or not a head was used, because OpenFreshMeasurementFile publishes the
			// database globally; nulling it keeps a closed connection from being reused.
			if (ZEUtility.GlobalDataBase != null)
			{
				ZEUtility.GlobalDataBase.CloseConnection();
				ZEUtility.GlobalDataBase = null;
			}
			// The folder is deleted last, after the database connection that has Measurements.mdb
			// open is closed.
			Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", null);
			Directory.Delete(mDir, true);
		}

		/// <summary>
		/// Reads a private instance field by name. A wrong name makes GetField return null, and the
		/// GetValue call then throws and fails the test.
		/// </summary>
		private static object Field(object o, string name)
		{
			return o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
		}

		/// <summary>
		/// Finds a non-public instance or static method by name; for a static method Invoke ignores
		/// o. An overloaded name makes GetMethod throw AmbiguousMatchException, and exceptions
		/// inside the method arrive wrapped in TargetInvocationException.
		/// </summary>
		private static object Call(object o, string name, params object[] args)
		{
			return o.GetType().GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static).Invoke(o, args);
		}

		/// <summary>
		/// Passes the dialog itself as sender with empty event args, the way a click on its button
		/// reaches the handler.
		/// </summary>
		private static void Click(object o, string handler)
		{
			Call(o, handler, o, EventArgs.Empty);
		}

		/// <summary>Core without a head: settings, texts, error handler.</summary>
		private static void InitOffline()
		{
			// Settings are reloaded from AppSettings.xml on every call, so calling this again
			// shows what a fresh start would read; the lock test relies on that.
			var settings = new lorsaTecAppSettings();
			Assert.True(settings.LoadData("AppSettings.xml"));
			ZEUtility.GlobalAppSettings = settings;
			ZEUtility.GlobalCulture = new lorsaTecCulture();
			ZEUtility.GlobalCulture.SetCulture("");
			// The exception handler is built from the culture that has just been set, so the
			// culture has to come first.
			ZEUtility.GlobalExceptionHandler = new lorsaTecExceptionHandler(ZEUtility.GlobalCulture);
		}

		/// <summary>
		/// Core started as GlossTools starts it, with the stand-in head found and active; the
		/// search is kept to the head's transport (0 USB HID, 2 CP210x).
		/// </summary>
		private lorsaTecHead InitWithHead(int detectionMode)
		{
			mBase = new lorsaTecBase();
			// Settings are loaded before Init so that the detection mode set next is already in
			// place when Init searches for devices.
			mBase.InitAppSettings();
			// Limits the search to one transport: 2 for the CP210x tests, 0 for the HID tests.
			ZEUtility.GlobalAppSettings.Devices.Configuration.DeviceDetectionMode = new[] { detectionMode };
			Assert.True(mBase.Init());
			mBase.CheckDevicesAndSetHeadState();
			lorsaTecHead head = ZEUtility.GlobalHeads.ActiveHead;
			Assert.NotNull(head);
			Assert.True(head.Attached);
			// Background polling is turned off once the head is active, so it does not run
			// alongside the calls the test makes.
			ZEUtility.GlobalCommunication.AllowPolling = false;
			return head;
		}

		/// <summary>
		/// The registry entry an installed CP210x driver leaves; GlossTools searches CP210x heads
		/// only when it is there. Removed again by Dispose unless it was there before.
		/// </summary>
		private static IDisposable Cp210xDriverEntry()
		{
			const string key = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall\AB40C01DDBEEF33FD4A656E4F5E8FCD10CED4C46";
			// Remembers whether the key already existed, so the Undo deletes only a key this call
			// created; CreateSubKey opens an existing key and overwrites its DisplayVersion.
			bool wasThere = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(key) != null;
			Microsoft.Win32.Registry.LocalMachine.CreateSubKey(key).SetValue("DisplayVersion", "6.7.2.0");
			return new Undo(() =>
			{
				// With throwOnMissingSubKey set to false, a key that is already gone is not an
				// error.
				if (!wasThere) Microsoft.Win32.Registry.LocalMachine.DeleteSubKeyTree(key, false);
			});
		}

		/// <summary>
		/// Runs one action on Dispose, so a using block can undo a setup step; every Dispose call
		/// runs the action again.
		/// </summary>
		private sealed class Undo : IDisposable
		{
			private readonly Action mAction;
			public Undo(Action action) { mAction = action; }
			public void Dispose() { mAction(); }
		}

		/// <summary>A fresh copy of the shipped measurement template, opened as the project's file.</summary>
		private lorsaTecDataBase OpenFreshMeasurementFile()
		{
			// The three settings values are joined with no separator added, so the separators have
			// to be part of the values themselves.
			string template = ZEUtility.GlobalAppSettings.Path.AppPath + ZEUtility.GlobalAppSettings.Path.DBPth + ZEUtility.GlobalAppSettings.Path.DBTemplateFile;
			// File.Copy throws if Measurements.mdb already exists, so this can be called only once
			// per test.
			File.Copy(template, mDir + "/Measurements.mdb");
			var db = new lorsaTecDataBase();
			Assert.True(db.OpenConnection(mDir + "/", "Measurements.mdb", "mdb"));
			db.FillDSFromDB("", "");
			// Published globally because the dialogs and reports work through
			// ZEUtility.GlobalDataBase; Dispose closes it.
			ZEUtility.GlobalDataBase = db;
			return db;
		}

		[Fact]
		public void LockSoftware_LockHoldsAtTheNextStartAndItsPasswordUnlocks()
		{
			InitOffline();
			Assert.False(ZEUtility.GlobalAppSettings.GetSoftwareLockedState());

			var lockDlg = new lorsaTecLockSoftware();
			// True makes OK set a password from both boxes; the unlock dialog further down uses
			// false and checks a single box.
			lockDlg.LockDialog = true;
			((Control)Field(lockDlg, "txtPW")).Text = "pw-4711";
			((Control)Field(lockDlg, "txtPWConfirm")).Text = "pw-4711";
			Click(lockDlg, "btnOK_Click");
			Assert.Equal(DialogResult.OK, lockDlg.DialogResult);
			// The stored password is not the typed text, so the settings keep it in a transformed
			// form.
			Assert.NotEqual("pw-4711", ZEUtility.GlobalAppSettings.User.GUIPW);

			// next start: the settings file says locked
			InitOffline();
			Assert.True(ZEUtility.GlobalAppSettings.GetSoftwareLockedState());

			var unlockDlg = new lorsaTecLockSoftware();
			unlockDlg.LockDialog = false;
			((Control)Field(unlockDlg, "txtPW")).Text = "pw-4711";
			Click(unlockDlg, "btnOK_Click");
			// A successful unlock ends with Yes rather than OK.
			Assert.Equal(DialogResult.Yes, unlockDlg.DialogResult);
			// A third reload proves the unlock reached the settings file and not only memory.
			InitOffline();
			Assert.False(ZEUtility.GlobalAppSettings.GetSoftwareLockedState());
		}

		[Fact]
		public void ReferenceViewer_AddEditAndRemoveAreSavedToTheProjectReferences()
		{
			InitOffline();
			var head = new lorsaTecHead();
			head.AnglesBin = 3;
			head.IsActiveHead = true;
			ZEUtility.GlobalHeads = new lorsaTecHeads();
			ZEUtility.GlobalHeads.ActiveHead = head;
			ZEUtility.GlobalProject = new lorsaTecProject();
			ZEUtility.GlobalProject.General.Path = mDir;
			ZEUtility.GlobalProject.General.Reference = "";
			Directory.CreateDirectory(mDir + "/data");
			ZEUtility.GlobalReferences = new lorsaTecReferences();
			ZEUtility.GlobalReferences.ReferenceType = 1;
			string file = ZEUtility.GlobalAppSettings.Path.ReferencesFile;

			var viewer = new lorsaTecReferenceViewer();
			// The load handler runs first, as it would when the form opens, so the list and
			// controls exist before New.
			Click(viewer, "lorsaTecReferenceViewer_Load");
			Click(viewer, "btnNew_Click");
			((Control)Field(viewer, "txtName")).Text = "Black tile";
			var a1 = (DallaLio.lorsaTecReferenceDetailDetail)Field(viewer, "ctlA1");
			a1.Value = 93.2;
			a1.UpperRange = 95;
			a1.LowerRange = 91;
			// Save writes the references file under the project's data folder; a separate
			// lorsaTecReferences reads it back to check what reached disk.
			Click(viewer, "btnSave_Click");

			var saved = new lorsaTecReferences();
			Assert.True(saved.ReadData(mDir + "\\data\\", file));
			Assert.Equal(1, saved.Count);
			Assert.Equal(95, saved.GetItem("Black tile").A1UpperRange);

			// the list now shows it; rename and change it
			((Control)Field(viewer, "txtName")).Text = "Black tile 2";
			a1.Value = 94;
			// Saving the selected entry under a new name replaces it: the count stays 1 and the
			// item is found only by the new name.
			Click(viewer, "btnSave_Click");
			Assert.True(saved.ReadData(mDir + "\\data\\", file));
			Assert.Equal(1, saved.Count);
			Assert.Equal(94, saved.GetItem("Black tile 2").A1Value);

			// Delete removes the current entry, so both the file and the global list end empty.
			Click(viewer, "btnDelete_Click");
			Assert.True(saved.ReadData(mDir + "\\data\\", file));
			Assert.Equal(0, saved.Count);
			Assert.Equal(0, ZEUtility.GlobalReferences.Count);
		}

		[Fact]
		public void DataImport_MeasurementsStoredOnA1110AreImportedIntoTheProject()
		{
			// The head and the registry entry are disposed in reverse order when the block ends.
			using (StandInHead standIn = StandInHead.Start("1110", "cp210x"))
			using (Cp210xDriverEntry())
			{
				// Clears the head's store, then stores four measurements; the A1 value sent after
				// the first store is carried by the later ones, as the Panel B row shows.
				standIn.Send("clearstore");
				standIn.Send("store Batch-7 S1 Panel A");
				standIn.Send("value A1 55.5");
				standIn.Send("store Batch-7 S1 Panel B");
				standIn.Send("store Batch-7 S2 Panel C");
				standIn.Send("store Other S1 Panel D");
				// Mode 2 restricts the search to the CP210x head started above.
				lorsaTecHead head = InitWithHead(2);
				ZEUtility.GlobalProject = new lorsaTecProject();
				lorsaTecDataBase db = OpenFreshMeasurementFile();

				string folder = Path.Combine(mDir, "import");
				// ReadFromHead is private and static, so it is invoked with a null target; it
				// copies the head's stored data into the import folder.
				Assert.True((bool)typeof(lorsaTecDataImportWiz).GetMethod("ReadFromHead", BindingFlags.NonPublic | BindingFlags.Static)
					.Invoke(null, new object[] { ZEUtility.GlobalCommunication, folder }));
				var groups = (lorsaTecImportGroups)typeof(lorsaTecDataImportWiz).GetMethod("ReadImportFolder", BindingFlags.NonPublic | BindingFlags.Static)
					.Invoke(null, new object[] { folder });
				// Trace: Batch-7 and Other make two groups; Batch-7 holds sequences S1 and S2,
				// hence a count of 2, while its three measurements (A and B in S1, C in S2) give
				// the 3 imported rows.
				Assert.Equal(2, groups.Count);
				Assert.Equal("Batch-7", groups[0].GroupName);
				Assert.Equal(2, groups[0].Count);

				int imported = (int)typeof(lorsaTecDataImportWiz).GetMethod("ImportGroup", BindingFlags.NonPublic | BindingFlags.Static)
					.Invoke(null, new object[] { groups[0], head, db });
				Assert.Equal(3, imported);

				// what the preview and the grid get: the group's rows from the measurement file
				db.FillDSFromDB("", "");
				// Sorting by GrpSeed gives import order, so the second row is Panel B with 55.5.
				DataRow[] rows = db.ProjectData.Tables[0].Select("Grp = 'Batch-7'", "GrpSeed");
				Assert.Equal(3, rows.Length);
				Assert.Equal("Panel B", rows[1]["SampleName"]);
				Assert.Equal(55.5, Convert.ToDouble(rows[1]["A1Value"]), 1);
				Assert.Equal(head.SerialID, rows[0]["SerialID"]);
				Assert.Equal(3, db.FillSimpleReportData("Batch-7", "").MeasurementInfo.Rows.Count);

				// a file whose packets do not come ends with an error instead of waiting for ever
				var receive = System.Threading.Tasks.Task.Run(() => ZEUtility.GlobalCommunication.ReceiveFile(Path.Combine(folder, "late.csv"), 64));
				Assert.True(receive.Wait(30000));
				Assert.True(receive.Result);
			}
		}

		[Fact]
		public void DataImport1130_GroupsOfThePickedStorageFolderAreImportedAndShown()
		{
			using (StandInHead standIn = StandInHead.Start("1130", "hid"))
			{
				lorsaTecHead head = InitWithHead(0);
				ZEUtility.GlobalProject = new lorsaTecProject();
				lorsaTecDataBase db = OpenFreshMeasurementFile();
				string storage = Path.Combine(mDir, "storage");
				Directory.CreateDirectory(Path.Combine(storage, "Batch-9"));
				// The group folder Batch-9 holds S1.TXT with two lines, whose third fields Door
				// and Hood become the sample names.
				File.WriteAllText(Path.Combine(storage, "Batch-9", "S1.TXT"), "14.12.2026;10:00:00;Door;93.1;-1;-1\r\n14.12.2026;10:01:00;Hood;92.4;-1;-1\r\n");

				var wiz = new lorsaTecDataImportWizBelvalix1130();
				Click(wiz, "lorsaTecDataImportWizBelvalix1130_Load");
				((FolderBrowserDialog)Field(wiz, "folderBrowserDialog1")).SelectedPath = storage;
				var seen = new System.Collections.Generic.List<string>();
				// The timer answers any modal form the handlers open while they wait in
				// ShowDialog, and it records the form names so the preview can be checked
				// afterwards.
				using (AnswerBoxes(wiz, null, seen))
				{
					Click(wiz, "btnBrowse_Click");
					// Browse lists the groups of the picked storage folder and checks them.
					Assert.Equal(new object[] { "Batch-9" }, ((CheckedListBox)Field(wiz, "lstGroups")).CheckedItems.Cast<object>().ToArray());
					Click(wiz, "btnImport_Click");
				}

				Assert.Contains("lorsaTecImportPreview", seen);
				Assert.Same(head, wiz.ImportData.LastImportHead);
				Assert.Equal("Batch-9", wiz.ImportData.LastImportGroupName);
				db.FillDSFromDB("", "");
				Assert.Equal(new[] { "Door", "Hood" }, db.ProjectData.Tables[0].Select("Grp = 'Batch-9'", "GrpSeed").Select(r => r["SampleName"].ToString()).ToArray());
				// the 1130 keeps its unit itself
				Assert.Equal(new[] { "GU", "GU" }, db.ProjectData.Tables[0].Select("Grp = 'Batch-9'").Select(r => r["Unit"].ToString()).ToArray());
			}
		}

		[Fact]
		public void CalibrationWizard_1120OnItsStandardKeepsTheNewCalibration()
		{
			using (StandInHead standIn = StandInHead.Start("1120", "hid"))
			{
				// Places the head on its standard before the core starts.
				standIn.Send("standard 1");
				lorsaTecHead head = InitWithHead(0);
				var wiz = new lorsaTecCalibrationWiz();
				Click(wiz, "lorsaTecCalibrationWiz_Load");
				// GetFlash returns an array whose element 3 holds the value as text; this counter
				// is expected to rise by one after the accept.
				string counter = ZEUtility.GlobalCommunication.GetFlash(127)[3];

				// the working standard's values, as the head reads them (stand-in: 93.2, 88.5, 71.4)
				((Infragistics.Win.UltraWinMaskedEdit.UltraMaskedEdit)Field(wiz, "ctlStandA1Val")).Value = 93.2;
				((Infragistics.Win.UltraWinMaskedEdit.UltraMaskedEdit)Field(wiz, "ctlStandA2Val")).Value = 88.5;
				((Infragistics.Win.UltraWinMaskedEdit.UltraMaskedEdit)Field(wiz, "ctlStandA3Val")).Value = 71.4;
				// The first SetNextTab runs the calibration and fills m_arCalResult, whose row 1
				// holds two result codes, both "0" here.
				Call(wiz, "SetNextTab");	// Calibrate
				var result = ((string[][])Field(wiz, "m_arCalResult"))[1];
				Assert.Equal("0", result[0]);
				Assert.Equal("0", result[1]);
				Call(wiz, "SetNextTab");	// Accept
				Assert.Equal(DialogResult.OK, wiz.DialogResult);

				// The entered 93.2 is stored in tenths, as "932".
				Assert.Equal("932", ZEUtility.GlobalCommunication.GetFlash(125)[3]);
				Assert.Equal("0", ZEUtility.GlobalCommunication.GetFlash(504)[3]);
				Assert.Equal((Convert.ToInt32(counter) + 1).ToString(), ZEUtility.GlobalCommunication.GetFlash(127)[3]);
				Assert.Equal(93.2, head.A1.CalStandValue, 1);
			}
		}

		[Fact]
		public void CalibrationWizard_1110OutOfToleranceRestoresTheOldCalibration()
		{
			using (StandInHead standIn = StandInHead.Start("1110", "cp210x"))
			using (Cp210xDriverEntry())
			{
				standIn.Send("standard 1");
				lorsaTecHead head = InitWithHead(2);
				var wiz = new lorsaTecCalibrationWiz();
				Click(wiz, "lorsaTecCalibrationWiz_Load");
				string before = ZEUtility.GlobalCommunication.GetFlash(124)[3];

				// a standard value far from what the head reads
				var ctl = (Infragistics.Win.UltraWinMaskedEdit.UltraMaskedEdit)Field(wiz, "ctlStandA1Val");
				// Moves the standard 50 units away from the loaded value, for example 93.2 to
				// 143.2.
				ctl.Value = Convert.ToDouble(ctl.Value) + 50;
				Call(wiz, "SetNextTab");	// Calibrate
				var result = ((string[][])Field(wiz, "m_arCalResult"))[1];
				Assert.Equal("0", result[0]);
				// A second code of "1", against "0" in the 1120 test, marks the out-of-tolerance
				// case; flash 124 has already changed at this point.
				Assert.Equal("1", result[1]);
				Assert.NotEqual(before, ZEUtility.GlobalCommunication.GetFlash(124)[3]);

				// leaving without accepting puts the flash back
				Assert.NotEqual(IntPtr.Zero, wiz.Handle);
				Click(wiz, "btnCancel_Click");
				Assert.Equal(before, ZEUtility.GlobalCommunication.GetFlash(124)[3]);
			}
		}

		/// <summary>
		/// Answers the modal boxes a dialog opens while the test calls it: an input box gets the
		/// text and OK, a message box OK, any other form is closed; the forms seen are listed.
		/// </summary>
		private static Timer AnswerBoxes(Form owner, string input, System.Collections.Generic.List<string> seen)
		{
			// A Windows Forms timer ticks on the UI thread's message loop, so it still fires while
			// a handler sits in a modal ShowDialog loop.
			var timer = new Timer { Interval = 100 };
			timer.Tick += delegate
			{
				// The owner is excluded and only visible modal forms count, so the dialog under
				// test is never closed.
				Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f != owner && f.Visible && f.Modal);
				if (box == null)
				{
					return;
				}
				// A box that is still open on the next tick is added to the list again.
				seen.Add(box.GetType().Name);
				TextBox text = box.Controls.OfType<TextBox>().FirstOrDefault();
				if (text != null)
				{
					// Only the first text box gets the input; passing null writes null into it.
					text.Text = input;
				}
				// Setting DialogResult on a modal form ends its ShowDialog with that result.
				box.DialogResult = DialogResult.OK;
			};
			timer.Start();
			// Returned so the caller's using block disposes it, which stops the ticks.
			return timer;
		}

		[Fact]
		public void FactoryCalibrationWizard_1110SetsTheGainOnTheBAMStandardThenCalibratesOnItsStandard()
		{
			using (StandInHead standIn = StandInHead.Start("1110", "cp210x"))
			using (Cp210xDriverEntry())
			{
				standIn.Send("standard 1");
				InitWithHead(2);
				var wiz = new lorsaTecFactCalibrationWiz1110();
				Click(wiz, "lorsaTecFactCalibrationWiz1110_Load");
				((CheckBox)Field(wiz, "chk_A1")).Checked = true;

				var seen = new System.Collections.Generic.List<string>();
				// "93.0" is typed into the input box that asks for the BAM value.
				using (AnswerBoxes(wiz, "93.0", seen))
				{
					Click(wiz, "btnGo_Click");
				}

				Assert.Contains("lorsaTecFactCalSummary", seen);
				// After one factory run, both counters read 1, and the working standard reads 932,
				// which is 93.2 in tenths.
				Assert.Equal("1", ZEUtility.GlobalCommunication.GetFlash(128)[3]);	// factory calibrations
				Assert.Equal("1", ZEUtility.GlobalCommunication.GetFlash(127)[3]);	// calibrations
				Assert.Equal("932", ZEUtility.GlobalCommunication.GetFlash(125)[3]);	// working standard as read
				Assert.Equal("0", ZEUtility.GlobalCommunication.GetFlash(504)[3]);
			}
		}

		[Fact]
		public void ReportJob_FillsOnlyTheChosenGroupForTheSimpleAndTheDetailedReport()
		{
			InitOffline();
			var head = new lorsaTecHead();
			head.IsActiveHead = true;
			head.Run.Group = "G2";
			head.AnglesBin = 1;
			ZEUtility.GlobalHeads = new lorsaTecHeads();
			ZEUtility.GlobalHeads.ActiveHead = head;
			lorsaTecDataBase db = OpenFreshMeasurementFile();
			DataTable table = db.ProjectData.Tables[0];
			// Four rows: one in G1 and three in G2, split over sequences 001 and 002, with A1
			// values 50, 52 and 54.
			foreach (string[] m in new[] { new[] { "G1", "001", "90" }, new[] { "G2", "001", "50" }, new[] { "G2", "002", "52" }, new[] { "G2", "002", "54" } })
			{
				DataRow row = table.NewRow();
				row["SerialID"] = " 112000017";
				row["Grp"] = m[0];
				row["Sequence"] = m[1];
				// Numbers the rows 1 to 4 from the count before each Add.
				row["GrpSeed"] = table.Rows.Count + 1;
				row["A1Value"] = Convert.ToDouble(m[2]);
				row["A2Value"] = -1;
				row["A3Value"] = -1;
				row["DateStmp"] = "14.12.2026";
				row["TimeStmp"] = "10:00:00";
				row["Save"] = true;
				table.Rows.Add(row);
			}
			// Writes the rows to the file and reloads them, so the report reads stored data.
			db.UpdateDB();
			db.FillDSFromDB("", "");

			ZEUtility.GlobalProject = new lorsaTecProject();
			// Swaps the culture's private LocRM for the GlossTools resources from GTMain's
			// assembly, so GetText finds the report captions.
			typeof(lorsaTecCulture).GetField("LocRM", BindingFlags.Instance | BindingFlags.NonPublic)
				.SetValue(ZEUtility.GlobalCulture, new System.Resources.ResourceManager("RaldaZa.GlossTools", typeof(GTMain).Assembly));
			var export = new lorsaTecExportCrystal();
			// Load builds the simple report for the head's run group, G2.
			Click(export, "lorsaTecExportCrystal_Load");
			var simple = (ReportData)Field(export, "mobjReportData");
			Assert.Equal(3, simple.MeasurementInfo.Rows.Count);
			// The G2 average is (50 + 52 + 54) / 3 = 52.
			Assert.Equal(52.0, Convert.ToDouble(simple.Group.Rows[0]["A1Average"]), 6);

			((RadioButton)Field(export, "rdoSimpleGroupReport")).Checked = false;
			((RadioButton)Field(export, "rdoDetailedGroupReport")).Checked = true;
			Click(export, "btnRefresh_Click");
			var detailed = (ReportData)Field(export, "mobjReportData");
			// Sequences 001 and 002 give 2 rows; the three measurement rows exclude G1.
			Assert.Equal(2, detailed.Sequence.Rows.Count);
			Assert.Equal(3, detailed.MeasurementInfo.Rows.Count);
			// the group's statistics columns carry their own captions
			var grid = (Infragistics.Win.UltraWinGrid.UltraGrid)Field(export, "ultraGrid1");
			Assert.Equal(head.A1.AngleName + " " + ZEUtility.GlobalCulture.GetText("Average", ""),
				grid.DisplayLayout.Bands["Group"].Columns["A1Average"].Header.Caption);
			export.Dispose();
		}

		[Fact]
		public void LanguageManager_ADeviceLanguageMatchingAFileIsMarkedAsLoadedInItsBlock()
		{
			// MergeLanguages reads no field; the form itself (it needs an attached 1110) is not built
			var manager = (lorsaTecLanguageManager)System.Runtime.Serialization.FormatterServices.GetUninitializedObject(typeof(lorsaTecLanguageManager));
			GC.SuppressFinalize(manager);
			var files = new lorsaTecLanguageGroup("GlossToolsLanguages");
			var german = new lorsaTecLanguage("Deutsch") { LanguageID = "de-DE", LanguageVersion = "1.1", IsInGlossTools = true };
			// Keys are the language ID followed by the version.
			files.Add("de-DE1.1", german);
			files.Add("en-EN1.0", new lorsaTecLanguage("English") { LanguageID = "en-EN", LanguageVersion = "1.0", IsInGlossTools = true });
			var device = new lorsaTecLanguageGroup("DeviceLanguages");
			device.Add("de-DE1.1", new lorsaTecLanguage("Deutsch") { LanguageID = "de-DE", LanguageVersion = "1.1", IsInTarget = true, LanguageBlockID = 4 });
			device.Add("fr-FR1.0", new lorsaTecLanguage("Francais") { LanguageID = "fr-FR", LanguageVersion = "1.0", IsInTarget = true, LanguageBlockID = 2 });

			// The device group is passed first and the files second.
			var merged = (lorsaTecLanguageGroup)Call(manager, "MergeLanguages", device, files);

			// Trace: de-DE is in both and merges into the file's object, marked in target with
			// block 4; en-EN is only in the files and keeps -1; fr-FR is only on the device and
			// comes last, giving three entries.
			Assert.Equal(3, merged.Count);
			Assert.Same(german, merged[0]);
			Assert.True(merged[0].IsInTarget && merged[0].SelectedForDownload);
			Assert.Equal(4, merged[0].LanguageBlockID);
			Assert.Equal(-1, merged[1].LanguageBlockID);
			Assert.Equal("fr-FR", merged[2].LanguageID);
		}
	}
}
