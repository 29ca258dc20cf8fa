using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// Kontrolka cyklicznie wykonująca w tle kolejne kroki pracy (np. animacji).
/// </summary>
public class BackgroundRefreshControl : UserControl
{
    // Zmienne dostepne dla metod dziedziczonych.
    /// <summary>
    /// Stan przełączany po każdym kroku pracy.
    /// </summary>
    protected bool toggleState = true;
    /// <summary>
    /// Informuje o tym czy praca w tle ma być kontynuowana.
    /// </summary>
    private volatile bool wyswietlenie;
    /// <summary>
    /// Kontener komponentów.
    /// </summary>
    private IContainer components;
    /// <summary>
    /// Zadanie wykonywane w tle.
    /// </summary>
    private BackgroundWorker zadanie;
    /// <summary>
    /// Odstęp czasu (w milisekundach) między kolejnymi krokami pracy.
    /// </summary>
    private int opoznienie;

    /// <summary>
    /// Tworzy kontrolkę i inicjuje zadanie pracujące w tle.
    /// </summary>
    public BackgroundRefreshControl()
    {
        InicjujKontrolki();
        wyswietlenie = true;
        // Default pause between steps, in milliseconds.
        opoznienie = 100;
    }

    /// <summary>
    /// Pobiera odstęp czasu między krokami pracy.
    /// </summary>
    public int GetInterval()
    {
        return opoznienie;
    }

    /// <summary>
    /// Ustawia odstęp czasu między krokami pracy.
    /// </summary>
    public void SetInterval(int wartosc)
    {
        if (opoznienie != wartosc) opoznienie = wartosc;
    }

    /// <summary>
    /// Uruchamia pracę zadania.
    /// </summary>
    public virtual void StartWork()
    {
        // Przerwij pracę zadania, jezeli jest w trakcie.
        StopWork();
        // IsBusy turns false only after RunWorkerCompleted has been delivered on this UI thread,
        // so messages must be pumped here or the wait never ends. RunWorkerAsync throws while the
        // worker is still busy.
        while (zadanie.IsBusy)
        {
            Application.DoEvents();
        }
        // Must be set again after StopWork cleared it, or the new run would leave its loop at
        // once.
        wyswietlenie = true;
        zadanie.RunWorkerAsync();
    }

    /// <summary>
    /// Zatrzymuje pracę zadania.
    /// </summary>
    public virtual void StopWork()
    {
        // The loop stops on this flag. CancelAsync alone only sets CancellationPending, which the
        // loop does not read.
        wyswietlenie = false;
        if (zadanie.IsBusy) zadanie.CancelAsync();
    }

    /// <summary>
    /// Obsługuje wczytanie kontrolki.
    /// </summary>
    /// <param name="sender">Wywołujący obiekt.</param>
    /// <param name="e">Argumenty zdarzenia.</param>
    protected virtual void Glowna_Load(object sender, EventArgs e)
    {
    }

    /// <summary>
    /// Robi wewnątrz zadanie.
    /// </summary>
    /// <param name="sender">Wywołujący obiekt.</param>
    /// <param name="e">Argumenty zdarzenia.</param>
    private void ZrobWewnatrz(object sender, DoWorkEventArgs e)
    {
        DoWorkLoop();
    }

    /// <summary>
    /// Wykonuje kolejne kroki pracy, dopóki praca nie zostanie zatrzymana.
    /// </summary>
    protected virtual void DoWorkLoop()
    {
        // Runs on the worker thread. wyswietlenie is volatile, so a stop from the UI thread is
        // seen on the next pass.
        while (wyswietlenie)
        {
            DoWorkStep();
            // The interval is read on every pass, so SetInterval takes effect at the next pause.
            System.Threading.Thread.Sleep(opoznienie);
            // Flips after every step, so subclasses alternate between two frames.
            toggleState = !toggleState;
        }
    }

    /// <summary>
    /// Wykonuje pojedynczy krok pracy.
    /// </summary>
    protected virtual void DoWorkStep()
    {
        // Obiekty dziedziczone powinny zdefiniować działanie tej metody.
    }

    /// <summary>
    /// Zwalnia zasoby.
    /// </summary>
    /// <param name="disposing">Jeżeli false to wymuszone zamknięcie.</param>
    protected override void Dispose(bool disposing)
    {
        wyswietlenie = false;
        if (disposing && components != null)
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// Metoda służąca do inicjowania kontrolek wizualnych, Wymagana do
    /// obsługi projektanta. Zawartość tej metody nie może być modyfikowana
    /// za pomocą edytora kodu.
    /// </summary>
    private void InicjujKontrolki()
    {
        this.zadanie = new System.ComponentModel.BackgroundWorker();
        this.SuspendLayout();
        // 
        // zadanie
        // 
        this.zadanie.WorkerSupportsCancellation = true;
        this.zadanie.DoWork += new System.ComponentModel.DoWorkEventHandler(this.ZrobWewnatrz);
        // 
        // CzekajKomunikat
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(120F, 120F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
        this.BackColor = System.Drawing.Color.Transparent;
        this.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
        this.Name = "CzekajKomunikat";
        this.Size = new System.Drawing.Size(200, 185);
        this.Load += new System.EventHandler(this.Glowna_Load);
        this.ResumeLayout(false);

    }
}
