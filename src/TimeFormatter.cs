using System;

/// <summary>
/// Formats time spans for the grids and reports.
/// </summary>
internal static class TimeFormatter
{
    /// <summary>
    /// Hours (whole days counted in) and minutes as "h:mm"; a negative span gets a leading "-".
    /// </summary>
    public static string Format(TimeSpan value)
    {
        TimeSpan abs = value.Duration();
        string text = ((int)abs.TotalHours).ToString() + ":" + abs.Minutes.ToString("00");
        return value.Ticks < 0 ? "-" + text : text;
    }

    /// <summary>
    /// As Format; a zero span gives an empty text when blankWhenZero is set.
    /// </summary>
    public static string Format(TimeSpan value, bool blankWhenZero)
    {
        return blankWhenZero && value.Ticks == 0 ? string.Empty : Format(value);
    }

    /// <summary>
    /// A total: always written, zero as "0:00".
    /// </summary>
    public static string FormatTotal(TimeSpan value)
    {
        return Format(value);
    }

    /// <summary>
    /// A cell's time: empty when zero, so the cell stays blank.
    /// </summary>
    public static string FormatDuration(TimeSpan value)
    {
        return Format(value, true);
    }

    /// <summary>
    /// The span in hours, with up to two decimals.
    /// </summary>
    public static string FormatAsHours(TimeSpan value)
    {
        return value.TotalHours.ToString("0.##");
    }

    /// <summary>
    /// The span in working days of eight hours, with up to two decimals.
    /// </summary>
    public static string FormatAsDays(TimeSpan value)
    {
        return (value.TotalHours / 8).ToString("0.##");
    }

    /// <summary>
    /// The number of calendar months from the month of one date to that of the other, both counted.
    /// </summary>
    public static int CountMonths(DateTime from, DateTime to)
    {
        return (to.Year - from.Year) * 12 + to.Month - from.Month + 1;
    }

    /// <summary>
    /// The common part of two periods, or null when they do not overlap.
    /// </summary>
    public static DateRange2 Intersect(DateRange2 first, DateRange2 second)
    {
        DateTime start = first.GetStart() > second.GetStart() ? first.GetStart() : second.GetStart();
        DateTime end = first.GetEnd() < second.GetEnd() ? first.GetEnd() : second.GetEnd();
        if (end <= start)
            return null;
        return new DateRange2(start, end);
    }

    /// <summary>
    /// The parts of the first period that the second does not cover (none, one or two).
    /// </summary>
    public static DateRange2[] Subtract(DateRange2 first, DateRange2 second)
    {
        DateRange2 common = Intersect(first, second);
        if (common == null)
            return new DateRange2[] { first };
        System.Collections.Generic.List<DateRange2> parts = new System.Collections.Generic.List<DateRange2>(2);
        if (first.GetStart() < common.GetStart())
            parts.Add(new DateRange2(first.GetStart(), common.GetStart()));
        if (common.GetEnd() < first.GetEnd())
            parts.Add(new DateRange2(common.GetEnd(), first.GetEnd()));
        return parts.ToArray();
    }

    /// <summary>
    /// The common part of two time windows of one day, or null when they do not overlap; windows
    /// that only touch (one ends when the other starts) do not overlap.
    /// </summary>
    public static TimeWindow GetOverlap(TimeWindow first, TimeWindow second)
    {
        TimeOfDay from = first.From > second.From ? first.From : second.From;
        TimeOfDay to = first.To < second.To ? first.To : second.To;
        if (!(from < to))
            return null;
        return new TimeWindow(from, to);
    }
}
