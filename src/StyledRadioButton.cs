using System.Windows.Forms;

/// <summary>
/// A radio button in the tool windows' colours (the window sets them on load).
/// </summary>
internal sealed class StyledRadioButton : RadioButton
{
}
