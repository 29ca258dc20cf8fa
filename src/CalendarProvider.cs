using System;
using Grafik;
using Grafik.DSGrafikTableAdapters;

/// <summary>
/// Reads the calendar years the database holds (the ROK table). The hour and leave calculations
/// start from its status: they query the database only when this read succeeded.
/// </summary>
internal sealed class CalendarProvider
{
    private readonly DSGrafik.ROKDataTable years = new DSGrafik.ROKDataTable();
    private readonly bool isLoaded;
    private readonly string errorMessage;

    public CalendarProvider()
    {
        try
        {
            using (DataAdapterHost adapter = new DataAdapterHost())
            {
                adapter.Connection = EmployeeDataAccess.GetConnection();
                adapter.Fill(years);
            }
            isLoaded = true;
        }
        catch (Exception e)
        {
            errorMessage = EmployeeDataAccess.FormatError("kalendarz", e);
        }
    }

    public bool IsLoaded()
    {
        return isLoaded;
    }

    public string GetErrorMessage()
    {
        return errorMessage;
    }

    /// <summary>
    /// The working calendar of a month: its days with their kinds by the week.
    /// </summary>
    public Calendar GetMonthCalendar(ushort year, byte month)
    {
        return Calendar.Create(year, month);
    }
}
