using System;

/// <summary>
/// One employee's time totals of a month (STATYSTYKI): planned (paid), worked, overtime and night
/// time.
/// </summary>
internal sealed class AttendanceSummary
{
    private readonly TimeSpan paid;
    private readonly TimeSpan worked;
    private readonly TimeSpan extra;
    private readonly TimeSpan night;

    public AttendanceSummary(TimeSpan paid, TimeSpan worked, TimeSpan extra, TimeSpan night)
    {
        this.paid = paid;
        this.worked = worked;
        this.extra = extra;
        this.night = night;
    }

    public TimeSpan GetTotalPaid() { return paid; }
    public TimeSpan GetTotalWorked() { return worked; }
    public TimeSpan GetExtraWorked() { return extra; }
    public TimeSpan GetNightWorked() { return night; }
}
