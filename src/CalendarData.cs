using System.Collections.Generic;

/// <summary>
/// The work plan of one code for one month: a Roster2 with the code, year and month it was loaded
/// for.
/// </summary>
internal class CalendarData : Roster2
{
    protected readonly string Code;
    protected readonly short Year;
    protected readonly short Month;

    public CalendarData(string code, short year, short month, long id, string title, ScheduleType schedule, string note, List<SlotGroup> entries)
        : base(id, title, schedule, note, entries)
    {
        Code = code;
        Year = year;
        Month = month;
    }

    public override object Clone()
    {
        Roster2 copy = (Roster2)base.Clone();
        return new CalendarData(Code, Year, Month, copy.Id, copy.GetTitle(), copy.Schedule, copy.GetNote(), copy.Entries);
    }
}
