/// <summary>
/// One schedule page of a month: whose it is, and the year and month.
/// </summary>
internal sealed class CalendarPage
{
    private readonly string name;
    private readonly short year;
    private readonly byte month;

    public CalendarPage(string name, short year, byte month)
    {
        this.name = name;
        this.year = year;
        this.month = month;
    }

    public string GetName()
    {
        return name;
    }

    /// <summary>
    /// The key the page's schedule is loaded by: its name.
    /// </summary>
    public string GetKey()
    {
        return name;
    }

    public ushort GetYear()
    {
        return (ushort)year;
    }

    public byte GetMonth()
    {
        return month;
    }
}
