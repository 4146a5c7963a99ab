/*
 * Reads and writes a single-file archive laid out as a 16-byte head of two longs, then one record
 * per active item, then the index. Each record holds the password's encrypted bytes, a fixed
 * header and the item's stored bytes. The index is those encrypted bytes again, a length and the
 * gzip-compressed serialized MyFolder. Records carry no offsets; each one's position is the sum of
 * infoSize plus compressedSize over the active items ahead of it in myFolder.myList, so that
 * list's order must match the file. Adding writes a record where the index began, and deleting
 * only marks items until a PostProcessDeleting method moves later records down; Save must run
 * after either to rewrite the index and head. Both head values are shifted by passwordLenth, the
 * sum of the password's UTF-8 bytes, so another password finds neither the index nor a matching
 * marker.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.IO.Compression;
using System.Windows.Forms;
using System.Security.Cryptography;
using System.Threading.Tasks;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

namespace MyCompress
{
    /// <summary>
    /// Holds one open FileStream for the object's lifetime and every method seeks it to absolute
    /// offsets, so calls running at the same time would move each other's position;
    /// PostProcessDeleting's task must be waited for with wait4T1Finish before other calls.
    /// </summary>
    public class ZipFile
    {
        /// <summary>
        /// Optional for ExtractFolder, which skips progress when it is null; problemSolver uses it
        /// without a check, so it must be set before that call.
        /// </summary>
        public ToolStripProgressBar progressBar;

        /// <summary>
        /// The archive index: every Item in file order plus the counter GetNextIndex advances; Save
        /// serializes it whole.
        /// </summary>
        public MyFolder myFolder;
        public String zipName;
        /// <summary>
        /// UTF-8 bytes of password, used only to compute passwordLenth.
        /// </summary>
        private byte[] originalPasswd;
        /// <summary>
        /// EncryptString(password, myKey), written at the start of every record and before the
        /// index, and compared byte for byte to check the password and, in problemSolver, to find
        /// where records start.
        /// </summary>
        private byte[] EncryptedString;
        /// <summary>
        /// Sum of the password's UTF-8 byte values, for example 97 + 98 + 99 = 294 for "abc"; Save
        /// adds it to both head values and RetrieveInfo subtracts it.
        /// </summary>
        private long passwordLenth;

        /// <summary>
        /// Passphrase for EncryptString; a different value makes every stored marker stop matching.
        /// </summary>
        private string myKey = "KEY_PLACEHOLDER";
        /// <summary>
        /// Static, so it is shared by every ZipFile: RetrieveInfo's first, silent attempt uses
        /// whatever value the last archive left here.
        /// </summary>
        private static String password = "DEFAULT_PASSWORD_PLACEHOLDER";
        /// <summary>
        /// All offsets in this class are absolute positions in this stream.
        /// </summary>
        private FileStream baseStream;

        /// <summary>
        /// Sum of the original sizes of items added or loaded.
        /// </summary>
        public long totalSize;
        /// <summary>
        /// Sum of infoSize + compressedSize for items added or loaded, i.e. the bytes their records
        /// occupy.
        /// </summary>
        public long totalCompressSize;

        /// <summary>
        /// Cleared at the start of each mutating method and set again at its end; a path that
        /// returns early, such as a failed file read in AddItem, leaves it false.
        /// </summary>
        public bool isGoodState = true;
        /// <summary>
        /// Set when the archive could only be opened for reading; w is then null.
        /// </summary>
        public bool isReadonly;

        public string rescuFileName;

        /// <summary>
        /// One byte per character, so a name field is always 15 bytes; characters outside ASCII
        /// become '?'.
        /// </summary>
        ASCIIEncoding encoding = new ASCIIEncoding();
        /// <summary>
        /// Recomputed as 44 + EncryptedString.Length by both constructors before any record is
        /// used; 44 is the fixed header: size 8, type 4, upIndex 4, index 4, ticks 8, name 15 and
        /// isCompressed 1.
        /// </summary>
        private long infoSize = 59;
        /// <summary>
        /// Width of the stored name field in bytes.
        /// </summary>
        private int spaceNo = 15;

        /// <summary>
        /// Created by RetrieveInfo, so it is null in an archive made by the two-argument
        /// constructor.
        /// </summary>
        private BinaryReader R;
        private BinaryWriter w;

        /// <summary>
        /// The background task started by PostProcessDeleting; wait4T1Finish and isT1Bussy check
        /// it.
        /// </summary>
        private Task t1;

        #region public methods

        /// <summary>
        /// Opens an existing archive and loads its index through RetrieveInfo, which may show
        /// password dialogs. A zero from RetrieveInfo leaves isGoodState false and myFolder
        /// possibly null, so callers must check isGoodState before using the object.
        /// </summary>
        public ZipFile(String zpName)
        {
            zipName = zpName;
            totalSize = 0;
            totalCompressSize = 0;
            if (baseStream != null)
            {
                R.Close();
                w.Close();
                baseStream.Close();
                baseStream.Dispose();
            }

            try
            {
                baseStream = new FileStream(zipName, FileMode.Open, FileAccess.ReadWrite, FileShare.ReadWrite);
                w = new BinaryWriter(baseStream);
            }
            catch (Exception ex)
            {
                // No writer is made on this path, so w stays null and only reading methods can
                // run; callers see this through isReadonly.
                baseStream = new FileStream(zipName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                isReadonly = true;
            }


            int rInfo = RetrieveInfo();
            if (rInfo == 0)
            {
                isGoodState = false;
                MessageBox.Show("Either the password is not right or the file " + zipName + " has been damaged.");
            }
        }

        /// <summary>
        /// Creates a new archive at zpName for folderName's contents after asking for a password.
        /// Afterwards the file holds only the 16-byte head: items are added with AddItem and Save
        /// must run to write the index.
        /// </summary>
        public ZipFile(String folderName, String zpName)
        {
            zipName = zpName;
            // Reset first so a password left in the shared static field by another archive is not
            // reused when the dialog is cancelled or left blank.
            password = "DEFAULT_PASSWORD_PLACEHOLDER";

            SetPassword submitPasswdWindow = new SetPassword();
            submitPasswdWindow.Text = "Password for: " + zipName;
            submitPasswdWindow.AcceptButton = submitPasswdWindow.buttonOk;
            submitPasswdWindow.buttonOk.DialogResult = DialogResult.OK;

            DialogResult DR;
            // Repeats while OK is pressed with two different entries (notSame); Cancel or any
            // other result ends the loop.
            while (true)
            {
                DR = submitPasswdWindow.ShowDialog();
                if (DR == DialogResult.OK)
                {
                    if (submitPasswdWindow.notSame)
                    {
                        MessageBox.Show("Please input same password.");
                        continue;
                    }
                    else
                        break;
                }
                else
                {
                    break;
                }
            }

            // A blank or whitespace-only entry keeps the default; otherwise the untrimmed text is
            // used.
            if (DR == DialogResult.OK && submitPasswdWindow.textBoxPassword.Text.Trim() != "")
                password = submitPasswdWindow.textBoxPassword.Text;


            UTF8Encoding utf8encoder = new UTF8Encoding();
            originalPasswd = utf8encoder.GetBytes(password);



            EncryptedString = EncryptString(password, myKey);

            // With an 8-byte encrypted copy, a record header is 44 + 8 = 52 bytes.
            infoSize = 44 + EncryptedString.Length;


            myFolder = new MyFolder(folderName);

            totalSize = 0;
            totalCompressSize = 0;


            passwordLenth = 0;
            foreach (byte b in originalPasswd)
            {
                passwordLenth += Convert.ToInt64(b);
            }

            if (baseStream != null)
            {
                R.Close();
                w.Close();
                baseStream.Close();
                baseStream.Dispose();

            }

            // FileMode.Create truncates an existing file of that name.
            baseStream = new FileStream(zipName, FileMode.Create, FileAccess.ReadWrite, FileShare.ReadWrite);
            baseStream.Seek(0, SeekOrigin.Begin);
            w = new BinaryWriter(baseStream);
            {
                // Reserves the two head longs at offsets 0 and 8 so the first record starts at 16;
                // Save overwrites both.
                long tmpLocation = 123456;
                w.Write(tmpLocation);
                w.Write(tmpLocation);
            }
        }

        ~ZipFile()
        {
            if (isGoodState)
                if (rescuFileName != null)
                {
                }
        }

        /// <summary>
        /// Adds an inactive item to the list only: nothing is written to the file, and every offset
        /// sum skips inactive items, so it takes no space. RetrieveInfo drops such items when the
        /// index is next loaded.
        /// </summary>
        public Item AddEmptyItem(int type, int upIndex)
        {
            isGoodState = false;
            Item itm = new Item("", type);
            itm.modifyTime = DateTime.Now;
            itm.upIndex = upIndex;
            itm.index = GetNextIndex();
            itm.isActive = false;

            myFolder.myList.Add(itm);
            isGoodState = true;
            return itm;
        }
        /// <summary>
        /// Appends the file or folder at name as a new record and lists it; returns null if reading
        /// or writing the file throws. The record is written where the current index starts,
        /// overwriting it, so Save must be called afterwards.
        /// </summary>
        public Item AddItem(String name, int type, int upIndex)
        {
            isGoodState = false;
            Item itm = new Item(name, type);
            // Directory.GetLastWriteTime also accepts file paths, so one call serves both types.
            itm.modifyTime = Directory.GetLastWriteTime(name);
            itm.upIndex = upIndex;
            itm.index = GetNextIndex();

            // An empty name makes the item inactive: no record is written, and the item is skipped
            // by every offset sum.
            if (name == "")
                itm.isActive = false;
            else
                itm.isActive = true;

            if (itm.isActive)
            {
                if (itm.type == 0)
                {
                    FileInfo fi = new FileInfo(name);
                    itm.size = fi.Length;
                }

                // Offset of the next record: 16 for the head plus the record length of each active
                // item already listed, with itm not yet in the list. With infoSize 52 and one item
                // of 1000 stored bytes this gives 16 + 1052 = 1068.
                long tmpLocation = 16;
                foreach (Item tmpItem in myFolder.myList)
                {
                    if (tmpItem.isActive != false)
                        tmpLocation += infoSize + tmpItem.compressedSize;
                }

                baseStream.Seek(tmpLocation, SeekOrigin.Begin);


                // Header order that problemSolver reads back: marker, size 8, type 4, upIndex 4,
                // index 4, ticks 8, 15 name bytes, then the isCompressed byte.
                w.Write(EncryptedString);
                w.Write(itm.size);
                w.Write(itm.type);
                w.Write(itm.upIndex);
                w.Write(itm.index);
                w.Write(itm.modifyTime.Ticks);
                
                {
                    byte[] infoBuffer = insertIfo(itm.itemName);
                    baseStream.Write(infoBuffer, 0, infoBuffer.Length);
                    // Folders have no data, so their isCompressed byte is written here as false
                    // and compressedSize stays 0; for files the byte is written below, once
                    // compression is decided.
                    if (itm.type == 1)
                    {
                        w.Write(false);
                    }
                }
            }
            {
                if (type == 0 && itm.isActive)
                {
                    // The third argument leaves m open, so the compressed bytes can be read back
                    // after Close flushes them into it.
                    MemoryStream m = new MemoryStream();
                    Stream de = new GZipStream(m, CompressionMode.Compress, true);
                    try
                    {
                        FileStream fs = new FileStream(name, FileMode.Open, FileAccess.Read);
                        // The whole file is read into memory at once.
                        byte[] buffer = new byte[fs.Length];
                        fs.Read(buffer, 0, buffer.Length);
                        fs.Close();

                        String fileExtension = Path.GetExtension(name);
                        Boolean isCompress = true;
                        // Files with these extensions are stored as they are, without trying gzip.
                        if (fileExtension.ToLower() == ".mp3" ||
                            fileExtension.ToLower() == ".jpg" ||
                            fileExtension.ToLower() == ".dat" ||
                            fileExtension.ToLower() == ".zip" ||
                            fileExtension.ToLower() == ".rar" ||
                            fileExtension.ToLower() == ".cab" ||
                            fileExtension.ToLower() == ".wma" ||
                            fileExtension.ToLower() == ".mpg" ||
                            fileExtension.ToLower() == ".exc"
                            )
                            isCompress = false;
                        if (isCompress)
                        {
                            de.Write(buffer, 0, buffer.Length);
                            de.Close();
                        }

                        // The compressed form is kept only when it is strictly smaller: 1000 bytes
                        // compressing to 400 store 400 bytes with isCompressed true; compressing
                        // to 1020, or a skipped extension, stores the 1000 original bytes.
                        if (isCompress && m.Length < itm.size)
                        {
                            itm.isCompressed = true;
                            w.Write(itm.isCompressed);
                            byte[] buffer1 = new byte[m.Length];
                            m.Seek(0, SeekOrigin.Begin);
                            m.Read(buffer1, 0, buffer1.Length);
                            baseStream.Write(buffer1, 0, buffer1.Length);

                            itm.compressedSize = m.Length;
                        }
                        else
                        {

                            itm.isCompressed = false;
                            w.Write(itm.isCompressed);
                            baseStream.Write(buffer, 0, buffer.Length);

                            itm.compressedSize = buffer.Length;
                        }
                    }
                    catch (Exception)
                    {
                        // The header written above stays in the file but itm is not listed, so the
                        // next append computes the same offset and writes over it.
                        return null;
                    }
                }
            }

            myFolder.myList.Add(itm);
            totalSize += itm.size;
            // Counts the header too, so the total matches the bytes the record occupies.
            totalCompressSize += infoSize + itm.compressedSize;
            isGoodState = true;
            return itm;
        }
        /// <summary>
        /// Builds the fixed 15-byte name field from the path's file name: shorter names get leading
        /// spaces and longer ones keep only their last 15 characters. "report.txt" becomes five
        /// spaces plus "report.txt", and "a_very_long_filename.txt" becomes "ng_filename.txt";
        /// problemSolver trims the padding when reading it back.
        /// </summary>
        private byte[] insertIfo(string name)
        {
            string spaceSource = new string(' ', spaceNo);
            string nameOnly = Path.GetFileName(name);
            string nameCropped = nameOnly.Substring(Math.Max(0, nameOnly.Length - spaceNo), Math.Min(nameOnly.Length, spaceNo));
            nameOnly = spaceSource.Substring(0, Math.Max(0, spaceNo - nameOnly.Length)) + nameCropped;
            return encoding.GetBytes(nameOnly);
        }
        private byte[] getPassword(string name)
        {
            string passSource = "@ghijklmnopqrst";
            string nameOnly = Path.GetFileName(name);
            string nameCropped = nameOnly.Substring(Math.Max(0, nameOnly.Length - spaceNo), Math.Min(nameOnly.Length, spaceNo));
            nameOnly = passSource.Substring(0, Math.Max(0, spaceNo - nameOnly.Length)) + nameCropped;
            return encoding.GetBytes(nameOnly);
        }

        /// <summary>
        /// Writes the file or folder at name as a new record that takes originalItm's place:
        /// originalItm is marked for deletion, its children move under the new index, and the new
        /// item keeps its parent. Every file is gzip-tried whatever its extension, the totals are
        /// not changed, and it returns null if reading the file throws.
        /// </summary>
        public Item RefillItem(String name, int type, Item originalItm)
        {
            isGoodState = false;
            Item itm = new Item(name, type);
            itm.modifyTime = Directory.GetLastWriteTime(name);
            itm.upIndex = originalItm.upIndex;
            itm.index = GetNextIndex();

            if (name == "")
                itm.isActive = false;
            else
                itm.isActive = true;


            // The old record stays in the file until a PostProcessDeleting method runs.
            originalItm.willDelete = true;
            // Children are linked by index, so pointing them at the new index keeps them when the
            // old item is removed.
            foreach (Item tmpItm in myFolder.myList)
            {
                if (tmpItm.upIndex == originalItm.index)
                {
                    tmpItm.upIndex = itm.index;
                }
            }


            if (itm.isActive)
            {
                if (itm.type == 0)
                {
                    FileInfo fi = new FileInfo(name);
                    itm.size = fi.Length;
                }

                // originalItm is still listed and active, so the new record goes after it.
                long tmpLocation = 16;
                foreach (Item tmpItem in myFolder.myList)
                {
                    if (tmpItem.isActive != false)
                        tmpLocation += infoSize + tmpItem.compressedSize;
                }
                baseStream.Seek(tmpLocation, SeekOrigin.Begin);

                w.Write(EncryptedString);
                w.Write(itm.size);
                w.Write(itm.type);
                w.Write(itm.upIndex);
                w.Write(itm.index);
                w.Write(itm.modifyTime.Ticks);
                byte[] infoBuffer = insertIfo(itm.itemName);
                    baseStream.Write(infoBuffer, 0, infoBuffer.Length);
            }

            if (type == 0 && itm.isActive)
            {
                MemoryStream m = new MemoryStream();
                Stream de = new GZipStream(m, CompressionMode.Compress, true);
                try
                {
                    FileStream fs = new FileStream(name, FileMode.Open, FileAccess.Read);
                    byte[] buffer = new byte[fs.Length];
                    fs.Read(buffer, 0, buffer.Length);
                    fs.Close();

                    de.Write(buffer, 0, buffer.Length);
                    de.Close();

                    if (m.Length < itm.size)
                    {
                        itm.isCompressed = true;
                        w.Write(itm.isCompressed);
                        byte[] buffer1 = new byte[m.Length];
                        m.Seek(0, SeekOrigin.Begin);
                        m.Read(buffer1, 0, buffer1.Length);
                        baseStream.Write(buffer1, 0, buffer1.Length);

                        itm.compressedSize = m.Length;
                    }
                    else
                    {

                        itm.isCompressed = false;
                        w.Write(itm.isCompressed);
                        baseStream.Write(buffer, 0, buffer.Length);

                        itm.compressedSize = buffer.Length;
                    }
                }
                catch (Exception)
                {
                    return null;
                }
            }

            myFolder.myList.Add(itm);

            isGoodState = true;
            return itm;
        }

        /// <summary>
        /// Recreates itm's subtree under itmFolder, finding children by upIndex: each child file
        /// goes through ExtractItem, and each child folder is created and recursed into.
        /// ExtractItem skips files marked for deletion.
        /// </summary>
        public void ExtractFolder(Item itm, String itmFolder)
        {
            foreach (Item subItm in myFolder.myList)
            {
                if (subItm.upIndex == itm.index)
                {
                    if (subItm.type == 0)
                    {
                        ExtractItem(subItm, itmFolder);
                        if (progressBar != null)
                        {
                            // on the bar's own thread
                            MethodInvoker credit = delegate { progressBar.Value += (int)(subItm.compressedSize / 1000); progressBar.Invalidate(); };
                            // GetCurrentParent is the ToolStrip holding the bar, and its
                            // InvokeRequired decides whether the update must be marshalled. A file
                            // of 250,000 stored bytes advances the bar by 250, the same
                            // thousand-byte unit problemSolver uses.
                            if (progressBar.GetCurrentParent().InvokeRequired) progressBar.GetCurrentParent().Invoke(credit); else credit();
                        }
                    }
                    else
                    {
                        // Path.GetFileName drops any source path kept in itemName, so the folder
                        // is created by name directly under itmFolder.
                        Directory.CreateDirectory(Path.Combine(itmFolder, Path.GetFileName(subItm.itemName)));
                        ExtractFolder(subItm, Path.Combine(itmFolder, Path.GetFileName(subItm.itemName)));
                    }
                }
            }
        }
        /// <summary>
        /// Writes one file item to holdFolder under its stored name and restores its last-write
        /// time. Inactive or deleted items are skipped, and a wrong marker, a failed decompress or
        /// a failed write shows a message and returns.
        /// </summary>
        public void ExtractItem(Item itm, String holdFolder)
        {
            if (itm.isActive == false || itm.willDelete == true)
                return;

            // Sums the active records ahead of itm; Equals stops at itm itself, so the list order
            // must be the file order.
            long tmpLocation = 16;
            foreach (Item tmpItem in myFolder.myList)
            {
                if (tmpItem.Equals(itm))
                    break;
                if (tmpItem.isActive != false)
                    tmpLocation += infoSize + tmpItem.compressedSize;
            }

            baseStream.Seek(tmpLocation, SeekOrigin.Begin);
            byte[] buffer=new byte[EncryptedString.Length];
            baseStream.Read(buffer,0, buffer.Length);
            // The record's own marker must equal the current one, so records written under another
            // password can't be extracted.
            Boolean sameMd5=bytesCompare(buffer, EncryptedString);
            if(!sameMd5)
            {
                MessageBox.Show("Your password has problems.");
                return;
            }

            // Data starts right after the infoSize-byte header.
            baseStream.Seek(tmpLocation + infoSize, SeekOrigin.Begin);
            buffer = new byte[itm.compressedSize];
            baseStream.Read(buffer, 0, buffer.Length);


            if (itm.isCompressed)
            {
                MemoryStream bf = new MemoryStream();
                bf.Write(buffer, 0, buffer.Length);
                bf.Seek(0, SeekOrigin.Begin);
                Stream de;
                try
                {
                    de = new GZipStream(bf, CompressionMode.Decompress);
                    // A GZipStream read can return fewer bytes than asked, so reading loops until
                    // it returns 0, into a buffer of the original size.
                    buffer = new byte[itm.size];
                    int read = 0, n;
                    while ((n = de.Read(buffer, read, buffer.Length - read)) > 0)
                        read += n;
                }
                catch(Exception ex)
                {
                    MessageBox.Show("Can't extract file " + itm.itemName);
                    return;
                }
            }

            string toFileName = Path.Combine(holdFolder, Path.GetFileName(itm.itemName));

            // After an UnauthorizedAccessException it clears ReadOnly, Archive and Hidden on the
            // existing target and retries, at most three times. A fourth failure, or any other
            // exception, shows a message and gives up.
            int tryNum = 0;
            while (true)
            {
                try
                {
                    FileStream fs = new FileStream(toFileName, FileMode.Create, FileAccess.ReadWrite);
                    fs.Write(buffer, 0, buffer.Length);
                    fs.Close();
                    fs.Dispose();
                }
                catch (Exception ex)
                {
                    if (ex is UnauthorizedAccessException && tryNum < 3)
                    {
                        FileAttributes attributes = File.GetAttributes(toFileName);

                        if ((attributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
                            File.SetAttributes(toFileName, attributes ^ FileAttributes.ReadOnly);

                        if ((attributes & FileAttributes.Archive) == FileAttributes.Archive)
                            File.SetAttributes(toFileName, attributes ^ FileAttributes.Archive);

                        if ((attributes & FileAttributes.Hidden) == FileAttributes.Hidden)
                            File.SetAttributes(toFileName, attributes ^ FileAttributes.Hidden);
                        tryNum ++;
                        continue;
                    }
                    else if (ex is System.UnauthorizedAccessException)
                        MessageBox.Show("File " + toFileName + " can't save back so move it to somewhere manually then try again.");
                    else
                        MessageBox.Show("File " + toFileName + " can't save back so move it to somewhere manually then try again.");
                    break;
                }

                FileInfo fi = new FileInfo(toFileName);
                // Runs only after a successful write.
                fi.LastWriteTime = itm.modifyTime;
                
                break;
            }



        }
        /// <summary>
        /// Compares over b1's length only, so b2 must be at least as long and only that prefix of
        /// it is checked; the callers here pass arrays of equal length.
        /// </summary>
        Boolean bytesCompare(byte[] b1, byte[] b2)
        {
            for (int i = 0; i < b1.Length; i++)
            {
                if (b1[i] != b2[i])
                    return false;
            }
            return true;
        }


        /// <summary>
        /// Only marks the item; its record stays until a PostProcessDeleting method compacts the
        /// file.
        /// </summary>
        public void WillDeleteItem(Item itm)
        {
            itm.willDelete = true;
        }

        public void WillEmptyItem(Item itm)
        {
            itm.willDelete = true;
            itm.itemName = "";
        }

        /// <summary>
        /// Marks each listed item only; unlike DeleteFolder, children of listed folders are not
        /// marked.
        /// </summary>
        public void DeleteItems(List<Item> dList)
        {
            foreach (Item itm in dList)
            {
                itm.willDelete = true;
            }

        }
        /// <summary>
        /// Compacts the file in place: every kept active record after the first deleted one is
        /// copied to memory and written back from where that first deleted record began. Deleted
        /// items then leave the list, the totals drop, and Save writes the index after the last
        /// record and truncates. With records A (116 bytes), B (200) and C (50) from offset 16 and
        /// B deleted, writePos is 132, C moves from 332 to 132, and the index starts at 182.
        /// </summary>
        public void PostProcessDeleting_keep()
        {
            isGoodState = false;
            MemoryStream ms = new MemoryStream();
            int firstWillDeldItmIndex = -1;
            long tmpLocation = 16;
            long writePos = 0;
            // Offsets are summed while deleted items are still listed, because their records still
            // occupy the file.
            foreach (Item itm in myFolder.myList)
            {
                // An inactive item marked for deletion can also set writePos; it takes no bytes,
                // so writePos is then the next active record's offset.
                if (itm.willDelete && firstWillDeldItmIndex == -1)
                {
                    firstWillDeldItmIndex = itm.index;
                    writePos = tmpLocation;
                }
                if (firstWillDeldItmIndex > -1 && !itm.willDelete && itm.isActive)
                {
                    baseStream.Seek(tmpLocation, SeekOrigin.Begin);
                    byte[] buffer = new byte[infoSize + itm.compressedSize];
                    baseStream.Read(buffer, 0, buffer.Length);

                    ms.Write(buffer, 0, buffer.Length);
                }

                if (itm.isActive)
                    tmpLocation += infoSize + itm.compressedSize;
            }

            if (firstWillDeldItmIndex > -1)
            {
                baseStream.Seek(writePos, SeekOrigin.Begin);
                ms.Seek(0, SeekOrigin.Begin);
                byte[] buffer = new byte[ms.Length];
                ms.Read(buffer, 0, buffer.Length);
                baseStream.Write(buffer, 0, buffer.Length);
                ms.Dispose();
            }


            // Removal waits until after copying so that the offset sums above still see the
            // deleted items.
            List<Item> dList = new List<Item>();
            foreach (Item itm in myFolder.myList)
            {
                if (itm.willDelete == true)
                    dList.Add(itm);
            }
            foreach (Item itm in dList)
            {
                myFolder.myList.Remove(itm);
                totalSize -= itm.size;
                if (itm.type == 0)
                {
                    totalCompressSize -= infoSize + itm.compressedSize;
                }
            }

            // The old index now lies past the moved records or was overwritten by them; Save
            // writes a new one and cuts off the rest.
            Save();
            isGoodState = true;
        }
        /// <summary>
        /// Runs pDelete on a new Task and returns at once; the caller must use wait4T1Finish or
        /// isT1Bussy before touching the archive again, since the task seeks and writes the shared
        /// stream.
        /// </summary>
        public void PostProcessDeleting()
        {
            Action method = pDelete;
            t1 = new Task(method);
            t1.Start();
        }
        /// <summary>
        /// Same compaction as PostProcessDeleting_keep, but each moved record is held as its own
        /// array, and list items are removed only if something was marked. isGoodState is set from
        /// the worker thread.
        /// </summary>
        void pDelete()
        {
            isGoodState = false;
            List<byte[]> cList = new List<byte[]>();
            int firstWillDeldItmIndex = -1;

            long tmpLocation = 16;
            long writePos=0;
                foreach(Item itm in myFolder.myList)
                {
                    if(itm.willDelete && firstWillDeldItmIndex==-1)
                    {
                        firstWillDeldItmIndex=itm.index;
                        writePos = tmpLocation;
                    }
                    if (firstWillDeldItmIndex > -1 && !itm.willDelete && itm.isActive)
                    {
                        baseStream.Seek(tmpLocation, SeekOrigin.Begin);
                        byte[] buffer = new byte[infoSize + itm.compressedSize];
                        baseStream.Read(buffer, 0, buffer.Length);

                        cList.Add(buffer);
                    }

                    if (itm.isActive)
                        tmpLocation +=infoSize + itm.compressedSize;
                }

                if(firstWillDeldItmIndex>-1)
                {
                    baseStream.Seek(writePos, SeekOrigin.Begin);
                    foreach (byte[] buffer in cList)
                    {
                        baseStream.Write(buffer, 0, buffer.Length);
                    }


                    List<Item> dList = new List<Item>();
                    foreach(Item itm in myFolder.myList)
                    {
                        if(itm.willDelete == true)
                            dList.Add(itm);
                    }
                    foreach (Item itm in dList)
                    {
                        myFolder.myList.Remove(itm);
                        totalSize -= itm.size;
                        if (itm.type == 0)
                        {
                            totalCompressSize -= infoSize + itm.compressedSize;
                        }
                    }
                    
                }

                // Runs even when nothing was deleted, rewriting the index in its current place.
                Save();
            isGoodState = true;
        }
        /// <summary>
        /// Compaction like PostProcessDeleting_keep, but only active items are considered, so an
        /// inactive item marked for deletion doesn't set writePos. totalCompressSize drops by
        /// compressedSize alone for each removed item, and isGoodState is not touched.
        /// </summary>
        public void PostProcessDeletingForSync()
        {
            MemoryStream ms = new MemoryStream();
            int firstWillDeldItmIndex = -1;
            long tmpLocation = 16;
            long writePos = 0;
            foreach (Item itm in myFolder.myList)
            {
                if (itm.isActive)
                {
                    if (itm.willDelete && firstWillDeldItmIndex == -1)
                    {
                        firstWillDeldItmIndex = itm.index;
                        writePos = tmpLocation;
                    }
                    if (firstWillDeldItmIndex > -1 && !itm.willDelete)
                    {
                        baseStream.Seek(tmpLocation, SeekOrigin.Begin);
                        byte[] buffer = new byte[infoSize + itm.compressedSize];
                        baseStream.Read(buffer, 0, buffer.Length);

                        ms.Write(buffer, 0, buffer.Length);
                    }

                    tmpLocation += infoSize + itm.compressedSize;
                }
            }

            if (firstWillDeldItmIndex > -1)
            {
                baseStream.Seek(writePos, SeekOrigin.Begin);
                ms.Seek(0, SeekOrigin.Begin);
                byte[] buffer = new byte[ms.Length];
                ms.Read(buffer, 0, buffer.Length);
                baseStream.Write(buffer, 0, buffer.Length);
                ms.Dispose();
            }


            List<Item> dList = new List<Item>();
            foreach (Item itm in myFolder.myList)
            {
                if (itm.willDelete == true)
                    dList.Add(itm);
            }
            foreach (Item itm in dList)
            {
                myFolder.myList.Remove(itm);
                totalSize -= itm.size;
                totalCompressSize -= itm.compressedSize;
            }
            Save();
        }
        /// <summary>
        /// Marks upItm and all its descendants for deletion, recursing into each child folder. The
        /// list is only read, never changed, so recursing inside the foreach leaves it intact.
        /// </summary>
        public void DeleteFolder(Item upItm)
        {
            isGoodState = false;
            foreach (Item itm in myFolder.myList)
            {
                if (itm.upIndex == upItm.index)
                {
                    itm.willDelete = true;
                    if (itm.type == 1)
                        DeleteFolder(itm);
                }
            }
            upItm.willDelete = true;
            isGoodState = true;
        }



        /// <summary>
        /// Serializes myFolder and writes the marker, a stored length and the gzip bytes right
        /// after the last active record, truncates the file there and updates the head. Take
        /// records totalling 1104 bytes, an 8-byte marker and passwordLenth 294: the marker goes at
        /// 1120, the length at 1128 and the data at 1136. The head then holds 1398 and C + 294,
        /// where C is the compressed size.
        /// </summary>
        public void Save()
        {
            MemoryStream tmpMemoryStream = new MemoryStream();
            IFormatter tmpIFormatter = new BinaryFormatter();
            tmpIFormatter.Serialize(tmpMemoryStream, myFolder);
            tmpMemoryStream.Seek(0, SeekOrigin.Begin);
            byte[] buffer = new byte[tmpMemoryStream.Length];
            tmpMemoryStream.Read(buffer, 0, buffer.Length);

            long tmpLocation4Index = GetFirstPartLenth(password);


            baseStream.Seek(16+tmpLocation4Index-passwordLenth, SeekOrigin.Begin);
            w.Write(EncryptedString);
            // Read back by RetrieveInfo as originalLength, which sizes its decompression buffer.
            w.Write(buffer.Length+passwordLenth);




            MemoryStream m = new MemoryStream();
            Stream de = new GZipStream(m, CompressionMode.Compress, true);
            de.Write(buffer, 0, buffer.Length);
            de.Close();

            buffer = new byte[m.Length];
            m.Seek(0, SeekOrigin.Begin);
            m.Read(buffer, 0, buffer.Length);
            baseStream.Write(buffer, 0, buffer.Length);


            // Cuts off anything left past the new index, such as a longer old index or the tail of
            // records moved down by compaction.
            baseStream.SetLength(baseStream.Position);
            baseStream.Seek(0, SeekOrigin.Begin);
            // Both head values are longs of 8 bytes each, matching the two R.ReadInt64 calls in
            // RetrieveInfo.
            w.Write(tmpLocation4Index);
            w.Write(buffer.Length + passwordLenth);

            baseStream.Flush();
        }
        List<Item> getMyFolderWithoutEmptyItems()
        {
            List<Item> itms = new List<Item>();

            foreach (Item itm in myFolder.myList)
                if (itm.isActive)
                    itms.Add(itm);

            return itms;
        }

        /// <summary>
        /// Total bytes of all active records plus passwordLenth, the first head value Save writes.
        /// </summary>
        long GetFirstPartLenth(String passwd)
        {
            long tmpLocation = 0;
            foreach (Item itm in myFolder.myList)
            {
                if (itm.isActive != false)
                    tmpLocation += infoSize + itm.compressedSize;
            }
            tmpLocation += passwordLenth;
            return tmpLocation;
        }

        /// <summary>
        /// Indices come from a counter kept inside myFolder, so they are saved with the index and
        /// keep rising across sessions; each call uses one up, even for an item AddItem later
        /// discards.
        /// </summary>
        public Int32 GetNextIndex()
        {
            myFolder.currentIndex = myFolder.currentIndex + 1;
            return myFolder.currentIndex;
        }

        
        // an archive's index holds a MyFolder, its list of Items and nothing else: no other type is read from it
        class IndexBinder : SerializationBinder
        {
            /// <summary>
            /// Matches on type name alone, ignoring the assembly name. Any other type throws
            /// SerializationException, which RetrieveInfo catches: the first failure retries from
            /// the head offset, and a second makes it return 0.
            /// </summary>
            public override Type BindToType(string assemblyName, string typeName)
            {
                foreach (Type t in new[] { typeof(MyFolder), typeof(List<Item>), typeof(Item), typeof(Item[]) })
                    if (t.FullName == typeName)
                        return t;
                throw new SerializationException("An archive index can't hold " + typeName + ".");
            }
        }

        /// <summary>
        /// Settles the password, locates the index from the head and the file's end, and loads
        /// myFolder. Returns 1 on success, and 0 after too many wrong passwords, a file too short
        /// for the computed index, or an index that can't be read either way. On success,
        /// EncryptedString, infoSize and passwordLenth match the file, inactive items are dropped
        /// and the totals cover the loaded items.
        /// </summary>
        int RetrieveInfo()
        {
            R = new BinaryReader(baseStream);

            // If the shared password is not the default, it checks whether the bytes at offset 16
            // (the first record, or the index marker when there are no records) were written with
            // the default, and switches to it if so.
            if (password != "DEFAULT_PASSWORD_PLACEHOLDER")
            {
                var pass0 = "DEFAULT_PASSWORD_PLACEHOLDER";
                var pass0b = EncryptString(pass0, myKey);
                var buffer = new byte[pass0b.Length];
                baseStream.Seek(16, SeekOrigin.Begin);
                baseStream.Read(buffer, 0, buffer.Length);
                if(bytesCompare(buffer, pass0b))
                {
                    password = pass0;
                }
            }
            int ipTryTimes = 0;
            SetPassword submitPasswdWindow;
            DialogResult DR;
            long indexLocation;
            long indexLocation2;
            // The first pass uses the current password without asking; each failure after that
            // prompts again, and a failure after the third prompt returns 0.
            do
            {
                if (ipTryTimes > 0)
                {
                    submitPasswdWindow = new SetPassword();
                    submitPasswdWindow.Text = "Password for: " + zipName;
                    submitPasswdWindow.AcceptButton = submitPasswdWindow.buttonOk;
                    submitPasswdWindow.buttonOk.DialogResult = DialogResult.OK;

                    // The confirmation field is disabled, since opening needs the password only
                    // once.
                    submitPasswdWindow.label2.Enabled = false;
                    submitPasswdWindow.textBoxConfirm.Enabled = false;

                    DR = submitPasswdWindow.ShowDialog();

                    if (DR == DialogResult.OK)
                    {
                        if (submitPasswdWindow.textBoxPassword.Text.Trim() != "")
                            password = submitPasswdWindow.textBoxPassword.Text;
                        else
                            password = "DEFAULT_PASSWORD_PLACEHOLDER";
                    }
                }


                UTF8Encoding utf8encoder = new UTF8Encoding();
                originalPasswd = utf8encoder.GetBytes(password);

                EncryptedString = EncryptString(password, myKey);

                infoSize = 44 + EncryptedString.Length;


                passwordLenth = 0;
                foreach (byte b in originalPasswd)
                {
                    passwordLenth += Convert.ToInt64(b);
                }

                baseStream.Seek(0, SeekOrigin.Begin);
                // The head value minus passwordLenth is the records' total; adding 16 for the
                // head, the marker length and 8 for the length long gives where the gzip data
                // starts. With the Save example: 1398 - 294 + 16 + 8 + 8 = 1136.
                indexLocation = R.ReadInt64() - passwordLenth + 16 + EncryptedString.Length + 8;
                // The compressed index length, C in the Save example.
                indexLocation2 = R.ReadInt64() - passwordLenth;

                // A wrong password yields offsets that can exceed the file, and this case returns
                // at once without further prompts.
                if(baseStream.Length <= indexLocation2 + EncryptedString.Length)
                {
                    MessageBox.Show("Your password has problems.");
                    return 0;
                }

                // Counted back from the end, past C gzip bytes, the length long and the marker,
                // this lands on the marker: 1120 in the example, when the file is 1136 + C bytes
                // long.
                baseStream.Seek(-indexLocation2 - EncryptedString.Length - 8, SeekOrigin.End);
                byte[] buffer = new byte[EncryptedString.Length];
                baseStream.Read(buffer, 0, buffer.Length);
                if (bytesCompare(buffer, EncryptedString))
                    break;
                if (ipTryTimes > 0)
                    MessageBox.Show("Your password has problems.");

                ipTryTimes++;
                if(ipTryTimes > 3)
                    return 0;
            }
            while (true);



            // Lands on the length long just before the gzip data.
            baseStream.Seek(-indexLocation2 - 8, SeekOrigin.End);

            {
                Int64 originalLength = R.ReadInt64();
                try
                {
                    byte[] buffer = new byte[indexLocation2];
                    baseStream.Read(buffer, 0, (int)indexLocation2);
                    MemoryStream m = new MemoryStream();
                    m.Write(buffer, 0, buffer.Length);
                    m.Seek(0, SeekOrigin.Begin);
                    Stream de = new GZipStream(m, CompressionMode.Decompress, false);
                    buffer = new byte[originalLength];
                    de.Read(buffer, 0, buffer.Length);
                    MemoryStream ms = new MemoryStream(buffer);
                    IFormatter bf1 = new BinaryFormatter();
                    bf1.Binder = new IndexBinder();
                    myFolder = (MyFolder)bf1.Deserialize(ms);
                }
                catch (Exception ex)
                {
                    // The second attempt reads the gzip data from the offset derived from the
                    // first head value up to the end of the file.
                    try
                    {
                        baseStream.Seek(indexLocation, SeekOrigin.Begin);
                        byte[] buffer = new byte[baseStream.Length - indexLocation];
                        baseStream.Read(buffer, 0, buffer.Length);
                        MemoryStream m = new MemoryStream();
                        m.Write(buffer, 0, buffer.Length);
                        m.Seek(0, SeekOrigin.Begin);
                        Stream de = new GZipStream(m, CompressionMode.Decompress, false);
                        buffer = new byte[originalLength];
                        de.Read(buffer, 0, buffer.Length);
                        MemoryStream ms = new MemoryStream(buffer);
                        IFormatter bf1 = new BinaryFormatter();
                        bf1.Binder = new IndexBinder();
                        myFolder = (MyFolder)bf1.Deserialize(ms);

                    }
                    catch (Exception)
                    {
                        return 0;
                    }
                }

                // Inactive items are dropped from the list; no offset sum counted them, so the
                // file layout is unchanged.
                List<Item> dList = new List<Item>();
                foreach (Item f in myFolder.myList)
                {
                    if (f.isActive == false)
                        dList.Add(f);
                    else
                    {
                        totalSize += f.size;
                        totalCompressSize += infoSize + f.compressedSize;
                    }
                }
                foreach (Item f in dList)
                    myFolder.myList.Remove(f);

                return 1;
            }
        }

        /// <summary>
        /// Re-encrypts each record's marker under pswd (empty means the default), moves each
        /// record's remaining header and data to follow the new marker, then Save rewrites the
        /// index and head with the new passwordLenth. Everything is read before any write because a
        /// marker of a different length shifts every later record: growing from 8 to 16 bytes moves
        /// the second record 8 bytes later, the third 16, and so on.
        /// </summary>
        public void changePassword(String pswd)
        {
            // each active item's header after the old encrypted password, and its data, to be written back after the new one
            Queue<byte[]> rest = new Queue<byte[]>();
            long readLocation = 16;
            foreach (Item tmpItem in myFolder.myList)
            {
                if (tmpItem.isActive != false)
                {
                    // Skips the old marker; the old infoSize and EncryptedString still apply at
                    // this point.
                    baseStream.Seek(readLocation + EncryptedString.Length, SeekOrigin.Begin);
                    byte[] buffer = new byte[infoSize - EncryptedString.Length + tmpItem.compressedSize];
                    baseStream.Read(buffer, 0, buffer.Length);
                    rest.Enqueue(buffer);
                    readLocation += infoSize + tmpItem.compressedSize;
                }
            }

            if (pswd == "")
                password = "DEFAULT_PASSWORD_PLACEHOLDER";
            else
                password = pswd;
            UTF8Encoding utf8encoder = new UTF8Encoding();
            originalPasswd = utf8encoder.GetBytes(password);



            EncryptedString = EncryptString(password, myKey);

            infoSize = 44 + EncryptedString.Length;

            passwordLenth = 0;
            foreach (byte b in originalPasswd)
            {
                passwordLenth += Convert.ToInt64(b);
            }


            // infoSize is the new value now, so offsets step by the new record length; the queue
            // hands back records in list order, the same order they were read.
            long tmpLocation = 16;
            foreach (Item tmpItem in myFolder.myList)
            {
                if (tmpItem.isActive != false)
                {
                    baseStream.Seek(tmpLocation, SeekOrigin.Begin);
                    w.Write(EncryptedString);
                    w.Write(rest.Dequeue());
                    tmpLocation += infoSize + tmpItem.compressedSize;
                }
            }
            Save();
        }
        #endregion public methods


        #region  methods related to  getting item info
        /// <summary>
        /// Direct active children of upItm in list order, including those marked for deletion.
        /// </summary>
        public List<Item> getSubItms(Item upItm)
        {
            List<Item> items = new List<Item>();
            foreach (Item itm in myFolder.myList)
            {
                if (itm.upIndex == upItm.index && itm.isActive)
                {
                    items.Add(itm);
                }
            }
            return items;
        }

        /// <summary>
        /// true selects folders (type 1) and false selects files (type 0); items marked for
        /// deletion are left out.
        /// </summary>
        public List<Item> getSubItms(Item upItm, bool subIsFolder)
        {
            int t = Convert.ToInt32(subIsFolder);
            List<Item> items = new List<Item>();
            foreach (Item itm in myFolder.myList)
            {
                if (itm.upIndex == upItm.index && itm.type == t && itm.isActive && itm.willDelete == false)
                {
                    items.Add(itm);
                }
            }
            return items;
        }
        /// <summary>
        /// Names exactly as held in itemName, in the same order as items.
        /// </summary>
        public String[] geSubName(List<Item> items)
        {
            string[] temp = new string[items.Count];
            for (int i = 0; i < items.Count; i++)
            {
                temp[i] = items[i].itemName;
            }
            return temp;
        }

        /// <summary>
        /// Matches on the file-name part only and returns the first hit among non-deleted children,
        /// or null.
        /// </summary>
        public Item getItemInSubs(Item upItm, String fileName, Boolean subIsFolder)
        {
            List<Item> itms = getSubItms(upItm, subIsFolder);
            foreach (Item itm in itms)
            {
                if (Path.GetFileName(itm.itemName) == fileName)
                {
                    return itm;
                }
            }
            return null;
        }

        /// <summary>
        /// First item whose index equals itm's upIndex, or null when no item has it.
        /// </summary>
        public Item getUpItem(Item itm)
        {
            foreach (Item _itm in myFolder.myList)
            {
                if (_itm.index == itm.upIndex)
                {
                    return _itm;
                }
            }
            return null;
        }

        bool exist(int id)
        {
            foreach (Item itm in myFolder.myList)
            {
                if (itm.index == id)
                {
                    return true;
                }
            }
            return false;
        }
        #endregion methods related to  getting item info




        #region methods related to copy,cut,paste, rename, etc.
        /// <summary>
        /// Returns the record's stored bytes, still compressed if isCompressed is set, without the
        /// marker check ExtractItem makes; the offset is found by summing the active records ahead
        /// of itm.
        /// </summary>
        byte[] getBytesFromItm(Item itm)
        {

            long tmpLocation = 16;
            foreach (Item tmpItem in myFolder.myList)
            {
                if (tmpItem.Equals(itm))
                    break;
                if (tmpItem.isActive != false)
                    tmpLocation += infoSize + tmpItem.compressedSize;
            }

            baseStream.Seek(tmpLocation + infoSize, SeekOrigin.Begin);
            byte[] buffer = new byte[itm.compressedSize];
            baseStream.Read(buffer, 0, buffer.Length);
            return buffer;
        }

        /// <summary>
        /// Appends a record built from itm1's metadata and buffer, its stored bytes from another
        /// archive, in place of itm2: itm2 is marked for deletion and the new item takes its parent
        /// and children. The marker written is this archive's, so the source password doesn't
        /// matter. The bytes are copied unchanged, so isCompressed and compressedSize carry over;
        /// totals are not updated, and it returns null if the data write throws.
        /// </summary>
        Item addItmFromBypes(Item itm1, byte[] buffer, Item itm2)
        {
            Item newItem = new Item(itm1.itemName, itm1.type);
            newItem.modifyTime = itm1.modifyTime;
            newItem.upIndex = itm2.upIndex;
            newItem.index = GetNextIndex();
            newItem.size = itm1.size;
            newItem.compressedSize = itm1.compressedSize;
            newItem.isCompressed = itm1.isCompressed;
            newItem.isActive = true;


            itm2.willDelete = true;
            foreach (Item tmpItm in myFolder.myList)
            {
                if (tmpItm.upIndex == itm2.index)
                {
                    tmpItm.upIndex = newItem.index;
                }
            }




            if (newItem.isActive)
            {
                // itm2 is still listed and active, so the new record goes after it.
                long tmpLocation = 16;
                foreach (Item tmpItem in myFolder.myList)
                {
                    if (tmpItem.isActive != false)
                        tmpLocation += infoSize + tmpItem.compressedSize;
                }

                baseStream.Seek(tmpLocation, SeekOrigin.Begin);
                w.Write(EncryptedString);
                w.Write(newItem.size);
                w.Write(newItem.type);
                w.Write(newItem.upIndex);
                w.Write(newItem.index);
                w.Write(newItem.modifyTime.Ticks);
                
                {
                    byte[] infoBuffer = insertIfo(newItem.itemName);
                    baseStream.Write(infoBuffer, 0, infoBuffer.Length);
                    w.Write(newItem.isCompressed);
                }
            }

            if (newItem.type == 0 && newItem.isActive)
            {


                        {
                            try
                            {
                                baseStream.Write(buffer, 0, buffer.Length);

                            }
                            catch (Exception ex)
                            {
                                return null;
                            }


                        }

            }


            myFolder.myList.Add(newItem);

            return newItem;
        }


        /// <summary>
        /// targetItem becomes RefillItem's result, which is null on failure.
        /// </summary>
        public void copyFolder2Item(String source, int type, ref Item targetItem)
        {
                targetItem = RefillItem(source, type, targetItem);
        }
        /// <summary>
        /// zip1 must still be open; Save runs at once to rewrite the index this append overwrote.
        /// </summary>
        public void copyItem2Item(ZipFile zip1, Item itm1, ref Item targetItem)
        {
            byte[] buffer = zip1.getBytesFromItm(itm1);
            targetItem =  addItmFromBypes(itm1, buffer, targetItem);
            Save();
        }

        /// <summary>
        /// Only the directory part of target is used; the file is written under the item's own
        /// name.
        /// </summary>
        public void copyItem2Folder(Item itm, String target)
        {
            string t = Path.GetDirectoryName (target);
            ExtractItem(itm, t);
        }
        #endregion methods related to copy,cut,paste, rename, etc.
        /// <summary>
        /// Rebuilds myFolder from the records alone. It scans every byte position from 0 for the
        /// current marker, reads each record header it finds, and takes each record's
        /// compressedSize from the gap to the next marker, then Save writes a fresh index. Scanning
        /// stops at the index marker the head points to, or at the end of the file. It relies on
        /// EncryptedString, infoSize and passwordLenth from RetrieveInfo's password check.
        /// </summary>
        public void problemSolver()
        {
            // Progress is counted in thousands of bytes so that the value fits an int.
            progressBar.Maximum = (int)(baseStream.Length / 1000);
            progressBar.Value = 0;
            progressBar.Invalidate();
            myFolder.myList.Clear();
            long TotalPosition=0;
            long lastItemPos = TotalPosition;
            Item itm4fixCompresseSize = null;
            // the index block starts where Save puts it: 16 + the head's first value - passwordLenth
            byte[] buffer0 = new byte[8];
            baseStream.Seek(0, SeekOrigin.Begin);
            baseStream.Read(buffer0, 0, 8);
            long indexPosition = 16 + BitConverter.ToInt64(buffer0, 0) - passwordLenth;
            while (true)
            {
                baseStream.Seek(TotalPosition, SeekOrigin.Begin);
                byte[] buffer = new byte[EncryptedString.Length];
                baseStream.Read(buffer, 0, EncryptedString.Length);
                if (bytesCompare(EncryptedString, buffer))
                {
                    if (itm4fixCompresseSize != null)
                    {
                        // The previous record ends where this marker starts: with records found at
                        // 16 and 1068 and infoSize 52, the first gets 1068 - 16 - 52 = 1000.
                        itm4fixCompresseSize.compressedSize = TotalPosition - lastItemPos - infoSize;
                    }

                    byte[] buffer1 = new byte[8];
                    baseStream.Read(buffer1, 0, 8);
                    Int64 itemSize = BitConverter.ToInt64(buffer1, 0);
                    // At the index marker the last item's size has just been set above, so the
                    // index is rewritten and scanning ends; if the head is wrong, this position is
                    // never hit and the scan runs on through the old index.
                    if (TotalPosition == indexPosition)
                    {
                            Save();
                            return;
                    }

                    byte[] buffer2 = new byte[4];
                    baseStream.Read(buffer2, 0, 4);
                    Int32 type = BitConverter.ToInt32(buffer2, 0);
                    baseStream.Read(buffer2, 0, 4);
                    Int32 upIndex = BitConverter.ToInt32(buffer2, 0);
                    baseStream.Read(buffer2, 0, 4);
                    Int32 itmIndex = BitConverter.ToInt32(buffer2, 0);
                    byte[] buffer3 = new byte[8];
                    baseStream.Read(buffer3, 0, 8);
                    long tt = BitConverter.ToInt64(buffer3, 0);
                    DateTime t = new DateTime(tt);

                    byte[] buffer4 = new byte[spaceNo];
                    baseStream.Read(buffer4, 0, spaceNo);
                    // The name field carries leading spaces, trimmed below; a long name keeps only
                    // its last 15 characters.
                    string name = encoding.GetString(buffer4);

                    byte[] buffer5 = new byte[1];
                    baseStream.Read(buffer5, 0, 1);
                    bool isCompressed = Convert.ToBoolean(buffer5[0]);

                    Item tmpItm = new Item(name.Trim(), 0);
                    tmpItm.type = type;
                    tmpItm.index = itmIndex;
                    tmpItm.upIndex = upIndex;
                    tmpItm.size = itemSize;
                    tmpItm.isCompressed = isCompressed;
                    tmpItm.modifyTime = t;
                    tmpItm.isActive = true;

                    myFolder.myList.Add(tmpItm);
                    itm4fixCompresseSize = tmpItm;
                    lastItemPos = TotalPosition;
                    // The bar is updated directly, not through Invoke, so this method must run on
                    // the thread that owns it.
                    progressBar.Value = (int)(TotalPosition / 1000);
                    progressBar.Invalidate();
                }

                if (baseStream.Length - 1 <= TotalPosition)
                {
                    break;
                }


                TotalPosition++;
             }
                Save();
        }
        /// <summary>
        /// Blocks until the background compaction finishes, then disposes the task and clears t1; a
        /// task that has already completed is left in t1.
        /// </summary>
        public void wait4T1Finish()
        {
            if (t1 != null && !t1.IsCompleted)
            {
                t1.Wait();
                t1.Dispose();
                t1 = null;
            }
        }
        public Boolean isT1Bussy()
        {
            if (t1 != null && !t1.IsCompleted)
                return true;

            return false;
        }

        /// <summary>
        /// Encrypts a string using the supplied key. Encoding is done using TripleDES encryption.
        /// </summary>
        /// <param name="Message">String that must be encrypted.</param>
        /// <param name="Passphrase">Pass Phrase needed to Decrypt it later.</param>
        /// <returns>The encrypted bytes.</returns>
        public static byte[] EncryptString(string Message, string Passphrase)
        {

            
            byte[] Results;
            System.Text.UTF8Encoding UTF8 = new System.Text.UTF8Encoding();

            // Step 1. We hash the passphrase using MD5
            // We use the MD5 hash generator as the result is a 128 bit byte array
            // which is a valid length for the TripleDES encoder we use below

            MD5CryptoServiceProvider HashProvider = new MD5CryptoServiceProvider();
            byte[] TDESKey = HashProvider.ComputeHash(UTF8.GetBytes(Passphrase));

            // Step 2. Create a new TripleDESCryptoServiceProvider object
            TripleDESCryptoServiceProvider TDESAlgorithm = new TripleDESCryptoServiceProvider();

            // Step 3. Setup the encoder
            TDESAlgorithm.Key = TDESKey;
            // With ECB and no IV, the output depends only on Message and Passphrase, which is what
            // makes every byte-for-byte marker comparison in this class possible.
            TDESAlgorithm.Mode = CipherMode.ECB;
            // PKCS7 always adds 1 to 8 bytes, so n input bytes give 8 * (n / 8 + 1): 5 bytes give
            // 8, and 8 bytes give 16.
            TDESAlgorithm.Padding = PaddingMode.PKCS7;

            // Step 4. Convert the input string to a byte[]
            byte[] DataToEncrypt = UTF8.GetBytes(Message);

            // Step 5. Attempt to encrypt the string
            try
            {
                ICryptoTransform Encryptor = TDESAlgorithm.CreateEncryptor();
                Results = Encryptor.TransformFinalBlock(DataToEncrypt, 0, DataToEncrypt.Length);
            }
            finally
            {
                // Clear the TripleDes and Hashprovider services of any sensitive information
                TDESAlgorithm.Clear();
                HashProvider.Clear();
            }

            return Results;
        }

        /// <summary>
        /// DeCrypts a string using the supplied key. Encoding is done using TripleDES encryption.
        /// </summary>
        /// <param name="Message">Base64 string that must be DeCrypted.</param>
        /// <param name="Passphrase">Pass Phrase needed to Decrypt it.</param>
        /// <returns>A string of Decrypted data.</returns>
        public static string DecryptString(string Message, string Passphrase)
        {
            byte[] Results;
            System.Text.UTF8Encoding UTF8 = new System.Text.UTF8Encoding();

            // Step 1. We hash the passphrase using MD5
            // We use the MD5 hash generator as the result is a 128 bit byte array
            // which is a valid length for the TripleDES encoder we use below

            MD5CryptoServiceProvider HashProvider = new MD5CryptoServiceProvider();
            byte[] TDESKey = HashProvider.ComputeHash(UTF8.GetBytes(Passphrase));

            // Step 2. Create a new TripleDESCryptoServiceProvider object
            TripleDESCryptoServiceProvider TDESAlgorithm = new TripleDESCryptoServiceProvider();

            // Step 3. Setup the decoder
            TDESAlgorithm.Key = TDESKey;
            TDESAlgorithm.Mode = CipherMode.ECB;
            TDESAlgorithm.Padding = PaddingMode.PKCS7;

            // Step 4. Convert the input string to a byte[]
            byte[] DataToDecrypt = Convert.FromBase64String(Message);

            // Step 5. Attempt to decrypt the string
            try
            {
                ICryptoTransform Decryptor = TDESAlgorithm.CreateDecryptor();
                // Takes Base64 text while EncryptString returns raw bytes, so its output has to be
                // Base64-encoded before it can be passed here, with the same Passphrase.
                Results = Decryptor.TransformFinalBlock(DataToDecrypt, 0, DataToDecrypt.Length);
            }
            finally
            {
                // Clear the TripleDes and Hashprovider services of any sensitive information
                TDESAlgorithm.Clear();
                HashProvider.Clear();
            }

            // Step 6. Return the decrypted string in UTF8 format
            return UTF8.GetString(Results);
        }
    }
}
