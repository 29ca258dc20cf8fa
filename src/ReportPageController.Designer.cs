using System;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;

internal sealed class ReportPageController : ReportBase {
    public ReportPageController() {
        this.employeeComboBox.Visible = true;
    }

    private ReportBase.FinishedHandler finishedHandler;
    private ReportBase.FailedHandler failedHandler;
    private ReportBase.ErrorHandler errorHandler;
    private string lastEmployeeName;

    public void AddFinished(ReportBase.FinishedHandler handler) {
        ReportBase.FinishedHandler current = this.finishedHandler;
        ReportBase.FinishedHandler original;
        do {
            original = current;
            ReportBase.FinishedHandler combined = (ReportBase.FinishedHandler)System.Delegate.Combine(original, handler);
            current = System.Threading.Interlocked.CompareExchange<ReportBase.FinishedHandler>(ref this.finishedHandler, combined, original);
        } while (current != original);
    }

    public void RemoveFinished(ReportBase.FinishedHandler handler) {
        ReportBase.FinishedHandler current = this.finishedHandler;
        ReportBase.FinishedHandler original;
        do {
            original = current;
            ReportBase.FinishedHandler combined = (ReportBase.FinishedHandler)System.Delegate.Remove(original, handler);
            current = System.Threading.Interlocked.CompareExchange<ReportBase.FinishedHandler>(ref this.finishedHandler, combined, original);
        } while (current != original);
    }

    public override void AddFailed(ReportBase.FailedHandler handler) {
        ReportBase.FailedHandler current = this.failedHandler;
        ReportBase.FailedHandler original;
        do {
            original = current;
            ReportBase.FailedHandler combined = (ReportBase.FailedHandler)System.Delegate.Combine(original, handler);
            current = System.Threading.Interlocked.CompareExchange<ReportBase.FailedHandler>(ref this.failedHandler, combined, original);
        } while (current != original);
    }

    public override void RemoveFailed(ReportBase.FailedHandler handler) {
        ReportBase.FailedHandler current = this.failedHandler;
        ReportBase.FailedHandler original;
        do {
            original = current;
            ReportBase.FailedHandler combined = (ReportBase.FailedHandler)System.Delegate.Remove(original, handler);
            current = System.Threading.Interlocked.CompareExchange<ReportBase.FailedHandler>(ref this.failedHandler, combined, original);
        } while (current != original);
    }

    public void AddError(ReportBase.ErrorHandler handler) {
        ReportBase.ErrorHandler current = this.errorHandler;
        ReportBase.ErrorHandler original;
        do {
            original = current;
            ReportBase.ErrorHandler combined = (ReportBase.ErrorHandler)System.Delegate.Combine(original, handler);
            current = System.Threading.Interlocked.CompareExchange<ReportBase.ErrorHandler>(ref this.errorHandler, combined, original);
        } while (current != original);
    }

    public void RemoveError(ReportBase.ErrorHandler handler) {
        ReportBase.ErrorHandler current = this.errorHandler;
        ReportBase.ErrorHandler original;
        do {
            original = current;
            ReportBase.ErrorHandler combined = (ReportBase.ErrorHandler)System.Delegate.Remove(original, handler);
            current = System.Threading.Interlocked.CompareExchange<ReportBase.ErrorHandler>(ref this.errorHandler, combined, original);
        } while (current != original);
    }

    /// <summary>
    /// Nazwa pracownika z pola tekstowego.
    /// </summary>
    public string LastInput() {
        return this.lastEmployeeName;
    }

    public override bool IsResultCurrent() {
        return this.resultReady &&
               this.yearFromComboBox.SelectedValue != null &&
               (short)this.yearFromComboBox.SelectedValue == this.lastYearFrom &&
               this.employeeComboBox.Text == this.lastEmployeeName;
    }

    public override DataTable BuildPrimaryTable()
    {
        if (this.hoursTable == null)
        {
            return null;
        }

        DataTable table = this.hoursTable.Copy();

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

        table.Columns.RemoveAt(20);

        return table;
    }

    protected override void BeginLoad() {
        if (string.IsNullOrEmpty(this.yearFromComboBox.Text) || string.IsNullOrEmpty(this.employeeComboBox.Text)) { // Nie wybrano miesiąca lub nazwiska pracownika.
            this.ReportInputErrors();
            return;
        }

        // Coś się może zmieniło od ostatniego obliczenia.
        this.ResetResults();

        base.BeginLoad();
    }

    /// <summary>
    /// Uruchamia właściwy raport w wątku w tle.
    /// </summary>
    protected override void OnDoWork(BackgroundWorker worker, DoWorkEventArgs args)
    {
        if (worker.CancellationPending || !this.succeeded)
        {
            args.Cancel = true;
            return;
        }

        DataRow hoursRow = this.hoursTable.NewRow();
        this.hoursTable.Rows.Add(hoursRow);

        DataRow daysRow = this.daysTable.NewRow();
        this.daysTable.Rows.Add(daysRow);

        this.AddNormalWorkRows(ref hoursRow, ref daysRow);

        if (!this.succeeded)
        {
            args.Cancel = true;
            return;
        }

        hoursRow = this.hoursTable.NewRow();
        this.hoursTable.Rows.Add(hoursRow);

        daysRow = this.daysTable.NewRow();
        this.daysTable.Rows.Add(daysRow);

        // Nadgodziny ogólne.
        if (worker.CancellationPending)
        {
            args.Cancel = true;
            return;
        }

        this.AddGeneralOvertimeRows(ref hoursRow, ref daysRow);

        if (!this.succeeded)
        {
            args.Cancel = true;
            return;
        }

        hoursRow = this.hoursTable.NewRow();
        this.hoursTable.Rows.Add(hoursRow);

        daysRow = this.daysTable.NewRow();
        this.daysTable.Rows.Add(daysRow);

        // Nadgodziny z wymiaru.
        this.CompleteRows(ref this.hoursTable, ref this.daysTable);

        hoursRow = this.hoursTable.NewRow();
        this.hoursTable.Rows.Add(hoursRow);

        daysRow = this.daysTable.NewRow();
        this.daysTable.Rows.Add(daysRow);

        // Odpracowania.
        if (worker.CancellationPending)
        {
            args.Cancel = true;
            return;
        }

        this.AddTimeSheetRows(ref hoursRow, ref daysRow, worker, args);

        if (!this.succeeded)
        {
            args.Cancel = true;
            return;
        }

        hoursRow = this.hoursTable.NewRow();
        this.hoursTable.Rows.Add(hoursRow);

        daysRow = this.daysTable.NewRow();
        this.daysTable.Rows.Add(daysRow);

        // Razem
        this.AddTotals(ref this.hoursTable, ref this.daysTable, 2, 3, 4);
    }

    protected override void OnWorkCompleted(object sender, RunWorkerCompletedEventArgs args)
    {
        base.OnWorkCompleted(sender, args); // Sprawdza, czy nie ma wyjątku i czy nie anulowano.

        if (this.resultReady)
        {
            // Bez błędów i zakończony.
            this.resultGrid.Columns[20].Visible = false; // Lp.
            this.HighlightRows();

            // Jawne raportowanie wyniku
            this.ShowResults();
        }
        else
        {
            this.HideProgress();
            this.succeeded = false;

            if (args.Error != null)
            {
                this.errorMessage = args.Error.Message;
            }
            else if (args.Cancelled && string.IsNullOrEmpty(this.errorMessage))
            {
                this.errorMessage = this.cancelledMessage;
            }
        }

        this.lastYearFrom = (short)this.yearFromComboBox.SelectedValue;
        this.lastEmployeeName = this.employeeComboBox.Text;
        if (this.finishedHandler != null) { this.finishedHandler(this); }
    }

    /// <summary>
    /// Obsługuje zdarzenie zmiany sposobu wyświetlania.
    /// </summary>
    protected override void OnModeChanged(object sender, EventArgs args)
    {
        RadioButton button = (RadioButton)sender;

        if ((button.Name == StringResources.GetString(563524956)) && (button.Checked)) { SettingsStore2.SetOvertimeClassicView(true); } // Wybrano klasyczny układ.
        else if ((button.Name == StringResources.GetString(563524943)) && (button.Checked)) { SettingsStore2.SetOvertimeClassicView(false); } // Wybrano listę.

        base.OnModeChanged(sender, args);
        this.HighlightRows();
    }

    /// <summary>
    /// Blokuje sortowanie klikaniem w nagłówek kolumny.
    /// </summary>
    protected override void OnSortRequested(object sender, EventArgs args)
    {
        if (this.resultGrid.SortedColumn.Index != 20)
        {
            this.resultGrid.Sort(this.resultGrid.Columns[20], ListSortDirection.Ascending); // Lp.
        }

        this.HighlightRows(); // Wymaga sortowania po Lp.
    }

    protected override void OnProgressChanged(object sender, ProgressChangedEventArgs args)
    {
        this.progressValue += ((RangeEventArgs)args.UserState).End;
        this.ShowProgress(this.progressValue);

        if (args.UserState is ExtendedRangeEventArgs)
        {
            int current = ((ExtendedRangeEventArgs)args.UserState).ExtraStart;
            int total = ((ExtendedRangeEventArgs)args.UserState).ExtraEnd;
            this.SetText(this.progressLabel, current.ToString() + StringResources.GetString(563558335) + total.ToString());
        }
    }

    protected override void OnFilterOneChanged(object sender, EventArgs args)
    {
        base.OnFilterOneChanged(sender, args);

        this.RefreshEmployees();
    }

    private void HighlightRows()
    {
        foreach (DataGridViewRow row in this.resultGrid.Rows)
        {
            if (row.Cells[0].Value.ToString() == StringResources.GetString(563544065)) // Robocizna normlana
            {
                row.DefaultCellStyle.BackColor = this.normalWorkColor;
                row.DefaultCellStyle.Font = this.highlightFont;
            }
            else if (row.Cells[0].Value.ToString() == StringResources.GetString(563525322)) // Nadgodziny w normie
            {
                row.DefaultCellStyle.BackColor = this.overtimeColor;
                row.DefaultCellStyle.Font = this.highlightFont;
            }
        }
    }

    private void AddNormalWorkRows(ref DataRow hoursRow, ref DataRow daysRow)
    {
        hoursRow[0] = StringResources.GetString(563544065);
        daysRow[0] = StringResources.GetString(563544065);

        HoursComparison comparison = new HoursComparison(this.GetEmployeeCode(), this.GetYearFrom());

        this.succeeded = comparison.IsLoaded();
        this.errorMessage = comparison.GetErrorMessage();

        if (!this.succeeded)
        {
            return;
        }

        this.FillRows(ref hoursRow, ref daysRow, comparison);

        this.ShowProgress(this.progressValue += 4);
    }

    private void AddGeneralOvertimeRows(ref DataRow hoursRow, ref DataRow daysRow)
    {
        OvertimeHours overtime = new OvertimeHours(this.GetEmployeeCode(), this.GetYearFrom());

        this.succeeded = overtime.IsLoaded();
        this.errorMessage = overtime.GetErrorMessage();

        if (!this.succeeded)
        {
            return;
        }

        this.FillRows(ref hoursRow, ref daysRow, overtime);

        this.ShowProgress(this.progressValue += 4);
    }

    private void AddTimeSheetRows(ref DataRow hoursRow, ref DataRow daysRow, BackgroundWorker worker, DoWorkEventArgs args)
    {
        TimeSheetWorker timeSheet = new TimeSheetWorker(this.GetEmployeeCode(), this.GetYearFrom());
        timeSheet.AddProgressHandler(new ProgressCallback(this.ShowProgress));
        timeSheet.RunWork(worker, args);

        this.succeeded = timeSheet.IsLoaded();
        this.errorMessage = timeSheet.GetErrorMessage();

        if (!this.succeeded)
        {
            args.Cancel = true;
            return;
        }

        this.FillRows(ref hoursRow, ref daysRow, timeSheet);
    }

    protected override void RestoreOptions() {
        bool classicView = SettingsStore2.GetOvertimeClassicView();
        this.ApplyLayout(classicView);
    }

    protected override void OnSourceChanged() {
        this.RefreshEmployees();
    }

    protected override void ReportInputErrors() {
        this.HideProgress();
        this.inputErrorsShown = true;

        if (!this.succeeded) // Jeśli obliczenia zostały anulowane.
        {
            if (this.failedHandler != null)
            {
                this.failedHandler(this); // Po tym koniec.
            }

            return;
        }

        if (string.IsNullOrEmpty(this.yearFromComboBox.Text)) {
            if (this.errorHandler != null) {
                this.errorHandler(this, StringResources.GetString(563527297)); // Nie wybrano miesiąca lub nazwiska pracownika.
            }
        } else if (string.IsNullOrEmpty(this.employeeComboBox.Text)) {
            if (this.errorHandler != null) {
                this.errorHandler(this, StringResources.GetString(563527268)); // Nie wybrano pracownika.
            }
        }
    }
}
