using System;
using System.Diagnostics;
using System.IO;
using System.Threading;

namespace Program.Tests
{
	/// <summary>
	/// Starts the head stand-in (stubs/HeadStandIn) on a socat pty pair for a test and points the
	/// transport stand-ins at it: rs232 links /dev/ttyUSB9 and ./COM/dev/ttyUSB9 to the pty (the
	/// runner preloads libptyioctl.so, see tests/run.sh); cp2110 / cp210x set HEAD_CP2110_PORT /
	/// HEAD_CP210X_PORT; hid sets HEAD_HID_DEVICES. Dispose stops the head and undoes all of it.
	/// </summary>
	public sealed class StandInHead : IDisposable
	{
		public const string RsPortName = "/dev/ttyUSB9";
		// RenlaTia (UsbHidIoSync/Async) looks for vid 1775, Telsadex (BelvalixComHid) for vid 1781: the head is
		// listed under both.
		private static readonly string[] HidVids = { "1775", "1781" };

		private readonly string mDir;
		private readonly string mTransport;
		private Process mSocat;
		private Process mHead;
		private string[] mLinks = new string[0];
		private readonly System.Collections.Generic.List<string> mComLinks = new System.Collections.Generic.List<string>();
		private string mEnvVar;

		private StandInHead(string model, string transport)
		{
			Model = model;
			mTransport = transport;
			mDir = Path.Combine(Path.GetTempPath(), "head-" + Guid.NewGuid().ToString("N").Substring(0, 8));
			Directory.CreateDirectory(mDir);
		}

		public string Model { get; private set; }

		/// <summary>The program's end of the pty pair.</summary>
		public string PortPath
		{
			get { return Path.Combine(mDir, "app"); }
		}

		/// <summary>The Windows-style HID device paths listed in HEAD_HID_DEVICES (hid only), one per vid.</summary>
		public string[] HidDevicePaths { get; private set; }

		public static StandInHead Start(string model, string transport)
		{
			var head = new StandInHead(model, transport);
			try
			{
				head.Run();
			}
			catch
			{
				head.Dispose();
				throw;
			}
			return head;
		}

		/// <summary>Sends one control line to the head (see stubs/HeadStandIn/Head.cs) and waits until it is applied.</summary>
		public void Send(string controlLine)
		{
			mHead.StandardInput.WriteLine(controlLine);
			mHead.StandardInput.Flush();
			string answer = mHead.StandardOutput.ReadLine();
			if (answer == null || !answer.StartsWith("ok"))
			{
				throw new InvalidOperationException("head stand-in: " + controlLine + " -> " + answer);
			}
		}

		private void Run()
		{
			string headEnd = Path.Combine(mDir, "head");
			mSocat = Process.Start(new ProcessStartInfo("socat", "pty,raw,echo=0,link=" + headEnd + " pty,raw,echo=0,link=" + PortPath)
			{
				UseShellExecute = false,
			});
			for (int i = 0; i < 100 && !(File.Exists(headEnd) && File.Exists(PortPath)); i++)
			{
				Thread.Sleep(50);
			}
			if (!File.Exists(PortPath))
			{
				throw new InvalidOperationException("socat made no pty");
			}

			switch (mTransport)
			{
				case "rs232":
					Directory.CreateDirectory("COM/dev");
					string local = Path.GetFullPath("COM/dev/ttyUSB9");
					Link(RsPortName);
					Link(local);
					mLinks = new[] { RsPortName, local };
					break;
				case "cp2110":
					SetEnv("HEAD_CP2110_PORT", PortPath);
					mLinks = new[] { PortPath };
					break;
				case "cp210x":
					SetEnv("HEAD_CP210X_PORT", PortPath);
					mLinks = new[] { PortPath };
					break;
				case "hid":
					string pid = Model == "1130" ? "07fd" : Model == "1110" ? "07f9" : "07f8";
					HidDevicePaths = Array.ConvertAll(HidVids, vid => @"\\?\hid#vid_" + vid + "&pid_" + pid + @"#7&2a4c6e8&0&0000#{4d1e55b2-f16f-11cf-88cb-001111000030}");
					SetEnv("HEAD_HID_DEVICES", string.Join(";", Array.ConvertAll(HidDevicePaths, p => p + "=" + PortPath)));
					mLinks = new[] { PortPath };
					break;
				default:
					throw new ArgumentException("transport: rs232|cp2110|cp210x|hid", "transport");
			}

			// every other port Mono lists is probed as "COM" + its name too
			foreach (string port in System.IO.Ports.SerialPort.GetPortNames())
			{
				string local = Path.GetFullPath("COM" + port);
				if (port.StartsWith("/dev/") && !File.Exists(local))
				{
					Directory.CreateDirectory(Path.GetDirectoryName(local));
					Process.Start(new ProcessStartInfo("ln", "-s \"" + port + "\" \"" + local + "\"") { UseShellExecute = false }).WaitForExit();
					mComLinks.Add(local);
				}
			}

			string exe = Path.Combine(Path.GetDirectoryName(typeof(StandInHead).Assembly.Location), "..", "HeadStandIn", "HeadStandIn.exe");
			mHead = Process.Start(new ProcessStartInfo("mono",
				"\"" + Path.GetFullPath(exe) + "\" " + Model + " " + mTransport + " \"" + headEnd + "\" --hold \"" + PortPath + "\" --links \"" + string.Join(",", mLinks) + "\"")
			{
				UseShellExecute = false,
				RedirectStandardInput = true,
				RedirectStandardOutput = true,
			});
			string ready = mHead.StandardOutput.ReadLine();
			if (ready != "ready")
			{
				throw new InvalidOperationException("head stand-in did not start: " + ready);
			}
		}

		private void Link(string path)
		{
			File.Delete(path);
			Process.Start(new ProcessStartInfo("ln", "-s \"" + PortPath + "\" \"" + path + "\"") { UseShellExecute = false }).WaitForExit();
		}

		private void SetEnv(string name, string value)
		{
			mEnvVar = name;
			Environment.SetEnvironmentVariable(name, value);
		}

		public void Dispose()
		{
			if (mHead != null)
			{
				try
				{
					mHead.StandardInput.WriteLine("quit");
					mHead.StandardInput.Flush();
				}
				catch (IOException)
				{
				}
				if (!mHead.WaitForExit(2000))
				{
					mHead.Kill();
				}
				mHead.Dispose();
				mHead = null;
			}
			if (mSocat != null)
			{
				if (!mSocat.HasExited)
				{
					mSocat.Kill();
					mSocat.WaitForExit(2000);
				}
				mSocat.Dispose();
				mSocat = null;
			}
			if (mTransport == "rs232")
			{
				foreach (string link in mLinks)
				{
					File.Delete(link);
				}
			}
			foreach (string link in mComLinks)
			{
				File.Delete(link);
			}
			if (mEnvVar != null)
			{
				Environment.SetEnvironmentVariable(mEnvVar, null);
			}
			try
			{
				Directory.Delete(mDir, true);
			}
			catch (IOException)
			{
			}
		}
	}
}
