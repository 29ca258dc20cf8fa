/*
 * Builds a table PDF report for a month span labelled with a caller-given period-type text.
 * Year/month pairs become first-of-month dates, and tipTimp is added to both the document title
 * and the page header. Start, page and finish handlers are kept as multicast delegates, and
 * CreatePdf wraps the base build with the start and finish calls. The page handler is called with
 * pageIndex 5 after page counting, 10 after document info and 15 after security. OnBeforeBuild
 * forwards the current value unchanged.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using PdfSharp;
using PdfSharp.Pdf;
using PdfSharp.Drawing;

sealed class NamedPdfReport : PdfTableReport
{
    #region MEMBRI

    private PdfReportBase.BuildStartedHandler buildStartedHandler;
    private PdfReportBase.PageHandler pageHandler;
    private PdfReportBase.BuildFinishedHandler buildFinishedHandler;
    private string tipTimp;
    private DateTime dateTimeDtStart;
    private DateTime dateTimeDtEnd;

    #endregion MEMBRI

    #region METODE_INSTANTA

    public NamedPdfReport(DataTable dt, ReportContext context, short @anIn, byte @lunaIn, short @anFin, byte @lunaFin, string @tip)
        : base(dt, context, @anIn)
    {
        // pageCount and pageIndex are base fields; pageCount starts at 1 here.
        pageCount = 1;
        tipTimp = @tip;
        dateTimeDtStart = new DateTime(@anIn,@lunaIn, 1);
        dateTimeDtEnd = new DateTime(@anFin, @lunaFin, 1);            
    }

    #region EVENIMENTE

    public override void AddBuildStartedHandler(PdfReportBase.BuildStartedHandler handler)
    {
        // Combine with null yields the handler alone; removing the last one leaves null, which
        // every raise below checks.
        buildStartedHandler = (PdfReportBase.BuildStartedHandler)Delegate.Combine(buildStartedHandler, handler);
    }

    public override void RemoveBuildStartedHandler(PdfReportBase.BuildStartedHandler handler)
    {
        buildStartedHandler = (PdfReportBase.BuildStartedHandler)Delegate.Remove(buildStartedHandler, handler);
    }

    public override void AddPageHandler(PdfReportBase.PageHandler handler)
    {
        pageHandler = (PdfReportBase.PageHandler)Delegate.Combine(pageHandler, handler);
    }

    public override void RemovePageHandler(PdfReportBase.PageHandler handler)
    {
        pageHandler = (PdfReportBase.PageHandler)Delegate.Remove(pageHandler, handler);
    }

    public override void AddBuildFinishedHandler(PdfReportBase.BuildFinishedHandler handler)
    {
        buildFinishedHandler = (PdfReportBase.BuildFinishedHandler)Delegate.Combine(buildFinishedHandler, handler);
    }

    public override void RemoveBuildFinishedHandler(PdfReportBase.BuildFinishedHandler handler)
    {
        buildFinishedHandler = (PdfReportBase.BuildFinishedHandler)Delegate.Remove(buildFinishedHandler, handler);
    }

    public override ReportResult CreatePdf(string rezCapat)
    {
        if (buildStartedHandler != null)
        {
            // Nothing catches an exception from base.CreatePdf, so a throw there skips
            // buildFinishedHandler and reaches the caller.
            buildStartedHandler();
        }

        ReportResult retQNouaTab = base.CreatePdf(rezCapat);

        if (buildFinishedHandler != null)
        {
            buildFinishedHandler();
        }

        return retQNouaTab;
    }

    #endregion EVENIMENTE

    protected override void CountPages()
    {
        // Base counting runs first, so handlers see pageIndex 5 only after pageCount is updated.
        base.CountPages();

        if (pageHandler != null)
        {
            pageIndex = 5;
            pageHandler(this, pageIndex);
        }
    }

    protected override void SetDocumentInfo()
    {
        base.SetDocumentInfo();

        // The end expands to its month's last day: Apr 2023 gives 30 Apr 2023. tipTimp is appended
        // after the closing resource text.
        DateTime dtEnd = new DateTime(dateTimeDtEnd.Year, dateTimeDtEnd.Month, DateTime.DaysInMonth(dateTimeDtEnd.Year, dateTimeDtEnd.Month));
        documentInfo.Title = StringResources.esp(563557214) + dateTimeDtStart.ToShortDateString() + StringResources.esp(563557176) + dtEnd.ToShortDateString() + StringResources.esp(563546704) + tipTimp;

        if (pageHandler != null)
        {
            pageIndex = 10;
            pageHandler(this, pageIndex);
        }
    }

    protected override void ApplySecurity()
    {
        base.ApplySecurity();

        if (pageHandler != null)
        {
            pageIndex = 15;
            pageHandler(this, pageIndex);
        }
    }

    protected override void DrawPageHeader(XGraphics xGraphics, double x, double y)
    {
        StringBuilder strBTimpTitle = new StringBuilder(512);

        // Dates sit on day 1, so this compares months. Both branches begin with the same resource
        // text and tipTimp, then use different connector text. The single-month branch, used when
        // the end is equal to or earlier than the start, shows only the start month and year.
        if (dateTimeDtEnd > dateTimeDtStart)
        {
            strBTimpTitle.Append(StringResources.esp(563557128));
            strBTimpTitle.Append(tipTimp);
            strBTimpTitle.Append(StringResources.esp(563559633));
            strBTimpTitle.Append(MonthNames.Names[dateTimeDtStart.Month - 1].ToLower());
            strBTimpTitle.Append(' ');
            strBTimpTitle.Append(dateTimeDtStart.Year.ToString());
            strBTimpTitle.Append(StringResources.esp(563557176));
            strBTimpTitle.Append(MonthNames.Names[dateTimeDtEnd.Month - 1].ToLower());
            strBTimpTitle.Append(' ');
            strBTimpTitle.Append(dateTimeDtEnd.Year.ToString());
        }
        else
        {
            strBTimpTitle.Append(StringResources.esp(563557128));
            strBTimpTitle.Append(tipTimp);
            strBTimpTitle.Append(StringResources.esp(563570096));
            strBTimpTitle.Append(MonthNames.Names[dateTimeDtStart.Month - 1].ToLower());
            strBTimpTitle.Append(' ');
            strBTimpTitle.Append(dateTimeDtStart.Year.ToString());
        }

        string strTimpTitle = strBTimpTitle.ToString();

        // Drawn in black TitleFont at the caller's x and y.
        xGraphics.DrawString(strTimpTitle, TitleFont, XBrushes.Black, x, y);
    }

    protected override void OnBeforeBuild()
    {
        if (pageHandler != null)
        {
            // Forwards the current pageIndex unchanged.
            pageHandler(this, pageIndex);
        }
    }

    #endregion METODE_INSTANTA
}
