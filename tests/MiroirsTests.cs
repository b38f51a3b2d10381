/*
 * Runs XCopy directly, and through MainForm, against a template tree that the constructor builds
 * in a random temp folder. The four callbacks append strings to one events list: "count path" for
 * progress, then "finished", "failed: message" or "cancelled". Run calls StartCopy on the test
 * thread, so every event is in the list when it returns. The abort test uses a real thread
 * instead. The form test pumps messages, because the form's outcome handlers arrive through
 * BeginInvoke.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Miroirs;
using Xunit;

namespace Tests
{
  public class MiroirsTests : IDisposable
  {
    /// <summary>
    /// Template and target both live under this folder, so a single recursive delete in Dispose
    /// removes everything.
    /// </summary>
    private readonly string root = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
    private readonly string template;
    private readonly string target;
    /// <summary>
    /// All four callbacks share this list, so its order is the order in which the calls happened.
    /// </summary>
    private readonly List<string> events = new List<string>();

    // Template tree: Tpl/f.txt, Tpl/A/g.txt, Tpl/A/B, Tpl/C
    public MiroirsTests()
    {
      template = Path.Combine(root, "Tpl");
      target = Path.Combine(root, "out");
      Directory.CreateDirectory(Path.Combine(template, "A", "B"));
      Directory.CreateDirectory(Path.Combine(template, "C"));
      File.WriteAllText(Path.Combine(template, "f.txt"), "f");
      File.WriteAllText(Path.Combine(template, "A", "g.txt"), "g");
    }

    public void Dispose()
    {
      Directory.Delete(root, true);
    }

    private XCopy NewXCopy(XCopy.UpdateUIInfoDelegate progress)
    {
      return new XCopy(progress, () => events.Add("finished"), message => events.Add("failed: " + message),
        () => events.Add("cancelled"));
    }

    private void Run(string source, bool onlyContents, bool filesToo)
    {
      NewXCopy(e => events.Add(e.DirsProcessed + " " + e.CurrentDir))
        .StartCopy(new XCopy.XCopyData(source, target, onlyContents, filesToo));
    }

    private bool Exists(params string[] parts)
    {
      // Parts are taken relative to the target, and either a folder or a file counts as existing.
      string path = Path.Combine(target, Path.Combine(parts));
      return Directory.Exists(path) || File.Exists(path);
    }

    [Fact]
    public void MirrorKeepsTemplateNameAndLeavesFilesOut()
    {
      Run(template, false, false);

      Assert.True(Exists("Tpl", "A", "B"));
      Assert.True(Exists("Tpl", "C"));
      Assert.False(Exists("Tpl", "f.txt"));
      Assert.False(Exists("Tpl", "A", "g.txt"));
      // With onlyContents false, the template itself is recreated as Tpl. Each folder is reported
      // with the count of folders processed before it: 0 for the template, then A, A/B and C in
      // depth-first order. Finished comes last and only once.
      Assert.Equal(new[] { "0 " + template, "1 " + Path.Combine(template, "A"), "2 " + Path.Combine(template, "A", "B"),
        "3 " + Path.Combine(template, "C"), "finished" }, events);
    }

    [Fact]
    public void MirrorOnlyContentsOfTemplate()
    {
      // In contents-only mode, A and C land directly in the target and no Tpl folder is made.
      Run(template, true, false);

      Assert.True(Exists("A", "B"));
      Assert.True(Exists("C"));
      Assert.False(Exists("Tpl"));
      Assert.False(Exists("f.txt"));
      Assert.Equal("finished", events[events.Count - 1]);

      // a source ending in a separator, as a drive root does, still mirrors inside the target
      Directory.Delete(target, true);
      Run(template + Path.DirectorySeparatorChar, true, false);
      Assert.True(Exists("A", "B"));
      Assert.True(Exists("C"));
    }

    [Fact]
    public void MirrorCopiesFilesTooInBothModes()
    {
      Run(template, false, true);
      // Files are copied with their contents whenever filesToo is set.
      Assert.Equal("f", File.ReadAllText(Path.Combine(target, "Tpl", "f.txt")));
      Assert.True(Exists("Tpl", "A", "g.txt"));

      // The target is removed between runs, because an existing file makes a run fail, as the next
      // test shows.
      Directory.Delete(target, true);
      Run(template, true, true);
      Assert.Equal("f", File.ReadAllText(Path.Combine(target, "f.txt")));
      Assert.True(Exists("A", "g.txt"));
    }

    [Fact]
    public void MissingParametersAndExistingFileFail()
    {
      // An empty source fails at once, with no progress events and no finished event.
      Run("", false, false);
      Assert.Equal(new[] { "failed: Missing parameters" }, events);

      Directory.CreateDirectory(target);
      // A file already at a destination path makes the run end in a failure whose message names
      // that file.
      File.WriteAllText(Path.Combine(target, "f.txt"), "old");
      events.Clear();
      Run(template, true, true);
      Assert.Contains("f.txt", events[events.Count - 1]);
      Assert.StartsWith("failed: ", events[events.Count - 1]);
      Assert.DoesNotContain("finished", events);
    }

    [Fact]
    public void AbortedThreadReportsCancelled()
    {
      ManualResetEvent inHandler = new ManualResetEvent(false);
      // The progress handler signals and then blocks for good, so the worker is parked in its
      // first callback when aborted. That is why no progress entry is recorded.
      XCopy xCopy = NewXCopy(e => { inHandler.Set(); Thread.Sleep(Timeout.Infinite); });
      Thread thread = new Thread(xCopy.StartCopy);
      thread.Start(new XCopy.XCopyData(template, target, false, false));

      // The ten-second limits stop the test from hanging if the handler is never reached or the
      // thread never ends.
      Assert.True(inHandler.WaitOne(10000));
      thread.Abort();
      Assert.True(thread.Join(10000));
      Assert.Equal(new[] { "cancelled" }, events);
    }

    [Fact]
    public void MainFormMirrorsAndReportsFailure()
    {
      using (MainForm form = new MainForm())
      {
        form.Show();
        // Controls are found by the Name values given in the designer; they are all direct
        // children of the form.
        Control status = form.Controls["labelStatus"];
        Button start = (Button)form.Controls["buttonStart"];
        Button cancel = (Button)form.Controls["buttonCancel"];
        form.Controls["textBoxTemplate"].Text = template;
        form.Controls["textBoxTarget"].Text = target;
        ((CheckBox)form.Controls["checkBoxCopyFiles"]).Checked = true;

        // PerformClick runs the handler synchronously, so the buttons have already swapped while
        // the copy runs on its own thread.
        start.PerformClick();
        Assert.False(start.Enabled);
        Assert.True(cancel.Enabled);
        // The outcome handler only runs when messages are pumped, and Start being enabled again
        // shows that EndRun has run.
        PumpUntil(() => start.Enabled);
        Assert.StartsWith("Done", status.Text);
        Assert.False(cancel.Enabled);
        Assert.True(Exists("Tpl", "A", "g.txt"));
        Assert.True(Exists("Tpl", "C"));

        // The same form and XCopy are used again, and an empty template comes back as the failure
        // text.
        form.Controls["textBoxTemplate"].Text = "";
        start.PerformClick();
        PumpUntil(() => start.Enabled);
        Assert.Equal("Failed: Missing parameters", status.Text);
      }
    }

    private static void PumpUntil(Func<bool> condition)
    {
      // After ten seconds the loop gives up, so a stuck run fails the next assertion instead of
      // hanging the test.
      DateTime end = DateTime.Now.AddSeconds(10);
      while (!condition() && DateTime.Now < end)
      {
        Application.DoEvents();
        Thread.Sleep(10);
      }
    }
  }
}
