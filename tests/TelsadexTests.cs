/*
 * These tests drive PridaVanDevices and PridaVanDevice against a head that StandInHead.Start
 * brings up for a given model and link, such as cp2110, cp210x, hid or rs232. Tests that start a
 * head dispose it at the end of their using block. Head state is changed with head.Send before or
 * between calls, so the device picks it up on Open, Measure or polling. FindOne requires exactly
 * one device, and OpenOne also requires Open to succeed. PridaVanDevices.UserRole and
 * EnableDeviceChanged are static, so the tests that touch them leave them at User and false.
 */
using System;
using System.Linq;
using System.Threading;
using Telsadex.PridaVan;
using Xunit;

namespace Program.Tests
{
    /// <summary>
    /// Telsadex through its public API, PridaVanDevices and PridaVanDevice, against the head
    /// stand-in: first one test per job, then the rules the jobs rest on.
    /// </summary>
    public class TelsadexTests
    {
        /// <summary>
        /// Assert.Single fails the test unless GetDevices reports exactly one device, so each
        /// caller relies on its own StandInHead being the only head found.
        /// </summary>
        static PridaVanDevice FindOne()
        {
            PridaVanDevice[] devices = PridaVanDevices.GetDevices();
            Assert.Single(devices);
            return devices[0];
        }

        /// <summary>
        /// Fails the test at once if Open returns false; the caller then owns the open device and
        /// must Close it.
        /// </summary>
        static PridaVanDevice OpenOne()
        {
            PridaVanDevice device = FindOne();
            Assert.True(device.Open());
            return device;
        }

        // ---------------------------------------------------------------------------------------
        // Jobs
        // ---------------------------------------------------------------------------------------

        [Fact]
        public void GetDevices_FindsA1120OnCp2110WithItsSerialAndAngles()
        {
            using (StandInHead.Start("1120", "cp2110"))
            {
                PridaVanDevice device = FindOne();
                // The expected serial keeps its leading space, so the library must return the text
                // untrimmed.
                Assert.Equal(" 112000017", device.SerialNumber);
                // Angles use one bit each, the same form as ActiveAngles below: 7 is 0b111, so all
                // three angles are set.
                Assert.Equal(7, device.SupportedAngles);
                // GetDevices only lists devices; nothing is open until Open is called.
                Assert.False(device.IsOpen);
            }
        }

        [Fact]
        public void OpenAndClose_ReadTheCustomerAndFriendlyName()
        {
            using (StandInHead head = StandInHead.Start("1120", "cp2110"))
            {
                PridaVanDevice device = OpenOne();
                Assert.True(device.IsOpen);
                Assert.Equal("Customer", device.CustomerName);
                Assert.Equal("Head1120", device.FriendlyName);
                Assert.True(device.Close());
                Assert.False(device.IsOpen);

                // a name changed on the head is read at the next Open
                head.Send("set 405 Bench7");
                // The same device object can be opened again after Close, and the name is read
                // anew rather than kept from the first Open.
                Assert.True(device.Open());
                Assert.Equal("Bench7", device.FriendlyName);
                Assert.True(device.Close());
            }
        }

        [Fact]
        public void Measure_GivesTheHeadsValuesInGu()
        {
            using (StandInHead head = StandInHead.Start("1120", "cp2110"))
            {
                // The value is set before Open so the first Measure sees it; only A1 changes, and
                // the other entries keep the head's own values.
                head.Send("value A1 41.7");
                PridaVanDevice device = OpenOne();
                try
                {
                    PridaVanMeasure measure = device.Measure();
                    Assert.True(measure.IsValid);
                    Assert.Equal("GU", measure.Unit);
                    // Entries follow A1, A2, A3 and then a fourth value, all compared with exact
                    // equality.
                    Assert.Equal(new[] { 41.7, 88.5, 71.4, 235 }, measure.Data);
                }
                finally
                {
                    device.Close();
                }
            }
        }

        [Fact]
        public void IsOnStandard_FollowsTheHead()
        {
            using (StandInHead head = StandInHead.Start("1120", "cp2110"))
            {
                PridaVanDevice device = OpenOne();
                try
                {
                    // The same open device reports false and then true, so IsOnStandard asks the
                    // head on each read rather than caching it at Open.
                    Assert.False(device.IsOnStandard);
                    head.Send("standard 1");
                    Assert.True(device.IsOnStandard);
                }
                finally
                {
                    device.Close();
                }
            }
        }

        [Fact]
        public void Calibrate_OnTheStandardGivesTheDeviationInGu()
        {
            using (StandInHead head = StandInHead.Start("1120", "cp2110"))
            {
                // Both are set before Open; calibrating needs the head on its standard, as
                // Calibrate_OffTheStandardGivesDetail2 shows.
                head.Send("standard 1");
                head.Send("value A2 50.0");
                PridaVanDevice device = OpenOne();
                try
                {
                    // The first argument is an angle mask: 2 is bit 1, that is angle 2, which is
                    // why Data[1] is checked below.
                    PridaVanCalibrate calibrate = device.Calibrate(2, 48.0);
                    Assert.True(calibrate.IsValid);
                    // The deviation is the head's value minus the target, 50.0 - 48.0 = 2.0,
                    // compared to four decimal places.
                    Assert.Equal(2.0, calibrate.Deviation, 4);
                    // After calibration, the head reports the target 48.0 for A2.
                    Assert.Equal(48.0, device.Measure().Data[1]);
                }
                finally
                {
                    device.Close();
                }
            }
        }

        [Fact]
        public void ActiveAngles_OnA1110AreFlashedAndLimitTheMeasure()
        {
            using (StandInHead.Start("1110", "cp210x"))
            {
                PridaVanDevice device = OpenOne();
                try
                {
                    // 5 is 0b101, so angles 1 and 3 are on and angle 2 is off.
                    device.ActiveAngles = 5;
                    Assert.Equal(5, device.ActiveAngles);
                    // The mask is written to flash entry 706 as its decimal text.
                    Assert.Equal(new[] { "5" }, device.GetFlash(706).Data);
                    double[] data = device.Measure().Data;
                    Assert.Equal(93.2, data[0]);
                    // Angle 2, switched off, gives no positive reading, while angles 1 and 3 keep
                    // the head's values.
                    Assert.True(data[1] <= 0);
                    Assert.Equal(71.4, data[2]);
                }
                finally
                {
                    device.Close();
                }
            }
        }

        [Fact]
        public void EnablePolling_ReportsTheMeasureButtonAndTheStandard()
        {
            using (StandInHead head = StandInHead.Start("1120", "hid"))
            {
                PridaVanDevice device = OpenOne();
                try
                {
                    // The handlers are called from polling, not from the test's own calls, so the
                    // test waits on events with a five-second limit.
                    var measured = new ManualResetEvent(false);
                    var onStandard = new ManualResetEvent(false);
                    PridaVanMeasure received = new PridaVanMeasure();
                    // Handlers are attached before polling starts, so no report is missed.
                    device.MeasurementReceived += (s, e) => { received = e.Data; measured.Set(); };
                    device.StandardReceived += (s, e) => { if (e.Data) onStandard.Set(); };
                    device.EnablePolling = true;
                    // The standard is set and awaited before the button press, so each event is
                    // checked in turn.
                    head.Send("standard 1");
                    Assert.True(onStandard.WaitOne(5000));
                    head.Send("press");
                    Assert.True(measured.WaitOne(5000));
                    // Polling stops before the checks, so no later report can overwrite received.
                    device.EnablePolling = false;
                    Assert.True(received.IsValid);
                    Assert.Equal(93.2, received.Data[0]);
                }
                finally
                {
                    device.Close();
                }
            }
        }

        [Fact]
        public void FriendlyName_IsFlashedOnTheHead()
        {
            using (StandInHead.Start("1120", "hid"))
            {
                PridaVanDevice device = OpenOne();
                try
                {
                    device.FriendlyName = "Lab 2";
                    Assert.Equal("Lab 2", device.FriendlyName);
                    // The setter writes the name to flash entry 405, the entry that head.Send("set
                    // 405 ...") changed in OpenAndClose_ReadTheCustomerAndFriendlyName.
                    Assert.Equal(new[] { "Lab 2" }, device.GetFlash(405).Data);
                }
                finally
                {
                    device.Close();
                }
            }
        }

        [Fact]
        public void GetDeviceFromComPort_ReadsA1120OnRs232()
        {
            using (StandInHead head = StandInHead.Start("1120", "rs232"))
            {
                // The port is opened directly at 9600 baud, without going through GetDevices.
                PridaVanDevice device = PridaVanDevices.GetDeviceFromComPort(StandInHead.RsPortName, 9600);
                Assert.NotNull(device);
                Assert.Equal(" 112000017", device.SerialNumber);
                Assert.True(device.Open());
                try
                {
                    Assert.True(device.Measure().IsValid);

                    // the head's end of the line is gone (its adapter pulled): the measurement fails
                    head.Dispose();
                    // Measure runs on a task with a ten-second limit, so a read that blocks
                    // instead of failing makes the test fail rather than hang.
                    var unplugged = System.Threading.Tasks.Task.Run(() => device.Measure());
                    Assert.True(unplugged.Wait(10000));
                    Assert.False(unplugged.Result.IsValid);
                }
                finally
                {
                    device.Close();
                }
            }
        }

        [Fact]
        public void Measure_OnA1130OverHidTakesTheActiveAngles()
        {
            using (StandInHead head = StandInHead.Start("1130", "hid"))
            {
                // A2 is made to overflow before Open, so the first Measure sees it.
                head.Send("overflow A2");
                PridaVanDevice device = OpenOne();
                try
                {
                    device.ActiveAngles = 7;
                    Assert.Equal(7, device.ActiveAngles);
                    PridaVanMeasure measure = device.Measure();
                    Assert.True(measure.IsValid);
                    Assert.Equal("GU", measure.Unit);
                    // Over hid the 1130 returns three values rather than the four of the 1120, and
                    // the overflowed A2 comes back as -2.
                    Assert.Equal(new[] { 93.2, -2, 71.4 }, measure.Data);
                }
                finally
                {
                    device.Close();
                }
            }
        }

        [Fact]
        public void MeasurementReceived_OnA1130ComesFromTheHeadsButton()
        {
            using (StandInHead head = StandInHead.Start("1130", "hid"))
            {
                PridaVanDevice device = OpenOne();
                try
                {
                    // Angle 1 off: the head sends A2 and A3 only
                    device.ActiveAngles = 6;
                    var measured = new ManualResetEvent(false);
                    PridaVanMeasure received = new PridaVanMeasure();
                    device.MeasurementReceived += (s, e) => { received = e.Data; measured.Set(); };
                    head.Send("press");
                    Assert.True(measured.WaitOne(5000));
                    // Skip(1).Take(2) compares only A2 and A3; A1 is checked on its own below.
                    Assert.Equal(new[] { 88.5, 71.4 }, received.Data.Skip(1).Take(2));
                    // The switched-off A1 must lie strictly between -2 and 0, so it is neither a
                    // reading nor the -2 that marked overflow in the test above.
                    Assert.True(received.Data[0] < 0 && received.Data[0] > -2, "A1 measured although it is off: " + received.Data[0]);
                }
                finally
                {
                    device.Close();
                }
            }
        }

        // ---------------------------------------------------------------------------------------
        // Rules
        // ---------------------------------------------------------------------------------------

        [Fact]
        public void GetDeviceFromComPort_APortWithoutAnAnswerGivesNull()
        {
            using (StandInHead head = StandInHead.Start("1120", "rs232"))
            {
                // After unplug the head gives no answer, so the probe returns null instead of a
                // device.
                head.Send("unplug");
                // This probe uses head.PortPath, whereas GetDeviceFromComPort_ReadsA1120OnRs232
                // uses StandInHead.RsPortName.
                Assert.Null(PridaVanDevices.GetDeviceFromComPort(head.PortPath, 9600));
            }
        }

        [Fact]
        public void SupportedAngles_LeaveTheHazeOfTheCombinationOut()
        {
            using (StandInHead head = StandInHead.Start("1120", "cp2110"))
            {
                // combination 19 is 20° and haze: one angle
                head.Send("set 417 19");
                // FindOne sees the change without calling Open, so GetDevices reads the
                // combination from flash 417 while listing.
                Assert.Equal(1, FindOne().SupportedAngles);
            }
        }

        [Fact]
        public void SendReceive_AReplyOfAnotherOpIsInvalid()
        {
            using (StandInHead.Start("1120", "cp2110"))
            {
                PridaVanDevice device = OpenOne();
                try
                {
                    // off the standard the head answers the calibration with error 56
                    PridaVanResult result = device.SendReceive(72, new[] { "1", "0", "0" });
                    // A reply to another op counts as invalid, and an invalid result carries no
                    // Data.
                    Assert.False(result.IsValid);
                    Assert.Null(result.Data);
                    // After the error reply, the same open device still answers op 28, so a failed
                    // exchange does not leave the link out of step.
                    Assert.True(device.SendReceive(28, null).IsValid);
                }
                finally
                {
                    device.Close();
                }
            }
        }

        [Fact]
        public void Calibrate_OffTheStandardGivesDetail2()
        {
            using (StandInHead.Start("1120", "cp2110"))
            {
                PridaVanDevice device = OpenOne();
                try
                {
                    PridaVanCalibrate calibrate = device.Calibrate(1, 48.0);
                    Assert.False(calibrate.IsValid);
                    Assert.Equal(2, calibrate.Detail);
                    // two angles at once are refused before anything is sent
                    Assert.Equal(0, device.Calibrate(3, 48.0).Detail);
                }
                finally
                {
                    device.Close();
                }
            }
        }

        [Fact]
        public void SetFlashAndSendReceive_NeedTheRoleOfTheOp()
        {
            using (StandInHead.Start("1120", "cp2110"))
            {
                // The role starts at User; SetUserRole_WithAWrongPasswordKeepsTheRole also expects
                // it to stay there.
                Assert.Equal(PridaVanUserRole.User, PridaVanDevices.UserRole);
                PridaVanDevice device = OpenOne();
                try
                {
                    // op 8 needs PowerUser: nothing is written
                    Assert.False(device.SetFlash(401, "Other").IsValid);
                    // The same write through SendReceive is refused too, and reading entry 401
                    // back shows it unchanged.
                    Assert.False(device.SendReceive(8, new[] { "401", "Other" }).IsValid);
                    Assert.Equal(new[] { "Customer" }, device.GetFlash(401).Data);
                    // op 0 and ops the model does not have are refused as well
                    Assert.False(device.SendReceive(0, null).IsValid);
                    // 105 is not an op of this model, so it is refused whatever its arguments.
                    Assert.False(device.SendReceive(105, new[] { "Admin", "x" }).IsValid);
                }
                finally
                {
                    device.Close();
                }
            }
        }

        [Fact]
        public void EnableDeviceChanged_SwitchesWhereNoWmiExists()
        {
            // The property is static, and the test ends by setting it to false so other tests
            // start with it off.
            PridaVanDevices.EnableDeviceChanged = true;
            Assert.True(PridaVanDevices.EnableDeviceChanged);
            PridaVanDevices.EnableDeviceChanged = false;
            Assert.False(PridaVanDevices.EnableDeviceChanged);
        }

        [Fact]
        public void SetUserRole_WithAWrongPasswordKeepsTheRole()
        {
            // A refused change returns false and leaves the role as it was.
            Assert.False(PridaVanDevices.SetUserRole(PridaVanUserRole.Admin, "wrong"));
            Assert.Equal(PridaVanUserRole.User, PridaVanDevices.UserRole);
            // Going back to User needs no password, so null is accepted.
            Assert.True(PridaVanDevices.SetUserRole(PridaVanUserRole.User, null));
        }
    }
}
