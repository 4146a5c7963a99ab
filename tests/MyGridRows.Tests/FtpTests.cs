/*
 * Checks the static FtpAction calls against the shared FTP server: each call runs inside
 * MessageBoxes, which counts the message boxes it raises, and results are read straight from the
 * server's Root folder or the local download.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using MyGridRows;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// FtpAction against a local FTP server, with a timer that closes (and counts) the
/// message boxes they show (Mono's MessageBox is a form). WinForms on two test threads at once
/// hangs now and then under Mono, so this assembly's tests run one by one.
/// </summary>
public class FtpTests : IClassFixture<FtpServerFixture>
{
    readonly FtpServerFixture ftp;
    const string User = FtpServerFixture.User;
    const string Pass = FtpServerFixture.Password;

    public FtpTests(FtpServerFixture ftp)
    {
        this.ftp = ftp;
    }

    /// <summary>
    /// A WinForms timer ticks only while a message loop runs, such as the one of a modal box, so
    /// every 200 ms during call it closes and counts any message box; disposing it stops that.
    /// </summary>
    internal static int MessageBoxes(Action call)
    {
        int shown = 0;
        Timer timer = new Timer();
        timer.Interval = 200;
        timer.Tick += delegate
        {
            // Mono's message box form is a class nested in MessageBox, so DeclaringType picks it
            // out; the list is copied first because closing changes OpenForms.
            foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.GetType().DeclaringType == typeof(MessageBox)).ToArray())
            {
                shown++;
                f.Close();
            }
        };
        timer.Start();
        call();
        timer.Dispose();
        return shown;
    }

    [Fact]
    public void UploadCreateFolderDownloadAndDeleteFolder()
    {
        byte[] data = new byte[300000];
        // Seed 7 makes the 300,000 random bytes the same on every run.
        new Random(7).NextBytes(data);
        string local = Path.GetTempFileName();
        string back = local + ".back";
        File.WriteAllBytes(local, data);
        string dir = ftp.Url + "/dir";

        Assert.Equal(0, MessageBoxes(() =>
        {
            FtpAction.CreateFolder(dir, User, Pass);
            FtpAction.CreateFolder(dir + "/sub", User, Pass);
            FtpAction.Upload(dir + "/data.bin", local, User, Pass);
            FtpAction.Upload(dir + "/sub/copy.bin", local, User, Pass);
            FtpAction.Download(dir + "/data.bin", back, User, Pass);
        }));
        Assert.Equal(data, File.ReadAllBytes(Path.Combine(ftp.Root, "dir", "sub", "copy.bin")));
        Assert.Equal(data, File.ReadAllBytes(back));

        // Deleting dir, which holds a file and a sub folder with another file, must leave no
        // folder on the server and no message box.
        Assert.Equal(0, MessageBoxes(() => FtpAction.Delete(dir, User, Pass, true)));
        Assert.False(Directory.Exists(Path.Combine(ftp.Root, "dir")));
        File.Delete(local);
        File.Delete(back);
    }

    [Fact]
    public void WrongPasswordIsReported()
    {
        File.WriteAllText(Path.Combine(ftp.Root, "there.txt"), "x");
        string local = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));

        Stopwatch watch = Stopwatch.StartNew();
        Assert.Equal(1, MessageBoxes(() => FtpAction.Download(ftp.Url + "/there.txt", local, User, "wrong")));
        // A wrong login must end in one message box within 20 s, and no local file may be made.
        Assert.True(watch.Elapsed < TimeSpan.FromSeconds(20), "took " + watch.Elapsed);
        Assert.False(File.Exists(local));
    }
}
