using System;
using Grafik;
using Grafik.DSGrafikTableAdapters;
using Xunit;

public class DatabaseTests : IClassFixture<TestDatabase>
{
    private readonly TestDatabase db;

    public DatabaseTests(TestDatabase db)
    {
        this.db = db;
        db.UseServer(db.Password, 3050);
    }

    [Fact]
    public void SchemaIsCreatedOnAnEmptyDatabaseByTheUpdateTasks()
    {
        Assert.True(db.Created, db.CreateError);
        Assert.Equal(new[] { true, true, true, true }, db.Patched);
        bool exists;
        string error;
        Assert.True(EmployeeDataAccess.YearExists((short)DateTime.Today.Year, out exists, out error), error);
        Assert.True(exists);
    }

    [Fact]
    public void YearTableIsFilledThroughItsAdapter()
    {
        DSGrafik data = new DSGrafik();
        DataAdapterHost adapter = new DataAdapterHost();
        adapter.Connection = EmployeeDataAccess.GetConnection();
        Assert.Equal(1, adapter.Fill(data.ROK));
        Assert.Equal((short)DateTime.Today.Year, data.ROK[0].ROK);
    }

    [Fact]
    public void MonthOfShiftsIsWrittenAndReadBack()
    {
        string error;
        for (short day = 1; day <= 30; day++)
        {
            Assert.True(EmployeeDataAccess.ExecuteShiftCommand(day, new TimeSpan(6, 0, 0), 480 + day, 2, out error), error);
        }
        bool exists;
        Assert.True(EmployeeDataAccess.ShiftExists(7, new TimeSpan(6, 0, 0), 487, 2, out exists, out error), error);
        Assert.True(exists);
        Assert.True(EmployeeDataAccess.ShiftExists(7, new TimeSpan(7, 0, 0), 487, 2, out exists, out error), error);
        Assert.False(exists);

        DSGrafik.ScheduleDataSet2 shifts;
        Assert.True(EmployeeDataAccess.LoadShiftData(out shifts, out error), error);
        Assert.Equal(30, shifts.Rows.Count);
        Assert.Equal(30, shifts[29].NR_ZMIANY);
        Assert.Equal(new TimeSpan(6, 0, 0), shifts[29].POCZ_PRACY);
        Assert.Equal(510, shifts[29].CZAS_PRACY);
        Assert.Equal(2, shifts[29].ILE_PRAC);
    }

    [Fact]
    public void LeaveEntitlementsAreReadFromEmployeeData()
    {
        int affected;
        string error;
        string sql = "INSERT INTO PRACOWNIK_DATA (KOD, IMIE_NAZWISKO, ROK, URLOP, DOD_URLOP, OPIEKA) VALUES (@p0, @p1, 2023, @p2, @p3, NULL)";
        Assert.True(EmployeeDataAccess.ExecuteNonQuery(sql, "test", out affected, out error, "K1", "Anna Nowak", 160, 26), error);
        Assert.True(EmployeeDataAccess.ExecuteNonQuery(sql, "test", out affected, out error, "K2", "Jan Kowalski", 200, 0), error);

        EmployeeLeaveLoader one = new EmployeeLeaveLoader("K1", 2023);
        Assert.True(one.IsLoaded(), one.GetErrorMessage());
        Assert.Equal(TimeSpan.FromHours(160), one.GetVacation());
        Assert.Equal(TimeSpan.FromHours(26), one.GetAdditionalVacation());
        Assert.Equal(TimeSpan.Zero, one.GetCare());
        // Two employees are two rows: the per-year loader leaves the entitlements unset.
        Assert.Equal(TimeSpan.Zero, new EmployeeLeaveLoader(2023).GetVacation());
        Assert.Equal(TimeSpan.FromHours(360), new EmployeeLeaveSummaryLoader(2023).GetVacation());
    }

    [Fact]
    public void WithoutProtocolTheDatabaseIsTheFileBesideTheProgram()
    {
        string error;
        string file = AppDomain.CurrentDomain.BaseDirectory + StringResources.GetString(563490545);
        try
        {
            SettingsStore.SetNotify(false);
            Assert.True(EmployeeDataAccess.CreateDatabaseFile(out error), error);
            Assert.True(System.IO.File.Exists(file));
            Assert.True(EmployeeDataAccess.DropDatabaseFile(out error), error);
        }
        finally
        {
            db.UseServer(db.Password, 3050);
        }
    }

    [Fact]
    public void FailuresAreReportedWithTheOperationName()
    {
        string error;
        bool exists;
        DSGrafik.ScheduleDataSet2 shifts;
        try
        {
            db.UseServer(db.Password + "x", 3050);
            Assert.False(EmployeeDataAccess.ShiftExists(1, TimeSpan.Zero, 60, 1, out exists, out error));
            Assert.StartsWith("zmiana dnia - sprawdzenie istnienia: ", error);
            Assert.False(new EmployeeLeaveLoader(2023).IsLoaded());

            db.UseServer(db.Password, 1);
            Assert.False(EmployeeDataAccess.LoadShiftData(out shifts, out error));
            Assert.StartsWith("wyszukaj wszystkie zmiany: ", error);
        }
        finally
        {
            db.UseServer(db.Password, 3050);
        }
        // SQL hidden behind StringResources ends in the database's own error.
        Assert.False(EmployeeDataAccess.TestQuery(out error));
        Assert.StartsWith("S563535582: ", error);
    }
}
