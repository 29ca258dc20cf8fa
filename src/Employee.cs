using System;

/// <summary>
/// One employee's month in a schedule: a shift or absence for each day, and the counters worked
/// out from them. The first counter of each pair takes every entry, the second only entries that
/// are work (ShiftSlot.IsExempt).
/// </summary>
public class Employee : ICloneable
{
    private string name;

    private Assignment assignment;

    private ScheduleEntry2[] entries;

    protected Calendar calendar;

    /// <summary>Entries, and work entries.</summary>
    protected byte entryCount;
    /// <summary>
    /// Counts are bytes. There is one entry per day of the calendar month, so each count fits.
    /// </summary>
    protected byte workCount;

    /// <summary>Time of all entries, and of work entries.</summary>
    protected TimeSpan entryTime;
    protected TimeSpan workTime;

    /// <summary>The part on ordinary days (Calendar.ComputeWorkTime), of all entries and of work entries.</summary>
    protected TimeSpan ordinaryTime;
    protected TimeSpan ordinaryWorkTime;

    /// <summary>The part on Saturdays, Sundays and holidays (Calendar.ComputeExtraTime), likewise.</summary>
    protected TimeSpan otherTime;
    protected TimeSpan otherWorkTime;

    public Employee(string name, Calendar calendar, Assignment assignment)
    {
        this.name = name;
        this.calendar = calendar;
        this.assignment = assignment;
        entries = new ScheduleEntry2[calendar.GetDayCount()];
    }

    public Employee(Employee other)
    {
        name = other.name;
        calendar = other.calendar;
        assignment = other.assignment;
        // Entries are rebuilt one by one so the two copies do not share entry objects. The
        // calendar and assignment are shared.
        entries = new ScheduleEntry2[other.entries.Length];
        for (int i = 0; i < entries.Length; i++)
        {
            if (other.entries[i] != null)
                entries[i] = new ScheduleEntry2(other.entries[i]);
        }
        entryCount = other.entryCount;
        workCount = other.workCount;
        entryTime = other.entryTime;
        workTime = other.workTime;
        ordinaryTime = other.ordinaryTime;
        ordinaryWorkTime = other.ordinaryWorkTime;
        otherTime = other.otherTime;
        otherWorkTime = other.otherWorkTime;
    }

    public virtual object Clone()
    {
        return new Employee(this);
    }

    public string GetName()
    {
        return name;
    }

    public Assignment GetAssignment()
    {
        return assignment;
    }

    public void SetAssignment(Assignment value)
    {
        assignment = value;
    }

    public ScheduleEntry2 GetEntry(byte day)
    {
        // Days run from 1 to the calendar's day count. Day 0 or a later day throws.
        return entries[day - 1];
    }

    public ScheduleEntry2[] GetEntries()
    {
        // Empty days are left out, so positions in the result do not match days.
        return Array.FindAll(entries, delegate (ScheduleEntry2 e) { return e != null; });
    }

    public byte GetEntryCount()
    {
        return entryCount;
    }

    public byte GetWorkCount()
    {
        return workCount;
    }

    public TimeSpan GetEntryTime()
    {
        return entryTime;
    }

    public TimeSpan GetWorkTime()
    {
        return workTime;
    }

    public TimeSpan GetOrdinaryTime()
    {
        return ordinaryTime;
    }

    public TimeSpan GetOtherTime()
    {
        return otherTime;
    }

    public TimeSpan GetOtherWorkTime()
    {
        return otherWorkTime;
    }

    /// <summary>
    /// Puts the entry on a free day; a day that already holds one is left as it is.
    /// </summary>
    public virtual bool AddShift(byte day, ScheduleEntry2 entry)
    {
        if (entries[day - 1] != null)
            return false;
        entries[day - 1] = new ScheduleEntry2(entry);
        Count(entries[day - 1], day, 1);
        return true;
    }

    public virtual bool RemoveShift(byte day)
    {
        ScheduleEntry2 entry = entries[day - 1];
        if (entry == null)
            return false;
        // Subtracts before the day is cleared and uses the same day, so the parts taken off match
        // those added while the calendar is unchanged.
        Count(entry, day, -1);
        entries[day - 1] = null;
        return true;
    }

    /// <summary>
    /// Empties the month.
    /// </summary>
    public virtual bool Reset()
    {
        Array.Clear(entries, 0, entries.Length);
        entryCount = workCount = 0;
        entryTime = workTime = ordinaryTime = ordinaryWorkTime = otherTime = otherWorkTime = TimeSpan.Zero;
        return true;
    }

    /// <summary>
    /// Works all counters out again from the entries.
    /// </summary>
    public virtual void Refresh()
    {
        // Counters are zeroed first; otherwise every entry would be counted twice.
        entryCount = workCount = 0;
        entryTime = workTime = ordinaryTime = ordinaryWorkTime = otherTime = otherWorkTime = TimeSpan.Zero;
        for (int i = 0; i < entries.Length; i++)
        {
            if (entries[i] != null)
                Count(entries[i], (byte)(i + 1), 1);
        }
    }

    /// <summary>
    /// Only the ordinary pair is rebuilt. Counts and the other times are left as they are.
    /// </summary>
    public virtual void RecalculatePrimaryTimes()
    {
        ordinaryTime = ordinaryWorkTime = TimeSpan.Zero;
        for (int i = 0; i < entries.Length; i++)
        {
            ScheduleEntry2 entry = entries[i];
            if (entry == null)
                continue;
            TimeSpan part = calendar.ComputeWorkTime(GetStart(entry, (byte)(i + 1)), entry.Duration);
            ordinaryTime += part;
            if (entry.IsExempt())
                ordinaryWorkTime += part;
        }
    }

    /// <summary>
    /// Only the other-time pair is rebuilt. Counts and ordinary times are left as they are.
    /// </summary>
    public virtual void RecalculateSecondaryTimes()
    {
        otherTime = otherWorkTime = TimeSpan.Zero;
        for (int i = 0; i < entries.Length; i++)
        {
            ScheduleEntry2 entry = entries[i];
            if (entry == null)
                continue;
            TimeSpan part = calendar.ComputeExtraTime(GetStart(entry, (byte)(i + 1)), entry.Duration);
            otherTime += part;
            if (entry.IsExempt())
                otherWorkTime += part;
        }
    }

    protected virtual bool IsEmpty()
    {
        return entryCount == 0;
    }

    public bool HasEntries()
    {
        return !IsEmpty();
    }

    /// <summary>
    /// sign is 1 to add an entry and -1 to take it off. For example, an 8 h entry split 6 h
    /// ordinary and 2 h other adds 8 h to entryTime, 6 h to ordinaryTime and 2 h to otherTime.
    /// </summary>
    private void Count(ScheduleEntry2 entry, byte day, int sign)
    {
        DateTime start = GetStart(entry, day);
        TimeSpan ordinary = calendar.ComputeWorkTime(start, entry.Duration);
        TimeSpan other = calendar.ComputeExtraTime(start, entry.Duration);
        entryCount = (byte)(entryCount + sign);
        entryTime += sign > 0 ? entry.Duration : -entry.Duration;
        ordinaryTime += sign > 0 ? ordinary : -ordinary;
        otherTime += sign > 0 ? other : -other;
        if (entry.IsExempt())
        {
            workCount = (byte)(workCount + sign);
            workTime += sign > 0 ? entry.Duration : -entry.Duration;
            ordinaryWorkTime += sign > 0 ? ordinary : -ordinary;
            otherWorkTime += sign > 0 ? other : -other;
        }
    }

    private DateTime GetStart(ScheduleEntry2 entry, byte day)
    {
        // The calendar's date plus day - 1 days plus the entry's start. Day 3 with a 22:00 start
        // is two days after GetDate(), at 22:00.
        return calendar.GetDate().AddDays(day - 1).Add(entry.Start);
    }
}
