using Grafik;

/// <summary>
/// Wykonuje czwarty zestaw aktualizacji bazy danych.
/// </summary>
internal sealed class PatchSetFour : DatabaseTaskBase
{
    /// <summary>
    /// Konstruktor.
    /// </summary>
    public PatchSetFour()
    {
    }

    /// <summary>
    /// Wykonuje zapytania aktualizujące w dwóch kolejnych tranzakcjach.
    /// </summary>
    public override bool Execute()
    {
        if (ZainicjujMechanizm())
        {
            string[] aktalizacjeZapytan = new string[] { Zapytania.POPRAWKA4_1, Zapytania.POPRAWKA4_2 };
            // The scripts before POPRAWKA4_5 run in two batches inside one transaction and are committed
            // together.
            tranzakcja = baza.BeginTransaction();
            // A failure returns without Commit or ZakonczMechanizm.
            if (PorawTabeleSTATYSTYKI(aktalizacjeZapytan) == false) return false;
            aktalizacjeZapytan = new string[] { Zapytania.POPRAWKA4_3, Zapytania.POPRAWKA4_4, Zapytania.POPRAWKA4_6, Zapytania.POPRAWKA4_7 };
            if (PorawTabeleSTATYSTYKI(aktalizacjeZapytan) == false) return false;
            tranzakcja.Commit();
            // POPRAWKA4_5 runs in its own transaction, only after those are committed.
            aktalizacjeZapytan = new string[] { Zapytania.POPRAWKA4_5 };
            tranzakcja = baza.BeginTransaction();
            if (PorawTabeleSTATYSTYKI(aktalizacjeZapytan) == false) return false;
            tranzakcja.Commit();
            ZakonczMechanizm();
            return true;
        }
        return false;
    }
}
