using System;
using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// The sheet of a schedule document: per employee a name cell, a cell with the planned time, and
/// the blocks of day cells that the sheet kinds (CalendarGrid, ScheduleGrid) lay out in
/// BuildHeaderRows and fill in FillEntryCells.
/// </summary>
internal partial class ScheduleControl
{
    /// <summary>The cells by employee row and column.</summary>
    protected CellTable cells = new CellTable();

    /// <summary>The place of the next cell (left, top).</summary>
    protected int cellLeft;
    protected int cellTop;

    /// <summary>Fonts: names, totals, block labels, day cells, trailing cells.</summary>
    protected Font[] fonts = new Font[]
    {
        new Font("Calibri", 9F, FontStyle.Bold),
        new Font("Calibri", 8F),
        new Font("Calibri", 8F, FontStyle.Bold),
        new Font("Calibri", 7F),
        new Font("Calibri", 7F, FontStyle.Italic)
    };

    /// <summary>The size of a day cell.</summary>
    protected Size dayCellSize = new Size(34, 16);

    /// <summary>The background of block labels, and of the trailing cell of a block.</summary>
    protected Brush labelBrush = Brushes.LightSteelBlue;
    protected Brush trailingBrush = Brushes.Gainsboro;

    private static readonly StringFormat cellFormat = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center };

    private const int SheetMargin = 4;

    private const int NameWidth = 150;

    protected GridCell CreateCell(object value, Font font, Size size, Point location, bool editable, Brush background)
    {
        return CreateCell(value, font, size, location, editable, background, 0, string.Empty);
    }

    protected GridCell CreateCell(object value, Font font, Size size, Point location, bool editable, Brush background, int span, string tip)
    {
        return new GridCell(value, font, Widen(size, font, value, span), location, editable, background, tip);
    }

    protected GridCell CreateCell(object value, Font font, Size size, Point location, bool editable, Brush background, int span, int row, int day, int block)
    {
        return CreateCell(value, font, size, location, editable, background, span, row, day, block, string.Empty);
    }

    protected GridCell CreateCell(object value, Font font, Size size, Point location, bool editable, Brush background, int span, int row, int day, int block, string tip)
    {
        return new ScheduleEntry3(value, font, size, location, editable, background, row, day, block, tip);
    }

    /// <summary>
    /// The entry of the employee row on the day, or null.
    /// </summary>
    protected ScheduleEntry2 FindEntry(int row, byte day)
    {
        if (roster == null || row < 0 || row >= roster.GetCount() || day < 1 || day > schedule.GetDayCount())
            return null;
        return roster.GetEntry(row, day);
    }

    /// <summary>
    /// Writes each employee's planned time into the row's total cell.
    /// </summary>
    protected void WritePlannedTimes()
    {
        for (int row = 0; row < GetEmployeeCount(); row++)
            cells.GetCell(row, 1).SetText(TimeFormatter.Format(GetPlannedTime(row)));
    }

    /// <summary>
    /// Lays the whole sheet out again from the roster.
    /// </summary>
    public void BuildSheet()
    {
        cells = new CellTable();
        cellTop = SheetMargin;
        int width = 0;
        for (int row = 0; roster != null && row < roster.GetCount(); row++)
        {
            int column = 0;
            int top = cellTop;
            cellLeft = SheetMargin;
            cells.SetCell(row, column++, new GridCell(roster.GetName(row), fonts[0], new Size(NameWidth, dayCellSize.Height), new Point(cellLeft, top), false, null, null));
            cells.SetCell(row, column++, new GridCell(null, fonts[1], new Size(NameWidth, dayCellSize.Height), new Point(cellLeft, top + dayCellSize.Height + 1), false, null, null));
            cellLeft += NameWidth + 2;
            BuildHeaderRows((byte)row, ref column);
            foreach (GridCell cell in cells.GetCells())
                width = Math.Max(width, cell.GetBounds().Right);
            for (byte day = 1; day <= schedule.GetDayCount(); day++)
                FillEntryCells(row, day);
            cellTop += SheetMargin;
        }
        WritePlannedTimes();
        Size = new Size(Math.Max(width + SheetMargin, 200), Math.Max(cellTop, 200));
        Invalidate();
    }

    public GridCell GetRowCell(int row)
    {
        return cells.GetCell(row, 0);
    }

    public GridCell GetCell(int row, int day)
    {
        return cells.GetCell(row, 2 + day);
    }

    /// <summary>
    /// The first and last day cells of a range of days of the row.
    /// </summary>
    public GridCell[] GetRangeCells(int row, int fromDay, int toDay)
    {
        return new GridCell[] { GetCell(row, fromDay), GetCell(row, toDay) };
    }

    public GridCell GetCellAt(Point point)
    {
        return cells.Find(point);
    }

    /// <summary>The day cells the leave window highlights.</summary>
    private System.Collections.Generic.List<GridCell> highlighted = new System.Collections.Generic.List<GridCell>();

    private LeaveKindHandler leaveKindChosen;
    private SheetCommandHandler clearRequested;
    private SheetCommandHandler clearRangeRequested;
    private SheetCommandHandler deleteRequested;

    public void AddLeaveKindChosen(LeaveKindHandler handler)
    {
        leaveKindChosen += handler;
    }

    public void AddClearRequested(SheetCommandHandler handler)
    {
        clearRequested += handler;
    }

    public void AddClearRangeRequested(SheetCommandHandler handler)
    {
        clearRangeRequested += handler;
    }

    public void AddDeleteRequested(SheetCommandHandler handler)
    {
        deleteRequested += handler;
    }

    /// <summary>
    /// Marks the range of days of the employee row, and the chosen day (0 for none) more strongly.
    /// The on-call kind does not change the marks.
    /// </summary>
    public void HighlightSelection(int row, int firstDay, int lastDay, int day, ViewMode kind)
    {
        ClearHighlight();
        for (int d = Math.Max(firstDay, 1); d <= Math.Min(lastDay, schedule.GetDayCount()); d++)
            Highlight(GetCell(row, d), Brushes.LightYellow);
        if (day >= 1 && day <= schedule.GetDayCount())
            Highlight(GetCell(row, day), Brushes.Khaki);
        Invalidate();
    }

    public void ClearHighlight()
    {
        foreach (GridCell cell in highlighted)
            cell.SetBackground(null);
        highlighted.Clear();
        Invalidate();
    }

    private void Highlight(GridCell cell, Brush brush)
    {
        cell.SetBackground(brush);
        highlighted.Add(cell);
    }

    /// <summary>
    /// A click on a day cell selects it: the cell is the sender of the Select change.
    /// </summary>
    protected override void OnMouseClick(MouseEventArgs e)
    {
        base.OnMouseClick(e);
        GridCell cell = GetCellAt(e.Location);
        if (cell is ScheduleEntry3)
            RaiseChanged(cell, new ChangeArgs(ChangeKind.Select));
    }

    public void SetCellTip(string tip)
    {
        if (ToolTip.GetToolTip(this) != (tip ?? string.Empty))
            ToolTip.SetToolTip(this, tip);
    }

    public void AddKeyDown(KeyEventHandler handler)
    {
        KeyDown += handler;
    }

    public void AddKeyUp(KeyEventHandler handler)
    {
        KeyUp += handler;
    }

    public CalendarData GetCalendarData()
    {
        return calendarData;
    }

    protected override void OnPaint(PaintEventArgs e)
    {
        Brush background = new SolidBrush(BackColor);
        foreach (GridCell cell in cells.GetCells())
        {
            if (e.ClipRectangle.IntersectsWith(cell.GetBounds()))
                cell.Paint(e.Graphics, background, cellFormat);
        }
        background.Dispose();
        base.OnPaint(e);
    }

    /// <summary>
    /// A label cell as wide as its text, and at least a day cell wide.
    /// </summary>
    private static Size Widen(Size size, Font font, object value, int span)
    {
        string text = value as string;
        if (string.IsNullOrEmpty(text))
            return size;
        int width = TextRenderer.MeasureText(text, font).Width + 4;
        return new Size(Math.Max(size.Width, width), size.Height);
    }
}
