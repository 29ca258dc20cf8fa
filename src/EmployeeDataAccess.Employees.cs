using System;
using System.Collections.Generic;
using System.Data;
using FirebirdSql.Data.FirebirdClient;
using Grafik;

internal sealed partial class EmployeeDataAccess
{
    #region PRACOWNICY

    private const string PracownicySql = "SELECT DISTINCT IMIE_NAZWISKO FROM GRAFIK WHERE IMIE_NAZWISKO <> @p0 AND ";

    /// <summary>
    /// The employees with schedule rows in a month, in each month of a year, or in a range of
    /// months (both ends included).
    /// </summary>
    public static bool LoadEmployeesForMonth(short rok, byte miesiac, out List<string> osoby, out string blad)
    {
        return ReadNames(PracownicySql + "ROK = @p1 AND MIESIAC = @p2 ORDER BY 1", "pracownicy miesiąca", out osoby, out blad, NoEmployee, rok, (short)miesiac);
    }

    public static bool LoadEmployeesForYear(short rok, out List<string>[] osoby, out string blad)
    {
        osoby = new List<string>[12];
        DataTable tabela = new DataTable();
        if (!FillTable(tabela, "SELECT DISTINCT MIESIAC, IMIE_NAZWISKO FROM GRAFIK WHERE IMIE_NAZWISKO <> @p0 AND ROK = @p1 ORDER BY 1, 2", "pracownicy roku", out blad, NoEmployee, rok))
        {
            return false;
        }
        for (int i = 0; i < 12; i++) osoby[i] = new List<string>();
        // MIESIAC 1–12 maps to index 0–11. Every month gets a list, empty when nobody worked. If
        // the read fails, the array holds nulls.
        foreach (DataRow w in tabela.Rows) osoby[Convert.ToInt32(w[0]) - 1].Add((string)w[1]);
        return true;
    }

    public static bool LoadEmployeesForRange(DateTime od, DateTime @do, out List<string> osoby, out string blad)
    {
        // Months are numbered as year * 12 + month so a range can cross a year end. November 2023
        // to February 2024 is 24287 to 24290.
        return ReadNames(PracownicySql + "ROK * 12 + MIESIAC BETWEEN @p1 AND @p2 ORDER BY 1", "pracownicy okresu", out osoby, out blad,
            NoEmployee, od.Year * 12 + od.Month, @do.Year * 12 + @do.Month);
    }

    public static bool LoadEmployees(short rok, byte miesiac, short rok2, byte miesiac2, out DSGrafik.EmployeesTable tabela, out string blad)
    {
        tabela = new DSGrafik.EmployeesTable();
        // The earlier month must come first. BETWEEN with the ends reversed matches no rows.
        return FillTable(tabela, PracownicySql + "ROK * 12 + MIESIAC BETWEEN @p1 AND @p2 ORDER BY 1", "pracownicy okresu", out blad, NoEmployee, rok * 12 + miesiac, rok2 * 12 + miesiac2);
    }

    public static bool LoadEmployeeList(short rok, short rok2, out DSGrafik.ChartTable tabela, out string blad)
    {
        tabela = new DSGrafik.ChartTable();
        // Min and Max let the years be given in either order.
        return FillTable(tabela, PracownicySql + "ROK BETWEEN @p1 AND @p2 ORDER BY 1", "pracownicy lat", out blad, NoEmployee, Math.Min(rok, rok2), Math.Max(rok, rok2));
    }

    public static bool TryGetEmployees(short rok, out DSGrafik.ChartTable tabela, out string blad)
    {
        return LoadEmployeeList(rok, rok, out tabela, out blad);
    }

    /// <summary>
    /// The schedule rows (GRAFIK) of one employee over a range of months, both ends included.
    /// </summary>
    public static bool LoadEmployeeSchedule(string osoba, short rok, byte miesiac, short rok2, byte miesiac2, out DSGrafik.EmployeeTable tabela, out string blad)
    {
        tabela = new DSGrafik.EmployeeTable();
        return FillTable(tabela, "SELECT STANOWISKO, IMIE_NAZWISKO, ROK, MIESIAC, DZIEN, POCZ_PRACY, ILE_GODZ, SYMBOL, NR_ZMIANY, RODZAJ_PRACY FROM GRAFIK WHERE IMIE_NAZWISKO = @p0 AND ROK * 12 + MIESIAC BETWEEN @p1 AND @p2",
            "grafik pracownika", out blad, osoba, rok * 12 + miesiac, rok2 * 12 + miesiac2);
    }

    /// <summary>
    /// Month totals (STATYSTYKI, in minutes) of one employee over a range of months; a null name
    /// means everyone.
    /// </summary>
    public static bool LoadMonthTotals(string osoba, short rok, byte miesiac, short rok2, byte miesiac2, out DataTable tabela, out string blad)
    {
        tabela = new DataTable();
        // The cast gives the parameter a type for the IS NULL test. A null name makes that test
        // true for every row.
        return FillTable(tabela, "SELECT GODZINY_PLAN, GODZINY_PRACY, NADGODZINY, GODZINY_NOCNE FROM STATYSTYKI WHERE ROK * 12 + MIESIAC BETWEEN @p0 AND @p1 AND (CAST(@p2 AS VARCHAR(100)) IS NULL OR IMIE_NAZWISKO = @p2)",
            "statystyki okresu", out blad, rok * 12 + miesiac, rok2 * 12 + miesiac2, osoba);
    }

    /// <summary>
    /// Month totals (STATYSTYKI, in minutes) of each named employee, in the order of the names; a
    /// name without totals gets null.
    /// </summary>
    public static bool LoadSummaries(List<string> osoby, Calendar kalendarz, out AttendanceSummary[] podsumowania, out string blad)
    {
        podsumowania = null;
        DataTable tabela = new DataTable();
        if (!FillTable(tabela, "SELECT IMIE_NAZWISKO, GODZINY_PLAN, GODZINY_PRACY, NADGODZINY, GODZINY_NOCNE FROM STATYSTYKI WHERE ROK = @p0 AND MIESIAC = @p1",
            "statystyki miesiąca", out blad, (short)kalendarz.GetYear(), (short)kalendarz.GetMonth()))
        {
            return false;
        }
        // With a null list of names the result is true and podsumowania stays null.
        if (osoby == null) return true;
        podsumowania = new AttendanceSummary[osoby.Count];
        foreach (DataRow w in tabela.Rows)
        {
            // IndexOf finds the first occurrence, so a name listed twice gets its totals only at
            // the first index.
            int i = osoby.IndexOf((string)w[0]);
            if (i >= 0) podsumowania[i] = new AttendanceSummary(Minutes(w[1]), Minutes(w[2]), Minutes(w[3]), Minutes(w[4]));
        }
        return true;
    }

    public static bool LoadSummary(string osoba, Calendar kalendarz, out AttendanceSummary podsumowanie, out string blad)
    {
        AttendanceSummary[] podsumowania;
        bool ret = LoadSummaries(new List<string> { osoba }, kalendarz, out podsumowania, out blad);
        podsumowanie = ret ? podsumowania[0] : null;
        return ret;
    }

    private static TimeSpan Minutes(object value)
    {
        // A null column counts as zero. Values are read as whole minutes.
        return value == DBNull.Value ? TimeSpan.Zero : TimeSpan.FromMinutes(Convert.ToInt32(value));
    }

    public static bool LoadYearHours(short rok, out DSGrafik.HoursTable tabela, out string blad)
    {
        return LoadHours(rok, out tabela, out blad);
    }

    public static bool LoadYearHours(string konto, short rok, out DSGrafik.HoursTable tabela, out string blad)
    {
        return LoadHours(konto, rok, out tabela, out blad);
    }

    public static bool TryReadHours(short rok, out DSGrafik.HoursTable tabela, out string blad)
    {
        return LoadHours(rok, out tabela, out blad);
    }

    public static bool TryReadHours(string konto, short rok, out DSGrafik.HoursTable tabela, out string blad)
    {
        return LoadHours(konto, rok, out tabela, out blad);
    }

    #endregion

    #region WYMIAR ETATU

    /// <summary>
    /// Each employee's assignment in the month: the latest WYMIAR_CZASU_PRACY entry dated on or
    /// before the month's last day; NIEZNANY when there is none.
    /// </summary>
    public static bool GetAssignments(string[] osoby, short rok, byte miesiac, out Assignment[] wymiary, out string blad)
    {
        wymiary = null;
        DataTable tabela = new DataTable();
        // The last day of the month, e.g. 29 for February 2024.
        DateTime koniec = new DateTime(rok, miesiac, DateTime.DaysInMonth(rok, miesiac));
        if (!FillTable(tabela, "SELECT IMIE_NAZWISKO, WYMIAR FROM WYMIAR_CZASU_PRACY WHERE DATA <= @p0 ORDER BY DATA", "wymiar etatu", out blad, koniec))
        {
            return false;
        }
        Dictionary<string, Assignment> ostatni = new Dictionary<string, Assignment>();
        // Rows come in DATA order, so later rows overwrite earlier ones and the latest entry wins.
        // Rows with the same date come in no fixed order.
        foreach (DataRow w in tabela.Rows) ostatni[(string)w[0]] = (Assignment)Convert.ToInt32(w[1]);
        wymiary = new Assignment[osoby.Length];
        for (int i = 0; i < osoby.Length; i++)
        {
            // A failed TryGetValue leaves a default value, which is replaced here.
            if (!ostatni.TryGetValue(osoby[i], out wymiary[i])) wymiary[i] = Assignment.NIEZNANY;
        }
        return true;
    }

    public static bool LoadAssignments(string[] osoby, short rok, byte miesiac, out Assignment[] wymiary, out string blad)
    {
        return GetAssignments(osoby, rok, miesiac, out wymiary, out blad);
    }

    public static bool TryGetAssignments(string[] osoby, short rok, byte miesiac, out Assignment[] wymiary, out string blad)
    {
        return GetAssignments(osoby, rok, miesiac, out wymiary, out blad);
    }

    public static bool GetAssignment(string osoba, short rok, byte miesiac, out Assignment wymiar, out string blad)
    {
        Assignment[] wymiary;
        bool ret = GetAssignments(new string[] { osoba }, rok, miesiac, out wymiary, out blad);
        wymiar = ret ? wymiary[0] : Assignment.NIEZNANY;
        return ret;
    }

    public static bool LoadAssignment(string osoba, short rok, byte miesiac, out Assignment wymiar, out string blad)
    {
        return GetAssignment(osoba, rok, miesiac, out wymiar, out blad);
    }

    /// <summary>
    /// The assignments given in hours (0 or more) that the database holds, as the level list
    /// shows them.
    /// </summary>
    public static bool LoadLevelNames(out DataTable tabela, out string blad)
    {
        tabela = new DataTable();
        return FillTable(tabela, "SELECT DISTINCT WYMIAR FROM WYMIAR_CZASU_PRACY WHERE WYMIAR >= 0 ORDER BY 1", "wymiary etatu", out blad);
    }

    #endregion

    #region NOWY PRACOWNIK

    public static bool NameExists(string kod, out bool istnieje, out string blad)
    {
        object ile;
        bool ret = ExecuteScalar("SELECT COUNT(*) FROM PRACOWNIK_DATA WHERE KOD = @p0", "pracownik - sprawdzenie istnienia", out ile, out blad, kod);
        // istnieje is false when the query fails.
        istnieje = ret && Convert.ToInt32(ile) > 0;
        return ret;
    }

    /// <summary>
    /// A new employee: the year's entitlements (hours) and the assignment from the given date.
    /// </summary>
    public static bool SaveEntry(string kod, DateTime data, short urlop, short dodUrlop, short opieka, short badania, short szkolenia, float wymiar, short jednostka1, short jednostka2, out string blad)
    {
        return RunInTransaction("dodaj pracownika", out blad, delegate (FbConnection c, FbTransaction t)
        {
            // KOD is stored both as the code and as IMIE_NAZWISKO. ROK is the year of data.
            Run(c, t, "INSERT INTO PRACOWNIK_DATA (KOD, IMIE_NAZWISKO, ROK, URLOP, DOD_URLOP, OPIEKA, BADANIA, SZKOLENIA, JEDNOSTKA_1, JEDNOSTKA_2) VALUES (@p0, @p0, @p1, @p2, @p3, @p4, @p5, @p6, @p7, @p8)",
                kod, (short)data.Year, urlop, dodUrlop, opieka, badania, szkolenia, jednostka1, jednostka2);
            // The cast drops any fraction: 37.5 is stored as 37. An entry for the same person and
            // date is replaced.
            Run(c, t, "UPDATE OR INSERT INTO WYMIAR_CZASU_PRACY (IMIE_NAZWISKO, DATA, WYMIAR) VALUES (@p0, @p1, @p2) MATCHING (IMIE_NAZWISKO, DATA)", kod, data.Date, (int)wymiar);
        });
    }

    #endregion

    #region ROK I DYŻURY

    /// <summary>
    /// The year, and its twelve months of duty hours at zero where the month has none yet.
    /// </summary>
    public static bool CreateYearData(short rok, out string blad)
    {
        return RunInTransaction("dodaj rok", out blad, delegate (FbConnection c, FbTransaction t)
        {
            Run(c, t, "UPDATE OR INSERT INTO ROK (ROK) VALUES (@p0) MATCHING (ROK)", rok);
            for (short miesiac = 1; miesiac <= 12; miesiac++)
            {
                // The single-row RDB$DATABASE lets the insert happen only when the month is
                // missing, so stored months keep their hours. Each placeholder is bound
                // separately, hence the repeated values.
                Run(c, t, "INSERT INTO PRACOWNICY_UPDATE (MIESIAC, ROK, PON_WT, WT_SR, SR_CZ, CZ_PT, PT_ND) SELECT @p0, @p1, 0, 0, 0, 0, 0 FROM RDB$DATABASE " +
                    "WHERE NOT EXISTS (SELECT 1 FROM PRACOWNICY_UPDATE WHERE MIESIAC = @p2 AND ROK = @p3)", miesiac, rok, miesiac, rok);
            }
        });
    }

    /// <summary>
    /// The year's twelve months of duty hours; a month not stored yet comes as zeros. Null when
    /// the read fails.
    /// </summary>
    public static DSGrafik.EmployeeUpdates LoadEmployeeUpdates(short rok, out string blad)
    {
        DSGrafik.EmployeeUpdates tabela = new DSGrafik.EmployeeUpdates();
        if (!FillTable(tabela, "SELECT MIESIAC, ROK, PON_WT, WT_SR, SR_CZ, CZ_PT, PT_ND FROM PRACOWNICY_UPDATE WHERE ROK = @p0 ORDER BY MIESIAC", "dyżury roku", out blad, rok))
        {
            return null;
        }
        for (short miesiac = 1; miesiac <= 12; miesiac++)
        {
            if (tabela.Select("MIESIAC = " + miesiac).Length == 0) tabela.Rows.Add(miesiac, rok, 0, 0, 0, 0, 0);
        }
        // The zero months added above then count as unchanged rather than as new rows.
        tabela.AcceptChanges();
        return tabela;
    }

    /// <summary>
    /// Replaces the stored months of each year the rows name (a year not stored yet is added).
    /// </summary>
    public static bool SaveEmployeeUpdates(DSGrafik.EmployeeUpdates tabela, out string blad)
    {
        return RunInTransaction("zapisz dyżury", out blad, delegate (FbConnection c, FbTransaction t)
        {
            List<short> lata = new List<short>();
            foreach (DSGrafik.PRACOWNICY_UPDATERow w in tabela.Rows)
            {
                // Deleted rows are skipped, so a year whose rows are all deleted is not cleared.
                if (w.RowState == DataRowState.Deleted) continue;
                if (!lata.Contains(w.ROK))
                {
                    lata.Add(w.ROK);
                    Run(c, t, "UPDATE OR INSERT INTO ROK (ROK) VALUES (@p0) MATCHING (ROK)", w.ROK);
                    // Only the first row of each year clears that year. Later rows of the same
                    // year add to it instead of wiping each other.
                    Run(c, t, "DELETE FROM PRACOWNICY_UPDATE WHERE ROK = @p0", w.ROK);
                }
                // ItemArray must follow the column order of the insert, which is the order
                // LoadEmployeeUpdates reads.
                Run(c, t, "INSERT INTO PRACOWNICY_UPDATE (MIESIAC, ROK, PON_WT, WT_SR, SR_CZ, CZ_PT, PT_ND) VALUES (@p0, @p1, @p2, @p3, @p4, @p5, @p6)", w.ItemArray);
            }
        });
    }

    #endregion

    #region IDENTYFIKATOR PROFILU

    /// <summary>
    /// The profile id stored in the database; -1 when none is.
    /// </summary>
    public static bool ReadProfileId(out int id, out string blad)
    {
        object wynik;
        bool ret = ExecuteScalar("SELECT MAX(ID) FROM PROFIL", "identyfikator profilu", out wynik, out blad);
        // MAX returns one row; it is null when PROFIL is empty, giving -1.
        id = ret && wynik != null && wynik != DBNull.Value ? Convert.ToInt32(wynik) : -1;
        return ret;
    }

    public static bool SaveProfileId(int id, out string blad)
    {
        int ile;
        return ExecuteNonQuery("INSERT INTO PROFIL (ID) VALUES (@p0)", "zapisz identyfikator profilu", out ile, out blad, id);
    }

    public static bool DeleteProfileId(out string blad)
    {
        int ile;
        return ExecuteNonQuery("DELETE FROM PROFIL", "usuń identyfikator profilu", out ile, out blad);
    }

    /// <summary>
    /// The profile id stored with the year's data: found when the year is in the database and an
    /// id is stored; -1 otherwise.
    /// </summary>
    public static int GetLockOwnerId(int rok, out bool znaleziony, out string blad)
    {
        object wynik;
        // The join condition tests only the year. Once that year exists, any PROFIL row counts;
        // without it MAX is null.
        bool ret = ExecuteScalar("SELECT MAX(p.ID) FROM PROFIL p JOIN ROK r ON r.ROK = @p0", "właściciel roku", out wynik, out blad, (short)rok);
        znaleziony = ret && wynik != null && wynik != DBNull.Value;
        // A failed query also gives -1 with znaleziony false.
        return znaleziony ? Convert.ToInt32(wynik) : -1;
    }

    #endregion

    #region ODBIORCY I NADAWCY E-MAIL

    private const string OdbiorcySql = "SELECT ADRES_EMAIL, IMIE, NAZWISKO, WYSWIETL_JAKO FROM EMAIL_ODBIORCA";
    private const string NadawcySql = "SELECT ADRES_EMAIL, IMIE, NAZWISKO, WYSWIETL_JAKO, SERWER_SMTP, PORT, LOGIN, HASLO, SSL_TYPE FROM EMAIL_NADAWCA";

    public static bool LoadRecipients(out DSGrafik.EMAIL_ODBIORCADataTable tabela, out string blad)
    {
        tabela = new DSGrafik.EMAIL_ODBIORCADataTable();
        return FillTable(tabela, OdbiorcySql + " ORDER BY NAZWISKO, IMIE, ADRES_EMAIL", "odbiorcy e-mail", out blad);
    }

    public static bool LoadRecipientByEmail(out DSGrafik.EMAIL_ODBIORCADataTable tabela, string adres, out string blad)
    {
        tabela = new DSGrafik.EMAIL_ODBIORCADataTable();
        return FillTable(tabela, OdbiorcySql + " WHERE ADRES_EMAIL = @p0", "odbiorca e-mail", out blad, adres);
    }

    public static bool DeleteRecipient(string adres, out int ile, out string blad)
    {
        return ExecuteNonQuery("DELETE FROM EMAIL_ODBIORCA WHERE ADRES_EMAIL = @p0", "usuń odbiorcę e-mail", out ile, out blad, adres);
    }

    public static bool AddRecipient(string adres, string imie, string nazwisko, string wyswietlJako, out int ile, out string blad)
    {
        return ExecuteNonQuery("INSERT INTO EMAIL_ODBIORCA (ADRES_EMAIL, IMIE, NAZWISKO, WYSWIETL_JAKO) VALUES (@p0, @p1, @p2, @p3)",
            "dodaj odbiorcę e-mail", out ile, out blad, adres, imie, nazwisko, wyswietlJako);
    }

    /// <summary>
    /// Changes the recipient only while it still holds the values the dialog started from; ile
    /// tells how many rows changed.
    /// </summary>
    public static bool UpdateRecipient(string adres, string imie, string nazwisko, string wyswietlJako, string staryAdres, string stareImie, string stareNazwisko, string stareWyswietlJako, out int ile, out string blad)
    {
        // COALESCE lets a stored null match an empty old value. A null old value matches nothing.
        // ile is 0 when the row was changed meanwhile or removed.
        return ExecuteNonQuery("UPDATE EMAIL_ODBIORCA SET ADRES_EMAIL = @p0, IMIE = @p1, NAZWISKO = @p2, WYSWIETL_JAKO = @p3 WHERE ADRES_EMAIL = @p4 " +
            "AND COALESCE(IMIE, '') = @p5 AND COALESCE(NAZWISKO, '') = @p6 AND COALESCE(WYSWIETL_JAKO, '') = @p7", "zmień odbiorcę e-mail", out ile, out blad,
            adres, imie, nazwisko, wyswietlJako, staryAdres, stareImie, stareNazwisko, stareWyswietlJako);
    }

    public static bool LoadSenders(out DSGrafik.SenderTable tabela, out string blad)
    {
        tabela = new DSGrafik.SenderTable();
        return FillTable(tabela, NadawcySql + " ORDER BY NAZWISKO, IMIE, ADRES_EMAIL", "nadawcy e-mail", out blad);
    }

    public static bool LoadSenderByEmail(out DSGrafik.SenderTable tabela, string adres, out string blad)
    {
        tabela = new DSGrafik.SenderTable();
        return FillTable(tabela, NadawcySql + " WHERE ADRES_EMAIL = @p0", "nadawca e-mail", out blad, adres);
    }

    public static bool DeleteSender(string adres, out int ile, out string blad)
    {
        return ExecuteNonQuery("DELETE FROM EMAIL_NADAWCA WHERE ADRES_EMAIL = @p0", "usuń nadawcę e-mail", out ile, out blad, adres);
    }

    /// <summary>
    /// A new sender; a port of 0 or less is stored as none.
    /// </summary>
    public static bool AddSender(string adres, string imie, string nazwisko, string wyswietlJako, string serwer, string login, string haslo, int port, string ssl, out int ile, out string blad)
    {
        return ExecuteNonQuery("INSERT INTO EMAIL_NADAWCA (ADRES_EMAIL, IMIE, NAZWISKO, WYSWIETL_JAKO, SERWER_SMTP, PORT, LOGIN, HASLO, SSL_TYPE) VALUES (@p0, @p1, @p2, @p3, @p4, @p5, @p6, @p7, @p8)",
            "dodaj nadawcę e-mail", out ile, out blad, adres, imie, nazwisko, wyswietlJako, serwer, port > 0 ? (object)port : null, login, haslo, ssl);
    }

    /// <summary>
    /// Changes the sender only while it still holds the texts the dialog started from; returns the
    /// number of rows changed (0 also when the statement fails, with blad set).
    /// </summary>
    public static int UpdateRecord(string adres, string imie, string nazwisko, string wyswietlJako, string serwer, string login, string haslo, int port, string ssl,
        string staryAdres, string stareImie, string stareNazwisko, string stareWyswietlJako, string starySerwer, string staryLogin, string stareHaslo, int staryPort, string starySsl, out string blad)
    {
        int ile;
        ExecuteNonQuery("UPDATE EMAIL_NADAWCA SET ADRES_EMAIL = @p0, IMIE = @p1, NAZWISKO = @p2, WYSWIETL_JAKO = @p3, SERWER_SMTP = @p4, PORT = @p5, LOGIN = @p6, HASLO = @p7, SSL_TYPE = @p8 " +
            "WHERE ADRES_EMAIL = @p9 AND COALESCE(IMIE, '') = @p10 AND COALESCE(NAZWISKO, '') = @p11 AND COALESCE(WYSWIETL_JAKO, '') = @p12 AND COALESCE(SERWER_SMTP, '') = @p13 " +
            "AND COALESCE(LOGIN, '') = @p14 AND COALESCE(HASLO, '') = @p15 AND COALESCE(PORT, 0) = @p16 AND COALESCE(SSL_TYPE, '') = @p17", "zmień nadawcę e-mail", out ile, out blad,
            adres, imie, nazwisko, wyswietlJako, serwer, port > 0 ? (object)port : null, login, haslo, ssl,
            staryAdres, stareImie, stareNazwisko, stareWyswietlJako, starySerwer, staryLogin, stareHaslo, staryPort > 0 ? staryPort : 0, starySsl);
        return ile;
    }

    #endregion
}
