using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;

/// <summary>
/// Prints a report table page by page: the header line from the subclass, the column captions and
/// one row per table row. The first column is the row label; the others hold hours (Selected,
/// TimeSpan cells) or days (All, double cells).
/// </summary>
internal abstract class MonthlyPrinterBase : ComponentBase
{
    protected DataTable table;

    protected ReportContext context;

    /// <summary>
    /// The year or period the report covers, shown in the header.
    /// </summary>
    protected short reportPeriod;

    protected Font titleFont = new Font("Arial", 12, FontStyle.Bold | FontStyle.Underline);

    protected Font textFont = new Font("Arial", 8, FontStyle.Regular);

    protected Font boldFont = new Font("Arial", 8, FontStyle.Bold);

    private ErrorHandler2 errorHandler;

    private DurationFormatter formatter = new DurationFormatter();

    private int nextRow;

    protected MonthlyPrinterBase(DataTable table, ReportContext context, short period)
    {
        this.table = table;
        this.context = context;
        this.reportPeriod = period;
        PrintDocument2.DefaultPageSettings.Landscape = true;
    }

    protected MonthlyPrinterBase(IContainer container, DataTable table, ReportContext context, short period)
        : this(table, context, period)
    {
        container.Add(this);
    }

    public void AddErrorHandler(ErrorHandler2 handler)
    {
        errorHandler += handler;
    }

    /// <summary>
    /// Shows the pages in the print preview.
    /// </summary>
    public void Export(string name)
    {
        PrintDocument2.DocumentName = name;
        try
        {
            PreviewDialog.ShowDialog();
        }
        catch (Exception ex)
        {
            ReportError(ex.Message);
        }
    }

    /// <summary>
    /// Prints the pages, after the print dialog when showDialog is set.
    /// </summary>
    public void Print(string name, bool showDialog)
    {
        PrintDocument2.DocumentName = name;
        if (!PrintDialog2.PrinterSettings.IsValid)
        {
            ReportError(StringResources.esp(563545114));
            return;
        }
        if (showDialog && PrintDialog2.ShowDialog() != DialogResult.OK)
            return;
        try
        {
            PrintDocument2.Print();
        }
        catch (Exception ex)
        {
            ReportError(ex.Message);
        }
    }

    private void ReportError(string message)
    {
        if (errorHandler != null)
            errorHandler(message, MessageSeverity.Error);
    }

    protected virtual void PrintHeader(PrintPageEventArgs e, int left)
    {
    }

    protected virtual void PrintCell(PrintPageEventArgs e, string text, Rectangle bounds, StringFormat format, int column)
    {
        e.Graphics.DrawString(text, textFont, Brushes.Black, bounds, format);
    }

    protected override void HandleBeginPrint(object sender, PrintEventArgs e)
    {
        nextRow = 0;
    }

    protected override void HandlePrintPage(object sender, PrintPageEventArgs e)
    {
        Rectangle margins = e.MarginBounds;
        int left = margins.Left;
        PrintHeader(e, left);

        int rowHeight = textFont.Height + 6;
        int columns = table.Columns.Count;
        int labelWidth = margins.Width / 6;
        int valueWidth = columns > 1 ? (margins.Width - labelWidth) / (columns - 1) : 0;
        int y = margins.Top + titleFont.Height + rowHeight;

        StringFormat center = new StringFormat();
        center.Alignment = StringAlignment.Center;
        center.LineAlignment = StringAlignment.Center;
        StringFormat near = new StringFormat();
        near.LineAlignment = StringAlignment.Center;

        // Column captions, framed like the cells below them.
        for (int j = 0; j < columns; j++)
        {
            Rectangle cell = CellBounds(left, y, j, labelWidth, valueWidth, rowHeight * 2);
            e.Graphics.DrawRectangle(Pens.Black, cell);
            e.Graphics.DrawString(table.Columns[j].Caption, boldFont, Brushes.Black, cell, center);
        }
        y += rowHeight * 2;

        while (nextRow < table.Rows.Count && y + rowHeight <= margins.Bottom)
        {
            DataRow row = table.Rows[nextRow];
            for (int j = 0; j < columns; j++)
            {
                Rectangle cell = CellBounds(left, y, j, labelWidth, valueWidth, rowHeight);
                e.Graphics.DrawRectangle(Pens.Black, cell);
                PrintCell(e, FormatCell(row[j], j), cell, j == 0 ? near : center, j);
            }
            y += rowHeight;
            nextRow++;
        }

        e.HasMorePages = nextRow < table.Rows.Count;
    }

    private static Rectangle CellBounds(int left, int top, int column, int labelWidth, int valueWidth, int height)
    {
        if (column == 0)
            return new Rectangle(left, top, labelWidth, height);
        return new Rectangle(left + labelWidth + (column - 1) * valueWidth, top, valueWidth, height);
    }

    private string FormatCell(object value, int column)
    {
        if (value == DBNull.Value)
            return string.Empty;
        // Hours tables hold TimeSpan cells and days tables double ones; a count column (the
        // timesheet report's) prints as it is.
        if (column > 0 && value is TimeSpan)
            return formatter.FormatSignedDuration((TimeSpan)value);
        if (column > 0 && value is double)
            return formatter.FormatNumber((double)value);
        return value.ToString();
    }
}
