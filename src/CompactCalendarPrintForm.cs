/*
 * A variant of the calendar print form that differs only in its info dialog, which shows another
 * text resource in a shorter window.
 */
using Grafik;
using System.Drawing;
using System.Windows.Forms;

internal sealed class CompactCalendarPrintForm : CalendarPrintForm
{
    public CompactCalendarPrintForm()
    {
    }
    
    protected override void ShowInfoDialog()
    {
   if(infoDialog == null)
   {
    infoDialog = new PreviewForm(this.Text, UiResources.TextResource23(), new Size(410, 180), PreviewForm.PreviewMode.MODELESS);
    infoDialog.FormClosed += new FormClosedEventHandler(OnInfoDialogClosed);
    infoDialog.Show(this);
   }
    }
}
