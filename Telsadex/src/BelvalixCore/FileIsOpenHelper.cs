using System.IO;

namespace Telsadex.BelvalixCore
{
    internal class FileIsOpenHelper
    {
        #region >> Constructor

        public FileIsOpenHelper()
        {

        }


        #endregion

        #region >> Methods

        /// <summary>
        /// A file counts as open when opening it for writing raises an IOException or is refused.
        /// A missing file returns false.
        /// </summary>
        public bool IsFileOpen(string filePath)
        {
            bool res = false;
            if (File.Exists(filePath))
            {
                try
                {
                    File.OpenWrite(filePath).Close();
                }
                catch (IOException)
                {
                    res = true;
                }
                catch (System.UnauthorizedAccessException)
                {
                    res = true;
                }
            }
            return res;
        }

        #endregion
    }
}
