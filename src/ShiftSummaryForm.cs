/*
 * Runs a shift summary report on a BackgroundWorker and shows it in resultGrid, with the same
 * pipeline as ShiftReportForm but without an employee selection. BeginLoad needs both
 * yearFromComboBox and yearToComboBox filled. OnDoWork appends row pairs to hoursTable and
 * daysTable for AttendanceSummary2, then for TimeSheetWorker, then for CompleteRows and AddTotals.
 * OnWorkCompleted shows or hides the result, stores the four selection values that IsResultCurrent
 * compares against, and raises the finished event. The detail layout flag is kept under the _kz
 * setting.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using System.Data;

sealed class ShiftSummaryForm : ReportBase
{
    private ReportBase.FinishedHandler zakonczylemPrace;
    private ReportBase.FailedHandler zakonczyloSieLaczenie;
    private ReportBase.ErrorHandler rejestracjaWyjatku;

    /// <summary>
    /// The selection of the last completed run, with month indexes stored one-based.
    /// IsResultCurrent compares against these values.
    /// </summary>
    private byte podanyMiesiac;
    private byte podanyRok;
    private short idZakladu;

    public ShiftSummaryForm()
    {
        monthFromComboBox.Visible = true;
        monthToComboBox.Visible = true;
        yearToComboBox.Visible = true;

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

    public override bool IsResultCurrent()
    {
        // With the first month list on index 0, podanyMiesiac must be 1 for the result to count as
        // current. A null SelectedValue in a year list makes the result stale before the cast
        // runs.
        return resultReady &&
                                yearFromComboBox.SelectedValue != null && (short)yearFromComboBox.SelectedValue == lastYearFrom &&
                                monthFromComboBox.SelectedIndex + 1 == podanyMiesiac &&
                                yearToComboBox.SelectedValue != null && (short)yearToComboBox.SelectedValue == idZakladu &&
                                monthToComboBox.SelectedIndex + 1 == podanyRok;
    }

    public override DataTable BuildPrimaryTable()
    {
        if (hoursTable == null)    return null;
        // The copy is trimmed so that hoursTable, which the grid shows, keeps column 20 for
        // sorting.
        DataTable dta = hoursTable.Copy();
        dta.Columns.RemoveAt(20);
        return dta;
    }

    public override DataTable BuildSecondaryTable()
    {
        if (daysTable == null)    return null;
        DataTable dta = daysTable.Copy();
        dta.Columns.RemoveAt(20);
        return dta;
    }

    protected override void BeginLoad()
    {
        // Only the two year lists are required. ReportInputErrors gives the message for the first
        // empty one.
        if (String.IsNullOrEmpty(yearFromComboBox.Text) || String.IsNullOrEmpty(yearToComboBox.Text))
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
        // Unlike ShiftReportForm, this does not check succeeded up front. Instead, cancellation
        // is checked again before every stage.
        if (sender.CancellationPending)
        {
            e.Cancel = true;
            return;
        }

        // Rows go into hoursTable and daysTable in pairs, so both tables keep the same row count.
        DataRow rObiekt_d = hoursTable.NewRow();
        hoursTable.Rows.Add(rObiekt_d);

        DataRow rObiekt_d1 = daysTable.NewRow();
        daysTable.Rows.Add(rObiekt_d1);

        if (sender.CancellationPending)
        {
            e.Cancel = true;
            return;
        }

        // This stage reports failure only through succeeded, so the cancellation is set here.
        odbliczDaneKategorii(ref rObiekt_d, ref rObiekt_d1);
        
        if (!succeeded)
        {
            e.Cancel = true;
            return;
        }

        rObiekt_d = hoursTable.NewRow();
        hoursTable.Rows.Add(rObiekt_d);

        rObiekt_d1 = daysTable.NewRow();
        daysTable.Rows.Add(rObiekt_d1); 

        if (sender.CancellationPending)
        {
            e.Cancel = true;
            return;
        }

        // The second stage can set e.Cancel itself and sends its progress to ShowProgress.
        odbliczDaneKategorii(ref rObiekt_d, ref rObiekt_d1, sender, e);

        if (!succeeded)
        {
            e.Cancel = true;
            return;
        }

        if (sender.CancellationPending)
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

        if (sender.CancellationPending)
        {
            e.Cancel = true;
            return;
        }

        AddTotals(ref hoursTable, ref daysTable, 0, 1, 2);
    }

    protected override void OnWorkCompleted(Object sender, RunWorkerCompletedEventArgs ez)
    {
        base.OnWorkCompleted(sender, ez);

        if (resultReady)
        {
            // Column 20 is kept for sorting but hidden from view.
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
                // A worker exception replaces any stage message. cancelledMessage is used only
                // when nothing else explains the cancellation.
                errorMessage = ez.Error.Message;
            }
            else if (ez.Cancelled && String.IsNullOrEmpty(errorMessage)) errorMessage = cancelledMessage;
        }

        // The selection is captured whether or not the run succeeded. After a failure IsResultCurrent
        // stays false through resultReady.
        lastYearFrom = (short)yearFromComboBox.SelectedValue;
        podanyMiesiac = (byte)(monthFromComboBox.SelectedIndex + 1);
        idZakladu = (short)yearToComboBox.SelectedValue;
        podanyRok = (byte)(monthToComboBox.SelectedIndex + 1);

        if (zakonczylemPrace != null)
        {
            zakonczylemPrace(this);
        }
    }

    protected override void OnModeChanged(object sender, EventArgs e)
    {
        RadioButton rd = (RadioButton)sender;

        // Only a button that has just become checked writes the flag, so its unchecked partner in
        // the same switch is ignored.
        if (rd.Name == StringResources.GetString(563524956) && rd.Checked)
        {
            // The choice is stored under the _kz setting that RestoreOptions reads back.
            SettingsStore2.czy_pokazac_szczegoly_kz(true);
        }
        else if (rd.Name == StringResources.GetString(563524943) && rd.Checked)
        {
            SettingsStore2.czy_pokazac_szczegoly_kz(false);
        }

        base.OnModeChanged(sender, e);
        kolorujCzcionkeRowspecial();
    }

    protected override void OnSortRequested(object sender, EventArgs e)
    {
        // Sorting is pinned to column 20 in ascending order, and a sort on any other column is
        // redirected there.
        if (resultGrid.SortedColumn.Index != 20) resultGrid.Sort(resultGrid.Columns[20], ListSortDirection.Ascending);

        kolorujCzcionkeRowspecial();
    }

    protected override void OnProgressChanged(object sender, ProgressChangedEventArgs e)
    {
        // Each report adds its End to the running total instead of replacing it.
        progressValue += ((RangeEventArgs)e.UserState).End;
        ShowProgress(progressValue);

        if (e.UserState is ExtendedRangeEventArgs)
        {
            int obecna = ((ExtendedRangeEventArgs)e.UserState).ExtraStart;
            int wszystkie = ((ExtendedRangeEventArgs)e.UserState).ExtraEnd;
            SetText(progressLabel, obecna.ToString() + "/" + wszystkie.ToString());
        }
    }

    protected override void OnFilterOneChanged(object sender, EventArgs e)
    {
        base.OnFilterOneChanged(sender, e);
        // No filter change here reloads an employee list. Each one only resyncs the selection.
        SyncFromSelection();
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
    }

    protected override void OnFilterFourChanged(object sender, EventArgs e)
    {
        base.OnFilterFourChanged(sender, e);
        SyncToSelection();
    }

    private void kolorujCzcionkeRowspecial()
    {
        foreach (DataGridViewRow rc in resultGrid.Rows)
        {
            // Only rows whose first cell reads PRACOWNIK or ZESTAWIENIE are restyled.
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
        short idFirmy = GetYearFrom();
        short idWydzialu = GetYearTo();
        byte miesiac = GetMonthFrom();
        byte rok = GetMonthTo();

        rObiekt_d[0] = "PRACOWNIK";
        rObiekt_d1[0] = "PRACOWNIK";

        // The summary gets only the GetYearTo value, with no employee code.
        AttendanceSummary2 podsumowanie = new AttendanceSummary2(idWydzialu);
        succeeded = podsumowanie.IsLoaded();
        errorMessage = podsumowanie.GetErrorMessage();
        if (!succeeded)
        {
            return;
        }

        FillRows(ref rObiekt_d, ref rObiekt_d1, idFirmy, miesiac, idWydzialu, rok, podsumowanie);

        // A fixed 5 is added once the summary rows are filled.
        progressValue += 5;
        ShowProgress(progressValue);
    }

    private void odbliczDaneKategorii(ref DataRow rObiekt_d, ref DataRow rObiekt_d1, BackgroundWorker sender, DoWorkEventArgs e)
    {
        // The time sheet gets the four selection values and no employee code.
        TimeSheetWorker ewidencja = new TimeSheetWorker(GetYearFrom(), GetMonthFrom(), GetYearTo(), GetMonthTo());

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
        bool czy_szczegoly = SettingsStore2.czy_pokazac_szczegoly_kz();
        ApplyLayout(czy_szczegoly);
    }

    protected override void InitializeView()
    {
        InitializeDefaults();
    }

    protected override void ReportInputErrors()
    {
        HideProgress();

        inputErrorsShown = true;

        // An earlier failure is reported only through the failed event, without field messages.
        if (!succeeded)
        {
            if (zakonczyloSieLaczenie != null)
            {
                zakonczyloSieLaczenie(this);
            }
            return;
        }

        // Only the first empty year list is reported.
        if (String.IsNullOrEmpty(yearFromComboBox.Text))
        {
            if (rejestracjaWyjatku != null)
            {
                rejestracjaWyjatku(this, "Nie podano nazwy firmy");
            }
            return;
        }
        if (String.IsNullOrEmpty(yearToComboBox.Text) && rejestracjaWyjatku != null)
        {
            rejestracjaWyjatku(this, "Nie podano nazwy wydziału");
        }
    }
}
