using System.Windows.Forms;

/// <summary>
/// A control that keeps its own colours: the main window skips it when it recolours its direct
/// children on load.
/// </summary>
internal class ThemeExemptControl : Control
{
}
