using System;
using System.Collections.Generic;

/// <summary>
/// The figures of the date-range report panel, gathered from the open schedules of one name whose
/// month lies between the months of the start and end dates (both counted): work time by month,
/// by employee and by shift norm, night/Saturday/Sunday/holiday time, and days and time of each
/// absence or duty kind.
/// </summary>
internal sealed class ReportData
{
    /// <summary>
    /// The absence and duty kinds in the order of the report's tariff rows 0 to 17.
    /// </summary>
    private static readonly AbsenceKind[] TariffKinds = new AbsenceKind[]
    {
        AbsenceKind.CHOROBOWE, AbsenceKind.BADANIA, AbsenceKind.SZKOLENIE, AbsenceKind.CareLeave,
        AbsenceKind.WYLOT, AbsenceKind.NIEOBECNOŚĆ, AbsenceKind.NIEOBECNOŚĆ_USPRAWIEDLIWIONA,
        AbsenceKind.URLOP, AbsenceKind.DOD_URLOP, AbsenceKind.URLOP_NA_ŻĄDANIE,
        AbsenceKind.URLOP_OKOLICZNOŚCIOWY, AbsenceKind.URLOP_WYCHOWAWCZY, AbsenceKind.URLOP_MACIERZYŃSKI,
        AbsenceKind.URLOP_BEZPŁATNY, AbsenceKind.WOLNE_ZA_SOBOTE, AbsenceKind.WOLNE_ZA_NIEDZIELE,
        AbsenceKind.OnCall, AbsenceKind.DYZUR_PLATNY
    };

    private string errorMessage;
    private List<ScheduleEntry2> entries = new List<ScheduleEntry2>();
    private TimeSpan totalTime;
    private TimeSpan totalAmount;
    private List<TimeSpan> groupTotals = new List<TimeSpan>();
    private List<TimeSpan> groupAmounts = new List<TimeSpan>();
    private TimeSpan nightTime;
    private TimeSpan saturdayTime;
    private TimeSpan sundayTime;
    private TimeSpan holidayTime;
    private List<string> firstNames = new List<string>();
    private Dictionary<string, Score> firstGroup = new Dictionary<string, Score>();
    private List<string> secondNames = new List<string>();
    private Dictionary<string, Score> checkedGroup = new Dictionary<string, Score>();
    private Dictionary<string, Score> issuedGroup = new Dictionary<string, Score>();
    /// <summary>
    /// Both arrays are sized and indexed by TariffKinds, so index i is tariff row i; the 18 getters
    /// below assume exactly 18 kinds.
    /// </summary>
    private decimal[] tariffDays = new decimal[TariffKinds.Length];
    private TimeSpan[] tariffTimes = new TimeSpan[TariffKinds.Length];

    public ReportData(ScheduleControl[] sources, string title, DateTime start, DateTime end)
    {
        // Both ends drop to the first of their month, so only year and month count: a start on the
        // 15th of March and an end on the 10th of May take March, April and May.
        DateTime first = new DateTime(start.Year, start.Month, 1);
        DateTime last = new DateTime(end.Year, end.Month, 1);
        List<ScheduleControl> documents = new List<ScheduleControl>();
        if (sources != null)
        {
            foreach (ScheduleControl source in sources)
            {
                DateTime month = new DateTime(source.GetCalendarYear(), source.GetCalendarMonth(), 1);
                // A null or empty title takes schedules of every name.
                if ((string.IsNullOrEmpty(title) || source.GetName() == title) && month >= first && month <= last)
                {
                    documents.Add(source);
                }
            }
        }
        // With nothing matched, every figure stays zero and IsValid is false.
        if (documents.Count == 0)
        {
            errorMessage = "Brak otwartych grafików \"" + title + "\" w okresie " + first.ToString("MM.yyyy") + " - " + last.ToString("MM.yyyy") + ".";
            return;
        }
        // Sorting by month start keeps groupTotals and groupAmounts in month order whatever order
        // the sources came in.
        documents.Sort(delegate (ScheduleControl a, ScheduleControl b) { return a.GetSchedule().GetMonthStart().CompareTo(b.GetSchedule().GetMonthStart()); });
        foreach (ScheduleControl document in documents)
        {
            Add(document);
        }
    }

    private void Add(ScheduleControl document)
    {
        TimeSpan monthWork = TimeSpan.Zero;
        for (int row = 0; row < document.GetEmployeeCount(); row++)
        {
            string name = document.GetEmployeeName(row);
            foreach (ScheduleEntry2 entry in document.GetDayShifts(row))
            {
                entries.Add(entry);
                // Every entry counts here, absences and duties included, before any of them is
                // skipped.
                totalAmount += entry.Duration;
                AbsenceKind kind = entry.Detail.GetKind();
                // IndexOf gives -1 for a kind that has no tariff row.
                int tariff = Array.IndexOf(TariffKinds, kind);
                if (tariff >= 0)
                {
                    // Each absence or duty entry counts as one day, whatever its duration.
                    tariffDays[tariff]++;
                    tariffTimes[tariff] += entry.Duration;
                    // Absence and duty entries stay out of work time, the special-time figures and
                    // both groups.
                    continue;
                }
                // A kind that is neither a tariff kind nor NULL or None2 is left out of work
                // figures, but stays in the entries and the total amount.
                if (kind != AbsenceKind.NULL && kind != AbsenceKind.None2)
                {
                    continue;
                }
                // Priority is the day of the month and Start the time of day; a Priority outside
                // the month's days throws.
                DateTime begin = new DateTime(document.GetCalendarYear(), document.GetCalendarMonth(), entry.Priority).Add(entry.Start);
                monthWork += entry.Duration;
                nightTime += document.GetNightTime(begin, entry.Duration);
                saturdayTime += document.GetSaturdayTime(begin, entry.Duration);
                sundayTime += document.GetSundayTime(begin, entry.Duration);
                holidayTime += document.GetHolidayTime(begin, entry.Duration);
                AddTo(firstNames, firstGroup, name, 1, entry.Duration);
                // Shifts with Weight 0 count for the employee but not under any norm.
                if (entry.Weight != 0)
                {
                    AddTo(secondNames, checkedGroup, entry.Weight.ToString(), 1, entry.Duration);
                }
            }
        }
        CalendarData plan = document.GetCalendarData();
        for (int day = 1; day <= document.GetSchedule().GetDayCount(); day++)
        {
            foreach (TimeSlot slot in plan.GetDaySlots(day))
            {
                // Each slot adds Level to the count and Count times Level minutes: Count 480 and
                // Level 2 add 2 places and 960 minutes (16 h).
                AddTo(secondNames, issuedGroup, slot.Code.ToString(), slot.Level, new TimeSpan(0, slot.Count * slot.Level, 0));
            }
        }
        totalTime += monthWork;
        groupTotals.Add(monthWork);
        groupAmounts.Add(document.GetTotalTime());
    }

    /// <summary>
    /// names keeps first-seen order and no duplicates; secondNames is shared by the checked and
    /// issued groups, so a code planned, asked for, or both appears once.
    /// </summary>
    private static void AddTo(List<string> names, Dictionary<string, Score> group, string name, int count, TimeSpan time)
    {
        if (!names.Contains(name))
        {
            names.Add(name);
        }
        Score score;
        if (group.TryGetValue(name, out score))
        {
            // The stored Score is replaced with a new one holding the sums.
            group[name] = new Score(score.GetCount() + count, score.GetTime() + time);
        }
        else
        {
            group[name] = new Score(count, time);
        }
    }

    /// <summary>
    /// A name not in the group gives a zero count and zero time rather than throwing.
    /// </summary>
    private static Score Find(Dictionary<string, Score> group, string name)
    {
        Score score;
        return group.TryGetValue(name, out score) ? score : new Score(0, TimeSpan.Zero);
    }

    public bool IsValid()
    {
        return errorMessage == null;
    }

    public string GetErrorMessage()
    {
        return errorMessage;
    }

    /// <summary>
    /// Every entry of the chosen schedules, work and absence alike.
    /// </summary>
    public Array GetEntries()
    {
        // A copy; changing it does not change the report.
        return entries.ToArray();
    }

    /// <summary>
    /// The time of the work shifts.
    /// </summary>
    public TimeSpan GetTotalTime()
    {
        return totalTime;
    }

    /// <summary>
    /// The time of all entries, absences and duties included.
    /// </summary>
    public TimeSpan GetTotalAmount()
    {
        return totalAmount;
    }

    /// <summary>
    /// The work time of each month, in month order.
    /// </summary>
    public TimeSpan[] GetGroupTotals()
    {
        return groupTotals.ToArray();
    }

    /// <summary>
    /// The staff time each month's plan asks for, in month order.
    /// </summary>
    public TimeSpan[] GetGroupAmounts()
    {
        return groupAmounts.ToArray();
    }

    public TimeSpan GetCityZoneAmount()
    {
        return nightTime;
    }

    public TimeSpan GetCityHotelAmount()
    {
        return saturdayTime;
    }

    public TimeSpan GetIdsZoneAmount()
    {
        return sundayTime;
    }

    public TimeSpan GetIdsHotelAmount()
    {
        return holidayTime;
    }

    /// <summary>
    /// The employees with work shifts, in the order first met.
    /// </summary>
    public string[] GetFirstGroupNames()
    {
        return firstNames.ToArray();
    }

    public int GetFirstGroupCount(string name)
    {
        return Find(firstGroup, name).GetCount();
    }

    public TimeSpan GetFirstGroupTime(string name)
    {
        return Find(firstGroup, name).GetTime();
    }

    /// <summary>
    /// The shift norm codes, planned or asked for by the plan.
    /// </summary>
    public string[] GetSecondGroupNames()
    {
        return secondNames.ToArray();
    }

    /// <summary>
    /// Shifts planned on the norm.
    /// </summary>
    public short GetCheckedCount(string name)
    {
        // The count is narrowed to short; above 32767 it wraps unless the code runs checked.
        return (short)Find(checkedGroup, name).GetCount();
    }

    /// <summary>
    /// Places the plan asks for on the norm (head-count on each day, summed).
    /// </summary>
    public short GetIssuedCount(string name)
    {
        return (short)Find(issuedGroup, name).GetCount();
    }

    public TimeSpan GetCheckedTime(string name)
    {
        return Find(checkedGroup, name).GetTime();
    }

    public TimeSpan GetIssuedTime(string name)
    {
        return Find(issuedGroup, name).GetTime();
    }

    /// <summary>
    /// Row i is the kind at TariffKinds[i]; reordering that array changes what each getter returns.
    /// </summary>
    public decimal GetTariffAmount0() { return tariffDays[0]; }
    public decimal GetTariffAmount1() { return tariffDays[1]; }
    public decimal GetTariffAmount2() { return tariffDays[2]; }
    public decimal GetTariffAmount3() { return tariffDays[3]; }
    public decimal GetTariffAmount4() { return tariffDays[4]; }
    public decimal GetTariffAmount5() { return tariffDays[5]; }
    public decimal GetTariffAmount6() { return tariffDays[6]; }
    public decimal GetTariffAmount7() { return tariffDays[7]; }
    public decimal GetTariffAmount8() { return tariffDays[8]; }
    public decimal GetTariffAmount9() { return tariffDays[9]; }
    public decimal GetTariffAmount10() { return tariffDays[10]; }
    public decimal GetTariffAmount11() { return tariffDays[11]; }
    public decimal GetTariffAmount12() { return tariffDays[12]; }
    public decimal GetTariffAmount13() { return tariffDays[13]; }
    public decimal GetTariffAmount14() { return tariffDays[14]; }
    public decimal GetTariffAmount15() { return tariffDays[15]; }
    public decimal GetTariffAmount16() { return tariffDays[16]; }
    public decimal GetTariffAmount17() { return tariffDays[17]; }

    public TimeSpan GetTariffTime0() { return tariffTimes[0]; }
    public TimeSpan GetTariffTime1() { return tariffTimes[1]; }
    public TimeSpan GetTariffTime2() { return tariffTimes[2]; }
    public TimeSpan GetTariffTime3() { return tariffTimes[3]; }
    public TimeSpan GetTariffTime4() { return tariffTimes[4]; }
    public TimeSpan GetTariffTime5() { return tariffTimes[5]; }
    public TimeSpan GetTariffTime6() { return tariffTimes[6]; }
    public TimeSpan GetTariffTime7() { return tariffTimes[7]; }
    public TimeSpan GetTariffTime8() { return tariffTimes[8]; }
    public TimeSpan GetTariffTime9() { return tariffTimes[9]; }
    public TimeSpan GetTariffTime10() { return tariffTimes[10]; }
    public TimeSpan GetTariffTime11() { return tariffTimes[11]; }
    public TimeSpan GetTariffTime12() { return tariffTimes[12]; }
    public TimeSpan GetTariffTime13() { return tariffTimes[13]; }
    public TimeSpan GetTariffTime14() { return tariffTimes[14]; }
    public TimeSpan GetTariffTime15() { return tariffTimes[15]; }
    public TimeSpan GetTariffTime16() { return tariffTimes[16]; }
    public TimeSpan GetTariffTime17() { return tariffTimes[17]; }
}
