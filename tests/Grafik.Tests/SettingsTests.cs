using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

/// <summary>
/// The settings file lies beside the test assembly; each test starts and ends without it, and
/// without any licence configuration.
/// </summary>
public class SettingsTests : IDisposable
{
    /// <summary>
    /// AppDomain.BaseDirectory ends with a directory separator, so plain concatenation gives a path
    /// inside the test assembly's folder.
    /// </summary>
    static readonly string SettingsFile = AppDomain.CurrentDomain.BaseDirectory + "Grafik.settings.xml";

    public SettingsTests()
    {
        // File.Delete does not throw for a missing file, so this also runs on a clean folder.
        File.Delete(SettingsFile);
        // Licence state is static, so each test starts with no configuration loaded.
        SettingsHub.ResetToDefaults();
    }

    public void Dispose()
    {
        File.Delete(SettingsFile);
        // The settings are static and shared by every test in the process, so each value changed
        // here is put back to the value the other tests start from.
        SettingsStore.SetLevel(10);
        SettingsStore.SetMode(ActivityMode.Simple);
        SettingsStore.SetUserName(string.Empty);
        SettingsStore.SetPort(3050);
        SettingsStore.SetNightStart(new TimeSpan(22, 0, 0));
        SettingsStore2.IntegerValues(false);
        SettingsStore2.TimesheetShowsHours(true);
        // MinValue never beats today, so the expiry count goes back to today's date alone.
        Clock.SetNow(DateTime.MinValue);
    }

    [Fact]
    public void SettingsOptionsAndRecentListAreReadBackAtTheNextStart()
    {
        SettingsXmlStore store = new SettingsXmlStore(true);
        SettingsStore.SetLevel(4);
        SettingsStore.SetMode(ActivityMode.Secondary);
        SettingsStore.SetUserName("anna");
        SettingsStore.SetPort(3051);
        SettingsStore.SetNightStart(new TimeSpan(23, 45, 0));
        // The settings are saved first, so the history and options saves that follow must each
        // keep the sections already in the file.
        store.SaveSettings();
        // A later store saving its own section keeps the settings already in the file.
        new HistoryQueue(4, true).AddEntry(new DateTime(2024, 5, 17), "A");
        OptionsXmlStore options = new OptionsXmlStore(true);
        SettingsStore2.IntegerValues(true);
        SettingsStore2.TimesheetShowsHours(false);
        options.SaveOptions();
        SettingsStore2.IntegerValues(false);
        SettingsStore2.TimesheetShowsHours(true);
        // A store built with true reads the file, so the values set just before are replaced by
        // the saved ones.
        new OptionsXmlStore(true);
        Assert.True(SettingsStore2.IntegerValues());
        Assert.False(SettingsStore2.TimesheetShowsHours());

        // The in-memory values go back to defaults so the asserts below can only pass by reading
        // the file.
        SettingsStore.SetLevel(10);
        SettingsStore.SetMode(ActivityMode.Simple);
        SettingsStore.SetUserName(string.Empty);
        SettingsStore.SetPort(3050);
        new SettingsXmlStore(true);

        Assert.Equal(4, SettingsStore.GetLevel());
        Assert.Equal(ActivityMode.Secondary, SettingsStore.GetMode());
        Assert.Equal("anna", SettingsStore.GetUserName());
        Assert.Equal(3051, SettingsStore.GetPort());
        // Only the hour of the night start comes back: 23:45 is saved and read as 23:00.
        Assert.Equal(new TimeSpan(23, 0, 0), SettingsStore.GetNightStart());
        // The history entry written by its own store survives the options save made after it.
        Assert.Equal("A", new HistoryQueue(4, true).GetEntry(0).GetLabel());
    }

    [Fact]
    public void RecentListDropsTheOldestAndMovesAReopenedMonthToTheEnd()
    {
        HistoryQueue queue = new HistoryQueue(3, true);
        queue.AddEntry(new DateTime(2024, 1, 9), "A");
        queue.AddEntry(new DateTime(2024, 2, 1), "A");
        queue.AddEntry(new DateTime(2024, 3, 1), "B");
        queue.AddEntry(new DateTime(2024, 1, 20), "A");
        queue.AddEntry(new DateTime(2024, 4, 1), "B");

        HistoryQueue next = new HistoryQueue(3, true);
        Assert.Equal(3, next.GetCount());
        Assert.Equal(new[] { "2024-03 B", "2024-01 A", "2024-04 B" },
            Enumerable.Range(0, 3).Select(i => next.GetEntry((byte)i))
                .Select(m => m.GetCreated().ToString("yyyy-MM") + " " + m.GetLabel()));
        Assert.Equal(1, next.GetEntry(1).GetCreated().Day);
    }

    [Fact]
    public void WindowBoundsSavedAtCloseAreReadAtTheNextStart()
    {
        using (ToolWindow window = new ToolWindow())
        {
            window.Bounds = new System.Drawing.Rectangle(40, 30, 500, 320);
            new LayoutXmlStore(true).SaveLayout(window);
            // The file is read once a process: the next start is a store that has not read it yet.
            typeof(LayoutXmlStore).GetField("b_isFormActionRunned", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, false);
            new LayoutXmlStore(true);
            Assert.Equal(new System.Drawing.Rectangle(40, 30, 500, 320), WindowLayouts.GetWindowBounds(window));
        }
    }

    [Fact]
    public void WithoutConfigurationNothingIsLoadedAndTheLicenceCountsAsExpired()
    {
        // With no configuration present, ReloadSettings leaves the hub unloaded.
        new ConfigReader(true).ReloadSettings();
        Assert.False(SettingsHub.IsLoaded());
        Assert.False(SettingsHub.IsEnabledSetting());
        Assert.True(string.IsNullOrEmpty(SettingsHub.GetOwner()));
        Assert.True(SettingsHub.GetExpiry() < DateTime.Now);
        Assert.True(SettingsHub.DaysUntilExpiry() < 0);
    }

    [Fact]
    public void WithoutConfigurationTheAgreementMustBeConfirmedBeforeItIsAccepted()
    {
        new ConfigReader(true).ReloadSettings();
        using (PrintPreviewForm form = new PrintPreviewForm(SettingsHub.IsEnabledSetting()))
        {
            CheckBox confirm = form.Controls.OfType<CheckBox>().Single();
            Button ok = form.Controls.OfType<Button>().Single(b => b.DialogResult == DialogResult.OK);
            bool okBeforeConfirming = true;
            // ShowDialog blocks, so the dialog is driven from Shown: the OK state is read before
            // the box is ticked, then OK is clicked.
            form.Shown += (s, e) => { okBeforeConfirming = ok.Enabled; confirm.Checked = true; ok.PerformClick(); };
            Assert.Equal(DialogResult.OK, form.ShowDialog());
            Assert.False(okBeforeConfirming);
        }
    }

    [Fact]
    public void ExpiryIsCountedFromTheLaterOfTodayAndTheSessionClock()
    {
        // Worked: payment yesterday gives -1; a clock 10 days ahead gives -11; a clock 10 days
        // back loses to today and gives -1 again.
        SettingsHub.LoadSettings(new ConfigData { PaymentDate = DateTime.Today.AddDays(-1) });
        Assert.Equal(-1, SettingsHub.DaysUntilExpiry());
        Clock.SetNow(DateTime.Today.AddDays(10));
        Assert.Equal(-11, SettingsHub.DaysUntilExpiry());
        Clock.SetNow(DateTime.Today.AddDays(-10));
        Assert.Equal(-1, SettingsHub.DaysUntilExpiry());
        // Leaves the hub without licence data for whatever runs next.
        SettingsHub.ResetToDefaults();
    }

    [Fact]
    public void LicenceFormAsksAgainForTextItCannotRead()
    {
        // Plain text and two well-formed Base64 strings; the form must refuse every one of them.
        foreach (string text in new[] { "not a licence", "QUJDRA==", Convert.ToBase64String(new byte[32]) })
        {
            using (LicenseEntryForm form = new LicenseEntryForm())
            {
                TextBox box = form.Controls.OfType<TextBox>().Single();
                Button ok = form.Controls.OfType<Button>().Single(b => b.DialogResult == DialogResult.OK);
                form.Shown += (s, e) => { box.Text = text; ok.PerformClick(); };
                // Retry means the form asks for the text again instead of closing with OK.
                Assert.Equal(DialogResult.Retry, form.ShowDialog());
            }
        }
        // No refused text may load settings.
        Assert.False(SettingsHub.IsLoaded());
    }
}
