/*
 * Keeps an Employee's on-call shifts for one month next to the base work counters. AddShift sends
 * OnCall and DYZUR_PLATNY entries to a DutyCalendar that each DutyStatistics owns, sized to the
 * base calendar's month. Every other kind goes to the base Employee. DutyCalendar holds one
 * nullable DutyDay slot per day, indexed by day minus one, plus paid and unpaid duty counters that
 * its add and remove methods keep in step. For DYZUR_PLATNY shifts DutyStatistics also moves the
 * base counters and times through calendar.ComputeWorkTime and ComputeExtraTime. ShiftTotals
 * collects per-day totals for GetStatsForDay.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// Collects a count and a summed Duration for two groups of entries and is filled by
/// GetStatsForDay. Null entries are skipped, so each count matches the number of durations added.
/// </summary>
internal sealed class ShiftTotals
{
    private int paidCount;
    private int dutyCount;
    private TimeSpan paidTime;
    private TimeSpan dutyTime;

    public ShiftTotals()
    {
    }

    public int GetPaidCount()
    {
        return paidCount;
    }

    public int GetDutyCount()
    {
        return dutyCount;
    }

    public TimeSpan GetPaidTime()
    {
        return paidTime;
    }

    public TimeSpan GetDutyTime()
    {
        return dutyTime;
    }

    public void AddPaid(ScheduleEntry2 value)
    {
        if (value != null)
        {
            paidCount++;
            paidTime += value.Duration;
        }
    }

    public void AddDuty(ScheduleEntry2 value)
    {
        if (value != null)
        {
            dutyCount++;
            dutyTime += value.Duration;
        }
    }
}

/// <summary>
/// Employee whose month also holds on-call shifts in a DutyCalendar. Only DYZUR_PLATNY shifts also
/// feed the base counters entryCount to otherWorkTime.
/// </summary>
internal sealed class DutyStatistics : Employee
{
    private DutyCalendar dutyCalendar;

    public DutyStatistics(string name, Calendar calendar, Assignment assignment)
        : base(name, calendar, assignment)
    {
        // The duty calendar accepts days 1 to GetDaysInMonth() only, for year GetYear() and month GetMonth().
        dutyCalendar = new DutyCalendar((byte)calendar.GetDaysInMonth(), calendar.GetYear(), calendar.GetMonth());
    }

    public DutyStatistics(DutyStatistics c)
        : base(c)
    {
        // Deep copy through DutyCalendar's copy constructor, which also copies each DutyDay, so
        // duties added to or removed from a clone do not reach the source.
        dutyCalendar = new DutyCalendar(c.dutyCalendar);
    }

    public byte GetPaidDutyCount()
    {
        return dutyCalendar.GetPaidDutyCount();
    }

    public byte GetDutyCount()
    {
        return dutyCalendar.GetDutyCount();
    }

    public TimeSpan GetPaidDutyTime()
    {
        return dutyCalendar.GetPaidDutyTime();
    }

    public TimeSpan GetDutyTime()
    {
        return dutyCalendar.GetDutyTime();
    }

    public TimeSpan GetExtraDutyTime()
    {
        return dutyCalendar.GetExtraTime();
    }

    public override object Clone()
    {
        return new DutyStatistics(this);
    }

    /// <summary>
    /// After the base recomputes, the paid-duty ComputeWorkTime share is added to both ordinaryTime
    /// and ordinaryWorkTime. These are the same two fields RecordPaidShift raises for each such
    /// shift.
    /// </summary>
    public override void RecalculatePrimaryTimes()
    {
        base.RecalculatePrimaryTimes();

        // Only the first shift of each day is summed (dutyCalendar.GetShifts), and only
        // DYZUR_PLATNY entries with a positive Duration count.
        TimeSpan share = SumPaidDutyPrimaryTime();
        ordinaryTime += share;
        ordinaryWorkTime += share;
    }

    /// <summary>
    /// Likewise, the ComputeExtraTime share is added to otherTime and otherWorkTime after the base
    /// recomputes.
    /// </summary>
    public override void RecalculateSecondaryTimes()
    {
        base.RecalculateSecondaryTimes();

        TimeSpan share = SumPaidDutySecondaryTime();
        otherTime += share;
        otherWorkTime += share;
    }

    public override bool Reset()
    {
        // && short-circuits: if base.Reset returns false, the duty calendar is left as it was and
        // keeps its shifts. DutyCalendar.Reset itself always returns true.
        return base.Reset() && dutyCalendar.Reset();
    }

    public override void Refresh()
    {
        // Recalculates each non-null DutyDay only; base.Refresh is not invoked here.
        dutyCalendar.Refresh();
    }

    public override bool AddShift(byte day, ScheduleEntry2 entry)
    {
        // Both on-call kinds bypass the base. OnCall only lands in the duty calendar, while
        // DYZUR_PLATNY also updates the base counters inside RecordPaidShift.
        if (entry.Detail.GetKind() == AbsenceKind.OnCall || entry.Detail.GetKind() == AbsenceKind.DYZUR_PLATNY)
        {
            return RecordPaidShift(day, entry);
        }
        else
        {
            return base.AddShift(day, entry);
        }
    }

    public bool HasPaidDuty(byte day)
    {
        return dutyCalendar.IsPaidDuty(day);
    }

    public bool HasDuty(byte day)
    {
        return dutyCalendar.IsDuty(day);
    }

    public ScheduleEntry2 GetFirstShift(byte day)
    {
        return dutyCalendar.GetFirstShift(day);
    }

    public ScheduleEntry2[] GetPaidShifts(byte day)
    {
        return dutyCalendar.GetPaidShifts(day);
    }

    public ScheduleEntry2 GetDutyShift(byte day)
    {
        return dutyCalendar.GetDutyShift(day);
    }

    public ScheduleEntry2[] GetShifts()
    {
        return dutyCalendar.GetShifts();
    }

    public ScheduleEntry2[] GetAllPaidShifts()
    {
        return dutyCalendar.GetAllPaidShifts();
    }

    public ScheduleEntry2[] GetAllDutyShifts()
    {
        return dutyCalendar.GetAllDutyShifts();
    }

    public bool RecordPaidShift(byte day, ScheduleEntry2 entry)
    {
        // Counters move only after AddPaidShift accepts the entry, so a rejected add leaves every
        // total unchanged. A day outside 1 to the month's day count throws from inside the duty
        // calendar.
        if (dutyCalendar.AddPaidShift(day, entry))
        {
            if (entry.Detail.GetKind() == AbsenceKind.DYZUR_PLATNY)
            {
                // The day of month is entry.Priority and the hour and minute come from
                // entry.Start. For example, Priority 14 and Start 22:30 give the 14th of the
                // calendar's month at 22:30. new DateTime throws if Priority is not a valid day of
                // that month.
                DateTime rt = new DateTime(calendar.GetYear(), calendar.GetMonth(), entry.Priority, entry.Start.Hours, entry.Start.Minutes, 0);
                entryCount++;
                workCount++;
                entryTime = entryTime + entry.Duration;
                workTime = workTime + entry.Duration;
                ordinaryTime = ordinaryTime + calendar.ComputeWorkTime(rt, entry.Duration);
                ordinaryWorkTime = ordinaryWorkTime + calendar.ComputeWorkTime(rt, entry.Duration);
                otherTime = otherTime + calendar.ComputeExtraTime(rt, entry.Duration);
                otherWorkTime = otherWorkTime + calendar.ComputeExtraTime(rt, entry.Duration);
            }

            return true;
        }

        return false;
    }

    /// <summary>
    /// Mirror of RecordPaidShift. The calendar removes by kind, not by this entry, while the
    /// subtractions use this entry's Priority, Start and Duration. The caller must pass the same
    /// values that were recorded for the totals to return to their earlier values.
    /// </summary>
    public bool RemovePaidShift(byte day, ScheduleEntry2 entry)
    {
        if (dutyCalendar.RemoveShift(day, entry.Detail.GetKind()))
        {
            if (entry.Detail.GetKind() == AbsenceKind.DYZUR_PLATNY)
            {
                DateTime e = new DateTime(calendar.GetYear(), calendar.GetMonth(), entry.Priority, entry.Start.Hours, entry.Start.Minutes, 0);
                entryCount--;
                workCount--;
                entryTime = entryTime - entry.Duration;
                workTime = workTime - entry.Duration;
                ordinaryTime = ordinaryTime - calendar.ComputeWorkTime(e, entry.Duration);
                ordinaryWorkTime = ordinaryWorkTime - calendar.ComputeWorkTime(e, entry.Duration);
                otherTime = otherTime - calendar.ComputeExtraTime(e, entry.Duration);
                otherWorkTime = otherWorkTime - calendar.ComputeExtraTime(e, entry.Duration);
            }

            return true;
        }

        return false;
    }

    /// <summary>
    /// Matches entries whose Weight equals dni. The paid side scans GetShifts, which is the first
    /// shift of each day. The duty side scans each day's duty shift from GetAllDutyShifts.
    /// </summary>
    public ShiftTotals GetStatsForDay(int dni)
    {
        ShiftTotals r = new ShiftTotals();
        ScheduleEntry2[] rt = GetShifts();
        int i = rt.Length;
        for (int e = 0; e < i; e++)
        {
            if (rt[e].Weight == dni)
            {
                r.AddPaid(rt[e]);
            }
        }

        rt = GetAllDutyShifts();
        i = rt.Length;
        for (int e = 0; e < i; e++)
        {
            if (rt[e].Weight == dni)
            {
                r.AddDuty(rt[e]);
            }
        }

        return r;
    }

    /// <summary>
    /// Rebuilt from the stored shifts rather than from running totals. Null entries and zero or
    /// negative durations add nothing, and an empty month gives TimeSpan.Zero.
    /// </summary>
    private TimeSpan SumPaidDutyPrimaryTime()
    {
        ScheduleEntry2 entry;
        TimeSpan rt = new TimeSpan();
        ScheduleEntry2[] r = dutyCalendar.GetShifts();
        if (r != null && r.Length > 0)
        {
            for (int i = 0; i < r.Length; i++)
            {
                entry = r[i];
                if (entry != null && entry.Detail.GetKind() == AbsenceKind.DYZUR_PLATNY && entry.Duration.Ticks > 0)
                {
                    rt += calendar.ComputeWorkTime(new DateTime(calendar.GetYear(), calendar.GetMonth(), entry.Priority,
                                  entry.Start.Hours, entry.Start.Minutes, 0), entry.Duration);
                }
            }
        }
        return rt;
    }

    /// <summary>
    /// Same scan as SumPaidDutyPrimaryTime, but each date and duration goes through
    /// ComputeExtraTime.
    /// </summary>
    private TimeSpan SumPaidDutySecondaryTime()
    {
        ScheduleEntry2 entry;
        TimeSpan rt = new TimeSpan();
        ScheduleEntry2[] r = dutyCalendar.GetShifts();
        if (r != null && r.Length > 0)
        {
            for (int i = 0; i < r.Length; i++)
            {
                entry = r[i];
                if (entry != null && entry.Detail.GetKind() == AbsenceKind.DYZUR_PLATNY && entry.Duration.Ticks > 0)
                {
                    rt += calendar.ComputeExtraTime(new DateTime(calendar.GetYear(), calendar.GetMonth(), entry.Priority,
                                  entry.Start.Hours, entry.Start.Minutes, 0), entry.Duration);
                }
            }
        }
        return rt;
    }

    protected override bool IsEmpty()
    {
        // Empty only when the base reports empty and both duty counters are zero.
        if (base.IsEmpty() && dutyCalendar.GetDutyCount() == 0 && dutyCalendar.GetPaidDutyCount() == 0)
        {
            return true;
        }

        return false;
    }
}

/// <summary>
/// Stores duties for one month. days[d-1] holds day d's DutyDay, or null when nothing is recorded.
/// A slot is created by the first accepted add and cleared back to null once it holds neither a
/// paid nor an unpaid duty. The two counters track accepted adds of DYZUR_PLATNY and OnCall, less
/// successful removes.
/// </summary>
internal sealed class DutyCalendar : ICloneable
{
    private int year;
    private int month;
    private byte dayCount;
    private DutyDay[] days;

    private byte paidDutyCount;
    private byte dutyCount;

    private TimeSpan cachedPaidTime;
    private TimeSpan cachedDutyTime;
    private TimeSpan cachedExtraTime;

    public DutyCalendar(byte dayCount, int year, int month)
    {
        this.year = year;
        this.month = month;
        this.dayCount = dayCount;

        // The array length equals dayCount, so valid days 1 to dayCount map to indexes 0 to
        // dayCount-1.
        days = new DutyDay[(int)dayCount];
    }
    public DutyCalendar(DutyCalendar other)
    {
        year = other.year;
        month = other.month;

        paidDutyCount = other.paidDutyCount;
        dutyCount = other.dutyCount;

        cachedPaidTime = other.cachedPaidTime;
        cachedDutyTime = other.cachedDutyTime;
        cachedExtraTime = other.cachedExtraTime;

        dayCount = other.dayCount;
        // The length comes from the source array, so the copy keeps the same day range. Null days
        // stay null.
        int i = other.days.Length;
        days = new DutyDay[i];
        for (int e = 0; e < i; e++)
        {
            if (other.days[e] != null)
            {
                days[e] = new DutyDay(other.days[e]);
            }
        }
    }

    public byte GetPaidDutyCount()
    {
        return paidDutyCount;
    }

    public byte GetDutyCount()
    {
        return dutyCount;
    }

    public TimeSpan GetPaidDutyTime()
    {
        TimeSpan r = new TimeSpan();
        // Recomputed from every non-null day on each call.
        for (int i = 0; i < dayCount; i++)
        {
            DutyDay e = days[i];
            if (e != null)
            {
                r = r + e.GetPaidTime();
            }
        }

        return r;
    }

    public TimeSpan GetDutyTime()
    {
        TimeSpan r = new TimeSpan();
        for (int i = 0; i < dayCount; i++)
        {
            DutyDay e = days[i];
            if (e != null)
            {
                r = r + e.GetDutyTime();
            }
        }

        return r;
    }

    public TimeSpan GetExtraTime()
    {
        TimeSpan r = new TimeSpan();
        for (int i = 0; i < dayCount; i++)
        {
            DutyDay e = days[i];
            if (e != null)
            {
                r = r + e.GetExtraTime();
            }
        }

        return r;
    }

    public object Clone()
    {
        return new DutyCalendar(this);
    }

    public bool IsPaidDuty(byte day)
    {
        // A day outside 1 to dayCount throws. A valid day with no DutyDay answers false.
        if (!IsValidDay(day))
        {
            throw new Exception(StringResources.esp(563590762));
        }

        DutyDay r = days[day - 1];
        if (r == null)
        {
            return false;
        }

        return r.HasPaidDuty();
    }

    public bool IsDuty(byte day)
    {
        if (!IsValidDay(day))
        {
            throw new Exception(StringResources.esp(563591147));
        }

        DutyDay r = days[day - 1];
        if (r == null)
        {
            return false;
        }

        return r.HasDuty();
    }

    public ScheduleEntry2 GetFirstShift(byte day)
    {
        if (!IsValidDay(day))
        {
            throw new Exception(StringResources.esp(563590998));
        }

        DutyDay r = days[day - 1];
        if (r == null)
        {
            return null;
        }

        return r.GetFirstShift();
    }

    public ScheduleEntry2[] GetPaidShifts(byte day)
    {
        if (!IsValidDay(day))
        {
            throw new Exception(StringResources.esp(563589333));
        }

        DutyDay r = days[day - 1];
        if (r == null)
        {
            return null;
        }

        ScheduleEntry2[] rt = r.GetPaidShifts();
        // An empty array from the day becomes null, so callers need only a null check.
        if (rt == null || rt.Length == 0)
        {
            return null;
        }

        return rt;
    }

    public ScheduleEntry2 GetDutyShift(byte day)
    {
        if (!IsValidDay(day))
        {
            throw new Exception(StringResources.esp(563589214));
        }

        DutyDay r = days[day - 1];
        if (r == null)
        {
            return null;
        }

        return r.GetDuty();
    }

    public ScheduleEntry2[] GetShifts()
    {
        // At most one entry per day, in day order, with empty days skipped. The result is never
        // null but may be empty.
        List<ScheduleEntry2> r = new List<ScheduleEntry2>(dayCount);
        for (int i = 0; i < dayCount; i++)
        {
            ScheduleEntry2 entry = GetFirstShift((byte)(i + 1));
            if (entry != null)
            {
                r.Add(entry);
            }
        }

        return r.ToArray();
    }

    public ScheduleEntry2[] GetAllPaidShifts()
    {
        // dayCount*2 is only the starting capacity; the list grows if days hold more.
        List<ScheduleEntry2> r = new List<ScheduleEntry2>(dayCount * 2);
        for (int i = 0; i < dayCount; i++)
        {
            ScheduleEntry2[] rt = GetPaidShifts((byte)(i + 1));
            if (rt != null && rt.Length > 0)
            {
                r.AddRange(rt);
            }
        }

        return r.ToArray();
    }

    public ScheduleEntry2[] GetAllDutyShifts()
    {
        List<ScheduleEntry2> r = new List<ScheduleEntry2>(dayCount * 2);
        for (int i = 0; i < dayCount; i++)
        {
            ScheduleEntry2 entry = GetDutyShift((byte)(i + 1));
            if (entry != null)
            {
                r.Add(entry);
            }
        }

        return r.ToArray();
    }

    /// <summary>
    /// A new DutyDay is stored only if its first Add succeeds, so a rejected entry never leaves an
    /// empty slot behind. Only DYZUR_PLATNY and OnCall raise a counter; any other accepted kind is
    /// stored uncounted.
    /// </summary>
    public bool AddPaidShift(byte day, ScheduleEntry2 entry)
    {
        if (!IsValidDay(day))
        {
            throw new Exception(StringResources.esp(563589583));
        }

        DutyDay r = days[day - 1];
        if (r == null)
        {
            r = new DutyDay(year, month);
            if (r.Add(entry))
            {
                days[day - 1] = r;
                IncrementCount(entry.Detail.GetKind());
                return true;
            }
        }
        else if (r.Add(entry))
        {
            IncrementCount(entry.Detail.GetKind());
            return true;
        }

        return false;
    }

    public bool RemoveShift(byte day, AbsenceKind kind)
    {
        if (!IsValidDay(day))
        {
            throw new Exception(StringResources.esp(563589466));
        }

        DutyDay r = days[day - 1];
        if (r == null)
        {
            // A day with nothing recorded has nothing to remove.
            return false;
        }

        // Removal needs that kind to be present on the day. A kind other than DYZUR_PLATNY or
        // OnCall falls through to false.
        if (kind == AbsenceKind.DYZUR_PLATNY)
        {
            if (r.HasPaidDuty())
            {
                if (r.Remove(kind))
                {
                    paidDutyCount--;
                    // Once the day holds neither kind, the slot goes back to null, the same as a
                    // day that was never added to.
                    if (!r.HasPaidDuty() && !r.HasDuty())
                    {
                        days[day - 1] = null;
                    }

                    return true;
                }

                return false;
            }
        }
        else if (kind == AbsenceKind.OnCall)
        {
            if (r.HasDuty())
            {
                if (r.Remove(kind))
                {
                    dutyCount--;
                    if (!r.HasPaidDuty() && !r.HasDuty())
                    {
                        days[day - 1] = null;
                    }

                    return true;
                }

                return false;
            }
        }

        //nie usunięto
        return false;
    }

    /// <summary>
    /// The array length and dayCount stay, so the calendar keeps its month and day range.
    /// </summary>
    public bool Reset()
    {
        for (int i = 0; i < days.Length; i++)
        {
            days[i] = null;
        }
        paidDutyCount = 0;
        dutyCount = 0;
        cachedPaidTime = new TimeSpan();
        cachedDutyTime = new TimeSpan();
        cachedExtraTime = new TimeSpan();
        return true;
    }

    public void Refresh()
    {
        for (int i = 0; i < dayCount; i++)
        {
            DutyDay r = days[i];
            if (r != null)
            {
                r.Recalculate();
            }
        }
    }

    /// <summary>
    /// Kinds other than these two change no counter.
    /// </summary>
    private void IncrementCount(AbsenceKind kind)
    {
        if (kind == AbsenceKind.DYZUR_PLATNY)
        {
            paidDutyCount++;
        }
        else if (kind == AbsenceKind.OnCall)
        {
            dutyCount++;
        }
    }

    private bool IsValidDay(byte day)
    {
        // With dayCount 31, days 1 to 31 pass, while 0 and 32 fail.
        if (day == 0 || day > dayCount)
        {
            return false;
        }

        return true;
    }
}
