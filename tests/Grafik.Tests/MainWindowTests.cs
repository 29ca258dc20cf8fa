using System;
using Xunit;

/// <summary>
/// The main window's session: the months open at the close are reopened at the next start.
/// </summary>
[Collection("Database")]
public class MainWindowTests
{
    public MainWindowTests(TestDatabase db)
    {
        db.UseServer(db.Password, 3050);
    }

    [Fact]
    public void MonthsOpenAtCloseComeBackNextSession()
    {
        ItemCollection open = new ItemCollection();
        open.AddItem(new DatedEntry("Oddział R", new DateTime(2024, 5, 1)));
        DateTime closedAt = new DateTime(2024, 5, 31, 17, 0, 0);
        Assert.True(new ScheduleStore(closedAt, true, open, true).SaveEntries());
        ScheduleStore next = new ScheduleStore(true);
        Assert.Equal(closedAt, next.GetLastUpdated());
        Assert.True(next.IsEnabled());
        Assert.Equal("Oddział R", next.GetWorkTimeRows()[0].IMIE_NAZWISKO);
        Assert.Equal(new DateTime(2024, 5, 1), next.GetEntries().GetItem(0).GetDate());
    }
}
