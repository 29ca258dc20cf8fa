using System.ComponentModel;
using System.Drawing.Printing;
using System.Windows.Forms;

/// <summary>
/// Printing component: one PrintDocument shared by the print, preview and page setup dialogs,
/// whose print events go to the overridable handlers.
/// </summary>
internal abstract class ComponentBase : Component
{
    protected PrintDocument PrintDocument2;

    protected PrintDialog PrintDialog2;

    protected PrintPreviewDialog PreviewDialog;

    protected PageSetupDialog PageSetupDialog2;

    protected ComponentBase()
    {
        PrintDocument2 = new PrintDocument();
        // The handlers are virtual and the delegates dispatch when the event fires, so a
        // subclass's overrides receive the events although they are bound in this constructor.
        PrintDocument2.BeginPrint += new PrintEventHandler(HandleBeginPrint);
        PrintDocument2.QueryPageSettings += new QueryPageSettingsEventHandler(HandleQueryPageSettings);
        PrintDocument2.PrintPage += new PrintPageEventHandler(HandlePrintPage);
        PrintDocument2.EndPrint += new PrintEventHandler(HandleEndPrint);

        PrintDialog2 = new PrintDialog();
        // All three dialogs share this one document, so settings chosen in page setup carry into
        // printing and preview.
        PrintDialog2.Document = PrintDocument2;
        // Lets the user pick a page range, which the dialog stores in the document's
        // PrinterSettings.
        PrintDialog2.AllowSomePages = true;
        PrintDialog2.UseEXDialog = true;

        PreviewDialog = new PrintPreviewDialog();
        PreviewDialog.Document = PrintDocument2;

        PageSetupDialog2 = new PageSetupDialog();
        PageSetupDialog2.Document = PrintDocument2;
    }

    /// <summary>
    /// The page settings the next print and preview use.
    /// </summary>
    public DialogResult ShowPageSetup()
    {
        return PageSetupDialog2.ShowDialog();
    }

    protected virtual void HandleBeginPrint(object sender, PrintEventArgs e)
    {
    }

    protected virtual void HandleQueryPageSettings(object sender, QueryPageSettingsEventArgs e)
    {
    }

    protected virtual void HandlePrintPage(object sender, PrintPageEventArgs e)
    {
    }

    protected virtual void HandleEndPrint(object sender, PrintEventArgs e)
    {
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing)
        {
            // The dialogs are disposed before the document they all refer to.
            PreviewDialog.Dispose();
            PrintDialog2.Dispose();
            PageSetupDialog2.Dispose();
            PrintDocument2.Dispose();
        }
        base.Dispose(disposing);
    }
}
