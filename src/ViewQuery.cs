using System.Data;
using PdfSharp.Drawing;

/// <summary>
/// PDF of the month's per-employee statistics (SummaryView page). It reports start, progress (5,
/// 10, 15) and finish like MonthlyReport, the timesheet page's month PDF.
/// </summary>
internal sealed class ViewQuery : PdfTableReport
{
    private BuildStartedHandler buildStarted;
    private PageHandler pageHandler;
    private BuildFinishedHandler buildFinished;
    private byte month;

    /// <summary>
    /// month must be 1 to 12; the title reads its name.
    /// </summary>
    public ViewQuery(DataTable table, ReportContext context, byte month, short year) : base(table, context, year)
    {
        this.month = month;
        pageCount = 1;
    }

    /// <summary>
    /// The title of the PDF and of its printed twin ViewExporter: the month's name and the year.
    /// </summary>
    public static string BuildTitle(byte month, short year)
    {
        return Resx.OBRACUNSLIPE_CSSIzvod_Podnaslov + MonthNames.Names[month - 1].ToLower() + Resx.PDFNaslov_PodacitabeleZap + year
            + StringResources.esp(563556770);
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
        documentInfo.Title = BuildTitle(month, RowLimit);
        Report(10);
    }

    protected override void ApplySecurity()
    {
        base.ApplySecurity();
        Report(15);
    }

    protected override void DrawPageHeader(XGraphics g, double x, double y)
    {
        g.DrawString(BuildTitle(month, RowLimit), TitleFont, XBrushes.Black, x, y);
    }

    protected override void OnBeforeBuild()
    {
        if (pageHandler != null)
            pageHandler(this, pageIndex);
    }

    private void Report(int value)
    {
        if (pageHandler != null)
        {
            pageIndex = value;
            pageHandler(this, pageIndex);
        }
    }
}
