/*
 * Applies the second set of update scripts: POPRAWKA2_1 alone in a committed transaction, then
 * POPRAWKA2_2 and POPRAWKA2_3 as two separate calls to PorawTabeleSTATYSTYKI that share one second
 * transaction.
 */
using Grafik;

/// <summary>
/// Wykonuje drugi zestaw aktualizacji bazy danych.
/// </summary>
internal sealed class PatchSetTwo : DatabaseTaskBase
{
    /// <summary>
    /// Konstruktor.
    /// </summary>
    public PatchSetTwo()
    {
    }

    /// <summary>
    /// Wykonuje zapytania aktualizujące w dwóch kolejnych tranzakcjach.
    /// </summary>
    public override bool Execute()
    {
        if (ZainicjujMechanizm())
        {
            string[] aktalizacjeZapytan = new string[1];
            aktalizacjeZapytan[0] = Zapytania.POPRAWKA2_1;
            tranzakcja = baza.BeginTransaction();
            if (PorawTabeleSTATYSTYKI(aktalizacjeZapytan) == false) return false;
            tranzakcja.Commit();
            aktalizacjeZapytan = new string[1];
            aktalizacjeZapytan[0] = Zapytania.POPRAWKA2_2;
            // POPRAWKA2_2 and POPRAWKA2_3 are committed together at the end, so if the third
            // script fails, this method does not commit the second one either.
            tranzakcja = baza.BeginTransaction();
            if (PorawTabeleSTATYSTYKI(aktalizacjeZapytan) == false) return false;
            aktalizacjeZapytan = new string[1];
            aktalizacjeZapytan[0] = Zapytania.POPRAWKA2_3;
            if (PorawTabeleSTATYSTYKI(aktalizacjeZapytan) == false) return false;
            tranzakcja.Commit();
            ZakonczMechanizm();
            return true;
        }
        return false;
    }
}
