/*
 * Draws a title for a report of hours worked by a named subject at the top margin whenever
 * MonthlyPrinterBase calls PrintHeader. The name and the start and end months are fixed in the
 * constructors, and months are stored as first-of-month dates. The title covers the range when the
 * end month comes after the start month, and only the start month otherwise. Unlike the other
 * month-range titles, this one ends without a full stop.
 */
using System;
using System.Data;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.Text;
using System.Windows.Forms;

sealed class NamedMonthRangePrinter : MonthlyPrinterBase
{
    #region Zmienne
    /// <summary>
    /// Placed after the fixed words in both title forms; StringBuilder.Append adds nothing for a
    /// null string, so a null name leaves a gap with no error.
    /// </summary>
    protected string label;
    private DateTime periodStart;
    private DateTime periodEnd;
    #endregion

    public NamedMonthRangePrinter(
        DataTable dt,
        ReportContext m,
        short startYear,
        byte startMonth,
        short endYear,
        byte endMonth,
        string name)
        : base(dt, m, startYear)
    {
        this.label = name;
        // The day is fixed at 1 so that only year and month take part in the comparison in
        // PrintHeader.
        this.periodStart = new DateTime(startYear, startMonth, 1);
        this.periodEnd = new DateTime(endYear, endMonth, 1);
    }



    public NamedMonthRangePrinter(
        IContainer container,
        DataTable dt,
        ReportContext m,
        short startYear,
        byte startMonth,
        short endYear,
        byte endMonth,
        string name)
        : base(container, dt, m, startYear)
    {
        this.label = name;
        this.periodStart = new DateTime(startYear, startMonth, 1);
        this.periodEnd = new DateTime(endYear, endMonth, 1);
    }

    protected override void PrintHeader(
        PrintPageEventArgs e, int left)
    {
        StringBuilder text = new StringBuilder(512);

        // An end equal to or before the start prints only the start month.
        if (this.periodEnd > this.periodStart)
        {
            text.Append("raport godzin przepracowanych przez ");
            text.Append(this.label);
            text.Append(" za okres ");
            // Months are 1-based while Names is indexed from 0, so one is subtracted.
            text.Append(MonthNames.Names[this.periodStart.Month - 1].ToLower());
            text.Append(' ');
            text.Append(this.periodStart.Year);
            text.Append(" do ");
            text.Append(MonthNames.Names[this.periodEnd.Month - 1].ToLower());
            text.Append(' ');
            text.Append(this.periodEnd.Year);
        }
        else
        {
            text.Append("raport godzin przepracowanych przez ");
            text.Append(this.label);
            text.Append(" za ");
            text.Append(MonthNames.Names[this.periodStart.Month - 1].ToLower());
            text.Append(' ');
            text.Append(this.periodStart.Year);
        }

        string header = text.ToString();
        e.Graphics.DrawString(header, titleFont, Brushes.Black,
            left, e.MarginBounds.Top);
    }
}
