using System;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace CyvaLin.Helpers
{
  /// <summary>
  /// Pairs display text with an arbitrary payload. A ComboBox shows an item through ToString, which
  /// returns Text.
  /// </summary>
  public class ComboBoxItem
  {
    private string text;
    public string Text
    {
      get { return text; }
      set { text = value; }
    }
    private object tag;
    public object Tag
    {
      get { return tag; }
      set { tag = value; }
    }
    public ComboBoxItem(string text, object tag)
    {
      this.text = text;
      this.tag = tag;
    }
    public override string ToString()
    {
      return text;
    }
  }

  /// <summary>
  /// A combo item whose Tag is the EMonth value and whose text is the enum name.
  /// </summary>
  public class MonthData : ComboBoxItem
  {
    public enum EMonth
    {
      Januar = 1,
      Februar = 2,
      Marts = 3,
      April = 4,
      Maj = 5,
      Juni = 6,
      Juli = 7,
      August = 8,
      September = 9,
      Oktober = 10,
      November = 11,
      December = 12
    }

    public MonthData(EMonth tag)
      : base(tag.ToString(), tag)
    { }
    /// <summary>
    /// Convenience method to get the numeric value of the month.
    /// Don't forget that the Enum for monts starts at 1!
    /// </summary>
    /// <returns>Numeric value of the _selected_ month</returns>
    public int GetValue()
    {
      // Tag is set only from the constructor with an EMonth. If Tag is replaced with another type,
      // this cast throws.
      return Convert.ToInt32((EMonth)this.Tag);
    }
    /// <summary>
    /// Static convenience method to return the value from the MonthData enum.
    /// Don't forget that the Enum for monts starts at 1!
    /// </summary>
    /// <param name="month">An element from the MonthData enum.</param>
    /// <returns>The numeric value of the MonthData enum</returns>
    public static int GetValue(EMonth month)
    {
      return Convert.ToInt32(month);
    }

    /// <summary>
    /// Populates a ComboBox with MonthData items. 
    /// </summary>
    /// <param name="comboBox">The ComboBox that must be populated with MonthData items.</param>
    /// <param name="selectionValue">If null or -1, selects the first item. Otherwise, selects the item with a month matching the selectionValue. Please notice that this month value might not be the same as its index. For instance, index=0 corresponds to January which has a month value=1</param>
    public static void PopulateComboBox(ComboBox comboBox, int? selectionValue)
    {
      int selectedIndex = -1;
      int index;

      // Items are appended after any already in the box, so the returned index is only 0..11 for
      // an empty combo box.
      foreach (EMonth month in Enum.GetValues(typeof(EMonth)))
      {
        index = comboBox.Items.Add(new MonthData(month));
        // Comparing an int with a null int? is false, so a null selectionValue matches nothing.
        if (((MonthData)comboBox.Items[index]).GetValue() == selectionValue)
        {
          selectedIndex = index;
        }
      }

      if (selectionValue == null || selectionValue == -1)
      {
        // Selecting index 0 assumes the box holds at least one item, which the loop above ensures.
        comboBox.SelectedIndex = 0;
        return;
      }

      // A value outside 1..12 leaves selectedIndex at -1, which clears the selection.
      comboBox.SelectedIndex = selectedIndex;
    }



  }
  /// <summary>
  /// A very simple text logfile.
  /// </summary>
  public class SimpleLog
  {
    /// <summary>
    /// One process-wide buffer shared by all callers. There is no locking, so appends from several
    /// threads can interleave.
    /// </summary>
    static StringBuilder logText = new StringBuilder();

    public static StringBuilder LogText
    {
      get { return SimpleLog.logText; }
    }

    public static void ClearLog()
    {
      // Setting Length to 0 empties the buffer but keeps its capacity.
      logText.Length = 0;
    }

    #region Delegates
    // A (static) delegate methods for adding lines to a RichTextBox
    public static void RichTextBoxLogger(string message)
    {
      // No newline is added, so callers must include their own line breaks.
      logText.Append(message);
    }
    #endregion
  }

  public class ExceptionMessageBox
  {
    public static void Show(Exception e)
    {
      // Shows only one level of inner exception, not the full chain.
      string _message = e.Message + '\n';
      if (e.InnerException != null)
      {
        _message = _message + e.InnerException.Message;
      }
      MessageBox.Show(_message, "Exception", MessageBoxButtons.OK, MessageBoxIcon.Error);
    }

    public static void Show(string message, string caption, Exception e)
    {
      string _message = "";
      // message must not be null. An empty message drops the prefix and the blank line.
      if (message.Length > 0)
      {
        _message = message + ":\n\n";
      }
      _message = _message + e.Message + '\n';
      if (e.InnerException != null)
      {
        _message = _message + e.InnerException.Message;
      }
      MessageBox.Show(_message, caption, MessageBoxButtons.OK, MessageBoxIcon.Error);
    }
  }

  public class Stopwatch
  {
    private string description;
    /// <summary>
    /// DateTime.Now follows wall-clock changes, so the measured span can jump if the clock is
    /// adjusted.
    /// </summary>
    private DateTime dtStart; // store current time when stopwatch starts
    private DateTime dtStop; // stop time
    private TimeSpan ts; // stopwatch result

    public Stopwatch(string description)
    {
      this.description = description;
    }
    public void StartTiming()
    {
      dtStart = DateTime.Now;
    }
    public void StopTiming()
    {
      dtStop = DateTime.Now;
      ts = dtStop - dtStart;
    }
    public void DisplayResult()
    {
      MessageBox.Show(description + "\n\nElapsed time: " + ts.ToString(), "Stopwatch", MessageBoxButtons.OK, MessageBoxIcon.Information);
    }


  }

  /// <summary>
  /// <para>Temporarily changes cursor to a wait cursor. Wrap in a using statement</para>
  /// <para>using (new SmartCursor()) { ... }</para>
  /// <para>Sets cursor to standard arrow when disposed</para>
  /// </summary>
  public class SmartCursor : IDisposable
  {
    public SmartCursor()
    {
      // Sets the wait cursor for the whole application, not one form. Instances do not nest: the
      // first dispose restores the normal cursor for all of them.
      Application.UseWaitCursor = true;
    }
    void System.IDisposable.Dispose()
    {
      Application.UseWaitCursor = false;
    }
  }
}
