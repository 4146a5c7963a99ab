using System;
using System.Collections.Generic;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Data.SqlServerCe;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Microsoft.Win32;
using MyGridRows;
using MyCompress;
using MyFtp;

namespace MySync
{
    public class Form1 : Form
    {
        /// <summary>
        /// Scratch folder tmp\l under the application folder. Form1_Load empties it, and the New
        /// Scene handler empties it again before the archive-to-FTP and FTP-to-archive jobs. Those
        /// jobs extract or download into it before uploading or packing.
        /// </summary>
        private string comFolderTmpL;
        /// <summary>
        /// Second scratch folder tmp\r, created or emptied in Form1_Load in the same way as
        /// comFolderTmpL.
        /// </summary>
        private string comFolderTmpR;
        private ImageList imageList1;
        /// <summary>
        /// Passed as the last argument to every FtpSync constructed in this class, both for
        /// connection tests and for folder listings.
        /// </summary>
        private string myKey = "MY_KEY_PLACEHOLDER";
        /// <summary>
        /// Sentinel modification time for a side that is missing, and for a snapshot value that
        /// does not exist. Time comparisons and the snapshot rows then still have a concrete value
        /// to work with.
        /// </summary>
        private DateTime minDate = new DateTime(1900, 1, 1);

        /// <summary>
        /// In-memory copy of the scene, snapshot, FTP, history and parameter tables. Select and
        /// Find lookups run against this copy; changes reach the database file through the
        /// adapters' Update and DeleteAll calls.
        /// </summary>
        MySyncDataSet myData = new MySyncDataSet();
        MySyncDataSetTableAdapters.syncsTableAdapter adpSync = new MySyncDataSetTableAdapters.syncsTableAdapter();
        MySyncDataSetTableAdapters.subSyncsTableAdapter adpSubSync = new MySyncDataSetTableAdapters.subSyncsTableAdapter();
        MySyncDataSetTableAdapters.ParaMetersTableAdapter adpParaMeters = new MySyncDataSetTableAdapters.ParaMetersTableAdapter();
        MySyncDataSetTableAdapters.ftpInfoTableAdapter adpFtpInfo = new MySyncDataSetTableAdapters.ftpInfoTableAdapter();
        MySyncDataSetTableAdapters.selectHistoryTableAdapter adpHistory = new MySyncDataSetTableAdapters.selectHistoryTableAdapter();

        private SqlCeConnection ceConnect1 = new SqlCeConnection();
        /// <summary>
        /// Scan worker: its DoWork calls populateData on leftPare4PopulateData and
        /// rightPare4PopulateData, and its completion refreshes the grid and status bar.
        /// </summary>
        BackgroundWorker backgroundWorker1 = new BackgroundWorker();
        /// <summary>
        /// Worker for the one-off copy that creates a new scene. Its DoWork branches on
        /// workingMode, and its completion records the scene and starts the first scan.
        /// </summary>
        BackgroundWorker backgroundWorker2 = new BackgroundWorker();


        /// <summary>
        /// Grid control holding every compared row. populateData appends rows to gridRows.rows, and
        /// a row's position there becomes its index and the upIndex of its children.
        /// </summary>
        private MyGridRows.Gridrows gridRows;

        /// <summary>
        /// Root paths of the current pair, read by doSync for the same-path check and by the
        /// backgroundWorker2 copy jobs. For an FTP side they hold the server path.
        /// </summary>
        private string currentSourceFolder = "";
        private string currentDestFolder = "";
        /// <summary>
        /// Running counter for subSyncId values. It is reset to 0 before each snapshot save, so a
        /// scene's ids start at 1 and increase in depth-first order.
        /// </summary>
        private long maxSubSyncId;

        /// <summary>
        /// Root arguments for the scan thread, set in doSync: a path string for a folder or FTP
        /// side, or the archive's top Item (myFolder.myList[0]) for an .exc side. populateData
        /// tells the two kinds apart by their runtime type.
        /// </summary>
        private object leftPare4PopulateData;
        private object rightPare4PopulateData;

        /// <summary>
        /// Loaded from files relative to the working directory when the form is constructed. The
        /// check-all button swaps between them to show its state.
        /// </summary>
        Image IconChecked = Image.FromFile("../images/checked.ico");
        Image IconUnChecked = Image.FromFile("../images/unChecked.ico");
        Image IconPartChecked = Image.FromFile("../images/partChecked.ico");


        /// <summary>
        /// Chooses which side's bytes advance the scan progress bar: 0 counts the source file, and
        /// any other value counts the destination file.
        /// </summary>
        private int progressValueFrom;
        private NotifyIcon ntIcon = new NotifyIcon();

        /// <summary>
        /// Objects handed to the Gridrows constructor in Form1_Load, added in a fixed order:
        /// check-all button, diff counter label, selected extension, progress bar and third status
        /// label.
        /// </summary>
        private List<object> listGosIntogridRows = new List<object>();
        /// <summary>
        /// Kept in the same newest-first order as the items of comboBoxSourcePath and
        /// comboBoxDestPath. One index therefore picks a source path, its paired destination path
        /// and the history row holding both folder modes.
        /// </summary>
        private List<DataRow> historyRows = new List<DataRow>();
        /// <summary>
        /// When adding a new pair pushes the history table past this count, the oldest row and the
        /// last item of each path combo are removed together.
        /// </summary>
        private int historyMaxLimit = 20;// the maximum saved history rows

        /// <summary>
        /// Stacks of FtpSync listings, one per folder level being scanned. populateData pushes the
        /// listing of the folder it enters and pops it on the way out, so Peek yields the listing
        /// of the folder whose entries are being paired.
        /// </summary>
        private Stack ftpDestArray = new Stack();
        private Stack ftpSourceArray = new Stack();

        DataTable tb4SubSyncFiles;
        DataTable tb4SubSyncFolders;

        /// <summary>
        /// HashAlgorithm.Create() returns the platform's default hash. populateData uses it only
        /// when a pair of local files has equal sizes but different modification times.
        /// </summary>
        private System.Security.Cryptography.HashAlgorithm hashAlg = System.Security.Cryptography.HashAlgorithm.Create();

        /// <summary>
        /// Snapshot rows of the current scene cached by doSync: files (subType 0) and folders
        /// (subType 1). getTwoGroup filters them by upSyncId to find the stored children of one
        /// folder.
        /// </summary>
        private IEnumerable<DataRow> rowsSubSyncFiles;
        private IEnumerable<DataRow> rowsSubSyncFolders;
        /// <summary>
        /// Current folder depth during populateData and CopyFolderForZip; it is incremented on
        /// entry, decremented on exit, and stored on each MyRow.
        /// </summary>
        private int level;
        /// <summary>
        /// Filter for the changed-row navigator: "all", "all files", or a lowercase extension
        /// including its dot, compared with Path.GetExtension results in resetChangedRows. Saved as
        /// parameter 11.
        /// </summary>
        private string selectedExtention = "all";
        private bool showLegend = true;
        /// <summary>
        /// When true, a folder row is not marked different for its own date change. It becomes
        /// changed only through differences found among its contents.
        /// </summary>
        private bool ignoreFolderDiff = true;
        private long timeUsed;
        /// <summary>
        /// When false, getTwoGroup matches names ignoring case, so entries whose names differ only
        /// in case pair into one row.
        /// </summary>
        private bool distinguishFileNameCase = false;
        private bool expandFolderWhenScan = false;
        /// <summary>
        /// A value of 1 sorts the scene list by syncName; 2 sorts it by indate. Saved as parameter
        /// 16.
        /// </summary>
        private int sortScenesBy = 1;
        /// <summary>
        /// Parameter rows kept so that an option change can be written back with
        /// adpParaMeters.Update on the same row.
        /// </summary>
        private DataRow selectedExtRow;
        private DataRow showLegendRow;
        private DataRow ignoreFolderDiffRow;
        private DataRow distinguishFileNameCaseRow;
        private DataRow expandFolderWhenScanRow;
        private DataRow sortScenesByRow;
        /// <summary>
        /// Item counter for CopyFolderForZip; callers reset it to -1 before packing a folder.
        /// </summary>
        private int index = -1;
        /// <summary>
        /// Starts true, but Form1_Load calls toolStripButtonShowDatabase_Click, which toggles it.
        /// After loading it is therefore false until the user turns snapshot display on.
        /// </summary>
        private bool showDatabase = true;
        private string initItPath = "..\\it";
        private string initDbPath = "..\\db";
        private bool ftpSetupInfoCompleted = false;
        /// <summary>
        /// FTP details of each side. They are filled from the login dialogs, the New Scene dialog
        /// or the scene's ftpInfo rows, and copied onto the grid before scanning.
        /// </summary>
        private string ftpSourceServerName;
        private string ftpSourceUserName;
        private string ftpSourcePassword;
        private string ftpDestServerName;
        private string ftpDestUserName;
        private string ftpDestPassword;
        /// <summary>
        /// Key of the selected scene in syncs. doSync sets it to -1 when no scene is selected, and
        /// snapshot saving writes it into each subSyncs row.
        /// </summary>
        private long currentSyncId;
        /// <summary>
        /// The selected scene's row, updated in place by Save Current Scene and deleted by Remove
        /// Current Scene.
        /// </summary>
        private DataRow currentSync;
        /// <summary>
        /// True after a scan completes; Save Scene As refuses to run without it.
        /// </summary>
        private bool hasScaned = false;
        /// <summary>
        /// Two-digit pair code. The tens digit is the left side and the units digit the right side,
        /// each 0 for folder, 1 for .exc archive and 2 for FTP. Code here extracts the units digit
        /// as workingMode - workingMode / 10 * 10; for example 21 - 2 * 10 = 1.
        /// </summary>
        private int workingMode = 0;
        /// <summary>
        /// While true, comboBoxSyncs_SelectedIndexChanged returns at once. Code uses this to change
        /// the scene selection without loading a scene or clearing the grid.
        /// </summary>
        private bool tempLetComboBoxSyncsSelectEventInActive = false;
        /// <summary>
        /// Set when a new scene's copy job has finished and its first scan starts. The scan's
        /// completion then saves the snapshot and clears the flag.
        /// </summary>
        private bool comeFromNewSyncPointToolStripMenuItem = false;
        private string scanCode = "";
        /// <summary>
        /// Dialog of the last New Scene request. It is kept as a field because backgroundWorker2's
        /// DoWork and completion read names and FTP details from it after the dialog has closed.
        /// </summary>
        private FolderSelect folderSelect;
        /// <summary>
        /// Check-all state passed by reference to gridRows.checkAll: 0 means none and 1 means all.
        /// The click handler treats -1 the same as 1.
        /// </summary>
        private int allCheckState;
        private bool userMatch;
        /// <summary>
        /// Trial length in days. daysPreviewRemain is this value minus the whole days elapsed since
        /// the stored start time.
        /// </summary>
        private int daysPreview = 45;
        private int daysPreviewRemain = 45;
        /// <summary>
        /// Result of the last registration dialog. initProcess checks it after calling
        /// registerToolStripMenuItem_Click.
        /// </summary>
        private bool registerState = false;
        private string helppath = "..\\helpDoc\\Help.pdf";
        /// <summary>
        /// While false, folderPath_TextChanged and comboBoxSourcePath_SelectedIndexChanged skip
        /// their reactions. Code sets it false before changing a path combo and true afterwards.
        /// </summary>
        private bool goThroughPathChanged = true;
        /// <summary>
        /// When false, picking a history entry keeps the FTP details. toolStripButtonCompare_Click
        /// lowers it while it reselects the top history entry.
        /// </summary>
        private bool ifFtpNeedReInputInfo = true;
        /// <summary>
        /// Set by initProcess to the decrypted constant once the licence checks pass. Form1_Load
        /// and toolStripButtonCompare_Click compare against the same value and set gridRows to null
        /// when it differs.
        /// </summary>
        private string rowsAcounts = "";


        /// <summary>
        /// Passed to gridRows.expandCollapseAll; each new compare resets it to false.
        /// </summary>
        bool isExpand;

        public static string currentVersion = "2.03";
        public static DateTime VersionDate = new DateTime(2012, 7, 11);
        /// <summary>
        /// These version strings are all set from currentVersion. The upgrade handler sends them
        /// comma-joined to Upgrade.exe.
        /// </summary>
        public static string generalVersion = currentVersion;
        public static string compareDiffVersion = currentVersion;
        public static string myGridRowsVersion = currentVersion;
        public static string myCompressVersion = currentVersion;
        public static string myFtpVersion = currentVersion;

        public Form1()
        {
            // Must run first: it creates imageList1, which is then shared with MyRow through a
            // static field before the two workers are configured.
            InitializeComponent();

           toolStripStatusLabel2.Text = "";

            MyRow.imageList1 = imageList1;
            InitializeBackgroundWorker1();
            InitializeBackgroundWorker2();
        }

        /// <summary>
        /// Both workers report progress and accept cancellation, and they share the same three
        /// handlers, which tell them apart by comparing sender.
        /// </summary>
        private void InitializeBackgroundWorker1()
        {
            backgroundWorker1.WorkerReportsProgress = true;
            backgroundWorker1.WorkerSupportsCancellation = true;
            backgroundWorker1.DoWork += new DoWorkEventHandler(backgroundWorker_DoWork);
            backgroundWorker1.RunWorkerCompleted += new RunWorkerCompletedEventHandler(backgroundWorker_RunWorkerCompleted);
            backgroundWorker1.ProgressChanged += new ProgressChangedEventHandler(backgroundWorker1_ProgressChanged);
        }

        private void InitializeBackgroundWorker2()
        {
            backgroundWorker2.WorkerReportsProgress = true;
            backgroundWorker2.WorkerSupportsCancellation = true;
            backgroundWorker2.DoWork += new DoWorkEventHandler(backgroundWorker_DoWork);
            backgroundWorker2.RunWorkerCompleted += new RunWorkerCompletedEventHandler(backgroundWorker_RunWorkerCompleted);
            backgroundWorker2.ProgressChanged += new ProgressChangedEventHandler(backgroundWorker1_ProgressChanged);
        }

        /// <summary>
        /// Runs on a worker thread. backgroundWorker1 scans from the roots with upIndex and
        /// upSyncId -1, so top-level rows have no parent and are matched to snapshot rows stored
        /// with upSyncId -1. backgroundWorker2 runs the copy that creates a new scene, chosen by
        /// workingMode.
        /// </summary>
        private void backgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            if (sender.Equals(backgroundWorker1))
            {
                populateData(leftPare4PopulateData, rightPare4PopulateData, -1, -1);
            }
            else
            {
                if (workingMode == 1)
                {
                    // Folder to archive: destZipFile was created on the UI thread from the source
                    // and target paths, and index was reset to -1. Save writes the archive once
                    // every item has been added.
                    CopyFolderForZip(currentSourceFolder, -1, false);
                    gridRows.destZipFile.Save();
                }
                else if (workingMode == 10)
                {
                    // Archive to folder: extracts the archive's top folder Item into the
                    // destination folder.
                    gridRows.sourceZipFile.ExtractFolder(gridRows.sourceZipFile.myFolder.myList[0], currentDestFolder);
                }
                else if (workingMode == 0)
                {
                    // Folder to folder: the same CopyFolder that doSync uses for sizing, called
                    // here with test false so the files are copied.
                    gridRows.CopyFolder(currentSourceFolder, currentDestFolder, false, true);
                }
                else if (workingMode == 2)
                {
                    // Folder to FTP: starting at level 0 makes the root call skip creating the
                    // destination folder on the server.
                    CopyFolder2Ftp(currentSourceFolder, currentDestFolder, false, true, 0);
                }
                else if (workingMode == 20)
                {
                    CopyFtp2Folder(currentSourceFolder, currentDestFolder, false, true);
                }
                else if (workingMode == 21)
                {
                    // FTP to archive: the FTP details are read from folderSelect. The tree is
                    // downloaded into comFolderTmpL, which the New Scene handler emptied, and that
                    // copy is then packed.
                    ftpSourceServerName = folderSelect.ftpSourceServerName;
                    ftpSourceUserName = folderSelect.ftpSourceUserName;
                    ftpSourcePassword = folderSelect.ftpSourcePassword;
                    CopyFtp2Folder(ftpSourceServerName, comFolderTmpL, false, true);
                    // The archive is built from the staged folder and the target path, and index
                    // is reset so packing starts with the root item.
                    gridRows.destZipFile = new ZipFile(comFolderTmpL, currentDestFolder);
                    index = -1;
                    CopyFolderForZip(comFolderTmpL, -1, false);
                    gridRows.destZipFile.Save();
                }
                else if (workingMode == 12)
                {
                    gridRows.sourceZipFile = new ZipFile(currentSourceFolder);
                    // DoWork runs off the UI thread, so the bar's maximum is changed through
                    // Invoke. The compressed size in thousands is doubled because the extraction,
                    // through the bar handed to sourceZipFile, and the upload, through
                    // ReportProgress, both advance the same bar.
                    Invoke((MethodInvoker)delegate
                    {
                        toolStripProgressBar1.Maximum = Convert.ToInt32((gridRows.sourceZipFile.totalCompressSize) / 1000);
                        toolStripProgressBar1.Maximum *= 2;
                    });
                    gridRows.sourceZipFile.progressBar = toolStripProgressBar1;
                    gridRows.sourceZipFile.ExtractFolder(gridRows.sourceZipFile.myFolder.myList[0], comFolderTmpL);

                    ftpDestServerName = folderSelect.ftpDestServerName;
                    ftpDestUserName = folderSelect.ftpDestUserName;
                    ftpDestPassword = folderSelect.ftpDestPassword;

                    // Uploads the staged copy; a slash is appended to the local path first.
                    CopyFolder2Ftp(comFolderTmpL + "/", ftpDestServerName, false, true, 0);
                }
            }

        }

        /// <summary>
        /// Runs on the UI thread after either worker ends. e is null when the archive-to-archive
        /// branch of the New Scene handler calls this method directly, so e is tested before use.
        /// </summary>
        private void backgroundWorker_RunWorkerCompleted(
            object sender, RunWorkerCompletedEventArgs e)
        {
            if (sender.Equals(backgroundWorker1))
            {
                // doSync disabled the scene list for the length of the scan.
                comboBoxSyncs.Enabled = true;
            }
            // A failed scan leaves a partial grid, so the grid is cleared. The new-scene flag is
            // also reset, so a later scan does not save a snapshot.
            if (e != null && e.Error != null)
            {
                toolStripProgressBar1.Visible = false;
                comeFromNewSyncPointToolStripMenuItem = false;
                if (sender.Equals(backgroundWorker1))
                {
                    gridRows.clear();
                }
                MessageBox.Show(e.Error.Message);
            }
            else if (sender.Equals(backgroundWorker1))
            {
                // Scan finished: the bar is filled, the grid gets its root paths, and the
                // changed-row list used by the previous and next buttons is rebuilt.
                toolStripProgressBar1.Value = toolStripProgressBar1.Maximum;
                toolStripProgressBar1.Visible = false;

                //==> for the row changed color
                gridRows.rootPathSource = comboBoxSourcePath.Text;
                gridRows.rootPathDest = comboBoxDestPath.Text;
                resetChangedRows();
                // Byte totals are converted to megabytes with the format 0,0.0. For example,
                // 1,610,612,736 bytes / 1024 / 1024 = 1536, which shows as 1,536.0M.
                toolStripStatusLabel2.Text = "Left size: " + ((gridRows.sourceSize) / 1024f / 1024f).ToString("0,0.0") + "M,  " +
                     "Right size: " + ((gridRows.destSize) / 1024f / 1024f).ToString("0,0.0") + "M"; ;
                toolStripStatusLabel1.Text = "  Compare time: " + DateTime.Now.ToString("g");
                hasScaned = true;
                this.Text = "Current Scene: " + comboBoxSyncs.Text;

                //-->if the sync is from createing a new sync scene to update the database
                if (comeFromNewSyncPointToolStripMenuItem)
                {
                    // First scan of a newly created scene: its snapshot is written with ids from
                    // 1. The grid is then shown without snapshot flags, and the database button
                    // takes image 12.
                    comeFromNewSyncPointToolStripMenuItem = false;
                    maxSubSyncId = 0;
                    saveSubRowsToDatabase(-1, -1);
                    adpSubSync.Update(myData.subSyncs);

                    textBoxUpdateTime.Text = Convert.ToDateTime(currentSync["indate"]).ToString("g");
                    toolStripButtonShowDatabase.Enabled = true;
                    toolStripButtonDeleteSync.Enabled = true;

                    toolStripButtonShowDatabase.Image = imageList1.Images[12];
                    gridRows.hasDataBase = false;
                    gridRows.showDatabase(false);
                }
                // drawRows paints the rows collected during the scan; the path handlers are
                // re-armed afterwards.
                gridRows.drawRows();
                gridRows.Focus();

                goThroughPathChanged = true;
            }
            else
            {
                // backgroundWorker2 finished a copy, so the scene is recorded. adpSync.Update
                // inserts the row and Adapter_RowUpdated writes the generated key back, which lets
                // syncId be read a few lines below.
                DataRow newSync = myData.syncs.NewRow();
                newSync["sourcePath"] = currentSourceFolder;
                newSync["destPath"] = currentDestFolder;
                newSync["syncName"] = folderSelect.textBoxSyncName.Text;
                newSync["comments"] = folderSelect.textBoxComments.Text;
                newSync["indate"] = DateTime.Now;
                newSync["workingMode"] = workingMode;
                myData.syncs.Rows.Add(newSync);
                adpSync.Update(newSync);
                currentSyncId = Convert.ToInt64(newSync["syncId"]);
                currentSync = newSync;

                // Destination FTP details are stored with whichSide 2 for modes whose units digit
                // is 2, and source details with whichSide 20 for modes whose tens digit is 2.
                // comboBoxSyncs_SelectedIndexChanged reads them back with the same values.
                if (workingMode == 2 || workingMode == 12 || workingMode == 22)
                {
                    DataRow ftpInfo2 = myData.ftpInfo.NewRow();
                    ftpInfo2["syncId"] = currentSyncId;
                    ftpInfo2["whichSide"] = 2;
                    ftpInfo2["serverName"] = ftpDestServerName;
                    ftpInfo2["userName"] = ftpDestUserName;
                    ftpInfo2["password"] = ftpDestPassword;
                    myData.ftpInfo.Rows.Add(ftpInfo2);
                    adpFtpInfo.Update(ftpInfo2);
                    gridRows.ftpDestServerName = ftpDestServerName;
                    gridRows.ftpDestUserName = ftpDestUserName;
                    gridRows.ftpDestPassword = ftpDestPassword;
                }
                if (workingMode == 20 || workingMode == 21 || workingMode == 22)
                {
                    DataRow ftpInfo20 = myData.ftpInfo.NewRow();
                    ftpInfo20["syncId"] = currentSyncId;
                    ftpInfo20["whichSide"] = 20;
                    ftpInfo20["serverName"] = ftpSourceServerName;
                    ftpInfo20["userName"] = ftpSourceUserName;
                    ftpInfo20["password"] = ftpSourcePassword;
                    myData.ftpInfo.Rows.Add(ftpInfo20);
                    adpFtpInfo.Update(ftpInfo20);
                    gridRows.ftpSourceServerName = ftpSourceServerName;
                    gridRows.ftpSourceUserName = ftpSourceUserName;
                    gridRows.ftpSourcePassword = ftpSourcePassword;
                }
                // Path texts are set with the handlers disarmed, so the text change does not
                // deselect the scene being created. The selection is made with the scene handler
                // suppressed, and doSync then scans with the new-scene flag raised.
                goThroughPathChanged = false;
                comboBoxSourcePath.Text = currentSourceFolder;
                goThroughPathChanged = false;
                comboBoxDestPath.Text = currentDestFolder;
                goThroughPathChanged = true;
                fillComboBoxSyncs(sortScenesBy);
                tempLetComboBoxSyncsSelectEventInActive = true;
                comboBoxSyncs.SelectedItem = folderSelect.textBoxSyncName.Text;
                tempLetComboBoxSyncsSelectEventInActive = false;
                comeFromNewSyncPointToolStripMenuItem = true;

                doSync();
            }
            toolStripButtonCompare.Enabled = true;
            toolStripButtonWriteToRight.Enabled = true;
            toolStripButtonWriteToLeft.Enabled = true;

            // FTP on either side disables the Sync button: the units digit of 12 is 2, and the
            // tens digit of 20 or 21 is 2. Mode 11, with units 1 and tens 1, leaves it enabled.
            if ((workingMode - workingMode / 10 * 10 == 2) || (workingMode / 10 == 2))
            {
                toolStripButtonSync.Enabled = false;
            }
            else
            {
                toolStripButtonSync.Enabled = true;
            }


        }

        /// <summary>
        /// ProgressPercentage carries an increment in thousands of bytes, not a percentage. If
        /// adding it would reach the maximum, the maximum is raised to the new value plus a tenth.
        /// For example, value 90, maximum 100 and increment 20 give a maximum of 110, then 121, and
        /// a value of 110.
        /// </summary>
        private void backgroundWorker1_ProgressChanged(
            object sender, ProgressChangedEventArgs e)
        {
            int tmpValue = e.ProgressPercentage;
            // backgroundWorker2 reports the path being packed as UserState with an increment of 0,
            // and it appears in the title bar.
            if (e.UserState != null)
            {
                this.Text = (string)e.UserState;
            }

            if (toolStripProgressBar1.Value + tmpValue < toolStripProgressBar1.Maximum)
            {
                toolStripProgressBar1.Value += tmpValue;
                toolStripProgressBar1.Invalidate();
            }
            else
            {
                toolStripProgressBar1.Maximum = toolStripProgressBar1.Value + tmpValue;
                toolStripProgressBar1.Maximum = toolStripProgressBar1.Maximum + toolStripProgressBar1.Maximum / 10;
                toolStripProgressBar1.Value += tmpValue;
                toolStripProgressBar1.Invalidate();
            }
        }

        /// <summary>
        /// Prepares the application folder and database, reads the options, builds the grid, loads
        /// scenes and history, and runs the licence checks. The mode combo handlers are hooked only
        /// after all of that.
        /// </summary>
        private void Form1_Load(object sender, EventArgs e)
        {
            Environment.SpecialFolder folder = Environment.SpecialFolder.Personal;

            // The database file is copied from MySync0 in the working directory when the
            // application folder is new, and whenever the file is absent from it.
            string appPath = Path.Combine(System.Environment.GetFolderPath(folder), "CompareDiff");
            if (!Directory.Exists(appPath))
            {
                Directory.CreateDirectory(appPath);
                File.Copy("MySync0", appPath + "\\mySync");
            }
            else
            {
                if (!File.Exists(appPath + "\\mySync"))
                    File.Copy("MySync0", appPath + "\\mySync");
            }
            // Leftovers from an earlier session are removed from both scratch folders without
            // deleting the folders themselves.
            comFolderTmpL = Path.Combine(appPath, "tmp\\l");
            if (!Directory.Exists(comFolderTmpL))
            {
                Directory.CreateDirectory(comFolderTmpL);
            }
            else
            {
                string[] Dirs = Directory.GetDirectories(comFolderTmpL);
                string[] Files = Directory.GetFiles(comFolderTmpL);
                foreach (string dir in Dirs)
                {
                    Directory.Delete(dir, true);
                }
                foreach (string file in Files)
                {
                    File.Delete(file);
                }
            }
            comFolderTmpR = Path.Combine(appPath, "tmp\\r");
            if (!Directory.Exists(comFolderTmpR))
            {
                Directory.CreateDirectory(comFolderTmpR);
            }
            else
            {
                string[] Dirs = Directory.GetDirectories(comFolderTmpR);
                string[] Files = Directory.GetFiles(comFolderTmpR);
                foreach (string dir in Dirs)
                {
                    Directory.Delete(dir, true);
                }
                foreach (string file in Files)
                {
                    File.Delete(file);
                }
            }

            // All adapters get the same connection, so identity reads and updates work on one
            // database file.
            ceConnect1.ConnectionString =
        "Data Source=" + appPath + "\\mySync;Password=DB_PASSWORD_PLACEHOLDER";
            adpParaMeters.Connection = ceConnect1;
            adpSync.Connection = ceConnect1;
            adpSubSync.Connection = ceConnect1;
            adpFtpInfo.Connection = ceConnect1;
            adpHistory.Connection = ceConnect1;

            // Both modes start at Folder before their SelectedIndexChanged handlers are attached
            // at the end of this method. Setting them here therefore does not call gridRows.Focus
            // before gridRows exists.
            comboBoxLeftMode.SelectedIndex = 0;
            comboBoxRightMode.SelectedIndex = 0;


            Application.ApplicationExit += new EventHandler(Application_ApplicationExit);
            ntIcon.Icon = new System.Drawing.Icon("../images/syncs.ico");
            ntIcon.Visible = true;

            // ParaMeters.Rows.Find returns null for a key that is not present, and the indexer on
            // the following line would then throw, so keys 11 to 16 must exist in the database.
            adpParaMeters.Fill(myData.ParaMeters);

            int theKey; // is selected extention
            theKey = 11;
            selectedExtRow = myData.ParaMeters.Rows.Find(theKey);
            selectedExtention = selectedExtRow["paraValue"].ToString();

            theKey = 12; // is Show Legend
            showLegendRow = myData.ParaMeters.Rows.Find(theKey);
            // Only the exact text yes turns a flag on. Any other stored value, including no or
            // false, reads as off.
            if (showLegendRow["paraValue"].ToString() == "yes")
            {
                showLegend = true;
                panelLegend.Visible = true;
            }
            else
            {
                showLegend = false;
                panelLegend.Visible = false;
            }


            theKey = 13; // is ignore folder diff
            ignoreFolderDiffRow = myData.ParaMeters.Rows.Find(theKey);
            if (ignoreFolderDiffRow["paraValue"].ToString() == "yes")
            {
                ignoreFolderDiff = true;
            }
            else
            {
                ignoreFolderDiff = false;
            }

            theKey = 14; // is distinguish file name case
            distinguishFileNameCaseRow = myData.ParaMeters.Rows.Find(theKey);
            if (distinguishFileNameCaseRow["paraValue"].ToString() == "yes")
            {
                distinguishFileNameCase = true;
            }
            else
            {
                distinguishFileNameCase = false;
            }


            theKey = 15; // is expand folder when scan
            expandFolderWhenScanRow = myData.ParaMeters.Rows.Find(theKey);
            if (expandFolderWhenScanRow["paraValue"].ToString() == "yes")
            {
                expandFolderWhenScan = true;
            }
            else
            {
                expandFolderWhenScan = false;
            }

            theKey = 16; // is sort scenes by
            sortScenesByRow = myData.ParaMeters.Rows.Find(theKey);
            // Any stored value other than 1 sorts the scenes by date.
            if (sortScenesByRow["paraValue"].ToString() == "1")
            {
                sortScenesBy = 1;
            }
            else
            {
                sortScenesBy = 2;
            }


            // The diff label reads current/total(extension) and shows 0/0 until a scan fills the
            // changed-row list.
            toolStripLabelDiffNo.Text = "0/0(" + selectedExtention + ")";
            listGosIntogridRows.Add(toolStripButtonCheckAll);
            listGosIntogridRows.Add(toolStripLabelDiffNo);
            listGosIntogridRows.Add(selectedExtention);
            listGosIntogridRows.Add(toolStripProgressBar1);
            listGosIntogridRows.Add(toolStripStatusLabel3);
            // Gridrows receives the shared toolbar and status controls in the list order built
            // above.
            gridRows = new Gridrows(listGosIntogridRows);
            panelForMyGrids.Controls.Add(gridRows);
            gridRows.Dock = DockStyle.Fill;
            gridRows.dataGridView1.MouseEnter += new EventHandler(dataGridView1_MouseEnter);
            toolStripButtonCheckAll.Image = IconUnChecked;

            // Inserts into syncs and selectHistory need their generated keys in the DataRow, so
            // the handler reads them back after each insert.
            adpSync.Adapter.RowUpdated += new SqlCeRowUpdatedEventHandler(Adapter_RowUpdated);
            adpHistory.Adapter.RowUpdated += new SqlCeRowUpdatedEventHandler(Adapter_RowUpdated);

            // Tables are loaded fully into memory. Scene lookups, snapshot caching in doSync and
            // FTP detail lookups later read from these copies.
            adpSync.Fill(myData.syncs);
            adpFtpInfo.Fill(myData.ftpInfo);
            adpSubSync.Fill(myData.subSyncs);
            adpHistory.Fill(myData.selectHistory);
            // History rows sorted newest first feed both path combos and historyRows in the same
            // order. This keeps item i of each combo and historyRows[i] as one pair.
            DataRow[] historyRowsArray = myData.selectHistory.Select("", "indate DESC");
            foreach (DataRow row in historyRowsArray)
            {
                comboBoxSourcePath.Items.Add(row["sourcePath"].ToString());
                comboBoxDestPath.Items.Add(row["destPath"].ToString());
                historyRows.Add(row);
            }
            // Toggles showDatabase from its initial true to false. No scene is selected yet, so no
            // scan starts.
            toolStripButtonShowDatabase_Click(null, null);
            // Licence and trial checks; they may end the application or set rowsAcounts.
            initProcess();

            fillComboBoxSyncs(sortScenesBy);

            comboBoxLeftMode.SelectedIndexChanged+=new EventHandler(comboBoxLeftMode_SelectedIndexChanged);
            comboBoxRightMode.SelectedIndexChanged+=new EventHandler(comboBoxRightMode_SelectedIndexChanged);

            // rowsAcounts holds the decrypted constant only after initProcess has passed its
            // checks. Otherwise gridRows is set to null, leaving the form without its grid.
            if (rowsAcounts != DecryptString("hS3Jm05S9Ihb3/Okc65AeP==", "PASSPHRASE_PLACEHOLDER"))
            {
                gridRows = null;
            }

        }


        private void dataGridView1_MouseEnter(object sender, EventArgs e)
        {
        }



        /// <summary>
        /// Rebuilds the scene list while keeping the current selection by name. Entry 0 is a blank
        /// meaning no scene, followed by the scene names sorted by syncName (1) or indate (any
        /// other value). The selection is restored with the scene handler suppressed, so no scene
        /// is reloaded.
        /// </summary>
        private void fillComboBoxSyncs(int scenesBy)
        {
            StringBuilder nowSync = null;
            if (comboBoxSyncs.Items.Count > 0)
            {
                nowSync = new StringBuilder(comboBoxSyncs.SelectedItem.ToString());
            }
            comboBoxSyncs.Items.Clear();
            StringBuilder sortscene = new StringBuilder();
            if (scenesBy == 1)
            {
                sortscene.Append("syncName");
            }
            else
            {
                sortscene.Append("indate");
            }
            comboBoxSyncs.Items.Add("");
            DataRow[] rows = myData.syncs.Select("", sortscene.ToString());
            foreach (DataRow row in rows)
            {
                comboBoxSyncs.Items.Add(row["syncName"]);
            }
            tempLetComboBoxSyncsSelectEventInActive = true;
            if (nowSync != null)
                comboBoxSyncs.SelectedItem = nowSync.ToString();
            else
                comboBoxSyncs.SelectedIndex = 0;
            tempLetComboBoxSyncsSelectEventInActive = false;
        }

        /// <summary>
        /// Hides and disposes the tray icon before Environment.Exit ends the process, so the icon
        /// does not remain in the notification area.
        /// </summary>
        private void Application_ApplicationExit(object sender, EventArgs e)
        {
            ntIcon.Visible = false;
            ntIcon.Dispose();
            Environment.Exit(0);
        }

        // this is for scanning up and down key.
        protected override bool ProcessKeyPreview(ref Message m)
        {
            // Messages whose text names WM_KEYDOWN or WM_CHAR pass through untouched, so only the
            // other key messages routed here, such as key-up, reach the switch. WParam holds the
            // virtual key code, and Up or Down moves the grid selection by one row. Returning
            // false lets normal processing continue.
            if (m.ToString().ToLower().Contains("wm_keydown") || m.ToString().ToLower().Contains("wm_char"))
            {
                return false;
            }
            switch (m.WParam.ToInt32())
            {
                case (int)Keys.Left:
                    System.Console.Write("you pressed the left arrow!\n");
                    break;
                case (int)Keys.Up:
                    System.Console.Write("you pressed the up arrow!\n");
                    gridRows.selectNextRow(-1);
                    break;
                case (int)Keys.Right:
                    System.Console.Write("you pressed the right arrow!\n");
                    break;
                case (int)Keys.Down:
                    System.Console.Write("you pressed the down arrow!\n");
                    gridRows.selectNextRow(1);
                    break;
            }

            return false;
        }

        private void Adapter_RowUpdated(object sender, SqlCeRowUpdatedEventArgs e)
        {
            if (e.StatementType == StatementType.Insert)
            {
                long newKey = 0;
                if (e.Command.Connection.State == ConnectionState.Closed)
                    e.Command.Connection.Open();
                SqlCeCommand idcommand = new SqlCeCommand("SELECT @@IDENTITY", e.Command.Connection);
                // Set the command type to text.
                idcommand.CommandType = CommandType.Text;

                // Get the new value
                newKey = Convert.ToInt64(idcommand.ExecuteScalar());
                idcommand.Dispose();

                e.Row[e.Row.Table.PrimaryKey[0].ColumnName] = newKey;
            }
        }

        /// <summary>
        /// Starts an ad-hoc or scene scan from the path boxes. It derives workingMode, records the
        /// pair in history, checks that both sides exist or connect, and then calls doSync.
        /// </summary>
        private void toolStripButtonCompare_Click(object sender, EventArgs e)
        {
            // Same licence gate as in Form1_Load, repeated on each compare.
            if (rowsAcounts != DecryptString("hS3Jm05S9Ihb3/Okc65AeP==", "PASSPHRASE_PLACEHOLDER"))
            {
                gridRows = null;
            }

            #region[decide the workingMode]

            // A selected scene whose stored paths no longer match the boxes is dropped, turning
            // the compare into an ad-hoc one. Setting index 0 runs the scene handler, which clears
            // the grid.
            if (comboBoxSyncs.SelectedIndex > 0)
            {
                string selectedItem = (string)comboBoxSyncs.Items[comboBoxSyncs.SelectedIndex];
                DataRow[] rows = myData.syncs.Select("syncName='" + selectedItem.Replace("'", "''") + "'");
                if ((comboBoxSourcePath.Text != rows[0]["sourcePath"].ToString()) ||
                    (comboBoxDestPath.Text != rows[0]["destPath"].ToString()))
                {
                    comboBoxSyncs.SelectedIndex = 0;
                    this.Text = "Current Sync: ";
                    comboBoxSyncs.Text = "";
                    textBoxUpdateTime.Text = "";
                }

            }
            else if (comboBoxSyncs.SelectedIndex == 0)
            {
                // No scene: workingMode is built from the mode combos, tens for the left and units
                // for the right. For example, left .Exc file (1) and right Ftp (2) give 10 + 2 =
                // 12.
                this.Text = "Current Sync: ";

                workingMode = 0;
                if (comboBoxLeftMode.SelectedIndex == 1)
                        workingMode += 10;
                else if(comboBoxLeftMode.SelectedIndex == 2)
                                workingMode += 20;
                if (comboBoxRightMode.SelectedIndex == 1)
                    workingMode += 1;
                else if (comboBoxRightMode.SelectedIndex == 2)
                            workingMode += 2;

            }
            #endregion[decide the workingMode]

            if (comboBoxSourcePath.Text.Trim() == "" || comboBoxDestPath.Text.Trim() == "")
            {
                MessageBox.Show("Note: Source or Destination shouldn't be empty");
                return;
            }

            // save to history
            int oldIndex1 = comboBoxSourcePath.Items.IndexOf(comboBoxSourcePath.Text);
            // A history entry counts only when one index holds both texts; the destination's index
            // is tried first, then the source's. For example, source found at 3 and destination at
            // 5, where neither entry 3 nor entry 5 holds both, leaves the indices unequal and adds
            // a new pair.
            int oldIndex2 = comboBoxDestPath.Items.IndexOf(comboBoxDestPath.Text);
            if (oldIndex2 > -1 && comboBoxSourcePath.Items[oldIndex2].ToString() == comboBoxSourcePath.Text)
            {
                oldIndex1 = oldIndex2;
            }
            else if (oldIndex1 > -1 && comboBoxDestPath.Items[oldIndex1].ToString() == comboBoxDestPath.Text)
            {
                oldIndex2 = oldIndex1;
            }
            // New pair: it is inserted at the top of both combos and of historyRows. Past
            // historyMaxLimit rows, the last history row is deleted and the last item of each
            // combo removed, keeping the three lists aligned.
            if (oldIndex1 != oldIndex2 || oldIndex1 < 0)
            {
                comboBoxSourcePath.Items.Insert(0, comboBoxSourcePath.Text);
                comboBoxDestPath.Items.Insert(0, comboBoxDestPath.Text);
                DataRow selectHistory = myData.selectHistory.NewRow();
                selectHistory["indate"] = DateTime.Now;
                selectHistory["sourcePath"] = comboBoxSourcePath.Text;
                selectHistory["destPath"] = comboBoxDestPath.Text;
                selectHistory["sourceFolderMode"] = comboBoxLeftMode.SelectedIndex;
                selectHistory["destFolderMode"] = comboBoxRightMode.SelectedIndex;
                myData.selectHistory.Rows.Add(selectHistory);
                historyRows.Insert(0, selectHistory);
                if (myData.selectHistory.Rows.Count > historyMaxLimit)
                {
                    historyRows[historyRows.Count - 1].Delete();
                    historyRows.RemoveAt(historyRows.Count - 1);
                    comboBoxSourcePath.Items.RemoveAt(comboBoxSourcePath.Items.Count - 1);
                    comboBoxDestPath.Items.RemoveAt(comboBoxDestPath.Items.Count - 1);
                }
            }
            else if (oldIndex1 > 0)
            {
                // Existing pair below the top: its row gets a fresh indate and moves to index 0 in
                // historyRows and in both combos. A pair already at index 0 needs no move.
                DataRow rowChanged = historyRows[oldIndex1];
                rowChanged["indate"] = DateTime.Now;
                historyRows.Remove(rowChanged);
                historyRows.Insert(0, rowChanged);
                string lastName = (string)comboBoxSourcePath.Items[oldIndex1];
                comboBoxSourcePath.Items.RemoveAt(oldIndex1);
                comboBoxSourcePath.Items.Insert(0, lastName);
                lastName = (string)comboBoxDestPath.Items[oldIndex1];
                comboBoxDestPath.Items.RemoveAt(oldIndex1);
                comboBoxDestPath.Items.Insert(0, lastName);
            }

            // Index 0 of both combos is selected with the path handlers disarmed and
            // ifFtpNeedReInputInfo false, so the selection neither mirrors nor clears FTP details.
            // The history table is then saved, including inserts and deletions.
            ifFtpNeedReInputInfo = false;
            goThroughPathChanged = false;
            comboBoxSourcePath.SelectedIndex = 0;
            goThroughPathChanged = true;
            ifFtpNeedReInputInfo = false;
            goThroughPathChanged = false;
            comboBoxDestPath.SelectedIndex = 0;
            goThroughPathChanged = true;
            ifFtpNeedReInputInfo = true;
            adpHistory.Update(myData.selectHistory);

            // check the source and destination
            bool leftContinue = false, rightContinue = false;
            // Left check by tens digit: a folder must exist, an archive file must exist, and an
            // FTP server must pass the connection test.
            if (workingMode < 10)
            {
                leftContinue = Directory.Exists(comboBoxSourcePath.Text.Trim());
            }
            else if ((workingMode / 10) == 1)
            {
                leftContinue = File.Exists(comboBoxSourcePath.Text.Trim());
            }
            else if ((workingMode / 10) == 2)
            {
                // FTP on both sides is refused.
                if (workingMode - workingMode / 10 * 10 == 2)
                {
                    MessageBox.Show("CompareDiff doesn't support FTP to FTP mode.");
                    return;
                }

                // Without a scene, the details come from the login dialog, and a cancelled or
                // incomplete login stops the compare. With a scene, the details loaded by the
                // scene handler are used.
                if (comboBoxSyncs.SelectedIndex == 0)
                {
                    if (!ftpSetupInfoCompleted)
                    {
                        buttonBrowseSource_Click(null, null);
                    }
                    if (!ftpSetupInfoCompleted)
                        return;
                }
                ftpSourceArray.Clear();
                gridRows.ftpSourceServerName = ftpSourceServerName;
                gridRows.ftpSourceUserName = ftpSourceUserName;
                gridRows.ftpSourcePassword = ftpSourcePassword;

                // Constructed here with true, and with false in populateData; only backMessage is
                // read here, and the text Passed lets the scan go on. Any other text is shown to
                // the user.
                FtpSync ftpSource = new FtpSync(ftpSourceServerName, ftpSourceUserName, ftpSourcePassword, true, myKey);
                if (ftpSource.backMessage == "Passed")
                {
                    leftContinue = true;
                }
                else
                {
                    MessageBox.Show(ftpSource.backMessage);
                    return;
                }
            }

            // Right check by units digit, mirroring the left check.
            if (workingMode - workingMode / 10 * 10 == 0)
            {
                rightContinue = Directory.Exists(comboBoxDestPath.Text.Trim());
            }
            else if (workingMode - workingMode / 10 * 10 == 1)
            {
                rightContinue = File.Exists(comboBoxDestPath.Text.Trim());
            }
            else if (workingMode - workingMode / 10 * 10 == 2)
            {
                if (workingMode / 10 == 2)
                {
                    MessageBox.Show("CompareDiff doesn't support FTP to FTP mode.");
                    return;
                }

                if (comboBoxSyncs.SelectedIndex == 0)
                {
                    if (!ftpSetupInfoCompleted)
                    {
                        buttonBrowseDest_Click(null, null);
                    }
                    if (!ftpSetupInfoCompleted)
                        return;
                }
                ftpDestArray.Clear();
                gridRows.ftpDestServerName = ftpDestServerName;
                gridRows.ftpDestUserName = ftpDestUserName;
                gridRows.ftpDestPassword = ftpDestPassword;
                FtpSync ftpDest = new FtpSync(ftpDestServerName, ftpDestUserName, ftpDestPassword, true, myKey);
                if (ftpDest.backMessage == "Passed")
                {
                    rightContinue = true;
                }
                else
                {
                    MessageBox.Show(ftpDest.backMessage);
                    return;
                }
            }

            // start to scan
            if (leftContinue == true && (rightContinue != false))
            {
                // doSync returns true only when the scan worker was started. The buttons then stay
                // disabled until the completion handler re-enables them.
                Cursor.Current = Cursors.WaitCursor;
                currentSourceFolder = comboBoxSourcePath.Text.Trim();
                currentDestFolder = comboBoxDestPath.Text.Trim();

                if (doSync() == true)
                {
                    toolStripButtonCompare.Enabled = false;
                    toolStripButtonWriteToRight.Enabled = false;
                    toolStripButtonWriteToLeft.Enabled = false;
                    toolStripButtonSync.Enabled = false;
                }
                Cursor.Current = Cursors.Default;
            }
            else if (leftContinue == false)
            {
                MessageBox.Show("Source path not existed. Check the path name or you may need change the folder type.");
                gridRows.clear();
            }
            else if (rightContinue == false)
            {
                MessageBox.Show("Destination path not existed. Check the path name or you may need change the folder type.");
                gridRows.clear();
            }

            // A new scan resets the collapse button, so its next click passes false to
            // expandCollapseAll.
            isExpand = false;
            toolStripButtonCollapse.Image = imageList1.Images[13];
            toolStripButtonCollapse.ToolTipText = "Collapse First level Folders";
            toolStripStatusLabel3.Text = "";
        }

        /// <summary>
        /// Loads the chosen scene: fills the path boxes, restores workingMode, checks each side,
        /// offers to fix a missing side, restores the mode combos and scans. The blank entry 0
        /// instead turns snapshot display off and clears the grid.
        /// </summary>
        private void comboBoxSyncs_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (tempLetComboBoxSyncsSelectEventInActive)
                return;
            label9.Focus();
            Cursor.Current = Cursors.WaitCursor;
            if (comboBoxSyncs.SelectedIndex > 0)
            {
                string selectedItem = (string)comboBoxSyncs.Items[comboBoxSyncs.SelectedIndex];
                // Single quotes are doubled for DataTable filter syntax. Scene names are checked
                // for uniqueness when scenes are created, so rows[0] is the scene.
                DataRow[] rows = myData.syncs.Select("syncName='" + selectedItem.Replace("'", "''") + "'");
                goThroughPathChanged = false;
                comboBoxSourcePath.Text = rows[0]["sourcePath"].ToString();
                goThroughPathChanged = false;
                comboBoxDestPath.Text = rows[0]["destPath"].ToString();
                goThroughPathChanged = true;

                workingMode = Convert.ToInt32(rows[0]["workingMode"]);

                //==> tail with the odd conditions, when  (workingMode  is set, and exc/ftp or directory dosn't exist
                // Select another style and save them and scan them again

                int m = workingMode / 10;


                // check Source Path
                bool oddCondition = false;
                // Source side, by tens digit m: a folder or archive that no longer exists, or an
                // FTP server that fails the test, raises oddCondition.
                if (m == 0)
                {
                    if (Directory.Exists(comboBoxSourcePath.Text) == false)
                    {
                        oddCondition = true;
                    }
                }
                else if (m == 1)
                {
                    if (File.Exists(comboBoxSourcePath.Text) == false)
                    {
                        oddCondition = true;
                    }
                }
                else if (m == 2)
                {
                    // The source's FTP details are the ftpInfo row with whichSide 20 for this
                    // scene. They are copied to the form fields, the grid and the path box.
                    DataRow[] rows2 = myData.ftpInfo.Select("whichSide=20 and syncId=" + rows[0]["syncId"].ToString());
                    ftpSourceServerName = rows2[0]["serverName"].ToString();
                    ftpSourceUserName = rows2[0]["userName"].ToString();
                    ftpSourcePassword = rows2[0]["password"].ToString();
                    comboBoxLeftMode.SelectedIndex = 2;

                    gridRows.ftpSourceServerName = ftpSourceServerName;
                    gridRows.ftpSourceUserName = ftpSourceUserName;
                    gridRows.ftpSourcePassword = ftpSourcePassword;
                    goThroughPathChanged = false;
                    comboBoxSourcePath.Text = ftpSourceServerName;
                    goThroughPathChanged = true;

                    FtpSync ftpSource = new FtpSync(ftpSourceServerName, ftpSourceUserName, ftpSourcePassword, true, myKey);
                    if (ftpSource.backMessage != "Passed")
                    {
                        oddCondition = true;
                    }
                }

                bool hasChanged = false;
                // ReSelectFolder offers a new path and mode, and Cancel deselects the scene and
                // clears the grid. With Save checked, the type is inferred again from the text
                // (.exc extension 1, containing ftp 2, otherwise 0) and replaces the tens digit.
                // For example, workingMode 12 with a new folder source becomes 0 * 10 + 2 = 2.
                if (oddCondition)
                {
                    ReSelectFolder frmSelectAnotherFolder = new ReSelectFolder();
                    frmSelectAnotherFolder.label1.Text = "Source is not existed.\r\n" +
                        " If it is just because the path name changed please enter the correct one.";
                    frmSelectAnotherFolder.textBox1.Text = comboBoxSourcePath.Text;
                    frmSelectAnotherFolder.buttonOk.DialogResult = DialogResult.OK;
                    frmSelectAnotherFolder.buttonCancel.DialogResult = DialogResult.Cancel;

                    if (m == 0)
                    {
                        frmSelectAnotherFolder.comboBoxMode.SelectedIndex = 0;
                    }
                    else if(m == 1)
                    {
                        frmSelectAnotherFolder.comboBoxMode.SelectedIndex = 1;
                    }
                    else
                    {
                        frmSelectAnotherFolder.comboBoxMode.SelectedIndex = 2;
                    }


                    DialogResult rslt = frmSelectAnotherFolder.ShowDialog();
                    if (rslt == DialogResult.OK)
                    {
                        goThroughPathChanged = false;
                        comboBoxSourcePath.Text = frmSelectAnotherFolder.textBox1.Text;
                        goThroughPathChanged = true;
                        comboBoxLeftMode.SelectedIndex = frmSelectAnotherFolder.comboBoxMode.SelectedIndex;
                        if (frmSelectAnotherFolder.checkBoxSave.Checked)
                        {
                            hasChanged = true;
                            int sModel = -1;
                            if (Path.GetExtension(comboBoxSourcePath.Text).ToLower() == ".exc")
                            {
                                sModel = 1;
                            }
                            else if (comboBoxSourcePath.Text.ToLower().IndexOf("ftp") > -1)
                            {
                                sModel = 2;
                            }
                            else
                            {
                                sModel = 0;
                            }
                            workingMode = sModel * 10 + workingMode - workingMode / 10 * 10;
                        }
                    }
                    else
                    {
                        comboBoxSyncs.SelectedIndex = 0;
                        gridRows.clear();
                        return;
                    }
                }

                // check Destination Path
                m = workingMode - workingMode / 10 * 10;
                // Destination side, by units digit, checked the same way. A saved correction
                // replaces the units digit; for example, 12 with a new archive destination becomes
                // 1 * 10 + 1 = 11.
                oddCondition = false;
                if (m == 0)
                {
                    if (Directory.Exists(comboBoxDestPath.Text) == false)
                    {
                        oddCondition = true;
                    }
                }
                else if (m == 1)
                {
                    if (File.Exists(comboBoxDestPath.Text) == false)
                    {
                        oddCondition = true;
                    }
                }
                else if (m == 2)
                {
                    // The destination's FTP details are the ftpInfo row with whichSide 2 for this
                    // scene.
                    DataRow[] rows2 = myData.ftpInfo.Select("whichSide=2 and syncId=" + rows[0]["syncId"].ToString());
                    ftpDestServerName = rows2[0]["serverName"].ToString();
                    ftpDestUserName = rows2[0]["userName"].ToString();
                    ftpDestPassword = rows2[0]["password"].ToString();
                    comboBoxRightMode.SelectedIndex = 2;

                    gridRows.ftpDestServerName = ftpDestServerName;
                    gridRows.ftpDestUserName = ftpDestUserName;
                    gridRows.ftpDestPassword = ftpDestPassword;

                    goThroughPathChanged = false;
                    comboBoxDestPath.Text = ftpDestServerName;
                    goThroughPathChanged = true;
                    FtpSync ftpDest = new FtpSync(ftpDestServerName, ftpDestUserName, ftpDestPassword, true, myKey);
                    if (ftpDest.backMessage != "Passed")
                    {
                        oddCondition = true;
                    }
                }

                bool hasChangedDest = false;
                if (oddCondition)
                {
                    ReSelectFolder frmSelectAnotherFolder = new ReSelectFolder();
                    frmSelectAnotherFolder.label1.Text = "Destination is not existed.\r\n" +
                        " If it is just because the path name changed please enter the correct one.";
                    frmSelectAnotherFolder.textBox1.Text = comboBoxDestPath.Text;
                    frmSelectAnotherFolder.buttonOk.DialogResult = DialogResult.OK;
                    frmSelectAnotherFolder.buttonCancel.DialogResult = DialogResult.Cancel;
                    if (m == 0)
                    {
                        frmSelectAnotherFolder.comboBoxMode.SelectedIndex = 0;
                    }
                    else if (m == 1)
                    {
                        frmSelectAnotherFolder.comboBoxMode.SelectedIndex = 1;
                    }
                    else
                    {
                        frmSelectAnotherFolder.comboBoxMode.SelectedIndex = 2;
                    }

                    DialogResult rslt = frmSelectAnotherFolder.ShowDialog();
                    if (rslt == DialogResult.OK)
                    {
                        goThroughPathChanged = false;
                        comboBoxDestPath.Text = frmSelectAnotherFolder.textBox1.Text;
                        goThroughPathChanged = true;
                        comboBoxRightMode.SelectedIndex = frmSelectAnotherFolder.comboBoxMode.SelectedIndex;
                        if (frmSelectAnotherFolder.checkBoxSave.Checked)
                        {
                            hasChangedDest = true;
                            int sModel = -1;
                            if (Path.GetExtension(comboBoxDestPath.Text).ToLower() == ".exc")
                            {
                                sModel = 1;
                            }
                            else if (comboBoxDestPath.Text.ToLower().IndexOf("ftp") > -1)
                            {
                                sModel = 2;
                            }
                            else
                            {
                                sModel = 0;
                            }
                            workingMode = workingMode / 10 * 10 + sModel;
                        }
                    }
                    else
                    {
                        comboBoxSyncs.SelectedIndex = 0;
                        gridRows.clear();
                        return;
                    }
                }

                // Only corrections made with Save checked are written back to the scene row.
                if (hasChanged)
                {
                    rows[0]["sourcePath"] = comboBoxSourcePath.Text;
                    adpSync.Update(rows[0]);
                }
                if (hasChangedDest)
                {
                    rows[0]["destPath"] = comboBoxDestPath.Text;
                    adpSync.Update(rows[0]);
                }

                //===
                if (workingMode == 0)
                {
                    // Mode combos are set here for the non-FTP pairs; doSync sets both combos from
                    // workingMode again before scanning.
                    comboBoxLeftMode.SelectedIndex = 0;
                    comboBoxRightMode.SelectedIndex = 0;
                }
                else if (workingMode == 10)
                {
                    comboBoxLeftMode.SelectedIndex = 1;
                    comboBoxRightMode.SelectedIndex = 0;
                }
                else if (workingMode == 11)
                {
                    comboBoxLeftMode.SelectedIndex = 1;
                    comboBoxRightMode.SelectedIndex = 1;
                }
                else if (workingMode == 1)
                {
                    comboBoxLeftMode.SelectedIndex = 0;
                    comboBoxRightMode.SelectedIndex = 1;
                }

                textBoxUpdateTime.Text = Convert.ToDateTime(rows[0]["indate"]).ToString("g");
                textBoxSyncComments.Text = rows[0]["comments"].ToString();
                // currentSync and currentSyncId identify the scene for saving, deleting and
                // snapshot lookups.
                currentSync = rows[0];
                currentSyncId = Convert.ToInt64(rows[0]["syncId"]);
                toolStripButtonShowDatabase.Enabled = true;
                toolStripButtonDeleteSync.Enabled = true;
                this.Text = "Current Sync: " + comboBoxSyncs.Text;
            }
            else
            {
                // Blank entry: if snapshot display is on, the toggle turns it off.
                if (showDatabase)
                {
                    toolStripButtonShowDatabase_Click(null, null);
                }
                toolStripButtonShowDatabase.Enabled = false;
                toolStripButtonDeleteSync.Enabled = false;

                textBoxUpdateTime.Text = "";
                textBoxSyncComments.Text = "";
                gridRows.clear();
                hasScaned = false;
                return;
            }
            // The scan uses the boxes' current text, which may hold a corrected path.
            currentSourceFolder = comboBoxSourcePath.Text.Trim();
            currentDestFolder = comboBoxDestPath.Text.Trim();

            if (doSync() == true)
            {
                toolStripButtonCompare.Enabled = false;
            }

            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Prepares and starts a scan, returning true only when backgroundWorker1 was started. It
        /// refuses while a scan runs and when both paths are equal ignoring case. It caches the
        /// scene's snapshot rows, clears the grid, sizes the progress bar, and sets up each side as
        /// a path string, an archive root Item or an FTP server before calling RunWorkerAsync.
        /// </summary>
        private bool doSync()
        {
            bool backInfor = false;
            if (backgroundWorker1.IsBusy)
            {
                return backInfor;
            }
            timeUsed = 0;
            if (currentSourceFolder.ToLower() == currentDestFolder.ToLower())
            {
                MessageBox.Show("Source and Destination are same.");
                return backInfor;
            }
            if (showDatabase)
            {
                // Snapshot rows of the current scene, split into files (subType 0) and folders
                // (subType 1). They are materialised with ToList, so the scan thread reads fixed
                // lists.
                rowsSubSyncFiles =
                (from linqRow in myData.subSyncs.AsParallel().AsOrdered()
                where (int)linqRow["subType"] == 0 && (long)linqRow["syncId"] == currentSyncId
                select linqRow).ToList();
                rowsSubSyncFolders =
                    (from linqRow in myData.subSyncs.AsParallel().AsOrdered()
                    where (int)linqRow["subType"] == 1 && (long)linqRow["syncId"] == currentSyncId
                    select linqRow).ToList();
            }


            // Without a scene there is no snapshot to compare against.
            if (comboBoxSyncs.SelectedIndex == 0)
            {
                currentSyncId = -1;
                gridRows.hasDataBase = false;
            }
            else if (showDatabase)
            {
                gridRows.hasDataBase = true;
            }
            gridRows.ignoreFolderDiff = ignoreFolderDiff;
            gridRows.clear();
            level = 0;

            // These sizes set the bar's maximum. A local source folder is measured with
            // gridRows.CopyFolder in test mode, and an archive by its file length. An FTP side
            // counts 0, and the progress handler grows the maximum as bytes arrive.
            long leftSize = 0;
            long rightSize = 0;
            if (workingMode == 0 || workingMode == 1)
            {
                gridRows.CopyFolder(currentSourceFolder, "", true, false);
                leftSize = gridRows.totalSize;
            }
            else if (workingMode == 10 || workingMode == 11)
            {
                // FileInfo.Length throws for a file that does not exist, and the scan is then
                // refused with a message.
                try
                {
                    FileInfo fInfo = new FileInfo(currentSourceFolder);
                    leftSize = fInfo.Length;
                }
                catch (Exception)
                {
                    MessageBox.Show("something is wrong with source file.");
                    return backInfor;
                }
            }

            if (workingMode == 1 || workingMode == 11)
            {

                try
                {
                    FileInfo fInfo = new FileInfo(currentDestFolder);
                    rightSize = fInfo.Length;
                }
                catch (Exception)
                {
                    MessageBox.Show("something is wrong with destination file.");
                    return backInfor;
                }
            }

            toolStripProgressBar1.Visible = true;
            // Maximum in thousands of bytes, plus 5. For example, sides of 2,000,000 and 3,500,000
            // bytes give 3500 + 5 = 3505.
            toolStripProgressBar1.Maximum = Convert.ToInt32(Math.Max(leftSize, rightSize) / 1000);
            toolStripProgressBar1.Maximum += 5;
            toolStripProgressBar1.Value = 0;

            gridRows.currentChange = -1;
            gridRows.syncMode = workingMode;

            // The combos follow the digits of workingMode; for example, 12 selects .Exc file on
            // the left and Ftp on the right.
            comboBoxLeftMode.SelectedIndex = workingMode / 10;
            comboBoxRightMode.SelectedIndex = workingMode - workingMode / 10 * 10;

            // Each branch sets the grid's side flags and root objects. An archive whose folder
            // structure could not be read (myFolder null) stops the scan, and the method returns
            // false.
            if (workingMode == 0)
            {
                gridRows.sourceIsZip = false;
                gridRows.destIsZip = false;
                leftPare4PopulateData = comboBoxSourcePath.Text;
                rightPare4PopulateData = comboBoxDestPath.Text;
            }
            else if (workingMode == 1)
            {
                gridRows.sourceIsZip = false;
                gridRows.destIsZip = true;
                gridRows.destZipFile = new ZipFile(comboBoxDestPath.Text);
                if (gridRows.destZipFile.myFolder == null)
                {


                    return backInfor;
                }
                leftPare4PopulateData = comboBoxSourcePath.Text;
                rightPare4PopulateData = gridRows.destZipFile.myFolder.myList[0];
            }
            else if (workingMode == 10)
            {
                gridRows.sourceIsZip = true;
                gridRows.destIsZip = false;
                gridRows.sourceZipFile = new ZipFile(comboBoxSourcePath.Text);
                if (gridRows.sourceZipFile.myFolder == null)
                {

                    return backInfor;
                }
                leftPare4PopulateData = gridRows.sourceZipFile.myFolder.myList[0];
                rightPare4PopulateData = comboBoxDestPath.Text;
            }
            else if (workingMode == 11)
            {
                gridRows.sourceIsZip = true;
                gridRows.destIsZip = true;
                gridRows.sourceZipFile = new ZipFile(comboBoxSourcePath.Text);
                gridRows.destZipFile = new ZipFile(comboBoxDestPath.Text);
                if (gridRows.sourceZipFile.myFolder == null || gridRows.destZipFile.myFolder == null)
                {

                    return backInfor;
                }
                leftPare4PopulateData = gridRows.sourceZipFile.myFolder.myList[0];
                rightPare4PopulateData = gridRows.destZipFile.myFolder.myList[0];
            }
            else if (workingMode == 2)
            {
                // An FTP destination gets download and upload helpers on the grid for later
                // copying, and the server path becomes the root.
                gridRows.ftpDestDownload = gridRows.FtpDownload();
                gridRows.ftpDestUpload = new FtpUpload(ftpDestUserName, ftpDestPassword);
                leftPare4PopulateData = comboBoxSourcePath.Text;
                rightPare4PopulateData = ftpDestServerName;
            }
            else if (workingMode == 12)
            {
                gridRows.sourceIsZip = true;
                gridRows.sourceZipFile = new ZipFile(comboBoxSourcePath.Text);
                if (gridRows.sourceZipFile.myFolder == null)
                {
                    return backInfor;
                }
                gridRows.ftpDestDownload = gridRows.FtpDownload();
                gridRows.ftpDestUpload = new FtpUpload(ftpDestUserName, ftpDestPassword);

                leftPare4PopulateData = gridRows.sourceZipFile.myFolder.myList[0];
                rightPare4PopulateData = ftpDestServerName;

            }
            else if (workingMode == 21)
            {
                gridRows.destIsZip = true;
                gridRows.destZipFile = new ZipFile(comboBoxDestPath.Text);
                if (gridRows.destZipFile.myFolder == null)
                {
                    return backInfor;
                }
                gridRows.ftpSourceDownload = gridRows.FtpDownload();
                gridRows.ftpSourceUpload = new FtpUpload(ftpSourceUserName, ftpSourcePassword);
                leftPare4PopulateData = ftpSourceServerName;
                rightPare4PopulateData = gridRows.destZipFile.myFolder.myList[0];
            }
            else if (workingMode == 20)
            {
                gridRows.sourceFtp = true;
                gridRows.destFtp = false;
                gridRows.ftpSourceDownload = gridRows.FtpDownload();
                gridRows.ftpSourceUpload = new FtpUpload(ftpSourceUserName, ftpSourcePassword);
                leftPare4PopulateData = ftpSourceServerName;
                rightPare4PopulateData = comboBoxDestPath.Text;
            }

            // The scene list stays disabled until the completion handler re-enables it, so a scene
            // switch cannot start during the scan.
            comboBoxSyncs.Enabled = false;
            backgroundWorker1.RunWorkerAsync();
            backInfor = true;
            return backInfor;
        }

        /// <summary>
        /// Unpacks an ArrayList holding, in order, the source root, destination root, upIndex and
        /// upSyncId into a populateData call.
        /// </summary>
        private void CallPopulateData(object paraListIn)
        {
            Object pareL = ((ArrayList)paraListIn)[0];
            Object pareR = ((ArrayList)paraListIn)[1];
            int upIndex = Convert.ToInt32(((ArrayList)paraListIn)[2]);
            long upSyncId = Convert.ToInt64(((ArrayList)paraListIn)[3]);
            populateData(pareL, pareR, upIndex, upSyncId);
        }

        /// <summary>
        /// Rebuilds gridRows.changedRows from live rows whose changed flag is true or null
        /// (undecided), filtered by selectedExtention. "all" keeps every such row and "all files"
        /// drops folders. An extension keeps rows whose source or destination name has it; for
        /// example, .txt matches report.TXT because the extension is lowercased.
        /// </summary>
        private void resetChangedRows()
        {
            if (selectedExtention == "all")
            {
                var changedRows =
                    from row in gridRows.rows.AsParallel().AsOrdered()
                    where ((row.changed == null) || (row.changed == true)) && (row.isLive == true)
                    select row;

                gridRows.changedRows = changedRows.ToArray<MyRow>();
            }
            else if (selectedExtention == "all files")
            {
                var changedRows =
                    from row in gridRows.rows.AsParallel().AsOrdered()
                    where (row.isFolder == false) && ((row.changed == null) || (row.changed == true)) && (row.isLive == true)
                    select row;

                gridRows.changedRows = changedRows.ToArray<MyRow>();
            }
            else
            {
                var changedRows =
                    from row in gridRows.rows.AsParallel().AsOrdered()
                    where (row.isLive == true) && ((row.changed == null) || (row.changed == true)) &&
                    (((Path.GetExtension(row.sourceRowName).ToLower() == selectedExtention) ||
                    (Path.GetExtension(row.destRowName).ToLower() == selectedExtention)))
                    select row;

                gridRows.changedRows = changedRows.ToArray<MyRow>();
            }
            // The navigator restarts before the first entry, so the counter shows 0/N.
            gridRows.currentChange = -1;
            toolStripLabelDiffNo.Text="0/" + (gridRows.changedRows).Length.ToString() + "(" + selectedExtention + ")";
        }

        /// <summary>
        /// Result of comparing one folder pair. bothSideEquel turns false once any item below
        /// differs. sourceAsDatabase or destAsDatabase turns false once that side differs from the
        /// stored snapshot.
        /// </summary>
        private struct ReturnInfo
        {
            public bool bothSideEquel;
            public bool sourceAsDatabase;
            public bool destAsDatabase;
        }

        /// <summary>
        /// Recursive compare of one folder pair. Each side is typed by its argument: an Item is an
        /// archive folder, a string in an FTP mode is a server folder whose listing is pushed, and
        /// otherwise it is a local folder. Subfolders are paired, turned into rows and recursed
        /// into first, then files are paired and compared. Each row's index becomes its children's
        /// upIndex, and its snapshot subSyncId their upSyncId.
        /// </summary>
        private ReturnInfo populateData(
            Object upSourcePath, Object upDestPath,
            int upIndex, long upSyncId)
        {
            ReturnInfo backInfo;
            backInfo.sourceAsDatabase = true;
            backInfo.destAsDatabase = true;
            backInfo.bothSideEquel = true;

            int sourceModel = 0;
            if (upSourcePath.GetType() == typeof(Item))
            {
                sourceModel = 1;
            }
            else if (workingMode == 20 || workingMode == 21 || workingMode == 22)
            {
                // The listing is pushed even after an error message, so it matches the Pop at the
                // end of this call.
                FtpSync ftpSource = new FtpSync((string)upSourcePath, ftpSourceUserName, ftpSourcePassword, false, myKey);
                if (ftpSource.backMessage != "Passed")
                {
                    MessageBox.Show("There is error when open " + upSourcePath + ". The original message is like this\r\n"
                        + ftpSource.backMessage);
                }
                ftpSourceArray.Push(ftpSource);
                sourceModel = 2;
            }

            int destModel = 0;
            if (upDestPath.GetType() == typeof(Item))
            {
                destModel = 1;
            }
            else if (workingMode == 2 || workingMode == 12 || workingMode == 22)
            {
                FtpSync ftpDest = new FtpSync((string)upDestPath, ftpDestUserName, ftpDestPassword, false, myKey);
                if (ftpDest.backMessage != "Passed")
                {
                    MessageBox.Show("There is error when open " + upDestPath + ". The original message is like this\r\n"
                        + ftpDest.backMessage);
                }
                ftpDestArray.Push(ftpDest);
                destModel = 2;
            }

            level++;
            List<Object> folders11 = new List<object>();
            List<Object> folders22 = new List<object>();
            List<DataRow> folders33 = new List<DataRow>();
            List<DataRow> folders44 = new List<DataRow>();
            // First pass, folders only. It fills four parallel lists with one entry per name:
            // source entry, destination entry, and the source and destination snapshot rows (null
            // when absent).
            getTwoGroup(upSourcePath, upDestPath,
                upSyncId,
                folders11, folders22, folders33, folders44, true);



            for (int i = 0; i < folders11.Count; i++)
            {
                MyRow row = new MyRow();
                string pathSource = "";
                if (sourceModel == 0)
                {
                    pathSource = (String)(folders11[i]);
                }
                else if (sourceModel == 1)
                {
                    pathSource = ((Item)(folders11[i])).itemName;
                    row.sourceItm = (Item)(folders11[i]);
                }
                else
                {
                    pathSource = (String)(folders11[i]);
                }

                string pathDest = "";
                if (destModel == 0)
                {
                    pathDest = (String)(folders22[i]);
                }
                else if (destModel == 1)
                {
                    pathDest = ((Item)(folders22[i])).itemName;
                    row.destItm = (Item)(folders22[i]);
                }
                else
                {
                    pathDest = (String)(folders22[i]);
                }

                row.sourceRowName = Path.GetFileName(pathSource);
                row.destRowName = Path.GetFileName(pathDest);
                DataRow oldSubSync = null;
                // Snapshot values come from the subSyncs row found by the key pair (subSyncId,
                // currentSyncId). A side without a snapshot row gets the sentinel date and size 0.
                if (folders33[i] != null)
                {
                    oldSubSync = myData.subSyncs.FindBysubSyncIdsyncId(Convert.ToInt64(folders33[i]["subSyncId"]), currentSyncId);
                    row.databaseSourceName = oldSubSync["subSourcePath"].ToString();
                    row.databaseSourceModTime = Convert.ToDateTime(oldSubSync["sourceModTime"]);
                    row.databaseSourceSize = Convert.ToInt64(oldSubSync["sourceSize"]);
                }
                else
                {
                    row.databaseSourceModTime = minDate;
                    row.databaseSourceSize = 0;
                }
                if (folders44[i] != null)
                {
                    if (oldSubSync == null)
                    {
                        oldSubSync = myData.subSyncs.FindBysubSyncIdsyncId(Convert.ToInt64(folders44[i]["subSyncId"]), currentSyncId);
                    }
                    row.databaseDestName = oldSubSync["subDestPath"].ToString();
                    row.databaseDestModTime = Convert.ToDateTime(oldSubSync["destModTime"]);
                    row.databaseDestSize = Convert.ToInt64(oldSubSync["destSize"]);
                }
                else
                {
                    row.databaseDestModTime = minDate;
                    row.databaseDestSize = 0;
                }

                // Modification time depends on the side type. For FTP the time is looked up by
                // file name; if the exact key throws, a case-insensitive scan of the keys is tried
                // and the first match is taken.
                if (pathSource != "")
                {
                    if (sourceModel == 0)
                    {
                        row.sourceModTime = Directory.GetLastWriteTime(pathSource);
                    }
                    else if (sourceModel == 1)
                    {
                        row.sourceModTime = ((Item)(folders11[i])).modifyTime;

                    }
                    else
                    {
                        FtpSync ftpSource = (FtpSync)ftpSourceArray.Peek();
                        try
                        {
                            row.sourceModTime = ftpSource.currentFoldersModTime[Path.GetFileName((string)(folders11[i]))];
                        }
                        catch (Exception)
                        {
                            foreach (string item in ftpSource.currentFoldersModTime.Keys)
                            {
                                if (item.ToLower() == Path.GetFileName((string)(folders11[i])).ToLower())
                                {
                                    row.sourceModTime = ftpSource.currentFoldersModTime[item];
                                    break;
                                }
                            }

                        }
                    }

                    // With snapshots on, a missing stored row means the item was added since the
                    // snapshot. A stored row counts as changed only when folder differences are
                    // not ignored and either the times, compared as G-formatted text to the
                    // second, or the sizes differ.
                    if (folders33[i] == null && gridRows.hasDataBase)
                    {
                        row.sourceAddedAfterDataBase = true;
                    }
                    else if (folders33[i] != null && gridRows.hasDataBase)
                    {

                        if (ignoreFolderDiff == false &&
                            (row.databaseSourceModTime.ToString("G") != row.sourceModTime.ToString("G") ||
                           row.databaseSourceSize != row.sourceSize))
                        {
                            row.sourceChangedAfterDataBase = true;
                        }
                    }
                }
                else
                {
                    // Missing side: it gets the sentinel time, and it is flagged as deleted if the
                    // snapshot had it.
                    row.sourceModTime = minDate;
                    if (folders33[i] != null)
                        row.sourceDeletedAfterDataBase = true;
                }

                if (pathDest != "")
                {
                    if (destModel == 0)
                    {
                        row.destModTime = Directory.GetLastWriteTime(pathDest);
                    }
                    else if (destModel == 1)
                    {
                        row.destModTime = ((Item)(folders22[i])).modifyTime;
                    }
                    else
                    {
                        FtpSync ftpDest = (FtpSync)ftpDestArray.Peek();
                        try
                        {
                            row.destModTime = ftpDest.currentFoldersModTime[Path.GetFileName((string)(folders22[i]))];
                        }
                        catch (Exception)
                        {
                            foreach (string item in ftpDest.currentFoldersModTime.Keys)
                            {
                                if (item.ToLower() == Path.GetFileName((string)(folders22[i])).ToLower())
                                {
                                    row.destModTime = ftpDest.currentFoldersModTime[item];
                                    break;
                                }
                            }

                        }


                    }

                    if (folders44[i] == null && gridRows.hasDataBase)
                    {
                        row.destAddedAfterDataBase = true;
                    }
                    else if (folders44[i] != null && gridRows.hasDataBase)
                    {
                        bool case1 = row.databaseDestModTime.ToString("G") != row.destModTime.ToString("G");
                        bool case2 = (row.databaseDestSize != row.destSize);
                        if (ignoreFolderDiff == false && (case1 || case2))
                        {
                            row.destChangedAfterDataBase = true;
                        }
                    }
                }
                else
                {
                    row.destModTime = minDate;
                    if (folders44[i] != null)
                        row.destDeletedAfterDataBase = true;
                }
                row.upIndex = upIndex;
                row.level = level;
                row.isFolder = true;
                row.expanded = false;
                row.pathSource = pathSource;
                row.pathDest = pathDest;
                // A folder's own dates mark it changed only when folder differences are not
                // ignored. Differences found below it are merged in after the recursive call.
                if ((ignoreFolderDiff == false) && (row.sourceModTime != row.destModTime))
                {
                    row.changed = true;
                    backInfo.bothSideEquel = false;
                }
                gridRows.Add(row);
                row.index = gridRows.rows.Count - 1;
                // A value of -999 tells getTwoGroup not to look up stored children; it is used
                // when neither side has a snapshot row for this folder.
                long tempSyncId = -999;
                if (folders33[i] != null)
                {
                    tempSyncId = Convert.ToInt64(folders33[i]["subSyncId"]);
                }
                else if (folders44[i] != null)
                {
                    tempSyncId = Convert.ToInt64(folders44[i]["subSyncId"]);
                }
                // Recursion into the pair. A differing subtree flags this folder as changed and,
                // when both sides exist, sets its expanded state from expandFolderWhenScan.
                ReturnInfo xTemp = populateData(folders11[i], folders22[i], row.index, tempSyncId);

                if (xTemp.bothSideEquel == false)
                {
                    row.changed = true;
                    backInfo.bothSideEquel = false;
                    if (row.pathDest != "" && row.pathSource != "")
                        row.expanded = expandFolderWhenScan;
                }
                if (xTemp.sourceAsDatabase == false)
                {
                    row.sourceChangedAfterDataBase = true;
                }
                if (xTemp.destAsDatabase == false)
                {
                    row.destChangedAfterDataBase = true;
                }

                // Snapshot deviations on either side, whether the folder's own or from below, are
                // passed up to the parent's result.
                if (row.sourceAddedAfterDataBase || row.sourceChangedAfterDataBase || row.sourceDeletedAfterDataBase)
                {
                    backInfo.sourceAsDatabase = false;
                    if (row.pathDest != "" && row.pathSource != "")
                        row.expanded = expandFolderWhenScan;
                }
                if (row.destAddedAfterDataBase || row.destChangedAfterDataBase || row.destDeletedAfterDataBase)
                {
                    backInfo.destAsDatabase = false;
                    if (row.pathDest != "" && row.pathSource != "")
                        row.expanded = expandFolderWhenScan;
                }
            }


            // nullFolderDest counts three conditions: exactly one root is empty (length sum above
            // 0, product 0), there are no subfolders, and there are no files. All three together
            // describe an empty folder on one side only, which has no rows to differ but still
            // counts as a difference. For example, source "a" and destination "" with no content
            // give 1 + 1 + 1 = 3.
            int lengthSource = -1;
            {
                if (sourceModel == 1)
                    lengthSource = ((Item)upSourcePath).itemName.Length;
                else
                    lengthSource = upSourcePath.ToString().Length;
            }
            int lengthDest = -1;
            {
                if (destModel == 1)
                    lengthDest = ((Item)upDestPath).itemName.Length;
                else
                    lengthDest = upDestPath.ToString().Length;
            }
            int nullFolderDest = 0;
            if ((lengthSource + lengthDest > 0) && (lengthSource * lengthDest == 0))
            {
                nullFolderDest++;
            }

            if (folders11.Count == 0)
            {
                nullFolderDest++;
            }
            // Second pass, files only, reusing the cleared lists.
            folders11.Clear();
            folders22.Clear();
            folders33.Clear();
            folders44.Clear();
            getTwoGroup(upSourcePath, upDestPath,
                    upSyncId,
                    folders11, folders22, folders33, folders44, false);
            // scan for files
            for (int i = 0; i < folders11.Count; i++)
            {
                MyRow row = new MyRow();
                long sourceProgress = 0;
                long destProgress = 0;
                string pathSource = "";
                if (sourceModel == 0)
                {
                    pathSource = (String)(folders11[i]);
                }
                else if (sourceModel == 1)
                {
                    pathSource = ((Item)(folders11[i])).itemName;
                    row.sourceItm = (Item)(folders11[i]);
                }
                else
                {
                    pathSource = (String)(folders11[i]);
                }

                string pathDest = "";
                if (destModel == 0)
                {
                    pathDest = (String)(folders22[i]);
                }
                else if (destModel == 1)
                {
                    pathDest = ((Item)(folders22[i])).itemName;
                    row.destItm = (Item)(folders22[i]);
                }
                else
                {
                    pathDest = (String)(folders22[i]);
                }
                row.sourceRowName = Path.GetFileName(pathSource);
                row.destRowName = Path.GetFileName(pathDest);
                DataRow oldSubSync = null;
                if (folders33[i] != null)
                {
                    oldSubSync = myData.subSyncs.FindBysubSyncIdsyncId(Convert.ToInt64(folders33[i]["subSyncId"]), currentSyncId);
                    row.databaseSourceName = oldSubSync["subSourcePath"].ToString();
                    row.databaseSourceModTime = Convert.ToDateTime(oldSubSync["sourceModTime"]);
                    row.databaseSourceSize = Convert.ToInt64(oldSubSync["sourceSize"]);
                }
                else
                {
                    row.databaseSourceModTime = minDate;
                    row.databaseSourceSize = 0;
                }
                if (folders44[i] != null)
                {
                    if (oldSubSync == null)
                    {
                        oldSubSync = myData.subSyncs.FindBysubSyncIdsyncId(Convert.ToInt64(folders44[i]["subSyncId"]), currentSyncId);
                    }
                    row.databaseDestName = oldSubSync["subDestPath"].ToString();
                    row.databaseDestModTime = Convert.ToDateTime(oldSubSync["destModTime"]);
                    row.databaseDestSize = Convert.ToInt64(oldSubSync["destSize"]);
                }
                else
                {
                    row.databaseDestModTime = minDate;
                    row.databaseDestSize = 0;
                }

                // Local files are measured with FileInfo. Archive items supply their size for the
                // row and their compressed size for progress. FTP sizes and times come from the
                // listing, with the same case-insensitive fallback as for folders.
                if (pathSource != "")
                {
                    if (sourceModel == 0)
                    {
                        row.sourceSize = new FileInfo(pathSource).Length;
                        sourceProgress = row.sourceSize;
                        row.sourceModTime = Directory.GetLastWriteTime(pathSource);
                    }
                    else if (sourceModel == 1)
                    {
                        row.sourceSize = ((Item)folders11[i]).size;
                        sourceProgress = ((Item)folders11[i]).compressedSize; ;
                        row.sourceModTime = ((Item)(folders11[i])).modifyTime;
                    }
                    else
                    {
                        FtpSync ftpSource = (FtpSync)ftpSourceArray.Peek();
                        try
                        {
                            row.sourceSize = ftpSource.currentFilesSize[Path.GetFileName((string)(folders11[i]))];
                            row.sourceModTime = ftpSource.currentFilesModTime[Path.GetFileName((string)(folders11[i]))];
                        }
                        catch (Exception)
                        {
                            foreach (string item in ftpSource.currentFilesSize.Keys)
                            {
                                if (item.ToLower() == Path.GetFileName((string)(folders11[i])).ToLower())
                                {
                                    row.sourceSize = ftpSource.currentFilesSize[item];
                                    break;
                                }
                            }
                            foreach (string item in ftpSource.currentFilesModTime.Keys)
                            {
                                if (item.ToLower() == Path.GetFileName((string)(folders11[i])).ToLower())
                                {
                                    row.sourceModTime = ftpSource.currentFilesModTime[item];
                                    break;
                                }
                            }
                        }
                        sourceProgress = row.sourceSize;
                    }


                    if (folders33[i] == null && gridRows.hasDataBase)
                    {
                        row.sourceAddedAfterDataBase = true;
                    }
                    else if (folders33[i] != null && gridRows.hasDataBase)
                    {
                        // The file snapshot test tolerates up to one second of time drift: a
                        // stored time 1.5 s away counts as changed, and 0.8 s does not. Any size
                        // change counts.
                        var x = row.databaseSourceModTime - row.sourceModTime;
                        if (Math.Abs(x.TotalSeconds) > 1 || row.databaseSourceSize != row.sourceSize)
                        {
                            row.sourceChangedAfterDataBase = true;
                        }
                    }
                }
                else
                {
                    row.sourceSize = 0;
                    row.sourceModTime = minDate;
                    if (folders33[i] != null)
                        row.sourceDeletedAfterDataBase = true;
                }

                if (pathDest != "")
                {
                    if (destModel == 0)
                    {
                        row.destSize = new FileInfo(pathDest).Length;
                        destProgress = row.destSize;
                        row.destModTime = Directory.GetLastWriteTime(pathDest);
                    }
                    else if (destModel == 1)
                    {
                        row.destSize = ((Item)(folders22[i])).size;
                        destProgress = ((Item)(folders22[i])).compressedSize; ;
                        row.destModTime = ((Item)(folders22[i])).modifyTime;
                    }
                    else
                    {
                        FtpSync ftpDest = (FtpSync)ftpDestArray.Peek();
                        try
                        {
                            row.destSize = ftpDest.currentFilesSize[Path.GetFileName((string)(folders22[i]))];
                            row.destModTime = ftpDest.currentFilesModTime[Path.GetFileName((string)(folders22[i]))];
                        }
                        catch (Exception)
                        {
                            foreach (string item in ftpDest.currentFilesSize.Keys)
                            {
                                if (item.ToLower() == Path.GetFileName((string)(folders22[i])).ToLower())
                                {
                                    row.destSize = ftpDest.currentFilesSize[item];
                                    break;
                                }
                            }
                            foreach (string item in ftpDest.currentFilesModTime.Keys)
                            {
                                if (item.ToLower() == Path.GetFileName((string)(folders22[i])).ToLower())
                                {
                                    row.destModTime = ftpDest.currentFilesModTime[item];
                                    break;
                                }
                            }
                        }
                        destProgress = row.destSize;
                    }

                    if (folders44[i] == null && gridRows.hasDataBase)
                    {
                        row.destAddedAfterDataBase = true;
                    }
                    else if (folders44[i] != null && gridRows.hasDataBase)
                    {
                        bool case1 = Math.Abs((row.databaseDestModTime - row.destModTime).TotalSeconds) > 1;
                        bool case2 = (row.databaseDestSize != row.destSize);
                        if (case1 || case2)
                        {
                            row.destChangedAfterDataBase = true;
                        }
                    }
                }
                else
                {
                    row.destSize = 0;
                    row.destModTime = minDate;
                    if (folders44[i] != null)
                        row.destDeletedAfterDataBase = true;
                }

                // Progress increment in thousands of bytes, from the side chosen by
                // progressValueFrom; for example, a 250,000-byte source file adds 250.
                int diff;
                if (progressValueFrom == 0)
                {
                    diff = Convert.ToInt32(sourceProgress / 1000);
                }
                else
                {
                    diff = Convert.ToInt32(destProgress / 1000);
                }
                backgroundWorker1.ReportProgress(diff);

                row.upIndex = upIndex;
                row.level = level;
                row.isFolder = false;
                row.expanded = false;
                row.pathSource = pathSource;
                row.pathDest = pathDest;
                // Byte totals shown in the status bar after the scan.
                gridRows.sourceSize += row.sourceSize;
                gridRows.destSize += row.destSize;
                // Difference tests, in order: sizes differ; or one side is missing, which also
                // catches a 0-byte file present on one side only, whose sizes compare equal.
                // Otherwise, differing dates on a local pair lead to hashing, and only unequal
                // hashes count. Differing dates with an archive side count as changed, and with an
                // FTP side as undecided (null). Equal size and date means equal.
                if (row.sourceSize != row.destSize)
                {
                    row.changed = true;
                    backInfo.bothSideEquel = false;
                }
                else if ((row.pathSource.Length + row.pathDest.Length > 0) && ((row.pathSource.Length * row.pathDest.Length) == 0))
                {
                    row.changed = true;
                    backInfo.bothSideEquel = false;
                }
                else if ((row.sourceModTime != row.destModTime) && (sourceModel == 0 && destModel == 0))
                {
                    // A file that cannot be opened is left unhashed, and the pair keeps its
                    // unchanged state. FileShare.ReadWrite lets files held open by other programs
                    // still be read.
                    FileStream fs1 = null, fs2 = null;
                    try
                    {
                        fs1 = new FileStream(
                        row.pathSource, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                    }
                    catch (Exception)
                    {
                        ;
                    }
                    try
                    {
                        fs2 = new FileStream(
                     row.pathDest, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                    }
                    catch (Exception)
                    {
                        ;
                    }
                    if (fs1 != null && fs2 != null)
                    {
                        byte[] fsByte1 = hashAlg.ComputeHash(fs1);
                        byte[] fsByte2 = hashAlg.ComputeHash(fs2);
                        if (BitConverter.ToString(fsByte1) != BitConverter.ToString(fsByte2))
                        {
                            row.changed = true;
                            backInfo.bothSideEquel = false;
                        }
                    }
                    if (fs1 != null) fs1.Dispose();
                    if (fs2 != null) fs2.Dispose();
                }
                else if (row.sourceModTime != row.destModTime)
                {
                    if (sourceModel != 2 && destModel != 2)
                    {
                        row.changed = true;
                    }
                    else
                    {
                        row.changed = null;
                    }
                    backInfo.bothSideEquel = false;
                }
                gridRows.Add(row);
                // Rows are appended in visit order, so index is the row's position in
                // gridRows.rows.
                row.index = gridRows.rows.Count - 1;
                if (row.sourceAddedAfterDataBase || row.sourceChangedAfterDataBase || row.sourceDeletedAfterDataBase)
                {
                    backInfo.sourceAsDatabase = false;
                }
                if (row.destAddedAfterDataBase || row.destChangedAfterDataBase || row.destDeletedAfterDataBase)
                {
                    backInfo.destAsDatabase = false;
                }
            }


            // Third nullFolderDest condition: no files.
            if (folders11.Count == 0)
            {
                nullFolderDest++;
            }
            if (nullFolderDest == 3)
            {
                backInfo.bothSideEquel = false;
            }

            // Leaving this folder: depth goes back, and the listing pushed on entry is popped. A
            // stack that was not pushed in this mode is empty and is skipped.
            level--;

            if (ftpDestArray.Count > 0)
            {
                ftpDestArray.Pop();
            }
            if (ftpSourceArray.Count > 0)
            {
                ftpSourceArray.Pop();
            }

            return backInfo;
        }

        /// <summary>
        /// Pairs the entries of one source folder and one destination folder by name, filling four
        /// parallel lists for populateData; doFolder picks subfolders or files. Names come from
        /// disk, the archive or the FTP listing on top of the stack, and, when snapshots are used,
        /// from the stored children of upSyncId. Entries that have vanished from both sides
        /// therefore still get a row.
        /// </summary>
        private void getTwoGroup(Object upSourcePath, Object upDestPath, long upSyncId,
                    List<Object> folders11, List<Object> folders22,
                    List<DataRow> folders33, List<DataRow> folders44, bool doFolder)
        {
            int doFolder1 = 0;
            if (doFolder == true)
            {
                doFolder1 = 1;
            }
            int sourceModel = 0;
            if (upSourcePath.GetType() == typeof(Item))
            {
                sourceModel = 1;
            }
            else if (workingMode == 20 || workingMode == 21 || workingMode == 22)
            {
                sourceModel = 2;
            }

            int destModel = 0;
            if (upDestPath.GetType() == typeof(Item))
            {
                destModel = 1;
            }
            else if (workingMode == 2 || workingMode == 12 || workingMode == 22)
            {
                destModel = 2;
            }

            string[] folders = null;
            string[] folders2 = null;
            List<string> srcFolders = new List<string>();
            List<string> srcFolders2 = new List<string>();
            List<string> dstFolders = new List<string>();
            List<string> dstFolders2 = new List<string>();
            List<string> srcDbFolders = new List<string>();
            List<string> srcDbFolders2 = new List<string>();
            List<string> dstDbFolders = new List<string>();
            List<string> dstDbFolders2 = new List<string>();
            List<string> unionFolders = new List<string>();



            string currentFolder = "";
            if (sourceModel == 1)
            {
                currentFolder = ((Item)upSourcePath).itemName;
            }
            else
            {
                currentFolder = (string)upSourcePath;
            }
            // An empty root means this side is missing at this level, so no names are listed for
            // it. Listing errors are swallowed, so an unreadable folder looks empty.
            if (currentFolder != "")
            {
                if (doFolder == true)
                {
                    try
                    {
                        if (sourceModel == 0)
                        {
                            folders = Directory.GetDirectories(currentFolder);
                        }
                        else if (sourceModel == 1)
                        {
                            folders = gridRows.sourceZipFile.geSubName(gridRows.sourceZipFile.getSubItms(
                                    (Item)upSourcePath, doFolder));
                        }
                        else
                        {
                            folders = ((FtpSync)ftpSourceArray.Peek()).currentFolders.ToArray();
                        }
                    }
                    catch (Exception)
                    {
                    }
                }
                else
                {
                    try
                    {
                        if (sourceModel == 0)
                        {
                            folders = Directory.GetFiles(currentFolder);
                        }
                        else if (sourceModel == 1)
                        {
                            folders = gridRows.sourceZipFile.geSubName(gridRows.sourceZipFile.getSubItms(
                                (Item)upSourcePath, doFolder));
                        }
                        else
                        {
                            folders = ((FtpSync)ftpSourceArray.Peek()).currentFiles.ToArray();
                        }
                    }
                    catch (Exception)
                    {
                    }
                }

                // Names are reduced to their last path segment, with lowercase copies kept in
                // parallel when case is ignored.
                if (folders != null)
                {
                    foreach (string folder in folders)
                    {
                        srcFolders.Add(Path.GetFileName(folder));
                        if (distinguishFileNameCase == false)
                        {
                            srcFolders2.Add(Path.GetFileName(folder).ToLower());
                        }
                    }
                    unionFolders.AddRange(srcFolders);
                }
            }

            string currentFolder2 = "";
            if (destModel == 1)
            {
                currentFolder2 = ((Item)upDestPath).itemName;
            }
            else
            {
                currentFolder2 = (string)upDestPath;
            }

            if (currentFolder2 != "")
            {
                if (doFolder == true)
                {
                    try
                    {
                        if (destModel == 0)
                        {
                            folders2 = Directory.GetDirectories(currentFolder2);
                        }
                        else if (destModel == 1)
                        {
                            folders2 = gridRows.destZipFile.geSubName(gridRows.destZipFile.getSubItms(
                                (Item)upDestPath, doFolder));
                        }
                        else
                        {
                            folders2 = ((FtpSync)ftpDestArray.Peek()).currentFolders.ToArray();
                        }
                    }
                    catch (Exception)
                    {
                    }

                }
                else
                {
                    try
                    {
                        if (destModel == 0)
                        {
                            folders2 = Directory.GetFiles(currentFolder2);
                        }
                        else if (destModel == 1)
                        {
                            folders2 = gridRows.destZipFile.geSubName(gridRows.destZipFile.getSubItms(
                                (Item)upDestPath, doFolder));
                        }
                        else
                        {
                            folders2 = ((FtpSync)ftpDestArray.Peek()).currentFiles.ToArray();
                        }
                    }
                    catch (Exception)
                    {
                    }
                }

                if (folders2 != null)
                {
                    foreach (string folder in folders2)
                    {
                        dstFolders.Add(Path.GetFileName(folder));
                        if (distinguishFileNameCase == false)
                        {
                            dstFolders2.Add(Path.GetFileName(folder).ToLower());
                        }
                    }
                    unionFolders.AddRange(dstFolders);
                }
            }


            List<DataRow> linqRows = new List<DataRow>();

            // Stored children of this folder are snapshot rows of the same kind whose upSyncId is
            // the parent's subSyncId; at the top that is -1, matching rows saved with upSyncId -1.
            // Each row adds one entry to each name list, an empty one for a side it did not have,
            // so list positions match linqRows.
            if (upSyncId != -999 && showDatabase)
            {
                IEnumerable<DataRow> rowsSubSync = null;
                if (doFolder1 == 0)
                {
                    rowsSubSync = rowsSubSyncFiles;
                }
                else if (doFolder1 == 1)
                {
                    rowsSubSync = rowsSubSyncFolders;
                }

                IEnumerable<DataRow> rowsOneGroups =
        from row in rowsSubSync
        where (long)row["upSyncId"] == upSyncId
        select row;

                foreach (DataRow row in rowsOneGroups)
                {
                    StringBuilder foldName = new StringBuilder(row["subSourcePath"].ToString());
                    if (foldName.ToString() != "")
                    {
                        srcDbFolders.Add(foldName.ToString());
                        if (distinguishFileNameCase == false)
                        {
                            srcDbFolders2.Add(foldName.ToString().ToLower());
                        }
                    }
                    else
                    {
                        srcDbFolders.Add("");
                        if (distinguishFileNameCase == false)
                        {
                            srcDbFolders2.Add("");
                        }
                    }
                    foldName = new StringBuilder(row["subDestPath"].ToString());
                    if (foldName.ToString() != "")
                    {
                        dstDbFolders.Add(foldName.ToString());
                        if (distinguishFileNameCase == false)
                        {
                            dstDbFolders2.Add(foldName.ToString().ToLower());
                        }
                    }
                    else
                    {
                        dstDbFolders.Add("");
                        if (distinguishFileNameCase == false)
                        {
                            dstDbFolders2.Add("");
                        }
                    }
                }


                linqRows.AddRange(rowsOneGroups);


                unionFolders.AddRange(srcDbFolders);
                unionFolders.AddRange(dstDbFolders);
            }
            // Case-insensitive mode swaps in the lowercase lists, so the Contains and IndexOf
            // calls below compare lowercase names.
            if (distinguishFileNameCase == false)
            {
                srcFolders = srcFolders2;
                dstFolders = dstFolders2;
                srcDbFolders = srcDbFolders2;
                dstDbFolders = dstDbFolders2;
            }
            string preValue = "";
            // Walks the distinct, sorted union of all names. Empty names and $RECYCLE.BIN entries
            // are skipped. When case is ignored, a name equal ignoring case to the last kept name
            // is skipped, so Readme.txt following README.TXT adds no second row.
            foreach (string item in unionFolders.Distinct().OrderBy(o => o))
            {
                {

                    if (item == "" || item.Contains("$RECYCLE.BIN"))
                        continue;
                    string markFixItem = item;
                    if (distinguishFileNameCase == false)
                    {
                        if (preValue.ToLower() == item.ToLower())
                        {
                            continue;
                        }
                        else
                        {
                            preValue = item;
                            markFixItem = item.ToLower();
                        }
                    }

                    // A side that has the name gets its full path with forward slashes, or the
                    // archive Item. A side that lacks it gets an empty string, or an empty Item
                    // added by AddEmptyItem under the parent's index.
                    if (srcFolders.Contains(markFixItem))
                    {
                        if (sourceModel != 1)
                        {
                            StringBuilder sb = new StringBuilder(Path.Combine(currentFolder, item).Replace('\\', '/'));
                            folders11.Add(sb.ToString());
                        }
                        else
                        {
                            folders11.Add(gridRows.sourceZipFile.getItemInSubs(
                                (Item)upSourcePath,
                                item, doFolder));
                        }
                    }
                    else
                    {
                        if (sourceModel != 1)
                        {
                            folders11.Add("");
                        }
                        else
                        {
                            folders11.Add(gridRows.sourceZipFile.AddEmptyItem(doFolder1, ((Item)upSourcePath).index));
                        }

                    }
                    if (dstFolders.Contains(markFixItem))
                    {
                        if (destModel != 1)
                        {
                            StringBuilder sb = new StringBuilder(Path.Combine(currentFolder2, item).Replace('\\', '/'));
                            folders22.Add(sb.ToString());
                        }
                        else
                        {
                            folders22.Add(gridRows.destZipFile.getItemInSubs(
                                (Item)upDestPath,
                                item, doFolder));
                        }
                    }
                    else
                    {
                        if (destModel != 1)
                        {
                            folders22.Add("");
                        }
                        else
                        {
                            folders22.Add(gridRows.destZipFile.AddEmptyItem(doFolder1, ((Item)upDestPath).index));
                        }

                    }


                    // Snapshot rows are matched by position: the name's index in the stored name
                    // list selects the same index in linqRows. The result is null when there is no
                    // stored row or snapshots are off.
                    if (upSyncId == -999 || showDatabase == false)
                    {
                        folders33.Add(null);
                    }
                    else
                    {
                        int srcDbIndex = srcDbFolders.IndexOf(markFixItem);
                        if (srcDbIndex > -1)
                        {
                            folders33.Add(linqRows[srcDbIndex]);
                        }
                        else
                        {
                            folders33.Add(null);
                        }
                    }
                    if (upSyncId == -999 || showDatabase == false)
                    {
                        folders44.Add(null);
                    }
                    else
                    {
                        int dstDbIndex = dstDbFolders.IndexOf(markFixItem);
                        if (dstDbIndex > -1)
                        {
                            folders44.Add(linqRows[dstDbIndex]);
                        }
                        else
                        {
                            folders44.Add(null);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Shows the Options dialog with the current values and, on OK, applies and saves each
        /// setting that changed. The sort order refills the scene list at once, and the extension
        /// filter rebuilds the changed-row list. The other options take effect on the next scan.
        /// </summary>
        private void optionToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Options options = new Options();
            options.AcceptButton = options.buttonOk;
            options.CancelButton = options.buttonCancel;
            options.buttonOk.DialogResult = DialogResult.OK;
            options.buttonCancel.DialogResult = DialogResult.Cancel;


            options.checkBoxIgnore.Checked = ignoreFolderDiff;
            options.checkBoxUpperLower.Checked = distinguishFileNameCase;
            options.checkBoxExpand.Checked = expandFolderWhenScan;
            options.comboBox1.Text = selectedExtention;
            options.checkBoxShowLegend.Checked = showLegend;
            if (sortScenesBy == 1)
            {
                options.radioButtonByName.Checked = true;
                options.radioButtonByTime.Checked = false;
            }
            else
            {
                options.radioButtonByName.Checked = false;
                options.radioButtonByTime.Checked = true;
            }

            DialogResult rslt = options.ShowDialog();
            if (rslt == DialogResult.OK)
            {
                if ((options.radioButtonByName.Checked && sortScenesBy == 2) ||
                    (options.radioButtonByName.Checked == false && sortScenesBy == 1))
                {
                    if (options.radioButtonByName.Checked)
                    {
                        sortScenesBy = 1;
                    }
                    else
                    {
                        sortScenesBy = 2;
                    }
                    fillComboBoxSyncs(sortScenesBy);
                    // DataRow column names are matched ignoring case, so paravalue addresses the
                    // paraValue column.
                    sortScenesByRow["paravalue"] = sortScenesBy.ToString();
                    adpParaMeters.Update(sortScenesByRow);

                }
                // The new filter is stored in lowercase, matching the lowercase extensions that
                // resetChangedRows compares against.
                if (options.comboBox1.Text != selectedExtention)
                {
                    selectedExtention = options.comboBox1.Text.ToLower();
                    resetChangedRows();
                    selectedExtRow["paravalue"] = selectedExtention;
                    adpParaMeters.Update(selectedExtRow);
                    gridRows.currentChange = -1;
                }
                if (options.checkBoxShowLegend.Checked != showLegend)
                {
                    showLegend = options.checkBoxShowLegend.Checked;
                    if (showLegend)
                    {
                        showLegendRow["paravalue"] = "yes";
                        panelLegend.Visible = true;
                    }
                    else
                    {
                        showLegendRow["paravalue"] = "no";
                        panelLegend.Visible = false;
                    }
                    adpParaMeters.Update(showLegendRow);
                }
                if (options.checkBoxIgnore.Checked != ignoreFolderDiff)
                {
                    ignoreFolderDiff = options.checkBoxIgnore.Checked;
                    if (ignoreFolderDiff)
                    {
                        ignoreFolderDiffRow["paravalue"] = "yes";
                    }
                    else
                    {
                        ignoreFolderDiffRow["paravalue"] = "no";
                    }
                    adpParaMeters.Update(ignoreFolderDiffRow);
                }
                if (options.checkBoxUpperLower.Checked != distinguishFileNameCase)
                {
                    distinguishFileNameCase = options.checkBoxUpperLower.Checked;
                    if (distinguishFileNameCase)
                    {
                        distinguishFileNameCaseRow["paravalue"] = "yes";
                    }
                    else
                    {
                        // Turning the option off stores false. Form1_Load tests only for yes, so
                        // this value reads back as off.
                        distinguishFileNameCaseRow["paravalue"] = "false";
                    }
                    adpParaMeters.Update(distinguishFileNameCaseRow);
                }
                if (options.checkBoxExpand.Checked != expandFolderWhenScan)
                {
                    expandFolderWhenScan = options.checkBoxExpand.Checked;
                    if (expandFolderWhenScan)
                    {
                        expandFolderWhenScanRow["paravalue"] = "yes";
                    }
                    else
                    {
                        expandFolderWhenScanRow["paravalue"] = "no";
                    }
                    adpParaMeters.Update(expandFolderWhenScanRow);
                }
            }

        }

        /// <summary>
        /// Lets the user pick the source according to the left mode: FTP login, archive file or
        /// folder. The path handlers are disarmed throughout, and a pick resets the scene selection
        /// to blank and marks the pair as not scanned.
        /// </summary>
        private void buttonBrowseSource_Click(object sender, EventArgs e)
        {
            goThroughPathChanged = false;
            if (comboBoxLeftMode.SelectedIndex == 2)
            {
                FtpLogin frmFtpLogin = new FtpLogin();
                frmFtpLogin.buttonOk.DialogResult = DialogResult.OK;
                frmFtpLogin.AcceptButton = frmFtpLogin.buttonOk;
                if (comboBoxSourcePath.Text.IndexOf("ftp://") == 0)
                {
                    frmFtpLogin.textBoxServerName.Text = comboBoxSourcePath.Text;
                }
                DialogResult rslt = frmFtpLogin.ShowDialog();
                if (rslt == DialogResult.OK)
                {
                    ftpSourceServerName = Path.Combine(frmFtpLogin.textBoxServerName.Text, frmFtpLogin.textBoxDirectory.Text).Replace('\\', '/');
                    ftpSourceUserName = frmFtpLogin.textBoxUserName.Text;
                    ftpSourcePassword = frmFtpLogin.textBoxPassword.Text;
                    // Setting index 0 runs the scene handler, which clears the grid when a scene
                    // had been selected.
                    comboBoxSyncs.SelectedIndex = 0;
                    comboBoxSourcePath.Text = ftpSourceServerName; 
                    textBoxUpdateTime.Text = "";
                    hasScaned = false;
                    comboBoxLeftMode.SelectedIndex = 2;
                    if (ftpSourceServerName.Length > 6 && ftpSourceServerName.IndexOf("ftp://") == 0 &&
                        ftpSourceUserName.Trim() != "")
                    {
                        ftpSetupInfoCompleted = true;
                    }
                    else
                    {
                        ftpSetupInfoCompleted = false;
                    }
                }
                else
                {
                    ftpSetupInfoCompleted = false;
                }
            }
            else if (comboBoxLeftMode.SelectedIndex == 1)
            {
                OpenFileDialog openFileDialog = new OpenFileDialog();
                openFileDialog.Filter = "exc files (*.exc)|*.exc|All files (*.*)|*.*";
                if (File.Exists(comboBoxSourcePath.Text))
                {
                    openFileDialog.FileName = comboBoxSourcePath.Text;
                }
                DialogResult rslt = openFileDialog.ShowDialog();
                if (rslt == DialogResult.OK)
                {
                    comboBoxSyncs.SelectedIndex = 0;
                    comboBoxSourcePath.Text = openFileDialog.FileName;
                    textBoxUpdateTime.Text = "";
                    hasScaned = false;
                }
            }
            else
            {
                StringBuilder souceFolder = new StringBuilder(GetNetworkFolders(new FolderBrowserDialog(), comboBoxSourcePath.Text));
                if (souceFolder.ToString() != "")
                {
                    comboBoxSourcePath.Text = souceFolder.ToString();
                    comboBoxSyncs.SelectedIndex = 0;
                    textBoxUpdateTime.Text = "";
                    hasScaned = false;
                }
            }
            goThroughPathChanged = true;
        }

        /// <summary>
        /// Destination counterpart of buttonBrowseSource_Click, filling the destination FTP fields;
        /// the archive dialog here does not preselect the current file.
        /// </summary>
        private void buttonBrowseDest_Click(object sender, EventArgs e)
        {
            goThroughPathChanged = false;
            if (comboBoxRightMode.SelectedIndex == 2)
            {
                FtpLogin frmFtpLogin = new FtpLogin();
                frmFtpLogin.buttonOk.DialogResult = DialogResult.OK;
                frmFtpLogin.AcceptButton = frmFtpLogin.buttonOk;
                if (comboBoxDestPath.Text.IndexOf("ftp://") == 0)
                {
                    frmFtpLogin.textBoxServerName.Text = comboBoxDestPath.Text;
                }


                DialogResult rslt = frmFtpLogin.ShowDialog();
                if (rslt == DialogResult.OK)
                {
                    ftpDestServerName = Path.Combine(frmFtpLogin.textBoxServerName.Text, frmFtpLogin.textBoxDirectory.Text).Replace('\\', '/'); 
                    ftpDestUserName = frmFtpLogin.textBoxUserName.Text;
                    ftpDestPassword = frmFtpLogin.textBoxPassword.Text;
                    comboBoxSyncs.SelectedIndex = 0;
                    comboBoxDestPath.Text = ftpDestServerName;
                    textBoxUpdateTime.Text = "";
                    hasScaned = false;
                    comboBoxRightMode.SelectedIndex = 2;
                    if (ftpDestServerName.Length > 6 && ftpDestServerName.IndexOf("ftp://") == 0 &&
                        ftpDestUserName.Trim() != "")
                    {
                        ftpSetupInfoCompleted = true;
                    }
                    else
                    {
                        ftpSetupInfoCompleted = false;
                    }
                }
                else
                {
                    ftpSetupInfoCompleted = false;
                }
            }
            else if (comboBoxRightMode.SelectedIndex == 1)
            {
                OpenFileDialog openFileDialog = new OpenFileDialog();
                openFileDialog.Filter = "exc files (*.exc)|*.exc|All files (*.*)|*.*";
                DialogResult rslt = openFileDialog.ShowDialog();
                if (rslt == DialogResult.OK)
                {
                    comboBoxSyncs.SelectedIndex = 0;
                    comboBoxDestPath.Text = openFileDialog.FileName;
                    textBoxUpdateTime.Text = "";
                    hasScaned = false;
                }
            }
            else
            {
                StringBuilder souceFolder = new StringBuilder(GetNetworkFolders(new FolderBrowserDialog(), comboBoxDestPath.Text));
                if (souceFolder.ToString() != "")
                {
                    comboBoxDestPath.Text = souceFolder.ToString();
                    comboBoxSyncs.SelectedIndex = 0;
                    textBoxUpdateTime.Text = "";
                    hasScaned = false;
                }
            }
            goThroughPathChanged = true;
        }

        //The following code provides "Browse for Folder" functionality 
        //equivalent to the standard Browse buttons and associated 
        //functionality provided by FolderBrowserDialog. 
        private string GetNetworkFolders(FolderBrowserDialog oFolderBrowserDialog,
            string existedText)
        {
            // The private field is found by name through reflection; if the dialog class has no
            // such field, GetField returns null and SetValue throws. The dialog opens at the given
            // path when it is an existing folder, and otherwise at C:\. An empty return means the
            // user cancelled, and the callers test for it.
            Type typeFBD = oFolderBrowserDialog.GetType();

            // Retrieve the private "rootFolder" field. 
            System.Reflection.FieldInfo fieldInfo =
                typeFBD.GetField("rootFolder",

                System.Reflection.BindingFlags.NonPublic |
                System.Reflection.BindingFlags.Instance);

            // Set the "rootFolder" value to CSIDL_NETWORK. 
            fieldInfo.SetValue(
                oFolderBrowserDialog, 15);
            if (Directory.Exists(existedText))
            {
                oFolderBrowserDialog.SelectedPath = existedText;
            }
            else
            {
                oFolderBrowserDialog.SelectedPath = @"C:\";
            }
            if (oFolderBrowserDialog.ShowDialog() == DialogResult.OK)
            {
                return oFolderBrowserDialog.SelectedPath.ToString();
            }
            else
                return "";
        }

        /// <summary>
        /// Creates a scene by first copying one side to the other. It validates the dialog, sets
        /// workingMode from the source and destination types, and hands the copy to
        /// backgroundWorker2, whose completion records the scene and scans it. The dialog repeats
        /// until the input is valid or the user cancels.
        /// </summary>
        private void newSyncPointToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (folderSelect != null)
            {
                folderSelect.Dispose();
            }
            folderSelect = new FolderSelect();
            folderSelect.Text = "New Sync:";
            folderSelect.AcceptButton = folderSelect.buttonOk;
            folderSelect.CancelButton = folderSelect.buttonCancel;
            folderSelect.buttonOk.DialogResult = DialogResult.OK;
            folderSelect.buttonCancel.DialogResult = DialogResult.Cancel;
            folderSelect.comboBoxLeftMode.SelectedIndex = 0;
            folderSelect.comboBoxRightMode.SelectedIndex = 0;
            while (true)
            {
                DialogResult result = folderSelect.ShowDialog();
                if (result == DialogResult.OK)
                {

                    // Names must be unique and non-blank; single quotes are doubled for the
                    // filter.
                    DataRow[] rows = myData.syncs.Select("syncName='" + folderSelect.textBoxSyncName.Text.Trim().Replace("'", "''") + "'");
                    if (rows.Length > 0)
                    {
                        MessageBox.Show("The name you entered for Sync name is existed. Please select another name.");
                    }
                    else if (folderSelect.textBoxSyncName.Text.Trim() == "")
                    {
                        MessageBox.Show("You need to input a Sync name.");
                    }
                    else
                    {
                        currentSourceFolder = folderSelect.textBoxSource.Text.Trim();
                        currentDestFolder = folderSelect.textBoxDestination.Text.Trim();

                        // A folder or archive source must exist. A missing destination folder can
                        // be created after confirmation.
                        if ((folderSelect.sourceType == 0 && Directory.Exists(currentSourceFolder) == false) ||
                            (folderSelect.sourceType == 1 && File.Exists(currentSourceFolder) == false))
                        {
                            MessageBox.Show("Source is not existed.");
                            continue;
                        }
                        toolStripButtonCompare.Enabled = false;
                        toolStripButtonWriteToRight.Enabled = false;
                        toolStripButtonWriteToLeft.Enabled = false;
                        toolStripButtonSync.Enabled = false;

                        if (folderSelect.destType == 0 && Directory.Exists(currentDestFolder) == false)
                        {
                            DialogResult rslt = MessageBox.Show("Destination is not existed. Will you want to create.",
                                "",
                                MessageBoxButtons.YesNo);
                            if (rslt == DialogResult.No)
                            {
                                continue;
                            }
                            Directory.CreateDirectory(currentDestFolder);
                        }

                        toolStripProgressBar1.Maximum = 100;
                        toolStripProgressBar1.Visible = true;
                        toolStripProgressBar1.Value = 0;
                        // Folder to archive (1): the source is measured in test mode for the bar.
                        // The archive object is created here on the UI thread, and packing runs on
                        // the worker.
                        if (folderSelect.sourceType == 0 && folderSelect.destType == 1)
                        {
                            gridRows.CopyFolder(currentSourceFolder, "", true, false);
                            gridRows.destZipFile = new ZipFile(currentSourceFolder, currentDestFolder);
                            toolStripProgressBar1.Maximum = Convert.ToInt32((gridRows.totalSize) / 1000);
                            toolStripProgressBar1.Maximum += 5;
                            index = -1;
                            workingMode = 1;

                            backgroundWorker2.RunWorkerAsync();


                        }
                        else if (folderSelect.sourceType == 1 && folderSelect.destType == 0)
                        {
                            // Archive to folder (10): extraction advances the bar through the
                            // progressBar handed to sourceZipFile.
                            gridRows.sourceZipFile = new ZipFile(currentSourceFolder);
                            toolStripProgressBar1.Maximum = Convert.ToInt32((gridRows.sourceZipFile.totalCompressSize) / 1000);
                            toolStripProgressBar1.Maximum += 5;
                            gridRows.sourceZipFile.progressBar = toolStripProgressBar1;


                            workingMode = 10;
                            backgroundWorker2.RunWorkerAsync();
                        }
                        else if (folderSelect.sourceType == 1 && folderSelect.destType == 1)
                        {
                            // Archive to archive (11): a plain file copy with overwrite, done on
                            // the UI thread. The completion handler is then called directly with
                            // null arguments to record the scene and scan.
                            File.Copy(currentSourceFolder, currentDestFolder, true);
                            gridRows.sourceZipFile = new ZipFile(currentSourceFolder);
                            gridRows.destZipFile = new ZipFile(currentDestFolder);
                            workingMode = 11;
                            backgroundWorker_RunWorkerCompleted(backgroundWorker2, null);
                        }
                        else if (folderSelect.sourceType == 0 && folderSelect.destType == 0)
                        {
                            // Folder to folder (0): warns above 40,000,000,000 bytes, shown in
                            // gigabytes as 40,000,000,000 / 1,073,741,824 = 37.25. It asks before
                            // writing into a non-empty destination, and No restores the buttons
                            // and ends.
                            workingMode = 0;
                            gridRows.totalSize = 0;
                            gridRows.CopyFolder(currentSourceFolder, "", true, false);
                            if (gridRows.totalSize > 40000000000)
                            {
                                MessageBox.Show("Total size of source folder: " + (gridRows.totalSize / 1073741824.0).ToString("f2") +
                                    " gb is too large.\r\nRecommend you take smaller folders.");
                            }
                            level = 0;
                            int dirCount = Directory.GetDirectories(currentDestFolder).Length;
                            int fileCount = Directory.GetFiles(currentDestFolder).Length;
                            if (dirCount + fileCount > 0)
                            {
                                DialogResult rslt = MessageBox.Show("Destination folder is not empty. Do you want to continue?",
                                "Wanning", MessageBoxButtons.YesNo);
                                if (rslt == DialogResult.No)
                                {
                                    toolStripButtonCompare.Enabled = true;
                                    toolStripButtonWriteToRight.Enabled = true;
                                    toolStripButtonWriteToLeft.Enabled = true;
                                    toolStripButtonSync.Enabled = true;
                                    return;
                                }
                            }
                            toolStripProgressBar1.Maximum = Convert.ToInt32((gridRows.totalSize) / 1000);
                            toolStripProgressBar1.Maximum += 5;
                            backgroundWorker2.RunWorkerAsync();
                        }
                        else if (folderSelect.sourceType == 0 && folderSelect.destType == 2)
                        {
                            // Folder to FTP (2) and FTP to folder (20): the FTP details come from
                            // the dialog, and the server path becomes that side's current folder.
                            ftpDestServerName = folderSelect.ftpDestServerName;
                            ftpDestUserName = folderSelect.ftpDestUserName;
                            ftpDestPassword = folderSelect.ftpDestPassword;
                            currentDestFolder = ftpDestServerName;

                            workingMode = 2;
                            backgroundWorker2.RunWorkerAsync();
                        }
                        else if (folderSelect.sourceType == 2 && folderSelect.destType == 0)
                        {
                            ftpSourceServerName = folderSelect.ftpSourceServerName;
                            ftpSourceUserName = folderSelect.ftpSourceUserName;
                            ftpSourcePassword = folderSelect.ftpSourcePassword;
                            currentSourceFolder = ftpSourceServerName;

                            workingMode = 20;
                            backgroundWorker2.RunWorkerAsync();
                        }
                        else if (folderSelect.sourceType == 1 && folderSelect.destType == 2)
                        {
                            // Archive to FTP (12) and FTP to archive (21) stage their data through
                            // comFolderTmpL, which is emptied first.
                            string[] Dirs = Directory.GetDirectories(comFolderTmpL);
                            string[] Files = Directory.GetFiles(comFolderTmpL);
                            foreach (string dir in Dirs)
                            {
                                Directory.Delete(dir, true);
                            }
                            foreach (string file in Files)
                            {
                                File.Delete(file);
                            }



                            workingMode = 12;
                            backgroundWorker2.RunWorkerAsync();
                        }
                        else if (folderSelect.sourceType == 2 && folderSelect.destType == 1)
                        {
                            string[] Dirs = Directory.GetDirectories(comFolderTmpL);
                            string[] Files = Directory.GetFiles(comFolderTmpL);
                            foreach (string dir in Dirs)
                            {
                                Directory.Delete(dir, true);
                            }
                            foreach (string file in Files)
                            {
                                File.Delete(file);
                            }


                            workingMode = 21;
                            backgroundWorker2.RunWorkerAsync();
                        }
                        else if (folderSelect.sourceType == 2 && folderSelect.destType == 2)
                        {
                            // FTP to FTP is refused.
                            MessageBox.Show("CompareDiff doesn't support FTP to FTP mode.");
                            return;
                        }
                        else
                        {
                            MessageBox.Show("The source or destination you selected may have some problems.");
                        }
                        break;
                    }

                }
                else
                {
                    break;
                }
            }
        }

        /// <summary>
        /// Packs a local folder tree into gridRows.destZipFile, depth first. The folder becomes a
        /// type-1 item under upIndex, each file a type-0 item under the folder item's index, and
        /// each subfolder recurses under that same index. Progress reports send the path with
        /// increment 0 for the title bar, then each file's size in thousands. Recycle-bin folders
        /// are skipped, and an unreadable folder returns null.
        /// </summary>
        private Item CopyFolderForZip(string sourceFolder, int upIndex, bool test)
        {
            Item itmRslt = null;
            if (sourceFolder.Contains("$RECYCLE.BIN"))
                return itmRslt;

            index++;
            level++;
            if (test == false)
            {
                itmRslt = gridRows.destZipFile.AddItem(sourceFolder, 1, upIndex);
            }

            // copy files first.
            string[] file;
            try
            {
                file = Directory.GetFiles(sourceFolder);
            }
            catch (Exception)
            {
                return null;
            }

            int upIndex2 = itmRslt.index;
            foreach (string sourceStr in file)
            {
                string destStr = Path.GetFileName(sourceStr);

                if (test == false)
                {
                    index++;
                    Item itm = gridRows.destZipFile.AddItem(sourceStr, 0, upIndex2);
                    backgroundWorker2.ReportProgress(0, sourceStr);
                    if (itm == null)
                    {
                        MessageBox.Show("Cant pack file:\r\n" + sourceStr);
                    }
                    else
                    {
                        int progress2 = (int)(itm.size / 1000);
                        backgroundWorker2.ReportProgress(progress2);
                    }
                }
            }

            // copy sub directory
            string[] directory = Directory.GetDirectories(sourceFolder);

            foreach (string filePatch in directory)
            {
                backgroundWorker2.ReportProgress(0, filePatch);
                CopyFolderForZip(filePatch, upIndex2, test);
            }
            level--;
            return itmRslt;
        }

        //copy the directory's structure to dest and file as well.

        public void CopyFolder2Ftp(string sourceFolder, string destFolder, bool test, bool needProgressBar, int level)
        {
            // Uploads a local folder tree to FTP. level is a per-call parameter: the root call
            // raises 0 to 1 and does not create the root on the server, while deeper calls (level
            // 2 and up) create their folder before uploading its files. Local backslashes become
            // forward slashes in remote paths.
            if (sourceFolder.Contains("$RECYCLE.BIN"))
                return;
             level++;
             // copy files first.
            string[] file;
            try
            {
                file = Directory.GetFiles(sourceFolder);
            }
            catch (Exception)
            {
                return;
            }
            if (test == false && level > 1)
            {
                FtpAction.CreateFolder(destFolder, ftpDestUserName, ftpDestPassword);
            }
            foreach (string sourceStr in file)
            {
                string destStr = Path.GetFileName(sourceStr);
                string destStr2 = Path.Combine(destFolder, destStr).Replace('\\', '/');

                // Progress per uploaded file in thousands of bytes; for example, a 1,500,000-byte
                // file adds 1500.
                FileInfo fInfo = new FileInfo(sourceStr);
                if (test == false)
                {
                    FtpAction.Upload(destStr2,
                         sourceStr, ftpDestUserName, ftpDestPassword);

                    if (needProgressBar)
                    {
                        int progress2 = Convert.ToInt32((fInfo.Length) / 1000);
                        backgroundWorker2.ReportProgress(progress2);
                    }
                }
            }

            // copy sub directory
            string[] directory = Directory.GetDirectories(sourceFolder);

            foreach (string filePatch in directory)
            {
                string fileStr = Path.GetFileName(filePatch);
                string fileDestStr = Path.Combine(destFolder, fileStr).Replace('\\', '/');

                CopyFolder2Ftp(filePatch, fileDestStr, test, needProgressBar, level);
            }
            level--;
        }

        /// <summary>
        /// Downloads an FTP folder tree into a local folder. Each remote name is combined with
        /// destFolder and checked by IsInsideFolder, and names that would land outside are skipped.
        /// Existing files are overwritten only after a Yes. Downloaded files and created folders
        /// take the server's modification times, matching the times a later FTP listing reports.
        /// </summary>
        public void CopyFtp2Folder(string sourceFolder, string destFolder, bool test, bool needProgressBar)
        {
            FtpSync fs = new FtpSync(sourceFolder, ftpSourceUserName, ftpSourcePassword, false, myKey);
            foreach (string sourceStr in fs.currentFiles)
            {

                string sourceStr2 = Path.Combine(sourceFolder, sourceStr).Replace('\\', '/');
                long fileSize = fs.currentFilesSize[sourceStr];

                if (test == false)
                {
                    StringBuilder destStr2 = new StringBuilder(Path.Combine(destFolder, sourceStr).Replace('\\', '/'));
                    if (!IsInsideFolder(destFolder, destStr2.ToString()))
                    {
                        continue;
                    }
                    if (File.Exists(destStr2.ToString()))
                    {
                        DialogResult rslt = MessageBox.Show(destStr2.ToString() + " has existed. Do you want overwrite?",
                               "", MessageBoxButtons.YesNo);
                        if (rslt == DialogResult.No)
                        {
                            continue;
                        }
                    }
                    FtpAction.Download(sourceStr2, destStr2.ToString(), ftpSourceUserName, ftpSourcePassword);
                    File.SetLastWriteTime(destStr2.ToString(), fs.currentFilesModTime[sourceStr]);
                    if (needProgressBar)
                    {
                        int progress2 = Convert.ToInt32(fileSize / 1000);
                        backgroundWorker2.ReportProgress(progress2);
                    }
                }
            }

            foreach (string fold in fs.currentFolders)
            {
                StringBuilder fileDestStr = new StringBuilder(Path.Combine(destFolder, fold).Replace('\\', '/'));
                if (!IsInsideFolder(destFolder, fileDestStr.ToString()))
                {
                    continue;
                }
                // A missing subfolder is created and stamped with its server time, and the
                // recursive call then fills it.
                if (Directory.Exists(fileDestStr.ToString()) == false)
                {
                    Directory.CreateDirectory(fileDestStr.ToString());
                    Directory.SetLastWriteTime(fileDestStr.ToString(), fs.currentFoldersModTime[fold]);
                }
                StringBuilder filePatch = new StringBuilder(Path.Combine(sourceFolder, fold).Replace('\\', '/'));
                CopyFtp2Folder(filePatch.ToString(), fileDestStr.ToString(), test, needProgressBar);
            }
        }

        /// <summary>
        /// Same upload as CopyFolder2Ftp for the top folder, reporting through progress3;
        /// subfolders are handed to CopyFolder2Ftp with the current level.
        /// </summary>
        public void CopyExc2Ftp(string sourceFolder, string destFolder, bool test, bool needProgressBar, int level)
        {
            // copy files first.
            level++;
            string[] file;
            try
            {
                file = Directory.GetFiles(sourceFolder);
            }
            catch (Exception)
            {
                return;
            }
            if (test == false && level > 1)
            {
                FtpAction.CreateFolder(destFolder, ftpDestUserName, ftpDestPassword);
            }
            foreach (string sourceStr in file)
            {
                string destStr = Path.GetFileName(sourceStr);
                string destStr2 = Path.Combine(destFolder, destStr).Replace('\\', '/');
                FileInfo fInfo = new FileInfo(sourceStr);
                if (test == false)
                {
                    FtpAction.Upload(destStr2,
                         sourceStr, ftpDestUserName, ftpDestPassword);
                    if (needProgressBar)
                    {
                        int progress3 = Convert.ToInt32((fInfo.Length) / 1000);
                        backgroundWorker2.ReportProgress(progress3);
                    }
                }
            }

            // copy sub directory
            string[] directory = Directory.GetDirectories(sourceFolder);

            foreach (string filePatch in directory)
            {
                string fileStr = Path.GetFileName(filePatch);
                string fileDestStr = Path.Combine(destFolder, fileStr).Replace('\\', '/');
                CopyFolder2Ftp(filePatch, fileDestStr, test, needProgressBar, level);
            }
            level--;
        }

        /// <summary>
        /// Same download as CopyFtp2Folder for the top folder; subfolders are handed to
        /// CopyFtp2Folder.
        /// </summary>
        public void CopyFtp2Exc(string sourceFolder, string destFolder, bool test, bool needProgressBar)
        {
            FtpSync ftpS = new FtpSync(sourceFolder, ftpSourceUserName, ftpSourcePassword, false, myKey);
            foreach (string sourceStr in ftpS.currentFiles)
            {
                string sourceStr2 = Path.Combine(sourceFolder, sourceStr).Replace('\\', '/');
                long fileSize = ftpS.currentFilesSize[sourceStr];

                if (test == false)
                {
                    StringBuilder destStr2 = new StringBuilder(Path.Combine(destFolder, sourceStr).Replace('\\', '/'));
                    if (!IsInsideFolder(destFolder, destStr2.ToString()))
                    {
                        continue;
                    }
                    if (File.Exists(destStr2.ToString()))
                    {
                        DialogResult rslt = MessageBox.Show(destStr2.ToString() + " has existed. Do you want overwrite?",
                               "", MessageBoxButtons.YesNo);
                        if (rslt == DialogResult.No)
                        {
                            continue;
                        }
                    }

                    FtpAction.Download(sourceStr2, destStr2.ToString(), ftpSourceUserName, ftpSourcePassword);
                    File.SetLastWriteTime(destStr2.ToString(), ftpS.currentFilesModTime[sourceStr]);
                    if (needProgressBar)
                    {
                        int progress3 = Convert.ToInt32(fileSize / 1000);
                        backgroundWorker2.ReportProgress(progress3);
                    }
                }
            }

            foreach (string fold in ftpS.currentFolders)
            {
                StringBuilder fileDestStr = new StringBuilder(Path.Combine(destFolder, fold).Replace('\\', '/'));
                if (!IsInsideFolder(destFolder, fileDestStr.ToString()))
                {
                    continue;
                }
                if (Directory.Exists(fileDestStr.ToString()) == false)
                {
                    Directory.CreateDirectory(fileDestStr.ToString());
                    Directory.SetLastWriteTime(fileDestStr.ToString(), ftpS.currentFoldersModTime[fold]);
                }
                StringBuilder filePatch = new StringBuilder(Path.Combine(sourceFolder, fold).Replace('\\', '/'));
                CopyFtp2Folder(filePatch.ToString(), fileDestStr.ToString(), test, needProgressBar);
            }
        }


        /// <summary>
        /// Normalises both paths with GetFullPath and tests a prefix ignoring case. The base gets
        /// exactly one trailing separator, so C:\tmp\l does not admit C:\tmp\lx\f, and an empty
        /// base means the current directory. Forward slashes and .. segments are resolved first, so
        /// C:\tmp\l/../r/x becomes C:\tmp\r\x and fails.
        /// </summary>
        private static bool IsInsideFolder(string baseFolder, string candidate)
        {
            string basePath = Path.GetFullPath(string.IsNullOrEmpty(baseFolder) ? "." : baseFolder)
                .TrimEnd('\\', '/') + Path.DirectorySeparatorChar;
            string fullPath = Path.GetFullPath(candidate);
            return fullPath.StartsWith(basePath, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Overwrites the selected scene with the current paths, mode and time, replaces its
        /// snapshot with the grid's rows, and rescans.
        /// </summary>
        private void saveSyncToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (comboBoxSyncs.SelectedIndex <= 0)
            {
                MessageBox.Show("Use Save As ....");
                return;
            }


            Cursor.Current = Cursors.WaitCursor;

            currentSync["syncName"] = comboBoxSyncs.Text;
            currentSync["sourcePath"] = comboBoxSourcePath.Text;
            currentSync["destPath"] = comboBoxDestPath.Text;
            currentSync["comments"] = textBoxSyncComments.Text;
            currentSync["indate"] = DateTime.Now;
            currentSync["workingMode"] = workingMode;
            currentSync["info"] = "";
            adpSync.Update(currentSync);


            // The old snapshot rows are deleted and the deletion written first. The new rows reuse
            // ids from 1 with the same syncId, so the old rows must be gone from the database
            // before the inserts.
            DataRow[] rows = myData.subSyncs.Select("syncId=" + currentSyncId.ToString());
            foreach (DataRow row in rows)
            {
                row.Delete();
            }
            adpSubSync.Update(myData.subSyncs);

            maxSubSyncId = 0;
            saveSubRowsToDatabase(-1, -1);
            adpSubSync.Update(myData.subSyncs);

            textBoxUpdateTime.Text = Convert.ToDateTime(currentSync["indate"]).ToString("g");

            doSync();


            Cursor.Current = Cursors.Default;

        }

        /// <summary>
        /// Writes the grid rows below one parent into subSyncs, depth first. Rows are chosen by
        /// upIndex (the parent's grid index, -1 for the top) and each takes the next maxSubSyncId;
        /// a folder then recurses with its new id and its grid index. For example, top folder A
        /// gets 1, its two files get 2 and 3 with upSyncId 1, and the next top item gets 4 with
        /// upSyncId -1. Rows with both names empty are skipped.
        /// </summary>
        private void saveSubRowsToDatabase(long upSyncId, int upIndex)
        {
            var rows =
                from row in gridRows.rows.AsParallel().AsOrdered()
                where row.upIndex == upIndex && (row.isLive == true)
                select row;
            foreach (MyRow row in rows)
            {
                if (row.sourceRowName == "" && row.destRowName == "")
                    continue;

                DataRow subSyncRow = myData.subSyncs.NewRow();
                maxSubSyncId++;
                subSyncRow["subSyncId"] = maxSubSyncId;
                subSyncRow["syncId"] = currentSyncId;
                // Only the last path segment is stored, which is the form getTwoGroup compares
                // against.
                subSyncRow["subSourcePath"] = Path.GetFileName(row.pathSource);
                subSyncRow["subDestPath"] = Path.GetFileName(row.pathDest);
                subSyncRow["sourceModTime"] = row.sourceModTime;
                subSyncRow["sourceSize"] = row.sourceSize;
                subSyncRow["destModTime"] = row.destModTime;
                subSyncRow["destSize"] = row.destSize;
                if (row.isFolder)
                {
                    subSyncRow["subType"] = 1;
                }
                else
                {
                    subSyncRow["subType"] = 0;
                }
                subSyncRow["level"] = row.level;
                subSyncRow["upSyncId"] = upSyncId;
                myData.subSyncs.Rows.Add(subSyncRow);
                if (row.isFolder)
                {
                    saveSubRowsToDatabase(maxSubSyncId, row.index);
                }
            }
        }

        /// <summary>
        /// Saves the current scan as a new scene under a new name. Paths and name come from the
        /// dialog, workingMode from the scan, FTP details are stored according to the mode, and the
        /// grid becomes the snapshot. The local folderSelect does not replace the field that
        /// backgroundWorker2 reads.
        /// </summary>
        private void saveSyncAsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (hasScaned == false)
            {
                MessageBox.Show("You should scan first.");
                return;
            }
            FolderSelect folderSelect = new FolderSelect();
            folderSelect.Text = "Save Sync As:";
            folderSelect.AcceptButton = folderSelect.buttonOk;
            folderSelect.CancelButton = folderSelect.buttonCancel;
            folderSelect.buttonOk.DialogResult = DialogResult.OK;
            folderSelect.buttonCancel.DialogResult = DialogResult.Cancel;
            folderSelect.textBoxSource.Text = currentSourceFolder;
            folderSelect.textBoxDestination.Text = currentDestFolder;
            // The mode combos are preset from the path text: an .exc extension gives archive, a
            // path starting with ftp gives FTP, and anything else gives folder.
            if (Path.GetExtension(currentSourceFolder).ToLower() == ".exc")
            {
                folderSelect.comboBoxLeftMode.SelectedIndex = 1;
            }
            else if (currentSourceFolder.ToLower().IndexOf("ftp") == 0)
            {
                folderSelect.comboBoxLeftMode.SelectedIndex = 2;
            }
            else
            {
                folderSelect.comboBoxLeftMode.SelectedIndex = 0;
            }
            if (Path.GetExtension(currentDestFolder).ToLower() == ".exc")
            {
                folderSelect.comboBoxRightMode.SelectedIndex = 1;
            }
            else if (currentDestFolder.ToLower().IndexOf("ftp") == 0)
            {
                folderSelect.comboBoxRightMode.SelectedIndex = 2;
            }
            else
            {
                folderSelect.comboBoxRightMode.SelectedIndex = 0;
            }

            while (true)
            {
                DialogResult result = folderSelect.ShowDialog();
                if (result == DialogResult.OK)
                {
                    if (folderSelect.textBoxSyncName.Text.Trim() == "")
                    {
                        MessageBox.Show("The name you entered for Sync name is empty. Please input a proper name.");
                        continue;
                    }
                    DataRow[] rows = myData.syncs.Select("syncName='" + folderSelect.textBoxSyncName.Text.Trim().Replace("'", "''") + "'");
                    if (rows.Length > 0)
                    {
                        MessageBox.Show("The name you entered for Sync name is existed. Please select another name.");
                        continue;
                    }
                    Cursor.Current = Cursors.WaitCursor;

                    DataRow newSync = myData.syncs.NewRow();
                    newSync["sourcePath"] = folderSelect.textBoxSource.Text;
                    newSync["destPath"] = folderSelect.textBoxDestination.Text;
                    newSync["syncName"] = folderSelect.textBoxSyncName.Text;
                    newSync["comments"] = folderSelect.textBoxComments.Text;
                    newSync["workingMode"] = workingMode;
                    newSync["indate"] = DateTime.Now;
                    myData.syncs.Rows.Add(newSync);
                    adpSync.Update(newSync);
                    textBoxUpdateTime.Text = DateTime.Now.ToString("g");
                    textBoxSyncComments.Text = folderSelect.textBoxComments.Text;

                    currentSyncId = Convert.ToInt64(newSync["syncId"]);
                    currentSync = newSync;

                    if (workingMode == 2 || workingMode == 12 || workingMode == 22)
                    {
                        DataRow ftpInfo2 = myData.ftpInfo.NewRow();
                        ftpInfo2["syncId"] = currentSyncId;
                        ftpInfo2["whichSide"] = 2;
                        ftpInfo2["serverName"] = ftpDestServerName;
                        ftpInfo2["userName"] = ftpDestUserName;
                        ftpInfo2["password"] = ftpDestPassword;
                        myData.ftpInfo.Rows.Add(ftpInfo2);
                        adpFtpInfo.Update(ftpInfo2);
                    }
                    if (workingMode == 20 || workingMode == 21 || workingMode == 22)
                    {
                        DataRow ftpInfo20 = myData.ftpInfo.NewRow();
                        ftpInfo20["syncId"] = currentSyncId;
                        ftpInfo20["whichSide"] = 20;
                        ftpInfo20["serverName"] = ftpSourceServerName;
                        ftpInfo20["userName"] = ftpSourceUserName;
                        ftpInfo20["password"] = ftpSourcePassword;
                        myData.ftpInfo.Rows.Add(ftpInfo20);
                        adpFtpInfo.Update(ftpInfo20);
                    }

                    // Any snapshot rows found under the new id are removed and the removal written
                    // before the fresh snapshot is added.
                    DataRow[] subRows = myData.subSyncs.Select("syncId=" + currentSyncId.ToString());
                    foreach (DataRow row in subRows)
                    {
                        row.Delete();
                    }
                    adpSubSync.Update(myData.subSyncs);
                    DateTime d1 = DateTime.Now;
                    maxSubSyncId = 0;
                    saveSubRowsToDatabase(-1, -1);
                    adpSubSync.Update(myData.subSyncs);
                    DateTime d2 = DateTime.Now;
                    Console.WriteLine("--> Time: " + (d2 - d1).TotalSeconds.ToString());

                    fillComboBoxSyncs(sortScenesBy);
                    tempLetComboBoxSyncsSelectEventInActive = true;
                    comboBoxSyncs.SelectedItem = folderSelect.textBoxSyncName.Text;
                    tempLetComboBoxSyncsSelectEventInActive = false;
                    toolStripButtonShowDatabase.Enabled = true;
                    toolStripButtonDeleteSync.Enabled = true;


                    Cursor.Current = Cursors.Default;
                    break;
                }
                else
                {
                    break;
                }
            }
        }

        /// <summary>
        /// After DoubleCheck confirms direction 0, copies the checked rows from left to right, then
        /// clears the check-all state and rebuilds the changed-row list.
        /// </summary>
        private void toolStripButtonWriteToRight_Click(object sender, EventArgs e)
        {
            if (gridRows.rows.Count == 0)
            {
                return;
            }

            DoubleCheck frm = new DoubleCheck(0, gridRows, false);
            frm.buttonOk.DialogResult = DialogResult.OK;
            frm.buttonCancel.DialogResult = DialogResult.Cancel;
            DialogResult rslt = frm.ShowDialog();
            if (rslt != DialogResult.OK)
            {
                return;
            }

            gridRows.copyFiles(0);
            toolStripButtonCheckAll.Image = IconUnChecked;
            allCheckState = 0;

            resetChangedRows();
        }

        /// <summary>
        /// Mirror of the write-to-right handler with direction 1, copying from right to left.
        /// </summary>
        private void toolStripButtonWriteToLeft_Click(object sender, EventArgs e)
        {
            if (gridRows.rows.Count == 0)
            {
                return;
            }
            DoubleCheck frm = new DoubleCheck(1, gridRows, false);
            frm.buttonOk.DialogResult = DialogResult.OK;
            frm.buttonCancel.DialogResult = DialogResult.Cancel;
            DialogResult rslt = frm.ShowDialog();
            if (rslt != DialogResult.OK)
            {
                return;
            }


            gridRows.copyFiles(1);
            toolStripButtonCheckAll.Image = IconUnChecked;
            allCheckState = 0;
            resetChangedRows();
        }

        /// <summary>
        /// Toggles all rows between unchecked (0) and checked (1); a state of 1 or -1 goes to 0.
        /// The state is passed by reference, so checkAll may change it.
        /// </summary>
        private void toolStripButtonCheckAll_Click(object sender, EventArgs e)
        {
            if (gridRows.rows.Count == 0)
            {
                return;
            }
            Cursor.Current = Cursors.WaitCursor;
            if (allCheckState == 1 || allCheckState == -1)
            {
                allCheckState = 0;
                toolStripButtonCheckAll.Image = IconUnChecked;
            }
            else
            {
                allCheckState = 1;
                toolStripButtonCheckAll.Image = IconChecked;
            }
            gridRows.checkAll(ref allCheckState);
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Same shutdown as Application_ApplicationExit.
        /// </summary>
        private void exitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ntIcon.Visible = false;
            ntIcon.Dispose();
            Environment.Exit(0);
        }

        private void Form1_KeyPress(object sender, KeyPressEventArgs e)
        {
        }

        /// <summary>
        /// Any path edit re-enables the compare and copy buttons. A user edit, made while the
        /// handlers are armed, also deselects the scene with its handler suppressed, which keeps
        /// the grid. It also voids the FTP setup for an FTP side, so the next compare asks for
        /// login again.
        /// </summary>
        private void folderPath_TextChanged(object sender, EventArgs e)
        {
            if (toolStripButtonCompare.Enabled == false)
            {
                toolStripButtonCompare.Enabled = true;
            }
            if (toolStripButtonWriteToRight.Enabled == false)
            {
                toolStripButtonWriteToRight.Enabled = true;
            }
            if (toolStripButtonWriteToLeft.Enabled == false)
            {
                toolStripButtonWriteToLeft.Enabled = true;
            }

            if (goThroughPathChanged == false)
            {
                return;
            }

            tempLetComboBoxSyncsSelectEventInActive = true;
            comboBoxSyncs.SelectedIndex = 0;
            tempLetComboBoxSyncsSelectEventInActive = false;


            ComboBox box = (ComboBox)sender;
            if ((box.Equals(comboBoxDestPath) && comboBoxRightMode.SelectedIndex == 2) ||
                (box.Equals(comboBoxSourcePath) && comboBoxLeftMode.SelectedIndex == 2))
            {
                ftpSetupInfoCompleted = false;
            }
        }

        /// <summary>
        /// After DoubleCheck confirms mode 9, gridRows.doSync carries out the sync, and doSync
        /// rescans to show the result.
        /// </summary>
        private void toolStripButtonSync_Click(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            if (gridRows.rows.Count == 0)
            {
                return;
            }
            DoubleCheck frm = new DoubleCheck(9, gridRows, false);
            frm.buttonOk.DialogResult = DialogResult.OK;
            frm.buttonCancel.DialogResult = DialogResult.Cancel;
            DialogResult rslt = frm.ShowDialog();
            if (rslt != DialogResult.OK)
            {
                return;
            }

            gridRows.doSync();
            doSync();
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Removes the selected scene's database rows only, not its files. Entry 0, and a list
        /// holding only the blank entry, are ignored. Snapshot and FTP rows are deleted and written
        /// before the scene row, so no rows remain for a removed scene.
        /// </summary>
        private void toolStripButtonDeleteSync_Click(object sender, EventArgs e)
        {
            if (comboBoxSyncs.SelectedIndex == 0)
            {
                return;
            }

            if (comboBoxSyncs.Items.Count == 1)
            { return; }
            DialogResult rslt = MessageBox.Show("You are deleting current scence (files will not be deleted)\r\n" +
                " Yes for continue or No to cancel.",
                "", MessageBoxButtons.YesNo);
            if (rslt == DialogResult.No)
            {
                return;
            }

            // Selecting index 0 runs the scene handler, which clears the view. currentSyncId still
            // names the removed scene for the deletions below.
            comboBoxSyncs.Items.RemoveAt(comboBoxSyncs.SelectedIndex);
            comboBoxSyncs.SelectedIndex = 0;
            gridRows.clear();
            hasScaned = false;


            if (currentSyncId > -1)
            {
                DataRow[] rows = myData.subSyncs.Select("syncId=" + currentSyncId.ToString());
                foreach (DataRow row in rows)
                {
                    row.Delete();
                }
                DataRow[] rows2 = myData.ftpInfo.Select("syncId=" + currentSyncId.ToString());
                foreach (DataRow row in rows2)
                {
                    row.Delete();
                }

                adpFtpInfo.Update(myData.ftpInfo);
                adpSubSync.Update(myData.subSyncs);
                currentSync.Delete();
                adpSync.Update(currentSync);
            }
        }

        /// <summary>
        /// Lists the scenes sorted by name with a parallel id list, so the dialog's index selects
        /// the id. Delete all empties the three tables in memory and in the database. An individual
        /// delete removes that scene's snapshot and FTP rows before the scene row.
        /// </summary>
        private void clearDatabaseToolStripMenuItem_Click(object sender, EventArgs e)
        {
            List<long> sceneId = new List<long>();
            DeleteScenes frmDeleteScenes = new DeleteScenes();
            DataRow[] rows = myData.syncs.Select("", "syncName");
            foreach (DataRow row in rows)
            {
                frmDeleteScenes.comboBoxScenes.Items.Add(row["syncName"]);
                sceneId.Add(Convert.ToInt64(row["syncId"]));
            }
            if (frmDeleteScenes.comboBoxScenes.Items.Count > 0)
            {
                frmDeleteScenes.comboBoxScenes.SelectedIndex = 0;
            }

            frmDeleteScenes.buttonOk.DialogResult = DialogResult.OK;
            DialogResult rslt1 = frmDeleteScenes.ShowDialog();
            if (rslt1 == DialogResult.OK)
            {
                if (frmDeleteScenes.checkBoxDeleteAll.Checked)
                {
                    myData.ftpInfo.Clear();
                    myData.syncs.Clear();
                    myData.subSyncs.Clear();
                    adpFtpInfo.DeleteAll();
                    adpSync.DeleteAll();
                    adpSubSync.DeleteAll();
                    comboBoxSyncs.Items.Clear();
                    comboBoxSyncs.Items.Add("");
                    comboBoxSyncs.SelectedIndex = 0;
                    hasScaned = false;
                }
                else if (frmDeleteScenes.checkBoxIndividual.Checked)
                {
                    comboBoxSyncs.Items.Remove(frmDeleteScenes.comboBoxScenes.Items[frmDeleteScenes.comboBoxScenes.SelectedIndex]);
                    comboBoxSyncs.SelectedIndex = 0;
                    gridRows.clear();
                    hasScaned = false;
                    DataRow row1 = myData.syncs.FindBysyncId(sceneId[frmDeleteScenes.comboBoxScenes.SelectedIndex]);
                    DataRow[] rows2 = myData.subSyncs.Select("syncId=" + (sceneId[frmDeleteScenes.comboBoxScenes.SelectedIndex]).ToString());
                    foreach (DataRow row2 in rows2)
                    {
                        row2.Delete();
                    }
                    DataRow[] rows3 = myData.ftpInfo.Select("syncId=" + (sceneId[frmDeleteScenes.comboBoxScenes.SelectedIndex]).ToString());
                    foreach (DataRow row3 in rows3)
                    {
                        row3.Delete();
                    }

                    row1.Delete();
                    adpFtpInfo.Update(myData.ftpInfo);
                    adpSubSync.Update(myData.subSyncs);
                    adpSync.Update(row1);
                }

            }
        }

        /// <summary>
        /// Toggles whether snapshot flags are shown and is ignored while a scan runs. Image 11 is
        /// used when showDatabase is true and 12 when false. With a scene selected and both paths
        /// set, a rescan applies the change.
        /// </summary>
        private void toolStripButtonShowDatabase_Click(object sender, EventArgs e)
        {
            if (backgroundWorker1.IsBusy)
            {
                return;
            }
            Cursor.Current = Cursors.WaitCursor;
            showDatabase = !showDatabase;
            if (showDatabase)
            {
                toolStripButtonShowDatabase.Image = imageList1.Images[11];
                gridRows.hasDataBase = true;
                gridRows.showDatabase(true);
            }
            else
            {
                toolStripButtonShowDatabase.Image = imageList1.Images[12];
                gridRows.hasDataBase = false;
                gridRows.showDatabase(false);
            }
            if (comboBoxSyncs.SelectedIndex > 0 && comboBoxSourcePath.Text.Trim() != "" &&
                comboBoxDestPath.Text.Trim() != "")
            {
                doSync();
            }
            Cursor.Current = Cursors.Default;

        }

        /// <summary>
        /// Runs the registration dialog: exitCode below 0 means no licence, 0 means a failure, and
        /// above 0 means success. On success parameter 2 gets the decrypted constant, the time in
        /// ticks, and the entered name and code. ParaMeters rows 2 to 7, by position, get the six
        /// values from frmRegsiter.hd that initProcess later compares.
        /// </summary>
        private void registerToolStripMenuItem_Click(object sender, EventArgs e)
        {
            RegisterSync frmRegsiter = new RegisterSync();
            frmRegsiter.buttonOk.DialogResult = DialogResult.OK;
            DialogResult rslt = frmRegsiter.ShowDialog();
            if (rslt == DialogResult.OK)
            {
                if (frmRegsiter.exitCode < 0)
                {
                    MessageBox.Show("Sorry, you don't have the lisence.");
                    registerState = false;
                    return;
                }
                else if (frmRegsiter.exitCode == 0)
                {
                    MessageBox.Show("There is problem. Please register again later.");
                    registerState = false;
                    return;
                }

                registerState = true;
                int theKey = 2;
                DataRow row1 = myData.ParaMeters.Rows.Find(theKey);

                string blEncryptResult = DecryptString("hS3Jm05S9Ihb3/Okc65AeP==", "PASSPHRASE_PLACEHOLDER");
                row1["paraValue"] = blEncryptResult;
                row1["paraTime"] = DateTime.Now.Ticks;
                row1["paraDesc"] = "Register name: " + frmRegsiter.textBoxUserName.Text.Trim() +
                    " Register code: " + frmRegsiter.textBoxRegCode.Text.Trim();
                adpParaMeters.Update(row1);
                myData.ParaMeters.Rows[2]["paraValue"] = frmRegsiter.hd.processorId;
                myData.ParaMeters.Rows[3]["paraValue"] = frmRegsiter.hd.mediaSerialNo;
                myData.ParaMeters.Rows[4]["paraValue"] = frmRegsiter.hd.systemBuildNo;
                myData.ParaMeters.Rows[5]["paraValue"] = frmRegsiter.hd.USBDeviceID;
                myData.ParaMeters.Rows[6]["paraValue"] = frmRegsiter.hd.CDROMSerialNo;
                myData.ParaMeters.Rows[7]["paraValue"] = frmRegsiter.hd.BaseBordSerialNo;
                adpParaMeters.Update(myData.ParaMeters);
                MessageBox.Show("Register is success. Thank you.");
            }
        }

        //ECB mode has some security issues,
        //for maxsimus security, you need to use the much better security CBC mode
        public static String DecryptString(String Message, String Passphrase)
        {
            // FromBase64String, before the try, throws on text that is not Base64. A wrong key or
            // padding makes TransformFinalBlock throw, and the finally block still clears both
            // providers.
            byte[] Result;

            // Step 1. We hash the passphrase using MD5
            // We use the MD5 hash generator as the result is a 128 bit byte array
            // which is a valid length for the TripleDES encoder we use below

            System.Text.UTF8Encoding UTF8 = new System.Text.UTF8Encoding();
            System.Security.Cryptography.MD5CryptoServiceProvider HashProvider = new System.Security.Cryptography.MD5CryptoServiceProvider();
            byte[] TDESKey = HashProvider.ComputeHash(UTF8.GetBytes(Passphrase));

            // Step 2. Create a new TripleDESCryptoServiceProvider object
            System.Security.Cryptography.TripleDESCryptoServiceProvider TDESAlgorithm = new System.Security.Cryptography.TripleDESCryptoServiceProvider();

            // Step 3. Setup the decoder
            TDESAlgorithm.Key = TDESKey;
            TDESAlgorithm.Mode = System.Security.Cryptography.CipherMode.ECB;
            TDESAlgorithm.Padding = System.Security.Cryptography.PaddingMode.PKCS7;

            // Step 4. Convert the input string to a byte[]
            byte[] DataToDecrypt = Convert.FromBase64String(Message);

            // Step 5. Attempt to decrypt the string
            try
            {
                System.Security.Cryptography.ICryptoTransform Decryptor = TDESAlgorithm.CreateDecryptor();
                Result = Decryptor.TransformFinalBlock(
                    DataToDecrypt, 0, DataToDecrypt.Length);
            }
            finally
            {
                // Clear the TripleDes and Hashprovider services of any sensitive information
                TDESAlgorithm.Clear();
                HashProvider.Clear();
            }

            // Step 6. Return the decrypted string in UTF8 format
            return UTF8.GetString(Result);
        }

        /// <summary>
        /// Passes the registration description from parameter 2 to the About box, or an empty
        /// string when the column holds DBNull.
        /// </summary>
        private void aboutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            DataRow aa = myData.ParaMeters.Rows.Find(2);

            string rname = "";
            if (aa["paraDesc"] != DBNull.Value)
            {
                rname = aa["paraDesc"].ToString();
            }
            About frmAbout = new About(rname);
            frmAbout.ShowDialog();
        }

        /// <summary>
        /// Removes the tray icon when the window closes.
        /// </summary>
        private void Form1_FormClosing(object sender, FormClosingEventArgs e)
        {
            ntIcon.Visible = false;
            ntIcon.Dispose();
        }

        /// <summary>
        /// Opens the help PDF through the shell; any failure, such as a missing file, is ignored.
        /// </summary>
        private void helpContentsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                System.Diagnostics.Process.Start(helppath);
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Opens the packing tool window without blocking; errors while creating it are ignored.
        /// </summary>
        private void packFilesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                ZipForm frmZip = new ZipForm();
                frmZip.Show();
            }
            catch (Exception)
            {

            }
        }

        private void fileCompareToolStripMenuItem_Click(object sender, EventArgs e)
        {
            FileCompare fc = new FileCompare();
            fc.Show();
        }

        /// <summary>
        /// Steps back through changedRows, wrapping from the first entry to the last. For example,
        /// with 5 entries and currentChange -1 it goes to -2, wraps to 4, and the label reads 5/5.
        /// </summary>
        private void toolStripButtonPreChange_Click(object sender, EventArgs e)
        {
            if (gridRows.changedRows == null)
                return;
            if (gridRows.changedRows.Length == 0)
                return;
            gridRows.currentChange -= 1;
            if (gridRows.currentChange < 0)
            {
                gridRows.currentChange = gridRows.changedRows.Length - 1;
            }
            toolStripLabelDiffNo.Text = (gridRows.currentChange + 1).ToString() + "/" + (gridRows.changedRows).Length.ToString() + "(" + selectedExtention + ")";
            gridRows.showChangedRow(gridRows.currentChange, gridRows.changedRows);
        }

        /// <summary>
        /// Steps forward, wrapping from the last entry to the first: from -1 to 0 (label 1/5), and
        /// from 4 past the end back to 0.
        /// </summary>
        private void toolStripButtonPostChange_Click(object sender, EventArgs e)
        {
            if (gridRows.changedRows == null)
                return;
            if (gridRows.changedRows.Length == 0)
                return;
            gridRows.currentChange += 1;

            if (gridRows.currentChange > gridRows.changedRows.Length - 1)
            {
                gridRows.currentChange = 0;
            }
            toolStripLabelDiffNo.Text = (gridRows.currentChange + 1).ToString() + "/" + (gridRows.changedRows).Length.ToString() + "(" + selectedExtention + ")";
            gridRows.showChangedRow(gridRows.currentChange, gridRows.changedRows);
        }

        /// <summary>
        /// Opens the duplicate-file search over the scanned rows; a scan must have filled the grid
        /// first.
        /// </summary>
        private void findSameFilesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (gridRows.rows.Count == 0)
            {
                MessageBox.Show("Before using this function you must scan/compare first.");
                return;
            }
            SameFilesMessage sameFilesMessage = new SameFilesMessage(gridRows.rows);
            sameFilesMessage.checkBox4Source.Text = "Search in: " + comboBoxSourcePath.Text;
            sameFilesMessage.checkBox4Dest.Text = "Search in: " + comboBoxDestPath.Text;
            sameFilesMessage.Show();
        }

        

        /// <summary>
        /// Moves focus from the mode list to the grid so arrow keys reach the rows. It is hooked
        /// only at the end of Form1_Load.
        /// </summary>
        private void comboBoxLeftMode_SelectedIndexChanged(object sender, EventArgs e)
        {
            gridRows.Focus();
        }

        private void comboBoxRightMode_SelectedIndexChanged(object sender, EventArgs e)
        {
            gridRows.Focus();
        }

        private void textBoxSource_DoubleClick(object sender, EventArgs e)
        {
            comboBoxSourcePath.SelectAll();
        }

        private void textBoxDest_DoubleClick(object sender, EventArgs e)
        {
            comboBoxDestPath.SelectAll();
        }

        /// <summary>
        /// Expands or collapses the top-level folders according to isExpand.
        /// </summary>
        private void toolStripButtonCollapse_Click(object sender, EventArgs e)
        {
            if (gridRows.rows.Count == 0)
            {
                return;
            }
            gridRows.expandCollapseAll(isExpand);
        }

        /// <summary>
        /// Opens the fixed site address through the shell's default handler.
        /// </summary>
        private void gotoWebSiteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            string target = "http://www.vendor-site.example";
            System.Diagnostics.Process p = new System.Diagnostics.Process();
            System.Diagnostics.ProcessStartInfo ps = new System.Diagnostics.ProcessStartInfo(target);
            p.StartInfo = ps;
            p.Start();
        }

        /// <summary>
        /// Checks for an upgrade. It downloads a version file from the update server into the
        /// application folder and reads the second space-separated token of its first line as a
        /// number to compare with generalVersion. Only a larger number offers the upgrade, and Yes
        /// starts Upgrade.exe with the five version strings comma-separated, then ends this
        /// process.
        /// </summary>
        private void updateUpgradeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;

            Environment.SpecialFolder folder = Environment.SpecialFolder.Personal;
            
            string appPath2 = Path.Combine(System.Environment.GetFolderPath(folder), "CompareDiff\\ookk");
            FtpAction.Download("ftp://ftp.update-host.example/ClientBin/Downloads/versionTimestamp.txt", appPath2,
                     "FTP_USER_PLACEHOLDER", "FTP_PASSWORD_PLACEHOLDER");
            string[] versionString = File.ReadAllLines(appPath2);

            Cursor.Current = Cursors.Default;

            string[] versionString2 = versionString[0].Split(new char[] { ' ' },
            StringSplitOptions.RemoveEmptyEntries);

            if (Convert.ToSingle(versionString2[1]) <= Convert.ToSingle(generalVersion))
            {
                MessageBox.Show("No new upgrade available.");
                return;
            }
            DialogResult res = MessageBox.Show("Upgrade will close the cuurent CompareDiff instance. Do you want to close?", "", MessageBoxButtons.YesNo);
            if (res == DialogResult.Yes)
            {
                StringBuilder sb1 = new StringBuilder();
                sb1.Append(generalVersion + ",").
                    Append(compareDiffVersion + ",").
                    Append(myGridRowsVersion + ",").
                    Append(myCompressVersion + ",").
                    Append(myFtpVersion);
                System.Diagnostics.ProcessStartInfo ps = new System.Diagnostics.ProcessStartInfo("Upgrade.exe", sb1.ToString());
                System.Diagnostics.Process.Start(ps);
                Environment.Exit(0);
            }
        }

        //==> For History of last selected
        private void comboBoxSourcePath_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Shared by both path combos. Picking a history entry selects the same index in the
            // other combo, with the handlers disarmed so that change is not handled again, and
            // restores both folder modes from historyRows at that index. For workingMode 2 or
            // above 15 the FTP setup is voided unless ifFtpNeedReInputInfo is false.
            if (goThroughPathChanged == false || ((ComboBox)sender).SelectedIndex < 0)
            {
                return;
            }
            label8.Focus();
            ComboBox theBox = (ComboBox)sender;
            goThroughPathChanged = false;
            if (theBox.Equals(comboBoxSourcePath))
            {
                comboBoxDestPath.SelectedIndex = theBox.SelectedIndex;
            }
            else
            {
                comboBoxSourcePath.SelectedIndex = theBox.SelectedIndex;
            }
            goThroughPathChanged = true;
            comboBoxLeftMode.SelectedIndex = Convert.ToInt32(historyRows[theBox.SelectedIndex]["sourceFolderMode"]);
            comboBoxRightMode.SelectedIndex = Convert.ToInt32(historyRows[theBox.SelectedIndex]["destFolderMode"]);
            if (workingMode==2 || workingMode > 15)
            {
                if (ifFtpNeedReInputInfo == true)
                {
                    ftpSetupInfoCompleted = false;
                }
            }
        }

        /// <summary>
        /// Licence and trial state is read from parameter 2: 1818 starts or resumes the first trial
        /// period, 1919 is a running trial, and the decrypted constant marks a registered copy.
        /// Anything else stops the application. Parameter 10 holds the last hardware check result
        /// and time, and rowsAcounts is set at the end and on the successful-registration returns.
        /// </summary>
        private void initProcess()
        {
            int theKey = 10;
            DataRow checkRow = myData.ParaMeters.Rows.Find(theKey);
            int checkValue = Convert.ToInt32(checkRow["paraValue"]);
            DateTime checkTime = new DateTime(Convert.ToInt64(checkRow["paraTime"]));
            theKey = 2;
            DataRow registerRow = myData.ParaMeters.Rows.Find(theKey);
            long registerValue = Convert.ToInt64(registerRow["paraValue"]);
            string registerText = registerRow["paraValue"].ToString();
            DateTime startTime = new DateTime(Convert.ToInt64(registerRow["paraTime"]));

            if (registerValue == 1818)
            {
                // The first-trial start time is kept under HKEY_CURRENT_USER as ticks minus 99999,
                // and reading adds 99999 back. A missing key is created with the current time and
                // counts as a first run. A value that cannot be cast to long makes the loop drop
                // the handle and recreate the key.
                RegistryKey appKey = Registry.CurrentUser.OpenSubKey("Software\\mngt\\apps", true);
                bool firstRun = false;
                while (true)
                {
                    if (appKey == null)
                    {
                        appKey = Registry.CurrentUser.CreateSubKey("Software\\mngt\\apps");
                        appKey.SetValue("appState", DateTime.Now.Ticks - 99999, RegistryValueKind.QWord);
                        startTime = new DateTime(DateTime.Now.Ticks);
                        firstRun = true;
                        break;
                    }
                    object appState = appKey.GetValue("appState");
                    try
                    {
                        startTime = new DateTime((long)appState + 99999);
                    }
                    catch (Exception)
                    {
                        appKey.Close();
                        appKey.Dispose();
                        appKey = null;
                        continue;
                    }
                    break;
                }

                if (!firstRun)
                {
                    // Remaining days = 45 minus the whole days since the start. For example, a
                    // start 50 days ago gives -5, which shows the expiry dialog.
                    daysPreviewRemain = daysPreview - (DateTime.Now - startTime).Days;
                    if (daysPreviewRemain <= 0)
                    {
                        ExpireNote frmExpire = new ExpireNote();
                        frmExpire.AcceptButton = frmExpire.buttonRegister;
                        frmExpire.CancelButton = frmExpire.buttonCancel;
                        frmExpire.buttonRegister.DialogResult = DialogResult.OK;
                        DialogResult rslt = frmExpire.ShowDialog();
                        if (rslt == DialogResult.OK)
                        {
                            registerToolStripMenuItem_Click(null, null);
                            if (!registerState)
                            {
                                // Application.Exit asks the message loops to close and then
                                // returns, so code after it in this method still runs.
                                Application.Exit();
                            }
                            else
                            {
                                rowsAcounts = DecryptString("hS3Jm05S9Ihb3/Okc65AeP==", "PASSPHRASE_PLACEHOLDER");
                                return;
                            }
                        }
                        else
                        {
                            Application.Exit();
                        }
                    }
                }

                // After the notice, the state moves to 1919 with the start time saved in parameter
                // 2, so later starts take the running-trial branch.
                ShowInforForm frmInfor = new ShowInforForm(daysPreviewRemain);
                frmInfor.AcceptButton = frmInfor.buttonOk;
                frmInfor.buttonOk.DialogResult = DialogResult.OK;
                frmInfor.ShowDialog();
                registerValue = 1919;
                registerRow["paraValue"] = registerValue;
                registerRow["paraTime"] = startTime.Ticks;
                adpParaMeters.Update(registerRow);
            }
            else if (registerValue == 1919)
            {
                // Running trial: 0 or more days left shows a reminder. Below 0, the expiry dialog
                // appears, and Cancel ends the process at once with Environment.Exit.
                daysPreviewRemain = daysPreview - (DateTime.Now - startTime).Days;
                if (0 <= daysPreviewRemain)
                {
                    MessageBox.Show("You have not registered. You have " + daysPreviewRemain.ToString() + " days to left.");
                }
                else
                {
                    ExpireNote frmExpire = new ExpireNote();
                    frmExpire.AcceptButton = frmExpire.buttonRegister;
                    frmExpire.CancelButton = frmExpire.buttonCancel;
                    frmExpire.buttonRegister.DialogResult = DialogResult.OK;
                    DialogResult rslt = frmExpire.ShowDialog();
                    if (rslt == DialogResult.OK)
                    {
                        registerToolStripMenuItem_Click(null, null);
                        if (!registerState)
                        {
                            Application.Exit();
                        }
                    }
                    else
                    {
                        MessageBox.Show("Sorry, this software has expired.");
                        Environment.Exit(0);
                    }
                }
            }
            else if (registerText == DecryptString("hS3Jm05S9Ihb3/Okc65AeP==", "PASSPHRASE_PLACEHOLDER"))
            {
                // Registered copy: the Register menu is hidden. If the last hardware check is at
                // most one day old and its value is above -1, the method returns without scanning.
                registerToolStripMenuItem.Visible = false;
                if ((DateTime.Now - checkTime).Days <= 1 && checkValue > -1)
                {
                    rowsAcounts = DecryptString("hS3Jm05S9Ihb3/Okc65AeP==", "PASSPHRASE_PLACEHOLDER");
                    return;
                }
                // Otherwise the six stored identifiers, rows 2 to 7 by position, are compared with
                // a fresh scan. Fewer than 3 matches record -1 in parameter 10 and exit; for
                // example, 3 matches of 6 pass and 2 of 6 fail.
                HardWares hardWares = new HardWares();
                new ScanInfor(ref hardWares);
                int matched = 0;
                if (myData.ParaMeters.Rows[2]["paraValue"].ToString() == hardWares.processorId)
                {
                    matched++;
                }
                if (myData.ParaMeters.Rows[3]["paraValue"].ToString() == hardWares.mediaSerialNo)
                {
                    matched++;
                }
                if (myData.ParaMeters.Rows[4]["paraValue"].ToString() == hardWares.systemBuildNo)
                {
                    matched++;
                }
                if (myData.ParaMeters.Rows[5]["paraValue"].ToString() == hardWares.USBDeviceID)
                {
                    matched++;
                }
                if (myData.ParaMeters.Rows[6]["paraValue"].ToString() == hardWares.CDROMSerialNo)
                {
                    matched++;
                }
                if (myData.ParaMeters.Rows[7]["paraValue"].ToString() == hardWares.BaseBordSerialNo)
                {
                    matched++;
                }
                if (matched < 3)
                {
                    checkRow["paraValue"] = -1;
                    adpParaMeters.Update(checkRow);
                    MessageBox.Show("You don't have the lisece");
                    Application.Exit();
                }
                // The check time is refreshed, so a start within the next day skips the hardware
                // scan.
                checkRow["paraTime"] = DateTime.Now.Ticks;
                adpParaMeters.Update(checkRow);
            }
            else
            {
                MessageBox.Show("There is a problem. Please contact your dealer");
                Application.Exit();
            }
            // This is the value that the licence gates in Form1_Load and
            // toolStripButtonCompare_Click compare rowsAcounts with.
            rowsAcounts = DecryptString("hS3Jm05S9Ihb3/Okc65AeP==", "PASSPHRASE_PLACEHOLDER");
        }

        /// <summary>
        /// Disposes the designer's component container together with the form.
        /// </summary>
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
        /// Container for components such as imageList1, disposed in Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem fileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem newSyncPointToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem saveSyncToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem saveSyncAsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem exitToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem optionsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem optionToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem clearDatabaseToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem packFilesToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem fileCompareToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem helpToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem helpContentsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem registerToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem aboutToolStripMenuItem;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton toolStripButtonCompare;
        private System.Windows.Forms.ToolStripButton toolStripButtonWriteToRight;
        private System.Windows.Forms.ToolStripButton toolStripButtonWriteToLeft;
        private System.Windows.Forms.ToolStripButton toolStripButtonCheckAll;
        private System.Windows.Forms.ToolStripButton toolStripButtonDeleteSync;
        private System.Windows.Forms.ToolStripButton toolStripButtonSync;
        private System.Windows.Forms.ToolStripButton toolStripButtonShowDatabase;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel2;
        private System.Windows.Forms.ToolStripProgressBar toolStripProgressBar1;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel1;
        private System.Windows.Forms.Panel panelLower;
        private System.Windows.Forms.Panel panelForMyGrids;
        private System.Windows.Forms.Panel panelLegend;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label labelAdded;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label labelDeleted;
        private System.Windows.Forms.Label labelFileDiff2;
        private System.Windows.Forms.Label labelFileDiff1;
        private System.Windows.Forms.Panel panelToolBar;
        private System.Windows.Forms.TextBox textBoxSyncComments;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox textBoxUpdateTime;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button buttonBrowseDest;
        private System.Windows.Forms.Button buttonBrowseSource;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.ComboBox comboBoxSyncs;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.ToolStripButton toolStripButtonPreChange;
        private System.Windows.Forms.ToolStripLabel toolStripLabelDiffNo;
        private System.Windows.Forms.ToolStripButton toolStripButtonPostChange;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel3;
        private System.Windows.Forms.ToolStripMenuItem findSameFilesToolStripMenuItem;
        private System.Windows.Forms.ComboBox comboBoxRightMode;
        private System.Windows.Forms.ComboBox comboBoxLeftMode;
        private System.Windows.Forms.ToolStripButton toolStripButtonCollapse;
        private System.Windows.Forms.ToolStripMenuItem gotoWebSiteToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem updateUpgradeToolStripMenuItem;
        private System.Windows.Forms.ComboBox comboBoxSourcePath;
        private System.Windows.Forms.ComboBox comboBoxDestPath;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label12;

        /// <summary>
        /// Creates the menus, toolbar, status strip, legend panel and path bar, and wires their
        /// events. The imageList1 keys fix the image indices used above: 11 and 12 for the database
        /// button and 13 for the collapse button. The path combos get their SelectedIndexChanged
        /// and TextChanged handlers here, while the mode combo handlers are attached in Form1_Load.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form1));
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.newSyncPointToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveSyncToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveSyncAsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.optionsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.optionToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.clearDatabaseToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.packFilesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.fileCompareToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.findSameFilesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpContentsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.registerToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.updateUpgradeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.gotoWebSiteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.aboutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.toolStripButtonCompare = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonWriteToRight = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonWriteToLeft = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonCheckAll = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonDeleteSync = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonSync = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonShowDatabase = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonCollapse = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonPreChange = new System.Windows.Forms.ToolStripButton();
            this.toolStripLabelDiffNo = new System.Windows.Forms.ToolStripLabel();
            this.toolStripButtonPostChange = new System.Windows.Forms.ToolStripButton();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.toolStripProgressBar1 = new System.Windows.Forms.ToolStripProgressBar();
            this.toolStripStatusLabel2 = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabel3 = new System.Windows.Forms.ToolStripStatusLabel();
            this.panelLower = new System.Windows.Forms.Panel();
            this.panelForMyGrids = new System.Windows.Forms.Panel();
            this.panelLegend = new System.Windows.Forms.Panel();
            this.label16 = new System.Windows.Forms.Label();
            this.label17 = new System.Windows.Forms.Label();
            this.label15 = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.label14 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.labelAdded = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.labelDeleted = new System.Windows.Forms.Label();
            this.labelFileDiff2 = new System.Windows.Forms.Label();
            this.labelFileDiff1 = new System.Windows.Forms.Label();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.panelToolBar = new System.Windows.Forms.Panel();
            this.comboBoxRightMode = new System.Windows.Forms.ComboBox();
            this.comboBoxLeftMode = new System.Windows.Forms.ComboBox();
            this.textBoxSyncComments = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.textBoxUpdateTime = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.buttonBrowseDest = new System.Windows.Forms.Button();
            this.buttonBrowseSource = new System.Windows.Forms.Button();
            this.label7 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.comboBoxSyncs = new System.Windows.Forms.ComboBox();
            this.label9 = new System.Windows.Forms.Label();
            this.comboBoxDestPath = new System.Windows.Forms.ComboBox();
            this.comboBoxSourcePath = new System.Windows.Forms.ComboBox();
            this.menuStrip1.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            this.panelLower.SuspendLayout();
            this.panelLegend.SuspendLayout();
            this.panelToolBar.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileToolStripMenuItem,
            this.optionsToolStripMenuItem,
            this.helpToolStripMenuItem});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(1018, 24);
            this.menuStrip1.TabIndex = 1;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // fileToolStripMenuItem
            // 
            this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.newSyncPointToolStripMenuItem,
            this.saveSyncToolStripMenuItem,
            this.saveSyncAsToolStripMenuItem,
            this.exitToolStripMenuItem});
            this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            this.fileToolStripMenuItem.Size = new System.Drawing.Size(37, 20);
            this.fileToolStripMenuItem.Text = "&File";
            // 
            // newSyncPointToolStripMenuItem
            // 
            this.newSyncPointToolStripMenuItem.Name = "newSyncPointToolStripMenuItem";
            this.newSyncPointToolStripMenuItem.Size = new System.Drawing.Size(175, 22);
            this.newSyncPointToolStripMenuItem.Text = "New Scene Point";
            this.newSyncPointToolStripMenuItem.Click += new System.EventHandler(this.newSyncPointToolStripMenuItem_Click);
            // 
            // saveSyncToolStripMenuItem
            // 
            this.saveSyncToolStripMenuItem.Name = "saveSyncToolStripMenuItem";
            this.saveSyncToolStripMenuItem.Size = new System.Drawing.Size(175, 22);
            this.saveSyncToolStripMenuItem.Text = "Save Current Scene";
            this.saveSyncToolStripMenuItem.Click += new System.EventHandler(this.saveSyncToolStripMenuItem_Click);
            // 
            // saveSyncAsToolStripMenuItem
            // 
            this.saveSyncAsToolStripMenuItem.Name = "saveSyncAsToolStripMenuItem";
            this.saveSyncAsToolStripMenuItem.Size = new System.Drawing.Size(175, 22);
            this.saveSyncAsToolStripMenuItem.Text = "Save Scene As";
            this.saveSyncAsToolStripMenuItem.Click += new System.EventHandler(this.saveSyncAsToolStripMenuItem_Click);
            // 
            // exitToolStripMenuItem
            // 
            this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
            this.exitToolStripMenuItem.Size = new System.Drawing.Size(175, 22);
            this.exitToolStripMenuItem.Text = "&Exit";
            this.exitToolStripMenuItem.Click += new System.EventHandler(this.exitToolStripMenuItem_Click);
            // 
            // optionsToolStripMenuItem
            // 
            this.optionsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.optionToolStripMenuItem,
            this.clearDatabaseToolStripMenuItem,
            this.packFilesToolStripMenuItem,
            this.fileCompareToolStripMenuItem,
            this.findSameFilesToolStripMenuItem});
            this.optionsToolStripMenuItem.Name = "optionsToolStripMenuItem";
            this.optionsToolStripMenuItem.Size = new System.Drawing.Size(48, 20);
            this.optionsToolStripMenuItem.Text = "Tools";
            // 
            // optionToolStripMenuItem
            // 
            this.optionToolStripMenuItem.Name = "optionToolStripMenuItem";
            this.optionToolStripMenuItem.Size = new System.Drawing.Size(155, 22);
            this.optionToolStripMenuItem.Text = "Options";
            this.optionToolStripMenuItem.Click += new System.EventHandler(this.optionToolStripMenuItem_Click);
            // 
            // clearDatabaseToolStripMenuItem
            // 
            this.clearDatabaseToolStripMenuItem.Name = "clearDatabaseToolStripMenuItem";
            this.clearDatabaseToolStripMenuItem.Size = new System.Drawing.Size(155, 22);
            this.clearDatabaseToolStripMenuItem.Text = "Clear Database";
            this.clearDatabaseToolStripMenuItem.Click += new System.EventHandler(this.clearDatabaseToolStripMenuItem_Click);
            // 
            // packFilesToolStripMenuItem
            // 
            this.packFilesToolStripMenuItem.Name = "packFilesToolStripMenuItem";
            this.packFilesToolStripMenuItem.Size = new System.Drawing.Size(155, 22);
            this.packFilesToolStripMenuItem.Text = "Pack files";
            this.packFilesToolStripMenuItem.Click += new System.EventHandler(this.packFilesToolStripMenuItem_Click);
            // 
            // fileCompareToolStripMenuItem
            // 
            this.fileCompareToolStripMenuItem.Name = "fileCompareToolStripMenuItem";
            this.fileCompareToolStripMenuItem.Size = new System.Drawing.Size(155, 22);
            this.fileCompareToolStripMenuItem.Text = "File compare";
            this.fileCompareToolStripMenuItem.Click += new System.EventHandler(this.fileCompareToolStripMenuItem_Click);
            // 
            // findSameFilesToolStripMenuItem
            // 
            this.findSameFilesToolStripMenuItem.Name = "findSameFilesToolStripMenuItem";
            this.findSameFilesToolStripMenuItem.Size = new System.Drawing.Size(155, 22);
            this.findSameFilesToolStripMenuItem.Text = "Find Same Files";
            this.findSameFilesToolStripMenuItem.Click += new System.EventHandler(this.findSameFilesToolStripMenuItem_Click);
            // 
            // helpToolStripMenuItem
            // 
            this.helpToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.helpContentsToolStripMenuItem,
            this.registerToolStripMenuItem,
            this.updateUpgradeToolStripMenuItem,
            this.gotoWebSiteToolStripMenuItem,
            this.aboutToolStripMenuItem});
            this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
            this.helpToolStripMenuItem.Size = new System.Drawing.Size(44, 20);
            this.helpToolStripMenuItem.Text = "Help";
            // 
            // helpContentsToolStripMenuItem
            // 
            this.helpContentsToolStripMenuItem.Name = "helpContentsToolStripMenuItem";
            this.helpContentsToolStripMenuItem.Size = new System.Drawing.Size(162, 22);
            this.helpContentsToolStripMenuItem.Text = "Help Contents";
            this.helpContentsToolStripMenuItem.Click += new System.EventHandler(this.helpContentsToolStripMenuItem_Click);
            // 
            // registerToolStripMenuItem
            // 
            this.registerToolStripMenuItem.Name = "registerToolStripMenuItem";
            this.registerToolStripMenuItem.Size = new System.Drawing.Size(162, 22);
            this.registerToolStripMenuItem.Text = "Register";
            this.registerToolStripMenuItem.Click += new System.EventHandler(this.registerToolStripMenuItem_Click);
            // 
            // updateUpgradeToolStripMenuItem
            // 
            this.updateUpgradeToolStripMenuItem.Name = "updateUpgradeToolStripMenuItem";
            this.updateUpgradeToolStripMenuItem.Size = new System.Drawing.Size(162, 22);
            this.updateUpgradeToolStripMenuItem.Text = "Update/Upgrade";
            this.updateUpgradeToolStripMenuItem.Click += new System.EventHandler(this.updateUpgradeToolStripMenuItem_Click);
            // 
            // gotoWebSiteToolStripMenuItem
            // 
            this.gotoWebSiteToolStripMenuItem.Name = "gotoWebSiteToolStripMenuItem";
            this.gotoWebSiteToolStripMenuItem.Size = new System.Drawing.Size(162, 22);
            this.gotoWebSiteToolStripMenuItem.Text = "Goto Web Site";
            this.gotoWebSiteToolStripMenuItem.Click += new System.EventHandler(this.gotoWebSiteToolStripMenuItem_Click);
            // 
            // aboutToolStripMenuItem
            // 
            this.aboutToolStripMenuItem.Name = "aboutToolStripMenuItem";
            this.aboutToolStripMenuItem.Size = new System.Drawing.Size(162, 22);
            this.aboutToolStripMenuItem.Text = "About";
            this.aboutToolStripMenuItem.Click += new System.EventHandler(this.aboutToolStripMenuItem_Click);
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButtonCompare,
            this.toolStripButtonWriteToRight,
            this.toolStripButtonWriteToLeft,
            this.toolStripButtonCheckAll,
            this.toolStripButtonDeleteSync,
            this.toolStripButtonSync,
            this.toolStripButtonShowDatabase,
            this.toolStripButtonCollapse,
            this.toolStripButtonPreChange,
            this.toolStripLabelDiffNo,
            this.toolStripButtonPostChange});
            this.toolStrip1.Location = new System.Drawing.Point(0, 24);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(1018, 25);
            this.toolStrip1.TabIndex = 2;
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
            this.toolStripButtonCompare.ToolTipText = "Scan/Compare";
            this.toolStripButtonCompare.Click += new System.EventHandler(this.toolStripButtonCompare_Click);
            // 
            // toolStripButtonWriteToRight
            // 
            this.toolStripButtonWriteToRight.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonWriteToRight.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonWriteToRight.Image")));
            this.toolStripButtonWriteToRight.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonWriteToRight.Name = "toolStripButtonWriteToRight";
            this.toolStripButtonWriteToRight.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonWriteToRight.Text = "toolStripButton1";
            this.toolStripButtonWriteToRight.ToolTipText = "Copy Checked Items to Right";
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
            this.toolStripButtonWriteToLeft.ToolTipText = "Copy Checked Items to Left";
            this.toolStripButtonWriteToLeft.Click += new System.EventHandler(this.toolStripButtonWriteToLeft_Click);
            // 
            // toolStripButtonCheckAll
            // 
            this.toolStripButtonCheckAll.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonCheckAll.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonCheckAll.Image")));
            this.toolStripButtonCheckAll.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonCheckAll.Name = "toolStripButtonCheckAll";
            this.toolStripButtonCheckAll.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonCheckAll.Text = "toolStripButton1";
            this.toolStripButtonCheckAll.ToolTipText = "Check/UnCheck";
            this.toolStripButtonCheckAll.Click += new System.EventHandler(this.toolStripButtonCheckAll_Click);
            // 
            // toolStripButtonDeleteSync
            // 
            this.toolStripButtonDeleteSync.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonDeleteSync.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonDeleteSync.Image")));
            this.toolStripButtonDeleteSync.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonDeleteSync.Name = "toolStripButtonDeleteSync";
            this.toolStripButtonDeleteSync.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonDeleteSync.Text = "toolStripButton1";
            this.toolStripButtonDeleteSync.ToolTipText = "Remove Current Scene";
            this.toolStripButtonDeleteSync.Click += new System.EventHandler(this.toolStripButtonDeleteSync_Click);
            // 
            // toolStripButtonSync
            // 
            this.toolStripButtonSync.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonSync.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonSync.Image")));
            this.toolStripButtonSync.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonSync.Name = "toolStripButtonSync";
            this.toolStripButtonSync.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonSync.Text = "Sync";
            this.toolStripButtonSync.Click += new System.EventHandler(this.toolStripButtonSync_Click);
            // 
            // toolStripButtonShowDatabase
            // 
            this.toolStripButtonShowDatabase.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonShowDatabase.Enabled = false;
            this.toolStripButtonShowDatabase.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonShowDatabase.Image")));
            this.toolStripButtonShowDatabase.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonShowDatabase.Name = "toolStripButtonShowDatabase";
            this.toolStripButtonShowDatabase.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonShowDatabase.Text = "toolStripButton1";
            this.toolStripButtonShowDatabase.ToolTipText = "Show/Hide Database info";
            this.toolStripButtonShowDatabase.Click += new System.EventHandler(this.toolStripButtonShowDatabase_Click);
            // 
            // toolStripButtonCollapse
            // 
            this.toolStripButtonCollapse.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonCollapse.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonCollapse.Image")));
            this.toolStripButtonCollapse.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonCollapse.Name = "toolStripButtonCollapse";
            this.toolStripButtonCollapse.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonCollapse.Text = "Collapse First level Folders";
            this.toolStripButtonCollapse.Click += new System.EventHandler(this.toolStripButtonCollapse_Click);
            // 
            // toolStripButtonPreChange
            // 
            this.toolStripButtonPreChange.BackColor = System.Drawing.SystemColors.Control;
            this.toolStripButtonPreChange.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonPreChange.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonPreChange.Image")));
            this.toolStripButtonPreChange.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonPreChange.Margin = new System.Windows.Forms.Padding(5, 1, 0, 2);
            this.toolStripButtonPreChange.Name = "toolStripButtonPreChange";
            this.toolStripButtonPreChange.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonPreChange.ToolTipText = "Previous Changed Row";
            this.toolStripButtonPreChange.Click += new System.EventHandler(this.toolStripButtonPreChange_Click);
            // 
            // toolStripLabelDiffNo
            // 
            this.toolStripLabelDiffNo.BackColor = System.Drawing.SystemColors.ControlLight;
            this.toolStripLabelDiffNo.Name = "toolStripLabelDiffNo";
            this.toolStripLabelDiffNo.Size = new System.Drawing.Size(27, 22);
            this.toolStripLabelDiffNo.Text = "xxxx";
            // 
            // toolStripButtonPostChange
            // 
            this.toolStripButtonPostChange.BackColor = System.Drawing.SystemColors.Control;
            this.toolStripButtonPostChange.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonPostChange.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonPostChange.Image")));
            this.toolStripButtonPostChange.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonPostChange.Name = "toolStripButtonPostChange";
            this.toolStripButtonPostChange.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonPostChange.ToolTipText = "Next Changed Row";
            this.toolStripButtonPostChange.Click += new System.EventHandler(this.toolStripButtonPostChange_Click);
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripProgressBar1,
            this.toolStripStatusLabel2,
            this.toolStripStatusLabel1,
            this.toolStripStatusLabel3});
            this.statusStrip1.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.Flow;
            this.statusStrip1.Location = new System.Drawing.Point(0, 595);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(1018, 20);
            this.statusStrip1.TabIndex = 3;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // toolStripProgressBar1
            // 
            this.toolStripProgressBar1.Margin = new System.Windows.Forms.Padding(1, 3, 10, 0);
            this.toolStripProgressBar1.Name = "toolStripProgressBar1";
            this.toolStripProgressBar1.Size = new System.Drawing.Size(340, 16);
            this.toolStripProgressBar1.Visible = false;
            // 
            // toolStripStatusLabel2
            // 
            this.toolStripStatusLabel2.Name = "toolStripStatusLabel2";
            this.toolStripStatusLabel2.Size = new System.Drawing.Size(55, 15);
            this.toolStripStatusLabel2.Text = "Progress:";
            this.toolStripStatusLabel2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // toolStripStatusLabel1
            // 
            this.toolStripStatusLabel1.Margin = new System.Windows.Forms.Padding(0, 3, 10, 2);
            this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
            this.toolStripStatusLabel1.Size = new System.Drawing.Size(22, 15);
            this.toolStripStatusLabel1.Text = "     ";
            // 
            // toolStripStatusLabel3
            // 
            this.toolStripStatusLabel3.Name = "toolStripStatusLabel3";
            this.toolStripStatusLabel3.Overflow = System.Windows.Forms.ToolStripItemOverflow.Never;
            this.toolStripStatusLabel3.Size = new System.Drawing.Size(19, 15);
            this.toolStripStatusLabel3.Text = "    ";
            // 
            // panelLower
            // 
            this.panelLower.Controls.Add(this.panelForMyGrids);
            this.panelLower.Controls.Add(this.panelLegend);
            this.panelLower.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelLower.Location = new System.Drawing.Point(0, 101);
            this.panelLower.Name = "panelLower";
            this.panelLower.Size = new System.Drawing.Size(1018, 494);
            this.panelLower.TabIndex = 4;
            // 
            // panelForMyGrids
            // 
            this.panelForMyGrids.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelForMyGrids.Location = new System.Drawing.Point(0, 0);
            this.panelForMyGrids.Name = "panelForMyGrids";
            this.panelForMyGrids.Size = new System.Drawing.Size(1018, 463);
            this.panelForMyGrids.TabIndex = 1;
            // 
            // panelLegend
            // 
            this.panelLegend.Controls.Add(this.label16);
            this.panelLegend.Controls.Add(this.label17);
            this.panelLegend.Controls.Add(this.label15);
            this.panelLegend.Controls.Add(this.label13);
            this.panelLegend.Controls.Add(this.label14);
            this.panelLegend.Controls.Add(this.label3);
            this.panelLegend.Controls.Add(this.label12);
            this.panelLegend.Controls.Add(this.label11);
            this.panelLegend.Controls.Add(this.label10);
            this.panelLegend.Controls.Add(this.label6);
            this.panelLegend.Controls.Add(this.label5);
            this.panelLegend.Controls.Add(this.labelAdded);
            this.panelLegend.Controls.Add(this.label4);
            this.panelLegend.Controls.Add(this.labelDeleted);
            this.panelLegend.Controls.Add(this.labelFileDiff2);
            this.panelLegend.Controls.Add(this.labelFileDiff1);
            this.panelLegend.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelLegend.Location = new System.Drawing.Point(0, 463);
            this.panelLegend.Name = "panelLegend";
            this.panelLegend.Size = new System.Drawing.Size(1018, 31);
            this.panelLegend.TabIndex = 0;
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label16.Location = new System.Drawing.Point(903, 9);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(76, 13);
            this.label16.TabIndex = 16;
            this.label16.Text = "Modified folder";
            // 
            // label17
            // 
            this.label17.Image = ((System.Drawing.Image)(resources.GetObject("label17.Image")));
            this.label17.Location = new System.Drawing.Point(874, 4);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(24, 23);
            this.label17.TabIndex = 15;
            this.label17.Text = "    ";
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label15.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label15.Location = new System.Drawing.Point(459, 9);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(105, 13);
            this.label15.TabIndex = 14;
            this.label15.Text = "Since last scene:";
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label13.Location = new System.Drawing.Point(337, 9);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(85, 13);
            this.label13.TabIndex = 13;
            this.label13.Text = "Change not sure";
            // 
            // label14
            // 
            this.label14.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label14.Image = ((System.Drawing.Image)(resources.GetObject("label14.Image")));
            this.label14.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.label14.Location = new System.Drawing.Point(315, 8);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(17, 17);
            this.label14.TabIndex = 12;
            this.label14.Text = "    ";
            this.label14.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label3.Location = new System.Drawing.Point(205, 9);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(98, 13);
            this.label3.TabIndex = 11;
            this.label3.Text = "Folder are different.";
            // 
            // label12
            // 
            this.label12.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label12.Image = ((System.Drawing.Image)(resources.GetObject("label12.Image")));
            this.label12.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.label12.Location = new System.Drawing.Point(182, 8);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(19, 17);
            this.label12.TabIndex = 10;
            this.label12.Text = "    ";
            this.label12.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label11.Location = new System.Drawing.Point(6, 9);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(53, 13);
            this.label11.TabIndex = 8;
            this.label11.Text = "Legend:";
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label10.Location = new System.Drawing.Point(792, 9);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(63, 13);
            this.label10.TabIndex = 7;
            this.label10.Text = "Modified file";
            // 
            // label6
            // 
            this.label6.Image = ((System.Drawing.Image)(resources.GetObject("label6.Image")));
            this.label6.Location = new System.Drawing.Point(765, 4);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(24, 23);
            this.label6.TabIndex = 6;
            this.label6.Text = "    ";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label5.Location = new System.Drawing.Point(695, 9);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(51, 13);
            this.label5.TabIndex = 5;
            this.label5.Text = "New item";
            // 
            // labelAdded
            // 
            this.labelAdded.AutoSize = true;
            this.labelAdded.Image = ((System.Drawing.Image)(resources.GetObject("labelAdded.Image")));
            this.labelAdded.Location = new System.Drawing.Point(671, 8);
            this.labelAdded.Name = "labelAdded";
            this.labelAdded.Size = new System.Drawing.Size(19, 13);
            this.labelAdded.TabIndex = 4;
            this.labelAdded.Text = "    ";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label4.Location = new System.Drawing.Point(593, 9);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(66, 13);
            this.label4.TabIndex = 3;
            this.label4.Text = "Deleted item";
            // 
            // labelDeleted
            // 
            this.labelDeleted.AutoSize = true;
            this.labelDeleted.Image = ((System.Drawing.Image)(resources.GetObject("labelDeleted.Image")));
            this.labelDeleted.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelDeleted.Location = new System.Drawing.Point(570, 8);
            this.labelDeleted.Name = "labelDeleted";
            this.labelDeleted.Size = new System.Drawing.Size(19, 13);
            this.labelDeleted.TabIndex = 2;
            this.labelDeleted.Text = "    ";
            // 
            // labelFileDiff2
            // 
            this.labelFileDiff2.AutoSize = true;
            this.labelFileDiff2.ForeColor = System.Drawing.SystemColors.ControlText;
            this.labelFileDiff2.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelFileDiff2.Location = new System.Drawing.Point(84, 9);
            this.labelFileDiff2.Name = "labelFileDiff2";
            this.labelFileDiff2.Size = new System.Drawing.Size(90, 13);
            this.labelFileDiff2.TabIndex = 1;
            this.labelFileDiff2.Text = "Files are different.";
            // 
            // labelFileDiff1
            // 
            this.labelFileDiff1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelFileDiff1.Image = ((System.Drawing.Image)(resources.GetObject("labelFileDiff1.Image")));
            this.labelFileDiff1.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelFileDiff1.Location = new System.Drawing.Point(60, 8);
            this.labelFileDiff1.Name = "labelFileDiff1";
            this.labelFileDiff1.Size = new System.Drawing.Size(19, 17);
            this.labelFileDiff1.TabIndex = 0;
            this.labelFileDiff1.Text = "    ";
            this.labelFileDiff1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "CLSDFOLD.ICO");
            this.imageList1.Images.SetKeyName(1, "OPENFOLD.ICO");
            this.imageList1.Images.SetKeyName(2, "PlanFile.ico");
            this.imageList1.Images.SetKeyName(3, "plus.ico");
            this.imageList1.Images.SetKeyName(4, "minus.ico");
            this.imageList1.Images.SetKeyName(5, "Diffrence.png");
            this.imageList1.Images.SetKeyName(6, "checked.ico");
            this.imageList1.Images.SetKeyName(7, "partChecked.ico");
            this.imageList1.Images.SetKeyName(8, "unChecked.ico");
            this.imageList1.Images.SetKeyName(9, "DELETE.ICO");
            this.imageList1.Images.SetKeyName(10, "newItem.ICO");
            this.imageList1.Images.SetKeyName(11, "databaseOK.ICO");
            this.imageList1.Images.SetKeyName(12, "noDatabase.ICO");
            this.imageList1.Images.SetKeyName(13, "collapse.ico");
            // 
            // panelToolBar
            // 
            this.panelToolBar.Controls.Add(this.comboBoxRightMode);
            this.panelToolBar.Controls.Add(this.comboBoxLeftMode);
            this.panelToolBar.Controls.Add(this.textBoxSyncComments);
            this.panelToolBar.Controls.Add(this.label2);
            this.panelToolBar.Controls.Add(this.textBoxUpdateTime);
            this.panelToolBar.Controls.Add(this.label1);
            this.panelToolBar.Controls.Add(this.buttonBrowseDest);
            this.panelToolBar.Controls.Add(this.buttonBrowseSource);
            this.panelToolBar.Controls.Add(this.label7);
            this.panelToolBar.Controls.Add(this.label8);
            this.panelToolBar.Controls.Add(this.comboBoxSyncs);
            this.panelToolBar.Controls.Add(this.label9);
            this.panelToolBar.Controls.Add(this.comboBoxDestPath);
            this.panelToolBar.Controls.Add(this.comboBoxSourcePath);
            this.panelToolBar.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelToolBar.Location = new System.Drawing.Point(0, 49);
            this.panelToolBar.Name = "panelToolBar";
            this.panelToolBar.Size = new System.Drawing.Size(1018, 52);
            this.panelToolBar.TabIndex = 5;
            // 
            // comboBoxRightMode
            // 
            this.comboBoxRightMode.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.comboBoxRightMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxRightMode.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.comboBoxRightMode.FormattingEnabled = true;
            this.comboBoxRightMode.Items.AddRange(new object[] {
            "Folder",
            ".Exc file",
            "Ftp"});
            this.comboBoxRightMode.Location = new System.Drawing.Point(945, 27);
            this.comboBoxRightMode.Name = "comboBoxRightMode";
            this.comboBoxRightMode.Size = new System.Drawing.Size(64, 21);
            this.comboBoxRightMode.TabIndex = 26;
            // 
            // comboBoxLeftMode
            // 
            this.comboBoxLeftMode.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.comboBoxLeftMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxLeftMode.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.comboBoxLeftMode.FormattingEnabled = true;
            this.comboBoxLeftMode.Items.AddRange(new object[] {
            "Folder",
            ".Exc file",
            "Ftp"});
            this.comboBoxLeftMode.Location = new System.Drawing.Point(434, 27);
            this.comboBoxLeftMode.Name = "comboBoxLeftMode";
            this.comboBoxLeftMode.Size = new System.Drawing.Size(64, 21);
            this.comboBoxLeftMode.TabIndex = 25;
            // 
            // textBoxSyncComments
            // 
            this.textBoxSyncComments.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.textBoxSyncComments.Location = new System.Drawing.Point(571, 4);
            this.textBoxSyncComments.Name = "textBoxSyncComments";
            this.textBoxSyncComments.ReadOnly = true;
            this.textBoxSyncComments.Size = new System.Drawing.Size(439, 20);
            this.textBoxSyncComments.TabIndex = 19;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(510, 7);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(59, 13);
            this.label2.TabIndex = 18;
            this.label2.Text = "Comments:";
            // 
            // textBoxUpdateTime
            // 
            this.textBoxUpdateTime.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.textBoxUpdateTime.Location = new System.Drawing.Point(334, 4);
            this.textBoxUpdateTime.Name = "textBoxUpdateTime";
            this.textBoxUpdateTime.ReadOnly = true;
            this.textBoxUpdateTime.Size = new System.Drawing.Size(164, 20);
            this.textBoxUpdateTime.TabIndex = 17;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(263, 7);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(71, 13);
            this.label1.TabIndex = 16;
            this.label1.Text = "Update Time:";
            // 
            // buttonBrowseDest
            // 
            this.buttonBrowseDest.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonBrowseDest.Image = ((System.Drawing.Image)(resources.GetObject("buttonBrowseDest.Image")));
            this.buttonBrowseDest.Location = new System.Drawing.Point(919, 27);
            this.buttonBrowseDest.Name = "buttonBrowseDest";
            this.buttonBrowseDest.Size = new System.Drawing.Size(21, 21);
            this.buttonBrowseDest.TabIndex = 15;
            this.buttonBrowseDest.UseVisualStyleBackColor = true;
            this.buttonBrowseDest.Click += new System.EventHandler(this.buttonBrowseDest_Click);
            // 
            // buttonBrowseSource
            // 
            this.buttonBrowseSource.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonBrowseSource.Image = ((System.Drawing.Image)(resources.GetObject("buttonBrowseSource.Image")));
            this.buttonBrowseSource.Location = new System.Drawing.Point(408, 27);
            this.buttonBrowseSource.Name = "buttonBrowseSource";
            this.buttonBrowseSource.Size = new System.Drawing.Size(21, 21);
            this.buttonBrowseSource.TabIndex = 14;
            this.buttonBrowseSource.UseVisualStyleBackColor = true;
            this.buttonBrowseSource.Click += new System.EventHandler(this.buttonBrowseSource_Click);
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(506, 31);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(63, 13);
            this.label7.TabIndex = 12;
            this.label7.Text = "Destination:";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(14, 32);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(44, 13);
            this.label8.TabIndex = 10;
            this.label8.Text = "Source:";
            // 
            // comboBoxSyncs
            // 
            this.comboBoxSyncs.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.comboBoxSyncs.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxSyncs.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.comboBoxSyncs.FormattingEnabled = true;
            this.comboBoxSyncs.Location = new System.Drawing.Point(61, 4);
            this.comboBoxSyncs.Name = "comboBoxSyncs";
            this.comboBoxSyncs.Size = new System.Drawing.Size(196, 21);
            this.comboBoxSyncs.TabIndex = 9;
            this.comboBoxSyncs.SelectedIndexChanged += new System.EventHandler(this.comboBoxSyncs_SelectedIndexChanged);
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(12, 7);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(46, 13);
            this.label9.TabIndex = 8;
            this.label9.Text = "Scenes:";
            // 
            // comboBoxDestPath
            // 
            this.comboBoxDestPath.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.comboBoxDestPath.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.comboBoxDestPath.FormattingEnabled = true;
            this.comboBoxDestPath.Location = new System.Drawing.Point(572, 27);
            this.comboBoxDestPath.Name = "comboBoxDestPath";
            this.comboBoxDestPath.Size = new System.Drawing.Size(345, 21);
            this.comboBoxDestPath.TabIndex = 28;
            this.comboBoxDestPath.SelectedIndexChanged += new System.EventHandler(this.comboBoxSourcePath_SelectedIndexChanged);
            this.comboBoxDestPath.TextChanged += new System.EventHandler(this.folderPath_TextChanged);
            // 
            // comboBoxSourcePath
            // 
            this.comboBoxSourcePath.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.comboBoxSourcePath.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.comboBoxSourcePath.FormattingEnabled = true;
            this.comboBoxSourcePath.Location = new System.Drawing.Point(61, 27);
            this.comboBoxSourcePath.Name = "comboBoxSourcePath";
            this.comboBoxSourcePath.Size = new System.Drawing.Size(345, 21);
            this.comboBoxSourcePath.TabIndex = 27;
            this.comboBoxSourcePath.SelectedIndexChanged += new System.EventHandler(this.comboBoxSourcePath_SelectedIndexChanged);
            this.comboBoxSourcePath.TextChanged += new System.EventHandler(this.folderPath_TextChanged);
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1018, 615);
            this.Controls.Add(this.panelLower);
            this.Controls.Add(this.panelToolBar);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.toolStrip1);
            this.Controls.Add(this.menuStrip1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MinimumSize = new System.Drawing.Size(200, 150);
            this.Name = "Form1";
            this.Text = "CompareDiff";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Form1_FormClosing);
            this.Load += new System.EventHandler(this.Form1_Load);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.panelLower.ResumeLayout(false);
            this.panelLegend.ResumeLayout(false);
            this.panelLegend.PerformLayout();
            this.panelToolBar.ResumeLayout(false);
            this.panelToolBar.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
