/*
 * Schedule slot that adds a priority and a weight to the start, duration and detail held by
 * ShiftSlot. Cloning, text form, hashing and equality all combine the base slot with these two
 * bytes, so two entries are equal only when their base slots compare equal and both bytes match.
 */
using System;
using Grafik;

public class ScheduleEntry2 : ShiftSlot
{
    public byte Priority;

    public byte Weight;

    private byte kind;

    private int number;

    private DateTime date;

    private TimeSpan length;

    private Recurrence recurrence;

    public ScheduleEntry2(byte priority, byte weight, TimeSpan start, TimeSpan duration, Recurrence detail)
        : base(start, duration, detail)
    {
        Priority = priority;
        Weight = weight;
    }

    /// <summary>
    /// Copy constructor used by Clone; it copies the base slot's start, duration and detail plus
    /// both bytes.
    /// </summary>
    public ScheduleEntry2(ScheduleEntry2 other)
        : base(other.Start, other.Duration, other.Detail)
    {
        Priority = other.Priority;
        Weight = other.Weight;
    }

    public ScheduleEntry2(byte kind, int number, DateTime date, TimeSpan length, Recurrence recurrence)
    {
        this.kind = kind;
        this.number = number;
        this.date = date;
        this.length = length;
        this.recurrence = recurrence;
    }

    public override object Clone()
    {
        return new ScheduleEntry2(this);
    }

    public override string ToString()
    {
        return base.ToString() + StringResources.esp(563577272) + this.Weight.ToString() + StringResources.esp(563577232) + Priority.ToString();
    }

    /// <summary>
    /// XOR of the base hash with both bytes gives equal entries equal hashes, since equality
    /// compares the same parts.
    /// </summary>
    public override int GetHashCode()
    {
        return base.GetHashCode() ^ Priority.GetHashCode() ^ Weight.GetHashCode();
    }

    public override bool Equals(object obj)
    {
        if (!(obj is ScheduleEntry2))
        {
            return false;
        }

        return (this == (ScheduleEntry2) obj);
    }

    public static bool operator ==(ScheduleEntry2 left, ScheduleEntry2 right)
    {
        // Casting to object compares references without calling this operator again; two nulls are
        // equal, and one null against a non-null is not.
        if (((object) left == null) && ((object) right == null))
        {
            return true;
        }
        else if ((((object) left == null) && ((object) right != null)) || (((object) left != null) && ((object) right == null)))
        {
            return false;
        }

        return (((ShiftSlot) left == (ShiftSlot) right) && (left.Priority == right.Priority) && (left.Weight == right.Weight));
    }

    public static bool operator !=(ScheduleEntry2 left, ScheduleEntry2 right)
    {
        return !(left == right);
    }
}
