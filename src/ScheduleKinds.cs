/// <summary>
/// Employment fraction ("etat") read from WYMIAR; a value of 0 or more is a plain number of hours
/// per month.
/// </summary>
public enum Assignment
{
    PELNY_ETAT = -1,
    POL_ETATU = -2,
    CWIERC_ETATU = -3,
    TRZY_CZWARTE_ETATU = -4,
    JEDNA_TRZECIA_ETATU = -5,
    DWIE_TRZECIE_ETATU = -6,
    NIEZNANY = -7
}

/// <summary>
/// Kind of a schedule sheet: none, the ordinary sheet (CalendarGrid/ScheduleGrid) or the extended
/// sheet with on-call duties (AugmentedDaySchedule), under the names the callers use.
/// </summary>
public enum Department
{
    Unknow = 0,
    NIC = Unknow,
    Regular = 1,
    ZWYKLY = Regular,
    Seconds = Regular,
    Vacation = 2,
    ROZSZERZONY = Vacation,
    Licencja = Vacation,
    Duty = Vacation,
    Hours = Vacation
}

/// <summary>
/// Kind of a day of the month: an ordinary day, a Saturday or free day, or a Sunday or holiday,
/// under the names the views and reports use.
/// </summary>
public enum PageState
{
    Normal = 0,
    Saturday = 1,
    Excluded = Saturday,
    Weekend = Saturday,
    Sek = Saturday,
    Highlighted = Saturday,
    Working = Saturday,
    Sunday = 2,
    Marked = Sunday,
    Holiday = Sunday,
    Pri = Sunday,
    Blocked = Sunday,
    DayOff = Sunday
}

/// <summary>
/// The change or command a schedule document reports to its windows.
/// </summary>
public enum ChangeKind
{
    ZMIANA,
    TitleChanged = ZMIANA,
    NAJNOWSZA_WERSJA,
    DutyEnded = NAJNOWSZA_WERSJA,
    NAJNOWSZA_WERSJA_WS,
    DutyStarted = NAJNOWSZA_WERSJA_WS,
    ZAZNACZONA_OSOBA,
    Select = ZAZNACZONA_OSOBA,
    WYSLANO,
    Przywroc,
    Wstaw,
    WstawOstatnie,
    Wklej,
    Podmien,
    Wytnij,
    Ponow,
    Removed,
    Renamed
}

public delegate void ChangeHandler2(object sender, ChangeArgs e);

public sealed class ChangeArgs : System.EventArgs
{
    private ChangeKind kind;

    public ChangeArgs(ChangeKind kind)
    {
        this.kind = kind;
    }

    public ChangeKind GetKind()
    {
        return kind;
    }
}
