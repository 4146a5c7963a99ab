/*
 * Confirmation dialog set up once in the constructor. It counts the Gridrows rows the requested
 * action would touch and puts that count into a message worded by mode and isDelete.
 */
using System;
using System.Linq;
using System.Windows.Forms;

namespace MyGridRows
{
    /// <summary>
    /// Asks before a copy, sync or delete on the grid. mode 0 copies the checked items to the
    /// right, 1 to the left, 9 syncs both ways; with isDelete, mode 0 deletes the checked items on
    /// the source side and 1 on the destination side. The caller sets the buttons' DialogResult.
    /// </summary>
    public class DoubleCheck : Form
    {
        public DoubleCheck(int mode, Gridrows grid, bool isDelete)
        {
            InitializeComponent();

            // Sync works on every live row that differs; the others on the checked live rows.
            ParallelQuery<MyRow> affectedRows = mode == 9
                ? from srow in grid.rows.AsParallel() where srow.isLive == true && srow.changed != false select srow
                : from srow in grid.rows.AsParallel() where srow.isLive == true && srow.hasChecked == 1 select srow;
            // Count runs the parallel query once. The number only feeds the message; nothing is
            // kept for the action itself.
            int count = affectedRows.Count();

            // With isDelete, any mode other than 0 names the destination side, mode 9 included.
            // Without it, any mode other than 0 or 1 gets the sync text.
            if (isDelete)
                labelMessage.Text = "Delete " + count + " checked item(s) on the " + (mode == 0 ? "source (left)" : "destination (right)") + " side?";
            else if (mode == 0)
                labelMessage.Text = "Copy " + count + " checked item(s) from the source (left) to the destination (right)?";
            else if (mode == 1)
                labelMessage.Text = "Copy " + count + " checked item(s) from the destination (right) to the source (left)?";
            else
                labelMessage.Text = "Sync " + count + " different item(s) both ways between the source (left) and the destination (right)?";
        }

        #region Windows Form Designer generated code

        public System.Windows.Forms.Label labelMessage;
        public System.Windows.Forms.Button buttonOk;
        public System.Windows.Forms.Button buttonCancel;

        /// <summary>
        /// Neither button gets a DialogResult here, but Enter and Escape still click OK and Cancel
        /// through AcceptButton and CancelButton.
        /// </summary>
        private void InitializeComponent()
        {
            this.labelMessage = new System.Windows.Forms.Label();
            this.buttonOk = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // labelMessage
            // 
            this.labelMessage.Location = new System.Drawing.Point(12, 12);
            this.labelMessage.Name = "labelMessage";
            this.labelMessage.Size = new System.Drawing.Size(360, 45);
            this.labelMessage.TabIndex = 0;
            // 
            // buttonOk
            // 
            this.buttonOk.Location = new System.Drawing.Point(216, 66);
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.Size = new System.Drawing.Size(75, 23);
            this.buttonOk.TabIndex = 1;
            this.buttonOk.Text = "OK";
            // 
            // buttonCancel
            // 
            this.buttonCancel.Location = new System.Drawing.Point(297, 66);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 2;
            this.buttonCancel.Text = "Cancel";
            // 
            // DoubleCheck
            // 
            this.AcceptButton = this.buttonOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(384, 101);
            this.Controls.Add(this.labelMessage);
            this.Controls.Add(this.buttonOk);
            this.Controls.Add(this.buttonCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DoubleCheck";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Please confirm";
            this.ResumeLayout(false);
        }

        #endregion
    }
}
