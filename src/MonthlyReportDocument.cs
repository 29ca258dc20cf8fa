/*
 * Renders a monthly roster sheet as a PDF and reports build progress through events. CreatePdf
 * raises buildStarted, runs the base CreatePdf and then raises buildFinished. The overridden
 * CountPages, SetDocumentInfo and ApplySecurity steps report fixed progress values of 5, 10 and 15
 * after their base work. BuildDocument reports 20, adds a share for each page and ends at 100.
 * Each page holds a header, a frame, a day column with one row per day of the month, rowsPerPage
 * employee columns with rotated names, and a footer with the creation time.
 */
using System;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using PdfSharp;
using PdfSharp.Drawing;
using PdfSharp.Drawing.Layout;
using PdfSharp.Pdf;

internal sealed class MonthlyReportDocument : RowBasedPdfReport
{
    /// <summary>
    /// These events are held in this class, and each is raised only when at least one handler is
    /// attached.
    /// </summary>
    private event PdfReportBase.BuildStartedHandler buildStarted;
    private event PdfReportBase.PageHandler pageHandler;
    private event PdfReportBase.BuildFinishedHandler buildFinished;

    public MonthlyReportDocument(ScheduleControl source, PageSize ps, bool secured) : base(source, ps, secured)
    {
    }

    public override void AddBuildStartedHandler(PdfReportBase.BuildStartedHandler handler)
    {
        buildStarted += handler;
    }

    public override void RemoveBuildStartedHandler(PdfReportBase.BuildStartedHandler handler)
    {
        buildStarted -= handler;
    }

    public override void AddPageHandler(PdfReportBase.PageHandler handler)
    {
        pageHandler += handler;
    }

    public override void RemovePageHandler(PdfReportBase.PageHandler handler)
    {
        pageHandler -= handler;
    }

    public override void AddBuildFinishedHandler(PdfReportBase.BuildFinishedHandler handler)
    {
        buildFinished += handler;
    }

    public override void RemoveBuildFinishedHandler(PdfReportBase.BuildFinishedHandler handler)
    {
        buildFinished -= handler;
    }

    /// <summary>
    /// buildFinished is raised only after base.CreatePdf returns, and the base result is returned
    /// unchanged.
    /// </summary>
    public override ReportResult CreatePdf(string path)
    {
        ReportResult result;

        if (buildStarted != null)
            buildStarted();

        result = base.CreatePdf(path);

        if (buildFinished != null)
            buildFinished();

        return(result);
    }

    protected override void CountPages()
    {
        // Here rowsPerPage means employee columns per page. It is 10 on A4, drawn in portrait, and
        // 20 on any other size, drawn in landscape. It is set before base.CountPages runs.
        if (pageSize == PageSize.A4)
            rowsPerPage = 10;
        else
            rowsPerPage = 20;

        base.CountPages();

        if (pageHandler != null)
        {
            // The values 5, 10 and 15 mark the three preparation steps; BuildDocument continues
            // from 20.
            pageIndex = 5;
            pageHandler(this, pageIndex);
        }
    }

    protected override void SetDocumentInfo()
    {
        base.SetDocumentInfo();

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

    protected override ReportResult BuildDocument(string path)
    {
        // rosterCount decides which column slots receive a name; slots beyond it are drawn as
        // blank lines.
        int rosterCount = source.GetRosterCount();

        // All sizes are in points converted from millimetres: 12 mm margins on every side, 0.5 mm
        // frame lines and 0.2 mm grid lines.
        double marginX = XUnit.FromMillimeter(12d).Point;
        double marginY = marginX;
        double thick = XUnit.FromMillimeter(0.5).Point;
        double thin = XUnit.FromMillimeter(0.2).Point;

        XPen penThick = new XPen(XColors.Black, thick);
        XPen penThin = new XPen(XColors.Black, thin);

        XPdfFontOptions options = new XPdfFontOptions(PdfFontEncoding.Unicode, PdfFontEmbedding.Default);
        XFont fontLarge = new XFont(StringResources.Get(563558342), 12d, XFontStyleEx.Regular, options);
        XFont fontSmall = new XFont(StringResources.Get(563558342), 8d, XFontStyleEx.Regular, options);

        // measureFormat keeps its defaults and is used only to measure the rotated month text.
        XStringFormat measureFormat = new XStringFormat();

        XStringFormat centerFormat = new XStringFormat();
        centerFormat.Alignment = XStringAlignment.Center;
        centerFormat.LineAlignment = XLineAlignment.Center;

        XStringFormat leftFormat = new XStringFormat();
        leftFormat.Alignment = XStringAlignment.Near;
        leftFormat.LineAlignment = XLineAlignment.Center;

        XStringFormat rightFormat = new XStringFormat();
        rightFormat.Alignment = XStringAlignment.Far;
        rightFormat.LineAlignment = XLineAlignment.Center;

        // widths[0]: day column, widths[1]: employee column
        double[] widths = new double[2];
        widths[0] = XUnit.FromMillimeter(5d).Point;
        widths[1] = 0d;

        // heights[0]: header, heights[1]: day row
        double[] heights = new double[2];
        heights[0] = XUnit.FromMillimeter(60d).Point;
        heights[1] = XUnit.FromMillimeter(5.5).Point;

        // The time is taken once, so every page shows the same creation time.
        DateTime created = DateTime.Now;

        if (pageHandler != null)
        {
            pageIndex = 20;
            pageHandler(this, pageIndex);
        }

        // pageNumber and pageCount come from the base class, and pageNumber advances at the end of
        // each pass.
        while (pageNumber <= pageCount)
        {
            PdfPage page = document.AddPage();
            page.Size = pageSize;
            if (pageSize == PageSize.A4)
                page.Orientation = PageOrientation.Portrait;
            else
                page.Orientation = PageOrientation.Landscape;

            XGraphics gfx = XGraphics.FromPdfPage(page);
            TextBlockWriter writer = new TextBlockWriter(gfx);

            // The column width is computed once, on the first page, and reused for later pages,
            // which have the same size. The usable width, minus both margins and two day-column
            // widths, is split over rowsPerPage. For A4 portrait this gives (210 - 24 - 10) / 10 =
            // 17.6 mm per column.
            if (pageNumber == 1)
                widths[1] = (page.Width.Point - (2d * marginX + 2d * widths[0])) / rowsPerPage;

            double x = marginX;
            double y = marginY;
            double x2 = x;
            double y2 = y;

            // Header
            string userName = SettingsStore.GetUserName();
            gfx.DrawString(userName, fontLarge, XBrushes.Black, new XPoint(x, y + XUnit.FromMillimeter(6d).Point));
            y += XUnit.FromMillimeter(8d).Point;
            // The dotted rule under the user name spans the day column plus nine employee columns.
            // The page text starts one day-column width past the rule's end.
            x2 += widths[0] + 9d * widths[1];

            penThick.DashStyle = XDashStyle.Dot;
            gfx.DrawLine(penThick, x, y, x2, y);

            string pageText = string.Concat(StringResources.Get(563558346), pageNumber.ToString(), StringResources.Get(563558335), pageCount.ToString());
            XPoint pagePoint = new XPoint(x2 + widths[0], y + fontSmall.GetHeight() / 3d);
            gfx.DrawString(pageText, fontSmall, XBrushes.Black, pagePoint);

            y += XUnit.FromMillimeter(3d).Point;
            gfx.DrawString(StringResources.Get(563558311), fontSmall, XBrushes.Black, x + XUnit.FromMillimeter(70d).Point, y);
            y += XUnit.FromMillimeter(1d).Point;

            // One rectangle spans the full inner width, so one text is left-aligned and the
            // schedule name is right-aligned on the same line.
            XRect titleRect = new XRect(x, y, page.Width.Point - 2d * marginX, fontLarge.GetHeight(gfx));
            gfx.DrawString(StringResources.Get(563558274), fontLarge, XBrushes.Black, titleRect, leftFormat);
            gfx.DrawString(source.GetName(), fontLarge, XBrushes.Black, titleRect, rightFormat);
            y += XUnit.FromMillimeter(7d).Point;

            // Frame
            penThick.DashStyle = XDashStyle.Solid;
            XPoint topLeft = new XPoint(x, y);
            XPoint bottomRight = new XPoint(page.Width.Point - marginX, page.Height.Point - marginY);
            // The horizontal frame lines reach half a pen width past each side, so the corners
            // with the vertical lines close.
            x2 = topLeft.X - thick / 2d;
            double right = bottomRight.X + thick / 2d;
            gfx.DrawLine(penThick, new XPoint(x2, topLeft.Y), new XPoint(right, topLeft.Y));
            gfx.DrawLine(penThick, new XPoint(x2, bottomRight.Y), new XPoint(right, bottomRight.Y));
            gfx.DrawLine(penThick, topLeft, new XPoint(topLeft.X, bottomRight.Y));
            gfx.DrawLine(penThick, new XPoint(bottomRight.X, topLeft.Y), bottomRight);

            // Day rows
            y += heights[0];
            // The day rows start below the 60 mm header band, one row for each day of the month.
            int days = source.GetSchedule().GetDayCount();
            gfx.DrawLine(penThin, topLeft.X, y, bottomRight.X, y);

            // dayRect sits inside the thick frame line and is shrunk by the thin width on every
            // side, so its fill leaves the grid lines visible.
            XRect dayRect = new XRect(topLeft.X + (thick - thin) / 2d, y, widths[0] - thin, heights[1]);
            dayRect.Inflate(-thin, -thin);

            DayInfo[] dayInfos = source.GetSchedule().GetDays();
            for (int day = 1; day <= days; day++)
            {
                // dayInfos is indexed from zero, while days are numbered from one.
                PageState state = dayInfos[day - 1].State;

                // With secured set, Sundays are filled red and Saturdays blue; otherwise they are
                // filled dark and lighter grey. Weekend numbers are printed in white on either
                // fill.
                if (secured)
                {
                    if (state == PageState.Sunday)
                        gfx.DrawRectangle(XBrushes.Red, dayRect);
                    else if (state == PageState.Saturday)
                        gfx.DrawRectangle(XBrushes.DodgerBlue, dayRect);
                }
                else if (state == PageState.Sunday)
                    gfx.DrawRectangle(XBrushes.DimGray, dayRect);
                else if (state == PageState.Saturday)
                    gfx.DrawRectangle(XBrushes.DarkGray, dayRect);

                y += heights[1];
                gfx.DrawLine(penThin, topLeft.X, y, bottomRight.X, y);

                if (state == PageState.Sunday || state == PageState.Saturday)
                    gfx.DrawString(day.ToString(), fontSmall, XBrushes.White, dayRect, centerFormat);
                else
                    gfx.DrawString(day.ToString(), fontSmall, XBrushes.Black, dayRect, centerFormat);

                // The rectangle moves down one row per day together with y, which ends at the
                // bottom line of the last day.
                dayRect.Offset(0d, heights[1]);
            }

            // Columns
            x += widths[0];
            // Vertical grid lines run from the frame top to the last day row: one after the day
            // column and one after each employee column.
            gfx.DrawLine(penThin, x, topLeft.Y, x, y);
            for (int col = 0; col < rowsPerPage; col++)
            {
                x += widths[1];
                gfx.DrawLine(penThin, x, topLeft.Y, x, y);
            }

            // This text starts at the middle of the day column, one font height below the last
            // row.
            x = topLeft.X + widths[0] / 2d;
            y += fontSmall.GetHeight(gfx);
            gfx.DrawString(StringResources.Get(563558253), fontSmall, XBrushes.Black, x, y);

            // Month, rotated
            string monthText = string.Concat(source.GetSchedule().GetKindName(), StringResources.Get(563569888), source.GetYear().ToString());
            // The month text stands rotated in the header cell above the day column, reading from
            // bottom to top. x2 puts its baseline half a font height inside the cell's right edge.
            // y2 centres the measured width over the cell height, so a 40 mm text in the 60 mm
            // header starts 10 mm above the cell bottom.
            XRect headRect = new XRect(topLeft, new XSize(widths[0], heights[0]));
            XSize monthSize = gfx.MeasureString(monthText, fontSmall, measureFormat);
            x2 = headRect.X + headRect.Width - fontSmall.GetHeight(gfx) / 2d;
            y2 = headRect.Y + headRect.Height - (headRect.Height - monthSize.Width) / 2d;

            // Saving and restoring the state undoes the translation and rotation, so later drawing
            // uses page coordinates again.
            XGraphicsState gstate = gfx.Save();
            gfx.TranslateTransform(x2, y2);
            gfx.RotateTransform(-90d);
            gfx.DrawString(monthText, fontSmall, XBrushes.Black, 0d, 0d);
            gfx.Restore(gstate);

            // Column numbers
            XRect numberRect = new XRect(topLeft.X + widths[0], topLeft.Y + headRect.Height - XUnit.FromMillimeter(10d).Point, widths[1], XUnit.FromMillimeter(10d).Point);
            // Column numbers continue across pages: with 10 columns per page, page 2 shows 11 to
            // 20. They sit in a 10 mm strip at the bottom of the header.
            for (int col = 1; col <= rowsPerPage; col++)
            {
                int number = col + (pageNumber - 1) * rowsPerPage;
                gfx.DrawString(number.ToString(), fontLarge, XBrushes.Black, numberRect, centerFormat);
                numberRect.Offset(widths[1], 0d);
            }

            // Names, rotated
            XRect nameRect = new XRect(0d, 0d, heights[0] - numberRect.Height, widths[1]);
            // After the -90 degree rotation at the strip's top-left corner, local x points up and
            // local y points right. nameRect's width therefore runs up the header above the number
            // strip, and each Offset along y moves one column to the right.
            penThick.DashStyle = XDashStyle.Dot;
            x2 = topLeft.X + widths[0];
            y2 = topLeft.Y + heights[0] - XUnit.FromMillimeter(10d).Point;

            gstate = gfx.Save();
            gfx.TranslateTransform(x2, y2);
            gfx.RotateTransform(-90d);
            for (int col = 0; col < rowsPerPage; col++)
            {
                int index = col + (pageNumber - 1) * rowsPerPage;
                // Slots beyond the last employee get two dotted lines, at one third and two thirds
                // of the column width, instead of a name.
                if (index < rosterCount)
                {
                    string name = source.GetEmployeeName(index).Trim();
                    writer.DrawString(name, fontSmall, XBrushes.Black, nameRect, centerFormat);
                }
                else
                {
                    x2 = nameRect.X;
                    y2 = nameRect.Y + nameRect.Height / 3d;
                    gfx.DrawLine(penThick, x2, y2, x2 + nameRect.Width, y2);
                    y2 += nameRect.Height / 3d;
                    gfx.DrawLine(penThick, x2, y2, x2 + nameRect.Width, y2);
                }
                nameRect.Offset(0d, widths[1]);
            }
            gfx.Restore(gstate);

            // Footer
            StringBuilder footer = new StringBuilder(512);
            footer.Append(string.Concat(StringResources.Get(563558225), created.ToString()));
            XRect footerRect = new XRect(topLeft.X, bottomRight.Y, bottomRight.X - topLeft.X, heights[1]);
            // The version text is added when no owner is set or the expiry date has passed. The
            // footer is right-aligned in a strip one row high just below the frame's bottom line.
            if (string.IsNullOrEmpty(SettingsHub.GetOwner()) || SettingsHub.GetExpiry() < DateTime.Now)
                footer.Append(string.Concat(StringResources.Get(563558200), Application.ProductVersion, StringResources.Get(563558163)));
            gfx.DrawString(footer.ToString(), fontSmall, XBrushes.Black, footerRect, rightFormat);

            pageNumber++;

            if (pageHandler != null)
            {
                // Each page adds the remaining distance to 100 divided by pageCount + 1, which
                // keeps progress below 100 until the final report. With two pages, 20 moves to
                // about 46 and then to about 64.
                pageIndex += (100 - pageIndex) / (pageCount + 1);
                pageHandler(this, pageIndex);
            }
        }

        // A null result means the save succeeded. A save exception becomes an error result
        // carrying its message, and progress is set to 100 in both cases.
        ReportResult result = null;
        try
        {
            document.Save(path);
        }
        catch (Exception ex)
        {
            result = new ReportResult(string.Concat(ex.Message, StringResources.Get(563556594)), MessageSeverity.Error);
        }
        finally
        {
            if (pageHandler != null)
            {
                pageIndex = 100;
                pageHandler(this, pageIndex);
            }
        }

        return(result);
    }
}
