using System;
using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// Picks one of the document's employees, by position in the list given (the employee to be
/// removed from the schedule). OK is enabled once a name is selected.
/// </summary>
internal class SingleChoiceDialog : Form
{
    protected ListBox list = new ListBox();
    private Button okButton = new Button();

    public SingleChoiceDialog(string[] names) : this(names, "Usuń pracownika z grafiku")
    {
    }

    protected SingleChoiceDialog(string[] names, string caption)
    {
        Text = caption;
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
    }

    /// <summary>
    /// The index of the chosen name in the list given, or -1.
    /// </summary>
    public int GetSelectedIndex()
    {
        return list.SelectedIndex;
    }

    private void OnSelectionChanged(object sender, EventArgs e)
    {
        okButton.Enabled = list.SelectedIndex >= 0;
    }
}
