using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// Applies the stored window layout (WindowLayouts) to a form: its stored position and size.
/// </summary>
internal sealed class ConfigDialog
{
    private readonly Form owner;

    public ConfigDialog(Form owner)
    {
        this.owner = owner;
    }

    /// <summary>
    /// A form with no stored layout (an empty rectangle) keeps its own bounds.
    /// </summary>
    public void Apply()
    {
        Rectangle bounds = WindowLayouts.GetWindowBounds(owner);
        if (bounds.Width > 0 && bounds.Height > 0)
        {
            owner.StartPosition = FormStartPosition.Manual;
            owner.Bounds = bounds;
        }
    }
}
