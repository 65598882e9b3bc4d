/*
 * Tests RenlaTia's transports (USB HID sync and async, CP2110, CP210x, RS-232) in two ways. First,
 * each one reads a serial from a head process started by StandInHead. Then each is run against a
 * socat pty pair where the test reads the bytes the code sent and writes the head's reply itself.
 * The pty pair is made lazily through mPty. Dispose removes it and clears every environment
 * variable these tests use to route device discovery, so no test finds a port left behind by
 * another.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using RenlaTia;
using Xunit;

namespace Program.Tests
{
    /// <summary>
    /// The transports of RenlaTia: each against the head stand-in, then the rules they rest on
    /// against a socat pty pair whose far end the test plays as the head.
    /// </summary>
    public class RenlaTiaTests : IDisposable
    {
        /// <summary>
        /// HidDevices.cEnvironmentVariable pairs such a path with a pty file as "path=file", and
        /// get_ItemByUSBPath looks the device up by the same string, so the two must match exactly.
        /// </summary>
        const string cHidPath = @"\\?\hid#vid_1775&pid_07f8#7&1f0e8a&0&0000#{4d1e55b2-f16f-11cf-88cb-001111000030}";
        const string cHidAsyncPath = @"\\?\hid#vid_1775&pid_07fd#7&1f0e8a&0&0000#{4d1e55b2-f16f-11cf-88cb-001111000030}";

        PtyPair mPtyPair;

        /// <summary>
        /// Built on first access so tests that only use StandInHead never start socat; Dispose
        /// reads mPtyPair instead so it never starts a pair just to stop it.
        /// </summary>
        PtyPair mPty
        {
            get { return mPtyPair ?? (mPtyPair = new PtyPair()); }
        }

        public void Dispose()
        {
            // Cleared whether or not the test set them, because the tests set them without undoing
            // them; a leftover would route a later test to a deleted pty.
            Environment.SetEnvironmentVariable(HidDevices.cEnvironmentVariable, null);
            Environment.SetEnvironmentVariable("HEAD_CP2110_PORT", null);
            Environment.SetEnvironmentVariable("HEAD_CP2110_VID", null);
            Environment.SetEnvironmentVariable("HEAD_CP210X_PORT", null);
            if (mPtyPair != null)
            {
                mPtyPair.Dispose();
            }
        }

        [Fact]
        public void UsbHidIoSync_ReadsTheSerialOfA1120OnHid()
        {
            using (StandInHead head = StandInHead.Start("1120", "hid"))
            {
                var io = new UsbHidIoSync();
                // StandInHead lists this head under one HID path per vid, and only one of them
                // carries the vid this transport searches for, so the head is item 0.
                cZEDevice device = io.GetFoundDevices().get_ItemByCount(0);
                Assert.True(io.SetCurrentDevice(device));
                try
                {
                    io.WriteString("12| 44414853|ab|500");
                    string read = null;
                    // ReadString fills read through the ref and waits up to 1500 ms; the reply
                    // repeats the request's leading fields and ends with the serial, leading space
                    // kept.
                    io.ReadString(ref read, 1500);
                    Assert.Equal("12| 44414853|ab| 112000017", read);
                }
                finally
                {
                    io.Shutdown();
                }
            }
        }

        [Fact]
        public void UsbHidIoAsync_KeepsRepliesApartFromTheMeasurementsA1130SendsByItself()
        {
            using (StandInHead head = StandInHead.Start("1130", "hid"))
            {
                var io = new UsbHidIoAsync();
                cZEDevice device = io.GetFoundDevices().get_ItemByCount(0);
                // StandInHead lists model 1130 under a product id of its own, and discovery must
                // report that head with this VersionID.
                Assert.Equal(4400, device.VersionID);
                Assert.True(io.SetCurrentDevice(device));
                try
                {
                    io.WriteString("12| 44414853|ab|500");
                    Assert.Equal("12| 44414853|ab| 113000017", io.ReadStringPc(1500));

                    // "press" makes the head send a measurement without being asked. The loop
                    // polls ReadStringDev up to 30 times, 50 ms apart, about 1.5 s in all.
                    // ReadStringPc must then stay empty, so the unsolicited line was not mixed
                    // into replies to the PC.
                    head.Send("press");
                    string measurement = null;
                    for (int i = 0; i < 30 && measurement == null; i++)
                    {
                        Thread.Sleep(50);
                        measurement = io.ReadStringDev();
                    }
                    Assert.StartsWith("2| 113000017|", measurement);
                    Assert.Null(io.ReadStringPc(200));
                }
                finally
                {
                    io.Shutdown();
                }
            }
        }

        [Fact]
        public void cZECP2110IO_ReadsTheSerialOfA1120OnCp2110()
        {
            using (StandInHead head = StandInHead.Start("1120", "cp2110"))
            {
                // Set before the transport is created and searches, so this vid is in place when
                // it looks for bridges.
                Environment.SetEnvironmentVariable("HEAD_CP2110_VID", "1771");
                var io = new cZECP2110IO();
                cZEDevice device = io.GetFoundDevices().get_ItemByCount(0);
                Assert.Equal(2, device.DeviceVersion);
                Assert.True(io.SetCurrentDevice(device));
                try
                {
                    io.WriteString("12| 44414853|ab|500");
                    string read = null;
                    Assert.True(io.ReadString(ref read));
                    Assert.Equal("12| 44414853|ab| 112000017", read);
                }
                finally
                {
                    io.Shutdown();
                }
            }
        }

        [Fact]
        public void cZEUSBCP210xIO_ReadsTheSerialOfA1110OnCp210x()
        {
            using (StandInHead head = StandInHead.Start("1110", "cp210x"))
            {
                // The vid and pid arrays are set before GetFoundDevices so the search matches only
                // these ids; the last test checks that a wrong pid finds nothing.
                var io = new cZEUSBCP210xIO(115200, 1000, new RenlaTia.LansaTor.USBHIDIO());
                io.VendorID = new int[] { 0x1781 };
                io.ProductID = new int[] { 0x07F9 };
                cZEDevice device = io.GetFoundDevices().get_ItemByCount(0);
                Assert.Equal((int)ZEDeviceCommMode.eUSBCP210x, device.CommMode);
                Assert.True(io.SetCurrentDevice(device));
                try
                {
                    io.WriteString("12| 44414853|ab|500", device);
                    string read = null;
                    Assert.True(io.ReadString(ref read, device, 1500));
                    Assert.Equal("12| 44414853|ab| 111000017", read);
                }
                finally
                {
                    // This transport is closed with Release, not Shutdown.
                    io.Release();
                }
            }
        }

        [Fact]
        public void UsbHidIoSync_SendsOneReportAndReadsTheReplyWithoutPadding()
        {
            // Maps cHidPath to the program's end of the pty, so opening that HID device opens the
            // pty and the test plays the head on HeadPath.
            Environment.SetEnvironmentVariable(HidDevices.cEnvironmentVariable, cHidPath + "=" + mPty.AppPath);
            var io = new UsbHidIoSync();
            cZEDevices found = io.GetFoundDevices();
            cZEDevice device = found.get_ItemByUSBPath(cHidPath);
            Assert.Equal(0x07F8, device.ProductID);
            Assert.True(io.SetCurrentDevice(device));
            try
            {
                io.WriteString("12| 44414853|ab|500");
                // ReadHead gives up after 3 s with whatever arrived, so a report that is too short
                // shows up as zeros and fails the checks instead of hanging the test.
                byte[] request = mPty.ReadHead(65);
                Assert.Equal(0, request[0]);
                Assert.Equal("12| 44414853|ab|500", Encoding.ASCII.GetString(request, 1, 19));
                Assert.All(request.Skip(20), b => Assert.Equal(0, b));

                // The reply is framed as a 65-byte report with id 0 and zero padding; the read
                // must drop both the id byte and the trailing zeros.
                mPty.WriteHead(Report("12| 1234567|ab| 1234567"));
                string read = null;
                io.ReadString(ref read, 1500);
                Assert.Equal("12| 1234567|ab| 1234567", read);
            }
            finally
            {
                io.Shutdown();
            }
        }

        [Fact]
        public void HidNativeCom_ClosesAfterAListenThatFoundTheHeadGone()
        {
            Environment.SetEnvironmentVariable(HidDevices.cEnvironmentVariable, cHidPath + "=" + mPty.AppPath);
            // The device is opened while the mapping exists, then the mapping is cleared so its
            // path no longer resolves; Listen must throw, and Close must still succeed afterwards.
            var com = new HidNativeCom(new HidNativeInfo { DevicePath = cHidPath, Vid = 0x1775, Pid = 0x07F8, TimeoutRead = 200 });
            Assert.True(com.Open());
            Environment.SetEnvironmentVariable(HidDevices.cEnvironmentVariable, null);
            Assert.Throws<InvalidOperationException>(() => com.Listen());
            Assert.True(com.Close());
        }

        [Fact]
        public void UsbHidIoSync_ReadGivesNullWhenNoReportArrives()
        {
            Environment.SetEnvironmentVariable(HidDevices.cEnvironmentVariable, cHidPath + "=" + mPty.AppPath);
            var io = new UsbHidIoSync();
            Assert.True(io.SetCurrentDevice(io.GetFoundDevices().get_ItemByUSBPath(cHidPath)));
            try
            {
                // Seeded with "old" to show that a timeout writes null through the ref rather than
                // leaving the old value.
                string read = "old";
                Assert.Null(io.ReadString(ref read, 200));
                Assert.Null(read);
            }
            finally
            {
                io.Shutdown();
            }
        }

        [Fact]
        public void Rs232Io_ShortReplyTimesOutAsNoDeviceWhenErrorTolerant()
        {
            var io = new Rs232Io(9600);
            Assert.True(io.SetCurrentDevice(mPty.ComDevice()));
            io.ErrorTolerant = true;
            try
            {
                // The head side runs on its own thread because TransmitReceive blocks until a
                // reply comes or it times out; this thread takes 20 bytes of the request, then
                // answers with a 63-byte frame.
                var head = new Thread(() =>
                {
                    mPty.ReadHead(20);
                    mPty.WriteHead(Frame("12| 44414853|ab| 1234567", 63));
                });
                head.Start();
                Assert.Equal("12| 44414853|ab|NoDevice", io.TransmitReceive("12| 44414853|ab|500"));
                head.Join();
            }
            finally
            {
                io.RS232_ClosePort();
            }
        }

        [Fact]
        public void Rs232Io_NoReplyGivesTheTimeoutAnswer()
        {
            var io = new Rs232Io(9600);
            Assert.True(io.SetCurrentDevice(mPty.ComDevice()));
            try
            {
                // Nothing answers on the head end, so TransmitReceive returns its timeout answer.
                Assert.Equal("0|0|0|xx", io.TransmitReceive("12| 44414853|ab|500"));

                // the head's end of the line is gone (its adapter pulled): no reply either
                mPtyPair.Dispose();
                // Nulled so the class's Dispose does not dispose the pair a second time.
                mPtyPair = null;
                // Run as a task with a 10 s wait, so a read that blocks on the vanished pty fails
                // the test instead of stalling it.
                var unplugged = System.Threading.Tasks.Task.Run(() => io.TransmitReceive("12| 44414853|ab|500"));
                Assert.True(unplugged.Wait(10000));
                Assert.Equal("0|0|0|xx", unplugged.Result);
            }
            finally
            {
                io.RS232_ClosePort();
            }
        }

        [Fact]
        public void cZECP2110IO_ReplyShorterThan64BytesIsNotTaken()
        {
            Environment.SetEnvironmentVariable("HEAD_CP2110_PORT", mPty.AppPath);
            Environment.SetEnvironmentVariable("HEAD_CP2110_VID", "1771");
            var io = new cZECP2110IO();
            Assert.True(io.SetCurrentDevice(io.GetFoundDevices().get_ItemByCount(0)));
            try
            {
                io.WriteString("12| 44414853|ab|500");
                mPty.ReadHead(20);
                // A 40-byte frame holding the text and zero padding, shorter than the 64 bytes one
                // reply takes.
                mPty.WriteHead(Frame("12| 44414853|ab| 1234567", 40));
                string read = "old";
                Assert.False(io.ReadString(ref read));
                Assert.Equal("old", read);
            }
            finally
            {
                io.Shutdown();
            }
        }

        [Fact]
        public void cZEUSBCP210xIO_ListsOnlyBridgesWithTheGivenIds()
        {
            Environment.SetEnvironmentVariable("HEAD_CP210X_PORT", mPty.AppPath);
            var io = new cZEUSBCP210xIO(115200, 1000, new RenlaTia.LansaTor.USBHIDIO());
            io.VendorID = new int[] { 0x1781 };
            io.ProductID = new int[] { 0x07F8 };
            // The port named in HEAD_CP210X_PORT exists, so the empty list comes from the id
            // filter, not from a missing port.
            Assert.Equal(0, io.GetFoundDevices().Count);
        }

        /// <summary>
        /// Copies the text from offset 0 and zero-pads it to length: a 24-character reply in a
        /// 63-byte frame leaves 39 zeros. Text longer than length makes CopyTo throw.
        /// </summary>
        static byte[] Frame(string text, int length)
        {
            byte[] frame = new byte[length];
            Encoding.ASCII.GetBytes(text).CopyTo(frame, 0);
            return frame;
        }

        /// <summary>
        /// Byte 0 stays 0 as the report id and the text starts at byte 1, so 64 bytes are left for
        /// text and padding.
        /// </summary>
        static byte[] Report(string text)
        {
            byte[] report = new byte[65];
            Encoding.ASCII.GetBytes(text).CopyTo(report, 1);
            return report;
        }

        /// <summary>
        /// socat pty pair: the code under test opens AppPath, the test reads and writes HeadPath.
        /// </summary>
        sealed class PtyPair : IDisposable
        {
            readonly string mDir;
            readonly Process mSocat;
            FileStream mHead;
            string mComLink;

            public PtyPair()
            {
                mDir = Path.Combine(Path.GetTempPath(), "renlatia-" + Guid.NewGuid().ToString("N"));
                Directory.CreateDirectory(mDir);
                HeadPath = Path.Combine(mDir, "head");
                AppPath = Path.Combine(mDir, "app");
                // Two raw ptys with echo off, linked at HeadPath and AppPath; the loop below waits
                // up to 100 × 50 ms = 5 s for both links to appear.
                mSocat = Process.Start(new ProcessStartInfo("socat",
                    "pty,raw,echo=0,link=" + HeadPath + " pty,raw,echo=0,link=" + AppPath)
                {
                    UseShellExecute = false,
                });
                for (int i = 0; i < 100 && !(File.Exists(HeadPath) && File.Exists(AppPath)); i++)
                {
                    Thread.Sleep(50);
                }
            }

            public string HeadPath { get; private set; }
            public string AppPath { get; private set; }

            FileStream Head
            {
                get
                {
                    if (mHead == null)
                    {
                        // Opened on first use with a one-byte buffer, so writes reach the pty at
                        // once and reads return what has already arrived.
                        mHead = new FileStream(HeadPath, FileMode.Open, FileAccess.ReadWrite, FileShare.ReadWrite, 1);
                    }
                    return mHead;
                }
            }

            /// <summary>
            /// A serial device on the pty: the code opens "COM" + USBPath, so ./COM/&lt;name&gt; links to it.
            /// </summary>
            public cZEDevice ComDevice()
            {
                // The code opens "COM" + USBPath relative to the working directory, so USBPath
                // "/name" resolves to ./COM/name, the link made here; ln -sfn replaces an earlier
                // link of that name.
                string name = Path.GetFileName(mDir);
                Directory.CreateDirectory("COM");
                mComLink = Path.GetFullPath(Path.Combine("COM", name));
                Process.Start(new ProcessStartInfo("ln", "-sfn " + AppPath + " " + mComLink) { UseShellExecute = false }).WaitForExit();
                var device = new cZEDevice();
                device.CommMode = 1;
                device.USBPath = "/" + name;
                return device;
            }

            public void WriteHead(byte[] data)
            {
                Head.Write(data, 0, data.Length);
                Head.Flush();
            }

            /// <summary>
            /// Reads the count bytes the code sent; after 3 s gives what came so far.
            /// </summary>
            public byte[] ReadHead(int count)
            {
                byte[] data = new byte[count];
                int filled = 0;
                // Reads on a background thread so Join(3000) can return while Read is still
                // blocked; being background, the thread cannot keep the process alive.
                var read = new Thread(() =>
                {
                    while (filled < count)
                    {
                        int n = Head.Read(data, filled, count - filled);
                        if (n <= 0)
                        {
                            break;
                        }
                        filled += n;
                    }
                });
                read.IsBackground = true;
                read.Start();
                read.Join(3000);
                return data;
            }

            public void Dispose()
            {
                try
                {
                    // Kill throws InvalidOperationException if socat has already exited, and that
                    // is ignored.
                    mSocat.Kill();
                    mSocat.WaitForExit(2000);
                }
                catch (InvalidOperationException)
                {
                }
                Directory.Delete(mDir, true);
                if (mComLink != null)
                {
                    File.Delete(mComLink);
                    // The COM directory is removed only once empty, because other pairs or
                    // StandInHead may have links in it.
                    if (Directory.GetFileSystemEntries("COM").Length == 0)
                    {
                        Directory.Delete("COM");
                    }
                }
            }
        }
    }
}
