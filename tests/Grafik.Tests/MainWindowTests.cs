using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

/// <summary>
/// The main window behind its start checks: it is built, never shown, so neither its Load checks
/// nor a schedule window's licence check run.
/// </summary>
[Collection("Database")]
public class MainWindowTests
{
    public MainWindowTests(TestDatabase db)
    {
        db.UseServer(db.Password, 3050);
    }

    private static object Call(object target, string name, params object[] args)
    {
        MethodInfo method = target.GetType().GetMethods(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public)
            .First(m => m.Name == name && m.GetParameters().Length == args.Length);
        return method.Invoke(target, args);
    }

    [Fact]
    public void OpenedMonthsGoToTheRecentListAndComeBackNextSession()
    {
        using (MainForm3 window = new MainForm3())
        {
            Call(window, "AddLeaveEntry", "Oddział R", new DateTime(2024, 5, 1));
            ToolStripMenuItem recent = (ToolStripMenuItem)typeof(MainForm3).GetField("recentFilesMenu", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(window);
            CalendarPage page = (CalendarPage)recent.DropDownItems[0].Tag;
            Assert.Equal("Oddział R", page.GetName());
            Assert.Equal(5, page.GetMonth());
            Assert.StartsWith("2024-05 - Oddział R", recent.DropDownItems[0].Text);
        }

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
