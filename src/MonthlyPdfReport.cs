/*
 * Builds a table PDF report for a span of months. The constructor turns year/month pairs into
 * first-of-month dates. SetDocumentInfo titles the document from the start date to the last day of
 * the end month, and DrawPageHeader prints the month names and years. Start, page and finish
 * handlers are stored as multicast delegates. CreatePdf raises start before the base build and
 * finish after it, and the page handler receives the pageIndex values set in the overridden build
 * hooks.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using PdfSharp;
using PdfSharp.Pdf;
using PdfSharp.Drawing;

sealed class MonthlyPdfReport : PdfTableReport
{
    #region MEMBRI

    private PdfReportBase.BuildStartedHandler openingHandler;
    private PdfReportBase.PageHandler progressHandler;
    private PdfReportBase.BuildFinishedHandler finishedHandler;
    private DateTime dateTimeDtStart;
    private DateTime dateTimeDtEnd;

    #endregion MEMBRI

    #region METODE_INSTANTA

    /// <summary>
    /// The base receives only the start year; each date uses day 1, so 2023 and 2 give 1 Feb 2023,
    /// and a month outside 1..12 makes DateTime throw.
    /// </summary>
    public MonthlyPdfReport(DataTable dtGraf, ReportContext context, short @anIn, byte @lunaIn, short @anFin, byte @lunaFin)
        : base(dtGraf, context, @anIn)
    {
        dateTimeDtStart = new DateTime(@anIn, @lunaIn, 1);
        dateTimeDtEnd = new DateTime(@anFin,@lunaFin,1);
    }

    #region EVENIMENTE
    public override void AddBuildStartedHandler(PdfReportBase.BuildStartedHandler handler)
    {
        // Delegate.Combine with a null list returns the handler alone, and removing the last
        // handler leaves null, which the null checks below depend on.
        openingHandler = (PdfReportBase.BuildStartedHandler)Delegate.Combine(openingHandler, handler);
    }

    public override void RemoveBuildStartedHandler(PdfReportBase.BuildStartedHandler handler)
    {
        openingHandler = (PdfReportBase.BuildStartedHandler)Delegate.Remove(openingHandler, handler);
    }

    public override void AddPageHandler(PdfReportBase.PageHandler handler)
    {
        progressHandler = (PdfReportBase.PageHandler)Delegate.Combine(progressHandler, handler);
    }

    public override void RemovePageHandler(PdfReportBase.PageHandler handler)
    {
        progressHandler = (PdfReportBase.PageHandler)Delegate.Remove(progressHandler, handler);
    }

    public override void AddBuildFinishedHandler(PdfReportBase.BuildFinishedHandler handler)
    {
        finishedHandler = (PdfReportBase.BuildFinishedHandler)Delegate.Combine(finishedHandler, handler);
    }

    public override void RemoveBuildFinishedHandler(PdfReportBase.BuildFinishedHandler handler)
    {
        finishedHandler = (PdfReportBase.BuildFinishedHandler)Delegate.Remove(finishedHandler, handler);
    }

    public override ReportResult CreatePdf(string rezCapat)
    {
        // Start fires before generation and finish fires after it. If base.CreatePdf throws, finish
        // is never raised.
        if (openingHandler != null)
        {
            openingHandler();
        }

        ReportResult retQNouaTab = base.CreatePdf(rezCapat);

        if (finishedHandler != null)
        {
            finishedHandler();
        }

        return retQNouaTab;
    }

    protected override void SetDocumentInfo()
    {
        base.SetDocumentInfo();

        // Stretches the end to the final day of its month: an end of Feb 2024 gives DaysInMonth
        // 29, so 29 Feb 2024. The start stays on day 1.
        DateTime dtEnd = new DateTime(dateTimeDtEnd.Year, dateTimeDtEnd.Month, DateTime.DaysInMonth(dateTimeDtEnd.Year, dateTimeDtEnd.Month));
        documentInfo.Title = StringResources.esp(563557214) + dateTimeDtStart.ToShortDateString() + StringResources.esp(563557176) + dtEnd.ToShortDateString() + StringResources.esp(563556770);

        if (progressHandler != null)
        {
            // pageIndex is a base field; the value stays set for later hooks that forward it.
            pageIndex = 10;
            progressHandler(this, pageIndex);
        }
    }

    protected override void ApplySecurity()    
    {
        base.ApplySecurity();

        if (progressHandler != null)
        {
            pageIndex = 15;
            progressHandler(this, pageIndex);
        }
    }

    protected override void DrawPageHeader(XGraphics xGraphics, double x, double y)
    {
        StringBuilder strBTimpTitle = new StringBuilder(512);

        // Both dates are on day 1, so this compares months. A later end gives the range text; an
        // equal or earlier end prints only the start month, so Mar 2023 to Mar 2023 shows one
        // month.
        if (dateTimeDtEnd > dateTimeDtStart)
        {
            strBTimpTitle.Append(StringResources.esp(563557214));
            // Month runs 1..12 and MonthNames.Names is indexed from 0, hence the minus one; names
            // are lower-cased.
            strBTimpTitle.Append(MonthNames.Names[dateTimeDtStart.Month - 1].ToLower());
            strBTimpTitle.Append(' ');
            strBTimpTitle.Append(dateTimeDtStart.Year.ToString());
            strBTimpTitle.Append(StringResources.esp(563557176));
            strBTimpTitle.Append(MonthNames.Names[dateTimeDtEnd.Month - 1].ToLower());
            strBTimpTitle.Append(' ');
            strBTimpTitle.Append(dateTimeDtEnd.Year.ToString());
            strBTimpTitle.Append(StringResources.esp(563556770));
        }
        else
        {
            strBTimpTitle.Append(StringResources.esp(563557165));
            strBTimpTitle.Append(MonthNames.Names[dateTimeDtStart.Month - 1].ToLower());
            strBTimpTitle.Append(' ');
            strBTimpTitle.Append(dateTimeDtStart.Year.ToString());
            strBTimpTitle.Append(StringResources.esp(563556770));
        }

        string strTimpTitle = strBTimpTitle.ToString();

        // Drawn in black TitleFont at the caller's x and y.
        xGraphics.DrawString(strTimpTitle, TitleFont, XBrushes.Black, x, y);
    }

    protected override void OnBeforeBuild()
    {
        if (progressHandler != null)
        {
            // Passes on whatever pageIndex holds without changing it.
            progressHandler(this, pageIndex);
        }
    }

    #endregion EVENIMENTE
    #endregion METODE_INSTANTA
}   
