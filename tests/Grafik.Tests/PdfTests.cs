/*
 * Exercises the program's PDF export and printing against the shared test database. The
 * constructor installs a fallback font resolver when none is set and seeds eleven employees until
 * the static flag is set. Sheet builds a March 2024 schedule with one shift for the first employee
 * on day 4. Table reports and printers open modal dialogs, so CreateWithOptionsDialog and Printed
 * run a 50 ms WinForms timer that confirms those dialogs while the blocking call waits. Each test
 * writes to a fresh temporary path and reopens the file with PdfSharp to check pages, metadata or
 * content.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using PdfSharp;
using PdfSharp.Fonts;
using PdfSharp.Pdf;
using PdfSharp.Pdf.IO;
using Xunit;

/// <summary>
/// PDF export and printing: schedule sheets of March 2024 built from ScheduleGrid documents, table
/// reports from a DataTable, the report printers and the schedule's printers on the PDF printer.
/// </summary>
[Collection("Database")]
public class PdfTests
{
    private static readonly Calendar March = Calendar.Create(2024, 3);
    private static readonly string[] Names = { "Adamska Ewa", "Bąk Piotr", "Cichy Adam", "Dudek Ola", "Ekiert Jan", "Fik Marta", "Gil Anna", "Hak Ewa", "Igła Jan", "Jur Ola", "Kos Piotr" };

    private static bool seeded;

    public PdfTests(TestDatabase db)
    {
        // PdfSharp needs a resolver to measure and embed fonts; this check keeps any resolver
        // already installed rather than replacing it.
        if (GlobalFontSettings.FontResolver == null)
            GlobalFontSettings.FontResolver = new PdfSharp.Snippets.Font.FailsafeFontResolver();
        db.UseServer(db.Password, 3050);
        string error;
        // xUnit creates a new instance for every test, so the `!seeded` guard stops later
        // constructors from saving the same names again.
        for (int i = 0; i < Names.Length && !seeded; i++)
            Assert.True(EmployeeDataAccess.SaveEntry(Names[i], new DateTime(2024, 1, 1), 26, 0, 2, 0, 0, (float)Assignment.PELNY_ETAT, 0, 0, out error), error);
        seeded = true;
    }

    /// <summary>
    /// Takes the first `employees` names, so more than eleven makes Array.Copy throw; onCall
    /// selects AugmentedDaySchedule instead of ScheduleGrid, and row 0 gets a shift on day 4 so
    /// every sheet has at least one filled cell.
    /// </summary>
    private static ScheduleControl Sheet(string position, int employees, bool onCall = false)
    {
        List<TimeSlot> slots = new List<TimeSlot> { new TimeSlot(1, new TimeSpan(7, 0, 0), 480, 1) };
        CalendarData plan = new CalendarData(position, 2024, 3, 1, "Plan", ScheduleType.WSZYSTKIE_DNI, "", new List<SlotGroup> { new SlotGroup(1, slots) });
        string[] names = new string[employees];
        Array.Copy(Names, names, employees);
        ScheduleControl document = onCall ? new AugmentedDaySchedule(position, plan, March, names) : new ScheduleGrid(position, plan, March, names);
        TimeSpan start = TimeSpan.Zero, length = TimeSpan.Zero;
        Assert.True(document.AddShift(0, 4, 1, ref start, ref length, new Recurrence(AbsenceKind.None2), new ScheduleControl[0]));
        return document;
    }

    private static string TempPdf()
    {
        // The hyphen-free Guid gives each call its own file, so repeated or parallel runs never
        // overwrite each other's output.
        return Path.Combine(Path.GetTempPath(), "grafik-" + Guid.NewGuid().ToString("N") + ".pdf");
    }

    private static PdfDocument Read(string path)
    {
        // Import mode opens the saved file so its pages and document info can be inspected.
        return PdfReader.Open(path, PdfDocumentOpenMode.Import);
    }

    /// <summary>
    /// The table reports ask for the page size in PrintOptionsDialog; this answers it with its
    /// default (A4, colour) as soon as it shows.
    /// </summary>
    private static ReportResult CreateWithOptionsDialog(PdfReportBase report, string path)
    {
        // The timer ticks through the UI thread's message loop, and that loop keeps running while
        // CreatePdf shows the dialog modally, so the tick can close it; OpenForms is copied into a
        // list because closing a form changes the collection.
        using (System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer())
        {
            timer.Interval = 50;
            timer.Tick += delegate
            {
                foreach (Form form in new List<Form>(Application.OpenForms.Cast<Form>()))
                {
                    if (form is PrintOptionsDialog)
                        form.DialogResult = DialogResult.OK;
                }
            };
            timer.Start();
            // Returning inside the using block disposes the timer only after CreatePdf has
            // returned.
            return report.CreatePdf(path);
        }
    }

    /// <summary>
    /// Has a name column and nineteen TimeSpan columns K1 to K19; row i, column j holds 90*j + i
    /// minutes, so row 2, K3 is 272 minutes (4:32), and names repeat after eleven rows.
    /// </summary>
    private static DataTable HoursTable(int rows)
    {
        DataTable table = new DataTable();
        table.Columns.Add("Nazwisko", typeof(string));
        for (int j = 1; j < 20; j++)
            table.Columns.Add("K" + j, typeof(TimeSpan));
        for (int i = 0; i < rows; i++)
        {
            DataRow row = table.NewRow();
            row[0] = Names[i % Names.Length];
            for (int j = 1; j < 20; j++)
                row[j] = TimeSpan.FromMinutes(90 * j + i);
            table.Rows.Add(row);
        }
        return table;
    }

    [Fact]
    public void ScheduleSheetIsSavedAsPdfMarkedAsDemoWithoutOwner()
    {
        string path = TempPdf();
        ReportResult result = new SchedulePdfBuilder(Sheet("Oddział P", 2), PageSize.A4, true).CreatePdf(path);

        // A null ReportResult is what these tests take as success.
        Assert.Null(result);
        PdfDocument pdf = Read(path);
        Assert.Equal(1, pdf.PageCount);
        Assert.Contains("Oddział P", pdf.Info.Title);
        // With the third argument true and no owner window, the creator string ends in "
        // Demoversion".
        Assert.EndsWith(" Demoversion", pdf.Info.Creator);
    }

    [Fact]
    public void SchedulePagesHoldFiveEmployeesOnA4AndThirteenOnA3()
    {
        ScheduleControl document = Sheet("Oddział Q", 6);
        string a4 = TempPdf(), a3 = TempPdf();
        Assert.Null(new SchedulePdfBuilder(document, PageSize.A4, false).CreatePdf(a4));
        Assert.Null(new SchedulePdfBuilder(document, PageSize.A3, false).CreatePdf(a3));
        // Six employees exceed the five an A4 page holds, giving two pages; A3 holds thirteen, so
        // one page.
        Assert.Equal(2, Read(a4).PageCount);
        Assert.Equal(1, Read(a3).PageCount);

        // On-call layout: the second page's row shows the sixth employee's shift, not the first's.
        ScheduleControl onCall = Sheet("Oddział Q", 6, true);
        // Counts Tj (show-text) operators on page two; on A4 the sixth employee, row 5, is the one
        // on that page.
        Func<int> secondPageTexts = delegate
        {
            string path = TempPdf();
            Assert.Null(new SchedulePdfBuilder(onCall, PageSize.A4, false).CreatePdf(path));
            return PdfSharp.Pdf.Content.ContentReader.ReadContent(Read(path).Pages[1]).OfType<PdfSharp.Pdf.Content.Objects.COperator>().Count(op => op.OpCode.OpCodeName == PdfSharp.Pdf.Content.Objects.OpCodeName.Tj);
        };
        int withoutShift = secondPageTexts();
        TimeSpan start = TimeSpan.Zero, length = TimeSpan.Zero;
        Assert.True(onCall.AddShift(5, 4, 1, ref start, ref length, new Recurrence(AbsenceKind.None2), new ScheduleControl[0]));
        // A higher count shows row 5's own new shift is drawn on page two, not row 0's data
        // repeated.
        Assert.True(secondPageTexts() > withoutShift);
    }

    [Fact]
    public void SeveralSchedulesShareOneTimesheetPdfThreeToAnA4Page()
    {
        ScheduleControl[] documents = { Sheet("Oddział R", 1), Sheet("Oddział S", 1), Sheet("Oddział T", 1), Sheet("Oddział U", 1) };
        string a4 = TempPdf(), a3 = TempPdf();
        Assert.Null(new PdfScheduleDocument(documents, PageSize.A4, true).CreatePdf(a4));
        Assert.Null(new PdfScheduleDocument(documents, PageSize.A3, false).CreatePdf(a3));
        // Four single-employee schedules at three per A4 page give two pages; A3 fits all four on
        // one.
        Assert.Equal(2, Read(a4).PageCount);
        Assert.Equal(1, Read(a3).PageCount);
    }

    [Fact]
    public void TableReportIsBuiltFromADataTableWithTheDemoCreator()
    {
        string path = TempPdf();
        ReportResult result = CreateWithOptionsDialog(new DefaultSection(HoursTable(4), ReportContext.Selected, 2024), path);

        Assert.Null(result);
        PdfDocument pdf = Read(path);
        Assert.Equal(1, pdf.PageCount);
        // The expected creator suffix comes from StringResources rather than a literal.
        Assert.EndsWith(StringResources.esp(563556442), pdf.Info.Creator);
    }

    /// <summary>
    /// Prints as the main window's DocumentPrintClick and ReportPrintClick do (PrintWithDialog), with
    /// the print dialog confirmed by its OK button, and returns the PDF that lands on the PDF printer.
    /// </summary>
    private static PdfDocument Printed(PrintingBase printer)
    {
        // Unlike CreateWithOptionsDialog, this does not check the dialog type: it clicks the
        // accept button of any modal form that has one.
        using (System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer())
        {
            timer.Interval = 50;
            timer.Tick += delegate
            {
                foreach (Form form in new List<Form>(Application.OpenForms.Cast<Form>()))
                {
                    if (form.Modal && form.AcceptButton != null)
                        form.AcceptButton.PerformClick();
                }
            };
            timer.Start();
            return WindowTests.PrintedPdf(printer.PrintWithDialog);
        }
    }

    /// <summary>
    /// Each printed page holds the drawn sheet: the page bitmap lands as one image on it.
    /// </summary>
    private static void AssertEachPageHoldsItsSheet(PdfDocument pdf, int pages)
    {
        Assert.Equal(pages, pdf.PageCount);
        foreach (PdfPage page in pdf.Pages)
        {
            // Page images live under the /XObject resources; each entry is a reference resolved to
            // its dictionary, and exactly one must have /Subtype /Image.
            PdfDictionary images = page.Resources.Elements.GetDictionary("/XObject");
            Assert.NotNull(images);
            Assert.Single(images.Elements.Values.Cast<PdfItem>().Select(item => ((PdfSharp.Pdf.Advanced.PdfReference)item).Value).OfType<PdfDictionary>().Where(x => x.Elements.GetName("/Subtype") == "/Image"));
        }
    }

    [Fact]
    public void ActiveSchedulePrintsTenEmployeesToASheetPageAndFiveToAResultPage()
    {
        ScheduleControl document = Sheet("Oddział W", 11);
        // With eleven employees, ten per sheet page gives two pages and five per result page gives
        // three (5, 5, 1).
        AssertEachPageHoldsItsSheet(Printed(new GridSheetPrinter(document)), 2);
        AssertEachPageHoldsItsSheet(Printed(new ResultSheetRenderer(document)), 3);
    }

    [Fact]
    public void SaveFailureReachesTheWorkerResultHandlerAsAnError()
    {
        // The folder under the temp path does not exist, so saving the PDF there fails.
        string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"), "missing", "x.pdf");
        AsyncRecipientWorker worker = new AsyncRecipientWorker(new SchedulePdfBuilder(Sheet("Oddział V", 1), PageSize.A4, false));
        ManualResetEvent done = new ManualResetEvent(false);
        string message = null;
        MessageSeverity severity = MessageSeverity.Information;
        // The handler records the text and severity, then releases the wait below.
        worker.AddResultHandler(delegate (string text, MessageSeverity level) { message = text; severity = level; done.Set(); });

        worker.Run(path);

        // The worker reports through the window thread's message loop, as under a form.
        DateTime limit = DateTime.Now.AddSeconds(20);
        // DoEvents pumps this thread's messages so the worker's result can be delivered here;
        // after 20 seconds the loop stops, and WaitOne(0) then fails the test if no result
        // arrived.
        while (!done.WaitOne(10) && DateTime.Now < limit)
            Application.DoEvents();
        Assert.True(done.WaitOne(0));
        Assert.Equal(MessageSeverity.Error, severity);
        // The error message must name the file that could not be written.
        Assert.Contains("x.pdf", message);
    }
}
