/*
 * Report form that, once a year and an employee are chosen, fills two parallel tables, hoursTable
 * and daysTable, on a background worker. BeginLoad checks the inputs and starts the load. OnDoWork
 * appends a money-summary row pair, then time-sheet rows, then a totals row. OnWorkCompleted then
 * shows the grid or records an error message, remembers the inputs of the run and raises finished.
 * Listeners attach through compare-and-swap add and remove methods. Column 20 is removed from
 * exported copies, hidden in the grid and used as the forced sort column.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Threading;
using System.Windows.Forms;

internal sealed class ScheduleForm : ReportBase
{
	/// <summary>
	/// Raised at the end of OnWorkCompleted, after the run's inputs are recorded; failed and
	/// warning are raised only by ReportInputErrors.
	/// </summary>
	private FinishedHandler finished;
	private FailedHandler failed;
	private ErrorHandler warning;
	/// <summary>
	/// Month index plus one from the last completed run; for example, a SelectedIndex of 0 is
	/// stored as 1.
	/// </summary>
	private byte lastLevel;
	private string lastText;
	public ScheduleForm()
	{
		this.monthFromComboBox.Visible = true;
		this.employeeComboBox.Visible = true;
	}
	/// <summary>
	/// Builds the combined delegate from a snapshot and publishes it only if the field still holds
	/// that snapshot; if another thread changed the field meanwhile, it retries with the value that
	/// won, so no concurrent add is lost.
	/// </summary>
	public void AddFinished(FinishedHandler handler)
	{
		FinishedHandler current = this.finished;
		FinishedHandler expected;
		do
		{
			expected = current;
			FinishedHandler value = (FinishedHandler)Delegate.Combine(expected, handler);
			current = Interlocked.CompareExchange<FinishedHandler>(ref this.finished, value, expected);
		}
		while (current != expected);
	}
	/// <summary>
	/// Same compare-and-swap loop as AddFinished, using Delegate.Remove; removing a handler that
	/// was never added leaves the list as it was.
	/// </summary>
	public void RemoveFinished(FinishedHandler handler)
	{
		FinishedHandler current = this.finished;
		FinishedHandler expected;
		do
		{
			expected = current;
			FinishedHandler value = (FinishedHandler)Delegate.Remove(expected, handler);
			current = Interlocked.CompareExchange<FinishedHandler>(ref this.finished, value, expected);
		}
		while (current != expected);
	}
	/// <summary>
	/// Same lock-free combine loop as AddFinished, applied to the failed field.
	/// </summary>
	public override void AddFailed(FailedHandler handler)
	{
		FailedHandler current = this.failed;
		FailedHandler expected;
		do
		{
			expected = current;
			FailedHandler value = (FailedHandler)Delegate.Combine(expected, handler);
			current = Interlocked.CompareExchange<FailedHandler>(ref this.failed, value, expected);
		}
		while (current != expected);
	}
	public override void RemoveFailed(FailedHandler handler)
	{
		FailedHandler current = this.failed;
		FailedHandler expected;
		do
		{
			expected = current;
			FailedHandler value = (FailedHandler)Delegate.Remove(expected, handler);
			current = Interlocked.CompareExchange<FailedHandler>(ref this.failed, value, expected);
		}
		while (current != expected);
	}
	/// <summary>
	/// Same lock-free combine loop, applied to the warning field raised by ReportInputErrors.
	/// </summary>
	public void AddError(ErrorHandler handler)
	{
		ErrorHandler current = this.warning;
		ErrorHandler expected;
		do
		{
			expected = current;
			ErrorHandler value = (ErrorHandler)Delegate.Combine(expected, handler);
			current = Interlocked.CompareExchange<ErrorHandler>(ref this.warning, value, expected);
		}
		while (current != expected);
	}
	public void RemoveError(ErrorHandler handler)
	{
		ErrorHandler current = this.warning;
		ErrorHandler expected;
		do
		{
			expected = current;
			ErrorHandler value = (ErrorHandler)Delegate.Remove(expected, handler);
			current = Interlocked.CompareExchange<ErrorHandler>(ref this.warning, value, expected);
		}
		while (current != expected);
	}
	public byte GetLastLevel()
	{
		return this.lastLevel;
	}
	public string GetLastText()
	{
		return this.lastText;
	}
	/// <summary>
	/// True only after a successful run whose year, month and employee still match the controls; a
	/// null SelectedValue gives false before the cast. Example: SelectedIndex 2 matches a lastLevel
	/// of 3.
	/// </summary>
	public override bool IsResultCurrent()
	{
		return this.resultReady && this.yearFromComboBox.SelectedValue != null && (short)this.yearFromComboBox.SelectedValue == this.lastYearFrom && (int)(this.monthFromComboBox.SelectedIndex + 1) == (int)this.lastLevel && this.employeeComboBox.Text == this.lastText;
	}
	/// <summary>
	/// Returns a copy, so removing column 20 leaves hoursTable, which the grid still uses, intact;
	/// returns null before any load.
	/// </summary>
	public override DataTable BuildPrimaryTable()
	{
		if (this.hoursTable == null)
		{
			return null;
		}
		DataTable dataTable = this.hoursTable.Copy();
		dataTable.Columns.RemoveAt(20);
		return dataTable;
	}
	public override DataTable BuildSecondaryTable()
	{
		if (this.daysTable == null)
		{
			return null;
		}
		DataTable dataTable = this.daysTable.Copy();
		dataTable.Columns.RemoveAt(20);
		return dataTable;
	}
	protected override void BeginLoad()
	{
		// Both fields are required. ReportInputErrors decides which warning or failure to raise.
		if (string.IsNullOrEmpty(this.yearFromComboBox.Text) || string.IsNullOrEmpty(this.employeeComboBox.Text))
		{
			this.ReportInputErrors();
			return;
		}
		// Results of the previous run are reset before the base class starts the background work.
		this.ResetResults();
		base.BeginLoad();
	}
	/// <summary>
	/// Rows are appended in a fixed order: money summary, then time sheet, then a final row after
	/// CompleteRows. succeeded is rechecked after each stage, and any failure cancels the run.
	/// </summary>
	protected override void OnDoWork(BackgroundWorker worker, DoWorkEventArgs e)
	{
		if (worker.CancellationPending || !this.succeeded)
		{
			e.Cancel = true;
			return;
		}
		// Each stage receives a fresh row pair that is already in its table and is passed by ref,
		// so the fill methods write straight into the rows.
		DataRow dataRow = this.hoursTable.NewRow();
		this.hoursTable.Rows.Add(dataRow);
		DataRow secondaryRow = this.daysTable.NewRow();
		this.daysTable.Rows.Add(secondaryRow);
		this.FillMoneySummary(ref dataRow, ref secondaryRow);
		if (!this.succeeded)
		{
			e.Cancel = true;
			return;
		}
		dataRow = this.hoursTable.NewRow();
		this.hoursTable.Rows.Add(dataRow);
		secondaryRow = this.daysTable.NewRow();
		this.daysTable.Rows.Add(secondaryRow);
		// Cancellation is checked again between the money stage and the longer time-sheet stage.
		if (worker.CancellationPending)
		{
			e.Cancel = true;
			return;
		}
		this.FillTimeSheet(ref dataRow, ref secondaryRow, worker, e);
		if (!this.succeeded)
		{
			e.Cancel = true;
			return;
		}
		this.CompleteRows(ref this.hoursTable, ref this.daysTable);
		// The last pair is appended after CompleteRows, just before AddTotals runs.
		dataRow = this.hoursTable.NewRow();
		this.hoursTable.Rows.Add(dataRow);
		secondaryRow = this.daysTable.NewRow();
		this.daysTable.Rows.Add(secondaryRow);
		this.AddTotals(ref this.hoursTable, ref this.daysTable, 0, 1, 2);
	}
	protected override void OnWorkCompleted(object sender, RunWorkerCompletedEventArgs e)
	{
		// The base handler runs first and determines resultReady, which chooses the branch below.
		base.OnWorkCompleted(sender, e);
		if (this.resultReady)
		{
			this.resultGrid.Columns[20].Visible = false;
			this.HighlightSummaryRows();
			this.ShowResults();
		}
		else
		{
			this.HideProgress();
			this.succeeded = false;
			// An exception's message wins; the cancelled message is used only when no stage has
			// already set errorMessage.
			if (e.Error != null)
			{
				this.errorMessage = e.Error.Message;
			}
			else
			{
				if (e.Cancelled && string.IsNullOrEmpty(this.errorMessage))
				{
					this.errorMessage = this.cancelledMessage;
				}
			}
		}
		// Recorded on success and failure alike. IsResultCurrent also needs resultReady, so a failed run
		// never counts as current.
		this.lastYearFrom = (short)this.yearFromComboBox.SelectedValue;
		this.lastLevel = (byte)(this.monthFromComboBox.SelectedIndex + 1);
		this.lastText = this.employeeComboBox.Text;
		// Raised after the inputs are stored, so handlers can call IsResultCurrent, GetLastLevel
		// and GetLastText.
		if (this.finished != null)
		{
			this.finished(this);
		}
	}
	/// <summary>
	/// Saves whether hours are shown, based on which radio button became checked; other buttons
	/// change no setting. Highlighting is reapplied after the base handler runs.
	/// </summary>
	protected override void OnModeChanged(object sender, EventArgs e)
	{
		RadioButton radioButton = (RadioButton)sender;
		if (radioButton.Name == StringResources.GetString(563524956) && radioButton.Checked)
		{
			SettingsStore2.ScheduleFormShowsHours(true);
		}
		else
		{
			if (radioButton.Name == StringResources.GetString(563524943) && radioButton.Checked)
			{
				SettingsStore2.ScheduleFormShowsHours(false);
			}
		}
		base.OnModeChanged(sender, e);
		this.HighlightSummaryRows();
	}
	protected override void OnSortRequested(object sender, EventArgs e)
	{
		// Forces an ascending sort on column 20 unless the grid is already sorted by it, then
		// restyles the summary rows.
		if (this.resultGrid.SortedColumn.Index != 20)
		{
			this.resultGrid.Sort(this.resultGrid.Columns[20], ListSortDirection.Ascending);
		}
		this.HighlightSummaryRows();
	}
	protected override void OnProgressChanged(object sender, ProgressChangedEventArgs e)
	{
		// Accumulates the End of each reported range rather than using ProgressPercentage. For
		// example, Ends of 5 and 10 give progressValue = 15.
		this.progressValue += ((RangeEventArgs)e.UserState).End;
		this.ShowProgress(this.progressValue);
	}
	/// <summary>
	/// The employee list is rebuilt after the base handler applies the filter change.
	/// </summary>
	protected override void OnFilterOneChanged(object sender, EventArgs e)
	{
		base.OnFilterOneChanged(sender, e);
		this.RefreshEmployees();
	}
	/// <summary>
	/// Only rows whose first cell is exactly "SUMA PIENIĘDZY" or "SUMA STRAT" are restyled; both
	/// get highlightFont and differ only in back colour.
	/// </summary>
	private void HighlightSummaryRows()
	{
		foreach (DataGridViewRow dataGridViewRow in this.resultGrid.Rows)
		{
			if (dataGridViewRow.Cells[0].Value.ToString() == "SUMA PIENIĘDZY")
			{
				dataGridViewRow.DefaultCellStyle.BackColor = this.normalWorkColor;
				dataGridViewRow.DefaultCellStyle.Font = this.highlightFont;
			}
			else
			{
				if (dataGridViewRow.Cells[0].Value.ToString() == "SUMA STRAT")
				{
					dataGridViewRow.DefaultCellStyle.BackColor = this.overtimeColor;
					dataGridViewRow.DefaultCellStyle.Font = this.highlightFont;
				}
			}
		}
	}
	/// <summary>
	/// Both rows are labelled before loading, so the label is set even when loading fails.
	/// succeeded and errorMessage are overwritten from the summary, and progress moves by 5 only on
	/// success, for example from 0 to 5.
	/// </summary>
	private void FillMoneySummary(ref DataRow row, ref DataRow secondaryRow)
	{
		row[0] = "SUMA PIENIĘDZY";
		secondaryRow[0] = "SUMA PIENIĘDZY";
		AttendanceSummary2 summary = new AttendanceSummary2(this.GetEmployeeCode(), this.GetYearFrom());
		this.succeeded = summary.IsLoaded();
		this.errorMessage = summary.GetErrorMessage();
		if (!this.succeeded)
		{
			return;
		}
		this.ShowProgress(this.progressValue += 5);
		this.FillRows(ref row, ref secondaryRow, summary);
	}
	private void FillTimeSheet(ref DataRow row, ref DataRow secondaryRow, BackgroundWorker worker, DoWorkEventArgs e)
	{
		// The time sheet runs on the same worker and event args, and it sets e.Cancel itself when
		// loading fails.
		TimeSheetWorker timeSheet = new TimeSheetWorker(this.GetEmployeeCode(), this.GetYearFrom(), this.GetMonthFrom());
		// The time sheet reports its own progress through ShowProgress while it runs.
		timeSheet.AddProgressHandler(new ProgressCallback(this.ShowProgress));
		timeSheet.RunWork(worker, e);
		this.succeeded = timeSheet.IsLoaded();
		this.errorMessage = timeSheet.GetErrorMessage();
		if (!this.succeeded)
		{
			e.Cancel = true;
			return;
		}
		this.FillRows(ref row, ref secondaryRow, timeSheet);
	}
	/// <summary>
	/// Applies the saved hours-or-days choice to the layout.
	/// </summary>
	protected override void RestoreOptions()
	{
		bool flag = SettingsStore2.ScheduleFormShowsHours();
		this.ApplyLayout(flag);
	}
	/// <summary>
	/// A change of data source rebuilds the employee list.
	/// </summary>
	protected override void OnSourceChanged()
	{
		this.RefreshEmployees();
	}
	protected override void ReportInputErrors()
	{
		// A failed state raises failed and nothing else. Otherwise at most one warning is sent,
		// and yearFromComboBox is checked first.
		if (!this.succeeded)
		{
			if (this.failed != null)
			{
				this.failed(this);
			}
			return;
		}
		if (string.IsNullOrEmpty(this.yearFromComboBox.Text))
		{
			if (this.warning != null)
			{
				this.warning(this, "NIE ISTNIEJE W BAZIE");
			}
			return;
		}
		if (string.IsNullOrEmpty(this.employeeComboBox.Text) && this.warning != null)
		{
			this.warning(this, "NIE ISTNIEJE W BAZIE");
		}
	}
}
