using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Grafik;
using Timer = System.Windows.Forms.Timer;
using PdfSharp.Pdf;
using PdfSharp.Pdf.IO;
using Xunit;

/// <summary>
/// The dialogs and windows the main window opens: employee pickers over the year's employees, the
/// hours count of a schedule, the position and month choosers over the database, the month window
/// of a position, the working calendar and the year window's printing. Button handlers are called
/// directly.
/// </summary>
[Collection("Database")]
public class WindowTests
{
    private static readonly Calendar April = Calendar.Create(2023, 4);
    private static readonly string[] Names = { "Zielińska Ewa", "Wiśniewski Adam" };

    /// <summary>
    /// xUnit builds the class anew for each test; the static flag makes the employees get saved
    /// once per process.
    /// </summary>
    private static bool seeded;

    public WindowTests(TestDatabase db)
    {
        // Each test points the data layer at the shared database on port 3050 before touching it.
        db.UseServer(db.Password, 3050);
        string error;
        for (int i = 0; i < Names.Length && !seeded; i++)
            Assert.True(EmployeeDataAccess.SaveEntry(Names[i], new DateTime(2019, 1, 1), 26, 0, 0, 0, 0, (float)Assignment.PELNY_ETAT, 0, 0, out error), error);
        seeded = true;
    }

    private static T Get<T>(object target, string name)
    {
        // Reaches private controls by field name, so a rename of a field breaks these tests.
        return (T)target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(target);
    }

    private static void Click(object target, string handler)
    {
        // Handlers are invoked with a null sender and empty args, so a handler tested this way
        // must not use its sender.
        target.GetType().GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(target, new object[] { null, EventArgs.Empty });
    }

    internal static ScheduleGrid Document(string position)
    {
        // Slot 1 starts at 7:00 for 480 minutes (8 h); slot 2 starts at 19:00 for 720 minutes (12
        // h).
        List<TimeSlot> slots = new List<TimeSlot> { new TimeSlot(1, new TimeSpan(7, 0, 0), 480, 1), new TimeSlot(2, new TimeSpan(19, 0, 0), 720, 1) };
        CalendarData plan = new CalendarData(position, 2023, 4, 1, "Plan", ScheduleType.WSZYSTKIE_DNI, "", new List<SlotGroup> { new SlotGroup(1, slots) });
        return new ScheduleGrid(position, plan, April, Names);
    }

    private static void AddShift(ScheduleControl document, int employee, byte day, byte code, params ScheduleControl[] others)
    {
        TimeSpan start = TimeSpan.Zero, length = TimeSpan.Zero;
        // Start and length go in as zero by reference; any refused shift fails the test here.
        Assert.True(document.AddShift(employee, day, code, ref start, ref length, new Recurrence(AbsenceKind.None2), others));
    }

    [Fact]
    public void PickersOfferTheYearsEmployeesAndReturnTheChoice()
    {
        ItemPickerDialog item = new ItemPickerDialog(new[] { "Zielińska Ewa" }, 2019);
        ListBox list = Get<ListBox>(item, "list");
        // The picker lists the year's employees except the names passed in.
        Assert.Equal(new object[] { "Wiśniewski Adam" }, new List<object>(list.Items.Cast()).ToArray());
        list.SelectedIndex = 0;
        Assert.Equal("Wiśniewski Adam", item.GetSelectedItem());

        PairPickerDialog pair = new PairPickerDialog(new[] { "Zielińska Ewa" }, 2019);
        ComboBox second = Get<ComboBox>(pair, "secondaryBox");
        Assert.Equal(2, second.Items.Count);
        second.SelectedItem = "Zielińska Ewa";
        // Picking the primary name again as secondary yields an empty selection.
        Assert.Equal(string.Empty, pair.GetSecondarySelection());
        second.SelectedItem = "Wiśniewski Adam";
        Assert.Equal("Zielińska Ewa", pair.GetPrimarySelection());
        Assert.Equal("Wiśniewski Adam", pair.GetSecondarySelection());

        RosterChoiceDialog roster = new RosterChoiceDialog(Names, 1, 2023, 4);
        Assert.Equal("Wiśniewski Adam", roster.GetSelectedName());
        SingleChoiceDialog single = new SingleChoiceDialog(Names);
        Get<ListBox>(single, "list").SelectedIndex = 1;
        Assert.Equal(1, single.GetSelectedIndex());
    }

    [Fact]
    public void HoursCountShowsEachEmployeesTimeAndTimeInOtherSchedules()
    {
        ScheduleGrid first = Document("Izba A");
        ScheduleGrid second = Document("Izba B");
        AddShift(first, 0, 3, 1);
        AddShift(first, 0, 4, 2);
        // The other schedules are passed so the shift is checked against the first schedule's
        // shifts.
        AddShift(second, 0, 5, 1, first);
        using (CountingDialog dialog = new CountingDialog(new ScheduleControl[] { first, second }, first))
        {
            ListView table = Get<ListView>(dialog, "table");
            Assert.Equal(3, table.Items.Count);
            ListViewItem row = table.Items[0];
            Assert.Equal("Zielińska Ewa", row.Text);
            Assert.Equal(TimeFormatter.FormatTotal(first.GetAssignedTime(0)), row.SubItems[1].Text);
            // Worked: slot 1 (8 h) plus slot 2 (12 h) in the first schedule give 20:00.
            Assert.Equal("20:00", row.SubItems[2].Text);
            Assert.Equal(TimeFormatter.FormatTotal(first.GetBalance(0)), row.SubItems[4].Text);
            // The 8 hours of slot 1 in the second schedule.
            Assert.Equal("8:00", row.SubItems[5].Text);
            Assert.Equal("20:00", table.Items[2].SubItems[3].Text);
        }
    }

    [Fact]
    public void SavedMonthIsOfferedShownAndChosen()
    {
        // MainForm4 is hosted in an MDI container; disposing the host closes it after the save.
        using (Form host = new Form { IsMdiContainer = true })
        {
            ScheduleGrid document = Document("Izba C");
            new MainForm4 { MdiParent = host }.SetDocument(document);
            AddShift(document, 1, 10, 2);
            Assert.True(document.SaveChanges());
        }

        using (OpenDocumentDialog dialog = new OpenDocumentDialog())
        {
            // When the dialog is not ready its error text becomes the failure message.
            Assert.True(dialog.IsReady(), dialog.GetErrorText());
            Get<ComboBox>(dialog, "positionBox").SelectedItem = "Izba C";
            ListBox months = Get<ListBox>(dialog, "monthList");
            Assert.Single(months.Items.Cast());
            months.SelectedIndex = 0;
            string chosen = null;
            DateTime period = default(DateTime);
            dialog.AddDocumentSelected((sender, e) => { chosen = sender.GetRosterName(); period = sender.GetPeriod().GetDate(); });
            Click(dialog, "OnOkClick");
            Assert.Equal("Izba C", chosen);
            Assert.Equal(new DateTime(2023, 4, 1), period);
        }

        using (ReportRangeDialog range = new ReportRangeDialog())
        {
            ComboBox positions = Get<ComboBox>(range, "positionBox");
            Assert.Contains("Izba C", positions.Items.Cast());
            positions.SelectedItem = "Izba C";
            Get<DateTimePicker>(range, "fromPicker").Value = new DateTime(2023, 2, 14);
            Get<DateTimePicker>(range, "toPicker").Value = new DateTime(2023, 4, 3);
            Assert.Equal("Izba C", range.GetSelectedName());
            // Worked: 14 February widens to 1 February and 3 April to 30 April, so the range
            // always covers whole months.
            Assert.Equal(new DateTime(2023, 2, 1), range.GetFromDate());
            Assert.Equal(new DateTime(2023, 4, 30), range.GetToDate());
        }

        using (ProjectWindow window = new ProjectWindow("Izba C", 2023, 4))
        {
            DataGridView grid = Get<DataGridView>(window, "grid");
            DataGridViewRow row = null;
            foreach (DataGridViewRow r in grid.Rows)
                if ((string)r.Cells[0].Value == "Wiśniewski Adam") row = r;
            Assert.NotNull(row);
            // 12:00 is the 720-minute slot 2 shift added on day 10.
            Assert.Equal("12:00", row.Cells[31].Value);
        }
    }

    [Fact]
    public void WorkingCalendarShowsTheChosenMonthsDaysAndNorm()
    {
        using (ScheduleForm2 form = new ScheduleForm2(2024, 3))
        {
            Assert.Equal(31, Get<ListView>(form, "dayList").Items.Count);
            Assert.Equal("Norma czasu pracy: 168 h", Get<Label>(form, "normLabel").Text);
            Get<DateTimePicker>(form, "monthPicker").Value = new DateTime(2024, 2, 1);
            // February 2024 has 29 days.
            Assert.Equal(29, Get<ListView>(form, "dayList").Items.Count);
            Assert.Equal("Norma czasu pracy: " + Calendar.Create(2024, 2).GetWorkingHours() + " h", Get<Label>(form, "normLabel").Text);
        }
    }

    /// <summary>
    /// Runs print and returns the one PDF that the PDF printer wrote to ~/PDF for it. The printer
    /// writes each job when its queue reaches it, so the queue is waited on before and after.
    /// </summary>
    internal static PdfDocument PrintedPdf(Action print)
    {
        string folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), "PDF");
        Func<string[]> drained = delegate
        {
            // Polls the queue every 100 ms for up to 60 s; empty lpstat output means no job is
            // left. After the limit the folder is listed anyway.
            for (DateTime end = DateTime.Now.AddSeconds(60); DateTime.Now < end; Thread.Sleep(100))
            {
                using (Process lpstat = Process.Start(new ProcessStartInfo("lpstat", "-o PDF") { RedirectStandardOutput = true, UseShellExecute = false }))
                {
                    if (lpstat.StandardOutput.ReadToEnd().Length == 0)
                        break;
                }
            }
            return Directory.Exists(folder) ? Directory.GetFiles(folder, "*.pdf") : new string[0];
        };
        // Files present before printing are excluded, so Assert.Single fails when the job wrote no
        // file or more than one.
        string[] before = drained();
        print();
        string landed = Assert.Single(Array.FindAll(drained(), file => Array.IndexOf(before, file) < 0));
        return PdfReader.Open(landed, PdfDocumentOpenMode.Import);
    }

    /// <summary>
    /// The year window's print menu (MainForm2.OnPrintTablesClick, OnPrintGridClick) on its grid,
    /// built as MainForm2.InitializeContent builds it: the tables on an upright page, the grid across.
    /// </summary>
    [Fact]
    public void YearWindowPrintsItsTablesUprightAndItsGridAcross()
    {
        DocumentView2 grid = new DocumentView2("Izba D", 2023);
        grid.Font = new System.Drawing.Font(StringResources.Get(563558342), 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 238);
        // Sized to the whole grid so printing does not cut it to a smaller control.
        grid.Size = new System.Drawing.Size(grid.GetGridWidth(), grid.GetGridHeight());
        PdfDocument tables = PrintedPdf(() => new PrintController(grid).PrintTables(string.Empty, false));
        PdfDocument sheet = PrintedPdf(() => new PrintController(grid).PrintGrid(string.Empty));
        Assert.Equal(1, tables.PageCount);
        // Width under height means an upright page.
        Assert.True(tables.Pages[0].Width.Point < tables.Pages[0].Height.Point);
        Assert.Equal(1, sheet.PageCount);
        Assert.True(sheet.Pages[0].Width.Point > sheet.Pages[0].Height.Point);
    }

    [Fact]
    public void SetupConnectsAndShowsTheServer()
    {
        using (SetupDialog setup = new SetupDialog())
        {
            setup.Show();
            // DoEvents lets the work queued while showing run before the result is read.
            Application.DoEvents();
            Assert.True(setup.WasSuccessful());
            Assert.Equal("127.0.0.1", Get<Label>(setup, "status").Text);
        }
    }

    /// <summary>
    /// With this year and the next already stored, the window opens on the first listed year; the
    /// grid holds the chosen year's months, a negative value is refused with its message, Close
    /// with unsaved edits stays on No and leaves unsaved on Yes, and a value typed in is saved (the
    /// save is confirmed with Yes) and reported once.
    /// </summary>
    [Fact]
    public void DutyRotationWindowListsTheYearsLoadsTheChosenYearsGridAndSavesIt()
    {
        string error;
        // 2024 plus this year and the next must exist for the year list and the grid below.
        foreach (int year in new[] { 2024, DateTime.Today.Year, DateTime.Today.Year + 1 })
            Assert.True(EmployeeDataAccess.CreateYearData((short)year, out error), error);
        List<string> messages = new List<string>();
        int saves = 0;
        DialogResult answer = DialogResult.Yes;
        using (MainForm window = new MainForm())
        using (Timer timer = new Timer { Interval = 50 })
        {
            timer.Tick += delegate
            {
                // Answers the topmost modal box with the current answer and records its label text
                // for the asserts.
                Form box = Application.OpenForms.OfType<Form>().LastOrDefault(f => f.Modal);
                if (box == null) return;
                messages.Add(string.Join(" ", box.Controls.OfType<Label>().Select(l => l.Text)));
                box.DialogResult = answer;
            };
            timer.Start();
            window.AddSaveRequestedHandler(delegate { saves++; });
            window.Show();
            Assert.False(window.IsDisposed);
            ComboBox years = Get<ComboBox>(window, "yearComboBox");
            Assert.Equal(0, years.SelectedIndex);
            List<string> listed = new List<string>();
            foreach (object item in years.Items) listed.Add(years.GetItemText(item));
            Assert.Contains(DateTime.Today.Year.ToString(), listed);
            Assert.Contains((DateTime.Today.Year + 1).ToString(), listed);

            years.SelectedIndex = listed.IndexOf("2024");
            DataGridView grid = Get<DataGridView>(window, "dutyGrid");
            Assert.Equal(12, grid.Rows.Count);
            foreach (DataGridViewRow row in grid.Rows)
                Assert.Equal((short)2024, row.Cells[1].Value);

            grid.CurrentCell = grid.Rows[1].Cells[2];
            grid.BeginEdit(false);
            grid.EditingControl.Text = "-3";
            // The refused value keeps the cell in edit mode, so the next text can be typed into
            // the same editor.
            Assert.False(grid.EndEdit());
            Assert.Contains("Tylko wartości ujemne.", messages);
            grid.EditingControl.Text = "16";
            Assert.True(grid.EndEdit());
            // With No the window stays open: DialogResult remains None.
            answer = DialogResult.No;
            Get<Button>(window, "closeButton").PerformClick();
            Assert.Equal(DialogResult.None, window.DialogResult);
            answer = DialogResult.Yes;
            Get<Button>(window, "closeButton").PerformClick();
            // With Yes the window closes with OK and nothing is saved, as saves still shows 0.
            Assert.Equal(DialogResult.OK, window.DialogResult);
            Assert.Equal(0, saves);
            // The answer is still Yes, which confirms this save.
            Click(window, "saveButton_Click");
        }
        Assert.Equal(1, saves);
        // Row 1, column 2 is the cell edited above.
        Assert.Equal((short)16, EmployeeDataAccess.LoadEmployeeUpdates(2024, out error).Rows[1][2]);
    }

    /// <summary>
    /// The positions window's Delete removes the selected position only when answered Yes: it is
    /// then gone from the database and reported to the TemplateChanged listeners; No keeps it.
    /// </summary>
    [Fact]
    public void PositionsWindowDeletesTheSelectedPositionOnYesOnly()
    {
        string error;
        DSGrafik.TemplateTable table;
        Assert.True(EmployeeDataAccess.LoadTemplateTable(out table, out error), error);
        table.Rows.Add("Apteka", "Plan", "T", "", 7L);
        table.Rows.Add("Kuchnia", "Plan", "T", "", 7L);
        Assert.True(EmployeeDataAccess.SaveTemplateTable(table, out error), error);
        Func<string[]> stored = delegate
        {
            Assert.True(EmployeeDataAccess.LoadTemplateTable(out table, out error), error);
            return table.Select(row => row.NAZWA_STANOWISKA).ToArray();
        };
        List<string> removed = new List<string>();
        DialogResult answer = DialogResult.No;
        using (WorkTemplateForm window = new WorkTemplateForm())
        using (Timer timer = new Timer { Interval = 50 })
        {
            timer.Tick += delegate { Form box = Application.OpenForms.OfType<Form>().LastOrDefault(f => f.Modal); if (box != null) box.DialogResult = answer; };
            timer.Start();
            // A null list of removed names counts as none.
            window.AddTemplateChanged((sender, e) => removed.AddRange((e.GetRemovedNames() ?? new System.Collections.Specialized.StringCollection()).Cast<string>()));
            window.Show();
            DataGridView grid = Get<DataGridView>(window, "templatesGrid");
            Action delete = delegate
            {
                // Delete acts on the selected row, so the row is picked by name before each click.
                grid.Rows.Cast<DataGridViewRow>().First(row => (string)row.Cells[0].Value == "Kuchnia").Selected = true;
                Click(window, "OnDeleteClick");
            };
            delete();
            Assert.Contains("Kuchnia", stored());
            Assert.Empty(removed);

            answer = DialogResult.Yes;
            delete();
            Assert.DoesNotContain("Kuchnia", stored());
            Assert.Contains("Apteka", stored());
            Assert.Equal(new[] { "Kuchnia" }, removed);
            // table was last filled by stored(), so the grid must show as many rows as the
            // database now holds.
            Assert.Equal(table.Rows.Count, grid.Rows.Count);
        }
        // The other tests' positions stay as they were.
        table.Single(row => row.NAZWA_STANOWISKA == "Apteka").Delete();
        Assert.True(EmployeeDataAccess.SaveTemplateTable(table, out error), error);
    }
}

internal static class ItemsExtensions
{
    /// <summary>
    /// Enumerable.Cast needs a type argument, so a call with none binds to this and yields the
    /// items of non-generic collections as objects.
    /// </summary>
    public static IEnumerable<object> Cast(this System.Collections.IEnumerable items)
    {
        foreach (object item in items) yield return item;
    }
}
