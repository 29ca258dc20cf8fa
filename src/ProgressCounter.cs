using System.Threading;

/// <summary>
/// Zlicza postęp wykonywanej pracy w częściach ułamkowych i całkowitych.
/// </summary>
internal sealed class ProgressCounter
{
    /// <summary>
    /// Liczba pełnych kroków.
    /// </summary>
    private int calosci;
    /// <summary>
    /// Wielkość pojedynczego kroku.
    /// </summary>
    private float krok;
    /// <summary>
    /// Nagromadzony, jeszcze nie pobrany postęp.
    /// </summary>
    private float nagromadzone;
    /// <summary>
    /// Dzielnik.
    /// </summary>
    private int dzielnik;
    /// <summary>
    /// Liczba wykonanych aktualizacji.
    /// </summary>
    private int liczbaAktualizacji;

    /// <summary>
    /// Konstruktor.
    /// </summary>
    /// <param name="ilosc">Całkowita ilość.</param>
    /// <param name="dzielnik">Dzielnik.</param>
    public ProgressCounter(int ilosc, int dzielnik)
    {
        this.dzielnik = dzielnik;
        // Progress per step: 5 items over a divisor of 2 gives 2.5. The division is in float, so a
        // divisor of 0 gives infinity, not an exception.
        krok = (float)ilosc / (float)dzielnik;
    }

    public int GetUpdateCount()
    {
        return liczbaAktualizacji;
    }

    public int GetDivisor()
    {
        return dzielnik;
    }

    public void AdvanceByStep()
    {
        Dodaj(krok);
    }

    public void Advance(float wartosc)
    {
        Dodaj(wartosc);
    }

    public int GetWholeCount()
    {
        return calosci;
    }

    /// <summary>
    /// Pobiera liczbę pełnych kroków z nagromadzonego postępu, zostawiając resztę.
    /// </summary>
    public int TakeWholeSteps()
    {
        // Below 1, nothing is taken and the fraction is kept.
        if (nagromadzone < 1f) return 0;
        int pelne = (int)nagromadzone;
        // Keeps the fractional part: 2.75 returns 2 and leaves 0.75.
        float reszta = nagromadzone % pelne;
        Interlocked.Exchange(ref nagromadzone, reszta);
        return pelne;
    }

    /// <summary>
    /// Dodaje wartość do nagromadzonego postępu.
    /// </summary>
    private void Dodaj(float wartosc)
    {
        float nowa = nagromadzone + wartosc;
        Interlocked.Exchange(ref nagromadzone, nowa);
        // calosci gains the whole part of the running total on every add while that total is 1 or
        // more. Only TakeWholeSteps lowers the total.
        if (nowa >= 1f)
        {
            int noweCalosci = calosci + (int)nowa;
            Interlocked.Exchange(ref calosci, noweCalosci);
        }
        Interlocked.Increment(ref liczbaAktualizacji);
    }
}
