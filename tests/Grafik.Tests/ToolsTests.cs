using System;
using System.IO;
using System.Windows.Forms;
using PdfSharp;
using PdfSharp.Fonts;
using PdfSharp.Pdf;
using PdfSharp.Pdf.IO;
using Xunit;

/// <summary>
/// Tools and editing windows: the year view of a roster as PDF, the days-off calendar.
/// </summary>
public class ToolsTests
{
    public ToolsTests()
    {
        // The font resolver is global to the process, so it is installed only when none is there
        // yet.
        if (GlobalFontSettings.FontResolver == null)
            GlobalFontSettings.FontResolver = new PdfSharp.Snippets.Font.FailsafeFontResolver();
    }

    [Fact]
    public void YearViewOfARosterIsSavedAsPdf()
    {
        // A unique name keeps parallel runs from writing the same file.
        string path = Path.Combine(Path.GetTempPath(), "grafik-" + Guid.NewGuid().ToString("N") + ".pdf");
        DocumentView2 view = new DocumentView2("Oddział R", 2024);

        ReportResult result = new CalendarReportRenderer(view, PageSize.A4).CreatePdf(path);

        // A null result means the PDF was written without error.
        Assert.Null(result);
        PdfDocument pdf = PdfReader.Open(path, PdfDocumentOpenMode.Import);
        Assert.Equal(1, pdf.PageCount);
        Assert.Contains("Oddział R", pdf.Info.Title);
        Assert.Contains("2024", pdf.Info.Title);
    }

    [Fact]
    public void DaysOffCalendarAsksBeforeAChangeAndUndoesIt()
    {
        CalendarControl calendar = new CalendarControl();
        calendar.SetStartDate(new DateTime(2024, 3, 1));
        int norm = calendar.GetCalendar().GetWorkingHours();
        bool cancel = true;
        ChangingEventArgs asked = null;
        // While cancel is true the handler records the question and refuses the change.
        calendar.AddChanging(delegate (object sender, ChangingEventArgs e) { asked = e; e.SetCancel(cancel); });

        // 4 March 2024 is a Monday: the first click makes it a free day.
        Assert.False(calendar.ChangeDay(4));
        // Worked: refusing leaves the total at the norm, while the offered balance is the norm
        // less the 8 hours of the freed day.
        Assert.Equal(norm, asked.GetTotal());
        Assert.Equal(norm - 8, asked.GetBalance());
        Assert.False(calendar.IsChanged());

        cancel = false;
        Assert.True(calendar.ChangeDay(4));
        // GetDays is zero-based, so index 3 is the 4th of March.
        Assert.Equal(PageState.Saturday, calendar.GetCalendar().GetDays()[3].State);
        Assert.Equal(-8, calendar.GetFirstValue());
        Assert.Equal(-1, calendar.GetSecondValue());
        Assert.Equal(1, calendar.GetThirdValue());

        // Undo takes back the accepted change and restores the norm.
        calendar.Undo();
        Assert.False(calendar.IsChanged());
        Assert.Equal(norm, calendar.GetCalendar().GetWorkingHours());
    }

    [Fact]
    public void ADayMadeFreeIsMadeOrdinaryAgainByClicking()
    {
        ScheduleSettingsPanel panel = new ScheduleSettingsPanel(new DateTime(2027, 1, 1));
        CalendarControl calendar = (CalendarControl)typeof(ScheduleSettingsPanel).GetField("_Calendar", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(panel);
        // A Windows Forms timer ticks on the UI thread while a modal box runs, so each question is
        // answered Yes instead of blocking ChangeDay.
        using (Timer timer = new Timer { Interval = 50 })
        {
            timer.Tick += delegate
            {
                Form box = System.Linq.Enumerable.LastOrDefault(System.Linq.Enumerable.Cast<Form>(Application.OpenForms), f => f.Modal);
                if (box != null) box.DialogResult = DialogResult.Yes;
            };
            timer.Start();
            Assert.Equal(168, calendar.GetCalendar().GetWorkingHours());

            // 4 January 2027 is a Monday.
            Assert.True(calendar.ChangeDay(4));
            // Worked: a Monday made free takes 8 hours off, 168 to 160; the second click puts them
            // back.
            Assert.Equal(160, calendar.GetCalendar().GetWorkingHours());
            Assert.True(calendar.ChangeDay(4));
            Assert.Equal(168, calendar.GetCalendar().GetWorkingHours());
        }
    }

    [Fact]
    public void ASundayBecomingAnOrdinaryDayRaisesTheNorm()
    {
        CalendarControl calendar = new CalendarControl();
        calendar.SetStartDate(new DateTime(2024, 3, 1));
        int norm = calendar.GetCalendar().GetWorkingHours();

        // 3 March 2024 is a Sunday: a click makes a holiday an ordinary day.
        Assert.True(calendar.ChangeDay(3));

        // Worked: a Sunday made ordinary adds its 8 hours to the norm.
        Assert.Equal(norm + 8, calendar.GetCalendar().GetWorkingHours());
        Assert.Equal(8, calendar.GetFirstValue());
        Assert.Equal(-1, calendar.GetFourthValue());
    }
}
