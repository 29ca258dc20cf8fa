using FirebirdSql.Data.FirebirdClient;
using Grafik;

/// <summary>
/// Wykonuje pierwszy zestaw aktualizacji bazy danych.
/// </summary>
internal sealed class PatchSetOne : DatabaseTaskBase
{
    /// <summary>
    /// Konstruktor.
    /// </summary>
    public PatchSetOne()
    {
    }

    /// <summary>
    /// Wykonuje zapytania aktualizujące w jednej tranzakcji.
    /// </summary>
    public override bool Execute()
    {
        if (ZainicjujMechanizm())
        {
            // Scripts run in array order.
            string[] aktalizacjeZapytan = new string[4];
            aktalizacjeZapytan[0] = Zapytania.AKTUALIZUJ_STATYSTYKI1;
            aktalizacjeZapytan[1] = Zapytania.AKTUALIZUJ_STATYSTYKI2;
            aktalizacjeZapytan[2] = Zapytania.AKTUALIZUJ_STATYSTYKI21;
            aktalizacjeZapytan[3] = Zapytania.AKTUALIZUJ_STATYSTYKI3;
            // Both batches run in this one transaction and are committed together, so the fourth
            // script is never committed without the first three.
            tranzakcja = baza.BeginTransaction();
            if (PorawTabeleSTATYSTYKI(aktalizacjeZapytan) == false)
            {
                // Nie wykonuj commit. Rollback z metody PorawTabele
                // dopiero wykonuje operacje na bazie.
                return false;
            }
            aktalizacjeZapytan = new string[1];
            aktalizacjeZapytan[0] = Zapytania.AKTUALIZUJ_STATYSTYKI4;
            // A failure here also returns before ZakonczMechanizm.
            if (PorawTabeleSTATYSTYKI(aktalizacjeZapytan) == false)
            {
                // Nie wykonuj commit. Rollback z metody PorawTabele
                // dopiero wykonuje operacje na bazie.
                return false;
            }
            tranzakcja.Commit();
            ZakonczMechanizm();
            return true;
        }
        return false;
    }
}
