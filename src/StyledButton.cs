using System.Windows.Forms;

/// <summary>
/// A button of the tool windows that passes its key events on to the owning window.
/// </summary>
internal sealed class StyledButton : Button
{
    public StyledButton()
    {
        UseVisualStyleBackColor = true;
    }

    public void AddKeyUpHandler(KeyEventHandler handler)
    {
        KeyUp += handler;
    }

    public void AddKeyDownHandler(KeyEventHandler handler)
    {
        KeyDown += handler;
    }
}
