using System;
using System.Drawing;

/// <summary>
/// One cell of a schedule sheet: where it stands, its size and font, its text and, for a day cell,
/// the employee row, the day and the block (line) of the row it belongs to.
/// </summary>
internal class GridCell
{
    private string text;

    private Font font;

    private Size size;

    private Point location;

    private bool editable;

    private Brush background;

    private int row = -1;

    private int day;

    private int block;

    private string tip;

    public GridCell(object value, Font font, Size size, Point location, bool editable, Brush background, string tip)
    {
        this.text = FormatValue(value);
        this.font = font;
        this.size = size;
        this.location = location;
        this.editable = editable;
        this.background = background;
        this.tip = tip;
    }

    public GridCell(object value, Font font, Size size, Point location, bool editable, Brush background, int row, int day, int block, string tip)
        : this(value, font, size, location, editable, background, tip)
    {
        this.row = row;
        this.day = day;
        this.block = block;
    }

    public Point GetLocation()
    {
        return location;
    }

    public int GetWidth()
    {
        return size.Width;
    }

    public int GetHeight()
    {
        return size.Height;
    }

    public int GetRow()
    {
        return row;
    }

    public int GetDay()
    {
        return day;
    }

    public int GetBlock()
    {
        return block;
    }

    public bool IsEditable()
    {
        return editable;
    }

    public string GetText()
    {
        return text;
    }

    public string GetTip()
    {
        return tip;
    }

    public Rectangle GetBounds()
    {
        return new Rectangle(location, size);
    }

    /// <summary>
    /// Sets the cell's background.
    /// </summary>
    public void SetBackground(Brush value)
    {
        background = value;
    }

    /// <summary>
    /// Sets the cell's text.
    /// </summary>
    public void SetText(string value)
    {
        text = value ?? string.Empty;
    }

    public void Paint(Graphics graphics, Brush defaultBackground, StringFormat format)
    {
        Rectangle bounds = GetBounds();
        graphics.FillRectangle(background ?? defaultBackground, bounds);
        graphics.DrawRectangle(Pens.Gray, bounds);
        graphics.DrawString(text, font, Brushes.Black, bounds, format);
    }

    /// <summary>
    /// A time span is shown as a time of day; a negative one stands for an empty time cell.
    /// </summary>
    private static string FormatValue(object value)
    {
        if (value is TimeSpan)
            return ((TimeSpan)value).Ticks < 0 ? string.Empty : new DateTime(((TimeSpan)value).Ticks).ToShortTimeString();
        return value == null ? string.Empty : value.ToString();
    }
}

/// <summary>
/// The cells of a schedule sheet by employee row and column.
/// </summary>
internal sealed class CellTable
{
    private System.Collections.Generic.Dictionary<long, GridCell> cells = new System.Collections.Generic.Dictionary<long, GridCell>();

    public GridCell GetCell(int row, int column)
    {
        GridCell cell;
        cells.TryGetValue(Key(row, column), out cell);
        return cell ?? Empty;
    }

    public void SetCell(int row, int column, GridCell cell)
    {
        cells[Key(row, column)] = cell;
    }

    public System.Collections.Generic.IEnumerable<GridCell> GetCells()
    {
        return cells.Values;
    }

    public GridCell Find(Point point)
    {
        foreach (GridCell cell in cells.Values)
        {
            if (cell.GetBounds().Contains(point))
                return cell;
        }
        return null;
    }

    /// <summary>
    /// Stands for a cell that is not on the sheet: writing to it changes nothing shown.
    /// </summary>
    private static readonly GridCell Empty = new GridCell(null, SystemFonts.DefaultFont, Size.Empty, Point.Empty, false, null, null);

    private static long Key(int row, int column)
    {
        return ((long)row << 32) | (uint)column;
    }
}
