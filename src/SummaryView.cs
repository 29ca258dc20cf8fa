/*
 * Builds a per-employee summary of hours and days for a chosen year and starting month. BeginLoad
 * checks the year, loads the employee chart table and primes progress. OnDoWork fills an
 * index-aligned results array through a parallel loop, then adds rows to hoursTable and daysTable
 * one employee at a time, in chartTable order. OnWorkCompleted sorts the rows, records the year
 * and month behind the result, and raises the finished callbacks. Subscribers attach through
 * lock-free add and remove pairs for the finished, failed and error callbacks.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Resources;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Grafik;
using Microsoft.Win32;

internal sealed partial class SummaryView : ReportBase
{
	/// <summary>
	/// Raised after every run, successful or not, from OnWorkCompleted.
	/// </summary>
	private ReportBase.FinishedHandler finished;

	/// <summary>
	/// Raised by ReportInputErrors when succeeded is false.
	/// </summary>
	private ReportBase.FailedHandler failed;

	/// <summary>
	/// Raised by ReportInputErrors with a message for a missing year or an empty employee list.
	/// </summary>
	private ReportBase.ErrorHandler error;

	/// <summary>
	/// Sort state kept across runs. Both defaults are zero, so it starts as column 0 ascending.
	/// OnHeaderClicked only updates it; it is applied after work completes or the mode changes.
	/// </summary>
	private ListSortDirection sortDirection;

	private int sortColumn;

	/// <summary>
	/// Filled by TryGetEmployees in BeginLoad; OnDoWork reads its employee count and the first
	/// column of each row for the name cells.
	/// </summary>
	private Grafik.DSGrafik.ChartTable chartTable;

	/// <summary>
	/// One-based month recorded when a run completes; IsResultCurrent compares the month picker
	/// against it.
	/// </summary>
	private byte selectedPeriod;

	public SummaryView()
	{
		// Its selected index plus one becomes selectedPeriod when a run completes.
		this.monthFromComboBox.Visible = true;
	}

	public void AddFinished(ReportBase.FinishedHandler handler)
	{
		// Lock-free subscribe: the combined list is published only if the field still holds the
		// value read. If another thread changed it meanwhile, CompareExchange returns the newer
		// list and the loop retries on it.
		var current = this.finished;
		ReportBase.FinishedHandler previous;
		do
		{
			previous = current;
			var combined = (ReportBase.FinishedHandler)Delegate.Combine(previous, handler);
			current = Interlocked.CompareExchange(ref this.finished, combined, previous);
		}
		while (!ReferenceEquals(current, previous));
	}

	public void RemoveFinished(ReportBase.FinishedHandler handler)
	{
		// Same retry loop using Delegate.Remove; removing a handler that is not subscribed leaves
		// the list unchanged.
		var current = this.finished;
		ReportBase.FinishedHandler previous;
		do
		{
			previous = current;
			var remaining = (ReportBase.FinishedHandler)Delegate.Remove(previous, handler);
			current = Interlocked.CompareExchange(ref this.finished, remaining, previous);
		}
		while (!ReferenceEquals(current, previous));
	}

	public override void AddFailed(ReportBase.FailedHandler value)
	{
		// Same compare-and-swap loop, for the failed list.
		var current = this.failed;
		ReportBase.FailedHandler previous;
		do
		{
			previous = current;
			var combined = (ReportBase.FailedHandler)Delegate.Combine(previous, value);
			current = Interlocked.CompareExchange(ref this.failed, combined, previous);
		}
		while (!ReferenceEquals(current, previous));
	}

	public override void RemoveFailed(ReportBase.FailedHandler value)
	{
		// Same removal loop, for the failed list.
		var current = this.failed;
		ReportBase.FailedHandler previous;
		do
		{
			previous = current;
			var remaining = (ReportBase.FailedHandler)Delegate.Remove(previous, value);
			current = Interlocked.CompareExchange(ref this.failed, remaining, previous);
		}
		while (!ReferenceEquals(current, previous));
	}

	public void AddError(ReportBase.ErrorHandler handler)
	{
		// Same compare-and-swap loop, for the error list.
		var current = this.error;
		ReportBase.ErrorHandler previous;
		do
		{
			previous = current;
			var combined = (ReportBase.ErrorHandler)Delegate.Combine(previous, handler);
			current = Interlocked.CompareExchange(ref this.error, combined, previous);
		}
		while (!ReferenceEquals(current, previous));
	}

	public void RemoveError(ReportBase.ErrorHandler handler)
	{
		// Same removal loop, for the error list.
		var current = this.error;
		ReportBase.ErrorHandler previous;
		do
		{
			previous = current;
			var remaining = (ReportBase.ErrorHandler)Delegate.Remove(previous, handler);
			current = Interlocked.CompareExchange(ref this.error, remaining, previous);
		}
		while (!ReferenceEquals(current, previous));
	}

	public byte GetSelectedPeriod()
	{
		return this.selectedPeriod;
	}

	public override bool IsResultCurrent()
	{
		// True only when a result exists and both pickers still match what OnWorkCompleted
		// recorded: the year as lastYearFrom and the month index plus one as selectedPeriod. For
		// example, month index 2 matches selectedPeriod 3.
		return (this.resultReady && this.yearFromComboBox.SelectedValue != null) && ((short)this.yearFromComboBox.SelectedValue == lastYearFrom) && this.monthFromComboBox.SelectedIndex + 1 == (int)this.selectedPeriod;
	}

	public override DataTable BuildPrimaryTable()
	{
		// Null until hoursTable exists. Otherwise a copy is returned, so callers can change it
		// without touching hoursTable.
		if (this.hoursTable == null)
		{
			return null;
		}
		DataTable table = this.hoursTable.Copy();
		return table;
	}

	public override DataTable BuildSecondaryTable()
	{
		// Same null check and copy, for daysTable.
		if (this.daysTable == null)
		{
			return null;
		}
		DataTable table = this.daysTable.Copy();
		return table;
	}

	protected override void BeginLoad()
	{
		// ReportInputErrors checks succeeded first, so a false value left by an earlier run raises
		// failed rather than the missing-year error.
		if (string.IsNullOrEmpty(this.yearFromComboBox.Text))
		{
			this.ReportInputErrors();
			return;
		}
		// Fills chartTable and errorMessage. A false result is reported through the failed
		// callbacks.
		this.succeeded = EmployeeDataAccess.TryGetEmployees(this.GetYearFrom(), out this.chartTable, out this.errorMessage);
		if (!this.succeeded)
		{
			this.ReportInputErrors();
			return;
		}
		// Here succeeded is true, so ReportInputErrors raises error with the empty-list message.
		if (this.chartTable == null || this.chartTable.GetEmployeeCount() == 0)
		{
			this.ReportInputErrors();
			return;
		}
		// ProgressCounter gets 95 and the employee count plus one. The bar and label update now
		// only if advancing by 5 yields a whole step; the label joins the update count and the
		// divisor with a resource separator.
		this.progressCounter = new ProgressCounter(95, this.chartTable.GetEmployeeCount() + 1);
		this.progressCounter.Advance(5f);
		int steps = this.progressCounter.TakeWholeSteps();
		if (steps > 0)
		{
			this.ShowProgress(this.progressCounter.GetWholeCount());
			this.SetText(this.progressLabel, this.progressCounter.GetUpdateCount().ToString() + StringResources.esp(563558335) + this.progressCounter.GetDivisor().ToString());
		}
		// Rows are cleared before base.BeginLoad, so a new run does not append to the previous
		// result.
		this.ClearRows();
		base.BeginLoad();
	}

	protected override void OnDoWork(BackgroundWorker worker, DoWorkEventArgs args)
	{
		// Bundles the worker, its arguments and this view as the context for ParallelState.
		var state = new WorkerState();
		state.worker = worker;
		state.workArgs = args;
		state.view = this;
		if (state.worker.CancellationPending)
		{
			state.workArgs.Cancel = true;
			return;
		}
		var parallel = new ParallelState();
		parallel.context = state;
		int count = this.chartTable.GetEmployeeCount();
		parallel.results = new RowResult[count];
		parallel.completed = false;
		parallel.completed = true;
		// Partitioner.Create(0, count) splits the employee indexes into contiguous ranges. Each
		// range reaches ProcessRange as a tuple of its start and exclusive end.
		ParallelLoopResult loopResult = Parallel.ForEach(Partitioner.Create(0, count), new Action<Tuple<int, int>, ParallelLoopState>(parallel.ProcessRange));
		// completed holds a boxed bool. An incomplete loop or a false value ends the work with no
		// rows added.
		this.succeeded = (bool)parallel.completed;
		if (!loopResult.IsCompleted || !this.succeeded)
		{
			return;
		}
		// Months left in the year, counting the current one. For example, GetMonthFrom() at 9 gives 4.
		int remainingMonths = 12 - this.GetMonthFrom() + 1;
		// Rows are added in one sequential pass, so they follow chartTable order whatever order
		// the parallel ranges finished in. Null results are skipped.
		for (int index = 0; index < count; index++)
		{
			if (state.worker.CancellationPending)
			{
				state.workArgs.Cancel = true;
				return;
			}
			RowResult result = parallel.results[index];
			if (result == null)
			{
				continue;
			}
			AttendanceSummary2 summary = result.Summary;
			TimeSheetWorker sheet = result.TimeSheet;
			// The first failed result stops the whole build and its message goes into errorMessage. Rows
			// already added stay in the table.
			if (!sheet.IsLoaded())
			{
				this.succeeded = false;
				this.errorMessage = sheet.GetErrorMessage();
				return;
			}
			if (!summary.IsLoaded())
			{
				this.succeeded = false;
				this.errorMessage = summary.GetErrorMessage();
				return;
			}
			// Each row joins its table before its cells are set. Column 0 takes the name from the
			// first column of the matching chartTable row.
			DataRow hoursRow = this.hoursTable.NewRow();
			this.hoursTable.Rows.Add(hoursRow);
			DataRow daysRow = this.daysTable.NewRow();
			this.daysTable.Rows.Add(daysRow);
			hoursRow[0] = (string)this.chartTable.GetRow(index)[0];
			daysRow[0] = (string)this.chartTable.GetRow(index)[0];
			// Column 1 adds no-activity and paid on-call time.
			SetCell(hoursRow, daysRow, 1, sheet.GetNoActivity() + sheet.GetPaidOnCall());
			// Columns 2, 3, 5, 6 and 7 pass the summary's yearly value and the sheet's used time
			// through MonthlyShare; the other columns copy the sheet value directly.
			SetCell(hoursRow, daysRow, 2, MonthlyShare(summary.GetVacation(), sheet.GetVacation(), remainingMonths));
			SetCell(hoursRow, daysRow, 3, MonthlyShare(summary.GetAdditionalVacation(), sheet.GetAdditionalVacation(), remainingMonths));
			SetCell(hoursRow, daysRow, 4, sheet.GetSickLeave());
			SetCell(hoursRow, daysRow, 5, MonthlyShare(summary.GetCare(), sheet.GetCare(), remainingMonths));
			SetCell(hoursRow, daysRow, 6, MonthlyShare(summary.GetMedicalExam(), sheet.GetMedicalExam(), remainingMonths));
			SetCell(hoursRow, daysRow, 7, MonthlyShare(summary.GetTraining(), sheet.GetTraining(), remainingMonths));
			SetCell(hoursRow, daysRow, 8, sheet.GetOverTime());
			SetCell(hoursRow, daysRow, 9, sheet.GetDayTime());
			SetCell(hoursRow, daysRow, 10, sheet.GetNightTime());
			SetCell(hoursRow, daysRow, 11, sheet.GetOnCall());
			SetCell(hoursRow, daysRow, 12, sheet.GetPaidOnCall());
			SetCell(hoursRow, daysRow, 13, sheet.GetAbsence());
			SetCell(hoursRow, daysRow, 14, sheet.GetJustifiedAbsence());
			SetCell(hoursRow, daysRow, 15, sheet.GetVacationOnRequest());
			SetCell(hoursRow, daysRow, 16, sheet.GetParentalLeave());
			SetCell(hoursRow, daysRow, 17, sheet.GetMaternityLeave());
			SetCell(hoursRow, daysRow, 18, sheet.GetUnpaidLeave());
			SetCell(hoursRow, daysRow, 19, sheet.GetOccasionalLeave());
		}
	}

	/// <summary>
	/// Spreads a yearly allowance evenly over the remaining months, less the time used. For example,
	/// 160 hours over 4 months with 8 hours used gives 32 hours; no allowance gives zero.
	/// </summary>
	private static TimeSpan MonthlyShare(TimeSpan yearly, TimeSpan used, int months)
	{
		// Integer tick division truncates, and a zero or negative yearly value gives zero. For
		// example, 40 hours over 12 months gives 3 hours 20 minutes.
		TimeSpan share = yearly.Ticks <= 0L ? default(TimeSpan) : new TimeSpan(yearly.Ticks / months);
		// Only a non-zero share is reduced, so no allowance stays zero. Usage above the share goes
		// negative: 3h20m less 5h gives -1h40m.
		if (share.Ticks != 0L)
		{
			share -= used;
		}
		return share;
	}

	private static void SetCell(DataRow hoursRow, DataRow daysRow, int column, TimeSpan value)
	{
		hoursRow[column] = value;
		// Days assume eight-hour days: 12 hours writes 1.5, and a negative TimeSpan gives a
		// negative day count.
		daysRow[column] = value.TotalHours / 8.0;
	}

	protected override void OnWorkCompleted(object sender, RunWorkerCompletedEventArgs e)
	{
		base.OnWorkCompleted(sender, e);
		if (this.resultReady)
		{
			// Applies the remembered column and direction to the fresh rows before FormatRows.
			this.resultGrid.Sort(this.resultGrid.Columns[this.sortColumn], this.sortDirection);
			this.FormatRows();
		}
		else
		{
			this.HideProgress();
			this.succeeded = false;
			if (e.Error != null)
			{
				// An exception message takes precedence over any earlier message.
				this.errorMessage = e.Error.Message;
			}
			else if (e.Cancelled && string.IsNullOrEmpty(this.errorMessage))
			{
				this.errorMessage = this.cancelledMessage;
			}
		}
		// Recorded on success and failure alike, as the values IsResultCurrent compares against.
		lastYearFrom = (short)this.yearFromComboBox.SelectedValue;
		this.selectedPeriod = (byte)(this.monthFromComboBox.SelectedIndex + 1);
		if (this.finished != null)
		{
			this.finished(this);
		}
	}

	protected override void OnModeChanged(object sender, EventArgs e)
	{
		var button = (RadioButton)sender;
		if (button.Name == StringResources.esp(563524956) && button.Checked)
		{
			// Uses SummaryShowsHours, a different setting from the TimesheetShowsHours used by
			// TimesheetView, so each view keeps its own hours/days choice.
			SettingsStore2.SummaryShowsHours(true);
		}
		else if (button.Name == StringResources.esp(563524943) && button.Checked)
		{
			SettingsStore2.SummaryShowsHours(false);
		}
		base.OnModeChanged(sender, e);
		// Re-sorts with the remembered state after the base handler; the column check keeps the
		// index lookup off an empty grid.
		if (this.resultGrid.Columns.Count > 0)
		{
			this.resultGrid.Sort(this.resultGrid.Columns[this.sortColumn], this.sortDirection);
		}
	}

	protected override void OnHeaderClicked(object sender, DataGridViewCellMouseEventArgs e)
	{
		// A new column starts ascending, and clicking the same column again toggles direction.
		// Only the state changes here; the order is applied after the next run or mode change.
		if (e.ColumnIndex != this.sortColumn)
		{
			this.sortColumn = e.ColumnIndex;
			this.sortDirection = ListSortDirection.Ascending;
			return;
		}
		if (this.sortDirection == ListSortDirection.Ascending)
		{
			this.sortDirection = ListSortDirection.Descending;
			return;
		}
		this.sortDirection = ListSortDirection.Ascending;
	}

	protected override void RestoreOptions()
	{
		// Reads the summary's own hours/days setting to pick the layout.
		bool showHours = SettingsStore2.SummaryShowsHours();
		this.ApplyLayout(showHours);
	}

	protected override void ReportInputErrors()
	{
		this.HideProgress();
		this.inputErrorsShown = true;
		// Checks run in order. A false succeeded raises failed. Otherwise an empty year raises
		// error with one message, and a missing or empty employee list raises it with another.
		if (!this.succeeded)
		{
			if (this.failed != null)
			{
				this.failed(this);
			}
		}
		else if (string.IsNullOrEmpty(this.yearFromComboBox.Text))
		{
			if (this.error != null)
			{
				this.error(this, StringResources.esp(563527297));
			}
		}
		else if (this.chartTable == null || this.chartTable.GetEmployeeCount() == 0)
		{
			if (this.error != null)
			{
				this.error(this, StringResources.esp(563527233));
			}
		}
	}

	/// <summary>
	/// Per-run context shared with the parallel loop through ParallelState.
	/// </summary>
	private sealed class WorkerState
	{
		public SummaryView view;

		public BackgroundWorker worker;

		public DoWorkEventArgs workArgs;

		public WorkerState()
		{
		}
	}

	private sealed partial class ParallelState
	{
		/// <summary>
		/// results has one slot per employee index; completed holds a boxed bool that OnDoWork
		/// reads back as succeeded.
		/// </summary>
		public SummaryView.WorkerState context;

		public RowResult[] results;

		public object completed;

		public ParallelState()
		{
		}
	}
}
