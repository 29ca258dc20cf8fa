using System.Windows.Forms;
using System.Xml;

/// <summary>
/// Keeps where each tool panel of the main window stood and how large it was, by panel name.
/// </summary>
internal sealed class ComponentRegistry : XmlSettingsStore
{
    private const string SectionName = "Panels";

    public ComponentRegistry(bool create)
        : base(create)
    {
    }

    public bool SaveComponent(Control panel)
    {
        // Returns false and writes nothing when no settings document is loaded or no panel is
        // given.
        if (document == null || panel == null)
            return false;
        XmlNode section = document.DocumentElement.SelectSingleNode(SectionName);
        if (section == null)
            section = document.DocumentElement.AppendChild(document.CreateElement(SectionName));
        // An unnamed panel falls back to its type name, so two unnamed panels of one type share a
        // single entry.
        string name = string.IsNullOrEmpty(panel.Name) ? panel.GetType().Name : panel.Name;
        XmlElement entry = (XmlElement)section.SelectSingleNode("Panel[@Name='" + name + "']");
        if (entry == null)
        {
            entry = document.CreateElement("Panel");
            entry.SetAttribute("Name", name);
            section.AppendChild(entry);
        }
        // Overwrites any earlier value. Example: left 10, top 20, width 300, height 200 gives
        // Bounds="10,20,300,200".
        entry.SetAttribute("Bounds", panel.Left + "," + panel.Top + "," + panel.Width + "," + panel.Height);
        return TrySave();
    }
}
