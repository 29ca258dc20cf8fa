/// <summary>
/// The display mode of a CalendarControl.
/// </summary>
public enum CalendarView
{
    Month
}
