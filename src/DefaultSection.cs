/*
 * Builds a PDF table report whose title and page header put RowLimit between two fixed captions,
 * and passes build events to three optional handler lists. CreatePdf runs the start handlers, then
 * base.CreatePdf, then the finish handlers. SetDocumentInfo and ApplySecurity set pageIndex before
 * notifying progress handlers, and OnBeforeBuild reports whatever pageIndex currently holds.
 * Unlike the other sections, it overrides neither CountPages nor pageCount.
 */
using System.Data;
using PdfSharp.Drawing;

/// <summary>
/// Monthly section whose title is the row limit between two fixed captions. Progress is reported at
/// 10 after the title and at 15 after ApplySecurity.
/// </summary>
internal sealed class DefaultSection : PdfTableReport
{
    /// <summary>
    /// Each field is a multicast delegate built up by the Add and Remove methods below. It is null
    /// until the first handler is added and returns to null once the last one is removed, so every
    /// call site tests it before invoking it.
    /// </summary>
    private BuildStartedHandler onBeforeCrearReporte;
    private PageHandler onProgreso;
    private BuildFinishedHandler onFinCrearReporte;

    /*****************************   CONSTRUCTOR   *****************************/
    public DefaultSection(DataTable tabla, ReportContext EMPRESA, short grupo) : base( tabla, EMPRESA, grupo)
    {
    }

    /*****************************   EVENTOS   *****************************/
    public override void AddBuildStartedHandler(BuildStartedHandler handler)
    {
        onBeforeCrearReporte += handler;
    }

    public override void RemoveBuildStartedHandler(BuildStartedHandler handler)
    {
        onBeforeCrearReporte -= handler;
    }

    public override void AddPageHandler(PageHandler handler)
    {
        onProgreso += handler;
    }

    public override void RemovePageHandler(PageHandler handler)
    {
        onProgreso -= handler;
    }

    public override void AddBuildFinishedHandler(BuildFinishedHandler handler)
    {
        onFinCrearReporte += handler;
    }

    public override void RemoveBuildFinishedHandler(BuildFinishedHandler handler)
    {
        onFinCrearReporte -= handler;
    }

    /*****************************   CREAR PDF   *****************************/
    public override ReportResult CreatePdf(string ruta)
    {
        // The finish handlers run only if base.CreatePdf returns normally; an exception from the
        // base propagates and skips them.
        if (onBeforeCrearReporte != null)
            onBeforeCrearReporte();

        ReportResult resultado = base.CreatePdf(ruta);

        if (onFinCrearReporte != null)
            onFinCrearReporte();

        return resultado;
    }


    override protected void SetDocumentInfo()
    {
        base.SetDocumentInfo();

        // Replaces the title set by base.SetDocumentInfo. DrawPageHeader builds the same string, so keep the
        // two in step.
        documentInfo.Title = StringResources.esp(563557308) + RowLimit + StringResources.esp(563556770);

        if (onProgreso != null)
        {
            // pageIndex is changed only when a progress handler is attached, so with no
            // subscribers it keeps whatever value it already had.
            pageIndex = 10;
            onProgreso(this, pageIndex);
        }
    }


    override protected void ApplySecurity()
    {
        base.ApplySecurity();

        if (onProgreso != null)
        {
            pageIndex = 15;
            onProgreso(this, pageIndex);
        }
    }

    override protected void DrawPageHeader(XGraphics g, double coordX, double coordY)
    {
        string titulo = StringResources.esp(563557308) + RowLimit + StringResources.esp(563556770);

        g.DrawString(titulo, TitleFont, XBrushes.Black, coordX, coordY);
    }

    override protected void OnBeforeBuild()
    {
        // Passes the current pageIndex without setting it, so the value reported depends on which
        // of the steps above last ran with a subscriber.
        if (onProgreso != null)
            onProgreso(this, pageIndex);
    }
}
