using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Grafik;

/// <summary>
/// Picks the employee to add to a schedule: the employees stored for the year (PRACOWNIK_DATA)
/// that the schedule does not hold yet. A failed read shows the database's message instead.
/// </summary>
internal sealed class ItemPickerDialog : Form
{
    private ListBox list = new ListBox();
    private Label messageLabel = new Label();
    private Button okButton = new Button();

    public ItemPickerDialog(string[] names, short year)
    {
        Text = "Dodaj pracownika do grafiku - " + year;
        FormBorderStyle = FormBorderStyle.FixedDialog;
        MaximizeBox = MinimizeBox = ShowInTaskbar = false;
        StartPosition = FormStartPosition.CenterParent;
        ClientSize = new Size(300, 300);
        list.SetBounds(12, 12, 276, 220);
        messageLabel.SetBounds(12, 236, 276, 20);
        list.SelectedIndexChanged += OnSelectionChanged;
        okButton.Text = "OK";
        okButton.DialogResult = DialogResult.OK;
        okButton.Enabled = false;
        okButton.SetBounds(122, 264, 80, 26);
        Button cancelButton = new Button();
        cancelButton.Text = "Anuluj";
        cancelButton.DialogResult = DialogResult.Cancel;
        cancelButton.SetBounds(208, 264, 80, 26);
        Controls.AddRange(new Control[] { list, messageLabel, okButton, cancelButton });
        AcceptButton = okButton;
        CancelButton = cancelButton;
        string error;
        List<string> employees = LoadEmployees(year, out error);
        if (employees == null)
        {
            messageLabel.Text = error;
            return;
        }
        foreach (string employee in employees)
        {
            if (Array.IndexOf(names, employee) < 0)
            {
                list.Items.Add(employee);
            }
        }
    }

    /// <summary>
    /// The names of the employees stored for the year, or null with the database's message.
    /// </summary>
    public static List<string> LoadEmployees(short year, out string error)
    {
        DSGrafik.EmployeeDataTable table;
        if (!EmployeeDataAccess.wczytaj_urlopy(year, out table, out error))
        {
            return null;
        }
        List<string> names = new List<string>();
        foreach (DSGrafik.PRACOWNIK_DATARow row in table.Rows)
        {
            if (!names.Contains(row.IMIE_NAZWISKO))
            {
                names.Add(row.IMIE_NAZWISKO);
            }
        }
        names.Sort(StringComparer.CurrentCulture);
        return names;
    }

    /// <summary>
    /// The chosen employee's name, or null.
    /// </summary>
    public string GetSelectedItem()
    {
        return (string)list.SelectedItem;
    }

    private void OnSelectionChanged(object sender, EventArgs e)
    {
        okButton.Enabled = list.SelectedIndex >= 0;
    }
}
