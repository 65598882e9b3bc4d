/*
 * Holds one language's descriptive fields, its device binding, three state flags and two ordered
 * string lists. Callers fill the lists through the Add methods and read them back as typed arrays.
 * Everything else is plain get/set properties with no checks, so any value, including null, is
 * stored as given.
 */
namespace RaldaZa { 
	using System; 
	using System.Collections; 

	/// <summary>
	/// One language as read from a GlossTools language file or from a block of the glossmeter.
	/// </summary>
	public class lorsaTecLanguage { 
		private string mstrLanguageName = "";
		private string mstrLanguageID = "";
		private string mstrLanguageVersion = "";
		private string mstrDeviceType = "";
		private string mstrDeviceModel = "";
		private int mintLanguageBlockID = -1;
		private bool mblnIsInGlossTools;
		private bool mblnIsInTarget;
		private bool mblnSelectedForDownload;
		/// <summary>
		/// Firmware versions this language suits, kept in the order added with duplicates allowed.
		/// The Add method only ever puts strings in, which is what lets the typed ToArray in the
		/// getter succeed.
		/// </summary>
		private ArrayList mobjFWCompatibility = new ArrayList();
		private ArrayList mobjLanguageStrings = new ArrayList();

		public lorsaTecLanguage() { 
		} 

		public lorsaTecLanguage(string strLanguageName) { 
			mstrLanguageName = strLanguageName;
		} 

		public void AddFWCompatibilityString(string strFWVersion) { 
			mobjFWCompatibility.Add(strFWVersion);
		} 

		/// <summary>
		/// Returns a fresh string array on each call, so changing the array leaves the stored list
		/// unchanged; an empty list gives an empty array, not null.
		/// </summary>
		public string[] GetFWCompatibilityArray() { 
			return (string[])mobjFWCompatibility.ToArray(typeof(string));
		} 

		public void AddLanguageString(string strText) { 
			mobjLanguageStrings.Add(strText);
		} 

		public string[] GetLanguageStringArray() { 
			return (string[])mobjLanguageStrings.ToArray(typeof(string));
		} 

		public string LanguageName { 
			get { return mstrLanguageName; }
			set { mstrLanguageName = value; }
		} 

		public string LanguageID { 
			get { return mstrLanguageID; }
			set { mstrLanguageID = value; }
		} 

		public string LanguageVersion { 
			get { return mstrLanguageVersion; }
			set { mstrLanguageVersion = value; }
		} 

		public string DeviceType { 
			get { return mstrDeviceType; }
			set { mstrDeviceType = value; }
		} 

		public string DeviceModel { 
			get { return mstrDeviceModel; }
			set { mstrDeviceModel = value; }
		} 

		/// <summary>Block of the glossmeter the language sits in, -1 when it is not on it.</summary>
		public int LanguageBlockID { 
			get { return mintLanguageBlockID; }
			set { mintLanguageBlockID = value; }
		} 

		public bool IsInGlossTools { 
			get { return mblnIsInGlossTools; }
			set { mblnIsInGlossTools = value; }
		} 

		public bool IsInTarget { 
			get { return mblnIsInTarget; }
			set { mblnIsInTarget = value; }
		} 

		public bool SelectedForDownload { 
			get { return mblnSelectedForDownload; }
			set { mblnSelectedForDownload = value; }
		} 
	} 
}    
