/*
 * Packs a chosen folder into an .exc file through ZipFile, or extracts such a file into a folder,
 * with the work done on a BackgroundWorker. A Pack or Extract click validates the text boxes,
 * builds the ZipFile, sizes the progress bar in thousands of bytes and sets packing; StartWork
 * then disables both buttons and starts the worker. RunWorkerCompleted fills the bar, shows the
 * outcome and enables the buttons again.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;

namespace MyCompress
{
    public class ZipForm : Form
    {
        /// <summary>
        /// These are shared with DoWork. They are set on the UI thread before RunWorkerAsync and
        /// stay unchanged while the worker runs, since both buttons stay disabled until
        /// RunWorkerCompleted.
        /// </summary>
        private ZipFile zipFile;
        private string folderName;
        private bool packing;
        BackgroundWorker backgroundWorker1 = new BackgroundWorker();

        public ZipForm()
        {
            InitializeComponent();
            backgroundWorker1.DoWork += new DoWorkEventHandler(backgroundWorker1_DoWork);
            backgroundWorker1.RunWorkerCompleted += new RunWorkerCompletedEventHandler(backgroundWorker1_RunWorkerCompleted);
        }

        private void buttonFolder_Click(object sender, EventArgs e)
        {
            if (folderBrowserDialog1.ShowDialog() == DialogResult.OK)
                textBoxFolder.Text = folderBrowserDialog1.SelectedPath;
        }

        private void buttonFile_Click(object sender, EventArgs e)
        {
            if (saveFileDialog1.ShowDialog() == DialogResult.OK)
                textBoxFile.Text = saveFileDialog1.FileName;
        }

        private void buttonPack_Click(object sender, EventArgs e)
        {
            if (!CheckChoices(false))
                return;

            long totalSize = 0;
            // Sums every file under the folder, subfolders included, so the bar's size matches the
            // way PackFolder advances it.
            foreach (string file in Directory.GetFiles(folderName, "*", SearchOption.AllDirectories))
                totalSize += new FileInfo(file).Length;

            zipFile = new ZipFile(folderName, textBoxFile.Text.Trim());
            // One step per 1000 bytes plus 5 of slack: 2,500,000 bytes gives a Maximum of 2505.
            toolStripProgressBar1.Maximum = Convert.ToInt32(totalSize / 1000) + 5;
            toolStripProgressBar1.Value = 0;
            packing = true;
            StartWork("Packing...");
        }

        private void buttonExtract_Click(object sender, EventArgs e)
        {
            if (!CheckChoices(true))
                return;

            zipFile = new ZipFile(textBoxFile.Text.Trim());
            // A null index leaves the form as it was: no worker starts and the buttons stay
            // enabled.
            if (zipFile.myFolder == null)
                return;
            toolStripProgressBar1.Maximum = Convert.ToInt32(zipFile.totalCompressSize / 1000) + 5;
            toolStripProgressBar1.Value = 0;
            // Only an extract hands the bar to ZipFile; while packing, PackFolder moves the bar
            // itself.
            zipFile.progressBar = toolStripProgressBar1;
            packing = false;
            StartWork("Extracting...");
        }

        /// <summary>
        /// Also stores the trimmed folder in folderName for DoWork. The folder must exist in both
        /// modes, but the .exc file must exist only when fileMustExist is true, as for an extract.
        /// </summary>
        private bool CheckChoices(bool fileMustExist)
        {
            folderName = textBoxFolder.Text.Trim();
            if (folderName == "" || !Directory.Exists(folderName))
            {
                MessageBox.Show("Please choose a folder.");
                return false;
            }
            if (textBoxFile.Text.Trim() == "" || (fileMustExist && !File.Exists(textBoxFile.Text.Trim())))
            {
                MessageBox.Show("Please choose an .exc file.");
                return false;
            }
            return true;
        }

        private void StartWork(string text)
        {
            buttonPack.Enabled = false;
            buttonExtract.Enabled = false;
            toolStripStatusLabel1.Text = text;
            backgroundWorker1.RunWorkerAsync();
        }

        private void backgroundWorker1_DoWork(object sender, DoWorkEventArgs e)
        {
            if (packing)
            {
                // Starts the recursion at the chosen folder with upIndex -1. Save runs only after
                // every item has been added.
                PackFolder(folderName, -1);
                zipFile.Save();
            }
            else
            {
                // Extraction starts from item 0, the archive's root folder, and writes into the
                // chosen folder.
                zipFile.ExtractFolder(zipFile.myFolder.myList[0], folderName);
            }
        }

        private void backgroundWorker1_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            toolStripProgressBar1.Value = toolStripProgressBar1.Maximum;
            toolStripStatusLabel1.Text = e.Error == null ? "Done." : e.Error.Message;
            buttonPack.Enabled = true;
            buttonExtract.Enabled = true;
        }

        /// <summary>
        /// Works depth first: it adds the folder, then its files, then recurses into each
        /// subfolder, and each child takes the folder item's index as its upIndex. A file for which
        /// AddItem returns null is reported and skipped, and the rest go on.
        /// </summary>
        private void PackFolder(string folder, int upIndex)
        {
            Item folderItm = zipFile.AddItem(folder, 1, upIndex);
            foreach (string file in Directory.GetFiles(folder))
            {
                Item itm = zipFile.AddItem(file, 0, folderItm.index);
                if (itm == null)
                {
                    MessageBox.Show("Cant pack file:\r\n" + file);
                }
                else
                {
                    // Counts whole thousands: a 4,800-byte file adds 4, and a 900-byte file adds
                    // nothing.
                    toolStripProgressBar1.Value += (int)(itm.size / 1000);
                    toolStripProgressBar1.Invalidate();
                }
            }
            foreach (string subFolder in Directory.GetDirectories(folder))
            {
                PackFolder(subFolder, folderItm.index);
            }
        }

        #region Windows Form Designer generated code

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox textBoxFolder;
        private System.Windows.Forms.TextBox textBoxFile;
        private System.Windows.Forms.Button buttonFolder;
        private System.Windows.Forms.Button buttonFile;
        private System.Windows.Forms.Button buttonPack;
        private System.Windows.Forms.Button buttonExtract;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStripProgressBar toolStripProgressBar1;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel1;
        private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog1;
        private System.Windows.Forms.SaveFileDialog saveFileDialog1;

        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.textBoxFolder = new System.Windows.Forms.TextBox();
            this.textBoxFile = new System.Windows.Forms.TextBox();
            this.buttonFolder = new System.Windows.Forms.Button();
            this.buttonFile = new System.Windows.Forms.Button();
            this.buttonPack = new System.Windows.Forms.Button();
            this.buttonExtract = new System.Windows.Forms.Button();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.toolStripProgressBar1 = new System.Windows.Forms.ToolStripProgressBar();
            this.toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
            this.folderBrowserDialog1 = new System.Windows.Forms.FolderBrowserDialog();
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.statusStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 15);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(39, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Folder:";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(12, 45);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(50, 13);
            this.label2.TabIndex = 3;
            this.label2.Text = ".exc file:";
            // 
            // textBoxFolder
            // 
            this.textBoxFolder.Location = new System.Drawing.Point(70, 12);
            this.textBoxFolder.Name = "textBoxFolder";
            this.textBoxFolder.Size = new System.Drawing.Size(330, 20);
            this.textBoxFolder.TabIndex = 1;
            // 
            // textBoxFile
            // 
            this.textBoxFile.Location = new System.Drawing.Point(70, 42);
            this.textBoxFile.Name = "textBoxFile";
            this.textBoxFile.Size = new System.Drawing.Size(330, 20);
            this.textBoxFile.TabIndex = 4;
            // 
            // buttonFolder
            // 
            this.buttonFolder.Location = new System.Drawing.Point(406, 10);
            this.buttonFolder.Name = "buttonFolder";
            this.buttonFolder.Size = new System.Drawing.Size(30, 23);
            this.buttonFolder.TabIndex = 2;
            this.buttonFolder.Text = "...";
            this.buttonFolder.Click += new System.EventHandler(this.buttonFolder_Click);
            // 
            // buttonFile
            // 
            this.buttonFile.Location = new System.Drawing.Point(406, 40);
            this.buttonFile.Name = "buttonFile";
            this.buttonFile.Size = new System.Drawing.Size(30, 23);
            this.buttonFile.TabIndex = 5;
            this.buttonFile.Text = "...";
            this.buttonFile.Click += new System.EventHandler(this.buttonFile_Click);
            // 
            // buttonPack
            // 
            this.buttonPack.Location = new System.Drawing.Point(280, 75);
            this.buttonPack.Name = "buttonPack";
            this.buttonPack.Size = new System.Drawing.Size(75, 23);
            this.buttonPack.TabIndex = 6;
            this.buttonPack.Text = "Pack";
            this.buttonPack.Click += new System.EventHandler(this.buttonPack_Click);
            // 
            // buttonExtract
            // 
            this.buttonExtract.Location = new System.Drawing.Point(361, 75);
            this.buttonExtract.Name = "buttonExtract";
            this.buttonExtract.Size = new System.Drawing.Size(75, 23);
            this.buttonExtract.TabIndex = 7;
            this.buttonExtract.Text = "Extract";
            this.buttonExtract.Click += new System.EventHandler(this.buttonExtract_Click);
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripProgressBar1,
            this.toolStripStatusLabel1});
            this.statusStrip1.Location = new System.Drawing.Point(0, 110);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(448, 22);
            this.statusStrip1.TabIndex = 8;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // toolStripProgressBar1
            // 
            this.toolStripProgressBar1.Name = "toolStripProgressBar1";
            this.toolStripProgressBar1.Size = new System.Drawing.Size(200, 16);
            // 
            // toolStripStatusLabel1
            // 
            this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
            this.toolStripStatusLabel1.Size = new System.Drawing.Size(0, 17);
            // 
            // saveFileDialog1
            // 
            this.saveFileDialog1.DefaultExt = "exc";
            this.saveFileDialog1.Filter = "Packed files (*.exc)|*.exc";
            this.saveFileDialog1.OverwritePrompt = false;
            // 
            // ZipForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(448, 132);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.textBoxFolder);
            this.Controls.Add(this.buttonFolder);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.textBoxFile);
            this.Controls.Add(this.buttonFile);
            this.Controls.Add(this.buttonPack);
            this.Controls.Add(this.buttonExtract);
            this.Controls.Add(this.statusStrip1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.Name = "ZipForm";
            this.Text = "Pack files";
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
