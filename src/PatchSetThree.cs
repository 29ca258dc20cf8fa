/*
 * Applies the third set of database update scripts in two transactions. POPRAWKA3_1 runs alone and
 * is committed first, then POPRAWKA3_2 through POPRAWKA3_26 run together in a second transaction.
 * Each batch goes through PorawTabeleSTATYSTYKI, and a false result from it ends Execute with
 * false at that point, with no Commit and no ZakonczMechanizm.
 */
using Grafik;

/// <summary>
/// Wykonuje trzeci zestaw aktualizacji bazy danych.
/// </summary>
internal sealed class PatchSetThree : DatabaseTaskBase
{
    /// <summary>
    /// Konstruktor.
    /// </summary>
    public PatchSetThree()
    {
    }

    /// <summary>
    /// Wykonuje zapytania aktualizujące w dwóch kolejnych tranzakcjach.
    /// </summary>
    public override bool Execute()
    {
        // ZainicjujMechanizm must succeed before baza and tranzakcja are used; if it fails, no
        // script runs and Execute returns false.
        if (ZainicjujMechanizm())
        {
            string[] aktalizacjeZapytan = new string[] { Zapytania.POPRAWKA3_1 };
            tranzakcja = baza.BeginTransaction();
            if (PorawTabeleSTATYSTYKI(aktalizacjeZapytan) == false) return false;
            // Committing here makes POPRAWKA3_1 permanent before the second batch starts, so a
            // failure in the second batch leaves it applied.
            tranzakcja.Commit();
            aktalizacjeZapytan = new string[]
            {
                Zapytania.POPRAWKA3_2, Zapytania.POPRAWKA3_3, Zapytania.POPRAWKA3_4,
                Zapytania.POPRAWKA3_5, Zapytania.POPRAWKA3_6, Zapytania.POPRAWKA3_7,
                Zapytania.POPRAWKA3_8, Zapytania.POPRAWKA3_9, Zapytania.POPRAWKA3_10,
                Zapytania.POPRAWKA3_11, Zapytania.POPRAWKA3_12, Zapytania.POPRAWKA3_13,
                Zapytania.POPRAWKA3_14, Zapytania.POPRAWKA3_15, Zapytania.POPRAWKA3_16,
                Zapytania.POPRAWKA3_17, Zapytania.POPRAWKA3_18, Zapytania.POPRAWKA3_19,
                Zapytania.POPRAWKA3_20, Zapytania.POPRAWKA3_21, Zapytania.POPRAWKA3_22,
                Zapytania.POPRAWKA3_23, Zapytania.POPRAWKA3_24, Zapytania.POPRAWKA3_25,
                Zapytania.POPRAWKA3_26
            };
            tranzakcja = baza.BeginTransaction();
            if (PorawTabeleSTATYSTYKI(aktalizacjeZapytan) == false) return false;
            tranzakcja.Commit();
            ZakonczMechanizm();
            return true;
        }
        return false;
    }
}
