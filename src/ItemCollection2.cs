/*
 * Keeps an ordered list of CustomPanelBase items and offers counting, indexed access, adding,
 * removing and foreach support through GetEnumerator.
 */
using System;
using System.Collections;
using System.Collections.Generic;

[System.Reflection.DefaultMember("Item")]
internal sealed class ItemCollection2
{
    private List<CustomPanelBase> items;

    public ItemCollection2()
    {
        items = new List<CustomPanelBase>(6);
    }

    public int GetCount()
    {
        return items.Count;
    }

    public CustomPanelBase GetItem(int index)
    {
        // An index outside 0 to Count - 1 throws a plain Exception with a resource message rather
        // than the list's own error.
        if ((index < 0) || (index >= items.Count))
        {
            throw new Exception(StringResources.esp(563432695));
        }

        return items[index];
    }

    public void Add(CustomPanelBase item)
    {
        items.Add(item);
    }

    public void Remove(CustomPanelBase item)
    {
        items.Remove(item);
    }

    public void RemoveAt(int index)
    {
        items.RemoveAt(index);
    }

    public void DisposeAll()
    {
        // Disposes from last to first and skips null entries; the items stay in the list
        // afterwards.
        for (int i = items.Count - 1; i > -1; i--)
        {
            if (items[i] != null)
            {
                items[i].Dispose();
            }
        }
    }

    public IEnumerator<CustomPanelBase> GetEnumerator()
    {
        return items.GetEnumerator();
    }
}
