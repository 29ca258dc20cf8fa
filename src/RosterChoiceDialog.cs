using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

/// <summary>
/// Picks the employee whose day report opens, among the document's employees of the month shown in
/// the caption; the given index is preselected (an index outside the list selects nothing).
/// </summary>
internal sealed class RosterChoiceDialog : Form
{
    private ListBox list = new ListBox();
    private Button okButton = new Button();

    public RosterChoiceDialog(string[] names, int selectedIndex, int year, ushort month)
    {
        Text = "Raport dzienny - " + CultureInfo.CurrentCulture.DateTimeFormat.GetMonthName(month) + " " + year;
        FormBorderStyle = FormBorderStyle.FixedDialog;
        MaximizeBox = MinimizeBox = ShowInTaskbar = false;
        StartPosition = FormStartPosition.CenterParent;
        ClientSize = new Size(300, 280);
        list.SetBounds(12, 12, 276, 220);
        list.Items.AddRange(names);
        list.SelectedIndexChanged += OnSelectionChanged;
        okButton.Text = "OK";
        okButton.DialogResult = DialogResult.OK;
        okButton.Enabled = false;
        okButton.SetBounds(122, 244, 80, 26);
        Button cancelButton = new Button();
        cancelButton.Text = "Anuluj";
        cancelButton.DialogResult = DialogResult.Cancel;
        cancelButton.SetBounds(208, 244, 80, 26);
        Controls.AddRange(new Control[] { list, okButton, cancelButton });
        AcceptButton = okButton;
        CancelButton = cancelButton;
        if (selectedIndex >= 0 && selectedIndex < names.Length)
        {
            list.SelectedIndex = selectedIndex;
        }
    }

    /// <summary>
    /// The chosen name, or null.
    /// </summary>
    public string GetSelectedName()
    {
        return (string)list.SelectedItem;
    }

    private void OnSelectionChanged(object sender, EventArgs e)
    {
        okButton.Enabled = list.SelectedIndex >= 0;
    }
}
