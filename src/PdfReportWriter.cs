/*
 * Builds a secured, landscape PDF schedule for one month from a ReportData2 object. It extends
 * PdfReportBase and fills in that class's hooks for the page count, document info, security
 * settings and page drawing. CreatePdf raises the start and finish events around the base run, and
 * the drawing code reports progress to the page handler. CalculateLayout measures fonts once, on
 * the first page, and stores the table geometry and caption points in fields that every later page
 * reuses. The notes text is split across pages twice: ReadFileGrafikForGetCountPages first counts
 * the pages, then DrawNotes prints each part and keeps the rest for the next page.
 */
using System;
using System.Text;
using System.Windows.Forms;
using PdfSharp;
using PdfSharp.Drawing;
using PdfSharp.Drawing.Layout;
using PdfSharp.Pdf;
using PdfSharp.Pdf.Security;

/// <summary>
/// Draws a single fixed table layout: a two-row header, 20 data rows of day columns, and a notes
/// area. Any notes text that does not fit flows onto further pages that hold only notes.
/// </summary>
internal sealed class PdfReportWriter : PdfReportBase
{
    /// <summary>
    /// Multicast delegates built by the Add/Remove methods; each is null until a handler is added,
    /// so every call site checks for null first.
    /// </summary>
    private BuildStartedHandler buildStarted;
    private PageHandler pageProgress;
    private BuildFinishedHandler buildFinished;

    // точки печати надписей
    private XPoint point_grafik;
    /// <summary>
    /// Caption points are set in CalculateLayout while the first page is drawn, and later pages
    /// draw at the same positions.
    /// </summary>
    private XPoint point_year;
    private XPoint point_year_v;
    private XPoint point_month;
    private XPoint point_month_v;
    private XPoint point_page;
    private XPoint point_user;
    private XPoint point_user_v;
    private XPoint point_shapka;
    private XPoint point_shapka_v;
    private XPoint point_nomer;
    private XPoint point_nomer_v;
    /// <summary>
    /// Top-left corner of the table; all row and column coordinates are offsets from this point.
    /// </summary>
    private XPoint point_table;

    // размеры таблицы
    private double width_column;
    /// <summary>
    /// The second column holds the row labels and is as wide as five day columns plus 5.
    /// </summary>
    private double width_separator;
    private double width_summa;
    /// <summary>
    /// Truncated to int, so the table can be up to one unit narrower than the sum of its columns.
    /// </summary>
    private int width_table;
    /// <summary>
    /// Height of the header plus all 20 data rows; the vertical grid lines stop here, and the notes
    /// area starts below the notes caption row.
    /// </summary>
    private int height_rows;
    private int height_table;
    private int height_days;
    private int height_weekdays;
    private int height_column_global;
    /// <summary>
    /// One text line plus padding; used by rows 2 to 20, the notes caption row and the top row of
    /// continuation pages.
    /// </summary>
    private int height_smena_mark;
    /// <summary>
    /// Row 1 is two text lines tall so its wrapped label fits.
    /// </summary>
    private int height_smena_blank;

    /// <summary>
    /// Family name comes from the resource table at size 7; the other fonts copy its family and
    /// size.
    /// </summary>
    private XFont baseFont;
    protected XFont titleFont;
    protected XFont labelFont;
    protected XFont valueFont;
    protected XFont footerFont;

    /// <summary>
    /// Source of the year, month, name, number, per-row day values, totals and notes.
    /// </summary>
    private ReportData2 mes;

    /// <summary>
    /// Each margin is 100 points converted to millimetres and truncated to 35; the layout code adds
    /// this value straight to XGraphics coordinates.
    /// </summary>
    protected int marginLeft = (int)XUnit.FromPoint( 100 ).Millimeter;
    protected int marginTop = (int)XUnit.FromPoint( 100 ).Millimeter;
    protected int marginBottom = (int)XUnit.FromPoint( 100 ).Millimeter;

    /// <summary>
    /// Unicode encoding so that non-Latin captions from the resource table can be rendered.
    /// </summary>
    private XPdfFontOptions options = new XPdfFontOptions( PdfFontEncoding.Unicode, PdfFontEmbedding.Default );

    /// <summary>
    /// Border pen 2 for the table outline, 1.3 under the header, 0.5 for all inner grid lines.
    /// </summary>
    protected XPen borderPen = new XPen( XColors.Black, 2 );
    protected XPen separatorPen = new XPen( XColors.Black, 1.3 );
    protected XPen thinPen = new XPen( XColors.Black, 0.5 );

    /// <summary>
    /// Centred both ways; used for day numbers, values and totals inside their cell rectangles.
    /// </summary>
    private XStringFormat format_center = new XStringFormat();
    private XStringFormat format_left = new XStringFormat();

    /// <summary>
    /// Notes still to print. DrawNotes replaces this with the part that did not fit, so each page
    /// starts where the last one stopped.
    /// </summary>
    private string otmetki_text = string.Empty;
    /// <summary>
    /// Running page count for the notes split; it starts at 1 and grows with each recursive call to
    /// ReadFileGrafikForGetCountPages.
    /// </summary>
    private int count_pages_otmetki = 1;

    /// <summary>
    /// Создает новый экземпляр класса печати графика по заданным данным месяца
    /// </summary>
    /// <param name="data">данные печатаемого графика</param>
    /// <param name="size">формат страницы</param>
    public PdfReportWriter( ReportData2 data, PageSize size )
    {
        // сохраняем информацию о месяце

        mes = data;
        // CountPages later sets pageSize to A4, replacing this value.
        pageSize = size;
        // The notes are read once here; from then on only this field is consumed.
        otmetki_text = data.GetNotes();

        // инициализируем шрифты печати

        baseFont = new XFont( StringResources.GetString( 563558342 ), 7, XFontStyleEx.Regular, options );
        // The derived fonts differ from the base font only in style: bold underlined for the
        // title, bold for labels, regular for footers.
        titleFont = new XFont( baseFont.FontFamily.Name, baseFont.Size, XFontStyleEx.Bold | XFontStyleEx.Underline, options );
        labelFont = new XFont( baseFont.FontFamily.Name, baseFont.Size, XFontStyleEx.Bold, options );
        footerFont = new XFont( baseFont.FontFamily.Name, baseFont.Size, XFontStyleEx.Regular, options );
        // valueFont and baseFont are the same object, not a copy.
        valueFont = baseFont;

        // формат печати надписей по центру

        format_center.Alignment = XStringAlignment.Center;
        // Vertical centring too, so text sits in the middle of row cells of any height.
        format_center.LineAlignment = XLineAlignment.Center;

        // формат печати надписей по левому краю

        format_left.Alignment = XStringAlignment.Near;
        // Near alignment left-justifies row labels; the callers shrink the rectangle with Inflate
        // to indent the text from the grid line.
        format_left.LineAlignment = XLineAlignment.Center;
    }

    /// <summary>
    /// Событие возникает, когда печать начинается
    /// </summary>
    public override void AddBuildStartedHandler( BuildStartedHandler a )
    {
        // Delegate combination, so several handlers can subscribe and each one is called in turn.
        buildStarted += a;
    }

    /// <summary>
    /// Событие возникает, когда печать начинается
    /// </summary>
    public override void RemoveBuildStartedHandler( BuildStartedHandler a )
    {
        buildStarted -= a;
    }

    /// <summary>
    /// Событие возникает, когда изменяется прогресс печати (для прогресс-бара)
    /// </summary>
    public override void AddPageHandler( PageHandler a )
    {
        pageProgress += a;
    }

    /// <summary>
    /// Событие возникает, когда изменяется прогресс печати (для прогресс-бара)
    /// </summary>
    public override void RemovePageHandler( PageHandler a )
    {
        pageProgress -= a;
    }

    /// <summary>
    /// Событие возникает, когда печатание заканчивается
    /// </summary>
    public override void AddBuildFinishedHandler( BuildFinishedHandler a )
    {
        buildFinished += a;
    }

    /// <summary>
    /// Событие возникает, когда печатание заканчивается
    /// </summary>
    public override void RemoveBuildFinishedHandler( BuildFinishedHandler a )
    {
        buildFinished -= a;
    }

    /// <summary>
    /// Запускает печать в формат pdf
    /// </summary>
    /// <param name="path_to_pdf">путь к файлу pdf</param>
    public override ReportResult CreatePdf( string path_to_pdf )
    {
        // Raised before any document work. If base.CreatePdf throws, buildFinished is not raised.
        if ( buildStarted != null )
        {
            buildStarted();
        }

        // The base result is returned unchanged; buildFinished fires whether or not it reports an
        // error.
        ReportResult b = base.CreatePdf( path_to_pdf );

        if ( buildFinished != null )
        {
            buildFinished();
        }

        return b;
    }

    /// <summary>
    /// Устанавливает формат страницы A4 и кол-во страниц = 1
    /// </summary>
    protected override void CountPages()
    {
        // initial pages

        pageSize = PageSize.A4;
        // Starting count only: CalculateLayout replaces pageCount on the first page once the notes
        // have been measured.
        pageCount = 1;
    }

    /// <summary>
    /// Задает характеристики печатного документа (кол-во страниц, автор, ...)
    /// </summary>
    protected override void SetDocumentInfo()
    {
        string author;

        // Fills Author, Title and Creator in the PDF metadata.
        PdfDocumentInformation info = document.Info;

        // Author

        author = string.Empty;

        // Author holds the owner name plus a resource suffix, or stays empty when no owner is set.
        if ( !string.IsNullOrEmpty( SettingsHub.GetOwner() ) )
        {
            author = author + SettingsHub.GetOwner() + StringResources.GetString( 563556520 );
        }

        info.Author = author;

        // Title

        StringBuilder s_builder = new StringBuilder( 128 );

        // Title has the form prefix_name_month_year followed by a resource suffix, with the month
        // in lower case. GetMonth() minus 1 indexes MonthNames.Names, so the month must be 1 to 12
        // or the lookup throws.
        s_builder.Append( StringResources.GetString( 563549357 ) );
        s_builder.Append( '_' );
        s_builder.Append( mes.GetName() );
        s_builder.Append( '_' );
        s_builder.Append( MonthNames.Names[ mes.GetMonth() - 1 ].ToLower() );
        s_builder.Append( '_' );
        s_builder.Append( mes.GetYear().ToString() );
        s_builder.Append( StringResources.GetString( 563556449 ) );

        info.Title = s_builder.ToString();

        // Creator

        author = StringResources.GetString( 563556456 ) + Application.ProductVersion;

        // The Creator suffix differs depending on whether an owner is set.
        if ( !string.IsNullOrEmpty( SettingsHub.GetOwner() ) )
        {
            author += StringResources.GetString( 563556520 );
        }
        else
        {
            author += StringResources.GetString( 563556442 );
        }

        info.Creator = author;

        if ( pageProgress != null )
        {
            // Fixed progress step after the metadata stage; BuildDocument later moves it toward
            // 100.
            pageIndex = 10;

            pageProgress( this, pageIndex );
        }
    }

    /// <summary>
    /// Установка пароля для заданного печатного документа
    /// </summary>
    protected override void ApplySecurity()
    {
        // Uses 128-bit encryption with an owner password from the resource table; no user password
        // is set here.
        PdfSecuritySettings settings = document.SecuritySettings;

        // Restrict some rights to protect the doc.

        this.document.SecurityHandler.SetEncryptionToV2With128Bits();
        settings.OwnerPassword = StringResources.GetString( 563556410 );
        // Of the permissions shown, only printing (including full-quality printing) is allowed;
        // annotations, assembly, content extraction, form filling and modification are denied.
        settings.PermitAnnotations = false;
        settings.PermitAssembleDocument = false;
        settings.PermitExtractContent = false;
        settings.PermitFormsFill = false;
        settings.PermitModifyDocument = false;
        settings.PermitPrint = true;
        settings.PermitFullQualityPrint = true;

        if ( pageProgress != null )
        {
            // Progress step after the security stage.
            pageIndex = 15;

            pageProgress( this, pageIndex );
        }
    }

    /// <summary>
    /// Запуск печати в файл .pdf
    /// </summary>
    protected override ReportResult BuildDocument( string path_to_pdf )
    {
        // графики печатаются в альбомном варианте

        var sb = new StringBuilder( 512 );

        // pageCount is read again on every pass, so when CalculateLayout raises it during the
        // first page the loop produces the extra notes pages.
        while ( pageNumber <= pageCount )
        {
            var page = document.AddPage();

            page.Size = pageSize;
            // The table is laid out for landscape, and ReadFileGrafikForGetCountPages measures on
            // a landscape page of the same size so the page counts agree.
            page.Orientation = PageOrientation.Landscape;

            var g = XGraphics.FromPdfPage( page );

            // Must run before any drawing: on the first page it sets every width, height and
            // caption point used below. On later pages it does nothing and the stored values are
            // reused.
            CalculateLayout( g );

            // Used where a label must wrap inside its cell, as in row 1's second column.
            var writer = new TextBlockWriter( g );

            // печатаем даные о графике

            g.DrawString( StringResources.GetString( 563544299 ), titleFont, XBrushes.Black, point_grafik );
            g.DrawString( StringResources.GetString( 563544216 ), labelFont, XBrushes.Black, point_year );
            g.DrawString( mes.GetYear().ToString(), valueFont, XBrushes.Black, point_year_v );
            g.DrawString( StringResources.GetString( 563544205 ), labelFont, XBrushes.Black, point_month );
            string month_lower = MonthNames.Names[ mes.GetMonth() - 1 ].ToLower();
            g.DrawString( month_lower, valueFont, XBrushes.Black, point_month_v );

            // печатаем номер страницы

            sb.Append( StringResources.GetString( 563557002 ) );
            sb.Append( pageNumber.ToString() );
            sb.Append( '/' );
            sb.Append( pageCount.ToString() );

            g.DrawString( sb.ToString(), valueFont, XBrushes.Black, point_page );

            sb.Clear();

            // печатаем имя пользователя

            g.DrawString( StringResources.GetString( 563544166 ), labelFont, XBrushes.Black, point_user );

            // The user name comes from the settings store, not from the month data.
            string sotr = SettingsStore.GetUserName();

            g.DrawString( sotr, valueFont, XBrushes.Black, point_user_v );

            // печатаем шапку графика

            g.DrawString( StringResources.GetString( 563544153 ), labelFont, XBrushes.Black, point_shapka );
            g.DrawString( mes.GetName(), valueFont, XBrushes.Black, point_shapka_v );
            g.DrawString( StringResources.GetString( 563544098 ), labelFont, XBrushes.Black, point_nomer );
            g.DrawString( mes.GetNumber().ToString(), valueFont, XBrushes.Black, point_nomer_v );

            // Only the first page draws the grid and data rows; later pages draw the outer border,
            // a caption row and the rest of the notes.
            if ( pageNumber == 1 )
            {
                // The outer border covers the full table height, including the notes area.
                g.DrawRectangle( borderPen, new XRect( point_table.X, point_table.Y, width_table, height_table ) );

                // вертикальные линии

                double lx = point_table.X;
                double ly = point_table.Y;

                // Draws days+2 vertical lines. For 30 days, len is 33 and i runs 0 to 31. The line
                // for i=0 is after the first column, i=1 adds the separator width, and i=2 to 31
                // add 30 day widths; the last line is the left edge of the totals column, whose
                // right edge is the border.
                for ( int i = 0, len = mes.GetDaysInMonth() + 3; i < len - 1; i++ )
                {
                    if ( i == 1 )
                    {
                        lx += width_separator;
                    }
                    else
                    {
                        lx += width_column;
                    }

                    // Lines stop at height_rows, so the notes area below has no column divisions.
                    g.DrawLine( thinPen, lx, point_table.Y, lx, point_table.Y + height_rows );
                }

                // 1-я колонка

                lx = point_table.X;
                // The first two header cells span both header rows (day numbers and weekdays).
                var rect = new XRect( lx, point_table.Y, width_column, height_column_global );

                g.DrawString( StringResources.GetString( 563545439 ), labelFont, XBrushes.Black, rect, format_center );
                lx += width_column;

                // 2-я колонка

                rect = new XRect( lx, point_table.Y, width_separator, height_column_global );

                g.DrawString( StringResources.GetString( 563556392 ), labelFont, XBrushes.Black, rect, format_center );
                lx += width_separator;

                // остальные колонки

                rect = new XRect( lx, point_table.Y, width_column, height_days );

                // After the loop, rect sits at the totals column, so only its size is changed
                // next.
                for ( int day = 0; day < mes.GetDaysInMonth(); day++ )
                {
                    g.DrawString( ( day + 1 ).ToString(), labelFont, XBrushes.Black, rect, format_center );
                    rect.Offset( width_column, 0 );
                }

                rect.Width = width_summa;
                rect.Height = height_column_global;

                g.DrawString( StringResources.GetString( 563544065 ), labelFont, XBrushes.Black, rect, format_center );

                // дни недели

                lx = point_table.X + width_column + width_separator;

                // The weekday row starts under the first day column, below the day numbers.
                double ly2 = point_table.Y + height_days;
                rect = new XRect( lx, ly2, width_column, height_weekdays );

                // This divider spans only the day columns; the first two columns and the totals
                // column keep their merged header cells.
                g.DrawLine( thinPen, new XPoint( lx, ly2 ), new XPoint( lx +
                    mes.GetDaysInMonth() * width_column, ly2 ) );

                for ( int day = 1; day <= mes.GetDaysInMonth(); day++ )
                {
                    // GetWeekday returns a 1-based index, so it must be in 1 to 7 for
                    // ShortNames[djs - 1].
                    var names = new MonthNames( (ushort)mes.GetYear(), (byte)mes.GetMonth() );
                    int djs = names.GetWeekday( day );

                    string dj = WeekdayNames.ShortNames[ djs - 1 ];

                    g.DrawString( dj, valueFont, XBrushes.Black, rect, format_center );
                    rect.Offset( width_column, 0 );
                }

                // 1-я строка

                lx = point_table.X;
                // The heavier separator pen marks the boundary between header and body across the
                // full width.
                ly += height_column_global;
                g.DrawLine( separatorPen, lx, ly, lx + width_table, ly );

                rect = new XRect( lx, ly, width_column, height_smena_blank );

                g.DrawString( StringResources.GetString( 563544565 ), labelFont, XBrushes.Black, rect, format_center );
                lx += width_column;

                rect = new XRect( lx, ly, width_separator, height_smena_blank );
                // A 4-unit inset keeps the label off the grid lines. The text goes through
                // TextBlockWriter so it can wrap into the two-line row.
                rect.Inflate( -4, 0 );

                writer.DrawString( StringResources.GetString( 563544573 ), labelFont, XBrushes.Black, rect, format_left );

                // A null label means the second column is already filled by the fixed caption
                // drawn above.
                DrawRow( g, ly, height_smena_blank, null, mes.Days1, mes.Total1 );

                // 2-я строка

                lx = point_table.X + width_column;
                ly += height_smena_blank;
                g.DrawLine( thinPen, lx, ly, lx + width_table - width_column, ly );

                rect = new XRect( lx, ly, width_separator, height_smena_mark );
                // Sub-row captions use a 20-unit inset and the regular font, so they read as
                // indented under row 1.
                rect.Inflate( -20, 0 );

                g.DrawString( StringResources.GetString( 563544484 ), valueFont, XBrushes.Black, rect, format_left );

                DrawRow( g, ly, height_smena_mark, null, mes.Days2, mes.Total2 );

                // 3-я строка

                lx = point_table.X + width_column;
                ly += height_smena_mark;
                g.DrawLine( thinPen, lx, ly, lx + width_table - width_column, ly );

                rect = new XRect( lx, ly, width_separator, height_smena_mark );
                rect.Inflate( -20, 0 );

                g.DrawString( StringResources.GetString( 563544437 ), valueFont, XBrushes.Black, rect, format_left );

                DrawRow( g, ly, height_smena_mark, null, mes.Days3, mes.Total3 );

                // 4-я строка

                lx = point_table.X + width_column;
                ly += height_smena_mark;
                g.DrawLine( thinPen, lx, ly, lx + width_table - width_column, ly );

                rect = new XRect( lx, ly, width_separator, height_smena_mark );
                rect.Inflate( -20, 0 );

                g.DrawString( StringResources.GetString( 563544426 ), valueFont, XBrushes.Black, rect, format_left );

                DrawRow( g, ly, height_smena_mark, null, mes.Days4, mes.Total4 );

                // 5-я строка

                lx = point_table.X + width_column;
                ly += height_smena_mark;
                g.DrawLine( thinPen, lx, ly, lx + width_table - width_column, ly );

                rect = new XRect( lx, ly, width_separator, height_smena_mark );
                rect.Inflate( -20, 0 );

                g.DrawString( StringResources.GetString( 563544389 ), valueFont, XBrushes.Black, rect, format_left );

                DrawRow( g, ly, height_smena_mark, null, mes.Days5, mes.Total5 );

                // 6-я строка

                lx = point_table.X + width_column;
                ly += height_smena_mark;
                g.DrawLine( thinPen, lx, ly, lx + width_table - width_column, ly );

                // Rows 6 and 7 take their second-column labels from the data rather than from the
                // resource table.
                DrawRow( g, ly, height_smena_mark, mes.Label6, mes.Days6, mes.Total6 );

                // 7-я строка

                lx = point_table.X + width_column;
                ly += height_smena_mark;
                g.DrawLine( thinPen, lx, ly, lx + width_table - width_column, ly );

                DrawRow( g, ly, height_smena_mark, mes.Label7, mes.Days7, mes.Total7 );

                // 8-я строка

                lx = point_table.X;
                // From row 8 on, the line crosses the full width, since each row has its own
                // first-column caption.
                ly += height_smena_mark;
                g.DrawLine( thinPen, lx, ly, lx + width_table, ly );

                rect = new XRect( lx, ly, width_column, height_smena_mark );

                g.DrawString( StringResources.GetString( 563544369 ), labelFont, XBrushes.Black, rect, format_center );
                lx += width_column;

                rect = new XRect( lx, ly, width_separator, height_smena_mark );
                rect.Inflate( -4, 0 );

                g.DrawString( StringResources.GetString( 563544377 ), labelFont, XBrushes.Black, rect, format_left );

                DrawRow( g, ly, height_smena_mark, null, mes.Days8, mes.Total8 );

                // 9-я строка

                lx = point_table.X;
                ly += height_smena_mark;
                g.DrawLine( thinPen, lx, ly, lx + width_table, ly );

                rect = new XRect( lx, ly, width_column, height_smena_mark );

                g.DrawString( StringResources.GetString( 563544342 ), labelFont, XBrushes.Black, rect, format_center );
                lx += width_column;

                rect = new XRect( lx, ly, width_separator, height_smena_mark );
                rect.Inflate( -4, 0 );

                g.DrawString( StringResources.GetString( 563544350 ), labelFont, XBrushes.Black, rect, format_left );

                DrawRow( g, ly, height_smena_mark, null, mes.Days9, mes.Total9 );

                // 10-я строка

                lx = point_table.X;
                ly += height_smena_mark;
                g.DrawLine( thinPen, lx, ly, lx + width_table, ly );

                rect = new XRect( lx, ly, width_column, height_smena_mark );

                g.DrawString( StringResources.GetString( 563544321 ), labelFont, XBrushes.Black, rect, format_center );
                lx += width_column;

                rect = new XRect( lx, ly, width_separator, height_smena_mark );
                rect.Inflate( -4, 0 );

                g.DrawString( StringResources.GetString( 563544329 ), labelFont, XBrushes.Black, rect, format_left );

                DrawRow( g, ly, height_smena_mark, null, mes.Days10, mes.Total10 );

                // 11-я строка

                lx = point_table.X;
                ly += height_smena_mark;
                g.DrawLine( thinPen, lx, ly, lx + width_table, ly );

                rect = new XRect( lx, ly, width_column, height_smena_mark );

                g.DrawString( StringResources.GetString( 563544801 ), labelFont, XBrushes.Black, rect, format_center );
                lx += width_column;

                rect = new XRect( lx, ly, width_separator, height_smena_mark );
                rect.Inflate( -4, 0 );

                g.DrawString( StringResources.GetString( 563544809 ), labelFont, XBrushes.Black, rect, format_left );

                DrawRow( g, ly, height_smena_mark, null, mes.Days11, mes.Total11 );

                // 12-я строка

                lx = point_table.X;
                ly += height_smena_mark;
                g.DrawLine( thinPen, lx, ly, lx + width_table, ly );

                rect = new XRect( lx, ly, width_column, height_smena_mark );

                g.DrawString( StringResources.GetString( 563544766 ), labelFont, XBrushes.Black, rect, format_center );
                lx += width_column;

                rect = new XRect( lx, ly, width_separator, height_smena_mark );
                rect.Inflate( -4, 0 );

                g.DrawString( StringResources.GetString( 563544742 ), labelFont, XBrushes.Black, rect, format_left );

                DrawRow( g, ly, height_smena_mark, null, mes.Days12, mes.Total12 );

                // 13-я строка

                lx = point_table.X;
                ly += height_smena_mark;
                g.DrawLine( thinPen, lx, ly, lx + width_table, ly );

                rect = new XRect( lx, ly, width_column, height_smena_mark );

                g.DrawString( StringResources.GetString( 563544705 ), labelFont, XBrushes.Black, rect, format_center );
                lx += width_column;

                rect = new XRect( lx, ly, width_separator, height_smena_mark );
                rect.Inflate( -4, 0 );

                g.DrawString( StringResources.GetString( 563544713 ), labelFont, XBrushes.Black, rect, format_left );

                DrawRow( g, ly, height_smena_mark, null, mes.Days13, mes.Total13 );

                // 14-я строка

                lx = point_table.X;
                ly += height_smena_mark;
                g.DrawLine( thinPen, lx, ly, lx + width_table, ly );

                rect = new XRect( lx, ly, width_column, height_smena_mark );

                g.DrawString( StringResources.GetString( 563544699 ), labelFont, XBrushes.Black, rect, format_center );
                lx += width_column;

                rect = new XRect( lx, ly, width_separator, height_smena_mark );
                rect.Inflate( -4, 0 );

                g.DrawString( StringResources.GetString( 563544675 ), labelFont, XBrushes.Black, rect, format_left );

                DrawRow( g, ly, height_smena_mark, null, mes.Days14, mes.Total14 );

                // 15-я строка

                lx = point_table.X;
                ly += height_smena_mark;
                g.DrawLine( thinPen, lx, ly, lx + width_table, ly );

                rect = new XRect( lx, ly, width_column, height_smena_mark );

                g.DrawString( StringResources.GetString( 563544662 ), labelFont, XBrushes.Black, rect, format_center );
                lx += width_column;

                rect = new XRect( lx, ly, width_separator, height_smena_mark );
                rect.Inflate( -4, 0 );

                g.DrawString( StringResources.GetString( 563544670 ), labelFont, XBrushes.Black, rect, format_left );

                DrawRow( g, ly, height_smena_mark, null, mes.Days15, mes.Total15 );

                // 16-я строка

                lx = point_table.X;
                ly += height_smena_mark;
                g.DrawLine( thinPen, lx, ly, lx + width_table, ly );

                rect = new XRect( lx, ly, width_column, height_smena_mark );

                g.DrawString( StringResources.GetString( 563544609 ), labelFont, XBrushes.Black, rect, format_center );
                lx += width_column;

                rect = new XRect( lx, ly, width_separator, height_smena_mark );
                rect.Inflate( -4, 0 );

                g.DrawString( StringResources.GetString( 563544616 ), labelFont, XBrushes.Black, rect, format_left );

                DrawRow( g, ly, height_smena_mark, null, mes.Days16, mes.Total16 );

                // 17-я строка

                lx = point_table.X;
                ly += height_smena_mark;
                g.DrawLine( thinPen, lx, ly, lx + width_table, ly );

                rect = new XRect( lx, ly, width_column, height_smena_mark );

                g.DrawString( StringResources.GetString( 563545061 ), labelFont, XBrushes.Black, rect, format_center );

                // Rows 17 to 20 have a fixed first-column caption plus a data label drawn in the
                // bold label font through the overload that takes a font.
                DrawRow( g, ly, height_smena_mark, mes.Label17, mes.Days17, mes.Total17, labelFont );

                // 18-я строка

                lx = point_table.X;
                ly += height_smena_mark;
                g.DrawLine( thinPen, lx, ly, lx + width_table, ly );

                rect = new XRect( lx, ly, width_column, height_smena_mark );

                g.DrawString( StringResources.GetString( 563545068 ), labelFont, XBrushes.Black, rect, format_center );

                DrawRow( g, ly, height_smena_mark, mes.Label18, mes.Days18, mes.Total18, labelFont );

                // 19-я строка

                lx = point_table.X;
                ly += height_smena_mark;
                g.DrawLine( thinPen, lx, ly, lx + width_table, ly );

                rect = new XRect( lx, ly, width_column, height_smena_mark );

                g.DrawString( StringResources.GetString( 563545043 ), labelFont, XBrushes.Black, rect, format_center );

                DrawRow( g, ly, height_smena_mark, mes.Label19, mes.Days19, mes.Total19, labelFont );

                // 20-я строка

                lx = point_table.X;
                ly += height_smena_mark;
                g.DrawLine( thinPen, lx, ly, lx + width_table, ly );

                rect = new XRect( lx, ly, width_column, height_smena_mark );

                g.DrawString( StringResources.GetString( 563545050 ), labelFont, XBrushes.Black, rect, format_center );

                DrawRow( g, ly, height_smena_mark, mes.Label20, mes.Days20, mes.Total20, labelFont );

                // отметки

                lx = point_table.X;
                ly += height_smena_mark;
                g.DrawLine( thinPen, lx, ly, lx + width_table, ly );

                // The notes caption spans both the first and the second column.
                rect = new XRect( lx, ly, width_column + width_separator, height_smena_mark );
                rect.Inflate( -4, 0 );

                g.DrawString( StringResources.GetString( 563545025 ), labelFont, XBrushes.Black, rect, format_left );

                ly += height_smena_mark;

                // Reduces to height_table - height_rows - height_smena_mark. It must equal the
                // first-page height in ReadFileGrafikForGetCountPages, or the counted and printed
                // pages differ.
                double height2 = point_table.Y + height_table - ( point_table.Y + height_rows + height_smena_mark );
                DrawNotes( g, ly, height2, otmetki_text );
            }
            else
            {
                // Continuation page: outer border, a caption row in the first row height, then the
                // notes.
                g.DrawRectangle( borderPen, new XRect( point_table.X, point_table.Y, width_table, height_table ) );

                double lx = point_table.X;
                double ly = point_table.Y;

                XRect rect = new XRect( lx, ly, width_column + width_separator, height_smena_mark );
                rect.Inflate( -4, 0 );

                g.DrawString( StringResources.GetString( 563545012 ), labelFont, XBrushes.Black, rect, format_left );

                ly += height_smena_mark;

                // Reduces to height_table - height_smena_mark, the same height the counter uses
                // for pages after the first.
                double height2 = point_table.Y + height_table - ( point_table.Y + height_smena_mark );
                DrawNotes( g, ly, height2, otmetki_text );
            }

            // дата печати

            DrawPrintDate( g );

            // напоминание о регистрации

            DrawRegistrationNotice( g );

            // The bottom captions from DrawCutLines appear only once, under the last page.
            if ( pageNumber == pageCount )
            {
                DrawCutLines( g );
            }

            pageNumber++;

            if ( pageProgress != null )
            {
                // Each page moves the bar by a share of the remaining distance and always holds a
                // share back. For example, from 15 with one page, it moves by 85/2. The final 100
                // is only set after saving.
                pageIndex += ( 100 - pageIndex ) / ( pageCount + 1 );

                pageProgress( this, pageIndex );
            }
        }

        // Stays null on success; callers get a ReportResult only when saving fails.
        ReportResult error = null;

        try
        {
            document.Save( path_to_pdf );
        }
        catch ( Exception ex )
        {
            // The exception text is kept and a resource suffix is appended, with Error severity.
            error = new ReportResult( ex.Message + StringResources.GetString( 563556594 ), MessageSeverity.Error );
        }
        finally
        {
            if ( pageProgress != null )
            {
                // Runs on both success and failure, so the progress bar always finishes.
                pageIndex = 100;

                pageProgress( this, pageIndex );
            }
        }

        return error;
    }

    /// <summary>
    /// Считает размеры таблицы и положение надписей на странице
    /// </summary>
    private void CalculateLayout( XGraphics g )
    {
        // Layout is measured once. Later pages have the same size and fonts, so the stored fields
        // stay valid.
        if ( pageNumber == 1 )
        {
            // All column widths and row heights derive from the measured size of this one sample
            // string in the label font.
            XSize size = g.MeasureString( StringResources.GetString( 563544996 ), labelFont );
            width_column = size.Width + 2;
            // For example, a sample 12 wide gives a column of 14, a separator of 75, a totals
            // column of 28, and for 31 days a table width of 32*14+75+28 = 551.
            width_separator = 5 * width_column + 5;
            width_summa = 2 * width_column;
            width_table = (int)( ( mes.GetDaysInMonth() + 1 ) * width_column + width_separator + width_summa );
            height_days = (int)size.Height + 3;
            height_weekdays = (int)size.Height + 2;
            height_column_global = height_days + height_weekdays;
            // Each height truncates the measured height first. With height 8, days=11,
            // weekdays=10, header=21, mark=14, blank=20.
            height_smena_mark = (int)size.Height + 6;
            height_smena_blank = (int)size.Height * 2 + 4;
            // One blank row (row 1) plus 19 single rows (rows 2 to 20). With the numbers above,
            // 21+20+266 = 307.
            height_rows = height_column_global + height_smena_blank + height_smena_mark * 19;

            XSize page_size = g.PageSize;
            // Centres the table horizontally, but never starts it left of the margin; a table
            // wider than the page then overflows on the right.
            int left = (int)( ( page_size.Width - width_table ) / 2 );

            if ( left < marginLeft )
            {
                left = marginLeft;
            }

            int top = marginTop;

            point_grafik = new XPoint( left, top );

            size = g.MeasureString( StringResources.GetString( 563544299 ), titleFont );
            // Captions on the top line are chained left to right: each sits after the measured
            // width of the previous text, with a gap of 100 between groups and 10 between a label
            // and its value.
            point_year = new XPoint( point_grafik.X + size.Width + 100, point_grafik.Y );

            size = g.MeasureString( StringResources.GetString( 563544216 ), labelFont );
            point_year_v = new XPoint( point_year.X + size.Width + 10, point_grafik.Y );

            string year = mes.GetYear().ToString();
            size = g.MeasureString( year, valueFont );
            point_month = new XPoint( point_year_v.X + size.Width + 100, point_grafik.Y );

            size = g.MeasureString( StringResources.GetString( 563544205 ), labelFont );
            point_month_v = new XPoint( point_month.X + size.Width + 10, point_grafik.Y );

            string month = MonthNames.Names[ mes.GetMonth() - 1 ].ToLower();
            size = g.MeasureString( month, labelFont );
            // The month is measured with the label font although it is drawn with the value font,
            // and a gap of 150 comes before the page number.
            point_page = new XPoint( point_month_v.X + size.Width + 150, point_grafik.Y );

            // The user line sits below the title line by the height of the last measured text (the
            // month) plus 10.
            point_user = new XPoint( point_grafik.X, point_grafik.Y + size.Height + 10 );

            size = g.MeasureString( StringResources.GetString( 563544166 ), labelFont );
            point_user_v = new XPoint( point_user.X + size.Width + 10, point_user.Y );

            point_shapka = new XPoint( point_grafik.X, point_user.Y + size.Height + 10 );

            size = g.MeasureString( StringResources.GetString( 563544153 ), labelFont );
            point_shapka_v = new XPoint( point_grafik.X + (int)size.Width + 10, point_shapka.Y );

            size = g.MeasureString( StringResources.GetString( 563545000 ), labelFont );
            // Right-aligns the number value so that a sample string of this width would end at the
            // table's right edge; the label is placed 10 to its left.
            point_nomer_v = new XPoint( point_grafik.X + width_table - size.Width, point_shapka.Y );

            size = g.MeasureString( StringResources.GetString( 563544098 ), labelFont );
            point_nomer = new XPoint( point_nomer_v.X - 10 - size.Width, point_shapka.Y );

            // The table starts 10 below the name line.
            point_table = new XPoint( point_grafik.X, point_shapka.Y + 10 );

            int height_picture = (int)g.PageSize.Height - marginBottom;

            // Leaves 26 units between the table and the bottom margin for the print date, the
            // notice and the last-page captions.
            height_table = height_picture - (int)point_table.Y - 26;

            // The page count is only known after the notes have been measured against the table
            // geometry computed above, so it must come last.
            pageCount = ReadFileGrafikForGetCountPages( otmetki_text );
        }
    }

    /// <summary>
    /// раскладывает текст отметок по страницам и возвращает кол-во страниц для печати графика
    /// </summary>
    private int ReadFileGrafikForGetCountPages( string text )
    {
        // Empty or null notes leave the counter as it is, 1 on the first call.
        if ( string.IsNullOrEmpty( text ) )
        {
            return count_pages_otmetki;
        }

        double count_lines;
        XStringFormat format = new XStringFormat();

        // A separate page of the same size and orientation gives a graphics context to measure on,
        // so nothing is drawn on the real document while counting.
        PdfDocument tempDoc = new PdfDocument();
        PdfPage tempPage = tempDoc.AddPage();
        tempPage.Size = pageSize;
        tempPage.Orientation = PageOrientation.Landscape;
        XGraphics graphics = XGraphics.FromPdfPage( tempPage );
        TextBlockWriter textFormatter = new TextBlockWriter( graphics );

        // The first page's notes area lies below the 20 rows and the notes caption, while later
        // pages lose only the caption row. These heights, and the width, font and
        // border, must match DrawNotes, or the number of pages counted and the number printed
        // differ.
        if ( count_pages_otmetki == 1 )
        {
            count_lines = point_table.Y + height_table - ( point_table.Y + height_rows + height_smena_mark );
        }
        else
        {
            count_lines = point_table.Y + height_table - ( point_table.Y + height_smena_mark );
        }

        // Border, width and font match DrawNotes, so the text breaks at the same points here as
        // when it is printed.
        int width_border = 2;

        double left = point_table.X + width_border;

        XRect tb_rt_ex = new XRect( left, marginTop, width_table - 2 * width_border, count_lines - width_border );

        string rest;

        textFormatter.DrawString( text, valueFont, XBrushes.Black, tb_rt_ex, format, out rest );

        // Each leftover piece adds a page and is measured against the continuation-page height.
        // The result comes back through the field, so the recursive call's return value is not
        // needed.
        if ( !string.IsNullOrEmpty( rest ) )
        {
            count_pages_otmetki++;

            ReadFileGrafikForGetCountPages( rest );
        }

        return count_pages_otmetki;
    }

    /// <summary>
    /// печатает строку графика: подпись, значения по дням и итог
    /// </summary>
    private void DrawRow( XGraphics g, double y, int height, Shift2 label, TimeEntryList days, Shift2 total )
    {
        // The label is drawn in the value font; the seven-argument overload is used when another
        // font is needed.
        DrawRowLabel( g, y, height, label, format_left );
        DrawRowDays( g, y, height, days, format_center );
        DrawRowTotal( g, y, height, total, format_center );
    }

    /// <summary>
    /// печатает строку графика: подпись заданным шрифтом, значения по дням и итог
    /// </summary>
    private void DrawRow( XGraphics g, double y, int height, Shift2 label, TimeEntryList days, Shift2 total, XFont font )
    {
        DrawRowLabel( g, y, height, label, format_left, font );
        DrawRowDays( g, y, height, days, format_center );
        DrawRowTotal( g, y, height, total, format_center );
    }

    /// <summary>
    /// печатает подпись строки во 2-й колонке
    /// </summary>
    private void DrawRowLabel( XGraphics g, double y, int height, Shift2 label, XStringFormat format )
    {
        // A null label or one that is blank after trimming draws nothing, leaving the cell empty.
        if ( label == null )
        {
            return;
        }

        // Only trailing whitespace is removed, so leading spaces still shift the text.
        string text = label.GetText().TrimEnd();

        if ( string.IsNullOrEmpty( text ) )
        {
            return;
        }

        // The label fills the whole second column, with no inset.
        double x = point_table.X + width_column;
        XRect rect = new XRect( x, y, width_separator, height );
        g.DrawString( text, valueFont, XBrushes.Black, rect, format );
    }

    /// <summary>
    /// печатает подпись строки во 2-й колонке заданным шрифтом
    /// </summary>
    private void DrawRowLabel( XGraphics g, double y, int height, Shift2 label, XStringFormat format, XFont font )
    {
        if ( label == null )
        {
            return;
        }

        string text = label.GetText().TrimEnd();

        if ( string.IsNullOrEmpty( text ) )
        {
            return;
        }

        double x = point_table.X + width_column;
        XRect rect = new XRect( x, y, width_separator, height );
        g.DrawString( text, font, XBrushes.Black, rect, format );
    }

    /// <summary>
    /// печатает значения строки по дням месяца
    /// </summary>
    private void DrawRowDays( XGraphics g, double y, int height, TimeEntryList days, XStringFormat format )
    {
        double x = point_table.X + width_column + width_separator;
        XRect rect = new XRect( x, y, width_column, height );

        // The day list must hold at least GetDaysInMonth() entries. Index 0 is day 1.
        for ( int day = 0; day < mes.GetDaysInMonth(); day++ )
        {
            Shift2 shift = days.GetShifts()[ day ];

            // Null or blank entries leave their cell empty.
            if ( shift != null )
            {
                string text = shift.GetText().Trim();

                if ( !string.IsNullOrEmpty( text ) )
                {
                    g.DrawString( text, valueFont, XBrushes.Black, rect, format );
                }
            }

            // The rectangle advances even for empty cells, so each value stays under its own day
            // number.
            rect.Offset( width_column, 0 );
        }
    }

    /// <summary>
    /// печатает итог строки в последней колонке
    /// </summary>
    private void DrawRowTotal( XGraphics g, double y, int height, Shift2 total, XStringFormat format )
    {
        if ( total == null )
        {
            return;
        }

        string text = total.GetText().Trim();

        if ( string.IsNullOrEmpty( text ) )
        {
            return;
        }

        // The totals column starts after the first column, the label column and every day column.
        double x = point_table.X + width_column + width_separator + mes.GetDaysInMonth() * width_column;
        XRect rect = new XRect( x, y, width_summa, height );
        g.DrawString( text, valueFont, XBrushes.Black, rect, format );
    }

    /// <summary>
    /// печатает текст отметок, не поместившийся остаток сохраняется для следующей страницы
    /// </summary>
    private void DrawNotes( XGraphics g, double y, double height, string text )
    {
        if ( string.IsNullOrEmpty( text ) )
        {
            return;
        }

        XStringFormat format = new XStringFormat();
        TextBlockWriter textFormatter = new TextBlockWriter( g );

        int width_border = 2;
        double left = point_table.X + width_border;
        // A 2-unit inset on every side keeps the text inside the border pen; the counter uses the
        // same rectangle size.
        XRect tb_rt_ex = new XRect( left, y, width_table - 2 * width_border, height - width_border );

        string rest;

        textFormatter.DrawString( text, valueFont, XBrushes.Black, tb_rt_ex, format, out rest );

        if ( !string.IsNullOrEmpty( rest ) )
        {
            // Only leftover text replaces the field. When everything fits, the field keeps the
            // text just printed, which no later page uses since the counted page count ends there.
            otmetki_text = rest;
        }
    }

    /// <summary>
    /// рисует прямоугольник с информацией (если пробный режим и надо заплатить за программу), 
    /// этот прямоугольник рисуется снизу в графика
    /// </summary>
    private void DrawRegistrationNotice( XGraphics g )
    {
        double x = point_table.X;
        // The notice box starts just under the table, overlapping the print-date box; the notice
        // is centred and the date is left-aligned, so they share the strip.
        double y = point_table.Y + height_table + 1;

        XRect tb_rt_ex = new XRect( x, y, width_table, 40 );

        XStringFormat format = new XStringFormat();
        format.LineAlignment = XLineAlignment.Near;
        format.Alignment = XStringAlignment.Center;

        // The notice is shown when no owner is set or when the stored expiry is earlier than the
        // current time.
        if ( string.IsNullOrEmpty( SettingsHub.GetOwner() ) || SettingsHub.GetExpiry() < DateTime.Now )
        {
            string str = StringResources.GetString( 563544951 ) +
                Application.ProductVersion +
                StringResources.GetString( 563558163 );

            g.DrawString( str, footerFont, XBrushes.Black, tb_rt_ex, format );
        }
    }

    /// <summary>
    /// рисует текущую дату печати под графиком
    /// </summary>
    private void DrawPrintDate( XGraphics g )
    {
        double x = point_table.X;
        // The date is left-aligned in a 20-high strip under the table.
        double y = point_table.Y + height_table + 2;

        XRect tb_rt_ex = new XRect( x, y, width_table, 20 );

        XStringFormat format = new XStringFormat();
        format.LineAlignment = XLineAlignment.Near;
        format.Alignment = XStringAlignment.Near;

        // DateTime.Now.ToString() uses the current culture's date and time format.
        string str = StringResources.GetString( 563544990 ) + DateTime.Now.ToString();

        g.DrawString( str, footerFont, XBrushes.Black, tb_rt_ex, format );
    }

    /// <summary>
    /// рисует подписи внизу последней страницы, слева и справа
    /// </summary>
    private void DrawCutLines( XGraphics g )
    {
        double x = point_table.X;
        double y = point_table.Y + height_table;
        // The gap between the table and the bottom margin, 26 units as set by CalculateLayout,
        // apart from truncation.
        double height = g.PageSize.Height - point_table.Y - height_table - marginBottom;

        XRect tb_rt_ex = new XRect( x, y, width_table, height );

        XStringFormat format = new XStringFormat();
        // Far line alignment puts both captions on the bottom edge of that gap.
        format.LineAlignment = XLineAlignment.Far;
        format.Alignment = XStringAlignment.Near;

        g.DrawString( StringResources.GetString( 563545712 ), footerFont, XBrushes.Black, tb_rt_ex, format );

        // The same rectangle is reused with right alignment, so the second caption sits at the
        // table's right edge.
        format.Alignment = XStringAlignment.Far;

        g.DrawString( StringResources.GetString( 563545628 ), footerFont, XBrushes.Black, tb_rt_ex, format );
    }
}
