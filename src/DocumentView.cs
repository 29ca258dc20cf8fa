using System;
using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// The scrollable view that hosts one schedule sheet, with a current cell that the navigation
/// keys move and the view keeps in sight.
/// </summary>
internal class DocumentView : Panel
{
    private ScheduleControl content;

    private int row;

    private int day = 1;

    public DocumentView()
    {
        AutoScroll = true;
    }

    public void SetContent(ScheduleControl value)
    {
        if (content != null)
            Controls.Remove(content);
        content = value;
        row = 0;
        day = 1;
        if (content != null)
        {
            content.Location = new Point(0, 0);
            Controls.Add(content);
        }
    }

    public ScheduleControl GetContent()
    {
        return content;
    }

    /// <summary>
    /// Shows the tip of the cell under the mouse, as the sheet's tooltip.
    /// </summary>
    public void HandleMouseMove(MouseEventArgs e)
    {
        if (content == null)
            return;
        GridCell cell = content.GetCellAt(e.Location);
        string tip = cell == null ? null : cell.GetTip();
        content.SetCellTip(tip);
    }

    public void MoveToFirstCell()
    {
        MoveTo(0, 1);
    }

    public void MoveToRowStart()
    {
        MoveTo(row, 1);
    }

    public void MoveToLastCell()
    {
        if (content != null)
            MoveTo(content.GetEmployeeCount() - 1, content.GetSchedule().GetDayCount());
    }

    public void MoveToRowEnd()
    {
        if (content != null)
            MoveTo(row, content.GetSchedule().GetDayCount());
    }

    public void MoveRight()
    {
        MoveTo(row, day + 1);
    }

    public void MoveLeft()
    {
        MoveTo(row, day - 1);
    }

    public void MoveDown()
    {
        MoveTo(row + 1, day);
    }

    public void MoveUp()
    {
        MoveTo(row - 1, day);
    }

    public int GetVerticalScrollBarWidth()
    {
        return SystemInformation.VerticalScrollBarWidth;
    }

    public int GetScrollBarWidth()
    {
        return GetVerticalScrollBarWidth();
    }

    public Size GetViewportSize()
    {
        return ClientSize;
    }

    /// <summary>
    /// Scrolls the view by the given pixels; a positive value scrolls down (right).
    /// </summary>
    public void ScrollVertically(int delta)
    {
        AutoScrollPosition = new Point(-AutoScrollPosition.X, -AutoScrollPosition.Y + delta);
    }

    public void ScrollHorizontally(int delta)
    {
        AutoScrollPosition = new Point(-AutoScrollPosition.X + delta, -AutoScrollPosition.Y);
    }

    /// <summary>
    /// Moves the current cell within the sheet and scrolls it into sight.
    /// </summary>
    private void MoveTo(int newRow, int newDay)
    {
        if (content == null || content.GetEmployeeCount() == 0)
            return;
        row = Math.Max(0, Math.Min(newRow, content.GetEmployeeCount() - 1));
        day = Math.Max(1, Math.Min(newDay, content.GetSchedule().GetDayCount()));
        Rectangle bounds = content.GetCell(row, day).GetBounds();
        Point scroll = new Point(-AutoScrollPosition.X, -AutoScrollPosition.Y);
        if (bounds.Left < scroll.X || bounds.Right > scroll.X + ClientSize.Width)
            scroll.X = Math.Max(0, bounds.Left - ClientSize.Width / 2);
        if (bounds.Top < scroll.Y || bounds.Bottom > scroll.Y + ClientSize.Height)
            scroll.Y = Math.Max(0, bounds.Top - ClientSize.Height / 2);
        AutoScrollPosition = scroll;
    }
}
