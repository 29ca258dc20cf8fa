using System;
using Grafik;

sealed class EmployeeLeaveSummaryLoader : EmployeeLeaveBase {
    public EmployeeLeaveSummaryLoader(short pracownik) {
        // The summed lookup is skipped unless _jest_pracownik is true on entry; after it runs, the
        // flag holds its result.
        if (_jest_pracownik) {
            DSGrafik.EmployeeDataTable dt = null;

            if (_jest_pracownik = EmployeeDataAccess.wczytaj_urlopy_suma(pracownik, out dt, out prac_nazwisko_imie)) {
                r_dodatkowe(dt);
            }
        }
    }
    public EmployeeLeaveSummaryLoader(string nr_akt_um, short nr_zakl) {
        if (_jest_pracownik) {
            DSGrafik.EmployeeDataTable dt = null;

            if (_jest_pracownik = 
                EmployeeDataAccess.wczytaj_urlopy_suma(nr_akt_um, nr_zakl, out dt, out prac_nazwisko_imie)) {
                r_dodatkowe(dt);
            }
        }
    }
    private void r_dodatkowe(DSGrafik.EmployeeDataTable tablica) {
        if (tablica == null)
            return;

        // Only a single row fills the amounts; an empty or multi-row result keeps the previous
        // values, and null columns read as TimeSpan.Zero.
        if (tablica.Rows.Count == 1) {
            DSGrafik.PRACOWNIK_DATARow r = tablica[0];

            // Hours become a TimeSpan after truncation to int, so 26 reads as 1 day 2 hours.
            w_URLOP = (r.IsURLOPNull()) ? TimeSpan.Zero : 
                new TimeSpan((int)r.URLOP, 0, 0);
            w_DOD_URLOP = (r.IsDOD_URLOPNull()) ? TimeSpan.Zero : 
                new TimeSpan((int)r.DOD_URLOP, 0, 0);
            w_OPIEKA = (r.IsOPIEKANull()) ? TimeSpan.Zero : 
                new TimeSpan((int)r.OPIEKA, 0, 0);
            w_BADANIA= (r.IsBADANIANull()) ? TimeSpan.Zero : 
                new TimeSpan((int)r.BADANIA, 0, 0);
            w_SZKOLENIA = (r.IsSZKOLENIANull()) ? TimeSpan.Zero : 
                new TimeSpan((int)r.SZKOLENIA, 0, 0);
        }
    }
}
