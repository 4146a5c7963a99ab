using System;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using Microsoft.Win32;
using MySync.MySyncDataSetTableAdapters;
using Xunit;

namespace MySync.Tests
{
    public partial class Form1Tests
    {
        // The start as a user meets it: a first start shows the trial notice, a later one the days left,
        // and once the 45 days are over, Cancel on ExpireNote ends the program with its message.
        [Fact]
        public void StartShowsTrialThenDaysLeftAndAfterTrialEnds()
        {
            // a first start: no database and no trace in the registry
            File.Delete(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "CompareDiff", "mySync"));
            Registry.CurrentUser.DeleteSubKeyTree("Software\\mngt\\apps", false);
            start();
            Assert.Equal(new[] { "trial" }, seen);
            seen.Clear();
            Form1 form1 = start();
            Assert.Equal(new[] { "You have not registered. You have 45 days to left." }, seen);

            // 46 days after the trial's start; the program then ends the process, so it starts in one of its own
            string database = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "CompareDiff", "mySync");
            DataRow register = data(form1).Tables["ParaMeters"].Rows.Find(2);
            long trialStart = Convert.ToInt64(register["paraTime"]);
            ParaMetersTableAdapter adpParaMeters = (ParaMetersTableAdapter)field(form1, "adpParaMeters");
            register["paraTime"] = trialStart - TimeSpan.FromDays(46).Ticks;
            adpParaMeters.Update(register);
            Directory.CreateDirectory(Path.Combine(dir, "CompareDiff"));
            File.Copy(database, Path.Combine(dir, "CompareDiff", "mySync"));
            register["paraTime"] = trialStart;
            adpParaMeters.Update(register);

            ProcessStartInfo psi = new ProcessStartInfo("mono", "\"" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "MySync.Tests.exe") + "\"");
            psi.UseShellExecute = false;
            psi.RedirectStandardOutput = true;
            psi.EnvironmentVariables["HOME"] = dir;
            Process program = Process.Start(psi);
            string shown = program.StandardOutput.ReadToEnd();
            Assert.True(program.WaitForExit(60000));
            Assert.Equal(0, program.ExitCode);
            Assert.Equal("expired|Sorry, this software has expired.", shown.Trim());
        }

        // The program in a process of its own, for the start above: prints the dialogs it showed when it ends.
        static void Main()
        {
            Form1Tests tests = new Form1Tests();
            tests.answers[typeof(ExpireNote)] = f =>
            {
                tests.seen.Add("expired");
                ((ExpireNote)f).buttonCancel.PerformClick();
            };
            AppDomain.CurrentDomain.ProcessExit += (s, e) =>
            {
                Console.WriteLine(string.Join("|", tests.seen));
                Directory.Delete(tests.dir, true);
            };
            tests.start();
        }

        // Help > Register: a name and a code go to the licence server, which refuses, so Form1 answers
        // that there is no licence and stays unregistered.
        [Fact]
        public void RegisterWithNameAndCodeIsRefused()
        {
            Form1 form1 = start();
            answers[typeof(RegisterSync)] = f =>
            {
                RegisterSync reg = (RegisterSync)f;
                reg.textBoxUserName.Text = "A User";
                reg.textBoxRegCode.Text = "1234-5678";
                reg.buttonOk.PerformClick();
                answers.Remove(typeof(RegisterSync));
            };
            seen.Clear();
            call(form1, "registerToolStripMenuItem_Click", null, null);
            Assert.Equal(new[] { "Sorry, you don't have the lisence." }, seen);
            Assert.Equal("1919", data(form1).Tables["ParaMeters"].Rows.Find(2)["paraValue"]);
        }

        // Help > About: the version and the registration state.
        [Fact]
        public void AboutShowsVersionAndNotRegistered()
        {
            Form1 form1 = start();
            string[] labels = null;
            answers[typeof(About)] = f =>
            {
                About about = (About)f;
                labels = new[] { about.labelVersion.Text, about.labelRegister.Text };
                about.Close();
            };
            call(form1, "aboutToolStripMenuItem_Click", null, null);
            Assert.Equal(new[] { "Version 2.03 (2012-07-11)", "Not registered" }, labels);
        }
    }
}
