/*
 * Turns page bitmaps built by a subclass into printed or previewed output. The constructor stores
 * the document and sets portrait orientation. A subclass then sets cellsPerRow and calls
 * CalculatePageCount, which sizes pageCount and calls BuildPages to fill pages. Preview and print
 * both check the printer, name the document, narrow firstPage and pageCount to the chosen range
 * and warn about paper other than A4 portrait before starting. The print event handlers then walk
 * currentPage from firstPage through pageCount, drawing one bitmap per page.
 */
using System;
using Grafik;
using System.Drawing;
using System.Drawing.Printing;
using System.Text;
using System.Windows.Forms;

internal abstract class PrintingBase : ComponentBase
{
    protected ScheduleControl document;

    protected Bitmap[] pages;

    /// <summary>
    /// Number of pages built; after ApplyPrintRange it is the 1-based number of the last page to
    /// print.
    /// </summary>
    protected int pageCount;

    /// <summary>
    /// 1-based number of the next page to print, reset from firstPage at the start of each run.
    /// </summary>
    private int currentPage;

    private int firstPage;

    /// <summary>
    /// Colour mode the bitmaps were drawn for, as set by BuildPages.
    /// </summary>
    protected bool isColor;

    protected int cellsPerRow;

    protected abstract void BuildPages();

    public PrintingBase(ScheduleControl control)
    {
        document = control;

        SetPortrait();
    }

    /// <summary>
    /// With showDialog the user picks the printer and range first, and cancelling does nothing;
    /// otherwise the current printer settings are used as they stand. An invalid printer only shows
    /// a message, and the A4 portrait warning does not stop the preview.
    /// </summary>
    public void ShowPrintPreview(bool showDialog)
    {
        if (showDialog)
        {
            if (PrintDialog2.PrinterSettings.IsValid)
            {
                if (PrintDialog2.ShowDialog() == DialogResult.OK)
                {
                    PrintDocument2.DocumentName = BuildDocumentName();

                    ApplyPrintRange();

                    PreviewDialog.Icon = UiResources.IconResource03();

                    if (!IsA4Portrait())
                    {
                        MessageBoxHelper.Show(StringResources.esp(563547185), StringResources.esp(563547474), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    }

                    PreviewDialog.ShowDialog();
                }
            }
            else
            {
                MessageBoxHelper.Show(StringResources.esp(563545114), StringResources.esp(563547474), MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }
        else
        {
            if (PrintDialog2.PrinterSettings.IsValid)
            {
                PrintDocument2.DocumentName = BuildDocumentName();

                ApplyPrintRange();

                PreviewDialog.Icon = UiResources.IconResource03();

                if (!IsA4Portrait())
                {
                    MessageBoxHelper.Show(StringResources.esp(563547185), StringResources.esp(563547474), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }

                PreviewDialog.ShowDialog();
            }
            else
            {
                MessageBoxHelper.Show(StringResources.esp(563545114), StringResources.esp(563547474), MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }
    }

    /// <summary>
    /// Same steps as the preview with a dialog, but sends the pages straight to the printer.
    /// </summary>
    public void PrintWithDialog()
    {
        if (PrintDialog2.PrinterSettings.IsValid)
        {
            if (PrintDialog2.ShowDialog() == DialogResult.OK)
            {
                PrintDocument2.DocumentName = BuildDocumentName();

                ApplyPrintRange();

                if (!IsA4Portrait())
                {
                    MessageBoxHelper.Show(StringResources.esp(563547185), StringResources.esp(563547474), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }

                PrintDocument2.Print();
            }
        }
        else
        {
            MessageBoxHelper.Show(StringResources.esp(563545114), StringResources.esp(563547474), MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
    }

    protected override void HandleBeginPrint(object sender, PrintEventArgs e)
    {
        // Resetting here makes each preview or print run start at the first page of the chosen
        // range.
        currentPage = firstPage;
    }

    protected override void HandleQueryPageSettings(object sender, QueryPageSettingsEventArgs e)
    {
    }

    protected override void HandlePrintPage(object sender, PrintPageEventArgs e)
    {
        // If the page settings' colour mode differs from the one the bitmaps were drawn in, all
        // pages are rebuilt before drawing.
        if (isColor != e.PageSettings.Color)
        {
            BuildPages();
        }

        if ((pages.Length > 0) && (currentPage <= pages.Length))
        {
            Graphics graphics = e.Graphics;

            // The bitmap size below is in inches (pixels over dpi) and the clip bounds are in
            // display units; where they are empty, as on Mono's printer, the page's bounds are
            // used. Scale keeps the aspect ratio: 2480 x 3508 px at 100 dpi is 24.8 x 35.08 in,
            // and bounds of 827 x 1169 give min(33.35, 33.32) = 33.32.
            if (graphics.PageUnit != GraphicsUnit.Display)
            {
                graphics.PageUnit = GraphicsUnit.Display;
            }

            Bitmap page = pages[currentPage - 1];
            RectangleF bounds = graphics.VisibleClipBounds.IsEmpty ? e.PageBounds : graphics.VisibleClipBounds;
            SizeF size = new SizeF(page.Width / page.HorizontalResolution, page.Height / page.VerticalResolution);
            float scale = Math.Min(bounds.Width / size.Width, bounds.Height / size.Height);
            size.Width *= scale;
            size.Height *= scale;

            float offsetX = (bounds.Width - size.Width) / 2.0f;
            float offsetY = (bounds.Height - size.Height) / 2.0f;

            graphics.DrawImage(page, bounds.X + offsetX, bounds.Y + offsetY, size.Width, size.Height);

            // pageCount acts as the last page: with a range of 2 to 3, the run draws page 2 with
            // more pages pending, then draws page 3 and stops.
            e.HasMorePages = currentPage < pageCount;

            currentPage++;
        }
    }

    protected override void HandleEndPrint(object sender, PrintEventArgs e)
    {
    }

    protected void CalculatePageCount()
    {
        int count = document.GetRosterCount();

        if (count > 0)
        {
            // Pages are the roster count divided by cellsPerRow, rounded up; with no rosters,
            // pageCount is raised from its starting 0 on the first call to one page of empty
            // slots.
            pageCount = count / cellsPerRow;

            if ((count % cellsPerRow) != 0)
            {
                pageCount++;
            }
        }
        else
        {
            pageCount++;
        }

        BuildPages();
    }

    private string BuildDocumentName()
    {
        StringBuilder name = new StringBuilder(128);

        name.Append(StringResources.esp(563547435));
        name.Append(this.document.GetName());
        name.Append(StringResources.esp(563570096));
        name.Append(this.document.GetScheduleName().ToLower());
        name.Append(' ');
        name.Append(this.document.GetYear());
        name.Append(StringResources.esp(563556449));

        return name.ToString();
    }

    private void ApplyPrintRange()
    {
        // Selection and any other range values leave the previous firstPage and pageCount; both
        // are then clamped to 1 through the number of built pages, so a range of 2 to 9 on 3 pages
        // becomes 2 to 3.
        switch (PrintDialog2.PrinterSettings.PrintRange)
        {
        case PrintRange.SomePages:
            firstPage = PrintDialog2.PrinterSettings.FromPage;
            pageCount = PrintDialog2.PrinterSettings.ToPage;
            break;

        case PrintRange.CurrentPage:
            firstPage = 1;
            pageCount = 1;
            break;

        case PrintRange.AllPages:
            firstPage = 1;
            pageCount = pages.Length;
            break;
        }

        if (firstPage < 1)
        {
            firstPage = 1;
        }

        if (firstPage > pages.Length)
        {
            firstPage = pages.Length;
        }

        if (pageCount < 1)
        {
            pageCount = 1;
        }

        if (pageCount > pages.Length)
        {
            pageCount = pages.Length;
        }
    }

    /// <summary>
    /// True only for A4 paper in portrait orientation.
    /// </summary>
    private bool IsA4Portrait()
    {
        return !((PrintDocument2.DefaultPageSettings.PaperSize.Kind != PaperKind.A4) || PrintDocument2.DefaultPageSettings.Landscape);
    }

    private void SetPortrait()
    {
        PrintDialog2.Document.DefaultPageSettings.Landscape = false;
    }
}
