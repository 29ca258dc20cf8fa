using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using System.Data;

/// <summary>
/// Summary form for a whole department. It needs only company and department, stores no name, and
/// builds both data sources without an employee argument.
/// </summary>
sealed class ShiftSummaryForm : ReportBase
{
    private ReportBase.FinishedHandler zakonczylemPrace;
    private ReportBase.FailedHandler zakonczyloSieLaczenie;
    private ReportBase.ErrorHandler rejestracjaWyjatku;

    private byte podanyMiesiac;
    private byte podanyRok;
    private short idZakladu;

    public ShiftSummaryForm()
    {
        tbRoknr.Visible = true;
        tbNazwaZakladu.Visible = true;
        tbWydzial.Visible = true;

        tbNazwaZakladu.SelectedIndex = tbRoknr.SelectedIndex;
    }

    public void AddFinished(ReportBase.FinishedHandler handler) { zakonczylemPrace += handler; }
    public void RemoveFinished(ReportBase.FinishedHandler handler) { zakonczylemPrace -= handler; }
    public override void AddUnavailable(ReportBase.FailedHandler handler) { zakonczyloSieLaczenie += handler; }
    public override void RemoveUnavailable(ReportBase.FailedHandler handler) { zakonczyloSieLaczenie -= handler; }
    public void AddValidation(ReportBase.ErrorHandler handler) { rejestracjaWyjatku += handler; }
    public void RemoveValidation(ReportBase.ErrorHandler handler) { rejestracjaWyjatku -= handler; }

    public short GetYearValue() { return idZakladu; }
    public byte GetPeriodIndex() { return podanyMiesiac; }
    public byte GetGroupIndex() { return podanyRok; }

    /// <summary>
    /// Same rule as ShiftReportForm without the name check. Indexes are compared one-based.
    /// </summary>
    public override bool IsUpToDate()
    {
        return raportGotowy &&
                                tbNazwaFirmy.SelectedValue != null && (short)tbNazwaFirmy.SelectedValue == obecnyIDFirmy &&
                                tbRoknr.SelectedIndex + 1 == podanyMiesiac &&
                                tbWydzial.SelectedValue != null && (short)tbWydzial.SelectedValue == idZakladu &&
                                tbNazwaZakladu.SelectedIndex + 1 == podanyRok;
    }

    public override DataTable BuildPrimaryTable()
    {
        // Returns null until the tables exist. Column 20 is hidden in the grid and dropped only
        // from the returned copy.
        if (dt_ == null)    return null;
        DataTable dta = dt_.Copy();
        dta.Columns.RemoveAt(20);
        return dta;
    }

    public override DataTable BuildSecondaryTable()
    {
        if (dt1_ == null)    return null;
        DataTable dta = dt1_.Copy();
        dta.Columns.RemoveAt(20);
        return dta;
    }

    protected override void ValidateAndStart()
    {
        // Only company and department are required here.
        if (String.IsNullOrEmpty(tbNazwaFirmy.Text) || String.IsNullOrEmpty(tbWydzial.Text))
        {
            ReportMissingInput();
        }
        else
        {
            odbliczDanePoUproszczeniu();
            base.ValidateAndStart();
        }
    }

    protected override void OnDoWork(BackgroundWorker sender, DoWorkEventArgs e)
    {
        // Unlike ShiftReportForm, this does not check daneWczytane up front. Instead, cancellation
        // is checked again before every stage.
        if (sender.CancellationPending)
        {
            e.Cancel = true;
            return;
        }

        // Rows go into dt_ and dt1_ in pairs, so both tables keep the same row count.
        DataRow rObiekt_d = dt_.NewRow();
        dt_.Rows.Add(rObiekt_d);

        DataRow rObiekt_d1 = dt1_.NewRow();
        dt1_.Rows.Add(rObiekt_d1);

        if (sender.CancellationPending)
        {
            e.Cancel = true;
            return;
        }

        // The first pair comes from HoursComparison and the second from TimeSheetWorker. A
        // failed stage leaves the rows already added in place.
        odbliczDaneKategorii(ref rObiekt_d, ref rObiekt_d1);
        
        if (!daneWczytane)
        {
            e.Cancel = true;
            return;
        }

        rObiekt_d = dt_.NewRow();
        dt_.Rows.Add(rObiekt_d);

        rObiekt_d1 = dt1_.NewRow();
        dt1_.Rows.Add(rObiekt_d1); 

        if (sender.CancellationPending)
        {
            e.Cancel = true;
            return;
        }

        odbliczDaneKategorii(ref rObiekt_d, ref rObiekt_d1, sender, e);

        if (!daneWczytane)
        {
            e.Cancel = true;
            return;
        }

        if (sender.CancellationPending)
        {
            e.Cancel = true;
            return;
        }

        // sumujDane runs on the complete detail rows, before the last pair is appended for
        // dodajPodsumowanie.
        sumujDane(ref dt_, ref dt1_);

        rObiekt_d = dt_.NewRow();
        dt_.Rows.Add(rObiekt_d);

        rObiekt_d1 = dt1_.NewRow();
        dt1_.Rows.Add(rObiekt_d1); 

        if (sender.CancellationPending)
        {
            e.Cancel = true;
            return;
        }

        dodajPodsumowanie(ref dt_, ref dt1_, 0, 1, 2);
    }

    protected override void OnWorkCompleted(Object sender, RunWorkerCompletedEventArgs ez)
    {
        base.OnWorkCompleted(sender, ez);

        if (raportGotowy)
        {
            dgvWyswHarm.Columns[20].Visible = false;
            kolorujCzcionkeRowspecial();
            pokazWyniki();
        }
        else
        {
            zakonczLadowaniePracy();
            daneWczytane = false;
            if (ez.Error != null)
            {
                bladWczytania = ez.Error.Message;
            }
            else if (ez.Cancelled && String.IsNullOrEmpty(bladWczytania)) bladWczytania = komunikatPrzerwania;
        }

        // The selection is captured whether or not the run succeeded. After a failure IsUpToDate
        // stays false through raportGotowy.
        obecnyIDFirmy = (short)tbNazwaFirmy.SelectedValue;
        podanyMiesiac = (byte)(tbRoknr.SelectedIndex + 1);
        idZakladu = (short)tbWydzial.SelectedValue;
        podanyRok = (byte)(tbNazwaZakladu.SelectedIndex + 1);

        if (zakonczylemPrace != null)
        {
            zakonczylemPrace(this);
        }
    }

    protected override void OnModeRadioChanged(object sender, EventArgs e)
    {
        RadioButton rd = (RadioButton)sender;

        if (rd.Name == "cbSzczegoly" && rd.Checked)
        {
            // The choice is stored under the _kz setting that OnSettingRead reads back.
            SettingsStore2.czy_pokazac_szczegoly_kz(true);
        }
        else if (rd.Name == "cbSzczegolyPonizej8" && rd.Checked)
        {
            SettingsStore2.czy_pokazac_szczegoly_kz(false);
        }

        base.OnModeRadioChanged(sender, e);
        kolorujCzcionkeRowspecial();
    }

    protected override void OnSortRequested(object sender, EventArgs e)
    {
        // Keeps the grid ordered by hidden column 20 and reapplies row colours afterwards.
        if (dgvWyswHarm.SortedColumn.Index != 20) dgvWyswHarm.Sort(dgvWyswHarm.Columns[20], ListSortDirection.Ascending);

        kolorujCzcionkeRowspecial();
    }

    protected override void OnProgressChanged(object sender, ProgressChangedEventArgs e)
    {
        // Progress is cumulative, so 40 plus an End of 5 gives 45. UserState must be castable to
        // RangeEventArgs.
        pasekLadowaniaWartoscLadowania += ((RangeEventArgs)e.UserState).End;
        stanPrzetwarzania(pasekLadowaniaWartoscLadowania);

        if (e.UserState is ExtendedRangeEventArgs)
        {
            int obecna = ((ExtendedRangeEventArgs)e.UserState).ExtraStart;
            int wszystkie = ((ExtendedRangeEventArgs)e.UserState).ExtraEnd;
            stanPrzetwarzania(lbPracaLadowanieKomunikat, obecna.ToString() + "/" + wszystkie.ToString());
        }
    }

    protected override void OnSelectionChanged(object sender, EventArgs e)
    {
        base.OnSelectionChanged(sender, e);
        // This form has no employee list, so a selection change only refreshes the panel.
        odswiezPanel();
    }

    protected override void OnStateShown(object sender, EventArgs e)
    {
        base.OnStateShown(sender, e);
        odswiezPanel();
    }

    protected override void OnActivated(object sender, EventArgs e)
    {
        base.OnActivated(sender, e);
        odswiezOkno();
    }

    protected override void OnDeactivated(object sender, EventArgs e)
    {
        base.OnDeactivated(sender, e);
        odswiezOkno();
    }

    private void kolorujCzcionkeRowspecial()
    {
        foreach (DataGridViewRow rc in dgvWyswHarm.Rows)
        {
            // Column 0 holds the row marker that chooses the employee or sum colour.
            if (rc.Cells[0].Value.ToString() == "PRACOWNIK")
            {
                rc.DefaultCellStyle.BackColor = cKolorPracownika;
                rc.DefaultCellStyle.Font = cCzcionkaPracownika;
            }
            else if (rc.Cells[0].Value.ToString() == "ZESTAWIENIE")
            {
                rc.DefaultCellStyle.BackColor = cKolorSumyo;
                rc.DefaultCellStyle.Font = cCzcionkaPracownika;
            }
        }
    }

    private void odbliczDaneKategorii(ref DataRow rObiekt_d, ref DataRow rObiekt_d1)
    {
        short idFirmy = pobierzIdFirmy();
        short idWydzialu = pobierzIdWydzialu();
        byte miesiac = pobierzMiesiac();
        byte rok = pobierzRok();

        // The marker is written before loading, so the row is tagged even if the load fails.
        rObiekt_d[0] = "PRACOWNIK";
        rObiekt_d1[0] = "PRACOWNIK";

        HoursComparison podsumowanie = new HoursComparison(idWydzialu);
        daneWczytane = podsumowanie.gBrakBledu();
        bladWczytania = podsumowanie.gBledu();
        if (!daneWczytane)
        {
            return;
        }

        uzupelnij_dane(ref rObiekt_d, ref rObiekt_d1, idFirmy, miesiac, idWydzialu, rok, podsumowanie);

        pasekLadowaniaWartoscLadowania += 5;
        stanPrzetwarzania(pasekLadowaniaWartoscLadowania);
    }

    private void odbliczDaneKategorii(ref DataRow rObiekt_d, ref DataRow rObiekt_d1, BackgroundWorker sender, DoWorkEventArgs e)
    {
        // This is built without an employee, so the timesheet covers the whole department.
        TimeSheetWorker ewidencja = new TimeSheetWorker(pobierzIdFirmy(), pobierzMiesiac(), pobierzIdWydzialu(), pobierzRok());

        ewidencja.AddProgressHandler(new ProgressCallback(stanPrzetwarzania));
        ewidencja.RunWork(sender, e);
        daneWczytane = ewidencja.gBrakBledu();
        bladWczytania = ewidencja.gBledu();
        if (!daneWczytane)
        {
            e.Cancel = true;
            return;
        }

        uzupelnij_dane(ref rObiekt_d, ref rObiekt_d1, ewidencja);
    }

    protected override void OnSettingRead()
    {
        bool czy_szczegoly = SettingsStore2.czy_pokazac_szczegoly_kz();
        zaladujSzczegoly(czy_szczegoly);
    }

    protected override void OnWorkRequested()
    {
        uruchomPrace();
    }

    protected override void ReportMissingInput()
    {
        zakonczLadowaniePracy();

        // A failed load takes priority over the field messages. Otherwise only the first empty
        // field is reported.
        sprawdzonoDane = true;

        if (!daneWczytane)
        {
            if (zakonczyloSieLaczenie != null)
            {
                zakonczyloSieLaczenie(this);
            }
            return;
        }

        if (String.IsNullOrEmpty(tbNazwaFirmy.Text))
        {
            if (rejestracjaWyjatku != null)
            {
                rejestracjaWyjatku(this, "Nie podano nazwy firmy");
            }
            return;
        }
        if (String.IsNullOrEmpty(tbWydzial.Text) && rejestracjaWyjatku != null)
        {
            rejestracjaWyjatku(this, "Nie podano nazwy wydziału");
        }
    }
}
