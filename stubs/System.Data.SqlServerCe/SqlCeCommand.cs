// Stand-in for SQL Server Compact over SQLite: SqlCeCommand runs its text as a Mono.Data.Sqlite
// command; "@@IDENTITY" becomes last_insert_rowid(), the key of the row last inserted on the connection.
using System.Data.Common;
using Mono.Data.Sqlite;

namespace System.Data.SqlServerCe
{
    public class SqlCeCommand : DbCommand
    {
        /// <summary>
        /// Each member forwards to this Mono.Data.Sqlite command, so CreateParameter and
        /// ExecuteReader return SqliteParameter and SqliteDataReader objects, where SQL Server
        /// Compact gives SqlCeParameter and SqlCeDataReader.
        /// </summary>
        private SqliteCommand sqlite = new SqliteCommand();
        private SqlCeConnection connection;

        public SqlCeCommand(string commandText, SqlCeConnection connection)
        {
            CommandText = commandText;
            Connection = connection;
        }

        public new SqlCeConnection Connection
        {
            get { return connection; }
            set
            {
                connection = value;
                sqlite.Connection = value == null ? null : value.sqlite;
            }
        }

        protected override DbConnection DbConnection
        {
            get { return Connection; }
            set { Connection = (SqlCeConnection)value; }
        }

        public override string CommandText
        {
            get { return sqlite.CommandText; }
            set { sqlite.CommandText = value.Replace("@@IDENTITY", "last_insert_rowid()"); }
        }

        public override CommandType CommandType
        {
            get { return sqlite.CommandType; }
            set { sqlite.CommandType = value; }
        }

        public override int CommandTimeout
        {
            get { return sqlite.CommandTimeout; }
            set { sqlite.CommandTimeout = value; }
        }

        public override bool DesignTimeVisible { get; set; }

        public override UpdateRowSource UpdatedRowSource
        {
            get { return sqlite.UpdatedRowSource; }
            set { sqlite.UpdatedRowSource = value; }
        }

        protected override DbParameterCollection DbParameterCollection
        {
            get { return sqlite.Parameters; }
        }

        protected override DbTransaction DbTransaction
        {
            get { return sqlite.Transaction; }
            set { sqlite.Transaction = (SqliteTransaction)value; }
        }

        protected override DbParameter CreateDbParameter()
        {
            return sqlite.CreateParameter();
        }

        public override object ExecuteScalar()
        {
            return sqlite.ExecuteScalar();
        }

        public override int ExecuteNonQuery()
        {
            return sqlite.ExecuteNonQuery();
        }

        protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior)
        {
            return sqlite.ExecuteReader(behavior);
        }

        public override void Prepare()
        {
            sqlite.Prepare();
        }

        public override void Cancel()
        {
            sqlite.Cancel();
        }
    }
}
