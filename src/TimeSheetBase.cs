using System;
using System.Collections.Generic;

/// <summary>
/// One employee's month across several schedules: the entries of every schedule of that month
/// that lists the employee, day by day.
/// </summary>
internal class TimeSheetBase
{
    private ScheduleControl[] controls;

    private string label;

    private ushort year;

    private byte month;

    private DayRecord[] days;

    private string error;

    protected MonthCalendar CalendarHelper;

    public TimeSheetBase(ScheduleControl[] controls, string label, string details, ushort year, byte month)
    {
        this.controls = controls;
        this.label = label;
        this.year = year;
        this.month = month;
        CalendarHelper = new MonthCalendar(year, month);
        Load();
    }

    public TimeSheetBase(ScheduleControl[] controls, string label, CalendarData calendar, ushort year, byte month)
        : this(controls, label, string.Empty, year, month)
    {
    }

    /// <summary>
    /// Collects the employee's entries of the month from the schedules; false when a schedule
    /// cannot be read.
    /// </summary>
    public bool Load()
    {
        // The array always has one entry per day of the month. Every slot gets an empty DayRecord,
        // so GetDay and Select see a record even when controls is null or a schedule fails part
        // way.
        days = new DayRecord[DateTime.DaysInMonth(year, month)];
        for (int i = 0; i < days.Length; i++)
            days[i] = new DayRecord();
        // This is reset on each Load, so a successful reload clears an earlier failure.
        error = null;
        if (controls == null)
            return true;
        try
        {
            // source is the position in controls and is kept in every pair. Two schedules can then
            // add entries to the same day and stay apart.
            for (int source = 0; source < controls.Length; source++)
            {
                ScheduleControl control = controls[source];
                // Null slots and schedules of another year or month add nothing.
                if (control == null || control.GetCalendarYear() != year || control.GetCalendarMonth() != month)
                    continue;
                // A negative index means this schedule does not list the employee.
                int index = control.GetEmployeeIndex(label);
                if (index < 0)
                    continue;
                // day is a byte. days.Length is at most 31, so the loop cannot wrap.
                for (byte day = 1; day <= days.Length; day++)
                {
                    ScheduleEntry2 entry = control.GetEntry(index, day);
                    if (entry != null)
                        days[day - 1].Add(new EndpointPair(source, new Endpoint(entry, year, month)));
                }
            }
        }
        catch (Exception ex)
        {
            // Days filled before the failure keep their entries. jeOK and zachytenaKrajnaChyba
            // then report this message.
            error = ex.Message;
            return false;
        }
        return true;
    }

    public DayRecord GetDay(byte day)
    {
        // day is 1-based. Day 0 or a day past the month's end throws.
        return days[day - 1];
    }

    public DayRecord harmonogramPreMesiac(byte day)
    {
        return GetDay(day);
    }

    public Endpoint[] GetWorkEntries(byte day)
    {
        // These three filters split a day's entries. On-call entries go only to GetOtherEntries.
        // Other entries go to work when IsExempt is true and to leave otherwise.
        return Select(day, delegate (Endpoint e) { return e.IsExempt() && e.Detail.GetKind() != AbsenceKind.OnCall; });
    }

    public Endpoint[] GetLeaveEntries(byte day)
    {
        return Select(day, delegate (Endpoint e) { return !e.IsExempt() && e.Detail.GetKind() != AbsenceKind.OnCall; });
    }

    public Endpoint[] GetOtherEntries(byte day)
    {
        return Select(day, delegate (Endpoint e) { return e.Detail.GetKind() == AbsenceKind.OnCall; });
    }

    /// <summary>
    /// Whole hours of work in the month.
    /// </summary>
    public int GetScheduledHours()
    {
        // The cast truncates. For example, 37.75 hours gives 37.
        return (int)SumHours(GetWorkEntries);
    }

    /// <summary>
    /// Whole hours of absences in the month.
    /// </summary>
    public int GetLegacyHourCount()
    {
        return (int)SumHours(GetLeaveEntries);
    }

    public void spracuj()
    {
        Load();
    }

    public bool zistiStavCyklu()
    {
        return error == null;
    }

    public bool jeOK()
    {
        return error == null;
    }

    public string zachytenaKrajnaChyba()
    {
        return error;
    }

    private double SumHours(Func<byte, Endpoint[]> entries)
    {
        TimeSpan total = TimeSpan.Zero;
        for (byte day = 1; day <= days.Length; day++)
        {
            foreach (Endpoint entry in entries(day))
                total += entry.Duration;
        }
        return total.TotalHours;
    }

    private Endpoint[] Select(byte day, Predicate<Endpoint> match)
    {
        List<Endpoint> result = new List<Endpoint>();
        foreach (EndpointPair pair in days[day - 1].GetPairs())
        {
            if (match(pair.Entry))
                result.Add(pair.Entry);
        }
        return result.ToArray();
    }

    /// <summary>
    /// The month a time sheet covers.
    /// </summary>
    protected sealed class MonthCalendar
    {
        private ushort year;

        private byte month;

        public MonthCalendar(ushort year, byte month)
        {
            this.year = year;
            this.month = month;
        }

        public int GetDaysInMonth()
        {
            return DateTime.DaysInMonth(year, month);
        }

        public TimeSpan ApplyRate(double rate, TimeSpan duration)
        {
            // The product is truncated to whole ticks. For example, 8 hours at rate 1.5 gives 12
            // hours.
            return new TimeSpan((long)(duration.Ticks * rate));
        }
    }
}
