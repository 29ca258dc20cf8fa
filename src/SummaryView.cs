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
	private ReportBase.FinishedHandler finished;

	private ReportBase.FailedHandler failed;

	private ReportBase.ErrorHandler error;

	/// <summary>
	/// The last sort chosen from a header click. It is applied again after each run and after each
	/// hours/days switch.
	/// </summary>
	private ListSortDirection sortDirection;

	private int sortColumn;

	private Grafik.DSGrafik.ChartTable chartTable;

	private byte selectedPeriod;

	public SummaryView()
	{
		this.gif.Visible = true;
	}

	public void AddFinished(ReportBase.FinishedHandler handler)
	{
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

	public override event ReportBase.FailedHandler Failed
	{
		add
		{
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

		remove
		{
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
	}

	public void AddError(ReportBase.ErrorHandler handler)
	{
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

	public override bool IsCurrent
	{
		get
		{
			return (this.ghs && this.gij.SelectedValue != null) && ((short)this.gij.SelectedValue == ghm) && this.gif.SelectedIndex + 1 == (int)this.selectedPeriod;
		}
	}

	public override DataTable HoursTable
	{
		get
		{
			if (this.ghi == null)
			{
				return null;
			}
			DataTable table = this.ghi.Copy();
			return table;
		}
	}

	public override DataTable DaysTable
	{
		get
		{
			if (this.ghj == null)
			{
				return null;
			}
			DataTable table = this.ghj.Copy();
			return table;
		}
	}

	protected override void __nec41404e7d23b36435286d9b()
	{
		if (string.IsNullOrEmpty(this.gij.Text))
		{
			this.__n2fd3af2f7f7fee02869ec752();
			return;
		}
		// Loads the chart table that lists the rows to report. An empty table ends the run early,
		// and the finish path then raises the error for that case.
		this.ghw = EmployeeDataAccess.ggv(this.kjd(), out this.chartTable, out this.ghx);
		if (!this.ghw)
		{
			this.__n2fd3af2f7f7fee02869ec752();
			return;
		}
		if (this.chartTable == null || this.chartTable.kuc() == 0)
		{
			this.__n2fd3af2f7f7fee02869ec752();
			return;
		}
		// The counter has one more step than there are chart rows.
		this.ghv = new ProgressCounter(95, this.chartTable.kuc() + 1);
		this.ghv.Advance(5f);
		int steps = this.ghv.TakeWholeSteps();
		if (steps > 0)
		{
			this.gip(this.ghv.GetWholeCount());
			this.gip(this.gih, this.ghv.GetUpdateCount().ToString() + StringResources.esp(563558335) + this.ghv.GetDivisor().ToString());
		}
		this.gis();
		base.__nec41404e7d23b36435286d9b();
	}

	/// <summary>
	/// Results are computed in parallel, one chart range per task, and stored by index. The
	/// DataTable rows are then added on this thread in chart order, because DataTable is not safe
	/// for concurrent writes.
	/// </summary>
	protected override void __nffc5d415e4a2b10166faa671(BackgroundWorker worker, DoWorkEventArgs args)
	{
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
		int count = this.chartTable.kuc();
		parallel.results = new RowResult[count];
		parallel.completed = false;
		parallel.completed = true;
		ParallelLoopResult loopResult = Parallel.ForEach(Partitioner.Create(0, count), new Action<Tuple<int, int>, ParallelLoopState>(parallel.ProcessRange));
		this.ghw = (bool)parallel.completed;
		if (!loopResult.IsCompleted || !this.ghw)
		{
			return;
		}
		// Months left in the year, counting the current one. For example, kjb() at 9 gives 4.
		int remainingMonths = 12 - this.kjb() + 1;
		for (int index = 0; index < count; index++)
		{
			if (state.worker.CancellationPending)
			{
				state.workArgs.Cancel = true;
				return;
			}
			RowResult result = parallel.results[index];
			// Null results are skipped, and those chart rows get no output row.
			if (result == null)
			{
				continue;
			}
			HoursComparison summary = result.Summary;
			TimeSheetWorker sheet = result.TimeSheet;
			// The first failed result stops the whole build and its message goes into ghx. Rows
			// already added stay in the table.
			if (!((EmployeeLeaveBase)sheet).__nc5a008305424a35a9cdc202a())
			{
				this.ghw = false;
				this.ghx = ((EmployeeLeaveBase)sheet).__nc5a008305424a35a9cdc202a();
				return;
			}
			if (!((EmployeeLeaveBase)summary).__nc5a008305424a35a9cdc202a())
			{
				this.ghw = false;
				this.ghx = ((EmployeeLeaveBase)summary).__nc5a008305424a35a9cdc202a();
				return;
			}
			DataRow hoursRow = this.ghi.NewRow();
			this.ghi.Rows.Add(hoursRow);
			DataRow daysRow = this.ghj.NewRow();
			this.ghj.Rows.Add(daysRow);
			hoursRow[0] = (string)this.chartTable.ily(index)[0];
			daysRow[0] = (string)this.chartTable.ily(index)[0];
			// Paid on-call time is counted here and again in column 12.
			SetCell(hoursRow, daysRow, 1, sheet.GetNoActivity() + sheet.GetPaidOnCall());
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
	/// Spreads a yearly allowance evenly over the remaining months. For example, 160 hours over 4
	/// months gives 40 hours.
	/// </summary>
	private static TimeSpan MonthlyShare(TimeSpan yearly, TimeSpan used, int months)
	{
		TimeSpan share = yearly.Ticks <= 0L ? default(TimeSpan) : new TimeSpan(yearly.Ticks / months);
		if (share.Ticks == 0L)
		{
			share -= used;
		}
		return share;
	}

	private static void SetCell(DataRow hoursRow, DataRow daysRow, int column, TimeSpan value)
	{
		hoursRow[column] = value;
		// The days column counts eight-hour days, so 12 hours becomes 1.5.
		daysRow[column] = value.TotalHours / 8.0;
	}

	protected override void __nffc5d415e4a2b10166faa671(object sender, RunWorkerCompletedEventArgs e)
	{
		base.__nffc5d415e4a2b10166faa671(sender, e);
		if (this.ghs)
		{
			// The rows were rebuilt, so the user's last sort is applied again.
			this.gii.Sort(this.gii.Columns[this.sortColumn], this.sortDirection);
			this.git();
		}
		else
		{
			this.giu();
			this.ghw = false;
			if (e.Error != null)
			{
				this.ghx = e.Error.Message;
			}
			else if (e.Cancelled && string.IsNullOrEmpty(this.ghx))
			{
				this.ghx = this.ghz;
			}
		}
		ghm = (short)this.gij.SelectedValue;
		this.selectedPeriod = (byte)(this.gif.SelectedIndex + 1);
		if (this.finished != null)
		{
			this.finished(this);
		}
	}

	protected override void __n8fb3e24f80c7007dab5775f2(object sender, EventArgs e)
	{
		var button = (RadioButton)sender;
		if (button.Name == StringResources.esp(563524956) && button.Checked)
		{
			// Uses dsx, a different setting from the dsv used by TimesheetView, so each view keeps
			// its own hours/days choice.
			SettingsStore2.dsx(true);
		}
		else if (button.Name == StringResources.esp(563524943) && button.Checked)
		{
			SettingsStore2.dsx(false);
		}
		base.__n8fb3e24f80c7007dab5775f2(sender, e);
		// Before the first load there is no column to sort by.
		if (this.gii.Columns.Count > 0)
		{
			this.gii.Sort(this.gii.Columns[this.sortColumn], this.sortDirection);
		}
	}

	/// <summary>
	/// Only records the sort; it is applied after a run or a view switch. Clicking the same column
	/// flips the direction, and a new column starts ascending.
	/// </summary>
	protected override void __nffc5d415e4a2b10166faa671(object sender, DataGridViewCellMouseEventArgs e)
	{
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

	protected override void __n99a6c19292766ad2c476ba1e()
	{
		bool showDays = SettingsStore2.dsx();
		this.giq(showDays);
	}

	protected override void __n2fd3af2f7f7fee02869ec752()
	{
		this.giu();
		this.ghr = true;
		if (!this.ghw)
		{
			if (this.failed != null)
			{
				this.failed(this);
			}
		}
		else if (string.IsNullOrEmpty(this.gij.Text))
		{
			if (this.error != null)
			{
				this.error(this, StringResources.esp(563527297));
			}
		}
		else if (this.chartTable == null || this.chartTable.kuc() == 0)
		{
			if (this.error != null)
			{
				this.error(this, StringResources.esp(563527233));
			}
		}
	}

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
		public SummaryView.WorkerState context;

		public RowResult[] results;

		public object completed;

		public ParallelState()
		{
		}
	}
}
