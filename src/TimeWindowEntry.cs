/*
 * Extends ShiftSlot with a screen string that is carried through copying, text output and
 * equality. Clone goes through the copy constructor, which passes the base's Start, Duration and
 * Detail to the base constructor. Equals defers to ==, which requires both the ShiftSlot
 * comparison and a string match on screen.
 */
using System;
using System.Text;
using System.Web;
using Grafik;

public sealed class TimeWindowEntry : ShiftSlot
{
    // public fields
    public String screen;
    // public constructor(s)
    public TimeWindowEntry()
        : base()
    {
        this.screen = null;
    }
    public TimeWindowEntry(TimeSpan start, TimeSpan duration, Recurrence recurrence, String screen)
        : base(start, duration, recurrence)
    {
        this.screen = screen;
    }
    public TimeWindowEntry(TimeWindowEntry other)
        : base(other.Start, other.Duration, other.Detail)
    {
        this.screen = other.screen;
    }
    // override Clone()
    public override object Clone()
    {
        return new TimeWindowEntry(this);
    }
    // override object.ToString()
    public override string ToString()
    {
        StringBuilder sb = new StringBuilder(256);

        sb.Append("{ ");
        // Start is a TimeSpan; wrapping its ticks in a DateTime prints it as a time of day, so
        // 8h30m appears in the current culture's short time format.
        sb.Append(new DateTime(Start.Ticks).ToShortTimeString());
        sb.Append(" bis ");
        sb.Append(FormatDuration());
        sb.Append(", Tag ");
        sb.Append(Detail.ToString());

        sb.Append(", ");
        sb.Append(this.screen);

        return sb.ToString();
    }
    // override object.GetHashCode()
    public override int GetHashCode()
    {
        // A null screen adds 0, so hashing never dereferences null.
        return base.GetHashCode() ^ (this.screen != null ? this.screen.GetHashCode() : 0);
    }
    // override object.Equals(object o)
    public override bool Equals(object o)
    {
        // A null argument also fails this test and returns false before the cast.
        if (!(o is TimeWindowEntry))
            return false;
        else
            return (this == (TimeWindowEntry)o);
    }
    // == operator
    public static bool operator ==(TimeWindowEntry lhs, TimeWindowEntry rhs)
    {
        // ReferenceEquals avoids re-entering this operator; two nulls are equal, one null is
        // unequal.
        if (ReferenceEquals(lhs, null) && ReferenceEquals(rhs, null))
            return true;
        else if (ReferenceEquals(lhs, null) && !ReferenceEquals(rhs, null))
            return false;
        else if (!ReferenceEquals(lhs, null) && ReferenceEquals(rhs, null))
            return false;
        else
            return ((ShiftSlot)lhs == (ShiftSlot)rhs) && (lhs.screen == rhs.screen);
    }
    // != operator
    public static bool operator !=(TimeWindowEntry lhs, TimeWindowEntry rhs)
    {
        return (!(lhs == rhs));
    }
} // TimeWindowEntry
