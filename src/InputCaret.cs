using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// The text caret of a control that draws its own text: a thin bar in the owner's fore colour,
/// hidden until shown, as the system caret is.
/// </summary>
internal sealed class InputCaret
{
    private Control bar;

    public InputCaret(Control owner)
    {
        bar = new Control();
        bar.Visible = false;
        bar.Enabled = false;
        bar.BackColor = owner.ForeColor;
        bar.Size = new Size(1, owner.Font.Height);
        owner.Controls.Add(bar);
    }

    /// <summary>Position in the owner.</summary>
    public Point GetPosition() { return bar == null ? Point.Empty : bar.Location; }

    /// <summary>Sets the size.</summary>
    public void SetSize(Size size) { if (bar != null) bar.Size = size; }

    /// <summary>Moves the caret.</summary>
    public void SetPosition(Point position) { if (bar != null) bar.Location = position; }

    /// <summary>Hides the caret.</summary>
    public void Hide() { if (bar != null) bar.Visible = false; }

    /// <summary>Shows the caret.</summary>
    public void Show() { if (bar != null) { bar.Visible = true; bar.BringToFront(); } }

    /// <summary>Removes the caret from its owner.</summary>
    public void Destroy()
    {
        if (bar == null) return;
        if (bar.Parent != null) bar.Parent.Controls.Remove(bar);
        bar.Dispose();
        bar = null;
    }
}
