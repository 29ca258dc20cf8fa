using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using System.Data;

using RaportsModel = Grafik.DSGrafik.ChartTable;

/// <summary>
/// Report form that, unlike ShiftSummaryForm, also needs a name picked in dtpRoknr and passes
/// pobierzPracownika() to both data loaders. The selection of the last run is stored so that
/// IsUpToDate can tell whether the grid still matches the controls.
/// </summary>
sealed class ShiftReportForm : ReportBase
{
    private ReportBase.FinishedHandler zakonczylemPrace;
    private ReportBase.FailedHandler zakonczyloSieLaczenie;
    private ReportBase.ErrorHandler rejestracjaWyjatku;

    private byte podanyMiesiac;
    private byte podanyRok;
    private short idZakladu;
    private string podanyNazwaZakladu;

    public ShiftReportForm()
    {
        tbRoknr.Visible = true;
        tbNazwaZakladu.Visible = true;
        tbWydzial.Visible = true;
        dtpRoknr.Visible = true;

        // The second list starts on the same index as tbRoknr.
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
    public string GetSelectedName() { return podanyNazwaZakladu; }

    /// <summary>
    /// True only when a report was produced and every control still matches the values captured at
    /// the end of the last run. Indexes are compared one-based: SelectedIndex 4 matches a stored 5.
    /// </summary>
    public override bool IsUpToDate()
    {
        return raportGotowy &&
                                tbNazwaFirmy.SelectedValue != null && (short)tbNazwaFirmy.SelectedValue == obecnyIDFirmy &&
                                tbRoknr.SelectedIndex + 1 == podanyMiesiac &&
                                dtpRoknr.Text == podanyNazwaZakladu &&
                                (tbWydzial.SelectedValue != null && (short)tbWydzial.SelectedValue == idZakladu) &&
                                tbNazwaZakladu.SelectedIndex + 1 == podanyRok;
    }

    public override DataTable BuildPrimaryTable()
    {
        // Returns null until the tables exist. Column 20 is hidden in the grid and dropped only
        // from the returned copy; the stored tables keep it.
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
        // All three names must be non-empty. Otherwise ReportMissingInput reports the first one
        // missing and no work starts.
        if (String.IsNullOrEmpty(tbNazwaFirmy.Text) || String.IsNullOrEmpty(tbWydzial.Text) || String.IsNullOrEmpty(dtpRoknr.Text))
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
        // This also cancels when the employee list could not be loaded, before any row is added.
        if (sender.CancellationPending || !daneWczytane)
        {
            e.Cancel = true;
            return;
        }

        // Rows go into dt_ and dt1_ in pairs, so both tables keep the same row count.
        DataRow rObiekt_d = dt_.NewRow();
        dt_.Rows.Add(rObiekt_d);

        DataRow rObiekt_d1 = dt1_.NewRow();
        dt1_.Rows.Add(rObiekt_d1); 

        // The first pair comes from HoursComparison and the second from TimeSheetWorker. A
        // failed stage sets daneWczytane false and the run stops, leaving the rows already added
        // in place.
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

        // sumujDane runs on the complete detail rows, before the last pair is appended for
        // dodajPodsumowanie.
        sumujDane(ref dt_, ref dt1_);
                    
        rObiekt_d = dt_.NewRow();
        dt_.Rows.Add(rObiekt_d);

        rObiekt_d1 = dt1_.NewRow();
        dt1_.Rows.Add(rObiekt_d1); 

        dodajPodsumowanie(ref dt_, ref dt1_, 0, 1, 2);
    }

    protected override void OnWorkCompleted(Object sender, RunWorkerCompletedEventArgs ez)
    {
        base.OnWorkCompleted(sender, ez);

        if (raportGotowy)
        {
            base.OnWorkCompleted(sender, ez);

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
        // still returns false, because raportGotowy is false. Indexes are stored one-based:
        // SelectedIndex 0 becomes 1.
        obecnyIDFirmy = (short)tbNazwaFirmy.SelectedValue;
        podanyMiesiac = (byte)(tbRoknr.SelectedIndex + 1);
        idZakladu = (short)tbWydzial.SelectedValue;
        podanyRok = (byte)(tbNazwaZakladu.SelectedIndex + 1);
        podanyNazwaZakladu = dtpRoknr.Text;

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
            // The choice is stored under the _kp setting that OnSettingRead reads back.
            SettingsStore2.czy_pokazac_szczegoly_kp(true);
        }
        else if (rd.Name == "cbSzczegolyPonizej8" && rd.Checked)
        {
            SettingsStore2.czy_pokazac_szczegoly_kp(false);
        }
        
        base.OnModeRadioChanged(sender, e);
        // Row colours are reapplied after the base handler, as they are after sorting.
        kolorujCzcionkeRowspecial();
    }
    
    protected override void OnSortRequested(object sender, EventArgs e)
    {
        // Keeps the grid ordered by hidden column 20. A sort on any other column is replaced by an
        // ascending sort on column 20.
        if (dgvWyswHarm.SortedColumn.Index != 20) dgvWyswHarm.Sort(dgvWyswHarm.Columns[20], ListSortDirection.Ascending);

        kolorujCzcionkeRowspecial();
    }
            
    protected override void OnProgressChanged(object sender, ProgressChangedEventArgs e)
    {            
        // Progress is cumulative: each report adds its End to the running total, so 40 plus an End
        // of 5 gives 45. UserState must be castable to RangeEventArgs.
        pasekLadowaniaWartoscLadowania += ((RangeEventArgs)e.UserState).End;
        stanPrzetwarzania(pasekLadowaniaWartoscLadowania);

        if (e.UserState is ExtendedRangeEventArgs)
        {
            // Extended reports also show a counter such as "3/12" in the loading label.
            int obecna = ((ExtendedRangeEventArgs)e.UserState).ExtraStart;
            int wszystkie = ((ExtendedRangeEventArgs)e.UserState).ExtraEnd;
            stanPrzetwarzania(lbPracaLadowanieKomunikat, obecna.ToString() + "/" + wszystkie.ToString());
        }
    }

    protected override void OnSelectionChanged(object sender, EventArgs e)
    {
        base.OnSelectionChanged(sender, e);
        odswiezPanel();
        // The employee list depends on company and department. It is reloaded on every selection
        // change and whenever the window is activated.
        RefreshEmployees();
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
        RefreshEmployees();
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
            // Column 0 holds the row marker. "PRACOWNIK" rows get the employee colour and
            // "ZESTAWIENIE" rows the sum colour; both use the employee font.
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

        // The marker is written before loading, so the row is tagged even if the load then fails.
        rObiekt_d[0] = "PRACOWNIK";
        rObiekt_d1[0] = "PRACOWNIK";

        HoursComparison podsumowanie = new HoursComparison(pobierzPracownika(), idWydzialu);
        daneWczytane = podsumowanie.gBrakBledu();
        bladWczytania = podsumowanie.gBledu();
        if (!daneWczytane)
        {
            return;
        }

        uzupelnij_dane(ref rObiekt_d, ref rObiekt_d1, idFirmy, miesiac, idWydzialu, rok, podsumowanie);

        // This stage adds a fixed 5 to the progress total.
        pasekLadowaniaWartoscLadowania += 5;
        stanPrzetwarzania(pasekLadowaniaWartoscLadowania);
    }

    private void odbliczDaneKategorii(ref DataRow rObiekt_d, ref DataRow rObiekt_d1, BackgroundWorker sender, DoWorkEventArgs e)
    {
        TimeSheetWorker ewidencja = new TimeSheetWorker(pobierzPracownika(), pobierzIdFirmy(), pobierzMiesiac(), pobierzIdWydzialu(), pobierzRok());

        // Progress from TimeSheetWorker goes straight to stanPrzetwarzania. RunWork gets the same
        // worker and event args as OnDoWork.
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
        bool czy_szczegoly = SettingsStore2.czy_pokazac_szczegoly_kp();
        zaladujSzczegoly(czy_szczegoly);
    }

    protected override void RefreshEmployees()
    {
        // Without both a company and a department nothing is reloaded, and daneWczytane keeps its
        // previous value.
        if (tbNazwaFirmy.SelectedValue == null || tbWydzial.SelectedValue == null) return;
        
        RaportsModel rpm = null;
        // The assignment inside the condition is deliberate: daneWczytane records whether the list
        // loaded.
        if (daneWczytane = EmployeeDataAccess.LoadEmployeeList((short)tbNazwaFirmy.SelectedValue, (short)tbWydzial.SelectedValue, out rpm, out bladWczytania))
        {
            if (rpm != null)
            {
                // The earlier name is restored only if the new list still has an entry beginning
                // with it. An empty list clears the field.
                String poprzedniaNazwa = dtpRoknr.Text;
                dtpRoknr.DataSource = rpm;
                dtpRoknr.DisplayMember = rpm.GetNameColumn().ColumnName;
                dtpRoknr.ValueMember = rpm.GetNameColumn().ColumnName;

                if (((DataTable)dtpRoknr.DataSource).Rows.Count == 0)
                {
                    stanPrzetwarzania(dtpRoknr, String.Empty);
                }
                else if (dtpRoknr.FindString(poprzedniaNazwa) > -1)
                {
                    dtpRoknr.Text = poprzedniaNazwa;
                }
            }
            else
            {
                stanPrzetwarzania(dtpRoknr, String.Empty);
            }
        }

        // The unavailable event fires only after ReportMissingInput has run at least once and set
        // sprawdzonoDane.
        if (!daneWczytane && sprawdzonoDane && zakonczyloSieLaczenie != null)
        {
            zakonczyloSieLaczenie(this);
        }
    }

    protected override void OnSourceChanged()
    {
        RefreshEmployees();
    }

    protected override void OnWorkRequested()
    {
        uruchomPrace();
    }

    protected override void ReportMissingInput()
    {
        zakonczLadowaniePracy();

        // A failed employee-list load takes priority over the field messages. Otherwise only the
        // first empty field is reported.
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
        if (String.IsNullOrEmpty(tbWydzial.Text))
        {
            if (rejestracjaWyjatku != null)
            {
                rejestracjaWyjatku(this, "Nie podano nazwy wydziału");
            }
            return;
        }
        if (String.IsNullOrEmpty(dtpRoknr.Text) && rejestracjaWyjatku != null)
        {
            rejestracjaWyjatku(this, "Nie podano nazwy zakładu");
        }
    }
}
