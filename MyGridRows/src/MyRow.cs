using System;
using System.Drawing;
using System.Windows.Forms;

namespace MyGridRows
{
    /// <summary>
    /// One folder or file of the compare tree: its source (left) and destination (right) side, the
    /// same sides as saved in the last scene, and the row's place and state in Gridrows.
    /// </summary>
    public class MyRow
    {
        public static ImageList imageList1;
        public static int yLoc;
        // An image cell shows a cross for null under Mono, so an empty side gets this instead.
        private static Bitmap noImage = new Bitmap(1, 1);

        public bool? changed = false;
        public bool isLive = true;
        public bool isFolder;
        public bool expanded;
        public int level;
        public int upIndex;
        public int index;
        public int showingIndex = -1;
        public int hasChecked = 0;

        public string sourceRowName, destRowName;
        public string pathSource, pathDest;
        public string databaseSourceName = "", databaseDestName = "";
        public DateTime sourceModTime, destModTime;
        public DateTime databaseSourceModTime, databaseDestModTime;
        public long sourceSize, destSize;
        public long databaseSourceSize, databaseDestSize;
        public MyCompress.Item sourceItm;
        public MyCompress.Item destItm;

        public bool sourceAddedAfterDataBase, sourceChangedAfterDataBase, sourceDeletedAfterDataBase;
        public bool destAddedAfterDataBase, destChangedAfterDataBase, destDeletedAfterDataBase;

        public DataGridViewRow grdRow;

        /// <summary>
        /// showIndex >= 0 makes a new grid row for this MyRow and inserts it at that position; -99
        /// repaints the current grid row in place.
        /// </summary>
        public void redrawRow(DataGridView grid, int showIndex, bool selected)
        {
            if (showIndex >= 0)
            {
                grdRow = new DataGridViewRow();
                grdRow.CreateCells(grid);
                grdRow.Height = 20;
                grdRow.Tag = this;
            }

            // Columns: [0] name picture, [1] source since last scene, [2] source size, [3] source
            // time, [4] difference, [5] destination since last scene, [6] size, [7] time.
            grdRow.Cells[0].Value = drawName(grid, selected);
            grdRow.Cells[1].Value = sourceDeletedAfterDataBase ? imageList1.Images[9] : sourceAddedAfterDataBase ? imageList1.Images[10]
                : sourceChangedAfterDataBase ? imageList1.Images[5] : noImage;
            grdRow.Cells[2].Value = isFolder || pathSource == "" ? "" : sourceSize.ToString("N0");
            grdRow.Cells[3].Value = pathSource == "" ? "" : sourceModTime.ToString("G");
            grdRow.Cells[4].Value = changed == true ? imageList1.Images[5]
                : changed == null ? ToolStripRenderer.CreateDisabledImage(imageList1.Images[5]) : noImage;
            grdRow.Cells[5].Value = destDeletedAfterDataBase ? imageList1.Images[9] : destAddedAfterDataBase ? imageList1.Images[10]
                : destChangedAfterDataBase ? imageList1.Images[5] : noImage;
            grdRow.Cells[6].Value = isFolder || pathDest == "" ? "" : destSize.ToString("N0");
            grdRow.Cells[7].Value = pathDest == "" ? "" : destModTime.ToString("G");

            if (showIndex >= 0)
                grid.Rows.Insert(showIndex, grdRow);
        }

        /// <summary>
        /// The name cell, laid out for Gridrows.rowSelect: the expand glyph in ((level-1)*20,
        /// level*20), the check glyph 36 pixels further, then the folder or file icon and the name.
        /// </summary>
        private Bitmap drawName(DataGridView grid, bool selected)
        {
            int x = (level - 1) * 20;
            string name = sourceRowName != "" ? sourceRowName : destRowName != "" ? destRowName
                : System.IO.Path.GetFileName(databaseSourceName != "" ? databaseSourceName : databaseDestName);
            DataGridViewCellStyle style = grid.Columns[0].DefaultCellStyle;
            Bitmap bmp = new Bitmap(grid.Columns[0].Width, 20);
            using (Graphics g = Graphics.FromImage(bmp))
            {
                g.Clear(selected ? style.SelectionBackColor : style.BackColor);
                if (isFolder)
                    imageList1.Draw(g, x + 2, 2, expanded ? 4 : 3);
                imageList1.Draw(g, x + 38, 2, hasChecked == 1 ? 6 : hasChecked == -1 ? 7 : 8);
                imageList1.Draw(g, x + 58, 2, isFolder ? (expanded ? 1 : 0) : 2);
                g.DrawString(name, grid.Font, selected ? Brushes.White : Brushes.Black, x + 76, 3);
            }
            return bmp;
        }
    }
}
