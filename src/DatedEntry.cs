using System;

/// <summary>
/// One open month window kept for the next session: the schedule's name and the first day of its
/// month.
/// </summary>
internal sealed class DatedEntry
{
    private string name;
    private DateTime date;

    public DatedEntry(string name, DateTime date)
    {
        this.name = name;
        this.date = date;
    }

    public string GetName()
    {
        return name;
    }

    public DateTime GetDate()
    {
        return date;
    }
}
