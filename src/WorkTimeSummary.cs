/*
 * Sums a year's hours from the hours table, for all employees or for one pesel, into totals per
 * kind of work. Regular and sick time are kept here, and the other kinds go into fields inherited
 * from EmployeeLeaveBase. The constructors read the table through EmployeeDataAccess and store the
 * success flag and message in isLoaded and errorMessage. The two getters return zero when loading
 * failed.
 */
using System;

/// <summary>
/// Przechowuje sumy godzin z formularza Kalendarz.
/// </summary>
internal sealed class WorkTimeSummary : EmployeeLeaveBase
{
    /// <summary>
    /// Przechowuje sumę czasu pracy bez nieobecności.
    /// </summary>
    protected TimeSpan regularTime;
    /// <summary>
    /// Przechowuje sumę urlopów chorobowych.
    /// </summary>
    protected TimeSpan sickTime;

    /// <summary>
    /// Konstruktor.
    /// </summary>
    /// <param name="rok">Rok</param>
    public WorkTimeSummary(short rok)
    {
        // The read is attempted only when isLoaded already holds true before this constructor body
        // runs, so the inherited value decides whether anything is loaded.
        if (isLoaded == true)
        {
            Grafik.DSGrafik.HoursTable tabela;
            // The result of TryReadHours is assigned to isLoaded, so a failed read leaves isLoaded
            // false with its message in errorMessage, and nothing is summed.
            if ((isLoaded = EmployeeDataAccess.TryReadHours(rok, out tabela, out errorMessage)) == true)
            {
                ZsumujGodziny(tabela);
            }
        }
    }

    /// <summary>
    /// Konstruktor.
    /// </summary>
    /// <param name="pesel">Pesel</param>
    /// <param name="rok">Rok</param>
    public WorkTimeSummary(string pesel, short rok)
    {
        if (isLoaded == true)
        {
            Grafik.DSGrafik.HoursTable tabela;
            if ((isLoaded = EmployeeDataAccess.TryReadHours(pesel, rok, out tabela,
                out errorMessage)) == true)
            {
                ZsumujGodziny(tabela);
            }
        }
    }

    /// <summary>
    /// Pobiera wartość sumy czasu pracy bez nieobecności.
    /// </summary>
    public TimeSpan GetRegularTime()
    {
        // When loading failed, a zero span is returned instead of any partial total.
        if (isLoaded == false) return new TimeSpan(0);
        return regularTime;
    }

    /// <summary>
    /// Pobiera wartość sumy urlopów chorobowych.
    /// </summary>
    public TimeSpan GetSickTime()
    {
        if (isLoaded == false) return new TimeSpan(0);
        return sickTime;
    }

    /// <summary>
    /// Sumuje wszystkie wiersze otrzymanej tabeli według rodzaju pracy.
    /// </summary>
    /// <param name="dane">Dane do zsumowania.</param>
    private void ZsumujGodziny(Grafik.DSGrafik.HoursTable dane)
    {
        if (dane == null) return;
        int liczbaWierszy = dane.Rows.Count;
        for (int i = 0; i < liczbaWierszy; i++)
        {
            Grafik.DSGrafik.HOURS_NEWRow wiersz = (Grafik.DSGrafik.HOURS_NEWRow)dane.Rows[i];
            TimeSpan tempIleGodz;
            // ILE_GODZ is taken as minutes: a value of 90 becomes a span of 1 hour 30 minutes. A
            // null value counts as zero.
            if (wiersz.IsILE_GODZNull()) tempIleGodz = new TimeSpan(0);
            else tempIleGodz = new TimeSpan(0, (int)wiersz.ILE_GODZ, 0);
            AbsenceKind rodzajPracy;
            // A null kind becomes default(AbsenceKind), so the row is added to whichever case
            // matches that zero value, if any does.
            if (wiersz.IsRODZAJ_PRACYNull()) rodzajPracy = default(AbsenceKind);
            else rodzajPracy = (AbsenceKind)wiersz.RODZAJ_PRACY;
            // A kind with no case here, including a number not defined in AbsenceKind, adds to no
            // total.
            switch (rodzajPracy)
            {
                case AbsenceKind.None2: regularTime += tempIleGodz; break;
                case AbsenceKind.CHOROBOWE: sickTime += tempIleGodz; break;
                case AbsenceKind.URLOP: vacation += tempIleGodz; break;
                case AbsenceKind.DOD_URLOP: additionalVacation += tempIleGodz; break;
                case AbsenceKind.CareLeave: care += tempIleGodz; break;
                case AbsenceKind.BADANIA: medicalExam += tempIleGodz; break;
                case AbsenceKind.SZKOLENIE: training += tempIleGodz; break;
                case AbsenceKind.NIEOBECNOŚĆ_USPRAWIEDLIWIONA:
                    justifiedAbsence += tempIleGodz; break;
                case AbsenceKind.URLOP_NA_ŻĄDANIE: vacationOnRequest += tempIleGodz; break;
                case AbsenceKind.URLOP_WYCHOWAWCZY: parentalLeave += tempIleGodz; break;
                case AbsenceKind.URLOP_MACIERZYŃSKI: maternityLeave += tempIleGodz; break;
                case AbsenceKind.URLOP_BEZPŁATNY: unpaidLeave += tempIleGodz; break;
                case AbsenceKind.URLOP_OKOLICZNOŚCIOWY: occasionalLeave += tempIleGodz; break;
                case AbsenceKind.OnCall: onCall += tempIleGodz; break;
                case AbsenceKind.DYZUR_PLATNY: paidOnCall += tempIleGodz; break;
            }
        }
    }
}
