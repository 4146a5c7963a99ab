/*
 * Runs FtpSync's private listing against the shared FTP server: a test lays out files and folders
 * directly under the fixture's Root, builds an FtpSync, calls openFtp through OpenFtp and checks
 * the names, sizes and times it collects in currentFolders, currentFiles and their dictionaries.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using MyFtp;
using Xunit;

/// <summary>
/// FtpSync's listing code behind its access-key check: the real constructor returns early on the
/// key, keeping the credentials, and the private openFtp (with fillToArray) is called by reflection.
/// </summary>
public class FtpSyncTests : IClassFixture<FtpServerFixture>
{
    readonly FtpServerFixture ftp;

    public FtpSyncTests(FtpServerFixture ftp)
    {
        this.ftp = ftp;
    }

    static string OpenFtp(FtpSync fs, string url)
    {
        MethodInfo open = typeof(FtpSync).GetMethod("openFtp", BindingFlags.NonPublic | BindingFlags.Instance);
        // Runs on a pool thread with a 60 s limit, so a hang fails the test instead of blocking
        // the run; the second argument is passed as false.
        Task<string> t = Task.Run(() => (string)open.Invoke(fs, new object[] { url, false }));
        Assert.True(t.Wait(TimeSpan.FromSeconds(60)), "openFtp hung");
        return t.Result;
    }

    [Fact]
    public void ListsFoldersFilesSizesAndTimes()
    {
        string dir = Path.Combine(ftp.Root, "list");
        // Today's date plus one minute must come back with its minute, while the 2020 folder time
        // comes back as its date alone.
        DateTime recent = DateTime.UtcNow.Date.AddMinutes(1);
        // All five files get this time; two of them are checked against it after conversion to
        // UTC.
        DateTime fileTime = new DateTime(2021, 6, 7, 8, 9, 10);
        Directory.CreateDirectory(Path.Combine(dir, "old"));
        Directory.CreateDirectory(Path.Combine(dir, "new folder"));
        Directory.CreateDirectory(Path.Combine(dir, "d"));
        File.WriteAllText(Path.Combine(dir, "one.txt"), "hello");
        File.WriteAllBytes(Path.Combine(dir, "two words.dat"), new byte[1234]);
        File.WriteAllBytes(Path.Combine(dir, "empty.bin"), new byte[0]);
        File.WriteAllText(Path.Combine(dir, "r"), "abc");
        // Names with a space, a '#', a single letter or no content must each be listed under their
        // full name with the right size.
        File.WriteAllText(Path.Combine(dir, "C#notes.txt"), "x");
        foreach (string f in Directory.GetFiles(dir))
            File.SetLastWriteTimeUtc(f, fileTime);
        Directory.SetLastWriteTimeUtc(Path.Combine(dir, "old"), new DateTime(2020, 3, 5, 12, 30, 0));
        Directory.SetLastWriteTimeUtc(Path.Combine(dir, "new folder"), recent);

        FtpSync fs = new FtpSync(ftp.Url + "/list", FtpServerFixture.User, FtpServerFixture.Password, false, "no key");
        Assert.Null(fs.backMessage);

        Assert.Equal("Passed", OpenFtp(fs, ftp.Url + "/list"));
        Assert.Equal(new[] { "d", "new folder", "old" }, fs.currentFolders.ToArray().OrderBy(s => s));
        Assert.Equal(new[] { "C#notes.txt", "empty.bin", "one.txt", "r", "two words.dat" }, fs.currentFiles.ToArray().OrderBy(s => s));
        Assert.Equal(5, fs.currentFilesSize["one.txt"]);
        Assert.Equal(1234, fs.currentFilesSize["two words.dat"]);
        Assert.Equal(0, fs.currentFilesSize["empty.bin"]);
        Assert.Equal(3, fs.currentFilesSize["r"]);
        Assert.Equal(new DateTime(2020, 3, 5), fs.currentFoldersModTime["old"]);
        Assert.Equal(recent, fs.currentFoldersModTime["new folder"]);
        Assert.Equal(fileTime, fs.currentFilesModTime["two words.dat"].ToUniversalTime());
        Assert.Equal(fileTime, fs.currentFilesModTime["C#notes.txt"].ToUniversalTime());
    }

    [Fact]
    public void WrongPasswordIsReported()
    {
        FtpSync fs = new FtpSync(ftp.Url, FtpServerFixture.User, "wrong", false, "no key");
        string message = OpenFtp(fs, ftp.Url);
        // 530 is the FTP reply for a failed login, and it must reach the returned message; nothing
        // is listed.
        Assert.Contains("530", message);
        Assert.Empty(fs.currentFiles);
    }
}
