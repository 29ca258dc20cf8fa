using System;
using System.Collections.Generic;
using System.Drawing;

/// <summary>
/// The extended schedule sheet: besides the shifts of each employee it keeps the on-call duties
/// (paid or not) of every day, through DutyStatistics.
/// </summary>
internal sealed class AugmentedDaySchedule : ScheduleControl
{
    public AugmentedDaySchedule(string name, CalendarData data, Calendar calendar, string[] positions)
        : base(name, data, calendar, positions)
    {
    }

    public AugmentedDaySchedule(ScheduleBuilder2 builder)
        : base(builder)
    {
    }

    public AugmentedDaySchedule(ScheduleControl control)
        : base(control)
    {
    }

    public override object Clone()
    {
        return new AugmentedDaySchedule((ScheduleControl)this);
    }

    protected override Employee CreateEmployee(string name, Assignment assignment)
    {
        return new DutyStatistics(name, schedule, assignment);
    }

    public int GetDutyCount(int row)
    {
        return GetStatistics(row).GetDutyCount();
    }

    public int GetPaidCount(int row)
    {
        return GetStatistics(row).GetPaidDutyCount();
    }

    public TimeSpan GetPaidTime(int row)
    {
        return GetStatistics(row).GetPaidDutyTime();
    }

    public TimeSpan GetDutyTime(int row)
    {
        return GetStatistics(row).GetDutyTime();
    }

    /// <summary>
    /// The on-call time of all employees.
    /// </summary>
    public TimeSpan GetAugmentedShiftTime()
    {
        TimeSpan total = TimeSpan.Zero;
        for (int row = 0; row < GetEmployeeCount(); row++)
            total += GetDutyTime(row);
        return total;
    }

    /// <summary>
    /// How many different shift norms (by code) the on-call duties use, paid or not.
    /// </summary>
    public int GetAugmentedRulesCount()
    {
        List<int> codes = new List<int>(24);
        for (int row = 0; row < GetEmployeeCount(); row++)
        {
            foreach (ScheduleEntry2 duty in GetStatistics(row).GetAllDutyShifts())
                if (duty != null && duty.Weight != 0 && !codes.Contains(duty.Weight))
                    codes.Add(duty.Weight);
            foreach (ScheduleEntry2 paid in GetStatistics(row).GetAllPaidShifts())
                if (paid != null && paid.Weight != 0 && !codes.Contains(paid.Weight))
                    codes.Add(paid.Weight);
        }
        return codes.Count;
    }

    public ScheduleEntry2 GetDutyEntry(int row, byte day)
    {
        return GetStatistics(row).GetDutyShift(day);
    }

    public ShiftTotals GetShiftTotals(int row, int slotCode)
    {
        return GetStatistics(row).GetStatsForDay(slotCode);
    }

    /// <summary>
    /// A day takes one on-call duty and one paid on-call duty of each employee.
    /// </summary>
    public bool CanCreateOnCall(int row, byte day)
    {
        return !GetStatistics(row).HasDuty(day);
    }

    public bool CanCreatePaidOnCall(int row, byte day)
    {
        return !GetStatistics(row).HasPaidDuty(day);
    }

    /// <summary>
    /// A new on-call entry of the day, with no code, start or length; it is not yet in the sheet.
    /// </summary>
    public ScheduleEntry2 CreateOnCall(int row, byte day)
    {
        return new ScheduleEntry2(day, 0, TimeSpan.Zero, TimeSpan.Zero, new Recurrence(AbsenceKind.OnCall));
    }

    public ScheduleEntry2 CreatePaidOnCall(int row, byte day)
    {
        return new ScheduleEntry2(day, 0, TimeSpan.Zero, TimeSpan.Zero, new Recurrence(AbsenceKind.DYZUR_PLATNY));
    }

    /// <summary>
    /// Two lines per employee: the shifts, and the on-call duties of each day.
    /// </summary>
    protected override void BuildHeaderRows(byte row, ref int column)
    {
        int startX = cellLeft;
        // Column 2 stays empty, as the label column of the other sheets: day d is column 2 + d.
        column++;
        for (int line = 0; line < 2; line++)
        {
            for (int day = 1; day <= schedule.GetDaysInMonth(); day++)
            {
                GridCell cell = CreateCell(null, fonts[3], dayCellSize, new Point(cellLeft, cellTop), true, null, 0, row, day, line + 1);
                cells.SetCell(row, column++, cell);
                cellLeft += cell.GetWidth() + 1;
            }
            cellLeft = startX;
            cellTop += dayCellSize.Height + 1;
        }
    }

    protected override void FillEntryCells(int row, byte day)
    {
        ScheduleEntry2 entry = FindEntry(row, day);
        if (entry != null)
            cells.GetCell(row, 2 + day).SetText(entry.Detail.GetCode());
        ScheduleEntry2 duty = row < GetEmployeeCount() ? GetStatistics(row).GetDutyShift(day) : null;
        if (duty == null && row < GetEmployeeCount())
            duty = GetStatistics(row).GetFirstShift(day);
        if (duty != null)
            cells.GetCell(row, 2 + schedule.GetDaysInMonth() + day).SetText(duty.Detail.GetCode());
    }

    protected override void RefreshDayCells(int row, ScheduleEntry2 entry)
    {
        FillEntryCells(row, entry.Priority);
        WritePlannedTimes();
        Invalidate();
    }

    private DutyStatistics GetStatistics(int row)
    {
        return (DutyStatistics)GetEmployee(row);
    }
}
