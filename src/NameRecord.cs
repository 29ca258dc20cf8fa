/// <summary>
/// A month of a position's schedules: the year in Start, the month in Finish.
/// </summary>
internal sealed class NameRecord
{
    public readonly short Start;

    public readonly short Finish;

    public NameRecord(short start, short finish)
    {
        Start = start;
        Finish = finish;
    }
}
