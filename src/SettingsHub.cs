using System;
using System.IO;
using System.Text;
using System.Xml;

/// <summary>
/// The licence state of this installation: owner, token, region, expiry and the number of users
/// or sessions allowed. It is filled from the encrypted configuration file beside the program
/// (ConfigReader, MainForm4.LoadConfig) or from an accepted licence text (ApplySettings, which also
/// writes that file). Until then nothing is loaded, no owner is set and the expiry lies in the past.
/// </summary>
internal static class SettingsHub
{
    private static ConfigData config;
    private static bool loaded;

    /// <summary>
    /// The configuration file: the same path and element names MainForm4.LoadConfig reads.
    /// </summary>
    internal static string GetConfigPath()
    {
        return AppDomain.CurrentDomain.BaseDirectory + StringResources.GetString(563421863);
    }

    public static bool IsLoaded()
    {
        return loaded;
    }

    public static void LoadSettings(ConfigData value)
    {
        config = value;
        loaded = true;
    }

    /// <summary>
    /// Takes the licence and writes it, encrypted, to the configuration file, so the next start and
    /// every schedule window read it back.
    /// </summary>
    public static void ApplySettings(ConfigData value)
    {
        LoadSettings(value);
        XmlDocument doc = new XmlDocument();
        XmlElement root = doc.CreateElement(StringResources.GetString(563414538));
        XmlElement section = doc.CreateElement(StringResources.GetString(563414695));
        string[] values =
        {
            value.License, value.ProductKey, value.AddOn, value.Server, value.PaymentDate.Ticks.ToString(),
            value.LastUpdate, value.FirstServer.ToString(), value.SecondServer.ToString()
        };
        int[] names = { 563414697, 563414642, 563414630, 563414633, 563414621, 563414582, 563414564, 563414555 };
        for (int i = 0; i < names.Length; i++)
        {
            XmlElement element = doc.CreateElement(StringResources.GetString(names[i]));
            element.InnerText = values[i] ?? string.Empty;
            section.AppendChild(element);
        }
        root.AppendChild(section);
        doc.AppendChild(root);
        // No byte-order mark: MainForm4 decodes the raw bytes as the Base64 text.
        File.WriteAllText(GetConfigPath(), RijndaelHelper.Encrypt(doc.OuterXml), new UTF8Encoding(false));
    }

    /// <summary>
    /// Drops whatever was loaded: no owner, no token, an expiry in the past, no users.
    /// </summary>
    public static void ResetToDefaults()
    {
        config = default(ConfigData);
        loaded = false;
    }

    public static string GetOwner()
    {
        return config.License;
    }

    public static string GetToken()
    {
        return config.AddOn;
    }

    public static string GetRegion()
    {
        return config.Server;
    }

    public static DateTime GetExpiry()
    {
        return config.PaymentDate;
    }

    /// <summary>
    /// Whole days from the later of today and Clock.GetNow() to the expiry date; 0 expires today.
    /// </summary>
    public static int DaysUntilExpiry()
    {
        DateTime today = DateTime.Today > Clock.GetNow().Date ? DateTime.Today : Clock.GetNow().Date;
        return config.PaymentDate.Date.Subtract(today).Days;
    }

    /// <summary>
    /// The number of users or sessions the licence allows.
    /// </summary>
    public static int GetRetryCount()
    {
        return config.SecondServer;
    }

    /// <summary>
    /// True for a decoded licence: its agreement has been accepted, so the agreement is shown
    /// already confirmed.
    /// </summary>
    public static bool IsEnabledSetting()
    {
        return config.FirstServer;
    }
}
