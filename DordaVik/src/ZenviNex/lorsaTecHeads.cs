/*
 * Holds head settings as a Hashtable of lorsaTecHead objects keyed by SerialID, and converts them
 * to and from a Head table in an XML DataSet. LoadData reads the head settings file, requires a
 * SchemaVersion row, and then loads the angle combination and angle tables from the application
 * table directory. It turns each complete Head row into a lorsaTecHead, resolves its three angle
 * IDs to names through those two tables, and adds it with AddHead. SaveData rebuilds the Head rows
 * from the collection through SetData and writes the whole DataSet. ReadAnglesData and
 * AnglesCombinations use the angle tables, so they only work after a LoadData call has read those
 * files.
 */
using System;
using System.Collections;
using System.Data;
using System.Diagnostics;
//Using statement in order to avoid fully defined type names and enable the usage of GlobalExceptionHandler, see below
using DordaVik;
using System.Windows.Forms;
using System.Globalization;

namespace ZenviNex {
	/// <summary>
	/// Summary description for lorsaTecHeads.
	/// </summary>
	public class lorsaTecHeads : Hashtable {
		/// <summary>
		/// Passed as the class code argument of every ReportTheException call in this class.
		/// </summary>
		private const string ClassCode = "103";
		private DataSet mdsHeads = new DataSet("Heads");
		/// <summary>
		/// Scratch table shared by LoadData and both ReadAnglesData overloads. It is reassigned
		/// first to the combination table and then to the angle table before each Select.
		/// </summary>
		private DataTable mdtac = new DataTable();
		private	DataSet mdsAnglesComb = new DataSet("AnglesCombinations");
		private DataSet mdsAngles = new DataSet("Angles");
		/// <summary>
		/// Set only inside LoadData's row loop, so it stays empty until at least one complete head
		/// row has been converted. ReadAnglesData(lorsaTecHead) reads FavoriteStopHigh only when
		/// this equals "2".
		/// </summary>
		private string mstrAnglesCombVersion="";
		private string mstrAnglesVersion="";
		/// <summary>
		/// Starts as a fresh head rather than null, so the ActiveHead getter can check IsActiveHead
		/// on its first call.
		/// </summary>
		private lorsaTecHead mobjActiveHead = new lorsaTecHead();
		private lorsaTecExceptionHandler mobjExceptionHandler = ZEUtility.GlobalExceptionHandler;//Changed acces to property in order to use static access
		/// <summary>
		/// The empty culture name gives the invariant culture. Interval and the favorite doubles
		/// are parsed and written with it, so the decimal separator does not depend on the
		/// machine's culture.
		/// </summary>
		private IFormatProvider mobjInvariantFormat = new System.Globalization.CultureInfo("", true);
				
		public lorsaTecHeads() {
		}


		public DataTable AnglesCombinations
		{
			// Table 0 of the angle combination DataSet. Before LoadData has read that file the
			// DataSet has no tables, and indexing it throws.
			get {return mdsAnglesComb.Tables[0];}
		}

		/// <summary>
		/// Builds the Head schema when the loaded file had no Head table. Every column uses the
		/// default string type, and the names must match the ones LoadData reads and SetData
		/// writes.
		/// </summary>
		private void CreateTable()
		{
			DataTable tbl = mdsHeads.Tables.Add("Head");
			tbl.Columns.Add("DeviceName");
			tbl.Columns.Add("Manufacturer");
			tbl.Columns.Add("SerialID");
			tbl.Columns.Add("FriendlyName");
			tbl.Columns.Add("Mode");
			tbl.Columns.Add("MeasureType");
			tbl.Columns.Add("NoMeasures");
			tbl.Columns.Add("Interval");
			tbl.Columns.Add("LeftSize");
			tbl.Columns.Add("RightSize");
			tbl.Columns.Add("MiddleSize");
			tbl.Columns.Add("ViewMode");
			tbl.Columns.Add("Angles");
			tbl.Columns.Add("AnglesBin");
			tbl.Columns.Add("MeasAnglesBin");
			tbl.Columns.Add("LockControls");
			tbl.Columns.Add("ShowFavorite");
			tbl.Columns.Add("IgnoreStd");
			tbl.Columns.Add("FastCalib");
			tbl.Columns.Add("AngleDispLayout");
			tbl.Columns.Add("Reference");
			tbl.Columns.Add("A1LowerLimit");
			tbl.Columns.Add("A1UpperLimit");
			tbl.Columns.Add("A1DynamicLimits");
			tbl.Columns.Add("A1DispSize");
			tbl.Columns.Add("A1DispView");
			tbl.Columns.Add("A1DispValueMode");
			tbl.Columns.Add("A2LowerLimit");
			tbl.Columns.Add("A2UpperLimit");
			tbl.Columns.Add("A2DynamicLimits");
			tbl.Columns.Add("A2DispSize");
			tbl.Columns.Add("A2DispView");
			tbl.Columns.Add("A2DispValueMode");
			tbl.Columns.Add("A3LowerLimit");
			tbl.Columns.Add("A3UpperLimit");
			tbl.Columns.Add("A3DynamicLimits");
			tbl.Columns.Add("A3DispSize");
			tbl.Columns.Add("A3DispView");
			tbl.Columns.Add("A3DispValueMode");
		}

		/// <summary>
		/// Uses the configured head settings file name under the given directory.
		/// </summary>
		public bool LoadData(string HeadsettingsFilePath)
		{
			return LoadData(HeadsettingsFilePath,ZEUtility.GlobalAppSettings.Path.HeadSettingsFile);
		}

		/// <summary>
		/// HeadsettingsFilePath is joined directly to the file name, so it must end with a
		/// separator. The angle files always come from AppPath plus TablePath. Any of the four read
		/// steps that fails returns false at once, and heads already in the collection are not
		/// removed.
		/// </summary>
		public bool LoadData(string HeadsettingsFilePath, string HeadSettingsFile)
		{
			string FilePath = ZEUtility.GlobalAppSettings.Path.AppPath + 
				ZEUtility.GlobalAppSettings.Path.TablePath;
			string FileName = HeadSettingsFile;
			string Fp = HeadsettingsFilePath;
			string s;

			//Load Heads
			try
			{
				// Clearing removes the rows from earlier loads but keeps the tables, so ReadXml
				// does not stack new rows on old ones.
				mdsHeads.Clear();
				mdsHeads.ReadXml(Fp + FileName);
				if (ZEUtility.GlobalAppSettings.Debug.PathPopup)
				{
					MessageBox.Show("Headsettings.xml Path: " + Fp + FileName);
				}
			}
			catch (Exception e)
			{
				// A non-critical error is reported with its own codes plus the file path. A
				// critical one is reported with the generic 101010 codes and no path.
				if (!mobjExceptionHandler.IsCriticalException(e)) 
				{
					mobjExceptionHandler.ReportTheException(e, ClassCode, "100060", "100060", "000000", "000000", lorsaTecExceptionHandler.ReportMode.WriteLogAndShowMessage, true, Fp + FileName);
				}
				else 
				{
					mobjExceptionHandler.ReportTheException(e, ClassCode, "101010", "101010", "101010", "101010", lorsaTecExceptionHandler.ReportMode.WriteLogAndShowMessage, true);
				}
				return false;
			}

			//Read versioninfo
			try
			{
				// This only checks that a SchemaVersion table with a row exists; a missing one
				// throws and fails the load. s is overwritten later.
				s = mdsHeads.Tables["SchemaVersion"].Rows[0]["Version"].ToString();
			}
			catch (Exception e)
			{
				if (!mobjExceptionHandler.IsCriticalException(e)) 
				{
					mobjExceptionHandler.ReportTheException(e, ClassCode, "100060", "100060", "000000", "000000", lorsaTecExceptionHandler.ReportMode.WriteLogAndShowMessage, true, Fp + FileName);
				}
				else 
				{
					mobjExceptionHandler.ReportTheException(e, ClassCode, "101010", "101010", "101010", "101010", lorsaTecExceptionHandler.ReportMode.WriteLogAndShowMessage, true);
				}
				return false;
			}

			//Load angles combinations
			mdsAnglesComb.Clear();
			try
			{
				// The angle combination and angle files are read only after the head file and its
				// version have succeeded.
				mdsAnglesComb.ReadXml(FilePath + ZEUtility.GlobalAppSettings.Path.AngleCombinationFile);
				if (ZEUtility.GlobalAppSettings.Debug.PathPopup)
				{
					MessageBox.Show("AngleCombination.xml Path: " 
						+ FilePath + ZEUtility.GlobalAppSettings.Path.AngleCombinationFile);
				}
			}
			catch (Exception e)
			{
				if (!mobjExceptionHandler.IsCriticalException(e)) 
				{
					mobjExceptionHandler.ReportTheException(e, ClassCode, "100060", "100060", "000000", "000000", lorsaTecExceptionHandler.ReportMode.WriteLogAndShowMessage, true, FilePath + ZEUtility.GlobalAppSettings.Path.AngleCombinationFile);
				}
				else 
				{
					mobjExceptionHandler.ReportTheException(e, ClassCode, "101010", "101010", "101010", "101010", lorsaTecExceptionHandler.ReportMode.WriteLogAndShowMessage, true);
				}
				return false;
			}

			//Load angles
			mdsAngles.Clear();
			try
			{
				mdsAngles.ReadXml(FilePath  + ZEUtility.GlobalAppSettings.Path.AngleFile);
				if (ZEUtility.GlobalAppSettings.Debug.PathPopup)
				{
					MessageBox.Show("Angle.xml Path: " 
						+ FilePath + ZEUtility.GlobalAppSettings.Path.AngleFile);
				}
			}
			catch (Exception e)
			{
				if (!mobjExceptionHandler.IsCriticalException(e)) 
				{
					mobjExceptionHandler.ReportTheException(e, ClassCode, "100060", "100060", "000000", "000000", lorsaTecExceptionHandler.ReportMode.WriteLogAndShowMessage, true, FilePath + ZEUtility.GlobalAppSettings.Path.AngleFile);
				}
				else 
				{
					mobjExceptionHandler.ReportTheException(e, ClassCode, "101010", "101010", "101010", "101010", lorsaTecExceptionHandler.ReportMode.WriteLogAndShowMessage, true);
				}
				return false;
			}


			// If the file had no Head table, an empty one is created so the column lookups below
			// work. The row loop then runs zero times.
			if (mdsHeads.Tables["Head"] == null)
			{
				CreateTable();
			}

			DataTable dtHeads = mdsHeads.Tables["Head"];

			// IndexOf returns -1 for a missing column, and -1 never matches a loop index.
			int viewMode = dtHeads.Columns.IndexOf("ViewMode");
			int angleDispLayout = dtHeads.Columns.IndexOf("AngleDispLayout");
			int reference = dtHeads.Columns.IndexOf("Reference");   

			foreach(DataRow row in dtHeads.Rows)
			{
				try
				{
					// Completeness check: count goes up column by column until the first null or
					// empty value outside the three exempt columns. Setting i to length then ends
					// the loop early. For example, with 39 columns and an empty FriendlyName at
					// index 3, count stops at 3 and the row is skipped silently. A value that is
					// not a string also counts as empty.
					int length = row.ItemArray.Length;
					int count = 0;
					for (int i = 0; i < length; i++)
					{
						string strValue = row[i] as string;
						//No check for columns. ViewMode, AngelDisplayLayout and Reference have String.Empty as Default Value
						if (viewMode != i && angleDispLayout != i && reference != i) 
						{
							if (strValue == null || strValue == string.Empty) 
							{
								i = length;
								continue;
							}
						}
						count++;
					}
					if (count == length) 
					{
						lorsaTecHead hd = new lorsaTecHead();

						//Head
						hd.DeviceName = row["DeviceName"].ToString();
						hd.Manufacturer = row["Manufacturer"].ToString();
						hd.SerialID = row["SerialID"].ToString();
						hd.FriendlyName = row["FriendlyName"].ToString();
						// Any conversion that fails here or below throws into the row's catch.
						// That skips only this head, and LoadData still returns true.
						hd.Run.MeasureMode = Convert.ToInt32(row["Mode"].ToString());
						hd.Run.MeasureType = Convert.ToInt32(row["MeasureType"].ToString());
						hd.Run.NoMeasures = Convert.ToInt32(row["NoMeasures"].ToString());
						// Interval uses the invariant format to match how SetData writes it. The
						// integer and boolean fields use the current culture.
						hd.Run.dIntervall = Convert.ToDouble(row["Interval"].ToString(),mobjInvariantFormat);
						hd.LeftSize = Convert.ToInt32(row["LeftSize"].ToString());
						hd.RightSize = Convert.ToInt32(row["RightSize"].ToString());
						hd.MiddleSize = Convert.ToInt32(row["MiddleSize"].ToString());
						hd.ViewMode = row["ViewMode"].ToString();
						hd.Angles = row["Angles"].ToString();
						hd.AnglesBin = Convert.ToByte(row["AnglesBin"].ToString());
						hd.MeasAnglesBin = Convert.ToByte(row["MeasAnglesBin"].ToString());
						hd.LockCtrls = Convert.ToBoolean(row["LockControls"].ToString());
						hd.ShowFavorite = Convert.ToBoolean(row["ShowFavorite"].ToString());
						hd.IgnoreStd = Convert.ToBoolean(row["IgnoreStd"].ToString());
						hd.FastCalib = Convert.ToBoolean(row["FastCalib"].ToString());

						//Angles
						hd.A1.LowerLimit = Convert.ToInt32(row["A1LowerLimit"].ToString());
						hd.A1.UpperLimit = Convert.ToInt32(row["A1UpperLimit"].ToString());
						hd.A1.DynamicLimits = Convert.ToBoolean(row["A1DynamicLimits"].ToString());
						hd.A1.DispSize = Convert.ToInt32(row["A1DispSize"].ToString());
						hd.A1.DispView = Convert.ToByte(row["A1DispView"].ToString());
						hd.A1.DispValueMode = Convert.ToByte(row["A1DispValueMode"].ToString());

						hd.A2.LowerLimit = Convert.ToInt32(row["A2LowerLimit"].ToString());
						hd.A2.UpperLimit = Convert.ToInt32(row["A2UpperLimit"].ToString());
						hd.A2.DynamicLimits = Convert.ToBoolean(row["A2DynamicLimits"].ToString());
						hd.A2.DispSize = Convert.ToInt32(row["A2DispSize"].ToString());
						hd.A2.DispView = Convert.ToByte(row["A2DispView"].ToString());
						hd.A2.DispValueMode = Convert.ToByte(row["A2DispValueMode"].ToString());
						
						hd.A3.LowerLimit = Convert.ToInt32(row["A3LowerLimit"].ToString());
						hd.A3.UpperLimit = Convert.ToInt32(row["A3UpperLimit"].ToString());
						hd.A3.DynamicLimits = Convert.ToBoolean(row["A3DynamicLimits"].ToString());
						hd.A3.DispSize = Convert.ToInt32(row["A3DispSize"].ToString());
						hd.A3.DispView = Convert.ToByte(row["A3DispView"].ToString());
						hd.A3.DispValueMode = Convert.ToByte(row["A3DispValueMode"].ToString());

						// Try to read from Angle.xml and AngleCombination.xml and convert the ID's to Names
						s = "IDAngleCombination = '" + hd.Angles +"'";
						mdtac = mdsAnglesComb.Tables[0];

						// These are re-read for every row. If either angle file lacks a
						// SchemaVersion row, every head row is skipped.
						mstrAnglesCombVersion = mdsAnglesComb.Tables["SchemaVersion"].Rows[0]["Version"].ToString();
						mstrAnglesVersion = mdsAngles.Tables["SchemaVersion"].Rows[0]["Version"].ToString();
						
						// If no combination matches hd.Angles, dra[0] throws and the row is
						// skipped.
						DataRow[] dra = mdtac.Select("IDAngleCombination = '" + hd.Angles +"'");

						mdtac = mdsAngles.Tables[0];
						// Columns 2 to 4 of the combination row hold the angle IDs for A1 to A3.
						// ID "0" gives the name "0"; any other ID takes column 1 of the matching
						// Angle row. For example, IDs 12, 0, 7 give A1 the name of angle 12, A2
						// "0" and A3 the name of angle 7. AngleCode stores the numeric ID.
						for (int i=0; i < 3; i++)
						{
							s = dra[0].ItemArray[2+i].ToString();
							string sAngle = s;
							DataRow[] draAL = mdtac.Select("IDAngle = '" + s +"'");
							if (s != "0")
							{
								
								s = draAL[0].ItemArray[1].ToString();
							}
							else
							{
								s ="0";
							}

							switch (i)
							{
								case 0:
									hd.A1.AngleName = s;
									hd.A1.AngleCode = Convert.ToInt32(sAngle);
									break;
								case 1:
									hd.A2.AngleName = s;
									hd.A2.AngleCode = Convert.ToInt32(sAngle);
									break;
								case 2:
									hd.A3.AngleName = s;
									hd.A3.AngleCode = Convert.ToInt32(sAngle);
									break;
							}
						}
					
						// Add to Collection
						AddHead(hd);

					}					
				}
				catch
				{
					// Do not crash  whn head could not be added!
				}
			}	
			// Returned even when no row passed the completeness check and the collection is
			// unchanged.
			return true;
		}

		/// <summary>
		/// Writes to the project's data directory. lorsaTecDefaultHeads overrides this to write the
		/// defaults file in the table directory.
		/// </summary>
		public virtual bool SaveData()
		{
			return SaveData(ZEUtility.GlobalProject.General.Path + "\\data\\",ZEUtility.GlobalAppSettings.Path.HeadSettingsFile);	
		}

		public bool SaveData(string FilePath, string FileName)
		{
			// An empty collection returns before WriteXml, so no file is written.
			if (this.Count == 0)
			{
				return false;
			}
		
			try
			{
				if (mdsHeads.Tables["Head"] == null)
				{
					CreateTable();
				}
			
				// The Head rows are replaced entirely by the collection's heads, in the
				// Hashtable's key order.
				mdsHeads.Tables["Head"].Rows.Clear();

				foreach(string key in this.Keys)
				{
					lorsaTecHead hd = (lorsaTecHead)this[key]; 
					DataRow row = mdsHeads.Tables["Head"].NewRow();
					SetData(ref hd, ref row);
					mdsHeads.Tables["Head"].Rows.Add(row);
				}

				// WriteXml writes every table in the DataSet. A SchemaVersion table read by an
				// earlier LoadData is written back with the heads.
				mdsHeads.WriteXml(FilePath + FileName);
					
			}
			catch (Exception ex)
			{
				if (!mobjExceptionHandler.IsCriticalException(ex)) 
				{
					mobjExceptionHandler.ReportTheException(ex, ClassCode, "100070", "100070", "000000", "000000", lorsaTecExceptionHandler.ReportMode.WriteLogAndShowMessage, true, FilePath + FileName);
				}
				else 
				{
					mobjExceptionHandler.ReportTheException(ex, ClassCode, "101010", "101010", "101010", "101010", lorsaTecExceptionHandler.ReportMode.WriteLogAndShowMessage, true);
				}
				return false;
			}

			return true;
		}

		/// <summary>
		/// The ref parameters are never reassigned. Values go into string columns, so numbers and
		/// booleans are stored as their string forms, which LoadData parses back. Interval is
		/// formatted with the invariant format for that round trip.
		/// </summary>
		private void SetData(ref lorsaTecHead hd,ref DataRow row)
		{
			row["DeviceName"] = hd.DeviceName;
			row["Manufacturer"] = hd.Manufacturer;
			row["SerialID"] = hd.SerialID;
			row["FriendlyName"] = hd.FriendlyName;
			row["Mode"] = hd.Run.MeasureMode;
			row["MeasureType"] = hd.Run.MeasureType;
			row["NoMeasures"] = hd.Run.NoMeasures;
			row["Interval"] = hd.Run.dIntervall.ToString(mobjInvariantFormat);
			row["LeftSize"] = hd.LeftSize;
			row["RightSize"] = hd.RightSize;
			row["MiddleSize"] = hd.MiddleSize;
			row["ViewMode"] = hd.ViewMode;
			row["Angles"] = hd.Angles;
			row["AnglesBin"] = hd.AnglesBin;
			row["MeasAnglesBin"] = hd.MeasAnglesBin;
			row["LockControls"] = hd.LockCtrls;
			row["ShowFavorite"] = hd.ShowFavorite;
			row["IgnoreStd"] = hd.IgnoreStd;
			row["FastCalib"] = hd.FastCalib;
			
			row["A1LowerLimit"] = hd.A1.LowerLimit;
			row["A1UpperLimit"] = hd.A1.UpperLimit;
			row["A1DynamicLimits"] = hd.A1.DynamicLimits;
			row["A1DispSize"] = hd.A1.DispSize;
			row["A1DispView"] = hd.A1.DispView;
			row["A1DispValueMode"] = hd.A1.DispValueMode;

			row["A2LowerLimit"] = hd.A2.LowerLimit;
			row["A2UpperLimit"] = hd.A2.UpperLimit;
			row["A2DynamicLimits"] = hd.A2.DynamicLimits;
			row["A2DispSize"] = hd.A2.DispSize;
			row["A2DispView"] = hd.A2.DispView;
			row["A2DispValueMode"] = hd.A2.DispValueMode;

			row["A3LowerLimit"] = hd.A3.LowerLimit;
			row["A3UpperLimit"] = hd.A3.UpperLimit;
			row["A3DynamicLimits"] = hd.A3.DynamicLimits;
			row["A3DispSize"] = hd.A3.DispSize;
			row["A3DispView"] = hd.A3.DispView;
			row["A3DispValueMode"] = hd.A3.DispValueMode;
		}
		
		/// <summary>
		/// Adds a lorsaTecHead Object to internal ArrayList
		/// </summary>
		/// <param name="hd">lorsaTecHead instance</param>
		/// <returns>HeadCount in Collection</returns>
		public int AddHead(lorsaTecHead hd)
		{
			// hd must be non-null. A head whose SerialID exactly equals one already stored is
			// rejected with -1, so during LoadData the first row with a given serial wins.
			// Otherwise it returns the new count, for example 3 after a third distinct head.
			foreach (string key in this.Keys)
			{
				lorsaTecHead hdi =  (lorsaTecHead)this[key];
				if (hdi != null)
				{
					if (hdi.SerialID == hd.SerialID)
					{
						return -1;
					}
				}
			}

			// A null SerialID cannot be a Hashtable key, so the head is rejected with -1.
			if (hd.SerialID!=null)
			{
				this.Add(hd.SerialID,hd);
				return this.Count;	
			}
			else
			{
				return -1;
			}
		}

		/// <summary>
		/// If no combination matches, the three ref strings keep their incoming values. ID "0"
		/// yields an empty name here rather than "0".
		/// </summary>
		public void ReadAnglesData(string AngleCombination , ref string A1AngleName, ref string A2AngleName, ref string A3AngleName)
		{
			string s;

			// Try to read from Angle.xml and AngleCombination.xml and convert the ID's to Names
			s = "IDAngleCombination = '" + AngleCombination +"'";
			mdtac = mdsAnglesComb.Tables[0];

			DataRow[] dra = mdtac.Select("IDAngleCombination = '" + AngleCombination +"'");

			if (dra.Length != 0)
			{
				mdtac = mdsAngles.Tables[0];
				for (int i=0; i < 3; i++)
				{
					s = dra[0].ItemArray[2+i].ToString();
					DataRow[] draAL = mdtac.Select("IDAngle = '" + s +"'");
					if (s != "0")
					{
						// A non-zero ID with no matching Angle row throws to the caller, because
						// this method has no catch.
						s = draAL[0].ItemArray[1].ToString();
					}
					else
					{
						s = "";
					}

					switch (i)
					{
						case 0:
							A1AngleName = s;
							break;
						case 1:
							A2AngleName = s;
							break;
						case 2:
							A3AngleName = s;
							break;
					}
				}
			}
		
		}

		/// <summary>
		/// Fills only the angle names, not AngleCode. It also copies the favorite settings from
		/// columns 5 to 7 of the matching combination row.
		/// </summary>
		public void ReadAnglesData(lorsaTecHead hd)
		{
			string s;

			// Try to read from Angle.xml and AngleCombination.xml and convert the ID's to Names
			s = "IDAngleCombination = '" + hd.Angles +"'";
			mdtac = mdsAnglesComb.Tables[0];

			DataRow[] dra = mdtac.Select("IDAngleCombination = '" + hd.Angles +"'");

			if (dra.Length != 0)
			{
				mdtac = mdsAngles.Tables[0];

				// Get favorite settings for this angle combination.
				hd.LowerFavorite = Convert.ToDouble(dra[0].ItemArray[5].ToString(),mobjInvariantFormat);
				hd.UpperFavorite = Convert.ToDouble(dra[0].ItemArray[6].ToString(),mobjInvariantFormat);
				hd.FavoriteBaseAngle = Convert.ToInt32(dra[0].ItemArray[7].ToString());
				// Column 8 is read only when the combination file version recorded by LoadData is
				// "2" and the row actually has that column.
				if (mstrAnglesCombVersion == "2")
				{
					if (dra[0].ItemArray.Length > 8)
					{
						hd.FavoriteStopHigh = Convert.ToInt32(dra[0].ItemArray[8].ToString());
					}

				}

				for (int i=0; i < 3; i++)
				{
					s = dra[0].ItemArray[2+i].ToString();
					DataRow[] draAL = mdtac.Select("IDAngle = '" + s +"'");
					if (s != "0")
					{
						s = draAL[0].ItemArray[1].ToString();
					}
					else
					{
						s ="0";
					}

					switch (i)
					{
						case 0:
							hd.A1.AngleName = s;
							break;
						case 1:
							hd.A2.AngleName = s;
							break;
						case 2:
							hd.A3.AngleName = s;
							break;
					}
				}
			}	
			else
			{
				// With no matching combination, all three names become "0" and the favorite fields
				// keep their previous values.
				s="0";
				for (int i=0; i < 3; i++)
				{
					switch (i)
					{
						case 0:
							hd.A1.AngleName = s;
							break;
						case 1:
							hd.A2.AngleName = s;
							break;
						case 2:
							hd.A3.AngleName = s;
							break;
					}
				}

			}

		}

		/// <summary>
		/// Serials are compared after trimming, so " X1 " finds "X1", unlike the exact match in
		/// AddHead. A null sid returns null.
		/// </summary>
		public lorsaTecHead GetHeadByID (string sid)
		{
			if (sid != null)
			{
				foreach (string key in this.Keys)
				{
					lorsaTecHead hd =  (lorsaTecHead)this[key];
					if (hd != null)
					{
						if (hd.SerialID.Trim() == sid.Trim())
						{
							return hd;
						}
					}
				}
			}
			return null;
		}

		// Determine the active sensehead and return it or return null
		// when no head is active
		// Set the active sensehead by passing an arbitrary sensehead
		//
		// The flag "IsActiveHead" of each sensehead must always have the correct state
		// because we set it as well as return it (after determing it using the stored serial id)		
		//
		public lorsaTecHead ActiveHead
		{
			// Returns the cached head while its IsActiveHead flag is still set. Otherwise it
			// caches and returns the first head in key order whose flag is set, or null if there
			// is none.
			get
			{
				if (mobjActiveHead.IsActiveHead)
				{
					return mobjActiveHead;
				}
				foreach (string key in this.Keys)
				{
					lorsaTecHead hd =  (lorsaTecHead)this[key];
					if (hd != null)
					{
						if (hd.IsActiveHead)
						{
							mobjActiveHead = hd;
							return mobjActiveHead;
						}	
					}
				}
				return null;
			}
			set
			{
				// The given head is cached as it is, even when it is not in the collection. Every
				// stored head with the same trimmed SerialID is flagged active and all others
				// inactive. The value must be non-null whenever the collection has heads, and its
				// own flag is not changed here.
				mobjActiveHead = value;
				foreach (string key in this.Keys)
				{
					lorsaTecHead hd =  (lorsaTecHead)this[key];
					if (hd != null)
					{
						if (hd.SerialID.Trim() == mobjActiveHead.SerialID.Trim())
						{
							hd.IsActiveHead = true;
						}
						else
						{
							hd.IsActiveHead = false;
						}	
					}
				}									
			}
		}
	}
}
