using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Xunit;

/// <summary>
/// Schedule documents over the test database: two positions of March 2024 with a day and a night
/// shift, and two employees with their employment fractions stored.
/// </summary>
[Collection("Database")]
public class DocumentTests
{
    private static readonly Calendar March = Calendar.Create(2024, 3);
    private static readonly string[] Names = { "Nowak Anna", "Kowal Jan" };

    /// <summary>
    /// xUnit builds a new instance for every test, so this static flag keeps the two employees from
    /// being saved again by each constructor.
    /// </summary>
    private static bool seeded;

    public DocumentTests(TestDatabase db)
    {
        db.UseServer(db.Password, 3050);
        string error;
        // The HoursComparison test reads 26 h of vacation and 2 h of care from these entitlements.
        for (int i = 0; i < Names.Length && !seeded; i++)
            Assert.True(EmployeeDataAccess.SaveEntry(Names[i], new DateTime(2024, 1, 1), 26, 0, 2, 0, 0, (float)Assignment.PELNY_ETAT, 0, 0, out error), error);
        seeded = true;
    }

    private static CalendarData Plan(string position)
    {
        // Code 1 starts at 07:00 for 480 minutes (8 h), and code 2 starts at 19:00 for 720 minutes
        // (12 h).
        List<TimeSlot> slots = new List<TimeSlot> { new TimeSlot(1, new TimeSpan(7, 0, 0), 480, 1), new TimeSlot(2, new TimeSpan(19, 0, 0), 720, 1) };
        return new CalendarData(position, 2024, 3, 1, "Plan", ScheduleType.WSZYSTKIE_DNI, "", new List<SlotGroup> { new SlotGroup(1, slots) });
    }

    private static bool AddShift(ScheduleControl document, int employee, byte day, byte code, params ScheduleControl[] others)
    {
        // A zero start and length leave both to the plan's slot for the code. The 07:00 start
        // checked later comes from that slot.
        TimeSpan start = TimeSpan.Zero, length = TimeSpan.Zero;
        return document.AddShift(employee, day, code, ref start, ref length, new Recurrence(AbsenceKind.None2), others);
    }

    private static MainForm4 Window(ScheduleControl document, Form host)
    {
        MainForm4 window = new MainForm4();
        window.MdiParent = host;
        window.SetDocument(document);
        return window;
    }

    [Fact]
    public void NewDocumentTotalsShiftsAndAbsencesOfItsMonth()
    {
        ScheduleGrid document = new ScheduleGrid("Oddział A", Plan("Oddział A"), March, Names);
        Assert.Equal(2, document.GetEmployeeCount());
        Assert.Equal(Assignment.PELNY_ETAT, document.GetAssignment(0));
        Assert.True(AddShift(document, 0, 4, 1));
        Assert.True(AddShift(document, 0, 9, 2));
        Assert.True(document.SetDay(0, 11, new ScheduleEntry2(11, 0, TimeSpan.Zero, TimeSpan.FromHours(8), new Recurrence(AbsenceKind.URLOP))));

        Assert.True(document.IsModified());
        // 8 h of code 1, 12 h of code 2 and 8 h of leave make 28 h planned, while shift time
        // leaves the leave out and gives 20 h. The balance is the planned time less March's 168 h
        // norm.
        Assert.Equal(TimeSpan.FromHours(28), document.GetPlannedTime(0));
        Assert.Equal(TimeSpan.FromHours(20), document.GetShiftTime(0));
        Assert.Equal(new TimeSpan(7, 0, 0), document.GetEntry(0, 4).Start);
        Assert.Equal(AbsenceKind.URLOP, document.GetEntry(0, 11).Detail.GetKind());
        Assert.Equal(TimeSpan.FromHours(28) - TimeSpan.FromHours(21 * 8), document.GetBalance(0));
        Assert.Equal(SettingsStore.GetText11(), document.GetCell(0, 4 + 2 * (March.GetDayCount() + 2)).GetText());
    }

    [Fact]
    public void ShiftCollidingWithAnotherPositionIsRefused()
    {
        ScheduleGrid first = new ScheduleGrid("Oddział A", Plan("Oddział A"), March, Names);
        ScheduleGrid second = new ScheduleGrid("Oddział B", Plan("Oddział B"), March, Names);
        Assert.True(AddShift(first, 1, 5, 1));
        TimeSpan none = TimeSpan.Zero;
        Recurrence work = new Recurrence(AbsenceKind.None2);
        // Employee 1 already works code 1 on day 5 in the first position. Code 2, or another
        // employee on the same day, still passes.
        Assert.False(second.CanAddShift(1, 5, 1, none, none, work, new ScheduleControl[] { first }));
        Assert.True(second.CanAddShift(1, 5, 2, none, none, work, new ScheduleControl[] { first }));
        Assert.True(second.CanAddShift(0, 5, 1, none, none, work, new ScheduleControl[] { first }));
    }

    /// <summary>
    /// Invokes a non-public instance method of the main window by name.
    /// </summary>
    private static void Call(MainForm3 main, string method, params object[] arguments)
    {
        typeof(MainForm3).GetMethod(method, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(main, arguments);
    }

    /// <summary>
    /// Undo and redo go as UndoClick and RedoClick take them for the active window: a hidden main
    /// window has no active child, so the window is named here.
    /// </summary>
    [Fact]
    public void EditInTheWindowIsUndoneAndRedone()
    {
        using (MainForm3 main = NewScheduleTests.MainWindow())
        {
            // The main window is made an MDI container so that the opened document becomes its
            // first MDI child.
            main.IsMdiContainer = true;
            Call(main, "OpenChildWindow", new ScheduleGrid("Oddział A", Plan("Oddział A"), March, Names), false);
            MainForm4 window = (MainForm4)main.MdiChildren[0];
            byte[] days = { 4, 6, 8 };
            foreach (byte day in days)
                Assert.True(AddShift(window.GetDocument(), 0, day, 1));
            // The trailing " *" in the title marks unsaved edits.
            Assert.EndsWith(" *", window.Text);
            // Each step moves the history selection and then puts a clone of the selected snapshot
            // into the window, as UndoClick and RedoClick do.
            Action<Action> step = move => { move(); Call(main, "ReplaceDocument", window, (ScheduleControl)window.GetCurrentEntry().GetData().Clone()); };
            // Undo goes newest first, so the days are checked in reverse, and i shifts remain
            // after each step.
            for (int i = days.Length - 1; i >= 0; i--)
            {
                Assert.True(window.HasNext());
                step(window.SelectNext);
                Assert.Null(window.GetDocument().GetEntry(0, days[i]));
                Assert.Equal(i, System.Linq.Enumerable.Count(days, d => window.GetDocument().GetEntry(0, d) != null));
            }
            Assert.False(window.HasNext());
            // With every edit undone, the document counts as unmodified again.
            Assert.False(window.GetDocument().IsModified());
            foreach (byte day in days)
            {
                Assert.True(window.HasPrevious());
                step(window.SelectPrevious);
                Assert.Equal(1, window.GetDocument().GetEntry(0, day).Weight);
            }
            Assert.False(window.HasPrevious());
        }
    }

    [Fact]
    public void SavedDocumentIsReadBackFromTheDatabase()
    {
        using (Form host = new Form { IsMdiContainer = true })
        {
            ScheduleGrid document = new ScheduleGrid("Oddział C", Plan("Oddział C"), March, Names);
            MainForm4 window = Window(document, host);
            Assert.True(AddShift(document, 1, 12, 2));
            Assert.True(document.SaveChanges());
            Assert.False(document.IsModified());

            string error;
            ScheduleSheet sheet = new ScheduleSheet("Oddział C", 2024, 3);
            Assert.True(sheet.TryLoad(out error), error);
            // The names come back in alphabetical order, not in the order they were passed to the
            // document.
            Assert.Equal(new[] { "Kowal Jan", "Nowak Anna" }, sheet.GetEmployeeNames());
            Grafik.DSGrafik.GRAFIKRow row = (Grafik.DSGrafik.GRAFIKRow)sheet.GetDataCopy().Select("DZIEN = 12 AND RODZAJ_PRACY > 0")[0];
            Assert.Equal("Kowal Jan", row.IMIE_NAZWISKO);
            Assert.Equal(new TimeSpan(19, 0, 0), row.POCZ_PRACY);
            // ILE_GODZ holds minutes, so 720 is the 12 h of code 2.
            Assert.Equal(720, row.ILE_GODZ);
        }
    }

    [Fact]
    public void DaySetWithSetDayIsSavedAndReadBack()
    {
        using (Form host = new Form { IsMdiContainer = true })
        {
            ScheduleGrid document = new ScheduleGrid("Oddział D", Plan("Oddział D"), March, Names);
            Window(document, host);
            Assert.True(document.SetDay(0, 20, new ScheduleEntry2(20, 0, TimeSpan.Zero, TimeSpan.FromHours(8), new Recurrence(AbsenceKind.URLOP))));
            Assert.True(document.SaveChanges());

            string error;
            ScheduleSheet sheet = new ScheduleSheet("Oddział D", 2024, 3);
            Assert.True(sheet.TryLoad(out error), error);
            Grafik.DSGrafik.GRAFIKRow row = (Grafik.DSGrafik.GRAFIKRow)System.Linq.Enumerable.Single(sheet.GetDataCopy().Select("DZIEN = 20"));
            Assert.Equal("Nowak Anna", row.IMIE_NAZWISKO);
            // RODZAJ_PRACY stores the absence kind as a short.
            Assert.Equal((short)AbsenceKind.URLOP, row.RODZAJ_PRACY);
        }
    }

    [Fact]
    public void HourCalculatorsCompareEntitlementsWithLoggedHours()
    {
        using (FirebirdSql.Data.FirebirdClient.FbConnection connection = EmployeeDataAccess.CreateConnection())
        {
            connection.Open();
            // Kowal Jan gets two 480-minute leave days and 600 minutes of work. Vacation becomes
            // 26 − 16 = 10 h, the worked difference is 10 h, and care stays at 2 h.
            foreach (object[] row in new object[][] { new object[] { 4, AbsenceKind.URLOP, 480 }, new object[] { 5, AbsenceKind.URLOP, 480 }, new object[] { 6, AbsenceKind.None2, 600 } })
            {
                FirebirdSql.Data.FirebirdClient.FbCommand insert = new FirebirdSql.Data.FirebirdClient.FbCommand(
                    "INSERT INTO HOURS_NEW (IMIE_NAZWISKO, ROK, MIESIAC, DZIEN, RODZAJ_PRACY, ILE_GODZ) VALUES ('Kowal Jan', 2024, 3, @d, @k, @m)", connection);
                insert.Parameters.AddWithValue("@d", row[0]);
                insert.Parameters.AddWithValue("@k", (short)(AbsenceKind)row[1]);
                insert.Parameters.AddWithValue("@m", row[2]);
                insert.ExecuteNonQuery();
            }
        }
        HoursComparison comparison = new HoursComparison("Kowal Jan", 2024);
        Assert.True(comparison.IsLoaded(), comparison.GetErrorMessage());
        Assert.Equal(TimeSpan.FromHours(26 - 16), comparison.GetVacation());
        Assert.Equal(TimeSpan.FromHours(2), comparison.GetCare());
        Assert.Equal(TimeSpan.FromHours(10), comparison.GetWorkedDifference());
    }

    /// <summary>
    /// In network mode the document window refuses when more sessions are attached than the
    /// licence allows (none without a configuration); in local mode nothing is counted.
    /// </summary>
    [Fact]
    public void DocumentWindowCountsSessionsOnlyInNetworkMode()
    {
        System.Reflection.MethodInfo checkSessions = typeof(MainForm4).GetMethod("CheckSessions", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
        string refusal = null;
        using (MainForm4 window = new MainForm4())
        using (FirebirdSql.Data.FirebirdClient.FbConnection other = EmployeeDataAccess.CreateConnection())
        using (Timer timer = new Timer { Interval = 50 })
        {
            // The open second connection is one more attached session.
            other.Open();
            // CheckSessions shows its refusal as a modal box. The timer records the box's title
            // and closes it so that the call can return.
            timer.Tick += (s, e) =>
            {
                Form box = System.Linq.Enumerable.LastOrDefault(System.Linq.Enumerable.Cast<Form>(Application.OpenForms), f => f.Modal);
                if (box != null) { refusal = box.Text; box.Close(); }
            };
            timer.Start();
            Assert.False((bool)checkSessions.Invoke(window, null));
            Assert.NotNull(refusal);
            // With notification off, the check passes even though the other connection is still
            // open.
            SettingsStore.SetNotify(false);
            Assert.True((bool)checkSessions.Invoke(window, null));
        }
        // Notification is set back on for the tests that follow.
        SettingsStore.SetNotify(true);
    }
}
