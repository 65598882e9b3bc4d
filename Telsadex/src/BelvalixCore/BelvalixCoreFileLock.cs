/*
 * Claims a per-name lock file in a shared folder by keeping it open for writing, so other
 * instances see it as taken. Every check and change runs under one named mutex, which other
 * processes opening the same name share; this makes the open-test and the open-for-write a single
 * step. A mutex can be re-acquired by the thread that owns it, so Lock and Dispose can call
 * IsAccessible while already holding it. Each WaitOne is paired with a ReleaseMutex.
 */
using System;
using System.Threading;
using System.IO;

namespace Telsadex.BelvalixCore
{
    internal class BelvalixCoreFileLock : IDisposable
    {
        private const string cMutexName = "flock-8532d435-4d80-4398-bd76-bcdeff94d173";

        #region >> Variables

        private string mFile;
        private FileStream mFileStream;
        private FileIsOpenHelper mFileIsOpenHelper;
        private static Mutex mMutex = new Mutex(false, cMutexName);
        #endregion
        #region >> Constructor

        public BelvalixCoreFileLock(string name)
        {
            // The lock folder is created on first use; the file itself is created only by
            // Lock(true).
            string folder = BelvalixCoreConst.AppDataFolderCacheDevcsLock;
            string path = Path.Combine(folder, name);
            if (!Directory.Exists(folder))
                Directory.CreateDirectory(folder);

            mFile = path;
            mFileIsOpenHelper = new FileIsOpenHelper();
        }
        #endregion

        #region >> Properties

        public string File
        {
            get { return mFile; }
        } 
        #endregion

        #region >> Methods

        public bool IsAccessible()
        {
            bool res = false;
            if (mMutex.WaitOne())
            {
                try
                {
                    // The file is accessible when this instance already holds it or nobody has it
                    // open; a missing file counts as accessible.
                    res = (mFileStream != null || !mFileIsOpenHelper.IsFileOpen(mFile));
                }
                finally
                {
                    mMutex.ReleaseMutex();
                }
            }
            return res;
        }
        
        public bool Lock(bool enable)
        {
            bool res = false;
            if (mMutex.WaitOne())
            {
                try
                {
                    if (enable)
                    {
                        if (IsAccessible())
                        {
                            // File.OpenWrite creates the file if needed and opens it without
                            // sharing, so others opening it for writing fail until it is released.
                            mFileStream = System.IO.File.OpenWrite(mFile);
                            res = true;
                        }
                    }
                    else if (mFileStream != null)
                    {
                        // Returns true only when a held stream is closed; with none held, the call
                        // returns false.
                        mFileStream.Close();
                        mFileStream.Dispose();
                        mFileStream = null;
                        res = true;
                    }
                }
                finally
                {
                    mMutex.ReleaseMutex();
                }
            }
            return res;
        }


        public void Dispose()
        {
            if (mMutex.WaitOne())
            {
                try
                {
                    Lock(false);
                    // After this instance lets go, the file is deleted only if no other holder
                    // still has it open.
                    if (IsAccessible())
                    {
                        System.IO.File.Delete(mFile);
                    }
                }
                finally
                {
                    mMutex.ReleaseMutex();
                }
            }
        }

        ~BelvalixCoreFileLock()
        {
            // The finalizer takes the same mutex, so it can block until another holder releases
            // it.
            Dispose();
        }

        /// <summary>
        /// Deletes every file in the lock folder that no one has open; open files are kept.
        /// </summary>
        public static void ClearDirectory()
        {
            if (mMutex.WaitOne())
            {
                try
                {
                    DirectoryInfo dirIinfo = new DirectoryInfo(BelvalixCoreConst.AppDataFolderCacheDevcsLock);
                    if (dirIinfo.Exists)
                    {
                        FileIsOpenHelper fio = new FileIsOpenHelper();
                        foreach (FileInfo fileInfo in dirIinfo.GetFiles())
                        {
                            if (!fio.IsFileOpen(fileInfo.FullName))
                            {
                                fileInfo.Delete();
                            }
                        }
                    }
                }
                finally
                {
                    mMutex.ReleaseMutex();
                }
            }
        }
        #endregion

    }
}
