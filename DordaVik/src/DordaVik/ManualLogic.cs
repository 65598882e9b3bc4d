using System;
using System.IO;
using System.Diagnostics;
using System.Reflection;

namespace DordaVik 
{

	/// <summary>
	/// This class load a manual depending on the selcted Type
	/// </summary>
	public class ManualLogic
	{


		/// <summary>
		/// Manual Types
		/// </summary>
		public enum ManualType 
		{
			GlossTools,
			BELVALIX1110,
			BELVALIX1120,
            BELVALIX1130,
		}

		// Constant for the default Culture
		private const string cDefaultCulture = "en-EN";

		// Constant for the Pdf Extension
		private const string cPdf = ".pdf";

		// Holds the Folder for the Pdfs
		private string mDirectory;



		/// <summary>
		/// Initializes the internal Members
		/// </summary>
		public ManualLogic()
		{
			// Get the Lcoation of the Executable
			string lLocation = Path.GetDirectoryName(Assembly.GetEntryAssembly().Location);
			// Manuals are looked up in AppDataDefaults\Docs next to the entry executable.
			mDirectory = lLocation + "\\AppDataDefaults\\Docs";
		}
	

		/// <summary>
		/// Opens a manual depending on the type
		/// </summary>
		/// <param name="type">type of manual to load</param>
		/// <param name="culture">language</param>
		/// <returns></returns>
        public bool Load(ManualType type, string culture)
        {
            bool lReturnValue = false;
            // An empty or null culture falls back to en-EN, and a missing localized manual is then
            // tried again in en-EN.
            string lCulture = !string.IsNullOrEmpty(culture) ? culture : cDefaultCulture;
            string lFile = GetFile(type, lCulture);
            // No file for manual with culture so try with default culture
            if (lFile == null && lCulture != cDefaultCulture)
            {
                lFile = GetFile(type, cDefaultCulture);
            }
            if (lFile != null)
            {
                try
                {
                    // The PDF is opened with the shell's default handler; any failure to start it
                    // gives false.
                    Process.Start(lFile);
                    lReturnValue = true;
                }
                catch { }
            }
            return lReturnValue;
        }

		/// <summary>
		/// Searches for a manual corresponding to type, extension and culture
		/// </summary>
		/// <param name="type">Type of manual</param>
		/// <param name="culture">Language</param>
		/// <returns>Full file name</returns>
		private string GetFile(ManualType type, string culture) 
		{
			string lReturnValue = null;
            try
            {
                // Get all files
                string[] lFiles = Directory.GetFiles(mDirectory);
                foreach (string lFile in lFiles)
                {
                    // Extract the file name only
                    string lFileNameOnly = Path.GetFileName(lFile);

                    // Check if the file name contains the type
                    if (lFileNameOnly.Contains(type.ToString()))
                    {
                        // Extract the extension from the file name and check if pdf manual
                        string lExtension = Path.GetExtension(lFileNameOnly);
                        if (!string.IsNullOrEmpty(lExtension)
                            && string.Equals(lExtension, cPdf, StringComparison.OrdinalIgnoreCase))
                        {
                            // Check the Culture, Japan japanese version has manual filename ending with "jp-JP" and not "ja-JP"
                            bool lIsFile = culture == "ja-JP"
                                        && Path.GetFileNameWithoutExtension(lFileNameOnly).EndsWith("jp-JP")
                                   || Path.GetFileNameWithoutExtension(lFileNameOnly).EndsWith(culture);

                            // Check if proper file and exit
                            if (lIsFile)
                            {
                                lReturnValue = lFile;
                                break;
                            }
                        }
                    }
                }
            }
            catch { }
			return lReturnValue;
		}
	} // class ManualLogic
} // namespace DordaVik 
