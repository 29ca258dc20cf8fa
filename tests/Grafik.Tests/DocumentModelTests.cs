using System;
using Xunit;

public class CalendarRuleTests
{
    [Fact]
    public void ShiftTimeIsSplitByKindOfDayAndNight()
    {
        // March 2024: the 1st is a Friday, the 2nd a Saturday, the 3rd a Sunday.
        Calendar march = Calendar.Create(2024, 3);
        // The shift runs from Friday 20:00 to Saturday 08:00. The 4 h before midnight are work
        // time on a working day, the 8 h after it count both as extra and as Saturday time, and 8
        // of the 12 h count as night time.
        DateTime fridayEvening = new DateTime(2024, 3, 1, 20, 0, 0);
        TimeSpan length = TimeSpan.FromHours(12);
        Assert.Equal(TimeSpan.FromHours(4), march.ComputeWorkTime(fridayEvening, length));
        Assert.Equal(TimeSpan.FromHours(8), march.ComputeExtraTime(fridayEvening, length));
        Assert.Equal(TimeSpan.FromHours(8), march.ComputeSaturdayTime(fridayEvening, length));
        Assert.Equal(TimeSpan.FromHours(8), march.ComputeNightTime(fridayEvening, length));
        // March 2024 has 31 days less five Saturdays and five Sundays, so its 21 working days of 8
        // h give a norm of 168 h.
        Assert.Equal(21 * 8, march.GetWorkingHours());
    }

    [Fact]
    public void MarkedHolidayLeavesTheNormAndCountsAsHolidayTime()
    {
        Calendar march = Calendar.Create(2024, 3);
        // The 4th is a Monday, so marking it a holiday takes one working day off the norm.
        march.SetPeriod(new CommandItem(new DateTime(2024, 3, 4), PageState.Holiday, "", false));
        Assert.Equal(20 * 8, march.GetWorkingHours());
        Assert.Equal(TimeSpan.FromHours(8), march.ComputeHolidayTime(new DateTime(2024, 3, 4, 6, 0, 0), TimeSpan.FromHours(8)));
        // A null period clears the mark, and the full norm returns.
        march.SetPeriod(null);
        Assert.Equal(21 * 8, march.GetWorkingHours());
    }
}

public class RosterRuleTests
{
    private static ScheduleEntry2 Shift(byte day, byte code, int startHour, int hours, AbsenceKind kind)
    {
        return new ScheduleEntry2(day, code, TimeSpan.FromHours(startHour), TimeSpan.FromHours(hours), new Recurrence(kind));
    }

    [Fact]
    public void CountersFollowTheEntriesOfTheMonth()
    {
        Roster roster = new Roster();
        roster.Add(new Employee("Nowak Anna", Calendar.Create(2024, 3), Assignment.PELNY_ETAT));
        Assert.True(roster.SetEntry(0, 1, Shift(1, 1, 7, 8, AbsenceKind.None2)));
        Assert.True(roster.SetEntry(0, 2, Shift(2, 1, 7, 8, AbsenceKind.None2)));
        Assert.True(roster.SetEntry(0, 4, Shift(4, 0, 0, 8, AbsenceKind.URLOP)));
        // Day 4 already holds the leave entry, so a shift on that day is refused.
        Assert.False(roster.SetEntry(0, 4, Shift(4, 1, 7, 8, AbsenceKind.None2)));

        Assert.Equal(3, roster.GetShiftCount(0));
        Assert.Equal(2, roster.GetShiftCode(0));
        // Planned time counts all three 8 h entries. Shift and worked time count only the two
        // coded shifts, and the leave appears as additional time.
        Assert.Equal(TimeSpan.FromHours(24), roster.GetPlannedTime(0));
        Assert.Equal(TimeSpan.FromHours(16), roster.GetShiftTime(0));
        Assert.Equal(TimeSpan.FromHours(16), roster.GetWorkedTime(0));
        Assert.Equal(TimeSpan.FromHours(8), roster.GetAdditionalTime(0));
        Assert.Equal(2, roster.GetScore(0, 1).GetCount());

        // Day 2 becomes a 12 h night shift, so planned time is 8 + 12 + 8 = 28 h.
        Assert.True(roster.ReplaceEntry(0, 2, Shift(2, 2, 19, 12, AbsenceKind.None2)));
        Assert.Equal(TimeSpan.FromHours(28), roster.GetPlannedTime(0));
        Assert.True(roster.ClearDay(0, 1));
        Assert.Equal(2, roster.GetShiftCount(0));

        // Clearing the copy leaves the original's entries in place, and a second ClearAll finds
        // nothing to clear and returns false.
        Roster copy = new Roster(roster);
        Assert.True(copy.ClearAll());
        Assert.Equal(2, roster.GetShiftCount(0));
        Assert.False(copy.ClearAll());
    }

    [Fact]
    public void PaidDutyIsCountedBesideTheShiftsAndOnCallIsKeptApart()
    {
        DutyStatistics employee = new DutyStatistics("Kowal Jan", Calendar.Create(2024, 3), Assignment.PELNY_ETAT);
        Assert.True(employee.AddShift(1, Shift(1, 1, 7, 8, AbsenceKind.None2)));
        // A paid duty may share day 1 with a day shift, but a second on-call duty on day 2 is
        // refused.
        Assert.True(employee.AddShift(1, Shift(1, 3, 19, 12, AbsenceKind.DYZUR_PLATNY)));
        Assert.True(employee.AddShift(2, Shift(2, 3, 19, 12, AbsenceKind.OnCall)));
        Assert.False(employee.AddShift(2, Shift(2, 3, 19, 12, AbsenceKind.OnCall)));

        Assert.Equal(1, employee.GetPaidDutyCount());
        Assert.Equal(1, employee.GetDutyCount());
        Assert.True(employee.HasPaidDuty(1));
        Assert.Equal(TimeSpan.FromHours(12), employee.GetPaidDutyTime());
        // The entry count takes the shift and the paid duty but not the on-call duty.
        Assert.Equal(2, employee.GetEntryCount());
        Assert.True(employee.RemovePaidShift(1, Shift(1, 3, 19, 12, AbsenceKind.DYZUR_PLATNY)));
        Assert.Equal(1, employee.GetEntryCount());
        Assert.Equal(0, employee.GetPaidDutyCount());
    }

    [Fact]
    public void HistoryRestoresSnapshotsOnUndoAndRedo()
    {
        UndoStack history = new UndoStack();
        Assert.False(history.CanUndo());
        history.Push(new Snapshot("a"));
        history.Push(new Snapshot("b"));
        history.Undo();
        Assert.Equal("a", history.Pop().Value);
        Assert.True(history.CanRedo());
        history.Redo();
        Assert.Equal("b", history.Pop().Value);
        history.Undo();
        // A push after an undo drops the redo branch, so b can no longer be restored.
        history.Push(new Snapshot("c"));
        Assert.False(history.CanRedo());
        history.Undo();
        Assert.Equal("a", history.Pop().Value);
    }

    private sealed class Snapshot : StateItem
    {
        public Snapshot(string value) : base(value) { }
        public override object Clone() { return new Snapshot((string)Value); }
    }
}
