using System;
using System.Threading.Tasks;

/// <summary>
/// The per-month passes run in parallel by TimeSheetWorker: each loads one month's summaries,
/// stores them in its slot and advances the shared progress. A failed load or a cancel clears
/// CompletedFlag and stops the loop.
/// </summary>
internal sealed partial class TimeSheetWorker
{
    private bool LoadMonth(Calendar calendar, System.Collections.Generic.List<String> names, out AttendanceSummary[] summaries, out String error)
    {
        bool loaded = EmployeeDataAccess.LoadSummaries(names, calendar, out summaries, out error);
        // The parallel loop bodies all call LoadMonth, so the shared counter is changed only under
        // this lock.
        lock (progressCounter)
        {
            progressCounter.AdvanceByStep();
            // A report is posted only when steps is positive. Advances that do not add up to a
            // whole step post nothing.
            Int32 steps = progressCounter.TakeWholeSteps();
            if (steps > 0)
            {
                PostProgress(progressCounter.GetWholeCount(), steps, progressCounter.GetUpdateCount(), progressCounter.GetDivisor());
            }
        }
        // Progress has already advanced at this point, so a failed month is counted as well.
        return loaded;
    }

    private sealed partial class MonthlyPartitionState
    {
        public void ProcessMonthRange(Tuple<int, int> range, ParallelLoopState state)
        {
            // Item2 is exclusive. Months are 1-based, so month m fills slot m - 1.
            for (int month = range.Item1; month < range.Item2; month++)
            {
                // Cancel is checked before each month, so a month already loading runs to its end.
                if (Context.Worker.CancellationPending)
                {
                    CompletedFlag = false;
                    // Stop keeps new iterations from starting. Other iterations already running
                    // still finish.
                    state.Stop();
                    return;
                }
                String error;
                // Each month writes only its own slot, so parallel ranges never write the same
                // element.
                if (!Context.Owner.LoadMonth(Calendar.Create(Context.Owner.year, (byte)month), Context.Lookups[month - 1], out Partitions[month - 1], out error))
                {
                    ErrorMessage = error;
                    CompletedFlag = false;
                    state.Stop();
                    return;
                }
            }
        }
    }

    private sealed partial class FixedPartitionState
    {
        public void ProcessMonthRange(Tuple<int, int> range, ParallelLoopState state)
        {
            for (int month = range.Item1; month < range.Item2; month++)
            {
                if (Worker.CancellationPending)
                {
                    CompletedFlag = false;
                    state.Stop();
                    return;
                }
                AttendanceSummary[] summaries;
                String error;
                if (!Owner.LoadMonth(Calendar.Create(Owner.year, (byte)month), new System.Collections.Generic.List<String> { Owner.personelNr }, out summaries, out error))
                {
                    ErrorMessage = error;
                    CompletedFlag = false;
                    state.Stop();
                    return;
                }
                // Only one name was passed, so element 0 is that employee's summary.
                Results[month - 1] = summaries[0];
            }
        }
    }

    private sealed partial class DateRangePartitionState
    {
        public void ProcessMonth(int offset, ParallelLoopState state)
        {
            if (Context.Worker.CancellationPending)
            {
                CompletedFlag = false;
                state.Stop();
                return;
            }
            // AddMonths rolls over into the next year. For example, November 2023 plus 3 gives
            // February 2024.
            DateTime date = Context.Owner.startDate.AddMonths(offset);
            String error;
            if (!Context.Owner.LoadMonth(Calendar.Create((ushort)date.Year, (byte)date.Month), Context.Lookups, out Partitions[offset], out error))
            {
                ErrorMessage = error;
                CompletedFlag = false;
                state.Stop();
            }
        }
    }

    private sealed partial class SequentialWorkContext
    {
        public void ProcessMonth(int offset, ParallelLoopState state)
        {
            if (Worker.CancellationPending)
            {
                CompletedFlag = false;
                state.Stop();
                return;
            }
            DateTime date = Owner.startDate.AddMonths(offset);
            AttendanceSummary[] summaries;
            String error;
            if (!Owner.LoadMonth(Calendar.Create((ushort)date.Year, (byte)date.Month), new System.Collections.Generic.List<String> { Owner.personelNr }, out summaries, out error))
            {
                ErrorMessage = error;
                CompletedFlag = false;
                state.Stop();
                return;
            }
            Results[offset] = summaries[0];
        }
    }
}
