/// <summary>
/// One cell of a month's work card (KARTA_PRACY): its row, day, value and remark.
/// </summary>
internal sealed class DayEntry
{
    public readonly short RowId;

    /// <summary>The day; 0 holds the row's default.</summary>
    public readonly short Day;

    /// <summary>The value.</summary>
    public readonly string Value;

    /// <summary>The remark.</summary>
    public readonly string Remark;

    public DayEntry(short rowId, short day, string value, string remark)
    {
        RowId = rowId;
        Day = day;
        Value = value;
        Remark = remark;
    }
}
