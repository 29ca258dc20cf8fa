using System;
using Grafik;
// The absence source is the per-employee entitlements loader (OPIEKA, care).
using AbsenceSource = EmployeeLeaveLoader;

/// <summary>
/// Przechowuje dane (sumy urlopów i nieobecności) wyliczane dla formularza Kalendarz.
/// </summary>
internal sealed class AttendanceSummary2 : EmployeeLeaveBase
{
    /// <summary>
    /// Przechowuje dane wyliczone: STAN URLOPÓW.
    /// </summary>
    private EmployeeLeaveSummaryLoader stanUrlopowKalendarz;
    /// <summary>
    /// Przechowuje sumy godzin.
    /// </summary>
    private WorkTimeSummary sumyKalendarz;
    /// <summary>
    /// Przechowuje dane o nieobecnościach.
    /// </summary>
    private AbsenceSource zrodloNieobecnosci;

    /// <summary>
    /// Tworzy i przechowuje dane z formularza Kalendarz, za określony rok.
    /// </summary>
    /// <param name="rok">Wybrany rok.</param>
    public AttendanceSummary2(short rok)
    {
        // Each source loads in its own constructor. SprawdzAdnotacjeStanu must run after all three
        // exist.
        stanUrlopowKalendarz = new EmployeeLeaveSummaryLoader(rok);
        sumyKalendarz = new WorkTimeSummary(rok);
        zrodloNieobecnosci = new AbsenceSource(rok);
        SprawdzAdnotacjeStanu();
    }

    /// <summary>
    /// Tworzy i przechowuje dane z formularza Kalendarz, za określony rok i pesel.
    /// </summary>
    /// <param name="pesel">Pesel.</param>
    /// <param name="rok">Wybrany rok.</param>
    public AttendanceSummary2(string pesel, short rok)
    {
        stanUrlopowKalendarz = new EmployeeLeaveSummaryLoader(pesel, rok);
        sumyKalendarz = new WorkTimeSummary(pesel, rok);
        zrodloNieobecnosci = new AbsenceSource(pesel, rok);
        SprawdzAdnotacjeStanu();
    }

    /// <summary>
    /// Delegates even when this object failed to load. The totals source returns zero when its own
    /// read failed.
    /// </summary>
    public TimeSpan GetWorkTime()
    {
        return sumyKalendarz.GetRegularTime();
    }

    public TimeSpan GetSickTime()
    {
        return sumyKalendarz.GetSickTime();
    }

    /// <summary>
    /// Sprawdza, czy wszystkie obiekty źródłowe zostały poprawnie utworzone i wczytane,
    /// a następnie wylicza sumy.
    /// </summary>
    private void SprawdzAdnotacjeStanu()
    {
        if (stanUrlopowKalendarz == null || sumyKalendarz == null || zrodloNieobecnosci == null)
        {
            isLoaded = false;
            errorMessage = Tekst.NIE_UTWORZONO_OBIEKTU;
            return;
        }
        // Sources are checked in this order, and the first failure's state and message are
        // reported; later sources are not examined.
        if (stanUrlopowKalendarz.IsLoaded() == false)
        {
            // Przekazanie stanu błędnego i adnotacji błędu.
            isLoaded = stanUrlopowKalendarz.IsLoaded();
            errorMessage = stanUrlopowKalendarz.GetErrorMessage();
            return;
        }
        if (sumyKalendarz.IsLoaded() == false)
        {
            // Przekazanie stanu błędnego i adnotacji błędu.
            isLoaded = sumyKalendarz.IsLoaded();
            errorMessage = sumyKalendarz.GetErrorMessage();
            return;
        }
        if (zrodloNieobecnosci.IsLoaded() == false)
        {
            // Przekazanie stanu błędnego i adnotacji błędu.
            isLoaded = zrodloNieobecnosci.IsLoaded();
            errorMessage = zrodloNieobecnosci.GetErrorMessage();
            return;
        }
        // A balance is the entitlement minus the hours used in the year. 208 h granted and 40 h
        // taken leaves 168 h; a negative result means more was taken than granted.
        vacation = stanUrlopowKalendarz.GetVacation() - sumyKalendarz.GetVacation();
        additionalVacation = stanUrlopowKalendarz.GetAdditionalVacation() - sumyKalendarz.GetAdditionalVacation();
        // Care is copied from the absence source and is not reduced by hours used.
        care = zrodloNieobecnosci.GetCare();
        medicalExam = stanUrlopowKalendarz.GetMedicalExam() - sumyKalendarz.GetMedicalExam();
        training = stanUrlopowKalendarz.GetTraining() - sumyKalendarz.GetTraining();
    }
}
