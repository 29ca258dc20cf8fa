using System;
using System.Windows.Forms;

/// <summary>
/// The browser the panels write their HTML summaries into. The embedded page keeps the keys to
/// itself, so key presses and releases are passed on to the handlers added here.
/// </summary>
internal sealed class BrowserView : WebBrowser
{
    private const int WM_KEYDOWN = 0x0100;
    private const int WM_KEYUP = 0x0101;

    private KeyEventHandler keyDown;
    private KeyEventHandler keyUp;

    public void AddKeyDownHandler(KeyEventHandler handler)
    {
        keyDown = (KeyEventHandler)Delegate.Combine(keyDown, handler);
    }

    public void AddKeyUpHandler(KeyEventHandler handler)
    {
        keyUp = (KeyEventHandler)Delegate.Combine(keyUp, handler);
    }

    /// <summary>
    /// The page's key messages pass here before the page handles them.
    /// </summary>
    public override bool PreProcessMessage(ref Message msg)
    {
        if (msg.Msg == WM_KEYDOWN || msg.Msg == WM_KEYUP)
        {
            KeyEventArgs e = new KeyEventArgs((Keys)(int)(long)msg.WParam | ModifierKeys);
            KeyEventHandler handler = msg.Msg == WM_KEYDOWN ? keyDown : keyUp;
            if (handler != null)
            {
                handler(this, e);
            }
            if (e.Handled)
            {
                return true;
            }
        }
        return base.PreProcessMessage(ref msg);
    }
}
