using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// The Options window of the Tools menu. Nothing in the program tells what it sets, so it holds
/// only its Close button; its bounds are stored with the other windows' layouts.
/// </summary>
internal sealed class OutputWindow : Form
{
    public OutputWindow()
    {
        Text = "Opcje";
        MinimizeBox = ShowInTaskbar = false;
        StartPosition = FormStartPosition.CenterParent;
        ClientSize = new Size(320, 200);
        Button closeButton = new Button();
        closeButton.Text = "Zamknij";
        closeButton.DialogResult = DialogResult.Cancel;
        closeButton.SetBounds(228, 164, 80, 26);
        closeButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
        Controls.Add(closeButton);
        CancelButton = closeButton;
    }
}
