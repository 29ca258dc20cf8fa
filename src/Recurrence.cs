using System;

/// <summary>
/// The kind of a shift ("rodzaj zmiany"): one AbsenceKind, the Detail of a ShiftSlot.
/// </summary>
public sealed class Recurrence
{
    private AbsenceKind kind;

    public Recurrence(AbsenceKind kind)
    {
        this.kind = kind;
    }

    /// <summary>
    /// Copies the kind only, so the two instances change independently; a null other throws.
    /// </summary>
    public Recurrence(Recurrence other)
    {
        this.kind = other.kind;
    }

    public AbsenceKind GetKind()
    {
        return kind;
    }

    /// <summary>
    /// The short code shown for the kind in grids and reports, as the settings hold it.
    /// </summary>
    public string GetCode()
    {
        // NULL and any kind not listed give an empty code; call Normalize first to get the
        // "nothing" code for NULL.
        switch (kind)
        {
            case AbsenceKind.None2: return SettingsStore.GetText11();
            case AbsenceKind.CHOROBOWE: return SettingsStore.GetText03();
            case AbsenceKind.BADANIA: return SettingsStore.GetText05();
            case AbsenceKind.SZKOLENIE: return SettingsStore.GetText08();
            case AbsenceKind.CareLeave: return SettingsStore.GetText06();
            case AbsenceKind.WYLOT: return SettingsStore.GetText09();
            case AbsenceKind.ZAPYTAJNIK: return SettingsStore.GetText10();
            case AbsenceKind.NIEOBECNOŚĆ: return SettingsStore.GetText07();
            case AbsenceKind.NIEOBECNOŚĆ_USPRAWIEDLIWIONA: return SettingsStore.GetText12();
            case AbsenceKind.URLOP: return SettingsStore.GetText02();
            case AbsenceKind.DOD_URLOP: return SettingsStore.GetText04();
            case AbsenceKind.URLOP_NA_ŻĄDANIE: return SettingsStore.GetText13();
            case AbsenceKind.URLOP_OKOLICZNOŚCIOWY: return SettingsStore.GetText17();
            case AbsenceKind.URLOP_WYCHOWAWCZY: return SettingsStore.GetText14();
            case AbsenceKind.URLOP_MACIERZYŃSKI: return SettingsStore.GetText15();
            case AbsenceKind.URLOP_BEZPŁATNY: return SettingsStore.GetText16();
            case AbsenceKind.WOLNE_ZA_SOBOTE: return SettingsStore.GetText20();
            case AbsenceKind.WOLNE_ZA_NIEDZIELE: return SettingsStore.GetText21();
            case AbsenceKind.OnCall: return SettingsStore.GetText18();
            case AbsenceKind.DYZUR_PLATNY: return SettingsStore.GetText19();
            default: return string.Empty;
        }
    }

    /// <summary>
    /// A kind that is not set becomes the "nothing" code.
    /// </summary>
    public void Normalize()
    {
        // Only NULL changes; every other kind, None2 included, is kept.
        if (kind == AbsenceKind.NULL)
            kind = AbsenceKind.None2;
    }

    public override string ToString()
    {
        return kind.ToString();
    }

    /// <summary>
    /// Equal kinds give equal hashes, matching == below.
    /// </summary>
    public override int GetHashCode()
    {
        return kind.GetHashCode();
    }

    public override bool Equals(object obj)
    {
        // Any non-Recurrence, null included, is unequal; otherwise == decides.
        return obj is Recurrence && this == (Recurrence)obj;
    }

    public static bool operator ==(Recurrence left, Recurrence right)
    {
        // Two nulls, or the same instance, are equal.
        if (ReferenceEquals(left, right))
            return true;
        // The casts to object keep this test from calling this operator again.
        if ((object)left == null || (object)right == null)
            return false;
        return left.kind == right.kind;
    }

    public static bool operator !=(Recurrence left, Recurrence right)
    {
        return !(left == right);
    }
}
