using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using MyCompress;
using Xunit;

namespace MyCompress.Tests
{
    // ZipFile asks the password in modal dialogs and keeps it in a static field, so these tests run one after another (one class).
    public class ZipFileTests : IDisposable
    {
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
        public void PackedFolderExtractsIntoEmptyFolderWithSameFilesAndContents()
        {
            string source = Path.Combine(dir, "source");
            Random random = new Random(1);
            Write(Path.Combine(source, "a.txt"), string.Concat(Enumerable.Range(0, 30000).Select(i => random.Next() + "\n")));
            Write(Path.Combine(source, "empty.txt"), "");
            Write(Path.Combine(source, "sub", "b.bin"), Guid.NewGuid().ToString() + Guid.NewGuid());
            Write(Path.Combine(source, "sub", "deeper", "c.jpg"), "not compressed by its extension");
            Directory.CreateDirectory(Path.Combine(source, "emptyFolder"));
            string exc = Path.Combine(dir, "packed.exc");

            // as Form1 packs a folder: new ZipFile(folder, file) asks the password twice, CopyFolderForZip, then Save
            using (Answer(("s3cret", "s3cret")))
            {
                ZipFile packed = new ZipFile(source, exc);
                Pack(packed, source, -1);
                packed.Save();
            }
            Assert.Equal(new[] { "password+confirm" }, seen);

            // as Form1 extracts: new ZipFile(file), progressBar, ExtractFolder(myList[0], folder)
            ZipFile zip = new ZipFile(exc);
            Assert.True(zip.isGoodState);
            List<Item> items = zip.myFolder.myList;
            Assert.Equal(Enumerable.Range(0, items.Count), items.Select(i => i.index));
            Assert.Equal(new object[] { 1, -1, source }, new object[] { items[0].type, items[0].upIndex, items[0].itemName });
            Assert.All(items.Skip(1), i => Assert.Equal(1, items.Single(up => up.index == i.upIndex).type));

            ToolStripProgressBar bar = new ToolStripProgressBar();
            bar.Maximum = Convert.ToInt32(zip.totalCompressSize / 1000) + 5;
            zip.progressBar = bar;
            string dest = Path.Combine(dir, "dest");
            Directory.CreateDirectory(dest);
            zip.ExtractFolder(zip.myFolder.myList[0], dest);

            Assert.Equal(Tree(source), Tree(dest));
            Assert.InRange(bar.Value, 1, bar.Maximum);
        }

        [Fact]
        public void WrongPasswordIsRefusedAndRightOneOpens()
        {
            string exc = PackEmptyFolder("right", "right.exc");
            PackEmptyFolder("other", "other.exc");   // the session now holds another password, so opening asks

            ZipFile zip;
            using (Answer(("wrong", "")))
                zip = new ZipFile(exc);
            Assert.Null(zip.myFolder);
            Assert.False(zip.isGoodState);
            string problems = "Your password has problems.";
            Assert.Equal(new[] { "password", problems, "password", problems, "password", problems,
                "Either the password is not right or the file " + exc + " has been damaged." }, seen);

            seen.Clear();
            using (Answer(("right", "")))
                zip = new ZipFile(exc);
            Assert.Equal(new[] { "password" }, seen);
            Assert.Equal(0, zip.myFolder.myList[0].index);
        }

        [Fact]
        public void MismatchedConfirmationAsksAgain()
        {
            using (Answer(("one", "two"), ("one", "one")))
                new ZipFile(dir, Path.Combine(dir, "x.exc"));
            Assert.Equal(new[] { "password+confirm", "Please input same password.", "password+confirm" }, seen);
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
                foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Visible).ToList())
                {
                    SetPassword sp = f as SetPassword;
                    if (sp != null)
                    {
                        (string password, string confirm) = queue.Count > 1 ? queue.Dequeue() : queue.Peek();
                        seen.Add(sp.textBoxConfirm.Enabled ? "password+confirm" : "password");
                        sp.textBoxPassword.Text = password;
                        if (sp.textBoxConfirm.Enabled)
                            sp.textBoxConfirm.Text = confirm;
                        if (seen.Count > 12)
                            sp.Close();
                        else
                            sp.buttonOk.PerformClick();
                        return;
                    }
                    FieldInfo text = f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                    if (text != null)
                    {
                        seen.Add((string)text.GetValue(f));
                        f.Close();
                        return;
                    }
                }
            };
            timer.Start();
            return timer;
        }

        private static void Write(string path, string text)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, text);
            File.SetLastWriteTime(path, new DateTime(2020, 1, 2, 3, 4, 5));
        }

        // every folder and file below root, with the file's contents and modification time
        private static List<string> Tree(string root)
        {
            return Directory.GetFileSystemEntries(root, "*", SearchOption.AllDirectories)
                .Select(p => p.Substring(root.Length) + (File.Exists(p) ? " " + File.ReadAllText(p).GetHashCode() + " " + File.GetLastWriteTime(p) : "/"))
                .OrderBy(p => p, StringComparer.Ordinal).ToList();
        }
    }
}
