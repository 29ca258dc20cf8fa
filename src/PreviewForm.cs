using System;
using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// The help and information window a dialog opens beside itself: its text, read only.
/// </summary>
internal sealed class PreviewForm : Form
{
    /// <summary>
    /// How the text is shown; the callers' names all stand for the same plain text view.
    /// </summary>
    public enum PreviewMode
    {
        Text,
        Normal = Text,
        Ok = Text,
        Document = Text,
        Entry = Text,
        Instancja = Text,
        DialogClose = Text,
        Skieruj = Text,
        creazaConexiuneNoua = Text,
        ReadWrite = Text,
        MODELESS = Text,
        ChronTylkoPionowo = Text,
        Html = Text
    }

    public PreviewForm(string title, string text, Size size, PreviewMode mode)
    {
        Text = title;
        ClientSize = size;
        ShowInTaskbar = false;
        StartPosition = FormStartPosition.CenterParent;
        MinimizeBox = false;
        MaximizeBox = false;
        KeyPreview = true;

        TextBox box = new TextBox();
        box.Multiline = true;
        box.ReadOnly = true;
        box.ScrollBars = ScrollBars.Vertical;
        box.Dock = DockStyle.Fill;
        box.Text = text ?? string.Empty;
        Controls.Add(box);
    }

    public void AddKeyDownHandler(KeyEventHandler handler)
    {
        KeyDown += handler;
    }

    public void AddKeyUpHandler(KeyEventHandler handler)
    {
        KeyUp += handler;
    }

    public void AddActivatedHandler(EventHandler handler)
    {
        Activated += handler;
    }
}
