/*
 * Runs the MySync main window in the test process and works it as a user would, through its
 * private menu and toolbar handlers, which are reached by reflection with call and field. A
 * WinForms timer checks the visible forms every 100 ms while messages are pumped. For a form type
 * with an entry in answers it runs that answer. Any other message box is recorded in seen and then
 * either answered with messageReply or closed. compare pumps messages until Form1's scan reports
 * done and its worker is idle. Each test builds its trees under its own temp folder, and Dispose
 * removes that folder.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using MyCompress;
using MyGridRows;
using MySync;
using MySync.MySyncDataSetTableAdapters;
using Xunit;

// The windows are driven from one thread at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace MySync.Tests
{
    // The program as a user starts it: Form1 from MySync/bin, its database under the home folder
    // (test.runsettings points HOME at a folder of the tests' own), every dialog answered as a user would.
    public partial class Form1Tests : IDisposable
    {
        /// <summary>
        /// Resolved from the test output folder; the constructor makes it the current directory, so
        /// relative paths resolve as they do when the program runs from its bin folder.
        /// </summary>
        private static readonly string bin = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../MySync/bin"));
        /// <summary>
        /// A fresh GUID folder per test instance; xUnit builds one instance per fact, so tests
        /// never share a tree.
        /// </summary>
        private readonly string dir = Path.Combine(Path.GetTempPath(), "form1_" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Order matters: one test compares this list exactly. Each entry is the box's msgbox_text,
        /// or "trial" for a ShowInforForm.
        /// </summary>
        private readonly List<string> seen = new List<string>();   // the message boxes shown
        /// <summary>
        /// A Windows Forms timer, so its Tick runs on the window thread and only while messages are
        /// pumped. That happens inside a modal dialog's loop or Application.DoEvents, which is how
        /// ShowDialog calls made by Form1 get answered.
        /// </summary>
        private readonly Timer timer = new Timer();
        /// <summary>
        /// Keyed by the exact runtime type of the form. An entry answers every later dialog of that
        /// type until it is replaced or removed.
        /// </summary>
        private readonly Dictionary<Type, Action<Form>> answers = new Dictionary<Type, Action<Form>>();
        /// <summary>
        /// Every Form1 made by start, so Dispose can hide them all, including the ones opened again
        /// to check what a restart loads.
        /// </summary>
        private readonly List<Form1> started = new List<Form1>();

        static Form1Tests()
        {
            // each run starts as a first start
            string home = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            // The end-of-path check means only the tests' own home folder is ever deleted, never a
            // real one.
            if (home.EndsWith("comparediff-tests-home") && Directory.Exists(home))
                Directory.Delete(home, true);
            // as Program.Main: an exception no handler takes is reported and the window stays
            Application.ThreadException += (s, e) => Console.WriteLine(e.Exception.Message);
        }

        public Form1Tests()
        {
            // The current directory is process-wide, which suits the serial runs set by the
            // assembly attribute.
            Directory.SetCurrentDirectory(bin);
            Directory.CreateDirectory(dir);
            timer.Interval = 100;
            timer.Tick += answerDialogs;
            timer.Start();
        }

        /// <summary>
        /// The timer is stopped before the folder goes, so no dialog answer runs against a deleted
        /// tree.
        /// </summary>
        public void Dispose()
        {
            timer.Stop();
            foreach (Form1 f in started)
                f.Hide();
            Directory.Delete(dir, true);
        }

        [Fact]
        public void NewScenePointCopiesIntoNewFolderSavesSceneAndShowsBothSidesEqual()
        {
            string source = makeTree("source");
            string dest = Path.Combine(dir, "dest");
            // Adds an eighth entry to makeTree's seven: folders sub, deep and other, plus four
            // files.
            File.WriteAllBytes(Path.Combine(source, "other", "big.bin"), new byte[5000]);
            Form1 form1 = start();

            // the copy works the window from its own thread only
            windowThreadOnly(() => newScene(form1, "folders " + Guid.NewGuid(), source, 0, dest, 0, "Yes"));

            Assert.Contains("Destination is not existed. Will you want to create.", seen);
            Assert.Equal(tree(source), tree(dest));
            List<MyRow> rows = grid(form1).rows;
            // 8 = makeTree's 7 entries + big.bin. Every row is unchanged because both sides were
            // just made equal.
            Assert.Equal(8, rows.Count);
            Assert.All(rows, r => Assert.False(r.changed));
            long syncId = (long)field(form1, "currentSyncId");
            Assert.True(syncId > 0);
            // The saved snapshot holds one subSyncs row per grid entry, so it has the same 8.
            Assert.Equal(8, data(form1).Tables["subSyncs"].Select("syncId = " + syncId).Length);

            // a used name is answered with Form1's message and the dialog comes back
            seen.Clear();
            // Reads the name of the scene just saved, so the next dialog can try it again.
            string name = ((FolderSelect)field(form1, "folderSelect")).textBoxSyncName.Text;
            int dialogs = 0;
            // The first answer types the used name and later ones an empty name. Once the counter
            // passes two, the dialog is cancelled so the menu call can return.
            answers[typeof(FolderSelect)] = f =>
            {
                FolderSelect fs = (FolderSelect)f;
                fs.textBoxSyncName.Text = dialogs++ == 0 ? name : "";
                fs.buttonOk.PerformClick();
                if (dialogs > 2)
                    fs.buttonCancel.PerformClick();
            };
            call(form1, "newSyncPointToolStripMenuItem_Click", null, null);
            Assert.Equal(new[] { "The name you entered for Sync name is existed. Please select another name.",
                "You need to input a Sync name." }, seen);

            // the scene is kept: after a restart it is there with its snapshot
            Form1 again = start();
            Assert.Single(data(again).Tables["syncs"].Select("syncId = " + syncId + " and syncName = '" + name + "'"));
            Assert.Equal(8, data(again).Tables["subSyncs"].Select("syncId = " + syncId).Length);

            // a copy that fails on the way (a file holds a source folder's name) is reported, and no scene is saved
            string blocked = Path.Combine(dir, "blocked");
            Directory.CreateDirectory(blocked);
            // A file named "sub" takes the place where the copy must create the folder sub, so the
            // copy fails part way.
            File.WriteAllText(Path.Combine(blocked, "sub"), "");
            seen.Clear();
            string failed = "failed " + Guid.NewGuid();
            // newSceneStarts rather than newScene, because no compare follows a failed copy, so
            // waiting for hasScaned would time out.
            newSceneStarts(again, failed, source, 0, blocked, 0, "Yes");
            // Waits for both background workers to go idle, pumping messages so the error box is
            // shown and recorded. Unlike compare, this loop has no time limit.
            while (((BackgroundWorker)field(again, "backgroundWorker1")).IsBusy || ((BackgroundWorker)field(again, "backgroundWorker2")).IsBusy)
                Application.DoEvents();
            Assert.Contains(Path.Combine(blocked, "sub"), seen.Last());
            Assert.Empty(data(again).Tables["syncs"].Select("syncName = '" + failed + "'"));
        }

        [Fact]
        public void SceneIntoNewArchiveAndBackIntoEmptyFolderGivesSameFiles()
        {
            string source = makeTree("source");
            string exc = Path.Combine(dir, "packed.exc");
            string back = Path.Combine(dir, "back");
            Directory.CreateDirectory(back);
            // The returned array is shared with the answer, so the count it keeps can be read
            // here.
            int[] passwordDialogs = answerPassword("pa55");
            Form1 form1 = start();

            // the pack works the window from its own thread only
            windowThreadOnly(() => newScene(form1, "pack " + Guid.NewGuid(), source, 0, exc, 1, null));
            // Exactly one password prompt for the pack.
            Assert.Equal(1, passwordDialogs[0]);
            // 7 rows: makeTree's 3 folders and 4 files, with no big.bin added in this test.
            Assert.Equal(7, grid(form1).rows.Count);
            Assert.All(grid(form1).rows, r => Assert.False(r.changed));

            // Reply null matches no button, so any message box shown here is closed instead.
            newScene(form1, "unpack " + Guid.NewGuid(), exc, 1, back, 0, null);
            Assert.Equal(tree(source), tree(back));
            Assert.All(grid(form1).rows, r => Assert.False(r.changed));
        }

        [Fact]
        public void OptionsAreKeptAfterRestartAndClearDatabaseRemovesChosenScene()
        {
            Form1 form1 = start();
            newScene(form1, "one " + Guid.NewGuid(), makeTree("a"), 0, Path.Combine(dir, "b"), 0, "Yes");
            long syncId = (long)field(form1, "currentSyncId");

            // Flips the legend check box and types the extension in capitals, to see how it is
            // stored.
            answers[typeof(Options)] = f =>
            {
                Options o = (Options)f;
                o.checkBoxShowLegend.Checked = !o.checkBoxShowLegend.Checked;
                o.comboBox1.Text = ".TXT";
                o.buttonOk.PerformClick();
            };
            bool legend = (bool)field(form1, "showLegend");
            call(form1, "optionToolStripMenuItem_Click", null, null);
            Assert.Equal(!legend, (bool)field(form1, "showLegend"));

            Form1 again = start();
            Assert.Equal(!legend, (bool)field(again, "showLegend"));
            // Typed as ".TXT" but read back as ".txt", so the setting is stored in lower case.
            Assert.Equal(".txt", field(again, "selectedExtention"));

            // the scene list fills again when the sort order changes; Clear Database removes the chosen scene
            string name = (string)data(again).Tables["syncs"].Select("syncId = " + syncId)[0]["syncName"];
            // Without this the combo box may not list the scene, and the Contains check would not
            // test the database.
            changeSortOrder(again);
            Assert.Contains(name, ((ComboBox)field(again, "comboBoxSyncs")).Items.Cast<object>());
            answers[typeof(DeleteScenes)] = f =>
            {
                DeleteScenes d = (DeleteScenes)f;
                d.checkBoxIndividual.Checked = true;
                d.comboBoxScenes.SelectedIndex = d.comboBoxScenes.Items.IndexOf(name);
                d.buttonOk.PerformClick();
            };
            call(again, "clearDatabaseToolStripMenuItem_Click", null, null);
            Assert.Empty(data(again).Tables["syncs"].Select("syncId = " + syncId));
            Assert.Empty(data(again).Tables["subSyncs"].Select("syncId = " + syncId));
            // A third fresh start shows the removal reached the database.
            Assert.Empty(data(start()).Tables["syncs"].Select("syncId = " + syncId));
        }

        // Path history: choosing a pair compared before sets its destination and both modes.
        [Fact]
        public void ChoosingSourcePathFromHistorySetsDestinationAndModes()
        {
            Form1 form1 = start();
            DataTable history = data(form1).Tables["selectHistory"];
            // Two pairs: the .exc source has modes 1 and 2, and the plain pair has 0 and 0, so
            // choosing the first must give non-default modes.
            foreach (object[] pair in new[] { new object[] { "/s.exc", "ftp://127.0.0.1/d", 1, 2 }, new object[] { "/s", "/d", 0, 0 } })
            {
                DataRow selectHistory = history.NewRow();
                selectHistory["indate"] = DateTime.Now;
                selectHistory["sourcePath"] = pair[0];
                selectHistory["destPath"] = pair[1];
                selectHistory["sourceFolderMode"] = pair[2];
                selectHistory["destFolderMode"] = pair[3];
                history.Rows.Add(selectHistory);
            }
            ((selectHistoryTableAdapter)field(form1, "adpHistory")).Update((MySyncDataSet.selectHistoryDataTable)history);

            form1 = start();
            changeSortOrder(form1);
            ComboBox sourcePath = (ComboBox)field(form1, "comboBoxSourcePath");
            // Setting SelectedIndex raises the selection handler, which fills in the destination
            // and both modes.
            sourcePath.SelectedIndex = sourcePath.Items.IndexOf("/s.exc");
            Assert.Equal("ftp://127.0.0.1/d", ((ComboBox)field(form1, "comboBoxDestPath")).Text);
            Assert.Equal(1, ((ComboBox)field(form1, "comboBoxLeftMode")).SelectedIndex);
            Assert.Equal(2, ((ComboBox)field(form1, "comboBoxRightMode")).SelectedIndex);
        }

        // An FTP side: New Scene Point from a folder to an FTP folder uploads the files as the user typed into
        // FtpLogin, and right after it Copy Checked Items to Right uploads a changed file as that user too.
        [Fact]
        public void NewScenePointToFtpFolderUploadsAndCopyToRightUploadsAsThatUser()
        {
            using (FtpServerFixture ftp = new FtpServerFixture())
            using (Timer login = new Timer())
            {
                // FtpLogin opens from FolderSelect's answer, while the other timer's Tick runs
                login.Interval = 100;
                // Fills FtpLogin with the fixture's server, directory and account, and confirms
                // it.
                login.Tick += (s, e) =>
                {
                    FtpLogin l = Application.OpenForms.OfType<FtpLogin>().FirstOrDefault(f => f.Visible);
                    if (l != null)
                    {
                        l.textBoxServerName.Text = ftp.Url;
                        l.textBoxDirectory.Text = "up";
                        l.textBoxUserName.Text = FtpServerFixture.User;
                        l.textBoxPassword.Text = FtpServerFixture.Password;
                        l.buttonOk.PerformClick();
                    }
                };
                login.Start();
                Directory.CreateDirectory(Path.Combine(ftp.Root, "up"));
                string source = makeTree("source");
                Form1 form1 = start();
                // An empty destination with mode 2, so newSceneStarts presses Browse, which opens
                // FtpLogin.
                newScene(form1, "ftp " + Guid.NewGuid(), source, 0, "", 2, null);
                Assert.Equal(tree(source), tree(Path.Combine(ftp.Root, "up")));

                File.WriteAllText(Path.Combine(source, "a.txt"), "changed");
                select(form1, row(form1, "a.txt"));
                call(form1, "toolStripButtonCheckAll_Click", null, null);
                // Confirms the copy prompt so the upload goes ahead.
                answers[typeof(DoubleCheck)] = f => ((DoubleCheck)f).buttonOk.PerformClick();
                call(form1, "toolStripButtonWriteToRight_Click", null, null);
                Assert.Equal("changed", File.ReadAllText(Path.Combine(ftp.Root, "up", "a.txt")));
            }
        }

        // Tools > Options with the other scene sort order: the scene list fills
        private void changeSortOrder(Form1 form1)
        {
            answers[typeof(Options)] = f =>
            {
                Options o = (Options)f;
                (o.radioButtonByName.Checked ? o.radioButtonByTime : o.radioButtonByName).Checked = true;
                o.buttonOk.PerformClick();
            };
            call(form1, "optionToolStripMenuItem_Click", null, null);
        }

        // answers each SetPassword with the password; counts the times it asks
        private int[] answerPassword(string password)
        {
            // A one-element array so the lambda's count is visible to the caller after it returns.
            int[] asked = { 0 };
            answers[typeof(SetPassword)] = f =>
            {
                SetPassword sp = (SetPassword)f;
                asked[0]++;
                sp.textBoxPassword.Text = password;
                sp.textBoxConfirm.Text = password;
                sp.buttonOk.PerformClick();
            };
            return asked;
        }

        // a job with .NET's check that the controls are touched from the window's own thread only
        private static void windowThreadOnly(Action job)
        {
            // Restored to false in finally, so later tests run without the check even if the job
            // throws.
            Control.CheckForIllegalCrossThreadCalls = true;
            try
            {
                job();
            }
            finally
            {
                Control.CheckForIllegalCrossThreadCalls = false;
            }
        }

        // File > New Scene Point, filled in as a user does; waits until the compare that follows is shown
        private void newScene(Form1 form1, string name, string source, int sourceType, string dest, int destType, string reply)
        {
            compare(form1, () => newSceneStarts(form1, name, source, sourceType, dest, destType, reply));
        }

        private void newSceneStarts(Form1 form1, string name, string source, int sourceType, string dest, int destType, string reply)
        {
            answers[typeof(FolderSelect)] = f =>
            {
                FolderSelect fs = (FolderSelect)f;
                fs.textBoxSyncName.Text = name;
                fs.comboBoxLeftMode.SelectedIndex = sourceType;
                fs.comboBoxRightMode.SelectedIndex = destType;
                fs.textBoxSource.Text = source;
                fs.textBoxDestination.Text = dest;
                // Mode 2 needs the browse button, which asks for the FTP login; the text box alone
                // is not enough.
                if (destType == 2)
                    ((Button)fs.Controls["buttonBrowseDest"]).PerformClick();
                fs.buttonOk.PerformClick();
            };
            // Set before the menu call, so message boxes raised during the new scene are answered
            // with this button.
            messageReply = reply;
            call(form1, "newSyncPointToolStripMenuItem_Click", null, null);
            // Removed so that a later FolderSelect is not filled with this scene's values.
            answers.Remove(typeof(FolderSelect));
        }

        // runs a job that ends in a compare and waits until the compare is shown
        private void compare(Form1 form1, Action job)
        {
            // Cleared first so that a true left over from an earlier compare cannot end the wait
            // at once.
            field(form1, "hasScaned", false);
            job();
            // One minute; the loop fails the test rather than hang.
            DateTime until = DateTime.Now.AddSeconds(60);
            while (!(bool)field(form1, "hasScaned") || ((BackgroundWorker)field(form1, "backgroundWorker1")).IsBusy)
            {
                Assert.True(DateTime.Now < until, "the compare did not finish");
                Application.DoEvents();
            }
        }

        private string messageReply;

        /// <summary>
        /// Handles at most one form per tick: the first visible match answers and returns, and any
        /// other dialog waits for the next tick.
        /// </summary>
        private void answerDialogs(object sender, EventArgs e)
        {
            // A snapshot, since answering can close forms and change Application.OpenForms.
            foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Visible).ToList())
            {
                Action<Form> answer;
                if (answers.TryGetValue(f.GetType(), out answer))
                {
                    answer(f);
                    return;
                }
                // A form with a private msgbox_text field counts as a message box.
                FieldInfo text = f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                if (text != null || f is ShowInforForm)
                {
                    seen.Add(text == null ? "trial" : (string)text.GetValue(f));
                    // Button captions are compared with their & access-key marks removed, so
                    // "&Yes" matches "Yes".
                    Button yes = f.Controls.OfType<Button>().FirstOrDefault(b => b.Text.Replace("&", "") == messageReply);
                    if (yes != null)
                        yes.PerformClick();
                    else
                        f.Close();
                    return;
                }
            }
        }

        // starts the program's main window as Program.Main does
        private Form1 start()
        {
            // Show, not ShowDialog, so the test keeps control; DoEvents then lets the window's
            // Load and first paint run.
            Form1 form1 = new Form1();
            started.Add(form1);
            form1.Show();
            Application.DoEvents();
            return form1;
        }

        private string makeTree(string name)
        {
            string root = Path.Combine(dir, name);
            Directory.CreateDirectory(Path.Combine(root, "sub", "deep"));
            Directory.CreateDirectory(Path.Combine(root, "other"));
            File.WriteAllText(Path.Combine(root, "a.txt"), "hello");
            File.WriteAllText(Path.Combine(root, "sub", "b.txt"), "world");
            File.WriteAllText(Path.Combine(root, "sub", "deep", "c.txt"), "deep");
            File.WriteAllText(Path.Combine(root, "other", "empty.txt"), "");
            // whole seconds: Mono sets a file's time to the microsecond only
            foreach (string file in Directory.GetFiles(root, "*", SearchOption.AllDirectories))
                File.SetLastWriteTime(file, new DateTime(2020, 1, 2, 3, 4, 5));
            return root;
        }

        private static List<string> tree(string root)
        {
            // Each entry is its path below root, plus " " and the content for a file or "/" for a
            // folder, e.g. "/sub/b.txt world" and "/sub/" on Unix. Ordinal sorting makes two trees
            // comparable whatever order they were listed in.
            return Directory.GetFileSystemEntries(root, "*", SearchOption.AllDirectories)
                .Select(p => p.Substring(root.Length) + (File.Exists(p) ? " " + File.ReadAllText(p) : "/"))
                .OrderBy(p => p, StringComparer.Ordinal).ToList();
        }

        private static Gridrows grid(Form1 form1)
        {
            return (Gridrows)field(form1, "gridRows");
        }

        private static DataSet data(Form1 form1)
        {
            return (DataSet)field(form1, "myData");
        }

        private static object field(object target, string name, object value = null)
        {
            // GetField returns null for an unknown name, so a misspelt name ends in a
            // NullReferenceException.
            FieldInfo f = target.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance);
            // Only a non-null value is written, so a field can't be set to null here. A boxed
            // false is not null, so compare's reset does get written.
            if (value != null)
                f.SetValue(target, value);
            return f.GetValue(target);
        }

        private static void call(object target, string name, params object[] args)
        {
            // Event handlers get null sender and args here. An exception they throw comes back
            // wrapped in TargetInvocationException.
            target.GetType().GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(target, args);
        }
    }
}
