using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

/// <summary>
/// A small spinning "busy" sign shown while a panel loads: a ring of dots in the inactive colour
/// with one dot in the active colour moving round. It turns while visible and stops when hidden.
/// </summary>
internal sealed class BusyIndicator : BackgroundRefreshControl
{
    private const int DotCount = 8;

    private Color activeColor = Color.White;
    private Color inactiveColor = Color.Gray;
    private int position;

    public BusyIndicator()
    {
        Size = new Size(20, 20);
    }

    public void SetActiveColor(Color color)
    {
        activeColor = color;
    }

    public void SetInactiveColor(Color color)
    {
        inactiveColor = color;
    }

    protected override void OnVisibleChanged(EventArgs e)
    {
        base.OnVisibleChanged(e);
        if (Visible)
        {
            StartWork();
        }
        else
        {
            StopWork();
        }
    }

    protected override void OnHandleDestroyed(EventArgs e)
    {
        // Stops the turning before the base destroys the handle, so a later step never posts a
        // repaint to a control without one.
        StopWork();
        base.OnHandleDestroyed(e);
    }

    protected override void DoWorkStep()
    {
        // Wraps round 0..7, one dot further per step.
        position = (position + 1) % DotCount;
        try
        {
            // BeginInvoke needs a handle. The empty catch covers a handle that goes away between
            // this check and the call.
            if (IsHandleCreated)
            {
                BeginInvoke(new MethodInvoker(Invalidate));
            }
        }
        catch
        {
        }
    }

    protected override void OnPaint(PaintEventArgs e)
    {
        base.OnPaint(e);
        e.Graphics.SmoothingMode = SmoothingMode.HighQuality;
        float size = Math.Min(ClientSize.Width, ClientSize.Height);
        // For the default 20×20 size: dot 4 and radius 8. The dot centres lie 8 from the centre
        // (10,10), so the outer edges just reach 0 and 20.
        float dot = size / 5f;
        float radius = (size - dot) / 2f;
        for (int i = 0; i < DotCount; i++)
        {
            // Dot 0 sits right of the centre. Because y grows downwards, the later dots follow
            // clockwise.
            double angle = 2 * Math.PI * i / DotCount;
            float x = size / 2f + (float)(radius * Math.Cos(angle)) - dot / 2f;
            float y = size / 2f + (float)(radius * Math.Sin(angle)) - dot / 2f;
            using (Brush brush = new SolidBrush(i == position ? activeColor : inactiveColor))
            {
                e.Graphics.FillEllipse(brush, x, y, dot, dot);
            }
        }
    }
}
