/*
 * Runs a loop of a profile dialog followed by a confirmation dialog and reports the confirmed
 * choice to subscribed handlers. Selections from one round are fed into the next ProfileDialog, so
 * leaving the confirmation with a result other than OK or Cancel reopens the profile step with the
 * previous values.
 */
using System;
using System.Threading;
using Grafik;

internal sealed class ScheduleRunner
{
  public delegate void ResultHandler(object sender, RecordEventArgs e);

  private ResultHandler resultHandler;
  private string selectedName;
  private string selectedId;
  private ScheduleType scheduleType;
  private long resultValue;
  private ScheduleOptions options;

  public ScheduleRunner(ScheduleType type)
  {
    scheduleType = type;
  }

  public void AddResultHandler(ResultHandler handler)
  {
    // Adds without a lock: the combined delegate is stored only if resultHandler still equals the
    // value read, otherwise the loop retries with the newer value.
    ResultHandler current = resultHandler;
    ResultHandler previous;
    do
    {
      previous = current;
      ResultHandler combined = (ResultHandler)Delegate.Combine(previous, handler);
      current = Interlocked.CompareExchange(ref resultHandler, combined, previous);
    }
    while (current != previous);
  }

  public void RemoveResultHandler(ResultHandler handler)
  {
    // Same retry loop as AddResultHandler; removing a handler that is not subscribed leaves the
    // list unchanged.
    ResultHandler current = resultHandler;
    ResultHandler previous;
    do
    {
      previous = current;
      ResultHandler reduced = (ResultHandler)Delegate.Remove(previous, handler);
      current = Interlocked.CompareExchange(ref resultHandler, reduced, previous);
    }
    while (current != previous);
  }

  /// <summary>Laufzeit-Start</summary>
  public void Run()
  {
    ProfileDialog profileDialog = null;
    ConfirmDialog confirmDialog = null;
    bool done = false;
    while (!done)
    {
      // An empty selectedName means no earlier round, so the dialog opens without preselected
      // values.
      if (string.IsNullOrEmpty(selectedName))
        profileDialog = new ProfileDialog(scheduleType);
      else
        profileDialog = new ProfileDialog(selectedName, selectedId, scheduleType, options);
      if (profileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
      {
        selectedName = profileDialog.GetName();
        selectedId = profileDialog.GetId();
        scheduleType = profileDialog.GetScheduleType();
        options = profileDialog.GetOptions();
        confirmDialog = new ConfirmDialog(selectedName, scheduleType, selectedId, options);
        // Any result besides OK and Cancel leaves done false and repeats the loop.
        if (confirmDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
        {
          done = true;
          // Handlers are raised only after a confirmed OK, with the value read from the
          // confirmation dialog.
          resultValue = confirmDialog.GetValue();
          if (resultHandler != null) // Event auflösen, wenn Ereignis zugeordnet
            resultHandler(this, new RecordEventArgs(selectedName, selectedId, scheduleType, resultValue));
        }
        else if (confirmDialog.DialogResult == System.Windows.Forms.DialogResult.Cancel) // Abbruch
          done = true;
      }
      else // Abbruch
        done = true;
    }
  }
}
