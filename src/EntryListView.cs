using System.Windows.Forms;

/// <summary>
/// The list of the panels: double-buffered, so refilling it does not flicker.
/// </summary>
internal sealed class EntryListView : ListView
{
    public EntryListView()
    {
        DoubleBuffered = true;
    }
}
