/*
 * Groups the KARTA_PRACY rows of a month's schedule into lists of DayEntry indexed by ROW_ID, so a
 * lookup scans only one row's entries. An entry with day 0 holds the row's default value. Lookups
 * return string.Empty when a row has no entries or the day is not found. Only row 21 keeps its
 * UWAGI remark; entries of every other row store null.
 */
using System;
using System.Collections.Generic;
using static Grafik.DSGrafik;

sealed class ScheduleDayCache
{
    #region Zmienne

    private ushort scheduleYear;
    private byte scheduleMonth;
    private List<DayEntry>[] entriesByRow;
    #endregion

    public ScheduleDayCache(ushort year, byte month, ScheduleRows rows)
    {
        this.scheduleYear = year;
        this.scheduleMonth = month;

        // Each list is sized to the number of days in the month plus two, for example 31 + 2 = 33.
        int capacity = DateTime.DaysInMonth(year, month) + 2;

        // The 22 fixed slots cover ROW_ID 0 to 21; any other id throws IndexOutOfRangeException
        // here and in the lookups.
        this.entriesByRow = new List<DayEntry>[22];

        foreach (KARTA_PRACYRow r in rows)
        {
            short rowId = r.ROW_ID;

            if (this.entriesByRow[rowId] == null)
            {
                this.entriesByRow[rowId] = new List<DayEntry>(capacity);
            }

            string remark = rowId == 21 ? r.UWAGI : null;
            this.entriesByRow[rowId].Add(new DayEntry(r.ROW_ID, r.DZIEN, r.VALUE, remark));
        }
    }

    public string GetDefaultValue(short row)
    {
        List<DayEntry> entries = entriesByRow[row];

        if (entries == null)
        {
            return string.Empty;
        }
        else
        {
            // When the same day appears more than once, the first entry added wins.
            for (int i = 0; i < entries.Count; ++i)
            {
                if (entries[i].Day == 0)
                {
                    return entries[i].Value;
                }
            }

            return string.Empty;
        }
    }

    public string GetValue(short row, int day)
    {
        List<DayEntry> entries = entriesByRow[row];

        if (entries == null)
        {
            return string.Empty;
        }
        else
        {
            for (int i = 0; i < entries.Count; ++i)
            {
                if (entries[i].Day == day)
                {
                    return entries[i].Value;
                }
            }

            return string.Empty;
        }
    }

    /// <summary>
    /// For rows other than 21, a matching entry returns null rather than string.Empty, because the
    /// remark was stored as null.
    /// </summary>
    public string GetRemark(short row, int day)
    {
        List<DayEntry> entries = entriesByRow[row];

        if (entries == null)
        {
            return string.Empty;
        }
        else
        {
            for (int i = 0; i < entries.Count; ++i)
            {
                if (entries[i].Day == day)
                {
                    return entries[i].Remark;
                }
            }

            return string.Empty;
        }
    }
}
