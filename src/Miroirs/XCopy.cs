using System;
using System.Windows.Forms;
using System.IO;


namespace Miroirs
{
  /// <summary>
  /// Mirrors a template folder tree under a target path and reports progress, completion, failure
  /// or cancellation through the events below. Per-run state lives in fields, so one instance must
  /// not run two copies at once.
  /// </summary>
  public class XCopy
  {
    public event UpdateUIInfoDelegate UpdateUIInfoEvent;
    public event WorkFinishedDelegate WorkFinishedEvent;
    public event WorkFailedDelegate WorkFailedEvent;
    public event WorkCancelledDelegate WorkCancelledEvent;

    private XCopyData inData;

    int srcDirNameStartPosInFullPath;
    int dirsProcessed;
    string dirToCreate;

    public XCopy()
    {
    }

    public XCopy(UpdateUIInfoDelegate updateUIInfoDelegate, WorkFinishedDelegate workFinishedDelegate, WorkFailedDelegate workFailedDelegate, WorkCancelledDelegate workCancelledDelegate)
    {
      if (updateUIInfoDelegate != null)
      {
        UpdateUIInfoEvent += updateUIInfoDelegate;
      }

      if (workFinishedDelegate != null)
      {
        WorkFinishedEvent += workFinishedDelegate;
      }

      if (workFailedDelegate != null)
      {
        WorkFailedEvent += workFailedDelegate;
      }

      if (workCancelledDelegate != null)
      {
        WorkCancelledEvent += workCancelledDelegate;
      }
    }

    /// <summary>
    /// Takes object so it can be passed as a ParameterizedThreadStart; the argument must be an
    /// XCopyData or the cast throws before any event is raised.
    /// </summary>
    public void StartCopy(object data)
    {
      inData = (XCopyData)data;

      // Empty paths report failure instead of throwing. Null paths are not handled here and throw
      // outside the try block.
      if ((inData.SrcDirFullPath.Length == 0) || (inData.TargetLocationPath.Length == 0))
      {
        if (WorkFailedEvent != null)
        {
          WorkFailedEvent("Missing parameters");
        }
        return;
      }

      dirsProcessed = 0;
      try
      {
        if (inData.CopyOnlyContentsOfTemplateToTarget == true)
        {
          // Cutting the whole source path, less any trailing separator (as in a drive root), leaves
          // only the part below it with its leading separator, so the template's own name is left
          // out of the target.
          srcDirNameStartPosInFullPath = inData.SrcDirFullPath.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar).Length;
          MirrorOnlyContentOfTemplateFolder(inData.SrcDirFullPath);
        }
        else
        {
          // Cutting at the last directory separator ('\\' on Windows, '/' under Mono on Linux)
          // keeps the template's own name. For example, C:\T\Tpl gives position 4, so C:\T\Tpl\A
          // maps to target + "\Tpl\A". If there is no separator, -1 makes Substring throw.
          srcDirNameStartPosInFullPath = inData.SrcDirFullPath.LastIndexOf(Path.DirectorySeparatorChar);
          RecurseDirectory(inData.SrcDirFullPath);
        }
      }
      catch (System.Threading.ThreadAbortException)
      {
        if (WorkCancelledEvent != null)
        {
          WorkCancelledEvent();
        }
        return;
      }
      catch (Exception exc)
      {
        if (WorkFailedEvent != null)
        {
          WorkFailedEvent(exc.Message);
        }
        return;
      }

      if (WorkFinishedEvent != null)
      {
        WorkFinishedEvent();
      }
    }

    /// <summary>
    /// The root folder maps onto the target path itself. Its subfolders go through
    /// RecurseDirectory, relative to the source path less any trailing separator.
    /// </summary>
    private void MirrorOnlyContentOfTemplateFolder(string templateFolder)
    {
      UpdateUIInfoEventArgs eArgs;
      string[] newTrees;
      string[] files;
      string newTree;

      if (UpdateUIInfoEvent != null)
      {
        eArgs = new UpdateUIInfoEventArgs(dirsProcessed, templateFolder);
        UpdateUIInfoEvent(eArgs);
      }

      dirsProcessed++;
      dirToCreate = inData.TargetLocationPath;
      Directory.CreateDirectory(dirToCreate);

      if (inData.CopyFilesToo == true)
      {
        // first copy the files in this directory
        files = Directory.GetFiles(templateFolder);
        foreach (string file in files)
        {
          // File.Copy without overwrite throws if the file already exists at the target, and the
          // whole copy then fails.
          File.Copy(file, dirToCreate + Path.DirectorySeparatorChar + Path.GetFileName(file));
        }
      }

      // get an array of all the subdirs on this dir
      newTrees = Directory.GetDirectories(templateFolder);

      // for each tree recurse
      if (newTrees.Length > 0)
      {
        foreach (string tree in newTrees)
        {
          // newTree is only computed to skip entries with an empty relative part; RecurseDirectory
          // works out its own target path.
          newTree = tree.Substring(templateFolder.Length);
          // the dir name could be empty. eg. G:\ will truncate fully.
          if (newTree.Length > 0)
          {
            if (newTree[0] != '\\')
            {
              newTree = '\\' + newTree;
            }
            RecurseDirectory(tree);
          }
        }
      }

    }

    /// <summary>
    /// Depth-first copy. Each folder is created before its files and subfolders, and the progress
    /// count is taken before it is incremented, so the first report shows 0.
    /// </summary>
    private void RecurseDirectory(string currentDir)
    {
      UpdateUIInfoEventArgs eArgs;
      string[] newDirs;
      string[] files;

      if (UpdateUIInfoEvent != null)
      {
        eArgs = new UpdateUIInfoEventArgs(dirsProcessed, currentDir);
        UpdateUIInfoEvent(eArgs);
      }

      dirsProcessed++;
      // Appends the part of the source path after srcDirNameStartPosInFullPath to the target,
      // keeping the relative folder layout.
      dirToCreate = inData.TargetLocationPath + currentDir.Substring(srcDirNameStartPosInFullPath);

      Directory.CreateDirectory(dirToCreate);

      if (inData.CopyFilesToo == true)
      {
        // first copy the files in this directory
        files = Directory.GetFiles(currentDir);
        foreach (string file in files)
        {
          File.Copy(file, dirToCreate + Path.DirectorySeparatorChar + Path.GetFileName(file));
        }
      }

      // get an array of all the subdirs on this dir
      newDirs = Directory.GetDirectories(currentDir);

      // for each dir recurse
      if (newDirs.Length > 0)
      {
        foreach (string newDir in newDirs)
        {
          RecurseDirectory(newDir);
        }
      }

    }

    public class XCopyData
    {
      public string SrcDirFullPath
      {
        set;
        get;
      }

      public string TargetLocationPath
      {
        set;
        get;
      }
      public Boolean CopyOnlyContentsOfTemplateToTarget
      {
        set;
        get;
      }
      public Boolean CopyFilesToo
      {
        set;
        get;
      }

      public XCopyData(string srcDirFullPath, string targetLocationPath, Boolean copyOnlyContentsOfTemplateToTarget, Boolean copyFilesToo)
      {
        SrcDirFullPath = srcDirFullPath;
        TargetLocationPath = targetLocationPath;
        CopyOnlyContentsOfTemplateToTarget = copyOnlyContentsOfTemplateToTarget;
        CopyFilesToo = copyFilesToo;
      }
    }

    // delegate methods
    public delegate void UpdateUIInfoDelegate(UpdateUIInfoEventArgs eArgs);
    public delegate void WorkFinishedDelegate();
    public delegate void WorkFailedDelegate(string message);
    public delegate void WorkCancelledDelegate();

    public class UpdateUIInfoEventArgs : EventArgs
    {
      private int _dirsProcessed;
      private string _currentDir;

      public int DirsProcessed
      {
        set { _dirsProcessed = value; }
        get { return _dirsProcessed; }
      }
      public string CurrentDir
      {
        set { _currentDir = value; }
        get { return _currentDir; }
      }

      public UpdateUIInfoEventArgs(int dirsProcessed, string currentDir)
      {
        _dirsProcessed = dirsProcessed;
        _currentDir = currentDir;
      }

    }
  }
}
