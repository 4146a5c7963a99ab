// Stand-in for SQL Server Compact over SQLite: SqlCeConnection opens the file named by
// "Data Source=" as a SQLite database through Mono.Data.Sqlite; the password is not applied.
using System.Data.Common;
using Mono.Data.Sqlite;

namespace System.Data.SqlServerCe
{
    public class SqlCeConnection : DbConnection
    {
        private string connectionString = "";
        internal SqliteConnection sqlite = new SqliteConnection();

        public override string ConnectionString
        {
            get { return connectionString; }
            set
            {
                connectionString = value;
                DbConnectionStringBuilder builder = new DbConnectionStringBuilder();
                builder.ConnectionString = value;
                sqlite.ConnectionString = "Data Source=" + builder["Data Source"];
            }
        }

        public override ConnectionState State
        {
            get { return sqlite.State; }
        }

        public override void Open()
        {
            sqlite.Open();
        }

        public override void Close()
        {
            sqlite.Close();
        }

        public override string Database
        {
            get { return sqlite.Database; }
        }

        public override string DataSource
        {
            get { return sqlite.DataSource; }
        }

        public override string ServerVersion
        {
            get { return sqlite.ServerVersion; }
        }

        public override void ChangeDatabase(string databaseName)
        {
            sqlite.ChangeDatabase(databaseName);
        }

        protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel)
        {
            // Returns a Mono.Data.Sqlite transaction, where SQL Server Compact gives a
            // SqlCeTransaction.
            return sqlite.BeginTransaction(isolationLevel);
        }

        protected override DbCommand CreateDbCommand()
        {
            return new SqlCeCommand("", this);
        }
    }
}
