using System;

/// <summary>
/// The other open schedules as seen from one schedule (the owner): an employee's entries in them
/// on the day before, the day itself and the day after, to refuse a shift that collides with one
/// there, and the employee's month totals across them.
/// </summary>
internal class TableSourceBase
{
    protected ScheduleControl[] others;

    protected ScheduleControl owner;

    private bool completed = true;

    private string errorMessage;

    public TableSourceBase(ScheduleControl[] others, ScheduleControl owner)
    {
        this.others = others ?? new ScheduleControl[0];
        this.owner = owner;
        Catalog.Register(owner, this.others);
    }

    public bool IsValid()
    {
        return completed;
    }

    /// <summary>
    /// True when every other schedule can be read for each of the owner's employees.
    /// </summary>
    public bool Prepare()
    {
        for (int i = 0; i < owner.GetEmployeeCount() && completed; i++)
        {
            TimeSheetBase sheet = new TimeSheetBase(others, owner.GetEmployeeName(i), string.Empty, (ushort)owner.GetCalendarYear(), (byte)owner.GetCalendarMonth());
            if (!sheet.jeOK())
            {
                SetErrorMessage(sheet.zachytenaKrajnaChyba());
                SetCompleted(false);
            }
        }
        return completed;
    }

    public string GetDescription()
    {
        return errorMessage;
    }

    protected void SetCompleted(bool value)
    {
        completed = value;
    }

    protected void SetErrorMessage(string value)
    {
        errorMessage = value;
    }

    /// <summary>The date lies in the owner's month.</summary>
    protected bool jeDen(DateTime date)
    {
        return IsMonth(date, 0);
    }

    /// <summary>The date lies in the month after the owner's.</summary>
    protected bool jeZajtrajsi(DateTime date)
    {
        return IsMonth(date, 1);
    }

    /// <summary>The date lies in the month before the owner's.</summary>
    protected bool jeVcerajsi(DateTime date)
    {
        return IsMonth(date, -1);
    }

    public virtual TimeSpan GetPrimaryStart(int index)
    {
        return GetSummary(index).GetLeaveTotal();
    }

    public virtual void SetPrimaryValue(int index, Endpoint entry)
    {
        GetSummary(index).AddEntry(entry);
    }

    public virtual TimeSpan GetPrimaryEnd(int index)
    {
        return GetSummary(index).GetWeightedTotal();
    }

    public virtual TimeSpan GetPrimaryOffset(int index)
    {
        return GetSummary(index).GetOtherTotal();
    }

    public virtual TimeSpan GetPrimaryDuration(int index)
    {
        return GetSummary(index).ComputeMonthTotal();
    }

    public virtual TimeSpan GetPrimaryHours(int index)
    {
        return new TimeSpan(GetSummary(index).GetScheduledHours(), 0, 0);
    }

    public virtual TimeSpan GetLegacyHours(int index)
    {
        return new TimeSpan(GetSummary(index).GetLegacyHourCount(), 0, 0);
    }

    /// <summary>
    /// The owner's employee (by index) in the other schedules on the day before, the day and the
    /// day after.
    /// </summary>
    protected virtual void LoadWindow(ref DayRecord previous, ref DayRecord today, ref DayRecord next, int reportType, DateTime date)
    {
        previous = GetSchedule(reportType, date.AddDays(-1)) ?? new DayRecord();
        today = GetSchedule(reportType, date) ?? new DayRecord();
        next = GetSchedule(reportType, date.AddDays(1)) ?? new DayRecord();
    }

    protected virtual void ReloadWindow(ref DayRecord previous, ref DayRecord today, ref DayRecord next, int reportType, DateTime date)
    {
        LoadWindow(ref previous, ref today, ref next, reportType, date);
    }

    public virtual DayRecord GetSchedule(int reportType, DateTime date)
    {
        TimeSheetBase sheet = new TimeSheetBase(others, owner.GetEmployeeName(reportType), string.Empty, (ushort)date.Year, (byte)date.Month);
        return sheet.GetDay((byte)date.Day);
    }

    /// <summary>
    /// A source whose entries were read with an error refuses.
    /// </summary>
    protected virtual bool CheckSource(LookupResult result, string source)
    {
        return result == null && source != null;
    }

    /// <summary>
    /// The entry that ends last.
    /// </summary>
    public Endpoint FindLatest(EndpointPair[] pairs)
    {
        Endpoint latest = null;
        foreach (EndpointPair pair in pairs)
        {
            if (latest == null || GetEnd(pair.Entry) > GetEnd(latest))
                latest = pair.Entry;
        }
        return latest;
    }

    /// <summary>
    /// False, with the reason in info, when the owner's employee has an entry in another schedule
    /// that overlaps the new one, or a whole-day entry on the same day.
    /// </summary>
    public bool CanAdd(int index, byte day, byte code, TimeSpan start, TimeSpan length, Recurrence kind, out LookupResult info)
    {
        info = null;
        DateTime date = new DateTime(owner.GetCalendarYear(), owner.GetCalendarMonth(), day);
        DateTime from = date + start;
        DateTime to = from + length;
        DayRecord previous = null, today = null, next = null;
        LoadWindow(ref previous, ref today, ref next, index, date);
        foreach (DayRecord record in new DayRecord[] { previous, today, next })
        {
            foreach (EndpointPair pair in record.GetPairs())
            {
                Endpoint entry = pair.Entry;
                DateTime entryDay = new DateTime(entry.Year, entry.Month, entry.Priority);
                DateTime entryFrom = entryDay + entry.Start;
                DateTime entryTo = entryFrom + entry.Duration;
                bool sameDay = entryDay == date;
                bool wholeDay = length.Ticks == 0 || entry.Duration.Ticks == 0;
                if ((sameDay && wholeDay) || (!wholeDay && entryFrom < to && from < entryTo))
                {
                    info = new LookupResult(null, String.Format("{0}: {1} {2:d}", others[pair.Source], owner.GetEmployeeName(index), entryDay));
                    return false;
                }
            }
        }
        return true;
    }

    private MonthlyTimeSummary GetSummary(int index)
    {
        return new MonthlyTimeSummary(others, owner.GetEmployeeName(index), string.Empty, (ushort)owner.GetCalendarYear(), (byte)owner.GetCalendarMonth());
    }

    private bool IsMonth(DateTime date, int offset)
    {
        DateTime month = new DateTime(owner.GetCalendarYear(), owner.GetCalendarMonth(), 1).AddMonths(offset);
        return date.Year == month.Year && date.Month == month.Month;
    }

    private static DateTime GetEnd(Endpoint entry)
    {
        return new DateTime(entry.Year, entry.Month, entry.Priority).Add(entry.End());
    }
}
