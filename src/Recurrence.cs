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

    public Recurrence(Recurrence other)
    {
        this.kind = other.kind;
    }

    public AbsenceKind GetKind()
    {
        return kind;
    }

    /// <summary>
    /// A kind that is not set becomes the "nothing" code.
    /// </summary>
    public void Normalize()
    {
        if (kind == AbsenceKind.NULL)
            kind = AbsenceKind.None2;
    }

    public override string ToString()
    {
        return kind.ToString();
    }

    public override int GetHashCode()
    {
        return kind.GetHashCode();
    }

    public override bool Equals(object obj)
    {
        return obj is Recurrence && this == (Recurrence)obj;
    }

    public static bool operator ==(Recurrence left, Recurrence right)
    {
        if (ReferenceEquals(left, right))
            return true;
        if ((object)left == null || (object)right == null)
            return false;
        return left.kind == right.kind;
    }

    public static bool operator !=(Recurrence left, Recurrence right)
    {
        return !(left == right);
    }
}
