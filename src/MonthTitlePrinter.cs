/*
 * Prints a monthly report whose header names one month. The constructors pass table, context and
 * year to the base class and keep the 1-based month number, which the header combines with the
 * base class's period text.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Printing;

internal sealed class MonthTitlePrinter : MonthlyPrinterBase
{
    protected byte monthNumber;
    
    public MonthTitlePrinter(System.Data.DataTable table, ReportContext context, short year, byte month) : base(table, context, year)
    {
   this.monthNumber = month;
    }
    
    public MonthTitlePrinter(System.ComponentModel.IContainer container, System.Data.DataTable table, ReportContext context, short year, byte month) : base(container, table, context, year)
    {
   this.monthNumber = month;
    }

   /// <summary>
   /// Builds the title from the month name, lower-cased, and the base class's reportPeriod value, then draws
   /// it at the top margin.
   /// </summary>
   protected override void PrintHeader(System.Drawing.Printing.PrintPageEventArgs e, int margin)
   {
      // The month number is 1-based, so month 3 reads Names[2].
      string startMonthName = MonthNames.Names[monthNumber - 1].ToLower();
   string text = StringResources.esp(563556365) + startMonthName + StringResources.esp(563569888) + reportPeriod + StringResources.esp(563556639);
      Graphics g = e.Graphics;
      Brush blackBrush = Brushes.Black;
      float top = (float)e.MarginBounds.Top;
      g.DrawString(text, titleFont, blackBrush, (float)margin, top);
   }
}
