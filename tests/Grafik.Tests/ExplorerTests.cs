using System;
using System.ComponentModel;
using System.Data;
using System.Drawing.Printing;
using System.Reflection;
using System.IO;
using System.Windows.Forms;
using PdfSharp;
using PdfSharp.Fonts;
using PdfSharp.Pdf;
using PdfSharp.Pdf.IO;
using Xunit;

[Collection("Database")]
public class ExplorerTests
{
    private static bool seeded;

    public ExplorerTests(TestDatabase db)
    {
        // PDFsharp needs a font resolver, and the setting is global to the process, so it is set
        // only when no resolver is set yet.
        if (GlobalFontSettings.FontResolver == null)
            GlobalFontSettings.FontResolver = new PdfSharp.Snippets.Font.FailsafeFontResolver();
        db.UseServer(db.Password, 3050);
        // xUnit builds a new instance per test, and seeding a second time would double every total
        // asserted below.
        if (seeded)
            return;
        // 2031: Nowak works 10 h over plan in January and 4 h under in February, Lis 10 h under
        // in January only. STATYSTYKI holds minutes.
        Month("Anna Nowak", 1, 160, 170, 30);
        Month("Anna Nowak", 2, 160, 156, 0);
        Month("Ewa Lis", 1, 100, 90, 5);
        seeded = true;
    }

    private static void Month(string name, short month, int plan, int worked, int night)
    {
        int affected;
        string error;
        Assert.True(EmployeeDataAccess.ExecuteNonQuery("INSERT INTO GRAFIK (STANOWISKO, IMIE_NAZWISKO, ROK, MIESIAC, DZIEN) VALUES (@p0, @p1, @p2, @p3, 1)",
            "test", out affected, out error, "Kasa", name, (short)2031, month), error);
        // STATYSTYKI stores hours as minutes, so 160 h is stored as 9600.
        Assert.True(EmployeeDataAccess.ExecuteNonQuery("INSERT INTO STATYSTYKI (IMIE_NAZWISKO, ROK, MIESIAC, GODZINY_PLAN, GODZINY_PRACY, GODZINY_NOCNE, NADGODZINY) VALUES (@p0, @p1, @p2, @p3, @p4, @p5, 0)",
            "test", out affected, out error, name, (short)2031, month, plan * 60, worked * 60, night * 60), error);
    }

    private static TimeSheetWorker Run(TimeSheetWorker sheet)
    {
        // RunWork runs directly on the test thread, and the worker only serves as its argument.
        // The load has therefore finished before IsLoaded is read.
        using (BackgroundWorker worker = new BackgroundWorker())
        {
            sheet.RunWork(worker, new DoWorkEventArgs(null));
        }
        Assert.True(sheet.IsLoaded(), sheet.GetErrorMessage());
        return sheet;
    }

    private static ReportData2 Month(string notes)
    {
        ReportData2 data = new ReportData2("Kasa", 7, 2031, 2, notes);
        data.Days1.SetShift(new Shift2("7", TimeSpan.FromHours(8)), 3);
        data.Total1 = new Shift2(data.Days1.GetTotalDuration(), TimeSpan.FromHours(8));
        data.Label6 = new Shift2("Dyżur", TimeSpan.Zero);
        return data;
    }

    private static int Pages(ReportData2 data)
    {
        string path = Path.Combine(Path.GetTempPath(), "grafik-" + Guid.NewGuid().ToString("N") + ".pdf");
        // A null result from CreatePdf means no error.
        Assert.Null(new PdfReportWriter(data, PageSize.A4).CreatePdf(path));
        using (PdfDocument document = PdfReader.Open(path, PdfDocumentOpenMode.Import))
        {
            return document.PageCount;
        }
    }

    [Fact]
    public void YearTimeSheetOfAllEmployeesCountsOnlyMonthsWorkedOverPlan()
    {
        // Only months worked over plan add overtime. Nowak's January gives 10 h, while her
        // February shortfall of 4 h and Lis's 10 h shortfall are not netted against it. Night time
        // is 30 + 5 = 35 h.
        TimeSheetWorker sheet = Run(new TimeSheetWorker((short)2031));
        Assert.Equal(TimeSpan.FromHours(10), sheet.GetOverTime());
        Assert.Equal(TimeSpan.FromHours(35), sheet.GetNightTime());
    }

    [Fact]
    public void MonthRangeKeepsABalanceOfOvertimeAndANetShortfallIsZero()
    {
        // Nowak's whole year gives 10 h. From January to February her shortfall is netted, giving
        // 10 − 4 = 6 h. Lis nets to −10 h, which is reported as zero.
        Assert.Equal(TimeSpan.FromHours(10), Run(new TimeSheetWorker("Anna Nowak", (short)2031)).GetOverTime());
        Assert.Equal(TimeSpan.FromHours(6), Run(new TimeSheetWorker("Anna Nowak", (short)2031, (byte)1, (short)2031, (byte)2)).GetOverTime());
        Assert.Equal(TimeSpan.Zero, Run(new TimeSheetWorker("Ewa Lis", (short)2031, (byte)1, (short)2031, (byte)2)).GetOverTime());
    }

    [Fact]
    public void TimeSheetReportsProgressWhileItLoadsTheMonths()
    {
        TimeSheetWorker sheet = new TimeSheetWorker((short)2031);
        int reported = 0;
        sheet.AddProgressHandler(delegate(object sender, RangeEventArgs e) { reported += e.End; });
        Run(sheet);
        Assert.InRange(reported, 80, 100);
    }

    [Fact]
    public void RosterMonthIsPrintedAsPdfAndLongNotesRunOntoMorePages()
    {
        Assert.Equal(1, Pages(Month("Uwagi")));
        // Joining 400 nulls gives 399 newlines, and each is replaced by a line of text, giving 399
        // note lines.
        string notes = string.Join("\n", new string[400]).Replace("\n", "Zamiana dyżuru z kolegą\n");
        Assert.True(Pages(Month(notes)) > 1);
    }

    [Fact]
    public void PageStripSelectsOneItemAtATimeAndCanBeCleared()
    {
        PageStrip strip = new PageStrip();
        NavigationItem first = new NavigationItem(), second = new NavigationItem();
        strip.AddItem(new NavigationGroup());
        strip.AddItem(first);
        strip.AddItem(second);
        object reported = null;
        strip.SelectionChangedHandler += delegate(object sender, EventArgs e) { reported = sender; };
        first.Select(EventArgs.Empty);
        second.Select(EventArgs.Empty);
        Assert.Same(second, strip.GetSelected());
        Assert.Same(second, reported);
        Assert.Equal(PageStrip.WhiteColor, first.BackColor);
        strip.ClearSelection();
        Assert.Null(strip.GetSelected());
        Assert.Equal(PageStrip.WhiteColor, second.BackColor);
    }

    /// <summary>
    /// Looks only inside the first FlowLayoutPanel directly under parent, where index counts only
    /// the controls of type T. Returns null when there is no such panel and throws when index is
    /// past the last match.
    /// </summary>
    private static T Find<T>(Control parent, int index) where T : Control
    {
        foreach (Control control in parent.Controls)
        {
            if (control is FlowLayoutPanel)
                return (T)new System.Collections.Generic.List<Control>(System.Linq.Enumerable.Cast<Control>(control.Controls)).FindAll(c => c is T)[index];
        }
        return null;
    }

    /// <summary>
    /// Starts the page with its own button and pumps messages until it reports finished.
    /// </summary>
    private static void Load(ReportBase page, short year, int month, int monthTo = 0)
    {
        page.CreateControl();
        Find<ComboBox>(page, 0).SelectedValue = year;
        Find<ComboBox>(page, 1).SelectedIndex = month - 1;
        if (monthTo > 0)
        {
            Find<ComboBox>(page, 2).SelectedValue = year;
            Find<ComboBox>(page, 3).SelectedIndex = monthTo - 1;
        }
        bool finished = false;
        // Each page type has its own AddFinished, and only the one matching the page attaches the
        // handler.
        ReportBase.FinishedHandler done = delegate { finished = true; };
        if (page is TimesheetView) ((TimesheetView)page).AddFinished(done);
        if (page is ListPanel) ((ListPanel)page).AddFinished(done);
        if (page is TablePanel) ((TablePanel)page).AddFinished(done);
        if (page is TimesheetReportForm) ((TimesheetReportForm)page).AddFinished(done);
        Find<Button>(page, 0).PerformClick();
        // Messages are pumped so that the page's finish, raised on this thread, can run. After 30
        // s the wait ends and the assert fails.
        DateTime end = DateTime.Now.AddSeconds(30);
        while (!finished && DateTime.Now < end)
            Application.DoEvents();
        Assert.True(finished);
        Assert.True(page.HasAccess(), page.GetAccessErrorText());
    }

    [Fact]
    public void TimesheetPageBuildsTheMonthsBalanceTimeSheetAndOvertimeRows()
    {
        using (TimesheetView page = new TimesheetView())
        {
            Load(page, 2031, 1);
            System.Data.DataTable hours = page.BuildPrimaryTable();
            Assert.Equal(3, hours.Rows.Count);
            Assert.Equal(20, hours.Columns.Count);
            Assert.Equal(TimeSpan.FromHours(10), hours.Rows[1][8]);
            Assert.Equal(TimeSpan.FromHours(10), hours.Rows[2][8]);
            // The second table gives hours as 8 h days, so 10 h becomes 1.25.
            Assert.Equal(10 / 8.0, (double)page.BuildSecondaryTable().Rows[2][8], 3);
            Assert.True(page.HasData());
            Assert.Equal((short)2031, page.GetLevel());
        }
    }

    /// <summary>
    /// The balance row is the entitlement less the hours logged in the year; care is the
    /// entitlement as it stands.
    /// </summary>
    [Fact]
    public void TimesheetPageBalanceLeavesCareUnreducedByTheHoursLogged()
    {
        int affected;
        string error;
        // These are Nowak's entitlements for 2031, followed by one 480-minute entry each of leave,
        // care leave and training on 5 January.
        Assert.True(EmployeeDataAccess.SaveEntry("Anna Nowak", new DateTime(2031, 1, 1), 160, 0, 16, 0, 24, (float)Assignment.PELNY_ETAT, 0, 0, out error), error);
        foreach (AbsenceKind kind in new[] { AbsenceKind.URLOP, AbsenceKind.CareLeave, AbsenceKind.SZKOLENIE })
            Assert.True(EmployeeDataAccess.ExecuteNonQuery("INSERT INTO HOURS_NEW (IMIE_NAZWISKO, ROK, MIESIAC, DZIEN, RODZAJ_PRACY, ILE_GODZ) VALUES ('Anna Nowak', 2031, 1, 5, @p0, 480)",
                "test", out affected, out error, (short)kind), error);
        using (TimesheetView page = new TimesheetView())
        {
            Load(page, 2031, 1);
            DataRow balance = page.BuildPrimaryTable().Rows[0];
            // Only the first value drops, to 160 − 8 = 152 for the one leave entry. Both 16 h
            // values stay as entered even though 8 h of care leave were logged.
            Assert.Equal(new object[] { TimeSpan.FromHours(152), TimeSpan.FromHours(16), TimeSpan.FromHours(16) }, new object[] { balance[2], balance[5], balance[7] });
        }
    }

    [Fact]
    public void YearPageBuildsTheYearsBalanceTimeSheetAndOvertimeRows()
    {
        using (ListPanel page = new ListPanel())
        {
            Load(page, 2031, 1);
            DataTable hours = page.BuildPrimaryTable();
            Assert.Equal(3, hours.Rows.Count);
            Assert.Equal(20, hours.Columns.Count);
            Assert.Equal(TimeSpan.FromHours(35), hours.Rows[1][10]);
            Assert.Equal(TimeSpan.FromHours(10), hours.Rows[2][8]);
            Assert.True(page.HasData());
        }
    }

    [Fact]
    public void RangePageListsEachEmployeeWithTheRangesOvertime()
    {
        using (TablePanel page = new TablePanel())
        {
            Load(page, 2031, 1, 2);
            DataTable hours = page.BuildPrimaryTable();
            Assert.Equal(new object[] { "Anna Nowak", "Ewa Lis" }, new object[] { hours.Rows[0][0], hours.Rows[1][0] });
            // For January to February, Nowak's overtime is 10 − 4 = 6 h and Lis's net shortfall is
            // shown as zero. The page reports the start year, start month, end year and end month.
            Assert.Equal(TimeSpan.FromHours(6), hours.Rows[0][8]);
            Assert.Equal(TimeSpan.Zero, hours.Rows[1][8]);
            Assert.Equal(new object[] { (short)2031, (byte)1, (short)2031, (byte)2 },
                new object[] { page.GetLevel(), page.GetPeriodIndex(), page.GetYearValue(), page.GetGroupIndex() });
        }
    }

    /// <summary>
    /// The table has a name column and 19 value columns. Cell j holds 90·j minutes or 1.5·j, so K2
    /// is 3 h or 3.0.
    /// </summary>
    private static DataTable Table(int rows, Type type)
    {
        DataTable table = new DataTable();
        table.Columns.Add("Nazwisko", typeof(string));
        for (int j = 1; j < 20; j++)
            table.Columns.Add("K" + j, type);
        for (int i = 0; i < rows; i++)
        {
            DataRow row = table.Rows.Add("P" + i);
            for (int j = 1; j < 20; j++)
                row[j] = type == typeof(TimeSpan) ? (object)TimeSpan.FromMinutes(90 * j) : 1.5 * j;
        }
        return table;
    }

    /// <summary>
    /// Prints on the default printer as the explorer's Print button does (RunPrint: no dialog, errors
    /// to the handler) and returns how many pages the printer's PrintPage handler produced.
    /// </summary>
    private static int PrintedPages(MonthlyPrinterBase job)
    {
        string error = null;
        int pages = 0;
        // Errors reach this handler. The PrintDocument is a private field of ComponentBase, and
        // its PrintPage event fires once per page, so counting the events gives the page count.
        job.AddErrorHandler(delegate(string text, MessageSeverity severity) { error = text; });
        ((PrintDocument)typeof(ComponentBase).GetField("PrintDocument2", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(job)).PrintPage += delegate { pages++; };
        job.Print("Statystyka", false);
        Assert.Null(error);
        return pages;
    }

    [Fact]
    public void ExplorerPrintersLayTheirTablesOutOverPages()
    {
        Assert.Equal(1, PrintedPages(new ListExporter(Table(3, typeof(TimeSpan)), ReportContext.Selected, 2031)));
        Assert.Equal(1, PrintedPages(new ChartExporter(Table(3, typeof(double)), ReportContext.All, 2031)));
        Assert.Equal(1, PrintedPages(new SortExporter(Table(3, typeof(TimeSpan)), ReportContext.Selected, 2031, 2, "Anna Nowak")));
        // 80 rows do not fit on one page.
        Assert.True(PrintedPages(new ViewExporter(Table(80, typeof(TimeSpan)), ReportContext.Selected, 2031, 2)) > 1);
    }

    private static PdfDocument CreatePdf(PdfReportBase report)
    {
        string path = Path.Combine(Path.GetTempPath(), "grafik-" + Guid.NewGuid().ToString("N") + ".pdf");
        using (Timer timer = new Timer())
        {
            timer.Interval = 50;
            timer.Tick += delegate
            {
                // CreatePdf shows PrintOptionsDialog modally, and this timer accepts it with OK.
                // OpenForms is copied first because closing a form changes it.
                foreach (Form form in new System.Collections.Generic.List<Form>(System.Linq.Enumerable.Cast<Form>(Application.OpenForms)))
                {
                    if (form is PrintOptionsDialog)
                        form.DialogResult = DialogResult.OK;
                }
            };
            timer.Start();
            Assert.Null(report.CreatePdf(path));
        }
        return PdfReader.Open(path, PdfDocumentOpenMode.Import);
    }

    [Fact]
    public void MonthStatisticsPdfIsTitledWithTheMonth()
    {
        PdfDocument pdf = CreatePdf(new ViewQuery(Table(4, typeof(double)), ReportContext.All, 2, 2031));
        Assert.Equal(1, pdf.PageCount);
        // Month 2 is looked up at index 1 of MonthNames.Names.
        Assert.Contains(MonthNames.Names[1].ToLower() + ", 2031", pdf.Info.Title);
    }

    /// <summary>
    /// TimesheetReportForm cannot be built here: its browser's address is a hidden string, so the
    /// constructor throws. The PDF and the printer only read the employee's name from it.
    /// </summary>
    [Fact]
    public void EmployeeRangeTableWithItsCountColumnIsWrittenToPdfAndPrinted()
    {
        // GetUninitializedObject skips the constructor, so only lastEmployeeText is set and every
        // other field stays at its default.
        TimesheetReportForm form = (TimesheetReportForm)System.Runtime.Serialization.FormatterServices.GetUninitializedObject(typeof(TimesheetReportForm));
        typeof(TimesheetReportForm).GetField("lastEmployeeText", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(form, "Anna Nowak");
        DataTable table = new DataTable();
        table.Columns.Add("", typeof(string));
        table.Columns.Add("Dni", typeof(int));
        table.Columns.Add("Praca", typeof(TimeSpan));
        table.Rows.Add("Plan", 20, TimeSpan.FromHours(160));
        table.Rows.Add("Wykonanie", 21, TimeSpan.FromHours(166));
        PdfDocument pdf = CreatePdf(new SummaryQuery(table, ReportContext.Selected, 2031, 1, 2031, 2, form));
        Assert.Equal(1, pdf.PageCount);
        Assert.EndsWith("Anna Nowak", pdf.Info.Title);
        Assert.Equal(1, PrintedPages(new SummaryExporter(table, ReportContext.Selected, 2031, 1, 2031, 2, form)));
    }

    [Fact]
    public void RangePageResultHoldsOnlyForItsRangeAndAnEndBeforeTheStartMovesTheStart()
    {
        using (TablePanel page = new TablePanel())
        {
            Load(page, 2031, 1, 2);
            Assert.True(page.HasData());
            // Moving the end month to March makes the loaded January–February result stale.
            Find<ComboBox>(page, 3).SelectedIndex = 2;
            Assert.False(page.HasData());
            // With the start set to June (index 5) and then the end to April (index 3), the start
            // is pulled back to April.
            Find<ComboBox>(page, 1).SelectedIndex = 5;
            Find<ComboBox>(page, 3).SelectedIndex = 3;
            Assert.Equal(3, Find<ComboBox>(page, 1).SelectedIndex);
        }
    }

    [Fact]
    public void PrintButtonPrintsTheYearPagesTable()
    {
        using (ListPanel page = new ListPanel())
        {
            Load(page, 2031, 1);
            using (ListExporter printer = new ListExporter(page.BuildPrimaryTable(), page.GetContext(), page.GetLevel()))
                Assert.Equal(1, PrintedPages(printer));
        }
    }
}
