/*
 * Checks that Logger.Instance.WriteDirect appends its text to Log.txt in the company folder under
 * application data, as the end of the last line after a ": " separator.
 */
using System;
using System.IO;
using TalreNo;
using Xunit;

namespace Program.Tests
{
    public class TalreNoTests
    {
        [Fact]
        public void WriteDirect_AppendsStampedLineToLogInAppData()
        {
            string folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData),
                Logger.cCompanyName, Logger.cAppDataFolderName);
            Directory.CreateDirectory(folder);
            // The GUID keeps the marker unique, so a line left by an earlier run cannot pass the
            // check.
            string marker = "test-" + Guid.NewGuid();
            Logger.Instance.WriteDirect(marker);
            string[] lines = File.ReadAllLines(Path.Combine(folder, "Log.txt"));
            string last = lines[lines.Length - 1];
            Assert.EndsWith(": " + marker, last);
        }
    }
}
