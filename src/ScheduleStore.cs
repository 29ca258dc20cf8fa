using System;
using System.Globalization;
using System.Xml;

/// <summary>
/// The session kept for the next start: when the program last ran, whether the side panel was
/// open, and the schedule months whose windows were open at the close.
/// </summary>
internal sealed class ScheduleStore : XmlSettingsStore
{
    private const string SectionName = "Session";

    private DateTime lastUpdated;

    private bool enabled;

    private ItemCollection entries = new ItemCollection();

    /// <summary>
    /// Reads the session saved at the last close.
    /// </summary>
    public ScheduleStore(bool create)
        : base(create)
    {
        XmlNode section = document == null ? null : document.DocumentElement.SelectSingleNode(SectionName);
        if (section == null)
            return;
        XmlAttribute updated = section.Attributes["LastUpdated"];
        if (updated != null)
            DateTime.TryParse(updated.Value, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind, out lastUpdated);
        XmlAttribute panel = section.Attributes["SidePanel"];
        enabled = panel != null && panel.Value == bool.TrueString;
        foreach (XmlNode month in section.SelectNodes("Month"))
        {
            DateTime date;
            if (DateTime.TryParse(month.Attributes["Date"].Value, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind, out date))
                entries.AddItem(new DatedEntry(month.InnerText, date));
        }
    }

    /// <summary>
    /// The session to save: the time it ends, the side panel's state and the open months.
    /// </summary>
    public ScheduleStore(DateTime now, bool hasSidePanel, ItemCollection openMonths, bool create)
        : base(create)
    {
        lastUpdated = now;
        enabled = hasSidePanel;
        entries = openMonths;
    }

    public DateTime GetLastUpdated()
    {
        return lastUpdated;
    }

    /// <summary>
    /// Whether the side panel was open.
    /// </summary>
    public bool IsEnabled()
    {
        return enabled;
    }

    public ItemCollection GetEntries()
    {
        return entries;
    }

    /// <summary>
    /// The open months as rows of employee (schedule) name and month.
    /// </summary>
    public Grafik.DSGrafik.WorkTimeTable GetWorkTimeRows()
    {
        Grafik.DSGrafik.WorkTimeTable rows = new Grafik.DSGrafik.WorkTimeTable();
        for (int i = 0; i < entries.GetCount(); i++)
        {
            Grafik.DSGrafik.WYMIAR_CZASU_PRACYRow row = (Grafik.DSGrafik.WYMIAR_CZASU_PRACYRow)rows.NewRow();
            row.IMIE_NAZWISKO = entries.GetItem(i).GetName();
            row.DATA = entries.GetItem(i).GetDate();
            rows.Rows.Add(row);
        }
        return rows;
    }

    public bool SaveEntries()
    {
        if (document == null)
            return false;
        XmlNode old = document.DocumentElement.SelectSingleNode(SectionName);
        if (old != null)
            document.DocumentElement.RemoveChild(old);
        XmlElement section = document.CreateElement(SectionName);
        section.SetAttribute("LastUpdated", lastUpdated.ToString("o", CultureInfo.InvariantCulture));
        section.SetAttribute("SidePanel", enabled.ToString());
        for (int i = 0; i < entries.GetCount(); i++)
        {
            XmlElement month = document.CreateElement("Month");
            month.SetAttribute("Date", entries.GetItem(i).GetDate().ToString("o", CultureInfo.InvariantCulture));
            month.InnerText = entries.GetItem(i).GetName();
            section.AppendChild(month);
        }
        document.DocumentElement.AppendChild(section);
        return TrySave();
    }
}
