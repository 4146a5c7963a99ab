/*
 * Lays out a fixed-size options dialog and exposes its checkboxes, combo box, radio buttons and
 * buttons as public fields, so the calling form sets and reads their state itself; this class
 * reads none of them.
 */
using System.Windows.Forms;

namespace MySync
{
    public class Options : Form
    {
        public Options()
        {
            InitializeComponent();
        }

        #region Windows Form Designer generated code

        public System.Windows.Forms.CheckBox checkBoxIgnore;
        public System.Windows.Forms.CheckBox checkBoxUpperLower;
        public System.Windows.Forms.CheckBox checkBoxExpand;
        public System.Windows.Forms.CheckBox checkBoxShowLegend;
        private System.Windows.Forms.Label label1;
        /// <summary>
        /// The combo box keeps its default style, so the user can type text besides the two listed
        /// items.
        /// </summary>
        public System.Windows.Forms.ComboBox comboBox1;
        private System.Windows.Forms.GroupBox groupBox1;
        /// <summary>
        /// Both radio buttons sit inside groupBox1, so checking one clears the other.
        /// </summary>
        public System.Windows.Forms.RadioButton radioButtonByName;
        public System.Windows.Forms.RadioButton radioButtonByTime;
        public System.Windows.Forms.Button buttonOk;
        public System.Windows.Forms.Button buttonCancel;

        private void InitializeComponent()
        {
            this.checkBoxIgnore = new System.Windows.Forms.CheckBox();
            this.checkBoxUpperLower = new System.Windows.Forms.CheckBox();
            this.checkBoxExpand = new System.Windows.Forms.CheckBox();
            this.checkBoxShowLegend = new System.Windows.Forms.CheckBox();
            this.label1 = new System.Windows.Forms.Label();
            this.comboBox1 = new System.Windows.Forms.ComboBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.radioButtonByName = new System.Windows.Forms.RadioButton();
            this.radioButtonByTime = new System.Windows.Forms.RadioButton();
            this.buttonOk = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // checkBoxIgnore
            // 
            this.checkBoxIgnore.AutoSize = true;
            this.checkBoxIgnore.Location = new System.Drawing.Point(12, 12);
            this.checkBoxIgnore.Name = "checkBoxIgnore";
            this.checkBoxIgnore.TabIndex = 0;
            this.checkBoxIgnore.Text = "Ignore time differences of folders";
            // 
            // checkBoxUpperLower
            // 
            this.checkBoxUpperLower.AutoSize = true;
            this.checkBoxUpperLower.Location = new System.Drawing.Point(12, 38);
            this.checkBoxUpperLower.Name = "checkBoxUpperLower";
            this.checkBoxUpperLower.TabIndex = 1;
            this.checkBoxUpperLower.Text = "Distinguish upper and lower case in file names";
            // 
            // checkBoxExpand
            // 
            this.checkBoxExpand.AutoSize = true;
            this.checkBoxExpand.Location = new System.Drawing.Point(12, 64);
            this.checkBoxExpand.Name = "checkBoxExpand";
            this.checkBoxExpand.TabIndex = 2;
            this.checkBoxExpand.Text = "Expand changed folders when comparing";
            // 
            // checkBoxShowLegend
            // 
            this.checkBoxShowLegend.AutoSize = true;
            this.checkBoxShowLegend.Location = new System.Drawing.Point(12, 90);
            this.checkBoxShowLegend.Name = "checkBoxShowLegend";
            this.checkBoxShowLegend.TabIndex = 3;
            this.checkBoxShowLegend.Text = "Show legend";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 123);
            this.label1.Name = "label1";
            this.label1.Text = "Differences of:";
            // 
            // comboBox1
            // 
            this.comboBox1.FormattingEnabled = true;
            this.comboBox1.Items.AddRange(new object[] {
            "all",
            "all files"});
            this.comboBox1.Location = new System.Drawing.Point(130, 120);
            this.comboBox1.Name = "comboBox1";
            this.comboBox1.Size = new System.Drawing.Size(120, 21);
            this.comboBox1.TabIndex = 4;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.radioButtonByName);
            this.groupBox1.Controls.Add(this.radioButtonByTime);
            this.groupBox1.Location = new System.Drawing.Point(12, 154);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(330, 52);
            this.groupBox1.TabIndex = 5;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Sort scenes by";
            // 
            // radioButtonByName
            // 
            this.radioButtonByName.AutoSize = true;
            this.radioButtonByName.Location = new System.Drawing.Point(12, 22);
            this.radioButtonByName.Name = "radioButtonByName";
            this.radioButtonByName.TabIndex = 0;
            this.radioButtonByName.Text = "Name";
            // 
            // radioButtonByTime
            // 
            this.radioButtonByTime.AutoSize = true;
            this.radioButtonByTime.Location = new System.Drawing.Point(120, 22);
            this.radioButtonByTime.Name = "radioButtonByTime";
            this.radioButtonByTime.TabIndex = 1;
            this.radioButtonByTime.Text = "Time";
            // 
            // buttonOk
            // 
            this.buttonOk.Location = new System.Drawing.Point(186, 220);
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.Size = new System.Drawing.Size(75, 25);
            this.buttonOk.TabIndex = 6;
            this.buttonOk.Text = "OK";
            // 
            // buttonCancel
            // 
            this.buttonCancel.Location = new System.Drawing.Point(267, 220);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 25);
            this.buttonCancel.TabIndex = 7;
            this.buttonCancel.Text = "Cancel";
            // 
            // Options
            // 
            this.ClientSize = new System.Drawing.Size(354, 257);
            this.Controls.Add(this.checkBoxIgnore);
            this.Controls.Add(this.checkBoxUpperLower);
            this.Controls.Add(this.checkBoxExpand);
            this.Controls.Add(this.checkBoxShowLegend);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.comboBox1);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.buttonOk);
            this.Controls.Add(this.buttonCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Options";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Options";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
