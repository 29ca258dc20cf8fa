using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Printing;

/// <summary>
/// Prints one employee's time sheet over a range of months (TimesheetReportForm), titled like its
/// PDF twin SummaryQuery with the name the form last loaded.
/// </summary>
internal sealed class SummaryExporter : MonthlyPrinterBase
{
    private DateTime start;
    private DateTime end;
    private string name;

    public SummaryExporter(DataTable table, ReportContext context, short yearFrom, byte monthFrom, short yearTo, byte monthTo, TimesheetReportForm form)
        : base(table, context, yearFrom)
    {
        start = new DateTime(yearFrom, monthFrom, 1);
        end = new DateTime(yearTo, monthTo, 1);
        name = form.GetSelectedPeriodText();
    }

    public SummaryExporter(IContainer container, DataTable table, ReportContext context, short yearFrom, byte monthFrom, short yearTo, byte monthTo, TimesheetReportForm form)
        : this(table, context, yearFrom, monthFrom, yearTo, monthTo, form)
    {
        container.Add(this);
    }

    protected override void PrintHeader(PrintPageEventArgs e, int left)
    {
        e.Graphics.DrawString(SummaryQuery.BuildTitle(name, start, end), titleFont, Brushes.Black, left, e.MarginBounds.Top);
    }
}
