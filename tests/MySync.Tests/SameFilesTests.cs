/*
 * Writes real files into a fresh temporary folder, wraps them in rows the way a compare would, and
 * checks which groups of identical files SameFilesMessage lists for the source side, the
 * destination side, or both. Make writes each file and adds a row carrying its path on one side
 * only. Search drives the window through its check boxes and search button, then parses the result
 * text back into sorted path groups. Sorted puts the expected groups in the same order, and the
 * temporary tree is removed in the finally block.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using MyGridRows;
using MySync;
using Xunit;

public class SameFilesTests
{
    // Rows as a compare builds them: source-only and dest-only files, a folder row, a removed row.
    // Each side has three files with the same content in different subfolders and a file of the same
    // size but other content; the two sides' triplets differ from each other.
    [Fact]
    public void ListsEachSideGroupOfSameFilesAsChecked()
    {
        // A random name keeps each run in its own folder.
        string root = Path.Combine(Path.GetTempPath(), "sameFiles" + Path.GetRandomFileName());
        List<MyRow> rows = new List<MyRow>();
        string[] srcSame = Make(root, rows, true, "same content", "s/a/x.txt", "s/b/c/y.txt", "s/e/z.txt");
        // "diff content" has the same 12 characters as "same content", so equal size alone must
        // not put it in the triplet's group.
        Make(root, rows, true, "diff content", "s/a/w.txt");
        string[] dstSame = Make(root, rows, false, "DEST content", "d/k/m.txt", "d/n/o/p.txt", "d/r/s.txt");
        Make(root, rows, false, "xxxx content", "d/k/w.txt");
        // A folder row under the source tree, which no expected group contains.
        rows.Add(new MyRow { isFolder = true, pathSource = Path.Combine(root, "s/a"), pathDest = "" });
        MyRow removed = new MyRow { pathSource = "", pathDest = "" };
        Make(root, new List<MyRow> { removed }, true, "same content", "s/gone.txt");
        // The row is marked not live, and the expected source group stays at three paths although
        // s/gone.txt holds the triplet's content.
        removed.isLive = false;
        rows.Add(removed);
        try
        {
            Assert.Equal(new[] { Sorted(srcSame) }, Search(rows, true, false));
            Assert.Equal(new[] { Sorted(dstSame) }, Search(rows, false, true));
            // With both sides each triplet is its own group; ordered by first path, the root's
            // "d/…" group comes before its "s/…" group.
            Assert.Equal(new[] { Sorted(dstSame), Sorted(srcSame) }, Search(rows, true, true).OrderBy(g => g[0]));
        }
        finally
        {
            // Deletes the whole tree even when an assertion failed.
            Directory.Delete(root, true);
        }
    }

    private static string[] Make(string root, List<MyRow> rows, bool source, string content, params string[] names)
    {
        List<string> paths = new List<string>();
        foreach (string name in names)
        {
            string path = Path.Combine(root, name);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, content);
            // The other side's path is left empty, as for a file found on one side only.
            rows.Add(new MyRow { pathSource = source ? path : "", pathDest = source ? "" : path });
            paths.Add(path);
        }
        return paths.ToArray();
    }

    private static string[] Sorted(string[] paths)
    {
        // Sorting lets the expected paths match Search's sorted groups whatever order the files
        // were written in.
        return paths.OrderBy(p => p).ToArray();
    }

    // Runs the window's search and reads back the groups it lists.
    private static List<string[]> Search(List<MyRow> rows, bool source, bool dest)
    {
        SameFilesMessage form = new SameFilesMessage(rows);
        form.checkBox4Source.Checked = source;
        form.checkBox4Dest.Checked = dest;
        // Button.PerformClick raises Click only on a control that can be selected, so the form is
        // shown first.
        form.Show();
        form.buttonSearch.PerformClick();
        string text = form.textBoxResult.Text;
        form.Close();
        List<string[]> groups = new List<string[]>();
        // Each "Group " heading starts a block; its first line is the rest of the heading and the
        // following lines are paths.
        foreach (string block in text.Split(new[] { "Group " }, System.StringSplitOptions.RemoveEmptyEntries))
        {
            string[] lines = block.Split(new[] { '\r', '\n' }, System.StringSplitOptions.RemoveEmptyEntries);
            // A block with no path lines after its heading is left out.
            if (lines.Length > 1)
            {
                groups.Add(lines.Skip(1).Select(l => l.Trim()).OrderBy(p => p).ToArray());
            }
        }
        return groups;
    }
}
