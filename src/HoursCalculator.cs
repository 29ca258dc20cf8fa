using System;
using System.Collections.Generic;
using System.Data;
using Grafik;

/// <summary>
/// Planned (GRAFIK) against logged (HOURS_NEW) time of one employee over a range of months: time,
/// days, night time (22:00-6:00) and Sunday time, plus absence and leave from the logged kinds.
/// </summary>
internal sealed class HoursCalculator : WorkHoursCalculator
{
	private readonly string employeeCode;
	private readonly short yearFrom;
	private readonly byte monthFrom;
	private readonly short yearTo;
	private readonly byte monthTo;
	private ProgressCallback progressCallback;
	private int recordCount;
	private TimeSpan normWorkTime, normNightTime, normHolidayTime;
	private TimeSpan workedTime, workedNightTime, workedHolidayTime;
	private int normWorkDays, workedDays;
	private readonly List<string> positions = new List<string>();
	private readonly List<string> symbols = new List<string>();

	public HoursCalculator(string employeeCode, short yearFrom, byte monthFrom, short yearTo, byte monthTo)
		: base(employeeCode, yearFrom, monthFrom, yearTo, monthTo)
	{
		this.employeeCode = employeeCode;
		this.yearFrom = yearFrom;
		this.monthFrom = monthFrom;
		this.yearTo = yearTo;
		this.monthTo = monthTo;
	}

	public void SetProgressCallback(ProgressCallback callback)
	{
		progressCallback = callback;
	}

	/// <summary>
	/// A logged day's night and Sunday time use the planned shift start of that day; a day without
	/// a planned shift counts as day time.
	/// </summary>
	public void Calculate()
	{
		if (!isLoaded)
			return;
		DSGrafik.EmployeeTable plan;
		if (!(isLoaded = EmployeeDataAccess.LoadEmployeeSchedule(employeeCode, yearFrom, monthFrom, yearTo, monthTo, out plan, out errorMessage)))
			return;
		Dictionary<DateTime, TimeSpan> starts = new Dictionary<DateTime, TimeSpan>();
		foreach (DSGrafik.GRAFIKRow row in plan.Rows)
		{
			if (row.IsNull("ILE_GODZ") || row.ILE_GODZ <= 0 || row.IsNull("POCZ_PRACY"))
				continue;
			DateTime day = new DateTime(row.ROK, row.MIESIAC, row.DZIEN);
			TimeSpan length = TimeSpan.FromMinutes(row.ILE_GODZ);
			if (!row.IsNull("STANOWISKO") && !positions.Contains(row.STANOWISKO))
				positions.Add(row.STANOWISKO);
			if (!row.IsNull("SYMBOL") && !symbols.Contains(row.SYMBOL))
				symbols.Add(row.SYMBOL);
			starts[day] = row.POCZ_PRACY;
			normWorkTime += length;
			normWorkDays++;
			normNightTime += NightPart(row.POCZ_PRACY, length);
			if (day.DayOfWeek == DayOfWeek.Sunday)
				normHolidayTime += length;
		}
		Report(1, 2);
		DSGrafik.HoursTable logged;
		if (!(isLoaded = EmployeeDataAccess.LoadHours(employeeCode, yearFrom, monthFrom, yearTo, monthTo, out logged, out errorMessage)))
			return;
		recordCount = logged.Rows.Count;
		HashSet<DateTime> days = new HashSet<DateTime>();
		foreach (DSGrafik.HOURS_NEWRow row in logged.Rows)
		{
			if (row.IsRODZAJ_PRACYNull() || row.IsILE_GODZNull() || (AbsenceKind)row.RODZAJ_PRACY != AbsenceKind.None2)
				continue;
			DateTime day = new DateTime(row.ROK, row.MIESIAC, row.DZIEN);
			TimeSpan length = TimeSpan.FromMinutes(row.ILE_GODZ);
			workedTime += length;
			days.Add(day);
			TimeSpan start;
			if (starts.TryGetValue(day, out start))
				workedNightTime += NightPart(start, length);
			if (day.DayOfWeek == DayOfWeek.Sunday)
				workedHolidayTime += length;
		}
		workedDays = days.Count;
		Report(2, 2);
	}

	private void Report(int step, int steps)
	{
		if (progressCallback != null)
			progressCallback(this, new RangeEventArgs(step, 40 / steps));
	}

	/// <summary>
	/// The part of a shift from start lasting length that falls between 22:00 and 6:00, over as
	/// many days as it spans.
	/// </summary>
	internal static TimeSpan NightPart(TimeSpan start, TimeSpan length)
	{
		TimeSpan night = TimeSpan.Zero;
		TimeSpan end = start + length;
		for (int day = -1; TimeSpan.FromDays(day) < end; day++)
		{
			TimeSpan from = TimeSpan.FromDays(day) + TimeSpan.FromHours(22);
			TimeSpan to = from + TimeSpan.FromHours(8);
			TimeSpan overlap = (end < to ? end : to) - (start > from ? start : from);
			if (overlap > TimeSpan.Zero)
				night += overlap;
		}
		return night;
	}

	/// <summary>
	/// The positions (rosters) of the planned shifts.
	/// </summary>
	public string[] GetEmployeeNames() { return positions.ToArray(); }

	/// <summary>
	/// The shift symbols of the planned shifts.
	/// </summary>
	public string[] GetTags() { return symbols.ToArray(); }

	public int GetRecordCount() { return recordCount; }
	public TimeSpan GetNormWorkTime() { return normWorkTime; }
	public int GetNormWorkDays() { return normWorkDays; }
	public TimeSpan GetNormNightTime() { return normNightTime; }
	public TimeSpan GetNormHolidayTime() { return normHolidayTime; }
	public TimeSpan GetWorkedTime() { return workedTime; }
	public int GetWorkedDays() { return workedDays; }
	public TimeSpan GetWorkedNightTime() { return workedNightTime; }
	public TimeSpan GetWorkedHolidayTime() { return workedHolidayTime; }

	public TimeSpan GetAbsenceTime()
	{
		return GetAbsence() + GetJustifiedAbsence();
	}

	public TimeSpan GetLeaveTime()
	{
		return GetVacation() + GetAdditionalVacation() + GetVacationOnRequest() + GetOccasionalLeave() + GetParentalLeave() + GetMaternityLeave() + GetUnpaidLeave();
	}
}
