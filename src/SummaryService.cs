using System.Collections.Generic;

/// <summary>
/// The entries added to month summaries by hand, in the order they came.
/// </summary>
internal static class SummaryService
{
    private static readonly List<Endpoint> entries = new List<Endpoint>();

    public static void Register(Endpoint entry)
    {
        lock (entries)
        {
            entries.Add(entry);
        }
    }

    public static Endpoint[] GetEntries()
    {
        lock (entries)
        {
            return entries.ToArray();
        }
    }
}
