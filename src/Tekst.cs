/// <summary>
/// Fixed texts of the program's own controls and messages.
/// </summary>
internal static class Tekst
{
    public const string NIE_UTWORZONO_OBIEKTU = "Nie utworzono obiektu.";

    public const string NAPIS_KONTROLKI_OCZEKIWANIA = "Proszę czekać...";

    public const string NAZWA_CZCIONKI = "Tahoma";
}
