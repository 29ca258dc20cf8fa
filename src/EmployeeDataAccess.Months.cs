using System;
using System.Collections.Generic;
using System.Data;
using FirebirdSql.Data.FirebirdClient;
using Grafik;

internal sealed partial class EmployeeDataAccess
{
    #region TRANSAKCJE

    /// <summary>
    /// Body of a transaction: every statement in it must run on the given connection and
    /// transaction, or the commit and rollback will not cover it.
    /// </summary>
    private delegate void TransactionBody(FbConnection connection, FbTransaction transaction);

    /// <summary>
    /// Runs the body in one transaction, committed only when the whole body succeeds.
    /// </summary>
    private static bool RunInTransaction(string context, out string error, TransactionBody body)
    {
        // Error stays null on success; callers get a message only when false is returned.
        error = null;
        try
        {
            using (FbConnection connection = CreateConnection())
            {
                connection.Open();
                using (FbTransaction transaction = connection.BeginTransaction())
                {
                    // An exception from the body skips Commit, so none of the body's statements
                    // are committed.
                    body(connection, transaction);
                    transaction.Commit();
                }
            }
            return true;
        }
        catch (Exception e)
        {
            // Exceptions from Open, the body and Commit all end here; the context names the
            // operation in the message.
            error = FormatError(context, e);
            return false;
        }
    }

    /// <summary>
    /// Runs one statement inside the caller's transaction and returns the affected row count, which
    /// the callers here ignore.
    /// </summary>
    private static int Run(FbConnection connection, FbTransaction transaction, string sql, params object[] values)
    {
        using (FbCommand command = CreateCommand(sql, connection, transaction, values))
        {
            return command.ExecuteNonQuery();
        }
    }

    /// <summary>
    /// The first column of every row read, as text.
    /// </summary>
    private static bool ReadNames(string sql, string context, out List<string> names, out string error, params object[] values)
    {
        DataTable table = new DataTable();
        names = new List<string>();
        // On a failed read, names is an empty list, not null.
        if (!FillTable(table, sql, context, out error, values)) return false;
        // Convert.ToString turns a DBNull first column into an empty string.
        foreach (DataRow row in table.Rows) names.Add(Convert.ToString(row[0]));
        return true;
    }

    #endregion

    #region GRAFIK MIESIĄCA STANOWISKA

    /// <summary>
    /// The name the schedule sheet gives an empty plan; it is no employee.
    /// </summary>
    private const string NoEmployee = "---";
    private const string MonthWhere = " WHERE STANOWISKO = @p0 AND ROK = @p1 AND MIESIAC = @p2";
    private const string GrafikSql = "SELECT STANOWISKO, IMIE_NAZWISKO, ROK, MIESIAC, DZIEN, POCZ_PRACY, ILE_GODZ, SYMBOL, NR_ZMIANY, RODZAJ_PRACY FROM GRAFIK";

    /// <summary>
    /// Whether the position has schedule rows in the month.
    /// </summary>
    public static bool ScheduleExists(string stanowisko, short rok, byte miesiac, out bool istnieje, out string blad)
    {
        object ile;
        bool ret = ExecuteScalar("SELECT COUNT(*) FROM GRAFIK" + MonthWhere, "grafik - sprawdzenie istnienia", out ile, out blad, stanowisko, rok, (short)miesiac);
        // On a failed query istnieje is false, so only the return value tells "no rows" from "not
        // checked".
        istnieje = ret && Convert.ToInt32(ile) > 0;
        return ret;
    }

    /// <summary>
    /// The same check as ScheduleExists, under a second name.
    /// </summary>
    public static bool HasMonthEntries(string stanowisko, short rok, byte miesiac, out bool istnieje, out string blad)
    {
        return ScheduleExists(stanowisko, rok, miesiac, out istnieje, out blad);
    }

    /// <summary>
    /// Deletes every row of the position's month and the month's record (note, kind, state).
    /// </summary>
    public static bool DeleteMonth(string stanowisko, short rok, byte miesiac, out string blad)
    {
        return RunInTransaction("usuń grafik miesiąca", out blad, delegate (FbConnection c, FbTransaction t)
        {
            // Both deletes are in one transaction, so the rows and the month record go together or
            // not at all.
            Run(c, t, "DELETE FROM GRAFIK" + MonthWhere, stanowisko, rok, (short)miesiac);
            Run(c, t, "DELETE FROM GRAFIK_MIESIAC" + MonthWhere, stanowisko, rok, (short)miesiac);
        });
    }

    /// <summary>
    /// The month's note (GRAFIK_MIESIAC.OPIS): whether one is stored, and its reading and writing.
    /// </summary>
    public static bool MonthNoteExists(string stanowisko, short rok, byte miesiac, out bool istnieje, out string blad)
    {
        object ile;
        // A month record whose note is NULL counts as no note, such as a record made only by
        // CloseMonth or ReplaceMonthRows.
        bool ret = ExecuteScalar("SELECT COUNT(*) FROM GRAFIK_MIESIAC" + MonthWhere + " AND OPIS IS NOT NULL", "opis miesiąca", out ile, out blad, stanowisko, rok, (short)miesiac);
        istnieje = ret && Convert.ToInt32(ile) > 0;
        return ret;
    }

    public static bool LoadMonthNote(string stanowisko, short rok, byte miesiac, out string opis, out string blad)
    {
        object wynik;
        bool ret = ExecuteScalar("SELECT OPIS FROM GRAFIK_MIESIAC" + MonthWhere, "opis miesiąca", out wynik, out blad, stanowisko, rok, (short)miesiac);
        // A missing record and a NULL note both give null.
        opis = ret && wynik != null && wynik != DBNull.Value ? (string)wynik : null;
        return ret;
    }

    public static bool AddMonthNote(string stanowisko, short rok, byte miesiac, string opis, out string blad)
    {
        int ile;
        // Creates the month record if it is missing; on an existing record only OPIS changes, and
        // its state, kind and template are kept.
        return ExecuteNonQuery("UPDATE OR INSERT INTO GRAFIK_MIESIAC (STANOWISKO, ROK, MIESIAC, OPIS) VALUES (@p0, @p1, @p2, @p3) MATCHING (STANOWISKO, ROK, MIESIAC)",
            "dodaj opis miesiąca", out ile, out blad, stanowisko, rok, (short)miesiac, opis);
    }

    public static bool UpdateMonthNote(string stanowisko, short rok, byte miesiac, string opis, out string blad)
    {
        int ile;
        // Touches only an existing record; with none, nothing is written and the zero row count is
        // not looked at.
        return ExecuteNonQuery("UPDATE GRAFIK_MIESIAC SET OPIS = @p3" + MonthWhere, "zmień opis miesiąca", out ile, out blad, stanowisko, rok, (short)miesiac, opis);
    }

    public static bool IsMonthClosed(string stanowisko, short rok, byte miesiac, out bool zamkniety, out string blad)
    {
        object wynik;
        bool ret = ExecuteScalar("SELECT ZAMKNIETY FROM GRAFIK_MIESIAC" + MonthWhere, "stan miesiąca", out wynik, out blad, stanowisko, rok, (short)miesiac);
        // Only ZAMKNIETY = 1 means closed; a missing record, NULL or any other value reads as
        // open.
        zamkniety = ret && wynik != null && wynik != DBNull.Value && Convert.ToInt32(wynik) == 1;
        return ret;
    }

    public static bool CloseMonth(string stanowisko, short rok, byte miesiac, out string blad)
    {
        int ile;
        // Sets only ZAMKNIETY, creating the record if needed and keeping its note, kind and
        // template.
        return ExecuteNonQuery("UPDATE OR INSERT INTO GRAFIK_MIESIAC (STANOWISKO, ROK, MIESIAC, ZAMKNIETY) VALUES (@p0, @p1, @p2, 1) MATCHING (STANOWISKO, ROK, MIESIAC)",
            "zamknij miesiąc", out ile, out blad, stanowisko, rok, (short)miesiac);
    }

    /// <summary>
    /// The position's rows of the month, all of them or one employee's.
    /// </summary>
    public static bool LoadMonthRows(string stanowisko, short rok, short miesiac, out DSGrafik.EmployeeTable tabela, out string blad)
    {
        tabela = new DSGrafik.EmployeeTable();
        // Sorting by employee, day and shift number keeps each employee's rows together and in day
        // order.
        return FillTable(tabela, GrafikSql + MonthWhere + " ORDER BY IMIE_NAZWISKO, DZIEN, NR_ZMIANY", "grafik miesiąca", out blad, stanowisko, rok, miesiac);
    }

    public static bool LoadMonthRows(string stanowisko, string osoba, short rok, short miesiac, out DSGrafik.EmployeeTable tabela, out string blad)
    {
        tabela = new DSGrafik.EmployeeTable();
        return FillTable(tabela, GrafikSql + MonthWhere + " AND IMIE_NAZWISKO = @p3 ORDER BY DZIEN, NR_ZMIANY", "grafik miesiąca", out blad, stanowisko, rok, miesiac, osoba);
    }

    /// <summary>
    /// The employees in the position's schedule of the month.
    /// </summary>
    public static bool LoadMonthEmployees(string stanowisko, short rok, byte miesiac, out List<string> osoby, out string blad)
    {
        // Rows under the NoEmployee name are left out; DISTINCT gives each employee once, sorted
        // by name.
        return ReadNames("SELECT DISTINCT IMIE_NAZWISKO FROM GRAFIK" + MonthWhere + " AND IMIE_NAZWISKO <> @p3 ORDER BY 1", "pracownicy grafiku", out osoby, out blad,
            stanowisko, rok, (short)miesiac, NoEmployee);
    }

    /// <summary>
    /// Replaces the position's month by the rows kept (unchanged) and added, and records the
    /// month's kind and work plan, all in one transaction.
    /// </summary>
    public static bool ReplaceMonthRows(string stanowisko, short rok, short miesiac, DataTable dodane, DataTable niezmienione, Department rodzaj, Roster2 plan, out string blad)
    {
        return RunInTransaction("zapisz grafik miesiąca", out blad, delegate (FbConnection c, FbTransaction t)
        {
            // Every row of the month is deleted first, so the unchanged rows must be passed again
            // or they are lost; a failure anywhere below undoes this delete too.
            Run(c, t, "DELETE FROM GRAFIK" + MonthWhere, stanowisko, rok, miesiac);
            // Unchanged rows are inserted before added ones, and a null table is skipped.
            foreach (DataTable tabela in new DataTable[] { niezmienione, dodane })
            {
                if (tabela == null) continue;
                foreach (DataRow w in tabela.Rows)
                {
                    // Position, year and month come from the arguments, not from the row, so every
                    // row lands in this month.
                    Run(c, t, "INSERT INTO GRAFIK (STANOWISKO, IMIE_NAZWISKO, ROK, MIESIAC, DZIEN, POCZ_PRACY, ILE_GODZ, SYMBOL, NR_ZMIANY, RODZAJ_PRACY) VALUES (@p0, @p1, @p2, @p3, @p4, @p5, @p6, @p7, @p8, @p9)",
                        stanowisko, w["IMIE_NAZWISKO"], rok, miesiac, w["DZIEN"], w["POCZ_PRACY"], w["ILE_GODZ"], w["SYMBOL"], w["NR_ZMIANY"], w["RODZAJ_PRACY"]);
                }
            }
            Run(c, t, "UPDATE OR INSERT INTO GRAFIK_MIESIAC (STANOWISKO, ROK, MIESIAC, RODZAJ, ID_SZABLONU) VALUES (@p0, @p1, @p2, @p3, @p4) MATCHING (STANOWISKO, ROK, MIESIAC)",
                stanowisko, rok, miesiac, (short)rodzaj, plan == null ? null : (object)plan.Id);
            // Registers the position name if it is new, so LoadPositions lists it.
            Run(c, t, "UPDATE OR INSERT INTO STANOWISKA (NAZWA) VALUES (@p0) MATCHING (NAZWA)", stanowisko);
        });
    }

    #endregion

    #region STANOWISKA I SZABLONY

    public static bool LoadPositions(DSGrafik.ScheduleDataSet tabela, out string blad)
    {
        return FillTable(tabela, "SELECT NAZWA FROM STANOWISKA ORDER BY NAZWA", "stanowiska", out blad);
    }

    /// <summary>
    /// The position's work shift: its template's shifts (at most 24, by shift number) as slots;
    /// enabled when the template covers working days only. Without a template it has no slots.
    /// </summary>
    public static WorkShift LoadPositionShift(DSGrafik.STANOWISKARow stanowisko)
    {
        DataTable tabela = new DataTable();
        string blad;
        // Whether the read succeeded is not used; with no rows read, the shift keeps the
        // position's name, is not enabled and has no slots.
        FillTable(tabela, "SELECT d.NAZWA, d.TYP, d.NR_ZMIANY, d.POCZ_PRACY, d.CZAS_PRACY FROM STANOWISKO_SZABLON_PRACY ss JOIN DANE_SZABLONU_PRACY d ON d.ID_SZABLONU = ss.ID_SZABLONU " +
            "WHERE ss.NAZWA_STANOWISKA = @p0 ORDER BY d.NR_ZMIANY", "zmiany stanowiska", out blad, stanowisko.NAZWA);
        List<ShiftSlot> sloty = new List<ShiftSlot>(24);
        List<short> numery = new List<short>(24);
        string nazwa = stanowisko.NAZWA;
        bool robocze = false;
        foreach (DataRow wiersz in tabela.Rows)
        {
            // Name and type are overwritten on each row, so the last row read decides them.
            nazwa = Convert.ToString(wiersz[0]);
            robocze = ParseScheduleType(Convert.ToString(wiersz[1])) == ScheduleType.WSZYSTKIE_DNI_ROB;
            short numer = Convert.ToInt16(wiersz[2]);
            // A repeated shift number keeps only its first row, and distinct numbers beyond the
            // 24th are dropped.
            if (!numery.Contains(numer) && sloty.Count < 24)
            {
                numery.Add(numer);
                // POCZ_PRACY must come back as a TimeSpan or the cast throws; CZAS_PRACY is taken
                // as minutes, so 480 gives an 8-hour slot.
                sloty.Add(new ShiftSlot((TimeSpan)wiersz[3], new TimeSpan(0, Convert.ToInt32(wiersz[4]), 0), new Recurrence(AbsenceKind.None2)));
            }
        }
        return new WorkShift(nazwa, robocze, sloty.ToArray());
    }

    /// <summary>
    /// The months (year in Start, month in Finish) the position has a schedule for.
    /// </summary>
    public static bool LoadPositionMonths(string stanowisko, out NameRecord[] okresy, out string blad)
    {
        okresy = null;
        DataTable tabela = new DataTable();
        // On a failed read okresy stays null; with no months it is an empty array.
        if (!FillTable(tabela, "SELECT ROK, MIESIAC FROM GRAFIK_MIESIAC WHERE STANOWISKO = @p0 ORDER BY ROK, MIESIAC", "okresy stanowiska", out blad, stanowisko)) return false;
        okresy = new NameRecord[tabela.Rows.Count];
        for (int i = 0; i < okresy.Length; i++) okresy[i] = new NameRecord(Convert.ToInt16(tabela.Rows[i][0]), Convert.ToInt16(tabela.Rows[i][1]));
        return true;
    }

    /// <summary>
    /// The template the position's month was saved with, or 0.
    /// </summary>
    public static long GetMonthTemplateId(string stanowisko, short rok, byte miesiac, out string blad)
    {
        DataTable tabela = new DataTable();
        // A failed read, a missing month record and a NULL template all give 0, and only blad
        // tells a failure apart.
        if (!FillTable(tabela, "SELECT ID_SZABLONU FROM GRAFIK_MIESIAC" + MonthWhere, "szablon miesiąca", out blad, stanowisko, rok, (short)miesiac) || tabela.Rows.Count == 0 || tabela.Rows[0][0] is DBNull) return 0;
        return Convert.ToInt64(tabela.Rows[0][0]);
    }

    /// <summary>
    /// Positions with their work templates; the template's name, type and description are read
    /// from the template itself where it still exists.
    /// </summary>
    public static bool LoadTemplateTable(out DSGrafik.TemplateTable tabela, out string blad)
    {
        tabela = new DSGrafik.TemplateTable();
        // The LEFT JOIN keeps positions whose template no longer exists, and for those the copy
        // stored with the position is shown.
        return FillTable(tabela, "SELECT ss.NAZWA_STANOWISKA, COALESCE(s.NAZWA, ss.NAZWA_SZABLONU) AS NAZWA_SZABLONU, COALESCE(s.TYP, ss.TYP_SZABLONU) AS TYP_SZABLONU, " +
            "COALESCE(s.OPIS, ss.OPIS_SZABLONU) AS OPIS_SZABLONU, ss.ID_SZABLONU FROM STANOWISKO_SZABLON_PRACY ss LEFT JOIN SZABLON_PRACY s ON s.ID_SZABLONU = ss.ID_SZABLONU ORDER BY ss.NAZWA_STANOWISKA",
            "szablony stanowisk", out blad);
    }

    /// <summary>
    /// Writes the table's pending changes (rows added, changed, deleted) in one transaction; the
    /// caller accepts them.
    /// </summary>
    public static bool SaveTemplateTable(DSGrafik.TemplateTable tabela, out string blad)
    {
        return RunInTransaction("zapisz szablony stanowisk", out blad, delegate (FbConnection c, FbTransaction t)
        {
            // Deleted rows are still in Rows, but their values are readable only through the
            // Original version.
            foreach (DataRow w in tabela.Rows)
            {
                // Row states are not reset here, so saving again before the caller accepts the
                // changes would insert the added rows a second time.
                if (w.RowState == DataRowState.Deleted || w.RowState == DataRowState.Modified)
                {
                    // A change is written as a delete by the original position name followed by an
                    // insert, so renaming a position removes the row under its old name.
                    Run(c, t, "DELETE FROM STANOWISKO_SZABLON_PRACY WHERE NAZWA_STANOWISKA = @p0", w["NAZWA_STANOWISKA", DataRowVersion.Original]);
                }
                if (w.RowState == DataRowState.Added || w.RowState == DataRowState.Modified)
                {
                    // The template's name, type and description are copied next to its id;
                    // LoadTemplateTable falls back to these copies once the template is gone.
                    Run(c, t, "INSERT INTO STANOWISKO_SZABLON_PRACY (NAZWA_STANOWISKA, NAZWA_SZABLONU, TYP_SZABLONU, OPIS_SZABLONU, ID_SZABLONU) VALUES (@p0, @p1, @p2, @p3, @p4)",
                        w["NAZWA_STANOWISKA"], w["NAZWA_SZABLONU"], w["TYP_SZABLONU"], w["OPIS_SZABLONU"], w["ID_SZABLONU"]);
                    Run(c, t, "UPDATE OR INSERT INTO STANOWISKA (NAZWA) VALUES (@p0) MATCHING (NAZWA)", w["NAZWA_STANOWISKA"]);
                }
            }
        });
    }

    #endregion
}
