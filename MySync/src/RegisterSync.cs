/*
 * Lays out a fixed registration dialog; OK sends the trimmed user name and code to
 * LicenceServer.Register and keeps the answer in exitCode. Only a positive answer passes hd by
 * reference to a new ScanInfor. Cancel closes with DialogResult.Cancel.
 */
using System;
using System.Windows.Forms;

namespace MySync
{
    /// <summary>
    /// Help > Register: sends the user name and registration code to the licence server;
    /// the answer is in exitCode (below 0 no licence, 0 a problem, above 0 success).
    /// </summary>
    public class RegisterSync : Form
    {
        /// <summary>
        /// Holds 0 until OK is clicked, so a caller reading it after Cancel gets 0.
        /// </summary>
        public int exitCode;
        public HardWares hd = new HardWares();

        public RegisterSync()
        {
            InitializeComponent();
        }

        private void buttonOk_Click(object sender, EventArgs e)
        {
            exitCode = LicenceServer.Register(textBoxUserName.Text.Trim(), textBoxRegCode.Text.Trim());
            if (exitCode > 0)
                new ScanInfor(ref hd);
        }

        #region Windows Form Designer generated code

        public System.Windows.Forms.Label label1;
        public System.Windows.Forms.Label label2;
        public System.Windows.Forms.TextBox textBoxUserName;
        public System.Windows.Forms.TextBox textBoxRegCode;
        public System.Windows.Forms.Button buttonOk;
        public System.Windows.Forms.Button buttonCancel;

        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.textBoxUserName = new System.Windows.Forms.TextBox();
            this.textBoxRegCode = new System.Windows.Forms.TextBox();
            this.buttonOk = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 15);
            this.label1.Name = "label1";
            this.label1.Text = "User name:";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(12, 45);
            this.label2.Name = "label2";
            this.label2.Text = "Register code:";
            // 
            // textBoxUserName
            // 
            this.textBoxUserName.Location = new System.Drawing.Point(110, 12);
            this.textBoxUserName.Name = "textBoxUserName";
            this.textBoxUserName.Size = new System.Drawing.Size(220, 20);
            this.textBoxUserName.TabIndex = 0;
            // 
            // textBoxRegCode
            // 
            this.textBoxRegCode.Location = new System.Drawing.Point(110, 42);
            this.textBoxRegCode.Name = "textBoxRegCode";
            this.textBoxRegCode.Size = new System.Drawing.Size(220, 20);
            this.textBoxRegCode.TabIndex = 1;
            // 
            // buttonOk
            // 
            this.buttonOk.Location = new System.Drawing.Point(174, 78);
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.Size = new System.Drawing.Size(75, 23);
            this.buttonOk.TabIndex = 2;
            this.buttonOk.Text = "OK";
            this.buttonOk.Click += new System.EventHandler(this.buttonOk_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(255, 78);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 3;
            this.buttonCancel.Text = "Cancel";
            // 
            // RegisterSync
            // 
            this.AcceptButton = this.buttonOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(344, 113);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.textBoxUserName);
            this.Controls.Add(this.textBoxRegCode);
            this.Controls.Add(this.buttonOk);
            this.Controls.Add(this.buttonCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "RegisterSync";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Register";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
