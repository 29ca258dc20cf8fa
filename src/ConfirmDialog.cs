using System;
using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// Step two of the run started by ScheduleRunner: shows the choices of step one and asks for the
/// start time. OK confirms, Cancel ends the run and Back (DialogResult.Retry) returns to step one.
/// </summary>
internal sealed class ConfirmDialog : Form
{
    private DateTimePicker timePicker = new DateTimePicker();

    public ConfirmDialog(string name, ScheduleType type, string id, ScheduleOptions options)
    {
        Text = "Grafik einfügen";
        FormBorderStyle = FormBorderStyle.FixedDialog;
        MaximizeBox = MinimizeBox = ShowInTaskbar = false;
        StartPosition = FormStartPosition.CenterParent;
        ClientSize = new Size(360, 150);
        int t = (int)type;
        Label summary = new Label();
        summary.Text = "Name: " + name + Environment.NewLine + "Beschreibung: " + id + Environment.NewLine + "Typ: "
            + (t >= 0 && t < Roster2.DayTypeLabels.Length ? Roster2.DayTypeLabels[t] : type.ToString())
            + (options == ScheduleOptions.LightbarFahrplan ? Environment.NewLine + "Lightbar-Fahrplan" : string.Empty);
        summary.SetBounds(12, 12, 336, 64);
        Label timeLabel = new Label();
        timeLabel.Text = "Beginn:";
        timeLabel.SetBounds(12, 85, 92, 20);
        timePicker.Format = DateTimePickerFormat.Custom;
        timePicker.CustomFormat = "dd.MM.yyyy HH:mm";
        timePicker.SetBounds(110, 82, 238, 20);
        Controls.AddRange(new Control[] { summary, timeLabel, timePicker,
            NewButton("< &Zurück", DialogResult.Retry, 98), NewButton("&OK", DialogResult.OK, 184), NewButton("Abbrechen", DialogResult.Cancel, 270) });
        AcceptButton = (IButtonControl)Controls[4];
        CancelButton = (IButtonControl)Controls[5];
    }

    /// <summary>
    /// The chosen start as DateTime ticks.
    /// </summary>
    public long GetValue()
    {
        return timePicker.Value.Ticks;
    }

    private static Button NewButton(string text, DialogResult result, int left)
    {
        Button button = new Button();
        button.Text = text;
        button.DialogResult = result;
        button.SetBounds(left, 116, 80, 26);
        return button;
    }
}
