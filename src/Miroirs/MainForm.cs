/*
 * Collects a template folder, a target folder and two options, then runs one XCopy mirror on a
 * background thread. A single XCopy is built in the constructor with four callbacks: progress,
 * finished, failed and cancelled. The callbacks run on the worker thread and post their work to
 * the UI thread with BeginInvoke. SetRunning swaps which of Start and Cancel is enabled, and the
 * three outcome callbacks all end in EndRun, which puts the status text up and re-enables Start.
 */
using System;
using System.Threading;
using System.Windows.Forms;
using CyvaLin.Helpers;

namespace Miroirs
{
  public partial class MainForm : Form
  {
    /// <summary>
    /// One instance is reused for every run and keeps the four callbacks bound in the constructor.
    /// </summary>
    private XCopy xCopy;
    /// <summary>
    /// Holds the thread of the current or most recent run; each Start replaces it, and Cancel
    /// aborts it.
    /// </summary>
    private Thread copyThread;

    public MainForm()
    {
      InitializeComponent();
      xCopy = new XCopy(UpdateUIInfo, WorkFinished, WorkFailed, WorkCancelled);
    }

    private void buttonBrowseTemplate_Click(object sender, EventArgs e)
    {
      BrowseInto(textBoxTemplate, "Select the template folder");
    }

    private void buttonBrowseTarget_Click(object sender, EventArgs e)
    {
      BrowseInto(textBoxTarget, "Select the target folder");
    }

    private void BrowseInto(TextBox textBox, string description)
    {
      string path = textBox.Text;
      // The current text goes in by ref, and the box is only overwritten when BrowseForFolder
      // returns true, so a false return leaves it unchanged.
      if (HelperMethods.BrowseForFolder(ref path, description))
      {
        textBox.Text = path;
      }
    }

    private void buttonStart_Click(object sender, EventArgs e)
    {
      // The options are read here on the UI thread, so edits made to the boxes during a run do not
      // reach the worker.
      XCopy.XCopyData data = new XCopy.XCopyData(textBoxTemplate.Text, textBoxTarget.Text,
        checkBoxOnlyContents.Checked, checkBoxCopyFiles.Checked);

      // One XCopy runs one copy at a time, so Start stays disabled until the run ends.
      SetRunning(true);
      labelStatus.Text = "Mirroring...";
      copyThread = new Thread(xCopy.StartCopy);
      // A background thread does not keep the process alive, so closing the form during a copy can
      // still exit.
      copyThread.IsBackground = true;
      // The data travels as the single object argument that the thread passes to StartCopy.
      copyThread.Start(data);
    }

    private void buttonCancel_Click(object sender, EventArgs e)
    {
      // XCopy catches the ThreadAbortException and raises WorkCancelledEvent.
      copyThread.Abort();
    }

    private void SetRunning(bool running)
    {
      buttonStart.Enabled = !running;
      buttonCancel.Enabled = running;
    }

    // The XCopy events are raised on the worker thread; each handler passes to the UI thread.
    private void UpdateUIInfo(XCopy.UpdateUIInfoEventArgs eArgs)
    {
      // BeginInvoke does not wait for the UI thread, so the worker is not held up for each label
      // update.
      BeginInvoke((MethodInvoker)delegate
      {
        labelStatus.Text = "Folders processed: " + eArgs.DirsProcessed + "  " + eArgs.CurrentDir;
      });
    }

    private void WorkFinished()
    {
      BeginInvoke((MethodInvoker)delegate { EndRun("Done: the mirror is complete"); });
    }

    private void WorkFailed(string message)
    {
      BeginInvoke((MethodInvoker)delegate { EndRun("Failed: " + message); });
    }

    private void WorkCancelled()
    {
      BeginInvoke((MethodInvoker)delegate { EndRun("Cancelled"); });
    }

    /// <summary>
    /// Runs on the UI thread only, because it is always reached through one of the BeginInvoke
    /// calls above.
    /// </summary>
    private void EndRun(string status)
    {
      labelStatus.Text = status;
      SetRunning(false);
    }
  }
}
