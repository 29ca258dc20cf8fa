using System;

/// <summary>
/// One recent-list entry: the first day of a month and the label of its roster. Two markers are
/// equal when both the date and the label are.
/// </summary>
internal sealed class Marker
{
    private DateTime created;
    private string label;

    public Marker(DateTime created, string label)
    {
        this.created = created;
        this.label = label;
    }

    public DateTime GetCreated()
    {
        return created;
    }

    public string GetLabel()
    {
        return label;
    }

    public void SetLabel(string value)
    {
        label = value;
    }

    public override bool Equals(object obj)
    {
        Marker other = obj as Marker;
        return other != null && other.created == created && other.label == label;
    }

    public override int GetHashCode()
    {
        return created.GetHashCode();
    }
}
