using System.Windows.Forms;

/// <summary>
/// A date/time picker in the tool windows' colours (the window sets them on load).
/// </summary>
internal sealed class StyledDateTimePicker : DateTimePicker
{
}
