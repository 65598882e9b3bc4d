/*
 * Wraps one measurement file opened through OLE DB and keeps its tblMeasurement rows in an
 * in-memory DataSet. OpenConnection has to run first: it opens the connection, builds the main
 * table, its views and a one-row statistics table, and adds the Unit column if the file lacks it.
 * Callers then load rows with FillDSFromDB, edit them in the DataSet and write them back with
 * UpdateDB, or go straight to the file with the direct insert and delete methods. The report
 * builders narrow the shared DataViews to a group or a group and sequence, call ComputeStatistics
 * to refresh the statistics row, and copy that row and the filtered measurements into report
 * datasets.
 */
namespace ZenviNex
{
  using System;
  using System.Collections;
  using System.Data;
  using System.Collections.Generic;
  using System.Linq;

  /// <summary>
  /// Holds one connection, one adapter and one DataSet at a time, so opening another file reuses
  /// and clears the same objects.
  /// </summary>
  public class lorsaTecDataBase
  {
    /// <summary>
    /// Passed as the class code to every ReportTheException call here, alongside the per-call
    /// codes.
    /// </summary>
    private const string ClassCode = "101";
    DataSetHelper mobjDSHelper = new DataSetHelper();
    /// <summary>
    /// Column name and unit values read by GetUnitFromGroup; cUnitGu is returned when a group's
    /// first matching row has no unit stored.
    /// </summary>
    public const string cColumnUnit = "Unit";
    public const string cUnitGu = "GU";
    public const string cUnitPercent = "%";
    /// <summary>
    /// Created by OpenConnection and used by every database call in the class; it stays open until
    /// CloseConnection.
    /// </summary>
    System.Data.OleDb.OleDbConnection mobjOleDBCon;
    /// <summary>
    /// Created in CreateAndInitMainTable with a command builder attached; FillDSFromDB and
    /// GetSerialNumbers replace its SelectCommand, and UpdateDB and InsertDirectlyIntoDB write
    /// through it.
    /// </summary>
    System.Data.OleDb.OleDbDataAdapter mobjOleDBAdapter;
    DordaVik.lorsaTecExceptionHandler mobjExceptionHandler;
    /// <summary>
    /// Tables[0] is always the filled tblMeasurement table, because the "Statistics" table is only
    /// added after it; code here indexes the measurement table by position 0.
    /// </summary>
    System.Data.DataSet mdsProjectData;
    /// <summary>
    /// All five views are bound to Tables[0]; their RowFilter values are left as the last report
    /// method set them, which also decides the branch taken in ComputeStatistics.
    /// </summary>
    System.Data.DataView mdvFilteredData;
    System.Data.DataView mdvGroupAndSequence;
    System.Data.DataView mdvA1FilteredData;
    System.Data.DataView mdvA2FilteredData;
    System.Data.DataView mdvA3FilteredData;
    /// <summary>
    /// Has exactly one row, created in CreateAndInitializeStatisticsTables and overwritten in place
    /// by every ComputeStatistics call.
    /// </summary>
    System.Data.DataTable mtblStatistics;
    System.Data.DataColumn mcGrp;
    System.Data.DataColumn mcA1Max;
    System.Data.DataColumn mcA1Min;
    System.Data.DataColumn mcA1Average;
    System.Data.DataColumn mcA1StdDev;
    System.Data.DataColumn mcA1Count;
    System.Data.DataColumn mcA2Max;
    System.Data.DataColumn mcA2Min;
    System.Data.DataColumn mcA2Average;
    System.Data.DataColumn mcA2StdDev;
    System.Data.DataColumn mcA2Count;
    System.Data.DataColumn mcA3Max;
    System.Data.DataColumn mcA3Min;
    System.Data.DataColumn mcA3Average;
    System.Data.DataColumn mcA3StdDev;
    System.Data.DataColumn mcA3Count;
    /// <summary>
    /// Only set by FillDSFromDB, so ErrorFieldIsInt16 reads false until rows have been loaded.
    /// </summary>
    bool mblnErrorFieldIsInt16;

    /// <summary>
    /// The DataSet exists from construction on, but it has no tables until OpenConnection succeeds,
    /// so other members that index Tables[0] need that call first.
    /// </summary>
    public lorsaTecDataBase()
    {
      mdsProjectData = new System.Data.DataSet("ProjectData");
      mobjExceptionHandler = DordaVik.ZEUtility.GlobalExceptionHandler;
    }

    /// <summary>
    /// Opens the connection to the measurement file and prepares the data tables
    /// </summary>
    public bool OpenConnection(string DBPath, string DBFileName, string DBType)
    {
      // Any other DBType skips all the work below and still returns true, with no connection
      // opened.
      if (DBType == "mdb")
      {
        // Clears rows in every table of the DataSet so data from a previously opened file does not
        // remain.
        mdsProjectData.Clear();
        // Plain concatenation, so DBPath must already end with a path separator; for example
        // "C:\\data\\" plus "run.mdb" gives "C:\\data\\run.mdb".
        DBPath += DBFileName;
        string ConnectionString = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + DBPath;
        // Debug setting that shows the full connection string before the connection is opened.
        if (DordaVik.ZEUtility.GlobalAppSettings.Debug.DBConnectionPopup)
        {
          System.Windows.Forms.MessageBox.Show("DB Connection String: " + ConnectionString);
        }

        try
        {
          mobjOleDBCon = new System.Data.OleDb.OleDbConnection(ConnectionString);
          mobjOleDBCon.Open();
        }
        catch (Exception ex)
        {
          // Non-critical and critical failures are reported with different code sets; in both
          // cases the method returns false and no tables are built.
          if (mobjExceptionHandler.IsCriticalException(ex) == false)
          {
            mobjExceptionHandler.ReportTheException(ex, ClassCode, "100010", "100010", "000000", "100010", DordaVik.lorsaTecExceptionHandler.ReportMode.WriteLogAndShowMessage, true);
          }
          else
          {
            mobjExceptionHandler.ReportTheException(ex, ClassCode, "101010", "101010", "101010", "101010", DordaVik.lorsaTecExceptionHandler.ReportMode.WriteLogAndShowMessage, true);
          }
          return false;
        }

        // Order matters: the statistics views are bound to Tables[0], which exists only after
        // CreateAndInitMainTable has filled it, and the Unit check needs the open connection.
        CreateAndInitMainTable();
        CreateAndInitializeStatisticsTables();
        // A false result here means the Unit column was neither found nor added, and the caller
        // gets false even though the connection remains open.
        if (!CreateMissingColumnsIfNecessary())
        {
          return false;
        }
      }
      // Reached after a successful mdb setup or for any non-mdb type.
      return true;
    }

    /// <summary>
    /// Deletes the rows with the given IDs directly from the DB
    /// </summary>
    public void RemoveDirectlyFromDB(int[] IDArray)
    {
      // With IDs 3 and 7 the loop builds "DELETE FROM tblMeasurement WHERE ID = 3 OR ID = 7"; an
      // empty array runs no command at all.
      string SQLString = "DELETE FROM tblMeasurement WHERE ";
      if (IDArray.Length > 0)
      {
        for (int i = 0; i < IDArray.Length; i++)
        {
          if (i != 0)
          {
            SQLString += " OR ";
          }
          SQLString = SQLString + "ID = " + IDArray[i].ToString();
        }

        // Any failure of the delete is swallowed, so the caller gets no sign of whether rows were
        // removed; the in-memory DataSet is not touched either way.
        try
        {
          System.Data.OleDb.OleDbCommand mDBCommand = new System.Data.OleDb.OleDbCommand(SQLString, mobjOleDBCon);
          mDBCommand.ExecuteNonQuery();
        }
        catch (Exception)
        {
        }
      }
    }

    private void CreateAndInitMainTable()
    {
      // TOP 1 loads the table's column schema plus at most one row, which is enough to set keys
      // and defaults before real data is loaded.
      string SQLString = "SELECT TOP 1 * FROM tblMeasurement";
      if (DordaVik.ZEUtility.GlobalAppSettings.Debug.DBConnectionPopup)
      {
        System.Windows.Forms.MessageBox.Show("CreateAndInitMainTable SQL String: " + SQLString);
      }

      mobjOleDBAdapter = new System.Data.OleDb.OleDbDataAdapter(SQLString, mobjOleDBCon);
      // Creates the "tblMeasurement" table in the DataSet on first fill; it becomes Tables[0].
      mobjOleDBAdapter.Fill(mdsProjectData, "tblMeasurement");

      System.Data.DataColumnCollection columns = mdsProjectData.Tables[0].Columns;
      // GetLastID returns -1 only when reading the maximum failed, and then the key,
      // auto-increment and defaults below are all skipped.
      long lastID = GetLastID();
      if (lastID == -1)
      {
        return;
      }

      // New rows get IDs following the file's highest one; with a stored maximum of 41 the first
      // added row gets 42, and an empty table (maximum 0) starts at 1.
      columns["ID"].AutoIncrementSeed = lastID + 1;
      columns["ID"].AutoIncrementStep = 1;
      columns["ID"].AutoIncrement = true;

      DataColumn[] keys = new DataColumn[1];
      keys[0] = columns["ID"];
      // With ID as primary key, a later Fill into this table merges rows by ID rather than
      // appending, which is why FillDSFromDB clears the table first.
      mdsProjectData.Tables[0].PrimaryKey = keys;

      // Defaults applied to rows created with NewRow so numeric fields start at 0 instead of
      // DBNull.
      columns["IgnoreStandard"].DefaultValue = 0;
      columns["ADCReadingCount"].DefaultValue = 0;
      columns["Error"].DefaultValue = 0;
      columns["Angles"].DefaultValue = 0;
      columns["GrpSeed"].DefaultValue = 0;
      columns["TempStmp"].DefaultValue = 0;
      columns["A1Value"].DefaultValue = 0;
      columns["A1UpperRange"].DefaultValue = 0;
      columns["A1MidRange"].DefaultValue = 0;
      columns["A1LowerRange"].DefaultValue = 0;
      columns["A1Counter"].DefaultValue = 0;
      columns["A1CalStandValue"].DefaultValue = 0;
      columns["A2Value"].DefaultValue = 0;
      columns["A2UpperRange"].DefaultValue = 0;
      columns["A2MidRange"].DefaultValue = 0;
      columns["A2LowerRange"].DefaultValue = 0;
      columns["A2Counter"].DefaultValue = 0;
      columns["A2CalStandValue"].DefaultValue = 0;
      columns["A3Value"].DefaultValue = 0;
      columns["A3UpperRange"].DefaultValue = 0;
      columns["A3MidRange"].DefaultValue = 0;
      columns["A3LowerRange"].DefaultValue = 0;
      columns["A3Counter"].DefaultValue = 0;
      columns["A3CalStandValue"].DefaultValue = 0;
      columns["Save"].DefaultValue = 0;
      columns["FavoriteAngle"].DefaultValue = 0;
      // Grp is read elsewhere with "as string", so it must be a string column for group matching
      // to work.
      columns["Grp"].DataType = System.Type.GetType("System.String");

      // The builder attaches to the adapter and supplies the insert, update and delete commands
      // used later by UpdateDB and InsertDirectlyIntoDB.
      new System.Data.OleDb.OleDbCommandBuilder(mobjOleDBAdapter);
    }

    private bool CreateMissingColumnsIfNecessary()
    {
      // The ALTER is run only when the schema lookup does not find the Unit column.
      bool result = ExistColumns();
      if (!result)
      {
        result = CreateMissingColumns();
      }
      return result;
    }

    private bool ExistColumns()
    {
      bool result = false;
      try
      {
        // Reads the provider's column schema and looks for a column named Unit in tblMeasurement.
        System.Data.DataTable schema = mobjOleDBCon.GetSchema("COLUMNS");
        System.Data.DataRow[] rows = schema.Select("TABLE_NAME='tblMeasurement' AND COLUMN_NAME='Unit'");
        result = rows.Length > 0;
      }
      catch
      {
        // A failed lookup shows a message and returns false, which then makes CreateMissingColumns
        // try to add the column.
        System.Windows.Forms.MessageBox.Show("Error while cecking existing columns.");
      }
      return result;
    }

    private bool CreateMissingColumns()
    {
      bool result = false;
      try
      {
        // Adds Unit as a text column of up to 10 characters; the measurement table in memory was
        // filled before this ran, so it gets the column only when a later Fill adds it.
        string sql = "ALTER TABLE tblMeasurement ADD COLUMN Unit TEXT(10)";
        System.Data.OleDb.OleDbCommand mDBCommand = new System.Data.OleDb.OleDbCommand(sql, mobjOleDBCon);
        mDBCommand.ExecuteNonQuery();
        result = true;
      }
      catch
      {
        System.Windows.Forms.MessageBox.Show("Error while creating missing columns.");
      }
      return result;
    }

    public System.Data.DataTable GetGroups()
    {

      DataSetHelper ds = new DataSetHelper();
      // The Grp column of the result is made its primary key so callers can look up a group with
      // Rows.Find; setting the key throws if the result holds a value twice.
      System.Data.DataTable dt1 = ds.SelectDistinct("DistinctGroup", mdsProjectData.Tables[0], "Grp");
      DataColumn[] dc = new DataColumn[1];
      dc[0] = dt1.Columns["Grp"];
      dt1.PrimaryKey = dc;
      return dt1;

    }

    public System.Data.DataTable GetSequences(string GroupName)
    {
      DataSetHelper ds = new DataSetHelper();
      // Same as GetGroups but limited to rows of one group, keyed on Sequence; the group name is
      // placed inside quotes in the filter as it is given.
      System.Data.DataTable dt1 = ds.SelectDistinct("DiSeq", mdsProjectData.Tables[0], "Sequence", "Grp = '" + GroupName + "'");
      DataColumn[] dc = new DataColumn[1];
      dc[0] = dt1.Columns["Sequence"];
      dt1.PrimaryKey = dc;
      return dt1;
    }

    #region bug no.0061195: Reuse the sequence already used by certain group. 
    /// <summary>
    /// Lists, for every non-deleted row of the group, its GrpSeed paired with its Sequence as a
    /// number, highest seed first.
    /// </summary>
    public KeyValuePair<int, int>[] GetGroupSeedSequence(string grp)
    {
      // Returned unchanged when no DataSet is present, so callers always get an array, possibly
      // empty.
      KeyValuePair<int, int>[] gs1 = new KeyValuePair<int, int>[] { };

      if (mdsProjectData != null)
      {
        int result = int.MinValue;

        // Rows with DBNull in Grp are dropped before comparing; GrpSeed is unboxed straight to
        // int, so a null or non-int GrpSeed in a matching row throws.
        var outs = mdsProjectData.Tables[0].Rows.OfType<System.Data.DataRow>().
                 Where(q => q.RowState != DataRowState.Deleted) // ignore deleted rows. 
                 .Where(q => System.DBNull.Value.Equals(q["Grp"]) == false && q["Grp"] as string == grp)
                 .Select(q => new { q, GrpSeedInt = (int)q["GrpSeed"] })
                 .Select(a => new { a, SequenceInt = System.DBNull.Value.Equals(a.q["Sequence"]) == false && int.TryParse(a.q["Sequence"] as string, out result) ? result : int.MinValue })
                 .Select(a => new KeyValuePair<int, int>(a.a.GrpSeedInt, a.SequenceInt));

        // Example: rows (seed 1, sequence "2") and (seed 3, sequence "x") give [(3, int.MinValue),
        // (1, 2)], since a Sequence that is DBNull or does not parse maps to int.MinValue.
        gs1 = outs.OrderByDescending(x => x.Key).ToArray();
      }
      return gs1;
    }

    /// <summary>
    /// Pairs each row of the given group with its GrpSeed, sorted by ascending seed; unlike
    /// GetGroupSeedSequence it does not skip deleted rows, so the caller decides which rows to
    /// pass.
    /// </summary>
    private KeyValuePair<int, System.Data.DataRow>[] GetGroupSeedDataRow(IEnumerable<DataRow> drs, string grp)
    {
      var drsGroupRow = drs.Where(q => System.DBNull.Value.Equals(q["Grp"]) == false && q["Grp"] as string == grp).Select(q => new { q, GrpSeedInt = (int)q["GrpSeed"] }).OrderBy(a => a.GrpSeedInt)
        .Select(a => new KeyValuePair<int, System.Data.DataRow>(a.GrpSeedInt, a.q));

      return drsGroupRow.ToArray();
    }
    #endregion



    /// <summary>
    /// Get unit used by certain measurement group.
    /// </summary>
    public string GetUnitFromGroup(string group)
    {
      // Stays null when the DataSet is missing or no row belongs to the group, which callers can
      // tell apart from a stored unit.
      string result = null;
      if (mdsProjectData != null)
      {
        // Only the first row of the group decides the result; the loop ends at that row whatever
        // its unit is.
        foreach (System.Data.DataRow dr in mdsProjectData.Tables[0].Rows)
        {
          if (System.DBNull.Value.Equals(dr["Grp"]) == false && dr["Grp"] as string == group)
          {
            if (System.DBNull.Value.Equals(dr[lorsaTecDataBase.cColumnUnit]) == false)
            {
              // A stored unit is returned as is; a DBNull unit falls back to "GU".
              result = dr[lorsaTecDataBase.cColumnUnit] as string;
            }
            else
              result = lorsaTecDataBase.cUnitGu;
            break;
          }
        }

      }
      return result;
    }


    /// <summary>
    /// Request the serial numbers present in the file
    /// </summary>
    public System.Collections.ArrayList GetSerialNumbers()
    {
      // Collects distinct non-empty serial numbers; returns null instead of an empty list when
      // none are found or the query fails.
      System.Collections.ArrayList serialArray = new System.Collections.ArrayList();
      
      DataSet ds = new DataSet();
      try
      {
        // DISTINCT is done by the database; the Contains check below is a second guard against
        // duplicates.
        string sql = "SELECT DISTINCT SerialID FROM (SELECT * FROM tblMeasurement)";

        System.Data.OleDb.OleDbCommand mDBCommand = new System.Data.OleDb.OleDbCommand(sql, mobjOleDBCon);
        // This replaces the adapter's SelectCommand, so the next fill through the adapter runs
        // whatever select was set last.
        mobjOleDBAdapter.SelectCommand = mDBCommand;
        mobjOleDBAdapter.Fill(ds);

        foreach (System.Data.DataTable dt1 in ds.Tables)
        {
          foreach (System.Data.DataRow dr in dt1.Rows)
          {
            // A serial number that is not a string, such as DBNull, becomes null here and is
            // skipped.
            string serial_number = dr.ItemArray[0] as string;
            if (serial_number != null && serial_number != String.Empty)
            {
              if ((serialArray.Count == 0) || (!serialArray.Contains(serial_number)))
              {
                serialArray.Add(serial_number);
              }
            }
          }
        }
      }
      catch
      {
        System.Windows.Forms.MessageBox.Show("Error while getting serial numbers.");
      }
      if (serialArray.Count > 0)
      {
        return serialArray;
      }
      else
      {
        return null;
      }
    }

    /// <summary>
    /// Get the customer name from the first measurement of the opened file
    /// </summary>
    public string GetCustomerName()
    {
      // Reads from the first loaded row only; DBNull gives an empty string through ToString, and
      // an empty table also gives an empty string.
      if (ProjectData.Tables[0].Rows.Count > 0)
        return ProjectData.Tables[0].Rows[0]["Customer"].ToString();
      else
        return string.Empty;
    }

    /// <summary>
    /// Fill the dataset from the opened file
    /// </summary>
    public void FillDSFromDB(string SQLSelectTOP, string SQLWhereFilter)
    {
      // With SQLSelectTOP "TOP 50" and SQLWhereFilter "WHERE Grp = 'A'" this builds "SELECT TOP 50
      // * FROM  (SELECT * FROM tblMeasurement ORDER BY tblMeasurement.ID DESC) WHERE Grp = 'A'",
      // so TOP keeps the newest IDs; both parts may be empty strings.
      string SQLString = "SELECT " + SQLSelectTOP + " * FROM  (SELECT * FROM tblMeasurement ORDER BY tblMeasurement.ID DESC) " + SQLWhereFilter;
      if (DordaVik.ZEUtility.GlobalAppSettings.Debug.DBConnectionPopup)
      {
        System.Windows.Forms.MessageBox.Show("FillDSFromDB SQL String: " + SQLString);
      }

      System.Data.OleDb.OleDbCommand mDBCommand = new System.Data.OleDb.OleDbCommand(SQLString, mobjOleDBCon);
      mobjOleDBAdapter.SelectCommand = mDBCommand;
      // Clearing first makes the fill replace the loaded rows instead of merging them by primary
      // key; any unsaved edits in the table are lost.
      mdsProjectData.Tables[0].Clear();
      mobjOleDBAdapter.Fill(mdsProjectData, "tblMeasurement");

      // Records whether the file stores Error as a 16-bit integer, read through ErrorFieldIsInt16.
      if (mdsProjectData.Tables[0].Columns["Error"].DataType == System.Type.GetType("System.Int16"))
      {
        mblnErrorFieldIsInt16 = true;
      }
      else
      {
        mblnErrorFieldIsInt16 = false;
      }
    }


    /// <summary>
    /// Returns the highest stored ID, 0 for an empty table, or -1 when the value could not be
    /// converted.
    /// </summary>
    private long GetLastID()
    {
      //Determine the highest available ID value in the data table. ID values should be unique.

      string SQLString = "SELECT Max(tblMeasurement.ID) FROM tblMeasurement;";
      System.Data.OleDb.OleDbDataAdapter TmpmobjOleDBAdapter = new System.Data.OleDb.OleDbDataAdapter(SQLString, mobjOleDBCon);
      System.Data.DataTable tmpDataTable = new System.Data.DataTable();
      // A failure of the query itself is not caught here and goes up through
      // CreateAndInitMainTable to OpenConnection's caller.
      TmpmobjOleDBAdapter.Fill(tmpDataTable);
      long intTest = -1;

      try
      {
        // MAX over an empty table yields one row with DBNull, which is mapped to 0.
        if (tmpDataTable.Rows[0][0].GetType() != typeof(System.DBNull))
        {
          intTest = Convert.ToInt64(tmpDataTable.Rows[0][0]);
        }
        else
        {
          intTest = 0;
        }
      }
      catch (Exception ex)
      {
        if (mobjExceptionHandler.IsCriticalException(ex) == false)
        {
          mobjExceptionHandler.ReportTheException(ex, ClassCode, "100020", "100020", "000000", "100020", DordaVik.lorsaTecExceptionHandler.ReportMode.WriteLogAndShowMessage, true);
        }
        else
        {
          mobjExceptionHandler.ReportTheException(ex, ClassCode, "101010", "101010", "101010", "101010", DordaVik.lorsaTecExceptionHandler.ReportMode.WriteLogAndShowMessage, true);
        }
      }
      // The temporary adapter and table are disposed on both the success and the error path.
      TmpmobjOleDBAdapter.Dispose();
      tmpDataTable.Dispose();

      return intTest;
    }
    


    /// <summary>
    /// By the access to a DB the dataset backed up and completed in the DB.
    /// New dates will be joined with the database, changed dates will be take over, deleted dates will be deleted in the DB.
    /// </summary>
    public void UpdateDB()
    {
      // Skips the adapter entirely when nothing was added, changed or deleted.
      if (mdsProjectData.HasChanges())
      {
        try
        {
          // Uses the builder-generated commands to write added, modified and deleted rows
          // according to each row's state.
          mobjOleDBAdapter.Update(mdsProjectData, "tblMeasurement");
        }
        catch (Exception ex)
        {
          if (mobjExceptionHandler.IsCriticalException(ex) == false)
          {
            // The non-critical case passes false as the last argument, unlike the other report
            // calls in this class; either way the exception is not rethrown and UpdateDB returns
            // normally.
            mobjExceptionHandler.ReportTheException(ex, ClassCode, "100040", "100040", "000000", "000000", DordaVik.lorsaTecExceptionHandler.ReportMode.WriteLogAndShowMessage, false);
          }
          else
          {
            mobjExceptionHandler.ReportTheException(ex, ClassCode, "101010", "101010", "101010", "101010", DordaVik.lorsaTecExceptionHandler.ReportMode.WriteLogAndShowMessage, true);
          }
        }
      }
    }

    /// <summary>
    /// Make the datasets consistent with the measurement database and reset the statuses DataRowState of each DataRows to DataRowState.Unchanged.
    /// </summary>
    public void AcceptChanges()
    {
      // Marks every row Unchanged and drops deleted rows from memory; calling this before UpdateDB
      // means those pending changes are never written.
      if (mdsProjectData.HasChanges())
      {
        mdsProjectData.AcceptChanges();
      }
    }

    /// <summary>
    /// Creates new rows of the measurement table holding the values of the given rows
    /// </summary>
    public DataRow[] CopyRows(DataRow[] RowsToCopy)
    {
      // Uses the measurement table as the row template, so the copies have its columns and
      // defaults.
      return CopyRows(RowsToCopy, mdsProjectData.Tables[0]);
    }

    /// <summary>
    /// Creates new rows of the given table holding the values of the given rows
    /// </summary>
    public DataRow[] CopyRows(DataRow[] RowsToCopy, DataTable RowTemplate)
    {
      DataRow[] NewRow = new DataRow[RowsToCopy.Length];
      for (int i = 0; i < RowsToCopy.Length; i++)
      {
        // NewRow only creates a detached row; the copies are not in any table until the caller
        // adds them.
        NewRow[i] = RowTemplate.NewRow();
        // Copies every value, the ID included, so the copies carry the source rows' IDs unless the
        // caller changes them.
        NewRow[i].ItemArray = RowsToCopy[i].ItemArray;
      }
      return NewRow;
    }

    /// <summary>
    /// Imports the given row(s) into the DB immediately bypassing the need to touch the update methode
    /// </summary>
    public void InsertDirectlyIntoDB(DataRow[] Rows)
    {
      // Writes the given rows through the adapter right away based on each row's state, without
      // going through HasChanges in UpdateDB.
      mobjOleDBAdapter.Update(Rows);
    }

    /// <summary>
    /// Closes the DB Connection
    /// </summary>
    public void CloseConnection()
    {
      // Only closes; the connection object is kept, and a second call does nothing because the
      // state is no longer Open.
      if (mobjOleDBCon != null)
      {
        if (mobjOleDBCon.State == System.Data.ConnectionState.Open)
        {
          mobjOleDBCon.Close();
        }
      }
    }



    /// <summary>
    /// Compute Statistics for a certain group and Sequence
    /// </summary>
    public void ComputeStatistics(string SerialID, string GroupName, string Sequence)
    {
      // Example: serial "S1", group "G" and sequence "2" give "SerialID = 'S1' And Grp = 'G' And
      // Sequence = '2'"; the filter is built before the name is replaced, so it still uses the
      // original, possibly empty, group name.
      string EntireSQLFilterString = "SerialID = '" + SerialID + "' And Grp = '" + GroupName + "' And Sequence = '" + Sequence + "'";
      // The non-short-circuit | is harmless here because comparing a null string with == does not
      // throw.
      if (GroupName == "" | GroupName == null)
      {
        GroupName = "<default>";
      }
      // This overload does not change the view filters, so the branches below use whatever filters
      // the views currently have.
      ComputeStatistics(GroupName, EntireSQLFilterString);
    }

    //Compute Statistics for a certain group
    public void ComputeStatistics(string GroupName, string EntireSQLFilterString)
    {
      if (GroupName == "" | GroupName == null)
      {
        GroupName = "<default>";
      }
      // Requires the statistics table built by OpenConnection; before that, mtblStatistics is null
      // and this line throws.
      mtblStatistics.Rows[0]["GrpName"] = GroupName;

      // Each angle has its own try block, so a failure in one angle leaves that angle's previous
      // values in the row and the others still update.
      try
      {
        // The branch is chosen from the view's count under its current filter, while the values
        // come from Compute with the filter passed in, so callers keep the two in step.
        if (mdvA1FilteredData.Count > 1)
        {
          // Compute filters the whole measurement table with the value condition plus the passed
          // filter, then the result is converted to double for the Decimal column.
          mtblStatistics.Rows[0]["A1Max"] = Convert.ToDouble(mdsProjectData.Tables[0].Compute("Max(A1Value)", "A1Value >= '0' AND " + EntireSQLFilterString));
          mtblStatistics.Rows[0]["A1Min"] = Convert.ToDouble(mdsProjectData.Tables[0].Compute("Min(A1Value)", "A1Value >= '0' AND " + EntireSQLFilterString));
          mtblStatistics.Rows[0]["A1Average"] = Convert.ToDouble(mdsProjectData.Tables[0].Compute("Avg(A1Value)", "A1Value >= '0' AND " + EntireSQLFilterString));
          mtblStatistics.Rows[0]["A1StdDev"] = Convert.ToDouble(mdsProjectData.Tables[0].Compute("StDev(A1Value)", "A1Value >= '0' AND " + EntireSQLFilterString));
          mtblStatistics.Rows[0]["A1Count"] = Convert.ToDouble(mdsProjectData.Tables[0].Compute("Count(A1Value)", "A1Value >= '0' AND " + EntireSQLFilterString));

          //The function to compute 'StdDev' in Sql samples
          mtblStatistics.Rows[0]["A1StdDev"] = Math.Pow(Convert.ToDouble(mtblStatistics.Rows[0]["A1StdDev"]), 2);
          // The four steps turn the sample deviation into the population one: for values 2 and 4,
          // StDev gives 1.414, squared 2, times (2 - 1) is 2, divided by count 2 is 1, square root
          // 1.
          mtblStatistics.Rows[0]["A1StdDev"] = Convert.ToDouble(mtblStatistics.Rows[0]["A1StdDev"]) * (Convert.ToDouble(mtblStatistics.Rows[0]["A1Count"]) - 1);
          mtblStatistics.Rows[0]["A1StdDev"] = Convert.ToDouble(mtblStatistics.Rows[0]["A1StdDev"]) / Convert.ToDouble(mtblStatistics.Rows[0]["A1Count"]);
          mtblStatistics.Rows[0]["A1StdDev"] = Math.Sqrt(Convert.ToDouble(mtblStatistics.Rows[0]["A1StdDev"]));
        }
        else if (mdvA1FilteredData.Count > 0)
        {
          // A single value has no spread, so the deviation is set to 0 instead of being computed.
          mtblStatistics.Rows[0]["A1Max"] = Convert.ToDouble(mdsProjectData.Tables[0].Compute("Max(A1Value)", "A1Value >= '0' AND " + EntireSQLFilterString));
          mtblStatistics.Rows[0]["A1Min"] = Convert.ToDouble(mdsProjectData.Tables[0].Compute("Min(A1Value)", "A1Value >= '0' AND " + EntireSQLFilterString));
          mtblStatistics.Rows[0]["A1Average"] = Convert.ToDouble(mdsProjectData.Tables[0].Compute("Avg(A1Value)", "A1Value >= '0' AND " + EntireSQLFilterString));
          mtblStatistics.Rows[0]["A1Count"] = Convert.ToDouble(mdsProjectData.Tables[0].Compute("Count(A1Value)", "A1Value >= '0' AND " + EntireSQLFilterString));
          mtblStatistics.Rows[0]["A1StdDev"] = 0;
        }
        else if (mdvA1FilteredData.Count == 0)
        {
          // With no rows in the view every statistic is reset to 0, so old values from a previous
          // call do not remain.
          mtblStatistics.Rows[0]["A1Max"] = 0;
          mtblStatistics.Rows[0]["A1Min"] = 0;
          mtblStatistics.Rows[0]["A1Average"] = 0;
          mtblStatistics.Rows[0]["A1Count"] = 0;
          mtblStatistics.Rows[0]["A1StdDev"] = 0;
        }
      }
      catch
      {
        //No Data to compute.
      }

      try
      {
        // Same three cases as for the first angle, applied to A2Value.
        if (mdvA2FilteredData.Count > 1)
        {
          mtblStatistics.Rows[0]["A2Max"] = Convert.ToDouble(mdsProjectData.Tables[0].Compute("Max(A2Value)", "A2Value >= '0' AND " + EntireSQLFilterString));
          mtblStatistics.Rows[0]["A2Min"] = Convert.ToDouble(mdsProjectData.Tables[0].Compute("Min(A2Value)", "A2Value >= '0' AND " + EntireSQLFilterString));
          mtblStatistics.Rows[0]["A2Average"] = Convert.ToDouble(mdsProjectData.Tables[0].Compute("Avg(A2Value)", "A2Value >= '0' AND " + EntireSQLFilterString));
          mtblStatistics.Rows[0]["A2StdDev"] = Convert.ToDouble(mdsProjectData.Tables[0].Compute("StDev(A2Value)", "A2Value >= '0' AND " + EntireSQLFilterString));
          mtblStatistics.Rows[0]["A2Count"] = Convert.ToDouble(mdsProjectData.Tables[0].Compute("Count(A2Value)", "A2Value >= '0' AND " + EntireSQLFilterString));

          //The function to compute 'StdDev' in Sql samples
          mtblStatistics.Rows[0]["A2StdDev"] = Math.Pow(Convert.ToDouble(mtblStatistics.Rows[0]["A2StdDev"]), 2);
          mtblStatistics.Rows[0]["A2StdDev"] = Convert.ToDouble(mtblStatistics.Rows[0]["A2StdDev"]) * (Convert.ToDouble(mtblStatistics.Rows[0]["A2Count"]) - 1);
          mtblStatistics.Rows[0]["A2StdDev"] = Convert.ToDouble(mtblStatistics.Rows[0]["A2StdDev"]) / Convert.ToDouble(mtblStatistics.Rows[0]["A2Count"]);
          mtblStatistics.Rows[0]["A2StdDev"] = Math.Sqrt(Convert.ToDouble(mtblStatistics.Rows[0]["A2StdDev"]));
        }
        else if (mdvA2FilteredData.Count > 0)
        {
          mtblStatistics.Rows[0]["A2Max"] = Convert.ToDouble(mdsProjectData.Tables[0].Compute("Max(A2Value)", "A2Value >= '0' AND " + EntireSQLFilterString));
          mtblStatistics.Rows[0]["A2Min"] = Convert.ToDouble(mdsProjectData.Tables[0].Compute("Min(A2Value)", "A2Value >= '0' AND " + EntireSQLFilterString));
          mtblStatistics.Rows[0]["A2Average"] = Convert.ToDouble(mdsProjectData.Tables[0].Compute("Avg(A2Value)", "A2Value >= '0' AND " + EntireSQLFilterString));
          mtblStatistics.Rows[0]["A2Count"] = Convert.ToDouble(mdsProjectData.Tables[0].Compute("Count(A2Value)", "A2Value >= '0' AND " + EntireSQLFilterString));
          mtblStatistics.Rows[0]["A2StdDev"] = 0;
        }
        else if (mdvA2FilteredData.Count == 0)
        {
          mtblStatistics.Rows[0]["A2Max"] = 0;
          mtblStatistics.Rows[0]["A2Min"] = 0;
          mtblStatistics.Rows[0]["A2Average"] = 0;
          mtblStatistics.Rows[0]["A2Count"] = 0;
          mtblStatistics.Rows[0]["A2StdDev"] = 0;
        }
      }
      catch
      {
        //No Data to compute.
      }

      try
      {
        // Same three cases again, applied to A3Value.
        if (mdvA3FilteredData.Count > 1)
        {
          mtblStatistics.Rows[0]["A3Max"] = Convert.ToDouble(mdsProjectData.Tables[0].Compute("Max(A3Value)", "A3Value >= '0' AND " + EntireSQLFilterString));
          mtblStatistics.Rows[0]["A3Min"] = Convert.ToDouble(mdsProjectData.Tables[0].Compute("Min(A3Value)", "A3Value >= '0' AND " + EntireSQLFilterString));
          mtblStatistics.Rows[0]["A3Average"] = Convert.ToDouble(mdsProjectData.Tables[0].Compute("Avg(A3Value)", "A3Value >= '0' AND " + EntireSQLFilterString));
          mtblStatistics.Rows[0]["A3StdDev"] = Convert.ToDouble(mdsProjectData.Tables[0].Compute("StDev(A3Value)", "A3Value >= '0' AND " + EntireSQLFilterString));
          mtblStatistics.Rows[0]["A3Count"] = Convert.ToDouble(mdsProjectData.Tables[0].Compute("Count(A3Value)", "A3Value >= '0' AND " + EntireSQLFilterString));

          //The function to compute 'StdDev' in Sql samples
          mtblStatistics.Rows[0]["A3StdDev"] = Math.Pow(Convert.ToDouble(mtblStatistics.Rows[0]["A3StdDev"]), 2);
          mtblStatistics.Rows[0]["A3StdDev"] = Convert.ToDouble(mtblStatistics.Rows[0]["A3StdDev"]) * (Convert.ToDouble(mtblStatistics.Rows[0]["A3Count"]) - 1);
          mtblStatistics.Rows[0]["A3StdDev"] = Convert.ToDouble(mtblStatistics.Rows[0]["A3StdDev"]) / Convert.ToDouble(mtblStatistics.Rows[0]["A3Count"]);
          mtblStatistics.Rows[0]["A3StdDev"] = Math.Sqrt(Convert.ToDouble(mtblStatistics.Rows[0]["A3StdDev"]));
        }
        else if (mdvA3FilteredData.Count > 0)
        {
          mtblStatistics.Rows[0]["A3Max"] = Convert.ToDouble(mdsProjectData.Tables[0].Compute("Max(A3Value)", "A3Value >= '0' AND " + EntireSQLFilterString));
          mtblStatistics.Rows[0]["A3Min"] = Convert.ToDouble(mdsProjectData.Tables[0].Compute("Min(A3Value)", "A3Value >= '0' AND " + EntireSQLFilterString));
          mtblStatistics.Rows[0]["A3Average"] = Convert.ToDouble(mdsProjectData.Tables[0].Compute("Avg(A3Value)", "A3Value >= '0' AND " + EntireSQLFilterString));
          mtblStatistics.Rows[0]["A3Count"] = Convert.ToDouble(mdsProjectData.Tables[0].Compute("Count(A3Value)", "A3Value >= '0' AND " + EntireSQLFilterString));
          mtblStatistics.Rows[0]["A3StdDev"] = 0;
        }
        else if (mdvA3FilteredData.Count == 0)
        {
          mtblStatistics.Rows[0]["A3Max"] = 0;
          mtblStatistics.Rows[0]["A3Min"] = 0;
          mtblStatistics.Rows[0]["A3Average"] = 0;
          mtblStatistics.Rows[0]["A3Count"] = 0;
          mtblStatistics.Rows[0]["A3StdDev"] = 0;
        }
      }
      catch
      {
        //No Data to compute.
      }

    }


    private void CreateAndInitializeStatisticsTables()
    {
      // Both views start unfiltered over the measurement table and are narrowed later by the
      // report methods.
      mdvFilteredData = new System.Data.DataView(mdsProjectData.Tables[0]);
      mdvGroupAndSequence = new System.Data.DataView(mdsProjectData.Tables[0]);

      // Each angle view starts with only rows whose value is at least 0.
      mdvA1FilteredData = new System.Data.DataView(mdsProjectData.Tables[0]);
      mdvA1FilteredData.RowFilter = "A1Value >=0";

      mdvA2FilteredData = new System.Data.DataView(mdsProjectData.Tables[0]);
      mdvA2FilteredData.RowFilter = "A2Value >=0";

      mdvA3FilteredData = new System.Data.DataView(mdsProjectData.Tables[0]);
      mdvA3FilteredData.RowFilter = "A3Value >=0"; //doesn't include dummy rows with -100 for values

      // Built fresh on every open so the columns and its single row always match what
      // ComputeStatistics writes.
      mtblStatistics = new System.Data.DataTable("Statistics");
      mcGrp = new System.Data.DataColumn();
      mcGrp.ColumnName = "GrpName";
      mcGrp.DataType = typeof(string);
      // Max, min, average and deviation columns are Decimal, count columns Int32;
      // ComputeStatistics assigns doubles and the DataRow converts them to these types.
      mcGrp.DefaultValue = string.Empty;

      mcA1Max = new System.Data.DataColumn();
      mcA1Max.DataType = System.Type.GetType("System.Decimal");
      mcA1Max.ColumnName = "A1Max";
      mcA1Max.DefaultValue = 0;

      mcA1Min = new System.Data.DataColumn();
      mcA1Min.DataType = System.Type.GetType("System.Decimal");
      mcA1Min.ColumnName = "A1Min";
      mcA1Min.DefaultValue = 0;

      mcA1Average = new System.Data.DataColumn();
      mcA1Average.DataType = System.Type.GetType("System.Decimal");
      mcA1Average.ColumnName = "A1Average";
      mcA1Average.DefaultValue = 0;

      mcA1StdDev = new System.Data.DataColumn();
      mcA1StdDev.DataType = System.Type.GetType("System.Decimal");
      mcA1StdDev.ColumnName = "A1StdDev";
      mcA1StdDev.DefaultValue = 0;

      mcA1Count = new System.Data.DataColumn();
      mcA1Count.DataType = System.Type.GetType("System.Int32");
      mcA1Count.ColumnName = "A1Count";
      mcA1Count.DefaultValue = 0;


      mcA2Max = new System.Data.DataColumn();
      mcA2Max.DataType = System.Type.GetType("System.Decimal");
      mcA2Max.ColumnName = "A2Max";
      mcA2Max.DefaultValue = 0;

      mcA2Min = new System.Data.DataColumn();
      mcA2Min.DataType = System.Type.GetType("System.Decimal");
      mcA2Min.ColumnName = "A2Min";
      mcA2Min.DefaultValue = 0;

      mcA2Average = new System.Data.DataColumn();
      mcA2Average.DataType = System.Type.GetType("System.Decimal");
      mcA2Average.ColumnName = "A2Average";
      mcA2Average.DefaultValue = 0;

      mcA2StdDev = new System.Data.DataColumn();
      mcA2StdDev.DataType = System.Type.GetType("System.Decimal");
      mcA2StdDev.ColumnName = "A2StdDev";
      mcA2StdDev.DefaultValue = 0;

      mcA2Count = new System.Data.DataColumn();
      mcA2Count.DataType = System.Type.GetType("System.Int32");
      mcA2Count.ColumnName = "A2Count";
      mcA2Count.DefaultValue = 0;


      mcA3Max = new System.Data.DataColumn();
      mcA3Max.DataType = System.Type.GetType("System.Decimal");
      mcA3Max.ColumnName = "A3Max";
      mcA3Max.DefaultValue = 0;

      mcA3Min = new System.Data.DataColumn();
      mcA3Min.DataType = System.Type.GetType("System.Decimal");
      mcA3Min.ColumnName = "A3Min";
      mcA3Min.DefaultValue = 0;

      mcA3Average = new System.Data.DataColumn();
      mcA3Average.DataType = System.Type.GetType("System.Decimal");
      mcA3Average.ColumnName = "A3Average";
      mcA3Average.DefaultValue = 0;

      mcA3StdDev = new System.Data.DataColumn();
      mcA3StdDev.DataType = System.Type.GetType("System.Decimal");
      mcA3StdDev.ColumnName = "A3StdDev";
      mcA3StdDev.DefaultValue = 0;

      mcA3Count = new System.Data.DataColumn();
      mcA3Count.DataType = System.Type.GetType("System.Int32");
      mcA3Count.ColumnName = "A3Count";
      mcA3Count.DefaultValue = 0;

      // Column order here is the order the statistics row holds its values.
      mtblStatistics.Columns.Add(mcGrp);

      mtblStatistics.Columns.Add(mcA1Max);
      mtblStatistics.Columns.Add(mcA1Min);
      mtblStatistics.Columns.Add(mcA1Average);
      mtblStatistics.Columns.Add(mcA1StdDev);
      mtblStatistics.Columns.Add(mcA1Count);

      mtblStatistics.Columns.Add(mcA2Max);
      mtblStatistics.Columns.Add(mcA2Min);
      mtblStatistics.Columns.Add(mcA2Average);
      mtblStatistics.Columns.Add(mcA2StdDev);
      mtblStatistics.Columns.Add(mcA2Count);

      mtblStatistics.Columns.Add(mcA3Max);
      mtblStatistics.Columns.Add(mcA3Min);
      mtblStatistics.Columns.Add(mcA3Average);
      mtblStatistics.Columns.Add(mcA3StdDev);
      mtblStatistics.Columns.Add(mcA3Count);

      // The new table has no rows yet, so this leaves exactly the one row added next, which
      // ComputeStatistics always uses as Rows[0].
      mtblStatistics.Rows.Clear();
      DataRow newrow = mtblStatistics.NewRow();
      mtblStatistics.Rows.Add(newrow);

      // Removing an earlier "Statistics" table avoids a duplicate-name error when another file is
      // opened through the same instance.
      if (mdsProjectData.Tables.Contains("Statistics"))
      {
        mdsProjectData.Tables.Remove("Statistics");
      }
      // Added after tblMeasurement, so the measurement table stays Tables[0].
      mdsProjectData.Tables.Add(mtblStatistics);
    }

    /// <summary>
    /// Builds a report of one group: group statistics, one summary sequence row and every
    /// measurement of the group; the view filters stay set to that group afterwards.
    /// </summary>
    public DordaVik.ReportData FillSimpleReportData(string GroupName, string customerName)
    {
      string strManufacturer = "";
      string strSerialID = "";
      string strDat = customerName;
      string strDeviceName = "";
      string strFriendlyName = "";
      string strAngle1 = "";
      string strAngle2 = "";
      string strAngle3 = "";

      string strGrpName = GroupName;
     string strLicenceCode = DordaVik.ZEUtility.GlobalProject.General.Name;
      // Example: group "A" gives "Grp = 'A'", and each angle view gets "AxValue >= 0 AND Grp =
      // 'A'".
      string ff = "Grp = '" + strGrpName + "'";
      FilteredData.RowFilter = ff;
      A1FilteredData.RowFilter = "A1Value >= 0 AND " + ff;
      A2FilteredData.RowFilter = "A2Value >= 0 AND " + ff;
      A3FilteredData.RowFilter = "A3Value >= 0 AND " + ff; //--> doesn't include dummy rows with -100 for values
      // Must follow the filter changes, since the statistics branches read the view counts.
      ComputeStatistics(strGrpName, ff);

      //Getting Statistical Values for Angle 1
      System.Data.DataRow drStats = ProjectData.Tables["Statistics"].Rows[0];
      System.Data.DataRow drSettings;
      // Header fields come from the first loaded row of the whole table, not from a row of the
      // selected group; with no rows they stay empty.
      if (ProjectData.Tables[0].Rows.Count > 0)
      {
        drSettings = ProjectData.Tables[0].Rows[0];
        strManufacturer = drSettings["Manufacturer"].ToString();
        strSerialID = drSettings["SerialID"].ToString();
        strDeviceName = drSettings["DeviceName"].ToString();
        strFriendlyName = drSettings["FriendlyName"].ToString();
      }

      DordaVik.ReportData ReportData = new DordaVik.ReportData();


      // Without an active head the three angle names stay empty strings.
      if (DordaVik.ZEUtility.GlobalHeads.ActiveHead != null)
      {
        strAngle1 = DordaVik.ZEUtility.GlobalHeads.ActiveHead.A1.AngleName;
        strAngle2 = DordaVik.ZEUtility.GlobalHeads.ActiveHead.A2.AngleName;
        strAngle3 = DordaVik.ZEUtility.GlobalHeads.ActiveHead.A3.AngleName;
      }

      // Counts are converted to UInt32 and the other statistics to double for the report row; the
      // customer field takes the customerName parameter.
      DordaVik.ReportData.GroupRow ReportGrp = ReportData.Group.AddGroupRow(strGrpName, strManufacturer, strSerialID, strDat, strDeviceName, strFriendlyName,
                                                                            Convert.ToUInt32(drStats["A1Count"]), Convert.ToDouble(drStats["A1Average"]), Convert.ToDouble(drStats["A1Min"]), Convert.ToDouble(drStats["A1Max"]), Convert.ToDouble(drStats["A1StdDev"]),
                                                                            Convert.ToUInt32(drStats["A2Count"]), Convert.ToDouble(drStats["A2Average"]), Convert.ToDouble(drStats["A2Min"]), Convert.ToDouble(drStats["A2Max"]), Convert.ToDouble(drStats["A2StdDev"]),
                                                                            Convert.ToUInt32(drStats["A3Count"]), Convert.ToDouble(drStats["A3Average"]), Convert.ToDouble(drStats["A3Min"]), Convert.ToDouble(drStats["A3Max"]), Convert.ToDouble(drStats["A3StdDev"]),
                                                                            strLicenceCode);
      // FillFlatMeasurements sets the same filters and recomputes the same statistics before
      // adding the rows.
      FillFlatMeasurements(strGrpName, ReportGrp, ref ReportData);


      // One head-info row is added per report with the three angle names.
      ReportData.HeadInfo.AddHeadInfoRow(strAngle1, strAngle2, strAngle3);

      return ReportData;
    }

    /// <summary>
    /// Like FillSimpleReportData, but after the group row it adds one sequence row per sequence of
    /// the group, each followed by that sequence's measurements.
    /// </summary>
    public DordaVik.ReportData FillDetailedReportData(string GroupName, string customerName)
    {
      string strManufacturer = "";
      string strSerialID = "";
      string strDat = customerName;
      string strDeviceName = "";
      string strFriendlyName = "";
      string strAngle1 = "";
      string strAngle2 = "";
      string strAngle3 = "";

      string strGrpName = GroupName;
     string strLicenceCode = DordaVik.ZEUtility.GlobalProject.General.Name;
      string ff = "Grp = '" + strGrpName + "'";
      FilteredData.RowFilter = ff;
      A1FilteredData.RowFilter = "A1Value >= 0 AND " + ff;
      A2FilteredData.RowFilter = "A2Value >= 0 AND " + ff;
      A3FilteredData.RowFilter = "A3Value >= 0 AND " + ff; //--> doesn't include dummy rows with -100 for values

      ComputeStatistics(strGrpName, ff);

      //Getting Statistical Values for Angle 1
      System.Data.DataRow drStats = ProjectData.Tables["Statistics"].Rows[0];
      System.Data.DataRow drSettings;
      if (ProjectData.Tables[0].Rows.Count > 0)
      {
        drSettings = ProjectData.Tables[0].Rows[0];
        strManufacturer = drSettings["Manufacturer"].ToString();
        strSerialID = drSettings["SerialID"].ToString();
        strDeviceName = drSettings["DeviceName"].ToString();
        strFriendlyName = drSettings["FriendlyName"].ToString();
      }

      DordaVik.ReportData ReportData = new DordaVik.ReportData();

      if (DordaVik.ZEUtility.GlobalHeads.ActiveHead != null)
      {
        strAngle1 = DordaVik.ZEUtility.GlobalHeads.ActiveHead.A1.AngleName;
        strAngle2 = DordaVik.ZEUtility.GlobalHeads.ActiveHead.A2.AngleName;
        strAngle3 = DordaVik.ZEUtility.GlobalHeads.ActiveHead.A3.AngleName;
      }

      DordaVik.ReportData.GroupRow ReportGrp = ReportData.Group.AddGroupRow(strGrpName, strManufacturer, strSerialID, strDat, strDeviceName, strFriendlyName,
                                                                            Convert.ToUInt32(drStats["A1Count"]), Convert.ToDouble(drStats["A1Average"]), Convert.ToDouble(drStats["A1Min"]), Convert.ToDouble(drStats["A1Max"]), Convert.ToDouble(drStats["A1StdDev"]),
                                                                            Convert.ToUInt32(drStats["A2Count"]), Convert.ToDouble(drStats["A2Average"]), Convert.ToDouble(drStats["A2Min"]), Convert.ToDouble(drStats["A2Max"]), Convert.ToDouble(drStats["A2StdDev"]),
                                                                            Convert.ToUInt32(drStats["A3Count"]), Convert.ToDouble(drStats["A3Average"]), Convert.ToDouble(drStats["A3Min"]), Convert.ToDouble(drStats["A3Max"]), Convert.ToDouble(drStats["A3StdDev"]),
                                                                            strLicenceCode);
      // Leaves the views filtered to the group's last sequence when it returns.
      FillSequences(strGrpName, ReportGrp, ref ReportData);

      ReportData.HeadInfo.AddHeadInfoRow(strAngle1, strAngle2, strAngle3);

      return ReportData;
    }

    /// <summary>
    /// For each sequence of the group, narrows the views to that group and sequence, recomputes the
    /// statistics and adds a sequence row followed by its measurements.
    /// </summary>
    private void FillSequences(string GroupName, DordaVik.ReportData.GroupRow RepGroupRow, ref DordaVik.ReportData ReportData)
    {
      // Activation and Composition of the acticated sequences of a latin square or .. into the PDF File.

      DordaVik.ReportData.GroupRow ReportGrp = RepGroupRow;
      DordaVik.ReportData ReportDat = ReportData;
      string strGrpName = GroupName;
      // Sequences come from GetSequences, so rows with the same sequence value are reported once
      // under it.
      System.Data.DataRowCollection DRC = GetSequences(strGrpName).Rows;
      for (int k = 0; k < DRC.Count; k++)
      {
        string strSequenceName = DRC[k][0].ToString();
        // Example: group "A" and sequence "2" give "Grp = 'A' AND Sequence = '2'".
        string ff = "Grp = '" + strGrpName + "' AND Sequence = '" + strSequenceName + "'";

        FilteredData.RowFilter = ff;
        A1FilteredData.RowFilter = "A1Value >= 0 AND " + ff;
        A2FilteredData.RowFilter = "A2Value >= 0 AND " + ff;
        A3FilteredData.RowFilter = "A3Value >= 0 AND " + ff; //--> doesn't include dummy rows with -100 for values

        ComputeStatistics(strGrpName, ff);

        //Getting Statistical Values for Angle 1
        System.Data.DataRow drStats = ProjectData.Tables["Statistics"].Rows[0];

        // The sequence key is the group name plus the loop index, for example "A0", "A1", so it
        // depends on the order GetSequences returns.
        DordaVik.ReportData.SequenceRow ReportSeq = ReportDat.Sequence.AddSequenceRow(strGrpName + k.ToString(), ReportGrp, strSequenceName,
                                                                                     Convert.ToUInt32(drStats["A1Count"]), Convert.ToDouble(drStats["A1Average"]), Convert.ToDouble(drStats["A1Min"]), Convert.ToDouble(drStats["A1Max"]), Convert.ToDouble(drStats["A1StdDev"]),
                                                                                     Convert.ToUInt32(drStats["A2Count"]), Convert.ToDouble(drStats["A2Average"]), Convert.ToDouble(drStats["A2Min"]), Convert.ToDouble(drStats["A2Max"]), Convert.ToDouble(drStats["A2StdDev"]),
                                                                                     Convert.ToUInt32(drStats["A3Count"]), Convert.ToDouble(drStats["A3Average"]), Convert.ToDouble(drStats["A3Min"]), Convert.ToDouble(drStats["A3Max"]), Convert.ToDouble(drStats["A3StdDev"])
                                                                                    );


        // The loop bound is read from the global database instance's FilteredData, while rows are
        // read from this instance's FilteredData.
        for (int i = 0; i < DordaVik.ZEUtility.GlobalDataBase.FilteredData.Count; i++)
        {
          System.Data.DataRowView drv = FilteredData[i];
          // Each measurement row is tied to both the group and the current sequence row; its key
          // joins group, sequence index, row index and ID, for example "A 1 3 57".
          ReportDat.MeasurementInfo.AddMeasurementInfoRow(drv["DateStmp"].ToString(), drv["TimeStmp"].ToString(),
                                                          ReportGrp.ID, drv["SampleName"].ToString(), drv["Remark"].ToString(),
                                                          Convert.ToDouble(drv["A1Value"]), Convert.ToDouble(drv["A1UpperRange"]), Convert.ToDouble(drv["A1MidRange"]), Convert.ToDouble(drv["A1LowerRange"]), "",
                                                          Convert.ToDouble(drv["A2Value"]), Convert.ToDouble(drv["A2UpperRange"]), Convert.ToDouble(drv["A2MidRange"]), Convert.ToDouble(drv["A2LowerRange"]), "",
                                                          Convert.ToDouble(drv["A3Value"]), Convert.ToDouble(drv["A3UpperRange"]), Convert.ToDouble(drv["A3MidRange"]), Convert.ToDouble(drv["A3LowerRange"]), "",
                                                          Convert.ToInt32(drv["GrpSeed"]),
                                                          ReportSeq.ID, strGrpName + " " + k + " " + i + " " + FilteredData[i]["ID"].ToString()
                                                          );


        }
      }
    }

    /// <summary>
    /// Adds one sequence row carrying the whole group's statistics and then every measurement of
    /// the group under it.
    /// </summary>
    private void FillFlatMeasurements(string GroupName, DordaVik.ReportData.GroupRow RepGroupRow, ref DordaVik.ReportData ReportData)
    {
      // Activation and Composition of the acticated sequences into the PDF File.

      DordaVik.ReportData.GroupRow ReportGrp = RepGroupRow;
      DordaVik.ReportData ReportDat = ReportData;
      string strGrpName = GroupName;
      string ff = "Grp = '" + strGrpName + "'";

      FilteredData.RowFilter = ff;
      A1FilteredData.RowFilter = "A1Value >= 0 AND " + ff;
      A2FilteredData.RowFilter = "A2Value >= 0 AND " + ff;
      A3FilteredData.RowFilter = "A3Value >= 0 AND " + ff; //--> doesn't include dummy rows with -100 for values

      ComputeStatistics(strGrpName, ff);

      //Getting Statistical Values for Angle 1
      System.Data.DataRow drStats = ProjectData.Tables["Statistics"].Rows[0];

      // The key is the group name plus "0", for example "A0", and the sequence name is passed as
      // the fixed text shown.
      DordaVik.ReportData.SequenceRow ReportSeq = ReportDat.Sequence.AddSequenceRow(strGrpName + "0", ReportGrp, "strSequenceName",
                                                                                   Convert.ToUInt32(drStats["A1Count"]), Convert.ToDouble(drStats["A1Average"]), Convert.ToDouble(drStats["A1Min"]), Convert.ToDouble(drStats["A1Max"]), Convert.ToDouble(drStats["A1StdDev"]),
                                                                                   Convert.ToUInt32(drStats["A2Count"]), Convert.ToDouble(drStats["A2Average"]), Convert.ToDouble(drStats["A2Min"]), Convert.ToDouble(drStats["A2Max"]), Convert.ToDouble(drStats["A2StdDev"]),
                                                                                   Convert.ToUInt32(drStats["A3Count"]), Convert.ToDouble(drStats["A3Average"]), Convert.ToDouble(drStats["A3Min"]), Convert.ToDouble(drStats["A3Max"]), Convert.ToDouble(drStats["A3StdDev"])
                                                                                  );

      // As in FillSequences, the bound comes from the global instance's view while rows come from
      // this instance's view.
      for (int i = 0; i < DordaVik.ZEUtility.GlobalDataBase.FilteredData.Count; i++)
      {
        System.Data.DataRowView drv = FilteredData[i];
        // Key example for group "A", row 3 with ID 57: "A 3 57".
        ReportDat.MeasurementInfo.AddMeasurementInfoRow(drv["DateStmp"].ToString(), drv["TimeStmp"].ToString(),
                                                        ReportGrp.ID, drv["SampleName"].ToString(), drv["Remark"].ToString(),
                                                        Convert.ToDouble(drv["A1Value"]), Convert.ToDouble(drv["A1UpperRange"]), Convert.ToDouble(drv["A1MidRange"]), Convert.ToDouble(drv["A1LowerRange"]), "",
                                                        Convert.ToDouble(drv["A2Value"]), Convert.ToDouble(drv["A2UpperRange"]), Convert.ToDouble(drv["A2MidRange"]), Convert.ToDouble(drv["A2LowerRange"]), "",
                                                        Convert.ToDouble(drv["A3Value"]), Convert.ToDouble(drv["A3UpperRange"]), Convert.ToDouble(drv["A3MidRange"]), Convert.ToDouble(drv["A3LowerRange"]), "",
                                                        Convert.ToInt32(drv["GrpSeed"]),
                                                        ReportSeq.ID, strGrpName + " " + i + " " + FilteredData[i]["ID"].ToString()
                                                        );


      }
    }

    /// <summary>
    /// Excel variant of the detailed report: statistics are passed as text from each value's
    /// ToString, and the customer comes from the first loaded row.
    /// </summary>
    public DordaVik.ReportDataExcel FillDetailedReportDataExcel(string GroupName)
    {
      string strManufacturer = "";
      string strSerialID = "";
      string strCustomer = "";
      string strDeviceName = "";
      string strFriendlyName = "";

      string strGrpName = GroupName;
      string ff = "Grp = '" + strGrpName + "'";

      FilteredData.RowFilter = ff;
      A1FilteredData.RowFilter = "A1Value >= 0 AND " + ff;
      A2FilteredData.RowFilter = "A2Value >= 0 AND " + ff;
      A3FilteredData.RowFilter = "A3Value >= 0 AND " + ff; //--> doesn't include dummy rows with -100 for values
      ComputeStatistics(strGrpName, ff);

      //Getting Statistical Values for Angle 1
      System.Data.DataRow drStats = ProjectData.Tables["Statistics"].Rows[0];
      System.Data.DataRow drSettings;
      // With no rows loaded every header field is set to empty text.
      if (ProjectData.Tables[0].Rows.Count > 0)
      {
        drSettings = ProjectData.Tables[0].Rows[0];
        strManufacturer = drSettings["Manufacturer"].ToString();
        strSerialID = drSettings["SerialID"].ToString();
        strCustomer = drSettings["Customer"].ToString();
        strDeviceName = drSettings["DeviceName"].ToString();
        strFriendlyName = drSettings["FriendlyName"].ToString();
      }
      else
      {
        strManufacturer = "";
        strSerialID = "";
        strCustomer = "";
        strDeviceName = "";
        strFriendlyName = "";
      }


      DordaVik.ReportDataExcel ReportDataExcel = new DordaVik.ReportDataExcel();
      // The three trailing empty strings fill the remaining group fields of the Excel report.
      DordaVik.ReportDataExcel.GroupRow ReportGrp = ReportDataExcel.Group.AddGroupRow(strGrpName, strManufacturer, strSerialID, strCustomer, strDeviceName, strFriendlyName,
                                                                            drStats["A1Count"].ToString(),
                                                                            drStats["A1Average"].ToString(),
                                                                            drStats["A1Min"].ToString(),
                                                                            drStats["A1Max"].ToString(),
                                                                            drStats["A1StdDev"].ToString(),
                                                                            drStats["A2Count"].ToString(),
                                                                            drStats["A2Average"].ToString(),
                                                                            drStats["A2Min"].ToString(),
                                                                            drStats["A2Max"].ToString(),
                                                                            drStats["A2StdDev"].ToString(),
                                                                            drStats["A3Count"].ToString(),
                                                                            drStats["A3Average"].ToString(),
                                                                            drStats["A3Min"].ToString(),
                                                                            drStats["A3Max"].ToString(),
                                                                            drStats["A3StdDev"].ToString(),
                                                                            "", "", "");
      // Adds the per-sequence rows and measurements; the views stay filtered to the last sequence
      // afterwards.
      FillSequencesExcel(strGrpName, ReportGrp, ref ReportDataExcel);

      return ReportDataExcel;
    }


    /// <summary>
    /// Builds an Excel report covering every group: one group row each with its statistics,
    /// followed by that group's sequences.
    /// </summary>
    public DordaVik.ReportDataExcel FillDetailedReportDataExcel()
    {
      DordaVik.ReportDataExcel ReportDataExcel = new DordaVik.ReportDataExcel();
      DordaVik.ReportDataExcel.GroupRow ReportGrp;

      // Groups come from GetGroups over the loaded rows, so only groups present in the last fill
      // appear.
      System.Data.DataRowCollection DRC = GetGroups().Rows;
      string strManufacturer = "";
      string strSerialID = "";
      string strCustomer = "";
      string strDeviceName = "";
      string strFriendlyName = "";

      for (int j = 0; j < DRC.Count; j++)
      {
        string strGrpName = DRC[j][0].ToString();
        string ff = "Grp = '" + strGrpName + "'";

        FilteredData.RowFilter = ff;
        A1FilteredData.RowFilter = "A1Value >= 0 AND " + ff;
        A2FilteredData.RowFilter = "A2Value >= 0 AND " + ff;
        A3FilteredData.RowFilter = "A3Value >= 0 AND " + ff; //--> doesn't include dummy rows with -100 for values

        ComputeStatistics(strGrpName, ff);

        //Getting Statistical Values for Angle 1
        System.Data.DataRow drStats = ProjectData.Tables["Statistics"].Rows[0];
        System.Data.DataRow drSettings;
        // The header fields are read from the same first row for every group, so all group rows
        // get the same header values.
        if (ProjectData.Tables[0].Rows.Count > 0)
        {
          drSettings = ProjectData.Tables[0].Rows[0];
          strManufacturer = drSettings["Manufacturer"].ToString();
          strSerialID = drSettings["SerialID"].ToString();
          strCustomer = drSettings["Customer"].ToString();
          strDeviceName = drSettings["DeviceName"].ToString();
          strFriendlyName = drSettings["FriendlyName"].ToString();
        }
        else
        {
          strManufacturer = "";
          strSerialID = "";
          strCustomer = "";
          strDeviceName = "";
          strFriendlyName = "";
        }

        ReportGrp = ReportDataExcel.Group.AddGroupRow(strGrpName, strManufacturer, strSerialID, strCustomer, strDeviceName, strFriendlyName,
                                                                              drStats["A1Count"].ToString(),
                                                                              drStats["A1Average"].ToString(),
                                                                              drStats["A1Min"].ToString(),
                                                                              drStats["A1Max"].ToString(),
                                                                              drStats["A1StdDev"].ToString(),
                                                                              drStats["A2Count"].ToString(),
                                                                              drStats["A2Average"].ToString(),
                                                                              drStats["A2Min"].ToString(),
                                                                              drStats["A2Max"].ToString(),
                                                                              drStats["A2StdDev"].ToString(),
                                                                              drStats["A3Count"].ToString(),
                                                                              drStats["A3Average"].ToString(),
                                                                              drStats["A3Min"].ToString(),
                                                                              drStats["A3Max"].ToString(),
                                                                              drStats["A3StdDev"].ToString(),
                                                                              "", "", "");

        // Each group's sequences are added right after that group's row, before the next group's
        // filters are set.
        FillSequencesExcel(strGrpName, ReportGrp, ref ReportDataExcel);
      }

      return ReportDataExcel;
    }


    /// <summary>
    /// Excel variant of FillSequences: same filters, keys and order, with statistics passed as
    /// text.
    /// </summary>
    private void FillSequencesExcel(string GroupName, DordaVik.ReportDataExcel.GroupRow RepGroupRow, ref DordaVik.ReportDataExcel ReportDataExcel)
    {
      // Activation and Composition of the acticated sequences of a latin square or .. into the PDF File.

      DordaVik.ReportDataExcel.GroupRow ReportGrp = RepGroupRow;
      DordaVik.ReportDataExcel ReportDat = ReportDataExcel;
      string strGrpName = GroupName;
      System.Data.DataRowCollection DRC = GetSequences(strGrpName).Rows;
      for (int k = 0; k < DRC.Count; k++)
      {
        string strSequenceName = DRC[k][0].ToString();
        string ff = "Grp = '" + strGrpName + "' AND Sequence = '" + strSequenceName + "'";

        FilteredData.RowFilter = ff;
        A1FilteredData.RowFilter = "A1Value >= 0 AND " + ff;
        A2FilteredData.RowFilter = "A2Value >= 0 AND " + ff;
        A3FilteredData.RowFilter = "A3Value >= 0 AND " + ff; //--> doesn't include dummy rows with -100 for values

        ComputeStatistics(strGrpName, ff);

        //Getting Statistical Values for Angle 1
        System.Data.DataRow drStats = ProjectData.Tables["Statistics"].Rows[0];

        // Key is the group name plus the sequence index, for example "A0"; all statistic values
        // are passed as text.
        DordaVik.ReportDataExcel.SequenceRow ReportSeq = ReportDat.Sequence.AddSequenceRow(strGrpName + k.ToString(), ReportGrp, strSequenceName,
                                                                                     drStats["A1Count"].ToString(),
                                                                                     drStats["A1Average"].ToString(),
                                                                                     drStats["A1Min"].ToString(),
                                                                                     drStats["A1Max"].ToString(),
                                                                                     drStats["A1StdDev"].ToString(),
                                                                                     drStats["A2Count"].ToString(),
                                                                                     drStats["A2Average"].ToString(),
                                                                                     drStats["A2Min"].ToString(),
                                                                                     drStats["A2Max"].ToString(),
                                                                                     drStats["A2StdDev"].ToString(),
                                                                                     drStats["A3Count"].ToString(),
                                                                                     drStats["A3Average"].ToString(),
                                                                                     drStats["A3Min"].ToString(),
                                                                                     drStats["A3Max"].ToString(),
                                                                                     drStats["A3StdDev"].ToString()
                                                                                    );


        // Bound from the global instance's view, rows from this instance's view, as in the other
        // builders.
        for (int i = 0; i < DordaVik.ZEUtility.GlobalDataBase.FilteredData.Count; i++)
        {
          System.Data.DataRowView drv = FilteredData[i];
          // Measurement values stay numeric here even though the statistics above are passed as
          // text.
          ReportDat.MeasurementInfo.AddMeasurementInfoRow(drv["DateStmp"].ToString(), drv["TimeStmp"].ToString(),
                                                          ReportGrp.ID, drv["SampleName"].ToString(), drv["Remark"].ToString(),
                                                          Convert.ToDouble(drv["A1Value"]), Convert.ToDouble(drv["A1UpperRange"]), Convert.ToDouble(drv["A1MidRange"]), Convert.ToDouble(drv["A1LowerRange"]), "",
                                                          Convert.ToDouble(drv["A2Value"]), Convert.ToDouble(drv["A2UpperRange"]), Convert.ToDouble(drv["A2MidRange"]), Convert.ToDouble(drv["A2LowerRange"]), "",
                                                          Convert.ToDouble(drv["A3Value"]), Convert.ToDouble(drv["A3UpperRange"]), Convert.ToDouble(drv["A3MidRange"]), Convert.ToDouble(drv["A3LowerRange"]), "",
                                                          Convert.ToInt32(drv["GrpSeed"]),
                                                          ReportSeq.ID, strGrpName + " " + k + " " + i + " " + FilteredData[i]["ID"].ToString()
                                                          );


        }
      }
    }

    /// <summary>
    /// The setters replace the views that ComputeStatistics counts, so a replaced view must cover
    /// the same table for the counts to match Compute.
    /// </summary>
    public DataView FilteredData { get => mdvFilteredData; set => mdvFilteredData = value; }
    public DataView GroupAndSequence { get => mdvGroupAndSequence; set => mdvGroupAndSequence = value; }
    public DataView A1FilteredData { get => mdvA1FilteredData; set => mdvA1FilteredData = value; }
    public DataView A2FilteredData { get => mdvA2FilteredData; set => mdvA2FilteredData = value; }
    public DataView A3FilteredData { get => mdvA3FilteredData; set => mdvA3FilteredData = value; }
    /// <summary>
    /// Replacing the DataSet changes what every method here reads, including Tables[0] and the
    /// "Statistics" table.
    /// </summary>
    public DataSet ProjectData { get => mdsProjectData; set => mdsProjectData = value; }

    /// <summary>
    /// Reflects the Error column type from the last FillDSFromDB call and is false before any fill.
    /// </summary>
    public bool ErrorFieldIsInt16
    {
      get { return mblnErrorFieldIsInt16; }
    }

  }
}
