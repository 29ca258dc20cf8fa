/*
 * Builds a fixed list of twenty display strings when constructed and hands them out by zero-based
 * position. Each string joins a text from SettingsStore, the same piece from StringResources.esp
 * and one WeekdayNames value, so the constructor fixes which name sits at which index. GetEntry
 * checks the index before reading, and GetCount reports the list size.
 */
using System;

[global::System.Reflection.DefaultMember("Item")]
internal sealed class EntryTable
{
    /// <summary>
    /// Only the constructor assigns this array, so it always holds twenty elements.
    /// </summary>
    private string[] entries;

    public EntryTable()
    {
        // The size 20 must agree with the upper bound 19 in GetEntry; changing one without the
        // other breaks lookups or leaves slots unreachable.
        entries = new string[20];
        // The order of these assignments is the index mapping: for example, 0 gives the Vacation
        // entry, 9 the None entry and 19 the SundayOff entry.
        entries[0] = SettingsStore.GetText02() + StringResources.esp(563570096) + WeekdayNames.Vacation;
        entries[1] = SettingsStore.GetText03() + StringResources.esp(563570096) + WeekdayNames.SickLeave;
        entries[2] = SettingsStore.GetText04() + StringResources.esp(563570096) + WeekdayNames.ExtraVacation;
        entries[3] = SettingsStore.GetText05() + StringResources.esp(563570096) + WeekdayNames.MedicalCheck;
        entries[4] = SettingsStore.GetText06() + StringResources.esp(563570096) + WeekdayNames.CareLeave;
        entries[5] = SettingsStore.GetText07() + StringResources.esp(563570096) + WeekdayNames.Absence;
        entries[6] = SettingsStore.GetText08() + StringResources.esp(563570096) + WeekdayNames.Training;
        entries[7] = SettingsStore.GetText09() + StringResources.esp(563570096) + WeekdayNames.Departure;
        entries[8] = SettingsStore.GetText10() + StringResources.esp(563570096) + WeekdayNames.Query;
        entries[9] = SettingsStore.GetText11() + StringResources.esp(563570096) + WeekdayNames.None;
        entries[10] = SettingsStore.GetText12() + StringResources.esp(563570096) + WeekdayNames.ExcusedAbsence;
        entries[11] = SettingsStore.GetText13() + StringResources.esp(563570096) + WeekdayNames.OnDemandLeave;
        entries[12] = SettingsStore.GetText14() + StringResources.esp(563570096) + WeekdayNames.ParentalLeave;
        entries[13] = SettingsStore.GetText15() + StringResources.esp(563570096) + WeekdayNames.MaternityLeave;
        entries[14] = SettingsStore.GetText16() + StringResources.esp(563570096) + WeekdayNames.UnpaidLeave;
        entries[15] = SettingsStore.GetText17() + StringResources.esp(563570096) + WeekdayNames.SpecialLeave;
        entries[16] = SettingsStore.GetText18() + StringResources.esp(563570096) + WeekdayNames.OnCall;
        entries[17] = SettingsStore.GetText19() + StringResources.esp(563570096) + WeekdayNames.PaidOnCall;
        entries[18] = SettingsStore.GetText20() + StringResources.esp(563570096) + WeekdayNames.SaturdayOff;
        entries[19] = SettingsStore.GetText21() + StringResources.esp(563570096) + WeekdayNames.SundayOff;
    }

    public string GetEntry(int index)
    {
        // Rejects -1 or 20, for example, with IndexOutOfRangeException before the array is
        // touched.
        if (index < 0 || index > 19)
        {
            throw new IndexOutOfRangeException(StringResources.esp(563592208));
        }
        return entries[index];
    }
    public int GetCount()
    {
        // Always 20, so callers can loop from 0 to GetCount() - 1 without hitting the range check.
        return entries.Length;
    }
}
