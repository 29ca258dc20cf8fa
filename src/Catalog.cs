using System;

/// <summary>
/// The schedule whose neighbours are being looked at (the owner) and the other open schedules,
/// under the key of the owner: each of the owner's employees is one report.
/// </summary>
internal static class Catalog
{
    private static readonly object sync = new object();

    private static string currentKey;

    private static ScheduleControl currentOwner;

    private static ScheduleControl[] currentOthers;

    public static void Register(ScheduleControl owner, ScheduleControl[] others)
    {
        lock (sync)
        {
            currentOwner = owner;
            currentOthers = others;
            currentKey = owner.GetName();
        }
    }

    public static string GetCurrentKey()
    {
        return currentKey;
    }

    /// <summary>
    /// The number of reports under the key: the owner's employees.
    /// </summary>
    public static int pocetReportov(this string key)
    {
        return key == currentKey && currentOwner != null ? currentOwner.GetEmployeeCount() : 0;
    }

    /// <summary>
    /// The name of report i: the owner's employee i.
    /// </summary>
    public static string zistiNazovEXE_SUBORU_Prikazového_Riadka(int i)
    {
        return currentOwner.GetEmployeeName(i);
    }

    public static ScheduleControl GetOwner(string key)
    {
        return key == currentKey ? currentOwner : null;
    }

    public static ScheduleControl[] GetOthers(string key)
    {
        return key == currentKey ? currentOthers : new ScheduleControl[0];
    }
}
