/*
 * Exercises cZEGTInterface, whose Device member stands for one head, through the steps a user
 * takes: GetDevices, OpenDevice with a found serial, then reading, measuring, calibrating and
 * CloseDevice. Results come back as strings or string arrays, and statuses as ints, with 0 for
 * success and 1 for refusal. The constructor points XDG_CONFIG_HOME at a fresh temporary folder
 * and Dispose removes it, so settings written by one test never reach another. Polling events are
 * awaited on ManualResetEvent, while USB notices need the message loop run by Pump.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Xunit;
using ZEGTInterface;

namespace Program.Tests
{
	/// <summary>
	/// The client API driving a stand-in head, one test per job of GTInterfaceExample. Each
	/// test gets its own application data folder, seeded from the AppDataDefaults beside the runner.
	/// </summary>
	public class ZEGTInterfaceTests : IDisposable
	{
		private readonly string mDir;

		public ZEGTInterfaceTests()
		{
			mDir = Path.Combine(Path.GetTempPath(), "gtinterface-" + Guid.NewGuid().ToString("N").Substring(0, 8));
			Directory.CreateDirectory(mDir);
			// The variable is process-wide, which is why Dispose must clear it again.
			Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", mDir);
		}

		public void Dispose()
		{
			Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", null);
			// The recursive delete also removes whatever the interface wrote under the folder.
			Directory.Delete(mDir, true);
		}

		/// <summary>Finds the head and opens it, as Find Devices and Open Device do.</summary>
		private static cZEGTInterface OpenHead(StandInHead head, bool polling)
		{
			var gt = new cZEGTInterface();
			gt.Device.EnablePolling = polling;
			string[] serials = gt.GetDevices();
			// Discovery must yield exactly this head's serial, in the bare form that Serial
			// builds.
			Assert.Equal(new[] { Serial(head) }, serials);
			Assert.Equal(0, gt.Device.OpenDevice(serials[0]));
			return gt;
		}

		private static string Serial(StandInHead head)
		{
			// For model 1120 this gives 112000017, without the leading space the device itself
			// reports.
			return head.Model.Substring(0, 3) + "000017";
		}

		private static void Wait(ManualResetEvent signal)
		{
			Assert.True(signal.WaitOne(10000), "no event within 10 s");
		}

		[Fact]
		public void FindOpen_ReadsTheHeadAndWritesItsNames()
		{
			using (StandInHead head = StandInHead.Start("1120", "rs232"))
			{
				cZEGTInterface gt = OpenHead(head, false);
				try
				{
					Assert.True(gt.Device.IsOpen);
					// SerialNo is trimmed before comparing, because the device keeps a leading
					// space.
					Assert.Equal(Serial(head), gt.Device.SerialNo.Trim());
					Assert.Equal("Customer", gt.Device.CustomerName);
					Assert.Equal("Head1120", gt.Device.FriendlyName);
					Assert.False(gt.Device.IsOnStandard);
					Assert.Equal(7, gt.Device.SupportedAngles);

					// The setters write to the head, and the reads after them return the new text.
					gt.Device.FriendlyName = "Line 3";
					gt.Device.CustomerName = "Paint shop";
					Assert.Equal("Line 3", gt.Device.FriendlyName);
					Assert.Equal("Paint shop", gt.Device.CustomerName);
				}
				finally
				{
					gt.Device.CloseDevice();
				}
			}
		}

		[Fact]
		public void Measure_GivesGlossUnitsOverflowAndTemperature()
		{
			using (StandInHead head = StandInHead.Start("1120", "cp2110"))
			{
				head.Send("value A1 93.2");
				head.Send("overflow A2");
				head.Send("temp 24.5");
				cZEGTInterface gt = OpenHead(head, false);
				try
				{
					// 3 is bits 1 and 2, so A1 and A2 are measured.
					gt.Device.ActiveAngles = 3;
					string[] result = gt.Device.Measure();
					// A1 is at index 1, A2 at 2 and the temperature at 4; the overflowed A2 shows
					// as -2.
					Assert.Equal("93.2", result[1]);
					Assert.Equal("-2", result[2]);
					Assert.Equal("24.5", result[4]);
					// MeasureTemp gives the same temperature on its own, as a string.
					Assert.Equal("24.5", gt.Device.MeasureTemp());
				}
				finally
				{
					gt.Device.CloseDevice();
				}
			}
		}

		[Fact]
		public void Calibrate_AsksForTheStandardAndThenCalibrates()
		{
			using (StandInHead head = StandInHead.Start("1120", "cp2110"))
			{
				cZEGTInterface gt = OpenHead(head, false);
				try
				{
					// Off the standard, the first field is 2, the same detail that PridaVanDevice
					// reports.
					Assert.Equal("2", gt.Device.Calibrate(1, 0, 0)[0]);

					head.Send("standard 1");
					string[] result = gt.Device.Calibrate(1, 0, 0);
					// On the standard, the first two fields are 0 and result[3] holds the
					// deviation.
					Assert.Equal("0", result[0]);
					Assert.Equal("0", result[1]);
					// the target is the head's working standard as it left the factory (95.8 GU), the head reads 93.2
					Assert.Equal("2.8", result[3]);
				}
				finally
				{
					gt.Device.CloseDevice();
				}
			}
		}

		[Fact]
		public void Polling_MeasureRequestAndStandardRaiseEvents()
		{
			using (StandInHead head = StandInHead.Start("1120", "cp2110"))
			{
				cZEGTInterface gt = OpenHead(head, true);
				try
				{
					var measured = new ManualResetEvent(false);
					var onStandard = new ManualResetEvent(false);
					string[] values = null;
					// Both handlers are attached before the first press, so neither event can
					// arrive unobserved.
					gt.Device.MeasurementCompletedEvent += r => { values = r; measured.Set(); };
					gt.Device.IsOnStandardEvent += v => { if (v) onStandard.Set(); };

					head.Send("value A1 55.5");
					head.Send("press");
					Wait(measured);
					Assert.Equal("55.5", values[1]);

					head.Send("standard 1");
					Wait(onStandard);
				}
				finally
				{
					// as unticking Enable Polling does: no late command of this test restarts the poll
					gt.Device.EnablePolling = false;
					gt.Device.CloseDevice();
				}
			}
		}

		[Fact]
		public void Detach_RaisesDeviceChanged()
		{
			using (StandInHead head = StandInHead.Start("1120", "rs232"))
			{
				cZEGTInterface gt = OpenHead(head, true);
				try
				{
					var detached = new ManualResetEvent(false);
					// current true with attached false marks the detach of the open head.
					gt.DeviceChangedEvent += (current, attached) => { if (current && !attached) detached.Set(); };

					head.Send("unplug");
					Wait(detached);
				}
				finally
				{
					// as unticking Enable Polling does: no late command of this test restarts the poll
					gt.Device.EnablePolling = false;
					gt.Device.CloseDevice();
				}
			}
		}

		[Fact]
		public void UsbDetachAttach_RaisesDeviceChanged()
		{
			// The Cp210xDriver using is nested inside the head's, so the driver is disposed before
			// the head.
			using (StandInHead head = StandInHead.Start("1110", "cp210x"))
			using (new Cp210xDriver())
			{
				cZEGTInterface gt = OpenHead(head, false);
				try
				{
					var changes = new List<string>();
					gt.DeviceChangedEvent += (current, attached) => changes.Add(current + " " + attached);

					// the device notice comes to the window on this thread, as messages do
					head.Send("unplug");
					Pump(() => changes.Count > 0);
					Assert.Equal("True False", changes[0]);
					head.Send("plug");
					Pump(() => changes.Contains("True True"));
				}
				finally
				{
					gt.Device.CloseDevice();
				}
			}
		}

		/// <summary>
		/// Runs window messages every 20 ms until done holds, and fails after 10 s; without
		/// DoEvents a notice sent to this thread's window would never be handled.
		/// </summary>
		private static void Pump(Func<bool> done)
		{
			DateTime end = DateTime.Now.AddSeconds(10);
			while (!done())
			{
				Assert.True(DateTime.Now < end, "no event within 10 s");
				Application.DoEvents();
				Thread.Sleep(20);
			}
		}

		[Fact]
		public void Close_EndsTheSessionOnce()
		{
			using (StandInHead head = StandInHead.Start("1120", "rs232"))
			{
				cZEGTInterface gt = OpenHead(head, false);
				Assert.Equal(0, gt.Device.CloseDevice());
				Assert.False(gt.Device.IsOpen);
				// After close SerialNo is null, and a second CloseDevice returns 1 because no
				// session is left.
				Assert.Null(gt.Device.SerialNo);
				Assert.Equal(1, gt.Device.CloseDevice());
			}
		}

		[Fact]
		public void GetDevices_GivesMinusOneWhileGlossToolsRuns()
		{
			// any process of that name counts as a running GlossTools
			string glossTools = Path.Combine(mDir, "GlossTools");
			// The copy sleeps for 30 s, longer than the test, and the finally kills it and waits,
			// so later tests never see the name.
			File.Copy("/bin/sleep", glossTools);
			using (var running = System.Diagnostics.Process.Start(glossTools, "30"))
			{
				try
				{
					var gt = new cZEGTInterface();
					Assert.Equal(new[] { "-1" }, gt.GetDevices());
					// With discovery refused, no serial is known, so OpenDevice returns 1.
					Assert.Equal(1, gt.Device.OpenDevice("112000017"));
				}
				finally
				{
					running.Kill();
					running.WaitForExit();
				}
			}
		}

		[Fact]
		public void OpenDevice_RefusesASerialThatWasNotFound()
		{
			using (StandInHead head = StandInHead.Start("1120", "cp2110"))
			{
				var gt = new cZEGTInterface();
				gt.GetDevices();
				// The serial must come from the last GetDevices; one not found there gives 1 and
				// leaves the device closed.
				Assert.Equal(1, gt.Device.OpenDevice("999999999"));
				Assert.False(gt.Device.IsOpen);
			}
		}
	}
}
