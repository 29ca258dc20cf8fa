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

    protected Calendar cso;

    /// <summary>Entries, and work entries.</summary>
    protected byte csp;
    protected byte csq;

    /// <summary>Time of all entries, and of work entries.</summary>
    protected TimeSpan csr;
    protected TimeSpan css;

    /// <summary>The part on ordinary days (Calendar.ComputeWorkTime), of all entries and of work entries.</summary>
    protected TimeSpan cst;
    protected TimeSpan csu;

    /// <summary>The part on Saturdays, Sundays and holidays (Calendar.ComputeExtraTime), likewise.</summary>
    protected TimeSpan csv;
    protected TimeSpan csw;

    public Employee(string name, Calendar calendar, Assignment assignment)
    {
        this.name = name;
        this.cso = calendar;
        this.assignment = assignment;
        entries = new ScheduleEntry2[calendar.GetDayCount()];
    }

    public Employee(Employee other)
    {
        name = other.name;
        cso = other.cso;
        assignment = other.assignment;
        entries = new ScheduleEntry2[other.entries.Length];
        for (int i = 0; i < entries.Length; i++)
        {
            if (other.entries[i] != null)
                entries[i] = new ScheduleEntry2(other.entries[i]);
        }
        csp = other.csp;
        csq = other.csq;
        csr = other.csr;
        css = other.css;
        cst = other.cst;
        csu = other.csu;
        csv = other.csv;
        csw = other.csw;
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
        return entries[day - 1];
    }

    public ScheduleEntry2[] GetEntries()
    {
        return Array.FindAll(entries, delegate (ScheduleEntry2 e) { return e != null; });
    }

    public byte GetEntryCount()
    {
        return csp;
    }

    public byte GetWorkCount()
    {
        return csq;
    }

    public TimeSpan GetEntryTime()
    {
        return csr;
    }

    public TimeSpan GetWorkTime()
    {
        return css;
    }

    public TimeSpan GetOrdinaryTime()
    {
        return cst;
    }

    public TimeSpan GetOtherTime()
    {
        return csv;
    }

    public TimeSpan GetOtherWorkTime()
    {
        return csw;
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
        csp = csq = 0;
        csr = css = cst = csu = csv = csw = TimeSpan.Zero;
        return true;
    }

    /// <summary>
    /// Works all counters out again from the entries.
    /// </summary>
    public virtual void Refresh()
    {
        csp = csq = 0;
        csr = css = cst = csu = csv = csw = TimeSpan.Zero;
        for (int i = 0; i < entries.Length; i++)
        {
            if (entries[i] != null)
                Count(entries[i], (byte)(i + 1), 1);
        }
    }

    public virtual void RecalculatePrimaryTimes()
    {
        cst = csu = TimeSpan.Zero;
        for (int i = 0; i < entries.Length; i++)
        {
            ScheduleEntry2 entry = entries[i];
            if (entry == null)
                continue;
            TimeSpan part = cso.ComputeWorkTime(GetStart(entry, (byte)(i + 1)), entry.Duration);
            cst += part;
            if (entry.IsExempt())
                csu += part;
        }
    }

    public virtual void RecalculateSecondaryTimes()
    {
        csv = csw = TimeSpan.Zero;
        for (int i = 0; i < entries.Length; i++)
        {
            ScheduleEntry2 entry = entries[i];
            if (entry == null)
                continue;
            TimeSpan part = cso.ComputeExtraTime(GetStart(entry, (byte)(i + 1)), entry.Duration);
            csv += part;
            if (entry.IsExempt())
                csw += part;
        }
    }

    protected virtual bool IsEmpty()
    {
        return csp == 0;
    }

    public bool HasEntries()
    {
        return !IsEmpty();
    }

    private void Count(ScheduleEntry2 entry, byte day, int sign)
    {
        DateTime start = GetStart(entry, day);
        TimeSpan ordinary = cso.ComputeWorkTime(start, entry.Duration);
        TimeSpan other = cso.ComputeExtraTime(start, entry.Duration);
        csp = (byte)(csp + sign);
        csr += sign > 0 ? entry.Duration : -entry.Duration;
        cst += sign > 0 ? ordinary : -ordinary;
        csv += sign > 0 ? other : -other;
        if (entry.IsExempt())
        {
            csq = (byte)(csq + sign);
            css += sign > 0 ? entry.Duration : -entry.Duration;
            csu += sign > 0 ? ordinary : -ordinary;
            csw += sign > 0 ? other : -other;
        }
    }

    private DateTime GetStart(ScheduleEntry2 entry, byte day)
    {
        return cso.GetDate().AddDays(day - 1).Add(entry.Start);
    }
}
