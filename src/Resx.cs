/// <summary>
/// Title parts of the monthly PDF tables: the title, the month joiner, the comma before the year
/// and the closing text.
/// </summary>
internal static class Resx
{
    public static string PDFNaslov_Podacitabele { get { return "Tabela "; } }

    public static string PDFNaslov_PodacitabeleOd { get { return " za "; } }

    public static string PDFNaslov_PodacitabeleZap { get { return ", "; } }

    public static string PDFNaslov_PodacitabeleKraj { get { return "."; } }

    public static string OBRACUNSLIPE_CSSIzvod_Podnaslov { get { return "Zestawienie miesięczne za "; } }
}
