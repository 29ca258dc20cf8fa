using System;
using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// Step one of the run started by ScheduleRunner: the name, description, schedule type and
/// options of the run. Opened again with the earlier choices when step two goes back.
/// </summary>
internal sealed class ProfileDialog : Form
{
    private TextBox nameTextBox = new TextBox();
    private TextBox idTextBox = new TextBox();
    private ComboBox typeComboBox = new ComboBox();
    private CheckBox optionsCheckBox = new CheckBox();
    private Label errorLabel = new Label();
    private Button okButton = new Button();
    private Button cancelButton = new Button();

    public ProfileDialog(ScheduleType type) : this(string.Empty, string.Empty, type, ScheduleOptions.None)
    {
    }

    public ProfileDialog(string name, string id, ScheduleType type, ScheduleOptions options)
    {
        Text = "Grafik einfügen";
        FormBorderStyle = FormBorderStyle.FixedDialog;
        MaximizeBox = MinimizeBox = ShowInTaskbar = false;
        StartPosition = FormStartPosition.CenterParent;
        ClientSize = new Size(360, 170);
        AddRow("Name:", nameTextBox, 12);
        AddRow("Beschreibung:", idTextBox, 40);
        AddRow("Typ:", typeComboBox, 68);
        typeComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
        typeComboBox.Items.AddRange(Roster2.DayTypeLabels);
        // The list holds the labelled types only; any other type starts on the first one.
        typeComboBox.SelectedIndex = (int)type >= 0 && (int)type < typeComboBox.Items.Count ? (int)type : 0;
        optionsCheckBox.Text = "Lightbar-Fahrplan (Zeiten dürfen sich nicht überlappen)";
        optionsCheckBox.SetBounds(110, 96, 240, 20);
        errorLabel.ForeColor = Color.Red;
        errorLabel.SetBounds(12, 118, 336, 16);
        okButton.Text = "&Weiter >";
        okButton.DialogResult = DialogResult.OK;
        okButton.SetBounds(184, 138, 80, 26);
        okButton.Click += OkButton_Click;
        cancelButton.Text = "Abbrechen";
        cancelButton.DialogResult = DialogResult.Cancel;
        cancelButton.SetBounds(270, 138, 80, 26);
        Controls.AddRange(new Control[] { optionsCheckBox, errorLabel, okButton, cancelButton });
        AcceptButton = okButton;
        CancelButton = cancelButton;
        nameTextBox.Text = name;
        idTextBox.Text = id;
        optionsCheckBox.Checked = options == ScheduleOptions.LightbarFahrplan;
    }

    public string GetName()
    {
        return nameTextBox.Text.Trim();
    }

    public string GetId()
    {
        return idTextBox.Text.Trim();
    }

    public ScheduleType GetScheduleType()
    {
        return (ScheduleType)typeComboBox.SelectedIndex;
    }

    public ScheduleOptions GetOptions()
    {
        return optionsCheckBox.Checked ? ScheduleOptions.LightbarFahrplan : ScheduleOptions.None;
    }

    /// <summary>
    /// A run needs a name; without one the dialog stays open.
    /// </summary>
    private void OkButton_Click(object sender, EventArgs e)
    {
        if (GetName().Length == 0)
        {
            errorLabel.Text = "Bitte geben Sie einen Namen ein.";
            nameTextBox.Focus();
            DialogResult = DialogResult.None;
        }
    }

    private void AddRow(string caption, Control control, int top)
    {
        Label label = new Label();
        label.Text = caption;
        label.SetBounds(12, top + 3, 92, 20);
        control.SetBounds(110, top, 238, 20);
        Controls.Add(label);
        Controls.Add(control);
    }
}
