using System;
using System.Collections.Generic;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

/// <summary>
/// The main window's start: its state, the checks whose results the Load handler reads, and the
/// handlers of exceptions nobody caught.
/// </summary>
internal sealed partial class MainForm3
{
    private static FileLogger errorLog;

    private bool hasAcceptedTerms;
    private bool isDatabaseReady;
    private bool isNetworkReady;
    private bool isSchemaValid;
    private bool isConfigLoaded;
    private bool rememberWindowBounds;

    private SettingsXmlStore changeTracker;
    private DisplaySettings statusIndicator;
    private HistoryQueue displayState;
    private LayoutXmlStore shutdownCoordinator;
    private ScheduleStore employeeRegistry;
    private ComponentRegistry componentRegistry;
    private CalendarProvider calendarProvider;

    /// <summary>The tool window that edits the days of the active schedule.</summary>
    private LeaveRequestForm2 calendarView;

    /// <summary>The side panel with the month record commands.</summary>
    private RegionMenuControl sidePanel;

    /// <summary>The data panels: the active schedule's results, the day report, its list of days and entries.</summary>
    private ResultsPanel dataView;
    private ReportPanel currentMonth;
    private ScheduleView summaryView;
    private CalendarEntryListPanel detailView;

    private List<CustomPanelBase> chartViews;
    private List<CustomPanelBase> rangeItems;

    public MainForm3()
    {
        InitializeComponent();
        changeTracker = new SettingsXmlStore(true);
        statusIndicator = new DisplaySettings(true);
        displayState = new HistoryQueue(SettingsStore.GetLevel(), true);
        RebuildRecentMenu();
        shutdownCoordinator = new LayoutXmlStore(true);
        if (WindowLayouts.EditorLeft() >= 0 && WindowLayouts.EditorTop() >= 0 && WindowLayouts.EditorWidth() > 0 && WindowLayouts.EditorHeight() > 0)
            Bounds = new Rectangle(WindowLayouts.EditorLeft(), WindowLayouts.EditorTop(), WindowLayouts.EditorWidth(), WindowLayouts.EditorHeight());
        rememberWindowBounds = true;
        calendarProvider = new CalendarProvider();
        chartViews = new List<CustomPanelBase>();
        rangeItems = new List<CustomPanelBase>();
    }

    /// <summary>
    /// Runs the checks the Load handler reads before it runs, in its order: the terms of use, the
    /// program's files and signature, a query over the connection, the database brought up to
    /// date, and the installation's id against the database's (CheckActivation checks it again).
    /// </summary>
    protected override void OnLoad(EventArgs e)
    {
        hasAcceptedTerms = !SettingsStore.GetIsAllowed() || RunStartupCheck();
        isDatabaseReady = CheckRequiredFiles() && IsAppSignatureValid();
        isNetworkReady = HasValidKeyFile();
        isSchemaValid = UpdateDatabase();
        isConfigLoaded = CheckSerialMatch();
        base.OnLoad(e);
    }

    /// <summary>
    /// Set when the program should start again after it closes; nothing asks for that yet.
    /// </summary>
    public bool RestartRequested { get; private set; }

    /// <summary>
    /// Runs the database update tasks in order; the first that fails stops the rest.
    /// </summary>
    private bool UpdateDatabase()
    {
        string error;
        return new PatchSetOne().Execute() && new PatchSetTwo().Execute() && new PatchSetThree().Execute() && new PatchSetFour().Execute()
            && new ValidatedPatchSet().Execute() && new ScriptTransactionTask().Execute() && EmployeeDataAccess.VerifySchema(out error);
    }

    public static void OnUnhandledException(object sender, ThreadExceptionEventArgs e)
    {
        Report(e.Exception);
    }

    public static void OnUnhandledException(object sender, UnhandledExceptionEventArgs e)
    {
        Report(e.ExceptionObject as Exception);
    }

    /// <summary>
    /// Writes the exception to the program's log beside it and shows its message.
    /// </summary>
    private static void Report(Exception exception)
    {
        string text = exception == null ? string.Empty : exception.ToString();
        try
        {
            if (errorLog == null)
                errorLog = new FileLogger(AppDomain.CurrentDomain.FriendlyName);
            errorLog.WriteEntry(text);
        }
        catch (Exception)
        {
        }
        MessageBoxHelper.Show(exception == null ? text : exception.Message, StringResources.Get(563574217), MessageBoxButtons.OK, MessageBoxIcon.Error);
    }
}
