using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using MyGridRows;
using Xunit;

namespace MySync.Tests
{
    public partial class Form1Tests
    {
        [Fact]
        public void CopyCheckedRightAndLeftAndSyncWriteTheFilesAndClearTheRows()
        {
            string source = makeTree("source");
            string dest = makeTree("dest");
            Directory.CreateDirectory(Path.Combine(dest, "extra"));
            File.WriteAllText(Path.Combine(dest, "extra", "x.txt"), "x");
            File.WriteAllText(Path.Combine(dest, "new.txt"), "right only");
            Form1 form1 = start();
            newScene(form1, "jobs " + Guid.NewGuid(), source, 0, dest, 0, "Yes");
            Assert.Contains("Destination folder is not empty. Do you want to continue?", seen);
            List<string> confirmed = new List<string>();
            answers[typeof(DoubleCheck)] = f =>
            {
                confirmed.Add(((DoubleCheck)f).labelMessage.Text);
                ((DoubleCheck)f).buttonOk.PerformClick();
            };
            // both sides change after the scene: the grid learns of it at the compare that ends the sync
            File.WriteAllText(Path.Combine(source, "a.txt"), "hello, left");
            File.WriteAllText(Path.Combine(dest, "sub", "b.txt"), "world, right");
            foreach (string file in new[] { Path.Combine(source, "a.txt"), Path.Combine(dest, "sub", "b.txt") })
                File.SetLastWriteTime(file, new DateTime(2021, 1, 2, 3, 4, 5));

            // Sync: what only the right side has goes to the left, then the two sides are compared again
            compare(form1, () => call(form1, "toolStripButtonSync_Click", null, null));
            Assert.Equal("right only", File.ReadAllText(Path.Combine(source, "new.txt")));
            Assert.Equal("x", File.ReadAllText(Path.Combine(source, "extra", "x.txt")));
            Assert.Equal(false, row(form1, "new.txt").changed);
            Assert.Equal(false, row(form1, "extra").changed);
            Assert.Equal(true, row(form1, "a.txt").changed);
            Assert.Equal(true, row(form1, "sub").changed);

            // Copy to Right of a file gone from the left since the compare: it says so and the row stays changed
            File.Move(Path.Combine(source, "a.txt"), Path.Combine(dir, "a.away"));
            select(form1, row(form1, "a.txt"));
            call(form1, "toolStripButtonCheckAll_Click", null, null);
            call(form1, "toolStripButtonWriteToRight_Click", null, null);
            Assert.Contains(seen, m => m.EndsWith("can't save back so move it to somewhere manually then try again."));
            Assert.Equal(true, row(form1, "a.txt").changed);
            File.Move(Path.Combine(dir, "a.away"), Path.Combine(source, "a.txt"));

            // Copy to Right: the row selected and checked with the toolbar's Check button
            select(form1, row(form1, "a.txt"));
            call(form1, "toolStripButtonCheckAll_Click", null, null);
            call(form1, "toolStripButtonWriteToRight_Click", null, null);
            Assert.Equal("hello, left", File.ReadAllText(Path.Combine(dest, "a.txt")));
            MyRow a = row(form1, "a.txt");
            Assert.Equal(false, a.changed);
            Assert.Equal(0, a.hasChecked);
            Assert.Equal("11", a.grdRow.Cells[6].Value);
            Assert.Equal(true, row(form1, "sub").changed);

            // Copy to Left: the folder checked by its check box, which checks what it holds
            click(form1, row(form1, "sub"), 46);
            Assert.Equal(1, row(form1, "b.txt").hasChecked);
            call(form1, "toolStripButtonWriteToLeft_Click", null, null);
            Assert.Equal("world, right", File.ReadAllText(Path.Combine(source, "sub", "b.txt")));
            Assert.Equal(tree(dest), tree(source));
            Assert.All(grid(form1).rows.Where(r => r.isLive), r => Assert.Equal(false, r.changed));
            Assert.All(grid(form1).rows, r => Assert.Equal(0, r.hasChecked));

            Assert.Equal(new[] {
                "Sync 3 different item(s) both ways between the source (left) and the destination (right)?",
                "Copy 1 checked item(s) from the source (left) to the destination (right)?",
                "Copy 1 checked item(s) from the source (left) to the destination (right)?",
                "Copy 4 checked item(s) from the destination (right) to the source (left)?" }, confirmed);
        }

        [Fact]
        public void GridChecksStepsThroughChangesTogglesDatabaseColumnsAndOpensFileCompare()
        {
            string source = makeTree("source");
            string dest = Path.Combine(dir, "dest");
            Form1 form1 = start();
            // the changed rows stepped through are those the Options filter shows: all of them here
            answers[typeof(Options)] = f =>
            {
                ((Options)f).comboBox1.Text = "all";
                ((Options)f).buttonOk.PerformClick();
            };
            call(form1, "optionToolStripMenuItem_Click", null, null);
            newScene(form1, "grid " + Guid.NewGuid(), source, 0, dest, 0, "Yes");
            File.WriteAllText(Path.Combine(source, "a.txt"), "hello\nleft");
            File.WriteAllText(Path.Combine(dest, "sub", "deep", "c.txt"), "deep, right");
            foreach (string file in new[] { Path.Combine(source, "a.txt"), Path.Combine(dest, "sub", "deep", "c.txt") })
                File.SetLastWriteTime(file, new DateTime(2021, 1, 2, 3, 4, 5));
            Gridrows g = grid(form1);
            DataGridViewColumnCollection columns = g.dataGridView1.Columns;
            ToolStripLabel diffNo = (ToolStripLabel)field(form1, "toolStripLabelDiffNo");

            // Show Database info: the since-last-scene columns show and the compare runs again against the scene
            Assert.False(columns[1].Visible || columns[5].Visible);
            compare(form1, () => call(form1, "toolStripButtonShowDatabase_Click", null, null));
            Assert.True(columns[1].Visible && columns[5].Visible);
            Assert.True(row(form1, "a.txt").sourceChangedAfterDataBase);
            Assert.True(row(form1, "c.txt").destChangedAfterDataBase);

            // Previous and Next Changed Row select the changed rows in turn, opening their folders, and count them
            foreach (string[] step in new[] {
                new[] { "toolStripButtonPreChange_Click", "a.txt", "4/4(all)" },
                new[] { "toolStripButtonPostChange_Click", "sub", "1/4(all)" },
                new[] { "toolStripButtonPostChange_Click", "deep", "2/4(all)" },
                new[] { "toolStripButtonPostChange_Click", "c.txt", "3/4(all)" },
                new[] { "toolStripButtonPreChange_Click", "deep", "2/4(all)" } })
            {
                call(form1, step[0], null, null);
                Assert.Equal(step[2], diffNo.Text);
                Assert.Same(row(form1, step[1]), Assert.Single(g.dataGridView1.SelectedRows.Cast<DataGridViewRow>()).Tag);
            }

            // Check and UnCheck the selected rows; their folders show all, part or none checked
            select(form1, row(form1, "a.txt"), row(form1, "c.txt"));
            call(form1, "toolStripButtonCheckAll_Click", null, null);
            Assert.Equal(new[] { 1, 1, 1, -1 }, new[] { "a.txt", "c.txt", "deep", "sub" }.Select(n => row(form1, n).hasChecked));
            select(form1, row(form1, "c.txt"));
            call(form1, "toolStripButtonCheckAll_Click", null, null);
            Assert.Equal(new[] { 1, 0, 0, 0 }, new[] { "a.txt", "c.txt", "deep", "sub" }.Select(n => row(form1, n).hasChecked));

            // with no row selected, a double click or Open Left Selected File does nothing
            call(g, "dataGridView1_DoubleClick", g.dataGridView1, EventArgs.Empty);
            call(g, "openLeftToolStripMenuItem_Click", null, null);
            Assert.DoesNotContain(Application.OpenForms.OfType<FileCompare>(), f => f.Visible);

            // a double click on a changed file compares its two sides in FileCompare
            click(form1, row(form1, "a.txt"), 150);
            call(g, "dataGridView1_DoubleClick", g.dataGridView1, EventArgs.Empty);
            FileCompare fc = Application.OpenForms.OfType<FileCompare>().Single(f => f.Visible);
            Assert.Equal(Path.Combine(source, "a.txt"), fc.toolStripTextBoxSource.Text);
            Assert.Equal(Path.Combine(dest, "a.txt"), fc.toolStripTextBoxDest.Text);
            Assert.Equal("Left file Length: 2", ((ToolStripStatusLabel)field(fc, "toolStripStatusLabel1")).Text);
            Assert.Equal("Right file Length: 1", ((ToolStripStatusLabel)field(fc, "toolStripStatusLabel2")).Text);
            fc.Close();

            // Hide Database info: the columns hide and the compare runs again without the scene
            compare(form1, () => call(form1, "toolStripButtonShowDatabase_Click", null, null));
            Assert.False(columns[1].Visible || columns[5].Visible);
            Assert.False(row(form1, "a.txt").sourceChangedAfterDataBase);
        }

        private static MyRow row(Form1 form1, string name)
        {
            return grid(form1).rows.Single(r => r.isLive && (r.sourceRowName == name || r.destRowName == name));
        }

        // selects the grid rows as a user does with the mouse (Ctrl for more than one)
        private static void select(Form1 form1, params MyRow[] rows)
        {
            grid(form1).dataGridView1.ClearSelection();
            foreach (MyRow r in rows)
                r.grdRow.Selected = true;
        }

        // a click at x in the row's name cell, handed to the grid's own MouseClick handler
        // (for a top-level row: expand glyph 0-20, check box 36-56, name from 76)
        private static void click(Form1 form1, MyRow row, int x)
        {
            select(form1, row);
            Gridrows g = grid(form1);
            call(g, "dataGridView1_MouseClick", g.dataGridView1, new MouseEventArgs(MouseButtons.Left, 1, x, 5, 0));
        }
    }
}
