using System;
using System.Windows.Forms;

/// <summary>
/// Holds a stored text value.
/// </summary>
sealed internal class StoredText
{
    /// <summary>
    /// The stored text.
    /// </summary>
    static private string text = string.Empty;
    /// <summary>
    /// Gets the stored text.
    /// </summary>
    static public string GetText()
    {
        return text;
    }
    /// <summary>
    /// Changes the stored text.
    /// </summary>
    /// <param name="mgr"></param>
    static public void SetText(string mgr)
    {
        // Stores the trimmed value, so "  abc " becomes "abc"; a null argument throws before
        // anything changes.
        if (mgr.Trim() != text)
            text = mgr.Trim();
    }

}
