using System;
using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// The base of the main window's tool panels: a coloured border round a header (status light,
/// caption, help and close buttons) and a body that holds the panel's own controls.
/// </summary>
internal class CustomPanelBase : UserControl
{
    /// <summary>
    /// Expanded: the body reaches the border. Framed: the body also has a thin line round it.
    /// </summary>
    public enum PanelState
    {
        Expanded,
        Framed
    }

    public delegate void PanelHandler(object sender, FormCloseRequestArgs e);

    protected Panel ContentPanel;
    protected Panel HeaderBar;
    protected Control StatusIndicator;

    private Label captionLabel;
    private Button infoButton;
    private Button closeButton;
    private PanelState state;

    private PanelHandler closeRequested;
    private EventHandler activated;
    private EventHandler infoRequested;

    public CustomPanelBase()
    {
        ContentPanel = new Panel();
        HeaderBar = new Panel();
        StatusIndicator = new Panel();
        captionLabel = new Label();
        infoButton = new Button();
        closeButton = new Button();

        SuspendLayout();
        StatusIndicator.Dock = DockStyle.Left;
        StatusIndicator.Width = 8;
        StatusIndicator.Visible = false;
        closeButton.Dock = DockStyle.Right;
        closeButton.Width = 20;
        closeButton.Text = "x";
        closeButton.FlatStyle = FlatStyle.Flat;
        closeButton.TabStop = false;
        closeButton.Click += OnCloseClick;
        infoButton.Dock = DockStyle.Right;
        infoButton.Width = 20;
        infoButton.Text = "?";
        infoButton.FlatStyle = FlatStyle.Flat;
        infoButton.TabStop = false;
        infoButton.Visible = false;
        infoButton.Click += OnInfoClick;
        captionLabel.Dock = DockStyle.Fill;
        captionLabel.TextAlign = ContentAlignment.MiddleLeft;
        captionLabel.AutoEllipsis = true;
        captionLabel.MouseDown += OnHeaderMouseDown;
        HeaderBar.Dock = DockStyle.Top;
        HeaderBar.Height = 20;
        HeaderBar.BackColor = SystemColors.ActiveCaption;
        HeaderBar.Controls.Add(captionLabel);
        HeaderBar.Controls.Add(StatusIndicator);
        HeaderBar.Controls.Add(infoButton);
        HeaderBar.Controls.Add(closeButton);
        HeaderBar.MouseDown += OnHeaderMouseDown;
        ContentPanel.Dock = DockStyle.Fill;
        Controls.Add(ContentPanel);
        Controls.Add(HeaderBar);
        Padding = new Padding(1);
        ResumeLayout(false);
    }

    public void SetCaption(string text)
    {
        captionLabel.Text = text;
    }

    public string GetCaption()
    {
        return captionLabel.Text;
    }

    public void SetPanelState(PanelState value)
    {
        state = value;
        ContentPanel.BorderStyle = state == PanelState.Framed ? BorderStyle.FixedSingle : BorderStyle.None;
    }

    public void SetExpandedSize(Size size)
    {
        Size = size;
    }

    public void SetBorderColor(Color color)
    {
        BackColor = color;
    }

    public void SetBorderWidth(int width)
    {
        Padding = new Padding(width);
    }

    public void SetHeaderColor(Color color)
    {
        HeaderBar.BackColor = color;
    }

    public void SetBodyColor(Color color)
    {
        ContentPanel.BackColor = color;
    }

    public void AddContent(Control control)
    {
        ContentPanel.Controls.Add(control);
    }

    /// <summary>
    /// The status light shows in the header while the panel is active.
    /// </summary>
    public void SetActive(bool value)
    {
        StatusIndicator.Visible = value;
    }

    /// <summary>
    /// Called before the panel closes; a handler that sets Cancel keeps it open.
    /// </summary>
    public void AddCloseRequestHandler(PanelHandler handler)
    {
        closeRequested = (PanelHandler)Delegate.Combine(closeRequested, handler);
    }

    /// <summary>
    /// Called when the header is pressed: the panel asks its host to make it the current one.
    /// </summary>
    public void AddActivatedHandler(EventHandler handler)
    {
        activated = (EventHandler)Delegate.Combine(activated, handler);
    }

    /// <summary>
    /// Adding a handler shows the help button in the header; pressing it calls the handler.
    /// </summary>
    public void AddInfoRequestHandler(EventHandler handler)
    {
        infoRequested = (EventHandler)Delegate.Combine(infoRequested, handler);
        infoButton.Visible = true;
    }

    /// <summary>
    /// Asks the close handlers and, unless one cancels, closes the panel. Returns whether it closed.
    /// </summary>
    public bool RequestClose()
    {
        FormCloseRequestArgs e = new FormCloseRequestArgs(CloseReason.UserClosing, false);
        if (closeRequested != null)
        {
            closeRequested(this, e);
        }
        if (e.Cancel)
        {
            return false;
        }
        Dispose();
        return true;
    }

    private void OnCloseClick(object sender, EventArgs e)
    {
        RequestClose();
    }

    private void OnInfoClick(object sender, EventArgs e)
    {
        if (infoRequested != null)
        {
            infoRequested(this, e);
        }
    }

    private void OnHeaderMouseDown(object sender, MouseEventArgs e)
    {
        BringToFront();
        if (activated != null)
        {
            activated(this, e);
        }
    }
}
