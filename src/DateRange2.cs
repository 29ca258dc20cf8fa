using System;

/// <summary>
/// A period from a start to an end time, compared by value.
/// </summary>
public sealed class DateRange2
{
    private DateTime start;

    private DateTime end;

    public DateRange2(DateTime start, DateTime end)
    {
        this.start = start;
        this.end = end;
    }

    public DateTime GetStart()
    {
        return start;
    }

    public DateTime GetEnd()
    {
        return end;
    }

    /// <summary>
    /// Ties on start compare as 0 whatever the ends are, so a sort by this leaves ranges with equal
    /// starts in no fixed order. Both arguments must be non-null.
    /// </summary>
    public static int CompareByStart(DateRange2 left, DateRange2 right)
    {
        return left.start.CompareTo(right.start);
    }

    public override bool Equals(object obj)
    {
        return obj is DateRange2 && this == (DateRange2)obj;
    }

    public override int GetHashCode()
    {
        // Equal ranges give equal hashes. A range whose start equals its end hashes to 0.
        return start.GetHashCode() ^ end.GetHashCode();
    }

    public static bool operator ==(DateRange2 left, DateRange2 right)
    {
        // Checked first so that two nulls are equal.
        if (ReferenceEquals(left, right))
            return true;
        // The casts to object keep these null tests from calling this operator again.
        if ((object)left == null || (object)right == null)
            return false;
        return left.start == right.start && left.end == right.end;
    }

    public static bool operator !=(DateRange2 left, DateRange2 right)
    {
        return !(left == right);
    }
}
