using System;

/// <summary>
/// One licence record, as read from the encrypted configuration file or decoded from a pasted
/// licence text.
/// </summary>
internal struct ConfigData
{
    public string License;
    public string ProductKey;
    public string AddOn;
    /// <summary>
    /// Compared with SettingsHub.GetRegion() for a client installation.
    /// </summary>
    public string Server;
    /// <summary>
    /// The expiry date.
    /// </summary>
    public DateTime PaymentDate;
    public string LastUpdate;
    public bool FirstServer;
    public int SecondServer;
}
