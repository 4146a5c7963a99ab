/*
 * Fixed-size dialog centred on the screen, with a public message label and public Register and
 * Cancel buttons; only Cancel carries a DialogResult here.
 */
using System.Windows.Forms;

namespace MySync
{
    /// <summary>
    /// The trial is over: Register or Cancel.
    /// </summary>
    public class ExpireNote : Form
    {
        public ExpireNote()
        {
            InitializeComponent();
        }

        #region Windows Form Designer generated code

        public System.Windows.Forms.Label labelNote;
        public System.Windows.Forms.Button buttonRegister;
        public System.Windows.Forms.Button buttonCancel;

        private void InitializeComponent()
        {
            this.labelNote = new System.Windows.Forms.Label();
            this.buttonRegister = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // labelNote
            // 
            this.labelNote.Location = new System.Drawing.Point(12, 15);
            this.labelNote.Name = "labelNote";
            this.labelNote.Size = new System.Drawing.Size(320, 45);
            this.labelNote.Text = "The trial of CompareDiff is over.\r\nRegister to go on using it.";
            // 
            // buttonRegister
            // 
            this.buttonRegister.Location = new System.Drawing.Point(176, 70);
            this.buttonRegister.Name = "buttonRegister";
            this.buttonRegister.Size = new System.Drawing.Size(75, 23);
            this.buttonRegister.TabIndex = 0;
            this.buttonRegister.Text = "Register";
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(257, 70);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 1;
            this.buttonCancel.Text = "Cancel";
            // 
            // ExpireNote
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(344, 105);
            this.Controls.Add(this.labelNote);
            this.Controls.Add(this.buttonRegister);
            this.Controls.Add(this.buttonCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ExpireNote";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "CompareDiff trial";
            this.ResumeLayout(false);
        }

        #endregion
    }
}
