/*
 * Drives a Gridrows control on a shown form the way Form1 does: rows are built with Add, drawn
 * with drawRows and clicked through rowSelect or the context menu, and each row's name picture is
 * read back pixel by pixel, since every glyph is a solid colour square. Two temp folders serve as
 * source and destination, and the FTP tests point the destination at the shared server. Dialogs
 * are answered by timers: AnswerOk confirms a DoubleCheck, and FtpTests.MessageBoxes closes
 * message boxes.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Xunit;

namespace MyGridRows.Tests
{
    public class GridRowsTests : IDisposable, IClassFixture<FtpServerFixture>
    {
        // One solid colour per imageList1 index, so the name cell picture tells which glyph is where.
        private static readonly Color[] colors =
        {
            Color.Goldenrod, Color.Orange, Color.Gray, Color.Green, Color.Red, Color.Magenta, Color.Blue,
            Color.SkyBlue, Color.White, Color.Black, Color.Lime, Color.Teal, Color.Maroon, Color.Purple
        };

        private readonly Form form = new Form();
        private readonly Gridrows grid;
        private readonly string left, right;
        private readonly FtpServerFixture ftp;

        public GridRowsTests(FtpServerFixture ftp)
        {
            this.ftp = ftp;
            // Gridrows loads ../images/unChecked.ico, so run from the program's bin folder as Form1 does.
            Directory.SetCurrentDirectory(Path.Combine(Path.GetDirectoryName(SourceFile()), "../../MySync/bin"));
            ImageList list = new ImageList();
            list.ColorDepth = ColorDepth.Depth32Bit;
            foreach (Color c in colors)
            {
                Bitmap b = new Bitmap(16, 16);
                using (Graphics g = Graphics.FromImage(b))
                    g.Clear(c);
                list.Images.Add(b);
            }
            // The image list is static on MyRow, so every row drawn afterwards uses these colour
            // squares.
            MyRow.imageList1 = list;

            // The objects Form1_Load hands over: check button, counter label, filter, progress bar, status label.
            grid = new Gridrows(new List<object> { new ToolStripButton(), new ToolStripLabel(), "all", new ToolStripProgressBar(), new ToolStripStatusLabel() });
            grid.Dock = DockStyle.Fill;
            form.Controls.Add(grid);
            form.Show();

            left = Path.Combine(Path.GetTempPath(), "gridrows-" + Guid.NewGuid().ToString("N"), "L");
            // Both sides share one GUID parent folder, which Dispose deletes with everything in
            // it.
            right = Path.Combine(Path.GetDirectoryName(left), "R");
            Directory.CreateDirectory(left);
            Directory.CreateDirectory(right);
            grid.rootPathSource = left;
            grid.rootPathDest = right;
        }

        public void Dispose()
        {
            form.Close();
            Directory.Delete(Path.GetDirectoryName(left), true);
        }

        /// <summary>
        /// CallerFilePath gives the path this file was compiled from, so the constructor's folder
        /// change needs the source tree where it was built.
        /// </summary>
        private static string SourceFile([CallerFilePath] string path = "")
        {
            return path;
        }

        // A row as Form1.populateData makes it: "" for a missing side, index = position in rows.
        private MyRow Add(MyRow up, bool isFolder, string name, bool onLeft, bool onRight, bool? changed)
        {
            MyRow row = new MyRow();
            // A top row has upIndex -1 and level 1; a child sits one level below its parent, and
            // on each side it exists its path is built from the parent's path.
            row.upIndex = up == null ? -1 : up.index;
            row.level = up == null ? 1 : up.level + 1;
            row.isFolder = isFolder;
            row.pathSource = onLeft ? Path.Combine(up == null ? left : up.pathSource, name) : "";
            row.pathDest = onRight ? Path.Combine(up == null ? right : up.pathDest, name) : "";
            row.sourceRowName = Path.GetFileName(row.pathSource);
            row.destRowName = Path.GetFileName(row.pathDest);
            // false leaves changed at MyRow's own default, while true or null is stored.
            if (changed != false)
                row.changed = changed;
            grid.Add(row);
            // The index equals the position in grid.rows only because Add appends, so parents must
            // be added before their children.
            row.index = grid.rows.Count - 1;
            return row;
        }

        // Selects the grid row and clicks at x in the name column, as dataGridView1_MouseClick does.
        private void Click(int gridRow, int x)
        {
            grid.dataGridView1.ClearSelection();
            grid.dataGridView1.Rows[gridRow].Selected = true;
            grid.rowSelect(x, 5);
        }

        private static Color Pixel(MyRow row, int x)
        {
            // Cell 0 holds the bitmap drawn for the name column, glyphs included.
            return ((Bitmap)row.grdRow.Cells[0].Value).GetPixel(x, 10);
        }

        // Starts a Timer that reads the next DoubleCheck's message into the returned box and clicks its OK.
        private static string[] AnswerOk()
        {
            // A one-element array serves as a box that the tick handler fills later, after the
            // caller already holds the reference.
            string[] message = new string[1];
            Timer timer = new Timer();
            timer.Interval = 100;
            timer.Tick += (s, e) =>
            {
                foreach (Form f in Application.OpenForms)
                {
                    DoubleCheck dlg = f as DoubleCheck;
                    if (dlg != null)
                    {
                        // Stopped first so that only one DoubleCheck is answered.
                        timer.Stop();
                        message[0] = dlg.labelMessage.Text;
                        dlg.buttonOk.PerformClick();
                        return;
                    }
                }
            };
            timer.Start();
            return message;
        }

        [Fact]
        public void TreeShowsTopLevelExpandsByGlyphAndPartChecksParent()
        {
            MyRow folder = Add(null, true, "A", true, true, true);
            MyRow child1 = Add(folder, false, "a1.txt", true, true, true);
            Add(folder, false, "a2.txt", true, true, false);
            MyRow file = Add(null, false, "b.txt", true, true, false);
            grid.drawRows();

            DataGridViewRowCollection shown = grid.dataGridView1.Rows;
            // Only the two top-level rows are shown until a folder is expanded.
            Assert.Equal(2, shown.Count);
            Assert.Same(folder, shown[0].Tag);
            Assert.Same(file, shown[1].Tag);
            Assert.True(shown.Contains(folder.grdRow));
            // The picture puts the plus glyph and the unchecked box where rowSelect hit-tests them.
            Assert.Equal(colors[3].ToArgb(), Pixel(folder, 10).ToArgb());
            Assert.Equal(colors[8].ToArgb(), Pixel(folder, 46).ToArgb());

            // Clicking the glyph at x = 10 inserts the two children after the folder, so b.txt
            // moves to row 3 and the glyph turns red (index 4).
            Click(0, 10);
            Assert.Equal(4, shown.Count);
            Assert.Same(child1, shown[1].Tag);
            Assert.Same(file, shown[3].Tag);
            Assert.Equal(colors[4].ToArgb(), Pixel(folder, 10).ToArgb());

            // A level-2 row is indented by 20 pixels, so its box is at x = 66; checking one of two
            // children gives the child 1 and the folder -1, drawn blue (index 6) and sky blue
            // (index 7).
            Click(1, 20 + 46);
            Assert.Equal(1, child1.hasChecked);
            Assert.Equal(-1, folder.hasChecked);
            Assert.Equal(colors[6].ToArgb(), Pixel(child1, 20 + 46).ToArgb());
            Assert.Equal(colors[7].ToArgb(), Pixel(folder, 46).ToArgb());

            // Collapsing hides the children again and sets their showingIndex back to -1.
            Click(0, 10);
            Assert.Equal(2, shown.Count);
            Assert.Equal(-1, child1.showingIndex);
        }

        [Fact]
        public void GridDeleteOfDestinationAsksDoubleCheckThenDeletes()
        {
            File.WriteAllText(Path.Combine(left, "x.txt"), "left");
            File.WriteAllText(Path.Combine(right, "x.txt"), "right");
            File.WriteAllText(Path.Combine(right, "y.txt"), "right");
            File.WriteAllText(Path.Combine(right, "z.txt"), "right");
            MyRow x = Add(null, false, "x.txt", true, true, true);
            MyRow y = Add(null, false, "y.txt", false, true, true);
            Add(null, false, "z.txt", false, true, true);
            grid.drawRows();
            // Checks x.txt (row 0) and z.txt (row 2), leaving y.txt unchecked.
            Click(0, 46);
            Click(2, 46);

            // Started before the click, because the DoubleCheck is modal and the click returns
            // only after the timer has pressed OK.
            string[] message = AnswerOk();
            // The grid's context menu item "Delete Destination for checked Items".
            ToolStripMenuItem item = (ToolStripMenuItem)typeof(Gridrows)
                .GetField("deleteDestinationItemsToolStripMenuItem", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(grid);
            item.PerformClick();

            Assert.Contains("Delete 2 checked item(s) on the destination", message[0]);
            // Only the checked files on the right are deleted; the left copy of x.txt stays, and
            // its row loses its destination path and the text of cell 7.
            Assert.False(File.Exists(Path.Combine(right, "x.txt")));
            Assert.False(File.Exists(Path.Combine(right, "z.txt")));
            Assert.True(File.Exists(Path.Combine(right, "y.txt")));
            Assert.True(File.Exists(Path.Combine(left, "x.txt")));
            Assert.Equal("", x.pathDest);
            Assert.Equal("", x.grdRow.Cells[7].Value);

            // drawn anew, the grid shows the rows left: z.txt, gone from both sides, is not among them
            grid.dataGridView1.Rows.Clear();
            grid.drawRows();
            Assert.Equal(new[] { x, y }, grid.dataGridView1.Rows.Cast<DataGridViewRow>().Select(r => r.Tag));
        }

        // Rows of a disk source and an FTP destination (syncMode 2), as Form1 sets them up.
        private void FtpDestination()
        {
            // ftpDestDownload is taken from grid.FtpDownload() only after the URL and login are
            // set.
            grid.syncMode = 2;
            grid.rootPathDest = ftp.Url;
            grid.ftpDestUserName = FtpServerFixture.User;
            grid.ftpDestPassword = FtpServerFixture.Password;
            grid.ftpDestDownload = grid.FtpDownload();
        }

        [Fact]
        public void SyncWithFtpDestinationUploadsFolderOnlyOnSource()
        {
            Directory.CreateDirectory(Path.Combine(left, "F"));
            File.WriteAllText(Path.Combine(left, "F", "f.txt"), "left");
            FtpDestination();
            // The folder and its file exist only on the left, so their pathDest is empty and sync
            // has to create both on the server.
            MyRow folder = Add(null, true, "F", true, false, true);
            Add(folder, false, "f.txt", true, false, true);

            // Sync must upload without any message box, leaving the file with its content under
            // the server's Root.
            Assert.Equal(0, FtpTests.MessageBoxes(() => grid.doSync()));
            Assert.Equal("left", File.ReadAllText(Path.Combine(ftp.Root, "F", "f.txt")));
        }

        [Fact]
        public void DoubleClickWithFtpDestinationOnlySaysCompareIsNotSupported()
        {
            File.WriteAllText(Path.Combine(left, "g.txt"), "left");
            File.WriteAllText(Path.Combine(ftp.Root, "g.txt"), "right");
            FtpDestination();
            MyRow g = Add(null, false, "g.txt", true, false, true);
            // The row is added as left-only and then given the FTP path of the right copy.
            g.pathDest = ftp.Url + "/g.txt";
            grid.drawRows();
            grid.dataGridView1.Rows[0].Selected = true;

            Assert.Equal(1, FtpTests.MessageBoxes(() =>
            {
                typeof(Gridrows).GetMethod("dataGridView1_DoubleClick", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(grid, new object[] { grid.dataGridView1, EventArgs.Empty });
                // until the download started for the right file has ended
                for (DateTime until = DateTime.Now.AddSeconds(30); grid.status == 0 && DateTime.Now < until; )
                    Application.DoEvents();
            }));
            // status 1 shows the download ended before the 30 s limit, and no compare window may
            // be left visible.
            Assert.Equal(1, grid.status);
            Assert.DoesNotContain(Application.OpenForms.OfType<FileCompare>(), f => f.Visible);
        }
    }
}
