/// <summary>
/// The program hides its UI, SQL and XML-tag strings behind numbers. Their text is not part of
/// this source and is not decoded here: every lookup returns a placeholder made from the number
/// alone ("S" followed by the number), which is valid as a file name and as an XML name.
/// Get, GetString and esp are the same lookup under the three names the callers use.
/// </summary>
internal static class StringResources
{
    public static string Get(int id)
    {
        return "S" + id.ToString(System.Globalization.CultureInfo.InvariantCulture);
    }

    public static string GetString(int id)
    {
        return Get(id);
    }

    public static string esp(int id)
    {
        return Get(id);
    }
}
