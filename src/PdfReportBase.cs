/*
 * Provides an abstract base for building PDFs with PdfSharp. CreatePdf creates a fresh PdfDocument
 * and sets the page number to 1. It then calls the subclass hooks in a fixed order, CountPages,
 * SetDocumentInfo and ApplySecurity, before BuildDocument writes to the target and returns its
 * ReportResult. The document, its info, the page size, the counters and the secured flag are
 * protected state that subclasses share. Handlers for build start, each page and build finish are
 * kept in three delegate lists, with add and remove methods that work without a lock.
 */
using System;
using PdfSharp.Pdf;
using PdfSharp.Pdf.Security;

abstract class PdfReportBase
{
    #region Delegacja

    public delegate void BuildStartedHandler();
    public delegate void BuildFinishedHandler();
    public delegate void PageHandler(PdfReportBase report, int page);

    /// <summary>
    /// Each field stays null until a handler is added.
    /// </summary>
    private BuildStartedHandler buildStarted;
    private PageHandler pageHandler;
    private BuildFinishedHandler buildFinished;

    protected abstract void ApplySecurity();
    protected abstract void CountPages();
    protected abstract void SetDocumentInfo();
    protected abstract ReportResult BuildDocument(string target);
    #endregion

    #region Zmienne
    protected PdfDocument document;
    protected PdfDocumentInformation documentInfo;
    protected PdfSharp.PageSize pageSize;

    protected int pageCount, pageNumber, pageIndex;

    /// <summary>
    /// Starts as true; subclass constructors may set it to something else.
    /// </summary>
    protected bool secured = true;

    #endregion

    protected PdfReportBase()
    {
    }
    #region Modifiery dostępu

    /// <summary>
    /// Combines the handler with the value it last read and retries through CompareExchange until
    /// no other thread has changed the field between the read and the write; the other add and
    /// remove methods follow the same pattern.
    /// </summary>
    public virtual void AddBuildStartedHandler(BuildStartedHandler handler)
    {
        BuildStartedHandler current = this.buildStarted;
        BuildStartedHandler previous;

        do
        {
            previous = current;
            BuildStartedHandler combined = (BuildStartedHandler)Delegate.Combine(previous, handler);
            current = System.Threading.Interlocked.CompareExchange(
                ref buildStarted, combined, previous);
        } while (current != previous);
    }

    /// <summary>
    /// Delegate.Remove drops the last occurrence of the handler; removing one that is not present
    /// leaves the list unchanged.
    /// </summary>
    public virtual void RemoveBuildStartedHandler(BuildStartedHandler handler)
    {
        BuildStartedHandler current = this.buildStarted;
        BuildStartedHandler previous;

        do
        {
            previous = current;
            BuildStartedHandler combined = (BuildStartedHandler)Delegate.Remove(previous, handler);
            current = System.Threading.Interlocked.CompareExchange(
                ref buildStarted, combined, previous);
        } while (current != previous);
    }

    public virtual void AddPageHandler(PageHandler handler)
    {
        PageHandler current = this.pageHandler;
        PageHandler previous;

        do
        {
            previous = current;
            PageHandler combined = (PageHandler)Delegate.Combine(previous, handler);
            current = System.Threading.Interlocked.CompareExchange(
                ref pageHandler, combined, previous);
        } while (current != previous);
    }

    public virtual void RemovePageHandler(PageHandler handler)
    {
        PageHandler current = this.pageHandler;
        PageHandler previous;

        do
        {
            previous = current;
            PageHandler combined = (PageHandler)Delegate.Remove(previous, handler);
            current = System.Threading.Interlocked.CompareExchange(
                ref pageHandler, combined, previous);
        } while (current != previous);
    }

    public virtual void AddBuildFinishedHandler(BuildFinishedHandler handler)
    {
        BuildFinishedHandler current = this.buildFinished;
        BuildFinishedHandler previous;

        do
        {
            previous = current;
            BuildFinishedHandler combined = (BuildFinishedHandler)Delegate.Combine(previous, handler);
            current = System.Threading.Interlocked.CompareExchange(
                ref buildFinished, combined, previous);
        } while (current != previous);
    }

    public virtual void RemoveBuildFinishedHandler(BuildFinishedHandler handler)
    {
        BuildFinishedHandler current = this.buildFinished;
        BuildFinishedHandler previous;

        do
        {
            previous = current;
            BuildFinishedHandler combined = (BuildFinishedHandler)Delegate.Remove(previous, handler);
            current = System.Threading.Interlocked.CompareExchange(
                ref buildFinished, combined, previous);
        } while (current != previous);
    }
    #endregion

    /// <summary>
    /// The order matters: CountPages has to set pageCount before BuildDocument runs, and
    /// ApplySecurity needs the document created on the first line. Each call starts a new document
    /// and replaces the previous one.
    /// </summary>
    public virtual ReportResult CreatePdf(string target)
    {
        this.document = new PdfDocument();
        this.documentInfo = document.Info;
        this.pageNumber = 1;
        CountPages();
        SetDocumentInfo();
        ApplySecurity();

        ReportResult result = BuildDocument(target);
        return result;
    }

    protected virtual void OnBeforeBuild()
    {
    }
}
