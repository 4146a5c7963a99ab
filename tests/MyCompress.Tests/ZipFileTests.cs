/*
 * Runs ZipFile through whole archive round trips: a folder tree is packed into a .exc archive,
 * changed through ZipFile's item methods, then reopened and extracted so its files can be compared
 * with the source folder as path=content lines. ZipFile shows modal dialogs, so each call that may
 * ask is wrapped in Answer, a WinForms timer that fills in SetPassword dialogs and closes message
 * boxes while the modal loop runs, logging each one into seen. PackTree and PackEmptyFolder clear
 * seen after packing, so a test's assertions see only its own dialogs.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows.Forms;
using MyCompress;
using Xunit;

namespace MyCompress.Tests
{
    // ZipFile asks the password in modal dialogs and keeps it in a static field, so these tests run one after another (one class).
    public class ZipFileTests : IDisposable
    {
        /// <summary>
        /// Each test instance gets its own folder under the temp directory; Dispose removes it with
        /// everything packed or extracted in it.
        /// </summary>
        private readonly string dir = Path.Combine(Path.GetTempPath(), "exc_" + Guid.NewGuid().ToString("N"));
        private readonly List<string> seen = new List<string>();   // the dialogs shown, in order

        public ZipFileTests()
        {
            Directory.CreateDirectory(dir);
        }

        public void Dispose()
        {
            Directory.Delete(dir, true);
        }

        [Fact]
        public void WrongPasswordIsRefusedAndRightOneOpens()
        {
            string exc = PackEmptyFolder("right", "right.exc");
            PackEmptyFolder("other", "other.exc");   // the session now holds another password, so opening asks

            ZipFile zip;
            // Three wrong answers each bring the problems message, and after the third the damage
            // message ends the attempt with myFolder null; Answer repeats its last answer, so one
            // tuple covers every prompt.
            using (Answer(("wrong", "")))
                zip = new ZipFile(exc);
            Assert.Null(zip.myFolder);
            Assert.False(zip.isGoodState);
            string problems = "Your password has problems.";
            Assert.Equal(new[] { "password", problems, "password", problems, "password", problems,
                "Either the password is not right or the file " + exc + " has been damaged." }, seen);

            seen.Clear();
            // With the right password one prompt is enough, and the root folder item comes back at
            // index 0.
            using (Answer(("right", "")))
                zip = new ZipFile(exc);
            Assert.Equal(new[] { "password" }, seen);
            Assert.Equal(0, zip.myFolder.myList[0].index);
        }

        [Fact]
        public void MismatchedConfirmationAsksAgain()
        {
            // The first answer's confirmation differs, which brings a message and a second prompt;
            // the queue then holds only ("one", "one"), used from then on.
            using (Answer(("one", "two"), ("one", "one")))
                new ZipFile(dir, Path.Combine(dir, "x.exc"));
            Assert.Equal(new[] { "password+confirm", "Please input same password.", "password+confirm" }, seen);
        }

        [Fact]
        public void DeletingItemsAfterAnEmptyOneKeepsTheOthers()
        {
            string added = Path.Combine(dir, "d.txt");
            File.WriteAllText(added, "delta");
            // PackTree makes a new source folder and archive on each pass, so each of the three
            // post-processing variants starts from an unchanged archive; the second waits with
            // wait4T1Finish before the archive is read again.
            foreach (Action<ZipFile> postProcess in new Action<ZipFile>[] { z => z.PostProcessDeletingForSync(),
                z => { z.PostProcessDeleting(); z.wait4T1Finish(); }, z => z.PostProcessDeleting_keep() })
            {
                string exc = PackTree(out string source);
                ZipFile zip = new ZipFile(exc);
                Item root = zip.myFolder.myList[0];
                // a file only on the other side gets an empty item, which a copy refills; then a.txt is deleted
                zip.RefillItem(added, 0, zip.AddEmptyItem(0, root.index));
                zip.WillDeleteItem(zip.getItemInSubs(root, "a.txt", false));
                postProcess(zip);
                // The same two changes are made to the source folder, so an equal tree shows the
                // archive kept b.txt and sub/c.txt intact around the deleted and refilled items.
                File.Delete(Path.Combine(source, "a.txt"));
                File.Copy(added, Path.Combine(source, "d.txt"));
                Assert.Equal(Tree(source), Extracted(exc));
            }
        }

        [Fact]
        public void ChangedPasswordOfAnotherLengthKeepsTheItems()
        {
            string exc = PackTree(out string source);
            // The new password is longer than pa55; Extracted then opens without any prompt, so
            // the session password follows the change.
            new ZipFile(exc).changePassword("a longer password");
            Assert.Equal(Tree(source), Extracted(exc));
        }

        [Fact]
        public void RecoveryKeepsTheItemsAndStopsAtTheIndex()
        {
            string exc = PackTree(out string source);
            ZipFile zip = new ZipFile(exc);
            // After problemSolver, reopening must give itemName values equal to these bare file
            // names, in the same order.
            string[] names = zip.myFolder.myList.Select(i => Path.GetFileName(i.itemName)).ToArray();
            zip.progressBar = new ToolStripProgressBar();
            zip.problemSolver();
            Assert.Equal(names, new ZipFile(exc).myFolder.myList.Select(i => i.itemName));
            Assert.Equal(Tree(source), Extracted(exc));
        }

        [Fact]
        public void ExtractingIntoAMissingFolderSaysSoAndOnAWorkerMovesTheBarOnItsOwnThread()
        {
            ZipFile zip = new ZipFile(PackTree(out string source));
            string missing = Path.Combine(dir, "missing");
            // Extracting a.txt into a folder that does not exist shows exactly one message box;
            // the empty answer goes unused because no password is asked.
            using (Answer(("", "")))
                zip.ExtractItem(zip.getItemInSubs(zip.myFolder.myList[0], "a.txt", false), missing);
            Assert.Equal(new[] { "File " + Path.Combine(missing, "a.txt") + " can't save back so move it to somewhere manually then try again." }, seen);

            // as Form1 unpacks an archive for an FTP side: on its worker, with the window's status bar
            string back = Path.Combine(dir, "back");
            Directory.CreateDirectory(back);
            using (Form form = new Form())
            {
                StatusStrip strip = new StatusStrip();
                zip.progressBar = new ToolStripProgressBar { Maximum = 1000 };
                strip.Items.Add(zip.progressBar);
                form.Controls.Add(strip);
                form.Show();
                // With this flag set, touching the bar from the worker thread throws, so the task
                // only succeeds if ExtractFolder moves the bar through the window's thread.
                Control.CheckForIllegalCrossThreadCalls = true;
                try
                {
                    Task extract = Task.Run(() => zip.ExtractFolder(zip.myFolder.myList[0], back));
                    // The test thread pumps messages until the task ends, so calls the worker
                    // marshals to the form's thread can run instead of waiting forever.
                    while (!extract.IsCompleted)
                        Application.DoEvents();
                    // Wait rethrows any exception from the worker, such as a cross-thread error.
                    extract.Wait();
                }
                finally
                {
                    // Switched off in finally so the flag does not outlast a failed extraction.
                    Control.CheckForIllegalCrossThreadCalls = false;
                }
            }
            Assert.Equal(Tree(source), Tree(back));
        }

        // source/a.txt, b.txt (compressed), sub/c.txt, packed with a password of its own
        private string PackTree(out string source)
        {
            // Each call packs a new tree under its own GUID folder, and the archive is written
            // beside it as source.exc.
            source = Path.Combine(dir, Guid.NewGuid().ToString("N"), "source");
            Directory.CreateDirectory(Path.Combine(source, "sub"));
            File.WriteAllText(Path.Combine(source, "a.txt"), "alpha");
            // The numbers 0 to 1999 joined by commas give 8,889 characters of repetitive text
            // (6,890 digits and 1,999 commas).
            File.WriteAllText(Path.Combine(source, "b.txt"), string.Join(",", Enumerable.Range(0, 2000)));
            File.WriteAllText(Path.Combine(source, "sub", "c.txt"), "charlie");
            string exc = source + ".exc";
            // Both answers are pa55 so the confirmation matches; this also sets the session
            // password that Extracted later relies on.
            using (Answer(("pa55", "pa55")))
            {
                ZipFile zip = new ZipFile(source, exc);
                Pack(zip, source, -1);
                zip.Save();
            }
            seen.Clear();
            return exc;
        }

        // opens the archive again (the session's password) and extracts it into a new folder: no message shown
        private string[] Extracted(string exc)
        {
            string back = Path.Combine(dir, Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(back);
            // If a prompt did appear, it would be logged in seen and the Empty assertion below
            // fails.
            using (Answer(("", "")))
            {
                ZipFile zip = new ZipFile(exc);
                zip.ExtractFolder(zip.myFolder.myList[0], back);
            }
            Assert.Empty(seen);
            return Tree(back);
        }

        private static string[] Tree(string folder)
        {
            // Sorting the full paths and cutting off the folder prefix makes two trees comparable
            // line by line, e.g. "/sub/c.txt=charlie" with its leading separator.
            return Directory.GetFiles(folder, "*", SearchOption.AllDirectories).OrderBy(f => f)
                .Select(f => f.Substring(folder.Length) + "=" + File.ReadAllText(f)).ToArray();
        }

        private string PackEmptyFolder(string password, string name)
        {
            string folder = Path.Combine(dir, name + ".folder");
            Directory.CreateDirectory(folder);
            using (Answer((password, password)))
            {
                ZipFile zip = new ZipFile(folder, Path.Combine(dir, name));
                Pack(zip, folder, -1);
                zip.Save();
            }
            seen.Clear();
            return Path.Combine(dir, name);
        }

        // Form1.CopyFolderForZip: the folder, its files, then its subfolders
        private static void Pack(ZipFile zip, string folder, int upIndex)
        {
            // Kind 1 adds a folder item and 0 a file item; upIndex -1 makes the first folder the
            // root, and each child is attached by its parent's index.
            Item itm = zip.AddItem(folder, 1, upIndex);
            foreach (string file in Directory.GetFiles(folder))
                Assert.NotNull(zip.AddItem(file, 0, itm.index));
            foreach (string sub in Directory.GetDirectories(folder))
                Pack(zip, sub, itm.index);
        }

        // The user: types the next answer into SetPassword (the last answer again when none is left) and clicks OK,
        // reads and closes a message box.
        private Timer Answer(params (string password, string confirm)[] answers)
        {
            Queue<(string, string)> queue = new Queue<(string, string)>(answers);
            Timer timer = new Timer();
            timer.Interval = 50;
            timer.Tick += (s, e) =>
            {
                // Only visible forms are looked at, and the handler returns after the first one it
                // answers, so each 50 ms tick deals with at most one dialog.
                foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Visible).ToList())
                {
                    SetPassword sp = f as SetPassword;
                    // Answers are dequeued while more than one is left, then the last is only
                    // peeked, so it is given at every later prompt.
                    if (sp != null)
                    {
                        (string password, string confirm) = queue.Count > 1 ? queue.Dequeue() : queue.Peek();
                        // An enabled confirm box tells a new-password prompt apart from an opening
                        // one.
                        seen.Add(sp.textBoxConfirm.Enabled ? "password+confirm" : "password");
                        sp.textBoxPassword.Text = password;
                        if (sp.textBoxConfirm.Enabled)
                            sp.textBoxConfirm.Text = confirm;
                        // After more than 12 logged dialogs the prompt is closed instead of
                        // confirmed, so code that keeps asking ends and the test fails on its
                        // assertions instead of hanging.
                        if (seen.Count > 12)
                            sp.Close();
                        else
                            sp.buttonOk.PerformClick();
                        return;
                    }
                    // Message boxes are recognised by a private msgbox_text field, read by
                    // reflection to log the message text.
                    FieldInfo text = f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                    if (text != null)
                    {
                        seen.Add((string)text.GetValue(f));
                        f.Close();
                        return;
                    }
                }
            };
            // The timer is returned for a using block; disposing it at the end of the block stops
            // the answering.
            timer.Start();
            return timer;
        }
    }
}
