using System;
using System.Collections.Generic;

/// <summary>
/// The work-time journal: per row (employee) the last entry carried over, as start, length, kind
/// and shift number. Rows set are kept pending until Flush writes them all at once.
/// </summary>
internal sealed class AttendanceJournal
{
    private sealed class Row
    {
        public DateTime Start;
        public TimeSpan Duration;
        public AbsenceKind Kind;
        public int Weight;
    }

    private Dictionary<int, Row> rows;

    private Dictionary<int, Row> pending = new Dictionary<int, Row>();

    public AttendanceJournal(int rowCount)
    {
        rows = new Dictionary<int, Row>(Math.Max(rowCount, 0));
    }

    public void SetEntry(int row, DateTime start, TimeSpan duration, AbsenceKind kind, int weight)
    {
        pending[row] = new Row { Start = start, Duration = duration, Kind = kind, Weight = weight };
    }

    public void Flush()
    {
        foreach (KeyValuePair<int, Row> row in pending)
            rows[row.Key] = row.Value;
        pending.Clear();
    }

    /// <summary>
    /// The rows of the shift number whose entry is still running at the given time.
    /// </summary>
    public int[] FindEntries(DateTime date, int code)
    {
        List<int> found = new List<int>();
        foreach (KeyValuePair<int, Row> row in rows)
        {
            if (row.Value.Weight == code && row.Value.Start <= date && date < row.Value.Start + row.Value.Duration)
                found.Add(row.Key);
        }
        found.Sort();
        return found.ToArray();
    }
}
