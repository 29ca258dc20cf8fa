using System.Drawing;

/// <summary>
/// A day cell that continues an entry of the previous cell.
/// </summary>
internal sealed class ScheduleLink : ScheduleEntry3
{
    public ScheduleLink(object value, Font font, Size size, Point location, bool editable, Brush background, int row, int day, int block, string tip)
        : base(value, font, size, location, editable, background, row, day, block, tip)
    {
    }
}
