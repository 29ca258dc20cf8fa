using System;
using System.Collections.Concurrent;
using System.ComponentModel;
using System.Data;
using System.Threading.Tasks;
using System.Windows.Forms;

internal sealed partial class SummaryController : ReportBase {
    public SummaryController() {
    }

    private ReportBase.FinishedHandler finishedHandler;
    private ReportBase.FailedHandler failedHandler;
    private ReportBase.ErrorHandler errorHandler;
    private ListSortDirection sortDirection;
    private int sortColumnIndex;
    private Grafik.DSGrafik.ChartTable employees;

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

    public override bool IsResultCurrent() {
        return this.resultReady &&
               this.yearFromComboBox.SelectedValue != null &&
               (short)this.yearFromComboBox.SelectedValue == this.lastYearFrom;
    }

    public override DataTable BuildPrimaryTable() {
        if (this.hoursTable == null) {
            return null;
        }

        DataTable table = this.hoursTable.Copy();
        return table;
    }

    public override DataTable BuildSecondaryTable() {
        if (this.daysTable == null) {
            return null;
        }

        DataTable table = this.daysTable.Copy();
        return table;
    }

    protected override void BeginLoad() {
        if (string.IsNullOrEmpty(this.yearFromComboBox.Text)) { // Nie wybrano miesiąca.
            this.ReportInputErrors(); // Powoduje wywołanie delegata.
            return;
        }

        // do obliczenia wymagana jest tabela
        this.succeeded = EmployeeDataAccess.TryGetEmployees(this.GetYearFrom(), out this.employees, out this.errorMessage);
        if (!this.succeeded) {
            this.ReportInputErrors(); // Powoduje wywołanie delegata.
            return;
        }

        if (this.employees == null || this.employees.GetEmployeeCount() == 0) {
            this.ReportInputErrors(); // Powoduje wywołanie delegata.
            return;
        }

        this.progressCounter = new ProgressCounter(95, this.employees.GetEmployeeCount() + 1);
        this.progressCounter.Advance(5f);
        int steps = this.progressCounter.TakeWholeSteps();

        // Inicjalne raportowanie postępu.
        if (steps > 0) {
            this.ShowProgress(this.progressCounter.GetWholeCount());
            this.SetText(this.progressLabel, this.progressCounter.GetUpdateCount().ToString() + StringResources.GetString(563558335) + this.progressCounter.GetDivisor().ToString());
        }

        // Usuwanie wszystkich wierszy, żeby rozpocząć obliczenia.
        this.ClearRows();

        base.BeginLoad();
    }

    /// <summary>
    /// Uruchamia właściwy raport w wątku w tle.
    /// </summary>
    protected override void OnDoWork(BackgroundWorker worker, DoWorkEventArgs args) {
        WorkerContext workerContext = new WorkerContext();
        workerContext.worker = worker;
        workerContext.workerArgs = args;
        workerContext.owner = this;

        if (workerContext.worker.CancellationPending) {
            workerContext.workerArgs.Cancel = true;
            return;
        }

        ChunkContext chunkContext = new ChunkContext();
        chunkContext.context = workerContext;
        int employeeCount = this.employees.GetEmployeeCount(); // Liczba pracowników
        chunkContext.chunks = new RowResult[employeeCount];
        chunkContext.completed = true;

        ParallelLoopResult loopResult = Parallel.ForEach(Partitioner.Create(0, employeeCount), new Action<Tuple<int, int>, ParallelLoopState>(chunkContext.ProcessRange));

        this.succeeded = (bool)chunkContext.completed;

        if (loopResult.IsCompleted && this.succeeded) {
            for (int index = 0; index < employeeCount; index++) {
                if (workerContext.worker.CancellationPending) {
                    workerContext.workerArgs.Cancel = true;
                    return;
                }

                RowResult result = chunkContext.chunks[index];

                if (result != null) {
                    AttendanceSummary2 summary = result.Summary;
                    TimeSheetWorker timeSheet = result.TimeSheet;

                    if (!timeSheet.IsLoaded()) {
                        this.succeeded = false;
                        this.errorMessage = timeSheet.GetErrorMessage();
                        return;
                    }

                    if (!summary.IsLoaded()) {
                        this.succeeded = false;
                        this.errorMessage = summary.GetErrorMessage();
                        return;
                    }

                    DataRow hoursRow = this.hoursTable.NewRow();
                    this.hoursTable.Rows.Add(hoursRow);

                    DataRow daysRow = this.daysTable.NewRow();
                    this.daysTable.Rows.Add(daysRow);

                    hoursRow[0] = (string)this.employees.GetRow(index)[0];
                    daysRow[0] = (string)this.employees.GetRow(index)[0];

                    TimeSpan total = timeSheet.GetNoActivity() + timeSheet.GetPaidOnCall();
                    hoursRow[1] = total;
                    daysRow[1] = total.TotalHours / 8;

                    hoursRow[2] = summary.GetVacation();
                    daysRow[2] = summary.GetVacation().TotalHours / 8;

                    hoursRow[3] = summary.GetAdditionalVacation();
                    daysRow[3] = summary.GetAdditionalVacation().TotalHours / 8;

                    hoursRow[4] = timeSheet.GetSickLeave();
                    daysRow[4] = timeSheet.GetSickLeave().TotalHours / 8;

                    hoursRow[5] = summary.GetCare();
                    daysRow[5] = summary.GetCare().TotalHours / 8;

                    hoursRow[6] = summary.GetMedicalExam();
                    daysRow[6] = summary.GetMedicalExam().TotalHours / 8;

                    hoursRow[7] = summary.GetTraining();
                    daysRow[7] = summary.GetTraining().TotalHours / 8;

                    hoursRow[8] = timeSheet.GetOverTime();
                    daysRow[8] = timeSheet.GetOverTime().TotalHours / 8;

                    hoursRow[9] = timeSheet.GetDayTime();
                    daysRow[9] = timeSheet.GetDayTime().TotalHours / 8;

                    hoursRow[10] = timeSheet.GetNightTime();
                    daysRow[10] = timeSheet.GetNightTime().TotalHours / 8;

                    hoursRow[11] = timeSheet.GetOnCall();
                    daysRow[11] = timeSheet.GetOnCall().TotalHours / 8;

                    hoursRow[12] = timeSheet.GetPaidOnCall();
                    daysRow[12] = timeSheet.GetPaidOnCall().TotalHours / 8;

                    hoursRow[13] = timeSheet.GetAbsence();
                    daysRow[13] = timeSheet.GetAbsence().TotalHours / 8;

                    hoursRow[14] = timeSheet.GetJustifiedAbsence();
                    daysRow[14] = timeSheet.GetJustifiedAbsence().TotalHours / 8;

                    hoursRow[15] = timeSheet.GetVacationOnRequest();
                    daysRow[15] = timeSheet.GetVacationOnRequest().TotalHours / 8;

                    hoursRow[16] = timeSheet.GetParentalLeave();
                    daysRow[16] = timeSheet.GetParentalLeave().TotalHours / 8;

                    hoursRow[17] = timeSheet.GetMaternityLeave();
                    daysRow[17] = timeSheet.GetMaternityLeave().TotalHours / 8;

                    hoursRow[18] = timeSheet.GetUnpaidLeave();
                    daysRow[18] = timeSheet.GetUnpaidLeave().TotalHours / 8;

                    hoursRow[19] = timeSheet.GetOccasionalLeave();
                    daysRow[19] = timeSheet.GetOccasionalLeave().TotalHours / 8;
                }
            }
        }
    }

    protected override void OnWorkCompleted(object sender, RunWorkerCompletedEventArgs args) {
        base.OnWorkCompleted(sender, args);

        if (this.resultReady) {
            // Bez błędów i zakończony.
            this.resultGrid.Sort(this.resultGrid.Columns[this.sortColumnIndex], this.sortDirection);
            this.FormatRows();
        } else {
            this.HideProgress();
            this.succeeded = false;

            if (args.Error != null) {
                this.errorMessage = args.Error.Message;
            } else if (args.Cancelled && string.IsNullOrEmpty(this.errorMessage)) {
                this.errorMessage = this.cancelledMessage;
            }
        }

        this.lastYearFrom = (short)this.yearFromComboBox.SelectedValue;
        if (this.finishedHandler != null) { this.finishedHandler(this); }
    }

    /// <summary>
    /// Obsługuje zdarzenie zmiany sposobu wyświetlania.
    /// </summary>
    protected override void OnModeChanged(object sender, EventArgs args) {
        RadioButton button = (RadioButton)sender;

        if ((button.Name == StringResources.GetString(563524956)) && (button.Checked)) { SettingsStore2.SetSummaryClassicView(true); } // Wybrano klasyczny układ.
        else if ((button.Name == StringResources.GetString(563524943)) && (button.Checked)) { SettingsStore2.SetSummaryClassicView(false); } // Wybrano listę.

        base.OnModeChanged(sender, args);

        if (this.resultGrid.Columns.Count > 0) {
            this.resultGrid.Sort(this.resultGrid.Columns[this.sortColumnIndex], this.sortDirection);
        }
    }

    protected override void OnHeaderClicked(object sender, DataGridViewCellMouseEventArgs args) {
        if (args.ColumnIndex != this.sortColumnIndex) {
            this.sortColumnIndex = args.ColumnIndex;
            this.sortDirection = ListSortDirection.Ascending;
            return;
        }

        if (this.sortDirection == ListSortDirection.Descending) {
            this.sortDirection = ListSortDirection.Ascending;
            return;
        }

        this.sortDirection = ListSortDirection.Descending;
    }

    protected override void RestoreOptions() {
        bool classicView = SettingsStore2.GetSummaryClassicView();
        this.ApplyLayout(classicView);
    }

    protected override void ReportInputErrors() {
        this.HideProgress();
        this.inputErrorsShown = true;

        if (!this.succeeded) // Jeśli obliczenia zostały anulowane.
        {
            if (this.failedHandler != null) {
                this.failedHandler(this); // Po tym koniec.
            }

            return;
        }

        if (string.IsNullOrEmpty(this.yearFromComboBox.Text)) {
            if (this.errorHandler != null) { this.errorHandler(this, StringResources.GetString(563527297)); } // Nie wybrano miesiąca lub nazwiska pracownika.
        } else if (this.employees == null || this.employees.GetEmployeeCount() == 0) {
            if (this.errorHandler != null) { this.errorHandler(this, StringResources.GetString(563527233)); }
        }
    }

    private sealed class WorkerContext {
        public SummaryController owner;
        public BackgroundWorker worker;
        public DoWorkEventArgs workerArgs;
    }

    private sealed partial class ChunkContext {
        public WorkerContext context;
        public RowResult[] chunks;
        public object completed;
    }
}
