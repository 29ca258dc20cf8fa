using System;

/// <summary>
/// The month summary of one report of the Catalog (the owner's employee rangeStart) in the other
/// schedules, for the owner's month, the month after it or the month before it.
/// </summary>
internal sealed class MonthlyTimeBuilder : MonthlyTimeSummary
{
    public MonthlyTimeBuilder(int rangeStart, int rangeEnd, bool nextMonth, bool currentMonth, bool withOthers, string key)
        : base(withOthers ? Catalog.GetOthers(key) : Catalog.GetOthers(key), Catalog.zistiNazovEXE_SUBORU_Prikazového_Riadka(rangeStart), string.Empty,
               (ushort)GetMonth(key, nextMonth, currentMonth).Year, (byte)GetMonth(key, nextMonth, currentMonth).Month)
    {
    }

    private static DateTime GetMonth(string key, bool nextMonth, bool currentMonth)
    {
        ScheduleControl owner = Catalog.GetOwner(key);
        DateTime month = new DateTime(owner.GetCalendarYear(), owner.GetCalendarMonth(), 1);
        return currentMonth ? month : month.AddMonths(nextMonth ? 1 : -1);
    }
}
