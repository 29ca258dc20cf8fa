/*
 * Builds a single page of framed sample boxes, each showing the same resource text, and saves it
 * without applying any security. BuildDocument adds the page, uses landscape for A4 and portrait
 * otherwise, and draws a heading and ten 150-by-20 boxes. It returns null on success or an error
 * result when saving fails. One XStringFormat is reused and changed between boxes, so each box's
 * alignment depends on the settings left by the steps before it.
 */
using System;
using System.Data;
using PdfSharp;
using PdfSharp.Drawing;
using PdfSharp.Pdf;
using System.Windows.Forms;


/// <summary>
/// Erzeugt eine Seite mit gerahmten Textfeldern
/// </summary>
internal sealed class EmptyGridExporter : PdfReport
{
    public EmptyGridExporter(DataTable ueTab, ReportContext uebHist, short bestStufe) : base(ueTab, uebHist, bestStufe)
    {
        // Fixed at one page; the base constructor receives the table, context and level unchanged.
        pageCount = 1;
    }

    #region Overrides for EmptyGridExporter
    /// <summary>
    /// Left empty, so no encryption or permissions are set for this report.
    /// </summary>
    protected override void ApplySecurity()
    {
    }

    /// <summary>
    /// Wird zur Generierung des Berichtes verwendet.
    /// Bei DIN A4 Querformat, sonst Hochformat
    /// </summary>
    /// <param name="dateiName">Dateiname des Berichtes</param>
    /// <returns>null fuer Erfolg, sonst Fehlermeldung</returns>
    protected override ReportResult BuildDocument(String dateiName)
    {
        String msg = StringResources.Get(563549339);
        int[] rowHeights = new int[] { 10, 20, 50, 90, 130 };

        //Seite hinzufuegen
        PdfPage page = document.AddPage();
        page.Size = pageSize;
        if (pageSize == PageSize.A4)
            page.Orientation = PdfSharp.PageOrientation.Landscape;
        else
            page.Orientation = PdfSharp.PageOrientation.Portrait;
        XGraphics gfx = XGraphics.FromPdfPage(page);
        TextBlockWriter pdfPrint = new TextBlockWriter(gfx);

        //--------------------------
        //Titel
        pdfPrint.DrawString(msg, BodyFont, XBrushes.Black, 10, 10);

        // The first box uses TextBlockWriter's default formatting; the next three on the same row,
        // at X 170, 330 and 490, are left-aligned and step the vertical alignment through top,
        // centre and bottom.
        XRect rectStore = new XRect(10, 100, 150, rowHeights[1]);
        gfx.DrawRectangle(ThinPen, rectStore);
        pdfPrint.DrawString(msg, BodyFont, XBrushes.Black, rectStore);

        XStringFormat format = new XStringFormat();
        format.Alignment = XStringAlignment.Near;
        format.LineAlignment = XLineAlignment.Near;

        XRect rectMon = new XRect(170, 100, 150, rowHeights[1]);
        gfx.DrawRectangle(ThinPen, rectMon);
        pdfPrint.DrawString(msg, BodyFont, XBrushes.Black, rectMon, format);


        format.LineAlignment = XLineAlignment.Center;

        XRect rectAverage = new XRect(330, 100, 150, rowHeights[1]);
        gfx.DrawRectangle(ThinPen, rectAverage);
        pdfPrint.DrawString(msg, BodyFont, XBrushes.Black, rectAverage, format);


        format.LineAlignment = XLineAlignment.Far;
        XRect rectName = new XRect(490, 100, 150, rowHeights[1]);
        gfx.DrawRectangle(ThinPen, rectName);
        pdfPrint.DrawString(msg, BodyFont, XBrushes.Black, rectName, format);


        // The row at Y 250 repeats the top, centre, bottom sequence with centred text, and the row
        // at Y 400 repeats it right-aligned, giving one box for each of the nine alignment
        // combinations.
        format.Alignment = XStringAlignment.Center;
        format.LineAlignment = XLineAlignment.Near;
        XRect rectSoll = new XRect(170, 250, 150, rowHeights[1]);
        gfx.DrawRectangle(ThinPen, rectSoll);
        pdfPrint.DrawString(msg, BodyFont, XBrushes.Black, rectSoll, format);


        format.LineAlignment = XLineAlignment.Center;
        XRect rectIst = new XRect(330, 250, 150, rowHeights[1]);
        gfx.DrawRectangle(ThinPen, rectIst);
        pdfPrint.DrawString(msg, BodyFont, XBrushes.Black, rectIst, format);


        format.LineAlignment = XLineAlignment.Far;
        XRect rectReason = new XRect(490, 250, 150, rowHeights[1]);
        gfx.DrawRectangle(ThinPen, rectReason);
        pdfPrint.DrawString(msg, BodyFont, XBrushes.Black, rectReason, format);

        format.Alignment = XStringAlignment.Far;
        format.LineAlignment = XLineAlignment.Near;
        XRect rectMonth = new XRect(170, 400, 150, rowHeights[1]);
        gfx.DrawRectangle(ThinPen, rectMonth);
        pdfPrint.DrawString(msg, BodyFont, XBrushes.Black, rectMonth, format);


        format.LineAlignment = XLineAlignment.Center;
        XRect rectYear = new XRect(330, 400, 150, rowHeights[1]);
        gfx.DrawRectangle(ThinPen, rectYear);
        pdfPrint.DrawString(msg, BodyFont, XBrushes.Black, rectYear, format);


        format.LineAlignment = XLineAlignment.Far;
        XRect rectDate = new XRect(490, 400, 150, rowHeights[1]);
        gfx.DrawRectangle(ThinPen, rectDate);
        pdfPrint.DrawString(msg, BodyFont, XBrushes.Black, rectDate, format);

        //Speichern
        ReportResult ri = null;
        // A save failure becomes an error result combining the exception message with a resource
        // suffix; success leaves ri null.
        try
        {
            document.Save(dateiName);
        }
        catch (System.Exception ex)
        {
            ri = new ReportResult(ex.Message + StringResources.Get(563556594), MessageSeverity.Error);
        }
        return ri; ;
    }
    #endregion


}
