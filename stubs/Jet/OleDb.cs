// Stand-in for the Jet OLE DB provider ("Microsoft.Jet.OLEDB.4.0") behind the System.Data.OleDb
// classes that lorsaTecDataBase uses for the per-project measurement file. OLE DB does not exist under
// Mono, so the file is an SQLite database opened with Mono.Data.Sqlite. Jet's "SELECT TOP n" is
// turned into "LIMIT n" and GetSchema("COLUMNS") is answered from SQLite's schema; all other SQL
// is passed on unchanged. Compiled into DordaVik as source, where these classes win over
// System.Data's (warning CS0436); internal, so nothing outside DordaVik sees two of them.
using System.Data.Common;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
    internal class OleDbConnection : IDisposable
    {
        private SqliteConnection mConnection;

        public OleDbConnection(string connectionString)
        {
            DbConnectionStringBuilder jet = new DbConnectionStringBuilder();
            jet.ConnectionString = connectionString;
            string path = ((string)jet["Data Source"]).Replace('\\', IO.Path.DirectorySeparatorChar);
            // Jet opens existing files only.
            SqliteConnectionStringBuilder sqlite = new SqliteConnectionStringBuilder();
            sqlite.DataSource = path;
            sqlite.Version = 3;
            sqlite.FailIfMissing = true;
            mConnection = new SqliteConnection(sqlite.ConnectionString);
        }

        internal SqliteConnection Connection
        {
            get { return mConnection; }
        }

        public ConnectionState State
        {
            get { return mConnection.State; }
        }

        public void Open()
        {
            mConnection.Open();
        }

        public void Close()
        {
            mConnection.Close();
        }

        /// <summary>
        /// "COLUMNS" lists TABLE_NAME and COLUMN_NAME of every column, as Jet does.
        /// </summary>
        public DataTable GetSchema(string collectionName)
        {
            return mConnection.GetSchema(collectionName);
        }

        public void Dispose()
        {
            mConnection.Dispose();
        }

        private static readonly Regex TopClause = new Regex(@"^(\s*SELECT\s+(?:DISTINCT\s+)?)TOP\s+(\d+)\s+(.*?)[\s;]*$", RegexOptions.IgnoreCase | RegexOptions.Singleline);

        /// <summary>
        /// Jet SQL to SQLite: "SELECT TOP n ..." becomes "SELECT ... LIMIT n".
        /// </summary>
        internal static string Translate(string sql)
        {
            Match m = TopClause.Match(sql);
            if (!m.Success)
                return sql;
            return m.Groups[1].Value + m.Groups[3].Value + " LIMIT " + m.Groups[2].Value;
        }
    }

    internal class OleDbCommand : IDisposable
    {
        public OleDbCommand(string cmdText, OleDbConnection connection)
        {
            CommandText = cmdText;
            Connection = connection;
        }

        public string CommandText { get; set; }

        public OleDbConnection Connection { get; set; }

        internal SqliteCommand CreateSqliteCommand()
        {
            return new SqliteCommand(OleDbConnection.Translate(CommandText), Connection.Connection);
        }

        public int ExecuteNonQuery()
        {
            using (SqliteCommand command = CreateSqliteCommand())
            {
                return command.ExecuteNonQuery();
            }
        }

        public void Dispose()
        {
        }
    }

    internal class OleDbDataAdapter : IDisposable
    {
        private SqliteDataAdapter mUpdateAdapter;

        public OleDbDataAdapter(string selectCommandText, OleDbConnection selectConnection)
        {
            SelectCommand = new OleDbCommand(selectCommandText, selectConnection);
        }

        public OleDbCommand SelectCommand { get; set; }

        public int Fill(DataSet dataSet)
        {
            using (SqliteDataAdapter adapter = new SqliteDataAdapter(SelectCommand.CreateSqliteCommand()))
            {
                return adapter.Fill(dataSet);
            }
        }

        public int Fill(DataSet dataSet, string srcTable)
        {
            using (SqliteDataAdapter adapter = new SqliteDataAdapter(SelectCommand.CreateSqliteCommand()))
            {
                return adapter.Fill(dataSet, srcTable);
            }
        }

        public int Fill(DataTable dataTable)
        {
            using (SqliteDataAdapter adapter = new SqliteDataAdapter(SelectCommand.CreateSqliteCommand()))
            {
                return adapter.Fill(dataTable);
            }
        }

        /// <summary>
        /// Writes inserted, changed and deleted rows with the commands of the OleDbCommandBuilder
        /// attached to this adapter.
        /// </summary>
        public int Update(DataSet dataSet, string srcTable)
        {
            return UpdateAdapter.Update(dataSet, srcTable);
        }

        public int Update(DataRow[] dataRows)
        {
            return UpdateAdapter.Update(dataRows);
        }

        private SqliteDataAdapter UpdateAdapter
        {
            get
            {
                if (mUpdateAdapter == null)
                    throw new InvalidOperationException("Update requires an OleDbCommandBuilder on the adapter.");
                return mUpdateAdapter;
            }
        }

        /// <summary>
        /// The write commands are built from the select command the adapter has when the builder
        /// is attached, so later select commands may be queries over the table.
        /// </summary>
        internal void AttachCommandBuilder()
        {
            mUpdateAdapter = new SqliteDataAdapter(SelectCommand.CreateSqliteCommand());
            new SqliteCommandBuilder(mUpdateAdapter);
        }

        public void Dispose()
        {
            if (mUpdateAdapter != null)
                mUpdateAdapter.Dispose();
        }
    }

    internal class OleDbCommandBuilder
    {
        public OleDbCommandBuilder(OleDbDataAdapter adapter)
        {
            adapter.AttachCommandBuilder();
        }
    }
}
