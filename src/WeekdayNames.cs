/// <summary>
/// Short weekday names for the report day headers (index = weekday - 1, Monday first) and the
/// keyboard shortcut of each shift kind, shown next to its code (see MainForm3 key handling).
/// </summary>
internal static class WeekdayNames
{
    public static readonly string[] ShortNames = new string[] { "Pn", "Wt", "Śr", "Cz", "Pt", "So", "N" };

    public const string Vacation = "Shift+W";
    public const string SickLeave = "Shift+C";
    public const string ExtraVacation = "Shift+T";
    public const string MedicalCheck = "Shift+B";
    public const string CareLeave = "Shift+O";
    public const string Absence = "Shift+N";
    public const string Training = "Shift+S";
    public const string Departure = "-";
    public const string Query = "Shift+?";
    public const string None = "Spacja";
    public const string ExcusedAbsence = "N";
    public const string OnDemandLeave = "Z";
    public const string ParentalLeave = "W";
    public const string MaternityLeave = "M";
    public const string UnpaidLeave = "B";
    public const string SpecialLeave = "O";
    public const string OnCall = "D";
    public const string PaidOnCall = "Shift+D";
    public const string SaturdayOff = "S";
    public const string SundayOff = "X";
}
