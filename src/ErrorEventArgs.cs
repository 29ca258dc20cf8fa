using System;

/// <summary>
/// Tells that master data was saved: the employee updates, the date of the months concerned, a
/// message and the roster (position) name. Any part may be missing.
/// </summary>
public sealed class ErrorEventArgs : EventArgs
{
    private readonly Grafik.DSGrafik.EmployeeUpdates updates;
    private readonly DateTime? date;
    private readonly string message;
    private readonly Exception error;
    private readonly string rosterName;

    public ErrorEventArgs(Grafik.DSGrafik.EmployeeUpdates updates, DateTime? date, string message, Exception error, string rosterName)
    {
        this.updates = updates;
        this.date = date;
        this.message = message;
        this.error = error;
        this.rosterName = rosterName;
    }

    public Grafik.DSGrafik.EmployeeUpdates GetUpdates()
    {
        return updates;
    }

    public bool HasDate()
    {
        return date.HasValue;
    }

    public DateTime GetDate()
    {
        return date.Value;
    }

    public string GetRosterName()
    {
        return rosterName;
    }
}

public delegate void ErrorHandler(object sender, ErrorEventArgs e);
