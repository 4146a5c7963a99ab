/*
 * Defines an in-memory DataSet of five tables mirroring the mySync database, plus one adapter
 * class per table that loads and saves it through SQL Server Compact. TableAdapterCommands builds
 * each adapter's SELECT, INSERT, UPDATE and DELETE from a table name, key columns and data
 * columns, binding parameters to row values by column name. An adapter's Connection must be set
 * before Fill or Update, since its commands are built without one. Identity tables give new rows
 * negative temporary ids; in the other tables the rows supply their keys, which go into the
 * INSERT.
 */
using System;
using System.Data;
using System.Data.SqlServerCe;

namespace MySync
{
    // In-memory copy of the database mySync (schema: db/MySync0.sql).
    public class MySyncDataSet : DataSet
    {
        /// <summary>
        /// Each table is created and then added to Tables, so the typed properties and the Tables
        /// collection refer to the same objects.
        /// </summary>
        public MySyncDataSet()
        {
            DataSetName = "MySyncDataSet";
            syncs = new syncsDataTable();
            subSyncs = new subSyncsDataTable();
            ParaMeters = new ParaMetersDataTable();
            ftpInfo = new ftpInfoDataTable();
            selectHistory = new selectHistoryDataTable();
            Tables.Add(syncs);
            Tables.Add(subSyncs);
            Tables.Add(ParaMeters);
            Tables.Add(ftpInfo);
            Tables.Add(selectHistory);
        }

        public syncsDataTable syncs { get; private set; }

        public subSyncsDataTable subSyncs { get; private set; }

        public ParaMetersDataTable ParaMeters { get; private set; }

        public ftpInfoDataTable ftpInfo { get; private set; }

        public selectHistoryDataTable selectHistory { get; private set; }

        // New rows get -1, -2, ... until Form1.Adapter_RowUpdated writes the database's identity back.
        private static DataColumn IdentityColumn(DataTable table, string name)
        {
            // A negative seed and step keep temporary ids clear of positive filled ids: after
            // filling ids 1 to 9, three new rows still take -1, -2 and -3.
            DataColumn column = table.Columns.Add(name, typeof(long));
            column.AutoIncrement = true;
            column.AutoIncrementSeed = -1;
            column.AutoIncrementStep = -1;
            return column;
        }

        public class syncsDataTable : DataTable
        {
            public syncsDataTable() : base("syncs")
            {
                DataColumn syncId = IdentityColumn(this, "syncId");
                Columns.Add("syncName", typeof(string));
                Columns.Add("sourcePath", typeof(string));
                Columns.Add("destPath", typeof(string));
                Columns.Add("comments", typeof(string));
                Columns.Add("indate", typeof(DateTime));
                Columns.Add("workingMode", typeof(int));
                Columns.Add("info", typeof(string));
                PrimaryKey = new DataColumn[] { syncId };
            }

            /// <summary>
            /// Looks up by primary key and returns null when no row has that id.
            /// </summary>
            public DataRow FindBysyncId(long syncId)
            {
                return Rows.Find(syncId);
            }
        }

        /// <summary>
        /// Typed row class with no accessors of its own; it lets subSyncsDataTable be a
        /// TypedTableBase.
        /// </summary>
        public class subSyncsRow : DataRow
        {
            internal subSyncsRow(DataRowBuilder builder) : base(builder)
            {
            }
        }

        public class subSyncsDataTable : TypedTableBase<subSyncsRow>
        {
            public subSyncsDataTable()
            {
                TableName = "subSyncs";
                DataColumn subSyncId = Columns.Add("subSyncId", typeof(long));
                DataColumn syncId = Columns.Add("syncId", typeof(long));
                Columns.Add("subSourcePath", typeof(string));
                Columns.Add("subDestPath", typeof(string));
                Columns.Add("sourceModTime", typeof(DateTime));
                Columns.Add("destModTime", typeof(DateTime));
                Columns.Add("sourceSize", typeof(long));
                Columns.Add("destSize", typeof(long));
                Columns.Add("subType", typeof(int));
                Columns.Add("level", typeof(int));
                Columns.Add("upSyncId", typeof(long));
                // The key is the pair, so one subSyncId may occur under different syncIds; neither
                // column auto-increments, so both must be set before a new row is added.
                PrimaryKey = new DataColumn[] { subSyncId, syncId };
            }

            /// <summary>
            /// Key values go in key order, subSyncId then syncId; returns null when the pair is
            /// absent.
            /// </summary>
            public DataRow FindBysubSyncIdsyncId(long subSyncId, long syncId)
            {
                return Rows.Find(new object[] { subSyncId, syncId });
            }

            /// <summary>
            /// These two overrides make NewRow and Fill create subSyncsRow objects, matching the
            /// TypedTableBase type argument.
            /// </summary>
            protected override Type GetRowType()
            {
                return typeof(subSyncsRow);
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new subSyncsRow(builder);
            }
        }

        public class ParaMetersDataTable : DataTable
        {
            public ParaMetersDataTable() : base("ParaMeters")
            {
                // paraId is supplied with the row, not generated.
                DataColumn paraId = Columns.Add("paraId", typeof(int));
                Columns.Add("paraValue", typeof(string));
                Columns.Add("paraTime", typeof(long));
                Columns.Add("paraDesc", typeof(string));
                PrimaryKey = new DataColumn[] { paraId };
            }
        }

        public class ftpInfoDataTable : DataTable
        {
            public ftpInfoDataTable() : base("ftpInfo")
            {
                // Not an identity: new rows take the next id after those filled, and the insert stores it.
                DataColumn id = Columns.Add("id", typeof(long));
                // Example: after a Fill that loads ids 1 to 5, the next new row gets 6, the step
                // staying at its default of 1.
                id.AutoIncrement = true;
                id.AutoIncrementSeed = 1;
                Columns.Add("syncId", typeof(long));
                Columns.Add("whichSide", typeof(int));
                Columns.Add("serverName", typeof(string));
                Columns.Add("userName", typeof(string));
                Columns.Add("password", typeof(string));
                PrimaryKey = new DataColumn[] { id };
            }
        }

        public class selectHistoryDataTable : DataTable
        {
            public selectHistoryDataTable() : base("selectHistory")
            {
                // Same negative temporary ids as syncs; the INSERT leaves id to the database.
                DataColumn id = IdentityColumn(this, "id");
                Columns.Add("indate", typeof(DateTime));
                Columns.Add("sourcePath", typeof(string));
                Columns.Add("destPath", typeof(string));
                Columns.Add("sourceFolderMode", typeof(int));
                Columns.Add("destFolderMode", typeof(int));
                PrimaryKey = new DataColumn[] { id };
            }
        }
    }
}

namespace MySync.MySyncDataSetTableAdapters
{
    // Builds the adapter of one table: select all, and insert/update/delete by key with parameters.
    internal static class TableAdapterCommands
    {
        /// <summary>
        /// identity decides whether key columns go into the INSERT: syncs inserts only its seven
        /// data columns, subSyncs both keys plus nine. UPDATE sets only data columns and finds the
        /// row by its original key values, so a changed key is not written; DELETE matches original
        /// keys too. orderBy is appended as-is and needs its own leading space.
        /// </summary>
        internal static SqlCeDataAdapter Create(string table, string[] keys, bool identity, string[] columns, string orderBy)
        {
            string[] inserted = identity ? columns : Join(keys, columns);
            SqlCeDataAdapter adapter = new SqlCeDataAdapter();
            // Keys come first in the select list, e.g. "SELECT paraId, paraValue, paraTime,
            // paraDesc FROM ParaMeters ORDER BY paraId".
            adapter.SelectCommand = new SqlCeCommand("SELECT " + string.Join(", ", Join(keys, columns)) + " FROM " + table + orderBy, null);
            adapter.InsertCommand = Command("INSERT INTO " + table + " (" + string.Join(", ", inserted) + ") VALUES (@" +
                string.Join(", @", inserted) + ")", inserted, new string[0]);
            adapter.UpdateCommand = Command("UPDATE " + table + " SET " + Pairs(columns, "", ", ") + " WHERE " +
                Pairs(keys, "Original_", " AND "), columns, keys);
            // DELETE carries only original-version key parameters, since a deleted row has no
            // current version.
            adapter.DeleteCommand = Command("DELETE FROM " + table + " WHERE " + Pairs(keys, "Original_", " AND "), new string[0], keys);
            return adapter;
        }

        /// <summary>
        /// Points all four commands at one connection; the Connection setter calls this.
        /// </summary>
        internal static void SetConnection(SqlCeDataAdapter adapter, SqlCeConnection connection)
        {
            ((SqlCeCommand)adapter.SelectCommand).Connection = connection;
            ((SqlCeCommand)adapter.InsertCommand).Connection = connection;
            ((SqlCeCommand)adapter.UpdateCommand).Connection = connection;
            ((SqlCeCommand)adapter.DeleteCommand).Connection = connection;
        }

        /// <summary>
        /// Runs one non-query and returns the affected row count. The connection is opened only if
        /// it was closed, and then closed again in finally even on an exception, so an already open
        /// connection is left open.
        /// </summary>
        internal static int Execute(SqlCeConnection connection, string sql)
        {
            SqlCeCommand command = new SqlCeCommand(sql, connection);
            bool wasClosed = connection.State == ConnectionState.Closed;
            if (wasClosed)
                connection.Open();
            try
            {
                return command.ExecuteNonQuery();
            }
            finally
            {
                if (wasClosed)
                    connection.Close();
            }
        }

        private static SqlCeCommand Command(string sql, string[] current, string[] original)
        {
            SqlCeCommand command = new SqlCeCommand(sql, null);
            foreach (string column in current)
                AddParameter(command, "@" + column, column, DataRowVersion.Current);
            foreach (string column in original)
                AddParameter(command, "@Original_" + column, column, DataRowVersion.Original);
            return command;
        }

        private static void AddParameter(SqlCeCommand command, string name, string column, DataRowVersion version)
        {
            System.Data.Common.DbParameter parameter = command.CreateParameter();
            parameter.ParameterName = name;
            // SourceColumn and SourceVersion make the adapter take each value from the row being
            // saved, e.g. @Original_syncId gets the row's syncId from before any edit.
            parameter.SourceColumn = column;
            parameter.SourceVersion = version;
            command.Parameters.Add(parameter);
        }

        private static string Pairs(string[] columns, string prefix, string separator)
        {
            string[] pairs = new string[columns.Length];
            for (int i = 0; i < columns.Length; i++)
                pairs[i] = columns[i] + " = @" + prefix + columns[i];
            return string.Join(separator, pairs);
        }

        /// <summary>
        /// Returns a new array holding first then second; neither input is changed.
        /// </summary>
        private static string[] Join(string[] first, string[] second)
        {
            string[] all = new string[first.Length + second.Length];
            first.CopyTo(all, 0);
            second.CopyTo(all, first.Length);
            return all;
        }
    }

    // What the five table adapters share: the adapter of their table and the connection it runs on.
    public class TableAdapter
    {
        /// <summary>
        /// Null until Connection is assigned.
        /// </summary>
        protected SqlCeConnection connection;
        protected SqlCeDataAdapter adapter;

        protected TableAdapter(SqlCeDataAdapter adapter)
        {
            this.adapter = adapter;
        }

        /// <summary>
        /// Assigning a connection also rebinds the adapter's four commands to it.
        /// </summary>
        public SqlCeConnection Connection
        {
            get { return connection; }
            set { connection = value; TableAdapterCommands.SetConnection(adapter, value); }
        }

        /// <summary>
        /// Exposes the underlying adapter to subclasses and the rest of the assembly.
        /// </summary>
        protected internal SqlCeDataAdapter Adapter
        {
            get { return adapter; }
        }
    }

    public class syncsTableAdapter : TableAdapter
    {
        /// <summary>
        /// syncId is an identity, so the INSERT sends only the seven data columns.
        /// </summary>
        public syncsTableAdapter() : base(TableAdapterCommands.Create("syncs", new string[] { "syncId" }, true,
            new string[] { "syncName", "sourcePath", "destPath", "comments", "indate", "workingMode", "info" }, ""))
        {
        }

        /// <summary>
        /// Returns the number of rows loaded into the table.
        /// </summary>
        public int Fill(MySyncDataSet.syncsDataTable dataTable)
        {
            return adapter.Fill(dataTable);
        }

        /// <summary>
        /// Sends only this row's pending insert, update or delete, leaving other changed rows
        /// pending, and returns the number of rows affected.
        /// </summary>
        public int Update(DataRow dataRow)
        {
            return adapter.Update(new DataRow[] { dataRow });
        }

        /// <summary>
        /// Deletes in the database only; rows already in the syncs DataTable are untouched and keep
        /// their row states.
        /// </summary>
        public int DeleteAll()
        {
            return TableAdapterCommands.Execute(connection, "DELETE FROM syncs");
        }
    }

    public class subSyncsTableAdapter : TableAdapter
    {
        /// <summary>
        /// Not an identity table: subSyncId and syncId are both inserted from the row.
        /// </summary>
        public subSyncsTableAdapter() : base(TableAdapterCommands.Create("subSyncs", new string[] { "subSyncId", "syncId" }, false,
            new string[] { "subSourcePath", "subDestPath", "sourceModTime", "destModTime", "sourceSize", "destSize", "subType", "level", "upSyncId" }, ""))
        {
        }

        public int Fill(MySyncDataSet.subSyncsDataTable dataTable)
        {
            return adapter.Fill(dataTable);
        }

        /// <summary>
        /// Saves every added, modified and deleted row of the table in one call.
        /// </summary>
        public int Update(MySyncDataSet.subSyncsDataTable dataTable)
        {
            return adapter.Update(dataTable);
        }

        /// <summary>
        /// Clears the database table but not the in-memory one.
        /// </summary>
        public int DeleteAll()
        {
            return TableAdapterCommands.Execute(connection, "DELETE FROM subSyncs");
        }
    }

    public class ParaMetersTableAdapter : TableAdapter
    {
        // Ordered by key: Form1 reads the hardware ids by position, ParaMeters.Rows[2..7].
        public ParaMetersTableAdapter() : base(TableAdapterCommands.Create("ParaMeters", new string[] { "paraId" }, false,
            new string[] { "paraValue", "paraTime", "paraDesc" }, " ORDER BY paraId"))
        {
        }

        public int Fill(MySyncDataSet.ParaMetersDataTable dataTable)
        {
            return adapter.Fill(dataTable);
        }

        /// <summary>
        /// Saves one row; the overload below saves every changed row of the table.
        /// </summary>
        public int Update(DataRow dataRow)
        {
            return adapter.Update(new DataRow[] { dataRow });
        }

        public int Update(MySyncDataSet.ParaMetersDataTable dataTable)
        {
            return adapter.Update(dataTable);
        }
    }

    public class ftpInfoTableAdapter : TableAdapter
    {
        /// <summary>
        /// id is inserted from the row, where ftpInfoDataTable's auto-increment has set it.
        /// </summary>
        public ftpInfoTableAdapter() : base(TableAdapterCommands.Create("ftpInfo", new string[] { "id" }, false,
            new string[] { "syncId", "whichSide", "serverName", "userName", "password" }, ""))
        {
        }

        public int Fill(MySyncDataSet.ftpInfoDataTable dataTable)
        {
            return adapter.Fill(dataTable);
        }

        public int Update(DataRow dataRow)
        {
            return adapter.Update(new DataRow[] { dataRow });
        }

        public int Update(MySyncDataSet.ftpInfoDataTable dataTable)
        {
            return adapter.Update(dataTable);
        }

        public int DeleteAll()
        {
            return TableAdapterCommands.Execute(connection, "DELETE FROM ftpInfo");
        }
    }

    public class selectHistoryTableAdapter : TableAdapter
    {
        /// <summary>
        /// id is an identity here, so only the five data columns are inserted.
        /// </summary>
        public selectHistoryTableAdapter() : base(TableAdapterCommands.Create("selectHistory", new string[] { "id" }, true,
            new string[] { "indate", "sourcePath", "destPath", "sourceFolderMode", "destFolderMode" }, ""))
        {
        }

        public int Fill(MySyncDataSet.selectHistoryDataTable dataTable)
        {
            return adapter.Fill(dataTable);
        }

        public int Update(MySyncDataSet.selectHistoryDataTable dataTable)
        {
            return adapter.Update(dataTable);
        }
    }
}
