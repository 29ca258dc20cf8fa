/*
 * Carries one chosen CalendarEntry to handlers of a selection event.
 */
using System;
using System.Windows.Forms;

/// <summary>Event-Argumente "Eintrag ins Programm wählen"</summary>
internal sealed class ScheduleSelectionEventArgs : EventArgs
{
  public readonly CalendarEntry Item;

  public ScheduleSelectionEventArgs(CalendarEntry item)
  {
    Item = item;
  }
}
