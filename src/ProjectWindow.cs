using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using Grafik;

/// <summary>
/// The month window of a position: its stored schedule as a read-only grid with a row per
/// employee and a column per day. A day shows its entries' symbols, or their hours where an entry
/// has no symbol; the last column sums the employee's hours. A failed read shows the database's
/// message above an empty grid.
/// </summary>
internal sealed class ProjectWindow : Form
{
    private DataGridView grid = new DataGridView();
    private Label messageLabel = new Label();

    public ProjectWindow(string rosterName, ushort year, byte month)
    {
        Text = rosterName + " - " + CultureInfo.CurrentCulture.DateTimeFormat.GetMonthName(month) + " " + year;
        MinimizeBox = ShowInTaskbar = false;
        StartPosition = FormStartPosition.CenterParent;
        ClientSize = new Size(900, 420);
        messageLabel.Dock = DockStyle.Top;
        grid.Dock = DockStyle.Fill;
        grid.ReadOnly = true;
        grid.AllowUserToAddRows = grid.AllowUserToDeleteRows = false;
        grid.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells;
        Controls.AddRange(new Control[] { grid, messageLabel });
        Fill(rosterName, year, month);
    }

    private void Fill(string rosterName, ushort year, byte month)
    {
        int days = DateTime.DaysInMonth(year, month);
        grid.Columns.Add("name", "Pracownik");
        for (int day = 1; day <= days; day++)
        {
            grid.Columns.Add("d" + day, day.ToString());
        }
        grid.Columns.Add("total", "Razem");
        DSGrafik.EmployeeTable table;
        string error;
        if (!EmployeeDataAccess.LoadMonthRows(rosterName, (short)year, (short)month, out table, out error))
        {
            messageLabel.Text = error;
            return;
        }
        Dictionary<string, int> rows = new Dictionary<string, int>();
        Dictionary<string, int> minutes = new Dictionary<string, int>();
        foreach (DataRow row in table.Rows)
        {
            string name = Convert.ToString(row["IMIE_NAZWISKO"]);
            // The "---" row only marks a month saved without employees.
            if (name == "---")
            {
                continue;
            }
            int index;
            if (!rows.TryGetValue(name, out index))
            {
                index = grid.Rows.Add();
                grid.Rows[index].Cells[0].Value = name;
                rows.Add(name, index);
                minutes.Add(name, 0);
            }
            int day = Convert.ToInt32(row["DZIEN"]);
            if (day < 1 || day > days)
            {
                continue;
            }
            int length = row["ILE_GODZ"] is DBNull ? 0 : Convert.ToInt32(row["ILE_GODZ"]);
            string symbol = row["SYMBOL"] is DBNull ? string.Empty : Convert.ToString(row["SYMBOL"]).Trim();
            string text = symbol.Length > 0 ? symbol : TimeFormatter.FormatDuration(new TimeSpan(0, length, 0));
            DataGridViewCell cell = grid.Rows[index].Cells[day];
            if (text.Length > 0)
            {
                cell.Value = cell.Value == null ? text : cell.Value + " " + text;
            }
            minutes[name] += length;
        }
        foreach (KeyValuePair<string, int> row in rows)
        {
            grid.Rows[row.Value].Cells[days + 1].Value = TimeFormatter.FormatTotal(new TimeSpan(0, minutes[row.Key], 0));
        }
    }
}
