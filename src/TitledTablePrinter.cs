using System.Windows.Forms;
using System.Drawing.Printing;
using System.Drawing;

/// <summary>
/// Prints a table with a titled page header. Columns 2 and 4 are drawn in the boldFont font and every
/// other column in textFont.
/// </summary>
internal sealed class TitledTablePrinter : MonthlyPrinterBase
{
    #region Definition
    protected string Heading;
    #endregion

    #region Constructors
    public TitledTablePrinter(System.Data.DataTable table, ReportContext context, short period, string heading)
        : base(table, context, period)
    {
        Heading = heading;
    }

    public TitledTablePrinter(System.ComponentModel.IContainer container, System.Data.DataTable table, ReportContext context, short period, string heading)
        : base(container, table, context, period)
    {
        Heading = heading;
    }
    #endregion

    #region Methods
    protected override void PrintHeader(PrintPageEventArgs e, int left)
    {
        string header = null;
        // The header is two resource strings around Heading, followed by reportPeriod. It is drawn in titleFont
        // at the top margin, starting at the given left offset.
        header = StringResources.esp(563557251) + this.Heading + StringResources.esp(563557229) + reportPeriod;
        e.Graphics.DrawString(header, titleFont, Brushes.Black, left, e.MarginBounds.Top);
    }

    protected override void PrintCell(PrintPageEventArgs e, string text, Rectangle bounds, StringFormat format, int column)
    {
        if ((column == 2) || (column == 4))
            e.Graphics.DrawString(text, boldFont, Brushes.Black, bounds, format);
        else
            e.Graphics.DrawString(text, textFont, Brushes.Black, bounds, format);
    }
    #endregion
}
