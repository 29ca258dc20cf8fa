using System;
using System.Xml;

/// <summary>
/// Base of the stores that keep their sections in one shared XML settings file beside the
/// program. Each store reads the file afresh when it is built, so it sees what the other stores
/// saved, and each save writes the whole document.
/// </summary>
internal abstract class XmlSettingsStore
{
    /// <summary>
    /// The settings document shared by all stores; null only when the file could not be read and
    /// the store was built without create.
    /// </summary>
    protected static XmlDocument document;

    private static readonly string filePath = AppDomain.CurrentDomain.BaseDirectory + "Grafik.settings.xml";

    /// <summary>
    /// With create, a missing or unreadable file gives a new document with an empty root element,
    /// which the first save writes.
    /// </summary>
    protected XmlSettingsStore(bool create)
    {
        XmlDocument loaded = new XmlDocument();
        try
        {
            loaded.Load(filePath);
        }
        catch
        {
            loaded = null;
        }
        if (loaded == null || loaded.DocumentElement == null)
        {
            loaded = null;
            if (create)
            {
                loaded = new XmlDocument();
                loaded.AppendChild(loaded.CreateElement("Settings"));
            }
        }
        document = loaded;
    }

    /// <summary>
    /// Appends a child element named name holding value's text to parent.
    /// </summary>
    protected void AppendElement(string name, object value, ref XmlNode parent)
    {
        XmlElement element = document.CreateElement(name);
        element.InnerText = value.ToString();
        parent.AppendChild(element);
    }

    /// <summary>
    /// Writes the document to the settings file; false when it could not be written.
    /// </summary>
    protected bool TrySave()
    {
        try
        {
            document.Save(filePath);
            return true;
        }
        catch
        {
            return false;
        }
    }
}
