using System;
using System.Data;

/// <summary>
/// The month totals (STATYSTYKI) of one employee over a range of months: worked time and
/// overtime.
/// </summary>
internal sealed class ScheduleRecord : EmployeeLeaveBase
{
	private TimeSpan worked;
	private TimeSpan overtime;

	public ScheduleRecord(string employeeCode, short yearFrom, byte monthFrom, short yearTo, byte monthTo)
	{
		if (!isLoaded)
			return;
		DataTable totals;
		if (isLoaded = EmployeeDataAccess.LoadMonthTotals(employeeCode, yearFrom, monthFrom, yearTo, monthTo, out totals, out errorMessage))
		{
			foreach (DataRow row in totals.Rows)
			{
				worked += Minutes(row[1]);
				overtime += Minutes(row[2]);
			}
		}
	}

	internal static TimeSpan Minutes(object value)
	{
		return Convert.IsDBNull(value) ? TimeSpan.Zero : TimeSpan.FromMinutes(Convert.ToInt32(value));
	}

	/// <summary>
	/// The worked time of the range.
	/// </summary>
	public TimeSpan GetBreakDuration()
	{
		return worked;
	}

	/// <summary>
	/// The overtime of the range.
	/// </summary>
	public TimeSpan GetDuration()
	{
		return overtime;
	}
}
