/*
 * Builds a monthly PDF table report on PdfTableReport, without label text. Build-started and
 * build-finished callbacks wrap base.CreatePdf. After the base CountPages, SetDocumentInfo and
 * ApplySecurity steps, the page callback receives pageIndex 5, 10 and 15 in turn. Subscribers for
 * all three callbacks live in instance delegate fields updated with Interlocked.CompareExchange
 * retry loops. monthIndex appears as a number in the document title and as a lowercased month name
 * in the drawn page header.
 */
using System;
using System.Collections.Generic;
using System.Data;
using PdfSharp.Drawing;

internal sealed class MonthlyReport : PdfTableReport
{

    private PdfReportBase.BuildStartedHandler buildStarted;

    private PdfReportBase.PageHandler pageHandler;

    private PdfReportBase.BuildFinishedHandler buildFinished;

    /// <summary>
    /// Expected to lie between 1 and the length of MonthNames.Names, because the header indexes
    /// with monthIndex - 1.
    /// </summary>
    protected byte monthIndex;


    public MonthlyReport(DataTable pDataTable, ReportContext pDataModul, short pNivoPristupa, byte pCSSProgram) : 
        base(pDataTable, pDataModul, pNivoPristupa)
    {
        monthIndex = pCSSProgram;
        // Inherited page counter, set to 1 when the report is constructed.
        pageCount = 1;
    }


    /// <summary>
    /// Compare-and-swap loop: if CompareExchange finds a value other than the snapshot, another
    /// thread won the race, and the combine is redone from that value.
    /// </summary>
    public override void AddBuildStartedHandler(PdfReportBase.BuildStartedHandler value)
    {
        PdfReportBase.BuildStartedHandler handler = buildStarted;
        PdfReportBase.BuildStartedHandler handler2;
        do
        {
            handler2 = handler;
            PdfReportBase.BuildStartedHandler value2 = (PdfReportBase.BuildStartedHandler)Delegate.Combine(handler2, value);
            handler = System.Threading.Interlocked.CompareExchange(ref buildStarted, value2, handler2);
        }
        while (handler != handler2);
    }

    public override void RemoveBuildStartedHandler(PdfReportBase.BuildStartedHandler value)
    {
        PdfReportBase.BuildStartedHandler handler = buildStarted;
        PdfReportBase.BuildStartedHandler handler2;
        do
        {
            handler2 = handler;
            PdfReportBase.BuildStartedHandler value2 = (PdfReportBase.BuildStartedHandler)Delegate.Remove(handler2, value);
            handler = System.Threading.Interlocked.CompareExchange(ref buildStarted, value2, handler2);
        }
        while (handler != handler2);
    }

    public override void AddPageHandler(PdfReportBase.PageHandler value)
    {
        PdfReportBase.PageHandler handler = pageHandler;
        PdfReportBase.PageHandler handler2;
        do
        {
            handler2 = handler;
            PdfReportBase.PageHandler value2 = (PdfReportBase.PageHandler)
                Delegate.Combine(handler2, value);
            handler = System.Threading.Interlocked.CompareExchange(
                ref pageHandler, value2, handler2);
        }
        while (handler != handler2);
    }

    public override void RemovePageHandler(PdfReportBase.PageHandler value)
    {
        PdfReportBase.PageHandler handler = pageHandler;
        PdfReportBase.PageHandler handler2;
        do
        {
            handler2 = handler;
            PdfReportBase.PageHandler value2 = (PdfReportBase.PageHandler)
                Delegate.Remove(handler2, value);
            handler = System.Threading.Interlocked.CompareExchange(
                ref pageHandler, value2, handler2);
        }
        while (handler != handler2);
    }

    public override void AddBuildFinishedHandler(PdfReportBase.BuildFinishedHandler value)
    {
        PdfReportBase.BuildFinishedHandler handler = buildFinished;
        PdfReportBase.BuildFinishedHandler handler2;
        do
        {
            handler2 = handler;
            PdfReportBase.BuildFinishedHandler value2 = (PdfReportBase.BuildFinishedHandler)
                Delegate.Combine(handler2, value);
            handler = System.Threading.Interlocked.CompareExchange(
                ref buildFinished, value2, handler2);
        }
        while (handler != handler2);
    }

    public override void RemoveBuildFinishedHandler(PdfReportBase.BuildFinishedHandler value)
    {
        PdfReportBase.BuildFinishedHandler handler = buildFinished;
        PdfReportBase.BuildFinishedHandler handler2;
        do
        {
            handler2 = handler;
            PdfReportBase.BuildFinishedHandler value2 = 
                (PdfReportBase.BuildFinishedHandler)Delegate.Remove(handler2, value);
            handler = System.Threading.Interlocked.CompareExchange
                <PdfReportBase.BuildFinishedHandler>(ref buildFinished, value2, handler2);
        }
        while (handler != handler2);
    }

    /// <summary>
    /// buildStarted fires before any base work, and buildFinished fires only after base.CreatePdf
    /// returns normally. The result passes through unchanged.
    /// </summary>
    public override ReportResult CreatePdf(string pDodatakIme)
    {
        if (buildStarted != null)
        {
            buildStarted();
        }
        ReportResult result = base.CreatePdf(pDodatakIme);
        
        if (buildFinished != null)
        {
            buildFinished();
        }
        return result;
    }

    protected override void CountPages()
    {
        base.CountPages();
        if (pageHandler != null)
        {
            // Like the values 10 and 15 below, this is stored only when a page callback exists.
            pageIndex = 5;
            pageHandler(this, pageIndex);
        }
    }

    protected override void SetDocumentInfo()
    {
        base.SetDocumentInfo();
        // Unlike the labeled report, the title ends with an extra closing resource string;
        // monthIndex 11 appears as the digits 11, followed by the row-limit part and that suffix.
        documentInfo.Title = Resx.OBRACUNSLIPE_CSSIzvod_Podnaslov + monthIndex + 
            Resx.PDFNaslov_PodacitabeleZap + RowLimit + Resx.PDFNaslov_PodacitabeleKraj;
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

    protected override void DrawPageHeader(XGraphics pg, double x, double y)
    {
        // monthIndex 1 maps to Names[0]. The byte is promoted to int before subtracting, so 0
        // yields -1 and throws rather than wrapping to 255.
        string s = MonthNames.Names[monthIndex - 1].ToLower();
        string text = Resx.OBRACUNSLIPE_CSSIzvod_Podnaslov + s + 
            Resx.PDFNaslov_PodacitabeleZap + RowLimit + Resx.PDFNaslov_PodacitabeleKraj;
        pg.DrawString(text, TitleFont, XBrushes.Black, x, y);
    }

    protected override void OnBeforeBuild()
    {
        // Uses the current pageIndex, which the overrides above change only when a callback is
        // subscribed.
        if (pageHandler != null)
        {
            pageHandler(this, pageIndex);
        }
    }
}
