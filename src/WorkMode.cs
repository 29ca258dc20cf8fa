/// <summary>
/// What TimeSheetWorker covers: all employees or one, for a year, a month or a month range.
/// </summary>
internal enum WorkMode
{
	Default,
	Month,
	Year,
	MonthYear,
	DateRange,
	RangeYear
}
