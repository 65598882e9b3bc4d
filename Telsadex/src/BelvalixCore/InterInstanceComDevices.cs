using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using System.Windows.Forms;
using System.Threading;

namespace Telsadex.BelvalixCore
{
    ///////////////////////////////////////////////////////////////////////////
    internal sealed class InterInstanceComDevices: IDisposable
    {
        ///////////////////////////////////////////////////////////////////////
        // STATIC
        ///////////////////////////////////////////////////////////////////////
        private static volatile InterInstanceComDevices mInstance;
        private static Mutex mMutex = new Mutex(false, cMutexName);
        private const string cMutexName = "devc-21a02284-4c6b-4127-af63-fb1aecf1e732";
        public static InterInstanceComDevices Instance
        {
            get
            {
                if (mInstance == null)
                {
                    if (mMutex.WaitOne())
                    {
                        try
                        {
                            if (mInstance == null)
                            {
                                mInstance = new InterInstanceComDevices();
                            }
                        }
                        finally
                        {
                            Volatile.Read(ref mMutex).ReleaseMutex();
                        }
                    }
                }
                return mInstance;
            }
        }

        // singleton default constructor
        private InterInstanceComDevices()
        {
            mTwiceCallHelper = new TwiceCallHelper();
            //
            mName = Guid.NewGuid().ToString();
            // create folder
            string folder = BelvalixCoreConst.AppDataFolderCacheDevcs;
            if (!Directory.Exists(folder))
            {
                Directory.CreateDirectory(folder);
            }
            // files
            mFile = Path.Combine(folder, mName + ".txt");
            mFileDevs = Path.Combine(folder, String.Format(cNameDevs, mName) + ".txt");
            // make the watcher
            mFileSystemWatcher = new FileSystemWatcher();
            mFileSystemWatcher.Path = folder;
            mFileSystemWatcher.Changed += fileSystemWatcher_Changed;
            // make a dynamic file
            OpenFile(mFile);
        }
        public void Dispose()
        {
            if (mFileStream != null)
            {
                mFileStream.Close();
                mFileStream.Dispose();
                mFileStream = null;
                if (!String.IsNullOrWhiteSpace(mFile))
                {
                    if (File.Exists(mFile))
                    {
                        File.Delete(mFile);
                    }
                }
            }
            if (!String.IsNullOrWhiteSpace(mFileDevs))
            {
                if (File.Exists(mFileDevs))
                {
                    File.Delete(mFileDevs);
                }
            }
        }
        ~InterInstanceComDevices()
        {
            Dispose();
        }
        public static void Reset()
        {
            mInstance = null;
        }
        
        ///////////////////////////////////////////////////////////////////////
        // EVENT
        ///////////////////////////////////////////////////////////////////////
        private void fileSystemWatcher_Changed(object sender, FileSystemEventArgs e)
        {
            OnDeviceChanged(e.FullPath);
        }

        ///////////////////////////////////////////////////////////////////////
        // public, protected, internal EVENT
        ///////////////////////////////////////////////////////////////////////
        public event EventHandler DeviceChanged;

        ///////////////////////////////////////////////////////////////////////
        // public, protected, internal ON EVENT
        ///////////////////////////////////////////////////////////////////////
        private void OnDeviceChanged(string path)
        {
            if (mTwiceCallHelper.IsLastTimeDateChanged(path))
            {
                if (IsDeviceChangedValid(path))
                {
                    if (DeviceChanged != null)
                    {
                        DeviceChanged(this, null);
                    }
                }
            }
        }

        ///////////////////////////////////////////////////////////////////////
        // private METHOD
        ///////////////////////////////////////////////////////////////////////
        private void Write(string path, string text)
        {
            try
            {
#if DEBUG
                System.Diagnostics.Debug.WriteLine(path + "|" + text);
#endif
                File.WriteAllText(mFileDevs, text, Encoding.ASCII);
            }
            catch (Exception exc)
            {
#if DEBUG
                System.Diagnostics.Debug.WriteLine("InterInstanceComDevices.Write(path, text)");
                System.Diagnostics.Debug.WriteLine(exc.Message);
                System.Diagnostics.Debug.WriteLine(exc.StackTrace);
#endif
            }
        }
        private void OpenFile(string path)
        {
            mFileStream = File.OpenWrite(path);
        }
        private bool IsDeviceChangedValid(string file)
        {
            string a = (!String.IsNullOrWhiteSpace(file) ? Path.GetFileNameWithoutExtension(file) : null);
            return (a != null && !a.Contains(mName) && a.EndsWith(cNameDevsEnd));
        }

        ///////////////////////////////////////////////////////////////////////
        // PUBLIC METHOD
        ///////////////////////////////////////////////////////////////////////
        public void ClearDirectory()
        {
            if (mMutex.WaitOne())
            {
                try
                {
                    // folder
                    var fis = (new DirectoryInfo(BelvalixCoreConst.AppDataFolderCacheDevcs)).GetFiles();
                    // file helper open check
                    FileIsOpenHelper fiop = new FileIsOpenHelper();
                    // delete
                    //
                    // files are of the form "<GUID>" and "<GUID><cNameDevs>"
                    //
                    var filesToDelete =
                        from q in fis
                        select new
                        {
                            fi = q,
                            name = Path.GetFileNameWithoutExtension(q.Name)
                        }
                        into a
                        select new
                        {
                            fiName = a,
                            grpName = (a.name.EndsWith(cNameDevsEnd) ? a.name.Replace(cNameDevsEnd, String.Empty) : a.name)
                        }
                        into a
                        let files = from fi in fis where fi.FullName.Contains(a.grpName) select fi
                        group files by a.fiName.name into grps
                        from grp in grps
                        select new
                        {
                            //
                            grps,
                            grp
                        }
                        into a
                        select new
                        {
                            //
                            a,
                            //
                            fiMain = a.grp.FirstOrDefault(x => !Path.GetFileNameWithoutExtension(x.Name).EndsWith(cNameDevsEnd))
                        }
                        into a
                        select new
                        {
                            //
                            a,
                            //
                            fiDevs = a.a.grp.FirstOrDefault(x => Path.GetFileNameWithoutExtension(x.Name).EndsWith(cNameDevsEnd))
                        }
                        into a
                        select new KeyValuePair<FileInfo, FileInfo>(a.a.fiMain, a.fiDevs);
                    //
                    foreach (var x in filesToDelete.ToArray())
                    {
                        if (x.Key != null)
                        {
                            if (fiop.IsFileOpen(x.Key.FullName))
                            {
                                // don't delete
                                continue;
                            }
                        }
                        //
                        if (x.Key != null)
                        {
                            x.Key.Delete();
                        }
                        if (x.Value != null)
                        {
                            // delete if main deleted or not
                            x.Value.Delete();
                        }
                    }
                }
                finally
                {
                    mMutex.ReleaseMutex();
                }
            }
        }

        // count devices
        public void Add()
        {
            if (mDevices < Int32.MaxValue)
            {
                int count = mDevices + 1;
                Write(mFileDevs, count.ToString());
                mDevices = count;
            }
        }
        public void Remove()
        {
            int count = mDevices - 1;
            if (count >= 0)
            {
                Write(mFileDevs, count.ToString());
                mDevices = count;
            }
        }
        public void RemoveWithoutWrite()
        {
            int count = mDevices - 1;
            if (count >= 0)
            {
                mDevices = count;
            }
        }

        // enable for listening
        public bool Enable
        {
            set
            {
                mFileSystemWatcher.EnableRaisingEvents = value;
            }
        }

        ///////////////////////////////////////////////////////////////////////
        // PRIVAT DEFINITION, FIELD, PROPERTY, CONSTRUCTOR
        ///////////////////////////////////////////////////////////////////////
        private const string cNameDevsEnd = "-devs";
        private const string cNameDevs = "{0}-devs";

        private string mName;
        private string mFile;
        private string mFileDevs;
        private int mDevices;
        private FileSystemWatcher mFileSystemWatcher;
        private FileStream mFileStream;

        // helper
        TwiceCallHelper mTwiceCallHelper;
    }
    ///////////////////////////////////////////////////////////////////////////
    // KINDS OF HELPER CLASS(ES) SUPPORTING MAIN CLASS(ES)
    ///////////////////////////////////////////////////////////////////////////
    // FileSystemWatcher's "Changed" event called twice when file attributes changed
    // the following class helps to avoid considering that call
    internal class TwiceCallHelper
    {
        public TwiceCallHelper()
        {
            mPathTimeDates = new List<PathDateTime>();
        }
        public bool IsLastTimeDateChanged(string path)
        {
            bool lastTimeDateChanged = false;
            //
            var lwt = File.GetLastWriteTime(path);
            var ptd = GetPathDateTime(path);
            long difference = (lwt.Subtract(ptd.DateTime)).Ticks;
            if (difference > 0)
            {
                ptd.DateTime = lwt;
                lastTimeDateChanged = true;
            }
            //
            return lastTimeDateChanged;
        }
        private PathDateTime GetPathDateTime(string path)
        {
            var ptd = mPathTimeDates.FirstOrDefault(x => x.Path == path);
            if (ptd == null)
            {
                ptd = new PathDateTime
                {
                    Path = path,
                    DateTime = DateTime.MinValue
                };
                mPathTimeDates.Add(ptd);
            }
            //
            return ptd;
        }
        private List<PathDateTime> mPathTimeDates;
        private class PathDateTime
        {
            public string Path;
            public DateTime DateTime;
        }
    }
}
