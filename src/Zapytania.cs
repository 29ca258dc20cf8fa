using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text.RegularExpressions;

/// <summary>
/// The scripts the database update tasks run. Their text is in Grafik.sql (shipped in the program
/// as a resource): each script follows a line "-- NAME" naming the member it fills. A member the
/// file does not name stays null.
/// </summary>
internal static class Zapytania
{
    public static string AKTUALIZUJ_STATYSTYKI1, AKTUALIZUJ_STATYSTYKI2, AKTUALIZUJ_STATYSTYKI21, AKTUALIZUJ_STATYSTYKI3, AKTUALIZUJ_STATYSTYKI4;
    public static string POPRAWKA2_1, POPRAWKA2_2, POPRAWKA2_3;
    public static string POPRAWKA3_1, POPRAWKA3_2, POPRAWKA3_3, POPRAWKA3_4, POPRAWKA3_5, POPRAWKA3_6, POPRAWKA3_7,
        POPRAWKA3_8, POPRAWKA3_9, POPRAWKA3_10, POPRAWKA3_11, POPRAWKA3_12, POPRAWKA3_13, POPRAWKA3_14, POPRAWKA3_15,
        POPRAWKA3_16, POPRAWKA3_17, POPRAWKA3_18, POPRAWKA3_19, POPRAWKA3_20, POPRAWKA3_21, POPRAWKA3_22, POPRAWKA3_23,
        POPRAWKA3_24, POPRAWKA3_25, POPRAWKA3_26;
    public static string POPRAWKA4_1, POPRAWKA4_2, POPRAWKA4_3, POPRAWKA4_4, POPRAWKA4_5, POPRAWKA4_6, POPRAWKA4_7;
    public static string WALIDACJA_NAZWA_1, WALIDACJA_NAZWA_2, WALIDACJA_TWORZ_POCZATEK, WALIDACJA_TWORZ_KONIEC,
        WALIDACJA_SPRAWDZ_1, WALIDACJA_SPRAWDZ_2, WALIDACJA_SPRAWDZ_3, WALIDACJA_POPRAWKA_1,
        WALIDACJA_UZUPELNIJ_2_1, WALIDACJA_UZUPELNIJ_2_2, WALIDACJA_UZUPELNIJ_2_3, WALIDACJA_UZUPELNIJ_2_4,
        WALIDACJA_UZUPELNIJ_3_1, WALIDACJA_UZUPELNIJ_3_2, WALIDACJA_UZUPELNIJ_3_3, WALIDACJA_UZUPELNIJ_3_4,
        WALIDACJA_A_1, WALIDACJA_A_2, WALIDACJA_A_3, WALIDACJA_A_4, WALIDACJA_D_1;
    public static string WALIDACJA_B_1, WALIDACJA_B_2, WALIDACJA_B_3, WALIDACJA_B_4, WALIDACJA_B_5, WALIDACJA_B_6,
        WALIDACJA_B_7, WALIDACJA_B_8, WALIDACJA_B_9, WALIDACJA_B_10, WALIDACJA_B_11, WALIDACJA_B_12, WALIDACJA_B_13,
        WALIDACJA_B_14, WALIDACJA_B_15, WALIDACJA_B_16, WALIDACJA_B_17, WALIDACJA_B_18, WALIDACJA_B_19, WALIDACJA_B_20,
        WALIDACJA_B_21, WALIDACJA_B_22;
    public static string WALIDACJA_C_1, WALIDACJA_C_2, WALIDACJA_C_3, WALIDACJA_C_4, WALIDACJA_C_5, WALIDACJA_C_6,
        WALIDACJA_C_7, WALIDACJA_C_8, WALIDACJA_C_9, WALIDACJA_C_10, WALIDACJA_C_11, WALIDACJA_C_12, WALIDACJA_C_13,
        WALIDACJA_C_14, WALIDACJA_C_15, WALIDACJA_C_16, WALIDACJA_C_17, WALIDACJA_C_18, WALIDACJA_C_19, WALIDACJA_C_20,
        WALIDACJA_C_21, WALIDACJA_C_22, WALIDACJA_C_23, WALIDACJA_C_24, WALIDACJA_C_25, WALIDACJA_C_26, WALIDACJA_C_27,
        WALIDACJA_C_28, WALIDACJA_C_29, WALIDACJA_C_30, WALIDACJA_C_31, WALIDACJA_C_32, WALIDACJA_C_33, WALIDACJA_C_34,
        WALIDACJA_C_35, WALIDACJA_C_36, WALIDACJA_C_37, WALIDACJA_C_38, WALIDACJA_C_39;

    static Zapytania()
    {
        Dictionary<string, string> skrypty = new Dictionary<string, string>();
        string nazwa = null;
        // The resource name must match exactly. If no resource has that name, the stream is null
        // and StreamReader throws. Thrown from a static constructor, that makes the first use of
        // any member fail with TypeInitializationException.
        using (Stream plik = typeof(Zapytania).Assembly.GetManifestResourceStream("Grafik.sql"))
        using (StreamReader czytnik = new StreamReader(plik))
        {
            string linia;
            while ((linia = czytnik.ReadLine()) != null)
            {
                // A header is a whole line: "-- ", then capitals, digits or underscores, then
                // optional trailing spaces. Any other line, such as a lowercase "-- note", becomes
                // script text.
                Match naglowek = Regex.Match(linia, @"^-- ([A-Z0-9_]+)\s*$");
                if (naglowek.Success)
                {
                    nazwa = naglowek.Groups[1].Value;
                    // If a name appears again, its text starts over, so the later block wins.
                    skrypty[nazwa] = string.Empty;
                }
                else if (nazwa != null)
                {
                    // Lines before the first header are dropped.
                    skrypty[nazwa] += linia + Environment.NewLine;
                }
            }
        }
        // Only public static fields are filled. Names match case-sensitively, and a header with no
        // field of that name is ignored.
        foreach (FieldInfo pole in typeof(Zapytania).GetFields(BindingFlags.Public | BindingFlags.Static))
        {
            string skrypt;
            if (skrypty.TryGetValue(pole.Name, out skrypt))
            {
                // Trim removes blank lines at either end and the final newline.
                pole.SetValue(null, skrypt.Trim());
            }
        }
    }
}
