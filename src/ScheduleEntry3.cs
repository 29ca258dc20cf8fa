using System.Drawing;

/// <summary>
/// A day cell of a schedule sheet: it carries the employee row, the day and the line of the row.
/// </summary>
internal class ScheduleEntry3 : GridCell
{
    public ScheduleEntry3(object value, Font font, Size size, Point location, bool editable, Brush background, int row, int day, int block, string tip)
        : base(value, font, size, location, editable, background, row, day, block, tip)
    {
    }

    /// <summary>
    /// The line of the employee's rows the cell stands in; lines after the third hold paid duties.
    /// </summary>
    public int GetShiftType()
    {
        return GetBlock();
    }
}
