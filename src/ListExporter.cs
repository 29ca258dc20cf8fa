using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Printing;

/// <summary>
/// Prints the year's work-time table (ListPanel), titled like its PDF twin VariantSection. Columns 0
/// and 2 are drawn in the boldFont font and every other column in textFont.
/// </summary>
internal sealed class ListExporter : MonthlyPrinterBase
{
    public ListExporter(DataTable table, ReportContext context, short year)
        : base(table, context, year)
    {
    }

    public ListExporter(IContainer container, DataTable table, ReportContext context, short year)
        : base(container, table, context, year)
    {
    }

    protected override void PrintHeader(PrintPageEventArgs e, int left)
    {
        string header = StringResources.esp(563557308) + reportPeriod + StringResources.esp(563556639);
        e.Graphics.DrawString(header, titleFont, Brushes.Black, left, e.MarginBounds.Top);
    }

    protected override void PrintCell(PrintPageEventArgs e, string text, Rectangle bounds, StringFormat format, int column)
    {
        if (column == 0 || column == 2)
            e.Graphics.DrawString(text, boldFont, Brushes.Black, bounds, format);
        else
            e.Graphics.DrawString(text, textFont, Brushes.Black, bounds, format);
    }
}
