using System;
using System.Collections.Generic;
using System.Threading;

/// <summary>
/// Collects, off the UI thread, the absence and duty entries of the chosen schedules as (day,
/// employee) rows in twelve groups: sick leave, medical checks, training, care leave, departures,
/// absences, on-call duties, paid duties, leave, other long leave, days off for a Saturday or
/// Sunday, and entries still to be clarified. Plain work and empty days are not listed.
/// </summary>
internal sealed class DetailWorker
{
    private const int GroupCount = 12;

    private ScheduleControl[] schedules;
    private ScheduleControl schedule;
    private CancellationToken token;
    private List<CalendarEntry>[] groups;

    public DetailWorker(ScheduleControl[] schedules, ScheduleControl schedule, CancellationToken token)
    {
        this.schedules = schedules;
        this.schedule = schedule;
        this.token = token;
        groups = new List<CalendarEntry>[GroupCount];
        for (int i = 0; i < GroupCount; i++)
        {
            groups[i] = new List<CalendarEntry>();
        }
    }

    /// <summary>
    /// Reads every chosen schedule (the given one when the list is empty); stops early once the
    /// token is cancelled.
    /// </summary>
    public void Extract()
    {
        List<ScheduleControl> sources = new List<ScheduleControl>();
        if (schedules != null)
        {
            sources.AddRange(schedules);
        }
        if (sources.Count == 0 && schedule != null)
        {
            sources.Add(schedule);
        }
        foreach (ScheduleControl source in sources)
        {
            for (int row = 0; row < source.GetEmployeeCount(); row++)
            {
                if (token.IsCancellationRequested)
                {
                    return;
                }
                string name = source.GetEmployeeName(row);
                foreach (ScheduleEntry2 entry in source.GetDayShifts(row))
                {
                    int group = GetGroup(entry.Detail.GetKind());
                    if (group >= 0)
                    {
                        DateTime date = new DateTime(source.GetCalendarYear(), source.GetCalendarMonth(), entry.Priority);
                        groups[group].Add(new CalendarEntry(date, name));
                    }
                }
            }
        }
    }

    /// <summary>
    /// The group of an entry kind, or -1 for kinds that are not listed.
    /// </summary>
    private static int GetGroup(AbsenceKind kind)
    {
        switch (kind)
        {
            case AbsenceKind.CHOROBOWE:
                return 0;
            case AbsenceKind.BADANIA:
                return 1;
            case AbsenceKind.SZKOLENIE:
                return 2;
            case AbsenceKind.CareLeave:
                return 3;
            case AbsenceKind.WYLOT:
                return 4;
            case AbsenceKind.NIEOBECNOŚĆ:
            case AbsenceKind.NIEOBECNOŚĆ_USPRAWIEDLIWIONA:
                return 5;
            case AbsenceKind.OnCall:
                return 6;
            case AbsenceKind.DYZUR_PLATNY:
                return 7;
            case AbsenceKind.URLOP:
            case AbsenceKind.DOD_URLOP:
            case AbsenceKind.URLOP_NA_ŻĄDANIE:
            case AbsenceKind.URLOP_OKOLICZNOŚCIOWY:
                return 8;
            case AbsenceKind.URLOP_WYCHOWAWCZY:
            case AbsenceKind.URLOP_MACIERZYŃSKI:
            case AbsenceKind.URLOP_BEZPŁATNY:
                return 9;
            case AbsenceKind.WOLNE_ZA_SOBOTE:
            case AbsenceKind.WOLNE_ZA_NIEDZIELE:
                return 10;
            case AbsenceKind.ZAPYTAJNIK:
                return 11;
            default:
                return -1;
        }
    }

    public CalendarEntry[] GetEntries1() { return groups[0].ToArray(); }
    public CalendarEntry[] GetEntries2() { return groups[1].ToArray(); }
    public CalendarEntry[] GetEntries3() { return groups[2].ToArray(); }
    public CalendarEntry[] GetEntries4() { return groups[3].ToArray(); }
    public CalendarEntry[] GetEntries5() { return groups[4].ToArray(); }
    public CalendarEntry[] GetEntries6() { return groups[5].ToArray(); }
    public CalendarEntry[] GetEntries7() { return groups[6].ToArray(); }
    public CalendarEntry[] GetEntries8() { return groups[7].ToArray(); }
    public CalendarEntry[] GetEntries9() { return groups[8].ToArray(); }
    public CalendarEntry[] GetEntries10() { return groups[9].ToArray(); }
    public CalendarEntry[] GetEntries11() { return groups[10].ToArray(); }
    public CalendarEntry[] GetEntries12() { return groups[11].ToArray(); }
}
