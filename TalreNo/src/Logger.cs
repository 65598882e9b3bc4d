using System;
using System.IO;

namespace TalreNo
{
	/// <summary>
	/// Exported log utility (singleton).
	/// </summary>
	public sealed class Logger
	{
		private const string cLog = "Log.txt";
		private const string cDateTime = "{0}-{1}: {2}";

		public const string cAppDataFolderName = "GlossTools";

		public const string cCompanyName = "Telsadex";

		/// <summary>
		/// Instance of this singleton.
		/// </summary>
		public static Logger Instance
		{
			get
			{
				if (mInstance == null)
				{
					lock (mLock) // thread safe.
					{
						// Checked again inside the lock so two threads racing past the first test
						// create only one instance.
						if (mInstance == null)
						{
							mInstance = new Logger();
						}
					}
				}
				return mInstance;
			}
		}
		static object mLock = new object();
		static Logger mInstance;

		/// <summary>
		/// Writes a log directly to file (expensive file operation).
		/// </summary>
		public void WriteDirect(string log)
		{
			try
			{
				string line = GetDateTime(log);
				// AppendText creates the file if missing but not the folder, so the folder is
				// created first.
				Directory.CreateDirectory(Path.GetDirectoryName(mPath));
				using (StreamWriter w = File.AppendText(mPath))
				{
					w.WriteLine(line);
					w.Flush();
				}
			}
			catch { }
		}

		/// <summary>
		/// Appends date time to the log string. Helper function.
		/// </summary>
		/// <param name="log"></param>
		/// <returns></returns>
		public string GetDateTime(string log)
		{
			DateTime dt = DateTime.Now;
			// A null or empty log becomes an empty message, so a bare timestamp line is still
			// written.
			string full = !string.IsNullOrEmpty(log) ? log : string.Empty;
			// Example: "{0}-{1}: {2}" yields something like "3/4/2024 10:15:02 AM-37: started";
			// the milliseconds are not zero-padded.
			return string.Format(cDateTime, dt.ToString(), dt.Millisecond.ToString(), full);
		}

		private string mPath;

		/// <summary>
		/// Constructor is only callable by this singleton.
		/// </summary>
		private Logger()
		{
			// Log path.
			string company = Path.Combine(cCompanyName, cAppDataFolderName);
			company = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), company);
			mPath = Path.Combine(company, cLog);
		}
	}
}
