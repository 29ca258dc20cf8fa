/*
 * Reads and writes shift-schedule data in a Firebird database through static methods that all
 * report success as a bool and put error text in the out parameter blad. The data nests in layers.
 * DANE_ZMIAN holds single shifts. A ZMIANY_DNIA row holds a day number plus 24 shift ids. A
 * ZMIANY_MIESIACA row holds 31 day-row ids, and a SZABLON_PRACY row points at one month row. SQL
 * is built by string concatenation, partly from StringResources fragments, and passed to the
 * class's ExecuteReader, ExecuteScalar and ExecuteNonQuery helpers. Reader methods copy rows into
 * DSGrafik typed tables, turn exceptions into blad through FormatError and close the reader in
 * finally. Empty id slots travel as -1, both in lookups and when DBNull is read back.
 */
using System;
using System.Collections.Generic;
using System.Text;
using FirebirdSql.Data.FirebirdClient;
using Grafik;

internal sealed partial class EmployeeDataAccess {
    #region ZMIANY
    # region public static bool LoadShiftData (out DSGrafik.ScheduleDataSet2 tabela, out string blad)
    /// <summary>
    /// wyszukuje wszystkie zmiany
    /// </summary>
    public static bool LoadShiftData(out DSGrafik.ScheduleDataSet2 tabela, out string blad) {
        // tabela is left null when the query fails or returns no rows, so a caller must check it
        // for null even when the method returns true.
        tabela = null;
        string nazwaPlanu = "wyszukaj wszystkie zmiany";
        FbDataReader rdrPlan = null;
        string txtSql = "SELECT * FROM DANE_ZMIAN ORDER BY ID_ZMIANY";
        rdrPlan = null;
        bool ret;
        using (FbDataReader rdr = null) {
            // ExecuteReader hands back its success flag and the open reader through out
            // parameters; when it returns false, blad already holds its message and no rows are
            // read.
            ret = ExecuteReader(txtSql, nazwaPlanu, out rdrPlan, out blad);
            // A query that succeeds with no rows gives ret true with tabela null.
            if (ret == true && rdrPlan.HasRows == true) {
                tabela = new DSGrafik.ScheduleDataSet2();
                try {
                    while (rdrPlan.Read() == true) {
                        DSGrafik.DANE_ZMIANRow rowData = tabela.NewDANE_ZMIANRow();
                        // Columns are read by position: 0 is the id, 1 the shift number, 2 the
                        // start time, 3 the work time, 4 ILE_PRAC. Each cast needs the exact CLR
                        // type, so a DBNull or a differently typed value throws
                        // InvalidCastException, which the general catch below turns into blad.
                        rowData.ID_ZMIANY = (Int64)rdrPlan[0];
                        rowData.NR_ZMIANY = (Int16)rdrPlan[1];
                        rowData.POCZ_PRACY = (TimeSpan)rdrPlan[2];
                        rowData.CZAS_PRACY = (Int32)rdrPlan[3];
                        rowData.ILE_PRAC = (Int16)rdrPlan[4];
                        tabela.Rows.Add(rowData);
                    }
                } catch (System.Threading.ThreadAbortException e) { // gdy porzucony zostanie wątek w którym wykonywany jest kod
                    // A failure part way through leaves the rows already added in tabela while ret
                    // becomes false, so a caller should not use tabela when the result is false.
                    blad = FormatError(nazwaPlanu, e);
                    ret = false;
                } catch (FbException e) {
                    blad = FormatError(nazwaPlanu, e);
                    ret = false;
                } catch (Exception e) {
                    blad = FormatError(nazwaPlanu, e);
                    ret = false;
                } finally {
                    // Runs whether or not the loop finished, so the reader is closed after both a
                    // normal read and a caught exception.
                    if (rdrPlan != null && rdrPlan.IsClosed == false) rdrPlan.Close();
                }
            }
        }
        return ret;
    }
    #endregion
    # region public static bool ShiftExists (short nrZmiany, TimeSpan pocz, Int32 czasPracy, short ileNieprac, out bool istnieje, out string blad)
    /// <summary>
    /// sprawdza czy okreslona zmiana istnieje
    /// </summary>
    public static bool ShiftExists(short nrZmiany, TimeSpan pocz, Int32 czasPracy, short ileNieprac, out bool istnieje, out string blad) {
        // Stays false unless the query succeeds and yields a positive id.
        istnieje = false;
        // TimeSpan.ToString uses the constant format, for example "08:00:00", or "1.02:00:00" once
        // the span reaches a day. That text is embedded as a quoted literal compared against
        // POCZ_PRACY.
        string poczStr = pocz.ToString();
        // A shift is identified by the combination of all four values. COALESCE turns a null id
        // into -1, which the check below treats as not found.
        string txtSql = "SELECT COALESCE (ID_ZMIANY, -1) FROM DANE_ZMIAN WHERE NR_ZMIANY = " + nrZmiany + " AND POCZ_PRACY = '" + poczStr + "' AND CZAS_PRACY = " + czasPracy.ToString() + " AND ILE_PRAC = " + ileNieprac + ";";
        string nazwaPlanu = "zmiana dnia - sprawdzenie istnienia";
        object id = null;
        bool ret = ExecuteScalar(txtSql, nazwaPlanu, out id, out blad);
        // ret only reports whether the query ran, so true with istnieje false means "not found".
        // For example, a returned id of 7 sets istnieje, while -1, null or DBNull leave it false.
        if (ret == true && id != null && id != DBNull.Value && Convert.ToInt64(id) > 0) istnieje = true;
        return ret;
    }
    #endregion
    #region public static bool ExecuteShiftCommand (short nrZmiany, TimeSpan pocz, Int32 czasPracy, short ileNieprac, out string blad)
    /// <summary>
    /// dodaje do tabeli DANE_ZMIAN nową zmianę
    /// </summary>
    public static bool ExecuteShiftCommand(short nrZmiany, TimeSpan pocz, Int32 czasPracy, short ileNieprac, out string blad) {
        int ile = 0;
        string poczStr = pocz.ToString();
        // ID_ZMIANY is not in the column list, so the new row's id is assigned on the database
        // side. Running GetShiftId with the same four values afterwards yields that id.
        string txtSql = "INSERT INTO DANE_ZMIAN (NR_ZMIANY, POCZ_PRACY, CZAS_PRACY, ILE_PRAC) VALUES (" +
            nrZmiany + ",'" + poczStr + "', " + czasPracy + ", " + ileNieprac + ");";
        string nazwaPlanu = "dodaj zmianę";
        bool ret = ExecuteNonQuery(txtSql, nazwaPlanu, out ile, out blad);
        return ret;
    }
    #endregion
    #region public static bool GetShiftId (short nrZmiany, TimeSpan pocz, Int32 czasPracy, short ileNieprac, out long idZmiany, out string blad)
    /// <summary>
    /// zwraca id zmiany o podanych parametrach
    /// </summary>
    public static bool GetShiftId(short nrZmiany, TimeSpan pocz, Int32 czasPracy, short ileNieprac, out long idZmiany, out string blad) {
        // Remains 0 when the query fails or no row matches, so 0 means "no id found".
        idZmiany = 0;
        FbDataReader rdrPlan;
        string nazwaPlanu = StringResources.GetString(563542623);
        // The query head comes from a resource string, and the number of the shift follows it
        // directly. The remaining conditions filter on the same four values as ShiftExists.
        string txtSql = StringResources.GetString(563542605) + nrZmiany + " AND POCZ_PRACY = '" + pocz.ToString() + "' AND CZAS_PRACY = " + czasPracy + " AND ILE_PRAC = " + ileNieprac + ";";
        rdrPlan = null;
        bool ret;
        using (FbDataReader rdrMain = null) {
            ret = ExecuteReader(txtSql, nazwaPlanu, out rdrPlan, out blad);
            if (ret == true && rdrPlan != null && rdrPlan.HasRows == true) {
                try {
                    // If several rows match, the loop keeps overwriting idZmiany, so the id of the
                    // last row read is returned.
                    while (rdrPlan.Read() == true) {
                        // The column is read by name taken from a resource string. The cast to
                        // long requires the column to arrive as Int64.
                        idZmiany = (long)rdrPlan[StringResources.GetString(563577779)];
                    }
                } catch (System.Threading.ThreadAbortException e) { // gdy porzucony zostanie wątek w którym wykonywany jest kod
                    blad = FormatError(nazwaPlanu, e);
                    ret = false;
                } catch (FbException e) {
                    blad = FormatError(nazwaPlanu, e);
                    ret = false;
                } catch (Exception e) {
                    blad = FormatError(nazwaPlanu, e);
                    ret = false;
                } finally {
                    if (rdrPlan != null && rdrPlan.IsClosed == false) rdrPlan.Close();
                }
            }
        }
        return ret;
    }
    #endregion
    #region public static bool InsertDayShifts(short nrDnia, long[] tabIdZmian, out long idZmianDnia, out string blad)
    /// <summary>
    /// znajduje i zwraca id zmian dnia dla podanych argumentów
    /// </summary>
    public static bool InsertDayShifts(short nrDnia, long[] tabIdZmian, out long idZmianDnia, out string blad) {
        // -1 is returned when the query fails or no day row matches.
        idZmianDnia = -1;
        FbDataReader rdrPlan;
        string nazwaPlanu = "szukaj id zmian dnia";
        StringBuilder sql = new StringBuilder(1024);
        sql.AppendLine("SELECT COALESCE (ID_ZMIAN_DNIA, -1) FROM ZMIANY_DNIA");
        sql.AppendLine(StringResources.GetString(563542937));
        // The day number is placed between two resource fragments on its own line of the query.
        sql.AppendLine(StringResources.GetString(563542911) + nrDnia + StringResources.GetString(563569888));
        StringBuilder kolumna = new StringBuilder(32);
        // Appends one line per slot, ID_ZMIANY_1 through ID_ZMIANY_24. tabIdZmian must have at
        // least 24 entries, or an IndexOutOfRangeException is thrown before any query runs,
        // outside the try below.
        for (int i = 0 ; i < 24 ; ++i) {
            // kolumna is reused for every slot, so it is emptied at the start of each pass.
            kolumna.Remove(0, kolumna.Length);
            kolumna.Append("ID_ZMIANY_");
            kolumna.Append((i + 1).ToString());
            // Ids of zero or less are written as -1, the value an empty slot holds. For example,
            // tabIdZmian[2] = 15 gives "ID_ZMIANY_3 = 15", and tabIdZmian[3] = 0 gives
            // "ID_ZMIANY_4 = -1".
            if (tabIdZmian[i] > 0) {
                kolumna.Append(" = ");
                kolumna.Append(tabIdZmian[i].ToString());
            } else kolumna.Append(" = -1");
            sql.AppendLine(kolumna.ToString());
        }
        sql.Append(';');
        string txtSql = sql.ToString();
        rdrPlan = null;
        bool ret;
        using (FbDataReader rdrMain = null) {
            ret = ExecuteReader(txtSql, nazwaPlanu, out rdrPlan, out blad);
            if (ret == true && rdrPlan != null && rdrPlan.HasRows == true) {
                try {
                    while (rdrPlan.Read() == true) {
                        // With several matches, the id from the last row read wins.
                        idZmianDnia = (long)rdrPlan[0];
                    }
                } catch (System.Threading.ThreadAbortException e) { // gdy porzucony zostanie wątek w którym wykonywany jest kod
                    blad = FormatError(nazwaPlanu, e);
                    ret = false;
                } catch (FbException e) {
                    blad = FormatError(nazwaPlanu, e);
                    ret = false;
                } catch (Exception e) {
                    blad = FormatError(nazwaPlanu, e);
                    ret = false;
                } finally {
                    if (rdrPlan != null && rdrPlan.IsClosed == false) rdrPlan.Close();
                }
            }
        }
        return ret;
    }
    #endregion
    #region public static bool LoadDaySchedules(long idZmianDnia, out DSGrafik.DaySchedulesTable tabela, out string blad)
    /// <summary>
    /// wyszukuje zmiany dnia na podstawie id zmian dnia
    /// </summary>
    public static bool LoadDaySchedules(long idZmianDnia, out DSGrafik.DaySchedulesTable tabela, out string blad) {
        // Null unless the query succeeds and returns at least one row.
        tabela = null;
        FbDataReader rdrPlan;
        string nazwaPlanu = "zmiany dnia";
        // Selects by the day-row id, so at most one row is expected here.
        string txtSql = " SELECT * FROM ZMIANY_DNIA WHERE ID_ZMIAN_DNIA =" + idZmianDnia + ";";
        rdrPlan = null;
        bool ret;
        using (FbDataReader rdrMain = null) {
            ret = ExecuteReader(txtSql, nazwaPlanu, out rdrPlan, out blad);
            if (ret == true && rdrPlan != null && rdrPlan.HasRows == true) {
                tabela = new DSGrafik.DaySchedulesTable();
                try {
                    while (rdrPlan.Read() == true) {
                        DSGrafik.ZMIANY_DNIARow rowData = tabela.NewZMIANY_DNIARow();
                        // Column 0 is the id, column 1 the day number, and columns 2 to 25 are the
                        // 24 shift slots, so slot n is read from column n + 1. DBNull in any of
                        // them becomes -1, the same value InsertDayShifts searches for in an empty
                        // slot.
                        rowData.ID_ZMIAN_DNIA = rdrPlan[0] == DBNull.Value ? -1 : (Int64)rdrPlan[0];
                        rowData.NR_DNIA = rdrPlan[1] == DBNull.Value ? (short)-1 : (short)rdrPlan[1];
                        rowData.ID_ZMIANY_1 = rdrPlan[2] == DBNull.Value ? -1 : (Int64)rdrPlan[2];
                        rowData.ID_ZMIANY_2 = rdrPlan[3] == DBNull.Value ? -1 : (Int64)rdrPlan[3];
                        rowData.ID_ZMIANY_3 = rdrPlan[4] == DBNull.Value ? -1 : (Int64)rdrPlan[4];
                        rowData.ID_ZMIANY_4 = rdrPlan[5] == DBNull.Value ? -1 : (Int64)rdrPlan[5];
                        rowData.ID_ZMIANY_5 = rdrPlan[6] == DBNull.Value ? -1 : (Int64)rdrPlan[6];
                        rowData.ID_ZMIANY_6 = rdrPlan[7] == DBNull.Value ? -1 : (Int64)rdrPlan[7];
                        rowData.ID_ZMIANY_7 = rdrPlan[8] == DBNull.Value ? -1 : (Int64)rdrPlan[8];
                        rowData.ID_ZMIANY_8 = rdrPlan[9] == DBNull.Value ? -1 : (Int64)rdrPlan[9];
                        rowData.ID_ZMIANY_9 = rdrPlan[10] == DBNull.Value ? -1 : (Int64)rdrPlan[10];
                        rowData.ID_ZMIANY_10 = rdrPlan[11] == DBNull.Value ? -1 : (Int64)rdrPlan[11];
                        rowData.ID_ZMIANY_11 = rdrPlan[12] == DBNull.Value ? -1 : (Int64)rdrPlan[12];
                        rowData.ID_ZMIANY_12 = rdrPlan[13] == DBNull.Value ? -1 : (Int64)rdrPlan[13];
                        rowData.ID_ZMIANY_13 = rdrPlan[14] == DBNull.Value ? -1 : (Int64)rdrPlan[14];
                        rowData.ID_ZMIANY_14 = rdrPlan[15] == DBNull.Value ? -1 : (Int64)rdrPlan[15];
                        rowData.ID_ZMIANY_15 = rdrPlan[16] == DBNull.Value ? -1 : (Int64)rdrPlan[16];
                        rowData.ID_ZMIANY_16 = rdrPlan[17] == DBNull.Value ? -1 : (Int64)rdrPlan[17];
                        rowData.ID_ZMIANY_17 = rdrPlan[18] == DBNull.Value ? -1 : (Int64)rdrPlan[18];
                        rowData.ID_ZMIANY_18 = rdrPlan[19] == DBNull.Value ? -1 : (Int64)rdrPlan[19];
                        rowData.ID_ZMIANY_19 = rdrPlan[20] == DBNull.Value ? -1 : (Int64)rdrPlan[20];
                        rowData.ID_ZMIANY_20 = rdrPlan[21] == DBNull.Value ? -1 : (Int64)rdrPlan[21];
                        rowData.ID_ZMIANY_21 = rdrPlan[22] == DBNull.Value ? -1 : (Int64)rdrPlan[22];
                        rowData.ID_ZMIANY_22 = rdrPlan[23] == DBNull.Value ? -1 : (Int64)rdrPlan[23];
                        rowData.ID_ZMIANY_23 = rdrPlan[24] == DBNull.Value ? -1 : (Int64)rdrPlan[24];
                        rowData.ID_ZMIANY_24 = rdrPlan[25] == DBNull.Value ? -1 : (Int64)rdrPlan[25];
                        tabela.Rows.Add(rowData);
                    }
                } catch (System.Threading.ThreadAbortException e) { // gdy porzucony zostanie wątek w którym wykonywany jest kod
                    blad = FormatError(nazwaPlanu, e);
                    ret = false;
                } catch (FbException e) {
                    blad = FormatError(nazwaPlanu, e);
                    ret = false;
                } catch (Exception e) {
                    blad = FormatError(nazwaPlanu, e);
                    ret = false;
                } finally {
                    if (rdrPlan != null && rdrPlan.IsClosed == false) rdrPlan.Close();
                }
            }
        }
        return ret;
    }
    #endregion
    #region public static bool SaveDaySchedule(short nrDnia, long[] tabIdZmian, out string blad)
    /// <summary>
    /// zapisuje zmiany wskazanego dnia
    /// </summary>
    public static bool SaveDaySchedule(short nrDnia, long[] tabIdZmian, out string blad) {
        int ile = 0;
        // The statement head comes from resource strings, followed by nrDnia and then the 24 shift
        // ids as one value list.
        StringBuilder sql = new StringBuilder(1024);
        sql.AppendLine(StringResources.GetString(563528778));
        sql.Append(StringResources.GetString(563529074));
        sql.Append(nrDnia + ", ");
        // Handles the first 23 slots, each followed by ", ". A slot of zero or less is replaced by
        // a resource fragment. For example, tabIdZmian[0] = 12 appends "12, ".
        for (int i = 0 ; i < 23 ; ++i) {
            if (tabIdZmian[i] > 0) {
                sql.Append(tabIdZmian[i] + ", ");
            } else sql.Append(StringResources.GetString(563529069));
        }
        // Index 23 is the 24th slot. It is appended separately because its text closes the value
        // list and the statement, whether it holds an id or the replacement fragment.
        if (tabIdZmian[23] > 0) {
            sql.Append(tabIdZmian[23] + ");");
        } else sql.Append(StringResources.GetString(563481176));
        string txtSql = sql.ToString();
        // The row count in ile is not passed back, so only success and blad reach the caller.
        return ExecuteNonQuery(txtSql, StringResources.GetString(563529040), out ile, out blad);
    }
    #endregion
    # endregion
    #region ZMIANY MIESIĄCA

    #region public static bool InsertMonthShifts(long[] tabIdZmianDnia, out long idZmianMiesiaca, out string blad)
    /// <summary>
    /// znajduje i zwraca id zmian miesiąca dla podanych id zmian dnia
    /// </summary>
    public static bool InsertMonthShifts(long[] tabIdZmianDnia, out long idZmianMiesiaca, out string blad) {
        // -1 is returned when the query fails or no month row matches.
        idZmianMiesiaca = -1;
        FbDataReader rdrPlan;
        string nazwaPlanu = StringResources.GetString(563529036);
        StringBuilder sql = new StringBuilder(2048);
        // Three resource lines form the head of the query. Day 1 is then added on its own because
        // its condition uses different fragments from the other days.
        sql.AppendLine(StringResources.GetString(563528994));
        sql.AppendLine(StringResources.GetString(563528961));
        sql.AppendLine(StringResources.GetString(563529444));
        // Day 1 gets its id appended to a resource fragment, or an alternative fragment when the
        // id is zero or less.
        if (tabIdZmianDnia[0] > 0) {
            sql.AppendLine(StringResources.GetString(563529431) + tabIdZmianDnia[0]);
        } else sql.AppendLine(StringResources.GetString(563529419));
        StringBuilder kolumna = new StringBuilder(32);
        // i runs from 1 to 30, covering days 2 to 31 through the column suffix i + 1, so
        // tabIdZmianDnia needs 31 entries.
        for (int i = 1 ; i < 31 ; ++i) {
            kolumna.Remove(0, kolumna.Length);
            kolumna.Append(StringResources.GetString(563529385));
            kolumna.Append((i + 1).ToString());
            // Ids of zero or less become -1, as for day rows. For example, tabIdZmianDnia[4] = 9
            // gives suffix 5 with " = 9".
            if (tabIdZmianDnia[i] > 0) {
                kolumna.Append(" = ");
                kolumna.Append(tabIdZmianDnia[i].ToString());
            } else kolumna.Append(" = -1");
            sql.AppendLine(kolumna.ToString());
        }
        sql.Append(';');
        string txtSql = sql.ToString();
        rdrPlan = null;
        bool ret;
        using (FbDataReader rdrMain = null) {
            ret = ExecuteReader(txtSql, nazwaPlanu, out rdrPlan, out blad);
            if (ret == true && rdrPlan != null && rdrPlan.HasRows == true) {
                try {
                    while (rdrPlan.Read() == true) {
                        // With several matches, the id from the last row read is returned.
                        idZmianMiesiaca = (long)rdrPlan[0];
                    }
                } catch (System.Threading.ThreadAbortException e) { // gdy porzucony zostanie wątek w którym wykonywany jest kod
                    blad = FormatError(nazwaPlanu, e);
                    ret = false;
                } catch (FbException e) {
                    blad = FormatError(nazwaPlanu, e);
                    ret = false;
                } catch (Exception e) {
                    blad = FormatError(nazwaPlanu, e);
                    ret = false;
                } finally {
                    if (rdrPlan != null && rdrPlan.IsClosed == false) rdrPlan.Close();
                }
            }
        }
        return ret;
    }
    #endregion
    # region public static bool LoadMonthSchedules(long idZmianMiesiaca, out DSGrafik.MonthSchedulesTable tabela, out string blad)
    /// <summary>
    /// wyszukuje zmiany miesiąca o wskazanym id
    /// </summary>
    public static bool LoadMonthSchedules(long idZmianMiesiaca, out DSGrafik.MonthSchedulesTable tabela, out string blad) {
        // Null unless the query succeeds and returns at least one row.
        tabela = null;
        FbDataReader rdrPlan;
        string nazwaPlanu = "zmiany dnia";
        string txtSql = " SELECT * FROM ZMIANY_MIESIACA WHERE ID_ZMIAN_MIESIACA =" + idZmianMiesiaca + ";";
        rdrPlan = null;
        bool ret;
        using (FbDataReader rdrMain = null) {
            ret = ExecuteReader(txtSql, nazwaPlanu, out rdrPlan, out blad);
            if (ret == true && rdrPlan != null && rdrPlan.HasRows == true) {
                tabela = new DSGrafik.MonthSchedulesTable();
                try {
                    while (rdrPlan.Read() == true) {
                        DSGrafik.ZMIANY_MIESIACARow rowData = tabela.NewZMIANY_MIESIACARow();
                        // Column 0 is the month-row id, and columns 1 to 31 are the day-row ids
                        // for days 1 to 31. DBNull becomes -1 throughout.
                        rowData.ID_ZMIAN_MIESIACA = rdrPlan[0] == DBNull.Value ? -1 : (Int64)rdrPlan[0];
                        rowData.ID_ZMIANY_DNIA_1 = rdrPlan[1] == DBNull.Value ? -1 : (Int64)rdrPlan[1];
                        rowData.ID_ZMIANY_DNIA_2 = rdrPlan[2] == DBNull.Value ? -1 : (Int64)rdrPlan[2];
                        rowData.ID_ZMIANY_DNIA_3 = rdrPlan[3] == DBNull.Value ? -1 : (Int64)rdrPlan[3];
                        rowData.ID_ZMIANY_DNIA_4 = rdrPlan[4] == DBNull.Value ? -1 : (Int64)rdrPlan[4];
                        rowData.ID_ZMIANY_DNIA_5 = rdrPlan[5] == DBNull.Value ? -1 : (Int64)rdrPlan[5];
                        rowData.ID_ZMIANY_DNIA_6 = rdrPlan[6] == DBNull.Value ? -1 : (Int64)rdrPlan[6];
                        rowData.ID_ZMIANY_DNIA_7 = rdrPlan[7] == DBNull.Value ? -1 : (Int64)rdrPlan[7];
                        rowData.ID_ZMIANY_DNIA_8 = rdrPlan[8] == DBNull.Value ? -1 : (Int64)rdrPlan[8];
                        rowData.ID_ZMIANY_DNIA_9 = rdrPlan[9] == DBNull.Value ? -1 : (Int64)rdrPlan[9];
                        rowData.ID_ZMIANY_DNIA_10 = rdrPlan[10] == DBNull.Value ? -1 : (Int64)rdrPlan[10];
                        rowData.ID_ZMIANY_DNIA_11 = rdrPlan[11] == DBNull.Value ? -1 : (Int64)rdrPlan[11];
                        rowData.ID_ZMIANY_DNIA_12 = rdrPlan[12] == DBNull.Value ? -1 : (Int64)rdrPlan[12];
                        rowData.ID_ZMIANY_DNIA_13 = rdrPlan[13] == DBNull.Value ? -1 : (Int64)rdrPlan[13];
                        rowData.ID_ZMIANY_DNIA_14 = rdrPlan[14] == DBNull.Value ? -1 : (Int64)rdrPlan[14];
                        rowData.ID_ZMIANY_DNIA_15 = rdrPlan[15] == DBNull.Value ? -1 : (Int64)rdrPlan[15];
                        rowData.ID_ZMIANY_DNIA_16 = rdrPlan[16] == DBNull.Value ? -1 : (Int64)rdrPlan[16];
                        rowData.ID_ZMIANY_DNIA_17 = rdrPlan[17] == DBNull.Value ? -1 : (Int64)rdrPlan[17];
                        rowData.ID_ZMIANY_DNIA_18 = rdrPlan[18] == DBNull.Value ? -1 : (Int64)rdrPlan[18];
                        rowData.ID_ZMIANY_DNIA_19 = rdrPlan[19] == DBNull.Value ? -1 : (Int64)rdrPlan[19];
                        rowData.ID_ZMIANY_DNIA_20 = rdrPlan[20] == DBNull.Value ? -1 : (Int64)rdrPlan[20];
                        rowData.ID_ZMIANY_DNIA_21 = rdrPlan[21] == DBNull.Value ? -1 : (Int64)rdrPlan[21];
                        rowData.ID_ZMIANY_DNIA_22 = rdrPlan[22] == DBNull.Value ? -1 : (Int64)rdrPlan[22];
                        rowData.ID_ZMIANY_DNIA_23 = rdrPlan[23] == DBNull.Value ? -1 : (Int64)rdrPlan[23];
                        rowData.ID_ZMIANY_DNIA_24 = rdrPlan[24] == DBNull.Value ? -1 : (Int64)rdrPlan[24];
                        rowData.ID_ZMIANY_DNIA_25 = rdrPlan[25] == DBNull.Value ? -1 : (Int64)rdrPlan[25];
                        rowData.ID_ZMIANY_DNIA_26 = rdrPlan[26] == DBNull.Value ? -1 : (Int64)rdrPlan[26];
                        rowData.ID_ZMIANY_DNIA_27 = rdrPlan[27] == DBNull.Value ? -1 : (Int64)rdrPlan[27];
                        rowData.ID_ZMIANY_DNIA_28 = rdrPlan[28] == DBNull.Value ? -1 : (Int64)rdrPlan[28];
                        rowData.ID_ZMIANY_DNIA_29 = rdrPlan[29] == DBNull.Value ? -1 : (Int64)rdrPlan[29];
                        rowData.ID_ZMIANY_DNIA_30 = rdrPlan[30] == DBNull.Value ? -1 : (Int64)rdrPlan[30];
                        rowData.ID_ZMIANY_DNIA_31 = rdrPlan[31] == DBNull.Value ? -1 : (Int64)rdrPlan[31];
                        tabela.Rows.Add(rowData);
                    }
                } catch (System.Threading.ThreadAbortException e) { // gdy porzucony zostanie wątek w którym wykonywany jest kod
                    blad = FormatError(nazwaPlanu, e);
                    ret = false;
                } catch (FbException e) {
                    blad = FormatError(nazwaPlanu, e);
                    ret = false;
                } catch (Exception e) {
                    blad = FormatError(nazwaPlanu, e);
                    ret = false;
                } finally {
                    if (rdrPlan != null && rdrPlan.IsClosed == false) rdrPlan.Close();
                }
            }
        }
        return ret;
    }
    #endregion
    #region public static bool ExecuteMonthShiftCommand(long[] tabIdZmianDnia, out string blad)
    /// <summary>
    /// wykonuje polecenie dla zmian miesiąca złożonych z podanych id zmian dnia
    /// </summary>
    public static bool ExecuteMonthShiftCommand(long[] tabIdZmianDnia, out string blad) {
        int ile = 0;
        StringBuilder sql = new StringBuilder(1024);
        // The statement head comes from two resource lines, and the 31 day-row ids follow as the
        // value list.
        sql.AppendLine(StringResources.GetString(563529589));
        sql.AppendLine(StringResources.GetString(563529074));
        // Writes days 1 to 30, each followed by ", ". A day of zero or less is replaced by a
        // resource fragment, so tabIdZmianDnia must hold at least 31 entries.
        for (int i = 0 ; i < 30 ; ++i) {
            if (tabIdZmianDnia[i] > 0) {
                sql.Append(tabIdZmianDnia[i] + ", ");
            } else sql.Append(StringResources.GetString(563529069));
        }
        // Index 30 is day 31. Its text closes the list and the statement, so it is handled apart
        // from the loop.
        if (tabIdZmianDnia[30] > 0) {
            sql.Append(tabIdZmianDnia[30] + StringResources.GetString(563527834));
        } else sql.Append(StringResources.GetString(563481176));
        string txtSql = sql.ToString();
        return ExecuteNonQuery(txtSql, StringResources.GetString(563527808), out ile, out blad);
    }
    #endregion
    #endregion
    #region PLAN

    #region METODY POMOCNICZE
    #region private static bool LoadScheduleGroups(long idPrac, out DSGrafik.ScheduleRowsTable tabela, out List<SlotGroup> grupy, out string blad)
    /// <summary>
    /// wyszukuje plany dla pracownik o wskazanym id
    /// </summary>
    private static bool LoadScheduleGroups(long idPrac, out DSGrafik.ScheduleRowsTable tabela, out List<SlotGroup> grupy, out string blad) {
        // grupy stays null when loading fails or when there are no rows. The second case still
        // returns true.
        grupy = null;
        // LoadWorkTemplateData fills tabela for the given id, and its failure is passed straight
        // up with blad.
        if (LoadWorkTemplateData(idPrac, out tabela, out blad) == false) return false;
        if (tabela == null || tabela.Rows.Count == 0) return true; // nie ma żadnego planu dla danego pracownika
        // Start marker: each time NR_DNIA differs from the current value, the shifts collected so
        // far are closed into a group and a new day begins.
        short nrDnia = -1;
        List<TimeSlot> zmiany = new List<TimeSlot>(24);
        grupy = new List<SlotGroup>(31);
        // Only consecutive rows with the same NR_DNIA are merged, so rows must arrive ordered by
        // day. For example, days 1, 1, 2 give two groups: day 1 with two shifts and day 2 with
        // one. A day that reappears later would form a separate group.
        for (int i = 0 ; i < tabela.Rows.Count ; ++i) {
            TimeSlot zmiana = new TimeSlot(tabela[i].NR_ZMIANY, tabela[i].POCZ_PRACY, tabela[i].CZAS_PRACY, tabela[i].ILE_PRAC);
            if (tabela[i].NR_DNIA != nrDnia) {
                if (zmiany.Count > 0) {
                    SlotGroup grupa = new SlotGroup(nrDnia, zmiany);
                    // The group is cloned before zmiany is cleared and refilled for the next day.
                    grupy.Add((SlotGroup)grupa.Clone());
                    zmiany.Clear();
                }
                nrDnia = tabela[i].NR_DNIA;
            }
            zmiany.Add(zmiana);
        }
        // The final day never meets a changing NR_DNIA inside the loop, so its shifts are grouped
        // here. No clone is taken because zmiany is not reused afterwards.
        if (zmiany.Count > 0) {
            SlotGroup ostatnia = new SlotGroup(nrDnia, zmiany);
            grupy.Add(ostatnia);
        }
        return true;
    }
    #endregion
    #endregion // METODY POMOCNICZE
    #region public static bool LoadScheduleByCode(string kod, short rok, short miesiac, out CalendarData plan, out string blad)
    /// <summary>
    /// wyszukuje określony plan pracy pracownika
    /// </summary>
    public static bool LoadScheduleByCode(string kod, short rok, short miesiac, out CalendarData plan, out string blad) {
        // plan stays null on failure and when no rows are found, so true with null means "no
        // plan".
        plan = null;
        long idPlanu;
        // FindScheduleId resolves the code, year and month to a plan id. If it fails, its blad is
        // returned together with false.
        if (FindScheduleId(kod, rok, miesiac, out idPlanu, out blad) == false) return false;
        DSGrafik.ScheduleRowsTable tabela;
        List<SlotGroup> grupy;
        if (LoadScheduleGroups(idPlanu, out tabela, out grupy, out blad) == true) {
            if (tabela == null || tabela.Rows.Count == 0) return true;
            // The name, type and description are taken from the first row only.
            string nazwa = tabela[0].NAZWA;
            // ParseScheduleType converts the TYP text into a ScheduleType value.
            ScheduleType typ = ParseScheduleType(tabela[0].TYP);
            string opis = tabela[0].OPIS;
            plan = new CalendarData(kod, rok, miesiac, idPlanu, nazwa, typ, opis, grupy);
            return true;
        } else return false;
    }
    #endregion
    #region public static bool LoadSchedule(long idPrac, out Roster2 plan, out string blad)
    /// <summary>
    /// wyszukuje określony plan pracy pracownika
    /// </summary>
    public static bool LoadSchedule(long idPrac, out Roster2 plan, out string blad) {
        // Null on failure and when no rows are found. The result is then keyed by idPrac rather
        // than by a code, year and month.
        plan = null;
        DSGrafik.ScheduleRowsTable tabela;
        List<SlotGroup> grupy;
        if (LoadScheduleGroups(idPrac, out tabela, out grupy, out blad) == true) {
            if (tabela == null || tabela.Rows.Count == 0) return true;
            string nazwa = tabela[0].NAZWA;
            ScheduleType typ = ParseScheduleType(tabela[0].TYP);
            string opis = tabela[0].OPIS;
            plan = new Roster2(idPrac, nazwa, typ, opis, grupy);
            return true;
        } else return false;
    }
    #endregion
    #region public static bool LoadScheduleById(string kod, short rok, short miesiac, long idPlanu, out CalendarData plan, out string blad)
    /// <summary>
    /// wyszukuje określony plan (na podstawie id) 
    /// </summary>
    public static bool LoadScheduleById(string kod, short rok, short miesiac, long idPlanu, out CalendarData plan, out string blad) {
        // Works like LoadScheduleByCode, but without the FindScheduleId step. The caller supplies
        // idPlanu, and kod, rok and miesiac are only copied into the result.
        plan = null;
        DSGrafik.ScheduleRowsTable tabela;
        List<SlotGroup> grupy;
        if (LoadScheduleGroups(idPlanu, out tabela, out grupy, out blad) == true) {
            if (tabela == null || tabela.Rows.Count == 0) return true;
            string nazwa = tabela[0].NAZWA;
            ScheduleType typ = ParseScheduleType(tabela[0].TYP);
            string opis = tabela[0].OPIS;
            plan = new CalendarData(kod, rok, miesiac, idPlanu, nazwa, typ, opis, grupy);
            return true;
        } else return false;
    }
    #endregion
    #endregion // PLAN
    #region SZABLON

    #region public static bool LoadWorkTemplates(long idZmianMiesiaca, out DSGrafik.WorkPatternTable tabela, out string blad)
    /// <summary>
    /// wyszukuje szablony pracy dla wskazanych zmian miesiąca
    /// </summary>
    public static bool LoadWorkTemplates(long idZmianMiesiaca, out DSGrafik.WorkPatternTable tabela, out string blad) {
        // Null unless the query succeeds and returns rows. Several templates may refer to the same
        // month row, so more than one row can be returned.
        tabela = null;
        FbDataReader rdrPlan;
        string nazwaPlanu = "szablon pracy";
        string txtSql = "SELECT * FROM SZABLON_PRACY WHERE ID_ZMIANY_MIESIACA = " + idZmianMiesiaca + ";";
        rdrPlan = null;
        bool ret;
        using (FbDataReader rdrMain = null) {
            ret = ExecuteReader(txtSql, nazwaPlanu, out rdrPlan, out blad);
            if (ret == true && rdrPlan != null && rdrPlan.HasRows == true) {
                tabela = new DSGrafik.WorkPatternTable();
                try {
                    while (rdrPlan.Read() == true) {
                        DSGrafik.SZABLON_PRACYRow rowData = tabela.NewSZABLON_PRACYRow();
                        // Columns are read by position. Ids that are DBNull become -1 and text
                        // values that are DBNull become null. Text is trimmed so that trailing
                        // padding from fixed-width columns does not reach the table.
                        rowData.ID_SZABLONU = rdrPlan[0] == DBNull.Value ? -1 : (long)rdrPlan[0];
                        rowData.NAZWA = rdrPlan[1] == DBNull.Value ? null : ((string)rdrPlan[1]).Trim();
                        rowData.TYP = rdrPlan[2] == DBNull.Value ? null : ((string)rdrPlan[2]).Trim();
                        rowData.ID_ZMIANY_MIESIACA = rdrPlan[3] == DBNull.Value ? -1 : (long)rdrPlan[3];
                        rowData.OPIS = rdrPlan[4] == DBNull.Value ? null : ((string)rdrPlan[4]).Trim();
                        tabela.Rows.Add(rowData);
                    }
                } catch (System.Threading.ThreadAbortException e) { // gdy porzucony zostanie wątek w którym wykonywany jest kod
                    blad = FormatError(nazwaPlanu, e);
                    ret = false;
                } catch (FbException e) {
                    blad = FormatError(nazwaPlanu, e);
                    ret = false;
                } catch (Exception e) {
                    blad = FormatError(nazwaPlanu, e);
                    ret = false;
                } finally {
                    if (rdrPlan != null && rdrPlan.IsClosed == false) rdrPlan.Close();
                }
            }
        }
        return ret;
    }
    #endregion
    #endregion // SZABLON
}
