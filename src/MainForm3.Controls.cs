using System.Windows.Forms;

/// <summary>
/// The controls InitializeComponent creates.
/// </summary>
internal sealed partial class MainForm3
{
    /// <summary>
    /// Assigned by InitializeComponent; the menu code here never touches this item.
    /// </summary>
    private ToolStripMenuItem editMenuItem2;
    private ToolStripMenuItem editFirstMenuItem;
    private ToolStripMenuItem editSecondMenuItem;
    private MenuStrip mainMenu;
    private ToolStripMenuItem fileMenu;
    private ToolStripMenuItem newMenuItem;
    private ToolStripSeparator fileSeparator1;
    private ToolStripMenuItem openMenuItem;
    private ToolStripMenuItem reopenMenuItem;
    private ToolStripMenuItem closeDocumentMenuItem;
    private ToolStripSeparator fileSeparator2;
    private ToolStripMenuItem undoMenuItem;
    private ToolStripMenuItem redoMenuItem;
    private ToolStripSeparator fileSeparator3;
    private ToolStripMenuItem saveFileMenuItem;
    private ToolStripMenuItem saveAsMenuItem;
    private ToolStripSeparator fileSeparator4;
    private ToolStripMenuItem importMenuItem;
    private ToolStripMenuItem exportMenuItem;
    private ToolStripSeparator fileSeparator5;
    private ToolStripSeparator fileSeparator6;
    private ToolStripMenuItem pageSetupMenuItem;
    /// <summary>
    /// Parent of the document print items, which are on only while a schedule window is open.
    /// </summary>
    private ToolStripMenuItem printMenu;
    private ToolStripMenuItem printDocumentMenu;
    private ToolStripMenuItem documentPageSetupMenuItem;
    private ToolStripMenuItem documentPrintMenuItem;
    private ToolStripMenuItem documentPrintAllMenuItem;
    private ToolStripMenuItem documentPreviewMenuItem;
    private ToolStripMenuItem printReportMenu;
    private ToolStripMenuItem reportPageSetupMenuItem;
    private ToolStripMenuItem reportPrintMenuItem;
    private ToolStripMenuItem reportPreviewMenuItem;
    private ToolStripSeparator fileSeparator7;
    private ToolStripMenuItem recentFilesMenu;
    private ToolStripSeparator fileSeparator8;
    private ToolStripMenuItem exitMenuItem;
    /// <summary>
    /// Shown only while a schedule window is open; UpdateMenuState toggles Visible rather than
    /// Enabled.
    /// </summary>
    private ToolStripMenuItem documentMenu;
    private ToolStripMenuItem previousMenuItem;
    private ToolStripMenuItem nextMenuItem;
    private ToolStripSeparator documentSeparator1;
    private ToolStripMenuItem editMenuItem;
    private ToolStripMenuItem detailsMenuItem;
    private ToolStripSeparator documentSeparator2;
    private ToolStripMenuItem saveMenuItem;
    private ToolStripMenuItem deleteMenuItem;
    private ToolStripSeparator documentSeparator3;
    private ToolStripMenuItem documentSettingsMenuItem;
    private ToolStripMenuItem printMenuItem;
    /// <summary>
    /// Two methods set this: UpdateMenuState turns it on for any schedule with employees, then
    /// UpdateLockMenu narrows it to locked ones. Which runs last decides the state.
    /// </summary>
    private ToolStripMenuItem previewMenuItem;
    private ToolStripSeparator documentSeparator4;
    private ToolStripMenuItem navigateMenu;
    private ToolStripMenuItem navigateFirstItem;
    private ToolStripMenuItem navigateNextItem;
    private ToolStripMenuItem navigateLastItem;
    private ToolStripSeparator documentSeparator5;
    private ToolStripMenuItem closeMenuItem;
    private ToolStripMenuItem toolsMenu;
    private ToolStripMenuItem settingsMenuItem;
    private ToolStripSeparator toolsSeparator1;
    private ToolStripMenuItem templatesMenuItem;
    private ToolStripMenuItem dateRangeMenuItem;
    private ToolStripMenuItem optionsMenuItem;
    private ToolStripSeparator toolsSeparator2;
    private ToolStripMenuItem workspaceMenuItem;
    private ToolStripMenuItem printSetupMenuItem;
    private ToolStripSeparator toolsSeparator3;
    private ToolStripMenuItem filterMenuItem;
    /// <summary>
    /// Its items carry check marks that UpdateViewMenu sets from whether each tool panel field is
    /// non-null.
    /// </summary>
    private ToolStripMenuItem viewMenu;
    /// <summary>
    /// Checked while summaryView is open.
    /// </summary>
    private ToolStripMenuItem gridMenuItem;
    private ToolStripSeparator viewSeparator1;
    private ToolStripMenuItem propertiesMenuItem;
    /// <summary>
    /// Checked while detailView is open.
    /// </summary>
    private ToolStripMenuItem statusBarMenuItem;
    private ToolStripSeparator viewSeparator2;
    private ToolStripMenuItem newDocumentMenuItem;
    /// <summary>
    /// Checked while dataView is open.
    /// </summary>
    private ToolStripMenuItem toolbarMenuItem;
    private ToolStripMenuItem reportMenuItem;
    private ToolStripSeparator viewSeparator3;
    private ToolStripMenuItem aboutDialogMenuItem;
    private ToolStripMenuItem openFileMenuItem;
    private ToolStripMenuItem exportDialogMenuItem;
    private ToolStripSeparator viewSeparator4;
    private ToolStripMenuItem importDialogMenuItem;
    private ToolStripMenuItem exportOptionsMenuItem;
    /// <summary>
    /// Becomes the MDI window list in RefreshWindowList, so the open schedules are appended below
    /// its own items.
    /// </summary>
    private ToolStripMenuItem windowMenu;
    /// <summary>
    /// Checked while sidePanel is open.
    /// </summary>
    private ToolStripMenuItem previewMenuItem2;
    private ToolStripSeparator windowSeparator1;
    private ToolStripMenuItem tileHorizontalMenuItem;
    private ToolStripMenuItem tileVerticalMenuItem;
    private ToolStripMenuItem cascadeMenuItem;
    private ToolStripSeparator windowSeparator2;
    private ToolStripMenuItem minimizeAllMenuItem;
    private ToolStripMenuItem maximizeMenuItem;
    private ToolStripMenuItem arrangeMenuItem;
    private ToolStripSeparator windowSeparator3;
    private ToolStripMenuItem helpMenu;
    private ToolStripMenuItem helpTopicsMenuItem;
    private ToolStripMenuItem searchMenuItem;
    private ToolStripSeparator helpSeparator1;
    private ToolStripMenuItem licenseMenuItem;
    private ToolStripMenuItem resetLayoutMenuItem;
    private ToolStripMenuItem aboutMenuItem;
    private ToolStripSeparator helpSeparator2;
    private ToolStripMenuItem tipsMenuItem;
    private SaveFileDialog saveDialog;
    private OpenFileDialog openDialog;
    /// <summary>
    /// Shown and hidden only by SetBusy, together with UseWaitCursor.
    /// </summary>
    private ExportProgressBar progressOverlay;

    /// <summary>
    /// The items UpdateCaptions writes the culture's texts into.
    /// </summary>
    private ToolStripMenuItem menuItem01, menuItem02, menuItem03, menuItem04, menuItem05, menuItem06, menuItem07, menuItem08, menuItem09, menuItem10, menuItem11, menuItem13, menuItem14, menuItem15, menuItem16, menuItem17, menuItem18, menuItem19, menuItem20, menuItem21, menuItem22, menuItem23, menuItem24, menuItem25, menuItem27, menuItem28, menuItem30, menuItem32, menuItem33, menuItem36, menuItem41, menuItem42, menuItem43, menuItem44, menuItem45, menuItem46, menuItem47, menuItem48, menuItem49, menuItem51, menuItem53, menuItem56, menuItem57, menuItem58, menuItem60, menuItem61, menuItem62, menuItem63, menuItem64, menuItem65;
}
