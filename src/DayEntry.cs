/// <summary>
/// One cell of a month's work card (KARTA_PRACY): its row, day, value and remark.
/// </summary>
internal sealed class DayEntry
{
    public readonly short ceb;

    /// <summary>The day; 0 holds the row's default.</summary>
    public readonly short cec;

    /// <summary>The value.</summary>
    public readonly string ced;

    /// <summary>The remark.</summary>
    public readonly string cee;

    public DayEntry(short rowId, short day, string value, string remark)
    {
        ceb = rowId;
        cec = day;
        ced = value;
        cee = remark;
    }
}
