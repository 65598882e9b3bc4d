/*
 * Holds the application's settings as an XML-serializable object made of nested structs and one
 * class. LoadData prepares a per-user folder under the application data directory: on first run it
 * copies the whole AppDataDefaults tree from beside the executable, and later it only adds
 * language files that are missing. It then deserializes the named file into a temporary instance
 * and copies chosen fields into this one, forcing or clamping some values on the way. SaveData
 * writes this instance back under Path.AppPath, which LoadData sets. The MRU methods move up to
 * five recent project locations between MRUList and an Infragistics ListTool.
 */
using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;
using Infragistics.Win.UltraWinToolbars;

namespace ZenviNex
{
	public class lorsaTecAppSettings
	{
		public struct AppSettingsCalibration
		{
			public bool DiscardCalData;
			public int A1BAMdGU;
			public int A2BAMdGU;
			public int A3BAMdGU;
		}

		public struct AppSettingsDebug
		{
			public bool PathPopup;
			public bool DBConnectionPopup;
			public string ErrorReportEmailAddress;
		}

		public struct AppSettingsMRU
		{
			public string LastProjectLocation1;
			public string LastProjectLocation2;
			public string LastProjectLocation3;
            public string LastProjectLocation4;
            public string LastProjectLocation5;
        
		}

		public struct AppSettingsPath
		{
			public string MethodPth;
			public string DBPth;		
			public string AppPath;
            public string TablePath;
            public string LogPath;
            public string ImportPath;
			public string BELVALIX1110LanguageFilePath;
			public string ReportLogoPath;
			public string ReportCustomPath;
			public string DBTemplateFile;
			public string DBFile;
			public string HeadSettingsFile;
			public string HeadSettingsDefaultsFile;
			public string GlobalReferencesFile;
			public string ReferencesFile;
			public string AngleFile;
			public string AngleCombinationFile;
			public string HeadFlashDefaultsFile;
			public string CommProtocolVersionFile;
			public string MeasurementFileExtension;
			public string LanguageFileExtension;       
        }

		public struct AppSettingsUBounds
		{
			public int MaxHeads;
			public int MaxMeasures;
			public int MaxDBMeasures;
			public int GraphShowMeasCount;
		}

		public struct AppSettingsUser
		{
			public string Language;
			public int Role;
			public int TempUnit;
			public string APW;
			public string CUPW;
			public string PUPW;
			public string GUIPW;
			public int AutoStartMode;
			public int EnableGTInterfaceCheck;
			public int RightPaneActiveTabID, LeftPaneActiveTabID, MidPaneActiveTabID;

		}

        /// <summary>
        /// The device groups are struct fields, not properties, so calls such as
        /// Devices.USBDevice.TimeOutLong = x change the stored struct in place instead of a copy.
        /// </summary>
        public class AppSettingsDevices
        {
            public AppSettingsUSBDevice USBDevice = new AppSettingsUSBDevice();
            public AppSettingsRS232Device RS232Device = new AppSettingsRS232Device();
            public AppSettingsUSBCP210xDevice USBCP210xDevice = new AppSettingsUSBCP210xDevice();
            public AppSettingsConfiguration Configuration = new AppSettingsConfiguration();
            public struct AppSettingsConfiguration
            {
                public int[] DeviceDetectionMode;
                public int[] VendorID;
                public int[] ProductID;
                public int[] ProductVersionID;
            }
            public struct AppSettingsUSBDevice
            {
                public const int cGetEventPollInterval = 80;

                public int GetEventPollInterval;
                public int TimeOutEvent;
                public int TimeOutDefault;
                public int TimeOutLong;
            }

            public struct AppSettingsRS232Device
            {
                public const int cGetEventPollIntervalFast = 80;
                public const int cGetEventPollIntervalSlow = 300;

                public int BaudRate;
                public int GetEventPollInterval;
                public int TimeOutEvent;
                public int TimeOutDefault;
                public int TimeOutLong;

                public int ComPort;
                public bool IsComPort;
            }
            public struct AppSettingsUSBCP210xDevice
            {
                public const int cGetEventPollInterval = 80;

                public int BaudRate;
                public int ReadWriteTimeout_ms;
                public int GetEventPollInterval;
                public int TimeOutEvent;
                public int TimeOutDefault;
                public int TimeOutLong;
            }
            /// <summary>
            /// LoadData uses only the minimum, as the lowest accepted RS232 baud rate and as the
            /// threshold that selects the poll interval.
            /// </summary>
            public const int cMinRSDeviceBaudrate = 9600;
            public const int cMaxRSDeviceBaudrate = 115200;
        }
        public struct AppSettingsMeasureUnit
        {
            public const int cMeasureGu = 0;
            public const int cMeasurePrecent = 1;
            public int Unit;
        }
		public struct AppSettingStatusManager
		{
            public bool StatusManagerEnabled;
			public int TimerInterval;
			public int TimerShortInterval;

            public int DaysNoCalibWarning;
            public int DaysNoCalibAlert;

            public int DaysNoFactCalibWarning;
            public int DaysNoFactCalibAlert;

            public int CountNoCalibWarning;

            public int CountNoFactCalibWarning;
            public int CountNoFactCalibAlert;

            public int DeltaTempWarning;
            public int DeltaTempAlert;
        }

        private const string ClassCode = "100";

        /// <summary>
        /// These back the IsFitAllAngles, IsFitRowHopping and LastFitPath properties, which is how
        /// they get serialized and copied in LoadData.
        /// </summary>
        private bool mblIsFitAllAngles;
        private bool mblIsFitRowHopping;
        private string mstrLastFitPath;

        /// <summary>
        /// Excluded from XML, so it is neither saved nor restored by LoadData or SaveData.
        /// </summary>
        [XmlIgnore] public lorsaTecDefaultHeads DefaultHeads;
        public AppSettingsMeasureUnit MeasureUnit;
        /// <summary>
        /// Stays "1.2" until LoadData replaces it with the value read from the file.
        /// </summary>
        private string mstrSchemaVersion = "1.2";
        private string stDBConnection = "";
        private string stDBType = "mdb";
        private string mstrVersion = "";

        public AppSettingStatusManager StatusManager = new AppSettingStatusManager();
        public AppSettingsMRU MRUList = new AppSettingsMRU();
		public AppSettingsPath Path = new AppSettingsPath();
		public AppSettingsUBounds UBound = new AppSettingsUBounds();
		public AppSettingsDebug Debug = new AppSettingsDebug();
		public AppSettingsCalibration Calibration = new AppSettingsCalibration();
		public AppSettingsUser User = new AppSettingsUser();       
        public AppSettingsDevices Devices = new AppSettingsDevices();

        public lorsaTecAppSettings()
        {
            // LoadData later sets this to 80 no matter what the file holds, so 100 applies only to
            // an instance that was never loaded.
            Devices.USBDevice.GetEventPollInterval = 100;
            Devices.RS232Device.ComPort = -1; // -1 indicates no COM port setting 
        }

        /// <summary>
        /// Returns false after showing a message box if any step fails. Path.AppPath is set before
        /// the first step that can fail, so SaveData can use it even after a failed load.
        /// </summary>
        public bool LoadData(string file)
		{
			FileStream fs;
			XmlReader reader;
			XmlSerializer serializer = new XmlSerializer(typeof(lorsaTecAppSettings));
			string strMyDocFolder;			
			
			try
			{
				// Determine the proper path
				strMyDocFolder = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
				// The folder name is fixed and appended with a backslash, so every path built
				// below uses Windows separators.
				strMyDocFolder += @"\Telsadex\GlossTools";
				
				// The trailing backslash lets every file or folder name below be appended by plain
				// concatenation.
				Path.AppPath = strMyDocFolder + @"\";
				// First-run branch: when the settings file is absent, the entire defaults tree is
				// copied with overwrite on, and the file is expected to come from that copy.
				if (!File.Exists(Path.AppPath + file))
				{
					string strSourceFolder = System.IO.Path.GetDirectoryName(Assembly.GetEntryAssembly().Location) + @"\AppDataDefaults";
					Directory.CreateDirectory(Path.AppPath);
					RecursiveCopyFiles(strSourceFolder, Path.AppPath, true, true);
					// the 1110 language files' folder (BELVALIX1110LanguageFilePath) ships empty
					Directory.CreateDirectory(Path.AppPath + @"BELVALIX1110LanguageFiles");
				}
				else
				{
					// Locate language defaults
					Assembly assemblyInfo = System.Reflection.Assembly.GetEntryAssembly();
					// On later runs only the language files are topped up from the defaults. A
					// file already in the target folder is left as it is.
					if (assemblyInfo != null)
					{
						string strLanguagePath = System.IO.Path.GetDirectoryName(assemblyInfo.Location) + @"\AppDataDefaults\BELVALIX1110LanguageFiles";
						if (Directory.Exists(strLanguagePath))
						{
							string[] strFileNames = Directory.GetFiles(strLanguagePath);
							if (strFileNames != null && strFileNames.Length > 0)
							{
								string strTargetPath = Path.AppPath + @"BELVALIX1110LanguageFiles\";
								foreach (string strSourceFilePath in strFileNames)
								{
									string strFileName = System.IO.Path.GetFileName(strSourceFilePath);
									string strTargetFilePath = strTargetPath + strFileName;
									// Because of this existence check, the overwrite flag on the
									// next call only matters if the file appears in between.
									if (!File.Exists(strTargetFilePath))
									{
										File.Copy(strSourceFilePath, strTargetFilePath, true);
									}
								}
							}
						}
					}
				}
				
				// Deserialize
				string strFullPath = Path.AppPath + file;
				// FileMode.Open throws when the file is still missing, for example when the
				// defaults did not contain it, and that exception reaches the catch below.
				fs = new FileStream(strFullPath, FileMode.Open);
				reader = new XmlTextReader(fs);
				lorsaTecAppSettings settings = (lorsaTecAppSettings) serializer.Deserialize(reader);
				// Whatever version the file holds, the loaded instance always ends up with
				// "1.0.0050". The if only skips assigning a value that is already equal.
				string strOverrideVersion = "1.0.0050";
				if (settings.Version != strOverrideVersion)
				{
					settings.Version = strOverrideVersion;
				}
				mstrVersion = settings.Version;
				mstrSchemaVersion = settings.SchemaVersion;
				
				mblIsFitAllAngles = settings.IsFitAllAngles;
				mblIsFitRowHopping = settings.IsFitRowHopping;
				mstrLastFitPath = settings.LastFitPath;
					
				// Only the fields listed here move from the file into this instance. Path.AppPath
				// keeps the computed folder, while DBConnection, DBType and User.AutoStartMode
				// keep this instance's values. A new settings field must be copied here too, or it
				// is dropped on load.
				Path.TablePath = settings.Path.TablePath;
				Path.MethodPth = settings.Path.MethodPth;
				Path.DBPth = settings.Path.DBPth;
				Path.LogPath = settings.Path.LogPath;             
				Path.ReportLogoPath = settings.Path.ReportLogoPath;
				Path.ReportCustomPath = settings.Path.ReportCustomPath;
				Path.DBTemplateFile = settings.Path.DBTemplateFile;
				Path.DBFile = settings.Path.DBFile;
				Path.AngleCombinationFile = settings.Path.AngleCombinationFile;
				Path.AngleFile = settings.Path.AngleFile;
				Path.HeadFlashDefaultsFile = settings.Path.HeadFlashDefaultsFile;
				Path.CommProtocolVersionFile = settings.Path.CommProtocolVersionFile;
				Path.HeadSettingsFile = settings.Path.HeadSettingsFile;
				Path.HeadSettingsDefaultsFile = settings.Path.HeadSettingsDefaultsFile;
				Path.GlobalReferencesFile = settings.Path.GlobalReferencesFile;
				Path.ReferencesFile = settings.Path.ReferencesFile;
				Path.ImportPath = settings.Path.ImportPath;
				Path.BELVALIX1110LanguageFilePath = settings.Path.BELVALIX1110LanguageFilePath;
				Path.MeasurementFileExtension = settings.Path.MeasurementFileExtension;
				Path.LanguageFileExtension = settings.Path.LanguageFileExtension;
                
				UBound.MaxHeads = settings.UBound.MaxHeads;
				UBound.MaxMeasures = settings.UBound.MaxMeasures;
				UBound.MaxDBMeasures = settings.UBound.MaxDBMeasures;
				UBound.GraphShowMeasCount = settings.UBound.GraphShowMeasCount;

				MRUList.LastProjectLocation1 = settings.MRUList.LastProjectLocation1;
				MRUList.LastProjectLocation2 = settings.MRUList.LastProjectLocation2;
				MRUList.LastProjectLocation3 = settings.MRUList.LastProjectLocation3;
				MRUList.LastProjectLocation4 = settings.MRUList.LastProjectLocation4;
                MRUList.LastProjectLocation5 = settings.MRUList.LastProjectLocation5;
                

                StatusManager.StatusManagerEnabled = settings.StatusManager.StatusManagerEnabled;
                StatusManager.CountNoCalibWarning = settings.StatusManager.CountNoCalibWarning;
                StatusManager.CountNoFactCalibAlert = settings.StatusManager.CountNoFactCalibAlert;
                StatusManager.CountNoFactCalibWarning = settings.StatusManager.CountNoFactCalibWarning;
                StatusManager.DaysNoCalibAlert = settings.StatusManager.DaysNoCalibAlert;
                StatusManager.DaysNoCalibWarning = settings.StatusManager.DaysNoCalibWarning;
                StatusManager.DaysNoFactCalibAlert = settings.StatusManager.DaysNoFactCalibAlert;
                StatusManager.DaysNoFactCalibWarning = settings.StatusManager.DaysNoFactCalibWarning;
				StatusManager.DeltaTempAlert = settings.StatusManager.DeltaTempAlert;
				StatusManager.DeltaTempWarning = settings.StatusManager.DeltaTempWarning;            
				StatusManager.TimerInterval = settings.StatusManager.TimerInterval;
				StatusManager.TimerShortInterval = settings.StatusManager.TimerShortInterval;
                
				Debug.PathPopup = settings.Debug.PathPopup;
				Debug.DBConnectionPopup = settings.Debug.DBConnectionPopup;
				Debug.ErrorReportEmailAddress = settings.Debug.ErrorReportEmailAddress;

				Calibration.DiscardCalData = settings.Calibration.DiscardCalData;
				Calibration.A1BAMdGU = settings.Calibration.A1BAMdGU;
				Calibration.A2BAMdGU = settings.Calibration.A2BAMdGU;
				Calibration.A3BAMdGU = settings.Calibration.A3BAMdGU;

				User.EnableGTInterfaceCheck = settings.User.EnableGTInterfaceCheck;
				User.TempUnit = settings.User.TempUnit;
				User.GUIPW = settings.User.GUIPW;
				User.Language = settings.User.Language;
				// Stored roles 44 and 34 are both changed to 99 before the copy, and any other
				// role passes through unchanged.
				if (settings.User.Role == 44)
				{
					// 44 -> 99
					settings.User.Role = 99;
				}
				else if (settings.User.Role == 34)
				{
					// 34 ->99
					settings.User.Role = 99;
				}
				User.Role = settings.User.Role;
				User.APW = settings.User.APW;
				User.CUPW = settings.User.CUPW;
				User.PUPW = settings.User.PUPW;
				User.RightPaneActiveTabID = settings.User.RightPaneActiveTabID;
				User.LeftPaneActiveTabID = settings.User.LeftPaneActiveTabID;
				User.MidPaneActiveTabID = settings.User.MidPaneActiveTabID;

                // These arrays are copied by reference, so this instance shares them with the
                // deserialized object.
                Devices.Configuration.VendorID = settings.Devices.Configuration.VendorID;
                Devices.Configuration.ProductID = settings.Devices.Configuration.ProductID;
                Devices.Configuration.ProductVersionID = settings.Devices.Configuration.ProductVersionID;
                Devices.Configuration.DeviceDetectionMode = settings.Devices.Configuration.DeviceDetectionMode;

                // The USB and CP210x poll intervals are fixed at 80 ms regardless of the file,
                // equal to their cGetEventPollInterval constants.
                Devices.USBDevice.GetEventPollInterval = 80;
                Devices.USBDevice.TimeOutDefault = settings.Devices.USBDevice.TimeOutDefault;
                Devices.USBDevice.TimeOutEvent = settings.Devices.USBDevice.TimeOutEvent;
                Devices.USBDevice.TimeOutLong = settings.Devices.USBDevice.TimeOutLong;

                Devices.USBCP210xDevice.GetEventPollInterval = 80;
                Devices.USBCP210xDevice.TimeOutDefault = settings.Devices.USBCP210xDevice.TimeOutDefault;
                Devices.USBCP210xDevice.TimeOutEvent = settings.Devices.USBCP210xDevice.TimeOutEvent;
                Devices.USBCP210xDevice.TimeOutLong = settings.Devices.USBCP210xDevice.TimeOutLong;
                Devices.USBCP210xDevice.BaudRate = settings.Devices.USBCP210xDevice.BaudRate;
                Devices.USBCP210xDevice.ReadWriteTimeout_ms = settings.Devices.USBCP210xDevice.ReadWriteTimeout_ms;

                // Raises a low baud rate to the minimum: a stored 4800 becomes 9600, while 115200
                // stays 115200.
                Devices.RS232Device.BaudRate = Math.Max(settings.Devices.RS232Device.BaudRate, lorsaTecAppSettings.AppSettingsDevices.cMinRSDeviceBaudrate);
                // The test uses the raw value from the file, not the raised one. 19200 gives the
                // fast 80 ms interval, while 9600, 4800 or 0 all give the slow 300 ms interval.
                Devices.RS232Device.GetEventPollInterval = settings.Devices.RS232Device.BaudRate > lorsaTecAppSettings.AppSettingsDevices.cMinRSDeviceBaudrate ? lorsaTecAppSettings.AppSettingsDevices.AppSettingsRS232Device.cGetEventPollIntervalFast : lorsaTecAppSettings.AppSettingsDevices.AppSettingsRS232Device.cGetEventPollIntervalSlow;
                Devices.RS232Device.TimeOutDefault = settings.Devices.RS232Device.TimeOutDefault;
                Devices.RS232Device.TimeOutEvent = settings.Devices.RS232Device.TimeOutEvent;
                Devices.RS232Device.TimeOutLong = settings.Devices.RS232Device.TimeOutLong;
                // Clamped to the range 1..255, so a stored -1 becomes 1 and 300 becomes 255. After
                // a successful load the -1 default from the constructor never survives.
                Devices.RS232Device.ComPort = Math.Min(Math.Max(settings.Devices.RS232Device.ComPort, 1), 255);
                Devices.RS232Device.IsComPort = settings.Devices.RS232Device.IsComPort;
                
                MeasureUnit.Unit = settings.MeasureUnit.Unit;

                fs.Close();                
                return true;	// success
            }
			catch (Exception)
			{
              
                // Any exception above, from folder creation, copying, opening or deserializing,
                // ends here.
                MessageBox.Show("Error 001001: Failed to load application settings. Please restart the software. If this error remains, please contact www.telsadex.com for support");
                return false;	// failure
            }
		}
	    /// <summary>
	    /// Requires User.GUIPW to be non-null. An empty password means unlocked, and any other
	    /// value means locked.
	    /// </summary>
	    public bool GetSoftwareLockedState()
        {
            if (User.GUIPW.Length == 0)
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Mirrors sourceDir into destDir. Subdirectories are handled first, depth-first, and each
        /// is created and then filled by a recursive call. The files at the current level are
        /// copied after that.
        /// </summary>
        private static void RecursiveCopyFiles(string sourceDir, string destDir, bool fRecursive, bool overWrite)
        {
            int i = 0;
            int idx = 0;


            string DirLevel = null;
            string[] TM;
            string FileName = null;
			string[] stFilePaths = null;

            string srcDir = sourceDir;
            // The separator is appended to the parameter itself, so names found below can be
            // joined to destDir by concatenation.
            if ((srcDir.EndsWith(System.IO.Path.DirectorySeparatorChar.ToString()) == false))
            {
                sourceDir = sourceDir + System.IO.Path.DirectorySeparatorChar;
            }
            string dstDir = destDir;
            if ((dstDir.EndsWith(System.IO.Path.DirectorySeparatorChar.ToString()) == false))
            {
                destDir = destDir + System.IO.Path.DirectorySeparatorChar;
            }

            // GetUpperBound(0) is -1 for an empty array, so a folder with no subfolders or no
            // files skips its loop.
            if (fRecursive)
            {
                TM = System.IO.Directory.GetDirectories(sourceDir);

                for (i = 0; (i <= (TM.GetUpperBound(0))); i++)
                {
                    // Takes the last path segment: "X:\defaults\Lang" has its last backslash
                    // before "Lang", so DirLevel is "Lang".
                    idx = TM[i].LastIndexOfAny(new char[] { '\\', System.IO.Path.DirectorySeparatorChar });
                    DirLevel = TM[i].Substring(idx + 1, (TM[i].Length - (idx + 1)));
                    System.IO.Directory.CreateDirectory(destDir + DirLevel);
                    RecursiveCopyFiles(TM[i], destDir + DirLevel, fRecursive, overWrite);
                }
            }

            stFilePaths = System.IO.Directory.GetFiles(sourceDir);

            for (i = 0; (i <= (stFilePaths.GetUpperBound(0))); i++)
            {
                idx = stFilePaths[i].LastIndexOfAny(new char[] { '\\', System.IO.Path.DirectorySeparatorChar });
                FileName = stFilePaths[i].Substring(idx + 1, (stFilePaths[i].Length - (idx + 1)));
                // The first copy never overwrites. Any exception it throws, whether from an
                // existing file or from another cause, leads to the branch below.
                try
                {
                    System.IO.File.Copy(stFilePaths[i], destDir + FileName, false); // false: "Don't overwrite existing file"
                    Console.WriteLine("Copied " + FileName + " to " + destDir);
                }
                catch (Exception e)
                {
                    // With overWrite set, the copy is retried with overwrite. If the retry also
                    // throws, the exception leaves this method and, when called from LoadData,
                    // reaches LoadData's catch.
                    if (overWrite == false)
                    {
                        Console.WriteLine("Skipping..." + e.Message);
                    }
                    else
                    {
                        System.IO.File.Copy(stFilePaths[i], destDir + FileName, true); // true: "Do overwrite existing file"
                        Console.WriteLine("Overwriting old " + FileName + " in " + destDir);
                    }
                }
            }
        }
        /// <summary>
        /// File.Create creates the file or truncates an existing one. The whole instance is written
        /// except members marked XmlIgnore. If Path.AppPath is still null, the concatenation yields
        /// just the file name, so the file lands in the current directory.
        /// </summary>
        public void SaveData(string file)
        {
	        FileStream fs = File.Create(Path.AppPath + file);
	        XmlSerializer serializer = new XmlSerializer(this.GetType());
	        serializer.Serialize(fs, this);
	        fs.Close();
        }
        /// <summary>
        /// Uses the fixed name "AppSettings.xml". It matches LoadData only when LoadData was given
        /// that same name.
        /// </summary>
        public void SaveData()
        {
            SaveData("AppSettings.xml");
        }
        /// <summary>
        /// Written as an attribute of the root element rather than as a child element.
        /// </summary>
        [XmlAttribute]
        public string SchemaVersion
        {
	        get
	        {
		        return mstrSchemaVersion;
	        }
	        set
	        {
		        mstrSchemaVersion = value;
	        }
        }
        public string DBConnection
        {
	        get
	        {
		        return stDBConnection;
	        }
	        set
	        {
		        stDBConnection = value;
	        }
        }
        public string DBType
        {
	        get
	        {
		        return stDBType;
	        }
	        set
	        {
		        stDBType = value;
	        }
        }
        public string Version
        {
	        get
	        {
		        return mstrVersion;
	        }
	        set
	        {
		        mstrVersion = value;
	        }
        }        
        public bool IsFitAllAngles
        {
	        get
	        {
		        return mblIsFitAllAngles;
	        }
	        set
	        {
		        mblIsFitAllAngles = value;
	        }
        }
        public bool IsFitRowHopping
        {
	        get
	        {
		        return mblIsFitRowHopping;
	        }
	        set
	        {
		        mblIsFitRowHopping = value;
	        }
        }
        public string LastFitPath
        {
	        get
	        {
		        return mstrLastFitPath;
	        }
	        set
	        {
		        mstrLastFitPath = value;
	        }
        }
        public void GetMRUList(ref ListTool List)
        {
            ReadMRUList(ref List);
        }
        /// <summary>
        /// The new item is put at the front with Item as both key and text, and the first five
        /// entries are then copied into MRUList. Nothing is written to disk until SaveData is
        /// called.
        /// </summary>
        public void AddToMRUList(ref ListTool List, string Item)
        {
            List.ListToolItems.Insert(0, Item, Item);
            WriteMRUList(List);
        }
        /// <summary>
        /// Appends the non-empty slots in order 1 to 5 after whatever the list already holds,
        /// without clearing it first. Null and empty slots are skipped, so gaps close up.
        /// </summary>
        private void ReadMRUList(ref ListTool List)
        {
            if (MRUList.LastProjectLocation1 != null 
                && MRUList.LastProjectLocation1.Length != 0)
            {
                List.ListToolItems.Add(MRUList.LastProjectLocation1, MRUList.LastProjectLocation1);
            }
            if (MRUList.LastProjectLocation2 != null
                && MRUList.LastProjectLocation2.Length != 0)
            {
                List.ListToolItems.Add(MRUList.LastProjectLocation2, MRUList.LastProjectLocation2);
            }
            if (MRUList.LastProjectLocation3 != null
                && MRUList.LastProjectLocation3.Length != 0)
            {
                List.ListToolItems.Add(MRUList.LastProjectLocation3, MRUList.LastProjectLocation3);
            }
            if (MRUList.LastProjectLocation4 != null
                && MRUList.LastProjectLocation4.Length != 0)
            {
                List.ListToolItems.Add(MRUList.LastProjectLocation4, MRUList.LastProjectLocation4);
            }
            if (MRUList.LastProjectLocation5 != null
                && MRUList.LastProjectLocation5.Length != 0)
            {
                List.ListToolItems.Add(MRUList.LastProjectLocation5, MRUList.LastProjectLocation5);
            }
        }
        /// <summary>
        /// Fills slots with the texts of the first min(n, 5) items and sets the remaining slots to
        /// "". For example, n = 3 fills slots 1 to 3 and empties slots 4 and 5.
        /// </summary>
        private void WriteMRUList(ListTool List)
        {
            int n=  List.ListToolItems.Count;
            if (n == 0)
            {
                MRUList.LastProjectLocation1 = "";
                MRUList.LastProjectLocation2 = "";
                MRUList.LastProjectLocation3 = "";
                MRUList.LastProjectLocation4 = "";
                MRUList.LastProjectLocation5 = "";
            }
            else if (n == 1)
            {
                MRUList.LastProjectLocation1 = List.ListToolItems[0].Text;
                MRUList.LastProjectLocation2 = "";
                MRUList.LastProjectLocation3 = "";
                MRUList.LastProjectLocation4 = "";
                MRUList.LastProjectLocation5 = "";
            }
            else if (n == 2)
            {
                MRUList.LastProjectLocation1 = List.ListToolItems[0].Text;
                MRUList.LastProjectLocation2 = List.ListToolItems[1].Text;
                MRUList.LastProjectLocation3 = "";
                MRUList.LastProjectLocation4 = "";
                MRUList.LastProjectLocation5 = "";
            }
            else if (n == 3)
            {
                MRUList.LastProjectLocation1 = List.ListToolItems[0].Text;
                MRUList.LastProjectLocation2 = List.ListToolItems[1].Text;
                MRUList.LastProjectLocation3 = List.ListToolItems[2].Text;
                MRUList.LastProjectLocation4 = "";
                MRUList.LastProjectLocation5 = "";
            }
            else if (n == 4)
            {
                MRUList.LastProjectLocation1 = List.ListToolItems[0].Text;
                MRUList.LastProjectLocation2 = List.ListToolItems[1].Text;
                MRUList.LastProjectLocation3 = List.ListToolItems[2].Text;
                MRUList.LastProjectLocation4 = List.ListToolItems[3].Text;
                MRUList.LastProjectLocation5 = "";
            }
            // With more than five items, only indexes 0 to 4 are kept, and later items are not
            // stored.
            if (n > 4)
            {
                MRUList.LastProjectLocation1 = List.ListToolItems[0].Text;
                MRUList.LastProjectLocation2 = List.ListToolItems[1].Text;
                MRUList.LastProjectLocation3 = List.ListToolItems[2].Text;
                MRUList.LastProjectLocation4 = List.ListToolItems[3].Text;
                MRUList.LastProjectLocation5 = List.ListToolItems[4].Text;
            }
        }
        /// <summary>
        /// After clearing the list, every slot in MRUList becomes "". The change stays in memory
        /// until SaveData runs.
        /// </summary>
        public void ClearMRUList(ListTool List)
        {
            List.ListToolItems.Clear();
            WriteMRUList(List);
        }
	}
}
