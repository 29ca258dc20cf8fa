using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Printing;

/// <summary>
/// Prints the year's per-employee statistics (SummaryController), titled like its PDF twin
/// DefaultSection.
/// </summary>
internal sealed class ChartExporter : MonthlyPrinterBase
{
    public ChartExporter(DataTable table, ReportContext context, short year)
        : base(table, context, year)
    {
    }

    public ChartExporter(IContainer container, DataTable table, ReportContext context, short year)
        : base(container, table, context, year)
    {
    }

    protected override void PrintHeader(PrintPageEventArgs e, int left)
    {
        // The title is two resource strings around reportPeriod, drawn at the page's top margin
        // from the left edge given.
        string header = StringResources.esp(563557308) + reportPeriod + StringResources.esp(563556770);
        e.Graphics.DrawString(header, titleFont, Brushes.Black, left, e.MarginBounds.Top);
    }
}
