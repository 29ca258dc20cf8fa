/// <summary>
/// The generator a schedule runs on itself: the journal holds each employee's last entry of the
/// previous month once ScheduleGenerator has carried them over.
/// </summary>
internal sealed class RosterScheduleGenerator : ScheduleGenerator
{
    public RosterScheduleGenerator(ScheduleControl[] others, ScheduleControl schedule)
        : base(others, schedule)
    {
    }

    protected override bool OnGenerated()
    {
        return true;
    }
}
