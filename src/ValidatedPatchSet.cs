/*
 * Brings the database up to date step by step, checking first what is already there. Two named
 * objects are created only when missing, a repair script runs only when a check query finds rows,
 * and two groups of filler scripts run only when their check queries find none. After that, the A,
 * B, C and D script groups run unconditionally, each in its own transaction. Each step runs only
 * if every earlier one returned true, and a false from any step skips all the rest.
 */
using Grafik;

/// <summary>
/// Wykonuje zestaw aktualizacji bazy danych, sprawdzając wcześniej,
/// co w bazie już istnieje.
/// </summary>
internal sealed class ValidatedPatchSet : DatabaseTaskBase
{
    /// <summary>
    /// Konstruktor.
    /// </summary>
    public ValidatedPatchSet()
    {
    }

    /// <summary>
    /// Wykonuje kolejne kroki aktualizacji, przerywając po pierwszym błędzie.
    /// </summary>
    public override bool Execute()
    {
        // wynik starts false, so if ZainicjujMechanizm fails, Execute returns false without
        // running any step.
        bool wynik = false;
        if (ZainicjujMechanizm())
        {
            // WALIDACJA_NAZWA_1 is handled before WALIDACJA_NAZWA_2, and the check-and-fill steps
            // below run only after both were found or created.
            wynik = UtworzJezeliBrak(Zapytania.WALIDACJA_NAZWA_1);
            if (wynik) wynik = UtworzJezeliBrak(Zapytania.WALIDACJA_NAZWA_2);
            if (wynik) wynik = PoprawJezeliSaWiersze();
            if (wynik) wynik = UzupelnijJezeliBrakWierszy1();
            if (wynik) wynik = UzupelnijJezeliBrakWierszy2();
            if (wynik)
            {
                // Each group commits on its own, so once a group is committed, a failure in a
                // later group leaves the earlier groups applied.
                wynik = WykonajWTranzakcji(new string[]
                {
                    Zapytania.WALIDACJA_A_1, Zapytania.WALIDACJA_A_2,
                    Zapytania.WALIDACJA_A_3, Zapytania.WALIDACJA_A_4
                });
            }
            if (wynik)
            {
                wynik = WykonajWTranzakcji(new string[]
                {
                    Zapytania.WALIDACJA_B_1, Zapytania.WALIDACJA_B_2, Zapytania.WALIDACJA_B_3,
                    Zapytania.WALIDACJA_B_4, Zapytania.WALIDACJA_B_5, Zapytania.WALIDACJA_B_6,
                    Zapytania.WALIDACJA_B_7, Zapytania.WALIDACJA_B_8, Zapytania.WALIDACJA_B_9,
                    Zapytania.WALIDACJA_B_10, Zapytania.WALIDACJA_B_11, Zapytania.WALIDACJA_B_12,
                    Zapytania.WALIDACJA_B_13, Zapytania.WALIDACJA_B_14, Zapytania.WALIDACJA_B_15,
                    Zapytania.WALIDACJA_B_16, Zapytania.WALIDACJA_B_17, Zapytania.WALIDACJA_B_18,
                    Zapytania.WALIDACJA_B_19, Zapytania.WALIDACJA_B_20, Zapytania.WALIDACJA_B_21,
                    Zapytania.WALIDACJA_B_22
                });
            }
            if (wynik)
            {
                wynik = WykonajWTranzakcji(new string[]
                {
                    Zapytania.WALIDACJA_C_1, Zapytania.WALIDACJA_C_2, Zapytania.WALIDACJA_C_3,
                    Zapytania.WALIDACJA_C_4, Zapytania.WALIDACJA_C_5, Zapytania.WALIDACJA_C_6,
                    Zapytania.WALIDACJA_C_7, Zapytania.WALIDACJA_C_8, Zapytania.WALIDACJA_C_9,
                    Zapytania.WALIDACJA_C_10, Zapytania.WALIDACJA_C_11, Zapytania.WALIDACJA_C_12,
                    Zapytania.WALIDACJA_C_13, Zapytania.WALIDACJA_C_14, Zapytania.WALIDACJA_C_15,
                    Zapytania.WALIDACJA_C_16, Zapytania.WALIDACJA_C_17, Zapytania.WALIDACJA_C_18,
                    Zapytania.WALIDACJA_C_19, Zapytania.WALIDACJA_C_20, Zapytania.WALIDACJA_C_21,
                    Zapytania.WALIDACJA_C_22, Zapytania.WALIDACJA_C_23, Zapytania.WALIDACJA_C_24,
                    Zapytania.WALIDACJA_C_25, Zapytania.WALIDACJA_C_26, Zapytania.WALIDACJA_C_27,
                    Zapytania.WALIDACJA_C_28, Zapytania.WALIDACJA_C_29, Zapytania.WALIDACJA_C_30,
                    Zapytania.WALIDACJA_C_31, Zapytania.WALIDACJA_C_32, Zapytania.WALIDACJA_C_33,
                    Zapytania.WALIDACJA_C_34, Zapytania.WALIDACJA_C_35, Zapytania.WALIDACJA_C_36,
                    Zapytania.WALIDACJA_C_37, Zapytania.WALIDACJA_C_38, Zapytania.WALIDACJA_C_39
                });
            }
            if (wynik)
            {
                wynik = WykonajWTranzakcji(new string[] { Zapytania.WALIDACJA_D_1 });
            }
            // ZakonczMechanizm runs whether all steps succeeded or one stopped the chain, but only
            // when ZainicjujMechanizm succeeded.
            ZakonczMechanizm();
        }
        return wynik;
    }

    /// <summary>
    /// Gdy zapytanie sprawdzające zwraca wiersze, wykonuje zapytanie poprawiające.
    /// </summary>
    private bool PoprawJezeliSaWiersze()
    {
        bool saWiersze;
        string komunikat;
        // If TryHasRows itself fails, the whole step fails and the text in komunikat is not used
        // here. Found rows mean the repair script is run; no rows mean there is nothing to do and
        // the step succeeds.
        if (EmployeeDataAccess.TryHasRows(Zapytania.WALIDACJA_SPRAWDZ_1, out saWiersze, out komunikat))
        {
            if (saWiersze)
            {
                return WykonajWTranzakcji(new string[] { Zapytania.WALIDACJA_POPRAWKA_1 });
            }
            return true;
        }
        return false;
    }

    /// <summary>
    /// Gdy zapytanie sprawdzające nie zwraca wierszy, wykonuje zapytania uzupełniające.
    /// </summary>
    private bool UzupelnijJezeliBrakWierszy1()
    {
        bool saWiersze;
        string komunikat;
        if (EmployeeDataAccess.TryHasRows(Zapytania.WALIDACJA_SPRAWDZ_2, out saWiersze, out komunikat))
        {
            if (saWiersze) return true;
            // The four fill scripts run together in one transaction only when WALIDACJA_SPRAWDZ_2
            // returns no rows, so a database that already has the rows is left as it is.
            return WykonajWTranzakcji(new string[]
            {
                Zapytania.WALIDACJA_UZUPELNIJ_2_1, Zapytania.WALIDACJA_UZUPELNIJ_2_2,
                Zapytania.WALIDACJA_UZUPELNIJ_2_3, Zapytania.WALIDACJA_UZUPELNIJ_2_4
            });
        }
        return false;
    }

    /// <summary>
    /// Gdy zapytanie sprawdzające nie zwraca wierszy, wykonuje zapytania uzupełniające.
    /// </summary>
    private bool UzupelnijJezeliBrakWierszy2()
    {
        bool saWiersze;
        string komunikat;
        if (EmployeeDataAccess.TryHasRows(Zapytania.WALIDACJA_SPRAWDZ_3, out saWiersze, out komunikat))
        {
            if (saWiersze) return true;
            return WykonajWTranzakcji(new string[]
            {
                Zapytania.WALIDACJA_UZUPELNIJ_3_1, Zapytania.WALIDACJA_UZUPELNIJ_3_2,
                Zapytania.WALIDACJA_UZUPELNIJ_3_3, Zapytania.WALIDACJA_UZUPELNIJ_3_4
            });
        }
        return false;
    }

    /// <summary>
    /// Tworzy obiekt bazy o podanej nazwie, jeżeli jeszcze nie istnieje.
    /// </summary>
    /// <param name="nazwa">Nazwa obiektu bazy.</param>
    private bool UtworzJezeliBrak(string nazwa)
    {
        bool istnieje;
        string komunikat;
        // The create statement is built by placing nazwa between WALIDACJA_TWORZ_POCZATEK and
        // WALIDACJA_TWORZ_KONIEC. It runs only when TryCheckExists succeeds and reports the object
        // missing; a failed check makes the step return false.
        if (EmployeeDataAccess.TryCheckExists(nazwa, out istnieje, out komunikat))
        {
            if (istnieje) return true;
            return WykonajWTranzakcji(new string[]
            {
                Zapytania.WALIDACJA_TWORZ_POCZATEK + nazwa + Zapytania.WALIDACJA_TWORZ_KONIEC
            });
        }
        return false;
    }

    /// <summary>
    /// Wykonuje zapytania w osobnej tranzakcji, wycofując ją przy błędzie.
    /// </summary>
    /// <param name="zapytania">Zapytania do wykonania.</param>
    private bool WykonajWTranzakcji(string[] zapytania)
    {
        // Each call opens a new transaction and stores it in the shared tranzakcja field,
        // replacing the one before. A false result from PorawTabeleSTATYSTYKI rolls it back here
        // and a true one commits it, so callers only get true or false.
        tranzakcja = baza.BeginTransaction();
        if (PorawTabeleSTATYSTYKI(zapytania) == false)
        {
            tranzakcja.Rollback();
            return false;
        }
        tranzakcja.Commit();
        return true;
    }
}
