/*
 * Renders a schedule held by a ScheduleControl into a PDF rotation table with PdfSharp, placing a
 * fixed number of employees on each page depending on paper size. CreatePdf raises the start
 * handlers, runs the base build, then raises the finish handlers, while the overridden CountPages,
 * SetDocumentInfo, ApplySecurity and BuildDocument steps report progress through the page
 * handlers. CountPages computes tageproseite and pageCount, and BuildDocument reads both along
 * with pageNumber, pageIndex and the shared column widths, fonts and pens from the base class.
 * CountPages must therefore run before BuildDocument, or the per-page row arithmetic divides by
 * zero.
 */
using System;
using System.Threading;
using System.Text;
using PdfSharp;
using PdfSharp.Pdf;
using PdfSharp.Drawing;

internal sealed class SchedulePdfBuilder : TimesheetPageBase
{
    /// <summary>
    /// Backing delegate lists for the three handler kinds; they change only through the
    /// compare-and-swap Add and Remove methods below and are read directly when raised.
    /// </summary>
    private PdfReportBase.BuildStartedHandler _event_OnStart;
    private PdfReportBase.PageHandler _event_OnProgress;
    private PdfReportBase.BuildFinishedHandler _event_OnComplete;
    /// <summary>
    /// Source of every name, entry, count and time drawn; the constructor guarantees it is
    /// non-null, so no later call checks it.
    /// </summary>
    private ScheduleControl dutyCycle;
    /// <summary>
    /// Employee rows per page: 5 for A4 and 13 for any other size, set in CountPages and used for
    /// paging, row heights and employee numbering in BuildDocument.
    /// </summary>
    private int tageproseite;

    /// <summary>
    /// Rejects a null schedule up front and copies the page size and the secured flag into
    /// base-class fields; secured later decides whether day markers get coloured fills.
    /// </summary>
    public SchedulePdfBuilder(ScheduleControl dc, PageSize ps, bool fic) : base()
    {
        if (dc == null)
        {
            throw new ArgumentNullException("DutyCycle cannot be null!");
        }
        dutyCycle = dc;
        pageSize = ps;
        secured = fic;
    }

    /// <summary>
    /// Lock-free subscribe: it reads the current list, builds a combined list and swaps it in only
    /// if the field still holds what was read, retrying when another thread changed it in between
    /// so no concurrent add is lost.
    /// </summary>
    public override void AddBuildStartedHandler(PdfReportBase.BuildStartedHandler value)
    {
        PdfReportBase.BuildStartedHandler OnStart2;
        PdfReportBase.BuildStartedHandler OnStart1 = _event_OnStart;
        do
        {
            OnStart2 = OnStart1;
            PdfReportBase.BuildStartedHandler OnStart3 = (PdfReportBase.BuildStartedHandler)System.Delegate.Combine(OnStart2, value);
            OnStart1 = System.Threading.Interlocked.CompareExchange(ref _event_OnStart, OnStart3, OnStart2);
        }
        while ((object)OnStart1 != (object)OnStart2);
    }

    /// <summary>
    /// Same compare-and-swap retry as the add method, but with Delegate.Remove; removing a handler
    /// that is not subscribed leaves the list as it is.
    /// </summary>
    public override void RemoveBuildStartedHandler(PdfReportBase.BuildStartedHandler value)
    {
        PdfReportBase.BuildStartedHandler OnStart2;
        PdfReportBase.BuildStartedHandler OnStart1 = _event_OnStart;
        do
        {
            OnStart2 = OnStart1;
            PdfReportBase.BuildStartedHandler OnStart3 = (PdfReportBase.BuildStartedHandler)System.Delegate.Remove(OnStart2, value);
            OnStart1 = System.Threading.Interlocked.CompareExchange(ref _event_OnStart, OnStart3, OnStart2);
        }
        while ((object)OnStart1 != (object)OnStart2);
    }

    public override void AddPageHandler(PdfReportBase.PageHandler value)
    {
        PdfReportBase.PageHandler OnProgress2;
        PdfReportBase.PageHandler OnProgress1 = _event_OnProgress;
        do
        {
            OnProgress2 = OnProgress1;
            PdfReportBase.PageHandler OnProgress3 = (PdfReportBase.PageHandler)System.Delegate.Combine(OnProgress2, value);
            OnProgress1 = System.Threading.Interlocked.CompareExchange(ref _event_OnProgress, OnProgress3, OnProgress2);
        }
        while ((object)OnProgress1 != (object)OnProgress2);
    }

    public override void RemovePageHandler(PdfReportBase.PageHandler value)
    {
        PdfReportBase.PageHandler OnProgress2;
        PdfReportBase.PageHandler OnProgress1 = _event_OnProgress;
        do
        {
            OnProgress2 = OnProgress1;
            PdfReportBase.PageHandler OnProgress3 = (PdfReportBase.PageHandler)System.Delegate.Remove(OnProgress2, value);
            OnProgress1 = System.Threading.Interlocked.CompareExchange(ref _event_OnProgress, OnProgress3, OnProgress2);
        }
        while ((object)OnProgress1 != (object)OnProgress2);
    }

    public override void AddBuildFinishedHandler(PdfReportBase.BuildFinishedHandler value)
    {
        PdfReportBase.BuildFinishedHandler OnComplete2;
        PdfReportBase.BuildFinishedHandler OnComplete1 = _event_OnComplete;
        do
        {
            OnComplete2 = OnComplete1;
            PdfReportBase.BuildFinishedHandler OnComplete3 = (PdfReportBase.BuildFinishedHandler)System.Delegate.Combine(OnComplete2, value);
            OnComplete1 = System.Threading.Interlocked.CompareExchange(ref _event_OnComplete, OnComplete3, OnComplete2);
        }
        while ((object)OnComplete1 != (object)OnComplete2);
    }

    public override void RemoveBuildFinishedHandler(PdfReportBase.BuildFinishedHandler value)
    {
        PdfReportBase.BuildFinishedHandler OnComplete2;
        PdfReportBase.BuildFinishedHandler OnComplete1 = _event_OnComplete;
        do
        {
            OnComplete2 = OnComplete1;
            PdfReportBase.BuildFinishedHandler OnComplete3 = (PdfReportBase.BuildFinishedHandler)System.Delegate.Remove(OnComplete2, value);
            OnComplete1 = System.Threading.Interlocked.CompareExchange(ref _event_OnComplete, OnComplete3, OnComplete2);
        }
        while ((object)OnComplete1 != (object)OnComplete2);
    }

    /// <summary>
    /// Start handlers fire before the base build and finish handlers after it returns; if
    /// base.CreatePdf throws, the finish handlers are not raised. The base result is passed through
    /// unchanged.
    /// </summary>
    public override ReportResult CreatePdf(string sMsg)
    {
        if (_event_OnStart != null)
        {
            _event_OnStart.Invoke();
        }

        ReportResult ret = base.CreatePdf(sMsg);

        if (_event_OnComplete != null)
        {
            _event_OnComplete.Invoke();
        }

        return ret;
    }

    /// <summary>
    /// Rounds up the page count. Example with A4 (5 per page): 12 employees give 12 / 5 = 2 with
    /// remainder 2, so 3 pages; 10 employees give exactly 2. Zero employees still produce 1 page so
    /// the header and footer are drawn. Progress is reported as 5.
    /// </summary>
    protected override void CountPages()
    {
        if (pageSize == PageSize.A4)
            tageproseite = 5;
        else
            tageproseite = 13;
        int cnt = dutyCycle.GetEmployeeCount();
        pageCount = cnt / tageproseite;
        if (cnt == 0 || cnt % tageproseite > 0)
            pageCount++;
        if (_event_OnProgress != null)
        {
            pageIndex = 5;
            _event_OnProgress.Invoke(this, pageIndex);
        }
    }

    /// <summary>
    /// Author becomes the owner name followed by ", ", or empty when no owner is set; the title
    /// joins schedule name, lowercased schedule type and year. Creator combines a product label
    /// with the application's ProductVersion and appends " Demoversion" only when no owner is set.
    /// Progress is reported as 10.
    /// </summary>
    protected override void SetDocumentInfo()
    {
        PdfSharp.Pdf.PdfDocumentInformation info = document.Info;
        string s;

        s = string.Empty;
        if (!(string.IsNullOrEmpty(SettingsHub.GetOwner())))
            s = s + SettingsHub.GetOwner() + ", ";
        info.Author = s;

        info.Title = dutyCycle.GetName() + " " + dutyCycle.GetScheduleName().ToLower() + " " + dutyCycle.GetYear() + " Dienstplanrotation";
        s = "LANDALIO " + System.Windows.Forms.Application.ProductVersion;
        if (!(string.IsNullOrEmpty(SettingsHub.GetOwner())))
            s += ", ";
        else
            s += " Demoversion";
        info.Creator = s;
        if (_event_OnProgress != null)
        {
            pageIndex = 10;
            _event_OnProgress.Invoke(this, pageIndex);
        }
    }

    /// <summary>
    /// Keeps the base security handling and only adds a progress report of 15 after it.
    /// </summary>
    protected override void ApplySecurity()
    {
        base.ApplySecurity();
        if (_event_OnProgress != null)
        {
            pageIndex = 15;
            _event_OnProgress.Invoke(this, pageIndex);
        }
    }

    /// <summary>
    /// Augmented schedules get a five-line summary per employee with duty times; other schedules
    /// get a three-line summary plus an optional legend.
    /// </summary>
    protected override ReportResult BuildDocument(string sMsg)
    {
        bool bShowCriticalDays;
        if (dutyCycle is AugmentedDaySchedule)
        {
            bShowCriticalDays = true;
        }
        else
        {
            bShowCriticalDays = false;
        }

        XGraphics xgr;
        PdfPage xpg;
        XRect rect = new XRect();
        XRect rc;
        double x = 0;
        double y = 0;
        // Total table width: name, resource, category and summary columns plus one ColumnWidths[3]
        // column per schedule day.
        double cw = ColumnWidths[0] + ColumnWidths[1] + ColumnWidths[2] + ColumnWidths[4] + dutyCycle.GetSchedule().GetDayCount() * ColumnWidths[3];
        if (_event_OnProgress != null)
        {
            pageIndex = 20;
            _event_OnProgress.Invoke(this, pageIndex);
        }
        // Draws one complete page per pass, header, rows, summary, legend and footer, advancing
        // pageNumber at the end of each pass until it passes pageCount.
        while (pageNumber <= pageCount)
        {
            xpg = document.AddPage();
            xpg.Size = pageSize;
            // A4 pages are landscape to fit the day columns; other sizes are portrait and hold 13
            // rows instead of 5.
            if (pageSize == PageSize.A4)
            {
                xpg.Orientation = PdfSharp.PageOrientation.Landscape;
            }
            else
            {
                xpg.Orientation = PdfSharp.PageOrientation.Portrait;
            }
            xgr = XGraphics.FromPdfPage(xpg);
            TextBlockWriter xtf = new TextBlockWriter(xgr);
            x = 0;
            y = 0;
            // The computed offset is clamped so the table never starts left of SideColumnMm.
            x = (int)((SideColumnMm - cw) / 2 - SideColumnMm);
            if (x < SideColumnMm)
                x = SideColumnMm;
            string sUserName = dutyCycle.BuildSummary();
            xgr.DrawString(sUserName, TitleFont, XBrushes.Black, x, TopMarginMm);
            y += TopMarginMm + TinyFont.Height;

            rect.Location = new XPoint(x, y);
            // Height is the 35-unit header plus five cell heights per employee row. On the last
            // page the row count is the remainder, with 0 meaning a full page; e.g. 12 rosters at
            // 5 per page leave 2 rows on page 3. A single page holds every roster.
            double h = 35;
            if (pageNumber == pageCount)
            {
                if (pageNumber == 1)
                {
                    h += dutyCycle.GetRosterCount() * 5 * ColumnWidths[3];
                }
                else
                {
                    int ltp = dutyCycle.GetRosterCount() % tageproseite;
                    if (ltp == 0)
                        ltp = tageproseite;
                    h += ltp * 5 * ColumnWidths[3];
                }
            }
            else
            {
                h += tageproseite * 5 * ColumnWidths[3];
            }

            rect.Size = new XSize(cw, h);
            xgr.DrawRectangle(HeavyPen, rect);
            x += ColumnWidths[0];
            xgr.DrawLine(MediumPen, x, y, x, y + rect.Height);
            // Separates the 35-unit header band from the employee rows across the full table
            // width.
            xgr.DrawLine(MediumPen, rect.X, rect.Y + 35, rect.X + rect.Size.Width, rect.Y + 35);
            rc = new XRect(rect.Location, new XSize(ColumnWidths[0], 35));
            xgr.DrawString("Mitarbeiter", HeaderBoldFont, XBrushes.Black, rc, CenterFormat);
            rc = new XRect(x, y, ColumnWidths[1], 35);
            x += ColumnWidths[1];
            xgr.DrawLine(MediumPen, x, y, x, y + rect.Height);
            xtf.DrawString(StringResources.Get(563549378), HeaderBoldFont, XBrushes.Black, rc, CenterFormat);
            rc = new XRect(x, y, ColumnWidths[2], 35);
            x += ColumnWidths[2];
            xgr.DrawLine(MediumPen, x, y, x, y + rect.Height);
            xgr.DrawString("Kat.", HeaderBoldFont, XBrushes.Black, rc, CenterFormat);
            // Day count for the header loop; _ry keeps the x where day columns begin so the
            // weekday row below can start there.
            byte cl = (byte)dutyCycle.GetSchedule().GetDaysInMonth();
            double _ry = x;
            // Each day header cell is 20 units high. The inflated rectangle shrinks it by 1.3 on
            // every side for the state marker, and the last day column gets a medium line to close
            // the day block.
            for (byte _cl = 1; _cl <= cl; _cl++)
            {
                rc = new XRect(x, y, ColumnWidths[3], 20);
                XRect _rx = XRect.Inflate(rc, -1.3, -1.3);
                x += ColumnWidths[3];
                if (_cl == cl)
                {
                    xgr.DrawLine(MediumPen, x, y, x, y + rect.Height);
                }
                else
                {
                    xgr.DrawLine(ThinPen, x, y, x, y + rect.Height);
                }
                PageState li = dutyCycle.GetSchedule().GetWeekInfo(_cl).State;
                switch (li)
                {
                    case PageState.Highlighted:
                        if (secured)
                        {
                            xgr.DrawEllipse(XBrushes.DeepSkyBlue, _rx);
                        }
                        xgr.DrawEllipse(ThinPen, _rx);
                        xgr.DrawLine(ThinPen, rc.Left + 1.3, rc.Top, rc.Left + 1.3, rc.Top + rect.Height);
                        break;
                    case PageState.Blocked:
                        if (secured)
                        {
                            xgr.DrawEllipse(XBrushes.OrangeRed, _rx);
                        }
                        else
                        {
                            xgr.DrawEllipse(XBrushes.Gray, _rx);
                        }
                        xgr.DrawEllipse(ThinPen, _rx);
                        xgr.DrawLine(ThinPen, rc.Left + 1.3, rc.Top, rc.Left + 1.3, rc.Top + rect.Height);
                        xgr.DrawLine(ThinPen, rc.Right - 1.3, rc.Top, rc.Right - 1.3, rc.Top + rect.Height);
                        break;
                }
                xgr.DrawString(_cl.ToString(), HeaderBoldFont, XBrushes.Black, rc, CenterFormat);

            }
            rc = new XRect(x, y, ColumnWidths[4], 35);
            xgr.DrawString("Name", HeaderBoldFont, XBrushes.Black, rc, CenterFormat);
            // The weekday row sits in the remaining 15 units of the header, below a line at y + 20
            // that spans only the day columns.
            double _rt = y + 20;
            xgr.DrawLine(ThinPen, _ry, _rt, rect.Right - ColumnWidths[4], _rt);
            for (byte _cl = 1; _cl <= cl; _cl++)
            {
                int li = new MonthNames((ushort)dutyCycle.GetYear(), (byte)dutyCycle.GetMonth()).GetWeekday((int)_cl);
                // GetWeekday is treated as 1-based, so it must stay within 1 to the length of
                // ShortNames.
                string sd = WeekdayNames.ShortNames[li - 1];
                rc = new XRect(_ry, _rt, ColumnWidths[3], 15);
                xgr.DrawString(sd, SmallFont, XBrushes.Black, rc, CenterFormat);
                _ry += ColumnWidths[3];
            }
            // Rows to draw on this page, chosen the same way as the height above so rows and frame
            // agree.
            int _lt;
            if (pageNumber == pageCount)
            {
                if (pageNumber == 1)
                    _lt = dutyCycle.GetRosterCount();
                else
                {
                    _lt = dutyCycle.GetRosterCount() % tageproseite;
                    if (_lt == 0)
                        _lt = tageproseite;
                }
            }
            else
                _lt = tageproseite;
            // _rl is the left edge of the category column, the reference point for the row grid
            // and the day cells.
            double _rl = (int)rect.Left + ColumnWidths[0] + ColumnWidths[1];
            for (int _cl = 0; _cl < _lt; _cl++)
            {
                // One-based employee number across pages; e.g. page 2 with 5 per page gives 6 for
                // its first row, and nr - 1 is the index passed to the schedule.
                int nr = (pageNumber - 1) * tageproseite + _cl + 1;
                rc = new XRect(new XPoint(rect.Left, rect.Top + 35 + _cl * 5 * ColumnWidths[3]), new XSize(ColumnWidths[0], 5 * ColumnWidths[3]));
                xgr.DrawString(nr.ToString() + ", ", BodyFont, XBrushes.Black, rc, CenterFormat);
                rc = new XRect(new XPoint(rect.Left + ColumnWidths[0], rect.Top + 35 + _cl * 5 * ColumnWidths[3]), new XSize(ColumnWidths[1], 5 * ColumnWidths[3]));
                xtf.DrawString(dutyCycle.GetEmployeeName(nr - 1), BodyFont, XBrushes.Black, rc, CenterFormat);
                if (bShowCriticalDays)
                {
                    DrawSummaryRows(xgr, rect, 35, _rl, _cl);
                }
                else
                {
                    DrawGridRows(xgr, rect, 35, _rl, _cl);
                }
                xgr.DrawLine(
                    MediumPen,
                    new XPoint(rect.Left, rect.Top + 35 + (_cl + 1) * 5 * ColumnWidths[3]),
                    new XPoint(rect.Right, rect.Top + 35 + (_cl + 1) * 5 * ColumnWidths[3])
                    );
                // _rz is the left edge of the first day column. Each entry fills a one-cell square
                // at the top of the five-cell row; in augmented mode the duty entry goes three
                // cells lower in the same row.
                double _rz = _rl + ColumnWidths[2];
                for (int _rd = 0; _rd < cl; _rd++)
                {
                    ScheduleEntry2 entry;
                    if (bShowCriticalDays)
                        entry = ((AugmentedDaySchedule)dutyCycle).GetEntry(nr - 1, (byte)(_rd + 1));
                    else
                        entry = dutyCycle.GetEntry(nr - 1, (byte)(_rd + 1));
                    if (entry != null)
                    {
                        rc = new XRect(new XPoint(_rz + _rd * ColumnWidths[3], rect.Top + 35 + _cl * 5 * ColumnWidths[3]), new XSize(ColumnWidths[3], ColumnWidths[3]));
                        if (bShowCriticalDays)
                            DrawEntryLine(xgr, entry, rc);
                        else
                            DrawEntryCell(xgr, entry, rc);
                    }
                    if (bShowCriticalDays)
                    {
                        entry = ((AugmentedDaySchedule)dutyCycle).GetDutyEntry(nr - 1, (byte)(_rd + 1));
                        if (entry != null)
                        {
                            rc = new XRect(new XPoint(_rz + _rd * ColumnWidths[3], rect.Top + 35 + _cl * 5 * ColumnWidths[3] + 3 * ColumnWidths[3]), new XSize(ColumnWidths[3], ColumnWidths[3]));
                            DrawEntryTimes(xgr, entry, rc);
                        }
                    }
                }
            }
            // Moves _rl past the category and day columns to the left edge of the summary column.
            _rl += ColumnWidths[2] + cl * ColumnWidths[3];
            StringBuilder sb = new StringBuilder(24);
            // Each summary value occupies one cell height within the employee's five-cell row:
            // three values for plain schedules, five for augmented ones.
            for (int _cl = 0; _cl < _lt; _cl++)
            {
                int nr = (pageNumber - 1) * tageproseite + _cl + 1;
                y = (int)rect.Top + 35 + _cl * 5 * ColumnWidths[3];
                rc = new XRect(_rl, y, ColumnWidths[4], ColumnWidths[3]);
                if (bShowCriticalDays)
                    xgr.DrawString(((AugmentedDaySchedule)dutyCycle).GetDutyCount(nr - 1).ToString(), BodyFont, XBrushes.Black, rc, CenterFormat);
                else
                    xgr.DrawString(dutyCycle.GetShiftCode(nr - 1).ToString(), BodyFont, XBrushes.Black, rc, CenterFormat);
                y += ColumnWidths[3];
                rc = new XRect(_rl, y, ColumnWidths[4], ColumnWidths[3]);
                if (bShowCriticalDays)
                {
                    TimeSpan planned = ((AugmentedDaySchedule)dutyCycle).GetDutyTime(nr - 1);
                    xgr.DrawString(TimeFormatter.Format(planned), BodyFont, XBrushes.Black, rc, CenterFormat);
                }
                else
                {
                    // The StringBuilder is reused across rows, so it is cleared before each value
                    // is built.
                    sb.Clear();
                    sb.Append(TimeFormatter.Format(dutyCycle.GetWorkedTime(nr - 1)));
                    sb.Append('/');
                    sb.Append(TimeFormatter.Format(dutyCycle.GetPlannedTime(nr - 1)));
                    xgr.DrawString(sb.ToString(), BodyFont, XBrushes.Black, rc, CenterFormat);
                }
                y += ColumnWidths[3];
                rc = new XRect(_rl, y, ColumnWidths[4], ColumnWidths[3]);
                if (bShowCriticalDays)
                {
                    xgr.DrawString(((AugmentedDaySchedule)dutyCycle).GetPaidCount(nr - 1).ToString(), BodyFont, XBrushes.Black, rc, CenterFormat);
                }
                else
                {
                    // Balance is worked minus assigned time, shown as "0" when exactly zero and
                    // prefixed with '+' when positive; e.g. 42 worked and 40 assigned hours give
                    // "+" followed by the formatted 2 hours.
                    TimeSpan balance = dutyCycle.GetWorkedTime(nr - 1) - dutyCycle.GetAssignedTime(nr - 1);
                    sb.Clear();
                    if (balance.TotalHours == 0)
                    {
                        sb.Append('0');
                    }
                    else
                    {
                        if (balance.TotalHours > 0)
                            sb.Append('+');
                        sb.Append(TimeFormatter.Format(balance));
                    }
                    xgr.DrawString(sb.ToString(), BodyFont, XBrushes.Black, rc, CenterFormat);
                }
                if (bShowCriticalDays)
                {
                    y += ColumnWidths[3];
                    rc = new XRect(_rl, y, ColumnWidths[4], ColumnWidths[3]);
                    TimeSpan extra = ((AugmentedDaySchedule)dutyCycle).GetPaidTime(nr - 1);
                    xgr.DrawString(TimeFormatter.Format(extra), BodyFont, XBrushes.Black, rc, CenterFormat);
                    y += ColumnWidths[3];
                    rc = new XRect(_rl, y, ColumnWidths[4], ColumnWidths[3]);
                    xgr.DrawString(TimeFormatter.Format(dutyCycle.GetPlannedTime(nr - 1)), BodyFont, XBrushes.Black, rc, CenterFormat);
                }
            }
            // The legend lists each non-null slot as code=hours:minutes with seconds dropped, and
            // only in flextime mode for non-augmented schedules. With more than 12 slots it is
            // pushed 5 units lower.
            StringBuilder _x = new StringBuilder("Legende: ", 512);
            y = rect.Top + 35 + _lt * 5 * ColumnWidths[3];
            if (SettingsStore.GetMode() == ActivityMode.Flextime && !bShowCriticalDays)
            {
                TimeSlot[] dcs = dutyCycle.GetAllSlots();
                foreach (TimeSlot dc in dcs)
                {
                    if (dc != null)
                    {
                        _x.Append(dc.Code.ToString());
                        _x.Append("=");
                        _x.Append(TimeFormatter.Format(new TimeSpan(dc.Duration.Hours, dc.Duration.Minutes, 0), false));
                        _x.Append(" ");
                    }
                }
                if (dcs.Length > 12)
                    y += 5;
                rc = new XRect(rect.Left, y, cw, ColumnWidths[0]);
                xtf.DrawString(_x.ToString(), HeaderBoldFont, XBrushes.Black, rc, LeftFormat);
            }
            // The same builder is emptied and reused for the footer: page x of y, the generation
            // stamp, and a demo note when no owner is set or the expiry is in the past.
            y += HeaderBoldFont.Height + 5;
            _x.Remove(0, _x.Length);
            _x.Append("  Seite " + pageNumber + " von " + pageCount);
            _x.Append(" " + GeneratedAt);
            rc = new XRect(rect.Left, y, cw, ColumnWidths[0]);
            if (string.IsNullOrEmpty(SettingsHub.GetOwner()) || SettingsHub.GetExpiry() < DateTime.Now)
                _x.Append("   LANDALIO " + System.Windows.Forms.Application.ProductVersion + " Demoversion");
            xgr.DrawString(_x.ToString(), SmallFont, XBrushes.Black, rc, RightFormat);
            x = rect.Left;
            y += HeaderBoldFont.Height;
            double yy = y;
            // The entry table is laid out in columns of sx = 5 lines: after the fifth entry (z ==
            // 4) s becomes 2, x shifts one ColumnWidths[1] right and y returns to yy; the next
            // break comes at z == 9.
            int z, s = 1, sx = 5;
            EntryTable adm = new EntryTable();
            int count = adm.GetCount();
            for (z = 0; z < count; z++)
            {
                rc = new XRect(x, y, rect.Width, ColumnWidths[0]);
                xgr.DrawString(adm.GetEntry(z), TinyFont, XBrushes.Black, rc, LeftFormat);
                y += TinyFont.Height;
                if (z == sx * s - 1)
                {
                    s += 1;
                    x += ColumnWidths[1];
                    y = yy;
                }
            }
            y = yy;
            // Employee labels start a third of a column right of where the entry table ended and
            // wrap with the same five-per-column rule.
            x += ColumnWidths[1] / 3;
            double zz = y;
            s = 1;
            sx = 5;
            for (z = 0; z < _lt; z++)
            {
                rc = new XRect(x, y, cw, ColumnWidths[0]);
                xgr.DrawString(((pageNumber - 1) * tageproseite + z + 1).ToString() + ". Mitarbeiter", TinyFont, XBrushes.Black, rc, LeftFormat);
                y += TinyFont.Height;
                if (z == sx * s - 1)
                {
                    s += 1;
                    x += ColumnWidths[1];
                    y = yy;
                }
            }
            x = rect.Left;
            // The signature and date line goes four header-font heights below the start of the
            // lists, with the label left-aligned and the date label right-aligned in the same
            // rectangle.
            y = zz + 4 * HeaderBoldFont.Height;
            rc = new XRect(x, y, cw, ColumnWidths[0]);
            xgr.DrawString("Unterzeileichnung Rotationsplan", TinyFont, XBrushes.Black, rc, LeftFormat);
            xgr.DrawString("Datum: ", TinyFont, XBrushes.Black, rc, RightFormat);
            pageNumber++;
            if (_event_OnProgress != null)
            {
                // Each page adds (100 - pageIndex) / (pageCount + 1), a share of what is left. The
                // value therefore rises toward 100 but stays below it until the final report after
                // saving.
                pageIndex += (100 - pageIndex) / (pageCount + 1);
                _event_OnProgress.Invoke(this, pageIndex);
            }

        }

        // Null means success; a save failure is returned as an error result instead of being
        // thrown.
        ReportResult ret = null;

        try
        {
            document.Save(sMsg);
        }
        catch (Exception ex)
        {
            ret = new ReportResult(ex.Message + " in Op generate (3)", MessageSeverity.Error);
        }
        finally
        {
            // Progress is set to 100 in the finally block, so listeners see completion even when
            // saving failed.
            if (_event_OnProgress != null)
            {
                pageIndex = 100;
                _event_OnProgress.Invoke(this, pageIndex);
            }
        }

        return ret;
    }

}
