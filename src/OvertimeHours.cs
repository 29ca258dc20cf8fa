using System;
using System.Data;

/// <summary>
/// The overtime (STATYSTYKI.NADGODZINY) of one employee over a year, for the overtime rows of the
/// report page.
/// </summary>
internal sealed class OvertimeHours : EmployeeLeaveBase
{
	private TimeSpan overtime;

	public OvertimeHours(string employeeCode, short year)
	{
		if (!isLoaded)
			return;
		DataTable totals;
		if (isLoaded = EmployeeDataAccess.LoadMonthTotals(employeeCode, year, 1, year, 12, out totals, out errorMessage))
		{
			foreach (DataRow row in totals.Rows)
				overtime += ScheduleRecord.Minutes(row[2]);
		}
	}

	public TimeSpan GetOverTime()
	{
		return overtime;
	}
}
