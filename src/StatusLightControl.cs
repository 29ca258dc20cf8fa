using System.Drawing;
using System.Drawing.Drawing2D;

/// <summary>
/// Kontrolka wyświetlająca migające czerwone światło.
/// </summary>
internal sealed class StatusLightControl : BackgroundRefreshControl
{
    /// <summary>
    /// Pędzel światła.
    /// </summary>
    private Brush pedzelSwiatla;

    /// <summary>
    /// Konstruktor.
    /// </summary>
    public StatusLightControl()
    {
        pedzelSwiatla = new SolidBrush(Color.Red);
    }

    /// <summary>
    /// Rysuje jeden stan światła.
    /// </summary>
    protected override void DoWorkStep()
    {
        // Errors are swallowed so that one failed frame does not end the worker's loop.
        try
        {
            RysujSwiatlo();
        }
        catch
        {
        }
    }

    /// <summary>
    /// Rysuje zapalone światło albo czyści kontrolkę, zależnie od stanu.
    /// </summary>
    private void RysujSwiatlo()
    {
        base.DoWorkStep();
        try
        {
            using (Graphics grafika = this.CreateGraphics())
            {
                grafika.SmoothingMode = SmoothingMode.HighQuality;
                grafika.PixelOffsetMode = PixelOffsetMode.HighQuality;
                // Taking one pixel off width and height keeps the right and bottom edges inside
                // the control.
                Rectangle obszar = new Rectangle(this.ClientRectangle.X, this.ClientRectangle.Y,
                    this.ClientRectangle.Width - 1, this.ClientRectangle.Height - 1);
                // The base loop flips toggleState after each step, so the light alternates between
                // lit and cleared every interval.
                if (toggleState)
                {
                    grafika.FillEllipse(pedzelSwiatla, obszar);
                }
                else
                {
                    grafika.Clear(this.BackColor);
                }
            }
        }
        catch
        {
        }
    }
}
