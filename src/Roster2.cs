/*
 * Holds one schedule: an Id, title, ScheduleType, note and an ordered list of SlotGroup entries,
 * each with TimeSlot items. Clone copies the list and clones each group. Equality compares the
 * scalar fields, then the groups position by position. The slot queries flatten all groups into
 * distinct TimeSlots, either by reference or by matching Code, Duration and Count. The average,
 * earliest-slot and lookup methods work on the value-distinct list.
 */
using System;
using System.Collections.Generic;

internal class Roster2 : ICloneable
{
    public readonly long Id;
    protected string Title;
    public readonly ScheduleType Schedule;
    protected string Note;
    /// <summary>
    /// readonly fixes only the reference. The list is stored as passed, not copied, and its
    /// contents can still change.
    /// </summary>
    public readonly List<SlotGroup> Entries;

    public Roster2(long id, string title, ScheduleType schedule, string note, List<SlotGroup> entries)
    {
        Id = id;
        Title = title;
        Schedule = schedule;
        Note = note;
        Entries = entries;
    }

    /// <summary>
    /// Four labels using the same string ids, in the same order, as the first four cases of
    /// GetScheduleLabel.
    /// </summary>
    public static string[] DayTypeLabels = new string[]
    { StringResources.esp(563532770), StringResources.esp(563532766), StringResources.esp(563532726), StringResources.esp(563532709) };

    public string GetTitle()
    {
        return Title;
    }

    public void SetTitle(string value)
    {
        // A null or empty title is ignored and the old one kept; SetNote has no such check.
        if (!string.IsNullOrEmpty(value))
        {
            Title = value;
        }
    }

    public string GetNote()
    {
        return Note;
    }

    public void SetNote(string value)
    {
        Note = value;
    }

    public virtual object Clone()
    {
        List<SlotGroup> r = new List<SlotGroup>();
        // Entries must be non-null here. Null groups stay null at the same index, so the copy
        // lines up with the source.
        for (int i = 0; i < Entries.Count; i++)
        {
            if (Entries[i] == null)
            {
                r.Add(null);
            }
            else
            {
                r.Add((SlotGroup)Entries[i].Clone());
            }
        }

        return new Roster2(Id, Title, Schedule, Note, r);
    }

    public override string ToString()
    {
        return StringResources.esp(563374989) + Id + StringResources.esp(563374946) + Title + StringResources.esp(563374931) + Schedule.ToString() + StringResources.esp(563374918) + Note + StringResources.esp(563556520);
    }

    public override int GetHashCode()
    {
        // Id is cast to int, so Ids that differ only above the low 32 bits hash alike. Equal
        // rosters share an Id, which keeps hashes consistent with Equals.
        return (int)Id;
    }

    public override bool Equals(object obj)
    {
        if (!(obj is Roster2))
        {
            return false;
        }
        else
        {
            // Delegates to operator ==, so Equals compares by value rather than by reference.
            return (this == (Roster2)obj);
        }
    }

    public static bool operator ==(Roster2 i1, Roster2 i2)
    {
        //null pointer check
        if ((Object)i1 == null && (Object)i2 == null)
        {
            return (true);
        }
        if ((Object)i1 == null && (Object)i2 != null || (Object)i1 != null && (Object)i2 == null)
        {
            return false;
        }

        if (i1.Id != i2.Id ||
            i1.Title != i2.Title ||
            i1.Schedule != i2.Schedule ||
            i1.Note != i2.Note)
        {
            return false;
        }

        //special case, null pointer check
        if (i1.Entries == null && i2.Entries == null)
        {
            return true;
        }
        if (i1.Entries == null && i2.Entries != null || i1.Entries != null && i2.Entries == null)
        {
            return false;
        }
        //if both pointer are valid
        if (i1.Entries.Count != i2.Entries.Count)
        {
            return false;
        }
        for (int i = 0; i < i1.Entries.Count; i++)
        {
            // Groups are compared at the same index with SlotGroup's != operator, so order
            // matters.
            if (i1.Entries[i] != i2.Entries[i])
            {
                return false;
            }
        }

        return true;
    }

    public static bool operator !=(Roster2 i1, Roster2 i2)
    {
        return !(i1 == i2);
    }

    public TimeSlot[] GetUniqueSlots()
    {
        List<TimeSlot> rt;
        rt = new List<TimeSlot>(24);
        if (Entries != null)
        {
            foreach (SlotGroup group in Entries)
            {
                if (group != null)
                {
                    foreach (TimeSlot r in group.Items)
                    {
                        // Keeps the first occurrence of each instance in group order. The linear
                        // search makes this quadratic in the number of slots.
                        if (r != null && !ContainsReference(r, rt))
                        {
                            rt.Add(r);
                        }
                    }
                }
            }
        }
        return rt.ToArray();
    }

    public TimeSlot[] GetUniqueSlotsByValue()
    {
        List<TimeSlot> rt;
        rt = new List<TimeSlot>(24);
        if (Entries != null)
        {
            foreach (SlotGroup group in Entries)
            {
                if (group != null)
                {
                    foreach (TimeSlot r in group.Items)
                    {
                        // Two slots count as one when Code, Duration and Count all match; the
                        // first one seen is kept.
                        if (r != null && !ContainsEqual(r, rt))
                        {
                            rt.Add(r);
                        }
                    }
                }
            }
        }
        return rt.ToArray();
    }

    public TimeSpan GetAverageDuration()
    {
        TimeSpan r = new TimeSpan();
        TimeSlot[] rt = GetUniqueSlotsByValue();
        if (rt.Length == 0)
        {
            return r;
        }

        for (int i = 0; i < rt.Length; i++)
        {
            // The average is taken over Count read as minutes, not over Duration.
            r = r.Add(new TimeSpan(0, rt[i].Count, 0));
        }

        // Slots with Count 30 and 45 give 75 minutes over 2 slots, which is 37.5 minutes. An empty
        // list has already returned zero, so this division never sees zero.
        long e = r.Ticks / rt.Length;

        return new TimeSpan(e);
    }

    public TimeSlot GetEarliestSlot()
    {
        TimeSlot r = null;
        TimeSlot[] rt = GetUniqueSlotsByValue();
        foreach (TimeSlot i in rt)
        {
            if (r == null)
            {
                r = i;
                continue;
            }
            // Strict < keeps the first slot among equal lowest Codes. A Clone of it is returned
            // rather than the stored slot.
            if (i.Code < r.Code)
            {
                r = i;
            }
        }

        return r == null ? null : (TimeSlot)r.Clone();
    }

    public bool HasSlot(int dni)
    {
        TimeSlot[] rt = GetUniqueSlotsByValue();
        foreach (TimeSlot i in rt)
        {
            if (i.Code == dni)
            {
                return true;
            }
        }

        return false;
    }

    public TimeSlot FindSlot(int dni)
    {
        TimeSlot[] rt = GetUniqueSlotsByValue();
        for (int i = 0; i < rt.Length; i++)
        {
            // Returns the stored instance, not a clone, for the first match in group order.
            if (rt[i].Code == dni)
            {
                return rt[i];
            }
        }

        return null;
    }

    public string GetScheduleLabel(ScheduleType typ)
    {
        switch (typ)
        {
            case ScheduleType.WSZYSTKIE_DNI:
                return StringResources.esp(563532770);
            case ScheduleType.WSZYSTKIE_DNI_ROB:
                return StringResources.esp(563532766);
            case ScheduleType.TYGODNIOWY:
                return StringResources.esp(563532726);
            case ScheduleType.DNI_MIESIACA:
                return StringResources.esp(563532709);
            default:
                // Label for any ScheduleType outside the four listed cases.
                return StringResources.esp(563374920);
        }
    }

    private bool ContainsReference(TimeSlot slot, List<TimeSlot> slots)
    {
        if (slot == null || slots == null)
        {
            return false;
        }

        foreach (TimeSlot i in slots)
        {
            if (i == slot)
            {
                return true;
            }
        }

        return false;
    }

    private bool ContainsEqual(TimeSlot slot, List<TimeSlot> slots)
    {
        if (slot == null || slots == null)
        {
            return false;
        }

        foreach (TimeSlot i in slots)
        {
            if (i.Code == slot.Code &&
                i.Duration == slot.Duration &&
                i.Count == slot.Count)
            {
                return true;
            }
        }

        return false;
    }
}
