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
    }
}
