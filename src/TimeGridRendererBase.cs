/*
 * Draws the cells of a printed time grid with GDI+ and picks the page orientation and margins for
 * printing. Derived renderers share the pens, fonts and string formats set up here, along with the
 * RowSizes table. Every draw helper steps down in slots of RowSizes[3] pixels. DrawEntryRow,
 * DrawEntrySummaryRow and DrawTimedEntry each render a ScheduleEntry2 as up to three stacked
 * slots, and they use DrawDuration for the time values. The print helpers read the paper kind from
 * PrintDialog2 and fall back to A4 when the printer settings are invalid.
 */
#region Using Directives

using System;
using System.Data.SqlTypes;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Printing;
using System.Windows.Forms;

using FirebirdSql.Data.FirebirdClient;


#endregion Using Directives

internal abstract class TimeGridRendererBase : ComponentBase
{
    #region Fields

    protected Pen BlackThickPen    = new Pen(Color.Black,3);
    protected Pen BlackMediumPen   = new Pen(Color.Black,2);
    protected Pen BlackThinPen     = new Pen(Color.Black,1);
    protected Pen RedThinPen       = new Pen(Color.Red,1);

    protected Font UnderlinedBoldFont   = new Font("Arial", 10, FontStyle.Bold | FontStyle.Underline);
    protected Font BoldFont             = new Font("Arial", 10, FontStyle.Bold);
    protected Font RegularFont          = new Font("Arial", 10);
    protected Font SmallFont            = new Font("Arial", 8, FontStyle.Regular);
    protected Font TinyFont             = new Font("Arial", 6, FontStyle.Regular);
    protected Font SmallDetailFont      = new Font("Arial", 6.9f, FontStyle.Regular);
    protected Font TinyBoldFont         = new Font("Arial", 6, FontStyle.Bold);
    protected Font MediumBoldFont       = new Font("Arial", 9, FontStyle.Bold);

    protected StringFormat CenteredFormat = new StringFormat();
    protected StringFormat NearFormat     = new StringFormat();
    protected StringFormat FarFormat      = new StringFormat();

    /// <summary>
    /// Index 3 is the height of every label and entry slot, and index 2 is the width of a row
    /// label.
    /// </summary>
    protected int[] RowSizes;

    #endregion Fields

    public TimeGridRendererBase()
    {
        CenteredFormat.Alignment  = StringAlignment.Center;
        CenteredFormat.LineAlignment  = StringAlignment.Center;

        NearFormat.Alignment    = StringAlignment.Near;
        NearFormat.LineAlignment    = StringAlignment.Center;

        FarFormat.Alignment   = StringAlignment.Far;
        FarFormat.LineAlignment   = StringAlignment.Center;

        // The five sizes are fixed in the constructor and never change in this class.
        this.RowSizes = new int[5];
        this.RowSizes[0] = 30;
        this.RowSizes[1] = 150;
        this.RowSizes[2] = 100;
        this.RowSizes[3] = 22;
        this.RowSizes[4] = 100;
    }

    /// <summary>
    /// Empty virtual hook that does nothing here, so a derived renderer overrides it only if it
    /// needs to react.
    /// </summary>
    public virtual void OnSettingChanged(bool value)
    {
    }

    public virtual void OnLayoutReset()
    {
    }

    /// <summary>
    /// Returns true when the paper is in the A3 group or is A4Rotated and PageSetupDialog2 is set
    /// to landscape. It also returns true when the paper is in the A4 group or is A3Rotated and the
    /// page is set to portrait. Any other paper kind gives false.
    /// </summary>
    protected bool IsPaperOrientationMismatched()
    {
        PaperKind pk;
        if (PrintDialog2.PrinterSettings.IsValid)
            pk = PrintDialog2.Document.DefaultPageSettings.PaperSize.Kind;
        else
            pk = PaperKind.A4;

        switch (pk)
        {
            case PaperKind.A3:
            case PaperKind.A3Extra:
            case PaperKind.A3Transverse:
            case PaperKind.A3ExtraTransverse:
            case PaperKind.A4Rotated:
                if (PageSetupDialog2.PageSettings.Landscape)
                    return true;
                break;
            case PaperKind.A3Rotated:
            case PaperKind.A4:
            case PaperKind.A4Small:
            case PaperKind.A4Extra:
            case PaperKind.A4Transverse:
            case PaperKind.A4Plus:
                if (!PageSetupDialog2.PageSettings.Landscape)
                    return true;
                break;
        }

        return false;
    }

    /// <summary>
    /// Sets the print document's default orientation by paper kind. The A3 group and A4Rotated get
    /// portrait, and everything else gets landscape, including the default branch.
    /// </summary>
    protected void ApplyPrinterPageSetup()
    {
        PaperKind pk;
        if (PrintDialog2.PrinterSettings.IsValid)
            pk = PrintDialog2.Document.DefaultPageSettings.PaperSize.Kind;
        else
            pk = PaperKind.A4;

        switch (pk)
        {
            case PaperKind.A3:
            case PaperKind.A3Extra:
            case PaperKind.A3Transverse:
            case PaperKind.A3ExtraTransverse:
            case PaperKind.A4Rotated:
                PrintDialog2.Document.DefaultPageSettings.Landscape = false;
                break;
            case PaperKind.A3Rotated:
            case PaperKind.A4:
            case PaperKind.A4Small:
            case PaperKind.A4Extra:
            case PaperKind.A4Transverse:
            case PaperKind.A4Plus:
                PrintDialog2.Document.DefaultPageSettings.Landscape = true;
                break;
            default:
                PrintDialog2.Document.DefaultPageSettings.Landscape = true;
                break;
        }

        // 150 tenths of a millimetre is 15 mm, which converts to about 59 display units of a
        // hundredth of an inch. That value is used for all four margins.
        int res = PrinterUnitConvert.Convert(150, PrinterUnit.TenthsOfAMillimeter, PrinterUnit.Display);
        PageSetupDialog2.PageSettings.Margins = new Margins(res, res, res, res);
    }

    /// <summary>
    /// Draws one block of row labels for block index m, five rows per block. Each label sits in a
    /// 100×22 box at x = dx and has a thin line under it that runs to r.Right.
    /// </summary>
    protected void DrawCellLabels(Graphics gr, Rectangle r, int dy, int dx, int m)
    {
        int v = 0;
        int y = 0;

        string rok = null;
        for (int i = 0; i < 4; i++)
        {
            // With m = 1 and i = 0, v = 6, so y = r.Top + dy + 132 and the label box covers r.Top
            // + dy + 110 to that line.
            v = m * 5 + i + 1;
            y = r.Top + dy + (v * this.RowSizes[3]);

            switch (i)
            {
                case 0:
                    // When the mode matches neither TESTOWA nor PRODUKCYJNA, rok keeps the value
                    // it had before.
                    if (SettingsStore.GetMode() == ActivityMode.TESTOWA)
                        rok = "e";
                    else if (SettingsStore.GetMode() == ActivityMode.PRODUKCYJNA)
                        rok = "3";
                    break;
                case 1:
                    if (SettingsStore.GetMode() == ActivityMode.TESTOWA)
                        rok = "d";
                    else if (SettingsStore.GetMode() == ActivityMode.PRODUKCYJNA)
                        rok = "2";
                    break;
                case 2:
                    rok = "1";
                    break;
                case 3:
                    rok = "0";
                    break;
            }
            Rectangle rr = new Rectangle(new Point(dx, y - this.RowSizes[3]), new Size(this.RowSizes[2], this.RowSizes[3]));
            gr.DrawString(rok, this.RegularFont, Brushes.Black, rr, this.NearFormat);
            gr.DrawLine(this.BlackThinPen, new Point(dx, y), new Point(r.Right, y));

        }

        // After the loop, y is still the bottom line of the fourth row, so this fifth label goes
        // in the slot just below it with no line drawn under it.
        rok = "d";
        Rectangle rr2 = new Rectangle(new Point(dx, y), new Size(this.RowSizes[2], this.RowSizes[3]));
        gr.DrawString(rok, this.RegularFont, Brushes.Black, rr2, this.NearFormat);
    }

    /// <summary>
    /// Works like DrawCellLabels, but the labels are fixed instead of depending on the mode.
    /// </summary>
    protected void DrawAltCellLabels(Graphics gr, Rectangle r, int dy, int dx, int m)
    {
        int v = 0;
        int y = 0;

        string rok = null;
        for (int i = 0; i < 4; i++)
        {
            v = m * 5 + i + 1;
            y = r.Top + dy + (v * this.RowSizes[3]);

            switch (i)
            {
                case 0:
                    rok = "3";
                    break;
                case 1:
                    rok = "2";
                    break;
                case 2:
                    rok = "1";
                    break;
                case 3:
                    rok = "0";
                    break;
            }
            Rectangle rr = new Rectangle(new Point(dx, y - this.RowSizes[3]), new Size(this.RowSizes[2], this.RowSizes[3]));
            gr.DrawString(rok, this.RegularFont, Brushes.Black, rr, this.NearFormat);
            gr.DrawLine(this.BlackThinPen, new Point(dx, y), new Point(r.Right, y));

        }

        rok = "2";
        Rectangle rr2 = new Rectangle(new Point(dx, y), new Size(this.RowSizes[2], this.RowSizes[3]));
        gr.DrawString(rok, this.RegularFont, Brushes.Black, rr2, this.NearFormat);

    }

    /// <summary>
    /// Splits the cell into a top band and a lower band. For r.Height = 22, hRH = (int)(22 / 2.3) =
    /// 9 and hRM = 22 − 9 + 2 = 15. The lower band therefore reaches 2 px past the bottom of r.
    /// </summary>
    protected void DrawDuration(Graphics gr, TimeSpan ts, Rectangle r)
    {

        int hRH = (int)(r.Height / 2.3);
        int hRM = r.Height - hRH + 2;

        // Only the Hours and Minutes parts are shown, so 25:30 shows as hours 1 and minutes 30.
        int iH = ts.Hours;
        int iM = ts.Minutes;

        if (iM != 0)
        {
            Rectangle rectH = new Rectangle(r.X, r.Y, r.Width - 1, hRH);
            Rectangle rectM = new Rectangle(r.X + 1, r.Y + hRH, r.Width - 1, hRM);

            StringFormat sfH = new StringFormat();
            sfH.Alignment = StringAlignment.Far;
            sfH.LineAlignment = StringAlignment.Near;
            sfH.FormatFlags = StringFormatFlags.MeasureTrailingSpaces;

            StringFormat sfM = new StringFormat();
            sfM.Alignment = StringAlignment.Near;
            sfM.LineAlignment = StringAlignment.Far;
            sfM.FormatFlags = StringFormatFlags.MeasureTrailingSpaces;

            // Pads single-digit minutes to two places, so 5 is drawn as "05" in the top right
            // corner.
            if (iM > 9)
                gr.DrawString(iM.ToString(), this.TinyBoldFont, Brushes.Black, rectH, sfH);
            else
                gr.DrawString("0" + iM.ToString(), this.TinyBoldFont, Brushes.Black, rectH, sfH);
            gr.DrawString(iH.ToString(), this.MediumBoldFont, Brushes.Black, rectM, sfM);
        }
        else
            gr.DrawString(iH.ToString(), this.RegularFont, Brushes.Black, r, CenteredFormat);

    }

    /// <summary>
    /// r is a Rectangle struct passed by value, so the Offset calls move only this local copy down
    /// one slot at a time. The caller's rectangle is not changed.
    /// </summary>
    protected void DrawEntryRow(Graphics gr, ScheduleEntry2 t, Rectangle r)
    {
        // In TESTOWA mode, slot 0 holds the weight if it is nonzero. Slot 1 holds the duration
        // unless it is zero or the kind is WYLOT.
        if (SettingsStore.GetMode() == ActivityMode.TESTOWA)
        {
            if (t.Weight != 0)
                gr.DrawString(t.Weight.ToString(), this.RegularFont, Brushes.Black, r, this.CenteredFormat);

            r.Offset(0, this.RowSizes[3]);
            if (t.Duration.TotalMinutes != 0 && t.Detail.GetKind() != AbsenceKind.WYLOT)
                this.DrawDuration(gr, t.Duration, r);

        }
        else if( SettingsStore.GetMode() == ActivityMode.PRODUKCYJNA)
        {
            // In PRODUKCYJNA mode, slots 0 and 1 hold the start and the end. The tick counts of
            // Start and End() are read as TimeSpans, so DrawDuration shows their hour and minute
            // parts.
            if (t.Duration.Ticks > 0 && t.Detail.GetKind() != AbsenceKind.WYLOT )
            {
                TimeSpan ts = new TimeSpan(t.Start.Ticks);
                this.DrawDuration(gr, ts, r);
                r.Offset(0, this.RowSizes[3]);
                ts = new TimeSpan(t.End().Ticks);
                this.DrawDuration(gr, ts, r);
            }
            else
                r.Offset(0, this.RowSizes[3]);
        }

        // If neither mode matches, only this offset runs, so the code lands in slot 1.
        r.Offset(0, this.RowSizes[3]);
        gr.DrawString(t.Detail.GetCode(), this.SmallDetailFont, Brushes.Black, r, this.CenteredFormat);
    }

    /// <summary>
    /// Lays out the same three slots as the PRODUKCYJNA branch of DrawEntryRow, whatever the
    /// current mode is.
    /// </summary>
    protected void DrawEntrySummaryRow(Graphics gr, ScheduleEntry2 t, Rectangle r)
    {
        if (t.Duration.Ticks > 0 && t.Detail.GetKind() != AbsenceKind.WYLOT)
        {
            TimeSpan ts = new TimeSpan(t.Start.Ticks);
            this.DrawDuration(gr, ts, r);
            r.Offset(0, this.RowSizes[3]);
            ts = new TimeSpan(t.End().Ticks);
            this.DrawDuration(gr, ts, r);
        }
        else
            r.Offset(0, this.RowSizes[3]);

        r.Offset(0, this.RowSizes[3]);
        gr.DrawString(t.Detail.GetCode(), this.SmallDetailFont, Brushes.Black, r, this.CenteredFormat);
    }

    /// <summary>
    /// Draws only the start and end slots, with no code line. WYLOT entries and entries with no
    /// positive duration are left blank.
    /// </summary>
    protected void DrawTimedEntry(Graphics gr, ScheduleEntry2 t, Rectangle r)
    {
        if (t.Duration.Ticks > 0  && t.Detail.GetKind() != AbsenceKind.WYLOT)
        {
            TimeSpan ts = new TimeSpan(t.Start.Ticks);
            this.DrawDuration(gr, ts, r);
            r.Offset(0, this.RowSizes[3]);
            ts = new TimeSpan(t.End().Ticks);
            this.DrawDuration(gr, ts, r);
        }
        else
            r.Offset(0, this.RowSizes[3]);
    }
}
