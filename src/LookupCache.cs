using System.Collections.Generic;

/// <summary>
/// The table of configuration node names that MainForm4 builds once and shares.
/// </summary>
internal static class LookupCache
{
    public static Dictionary<string, int> ConfigKeys;
}
