using System;
using System.Data;
using System.IO;
using System.Windows.Forms;
using DordaVik;
using Xunit;
using ZenviNex;

namespace Program.Tests
{
	/// <summary>
	/// The core with the head stand-in (a 1120 on HID): discovery, the command layer,
	/// measuring and calibration flash writes, started as GlossTools starts them (lorsaTecBase).
	/// </summary>
	public class DordaVikHeadTests : IDisposable
	{
		private readonly string mDir;
		private readonly StandInHead mHead;
		private lorsaTecBase mBase;

		public DordaVikHeadTests()
		{
			// Eight hex digits of a new GUID give each test its own folder, so no test sees
			// another's settings or measurement file.
			mDir = Path.Combine(Path.GetTempPath(), "dordavik-" + Guid.NewGuid().ToString("N").Substring(0, 8));
			Directory.CreateDirectory(mDir);
			Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", mDir);
			mHead = StandInHead.Start("1120", "hid");
		}

		public void Dispose()
		{
			// The null check covers a test that failed before the core was started; polling is
			// switched off before the head is disposed.
			if (ZEUtility.GlobalCommunication != null)
			{
				ZEUtility.GlobalCommunication.AllowPolling = false;
			}
			mHead.Dispose();
			Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", null);
			Directory.Delete(mDir, true);
		}

		/// <summary>Starts the core and searches the heads (HID only).</summary>
		private void StartCore()
		{
			mBase = new lorsaTecBase();
			mBase.InitAppSettings();
			// This is set after InitAppSettings and before Init, so the search run by Init and
			// CheckDevicesAndSetHeadState uses mode 0 only.
			ZEUtility.GlobalAppSettings.Devices.Configuration.DeviceDetectionMode = new[] { 0 };
			Assert.True(mBase.Init());
			mBase.CheckDevicesAndSetHeadState();
		}

		/// <summary>Opens a fresh measurement file from the template as the project's data base.</summary>
		private lorsaTecDataBase OpenMeasurementFile()
		{
			lorsaTecDataBase db = new lorsaTecDataBase();
			// The template is copied so each test writes to its own file; OpenConnection takes the
			// folder, with its trailing slash, and the file name separately.
			File.Copy(ZEUtility.GlobalAppSettings.Path.AppPath + "Database/Template.mdb", mDir + "/Measurements.mdb");
			Assert.True(db.OpenConnection(mDir + "/", "Measurements.mdb", "mdb"));
			db.FillDSFromDB("", "");
			ZEUtility.GlobalDataBase = db;
			return db;
		}

		private lorsaTecHead ActiveHead
		{
			get { return ZEUtility.GlobalHeads.ActiveHead; }
		}

		[Fact]
		public void Discovery_FindsTheHeadAndReadsItsDetails()
		{
			StartCore();
			Assert.NotNull(ActiveHead);
			Assert.True(ActiveHead.Attached);
			Assert.Equal("112000017", ActiveHead.SerialID.Trim());
			Assert.Equal("BELVALIX 1120", ActiveHead.DeviceName);
			Assert.Equal(7, ActiveHead.AnglesBin);
			Assert.Equal("60°", ActiveHead.A2.AngleName);
			Assert.Equal(2, ZEUtility.GlobalCommunication.CommProtocolVersion);
		}

		[Fact]
		public void Commands_RepliesAreCheckedForEchoErrorAndTimeout()
		{
			StartCore();
			lorsaTecCommunication comm = ZEUtility.GlobalCommunication;

			// Flash address 402 holds the device name, and the "1" in [2] marks a checked,
			// successful reply.
			string[] reply = comm.GetFlash(402);
			Assert.Equal("1", reply[2]);
			Assert.Equal("BELVALIX 1120", reply[3].Trim());

			// the serial is written only under the placeholder serial: error 56, 402
			reply = comm.SetFlash(500, " 112000099");
			Assert.Equal("56", reply[0]);
			Assert.Equal("0", reply[2]);
			Assert.Equal("402", reply[3]);

			// Once unplugged, the head stops answering, so the same read ends with "0" and
			// "Timeout".
			mHead.Send("unplug");
			reply = comm.GetFlash(402);
			Assert.Equal("0", reply[2]);
			Assert.Equal("Timeout", reply[3]);
		}
	
		[Fact]
		public void Commands_AReplyToAnotherRequestIsNotTakenAsTheAnswer()
		{
			StartCore();
			lorsaTecCommunication comm = ZEUtility.GlobalCommunication;
			// CheckReadString is private and is reached by reflection; its arguments are op 12,
			// the raw reply, the expected serial and the request's TID "cd", and the status is
			// element [2].
			var check = typeof(lorsaTecCommunication).GetMethod("CheckReadString", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
			Func<string, string> status = reply => ((string[])check.Invoke(comm, new object[] { 12, reply, "112000017", "cd" }))[2];

			// The reply text is "op| serial|TID| value", and only a reply matching all three is
			// accepted.
			Assert.Equal("1", status("12| 112000017|cd| 5"));
			// a late reply to an earlier request (other TID), another op, another head
			Assert.Equal("0", status("12| 112000017|ab| 5"));
			Assert.Equal("0", status("8| 112000017|cd| 5"));
			Assert.Equal("0", status("12| 113000017|cd| 5"));
		}

		[Fact]
		public void Measure_SingleReadingWithAnOverflowedAngle()
		{
			StartCore();
			lorsaTecDataBase db = OpenMeasurementFile();
			// This makes the next reading report A2 as overflowed, which shows up below as A2Value
			// 0 and Error 256.
			mHead.Send("overflow A2");

			lorsaTecMeasurement result = null;
			bool complete = false;
			var manager = new lorsaTecMsrManager();
			manager.MeasurementIsCompleted += (measurement, sequenceIsComplete) => { result = measurement; complete = sequenceIsComplete; };
			ActiveHead.Run.MeasureMode = lorsaTecRun.enMeasureMode.Single;
			// In Single mode the completion event has been raised by the time StartMeasureSequence
			// returns, and the asserts right after rely on that.
			manager.StartMeasureSequence("Panels", false);

			Assert.True(complete);
			DataRow row = result.ConsistentMeasurementData;
			Assert.Equal(93.2, Convert.ToDouble(row["A1Value"]));
			Assert.Equal(0.0, Convert.ToDouble(row["A2Value"]));
			Assert.Equal(71.4, Convert.ToDouble(row["A3Value"]));
			Assert.Equal(256, Convert.ToInt32(row["Error"]));
			Assert.Equal(23.5, Convert.ToDouble(row["TempStmp"]));
			Assert.Equal("Panels", row["Grp"]);
			Assert.Equal(1, Convert.ToInt32(row["GrpSeed"]));
			Assert.Equal(DateTime.Now.ToShortDateString(), row["DateStmp"]);

			// Writing the row and reading the file back shows that the row fits the file's table
			// and is stored.
			db.ProjectData.Tables[0].Rows.Add(row);
			db.UpdateDB();
			db.FillDSFromDB("", "");
			Assert.Equal(1, db.ProjectData.Tables[0].Rows.Count);
			db.CloseConnection();
		}

		[Fact]
		public void Measure_A1130SequenceCountsTheReadingItStartsWithAsTheFirst()
		{
			StartCore();
			lorsaTecDataBase db = OpenMeasurementFile();

			var counters = new System.Collections.Concurrent.ConcurrentQueue<string>();
			bool complete = false;
			var manager = new lorsaTecMsrManager();
			// The handler can run while the test thread is waiting below, so the counters go into
			// a concurrent queue.
			manager.MeasurementIsCompleted += (measurement, sequenceIsComplete) => { counters.Enqueue(Convert.ToString(measurement.ConsistentMeasurementData["A1Counter"])); complete = sequenceIsComplete; };
			ActiveHead.Run.MeasureMode = lorsaTecRun.enMeasureMode.Sequence;
			ActiveHead.Run.MeasureType = lorsaTecRun.enMeasureType.TimeCycles;
			ActiveHead.Run.NoMeasures = 3;
			ActiveHead.Run.dIntervall = 0.2;
			// the reading the 1130 sent by itself: mask 1, A1 50.0 GU
			manager.StartMeasureSequenceBelvalix1130("Panels", false, new[] { "2", " 112000017", "12", "1", "50.0", "0" });
			// the run ends after its last reading by turning polling back on, which Dispose turns off
			for (int i = 0; i < 100 && !(complete && ZEUtility.GlobalCommunication.AllowPolling); i++)
			{
				// This waits at most 100 × 100 ms, that is 10 s, for the run to finish.
				System.Threading.Thread.Sleep(100);
			}

			Assert.True(complete);
			// The reading passed in counts as "1", so three readings give 1, 2, 3 and not 2, 3, 4.
			Assert.Equal(new[] { "1", "2", "3" }, counters.ToArray());
			db.CloseConnection();
		}

		[Fact]
		public void Discovery_RefusesAHeadWhoseSerialLacksTheLeadingSpace()
		{
			// This is sent before StartCore, so the head already carries the serial without the
			// leading space when it is discovered.
			mHead.Send("set 500 112000099");
			// the search tells of the refused head in a message box: close it
			var closer = new Timer { Interval = 200 };
			// A Windows Forms timer ticks only while a message loop runs, here the modal message
			// box's loop, and it closes the first box it finds.
			closer.Tick += (sender, e) =>
			{
				foreach (Form form in Application.OpenForms)
				{
					if (form.GetType().FullName.Contains("MessageBox"))
					{
						form.Close();
						return;
					}
				}
			};
			closer.Start();
			try
			{
				StartCore();
			}
			finally
			{
				// The timer is stopped in finally, so it does not outlive a StartCore that throws.
				closer.Stop();
			}
			Assert.True(ZEUtility.GlobalCommunication.GenericIO.DeviceWithInvalidSerialNumberDetected);
			Assert.Equal(0, mBase.Devices.Count);
			Assert.Null(ActiveHead);
		}

		[Fact]
		public void Calibration_UpdateCalDataCommitsTheNewValuesToTheFlash()
		{
			StartCore();
			lorsaTecCommunication comm = ZEUtility.GlobalCommunication;
			// These are the starting values: 221 is 7, 227 is 41, and 504 is 1; the asserts below
			// show 221's value copied to 232, 227 incremented to 42 and 504 cleared.
			comm.SetFlash(221, "7");
			comm.SetFlash(227, "41");
			comm.SetFlash(504, "1");
			var manager = new lorsaTecCalManager();
			// cal_res: [0] error, [1] tolerance flag, [2] cal value, [3] offset, [4] standard value, [6] temperature
			string[] calRes = { "0", "0", "9512", "3", "976", "0", "235" };
			// Angle 2 is updated, so the writes go to the 2xx addresses: cal value 9512 at 224,
			// standard 976 at 226, offset 3 at 223 and today's date at 205.
			string[] result = manager.UpdateCalData(2, new[] { "", "", "User", "" }, calRes);

			Assert.Equal("0", result[0]);
			Assert.Equal("9512", comm.GetFlash(224)[3].Trim());
			Assert.Equal("976", comm.GetFlash(226)[3].Trim());
			Assert.Equal("1", comm.GetFlash(231)[3].Trim());
			Assert.Equal("3", comm.GetFlash(223)[3].Trim());
			Assert.Equal("7", comm.GetFlash(232)[3].Trim());
			Assert.Equal("42", comm.GetFlash(227)[3].Trim());
			Assert.Equal(DateTime.Today.ToString("dd.MM.yy"), comm.GetFlash(205)[3].Trim());
			Assert.Equal("0", comm.GetFlash(504)[3].Trim());
		}

		[Fact]
		public void Calibration_OutOfToleranceWritesNothing()
		{
			StartCore();
			lorsaTecCommunication comm = ZEUtility.GlobalCommunication;
			string before = comm.GetFlash(124)[3];
			var manager = new lorsaTecCalManager();
			// Tolerance flag "1" in calRes[1] makes the update write nothing, yet result[0] is
			// still "0".
			string[] result = manager.UpdateCalData(1, new[] { "", "User", "", "" }, new[] { "0", "1", "9512", "3", "976", "0", "235" });

			Assert.Equal("0", result[0]);
			Assert.Equal(before, comm.GetFlash(124)[3]);
		}

		[Fact]
		public void Calibration_RestoreFlashDataWritesTheBackupAndStopsAtTheFirstFailedWrite()
		{
			StartCore();
			lorsaTecCommunication comm = ZEUtility.GlobalCommunication;
			var backup = new lorsaTecHead();
			// Backup values are written times ten: 95.5 goes to 324 as 955, 97.6 to 325 as 976,
			// 50.2 to 326 as 502, and Cal2Standard goes to 331 as 1.
			backup.A3.CalValue = 95.5;
			backup.A3.CalStandValue = 97.6;
			backup.A3.Cal2StandValue = 50.2;
			backup.A3.Cal2Standard = true;
			comm.SetFlash(504, "1");
			var manager = new lorsaTecCalManager();

			Assert.Equal("0", manager.RestoreFlashData(3, backup)[0]);
			Assert.Equal("955", comm.GetFlash(324)[3].Trim());
			Assert.Equal("976", comm.GetFlash(325)[3].Trim());
			Assert.Equal("1", comm.GetFlash(331)[3].Trim());
			Assert.Equal("502", comm.GetFlash(326)[3].Trim());
			Assert.Equal("0", comm.GetFlash(504)[3].Trim());

			mHead.Send("unplug");
			// With the head gone, the first write fails, and result[0] names its address, 324.
			Assert.Equal("324", manager.RestoreFlashData(3, backup)[0]);
		}
}
}
