/*
 * Static helpers for a WinForms program: enum name parsing, byte-count formatting, folder picking,
 * recursive directory clearing, attribute resetting and size totals, directory ancestry checks,
 * date differences, list view column sizing, modal confirm and retry prompts, process launch, and
 * tree node gathering. The class holds no fields, so no state is shared between calls. Several
 * public entry points hand their work to private recursive workers: ClearDir to
 * DeleteFileSystemInfo, ClearAttributes(string) to ClearAttributes(FileSystemInfo),
 * CalculateDirectorySize(string) to its DirectoryInfo overload, and IsDirPartOfDir to
 * CheckIfIsChildDir. The prompt helpers block on a modal message box and turn the pressed button
 * into a bool.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows.Forms;
using System.IO;
using System.Globalization;
using System.Reflection;
using System.ComponentModel;

namespace CyvaLin.Helpers
{
  public class HelperMethods
  {
    public string AssemblyCopyright
    {
      get
      {
        object[] attributes = System.Reflection.Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyCopyrightAttribute), false);
        if (attributes.Length == 0)
        {
          return "";
        }
        return ((AssemblyCopyrightAttribute)attributes[0]).Copyright;
      }
    }

    /// <summary>
    /// Matches an exact name first, then falls back to a case-insensitive scan of the declared
    /// names, so "red" and "RED" both resolve to a member named Red. Numeric strings are not
    /// declared names, so they yield false. When false is returned, result is default(T).
    /// </summary>
    public static bool EnumTryParse<T>(string strType, out T result)
    {
      // For a string argument, Enum.IsDefined tests names case-sensitively, and it throws if
      // strType is null or T is not an enum type.
      if (Enum.IsDefined(typeof(T), strType))
      {
        result = (T)Enum.Parse(typeof(T), strType, true);
        return true;
      }
      else
        foreach (string value in Enum.GetNames(typeof(T)))
          if (value.Equals(strType, StringComparison.OrdinalIgnoreCase))
          {
            result = (T)Enum.Parse(typeof(T), value);
            return true;
          }

      result = default(T);
      return false;
    }

    /// <summary>
    /// Validity check only: the parsed value is discarded, so the result is true exactly when the
    /// other overload succeeds.
    /// </summary>
    public static bool EnumTryParse<T>(string strType)
    {
      T result;

      return HelperMethods.EnumTryParse(strType, out result);
    }

    /// <summary>
    /// Binary units: 1024 bytes per KB, 1024 KB per MB and 1024 MB per GB, used as the thresholds
    /// in FormatSize.
    /// </summary>
    public static int OneKiloByte { get { return 1024; } }
    public static int OneMegaByte { get { return OneKiloByte * OneKiloByte; } }
    public static long OneGigaByte { get { return (long)OneKiloByte * OneMegaByte; } }

    /// <summary>
    /// Picks the largest unit that keeps the value at or above 1. Sizes under 1 KB return a bare
    /// number with no unit: "0" for zero and "1" for any other value, including negative ones. For
    /// example, 1536 becomes "1 KB", because 1536 / 1024 is integer division giving 1, which
    /// formats as "1.00" and then loses ".00". Likewise 1572864 becomes "1.50 MB", because only an
    /// exact ".00" is stripped.
    /// </summary>
    public static string FormatSize(long lSize)
    {

      string strSize = "";
      string strUnit = "";

      // A newly constructed NumberFormatInfo has invariant settings, so the output always uses "."
      // for decimals and "," for grouping, with two digits after the point, whatever the user's
      // culture.
      NumberFormatInfo numberformat = new NumberFormatInfo();
      decimal d = 0;

      if (lSize < OneKiloByte)
      {
        // If 0 then force return of 0 otherwise force size to 1
        if (lSize == 0)
        {
          strSize = "0";
        }
        else
        {
          strSize = "1";
        }
      }
      else if (lSize < OneMegaByte)
      {
        // Return the formatted string with KB as a whole number, rounded down
        d = (decimal)(lSize / OneKiloByte);
        // KB values stay below 1024, so no group separator appears and the ".00" from "n"
        // formatting is the only part removed.
        strSize = d.ToString("n", numberformat);
        // Remove the .00 of n if it exists
        strSize = strSize.Replace(".00", "");
        strUnit = " KB";
      }
      else if (lSize < OneGigaByte)
      {
        // Return the formatted string with MB to 2 decimal places
        d = (decimal)lSize / OneMegaByte;
        strSize = d.ToString("n", numberformat);
        // Remove the .00 of n if it exists
        strSize = strSize.Replace(".00", "");
        strUnit = " MB";
      }
      else
      {
        // Return the formatted string with GB to 2 decimal places
        d = (decimal)lSize / OneGigaByte;
        strSize = d.ToString("n", numberformat);
        // Remove the .00 of n if it exists
        strSize = strSize.Replace(".00", "");
        strUnit = " GB";
      }

      return strSize + strUnit;
    }

    // 
    // Set the target folder where the executables will be copied to
    //
    public static bool BrowseForTargetFolder(ref string newDir)
    {
      string text = "Select the target folder for the assemblies\n";

      // newDir must not be null. An empty value starts the dialog at the root of drive C.
      if (newDir.Length == 0)
          newDir = "C:\\";

      // On success, newDir ends with a backslash, so a caller can append a file name directly. On
      // cancel, newDir keeps the starting value set above.
      if (BrowseForFolder(ref newDir, text))
      {
        // Check if the directory has a backslash at the end, if it doesnt then add one
        if (!newDir.EndsWith("\\"))
        {
          newDir += '\\';
        }
        return true;
      }

      return false;
    }

    /// <summary>
    /// Returns true and overwrites path only when the user presses OK. Otherwise path keeps the
    /// value the caller passed in, which also seeds the dialog's starting selection.
    /// </summary>
    public static bool BrowseForFolder(ref string path, string description)
    {
      FolderBrowserDialog folderBrowserDialog = new FolderBrowserDialog();
      folderBrowserDialog.Description = description;
      folderBrowserDialog.ShowNewFolderButton = true;
      folderBrowserDialog.SelectedPath = path;
      DialogResult dr = folderBrowserDialog.ShowDialog();

      if (DialogResult.OK == dr)
      {
        path = folderBrowserDialog.SelectedPath;
        return true;
      }

      return false;
    }

    // Removes all subdirs and files in the given folder
    public static bool ClearDir(string dir, out string resultText)
    {
      // Removes the contents of dir but keeps dir itself. Exceptions from the file system, such as
      // a missing folder or a locked file, are not caught and reach the caller, so a true result
      // means every entry was deleted.
      resultText = "";

      //Create a DirectoryInfo object for the given path
      FileSystemInfo fileSystemInfo = new DirectoryInfo(dir);
      DirectoryInfo di = fileSystemInfo as DirectoryInfo;
      if (di == null)
      {
        resultText = "The given path does not represent a directory";
        return false;
      }

      //Delete everything recursively
      foreach (FileSystemInfo fsi in di.GetFileSystemInfos())
      {
        DeleteFileSystemInfo(fsi);
      }
      return true;
    }

    /// <summary>
    /// Clears attributes first, because deleting a read-only file throws. Then it empties a
    /// directory before deleting it, because deleting a non-empty directory throws, so items go in
    /// post-order: children before their parent.
    /// </summary>
    private static void DeleteFileSystemInfo(FileSystemInfo fsi)
    {
      //Reset file system attributes recursively
      fsi.Attributes = FileAttributes.Normal;

      //Depending on whether a file or a folder is passed, create either a FileInfo or DirectoryInfo object
      DirectoryInfo di = fsi as DirectoryInfo;
      if (di != null)
      {
        //Iterate through all items inside and recursively call this function for each item
        foreach (FileSystemInfo dirInfo in di.GetFileSystemInfos())
        {
          DeleteFileSystemInfo(dirInfo);
        }
      }

      //By this point, we should be dealing with so deleting the item at hand should work
      fsi.Delete();

    }

    /// <summary>
    /// Reports true when the file carries the Temporary, ReadOnly or System attribute, or when it
    /// cannot be opened for reading with FileShare.None. Only IOException is caught, so other
    /// exceptions from Open, such as an access denial, reach the caller.
    /// </summary>
    public static bool IsFileLocked(FileInfo fileInfo)
    {
      try
      {
        if (fileInfo.Attributes.ToString().Contains(System.IO.FileAttributes.Temporary.ToString()) ||
            fileInfo.Attributes.ToString().Contains(System.IO.FileAttributes.ReadOnly.ToString()) ||
            fileInfo.Attributes.ToString().Contains(System.IO.FileAttributes.System.ToString())
            )
        {
          return true;
        }
        // The stream is opened just to test exclusive access and is closed at once by the using
        // block.
        using (FileStream stream = fileInfo.Open(FileMode.Open, FileAccess.Read, FileShare.None))
        {
          return false;
        }
      }
      catch (IOException)
      {
        return true;
      }
    }

    /// <summary>
    /// Builds a five-character flag string in the order R, H, S, A, then C or E. For example, a
    /// hidden system file gives "-HS--" and a read-only archived compressed file gives "R--AC". If
    /// both Compressed and Encrypted were set, only C would show.
    /// </summary>
    public static string GetFileAttributes(string fileName)
    {
      FileInfo info = new FileInfo(fileName);
      string result = "";

      result += (info.Attributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly ? "R" : "-";
      result += (info.Attributes & FileAttributes.Hidden) == FileAttributes.Hidden ? "H" : "-";
      result += (info.Attributes & FileAttributes.System) == FileAttributes.System ? "S" : "-";
      result += (info.Attributes & FileAttributes.Archive) == FileAttributes.Archive ? "A" : "-";

      if ((info.Attributes & FileAttributes.Compressed) == FileAttributes.Compressed)
      {
        result += 'C';
      }
      else if ((info.Attributes & FileAttributes.Encrypted) == FileAttributes.Encrypted)
      {
        result += 'E';
      }
      else
      {
        result += '-';
      }
      return result;

    }

    // Removes the file attributes from a given folder and all its subdirs and files
    public static bool ClearAttributes(string dir, out string resultText)
    {
      // Resets every file and subfolder below dir to Normal, recursively, but leaves the
      // attributes of dir itself unchanged. File system exceptions are not caught.
      resultText = "";

      //Create a DirectoryInfo object for the given path
      FileSystemInfo fileSystemInfo = new DirectoryInfo(dir);
      DirectoryInfo di = fileSystemInfo as DirectoryInfo;
      if (di == null)
      {
        resultText = "The given path does not represent a directory";
        return false;
      }

      //Clear the attributes of everything recursively
      foreach (FileSystemInfo fsi in di.GetFileSystemInfos())
      {
        ClearAttributes(fsi);
      }
      return true;
    }

    /// <summary>
    /// Pre-order walk: an item's attributes are reset before its children are visited. Nothing is
    /// deleted.
    /// </summary>
    private static void ClearAttributes(FileSystemInfo fsi)
    {
      //Reset file system attributes recursively
      fsi.Attributes = FileAttributes.Normal;

      //Depending on whether a file or a folder is passed, create either a FileInfo or DirectoryInfo object
      DirectoryInfo di = fsi as DirectoryInfo;
      if (di != null)
      {
        //Iterate through all items inside and recursively call this function for each item
        foreach (FileSystemInfo dirInfo in di.GetFileSystemInfos())
        {
          ClearAttributes(dirInfo);
        }
      }
    }

    /// <summary>
    /// Overwrites every attribute of the single file, including Hidden and Archive, not just
    /// ReadOnly.
    /// </summary>
    public static void ClearAttributes(FileInfo fi)
    {
      fi.Attributes = FileAttributes.Normal;
    }

    /// <summary>
    /// Sums FileInfo.Length of the files in dir. With includeSubDirs false, only files directly in
    /// dir count. For example, files of 100 and 200 bytes plus a subfolder holding 50 bytes give
    /// 300 without subfolders and 350 with them.
    /// </summary>
    public static Int64 CalculateDirectorySize(string dir, bool includeSubDirs)
    {
      DirectoryInfo dirinf = new DirectoryInfo(dir);
      return CalculateDirectorySize(dirinf, includeSubDirs);
    }
    
    private static Int64 CalculateDirectorySize(DirectoryInfo directory, bool includeSubDirs)
    {
      Int64 size = 0;
      // Add file sizes.
      FileInfo[] fis = directory.GetFiles();
      foreach (FileInfo fi in fis)
      {
        size += fi.Length;
      }

      // Add subdirectory sizes.

      if (includeSubDirs)
      {
        DirectoryInfo[] dis = directory.GetDirectories();
        foreach (DirectoryInfo di in dis)
        {
          // Once recursion starts it always descends further, so the flag only matters at the top
          // level.
          size += CalculateDirectorySize(di, true);
        }

      }

      return size;
    }

    //----------------------------------------------------------------------------
    // IsDirPartOfDir
    //----------------------------------------------------------------------------
    public static bool IsDirPartOfDir(string dirToCheck, string dirToCheckAgainst, out DirRelationship dirRelationship, out string resultText)
    {
      // An empty string gives Invalid and false. A null string throws on Length before this check
      // can report it.
      if (dirToCheck.Length == 0 || dirToCheckAgainst.Length == 0)
      {
        resultText = "One or more of the arguments are null";
        dirRelationship = DirRelationship.Invalid;
        return false;
      }
      else
        return IsDirPartOfDir(new DirectoryInfo(dirToCheck), new DirectoryInfo(dirToCheckAgainst), out dirRelationship, out resultText);

    }

    //----------------------------------------------------------------------------
    // IsDirPartOfDir
    //----------------------------------------------------------------------------
    public static bool IsDirPartOfDir(DirectoryInfo dirToCheck, DirectoryInfo dirToCheckAgainst, out DirRelationship dirRelationship, out string resultText)
    {
      if (dirToCheck == null || dirToCheckAgainst == null)
      {
        resultText = "One or more of the arguments are null";
        dirRelationship = DirRelationship.Invalid;
        return false;
      }

      // A true result here means dirToCheck lies somewhere below dirToCheckAgainst. For example,
      // C:\a\b\c checked against C:\a is found two steps up and gives Child.
      if (CheckIfIsChildDir(dirToCheck, dirToCheckAgainst, out resultText))
      {
        dirRelationship = DirRelationship.Child;
        return true;
      }

      // The same test with the arguments swapped: dirToCheck is an ancestor of dirToCheckAgainst,
      // which gives Parent.
      if (CheckIfIsChildDir(dirToCheckAgainst, dirToCheck, out resultText))
      {
        dirRelationship = DirRelationship.Parent;
        return true;
      }

      // Unrelated directories, and a directory compared with itself, give None. The method still
      // returns true, because false is reserved for invalid arguments.
      dirRelationship = DirRelationship.None;

      return true;
    }

    //----------------------------------------------------------------------------
    // CheckIfIsChildDir
    //----------------------------------------------------------------------------
    private static bool CheckIfIsChildDir(DirectoryInfo childDir, DirectoryInfo parentDir, out string resultText)
    {
      resultText = "";
      if (parentDir == null || childDir == null)
      {
        resultText = "One or more of the arguments are null";
        return false;
      }

      // Walks upward one level at a time until the root, whose parent is null. The starting
      // directory itself is never compared, so a directory is not its own child.
      while (Directory.GetParent(childDir.FullName) != null)
      {
        // The == operator compares the full path strings ordinally, so case and trailing
        // separators must match for the paths to count as equal.
        if (Directory.GetParent(childDir.FullName).FullName == parentDir.FullName)
        {
          return true;
        }

        childDir = Directory.GetParent(childDir.FullName);

      }

      return false;
    }
   
    public static int DaysDifference(DateTime startDate, DateTime endDate)
    {
      // The result is positive when startDate is later than endDate. Fractions are truncated
      // toward zero, so 1.9 days gives 1 and -1.9 gives -1.
      return (int)(startDate - endDate).TotalDays;
    }

    public static int MonthsDifference(DateTime startDate, DateTime endDate)
    {
      // Counts month boundaries only and ignores the day of the month: the last day of one month
      // and the first day of the next give 1, while the first and last days of one month give 0.
      // The absolute value makes the order of the arguments irrelevant.
      int months = (12 * (startDate.Year - endDate.Year) + startDate.Month - endDate.Month);

      return Math.Abs(months);
    }

    /// <summary>
    /// Gives the last column whatever client width the other columns leave. For example, a width of
    /// 500 with columns of 100 and 150 sets the last column to 250. Nothing changes if the other
    /// columns already use all the width.
    /// </summary>
    public static void AdjustLastColumnToFill(ListView listView)
    {
      int remainingWidth = listView.ClientSize.Width;
      for (int i = 0; i < listView.Columns.Count - 1; i++)
      {
        remainingWidth -= listView.Columns[i].Width;
        if (remainingWidth < 1) return;
      }
      if (remainingWidth > 0)
      {
        listView.Columns[listView.Columns.Count - 1].Width = remainingWidth;
      }
    }

    /// <summary>
    /// Appends an "Are you sure?" line to the message, and returns true only when Yes is pressed.
    /// </summary>
    public static bool ConfirmYesNo(string caption, string message, MessageBoxIcon messageBoxIcon)
    {
      if (DialogResult.Yes == MessageBox.Show(message + "\n\nAre you sure?", caption, MessageBoxButtons.YesNo, messageBoxIcon))
      {
        return true;
      }

      return false;
    }

    /// <summary>
    /// This prompt uses Yes/No buttons, while the update, delete and connection prompts use
    /// Retry/Cancel. Each of them returns true only for the affirmative button.
    /// </summary>
    public static bool TryAgainInsert()
    {
      if (DialogResult.Yes == MessageBox.Show("Try again?", "Insert into database", MessageBoxButtons.YesNo, MessageBoxIcon.Warning))
      {
        return true;
      }

      return false;
    }

    public static bool TryAgainUpdate()
    {
      if (DialogResult.Retry == MessageBox.Show("Try again?", "Update record in database", MessageBoxButtons.RetryCancel, MessageBoxIcon.Warning))
      {
        return true;
      }

      return false;
    }

    public static bool TryAgainDelete()
    {
      return TryAgainDelete("");
    }

    /// <summary>
    /// message must not be null. An empty message shows only "Try again?", while any other text is
    /// placed above it, separated by a blank line.
    /// </summary>
    public static bool TryAgainDelete(string message)
    {
      string messageToUser = "";
      if (message.Length > 0)
      {
        messageToUser = message + "\n\n";
      }

      messageToUser += "Try again?";
      if (DialogResult.Retry == MessageBox.Show(messageToUser, "Delete record from database", MessageBoxButtons.RetryCancel, MessageBoxIcon.Warning))
      {
        return true;
      }

      return false;
    }

    public static bool TryAgainNoDBConnection()
    {
      if (DialogResult.Retry == MessageBox.Show("Try again?", "No database connection", MessageBoxButtons.RetryCancel, MessageBoxIcon.Warning))
      {
        return true;
      }

      return false;
    }


    //----------------------------------------------------------------------------
    // LauchExecutable, this will start and executable and return a Process object
    //----------------------------------------------------------------------------
    public static Process LauchExecutable(string executable, string argument, string workingDirectory)
    {
      // Launch the executable containg the assembly            
      ProcessStartInfo startInfo = new ProcessStartInfo(executable, argument);

      startInfo.WorkingDirectory = workingDirectory;
      startInfo.WindowStyle = System.Diagnostics.ProcessWindowStyle.Normal;
      // With shell execution, executable may also be a document or a registered file type, and the
      // shell picks the program that opens it.
      startInfo.UseShellExecute = true;

      try
      {
        // The result can be null, either when the shell reuses an existing process or when a
        // Win32Exception is caught below, so callers must check for null before using it.
        return Process.Start(startInfo);
      }
      catch (Win32Exception ew)
      {
        // Failures such as a missing file arrive as Win32Exception. Only their message is passed
        // to the logger; other exception types reach the caller.
        SimpleLog.RichTextBoxLogger(ew.Message);

        return null;
      }
    }

    public static bool SendEmail(string host, string sender, string receiver, string subject, string message)
    {
      message += "\nOriginator: " + Environment.UserName + " at " + Environment.MachineName;
      
      MessageBox.Show(message, "Test Email", MessageBoxButtons.OK, MessageBoxIcon.Information);

      return true;
    }

    void ConvertNumericProviderDemo()
    {
      NumberFormatInfo nfi = new NumberFormatInfo();
      string row = "{0,22}   {1}";

      nfi.NegativeSign = "minus ";
      nfi.NumberDecimalSeparator = " point ";
      nfi.NumberDecimalDigits = 2;
      nfi.NumberGroupSizes = new int[] { 3 };
      nfi.NumberGroupSeparator = ".";

      byte byteValue = 140;
      sbyte sbyteValue = -60;
      ushort ushortValue = 61680;
      short shortValue = -3855;
      uint uintValue = 0xF0F0F0F0;
      int intValue = -0xF0F0F0F;
      ulong ulongValue = (ulong)(0x70F0F0F0F0F0F0F0L);
      long longValue = -0xF0F0F0F0F0F0F0FL;
      float floatValue = -32.375f;
      double doubleValue = 61680.3855;
      decimal decimalValue = 4042322160.252645135m;
      object objValue = -98765.4321;

      System.Console.WriteLine("This example of Convert.ToString( numeric types ) and \n" +
                      "Convert.ToString( numeric types, IFormatProvider ) \nconverts values of " +
                      "each of the CLR base numeric types to strings, \nusing default formatting and a " +
                      "NumberFormatInfo object.");
      System.Console.WriteLine("\nNote: Of the several NumberFormatInfo properties that are changed, " +
                      "\nonly the negative sign and decimal separator affect the conversions.\n");
      System.Console.WriteLine(row, "Default", "Format Provider");
      System.Console.WriteLine(row, "-------", "---------------");
      System.Console.WriteLine(row, Convert.ToString(byteValue), Convert.ToString(byteValue, nfi));
      System.Console.WriteLine(row, Convert.ToString(sbyteValue), Convert.ToString(sbyteValue, nfi));
      System.Console.WriteLine(row, Convert.ToString(ushortValue), Convert.ToString(ushortValue, nfi));
      System.Console.WriteLine(row, Convert.ToString(shortValue), Convert.ToString(shortValue, nfi));
      System.Console.WriteLine(row, Convert.ToString(uintValue), Convert.ToString(uintValue, nfi));
      System.Console.WriteLine(row, Convert.ToString(intValue), Convert.ToString(intValue, nfi));
      System.Console.WriteLine(row, Convert.ToString(ulongValue), Convert.ToString(ulongValue, nfi));
      System.Console.WriteLine(row, Convert.ToString(longValue), Convert.ToString(longValue, nfi));
      System.Console.WriteLine(row, Convert.ToString(floatValue), Convert.ToString(floatValue, nfi));
      System.Console.WriteLine(row, Convert.ToString(doubleValue), Convert.ToString(doubleValue, nfi));
      System.Console.WriteLine(row, Convert.ToString(decimalValue), Convert.ToString(decimalValue, nfi));
      System.Console.WriteLine(row, Convert.ToString(objValue), Convert.ToString(objValue, nfi));
    }

    /// <summary>
    /// Shows the name of the enum value in a message box and always returns false.
    /// </summary>
    public static bool HandlingNotImplementedFor(System.Enum omkType)
    {
      MessageBox.Show("Handling not implemented for " + omkType.ToString());

      return false;
    }

    /// <summary>
    /// Appends children before their parent, to a list that is not cleared first. For example, a
    /// root with child A, where A has child B, adds B, A, root.
    /// </summary>
    public static void GatherNodesDepthFirstPostorder(System.Windows.Forms.TreeNode treeNode, ref List<System.Windows.Forms.TreeNode> treeNodes)
    {
      foreach (TreeNode subNode in treeNode.Nodes)
      {
        GatherNodesDepthFirstPostorder(subNode, ref treeNodes);
      }

      treeNodes.Add(treeNode);

    }

    /// <summary>
    /// Appends each parent before its children, to a list that is not cleared first. For example, a
    /// root with child A, where A has child B, adds root, A, B.
    /// </summary>
    public static void GatherNodesDepthFirstPreorder(System.Windows.Forms.TreeNode treeNode, ref List<System.Windows.Forms.TreeNode> treeNodes)
    {
      treeNodes.Add(treeNode);
      foreach (TreeNode subNode in treeNode.Nodes)
      {
        GatherNodesDepthFirstPreorder(subNode, ref treeNodes);
      }

    }


    /// <summary>
    /// Result of IsDirPartOfDir. Child means the first directory is below the second, Parent means
    /// the first is above the second, None means neither, and Invalid marks bad arguments.
    /// </summary>
    public enum DirRelationship
    {
      None = 0,
      Parent = 1,
      Child = 2,
      Invalid = 3
    }
  }
}
