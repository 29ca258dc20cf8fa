using System;

/// <summary>
/// One row of the day-event list: which day, and whom or what it names.
/// </summary>
internal sealed class CalendarEntry
{
    public DateTime Date;

    public string Name;

    public CalendarEntry(DateTime date, string name)
    {
        Date = date;
        Name = name;
    }
}
