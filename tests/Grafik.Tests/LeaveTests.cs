using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Xunit;

/// <summary>
/// Editing the days of a schedule in the leave tool window, and the on-call duties of the
/// extended schedule, over the test database: one position of April 2024, two employees. Adding
/// leave over a range goes through DailyScheduleSource, whose query is a hidden string, so it is
/// not run here.
/// </summary>
[Collection("Database")]
public class LeaveTests
{
    private static readonly Calendar April = Calendar.Create(2024, 4);
    private static readonly string[] Names = { "Sowa Marta", "Dudek Karol" };

    private static bool seeded;

    public LeaveTests(TestDatabase db)
    {
        db.UseServer(db.Password, 3050);
        string error;
        for (int i = 0; i < Names.Length && !seeded; i++)
            Assert.True(EmployeeDataAccess.SaveEntry(Names[i], new DateTime(2024, 1, 1), 26, 0, 2, 0, 0, (float)Assignment.PELNY_ETAT, 0, 0, out error), error);
        seeded = true;
    }

    private static CalendarData Plan()
    {
        List<TimeSlot> slots = new List<TimeSlot> { new TimeSlot(1, new TimeSpan(7, 0, 0), 480, 1) };
        return new CalendarData("Oddział L", 2024, 4, 1, "Plan", ScheduleType.WSZYSTKIE_DNI, "", new List<SlotGroup> { new SlotGroup(1, slots) });
    }

    private static LeaveRequestForm2 ToolWindow(ScheduleControl document, int row, int day, Form owner)
    {
        LeaveRequestForm2 window = new LeaveRequestForm2(document, document.GetCell(row, day), new ScheduleControl[] { document });
        window.Owner = owner;
        return window;
    }

    private static void AddShift(ScheduleControl document, int row, byte day)
    {
        TimeSpan start = TimeSpan.Zero, length = TimeSpan.Zero;
        Assert.True(document.AddShift(row, day, 1, ref start, ref length, new Recurrence(AbsenceKind.None2), new ScheduleControl[0]));
    }

    [Fact]
    public void ToolWindowDeletesTheRangeOfDaysOfTheChosenEmployee()
    {
        using (Form owner = new Form())
        {
            ScheduleGrid document = new ScheduleGrid("Oddział L", Plan(), April, Names);
            foreach (byte day in new byte[] { 8, 9, 10, 12 })
                AddShift(document, 1, day);
            AddShift(document, 0, 9);
            LeaveRequestForm2 window = ToolWindow(document, 1, 8, owner);

            // From the chosen cell's day two days on.
            window.IncrementStartDay();
            window.IncrementStartDay();
            window.BlockRange();

            for (byte day = 8; day <= 10; day++)
                Assert.Null(document.GetEntry(1, day));
            Assert.NotNull(document.GetEntry(1, 12));
            Assert.NotNull(document.GetEntry(0, 9));

            // A range that ends on an empty day still reports the days it cleared.
            int changes = 0;
            document.AddChangeHandler(delegate { changes++; });
            window = ToolWindow(document, 1, 12, owner);
            window.IncrementStartDay();
            window.BlockRange();
            Assert.Null(document.GetEntry(1, 12));
            Assert.Equal(1, changes);

            // Switched to another schedule, the window keeps it when the first one is closed.
            ScheduleGrid next = new ScheduleGrid("Oddział L", Plan(), April, Names);
            AddShift(next, 1, 12);
            window.ChangeSchedule(next);
            document.Dispose();
            window.BlockRange();
            Assert.Null(next.GetEntry(1, 12));

            // An empty day inside the range does not stop it.
            AddShift(next, 1, 14);
            AddShift(next, 1, 16);
            window = ToolWindow(next, 1, 14, owner);
            window.IncrementStartDay();
            window.IncrementStartDay();
            window.BlockRange();
            Assert.Null(next.GetEntry(1, 16));
        }
    }

    [Fact]
    public void OnCallScheduleTakesOneDutyOfEachKindADay()
    {
        using (Form owner = new Form())
        {
            AugmentedDaySchedule document = new AugmentedDaySchedule("Oddział L", Plan(), April, Names);
            Assert.True(document.CanCreateOnCall(0, 3));
            Assert.True(document.SetDay(0, 3, document.CreateOnCall(0, 3)));
            Assert.False(document.CanCreateOnCall(0, 3));
            Assert.True(document.CanCreatePaidOnCall(0, 3));
            Assert.Equal(1, document.GetDutyCount(0));

            // Resetting the cell in the tool window gives it the one kind the day still takes.
            LeaveRequestForm2 window = ToolWindow(document, 0, 3, owner);
            window.OnOwnerSwitch();
            window.ResetSelectedCell();
            Assert.Equal(1, document.GetPaidCount(0));
            Assert.False(document.CanCreatePaidOnCall(0, 3));
            Assert.Equal(0, document.GetPaidCount(1));
        }
    }

    /// <summary>
    /// A duty reset into a cell that holds a shift joins the shift, and a second reset adds the
    /// other kind of duty, in the window and in the saved rows alike.
    /// </summary>
    [Fact]
    public void DutyPutOnADayWithAShiftKeepsTheShiftInTheWindowAndTheSavedMonth()
    {
        using (Form owner = new Form { IsMdiContainer = true })
        {
            AugmentedDaySchedule document = new AugmentedDaySchedule("Oddział M", Plan(), April, Names);
            new MainForm4 { MdiParent = owner }.SetDocument(document);
            AddShift(document, 0, 5);
            LeaveRequestForm2 window = ToolWindow(document, 0, 5, owner);
            window.OnOwnerSwitch();
            window.ResetSelectedCell();
            window.ResetSelectedCell();

            Assert.Equal(1, document.GetEntry(0, 5).Weight);
            Assert.False(document.CanCreateOnCall(0, 5) || document.CanCreatePaidOnCall(0, 5));
            Assert.True(document.SaveChanges());
            string error;
            ScheduleSheet sheet = new ScheduleSheet("Oddział M", 2024, 4);
            Assert.True(sheet.TryLoad(out error), error);
            Grafik.DSGrafik.GRAFIKRow[] day = sheet.GetDataCopy().Select("DZIEN = 5 AND IMIE_NAZWISKO = 'Sowa Marta'").Cast<Grafik.DSGrafik.GRAFIKRow>().OrderBy(row => row.RODZAJ_PRACY).ToArray();
            Assert.Equal(new[] { "1 1 480", "0 " + (int)AbsenceKind.OnCall + " 0", "0 " + (int)AbsenceKind.DYZUR_PLATNY + " 0" }, day.Select(row => row.NR_ZMIANY + " " + row.RODZAJ_PRACY + " " + row.ILE_GODZ));
        }
    }
}
