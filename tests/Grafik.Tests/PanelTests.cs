using System;
using System.Collections.Generic;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

/// <summary>
/// The tool panels of the main window over schedule documents of March 2024 built as the document
/// tests build them.
/// </summary>
[Collection("Database")]
public class PanelTests
{
    private static readonly Calendar March = Calendar.Create(2024, 3);
    private static readonly string[] Names = { "Lis Ewa", "Wilk Adam" };

    /// <summary>
    /// xUnit creates a new instance per test, so this static flag makes the employees get saved
    /// once per run, not once per test.
    /// </summary>
    private static bool seeded;

    public PanelTests(TestDatabase db)
    {
        db.UseServer(db.Password, 3050);
        string error;
        for (int i = 0; i < Names.Length && !seeded; i++)
            Assert.True(EmployeeDataAccess.SaveEntry(Names[i], new DateTime(2024, 1, 1), 26, 0, 2, 0, 0, (float)Assignment.PELNY_ETAT, 0, 0, out error), error);
        seeded = true;
    }

    private static ScheduleGrid Document(string position)
    {
        // Slot 1 lasts 480 min (8 h) and slot 2 lasts 720 min (12 h). The totals asserted below
        // rest on these lengths.
        List<TimeSlot> slots = new List<TimeSlot> { new TimeSlot(1, new TimeSpan(7, 0, 0), 480, 1), new TimeSlot(2, new TimeSpan(19, 0, 0), 720, 1) };
        CalendarData plan = new CalendarData(position, 2024, 3, 1, "Plan", ScheduleType.WSZYSTKIE_DNI, "", new List<SlotGroup> { new SlotGroup(1, slots) });
        return new ScheduleGrid(position, plan, March, Names);
    }

    private static void AddShift(ScheduleControl document, int employee, byte day, byte code)
    {
        TimeSpan start = TimeSpan.Zero, length = TimeSpan.Zero;
        // Start and length are passed by ref only because the signature requires it; their values
        // are not checked.
        Assert.True(document.AddShift(employee, day, code, ref start, ref length, new Recurrence(AbsenceKind.None2), new ScheduleControl[0]));
    }

    private static void AddAbsence(ScheduleControl document, int employee, byte day, AbsenceKind kind)
    {
        // Each absence counts 8 h.
        Assert.True(document.SetDay(employee, day, new ScheduleEntry2(day, 0, TimeSpan.Zero, TimeSpan.FromHours(8), new Recurrence(kind))));
    }

    /// <summary>
    /// The results panel's page cannot be built here: its browser address is a hidden string, so
    /// the panel's constructor fails on the placeholder. The figures it shows come from the
    /// document.
    /// </summary>
    [Fact]
    public void ResultsSummaryComparesThePlanWithTheShifts()
    {
        ScheduleGrid document = Document("Panel A");
        AddShift(document, 0, 4, 1);
        AddShift(document, 1, 5, 1);
        // Each of the two slots gives a rule. Only slot 1 is used so far, so one rule is applied.
        // Planned time is 16 h, two 8-h shifts.
        Assert.Equal(2, document.GetRulesCount());
        Assert.Equal(1, document.GetAppliedRulesCount());
        Assert.Equal(TimeSpan.FromHours(16), document.GetPlannedTime());
        Assert.Equal(document.GetAssignedTime(0) + document.GetAssignedTime(1), document.GetRequiredTime());
        // The first shift on slot 2 brings the applied rules to two.
        AddShift(document, 1, 6, 2);
        Assert.Equal(2, document.GetAppliedRulesCount());
    }

    [Fact]
    public void ReportDataSumsTheSchedulesOfTheNameInTheRange()
    {
        ScheduleGrid first = Document("Panel B");
        ScheduleGrid other = Document("Panel C");
        AddShift(first, 0, 2, 1);
        AddShift(first, 0, 9, 2);
        AddShift(first, 1, 3, 1);
        AddAbsence(first, 1, 11, AbsenceKind.URLOP);
        AddShift(other, 0, 4, 1);

        // The range covers all of March. Only schedules of "Panel B" are summed, so the shift in
        // "other" is left out.
        ReportData data = new ReportData(new ScheduleControl[] { first, other }, "Panel B", new DateTime(2024, 3, 1), new DateTime(2024, 3, 31));
        Assert.True(data.IsValid());
        // The four entries are three shifts and one leave.
        Assert.Equal(4, data.GetEntries().Length);
        // The 28 h are the shifts 8 + 12 + 8. The 36 h add the 8-h leave.
        Assert.Equal(TimeSpan.FromHours(28), data.GetTotalTime());
        Assert.Equal(TimeSpan.FromHours(36), data.GetTotalAmount());
        Assert.Equal(new[] { TimeSpan.FromHours(28) }, data.GetGroupTotals());
        Assert.Equal(new[] { "Lis Ewa", "Wilk Adam" }, data.GetFirstGroupNames());
        Assert.Equal(2, data.GetFirstGroupCount("Lis Ewa"));
        // Lis Ewa has two shifts: 8 + 12 = 20 h.
        Assert.Equal(TimeSpan.FromHours(20), data.GetFirstGroupTime("Lis Ewa"));
        Assert.Equal(2, data.GetCheckedCount("1"));
        // 31 matches the days of March for a plan of type WSZYSTKIE_DNI.
        Assert.Equal(31, data.GetIssuedCount("1"));
        Assert.Equal(TimeSpan.FromHours(12), data.GetCheckedTime("2"));
        Assert.Equal(1m, data.GetTariffAmount7());
        Assert.Equal(TimeSpan.FromHours(8), data.GetTariffTime7());
        Assert.Equal(TimeSpan.Zero, data.GetTariffTime0());
    }

    [Fact]
    public void ReportDataWithoutScheduleInTheRangeIsInvalid()
    {
        ScheduleGrid document = Document("Panel D");
        // No schedule for this position falls between April and June, so the data is invalid and
        // carries a message. A range ending on 1 March still reaches the March schedule.
        ReportData data = new ReportData(new ScheduleControl[] { document }, "Panel D", new DateTime(2024, 4, 1), new DateTime(2024, 6, 1));
        Assert.False(data.IsValid());
        Assert.False(string.IsNullOrEmpty(data.GetErrorMessage()));
        Assert.True(new ReportData(new ScheduleControl[] { document }, "Panel D", new DateTime(2024, 1, 1), new DateTime(2024, 3, 1)).IsValid());
    }

    [Fact]
    public void EntryListPanelListsAbsencesAndDutiesOfTheChosenSchedules()
    {
        ScheduleGrid document = Document("Panel E");
        AddShift(document, 0, 2, 1);
        AddAbsence(document, 0, 7, AbsenceKind.CHOROBOWE);
        AddAbsence(document, 1, 12, AbsenceKind.URLOP);
        using (Form host = new Form())
        {
            CalendarEntryListPanel panel = new CalendarEntryListPanel(new ScheduleControl[] { document }, document, "Lista");
            CalendarEntry chosen = null;
            panel.AddItemSelected(delegate (object sender, ScheduleSelectionEventArgs e) { chosen = e.Item; });
            host.Controls.Add(panel);
            host.Show();
            EntryListView list = null;
            foreach (Control control in panel.Controls)
                foreach (Control inner in control.Controls)
                    if (inner is EntryListView)
                        list = (EntryListView)inner;
            DateTime until = DateTime.Now.AddSeconds(10);
            // The list fills asynchronously, so it is polled for up to 10 s while messages are
            // pumped.
            while (list.Items.Count < 2 && DateTime.Now < until)
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
            Assert.Equal(2, list.Items.Count);
            // The day-2 shift is not listed. The two absences appear in day order, the 7th first.
            Assert.Equal(new[] { "7", "Lis Ewa" }, new[] { list.Items[0].SubItems[0].Text, list.Items[0].SubItems[1].Text });
            Assert.Equal(new DateTime(2024, 3, 12), ((CalendarEntry)list.Items[1].Tag).Date);
            // The caption joins the given title, the position, the lower-cased schedule name and
            // the year.
            Assert.Equal("Lista Panel E " + document.GetScheduleName().ToLower() + " 2024", panel.GetCaption());
        }
    }

    [Fact]
    public void PanelCollectionRefusesIndexOutsideAndDisposesAllButKeepsThem()
    {
        ItemCollection2 panels = new ItemCollection2();
        CustomPanelBase first = new CustomPanelBase();
        CustomPanelBase second = new CustomPanelBase();
        panels.Add(first);
        panels.Add(null);
        panels.Add(second);
        // Indexes 3 and -1 both lie outside a count of 3 and throw. The null entry still holds a
        // place.
        Assert.Throws<Exception>(() => panels.GetItem(3));
        Assert.Throws<Exception>(() => panels.GetItem(-1));
        // DisposeAll disposes the panels but leaves them in the collection, null included, so the
        // count stays 3.
        panels.DisposeAll();
        Assert.True(first.IsDisposed && second.IsDisposed);
        Assert.Equal(3, panels.GetCount());
    }

    [Fact]
    public void PanelStaysWhenACloseHandlerCancels()
    {
        CustomPanelBase panel = new CustomPanelBase();
        bool keep = true;
        panel.AddCloseRequestHandler(delegate (object sender, FormCloseRequestArgs e) { e.Cancel = keep; });
        // A handler that sets Cancel makes RequestClose return false and leaves the panel
        // undisposed.
        Assert.False(panel.RequestClose());
        Assert.False(panel.IsDisposed);
        keep = false;
        Assert.True(panel.RequestClose());
        Assert.True(panel.IsDisposed);
    }
}
