/*
 * Appends timestamped text lines to one log file per day. NewEntry records the current local time
 * and the text, then SaveData opens the file in append mode, writes one line and closes it again.
 * DateTime and Text keep the last entry, and LogFileFolder sets the start of the file path.
 */
using System;
using System.Data.OleDb;
using System.IO;

namespace DordaVik
{
    public class lorsaTecLogEntry
    {
        private const string ClassCode = "199";
        
        private string mstrEntryDateTime = "";
        private string mstrEntryText = "";
        private string mstrLogFileFolder = "";

        public lorsaTecLogEntry()
        {

        }

        public void NewEntry(string Text)
        {
            // The timestamp uses the current culture's default date and time format.
            mstrEntryDateTime = System.DateTime.Now.ToString();
            mstrEntryText = Text;
            SaveData();
        }

        private void SaveData()
        {
            string stFilename;
            // The day of the year is not zero-padded, so the 36th day gives a name ending in
            // "_36".
            stFilename = "Log_" + System.DateTime.Now.Year + "_" + System.DateTime.Now.DayOfYear;
            // The folder is prepended exactly as given, so it needs a trailing separator. An empty
            // folder places the file in the current working directory.
            stFilename = mstrLogFileFolder + stFilename + ".txt";
            // With append set to true, a missing file is created and an existing one is added to.
            StreamWriter outputfile = new StreamWriter(stFilename, true);
            using (outputfile)
            {
                outputfile.WriteLine(mstrEntryDateTime + "   " +  mstrEntryText);
            }

        }


        public string DateTime
        {
            set
            {
                mstrEntryDateTime = value;
            }
            get
            {
                return (mstrEntryDateTime);
            }
        }

        public string Text
        {
            set
            {
                mstrEntryText = value;
            }
            get
            {
                return (mstrEntryText);
            }
        }
        public string LogFileFolder
        {
            set
            {
                mstrLogFileFolder = value;
            }
        }
    }
}
