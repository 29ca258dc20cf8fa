using System;
using System.Collections.Generic;

/// <summary>
/// The shift norms of one day number of a work plan. The list is stored as given; Clone copies it
/// and its slots. Two groups are equal when their day numbers match and their slots match field by
/// field in the same order.
/// </summary>
internal class SlotGroup : ICloneable
{
    public readonly short Key;
    public readonly List<TimeSlot> Items;

    public SlotGroup(short dayNo, List<TimeSlot> slots)
    {
        Key = dayNo;
        Items = slots;
    }

    public object Clone()
    {
        List<TimeSlot> slots = new List<TimeSlot>(Items.Count);
        foreach (TimeSlot slot in Items)
        {
            slots.Add(slot == null ? null : (TimeSlot)slot.Clone());
        }
        return new SlotGroup(Key, slots);
    }

    public override bool Equals(object obj)
    {
        return obj is SlotGroup && this == (SlotGroup)obj;
    }

    public override int GetHashCode()
    {
        return Key;
    }

    public static bool operator ==(SlotGroup g1, SlotGroup g2)
    {
        if ((object)g1 == null || (object)g2 == null)
        {
            return (object)g1 == (object)g2;
        }
        if (g1.Key != g2.Key || g1.Items.Count != g2.Items.Count)
        {
            return false;
        }
        for (int i = 0; i < g1.Items.Count; i++)
        {
            TimeSlot a = g1.Items[i], b = g2.Items[i];
            if ((object)a == null || (object)b == null)
            {
                if ((object)a != (object)b) return false;
            }
            else if (a.Code != b.Code || a.Duration != b.Duration || a.Count != b.Count || a.Level != b.Level)
            {
                return false;
            }
        }
        return true;
    }

    public static bool operator !=(SlotGroup g1, SlotGroup g2)
    {
        return !(g1 == g2);
    }
}
