using System;
using System.Data;
using FirebirdSql.Data.FirebirdClient;
using Grafik;

internal sealed partial class EmployeeDataAccess
{
    #region POŁĄCZENIE

    /// <summary>
    /// The connection that table adapters share; CloseConnection ends it when the program closes.
    /// </summary>
    private static FbConnection sharedConnection;

    /// <summary>
    /// With the custom or relay protocol the server, database path, port, user and password come
    /// from the settings (address, host, port, user, password). With no protocol the database is
    /// the file beside the program, opened through the embedded engine.
    /// </summary>
    public static string GetConnectionString()
    {
        FbConnectionStringBuilder builder = new FbConnectionStringBuilder();
        builder.Charset = "UTF8";
        builder.Dialect = 3;
        builder.Port = SettingsStore.GetPort();
        if (SettingsStore.GetNotify() || SettingsStore.GetCompact())
        {
            builder.DataSource = SettingsStore.GetTitle();
            builder.Database = SettingsStore.GetSubtitle();
            builder.UserID = SettingsStore.GetFooter();
            builder.Password = SettingsStore.GetHeader();
        }
        else
        {
            builder.ServerType = FbServerType.Embedded;
            builder.ClientLibrary = Environment.OSVersion.Platform == PlatformID.Unix ? "libfbclient.so.2" : "fbclient";
            builder.Database = AppDomain.CurrentDomain.BaseDirectory + StringResources.GetString(563490545);
            builder.UserID = "SYSDBA";
        }
        return builder.ToString();
    }

    public static FbConnection CreateConnection()
    {
        return new FbConnection(GetConnectionString());
    }

    /// <summary>
    /// The shared connection, made anew when the settings point elsewhere. It is left closed: the
    /// adapters open and close it around each fill.
    /// </summary>
    public static FbConnection GetConnection()
    {
        string connectionString = GetConnectionString();
        if (sharedConnection == null || sharedConnection.ConnectionString != connectionString)
        {
            CloseConnection();
            sharedConnection = new FbConnection(connectionString);
        }
        return sharedConnection;
    }

    public static void CloseConnection()
    {
        if (sharedConnection != null)
        {
            sharedConnection.Dispose();
            sharedConnection = null;
        }
        FbConnection.ClearAllPools();
    }

    public static FbCommand CreateCommand(string sql, FbConnection connection, FbTransaction transaction)
    {
        return new FbCommand(sql, connection, transaction);
    }

    /// <summary>
    /// The message every failure reports: the operation's name, then the error's own text.
    /// </summary>
    public static string FormatError(string context, Exception e)
    {
        return context + ": " + e.Message;
    }

    #endregion

    #region WYKONANIE POLECEŃ

    /// <summary>
    /// Values are bound to the parameters @p0, @p1, ... of the statement in the order given.
    /// </summary>
    private static FbCommand CreateCommand(string sql, FbConnection connection, FbTransaction transaction, object[] values)
    {
        FbCommand command = CreateCommand(sql, connection, transaction);
        for (int i = 0; i < values.Length; i++)
        {
            command.Parameters.AddWithValue("@p" + i, values[i] ?? DBNull.Value);
        }
        return command;
    }

    public static bool ExecuteScalar(string sql, string context, out object result, out string error, params object[] values)
    {
        result = null;
        error = null;
        try
        {
            using (FbConnection connection = CreateConnection())
            {
                connection.Open();
                using (FbCommand command = CreateCommand(sql, connection, null, values))
                {
                    result = command.ExecuteScalar();
                }
            }
            return true;
        }
        catch (Exception e)
        {
            error = FormatError(context, e);
            return false;
        }
    }

    public static bool ExecuteScalar(string sql, FbConnection connection, FbTransaction transaction, string context, out object result, out string error)
    {
        result = null;
        error = null;
        try
        {
            using (FbCommand command = CreateCommand(sql, connection, transaction))
            {
                result = command.ExecuteScalar();
            }
            return true;
        }
        catch (Exception e)
        {
            error = FormatError(context, e);
            return false;
        }
    }

    public static bool ExecuteNonQuery(string sql, string context, out int affected, out string error, params object[] values)
    {
        affected = 0;
        error = null;
        try
        {
            using (FbConnection connection = CreateConnection())
            {
                connection.Open();
                using (FbCommand command = CreateCommand(sql, connection, null, values))
                {
                    affected = command.ExecuteNonQuery();
                }
            }
            return true;
        }
        catch (Exception e)
        {
            error = FormatError(context, e);
            return false;
        }
    }

    public static bool ExecuteNonQuery(string sql, FbConnection connection, FbTransaction transaction, string context, out int affected, out string error)
    {
        affected = 0;
        error = null;
        try
        {
            using (FbCommand command = CreateCommand(sql, connection, transaction))
            {
                affected = command.ExecuteNonQuery();
            }
            return true;
        }
        catch (Exception e)
        {
            error = FormatError(context, e);
            return false;
        }
    }

    /// <summary>
    /// The reader owns its connection: closing the reader closes the connection.
    /// </summary>
    public static bool ExecuteReader(string sql, string context, out FbDataReader reader, out string error)
    {
        reader = null;
        error = null;
        FbConnection connection = CreateConnection();
        try
        {
            connection.Open();
            reader = CreateCommand(sql, connection, null).ExecuteReader(CommandBehavior.CloseConnection);
            return true;
        }
        catch (Exception e)
        {
            connection.Dispose();
            error = FormatError(context, e);
            return false;
        }
    }

    public static bool ExecuteReader(string sql, string context, FbConnection connection, FbTransaction transaction, out FbDataReader reader, out string error)
    {
        reader = null;
        error = null;
        try
        {
            reader = CreateCommand(sql, connection, transaction).ExecuteReader();
            return true;
        }
        catch (Exception e)
        {
            error = FormatError(context, e);
            return false;
        }
    }

    /// <summary>
    /// Fills the table through a data adapter; columns are matched by name.
    /// </summary>
    private static bool FillTable(DataTable table, string sql, string context, out string error, params object[] values)
    {
        error = null;
        try
        {
            using (FbConnection connection = CreateConnection())
            using (FbDataAdapter adapter = new FbDataAdapter(CreateCommand(sql, connection, null, values)))
            {
                adapter.Fill(table);
            }
            return true;
        }
        catch (Exception e)
        {
            error = FormatError(context, e);
            return false;
        }
    }

    #endregion

    #region PLAN

    /// <summary>
    /// The id of the work template assigned to the position kod; -1 when none is. The template
    /// holds for every month, so rok and miesiac do not narrow the search.
    /// </summary>
    private static bool FindScheduleId(string kod, short rok, short miesiac, out long idPlanu, out string blad)
    {
        idPlanu = -1;
        object id;
        bool ret = ExecuteScalar("SELECT ID_SZABLONU FROM STANOWISKO_SZABLON_PRACY WHERE NAZWA_STANOWISKA = @p0", "szablon stanowiska", out id, out blad, kod);
        if (ret && id != null && id != DBNull.Value) idPlanu = Convert.ToInt64(id);
        return ret;
    }

    public static bool YearExists(short rok, out bool istnieje, out string blad)
    {
        object ile;
        bool ret = ExecuteScalar("SELECT COUNT(*) FROM ROK WHERE ROK = @p0", "rok", out ile, out blad, rok);
        istnieje = ret && Convert.ToInt32(ile) > 0;
        return ret;
    }

    #endregion

    #region URLOPY I GODZINY

    private const string UrlopySql = "SELECT KOD, IMIE_NAZWISKO, ROK, URLOP, DOD_URLOP, OPIEKA, BADANIA, SZKOLENIA FROM PRACOWNIK_DATA WHERE ROK = @p0";
    private const string UrlopySumaSql = "SELECT SUM(URLOP) AS URLOP, SUM(DOD_URLOP) AS DOD_URLOP, SUM(OPIEKA) AS OPIEKA, SUM(BADANIA) AS BADANIA, SUM(SZKOLENIA) AS SZKOLENIA FROM PRACOWNIK_DATA WHERE ROK = @p0";

    /// <summary>
    /// Leave entitlements (hours) of the year, one row per employee.
    /// </summary>
    public static bool wczytaj_urlopy(short rok, out DSGrafik.EmployeeDataTable tabela, out string blad)
    {
        tabela = new DSGrafik.EmployeeDataTable();
        return FillTable(tabela, UrlopySql, "urlopy", out blad, rok);
    }

    public static bool wczytaj_urlopy(string kod, short rok, out DSGrafik.EmployeeDataTable tabela, out string blad)
    {
        tabela = new DSGrafik.EmployeeDataTable();
        return FillTable(tabela, UrlopySql + " AND KOD = @p1", "urlopy", out blad, rok, kod);
    }

    /// <summary>
    /// The entitlements summed into one row (all employees, or every row of the one employee).
    /// </summary>
    public static bool wczytaj_urlopy_suma(short rok, out DSGrafik.EmployeeDataTable tabela, out string blad)
    {
        tabela = new DSGrafik.EmployeeDataTable();
        return FillTable(tabela, UrlopySumaSql, "suma urlopów", out blad, rok);
    }

    public static bool wczytaj_urlopy_suma(string kod, short rok, out DSGrafik.EmployeeDataTable tabela, out string blad)
    {
        tabela = new DSGrafik.EmployeeDataTable();
        return FillTable(tabela, UrlopySumaSql + " AND KOD = @p1", "suma urlopów", out blad, rok, kod);
    }

    private const string GodzinySql = "SELECT IMIE_NAZWISKO, ROK, MIESIAC, DZIEN, RODZAJ_PRACY, ILE_GODZ FROM HOURS_NEW WHERE ";

    /// <summary>
    /// Logged time (HOURS_NEW) of a year, a month or a range of months, for everyone or for one
    /// account (IMIE_NAZWISKO).
    /// </summary>
    public static bool LoadHours(short rok, out DSGrafik.HoursTable tabela, out string blad)
    {
        tabela = new DSGrafik.HoursTable();
        return FillTable(tabela, GodzinySql + "ROK = @p0", "godziny", out blad, rok);
    }

    public static bool LoadHours(string konto, short rok, out DSGrafik.HoursTable tabela, out string blad)
    {
        tabela = new DSGrafik.HoursTable();
        return FillTable(tabela, GodzinySql + "ROK = @p0 AND IMIE_NAZWISKO = @p1", "godziny", out blad, rok, konto);
    }

    public static bool LoadHours(short rok, byte miesiac, out DSGrafik.HoursTable tabela, out string blad)
    {
        tabela = new DSGrafik.HoursTable();
        return FillTable(tabela, GodzinySql + "ROK = @p0 AND MIESIAC = @p1", "godziny", out blad, rok, (short)miesiac);
    }

    public static bool LoadHours(string konto, short rok, byte miesiac, out DSGrafik.HoursTable tabela, out string blad)
    {
        tabela = new DSGrafik.HoursTable();
        return FillTable(tabela, GodzinySql + "ROK = @p0 AND MIESIAC = @p1 AND IMIE_NAZWISKO = @p2", "godziny", out blad, rok, (short)miesiac, konto);
    }

    public static bool LoadHours(short rok, byte miesiac, short rok2, byte miesiac2, out DSGrafik.HoursTable tabela, out string blad)
    {
        return LoadHours(null, rok, miesiac, rok2, miesiac2, out tabela, out blad);
    }

    /// <summary>
    /// Months from rok/miesiac to rok2/miesiac2, both included; a null account means everyone.
    /// </summary>
    public static bool LoadHours(string konto, short rok, byte miesiac, short rok2, byte miesiac2, out DSGrafik.HoursTable tabela, out string blad)
    {
        tabela = new DSGrafik.HoursTable();
        return FillTable(tabela, GodzinySql + "ROK * 12 + MIESIAC BETWEEN @p0 AND @p1 AND (CAST(@p2 AS VARCHAR(100)) IS NULL OR IMIE_NAZWISKO = @p2)", "godziny", out blad,
            rok * 12 + miesiac, rok2 * 12 + miesiac2, konto);
    }

    #endregion
}
