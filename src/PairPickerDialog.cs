using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// Picks an employee of the schedule and the employee of the year who takes over that one's days
/// (an employee already in the schedule exchanges days with the first). A failed read of the
/// year's employees shows the database's message and leaves the second list empty.
/// </summary>
internal sealed class PairPickerDialog : Form
{
    private ComboBox primaryBox = new ComboBox();
    private ComboBox secondaryBox = new ComboBox();
    private Label messageLabel = new Label();

    public PairPickerDialog(string[] names, short year)
    {
        Text = "Zamień pracownika - " + year;
        FormBorderStyle = FormBorderStyle.FixedDialog;
        MaximizeBox = MinimizeBox = ShowInTaskbar = false;
        StartPosition = FormStartPosition.CenterParent;
        ClientSize = new Size(320, 170);
        Label primaryLabel = new Label();
        primaryLabel.Text = "Pracownik:";
        primaryLabel.SetBounds(12, 15, 90, 20);
        primaryBox.DropDownStyle = ComboBoxStyle.DropDownList;
        primaryBox.SetBounds(108, 12, 200, 21);
        primaryBox.Items.AddRange(names);
        if (names.Length > 0)
        {
            primaryBox.SelectedIndex = 0;
        }
        Label secondaryLabel = new Label();
        secondaryLabel.Text = "Zastępca:";
        secondaryLabel.SetBounds(12, 48, 90, 20);
        secondaryBox.DropDownStyle = ComboBoxStyle.DropDownList;
        secondaryBox.SetBounds(108, 45, 200, 21);
        messageLabel.SetBounds(12, 78, 296, 40);
        Button okButton = new Button();
        okButton.Text = "OK";
        okButton.DialogResult = DialogResult.OK;
        okButton.SetBounds(142, 132, 80, 26);
        Button cancelButton = new Button();
        cancelButton.Text = "Anuluj";
        cancelButton.DialogResult = DialogResult.Cancel;
        cancelButton.SetBounds(228, 132, 80, 26);
        Controls.AddRange(new Control[] { primaryLabel, primaryBox, secondaryLabel, secondaryBox, messageLabel, okButton, cancelButton });
        AcceptButton = okButton;
        CancelButton = cancelButton;
        string error;
        List<string> employees = ItemPickerDialog.LoadEmployees(year, out error);
        if (employees == null)
        {
            messageLabel.Text = error;
            return;
        }
        secondaryBox.Items.AddRange(employees.ToArray());
    }

    /// <summary>
    /// The schedule's employee to be replaced, or an empty text.
    /// </summary>
    public string GetPrimarySelection()
    {
        return primaryBox.SelectedIndex < 0 ? string.Empty : (string)primaryBox.SelectedItem;
    }

    /// <summary>
    /// The employee taking over, or an empty text when none is chosen or it is the first one.
    /// </summary>
    public string GetSecondarySelection()
    {
        if (secondaryBox.SelectedIndex < 0 || (string)secondaryBox.SelectedItem == GetPrimarySelection())
        {
            return string.Empty;
        }
        return (string)secondaryBox.SelectedItem;
    }
}
