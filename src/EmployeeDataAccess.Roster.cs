using System;
using System.Collections.Generic;
using System.Data;
using FirebirdSql.Data.FirebirdClient;
using Grafik;

internal sealed partial class EmployeeDataAccess
{
    #region GODZINY I STATYSTYKI STANOWISKA

    /// <summary>
    /// The kind of the position's month as it was saved; a month not saved yet is an ordinary one.
    /// </summary>
    public static bool GetDepartment(string stanowisko, short rok, byte miesiac, out Department rodzaj, out string blad)
    {
        rodzaj = Department.Unknow;
        DataTable tabela = new DataTable();
        if (!FillTable(tabela, "SELECT RODZAJ FROM GRAFIK_MIESIAC WHERE STANOWISKO = @p0 AND ROK = @p1 AND MIESIAC = @p2", "rodzaj grafiku", out blad, stanowisko, rok, (short)miesiac)) return false;
        rodzaj = tabela.Rows.Count == 0 || tabela.Rows[0][0] is DBNull ? Department.Regular : (Department)Convert.ToInt16(tabela.Rows[0][0]);
        return true;
    }

    /// <summary>
    /// The position's schedules become the logged hours (HOURS_NEW) of its employees: each day a
    /// schedule holds replaces what was logged for that employee and day.
    /// </summary>
    public static bool TryGenerate(string stanowisko, out string blad)
    {
        DataTable wiersze = new DataTable();
        if (!FillTable(wiersze, "SELECT IMIE_NAZWISKO, ROK, MIESIAC, DZIEN, RODZAJ_PRACY, ILE_GODZ FROM GRAFIK WHERE STANOWISKO = @p0 AND RODZAJ_PRACY > 0",
            "godziny stanowiska", out blad, stanowisko)) return false;
        return RunInTransaction("godziny stanowiska", out blad, delegate (FbConnection c, FbTransaction t)
        {
            foreach (DataRow w in wiersze.Rows)
            {
                Run(c, t, "DELETE FROM HOURS_NEW WHERE IMIE_NAZWISKO = @p0 AND ROK = @p1 AND MIESIAC = @p2 AND DZIEN = @p3", w[0], w[1], w[2], w[3]);
                Run(c, t, "INSERT INTO HOURS_NEW (IMIE_NAZWISKO, ROK, MIESIAC, DZIEN, RODZAJ_PRACY, ILE_GODZ) VALUES (@p0, @p1, @p2, @p3, @p4, @p5)", w[0], w[1], w[2], w[3], w[4], w[5]);
            }
        });
    }

    /// <summary>
    /// The month totals (STATYSTYKI, in minutes) of the position's employees worked out again from
    /// its schedules: all scheduled time, the time of work, its part at night, and the work beyond
    /// the month's full-time norm.
    /// </summary>
    public static bool RefreshRoster(string stanowisko, out string blad)
    {
        DataTable wiersze = new DataTable();
        if (!FillTable(wiersze, "SELECT IMIE_NAZWISKO, ROK, MIESIAC, DZIEN, POCZ_PRACY, ILE_GODZ, RODZAJ_PRACY FROM GRAFIK WHERE STANOWISKO = @p0 AND RODZAJ_PRACY > 0",
            "statystyki stanowiska", out blad, stanowisko)) return false;
        Dictionary<string, int[]> sumy = new Dictionary<string, int[]>();
        foreach (DataRow w in wiersze.Rows)
        {
            short rok = Convert.ToInt16(w[1]), miesiac = Convert.ToInt16(w[2]);
            string klucz = w[0] + "\n" + rok + "\n" + miesiac;
            int[] suma;
            if (!sumy.TryGetValue(klucz, out suma)) sumy[klucz] = suma = new int[4];
            int minuty = Convert.ToInt32(w[5]);
            suma[0] += minuty;
            ShiftSlot zmiana = new ShiftSlot();
            zmiana.Start = (TimeSpan)w[4];
            zmiana.Duration = TimeSpan.FromMinutes(minuty);
            zmiana.Detail = new Recurrence((AbsenceKind)Convert.ToInt16(w[6]));
            if (!zmiana.IsExempt()) continue;
            Calendar kalendarz = Calendar.Create((ushort)rok, (byte)miesiac);
            suma[1] += minuty;
            suma[2] += (int)kalendarz.ComputeNightTime(new DateTime(rok, miesiac, Convert.ToInt16(w[3])).Add(zmiana.Start), zmiana.Duration).TotalMinutes;
        }
        return RunInTransaction("statystyki stanowiska", out blad, delegate (FbConnection c, FbTransaction t)
        {
            foreach (KeyValuePair<string, int[]> s in sumy)
            {
                string[] klucz = s.Key.Split('\n');
                short rok = short.Parse(klucz[1]), miesiac = short.Parse(klucz[2]);
                int norma = Calendar.Create((ushort)rok, (byte)miesiac).GetWorkingHours() * 60;
                Run(c, t, "DELETE FROM STATYSTYKI WHERE IMIE_NAZWISKO = @p0 AND ROK = @p1 AND MIESIAC = @p2", klucz[0], rok, miesiac);
                Run(c, t, "INSERT INTO STATYSTYKI (IMIE_NAZWISKO, ROK, MIESIAC, GODZINY_PLAN, GODZINY_PRACY, GODZINY_NOCNE, NADGODZINY) VALUES (@p0, @p1, @p2, @p3, @p4, @p5, @p6)",
                    klucz[0], rok, miesiac, s.Value[0], s.Value[1], s.Value[2], Math.Max(0, s.Value[1] - norma));
            }
        });
    }

    #endregion
}
