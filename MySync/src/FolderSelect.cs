/*
 * Collects a sync's name, comments, source and destination, where each side's combo box index
 * chooses folder, .exc file or FTP. The browse buttons fill each path text box in one of two ways.
 * FTP goes through FtpLogin, whose server path and credentials are also kept in the public ftp
 * fields. The other modes use BrowsePath's file and folder pickers. OK copies both mode indices
 * into sourceType and destType, for the caller to read along with the public controls.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace MySync
{
    public class FolderSelect : Form
    {
        /// <summary>
        /// Set at OK: 0 Folder, 1 .Exc file, 2 Ftp, matching the combo box items; -1 if no mode was
        /// selected.
        /// </summary>
        public int sourceType;
        public int destType;
        public string ftpSourceServerName;
        public string ftpSourceUserName;
        public string ftpSourcePassword;
        public string ftpDestServerName;
        public string ftpDestUserName;
        public string ftpDestPassword;

        public FolderSelect()
        {
            InitializeComponent();
        }

        private void buttonOk_Click(object sender, EventArgs e)
        {
            sourceType = comboBoxLeftMode.SelectedIndex;
            destType = comboBoxRightMode.SelectedIndex;
        }

        private void buttonBrowseSource_Click(object sender, EventArgs e)
        {
            if (comboBoxLeftMode.SelectedIndex == 2)
            {
                FtpLogin frmFtpLogin = ShowFtpLogin(textBoxSource.Text);
                if (frmFtpLogin.DialogResult == DialogResult.OK)
                {
                    ftpSourceServerName = Path.Combine(frmFtpLogin.textBoxServerName.Text, frmFtpLogin.textBoxDirectory.Text).Replace('\\', '/');
                    ftpSourceUserName = frmFtpLogin.textBoxUserName.Text;
                    ftpSourcePassword = frmFtpLogin.textBoxPassword.Text;
                    textBoxSource.Text = ftpSourceServerName;
                }
            }
            else
            {
                // The source must already exist, so an open-file dialog is used here, unlike the
                // destination.
                textBoxSource.Text = BrowsePath(comboBoxLeftMode.SelectedIndex, textBoxSource.Text, new OpenFileDialog());
            }
        }

        private void buttonBrowseDest_Click(object sender, EventArgs e)
        {
            if (comboBoxRightMode.SelectedIndex == 2)
            {
                FtpLogin frmFtpLogin = ShowFtpLogin(textBoxDestination.Text);
                if (frmFtpLogin.DialogResult == DialogResult.OK)
                {
                    ftpDestServerName = Path.Combine(frmFtpLogin.textBoxServerName.Text, frmFtpLogin.textBoxDirectory.Text).Replace('\\', '/');
                    ftpDestUserName = frmFtpLogin.textBoxUserName.Text;
                    ftpDestPassword = frmFtpLogin.textBoxPassword.Text;
                    textBoxDestination.Text = ftpDestServerName;
                }
            }
            else
            {
                // the destination .exc file may not exist yet
                textBoxDestination.Text = BrowsePath(comboBoxRightMode.SelectedIndex, textBoxDestination.Text, new SaveFileDialog());
            }
        }

        /// <summary>
        /// Shows a modal FtpLogin whose OK button closes it with DialogResult.OK and is also
        /// triggered by Enter; the form is returned so callers can check the result and read its
        /// text boxes.
        /// </summary>
        private FtpLogin ShowFtpLogin(string path)
        {
            FtpLogin frmFtpLogin = new FtpLogin();
            frmFtpLogin.buttonOk.DialogResult = DialogResult.OK;
            frmFtpLogin.AcceptButton = frmFtpLogin.buttonOk;
            if (path.IndexOf("ftp://") == 0)
            {
                frmFtpLogin.textBoxServerName.Text = path;
            }
            frmFtpLogin.ShowDialog();
            return frmFtpLogin;
        }

        private string BrowsePath(int mode, string path, FileDialog fileDialog)
        {
            // Mode 1 is the .exc file mode; every other index, including -1, picks a folder.
            if (mode == 1)
            {
                fileDialog.Filter = "exc files (*.exc)|*.exc|All files (*.*)|*.*";
                fileDialog.FileName = path;
                if (fileDialog.ShowDialog() == DialogResult.OK)
                {
                    return fileDialog.FileName;
                }
            }
            else
            {
                FolderBrowserDialog folderBrowserDialog = new FolderBrowserDialog();
                folderBrowserDialog.SelectedPath = path;
                if (folderBrowserDialog.ShowDialog() == DialogResult.OK)
                {
                    return folderBrowserDialog.SelectedPath;
                }
            }
            // Cancelling either dialog returns the incoming path, so the text box keeps its value.
            return path;
        }

        #region Windows Form Designer generated code

        private System.Windows.Forms.Label labelSyncName;
        private System.Windows.Forms.Label labelComments;
        private System.Windows.Forms.Label labelSource;
        private System.Windows.Forms.Label labelDestination;
        public System.Windows.Forms.TextBox textBoxSyncName;
        public System.Windows.Forms.TextBox textBoxComments;
        public System.Windows.Forms.ComboBox comboBoxLeftMode;
        public System.Windows.Forms.TextBox textBoxSource;
        private System.Windows.Forms.Button buttonBrowseSource;
        public System.Windows.Forms.ComboBox comboBoxRightMode;
        public System.Windows.Forms.TextBox textBoxDestination;
        private System.Windows.Forms.Button buttonBrowseDest;
        public System.Windows.Forms.Button buttonOk;
        public System.Windows.Forms.Button buttonCancel;

        private void InitializeComponent()
        {
            this.labelSyncName = new System.Windows.Forms.Label();
            this.labelComments = new System.Windows.Forms.Label();
            this.labelSource = new System.Windows.Forms.Label();
            this.labelDestination = new System.Windows.Forms.Label();
            this.textBoxSyncName = new System.Windows.Forms.TextBox();
            this.textBoxComments = new System.Windows.Forms.TextBox();
            this.comboBoxLeftMode = new System.Windows.Forms.ComboBox();
            this.textBoxSource = new System.Windows.Forms.TextBox();
            this.buttonBrowseSource = new System.Windows.Forms.Button();
            this.comboBoxRightMode = new System.Windows.Forms.ComboBox();
            this.textBoxDestination = new System.Windows.Forms.TextBox();
            this.buttonBrowseDest = new System.Windows.Forms.Button();
            this.buttonOk = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // labelSyncName
            // 
            this.labelSyncName.AutoSize = true;
            this.labelSyncName.Location = new System.Drawing.Point(12, 15);
            this.labelSyncName.Name = "labelSyncName";
            this.labelSyncName.Text = "Sync name:";
            // 
            // textBoxSyncName
            // 
            this.textBoxSyncName.Location = new System.Drawing.Point(100, 12);
            this.textBoxSyncName.Name = "textBoxSyncName";
            this.textBoxSyncName.Size = new System.Drawing.Size(250, 20);
            this.textBoxSyncName.TabIndex = 0;
            // 
            // labelComments
            // 
            this.labelComments.AutoSize = true;
            this.labelComments.Location = new System.Drawing.Point(12, 45);
            this.labelComments.Name = "labelComments";
            this.labelComments.Text = "Comments:";
            // 
            // textBoxComments
            // 
            this.textBoxComments.Location = new System.Drawing.Point(100, 42);
            this.textBoxComments.Name = "textBoxComments";
            this.textBoxComments.Size = new System.Drawing.Size(440, 20);
            this.textBoxComments.TabIndex = 1;
            // 
            // labelSource
            // 
            this.labelSource.AutoSize = true;
            this.labelSource.Location = new System.Drawing.Point(12, 75);
            this.labelSource.Name = "labelSource";
            this.labelSource.Text = "Source:";
            // 
            // comboBoxLeftMode
            // 
            this.comboBoxLeftMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxLeftMode.FormattingEnabled = true;
            this.comboBoxLeftMode.Items.AddRange(new object[] {
            "Folder",
            ".Exc file",
            "Ftp"});
            this.comboBoxLeftMode.Location = new System.Drawing.Point(100, 72);
            this.comboBoxLeftMode.Name = "comboBoxLeftMode";
            this.comboBoxLeftMode.Size = new System.Drawing.Size(80, 21);
            this.comboBoxLeftMode.TabIndex = 2;
            // 
            // textBoxSource
            // 
            this.textBoxSource.Location = new System.Drawing.Point(186, 72);
            this.textBoxSource.Name = "textBoxSource";
            this.textBoxSource.Size = new System.Drawing.Size(318, 20);
            this.textBoxSource.TabIndex = 3;
            // 
            // buttonBrowseSource
            // 
            this.buttonBrowseSource.Location = new System.Drawing.Point(510, 70);
            this.buttonBrowseSource.Name = "buttonBrowseSource";
            this.buttonBrowseSource.Size = new System.Drawing.Size(30, 24);
            this.buttonBrowseSource.TabIndex = 4;
            this.buttonBrowseSource.Text = "...";
            this.buttonBrowseSource.Click += new System.EventHandler(this.buttonBrowseSource_Click);
            // 
            // labelDestination
            // 
            this.labelDestination.AutoSize = true;
            this.labelDestination.Location = new System.Drawing.Point(12, 105);
            this.labelDestination.Name = "labelDestination";
            this.labelDestination.Text = "Destination:";
            // 
            // comboBoxRightMode
            // 
            this.comboBoxRightMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxRightMode.FormattingEnabled = true;
            this.comboBoxRightMode.Items.AddRange(new object[] {
            "Folder",
            ".Exc file",
            "Ftp"});
            this.comboBoxRightMode.Location = new System.Drawing.Point(100, 102);
            this.comboBoxRightMode.Name = "comboBoxRightMode";
            this.comboBoxRightMode.Size = new System.Drawing.Size(80, 21);
            this.comboBoxRightMode.TabIndex = 5;
            // 
            // textBoxDestination
            // 
            this.textBoxDestination.Location = new System.Drawing.Point(186, 102);
            this.textBoxDestination.Name = "textBoxDestination";
            this.textBoxDestination.Size = new System.Drawing.Size(318, 20);
            this.textBoxDestination.TabIndex = 6;
            // 
            // buttonBrowseDest
            // 
            this.buttonBrowseDest.Location = new System.Drawing.Point(510, 100);
            this.buttonBrowseDest.Name = "buttonBrowseDest";
            this.buttonBrowseDest.Size = new System.Drawing.Size(30, 24);
            this.buttonBrowseDest.TabIndex = 7;
            this.buttonBrowseDest.Text = "...";
            this.buttonBrowseDest.Click += new System.EventHandler(this.buttonBrowseDest_Click);
            // 
            // buttonOk
            // 
            this.buttonOk.Location = new System.Drawing.Point(384, 140);
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.Size = new System.Drawing.Size(75, 25);
            this.buttonOk.TabIndex = 8;
            this.buttonOk.Text = "OK";
            this.buttonOk.Click += new System.EventHandler(this.buttonOk_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.Location = new System.Drawing.Point(465, 140);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 25);
            this.buttonCancel.TabIndex = 9;
            this.buttonCancel.Text = "Cancel";
            // 
            // FolderSelect
            // 
            this.ClientSize = new System.Drawing.Size(554, 177);
            this.Controls.Add(this.labelSyncName);
            this.Controls.Add(this.textBoxSyncName);
            this.Controls.Add(this.labelComments);
            this.Controls.Add(this.textBoxComments);
            this.Controls.Add(this.labelSource);
            this.Controls.Add(this.comboBoxLeftMode);
            this.Controls.Add(this.textBoxSource);
            this.Controls.Add(this.buttonBrowseSource);
            this.Controls.Add(this.labelDestination);
            this.Controls.Add(this.comboBoxRightMode);
            this.Controls.Add(this.textBoxDestination);
            this.Controls.Add(this.buttonBrowseDest);
            this.Controls.Add(this.buttonOk);
            this.Controls.Add(this.buttonCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FolderSelect";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "FolderSelect";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
