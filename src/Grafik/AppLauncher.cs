/*
 * Starts the Windows Forms application and installs a PDFsharp font resolver. It routes unhandled
 * exceptions, from UI threads and from the app domain, to MainForm3.OnUnhandledException. It then
 * runs the main form and restarts the process if the form set RestartRequested.
 */
using System;
using System.Windows.Forms;
namespace Grafik
{
    static class AppLauncher
    {
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            // PDFsharp finds no system fonts by itself under Mono.
            PdfSharp.Fonts.GlobalFontSettings.FontResolver = new PdfSharp.Snippets.Font.FailsafeFontResolver();

            Application.ThreadException += new System.Threading.ThreadExceptionEventHandler(MainForm3.OnUnhandledException);
            // CatchException sends UI-thread exceptions to the ThreadException handler instead of
            // ending the process; this mode must be set before any control is created.
            Application.SetUnhandledExceptionMode(UnhandledExceptionMode.CatchException);
            AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(MainForm3.OnUnhandledException);

            MainForm3 okno = new MainForm3();
            Application.Run(okno);
            if( okno.RestartRequested )
                Application.Restart();
        }
    }
}
