using System;
using System.IO;
using System.Text;
using System.Xml;

/// <summary>
/// Reads the encrypted licence configuration file into SettingsHub, the way each schedule window
/// does in MainForm4.LoadConfig. A missing file, or one that does not decrypt to the expected
/// document, leaves SettingsHub as it was, so with no configuration nothing is loaded.
/// </summary>
internal sealed class ConfigReader
{
    /// <summary>
    /// The flag is the one the settings stores take; the configuration file is never created here.
    /// </summary>
    public ConfigReader(bool create)
    {
    }

    public void ReloadSettings()
    {
        string path = SettingsHub.GetConfigPath();
        if (!File.Exists(path))
        {
            return;
        }
        XmlDocument doc = new XmlDocument();
        try
        {
            doc.LoadXml(RijndaelHelper.Decrypt(File.ReadAllText(path, Encoding.UTF8)));
        }
        catch
        {
            return;
        }
        if (doc.DocumentElement.Name != StringResources.GetString(563414538))
        {
            return;
        }
        // Only the first section is read; a value that does not convert is skipped.
        foreach (XmlNode section in doc.GetElementsByTagName(StringResources.GetString(563414695)))
        {
            ConfigData config = default(ConfigData);
            foreach (XmlNode node in section.ChildNodes)
            {
                string name = node.Name;
                string text = node.InnerText;
                try
                {
                    if (name == StringResources.GetString(563414697)) config.License = text;
                    else if (name == StringResources.GetString(563414642)) config.ProductKey = text;
                    else if (name == StringResources.GetString(563414630)) config.AddOn = text;
                    else if (name == StringResources.GetString(563414633)) config.Server = text;
                    else if (name == StringResources.GetString(563414621)) config.PaymentDate = new DateTime(Convert.ToInt64(text));
                    else if (name == StringResources.GetString(563414582)) config.LastUpdate = text;
                    else if (name == StringResources.GetString(563414564)) config.FirstServer = Convert.ToBoolean(text);
                    else if (name == StringResources.GetString(563414555)) config.SecondServer = Convert.ToInt32(text);
                }
                catch
                {
                }
            }
            SettingsHub.LoadSettings(config);
            return;
        }
    }
}
