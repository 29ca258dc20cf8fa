using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Text;

/// <summary>
/// Prints a year view on the default printer: as a table of values (one line per row), or as the
/// grid the window shows.
/// </summary>
internal sealed class PrintController
{
    private readonly DocumentView2 view;

    public PrintController(DocumentView2 view)
    {
        this.view = view;
    }

    /// <summary>
    /// One line per row: its number, the twelve month times and the total.
    /// </summary>
    public void PrintTables(string title, bool landscape)
    {
        StringBuilder text = new StringBuilder();
        text.AppendLine(title + " " + view.GetName() + " " + view.GetYear());
        int[,] minutes = view.GetMinutes();
        for (int row = 0; row < minutes.GetLength(0); row++)
        {
            int total = 0;
            text.Append((row + 1).ToString().PadLeft(3));
            for (int month = 0; month < 12; month++)
            {
                total += minutes[row, month];
                text.Append(TimeFormatter.FormatDuration(new TimeSpan(0, minutes[row, month], 0)).PadLeft(8));
            }
            text.AppendLine(TimeFormatter.FormatTotal(new TimeSpan(0, total, 0)).PadLeft(10));
        }
        Print(landscape, delegate (PrintPageEventArgs e)
        {
            using (Font font = new Font(FontFamily.GenericMonospace, 8f))
                e.Graphics.DrawString(text.ToString(), font, Brushes.Black, e.MarginBounds);
        });
    }

    /// <summary>
    /// The grid as shown, scaled down to the page when it is wider.
    /// </summary>
    public void PrintGrid(string title)
    {
        using (Bitmap image = new Bitmap(view.GetGridWidth(), view.GetGridHeight()))
        {
            view.DrawToBitmap(image, new Rectangle(0, 0, image.Width, image.Height));
            Print(true, delegate (PrintPageEventArgs e)
            {
                e.Graphics.DrawString(title, view.Font, Brushes.Black, e.MarginBounds.Location);
                float scale = Math.Min(1f, (float)e.MarginBounds.Width / image.Width);
                e.Graphics.DrawImage(image, e.MarginBounds.Left, e.MarginBounds.Top + view.Font.Height, image.Width * scale, image.Height * scale);
            });
        }
    }

    private static void Print(bool landscape, Action<PrintPageEventArgs> page)
    {
        using (PrintDocument document = new PrintDocument())
        {
            document.DefaultPageSettings.Landscape = landscape;
            document.PrintPage += delegate (object sender, PrintPageEventArgs e) { page(e); };
            document.Print();
        }
    }
}
