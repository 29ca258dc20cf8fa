/*
 * Static helpers on EmployeeDataAccess that run Firebird operations through the FirebirdClient
 * provider: dropping the database, reading one scalar, rendering query rows as labelled text,
 * listing databases, reporting server status, and running single statements or batches of
 * statements. SQL text, labels and operation names come from StringResources by numeric id. Most
 * methods follow a Try pattern: they return a bool and pass back error text that FormatError
 * builds from an operation label and the caught exception. Each batch method opens its own
 * connection from CreateConnection and commits its transaction only when every statement has
 * succeeded.
 */
using System;
using System.Text;
using FirebirdSql.Data.Services;
using FirebirdSql.Data.FirebirdClient;
using PdfSharp.Pdf;
using PdfSharp.Drawing;
using System.Windows.Forms;

sealed partial class EmployeeDataAccess
{
    /// <summary>
    /// Returns true only when DropDatabase returns without throwing. The caught exception object
    /// itself, not formatted text, is handed back in error, which stays null on success. The
    /// connection string is the same one ListDatabases uses.
    /// </summary>
    public static bool TryDropDatabase(out Exception error)
    {
        Boolean dropped = false;
        String connectionString = GetConnectionString();
        // Setting error before the try leaves the out parameter assigned on every path, including
        // success.
        error = null;
        try
        {
            FbConnection.DropDatabase(connectionString);
            dropped = true;
        }
        catch (System.Threading.ThreadAbortException abortException)
        {
            error = abortException;
        }
        catch (FbException fbException)
        {
            error = fbException;
        }
        catch (Exception exception)
        {
            error = exception;
        }
        return dropped;
    }

    /// <summary>
    /// On failure value is -1 and error holds the text from ExecuteScalar. On success the scalar
    /// must be a boxed Int32. Any other type, including DBNull, makes the unbox below throw out of
    /// this method, because nothing here catches it.
    /// </summary>
    public static bool TryQueryInt(out int value, out String error)
    {
        object result;
        Boolean success = false;
        String sql = StringResources.GetString(563521244);
        success = ExecuteScalar(sql, StringResources.GetString(563521125), out result, out error);
        // Example: a successful query yielding 7 gives value 7 and true, and a failed one gives -1
        // and false.
        value = success ? (int)result : -1;
        return success;
    }

    /// <summary>
    /// Runs one query and renders each row as fourteen labelled lines followed by a separator line.
    /// A successful query with no rows returns true with empty text. A failed query returns false
    /// with the error from ExecuteReader.
    /// </summary>
    public static bool TryReadRecords(out String text, out String error)
    {
        text = String.Empty;
        FbDataReader reader;
        String operation = StringResources.GetString(563521116);
        String sql = StringResources.GetString(563521096);
        reader = null;
        Boolean success;
        StringBuilder builder;
        using (FbDataReader ownedReader = null)
        {
            // ExecuteReader supplies both the reader and the error text. The formatting branch
            // runs only for a non-null reader that has rows.
            success = ExecuteReader(sql, operation, out reader, out error);
            if (success && reader != null && reader.HasRows)
            {
                builder = new StringBuilder(1024);
                try
                {
                    // Columns are read by position, so the casts require columns 0, 1, 8 and 13 to
                    // be Int32, columns 2, 9 and 11 to be Int16, and column 10 to be DateTime. A
                    // NULL or differently typed value throws InvalidCastException, which is caught
                    // below. text is assigned only after the loop, so one bad row turns the whole
                    // call into a failure with empty text.
                    while (reader.Read())
                    {
                        builder.AppendLine(StringResources.GetString(563521384) + ((Int32)reader[0]).ToString());
                        builder.AppendLine(StringResources.GetString(563521297) + ((Int32)reader[1]).ToString());
                        builder.AppendLine(StringResources.GetString(563519736) + ((Int16)reader[2]).ToString());
                        builder.AppendLine(StringResources.GetString(563519629) + reader[3].ToString());
                        builder.AppendLine(StringResources.GetString(563519549) + reader[4].ToString());
                        builder.AppendLine(StringResources.GetString(563519995) + reader[5].ToString());
                        builder.AppendLine(StringResources.GetString(563519864) + reader[6].ToString());
                        builder.AppendLine(StringResources.GetString(563519816) + reader[7].ToString());
                        builder.AppendLine(StringResources.GetString(563520245) + ((Int32)reader[8]).ToString());
                        builder.AppendLine(StringResources.GetString(563520202) + ((Int16)reader[9]).ToString());
                        // DateTime.ToString() without a format uses the current culture, so this
                        // line differs between machines.
                        builder.AppendLine(StringResources.GetString(563520073) + ((DateTime)reader[10]).ToString());
                        builder.AppendLine(StringResources.GetString(563520474) + ((Int16)reader[11]).ToString());
                        builder.AppendLine(StringResources.GetString(563520317) + reader[12].ToString());
                        builder.AppendLine(StringResources.GetString(563522668) + ((Int32)reader[13]).ToString());
                        // This resource line closes each record block, separating one row from the
                        // next.
                        builder.AppendLine(StringResources.GetString(563522608));
                    }
                    text = builder.ToString();
                    success = true;
                }
                catch (System.Threading.ThreadAbortException abortException)
                {
                    // All three catch blocks report the same way: the operation label plus the
                    // exception, with success forced back to false.
                    error = FormatError(operation, abortException);
                    success = false;
                }
                catch (FbException fbException)
                {
                    error = FormatError(operation, fbException);
                    success = false;
                }
                catch (Exception exception)
                {
                    error = FormatError(operation, exception);
                    success = false;
                }
                finally
                {
                    // Closes the reader after both a full read and a failed one. The IsClosed
                    // check skips readers that are already closed.
                    if (reader != null && !reader.IsClosed)
                        reader.Close();
                }
            }
        }
        return success;
    }

    /// <summary>
    /// Reads the database list through the server services API using the application's connection
    /// string. There is no error handling, so connection or service failures reach the caller as
    /// exceptions.
    /// </summary>
    public static FbDatabasesInfo ListDatabases()
    {
        FbServerProperties properties = new FbServerProperties(null);
        properties.ConnectionString = GetConnectionString();
        return properties.GetDatabasesInfo();
    }

    /// <summary>
    /// Opens a connection and builds a text report: the active user count, the active transaction
    /// count, one block per active user, and then the server class and version. status is filled
    /// only on success. Any exception after the connection is created becomes error text.
    /// </summary>
    public static bool TryGetServerStatus(out String status, out String error)
    {
        error = null;
        StringBuilder builder = new StringBuilder(512);
        Boolean success = false;
        status = String.Empty;
        // The connection is created outside the try, so an exception from CreateConnection
        // propagates. Open and everything after it are inside the try.
        FbConnection connection = CreateConnection();
        String operation = StringResources.GetString(563522598);
        try
        {
            connection.Open();
            FbDatabaseInfo databaseInfo = new FbDatabaseInfo(connection);
            // FbSecurity is given the open connection's connection string and is used only to look
            // up each active user's account data by name.
            FbSecurity security = new FbSecurity(null);
            security.ConnectionString = connection.ConnectionString;
            System.Collections.Generic.List<string> activeUsers = databaseInfo.GetActiveUsers();
            builder.AppendLine(StringResources.GetString(563522576) + activeUsers.Count.ToString());
            builder.AppendLine(StringResources.GetString(563523033) + databaseInfo.GetActiveTransactionsCount().ToString());
            builder.AppendLine(StringResources.GetString(563522980));
            Int32 index;
            String userName;
            FbUserData user;
            // Each block lists the fields DisplayUser returns and ends with the same separator
            // written before the loop. With no active users, only the count lines, the separator
            // and the server lines appear.
            for (index = 0; index < activeUsers.Count; index++)
            {
                userName = activeUsers[index].ToString();
                user = security.DisplayUser(userName);
                builder.AppendLine(StringResources.GetString(563522984) + user.FirstName);
                builder.AppendLine(StringResources.GetString(563522949) + user.GroupID.ToString());
                builder.AppendLine(StringResources.GetString(563522932) + user.GroupName);
                builder.AppendLine(StringResources.GetString(563522913) + user.LastName);
                builder.AppendLine(StringResources.GetString(563522911) + user.MiddleName);
                builder.AppendLine(StringResources.GetString(563522891) + user.RoleName);
                builder.AppendLine(StringResources.GetString(563522873) + user.UserID.ToString());
                builder.AppendLine(StringResources.GetString(563522857) + user.UserName);
                builder.AppendLine(StringResources.GetString(563522823) + user.UserPassword);
                builder.AppendLine(StringResources.GetString(563522980));
            }
            // Server class and version are appended after all user blocks, so they always end the
            // report.
            builder.AppendLine(StringResources.GetString(563523313) + databaseInfo.GetServerClass());
            builder.AppendLine(StringResources.GetString(563523308) + databaseInfo.GetServerVersion());
            status = builder.ToString();
            success = true;
        }
        catch (System.Threading.ThreadAbortException abortException)
        {
            error = FormatError(operation, abortException);
            success = false;
        }
        catch (FbException fbException)
        {
            error = FormatError(operation, fbException);
            success = false;
        }
        catch (Exception exception)
        {
            error = FormatError(operation, exception);
            success = false;
        }
        finally
        {
            // Closes the connection on every path, including a failure after Open succeeded.
            if (connection != null)
                connection.Close();
        }
        return success;
    }

    /// <summary>
    /// The argument passes through EscapeLiteral and is framed by two resource fragments, so it
    /// enters the statement only between them. The affected row count is discarded.
    /// </summary>
    public static bool TryExecuteCommand(String argument, out String error)
    {
        int affected;
        String sql = StringResources.GetString(563523269)
            + EscapeLiteral(argument)
            + StringResources.GetString(563563727);
        return ExecuteNonQuery(sql, StringResources.GetString(563523250), out affected, out error);
    }

    /// <summary>
    /// Built like TryExecuteCommand, but the SettingsStore footer is appended after the second
    /// fragment without going through EscapeLiteral. The closing fragment is the same one
    /// TryExecuteCommand uses.
    /// </summary>
    public static bool TryExecuteDatabaseScript(String argument, out String error)
    {
        int affected;
        String sql = StringResources.GetString(563523240)
            + EscapeLiteral(argument)
            + StringResources.GetString(563523227)
            + SettingsStore.GetFooter()
            + StringResources.GetString(563563727);
        return ExecuteNonQuery(sql, StringResources.GetString(563523200), out affected, out error);
    }

    /// <summary>
    /// Runs every command in order on one connection inside one transaction. The first command that
    /// fails rolls back the whole batch and returns false with that command's error, so earlier
    /// commands leave no effect. An empty array commits an empty transaction and returns true.
    /// </summary>
    public static bool TryExecuteBatch(String[] commands, out String error)
    {
        error = null;
        Boolean success = false;
        int affected;
        String operation = StringResources.GetString(563523196);
        FbTransaction transaction = null;
        // Reading Length before the try means a null array throws NullReferenceException to the
        // caller instead of becoming error text.
        int count = commands.Length;
        using (FbConnection connection = CreateConnection())
        {
            try
            {
                connection.Open();
                transaction = connection.BeginTransaction();
                for (int index = 0; index < count; index++)
                {
                    // Example with three commands where the second fails: the first runs, the
                    // second reports failure, the transaction rolls back, and the third never
                    // runs.
                    if (!ExecuteNonQuery(commands[index], connection, transaction, operation, out affected, out error))
                    {
                        // The early return still passes through the finally block and the using
                        // block before leaving.
                        transaction.Rollback();
                        connection.Close();
                        return false;
                    }
                }
                // An exception from Commit is caught below and reported as a failure with the
                // operation label.
                transaction.Commit();
                success = true;
            }
            catch (System.Threading.ThreadAbortException abortException)
            {
                error = FormatError(operation, abortException);
                success = false;
            }
            catch (FbException fbException)
            {
                error = FormatError(operation, fbException);
                success = false;
            }
            catch (Exception exception)
            {
                error = FormatError(operation, exception);
                success = false;
            }
            finally
            {
                if (connection != null)
                    connection.Close();
            }
        }
        return success;
    }

    /// <summary>
    /// Same steps as TryExecuteBatch: one transaction, rollback on the first failing command,
    /// commit only after all succeed. Only the operation label differs, which changes only the
    /// error text.
    /// </summary>
    public static bool TryExecuteScripts(String[] commands, out String error)
    {
        error = null;
        Boolean success = false;
        int affected;
        String operation = StringResources.GetString(563523165);
        FbTransaction transaction = null;
        int count = commands.Length;
        using (FbConnection connection = CreateConnection())
        {
            try
            {
                connection.Open();
                transaction = connection.BeginTransaction();
                for (int index = 0; index < count; index++)
                {
                    // A false result from ExecuteNonQuery has already set error, so the rollback
                    // path returns without calling FormatError.
                    if (!ExecuteNonQuery(commands[index], connection, transaction, operation, out affected, out error))
                    {
                        transaction.Rollback();
                        connection.Close();
                        return false;
                    }
                }
                transaction.Commit();
                success = true;
            }
            catch (System.Threading.ThreadAbortException abortException)
            {
                error = FormatError(operation, abortException);
                success = false;
            }
            catch (FbException fbException)
            {
                error = FormatError(operation, fbException);
                success = false;
            }
            catch (Exception exception)
            {
                error = FormatError(operation, exception);
                success = false;
            }
            finally
            {
                if (connection != null)
                    connection.Close();
            }
        }
        return success;
    }

    /// <summary>
    /// Another copy of the transactional batch runner with its own operation label. Its ordering,
    /// rollback and empty-array behaviour match TryExecuteBatch.
    /// </summary>
    public static bool TryExecuteQueries(String[] commands, out String error)
    {
        error = null;
        Boolean success = false;
        int affected;
        String operation = StringResources.GetString(563523134);
        FbTransaction transaction = null;
        int count = commands.Length;
        using (FbConnection connection = CreateConnection())
        {
            try
            {
                // Open is inside the try, so an unreachable server yields false with formatted
                // error text rather than an exception.
                connection.Open();
                transaction = connection.BeginTransaction();
                for (int index = 0; index < count; index++)
                {
                    if (!ExecuteNonQuery(commands[index], connection, transaction, operation, out affected, out error))
                    {
                        transaction.Rollback();
                        connection.Close();
                        return false;
                    }
                }
                transaction.Commit();
                success = true;
            }
            catch (System.Threading.ThreadAbortException abortException)
            {
                error = FormatError(operation, abortException);
                success = false;
            }
            catch (FbException fbException)
            {
                error = FormatError(operation, fbException);
                success = false;
            }
            catch (Exception exception)
            {
                error = FormatError(operation, exception);
                success = false;
            }
            finally
            {
                if (connection != null)
                    connection.Close();
            }
        }
        return success;
    }

    /// <summary>
    /// Transactional batch runner identical to TryExecuteBatch apart from the operation label used
    /// in error messages.
    /// </summary>
    public static bool TryExecuteUpdates(String[] commands, out String error)
    {
        error = null;
        Boolean success = false;
        int affected;
        String operation = StringResources.GetString(563523091);
        FbTransaction transaction = null;
        int count = commands.Length;
        using (FbConnection connection = CreateConnection())
        {
            try
            {
                connection.Open();
                // Every command receives this transaction explicitly, which is what lets a later
                // failure undo earlier commands.
                transaction = connection.BeginTransaction();
                for (int index = 0; index < count; index++)
                {
                    if (!ExecuteNonQuery(commands[index], connection, transaction, operation, out affected, out error))
                    {
                        transaction.Rollback();
                        connection.Close();
                        return false;
                    }
                }
                transaction.Commit();
                success = true;
            }
            catch (System.Threading.ThreadAbortException abortException)
            {
                error = FormatError(operation, abortException);
                success = false;
            }
            catch (FbException fbException)
            {
                error = FormatError(operation, fbException);
                success = false;
            }
            catch (Exception exception)
            {
                error = FormatError(operation, exception);
                success = false;
            }
            finally
            {
                if (connection != null)
                    connection.Close();
            }
        }
        return success;
    }

    /// <summary>
    /// Transactional batch runner identical to TryExecuteBatch apart from its operation label. The
    /// affected counts of individual commands are not returned.
    /// </summary>
    public static bool TryExecuteCommands(String[] commands, out String error)
    {
        error = null;
        Boolean success = false;
        int affected;
        String operation = StringResources.GetString(563523081);
        FbTransaction transaction = null;
        int count = commands.Length;
        using (FbConnection connection = CreateConnection())
        {
            try
            {
                connection.Open();
                transaction = connection.BeginTransaction();
                for (int index = 0; index < count; index++)
                {
                    if (!ExecuteNonQuery(commands[index], connection, transaction, operation, out affected, out error))
                    {
                        transaction.Rollback();
                        connection.Close();
                        return false;
                    }
                }
                // Reaching Commit means every command in the array reported success.
                transaction.Commit();
                success = true;
            }
            catch (System.Threading.ThreadAbortException abortException)
            {
                error = FormatError(operation, abortException);
                success = false;
            }
            catch (FbException fbException)
            {
                error = FormatError(operation, fbException);
                success = false;
            }
            catch (Exception exception)
            {
                error = FormatError(operation, exception);
                success = false;
            }
            finally
            {
                if (connection != null)
                    connection.Close();
            }
        }
        return success;
    }
}
