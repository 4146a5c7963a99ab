/*
 * Tests Form1's scene jobs against real folder trees: a scene is created, both sides are changed,
 * and the scene is then chosen, saved, saved under a new name, or removed. Private handlers and
 * fields are reached through call and field, dialogs are answered by handlers stored in answers
 * under their form type, and shown messages are collected in seen. Each test checks the Scenes
 * combo, currentSyncId, the grid and the syncs and subSyncs tables. A second start reads the
 * database again, showing the change was stored and not only held in memory.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace MySync.Tests
{
    // The scene jobs of the main window: choosing a saved scene, saving it, removing it.
    public partial class Form1Tests
    {
        [Fact]
        public void ChoosingSceneComparesItsFoldersAndRenamedFolderIsAskedForAndSaved()
        {
            // b is only a path here; changeBothSides later writes into it, so it must exist once
            // newScene has run.
            string a = makeTree("a"), b = Path.Combine(dir, "b");
            // Scenes stay in the database between starts, so a Guid keeps the name from clashing
            // with earlier runs.
            string first = "first " + Guid.NewGuid();
            Form1 form1 = start();
            newScene(form1, first, a, 0, b, 0, "Yes");
            newScene(form1, "second " + Guid.NewGuid(), makeTree("c"), 0, Path.Combine(dir, "d"), 0, "Yes");
            long firstId = (long)data(form1).Tables["syncs"].Select("syncName = '" + first + "'")[0]["syncId"];
            // Made after the scene is saved, so choosing it finds two differences.
            changeBothSides(a, b);

            choose(form1, first);
            Assert.Equal(a, ((ComboBox)field(form1, "comboBoxSourcePath")).Text);
            Assert.Equal(firstId, (long)field(form1, "currentSyncId"));
            // "0/2(" matches the two changes, a.txt changed and new.txt added.
            Assert.StartsWith("0/2(", ((ToolStripLabel)field(form1, "toolStripLabelDiffNo")).Text);
            // A destination-only row has no source name, so its destination name is used.
            Assert.Equal(new[] { "a.txt", "new.txt" }, grid(form1).changedRows
                .Select(r => string.IsNullOrEmpty(r.sourceRowName) ? r.destRowName : r.sourceRowName).OrderBy(n => n));

            // while the compare runs the scene list is shut, and the scene picked again and the database
            // button pressed leave the compare to go on to its end
            choose(form1, "");
            ComboBox scenes = (ComboBox)field(form1, "comboBoxSyncs");
            compare(form1, () =>
            {
                scenes.SelectedIndex = scenes.Items.IndexOf(first);
                Assert.False(scenes.Enabled);
                call(form1, "comboBoxSyncs_SelectedIndexChanged", null, null);
                call(form1, "toolStripButtonShowDatabase_Click", null, null);
            });
            // Eight rows: the seven entries of a tree made by makeTree plus new.txt, as the seven
            // subSyncs in the remove test show.
            Assert.Equal(8, grid(form1).rows.Count);
            Assert.True(scenes.Enabled);

            // the destination folder was renamed: the scene asks for it, and the corrected path is kept
            string moved = Path.Combine(dir, "b moved");
            Directory.Move(b, moved);
            choose(form1, "");
            string asked = null;
            // Reads the first line of the notice and the old path, then types the moved folder and
            // ticks the box that stores it.
            answers[typeof(ReSelectFolder)] = f =>
            {
                ReSelectFolder r = (ReSelectFolder)f;
                asked = r.label1.Text.Split('\r')[0] + " " + r.textBox1.Text;
                r.textBox1.Text = moved;
                r.checkBoxSave.Checked = true;
                r.buttonOk.PerformClick();
            };
            choose(form1, first);
            // The path asked about is the destination as it was before the rename.
            Assert.Equal("Destination is not existed. " + b, asked);
            Assert.Equal(moved, data(form1).Tables["syncs"].Select("syncId = " + firstId)[0]["destPath"]);
            Assert.Equal(firstId, (long)field(form1, "currentSyncId"));
            Assert.Equal(2, grid(form1).changedRows.Length);
            // A fresh start reads the database, so the corrected path was written there.
            Assert.Equal(moved, data(start()).Tables["syncs"].Select("syncId = " + firstId)[0]["destPath"]);
        }

        [Fact]
        public void SaveSceneKeepsChangedFilesAndSaveAsStoresSecondScene()
        {
            string a = makeTree("a"), b = Path.Combine(dir, "b");
            string name = "saved " + Guid.NewGuid();
            Form1 form1 = start();
            newScene(form1, name, a, 0, b, 0, "Yes");
            long syncId = (long)field(form1, "currentSyncId");
            changeBothSides(a, b);
            choose(form1, "");
            // Choosing the scene runs the compare whose result the save below is checked against.
            choose(form1, name);   // the compare that Save Current Scene keeps

            compare(form1, () => call(form1, "saveSyncToolStripMenuItem_Click", null, null));
            assertSnapshot(form1, syncId);

            // Save Scene As: a used name gets Form1's message and the dialog comes back
            seen.Clear();
            string copy = "copy " + Guid.NewGuid();
            int dialogs = 0;
            // The first dialog gets the name already in use and the second a new one; dialogs
            // counts the calls.
            answers[typeof(FolderSelect)] = f =>
            {
                FolderSelect fs = (FolderSelect)f;
                fs.textBoxSyncName.Text = dialogs++ == 0 ? name : copy;
                fs.buttonOk.PerformClick();
            };
            call(form1, "saveSyncAsToolStripMenuItem_Click", null, null);
            // Exactly one message: the refused name, and none for the accepted copy.
            Assert.Equal(new[] { "The name you entered for Sync name is existed. Please select another name." }, seen);
            Assert.Equal(copy, ((ComboBox)field(form1, "comboBoxSyncs")).Text);
            DataRow copied = data(form1).Tables["syncs"].Select("syncName = '" + copy + "'")[0];
            // The copy keeps the same source and destination folders.
            Assert.Equal(new object[] { a, b }, new[] { copied["sourcePath"], copied["destPath"] });
            long copyId = (long)copied["syncId"];
            Assert.Equal(copyId, (long)field(form1, "currentSyncId"));
            assertSnapshot(form1, copyId);

            // A new start must find both snapshots in the database.
            Form1 again = start();
            assertSnapshot(again, syncId);
            assertSnapshot(again, copyId);
        }

        [Fact]
        public void RemoveCurrentSceneDeletesItsRowsAndClearDatabaseCanRemoveAllScenes()
        {
            Form1 form1 = start();
            string kept = "kept " + Guid.NewGuid(), removed = "removed " + Guid.NewGuid();
            newScene(form1, kept, makeTree("a"), 0, Path.Combine(dir, "b"), 0, "Yes");
            newScene(form1, removed, makeTree("c"), 0, Path.Combine(dir, "d"), 0, "Yes");
            // The scene created last is the current one, so it is the one removed.
            long removedId = (long)field(form1, "currentSyncId");
            ComboBox scenes = (ComboBox)field(form1, "comboBoxSyncs");
            DataTable syncs = data(form1).Tables["syncs"], subSyncs = data(form1).Tables["subSyncs"];

            seen.Clear();
            // Answers Yes to the confirmation the delete button shows.
            messageReply = "Yes";
            call(form1, "toolStripButtonDeleteSync_Click", null, null);
            Assert.StartsWith("You are deleting current scence", Assert.Single(seen));
            Assert.DoesNotContain(removed, scenes.Items.Cast<object>());
            Assert.Empty(syncs.Select("syncId = " + removedId));
            Assert.Empty(subSyncs.Select("syncId = " + removedId));
            long keptId = (long)Assert.Single(syncs.Select("syncName = '" + kept + "'"))["syncId"];
            // The kept scene's seven rows, one per entry of its tree, are untouched.
            Assert.Equal(7, subSyncs.Select("syncId = " + keptId).Length);
            Assert.Empty(data(start()).Tables["syncs"].Select("syncId = " + removedId));

            // Tools > Clear Database with "Delete all scenes"
            answers[typeof(DeleteScenes)] = f =>
            {
                DeleteScenes d = (DeleteScenes)f;
                d.checkBoxDeleteAll.Checked = true;
                d.buttonOk.PerformClick();
            };
            call(form1, "clearDatabaseToolStripMenuItem_Click", null, null);
            // Only the blank first entry remains in the combo.
            Assert.Equal(new object[] { "" }, scenes.Items.Cast<object>());
            Assert.Empty(syncs.Rows.Cast<DataRow>());
            Assert.Empty(subSyncs.Rows.Cast<DataRow>());
            // A new start checks the tables were emptied in the database too.
            Form1 again = start();
            Assert.Empty(data(again).Tables["syncs"].Rows.Cast<DataRow>());
            Assert.Empty(data(again).Tables["subSyncs"].Rows.Cast<DataRow>());
        }

        // the scene's snapshot holds the files as changeBothSides left them
        private static void assertSnapshot(Form1 form1, long syncId)
        {
            DataTable subSyncs = data(form1).Tables["subSyncs"];
            // Eight rows: the tree's seven entries plus new.txt.
            Assert.Equal(8, subSyncs.Select("syncId = " + syncId).Length);
            DataRow a = subSyncs.Select("syncId = " + syncId + " and subSourcePath = 'a.txt'")[0];
            // "hello again" is 11 characters; the values must be a long and a DateTime for the
            // object arrays to be equal.
            Assert.Equal(new object[] { 11L, new DateTime(2021, 5, 6, 7, 8, 9) }, new[] { a["sourceSize"], a["sourceModTime"] });
            Assert.Single(subSyncs.Select("syncId = " + syncId + " and subDestPath = 'new.txt'"));
        }

        // a.txt is changed in the source, new.txt added in the destination
        private static void changeBothSides(string source, string dest)
        {
            // Fixed write times let assertSnapshot check the stored times exactly.
            File.WriteAllText(Path.Combine(source, "a.txt"), "hello again");
            File.SetLastWriteTime(Path.Combine(source, "a.txt"), new DateTime(2021, 5, 6, 7, 8, 9));
            File.WriteAllText(Path.Combine(dest, "new.txt"), "new");
            File.SetLastWriteTime(Path.Combine(dest, "new.txt"), new DateTime(2021, 5, 6, 7, 8, 9));
        }

        // chooses a scene in the Scenes combo as a user does; waits until the compare that follows is shown
        private void choose(Form1 form1, string name)
        {
            ComboBox scenes = (ComboBox)field(form1, "comboBoxSyncs");
            // Choosing the blank entry starts no compare, so there is nothing to wait for.
            if (name == "")
                scenes.SelectedIndex = 0;
            else
                compare(form1, () => scenes.SelectedIndex = scenes.Items.IndexOf(name));
        }
    }
}
