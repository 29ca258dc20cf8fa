using System;
using System.Collections.Generic;

/// <summary>
/// The employees of one schedule month and their day entries.
/// </summary>
public class Roster
{
    private List<Employee> employees;

    public Roster()
    {
        employees = new List<Employee>();
    }

    /// <summary>
    /// A deep copy: later edits of either roster leave the other as it is.
    /// </summary>
    public Roster(Roster other)
    {
        employees = new List<Employee>(other.employees.Count);
        foreach (Employee employee in other.employees)
            employees.Add((Employee)employee.Clone());
    }

    public int GetCount()
    {
        return employees.Count;
    }

    public bool HasEmployees()
    {
        return employees.Count > 0;
    }

    public string[] GetNames()
    {
        return employees.ConvertAll(delegate (Employee e) { return e.GetName(); }).ToArray();
    }

    public string GetName(int index)
    {
        return employees[index].GetName();
    }

    /// <summary>
    /// The index of the named employee, or -1.
    /// </summary>
    public int IndexOf(string name)
    {
        return employees.FindIndex(delegate (Employee e) { return e.GetName() == name; });
    }

    public int GetIndex(string name)
    {
        return IndexOf(name);
    }

    public bool Contains(string name)
    {
        return IndexOf(name) >= 0;
    }

    public void Add(Employee employee)
    {
        employees.Add(employee);
    }

    public void RemoveAt(int index)
    {
        employees.RemoveAt(index);
    }

    public Employee GetEmployee(int index)
    {
        return employees[index];
    }

    public Assignment GetAssignment(int index)
    {
        return employees[index].GetAssignment();
    }

    public void SetAssignment(int index, Assignment value)
    {
        employees[index].SetAssignment(value);
    }

    public ScheduleEntry2 GetEntry(int index, int day)
    {
        return employees[index].GetEntry((byte)day);
    }

    public ScheduleEntry2[] GetShifts(int index)
    {
        return employees[index].GetEntries();
    }

    /// <summary>
    /// Puts an entry on a free day of the employee.
    /// </summary>
    public bool SetEntry(int index, byte day, ScheduleEntry2 entry)
    {
        return employees[index].AddShift(day, entry);
    }

    public void AddEntry(int index, byte day, ScheduleEntry2 entry)
    {
        employees[index].AddShift(day, entry);
    }

    /// <summary>
    /// Puts the entry on the day in place of whatever it held; a duty replaces only the day's duty
    /// of its kind, as DutyStatistics keeps duties apart from the day's shift.
    /// </summary>
    public bool ReplaceEntry(int index, byte day, ScheduleEntry2 entry)
    {
        DutyStatistics duties = employees[index] as DutyStatistics;
        AbsenceKind kind = entry.Detail.GetKind();
        if (duties != null && (kind == AbsenceKind.OnCall || kind == AbsenceKind.DYZUR_PLATNY))
        {
            ScheduleEntry2 duty = kind == AbsenceKind.OnCall ? duties.GetDutyShift(day) : duties.GetPaidShifts(day)?[0];
            if (duty != null)
                duties.RemovePaidShift(day, duty);
        }
        else
            employees[index].RemoveShift(day);
        return employees[index].AddShift(day, entry);
    }

    public void ForceEntry(int index, byte day, ScheduleEntry2 entry)
    {
        ReplaceEntry(index, day, entry);
    }

    public bool ClearDay(int index, byte day)
    {
        return employees[index].RemoveShift(day);
    }

    public bool ClearEmployee(int index)
    {
        if (!employees[index].HasEntries())
            return false;
        return employees[index].Reset();
    }

    /// <summary>
    /// Empties every employee's month; false when there was nothing to clear.
    /// </summary>
    public bool ClearAll()
    {
        bool changed = false;
        for (int i = 0; i < employees.Count; i++)
            changed |= ClearEmployee(i);
        return changed;
    }

    public byte GetShiftCount(int index)
    {
        return employees[index].GetEntryCount();
    }

    public byte GetShiftCode(int index)
    {
        return employees[index].GetWorkCount();
    }

    public TimeSpan GetPlannedTime(int index)
    {
        return employees[index].GetEntryTime();
    }

    public TimeSpan GetShiftTime(int index)
    {
        return employees[index].GetWorkTime();
    }

    public TimeSpan GetWorkedTime(int index)
    {
        return employees[index].GetOrdinaryTime();
    }

    public TimeSpan GetAdditionalTime(int index)
    {
        return employees[index].GetOtherTime();
    }

    public TimeSpan GetReducedTime(int index)
    {
        return employees[index].GetOtherWorkTime();
    }

    /// <summary>
    /// How many entries of the shift number (Weight) the employee has, and their time.
    /// </summary>
    public Score GetScore(int index, int code)
    {
        return Tally(index, code, false);
    }

    /// <summary>
    /// As GetScore, counting only work entries.
    /// </summary>
    public Score GetAlternateScore(int index, int code)
    {
        return Tally(index, code, true);
    }

    public void Reset()
    {
        foreach (Employee employee in employees)
            employee.Reset();
    }

    public void Refresh()
    {
        foreach (Employee employee in employees)
            employee.Refresh();
    }

    public void Update()
    {
        foreach (Employee employee in employees)
        {
            employee.RecalculatePrimaryTimes();
            employee.RecalculateSecondaryTimes();
        }
    }

    private Score Tally(int index, int code, bool workOnly)
    {
        int count = 0;
        TimeSpan time = TimeSpan.Zero;
        foreach (ScheduleEntry2 entry in employees[index].GetEntries())
        {
            if (entry.Weight == code && (!workOnly || entry.IsExempt()))
            {
                count++;
                time += entry.Duration;
            }
        }
        return new Score(count, time);
    }
}

/// <summary>
/// A count of shifts and their time.
/// </summary>
public sealed class Score
{
    private int count;

    private TimeSpan time;

    public Score(int count, TimeSpan time)
    {
        this.count = count;
        this.time = time;
    }

    public int GetCount()
    {
        return count;
    }

    public TimeSpan GetTime()
    {
        return time;
    }
}
