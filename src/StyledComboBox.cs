using System.Windows.Forms;

/// <summary>
/// A combo box in the tool windows' colours (the window sets them on load).
/// </summary>
internal sealed class StyledComboBox : ComboBox
{
}
