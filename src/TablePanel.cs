using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;

/// <summary>
/// Report page 8 of MainForm5: work statistics of each employee over a range of months, one row per
/// employee with a schedule in the range, as SummaryController lists them for a year. Leave
/// allowances come from the balance of the range's last year, the other times from the time sheet
/// of the range.
/// </summary>
internal sealed class TablePanel : ReportBase
{
	private ReportBase.FinishedHandler finished;
	private ReportBase.FailedHandler failed;
	private ReportBase.ErrorHandler error;
	private byte lastMonthFrom;
	private short lastYearTo;
	private byte lastMonthTo;
	private List<string> employees;
	private ListSortDirection sortDirection;
	private int sortColumn;

	public TablePanel()
	{
		this.monthFromComboBox.Visible = true;
		this.monthToComboBox.Visible = true;
		this.yearToComboBox.Visible = true;
	}

	public void AddFinished(ReportBase.FinishedHandler handler) { this.finished += handler; }
	public void RemoveFinished(ReportBase.FinishedHandler handler) { this.finished -= handler; }
	public override void AddFailed(ReportBase.FailedHandler handler) { this.failed += handler; }
	public override void RemoveFailed(ReportBase.FailedHandler handler) { this.failed -= handler; }
	public void AddError(ReportBase.ErrorHandler handler) { this.error += handler; }
	public void RemoveError(ReportBase.ErrorHandler handler) { this.error -= handler; }

	/// <summary>
	/// The start month, end year and end month of the last run (GetLevel is its start year).
	/// </summary>
	public byte GetPeriodIndex() { return this.lastMonthFrom; }
	public short GetYearValue() { return this.lastYearTo; }
	public byte GetGroupIndex() { return this.lastMonthTo; }

	public override bool IsResultCurrent()
	{
		// A null selection, or any of the four values differing from the last run, makes the
		// result not current.
		return this.resultReady && this.yearFromComboBox.SelectedValue != null && (short)this.yearFromComboBox.SelectedValue == this.lastYearFrom
			&& this.GetMonthFrom() == this.lastMonthFrom && this.yearToComboBox.SelectedValue != null
			&& (short)this.yearToComboBox.SelectedValue == this.lastYearTo && this.GetMonthTo() == this.lastMonthTo;
	}

	/// <summary>
	/// Copies without column 20, the hidden sort key.
	/// </summary>
	public override DataTable BuildPrimaryTable()
	{
		if (this.hoursTable == null)
			return null;
		DataTable table = this.hoursTable.Copy();
		// Column 0 is the name and 1 to 19 the figures, so 20 is the sort key.
		table.Columns.RemoveAt(20);
		return table;
	}

	public override DataTable BuildSecondaryTable()
	{
		if (this.daysTable == null)
			return null;
		DataTable table = this.daysTable.Copy();
		table.Columns.RemoveAt(20);
		return table;
	}

	protected override void BeginLoad()
	{
		// A blank year stops before any load and reports the missing input.
		if (string.IsNullOrEmpty(this.yearFromComboBox.Text) || string.IsNullOrEmpty(this.yearToComboBox.Text))
		{
			this.ReportInputErrors();
			return;
		}
		this.succeeded = EmployeeDataAccess.LoadEmployeesForRange(new DateTime(this.GetYearFrom(), this.GetMonthFrom(), 1),
			new DateTime(this.GetYearTo(), this.GetMonthTo(), 1), out this.employees, out this.errorMessage);
		// An empty employee list is reported too; with succeeded still true it raises error, not
		// failed.
		if (!this.succeeded || this.employees.Count == 0)
		{
			this.ReportInputErrors();
			return;
		}
		this.progressCounter = new ProgressCounter(95, this.employees.Count + 1);
		this.progressCounter.Advance(5f);
		this.progressCounter.TakeWholeSteps();
		this.ShowProgress(this.progressCounter.GetWholeCount());
		// Old rows go before the worker starts adding new ones.
		this.ClearRows();
		base.BeginLoad();
	}

	protected override void OnDoWork(BackgroundWorker worker, DoWorkEventArgs args)
	{
		short yearFrom = this.GetYearFrom(), yearTo = this.GetYearTo();
		byte monthFrom = this.GetMonthFrom(), monthTo = this.GetMonthTo();
		foreach (string name in this.employees)
		{
			// Checked once per employee; rows already added stay.
			if (worker.CancellationPending)
			{
				args.Cancel = true;
				return;
			}
			// The balance is always that of the end year, even when the range starts in an earlier
			// year.
			HoursComparison summary = new HoursComparison(name, yearTo);
			TimeSheetWorker sheet = new TimeSheetWorker(name, yearFrom, monthFrom, yearTo, monthTo);
			// The time sheet runs only when the balance loaded.
			if (summary.IsLoaded())
				sheet.RunWork(worker, args);
			// The balance failure is reported before a sheet failure; either one ends the whole
			// run with the rows added so far.
			EmployeeLeaveBase failedSource = !summary.IsLoaded() ? (EmployeeLeaveBase)summary : !sheet.IsLoaded() ? sheet : null;
			if (failedSource != null)
			{
				this.succeeded = false;
				this.errorMessage = failedSource.GetErrorMessage();
				return;
			}
			// The first value adds paid on-call time to no-activity time; paid on-call also has
			// its own column.
			TimeSpan[] values = { sheet.GetNoActivity() + sheet.GetPaidOnCall(), summary.GetVacation(), summary.GetAdditionalVacation(), sheet.GetSickLeave(),
				summary.GetCare(), summary.GetMedicalExam(), summary.GetTraining(), sheet.GetOverTime(), sheet.GetDayTime(), sheet.GetNightTime(),
				sheet.GetOnCall(), sheet.GetPaidOnCall(), sheet.GetAbsence(), sheet.GetJustifiedAbsence(), sheet.GetVacationOnRequest(),
				sheet.GetParentalLeave(), sheet.GetMaternityLeave(), sheet.GetUnpaidLeave(), sheet.GetOccasionalLeave() };
			DataRow hoursRow = this.hoursTable.NewRow();
			DataRow daysRow = this.daysTable.NewRow();
			hoursRow[0] = name;
			daysRow[0] = name;
			for (int i = 0; i < values.Length; i++)
			{
				// Columns start at 1 because column 0 holds the name.
				hoursRow[i + 1] = values[i];
				// Days are counted at 8 hours: 12 hours give 1.5 days.
				daysRow[i + 1] = values[i].TotalHours / 8;
			}
			this.hoursTable.Rows.Add(hoursRow);
			this.daysTable.Rows.Add(daysRow);
			this.AdvanceProgress();
		}
	}

	protected override void OnWorkCompleted(object sender, RunWorkerCompletedEventArgs e)
	{
		base.OnWorkCompleted(sender, e);
		if (this.resultReady)
		{
			// The sort key is hidden, then the recorded column and direction are applied.
			this.resultGrid.Columns[20].Visible = false;
			this.resultGrid.Sort(this.resultGrid.Columns[this.sortColumn], this.sortDirection);
			this.FormatRows();
		}
		else
		{
			this.HideProgress();
			this.succeeded = false;
			if (e.Error != null)
				this.errorMessage = e.Error.Message;
			else if (e.Cancelled && string.IsNullOrEmpty(this.errorMessage))
				this.errorMessage = this.cancelledMessage;
		}
		// Recorded on failure and cancel too; resultReady still keeps IsResultCurrent false then.
		this.lastYearFrom = (short)this.yearFromComboBox.SelectedValue;
		this.lastMonthFrom = this.GetMonthFrom();
		this.lastYearTo = (short)this.yearToComboBox.SelectedValue;
		this.lastMonthTo = this.GetMonthTo();
		if (this.finished != null)
			this.finished(this);
	}

	/// <summary>
	/// The hours/days choice is saved in this page's slot, TableShowsHours.
	/// </summary>
	protected override void OnModeChanged(object sender, EventArgs e)
	{
		RadioButton button = (RadioButton)sender;
		// Only the button being checked saves the choice; the unchecked one's event changes
		// nothing.
		if (button.Name == StringResources.esp(563524956) && button.Checked)
			SettingsStore2.TableShowsHours(true);
		else if (button.Name == StringResources.esp(563524943) && button.Checked)
			SettingsStore2.TableShowsHours(false);
		base.OnModeChanged(sender, e);
		// Reapplies the recorded sort after the switch, but not before the grid has any columns.
		if (this.resultGrid.Columns.Count > 0)
			this.resultGrid.Sort(this.resultGrid.Columns[this.sortColumn], this.sortDirection);
	}

	/// <summary>
	/// Records the sort, applied after a run or a view switch: the same column flips the direction,
	/// a new one starts ascending.
	/// </summary>
	protected override void OnHeaderClicked(object sender, DataGridViewCellMouseEventArgs e)
	{
		// Only records the choice; the grid is sorted after the next run or view switch.
		if (e.ColumnIndex != this.sortColumn)
		{
			this.sortColumn = e.ColumnIndex;
			this.sortDirection = ListSortDirection.Ascending;
		}
		else
		{
			this.sortDirection = this.sortDirection == ListSortDirection.Ascending ? ListSortDirection.Descending : ListSortDirection.Ascending;
		}
	}

	protected override void OnFilterOneChanged(object sender, EventArgs e) { this.SyncFromSelection(); }
	protected override void OnFilterTwoChanged(object sender, EventArgs e) { this.SyncFromSelection(); }
	protected override void OnFilterThreeChanged(object sender, EventArgs e) { this.SyncToSelection(); }
	protected override void OnFilterFourChanged(object sender, EventArgs e) { this.SyncToSelection(); }

	protected override void RestoreOptions()
	{
		this.ApplyLayout(SettingsStore2.TableShowsHours());
	}

	protected override void ReportInputErrors()
	{
		this.HideProgress();
		this.inputErrorsShown = true;
		// A failed load raises failed; otherwise error gets one message for a blank year and
		// another for an empty employee list.
		if (!this.succeeded)
		{
			if (this.failed != null)
				this.failed(this);
		}
		else if (this.error != null)
		{
			this.error(this, StringResources.esp(string.IsNullOrEmpty(this.yearFromComboBox.Text) || string.IsNullOrEmpty(this.yearToComboBox.Text) ? 563527297 : 563527233));
		}
	}
}
