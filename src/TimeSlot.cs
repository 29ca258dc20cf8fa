using System;

/// <summary>
/// One shift norm of a work plan, as stored in DANE_ZMIAN: shift number, start time of day,
/// length in minutes and the required head-count. Equality is by reference; Roster2 and SlotGroup
/// compare the fields themselves where they need value equality.
/// </summary>
internal class TimeSlot : ICloneable
{
    public readonly short Code;
    /// <summary>
    /// The start time of day (POCZ_PRACY).
    /// </summary>
    public readonly TimeSpan Duration;
    /// <summary>
    /// The length in minutes (CZAS_PRACY).
    /// </summary>
    public readonly int Count;
    public readonly short Level;

    public TimeSlot(short code, TimeSpan start, int minutes, short level)
    {
        Code = code;
        Duration = start;
        Count = minutes;
        Level = level;
    }

    public object Clone()
    {
        return new TimeSlot(Code, Duration, Count, Level);
    }

    public static int CompareByCode(TimeSlot x, TimeSlot y)
    {
        return x.Code.CompareTo(y.Code);
    }
}
