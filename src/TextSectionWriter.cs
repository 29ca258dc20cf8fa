using System.Xml;

/// <summary>
/// Reads and writes the stored text section of the XML settings.
/// </summary>
sealed internal class TextSectionWriter : XmlSettingsStore
{

    public TextSectionWriter(bool a)
        : base(a)
    {

        // Loading runs in the constructor, so StoredText already holds the file's value once this
        // object exists.
        LoadText();
    }

    /// <summary>
    /// Saves Settings.
    /// </summary>
    /// <returns></returns>
    public bool SaveText()
    {
        // Old sections go first, so the saved document holds exactly one text section.
        RemoveTextSections();

        XmlNode nameNode = document.CreateElement(StringResources.Get(563354576));
        nameNode.InnerText = StoredText.GetText();

        XmlElement manager = document.CreateElement(StringResources.Get(563354570));
        manager.AppendChild(nameNode);

        document.DocumentElement.AppendChild(manager);
        return TrySave();
    }

    /// <summary>
    /// Loads the stored text from the XML settings.
    /// </summary>
    private void LoadText()
    {
        XmlNodeList managerList = document.GetElementsByTagName(StringResources.Get(563354570));
        if (managerList.Count == 0)
            return;

        // Every section and every matching child is applied in order, so when several exist the
        // last one wins.
        foreach (XmlNode manager in managerList)
        {
            XmlNodeList nameList = manager.ChildNodes;
            foreach (XmlNode item in nameList)
            {
                if (item.Name == StringResources.Get(563354576))
                {
                    // Any failure here is swallowed and StoredText keeps its earlier value.
                    try { StoredText.SetText((item as XmlElement).InnerText); } catch { }
                }
            }
        }
    }

    /// <summary>
    /// Deletes the current stored text sections.
    /// </summary>
    private void RemoveTextSections()
    {
        XmlNodeList managerList = document.GetElementsByTagName(StringResources.Get(563354570));
        if (managerList.Count == 0)
            return;
        // This list follows the document as nodes leave it, so removal runs from the last index
        // down to keep each index valid.
        for (int i = managerList.Count - 1; i >= 0; i--)
        {
            document.DocumentElement.RemoveChild(managerList[i]);
        }
    }
}
