/*
 * Exercises the core library without a device. Settings are loaded, changed, saved and reloaded,
 * and references are added, removed, written to XML and read back. Measurement files are made by
 * copying the shipped template, then filled, filtered, summarised and pruned. The constructor
 * points XDG_CONFIG_HOME at a new temp folder before any test body runs, so LoadSettings seeds and
 * reads that folder, and Dispose clears the variable and deletes the folder with everything in it.
 * xUnit builds a new instance per test, so no settings or files carry over between tests.
 */
using System;
using System.Data;
using System.IO;
using DordaVik;
using Xunit;
using ZenviNex;

namespace Program.Tests
{
	/// <summary>
	/// The core without a head: settings, references and the measurement file. Each test
	/// gets its own application data folder (XDG_CONFIG_HOME), seeded from the AppDataDefaults
	/// beside the runner as on a first start.
	/// </summary>
	public class DordaVikTests : IDisposable
	{
		private readonly string mDir;

		public DordaVikTests()
		{
			// Eight hex characters from a new GUID keep the folders of separate test instances
			// apart, e.g. "dordavik-3f9a01c2".
			mDir = Path.Combine(Path.GetTempPath(), "dordavik-" + Guid.NewGuid().ToString("N").Substring(0, 8));
			Directory.CreateDirectory(mDir);
			// The variable is process-wide, so it is set before any settings load and cleared
			// again in Dispose.
			Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", mDir);
		}

		public void Dispose()
		{
			Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", null);
			// The recursive delete removes the seeded data folder and every measurement file
			// copied into it.
			Directory.Delete(mDir, true);
		}

		/// <summary>The application data folder the settings use, with a trailing separator.</summary>
		private string AppPath
		{
			// For example "/tmp/dordavik-3f9a01c2/Telsadex/GlossTools/"; callers append relative
			// names such as "Tables/AngleCombination.xml" directly.
			get { return Path.Combine(mDir, "Telsadex", "GlossTools") + "/"; }
		}

		private static lorsaTecAppSettings LoadSettings()
		{
			var settings = new lorsaTecAppSettings();
			// LoadData must succeed; on the first load in an empty folder it also seeds that
			// folder, which the first test checks.
			Assert.True(settings.LoadData("AppSettings.xml"));
			return settings;
		}

		[Fact]
		public void Settings_FirstLoadSeedsTheDataFolderAndSavedValuesComeBack()
		{
			lorsaTecAppSettings settings = LoadSettings();
			Assert.True(File.Exists(AppPath + "Tables/AngleCombination.xml"));
			Assert.True(File.Exists(AppPath + "Database/Template.mdb"));

			settings.MeasureUnit.Unit = 1;
			settings.UBound.MaxMeasures = 123;
			settings.MRUList.LastProjectLocation1 = "/data/Project A";
			settings.Devices.RS232Device.BaudRate = 19200;
			settings.User.Role = 23;
			// One value from each settings section is changed, so the reload shows that every
			// section is written and read back.
			settings.SaveData();

			lorsaTecAppSettings loaded = LoadSettings();
			Assert.Equal(1, loaded.MeasureUnit.Unit);
			Assert.Equal(123, loaded.UBound.MaxMeasures);
			Assert.Equal("/data/Project A", loaded.MRUList.LastProjectLocation1);
			Assert.Equal(19200, loaded.Devices.RS232Device.BaudRate);
			// Only the baud rate was set, yet the reloaded device must report the fast poll
			// interval constant.
			Assert.Equal(AppSettingsPollFast, loaded.Devices.RS232Device.GetEventPollInterval);
			Assert.Equal(23, loaded.User.Role);
			// TablePath keeps a backslash separator even though AppPath ends in a slash.
			Assert.Equal("Tables\\", loaded.Path.TablePath);
		}

		private const int AppSettingsPollFast = lorsaTecAppSettings.AppSettingsDevices.AppSettingsRS232Device.cGetEventPollIntervalFast;

		[Theory]
		[InlineData(34)]
		[InlineData(44)]
		public void Settings_PowerAndCalUserRolesAreNotKeptOverALoad(int role)
		{
			lorsaTecAppSettings settings = LoadSettings();
			settings.User.Role = role;
			// Saving under the explicit name writes the same file that LoadSettings reads.
			settings.SaveData("AppSettings.xml");

			// Either role, 34 or 44, comes back as 99 after the reload.
			Assert.Equal(99, LoadSettings().User.Role);
		}

		[Fact]
		public void References_AddRemoveSaveAndReadBack()
		{
			var references = new lorsaTecReferences();
			// Values run per angle as value, upper range, lower range, so for "O'Neil panel" A2 is
			// 20, 21, 19 and A3's lower range is 29, which the reads at the end check.
			Assert.True(references.Add("Black tile", 93.2, 95, 91, 88.5, 90, 87, 71.4, 73, 70));
			Assert.True(references.Add("O'Neil panel", 10, 11, 9, 20, 21, 19, 30, 31, 29));
			// A repeated name and a whitespace-only name are both refused with false.
			Assert.False(references.Add("Black tile", 1, 1, 1, 1, 1, 1, 1, 1, 1));
			Assert.False(references.Add("  ", 1, 1, 1, 1, 1, 1, 1, 1, 1));
			Assert.True(references.Add("Spare", 1, 1, 1, 1, 1, 1, 1, 1, 1));
			Assert.True(references.Remove("Spare"));
			// Removing a name that is no longer present returns false.
			Assert.False(references.Remove("Spare"));
			Assert.True(references.SaveData(mDir + "/", "References.xml"));

			var read = new lorsaTecReferences();
			Assert.True(read.ReadData(mDir + "/", "References.xml"));
			// Two entries remain, "Black tile" and "O'Neil panel"; the apostrophe in the name must
			// survive the round trip.
			Assert.Equal(2, read.Count);
			lorsaTecReference reference = read.GetItem("O'Neil panel");
			Assert.Equal(20, reference.A2Value);
			Assert.Equal(29, reference.A3LowerRange);
		}

		/// <summary>
		/// Opens a fresh copy of the shipped template the way the new-project dialog makes one.
		/// </summary>
		private lorsaTecDataBase OpenFreshMeasurementFile(string name)
		{
			// The template path below is built from these global settings, so they are set before
			// it is read.
			ZEUtility.GlobalAppSettings = LoadSettings();
			ZEUtility.GlobalExceptionHandler = new lorsaTecExceptionHandler(new lorsaTecCulture());
			string template = AppPath + ZEUtility.GlobalAppSettings.Path.DBPth + ZEUtility.GlobalAppSettings.Path.DBTemplateFile;
			// File.Copy fails if the target exists, so each test uses a name only once.
			File.Copy(template, mDir + "/" + name);
			var db = new lorsaTecDataBase();
			Assert.True(db.OpenConnection(mDir + "/", name, "mdb"));
			return db;
		}

		private static void AddMeasurement(lorsaTecDataBase db, string group, string sequence, double a1, double a2)
		{
			DataRow row = db.ProjectData.Tables[0].NewRow();
			row["SerialID"] = "112000017";
			row["Grp"] = group;
			row["Sequence"] = sequence;
			// GrpSeed counts up from 1 with each added row: the first row gets 1, the fourth gets
			// 4.
			row["GrpSeed"] = db.ProjectData.Tables[0].Rows.Count + 1;
			row["A1Value"] = a1;
			row["A2Value"] = a2;
			// A3 is negative in every row, so filters that require A3Value >= 0 match none of
			// them.
			row["A3Value"] = -100;
			row["Save"] = true;
			db.ProjectData.Tables[0].Rows.Add(row);
		}

		[Fact]
		public void MeasurementFile_InsertFilterStatisticsAndDelete()
		{
			lorsaTecDataBase db = OpenFreshMeasurementFile("Measurements.mdb");
			db.FillDSFromDB("", "");
			Assert.Equal(0, db.ProjectData.Tables[0].Rows.Count);
			AddMeasurement(db, "G1", "001", 90, 80);
			AddMeasurement(db, "G1", "001", 92, 82);
			AddMeasurement(db, "G1", "002", 94, 84);
			AddMeasurement(db, "G2", "001", 50, 40);
			// UpdateDB writes the rows to the file; the connection is then closed and a new
			// instance opened, so the later checks read from disk and not from the in-memory set.
			db.UpdateDB();
			db.AcceptChanges();
			db.CloseConnection();

			db = new lorsaTecDataBase();
			Assert.True(db.OpenConnection(mDir + "/", "Measurements.mdb", "mdb"));
			// Of the three G1 rows only two come back, and the first one carries 94, the last G1
			// value inserted.
			db.FillDSFromDB("TOP 2", "WHERE Grp = 'G1'");
			DataRowCollection rows = db.ProjectData.Tables[0].Rows;
			Assert.Equal(2, rows.Count);
			Assert.Equal(94.0, Convert.ToDouble(rows[0]["A1Value"]));
			Assert.False(db.ErrorFieldIsInt16);

			db.FillDSFromDB("", "");
			Assert.Equal(new[] { "G1", "G2" }, new[] { (string)db.GetGroups().Rows[0]["Grp"], (string)db.GetGroups().Rows[1]["Grp"] });
			Assert.Equal(2, db.GetSequences("G1").Rows.Count);

			db.A1FilteredData.RowFilter = "A1Value >= 0 AND Grp = 'G1'";
			db.A2FilteredData.RowFilter = "A2Value >= 0 AND Grp = 'G1'";
			db.A3FilteredData.RowFilter = "A3Value >= 0 AND Grp = 'G1'";
			// For G1, A1 is 90, 92 and 94: count 3, average 276 / 3 = 92, minimum 90; the squared
			// deviations 4, 0 and 4 sum to 8, giving sqrt(8/3), about 1.633.
			db.ComputeStatistics("G1", "Grp = 'G1'");
			DataRow stats = db.ProjectData.Tables["Statistics"].Rows[0];
			Assert.Equal(3, Convert.ToInt32(stats["A1Count"]));
			Assert.Equal(92.0, Convert.ToDouble(stats["A1Average"]), 6);
			Assert.Equal(90.0, Convert.ToDouble(stats["A1Min"]));
			// population deviation of 90, 92, 94
			Assert.Equal(Math.Sqrt(8.0 / 3.0), Convert.ToDouble(stats["A1StdDev"]), 6);
			Assert.Equal(0, Convert.ToInt32(stats["A3Count"]));

			// The file assigns the IDs, so the G2 row's ID is looked up in the loaded rows before
			// deleting by ID.
			int g2 = Convert.ToInt32(db.ProjectData.Tables[0].Select("Grp = 'G2'")[0]["ID"]);
			db.RemoveDirectlyFromDB(new[] { g2 });
			// The set is refilled before counting, which leaves the three G1 rows.
			db.FillDSFromDB("", "");
			Assert.Equal(3, db.ProjectData.Tables[0].Rows.Count);
			Assert.Equal(new[] { "G1" }, new[] { (string)db.GetGroups().Rows[0]["Grp"] });
			db.CloseConnection();
		}

		[Fact]
		public void MeasurementFile_OlderFileWithoutUnitGetsTheColumnOnOpen()
		{
			lorsaTecDataBase db = OpenFreshMeasurementFile("Old.mdb");
			// The connection is closed before an external sqlite3 process drops the Unit column.
			// sqlite3 must be on the PATH.
			db.CloseConnection();
			var drop = System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo("sqlite3",
				"\"" + mDir + "/Old.mdb\" \"ALTER TABLE tblMeasurement DROP COLUMN Unit\"") { UseShellExecute = false });
			drop.WaitForExit();
			Assert.Equal(0, drop.ExitCode);

			db = new lorsaTecDataBase();
			Assert.True(db.OpenConnection(mDir + "/", "Old.mdb", "mdb"));
			db.FillDSFromDB("", "");
			// Opening and filling must add the Unit column back.
			Assert.True(db.ProjectData.Tables[0].Columns.Contains(lorsaTecDataBase.cColumnUnit));
			db.CloseConnection();
		}
	}
}
