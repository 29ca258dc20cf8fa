using System;
using System.Collections.Generic;

/// <summary>
/// One day of a DutyCalendar: the paid shifts (and other kinds stored with them) and the on-call
/// duty, with their times.
/// </summary>
internal sealed class DutyDay
{
    private int year;

    private int month;

    private List<ScheduleEntry2> paid = new List<ScheduleEntry2>();

    private ScheduleEntry2 duty;

    private TimeSpan paidTime;

    private TimeSpan dutyTime;

    private TimeSpan extraTime;

    public DutyDay(int year, int month)
    {
        this.year = year;
        this.month = month;
    }

    public DutyDay(DutyDay other)
    {
        year = other.year;
        month = other.month;
        foreach (ScheduleEntry2 entry in other.paid)
            paid.Add(new ScheduleEntry2(entry));
        duty = other.duty == null ? null : new ScheduleEntry2(other.duty);
        paidTime = other.paidTime;
        dutyTime = other.dutyTime;
        extraTime = other.extraTime;
    }

    /// <summary>The time of the paid shifts.</summary>
    public TimeSpan GetPaidTime()
    {
        return paidTime;
    }

    /// <summary>The time of the on-call duty.</summary>
    public TimeSpan GetDutyTime()
    {
        return dutyTime;
    }

    /// <summary>The part of the paid shifts on Saturdays, Sundays and holidays.</summary>
    public TimeSpan GetExtraTime()
    {
        return extraTime;
    }

    /// <summary>
    /// Takes an entry: one on-call duty a day, and paid shifts that do not overlap each other.
    /// </summary>
    public bool Add(ScheduleEntry2 entry)
    {
        if (entry.Detail.GetKind() == AbsenceKind.OnCall)
        {
            if (duty != null)
                return false;
            duty = new ScheduleEntry2(entry);
        }
        else
        {
            foreach (ScheduleEntry2 other in paid)
            {
                if (entry.Start < other.End() && other.Start < entry.End())
                    return false;
            }
            paid.Add(new ScheduleEntry2(entry));
        }
        Recalculate();
        return true;
    }

    /// <summary>
    /// Removes the day's entry of the kind (the first paid one, or the duty).
    /// </summary>
    public bool Remove(AbsenceKind kind)
    {
        if (kind == AbsenceKind.OnCall)
        {
            if (duty == null)
                return false;
            duty = null;
        }
        else
        {
            int index = paid.FindIndex(delegate (ScheduleEntry2 e) { return e.Detail.GetKind() == kind; });
            if (index < 0)
                return false;
            paid.RemoveAt(index);
        }
        Recalculate();
        return true;
    }

    /// <summary>Has a paid duty.</summary>
    public bool HasPaidDuty()
    {
        return paid.Exists(delegate (ScheduleEntry2 e) { return e.Detail.GetKind() == AbsenceKind.DYZUR_PLATNY; });
    }

    /// <summary>Has an on-call duty.</summary>
    public bool HasDuty()
    {
        return duty != null;
    }

    /// <summary>The first shift of the day: a paid one, else the duty.</summary>
    public ScheduleEntry2 GetFirstShift()
    {
        return paid.Count > 0 ? paid[0] : duty;
    }

    public ScheduleEntry2[] GetPaidShifts()
    {
        return paid.ToArray();
    }

    public ScheduleEntry2 GetDuty()
    {
        return duty;
    }

    /// <summary>
    /// Works the day's times out again.
    /// </summary>
    public void Recalculate()
    {
        Calendar calendar = Calendar.Create((ushort)year, (byte)month);
        paidTime = TimeSpan.Zero;
        extraTime = TimeSpan.Zero;
        foreach (ScheduleEntry2 entry in paid)
        {
            paidTime += entry.Duration;
            extraTime += calendar.ComputeExtraTime(new DateTime(year, month, entry.Priority).Add(entry.Start), entry.Duration);
        }
        dutyTime = duty == null ? TimeSpan.Zero : duty.Duration;
    }
}
