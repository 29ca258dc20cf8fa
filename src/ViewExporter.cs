using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Printing;

/// <summary>
/// Prints the month's per-employee statistics (SummaryView), titled like its PDF twin ViewQuery.
/// </summary>
internal sealed class ViewExporter : MonthlyPrinterBase
{
    private byte month;

    public ViewExporter(DataTable table, ReportContext context, short year, byte month)
        : base(table, context, year)
    {
        this.month = month;
    }

    public ViewExporter(IContainer container, DataTable table, ReportContext context, short year, byte month)
        : base(container, table, context, year)
    {
        this.month = month;
    }

    protected override void PrintHeader(PrintPageEventArgs e, int left)
    {
        // This uses the same title builder as ViewQuery, so the printed and PDF headers match.
        e.Graphics.DrawString(ViewQuery.BuildTitle(month, reportPeriod), titleFont, Brushes.Black, left, e.MarginBounds.Top);
    }
}
