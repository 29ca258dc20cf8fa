using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Printing;

/// <summary>
/// Prints one employee's month (ScheduleForm), titled like its PDF twin LabeledMonthlyReport: the
/// label, the month name and the year.
/// </summary>
internal sealed class SortExporter : MonthlyPrinterBase
{
    private byte month;
    private string label;

    public SortExporter(DataTable table, ReportContext context, short year, byte month, string label)
        : base(table, context, year)
    {
        this.month = month;
        this.label = label;
    }

    public SortExporter(IContainer container, DataTable table, ReportContext context, short year, byte month, string label)
        : base(container, table, context, year)
    {
        this.month = month;
        this.label = label;
    }

    protected override void PrintHeader(PrintPageEventArgs e, int left)
    {
        // month runs from 1 to 12, so month 3 reads Names[2].
        string header = Resx.PDFNaslov_Podacitabele + label + Resx.PDFNaslov_PodacitabeleOd + MonthNames.Names[month - 1].ToLower()
            + Resx.PDFNaslov_PodacitabeleZap + reportPeriod;
        e.Graphics.DrawString(header, titleFont, Brushes.Black, left, e.MarginBounds.Top);
    }
}
