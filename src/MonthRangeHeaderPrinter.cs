/*
 * Draws a one-line work-time table title at the top margin whenever MonthlyPrinterBase calls
 * PrintHeader. Both constructors pass the start year to the base and store the start and end as
 * first-of-month dates. PrintHeader writes a range title when the end month comes after the start
 * month, and a single-month title otherwise, using lower-cased names from MonthNames.
 */
using System;
using System.Data;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.Text;
using System.Windows.Forms;

sealed class MonthRangeHeaderPrinter : MonthlyPrinterBase
{
    #region Zmienne
    private DateTime periodStart;
    private DateTime periodEnd;
    #endregion

    public MonthRangeHeaderPrinter(DataTable dt, ReportContext m, short startYear, byte startMonth,
        short endYear, byte endMonth)
        : base(dt, m, startYear)
    {
        // The day is fixed at 1, so only year and month count in the comparison in PrintHeader; a
        // month outside 1-12 throws here.
        this.periodStart = new DateTime(startYear, startMonth, 1);
        this.periodEnd = new DateTime(endYear, endMonth, 1);
    }

    public MonthRangeHeaderPrinter(IContainer container, DataTable dt, ReportContext m, short startYear,
        byte startMonth, short endYear, byte endMonth)
        : base(container, dt, m, startYear)
    {
        this.periodStart = new DateTime(startYear, startMonth, 1);
        this.periodEnd = new DateTime(endYear, endMonth, 1);
    }


    protected override void PrintHeader(
        PrintPageEventArgs e, int left)
    {
        StringBuilder text = new StringBuilder(512);

        // An end equal to or before the start prints only the start month, so a reversed range
        // does not produce a backwards title.
        if (this.periodEnd > this.periodStart)
        {
            text.Append("tabela czasu pracy za okres ");
            // Months are 1-based while Names is indexed from 0, which is why one is subtracted.
            text.Append(MonthNames.Names[this.periodStart.Month - 1].ToLower());
            text.Append(' ');
            text.Append(this.periodStart.Year);
            text.Append(" do ");
            text.Append(MonthNames.Names[this.periodEnd.Month - 1].ToLower());
            text.Append(' ');
            text.Append(this.periodEnd.Year);
            text.Append('.');
        }
        else
        {
            text.Append("tabela czasu pracy za ");
            text.Append(MonthNames.Names[this.periodStart.Month - 1].ToLower());
            text.Append(' ');
            text.Append(this.periodStart.Year);
            text.Append('.');
        }

        string header = text.ToString();
        // The title is placed at the page's top margin, at the horizontal position the caller
        // passes in.
        e.Graphics.DrawString(header, titleFont, Brushes.Black, 
            left, e.MarginBounds.Top);
    }
}
