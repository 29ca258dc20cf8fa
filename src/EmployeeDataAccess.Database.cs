/*
 * Runs the class's Firebird database work. One routine, in a single transaction, walks from a
 * month record down to its day records and then to their shift records. A set of single-statement
 * helpers each run a count, a write or a check and report success as a bool with an out error
 * message. The last two methods create and remove the database file itself. Every SQL text is
 * built from StringResources.GetString pieces, with numeric ids appended as numbers and text
 * values passed through single-quote doubling.
 */
using System;
using System.Data;
using System.Text;
using System.Threading;
using FirebirdSql.Data.FirebirdClient;
using Grafik;

internal sealed partial class EmployeeDataAccess
{

    #region ZAPIS/ODCZYT M-C PRACY

    /// <summary>
    /// Returns true without opening a connection when LoadWorkTemplates finds no template rows for
    /// id. Otherwise, in one transaction, it runs a statement keyed on id and then a cascade keyed
    /// on the month id from the first template row. At each level ExecuteScalar returns a number.
    /// Only when that number is zero does the code read the record, run a statement keyed on it and
    /// move down to the ids it holds: month, then up to 31 day ids, then up to 24 shift ids per
    /// day. Any failed step rolls back and returns false with error set; otherwise the transaction
    /// commits.
    /// </summary>
    public static bool SaveMonthSchedule(long id, out string error)
    {
        error = null;
        // affectedRows is filled by each ExecuteNonQuery but never checked, so a statement that
        // touches zero rows still counts as success.
        int affectedRows = 0;
        object scalar = null;
        bool result = false;
        // -1 is the "no id" sentinel used throughout this method; it is replaced from the first
        // template row before any query runs.
        long monthShiftId = -1;
        // source labels every error message this method produces and is passed to each Execute
        // call and to FormatError.
        string source = StringResources.GetString(563531597);
        DSGrafik.WorkPatternTable templates = null;
        DSGrafik.MonthSchedulesTable monthShifts = null;
        DSGrafik.DaySchedulesTable dayShifts = null;
        DSGrafik.ZMIANY_MIESIACARow monthRow = null;
        DSGrafik.ZMIANY_DNIARow dayRow = null;
        FbDataReader reader = null;
        FbTransaction transaction = null;
        string sql = string.Empty;
        // Templates are loaded before any connection is opened; a load failure returns false with
        // the error LoadWorkTemplates set.
        if (!LoadWorkTemplates(id, out templates, out error))
        {
            return false;
        }
        if (templates != null && templates.Rows.Count > 0)
        {
            // Only the first template row's month id is used; any further rows are ignored.
            monthShiftId = ((DSGrafik.SZABLON_PRACYRow)templates.Rows[0]).ID_ZMIANY_MIESIACA;
        }
        else
        {
            // No template means there is nothing to process, which is reported as success.
            return true;
        }
        using (FbConnection connection = CreateConnection())
        {
            try
            {
                connection.Open();
                // Every statement below runs on this one transaction, so a failure at any depth
                // undoes all earlier steps of this call.
                transaction = connection.BeginTransaction();
                // The id is appended as a number, so it needs no quoting; the same closing
                // resource piece follows every appended id in this method.
                sql = StringResources.GetString(563531556) + id + StringResources.GetString(563563727);
                if (!ExecuteNonQuery(sql, connection, transaction, source, out affectedRows, out error))
                {
                    // Each failure path rolls back and closes before returning; the finally block
                    // below closes the connection again on the way out.
                    transaction.Rollback();
                    connection.Close();
                    return false;
                }
                sql = StringResources.GetString(563529905) + monthShiftId + StringResources.GetString(563563727);
                // The returned value gates the whole cascade below: the month, day and shift steps
                // run only when it is 0.
                if (!ExecuteScalar(sql, connection, transaction, source, out scalar, out error))
                {
                    transaction.Rollback();
                    connection.Close();
                    return false;
                }
                // The unboxing cast needs the provider to return a boxed Int32; any other numeric
                // type throws InvalidCastException, which the general catch turns into an error
                // message and a rollback.
                int usageCount = (int)scalar;
                // These loop variables are declared once and reused across every day and shift
                // iteration.
                int dayIndex;
                long dayShiftId;
                StringBuilder dayQuery;
                int dayUsage, shiftIndex;
                long shiftId;
                StringBuilder shiftQuery;
                int shiftUsage;
                // A non-zero value skips the cascade entirely, and the method still commits the
                // statement keyed on id.
                if (usageCount == 0)
                {
                    sql = StringResources.GetString(563529317) + monthShiftId + StringResources.GetString(563563727);
                    if (!ExecuteReader(sql, source, connection, transaction, out reader, out error))
                    {
                        transaction.Rollback();
                        connection.Close();
                        return false;
                    }
                    // Each row read is copied into monthShifts; monthRow ends up as the last row
                    // read, and the day loop below works only from that row.
                    if (reader.HasRows)
                    {
                        monthShifts = new DSGrafik.MonthSchedulesTable();
                        while (reader.Read())
                        {
                            monthRow = monthShifts.NewZMIANY_MIESIACARow();
                            // NULL columns become -1, the sentinel the day loop tests with > -1.
                            // For example, a NULL in reader[5] sets ID_ZMIANY_DNIA_5 to -1, and
                            // day slot 5 is skipped.
                            monthRow.ID_ZMIAN_MIESIACA = reader[0] == DBNull.Value ? -1 : (long)reader[0];
                            monthRow.ID_ZMIANY_DNIA_1 = reader[1] == DBNull.Value ? -1 : (long)reader[1];
                            monthRow.ID_ZMIANY_DNIA_2 = reader[2] == DBNull.Value ? -1 : (long)reader[2];
                            monthRow.ID_ZMIANY_DNIA_3 = reader[3] == DBNull.Value ? -1 : (long)reader[3];
                            monthRow.ID_ZMIANY_DNIA_4 = reader[4] == DBNull.Value ? -1 : (long)reader[4];
                            monthRow.ID_ZMIANY_DNIA_5 = reader[5] == DBNull.Value ? -1 : (long)reader[5];
                            monthRow.ID_ZMIANY_DNIA_6 = reader[6] == DBNull.Value ? -1 : (long)reader[6];
                            monthRow.ID_ZMIANY_DNIA_7 = reader[7] == DBNull.Value ? -1 : (long)reader[7];
                            monthRow.ID_ZMIANY_DNIA_8 = reader[8] == DBNull.Value ? -1 : (long)reader[8];
                            monthRow.ID_ZMIANY_DNIA_9 = reader[9] == DBNull.Value ? -1 : (long)reader[9];
                            monthRow.ID_ZMIANY_DNIA_10 = reader[10] == DBNull.Value ? -1 : (long)reader[10];
                            monthRow.ID_ZMIANY_DNIA_11 = reader[11] == DBNull.Value ? -1 : (long)reader[11];
                            monthRow.ID_ZMIANY_DNIA_12 = reader[12] == DBNull.Value ? -1 : (long)reader[12];
                            monthRow.ID_ZMIANY_DNIA_13 = reader[13] == DBNull.Value ? -1 : (long)reader[13];
                            monthRow.ID_ZMIANY_DNIA_14 = reader[14] == DBNull.Value ? -1 : (long)reader[14];
                            monthRow.ID_ZMIANY_DNIA_15 = reader[15] == DBNull.Value ? -1 : (long)reader[15];
                            monthRow.ID_ZMIANY_DNIA_16 = reader[16] == DBNull.Value ? -1 : (long)reader[16];
                            monthRow.ID_ZMIANY_DNIA_17 = reader[17] == DBNull.Value ? -1 : (long)reader[17];
                            monthRow.ID_ZMIANY_DNIA_18 = reader[18] == DBNull.Value ? -1 : (long)reader[18];
                            monthRow.ID_ZMIANY_DNIA_19 = reader[19] == DBNull.Value ? -1 : (long)reader[19];
                            monthRow.ID_ZMIANY_DNIA_20 = reader[20] == DBNull.Value ? -1 : (long)reader[20];
                            monthRow.ID_ZMIANY_DNIA_21 = reader[21] == DBNull.Value ? -1 : (long)reader[21];
                            monthRow.ID_ZMIANY_DNIA_22 = reader[22] == DBNull.Value ? -1 : (long)reader[22];
                            monthRow.ID_ZMIANY_DNIA_23 = reader[23] == DBNull.Value ? -1 : (long)reader[23];
                            monthRow.ID_ZMIANY_DNIA_24 = reader[24] == DBNull.Value ? -1 : (long)reader[24];
                            monthRow.ID_ZMIANY_DNIA_25 = reader[25] == DBNull.Value ? -1 : (long)reader[25];
                            monthRow.ID_ZMIANY_DNIA_26 = reader[26] == DBNull.Value ? -1 : (long)reader[26];
                            monthRow.ID_ZMIANY_DNIA_27 = reader[27] == DBNull.Value ? -1 : (long)reader[27];
                            monthRow.ID_ZMIANY_DNIA_28 = reader[28] == DBNull.Value ? -1 : (long)reader[28];
                            monthRow.ID_ZMIANY_DNIA_29 = reader[29] == DBNull.Value ? -1 : (long)reader[29];
                            monthRow.ID_ZMIANY_DNIA_30 = reader[30] == DBNull.Value ? -1 : (long)reader[30];
                            monthRow.ID_ZMIANY_DNIA_31 = reader[31] == DBNull.Value ? -1 : (long)reader[31];
                            monthShifts.Rows.Add(monthRow);
                        }
                    }
                    // This statement is keyed on the month id. It runs after the month row has
                    // been copied into memory and before the day ids are visited, so the day ids
                    // come from the in-memory copy.
                    sql = StringResources.GetString(563529790) + monthShiftId + StringResources.GetString(563563727);
                    if (!ExecuteNonQuery(sql, connection, transaction, source, out affectedRows, out error))
                    {
                        transaction.Rollback();
                        connection.Close();
                        return false;
                    }
                    // Index 0 of ItemArray holds the row's own id, so the loop starts at 1. With
                    // the 32 columns filled above, it visits indices 1 to 31. This relies on the
                    // typed table's column order matching the order in which the fields were set.
                    for (dayIndex = 1; dayIndex < monthRow.ItemArray.Length; dayIndex++)
                    {
                        // Unboxing as long holds because every slot was written either as a long
                        // from the reader or as -1.
                        dayShiftId = (long)monthRow.ItemArray.GetValue(dayIndex);
                        if (dayShiftId > -1)
                        {
                            // The day query is one statement of 33 lines: two fixed lines, then 31
                            // lines that each end in the same day id, the last of which also
                            // closes the statement.
                            dayQuery = new StringBuilder(1024);
                            dayQuery.AppendLine(StringResources.GetString(563530171));
                            dayQuery.AppendLine(StringResources.GetString(563528961));
                            dayQuery.AppendLine(StringResources.GetString(563530133) + dayShiftId);
                            dayQuery.AppendLine(StringResources.GetString(563530099) + dayShiftId);
                            dayQuery.AppendLine(StringResources.GetString(563530068) + dayShiftId);
                            dayQuery.AppendLine(StringResources.GetString(563530037) + dayShiftId);
                            dayQuery.AppendLine(StringResources.GetString(563530006) + dayShiftId);
                            dayQuery.AppendLine(StringResources.GetString(563530487) + dayShiftId);
                            dayQuery.AppendLine(StringResources.GetString(563530472) + dayShiftId);
                            dayQuery.AppendLine(StringResources.GetString(563530441) + dayShiftId);
                            dayQuery.AppendLine(StringResources.GetString(563530410) + dayShiftId);
                            dayQuery.AppendLine(StringResources.GetString(563530379) + dayShiftId);
                            dayQuery.AppendLine(StringResources.GetString(563530347) + dayShiftId);
                            dayQuery.AppendLine(StringResources.GetString(563530315) + dayShiftId);
                            dayQuery.AppendLine(StringResources.GetString(563530283) + dayShiftId);
                            dayQuery.AppendLine(StringResources.GetString(563530251) + dayShiftId);
                            dayQuery.AppendLine(StringResources.GetString(563530731) + dayShiftId);
                            dayQuery.AppendLine(StringResources.GetString(563530699) + dayShiftId);
                            dayQuery.AppendLine(StringResources.GetString(563530667) + dayShiftId);
                            dayQuery.AppendLine(StringResources.GetString(563530635) + dayShiftId);
                            dayQuery.AppendLine(StringResources.GetString(563530603) + dayShiftId);
                            dayQuery.AppendLine(StringResources.GetString(563530571) + dayShiftId);
                            dayQuery.AppendLine(StringResources.GetString(563530539) + dayShiftId);
                            dayQuery.AppendLine(StringResources.GetString(563530507) + dayShiftId);
                            dayQuery.AppendLine(StringResources.GetString(563533035) + dayShiftId);
                            dayQuery.AppendLine(StringResources.GetString(563533003) + dayShiftId);
                            dayQuery.AppendLine(StringResources.GetString(563532971) + dayShiftId);
                            dayQuery.AppendLine(StringResources.GetString(563532939) + dayShiftId);
                            dayQuery.AppendLine(StringResources.GetString(563532907) + dayShiftId);
                            dayQuery.AppendLine(StringResources.GetString(563532875) + dayShiftId);
                            dayQuery.AppendLine(StringResources.GetString(563532843) + dayShiftId);
                            dayQuery.AppendLine(StringResources.GetString(563532811) + dayShiftId);
                            dayQuery.AppendLine(StringResources.GetString(563533291) + dayShiftId + StringResources.GetString(563563727));
                            sql = dayQuery.ToString();
                            // As at the month level, the scalar is unboxed as int, and only a zero
                            // lets this day record be read and processed.
                            if (!ExecuteScalar(sql, connection, transaction, source, out scalar, out error))
                            {
                                transaction.Rollback();
                                connection.Close();
                                return false;
                            }
                            dayUsage = (int)scalar;
                            // A non-zero value leaves this day and its shifts untouched, and the
                            // loop moves on to the next day slot.
                            if (dayUsage == 0)
                            {
                                sql = StringResources.GetString(563533259) + dayShiftId + StringResources.GetString(563563727);
                                if (!ExecuteReader(sql, source, connection, transaction, out reader, out error))
                                {
                                    transaction.Rollback();
                                    connection.Close();
                                    return false;
                                }
                                if (reader.HasRows)
                                {
                                    // A new table is created for each day; dayRow keeps the last
                                    // row read, and that row is the one the shift loop walks.
                                    dayShifts = new DSGrafik.DaySchedulesTable();
                                    while (reader.Read())
                                    {
                                        dayRow = dayShifts.NewZMIANY_DNIARow();
                                        dayRow.ID_ZMIAN_DNIA = reader[0] == DBNull.Value ? -1 : (long)reader[0];
                                        // NR_DNIA is read as a short, with -1 cast to short for
                                        // NULL, unlike the long shift columns.
                                        dayRow.NR_DNIA = reader[1] == DBNull.Value ? (short)-1 : (short)reader[1];
                                        dayRow.ID_ZMIANY_1 = reader[2] == DBNull.Value ? -1 : (long)reader[2];
                                        dayRow.ID_ZMIANY_2 = reader[3] == DBNull.Value ? -1 : (long)reader[3];
                                        dayRow.ID_ZMIANY_3 = reader[4] == DBNull.Value ? -1 : (long)reader[4];
                                        dayRow.ID_ZMIANY_4 = reader[5] == DBNull.Value ? -1 : (long)reader[5];
                                        dayRow.ID_ZMIANY_5 = reader[6] == DBNull.Value ? -1 : (long)reader[6];
                                        dayRow.ID_ZMIANY_6 = reader[7] == DBNull.Value ? -1 : (long)reader[7];
                                        dayRow.ID_ZMIANY_7 = reader[8] == DBNull.Value ? -1 : (long)reader[8];
                                        dayRow.ID_ZMIANY_8 = reader[9] == DBNull.Value ? -1 : (long)reader[9];
                                        dayRow.ID_ZMIANY_9 = reader[10] == DBNull.Value ? -1 : (long)reader[10];
                                        dayRow.ID_ZMIANY_10 = reader[11] == DBNull.Value ? -1 : (long)reader[11];
                                        dayRow.ID_ZMIANY_11 = reader[12] == DBNull.Value ? -1 : (long)reader[12];
                                        dayRow.ID_ZMIANY_12 = reader[13] == DBNull.Value ? -1 : (long)reader[13];
                                        dayRow.ID_ZMIANY_13 = reader[14] == DBNull.Value ? -1 : (long)reader[14];
                                        dayRow.ID_ZMIANY_14 = reader[15] == DBNull.Value ? -1 : (long)reader[15];
                                        dayRow.ID_ZMIANY_15 = reader[16] == DBNull.Value ? -1 : (long)reader[16];
                                        dayRow.ID_ZMIANY_16 = reader[17] == DBNull.Value ? -1 : (long)reader[17];
                                        dayRow.ID_ZMIANY_17 = reader[18] == DBNull.Value ? -1 : (long)reader[18];
                                        dayRow.ID_ZMIANY_18 = reader[19] == DBNull.Value ? -1 : (long)reader[19];
                                        dayRow.ID_ZMIANY_19 = reader[20] == DBNull.Value ? -1 : (long)reader[20];
                                        dayRow.ID_ZMIANY_20 = reader[21] == DBNull.Value ? -1 : (long)reader[21];
                                        dayRow.ID_ZMIANY_21 = reader[22] == DBNull.Value ? -1 : (long)reader[22];
                                        dayRow.ID_ZMIANY_22 = reader[23] == DBNull.Value ? -1 : (long)reader[23];
                                        dayRow.ID_ZMIANY_23 = reader[24] == DBNull.Value ? -1 : (long)reader[24];
                                        dayRow.ID_ZMIANY_24 = reader[25] == DBNull.Value ? -1 : (long)reader[25];
                                        dayShifts.Rows.Add(dayRow);
                                    }
                                }
                                // The day-level statement runs after dayRow has been copied, in
                                // the same order as the month step.
                                sql = StringResources.GetString(563533057) + dayShiftId + StringResources.GetString(563563727);
                                if (!ExecuteNonQuery(sql, connection, transaction, source, out affectedRows, out error))
                                {
                                    transaction.Rollback();
                                    connection.Close();
                                    return false;
                                }
                                // Indices 0 and 1 hold the row id and NR_DNIA, so shift ids start
                                // at 2. With the 26 columns filled above, the loop visits indices
                                // 2 to 25, which are ID_ZMIANY_1 to ID_ZMIANY_24.
                                for (shiftIndex = 2; shiftIndex < dayRow.ItemArray.Length; shiftIndex++)
                                {
                                    // Unboxing as long works only from index 2 onward, because
                                    // index 1 holds a boxed short; this is why the loop never
                                    // starts lower.
                                    shiftId = (long)dayRow.ItemArray.GetValue(shiftIndex);
                                    if (shiftId > -1)
                                    {
                                        // Same shape as the day query: two fixed lines, then 24
                                        // lines that each end in the shift id, the last of which
                                        // also closes the statement.
                                        shiftQuery = new StringBuilder(256);
                                        shiftQuery.AppendLine(StringResources.GetString(563530171));
                                        shiftQuery.AppendLine(StringResources.GetString(563533512));
                                        shiftQuery.AppendLine(StringResources.GetString(563533487) + shiftId);
                                        shiftQuery.AppendLine(StringResources.GetString(563533442) + shiftId);
                                        shiftQuery.AppendLine(StringResources.GetString(563533432) + shiftId);
                                        shiftQuery.AppendLine(StringResources.GetString(563533406) + shiftId);
                                        shiftQuery.AppendLine(StringResources.GetString(563533364) + shiftId);
                                        shiftQuery.AppendLine(StringResources.GetString(563533354) + shiftId);
                                        shiftQuery.AppendLine(StringResources.GetString(563533312) + shiftId);
                                        shiftQuery.AppendLine(StringResources.GetString(563533798) + shiftId);
                                        shiftQuery.AppendLine(StringResources.GetString(563533788) + shiftId);
                                        shiftQuery.AppendLine(StringResources.GetString(563533746) + shiftId);
                                        shiftQuery.AppendLine(StringResources.GetString(563533719) + shiftId);
                                        shiftQuery.AppendLine(StringResources.GetString(563533708) + shiftId);
                                        shiftQuery.AppendLine(StringResources.GetString(563533665) + shiftId);
                                        shiftQuery.AppendLine(StringResources.GetString(563533638) + shiftId);
                                        shiftQuery.AppendLine(StringResources.GetString(563533627) + shiftId);
                                        shiftQuery.AppendLine(StringResources.GetString(563533584) + shiftId);
                                        shiftQuery.AppendLine(StringResources.GetString(563532021) + shiftId);
                                        shiftQuery.AppendLine(StringResources.GetString(563532010) + shiftId);
                                        shiftQuery.AppendLine(StringResources.GetString(563531983) + shiftId);
                                        shiftQuery.AppendLine(StringResources.GetString(563531940) + shiftId);
                                        shiftQuery.AppendLine(StringResources.GetString(563531929) + shiftId);
                                        shiftQuery.AppendLine(StringResources.GetString(563531902) + shiftId);
                                        shiftQuery.AppendLine(StringResources.GetString(563531859) + shiftId);
                                        shiftQuery.AppendLine(StringResources.GetString(563531848) + shiftId + StringResources.GetString(563563727));
                                        sql = shiftQuery.ToString();
                                        if (!ExecuteScalar(sql, connection, transaction, source, out scalar, out error))
                                        {
                                            transaction.Rollback();
                                            connection.Close();
                                            return false;
                                        }
                                        // Zero lets the shift-level statement run; a non-zero
                                        // value leaves this shift alone.
                                        shiftUsage = (int)scalar;
                                        if (shiftUsage == 0)
                                        {
                                            // This is the deepest level: no further ids are read
                                            // after this statement.
                                            sql = StringResources.GetString(563531821) + shiftId + StringResources.GetString(563563727);
                                            if (!ExecuteNonQuery(sql, connection, transaction, source, out affectedRows, out error))
                                            {
                                                transaction.Rollback();
                                                connection.Close();
                                                return false;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                // Reached only when no step returned early, so the commit covers the first
                // statement and whatever part of the cascade ran.
                transaction.Commit();
                result = true;
            }
            catch (System.Threading.ThreadAbortException ex)
            {
                // On .NET Framework the runtime rethrows ThreadAbortException when this catch
                // block ends. The error and rollback happen here, but the method does not return
                // normally.
                error = FormatError(source, ex);
                result = false;
                try
                {
                    if (transaction != null)
                    {
                        transaction.Rollback();
                    }
                }
                catch (Exception rollbackEx)
                {
                    // A rollback failure replaces the first error message, so only the rollback's
                    // message reaches the caller.
                    error = FormatError(source, rollbackEx);
                }
            }
            catch (FbException ex)
            {
                // An FbException thrown anywhere in the try block, including by Commit, lands
                // here.
                error = FormatError(source, ex);
                result = false;
                try
                {
                    if (transaction != null)
                    {
                        transaction.Rollback();
                    }
                }
                catch (FbException rollbackEx)
                {
                    // Only an FbException from Rollback is caught here; any other exception type
                    // from Rollback leaves the method.
                    error = FormatError(source, rollbackEx);
                }
            }
            catch (Exception ex)
            {
                // Any other exception, such as InvalidCastException from one of the unboxing
                // casts, is reported the same way and rolled back.
                error = FormatError(source, ex);
                result = false;
                try
                {
                    if (transaction != null)
                    {
                        transaction.Rollback();
                    }
                }
                catch (Exception rollbackEx)
                {
                    error = FormatError(source, rollbackEx);
                }
            }
            finally
            {
                if (connection != null)
                {
                    // Close runs here on every exit from the try block, before the using statement
                    // disposes the connection.
                    connection.Close();
                }
            }
        }
        // result is true only after Commit has run; every catch block sets it to false.
        return result;
    }

    #endregion

    #region METODY ZAPISU/ODCZYTU ID M-C ORAZ DNIA ZMIANY

    /// <summary>
    /// Writes message and details for id in one three-line statement, run through the
    /// ExecuteNonQuery overload that takes no connection or transaction. Null texts become empty,
    /// and each single quote is doubled so the text stays inside its SQL literal; for example, it's
    /// becomes it''s.
    /// </summary>
    public static bool ReportError(long id, string message, string details, out string error)
    {
        int affectedRows = 0;
        // 4608 only sets the builder's starting size; longer texts still fit because a
        // StringBuilder grows as needed.
        StringBuilder query = new StringBuilder(4608);
        query.AppendLine(StringResources.GetString(563532270));
        query.AppendLine(StringResources.GetString(563532224) + (message ?? string.Empty).Replace("'", "''") + StringResources.GetString(563532217) + (details ?? string.Empty).Replace("'", "''") + StringResources.GetString(563492002));
        query.AppendLine(StringResources.GetString(563532180) + id + StringResources.GetString(563563727));
        string sql = query.ToString();
        return ExecuteNonQuery(sql, StringResources.GetString(563532150), out affectedRows, out error);
    }

    /// <summary>
    /// Uses the same first and last lines and the same source label as ReportError, but the middle
    /// line carries only message, escaped the same way. The affected-row count is not passed back
    /// to the caller.
    /// </summary>
    public static bool ExecuteWithLog(long id, string message, out string error)
    {
        int affectedRows = 0;
        StringBuilder query = new StringBuilder(4608);
        query.AppendLine(StringResources.GetString(563532270));
        query.AppendLine(StringResources.GetString(563532141) + (message ?? string.Empty).Replace("'", "''") + StringResources.GetString(563492002));
        query.AppendLine(StringResources.GetString(563532180) + id + StringResources.GetString(563563727));
        string sql = query.ToString();
        return ExecuteNonQuery(sql, StringResources.GetString(563532150), out affectedRows, out error);
    }

    /// <summary>
    /// count stays 0 unless the query succeeds and returns a positive value. For example, a result
    /// of 5 gives count 5, while a failed query gives count 0, a false return and error set. The
    /// scalar must come back as a boxed Int32 for the cast to succeed.
    /// </summary>
    public static bool TryGetCount(long id, out int count, out string error)
    {
        count = 0;
        string sql = StringResources.GetString(563532103) + id + StringResources.GetString(563563727);
        object scalar = null;
        bool result = ExecuteScalar(sql, StringResources.GetString(563532480), out scalar, out error);
        // && short-circuits, so scalar is not unboxed when the query failed and may be null.
        if (result && (int)scalar > 0)
        {
            count = (int)scalar;
        }
        return result;
    }

    /// <summary>
    /// Same contract as TryGetCount, with a different query and source label: count stays 0 on
    /// failure or on a result that is not positive.
    /// </summary>
    public static bool TryGetCountByKey(long id, out int count, out string error)
    {
        count = 0;
        string sql = StringResources.GetString(563532459) + id + StringResources.GetString(563563727);
        object scalar = null;
        bool result = ExecuteScalar(sql, StringResources.GetString(563532294), out scalar, out error);
        if (result && (int)scalar > 0)
        {
            count = (int)scalar;
        }
        return result;
    }

    /// <summary>
    /// Maps a stored text to ScheduleType by exact, case-sensitive string equality against four
    /// resource values, checked in order. Null, or any text that matches none of them, falls back
    /// to WSZYSTKO, including text that differs only in case or spacing.
    /// </summary>
    private static ScheduleType ParseScheduleType(string value)
    {
        if (value == null)
        {
            return ScheduleType.WSZYSTKO;
        }
        if (value == StringResources.GetString(563532770))
        {
            return ScheduleType.WSZYSTKIE_DNI;
        }
        if (value == StringResources.GetString(563532766))
        {
            return ScheduleType.WSZYSTKIE_DNI_ROB;
        }
        if (value == StringResources.GetString(563532726))
        {
            return ScheduleType.TYGODNIOWY;
        }
        if (value == StringResources.GetString(563532709))
        {
            return ScheduleType.DNI_MIESIACA;
        }
        return ScheduleType.WSZYSTKO;
    }

    /// <summary>
    /// Runs 18 count queries in order and stops at the first one that returns more than zero,
    /// setting isEmpty to false and returning true. If every query returns zero, isEmpty stays
    /// true. A failing query returns false at once with isEmpty still true, so callers must check
    /// the return value before trusting isEmpty.
    /// </summary>
    public static bool IsDatabaseEmpty(out bool isEmpty, out string error)
    {
        error = null;
        isEmpty = true;
        object scalar;
        string[] queries = new string[]
        {
            StringResources.GetString(563532690),
            StringResources.GetString(563532664),
            StringResources.GetString(563541429),
            StringResources.GetString(563532621),
            StringResources.GetString(563532586),
            StringResources.GetString(563535103),
            StringResources.GetString(563535050),
            StringResources.GetString(563534994),
            StringResources.GetString(563534975),
            StringResources.GetString(563534943),
            StringResources.GetString(563534881),
            StringResources.GetString(563534857),
            StringResources.GetString(563535315),
            StringResources.GetString(563535292),
            StringResources.GetString(563535234),
            StringResources.GetString(563535187),
            StringResources.GetString(563535152),
            StringResources.GetString(563535128)
        };
        // For example, if the third query returns 2, the remaining 15 queries never run; all
        // queries share one source label for error messages.
        for (int index = 0; index < queries.Length; index++)
        {
            if (ExecuteScalar(queries[index], StringResources.GetString(563535596), out scalar, out error))
            {
                // Unboxed as int, like the other counts in this file, so each query must return a
                // boxed Int32.
                if ((int)scalar > 0)
                {
                    isEmpty = false;
                    return true;
                }
            }
            else
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Runs one fixed scalar query through the shared helper and discards its value; only whether
    /// it ran matters, and a failure message is passed back in error.
    /// </summary>
    public static bool TestQuery(out string error)
    {
        object scalar;
        string source = StringResources.GetString(563535582);
        string sql = StringResources.GetString(563535561);
        return ExecuteScalar(sql, source, out scalar, out error);
    }

    /// <summary>
    /// Runs the same query text as TestQuery, but on its own connection and command with no
    /// transaction. It passes back the raw exception instead of a formatted message. result becomes
    /// true only after ExecuteScalar returns; any exception leaves it false with exception set.
    /// </summary>
    public static bool TestConnection(out Exception exception)
    {
        FbConnection connection = null;
        FbCommand command;
        bool result = false;
        exception = null;
        string sql = StringResources.GetString(563535561);
        try
        {
            connection = CreateConnection();
            connection.Open();
            // null means the command is created without a transaction.
            command = CreateCommand(sql, connection, null);
            command.ExecuteScalar();
            result = true;
        }
        catch (ThreadAbortException ex)
        {
            // On .NET Framework this exception is rethrown after the block ends, so the caller
            // sees it propagate after finally has closed the connection.
            exception = ex;
        }
        catch (FbException ex)
        {
            exception = ex;
        }
        catch (Exception ex)
        {
            exception = ex;
        }
        finally
        {
            // connection stays null if CreateConnection threw, and this check keeps Close from
            // being called on null.
            if (connection != null)
            {
                connection.Close();
            }
        }
        return result;
    }

    /// <summary>
    /// Returns the scalar of a fixed query as float, or -1 when the query fails. The unboxing cast
    /// requires a boxed Single; a value of any other type throws InvalidCastException, which
    /// nothing in this method catches.
    /// </summary>
    public static bool TryGetFloatValue(out float value, out string error)
    {
        object scalar;
        bool result = false;
        string sql = StringResources.GetString(563535515);
        result = ExecuteScalar(sql, StringResources.GetString(563535458), out scalar, out error);
        if (result)
        {
            value = (float)scalar;
        }
        else
        {
            value = -1f;
        }
        return result;
    }

    /// <summary>
    /// Doubles single quotes in name, turning null into empty text, and places it between two
    /// resource pieces before running the count. hasRows is true only when the query ran and
    /// returned more than zero. The method returns false only when the query fails; a zero count
    /// still returns true.
    /// </summary>
    public static bool TryHasRows(string name, out bool hasRows, out string error)
    {
        object scalar;
        bool result = false;
        hasRows = false;
        string sql = StringResources.GetString(563535454) + (name ?? string.Empty).Replace("'", "''") + StringResources.GetString(563489214);
        if (ExecuteScalar(sql, StringResources.GetString(563535812), out scalar, out error))
        {
            if ((int)scalar > 0)
            {
                hasRows = true;
            }
            result = true;
        }
        return result;
    }

    /// <summary>
    /// Same pattern as TryHasRows with a different query and source label: exists reflects a
    /// positive count, and the return value reflects whether the query ran.
    /// </summary>
    public static bool TryCheckExists(string name, out bool exists, out string error)
    {
        object scalar;
        bool result = false;
        exists = false;
        string sql = StringResources.GetString(563535794) + (name ?? string.Empty).Replace("'", "''") + StringResources.GetString(563489214);
        if (ExecuteScalar(sql, StringResources.GetString(563535648), out scalar, out error))
        {
            if ((int)scalar > 0)
            {
                exists = true;
            }
            result = true;
        }
        return result;
    }

    /// <summary>
    /// Runs three statements in a fixed order, each as its own call with no shared transaction. It
    /// stops at the first failure and returns that failure's message in error. This method does
    /// nothing to undo statements that already ran. The second and third statements share a source
    /// label.
    /// </summary>
    public static bool VerifySchema(out string error)
    {
        bool result = false;
        int affectedRows = 0;
        string sql = StringResources.GetString(563535647);
        result = ExecuteNonQuery(sql, StringResources.GetString(563534535), out affectedRows, out error);
        if (!result)
        {
            return false;
        }
        sql = StringResources.GetString(563534518);
        result = ExecuteNonQuery(sql, StringResources.GetString(563520961), out affectedRows, out error);
        if (!result)
        {
            return false;
        }
        sql = StringResources.GetString(563520944);
        return ExecuteNonQuery(sql, StringResources.GetString(563520961), out affectedRows, out error);
    }

    #endregion

    #region METODY TWORZENIA / USUWANIA BAZY DANYCH

    /// <summary>
    /// Asks the Firebird client to create a new database at the location given in the class's
    /// connection string. Each exception type is caught and turned into an error message with the
    /// same source label, so failures return false rather than throwing; on .NET Framework a
    /// ThreadAbortException still propagates after its catch block.
    /// </summary>
    public static bool CreateDatabaseFile(out string error)
    {
        bool result = false;
        error = null;
        string connectionString = GetConnectionString();
        string source = StringResources.GetString(563521268);
        try
        {
            FbConnection.CreateDatabase(connectionString);
            result = true;
        }
        catch (ThreadAbortException ex)
        {
            error = FormatError(source, ex);
            result = false;
        }
        catch (FbException ex)
        {
            error = FormatError(source, ex);
            result = false;
        }
        catch (Exception ex)
        {
            error = FormatError(source, ex);
            result = false;
        }
        return result;
    }

    /// <summary>
    /// Works the same way as CreateDatabaseFile: the Firebird client drops the database named by
    /// the same connection string. Once this returns true, nothing in this method can bring the
    /// dropped database back.
    /// </summary>
    public static bool DropDatabaseFile(out string error)
    {
        error = null;
        bool result = false;
        string connectionString = GetConnectionString();
        string source = StringResources.GetString(563521263);
        try
        {
            FbConnection.DropDatabase(connectionString);
            result = true;
        }
        catch (ThreadAbortException ex)
        {
            error = FormatError(source, ex);
            result = false;
        }
        catch (FbException ex)
        {
            error = FormatError(source, ex);
            result = false;
        }
        catch (Exception ex)
        {
            error = FormatError(source, ex);
            result = false;
        }
        return result;
    }

    #endregion

}
