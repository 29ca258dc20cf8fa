internal sealed class Counter
{
    /// <summary>
    /// Static, so every Counter instance reads and changes this one shared value.
    /// </summary>
    private static int count = 0;

    public Counter()
    {
    }

    /// <summary>
    /// Zwraca ilość zliczonych wystąpień instanji
    /// </summary>
    public int GetCount()
    {
        return count;
    }

    /// <summary>
    /// Zwieksza wartosc count jako zmiennej static o 1 ttz dodaje przy wywolaniu w programie
    /// </summary>
    public void Increment()
    {
        count = count + 1;
    }

    /// <summary>
    /// Zmniejsza wartosc count jako zmiennej static o 1 ttz odejmuje przy wywolaniu w programie
    /// </summary>
    public void Decrement()
    {
        // No lower bound, so extra calls take the count below zero.
        count = count - 1;
    }
}
