using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

/// <summary>
/// The main window's session: the months open at the close are reopened at the next start. The
/// recalculation of the open months (J16) reports back on the main window's thread.
/// </summary>
[Collection("Database")]
public class MainWindowTests
{
    public MainWindowTests(TestDatabase db)
    {
        // Every test in the class works against the database prepared by the shared fixture.
        db.UseServer(db.Password, 3050);
    }

    [Fact]
    public void MonthsOpenAtCloseComeBackNextSession()
    {
        ItemCollection open = new ItemCollection();
        open.AddItem(new DatedEntry("Oddział R", new DateTime(2024, 5, 1)));
        DateTime closedAt = new DateTime(2024, 5, 31, 17, 0, 0);
        // The close time, enabled flag and open months are written here. A store created for the
        // next session reads them back.
        Assert.True(new ScheduleStore(closedAt, true, open, true).SaveEntries());
        ScheduleStore next = new ScheduleStore(true);
        Assert.Equal(closedAt, next.GetLastUpdated());
        Assert.True(next.IsEnabled());
        Assert.Equal("Oddział R", next.GetWorkTimeRows()[0].IMIE_NAZWISKO);
        Assert.Equal(new DateTime(2024, 5, 1), next.GetEntries().GetItem(0).GetDate());
    }

    /// <summary>
    /// The recalculation stops at the hidden TestQuery (each schedule's own message is answered);
    /// its completion then reports the failure, with the reason, on the thread that started it.
    /// </summary>
    [Fact]
    public void RecalculationReportsItsFailureAndReasonOnTheStartingThread()
    {
        SynchronizationContext previous = SynchronizationContext.Current;
        // Completion is posted through this context back to the test thread. The previous context
        // is restored afterwards so that later tests keep theirs.
        SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
        // The window's constructor is never run; only ExportChildren is called on this instance.
        MainForm3 main = (MainForm3)System.Runtime.Serialization.FormatterServices.GetUninitializedObject(typeof(MainForm3));
        string failure = null;
        bool onStartingThread = false;
        using (Form host = new Form { IsMdiContainer = true })
        using (System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 50 })
        {
            List<ScheduleControl> schedules = new List<ScheduleControl>();
            foreach (string position in new[] { "Izba D", "Izba E", "Izba F" })
            {
                ScheduleGrid document = WindowTests.Document(position);
                new MainForm4 { MdiParent = host }.SetDocument(document);
                schedules.Add(document);
            }
            timer.Tick += delegate
            {
                // Every modal box is confirmed so the run never blocks on a dialog. Only the box
                // with this title carries the failure text.
                foreach (Form box in Application.OpenForms.OfType<Form>().Where(f => f.Modal).ToList())
                {
                    if (box.Text == "Przydział wymiaru czasu pracy")
                    {
                        failure = box.Controls.OfType<Label>().First().Text;
                        // InvokeRequired is false only when the box belongs to the thread running
                        // the timer, which is the starting thread.
                        onStartingThread = !box.InvokeRequired;
                    }
                    // BeginInvoke sets the result after the tick handler returns, on the box's own
                    // thread.
                    box.BeginInvoke((MethodInvoker)delegate { box.DialogResult = DialogResult.OK; });
                }
            };
            timer.Start();
            typeof(MainForm3).GetMethod("ExportChildren", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(main, new object[] { schedules });
            // Messages are pumped until the failure has arrived and every ParallelProcessor
            // instance has ended, or until 30 s pass.
            for (DateTime end = DateTime.Now.AddSeconds(30); (failure == null || ParallelProcessor.InstanceCount > 0) && DateTime.Now < end; Thread.Sleep(10))
                Application.DoEvents();
        }
        SynchronizationContext.SetSynchronizationContext(previous);

        Assert.True(onStartingThread);
        Assert.Contains("Powód: Grafik rodzaj pracy", failure);
        Assert.Equal(0, ParallelProcessor.InstanceCount);
    }
}
