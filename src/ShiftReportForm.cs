/*
 * Runs a per-employee report on a BackgroundWorker and shows the result in resultGrid. BeginLoad
 * checks the inputs and hands off to the base class. OnDoWork then fills hoursTable and daysTable
 * with row pairs from AttendanceSummary2 and TimeSheetWorker, and finishes them with CompleteRows
 * and AddTotals. OnWorkCompleted shows or hides the result, records the selection and raises the
 * finished event. The stages pass their outcome through the ReportBase fields succeeded and
 * errorMessage, which later checks and ReportInputErrors read, and progressValue keeps a running
 * total of progress.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using System.Data;

using RaportsModel = Grafik.DSGrafik.ChartTable;

/// <summary>
/// Report form that, unlike ShiftSummaryForm, also needs a name picked in employeeComboBox and passes
/// GetEmployeeCode() to both data loaders. The selection of the last run is stored so that
/// IsResultCurrent can tell whether the grid still matches the controls.
/// </summary>
sealed class ShiftReportForm : ReportBase
{
    /// <summary>
    /// These handlers are set through the Add and Remove methods below, and each is invoked only
    /// when it is non-null.
    /// </summary>
    private ReportBase.FinishedHandler zakonczylemPrace;
    private ReportBase.FailedHandler zakonczyloSieLaczenie;
    private ReportBase.ErrorHandler rejestracjaWyjatku;

    /// <summary>
    /// The selection of the last completed run. The month indexes are stored one-based, and the
    /// public getters return these stored values.
    /// </summary>
    private byte podanyMiesiac;
    private byte podanyRok;
    private short idZakladu;
    private string podanyNazwaZakladu;

    public ShiftReportForm()
    {
        monthFromComboBox.Visible = true;
        monthToComboBox.Visible = true;
        yearToComboBox.Visible = true;
        employeeComboBox.Visible = true;

        // The second list starts on the same index as monthFromComboBox.
        monthToComboBox.SelectedIndex = monthFromComboBox.SelectedIndex;
    }

    public void AddFinished(ReportBase.FinishedHandler handler) { zakonczylemPrace += handler; }
    public void RemoveFinished(ReportBase.FinishedHandler handler) { zakonczylemPrace -= handler; }
    public override void AddFailed(ReportBase.FailedHandler handler) { zakonczyloSieLaczenie += handler; }
    public override void RemoveFailed(ReportBase.FailedHandler handler) { zakonczyloSieLaczenie -= handler; }
    public void AddError(ReportBase.ErrorHandler handler) { rejestracjaWyjatku += handler; }
    public void RemoveError(ReportBase.ErrorHandler handler) { rejestracjaWyjatku -= handler; }

    public short GetYearValue() { return idZakladu; }
    public byte GetPeriodIndex() { return podanyMiesiac; }
    public byte GetGroupIndex() { return podanyRok; }
    public string GetSelectedName() { return podanyNazwaZakladu; }

    public override bool IsResultCurrent()
    {
        // Each control is compared with the value OnWorkCompleted stored: a month list on
        // SelectedIndex 4 matches a stored 5. A null SelectedValue in either year list makes the
        // result stale, and the cast is not reached.
        return resultReady &&
                                yearFromComboBox.SelectedValue != null && (short)yearFromComboBox.SelectedValue == lastYearFrom &&
                                monthFromComboBox.SelectedIndex + 1 == podanyMiesiac &&
                                employeeComboBox.Text == podanyNazwaZakladu &&
                                (yearToComboBox.SelectedValue != null && (short)yearToComboBox.SelectedValue == idZakladu) &&
                                monthToComboBox.SelectedIndex + 1 == podanyRok;
    }

    public override DataTable BuildPrimaryTable()
    {
        if (hoursTable == null)    return null;
        // Working on a copy keeps column 20 in hoursTable, where the grid hides it and sorts by
        // it. Only the exported table loses the column.
        DataTable dta = hoursTable.Copy();
        dta.Columns.RemoveAt(20);
        return dta;
    }

    public override DataTable BuildSecondaryTable()
    {
        // Same as BuildPrimaryTable, but for daysTable.
        if (daysTable == null)    return null;
        DataTable dta = daysTable.Copy();
        dta.Columns.RemoveAt(20);
        return dta;
    }
    
    protected override void BeginLoad()
    {
        // All three names must be non-empty. Otherwise ReportInputErrors reports the first one
        // missing and no work starts.
        if (String.IsNullOrEmpty(yearFromComboBox.Text) || String.IsNullOrEmpty(yearToComboBox.Text) || String.IsNullOrEmpty(employeeComboBox.Text))
        {
            ReportInputErrors();
        }
        else
        {
            ResetResults();
            base.BeginLoad();
        }
    }

    protected override void OnDoWork(BackgroundWorker sender, DoWorkEventArgs e)
    {
        // A false succeeded left from an earlier step, such as a failed employee list load,
        // cancels the run before any row is added.
        if (sender.CancellationPending || !succeeded)
        {
            e.Cancel = true;
            return;
        }

        // Rows go into hoursTable and daysTable in pairs, so both tables keep the same row count.
        DataRow rObiekt_d = hoursTable.NewRow();
        hoursTable.Rows.Add(rObiekt_d);

        DataRow rObiekt_d1 = daysTable.NewRow();
        daysTable.Rows.Add(rObiekt_d1); 

        // The first pair comes from AttendanceSummary2 and the second from TimeSheetWorker. A
        // failed stage sets succeeded false and the run stops, leaving the rows already added
        // in place.
        odbliczDaneKategorii(ref rObiekt_d, ref rObiekt_d1);

        // The first stage never touches e, so its failure is turned into a cancellation here.
        if (!succeeded)
        {
            e.Cancel = true;
            return;
        }

        rObiekt_d = hoursTable.NewRow();
        hoursTable.Rows.Add(rObiekt_d);

        rObiekt_d1 = daysTable.NewRow();
        daysTable.Rows.Add(rObiekt_d1);             

        // Besides the check at the start, this is the only cancellation check, and it falls
        // between the two stages.
        if (sender.CancellationPending)
        {
            e.Cancel = true;
            return;
        }

        // This stage gets the worker and the event args, so it can report progress and set
        // e.Cancel itself.
        odbliczDaneKategorii(ref rObiekt_d, ref rObiekt_d1, sender, e);

        if (!succeeded)
        {
            e.Cancel = true;
            return;
        }

        // CompleteRows runs on the complete detail rows, before the last pair is appended for
        // AddTotals.
        CompleteRows(ref hoursTable, ref daysTable);
                    
        rObiekt_d = hoursTable.NewRow();
        hoursTable.Rows.Add(rObiekt_d);

        rObiekt_d1 = daysTable.NewRow();
        daysTable.Rows.Add(rObiekt_d1); 

        AddTotals(ref hoursTable, ref daysTable, 0, 1, 2);
    }

    protected override void OnWorkCompleted(Object sender, RunWorkerCompletedEventArgs ez)
    {
        base.OnWorkCompleted(sender, ez);

        if (resultReady)
        {
            base.OnWorkCompleted(sender, ez);

            // Column 20 stays in the data for sorting but is hidden from view.
            resultGrid.Columns[20].Visible = false;
            kolorujCzcionkeRowspecial();
            ShowResults();
        }
        else
        {
            HideProgress();
            succeeded = false;
            if (ez.Error != null)
            {
                // An exception from the worker overrides any stage message. cancelledMessage is
                // used only when the run was cancelled and no stage left a message.
                errorMessage = ez.Error.Message;
            }
            else if (ez.Cancelled && String.IsNullOrEmpty(errorMessage)) errorMessage = cancelledMessage;
        }
        
        // The selection is captured whether or not the run succeeded. After a failure IsResultCurrent
        // still returns false, because resultReady is false. Indexes are stored one-based:
        // SelectedIndex 0 becomes 1.
        lastYearFrom = (short)yearFromComboBox.SelectedValue;
        podanyMiesiac = (byte)(monthFromComboBox.SelectedIndex + 1);
        idZakladu = (short)yearToComboBox.SelectedValue;
        podanyRok = (byte)(monthToComboBox.SelectedIndex + 1);
        podanyNazwaZakladu = employeeComboBox.Text;

        // The finished event is raised after a success or a failure.
        if (zakonczylemPrace != null)
        {
            zakonczylemPrace(this);
        }
    }

    protected override void OnModeChanged(object sender, EventArgs e)
    {
        RadioButton rd = (RadioButton)sender;

        // The setting is written only by the button that is now checked, so the button being
        // unchecked in the same switch changes nothing.
        if (rd.Name == StringResources.GetString(563524956) && rd.Checked)
        {
            // The choice is stored under the _kp setting that RestoreOptions reads back.
            SettingsStore2.czy_pokazac_szczegoly_kp(true);
        }
        else if (rd.Name == StringResources.GetString(563524943) && rd.Checked)
        {
            SettingsStore2.czy_pokazac_szczegoly_kp(false);
        }
        
        // kolorujCzcionkeRowspecial runs after the base handler, so its row styles are applied
        // last.
        base.OnModeChanged(sender, e);
        kolorujCzcionkeRowspecial();
    }
    
    protected override void OnSortRequested(object sender, EventArgs e)
    {
        // A sort on any column other than 20 is replaced by an ascending sort on column 20, so
        // rows always follow that hidden column. The highlight is then reapplied.
        if (resultGrid.SortedColumn.Index != 20) resultGrid.Sort(resultGrid.Columns[20], ListSortDirection.Ascending);

        kolorujCzcionkeRowspecial();
    }
            
    protected override void OnProgressChanged(object sender, ProgressChangedEventArgs e)
    {            
        // End is added as an increment: two reports with End 10 raise progressValue by 20.
        progressValue += ((RangeEventArgs)e.UserState).End;
        ShowProgress(progressValue);

        if (e.UserState is ExtendedRangeEventArgs)
        {
            int obecna = ((ExtendedRangeEventArgs)e.UserState).ExtraStart;
            int wszystkie = ((ExtendedRangeEventArgs)e.UserState).ExtraEnd;
            // Extended reports also show a count such as 3/12, built from ExtraStart and ExtraEnd.
            SetText(progressLabel, obecna.ToString() + "/" + wszystkie.ToString());
        }
    }

    protected override void OnFilterOneChanged(object sender, EventArgs e)
    {
        // Filters one and three reload the employee list after resyncing. Filters two and four
        // only resync.
        base.OnFilterOneChanged(sender, e);
        SyncFromSelection();
        RefreshEmployees();
    }

    protected override void OnFilterTwoChanged(object sender, EventArgs e)
    {
        base.OnFilterTwoChanged(sender, e);
        SyncFromSelection();
    }

    protected override void OnFilterThreeChanged(object sender, EventArgs e)
    {
        base.OnFilterThreeChanged(sender, e);
        SyncToSelection();
        RefreshEmployees();
    }

    protected override void OnFilterFourChanged(object sender, EventArgs e)
    {
        base.OnFilterFourChanged(sender, e);
        SyncToSelection();
    }

    private void kolorujCzcionkeRowspecial()
    {
        // Rows are styled by the text in their first cell, and rows with other text keep their
        // style. PRACOWNIK is the text the first stage writes into its pair of rows.
        foreach (DataGridViewRow rc in resultGrid.Rows)
        {
            if (rc.Cells[0].Value.ToString() == "PRACOWNIK")
            {
                rc.DefaultCellStyle.BackColor = normalWorkColor;
                rc.DefaultCellStyle.Font = highlightFont;
            }
            else if (rc.Cells[0].Value.ToString() == "ZESTAWIENIE")
            {
                rc.DefaultCellStyle.BackColor = overtimeColor;
                rc.DefaultCellStyle.Font = highlightFont;
            }
        }
    }
            
    private void odbliczDaneKategorii(ref DataRow rObiekt_d, ref DataRow rObiekt_d1)
    {
        // The four selection values are read once and passed on to FillRows.
        short idFirmy = GetYearFrom();
        short idWydzialu = GetYearTo();
        byte miesiac = GetMonthFrom();
        byte rok = GetMonthTo();

        rObiekt_d[0] = "PRACOWNIK";
        rObiekt_d1[0] = "PRACOWNIK";

        // Unlike ShiftSummaryForm, the summary is built for the chosen employee code together with
        // the GetYearTo value.
        AttendanceSummary2 podsumowanie = new AttendanceSummary2(GetEmployeeCode(), idWydzialu);
        // Every stage overwrites succeeded and errorMessage, so both always describe the latest
        // stage.
        succeeded = podsumowanie.IsLoaded();
        errorMessage = podsumowanie.GetErrorMessage();
        if (!succeeded)
        {
            return;
        }

        FillRows(ref rObiekt_d, ref rObiekt_d1, idFirmy, miesiac, idWydzialu, rok, podsumowanie);

        // A fixed 5 is added to progress once the summary rows are filled.
        progressValue += 5;
        ShowProgress(progressValue);
    }

    private void odbliczDaneKategorii(ref DataRow rObiekt_d, ref DataRow rObiekt_d1, BackgroundWorker sender, DoWorkEventArgs e)
    {
        // The time sheet gets the employee code and all four selection values.
        TimeSheetWorker ewidencja = new TimeSheetWorker(GetEmployeeCode(), GetYearFrom(), GetMonthFrom(), GetYearTo(), GetMonthTo());

        // Progress from TimeSheetWorker goes straight to ShowProgress. RunWork gets the same
        // worker and event args as OnDoWork.
        ewidencja.AddProgressHandler(new ProgressCallback(ShowProgress));
        ewidencja.RunWork(sender, e);
        succeeded = ewidencja.IsLoaded();
        errorMessage = ewidencja.GetErrorMessage();
        if (!succeeded)
        {
            e.Cancel = true;
            return;
        }

        FillRows(ref rObiekt_d, ref rObiekt_d1, ewidencja);
    }

    protected override void RestoreOptions()
    {
        bool czy_szczegoly = SettingsStore2.czy_pokazac_szczegoly_kp();
        ApplyLayout(czy_szczegoly);
    }

    protected override void RefreshEmployees()
    {
        // Without both a company and a department nothing is reloaded, and succeeded keeps its
        // previous value.
        if (yearFromComboBox.SelectedValue == null || yearToComboBox.SelectedValue == null) return;
        
        RaportsModel rpm = null;
        // The assignment inside the condition is deliberate: succeeded records whether the list
        // loaded.
        if (succeeded = EmployeeDataAccess.LoadEmployeeList((short)yearFromComboBox.SelectedValue, (short)yearToComboBox.SelectedValue, out rpm, out errorMessage))
        {
            if (rpm != null)
            {
                // The typed name is saved before the data source changes, because rebinding can
                // change employeeComboBox.Text.
                String poprzedniaNazwa = employeeComboBox.Text;
                employeeComboBox.DataSource = rpm;
                employeeComboBox.DisplayMember = rpm.GetNameColumn().ColumnName;
                employeeComboBox.ValueMember = rpm.GetNameColumn().ColumnName;

                // An empty list clears the text. Otherwise the old name is restored only when
                // FindString finds an item that starts with it, and in any other case the text is
                // left as the rebinding set it.
                if (((DataTable)employeeComboBox.DataSource).Rows.Count == 0)
                {
                    SetText(employeeComboBox, String.Empty);
                }
                else if (employeeComboBox.FindString(poprzedniaNazwa) > -1)
                {
                    employeeComboBox.Text = poprzedniaNazwa;
                }
            }
            else
            {
                SetText(employeeComboBox, String.Empty);
            }
        }

        // The unavailable event fires only after ReportInputErrors has run at least once and set
        // inputErrorsShown.
        if (!succeeded && inputErrorsShown && zakonczyloSieLaczenie != null)
        {
            zakonczyloSieLaczenie(this);
        }
    }

    protected override void OnSourceChanged()
    {
        // A new source reloads the employee list for the current selection.
        RefreshEmployees();
    }

    protected override void InitializeView()
    {
        InitializeDefaults();
    }

    protected override void ReportInputErrors()
    {
        // Progress is hidden first, so it is gone whichever message follows.
        HideProgress();

        inputErrorsShown = true;

        // An earlier failure takes precedence: the failed event is raised, and empty fields are
        // not reported.
        if (!succeeded)
        {
            if (zakonczyloSieLaczenie != null)
            {
                zakonczyloSieLaczenie(this);
            }
            return;
        }

        // The fields are checked in the same order as BeginLoad tests them, and only the first
        // empty one is reported.
        if (String.IsNullOrEmpty(yearFromComboBox.Text))
        {
            if (rejestracjaWyjatku != null)
            {
                rejestracjaWyjatku(this, "Nie podano nazwy firmy");
            }
            return;
        }
        if (String.IsNullOrEmpty(yearToComboBox.Text))
        {
            if (rejestracjaWyjatku != null)
            {
                rejestracjaWyjatku(this, "Nie podano nazwy wydziału");
            }
            return;
        }
        if (String.IsNullOrEmpty(employeeComboBox.Text) && rejestracjaWyjatku != null)
        {
            rejestracjaWyjatku(this, "Nie podano nazwy zakładu");
        }
    }
}
