/*
 * Builds a typed DataSet of three string-keyed tables, Group, Sequence and MeasurementInfo, linked
 * parent to child by two relations, so an export can walk from a group to its sequences and from a
 * sequence to its measurements. Group and Sequence get their columns from one shared helper. The
 * helper lays out the key columns, then five statistics columns for each of three angles, then any
 * trailing columns, all typed as text and keyed on ID. MeasurementInfo builds its own columns and
 * keeps the angle values as numbers. Each table's Add...Row method fills a new row by position
 * through ItemArray, so its argument order must match the column order exactly.
 */
using System;
using System.Data;

namespace DordaVik
{
    /// <summary>
    /// Report data for the Excel export: groups, their sequences and the measurements of each
    /// sequence, with the statistics as text. Relations: GroupSequence (Group.ID -
    /// Sequence.GroupID) and SequenceMeasurement (Sequence.ID - MeasurementInfo.SequenceID).
    /// </summary>
    public class ReportDataExcel : DataSet
    {
        /// <summary>
        /// Each table is created once in the constructor, and the properties below expose these
        /// same instances that are registered in Tables. A row added through either path is
        /// therefore the same row.
        /// </summary>
        private GroupDataTable mtblGroup;
        private SequenceDataTable mtblSequence;
        private MeasurementInfoDataTable mtblMeasurementInfo;

        public ReportDataExcel()
        {
            DataSetName = "ReportDataExcel";
            mtblGroup = new GroupDataTable();
            mtblSequence = new SequenceDataTable();
            mtblMeasurementInfo = new MeasurementInfoDataTable();
            // All three tables must be in this DataSet before the relations are created, because
            // Relations.Add throws when the parent and child columns don't belong to tables of the
            // same DataSet.
            Tables.Add(mtblGroup);
            Tables.Add(mtblSequence);
            Tables.Add(mtblMeasurementInfo);
            // By default, creating a relation also adds a unique constraint on the parent column
            // and a foreign-key constraint on the child column. While constraints are enforced, a
            // Sequence row whose GroupID has no matching Group ID is rejected, so groups must be
            // added before their sequences.
            Relations.Add("GroupSequence", mtblGroup.Columns["ID"], mtblSequence.Columns["GroupID"]);
            // The same rule applies one level down: a MeasurementInfo row needs a Sequence row
            // with that ID, so sequences are added before their measurements.
            Relations.Add("SequenceMeasurement", mtblSequence.Columns["ID"], mtblMeasurementInfo.Columns["SequenceID"]);
        }

        public GroupDataTable Group { get { return mtblGroup; } }
        public SequenceDataTable Sequence { get { return mtblSequence; } }
        public MeasurementInfoDataTable MeasurementInfo { get { return mtblMeasurementInfo; } }

        /// <summary>
        /// Five statistics per angle over three angles gives fifteen columns, from
        /// A1MeasurementsCount to A3StdDeviation. This is why AddGroupRow and AddSequenceRow each
        /// take fifteen statistics arguments in exactly this order.
        /// </summary>
        private static readonly string[] StatisticsColumns = new string[] { "MeasurementsCount", "Average", "Min", "Max", "StdDeviation" };

        /// <summary>
        /// Adds the key columns, then the statistics columns of angles 1 to 3, then the extra
        /// columns, all as text, and fills a new row from values in that order.
        /// </summary>
        private static void AddColumns(DataTable table, string[] first, string[] last)
        {
            // The column order is the contract for every ItemArray below. Key columns come first,
            // so for Group positions 0 to 5 are keys, 6 to 20 are statistics and 21 to 23 are
            // descriptions, 24 columns in all.
            foreach (string name in first)
                table.Columns.Add(name, typeof(string));
            // The angle loop is outer and the statistic loop inner, so all five A1 columns come
            // before any A2 column: A1MeasurementsCount, A1Average, A1Min, A1Max, A1StdDeviation,
            // then A2MeasurementsCount, and so on.
            for (int i = 1; i <= 3; i++)
                foreach (string name in StatisticsColumns)
                    table.Columns.Add("A" + i + name, typeof(string));
            foreach (string name in last)
                table.Columns.Add(name, typeof(string));
            // Every caller must include a column named ID among the key columns. Making it the
            // primary key also makes it unique and non-null, so adding a second row with an
            // existing ID, or with a null ID, throws.
            table.PrimaryKey = new DataColumn[] { table.Columns["ID"] };
        }

        public class GroupDataTable : DataTable
        {
            public GroupDataTable() : base("Group")
            {
                // Group's layout: six key columns, the fifteen statistics columns, then one
                // description column per angle.
                AddColumns(this, new string[] { "ID", "Manufacturer", "SerialID", "Customer", "DeviceName", "FriendlyName" },
                    new string[] { "A1Description", "A2Description", "A3Description" });
            }

            /// <summary>
            /// The cast always holds because GetRowType and NewRowFromBuilder below make every row
            /// of this table a GroupRow.
            /// </summary>
            public GroupRow this[int index] { get { return (GroupRow)Rows[index]; } }

            public GroupRow AddGroupRow(string ID, string Manufacturer, string SerialID, string Customer, string DeviceName, string FriendlyName,
                string A1MeasurementsCount, string A1Average, string A1Min, string A1Max, string A1StdDeviation,
                string A2MeasurementsCount, string A2Average, string A2Min, string A2Max, string A2StdDeviation,
                string A3MeasurementsCount, string A3Average, string A3Min, string A3Max, string A3StdDeviation,
                string A1Description, string A2Description, string A3Description)
            {
                // NewRow goes through the NewRowFromBuilder override, which is what lets this cast
                // to GroupRow succeed.
                GroupRow row = (GroupRow)NewRow();
                // Values map by position onto the columns created by AddColumns. Every column is
                // text, so swapping two arguments raises no error and stores the values under the
                // wrong headers.
                row.ItemArray = new object[] { ID, Manufacturer, SerialID, Customer, DeviceName, FriendlyName,
                    A1MeasurementsCount, A1Average, A1Min, A1Max, A1StdDeviation,
                    A2MeasurementsCount, A2Average, A2Min, A2Max, A2StdDeviation,
                    A3MeasurementsCount, A3Average, A3Min, A3Max, A3StdDeviation,
                    A1Description, A2Description, A3Description };
                // Rows.Add runs the primary-key check, so a duplicate ID throws here and the row
                // is not kept.
                Rows.Add(row);
                return row;
            }

            protected override Type GetRowType() { return typeof(GroupRow); }
            /// <summary>
            /// Both overrides are needed for NewRow to create typed rows; without them the casts in
            /// the indexer and in AddGroupRow would fail.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new GroupRow(builder); }
        }

        public class GroupRow : DataRow
        {
            internal GroupRow(DataRowBuilder builder) : base(builder) { }
            /// <summary>
            /// The getter casts the stored object to string. This works because the primary key
            /// disallows null IDs.
            /// </summary>
            public string ID { get { return (string)this["ID"]; } set { this["ID"] = value; } }
        }

        public class SequenceDataTable : DataTable
        {
            public SequenceDataTable() : base("Sequence")
            {
                // Sequence has three key columns and no trailing ones, so its layout is 3 + 15 =
                // 18 columns.
                AddColumns(this, new string[] { "ID", "GroupID", "Name" }, new string[0]);
            }

            public SequenceRow this[int index] { get { return (SequenceRow)Rows[index]; } }

            public SequenceRow AddSequenceRow(string ID, GroupRow parentGroupRowByGroupSequence, string Name,
                string A1MeasurementsCount, string A1Average, string A1Min, string A1Max, string A1StdDeviation,
                string A2MeasurementsCount, string A2Average, string A2Min, string A2Max, string A2StdDeviation,
                string A3MeasurementsCount, string A3Average, string A3Min, string A3Max, string A3StdDeviation)
            {
                SequenceRow row = (SequenceRow)NewRow();
                // The group id is read from the parent row, not passed as text, so the parent row
                // must be non-null. The GroupSequence relation then checks that this ID exists in
                // the Group table.
                row.ItemArray = new object[] { ID, parentGroupRowByGroupSequence.ID, Name,
                    A1MeasurementsCount, A1Average, A1Min, A1Max, A1StdDeviation,
                    A2MeasurementsCount, A2Average, A2Min, A2Max, A2StdDeviation,
                    A3MeasurementsCount, A3Average, A3Min, A3Max, A3StdDeviation };
                // This add runs both the ID key check and the foreign-key check against Group.
                Rows.Add(row);
                return row;
            }

            protected override Type GetRowType() { return typeof(SequenceRow); }
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new SequenceRow(builder); }
        }

        public class SequenceRow : DataRow
        {
            internal SequenceRow(DataRowBuilder builder) : base(builder) { }
            public string ID { get { return (string)this["ID"]; } set { this["ID"] = value; } }
        }

        public class MeasurementInfoDataTable : DataTable
        {
            public MeasurementInfoDataTable() : base("MeasurementInfo")
            {
                // This table builds its own columns: five text header columns, five columns per
                // angle, then GrpSeed, SequenceID and ID, 23 in all. It sets no primary key, so
                // duplicate IDs are accepted.
                Columns.Add("DateStmp", typeof(string));
                Columns.Add("TimeStmp", typeof(string));
                Columns.Add("Grp", typeof(string));
                Columns.Add("SampleName", typeof(string));
                Columns.Add("Remark", typeof(string));
                for (int i = 1; i <= 3; i++)
                {
                    // Value and the three range columns are typed double, so readings keep their
                    // numeric type here, while the statistics in the other two tables are text.
                    Columns.Add("A" + i + "Value", typeof(double));
                    Columns.Add("A" + i + "UpperRange", typeof(double));
                    Columns.Add("A" + i + "MidRange", typeof(double));
                    Columns.Add("A" + i + "LowerRange", typeof(double));
                    Columns.Add("A" + i + "Standard", typeof(string));
                }
                Columns.Add("GrpSeed", typeof(int));
                // SequenceID is the child column of the SequenceMeasurement relation, so a
                // non-null value must exist as a Sequence ID.
                Columns.Add("SequenceID", typeof(string));
                Columns.Add("ID", typeof(string));
            }

            public MeasurementInfoRow this[int index] { get { return (MeasurementInfoRow)Rows[index]; } }

            public MeasurementInfoRow AddMeasurementInfoRow(string DateStmp, string TimeStmp, string Grp, string SampleName, string Remark,
                double A1Value, double A1UpperRange, double A1MidRange, double A1LowerRange, string A1Standard,
                double A2Value, double A2UpperRange, double A2MidRange, double A2LowerRange, string A2Standard,
                double A3Value, double A3UpperRange, double A3MidRange, double A3LowerRange, string A3Standard,
                int GrpSeed, string SequenceID, string ID)
            {
                MeasurementInfoRow row = (MeasurementInfoRow)NewRow();
                // The values are again positional and must follow the creation order above,
                // including the per-angle block of value, upper, mid and lower range, then
                // standard.
                row.ItemArray = new object[] { DateStmp, TimeStmp, Grp, SampleName, Remark,
                    A1Value, A1UpperRange, A1MidRange, A1LowerRange, A1Standard,
                    A2Value, A2UpperRange, A2MidRange, A2LowerRange, A2Standard,
                    A3Value, A3UpperRange, A3MidRange, A3LowerRange, A3Standard,
                    GrpSeed, SequenceID, ID };
                Rows.Add(row);
                return row;
            }

            protected override Type GetRowType() { return typeof(MeasurementInfoRow); }
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new MeasurementInfoRow(builder); }
        }

        public class MeasurementInfoRow : DataRow
        {
            internal MeasurementInfoRow(DataRowBuilder builder) : base(builder) { }
        }
    }
}
