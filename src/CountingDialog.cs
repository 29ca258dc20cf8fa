using System;
using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// The hours count of a schedule: for each employee the time the assignment asks for, the shift
/// time, the planned time with absences, the balance, and the time planned for the employee in
/// the other open schedules of the same month; a last row sums the columns.
/// </summary>
internal sealed class CountingDialog : Form
{
    private ListView table = new ListView();

    public CountingDialog(ScheduleControl[] others, ScheduleControl document)
    {
        Calendar month = document.GetSchedule();
        Text = "Zliczanie godzin - " + document.BuildDescription();
        FormBorderStyle = FormBorderStyle.Sizable;
        MinimizeBox = ShowInTaskbar = false;
        StartPosition = FormStartPosition.CenterParent;
        ClientSize = new Size(620, 360);
        Label header = new Label();
        header.Text = month.GetKindName() + " " + month.GetYear() + ", norma: " + month.GetWorkingHours() + " h";
        header.SetBounds(12, 10, 596, 20);
        table.View = View.Details;
        table.FullRowSelect = true;
        table.GridLines = true;
        table.SetBounds(12, 34, 596, 280);
        table.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
        foreach (string column in new string[] { "Pracownik", "Wymiar", "Praca", "Razem", "Bilans", "Inne grafiki" })
        {
            // The name column of 176 plus five columns of 80 makes 576, which fits inside the
            // list's width of 596.
            table.Columns.Add(column, column == "Pracownik" ? 176 : 80);
        }
        Button closeButton = new Button();
        closeButton.Text = "Zamknij";
        closeButton.DialogResult = DialogResult.Cancel;
        closeButton.SetBounds(528, 324, 80, 26);
        closeButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
        Controls.AddRange(new Control[] { header, table, closeButton });
        CancelButton = closeButton;
        // Filled last, once the columns exist.
        Fill(others, document);
    }

    private void Fill(ScheduleControl[] others, ScheduleControl document)
    {
        // One total per time column. Its length must match the row array built below.
        TimeSpan[] sums = new TimeSpan[5];
        for (int i = 0; i < document.GetEmployeeCount(); i++)
        {
            string name = document.GetEmployeeName(i);
            TimeSpan elsewhere = TimeSpan.Zero;
            if (others != null)
            {
                foreach (ScheduleControl other in others)
                {
                    // Only other schedules of the same year and month count, matched by employee
                    // name. The schedule itself is skipped so its own time is not added twice.
                    if (other != null && other != document && other.GetCalendarYear() == document.GetCalendarYear()
                        && other.GetCalendarMonth() == document.GetCalendarMonth() && other.HasRosterNamed(name))
                    {
                        elsewhere += other.GetPlannedTime(other.GetEmployeeIndex(name));
                    }
                }
            }
            // This order must follow the column headers after the name: Wymiar, Praca, Razem,
            // Bilans, Inne grafiki.
            TimeSpan[] row = new TimeSpan[] { document.GetAssignedTime(i), document.GetShiftTime(i), document.GetPlannedTime(i), document.GetBalance(i), elsewhere };
            AddRow(name, row);
            for (int j = 0; j < row.Length; j++)
            {
                sums[j] += row[j];
            }
        }
        // With no employees, the totals row is still added with every value zero.
        AddRow("Razem", sums);
    }

    private void AddRow(string name, TimeSpan[] values)
    {
        ListViewItem item = new ListViewItem(name);
        foreach (TimeSpan value in values)
        {
            item.SubItems.Add(TimeFormatter.FormatTotal(value));
        }
        table.Items.Add(item);
    }
}
