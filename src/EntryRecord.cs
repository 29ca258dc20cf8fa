/// <summary>
/// A record ordered by its sort key SortKey (SortKeyComparer).
/// </summary>
internal sealed class EntryRecord
{
    public int SortKey;
}
