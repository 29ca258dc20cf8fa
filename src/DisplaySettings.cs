/*
 * Persists the two DisplayDefaults values in the shared XML settings document under one element.
 * The constructor reads any such elements into DisplayDefaults. SaveDisplay removes them from the
 * root, builds a fresh element from the current values and asks the base store to write the file.
 */
using System;
using System.Xml;

internal sealed class DisplaySettings : XmlSettingsStore
{
	public DisplaySettings(bool create)
        : base(create)
	{
        // Loading here means that constructing the store refreshes DisplayDefaults from the
        // document.
        LoadDisplay();
	}

	public void SaveDisplay()
	{
		XmlNodeList childNodes = XmlSettingsStore.document.DocumentElement.ChildNodes;
		// Walks backwards because removing a child shifts later indexes in the live ChildNodes
		// list; only direct children of the root are removed.
		for (int i = childNodes.Count - 1; i >= 0; i--)
		{
			XmlNode xmlNode = childNodes[i];
			if (xmlNode.Name == StringResources.GetString(563354158))
			{
				XmlSettingsStore.document.DocumentElement.RemoveChild(xmlNode);
			}
		}

        XmlNode element = document.CreateElement(StringResources.GetString(563354158));
        AppendElement(StringResources.GetString(563354142), DisplayDefaults.GetValue(), ref element);
        AppendElement(StringResources.GetString(563354126), DisplayDefaults.GetFlag(), ref element);
		
		// An element that received no children is not attached, so the document is left without
		// one.
		if (element.HasChildNodes)
		{
			document.DocumentElement.AppendChild(element);
		}
		TrySave();
	}

	private void LoadDisplay()
	{
		// GetElementsByTagName searches the whole document, so matching elements at any depth are
		// read in document order, and a later value overrides an earlier one.
		XmlNodeList elementsByTagName = document.GetElementsByTagName(StringResources.GetString(563354158));

		if (elementsByTagName.Count == 0)
		{
			return;
		}

		foreach (XmlNode xmlNode in elementsByTagName)
		{
			XmlNodeList nodeList = xmlNode.ChildNodes;

			foreach (XmlNode childNode in nodeList)
			{
				if (childNode.Name == StringResources.GetString(563354142))
				{
                    try
                    {
                        DisplayDefaults.SetValue((float)Convert.ToDouble(childNode.InnerText));
                    }
                    catch
                    {
                    }
				}
				else if (childNode.Name == StringResources.GetString(563354126))
				{
                    try
                    {
                        DisplayDefaults.SetFlag(Convert.ToBoolean(childNode.InnerText));
                    }
                    catch
                    {
                    }
				}
			}
		}
	}
}
