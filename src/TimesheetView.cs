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
	private ReportBase.FinishedHandler finished;

	private ReportBase.FailedHandler failed;

	private ReportBase.ErrorHandler error;

	private byte selectedPeriod;

	public TimesheetView()
	{
		this.gif.Visible = true;
	}

	/// <summary>
	/// Lock-free add. If another thread swaps the delegate between the read and the exchange, the
	/// loop retries with the newer value.
	/// </summary>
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

	/// <summary>
	/// True only while the grid still matches the selection saved at the end of the last run. It
	/// turns false as soon as another item or period is picked. The period is stored 1-based, hence
	/// SelectedIndex + 1.
	/// </summary>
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
			// Callers get a copy, so their edits never reach the table the grid shows. The copy
			// drops column 20, the hidden sort key.
			DataTable table = this.ghi.Copy();
			table.Columns.RemoveAt(20);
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
			table.Columns.RemoveAt(20);
			return table;
		}
	}

	protected override void __nec41404e7d23b36435286d9b()
	{
		// With nothing selected, no work is started and the finish path reports the problem.
		if (string.IsNullOrEmpty(this.gij.Text))
		{
			this.__n2fd3af2f7f7fee02869ec752();
			return;
		}
		this.gir();
		base.__nec41404e7d23b36435286d9b();
	}

	/// <summary>
	/// Runs on the worker thread and builds the rows in order: the first summary row, the timesheet
	/// row, the giq pass, then a trailing row filled by the final call. Cancellation is checked
	/// between stages, so a cancelled run keeps the rows added so far.
	/// </summary>
	protected override void __nffc5d415e4a2b10166faa671(BackgroundWorker worker, DoWorkEventArgs args)
	{
		if (worker.CancellationPending)
		{
			args.Cancel = true;
			return;
		}
		// The row is added before it is filled, so it stays in the table even when filling fails.
		DataRow hoursRow = this.ghi.NewRow();
		this.ghi.Rows.Add(hoursRow);
		DataRow daysRow = this.ghj.NewRow();
		this.ghj.Rows.Add(daysRow);
		this.FillSummaryRows(ref hoursRow, ref daysRow);
		// On failure the run is cancelled. The completed handler then keeps the message in ghx and
		// does not overwrite it with ghz.
		if (!this.ghw)
		{
			args.Cancel = true;
			return;
		}
		hoursRow = this.ghi.NewRow();
		this.ghi.Rows.Add(hoursRow);
		daysRow = this.ghj.NewRow();
		this.ghj.Rows.Add(daysRow);
		if (worker.CancellationPending)
		{
			args.Cancel = true;
			return;
		}
		this.FillSummaryRows(ref hoursRow, ref daysRow, worker, args);
		if (!this.ghw)
		{
			args.Cancel = true;
			return;
		}
		if (worker.CancellationPending)
		{
			args.Cancel = true;
			return;
		}
		this.giq(ref this.ghi, ref this.ghj);
		if (worker.CancellationPending)
		{
			args.Cancel = true;
			return;
		}
		hoursRow = this.ghi.NewRow();
		this.ghi.Rows.Add(hoursRow);
		daysRow = this.ghj.NewRow();
		this.ghj.Rows.Add(daysRow);
		this.__n9290fa89873016b6e27746db(ref this.ghi, ref this.ghj, 0, 1, 2);
	}

	protected override void __nffc5d415e4a2b10166faa671(object sender, RunWorkerCompletedEventArgs e)
	{
		base.__nffc5d415e4a2b10166faa671(sender, e);
		if (this.ghs)
		{
			// Column 20 only drives ordering, so it is hidden from the user.
			this.gii.Columns[20].Visible = false;
			this.HighlightTotals();
			this.__nb79ab33ebe62cf911ba9bfb2();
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
		// A selected value must exist here, because it is unboxed to short.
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
		// The hours/days choice is saved through dsv before the base handler runs.
		if (button.Name == StringResources.esp(563524956) && button.Checked)
		{
			SettingsStore2.dsv(true);
		}
		else if (button.Name == StringResources.esp(563524943) && button.Checked)
		{
			SettingsStore2.dsv(false);
		}
		base.__n8fb3e24f80c7007dab5775f2(sender, e);
		this.HighlightTotals();
	}

	protected override void __n305f9d3f376cd1948fbf98c7(object sender, EventArgs e)
	{
		// Whatever column the user sorts by, the grid goes back to ascending order on column 20.
		// Sorting reorders rows, so highlighting is applied again.
		if (this.gii.SortedColumn.Index != 20)
		{
			this.gii.Sort(this.gii.Columns[20], ListSortDirection.Ascending);
		}
		this.HighlightTotals();
	}

	protected override void __nffc5d415e4a2b10166faa671(object sender, ProgressChangedEventArgs e)
	{
		// Each progress report adds the range end to the running total ghk.
		ghk += ((RangeEventArgs)e.UserState).End;
		gip(ghk);
	}

	private void HighlightTotals()
	{
		// Every first cell must hold a value, since ToString is called on it. Only the two summary
		// labels get the colour and font.
		foreach (DataGridViewRow row in this.gii.Rows)
		{
			if (row.Cells[0].Value.ToString() == StringResources.esp(563544065))
			{
				row.DefaultCellStyle.BackColor = ghp;
				row.DefaultCellStyle.Font = gho;
			}
			else if (row.Cells[0].Value.ToString() == StringResources.esp(563525322))
			{
				row.DefaultCellStyle.BackColor = ghq;
				row.DefaultCellStyle.Font = gho;
			}
		}
	}

	private void FillSummaryRows(ref DataRow hoursRow, ref DataRow daysRow)
	{
		short code = this.kjd();
		// This label is the one HighlightTotals looks for to style the row.
		hoursRow[0] = StringResources.esp(563544065);
		daysRow[0] = StringResources.esp(563544065);
		var summary = new HoursComparison(code);
		this.ghw = ((EmployeeLeaveBase)summary).__nc5a008305424a35a9cdc202a();
		this.ghx = ((EmployeeLeaveBase)summary).__nc5a008305424a35a9cdc202a();
		if (!this.ghw)
		{
			return;
		}
		this.gip(ref hoursRow, ref daysRow, summary);
		// Adds 5 to the running progress total and reports it.
		this.gip(this.ghk += 5);
	}

	/// <summary>
	/// Runs the timesheet synchronously on the worker thread and forwards its progress through gip.
	/// </summary>
	private void FillSummaryRows(ref DataRow hoursRow, ref DataRow daysRow, BackgroundWorker worker, DoWorkEventArgs args)
	{
		var sheet = new TimeSheetWorker(this.kjd(), this.kjb());
		sheet.AddProgressHandler(new ProgressCallback(this.gip));
		sheet.RunWork(worker, args);
		this.ghw = ((EmployeeLeaveBase)sheet).__nc5a008305424a35a9cdc202a();
		this.ghx = ((EmployeeLeaveBase)sheet).__nc5a008305424a35a9cdc202a();
		if (!this.ghw)
		{
			args.Cancel = true;
			return;
		}
		this.gip(ref hoursRow, ref daysRow, sheet);
	}

	protected override void __n99a6c19292766ad2c476ba1e()
	{
		bool showDays = SettingsStore2.dsv();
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
			return;
		}
		if (string.IsNullOrEmpty(this.gij.Text) && this.error != null)
		{
			this.error(this, StringResources.esp(563527297));
		}
	}
}
