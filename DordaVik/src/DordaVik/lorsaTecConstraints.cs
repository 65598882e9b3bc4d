/*
 * Keeps a table of column constraints read from an XML file into a DataSet and tells which columns
 * may be shown and in what order. LoadData must run first, since the other methods read Tables[0]
 * and SaveData writes back to the file it was given. SetColumnOrderArray stores a list of column
 * names and renumbers ColOrder from it. The culture and exception handler are taken from ZEUtility
 * at construction, so those must be set up before.
 */
using System;
using System.Data;
using System.Windows.Forms;


namespace DordaVik
{
      public class lorsaTecConstraints 
    {
        private const string ClassCode = "002";

        private lorsaTecCulture m_cCulture = ZEUtility.GlobalCulture;
        private DataSet m_dsConstr = new DataSet("dbConstraints");
        lorsaTecExceptionHandler mobjExceptionHandler;

        private string m_stFile;
        public string [] m_ColumnArray;

        public lorsaTecConstraints()
        {
            mobjExceptionHandler = ZEUtility.GlobalExceptionHandler;
        }        

        public void LoadData(string file)
        {
            m_stFile = file;
            try
            {
                m_dsConstr.ReadXml(file);
            }
            catch (Exception exc)
            {
                // Critical exceptions use the 101010 texts, all others the 100020 and 100010
                // texts; both modes write the log and show a message.
                if (!mobjExceptionHandler.IsCriticalException(exc))
                {
                    //Error %1 reading service constraints from file %2.
                    mobjExceptionHandler.ReportTheException(
                        exc, ClassCode,
                        "100020", //InformationText
                        "100020", //IconText
                        "000000", //CaptionText
                        "100010", //ExceptionMessageText
                        lorsaTecExceptionHandler.ReportMode.WriteLogAndShowMessage, true);
                }
                else
                {
                    //Unhandled Critical Exception %1 occured at %2 %3. The application will end.
                    mobjExceptionHandler.ReportTheException(
                        exc, ClassCode,
                        "101010", //InformationText
                        "101010", //IconText
                        "101010", //CaptionText
                        "101010", //ExceptionMessageText
                        lorsaTecExceptionHandler.ReportMode.WriteLogAndShowMessage, true);
                }
            }

            // Rows count only when CanShow and IsVisible both hold the string '1', sorted by
            // ColOrder.
            DataView dvView = new DataView(m_dsConstr.Tables[0], "CanShow = '1' AND IsVisible = '1'", "ColOrder", DataViewRowState.CurrentRows);

            int n = dvView.Count;

            string[] columns = new string[Math.Max(n - 1, 0)];
            for (int i = 1; i < n; i++)
            {
		        foreach(DataRow drRow in m_dsConstr.Tables[0].Rows)
		        {
			        if (drRow["ColOrder"].ToString() == i.ToString() )
			        {
				        columns[i-1] = drRow["StringName"].ToString();
				        break;
			        }
		        }
            }
        }

        /// <summary>
        /// Returns a new view on each call with the same filter and sort as LoadData; it reads the
        /// live table, so later ColOrder changes show in it.
        /// </summary>
        public DataView GetVisibleRows()
        {
            DataView dvView = new DataView(m_dsConstr.Tables[0], "CanShow = '1' AND IsVisible = '1'", "ColOrder", DataViewRowState.CurrentRows);
            return dvView;

        }

        public void SaveData()
        {
            m_dsConstr.WriteXml(m_stFile);
        }

        private int GetOrder(string name)
        {
            // Single quotes are doubled so the name stays a literal in the Select filter; a name
            // with no row makes rows[0] throw, and the value is read by position 5 in the row.
            DataRow[] rows = m_dsConstr.Tables[0].Select("StringName = '" + (name ?? string.Empty).Replace("'", "''") + "'");
            string lol = rows[0].ItemArray[5].ToString();
            return Convert.ToInt32(lol);
        }

        /// <summary>
        /// True only when positions 3 and 4 of the first matching row both hold the string '1'; an
        /// unknown name throws.
        /// </summary>
        public bool GetVisibility(string name)
        {
            DataRow[] rows = m_dsConstr.Tables[0].Select("StringName = '" + (name ?? string.Empty).Replace("'", "''") + "'");
            bool IsVisible;
            bool CanShow;
            if (rows[0].ItemArray[3].ToString() == "1")
            {
                IsVisible = true;
            }
            else
            {
                IsVisible = false;
            }

            if (rows[0].ItemArray[4].ToString() == "1")
            {
                CanShow = true;
            }
            else
            {
                CanShow = false;
            }
            if (IsVisible)
            {
                if (CanShow)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Matches on the first column and updates every row with that value; nothing is written
        /// until SaveData.
        /// </summary>
        public void SetOrder(string name, int ord)
        {
            foreach (DataRow dRow in m_dsConstr.Tables[0].Rows)
            {
                if (dRow[0].ToString() == name)
                {
                    dRow["ColOrder"] = ord; 
                }
            }
        }


        public void ColumnsForMList(System.Windows.Forms.ListView lv)
        {

        }

        /// <summary>
        /// Throws if no array was ever set. Every ColOrder is reset to 0 and saved, then rows whose
        /// first column equals each array name get 1, 2, 3 in array order; names not in the table
        /// take no number and unlisted rows stay 0. For example {B, A} gives B order 1 and A order
        /// 2.
        /// </summary>
        public void SetColumnSort()
        {
            if (m_ColumnArray.Length == 0)
            {
                return;
            }
            int n = 1;
            ResetOrder();
            SaveData();

            DataRow drowd;
            DataTable dtb = m_dsConstr.Tables[0].Clone();

            foreach(string str in m_ColumnArray)
            {
	            foreach(DataRow drRow in m_dsConstr.Tables[0].Rows)
	            {
                    if (drRow[0].ToString() == str)
		            {
			            drRow["ColOrder"] = n;

                        drowd = dtb.NewRow();
                        drowd.ItemArray = drRow.ItemArray;
                        dtb.Rows.Add(drowd);


                        n++;
		            }
	            }
            }
            SaveData();
        }

        public void SetColumnOrderArray(string[] col_array)
        {
            m_ColumnArray = col_array;
            SetColumnSort();
        }

        public void ResetOrder()
        {
            foreach (DataRow dRow in m_dsConstr.Tables[0].Rows)
            {
                dRow["ColOrder"] = 0;
            }
        }

        /// <summary>
        /// Exposes the live DataSet, so changes made through it are written by the next SaveData.
        /// </summary>
        public DataSet dsConstr
        {
            get
            {
                return m_dsConstr;
            }
        }
    }
}
