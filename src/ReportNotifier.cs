/*
 * Runs a parallel job over a list of rosters, applies the resulting entries, then passes them in
 * one group to every subscribed handler. Handlers are added and removed without locks through
 * compare-and-swap.
 */
using System;
using System.Collections.Generic;
using System.Threading;

/// <summary>
/// Xử lý song song các bảng phân công và báo cho người đăng ký khi xong.
/// </summary>
sealed class ReportNotifier : ParallelProcessor
{
	JobCompletedHandler jobCompleted;

	public ReportNotifier()
	{
	}

	public void Subscribe(JobCompletedHandler handler)
	{
		// If another thread changes the field between the read and the exchange, the loop retries
		// with the newer value, so no handler is lost.
		JobCompletedHandler current = jobCompleted;
		JobCompletedHandler previous;
		do
		{
			previous = current;
			JobCompletedHandler combined = (JobCompletedHandler)Delegate.Combine(previous, handler);
			current = Interlocked.CompareExchange(ref jobCompleted, combined, previous);
		}
		while (current != previous);
	}

	public void Unsubscribe(JobCompletedHandler handler)
	{
		JobCompletedHandler current = jobCompleted;
		JobCompletedHandler previous;
		do
		{
			previous = current;
			JobCompletedHandler remaining = (JobCompletedHandler)Delegate.Remove(previous, handler);
			current = Interlocked.CompareExchange(ref jobCompleted, remaining, previous);
		}
		while (current != previous);
	}

	protected override void OnProcess(List<ScheduleControl> rosters)
	{
		RecordEntry[] entries = (RecordEntry[])ProcessParallel(rosters);
		// Results are applied before subscribers are told the job is done.
		ApplyResults(entries);
		if (jobCompleted != null)
		{
			jobCompleted(this, new RecordGroup(entries));
		}
	}
}
