using System;
using Grafik;
using Grafik.DSGrafikTableAdapters;
using Xunit;

/// <summary>
/// The "Database" collection keeps these tests from running at the same time as each other or as
/// DialogTests. Some tests repoint the shared server connection.
/// </summary>
[Collection("Database")]
public class DatabaseTests
{
    private readonly TestDatabase db;

    public DatabaseTests(TestDatabase db)
    {
        this.db = db;
        // Every test starts on port 3050 because some tests switch the server and switch it back.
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
        // A server that cannot be reached fails every update task.
        db.UseServer(db.Password, 3051);
        // new bool[6] is six false values, one for each update task.
        Assert.Equal(new bool[6], new[]
        {
            new PatchSetOne().Execute(), new PatchSetTwo().Execute(), new PatchSetThree().Execute(), new PatchSetFour().Execute(),
            new ValidatedPatchSet().Execute(), new ScriptTransactionTask().Execute()
        });
    }

    [Fact]
    public void YearTableIsFilledThroughItsAdapter()
    {
        DSGrafik data = new DSGrafik();
        DataAdapterHost adapter = new DataAdapterHost();
        adapter.Connection = EmployeeDataAccess.GetConnection();
        int filled = adapter.Fill(data.ROK);
        // On a fresh DataSet, Fill returns the number of rows it added, so this equals the table's
        // row count.
        Assert.Equal(data.ROK.Rows.Count, filled);
        Assert.Contains(data.ROK, r => r.ROK == (short)DateTime.Today.Year);
    }

    [Fact]
    public void MonthOfShiftsIsWrittenAndReadBack()
    {
        string error;
        for (short day = 1; day <= 30; day++)
        {
            // The day is the shift number, and the duration is 480 + day minutes. The 30th shift
            // therefore has 510 minutes.
            Assert.True(EmployeeDataAccess.ExecuteShiftCommand(day, new TimeSpan(6, 0, 0), 480 + day, 2, out error), error);
        }
        bool exists;
        Assert.True(EmployeeDataAccess.ShiftExists(7, new TimeSpan(6, 0, 0), 487, 2, out exists, out error), error);
        Assert.True(exists);
        // Only the start time differs here, and this shift is not found, so the start time is part
        // of the match.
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
        // The values after error fill @p0 to @p3 in order.
        Assert.True(EmployeeDataAccess.ExecuteNonQuery(sql, "test", out affected, out error, "K1", "Anna Nowak", 160, 26), error);
        Assert.True(EmployeeDataAccess.ExecuteNonQuery(sql, "test", out affected, out error, "K2", "Jan Kowalski", 200, 0), error);

        EmployeeLeaveLoader one = new EmployeeLeaveLoader("K1", 2023);
        Assert.True(one.IsLoaded(), one.GetErrorMessage());
        Assert.Equal(TimeSpan.FromHours(160), one.GetVacation());
        Assert.Equal(TimeSpan.FromHours(26), one.GetAdditionalVacation());
        // OPIEKA is NULL and reads as zero.
        Assert.Equal(TimeSpan.Zero, one.GetCare());
        // Two employees are two rows: the per-year loader leaves the entitlements unset.
        Assert.Equal(TimeSpan.Zero, new EmployeeLeaveLoader(2023).GetVacation());
        // The summary loader adds up both employees' URLOP: 160 + 200 = 360. The 26 hours of
        // DOD_URLOP are not part of this sum.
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
            // The finally block points the connection back at the server, so later tests do not
            // run against the file.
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
            // The appended "x" makes the password wrong. Port 1 below leaves the server
            // unreachable.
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
        // The prefix is "S" followed by the resource number.
        Assert.StartsWith("S563535582: ", error);
    }

    [Fact]
    public void MonthScheduleIsReplacedReadAndDeleted()
    {
        string error;
        bool exists;
        DSGrafik.EmployeeTable rows = new DSGrafik.EmployeeTable();
        // Day 2 is added before day 1.
        foreach (short day in new short[] { 2, 1 })
        {
            rows.Rows.Add("Kasa", "Anna Nowak", 2024, 5, day, new TimeSpan(7, 0, 0), 480, "/", 1, 1);
        }
        Assert.True(EmployeeDataAccess.ReplaceMonthRows("Kasa", 2024, 5, rows, null, Department.Regular, null, out error), error);
        // A second save replaces the month: only the rows given then remain.
        rows.Rows.RemoveAt(0);
        Assert.True(EmployeeDataAccess.ReplaceMonthRows("Kasa", 2024, 5, null, rows, Department.Regular, null, out error), error);

        DSGrafik.EmployeeTable read;
        Assert.True(EmployeeDataAccess.LoadMonthRows("Kasa", (short)2024, (short)5, out read, out error), error);
        Assert.Equal(1, read.Rows.Count);
        Assert.Equal(new TimeSpan(7, 0, 0), read[0].POCZ_PRACY);
        Assert.True(EmployeeDataAccess.ScheduleExists("Kasa", 2024, 5, out exists, out error), error);
        Assert.True(exists);
        // Month 6 was never saved.
        Assert.True(EmployeeDataAccess.ScheduleExists("Kasa", 2024, 6, out exists, out error), error);
        Assert.False(exists);

        Assert.True(EmployeeDataAccess.DeleteMonth("Kasa", 2024, 5, out error), error);
        Assert.True(EmployeeDataAccess.ScheduleExists("Kasa", 2024, 5, out exists, out error), error);
        Assert.False(exists);
    }

    [Fact]
    public void MonthClosedIsThenReportedClosed()
    {
        string error;
        bool closed;
        // Closing is per department and month. April stays open after March is closed.
        Assert.True(EmployeeDataAccess.IsMonthClosed("Magazyn", 2024, 3, out closed, out error), error);
        Assert.False(closed);
        Assert.True(EmployeeDataAccess.CloseMonth("Magazyn", 2024, 3, out error), error);
        Assert.True(EmployeeDataAccess.IsMonthClosed("Magazyn", 2024, 3, out closed, out error), error);
        Assert.True(closed);
        Assert.True(EmployeeDataAccess.IsMonthClosed("Magazyn", 2024, 4, out closed, out error), error);
        Assert.False(closed);
    }

    [Fact]
    public void ProfileIdIsSavedReadBackAndDeleted()
    {
        string error;
        int id;
        bool found;
        Assert.True(EmployeeDataAccess.ReadProfileId(out id, out error), error);
        // -1 means no profile id is stored.
        Assert.Equal(-1, id);
        Assert.True(EmployeeDataAccess.SaveProfileId(4711, out error), error);
        Assert.True(EmployeeDataAccess.ReadProfileId(out id, out error), error);
        Assert.Equal(4711, id);
        // The lock owner of the current year is the saved profile id. For 1990 nothing is found.
        Assert.Equal(4711, EmployeeDataAccess.GetLockOwnerId(DateTime.Today.Year, out found, out error));
        Assert.True(found);
        EmployeeDataAccess.GetLockOwnerId(1990, out found, out error);
        Assert.False(found);
        Assert.True(EmployeeDataAccess.DeleteProfileId(out error), error);
        Assert.True(EmployeeDataAccess.ReadProfileId(out id, out error), error);
        Assert.Equal(-1, id);
    }

    [Fact]
    public void TemplateTableRoundTrip()
    {
        string error;
        DSGrafik.TemplateTable table;
        Assert.True(EmployeeDataAccess.LoadTemplateTable(out table, out error), error);
        table.Rows.Add("Recepcja", "Dwie zmiany", "T", "opis", 7L);
        Assert.True(EmployeeDataAccess.SaveTemplateTable(table, out error), error);
        // This marks the row unchanged, so the rename that follows is saved as an update of the
        // stored row.
        table.AcceptChanges();
        table[0].NAZWA_STANOWISKA = "Portiernia";
        Assert.True(EmployeeDataAccess.SaveTemplateTable(table, out error), error);

        DSGrafik.TemplateTable read;
        Assert.True(EmployeeDataAccess.LoadTemplateTable(out read, out error), error);
        Assert.Equal(1, read.Rows.Count);
        Assert.Equal("Portiernia", read[0].NAZWA_STANOWISKA);
        Assert.Equal(7L, read[0].ID_SZABLONU);
        DSGrafik.ScheduleDataSet positions = new DSGrafik.ScheduleDataSet();
        Assert.True(EmployeeDataAccess.LoadPositions(positions, out error), error);
        Assert.Contains(positions, p => p.NAZWA == "Portiernia");

        // Delete only marks the row. The save that follows removes it from the database.
        read[0].Delete();
        Assert.True(EmployeeDataAccess.SaveTemplateTable(read, out error), error);
        Assert.True(EmployeeDataAccess.LoadTemplateTable(out read, out error), error);
        Assert.Equal(0, read.Rows.Count);
    }

    [Fact]
    public void AssignmentOfAMonthIsTheLatestDatedOnOrBeforeIt()
    {
        string error;
        bool exists;
        Assert.True(EmployeeDataAccess.SaveEntry("Ewa Lis", new DateTime(2024, 3, 1), 160, 0, 16, 8, 8, (float)Assignment.POL_ETATU, 8, 8, out error), error);
        Assert.True(EmployeeDataAccess.NameExists("Ewa Lis", out exists, out error), error);
        Assert.True(exists);
        int affected;
        Assert.True(EmployeeDataAccess.ExecuteNonQuery("INSERT INTO WYMIAR_CZASU_PRACY (IMIE_NAZWISKO, DATA, WYMIAR) VALUES ('Ewa Lis', '2024-06-10', 120)", "test", out affected, out error), error);

        Assignment[] assignments;
        string[] names = { "Ewa Lis", "Nikt" };
        // February is before the first dated entry (1 March), so both names come back NIENZNANY.
        // "Nikt" has no entries at all.
        Assert.True(EmployeeDataAccess.GetAssignments(names, 2024, 2, out assignments, out error), error);
        Assert.Equal(new[] { Assignment.NIEZNANY, Assignment.NIEZNANY }, assignments);
        Assert.True(EmployeeDataAccess.GetAssignments(names, 2024, 5, out assignments, out error), error);
        Assert.Equal(new[] { Assignment.POL_ETATU, Assignment.NIEZNANY }, assignments);
        Assert.True(EmployeeDataAccess.GetAssignments(names, 2024, 6, out assignments, out error), error);
        // The entry dated 10 June already counts for June. Its WYMIAR of 120 comes back as the
        // Assignment value.
        Assert.Equal((Assignment)120, assignments[0]);
    }

    [Fact]
    public void DutyHoursOfAYearComeAsTwelveMonthsAndAreReplacedOnSave()
    {
        string error;
        // A year with nothing stored still gives twelve rows of zeros. Rows[4] is May.
        DSGrafik.EmployeeUpdates updates = EmployeeDataAccess.LoadEmployeeUpdates(2031, out error);
        Assert.Equal(12, updates.Rows.Count);
        Assert.Equal((short)0, updates.Rows[4]["PON_WT"]);
        updates.Rows[4]["PON_WT"] = (short)12;
        Assert.True(EmployeeDataAccess.SaveEmployeeUpdates(updates, out error), error);

        updates = EmployeeDataAccess.LoadEmployeeUpdates(2031, out error);
        Assert.Equal(12, updates.Rows.Count);
        // The row is found by MIESIAC, so the check does not depend on row order after the reload.
        Assert.Equal((short)12, updates.Select("MIESIAC = 5")[0]["PON_WT"]);
        bool exists;
        // Saving the duty hours also creates the year.
        Assert.True(EmployeeDataAccess.YearExists(2031, out exists, out error), error);
        Assert.True(exists);
    }

    [Fact]
    public void RecipientChangesOnlyWhileItHoldsTheValuesTheDialogStartedFrom()
    {
        int affected;
        string error;
        Assert.True(EmployeeDataAccess.ExecuteNonQuery("INSERT INTO EMAIL_ODBIORCA (ADRES_EMAIL, IMIE) VALUES ('a@b.pl', 'Ala')", "test", out affected, out error), error);
        // The old values passed ("Ela") differ from the stored "Ala", so no row changes. The
        // update takes effect only when every old value matches.
        Assert.True(EmployeeDataAccess.UpdateRecipient("a@b.pl", "Ola", "", "", "a@b.pl", "Ela", "", "", out affected, out error), error);
        Assert.Equal(0, affected);
        Assert.True(EmployeeDataAccess.UpdateRecipient("c@d.pl", "Ola", "", "", "a@b.pl", "Ala", "", "", out affected, out error), error);
        Assert.Equal(1, affected);

        DSGrafik.EMAIL_ODBIORCADataTable read;
        Assert.True(EmployeeDataAccess.LoadRecipientByEmail(out read, "c@d.pl", out error), error);
        Assert.Equal("Ola", read[0].IMIE);
        Assert.True(EmployeeDataAccess.DeleteRecipient("c@d.pl", out affected, out error), error);
        Assert.Equal(1, affected);
    }
}
