using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Printing;

/// <summary>
/// Prints the year's work-time table (ListPanel), titled like its PDF twin VariantSection. Columns 0
/// and 2 are drawn in the chm font and every other column in chl.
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
        string header = StringResources.esp(563557308) + chx + StringResources.esp(563556639);
        e.Graphics.DrawString(header, chi, Brushes.Black, left, e.MarginBounds.Top);
    }

    protected override void PrintCell(PrintPageEventArgs e, string text, Rectangle bounds, StringFormat format, int column)
    {
        if (column == 0 || column == 2)
            e.Graphics.DrawString(text, chm, Brushes.Black, bounds, format);
        else
            e.Graphics.DrawString(text, chl, Brushes.Black, bounds, format);
    }
}
