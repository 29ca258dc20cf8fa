using System;

/// <summary>
/// Month names for report titles, and the weekday of each day of one month.
/// </summary>
internal sealed class MonthNames
{
    public static readonly string[] Names = new string[]
    {
        "Styczeń", "Luty", "Marzec", "Kwiecień", "Maj", "Czerwiec",
        "Lipiec", "Sierpień", "Wrzesień", "Październik", "Listopad", "Grudzień"
    };

    private DateTime monthStart;

    public MonthNames(ushort year, byte month)
    {
        monthStart = new DateTime(year, month, 1);
    }

    /// <summary>
    /// The weekday of the given day of the month, 1 for Monday to 7 for Sunday.
    /// </summary>
    public int GetWeekday(int day)
    {
        DayOfWeek weekday = monthStart.AddDays(day - 1).DayOfWeek;
        return weekday == DayOfWeek.Sunday ? 7 : (int)weekday;
    }
}
