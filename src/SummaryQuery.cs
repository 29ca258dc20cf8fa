using System;
using System.Data;
using System.Text;
using PdfSharp;
using PdfSharp.Drawing;
using PdfSharp.Pdf;

/// <summary>
/// PDF of one employee's time sheet over a range of months (TimesheetReportForm page). Its table
/// has fewer columns than the monthly tables and mixes time, day and count cells, so it lays out
/// its own page: the title, the column captions, one band per row and the usual footer.
/// </summary>
internal sealed class SummaryQuery : PdfReport
{
    private BuildStartedHandler buildStarted;
    private PageHandler pageHandler;
    private BuildFinishedHandler buildFinished;
    private DateTime start;
    private DateTime end;
    private string name;

    /// <summary>
    /// Months must be 1 to 12. The employee's name is read from the form now, as the PDF may be
    /// built on another thread.
    /// </summary>
    public SummaryQuery(DataTable table, ReportContext context, short yearFrom, byte monthFrom, short yearTo, byte monthTo, TimesheetReportForm form)
        : base(table, context, yearFrom)
    {
        start = new DateTime(yearFrom, monthFrom, 1);
        end = new DateTime(yearTo, monthTo, 1);
        name = form.GetSelectedPeriodText();
        pageCount = 1;
    }

    /// <summary>
    /// The title of the PDF and of its printed twin SummaryExporter, worded as NamedPdfReport's: the
    /// name and the range, or the start month alone when the end is not later.
    /// </summary>
    public static string BuildTitle(string name, DateTime start, DateTime end)
    {
        StringBuilder title = new StringBuilder(512);
        title.Append(StringResources.esp(563557128));
        title.Append(name);
        title.Append(StringResources.esp(end > start ? 563559633 : 563570096));
        title.Append(MonthNames.Names[start.Month - 1].ToLower()).Append(' ').Append(start.Year);
        if (end > start)
        {
            title.Append(StringResources.esp(563557176));
            title.Append(MonthNames.Names[end.Month - 1].ToLower()).Append(' ').Append(end.Year);
        }
        return title.ToString();
    }

    public override void AddBuildStartedHandler(BuildStartedHandler handler) { buildStarted += handler; }
    public override void RemoveBuildStartedHandler(BuildStartedHandler handler) { buildStarted -= handler; }
    public override void AddPageHandler(PageHandler handler) { pageHandler += handler; }
    public override void RemovePageHandler(PageHandler handler) { pageHandler -= handler; }
    public override void AddBuildFinishedHandler(BuildFinishedHandler handler) { buildFinished += handler; }
    public override void RemoveBuildFinishedHandler(BuildFinishedHandler handler) { buildFinished -= handler; }

    public override ReportResult CreatePdf(string path)
    {
        if (buildStarted != null)
            buildStarted();
        ReportResult result = base.CreatePdf(path);
        if (buildFinished != null)
            buildFinished();
        return result;
    }

    protected override void CountPages()
    {
        base.CountPages();
        Report(5);
    }

    protected override void SetDocumentInfo()
    {
        base.SetDocumentInfo();
        DateTime last = new DateTime(end.Year, end.Month, DateTime.DaysInMonth(end.Year, end.Month));
        documentInfo.Title = StringResources.esp(563557214) + start.ToShortDateString() + StringResources.esp(563557176) + last.ToShortDateString()
            + StringResources.esp(563546704) + name;
        Report(10);
    }

    protected override void ApplySecurity()
    {
        base.ApplySecurity();
        Report(15);
    }

    /// <summary>
    /// Returns null when the file is saved and an error result when saving throws.
    /// </summary>
    protected override ReportResult BuildDocument(string path)
    {
        PdfPage page = document.AddPage();
        page.Size = pageSize;
        page.Orientation = pageSize == PageSize.A4 ? PageOrientation.Landscape : PageOrientation.Portrait;
        XGraphics g = XGraphics.FromPdfPage(page);
        double margin = XUnit.FromMillimeter(15).Point;
        double band = XUnit.FromMillimeter(10).Point;
        double head = XUnit.FromMillimeter(15).Point;
        double width = page.Width.Point - 2 * margin;
        double labelWidth = XUnit.FromMillimeter(45).Point;
        int columns = Table.Columns.Count;
        double valueWidth = columns > 1 ? (width - labelWidth) / (columns - 1) : 0;
        ReportDate = DateTime.Now;
        g.DrawString(BuildTitle(name, start, end), TitleFont, XBrushes.Black, margin, XUnit.FromMillimeter(25).Point);
        Report(20);

        double top = XUnit.FromMillimeter(35).Point;
        XRect frame = new XRect(margin, top, width, head + band * Table.Rows.Count);
        g.DrawRectangle(ThickPen, frame);
        g.DrawLine(MediumPen, margin, top + head, margin + width, top + head);
        for (int j = 0; j < columns; j++)
        {
            XRect cell = j == 0 ? new XRect(margin, top, labelWidth, head) : new XRect(margin + labelWidth + (j - 1) * valueWidth, top, valueWidth, head);
            if (j > 0)
                g.DrawLine(MediumPen, cell.Left, top, cell.Left, frame.Bottom);
            new TextBlockWriter(g).DrawString(Table.Columns[j].ColumnName, SmallBoldFont, XBrushes.Black, cell, CenterFormat);
        }
        for (int i = 0; i < Table.Rows.Count; i++)
        {
            double y = top + head + i * band;
            for (int j = 0; j < columns; j++)
            {
                XRect cell = j == 0 ? new XRect(margin + XUnit.FromMillimeter(2).Point, y, labelWidth, band) : new XRect(margin + labelWidth + (j - 1) * valueWidth, y, valueWidth, band);
                g.DrawString(FormatCell(Table.Rows[i][j]), j == 0 ? SmallBoldFont : SmallFont, XBrushes.Black, cell, j == 0 ? LeftMiddleFormat : CenterFormat);
            }
            g.DrawLine(ThinPen, margin, y + band, margin + width, y + band);
            pageIndex += 10;
            OnBeforeBuild();
        }

        // The footer as in the monthly tables: page, date, and the notice without an owner or
        // after the expiry.
        StringBuilder footer = new StringBuilder(512);
        footer.Append(StringResources.esp(563557002) + pageNumber + StringResources.esp(563556988) + pageCount);
        footer.Append(StringResources.esp(563556962) + ReportDate);
        if (String.IsNullOrEmpty(SettingsHub.GetOwner()) || SettingsHub.GetExpiry() < DateTime.Now)
            footer.Append(StringResources.esp(563558200) + System.Windows.Forms.Application.ProductVersion + StringResources.esp(563558163));
        g.DrawString(footer.ToString(), SmallFont, XBrushes.Black, new XRect(margin, frame.Bottom, width, band), RightMiddleFormat);
        g.DrawString(StringResources.esp(563556921), SmallFont, XBrushes.Black, new XRect(margin, frame.Bottom + HeaderFont.Height * 3, width, band), LeftMiddleFormat);

        Report(90);
        ReportResult result = null;
        try
        {
            document.Save(path);
        }
        catch (Exception ex)
        {
            result = new ReportResult(ex.Message + StringResources.esp(563556594), MessageSeverity.Error);
        }
        Report(100);
        return result;
    }

    private string FormatCell(object value)
    {
        if (value is TimeSpan)
            return Layout.FormatSignedDuration((TimeSpan)value);
        if (value is double)
            return Layout.FormatNumber((double)value);
        return value.ToString();
    }

    protected override void OnBeforeBuild()
    {
        if (pageHandler != null)
            pageHandler(this, pageIndex);
    }

    private void Report(int value)
    {
        pageIndex = value;
        OnBeforeBuild();
    }
}
