using System;

/// <summary>
/// A day entry of some schedule together with the month it belongs to; Priority is its day.
/// </summary>
public sealed class Endpoint : ScheduleEntry2
{
    public readonly ushort Year;

    public readonly byte Month;

    public Endpoint(ScheduleEntry2 entry, ushort year, byte month)
        : base(entry)
    {
        Year = year;
        Month = month;
    }

    /// <summary>
    /// Absences without pay and trips do not count towards the month's time.
    /// </summary>
    public bool IsCounted()
    {
        return Duration.Ticks > 0 && Detail.GetKind() != AbsenceKind.NIEOBECNOŚĆ && Detail.GetKind() != AbsenceKind.WYLOT;
    }

    /// <summary>
    /// The share of the entry's time that counts as work: all of it for work, none for an absence.
    /// </summary>
    public double GetRate()
    {
        return IsExempt() ? 1.0 : 0.0;
    }
}

/// <summary>
/// An entry found in one of the schedules (by its index among them).
/// </summary>
public sealed class EndpointPair
{
    public readonly int Source;

    public readonly Endpoint Entry;

    public EndpointPair(int source, Endpoint entry)
    {
        Source = source;
        Entry = entry;
    }
}

/// <summary>
/// One day of one employee across schedules.
/// </summary>
public sealed class DayRecord
{
    private System.Collections.Generic.List<EndpointPair> pairs = new System.Collections.Generic.List<EndpointPair>();

    public DayRecord()
    {
    }

    public void Add(EndpointPair pair)
    {
        pairs.Add(pair);
    }

    public EndpointPair[] GetPairs()
    {
        return pairs.ToArray();
    }
}
