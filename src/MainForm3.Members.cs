using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// The main window's commands and the state of its menus, windows and tool panels.
/// </summary>
internal sealed partial class MainForm3
{
    #region Documents

    /// <summary>
    /// The documents of the open schedule windows.
    /// </summary>
    internal ScheduleControl[] GetOpenDocuments()
    {
        List<ScheduleControl> documents = new List<ScheduleControl>(MdiChildren.Length);
        foreach (Form form in MdiChildren)
        {
            // Every MDI child must be a MainForm4, or the cast throws. Windows without a document
            // are skipped, so the array can be shorter than MdiChildren.
            ScheduleControl document = ((MainForm4)form).GetDocument();
            if (document != null)
                documents.Add(document);
        }
        return documents.ToArray();
    }

    /// <summary>
    /// The open documents other than the active one, which shifts are checked against.
    /// </summary>
    private ScheduleControl[] GetContext()
    {
        ScheduleControl active = GetActiveDocument();
        // Compares references. With no active document, every open one is returned, since the list
        // holds no nulls.
        return Array.FindAll(GetOpenDocuments(), delegate (ScheduleControl d) { return d != active; });
    }

    /// <summary>
    /// The kind of the position's month saved in the database; Unknow when it cannot be read.
    /// </summary>
    private Department GetDepartment(string name, short year, short month)
    {
        Department kind;
        string error;
        // The month is cast to byte. On failure the error text is dropped and only Unknow is
        // returned.
        return EmployeeDataAccess.GetDepartment(name, year, (byte)month, out kind, out error) ? kind : Department.Unknow;
    }

    /// <summary>
    /// The window shows the given copy of its document in place of the one it had.
    /// </summary>
    private void ReplaceDocument(MainForm4 child, ScheduleControl document)
    {
        // The handler is attached before the window shows the document, so its first change
        // already reaches the form. The menus are updated last so undo and redo see the new
        // history position.
        document.AddChangeHandler(OnCommandRequested);
        child.SetDocument(document);
        child.Text = document.ToString();
        UpdateMenuState();
    }

    /// <summary>
    /// The document was left without saving: its edits are dropped from its window's history.
    /// </summary>
    private void ReleaseDocument(ScheduleControl document)
    {
        // The flag is cleared before the history reset. A document held by no MainForm4 only loses
        // the flag.
        document.SetModified(false);
        MainForm4 child = document.ParentForm as MainForm4;
        if (child != null)
            child.ResetPlaylist();
    }

    /// <summary>
    /// A closing window's month stays in the recent list.
    /// </summary>
    private void StoreChildState(ScheduleControl document)
    {
        AddLeaveEntry(document.GetName(), document.GetSchedule().GetDate());
    }

    /// <summary>
    /// The document went back to an earlier state: its window shows it anew.
    /// </summary>
    private void RestoreChild(ScheduleControl document)
    {
        MainForm4 child = document.ParentForm as MainForm4;
        // A document outside a schedule window has no title or size to refresh.
        if (child == null)
            return;
        child.Text = document.ToString();
        child.RefreshFormSize();
        document.Redraw();
    }

    private void FocusSchedule(ScheduleControl document)
    {
        // The window is activated first so the focus lands in the active MDI child.
        if (document.ParentForm != null)
            document.ParentForm.Activate();
        document.Focus();
    }

    private void SetEditingLocked(bool locked)
    {
        // The whole menu bar is disabled, not single items, so no command can start while locked.
        mainMenu.Enabled = !locked;
        Cursor = locked ? Cursors.WaitCursor : Cursors.Default;
    }

    private void SetBusy(bool busy)
    {
        UseWaitCursor = busy;
        progressOverlay.Visible = busy;
    }

    /// <summary>
    /// Ends the program when a start check fails.
    /// </summary>
    private void CloseApplication()
    {
        Application.Exit();
    }

    private void InitializeWorkspace()
    {
        SetChildrenEnabled(true);
    }

    private void FinishLoading()
    {
        UpdateMenuState();
        NotifyActiveDocument();
    }

    #endregion

    #region Menus

    /// <summary>
    /// The parameterless form passes this form.
    /// </summary>
    private void UpdateMenuState()
    {
        UpdateMenuState(this);
    }

    /// <summary>
    /// The document commands are on only while a schedule window is open; undo and redo follow
    /// the active window's history.
    /// </summary>
    private void UpdateMenuState(Form form)
    {
        MainForm4 child = ActiveMdiChild as MainForm4;
        ScheduleControl document = GetActiveDocument();
        bool open = document != null;
        bool hasEmployees = open && document.GetEmployeeCount() > 0;
        // Every document command below follows whether a schedule is active. The edit and print
        // items that need rows also need at least one employee.
        documentMenu.Visible = open;
        closeDocumentMenuItem.Enabled = saveFileMenuItem.Enabled = saveAsMenuItem.Enabled = exportMenuItem.Enabled = open;
        documentPrintMenuItem.Enabled = documentPrintAllMenuItem.Enabled = documentPreviewMenuItem.Enabled = documentPageSetupMenuItem.Enabled = open;
        reopenMenuItem.Enabled = deleteMenuItem.Enabled = previousMenuItem.Enabled = nextMenuItem.Enabled = open;
        saveMenuItem.Enabled = open && document.IsModified();
        editMenuItem.Enabled = printMenuItem.Enabled = previewMenuItem.Enabled = closeMenuItem.Enabled = reportMenuItem.Enabled = hasEmployees;
        propertiesMenuItem.Enabled = gridMenuItem.Enabled = statusBarMenuItem.Enabled = toolbarMenuItem.Enabled = open;
        // Undo follows HasNext and redo follows HasPrevious, matching UndoClick and RedoClick.
        undoMenuItem.Enabled = child != null && child.HasNext();
        redoMenuItem.Enabled = child != null && child.HasPrevious();
        // With no document the navigation state is left as the last schedule set it.
        if (open)
            SetNavigationEnabled(document.IsMonthViewValid());
    }

    private void UpdateLockMenu(ScheduleControl document)
    {
        // Needs a nonzero lock user id and at least one employee. A null document turns the item
        // off.
        previewMenuItem.Enabled = document != null && document.GetLockInfo().GetUserId() != 0 && document.GetEmployeeCount() > 0;
    }

    private void UpdateDocumentMenu()
    {
        UpdateMenuState();
        // Runs after UpdateMenuState so the lock condition overrides its value for
        // previewMenuItem.
        UpdateLockMenu(GetActiveDocument());
    }

    private void UpdateViewMenu()
    {
        gridMenuItem.Checked = summaryView != null;
        statusBarMenuItem.Checked = detailView != null;
        toolbarMenuItem.Checked = dataView != null;
        previewMenuItem2.Checked = sidePanel != null;
        reportMenuItem.Checked = currentMonth != null;
    }

    /// <summary>
    /// The window menu lists the open schedules.
    /// </summary>
    private void RefreshWindowList()
    {
        mainMenu.MdiWindowListItem = windowMenu;
        UpdateMenuState();
    }

    /// <summary>
    /// Each window's title shows its document and whether it is saved.
    /// </summary>
    private void RefreshChildStatuses()
    {
        foreach (Form form in MdiChildren)
        {
            ScheduleControl document = ((MainForm4)form).GetDocument();
            if (document != null)
                form.Text = document.ToString();
        }
    }

    private void RefreshPreview(Control container, string text)
    {
        Form form = container as Form ?? (container == null ? null : container.FindForm());
        if (form != null)
            form.Text = text;
    }

    private void ApplyCacheSetting()
    {
        foreach (ScheduleControl document in GetOpenDocuments())
            document.Redraw();
    }

    private void RefreshConnectionState()
    {
        // The title gets a suffix of " - " and the stored title when either notify or compact is
        // set, and none otherwise.
        Text = StringResources.Get(563552177) + (SettingsStore.GetNotify() || SettingsStore.GetCompact() ? " - " + SettingsStore.GetTitle() : string.Empty);
    }

    private void ReloadTemplateList()
    {
        if (calendarView != null)
            calendarView.ReloadData();
    }

    private void RefreshRosterList()
    {
        UpdateMenuState();
    }

    private void RefreshNavigation()
    {
        ScheduleControl document = GetActiveDocument();
        if (document != null)
            SetNavigationEnabled(document.IsMonthViewValid());
    }

    private void RefreshCalendars()
    {
        foreach (ScheduleControl document in GetOpenDocuments())
        {
            // Year and month are narrowed to ushort and byte for the calendar lookup. The document
            // then redraws with the new calendar.
            document.GetSchedule().SetCalendar(calendarProvider.GetMonthCalendar((ushort)document.GetYear(), (byte)document.GetMonth()));
            document.RefreshCalendar();
        }
    }

    private void RefreshStatus()
    {
        RefreshChildStatuses();
        UpdateMenuState();
    }

    /// <summary>
    /// The text for the months chosen: the chart, and the whole year or the month.
    /// </summary>
    private string BuildSelectionText(string title, bool wholeYear, int year, int month)
    {
        // The month is 1-based: month 3 reads Names[2]. A month of 0, or one past the array's
        // length, throws.
        return title + " " + (wholeYear ? year.ToString() : MonthNames.Names[month - 1] + " " + year);
    }

    #endregion

    #region Tool panels

    private void ShowGrid()
    {
        ScheduleControl document = GetActiveDocument();
        // One grid at a time, and only while a schedule is active.
        if (summaryView != null || document == null)
            return;
        summaryView = new ScheduleView(document.ToString());
        summaryView.SetSchedule(document);
        OpenPanel(summaryView);
        summaryView.StartLoading();
    }

    private void HideGrid()
    {
        ClosePanel(summaryView);
        // ClosePanel disposes the panel; the field is cleared so ShowGrid can make a new one.
        summaryView = null;
        gridMenuItem.CheckState = CheckState.Unchecked;
    }

    private void ShowSidebar()
    {
        ScheduleControl document = GetActiveDocument();
        if (detailView != null || document == null)
            return;
        detailView = new CalendarEntryListPanel(GetOpenDocuments(), document, document.ToString());
        OpenPanel(detailView);
        detailView.StartLoading();
    }

    private void HideSidebar()
    {
        ClosePanel(detailView);
        detailView = null;
        statusBarMenuItem.CheckState = CheckState.Unchecked;
    }

    private void ShowToolbar()
    {
        ScheduleControl document = GetActiveDocument();
        if (dataView != null || document == null)
            return;
        // CreateResultsPanel already opens the panel, but dataView is still null then. The second
        // OpenPanel call is what checks the toolbar item.
        dataView = CreateResultsPanel(document);
        OpenPanel(dataView);
    }

    private void HideToolbar()
    {
        ClosePanel(dataView);
        dataView = null;
        toolbarMenuItem.CheckState = CheckState.Unchecked;
    }

    /// <summary>
    /// The side panel with the month record commands.
    /// </summary>
    private void OpenTileWindow()
    {
        if (sidePanel != null)
            return;
        sidePanel = new RegionMenuControl();
        sidePanel.AddItemOneHandler(new RegionMenuControl.MenuActionHandler(NavigateFirst));
        sidePanel.AddItemTwoHandler(new RegionMenuControl.MenuActionHandler(NavigateNext));
        sidePanel.AddItemThreeHandler(new RegionMenuControl.MenuActionHandler(NavigateLast));
        // The commands work only on a schedule with employees.
        sidePanel.SetActive(GetActiveDocument() != null && GetActiveDocument().GetEmployeeCount() > 0);
        OpenPanel(sidePanel);
    }

    private void CloseTileWindow()
    {
        ClosePanel(sidePanel);
        sidePanel = null;
    }

    /// <summary>
    /// The side panel was open at the last close.
    /// </summary>
    private void ShowPreview()
    {
        OpenTileWindow();
    }

    private void OpenReport(string roster, DateTime from, DateTime to)
    {
        // Any report already open is disposed first, so only one report panel exists.
        CloseReport();
        currentMonth = CreateReportPanel(roster, from, to);
        // As in ShowToolbar, this call is what sees currentMonth set and checks reportMenuItem.
        OpenPanel(currentMonth);
    }

    private void CloseReport()
    {
        ClosePanel(currentMonth);
        currentMonth = null;
        reportMenuItem.CheckState = CheckState.Unchecked;
    }

    private ResultsPanel CreateResultsPanel(ScheduleControl document)
    {
        ResultsPanel panel = new ResultsPanel(document.ToString());
        panel.Source = document;
        panel.Render();
        OpenPanel(panel);
        return panel;
    }

    private ReportPanel CreateReportPanel(string roster, DateTime from, DateTime to)
    {
        ReportPanel panel = new ReportPanel(roster, from, to);
        panel.SetSources(MdiChildren);
        OpenPanel(panel);
        panel.StartRefreshWorker();
        return panel;
    }

    private void OpenPanel(Control panel)
    {
        // Placed and added only the first time, so calling OpenPanel again just shows the panel
        // and raises it.
        if (!Controls.Contains(panel))
        {
            // The panel sits 8 pixels from the right edge and 8 below the menu. A 1000-wide
            // client, a 300-wide panel and a 24-high menu give (692, 32).
            panel.Location = new Point(ClientSize.Width - panel.Width - 8, mainMenu.Height + 8);
            Controls.Add(panel);
        }
        panel.Show();
        panel.BringToFront();
        UpdateViewMenu();
    }

    private void ClosePanel(Control panel)
    {
        if (panel != null)
        {
            // The panel is removed and disposed. Callers must drop their reference, since the
            // field still points to a disposed control.
            Controls.Remove(panel);
            panel.Dispose();
        }
    }

    private void RefreshPanel(Control panel)
    {
        if (panel != null)
            panel.Refresh();
    }

    /// <summary>
    /// The panels show the active document.
    /// </summary>
    private void UpdateWorkspace()
    {
        ScheduleControl document = GetActiveDocument();
        if (document == null)
            return;
        if (detailView != null)
        {
            detailView.SetSources(GetOpenDocuments());
            detailView.SetSource(document);
            detailView.StartLoading();
        }
        if (sidePanel != null)
            sidePanel.SetActive(document.GetEmployeeCount() > 0);
    }

    private void UpdateGrid()
    {
        ScheduleControl document = GetActiveDocument();
        if (summaryView != null && document != null)
        {
            summaryView.SetSchedule(document);
            summaryView.StartLoading();
        }
    }

    private void UpdateMonthTotals()
    {
        if (dataView != null)
        {
            ScheduleControl document = GetActiveDocument();
            if (document != null)
                dataView.Source = document;
            // Renders even when no schedule is active, keeping the previous source.
            dataView.Render();
        }
    }

    /// <summary>
    /// Panels showing the removed position are closed.
    /// </summary>
    private void RemoveRosterViews(string name)
    {
        if (currentMonth != null && currentMonth.GetTitle() == name)
            CloseReport();
        // Iterates a copy because entries are removed from chartViews inside the loop. Every entry
        // must be a ResultsPanel.
        foreach (CustomPanelBase panel in chartViews.ToArray())
        {
            ResultsPanel results = (ResultsPanel)panel;
            if (results.Source != null && results.Source.GetName() == name)
            {
                ClosePanel(results);
                chartViews.Remove(panel);
            }
        }
    }

    /// <summary>
    /// Panels showing the position are worked out again.
    /// </summary>
    private void UpdateRosterViews(string name)
    {
        foreach (CustomPanelBase panel in chartViews)
        {
            ResultsPanel results = (ResultsPanel)panel;
            if (results.Source != null && results.Source.GetName() == name)
                results.Render();
        }
        // Every entry of rangeItems must be a ReportPanel.
        foreach (CustomPanelBase panel in rangeItems)
        {
            ReportPanel report = (ReportPanel)panel;
            if (report.GetTitle() == name)
                report.StartRefreshWorker();
        }
    }

    /// <summary>
    /// The day report of the roster is read again.
    /// </summary>
    private void RefreshChildDates(string roster)
    {
        if (currentMonth != null && currentMonth.GetTitle() == roster)
            currentMonth.StartRefreshWorker();
    }

    private void InsertDays(string name, DateTime date)
    {
        if (currentMonth != null && currentMonth.GetTitle() == name)
            currentMonth.StartRefreshWorker();
    }

    private void InsertLastDays(GridCell cell)
    {
        ScheduleControl document = GetActiveDocument();
        // A negative row means no employee row is selected.
        if (document != null && cell != null && cell.GetRow() >= 0)
            InsertDays(document.GetEmployeeName(cell.GetRow()), document.GetSchedule().GetDate());
    }

    private void PasteDays(string roster)
    {
        RefreshChildDates(roster);
    }

    #endregion

    #region Commands

    /// <summary>
    /// The schedule's kind, then the wizard builds the new month against the open ones; each
    /// schedule it returns that no window shows yet opens unsaved and goes on the recent list.
    /// </summary>
    private void NewDocumentClick(object sender, EventArgs e)
    {
        Department department;
        // The kind dialog is disposed before the wizard opens. Cancelling either step does
        // nothing.
        using (GraphicsOptionsDialog options = new GraphicsOptionsDialog())
        {
            if (options.ShowDialog(this) != DialogResult.OK)
                return;
            department = options.GetSelectedMode();
        }
        using (LeaveRequestForm wizard = new LeaveRequestForm(GetOpenDocuments(), department))
        {
            wizard.SubscribeNotify(HandleDataChanged);
            wizard.SubscribeSelection(OnFilesSelected);
            wizard.SubscribeDataAdded(OnSettingsChangedEmpty);
            wizard.SubscribeClosing(OnChildSettingChanged);
            wizard.SubscribeError(OnRefreshRequested);
            if (wizard.ShowDialog(this) != DialogResult.OK)
                return;
            foreach (ScheduleControl document in wizard.GetRequestArray())
                ActivateOrOpenChild(document, true);
        }
    }

    private void OpenDocumentClick(object sender, EventArgs e)
    {
        using (CalendarPrintForm picker = new CalendarPrintForm())
        {
            picker.AddCompleted(new CalendarPrintForm.CalendarEventHandler(OnOpenCompleted));
            picker.ShowDialog(this);
        }
    }

    private void OnOpenCompleted(CalendarPrintForm sender, CalendarPrintForm.CalendarEventArgs e)
    {
        ProcessPeriodParallel(e);
    }

    private void ReopenDocumentClick(object sender, EventArgs e)
    {
        ScheduleControl document = GetActiveDocument();
        if (document == null)
            return;
        // The active child must be a MainForm4 here. The history is reset after the swap, so undo
        // cannot go back past the reloaded state.
        MainForm4 child = (MainForm4)ActiveMdiChild;
        ScheduleControl fresh = FindDocumentForPeriod(document.GetName(), document.GetSchedule());
        if (fresh != null)
        {
            ReplaceDocument(child, fresh);
            child.ResetPlaylist();
        }
    }

    private void RecentFileMenuItemClick(object sender, EventArgs e)
    {
        // Recent file items must carry a CalendarPage in Tag.
        CalendarPage page = (CalendarPage)((ToolStripItem)sender).Tag;
        TryOpenDocument(page.GetName(), page.GetYear(), page.GetMonth());
    }

    private void CloseDocumentClick(object sender, EventArgs e)
    {
        if (ActiveMdiChild != null)
            ActiveMdiChild.Close();
    }

    private void SaveClick(object sender, EventArgs e)
    {
        SaveActiveClick(sender, e);
    }

    private void SaveDocumentClick(object sender, EventArgs e)
    {
        SaveActiveClick(sender, e);
    }

    private void SaveActiveClick(object sender, EventArgs e)
    {
        ScheduleControl document = GetActiveDocument();
        if (document != null)
            document.SaveChanges();
        // Titles and menus are refreshed even when no schedule is active.
        RefreshChildStatuses();
        UpdateMenuState();
    }

    private void SaveAsClick(object sender, EventArgs e)
    {
        SaveAllClick(sender, e);
    }

    /// <summary>
    /// Saves every modified schedule.
    /// </summary>
    private void SaveAllClick(object sender, EventArgs e)
    {
        foreach (ScheduleControl document in GetOpenDocuments())
        {
            if (document.IsModified())
                document.SaveChanges();
        }
        RefreshChildStatuses();
        UpdateMenuState();
    }

    private void UndoClick(object sender, EventArgs e)
    {
        MainForm4 child = ActiveMdiChild as MainForm4;
        if (child == null || !child.HasNext())
            return;
        // The history position moves first. The window then gets what Clone returns rather than
        // the entry's own object.
        child.SelectNext();
        ReplaceDocument(child, (ScheduleControl)child.GetCurrentEntry().GetData().Clone());
    }

    private void RedoClick(object sender, EventArgs e)
    {
        MainForm4 child = ActiveMdiChild as MainForm4;
        if (child == null || !child.HasPrevious())
            return;
        child.SelectPrevious();
        ReplaceDocument(child, (ScheduleControl)child.GetCurrentEntry().GetData().Clone());
    }

    /// <summary>
    /// Deletes the active month from the database, closes its window and drops it from the recent list.
    /// </summary>
    private void DeleteClick(object sender, EventArgs e)
    {
        ScheduleControl document = GetActiveDocument();
        if (document == null)
            return;
        // Nothing is deleted unless the user answers Yes.
        if (MessageBoxHelper.Show(this, FormStartPosition.CenterParent, document.ToString(), StringResources.Get(563552177), MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
            return;
        string error;
        // Year and month are narrowed to short and byte. On failure the window stays open and the
        // error is shown.
        if (!EmployeeDataAccess.DeleteMonth(document.GetName(), (short)document.GetYear(), (byte)document.GetMonth(), out error))
        {
            MessageBoxHelper.Show(this, FormStartPosition.CenterParent, error, StringResources.Get(563574217), MessageBoxButtons.OK, MessageBoxIcon.Error);
            return;
        }
        // Name and date are read before the window closes, for the recent list entry.
        string name = document.GetName();
        int year = document.GetYear();
        int month = document.GetMonth();
        // Already deleted, so the document must not be left marked as modified when its window
        // closes.
        document.SetModified(false);
        ActiveMdiChild.Close();
        AddMonthLeave(name, year, month);
    }

    private void PreviousClick(object sender, EventArgs e)
    {
        // IndexOf gives -1 with no active child, which both guards reject. Order is MdiChildren
        // order, with no wrap at the ends.
        int index = Array.IndexOf(MdiChildren, ActiveMdiChild);
        if (index > 0)
            MdiChildren[index - 1].Activate();
    }

    private void NextClick(object sender, EventArgs e)
    {
        int index = Array.IndexOf(MdiChildren, ActiveMdiChild);
        if (index >= 0 && index < MdiChildren.Length - 1)
            MdiChildren[index + 1].Activate();
    }

    /// <summary>
    /// Opens the tool window that edits the days of the active schedule.
    /// </summary>
    private void EditClick(object sender, EventArgs e)
    {
        ScheduleControl document = GetActiveDocument();
        if (document == null)
            return;
        // One tool window is reused and switched to the active schedule. FormClosed clears the
        // field so the next click builds a new one.
        if (calendarView == null || calendarView.IsDisposed)
        {
            calendarView = new LeaveRequestForm2(document, document.GetRowCell(0), GetOpenDocuments());
            calendarView.Owner = this;
            calendarView.FormClosed += delegate { calendarView = null; };
            calendarView.Show(this);
        }
        else
            calendarView.ChangeSchedule(document);
    }

    private void DetailsClick(object sender, EventArgs e)
    {
        ShowPropertiesDialog(sender, e);
    }

    private void ExportClick(object sender, EventArgs e)
    {
        ScheduleControl document = GetActiveDocument();
        if (document != null)
            ExportSingleToPdf(document);
    }

    private void ImportClick(object sender, EventArgs e)
    {
        ScheduleControl[] documents = SelectAndLoadDocuments();
        // An empty selection exports nothing.
        if (documents.Length > 0)
            ExportMultipleToPdf(documents);
    }

    private void ExitClick(object sender, EventArgs e)
    {
        Close();
    }

    private void PageSetupClick(object sender, EventArgs e)
    {
        DocumentPageSetupClick(sender, e);
    }

    private void DocumentPageSetupClick(object sender, EventArgs e)
    {
        ScheduleControl document = GetActiveDocument();
        if (document != null)
            new GridSheetPrinter(document).ShowPageSetup();
    }

    private void DocumentPrintClick(object sender, EventArgs e)
    {
        ScheduleControl document = GetActiveDocument();
        if (document != null)
            new GridSheetPrinter(document).PrintWithDialog();
    }

    private void DocumentPrintAllClick(object sender, EventArgs e)
    {
        // Each open schedule shows its own print dialog in turn.
        foreach (ScheduleControl document in GetOpenDocuments())
            new GridSheetPrinter(document).PrintWithDialog();
    }

    private void DocumentPreviewClick(object sender, EventArgs e)
    {
        ScheduleControl document = GetActiveDocument();
        if (document != null)
            new GridSheetPrinter(document).ShowPrintPreview(false);
    }

    private void ReportPageSetupClick(object sender, EventArgs e)
    {
        ScheduleControl document = GetActiveDocument();
        if (document != null)
            new ResultSheetRenderer(document).ShowPageSetup();
    }

    private void ReportPrintClick(object sender, EventArgs e)
    {
        ScheduleControl document = GetActiveDocument();
        if (document != null)
            new ResultSheetRenderer(document).PrintWithDialog();
    }

    private void ReportPreviewClick(object sender, EventArgs e)
    {
        ScheduleControl document = GetActiveDocument();
        if (document != null)
            new ResultSheetRenderer(document).ShowPrintPreview(false);
    }

    /// <summary>
    /// The local database: a new empty one made beside the program, or the existing one brought
    /// up to date.
    /// </summary>
    private void EditFirstClick(object sender, EventArgs e)
    {
        string error;
        if (!EmployeeDataAccess.CreateDatabaseFile(out error))
            MessageBoxHelper.Show(this, FormStartPosition.CenterParent, error, StringResources.Get(563574217), MessageBoxButtons.OK, MessageBoxIcon.Error);
    }

    private void EditSecondClick(object sender, EventArgs e)
    {
        if (!UpdateDatabase())
            MessageBoxHelper.Show(this, FormStartPosition.CenterParent, StringResources.Get(563437534), StringResources.Get(563574217), MessageBoxButtons.OK, MessageBoxIcon.Error);
    }

    private bool RunRelaySetup()
    {
        return RunSetupWizard();
    }

    private ScheduleSheet LoadScheduleData(ScheduleDataKind kind, CalendarPage page, out bool loaded)
    {
        string error;
        ScheduleSheet sheet = new ScheduleSheet(page.GetName(), (short)page.GetYear(), (short)page.GetMonth());
        // The sheet is returned even when loading fails. Callers must check loaded, and the error
        // text is dropped.
        loaded = sheet.TryLoad(out error);
        return sheet;
    }

    #endregion
}
