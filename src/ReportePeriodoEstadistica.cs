/*
 * Builds a table report for a span of months. The constructor reduces the start and end year/month
 * pairs to the first day of each month and passes the start year to the base as its group.
 * SetDocumentInfo titles the document with full dates running to the last day of the end month.
 * DrawPageHeader prints month names and falls back to a single-month caption when the end is not
 * after the start. Progress is reported at 5, 10 and 15, and CreatePdf runs the start and finish
 * handlers before and after the base build.
 */
using System;
using System.Data;
using System.Text;
using System.Globalization;
using PdfSharp.Drawing;
//***************************************************************************************
//***************************************************************************************
internal sealed class DateRangeSection : PdfTableReport
{
    private BuildStartedHandler onBeforeCrearReporte;
    private PageHandler onProgreso;
    private BuildFinishedHandler onFinCrearReporte;

    /*****************************   DATA   *****************************/
    private DateTime nFECHA_INI;
    private DateTime nFECHA_FIN;

    /*****************************   CONSTRUCTOR   *****************************/
    public DateRangeSection(DataTable tabla, ReportContext EMPRESA, short AÑO_INI, byte MES_INI, short AÑO_FIN, byte MES_FIN) : base(tabla, EMPRESA, AÑO_INI)
    {
        pageCount = 1;
        // new DateTime throws ArgumentOutOfRangeException for a month outside 1 to 12, so a
        // MES_INI or MES_FIN of 0 fails here. Day 1 exists in every month.
        nFECHA_INI = new DateTime(AÑO_INI, MES_INI, 1);
        nFECHA_FIN = new DateTime(AÑO_FIN, MES_FIN, 1);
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

    /*****************************   GENERAR CABECERA   *****************************/
    override protected void CountPages()
    {
        base.CountPages();

        if (onProgreso != null)
        {
            // Set only when a progress handler is attached; without one, pageIndex keeps its
            // previous value.
            pageIndex = 5;
            onProgreso(this , pageIndex);
        }
    }

    /*************************************************************************************/
    override protected void SetDocumentInfo()
    {
        base.SetDocumentInfo();
        // Moves to the last day of the end month: for year 2024 and month 2, DaysInMonth returns
        // 29, giving 29 February 2024. The start date stays on day 1.
        DateTime fin = new DateTime(nFECHA_FIN.Year, nFECHA_FIN.Month, DateTime.DaysInMonth(nFECHA_FIN.Year, nFECHA_FIN.Month));

        // ToShortDateString follows the current culture, so the date format in the title depends
        // on the machine's settings. The title always uses the range captions, even when the start
        // and end months are equal.
        documentInfo.Title = StringResources.esp(563557214) + nFECHA_INI.ToShortDateString() + StringResources.esp(563557176) + fin.ToShortDateString() + StringResources.esp(563556639);

        if (onProgreso != null)
        {
            pageIndex = 10;
            onProgreso(this, pageIndex);
        }
    }

    /*************************************************************************************/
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
        StringBuilder titulo = new StringBuilder(512);

        // Equal months, and an end before the start, both take the else branch, which prints only
        // the start month.
        if (nFECHA_FIN > nFECHA_INI)
        {
            titulo.Append(StringResources.esp(563557214));
            // Names is indexed from 0, so month 11 reads Names[10]. ToLower follows the current
            // culture.
            titulo.Append(MonthNames.Names[nFECHA_INI.Month - 1].ToLower()).Append(' ').Append(nFECHA_INI.Year.ToString());
            titulo.Append(StringResources.esp(563557176));
            titulo.Append(MonthNames.Names[nFECHA_FIN.Month - 1].ToLower()).Append(' ').Append(nFECHA_FIN.Year.ToString());
        }
        else
        {
            titulo.Append(StringResources.esp(563557165));
            titulo.Append(MonthNames.Names[nFECHA_INI.Month - 1].ToLower()).Append(' ').Append(nFECHA_INI.Year.ToString());
        }
        titulo.Append(StringResources.esp(563556639));

        g.DrawString(titulo.ToString(), TitleFont, XBrushes.Black, coordX, coordY);
    }


    override protected void OnBeforeBuild()
    {
        if (onProgreso != null)
            onProgreso(this, pageIndex); 
    }
}

