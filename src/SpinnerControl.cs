using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing.Text;
using System.Windows.Forms;
using Grafik;

/// <summary>
/// Kontrolka wyświetlająca animowane koło oczekiwania z napisem.
/// </summary>
internal sealed class SpinnerControl : BackgroundRefreshControl
{
    /// <summary>
    /// Obszar rysowania.
    /// </summary>
    private PictureBox obrazek;
    /// <summary>
    /// Bufor z narysowanym tłem.
    /// </summary>
    private Image bufor;
    /// <summary>
    /// Pędzel koła.
    /// </summary>
    private Brush pedzelKola;
    /// <summary>
    /// Pędzel w kolorze tła kontrolki.
    /// </summary>
    private Brush pedzelTla;
    /// <summary>
    /// Pędzel w kolorze tła formy.
    /// </summary>
    private Brush pedzelTlaFormy;
    /// <summary>
    /// Pióro koła.
    /// </summary>
    private Pen piorKola;
    /// <summary>
    /// Pióro w kolorze tła kontrolki.
    /// </summary>
    private Pen piorTla;
    /// <summary>
    /// Obszar zajmowany przez koło.
    /// </summary>
    private Rectangle obszarKola;
    /// <summary>
    /// Informuje, czy tło zostało już narysowane.
    /// </summary>
    private bool narysowano;
    /// <summary>
    /// Napis wyświetlany w środku koła.
    /// </summary>
    private string napis = Tekst.NAPIS_KONTROLKI_OCZEKIWANIA;

    /// <summary>
    /// Tworzy kontrolkę oraz pędzle i pióra do rysowania.
    /// </summary>
    public SpinnerControl()
    {
        // Must run before the brushes are made. pedzelTla copies BackColor as set there, and a
        // later BackColor change does not reach it.
        InicjujKontrolkiKola();
        pedzelKola = new SolidBrush(Color.Blue);
        pedzelTla = new SolidBrush(this.BackColor);
        pedzelTlaFormy = new SolidBrush(Grafik.Properties.Settings.Default.BackColor2);
        piorKola = new Pen(pedzelKola, 1f);
        piorTla = new Pen(pedzelTla, 1f);
    }

    /// <summary>
    /// Ustala wymiary kontrolki i rysuje tło do bufora.
    /// </summary>
    protected override void Glowna_Load(object sender, EventArgs e)
    {
        base.Glowna_Load(sender, e);
        // Makes the control square, height equal to width, so the circle is round.
        this.ClientSize = new Size(this.ClientSize.Width, this.ClientSize.Width);
        obszarKola = this.ClientRectangle;
        // Leaves a 10 px margin round the circle. With a 200 px side the circle is 180 px across.
        obszarKola.Inflate(-10, -10);
        // The background is drawn once into this buffer. The dots are drawn over it directly on
        // screen.
        bufor = new Bitmap(this.ClientRectangle.Width, this.ClientRectangle.Height, PixelFormat.Format32bppArgb);
        RysujTloDoBufora();
    }

    /// <summary>
    /// Rysuje tło do bufora.
    /// </summary>
    private void RysujTloDoBufora()
    {
        using (Graphics grafika = Graphics.FromImage(bufor))
        {
            RysujTlo(grafika);
        }
    }

    /// <summary>
    /// Przy pierwszym odświeżeniu wyświetla narysowane tło.
    /// </summary>
    private void obrazek_Paint(object sender, PaintEventArgs e)
    {
        // Shows the buffer only on the first paint and raises the flag the worker waits for. Later
        // repaints do not redraw the background.
        if (!narysowano)
        {
            e.Graphics.DrawImage(bufor, new Point(0, 0));
            narysowano = true;
        }
    }

    /// <summary>
    /// Wykonuje jeden krok, który sam animuje koło.
    /// </summary>
    protected override void DoWorkLoop()
    {
        // One step is enough, because RysujKropki does not return by itself. The base loop and its
        // interval are not used.
        DoWorkStep();
    }

    /// <summary>
    /// Czeka na narysowanie tła, a następnie animuje kropki.
    /// </summary>
    protected override void DoWorkStep()
    {
        // Polls until the first paint has shown the background, so dots are never drawn before it.
        while (!narysowano)
        {
            System.Threading.Thread.Sleep(10);
        }
        // Errors are swallowed. A throw ends the step and with it the worker run, for example once
        // the control is disposed.
        try
        {
            using (Graphics grafika = obrazek.CreateGraphics())
            {
                grafika.PageUnit = GraphicsUnit.Pixel;
                grafika.PixelOffsetMode = PixelOffsetMode.HighQuality;
                grafika.SmoothingMode = SmoothingMode.AntiAlias;
                grafika.TextRenderingHint = TextRenderingHint.AntiAlias;
                RysujKropki(grafika);
            }
        }
        catch
        {
        }
    }

    /// <summary>
    /// Rysuje tło: koło z pierścieniem i napisem w środku.
    /// </summary>
    private void RysujTlo(Graphics grafika)
    {
        grafika.PixelOffsetMode = PixelOffsetMode.HighQuality;
        grafika.SmoothingMode = SmoothingMode.AntiAlias;
        grafika.TextRenderingHint = TextRenderingHint.AntiAlias;
        Rectangle obszarWewnetrzny = obszarKola;
        // The ring is 30 px wide. A 180 px circle leaves an inner disc 120 px across.
        obszarWewnetrzny.Inflate(-30, -30);
        grafika.FillRectangle(pedzelTlaFormy, this.ClientRectangle);
        grafika.DrawEllipse(piorKola, obszarKola);
        grafika.FillEllipse(pedzelKola, obszarKola);
        grafika.DrawEllipse(piorTla, obszarWewnetrzny);
        grafika.FillEllipse(pedzelTla, obszarWewnetrzny);
        SizeF rozmiarNapisu = grafika.MeasureString(napis, this.Font);
        // Centres the text in the circle; the +10 adds back the margin. With a 200 px side and
        // text 100 px wide, x = (180 - 100) / 2 + 10 = 50.
        PointF polozenieNapisu = new PointF((obszarKola.Width - rozmiarNapisu.Width) / 2f + 10f,
            (obszarKola.Height - rozmiarNapisu.Height) / 2f + 10f);
        grafika.DrawString(napis, this.Font, pedzelKola, polozenieNapisu);
    }

    /// <summary>
    /// Animuje kropki rozmieszczone na obwodzie koła.
    /// </summary>
    private void RysujKropki(Graphics grafika)
    {
        // Moves the origin to the centre, so each rotation turns about it.
        grafika.TranslateTransform(this.ClientSize.Width / 2, (float)(this.ClientSize.Height / 2));
        // Places a 16 px dot on the left, inside the ring. With a 200 px side x = -83, so the dot
        // spans -83 to -67, and its centre at -75 lies midway between the inner edge at -60 and
        // the outer edge at -90.
        int x = -(this.ClientSize.Width / 2 - 10 - 7);
        int y = -7;
        Rectangle kwadrat = new Rectangle(new Point(x, y), new Size(16, 16));
        Rectangle kropka = kwadrat;
        kropka.Inflate(-1, -1);
        // 18 dots 20 degrees apart make one full turn.
        for (int i = 0; i < 18; i++)
        {
            // On one turn, dots are punched in the background colour. On the next, ring-coloured
            // squares cover them again.
            if (toggleState)
            {
                grafika.DrawEllipse(piorTla, kropka);
                grafika.FillEllipse(pedzelTla, kropka);
            }
            else
            {
                grafika.FillRectangle(pedzelKola, kwadrat);
            }
            grafika.RotateTransform(20f);
            // After the 18th dot the pass restarts at i = -1 with toggleState flipped, so this
            // loop ends only when drawing throws.
            if (i == 17)
            {
                toggleState = !toggleState;
                i = -1;
            }
            // Fixed at 100 ms per dot rather than the base interval, so one turn takes 1.8 s.
            System.Threading.Thread.Sleep(100);
        }
    }

    /// <summary>
    /// Metoda służąca do inicjowania kontrolek wizualnych.
    /// </summary>
    private void InicjujKontrolkiKola()
    {
        this.obrazek = new System.Windows.Forms.PictureBox();
        ((System.ComponentModel.ISupportInitialize)(this.obrazek)).BeginInit();
        this.SuspendLayout();
        // 
        // obrazek
        // 
        this.obrazek.BackColor = System.Drawing.Color.Transparent;
        this.obrazek.Dock = System.Windows.Forms.DockStyle.Fill;
        this.obrazek.Location = new System.Drawing.Point(0, 0);
        this.obrazek.Name = "obrazek";
        this.obrazek.Size = new System.Drawing.Size(200, 200);
        this.obrazek.TabIndex = 0;
        this.obrazek.TabStop = false;
        this.obrazek.WaitOnLoad = true;
        this.obrazek.Paint += new System.Windows.Forms.PaintEventHandler(this.obrazek_Paint);
        // 
        // SpinnerControl
        // 
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
        this.BackColor = System.Drawing.SystemColors.Control;
        this.Controls.Add(this.obrazek);
        this.Font = new System.Drawing.Font(Tekst.NAZWA_CZCIONKI, 24F, System.Drawing.FontStyle.Regular,
            System.Drawing.GraphicsUnit.Point, ((byte)(238)));
        this.Margin = new System.Windows.Forms.Padding(14, 13, 14, 13);
        this.Name = "SpinnerControl";
        this.Size = new System.Drawing.Size(200, 200);
        ((System.ComponentModel.ISupportInitialize)(this.obrazek)).EndInit();
        this.ResumeLayout(false);
    }
}
