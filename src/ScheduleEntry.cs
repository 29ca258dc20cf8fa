using System;

/// <summary>
/// The definition of one shift, a row of DANE_ZMIAN: its id, shift number (slot 1 to 24), start,
/// length in minutes and head-count.
/// </summary>
internal sealed class ScheduleEntry
{
    public readonly long Id;
    public readonly short Number;
    public readonly TimeSpan Start;
    public readonly int Minutes;
    public readonly short Count;

    public ScheduleEntry(long idZmiany, short nrZmiany, TimeSpan poczPracy, int czasPracy, short ilePrac)
    {
        Id = idZmiany;
        Number = nrZmiany;
        Start = poczPracy;
        Minutes = czasPracy;
        Count = ilePrac;
    }

    /// <summary>
    /// The text of the shift in the slot lists: start and end of day, past midnight wrapping, and
    /// the head-count, e.g. "22:00-06:00 (2)".
    /// </summary>
    public string RangeText()
    {
        TimeSpan end = Start + TimeSpan.FromMinutes(Minutes);
        return string.Format("{0:00}:{1:00}-{2:00}:{3:00} ({4})", Start.Hours, Start.Minutes, end.Hours, end.Minutes, Count);
    }
}
