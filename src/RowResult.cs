/// <summary>
/// One employee's results in the summary pages' parallel pass: the leave balance and the time
/// sheet.
/// </summary>
internal sealed class RowResult
{
	public AttendanceSummary2 Summary;
	public TimeSheetWorker TimeSheet;
}
