using System.Windows.Forms;
using System.Xml;

/// <summary>
/// The terms of use at start: accepted once, in the licence agreement window, and remembered in
/// the settings file; until then every start asks again.
/// </summary>
internal sealed class StartupGate : XmlSettingsStore
{
    private const string ElementName = "TermsAccepted";

    public StartupGate()
        : base(true)
    {
    }

    /// <summary>
    /// True when the terms were accepted now or at an earlier start.
    /// </summary>
    public bool CheckAndPrompt()
    {
        if (document.DocumentElement.SelectSingleNode(ElementName) != null)
            return true;
        using (PrintPreviewForm agreement = new PrintPreviewForm(false))
        {
            if (agreement.ShowDialog() != DialogResult.OK)
                return false;
        }
        document.DocumentElement.AppendChild(document.CreateElement(ElementName));
        return TrySave();
    }
}
