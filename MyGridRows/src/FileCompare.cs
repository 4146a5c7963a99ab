/*
 * Compares two files line by line, lets the user copy differing lines from one side to the other,
 * and saves the result, including back into zip archives or over FTP. toolStripButtonCompare_Click
 * fills each VirtualFile's diffInfo with a forward scan, helped by ifJumpTooLong and back. It then
 * merges both arrays into parallel display rows and records each difference block in heads and
 * tails. scrollHelp turns a scroll row into the visible range, calculateMarkRows picks the current
 * block, and RefreshTwoSides paints both sides and the overview strip. Copies only record row
 * numbers; Save rebuilds the files from them and reruns the compare, which clears every row-keyed
 * cache.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.IO;
using MyCompress;


namespace MyGridRows
{
    public class FileCompare : Form
    {
        bool bScrollbarsLocked = true;
        /// <summary>
        /// Row-aligned view of the left file: entry k is the left line index shown on display row
        /// k, or -1 where that row is a gap opposite a right-only line. linesIndex2 is its
        /// right-side twin. The merge in the compare adds to both lists together, so they always
        /// have the same count.
        /// </summary>
        List<int> linesIndex1 = new List<int>();
        List<int> linesIndex2 = new List<int>();
        /// <summary>
        /// Per-row state for the left side: 0 same, 1 changed pair, 2 line present only on this
        /// side, 3 gap. A row with 2 on one side always has 3 on the other, so infor1 and infor2
        /// are read by the same row index.
        /// </summary>
        List<int> infor1 = new List<int>();
        List<int> infor2 = new List<int>();
        /// <summary>
        /// Index into heads and tails of the difference block treated as current. It is -1 after a
        /// compare until calculateMarkRows or the navigation buttons set it.
        /// </summary>
        int currentShearchLoc = -1;
        /// <summary>
        /// Visible rows that belong to the current difference block. calculateMarkRows fills it,
        /// and pictureBoxPaintHelper draws these rows with a thin green bar beside the text.
        /// </summary>
        List<int> markRows1 = new List<int>();
        /// <summary>
        /// First display row of each difference block, in row order; tails holds the last row of
        /// the same block at the same index. Example: rows 0 same, 1 and 2 left-only, 3 same give
        /// heads [1] and tails [2].
        /// </summary>
        List<int> heads = new List<int>();
        List<int> tails = new List<int>();
        private delegate void SetCallback(DataGridView grd);
        string rootPathLeft;
        string rootPathRight;
        string leftPath;
        string rightPath;

        /// <summary>
        /// Set only by the four-argument constructor. While true, the compare uses leftPath and
        /// rightPath as given instead of reading the path boxes.
        /// </summary>
        bool initLeftWithParameters;
        bool initRightWithParameters;

        RichTextBox rich1 = new RichTextBox();
        RichTextBox rich2 = new RichTextBox();
        /// <summary>
        /// Shared brush whose color drawStringsCompare changes for every character it draws.
        /// </summary>
        private SolidBrush sBrush4Map = new SolidBrush(Color.Red);
        int iScrollPos_L; // holds current scroll position
        int iScrollPos_R; // holds current scroll position

        private StringFormat format = new StringFormat();         // for calculating charactors' locations

        public int comparedFilesType; // 0 left and right 1 left and zipfile 2 left and ftpfile 10 left zipfile and right 11 left zipfile and right zipfile 12 left zipfile and right ftpfile 20 left ftpfile and right 21 left ftpfile and right zipfile 22 left ftpfile and right ftpfile
        /// <summary>
        /// Caller's row whose items, sizes and paths Save reads or updates after writing into a zip
        /// archive or uploading. It is only touched for comparedFilesType values other than 0.
        /// </summary>
        public MyRow myRow = null;
        public ZipFile leftZipFile = null;
        public ZipFile rightZipFile = null;

        public FtpUpload leftFtpUpload = null;
        public FtpUpload rightFtpUpload = null;

        Font rowFont = new Font("Microsoft Sans Serif", 8.1f, FontStyle.Regular);
        Font rowFont4LineNo = new Font("Microsoft Sans Serif", 7.5f, FontStyle.Italic);
        Font rowFont4Diff = new Font("Microsoft Sans Serif", 8.1f, FontStyle.Underline);

        SolidBrush sBrushBlack = new SolidBrush(Color.Black);
        SolidBrush sBrush4Line = new SolidBrush(Color.WhiteSmoke);

        SolidBrush sBrush4LineBackGround = new SolidBrush(Color.WhiteSmoke);

        /// <summary>
        /// Pixel height of one row. It is recomputed from rowFont plus 2 on each paint, and is used
        /// to turn picture box heights into row counts and mouse Y values into rows.
        /// </summary>
        private int lineHeight = 15;
        /// <summary>
        /// Width of the line-number gutter; text starts here, shifted left by hScrollDelt.
        /// </summary>
        private int firstColumnWidth = 38;
        /// <summary>
        /// Longest text drawn since the last compare; its measured width sets hScrollBar1.Maximum.
        /// </summary>
        private string maxLenthStr = "";
        /// <summary>
        /// Per-row character diff arrays for changed rows, keyed by display row index and built by
        /// stringCompare on first paint. The keys are row indexes, so the compare clears these
        /// whenever the rows are rebuilt.
        /// </summary>
        private Dictionary<int, object> keepedDiffInfo4StringCompareLeft = new Dictionary<int, object>();
        private Dictionary<int, object> keepedDiffInfo4StringCompareRight = new Dictionary<int, object>();

        /// <summary>
        /// Rendered bitmaps of changed rows with character highlighting, keyed by display row.
        /// Later paints reuse them instead of measuring every character again.
        /// </summary>
        private Dictionary<int, Bitmap> keepedMapLeft = new Dictionary<int, Bitmap>();
        private Dictionary<int, Bitmap> keepedMapRight = new Dictionary<int, Bitmap>();

        SolidBrush brush4Window = new SolidBrush(Color.FromArgb(160, Color.Gray));
        Pen pen1 = new Pen(Color.Wheat, 1);

        /// <summary>
        /// Line data of the left file for the last compare. It is null until the first compare, and
        /// pictureBoxPaintHelper draws nothing while either file is null.
        /// </summary>
        private VirtualFile vFile1;
        private VirtualFile vFile2;

        /// <summary>
        /// True while the path box TextChanged handler is attached. The compare detaches it first
        /// and reattaches it at the end. Before the first compare, the text Load puts in the boxes
        /// therefore never overwrites leftPath or rightPath.
        /// </summary>
        private bool leftTextChangedEventSet;
        private bool rightTextChangedEventSet;

        /// <summary>
        /// Drawn at the right edge of rows the user copied into a side. The relative path is
        /// resolved against the process working directory when the form is created.
        /// </summary>
        Icon fileModifiedIco = new Icon("..\\images\\fileModified.ico", new Size(16, 16));  //fileModified_16x16
        private int iColor;
        /// <summary>
        /// First visible display row; endScrollLoc is one past the last visible row, capped at the
        /// row count.
        /// </summary>
        private int beginScrollLoc;
        private int endScrollLoc;
        /// <summary>
        /// Off-screen canvas for the left side, replaced on each resize and each compare.
        /// drawStringsCompare has a local variable with the same name.
        /// </summary>
        private Bitmap mapLeft;
        private Bitmap mapRight;
        /// <summary>
        /// Rows whose DrawString call threw an exception. They are drawn empty from then on, so the
        /// warning box appears only once per row.
        /// </summary>
        private List<int> errorLinesLeft = new List<int>();
        private List<int> errorLinesRight = new List<int>();
        /// <summary>
        /// Horizontal pixel offset taken from hScrollBar1 and subtracted from the text X position.
        /// </summary>
        private int hScrollDelt = 0;
        private int prePanel1Width;
        private int preLeftHeight;
        private Pen pen2 = new Pen(Color.Black, 2);
        /// <summary>
        /// Last vertical value handled by scrollHelp, used to skip repaints when the value did not
        /// change. newVScrollValue is the row at which the overview window is drawn.
        /// </summary>
        private int oldVScrollValue = -1;
        private int newVScrollValue = -1;
        private int oldHScrollValue = -1;

        /// <summary>
        /// Display rows currently selected with the mouse; these are the rows the copy buttons act
        /// on.
        /// </summary>
        private List<int> selectedLines = new List<int>();
        /// <summary>
        /// Anchor row for Shift-click and drag selections; -1 until the first click.
        /// </summary>
        private int selectedStartLineNo = -1;

        private bool isKeyControl;
        private bool isKeyShift;

        /// <summary>
        /// Display rows whose right-side content was copied into the left side; nothing reaches the
        /// disk until Save. A row is never in both this list and changedVirtualLinesRight, because
        /// each copy button skips rows already copied the other way.
        /// </summary>
        private List<int> changedVirtualLinesLeft = new List<int>();
        private List<int> changedVirtualLinesRight = new List<int>();
        /// <summary>
        /// Scroll row restored when the compare runs again, so that Save keeps the view where it
        /// was.
        /// </summary>
        private int rememberVscrollLoc = 0;
        /// <summary>
        /// Set by a copy toward that side and cleared by Save or a new compare. Save writes only
        /// the sides flagged here.
        /// </summary>
        private bool fileLeftChanged;
        private bool fileRightChanged;

        private IContainer components = null;
        private ToolStrip toolStrip1;
        private ToolStripSeparator toolStripSeparator1;
        public ToolStripButton toolStripButtonCompare;
        private ToolStripButton toolStripButtonPreChange;
        private ToolStripButton toolStripButtonPostChange;
        private ToolStripLabel toolStripLabelDiffNo;
        private ToolStripComboBox toolStripComboBox1;
        private StatusStrip statusStrip1;
        private Panel panel1;
        private PictureBox pictureBoxRight;
        private VScrollBar vScrollBar1;
        private PictureBox pictureBoxLeft;
        private Panel panelNarrow;
        private ToolStripButton toolStripButtonWriteToRight;
        private ToolStripButton toolStripButtonWriteToLeft;
        private ToolStripButton toolStripButtonSave;
        private ToolStripStatusLabel toolStripStatusLabel1;
        private ToolStripStatusLabel toolStripStatusLabel2;
        private ImageList imageList1;
        private ToolStripSplitButton toolStripSplitButton1;
        private ToolStripMenuItem leftToolStripMenuItem;
        private ToolStripMenuItem rightToolStripMenuItem;
        private ToolStripMenuItem centerToolStripMenuItem;
        private HScrollBar hScrollBar1;
        private Panel panel4HScrollbar;
        private ToolStrip toolStrip2;
        public ToolStripTextBox toolStripTextBoxSource;
        private ToolStripButton toolStripButtonSource;
        private ToolStripLabel toolStripLabelLeft;
        private Splitter splitter1;
        private ToolStripLabel toolStripLabelRight;
        public ToolStripTextBox toolStripTextBoxDest;
        private ToolStripButton toolStripButtonDest;

        public FileCompare()
        {
            InitializeComponent();
        }

        /// <summary>
        /// comparedFilesType is a public field read by Load, so it must be set before the form
        /// loads for the path boxes to be labelled correctly.
        /// </summary>
        public FileCompare(string rootLeft, string rootRight, string left, string right)
        {
            InitializeComponent(); 
            rootPathLeft = rootLeft;
            rootPathRight = rootRight;
            leftPath = left;
            rightPath = right;
            initLeftWithParameters = true;
            initRightWithParameters = true;
        }

        /// <summary>
        /// Fills the path boxes from comparedFilesType: the ones digit picks the right side's kind
        /// and the tens digit the left's. A local side shows its path; a zip or FTP side shows its
        /// root, a colon and the file name. Example: 12 shows rootPathLeft with the left file name
        /// and rootPathRight with the right file name, neither as a full path.
        /// </summary>
        private void FileCompare_Load(object sender, EventArgs e)
        {
            if (initLeftWithParameters && initRightWithParameters)
            {
                if (comparedFilesType == 0 || comparedFilesType == 1
                    || comparedFilesType == 2)
                { //0 left and right
                    toolStripTextBoxSource.Text = leftPath;
                }

                if (comparedFilesType == 0 || comparedFilesType == 10
                    || comparedFilesType == 20)
                {
                    toolStripTextBoxDest.Text = rightPath;
                }

                if (comparedFilesType == 10 || comparedFilesType == 11
                    || comparedFilesType == 12)
                {
                    toolStripTextBoxSource.Text = rootPathLeft + ": " + Path.GetFileName(leftPath);
                }

                if (comparedFilesType == 1 || comparedFilesType == 11
                    || comparedFilesType == 21)
                {
                    toolStripTextBoxDest.Text = rootPathRight + ": " + Path.GetFileName(rightPath);
                }

                if (comparedFilesType == 20 || comparedFilesType == 21
                    || comparedFilesType == 22)
                {
                    toolStripTextBoxSource.Text = rootPathLeft + ": " + Path.GetFileName(leftPath);
                }

                if (comparedFilesType == 2 || comparedFilesType == 12
                    || comparedFilesType == 22)
                {
                    toolStripTextBoxDest.Text = rootPathRight + ": " + Path.GetFileName(rightPath);
                }
            }

            // The horizontal bar sits in its own bottom panel. It is sized to stop where the
            // vertical bar starts and anchored so it stretches with the panel.
            panel4HScrollbar.Height = hScrollBar1.Size.Height;
            hScrollBar1.Location = new Point(0, 0);
            hScrollBar1.Size = new Size(panel4HScrollbar.Size.Width - vScrollBar1.Width, 19);
            hScrollBar1.Anchor = AnchorStyles.Left | AnchorStyles.Right;

            // KeyPreview lets the form's KeyDown and KeyUp see Control and Shift before any child
            // control does, which the mouse selection relies on.
            this.KeyPreview = true;

            toolStripSplitButton1.DefaultItem = centerToolStripMenuItem;
            // Index 1 is selected when no comparison mode is chosen; the compare hands this index
            // to VirtualFile for both files.
            if (toolStripComboBox1.SelectedIndex == -1)
            {
                toolStripComboBox1.SelectedIndex = 1;
            }

            // Entering either picture box gives focus to panel1. WinForms sends wheel events to
            // the focused control, and the wheel handler is attached to panel1.
            pictureBoxLeft.MouseEnter += new EventHandler(pictureBox_MouseEnter);
            pictureBoxRight.MouseEnter += new EventHandler(pictureBox_MouseEnter);
            panel1.MouseWheel += new MouseEventHandler(panel1_MouseWheel);
        }

        /// <summary>
        /// Attached only after a compare, so typing a path from then on updates leftPath for the
        /// next compare.
        /// </summary>
        private void toolStripTextBoxSource_TextChanged(object sender, EventArgs e)
        {
            leftPath = toolStripTextBoxSource.Text;
        }

        private void toolStripTextBoxDest_TextChanged(object sender, EventArgs e)
        {
            rightPath = toolStripTextBoxDest.Text;
        }

        private void pictureBox_MouseEnter(object sender, EventArgs e)
        {
            panel1.Focus();
        }

        /// <summary>
        /// Each wheel notch moves two rows, or one row near either end, so the value stays between
        /// 0 and Maximum. Example: scrolling up from Value 1 goes to 0, and from Value 3 it goes to
        /// 1.
        /// </summary>
        private void panel1_MouseWheel(object sender, MouseEventArgs e)
        {
            if (e.Delta < 0)
            {
                if (vScrollBar1.Value + 1 < vScrollBar1.Maximum)
                {
                    vScrollBar1.Value += 2;
                }
                else if (vScrollBar1.Value < vScrollBar1.Maximum)
                {
                    vScrollBar1.Value += 1;
                }
            }
            else
            {
                if (vScrollBar1.Value > 2)
                {
                    vScrollBar1.Value -= 2;
                }
                else if (vScrollBar1.Value > 0)
                {
                    vScrollBar1.Value -= 1;
                }
            }
            // newVScrollValue places the overview window. scrollHelp then skips the work if the
            // value equals the one it last handled.
            newVScrollValue = vScrollBar1.Value;

            scrollHelp(vScrollBar1.Value, true);
        }

        private void pictureBoxLeft_MouseWheel(object sender, MouseEventArgs e)
        {
            // Prints the wheel movement in lines: Delta is 120 per notch, scaled by the system
            // lines-per-notch setting.
            Console.WriteLine((e.Delta * SystemInformation.MouseWheelScrollLines / 120));
        }

        private void FileCompare_SizeChanged(object sender, EventArgs e)
        {
        }

        private void dataGridView2_Scroll(object sender, ScrollEventArgs e)
        {
        }

        private void dataGridView1_Scroll(object sender, ScrollEventArgs e)
        {
        }

        private void dataGridView1_SelectionChanged(object sender, EventArgs e)
        {
        }

        private void dataGridView2_SelectionChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Sets both the box and leftPath directly, because the box's TextChanged handler is not
        /// attached before the first compare.
        /// </summary>
        private void toolStripButtonSource_Click(object sender, EventArgs e)
        {
            OpenFileDialog openFileDialog1 = new OpenFileDialog();
            openFileDialog1.Filter = "files (*.*)|*.*|All files (*.*)|*.*";
            DialogResult dr = openFileDialog1.ShowDialog();
            if (dr == DialogResult.OK)
            {
                toolStripTextBoxSource.Text = openFileDialog1.FileName;
                leftPath = openFileDialog1.FileName;
            }
        }

        private void toolStripButtonDest_Click(object sender, EventArgs e)
        {
            OpenFileDialog openFileDialog1 = new OpenFileDialog();
            openFileDialog1.Filter = "files (*.*)|*.*|All files (*.*)|*.*";
            DialogResult dr = openFileDialog1.ShowDialog();
            if (dr == DialogResult.OK)
            {
                toolStripTextBoxDest.Text = openFileDialog1.FileName;
                rightPath = openFileDialog1.FileName;
            }
        }

        /// <summary>
        /// Runs a full compare. It reads both files into VirtualFile objects, marks each line's
        /// state in their diffInfo arrays, merges those into display rows, resets every row-keyed
        /// cache and the selection, and repaints at rememberVscrollLoc. Save calls it again with
        /// null arguments to reload the files.
        /// </summary>
        public void toolStripButtonCompare_Click(object sender, EventArgs e)
        {
            // The path box handlers are detached for the whole compare and reattached at its end.
            if (leftTextChangedEventSet)
            {
                this.toolStripTextBoxSource.TextChanged -= new System.EventHandler(this.toolStripTextBoxSource_TextChanged);
                leftTextChangedEventSet = false;
            }
            if (rightTextChangedEventSet)
            {
                this.toolStripTextBoxDest.TextChanged -= new System.EventHandler(this.toolStripTextBoxDest_TextChanged);
                rightTextChangedEventSet = false;
            }

            if (toolStripComboBox1.SelectedIndex == -1)
            {
                toolStripComboBox1.SelectedIndex = 1;
            }
            DateTime t1 = DateTime.Now;

            // Paths given to the constructor win over the box text; otherwise the boxes are read.
            if (!initLeftWithParameters)
            {
                leftPath = toolStripTextBoxSource.Text;
            }
            if (!initRightWithParameters)
            {
                rightPath = toolStripTextBoxDest.Text;
            }
            // Nothing happens unless both paths name existing files.
            if (!(File.Exists(leftPath) && File.Exists(rightPath)))
            {
                return;
            }

            string extension = Path.GetExtension(leftPath).ToLower();
            FileInfo fi = new FileInfo(leftPath);
            long fileSize = fi.Length;
            // Only the left file's size is checked. Files with the listed text extensions are
            // never asked about; other files above 999999 bytes need a Yes to continue.
            if ((extension != ".txt" && extension != ".cs" && extension != ".cpp" && extension != ".vb") && fileSize > 999999)
            {
                DialogResult dr = MessageBox.Show("The files size are big. It may need long time. Do you really want to compare?", "", MessageBoxButtons.YesNo);
                if (dr == DialogResult.No)
                {
                    return;
                }
            }
            Cursor.Current = Cursors.WaitCursor;
            // The combo index is the comparison mode for both files. A null lines0 on either side
            // ends the compare before any row list is rebuilt.
            vFile1 = new VirtualFile(leftPath, toolStripComboBox1.SelectedIndex);
            vFile2 = new VirtualFile(rightPath, toolStripComboBox1.SelectedIndex);
            if (vFile1.lines0 == null || vFile2.lines0 == null)
            {
                return;
            }

            int iScanRange = 120;
            if (vFile1.lines.Length + vFile2.lines.Length > 1500) //large file diff
            {
                iScanRange = 10;
            }
            // iTh1 and iTh2 are the last consumed line of each file and start at -1; each pass
            // looks at the next pair, iTh1Next and iTh2Next.
            int mode = 0;
            int iTh1 = -1;
            int iTh2 = -1;
            while (true)
            {
                int iTh1Next = iTh1 + 1;
                int iTh2Next = iTh2 + 1;
                string str1 = vFile1.getLine(iTh1Next);
                string str2 = vFile2.getLine(iTh2Next);

                // When one file runs out, every remaining line of the other is marked 2, present
                // on that side only.
                if (!vFile1.indexOk(iTh1Next) && vFile2.indexOk(iTh2Next))
                {
                    for (int ind = iTh2Next; ind < vFile2.lines.Length; ind++)
                    {
                        vFile2.diffInfo[ind] = 2;
                    }
                    break;
                }
                if (!vFile2.indexOk(iTh2Next) && vFile1.indexOk(iTh1Next))
                {
                    for (int ind = iTh1Next; ind < vFile1.lines.Length; ind++)
                    {
                        vFile1.diffInfo[ind] = 2;
                    }
                    break;
                }
                if (!vFile1.indexOk(iTh1Next) && !vFile2.indexOk(iTh2Next))  //very thing is arleady done
                {
                    break;
                }

                // Equal lines keep diffInfo 0, and both cursors advance one line.
                if (str1 == str2)
                {
                    iTh1 = iTh1Next;
                    iTh2 = iTh2Next;
                    mode = 0;
                }
                else if (str1 != str2)
                {
                    // Lines judged similar by getSimilarity2 are paired as changed (1) on both
                    // sides instead of being treated as an insertion.
                    if (vFile1.getSimilarity2(str1, str2))
                    {
                        iTh1 = iTh1Next;
                        iTh2 = iTh2Next;

                        vFile1.diffInfo[iTh1Next] = 1;
                        vFile2.diffInfo[iTh2Next] = 1;
                    }
                    else
                    {
                        iScanRange = 39000; // to find union points
                        bool noLine2 = false;
                        bool noLine3 = false;
                        // Looks ahead in each file for the other side's current line, also passing
                        // the two lines after it. iTh1 becomes the left position of str2 and iTh2
                        // the right position of str1, or -1 when not found.
                        iTh1 = vFile1.lookNextSameLineAll(iTh1Next, iScanRange, str2, vFile2.getLine(iTh2Next + 1), vFile2.getLine(iTh2Next + 2), ref noLine2, ref noLine3);
                        iTh2 = vFile2.lookNextSameLineAll(iTh2Next, iScanRange, str1, vFile1.getLine(iTh1Next + 1), vFile1.getLine(iTh1Next + 2), ref noLine2, ref noLine3);

                        // A candidate alignment is confirmed by checking up to six following
                        // lines, and a missing line fails the check. sameTh1 tests whether str1
                        // found at iTh2 keeps matching, comparing left lines after iTh1Next with
                        // right lines after iTh2. sameTh2 makes the same test for str2 found at
                        // iTh1.
                        int sameCheckLength = 5;
                        if (iTh1 >= 0 && iTh2 >= 0)
                        {
                            int i = 1;
                            string line2add1strTh1;
                            bool sameTh1;
                            bool sameTh2;
                            while (true)
                            {
                                line2add1strTh1 = vFile1.getLine(iTh1Next + i);
                                sameTh1 = (line2add1strTh1 == vFile2.getLine(iTh2 + i) && line2add1strTh1 != null);
                                line2add1strTh1 = vFile2.getLine(iTh2Next + i);
                                sameTh2 = (line2add1strTh1 == vFile1.getLine(iTh1 + i) && line2add1strTh1 != null);
                                if (!sameTh2 || !sameTh1 || i > sameCheckLength)
                                {
                                    break;
                                }
                                i++;
                            }

                            // Both alignments held equally, or both failed at the same offset, so
                            // the shorter jump wins. Example: str2 found 3 lines ahead on the left
                            // and str1 found 8 ahead on the right gives 3 <= 8. The skipped left
                            // lines become left-only, and right line iTh2Next pairs with left line
                            // iTh1.
                            if (sameTh2 == sameTh1)
                            {
                                if (iTh1 - iTh1Next <= iTh2 - iTh2Next)
                                {
                                    // A jump over more than five lines goes through ifJumpTooLong
                                    // first. When it finds a closer alignment, it has already
                                    // paired the current lines as changed and moved the cursors,
                                    // so the loop continues from there.
                                    if (iTh1 - iTh1Next > sameCheckLength)
                                    {
                                        if (ifJumpTooLong(iTh2Next, iTh1Next, ref iTh2, ref iTh1, vFile2, vFile1, iTh1 - iTh1Next, noLine2, noLine3))
                                        {
                                            continue;
                                        }
                                    }
                                    // Setting iTh2 to iTh2Next pairs right line str2 with its
                                    // equal left line at iTh1, leaving both marked 0.
                                    iTh2 = iTh2Next;

                                    for (int ind = iTh1Next; ind < iTh1; ind++)
                                    {
                                        vFile1.diffInfo[ind] = 2;
                                    }
                                    // back compares the last skipped left lines with the right
                                    // lines just before the current one. Any that equal a right
                                    // line earlier paired as changed become matches, which moves
                                    // the extra block upward.
                                    back(0, iTh1 - 1, iTh2Next - 1, vFile1, vFile2);
                                }
                                else
                                {
                                    if (iTh2 - iTh2Next > sameCheckLength)
                                    {
                                        if (ifJumpTooLong(iTh1Next, iTh2Next, ref iTh1, ref iTh2, vFile1, vFile2, iTh2 - iTh2Next, noLine2, noLine3))
                                        {
                                            continue;
                                        }
                                    }
                                    iTh1 = iTh1Next;
                                    for (int ind = iTh2Next; ind < iTh2; ind++)
                                    {
                                        vFile2.diffInfo[ind] = 2;
                                    }
                                    back(0, iTh2 - 1, iTh1Next - 1, vFile2, vFile1);
                                }
                            }
                            else if (sameTh1)
                            {
                                // Only str1's position in the right file was confirmed, so the
                                // right lines before it become right-only, whichever jump is
                                // shorter.
                                if (iTh2 - iTh2Next > sameCheckLength)
                                {
                                    if (ifJumpTooLong(iTh1Next, iTh2Next, ref iTh1, ref iTh2, vFile1, vFile2, iTh2 - iTh2Next, noLine2, noLine3))
                                    {
                                        continue;
                                    }
                                }
                                iTh1 = iTh1Next;
                                for (int ind = iTh2Next; ind < iTh2; ind++)
                                {
                                    vFile2.diffInfo[ind] = 2;
                                }
                                back(0, iTh2 - 1, iTh1Next - 1, vFile2, vFile1);
                            }
                            else if (sameTh2)
                            {
                                // Only str2's position in the left file was confirmed, so the left
                                // lines before it become left-only.
                                if (iTh1 - iTh1Next > sameCheckLength)
                                {
                                    if (ifJumpTooLong(iTh2Next, iTh1Next, ref iTh2, ref iTh1, vFile2, vFile1, iTh1 - iTh1Next, noLine2, noLine3))
                                    {
                                        continue;
                                    }
                                }
                                iTh2 = iTh2Next;
                                for (int ind = iTh1Next; ind < iTh1; ind++)
                                {
                                    vFile1.diffInfo[ind] = 2;
                                }
                                back(0, iTh1 - 1, iTh2Next - 1, vFile1, vFile2);
                            }
                            mode = 0;
                        }
                        else if (iTh1 == -1 && iTh2 == -1)   // not find the same line
                        {
                            // Neither current line occurs ahead in the other file, so they are
                            // paired as changed and both cursors advance.
                            vFile1.diffInfo[iTh1Next] = 1;
                            vFile2.diffInfo[iTh2Next] = 1;
                            iTh1 = iTh1Next;
                            iTh2 = iTh2Next;
                            mode++;
                        }
                        else if (iTh1 == -1)// find the same line [string.Empty]
                        {
                            // Only str1 was found ahead on the right. The right lines up to it
                            // become right-only, and str1 pairs with its equal at iTh2.
                            if (iTh2 - iTh2Next > sameCheckLength)
                            {
                                if (ifJumpTooLong(iTh1Next, iTh2Next, ref iTh1, ref iTh2, vFile1, vFile2, iTh2 - iTh2Next, noLine2, noLine3))
                                {
                                    continue;
                                }
                            }
                            for (int ind = iTh2Next; ind < iTh2; ind++)
                            {
                                vFile2.diffInfo[ind] = 2;
                            }
                            back(0, iTh2 - 1, iTh1Next - 1, vFile2, vFile1);
                            iTh1 = iTh1Next;
                            mode = 0;
                        }
                        else if (iTh2 == -1)// find the same line [string.Empty]
                        {
                            // Only str2 was found ahead on the left. The left lines up to it
                            // become left-only, and str2 pairs with its equal at iTh1.
                            if (iTh1 - iTh1Next > sameCheckLength)
                            {
                                if (ifJumpTooLong(iTh2Next, iTh1Next, ref iTh2, ref iTh1, vFile2, vFile1, iTh1 - iTh1Next, noLine2, noLine3))
                                {
                                    continue;
                                }
                            }
                            for (int ind = iTh1Next; ind < iTh1; ind++)
                            {
                                vFile1.diffInfo[ind] = 2;
                            }
                            back(0, iTh1 - 1, iTh2Next - 1, vFile1, vFile2);
                            iTh2 = iTh2Next;
                            mode = 0;
                        }
                        else
                        {
                            break;
                        }
                    }
                }
            }

            // Merge phase: both diffInfo arrays are walked together, emitting one display row per
            // step. A line marked 2 on either side gets a row with a gap (-1, info 3) opposite,
            // and left-only lines go first when both sides have one pending. Rows with 0 or 1 on
            // both sides consume one line from each file.
            linesIndex1.Clear();
            linesIndex2.Clear();
            infor1.Clear();
            infor2.Clear();
            heads.Clear();
            tails.Clear();
            markRows1.Clear();
            currentShearchLoc = -1;

            int tempInfo1;
            int tempInfo2;

            int preTempInfo1 = 0;
            int preTempInfo2 = 0;

            // Line cursors into the two diffInfo arrays. A cursor past its array reads as 9, which
            // matches no branch below.
            int iCharcter1 = 0;
            int iCharcter2 = 0;
            
            while (true)
            {
                bool moveNext1 = false;
                bool moveNext2 = false;
                if (iCharcter1 < vFile1.diffInfo.Length)
                {
                    tempInfo1 = vFile1.diffInfo[iCharcter1];
                }
                else
                {
                    tempInfo1 = 9; //empty
                }

                if (iCharcter2 < vFile2.diffInfo.Length)
                {
                    tempInfo2 = vFile2.diffInfo[iCharcter2];
                }
                else
                {
                    tempInfo2 = 9; //empty
                }

                // A block head is recorded only when the previous row was a match (0). A run of
                // left-only, right-only and changed rows therefore forms a single block.
                if (tempInfo1 == 2)
                {
                    linesIndex1.Add(iCharcter1);
                    linesIndex2.Add(-1);
                    infor1.Add(2);
                    infor2.Add(3);
                    moveNext1 = true;
                    if (preTempInfo1 == 0)
                    {
                        heads.Add(linesIndex1.Count - 1);
                    }
                }
                else if (tempInfo2 == 2)
                {
                    linesIndex2.Add(iCharcter2);
                    linesIndex1.Add(-1);
                    infor1.Add(3);
                    infor2.Add(2);
                    moveNext2 = true;
                    if (preTempInfo2 == 0)
                    {
                        heads.Add(linesIndex1.Count - 1);
                    }
                }
                else if (tempInfo1 == 0 && tempInfo2 == 0)
                {
                    linesIndex1.Add(iCharcter1);
                    linesIndex2.Add(iCharcter2);
                    infor1.Add(0);
                    infor2.Add(0);
                    moveNext1 = true;
                    moveNext2 = true;
                    // The first matching row after a block closes it; the tail is the row before
                    // this one, hence Count - 1 - 1.
                    if (preTempInfo1 != 0)
                    {
                        tails.Add(linesIndex1.Count - 1 - 1);
                    }
                }
                else if (tempInfo1 == 1 && tempInfo2 == 1)
                {
                    linesIndex1.Add(iCharcter1);
                    linesIndex2.Add(iCharcter2);
                    infor1.Add(1);
                    infor2.Add(1);
                    moveNext1 = true;
                    moveNext2 = true;
                    if (preTempInfo1 == 0)
                    {
                        heads.Add(linesIndex1.Count - 1);
                    }
                }

                // The merge stops once both cursors are past their arrays. Otherwise the last row
                // added becomes the previous state for the head and tail checks.
                if (iCharcter1 >= vFile1.diffInfo.Length && iCharcter2 >= vFile2.diffInfo.Length)
                {
                    break;
                }
                else
                {
                    preTempInfo1 = infor1[infor1.Count - 1];
                    preTempInfo2 = infor2[infor2.Count - 1];
                }
                if (moveNext1)
                {
                    iCharcter1++;
                }
                if (moveNext2)
                {
                    iCharcter2++;
                }
            }

            // A block that runs to the last row gets its tail here, because no following match row
            // closed it.
            if (preTempInfo1 != 0)
            {
                tails.Add(linesIndex1.Count - 1);
            }

            fileLeftChanged = false;
            fileRightChanged = false;

            changedVirtualLinesLeft.Clear();
            changedVirtualLinesRight.Clear();
            selectedLines.Clear();
            toolStripButtonSave.Enabled = false;

            maxLenthStr = "";
            // The label shows 0 over the block count until calculateMarkRows sets the current
            // block.
            toolStripLabelDiffNo.Text = "0/" + heads.Count.ToString();
            // One scroll unit per display row.
            vScrollBar1.Maximum = linesIndex1.Count;

            keepedDiffInfo4StringCompareLeft.Clear();
            keepedDiffInfo4StringCompareRight.Clear();
            keepedMapLeft.Clear();
            keepedMapRight.Clear();
            errorLinesLeft.Clear();
            errorLinesRight.Clear();
            // Fresh canvases for both sides: pictureBoxPaintHelper draws into these, and
            // RefreshTwoSides assigns them to the picture boxes.
            mapLeft = new Bitmap(pictureBoxLeft.Width, pictureBoxLeft.Height);
            mapRight = new Bitmap(pictureBoxRight.Width, pictureBoxRight.Height);

            // Passing false forces the repaint even when the row equals the last scroll value.
            scrollHelp(rememberVscrollLoc, false);

            DateTime t2 = DateTime.Now;
            TimeSpan tt = t2 - t1;
            // The elapsed compare time in seconds goes to the console.
            Console.WriteLine("^^^^^ " + tt.TotalSeconds);

            if (!leftTextChangedEventSet)
            {
                this.toolStripTextBoxSource.TextChanged += new System.EventHandler(this.toolStripTextBoxSource_TextChanged);
                leftTextChangedEventSet = true;
            }
            if (!rightTextChangedEventSet)
            {
                this.toolStripTextBoxDest.TextChanged += new System.EventHandler(this.toolStripTextBoxDest_TextChanged);
                rightTextChangedEventSet = true;
            }

            // The status labels show each file's line count taken from lines0.
            toolStripStatusLabel1.Text = "Left file Length: " + vFile1.lines0.Length.ToString();
            toolStripStatusLabel2.Text = "Right file Length: " + vFile2.lines0.Length.ToString();
        }

        /// <summary>
        /// Walks upward from backStart, the last line of a block just marked extra in
        /// vfileJustJumped, and from backStart2, the line before the current one in vfile2. While
        /// the two lines are equal and the vfile2 line was paired as changed, both become matches,
        /// with one recursion per line. cumBacks counts the recovered lines. If any were recovered,
        /// lines of vfileJustJumped from the first unrecovered line upward are marked extra. This
        /// stops when the line decrease_the_start rows further up is a match or above the first
        /// line, where decrease_the_start counts the vfile2 lines still marked changed above the
        /// recovered run.
        /// </summary>
        private void back(int cumBacks, int backStart, int backStart2, VirtualFile vfileJustJumped, VirtualFile vfile2)
        {
            // Each recovered line costs one level of recursion, so the call depth equals the
            // number of lines turned back into matches.
            if (backStart > -1 && backStart2 > -1
                && vfileJustJumped.getLine(backStart) == vfile2.getLine(backStart2)
                && vfile2.diffInfo[backStart2] == 1)
            {
                vfileJustJumped.diffInfo[backStart] = 0;
                vfile2.diffInfo[backStart2] = 0;
                cumBacks++;
                back(cumBacks, backStart - 1, backStart2 - 1, vfileJustJumped, vfile2);
            }
            else
            {
                // Nothing was recovered, so diffInfo stays as the caller set it.
                if (cumBacks == 0)
                {
                    return;
                }
                // go back to where the nearest backStart that it's orignal pair is not next line.
                int bacl2 = backStart2;
                // decrease_the_start counts the vfile2 lines directly above the recovered run that
                // are still paired as changed. Example: if two are, each step below tests the
                // vfileJustJumped line two rows above the one it marks 2.
                int decrease_the_start = 0; ;
                while (true)
                {
                    if (bacl2 > -1 && vfile2.diffInfo[bacl2] == 1)
                    {
                        bacl2--;
                        decrease_the_start++;
                    }
                    else
                    {
                        break;
                    }
                }

                // The bound is only a limit; the loop ends at the first match it meets, or where
                // that line would be above the file's first line.
                for (int ind = 0; ind <= 9999999; ind++)
                {
                    if (backStart - ind - decrease_the_start < 0 || vfileJustJumped.diffInfo[backStart - ind - decrease_the_start] == 0)
                    {
                        return;
                    }
                    else
                    {
                        vfileJustJumped.diffInfo[backStart - ind] = 2;
                    }
                }
            }
        }

        /// <summary>
        /// Called before accepting a jump of diff lines over vfile2. For each next line of vfile2
        /// after linemark2, it looks for an equal vfile1 line after linemark1, within the rest of a
        /// window of at most 2000 lines. If such a pair keeps matching while the long-jump
        /// alignment at loc1 and loc2 does not, it pairs linemark1 with linemark2 as changed, moves
        /// loc1 and loc2 to them and returns true. Otherwise it returns false.
        /// </summary>
        private bool ifJumpTooLong(int linemark1, int linemark2, ref int loc1, ref int loc2, VirtualFile vfile1, VirtualFile vfile2, int diff, bool noline2, bool noline3)
        {
            int searchLength = diff;
            int linemarkFile1 = -1, linemarkFile2 = -1;
            bool changed = false;
            searchLength = Math.Min(searchLength, 2000);
            // ind starts at 1, so the current vfile2 line itself is never searched, and the search
            // window shrinks by one as ind grows.
            for (int ind = 1; ind < searchLength; ind++)
            {
                if (vfile2.getLine(linemark2 + ind) == null)
                {
                    break;
                }

                // linemarkFile1 is linemark1 + 1 on every pass, so the marking loop below always
                // covers exactly one pair.
                linemarkFile1 = linemark1 + 1;
                linemarkFile2 = vfile1.lookNextSameLine(linemarkFile1, searchLength - ind, vfile2.getLine(linemark2 + ind));

                if (linemarkFile2 > -1)
                {
                    string line2add1strTh1;
                    bool sameTh1;
                    bool sameTh2;
                    int i = 1;
                    while (true)
                    {
                        line2add1strTh1 = vfile1.getLine(linemarkFile2 + i);
                        sameTh1 = (line2add1strTh1 == vfile2.getLine(linemark2 + ind + i) && line2add1strTh1 != null);
                        line2add1strTh1 = vfile2.getLine(loc2 + i);
                        sameTh2 = (line2add1strTh1 == vfile1.getLine(linemark1 + i) && line2add1strTh1 != null);
                        // The check covers up to 59 following lines and stops early at the first
                        // mismatch or missing line on either alignment.
                        if (!sameTh2 || !sameTh1 || i > 58)
                        {
                            break;
                        }
                        i++;
                    }
                    // When both alignments hold, the search goes on to the next candidate, and a
                    // later candidate can still make the result true.
                    if (sameTh1 && sameTh2)
                    {
                        changed = false;
                    }
                    else if (sameTh1)
                    {
                        changed = true;
                        break;
                    }
                    else
                    {
                        changed = false;
                    }
                }
            }
            if (changed)
            {
                for (int ind = linemark1; ind < linemarkFile1; ind++)
                {
                    vfile1.diffInfo[ind] = 1;
                    vfile2.diffInfo[linemark2 + ind - linemark1] = 1;
                }
                loc1 = linemarkFile1 - 1;
                loc2 = linemark2 + linemarkFile1 - linemark1 - 1;
            }
            return changed;
        }

        private void diFillGrid1()
        {
        }
        private void diFillGrid2()
        {
        }

        private void ThreadPro(System.Windows.Forms.DataGridView gr)
        {
        }

        private void fillDataGridView(DataGridView dataGridView)
        {
        }

        private Color getColor()
        {
            iColor++;
            return Color.FromArgb(255, 255, iColor % 2);
        }

        /// <summary>
        /// Jumps to the next difference block. If the current block is on screen, it advances
        /// first, wrapping past the last block to 0; otherwise it scrolls to the current block
        /// itself. The view starts one row above the block's head.
        /// </summary>
        private void toolStripButtonPostChange_Click(object sender, EventArgs e)
        {
            if (heads.Count == 0)
            {
                return;
            }
            if (beginScrollLoc <= tails[currentShearchLoc] && endScrollLoc > heads[currentShearchLoc])
            {
                currentShearchLoc++;
            }
            if (currentShearchLoc > heads.Count - 1)
            {
                currentShearchLoc = 0;
            }

            vScrollBar1.Value = Math.Max(heads[currentShearchLoc] - 1, 0);
            newVScrollValue = vScrollBar1.Value;

            scrollHelp(vScrollBar1.Value, true);
        }

        /// <summary>
        /// Backward version of the next-block button, wrapping from the first block to the last.
        /// </summary>
        private void toolStripButtonPreChange_Click(object sender, EventArgs e)
        {
            if (heads.Count == 0)
            {
                return;
            }
            if (beginScrollLoc <= tails[currentShearchLoc] && endScrollLoc > heads[currentShearchLoc])
            {
                currentShearchLoc--;
            }
            if (currentShearchLoc < 0)
            {
                currentShearchLoc = heads.Count - 1;
            }

            vScrollBar1.Value = Math.Max(heads[currentShearchLoc] - 1, 0);
            newVScrollValue = vScrollBar1.Value;

            scrollHelp(vScrollBar1.Value, true);
        }

        /// <summary>
        /// Re-applies the layout last chosen in the drop-down: equal halves, a 10-pixel left side,
        /// or a left side filling all but 40 pixels of the panel.
        /// </summary>
        private void toolStripSplitButton1_ButtonClick(object sender, EventArgs e)
        {
            if (toolStripSplitButton1.DefaultItem.Equals(centerToolStripMenuItem))
            {
                pictureBoxLeft.Width = (panel1.Width - vScrollBar1.Width) / 2;
            }
            else
            if (toolStripSplitButton1.DefaultItem.Equals(leftToolStripMenuItem))
            {
                pictureBoxLeft.Width = 10;
            }
            else
            if (toolStripSplitButton1.DefaultItem.Equals(rightToolStripMenuItem))
            {
                pictureBoxLeft.Width = panel1.Width - 40;
            }
        }

        /// <summary>
        /// Choosing a layout also makes it the split button's default item and icon, so a later
        /// click on the button repeats it.
        /// </summary>
        private void centerToolStripMenuItem_Click(object sender, EventArgs e)
        {
            toolStripSplitButton1.DefaultItem = centerToolStripMenuItem;
            toolStripSplitButton1.Image = centerToolStripMenuItem.Image;
            pictureBoxLeft.Width = (panel1.Width - vScrollBar1.Width) / 2;
        }

        private void leftToolStripMenuItem_Click(object sender, EventArgs e)
        {
            toolStripSplitButton1.DefaultItem = leftToolStripMenuItem;
            toolStripSplitButton1.Image = leftToolStripMenuItem.Image;
            pictureBoxLeft.Width = 10;
        }

        private void rightToolStripMenuItem_Click(object sender, EventArgs e)
        {
            toolStripSplitButton1.DefaultItem = rightToolStripMenuItem;
            toolStripSplitButton1.Image = rightToolStripMenuItem.Image;
            pictureBoxLeft.Width = panel1.Width - 40;
        }

        private void dataGridView_MouseMove(object sender, MouseEventArgs e)
        {
        }

        /// <summary>
        /// Marks in diffInf1 how each character of str1 relates to str2: 0 matched, 1 replaced by a
        /// different character, 2 present only in str1. Characters found only in str2 are skipped
        /// without a mark, and diffInf2 is not written. in1 and in2 walk the two strings; on a
        /// mismatch, the next one or two characters of each string are looked up in the other to
        /// decide which side to skip.
        /// </summary>
        private void stringCompare(string str1, string str2, int[] diffInf1, int[] diffInf2)
        {
            int in1 = 0;
            int in2 = 0;
            int skipLength = 1;
            while (true)
            {
                if (in1 >= str1.Length)
                {
                    break;
                }
                else if (in2 >= str2.Length)
                {
                    for (int i = in1; i < str1.Length; i++)
                    {
                        diffInf1[i] = 2;
                    }
                    break;
                }
                else if (str1[in1] == str2[in2])
                {
                    in1++;
                    in2++;
                }
                else if (str1[in1] != str2[in2])
                {
                    /// leap to find the same part                    
                    if (str2.Length > (in2 + 1))
                    {
                        skipLength = 2;
                    }
                    else
                    {
                        skipLength = 1;
                    }
                    // Example: for abXcd against abcd, the mismatch is at in1 = in2 = 2. cd is
                    // found in str1 at 3, while Xc is not in str2, so X is marked 2 and in1 moves
                    // to 3; after that c and d match.
                    int side2Pos = str1.IndexOf(str2.Substring(in2, skipLength), in1);

                    if (str1.Length > (in1 + 1))
                    {
                        skipLength = 2;
                    }
                    else
                    {
                        skipLength = 1;
                    }
                    int side1Pos = str2.IndexOf(str1.Substring(in1, skipLength), in2);

                    // A probe found at the very cursor counts as aligned, and both cursors step
                    // on.
                    if (side2Pos == in1 || side1Pos == in2)
                    {
                        in1++;
                        in2++;
                        continue;
                    }
                    else if ((side2Pos == -1) && (side1Pos == -1))
                    {
                        /// 2 diffrent
                        diffInf1[in1] = 1;
                        // Example: for abc against aXc, neither bc nor Xc is found, so b is marked
                        // 1, and then c matches.
                        in1++;
                        in2++;
                        continue;
                    }
                    else if (side2Pos == -1 && side1Pos > -1)
                    {
                        /// side 2 is nothing
                        in2 = side1Pos;
                        // The characters of str2 before side1Pos have no counterpart in str1;
                        // skipping them marks nothing, since only str1 is marked.
                        continue;
                    }
                    else if (side1Pos == -1 && side2Pos > -1)
                    {
                        /// side 1 is nothing
                        for (int i = in1; i < side2Pos; i++)
                        {
                            diffInf1[i] = 2;
                        }
                        in1 = side2Pos;
                        continue;
                    }
                    else if (side1Pos > -1 && side2Pos > -1)
                    {
                        // Both probes were found, so longer prefixes from each cursor are tried,
                        // one character more per pass. When str2's prefix is no longer found in
                        // str1, str2 skips ahead to side1Pos. When str1's prefix is no longer
                        // found, str1's characters up to side2Pos are marked 2. If both fail
                        // together or the strings run out, the shorter gap is skipped, with ties
                        // marking str1.
                        int scopeStr2 = 1;
                        do
                        {
                            int side2PosTest1 = str1.IndexOf(str2.Substring(in2, scopeStr2), side2Pos);
                            int side1PosTest1 = str2.IndexOf(str1.Substring(in1, scopeStr2), side1Pos);
                            if (side2PosTest1 == -1 && side1PosTest1 == -1)
                            {
                                if ((side2Pos - in1) <= (side1Pos - in2))
                                {
                                    for (int j = in1; j < side2Pos; j++)
                                    {
                                        diffInf1[j] = 2;
                                    }
                                    in1 = side2Pos;
                                    break;   // continue the character to character detect. go back to look for, new element of while(true) loop
                                }
                                else
                                {
                                    in2 = side1Pos;
                                    break;
                                }
                            }
                            else if (side2PosTest1 == -1)
                            {
                                in2 = side1Pos;
                                break;
                            }
                            else if (side1PosTest1 == -1)
                            {
                                for (int j = in1; j < side2Pos; j++)
                                {
                                    diffInf1[j] = 2;
                                }
                                in1 = side2Pos;
                                break;   // continue the character to character detect. go back to look for, new element of while(true) loop
                            }

                            scopeStr2++;
                        } while (in2 + scopeStr2 - 1 < str2.Length && in1 + scopeStr2 - 1 < str1.Length);

                        // This step also runs after a break above. There, the cursor just moved
                        // makes one gap zero, so the step leaves in1 and in2 as they are.
                        if ((side2Pos - in1) <= (side1Pos - in2))
                        {
                            for (int j = in1; j < side2Pos; j++)
                            {
                                diffInf1[j] = 2;
                            }
                            in1 = side2Pos;
                        }
                        else
                        {
                            in2 = side1Pos;
                        }
                    }
                }
            } // while (true)
        }

        /// <summary>
        /// Renders str1 one character at a time into a row bitmap, each character at the X where
        /// the first i characters end, so marked characters can use their own font and color.
        /// diffInf1 must be as long as str1. A 0 draws black in rowFont, while 1 and 2 draw
        /// DodgerBlue underlined. The bitmap is 20 pixels wider than mapWidth, and only mapWidth is
        /// filled with BackColor.
        /// </summary>
        private Bitmap drawStringsCompare(int mapWidth, Brush BackColor, string str1, int[] diffInf1)
        {
            Bitmap mapLeft = new Bitmap(mapWidth + 20, lineHeight);
            Graphics gMapLeft = Graphics.FromImage(mapLeft);
            gMapLeft.FillRectangle(BackColor, 0, 0, mapWidth, lineHeight);

            int newWidth = 0;

            // One character range is reused, with its Length changed for each character.
            CharacterRange[] characterRanges = new CharacterRange[1];  
            characterRanges[0].First = 0;

            for (int i = 0; ; i++)
            {
                int tempInfo1;
                if (i < diffInf1.Length)
                {
                    tempInfo1 = diffInf1[i];
                    // A range of length i from 0 measures the first i characters, which gives the
                    // X of character i; for i = 0 that width is 0. The layout box is the previous
                    // width plus 50 pixels.
                    characterRanges[0].Length = i;
                    format.SetMeasurableCharacterRanges(characterRanges);
                    Region[] stringRegions = gMapLeft.MeasureCharacterRanges(str1.Substring(0, i + 1), rowFont,
                        new Rectangle(0, 0, newWidth + 50, lineHeight), format);
                    newWidth = (int)(stringRegions[0].GetBounds(gMapLeft).Width);
                }
                else
                {
                    tempInfo1 = 9;
                }

                if (tempInfo1 == 0)
                {
                    sBrush4Map.Color = Color.Black;
                    gMapLeft.DrawString(str1[i].ToString(), rowFont, sBrush4Map, newWidth, 0);
                }
                else if (tempInfo1 == 2)
                {
                    sBrush4Map.Color = Color.DodgerBlue;
                    gMapLeft.DrawString(str1[i].ToString(), rowFont4Diff, sBrush4Map, newWidth, 0);
                }
                else if (tempInfo1 == 1)
                {
                    sBrush4Map.Color = Color.DodgerBlue;
                    gMapLeft.DrawString(str1[i].ToString(), rowFont4Diff, sBrush4Map, newWidth, 0);
                }
                // The pass with i equal to str1.Length draws nothing and ends the loop.
                if (i >= str1.Length)
                {
                    break;
                }
            }
            gMapLeft.Dispose();
            return mapLeft;
        }

        private void pictureBox_Paint(object sender, PaintEventArgs e)
        {
        }

        /// <summary>
        /// Redraws the visible rows of one side into its bitmap, mapLeft or mapRight; callers then
        /// assign the bitmap and refresh the box. Both sides share this code by swapping which row
        /// list, info list, copy lists, caches and file lines count as this side and which as the
        /// other. Each row gets its text and line number, a background by state, its text or cached
        /// highlighted bitmap, then the gutter, copy icon, selection and current-block mark.
        /// </summary>
        private void pictureBoxPaintHelper(PictureBox pictureBox)
        {
            List<int> linesIndex11, linesIndex22;
            List<int> infor11;
            String[] lines0, lines1;
            List<int> selectedChangedVirtualLines, otherSelecteddVirtualLines;
            Dictionary<int, object> dict;
            Dictionary<int, Bitmap> keepedMap;
            List<int> errorL;
            if (vFile1 == null || vFile2 == null)
            {
                return;
            }

            Bitmap map;
            Graphics m = null;
            if (pictureBox.Equals(pictureBoxLeft))
            {
                linesIndex11 = linesIndex1;
                linesIndex22 = linesIndex2;
                infor11 = infor1;
                lines0 = vFile1.lines0;
                lines1 = vFile2.lines0;
                selectedChangedVirtualLines = changedVirtualLinesLeft;
                otherSelecteddVirtualLines = changedVirtualLinesRight;
                dict = keepedDiffInfo4StringCompareLeft;
                keepedMap = keepedMapLeft;
                errorL = errorLinesLeft;

                map = mapLeft;
            }
            else
            {
                linesIndex11 = linesIndex2;
                linesIndex22 = linesIndex1;
                infor11 = infor2;
                lines0 = vFile2.lines0;
                lines1 = vFile1.lines0;
                selectedChangedVirtualLines = changedVirtualLinesRight;
                otherSelecteddVirtualLines = changedVirtualLinesLeft;
                dict = keepedDiffInfo4StringCompareRight;
                keepedMap = keepedMapRight;
                errorL = errorLinesRight;

                map = mapRight;
            }

            m = Graphics.FromImage(map);

            m.Clear(Color.White);
            // Row height follows the font, so the scroll range and the mouse hit test use the same
            // value as the drawing.
            lineHeight = (int)rowFont.GetHeight(m) + 2;

            int outPutRow = 0;
            int realLineNo = 0;
            int displayLineNo = 0;

            // The first line number shown is one more than the highest file line before the view;
            // gaps hold -1 and never win the Max. Example: rows 0 to 4 mapping to 0, 1, -1, 2, 3
            // give 4 when the view starts at row 5.
            if (beginScrollLoc > 0)
            {
                displayLineNo = linesIndex11.GetRange(0, beginScrollLoc).Max() + 1;
            }
            if (displayLineNo == -1)
            {
                displayLineNo = 0;
            }
            // Rows above the view that were a gap on this side but received a copied line add one
            // to the numbering.
            foreach (int curIndx in selectedChangedVirtualLines)
            {
                if (curIndx < beginScrollLoc)
                {
                    if (infor11[curIndx] == 3)
                    {
                        displayLineNo++;
                    }
                }
            }

            for (int i = beginScrollLoc; i < endScrollLoc; i++)
            {
                if (i % 2 == 0)
                {
                    sBrush4LineBackGround.Color = Color.WhiteSmoke;
                }
                else
                {
                    sBrush4LineBackGround.Color = Color.White;
                }

                realLineNo = linesIndex11[i];
                string strDisplay = "";
                string lineNoStrDisplay = "";
                bool loadFromSelected = false;
                bool loadFromOtherSelected = false;
                if (selectedChangedVirtualLines.Contains(i)) //file changed by user
                {
                    loadFromSelected = true;
                    // For a row copied into this side, the other file's line is shown. A row whose
                    // line existed only here (info 2) shows nothing, since copying the opposite
                    // gap over it removes it.
                    if (infor11[i] != 2)
                    {
                        displayLineNo++;
                        lineNoStrDisplay = displayLineNo.ToString();
                        strDisplay = lines1[linesIndex22[i]];
                    }
                    else
                    {
                        strDisplay = ""; // null
                        lineNoStrDisplay = "";
                    }
                }
                // This side's line was copied to the other side; it still shows here, except on a
                // gap row.
                if (otherSelecteddVirtualLines.Contains(i))
                {
                    loadFromOtherSelected = true;
                    if (infor11[i] != 3)
                    {
                        displayLineNo++;
                        lineNoStrDisplay = displayLineNo.ToString();
                        strDisplay = lines0[realLineNo];
                    }
                    else
                    {
                        strDisplay = ""; // null
                        lineNoStrDisplay = "";
                    }
                }

                if (realLineNo != -1 && loadFromSelected == false && loadFromOtherSelected == false)
                {
                    displayLineNo++;
                    lineNoStrDisplay = displayLineNo.ToString();
                    strDisplay = lines0[realLineNo];
                    // Changed rows are yellow and this-side-only rows salmon, each in two shades
                    // alternating by row parity.
                    if (infor11[i] == 1)
                    {
                        if (i % 2 == 0)
                        {
                            sBrush4LineBackGround.Color = Color.Yellow;
                        }
                        else
                        {
                            sBrush4LineBackGround.Color = Color.FromArgb(240, 240, 20);
                        }
                    }
                    else if (infor11[i] == 2)
                    {
                        if (i % 2 == 0)
                        {
                            sBrush4LineBackGround.Color = Color.LightSalmon;
                        }
                        else
                        {
                            sBrush4LineBackGround.Color = Color.FromArgb(240, 150, 110);
                        }
                    }
                }
                else if (realLineNo == -1 && loadFromSelected == false && loadFromOtherSelected == false) //to make empty lines color
                {
                    lineNoStrDisplay = "";
                    strDisplay = "";
                    if (i % 2 == 0)
                    {
                        sBrush4LineBackGround.Color = Color.LightBlue;
                    }
                    else
                    {
                        sBrush4LineBackGround.Color = Color.FromArgb(150, 210, 230);
                    }
                }
                // The text background is filled from the gutter edge. The gutter is filled later
                // so that it covers text shifted left by hScrollDelt.
                m.FillRectangle(sBrush4LineBackGround, firstColumnWidth, lineHeight * outPutRow, pictureBox.Width, lineHeight);

                sBrushBlack.Color = Color.Black;
                // Changed rows untouched by a copy are drawn from a per-row bitmap with character
                // highlighting. Both the character diff and the bitmap are built once per row and
                // reused until the next compare.
                if (infor11[i] == 1 && loadFromSelected == false && loadFromOtherSelected == false)
                {
                    string rrString = lines1[linesIndex22[i]];  //the pair str
                    int[] diffInf4 = new int[rrString.Length];  //the pair str diff info

                    if (!dict.ContainsKey(i))
                    {
                        int[] diffInf3 = new int[strDisplay.Length]; //the curret show str diff info                    
                        stringCompare(strDisplay, rrString, diffInf3, diffInf4);
                        dict.Add(i, diffInf3);
                    }

                    ///fill rect and map back ground    
                    if (!keepedMap.ContainsKey(i))
                    {
                        SizeF textSize = m.MeasureString(strDisplay, rowFont);
                        // The cached bitmap keeps the background color chosen for this row; that
                        // color depends only on row parity, so reusing it keeps the same shade.
                        Bitmap mapNew = drawStringsCompare((int)textSize.Width, sBrush4LineBackGround, strDisplay, (int[])dict[i]);
                        keepedMap.Add(i, mapNew);
                        Point locationMap = new Point(firstColumnWidth - hScrollDelt, lineHeight * outPutRow);
                        m.DrawImage(mapNew, locationMap);
                    }
                    else
                    {
                        Point locationMap = new Point(firstColumnWidth - hScrollDelt, lineHeight * outPutRow);
                        m.DrawImage(keepedMap[i], locationMap);
                    }
                }
                else
                {
                    /// when we look at the file1 compare file2, meat an error code, which always happend files changed by user during compare
                    try
                    {
                        if (errorL.Contains(i))
                        {
                            m.DrawString("", rowFont, sBrushBlack, firstColumnWidth - hScrollDelt, lineHeight * outPutRow);
                        }
                        else
                        {
                            m.DrawString(strDisplay, rowFont, sBrushBlack, firstColumnWidth - hScrollDelt, lineHeight * outPutRow);
                        }
                    }
                    catch (System.Exception)
                    {
                        System.Windows.Forms.MessageBox.Show("Warnning: When write line " + (i + 1).ToString() + " there is an error.");
                        errorL.Add(i);
                        m.DrawString("", rowFont, sBrushBlack, firstColumnWidth - hScrollDelt, lineHeight * outPutRow);
                    }
                }
                // maxLenthStr only grows while scrolling and resets on compare, so the horizontal
                // range covers every row seen so far.
                if (strDisplay.Length > maxLenthStr.Length)
                {
                    maxLenthStr = strDisplay;
                }
                if (selectedChangedVirtualLines.Contains(i))
                {
                    m.DrawIcon(fileModifiedIco, pictureBox.Width - 17, lineHeight * outPutRow);
                }
                // The gutter is drawn after the text, then the line number in green italics.
                m.FillRectangle(sBrush4LineBackGround, 0, lineHeight * outPutRow, firstColumnWidth, lineHeight);
                sBrushBlack.Color = Color.Green;
                m.DrawString(lineNoStrDisplay, rowFont4LineNo, sBrushBlack, 0, lineHeight * outPutRow);

                // The selection is a translucent green overlay; rows of the current block get a
                // 4-pixel green bar just left of the text.
                if (selectedLines.Contains(i))
                {
                    sBrush4Line.Color = Color.FromArgb(120, Color.Green);
                    m.FillRectangle(sBrush4Line, firstColumnWidth, lineHeight * outPutRow, pictureBox.Width, lineHeight);
                }
                if (markRows1.Contains(i))
                {
                    sBrush4Line.Color = Color.Green;
                    m.FillRectangle(sBrush4Line, firstColumnWidth - 4, lineHeight * outPutRow, 4, lineHeight);
                }
                outPutRow++;
            }
            // Vertical line separating the gutter from the text.
            m.DrawLine(pen1, firstColumnWidth, 0, firstColumnWidth, linesIndex1.Count * lineHeight);

            // The measured width of the longest text plus 20 pixels becomes the horizontal scroll
            // range; any exception here is ignored.
            try
            {
                SizeF textSize = m.MeasureString(maxLenthStr, rowFont);
                hScrollBar1.Maximum = (int)textSize.Width + 20;
            }
            catch (System.Exception)
            {

            }
            m.Dispose();
        }

        /// <summary>
        /// Draws the overview strip: each difference block is a bar placed by its rows' share of
        /// the strip height, alternating blue and salmon, under a grey window over the visible
        /// rows. Example: a 482-pixel strip and 964 rows give 0.5 pixel per row. A block on rows
        /// 100 to 110 is then a 5-pixel bar at Y 50, and a view starting at row 200 is shaded from
        /// Y 100.
        /// </summary>
        private void panelNarrow_Paint(object sender, PaintEventArgs e)
        {
            // With no rows, there is nothing to scale against.
            if (linesIndex1.Count == 0)
            {
                return;
            }
            double everyLineHeight = (double)panelNarrow.Height / linesIndex1.Count;
            double shadow = everyLineHeight * newVScrollValue;
            double shadow2 = ((double)pictureBoxLeft.Height / (double)lineHeight) * everyLineHeight;
            for (int i = 0; i < heads.Count; i++)
            {
                if (i % 2 == 0)
                {
                    sBrush4Line.Color = Color.SteelBlue;
                }
                else
                {
                    sBrush4Line.Color = Color.Salmon;
                }
                e.Graphics.FillRectangle(sBrush4Line, 2, (float)(heads[i] * everyLineHeight), panelNarrow.Width - 4, Math.Max((float)((tails[i] - heads[i]) * everyLineHeight), 1));
            }
            e.Graphics.FillRectangle(brush4Window, 0, (int)shadow, panelNarrow.Width, Math.Max((int)shadow2, 2));
        }

        /// <summary>
        /// Dragging or clicking the vertical bar goes through the same scrollHelp path as the
        /// wheel.
        /// </summary>
        private void vScrollBar1_Scroll(object sender, ScrollEventArgs e)
        {
            newVScrollValue = e.NewValue;
            scrollHelp(newVScrollValue, true);
        }

        /// <summary>
        /// Events carrying the same value as the last one are ignored; otherwise both sides are
        /// redrawn at the new pixel offset.
        /// </summary>
        private void hScrollBar1_Scroll(object sender, ScrollEventArgs e)
        {
            if (oldHScrollValue == e.NewValue)
            {
                return;
            }
            hScrollDelt = e.NewValue;
            RefreshTwoSides();
            oldHScrollValue=e.NewValue; 
        }

        /// <summary>
        /// Moves the view to a display row. It stores the row in rememberVscrollLoc, sets
        /// beginScrollLoc and endScrollLoc from the picture box height, picks the current block and
        /// repaints both sides. With checkIfSameLoc it does nothing when the row equals the last
        /// one handled. Example: a 482-pixel box with 15-pixel rows shows 32 rows, so row 100 gives
        /// the range 100 to 132, capped at the row count.
        /// </summary>
        private void scrollHelp(int scrollValue, bool checkIfSameLoc)
        {
            if (checkIfSameLoc && oldVScrollValue == scrollValue)
            {
                return;
            }
            oldVScrollValue = scrollValue;

            if (scrollValue > linesIndex1.Count) //file modified on filesystem
            {
                // An out-of-range row is pulled back to ten rows before the end, or to 0.
                scrollValue = Math.Max(linesIndex1.Count - 10, 0);
            }
            rememberVscrollLoc = scrollValue;
            beginScrollLoc = scrollValue;
            endScrollLoc = beginScrollLoc + pictureBoxLeft.Height / lineHeight;
            if (endScrollLoc > linesIndex1.Count)
            {
                endScrollLoc = linesIndex1.Count;
            }

            calculateMarkRows();

            RefreshTwoSides();
        }

        /// <summary>
        /// Repaints both bitmaps, assigns them to the picture boxes, and forces an immediate redraw
        /// of both boxes and the overview strip.
        /// </summary>
        private void RefreshTwoSides()
        {

            pictureBoxPaintHelper(pictureBoxLeft);
            pictureBoxPaintHelper(pictureBoxRight);
            pictureBoxLeft.Image = mapLeft;
            pictureBoxRight.Image = mapRight;

            pictureBoxLeft.Refresh();
            pictureBoxRight.Refresh();
            panelNarrow.Invalidate();
            panelNarrow.Refresh();
        }

        /// <summary>
        /// Finds the current difference block for the view. The first block, in order, with a row
        /// inside the visible range has those rows put in markRows1 and becomes current; only that
        /// block is marked. If no block is visible, the block whose middle is closest to the view's
        /// middle becomes current. The label is then set to position over count.
        /// </summary>
        private void calculateMarkRows()
        {
            int middleLocNow = (beginScrollLoc + endScrollLoc) / 2;
            int detladelt = 99999999;
            int indexofdeltadelt = currentShearchLoc;
            markRows1.Clear();

            for (int i = 0; i < heads.Count; i++)
            {
                for (int j = beginScrollLoc; j < endScrollLoc; j++)
                {
                    if (j >= heads[i] && j <= tails[i])
                    {
                        markRows1.Add(j);
                    }
                }
                if (markRows1.Count > 0)
                {
                    currentShearchLoc = i;
                    toolStripLabelDiffNo.Text = (currentShearchLoc + 1).ToString() + "/" + heads.Count.ToString();
                    break;
                }
                // This is twice the distance between the two middles, which ranks blocks the same
                // way. Example: a view on rows 100 to 132 has middle 116, and a block on rows 150
                // to 160 scores |232 - 310| = 78.
                int middleLocNext = Math.Abs(middleLocNow - heads[i] + middleLocNow - tails[i]);
                if (middleLocNext < detladelt)
                {
                    detladelt = middleLocNext;
                    indexofdeltadelt = i;
                }
            }
            if (markRows1.Count == 0)
            {
                currentShearchLoc = indexofdeltadelt;
                toolStripLabelDiffNo.Text = (currentShearchLoc + 1).ToString() + "/" + heads.Count.ToString();
            }
        }

        /// <summary>
        /// Only width changes resize the left side, which is set to half the panel less half the
        /// overview strip and splitter widths. Example: 1187 pixels with a 10-pixel strip and a
        /// 3-pixel splitter give 593 - 6 = 587.
        /// </summary>
        private void panel1_Resize(object sender, EventArgs e)
        {
            if (prePanel1Width == panel1.Width)
            {
                return;
            }
            pictureBoxLeft.Width = panel1.Width / 2 - (panelNarrow.Width + splitter1.Width) / 2;
            prePanel1Width = panel1.Width;
        }

        private void splitter1_LocationChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Keeps the left path box as wide as the left side, replaces the left bitmap with one of
        /// the new size, and repaints the left side. Zero sizes are skipped because a Bitmap cannot
        /// have a zero dimension.
        /// </summary>
        private void pictureBoxLeft_SizeChanged(object sender, EventArgs e)
        {
            if (pictureBoxLeft.Width == 0 || pictureBoxLeft.Height == 0)
            {
                return;
            }

            toolStripTextBoxSource.Width = pictureBoxLeft.Width - toolStripLabelLeft.Width - 8 - toolStripButtonSource.Width;

            if (mapLeft != null)
            {
                mapLeft.Dispose();
            }

            mapLeft = new Bitmap(pictureBoxLeft.Width, pictureBoxLeft.Height);

            // The visible row range and lineHeight are recomputed only when the height changed.
            // The right-side handler uses this range without computing its own.
            if (preLeftHeight != pictureBoxLeft.Height)
            {
                beginScrollLoc = vScrollBar1.Value;
                endScrollLoc = beginScrollLoc + pictureBoxLeft.Height / lineHeight;

                if (endScrollLoc > linesIndex1.Count)
                {
                    endScrollLoc = linesIndex1.Count;
                }

                Graphics m = Graphics.FromImage(mapLeft);
                lineHeight = (int)rowFont.GetHeight(m) + 2;
                preLeftHeight = pictureBoxLeft.Height;
            }

            calculateMarkRows();
            pictureBoxPaintHelper(pictureBoxLeft);
            pictureBoxLeft.Image = mapLeft;

            pictureBoxLeft.Refresh();
            panelNarrow.Invalidate();
            panelNarrow.Refresh();
        }

        /// <summary>
        /// Does the same for the right side, without recomputing the visible range.
        /// </summary>
        private void pictureBoxRight_SizeChanged(object sender, EventArgs e)
        {
            if (pictureBoxRight.Width == 0 || pictureBoxRight.Height == 0)
            {
                return;
            }

            toolStripTextBoxDest.Width = pictureBoxRight.Width - toolStripLabelRight.Width - toolStripButtonDest.Width - 1;
            if (mapRight != null)
            {
                mapRight.Dispose();
            }
            mapRight = new Bitmap(pictureBoxRight.Width, pictureBoxRight.Height);

            calculateMarkRows();
            pictureBoxPaintHelper(pictureBoxRight);

            pictureBoxRight.Image = mapRight;
            pictureBoxRight.Refresh();
            panelNarrow.Invalidate();
            panelNarrow.Refresh();
        }

        private void panelNarrow_Resize(object sender, EventArgs e)
        {
        }

        private void pictureBox_MouseUp(object sender, MouseEventArgs e)
        {
        }

        /// <summary>
        /// Maps the click Y to a visible row: row k of the view covers Y above lineHeight*k up to
        /// and including lineHeight*(k+1). Example: with 15-pixel rows, Y 20 selects beginScrollLoc
        /// + 1. A plain click starts a new selection and anchor, Shift selects from the anchor to
        /// the row, and Control adds the row.
        /// </summary>
        private void pictureBox_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                for (int i = beginScrollLoc; i < endScrollLoc; i++)
                {
                    if (e.Y > lineHeight * (i - beginScrollLoc) && e.Y <= lineHeight * (i - beginScrollLoc + 1))
                    {
                        if (!isKeyShift && !isKeyControl)
                        {
                            selectedLines.Clear();
                            selectedStartLineNo = i;
                            selectedLines.Add(i);
                        }
                        else if (isKeyShift && !isKeyControl)
                        {
                            // Without an earlier anchor, the clicked row becomes the anchor.
                            if (selectedStartLineNo == -1)
                            {
                                selectedStartLineNo = i;
                            }
                            selectedLines.Clear();
                            for (int j = Math.Min(selectedStartLineNo, i); j <= Math.Max(selectedStartLineNo, i); j++)
                            {
                                selectedLines.Add(j);
                            }
                        }
                        else if (!isKeyShift && isKeyControl)
                        {
                            if (selectedStartLineNo == -1)
                            {
                                selectedStartLineNo = i;
                            }
                            selectedLines.Add(i);
                        }
                        RefreshTwoSides();
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Dragging with the left button extends the selection from the anchor to the row under the
        /// pointer. With Control held, it adds each row passed over, once.
        /// </summary>
        private void pictureBox_MouseMove(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                for (int i = beginScrollLoc; i < endScrollLoc; i++)
                {
                    if (e.Y > lineHeight * (i - beginScrollLoc) && e.Y <= lineHeight * (i - beginScrollLoc + 1))
                    {
                        if (!isKeyControl)
                        {
                            selectedLines.Clear();
                            for (int j = Math.Min(selectedStartLineNo, i); j <= Math.Max(selectedStartLineNo, i); j++)
                            {
                                selectedLines.Add(j);
                            }
                        }
                        else
                        {
                            if (!selectedLines.Contains(i))
                            {
                                selectedLines.Add(i);
                            }
                        }
                        RefreshTwoSides();
                        break;
                    }
                }
            }
        }


        /// <summary>
        /// Tracks modifier state for mouse selection. Control wins when both keys are held, and any
        /// key release clears both.
        /// </summary>
        private void FileCompare_KeyDown(object sender, KeyEventArgs e)
        {
            e.Handled = false;
            isKeyControl = false;
            isKeyShift = false;

            if (e.Control)
            {
                isKeyControl = true;
            }
            else if (e.Shift)
            {
                isKeyShift = true;
            }
        }

        private void FileCompare_KeyUp(object sender, KeyEventArgs e)
        {
            e.Handled = false;
            isKeyControl = false;
            isKeyShift = false;
        }

        /// <summary>
        /// Marks each selected row that differs (info not 0) as copied to the right, unless it was
        /// already copied to the left. Only this in-memory list changes until Save writes it, and
        /// only the right side is repainted.
        /// </summary>
        private void toolStripButtonWriteToRight_Click(object sender, EventArgs e)
        {
            foreach (int curLine in selectedLines)
            {
                if (infor1[curLine] != 0 && !changedVirtualLinesLeft.Contains(curLine))
                {
                    if (!changedVirtualLinesRight.Contains(curLine))
                    {
                        changedVirtualLinesRight.Add(curLine);
                    }
                    fileRightChanged = true;
                    toolStripButtonSave.Enabled = true;
                }
            }
            pictureBoxPaintHelper(pictureBoxRight);
            pictureBoxRight.Image = mapRight;
            pictureBoxRight.Refresh();
            panelNarrow.Invalidate();
            panelNarrow.Refresh();
        }

        /// <summary>
        /// Marks selected differing rows as copied to the left, with the same skipping rule as the
        /// copy to the right.
        /// </summary>
        private void toolStripButtonWriteToLeft_Click(object sender, EventArgs e)
        {
            foreach (int curLine in selectedLines)
            {
                if (infor2[curLine] != 0 && !changedVirtualLinesRight.Contains(curLine))
                {
                    if (!changedVirtualLinesLeft.Contains(curLine))
                    {
                        changedVirtualLinesLeft.Add(curLine);
                    }
                    fileLeftChanged = true;
                    toolStripButtonSave.Enabled = true;
                }
            }
            pictureBoxPaintHelper(pictureBoxLeft);
            pictureBoxLeft.Image = mapLeft;
            pictureBoxLeft.Refresh();
            panelNarrow.Invalidate();
            panelNarrow.Refresh();
        }

        /// <summary>
        /// Rebuilds each flagged file from the display rows and writes it. It then refreshes any
        /// zip archive or FTP copy and runs the compare again at the current scroll row.
        /// </summary>
        private void toolStripButtonSave_Click(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            List<int> savedHeads = new List<int>();
            // For archive and FTP compares, savedHeads collects the blocks whose every row was
            // copied in either direction. When that covers all blocks, the zip entry below gets
            // the other side's size and modification time.
            if (comparedFilesType != 0)
            {
                for (int i = 0; i < heads.Count; i++)
                {
                    bool changedHead = true;
                    for (int j = heads[i]; j <= tails[i]; j++)
                    {
                        if (!changedVirtualLinesLeft.Contains(j) && !changedVirtualLinesRight.Contains(j))
                        {
                            changedHead = false;
                            break;
                        }
                    }
                    if (changedHead)
                    {
                        savedHeads.Add(i);
                    }
                }
            }
            if (fileLeftChanged)
            {
                StringBuilder sb = new StringBuilder();
                for (int i = 0; i < linesIndex1.Count; i++)
                {
                    int lineMark = linesIndex1[i];
                    int pairMark = linesIndex2[i];

                    if (changedVirtualLinesLeft.Contains(i))
                    {
                        if (infor1[i] == 1 || infor1[i] == 3)
                        {
                            sb.AppendLine(vFile2.lines0[pairMark]);
                        }
                    }
                    else
                    {
                        if (lineMark != -1)
                        {
                            sb.AppendLine(vFile1.lines0[lineMark]);
                        }
                    }
                }
                // AppendLine uses Environment.NewLine, so every written line, the last one
                // included, ends with the platform newline.
                using (StreamWriter outputFile = new StreamWriter(vFile1.fileName))
                {
                    outputFile.Write(sb.ToString());
                }
                // For a left side inside a zip (types 10 to 19), the entry is refilled from the
                // written file and the archive is saved. For a left side over FTP (20 and up), the
                // file is uploaded to myRow.pathSource.
                if (comparedFilesType >= 10 && comparedFilesType < 20)
                {
                    myRow.sourceItm = leftZipFile.RefillItem(vFile1.fileName, 0, myRow.sourceItm);

                    if (heads.Count == savedHeads.Count)
                    {
                        myRow.sourceItm.size = myRow.destSize;
                        myRow.sourceItm.modifyTime = myRow.destModTime;                        
                    }

                    leftZipFile.Save();
                }

                if (comparedFilesType >= 20)
                {
                    leftFtpUpload.uploadFile2(myRow.pathSource, vFile1.fileName);
                }

                fileLeftChanged = false;

            }
            if (fileRightChanged)
            {
                StringBuilder sb = new StringBuilder();
                for (int i = 0; i < linesIndex2.Count; i++)
                {
                    int lineMark = linesIndex1[i];
                    int pairMark = linesIndex2[i];
                    if (changedVirtualLinesRight.Contains(i))
                    {
                        if (infor2[i] == 1 || infor2[i] == 3)
                        {
                            sb.AppendLine(vFile1.lines0[lineMark]);
                        }
                    }
                    else
                    {
                        if (pairMark != -1)
                        {
                            sb.AppendLine(vFile2.lines0[pairMark]);
                        }
                    }
                }
                using (StreamWriter outputFile = new StreamWriter(vFile2.fileName))
                {
                    outputFile.Write(sb.ToString());
                }
                // Odd types (1, 11, 21) have the right side in a zip; types 2, 12 and 22 have it
                // over FTP.
                if (comparedFilesType % 2 == 1)
                {
                    myRow.destItm = rightZipFile.RefillItem(vFile2.fileName, 0, myRow.destItm);

                    if (heads.Count ==  savedHeads.Count)                                        
                    {
                        myRow.destItm.size = myRow.sourceSize;
                        myRow.destItm.modifyTime = myRow.sourceModTime;
                    }
                    rightZipFile.Save();
                }

                if (comparedFilesType == 2 || comparedFilesType == 12 || comparedFilesType == 22)
                {
                    rightFtpUpload.uploadFile2(myRow.pathDest, vFile2.fileName);
                }
                fileRightChanged = false;
            }

            toolStripButtonSave.Enabled = false;
            // The current row is kept so that the compare below returns to it after reloading both
            // files.
            rememberVscrollLoc = vScrollBar1.Value;
            this.toolStripButtonCompare_Click(null, null);
            Cursor.Current = Cursors.Default;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Designer-built layout: two toolbars, the path boxes, and the panel holding both picture
        /// boxes, the overview strip, the splitter and the vertical bar, plus the bottom panel for
        /// the horizontal bar. It wires the paint, mouse, size, scroll and button events, but not
        /// the path boxes' TextChanged handlers, which the compare attaches.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FileCompare));
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.toolStripButtonCompare = new System.Windows.Forms.ToolStripButton();
            this.toolStripSplitButton1 = new System.Windows.Forms.ToolStripSplitButton();
            this.centerToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.leftToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.rightToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripButtonSave = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonWriteToRight = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonWriteToLeft = new System.Windows.Forms.ToolStripButton();
            this.toolStripComboBox1 = new System.Windows.Forms.ToolStripComboBox();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButtonPreChange = new System.Windows.Forms.ToolStripButton();
            this.toolStripLabelDiffNo = new System.Windows.Forms.ToolStripLabel();
            this.toolStripButtonPostChange = new System.Windows.Forms.ToolStripButton();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabel2 = new System.Windows.Forms.ToolStripStatusLabel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.pictureBoxRight = new System.Windows.Forms.PictureBox();
            this.panelNarrow = new System.Windows.Forms.Panel();
            this.splitter1 = new System.Windows.Forms.Splitter();
            this.pictureBoxLeft = new System.Windows.Forms.PictureBox();
            this.vScrollBar1 = new System.Windows.Forms.VScrollBar();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.hScrollBar1 = new System.Windows.Forms.HScrollBar();
            this.panel4HScrollbar = new System.Windows.Forms.Panel();
            this.toolStrip2 = new System.Windows.Forms.ToolStrip();
            this.toolStripLabelLeft = new System.Windows.Forms.ToolStripLabel();
            this.toolStripTextBoxSource = new System.Windows.Forms.ToolStripTextBox();
            this.toolStripButtonSource = new System.Windows.Forms.ToolStripButton();
            this.toolStripLabelRight = new System.Windows.Forms.ToolStripLabel();
            this.toolStripTextBoxDest = new System.Windows.Forms.ToolStripTextBox();
            this.toolStripButtonDest = new System.Windows.Forms.ToolStripButton();
            this.toolStrip1.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxRight)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxLeft)).BeginInit();
            this.panel4HScrollbar.SuspendLayout();
            this.toolStrip2.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButtonCompare,
            this.toolStripSplitButton1,
            this.toolStripButtonSave,
            this.toolStripButtonWriteToRight,
            this.toolStripButtonWriteToLeft,
            this.toolStripComboBox1,
            this.toolStripSeparator1,
            this.toolStripButtonPreChange,
            this.toolStripLabelDiffNo,
            this.toolStripButtonPostChange});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(1187, 25);
            this.toolStrip1.TabIndex = 0;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // toolStripButtonCompare
            // 
            this.toolStripButtonCompare.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonCompare.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonCompare.Image")));
            this.toolStripButtonCompare.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonCompare.Name = "toolStripButtonCompare";
            this.toolStripButtonCompare.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonCompare.Text = "toolStripButton1";
            this.toolStripButtonCompare.ToolTipText = "Fresh Scan";
            this.toolStripButtonCompare.Click += new System.EventHandler(this.toolStripButtonCompare_Click);
            // 
            // toolStripSplitButton1
            // 
            this.toolStripSplitButton1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripSplitButton1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.centerToolStripMenuItem,
            this.leftToolStripMenuItem,
            this.rightToolStripMenuItem});
            this.toolStripSplitButton1.Image = ((System.Drawing.Image)(resources.GetObject("toolStripSplitButton1.Image")));
            this.toolStripSplitButton1.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripSplitButton1.Name = "toolStripSplitButton1";
            this.toolStripSplitButton1.Size = new System.Drawing.Size(32, 22);
            this.toolStripSplitButton1.Text = "toolStripSplitButton1";
            this.toolStripSplitButton1.ToolTipText = "Adjust two dides width";
            this.toolStripSplitButton1.ButtonClick += new System.EventHandler(this.toolStripSplitButton1_ButtonClick);
            // 
            // centerToolStripMenuItem
            // 
            this.centerToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("centerToolStripMenuItem.Image")));
            this.centerToolStripMenuItem.Name = "centerToolStripMenuItem";
            this.centerToolStripMenuItem.Size = new System.Drawing.Size(109, 22);
            this.centerToolStripMenuItem.Text = "Center";
            this.centerToolStripMenuItem.ToolTipText = "Two sides width same";
            this.centerToolStripMenuItem.Click += new System.EventHandler(this.centerToolStripMenuItem_Click);
            // 
            // leftToolStripMenuItem
            // 
            this.leftToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("leftToolStripMenuItem.Image")));
            this.leftToolStripMenuItem.Name = "leftToolStripMenuItem";
            this.leftToolStripMenuItem.Size = new System.Drawing.Size(109, 22);
            this.leftToolStripMenuItem.Text = "Left";
            this.leftToolStripMenuItem.ToolTipText = "Reduce left side width";
            this.leftToolStripMenuItem.Click += new System.EventHandler(this.leftToolStripMenuItem_Click);
            // 
            // rightToolStripMenuItem
            // 
            this.rightToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("rightToolStripMenuItem.Image")));
            this.rightToolStripMenuItem.Name = "rightToolStripMenuItem";
            this.rightToolStripMenuItem.Size = new System.Drawing.Size(109, 22);
            this.rightToolStripMenuItem.Text = "Right";
            this.rightToolStripMenuItem.ToolTipText = "Reduce right side width";
            this.rightToolStripMenuItem.Click += new System.EventHandler(this.rightToolStripMenuItem_Click);
            // 
            // toolStripButtonSave
            // 
            this.toolStripButtonSave.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonSave.Enabled = false;
            this.toolStripButtonSave.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonSave.Image")));
            this.toolStripButtonSave.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonSave.Name = "toolStripButtonSave";
            this.toolStripButtonSave.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonSave.Text = "Save";
            this.toolStripButtonSave.Click += new System.EventHandler(this.toolStripButtonSave_Click);
            // 
            // toolStripButtonWriteToRight
            // 
            this.toolStripButtonWriteToRight.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonWriteToRight.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonWriteToRight.Image")));
            this.toolStripButtonWriteToRight.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonWriteToRight.Name = "toolStripButtonWriteToRight";
            this.toolStripButtonWriteToRight.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonWriteToRight.Text = "toolStripButton1";
            this.toolStripButtonWriteToRight.ToolTipText = "Copy Selected Items to Right";
            this.toolStripButtonWriteToRight.Click += new System.EventHandler(this.toolStripButtonWriteToRight_Click);
            // 
            // toolStripButtonWriteToLeft
            // 
            this.toolStripButtonWriteToLeft.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonWriteToLeft.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonWriteToLeft.Image")));
            this.toolStripButtonWriteToLeft.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonWriteToLeft.Name = "toolStripButtonWriteToLeft";
            this.toolStripButtonWriteToLeft.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonWriteToLeft.Text = "toolStripButton2";
            this.toolStripButtonWriteToLeft.ToolTipText = "Copy Selected Items to Left";
            this.toolStripButtonWriteToLeft.Click += new System.EventHandler(this.toolStripButtonWriteToLeft_Click);
            // 
            // toolStripComboBox1
            // 
            this.toolStripComboBox1.BackColor = System.Drawing.SystemColors.Menu;
            this.toolStripComboBox1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.toolStripComboBox1.Font = new System.Drawing.Font("Courier New", 7F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.toolStripComboBox1.Items.AddRange(new object[] {
            "Original Compare",
            "Ignore Both End Spaces",
            "Ignore All Spaces",
            "Spaces Normalizing"});
            this.toolStripComboBox1.Margin = new System.Windows.Forms.Padding(5, 0, 1, 0);
            this.toolStripComboBox1.Name = "toolStripComboBox1";
            this.toolStripComboBox1.Size = new System.Drawing.Size(190, 25);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
            // 
            // toolStripButtonPreChange
            // 
            this.toolStripButtonPreChange.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonPreChange.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonPreChange.Image")));
            this.toolStripButtonPreChange.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonPreChange.Margin = new System.Windows.Forms.Padding(5, 1, 0, 2);
            this.toolStripButtonPreChange.Name = "toolStripButtonPreChange";
            this.toolStripButtonPreChange.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonPreChange.Text = "toolStripButton1";
            this.toolStripButtonPreChange.ToolTipText = "Previous Not Same Section";
            this.toolStripButtonPreChange.Click += new System.EventHandler(this.toolStripButtonPreChange_Click);
            // 
            // toolStripLabelDiffNo
            // 
            this.toolStripLabelDiffNo.Name = "toolStripLabelDiffNo";
            this.toolStripLabelDiffNo.Size = new System.Drawing.Size(27, 22);
            this.toolStripLabelDiffNo.Text = "xxxx";
            // 
            // toolStripButtonPostChange
            // 
            this.toolStripButtonPostChange.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonPostChange.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonPostChange.Image")));
            this.toolStripButtonPostChange.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonPostChange.Name = "toolStripButtonPostChange";
            this.toolStripButtonPostChange.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonPostChange.Text = "toolStripButton2";
            this.toolStripButtonPostChange.ToolTipText = "Next Not Same Section";
            this.toolStripButtonPostChange.Click += new System.EventHandler(this.toolStripButtonPostChange_Click);
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabel1,
            this.toolStripStatusLabel2});
            this.statusStrip1.Location = new System.Drawing.Point(0, 553);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(1187, 22);
            this.statusStrip1.TabIndex = 2;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // toolStripStatusLabel1
            // 
            this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
            this.toolStripStatusLabel1.Size = new System.Drawing.Size(40, 17);
            this.toolStripStatusLabel1.Text = "           ";
            // 
            // toolStripStatusLabel2
            // 
            this.toolStripStatusLabel2.Margin = new System.Windows.Forms.Padding(20, 3, 0, 2);
            this.toolStripStatusLabel2.Name = "toolStripStatusLabel2";
            this.toolStripStatusLabel2.Size = new System.Drawing.Size(37, 17);
            this.toolStripStatusLabel2.Text = "          ";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.pictureBoxRight);
            this.panel1.Controls.Add(this.panelNarrow);
            this.panel1.Controls.Add(this.splitter1);
            this.panel1.Controls.Add(this.pictureBoxLeft);
            this.panel1.Controls.Add(this.vScrollBar1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 51);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(1187, 482);
            this.panel1.TabIndex = 3;
            this.panel1.Resize += new System.EventHandler(this.panel1_Resize);
            // 
            // pictureBoxRight
            // 
            this.pictureBoxRight.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.pictureBoxRight.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.pictureBoxRight.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pictureBoxRight.Location = new System.Drawing.Point(588, 0);
            this.pictureBoxRight.Name = "pictureBoxRight";
            this.pictureBoxRight.Size = new System.Drawing.Size(584, 482);
            this.pictureBoxRight.TabIndex = 1;
            this.pictureBoxRight.TabStop = false;
            this.pictureBoxRight.SizeChanged += new System.EventHandler(this.pictureBoxRight_SizeChanged);
            this.pictureBoxRight.Paint += new System.Windows.Forms.PaintEventHandler(this.pictureBox_Paint);
            this.pictureBoxRight.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictureBox_MouseDown);
            this.pictureBoxRight.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pictureBox_MouseMove);
            this.pictureBoxRight.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pictureBox_MouseUp);
            // 
            // panelNarrow
            // 
            this.panelNarrow.BackColor = System.Drawing.SystemColors.Menu;
            this.panelNarrow.Dock = System.Windows.Forms.DockStyle.Left;
            this.panelNarrow.Location = new System.Drawing.Point(578, 0);
            this.panelNarrow.Name = "panelNarrow";
            this.panelNarrow.Size = new System.Drawing.Size(10, 482);
            this.panelNarrow.TabIndex = 4;
            this.panelNarrow.Paint += new System.Windows.Forms.PaintEventHandler(this.panelNarrow_Paint);
            this.panelNarrow.Resize += new System.EventHandler(this.panelNarrow_Resize);
            // 
            // splitter1
            // 
            this.splitter1.Location = new System.Drawing.Point(575, 0);
            this.splitter1.Name = "splitter1";
            this.splitter1.Size = new System.Drawing.Size(3, 482);
            this.splitter1.TabIndex = 5;
            this.splitter1.TabStop = false;
            // 
            // pictureBoxLeft
            // 
            this.pictureBoxLeft.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.pictureBoxLeft.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.pictureBoxLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.pictureBoxLeft.Location = new System.Drawing.Point(0, 0);
            this.pictureBoxLeft.Name = "pictureBoxLeft";
            this.pictureBoxLeft.Size = new System.Drawing.Size(575, 482);
            this.pictureBoxLeft.TabIndex = 0;
            this.pictureBoxLeft.TabStop = false;
            this.pictureBoxLeft.SizeChanged += new System.EventHandler(this.pictureBoxLeft_SizeChanged);
            this.pictureBoxLeft.Paint += new System.Windows.Forms.PaintEventHandler(this.pictureBox_Paint);
            this.pictureBoxLeft.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictureBox_MouseDown);
            this.pictureBoxLeft.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pictureBox_MouseMove);
            this.pictureBoxLeft.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pictureBox_MouseUp);
            // 
            // vScrollBar1
            // 
            this.vScrollBar1.Dock = System.Windows.Forms.DockStyle.Right;
            this.vScrollBar1.Location = new System.Drawing.Point(1172, 0);
            this.vScrollBar1.Name = "vScrollBar1";
            this.vScrollBar1.Size = new System.Drawing.Size(15, 482);
            this.vScrollBar1.TabIndex = 2;
            this.vScrollBar1.Scroll += new System.Windows.Forms.ScrollEventHandler(this.vScrollBar1_Scroll);
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "splitLoc.ico");
            this.imageList1.Images.SetKeyName(1, "splitLocLeft.ico");
            this.imageList1.Images.SetKeyName(2, "splitLocRight.ico");
            // 
            // hScrollBar1
            // 
            this.hScrollBar1.Location = new System.Drawing.Point(788, 4);
            this.hScrollBar1.Name = "hScrollBar1";
            this.hScrollBar1.Size = new System.Drawing.Size(345, 15);
            this.hScrollBar1.SmallChange = 5;
            this.hScrollBar1.TabIndex = 4;
            this.hScrollBar1.Scroll += new System.Windows.Forms.ScrollEventHandler(this.hScrollBar1_Scroll);
            // 
            // panel4HScrollbar
            // 
            this.panel4HScrollbar.Controls.Add(this.hScrollBar1);
            this.panel4HScrollbar.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel4HScrollbar.Location = new System.Drawing.Point(0, 533);
            this.panel4HScrollbar.Name = "panel4HScrollbar";
            this.panel4HScrollbar.Size = new System.Drawing.Size(1187, 20);
            this.panel4HScrollbar.TabIndex = 5;
            // 
            // toolStrip2
            // 
            this.toolStrip2.AllowDrop = true;
            this.toolStrip2.CanOverflow = false;
            this.toolStrip2.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripLabelLeft,
            this.toolStripTextBoxSource,
            this.toolStripButtonSource,
            this.toolStripLabelRight,
            this.toolStripTextBoxDest,
            this.toolStripButtonDest});
            this.toolStrip2.Location = new System.Drawing.Point(0, 25);
            this.toolStrip2.Name = "toolStrip2";
            this.toolStrip2.Size = new System.Drawing.Size(1187, 26);
            this.toolStrip2.TabIndex = 6;
            this.toolStrip2.Text = "toolStrip2";
            // 
            // toolStripLabelLeft
            // 
            this.toolStripLabelLeft.Name = "toolStripLabelLeft";
            this.toolStripLabelLeft.Size = new System.Drawing.Size(30, 23);
            this.toolStripLabelLeft.Text = "Left:";
            // 
            // toolStripTextBoxSource
            // 
            this.toolStripTextBoxSource.AutoSize = false;
            this.toolStripTextBoxSource.BackColor = System.Drawing.SystemColors.Menu;
            this.toolStripTextBoxSource.Name = "toolStripTextBoxSource";
            this.toolStripTextBoxSource.Size = new System.Drawing.Size(310, 26);
            // 
            // toolStripButtonSource
            // 
            this.toolStripButtonSource.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonSource.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonSource.Image")));
            this.toolStripButtonSource.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonSource.Name = "toolStripButtonSource";
            this.toolStripButtonSource.Size = new System.Drawing.Size(23, 23);
            this.toolStripButtonSource.Text = "toolStripButton1";
            this.toolStripButtonSource.ToolTipText = "Open File";
            this.toolStripButtonSource.Click += new System.EventHandler(this.toolStripButtonSource_Click);
            // 
            // toolStripLabelRight
            // 
            this.toolStripLabelRight.Margin = new System.Windows.Forms.Padding(5, 1, 0, 2);
            this.toolStripLabelRight.Name = "toolStripLabelRight";
            this.toolStripLabelRight.Size = new System.Drawing.Size(38, 23);
            this.toolStripLabelRight.Text = "Right:";
            // 
            // toolStripTextBoxDest
            // 
            this.toolStripTextBoxDest.AutoSize = false;
            this.toolStripTextBoxDest.BackColor = System.Drawing.SystemColors.Menu;
            this.toolStripTextBoxDest.Name = "toolStripTextBoxDest";
            this.toolStripTextBoxDest.Size = new System.Drawing.Size(310, 26);
            // 
            // toolStripButtonDest
            // 
            this.toolStripButtonDest.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonDest.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonDest.Image")));
            this.toolStripButtonDest.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonDest.Name = "toolStripButtonDest";
            this.toolStripButtonDest.Size = new System.Drawing.Size(23, 23);
            this.toolStripButtonDest.Text = "toolStripButton2";
            this.toolStripButtonDest.ToolTipText = "Open File";
            this.toolStripButtonDest.Click += new System.EventHandler(this.toolStripButtonDest_Click);
            // 
            // FileCompare
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1187, 575);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.toolStrip2);
            this.Controls.Add(this.panel4HScrollbar);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.toolStrip1);
            this.Name = "FileCompare";
            this.Text = "FileCompare";
            this.Load += new System.EventHandler(this.FileCompare_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FileCompare_KeyDown);
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.FileCompare_KeyUp);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxRight)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxLeft)).EndInit();
            this.panel4HScrollbar.ResumeLayout(false);
            this.toolStrip2.ResumeLayout(false);
            this.toolStrip2.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
