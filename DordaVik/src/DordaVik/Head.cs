/*
 * Builds one head's data as six tables: a head table keyed by a string ID, a software-version
 * table, and four parameter tables that share one layout from NewParameterTable. Each child table
 * links to the head through a named relation on its ID column. Only the SW relation carries
 * constraints, so an SW row needs a matching head row, while parameter rows may carry any ID. The
 * nested typed tables override row creation so their rows come out typed, which the casts in their
 * indexer and Add methods depend on.
 */
using System;
using System.Data;

namespace DordaVik
{
    /// <summary>
    /// Flash contents of one head for the device details dialog: the head (MeasuringHead), the
    /// software versions it was read with (SW, child of MeasuringHead), and the parameter rows of
    /// the device block and of angles 1 to 3, each row holding name, value and access flag.
    /// Written and read as XML (HeadFlashDefaults.xml has this layout).
    /// </summary>
    public class Head : DataSet
    {
        private MeasuringHeadDataTable mtblMeasuringHead;
        private SWDataTable mtblSW;
        private DataTable mtblDevice;
        private DataTable mtblA1;
        private DataTable mtblA2;
        private DataTable mtblA3;

        public Head()
        {
            DataSetName = "Head";
            mtblMeasuringHead = new MeasuringHeadDataTable();
            mtblSW = new SWDataTable();
            // The four parameter tables differ only in name, which the XML also uses as their
            // element name.
            mtblDevice = NewParameterTable("Device");
            mtblA1 = NewParameterTable("A1");
            mtblA2 = NewParameterTable("A2");
            mtblA3 = NewParameterTable("A3");
            Tables.Add(mtblMeasuringHead);
            Tables.Add(mtblSW);
            Tables.Add(mtblDevice);
            Tables.Add(mtblA1);
            Tables.Add(mtblA2);
            Tables.Add(mtblA3);
            // The device report shows the head with its bands in this order: device, A1 to A3, software.
            Relations.Add("MeasuringHead_Device", mtblMeasuringHead.Columns["ID"], mtblDevice.Columns["ID"], false);
            // Passing false adds the relation without constraints, as for Device, so a parameter
            // row whose ID matches no head row is still accepted.
            Relations.Add("MeasuringHead_A1", mtblMeasuringHead.Columns["ID"], mtblA1.Columns["ID"], false);
            Relations.Add("MeasuringHead_A2", mtblMeasuringHead.Columns["ID"], mtblA2.Columns["ID"], false);
            Relations.Add("MeasuringHead_A3", mtblMeasuringHead.Columns["ID"], mtblA3.Columns["ID"], false);
            // This overload also creates a foreign-key constraint. With constraints enforced,
            // adding an SW row whose MeasuringHead_ID matches no head row throws, so the head row
            // must be added first.
            Relations.Add("MeasuringHead_SW", mtblMeasuringHead.Columns["ID"], mtblSW.Columns["MeasuringHead_ID"]);
        }

        public MeasuringHeadDataTable MeasuringHead { get { return mtblMeasuringHead; } }
        public SWDataTable SW { get { return mtblSW; } }
        public DataTable Device { get { return mtblDevice; } }
        public DataTable A1 { get { return mtblA1; } }
        public DataTable A2 { get { return mtblA2; } }
        public DataTable A3 { get { return mtblA3; } }

        private static DataTable NewParameterTable(string name)
        {
            DataTable table = new DataTable(name);
            table.Columns.Add("Name", typeof(string));
            table.Columns.Add("Value", typeof(string));
            table.Columns.Add("Access", typeof(string));
            // rows are added with name, value and access only; they belong to the one head (ID 1)
            table.Columns.Add("ID", typeof(string)).DefaultValue = "1";
            return table;
        }

        public class MeasuringHeadDataTable : DataTable
        {
            public MeasuringHeadDataTable() : base("MeasuringHead")
            {
                Columns.Add("ID", typeof(string));
                // The primary key makes ID unique and non-null, so a second AddMeasuringHeadRow
                // with an ID already present throws ConstraintException.
                PrimaryKey = new DataColumn[] { Columns["ID"] };
            }

            public MeasuringHeadRow this[int index] { get { return (MeasuringHeadRow)Rows[index]; } }

            public MeasuringHeadRow AddMeasuringHeadRow(string ID)
            {
                MeasuringHeadRow row = (MeasuringHeadRow)NewRow();
                row["ID"] = ID;
                Rows.Add(row);
                return row;
            }

            /// <summary>
            /// Together these overrides make every row this table creates a MeasuringHeadRow, so
            /// the casts in the indexer and in AddMeasuringHeadRow succeed.
            /// </summary>
            protected override Type GetRowType() { return typeof(MeasuringHeadRow); }
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new MeasuringHeadRow(builder); }
        }

        public class MeasuringHeadRow : DataRow
        {
            internal MeasuringHeadRow(DataRowBuilder builder) : base(builder) { }
            /// <summary>
            /// Reading ID from a row whose ID is DBNull throws InvalidCastException. Rows held in
            /// the table always have an ID because of the primary key.
            /// </summary>
            public string ID { get { return (string)this["ID"]; } set { this["ID"] = value; } }
        }

        public class SWDataTable : DataTable
        {
            public SWDataTable() : base("SW")
            {
                Columns.Add("Name", typeof(string));
                Columns.Add("Version", typeof(string));
                Columns.Add("MeasuringHead_ID", typeof(string));
                Columns.Add("ID", typeof(string));
            }

            public SWRow AddSWRow(string Name, string Version, MeasuringHeadRow parentMeasuringHeadRowByMeasuringHead_SW)
            {
                SWRow row = (SWRow)NewRow();
                // ItemArray fills columns in order, so Name, Version and the parent's ID go to the
                // first three columns and the fourth, ID, stays DBNull. A null parent row throws
                // NullReferenceException here.
                row.ItemArray = new object[] { Name, Version, parentMeasuringHeadRowByMeasuringHead_SW.ID };
                Rows.Add(row);
                return row;
            }

            protected override Type GetRowType() { return typeof(SWRow); }
            /// <summary>
            /// As in MeasuringHeadDataTable, this makes NewRow return an SWRow, so the cast in
            /// AddSWRow holds.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new SWRow(builder); }
        }

        public class SWRow : DataRow
        {
            internal SWRow(DataRowBuilder builder) : base(builder) { }
        }
    }
}
