/*
 * Event handlers for the main MDI window, covering startup, shutdown, settings changes and data
 * edits. On load it runs a chain of readiness checks, creates the shared stores and builds the
 * workspace. On close it waits for running parallel work, backs up the database and persists each
 * panel and the list of open months. Data-change and settings handlers push updates to every
 * MainForm4 child document, then to the chart panels and the report panels. Most handlers cast
 * each MDI child to MainForm4 and use its ScheduleControl, so any other child form type would
 * throw InvalidCastException.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Grafik;

internal sealed partial class MainForm3 : Form
{
    /// <summary>
    /// Runs before the window closes. A handler earlier in the chain that already cancelled the
    /// close stops everything here, so nothing is saved or waited on.
    /// </summary>
    private void HandleMainFormClosing(object sender, FormClosingEventArgs e)
    {
        if (e.Cancel)
        {
            return;
        }
        // The layout is saved before any check below can cancel the close, so it is written even
        // when the window stays open.
        shutdownCoordinator.SaveLayout(this);
        // Parallel work must finish before data is backed up or deleted. The user is told once,
        // then the UI is marked busy while the loop waits.
        if (ParallelProcessor.InstanceCount > 0)
        {
            MessageBoxHelper.Show(this, FormStartPosition.CenterParent, StringResources.Get(563437054), StringResources.Get(563552177), MessageBoxButtons.OK, MessageBoxIcon.Information);
            base.Cursor = Cursors.WaitCursor;
            SetBusy(true);
            // This busy-wait pumps the message queue with DoEvents on every pass so the window
            // keeps painting until InstanceCount reaches zero.
            while (ParallelProcessor.InstanceCount > 0)
            {
                Application.DoEvents();
            }
            SetBusy(false);
        }
        // A false result from HasUnsavedChildren keeps the window open, and the backup and saving
        // steps below are skipped.
        if (!HasUnsavedChildren())
        {
            e.Cancel = true;
            return;
        }
        // If the backup fails, Retry cancels the close so the user can try closing again. Abort
        // and Ignore both fall through and the close goes ahead without a backup.
        if (!BackupDatabaseFile())
        {
            DialogResult result = MessageBoxHelper.Show(this, FormStartPosition.CenterParent, StringResources.Get(563434745), StringResources.Get(563432260), MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);
            if (result == DialogResult.Retry)
            {
                e.Cancel = true;
                return;
            }
        }
        // On a user close, each open month is checked. Months with entries are recorded, months
        // without entries are deleted, and the recorded list is saved as a new ScheduleStore. Any
        // other close reason only saves the panels and the existing employeeRegistry.
        if (e.CloseReason == CloseReason.UserClosing)
        {
            ItemCollection entries = new ItemCollection();
            if (MdiChildren != null)
            {
                Form[] children = MdiChildren;
                foreach (Form child in children)
                {
                    ScheduleControl document = ((MainForm4)child).GetDocument();
                    bool hasEntries = false;
                    string error = null;
                    // HasMonthEntries reports success through its return value and the answer
                    // through hasEntries. A false return means the lookup failed, and its error
                    // text is shown in the else branch.
                    if (EmployeeDataAccess.HasMonthEntries(document.GetName(), (short)document.GetYear(), (byte)document.GetMonth(), out hasEntries, out error))
                    {
                        if (hasEntries)
                        {
                            // Only months that contain entries are remembered, keyed by document
                            // name and month start, so they can be restored later.
                            DatedEntry entry = new DatedEntry(document.GetName(), document.GetSchedule().GetMonthStart());
                            entries.AddItem(entry);
                            continue;
                        }
                        // error is cleared so a stale message from the lookup cannot be shown if
                        // DeleteMonth fails without setting it.
                        error = null;
                        if (!EmployeeDataAccess.DeleteMonth(document.GetName(), (short)document.GetYear(), (byte)document.GetMonth(), out error))
                        {
                            MessageBoxHelper.Show(this, FormStartPosition.CenterParent, error, StringResources.Get(563574217), MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                    }
                    else
                    {
                        MessageBoxHelper.Show(this, FormStartPosition.CenterParent, error, StringResources.Get(563574217), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
            }
            // Each panel is saved only if it was created. A null panel is skipped rather than
            // written.
            if (dataView != null)
            {
                componentRegistry.SaveComponent(dataView);
            }
            if (currentMonth != null)
            {
                componentRegistry.SaveComponent(currentMonth);
            }
            if (summaryView != null)
            {
                componentRegistry.SaveComponent(summaryView);
            }
            if (detailView != null)
            {
                componentRegistry.SaveComponent(detailView);
            }
            if (sidePanel != null)
            {
                componentRegistry.SaveComponent(sidePanel);
            }
            bool hasSidePanel = sidePanel != null;
            // The store gets the current clock time, whether a side panel exists and the collected
            // months. Its SaveEntries then writes them in one call.
            ScheduleStore store = new ScheduleStore(Clock.GetNow(), hasSidePanel, entries, true);
            store.SaveEntries();
        }
        else
        {
            if (dataView != null)
            {
                componentRegistry.SaveComponent(dataView);
            }
            if (currentMonth != null)
            {
                componentRegistry.SaveComponent(currentMonth);
            }
            if (summaryView != null)
            {
                componentRegistry.SaveComponent(summaryView);
            }
            if (detailView != null)
            {
                componentRegistry.SaveComponent(detailView);
            }
            if (sidePanel != null)
            {
                componentRegistry.SaveComponent(sidePanel);
            }
            if (employeeRegistry != null)
            {
                employeeRegistry.SaveEntries();
            }
        }
    }

    /// <summary>
    /// Runs after the form has closed, so the database connection is released only once every save
    /// in the closing handler has finished.
    /// </summary>
    private void HandleMainFormClosed(object sender, FormClosedEventArgs e)
    {
        EmployeeDataAccess.CloseConnection();
    }

    /// <summary>
    /// Raised by the calendar when schedule data changes. A null e means the whole month must be
    /// reloaded; otherwise e describes one day's change, applied in place. Only children showing
    /// the sender's selected month are touched, then neighbour months, totals, charts and reports
    /// are refreshed.
    /// </summary>
    private void HandleDataChanged(object sender, ChangingEventArgs e)
    {
        DateTime month = ((CalendarControl)sender).GetSelectedMonth();
        Form[] children = MdiChildren;
        foreach (Form form in children)
        {
            ScheduleControl document = ((MainForm4)form).GetDocument();
            if (document.GetSchedule().GetMonthStart() == month)
            {
                if (e == null)
                {
                    document.ReloadData();
                }
                else
                {
                    // The day number is narrowed to byte, so it must already be within 0–255,
                    // which any calendar day is.
                    document.ApplyChange((byte)e.GetDay(), e.GetValue(), e.GetStart(), e.GetEnd());
                }
                document.Invalidate();
            }
        }
        // Neighbour months are recalculated as well, because a change near a month boundary can
        // affect the calendar of the month before or after.
        RefreshMonthsAround(month);
        UpdateMonthTotals();
        if (currentMonth != null)
        {
            // Chart panels are refreshed around the current month's title date, which can differ
            // from the edited month.
            RefreshChildDates(currentMonth.GetTitle());
        }
        UpdateWorkspace();
        UpdateGrid();
        {
            foreach (ResultsPanel current in chartViews)
            {
                if (current.Source.GetSchedule().GetMonthStart() == month)
                {
                    if (e == null)
                    {
                        current.Source.ReloadData();
                    }
                    else
                    {
                        current.Source.ApplyChange((byte)e.GetDay(), e.GetValue(), e.GetStart(), e.GetEnd());
                    }
                    // This uses the edited month, so chart panels for the months on either side
                    // are rebuilt as well as the matching one.
                    RefreshChildDates(month);
                    current.Render();
                }
            }
            foreach (ReportPanel current2 in rangeItems)
            {
                // Report panels cover a date range. A panel restarts its worker when the edited
                // month lies inside that range, both ends included. For example, a panel from
                // month A to month C refreshes for an edit in A, B or C.
                if (month >= current2.GetStartDate() && month <= current2.GetEndDate())
                {
                    // StartRefreshWorker is asked to rebuild the report. Whether it runs in the
                    // background is decided inside ReportPanel.
                    current2.StartRefreshWorker();
                }
            }
        }
    }

    /// <summary>
    /// Gives each MDI document showing the month before or after the given month a freshly built
    /// calendar. Documents for the given month itself are left alone, because the caller has
    /// already updated them.
    /// </summary>
    private void RefreshMonthsAround(DateTime month)
    {
        DateTime dt = month.AddMonths(-1);
        DateTime dt2 = month.AddMonths(1);
        Form[] children = MdiChildren;
        foreach (Form form in children)
        {
            ScheduleControl document = ((MainForm4)form).GetDocument();
            if (document.GetSchedule().GetMonthStart() == dt)
            {
                // The year is narrowed to ushort and the month to byte to match GetMonthCalendar's
                // parameters. Both always fit for DateTime values.
                document.GetSchedule().SetCalendar(calendarProvider.GetMonthCalendar((ushort)dt.Year, (byte)dt.Month));
                document.RefreshCalendar();
            }
            else if (document.GetSchedule().GetMonthStart() == dt2)
            {
                document.GetSchedule().SetCalendar(calendarProvider.GetMonthCalendar((ushort)dt2.Year, (byte)dt2.Month));
                document.RefreshCalendar();
            }
        }
    }

    /// <summary>
    /// Does the same as RefreshMonthsAround, but for the documents behind chart panels, and also
    /// re-renders each panel it changes. A panel is only redrawn when its month is directly before
    /// or after the given month.
    /// </summary>
    private void RefreshChildDates(DateTime month)
    {
        DateTime dt = month.AddMonths(-1);
        DateTime dt2 = month.AddMonths(1);
        foreach (ResultsPanel current in chartViews)
        {
            ScheduleControl schedule = current.Source;
            if (schedule.GetSchedule().GetMonthStart() == dt)
            {
                schedule.GetSchedule().SetCalendar(calendarProvider.GetMonthCalendar((ushort)dt.Year, (byte)dt.Month));
                schedule.RefreshCalendar();
                current.Render();
            }
            else if (schedule.GetSchedule().GetMonthStart() == dt2)
            {
                schedule.GetSchedule().SetCalendar(calendarProvider.GetMonthCalendar((ushort)dt2.Year, (byte)dt2.Month));
                schedule.RefreshCalendar();
                current.Render();
            }
        }
    }

    /// <summary>
    /// e.GetChanges() is a bit mask, and each set bit copies one value from the settings form into
    /// SettingsStore and then runs that value's follow-up refresh. For example, a mask of 3 (bits 1
    /// and 2) stores the level and low level, trims the recent list and recalculates all children.
    /// Bit 0x8000 is tested before 0x1000, but the bits are independent, so order only affects when
    /// each refresh runs.
    /// </summary>
    private void HandleSettingsChanged(object sender, SettingsForm.SettingsChangedEventArgs e)
    {
        bool settingsChanged = false;
        bool connectionChanged = false;
        if ((e.GetChanges() & 1) == 1)
        {
            // SettingsStore is updated before ApplyLayoutSetting runs, because that method reads
            // the new level back from the store.
            SettingsStore.SetLevel(((SettingsForm)sender).GetTtlHours());
            ApplyLayoutSetting();
            settingsChanged = true;
        }
        if ((e.GetChanges() & 2) == 2)
        {
            SettingsStore.SetLowLevel(((SettingsForm)sender).GetLifetimeHours());
            RecalculateAllChildren();
            settingsChanged = true;
        }
        if ((e.GetChanges() & 4) == 4)
        {
            SettingsStore.SetEnableAlerts(((SettingsForm)sender).IsCacheEnabled());
            ApplyNoOption();
            settingsChanged = true;
        }
        if ((e.GetChanges() & 8) == 8)
        {
            SettingsStore.SetShowBanner(((SettingsForm)sender).IsDiskCacheEnabled());
            settingsChanged = true;
        }
        if ((e.GetChanges() & 0x10) == 16)
        {
            SettingsStore.SetAutoSave(((SettingsForm)sender).IsMemoryCacheEnabled());
            ApplyCacheSetting();
            settingsChanged = true;
        }
        if ((e.GetChanges() & 0x20) == 32)
        {
            SettingsStore.SetMode(((SettingsForm)sender).GetCacheMode());
            RefreshChildren();
            settingsChanged = true;
        }
        if ((e.GetChanges() & 0x40) == 64)
        {
            SettingsStore.SetInterval(((SettingsForm)sender).GetRetryCount());
            RefreshSummary();
            settingsChanged = true;
        }
        if ((e.GetChanges() & 0x80) == 128)
        {
            SettingsStore.SetNightStart(((SettingsForm)sender).GetRefreshInterval());
            ResetOnLayoutChange();
            settingsChanged = true;
        }
        if ((e.GetChanges() & 0x100) == 256)
        {
            SettingsStore.SetNightEnd(((SettingsForm)sender).GetExpiryInterval());
            ResetOnFilterChange();
            settingsChanged = true;
        }
        if ((e.GetChanges() & 0x200) == 512)
        {
            SettingsStore.SetRetries(((SettingsForm)sender).GetConcurrency());
            RecalculateOnChange();
            settingsChanged = true;
        }
        if ((e.GetChanges() & 0x400) == 1024)
        {
            SettingsStore.SetIsLocked(((SettingsForm)sender).IsVerbose());
            settingsChanged = true;
        }
        if ((e.GetChanges() & 0x800) == 2048)
        {
            SettingsStore.SetIsVisible(((SettingsForm)sender).IsTrace());
            ReloadAfterMove();
            settingsChanged = true;
        }
        if ((e.GetChanges() & 0x8000) == 32768)
        {
            SettingsStore.SetIsActive(((SettingsForm)sender).IsDebug());
            ReloadAfterMove();
            settingsChanged = true;
        }
        if ((e.GetChanges() & 0x1000) == 4096)
        {
            SettingsStore.SetUserName(((SettingsForm)sender).GetTitle());
            settingsChanged = true;
        }
        if ((e.GetChanges() & 0x2000) == 8192)
        {
            SettingsStore.SetIsEnabled(((SettingsForm)sender).IsWarn());
            settingsChanged = true;
        }
        if ((e.GetChanges() & 0x4000) == 16384)
        {
            SettingsStore.SetIsDirty(((SettingsForm)sender).IsError());
            UpdateGrid();
            settingsChanged = true;
        }
        // Bits 0x10000, 0x20000 and 0x40000 switch how the program connects. Any of them marks
        // connectionChanged, so the status display is saved and the startup conditions are checked
        // again at the end.
        if ((e.GetChanges() & 0x10000) == 65536)
        {
            SettingsStore.SetIsAllowed(((SettingsForm)sender).IsNoneProtocol());
            if (SettingsStore.GetIsAllowed())
            {
                RefreshConnectionState();
                ResetSettings();
                editMenuItem2.Enabled = true;
            }
            settingsChanged = true;
            connectionChanged = true;
        }
        // Unlike the 0x10000 bit, this block marks changes only when the option ends up on.
        // Clearing it alone leaves both flags false.
        if ((e.GetChanges() & 0x20000) == 131072)
        {
            SettingsStore.SetNotify(((SettingsForm)sender).IsCustomProtocol());
            if (SettingsStore.GetNotify())
            {
                // The connection fields are copied into the store before the wizard runs, which
                // suggests the wizard reads them from there.
                LoadSettingsFrom((SettingsForm)sender);
                // After a successful wizard, this instance claims the lock, forces the display
                // flag on with a value of 14 and disables editMenuItem2. On failure, every
                // connection setting is reset and the menu item is enabled again.
                if (RunSetupWizard())
                {
                    AcquireLock();
                    DisplayDefaults.SetFlag(true);
                    DisplayDefaults.SetValue(14f);
                    editMenuItem2.Enabled = false;
                    RefreshConnectionState();
                }
                else
                {
                    ResetSettings();
                    editMenuItem2.Enabled = true;
                }
                settingsChanged = true;
                connectionChanged = true;
            }
        }
        if ((e.GetChanges() & 0x40000) == 262144)
        {
            SettingsStore.SetCompact(((SettingsForm)sender).IsRelayProtocol());
            if (SettingsStore.GetCompact())
            {
                LoadSettingsFrom((SettingsForm)sender);
                // For this mode, a successful setup is not enough on its own. The lock must also
                // belong to this instance according to IsLockOwner. Otherwise the settings are
                // reset and an error is shown.
                bool setupDone = RunRelaySetup();
                if (setupDone)
                {
                    if (IsLockOwner())
                    {
                        DisplayDefaults.SetFlag(true);
                        DisplayDefaults.SetValue(14f);
                        editMenuItem2.Enabled = false;
                        RefreshConnectionState();
                        MessageBoxHelper.Show(this, FormStartPosition.CenterParent, StringResources.Get(563436959), StringResources.Get(563436876), MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    else
                    {
                        ResetSettings();
                        editMenuItem2.Enabled = true;
                        MessageBoxHelper.Show(this, FormStartPosition.CenterParent, StringResources.Get(563436805), StringResources.Get(563436876), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
                else
                {
                    ResetSettings();
                    editMenuItem2.Enabled = true;
                }
                settingsChanged = true;
                connectionChanged = true;
            }
        }
        // Settings are saved once after all bits are handled, rather than once per bit.
        if (settingsChanged)
        {
            changeTracker.SaveSettings();
        }
        if (connectionChanged)
        {
            statusIndicator.SaveDisplay();
        }
        // If the new connection settings no longer pass the startup checks, the UI thread's
        // message loop is ended instead of continuing with an unusable connection.
        if (connectionChanged && !CheckStartupConditions())
        {
            Application.ExitThread();
        }
    }

    /// <summary>
    /// Works the same way as HandleSettingsChanged, but each ReportChange flag copies one left or
    /// right code from the form into its SettingsStore text slot. Any change saves the settings,
    /// reapplies report settings to every document, and then asks each child to update its layout.
    /// </summary>
    private void HandleDetailChanged(object sender, SettingsForm.ReportChangedEventArgs e)
    {
        bool settingsChanged = false;
        if ((e.GetChanges() & SettingsForm.ReportChange.LeftCode5) == SettingsForm.ReportChange.LeftCode5)
        {
            SettingsStore.SetText05(((SettingsForm)sender).GetLeftCode5());
            settingsChanged = true;
        }
        if ((e.GetChanges() & SettingsForm.ReportChange.LeftCode4) == SettingsForm.ReportChange.LeftCode4)
        {
            SettingsStore.SetText03(((SettingsForm)sender).GetLeftCode4());
            settingsChanged = true;
        }
        if ((e.GetChanges() & SettingsForm.ReportChange.LeftCode3) == SettingsForm.ReportChange.LeftCode3)
        {
            SettingsStore.SetText04(((SettingsForm)sender).GetLeftCode3());
            settingsChanged = true;
        }
        if ((e.GetChanges() & SettingsForm.ReportChange.RightCode7) == SettingsForm.ReportChange.RightCode7)
        {
            SettingsStore.SetText18(((SettingsForm)sender).GetRightCode7());
            settingsChanged = true;
        }
        if ((e.GetChanges() & SettingsForm.ReportChange.RightCode8) == SettingsForm.ReportChange.RightCode8)
        {
            SettingsStore.SetText19(((SettingsForm)sender).GetRightCode8());
            settingsChanged = true;
        }
        if ((e.GetChanges() & SettingsForm.ReportChange.LeftCode1) == SettingsForm.ReportChange.LeftCode1)
        {
            SettingsStore.SetText11(((SettingsForm)sender).GetLeftCode1());
            settingsChanged = true;
        }
        if ((e.GetChanges() & SettingsForm.ReportChange.LeftCode7) == SettingsForm.ReportChange.LeftCode7)
        {
            SettingsStore.SetText07(((SettingsForm)sender).GetLeftCode7());
            settingsChanged = true;
        }
        if ((e.GetChanges() & SettingsForm.ReportChange.RightCode1) == SettingsForm.ReportChange.RightCode1)
        {
            SettingsStore.SetText12(((SettingsForm)sender).GetRightCode1());
            settingsChanged = true;
        }
        if ((e.GetChanges() & SettingsForm.ReportChange.LeftCode6) == SettingsForm.ReportChange.LeftCode6)
        {
            SettingsStore.SetText06(((SettingsForm)sender).GetLeftCode6());
            settingsChanged = true;
        }
        if ((e.GetChanges() & SettingsForm.ReportChange.LeftCode8) == SettingsForm.ReportChange.LeftCode8)
        {
            SettingsStore.SetText08(((SettingsForm)sender).GetLeftCode8());
            settingsChanged = true;
        }
        if ((e.GetChanges() & SettingsForm.ReportChange.LeftCode2) == SettingsForm.ReportChange.LeftCode2)
        {
            SettingsStore.SetText02(((SettingsForm)sender).GetLeftCode2());
            settingsChanged = true;
        }
        if ((e.GetChanges() & SettingsForm.ReportChange.RightCode5) == SettingsForm.ReportChange.RightCode5)
        {
            SettingsStore.SetText16(((SettingsForm)sender).GetRightCode5());
            settingsChanged = true;
        }
        if ((e.GetChanges() & SettingsForm.ReportChange.RightCode4) == SettingsForm.ReportChange.RightCode4)
        {
            SettingsStore.SetText15(((SettingsForm)sender).GetRightCode4());
            settingsChanged = true;
        }
        if ((e.GetChanges() & SettingsForm.ReportChange.RightCode2) == SettingsForm.ReportChange.RightCode2)
        {
            SettingsStore.SetText13(((SettingsForm)sender).GetRightCode2());
            settingsChanged = true;
        }
        if ((e.GetChanges() & SettingsForm.ReportChange.RightCode6) == SettingsForm.ReportChange.RightCode6)
        {
            SettingsStore.SetText17(((SettingsForm)sender).GetRightCode6());
            settingsChanged = true;
        }
        if ((e.GetChanges() & SettingsForm.ReportChange.RightCode3) == SettingsForm.ReportChange.RightCode3)
        {
            SettingsStore.SetText14(((SettingsForm)sender).GetRightCode3());
            settingsChanged = true;
        }
        if ((e.GetChanges() & SettingsForm.ReportChange.LeftCode9) == SettingsForm.ReportChange.LeftCode9)
        {
            SettingsStore.SetText09(((SettingsForm)sender).GetLeftCode9());
            settingsChanged = true;
        }
        if ((e.GetChanges() & SettingsForm.ReportChange.LeftCode10) == SettingsForm.ReportChange.LeftCode10)
        {
            SettingsStore.SetText10(((SettingsForm)sender).GetLeftCode10());
            settingsChanged = true;
        }
        if ((e.GetChanges() & SettingsForm.ReportChange.RightCode9) == SettingsForm.ReportChange.RightCode9)
        {
            SettingsStore.SetText20(((SettingsForm)sender).GetRightCode9());
            settingsChanged = true;
        }
        if ((e.GetChanges() & SettingsForm.ReportChange.RightCode10) == SettingsForm.ReportChange.RightCode10)
        {
            SettingsStore.SetText21(((SettingsForm)sender).GetRightCode10());
            settingsChanged = true;
        }
        if (settingsChanged)
        {
            changeTracker.SaveSettings();
            ApplyChangesToChildren();
            RefreshChildViews();
        }
    }

    /// <summary>
    /// Runs after ApplyChangesToChildren, so each child updates its layout from document settings
    /// that have already been refreshed.
    /// </summary>
    private void RefreshChildViews()
    {
        Form[] children = MdiChildren;
        foreach (Form form in children)
        {
            MainForm4 child = (MainForm4)form;
            child.UpdateLayout();
        }
    }

    /// <summary>
    /// Shows a wait cursor while every child document re-reads the report settings and repaints.
    /// Children without a document are skipped. The calendar view is told afterwards so it can
    /// refresh for the new settings.
    /// </summary>
    private void ApplyChangesToChildren()
    {
        Cursor = Cursors.WaitCursor;
        Form[] children = MdiChildren;
        foreach (Form form in children)
        {
            MainForm4 child = (MainForm4)form;
            ScheduleControl document = child.GetDocument();
            if (document != null)
            {
                document.ApplyReportSettings();
                document.Invalidate();
            }
        }
        if (calendarView != null)
        {
            calendarView.OnOwnerSwitch();
        }
        Cursor = Cursors.Default;
    }

    private void ApplyLayoutSetting()
    {
        // The display state is trimmed to the new level before the recent menu is rebuilt, so the
        // menu shows only the entries that remain.
        displayState.Trim(SettingsStore.GetLevel());
        RebuildRecentMenu();
    }

    private void ApplyNoOption()
    {
    }

    private void RefreshSummary()
    {
        UpdateGrid();
    }

    private void ResetOnLayoutChange()
    {
        ResetDocuments();
    }

    private void ResetOnFilterChange()
    {
        ResetDocuments();
    }

    /// <summary>
    /// Resets the view of every MDI document and every chart panel's source, then recomputes totals
    /// and restarts every report panel's worker. Unlike HandleDataChanged, nothing is filtered by
    /// month.
    /// </summary>
    private void ResetDocuments()
    {
        Form[] children = MdiChildren;
        foreach (Form form in children)
        {
            ScheduleControl document = ((MainForm4)form).GetDocument();
            document.ResetView();
        }
        UpdateMonthTotals();
        if (currentMonth != null)
        {
            RefreshChildDates(currentMonth.GetTitle());
        }
        UpdateGrid();
        {
            foreach (ResultsPanel current in chartViews)
            {
                current.Source.ResetView();
                current.Render();
            }
            foreach (ReportPanel current2 in rangeItems)
            {
                current2.StartRefreshWorker();
            }
        }
    }

    /// <summary>
    /// Rebuilds the calendar of every open document and chart source, then refreshes totals, the
    /// grid and all report panels. The settings handler calls this after the low-level value
    /// changes.
    /// </summary>
    private void RecalculateAllChildren()
    {
        Form[] children = MdiChildren;
        foreach (Form form in children)
        {
            ScheduleControl document = ((MainForm4)form).GetDocument();
            document.RefreshCalendar();
            document.Invalidate();
        }
        UpdateMonthTotals();
        if (currentMonth != null)
        {
            RefreshChildDates(currentMonth.GetTitle());
        }
        UpdateGrid();
        {
            foreach (ResultsPanel current in chartViews)
            {
                current.Source.RefreshCalendar();
                current.Render();
            }
            foreach (ReportPanel current2 in rangeItems)
            {
                current2.StartRefreshWorker();
            }
        }
    }

    private void RecalculateOnChange()
    {
        RecalculateAllChildren();
    }

    /// <summary>
    /// Saves every child first so the totals, workspace, grid, charts and reports below are
    /// computed from the stored data.
    /// </summary>
    private void ReloadAfterMove()
    {
        SaveAllChildren();
        UpdateMonthTotals();
        UpdateWorkspace();
        UpdateGrid();
        foreach (ResultsPanel panel in chartViews)
        {
            panel.Render();
        }
        foreach (ReportPanel range in rangeItems)
        {
            range.StartRefreshWorker();
        }
    }

    /// <summary>
    /// Returns the connection settings to their defaults: only the IsAllowed option on, empty text
    /// fields, port 3050 and the default display flag and value. The settings handler calls this
    /// when a setup step fails.
    /// </summary>
    private void ResetSettings()
    {
        SettingsStore.SetIsAllowed(true);
        SettingsStore.SetNotify(false);
        SettingsStore.SetCompact(false);
        SettingsStore.SetTitle(string.Empty);
        SettingsStore.SetSubtitle(string.Empty);
        SettingsStore.SetPort(3050);
        SettingsStore.SetFooter(string.Empty);
        SettingsStore.SetHeader(string.Empty);
        SettingsStore.SetText01(StringResources.Get(563437250));
        DisplayDefaults.SetFlag(DisplayDefaults.DefaultFlag);
        DisplayDefaults.SetValue(DisplayDefaults.DefaultValue);
    }

    /// <summary>
    /// Copies the protocol choice and connection details from the form into SettingsStore. Text01
    /// is set to the same resource string that ResetSettings uses.
    /// </summary>
    private void LoadSettingsFrom(SettingsForm settingsForm)
    {
        SettingsStore.SetIsAllowed(settingsForm.IsNoneProtocol());
        SettingsStore.SetNotify(settingsForm.IsCustomProtocol());
        SettingsStore.SetCompact(settingsForm.IsRelayProtocol());
        SettingsStore.SetTitle(settingsForm.GetAddress());
        SettingsStore.SetSubtitle(settingsForm.GetHost());
        SettingsStore.SetPort(settingsForm.GetPort());
        SettingsStore.SetFooter(settingsForm.GetUser());
        SettingsStore.SetHeader(settingsForm.GetPassword());
        SettingsStore.SetText01(StringResources.Get(563437250));
    }

    /// <summary>
    /// Claims the lock for this instance by copying the primary id into the secondary id and saving
    /// the profile.
    /// </summary>
    private void AcquireLock()
    {
        ProfileSettings profile = new ProfileSettings(true);
        profile.ReadProfile();
        ProfileIds.SetSecondaryId(ProfileIds.GetPrimaryId());
        profile.SaveProfile();
    }

    /// <summary>
    /// Returns true when either the primary or the secondary id equals the id stored in the
    /// profile. If the secondary id is still negative (unset), it first takes the stored id, saves
    /// it and calls itself again, and the comparison below then uses that id.
    /// </summary>
    private bool IsLockOwner()
    {
        ProfileSettings profile = new ProfileSettings(true);
        profile.ReadProfile();
        int storedId = profile.ReadStoredId();
        if (ProfileIds.GetSecondaryId() < 0)
        {
            ProfileIds.SetSecondaryId(storedId);
            profile.SaveProfile();
            IsLockOwner();
        }
        if (ProfileIds.GetPrimaryId() == storedId || ProfileIds.GetSecondaryId() == storedId)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Applies the theme colours, then runs the readiness checks in order. Each failure shows a
    /// message and calls CloseApplication before the stores are created. Only when every check
    /// passes are the stores built, the clock set and the first view loaded.
    /// </summary>
    private void HandleMainFormLoad(object sender, EventArgs e)
    {
        base.Icon = UiResources.IconResource04();
        Control.ControlCollection controls = Controls;
        // Only the form's direct child controls are recoloured. Controls nested inside them keep
        // their own colours.
        foreach (Control control in controls)
        {
            if (control is MenuStrip)
            {
                control.BackColor = Grafik.Properties.Settings.Default.BackColorControl;
            }
            else if (!(control is ThemeExemptControl))
            {
                control.BackColor = Grafik.Properties.Settings.Default.BackColor2;
            }
        }
        // With the IsAllowed option on, the program refuses to start until the terms have been
        // accepted.
        if (SettingsStore.GetIsAllowed() && !hasAcceptedTerms)
        {
            MessageBoxHelper.Show(this, FormStartPosition.CenterParent, StringResources.Get(563437235), StringResources.Get(563552177), MessageBoxButtons.OK, MessageBoxIcon.Warning);
            CloseApplication();
            return;
        }
        if (!isDatabaseReady)
        {
            SetBusy(false);
            MessageBoxHelper.Show(this, FormStartPosition.CenterParent, StringResources.Get(563437534), StringResources.Get(563437329), MessageBoxButtons.OK, MessageBoxIcon.Warning);
            CloseApplication();
            return;
        }
        if (isNetworkReady)
        {
            SetBusy(true);
        }
        else
        {
            MessageBoxHelper.Show(this, FormStartPosition.CenterParent, StringResources.Get(563437534), StringResources.Get(563435736), MessageBoxButtons.OK, MessageBoxIcon.Warning);
            CloseApplication();
            return;
        }
        // This branch closes without an explicit return, but the else keeps everything after it
        // from running.
        if (!isSchemaValid)
        {
            SetBusy(false);
            MessageBoxHelper.Show(this, FormStartPosition.CenterParent, StringResources.Get(563437534), StringResources.Get(563435665), MessageBoxButtons.OK, MessageBoxIcon.Warning);
            CloseApplication();
        }
        else
        {
            if (!isConfigLoaded)
            {
                SetBusy(false);
                MessageBoxHelper.Show(this, FormStartPosition.CenterParent, StringResources.Get(563437534), StringResources.Get(563435608), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                CloseApplication();
                return;
            }
            // The stores are created only after the configuration check passes. The closing
            // handler later relies on shutdownCoordinator and componentRegistry.
            employeeRegistry = new ScheduleStore(true);
            componentRegistry = new ComponentRegistry(true);
            shutdownCoordinator = new LayoutXmlStore(true);
            InitializeWorkspace();

            if (!CheckActivation())
            {
                SetBusy(false);
                MessageBoxHelper.Show(this, FormStartPosition.CenterParent, StringResources.Get(563437534), StringResources.Get(563435535), MessageBoxButtons.OK, MessageBoxIcon.Error);
                CloseApplication();
                return;
            }
            base.Cursor = Cursors.WaitCursor;

            // If the store was last updated at a time later than now, the system clock is treated
            // as wrong and startup stops. Otherwise the program clock is set to the current time.
            DateTime dt = employeeRegistry.GetLastUpdated();
            if (dt <= DateTime.Now)
            {
                Clock.SetNow(DateTime.Now);
            }
            else
            {
                base.Cursor = Cursors.Default;
                SetBusy(false);
                MessageBoxHelper.Show(this, FormStartPosition.CenterParent, StringResources.Get(563435958), StringResources.Get(563436275), MessageBoxButtons.OK, MessageBoxIcon.Error);
                CloseApplication();
                return;
            }
            SetBusy(false);
            if (!CheckStartupConditions())
            {
                CloseApplication();
                return;
            }
            SetBusy(true);
            if (employeeRegistry.IsEnabled())
            {
                ShowPreview();
                previewMenuItem2.Checked = true;
            }
            // With either the custom or relay protocol on, yearly reports are built and
            // editMenuItem2 stays disabled. Otherwise the most recent file is opened.
            if (SettingsStore.GetNotify() || SettingsStore.GetCompact())
            {
                BuildYearReports();
            }
            else
            {
                OnRecentFileClick();
            }
            SetBusy(false);
            base.Cursor = Cursors.Default;
            mainMenu.Enabled = true;
            if (SettingsStore.GetNotify() || SettingsStore.GetCompact())
            {
                editMenuItem2.Enabled = false;
            }
            FinishLoading();
        }
    }

    /// <summary>
    /// Refreshes four of the panels; the side panel is not refreshed here. The view menu is then
    /// updated to match.
    /// </summary>
    private void HandleViewRefresh(object sender, EventArgs e)
    {
        RefreshPanel(dataView);
        RefreshPanel(currentMonth);
        RefreshPanel(summaryView);
        RefreshPanel(detailView);
        UpdateViewMenu();
    }

    /// <summary>
    /// Runs only when an active document exists. It points the calendar view at that document and
    /// enables navigation only if its month view is valid.
    /// </summary>
    private void HandleDocumentOpened(object sender, EventArgs e)
    {
        ScheduleControl document = GetActiveDocument();
        if (document != null)
        {
            if (calendarView != null)
            {
                calendarView.ChangeSchedule(document);
            }
            UpdateDocumentMenu();
            SetNavigationEnabled(document.IsMonthViewValid());
            UpdateMonthTotals();
            UpdateWorkspace();
            UpdateGrid();
        }
    }

    /// <summary>
    /// When a child is maximized and the side panel is visible, the panel is pushed below the menu
    /// area. The offset is 2.6 menu heights plus two 3D borders. For example, with a menu height of
    /// 20 and a border of 2, the offset is (int)(52.0) + 4 = 56, so a panel at Top 30 moves to 56.
    /// </summary>
    private void HandleChildResize(object sender, EventArgs e)
    {
        if (((MainForm4)sender).WindowState == FormWindowState.Maximized && sidePanel != null && sidePanel.Visible)
        {
            int menuOffset = 0;
            if (base.MainMenuStrip != null)
            {
                menuOffset += (int)((double)SystemInformation.MenuHeight * 2.6) + 2 * SystemInformation.Border3DSize.Height;
            }
            if (sidePanel.Top < menuOffset)
            {
                sidePanel.Top = menuOffset;
            }
        }
    }

    /// <summary>
    /// Sends every key press to the shared shortcut handler, passing the original sender along.
    /// </summary>
    private void HandleKeyDown(object sender, KeyEventArgs e)
    {
        HandleShortcutKey(sender, e);
    }
}
