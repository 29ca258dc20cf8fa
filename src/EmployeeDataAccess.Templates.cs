/*
 * Reads and writes work-template and schedule records in a Firebird database using SQL text built
 * from resource-string fragments, quote-escaped text and numbers. Each read method passes its SQL
 * to ExecuteReader. It then fills a typed table or an out id from the rows, and any exception
 * while reading becomes a FormatError message with a false result. SaveRoster drives the other
 * calls in a fixed order: shifts for each day, then the day's shift set, then the month set, and
 * last the schedule record. At each level a lookup that gives an id below 1 is followed by a
 * create call and a second lookup.
 */
using System;
using FirebirdSql.Data.FirebirdClient;

internal sealed partial class EmployeeDataAccess
{
    /// <summary>
    /// Doubles each single quote so the text can sit inside a quoted SQL literal, e.g. O'Brien
    /// becomes O''Brien. Null stays null, and string concatenation then adds nothing in its place.
    /// </summary>
    private static string EscapeLiteral(string value)
    {
        return value == null ? null : value.Replace("'", "''");
    }

    /// <summary>
    /// Runs a fixed query and copies column 0 as the id and column 1, trimmed, as the name into a
    /// new table. When ExecuteReader fails or the query returns no rows, templates stays null. A
    /// true result with null templates therefore means no matching rows.
    /// </summary>
    public static bool LoadWorkTemplateNames(out global::Grafik.DSGrafik.WorkTemplateTable templates, out string error)
    {
        templates = null;

        global::Grafik.DSGrafik.NAZWA_SZABLONU_PRACYRow row;

        string context = StringResources.GetString(563528114);

        FbDataReader reader = null;

        string sql = StringResources.GetString(563528085);

        reader = null;

        bool result;

        using (FbDataReader unused = null)
        {
            // ExecuteReader supplies both the reader and the error text. The reader is used only
            // when this returns true.
            result = ExecuteReader(sql, context, out reader, out error);

            if (result && reader.HasRows)
            {
                templates = new global::Grafik.DSGrafik.WorkTemplateTable();

                try
                {
                    while (reader.Read())
                    {
                        row = templates.NewNAZWA_SZABLONU_PRACYRow();

                        // The id is unboxed straight to long, so a DBNull id or a non-long value
                        // throws here. The general catch below reports it and returns false.
                        row.ID_SZABLONU = (long)reader[0];
                        // A null name stays null; any other name loses surrounding whitespace,
                        // e.g. "Night   " becomes "Night".
                        row.NAZWA = reader[1] == DBNull.Value ? null : ((string)reader[1]).Trim();

                        templates.Rows.Add(row);
                    }
                }
                catch (System.Threading.ThreadAbortException tabex)
                {
                    // On any failure the method returns false with a formatted message, but
                    // templates keeps the rows added before the failure.
                    error = FormatError(context, tabex);

                    result = false;
                }
                catch (FbException fbex)
                {
                    error = FormatError(context, fbex);

                    result = false;
                }
                catch (Exception ex)
                {
                    error = FormatError(context, ex);

                    result = false;
                }
                finally
                {
                    // Runs whether reading finished or threw, so the reader is closed on both
                    // paths once rows were present.
                    if (reader != null && !reader.IsClosed)
                    {
                        reader.Close();
                    }
                }
            }
        }

        return result;
    }

    /// <summary>
    /// Works like LoadWorkTemplateNames, with the same two-column mapping, except the SQL puts the
    /// escaped filter between two fixed fragments. A null filter adds nothing between them.
    /// </summary>
    public static bool FindWorkTemplateNames(string filter, out global::Grafik.DSGrafik.WorkTemplateTable templates, out string error)
    {
        templates = null;

        global::Grafik.DSGrafik.NAZWA_SZABLONU_PRACYRow row;

        string context = StringResources.GetString(563528114);

        FbDataReader reader = null;

        // Quotes in the filter are doubled before it is inserted, so a filter like a'b reaches the
        // SQL as a''b.
        string sql = StringResources.GetString(563527961) + EscapeLiteral(filter) + StringResources.GetString(563528334);

        reader = null;

        bool result;

        using (FbDataReader unused = null)
        {
            result = ExecuteReader(sql, context, out reader, out error);

            if (result && reader.HasRows)
            {
                templates = new global::Grafik.DSGrafik.WorkTemplateTable();

                try
                {
                    while (reader.Read())
                    {
                        row = templates.NewNAZWA_SZABLONU_PRACYRow();

                        row.ID_SZABLONU = (long)reader[0];
                        row.NAZWA = reader[1] == DBNull.Value ? null : ((string)reader[1]).Trim();

                        templates.Rows.Add(row);
                    }
                }
                catch (System.Threading.ThreadAbortException tabex)
                {
                    error = FormatError(context, tabex);

                    result = false;
                }
                catch (FbException fbex)
                {
                    error = FormatError(context, fbex);

                    result = false;
                }
                catch (Exception ex)
                {
                    error = FormatError(context, ex);

                    result = false;
                }
                finally
                {
                    if (reader != null && !reader.IsClosed)
                    {
                        reader.Close();
                    }
                }
            }
        }

        return result;
    }

    /// <summary>
    /// Loads the ten detail columns of one template into a new table. Unlike the name loaders,
    /// every column has a default for DBNull: 0 for numbers, null for text, and a zero TimeSpan for
    /// the start time. rows stays null when the query fails or finds nothing.
    /// </summary>
    public static bool LoadWorkTemplateData(long templateId, out global::Grafik.DSGrafik.ScheduleRowsTable rows, out string error)
    {
        rows = null;

        global::Grafik.DSGrafik.DANE_SZABLONU_PRACYRow row;

        string context = StringResources.GetString(563528292);

        FbDataReader reader = null;

        System.Text.StringBuilder builder = new System.Text.StringBuilder(256);

        builder.Append(StringResources.GetString(563528281));
        // The id is appended as decimal digits, e.g. 42 becomes "42", so it needs no escaping.
        builder.Append(templateId);
        builder.Append(StringResources.GetString(563528550));

        string sql = builder.ToString();

        reader = null;

        bool result;

        using (FbDataReader unused = null)
        {
            result = ExecuteReader(sql, context, out reader, out error);

            if (result && reader.HasRows)
            {
                rows = new global::Grafik.DSGrafik.ScheduleRowsTable();

                try
                {
                    while (reader.Read())
                    {
                        row = rows.NewDANE_SZABLONU_PRACYRow();

                        row.ID_SZABLONU = reader[0] == DBNull.Value ? 0 : (long)reader[0];
                        row.NAZWA = reader[1] == DBNull.Value ? null : ((string)reader[1]).Trim();

                        row.ID_ZMIANY_MIESIACA = reader[2] == DBNull.Value ? 0 : (long)reader[2];
                        row.TYP = reader[3] == DBNull.Value ? null : ((string)reader[3]).Trim();
                        row.OPIS = reader[4] == DBNull.Value ? null : ((string)reader[4]).Trim();
                        // Unboxing needs the exact boxed type: these columns must come back as
                        // short, column 8 as int and column 7 as TimeSpan. Any other type throws
                        // InvalidCastException, which the general catch turns into a false result.
                        row.NR_DNIA = reader[5] == DBNull.Value ? (short)0 : (short)reader[5];
                        row.NR_ZMIANY = reader[6] == DBNull.Value ? (short)0 : (short)reader[6];
                        row.POCZ_PRACY = reader[7] == DBNull.Value ? new TimeSpan(0) : (TimeSpan)(reader[7]);

                        row.CZAS_PRACY = reader[8] == DBNull.Value ? 0 : (int)reader[8];
                        row.ILE_PRAC = reader[9] == DBNull.Value ? (short)0 : (short)reader[9];

                        rows.Rows.Add(row);
                    }
                }
                catch (System.Threading.ThreadAbortException tabex)
                {
                    error = FormatError(context, tabex);

                    result = false;
                }
                catch (FbException fbex)
                {
                    error = FormatError(context, fbex);

                    result = false;
                }
                catch (Exception ex)
                {
                    error = FormatError(context, ex);

                    result = false;
                }
                finally
                {
                    if (reader != null && !reader.IsClosed)
                    {
                        reader.Close();
                    }
                }
            }
        }

        return result;
    }

    /// <summary>
    /// Looks up one schedule id by table name, type label and month shift id. id starts at -1 and
    /// takes column 0 of each row read, so no match leaves -1 and several matches leave the last
    /// one. SaveRoster relies on the -1 to decide whether to insert.
    /// </summary>
    public static bool GetScheduleId(string nameofTable, ScheduleType type, long monthShiftId, out long id, out string error)
    {
        id = -1;

        // The enum's integer value indexes DayTypeLabels. A value beyond the array throws
        // IndexOutOfRangeException here, before any SQL runs and outside the try block.
        string sz = Roster2.DayTypeLabels[(int)type];

        System.Text.StringBuilder sb = new System.Text.StringBuilder(512);

        sb.AppendLine(StringResources.GetString(563531163));
        sb.AppendLine(StringResources.GetString(563531120));
        sb.AppendLine(StringResources.GetString(563531093) + EscapeLiteral(nameofTable) + StringResources.GetString(563531085));
        sb.AppendLine(StringResources.GetString(563531057) + sz + StringResources.GetString(563531085));
        sb.AppendLine(StringResources.GetString(563531041) + monthShiftId + StringResources.GetString(563563727));

        string sql = sb.ToString();

        FbDataReader rdr = null;

        bool result;

        using (FbDataReader unused = null)
        {
            // The same resource string serves as the context for ExecuteReader and for every
            // FormatError call below.
            result = ExecuteReader(sql, StringResources.GetString(563531172), out rdr, out error);

            if (result && rdr != null && rdr.HasRows)
            {
                try
                {
                    while (rdr.Read())
                    {
                        id = (long)rdr[0];
                    }
                }
                catch (System.Threading.ThreadAbortException tabex)
                {
                    error = FormatError(StringResources.GetString(563531172), tabex);

                    result = false;
                }
                catch (FbException fbex)
                {
                    error = FormatError(StringResources.GetString(563531172), fbex);

                    result = false;
                }
                catch (Exception ex)
                {
                    error = FormatError(StringResources.GetString(563531172), ex);

                    result = false;
                }
                finally
                {
                    if (rdr != null && !rdr.IsClosed)
                    {
                        rdr.Close();
                    }
                }
            }
        }

        return result;
    }

    /// <summary>
    /// Assembles the insert text line by line from the escaped name, the type label, the month
    /// shift id and the escaped note. It returns only ExecuteNonQuery's success flag; the
    /// affected-row count is not passed on.
    /// </summary>
    public static bool InsertSchedule(string nameofTable, ScheduleType type, long monthShiftId, string note, out string error)
    {
        int affected = 0;

        System.Text.StringBuilder sb = new System.Text.StringBuilder(1024 * 4 + 512);

        string sz = Roster2.DayTypeLabels[(int)type];

        sb.AppendLine(StringResources.GetString(563531011));
        sb.AppendLine(StringResources.GetString(563529074));
        sb.AppendLine(StringResources.GetString(563492002) + EscapeLiteral(nameofTable) + StringResources.GetString(563490269));
        sb.AppendLine(StringResources.GetString(563492002) + sz + StringResources.GetString(563490269));
        sb.AppendLine(monthShiftId + StringResources.GetString(563590875));
        sb.AppendLine(StringResources.GetString(563492002) + EscapeLiteral(note) + StringResources.GetString(563481163));

        string sql = sb.ToString();

        return ExecuteNonQuery(sql, StringResources.GetString(563531455), out affected, out error);
    }

    /// <summary>
    /// Finds the id of an entry matching a name and two numbers. As in GetScheduleId, id is -1 when
    /// no row matches and the last row read when several match.
    /// </summary>
    public static bool FindEntryId(string name, short firstNumber, short secondNumber, out long id, out string error)
    {
        id = -1;

        string sz = StringResources.GetString(563531433);
        System.Text.StringBuilder sb = new System.Text.StringBuilder(128);

        sb.Append(StringResources.GetString(563531401));
        sb.Append(EscapeLiteral(name));
        sb.Append(StringResources.GetString(563488850));
        sb.Append(firstNumber.ToString());
        sb.Append(StringResources.GetString(563488845));
        sb.Append(secondNumber.ToString());
        sb.Append(';');

        string sql = sb.ToString();

        FbDataReader dr = null;

        bool result;

        using (FbDataReader unused = null)
        {
            // sz is only the context text for errors; the SQL itself is in sql.
            result = ExecuteReader(sql, sz, out dr, out error);

            if (result && dr != null && dr.HasRows)
            {
                try
                {
                    while (dr.Read())
                    {
                        id = (long)dr[0];
                    }
                }
                catch (System.Threading.ThreadAbortException tabex)
                {
                    error = FormatError(sz, tabex);

                    result = false;
                }
                catch (FbException fbex)
                {
                    error = FormatError(sz, fbex);

                    result = false;
                }
                catch (Exception ex)
                {
                    error = FormatError(sz, ex);

                    result = false;
                }
                finally
                {
                    if (dr != null && !dr.IsClosed)
                    {
                        dr.Close();
                    }
                }
            }
        }

        return result;
    }

    /// <summary>
    /// Writes one entry with the caller's id, the escaped name and two numbers. It returns
    /// ExecuteNonQuery's success flag, and error carries its message.
    /// </summary>
    public static bool InsertEntry(long id, string name, short firstNumber, short secondNumber, out string error)
    {
        int affected = 0;

        System.Text.StringBuilder sb = new System.Text.StringBuilder(512);

        sb.AppendLine(StringResources.GetString(563531775));
        sb.AppendLine(StringResources.GetString(563531719) + id);
        sb.AppendLine(StringResources.GetString(563531686) + EscapeLiteral(name) + StringResources.GetString(563531673) + firstNumber + StringResources.GetString(563531636) + secondNumber + StringResources.GetString(563563727));

        string sql = sb.ToString();

        return ExecuteNonQuery(sql, StringResources.GetString(563531628), out affected, out error);
    }

    /// <summary>
    /// Saves a roster from the bottom up. The first failing call returns false with its error, and
    /// scheduleId then stays 0. Rows written before that failure are left in place.
    /// </summary>
    public static bool SaveRoster(Roster2 roster, out long scheduleId, out string error)
    {
        error = null;
        scheduleId = 0;

        // Each entry is a day group with a Key and Items. Null groups are skipped, so their day
        // keeps id 0 in the month array.
        var dnyTygodnia = roster.Entries.ToArray();
        int numDni = dnyTygodnia.Length;

        // One slot per day of the month. group.Key selects the slot as Key - 1, so a key above 31
        // throws IndexOutOfRangeException.
        var idSzablonuZmianyMies = new long[31];
        for (int i = 0; i < numDni; i++)
        {
            var group = dnyTygodnia[i];
            if (group == null)
            {
                continue;
            }

            var dni = group.Items.ToArray();
            int numDays = dni.Length;
            // One slot per shift code, indexed by Code - 1: code 1 goes to slot 0 and code 24 to
            // slot 23. Null slots leave 0, and a code of 0 or above 24 throws.
            var idSzZmianyDnia = new long[24];
            for (int j = 0; j < numDays; j++)
            {
                var slot = dni[j];
                if (slot == null)
                {
                    continue;
                }

                bool czyZmienił = false;

                // ShiftExists sets czyZmienił. Only when it stays false is ExecuteShiftCommand
                // called, so GetShiftId runs after any needed create.
                if (!ShiftExists(slot.Code, slot.Duration, slot.Count, slot.Level, out czyZmienił, out error))
                {
                    return false;
                }

                if (!czyZmienił)
                {
                    if (!ExecuteShiftCommand(slot.Code, slot.Duration, slot.Count, slot.Level, out error))
                    {
                        return false;
                    }
                }

                long ixs = 0;

                if (!GetShiftId(slot.Code, slot.Duration, slot.Count, slot.Level, out ixs, out error))
                {
                    return false;
                }

                // Records this shift's id under its code, for the day-level lookup below.
                idSzZmianyDnia[slot.Code - 1] = ixs;
            }

            long ix = 0;

            // The first call gives ix below 1 when no stored day set matches this array of 24 ids.
            // SaveDaySchedule is then called and the lookup repeated, and whatever the second call
            // gives is stored.
            if (!InsertDayShifts(group.Key, idSzZmianyDnia, out ix, out error))
            {
                return false;
            }

            if (ix < 1)
            {
                if (!SaveDaySchedule(group.Key, idSzZmianyDnia, out error))
                {
                    return false;
                }

                if (!InsertDayShifts(group.Key, idSzZmianyDnia, out ix, out error))
                {
                    return false;
                }
            }

            // Maps the day key to an array index: key 5 goes to index 4. Key 0 also goes to index
            // 0, the same slot as key 1.
            if (group.Key > 0)
            {
                idSzablonuZmianyMies[group.Key - 1] = ix;
            }
            else
            {
                idSzablonuZmianyMies[group.Key] = ix;
            }
        }

        long id = 0;

        // Same lookup, create and lookup again pattern as for days, but over the 31 day-set ids.
        if (!InsertMonthShifts(idSzablonuZmianyMies, out id, out error))
        {
            return false;
        }

        if (id < 1)
        {
            if (!ExecuteMonthShiftCommand(idSzablonuZmianyMies, out error))
            {
                return false;
            }

            if (!InsertMonthShifts(idSzablonuZmianyMies, out id, out error))
            {
                return false;
            }
        }

        // The schedule is matched by title, type and month id. A missing record gives -1, which
        // triggers the insert below with the note.
        if (!GetScheduleId(roster.GetTitle(), roster.Schedule, id, out scheduleId, out error))
        {
            return false;
        }

        if (scheduleId < 1)
        {
            if (!InsertSchedule(roster.GetTitle(), roster.Schedule, id, roster.GetNote(), out error))
            {
                return false;
            }

            // The method returns true once these calls succeed. scheduleId is whatever this second
            // lookup gives.
            if (!GetScheduleId(roster.GetTitle(), roster.Schedule, id, out scheduleId, out error))
            {
                return false;
            }
        }

        return true;
    }
}
