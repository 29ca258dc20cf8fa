/*
 * Loads a team's month of schedule data and turns it into a Roster of Employee entries. Either
 * constructor fixes the sheet and the calendar. TryBuild and TryBuildWithSource load the sheet and
 * then build, while Calculate builds from a sheet that is already loaded. Building runs in a fixed
 * order: the hours for the team code go into godziny, then a Roster is made from the sheet's names
 * and their assignments, then the sheet's rows are added to that roster. Each step reports failure
 * as false with a message in its out string, and the later steps are then skipped.
 */
using System;

class ScheduleBuilder2
{
    private readonly String obecnyIDZespolu;
    protected Calendar parameters;
    private CalendarData godziny;
    protected Roster table;
    protected ScheduleSheet source;

    public ScheduleBuilder2(String idZespolu, Calendar kalendarz)
    {
        obecnyIDZespolu = idZespolu;
        parameters = kalendarz;
        // This constructor only creates the sheet for the calendar's year and month. Loading it is
        // left to TryBuild or TryBuildWithSource.
        source = new ScheduleSheet(idZespolu, (short)kalendarz.GetYear(), (short)kalendarz.GetMonth());
    }

    /// <summary>
    /// A builder over a sheet already loaded for the page's name and month; the calendar is the
    /// page's month when none is given.
    /// </summary>
    public ScheduleBuilder2(CalendarPage page, Calendar kalendarz, ScheduleSheet arkusz)
    {
        obecnyIDZespolu = page.GetName();
        parameters = kalendarz ?? Calendar.Create(page.GetYear(), page.GetMonth());
        source = arkusz;
    }

    /// <summary>
    /// Builds the schedule from the sheet already loaded.
    /// </summary>
    public bool Calculate()
    {
        String nb;
        // The build's error text is dropped, so a caller of Calculate learns only success or
        // failure.
        return zbudujHarmonogramy(out nb);
    }

    public String GetConfigName()
    {
        return obecnyIDZespolu;
    }

    public Calendar GetParameters()
    {
        return parameters;
    }

    public ScheduleSheet GetSource()
    {
        return source;
    }

    public CalendarData GetResult()
    {
        return godziny;
    }

    public Roster GetTable()
    {
        return table;
    }

    public bool TryBuild(out String nb)
    {
        // The sheet has to be loaded before building, because both the name list and the schedule
        // rows are read from it.
        if (!wczytajArkusz(out nb))
        {
            return false;
        }
        if (!zbudujHarmonogramy(out nb))
        {
            return false;
        }
        return true;
    }

    public bool TryBuildWithSource(String base_, out String nb)
    {
        if (!wczytajArkusz(base_, out nb))
        {
            return false;
        }
        if (!zbudujHarmonogramy(out nb))
        {
            return false;
        }
        return true;
    }

    protected virtual bool wczytajPracownikow(out String er)
    {
        String[] tNazwiska = source.GetEmployeeNames();
        // The roster is replaced on every call, so a rebuild never keeps employees from an earlier
        // build. With no names the roster stays empty and the method returns true with er null.
        table = new Roster();
        er = null;
        if (tNazwiska != null && tNazwiska.Length > 0)
        {
            Assignment[] przydzialy;
            if (EmployeeDataAccess.LoadAssignments(tNazwiska, (short)parameters.GetYear(), parameters.GetMonth(), out przydzialy, out er))
            {
                // Names and assignments are paired by index: przydzialy[x] goes with tNazwiska[x].
                for (int s = tNazwiska.Length, x = 0; x < s; x++)
                {
                    Employee pracownik = CreateEmployeeSchedule(tNazwiska[x], przydzialy[x]);
                    table.Add(pracownik);
                }
            }
            else
            {
                return false;
            }
        }
        return true;
    }

    protected virtual void FillTable()
    {
        Grafik.DSGrafik.EmployeeTable wiersze = source.GetDataCopy();
        if (wiersze != null && wiersze.Rows.Count > 0)
        {
            for (int ile = wiersze.Rows.Count, v = 0; v < ile; v++)
            {
                Grafik.DSGrafik.GRAFIKRow wiersz = wiersze.GetRow(v);
                // Rows whose name equals this literal are skipped, and so are rows whose
                // RODZAJ_PRACY is 0.
                if (wiersz.IMIE_NAZWISKO != "bombalapolskajbombaniechciechcielipraca" && wiersz.RODZAJ_PRACY != 0)
                {
                    // The row is placed by looking up its name in the roster that
                    // wczytajPracownikow built, so that method must run first.
                    Int32 indeks = table.IndexOf(wiersz.IMIE_NAZWISKO);
                    // ILE_GODZ goes into the minutes slot of the TimeSpan, so 480 gives 8 hours.
                    // RODZAJ_PRACY becomes the AbsenceKind of the entry's Recurrence.
                    table.AddEntry(indeks, (byte)wiersz.DZIEN, new ScheduleEntry2((byte)wiersz.DZIEN, (byte)wiersz.NR_ZMIANY, wiersz.POCZ_PRACY, new TimeSpan(0, (int)wiersz.ILE_GODZ, 0), new Recurrence((AbsenceKind)(int)wiersz.RODZAJ_PRACY)));
                }
            }
        }
    }
    
    protected virtual Employee CreateEmployeeSchedule(String nazwisko, Assignment przydzial)
    {
        // This is virtual so a subclass can supply its own Employee. The shared calendar is passed
        // to each employee.
        return new Employee(nazwisko, parameters, przydzial);
    }

    private bool zbudujHarmonogramy(out String nb)
    {
        // Hours load first, and a failure here stops the build before the roster is replaced.
        // FillTable must come after wczytajPracownikow because it looks up names in the new
        // roster.
        if (!wczytajGodziny(out nb))
        {
            return false;
        }
        if (!wczytajPracownikow(out nb))
        {
            return false;
        }
        FillTable();
        return true;
    }

    private bool wczytajArkusz(out String nb)
    {
        return source.TryLoad(out nb);
    }

    private bool wczytajArkusz(String base_, out String nb)
    {
        return source.TryLoadFor(base_, out nb);
    }

    private bool wczytajGodziny(out String nb)
    {
        // godziny is written through the out argument whatever the result, so GetResult reflects
        // the last attempt.
        if (EmployeeDataAccess.LoadScheduleByCode(obecnyIDZespolu, (short)parameters.GetYear(), (short)parameters.GetMonth(), out godziny, out nb))
        {
            return true;
        }
        return false;
    }
}
