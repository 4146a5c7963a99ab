/*
 * Finds files with identical content among the rows it was given. Search collects paths from live,
 * non-folder rows on the checked sides, groups them by length, then hashes only files that share a
 * length and groups those by SHA-256. Each group of two or more goes numbered into the read-only
 * result box.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;
using MyGridRows;

namespace MySync
{
    /// <summary>
    /// Tools > Find Same Files: lists the groups of files with the same content among the compared rows
    /// (files on disk only), on the source side, the destination side or both as checked.
    /// </summary>
    public class SameFilesMessage : Form
    {
        private List<MyRow> rows;

        public SameFilesMessage(List<MyRow> rows)
        {
            InitializeComponent();
            this.rows = rows;
        }

        private void buttonSearch_Click(object sender, EventArgs e)
        {
            List<string> paths = new List<string>();
            foreach (MyRow row in rows)
            {
                if (!row.isLive || row.isFolder)
                    continue;
                // A side counts only when its item field is null and its path is an existing file;
                // a path that turns up in several rows is kept once by Distinct below.
                if (checkBox4Source.Checked && row.sourceItm == null && File.Exists(row.pathSource))
                    paths.Add(row.pathSource);
                if (checkBox4Dest.Checked && row.destItm == null && File.Exists(row.pathDest))
                    paths.Add(row.pathDest);
            }
            StringBuilder sb = new StringBuilder();
            int groupNo = 0;
            // Grouping by length first means a file with a length no other file shares is never
            // opened; with files of 10, 10 and 20 bytes only the two 10-byte files get hashed.
            var sameSizes = from p in paths.Distinct() group p by new FileInfo(p).Length into g where g.Count() > 1 select g;
            foreach (var sameSize in sameSizes)
            {
                var sames = from p in sameSize group p by fileHash(p) into g where g.Count() > 1 select g;
                foreach (var same in sames)
                {
                    groupNo++;
                    sb.AppendLine("Group " + groupNo.ToString() + " (" + same.Count().ToString() + " files):");
                    foreach (string p in same)
                    {
                        sb.AppendLine("    " + p);
                    }
                }
            }
            // groupNo counts the printed groups, so zero means no two files matched on any checked
            // side.
            textBoxResult.Text = groupNo == 0 ? "No same files found." : sb.ToString();
        }

        /// <summary>
        /// Returns the SHA-256 of the file's bytes as Base64, a string fit to group by; the hasher
        /// and stream are disposed after each file.
        /// </summary>
        private static string fileHash(string path)
        {
            using (SHA256 sha = SHA256.Create())
            using (FileStream fs = File.OpenRead(path))
            {
                return Convert.ToBase64String(sha.ComputeHash(fs));
            }
        }

        #region Windows Form Designer generated code

        public System.Windows.Forms.CheckBox checkBox4Source;
        public System.Windows.Forms.CheckBox checkBox4Dest;
        public System.Windows.Forms.Button buttonSearch;
        public System.Windows.Forms.TextBox textBoxResult;

        private void InitializeComponent()
        {
            this.checkBox4Source = new System.Windows.Forms.CheckBox();
            this.checkBox4Dest = new System.Windows.Forms.CheckBox();
            this.buttonSearch = new System.Windows.Forms.Button();
            this.textBoxResult = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // checkBox4Source
            // 
            this.checkBox4Source.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.checkBox4Source.Checked = true;
            this.checkBox4Source.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBox4Source.Location = new System.Drawing.Point(12, 12);
            this.checkBox4Source.Name = "checkBox4Source";
            this.checkBox4Source.Size = new System.Drawing.Size(460, 20);
            this.checkBox4Source.TabIndex = 0;
            this.checkBox4Source.Text = "Search in: source";
            // 
            // checkBox4Dest
            // 
            this.checkBox4Dest.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.checkBox4Dest.Checked = true;
            this.checkBox4Dest.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBox4Dest.Location = new System.Drawing.Point(12, 36);
            this.checkBox4Dest.Name = "checkBox4Dest";
            this.checkBox4Dest.Size = new System.Drawing.Size(460, 20);
            this.checkBox4Dest.TabIndex = 1;
            this.checkBox4Dest.Text = "Search in: destination";
            // 
            // buttonSearch
            // 
            this.buttonSearch.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonSearch.Location = new System.Drawing.Point(497, 22);
            this.buttonSearch.Name = "buttonSearch";
            this.buttonSearch.Size = new System.Drawing.Size(75, 23);
            this.buttonSearch.TabIndex = 2;
            this.buttonSearch.Text = "Search";
            this.buttonSearch.Click += new System.EventHandler(this.buttonSearch_Click);
            // 
            // textBoxResult
            // 
            this.textBoxResult.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxResult.Location = new System.Drawing.Point(12, 64);
            this.textBoxResult.Multiline = true;
            this.textBoxResult.Name = "textBoxResult";
            this.textBoxResult.ReadOnly = true;
            this.textBoxResult.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.textBoxResult.Size = new System.Drawing.Size(560, 286);
            this.textBoxResult.TabIndex = 3;
            this.textBoxResult.WordWrap = false;
            // 
            // SameFilesMessage
            // 
            this.AcceptButton = this.buttonSearch;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(584, 362);
            this.Controls.Add(this.checkBox4Source);
            this.Controls.Add(this.checkBox4Dest);
            this.Controls.Add(this.buttonSearch);
            this.Controls.Add(this.textBoxResult);
            this.Name = "SameFilesMessage";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Find Same Files";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
