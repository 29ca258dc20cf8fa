/// <summary>
/// Kind of work or absence on a shift, stored as a short in RODZAJ_PRACY; 0 (NULL) means not set.
/// The order follows the leave-type list of LeaveRequestForm2.
/// </summary>
public enum AbsenceKind
{
    NULL = 0,
    None2,
    CHOROBOWE,
    BADANIA,
    SZKOLENIE,
    CareLeave,
    WYLOT,
    ZAPYTAJNIK,
    NIEOBECNOŚĆ,
    NIEOBECNOŚĆ_USPRAWIEDLIWIONA,
    URLOP,
    DOD_URLOP,
    URLOP_NA_ŻĄDANIE,
    URLOP_OKOLICZNOŚCIOWY,
    URLOP_WYCHOWAWCZY,
    URLOP_MACIERZYŃSKI,
    URLOP_BEZPŁATNY,
    WOLNE_ZA_SOBOTE,
    WOLNE_ZA_NIEDZIELE,
    OnCall,
    DYZUR_PLATNY
}

/// <summary>
/// Pay category of a shift (ShiftSlot.GetCategory).
/// </summary>
public enum PayCategory
{
    NORMAL,
    BORDER,
    WARTA
}

/// <summary>
/// Billing kind of a shift (ShiftSlot.GetLevel).
/// </summary>
public enum Interval
{
    NORMALNY,
    BADANIA,
    SZKOLENIE
}

/// <summary>
/// Work-template type; the order is fixed by Roster2.DayTypeLabels[(int)type].
/// </summary>
public enum ScheduleType
{
    WSZYSTKIE_DNI = 0,
    WSZYSTKIE_DNI_ROB = 1,
    TYGODNIOWY = 2,
    DNI_MIESIACA = 3,
    WSZYSTKO = 4
}
