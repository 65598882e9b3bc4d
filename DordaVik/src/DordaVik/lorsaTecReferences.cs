/*
 * Keeps a named list of reference entries as rows of a single DataTable held inside a DataSet.
 * Each entry has a value plus an upper and lower range for each of A1, A2 and A3. Add, Remove,
 * GetItem and PutItem all find rows with a Name filter built through EscapeFilterValue. Add
 * refuses blank or already present names, so a lookup finds at most one row. SaveData and ReadData
 * move the whole DataSet to and from an XML file, and on failure they pass the exception to the
 * shared handler and return false.
 */
using System;
using System.Data;

namespace DordaVik
{
	
	public class lorsaTecReferences
	{
        //Fields
        private const string ClassCode = "020";
		/// <summary>
		/// The DataSet lets WriteXml and ReadXml carry the table under the "References" name; it
		/// holds only mtblReferences.
		/// </summary>
		private DataSet mdsReferences;
		private DataTable mtblReferences;
        /// <summary>
        /// Taken from the global handler when this object is built, so a later change to the global
        /// is not seen here.
        /// </summary>
        private lorsaTecExceptionHandler mobjExceptionHandler;
        /// <summary>
        /// Stored and returned by ReferenceType only; nothing else in this class reads it.
        /// </summary>
        private int mintReferenceType;
		
		//Constructors
		public lorsaTecReferences()
		{
            mobjExceptionHandler = ZEUtility.GlobalExceptionHandler;
			mdsReferences = new DataSet("References");
			mtblReferences = new DataTable("Reference");
			// These column names must match the keys used in Add, GetItem, PutItem and the XML
			// file, so renaming one means changing all four.
			mtblReferences.Columns.Add("Name", System.Type.GetType("System.String"));
			mtblReferences.Columns.Add("A1Value", System.Type.GetType("System.Double"));
			mtblReferences.Columns.Add("A1UpperRange", System.Type.GetType("System.Double"));
			mtblReferences.Columns.Add("A1LowerRange", System.Type.GetType("System.Double"));
			mtblReferences.Columns.Add("A2Value", System.Type.GetType("System.Double"));
			mtblReferences.Columns.Add("A2UpperRange", System.Type.GetType("System.Double"));
			mtblReferences.Columns.Add("A2LowerRange", System.Type.GetType("System.Double"));
			mtblReferences.Columns.Add("A3Value", System.Type.GetType("System.Double"));
			mtblReferences.Columns.Add("A3UpperRange", System.Type.GetType("System.Double"));
			mtblReferences.Columns.Add("A3LowerRange", System.Type.GetType("System.Double"));
			mdsReferences.Tables.Add(mtblReferences);
		}
		
		//Methods
		public bool Add(lorsaTecReference Reference, bool blnAllowDuplicates)
		{
            if (blnAllowDuplicates == true)
			{
                // A clashing name is changed rather than rejected: each failed Add appends "1" to
                // Reference.Name and tries again. For example, if "Ref" is taken it tries "Ref1",
                // and if that is also taken it tries "Ref11".
                while (Add(Reference.Name, Reference.A1Value, Reference.A1UpperRange, Reference.A1LowerRange, Reference.A2Value, Reference.A2UpperRange, Reference.A2LowerRange, Reference.A3Value, Reference.A3UpperRange, Reference.A3LowerRange) == false)
                {
                    int i = 1;
                    Reference.Name = Reference.Name + i.ToString();
                    i = i + 1;
                    if (i == 100)
                    {
                        return false;
                    }
                }

                return true;   
            }
            else
            {
                // Without duplicates allowed, a clashing name simply makes this return false.
                return Add(Reference);
            }
		}
		
		public bool Add(lorsaTecReference Reference)
		{
			return Add(Reference.Name, Reference.A1Value, Reference.A1UpperRange, Reference.A1LowerRange, Reference.A2Value, Reference.A2UpperRange, Reference.A2LowerRange, Reference.A3Value, Reference.A3UpperRange, Reference.A3LowerRange);
		}
		
		public bool Add(string Name, double A1Value, double A1UpperRange, double A1LowerRange, double A2Value, double A2UpperRange, double A2LowerRange, double A3Value, double A3UpperRange, double A3LowerRange)
		{
            // The new row is attached to the table only on success; a rejected row is never added.
            System.Data.DataRow dRow = mtblReferences.NewRow();
            // Quotes in the name are doubled so the filter stays valid. The match follows the
            // table's CaseSensitive setting, which is false by default, so "ref" and "REF" clash.
            System.Data.DataRow[] dRows = mtblReferences.Select("Name = '" + EscapeFilterValue(Name) + "'");
            // Names that are empty or only whitespace are rejected, as are names already present.
            if (dRows.Length == 0 && Name.Trim() != "")
            {
                dRow["Name"] = Name;
                dRow["A1Value"] = A1Value;
                dRow["A1UpperRange"] = A1UpperRange;
                dRow["A1LowerRange"] = A1LowerRange;
                dRow["A2Value"] = A2Value;
                dRow["A2UpperRange"] = A2UpperRange;
                dRow["A2LowerRange"] = A2LowerRange;
                dRow["A3Value"] = A3Value;
                dRow["A3UpperRange"] = A3UpperRange;
                dRow["A3LowerRange"] = A3LowerRange;
                mtblReferences.Rows.Add(dRow);
                return true;
            }
            return false;
		}
		
		public bool Remove(string Name)
		{
			System.Data.DataRow[] dRows;
            dRows = mtblReferences.Select("Name = '" + EscapeFilterValue(Name) + "'");
            if (dRows.Length > 0)
            {
                // Only the first match is removed; with no match nothing changes and false is
                // returned.
                mtblReferences.Rows.Remove(dRows[0]);
                return true;
            }
			return false;
		}
		
		/// <summary>
		/// When no row matches, this returns a new, unfilled lorsaTecReference rather than null.
		/// </summary>
		public lorsaTecReference GetItem(string Name)
		{
			System.Data.DataRow[] dRows;
			lorsaTecReference objReference = new lorsaTecReference();
            dRows = mtblReferences.Select("Name = '" + EscapeFilterValue(Name) + "'");
            if (dRows.Length > 0)
            {
                objReference.Name = dRows[0]["Name"].ToString();
                objReference.A1Value = System.Convert.ToDouble(dRows[0]["A1Value"]);
                objReference.A1UpperRange = System.Convert.ToDouble(dRows[0]["A1UpperRange"]);
                objReference.A1LowerRange = System.Convert.ToDouble(dRows[0]["A1LowerRange"]);
                objReference.A2Value = System.Convert.ToDouble(dRows[0]["A2Value"]);
                objReference.A2UpperRange = System.Convert.ToDouble(dRows[0]["A2UpperRange"]);
                objReference.A2LowerRange = System.Convert.ToDouble(dRows[0]["A2LowerRange"]);
                objReference.A3Value = System.Convert.ToDouble(dRows[0]["A3Value"]);
                objReference.A3UpperRange = System.Convert.ToDouble(dRows[0]["A3UpperRange"]);
                objReference.A3LowerRange = System.Convert.ToDouble(dRows[0]["A3LowerRange"]);
            }
			return objReference;
		}
		
		public void PutItem(lorsaTecReference Reference, string OldName)
		{
			System.Data.DataRow[] dRows;
            // The row is located by OldName, so one call can also rename an entry; when no row
            // matches, the call does nothing and reports nothing.
            dRows = mtblReferences.Select("Name = '" + EscapeFilterValue(OldName) + "'");
            lorsaTecReference objReference = Reference;
            
			if (dRows.Length > 0)
			{
                dRows[0]["Name"] = objReference.Name.ToString();
                // Values are written as strings and turned back into doubles by the column's type
                // conversion.
                dRows[0]["A1Value"] = objReference.A1Value.ToString();
                dRows[0]["A1UpperRange"] = objReference.A1UpperRange.ToString();
                dRows[0]["A1LowerRange"] = objReference.A1LowerRange.ToString();
                dRows[0]["A2Value"] = objReference.A2Value.ToString();
                dRows[0]["A2UpperRange"] = objReference.A2UpperRange.ToString();
                dRows[0]["A2LowerRange"] = objReference.A2LowerRange.ToString();
                dRows[0]["A3Value"] = objReference.A3Value.ToString();
                dRows[0]["A3UpperRange"] = objReference.A3UpperRange.ToString();
                dRows[0]["A3LowerRange"] = objReference.A3LowerRange.ToString();
			}
		}
		
		public void Clear()
		{
			// Removes the rows only; the column schema stays in place.
			mtblReferences.Rows.Clear();
		}
		
		public bool SaveData(string Path)
		{
			// Uses the file name from the global app settings.
			return SaveData(Path, ZEUtility.GlobalAppSettings.Path.GlobalReferencesFile);
		}

        public bool SaveData(string Path, string FileName)
        {
            try
            {
                // Path and FileName are joined by plain concatenation, so Path must already end
                // with a directory separator.
                mdsReferences.WriteXml(Path + FileName);
            }
            catch (System.Exception exc)
            {
                // Non-critical errors are logged and shown along with a file path; critical ones
                // are reported under a generic code set. Both paths return false.
                if (mobjExceptionHandler.IsCriticalException(exc) == false)
                {
                    mobjExceptionHandler.ReportTheException(exc, ClassCode, "100070", "100070", "000000", "000000",
                                                            lorsaTecExceptionHandler.ReportMode.WriteLogAndShowMessage, true,
                                                            Path + ZEUtility.GlobalAppSettings.Path.ReferencesFile);
                }
                else
                {
                    mobjExceptionHandler.ReportTheException(exc, ClassCode, "101010", "101010", "101010", "101010",
                                                            lorsaTecExceptionHandler.ReportMode.WriteLogAndShowMessage, true);
                }
                return false;
            }
            return true;
        }

		public bool ReadData(string Path)
		{
			return ReadData(Path, ZEUtility.GlobalAppSettings.Path.GlobalReferencesFile);
		}

        public bool ReadData(string Path, string FileName)
        {
            try
            {
                // Rows are cleared before reading, so a failed read can leave the list empty or
                // only partly filled. ReadXml then adds the file's rows to the existing columns.
                mdsReferences.Tables[0].Rows.Clear();
                mdsReferences.ReadXml(Path + FileName);
            }
            catch (System.Exception exc)
            {
                if (mobjExceptionHandler.IsCriticalException(exc) == false)
                {
                    mobjExceptionHandler.ReportTheException(exc, ClassCode, "100060", "100060", "000000", "000000",
                                                            lorsaTecExceptionHandler.ReportMode.WriteLogAndShowMessage, true,
                                                            Path + ZEUtility.GlobalAppSettings.Path.ReferencesFile);
                }
                else
                {
                    mobjExceptionHandler.ReportTheException(exc, ClassCode, "101010", "101010", "101010", "101010",
                                                            lorsaTecExceptionHandler.ReportMode.WriteLogAndShowMessage, true);
                }
                return false;
            }
            return true;
        }

        private static string EscapeFilterValue(string Value)
        {
            // A null name becomes an empty filter value, which matches no row because Add never
            // stores a blank name.
            if (Value == null)
            {
                return "";
            }
            return Value.Replace("'", "''");
        }

		//Properties
		public int Count
		{
			get
			{
				return mtblReferences.Rows.Count;
			}
		}

        public DataRowCollection Items
        {
            get
            {
                // Returns the live row collection, so rows added or edited through it skip Add's
                // name checks.
                return mtblReferences.Rows;
            }
        }

        public int ReferenceType
        {
            get
            {
                return mintReferenceType;
            }
            set
            {
                mintReferenceType = value;
            }
        }
	}
}
