using System;

/// <summary>
/// The session's start time, captured once the clock check at load has passed. Until then it is
/// MinValue, and Start captures the current time if nothing has been captured yet.
/// </summary>
internal static class Clock
{
    private static DateTime now = DateTime.MinValue;

    public static void Start()
    {
        if (now == DateTime.MinValue)
        {
            now = DateTime.Now;
        }
    }

    public static void SetNow(DateTime value)
    {
        now = value;
    }

    public static DateTime GetNow()
    {
        return now;
    }
}
