/*
 * Tests the CyvaLin.Helpers members (HelperMethods, MonthData, NTreeNode, SimpleLog and
 * SmartCursor) against the results they are expected to return. xUnit builds a new instance for
 * each test, so every test gets its own random folder under the temp path, created in the
 * constructor and deleted in Dispose. WriteFile fills that folder with zero-filled files of a
 * chosen size and read-only state. The assembly attribute runs the tests one at a time, so
 * process-wide state such as Application.UseWaitCursor and the SimpleLog text is never changed by
 * two tests at once.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using CyvaLin.Helpers;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
  public class HelpersTests : IDisposable
  {
    /// <summary>
    /// A random name keeps each test's folder apart from the others and from earlier runs.
    /// </summary>
    private readonly string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

    public HelpersTests()
    {
      Directory.CreateDirectory(dir);
    }

    public void Dispose()
    {
      // The delete is recursive, so whatever a test leaves in the folder goes with it.
      Directory.Delete(dir, true);
    }

    private string WriteFile(string relativePath, int length, bool readOnly = false)
    {
      string path = Path.Combine(dir, relativePath);
      // Creates any missing parent folders, so relative paths such as sub/deeper/c.bin can be
      // written in one call.
      Directory.CreateDirectory(Path.GetDirectoryName(path));
      // The file holds exactly length zero bytes, so its size is known; the directory size test
      // depends on this.
      File.WriteAllBytes(path, new byte[length]);
      // Sets or clears the read-only flag explicitly, because the default is a writable file.
      new FileInfo(path).IsReadOnly = readOnly;
      return path;
    }

    /// <summary>
    /// Red is 0 and Green is 1, which lets the string "1" show that numeric text is rejected even
    /// when it matches a value.
    /// </summary>
    private enum Colour { Red, Green }

    [Fact]
    public void FormatSizeRoundsEachUnit()
    {
      // The expected strings are as follows. Below 1024 bytes no unit is shown, and 500 gives 1. A
      // value of 2047, just short of 2 KB, gives 1 KB. 1572864 is 1.5 × 1048576 and gives 1.50 MB
      // with two decimals. Exact multiples such as 2 MB and 3 GB show no decimals.
      Assert.Equal("0", HelperMethods.FormatSize(0));
      Assert.Equal("1", HelperMethods.FormatSize(500));
      Assert.Equal("1 KB", HelperMethods.FormatSize(2047));
      Assert.Equal("1.50 MB", HelperMethods.FormatSize(1572864));
      Assert.Equal("2 MB", HelperMethods.FormatSize(2 * 1048576));
      Assert.Equal("1.25 GB", HelperMethods.FormatSize(1342177280));
      Assert.Equal("3 GB", HelperMethods.FormatSize(3L * 1073741824));
    }

    [Fact]
    public void CalculateDirectorySizeWithAndWithoutSubFolders()
    {
      WriteFile("a.bin", 100);
      WriteFile(Path.Combine("sub", "b.bin"), 50);
      WriteFile(Path.Combine("sub", "deeper", "c.bin"), 25);

      // Without subfolders only a.bin's 100 bytes count; with them the 50 and 25 bytes from two
      // nested levels are added: 100 + 50 + 25 = 175.
      Assert.Equal(100, HelperMethods.CalculateDirectorySize(dir, false));
      Assert.Equal(175, HelperMethods.CalculateDirectorySize(dir, true));
    }

    [Fact]
    public void ClearDirEmptiesFolderWithReadOnlyFilesAndSubFolders()
    {
      // Both files are read-only and one sits two folders deep, so ClearDir has to deal with
      // attributes and nested folders. The folder itself survives, but it is left empty.
      WriteFile("a.txt", 1, true);
      WriteFile(Path.Combine("sub", "deeper", "b.txt"), 1, true);
      string resultText;

      Assert.True(HelperMethods.ClearDir(dir, out resultText));
      Assert.Empty(Directory.GetFileSystemEntries(dir));
    }

    [Fact]
    public void ClearAttributesClearsReadOnlyInTreeAndOnFile()
    {
      string nested = WriteFile(Path.Combine("sub", "a.txt"), 1, true);
      string single = WriteFile("b.txt", 1, true);
      string resultText;

      // Clearing the sub folder reaches its nested file but not b.txt beside it. The FileInfo
      // overload then clears a single file.
      Assert.True(HelperMethods.ClearAttributes(Path.Combine(dir, "sub"), out resultText));
      Assert.False(new FileInfo(nested).IsReadOnly);
      Assert.True(new FileInfo(single).IsReadOnly);

      HelperMethods.ClearAttributes(new FileInfo(single));
      Assert.False(new FileInfo(single).IsReadOnly);
    }

    [Fact]
    public void IsFileLockedAndGetFileAttributes()
    {
      string free = WriteFile("free.txt", 1);
      string readOnly = WriteFile("ro.txt", 1, true);

      // IsFileLocked reports true in two cases: while another stream holds the file with
      // FileShare.None, and when the file is read-only.
      Assert.False(HelperMethods.IsFileLocked(new FileInfo(free)));
      // Disposing the stream releases the lock before the read-only case is checked.
      using (new FileStream(free, FileMode.Open, FileAccess.ReadWrite, FileShare.None))
      {
        Assert.True(HelperMethods.IsFileLocked(new FileInfo(free)));
      }
      Assert.True(HelperMethods.IsFileLocked(new FileInfo(readOnly)));
      // The result is a five-character flag string with R first for read-only and a dash for each
      // flag that is not set.
      Assert.Equal("R----", HelperMethods.GetFileAttributes(readOnly));
    }

    [Fact]
    public void IsDirPartOfDirGivesEachRelationship()
    {
      string parent = Path.Combine(dir, "a");
      string child = Path.Combine(parent, "b", "c");
      HelperMethods.DirRelationship relationship;
      string resultText;

      // None of these folders exists, so the relationship is worked out from the paths alone. When
      // the first path lies under the second the result is Child, and the reverse gives Parent.
      // Siblings give None and still return true, while an empty path returns false with Invalid.
      Assert.True(HelperMethods.IsDirPartOfDir(child, parent, out relationship, out resultText));
      Assert.Equal(HelperMethods.DirRelationship.Child, relationship);
      Assert.True(HelperMethods.IsDirPartOfDir(parent, child, out relationship, out resultText));
      Assert.Equal(HelperMethods.DirRelationship.Parent, relationship);
      Assert.True(HelperMethods.IsDirPartOfDir(parent, Path.Combine(dir, "x"), out relationship, out resultText));
      Assert.Equal(HelperMethods.DirRelationship.None, relationship);
      Assert.False(HelperMethods.IsDirPartOfDir("", parent, out relationship, out resultText));
      Assert.Equal(HelperMethods.DirRelationship.Invalid, relationship);
    }

    [Fact]
    public void EnumTryParseMatchesNamesInAnyCaseButNotNumbers()
    {
      Colour colour;

      // Names match in any case, but "1" is refused even though Green is 1.
      Assert.True(HelperMethods.EnumTryParse("Green", out colour));
      Assert.Equal(Colour.Green, colour);
      Assert.True(HelperMethods.EnumTryParse("red", out colour));
      Assert.Equal(Colour.Red, colour);
      Assert.False(HelperMethods.EnumTryParse<Colour>("1"));
    }

    [Fact]
    public void DaysAndMonthsDifference()
    {
      // The start falls on the last day of a month, which exercises month boundaries.
      DateTime start = new DateTime(2020, 1, 31);

      // Taking the later time first gives a positive count, and the reverse gives a negative one.
      // Thirty-six hours count as one day, so the partial day is dropped. MonthsDifference counts
      // calendar months, so the next day in the following month is already 1. It gives a positive
      // result in either argument order; one year and one month gives 13.
      Assert.Equal(1, HelperMethods.DaysDifference(start.AddHours(36), start));
      Assert.Equal(-2, HelperMethods.DaysDifference(start, start.AddDays(2)));
      Assert.Equal(1, HelperMethods.MonthsDifference(start, new DateTime(2020, 2, 1)));
      Assert.Equal(13, HelperMethods.MonthsDifference(new DateTime(2021, 2, 28), start));
    }

    [Fact]
    public void PopulateComboBoxSelectsByMonthValue()
    {
      ComboBox comboBox = new ComboBox();
      // Items are selected by 1-based month value, so 3 selects the third item. GetValue on the
      // enum also maps December to 12.
      MonthData.PopulateComboBox(comboBox, 3);
      Assert.Equal(12, comboBox.Items.Count);
      Assert.Equal(3, ((MonthData)comboBox.SelectedItem).GetValue());
      Assert.Equal(12, MonthData.GetValue(MonthData.EMonth.December));

      // A new ComboBox for each value keeps one selection from carrying into the next check. Null
      // and -1 both fall back to the first item.
      foreach (int? value in new int?[] { null, -1 })
      {
        comboBox = new ComboBox();
        MonthData.PopulateComboBox(comboBox, value);
        Assert.Equal(0, comboBox.SelectedIndex);
      }

      comboBox = new ComboBox();
      MonthData.PopulateComboBox(comboBox, 13);
      // A value past twelve matches no item, so nothing is selected.
      Assert.Equal(-1, comboBox.SelectedIndex);
    }

    [Fact]
    public void AdjustLastColumnToFillUsesRemainingWidth()
    {
      ListView listView = new ListView();
      listView.Size = new System.Drawing.Size(300, 100);
      listView.Columns.Add("a", 100);
      listView.Columns.Add("b", 50);

      // The last column receives the client width minus the widths of the other columns: 100 here,
      // giving ClientSize.Width - 100.
      HelperMethods.AdjustLastColumnToFill(listView);
      Assert.Equal(listView.ClientSize.Width - 100, listView.Columns[1].Width);

      // Now the other columns are wider than the client area, so the remaining width would be
      // negative, and the last column keeps the width it had.
      listView.Columns[0].Width = 400;
      HelperMethods.AdjustLastColumnToFill(listView);
      Assert.Equal(listView.ClientSize.Width - 100, listView.Columns[1].Width);
    }

    [Fact]
    public void GatherTreeNodesInPreorderAndPostorder()
    {
      // The tree is root with children a (which holds a1) and b. Preorder lists each node before
      // its children; postorder lists it after them.
      TreeNode root = new TreeNode("root");
      TreeNode a = root.Nodes.Add("a");
      a.Nodes.Add("a1");
      root.Nodes.Add("b");
      List<TreeNode> preorder = new List<TreeNode>();
      List<TreeNode> postorder = new List<TreeNode>();

      // Both lists are appended to through ref, and the starting node is included.
      HelperMethods.GatherNodesDepthFirstPreorder(root, ref preorder);
      HelperMethods.GatherNodesDepthFirstPostorder(root, ref postorder);

      Assert.Equal(new[] { "root", "a", "a1", "b" }, preorder.ConvertAll(n => n.Text));
      Assert.Equal(new[] { "a1", "a", "b", "root" }, postorder.ConvertAll(n => n.Text));
    }

    [Fact]
    public void NTreeNodeClearDisposeAndSearchTree()
    {
      // The delegate records each Data value it is handed and reports success.
      List<object> deleted = new List<object>();
      NTreeNode.DeleteNodeDataMethod delete = data => { deleted.Add(data); return true; };
      NTreeNode root = new NTreeNode(delete) { Data = "root" };
      NTreeNode a = new NTreeNode(delete) { Data = "a" };
      a.Nodes.Add(new NTreeNode(delete) { Data = "a1" });
      root.Nodes.Add(a);
      root.Nodes.Add(new NTreeNode(delete) { Data = "b" });

      // Clear passes each node's Data to the delegate in the chosen order. The nodes stay in
      // place, because the second Clear reports all four again.
      root.Clear(root, NTreeNode.TraversalMethod.Preorder);
      Assert.Equal(new object[] { "root", "a", "a1", "b" }, deleted);
      deleted.Clear();
      root.Clear(root, NTreeNode.TraversalMethod.Postorder);
      Assert.Equal(new object[] { "a1", "a", "b", "root" }, deleted);
      deleted.Clear();
      // Disposing a node hands over only its own Data, not that of its child a1.
      a.Dispose();
      Assert.Equal(new object[] { "a" }, deleted);

      TreeView treeView = new TreeView();
      object tag = new object();
      // The Tag sits three levels down, so SearchTree has to recurse into child nodes. The match
      // is by the tag object, and a new object finds nothing, so the result is null.
      treeView.Nodes.Add("x").Nodes.Add("y").Nodes.Add("z").Tag = tag;
      treeView.Nodes.Add("w");
      Assert.Equal("z", root.SearchTree(treeView.Nodes, tag).Text);
      Assert.Null(root.SearchTree(treeView.Nodes, new object()));
    }

    [Fact]
    public void LauchExecutableLogsMissingExecutable()
    {
      // The log is cleared first, so the assertion sees only what this call writes.
      SimpleLog.ClearLog();

      // A missing executable yields null and a log entry, not an exception.
      Assert.Null(HelperMethods.LauchExecutable(Path.Combine(dir, "missing.exe"), "", dir));
      Assert.NotEqual("", SimpleLog.LogText.ToString());
    }

    [Fact]
    public void AssemblyCopyrightReadsProjectCopyright()
    {
      Assert.Equal("Copyright © CyvaLin", new HelperMethods().AssemblyCopyright);
    }

    [Fact]
    public void SmartCursorSetsAndClearsWaitCursor()
    {
      // The wait cursor is on only while the SmartCursor is alive, and disposing it turns it off.
      using (new SmartCursor())
      {
        Assert.True(Application.UseWaitCursor);
      }
      Assert.False(Application.UseWaitCursor);
    }
  }
}
