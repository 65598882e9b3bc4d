/*
 * Builds a typed DataSet by hand with five tables: groups with per-angle statistics, sequences
 * under each group, measurements under each sequence, a row of angle names and a table of image
 * bytes. The constructor creates and registers the tables and links them with two relations, so
 * parent rows must be added before their children. Each nested table class defines its columns in
 * a fixed order, which its Add...Row method fills by position through ItemArray. Each table also
 * overrides the row factory, so rows come back as the matching typed row class.
 */
using System;
using System.Data;

namespace DordaVik
{
    /// <summary>
    /// Report data of one measurement file: groups, their sequences and the measurements of each
    /// sequence, the angle names of the head and the report images. Relations: GroupSequence
    /// (Group.ID - Sequence.GroupID) and SeqMeasRelationSeqID (Sequence.ID -
    /// MeasurementInfo.SequenceID).
    /// </summary>
    public class ReportData : DataSet
    {
        /// <summary>
        /// Each table is created once in the constructor and exposed through a read-only property;
        /// callers add rows through the table objects.
        /// </summary>
        private GroupDataTable mtblGroup;
        private SequenceDataTable mtblSequence;
        private MeasurementInfoDataTable mtblMeasurementInfo;
        private HeadInfoDataTable mtblHeadInfo;
        private ImagesDataTable mtblImages;

        public ReportData()
        {
            DataSetName = "ReportData";
            mtblGroup = new GroupDataTable();
            mtblSequence = new SequenceDataTable();
            mtblMeasurementInfo = new MeasurementInfoDataTable();
            mtblHeadInfo = new HeadInfoDataTable();
            mtblImages = new ImagesDataTable();
            Tables.Add(mtblGroup);
            Tables.Add(mtblSequence);
            Tables.Add(mtblMeasurementInfo);
            Tables.Add(mtblHeadInfo);
            Tables.Add(mtblImages);
            // By default this also creates a foreign key constraint. A Sequence row's GroupID must
            // then match an existing Group ID, or be null, when added, and deleting a group
            // cascades to its sequences.
            Relations.Add("GroupSequence", mtblGroup.Columns["ID"], mtblSequence.Columns["GroupID"]);
            // Same rule one level down: a measurement's SequenceID must name a sequence already in
            // the table.
            Relations.Add("SeqMeasRelationSeqID", mtblSequence.Columns["ID"], mtblMeasurementInfo.Columns["SequenceID"]);
        }

        public GroupDataTable Group { get { return mtblGroup; } }
        public SequenceDataTable Sequence { get { return mtblSequence; } }
        public MeasurementInfoDataTable MeasurementInfo { get { return mtblMeasurementInfo; } }
        public HeadInfoDataTable HeadInfo { get { return mtblHeadInfo; } }
        public ImagesDataTable Images { get { return mtblImages; } }

        /// <summary>
        /// Adds the statistics columns of angles 1 to 3, as counted by Add...Row.
        /// </summary>
        private static void AddStatisticsColumns(DataTable table)
        {
            // Appends 15 columns, angle by angle: A1MeasurementsCount, A1Average, A1Min, A1Max,
            // A1StdDeviation, then the same five for A2 and A3. The item arrays in AddGroupRow and
            // AddSequenceRow list their values in exactly this order.
            for (int i = 1; i <= 3; i++)
            {
                // Counts are uint, so a negative count cannot be stored.
                table.Columns.Add("A" + i + "MeasurementsCount", typeof(uint));
                table.Columns.Add("A" + i + "Average", typeof(double));
                table.Columns.Add("A" + i + "Min", typeof(double));
                table.Columns.Add("A" + i + "Max", typeof(double));
                table.Columns.Add("A" + i + "StdDeviation", typeof(double));
            }
        }

        public class GroupDataTable : DataTable
        {
            public GroupDataTable() : base("Group")
            {
                Columns.Add("ID", typeof(string));
                Columns.Add("Manufacturer", typeof(string));
                Columns.Add("SerialID", typeof(string));
                Columns.Add("Customer", typeof(string));
                Columns.Add("DeviceName", typeof(string));
                Columns.Add("FriendlyName", typeof(string));
                // In Group the statistics take columns 6 to 20, between FriendlyName (5) and
                // LicenceCode (21).
                AddStatisticsColumns(this);
                Columns.Add("LicenceCode", typeof(string));
                // Hidden in the report dialog's grid (GridSetGroupCols); AddGroupRow leaves it empty.
                Columns.Add("ProjectName", typeof(string));
                // ID is the key, so a second group with the same ID, or a null ID, makes Rows.Add
                // throw, and Rows.Find can look groups up by ID.
                PrimaryKey = new DataColumn[] { Columns["ID"] };
            }

            /// <summary>
            /// Indexes Rows in insertion order; an index outside the row count throws.
            /// </summary>
            public GroupRow this[int index] { get { return (GroupRow)Rows[index]; } }

            /// <summary>
            /// The array holds 22 values for the 23 columns, so ItemArray fills columns 0 to 21 and
            /// the last column keeps its default.
            /// </summary>
            public GroupRow AddGroupRow(string ID, string Manufacturer, string SerialID, string Customer, string DeviceName, string FriendlyName,
                uint A1MeasurementsCount, double A1Average, double A1Min, double A1Max, double A1StdDeviation,
                uint A2MeasurementsCount, double A2Average, double A2Min, double A2Max, double A2StdDeviation,
                uint A3MeasurementsCount, double A3Average, double A3Min, double A3Max, double A3StdDeviation,
                string LicenceCode)
            {
                GroupRow row = (GroupRow)NewRow();
                row.ItemArray = new object[] { ID, Manufacturer, SerialID, Customer, DeviceName, FriendlyName,
                    A1MeasurementsCount, A1Average, A1Min, A1Max, A1StdDeviation,
                    A2MeasurementsCount, A2Average, A2Min, A2Max, A2StdDeviation,
                    A3MeasurementsCount, A3Average, A3Min, A3Max, A3StdDeviation, LicenceCode };
                Rows.Add(row);
                return row;
            }

            /// <summary>
            /// Together these two overrides make NewRow return GroupRow instances, which the casts
            /// in the indexer and in AddGroupRow rely on.
            /// </summary>
            protected override Type GetRowType() { return typeof(GroupRow); }
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new GroupRow(builder); }
        }

        public class GroupRow : DataRow
        {
            internal GroupRow(DataRowBuilder builder) : base(builder) { }
            /// <summary>
            /// The cast throws if ID holds DBNull.
            /// </summary>
            public string ID { get { return (string)this["ID"]; } set { this["ID"] = value; } }
        }

        public class SequenceDataTable : DataTable
        {
            public SequenceDataTable() : base("Sequence")
            {
                Columns.Add("ID", typeof(string));
                Columns.Add("GroupID", typeof(string));
                Columns.Add("Name", typeof(string));
                AddStatisticsColumns(this);
                PrimaryKey = new DataColumn[] { Columns["ID"] };
            }

            public SequenceRow this[int index] { get { return (SequenceRow)Rows[index]; } }

            public SequenceRow AddSequenceRow(string ID, GroupRow parentGroupRowByGroupSequence, string Name,
                uint A1MeasurementsCount, double A1Average, double A1Min, double A1Max, double A1StdDeviation,
                uint A2MeasurementsCount, double A2Average, double A2Min, double A2Max, double A2StdDeviation,
                uint A3MeasurementsCount, double A3Average, double A3Min, double A3Max, double A3StdDeviation)
            {
                SequenceRow row = (SequenceRow)NewRow();
                // The parent's ID is copied into GroupID, so the group must already be in its
                // table for the relation check to pass. A null parent throws before any row is
                // added.
                row.ItemArray = new object[] { ID, parentGroupRowByGroupSequence.ID, Name,
                    A1MeasurementsCount, A1Average, A1Min, A1Max, A1StdDeviation,
                    A2MeasurementsCount, A2Average, A2Min, A2Max, A2StdDeviation,
                    A3MeasurementsCount, A3Average, A3Min, A3Max, A3StdDeviation };
                // Rows.Add enforces both the primary key and the GroupSequence constraint.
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
                // Dates and times are kept as strings in whatever format the caller supplies.
                Columns.Add("DateStmp", typeof(string));
                Columns.Add("TimeStmp", typeof(string));
                Columns.Add("Grp", typeof(string));
                Columns.Add("SampleName", typeof(string));
                Columns.Add("Remark", typeof(string));
                // Five columns per angle, so angle n's value is at column 5 + 5*(n-1): A1Value at
                // 5, A2Value at 10, A3Value at 15. A3Standard ends at 19, followed by GrpSeed at
                // 20.
                for (int i = 1; i <= 3; i++)
                {
                    Columns.Add("A" + i + "Value", typeof(double));
                    Columns.Add("A" + i + "UpperRange", typeof(double));
                    Columns.Add("A" + i + "MidRange", typeof(double));
                    Columns.Add("A" + i + "LowerRange", typeof(double));
                    Columns.Add("A" + i + "Standard", typeof(string));
                }
                Columns.Add("GrpSeed", typeof(int));
                Columns.Add("SequenceID", typeof(string));
                // No primary key is set on ID, so duplicate IDs are accepted.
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
                // The 23 values fill all 23 columns in order. A SequenceID that matches no
                // Sequence row makes Rows.Add throw.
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

        public class HeadInfoDataTable : DataTable
        {
            public HeadInfoDataTable() : base("HeadInfo")
            {
                // Holds the names for angles 1 to 3, in the same order as the A1 to A3 prefixes in
                // the other tables.
                Columns.Add("Angle1", typeof(string));
                Columns.Add("Angle2", typeof(string));
                Columns.Add("Angle3", typeof(string));
            }

            public HeadInfoRow AddHeadInfoRow(string Angle1, string Angle2, string Angle3)
            {
                HeadInfoRow row = (HeadInfoRow)NewRow();
                row.ItemArray = new object[] { Angle1, Angle2, Angle3 };
                Rows.Add(row);
                return row;
            }

            protected override Type GetRowType() { return typeof(HeadInfoRow); }
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new HeadInfoRow(builder); }
        }

        public class HeadInfoRow : DataRow
        {
            internal HeadInfoRow(DataRowBuilder builder) : base(builder) { }
        }

        public class ImagesDataTable : DataTable
        {
            public ImagesDataTable() : base("Images")
            {
                // Stores raw bytes; turning them into a picture is left to whoever reads the row.
                Columns.Add("Image", typeof(byte[]));
            }

            /// <summary>
            /// Unlike the other tables, rows are created and added in two steps, so the caller can
            /// set Image in between. A row never passed to AddImagesRow does not become part of the
            /// table.
            /// </summary>
            public ImagesRow NewImagesRow()
            {
                return (ImagesRow)NewRow();
            }

            public void AddImagesRow(ImagesRow row)
            {
                Rows.Add(row);
            }

            protected override Type GetRowType() { return typeof(ImagesRow); }
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new ImagesRow(builder); }
        }

        public class ImagesRow : DataRow
        {
            internal ImagesRow(DataRowBuilder builder) : base(builder) { }
        }
    }
}
