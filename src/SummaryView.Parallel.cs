using System;
using System.Threading;
using System.Threading.Tasks;

internal sealed partial class SummaryView
{
	private sealed partial class ParallelState
	{
		/// <summary>
		/// Builds the year balance and month time sheet of the employees range.Item1 up to range.Item2.
		/// A failed load clears completed and stops the other partitions; its message is read from
		/// the failed result afterwards.
		/// </summary>
		public void ProcessRange(Tuple<int, int> range, ParallelLoopState loopState)
		{
			SummaryView owner = this.context.view;
			for (int i = range.Item1; i < range.Item2 && !loopState.IsStopped; i++)
			{
				if (this.context.worker.CancellationPending)
				{
					loopState.Stop();
					return;
				}
				string name = (string)owner.chartTable.GetRow(i)[0];
				short year = owner.GetYearFrom();
				RowResult result = new RowResult();
				result.Summary = new AttendanceSummary2(name, year);
				result.TimeSheet = new TimeSheetWorker(name, year, owner.GetMonthFrom());
				result.TimeSheet.RunWork(this.context.worker, this.context.workArgs);
				Interlocked.Exchange(ref this.results[i], result);
				if (!result.Summary.IsLoaded() || !result.TimeSheet.IsLoaded())
				{
					Interlocked.Exchange(ref this.completed, false);
					loopState.Stop();
				}
				owner.AdvanceProgress();
			}
		}
	}
}
