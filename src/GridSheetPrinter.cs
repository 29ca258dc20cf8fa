/*
 * Renders the roster sheets as in-memory page bitmaps, which the base class later scales onto each
 * printed page. The base constructor stores the document. This constructor then fixes ten roster
 * columns per sheet and asks the base to count pages, which calls BuildPages. Each page holds a
 * header with the user name, page number and document name, a framed grid with one row per day of
 * the month and ten roster columns, rotated column titles, and a timestamp footer. At print time
 * the base calls BuildPages again if the printer's colour setting differs from isColor, which this
 * method records.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Text;
using System.Windows.Forms;

internal sealed class GridSheetPrinter : PrintingBase
{
    public GridSheetPrinter(ScheduleControl control) :
        base(control)
    {
        // Must be set before CalculatePageCount, which divides the roster count by it and then
        // builds the pages; for example, 23 rosters give 23 / 10 = 2 with remainder 3, so 3 pages.
        cellsPerRow = 10;

        CalculatePageCount();
    }

    protected override void BuildPages()
    {
        pages = new Bitmap[pageCount];

        float unitX = 0.0f;
        float unitY = 0.0f;
        float thickX = 0.0f;
        float thickY = 0.0f;
        float thinX = 0.0f;
        float thinY = 0.0f;

        Pen horizontalPen = null;
        Pen verticalPen = null;
        Pen rowPen = null;
        Pen columnPen = null;

        Font largeFont = new Font(StringResources.esp(563558342), 40.0f, FontStyle.Regular);
        Font smallFont = new Font(StringResources.esp(563558342), 25.0f, FontStyle.Regular);

        float marginX = 0.0f;
        float marginY = 0.0f;

        float[] columnWidths = new float[2];
        float[] rowHeights = new float[2];

        float x = 0.0f;
        float y = 0.0f;
        float x2 = 0.0f;
        float y2 = 0.0f;

        // Read once per build; slots on a page that run past this count get blank writing lines
        // instead of names.
        int rosterCount = document.GetRosterCount();

        // Taken once, so every page of one build shows the same footer time.
        DateTime printedAt = DateTime.Now;

        StringFormat measureFormat = new StringFormat();
        measureFormat.FormatFlags = StringFormatFlags.MeasureTrailingSpaces;

        StringFormat centerFormat = new StringFormat();
        centerFormat.Alignment = StringAlignment.Center;
        centerFormat.LineAlignment = StringAlignment.Center;

        StringFormat leftFormat = new StringFormat();
        leftFormat.Alignment = StringAlignment.Near;
        leftFormat.LineAlignment = StringAlignment.Center;

        StringFormat rightFormat = new StringFormat();
        rightFormat.Alignment = StringAlignment.Far;
        rightFormat.LineAlignment = StringAlignment.Center;

        int pageIndex = -1;

        for (int page = 0; page < pageCount; page++)
        {
            pageIndex++;

            // Each page is a fixed 2480 x 3508 pixel bitmap; at the 100 dpi set below,
            // HandlePrintPage treats it as 24.8 x 35.08 inches and scales it to fit the printable
            // area, so only its aspect ratio matters.
            pages[pageIndex] = new Bitmap(2480, 3508);
            pages[pageIndex].SetResolution(100, 100);

            Graphics graphics = Graphics.FromImage(pages[pageIndex]);

            // Layout values are computed on the first pass and reused for later pages; every
            // length is a multiple of unitX or unitY, e.g. the margin is 10 * 11.811211 = 118.11
            // px.
            if (page == 0)
            {
                unitX = 11.811211f;
                unitY = 11.811049f;
                thickX = 0.5f * unitX;
                thickY = 0.5f * unitY;
                thinX = 0.2f * unitX;
                thinY = 0.2f * unitY;

                horizontalPen = new Pen(Color.Black, thickX);
                verticalPen = new Pen(Color.Black, thickY);
                rowPen = new Pen(Color.Black, thinX);
                columnPen = new Pen(Color.Black, thinY);

                largeFont = new Font(StringResources.esp(563558342), 40.0f, FontStyle.Regular);
                smallFont = new Font(StringResources.esp(563558342), 25.0f, FontStyle.Regular);

                marginX = 10.0f * unitX;
                marginY = 10.0f * unitY;

                // The day column is 5 units wide and each roster column 18 units; the header row
                // is 60 units tall and each day row 5.5 units.
                columnWidths[0] = 5.0f * unitX;
                columnWidths[1] = 18.0f * unitX;

                rowHeights[0] = 60.0f * unitY;
                rowHeights[1] = 5.5f * unitY;
            }

            x = marginX;
                y = marginY;

            x2 = x;
            y2 = y;

            String userName = SettingsStore.GetUserName();

            graphics.DrawString(userName, largeFont, Brushes.Black, new PointF(x, y + (2.0f * unitY)));

            y += (8.0f * unitY);

            // The dotted rule under the user name spans the day column plus nine roster columns: 5
            // + 9 * 18 = 167 units.
            x2 += (columnWidths[0] + (9 * columnWidths[1]));

            horizontalPen.DashStyle = DashStyle.Dot;
            graphics.DrawLine(horizontalPen, x, y, x2, y);

            String pageText = StringResources.esp(563558346) + (page + 1).ToString() + StringResources.esp(563558335) + pageCount.ToString();

            // The page text sits one day-column width past the rule's end and is raised by half
            // the font height so it is centred on the rule.
            PointF pageTextPosition = new PointF(x2 + columnWidths[0], y - (smallFont.GetHeight(graphics) / 2.0f));

            graphics.DrawString(pageText, smallFont, Brushes.Black, pageTextPosition);
            graphics.DrawString(StringResources.esp(563558311), smallFont, Brushes.Black, x + (70.0f * unitY), y);

            y += (4.0f * unitY);

            // Title and document name share one rectangle across the printable width, left- and
            // right-aligned, so they sit at opposite ends of the same line.
            RectangleF titleRect = new RectangleF(x, y, pages[pageIndex].Width - (2 * marginX), largeFont.GetHeight(graphics));

            graphics.DrawString(StringResources.esp(563558274), largeFont, Brushes.Black, titleRect, leftFormat);
            graphics.DrawString(document.GetName(), largeFont, Brushes.Black, titleRect, rightFormat);

            y += (6.0f * unitY);

            horizontalPen.DashStyle = DashStyle.Solid;
            verticalPen.DashStyle = DashStyle.Solid;

            PointF topLeft = new PointF(x, y);
            PointF bottomRight = new PointF(pages[pageIndex].Width - marginX, pages[pageIndex].Height - marginY);

            // The thick horizontal border lines run half a pen width past both vertical borders so
            // the corners close without a notch.
            x2 = topLeft.X - (thickX / 2.0f);

            float lineEnd = bottomRight.X + (thickX / 2.0f);

            graphics.DrawLine(horizontalPen, new PointF(x2, topLeft.Y), new PointF(lineEnd, topLeft.Y));
            graphics.DrawLine(horizontalPen, new PointF(x2, bottomRight.Y), new PointF(lineEnd, bottomRight.Y));

            graphics.DrawLine(verticalPen, topLeft, new PointF(topLeft.X, bottomRight.Y));
            graphics.DrawLine(verticalPen, new PointF(bottomRight.X, topLeft.Y), bottomRight);

            // The 60-unit header band is skipped here; its contents are drawn after the grid, once
            // the bottom of the day rows is known.
            y += rowHeights[0];

            int dayCount = document.GetSchedule().GetDaysInMonth();

            graphics.DrawLine(rowPen, topLeft.X, y, bottomRight.X, y);

            // The first day cell starts inside the thick left border and spans the day column
            // minus a thin pen width; Inflate then shrinks it by a thin pen on every side so the
            // fill leaves the grid lines visible.
            RectangleF dayRect = new RectangleF(topLeft.X + ((thickY - thinY) / 2.0f), y, columnWidths[0] - thinY, rowHeights[1]);

            dayRect.Inflate(-thinX, -thinY);

            // days is indexed by day - 1, so it must hold at least dayCount entries.
            DayInfo[] days = document.GetSchedule().GetDays();

            for (int day = 1; day <= dayCount; day++)
            {
                // The fill depends on whether the printer prints in colour; isColor records the
                // choice so HandlePrintPage can rebuild the bitmaps if the page settings used at
                // print time differ.
                if (PrintDocument2.DefaultPageSettings.Color)
                {
                    isColor = true;

                    if (days[day - 1].State == PageState.Pri)
                    {
                        graphics.FillRectangle(Brushes.Red, dayRect);
                    }
                    else if (days[day - 1].State == PageState.Sek)
                    {
                        graphics.FillRectangle(Brushes.DodgerBlue, dayRect);
                    }
                }
                else
                {
                    isColor = false;

                    if (days[day - 1].State == PageState.Pri)
                    {
                        graphics.FillRectangle(Brushes.DimGray, dayRect);
                    }
                    else if (days[day - 1].State == PageState.Sek)
                    {
                        graphics.FillRectangle(Brushes.DarkGray, dayRect);
                    }
                }

                y += rowHeights[1];
                graphics.DrawLine(rowPen, topLeft.X, y, bottomRight.X, y);

                // Numbers on filled cells are drawn in white so they show against the red, blue or
                // grey fill; unfilled days stay black.
                if ((days[day - 1].State == PageState.Pri) || (days[day - 1].State == PageState.Sek))
                {
                    graphics.DrawString(day.ToString(), smallFont, Brushes.White, dayRect, centerFormat);
                }
                else
                {
                    graphics.DrawString(day.ToString(), smallFont, Brushes.Black, dayRect, centerFormat);
                }

                dayRect.Offset(0.0f, rowHeights[1]);
            }

            // Vertical grid lines stop at the last day row, where y now stands, while the outer
            // frame runs to the bottom margin, so the area below the month is left empty inside
            // the frame.
            x += columnWidths[0];

            graphics.DrawLine(columnPen, x, topLeft.Y, x, y);

            for (int column = 0; column < cellsPerRow; column++)
            {
                x += columnWidths[1];

                graphics.DrawLine(columnPen, x, topLeft.Y, x, y);
            }

            // The label is drawn just below the last day row, starting at the middle of the day
            // column.
            x = topLeft.X + (columnWidths[0] / 2.0f);
            y += (1.0f * unitY);

            graphics.DrawString(StringResources.esp(563558253), smallFont, Brushes.Black, x, y);

            String headerText = document.GetSchedule().GetKindName() + StringResources.esp(563569888) + document.GetYear();

            RectangleF headerRect = new RectangleF(topLeft, new SizeF(columnWidths[0], rowHeights[0]));
            // The header text is measured with a layout width equal to the header height, because
            // it is drawn rotated and runs up the day column.
            SizeF headerSize = graphics.MeasureString(headerText, smallFont, (int) headerRect.Height, measureFormat);

            // x2 centres one text line across the day column; y2 is the header bottom less half
            // the unused height, which centres the rotated text vertically. For example, a height
            // of 708.66 px and text 300 px long put y2 at 504.33 px below the top, and the text
            // ends 204.33 px below the top.
            x2 = headerRect.X + ((headerRect.Width - smallFont.GetHeight(graphics)) / 2.0f);
            y2 = headerRect.Y + headerRect.Height - ((headerRect.Height - headerSize.Width) / 2.0f);

            // Rotating by -90 degrees about the translated origin makes text run upward from that
            // point; Save and Restore remove the transform before later drawing.
            GraphicsState state = graphics.Save();

            graphics.TranslateTransform(x2, y2);
            graphics.RotateTransform(-90f);
            graphics.DrawString(headerText, smallFont, Brushes.Black, 0.0f, 0.0f);

            graphics.Restore(state);

            // Column numbers sit in a 10-unit band at the bottom of the header, one per roster
            // column, and continue across pages: page index 1 shows 11 to 20.
            RectangleF numberRect = new RectangleF(topLeft.X + columnWidths[0], topLeft.Y + headerRect.Height - (10.0f * unitY), columnWidths[1], 10.0f * unitY);

            for (int cell = 1; cell <= cellsPerRow; cell++)
            {
                int number = cell + (page * cellsPerRow);

                graphics.DrawString(number.ToString(), largeFont, Brushes.Black, numberRect, centerFormat);
                numberRect.Offset(columnWidths[1], 0.0f);
            }

            // In the rotated frame x runs up the page and y runs right, so this rectangle is as
            // long as the header above the number band and as wide as one column; offsetting y by
            // a column width moves it one column to the right.
            RectangleF nameRect = new RectangleF(0.0f, 0.0f, rowHeights[0] - (10.0f * unitY), columnWidths[1]);

            horizontalPen.DashStyle = DashStyle.Dot;

            x2 = topLeft.X + columnWidths[0];
            y2 = topLeft.Y + rowHeights[0] - (10.0f * unitY);

            state = graphics.Save();

            graphics.TranslateTransform(x2, y2);
            graphics.RotateTransform(-90f);

            for (int cell = 0; cell < cellsPerRow; cell++)
            {
                // Slot 0 on page index 2 is roster index 20; slots past the roster count get two
                // dotted lines at one and two thirds of the column width instead of a name.
                int rosterIndex = cell + (page * cellsPerRow);

                if (rosterIndex < rosterCount)
                {
                    String name = document.GetEmployeeName(rosterIndex).Trim();

                    graphics.DrawString(name, smallFont, Brushes.Black, nameRect, centerFormat);
                }
                else
                {
                    x2 = nameRect.X;
                    y2 = nameRect.Y + (nameRect.Height / 3.0f);

                    graphics.DrawLine(horizontalPen, x2, y2, x2 + nameRect.Width, y2);

                    y2 += nameRect.Height / 3.0f;

                    graphics.DrawLine(horizontalPen, x2, y2, x2 + nameRect.Width, y2);
                }

                nameRect.Offset(0.0f, columnWidths[1]);
            }

            graphics.Restore(state);

            StringBuilder footer = new StringBuilder(512);

            // The footer starts with a label and the build time, right-aligned in a strip one day
            // row tall below the bottom border.
            footer.Append(StringResources.esp(563558225) + printedAt.ToString());

            RectangleF footerRect = new RectangleF(topLeft.X, bottomRight.Y, bottomRight.X - topLeft.X, rowHeights[1]);

            // The version note is appended when no owner is set or when the stored expiry is
            // earlier than now.
            if (String.IsNullOrEmpty(SettingsHub.GetOwner()) || (SettingsHub.GetExpiry() < DateTime.Now))
            {
                footer.Append(StringResources.esp(563558200) + Application.ProductVersion + StringResources.esp(563558163));
            }

            graphics.DrawString(footer.ToString(), smallFont, Brushes.Black, footerRect, rightFormat);
        }
    }
}
