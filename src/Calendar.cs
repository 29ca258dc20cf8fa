using System;
using System.Globalization;

/// <summary>
/// One month of the schedule: its days and their kinds (ordinary, Saturday or free day, Sunday or
/// holiday), the month's norm hours, and how much of a shift falls on each kind of time.
/// </summary>
public sealed class Calendar
{
    private DateTime date;

    private DayInfo[] days;

    private CommandItem period;

    private Calendar(DateTime date)
    {
        this.date = date;
        days = new DayInfo[DateTime.DaysInMonth(date.Year, date.Month)];
        for (int i = 0; i < days.Length; i++)
            days[i] = new DayInfo(DefaultState(date.AddDays(i)));
    }

    public static Calendar Create(ushort year, byte month)
    {
        return new Calendar(new DateTime(year, month, 1));
    }

    public static Calendar ForMonth(short year, byte month)
    {
        return Create((ushort)year, month);
    }

    public DateTime GetDate()
    {
        return date;
    }

    public DateTime GetMonthStart()
    {
        return date;
    }

    public int GetYear()
    {
        return date.Year;
    }

    public int GetWorkKindId()
    {
        return date.Year;
    }

    public byte GetMonth()
    {
        return (byte)date.Month;
    }

    public byte GetPeriodIndex()
    {
        return (byte)date.Month;
    }

    public int GetDayCount()
    {
        return days.Length;
    }

    public int GetDaysInMonth()
    {
        return days.Length;
    }

    public string GetKindName()
    {
        return CultureInfo.CurrentCulture.DateTimeFormat.GetMonthName(date.Month);
    }

    /// <summary>
    /// The month's full-time norm: eight hours for every ordinary day.
    /// </summary>
    public ushort GetWorkingHours()
    {
        int count = 0;
        foreach (DayInfo day in days)
        {
            if (day.State == PageState.Normal)
                count++;
        }
        return (ushort)(count * 8);
    }

    public ushort GetServiceHours()
    {
        return GetWorkingHours();
    }

    /// <summary>
    /// The day of the month (1-based) with its kind.
    /// </summary>
    public DayInfo[] GetDays()
    {
        return days;
    }

    public DayInfo GetWeekInfo(byte day)
    {
        return days[day - 1];
    }

    /// <summary>
    /// Marks the period's day with its kind; null gives every day back its kind by the week.
    /// </summary>
    public void SetPeriod(CommandItem value)
    {
        period = value;
        if (value == null)
        {
            for (int i = 0; i < days.Length; i++)
                days[i].State = DefaultState(date.AddDays(i));
            return;
        }
        if (value.Date.Year == date.Year && value.Date.Month == date.Month)
            days[value.Date.Day - 1].State = value.State;
    }

    public CommandItem GetPeriod()
    {
        return period;
    }

    /// <summary>
    /// Takes the day kinds of another calendar of the same month.
    /// </summary>
    public void SetCalendar(Calendar other)
    {
        for (int i = 0; i < days.Length && i < other.days.Length; i++)
            days[i].State = other.days[i].State;
    }

    /// <summary>
    /// The part of a shift that falls on ordinary days.
    /// </summary>
    public TimeSpan ComputeWorkTime(DateTime start, TimeSpan length)
    {
        return Sum(start, length, delegate (DateTime day) { return GetState(day) == PageState.Normal; });
    }

    /// <summary>
    /// The part of a shift that falls on Saturdays, Sundays, free days and holidays.
    /// </summary>
    public TimeSpan ComputeExtraTime(DateTime start, TimeSpan length)
    {
        return Sum(start, length, delegate (DateTime day) { return GetState(day) != PageState.Normal; });
    }

    public TimeSpan ComputeSaturdayTime(DateTime start, TimeSpan length)
    {
        return Sum(start, length, delegate (DateTime day) { return GetState(day) == PageState.Saturday; });
    }

    public TimeSpan ComputeSundayTime(DateTime start, TimeSpan length)
    {
        return Sum(start, length, delegate (DateTime day) { return day.DayOfWeek == DayOfWeek.Sunday; });
    }

    /// <summary>
    /// The part of a shift that falls on holidays other than Sundays.
    /// </summary>
    public TimeSpan ComputeHolidayTime(DateTime start, TimeSpan length)
    {
        return Sum(start, length, delegate (DateTime day) { return day.DayOfWeek != DayOfWeek.Sunday && GetState(day) == PageState.Sunday; });
    }

    /// <summary>
    /// The part of a shift that falls in the night window of the settings.
    /// </summary>
    public TimeSpan ComputeNightTime(DateTime start, TimeSpan length)
    {
        TimeSpan total = TimeSpan.Zero;
        DateRange2 shift = new DateRange2(start, start + length);
        for (DateTime day = start.Date.AddDays(-1); day < start + length; day = day.AddDays(1))
        {
            DateTime nightStart = day + SettingsStore.GetNightStart();
            DateRange2 common = TimeFormatter.Intersect(shift, new DateRange2(nightStart, nightStart + SettingsStore.GetNightLength()));
            if (common != null)
                total += common.GetEnd() - common.GetStart();
        }
        return total;
    }

    private PageState GetState(DateTime day)
    {
        if (day.Year == date.Year && day.Month == date.Month)
            return days[day.Day - 1].State;
        return DefaultState(day);
    }

    private static PageState DefaultState(DateTime day)
    {
        if (day.DayOfWeek == DayOfWeek.Sunday)
            return PageState.Sunday;
        if (day.DayOfWeek == DayOfWeek.Saturday)
            return PageState.Saturday;
        return PageState.Normal;
    }

    private static TimeSpan Sum(DateTime start, TimeSpan length, Predicate<DateTime> counts)
    {
        TimeSpan total = TimeSpan.Zero;
        DateTime end = start + length;
        for (DateTime from = start; from < end; from = from.Date.AddDays(1))
        {
            DateTime to = from.Date.AddDays(1) < end ? from.Date.AddDays(1) : end;
            if (counts(from.Date))
                total += to - from;
        }
        return total;
    }
}

/// <summary>
/// One day of a Calendar and its kind.
/// </summary>
public sealed class DayInfo
{
    public PageState State;

    public DayInfo(PageState state)
    {
        State = state;
    }
}

/// <summary>
/// A day marked on a Calendar with its kind and a label (Calendar.SetPeriod).
/// </summary>
public sealed class CommandItem
{
    public readonly DateTime Date;

    public readonly PageState State;

    public readonly string Name;

    public readonly bool Flag;

    public CommandItem(DateTime date, PageState state, string name, bool flag)
    {
        Date = date;
        State = state;
        Name = name;
        Flag = flag;
    }
}
