/*
 * Shows a two-sided file comparison as a tree in a grid, and copies, syncs and deletes items
 * between a source and a destination. Each side is a disk folder, a zip archive or an FTP
 * location, chosen by the two digits of syncMode. All items sit in the flat list rows, linked by
 * upIndex to their parent's index. showedRows holds the rows laid out in the grid; drawRows
 * rebuilds it, and openFolder extends or cuts it as folders expand and collapse. Clicks toggle
 * folders or the tri-state check mark, and checkRow spreads a check down to descendants and up to
 * ancestors. copyFiles, doSync and the delete menu walk checked or changed rows recursively,
 * update each row's paths, times, sizes and database flags, queue vanished rows in willDeleteList,
 * and repaint rows gathered in needRedrawList.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Windows.Forms;

using MyCompress;

using System.Net.Cache;
 
namespace MyGridRows
{
    /// <summary>
    /// rows only loses entries in clear; removed items are instead marked isLive false. This keeps
    /// rows[upIndex] pointing at the right parent, which matters because upIndex is used both as a
    /// list position and as a value compared with a row's index.
    /// </summary>
    public class Gridrows : UserControl
    {
        /// <summary>
        /// Image put back on the owner's button after a delete. The path is relative, so it is
        /// resolved against the process's current directory when the control is constructed.
        /// </summary>
        private Image IconUnChecked = Image.FromFile("../images/unChecked.ico");

        /// <summary>
        /// Pixel height of one grid row, as findRow assumes when it turns a mouse y into a row
        /// number.
        /// </summary>
        private const float drawHeight = 20;
      
        /// <summary>
        /// Rows whose items no longer exist on either side. doDeleteList takes them off the display
        /// and marks them not live once a copy or delete pass has finished. Until then,
        /// setChangeStatusBySubrows ignores them.
        /// </summary>
        private List<MyRow> willDeleteList = new List<MyRow>();
        /// <summary>
        /// Rows whose cells must be repainted after a check, copy or delete. Each pass clears it,
        /// collects into it while working, then calls redrawRow on every entry.
        /// </summary>
        private List<MyRow> needRedrawList = new List<MyRow>();
        /// <summary>
        /// Every row added, in the order given. A row's position here must equal its index, because
        /// parents are fetched as rows[upIndex].
        /// </summary>
        public List<MyRow> rows;
        /// <summary>
        /// Rows currently laid out in the grid, in display order. collapseNodes removes by position
        /// from both this list and dataGridView1.Rows, so the two must stay aligned.
        /// </summary>
        public List<MyRow> showedRows;
        /// <summary>
        /// Live rows that still differ between the sides, filtered by the owner's extension choice.
        /// After each copy and delete it is rebuilt and currentChange is set back to -1.
        /// </summary>
        public MyRow[] changedRows;
        public int currentChange = -1;

        /// <summary>
        /// The owner's progress bar, taken from element 3 of the constructor's list. Its units are
        /// 1000 bytes, and copyFiles and doSync set Maximum to their expected total in those units
        /// plus 5.
        /// </summary>
        private ToolStripProgressBar prBar;
        /// <summary>
        /// Two decimal digits. The tens digit is the source medium and the units digit the
        /// destination medium: 0 for disk, 1 for zip, 2 for FTP. For example, 12 means a zip source
        /// and an FTP destination.
        /// </summary>
        public int syncMode;
        public long sourceSize, destSize;
        private Color sourceColomnsColor = Color.FromArgb(255, 255, 192, 192);
        private Color destColomnsColor = Color.DarkKhaki;

        /// <summary>
        /// Scratch folders under the user's Documents folder. Zip items and FTP files are placed
        /// there for opening, comparing, or passing between media. L serves the source side and R
        /// the destination side.
        /// </summary>
        private string comFolderTmpL;
        private string comFolderTmpR;

        public string rootPathSource, rootPathDest;
        public bool hasDataBase;
        /// <summary>
        /// When true, which is the default, copying a folder marks it unchanged whatever its time.
        /// Folder times then never set the changed-since-database flags.
        /// </summary>
        public bool ignoreFolderDiff = true;

        public MyCompress.ZipFile sourceZipFile, destZipFile;
        /// <summary>
        /// Whether each side is a zip archive. Folder copies test these flags, while file copies
        /// and the delete menu test syncMode's digits, so both must describe the same setup.
        /// </summary>
        public bool sourceIsZip, destIsZip;

        public bool sourceFtp, destFtp;
        /// <summary>
        /// Each FTP call passes the user name and password of the side whose FTP location it
        /// touches.
        /// </summary>
        public string ftpSourceServerName, ftpSourceUserName, ftpSourcePassword;
        public string ftpDestServerName, ftpDestUserName, ftpDestPassword;
        /// <summary>
        /// Clients used by downloadFile2 for compare downloads. Only a client built by FtpDownload
        /// carries the completion handler that opens the compare window after a destination
        /// download.
        /// </summary>
        public WebClient ftpSourceDownload;
        public WebClient ftpDestDownload;
        public FtpUpload ftpSourceUpload;
        public FtpUpload ftpDestUpload;

        /// <summary>
        /// The owner's controls, by position: 0 is the button whose image is reset after a delete,
        /// 1 the label showing the changed-row count, 2 the extension filter string, 3 the progress
        /// bar, and 4 the status label for the selected path. Element 2 is read each time it is
        /// needed, so the owner changes the filter by replacing that element.
        /// </summary>
        private List<object> outSideList;

        /// <summary>
        /// Grid rows painted as selected by the last SelectionChanged. The next one repaints them
        /// as plain, and doDeleteList drops removed rows from this list.
        /// </summary>
        private List<DataGridViewRow> oldSelectedRows = new List<DataGridViewRow>();

        private int outputCount = 0;
        /// <summary>
        /// Byte totals behind the progress bar: the first for copyFiles, the second for doSync, and
        /// the third summed by CopyFolder2Zip in test mode.
        /// </summary>
        private long totalSize4Progress = 0;
        private long totalSize4DoSync = 0;
        private long totalSize4Zip = 0;

        /// <summary>
        /// Bytes summed by CopyFolder in test mode. It grows across calls and only clear resets it.
        /// </summary>
        public long totalSize;

        private int currentMouseXLoc = 100;
        private int currentMouseYLoc = 10;
        /// <summary>
        /// Where the last mouse click fell, in grid coordinates; -1 means no click yet. The
        /// double-click handler reads it to ignore double-clicks on the expand and check zones.
        /// </summary>
        private int mouseClickLocX = -1, mouseClickLocY = -1;

        /// <summary>
        /// Time given to a side's modification time when its item is removed. copy treats a
        /// database time later than this as one the database recorded.
        /// </summary>
        private static DateTime minDate = new DateTime(1900, 1, 1);

        /// <summary>
        /// The list must already hold the controls described for outSideList. Element 3 is cast to
        /// a progress bar here, and the others are cast when they are used. The scratch folders are
        /// only named here, not created.
        /// </summary>
        public Gridrows(List<object> outList)  // Constructor
        {
            // This must come first, because the lines below index into the grid's columns.
            InitializeComponent();

            Environment.SpecialFolder folder = System.Environment.SpecialFolder.Personal;
            this.comFolderTmpL = Path.Combine(System.Environment.GetFolderPath(folder), "CompareDiff\\tmp\\l");
            this.comFolderTmpR = Path.Combine(Environment.GetFolderPath(folder), "CompareDiff\\tmp\\r");

            outSideList = outList;
            // MyRow.yLoc is static, so every instance shares it. It is reset here, in clear and in
            // drawRows.
            MyRow.yLoc = 0;

            this.rows = new List<MyRow>();
            this.showedRows = new List<MyRow>();

            this.dataGridView1.AllowUserToAddRows = false;
            foreach (DataGridViewColumn col in this.dataGridView1.Columns)
            {
                col.DefaultCellStyle.SelectionBackColor = Color.FromArgb(0, 170, 150);
            }
            // Indexes 1 to 3 are the source-side columns and 5 to 7 the destination side. Index 0
            // is the name and index 4 the image column between the sides.
            this.dataGridView1.Columns[1].DefaultCellStyle.BackColor = sourceColomnsColor;
            this.dataGridView1.Columns[2].DefaultCellStyle.BackColor = sourceColomnsColor;
            this.dataGridView1.Columns[3].DefaultCellStyle.BackColor = sourceColomnsColor;
            this.dataGridView1.Columns[5].DefaultCellStyle.BackColor = destColomnsColor;
            this.dataGridView1.Columns[6].DefaultCellStyle.BackColor = destColomnsColor;
            this.dataGridView1.Columns[7].DefaultCellStyle.BackColor = destColomnsColor;

            this.prBar = (ToolStripProgressBar)outList[3];
        }

        /// <summary>
        /// Appends without touching the grid; drawRows lays rows out later. Rows must be added in
        /// index order so that position equals index for the rows[upIndex] lookups.
        /// </summary>
        public void Add(MyRow newRow)
        {

            this.rows.Add(newRow);
        }
        public void output(MyRow row)
        {
            this.outputCount++;
        }
        /// <summary>
        /// Empties the grid and every row list, and resets the byte totals and MyRow.yLoc.
        /// willDeleteList and needRedrawList are not touched here; the passes that fill them clear
        /// them first.
        /// </summary>
        public void clear()
        {
            dataGridView1.Rows.Clear();

            for (int i = 0; i < rows.Count; i++)
            {
                rows[i] = null;
            }
            rows.Clear();

            sourceSize = 0;
            destSize = 0;
            totalSize = 0;

            MyRow.yLoc = 0;

            showedRows.Clear();
            oldSelectedRows.Clear();

            this.dataGridView1.Rows.Clear();
        }

        /// <summary>
        /// Marks every row as not shown, so that after drawRows only the rows it lays out carry a
        /// showing mark.
        /// </summary>
        private void initiate()
        {
            foreach (MyRow srow in this.rows)
            {
                srow.showingIndex = -1;
            }
        }
        /// <summary>
        /// Rebuilds showedRows from scratch. Live top-level rows (level 1) come in list order, and
        /// each expanded folder is followed by its visible subtree through fillNodes; then every
        /// shown position is repainted. Rows under a collapsed folder keep the -1 set by initiate.
        /// </summary>
        public void drawRows()
        {
            showedRows.Clear();

            MyRow.yLoc = 0;

            initiate();

            // AsOrdered keeps the results in the order of rows, so display order matches list
            // order even though the filter runs in parallel.
            ParallelQuery<MyRow> topRows = from srow in rows.AsParallel().AsOrdered() where srow.level == 1 && srow.isLive == true select srow;
            foreach (MyRow srow in topRows)
            {
                srow.showingIndex = this.showedRows.Count;
                this.showedRows.Add(srow);

                if (srow.isFolder == true && srow.expanded)
                {
                    // IndexOf returns the position just appended, so the folder's children go
                    // straight after it.
                    this.fillNodes(srow, this.showedRows.IndexOf(srow));
                }
            }
            this.redraw(0, this.showedRows.Count - 1);
        }

        /// <summary>
        /// Inserts upRow's live children right after position inserLoc, recursing into each
        /// expanded child folder so its subtree follows it. Returns the position of the last row
        /// inserted, or the given position unchanged when there are no live children. Example: a
        /// folder at 4 with child A (collapsed) and child B (expanded, holding C) places A at 5, B
        /// at 6, C at 7, and returns 7.
        /// </summary>
        private int fillNodes(MyRow upRow, int inserLoc)
        {
            ParallelQuery<MyRow> children = from srow in rows.AsParallel().AsOrdered() where srow.upIndex == upRow.index && srow.isLive == true select srow;
            foreach (MyRow rowd in children)
            {
                // showingIndex is only ever compared with -1, as a shown/hidden mark. The number
                // stored is the list's count at the moment of insertion.
                rowd.showingIndex = this.showedRows.Count;
                inserLoc++;

                this.showedRows.Insert(inserLoc, rowd);

                if (rowd.isFolder && rowd.expanded)  // Recursion
                {
                    // The returned position lets the next sibling go after the whole subtree just
                    // inserted.
                    inserLoc = fillNodes(rowd, inserLoc);
                }
            }
            return inserLoc;
        }

        /// <summary>
        /// Repaints showedRows positions begin through end inclusive, passing each position to
        /// redrawRow. An end below begin paints nothing; that is what happens when fillNodes
        /// inserted no children and returned the folder's own position.
        /// </summary>
        public void redraw(int begin, int end)
        {
            for (int i = begin; i <= end; i++)
            {
                MyRow row = this.showedRows[i];

                row.redrawRow(dataGridView1, i, false);
            }
        }

        public void selectNextRow(int direction)
        {
        }

        /// <summary>
        /// Acts on the first selected grid row according to the click's x. Each level indents by 20
        /// pixels: the 20 pixels at the row's indent toggle a folder, and the 20 pixels 36 further
        /// right toggle its check. Example: a level-2 row expands for x between 20 and 40 and
        /// toggles its check for x between 56 and 76, both ends excluded.
        /// </summary>
        public void rowSelect(int x, int y)
        {
            if (this.dataGridView1.SelectedRows.Count == 0) return;

            MyRow row = (MyRow)dataGridView1.SelectedRows[0].Tag;

            if (row == null)
                return;

            if (x > (row.level - 1) * 20
                && x < row.level * 20)
            {
                this.openFolder(row, x, y);
                return;

            }
            else if (x > (row.level - 1) * 20 + 36 && x < row.level * 20 + 36)
            {
                // A partly checked row (-1) goes to 0 like a checked one, so a click never
                // produces -1. Only the ancestor pass derives -1.
                if (row.hasChecked == 0)
                {
                    row.hasChecked = 1;
                }
                else if (row.hasChecked == 1)
                {
                    row.hasChecked = 0;
                }
                else
                {
                    row.hasChecked = 0;
                }
                needRedrawList.Clear();
                // The new value is pushed to all descendants and the ancestors' states are
                // recomputed, collecting the rows to repaint.
                checkRow(row);

                foreach (MyRow srow in needRedrawList)
                {
                    srow.redrawRow(dataGridView1, -99, false);
                }
                // The rows just repainted plain include the selected one. Calling the selection
                // handler paints the selected rows with their selection look again.
                dataGridView1_SelectionChanged(null,null);
                return;
            }
        }
        /// <summary>
        /// Gives every selected grid row checkValue, spreads it down and up as a click does,
        /// repaints the collected rows, then clears the selection and refreshes the selection
        /// painting.
        /// </summary>
        public void checkAll(ref int checkValue)
        {
            needRedrawList.Clear();

            foreach (DataGridViewRow row in this.dataGridView1.SelectedRows)
            {
                MyRow myrow = (MyRow)row.Tag;

                myrow.hasChecked = checkValue;
                if (!needRedrawList.Contains(myrow))
                {
                    needRedrawList.Add(myrow);
                }

                checkRow(myrow);
            }

            foreach (MyRow myrow in needRedrawList)
            {
                myrow.redrawRow(dataGridView1, -99, false);
            }
            dataGridView1.ClearSelection();
            dataGridView1_SelectionChanged(null, null);
        }
        /// <summary>
        /// Spreads a row's check value to its whole subtree, then recomputes every ancestor up to
        /// the top from its direct children.
        /// </summary>
        private void checkRow(MyRow tmpRow)
        {
            this.arrangeCheck4SubFolders(tmpRow);
            this.arrangeCheck4UpFolders(tmpRow);
        }

        /// <summary>
        /// Follows parent links to the top (upIndex -1), recomputing each parent's state from its
        /// live children. Every recomputed parent is queued for repaint, shown or not. Example: a
        /// folder with one checked file and one unchecked file becomes -1, and its own parent then
        /// sees a -1 child and becomes -1 too.
        /// </summary>
        private void arrangeCheck4UpFolders(MyRow row)
        {
            if (row.upIndex > -1)
            {
                this.rows[row.upIndex].hasChecked = this.getSubRowsCheckedStatus(this.rows[row.upIndex]);
                if (!needRedrawList.Contains(this.rows[row.upIndex]))
                {
                    needRedrawList.Add(this.rows[row.upIndex]);

                }
                this.arrangeCheck4UpFolders(this.rows[row.upIndex]);
            }
        }
        /// <summary>
        /// Copies the row's value to every live descendant, depth first. Only descendants currently
        /// shown are queued for repaint, and a file ends the recursion.
        /// </summary>
        private void arrangeCheck4SubFolders(MyRow row)
        {
            if (row.isFolder)
            {
                IEnumerable<MyRow> children = from srow in this.rows.AsParallel().AsOrdered() where srow.upIndex == row.index && srow.isLive == true select srow;
                foreach (MyRow r in children)
                {
                    r.hasChecked = row.hasChecked;
                    if (r.showingIndex > -1 && !needRedrawList.Contains(r))
                    {
                        needRedrawList.Add(r);

                    }
                    arrangeCheck4SubFolders(r);

                }
            }

        }
        /// <summary>
        /// Tri-state result for a folder: 1 when every child is checked, 0 when every child is
        /// unchecked, -1 when they are mixed or any child is -1. allChecked stays true only while
        /// no child is 0 or -1, so a folder with no children yields 1.
        /// </summary>
        private int getSubRowsCheckedStatus(MyRow row)
        {
            //This is used for check column 
            bool allUnchecked = true;
            // Example: children at 1 and 1 give 1, at 0 and 0 give 0, and at 1 and 0 give -1.
            bool allChecked = true;

            IEnumerable<MyRow> children = from srow in this.rows.AsParallel() where srow.upIndex == row.index && srow.isLive == true select srow;
            foreach (MyRow r in children)
            {
                if (r.hasChecked == 1)
                    allUnchecked = false;

                if (r.hasChecked == 0)
                    allChecked = false;

                if (r.hasChecked == -1)
                {
                    allChecked = false;
                    allUnchecked = false;
                }
            }

            if (allChecked)
                return 1;
            else if (allUnchecked)
                return 0;
            else
                return -1;
        }

        /// <summary>
        /// Gathers the run of rows next to row in the list that share its upIndex, live or not, and
        /// rates them the way getSubRowsCheckedStatus rates children. This relies on siblings
        /// sitting next to each other in rows.
        /// </summary>
        private int getSameGroupRowsCheckStatus(MyRow row)
        {
            List<MyRow> samegroup = new List<MyRow>();

            // Starting at row.index counts row itself in the forward run. The backward scan starts
            // one before it, so row is not counted twice.
            int startRow = row.index;
            while (startRow < this.rows.Count && this.rows[startRow].upIndex == row.upIndex)
            {
                samegroup.Add(this.rows[startRow]);

                startRow++;
            }

            startRow = row.index - 1;
            while (startRow >= 0 && this.rows[startRow].upIndex == row.upIndex)
            {
                samegroup.Add(this.rows[startRow]);

                startRow--;
            }


            //This is used for check column 
            bool allUnchecked = true;
            bool allChecked = true;
            foreach (MyRow m in samegroup)
            {
                if (m.hasChecked == 1)
                    allUnchecked = false;

                if (m.hasChecked == 0)
                    allChecked = false;

                if (m.hasChecked == -1)
                {
                    allChecked = false;
                    allUnchecked = false;
                }
            }

            samegroup.Clear();
            if (allChecked)
                return 1;
            else if (allUnchecked)
                return 0;
            else
                return -1;
        }

        /// <summary>
        /// Turns control coordinates into a grid row. x and y are shifted by the header sizes, and
        /// because they are passed by reference the caller sees the shifted values. The row number
        /// is y divided by the 20-pixel row height, plus the scroll value: y of 65 with a 25-pixel
        /// header gives 40 / 20 = 2, and a scroll value of 3 makes row 5. Returns null before the
        /// first row, past the last one, or outside the columns' total width.
        /// </summary>
        private MyRow findRow(ref int x, ref int y)
        {
            x = x - this.dataGridView1.RowHeadersWidth;
            y = y - this.dataGridView1.ColumnHeadersHeight;

            int startRowNumber = y / (int)drawHeight + scrollValue;

            int totalColumnWidth = 0;
            foreach (DataGridViewColumn column in this.dataGridView1.Columns)
            {
                totalColumnWidth += column.Width;
            }
            if (startRowNumber < dataGridView1.Rows.Count && startRowNumber >= 0 && x >= 0 && x <= totalColumnWidth)
            {
                return (MyRow)dataGridView1.Rows[startRowNumber].Tag;
            }
            else
                return null;
        }
        /// <summary>
        /// Looks up the shown row whose index equals the number held in the grid row's Tag. Returns
        /// null when none matches.
        /// </summary>
        private MyRow findRow(DataGridViewRow gridRow)
        {
            foreach (MyRow row in this.showedRows)
            {
                if (row.index == (int)gridRow.Tag)
                {
                    return row;
                }
            }
            return null;
        }

        /// <summary>
        /// Does nothing for files. Expanding inserts the folder's visible subtree after it in
        /// showedRows and paints those positions; collapsing removes every deeper row that follows
        /// it. The folder itself is repainted right after its expanded flag changes.
        /// </summary>
        public void openFolder(MyRow clickRow, int x, int y)
        {
            if (!clickRow.isFolder)
            {
                return;
            }

            if (!clickRow.expanded)
            {
                clickRow.expanded = true;

                clickRow.redrawRow(dataGridView1, -99, true);
                // The folder's position is read as fillNodes starts. The new rows take the
                // positions from just after it up to the returned one, and only those are painted.
                int endRowIndex = fillNodes(clickRow, this.showedRows.IndexOf(clickRow));
                redraw(this.showedRows.IndexOf(clickRow) + 1, endRowIndex);
            }
            else
            {
                clickRow.expanded = false;
                clickRow.redrawRow(dataGridView1, -99, true);

                collapseNodes(clickRow);
            }
        }
        /// <summary>
        /// Removes the rows after the folder for as long as they are deeper than it, at the same
        /// position in showedRows and in the grid, so the two must be in the same order. Inner
        /// folders keep their own expanded flags, so reopening the folder through fillNodes
        /// restores their expansion too.
        /// </summary>
        private void collapseNodes(MyRow clickRow)
        {
            int index = this.showedRows.IndexOf(clickRow) + 1;
            while (index < this.showedRows.Count && this.showedRows[index].level > clickRow.level)
            {
                this.showedRows[index].showingIndex = -1;
                this.showedRows.RemoveAt(index);

                dataGridView1.Rows.RemoveAt(index);
            }
        }
        /// <summary>
        /// Only top-level folders are toggled, through openFolder. With action true each collapsed
        /// one expands, along with whichever inner folders are still flagged expanded; with false
        /// each expanded one collapses. Each folder's grid row is selected around the call and
        /// unselected after it.
        /// </summary>
        public void expandCollapseAll(bool action)  // action == true ? Expand : Collapse
        {
            // Rows are unselected one at a time by reading SelectedRows again, rather than by
            // iterating a collection that changes underneath.
            while (dataGridView1.SelectedRows.Count > 0)
            {
                DataGridViewRow row = dataGridView1.SelectedRows[0];
                row.Selected = false;
            }

            ParallelQuery<MyRow> topFolders = from srow in rows.AsParallel().AsOrdered() where srow.level == 1 && srow.isFolder select srow;
            foreach (MyRow row in topFolders)
            {
                if (row.expanded != action)
                {
                    // Here expanded already differs from action, so this assignment keeps its
                    // value; openFolder then flips it to action.
                    row.expanded = !action;
                    row.grdRow.Selected = true;

                    this.openFolder(row, 0, 0);
                    row.grdRow.Selected = false;
                }
            }
        }

        /// <summary>
        /// Takes rows off the front of willDeleteList until it is empty. Each one is removed from
        /// showedRows, the selection memory and the grid, and marked not live. The row stays in
        /// rows, so parent lookups by position remain valid.
        /// </summary>
        private void doDeleteList()
        {
            while (this.willDeleteList.Count > 0)
            {
                MyRow row = this.willDeleteList[0];

                if (this.showedRows.Contains(row))
                    this.showedRows.Remove(row);

                if (this.oldSelectedRows.Contains(row.grdRow))
                    this.oldSelectedRows.Remove(row.grdRow);

                if (dataGridView1.Rows.Contains(row.grdRow))
                    dataGridView1.Rows.Remove(row.grdRow);

                row.isLive = false;

                this.willDeleteList.Remove(row);
            }
        }

        /// <summary>
        /// Marks a folder changed when any direct live child not queued for deletion is changed or
        /// undetermined (null). It never sets false, so it can only raise a folder back to changed
        /// after a pass marked it unchanged.
        /// </summary>
        private void setChangeStatusBySubrows(MyRow row)
        {
            if (!row.isFolder) return;

            ParallelQuery<MyRow> children = from srow in rows.AsParallel() where srow.upIndex == row.index && srow.isLive == true && !willDeleteList.Contains(srow) select srow;
            foreach (MyRow sr in children)
            {
                if (sr.changed == null || sr.changed == true)
                {
                    row.changed = true;
                    break;
                }
            }
        }

        /// <summary>
        /// Recomputes one side's changed-since-database flag on a folder from its direct live
        /// children. The flag is cleared first, then set if any child was added, changed or deleted
        /// on that side since the database. Files are left as they are.
        /// </summary>
        private void getSubRowsDatabaseChangeStatus(MyRow row, int direction)
        { // direction 0: from source, 1: from destination
            if (!row.isFolder) return;
            if (direction == 0)
                row.sourceChangedAfterDataBase = false;
            else
                row.destChangedAfterDataBase = false;

            ParallelQuery<MyRow> children = from srow in rows.AsParallel() where srow.upIndex == row.index && srow.isLive == true select srow;
            foreach (MyRow sr in children)
            {
                if (direction == 0)
                {
                    if (sr.sourceDeletedAfterDataBase ||
                        sr.sourceChangedAfterDataBase ||
                        sr.sourceAddedAfterDataBase)
                    {
                        row.sourceChangedAfterDataBase = true;
                        break;
                    }
                }
                else
                {
                    if (sr.destDeletedAfterDataBase ||
                        sr.destChangedAfterDataBase ||
                        sr.destAddedAfterDataBase)
                    {
                        row.destChangedAfterDataBase = true;
                        break;
                    }
                }
            }
        }
        /// <summary>
        /// Brings changedRows[currentRow] into view. If the row is hidden, its ancestors are
        /// collected upward and expanded from the outermost down. Afterwards its grid row is the
        /// only selection and is scrolled to about the middle.
        /// </summary>
        public void showChangedRow(int currentRow, MyRow[] changedRows)
        {
            List<MyRow> tmpRows = new List<MyRow>();
            MyRow upRow = null;
            MyRow tmp = changedRows[currentRow];
            int upIndex = tmp.upIndex;

            if (tmp.showingIndex == -1)
            {
                // The walk stops at the first shown ancestor, which is still collected, since
                // everything above it is already laid out.
                while (upIndex != -1)
                {
                    upRow = rows[upIndex];
                    upIndex = upRow.upIndex;

                    tmpRows.Add(upRow);

                    if (upRow.showingIndex != -1)
                        break;
                }
                // Going from the last collected, outermost ancestor inward means each folder is
                // already in showedRows when fillNodes looks up its position. An ancestor already
                // flagged expanded is skipped, because fillNodes on the folder above it brings in
                // its subtree.
                for (int i = tmpRows.Count - 1; i >= 0; i--)
                {
                    if (tmpRows[i].expanded == false)
                    {
                        tmpRows[i].expanded = true;
                        tmpRows[i].redrawRow(dataGridView1, -99, false);
                        int endRowIndex = fillNodes(tmpRows[i], this.showedRows.IndexOf(tmpRows[i]));

                        redraw(this.showedRows.IndexOf(tmpRows[i]) + 1, endRowIndex);
                    }
                }
            }
            foreach (DataGridViewRow r in dataGridView1.SelectedRows)
            {
                r.Selected = false;
            }
            foreach (DataGridViewRow r in dataGridView1.Rows)
            {
                if (r.Tag.Equals(tmp))
                {
                    r.Selected = true;
                    //scroll to middle
                    int displayedCount = dataGridView1.DisplayedRowCount(true) / 2;
                    if (r.Index > displayedCount)
                    {
                        dataGridView1.FirstDisplayedScrollingRowIndex = r.Index - displayedCount;
                    }
                    else
                    {
                        dataGridView1.FirstDisplayedScrollingRowIndex = r.Index;
                    }

                    break;
                }
            }

            
        }
        /// <summary>
        /// Copies every checked live top-level row in the given direction; each one recurses into
        /// its checked children through copy. The bar's maximum is the read side's checked bytes
        /// over 1000, plus 5, so 2,500,000 bytes gives 2505. Archives are saved once after all
        /// rows. Then every checked row is unchecked, shown ones are repainted, queued rows are
        /// removed and the selection look is restored.
        /// </summary>
        public void copyFiles(int direction) // directon, O: copy from source to dest, 1:  copy from dest to source
        {
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;


            willDeleteList.Clear();
            needRedrawList.Clear();

            // level <= 1 takes the top-level rows; deeper checked rows are reached through their
            // parents.
            ParallelQuery<MyRow> checkedRows = from srow in rows.AsParallel().AsOrdered() where srow.level <= 1 && srow.hasChecked != 0 && srow.isLive == true select srow;
            if (direction == 0)
            {
                // Sizes are summed on the side being read: the source for direction 0, the
                // destination for direction 1.
                totalSize4Progress = (from sr in rows.AsParallel() where sr.hasChecked != 0 && sr.isLive == true select sr.sourceSize).Sum();
            }
            else
            {
                totalSize4Progress = (from sr in rows.AsParallel() where sr.hasChecked != 0 && sr.isLive == true select sr.destSize).Sum();
            }
            prBar.Visible = true;
            prBar.Maximum = Convert.ToInt32(totalSize4Progress / 1000);
            prBar.Maximum += 5;
            prBar.Value = 0;

            foreach (MyRow r in checkedRows)
            {
                this.copy(r, direction);

                // A copy may leave some children still differing; this raises the row back to
                // changed when one does.
                this.setChangeStatusBySubrows(r);
            }

            // Zip changes made during the pass are written here, once per archive.
            if (this.sourceIsZip)
                this.sourceZipFile.Save();
            if (destIsZip)
                destZipFile.Save();

            // This query runs again over all levels, now including children reached during the
            // copy, so every checked row ends unchecked.
            checkedRows = from srow in rows.AsParallel().AsOrdered() where srow.hasChecked != 0 && srow.isLive == true select srow;
            foreach (MyRow r in checkedRows)
            {
                r.hasChecked = 0;

                if (r.showingIndex != -1)
                    needRedrawList.Add(r);
            }

            foreach (MyRow r in needRedrawList)
            {
                r.redrawRow(dataGridView1, -99, false);
            }

            // Queued rows are removed only after the unchecking and repaint above.
            doDeleteList();
            dataGridView1_SelectionChanged(null, null);
            prBar.Visible = false;

            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
        }

        /// <summary>
        /// Makes one row match on the written side, then recurses into its checked live children.
        /// Rows known to be unchanged (changed false) and rows with no path on either side are
        /// skipped. By direction, srcName becomes the read side and dstName the written side,
        /// together with that side's archive, zip item, credentials and parent path. copyed is
        /// replaced in turn by each checked child's result.
        /// </summary>
        public int copy(MyRow tmpRow, int direction) // directon, O: copy from source to dest, 1:  copy from dest to source
        {
            int copyed = 0;
            if (tmpRow.changed == false) return copyed;
            if (tmpRow.pathSource.Trim() == "" && tmpRow.pathDest.Trim() == "")
            {
                return copyed;
            }

            string srcName = "",    dstName = "";
            string rootPathDest ="";
            MyCompress.ZipFile zipFile = null;
            MyCompress.Item zipitm = null;
            long srcSizeTotal = 0;
            int srcMedia, dstMedia;
            string ftpUserName = "", ftpPassword = "";

            if (direction == 0)  // Copy from Source to Dest
            {
                srcName = tmpRow.pathSource;
                dstName = tmpRow.pathDest;

                // The parent's path on the written side is where a folder missing there gets
                // created. Top-level rows use that side's root instead.
                if (tmpRow.upIndex == -1)
                    rootPathDest = this.rootPathDest;
                else
                    rootPathDest = rows[tmpRow.upIndex].pathDest;

                zipFile = this.destZipFile;
                zipitm = tmpRow.destItm;

                srcSizeTotal = tmpRow.sourceSize;
                // Example: syncMode 21 in direction 0 reads an FTP source (2) and writes a zip
                // destination (1). Direction 1 swaps the two digits.
                srcMedia = this.syncMode / 10;
                dstMedia = this.syncMode % 10;
                ftpUserName = this.ftpDestUserName;
                ftpPassword = this.ftpDestPassword;
            }
            else         // Copy from Destination to Source
            {
                dstName = tmpRow.pathSource;
                srcName = tmpRow.pathDest;

                if (tmpRow.upIndex == -1)
                    rootPathDest = this.rootPathSource;
                else
                    rootPathDest = rows[tmpRow.upIndex].pathSource;

                zipFile = this.sourceZipFile;
                zipitm = tmpRow.sourceItm;

                srcSizeTotal = tmpRow.destSize;
                srcMedia = this.syncMode % 10;
                dstMedia = this.syncMode / 10;
                ftpUserName = this.ftpSourceUserName;
                ftpPassword = this.ftpSourcePassword;
            }
            // Half the row's bytes, in units of 1000, are credited before the work and half after
            // it. For example, 3,000,000 bytes adds 1500 now and 1500 at the end.
            int progressStep = Convert.ToInt32(srcSizeTotal / 2 / 1000);
            prBar.Value += progressStep;
            prBar.Invalidate();



            if (srcName.Trim() == "")           // the copied side is missing, so delete the other side
            {
                 if (tmpRow.isFolder == false)      // Are file ?
                {
                    // A read-only disk file has the flag cleared first so it can be removed. If
                    // deleting still fails, deleteFile has already shown a message and the row is
                    // returned unchanged.
                    if (dstMedia == 0)
                    {
                        FileInfo afile = new FileInfo(dstName);
                        if (afile.IsReadOnly)
                            afile.IsReadOnly = false;

                        if (!deleteFile(dstName))
                            return copyed;
                    }
                    else if (dstMedia == 1)
                    {
                        zipFile.WillDeleteItem(zipitm);
                    }
                    else
                       FtpAction.Delete(dstName, ftpUserName, ftpPassword, false);

                    // The written side's path and time are cleared, so the row now matches the
                    // missing read side.
                    tmpRow.changed = false;
                    if (direction == 0)
                    {
                        tmpRow.pathDest = "";
                        tmpRow.destModTime = minDate;
                    }
                    else
                    {
                        tmpRow.pathSource = "";
                        tmpRow.sourceModTime = minDate;
                    }

                    // With a database the row stays, and it is flagged as deleted on the written
                    // side only when the database recorded a time there. Without a database, a row
                    // left with neither side is queued for removal.
                    if (this.hasDataBase == true)
                    {
                        if (direction == 0)
                        {
                            if (tmpRow.databaseDestModTime > minDate)
                                tmpRow.destDeletedAfterDataBase = true;
                        }
                        else
                        {
                            if (tmpRow.databaseSourceModTime > minDate)
                                tmpRow.sourceDeletedAfterDataBase = true;
                        }

                    }
                    else
                        this.willDeleteList.Add(tmpRow);
                }
                else if (tmpRow.hasChecked == 1)
                {
                    // A folder is deleted only when fully checked. A partly checked folder (-1)
                    // stays, and only its checked children are handled below.
                    if (dstMedia == 0)
                    {
                        DirectoryInfo afolder = new DirectoryInfo(dstName);
                        try
                        {
                            Directory.Delete(dstName, true);
                        }
                        catch (Exception)
                        {
                            MessageBox.Show("You can't delete the Folder: \r\n" + dstName + " \r\nin this program. Please delete it manually later or run this program as administrator.");
                            return copyed;
                        }
                    }
                    else if (dstMedia == 1)
                    {
                        zipFile.DeleteFolder(zipitm);
                    }
                    else
                        FtpAction.Delete(dstName, ftpUserName, ftpPassword, true);

                    // Without a database, the folder row and all rows under it are queued for
                    // removal. With one, they stay, and the folder's written-side flags say
                    // deleted, not changed, when the database knew it.
                    if (!this.hasDataBase)
                    {
                        this.deleteFolderRow(tmpRow); // delete all including itself
                    }
                    else
                    {
                        if (direction == 0)
                        {
                            if (tmpRow.databaseDestName != "")
                            {
                                tmpRow.destDeletedAfterDataBase = true;
                                tmpRow.destChangedAfterDataBase = false;
                            }
                        }
                        else
                        {
                            if (tmpRow.databaseSourceName != "")
                            {
                                tmpRow.sourceDeletedAfterDataBase = true; 
                                tmpRow.sourceChangedAfterDataBase = false;
                            }
                        }
                    }
                    // Returning here skips the child loop, the second progress credit and the
                    // changedRows rebuild for this folder.
                    return 0;
                }
                copyed = 1;
            }
            else if (tmpRow.isFolder == false)  // Are file ?
            {
                // intergratedCopy returns the path written, or the path read from when no target
                // path was given or derived; that path becomes the row's path for the written
                // side. A failed disk copy returns null and leaves the row as it was.
                dstName = intergratedCopy(tmpRow, dstName, direction);
                if (dstName == null) return copyed;

                tmpRow.changed = false;
                if (direction == 0)
                {
                    // The written side takes the read side's time, name and size, so the two now
                    // compare equal.
                    tmpRow.destModTime = tmpRow.sourceModTime;
                    tmpRow.destRowName = Path.GetFileName(tmpRow.sourceRowName);
                    tmpRow.destSize = tmpRow.sourceSize;
                    tmpRow.pathDest = dstName;

                    // Rules for the written side's database flags. No database name means the item
                    // was added since. A time or size that differs from the database record means
                    // changed. Matching both clears all three flags. Times are compared as "G"
                    // strings, which carry whole seconds, so sub-second differences do not count.
                    if (this.hasDataBase && tmpRow.databaseDestName == "")
                    {
                        tmpRow.destAddedAfterDataBase = true;
                    }
                    else if (this.hasDataBase &&
                            (tmpRow.destModTime.ToString("G") != tmpRow.databaseDestModTime.ToString("G")
                            || tmpRow.destSize != tmpRow.databaseDestSize))
                    {
                        tmpRow.destChangedAfterDataBase = true;
                    }
                    else if (this.hasDataBase &&
                            tmpRow.destModTime.ToString("G") == tmpRow.databaseDestModTime.ToString("G")
                         && tmpRow.destSize == tmpRow.databaseDestSize)
                    {
                        tmpRow.destAddedAfterDataBase = false;
                        tmpRow.destChangedAfterDataBase = false;
                        tmpRow.destDeletedAfterDataBase = false;
                    }
                }
                else
                {
                    tmpRow.sourceModTime = tmpRow.destModTime;
                    tmpRow.sourceRowName = Path.GetFileName(tmpRow.destRowName);
                    tmpRow.sourceSize = tmpRow.destSize;
                    tmpRow.pathSource = dstName;
                    if (this.hasDataBase && tmpRow.databaseSourceName == "")
                    {
                        tmpRow.sourceAddedAfterDataBase = true;
                    }
                    else if (this.hasDataBase &&
                            (tmpRow.sourceModTime.ToString("G") != tmpRow.databaseSourceModTime.ToString("G")
                            || tmpRow.sourceSize != tmpRow.databaseSourceSize))
                    {
                        tmpRow.sourceChangedAfterDataBase = true;
                    }
                    else if (this.hasDataBase &&
                             tmpRow.sourceModTime.ToString("G") == tmpRow.databaseSourceModTime.ToString("G")
                         && tmpRow.sourceSize == tmpRow.databaseSourceSize)
                    {
                        tmpRow.sourceAddedAfterDataBase = false;
                        tmpRow.sourceChangedAfterDataBase = false;
                        tmpRow.sourceDeletedAfterDataBase = false;
                    }

                }
                copyed = 1;
            }
            else if (tmpRow.isFolder) // copy folder 
            {
                // The folder is made on the written side if it is missing. Its time and display
                // name are then taken from what exists there.
                DateTime folderTime = minDate;
                string shName = "";
                if (dstMedia == 0)
                {
                    // Example: a parent path "D:/b" and srcName "C:/a/docs" combine to
                    // "D:/b\docs", which the replace turns into "D:/b/docs".
                    if (dstName == "")
                    {
                        dstName = Path.Combine(rootPathDest, Path.GetFileName(srcName));
                        dstName = dstName.Replace( '\\','/');
                        Directory.CreateDirectory(dstName);
                        // The source folder's time is copied only when the read side is a disk
                        // folder.
                        if (srcMedia == 0)
                            Directory.SetLastWriteTime(dstName, Directory.GetLastWriteTime(srcName));
                    }
                    folderTime = Directory.GetLastWriteTime(dstName);
                    shName = direction == 0 ? tmpRow.sourceRowName : tmpRow.destRowName;
                }
                else if (dstMedia == 1)
                {
                    // An inactive zip item is refilled as a folder (second argument 1, as
                    // CopyFolder2Zip passes for folders), and the archive is saved at once.
                    if (zipitm.isActive == false)
                    {
                        zipitm = zipFile.RefillItem(srcName, 1, zipitm);
                        zipFile.Save();

                        dstName = Path.Combine(rootPathDest, Path.GetFileName(srcName));
                    }
                    folderTime = zipitm.modifyTime;
                    shName = zipitm.itemName;
                }
                else if (dstMedia == 2)
                {
                    if (dstName.Trim() == "")
                    {
                        dstName = Path.Combine(rootPathDest, Path.GetFileName(srcName));
                        dstName = dstName.Replace('\\', '/');
                        FtpAction.CreateFolder(dstName, ftpUserName, ftpPassword);
                    }
                    // No time is read back from an FTP folder, so the current time is recorded.
                    folderTime = System.DateTime.Now;
                    shName = direction == 0 ? tmpRow.sourceRowName : tmpRow.destRowName;
                }

                if (direction == 0)
                {
                    tmpRow.destModTime = folderTime;
                    tmpRow.destRowName = Path.GetFileName(shName);
                    tmpRow.destSize = 0;
                    tmpRow.pathDest = dstName;
                    tmpRow.destChangedAfterDataBase = false;
                    if (!this.ignoreFolderDiff && this.hasDataBase && 
                        (tmpRow.destModTime.ToString("G") != tmpRow.databaseDestModTime.ToString("G")
                        || tmpRow.destSize != tmpRow.databaseDestSize))
                        tmpRow.destChangedAfterDataBase = true;
                }
                else
                {
                    tmpRow.sourceModTime = folderTime;
                    tmpRow.sourceRowName = Path.GetFileName(shName);
                    tmpRow.sourceSize = 0;
                    tmpRow.pathSource = dstName;
                    tmpRow.sourceChangedAfterDataBase = false;
                    if (!this.ignoreFolderDiff && this.hasDataBase &&
                            (tmpRow.sourceModTime.ToString("G") != tmpRow.databaseSourceModTime.ToString("G")
                            || tmpRow.sourceSize != tmpRow.databaseSourceSize))
                        tmpRow.sourceChangedAfterDataBase = true;
                }

                // With ignoreFolderDiff set, the folder counts as unchanged after copying.
                // Otherwise it stays changed while its two times still differ at whole-second
                // precision.
                if (this.ignoreFolderDiff)
                {
                    tmpRow.changed = false;
                }
                else
                {
                    if (!this.ignoreFolderDiff && tmpRow.destModTime.ToString("G") != tmpRow.sourceModTime.ToString("G"))
                        tmpRow.changed = true;
                    else
                        tmpRow.changed = false;
                }
            }

            // Only checked live children are copied, each in the same direction.
            IEnumerable<MyRow> checkedChildren = from srow in rows.AsParallel().AsOrdered() where srow.upIndex == tmpRow.index && srow.hasChecked != 0 && srow.isLive == true select srow;
            foreach (MyRow row in checkedChildren)
                copyed = this.copy(row, direction);

            if (tmpRow.changed == false)
                this.setChangeStatusBySubrows(tmpRow);

            // The written side's folder flag is recomputed from its children: direction 0 writes
            // the destination (side 1), and direction 1 writes the source (side 0).
            if (this.hasDataBase)
            {
                if (direction == 0)
                    this.getSubRowsDatabaseChangeStatus(tmpRow, 1);
                else
                    this.getSubRowsDatabaseChangeStatus(tmpRow, 0);
            }

            progressStep = Convert.ToInt32(srcSizeTotal / 2 / 1000);
            prBar.Value += progressStep;
            prBar.Invalidate();
            // The count label and the filter come from the owner's list. This rebuild runs at the
            // end of every copy call that gets this far, nested calls included, so the outermost
            // call's rebuild comes last.
            ToolStripLabel tmpTsl = (ToolStripLabel)outSideList[1];
            string selectedExtention = (string)outSideList[2];
            // Filter values: "all" keeps every live changed row, "all files" keeps only files, and
            // anything else is an extension matched against either side's name. A null changed
            // counts as changed.
            if (selectedExtention == "all")
            {
                changedRows = (from row in this.rows.AsParallel().AsOrdered() where row.isLive == true && (row.changed == null || row.changed == true) select row).ToArray<MyRow>();
            }
            else if (selectedExtention == "all files")
            {
                changedRows = (from row in this.rows.AsParallel().AsOrdered() where row.isFolder == false && (row.changed == null || row.changed == true) && row.isLive == true select row).ToArray<MyRow>();
            }
            else
            {
                changedRows = (from row in this.rows.AsParallel().AsOrdered()
                               where (row.changed == null || row.changed == true)
                               && (Path.GetExtension(row.sourceRowName) == selectedExtention || Path.GetExtension(row.destRowName) == selectedExtention) && row.isLive == true
                               select row).ToArray<MyRow>();
            }
            currentChange = -1;
            // Example: seven matching rows under the filter ".txt" show "0/7(.txt)".
            tmpTsl.Text = "0/" + changedRows.Length + "(" + selectedExtention + ")";
            return copyed;
        }
        /// <summary>
        /// Copies a disk folder tree to destFolder; with test true it only adds its files' byte
        /// sizes to totalSize. Paths containing $RECYCLE.BIN are skipped, and a folder whose files
        /// cannot be listed is skipped along with its subfolders. Existing target files are
        /// overwritten, and each folder's time is copied where possible. With needProgressBar set,
        /// each copied file is credited to the bar.
        /// </summary>
        public void CopyFolder(string sourceFolder, string destFolder, bool test, bool needProgressBar)
        {
            if (sourceFolder.Contains("$RECYCLE.BIN"))
                return ;
            IEnumerable<string> files;
            try
            {
                files = Directory.GetFiles(sourceFolder);
            }
            catch (Exception )
            {
                return;
            }
            
            if (!test)
            {
                if (!Directory.Exists(destFolder))
                {
                    Directory.CreateDirectory(destFolder);
                }
                try
                {
                    // A failure to copy the folder's time is ignored, and the copy goes on.
                    Directory.SetLastWriteTime(destFolder, Directory.GetLastWriteTime(sourceFolder));
                }
                catch (Exception)
                {
                }
                foreach (string file in files)
                {
                    string fileName = Path.GetFileName(file);
                    string destFile = Path.Combine(destFolder, fileName);

                    FileInfo afile = new FileInfo(file);
                    File.Copy(file, destFile, true);
                    if (needProgressBar)
                    {
                        // Credited in units of 1000 bytes, the scale the bar uses, on the window's own thread.
                        MethodInvoker credit = delegate { prBar.Value += Convert.ToInt32(afile.Length / 1000); prBar.Invalidate(); };
                        if (this.InvokeRequired) this.Invoke(credit); else credit();
                    }

                }

            }
            else
            {
                // Sizes are summed in parallel. A file that has vanished since the listing counts
                // as 0 bytes.
                totalSize += (from ff in files.AsParallel() select GetFileLength(ff)).Sum();
            }
            string[] folders = Directory.GetDirectories(sourceFolder);
            foreach (string folder in folders)
            {
                // Each subfolder goes to the same name under destFolder, with the same test and
                // progress settings.
                CopyFolder(folder, Path.Combine(destFolder, Path.GetFileName(folder)), test, needProgressBar);

            }

        }

        /// <summary>
        /// Only FileNotFoundException becomes 0; any other error reaches the caller.
        /// </summary>
        private static long GetFileLength(string filename)
        {
            long length;
            try
            {
                FileInfo fi = new FileInfo(filename);
                length = fi.Length;
            }
            catch (FileNotFoundException)
            {
                length = 0;
            }
            return length;
        }

        
        /// <summary>
        /// Queues a folder row and, depth first, every row below it for removal, live or not. A row
        /// already queued is not added twice.
        /// </summary>
        public void deleteFolderRow(MyRow fldRow)
        {
            if (!willDeleteList.Contains(fldRow)) willDeleteList.Add(fldRow);

            ParallelQuery<MyRow> children = from srow in rows.AsParallel().AsOrdered() where srow.upIndex == fldRow.index select srow;
            foreach (MyRow row in children)
            {
                if (row.upIndex == fldRow.index)
                {
                    this.deleteFolderRow(row);
                }
            }
        }
        /// <summary>
        /// Returns true when the file was deleted. On an access error or IO error it shows a
        /// message and returns false. Other exceptions are not caught.
        /// </summary>
        private bool deleteFile(string filePath)
        {
            try
            {
                File.Delete(filePath);
                return true;
            }
            catch (System.UnauthorizedAccessException )
            {
                System.Windows.Forms.MessageBox.Show("You can't delete the file: \r\n" + filePath + " \r\nin this program. Please delete it manually later or run this program as administrator.");
                return false;
            }
            catch (IOException )
            {
                System.Windows.Forms.MessageBox.Show("You can't delete the file: \r\n" + filePath + " \r\nin this program. Please delete it manually later or run this program as administrator.");
              return false;
            }
        }
        private void pictureBox_MouseClick(object sender, MouseEventArgs e)
        {
        }
        private void pictureBox_Paint(object sender, PaintEventArgs e)
        {
        }

        private void pictureBox_MouseDoubleClick(object sender, MouseEventArgs e)
        {
        }
        /// <summary>
        /// Records where the click fell, for the double-click handler, then acts on it through
        /// rowSelect with a wait cursor showing.
        /// </summary>
        private void dataGridView1_MouseClick(object sender, MouseEventArgs e)
        {

            Cursor.Current = Cursors.WaitCursor;
            mouseClickLocX = e.X;
            mouseClickLocY = e.Y;
            this.rowSelect(e.X ,e.Y);
            Cursor.Current = Cursors.Default;
        }

        private void dataGridView1_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
        }

        /// <summary>
        /// Repaints the rows selected last time as plain and shows the first selected row's
        /// relative path in the owner's status label. Then it paints every selected row with the
        /// selection look and remembers them. Other methods call it with null arguments to restore
        /// that look after their own repaints.
        /// </summary>
        private void dataGridView1_SelectionChanged(object sender, EventArgs e)
        {
            foreach (DataGridViewRow row in oldSelectedRows)
            {
                MyRow myrow = (MyRow) row.Tag;
                myrow.redrawRow(this.dataGridView1, -99, false);
            }
            oldSelectedRows.Clear();

            if (dataGridView1.SelectedRows.Count > 0)
            {
                MyRow tmprow = (MyRow)dataGridView1.SelectedRows[0].Tag;

                ((ToolStripStatusLabel)outSideList[4]).Text = "Current Selected>>  " + upLoop4WholePath(tmprow);
            }


            foreach (DataGridViewRow row in this.dataGridView1.SelectedRows)
            {
                MyRow myrow = (MyRow)row.Tag;
                
                myrow.redrawRow(this.dataGridView1, -99, true);

                oldSelectedRows.Add(row);
            }
        }

        /// <summary>
        /// Caps the name column at 450 pixels and every other column at 200. Setting Width raises
        /// this event again, which then finds the width within the cap and stops.
        /// </summary>
        private void dataGridView1_ColumnWidthChanged(object sender, DataGridViewColumnEventArgs e)
        {
            int maxwidth = 200;
            if (e.Column.Index == 0)
                maxwidth = 450;
            if (e.Column.Width > maxwidth)
                e.Column.Width = maxwidth;
        }

        /// <summary>
        /// Latest position reported by the grid's Scroll event; findRow adds it as a row offset.
        /// </summary>
        int scrollValue = 0;
        private void dataGridView1_Scroll(object sender, ScrollEventArgs e)
        {
            this.scrollValue = e.NewValue;
        }


        /// <summary>
        /// Brings every changed live top-level row into line through doSyncHelper, which picks a
        /// direction for each item. The bar's maximum counts both sides' bytes of every changed
        /// live row, over 1000, plus 5. Archives are saved once at the end.
        /// </summary>
        public void doSync()
        {
            ParallelQuery<MyRow> changedTopRows = from srow in rows.AsParallel().AsOrdered() where srow.upIndex == -1 && (srow.changed == null || srow.changed == true) && srow.isLive == true select srow;
                totalSize4DoSync = (from sr in rows.AsParallel() where (sr.changed == null || sr.changed == true) && sr.isLive == true select sr.sourceSize + sr.destSize).Sum();

            prBar.Visible = true;
            prBar.Maximum = Convert.ToInt32(totalSize4DoSync / 1000);
            prBar.Maximum += 5;
            prBar.Value = 0;
            foreach (MyRow r in changedTopRows)
            {
                 doSyncHelper(r);
            }
            if (this.sourceIsZip)
                sourceZipFile.Save();
            if (destIsZip)
                destZipFile.Save();
        }
        /// <summary>
        /// Skips rows known to be unchanged. With a database, the side whose time moved away from
        /// the database record wins. Without one, a missing side is filled from the other, and
        /// otherwise the newer file wins. A folder present on both sides is not copied itself; its
        /// live children are synced one by one. Each row reached adds both its sizes to the bar.
        /// </summary>
        private void doSyncHelper(MyRow row)
        {
            if (row.changed == false)
                return;
            if (hasDataBase)
            {
                int direction = -1;
                if (!row.isFolder)
                {
                    // Example: if only the source time differs from the database, direction is 0
                    // and the source goes to the destination. If both differ, or neither does, the
                    // newer time wins. Equal times leave direction at -1, and for a file present
                    // on both sides that means nothing is copied.
                    if (row.sourceModTime.ToString("G") != row.databaseSourceModTime.ToString("G") &&
                            row.destModTime.ToString("G") != row.databaseDestModTime.ToString("G"))
                    {
                        if (row.sourceModTime > row.destModTime)
                            direction = 0;
                        else if (row.sourceModTime < row.destModTime)
                            direction = 1;
                    }
                    else if (row.sourceModTime.ToString("G") != row.databaseSourceModTime.ToString("G"))
                        direction = 0;
                    else if (row.destModTime.ToString("G") != row.databaseDestModTime.ToString("G"))
                        direction = 1;
                    else if (row.sourceModTime > row.destModTime)
                        direction = 0;
                    else if (row.sourceModTime < row.destModTime)
                        direction = 1;

                    // When the source is missing, direction 0 carries the removal to the
                    // destination, on FTP, disk or zip as the units digit and destIsZip say. Any
                    // other direction, -1 included, copies the destination back to the source.
                    if (row.pathSource.Trim() == "" && row.pathDest.Trim() != "")
                    {
                        if (direction == 0)
                        {
                            if (this.syncMode % 10 == 2)
                                FtpAction.Delete(row.pathDest, this.ftpDestUserName, this.ftpDestPassword, false);
                            else if (!destIsZip)
                                this.deleteFile(row.pathDest);
                            else
                                destZipFile.WillDeleteItem(row.destItm);
                        }
                        else
                            intergratedCopy(row, "", 1);
                    }
                    else if (row.pathDest.Trim() == "" && row.pathSource.Trim() != "")
                    {
                        // When the destination is missing, direction 0 copies the source across.
                        // Any other direction, -1 included, deletes the source item on its medium.
                        if (direction == 0)
                            intergratedCopy(row, "", 0);
                        else if (this.syncMode / 10 == 2)
                            FtpAction.Delete(row.pathSource, this.ftpSourceUserName, this.ftpSourcePassword, false);
                        else if (!sourceIsZip)
                            this.deleteFile(row.pathSource);
                        else
                            sourceZipFile.WillDeleteItem(row.sourceItm);
                    }
                    else if (row.pathDest.Trim() != "" && row.pathSource.Trim() != "")
                    {
                        if (direction == 0)
                            intergratedCopy(row, row.pathDest, 0);
                        else
                            intergratedCopy(row, row.pathSource, 1);
                    }
                }
                else if (row.isFolder)
                {
                    // A folder missing on the source is deleted on the destination only when the
                    // database says the source deleted it and the destination has neither changed
                    // nor gained it since. Otherwise the destination folder is copied to the
                    // source.
                    if (row.pathSource == "")
                    {
                        if (row.sourceDeletedAfterDataBase && !row.destChangedAfterDataBase && !row.destAddedAfterDataBase)
                        {
                            if (this.syncMode % 10 == 2)
                                FtpAction.Delete(row.pathDest, this.ftpDestUserName, this.ftpDestPassword, true);
                            else if (!destIsZip)
                                Directory.Delete(row.pathDest, true);
                            else
                                destZipFile.DeleteFolder(row.destItm);
                        }
                        else
                            intergratedCopyFolder(row, 1);
                    }
                    else if (row.pathDest == "")
                    {
                        if (row.destDeletedAfterDataBase && !row.sourceChangedAfterDataBase && !row.sourceAddedAfterDataBase)
                        {

                            if (this.syncMode / 10 == 2)
                                FtpAction.Delete(row.pathSource, this.ftpSourceUserName, this.ftpSourcePassword, true);
                            else if (!sourceIsZip)
                                Directory.Delete(row.pathSource, true);
                            else
                                sourceZipFile.DeleteFolder(row.sourceItm);
                        }
                        else
                            intergratedCopyFolder(row, 0);
                    }
                    else if (row.pathSource != "" && row.pathDest != "")
                    {
                        ParallelQuery<MyRow> children = from srow in rows.AsParallel().AsOrdered() where srow.upIndex == row.index && srow.isLive == true select srow;
                        foreach (MyRow srow in children)
                        {
                            doSyncHelper(srow);
                        }
                    }
                }
            }
            else
            {
                // Without a database the only evidence is presence and time. A missing side is
                // filled from the other; otherwise the newer file overwrites the older, and equal
                // times copy nothing.
                if (!row.isFolder)            //copy file
                {
                    if (row.pathSource == "")
                    {
                        intergratedCopy(row, "", 1);
                    }
                    else if (row.pathDest == "")
                    {
                        
                        intergratedCopy(row, "", 0);
                    }
                    else if (row.sourceModTime > row.destModTime)
                        intergratedCopy(row, row.pathDest, 0);
                    else if (row.sourceModTime < row.destModTime)
                        intergratedCopy(row, row.pathSource, 1);
                }
                else   // the same if (row.isFolder == true)
                {
                    if (row.pathSource == "")
                    {
                        intergratedCopyFolder(row, 1);
                    }
                    else if (row.pathDest == "")
                    {
                        intergratedCopyFolder(row, 0);
                    }
                    else if (row.pathSource != "" && row.pathDest != "")
                    {
                        ParallelQuery<MyRow> children = from srow in rows.AsParallel().AsOrdered() where srow.upIndex == row.index && srow.isLive == true select srow;
                        foreach (MyRow srow in children)
                        {
                            doSyncHelper(srow);
                        }
                    }
                }
            }
            int progressStep = Convert.ToInt32((row.sourceSize + row.destSize) / 1000);
            prBar.Value += progressStep;
            prBar.Invalidate();
        }

        /// <summary>
        /// Adds a disk folder to the archive as a folder item under parent item upIndex, then adds
        /// its files under the new item and its subfolders recursively. Each added file's size is
        /// credited to the bar; in test mode, sizes go to totalSize4Zip instead. A file the archive
        /// refuses is reported and skipped. The control's Text shows the path being added. Returns
        /// the folder item, or null when the folder is skipped or its files cannot be listed.
        /// </summary>
        private MyCompress.Item CopyFolder2Zip(MyCompress.ZipFile zipFile, string sourceFolder, int upIndex, bool test)
        {
            MyCompress.Item folderItem = null;
            if (sourceFolder.Contains("$RECYCLE.BIN"))
                return folderItem;

            // Only a real run creates items; a test run adds nothing to the archive.
            if (!test)
                folderItem = zipFile.AddItem(sourceFolder, 1, upIndex);

            string[] files;
            try
            {
                files = Directory.GetFiles(sourceFolder);
            }
            catch (Exception)
            {
                return null;
            }

            int folderIndex = folderItem.index;
            foreach (string file in files)
            {
                if (test)
                {
                    FileInfo afile = new FileInfo(file);
                    totalSize4Zip += afile.Length;
                }
                else
                {
                    MyCompress.Item fileItem = zipFile.AddItem(file, 0, folderIndex);
                    if (fileItem == null)
                    {
                        MessageBox.Show("File " + file + " has a problem when adding. So it is not been added. Most likely the file size is too big.");
                    }
                    else
                    {
                        int progressStep = Convert.ToInt32(fileItem.size / 1000);
                        prBar.Value += progressStep;
                        prBar.Invalidate();
                    }
                    this.Text = file;
                }
            }

            string[] folders = Directory.GetDirectories(sourceFolder);
            foreach (string folder in folders)
            {
                this.Text = folder;
                CopyFolder2Zip(zipFile, folder, folderIndex, test);
            }
            return folderItem;
        }

        /// <summary>
        /// Turns a zip item into a disk path on the other side. The item's name is prefixed with
        /// each ancestor's name, walking up through getUpItem until it returns null. The ancestor
        /// with index 0 is replaced by the disk root of the side being written: the destination for
        /// direction 0, the source for 1. Example: b.txt inside sub inside item 0, in direction 0,
        /// gives rootPathDest\sub\b.txt when item 0 has no further parent.
        /// </summary>
        private string buildPathNameFromZip(MyCompress.ZipFile zipFile, MyCompress.Item itm, int direction)
        {
            MyCompress.Item upItem = itm; 
            string wholeName = Path.GetFileName(upItem.itemName);
            while (true)
            {
                MyCompress.Item tmpUpItem = zipFile.getUpItem(upItem);
                if (tmpUpItem == null) break;

                string up = Path.GetFileName(tmpUpItem.itemName);

                if (tmpUpItem.index == 0)
                {
                    if (direction == 0)
                        up = this.rootPathDest;
                    else
                        up = this.rootPathSource;
                }

                wholeName = Path.Combine(up, wholeName);

                upItem = tmpUpItem;
            }
            return wholeName;
        }

        /// <summary>
        /// Copies one file between the two media given by syncMode; direction 0 writes the
        /// destination and 1 the source. An empty name2 means the target path is derived here.
        /// Returns null when a disk copy failed.
        /// </summary>
        private string intergratedCopy(MyRow row, string name2, int direction) // Direction O: from source 1: from destination
        {
            // The media follow syncMode's digits as in copy. name2, when given, is the path on the
            // side being written.
            int srcMedia = this.syncMode / 10;
            int dstMedia = this.syncMode % 10;
            
            if (direction == 1)
            {
                if (srcMedia == 0 && dstMedia == 0)
                {
                    // Example: rootPathDest "D:\b\" trims to "D:\b" (length 4), so pathDest
                    // "D:\b\x\y.txt" loses its first 5 characters. That leaves "x\y.txt", which is
                    // joined to rootPathSource.
                    if (name2 == "")
                    {
                        int resLength = this.rootPathDest.TrimEnd(new char[] { '\\', '/' }).Length;
                        name2 = Path.Combine(this.rootPathSource, row.pathDest.Substring(resLength + 1));
                    }
                    int retry = 0;
                    while (true)
                    {
                        try
                        {
                            File.Copy(row.pathDest, name2, true);
                        }
                        catch (Exception ee)
                        {
                            // On access denied, attributes on the target are cleared and the copy
                            // is retried, at most three times. Any other error, or a fourth
                            // denial, is reported and the method returns null.
                            if (ee is UnauthorizedAccessException && retry < 3)
                            {
                                // Attributes are turned off one at a time with ^=, so attri holds
                                // what was last written, and each SetAttributes call keeps the
                                // earlier changes.
                                FileAttributes attri = File.GetAttributes(name2);
                                if ((attri & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
                                {
                                    File.SetAttributes(name2, attri ^= FileAttributes.ReadOnly);
                                }
                                if ((attri & FileAttributes.Archive) == FileAttributes.Archive)
                                {
                                    File.SetAttributes(name2, attri ^= FileAttributes.Archive);
                                }
                                if ((attri & FileAttributes.Hidden) == FileAttributes.Hidden)
                                {
                                    File.SetAttributes(name2, attri ^= FileAttributes.Hidden);
                                }
                                retry++;
                                continue;
                            }
                            MessageBox.Show("File " + name2 + " can't save back so move it to somewhere manually then try again.");
                            return null;
                        }
                        break;                        
                    }                    
                }
                else if (srcMedia == 1 && dstMedia == 0)
                {
                    // To write into the source zip, the item is refilled from the destination's
                    // disk file (0 marks a file), and the returned item replaces the row's source
                    // item.
                    row.sourceItm = sourceZipFile.RefillItem(row.pathDest, 0, row.sourceItm);
                }
                else if (srcMedia == 0 && dstMedia == 1)
                {
                    if (name2 == "")
                    {
                        // From a zip destination to a disk source, the target path is rebuilt from
                        // the item's place in the archive, under rootPathSource.
                        name2 = buildPathNameFromZip(this.destZipFile, row.destItm, direction);
                    }
                    destZipFile.copyItem2Folder(row.destItm, name2);
                }
                else if (srcMedia == 1 && dstMedia == 1)
                {
                    // Zip to zip: the destination's item is copied into the source archive, and
                    // the row's source item is passed by reference.
                    sourceZipFile.copyItem2Item(destZipFile, row.destItm, ref row.sourceItm);
                }
                else if (srcMedia == 0 && dstMedia == 2)
                {
                    if (name2 == "")
                    {
                        // The disk target under the source root is built from the row's relative
                        // name path, with backslashes turned into forward slashes.
                        name2 = this.upLoop4WholePath(row);
                        name2 = Path.Combine(this.rootPathSource, name2);
                        name2 = name2.Replace('\\', '/');
                    }

                    FtpAction.Download(row.pathDest, name2, this.ftpDestUserName, this.ftpDestPassword);
                }
                else if (srcMedia == 1 && dstMedia == 2)
                {
                    // FTP into zip goes through the R scratch folder: the file is downloaded
                    // there, then refilled into the source zip. An earlier file with the same name
                    // is first renamed, with the tick count minus its first five digits appended.
                    StringBuilder tmpTmp = new StringBuilder((comFolderTmpR + "/" + Path.GetFileName(row.pathDest)));

                    if (File.Exists(tmpTmp.ToString()))
                    {
                        File.Move(tmpTmp.ToString(), tmpTmp.ToString() + DateTime.Now.Ticks.ToString().Substring(5));
                    }

                    FtpAction.Download(row.pathDest, tmpTmp.ToString(), this.ftpDestUserName, this.ftpDestPassword);
                    row.sourceItm = sourceZipFile.RefillItem(tmpTmp.ToString(), 0, row.sourceItm);
                }
                else if (srcMedia == 2 && dstMedia == 0)
                {
                    if (name2 == "")
                    {
                        name2 = this.upLoop4WholePath(row);
                        name2 = Path.Combine(this.rootPathSource, name2);
                        name2 = name2.Replace('\\', '/');
                    }

                    // Both FtpAction calls take the remote path first and the local file second.
                    FtpAction.Upload(name2, row.pathDest, this.ftpSourceUserName, this.ftpSourcePassword);
                }
                else if (srcMedia == 2 && dstMedia == 1)
                {
                    StringBuilder tmpTmp = new StringBuilder((comFolderTmpR + "/" + Path.GetFileName(row.pathDest)));

                    if (File.Exists(tmpTmp.ToString()))
                    {
                        File.Move(tmpTmp.ToString(), tmpTmp.ToString() + DateTime.Now.Ticks.ToString().Substring(5));
                    }

                    // Zip to FTP: the item is extracted to the scratch folder, and that copy is
                    // uploaded.
                    destZipFile.copyItem2Folder(row.destItm, tmpTmp.ToString());
                    if (name2 == "")
                    {
                        name2 = this.upLoop4WholePath(row);
                        name2 = Path.Combine(this.rootPathSource, name2);
                        name2 = name2.Replace('\\', '/');
                    }
                    FtpAction.Upload(name2, tmpTmp.ToString(), this.ftpSourceUserName, this.ftpSourcePassword);
                }
            }
            else
            {
                if (srcMedia == 0 && dstMedia == 0)
                {
                    if (name2 == "")
                    {
                        // The same prefix swap as the other direction, from the source root to the
                        // destination root.
                        int resLength = this.rootPathSource.TrimEnd(new char[] { '\\', '/' }).Length;
                        name2 = Path.Combine(this.rootPathDest, row.pathSource.Substring(resLength + 1));

                    }
                    int retry = 0;
                    while (true)
                    {
                        try
                        {
                            File.Copy(row.pathSource, name2, true);
                        }
                        catch (Exception ee)
                        {
                            if (ee is UnauthorizedAccessException && retry < 3)
                            {
                               FileAttributes attri = File.GetAttributes(name2);
                               if ((attri & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
                               {
                                   File.SetAttributes(name2, attri ^= FileAttributes.ReadOnly);
                               }
                               if ((attri & FileAttributes.Archive) == FileAttributes.Archive)
                               {
                                   File.SetAttributes(name2, attri ^= FileAttributes.Archive);
                               }
                               if ((attri & FileAttributes.Hidden) == FileAttributes.Hidden)
                               {
                                   File.SetAttributes(name2, attri ^= FileAttributes.Hidden);
                               }
                               retry++;
                               continue;
                            }
                            MessageBox.Show("File " + name2 + " can't save back so move it to somewhere manually then try again.");
                            return null;
                        }
                        break;
                    }
                }
                else if (srcMedia == 1 && dstMedia == 0)
                {
                    if (name2 == "")
                    {
                        name2 = buildPathNameFromZip(this.sourceZipFile, row.sourceItm, direction);
                    }
                    sourceZipFile.copyItem2Folder(row.sourceItm, name2);
                }
                else if (srcMedia == 0 && dstMedia == 1)
                {
                    row.destItm = destZipFile.RefillItem(row.pathSource, 0, row.destItm);
                }
                else if (srcMedia == 1 && dstMedia == 1)
                {
                    destZipFile.copyItem2Item(sourceZipFile, row.sourceItm, ref row.destItm);
                }
                else if (srcMedia == 0 && dstMedia == 2)
                {
                    if (name2 == "")
                    {
                        name2 = this.upLoop4WholePath(row);
                        name2 = Path.Combine(this.rootPathDest, name2);
                        name2 = name2.Replace('\\', '/');
                    }

                    FtpAction.Upload(name2, row.pathSource, this.ftpDestUserName, this.ftpDestPassword);
                }
                else if (srcMedia == 1 && dstMedia == 2)
                {
                    // Scratch copies in this direction go to the source-side folder L.
                    StringBuilder tmpTmp = new StringBuilder((comFolderTmpL + "/" + Path.GetFileName(row.pathSource)));

                    if (File.Exists(tmpTmp.ToString()))
                    {
                        File.Move(tmpTmp.ToString(), tmpTmp.ToString() + DateTime.Now.Ticks.ToString().Substring(5));
                    }
                    
                    sourceZipFile.copyItem2Folder(row.sourceItm, tmpTmp.ToString());
                    if (name2 == "")
                    {
                        name2 = this.upLoop4WholePath(row);
                        name2 = Path.Combine(this.rootPathDest, name2);
                        name2 = name2.Replace('\\', '/');
                    }
                    FtpAction.Upload(name2, tmpTmp.ToString(), this.ftpDestUserName, this.ftpDestPassword);
                }
                else if (srcMedia == 2 && dstMedia == 0)
                {
                    if (name2 == "")
                    {
                        name2 = this.upLoop4WholePath(row);
                        name2 = Path.Combine(this.rootPathDest, name2);
                        name2 = name2.Replace('\\', '/');
                    }

                    FtpAction.Download(row.pathSource, name2, this.ftpSourceUserName, this.ftpSourcePassword);
                }
                else if (srcMedia == 2 && dstMedia == 1)
                {
                    StringBuilder tmpTmp = new StringBuilder((comFolderTmpL + "/" + Path.GetFileName(row.pathSource)));

                    if (File.Exists(tmpTmp.ToString()))
                    {
                        File.Move(tmpTmp.ToString(), tmpTmp.ToString() + DateTime.Now.Ticks.ToString().Substring(5));
                    }

                    FtpAction.Download(row.pathSource, tmpTmp.ToString(), this.ftpSourceUserName, this.ftpSourcePassword);
                    row.destItm = destZipFile.RefillItem(tmpTmp.ToString(), 0, row.destItm);
                }
            }

            if (name2 == "")
            {
                if (direction == 0)
                    name2 = row.pathSource;
                else
                    name2 = row.pathDest;
            }
            return name2;
        }

        /// <summary>
        /// Copies a whole folder from the read side to the written side. The FTP test uses
        /// syncMode's digits, swapped by direction; the branches after it choose by sourceIsZip and
        /// destIsZip.
        /// </summary>
        private void intergratedCopyFolder(MyRow row, int direction)
        {
            int srcMedia = direction == 0 ? this.syncMode / 10 : this.syncMode % 10;
            int dstMedia = direction == 0 ? this.syncMode % 10 : this.syncMode / 10;
            if ((srcMedia == 2 || dstMedia == 2) && dstMedia != 1)
            {
                // The folder copies below work on disk and zip paths only. With an FTP side the
                // folder is made on the written side and each live row in it is copied on its own.
                string name2 = Path.Combine(direction == 0 ? this.rootPathDest : this.rootPathSource, this.upLoop4WholePath(row)).Replace('\\', '/');
                if (dstMedia == 2)
                    FtpAction.CreateFolder(name2, direction == 0 ? this.ftpDestUserName : this.ftpSourceUserName, direction == 0 ? this.ftpDestPassword : this.ftpSourcePassword);
                else
                    Directory.CreateDirectory(name2);
                ParallelQuery<MyRow> children = from srow in rows.AsParallel().AsOrdered() where srow.upIndex == row.index && srow.isLive == true select srow;
                foreach (MyRow subRow in children)
                {
                    if (subRow.isFolder)
                        intergratedCopyFolder(subRow, direction);
                    else
                        intergratedCopy(subRow, "", direction);
                }
                return;
            }
            if (direction == 1)
            {
                if (!this.sourceIsZip && !this.destIsZip) //directly copy
                {
                    // As in intergratedCopy, the destination root and one separator are cut off
                    // and the rest is joined to the source root. The folder is created if missing,
                    // then filled with progress credit.
                    int resLength = this.rootPathDest.TrimEnd(new char[] { '\\', '/' }).Length;
                    string name2 = Path.Combine(this.rootPathSource, row.pathDest.Substring(resLength + 1));

                    if (!Directory.Exists(name2))
                        Directory.CreateDirectory(name2);

                    this.CopyFolder(row.pathDest, name2, false, true);
                }
                else if (this.sourceIsZip && !this.destIsZip)
                {
                    // Disk to zip: the folder goes into the source archive under the parent of the
                    // row's source item.
                    CopyFolder2Zip(this.sourceZipFile, row.pathDest, row.sourceItm.upIndex, false);
                }
                else if (!this.sourceIsZip && this.destIsZip)
                {
                    string name2 = buildPathNameFromZip(this.destZipFile, row.destItm, direction);

                    if (!Directory.Exists(name2))
                        Directory.CreateDirectory(name2);

                    // Zip to disk: the target path is rebuilt from the item's archive position and
                    // created if missing, then the folder is extracted into it.
                    this.destZipFile.ExtractFolder(row.destItm, name2);
                }
                else if (this.sourceIsZip && this.destIsZip)
                {
                    this.copyZipFolder2ZipFolder(row, direction);
                }
            }
            else // direction is 0
            {
                if (!this.sourceIsZip && !this.destIsZip) //directly copy
                {
                    int resLength = this.rootPathSource.TrimEnd(new char[] { '\\', '/' }).Length;
                    string name2 = Path.Combine(this.rootPathDest, row.pathSource.Substring(resLength + 1));

                    if (!Directory.Exists(name2))
                        Directory.CreateDirectory(name2);

                    this.CopyFolder(row.pathSource, name2, false, true);
                }
                else if (this.sourceIsZip && !this.destIsZip)
                {
                    string name2 = buildPathNameFromZip(this.sourceZipFile, row.sourceItm, direction);

                    if (!Directory.Exists(name2))
                        Directory.CreateDirectory(name2);

                    this.sourceZipFile.ExtractFolder(row.sourceItm, name2);
                }
                else if (!this.sourceIsZip && this.destIsZip)
                {
                    // Disk to zip: the folder goes into the destination archive under the parent
                    // of the row's destination item.
                    CopyFolder2Zip(this.destZipFile, row.pathSource, row.destItm.upIndex, false);
                }
                else if (this.sourceIsZip && this.destIsZip)
                {
                    this.copyZipFolder2ZipFolder(row, direction);
                }
            }
        }
        /// <summary>
        /// Copies a folder between the two archives item by item. Each live file child is copied
        /// and its sizes credited to the bar, child folders recurse, and the folder item itself is
        /// copied last, after its contents. Direction 0 writes the destination archive and 1 the
        /// source archive; the written side's item is passed by reference.
        /// </summary>
        public void copyZipFolder2ZipFolder(MyRow row, int direction)
        {
            ParallelQuery<MyRow> children = from srow in rows.AsParallel().AsOrdered() where srow.upIndex == row.index && srow.isLive == true select srow;
            foreach (MyRow subRow in children)
            {
                if (!subRow.isFolder)
                {
                    if (direction == 0)
                        this.destZipFile.copyItem2Item(this.sourceZipFile, subRow.sourceItm, ref subRow.destItm);
                    else
                        this.sourceZipFile.copyItem2Item(this.destZipFile, subRow.destItm, ref subRow.sourceItm);

                     int progressStep = Convert.ToInt32((subRow.sourceSize + subRow.destSize) / 1000);
                    prBar.Value += progressStep;
                    prBar.Invalidate();
                }
                else
                    copyZipFolder2ZipFolder(subRow, direction);
            }
            if (direction == 0)
                this.destZipFile.copyItem2Item(this.sourceZipFile, row.sourceItm, ref row.destItm);
            else
                this.sourceZipFile.copyItem2Item(this.destZipFile, row.destItm, ref row.sourceItm);
            return;
        }

        /// <summary>
        /// Both delete menu items share this handler, and the clicked item decides the side. When
        /// any checked live top-level row exists, a DoubleCheck dialog (0 for source, 1 for
        /// destination) must return OK first. Then each such row is deleted on that side
        /// recursively, archives are saved, queued rows removed, changed rows repainted, the button
        /// reset to the unchecked image, and changedRows rebuilt as after a copy.
        /// </summary>
        private void deleteBothSideItemsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;

            ToolStripMenuItem tmpSender = (ToolStripMenuItem)sender;

            ParallelQuery<MyRow> checkedTopRows = from srow in rows.AsParallel().AsOrdered() where srow.level <= 1 && srow.hasChecked != 0 && srow.isLive == true select srow;
            // With nothing checked, no dialog appears and the rest still runs, which only
            // refreshes the display and the counts.
            if (checkedTopRows.Count() > 0)
            {
                if (tmpSender.Equals(deleteSourceItemsToolStripMenuItem))
                {
                    DoubleCheck doubleCheck = new DoubleCheck(0, this, true);
                    doubleCheck.buttonOk.DialogResult = DialogResult.OK;
                    doubleCheck.buttonCancel.DialogResult = DialogResult.Cancel;
                    DialogResult result = doubleCheck.ShowDialog();
                    if (result != DialogResult.OK)
                        return;

                }
                else
                {
                    DoubleCheck doubleCheck = new DoubleCheck(1, this, true);
                    doubleCheck.buttonOk.DialogResult = DialogResult.OK;
                    doubleCheck.buttonCancel.DialogResult = DialogResult.Cancel;
                    DialogResult result = doubleCheck.ShowDialog();
                    if (result != DialogResult.OK)
                        return;
                }
            }


            // Both lists are cleared after the dialog, so a cancelled delete leaves them as they
            // were.
            willDeleteList.Clear();
            needRedrawList.Clear();

            foreach (MyRow r in checkedTopRows)
            {
                if (tmpSender.Equals(deleteSourceItemsToolStripMenuItem))
                    deleteSourceRows(r);
                else
                    deleteDestRows(r);
            }

            if (this.sourceIsZip)
                this.sourceZipFile.Save();
            if (destIsZip)
                destZipFile.Save();

            this.doDeleteList();

            foreach (MyRow r in needRedrawList)
            {
                if (r.showingIndex > -1)
                    r.redrawRow(dataGridView1, -99, false);
            }
            dataGridView1_SelectionChanged(null, null);


            
            ToolStripButton tmpTsb = (ToolStripButton)outSideList[0];
            tmpTsb.Image = IconUnChecked;

            ToolStripLabel tmpTsl = (ToolStripLabel)outSideList[1];
            string selectedExtention = (string)outSideList[2];
            if (selectedExtention == "all")
            {
                changedRows = (from row in this.rows.AsParallel().AsOrdered() where row.isLive == true && (row.changed == null || row.changed == true) select row).ToArray<MyRow>();
            }
            else if (selectedExtention == "all files")
            {
                changedRows = (from row in this.rows.AsParallel().AsOrdered() where row.isFolder == false && (row.changed == null || row.changed == true) && row.isLive == true select row).ToArray<MyRow>();
            }
            else
            {
                changedRows = (from row in this.rows.AsParallel().AsOrdered()
                               where (row.changed == null || row.changed == true)
                               && (Path.GetExtension(row.sourceRowName) == selectedExtention || Path.GetExtension(row.destRowName) == selectedExtention) && row.isLive == true
                               select row).ToArray<MyRow>();
            }
            currentChange = -1;
            tmpTsl.Text = "0/" + changedRows.Length + "(" + selectedExtention + ")";
            Cursor.Current = Cursors.Default;
            
        }

        /// <summary>
        /// Deletes a checked row's source item; for a folder, its checked descendants are handled
        /// first. Unchecked rows are skipped, and a row with no source item is just unchecked along
        /// with its subtree. The row ends unchecked and, when shown and not queued for removal, is
        /// queued for repaint.
        /// </summary>
        private void deleteSourceRows(MyRow row)
        {
            if (row.hasChecked == 0) return;
            if (row.pathSource == "")
            {
                row.hasChecked = 0;
                if (row.showingIndex > -1 && !willDeleteList.Contains(row))
                    needRedrawList.Add(row);
                arrangeCheck4SubFolders(row);
                return;
            }

            if (!row.isFolder)
            {
                // The tens digit picks the medium: zip items are emptied in the archive, disk
                // files are deleted, and anything else is deleted over FTP. A failed disk delete
                // returns with the row untouched and still checked.
                if (this.syncMode / 10 == 1)
                {
                    sourceZipFile.WillEmptyItem(row.sourceItm);
                }
                else if (this.syncMode / 10 == 0)
                {
                    if (!deleteFile(row.pathSource))
                        return;
                }
                else
                      FtpAction.Delete(row.pathSource, this.ftpSourceUserName, this.ftpSourcePassword, false);
                row.sourceModTime = minDate;
                row.sourceSize = 0;
                row.pathSource = "";
  
                // With the source gone, the row differs only while a destination copy remains.
                if (row.pathDest != "")
                    row.changed = true;
                else
                    row.changed = false;
                // With a database, the source flags are set to say deleted (when the database knew
                // the item), and the change is carried up through every ancestor. Without one, a
                // row with no destination either is queued for removal.
                if (this.hasDataBase && row.databaseSourceName != "")
                {
                    row.sourceAddedAfterDataBase = false;
                    row.sourceChangedAfterDataBase = false;
                    row.sourceDeletedAfterDataBase = true;
                    this.loopUpForDataBaseChange(row, 0);
                }
                else if (this.hasDataBase && row.databaseSourceName == "")
                {
                    row.sourceAddedAfterDataBase = false;
                    row.sourceChangedAfterDataBase = false;
                     this.loopUpForDataBaseChange(row, 0);
                }
                else if (!this.hasDataBase && row.pathDest == "")
                {
                    willDeleteList.Add(row);
                }
            }
            else
            {
                // Children are handled first, so the checked ones are already gone when the folder
                // itself is examined.
                ParallelQuery<MyRow> children = from srow in rows.AsParallel().AsOrdered() where srow.upIndex == row.index && srow.isLive == true select srow;
                foreach (MyRow r in children)
                    if (r.upIndex == row.index)
                    {
                        this.deleteSourceRows(r);
                    }

                if (this.syncMode / 10 == 0)
                {
                    if (row.pathDest != "")
                        row.changed = false;
                    else
                        row.changed = true;
                    // A disk folder left empty after its children is marked fully checked so that
                    // it is deleted below; the zip branch tests the archive's sub-items the same
                    // way. An FTP folder is deleted only when it was already fully checked.
                    string[] folders = Directory.GetDirectories(row.pathSource);
                    string[] files = Directory.GetFiles(row.pathSource);
                    if (folders.Length + files.Length == 0)
                        row.hasChecked = 1;
                }
                else if (this.syncMode / 10 == 1)
                {
                    List<MyCompress.Item> subItms = this.sourceZipFile.getSubItms(row.sourceItm);
                    if (subItms.Count == 0)
                        row.hasChecked = 1;
                }
                if (row.hasChecked == 1)// a empty folder, then delete dir
                {
                    if (this.syncMode / 10 == 0)
                    {
                        try
                        {
                            Directory.Delete(row.pathSource, true);
                        }
                        catch (Exception)
                        {
                            MessageBox.Show("Can't delete folder " + row.pathSource + ". Please delete it manually later.");
                            // After a failed disk delete the folder stays. It is unchecked and
                            // repainted, and its changed state is re-derived from its children
                            // before returning.
                            row.hasChecked = 0;
                            if (row.showingIndex > -1 && !willDeleteList.Contains(row))
                                needRedrawList.Add(row);
                            if (row.changed == false)
                                setChangeStatusBySubrows(row); 
                            return;
                        }
                    }
                    else if (this.syncMode / 10 == 1)
                    {
                        sourceZipFile.DeleteFolder(row.sourceItm);
                    }
                    else
                        FtpAction.Delete(row.pathSource, this.ftpSourceUserName, this.ftpSourcePassword, true);


                    // After the deletion, with no database, a row with nothing left on either side
                    // is queued for removal. Otherwise its source fields are cleared and changed
                    // follows whether a destination copy exists. The database flags record a
                    // deletion only when the database knew the folder.
                    if (!this.hasDataBase && row.pathDest == "")
                    {
                        willDeleteList.Add(row);

                    }
                    else if (!this.hasDataBase && row.pathDest != "")
                    {
                        row.pathSource = "";
                        row.sourceModTime = minDate;
                        row.sourceSize = 0;
                        row.changed = true;
                    }
                    else if (this.hasDataBase && row.databaseSourceName != "")
                    {
                        row.pathSource = "";
                        row.sourceModTime = minDate;
                        row.sourceSize = 0;
                        if (row.pathDest == "")
                            row.changed = false;
                        else
                            row.changed = true;
                        row.sourceChangedAfterDataBase = false;
                        row.sourceDeletedAfterDataBase = true;
                    }
                    else if (this.hasDataBase && row.databaseSourceName == "")
                    {
                        row.pathSource = "";
                        row.sourceModTime = minDate;
                        row.sourceSize = 0;
                        if (row.pathDest == "")
                            row.changed = false;
                        else
                            row.changed = true;
                        row.sourceAddedAfterDataBase = false;
                    }
                }

                // The folder's source flag is then re-derived from its direct children, and a
                // folder marked unchanged is raised again if a child still differs.
                if (this.hasDataBase)
                {
                    this.getSubRowsDatabaseChangeStatus(row, 0);
                }
                if (row.changed == false)
                        setChangeStatusBySubrows(row); 

            }

            row.hasChecked = 0;
            if (row.showingIndex > -1 && !willDeleteList.Contains(row))
                needRedrawList.Add(row);
        }
        /// <summary>
        /// Mirror of deleteSourceRows for the destination; the medium comes from syncMode's units
        /// digit.
        /// </summary>
        private void deleteDestRows(MyRow row)
        {
            if (row.hasChecked == 0) return;
            if (row.pathDest == "")
            {
                row.hasChecked = 0;
                if (row.showingIndex > -1 && !willDeleteList.Contains(row))
                    needRedrawList.Add(row);
                arrangeCheck4SubFolders(row);
                return;
            }

            if (!row.isFolder)
            {
                if (this.syncMode % 10 == 1)
                {
                    destZipFile.WillEmptyItem(row.destItm);
                }
                else if (this.syncMode % 10 == 0)
                {
                    if (!deleteFile(row.pathDest))
                        return;
                }
                else
                    FtpAction.Delete(row.pathDest, this.ftpDestUserName, this.ftpDestPassword, false);

                row.destModTime = minDate;
                row.destSize = 0;
                row.pathDest = "";
                if (row.pathSource != "")
                    row.changed = true;
                else
                    row.changed = false;
                if (this.hasDataBase && row.databaseDestName != "")
                {
                    row.destAddedAfterDataBase = false;
                    row.destChangedAfterDataBase = false;
                    row.destDeletedAfterDataBase = true;
                    this.loopUpForDataBaseChange(row, 1);

                }
                else if (this.hasDataBase && row.databaseDestName == "")
                {
                    row.destAddedAfterDataBase = false;
                    row.destChangedAfterDataBase = false;
                    this.loopUpForDataBaseChange(row, 1);
                }
                else if (!this.hasDataBase && row.pathSource == "")
                {
                    willDeleteList.Add(row);
                }
            }
            else
            {
                ParallelQuery<MyRow> children = from srow in rows.AsParallel().AsOrdered() where srow.upIndex == row.index && srow.isLive == true select srow;
                foreach (MyRow r in children)
                    if (r.upIndex == row.index)
                    {
                        this.deleteDestRows(r);
                    }

                if (this.syncMode % 10 == 0)
                {
                    if (row.pathSource != "")
                        row.changed = false;
                    else
                        row.changed = true;
                    try
                    {
                        string[] folders = Directory.GetDirectories(row.pathDest);
                        string[] files = Directory.GetFiles(row.pathDest);
                        if (folders.Length + files.Length == 0)
                            row.hasChecked = 1;
                    }
                    catch (System.UnauthorizedAccessException)
                    {
                        // A folder that cannot be listed for lack of access is reported and left
                        // as it was, not treated as empty.
                        System.Windows.Forms.MessageBox.Show("You can't touch the Folder: \r\n" + row.pathDest + " \r\nin this program.");
                    }
                }
                else if (this.syncMode % 10 == 1)
                {
                    List<MyCompress.Item> subItms = this.destZipFile.getSubItms(row.destItm);
                    if (subItms.Count == 0)
                        row.hasChecked = 1;
                }
                if (row.hasChecked == 1)
                {
                    if (this.syncMode % 10 == 0)
                    {
                        try
                        {
                            Directory.Delete(row.pathDest, true);
                        }
                        catch (Exception)
                        {
                            MessageBox.Show("Can't delete folder " + row.pathDest + ". Please delete it manually later.");
                            row.hasChecked = 0;
                            if (row.showingIndex > -1 && !willDeleteList.Contains(row))
                                needRedrawList.Add(row);
                            return;
                        }
                    }
                    else if (this.syncMode % 10 == 1)
                    {
                        destZipFile.DeleteFolder(row.destItm);
                    }
                    else
                        FtpAction.Delete(row.pathDest, this.ftpDestUserName, this.ftpDestPassword, true);

                    if (!this.hasDataBase && row.pathSource == "")
                    {
                        willDeleteList.Add(row);

                    }
                    else if (!this.hasDataBase && row.pathSource != "")
                    {
                        row.pathDest = "";
                        row.destModTime = minDate;
                        row.destSize = 0;
                        row.changed = true;
                    }
                    else if (this.hasDataBase && row.databaseDestName != "")
                    {
                        row.pathDest = "";
                        row.destModTime = minDate;
                        row.destSize = 0;
                        if (row.pathSource == "")
                            row.changed = false;
                        else
                            row.changed = true;
                        row.destChangedAfterDataBase = false;
                        row.destDeletedAfterDataBase = true;
                    }
                    else if (this.hasDataBase && row.databaseDestName == "")
                    {
                        row.pathDest = "";
                        row.destModTime = minDate;
                        row.destSize = 0;
                        if (row.pathSource == "")
                            row.changed = false;
                        else
                            row.changed = true;
                        row.destAddedAfterDataBase = false;
                    }
                }

                if (this.hasDataBase)
                {
                    this.getSubRowsDatabaseChangeStatus(row, 1);
                }
                if (row.changed == false)
                    setChangeStatusBySubrows(row); 
            }

            row.hasChecked = 0;
            if (row.showingIndex > -1 && !willDeleteList.Contains(row))
                needRedrawList.Add(row);
        }
        /// <summary>
        /// From a row up to the top, re-derives each ancestor's changed-since-database flag for one
        /// side (0 source, 1 destination) from its direct live children. Each ancestor is queued
        /// for repaint, shown or not.
        /// </summary>
        private void loopUpForDataBaseChange(MyRow row, int direction)
        {
            if (row.upIndex != -1)
            {
                MyRow upRow = rows[row.upIndex];
                ParallelQuery<MyRow> children = from srow in rows.AsParallel() where srow.upIndex == upRow.index && srow.isLive == true select srow;
                if (direction == 0)
                {
                    upRow.sourceChangedAfterDataBase = false;
                    foreach (MyRow loopRow in children)
                    {
                        if (loopRow.sourceAddedAfterDataBase || loopRow.sourceDeletedAfterDataBase || loopRow.sourceChangedAfterDataBase)
                        {
                            upRow.sourceChangedAfterDataBase = true;
                            break;
                        }
                    }
                }
                else
                {
                    upRow.destChangedAfterDataBase = false;
                    foreach (MyRow loopRow in children)
                    {
                        if (loopRow.destAddedAfterDataBase || loopRow.destDeletedAfterDataBase || loopRow.destChangedAfterDataBase)
                        {
                            upRow.destChangedAfterDataBase = true;
                            break;
                        }
                    }
                }
                if (!needRedrawList.Contains(upRow))
                    needRedrawList.Add(upRow);
                this.loopUpForDataBaseChange(upRow, direction);
            }
        }

        /// <summary>
        /// Builds a row's path relative to the roots by joining the names of its ancestors and
        /// itself with '/'. Each name comes from the source path when there is one, otherwise from
        /// the destination. Example: a top folder docs holding a.txt gives "docs/a.txt". Single
        /// requires exactly one live row with the parent's index and throws otherwise.
        /// </summary>
        public string upLoop4WholePath(MyRow row)
        {
            if (row.upIndex == -1) 
            {
                if (row.pathSource != "")
                    return Path.GetFileName(row.pathSource);
                else
                    return Path.GetFileName(row.pathDest);
            }
            else
            {
                MyRow upRow = (from r in this.rows.AsParallel() where r.index == row.upIndex && r.isLive == true select r).Single<MyRow>();

                string fileName = upLoop4WholePath(upRow);
                if (row.pathSource != "")
                    fileName = fileName + '/' + Path.GetFileName(row.pathSource);
                else
                    fileName = fileName + '/' + Path.GetFileName(row.pathDest);

                return fileName;
            }
        } 

        /// <summary>
        /// Shows or hides the two narrow image columns at indexes 1 and 5, the first column on each
        /// side.
        /// </summary>
        public void showDatabase(bool isShow)
        {
            this.dataGridView1.Columns[1].Visible = isShow;
            this.dataGridView1.Columns[5].Visible = isShow;
        }

        /// <summary>
        /// Gives the name cell a tooltip: the first non-empty of the destination name, the source
        /// name, the database source name and the database destination name.
        /// </summary>
        private void dataGridView1_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            if (e.ColumnIndex == 0)
            {
                DataGridViewCell cell = dataGridView1.Rows[e.RowIndex].Cells[e.ColumnIndex];
                MyRow row = (MyRow)dataGridView1.Rows[e.RowIndex].Tag;
                string tip = "";
                if (row.destRowName != "")
                    tip = row.destRowName;
                else if (row.sourceRowName != "")
                    tip = row.sourceRowName;
                else if (row.databaseSourceName != "")
                    tip = row.databaseSourceName;
                else if (row.databaseDestName != "")
                    tip = row.databaseDestName;

                cell.ToolTipText = tip;
            }
        }

        /// <summary>
        /// Paths of the files last prepared for opening or comparing. For zip or FTP sides they
        /// point into the scratch folders.
        /// </summary>
        private string sourceFile = "";
        private string destFile = "";

        /// <summary>
        /// Compare window from the last double-click. request_DownloadFileCompleted opens it only
        /// while callFromDoubleClick is true.
        /// </summary>
        private FileCompare dlg4FileCompare;
        private bool callFromDoubleClick = false;

        /// <summary>
        /// Uses the position stored by the MouseClick that came before the double-click. Folders
        /// toggle open or shut. A file needs paths on both sides, and each side is prepared as a
        /// local file: used in place on disk, extracted from a zip, or downloaded from FTP into a
        /// scratch folder. comparedFilesType adds 10 or 20 for a zip or FTP source and 1 or 2 for a
        /// zip or FTP destination, giving 11 for two zips.
        /// </summary>
        private void dataGridView1_DoubleClick(object sender, EventArgs e)
        {
            if (this.dataGridView1.SelectedRows.Count == 0) return;
            MyRow row = (MyRow)dataGridView1.SelectedRows[0].Tag;
            // The same expand and check zones as in rowSelect; a double-click there does nothing
            // more.
            if (mouseClickLocX > (row.level - 1) * 20 && mouseClickLocX < row.level * 20)
            {
                return;

            }
            else if (mouseClickLocX > (row.level - 1) * 20 + 36 && mouseClickLocX < row.level * 20 + 36)
            {
                return;
            }


            if (row.isFolder)
            {
                this.openFolder(row, 0, 0);
            }
            else if (row.pathSource == "" || row.pathDest == "")
            {
                System.Windows.Forms.MessageBox.Show("File path can't be empty.");
                return;
            }
            else
            {
                int comparedFilesType = 0;

                // syncMode below 10 means a disk source, 10 to 14 a zip source, and anything
                // higher an FTP source.
                if (this.syncMode < 10)
                {
                    sourceFile = row.pathSource;
                }
                else if (this.syncMode < 15)
                {
                    comparedFilesType += 10;
                    // sourceFile is the item's name inside the scratch folder handed to
                    // ExtractItem. An earlier file with that name is renamed first.
                    StringBuilder tmpTmp = new StringBuilder((comFolderTmpL + "/" + Path.GetFileName(row.sourceItm.itemName)));

                    if (File.Exists(tmpTmp.ToString()))
                    {
                        File.Move(tmpTmp.ToString(), tmpTmp.ToString() + DateTime.Now.Ticks.ToString().Substring(5));
                    }


                    sourceFile = tmpTmp.ToString();
                    this.sourceZipFile.ExtractItem(row.sourceItm, comFolderTmpL);

                }
                else
                {
                    comparedFilesType += 20;
                    StringBuilder tmpTmp = new StringBuilder((comFolderTmpL + "/" + Path.GetFileName(row.pathSource)));

                    if (File.Exists(tmpTmp.ToString()))
                    {
                        File.Move(tmpTmp.ToString(), tmpTmp.ToString() + DateTime.Now.Ticks.ToString().Substring(5));
                    }

                    sourceFile = tmpTmp.ToString();
                    downloadFile2(this.ftpSourceDownload, row.pathSource, sourceFile, ftpSourceUserName, ftpSourcePassword);
                }


                // The destination side is read from exact modes: 0, 10 and 20 are disk, 1, 11 and
                // 21 zip, and the rest FTP.
                if (this.syncMode == 0 || this.syncMode == 10 || this.syncMode == 20)
                {
                    destFile = row.pathDest;
                }
                else if (this.syncMode == 1 || this.syncMode == 11 || this.syncMode == 21)
                {
                    comparedFilesType += 1;
                    StringBuilder tmpTmp = new StringBuilder((comFolderTmpR + "/" + Path.GetFileName(row.destItm.itemName)));

                    if (File.Exists(tmpTmp.ToString()))
                    {
                        File.Move(tmpTmp.ToString(), tmpTmp.ToString() + DateTime.Now.Ticks.ToString().Substring(5));
                    }


                    destFile = tmpTmp.ToString();
                    this.destZipFile.ExtractItem(row.destItm, comFolderTmpR);

                }
                else
                {
                    comparedFilesType += 2;
                    StringBuilder tmpTmp = new StringBuilder((comFolderTmpR + "/" + Path.GetFileName(row.pathDest)));

                    if (File.Exists(tmpTmp.ToString()))
                    {
                        File.Move(tmpTmp.ToString(), tmpTmp.ToString() + DateTime.Now.Ticks.ToString().Substring(5));
                    }

                    destFile = tmpTmp.ToString();
                    this.callFromDoubleClick = true;
                    // Setting the flag before the download starts lets the completion handler open
                    // the compare once the file has arrived.
                    downloadFile2(this.ftpDestDownload, row.pathDest, destFile, ftpDestUserName, ftpDestPassword);
                }
                    

                dlg4FileCompare = new FileCompare(this.rootPathSource, this.rootPathDest, sourceFile, destFile);

                dlg4FileCompare.comparedFilesType = comparedFilesType;
                dlg4FileCompare.myRow = row;
                dlg4FileCompare.leftZipFile = this.sourceZipFile;
                dlg4FileCompare.rightZipFile = this.destZipFile;
                dlg4FileCompare.leftFtpUpload = this.ftpSourceUpload;
                dlg4FileCompare.rightFtpUpload = this.ftpDestUpload;

                // These are the modes with a 2 in either digit, meaning an FTP side at either end.
                if (syncMode != 2 && syncMode != 20 && syncMode != 22 && syncMode != 12 && syncMode != 21)
                {                
                    dlg4FileCompare.Show(); 
                    dlg4FileCompare.toolStripButtonCompare_Click(null, null);
                }
                else
                {
                    // The download started above must not open the compare when it completes.
                    this.callFromDoubleClick = false;
                    MessageBox.Show("Sorry file comparison doesn't support ftp.");
                }
            }
        }
        /// <summary>
        /// Set to 0 when downloadFile2 starts a download and to 1 when one completes, whatever its
        /// outcome.
        /// </summary>
        public int status { get; set; }
        /// <summary>
        /// Creates a WebClient that may answer from the cache and that reports completion to
        /// request_DownloadFileCompleted.
        /// </summary>
        public WebClient FtpDownload()
        {
            WebClient request = new WebClient();
            request.CachePolicy = new System.Net.Cache.RequestCachePolicy(RequestCacheLevel.CacheIfAvailable);
            request.DownloadProgressChanged += new DownloadProgressChangedEventHandler(request_DownloadProgressChanged);
            request.DownloadFileCompleted += new AsyncCompletedEventHandler(request_DownloadFileCompleted);

            return request;
        }
        /// <summary>
        /// Starts an asynchronous download of strUrl into fileName with the given login and returns
        /// at once; completion arrives through the client's DownloadFileCompleted event. Errors
        /// thrown while starting are only written to the console.
        /// </summary>
        public void downloadFile2(WebClient downloadRequest, string strUrl, string fileName, string userName, string password)
        {
            this.status = 0;
            downloadRequest.Credentials = null;
            downloadRequest.Credentials = new NetworkCredential(userName, password);

            try
            {
                Uri uri = new Uri(strUrl);
                downloadRequest.DownloadFileAsync(uri, fileName);
            }
            catch (UriFormatException ex)
            {
                Console.WriteLine("000 " + ex.Message);
            }
            catch (WebException ex)
            {
                Console.WriteLine("111 " + ex.Message);
            }
            catch (IOException ex)
            {
                Console.WriteLine("222 " + ex.Message);
            }
        }



        private void request_DownloadProgressChanged(object sender, DownloadProgressChangedEventArgs e)
        {
        }

        /// <summary>
        /// Marks the download as done. For a download started by a double-click, it runs the
        /// compare and shows the window, then clears the flag so later downloads do not reopen it.
        /// </summary>
        private void request_DownloadFileCompleted(object sender, AsyncCompletedEventArgs e)
        {
            this.status = 1;
            if (this.callFromDoubleClick)
            {
                dlg4FileCompare.toolStripButtonCompare_Click(null, null);
                dlg4FileCompare.Show();
                this.callFromDoubleClick = false;
            }
        }

        private void toolStripMenuItem1_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Opens the selected row's source file with the program Windows associates with it. Disk
        /// paths are opened directly, zip items after extraction into the L scratch folder, and FTP
        /// files after FtpAction.Download into that folder. Folders and rows with no source path
        /// are refused with a message.
        /// </summary>
        private void openLeftToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (this.dataGridView1.SelectedRows.Count == 0) return;
            MyRow row = (MyRow)dataGridView1.SelectedRows[0].Tag;
            if (row.isFolder)
            {
                System.Windows.Forms.MessageBox.Show("File Open: You should select a file but not a folder.");
                return;
            }
            else if (row.pathSource == "")
            {
                System.Windows.Forms.MessageBox.Show("File path can't be empty.");
                return;
            }

            if (this.syncMode < 10)
            {
                sourceFile = row.pathSource;
            }
            else if (this.syncMode < 15)
            {
                StringBuilder tmpTmp = new StringBuilder((comFolderTmpL + "/" + Path.GetFileName(row.sourceItm.itemName)));

                if (File.Exists(tmpTmp.ToString()))
                {
                    File.Move(tmpTmp.ToString(), tmpTmp.ToString() + DateTime.Now.Ticks.ToString().Substring(5));
                }


                sourceFile = tmpTmp.ToString();
                this.sourceZipFile.ExtractItem(row.sourceItm, comFolderTmpL);

                sourceFile = Path.GetFullPath(sourceFile);

            }
            else
            {
                StringBuilder tmpTmp = new StringBuilder((comFolderTmpL + "/" + Path.GetFileName(row.pathSource)));

                if (File.Exists(tmpTmp.ToString()))
                {
                    File.Move(tmpTmp.ToString(), tmpTmp.ToString() + DateTime.Now.Ticks.ToString().Substring(5));
                }

                sourceFile = tmpTmp.ToString();
                FtpAction.Download(row.pathSource, sourceFile, ftpSourceUserName, ftpSourcePassword);
                sourceFile = Path.GetFullPath(sourceFile);

            }

            {
                Process app = new Process();

                ProcessStartInfo info = new ProcessStartInfo(sourceFile);

                app.StartInfo = info;
                try
                {
                    // A Win32Exception with any code other than the one tested below is caught,
                    // and nothing further happens.
                    app.Start();

                }
                catch (Win32Exception e1)
                {
                    if (e1.ErrorCode == -2147467259) //HRESULT:0x80004005 (E_FAIL)
                    {
                        //思路：调用windows提供的对话框
                        Process.Start(new ProcessStartInfo(@"C:\WINDOWS\system32\rundll32.exe") { Arguments = @"C:\WINDOWS\system32\shell32.dll, OpenAs_RunDLL " + sourceFile });

                    }
                }
            }
        }

        /// <summary>
        /// Mirror of the left opener for the destination side. It picks disk, zip or FTP from the
        /// explicit syncMode lists and uses the R scratch folder.
        /// </summary>
        private void openRightToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (this.dataGridView1.SelectedRows.Count == 0) return;
            MyRow row = (MyRow)dataGridView1.SelectedRows[0].Tag;
            if (row.isFolder)
            {
                System.Windows.Forms.MessageBox.Show("File Open: You should select a file but not a folder.");
                return;
            }
            else if (row.pathDest == "")
            {
                System.Windows.Forms.MessageBox.Show("File path can't be empty.");
                return;
            }

            if (this.syncMode == 0 || this.syncMode == 10 || this.syncMode == 20)
            {
                destFile = row.pathDest;
            }
            else if (this.syncMode == 1 || this.syncMode == 11 || this.syncMode == 21)
            {
                StringBuilder tmpTmp = new StringBuilder((comFolderTmpR + "/" + Path.GetFileName(row.destItm.itemName)));

                if (File.Exists(tmpTmp.ToString()))
                {
                    File.Move(tmpTmp.ToString(), tmpTmp.ToString() + DateTime.Now.Ticks.ToString().Substring(5));
                }

                destFile = tmpTmp.ToString();
                this.destZipFile.ExtractItem(row.destItm, comFolderTmpR);
                destFile = Path.GetFullPath(destFile);

            }
            else
            {
                StringBuilder tmpTmp = new StringBuilder((comFolderTmpR + "/" + Path.GetFileName(row.pathDest)));

                if (File.Exists(tmpTmp.ToString()))
                {
                    File.Move(tmpTmp.ToString(), tmpTmp.ToString() + DateTime.Now.Ticks.ToString().Substring(5));
                }

                destFile = tmpTmp.ToString();
                FtpAction.Download(row.pathDest, destFile, ftpDestUserName, ftpDestPassword);
                destFile = Path.GetFullPath(destFile);

            }

            {
                Process app = new Process();

                ProcessStartInfo info = new ProcessStartInfo(destFile);

                app.StartInfo = info;
                try
                {
                    app.Start();

                }
                catch (Win32Exception e1)
                {
                    if (e1.ErrorCode == -2147467259) //HRESULT:0x80004005 (E_FAIL)
                    {
                        //思路：调用windows提供的对话框
                        Process.Start(new ProcessStartInfo(@"C:\WINDOWS\system32\rundll32.exe") { Arguments = @"C:\WINDOWS\system32\shell32.dll, OpenAs_RunDLL " + destFile });

                    }
                }
            }
        }

        /// <summary>
        /// On a right click over a row, makes that row the only selection so the context menu acts
        /// on it. A click outside the rows (hit row -1) changes nothing.
        /// </summary>
        private void dataGridView1_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                DataGridView.HitTestInfo hit = dataGridView1.HitTest(e.X, e.Y);
                if (hit.RowIndex == -1)
                    return;

                // The selection is copied into a local list, which hides the field of the same
                // name, so rows are unselected from the copy rather than from SelectedRows while
                // it changes.
                List<DataGridViewRow> oldSelectedRows = new List<DataGridViewRow>();
                foreach (DataGridViewRow row in this.dataGridView1.SelectedRows)
                {
                    oldSelectedRows.Add(row);
                }
                foreach (DataGridViewRow row in oldSelectedRows)
                {
                    row.Selected = false;
                }

                this.dataGridView1.Rows[hit.RowIndex].Selected = true;

            }
        }

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.DataGridViewImageColumn Column1;
        private System.Windows.Forms.DataGridViewImageColumn Column7;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column2;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column3;
        private System.Windows.Forms.DataGridViewImageColumn Column4;
        private System.Windows.Forms.DataGridViewImageColumn Column8;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column5;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column6;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem deleteSourceItemsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem deleteDestinationItemsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem openLeftToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem openRightToolStripMenuItem;
        public System.Windows.Forms.DataGridView dataGridView1;

        /// <summary>
        /// Disposing the components container also disposes the context menu created with it.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the eight grid columns in this order: name, source image, source size, source
        /// time, middle image, destination image, destination size, destination time. It also wires
        /// the grid events and adds the context menu, whose two delete items share one handler.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle6 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle7 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle8 = new System.Windows.Forms.DataGridViewCellStyle();
            this.dataGridView1 = new System.Windows.Forms.DataGridView();
            this.Column1 = new System.Windows.Forms.DataGridViewImageColumn();
            this.Column7 = new System.Windows.Forms.DataGridViewImageColumn();
            this.Column2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column4 = new System.Windows.Forms.DataGridViewImageColumn();
            this.Column8 = new System.Windows.Forms.DataGridViewImageColumn();
            this.Column5 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column6 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.deleteSourceItemsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.deleteDestinationItemsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.openLeftToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.openRightToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            this.contextMenuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // dataGridView1
            // 
            this.dataGridView1.BackgroundColor = System.Drawing.Color.White;
            this.dataGridView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView1.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Column1,
            this.Column7,
            this.Column2,
            this.Column3,
            this.Column4,
            this.Column8,
            this.Column5,
            this.Column6});
            this.dataGridView1.ContextMenuStrip = this.contextMenuStrip1;
            this.dataGridView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridView1.GridColor = System.Drawing.Color.WhiteSmoke;
            this.dataGridView1.Location = new System.Drawing.Point(0, 0);
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.RowHeadersVisible = false;
            this.dataGridView1.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.dataGridView1.RowTemplate.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.dataGridView1.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridView1.Size = new System.Drawing.Size(987, 592);
            this.dataGridView1.TabIndex = 1;
            this.dataGridView1.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.dataGridView1_CellFormatting);
            this.dataGridView1.ColumnWidthChanged += new System.Windows.Forms.DataGridViewColumnEventHandler(this.dataGridView1_ColumnWidthChanged);
            this.dataGridView1.Scroll += new System.Windows.Forms.ScrollEventHandler(this.dataGridView1_Scroll);
            this.dataGridView1.SelectionChanged += new System.EventHandler(this.dataGridView1_SelectionChanged);
            this.dataGridView1.DoubleClick += new System.EventHandler(this.dataGridView1_DoubleClick);
            this.dataGridView1.MouseClick += new System.Windows.Forms.MouseEventHandler(this.dataGridView1_MouseClick);
            this.dataGridView1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.dataGridView1_MouseDown);
            // 
            // Column1
            // 
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.TopLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.White;
            dataGridViewCellStyle1.NullValue = null;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.Color.LightSkyBlue;
            this.Column1.DefaultCellStyle = dataGridViewCellStyle1;
            this.Column1.HeaderText = "Folder/File Name";
            this.Column1.MinimumWidth = 50;
            this.Column1.Name = "Column1";
            this.Column1.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.Column1.ToolTipText = "Folder/File Name";
            this.Column1.Width = 300;
            // 
            // Column7
            // 
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(192)))), ((int)(((byte)(192)))));
            dataGridViewCellStyle2.NullValue = null;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.Color.LightSkyBlue;
            this.Column7.DefaultCellStyle = dataGridViewCellStyle2;
            this.Column7.HeaderText = "";
            this.Column7.Name = "Column7";
            this.Column7.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.Column7.Width = 18;
            // 
            // Column2
            // 
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(192)))), ((int)(((byte)(192)))));
            dataGridViewCellStyle3.ForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(192)))), ((int)(((byte)(192)))));
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.Color.Black;
            this.Column2.DefaultCellStyle = dataGridViewCellStyle3;
            this.Column2.HeaderText = "Source Size";
            this.Column2.Name = "Column2";
            this.Column2.ReadOnly = true;
            this.Column2.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.Column2.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.Column2.Width = 120;
            // 
            // Column3
            // 
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle4.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(192)))), ((int)(((byte)(192)))));
            dataGridViewCellStyle4.ForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle4.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(192)))), ((int)(((byte)(192)))));
            dataGridViewCellStyle4.SelectionForeColor = System.Drawing.Color.Black;
            this.Column3.DefaultCellStyle = dataGridViewCellStyle4;
            this.Column3.HeaderText = "Source: Mod Time";
            this.Column3.Name = "Column3";
            this.Column3.ReadOnly = true;
            this.Column3.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.Column3.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.Column3.Width = 150;
            // 
            // Column4
            // 
            dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle5.NullValue = null;
            dataGridViewCellStyle5.SelectionBackColor = System.Drawing.Color.LightSkyBlue;
            this.Column4.DefaultCellStyle = dataGridViewCellStyle5;
            this.Column4.HeaderText = "";
            this.Column4.Name = "Column4";
            this.Column4.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.Column4.Width = 18;
            // 
            // Column8
            // 
            dataGridViewCellStyle6.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle6.BackColor = System.Drawing.Color.DarkKhaki;
            dataGridViewCellStyle6.NullValue = null;
            dataGridViewCellStyle6.SelectionBackColor = System.Drawing.Color.LightSkyBlue;
            this.Column8.DefaultCellStyle = dataGridViewCellStyle6;
            this.Column8.HeaderText = "";
            this.Column8.Name = "Column8";
            this.Column8.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.Column8.Width = 18;
            // 
            // Column5
            // 
            dataGridViewCellStyle7.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle7.BackColor = System.Drawing.Color.DarkKhaki;
            dataGridViewCellStyle7.ForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle7.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(192)))), ((int)(((byte)(192)))));
            dataGridViewCellStyle7.SelectionForeColor = System.Drawing.Color.Black;
            this.Column5.DefaultCellStyle = dataGridViewCellStyle7;
            this.Column5.HeaderText = "Destination: Size";
            this.Column5.Name = "Column5";
            this.Column5.ReadOnly = true;
            this.Column5.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.Column5.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // Column6
            // 
            dataGridViewCellStyle8.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle8.BackColor = System.Drawing.Color.DarkKhaki;
            dataGridViewCellStyle8.ForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle8.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(192)))), ((int)(((byte)(192)))));
            dataGridViewCellStyle8.SelectionForeColor = System.Drawing.Color.Black;
            this.Column6.DefaultCellStyle = dataGridViewCellStyle8;
            this.Column6.HeaderText = "Destination: Mod Time";
            this.Column6.Name = "Column6";
            this.Column6.ReadOnly = true;
            this.Column6.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.Column6.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.Column6.Width = 276;
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.deleteSourceItemsToolStripMenuItem,
            this.deleteDestinationItemsToolStripMenuItem,
            this.openLeftToolStripMenuItem,
            this.openRightToolStripMenuItem});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(268, 92);
            // 
            // deleteSourceItemsToolStripMenuItem
            // 
            this.deleteSourceItemsToolStripMenuItem.Name = "deleteSourceItemsToolStripMenuItem";
            this.deleteSourceItemsToolStripMenuItem.Size = new System.Drawing.Size(267, 22);
            this.deleteSourceItemsToolStripMenuItem.Text = "Delete Source for checked Items";
            this.deleteSourceItemsToolStripMenuItem.Click += new System.EventHandler(this.deleteBothSideItemsToolStripMenuItem_Click);
            // 
            // deleteDestinationItemsToolStripMenuItem
            // 
            this.deleteDestinationItemsToolStripMenuItem.Name = "deleteDestinationItemsToolStripMenuItem";
            this.deleteDestinationItemsToolStripMenuItem.Size = new System.Drawing.Size(267, 22);
            this.deleteDestinationItemsToolStripMenuItem.Text = "Delete Destination for checked Items";
            this.deleteDestinationItemsToolStripMenuItem.Click += new System.EventHandler(this.deleteBothSideItemsToolStripMenuItem_Click);
            // 
            // openLeftToolStripMenuItem
            // 
            this.openLeftToolStripMenuItem.Name = "openLeftToolStripMenuItem";
            this.openLeftToolStripMenuItem.Size = new System.Drawing.Size(267, 22);
            this.openLeftToolStripMenuItem.Text = "Open Left Selected File";
            this.openLeftToolStripMenuItem.Click += new System.EventHandler(this.openLeftToolStripMenuItem_Click);
            // 
            // openRightToolStripMenuItem
            // 
            this.openRightToolStripMenuItem.Name = "openRightToolStripMenuItem";
            this.openRightToolStripMenuItem.Size = new System.Drawing.Size(267, 22);
            this.openRightToolStripMenuItem.Text = "Open Right Selected File";
            this.openRightToolStripMenuItem.Click += new System.EventHandler(this.openRightToolStripMenuItem_Click);
            // 
            // Gridrows
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.dataGridView1);
            this.Name = "Gridrows";
            this.Size = new System.Drawing.Size(987, 592);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            this.contextMenuStrip1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
    }

}
