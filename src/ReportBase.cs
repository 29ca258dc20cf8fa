using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// Base of the report pages shown in MainForm5: the period and employee filters, the hours/days
/// switch, the result grid over two tables (hours as TimeSpan, days as double, column 0 the row
/// label and the last column the hidden "Lp." sort key) and the BackgroundWorker that fills them.
/// </summary>
internal abstract class ReportBase : UserControl
{
	public delegate void SectionLoadHandler();
	public delegate void FinishedHandler(ReportBase page);
	public delegate void FailedHandler(ReportBase page);
	public delegate void ErrorHandler(ReportBase page, string message);

	protected ComboBox yearFromComboBox;
	protected ComboBox monthFromComboBox;
	protected ComboBox yearToComboBox;
	protected ComboBox monthToComboBox;
	protected ComboBox employeeComboBox;
	protected RadioButton hoursRadioButton;
	protected RadioButton daysRadioButton;
	protected Button runButton;
	protected ProgressBar progressBar;
	protected Label progressLabel;
	protected DataGridView resultGrid;
	protected FlowLayoutPanel filterPanel;
	protected TableLayoutPanel layoutPanel;
	protected BackgroundWorker worker;
	protected DataTable hoursTable;
	protected DataTable daysTable;
	protected bool resultReady;
	protected bool succeeded = true;
	protected bool inputErrorsShown;
	protected string errorMessage;
	protected string cancelledMessage = "Przerwano obliczenia";
	protected short lastYearFrom;
	protected int progressValue;
	protected ProgressCounter progressCounter;
	protected Color normalWorkColor = Color.LightGreen;
	protected Color overtimeColor = Color.LightSalmon;
	protected Font highlightFont;
	private SectionLoadHandler sectionLoad;
	private bool loadingCancelled;

	public string Caption { get; set; }

	protected ReportBase()
	{
		this.highlightFont = new Font(this.Font, FontStyle.Bold);
		this.yearFromComboBox = this.CreateCombo(true);
		this.monthFromComboBox = this.CreateCombo(false);
		this.yearToComboBox = this.CreateCombo(true);
		this.monthToComboBox = this.CreateCombo(false);
		this.employeeComboBox = new ComboBox();
		this.employeeComboBox.Width = 200;
		this.employeeComboBox.Visible = false;
		this.monthFromComboBox.Visible = false;
		this.yearToComboBox.Visible = false;
		this.monthToComboBox.Visible = false;
		this.hoursRadioButton = new RadioButton();
		this.hoursRadioButton.Name = StringResources.GetString(563524956);
		this.hoursRadioButton.Checked = true;
		this.hoursRadioButton.AutoSize = true;
		this.daysRadioButton = new RadioButton();
		this.daysRadioButton.Name = StringResources.GetString(563524943);
		this.daysRadioButton.AutoSize = true;
		this.runButton = new Button();
		this.runButton.AutoSize = true;
		this.progressBar = new ProgressBar();
		this.progressBar.Visible = false;
		this.progressLabel = new Label();
		this.progressLabel.AutoSize = true;
		this.filterPanel = new FlowLayoutPanel();
		this.filterPanel.Dock = DockStyle.Top;
		this.filterPanel.AutoSize = true;
		this.filterPanel.Controls.AddRange(new Control[] { this.yearFromComboBox, this.monthFromComboBox, this.yearToComboBox, this.monthToComboBox,
			this.employeeComboBox, this.hoursRadioButton, this.daysRadioButton, this.runButton, this.progressBar, this.progressLabel });
		this.resultGrid = new DataGridView();
		this.resultGrid.Dock = DockStyle.Fill;
		this.resultGrid.ReadOnly = true;
		this.resultGrid.AllowUserToAddRows = false;
		this.resultGrid.RowHeadersVisible = false;
		this.layoutPanel = new TableLayoutPanel();
		this.layoutPanel.Dock = DockStyle.Fill;
		this.layoutPanel.ColumnCount = 1;
		this.ConfigureLayoutRows();
		this.layoutPanel.Controls.Add(this.resultGrid, 0, 0);
		this.Controls.Add(this.layoutPanel);
		this.Controls.Add(this.filterPanel);
		this.hoursTable = new DataTable();
		this.daysTable = new DataTable();
		this.hoursTable.Columns.Add("", typeof(string));
		this.daysTable.Columns.Add("", typeof(string));
		this.AddColumns();
		this.AddSortColumn(this.hoursTable);
		this.AddSortColumn(this.daysTable);
		this.worker = new BackgroundWorker();
		this.worker.WorkerReportsProgress = true;
		this.worker.WorkerSupportsCancellation = true;
		this.worker.DoWork += (sender, e) => this.OnDoWork((BackgroundWorker)sender, e);
		this.worker.ProgressChanged += this.OnProgressChanged;
		this.worker.RunWorkerCompleted += this.OnWorkCompleted;
		this.runButton.Click += (sender, e) => this.BeginLoad();
		this.hoursRadioButton.CheckedChanged += this.OnModeChanged;
		this.daysRadioButton.CheckedChanged += this.OnModeChanged;
		this.yearFromComboBox.SelectedIndexChanged += this.OnFilterOneChanged;
		this.monthFromComboBox.SelectedIndexChanged += this.OnFilterTwoChanged;
		this.yearToComboBox.SelectedIndexChanged += this.OnFilterThreeChanged;
		this.monthToComboBox.SelectedIndexChanged += this.OnFilterFourChanged;
		this.resultGrid.Sorted += this.OnSortRequested;
		this.resultGrid.ColumnHeaderMouseClick += this.OnHeaderClicked;
		this.resultGrid.CellFormatting += this.OnCellFormatting;
	}

	/// <summary>
	/// Year lists hold the ten years either side of the current one; month lists the twelve
	/// month names. Both start on today's date.
	/// </summary>
	private ComboBox CreateCombo(bool years)
	{
		ComboBox combo = new ComboBox();
		combo.DropDownStyle = ComboBoxStyle.DropDownList;
		if (years)
		{
			DataTable list = new DataTable();
			list.Columns.Add("ROK", typeof(short));
			for (int year = DateTime.Today.Year - 10; year <= DateTime.Today.Year + 10; year++)
				list.Rows.Add((short)year);
			combo.DataSource = list;
			combo.DisplayMember = "ROK";
			combo.ValueMember = "ROK";
			combo.BindingContext = new BindingContext();
			combo.SelectedValue = (short)DateTime.Today.Year;
		}
		else
		{
			combo.Items.AddRange(MonthNames.Names);
			combo.SelectedIndex = DateTime.Today.Month - 1;
		}
		return combo;
	}

	private void AddSortColumn(DataTable table)
	{
		DataColumn column = table.Columns.Add("Lp.", typeof(int));
		column.AutoIncrement = true;
	}

	public void AddSectionLoad(SectionLoadHandler handler)
	{
		this.sectionLoad += handler;
	}

	public void RemoveSectionLoad(SectionLoadHandler handler)
	{
		this.sectionLoad -= handler;
	}

	public abstract void AddFailed(FailedHandler handler);

	public abstract void RemoveFailed(FailedHandler handler);

	/// <summary>
	/// True while the last finished run loaded its data; after a failure the page shows
	/// GetAccessErrorText.
	/// </summary>
	public bool HasAccess()
	{
		return this.succeeded;
	}

	public string GetAccessErrorText()
	{
		return this.errorMessage;
	}

	public void SetLocked(bool locked)
	{
		this.filterPanel.Enabled = !locked;
	}

	public bool HasData()
	{
		return this.resultReady && this.IsResultCurrent() && this.hoursTable.Rows.Count > 0;
	}

	public ReportContext GetContext()
	{
		return this.hoursRadioButton.Checked ? ReportContext.Selected : ReportContext.All;
	}

	public short GetLevel()
	{
		return this.lastYearFrom;
	}

	public void CancelLoading()
	{
		this.loadingCancelled = true;
	}

	public void CancelWork()
	{
		if (this.worker.IsBusy)
			this.worker.CancelAsync();
	}

	public bool IsIdle()
	{
		return !this.worker.IsBusy;
	}

	public abstract bool IsResultCurrent();

	public abstract DataTable BuildPrimaryTable();

	public abstract DataTable BuildSecondaryTable();

	protected short GetYearFrom()
	{
		return (short)this.yearFromComboBox.SelectedValue;
	}

	protected byte GetMonthFrom()
	{
		return (byte)(this.monthFromComboBox.SelectedIndex + 1);
	}

	protected short GetYearTo()
	{
		return (short)this.yearToComboBox.SelectedValue;
	}

	protected byte GetMonthTo()
	{
		return (byte)(this.monthToComboBox.SelectedIndex + 1);
	}

	protected string GetEmployeeCode()
	{
		return this.employeeComboBox.Text;
	}

	protected override void OnLoad(EventArgs e)
	{
		base.OnLoad(e);
		this.InitializeView();
		this.RestoreOptions();
		this.RefreshEmployees();
	}

	protected override void OnVisibleChanged(EventArgs e)
	{
		base.OnVisibleChanged(e);
		if (this.Visible && this.IsHandleCreated)
			this.OnSourceChanged();
	}

	/// <summary>
	/// Starts the worker unless one runs or the window is closing. The grid lets go of the tables
	/// while the worker fills them.
	/// </summary>
	protected virtual void BeginLoad()
	{
		if (this.worker.IsBusy || this.loadingCancelled)
			return;
		if (this.sectionLoad != null)
			this.sectionLoad();
		this.resultReady = false;
		this.inputErrorsShown = false;
		this.resultGrid.DataSource = null;
		this.progressBar.Value = 0;
		this.progressBar.Visible = true;
		this.worker.RunWorkerAsync();
	}

	protected abstract void OnDoWork(BackgroundWorker worker, DoWorkEventArgs e);

	protected virtual void OnProgressChanged(object sender, ProgressChangedEventArgs e)
	{
		this.progressValue += ((RangeEventArgs)e.UserState).End;
		this.ShowProgress(this.progressValue);
	}

	/// <summary>
	/// A run counts only when it neither failed nor was cancelled and its data loaded; the grid then
	/// shows the table of the chosen view.
	/// </summary>
	protected virtual void OnWorkCompleted(object sender, RunWorkerCompletedEventArgs e)
	{
		this.resultReady = e.Error == null && !e.Cancelled && this.succeeded;
		if (this.resultReady)
			this.BindGrid();
	}

	protected virtual void ReportInputErrors()
	{
	}

	protected virtual void RestoreOptions()
	{
	}

	protected virtual void InitializeView()
	{
		this.InitializeDefaults();
	}

	/// <summary>
	/// The "to" month starts on the "from" month.
	/// </summary>
	protected void InitializeDefaults()
	{
		this.SyncFromSelection();
	}

	protected virtual void OnSourceChanged()
	{
	}

	/// <summary>
	/// Lists the employees with schedule rows in the chosen years, keeping the typed name when it
	/// is still listed.
	/// </summary>
	protected virtual void RefreshEmployees()
	{
		if (!this.employeeComboBox.Visible && !this.Visible || this.yearFromComboBox.SelectedValue == null)
			return;
		short yearTo = this.yearToComboBox.Visible && this.yearToComboBox.SelectedValue != null ? this.GetYearTo() : this.GetYearFrom();
		Grafik.DSGrafik.ChartTable employees;
		if (this.succeeded = EmployeeDataAccess.LoadEmployeeList(this.GetYearFrom(), yearTo, out employees, out this.errorMessage))
		{
			string previous = this.employeeComboBox.Text;
			this.employeeComboBox.DataSource = employees;
			this.employeeComboBox.DisplayMember = employees.GetNameColumn().ColumnName;
			this.employeeComboBox.ValueMember = employees.GetNameColumn().ColumnName;
			if (employees.Rows.Count == 0)
				this.SetText(this.employeeComboBox, string.Empty);
			else if (this.employeeComboBox.FindString(previous) > -1)
				this.employeeComboBox.Text = previous;
		}
	}

	protected virtual void OnFilterOneChanged(object sender, EventArgs e)
	{
	}

	protected virtual void OnFilterTwoChanged(object sender, EventArgs e)
	{
	}

	protected virtual void OnFilterThreeChanged(object sender, EventArgs e)
	{
	}

	protected virtual void OnFilterFourChanged(object sender, EventArgs e)
	{
	}

	/// <summary>
	/// A "from" month after the "to" month moves the "to" month up to it.
	/// </summary>
	protected void SyncFromSelection()
	{
		if (this.yearFromComboBox.SelectedValue == null || this.yearToComboBox.SelectedValue == null)
			return;
		if (this.GetYearFrom() * 12 + this.GetMonthFrom() > this.GetYearTo() * 12 + this.GetMonthTo())
		{
			this.yearToComboBox.SelectedValue = this.GetYearFrom();
			this.monthToComboBox.SelectedIndex = this.monthFromComboBox.SelectedIndex;
		}
	}

	/// <summary>
	/// A "to" month before the "from" month moves the "from" month down to it.
	/// </summary>
	protected void SyncToSelection()
	{
		if (this.yearFromComboBox.SelectedValue == null || this.yearToComboBox.SelectedValue == null)
			return;
		if (this.GetYearFrom() * 12 + this.GetMonthFrom() > this.GetYearTo() * 12 + this.GetMonthTo())
		{
			this.yearFromComboBox.SelectedValue = this.GetYearTo();
			this.monthFromComboBox.SelectedIndex = this.monthToComboBox.SelectedIndex;
		}
	}

	protected virtual void OnModeChanged(object sender, EventArgs e)
	{
		if (((RadioButton)sender).Checked && this.resultReady)
			this.BindGrid();
	}

	protected virtual void OnSortRequested(object sender, EventArgs e)
	{
	}

	protected virtual void OnHeaderClicked(object sender, DataGridViewCellMouseEventArgs e)
	{
	}

	protected void ApplyLayout(bool showHours)
	{
		if (showHours)
			this.hoursRadioButton.Checked = true;
		else
			this.daysRadioButton.Checked = true;
	}

	private void BindGrid()
	{
		this.resultGrid.DataSource = this.hoursRadioButton.Checked ? this.hoursTable : this.daysTable;
	}

	private void OnCellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
	{
		if (e.Value is TimeSpan)
		{
			e.Value = TimeFormatter.FormatTotal((TimeSpan)e.Value);
			e.FormattingApplied = true;
		}
		else if (e.Value is double)
		{
			e.Value = ((double)e.Value).ToString("0.##");
			e.FormattingApplied = true;
		}
	}

	protected virtual void ConfigureLayoutRows()
	{
		this.layoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 100f));
	}

	/// <summary>
	/// The standard value columns: work, the leave and absence kinds, overtime, day and night time
	/// and on-call time, as FillRows fills them.
	/// </summary>
	protected virtual void AddColumns()
	{
		string[] names = { "Praca", "Urlop", "Urlop dodatkowy", "Choroba", "Opieka", "Badania", "Szkolenie", "Nadgodziny", "Dzień", "Noc",
			"Dyżur", "Dyżur płatny", "Nieobecność", "Nieobecność usprawiedliwiona", "Urlop na żądanie", "Urlop wychowawczy",
			"Urlop macierzyński", "Urlop bezpłatny", "Urlop okolicznościowy" };
		foreach (string name in names)
		{
			this.hoursTable.Columns.Add(name, typeof(TimeSpan));
			this.daysTable.Columns.Add(name, typeof(double));
		}
	}

	protected string FormatColumnHeader(string name, string kind)
	{
		return name + " (" + kind + ")";
	}

	protected string FormatToolTip(string name, string kind)
	{
		return name + ": " + kind;
	}

	protected virtual void SetTooltips()
	{
	}

	/// <summary>
	/// Clears the rows of the last run and lets the next one start as loaded.
	/// </summary>
	protected void ResetResults()
	{
		this.succeeded = true;
		this.errorMessage = null;
		this.ClearRows();
	}

	protected void ClearRows()
	{
		this.progressValue = 0;
		this.hoursTable.Rows.Clear();
		this.daysTable.Rows.Clear();
	}

	/// <summary>
	/// Thread-safe: worker code reports through here.
	/// </summary>
	protected void ShowProgress(int value)
	{
		if (this.InvokeRequired)
		{
			this.BeginInvoke(new Action<int>(this.ShowProgress), value);
			return;
		}
		this.progressBar.Value = Math.Max(0, Math.Min(value, this.progressBar.Maximum));
	}

	/// <summary>
	/// The ProgressCallback of the calculators: passes their step on to OnProgressChanged.
	/// </summary>
	protected void ShowProgress(object sender, RangeEventArgs e)
	{
		this.worker.ReportProgress(0, e);
	}

	/// <summary>
	/// One step of progressCounter, from any thread: the bar moves by the whole steps gathered and
	/// the label shows done/total.
	/// </summary>
	protected void AdvanceProgress()
	{
		int steps;
		lock (this.progressCounter)
		{
			this.progressCounter.AdvanceByStep();
			steps = this.progressCounter.TakeWholeSteps();
		}
		if (steps > 0)
			this.ShowProgress(this.progressCounter.GetWholeCount());
		this.SetText(this.progressLabel, this.progressCounter.GetUpdateCount().ToString() + StringResources.GetString(563558335) + this.progressCounter.GetDivisor().ToString());
	}

	protected void SetText(Control control, string text)
	{
		if (control.InvokeRequired)
			control.BeginInvoke(new Action<Control, string>(this.SetText), control, text);
		else
			control.Text = text;
	}

	protected void HideProgress()
	{
		this.progressBar.Visible = false;
		this.progressLabel.Text = string.Empty;
		this.progressValue = 0;
	}

	protected void ShowResults()
	{
		this.HideProgress();
		this.BindGrid();
	}

	protected void FormatRows()
	{
		foreach (DataGridViewColumn column in this.resultGrid.Columns)
		{
			if (column.Index > 0)
				column.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
		}
		this.ShowResults();
	}

	/// <summary>
	/// Writes one source's times into a row pair: the days row counts eight-hour days. Work is idle
	/// plus paid on-call time; sick leave comes from the hours calculators and overtime, day and
	/// night time from the time sheet (overtime also from OvertimeHours).
	/// </summary>
	protected void FillRows(ref DataRow hoursRow, ref DataRow daysRow, EmployeeLeaveBase source)
	{
		WorkHoursCalculator hours = source as WorkHoursCalculator;
		TimeSheetWorker sheet = source as TimeSheetWorker;
		SetCell(hoursRow, daysRow, 1, hours != null ? hours.GetNoActivity() + source.GetPaidOnCall() : TimeSpan.Zero);
		SetCell(hoursRow, daysRow, 2, source.GetVacation());
		SetCell(hoursRow, daysRow, 3, source.GetAdditionalVacation());
		SetCell(hoursRow, daysRow, 4, hours != null ? hours.GetSickLeave() : TimeSpan.Zero);
		SetCell(hoursRow, daysRow, 5, source.GetCare());
		SetCell(hoursRow, daysRow, 6, source.GetMedicalExam());
		SetCell(hoursRow, daysRow, 7, source.GetTraining());
		OvertimeHours overtime = source as OvertimeHours;
		SetCell(hoursRow, daysRow, 8, sheet != null ? sheet.GetOverTime() : overtime != null ? overtime.GetOverTime() : TimeSpan.Zero);
		SetCell(hoursRow, daysRow, 9, sheet != null ? sheet.GetDayTime() : TimeSpan.Zero);
		SetCell(hoursRow, daysRow, 10, sheet != null ? sheet.GetNightTime() : TimeSpan.Zero);
		SetCell(hoursRow, daysRow, 11, source.GetOnCall());
		SetCell(hoursRow, daysRow, 12, source.GetPaidOnCall());
		SetCell(hoursRow, daysRow, 13, source.GetAbsence());
		SetCell(hoursRow, daysRow, 14, source.GetJustifiedAbsence());
		SetCell(hoursRow, daysRow, 15, source.GetVacationOnRequest());
		SetCell(hoursRow, daysRow, 16, source.GetParentalLeave());
		SetCell(hoursRow, daysRow, 17, source.GetMaternityLeave());
		SetCell(hoursRow, daysRow, 18, source.GetUnpaidLeave());
		SetCell(hoursRow, daysRow, 19, source.GetOccasionalLeave());
	}

	/// <summary>
	/// The range pages' balance row: the year's balance of the last year of the range.
	/// </summary>
	protected void FillRows(ref DataRow hoursRow, ref DataRow daysRow, short yearFrom, byte monthFrom, short yearTo, byte monthTo, AttendanceSummary2 summary)
	{
		this.FillRows(ref hoursRow, ref daysRow, summary);
	}

	private static void SetCell(DataRow hoursRow, DataRow daysRow, int column, TimeSpan value)
	{
		hoursRow[column] = value;
		daysRow[column] = value.TotalHours / 8.0;
	}

	/// <summary>
	/// Empty value cells of the rows filled so far become zero, so totals and exports meet no
	/// DBNull.
	/// </summary>
	protected void CompleteRows(ref DataTable hours, ref DataTable days)
	{
		for (int row = 0; row < hours.Rows.Count; row++)
		{
			for (int column = 1; column < hours.Columns.Count - 1; column++)
			{
				if (Convert.IsDBNull(hours.Rows[row][column]))
					hours.Rows[row][column] = hours.Columns[column].DataType == typeof(int) ? (object)0 : TimeSpan.Zero;
				if (Convert.IsDBNull(days.Rows[row][column]))
					days.Rows[row][column] = days.Columns[column].DataType == typeof(int) ? (object)0 : 0.0;
			}
		}
	}

	/// <summary>
	/// Writes the overtime row: for each value column the second row less the first.
	/// </summary>
	protected virtual void AddTotals(ref DataTable times, ref DataTable days, int firstRow, int secondRow, int resultRow)
	{
		times.Rows[resultRow][0] = StringResources.GetString(563525322);
		days.Rows[resultRow][0] = StringResources.GetString(563525322);
		for (int column = 1; column < times.Columns.Count - 1; column++)
		{
			if (times.Columns[column].DataType == typeof(int))
				this.FillIntValues(ref times, ref days, firstRow, secondRow, resultRow, column);
			else
				this.FillTimeValues(ref times, ref days, firstRow, secondRow, resultRow, column);
		}
	}

	protected virtual void FillTimeValues(ref DataTable times, ref DataTable days, int firstRow, int secondRow, int resultRow, int column)
	{
		TimeSpan first = Convert.IsDBNull(times.Rows[firstRow][column]) ? TimeSpan.Zero : (TimeSpan)times.Rows[firstRow][column];
		TimeSpan second = Convert.IsDBNull(times.Rows[secondRow][column]) ? TimeSpan.Zero : (TimeSpan)times.Rows[secondRow][column];
		times.Rows[resultRow][column] = second - first;
		double firstDays = Convert.IsDBNull(days.Rows[firstRow][column]) ? 0d : (double)days.Rows[firstRow][column];
		double secondDays = Convert.IsDBNull(days.Rows[secondRow][column]) ? 0d : (double)days.Rows[secondRow][column];
		days.Rows[resultRow][column] = secondDays - firstDays;
	}

	protected virtual void FillIntValues(ref DataTable times, ref DataTable days, int firstRow, int secondRow, int resultRow, int column)
	{
		int first = Convert.IsDBNull(times.Rows[firstRow][column]) ? 0 : (int)times.Rows[firstRow][column];
		int second = Convert.IsDBNull(times.Rows[secondRow][column]) ? 0 : (int)times.Rows[secondRow][column];
		times.Rows[resultRow][column] = second - first;
		days.Rows[resultRow][column] = second - first;
	}

	/// <summary>
	/// A column only the second row has is carried over as is.
	/// </summary>
	protected void FillOtherValues(ref DataTable times, ref DataTable days, int secondRow, int resultRow, int column)
	{
		times.Rows[resultRow][column] = times.Rows[secondRow][column];
		days.Rows[resultRow][column] = days.Rows[secondRow][column];
	}
}
