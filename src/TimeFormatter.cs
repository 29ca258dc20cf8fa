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
}
