/*
 * Renders a one-page landscape PDF table with thirteen numbered rows, each holding twelve monthly
 * minute values and a row total, under a title, year, user name and name taken from a
 * DocumentView2. Callers subscribe start, progress and finish delegates and then call CreatePdf,
 * which raises the start delegate, lets the base class run the build and raises the finish
 * delegate. PrepareLayout measures one header string and derives the column widths, row heights
 * and header positions from it into fields. BuildDocument, DrawRow and the footer helpers read
 * those fields, so PrepareLayout must run before any drawing.
 */
using System;
using System.Text;
using PdfSharp;
using PdfSharp.Drawing;
using PdfSharp.Pdf;
using PdfSharp.Pdf.Security;
using System.Windows.Forms;

/// <summary>
/// Bereitet den Jahresbericht vor
/// </summary>
internal sealed class CalendarReportRenderer : PdfReportBase
{
    /// <summary>
    /// Multicast delegates combined by the Add/Remove overrides below; each stays null until a
    /// handler is added, and every call site checks for null first.
    /// </summary>
    private BuildStartedHandler buildStartedHandler;
    private PageHandler pageHandler;
    private BuildFinishedHandler buildFinishedHandler;

    //Positionen
    private XPoint titlePoint;
    private XPoint yearLabelPoint;
    private XPoint yearPoint;
    private XPoint userLabelPoint;
    private XPoint userPoint;
    private XPoint nameLabelPoint;
    private XPoint namePoint;
    /// <summary>
    /// Top-left corner of the table; every column, row and footer rectangle is placed relative to
    /// it.
    /// </summary>
    private XPoint tableOrigin;

    //Spaltenbreiten
    private double numberWidth;
    /// <summary>
    /// PrepareLayout sets these to 6.0, 2.6 and 2.6 times numberWidth, and sumWidth equals
    /// monthWidth.
    /// </summary>
    private double reasonWidth;
    private double monthWidth;
    private double sumWidth;

    //Tabellenmasse
    private int tableWidth;
    /// <summary>
    /// Whole numbers truncated from measured text; gridHeight and tableHeight are equal, both the
    /// header height plus thirteen row heights.
    /// </summary>
    private int gridHeight;
    private int tableHeight;
    private int headerRow1Height;
    private int headerRow2Height;
    private int headerHeight;
    private int rowHeight;

    //Schriften
    private XFont baseFont;
    /// <summary>
    /// Derived from baseFont in the constructor, sharing its family name and encoding options.
    /// </summary>
    protected XFont titleFont;
    protected XFont boldFont;
    protected XFont currentFont;
    protected XFont smallFont;

    /// <summary>
    /// Supplies the year, the name and the minute matrix indexed as [row - 1, month].
    /// </summary>
    private DocumentView2 view;

    /// <summary>
    /// XUnit.FromPoint(100).Millimeter converts 100 points to about 35.28 millimetres, truncated to
    /// 35; the resulting numbers 35, 52 and 35 are then used directly as drawing coordinates.
    /// </summary>
    protected int marginLeft = (int)XUnit.FromPoint(100).Millimeter;
    protected int marginTop = (int)XUnit.FromPoint(150).Millimeter;
    protected int marginBottom = (int)XUnit.FromPoint(100).Millimeter;

    /// <summary>
    /// Unicode encoding with automatic embedding, shared by every font built in the constructor.
    /// </summary>
    private XPdfFontOptions fontOption = new XPdfFontOptions(PdfFontEncoding.Unicode, PdfFontEmbedding.Automatic);

    /// <summary>
    /// borderPen frames the whole table, midPen separates header from body, thinPen draws the inner
    /// grid lines.
    /// </summary>
    protected XPen borderPen = new XPen(XColors.Black, 2);
    protected XPen midPen = new XPen(XColors.Black, 1.3);
    protected XPen thinPen = new XPen(XColors.Black, 0.5);

    /// <summary>
    /// Both formats centre text vertically; the constructor makes one centred and the other
    /// left-aligned horizontally.
    /// </summary>
    private XStringFormat formatCenter = new XStringFormat();
    private XStringFormat formatLeft = new XStringFormat();

    /// <summary>
    /// Font name and size come from the view's font; smallFont is 2.5 points smaller, so a view
    /// font of 10 gives 7.5.
    /// </summary>
    public CalendarReportRenderer(DocumentView2 dView, PageSize size)
    {
        view = dView;
        pageSize = size;

        baseFont = new XFont(dView.Font.Name
            , (double)dView.Font.Size
            , XFontStyleEx.Regular
            , fontOption);

        titleFont = new XFont(baseFont.FontFamily.Name
            , baseFont.Size
            , XFontStyleEx.Bold | XFontStyleEx.Underline
            , fontOption);

        boldFont = new XFont(baseFont.FontFamily.Name
            , baseFont.Size
            , XFontStyleEx.Bold
            , fontOption);

        smallFont = new XFont(baseFont.FontFamily.Name
            , baseFont.Size - 2.5
            , XFontStyleEx.Regular
            , fontOption);

        currentFont = baseFont;


        formatCenter.Alignment = XStringAlignment.Center;
        formatCenter.LineAlignment = XLineAlignment.Center;
        formatLeft.Alignment = XStringAlignment.Near;
        formatLeft.LineAlignment = XLineAlignment.Center;
    }

    /// <summary>
    /// Each Add/Remove pair combines or removes the handler with += and -=; removing a handler that
    /// was never added leaves the delegate unchanged.
    /// </summary>
    public override void AddBuildStartedHandler(BuildStartedHandler handler)
    {
        buildStartedHandler += handler;
    }

    public override void RemoveBuildStartedHandler(BuildStartedHandler handler)
    {
        buildStartedHandler -= handler;
    }

    public override void AddPageHandler(PageHandler handler)
    {
        pageHandler += handler;
    }

    public override void RemovePageHandler(PageHandler handler)
    {
        pageHandler -= handler;
    }

    public override void AddBuildFinishedHandler(BuildFinishedHandler handler)
    {
        buildFinishedHandler += handler;
    }

    public override void RemoveBuildFinishedHandler(BuildFinishedHandler handler)
    {
        buildFinishedHandler -= handler;
    }

    /// <summary>
    /// Erstellt das Dokument und meldet Beginn und Ende
    /// </summary>
    public override ReportResult CreatePdf(String dateiName)
    {
        // Start is raised before the base build and finish only after base.CreatePdf returns; an
        // exception from the base skips the finish notification and reaches the caller.
        if (buildStartedHandler != null)
            buildStartedHandler();

        ReportResult result = base.CreatePdf(dateiName);

        if (buildFinishedHandler != null)
            buildFinishedHandler();

        return result;
    }

    protected override void CountPages()
    {
        // Fixes the report to a single A4 page, replacing the size passed to the constructor.
        pageSize = PageSize.A4;
        pageCount = 1;
    }

    /// <summary>
    /// Setzt die Sicherheitsoptionen
    /// </summary>
    protected override void ApplySecurity()
    {

        //Sicherheit
        PdfSecuritySettings pss = document.SecuritySettings;
        // Applies PDFsharp's 128-bit V2 encryption with only an owner password set, and turns off
        // annotations, assembly, content extraction, form filling and modification while allowing
        // printing, including full-quality printing.
        this.document.SecurityHandler.SetEncryptionToV2With128Bits();
        pss.OwnerPassword = "6634";
        pss.PermitAnnotations = false;
        pss.PermitAssembleDocument = false;
        pss.PermitExtractContent = false;
        pss.PermitFormsFill = false;
        pss.PermitModifyDocument = false;
        pss.PermitPrint = true;
        pss.PermitFullQualityPrint = true;

        //Progress
        if (pageHandler != null)
        {
            pageIndex = 15;
            pageHandler(this, pageIndex);
        }
    }

    /// <summary>
    /// Titel und Metadaten
    /// </summary>
    protected override void SetDocumentInfo()
    {
        StringBuilder sb = new StringBuilder(128);

        PdfDocumentInformation ip = document.Info;

        //Author
        String author = String.Empty;
        // With an owner set the author is that owner followed by a semicolon; without one it stays
        // empty.
        if (!String.IsNullOrEmpty(SettingsHub.GetOwner()))
            author = author + SettingsHub.GetOwner() + ";";
        ip.Author = author;



        //Titel
        sb.Append("Grafik");
        // The title is "Grafik_", the view name, "_", the year and then a resource suffix.
        sb.Append('_');
        sb.Append(view.GetName());
        sb.Append('_');
        sb.Append(view.GetYear().ToString());
        sb.Append(StringResources.Get(563556449));
        ip.Title = sb.ToString();

        //Creator
        author = "PDFSharp (" + Application.ProductVersion;
        if (!String.IsNullOrEmpty(SettingsHub.GetOwner()))
            author += ";";
        else
            author += ")";

        ip.Creator = author;

        if (pageHandler != null)
        {
            // This method reports 10 to the page handler, ApplySecurity reports 15, and
            // BuildDocument reports 100 once saving ends.
            pageIndex = 10;
            pageHandler(this, pageIndex);
        }
    }

    /// <summary>
    /// Code fuer Grafik
    /// </summary>
    /// <param name="dateiName"> Name der Datei inclusive Bezeichnung</param>
    protected override ReportResult BuildDocument(String dateiName)
    {
        double xPos, yPos;

        // Only one page is added; layout, header, table, footer and save all happen in this single
        // pass.
        PdfPage page = document.AddPage();
        page.Size = pageSize;
        page.Orientation = PdfSharp.PageOrientation.Landscape;
        XGraphics gfx = XGraphics.FromPdfPage(page);


        //--------------------------
        PrepareLayout(gfx);

        //Header
        gfx.DrawString(StringResources.Get(563547850), titleFont, XBrushes.Black, titlePoint);
        // Labels use boldFont and values use currentFont, each at a point PrepareLayout computed,
        // so that call must come before these draws.
        gfx.DrawString(StringResources.Get(563544216), boldFont, XBrushes.Black, yearLabelPoint);
        gfx.DrawString(view.GetYear().ToString(), currentFont, XBrushes.Black, yearPoint);
        gfx.DrawString(StringResources.Get(563544166), boldFont, XBrushes.Black, userLabelPoint);
        String userName = SettingsStore.GetUserName();
        gfx.DrawString(userName, currentFont, XBrushes.Black, userPoint);
        gfx.DrawString(StringResources.Get(563544153), boldFont, XBrushes.Black, nameLabelPoint);
        gfx.DrawString(view.GetName(), currentFont, XBrushes.Black, namePoint);

        //Table
        gfx.DrawRectangle(borderPen, new XRect(tableOrigin.X, tableOrigin.Y, (double)tableWidth, (double)tableHeight));

        // xPos walks rightwards from the table's left edge across the column borders.
        xPos = tableOrigin.X;
        yPos = tableOrigin.Y;

        //Columns
        int columnCount = 15;
        // With columnCount 15 the loop runs 14 times, drawing the inner vertical lines: one after
        // the number column, one after the reason column, then one after each of the 12 month
        // columns. The last of these separates the sum column, and the outer rectangle supplies
        // the left and right edges.
        for (int i = 0; i < columnCount - 1; i++)
        {
            if (i == 0)
                xPos += numberWidth;
            else if (i == 1)
                xPos += reasonWidth;
            else
                xPos += monthWidth;

            gfx.DrawLine(thinPen, xPos, tableOrigin.Y, xPos, tableOrigin.Y + gridHeight);

        }


        //Kopf1
        xPos = tableOrigin.X;

        // The number and reason headings span both header rows (headerHeight), while the month
        // numbers use only the first row.
        XRect rectX = new XRect(xPos, tableOrigin.Y, numberWidth, (double)headerHeight);
        gfx.DrawString(StringResources.Get(563545439), boldFont, XBrushes.Black, rectX, formatCenter);
        xPos += numberWidth;

        rectX = new XRect(xPos, tableOrigin.Y, reasonWidth, (double)headerHeight);
        gfx.DrawString(StringResources.Get(563556392), boldFont, XBrushes.Black, rectX, formatCenter);
        xPos += reasonWidth;

        rectX = new XRect(xPos, tableOrigin.Y, monthWidth, (double)headerRow1Height);
        // After 12 offsets rectX sits at the sum column, so only its width and height change for
        // the sum heading, which again spans both rows.
        for (int mm = 0; mm < 12; mm++)
        {
            gfx.DrawString((mm + 1).ToString(), boldFont, XBrushes.Black, rectX, formatCenter);
            rectX.Offset(monthWidth, 0);
        }

        rectX.Width = sumWidth;
        rectX.Height = (double)headerHeight;
        gfx.DrawString(StringResources.Get(563544065), boldFont, XBrushes.Black, rectX, formatCenter);

        //Kopf2
        xPos = tableOrigin.X + numberWidth + reasonWidth;
        // The second header row starts below the first; its dividing line covers only the 12 month
        // columns, leaving the number, reason and sum headings undivided.
        double subHeadY = tableOrigin.Y + headerRow1Height;
        rectX = new XRect(xPos, subHeadY, monthWidth, (double)headerRow2Height);
        gfx.DrawLine(thinPen, new XPoint(xPos, subHeadY), new XPoint(xPos + 12.0 * monthWidth, subHeadY));
        // Month names are read from MonthNames.Names at index mm - 1 and drawn in smallFont, one
        // per month column.
        for (int mm = 1; mm <= 12; mm++)
        {
            new MonthNames((ushort)view.GetYear(), (byte)mm);
            String monthName = MonthNames.Names[mm - 1];
            gfx.DrawString(monthName, smallFont, XBrushes.Black, rectX, formatCenter);
            rectX.Offset(monthWidth, 0);
        }

        //Zeilen
        String[] reasons = new String[13];
        // Thirteen row labels, matching the 13 rows drawn below and the 13 row heights counted in
        // gridHeight.
        reasons[0] = StringResources.Get(563547818);
        reasons[1] = StringResources.Get(563547777);
        reasons[2] = StringResources.Get(563547771);
        reasons[3] = StringResources.Get(563544675);
        reasons[4] = StringResources.Get(563547755);
        reasons[5] = StringResources.Get(563547741);
        reasons[6] = StringResources.Get(563547725);
        reasons[7] = StringResources.Get(563547662);
        reasons[8] = StringResources.Get(563548105);
        reasons[9] = StringResources.Get(563548056);
        reasons[10] = StringResources.Get(563544329);
        reasons[11] = StringResources.Get(563544809);
        reasons[12] = StringResources.Get(563544742);

        xPos = tableOrigin.X;
        // Moves below both header rows; the heavier midPen line marks the bottom of the header.
        yPos += headerHeight;
        gfx.DrawLine(midPen, xPos, yPos, xPos + tableWidth, yPos);

        // row runs from 1 to 13; each DrawRow call moves yPos down one rowHeight through the ref
        // parameter.
        for (int row = 1; row < 14; row++)
        {
            DrawRow(row, reasons[row - 1], ref yPos, gfx);
        }

        //Footer
        DrawTimestamp(gfx);
        // The three footer helpers all start at the table's bottom edge and differ only in box
        // height and alignment: the version note is top-aligned in 40 units, the timestamp
        // bottom-aligned in 30 and the signatures bottom-aligned in 80.
        DrawVersionNote(gfx);
        // Signature fields are drawn only when pageNumber equals pageCount, which CountPages sets
        // to 1.
        if (pageNumber == pageCount)
            DrawSignatures(gfx);

        //Save
        ReportResult result = null;
        // A save error becomes an error result built from the exception message and a resource
        // suffix; the finally block reports progress 100 whether or not saving worked.
        try
        {
            try
            {
                document.Save(dateiName);
            }
            catch (System.Exception ex)
            {
                result = new ReportResult(ex.Message + StringResources.Get(563556594), MessageSeverity.Error);
            }
        }
        finally
        {
            if (pageHandler != null)
            {
                pageIndex = 100;
                pageHandler(this, pageIndex);
            }
        }
        // null means the document was saved.
        return result;
    }

    /// <summary>
    /// Berechnet Spaltenbreiten und Positionen auf der ersten Seite
    /// </summary>
    private void PrepareLayout(XGraphics gfx)
    {
        // Layout is computed only for page 1; on any other page the fields keep their earlier
        // values.
        if (pageNumber == 1)
        {
            // Every size derives from the bold width and height of the number heading. For
            // example, width 10 and height 12.3 give numberWidth 14.1, reasonWidth 84.6,
            // monthWidth and sumWidth 36.66 and tableWidth (int)575.28 = 575. They also give
            // header rows of 15 and 14 (headerHeight 29), rowHeight (int)24.6 + 2 = 26 and
            // gridHeight 29 + 26 * 13 = 367.
            XSize size = gfx.MeasureString(StringResources.Get(563545439), boldFont);
            numberWidth = size.Width + 4.1;
            reasonWidth = 6.0 * numberWidth;
            monthWidth = 2.6 * numberWidth;
            sumWidth = monthWidth;
            tableWidth = (int)(numberWidth + reasonWidth + 12.0 * monthWidth + sumWidth);
            headerRow1Height = (int)size.Height + 3;
            headerRow2Height = (int)size.Height + 2;
            headerHeight = headerRow1Height + headerRow2Height;
            rowHeight = (int)(size.Height * 2.0) + 2;
            gridHeight = headerHeight + rowHeight * 13;
            tableHeight = gridHeight;

            int left = marginLeft;
            int top = marginTop;
            // The title sits at the margin corner (35, 52), and each label line below it steps
            // down by the measured text height plus 10.
            titlePoint = new XPoint((double)left, (double)top);

            size = gfx.MeasureString(StringResources.Get(563547972), boldFont);
            // The year label's X is (tableWidth - measured width) / 2, truncated to a whole
            // number, on the title's Y.
            yearLabelPoint = new XPoint((double)(int)((tableWidth - size.Width) / 2.0), titlePoint.Y);

            size = gfx.MeasureString(StringResources.Get(563544216), boldFont);
            // Each value point sits 10 units right of its label's measured width.
            yearPoint = new XPoint(yearLabelPoint.X + (int)size.Width + 10.0, titlePoint.Y);
            userLabelPoint = new XPoint(titlePoint.X, titlePoint.Y + (int)size.Height + 10.0);

            size = gfx.MeasureString(StringResources.Get(563544166), boldFont);
            userPoint = new XPoint(userLabelPoint.X + (int)size.Width + 10.0, userLabelPoint.Y);
            nameLabelPoint = new XPoint(titlePoint.X, userLabelPoint.Y + (int)size.Height + 10.0);

            size = gfx.MeasureString(StringResources.Get(563544153), boldFont);
            namePoint = new XPoint(titlePoint.X + (int)size.Width + 10.0, nameLabelPoint.Y);
            // The table starts three measured text heights plus 10 below the name line.
            tableOrigin = new XPoint(titlePoint.X, nameLabelPoint.Y + (int)size.Height * 3 + 10.0);
        }
    }

    /// <summary>
    /// Zeichnet eine Zeile mit Nummer, Bezeichnung, Monatswerten und Summe
    /// </summary>
    private void DrawRow(int row, String reason, ref double yPos, XGraphics gfx)
    {
        // Cells are drawn from left to right; xPos is passed by ref to DrawMonthValues so that it
        // reaches the sum column before DrawRowTotal.
        double xPos = tableOrigin.X;
        XRect rect = new XRect(xPos, yPos, numberWidth, (double)rowHeight);
        gfx.DrawString(row.ToString(), boldFont, XBrushes.Black, rect, formatCenter);

        xPos += numberWidth;

        rect = new XRect(xPos, yPos, reasonWidth, (double)rowHeight);
        // Inflate(-4, 0) shrinks the reason cell by 4 on each side, 8 in total, keeping the text
        // away from the grid lines.
        rect.Inflate(-4.0, 0);
        TextBlockWriter myPdf = new TextBlockWriter(gfx);
        myPdf.DrawString(reason, boldFont, XBrushes.Black, rect, formatLeft);
        xPos += reasonWidth;

        DrawMonthValues(row, ref xPos, yPos, gfx);
        DrawRowTotal(row, xPos, yPos, gfx);

        //Linie
        xPos = tableOrigin.X;
        // yPos moves down one rowHeight, which the caller sees through ref, and the thin line
        // closes the row.
        yPos = yPos + rowHeight;
        gfx.DrawLine(thinPen, xPos, yPos, xPos + tableWidth, yPos);
    }

    /// <summary>
    /// Zeichnet die zwoelf Monatswerte einer Zeile
    /// </summary>
    private void DrawMonthValues(int row, ref double xPos, double yPos, XGraphics gfx)
    {
        for (int month = 0; month < 12; month++)
        {
            // Each cell's rectangle is taken before xPos advances, so after the loop xPos lies 12
            // monthWidths further right.
            XRect rect = new XRect(xPos, yPos, monthWidth, (double)rowHeight);
            xPos = xPos + monthWidth;
            int minutes = view.GetMinutes()[row - 1, month];
            // Minutes become a TimeSpan, so 135 gives 2 hours 15 minutes; the cell stays blank
            // when the formatter returns null or an empty string.
            TimeSpan time = new TimeSpan(0, minutes, 0);
            String text = TimeFormatter.FormatDuration(time);
            if (!String.IsNullOrEmpty(text))
                gfx.DrawString(text, boldFont, XBrushes.Black, rect, formatCenter);
        }
    }

    /// <summary>
    /// Zeichnet die Summe einer Zeile
    /// </summary>
    private void DrawRowTotal(int row, double xPos, double yPos, XGraphics gfx)
    {
        // Adds the row's 12 monthly minutes, for example 60 + 90 with zeros elsewhere gives 150,
        // i.e. 2 hours 30 minutes, which is formatted with FormatTotal rather than FormatDuration.
        int total = 0;
        for (int month = 0; month < 12; month++)
        {
            total += view.GetMinutes()[row - 1, month];
        }
        XRect rect = new XRect(xPos, yPos, sumWidth, (double)rowHeight);
        TimeSpan time = new TimeSpan(0, total, 0);
        String text = TimeFormatter.FormatTotal(time);
        if (!String.IsNullOrEmpty(text))
            gfx.DrawString(text, boldFont, XBrushes.Black, rect, formatCenter);
    }

    /// <summary>
    /// Versionshinweis unter der Tabelle
    /// </summary>
    private void DrawVersionNote(XGraphics gfx)
    {
        double xPos = tableOrigin.X;
        double yPos = tableOrigin.Y + tableHeight;
        XRect rect = new XRect(xPos, yPos, (double)tableWidth, 40.0);
        XStringFormat format = new XStringFormat();
        format.LineAlignment = XLineAlignment.Near;
        format.Alignment = XStringAlignment.Center;
        // The note appears only when no owner is set or the expiry lies before the current local
        // time; it is top-aligned and centred across the table width in a 40-unit box under the
        // table.
        if (String.IsNullOrEmpty(SettingsHub.GetOwner()) || SettingsHub.GetExpiry() < DateTime.Now)
        {
            String text = StringResources.Get(563544951) + Application.ProductVersion + StringResources.Get(563558163);
            gfx.DrawString(text, smallFont, XBrushes.Black, rect, format);
        }
    }

    /// <summary>
    /// Erstellungszeitpunkt unter der Tabelle
    /// </summary>
    private void DrawTimestamp(XGraphics gfx)
    {
        double xPos = tableOrigin.X;
        double yPos = tableOrigin.Y + tableHeight;
        XRect rect = new XRect(xPos, yPos, (double)tableWidth, 30.0);
        XStringFormat format = new XStringFormat();
        format.LineAlignment = XLineAlignment.Far;
        format.Alignment = XStringAlignment.Near;
        // DateTime.Now.ToString() uses the current culture's default format; the text is
        // bottom-left aligned in a 30-unit box under the table.
        String text = StringResources.Get(563544990) + DateTime.Now.ToString();
        gfx.DrawString(text, smallFont, XBrushes.Black, rect, format);
    }

    /// <summary>
    /// Unterschriftsfelder auf der letzten Seite
    /// </summary>
    private void DrawSignatures(XGraphics gfx)
    {
        double xPos = tableOrigin.X;
        double yPos = tableOrigin.Y + tableHeight;
        XRect rect = new XRect(xPos, yPos, (double)tableWidth, 80.0);
        XStringFormat format = new XStringFormat();
        format.LineAlignment = XLineAlignment.Far;
        format.Alignment = XStringAlignment.Near;
        gfx.DrawString(StringResources.Get(563545712), smallFont, XBrushes.Black, rect, format);
        // Both labels share the 80-unit box and are bottom-aligned; the first sits at the left
        // edge, and the second sits at the right edge after the alignment switches to Far.
        format.Alignment = XStringAlignment.Far;
        gfx.DrawString(StringResources.Get(563545628), smallFont, XBrushes.Black, rect, format);
    }
}
