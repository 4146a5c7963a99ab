/*
 * Scene-deletion dialog whose public check boxes choose between deleting every scene and deleting
 * one, picked from a read-only drop-down that has no items of its own.
 */
using System.Windows.Forms;

namespace MySync
{
    public class DeleteScenes : Form
    {
        public DeleteScenes()
        {
            InitializeComponent();
        }

        #region Windows Form Designer generated code

        public System.Windows.Forms.CheckBox checkBoxDeleteAll;
        public System.Windows.Forms.CheckBox checkBoxIndividual;
        public System.Windows.Forms.ComboBox comboBoxScenes;
        public System.Windows.Forms.Button buttonOk;
        /// <summary>
        /// Escape closes the dialog with Cancel, since this is the form's CancelButton.
        /// </summary>
        private System.Windows.Forms.Button buttonCancel;

        private void InitializeComponent()
        {
            this.checkBoxDeleteAll = new System.Windows.Forms.CheckBox();
            this.checkBoxIndividual = new System.Windows.Forms.CheckBox();
            this.comboBoxScenes = new System.Windows.Forms.ComboBox();
            this.buttonOk = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // checkBoxDeleteAll
            // 
            this.checkBoxDeleteAll.AutoSize = true;
            this.checkBoxDeleteAll.Location = new System.Drawing.Point(12, 12);
            this.checkBoxDeleteAll.Name = "checkBoxDeleteAll";
            this.checkBoxDeleteAll.TabIndex = 0;
            this.checkBoxDeleteAll.Text = "Delete all scenes";
            // 
            // checkBoxIndividual
            // 
            this.checkBoxIndividual.AutoSize = true;
            this.checkBoxIndividual.Location = new System.Drawing.Point(12, 42);
            this.checkBoxIndividual.Name = "checkBoxIndividual";
            this.checkBoxIndividual.TabIndex = 1;
            this.checkBoxIndividual.Text = "Delete the scene:";
            // 
            // comboBoxScenes
            // 
            this.comboBoxScenes.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxScenes.FormattingEnabled = true;
            this.comboBoxScenes.Location = new System.Drawing.Point(150, 40);
            this.comboBoxScenes.Name = "comboBoxScenes";
            this.comboBoxScenes.Size = new System.Drawing.Size(200, 21);
            this.comboBoxScenes.TabIndex = 2;
            // 
            // buttonOk
            // 
            this.buttonOk.Location = new System.Drawing.Point(194, 80);
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.Size = new System.Drawing.Size(75, 25);
            this.buttonOk.TabIndex = 3;
            this.buttonOk.Text = "OK";
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(275, 80);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 25);
            this.buttonCancel.TabIndex = 4;
            this.buttonCancel.Text = "Cancel";
            // 
            // DeleteScenes
            // 
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(364, 117);
            this.Controls.Add(this.checkBoxDeleteAll);
            this.Controls.Add(this.checkBoxIndividual);
            this.Controls.Add(this.comboBoxScenes);
            this.Controls.Add(this.buttonOk);
            this.Controls.Add(this.buttonCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DeleteScenes";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Clear Database";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
