using System;
using System.Diagnostics;
using System.IO;
using System.Text.RegularExpressions;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// A fresh database on the local Firebird server, made through the program's own path
/// (CreateDatabaseFile, then the update tasks), with the connection settings pointing at it.
/// </summary>
public sealed class TestDatabase : IDisposable
{
    public readonly string Password;
    public readonly string Path;
    public readonly bool Created;
    public readonly string CreateError;
    public readonly bool[] Patched;

    public TestDatabase()
    {
        string text = File.ReadAllText("/etc/firebird/3.0/SYSDBA.password");
        Password = Regex.Match(text, "ISC_PASSWORD=\"?([^\"\\r\\n]*)").Groups[1].Value;
        string folder = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "grafik-tests-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(folder);
        Process.Start("chmod", "777 " + folder).WaitForExit();
        Path = System.IO.Path.Combine(folder, "grafik.fdb");
        UseServer(Password, 3050);
        string error;
        Created = EmployeeDataAccess.CreateDatabaseFile(out error);
        CreateError = error;
        Patched = new bool[]
        {
            new PatchSetOne().Execute(), new PatchSetTwo().Execute(), new PatchSetThree().Execute(), new PatchSetFour().Execute()
        };
    }

    /// <summary>
    /// The custom protocol: the server on this machine, the test database, SYSDBA.
    /// </summary>
    public void UseServer(string password, int port)
    {
        SettingsStore.SetNotify(true);
        SettingsStore.SetTitle("127.0.0.1");
        SettingsStore.SetSubtitle(Path);
        SettingsStore.SetPort(port);
        SettingsStore.SetFooter("SYSDBA");
        SettingsStore.SetHeader(password);
    }

    public void Dispose()
    {
        EmployeeDataAccess.CloseConnection();
        string error;
        EmployeeDataAccess.DropDatabaseFile(out error);
        Directory.Delete(System.IO.Path.GetDirectoryName(Path), true);
    }
}

/// <summary>
/// The test classes that use the database share one; the connection settings are static, so no
/// tests run in parallel.
/// </summary>

[Xunit.CollectionDefinition("Database")]
public sealed class DatabaseCollection : Xunit.ICollectionFixture<TestDatabase>
{
}
