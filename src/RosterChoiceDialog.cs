using System;
using System.Globalization;

/// <summary>
/// Picks the employee whose day report opens, among the document's employees of the month shown in
/// the caption; the given index is preselected (an index outside the list selects nothing).
/// </summary>
internal sealed class RosterChoiceDialog : SingleChoiceDialog
{
    public RosterChoiceDialog(string[] names, int selectedIndex, int year, ushort month)
        : base(names, "Raport dzienny - " + CultureInfo.CurrentCulture.DateTimeFormat.GetMonthName(month) + " " + year)
    {
        if (selectedIndex >= 0 && selectedIndex < names.Length)
        {
            list.SelectedIndex = selectedIndex;
        }
    }

    /// <summary>
    /// The chosen name, or null.
    /// </summary>
    public string GetSelectedName()
    {
        return (string)list.SelectedItem;
    }
}
