/*
 * Builds a table report whose title and page header put RowLimit between two fixed captions, and
 * draws the cells at indices 0 and 2 in bold. CreatePdf runs the start handlers, then the base
 * build, then the finish handlers. Progress is reported at 5, 10 and 15 from CountPages,
 * SetDocumentInfo and ApplySecurity.
 */
using System.Data;
using PdfSharp.Drawing;

internal sealed class VariantSection : PdfTableReport 
{
    private BuildStartedHandler onBeforeCrearReporte;
    private PageHandler onProgreso;
    private BuildFinishedHandler onFinCrearReporte;

    /*****************************   CONSTRUCTOR   *****************************/
    public VariantSection( DataTable tabla , ReportContext EMPRESA , short grupo ) : base(tabla , EMPRESA, grupo )
    {   
        // pageCount is preset to 1 here, which DefaultSection does not do.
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

        if (onFinCrearReporte != null)
            onFinCrearReporte();

        return resultado;
    }


    override protected void CountPages()
    {
        base.CountPages();

        if (onProgreso != null)
        {
            // These fixed steps are assigned only when a progress handler exists; otherwise
            // pageIndex keeps its previous value.
            pageIndex = 5;
            onProgreso(this , pageIndex);
        }
    }


    override protected void SetDocumentInfo()
    {
        base.SetDocumentInfo();
        // The closing caption differs from DefaultSection's, which is the only difference between
        // the two titles. DrawPageHeader repeats this same expression.
        documentInfo.Title = StringResources.esp(563557308) + RowLimit + StringResources.esp(563556639);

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
        string titulo = StringResources.esp(563557308) + RowLimit + StringResources.esp(563556639);

        g.DrawString(titulo, TitleFont, XBrushes.Black, coordX, coordY);
    }


    override protected void DrawCellText(XGraphics g, string dato, XRect rect, XStringFormat format, int indice)
    {
        TextBlockWriter informe = new TextBlockWriter(g);
        // Indices 0 and 2 are drawn in bold here, whereas TitledSection bolds 2 and 4.
        if (indice == 0 || indice == 2)
            informe.DrawString(dato, SmallBoldFont, XBrushes.Black, rect, format);
        else
            informe.DrawString(dato, SmallFont, XBrushes.Black, rect, format);
    }


    override protected void OnBeforeBuild()
    {
        // Passes the current pageIndex unchanged, so the value reported depends on which progress
        // step last ran with a subscriber.
        if (onProgreso != null)
            onProgreso(this, pageIndex); 
    }
}
