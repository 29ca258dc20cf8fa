/// <summary>
/// Builds a two-row comparison of planned against actual working time for one employee over a month
/// range, with a difference row beneath them, and shows a summary page beside the grid. A change to
/// any month or year filter reloads the employee list through RefreshEmployees. BeginLoad checks
/// the inputs, then the background work in OnDoWork runs CalculateHours, fills row 0 from the
/// planned figures and row 1 from the actual ones, and has AddTotals write row 2. Each row exists
/// twice, in hoursTable as time spans and in daysTable as day counts. OnWorkCompleted saves the
/// filter values that IsResultCurrent compares against, redraws the summary and raises the finished
/// handlers, which are stored in lock-free delegate fields.
/// </summary>
internal sealed class TimesheetReportForm : ReportBase {
    /// <summary>
    /// Multicast handlers raised at the end of OnWorkCompleted; changed only through AddFinished
    /// and RemoveFinished.
    /// </summary>
    private ReportBase.FinishedHandler finished;
    /// <summary>
    /// Raised when the employee load or the calculation fails, but only after ReportInputErrors has
    /// set inputErrorsShown or from ReportInputErrors itself.
    /// </summary>
    private ReportBase.FailedHandler failed;
    /// <summary>
    /// Raised with a resource message for the first empty filter field that ReportInputErrors
    /// finds.
    /// </summary>
    private ReportBase.ErrorHandler errorRaised;
    private System.Windows.Forms.WebBrowser summaryBrowser;
    /// <summary>
    /// True until a full summary page has been written, and set back to true whenever the empty
    /// page replaces it, so the next result writes the whole HTML again instead of patching it.
    /// </summary>
    private bool isFirstSummary;
    /// <summary>
    /// The last* fields hold the filter values saved in OnWorkCompleted, whether the run succeeded
    /// or not; IsResultCurrent compares the live controls against them.
    /// </summary>
    private byte lastMonthFrom;
    private byte lastMonthTo;
    private short lastYearTo;
    private string lastEmployeeText;
    /// <summary>
    /// Stays null until CalculateHours runs, so any getter or summary method that reads it needs a
    /// calculation first.
    /// </summary>
    private HoursCalculator calculator;
    /// <summary>
    /// Built in CalculateHours from the same employee and range as calculator; the summary page and
    /// the two total getters read its break duration and duration.
    /// </summary>
    private ScheduleRecord scheduleRecord;
    public TimesheetReportForm() {
        monthFromComboBox.Visible = true;
        monthToComboBox.Visible = true;
        yearToComboBox.Visible = true;
        employeeComboBox.Visible = true;
        // Starts the "to" month on the same month as the "from" month, so a new form covers a
        // single month.
        monthToComboBox.SelectedIndex = monthFromComboBox.SelectedIndex;
        InitializeBrowser();
        // Makes the first completed result write the full summary HTML rather than look for
        // elements that are not there yet.
        isFirstSummary = true;
    }
    /// <summary>
    /// Adds the handler without a lock: it builds a combined delegate from the value it read and
    /// swaps it in only if the field still holds that value, retrying when another thread changed
    /// the field in between.
    /// </summary>
    public void AddFinished(ReportBase.FinishedHandler handler) {
        ReportBase.FinishedHandler current = finished;
        ReportBase.FinishedHandler expected;
        do {
            expected = current;
            ReportBase.FinishedHandler combined = (ReportBase.FinishedHandler)System.Delegate.Combine(expected, handler);
            current = System.Threading.Interlocked.CompareExchange<ReportBase.FinishedHandler>(ref finished, combined, expected);
        } while (current != expected);
    }
    /// <summary>
    /// Uses the same compare-and-swap retry as AddFinished; removing a handler that was never added
    /// leaves the list as it was.
    /// </summary>
    public void RemoveFinished(ReportBase.FinishedHandler handler) {
        ReportBase.FinishedHandler current = finished;
        ReportBase.FinishedHandler expected;
        do {
            expected = current;
            ReportBase.FinishedHandler remaining = (ReportBase.FinishedHandler)System.Delegate.Remove(expected, handler);
            current = System.Threading.Interlocked.CompareExchange<ReportBase.FinishedHandler>(ref finished, remaining, expected);
        } while (current != expected);
    }
    /// <summary>
    /// Same lock-free combine-and-swap loop as AddFinished, applied to the failed handlers.
    /// </summary>
    public override void AddFailed(ReportBase.FailedHandler handler) {
        ReportBase.FailedHandler current = failed;
        ReportBase.FailedHandler expected;
        do {
            expected = current;
            ReportBase.FailedHandler combined = (ReportBase.FailedHandler)System.Delegate.Combine(expected, handler);
            current = System.Threading.Interlocked.CompareExchange<ReportBase.FailedHandler>(ref failed, combined, expected);
        } while (current != expected);
    }
    /// <summary>
    /// Same lock-free remove-and-swap loop as RemoveFinished, applied to the failed handlers.
    /// </summary>
    public override void RemoveFailed(ReportBase.FailedHandler handler) {
        ReportBase.FailedHandler current = failed;
        ReportBase.FailedHandler expected;
        do {
            expected = current;
            ReportBase.FailedHandler remaining = (ReportBase.FailedHandler)System.Delegate.Remove(expected, handler);
            current = System.Threading.Interlocked.CompareExchange<ReportBase.FailedHandler>(ref failed, remaining, expected);
        } while (current != expected);
    }
    /// <summary>
    /// Same lock-free combine-and-swap loop as AddFinished, applied to the error handlers.
    /// </summary>
    public void AddError(ReportBase.ErrorHandler handler) {
        ReportBase.ErrorHandler current = errorRaised;
        ReportBase.ErrorHandler expected;
        do {
            expected = current;
            ReportBase.ErrorHandler combined = (ReportBase.ErrorHandler)System.Delegate.Combine(expected, handler);
            current = System.Threading.Interlocked.CompareExchange<ReportBase.ErrorHandler>(ref errorRaised, combined, expected);
        } while (current != expected);
    }
    /// <summary>
    /// Same lock-free remove-and-swap loop as RemoveFinished, applied to the error handlers.
    /// </summary>
    public void RemoveError(ReportBase.ErrorHandler handler) {
        ReportBase.ErrorHandler current = errorRaised;
        ReportBase.ErrorHandler expected;
        do {
            expected = current;
            ReportBase.ErrorHandler remaining = (ReportBase.ErrorHandler)System.Delegate.Remove(expected, handler);
            current = System.Threading.Interlocked.CompareExchange<ReportBase.ErrorHandler>(ref errorRaised, remaining, expected);
        } while (current != expected);
    }
    public short GetEmployeeId() {
        // Returns the saved "to" year from the last completed run.
        return lastYearTo;
    }
    public byte GetSelectedMonth() {
        // Returns the saved "from" month as a 1-based value (January is 1), set in
        // OnWorkCompleted.
        return lastMonthFrom;
    }
    public byte GetSelectedYear() {
        // Returns the saved 1-based "to" month.
        return lastMonthTo;
    }
    public string GetSelectedPeriodText() {
        // Returns the employee text saved at the end of the last run.
        return lastEmployeeText;
    }
    public override bool IsResultCurrent() {
        // The result is current only if it is ready and all five filters still match the saved
        // snapshot. Months are compared as SelectedIndex + 1 because the snapshot stores 1-based
        // months. A null year selection makes the check false before the short casts are reached.
        return resultReady && yearFromComboBox.SelectedValue != null && (short)yearFromComboBox.SelectedValue == lastYearFrom && monthFromComboBox.SelectedIndex + 1 == lastMonthFrom && employeeComboBox.Text == lastEmployeeText && yearToComboBox.SelectedValue != null && (short)yearToComboBox.SelectedValue == lastYearTo && monthToComboBox.SelectedIndex + 1 == lastMonthTo;
    }
    public override System.Data.DataTable BuildPrimaryTable() {
        if (hoursTable == null) {
            return null;
        }
        // DataTable.Copy copies schema and rows, so removing column 7 from the copy leaves
        // hoursTable and the grid bound to it untouched.
        System.Data.DataTable copy = hoursTable.Copy();
        copy.Columns.RemoveAt(7);
        return copy;
    }
    public override System.Data.DataTable BuildSecondaryTable() {
        if (daysTable == null) {
            return null;
        }
        // Same as BuildPrimaryTable: a copy of daysTable with column index 7 removed, returned as
        // null if no table exists yet.
        System.Data.DataTable copy = daysTable.Copy();
        copy.Columns.RemoveAt(7);
        return copy;
    }
    public System.TimeSpan GetTotalWorked() {
        // Reads scheduleRecord, so calling it before any calculation has run fails on the null
        // field.
        return scheduleRecord.GetBreakDuration();
    }
    public System.TimeSpan GetTotalOvertime() {
        return scheduleRecord.GetDuration();
    }
    public int GetRecordCount() {
        return calculator.GetRecordCount();
    }
    protected override void RestoreOptions() {
        // Reads the stored hours-or-days choice saved by OnModeChanged and lays the view out for
        // it.
        bool showHours = SettingsStore2.GetShowHours();
        ApplyLayout(showHours);
    }
    /// <summary>
    /// Adds six columns to each table in the same order. Their positions must match the indexes
    /// that FillPlannedRow, FillActualRow, AddTotals and SetTooltips use. The count column is int
    /// in both tables because FillIntValues writes the same integer into each; the other columns
    /// are TimeSpan in hoursTable and double (days) in daysTable.
    /// </summary>
    protected override void AddColumns() {
        hoursTable.Columns.Add(FormatColumnHeader(StringResources.GetString(563559622), SettingsStore.GetText11()), typeof(System.TimeSpan));
        hoursTable.Columns.Add(StringResources.GetString(563559626), typeof(int));
        hoursTable.Columns.Add(StringResources.GetString(563559597), typeof(System.TimeSpan));
        hoursTable.Columns.Add(StringResources.GetString(563559554), typeof(System.TimeSpan));
        hoursTable.Columns.Add(FormatColumnHeader(StringResources.GetString(563547725), SettingsStore.GetText12()), typeof(System.TimeSpan));
        hoursTable.Columns.Add(FormatColumnHeader(StringResources.GetString(563547662), SettingsStore.GetText07()), typeof(System.TimeSpan));
        daysTable.Columns.Add(FormatColumnHeader(StringResources.GetString(563559622), SettingsStore.GetText11()), typeof(double));
        daysTable.Columns.Add(StringResources.GetString(563559626), typeof(int));
        daysTable.Columns.Add(StringResources.GetString(563559597), typeof(double));
        daysTable.Columns.Add(StringResources.GetString(563559554), typeof(double));
        daysTable.Columns.Add(FormatColumnHeader(StringResources.GetString(563547725), SettingsStore.GetText12()), typeof(double));
        daysTable.Columns.Add(FormatColumnHeader(StringResources.GetString(563547662), SettingsStore.GetText07()), typeof(double));
    }
    protected override void AddTotals(ref System.Data.DataTable times, ref System.Data.DataTable days, int firstRow, int secondRow, int resultRow) {
        // Both tables get the same resource label in column 0, and HighlightSummaryRows later
        // finds the difference row by it.
        times.Rows[resultRow][0] = StringResources.GetString(563525322);
        days.Rows[resultRow][0] = StringResources.GetString(563525322);
        // Walks from column 1 up to, but not including, the last column. Columns 1, 3 and 4 hold
        // times that both rows fill. Column 2 holds counts. Any other column, such as absence or
        // leave, is filled only in the actual row, so only secondRow is passed on for those.
        for (int column = 1; column < times.Columns.Count - 1; column++) {
            switch (column) {
            case 1:
            case 3:
            case 4:
                FillTimeValues(ref times, ref days, firstRow, secondRow, resultRow, column);
                continue;
            case 2:
                FillIntValues(ref times, ref days, firstRow, secondRow, resultRow, column);
                continue;
            }
            FillOtherValues(ref times, ref days, secondRow, resultRow, column);
        }
    }
    protected override void FillTimeValues(ref System.Data.DataTable times, ref System.Data.DataTable days, int firstRow, int secondRow, int resultRow, int column) {
        System.TimeSpan firstTime, secondTime, timeDifference;
        double firstDays, secondDays, dayDifference;
        System.TimeSpan firstValue;
        // A DBNull cell counts as zero, so a column missing from one row gives the other row's
        // value as the difference.
        if (!System.Convert.IsDBNull(times.Rows[firstRow][column])) {
            firstValue = (System.TimeSpan)times.Rows[firstRow][column];
        } else {
            System.TimeSpan emptyFirst;
            emptyFirst = default(System.TimeSpan);
            firstValue = emptyFirst;
        }
        firstTime = firstValue;
        System.TimeSpan secondValue;
        if (!System.Convert.IsDBNull(times.Rows[secondRow][column])) {
            secondValue = (System.TimeSpan)times.Rows[secondRow][column];
        } else {
            System.TimeSpan emptySecond;
            emptySecond = default(System.TimeSpan);
            secondValue = emptySecond;
        }
        secondTime = secondValue;
        // Subtracting and then negating the ticks gives second minus first, that is actual minus
        // planned. Example: planned 160:00 and actual 168:00 gives +8:00.
        timeDifference = firstTime - secondTime;
        timeDifference = new System.TimeSpan(timeDifference.Ticks * -1L);
        times.Rows[resultRow][column] = timeDifference;
        // The day columns use the same null-as-zero rule and the same sign. Example: 20.0 planned
        // and 21.0 actual days gives +1.0.
        firstDays = System.Convert.IsDBNull(days.Rows[firstRow][column]) ? 0d : (double)days.Rows[firstRow][column];
        secondDays = System.Convert.IsDBNull(days.Rows[secondRow][column]) ? 0d : (double)days.Rows[secondRow][column];
        dayDifference = firstDays - secondDays;
        dayDifference *= -1d;
        days.Rows[resultRow][column] = dayDifference;
    }
    protected override void FillIntValues(ref System.Data.DataTable times, ref System.Data.DataTable days, int firstRow, int secondRow, int resultRow, int column) {
        int firstValue = System.Convert.IsDBNull(times.Rows[firstRow][column]) ? 0 : (int)times.Rows[firstRow][column];
        int secondValue = System.Convert.IsDBNull(times.Rows[secondRow][column]) ? 0 : (int)times.Rows[secondRow][column];
        // After negation this is second minus first. Example: 20 planned days and 22 worked days
        // gives +2. The same integer goes into both tables because the count column is int in
        // each.
        int difference = firstValue - secondValue;
        difference *= -1;
        times.Rows[resultRow][column] = difference;
        days.Rows[resultRow][column] = difference;
    }
    protected override void SetTooltips() {
        // Sets tooltips on grid columns 1 to 6 by index, so it has to run after the grid has bound
        // the table columns; OnWorkCompleted calls it only when a result is ready.
        resultGrid.Columns[1].HeaderCell.ToolTipText = FormatToolTip(StringResources.GetString(563523372), SettingsStore.GetText11());
        resultGrid.Columns[2].HeaderCell.ToolTipText = StringResources.GetString(563559626);
        resultGrid.Columns[3].HeaderCell.ToolTipText = StringResources.GetString(563559597);
        resultGrid.Columns[4].HeaderCell.ToolTipText = StringResources.GetString(563559554);
        resultGrid.Columns[5].HeaderCell.ToolTipText = FormatToolTip(StringResources.GetString(563547725), SettingsStore.GetText12());
        resultGrid.Columns[6].HeaderCell.ToolTipText = FormatToolTip(StringResources.GetString(563547662), SettingsStore.GetText07());
    }
    protected override void RefreshEmployees() {
        // Nothing loads until both year boxes have a selection; the early return leaves succeeded
        // as it was.
        if (yearFromComboBox.SelectedValue == null || yearToComboBox.SelectedValue == null) {
            return;
        }
        short yearFrom = GetYearFrom();
        byte monthFrom = GetMonthFrom();
        short yearTo = GetYearTo();
        byte monthTo = GetMonthTo();
        Grafik.DSGrafik.EmployeesTable employees;
        string previousText;
        // The assignment both stores the load result in succeeded and tests it; on failure the
        // combo box keeps its old list.
        if (succeeded = EmployeeDataAccess.LoadEmployees(yearFrom, monthFrom, yearTo, monthTo, out employees, out errorMessage)) {
            if (employees != null) {
                previousText = employeeComboBox.Text;
                // Rebinding the data source can change the selected text, so the previous text is
                // saved first and put back below if the new list still contains it.
                employeeComboBox.DataSource = employees;
                employeeComboBox.DisplayMember = employees.GetNameColumn().ColumnName;
                employeeComboBox.ValueMember = employees.GetNameColumn().ColumnName;
                // An empty list clears the text, so BeginLoad will see an empty employee field and
                // report it instead of running.
                if (((System.Data.DataTable)employeeComboBox.DataSource).Rows.Count == 0) {
                    SetText(employeeComboBox, string.Empty);
                } else if (employeeComboBox.FindString(previousText) > -1) {
                    employeeComboBox.Text = previousText;
                }
            } else {
                SetText(employeeComboBox, string.Empty);
            }
        }
        // Failure is reported only once ReportInputErrors has set inputErrorsShown, so a failed load
        // during setup stays silent until the first run.
        if (!succeeded && inputErrorsShown && failed != null) {
            failed.Invoke(this);
        }
    }
    protected override void OnSourceChanged() {
        RefreshEmployees();
    }
    protected override void ConfigureLayoutRows() {
        layoutPanel.RowStyles.Insert(0, new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50f));
        layoutPanel.RowStyles.Insert(1, new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50f));
    }
    protected override void InitializeView() {
        InitializeDefaults();
    }
    /// <summary>
    /// The progress is hidden and inputErrorsShown is set before validating, so later load
    /// failures in RefreshEmployees are reported.
    /// </summary>
    protected override void ReportInputErrors() {
        HideProgress();
        inputErrorsShown = true;
        // A failed employee load is reported before the field checks, and each branch returns, so
        // at most one message is raised per call.
        if (!succeeded) {
            if (failed != null) {
                failed.Invoke(this);
            }
            return;
        }
        // Fields are checked in the order year from, year to, employee; only the first empty one
        // is reported.
        if (string.IsNullOrEmpty(yearFromComboBox.Text)) {
            if (errorRaised != null) {
                errorRaised.Invoke(this, StringResources.GetString(563527213));
            }
            return;
        }
        if (string.IsNullOrEmpty(yearToComboBox.Text)) {
            if (errorRaised != null) {
                errorRaised.Invoke(this, StringResources.GetString(563527618));
            }
            return;
        }
        if (string.IsNullOrEmpty(employeeComboBox.Text) && errorRaised != null) {
            errorRaised.Invoke(this, StringResources.GetString(563527539));
        }
    }
    protected override void BeginLoad() {
        // Any empty field diverts to ReportInputErrors, which raises the message for the first
        // missing one. The base run is skipped in that case.
        if (string.IsNullOrEmpty(yearFromComboBox.Text) || string.IsNullOrEmpty(yearToComboBox.Text) || string.IsNullOrEmpty(employeeComboBox.Text)) {
            ReportInputErrors();
            return;
        }
        base.BeginLoad();
    }
    protected override void OnDoWork(System.ComponentModel.BackgroundWorker worker, System.ComponentModel.DoWorkEventArgs args) {
        // The work stops early if cancelled or if the employee list failed to load. succeeded is
        // checked again after CalculateHours because that call assigns it.
        if (worker.CancellationPending || !succeeded) {
            // Setting Cancel makes the completion path treat the run as cancelled rather than as
            // finished with a result.
            args.Cancel = true;
            return;
        }
        // CalculateHours also adds 5 to progressValue, so one uninterrupted run adds 5 + 2 + 2 + 1
        // = 10 on top of whatever OnProgressChanged reports.
        CalculateHours();
        if (!succeeded) {
            args.Cancel = true;
            return;
        }
        ClearRows();
        // Rows are added in a fixed order: planned at 0, actual at 1 and difference at 2. AddTotals
        // below relies on these indexes. Each row is added to its table before it is filled.
        System.Data.DataRow timeRow = hoursTable.NewRow();
        hoursTable.Rows.Add(timeRow);
        System.Data.DataRow dayRow = daysTable.NewRow();
        daysTable.Rows.Add(dayRow);
        // Fills columns 0 to 4 only; the absence and leave columns of the planned row stay DBNull,
        // which FillTimeValues reads as zero.
        FillPlannedRow(ref timeRow, ref dayRow);
        ShowProgress(progressValue = progressValue + 2);
        timeRow = hoursTable.NewRow();
        hoursTable.Rows.Add(timeRow);
        dayRow = daysTable.NewRow();
        daysTable.Rows.Add(dayRow);
        // Cancellation is checked between stages, so a run stopped here has the planned row plus
        // an empty row 1 in both tables.
        if (worker.CancellationPending) {
            args.Cancel = true;
            return;
        }
        FillActualRow(ref timeRow, ref dayRow);
        ShowProgress(progressValue = progressValue + 2);
        timeRow = hoursTable.NewRow();
        hoursTable.Rows.Add(timeRow);
        dayRow = daysTable.NewRow();
        daysTable.Rows.Add(dayRow);
        if (worker.CancellationPending) {
            args.Cancel = true;
            return;
        }
        // Both tables are passed by ref because AddTotals reads and writes rows 0, 1 and 2 of
        // each.
        AddTotals(ref hoursTable, ref daysTable, 0, 1, 2);
        ShowProgress(progressValue = progressValue + 1);
        if (worker.CancellationPending) {
            args.Cancel = true;
        }
    }
    protected override void OnWorkCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs args) {
        base.OnWorkCompleted(sender, args);
        // On success the grid is ready for column 7 to be hidden, the difference row styled and
        // the tooltips set.
        if (resultReady) {
            resultGrid.Columns[7].Visible = false;
            HighlightSummaryRows();
            SetTooltips();
        } else {
            HideProgress();
            // Setting succeeded to false on any unfinished run means the next RefreshEmployees or
            // ReportInputErrors call sees the failure.
            succeeded = false;
            if (args.Error != null) {
                errorMessage = args.Error.Message;
            } else if (args.Cancelled && string.IsNullOrEmpty(errorMessage)) {
                errorMessage = cancelledMessage;
            }
        }
        // The snapshot is taken whether or not the run succeeded; IsResultCurrent still reports
        // false for a failed run because resultReady is false. Months are stored 1-based.
        lastYearFrom = (short)yearFromComboBox.SelectedValue;
        lastMonthFrom = (byte)(monthFromComboBox.SelectedIndex + 1);
        lastYearTo = (short)yearToComboBox.SelectedValue;
        lastMonthTo = (byte)(monthToComboBox.SelectedIndex + 1);
        lastEmployeeText = employeeComboBox.Text;
        // The summary is redrawn before the finished handlers run, so they see the page for this
        // result.
        UpdateSummary();
        if (finished != null) {
            finished.Invoke(this);
        }
    }
    protected override void OnModeChanged(object sender, System.EventArgs args) {
        System.Windows.Forms.RadioButton radioButton = (System.Windows.Forms.RadioButton)sender;
        // The sender is matched by control name against two resource names; any other button, or
        // one that is being unchecked, leaves the stored setting unchanged.
        if (radioButton.Name == StringResources.GetString(563524956) && radioButton.Checked) {
            SettingsStore2.SetShowHours(true);
        } else if (radioButton.Name == StringResources.GetString(563524943) && radioButton.Checked) {
            SettingsStore2.SetShowHours(false);
        }
        // Before the first run the summary page has no values to patch, so the refresh waits until
        // inputErrorsShown is set.
        if (inputErrorsShown) {
            RefreshSummaryValues();
        }
        base.OnModeChanged(sender, args);
        // Highlighting runs after the base handler so the difference row is styled again once the
        // grid shows the other unit.
        HighlightSummaryRows();
    }
    protected override void OnSortRequested(object sender, System.EventArgs args) {
        // Any sort request is turned into an ascending sort on column 7, so the row order does not
        // depend on the column the user clicked.
        if (resultGrid.SortedColumn.Index != 7) {
            resultGrid.Sort(resultGrid.Columns[7], System.ComponentModel.ListSortDirection.Ascending);
        }
        // The difference row is styled again after the sort.
        HighlightSummaryRows();
    }
    protected override void OnProgressChanged(object sender, System.ComponentModel.ProgressChangedEventArgs args) {
        // UserState must be a RangeEventArgs. Its End is added to the running progressValue, so each
        // report is an increment, not a position.
        progressValue += ((RangeEventArgs)args.UserState).End;
        ShowProgress(progressValue);
        if (args.UserState is ExtendedRangeEventArgs) {
            int extraStart = ((ExtendedRangeEventArgs)args.UserState).ExtraStart;
            int extraEnd = ((ExtendedRangeEventArgs)args.UserState).ExtraEnd;
            // The extended form also shows ExtraStart and ExtraEnd in the progressValue label, joined
            // by a resource separator.
            SetText(progressLabel, extraStart.ToString() + StringResources.GetString(563558335) + extraEnd.ToString());
        }
    }
    protected override void OnFilterOneChanged(object sender, System.EventArgs args) {
        base.OnFilterOneChanged(sender, args);
        // Both "from" filter handlers sync from the selection and then reload the employee list
        // for the new range.
        SyncFromSelection();
        RefreshEmployees();
    }
    protected override void OnFilterTwoChanged(object sender, System.EventArgs args) {
        base.OnFilterTwoChanged(sender, args);
        SyncFromSelection();
        RefreshEmployees();
    }
    protected override void OnFilterThreeChanged(object sender, System.EventArgs args) {
        base.OnFilterThreeChanged(sender, args);
        // Both "to" filter handlers call SyncToSelection before reloading the employee list.
        SyncToSelection();
        RefreshEmployees();
    }
    protected override void OnFilterFourChanged(object sender, System.EventArgs args) {
        base.OnFilterFourChanged(sender, args);
        SyncToSelection();
        RefreshEmployees();
    }
    private void HighlightSummaryRows() {
        foreach (System.Windows.Forms.DataGridViewRow row in resultGrid.Rows) {
            // Summary rows are found by their label in column 0. That label must be the same
            // resource string AddTotals writes into the difference row.
            if (row.Cells[0].Value.ToString() == StringResources.GetString(563525322)) {
                // Only rows whose column 0 holds the totals label are styled; the planned and
                // actual rows keep the default style.
                row.DefaultCellStyle.BackColor = overtimeColor;
                row.DefaultCellStyle.Font = highlightFont;
            }
        }
    }
    private void CalculateHours() {
        short yearFrom = GetYearFrom();
        short yearTo = GetYearTo();
        byte monthFrom = GetMonthFrom();
        byte monthTo = GetMonthTo();
        string employeeCode = GetEmployeeCode();
        // A new calculator is built for each run, so the getters always reflect the latest range
        // and employee.
        calculator = new HoursCalculator(employeeCode, yearFrom, monthFrom, yearTo, monthTo);
        // Progress reports from the calculator go straight to ShowProgress.
        calculator.SetProgressCallback(new ProgressCallback(ShowProgress));
        calculator.Calculate();
        // succeeded and errorMessage are assigned from the calculator and then assigned again from
        // scheduleRecord; the values left in place for OnDoWork to check are scheduleRecord's.
        succeeded = calculator.IsLoaded();
        errorMessage = calculator.GetErrorMessage();
        // The schedule record uses the same employee code and range as the calculator.
        scheduleRecord = new ScheduleRecord(employeeCode, yearFrom, monthFrom, yearTo, monthTo);
        succeeded = scheduleRecord.IsLoaded();
        errorMessage = scheduleRecord.GetErrorMessage();
        ShowProgress(progressValue = progressValue + 5);
    }
    private void FillPlannedRow(ref System.Data.DataRow timeRow, ref System.Data.DataRow dayRow) {
        timeRow[0] = StringResources.GetString(563527504);
        dayRow[0] = StringResources.GetString(563527504);
        System.TimeSpan value;
        int count;
        System.TimeSpan normTime = calculator.GetNormWorkTime();
        System.TimeSpan emptyNormTime, normTimeValue;
        // A zero or negative span is stored as TimeSpan.Zero, so the row never shows a negative
        // planned time.
        if (normTime.Ticks <= 0L) {
            emptyNormTime = default(System.TimeSpan);
            normTimeValue = emptyNormTime;
        } else {
            normTimeValue = calculator.GetNormWorkTime();
        }
        value = normTimeValue;
        timeRow[1] = value;
        // Days are derived as hours divided by 8. Example: a planned 168:00 gives 21.0 days, and
        // 36:00 gives 4.5.
        dayRow[1] = value.TotalHours / 8d;
        // The day count goes into both tables unchanged, since the count column is int in each.
        count = calculator.GetNormWorkDays();
        timeRow[2] = count;
        dayRow[2] = count;
        System.TimeSpan nightTime = calculator.GetNormNightTime();
        System.TimeSpan emptyNightTime, nightTimeValue;
        // Night time uses the same clamp to zero and the same 8-hour day.
        if (nightTime.Ticks <= 0L) {
            emptyNightTime = default(System.TimeSpan);
            nightTimeValue = emptyNightTime;
        } else {
            nightTimeValue = calculator.GetNormNightTime();
        }
        value = nightTimeValue;
        timeRow[3] = value;
        dayRow[3] = value.TotalHours / 8d;
        System.TimeSpan holidayTime = calculator.GetNormHolidayTime();
        System.TimeSpan holidayTimeValue;
        // Holiday time uses the same clamp; this is the last column the planned row writes.
        if (holidayTime.Ticks <= 0L) {
            System.TimeSpan emptyHolidayTime;
            emptyHolidayTime = default(System.TimeSpan);
            holidayTimeValue = emptyHolidayTime;
        } else {
            holidayTimeValue = calculator.GetNormHolidayTime();
        }
        value = holidayTimeValue;
        timeRow[4] = value;
        dayRow[4] = value.TotalHours / 8d;
    }
    private void FillActualRow(ref System.Data.DataRow timeRow, ref System.Data.DataRow dayRow) {
        timeRow[0] = StringResources.GetString(563525338);
        dayRow[0] = StringResources.GetString(563525338);
        System.TimeSpan value;
        int count;
        System.TimeSpan workedTime = calculator.GetWorkedTime();
        System.TimeSpan emptyWorkedTime, workedTimeValue;
        // Worked time is clamped to zero like the planned values, so the difference row stays
        // actual minus planned.
        if (workedTime.Ticks <= 0L) {
            emptyWorkedTime = default(System.TimeSpan);
            workedTimeValue = emptyWorkedTime;
        } else {
            workedTimeValue = calculator.GetWorkedTime();
        }
        value = workedTimeValue;
        timeRow[1] = value;
        // Same 8-hour day as the planned row. Example: 172:00 worked gives 21.5 days.
        dayRow[1] = value.TotalHours / 8d;
        count = calculator.GetWorkedDays();
        timeRow[2] = count;
        dayRow[2] = count;
        System.TimeSpan nightTime = calculator.GetWorkedNightTime();
        System.TimeSpan emptyNightTime, nightTimeValue;
        if (nightTime.Ticks <= 0L) {
            emptyNightTime = default(System.TimeSpan);
            nightTimeValue = emptyNightTime;
        } else {
            nightTimeValue = calculator.GetWorkedNightTime();
        }
        value = nightTimeValue;
        timeRow[3] = value;
        dayRow[3] = value.TotalHours / 8d;
        System.TimeSpan holidayTime = calculator.GetWorkedHolidayTime();
        System.TimeSpan emptyHolidayTime, holidayTimeValue;
        if (holidayTime.Ticks <= 0L) {
            emptyHolidayTime = default(System.TimeSpan);
            holidayTimeValue = emptyHolidayTime;
        } else {
            holidayTimeValue = calculator.GetWorkedHolidayTime();
        }
        value = holidayTimeValue;
        timeRow[4] = value;
        dayRow[4] = value.TotalHours / 8d;
        // Absence and leave are filled only in the actual row; AddTotals sends those columns to
        // FillOtherValues with row 1 only.
        System.TimeSpan absenceTime = calculator.GetAbsenceTime();
        System.TimeSpan emptyAbsenceTime, absenceTimeValue;
        if (absenceTime.Ticks <= 0L) {
            emptyAbsenceTime = default(System.TimeSpan);
            absenceTimeValue = emptyAbsenceTime;
        } else {
            absenceTimeValue = calculator.GetAbsenceTime();
        }
        value = absenceTimeValue;
        timeRow[5] = value;
        // Same hours-to-days rule. Example: 16:00 of absence gives 2.0 days.
        dayRow[5] = value.TotalHours / 8d;
        System.TimeSpan leaveTime = calculator.GetLeaveTime();
        System.TimeSpan leaveTimeValue;
        if (leaveTime.Ticks <= 0L) {
            System.TimeSpan emptyLeaveTime;
            emptyLeaveTime = default(System.TimeSpan);
            leaveTimeValue = emptyLeaveTime;
        } else {
            leaveTimeValue = calculator.GetLeaveTime();
        }
        value = leaveTimeValue;
        timeRow[6] = value;
        // Leave time is the last column written, at index 6.
        dayRow[6] = value.TotalHours / 8d;
    }
    private void InitializeBrowser() {
        summaryBrowser = new System.Windows.Forms.WebBrowser();
        // Layout is suspended on both the panel and the form while the browser is added and
        // configured, then resumed without forcing a layout pass.
        layoutPanel.SuspendLayout();
        this.SuspendLayout();
        // The browser goes into column 0, row 1 of the panel; ConfigureLayoutRows gives rows 0 and
        // 1 half the height each.
        layoutPanel.Controls.Add(summaryBrowser, 0, 1);
        // Navigation, the context menu and shortcuts are turned off, so the page changes only
        // through the Document writes in UpdateSummary and RefreshSummaryValues.
        summaryBrowser.AllowNavigation = false;
        summaryBrowser.Dock = System.Windows.Forms.DockStyle.Fill;
        summaryBrowser.IsWebBrowserContextMenuEnabled = false;
        summaryBrowser.Location = new System.Drawing.Point(0, 0);
        summaryBrowser.MinimumSize = new System.Drawing.Size(20, 20);
        summaryBrowser.Name = StringResources.GetString(563602670);
        summaryBrowser.ScriptErrorsSuppressed = true;
        summaryBrowser.Size = new System.Drawing.Size(275, 213);
        summaryBrowser.TabIndex = 0;
        summaryBrowser.TabStop = false;
        // The start address comes from a resource string and must be absolute, or the Uri
        // constructor throws.
        summaryBrowser.Url = new System.Uri(StringResources.GetString(563602653), System.UriKind.Absolute);
        summaryBrowser.WebBrowserShortcutsEnabled = false;
        layoutPanel.ResumeLayout(false);
        this.ResumeLayout(false);
    }
    private string GetUnitText() {
        string hoursUnit = StringResources.GetString(563560437);
        string daysUnit = StringResources.GetString(563560441);
        // Returns the days unit whenever the hours button is not checked, so the unit text follows
        // the same choice as the values.
        if (!hoursRadioButton.Checked) {
            return daysUnit;
        }
        return hoursUnit;
    }
    private void UpdateSummary() {
        // The full HTML is written for the first result after the empty page. Later results keep
        // that page and only patch element texts in RefreshSummaryValues. Without a result the
        // empty page is written instead, and the next result writes the full page again.
        string html = null;
        // Three cases: the first result writes the full page, later results only patch it, and no
        // result writes the empty page and resets the flag.
        if (resultReady) {
            if (isFirstSummary) {
                html = BuildSummaryHtml();
                isFirstSummary = false;
            }
        } else {
            html = BuildEmptyHtml();
            isFirstSummary = true;
        }
        if (html != null) {
            // OpenNew(false) replaces the current document, and returning here skips the patch
            // step, which would have nothing new to change.
            System.Windows.Forms.HtmlDocument document = summaryBrowser.Document.OpenNew(false);
            document.Write(html);
            return;
        }
        RefreshSummaryValues();
    }
    private string BuildEmptyHtml() {
        // The empty page is three resource fragments joined in order; 640 is only the builder's
        // starting capacity.
        System.Text.StringBuilder builder = new System.Text.StringBuilder(640);
        builder.Append(StringResources.GetString(563527493));
        builder.Append(StringResources.GetString(563525644));
        builder.Append(StringResources.GetString(563526055));
        return builder.ToString();
    }
    private string BuildSummaryHtml() {
        // Both the hours and the days forms are computed up front and the radio button picks one,
        // the same way RefreshSummaryValues does.
        System.TimeSpan breakDuration = scheduleRecord.GetBreakDuration();
        string breakHours = TimeFormatter.FormatAsHours(breakDuration);
        string breakDays = TimeFormatter.FormatAsDays(breakDuration);
        System.TimeSpan duration = scheduleRecord.GetDuration();
        string durationHours = TimeFormatter.FormatAsHours(duration);
        string durationDays = TimeFormatter.FormatAsDays(duration);
        System.Text.StringBuilder builder = new System.Text.StringBuilder(3200);
        builder.Append(StringResources.GetString(563602616));
        builder.Append(StringResources.GetString(563526044));
        builder.Append(StringResources.GetString(563526007));
        if (hoursRadioButton.Checked) {
            builder.Append(breakHours);
        } else {
            builder.Append(breakDays);
        }
        builder.Append(StringResources.GetString(563526370));
        // Each value is followed by the unit text from GetUnitText, so values and units always
        // come from the same choice.
        builder.Append(GetUnitText());
        builder.Append(StringResources.GetString(563526347));
        builder.Append(StringResources.GetString(563526310));
        if (hoursRadioButton.Checked) {
            builder.Append(durationHours);
        } else {
            builder.Append(durationDays);
        }
        builder.Append(StringResources.GetString(563526563));
        builder.Append(GetUnitText());
        builder.Append(StringResources.GetString(563526347));
        builder.Append(StringResources.GetString(563526540));
        // The record count is written as plain integer text.
        builder.Append(calculator.GetRecordCount().ToString());
        builder.Append(StringResources.GetString(563526347));
        builder.Append(StringResources.GetString(563512443));
        // Names and tags are joined to their labels by a single space here, while
        // RefreshSummaryValues adds a resource prefix instead.
        builder.Append(' ');
        builder.Append(FormatNamesList());
        builder.Append(StringResources.GetString(563526347));
        builder.Append(StringResources.GetString(563512818));
        builder.Append(' ');
        builder.Append(FormatTagsList());
        builder.Append(StringResources.GetString(563526347));
        // The closing fragment is also the last one of the empty page, so both pages end the same
        // way.
        builder.Append(StringResources.GetString(563526055));
        return builder.ToString();
    }
    private void RefreshSummaryValues() {
        // Without a ready result, calculator and scheduleRecord may be from an older run or null,
        // so nothing is patched.
        if (!resultReady) {
            return;
        }
        System.TimeSpan breakDuration = scheduleRecord.GetBreakDuration();
        string breakHours = TimeFormatter.FormatAsHours(breakDuration);
        string breakDays = TimeFormatter.FormatAsDays(breakDuration);
        System.TimeSpan duration = scheduleRecord.GetDuration();
        string durationHours = TimeFormatter.FormatAsHours(duration);
        string durationDays = TimeFormatter.FormatAsDays(duration);
        // Each element is found by a resource id and skipped if missing, so a page without one of
        // the ids just leaves that part as it was.
        System.Windows.Forms.HtmlElement element = summaryBrowser.Document.GetElementById(StringResources.GetString(563512600));
        if (element != null) {
            if (hoursRadioButton.Checked) {
                element.InnerText = breakHours;
            } else {
                element.InnerText = breakDays;
            }
        }
        element = summaryBrowser.Document.GetElementById(StringResources.GetString(563513077));
        if (element != null) {
            if (hoursRadioButton.Checked) {
                element.InnerText = durationHours;
            } else {
                element.InnerText = durationDays;
            }
        }
        element = summaryBrowser.Document.GetElementById(StringResources.GetString(563513068));
        if (element != null) {
            element.InnerText = GetUnitText();
        }
        element = summaryBrowser.Document.GetElementById(StringResources.GetString(563513049));
        if (element != null) {
            element.InnerText = GetUnitText();
        }
        element = summaryBrowser.Document.GetElementById(StringResources.GetString(563513014));
        if (element != null) {
            element.InnerText = calculator.GetRecordCount().ToString();
        }
        element = summaryBrowser.Document.GetElementById(StringResources.GetString(563513007));
        if (element != null) {
            // The names and tags are written after a resource prefix rather than the space
            // BuildSummaryHtml uses.
            element.InnerText = StringResources.GetString(563569888) + FormatNamesList();
        }
        element = summaryBrowser.Document.GetElementById(StringResources.GetString(563512988));
        if (element != null) {
            element.InnerText = StringResources.GetString(563569888) + FormatTagsList();
        }
    }
    public string FormatNamesList() {
        // A null or empty array gives an empty string. Otherwise each name is quoted and the names
        // are joined by commas with no spaces, so ["A","B"] becomes "A","B".
        string[] names = calculator.GetEmployeeNames();
        if (names != null && names.Length > 0) {
            int count = names.Length;
            // 128 characters per name is only a starting capacity; longer names still fit because
            // the builder grows.
            System.Text.StringBuilder builder = new System.Text.StringBuilder(count * 128);
            for (int index = 0; index < count; index++) {
                builder.Append('"');
                builder.Append(names[index]);
                builder.Append('"');
                if (index < count - 1) {
                    builder.Append(',');
                }
            }
            return builder.ToString();
        }
        return string.Empty;
    }
    public string FormatTagsList() {
        // Uses the same quoting and comma rule as FormatNamesList, with a starting capacity of 64
        // characters per tag.
        string[] tags = calculator.GetTags();
        if (tags != null && tags.Length > 0) {
            int count = tags.Length;
            System.Text.StringBuilder builder = new System.Text.StringBuilder(count * 64);
            for (int index = 0; index < count; index++) {
                builder.Append('"');
                builder.Append(tags[index]);
                builder.Append('"');
                // No comma follows the last item, so a single tag gives just "X" in quotes.
                if (index < count - 1) {
                    builder.Append(',');
                }
            }
            return builder.ToString();
        }
        return string.Empty;
    }
}
