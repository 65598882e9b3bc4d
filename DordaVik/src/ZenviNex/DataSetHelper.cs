using System;
using System.Data;

namespace ZenviNex
{
    /// <summary>
    /// DataTable helpers for the measurement file.
    /// </summary>
    public class DataSetHelper
    {
        public DataSetHelper()
        {
        }

        public DataTable SelectDistinct(string TableName, DataTable SourceTable, string FieldName)
        {
            return SelectDistinct(TableName, SourceTable, FieldName, null);
        }

        /// <summary>
        /// Returns a new table holding one column, FieldName, with each value of that column that
        /// occurs in the rows matching Filter, once and in sorted order. DBNull counts as a value.
        /// </summary>
        public DataTable SelectDistinct(string TableName, DataTable SourceTable, string FieldName, string Filter)
        {
            DataTable dt = new DataTable(TableName);
            dt.Columns.Add(FieldName, SourceTable.Columns[FieldName].DataType);

            object LastValue = null;
            bool First = true;
            foreach (DataRow dr in SourceTable.Select(Filter, FieldName))
            {
                if (First || !ColumnEqual(LastValue, dr[FieldName]))
                {
                    LastValue = dr[FieldName];
                    First = false;
                    dt.Rows.Add(new object[] { LastValue });
                }
            }
            return dt;
        }

        private bool ColumnEqual(object A, object B)
        {
            if (A == DBNull.Value && B == DBNull.Value)
                return true;
            if (A == DBNull.Value || B == DBNull.Value)
                return false;
            return A.Equals(B);
        }
    }
}
