using System.Windows.Forms;

/// <summary>
/// A number spinner in the tool windows' colours (the window sets them on load).
/// </summary>
internal sealed class StyledNumericUpDown : NumericUpDown
{
}
