using System;
using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// The year view of a roster: thirteen numbered rows by the twelve months, each cell a time in
/// minutes, with the row totals in a last column.
/// </summary>
internal sealed class DocumentView2 : UserControl
{
    public const int RowCount = 13;

    private const int NumberWidth = 30;
    private const int MonthWidth = 60;
    private const int RowHeight = 22;

    private readonly string name;
    private readonly int year;
    private readonly int[,] minutes = new int[RowCount, 12];

    public DocumentView2(string name, int year)
    {
        this.name = name;
        this.year = year;
        DoubleBuffered = true;
    }

    public string GetName()
    {
        return name;
    }

    public int GetYear()
    {
        return year;
    }

    /// <summary>
    /// The minutes by [row, month - 1].
    /// </summary>
    public int[,] GetMinutes()
    {
        return minutes;
    }

    /// <summary>
    /// Number column, twelve months and the total.
    /// </summary>
    public int GetGridWidth()
    {
        return NumberWidth + 13 * MonthWidth + 1;
    }

    /// <summary>
    /// Title and header rows, then the thirteen rows.
    /// </summary>
    public int GetGridHeight()
    {
        return (RowCount + 2) * RowHeight + 1;
    }

    protected override void OnPaint(PaintEventArgs e)
    {
        base.OnPaint(e);
        TextRenderer.DrawText(e.Graphics, name + " " + year, Font, new Rectangle(0, 0, GetGridWidth(), RowHeight), ForeColor, TextFormatFlags.Left | TextFormatFlags.VerticalCenter);
        for (int month = 0; month <= 12; month++)
            DrawCell(e.Graphics, 0, month, month < 12 ? MonthNames.Names[month] : string.Empty);
        for (int row = 0; row < RowCount; row++)
        {
            Rectangle number = new Rectangle(0, (row + 2) * RowHeight, NumberWidth, RowHeight);
            e.Graphics.DrawRectangle(Pens.Gray, number);
            TextRenderer.DrawText(e.Graphics, (row + 1).ToString(), Font, number, ForeColor);
            int total = 0;
            for (int month = 0; month < 12; month++)
            {
                total += minutes[row, month];
                DrawCell(e.Graphics, row + 1, month, TimeFormatter.FormatDuration(new TimeSpan(0, minutes[row, month], 0)));
            }
            DrawCell(e.Graphics, row + 1, 12, TimeFormatter.FormatTotal(new TimeSpan(0, total, 0)));
        }
    }

    private void DrawCell(Graphics graphics, int row, int column, string text)
    {
        Rectangle bounds = new Rectangle(NumberWidth + column * MonthWidth, (row + 1) * RowHeight, MonthWidth, RowHeight);
        graphics.DrawRectangle(Pens.Gray, bounds);
        TextRenderer.DrawText(graphics, text, Font, bounds, ForeColor);
    }
}
