using System;
using System.Drawing;
using System.Windows.Forms;
using Grafik;

/// <summary>
/// Chooses a position (read from the database) and a range of months for the date-range report.
/// The range runs from the first day of the first month to the last day of the last month. When
/// the positions cannot be read the list stays empty and the database's message is shown.
/// </summary>
internal sealed class ReportRangeDialog : Form
{
    private ComboBox positionBox = new ComboBox();
    private DateTimePicker fromPicker = new DateTimePicker();
    private DateTimePicker toPicker = new DateTimePicker();
    private Label messageLabel = new Label();
    private Button okButton = new Button();

    public ReportRangeDialog()
    {
        Text = "Raport okresu";
        FormBorderStyle = FormBorderStyle.FixedDialog;
        // The chained assignment sets all three to false.
        MaximizeBox = MinimizeBox = ShowInTaskbar = false;
        StartPosition = FormStartPosition.CenterParent;
        ClientSize = new Size(320, 180);
        Label positionLabel = new Label();
        positionLabel.Text = "Stanowisko:";
        positionLabel.SetBounds(12, 15, 90, 20);
        positionBox.DropDownStyle = ComboBoxStyle.DropDownList;
        positionBox.SetBounds(108, 12, 200, 21);
        positionBox.SelectedIndexChanged += OnPositionChanged;
        Label fromLabel = new Label();
        fromLabel.Text = "Od miesiąca:";
        fromLabel.SetBounds(12, 48, 90, 20);
        Label toLabel = new Label();
        toLabel.Text = "Do miesiąca:";
        toLabel.SetBounds(12, 81, 90, 20);
        foreach (DateTimePicker picker in new DateTimePicker[] { fromPicker, toPicker })
        {
            picker.Format = DateTimePickerFormat.Custom;
            picker.CustomFormat = "MMMM yyyy";
            // Only month and year are read back, so the day here does not matter.
            picker.Value = DateTime.Today;
        }
        fromPicker.SetBounds(108, 45, 200, 21);
        toPicker.SetBounds(108, 78, 200, 21);
        messageLabel.SetBounds(12, 110, 296, 30);
        okButton.Text = "OK";
        okButton.DialogResult = DialogResult.OK;
        // Stays disabled until a position is chosen; if the positions cannot be read the list is
        // empty and it never enables.
        okButton.Enabled = false;
        okButton.SetBounds(142, 144, 80, 26);
        Button cancelButton = new Button();
        cancelButton.Text = "Anuluj";
        cancelButton.DialogResult = DialogResult.Cancel;
        cancelButton.SetBounds(228, 144, 80, 26);
        Controls.AddRange(new Control[] { positionLabel, positionBox, fromLabel, fromPicker, toLabel, toPicker, messageLabel, okButton, cancelButton });
        AcceptButton = okButton;
        CancelButton = cancelButton;
        string error;
        DSGrafik.ScheduleDataSet positions = new DSGrafik.ScheduleDataSet();
        // On failure the database message is shown and the list is left empty.
        if (!EmployeeDataAccess.LoadPositions(positions, out error))
        {
            messageLabel.Text = error;
            return;
        }
        foreach (DSGrafik.STANOWISKARow row in positions.Rows)
        {
            positionBox.Items.Add(row.NAZWA);
        }
    }

    /// <summary>
    /// The chosen position, or null.
    /// </summary>
    public string GetSelectedName()
    {
        // Null while nothing is selected.
        return (string)positionBox.SelectedItem;
    }

    public DateTime GetFromDate()
    {
        // The day is always the 1st, whatever day the picker shows.
        return new DateTime(fromPicker.Value.Year, fromPicker.Value.Month, 1);
    }

    public DateTime GetToDate()
    {
        // Read once, so year and month come from the same value.
        DateTime to = toPicker.Value;
        // The month's last day: February of a leap year gives the 29th.
        return new DateTime(to.Year, to.Month, DateTime.DaysInMonth(to.Year, to.Month));
    }

    private void OnPositionChanged(object sender, EventArgs e)
    {
        // SelectedIndex is -1 when nothing is selected.
        okButton.Enabled = positionBox.SelectedIndex >= 0;
    }
}
