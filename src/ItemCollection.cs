/*
 * Keeps DatedEntry objects in an ArrayList in insertion order; AddItem returns each one's
 * zero-based index, which GetItem then uses to read it back.
 */
using System.Collections;
using System.Reflection;

/// <summary>
/// The Collection class for dated entries.
/// </summary>
[DefaultMember("Item")]
sealed internal class ItemCollection
{
    private ArrayList ArrItems;
    public ItemCollection()
    {
        ArrItems = new ArrayList();
    }

    public int AddItem(DatedEntry mgr)
    {
        return ArrItems.Add(mgr);
    }

    public int GetCount()
    {
        return ArrItems.Count;
    }

    public DatedEntry GetItem(int index)
    {
        return (DatedEntry)ArrItems[index];
    }
}
