/// <summary>
/// A record ordered by its sort key fsy (SortKeyComparer).
/// </summary>
internal sealed class EntryRecord
{
    public int fsy;
}
