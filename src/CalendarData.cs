using System;
using System.Collections.Generic;

/// <summary>
/// The work plan of one code for one month: a Roster2 with the code, year and month it was loaded
/// for.
/// </summary>
internal class CalendarData : Roster2
{
    protected readonly string Code;
    protected readonly short Year;
    protected readonly short Month;

    public CalendarData(string code, short year, short month, long id, string title, ScheduleType schedule, string note, List<SlotGroup> entries)
        : base(id, title, schedule, note, entries)
    {
        Code = code;
        Year = year;
        Month = month;
    }

    public override object Clone()
    {
        Roster2 copy = (Roster2)base.Clone();
        return new CalendarData(Code, Year, Month, copy.Id, copy.GetTitle(), copy.Schedule, copy.GetNote(), copy.Entries);
    }

    /// <summary>
    /// The norms that apply on a day of the month, by the plan's kind: every day, working days,
    /// the day of the week (Key 1 = Monday .. 7 = Sunday), or the day of the month (Key = day).
    /// </summary>
    public TimeSlot[] GetDaySlots(int day)
    {
        List<TimeSlot> slots = new List<TimeSlot>();
        DateTime date = new DateTime(Year, Month, day);
        int weekday = date.DayOfWeek == DayOfWeek.Sunday ? 7 : (int)date.DayOfWeek;
        foreach (SlotGroup group in Entries)
        {
            bool applies;
            switch (Schedule)
            {
                case ScheduleType.WSZYSTKIE_DNI_ROB:
                    applies = weekday <= 5;
                    break;
                case ScheduleType.TYGODNIOWY:
                    applies = group.Key == weekday;
                    break;
                case ScheduleType.DNI_MIESIACA:
                    applies = group.Key == day;
                    break;
                default:
                    applies = true;
                    break;
            }
            if (applies)
                slots.AddRange(group.Items.FindAll(delegate (TimeSlot slot) { return slot != null; }));
        }
        return slots.ToArray();
    }

    public TimeSlot[] GetSlotsByDay(int day)
    {
        return GetDaySlots(day);
    }

    /// <summary>
    /// The day's norms, one of each shift number.
    /// </summary>
    public TimeSlot[] GetShiftSlots(int day)
    {
        List<TimeSlot> slots = new List<TimeSlot>();
        foreach (TimeSlot slot in GetDaySlots(day))
        {
            if (!slots.Exists(delegate (TimeSlot s) { return s.Code == slot.Code; }))
                slots.Add(slot);
        }
        return slots.ToArray();
    }

    /// <summary>
    /// The day's norm of the shift number, or null.
    /// </summary>
    public TimeSlot GetSlot(int day, int code)
    {
        return Array.Find(GetDaySlots(day), delegate (TimeSlot slot) { return slot.Code == code; });
    }

    public TimeSlot GetTimeSlot(int day, int code)
    {
        return GetSlot(day, code);
    }

    public int GetSlotCount()
    {
        return GetUniqueSlotsByValue().Length;
    }

    /// <summary>
    /// The staff time the plan asks for in the month: each day's norms, length times head-count.
    /// </summary>
    public TimeSpan GetTotalDuration()
    {
        TimeSpan total = TimeSpan.Zero;
        for (int day = 1; day <= DateTime.DaysInMonth(Year, Month); day++)
        {
            foreach (TimeSlot slot in GetDaySlots(day))
                total += new TimeSpan(0, slot.Count * slot.Level, 0);
        }
        return total;
    }

    public void ClearSlots()
    {
        Entries.Clear();
    }

    /// <summary>
    /// The plan's groups are its rows.
    /// </summary>
    public int GetRowCount()
    {
        return Entries.Count;
    }

    /// <summary>
    /// The norms of a row as entries on its day number.
    /// </summary>
    public ScheduleEntry2[] GetRowShifts(int row)
    {
        SlotGroup group = Entries[row];
        List<ScheduleEntry2> entries = new List<ScheduleEntry2>();
        foreach (TimeSlot slot in group.Items)
        {
            if (slot != null && group.Key >= 1 && group.Key <= DateTime.DaysInMonth(Year, Month))
                entries.Add(new ScheduleEntry2((byte)group.Key, (byte)slot.Code, slot.Duration, new TimeSpan(0, slot.Count, 0), new Recurrence(AbsenceKind.None2)));
        }
        return entries.ToArray();
    }
}
