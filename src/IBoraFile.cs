/*
 * Holds a calendar print window that opens its info dialog as a modeless window owned by itself,
 * creating one only while none is stored, and an event argument type that carries one Roster2 to
 * handlers.
 */
using Grafik;
using System;

internal sealed class SecondaryWindow : CalendarPrintForm
{
    public SecondaryWindow()
    {
    }

    protected override void ShowInfoDialog()
    {
        if (infoDialog == null)
        {
            infoDialog = new PreviewForm(this.Text, UiResources.TextResource25(), new System.Drawing.Size(410, 180), PreviewForm.PreviewMode.Ok);
            infoDialog.FormClosed += new System.Windows.Forms.FormClosedEventHandler(OnInfoDialogClosed);
            infoDialog.Show(this);
        }
    }
}
internal sealed class DataEventArgs : EventArgs
{
    private Roster2 data;

    public DataEventArgs(Roster2 roster)
    {
        data = roster;
    }

    public Roster2 Data()
    {
        return data;
    }
}
