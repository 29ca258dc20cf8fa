/*
 * Fills the inherited leave entitlement fields from EmployeeDataAccess.wczytaj_urlopy_suma, with
 * the employee found by a short identifier or by a string and short pair. Each constructor stores
 * the call's result in isLoaded and its message in errorMessage, and converts the data only when
 * the call succeeds.
 */
using System;
using Grafik;

sealed class EmployeeLeaveSummaryLoader : EmployeeLeaveBase {
    public EmployeeLeaveSummaryLoader(short pracownik) {
        // The summed lookup is skipped unless isLoaded is true on entry; after it runs, the
        // flag holds its result.
        if (isLoaded) {
            DSGrafik.EmployeeDataTable dt = null;

            if (isLoaded = EmployeeDataAccess.wczytaj_urlopy_suma(pracownik, out dt, out errorMessage)) {
                r_dodatkowe(dt);
            }
        }
    }
    public EmployeeLeaveSummaryLoader(string nr_akt_um, short nr_zakl) {
        if (isLoaded) {
            DSGrafik.EmployeeDataTable dt = null;

            if (isLoaded = 
                EmployeeDataAccess.wczytaj_urlopy_suma(nr_akt_um, nr_zakl, out dt, out errorMessage)) {
                r_dodatkowe(dt);
            }
        }
    }
    private void r_dodatkowe(DSGrafik.EmployeeDataTable tablica) {
        if (tablica == null)
            return;

        // A table with zero or several rows is ignored, and the fields keep their earlier values.
        if (tablica.Rows.Count == 1) {
            DSGrafik.PRACOWNIK_DATARow r = tablica[0];

            // Hour counts become TimeSpans through an int cast: a value of 8 yields 08:00:00, 12.9
            // yields 12:00:00, and a null column yields zero.
            vacation = (r.IsURLOPNull()) ? TimeSpan.Zero : 
                new TimeSpan((int)r.URLOP, 0, 0);
            additionalVacation = (r.IsDOD_URLOPNull()) ? TimeSpan.Zero : 
                new TimeSpan((int)r.DOD_URLOP, 0, 0);
            care = (r.IsOPIEKANull()) ? TimeSpan.Zero : 
                new TimeSpan((int)r.OPIEKA, 0, 0);
            medicalExam= (r.IsBADANIANull()) ? TimeSpan.Zero : 
                new TimeSpan((int)r.BADANIA, 0, 0);
            training = (r.IsSZKOLENIANull()) ? TimeSpan.Zero : 
                new TimeSpan((int)r.SZKOLENIA, 0, 0);
        }
    }
}
