using System;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;

/// <summary>
/// Report page 0 of MainForm5: the whole year's work-time table of all employees, as TimesheetView
/// builds it for a month. The first row is the year's balance, the second the year's time sheet
/// and the third their difference (overtime).
/// </summary>
internal sealed class ListPanel : ReportBase
{
	private ReportBase.FinishedHandler finished;
	private ReportBase.FailedHandler failed;
	private ReportBase.ErrorHandler error;

	public void AddFinished(ReportBase.FinishedHandler handler) { this.finished += handler; }
	public void RemoveFinished(ReportBase.FinishedHandler handler) { this.finished -= handler; }
	public override void AddFailed(ReportBase.FailedHandler handler) { this.failed += handler; }
	public override void RemoveFailed(ReportBase.FailedHandler handler) { this.failed -= handler; }
	public void AddError(ReportBase.ErrorHandler handler) { this.error += handler; }
	public void RemoveError(ReportBase.ErrorHandler handler) { this.error -= handler; }

	public override bool IsResultCurrent()
	{
		return this.resultReady && this.yearFromComboBox.SelectedValue != null && (short)this.yearFromComboBox.SelectedValue == this.lastYearFrom;
	}

	/// <summary>
	/// Copies without column 20, the hidden sort key.
	/// </summary>
	public override DataTable BuildPrimaryTable()
	{
		if (this.hoursTable == null)
			return null;
		DataTable table = this.hoursTable.Copy();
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
		if (string.IsNullOrEmpty(this.yearFromComboBox.Text))
		{
			this.ReportInputErrors();
			return;
		}
		this.ResetResults();
		base.BeginLoad();
	}

	protected override void OnDoWork(BackgroundWorker worker, DoWorkEventArgs args)
	{
		short year = this.GetYearFrom();
		DataRow hoursRow = this.hoursTable.NewRow();
		this.hoursTable.Rows.Add(hoursRow);
		DataRow daysRow = this.daysTable.NewRow();
		this.daysTable.Rows.Add(daysRow);
		hoursRow[0] = StringResources.esp(563544065);
		daysRow[0] = StringResources.esp(563544065);
		HoursComparison summary = new HoursComparison(year);
		this.succeeded = summary.IsLoaded();
		this.errorMessage = summary.GetErrorMessage();
		if (!this.succeeded || worker.CancellationPending)
		{
			args.Cancel = true;
			return;
		}
		this.FillRows(ref hoursRow, ref daysRow, summary);
		this.ShowProgress(this.progressValue += 5);
		hoursRow = this.hoursTable.NewRow();
		this.hoursTable.Rows.Add(hoursRow);
		daysRow = this.daysTable.NewRow();
		this.daysTable.Rows.Add(daysRow);
		TimeSheetWorker sheet = new TimeSheetWorker(year);
		sheet.AddProgressHandler(new ProgressCallback(this.ShowProgress));
		sheet.RunWork(worker, args);
		this.succeeded = sheet.IsLoaded();
		this.errorMessage = sheet.GetErrorMessage();
		if (!this.succeeded || worker.CancellationPending)
		{
			args.Cancel = true;
			return;
		}
		this.FillRows(ref hoursRow, ref daysRow, sheet);
		this.CompleteRows(ref this.hoursTable, ref this.daysTable);
		this.hoursTable.Rows.Add(this.hoursTable.NewRow());
		this.daysTable.Rows.Add(this.daysTable.NewRow());
		this.AddTotals(ref this.hoursTable, ref this.daysTable, 0, 1, 2);
	}

	protected override void OnWorkCompleted(object sender, RunWorkerCompletedEventArgs e)
	{
		base.OnWorkCompleted(sender, e);
		if (this.resultReady)
		{
			this.resultGrid.Columns[20].Visible = false;
			this.HighlightTotals();
			this.ShowResults();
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
		this.lastYearFrom = (short)this.yearFromComboBox.SelectedValue;
		if (this.finished != null)
			this.finished(this);
	}

	/// <summary>
	/// The hours/days choice is saved in this page's slot, ListShowsHours.
	/// </summary>
	protected override void OnModeChanged(object sender, EventArgs e)
	{
		RadioButton button = (RadioButton)sender;
		if (button.Name == StringResources.esp(563524956) && button.Checked)
			SettingsStore2.ListShowsHours(true);
		else if (button.Name == StringResources.esp(563524943) && button.Checked)
			SettingsStore2.ListShowsHours(false);
		base.OnModeChanged(sender, e);
		this.HighlightTotals();
	}

	protected override void OnSortRequested(object sender, EventArgs e)
	{
		if (this.resultGrid.SortedColumn.Index != 20)
			this.resultGrid.Sort(this.resultGrid.Columns[20], ListSortDirection.Ascending);
		this.HighlightTotals();
	}

	private void HighlightTotals()
	{
		foreach (DataGridViewRow row in this.resultGrid.Rows)
		{
			if (row.Cells[0].Value.ToString() == StringResources.esp(563544065))
			{
				row.DefaultCellStyle.BackColor = this.normalWorkColor;
				row.DefaultCellStyle.Font = this.highlightFont;
			}
			else if (row.Cells[0].Value.ToString() == StringResources.esp(563525322))
			{
				row.DefaultCellStyle.BackColor = this.overtimeColor;
				row.DefaultCellStyle.Font = this.highlightFont;
			}
		}
	}

	protected override void RestoreOptions()
	{
		this.ApplyLayout(SettingsStore2.ListShowsHours());
	}

	protected override void ReportInputErrors()
	{
		this.HideProgress();
		this.inputErrorsShown = true;
		if (!this.succeeded)
		{
			if (this.failed != null)
				this.failed(this);
		}
		else if (string.IsNullOrEmpty(this.yearFromComboBox.Text) && this.error != null)
		{
			this.error(this, StringResources.esp(563527297));
		}
	}
}
