/*
 * Builds a table report titled with a name supplied by the caller followed by RowLimit, and draws
 * two columns of the body in bold. CreatePdf runs the start handlers, then base.CreatePdf, then
 * the finish handlers. CountPages, SetDocumentInfo and ApplySecurity set pageIndex to 5, 10 and 15
 * before each progress call, but only when a progress handler is attached.
 */
using System.Data;
using PdfSharp.Drawing;

internal sealed class TitledSection : PdfTableReport
{
    private BuildStartedHandler onBeforeCrearReporte;
    private PageHandler onProgreso;
    private BuildFinishedHandler onFinCrearReporte;

    /// <summary>
    /// Concatenated into both the title and the header; a null name adds nothing to the string.
    /// </summary>
    protected string nombre;

    /*****************************   CONSTRUCTOR   *****************************/
    public TitledSection(DataTable tabla, ReportContext EMPRESA, short grupo, string nombre) : base( tabla, EMPRESA, grupo)
    {
        this.nombre = nombre;
        pageCount = 1;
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
        if (onBeforeCrearReporte != null)
            onBeforeCrearReporte();

        ReportResult resultado = base.CreatePdf(ruta);

        // Skipped if base.CreatePdf throws, because the exception leaves the method before
        // reaching here.
        if (onFinCrearReporte != null)
            onFinCrearReporte();

        return resultado;
    }


    override protected void CountPages()
    {
        base.CountPages();

        if (onProgreso != null)
        {
            pageIndex = 5;
            onProgreso(this , pageIndex);
        }
    }


    override protected void SetDocumentInfo()
    {
        base.SetDocumentInfo();
        // DrawPageHeader builds the same string. The document title and the printed header match
        // only while both expressions stay identical.
        documentInfo.Title = StringResources.esp(563557251) + nombre + StringResources.esp(563557229) + RowLimit;

        if (onProgreso != null)
        {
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
        string titulo = StringResources.esp(563557251) + nombre + StringResources.esp(563557229) + RowLimit;

        g.DrawString(titulo, TitleFont, XBrushes.Black, coordX, coordY);
    }


    override protected void DrawCellText(XGraphics g, string dato, XRect rect, XStringFormat format, int indice)
    {
        // A new writer wrapping g is created for each cell drawn.
        TextBlockWriter informe = new TextBlockWriter(g);
        // Only cells with indice 2 or 4 use SmallBoldFont. Every other index, including any above
        // 4, uses SmallFont.
        if (indice == 2 || indice == 4)
            informe.DrawString(dato, SmallBoldFont, XBrushes.Black, rect, format);
        else
            informe.DrawString(dato, SmallFont, XBrushes.Black, rect, format);
    }


    override protected void OnBeforeBuild()
    {
        // Reports the current pageIndex without changing it.
        if (onProgreso != null)
            onProgreso(this, pageIndex); 
    }
}
