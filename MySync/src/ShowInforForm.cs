/*
 * Shows a fixed-size trial notice centred on the screen; the constructor writes daysLeft into the
 * label, so 5 gives "You have 5 days left."
 */
using System.Windows.Forms;

namespace MySync
{
    /// <summary>
    /// The trial notice: how many days of the trial are left.
    /// </summary>
    public class ShowInforForm : Form
    {
        public ShowInforForm(int daysLeft)
        {
            InitializeComponent();
            // The \r\n puts the hint to register on a second line of the label.
            labelInfor.Text = "This is a trial of CompareDiff. You have " + daysLeft.ToString() +
                " days left.\r\nUse Help > Register to register it.";
        }

        #region Windows Form Designer generated code

        public System.Windows.Forms.Label labelInfor;
        public System.Windows.Forms.Button buttonOk;

        private void InitializeComponent()
        {
            this.labelInfor = new System.Windows.Forms.Label();
            this.buttonOk = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // labelInfor
            // 
            this.labelInfor.Location = new System.Drawing.Point(12, 15);
            this.labelInfor.Name = "labelInfor";
            this.labelInfor.Size = new System.Drawing.Size(320, 45);
            this.labelInfor.Text = "";
            // 
            // buttonOk
            // 
            this.buttonOk.Location = new System.Drawing.Point(257, 70);
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.Size = new System.Drawing.Size(75, 23);
            this.buttonOk.TabIndex = 0;
            this.buttonOk.Text = "OK";
            // 
            // ShowInforForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(344, 105);
            this.Controls.Add(this.labelInfor);
            this.Controls.Add(this.buttonOk);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ShowInforForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "CompareDiff trial";
            this.ResumeLayout(false);
        }

        #endregion
    }
}
