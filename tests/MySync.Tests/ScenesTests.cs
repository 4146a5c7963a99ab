using System;
using System.Linq;
using System.Windows.Forms;
using MySync;
using Xunit;

namespace MySync.Tests
{
    public class ScenesTests
    {
        // Runs action on the open dialog of type T once it is shown (the dialog is modal).
        private static Timer Answer<T>(Action<T> action) where T : Form
        {
            Timer timer = new Timer();
            timer.Interval = 100;
            timer.Tick += (s, e) =>
            {
                T form = Application.OpenForms.OfType<T>().FirstOrDefault();
                if (form != null)
                {
                    timer.Stop();
                    action(form);
                }
            };
            timer.Start();
            return timer;
        }

        private static FolderSelect NewFolderSelect()
        {
            // as Form1.newSyncPointToolStripMenuItem_Click prepares it
            FolderSelect folderSelect = new FolderSelect();
            folderSelect.buttonOk.DialogResult = DialogResult.OK;
            folderSelect.buttonCancel.DialogResult = DialogResult.Cancel;
            folderSelect.comboBoxLeftMode.SelectedIndex = 0;
            folderSelect.comboBoxRightMode.SelectedIndex = 0;
            return folderSelect;
        }

        [Fact]
        public void FolderSelect_Ok_SetsSourceAndDestTypeFromTheCombos()
        {
            FolderSelect folderSelect = NewFolderSelect();
            Answer<FolderSelect>(f =>
            {
                f.comboBoxLeftMode.SelectedIndex = 1;
                f.comboBoxRightMode.SelectedIndex = 2;
                f.buttonOk.PerformClick();
            });

            Assert.Equal(DialogResult.OK, folderSelect.ShowDialog());
            Assert.Equal(1, folderSelect.sourceType);
            Assert.Equal(2, folderSelect.destType);
        }

        [Fact]
        public void FolderSelect_FtpBrowse_FillsThatSidesFtpFieldsFromFtpLogin()
        {
            FolderSelect folderSelect = NewFolderSelect();
            int step = 0;
            // a second timer answers FtpLogin: under Mono a timer does not tick again while its Tick runs
            Timer loginTimer = new Timer();
            loginTimer.Interval = 100;
            loginTimer.Tick += (s, e) =>
            {
                FtpLogin login = Application.OpenForms.OfType<FtpLogin>().FirstOrDefault();
                if (login != null)
                {
                    login.textBoxServerName.Text = step == 1 ? "ftp://127.0.0.1:2121" : "ftp://127.0.0.1:2122";
                    login.textBoxDirectory.Text = step == 1 ? "left" : "right/sub";
                    login.textBoxUserName.Text = step == 1 ? "userL" : "userR";
                    login.textBoxPassword.Text = step == 1 ? "passL" : "passR";
                    login.buttonOk.PerformClick();
                }
            };
            loginTimer.Start();
            Answer<FolderSelect>(f =>
            {
                step = 1;
                f.comboBoxLeftMode.SelectedIndex = 2;
                ((Button)f.Controls["buttonBrowseSource"]).PerformClick();
                step = 2;
                f.comboBoxRightMode.SelectedIndex = 2;
                ((Button)f.Controls["buttonBrowseDest"]).PerformClick();
                step = 3;
                loginTimer.Stop();
                f.buttonOk.PerformClick();
            });

            Assert.Equal(DialogResult.OK, folderSelect.ShowDialog());
            Assert.Equal(3, step);
            Assert.Equal("ftp://127.0.0.1:2121/left", folderSelect.ftpSourceServerName);
            Assert.Equal("userL", folderSelect.ftpSourceUserName);
            Assert.Equal("passL", folderSelect.ftpSourcePassword);
            Assert.Equal("ftp://127.0.0.1:2121/left", folderSelect.textBoxSource.Text);
            Assert.Equal("ftp://127.0.0.1:2122/right/sub", folderSelect.ftpDestServerName);
            Assert.Equal("userR", folderSelect.ftpDestUserName);
            Assert.Equal("passR", folderSelect.ftpDestPassword);
            Assert.Equal("ftp://127.0.0.1:2122/right/sub", folderSelect.textBoxDestination.Text);
        }

        [Fact]
        public void Options_SortRadios_AreAlternatives()
        {
            // Form1 reads only radioButtonByName.Checked to choose between name and time
            Options options = new Options();
            options.buttonOk.DialogResult = DialogResult.OK;
            options.radioButtonByName.Checked = true;
            options.radioButtonByTime.Checked = false;
            Answer<Options>(f =>
            {
                f.radioButtonByTime.PerformClick();
                f.buttonOk.PerformClick();
            });

            Assert.Equal(DialogResult.OK, options.ShowDialog());
            Assert.False(options.radioButtonByName.Checked);
        }
    }
}
