/*
 * Loads a month's employee schedule into a roster in two steps: wczytajPracownikow creates one
 * DutyStatistics entry per employee name, and FillTable then writes each schedule row into that
 * employee's day slot. FillTable looks employees up by name in the roster that wczytajPracownikow
 * builds, so that method has to run first.
 */
using System;

internal sealed class ScheduleLoader : ScheduleBuilder2 {
    public ScheduleLoader(string name, Calendar calendar) : base(name, calendar) {
    }

    protected override bool wczytajPracownikow(out string error) {
        string[] names = this.source.GetEmployeeNames();
        this.table = new Roster();
        error = null;

        // A null or empty name list leaves the roster empty, and the method still returns true
        // with error null.
        if (names != null && names.Length > 0) {
            Assignment[] assignments;

            // Assignments are matched to names by position, so assignments[i] belongs to names[i].
            // On failure, error keeps the text from this call.
            if (EmployeeDataAccess.TryGetAssignments(names, (short)this.parameters.GetYear(), this.parameters.GetMonth(), out assignments, out error)) {
                for (int count = names.Length, i = 0; i < count; i++) {
                    Employee employee = this.CreateEmployeeSchedule(names[i], assignments[i]);
                    this.table.Add(employee);
                }
            } else {
                return false; // coś poszło nie tak.
            }
        }

        return true;
    }

    protected override void FillTable() {
        Grafik.DSGrafik.EmployeeTable schedule = this.source.GetDataCopy();

        if (schedule != null && schedule.Rows.Count > 0) {
            for (int count = schedule.Rows.Count, i = 0; i < count; i++) {
                Grafik.DSGrafik.GRAFIKRow row = schedule.GetRow(i);

                if (row.IMIE_NAZWISKO != StringResources.GetString(563492325) && row.RODZAJ_PRACY != 0) { // ImieNazwisko: = Brak
                    // The TimeSpan takes ILE_GODZ as minutes, since the constructor's arguments
                    // are hours, minutes and seconds. For example, 90 gives 1:30.
                    int index = this.table.GetIndex(row.IMIE_NAZWISKO);
                    ((Roster)this.table).SetEntry(index, (byte)row.DZIEN, new ScheduleEntry2((byte)row.DZIEN, (byte)row.NR_ZMIANY, row.POCZ_PRACY, new TimeSpan(0, (int)row.ILE_GODZ, 0), new Recurrence((AbsenceKind)(int)row.RODZAJ_PRACY)));
                }
            }
        }
    }

    protected override Employee CreateEmployeeSchedule(string name, Assignment assignment) {
        return new DutyStatistics(name, this.parameters, assignment);
    }
}
