/*
 * Builds a one-month PDF table report, on top of PdfTableReport, that carries an extra label in
 * its title. CreatePdf brackets the base build with the build-started and build-finished
 * callbacks. CountPages, SetDocumentInfo and ApplySecurity each run the base step first, then
 * report a fixed pageIndex of 5, 10 or 15 to the page callback. The three callback lists are
 * per-instance multicast delegates changed through compare-and-swap loops. The month value appears
 * in the document title as a number and in the page header as a lowercased name.
 */
using System;
using System.Collections.Generic;
using System.Data;
using PdfSharp.Drawing;

internal sealed class LabeledMonthlyReport : PdfTableReport
{
    private PdfReportBase.BuildStartedHandler buildStarted;

    private PdfReportBase.PageHandler pageHandler;

    private PdfReportBase.BuildFinishedHandler buildFinished;

    /// <summary>
    /// Text placed between the first two resource strings in both the title and the drawn header.
    /// </summary>
    protected string label;

    /// <summary>
    /// One-based month: DrawPageHeader reads MonthNames.Names[monthIndex - 1], so 3 picks Names[2],
    /// while 0 gives index -1 and throws.
    /// </summary>
    protected byte monthIndex;


    public LabeledMonthlyReport(DataTable pDataTable, ReportContext pDataModul, short pNivoPristupa, byte pPrograamID, string pNazivDodatka) : 
            base(pDataTable, pDataModul, pNivoPristupa)
    {
        label = pNazivDodatka;
        monthIndex = pPrograamID;
        // Inherited field, set to 1 when the report is constructed.
        pageCount = 1;
    }


    /// <summary>
    /// All six add and remove methods share one lock-free pattern: snapshot the field, combine or
    /// remove, then CompareExchange, retrying whenever another thread changed the field in between.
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
            handler = 
                System.Threading.Interlocked.CompareExchange(ref pageHandler, value2, handler2);
        }
        while (handler != handler2);
    }

    public override void RemovePageHandler(PdfReportBase.PageHandler value)
    {
        PdfReportBase.PageHandler handler = 
            pageHandler;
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
            handler = 
                System.Threading.Interlocked.CompareExchange(ref buildFinished, value2, handler2);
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
            handler = 
                System.Threading.Interlocked.CompareExchange<PdfReportBase.BuildFinishedHandler>(
                ref buildFinished, value2, handler2);
        }
        while (handler != handler2);
    }

    /// <summary>
    /// Both callbacks take no arguments and wrap the whole base build. If base.CreatePdf throws,
    /// buildFinished is not reached.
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
            // pageIndex is assigned only when a page callback is subscribed; without one it keeps
            // its previous value.
            pageIndex = 5;
            pageHandler(this, pageIndex);
        }
    }

    protected override void SetDocumentInfo()
    {
        base.SetDocumentInfo();

        // The title shows monthIndex as a number, e.g. 3, while DrawPageHeader shows the month
        // name. RowLimit comes from the base class.
        documentInfo.Title = Resx.PDFNaslov_Podacitabele + label +
            Resx.PDFNaslov_PodacitabeleOd + monthIndex +
            Resx.PDFNaslov_PodacitabeleZap + RowLimit;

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
        // ToLower uses the current thread culture, so the casing of the month name follows it.
        string s = MonthNames.Names[monthIndex - 1].ToLower();
        string text = Resx.PDFNaslov_Podacitabele + label +
            Resx.PDFNaslov_PodacitabeleOd + s + Resx.PDFNaslov_PodacitabeleZap + RowLimit;
        pg.DrawString(text, TitleFont, XBrushes.Black, x, y);
    }

    protected override void OnBeforeBuild()
    {
        if (pageHandler != null)
        {
            // Passes on whatever pageIndex the last step stored, rather than a fixed value of its
            // own.
            pageHandler(this, pageIndex);
        }
    }
}
