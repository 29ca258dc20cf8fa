/*
 * Builds one timesheet for the chosen year and month in hoursTable and daysTable. BeginLoad checks
 * the year and resets results; OnDoWork then fills a row from AttendanceSummary2 and a row from
 * TimeSheetWorker, runs CompleteRows, and adds a trailing row for AddTotals. Column 20 stays
 * hidden in the grid and is removed from exported copies, and OnSortRequested keeps the grid
 * sorted by it. OnWorkCompleted records the year and month behind the result, restyles the
 * labelled rows and raises the finished callbacks.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Resources;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows.Forms;
using Grafik;
using Microsoft.Win32;

internal sealed class TimesheetView : ReportBase
{
	/// <summary>
	/// Raised after every completed run, successful or not.
	/// </summary>
	private ReportBase.FinishedHandler finished;

	/// <summary>
	/// Raised by ReportInputErrors when succeeded is false.
	/// </summary>
	private ReportBase.FailedHandler failed;

	/// <summary>
	/// Raised by ReportInputErrors with the missing-year message.
	/// </summary>
	private ReportBase.ErrorHandler error;

	/// <summary>
	/// One-based month recorded on completion and compared by IsResultCurrent.
	/// </summary>
	private byte selectedPeriod;

	public TimesheetView()
	{
		// Its selected index plus one becomes selectedPeriod when a run completes.
		this.monthFromComboBox.Visible = true;
	}

	public void AddFinished(ReportBase.FinishedHandler handler)
	{
		// Lock-free subscribe: the combined list is published only if the field still holds the
		// value read; otherwise CompareExchange returns the newer list and the loop retries.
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
		// Same retry loop using Delegate.Remove; an unsubscribed handler leaves the list
		// unchanged.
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
		// Current only when a result exists and both pickers still match lastYearFrom and
		// selectedPeriod from the last completion.
		return (this.resultReady && this.yearFromComboBox.SelectedValue != null) && ((short)this.yearFromComboBox.SelectedValue == lastYearFrom) && this.monthFromComboBox.SelectedIndex + 1 == (int)this.selectedPeriod;
	}

	public override DataTable BuildPrimaryTable()
	{
		if (this.hoursTable == null)
		{
			return null;
		}
		DataTable table = this.hoursTable.Copy();
		// The hidden column 20 is dropped from the copy only, so the view's own table keeps it.
		table.Columns.RemoveAt(20);
		return table;
	}

	public override DataTable BuildSecondaryTable()
	{
		if (this.daysTable == null)
		{
			return null;
		}
		DataTable table = this.daysTable.Copy();
		// Same copy and removal, for the days table.
		table.Columns.RemoveAt(20);
		return table;
	}

	protected override void BeginLoad()
	{
		// No data is loaded before the run, so the year is the only input checked here.
		if (string.IsNullOrEmpty(this.yearFromComboBox.Text))
		{
			this.ReportInputErrors();
			return;
		}
		this.ResetResults();
		base.BeginLoad();
	}

	/// <summary>
	/// Runs on the worker thread and builds the rows in order: the first summary row, the timesheet
	/// row, the CompleteRows pass, then a trailing row filled by the final call. Cancellation is checked
	/// between stages, so a cancelled run keeps the rows added so far.
	/// </summary>
	protected override void OnDoWork(BackgroundWorker worker, DoWorkEventArgs args)
	{
		if (worker.CancellationPending)
		{
			args.Cancel = true;
			return;
		}
		// Both rows are in their tables before FillSummaryRows writes to them, so a failed load
		// leaves a labelled but otherwise empty row.
		DataRow hoursRow = this.hoursTable.NewRow();
		this.hoursTable.Rows.Add(hoursRow);
		DataRow daysRow = this.daysTable.NewRow();
		this.daysTable.Rows.Add(daysRow);
		this.FillSummaryRows(ref hoursRow, ref daysRow);
		// On failure the run is cancelled. The completed handler then keeps the message in errorMessage and
		// does not overwrite it with cancelledMessage.
		if (!this.succeeded)
		{
			args.Cancel = true;
			return;
		}
		// The timesheet rows are added before the cancellation check, so a cancel here leaves them
		// empty.
		hoursRow = this.hoursTable.NewRow();
		this.hoursTable.Rows.Add(hoursRow);
		daysRow = this.daysTable.NewRow();
		this.daysTable.Rows.Add(daysRow);
		if (worker.CancellationPending)
		{
			args.Cancel = true;
			return;
		}
		this.FillSummaryRows(ref hoursRow, ref daysRow, worker, args);
		if (!this.succeeded)
		{
			args.Cancel = true;
			return;
		}
		if (worker.CancellationPending)
		{
			args.Cancel = true;
			return;
		}
		// Runs only after both data rows exist, and receives both tables by reference.
		this.CompleteRows(ref this.hoursTable, ref this.daysTable);
		if (worker.CancellationPending)
		{
			args.Cancel = true;
			return;
		}
		// The trailing row exists before AddTotals receives both tables and the indexes 0, 1 and
		// 2.
		hoursRow = this.hoursTable.NewRow();
		this.hoursTable.Rows.Add(hoursRow);
		daysRow = this.daysTable.NewRow();
		this.daysTable.Rows.Add(daysRow);
		this.AddTotals(ref this.hoursTable, ref this.daysTable, 0, 1, 2);
	}

	protected override void OnWorkCompleted(object sender, RunWorkerCompletedEventArgs e)
	{
		base.OnWorkCompleted(sender, e);
		if (this.resultReady)
		{
			// The sort column is hidden before the rows are styled and shown.
			this.resultGrid.Columns[20].Visible = false;
			this.HighlightTotals();
			this.ShowResults();
		}
		else
		{
			this.HideProgress();
			this.succeeded = false;
			if (e.Error != null)
			{
				this.errorMessage = e.Error.Message;
			}
			else if (e.Cancelled && string.IsNullOrEmpty(this.errorMessage))
			{
				this.errorMessage = this.cancelledMessage;
			}
		}
		// Recorded on every completion, successful or not, for IsResultCurrent.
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
		// The hours/days choice is saved through TimesheetShowsHours before the base handler runs.
		if (button.Name == StringResources.esp(563524956) && button.Checked)
		{
			SettingsStore2.TimesheetShowsHours(true);
		}
		else if (button.Name == StringResources.esp(563524943) && button.Checked)
		{
			SettingsStore2.TimesheetShowsHours(false);
		}
		base.OnModeChanged(sender, e);
		// Row styling is reapplied after the base handler has run.
		this.HighlightTotals();
	}

	protected override void OnSortRequested(object sender, EventArgs e)
	{
		// Any other sort is replaced by an ascending sort on the hidden column 20, so rows keep
		// that order whatever header was used. Highlighting then follows the new order.
		if (this.resultGrid.SortedColumn.Index != 20)
		{
			this.resultGrid.Sort(this.resultGrid.Columns[20], ListSortDirection.Ascending);
		}
		this.HighlightTotals();
	}

	protected override void OnProgressChanged(object sender, ProgressChangedEventArgs e)
	{
		// Each progress report adds the range end to the running total progressValue.
		progressValue += ((RangeEventArgs)e.UserState).End;
		ShowProgress(progressValue);
	}

	private void HighlightTotals()
	{
		// Rows are matched by the text of their first cell. The first label is the one
		// FillSummaryRows writes, so that row gets normalWorkColor; rows with the second label get
		// overtimeColor.
		foreach (DataGridViewRow row in this.resultGrid.Rows)
		{
			if (row.Cells[0].Value.ToString() == StringResources.esp(563544065))
			{
				row.DefaultCellStyle.BackColor = normalWorkColor;
				row.DefaultCellStyle.Font = highlightFont;
			}
			else if (row.Cells[0].Value.ToString() == StringResources.esp(563525322))
			{
				row.DefaultCellStyle.BackColor = overtimeColor;
				row.DefaultCellStyle.Font = highlightFont;
			}
		}
	}

	private void FillSummaryRows(ref DataRow hoursRow, ref DataRow daysRow)
	{
		short code = this.GetYearFrom();
		// The label is written before loading, so it stays even when loading fails.
		hoursRow[0] = StringResources.esp(563544065);
		daysRow[0] = StringResources.esp(563544065);
		var summary = new AttendanceSummary2(code);
		this.succeeded = summary.IsLoaded();
		// errorMessage is copied whether or not loading succeeded.
		this.errorMessage = summary.GetErrorMessage();
		if (!this.succeeded)
		{
			return;
		}
		this.FillRows(ref hoursRow, ref daysRow, summary);
		// Adds 5 to the running progressValue and shows the new total, only after a successful
		// fill.
		this.ShowProgress(this.progressValue += 5);
	}

	/// <summary>
	/// Runs the timesheet synchronously on the worker thread and forwards its progress through ShowProgress.
	/// </summary>
	private void FillSummaryRows(ref DataRow hoursRow, ref DataRow daysRow, BackgroundWorker worker, DoWorkEventArgs args)
	{
		var sheet = new TimeSheetWorker(this.GetYearFrom(), this.GetMonthFrom());
		// ShowProgress receives the sheet's progress reports while RunWork runs.
		sheet.AddProgressHandler(new ProgressCallback(this.ShowProgress));
		sheet.RunWork(worker, args);
		this.succeeded = sheet.IsLoaded();
		this.errorMessage = sheet.GetErrorMessage();
		if (!this.succeeded)
		{
			// Cancels the run here as well; OnDoWork also sets Cancel when it sees succeeded is
			// false.
			args.Cancel = true;
			return;
		}
		this.FillRows(ref hoursRow, ref daysRow, sheet);
	}

	protected override void RestoreOptions()
	{
		// Reads the timesheet's own hours/days setting, kept apart from the summary's.
		bool showHours = SettingsStore2.TimesheetShowsHours();
		this.ApplyLayout(showHours);
	}

	protected override void ReportInputErrors()
	{
		this.HideProgress();
		this.inputErrorsShown = true;
		// A false succeeded raises only failed and returns. Otherwise an empty year raises error
		// with its message.
		if (!this.succeeded)
		{
			if (this.failed != null)
			{
				this.failed(this);
			}
			return;
		}
		if (string.IsNullOrEmpty(this.yearFromComboBox.Text) && this.error != null)
		{
			this.error(this, StringResources.esp(563527297));
		}
	}
}
