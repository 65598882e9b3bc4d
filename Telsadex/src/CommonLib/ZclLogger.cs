/*
 * Appends timestamped lines to a text log and reports a short description of the operating system.
 * A lazily built shared instance writes to Log.txt, relative to the current directory, unless Path
 * is changed. WriteDirect opens, appends to and closes the file on every call and swallows any I/O
 * error. GetSystemInformation joins the Windows name from GetOsInfo with x64 or x86.
 */
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;

namespace Telsadex.CommonLib
{
	internal sealed class ZclLogger
	{
		const string cDateTime	= "{0}-{1}: {2}";

		const string cX86		= "x86";
		const string cX64		= "x64";

		public const string cLog = "Log.txt";

		static volatile ZclLogger mInstance;
		static object mLock = new Object();

		string mPath;

		private ZclLogger ()
		{
			mPath = cLog;
		}

		public static ZclLogger Instance
		{
			get
			{
				if (mInstance == null) {
					Monitor.Enter(mLock);
					try {
						if (mInstance == null)
							mInstance = new ZclLogger();
					}
					finally {
						Monitor.Exit(Volatile.Read(ref mLock));
					}
				}
				return mInstance;
			}
		}

		public string Path
		{
			get { return mPath; }
			set { mPath = value; }
		}

		public void WriteDirect(string log)
		{
			try {
				string logText = GetDateTime(log);
				// File.AppendText creates the file if it is missing; the writer is disposed after
				// each line, so no handle stays open between writes.
				using (StreamWriter logCreator = File.AppendText(mPath)) {
					logCreator.WriteLine(logText);
					logCreator.Flush();
				}
			}
			catch {
			}
		}

		private string GetDateTime(string log)
		{
			DateTime time = DateTime.Now;
			// A null log writes an empty message after the timestamp.
			var logInfo = !string.IsNullOrEmpty(log) ? log : string.Empty;
			// The date-time text uses the current culture, and the milliseconds are not
			// zero-padded: 7 ms prints as 7, not 007.
			return string.Format(cDateTime, time.ToString(), time.Millisecond.ToString(), logInfo);
		}

		public string GetSystemInformation()
		{
			string sInfo = string.Empty;
			try {
				var sb = new StringBuilder();
				sb.Append(GetOsInfo());
				sb.Append(" ");
				// Reports the bitness of the operating system, not of this process.
				string appInfo = Environment.Is64BitOperatingSystem ? cX64 : cX86;
				sb.Append(appInfo);
				sInfo = sb.ToString();
			}
			catch {
			}
			return sInfo;
		}

		private string GetOsInfo()
		{
			OperatingSystem os = Environment.OSVersion;
			Version vs = os.Version;
			string operatingSystem = "";
			// Only known 9x minors and NT majors 3 to 6 get a name, and every 6.x with a non-zero
			// minor is named 7; anything else, such as NT major 10, leaves an empty string.
			switch (os.Platform) {
				case PlatformID.Win32Windows: {
						switch (vs.Minor) {
							case 0: {
									operatingSystem = "95"; break;
								}
							case 10: {
									if (vs.Revision.ToString() == "2222A") {
										operatingSystem = "98SE";
									}
									else {
										operatingSystem = "98";
									}
									break;
								}
							case 90: {
									operatingSystem = "Me"; break;
								}
							default:
								break;
						}
						break;
					}
				case PlatformID.Win32NT: {
						switch (vs.Major) {
							case 3: {
									operatingSystem = "NT 3.51"; break;
								}
							case 4: {
									operatingSystem = "NT 4.0"; break;
								}
							case 5: {
									if (vs.Minor == 0) {
										operatingSystem = "2000";
									}
									else {
										operatingSystem = "XP";
									}
									break;
								}
							case 6: {
									if (vs.Minor == 0)
										operatingSystem = "Vista";
									else
										operatingSystem = "7";
									break;
								}
							default:
								break;
						}
						break;
					}
			}
			//make sure we actually got something in our OS check
			//we don't want to just return " Windows 98 SE"
			if (operatingSystem != "") {
				//got something, add the beginning
				operatingSystem = "Windows " + operatingSystem;
				//check for service pack
				if (os.ServicePack != "") {
					//append it
					operatingSystem = operatingSystem + " " + os.ServicePack;
				}
			}
			return operatingSystem;
		}

		public void Reset()
		{
			// Drops only the shared reference; the next Instance call builds a new logger with the
			// default path, while holders of the old one keep using it.
			mInstance = null;
		}

	}
}
