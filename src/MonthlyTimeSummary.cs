using System;
using System.Windows.Forms;

class MonthlyTimeSummary : TimeSheetBase
{
    private TimeSpan weightedTotal;
    private TimeSpan leaveTotal;
    private TimeSpan otherTotal;

    /// <summary>
    /// Every day of the given month is read once, adding work, leave and other entries to the
    /// totals, which start at zero.
    /// </summary>
    public MonthlyTimeSummary(ScheduleControl[] controls, String caption, String details, UInt16 year, Byte month)
        : base(controls, caption, details, year, month)
    {
        Int32 daysInMonth = DateTime.DaysInMonth(year, month);
        Endpoint[] entries;
        for (Int32 day = 1; day <= daysInMonth; day++)
        {
            entries = GetWorkEntries((Byte)day);
            AddEntries(entries);
            entries = GetLeaveEntries((Byte)day);
            AddEntries(entries);
            entries = GetOtherEntries((Byte)day);
            AddEntries(entries);
        }
    }

    /// <summary>
    /// A null entry is ignored; otherwise it is registered with SummaryService before it is added
    /// to the totals.
    /// </summary>
    public void AddEntry(Endpoint entry)
    {
        if (entry != null)
        {
            SummaryService.Register(entry);
            Accumulate(entry);
        }
    }

    public TimeSpan GetWeightedTotal()
    {
        return this.weightedTotal;
    }

    public TimeSpan GetLeaveTotal()
    {
        return this.leaveTotal;
    }

    public TimeSpan GetOtherTotal()
    {
        return this.otherTotal;
    }

    /// <summary>
    /// Recomputes from the entry lists instead of the running totals, summing only work and leave
    /// entries whose IsCounted() holds; other entries never count.
    /// </summary>
    public TimeSpan ComputeMonthTotal()
    {
        TimeSpan total = new TimeSpan();
        Int32 daysInMonth = CalendarHelper.GetDaysInMonth();
        for (Byte day = 1; day <= daysInMonth; day++)
        {
            Endpoint[] entries = GetWorkEntries(day);
            if (entries != null && entries.Length > 0)
            {
                for (int count = entries.Length, index = 0; index < count; index++)
                {
                    Endpoint entry = entries[index];
                    if (entry.IsCounted())
                        total = total.Add(entry.Duration);
                }
            }
            entries = GetLeaveEntries(day);
            if (entries != null && entries.Length > 0)
            {
                for (int count = entries.Length, index = 0; index < count; index++)
                {
                    Endpoint entry = entries[index];
                    if (entry.IsCounted())
                        total = total.Add(entry.Duration);
                }
            }
        }
        return total;
    }

    private void AddEntries(Endpoint[] entries)
    {
        if (entries != null && entries.Length > 0)
        {
            foreach (Endpoint entry in entries)
                Accumulate(entry);
        }
    }

    /// <summary>
    /// Entries with zero or negative duration, and kinds not listed below, add nothing to any
    /// total.
    /// </summary>
    private void Accumulate(Endpoint entry)
    {
        if (entry != null)
        {
            if (entry.Duration.TotalHours > 0d)
            {
                switch (entry.Detail.GetKind())
                {
                    // These kinds are matched but contribute to no total.
                    case AbsenceKind.NIEOBECNOŚĆ:
                    case AbsenceKind.WYLOT:
                        break;
                    case AbsenceKind.URLOP:
                    case AbsenceKind.CHOROBOWE:
                    case AbsenceKind.DOD_URLOP:
                    case AbsenceKind.BADANIA:
                    case AbsenceKind.CareLeave:
                    case AbsenceKind.SZKOLENIE:
                    case AbsenceKind.ZAPYTAJNIK:
                    case AbsenceKind.None2:
                    case AbsenceKind.NIEOBECNOŚĆ_USPRAWIEDLIWIONA:
                    case AbsenceKind.URLOP_NA_ŻĄDANIE:
                    case AbsenceKind.URLOP_WYCHOWAWCZY:
                    case AbsenceKind.URLOP_MACIERZYŃSKI:
                    case AbsenceKind.URLOP_BEZPŁATNY:
                    case AbsenceKind.URLOP_OKOLICZNOŚCIOWY:
                    case AbsenceKind.DYZUR_PLATNY:
                        // Leave kinds feed two totals, the raw duration here and the rate-scaled
                        // duration below, so they differ whenever the rate is not one.
                        this.leaveTotal += entry.Duration;
                        this.weightedTotal += CalendarHelper.ApplyRate(entry.GetRate(), entry.Duration);
                        break;
                    // OnCall time goes only to otherTotal, never to the leave or weighted totals.
                    case AbsenceKind.OnCall:
                        this.otherTotal += entry.Duration;
                        break;
                }
            }
        }
    }
}
