using System;

/// <summary>
/// One roster month as PdfReportWriter prints it: a header (name, number, year, month, notes)
/// and 20 rows, each with its per-day cells (empty ones to start with), a row total and, for
/// some rows, a label.
/// Nothing in the program fills one yet.
/// </summary>
internal sealed class ReportData2
{
    private string name;
    private int number;
    private int year;
    private int month;
    private string notes;

    public TimeEntryList Days1, Days2, Days3, Days4, Days5, Days6, Days7, Days8, Days9, Days10;
    public TimeEntryList Days11, Days12, Days13, Days14, Days15, Days16, Days17, Days18, Days19, Days20;
    public Shift2 Total1, Total2, Total3, Total4, Total5, Total6, Total7, Total8, Total9, Total10;
    public Shift2 Total11, Total12, Total13, Total14, Total15, Total16, Total17, Total18, Total19, Total20;
    public Shift2 Label6, Label7, Label17, Label18, Label19, Label20;

    public ReportData2(string name, int number, int year, int month, string notes)
    {
        this.name = name;
        this.number = number;
        this.year = year;
        this.month = month;
        this.notes = notes;
        TimeEntryList[] rows = new TimeEntryList[20];
        for (int i = 0; i < rows.Length; i++)
            rows[i] = new TimeEntryList(GetDaysInMonth());
        Days1 = rows[0]; Days2 = rows[1]; Days3 = rows[2]; Days4 = rows[3]; Days5 = rows[4];
        Days6 = rows[5]; Days7 = rows[6]; Days8 = rows[7]; Days9 = rows[8]; Days10 = rows[9];
        Days11 = rows[10]; Days12 = rows[11]; Days13 = rows[12]; Days14 = rows[13]; Days15 = rows[14];
        Days16 = rows[15]; Days17 = rows[16]; Days18 = rows[17]; Days19 = rows[18]; Days20 = rows[19];
    }

    public string GetName()
    {
        return name;
    }

    public int GetNumber()
    {
        return number;
    }

    public int GetYear()
    {
        return year;
    }

    public int GetMonth()
    {
        return month;
    }

    public string GetNotes()
    {
        return notes;
    }

    public int GetDaysInMonth()
    {
        return DateTime.DaysInMonth(year, month);
    }
}
