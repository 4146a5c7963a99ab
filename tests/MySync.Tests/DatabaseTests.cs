using System;
using System.Data;
using System.Data.SqlServerCe;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using MySync.MySyncDataSetTableAdapters;
using Xunit;

namespace MySync.Tests
{
    public class DatabaseTests : IDisposable
    {
        private readonly string dir = Path.Combine(Path.GetTempPath(), "MySyncDbTests-" + Guid.NewGuid().ToString("N"));

        public DatabaseTests()
        {
            // the seed built next to the program: tests/MySync.Tests/bin/ -> 001_MySync/bin/MySync0
            string bin = AppDomain.CurrentDomain.BaseDirectory;
            Directory.CreateDirectory(dir);
            File.Copy(Path.Combine(bin, "../../../001_MySync/bin/MySync0"), Path.Combine(dir, "mySync"));
        }

        public void Dispose()
        {
            Directory.Delete(dir, true);
        }

        // What Form1_Load does with the database: one connection for the five adapters,
        // Form1.Adapter_RowUpdated on the syncs and history adapters, and every table filled.
        private class Db
        {
            public MySyncDataSet myData = new MySyncDataSet();
            public syncsTableAdapter adpSync = new syncsTableAdapter();
            public subSyncsTableAdapter adpSubSync = new subSyncsTableAdapter();
            public ParaMetersTableAdapter adpParaMeters = new ParaMetersTableAdapter();
            public ftpInfoTableAdapter adpFtpInfo = new ftpInfoTableAdapter();
            public selectHistoryTableAdapter adpHistory = new selectHistoryTableAdapter();

            public Db(string dir)
            {
                SqlCeConnection ceConnect1 = new SqlCeConnection();
                ceConnect1.ConnectionString = "Data Source=" + Path.Combine(dir, "mySync") + ";Password=DB_PASSWORD_PLACEHOLDER";
                adpParaMeters.Connection = ceConnect1;
                adpSync.Connection = ceConnect1;
                adpSubSync.Connection = ceConnect1;
                adpFtpInfo.Connection = ceConnect1;
                adpHistory.Connection = ceConnect1;
                adpParaMeters.Fill(myData.ParaMeters);

                // Form1's own handler, on a Form1 that is never constructed (the handler uses no field)
                object form1 = FormatterServices.GetUninitializedObject(typeof(Form1));
                GC.SuppressFinalize(form1);
                SqlCeRowUpdatedEventHandler handler = (SqlCeRowUpdatedEventHandler)Delegate.CreateDelegate(
                    typeof(SqlCeRowUpdatedEventHandler), form1, "Adapter_RowUpdated");
                Adapter(adpSync).RowUpdated += handler;
                Adapter(adpHistory).RowUpdated += handler;

                adpSync.Fill(myData.syncs);
                adpFtpInfo.Fill(myData.ftpInfo);
                adpSubSync.Fill(myData.subSyncs);
                adpHistory.Fill(myData.selectHistory);
            }

            private static SqlCeDataAdapter Adapter(object tableAdapter)
            {
                return (SqlCeDataAdapter)tableAdapter.GetType()
                    .GetProperty("Adapter", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(tableAdapter);
            }
        }

        [Fact]
        public void Seed_ParaMetersAreInKeyOrder_WithTheFreshInstallValues()
        {
            Db db = new Db(dir);
            DataRowCollection rows = db.myData.ParaMeters.Rows;

            Assert.Equal(16, rows.Count);
            for (int key = 1; key <= 16; key++)
                Assert.Same(rows.Find(key), rows[key - 1]);
            for (int i = 2; i <= 7; i++)
                Assert.Equal("", rows[i]["paraValue"]);
            // initProcess: fresh install, trial not started, licence check readable as numbers
            Assert.Equal(1818L, Convert.ToInt64(rows.Find(2)["paraValue"]));
            Assert.Equal(0L, Convert.ToInt64(rows.Find(2)["paraTime"]));
            Assert.Equal(0, Convert.ToInt32(rows.Find(10)["paraValue"]));
            Assert.Equal(0L, Convert.ToInt64(rows.Find(10)["paraTime"]));
            // Form1_Load's settings, at Form1's field defaults
            Assert.Equal(new[] { "all", "yes", "yes", "no", "no", "1" },
                new[] { 11, 12, 13, 14, 15, 16 }.Select(k => rows.Find(k)["paraValue"].ToString()).ToArray());
        }

        [Fact]
        public void Update_WritesModifiedAndDeletedRows_AndEachInsertedHistoryRowGetsItsOwnId()
        {
            Db db = new Db(dir);
            // trial start (initProcess, Form1.cs:3914-3916) and the hardware ids by position (3584-3590)
            DataRow registerRow = db.myData.ParaMeters.Rows.Find(2);
            registerRow["paraValue"] = 1919L;
            registerRow["paraTime"] = 636000000000000000L;
            db.adpParaMeters.Update(registerRow);
            db.myData.ParaMeters.Rows[2]["paraValue"] = "cpu";
            db.adpParaMeters.Update(db.myData.ParaMeters);
            // two history rows saved by one Update (Form1.cs:665-704), then one of them deleted
            for (int i = 0; i < 2; i++)
            {
                DataRow selectHistory = db.myData.selectHistory.NewRow();
                selectHistory["indate"] = DateTime.Now;
                selectHistory["sourcePath"] = "/s" + i;
                selectHistory["destPath"] = "/d" + i;
                selectHistory["sourceFolderMode"] = 0;
                selectHistory["destFolderMode"] = 0;
                db.myData.selectHistory.Rows.Add(selectHistory);
            }
            db.adpHistory.Update(db.myData.selectHistory);
            DataRow first = db.myData.selectHistory.Rows[0];
            long keptId = Convert.ToInt64(db.myData.selectHistory.Rows[1]["id"]);
            first.Delete();
            db.adpHistory.Update(db.myData.selectHistory);
            // an FTP login saved and deleted in the same session (Form1.cs:273, 3457-3463)
            DataRow ftpInfo20 = db.myData.ftpInfo.NewRow();
            ftpInfo20["syncId"] = 5L;
            ftpInfo20["whichSide"] = 20;
            db.myData.ftpInfo.Rows.Add(ftpInfo20);
            db.adpFtpInfo.Update(ftpInfo20);
            ftpInfo20.Delete();
            db.adpFtpInfo.Update(db.myData.ftpInfo);

            db = new Db(dir);
            Assert.Equal("1919", db.myData.ParaMeters.Rows.Find(2)["paraValue"]);
            Assert.Equal(636000000000000000L, Convert.ToInt64(db.myData.ParaMeters.Rows.Find(2)["paraTime"]));
            Assert.Equal("cpu", db.myData.ParaMeters.Rows.Find(3)["paraValue"]);
            Assert.Equal("/s1", Assert.Single(db.myData.selectHistory.Select()).ItemArray[2]);
            Assert.Equal(keptId, Convert.ToInt64(db.myData.selectHistory.Rows[0]["id"]));
            Assert.Equal(0, db.myData.ftpInfo.Rows.Count);
        }
    }
}
