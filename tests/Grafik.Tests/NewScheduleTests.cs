using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Windows.Forms;
using Grafik;
using Xunit;

/// <summary>
/// File › New from the main window's handler: the kind of schedule, then the wizard with its
/// default month (the next one), a position and the year's three employees. The main window
/// cannot open (its save filter is a hidden string): its constructor runs up to that point, by
/// then every control of the window exists. The modal windows are answered by a timer.
/// </summary>
[Collection("Database")]
public class NewScheduleTests
{
    private static readonly DateTime Month = DateTime.Now.AddMonths(1);
    private static readonly string[] Names = { "Kowal Jan", "Lis Ewa", "Mazur Piotr" };
    private static bool seeded;

    public NewScheduleTests(TestDatabase db)
    {
        db.UseServer(db.Password, 3050);
        string error;
        if (seeded)
            return;
        foreach (string name in Names)
            Assert.True(EmployeeDataAccess.SaveEntry(name, new DateTime(Month.Year, 1, 1), 26, 0, 0, 0, 0, (float)Assignment.PELNY_ETAT, 0, 0, out error), error);
        DSGrafik.TemplateTable templates = new DSGrafik.TemplateTable();
        foreach (string position in new[] { "Portiernia", "Recepcja" })
        {
            DSGrafik.STANOWISKO_SZABLON_PRACYRow row = templates.NewSTANOWISKO_SZABLON_PRACYRow();
            row.NAZWA_STANOWISKA = position;
            row.NAZWA_SZABLONU = "Dzienny";
            row.ID_SZABLONU = 1;
            templates.Rows.Add(row);
        }
        Assert.True(EmployeeDataAccess.SaveTemplateTable(templates, out error), error);
        seeded = true;
    }

    private static object Field(object target, string name)
    {
        return target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(target);
    }

    private static void Click(object target, string handler)
    {
        target.GetType().GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(target, new object[] { null, EventArgs.Empty });
    }

    /// <summary>
    /// The main window as far as its constructor runs (every control exists by then).
    /// </summary>
    internal static MainForm3 MainWindow()
    {
        MainForm3 main = (MainForm3)FormatterServices.GetUninitializedObject(typeof(MainForm3));
        TargetInvocationException stop = Assert.Throws<TargetInvocationException>(() => typeof(MainForm3).GetConstructor(Type.EmptyTypes).Invoke(main, null));
        Assert.IsType<ArgumentException>(stop.InnerException);
        return main;
    }

    /// <summary>
    /// Runs File › New: the default kind, Next on the month, the position and the employees, Next.
    /// Returns the texts of the message boxes and the step the wizard stands on after that, where
    /// it is cancelled.
    /// </summary>
    private static List<string> NewSchedule(MainForm3 main, string position)
    {
        List<string> seen = new List<string>();
        bool chosen = false, busy = false, done = false;
        using (Timer timer = new Timer { Interval = 50 })
        {
            timer.Tick += (s, e) =>
            {
                Form top = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal && f.Visible);
                if (top is GraphicsOptionsDialog)
                    ((Button)top.AcceptButton).PerformClick();
                else if (top is LeaveRequestForm && !chosen && !busy && ((Button)Field(top, "nextButton")).Enabled)
                {
                    if ((int)Field(top, "step") == 2)
                    {
                        EmployeeStep step = (EmployeeStep)Field(top, "employeeStep");
                        ((ComboBox)Field(step, "positionBox")).SelectedItem = position;
                        CheckedListBox employees = (CheckedListBox)Field(step, "employeeList");
                        foreach (string name in Names)
                            employees.SetItemChecked(employees.Items.IndexOf(name), true);
                        chosen = true;
                    }
                    busy = true;
                    top.BeginInvoke((Action)(() =>
                    {
                        try { Click(top, "OnNextClick"); }
                        catch (TargetInvocationException x) { seen.Add(x.InnerException.ToString()); }
                        busy = false;
                        done = chosen;
                    }));
                }
                else if (top is LeaveRequestForm && done)
                {
                    seen.Add("step " + Field(top, "step"));
                    timer.Stop();
                    ((Button)Field(top, "cancelButton")).PerformClick();
                }
                else if (top != null && !(top is LeaveRequestForm))
                {
                    seen.Add(top.Controls.OfType<Label>().First().Text);
                    ((Button)top.AcceptButton).PerformClick();
                }
            };
            timer.Start();
            Click(main, "NewDocumentClick");
        }
        return seen;
    }

    /// <summary>
    /// The wizard takes the month, the position and its three employees and reads the position's
    /// plan; that read is a hidden string, so it ends in the database's error, shown to the user,
    /// and the wizard goes back to the month: no window opens.
    /// </summary>
    [Fact]
    public void NewScheduleStopsAtThePositionsPlan()
    {
        MainForm3 main = MainWindow();
        List<string> seen = NewSchedule(main, "Portiernia");
        Assert.Equal(2, seen.Count);
        Assert.Contains("S563528281", seen[0]);
        Assert.Equal("step 1", seen[1]);
        Assert.Empty(main.MdiChildren);
    }

    /// <summary>
    /// A month the position already has in the database is refused at the employees' step with
    /// the wizard's notice, and the wizard stays there.
    /// </summary>
    [Fact]
    public void MonthThatExistsIsRefused()
    {
        DSGrafik.EmployeeTable rows = new DSGrafik.EmployeeTable();
        rows.Rows.Add("Recepcja", Names[0], Month.Year, Month.Month, 1, new TimeSpan(7, 0, 0), 480, "/", 1, 1);
        string error;
        Assert.True(EmployeeDataAccess.ReplaceMonthRows("Recepcja", (short)Month.Year, (byte)Month.Month, rows, null, Department.Regular, null, out error), error);

        MainForm3 main = MainWindow();
        List<string> seen = NewSchedule(main, "Recepcja");
        Assert.Equal(2, seen.Count);
        Assert.Contains("Recepcja", seen[0]);
        Assert.Equal("step 2", seen[1]);
        Assert.Empty(main.MdiChildren);
    }
}
