/*
 * Computes overtime, extra worked time and night worked time from attendance summaries, in one of
 * six modes chosen by the constructor overload used. RunWork is meant to run as a BackgroundWorker
 * DoWork body: it dispatches on mode to one Calculate method. That method loads summaries through
 * EmployeeDataAccess, either directly or through nested state objects whose ProcessMonthRange or
 * ProcessMonth methods run under Parallel.ForEach or Parallel.For, and then adds each summary into
 * the three totals. Progress goes to subscribed handlers through PostProgress. Call order is
 * constructor, then optionally AddProgressHandler, then RunWork, then the getters.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading.Tasks;

/// <summary>
/// Klasa analizująca predefiniowany zbiór danych lub zbiór danych podany w argumencie
/// </summary>
internal sealed partial class TimeSheetWorker : WorkHoursCalculator
{
    /// <summary>
    /// Delegate chain replaced as a whole by AddProgressHandler and RemoveProgressHandler;
    /// PostProgress invokes it synchronously on the thread that runs RunWork.
    /// </summary>
    private ProgressCallback progressHandler;
    private UInt16 year;
    private String personelNr;
    private Byte month;
    /// <summary>
    /// Running progress total used with the two-argument PostProgress; each assignment both updates
    /// it and passes the new value as the first argument.
    /// </summary>
    private Int32 currentProgress;
    /// <summary>
    /// Recreated by each Calculate method that uses it, so its state never carries over between
    /// runs.
    /// </summary>
    private ProgressCounter progressCounter;
    /// <summary>
    /// Set once by the constructor and read only by RunWork to pick the calculation.
    /// </summary>
    private WorkMode mode;
    /// <summary>
    /// Set only by the two range constructors; endDate uses DaysInMonth, so a February end month in
    /// a leap year ends on day 29.
    /// </summary>
    private DateTime startDate;
    private DateTime endDate;
    /// <summary>
    /// RunWork adds to these three totals without clearing them first, so they hold the sum over
    /// every run on this instance.
    /// </summary>
    protected TimeSpan dayTime = new TimeSpan();
    protected TimeSpan overTime = new TimeSpan();
    protected TimeSpan nightTime = new TimeSpan();

    /// <summary>
    /// Default mode: only year is set; month stays 0 and personelNr stays null.
    /// </summary>
    public TimeSheetWorker(Int16 year)
        : base(year)
    {
        this.year = (UInt16)(year);
        mode = WorkMode.Default;
    }

    public TimeSheetWorker(Int16 year, byte month)
        : base(year, month)
    {
        this.year = (UInt16)(year);
        this.month = month;
        mode = WorkMode.Month;
    }

    public TimeSheetWorker(String personelNr, Int16 year)
        : base(personelNr, year)
    {
        this.year = (UInt16)(year);
        this.personelNr = personelNr;
        mode = WorkMode.Year;
    }

    public TimeSheetWorker(String personelNr, Int16 year, Byte month)
        : base(personelNr, year, month)
    {
        this.year = (UInt16)(year);
        this.month = month;
        this.personelNr = personelNr;
        mode = WorkMode.MonthYear;
    }

    /// <summary>
    /// The range constructors leave the year and month fields at their defaults; the range paths
    /// read only startDate and endDate.
    /// </summary>
    public TimeSheetWorker(Int16 year1, Byte month1, Int16 year2, Byte month2)
        : base(year1, month1, year2, month2)
    {
        startDate = new DateTime(year1, month1, 1);
        endDate = new DateTime(year2, month2, DateTime.DaysInMonth(year2, month2));
        mode = WorkMode.DateRange;
    }

    public TimeSheetWorker(String personelNr, Int16 year1, Byte month1, Int16 year2, Byte month2)
        : base(personelNr, year1, month1, year2, month2)
    {
        startDate = new DateTime(year1, month1, 1);
        endDate = new DateTime(year2, month2, DateTime.DaysInMonth(year2, month2));
        this.personelNr = personelNr;
        mode = WorkMode.RangeYear;
    }

    /// <summary>
    /// Lock-free subscribe: Delegate.Combine builds a new delegate from the current snapshot, and
    /// CompareExchange installs it only if the field still holds that snapshot. If another thread
    /// changed the field in between, the loop retries with the value it found, so no concurrent add
    /// or remove is lost.
    /// </summary>
    public void AddProgressHandler(ProgressCallback value)
    {
        ProgressCallback handler;
        ProgressCallback orginalValue;
        handler = this.progressHandler;
        do
        {
            orginalValue = handler;
            ProgressCallback tmpHandler = (ProgressCallback)System.Delegate.Combine(orginalValue, value);
            handler = System.Threading.Interlocked.CompareExchange<ProgressCallback>(ref this.progressHandler, tmpHandler, orginalValue);
        } while (handler != orginalValue);
    }

    /// <summary>
    /// Same compare-and-swap loop as AddProgressHandler; Delegate.Remove drops the last matching
    /// entry and returns the chain unchanged if the handler is not in it.
    /// </summary>
    public void RemoveProgressHandler(ProgressCallback value)
    {
        ProgressCallback handler;
        ProgressCallback orginalValue;
        handler = this.progressHandler;
        do
        {
            orginalValue = handler;
            ProgressCallback tmpHandler = (ProgressCallback)System.Delegate.Remove(orginalValue, value);
            handler = System.Threading.Interlocked.CompareExchange<ProgressCallback>(ref this.progressHandler, tmpHandler, orginalValue);
        } while (handler != orginalValue);
    }

    /// <summary>
    /// All three getters return a zero TimeSpan while isLoaded is false, even if some totals were
    /// added before a later failure cleared it.
    /// </summary>
    public TimeSpan GetNightTime()
    {
        if (!isLoaded)
        {
            return new TimeSpan();
        }
        return nightTime;
    }

    public TimeSpan GetDayTime()
    {
        if (!isLoaded)
        {
            return new TimeSpan();
        }
        return dayTime;
    }

    public TimeSpan GetOverTime()
    {
        if (!isLoaded)
        {
            return new TimeSpan();
        }
        return overTime;
    }

    /// <summary>
    /// Cancellation and failure are reported through e.Cancel and the isLoaded flag rather than by
    /// exceptions; a mode value not listed here does nothing.
    /// </summary>
    public void RunWork(BackgroundWorker worker, DoWorkEventArgs e)
    {
        switch (mode)
        {
            case WorkMode.Default:
                CalculateYear(worker, e);
                break;

            case WorkMode.Year:
                CalculateEmployeeYear(worker, e);
                break;

            case WorkMode.Month:
                CalculateMonth(worker, e);
                break;

            case WorkMode.MonthYear:
                CalculateEmployeeMonth(month, worker, e);
                break;

            case WorkMode.DateRange:
                CalculateRange(worker, e);
                break;

            case WorkMode.RangeYear:
                CalculateEmployeeRange(worker, e);
                break;
        }
    }

    private void CalculateYear(BackgroundWorker worker, DoWorkEventArgs e)
    {
        MonthlyWorkContext context = new MonthlyWorkContext();
        context.Worker = worker;
        context.WorkArgs = e;
        context.Owner = this;

        // The calculation only starts if isLoaded is already true on entry; the load below then
        // overwrites it with its own result.
        if (worker.CancellationPending || !isLoaded)
        {
            e.Cancel = true;
            return;
        }

        isLoaded = EmployeeDataAccess.LoadEmployeesForYear((Int16)year, out context.Lookups, out errorMessage);

        // Progress is advanced by 4 before the parallel work and by 5 after it; TakeWholeSteps
        // returns how many whole steps have built up, and an update is posted only when that
        // number is positive.
        progressCounter = new ProgressCounter(88, 14);
        progressCounter.Advance(4f);
        Int32 steps = progressCounter.TakeWholeSteps();
        if (steps > 0)
        {
            PostProgress(progressCounter.GetWholeCount(), steps, progressCounter.GetUpdateCount(), progressCounter.GetDivisor());
        }

        if (!isLoaded)
        {
            e.Cancel = true;
            return;
        }

        // A null lookup array skips the summing entirely but still posts the closing progress.
        if (context.Lookups != null)
        {
            MonthlyPartitionState result = new MonthlyPartitionState();
            result.Context = context;
            result.ErrorMessage = null;
            result.CompletedFlag = true;
            result.Partitions = new AttendanceSummary[12][];

            // Partitioner.Create(1, 13) splits the months 1 to 12 into ranges with an exclusive
            // upper bound, and each range goes to ProcessMonthRange on a pool thread; Partitions
            // has one slot per month.
            ParallelLoopResult wynik = Parallel.ForEach(Partitioner.Create(1, 13), result.ProcessMonthRange);

            // Totals are added only if the loop ran to the end and CompletedFlag is still true. A
            // failed loop with an error message clears isLoaded; a failed loop without a message
            // leaves the totals and isLoaded as they were.
            if (wynik.IsCompleted && result.CompletedFlag)
            {
                for (int i = 0; i < 12; i++)
                {
                    if (worker.CancellationPending)
                    {
                        e.Cancel = true;
                        return;
                    }

                    AttendanceSummary[] summaries = result.Partitions[i];
                    if (summaries != null && summaries.Length > 0)
                    {
                        int len = summaries.Length;
                        for (int k = 0; k < len; k++)
                        {
                            AttendanceSummary summary = summaries[k];
                            if (summary != null)
                            {
                                // Overtime counts only positive differences: worked 170h against
                                // 160h paid adds 10h, while worked 150h against 160h paid adds
                                // nothing.
                                TimeSpan temp1 = summary.GetTotalPaid();
                                TimeSpan tempx = summary.GetTotalWorked() - temp1;
                                if (tempx.TotalHours > 0)
                                {
                                    overTime += tempx;
                                }
                                // The extra worked time of each summary goes into dayTime.
                                dayTime += summary.GetExtraWorked();
                                nightTime += summary.GetNightWorked();
                            }
                        }
                    }
                }
            }
            else if (!String.IsNullOrEmpty(result.ErrorMessage)) //Return false but string returned
            {
                isLoaded = false;
                errorMessage = result.ErrorMessage;
            }
        }

        progressCounter.Advance(5f);
        steps = progressCounter.TakeWholeSteps();
        if (steps > 0)
        {
            PostProgress(progressCounter.GetWholeCount(), steps, progressCounter.GetUpdateCount(), progressCounter.GetDivisor());
        }
    }

    /// <summary>
    /// Per-employee year: no lookup list is loaded first; ProcessMonthRange fills Results, one
    /// entry per month, and the loop skips null entries.
    /// </summary>
    private void CalculateEmployeeYear(BackgroundWorker worker, DoWorkEventArgs e)
    {
        FixedPartitionState result = new FixedPartitionState();
        result.Worker = worker;
        result.WorkArgs = e;
        result.Owner = this;

        if (worker.CancellationPending || !isLoaded)
        {
            e.Cancel = true;
            return;
        }

        result.ErrorMessage = null;
        result.CompletedFlag = true;
        result.Results = new AttendanceSummary[12];

        progressCounter = new ProgressCounter(88, 14);
        progressCounter.Advance(4f);
        Int32 steps = progressCounter.TakeWholeSteps();
        if (steps > 0)
        {
            PostProgress(progressCounter.GetWholeCount(), steps, progressCounter.GetUpdateCount(), progressCounter.GetDivisor());
        }

        ParallelLoopResult wynik = Parallel.ForEach(Partitioner.Create(1, 13), result.ProcessMonthRange);

        if (wynik.IsCompleted && result.CompletedFlag)
        {
            foreach (AttendanceSummary summary in result.Results)
            {
                if (worker.CancellationPending)
                {
                    e.Cancel = true;
                    return;
                }

                if (summary != null)
                {
                    TimeSpan temp3 = summary.GetTotalPaid();
                    TimeSpan temp4 = summary.GetTotalWorked() - temp3;

                    if (temp4.TotalHours > 0)
                    {
                        overTime += temp4;
                    }

                    dayTime += summary.GetExtraWorked();
                    nightTime += summary.GetNightWorked();
                }
            }
        }
        else if (!String.IsNullOrEmpty(result.ErrorMessage)) //Return false but string returned
        {
            isLoaded = false;
            errorMessage = result.ErrorMessage;
        }

        progressCounter.Advance(5f);
        steps = progressCounter.TakeWholeSteps();
        if (steps > 0)
        {
            PostProgress(progressCounter.GetWholeCount(), steps, progressCounter.GetUpdateCount(), progressCounter.GetDivisor());
        }
    }

    /// <summary>
    /// Runs four steps with progress posts of 9, 30, 20 and 40 between them, then loads the
    /// employee list for the month and their summaries for a Calendar built from year and month.
    /// </summary>
    private void CalculateMonth(BackgroundWorker worker, DoWorkEventArgs e)
    {
        if (worker.CancellationPending || !isLoaded)
        {
            e.Cancel = true;
            return;
        }

        PostProgress(currentProgress = 9, 9);

        List<String> o;
        isLoaded = EmployeeDataAccess.LoadEmployeesForMonth((Int16)year, month, out o, out errorMessage);

        if (!isLoaded)
        {
            e.Cancel = true;
            return;
        }

        // RunWork calls this method only in Month mode, so these checks always pass here.
        if (mode == WorkMode.Month)
        {
            PostProgress(currentProgress = currentProgress + 30, 30);
        }

        Calendar calendar = Calendar.Create(year, month);

        if (mode == WorkMode.Month)
        {
            PostProgress(currentProgress = currentProgress + 20, 20);
        }

        if (worker.CancellationPending)
        {
            e.Cancel = true;
            return;
        }

        AttendanceSummary[] summaries;
        isLoaded = EmployeeDataAccess.LoadSummaries(o, calendar, out summaries, out errorMessage);

        if (!isLoaded)
        {
            e.Cancel = true;
            return;
        }

        if (mode == WorkMode.Month)
        {
            PostProgress(currentProgress = currentProgress + 40, 40);
        }

        if (summaries != null)
        {
            int len = summaries.Length;

            for (int i = 0; i < len; i++)
            {

                if (worker.CancellationPending)
                {
                    e.Cancel = true;
                    return;
                }

                AttendanceSummary summary = summaries[i];
                if (summary != null)
                {
                    TimeSpan temp1 = summary.GetTotalPaid();
                    TimeSpan difference = summary.GetTotalWorked() - temp1;

                    if (difference.TotalHours > 0)
                    {
                        overTime += difference;
                    }

                    dayTime += summary.GetExtraWorked();
                    nightTime += summary.GetNightWorked();
                }
            }
        }

        // The steps before this sum to 9 + 30 + 20 + 40 = 99, so the last post reports 100 with a
        // step of 1.
        PostProgress(100, 100 - currentProgress);
    }

    /// <summary>
    /// The month parameter hides the field of the same name; RunWork passes the field in.
    /// </summary>
    private void CalculateEmployeeMonth(Byte month, BackgroundWorker worker, DoWorkEventArgs e)
    {
        if (worker.CancellationPending || !isLoaded)
        {
            e.Cancel = true;
            return;
        }

        PostProgress(10, 10);

        Calendar calendar = Calendar.Create(year, month);

        AttendanceSummary summary;
        isLoaded = EmployeeDataAccess.LoadSummary(personelNr, calendar, out summary, out errorMessage);

        if (!isLoaded)
        {
            e.Cancel = true;
            return;
        }

        if (worker.CancellationPending)
        {
            e.Cancel = true;
            return;
        }

        if (summary != null)
        {
            TimeSpan temp1 = summary.GetTotalPaid();
            TimeSpan temp2 = summary.GetTotalWorked() - temp1;

            if (temp2.TotalHours > 0)
            {
                overTime += temp2;
            }

            dayTime += summary.GetExtraWorked();
            nightTime += summary.GetNightWorked();
        }

        PostProgress(100, 85);
    }

    /// <summary>
    /// Range over all employees: one lookup list for the whole range, then one ProcessMonth call
    /// per month index under Parallel.For.
    /// </summary>
    private void CalculateRange(BackgroundWorker worker, DoWorkEventArgs e)
    {
        DateRangeWorkContext context = new DateRangeWorkContext();
        context.Worker = worker;
        context.WorkArgs = e;
        context.Owner = this;

        if (worker.CancellationPending || !isLoaded)
        {
            e.Cancel = true;
            return;
        }

        // IsSaldo is set when the range covers more than one month; overtime is then summed with
        // its sign so deficit months offset surplus months.
        Int32 ilosc = TimeFormatter.CountMonths(startDate, endDate);
        Boolean IsSaldo;
        if (ilosc > 1)
        {
            IsSaldo = true;
        }
        else
        {
            IsSaldo = false;
        }

        progressCounter = new ProgressCounter(85, ilosc);

        // Unlike the other paths, a failed load here does not set e.Cancel; it skips the summing
        // and still posts the closing progress.
        isLoaded = EmployeeDataAccess.LoadEmployeesForRange(startDate, endDate, out context.Lookups, out errorMessage);

        progressCounter.Advance(5f);
        Int32 steps = progressCounter.TakeWholeSteps();
        if (steps > 0)
        {
            PostProgress(progressCounter.GetWholeCount(), steps, progressCounter.GetUpdateCount(), progressCounter.GetDivisor());
        }

        if (isLoaded)
        {
            DateRangePartitionState result = new DateRangePartitionState();
            result.Context = context;
            result.Partitions = new AttendanceSummary[ilosc][];
            result.ErrorMessage = null;
            result.CompletedFlag = true;

            // Parallel.For passes each index from 0 to ilosc - 1 to ProcessMonth, and Partitions
            // has one slot for each.
            ParallelLoopResult wynik = Parallel.For(0, ilosc, result.ProcessMonth);

            if (wynik.IsCompleted && result.CompletedFlag)
            {
                for (int i = 0; i < ilosc; i++)
                {
                    if (worker.CancellationPending)
                    {
                        e.Cancel = true;
                        return;
                    }

                    AttendanceSummary[] summaries = result.Partitions[i];
                    if (summaries != null && summaries.Length > 0)
                    {
                        int len = summaries.Length;
                        for (int k = 0; k < len; k++)
                        {
                            AttendanceSummary summary = summaries[k];
                            if (summary != null)
                            {
                                TimeSpan temp1 = summary.GetTotalPaid();
                                TimeSpan temp2 = summary.GetTotalWorked() - temp1;

                                // Multi-month ranges add every difference, including negative
                                // ones; a single month adds only positive differences, as the year
                                // and month paths do.
                                if (IsSaldo)
                                {
                                    overTime += temp2;
                                }
                                else if (temp2.TotalHours > 0)
                                {
                                    overTime += temp2;
                                }

                                dayTime += summary.GetExtraWorked();
                                nightTime += summary.GetNightWorked();
                            }
                        }
                    }
                }
            }
            else if (!String.IsNullOrEmpty(result.ErrorMessage)) //Return false but string returned
            {
                isLoaded = false;
                errorMessage = result.ErrorMessage;
            }
        }

        // The balanced total is clamped at zero: +10h and -4h give 6h, while +2h and -5h give -3h,
        // stored as zero.
        if (IsSaldo)
        {
            if (overTime.TotalHours < 0)
            {
                overTime = new TimeSpan();
            }
        }

        progressCounter.Advance(5f);
        steps = progressCounter.TakeWholeSteps();
        if (steps > 0)
        {
            PostProgress(progressCounter.GetWholeCount(), steps, progressCounter.GetUpdateCount(), progressCounter.GetDivisor());
        }
    }

    /// <summary>
    /// Per-employee range: posts 10 up front, then fills Results with one summary per month index
    /// through ProcessMonth under Parallel.For, and applies the same signed balance and zero clamp
    /// as CalculateRange.
    /// </summary>
    private void CalculateEmployeeRange(BackgroundWorker worker, DoWorkEventArgs e)
    {
        SequentialWorkContext result = new SequentialWorkContext();
        result.Worker = worker;
        result.WorkArgs = e;
        result.Owner = this;

        if (worker.CancellationPending || !isLoaded)
        {
            e.Cancel = true;
            return;
        }

        PostProgress(currentProgress = 10, 10);

        Int32 ilosc = TimeFormatter.CountMonths(startDate, endDate);
        Boolean IsSaldo;
        if (ilosc > 1)
        {
            IsSaldo = true;
        }
        else
        {
            IsSaldo = false;
        }

        progressCounter = new ProgressCounter(90, ilosc);

        result.Results = new AttendanceSummary[ilosc];
        result.ErrorMessage = null;
        result.CompletedFlag = true;

        ParallelLoopResult wynik = Parallel.For(0, ilosc, result.ProcessMonth);

        if (wynik.IsCompleted && result.CompletedFlag)
        {
            foreach (AttendanceSummary summary in result.Results)
            {
                if (worker.CancellationPending)
                {
                    e.Cancel = true;
                    return;
                }

                if (summary != null)
                {
                    TimeSpan temp1 = summary.GetTotalPaid();
                    TimeSpan temp2 = summary.GetTotalWorked() - temp1;

                    if (IsSaldo)
                    {
                        overTime += temp2;
                    }
                    else if (temp2.TotalHours > 0)
                    {
                        overTime += temp2;
                    }

                    dayTime += summary.GetExtraWorked();
                    nightTime += summary.GetNightWorked();
                }
            }
        }
        else if (!String.IsNullOrEmpty(result.ErrorMessage)) //Return false but string returned
        {
            isLoaded = false;
            errorMessage = result.ErrorMessage;
        }

        if (IsSaldo)
        {
            if (overTime.TotalHours < 0)
            {
                overTime = new TimeSpan();
            }
        }

        progressCounter.Advance(5f);
        Int32 steps = progressCounter.TakeWholeSteps();
        if (steps > 0)
        {
            PostProgress(progressCounter.GetWholeCount(), steps, progressCounter.GetUpdateCount(), progressCounter.GetDivisor());
        }
    }

    /// <summary>
    /// Builds a RangeEventArgs with the new total and the step size; nothing is built or posted
    /// when no handler is subscribed.
    /// </summary>
    private void PostProgress(Int32 progress, Int32 nextValue)
    {
        if (progressHandler != null)
        {
            RangeEventArgs e = new RangeEventArgs(progress, nextValue);
            progressHandler(this, e);
        }
    }

    /// <summary>
    /// The ExtendedRangeEventArgs is passed as a RangeEventArgs, so a handler that needs the
    /// operation and divisor values has to cast it.
    /// </summary>
    private void PostProgress(Int32 progress, Int32 nextValue, Int32 operation, Int32 divisor)
    {
        if (progressHandler != null)
        {
            RangeEventArgs e = new ExtendedRangeEventArgs(progress, nextValue, operation, divisor);
            progressHandler(this, e);
        }
    }

    /// <summary>
    /// Shared, read-only input for all parallel month partitions of CalculateYear; Lookups holds
    /// one employee list per month.
    /// </summary>
    private sealed class MonthlyWorkContext
    {
        public List<String>[] Lookups;
        public TimeSheetWorker Owner;
        public BackgroundWorker Worker;
        public DoWorkEventArgs WorkArgs;
    }

    private sealed partial class MonthlyPartitionState
    {
        /// <summary>
        /// One instance is shared by every ProcessMonthRange call of a single Parallel.ForEach;
        /// CalculateYear reads Partitions, CompletedFlag and ErrorMessage back after the loop ends.
        /// </summary>
        public MonthlyWorkContext Context;
        public String ErrorMessage;
        public Boolean CompletedFlag;
        public AttendanceSummary[][] Partitions;
    }

    private sealed partial class FixedPartitionState
    {
        /// <summary>
        /// Shared by every ProcessMonthRange call in CalculateEmployeeYear; Results has one slot
        /// per month.
        /// </summary>
        public String ErrorMessage;
        public Boolean CompletedFlag;
        public AttendanceSummary[] Results;
        public TimeSheetWorker Owner;
        public BackgroundWorker Worker;
        public DoWorkEventArgs WorkArgs;
    }

    private sealed partial class DateRangePartitionState
    {
        /// <summary>
        /// Partitions has one entry per month index of the range, each holding that month's
        /// summaries.
        /// </summary>
        public DateRangeWorkContext Context;
        public AttendanceSummary[][] Partitions;
        public String ErrorMessage;
        public Boolean CompletedFlag;
    }

    private sealed class DateRangeWorkContext
    {
        /// <summary>
        /// Unlike MonthlyWorkContext, this holds one employee list for the whole date range.
        /// </summary>
        public List<String> Lookups;
        public TimeSheetWorker Owner;
        public BackgroundWorker Worker;
        public DoWorkEventArgs WorkArgs;
    }

    private sealed partial class SequentialWorkContext
    {
        /// <summary>
        /// Results has one slot per month index and is filled by ProcessMonth calls running under
        /// Parallel.For in CalculateEmployeeRange.
        /// </summary>
        public AttendanceSummary[] Results;
        public String ErrorMessage;
        public Boolean CompletedFlag;
        public TimeSheetWorker Owner;
        public BackgroundWorker Worker;
        public DoWorkEventArgs WorkArgs;
    }
}
