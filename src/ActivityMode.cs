/// <summary>
/// The program's working mode, chosen in SettingsForm (Primary or Secondary) and kept in
/// SettingsStore; the other names are the same two values as the views and reports read them.
/// </summary>
internal enum ActivityMode
{
    None = 0,
    Primary = 1,
    Secondary = 2,
    Simple = Primary,
    Daily = Primary,
    Calendar = Primary,
    ViewType_1 = Primary,
    TESTOWA = Primary,
    POL = Primary,
    Grid = Secondary,
    ViewType_2 = Secondary,
    PRODUKCYJNA = Secondary,
    MAZ = Secondary,
    Detailed = Secondary,
    Flextime = Secondary
}
