using System;
using System.Collections.Generic;
using System.Threading;

internal sealed class ScheduleBuilder
{
    private ScheduleControl schedule;
    private CalendarData calendarData;
    private List<DateRange2> allIntervals;
    private List<DateRange2> freeIntervals;
    private List<DateRange2> matchedIntervals;
    private DateRange2 currentInterval;
    private CalendarProvider calendarProvider;
    private List<DateRange2> mergedIntervals;
    private CancellationToken token;

    /// <summary>
    /// Klasa przyjmuje obiekt z którego pobiera wszystkie dostępne w formacji etaty oraz przerwy na poszczególnych stanowiskach.
    /// Na podstawie tego grafu oblicza na nowo przerwy na podstawi pracy na poszczególnych stanowiskach
    /// </summary>
    /// <param name="scheduleControl">Obiekt grafiku</param>
    /// <param name="token">Token odczytu danych</param>
    public ScheduleBuilder(ScheduleControl scheduleControl, CancellationToken token)
    {
        calendarProvider = new CalendarProvider();

        schedule = scheduleControl;
        this.token = token;

        calendarData = scheduleControl.GetCalendarData();

        allIntervals = new List<DateRange2>(scheduleControl.GetRulesCount());
        freeIntervals = new List<DateRange2>(64);
        matchedIntervals = new List<DateRange2>(64);

        // All results are computed here. A cancelled token makes Build return early, and the
        // getters then return whatever was collected up to that point.
        Build();
    }

    /// <summary>
    /// Pobierz wszystkie czasy dostępne w formacji
    /// </summary>
    public DateRange2[] GetAllIntervals()
    {
        // Each getter returns a new array, so changes by the caller don't reach the lists.
        return allIntervals.ToArray();
    }

    /// <summary>
    /// Pobierz wszystkie dostępne część pracy pracowników takich że ich technologia różni się od przedziałów dostępności w formacji
    /// </summary>
    public DateRange2[] GetFreeIntervals()
    {
        return freeIntervals.ToArray();
    }

    /// <summary>
    /// Pobierz wszystkie czasy opóźnień pracowników w godzinach najpóźniej zaczynających przedziały dostępności
    /// </summary>
    public DateRange2[] GetMatchedIntervals()
    {
        return matchedIntervals.ToArray();
    }

    /// <summary>
    /// Pobierz procentowe średnie wykorzystanie stanowisk
    /// </summary>
    public UInt16 GetOverallUsagePercent()
    {
        TimeSpan busy;
        busy = default(TimeSpan);
        TimeSpan free;
        free = default(TimeSpan);
        Single percent;
        DateRange2[] intervals = GetAllIntervals();
        foreach (DateRange2 interval in intervals)
        {
            busy += interval.GetEnd() - interval.GetStart();
        }

        TimeSpan total = schedule.GetTotalTime();
        free = total - busy;
        // After Build, allIntervals holds the required time left uncovered, so this is the share
        // of total time that is not uncovered. 36 h uncovered out of 720 h gives 95. A zero total
        // gives NaN or infinity, not an exception.
        percent = (Single)(free.TotalHours / total.TotalHours * 100);

        // Near the edges the value is rounded away from them: 99.6 reports 99 and 0.3 reports 1,
        // so 100 and 0 come only from exact values.
        if (percent > 99)
        {
            return (UInt16)Math.Floor(percent);
        }

        if (percent < 1)
        {
            return (UInt16)Math.Ceiling(percent);
        }

        return (UInt16)Math.Round(percent);
    }

    /// <summary>
    /// Pobierz obciążenie czasowe pracowników wszytskich stanowisk pracujących
    /// </summary>
    public UInt16 GetFreeUsagePercent()
    {
        TimeSpan busy;
        busy = default(TimeSpan);

        DateRange2[] intervals = GetFreeIntervals();
        foreach (DateRange2 interval in intervals)
        {
            busy += interval.GetEnd() - interval.GetStart();
        }

        TimeSpan total = schedule.GetTotalTime();

        // Share of total time spent in overstaffed intervals, with the same edge rounding as
        // GetOverallUsagePercent.
        Single percent = (Single)(busy.TotalHours / total.TotalHours * 100);

        if (percent > 99)
        {
            return (UInt16)Math.Floor(percent);
        }

        if (percent < 1)
        {
            return (UInt16)Math.Ceiling(percent);
        }

        return (UInt16)Math.Round(percent);
    }

    /// <summary>
    /// Pobierz wielkość zasobu opóźnień
    /// </summary>
    public UInt16 GetMatchedUsagePercent()
    {
        TimeSpan busy;
        busy = default(TimeSpan);
        DateRange2[] intervals = GetMatchedIntervals();
        foreach (DateRange2 interval in intervals)
        {
            busy += interval.GetEnd() - interval.GetStart();
        }

        TimeSpan total = schedule.GetTotalTime();

        // Share of total time that shifts spend outside the calendar slots, with the same edge
        // rounding.
        Single percent = (Single)(busy.TotalHours / total.TotalHours * 100);
        if (percent > 99)
        {
            return (UInt16)Math.Floor(percent);
        }

        if (percent < 1)
        {
            return (UInt16)Math.Ceiling(percent);
        }

        return (UInt16)Math.Round(percent);
    }

    /// <summary>
    /// Jądro klasu główna metoda klasy
    /// </summary>
    private void Build()
    {
        DateTime start;
        DateTime end;

        Int32 year = schedule.GetYear();
        Int32 month = schedule.GetMonth();

        // The required intervals must exist before shifts are cut out of them below.
        BuildAvailableIntervals();

        for (Int32 row = 0; row < schedule.GetCalendarData().GetRowCount(); row++)
        {
            if (token.IsCancellationRequested)
            {
                return;
            }

            ScheduleEntry2[] entries;
            // For AugmentedDaySchedule the shifts of a row come from the calendar data, otherwise
            // from GetDayShifts.
            if (schedule is AugmentedDaySchedule)
            {
                entries = schedule.GetCalendarData().GetRowShifts(row);
            }
            else
            {
                entries = schedule.GetDayShifts(row);
            }
            for (Int32 index = 0; index < entries.Length; index++)
            {
                if (token.IsCancellationRequested)
                {
                    return;
                }

                if (entries[index] != null)
                {
                    //Zmiana możliwa do pracy i nie jest przerwą

                    ScheduleEntry2 entry = entries[index];
                    // Only regular and on-call entries with a duration count as worked time; other
                    // absence kinds are skipped.
                    if ((entry.Detail.GetKind() == AbsenceKind.None2 && entry.HasDuration())
                        || (entry.Detail.GetKind() == AbsenceKind.OnCall && entry.HasDuration()))
                    {
                        // entry.Priority serves as the day of the schedule month. A day that does
                        // not exist in that month makes the DateTime constructor throw.
                        start = new DateTime(year, month, (Int32)entry.Priority).Add(entry.Start);
                        end = start.Add(entry.Duration);

                        // Skips shifts whose duration is zero or negative.
                        if (start < end)
                        {
                            // The shift is cut out of the required intervals, so allIntervals ends
                            // up holding required time nobody covers. CollectMatches then takes
                            // the part of the shift that falls outside the calendar slots.
                            RemoveFromAll(new DateRange2(start, end));
                            CollectMatches(new DateRange2(start, end));
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Ewaluuj copy i odejmuj od siebie w celu porównania danych przed skostruowaniem dni i odjęciem dni od miesiąca i odwrotnie
    /// jeśli nie istnieje w danym miesiącu to odejmujemy ze wcześniejszego dnia
    /// </summary>
    private void BuildAvailableIntervals()
    {
        for (Int32 count = schedule.GetSchedule().GetDaysInMonth(), index = 0; index < count; index++)
        {
            if (token.IsCancellationRequested)
            {
                return;
            }

            Int32 day = index + 1;


            TimeSlot[] slots = calendarData.GetDaySlots(day);

            for (Int32 slot = 0; slot < slots.Length; slot++)
            {
                if (token.IsCancellationRequested)
                {
                    return;
                }

                // A slot's Duration holds its start time of day and Count holds its length in
                // minutes, so 06:30 with 480 gives 06:30–14:30. The end may fall on the next day.
                DateTime start = new DateTime(schedule.GetYear(), schedule.GetMonth(), day, slots[slot].Duration.Hours, slots[slot].Duration.Minutes, 0);
                DateTime end = start.Add(new TimeSpan(0, slots[slot].Count, 0));

                DateRange2 interval = new DateRange2(start, end);

                //Добавим первичное окружение рабочего дня. Это то, что бы вычилсить резервы который он может потенциально выручить
                allIntervals.Add(interval);

                //Доступные часы к работе
                ComputeFreeIntervals(interval);
            }
        }

        // Deduplication and merging run once, after every day's slots have added their free
        // intervals.
        RemoveDuplicates();

        if (token.IsCancellationRequested)
        {
            return;
        }

        MergeByDay();
    }


    /// <summary>
    /// Ewaluacja czasow pracy stanowisk
    /// </summary>
    /// <param name="graf">Czas pracy stanowiska</param>
    private void ComputeFreeIntervals(DateRange2 graf)
    {
        DateTime start;
        DateTime end;

        List<DateRange2> overlaps = new List<DateRange2>();
        List<DateTime> points = new List<DateTime>();
        Int32 year = schedule.GetYear();
        Int32 month = schedule.GetMonth();

        for (Int32 row = 0; row < schedule.GetCalendarData().GetRowCount(); row++)
        {
            if (token.IsCancellationRequested)
            {
                return;
            }

            //сотрудник
            ScheduleEntry2[] entries;
            if (schedule is AugmentedDaySchedule)
            {
                entries = schedule.GetCalendarData().GetRowShifts(row);
            }
            else
            {
                entries = schedule.GetDayShifts(row);
            }

            for (Int32 index = 0; index < entries.Length; index++)
            {
                if (token.IsCancellationRequested)
                {
                    return;
                }

                if (entries[index] != null)
                {
                    //Zmiana możliwa fo pracy i nie jest przerwą

                    ScheduleEntry2 entry = entries[index];
                    if ((entry.Detail.GetKind() == AbsenceKind.None2 && entry.HasDuration())
                        || (entry.Detail.GetKind() == AbsenceKind.OnCall && entry.HasDuration()))
                    {
                        // Only the hours and minutes of entry.Start are used here, while Build
                        // adds the whole TimeSpan. entry.Priority is the day of the month, and a
                        // day outside the month throws.
                        start = new DateTime(year, month, (Int32)entry.Priority).AddHours(entry.Start.Hours).AddMinutes(entry.Start.Minutes);
                        end = start.Add(entry.Duration);

                        if (start < end)
                        {
                            DateRange2 shift = new DateRange2(start, end);
                            DateRange2 overlap = TimeFormatter.Intersect(graf, shift);

                            if (overlap != null)
                            {
                                overlaps.Add(overlap);
                            }
                        }
                    }
                }
            }
        }

        //Wskaźnik sprzężenie na godzine najpóźniej sie rozpoczynąca zmiana
        points.Add(graf.GetStart());

        for (int k = 0; k < overlaps.Count; k++)
        {
            points.Add(overlaps[k].GetStart());
            points.Add(overlaps[k].GetEnd());
        }

        //Wskaźnik sprzężenie na godzinę wcześniej sie kończąca zmiana
        points.Add(graf.GetEnd());

        // The sorted breakpoints are the slot edges plus every overlap edge. Equal neighbours are
        // removed walking backwards, so RemoveAt never shifts an index still to be compared.
        points.Sort();
        for (int j = points.Count - 1; j > -1; j--)
        {
            if (j > 0)
            {
                if (points[j] == points[j - 1])
                {
                    points.RemoveAt(j);
                }
            }
        }

        List<DateRange2> segmentOverlaps = new List<DateRange2>();
        List<DateRange2> excess = new List<DateRange2>();
        // Consecutive breakpoints form segments that tile the slot, and each segment is counted
        // against the staffing requirement on its own.
        for (int index = 0; index < points.Count - 1; index++)
        {
            DateRange2 segment = new DateRange2(points[index], points[index + 1]);
            for (int k = 0; k < overlaps.Count; k++)
            {
                DateRange2 part = TimeFormatter.Intersect(segment, overlaps[k]);
                if (part != null)
                {
                    segmentOverlaps.Add(part);
                }
            }

            Int32 required = schedule.CountSlotsInRange(segment);
            // A segment is overstaffed when more shifts overlap it than CountSlotsInRange asks for.
            // Two shifts covering the same stretch with one person required put that stretch into
            // excess.
            if (segmentOverlaps.Count > required)
            {
                // Only the first piece is kept, one per overstaffed segment, so excess stays in
                // time order and consecutive entries touch end to start.
                excess.Add(segmentOverlaps[0]);
            }
            segmentOverlaps.Clear();
        }

        // A lone excess segment is added here because the loop below flushes its last run only
        // from the index > 0 branch. With no excess nothing is added.
        if (excess.Count == 1)
        {
            freeIntervals.Add(excess[0]);
            return;
        }

        DateTime rangeStart = new DateTime();
        DateTime rangeEnd = new DateTime();
        for (Int32 index = 0; index < excess.Count; index++)
        {
            if (index == 0)
            {
                rangeStart = excess[index].GetStart();
                rangeEnd = excess[index].GetEnd();
            }
            else
            {
                // Segments that touch end to start join into one run, and a gap closes the run and
                // starts a new one. 10:00–12:00, 12:00–13:00 and 14:00–15:00 give 10:00–13:00 and
                // 14:00–15:00.
                if (excess[index].GetStart() == excess[index - 1].GetEnd())
                {
                    rangeEnd = excess[index].GetEnd();
                }
                else if (excess[index].GetStart() > excess[index - 1].GetEnd())
                {
                    freeIntervals.Add(new DateRange2(rangeStart, rangeEnd));
                    rangeStart = excess[index].GetStart();
                    rangeEnd = excess[index].GetEnd();
                }

                if (index == excess.Count - 1)
                {
                    freeIntervals.Add(new DateRange2(rangeStart, rangeEnd));
                }
            }
        }
    }

    /// <summary>
    /// Oblicz soja proporcji pokrytych kombinacji z technologiami stanowisk a czasami przedłużonymi do tego stanowiska
    /// w przypadku u tych pracowników, którzy mimo nieznajomości jakiejś technologi i tak pracują na stanowisku, gdzie ta technolgia może zostać wykorzystana
    /// </summary>
    /// <param name="graf">Czas pracy danego stanowiska</param>
    private void RemoveFromAll(DateRange2 graf)
    {
        currentInterval = graf;
        int count = allIntervals.Count;
        if (currentInterval == null) return;

        // Walking backwards lets RemoveAt leave the unvisited lower indexes in place. Parts
        // appended at the end are not revisited in this pass.
        for (Int32 index = count - 1; index > -1; index--)
        {
            if (currentInterval == null) return;
            if (index >= allIntervals.Count) continue;

            DateRange2 overlap = TimeFormatter.Intersect(allIntervals[index], currentInterval);
            if (overlap != null)
            {
                DateRange2[] parts = TimeFormatter.Subtract(allIntervals[index], currentInterval);
                allIntervals.RemoveAt(index);
                if (parts != null && parts.Length > 0)
                {
                    allIntervals.AddRange(parts);
                }

                // What is left of the shift outside this overlap is cut recursively from the rest
                // of the list. When nothing is left, the shift is used up and the walk stops.
                DateRange2[] segmenty = TimeFormatter.Subtract(currentInterval, overlap);
                if (segmenty != null && segmenty.Length > 0)
                {
                    for (Int32 key = 0; key < segmenty.Length; key++)
                    {
                        // currentInterval is a field, so each recursive call overwrites it. After
                        // the calls return, this loop carries on with whatever value the last call
                        // left, and stops once that is null.
                        currentInterval = segmenty[key];
                        RemoveFromAll(currentInterval);
                    }
                }
                else
                {
                    currentInterval = null;
                    return;
                }
            }
        }
    }

    /// <summary>
    /// Stwórz okrążenie dzienne
    /// </summary>
    /// <param name="graf">Okrąrzenie dzienne</param>
    private void CollectMatches(DateRange2 graf)
    {
        DateRange2 day = GetDayRange(graf.GetStart());
        DateRange2 result = TimeFormatter.Intersect(day, graf);

        if (result != null)
        {
            DateRange2 match;
            // Remainders are the parts of the shift's start day not covered by any calendar slot,
            // including slots spilling over from the previous day. The shift's time inside them is
            // recorded as matched.
            DateRange2[] remainders = GetDayRemainders(graf.GetStart());
            Int32 index;
            if (remainders != null && remainders.Length > 0)
            {
                for (index = 0; index < remainders.Length; index++)
                {
                    match = TimeFormatter.Intersect(remainders[index], graf);
                    if (match != null)
                    {
                        matchedIntervals.Add(match);
                    }
                }
            }

            DateRange2 key;
            // A shift crossing midnight is handled again for its part on the next day, so each day
            // is checked against its own slots.
            if (graf.GetStart().Day != graf.GetEnd().Day)
            {
                key = TimeFormatter.Intersect(GetDayRange(day.GetEnd()), graf);
                if (key != null)
                {
                    CollectMatches(key);
                }
            }
        }
    }

    /// <summary>
    /// Znajduj okrążenie dzienne, które przecina wskazany czas 
    /// </summary>
    /// <param name="piv">Punkt pivot</param>
    /// <returns>Tablica okrążeń</returns>
    private DateRange2[] GetDayRemainders(DateTime piv)
    {
        DateRange2 day = GetDayRange(piv);
        List<DateRange2> collection = new List<DateRange2>(24);
        collection.Add(day);

        DateTime previous = piv.AddDays(-1);

        // Slots of the previous day can run past midnight into this day, so they are cut as well.
        // On the 1st the previous day lies in another month and is skipped. A 22:00 slot of 480
        // minutes removes 00:00–06:00 here.
        if (previous.Month == piv.Month)
        {
            SubtractCalendarSlots(previous, ref collection);
        }

        SubtractCalendarSlots(piv, ref collection);

        return collection.ToArray();
    }

    /// <summary>
    /// Oblicz dobowy okres czasu
    /// </summary>
    /// <param name="time">Czas</param>
    /// <param name="collection">Kolekcja dobowych okresów czasu, do której należy wciągnąć resztę czasów wraz z punktem pivot</param>
    private void SubtractCalendarSlots(DateTime time, ref List<DateRange2> collection)
    {
        if (collection == null)
        {
            return;
        }

        //wyrównaj braki dnia czasowego idącego z poprzedniego dnia w innym miesiącu
        if (schedule.GetYear() != time.Year || schedule.GetMonth() != time.Month)
        {
            // For a day just after the schedule month, such as the next month's 1st reached by a
            // shift crossing midnight, the last day's slots are used instead. Only their part past
            // midnight can intersect that day.
            time = time.AddDays(-1);
        }

        // Reads GetShiftSlots, not the GetDaySlots list that BuildAvailableIntervals uses.
        TimeSlot[] slots = calendarData.GetShiftSlots(time.Day);

        if (slots == null || slots.Length == 0)
        {
            return;
        }

        for (Int32 slot = 0; slot < slots.Length; slot++)
        {
            for (Int32 index = collection.Count - 1; index >= 0; index--)
            {
                DateTime start = new DateTime(time.Year, time.Month, time.Day, slots[slot].Duration.Hours, slots[slot].Duration.Minutes, 0);
                DateTime end = start.AddMinutes(slots[slot].Count);

                DateRange2 slotRange = new DateRange2(start, end);

                //Проверка на пересечение
                DateRange2 overlap = TimeFormatter.Intersect(collection[index], slotRange);

                if (overlap != null)
                {
                    //Пересечение найдено, берем элемент в список в цикле и делаем сегментацию
                    DateRange2[] temp = TimeFormatter.Subtract(collection[index], slotRange);

                    collection.RemoveAt(index);

                    //Добавляем разделительные сегменты в общую коллекцию, так как нет гарантии, что 
                    //добавленный сегмент больше не пересекается с другими сегментами
                    if (temp != null && temp.Length > 0)
                    {
                        collection.AddRange(temp);
                        //Пропускаем сегмент, потому что он есть в общей коллекции
                        index += temp.Length;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Utwórz okrążenie dobowe
    /// </summary>
    /// <param name="at">Punkt "okrążenia" wokół którego oblicza się czasy</param>
    /// <returns>Okrąrzenie dzienne</returns>
    private DateRange2 GetDayRange(DateTime at)
    {
        // Covers the whole day from 00:00 to the following 00:00, whatever the time part of at.
        DateTime dayStart = new DateTime(at.Year, at.Month, at.Day, 0, 0, 0);
        DateTime dayEnd = dayStart.AddDays(1);

        DateRange2 dayRange = new DateRange2(dayStart, dayEnd);
        return dayRange;
    }

    /// <summary>
    /// Usuń zduplokowane zbiory
    /// </summary>
    private void RemoveDuplicates()
    {
        //W pętli sprawdź dane --> sprawdź pierwszy element 
        Int32 count = freeIntervals.Count;

        for (Int32 index = count - 1; index >= 0; index--)
        {
            //если по элементам с конца проверяем нет ли ерисечения с элементами перед ним/ 
            DateRange2 current = freeIntervals[index];

            for (Int32 other = index - 1; other >= 0; other--)
            {
                DateRange2 candidate = freeIntervals[other];

                // Compared with the == operator of DateRange2. Of two entries that compare equal,
                // the later one is removed and the earlier kept, and walking backwards keeps the
                // lower indexes valid after RemoveAt.
                if (current == candidate)
                {
                    //Найден элемент, коллизии с другими недопустимы
                    freeIntervals.RemoveAt(index);

                    break;
                }
            }
        }
    }

    /// <summary>
    /// Rozdziel pracowników, którzy uczestniczyli w pracy, ale nie mieli żadnej przerwy z tego względu, że za mało było części przerw w technologi dla tej samej ilości pracowników
    /// </summary>
    private void MergeByDay()
    {
        int count = freeIntervals.Count;
        if (count < 2) return;

        // Sorting by start is required, because GetIntervalsOfDay stops at the first later day and
        // MergeOverlapping keeps the first start. With fewer than two intervals the list is left
        // as it is, unsorted.
        freeIntervals.Sort(DateRange2.CompareByStart);

        // key starts at 0, which no day of the month has, so the first interval always opens a
        // group and each start day is merged once.
        int key = 0;
        var merged = new List<DateRange2>(freeIntervals.Count);
        for (int index = 0; index < count; index++)
        {
            int day = freeIntervals[index].GetStart().Day;

            if (day != key)
            {
                key = freeIntervals[index].GetStart().Day;
                var dayIntervals = GetIntervalsOfDay(key);
                // mergedIntervals is a field that MergeOverlapping fills, so it is renewed for
                // each day before the call.
                mergedIntervals = new List<DateRange2>(dayIntervals.Count);
                MergeOverlapping(dayIntervals);
                merged.AddRange(mergedIntervals);
            }
        }

        freeIntervals = new List<DateRange2>(merged);
    }

    /// <summary>
    /// Pobierz przedziały rozpoczynające się w danym dniu
    /// </summary>
    /// <param name="day">Dzień tego miesiąca</param>
    /// <returns>Przedziały rozpoczynające się w danym dniu</returns>
    private List<DateRange2> GetIntervalsOfDay(Int32 day)
    {
        List<DateRange2> result = new List<DateRange2>(8);

        for (int count = freeIntervals.Count, index = 0; index < count; index++)
        {
            DateTime start = freeIntervals[index].GetStart();

            if (start.Day == day)
            {
                //Добавим
                result.Add(freeIntervals[index]);
            }
            else if (freeIntervals[index].GetStart().Day > day)
            {
                //Прекращаем
                break;
            }
        }

        return result;
    }

    /// <summary>
    /// Zamień na przedziały dostępności ciągi czasowe, które nie przecinaja się ze sobą.
    /// </summary>
    /// <param name="col">Kolekcja wybianej pory dnia wynikającej z dobowego okrążenia</param>
    private void MergeOverlapping(List<DateRange2> col)
    {
        int count = col.Count;
        if (count == 1)
        {
            mergedIntervals.Add(col[0]);
            return;
        }

        // Works on the head pair of a list sorted by start and consumes the list as it goes. The
        // list is a fresh one from GetIntervalsOfDay, and it always holds at least the interval
        // that opened the day. Recursion goes one level per element.
        DateRange2 first = col[0];
        DateRange2 second = col[1];
        DateRange2 sol = TimeFormatter.Intersect(first, second);

        if (sol != null)
        {
            DateTime start = first.GetStart();
            // Intersecting intervals join from the earlier start to the later end. 08:00–12:00 and
            // 11:00–14:00 become 08:00–14:00, which is then compared with the next one, while
            // 08:00–12:00 and 13:00–14:00 stay apart.
            DateTime end = first.GetEnd() >= second.GetEnd() ? first.GetEnd() : second.GetEnd();

            DateRange2 joined = new DateRange2(start, end);
            col[0] = joined;

            //Usuń ten element
            col.RemoveAt(1);

            //Obróbka nowego zbioru pozbawionego zdublikowanego elementu
            MergeOverlapping(col);
        }
        else
        {
            mergedIntervals.Add(first);

            //Usuwanie elementu
            col.RemoveAt(0);

            if (col.Count > 0)
            {
                MergeOverlapping(col);
            }
        }
    }
}
