/// <summary>
/// A time interval within one day, from From to To.
/// </summary>
internal sealed class TimeWindow
{
    public readonly TimeOfDay From;
    public readonly TimeOfDay To;

    public TimeWindow(TimeOfDay from, TimeOfDay to)
    {
        From = from;
        To = to;
    }
}
