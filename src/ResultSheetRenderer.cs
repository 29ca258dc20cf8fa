/// <summary>
/// Draws a printable result sheet as one bitmap per page from a ScheduleControl. The constructor
/// sets five roster columns per page before the base class computes the page count. BuildPages lays
/// out each page top to bottom: the user name and a dotted rule with the page label, the month and
/// year, then a framed table. In that table each schedule day is a numbered row, each roster column
/// is split into two labelled halves, and the roster names are drawn rotated in a tall top band.
/// Page p covers roster indices p*5 to p*5+4, and any index past the roster count gets dotted
/// placeholder lines. A footer with the print time sits under the frame.
/// </summary>
internal sealed class ResultSheetRenderer : PrintingBase
{
    // + Constructors +

    // Constructor
    public ResultSheetRenderer(ScheduleControl lkdata) : base(lkdata)
    {
        // Configure cells per row
        cellsPerRow = 5;

        // Calculate page count
        CalculatePageCount();
    }

    // + Specific methods +

    // Build pages
    protected override void BuildPages()
    {
        // Create bitmaps
        pages = new System.Drawing.Bitmap[pageCount];

        // Define variables
        float unitX = 0.0F;
        // All lengths are multiples of unitX or unitY in bitmap pixels. These units, the pens, the
        // margins and the table sizes are assigned only on page 0 and reused on later pages, so
        // every page has the same geometry.
        float unitY = 0.0F;
        float thickWidthX = 0.0F;
        float thickWidthY = 0.0F;
        float thinWidthX = 0.0F;
        float thinWidthY = 0.0F;
        System.Drawing.Pen thickPenX = null;
        System.Drawing.Pen thickPenY = null;
        System.Drawing.Pen thinPenX = null;
        System.Drawing.Pen thinPenY = null;
        System.Drawing.Font largeFont = new System.Drawing.Font(StringResources.Get(563558342), 40.0F, System.Drawing.FontStyle.Regular);
        System.Drawing.Font smallFont = new System.Drawing.Font(StringResources.Get(563558342), 25.0F, System.Drawing.FontStyle.Regular);
        float marginX = 0.0F;
        float marginY = 0.0F;
        float[] columnWidths = new float[2];
        float[] rowHeights = new float[2];
        float posX = 0.0F;
        float posY = 0.0F;
        float originX = 0.0F;
        float originY = 0.0F;
        // The roster count is read once. Roster indices at or beyond it are drawn as empty
        // columns.
        int rosterCount = document.GetRosterCount();
        // The print time is captured once, so every page's footer shows the same time.
        System.DateTime printTime = System.DateTime.Now;
        System.Drawing.StringFormat measureFormat = new System.Drawing.StringFormat();
        // Trailing spaces count in the measured width, which is used below to centre the rotated
        // subject text.
        measureFormat.FormatFlags = System.Drawing.StringFormatFlags.MeasureTrailingSpaces;
        System.Drawing.StringFormat centerFormat = new System.Drawing.StringFormat();
        centerFormat.Alignment = System.Drawing.StringAlignment.Center;
        // centerFormat centres text both ways. nearFormat and farFormat are used on the same date
        // rectangle to place one string at its left end and another at its right end.
        centerFormat.LineAlignment = System.Drawing.StringAlignment.Center;
        System.Drawing.StringFormat nearFormat = new System.Drawing.StringFormat();
        nearFormat.Alignment = System.Drawing.StringAlignment.Near;
        nearFormat.LineAlignment = System.Drawing.StringAlignment.Center;
        System.Drawing.StringFormat farFormat = new System.Drawing.StringFormat();
        farFormat.Alignment = System.Drawing.StringAlignment.Far;
        farFormat.LineAlignment = System.Drawing.StringAlignment.Center;

        // Create index for bitmap
        int bitmapIndex = -1;

        // Build pages
        for (int page = 0; page < pageCount; page++)
        {
            // Adjust index for bitmap
            bitmapIndex += 1;

            // Configure bitmap
            pages[bitmapIndex] = new System.Drawing.Bitmap(2480, 3508);
            // Setting the resolution to 100 dpi leaves pixel coordinates alone but fixes the
            // point-to-pixel scale of fonts. The 40 pt font is therefore about 55.6 px tall and
            // the 25 pt font about 34.7 px.
            pages[bitmapIndex].SetResolution(100.0F, 100.0F);

            // Signal default pen
            if (page == 0)
            {
                // Set constants
                unitX = 11.811211F;
                // Worked values: the thick pen is about 5.9 px wide and the thin pen about 2.36
                // px. The margins are about 118 px, the day column about 59 px, one roster column
                // about 425 px, the top band about 644 px and one row about 65 px.
                unitY = 11.811049F;
                thickWidthX = 0.5F * unitX;
                thickWidthY = 0.5F * unitY;
                thinWidthX = 0.2F * unitX;
                thinWidthY = 0.2F * unitY;

                // Create default pen
                thickPenX = new System.Drawing.Pen(System.Drawing.Color.Black, thickWidthX);
                thickPenY = new System.Drawing.Pen(System.Drawing.Color.Black, thickWidthY);
                thinPenX = new System.Drawing.Pen(System.Drawing.Color.Black, thinWidthX);
                thinPenY = new System.Drawing.Pen(System.Drawing.Color.Black, thinWidthY);

                // Create default fonts
                largeFont = new System.Drawing.Font(StringResources.Get(563558342), 40.0F, System.Drawing.FontStyle.Regular);
                smallFont = new System.Drawing.Font(StringResources.Get(563558342), 25.0F, System.Drawing.FontStyle.Regular);

                // Compose position
                marginX = 10.0F * unitX;
                marginY = 10.0F * unitY;

                // Compose table structure
                columnWidths[0] = 5.0F * unitX;
                columnWidths[1] = 36.0F * unitX;

                // Compose cell margin
                rowHeights[0] = 54.5F * unitY;
                rowHeights[1] = 5.5F * unitY;
            }

            // Preset position
            posX = marginX;
            // Each page starts at the top-left margin. originX and originY then serve as scratch
            // positions throughout the page.
            posY = marginY;

            // Compose origin upper left
            originX = posX;
            originY = posY;

            // Create graphics main object
            System.Drawing.Graphics graphics = System.Drawing.Graphics.FromImage(pages[bitmapIndex]);

            // Write header
            string userName = SettingsStore.GetUserName();
            // The user name is drawn two units below the top margin in the large font.
            graphics.DrawString(userName, largeFont, System.Drawing.Brushes.Black, new System.Drawing.PointF(posX, posY + (2.0F * unitY)));

            // Move position
            posY += (8.0F * unitY);
            // The dotted rule runs from the left margin to the end of the day column plus 4.5
            // roster columns. That puts its right end at about 118 + 59 + 1913 ≈ 2091 px.
            originX += (columnWidths[0] + ((9.0F * columnWidths[1]) / 2.0F));

            // Draw header separator
            thickPenX.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
            graphics.DrawLine(thickPenX, posX, posY, originX, posY);

            // Draw grid number
            string pageText = StringResources.Get(563558346) + (page + 1).ToString() + StringResources.Get(563558335) + pageCount.ToString();
            // The page label is built from two resource strings around the 1-based page number and
            // the page count. It starts one day-column width to the right of the rule, and it is
            // raised by half the font height so it sits centred on the rule.
            System.Drawing.PointF pageTextPosition = new System.Drawing.PointF(originX + columnWidths[0], posY - (smallFont.GetHeight(graphics) / 2.0F));
            graphics.DrawString(pageText, smallFont, System.Drawing.Brushes.Black, pageTextPosition);

            // Draw grid number header
            graphics.DrawString(StringResources.Get(563558311), smallFont, System.Drawing.Brushes.Black, posX + (70.0F * unitY), posY);

            // Move position
            posY += (4.0F * unitY);

            // Draw date
            System.Drawing.RectangleF dateRect = new System.Drawing.RectangleF(posX, posY, pages[bitmapIndex].Width - (2.0F * marginX), largeFont.GetHeight(graphics));
            // dateRect spans the full width between the margins and is one large-font line tall. A
            // resource label goes at its left end and the schedule's month name and year, in the
            // current culture, at its right end.
            graphics.DrawString(StringResources.Get(563558274), largeFont, System.Drawing.Brushes.Black, dateRect, nearFormat);
            graphics.DrawString(document.GetSchedule().GetDate().ToString("MMMM yyyy"), largeFont, System.Drawing.Brushes.Black, dateRect, farFormat);

            // Move position
            posY += (6.0F * unitY);

            // Draw basic structure
            thickPenX.DashStyle = System.Drawing.Drawing2D.DashStyle.Solid;
            thickPenY.DashStyle = System.Drawing.Drawing2D.DashStyle.Solid;
            // The frame reaches from the current position down to the bottom margin, across the
            // full width between the margins.
            System.Drawing.PointF frameTopLeft = new System.Drawing.PointF(posX, posY);
            System.Drawing.PointF frameBottomRight = new System.Drawing.PointF(pages[bitmapIndex].Width - marginX, pages[bitmapIndex].Height - marginY);
            // The horizontal frame lines are lengthened by half a thick pen width on each side, so
            // they cover the corners where the centred vertical lines end.
            originX = frameTopLeft.X - (thickWidthX / 2.0F);
            float frameRight = frameBottomRight.X + (thickWidthX / 2.0F);
            graphics.DrawLine(thickPenX, new System.Drawing.PointF(originX, frameTopLeft.Y), new System.Drawing.PointF(frameRight, frameTopLeft.Y));
            graphics.DrawLine(thickPenX, new System.Drawing.PointF(originX, frameBottomRight.Y), new System.Drawing.PointF(frameRight, frameBottomRight.Y));
            graphics.DrawLine(thickPenY, frameTopLeft, new System.Drawing.PointF(frameTopLeft.X, frameBottomRight.Y));
            graphics.DrawLine(thickPenY, new System.Drawing.PointF(frameBottomRight.X, frameTopLeft.Y), frameBottomRight);

            // Move position
            posY += rowHeights[0];

            // Draw top separator
            graphics.DrawLine(thinPenX, frameTopLeft.X, posY, frameBottomRight.X, posY);
            // After the top band and the label row, posY is at the first day row. The line drawn
            // next is that row's top edge.
            posY += rowHeights[1];

            // Read table entries
            int entryCount = document.GetSchedule().GetDayCount();

            // Draw table entries separator
            graphics.DrawLine(thinPenX, frameTopLeft.X, posY, frameBottomRight.X, posY);
            // The day cell starts just inside the thick left frame line and is one day-column wide
            // minus a thin line width. It is then shrunk by the thin widths on every side, so
            // fills never cover the grid lines.
            System.Drawing.RectangleF entryRect = new System.Drawing.RectangleF(frameTopLeft.X + ((thickWidthY - thinWidthY) / 2.0F), posY, columnWidths[0] - thinWidthY, rowHeights[1]);
            entryRect.Inflate(-thinWidthX, -thinWidthY);

            // Read records
            DayInfo[] days = document.GetSchedule().GetDays();

            // Process entries
            int entry;
            // entry is the 1-based day number shown in the cell, while days is read at entry-1. On
            // colour output, marked days are filled red and excluded days blue. Otherwise they get
            // two shades of grey, and days in any other state stay unfilled.
            for (entry = 1; entry <= entryCount; entry++)
            {
                // Write rectangle
                if (PrintDocument2.DefaultPageSettings.Color == true)
                {
                    // Allow colors
                    isColor = true;

                    // Fill table entry
                    if (days[entry - 1].State == PageState.Marked)
                    {
                        // Fill red color
                        graphics.FillRectangle(System.Drawing.Brushes.Red, entryRect);
                    }
                    else
                    {
                        // Signal excluded
                        if (days[entry - 1].State == PageState.Excluded)
                        {
                            // Fill blue color
                            graphics.FillRectangle(System.Drawing.Brushes.DodgerBlue, entryRect);
                        }
                    }
                }
                else
                {
                    // Allow grey tones
                    isColor = false;

                    // Fill table entry
                    if (days[entry - 1].State == PageState.Marked)
                    {
                        // Fill dark gray
                        graphics.FillRectangle(System.Drawing.Brushes.DimGray, entryRect);
                    }
                    else
                    {
                        // Signal excluded
                        if (days[entry - 1].State == PageState.Excluded)
                        {
                            // Fill gray
                            graphics.FillRectangle(System.Drawing.Brushes.DarkGray, entryRect);
                        }
                    }
                }

                // Move position
                posY += rowHeights[1];

                // Draw table entries separator
                graphics.DrawLine(thinPenX, frameTopLeft.X, posY, frameBottomRight.X, posY);

                // Draw table entry
                if ((days[entry - 1].State == PageState.Marked) || (days[entry - 1].State == PageState.Excluded))
                {
                    // White digits are used only on filled cells, so they stay readable on both
                    // the colour and the grey fills.
                    graphics.DrawString(entry.ToString(), smallFont, System.Drawing.Brushes.White, entryRect, centerFormat);
                }
                else
                {
                    // Draw table entry
                    graphics.DrawString(entry.ToString(), smallFont, System.Drawing.Brushes.Black, entryRect, centerFormat);
                }

                // Move position
                entryRect.Offset(0.0F, rowHeights[1]);
            }

            // Move position
            posX += columnWidths[0];
            // originY is the bottom of the top band, which is the top of the half-column label
            // row.
            originY = frameTopLeft.Y + rowHeights[0];

            // Compose max table header entries to draw
            int headerCount = cellsPerRow * 2;

            // Draw vertical separator
            graphics.DrawLine(thinPenY, posX, frameTopLeft.Y, posX, posY);

            // Draw vertical separators
            int separator;
            // The loop steps ten half-column widths. Odd steps split a roster column only from the
            // label row down, and even steps draw full-height boundaries between roster columns.
            // For example, separator 0 draws a short line in the middle of column 1, and separator
            // 1 draws a full line at its right edge.
            for (separator = 0; separator < headerCount; separator++)
            {
                // Compose new position
                posX = posX + (columnWidths[1] / 2.0F);

                // Draw table header separators
                if ((separator + 1) % 2 > 0)
                {
                    graphics.DrawLine(thinPenY, posX, originY, posX, posY);
                }
                else
                {
                    // Fill last column
                    graphics.DrawLine(thinPenY, posX, frameTopLeft.Y, posX, posY);
                }
            }

            // Compose initial position
            originX = frameTopLeft.X + columnWidths[0];

            // Create measure rectangle
            System.Drawing.RectangleF headerRect = new System.Drawing.RectangleF(originX, originY, columnWidths[1] / 2.0F, rowHeights[1]);

            // Draw table header
            int header;
            // The label row alternates two resource strings, the first in each left half and the
            // second in each right half.
            for (header = 0; header < headerCount; header++)
            {
                // Draw table header entries
                if ((header + 1) % 2 > 0)
                {
                    graphics.DrawString(StringResources.Get(563556392), smallFont, System.Drawing.Brushes.Black, headerRect, centerFormat);
                }
                else
                {
                    graphics.DrawString(StringResources.Get(563556378), smallFont, System.Drawing.Brushes.Black, headerRect, centerFormat);
                }

                // Compose new rectangle
                headerRect.Offset(headerRect.Width, 0.0F);
            }

            // Compose grid content position
            originX = frameTopLeft.X + (columnWidths[0] / 2.0F);

            // Draw subject
            posY = posY + (1.0F * unitY);
            // This text starts at the middle of the day column, one unit below the last day row.
            graphics.DrawString(StringResources.Get(563558253), smallFont, System.Drawing.Brushes.Black, originX, posY);

            // Write appliance
            string subjectText = document.GetSchedule().GetKindName() + StringResources.Get(563569888) + document.GetYear().ToString();

            // Configure body boundary and body rotation angle
            System.Drawing.RectangleF subjectBounds = new System.Drawing.RectangleF(frameTopLeft, new System.Drawing.SizeF(columnWidths[0], rowHeights[0]));
            // The width limit is the band height because the text is drawn rotated.
            // subjectSize.Width is therefore its length along the band.
            System.Drawing.SizeF subjectSize = graphics.MeasureString(subjectText, smallFont, (int)subjectBounds.Height, measureFormat);

            // Compose origin upper left for rotated table header
            posX = subjectBounds.X + ((subjectBounds.Width - smallFont.GetHeight(graphics)) / 2.0F);
            // posX centres one line of text across the day column. posY is the point from which
            // the rotated text runs upward, centred in the band. For example, a 644 px band and
            // 300 px of text give posY = top + 472, so the text ends at top + 172.
            posY = subjectBounds.Y + subjectBounds.Height - ((subjectBounds.Height - subjectSize.Width) / 2.0F);

            // Trace path
            System.Drawing.Drawing2D.GraphicsState state = graphics.Save();

            // Translate rotation origin
            graphics.TranslateTransform(posX, posY);

            // Rotate −90°
            graphics.RotateTransform(-90.0F);

            // Write rotated table header
            graphics.DrawString(subjectText, smallFont, System.Drawing.Brushes.Black, 0.0F, 0.0F);

            // Rebuild path
            graphics.Restore(state);

            // Compose grid header position
            originX = frameTopLeft.X + columnWidths[0];
            // The column-number row takes the bottom ten units of the top band, starting at the
            // first roster column.
            posY = frameTopLeft.Y + subjectBounds.Height - (10.0F * unitY);
            System.Drawing.RectangleF gridHeaderRect = new System.Drawing.RectangleF(originX, posY, columnWidths[1], 10.0F * unitY);

            // Draw grid header
            int column;
            int columnNumber;
            for (column = 1; column <= cellsPerRow; column++)
            {
                // Compose origin upper left for grid header
                columnNumber = column + (page * cellsPerRow);
                // Numbers continue across pages: the second page shows 6 to 10.
                graphics.DrawString(columnNumber.ToString(), largeFont, System.Drawing.Brushes.Black, gridHeaderRect, centerFormat);
                gridHeaderRect.Offset(columnWidths[1], 0.0F);
            }

            // Measure rotated grid header
            System.Drawing.RectangleF rotatedRect = new System.Drawing.RectangleF(0.0F, 0.0F, rowHeights[0] - (10.0F * unitY), columnWidths[1]);

            // Draw header separator
            thickPenX.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;

            // Compose origin upper left for rotated grid header
            posX = frameTopLeft.X + columnWidths[0];
            // The rotation origin is the left edge of the first roster column, just above the
            // column-number row.
            posY = frameTopLeft.Y + rowHeights[0] - (10.0F * unitY);

            // Trace path
            state = graphics.Save();

            // Translate rotation origin
            graphics.TranslateTransform(posX, posY);

            // Rotate −90°
            graphics.RotateTransform(-90.0F);

            // Draw rotated grid header
            int row;
            int rosterIndex;
            string rosterName;
            for (row = 0; row < cellsPerRow; row++)
            {
                // Compose origin upper left for rotated table grid header
                rosterIndex = row + (page * cellsPerRow);

                // Read existing values
                if (rosterIndex < rosterCount)
                {
                    // Names are trimmed before centring, so surrounding spaces do not shift them.
                    rosterName = document.GetEmployeeName(rosterIndex).Trim();
                    graphics.DrawString(rosterName, smallFont, System.Drawing.Brushes.Black, rotatedRect, centerFormat);
                }
                else
                {
                    // Draw separators for non existing rows
                    posX = rotatedRect.X;
                    // posX and posY are reused here as rotated coordinates. The two dotted lines
                    // sit at one third and two thirds of the column width and run the full length
                    // of the name area.
                    posY = rotatedRect.Y + (rotatedRect.Height / 3.0F);
                    graphics.DrawLine(thickPenX, posX, posY, posX + rotatedRect.Width, posY);
                    posY = posY + (rotatedRect.Height / 3.0F);
                    graphics.DrawLine(thickPenX, posX, posY, posX + rotatedRect.Width, posY);
                }

                // Compose new rectangle
                rotatedRect.Offset(0.0F, columnWidths[1]);
            }

            // Rebuild path
            graphics.Restore(state);

            // Write legal statement
            System.Text.StringBuilder footer = new System.Text.StringBuilder(512);
            footer.Append(StringResources.Get(563558225) + printTime.ToString());
            // The footer rectangle lies just below the frame's bottom edge and is one row tall.
            // Its text is right-aligned.
            System.Drawing.RectangleF footerRect = new System.Drawing.RectangleF(frameTopLeft.X, frameBottomRight.Y, frameBottomRight.X - frameTopLeft.X, rowHeights[1]);

            // Read production status
            if ((string.IsNullOrEmpty(SettingsHub.GetOwner()) == true) || (SettingsHub.GetExpiry() < System.DateTime.Now))
            {
                // Extra text with the application's product version is appended when the owner
                // setting is empty or the expiry time has already passed.
                footer.Append(StringResources.Get(563558200) + System.Windows.Forms.Application.ProductVersion + StringResources.Get(563558163));
            }

            // Draw legal statement
            graphics.DrawString(footer.ToString(), smallFont, System.Drawing.Brushes.Black, footerRect, farFormat);
        }
    }
}
