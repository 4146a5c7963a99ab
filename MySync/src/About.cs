/*
 * Fills its labels once in the constructor from Form1's static version data and the name passed
 * in.
 */
using System.Windows.Forms;

namespace MySync
{
    /// <summary>
    /// Help > About: the program's name, version and date, and the registration text.
    /// </summary>
    public class About : Form
    {
        public About(string registeredName)
        {
            InitializeComponent();
            // The fixed yyyy-MM-dd format keeps the date the same under any culture.
            labelVersion.Text = "Version " + Form1.currentVersion + " (" + Form1.VersionDate.ToString("yyyy-MM-dd") + ")";
            labelRegister.Text = registeredName == "" ? "Not registered" : registeredName;
        }

        #region Windows Form Designer generated code

        public System.Windows.Forms.Label labelName;
        public System.Windows.Forms.Label labelVersion;
        public System.Windows.Forms.Label labelRegister;
        public System.Windows.Forms.Button buttonOk;

        /// <summary>
        /// buttonOk is both AcceptButton and CancelButton, so Enter and Escape both close the
        /// dialog with DialogResult.OK.
        /// </summary>
        private void InitializeComponent()
        {
            this.labelName = new System.Windows.Forms.Label();
            this.labelVersion = new System.Windows.Forms.Label();
            this.labelRegister = new System.Windows.Forms.Label();
            this.buttonOk = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // labelName
            // 
            this.labelName.AutoSize = true;
            this.labelName.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold);
            this.labelName.Location = new System.Drawing.Point(12, 15);
            this.labelName.Name = "labelName";
            this.labelName.Text = "CompareDiff";
            // 
            // labelVersion
            // 
            this.labelVersion.AutoSize = true;
            this.labelVersion.Location = new System.Drawing.Point(12, 48);
            this.labelVersion.Name = "labelVersion";
            this.labelVersion.Text = "Version";
            // 
            // labelRegister
            // 
            this.labelRegister.Location = new System.Drawing.Point(12, 75);
            this.labelRegister.Name = "labelRegister";
            this.labelRegister.Size = new System.Drawing.Size(320, 45);
            this.labelRegister.Text = "";
            // 
            // buttonOk
            // 
            this.buttonOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOk.Location = new System.Drawing.Point(257, 130);
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.Size = new System.Drawing.Size(75, 23);
            this.buttonOk.TabIndex = 0;
            this.buttonOk.Text = "OK";
            // 
            // About
            // 
            this.AcceptButton = this.buttonOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonOk;
            this.ClientSize = new System.Drawing.Size(344, 165);
            this.Controls.Add(this.labelName);
            this.Controls.Add(this.labelVersion);
            this.Controls.Add(this.labelRegister);
            this.Controls.Add(this.buttonOk);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "About";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "About CompareDiff";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
