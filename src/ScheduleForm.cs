using System;
using System.ComponentModel;
using System.Data;
using System.Threading;
using System.Windows.Forms;

/// <summary>
/// Runs the report on a BackgroundWorker and marks the "SUMA PIENIĘDZY" and "SUMA STRAT" rows.
/// Results are kept until the selection they were built for changes.
/// </summary>
internal sealed class ScheduleForm : ReportBase
{
	private FinishedHandler finished;
	private FailedHandler failed;
	private ErrorHandler warning;
	private byte lastLevel;
	private string lastText;
	public ScheduleForm()
	{
		this.gif.Visible = true;
		this.gig.Visible = true;
	}
	/// <summary>
	/// Lock-free subscribe. CompareExchange swaps only if no other thread changed the delegate
	/// since it was read; otherwise the loop retries, so concurrent Add/Remove calls never lose a
	/// handler. The other Add/Remove pairs follow the same pattern.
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
	public override void AddInvalid(FailedHandler handler)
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
	public override void RemoveInvalid(FailedHandler handler)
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
	public void AddWarning(ErrorHandler handler)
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
	public void RemoveWarning(ErrorHandler handler)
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
	/// True only after a successful run whose inputs still match those recorded on completion. The
	/// level is stored 1-based, so SelectedIndex 0 matches lastLevel 1.
	/// </summary>
	public override bool IsResultCurrent()
	{
		return this.ghs && this.gij.SelectedValue != null && (short)this.gij.SelectedValue == this.ghm && (int)(this.gif.SelectedIndex + 1) == (int)this.lastLevel && this.gig.Text == this.lastText;
	}
	public override DataTable GetPrimaryTable()
	{
		if (this.ghi == null)
		{
			return null;
		}
		// Copy first so that dropping column 20 (the hidden sort key) leaves the grid's bound
		// table intact.
		DataTable dataTable = this.ghi.Copy();
		dataTable.Columns.RemoveAt(20);
		return dataTable;
	}
	public override DataTable GetSecondaryTable()
	{
		if (this.ghj == null)
		{
			return null;
		}
		DataTable dataTable = this.ghj.Copy();
		dataTable.Columns.RemoveAt(20);
		return dataTable;
	}
	protected override void OnStart()
	{
		// Both fields are required. OnValidationFailed decides which warning or failure to raise.
		if (string.IsNullOrEmpty(this.gij.Text) || string.IsNullOrEmpty(this.gig.Text))
		{
			this.OnValidationFailed();
			return;
		}
		this.gir();
		base.OnStart();
	}
	/// <summary>
	/// Rows are appended in a fixed order: money summary, then time sheet, then a final row after
	/// giq. ghw is rechecked after each stage, and any failure cancels the run.
	/// </summary>
	protected override void OnDoWork(BackgroundWorker worker, DoWorkEventArgs e)
	{
		if (worker.CancellationPending || !this.ghw)
		{
			e.Cancel = true;
			return;
		}
		// The row is added before it is filled, so it keeps its position even if filling stops
		// early.
		DataRow dataRow = this.ghi.NewRow();
		this.ghi.Rows.Add(dataRow);
		DataRow secondaryRow = this.ghj.NewRow();
		this.ghj.Rows.Add(secondaryRow);
		this.FillMoneySummary(ref dataRow, ref secondaryRow);
		if (!this.ghw)
		{
			e.Cancel = true;
			return;
		}
		dataRow = this.ghi.NewRow();
		this.ghi.Rows.Add(dataRow);
		secondaryRow = this.ghj.NewRow();
		this.ghj.Rows.Add(secondaryRow);
		if (worker.CancellationPending)
		{
			e.Cancel = true;
			return;
		}
		this.FillTimeSheet(ref dataRow, ref secondaryRow, worker, e);
		if (!this.ghw)
		{
			e.Cancel = true;
			return;
		}
		this.giq(ref this.ghi, ref this.ghj);
		dataRow = this.ghi.NewRow();
		this.ghi.Rows.Add(dataRow);
		secondaryRow = this.ghj.NewRow();
		this.ghj.Rows.Add(secondaryRow);
		// The three calls below use the fixed arguments 0, 1, 2.
		this.__n9290fa89873016b6e27746db(ref this.ghi, ref this.ghj, 0, 1, 2);
	}
	protected override void OnRunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
	{
		base.OnRunWorkerCompleted(sender, e);
		if (this.ghs)
		{
			this.gii.Columns[20].Visible = false;
			this.HighlightSummaryRows();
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
			else
			{
				if (e.Cancelled && string.IsNullOrEmpty(this.ghx))
				{
					this.ghx = this.ghz;
				}
			}
		}
		// Recorded on success and failure alike. IsResultCurrent also needs ghs, so a failed run
		// never counts as current.
		this.ghm = (short)this.gij.SelectedValue;
		this.lastLevel = (byte)(this.gif.SelectedIndex + 1);
		this.lastText = this.gig.Text;
		// Raised in both branches once the inputs are recorded.
		if (this.finished != null)
		{
			this.finished(this);
		}
	}
	protected override void OnRadioChanged(object sender, EventArgs e)
	{
		RadioButton radioButton = (RadioButton)sender;
		// The chosen radio is persisted, and RestoreOptions reads it back on the next start.
		if (radioButton.Name == "grb_ChodzenieDoPracy_W" && radioButton.Checked)
		{
			SettingsStore2.dsw(true);
		}
		else
		{
			if (radioButton.Name == "grb_ChodzenieDoPracy_N" && radioButton.Checked)
			{
				SettingsStore2.dsw(false);
			}
		}
		base.OnRadioChanged(sender, e);
		// Highlighting is matched by the label in column 0, so it is reapplied after anything that
		// can rebind or reorder rows.
		this.HighlightSummaryRows();
	}
	protected override void OnSortClicked(object sender, EventArgs e)
	{
		// Sorts by column 20 only when the grid is not already sorted by it.
		if (this.gii.SortedColumn.Index != 20)
		{
			this.gii.Sort(this.gii.Columns[20], ListSortDirection.Ascending);
		}
		this.HighlightSummaryRows();
	}
	protected override void OnProgressChanged(object sender, ProgressChangedEventArgs e)
	{
		// Accumulates the End of each reported range rather than using ProgressPercentage. For
		// example, Ends of 5 and 10 give ghk = 15.
		this.ghk += ((RangeEventArgs)e.UserState).End;
		this.gip(this.ghk);
	}
	protected override void __n4f9cb5b04dffced72e7e5f2e(object sender, EventArgs e)
	{
		base.__n4f9cb5b04dffced72e7e5f2e(sender, e);
		this.__n08554ba3f76ad992d288728c();
	}
	private void HighlightSummaryRows()
	{
		foreach (DataGridViewRow dataGridViewRow in this.gii.Rows)
		{
			// The label text must match exactly the strings written when the summary rows are
			// filled.
			if (dataGridViewRow.Cells[0].Value.ToString() == "SUMA PIENIĘDZY")
			{
				dataGridViewRow.DefaultCellStyle.BackColor = this.ghp;
				dataGridViewRow.DefaultCellStyle.Font = this.gho;
			}
			else
			{
				if (dataGridViewRow.Cells[0].Value.ToString() == "SUMA STRAT")
				{
					dataGridViewRow.DefaultCellStyle.BackColor = this.ghq;
					dataGridViewRow.DefaultCellStyle.Font = this.gho;
				}
			}
		}
	}
	private void FillMoneySummary(ref DataRow row, ref DataRow secondaryRow)
	{
		row[0] = "SUMA PIENIĘDZY";
		secondaryRow[0] = "SUMA PIENIĘDZY";
		HoursComparison summary = new HoursComparison(this.kjc(), this.kjd());
		this.ghw = ((EmployeeLeaveBase)summary).__nc5a008305424a35a9cdc202a();
		this.ghx = ((EmployeeLeaveBase)summary).__nc5a008305424a35a9cdc202a();
		if (!this.ghw)
		{
			return;
		}
		// Advances progress by a fixed 5 before the money row is filled.
		this.gip(this.ghk += 5);
		this.gip(ref row, ref secondaryRow, summary);
	}
	private void FillTimeSheet(ref DataRow row, ref DataRow secondaryRow, BackgroundWorker worker, DoWorkEventArgs e)
	{
		TimeSheetWorker timeSheet = new TimeSheetWorker(this.kjc(), this.kjd(), this.kjb());
		// The time sheet reports its own progress through gip while it runs.
		timeSheet.AddProgressHandler(new ProgressCallback(this.gip));
		timeSheet.RunWork(worker, e);
		this.ghw = ((EmployeeLeaveBase)timeSheet).__nc5a008305424a35a9cdc202a();
		this.ghx = ((EmployeeLeaveBase)timeSheet).__nc5a008305424a35a9cdc202a();
		if (!this.ghw)
		{
			e.Cancel = true;
			return;
		}
		this.gip(ref row, ref secondaryRow, timeSheet);
	}
	protected override void RestoreOptions()
	{
		bool flag = SettingsStore2.dsw();
		this.giq(flag);
	}
	protected override void OnRefresh()
	{
		this.__n08554ba3f76ad992d288728c();
	}
	protected override void OnValidationFailed()
	{
		// A failed state raises failed and nothing else. Otherwise at most one warning is sent,
		// and gij is checked first.
		if (!this.ghw)
		{
			if (this.failed != null)
			{
				this.failed(this);
			}
			return;
		}
		if (string.IsNullOrEmpty(this.gij.Text))
		{
			if (this.warning != null)
			{
				this.warning(this, "NIE ISTNIEJE W BAZIE");
			}
			return;
		}
		if (string.IsNullOrEmpty(this.gig.Text) && this.warning != null)
		{
			this.warning(this, "NIE ISTNIEJE W BAZIE");
		}
	}
}
