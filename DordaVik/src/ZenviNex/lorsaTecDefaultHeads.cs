using System.IO;
using DordaVik;

namespace ZenviNex {
	/// <summary>
	/// Summary description for lorsaTecDefaultHeads.
	/// </summary>
	public class lorsaTecDefaultHeads : lorsaTecHeads {
		public lorsaTecDefaultHeads() {}

		/// <summary>
		/// Defaults are written to the defaults file in the application table folder, not to the
		/// project data folder the base class uses.
		/// </summary>
		public override bool SaveData()
		{
			string FilePath = ZEUtility.GlobalAppSettings.Path.AppPath + 
				ZEUtility.GlobalAppSettings.Path.TablePath;
			string FileName = ZEUtility.GlobalAppSettings.Path.HeadSettingsDefaultsFile;
			return SaveData(FilePath,FileName);	
		}

		/// Update all settings of the global heads collection that depend on the
		/// ActiveHead in ZEUtility. These values are then saved in the
		/// app/tables/headsettings.xml
		///
		public void UpdateDefaultHeadSettingValues(lorsaTecHead ActiveHead)
		{
			lorsaTecHead HeadSetting = ActiveHead;
			if (HeadSetting == null) return;
			
			// Only heads already in the defaults collection are replaced; an unknown SerialID adds
			// nothing.
			lorsaTecHead curHead = GetHeadByID(HeadSetting.SerialID);
			if (curHead!=null)
			{
				//Renewing currentHead and adding this to local heads collection
				this[curHead.SerialID] = HeadSetting;
			}
		}
	}
}
