/*
 * Loads one employee's leave entitlements, located either by a short identifier or by a string and
 * short pair, through EmployeeDataAccess.wczytaj_urlopy. On a reported success it copies the
 * returned row into the inherited entitlement fields as TimeSpan values, and errorMessage is
 * filled by the same lookup.
 */
using System;
using Grafik;

sealed class EmployeeLeaveLoader : EmployeeLeaveBase {
    public EmployeeLeaveLoader(short pracownik) {
        // The lookup runs only if isLoaded is already true; afterwards it holds the lookup
        // result, so a failed lookup leaves the entitlements unset.
        if (isLoaded) {
            DSGrafik.EmployeeDataTable dt = null;

            if (isLoaded = EmployeeDataAccess.wczytaj_urlopy(pracownik, out dt, out errorMessage)) {
                r_dodatkowe(dt);
            }
        }
    }
    public EmployeeLeaveLoader(string nr_akt_um, short nr_zakl) {
        if (isLoaded) {
            DSGrafik.EmployeeDataTable dt = null;

            if (isLoaded = 
                EmployeeDataAccess.wczytaj_urlopy(nr_akt_um, nr_zakl, out dt, out errorMessage)) {
                r_dodatkowe(dt);
            }
        }
    }
    private void r_dodatkowe(DSGrafik.EmployeeDataTable tablica) {
        if (tablica == null)
            return;

        // Only a result of exactly one row is used; an empty or multi-row table leaves every
        // entitlement field as it was.
        if (tablica.Rows.Count == 1) {
            DSGrafik.PRACOWNIK_DATARow r = tablica[0];

            // Each column counts whole hours, and the int cast drops any fraction: URLOP of 26
            // gives 26:00:00 and 7.5 gives 07:00:00. A null column becomes TimeSpan.Zero.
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
