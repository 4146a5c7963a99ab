using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using MyCompress;
using MyGridRows;
using Xunit;

namespace MySync.Tests
{
    // The Tools menu's own windows, opened from Form1 and used through their own buttons.
    public partial class Form1Tests
    {
        [Fact]
        public void FileCompareFindsStepsCopiesAndSavesDifferences()
        {
            string left = Path.Combine(dir, "left.txt");
            string right = Path.Combine(dir, "right.txt");
            File.WriteAllLines(left, new[] { "alpha", "bravo", "charlie", "delta", "echo", "foxtrot", "golf", "hotel", "india" });
            File.WriteAllLines(right, new[] { "alpha", "bravo changed", "charlie", "echo", "foxtrot", "golf", "new line", "hotel", "india" });
            Form1 form1 = start();
            call(form1, "fileCompareToolStripMenuItem_Click", null, null);
            FileCompare fc = Application.OpenForms.OfType<FileCompare>().Last();
            ToolStripLabel counter = (ToolStripLabel)field(fc, "toolStripLabelDiffNo");

            // the paths typed into the boxes, Compare: a changed row, a row only left, a row only right
            fc.toolStripTextBoxSource.Text = left;
            fc.toolStripTextBoxDest.Text = right;
            fc.toolStripButtonCompare.PerformClick();
            Assert.Equal(new[] { 0, 1, 0, 2, 0, 0, 0, 3, 0, 0 }, (List<int>)field(fc, "infor1"));
            Assert.Equal(new[] { 0, 1, 0, 3, 0, 0, 0, 2, 0, 0 }, (List<int>)field(fc, "infor2"));
            Assert.Equal("1/3", counter.Text);

            // Next difference goes to the second, then the third
            call(fc, "toolStripButtonPostChange_Click", null, null);
            Assert.Equal("2/3", counter.Text);
            call(fc, "toolStripButtonPostChange_Click", null, null);
            Assert.Equal("3/3", counter.Text);

            // the inserted right line clicked, copied to the left, saved: the left file has it, the right is as it was
            int row = 7 - (int)field(fc, "beginScrollLoc");
            call(fc, "pictureBox_MouseDown", field(fc, "pictureBoxRight"), new MouseEventArgs(MouseButtons.Left, 1, 10, 15 * row + 7, 0));
            call(fc, "toolStripButtonWriteToLeft_Click", null, null);
            call(fc, "toolStripButtonSave_Click", null, null);
            Assert.Equal(new[] { "alpha", "bravo", "charlie", "delta", "echo", "foxtrot", "golf", "new line", "hotel", "india" }, File.ReadAllLines(left));
            Assert.Equal(new[] { "alpha", "bravo changed", "charlie", "echo", "foxtrot", "golf", "new line", "hotel", "india" }, File.ReadAllLines(right));
            Assert.EndsWith("/2", counter.Text);

            // an extra first line like the right's first line: that line alone is only on the left
            File.WriteAllLines(left, new[] { "alpha1", "alpha", "bravo", "charlie" });
            File.WriteAllLines(right, new[] { "alpha", "bravo", "charlie" });
            fc.toolStripButtonCompare.PerformClick();
            Assert.Equal(new[] { 2, 0, 0, 0 }, (List<int>)field(fc, "infor1"));
            // the only line like the right's "zulu" is the left's last line
            File.WriteAllLines(left, new[] { "alpha", "bravo", "charlie", "zulu" });
            File.WriteAllLines(right, new[] { "alpha", "zulu" });
            fc.toolStripButtonCompare.PerformClick();
            Assert.Equal(new[] { 0, 2, 2, 0 }, (List<int>)field(fc, "infor1"));
            Assert.Equal(new[] { 0, 3, 3, 0 }, (List<int>)field(fc, "infor2"));
            fc.Close();
        }

        [Fact]
        public void PackFilesPacksFolderWithPasswordAndExtractsSameTree()
        {
            string source = makeTree("source");
            string exc = Path.Combine(dir, "packed.exc");
            string back = Path.Combine(dir, "back");
            Directory.CreateDirectory(back);
            int[] passwordDialogs = answerPassword("pa55");
            Form1 form1 = start();
            call(form1, "packFilesToolStripMenuItem_Click", null, null);
            ZipForm zf = Application.OpenForms.OfType<ZipForm>().Last();
            TextBox folder = (TextBox)field(zf, "textBoxFolder");
            ((TextBox)field(zf, "textBoxFile")).Text = exc;

            // no folder chosen: ZipForm says so and packs nothing
            seen.Clear();
            ((Button)field(zf, "buttonPack")).PerformClick();
            Assert.Equal(new[] { "Please choose a folder." }, seen);
            Assert.False(File.Exists(exc));

            folder.Text = source;
            zipWork(zf, "buttonPack");
            Assert.Equal(1, passwordDialogs[0]);
            folder.Text = back;
            zipWork(zf, "buttonExtract");
            Assert.Equal(tree(source), tree(back));
            zf.Close();
        }

        // clicks one of ZipForm's buttons and waits until its work is done
        private void zipWork(ZipForm zf, string button)
        {
            ((Button)field(zf, button)).PerformClick();
            ToolStripStatusLabel status = (ToolStripStatusLabel)field(zf, "toolStripStatusLabel1");
            DateTime until = DateTime.Now.AddSeconds(60);
            while (status.Text.EndsWith("..."))
            {
                Assert.True(DateTime.Now < until, "the work did not finish");
                Application.DoEvents();
            }
            Assert.Equal("Done.", status.Text);
        }
    }
}
