/*
 * Runs the menu and dialog commands of an MDI host whose children are MainForm4 windows, each
 * holding one ScheduleControl document. Most handlers follow one pattern: set the wait cursor, get
 * the active child's document, show a modal dialog, apply its result to the document, refresh
 * calendarView, the menus and the panels, and restore the default cursor. Dialogs are connected
 * through their Add... subscription methods to handlers in this class, so one handler can serve
 * several dialogs; for example, ApplyChildSettings is used by both the date range and print setup
 * dialogs. Many dialogs pass themselves to shutdownCoordinator.SaveLayout as they close, and the
 * closing handlers ask about unsaved changes before letting a window go.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

internal sealed partial class MainForm3 : Form
{
    /// <summary>
    /// Adds a roster entry chosen in ItemPickerDialog to the active child's document, after a lock
    /// check by year. The code assumes the active MDI child is a MainForm4; any other child type
    /// makes the cast throw InvalidCastException. With no active child nothing happens.
    /// </summary>
    private void ChangeDocumentSettings(object sender, EventArgs e)
    {
        if (ActiveMdiChild != null)
        {
            this.Cursor = Cursors.WaitCursor;
            MainForm4 w_Child = (MainForm4)ActiveMdiChild;
            ScheduleControl w_Item = w_Child.GetDocument();
            string[] w_aNames = w_Item.GetRosterNames();
            bool w_bFound;
            string w_sError = null;
            // Looks up the lock owner for the document's year. The error text and the found flag
            // come back separately, so an error is reported first, but only w_bFound decides
            // whether the command stops.
            int w_iOwnerId = EmployeeDataAccess.GetLockOwnerId(w_Item.GetYear(), out w_bFound, out w_sError);
            if (!string.IsNullOrEmpty(w_sError))
            {
                MessageBoxHelper.Show(this, FormStartPosition.CenterParent, w_sError, StringResources.Get(563574217), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            // With no owner found the command ends here, after any error message has been shown.
            if (!w_bFound)
            {
                this.Cursor = Cursors.Default;
                return;
            }
            // When the document's lock user id equals the owner id, an information box is shown
            // and the picker is skipped. The picker opens only when the two ids differ.
            if (((ScheduleControl)w_Item).GetLockInfo().GetUserId() == w_iOwnerId)
            {
                this.Cursor = Cursors.Default;
                MessageBoxHelper.Show(this, FormStartPosition.CenterParent, StringResources.Get(563433827), StringResources.Get(563515118), MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            // The year is narrowed to short for the picker, and the picker gets the current roster
            // names.
            ItemPickerDialog w_Picker = new ItemPickerDialog(w_aNames, (short)w_Item.GetYear());
            if (w_Picker.ShowDialog() == DialogResult.OK)
            {
                this.Cursor = Cursors.WaitCursor;
                w_Item.AddEmployee(w_Picker.GetSelectedItem());
                w_Child.RefreshFormSize();
                // A roster count of exactly 1 after the add turns on the edit, save, print,
                // preview, close and report items and activates the side panel. When the count is
                // 2 or more, those items are left as they are.
                if (w_Item.GetRosterCount() == 1)
                {
                    editMenuItem.Enabled = saveMenuItem.Enabled = printMenuItem.Enabled = previewMenuItem.Enabled = closeMenuItem.Enabled = reportMenuItem.Enabled = true;
                    if (sidePanel != null)
                    {
                        sidePanel.SetActive(true);
                    }
                }
                if (calendarView != null)
                {
                    calendarView.ReloadData();
                }
                this.Cursor = Cursors.Default;
                this.Focus();
            }
            // Also restores the cursor when the picker is cancelled, because the wait cursor set
            // at the top is still showing then.
            this.Cursor = Cursors.Default;
        }
    }

    /// <summary>
    /// Removes the roster entry at the index chosen in SingleChoiceDialog from the active document.
    /// The document is then flagged modified and the child is rebuilt from it, retitled from
    /// ToString and resized, and the menus, lock menu and calendar are refreshed. If the dialog is
    /// cancelled, nothing changes.
    /// </summary>
    private void EditDocumentProperties(object sender, EventArgs e)
    {
        if (ActiveMdiChild != null)
        {
            MainForm4 w_Child = (MainForm4)ActiveMdiChild;
            ScheduleControl w_Item = w_Child.GetDocument();
            string[] w_aNames = w_Item.GetRosterNames();
            SingleChoiceDialog w_Choice = new SingleChoiceDialog(w_aNames);
            if (w_Choice.ShowDialog() == DialogResult.OK)
            {
                this.Cursor = Cursors.WaitCursor;
                ((ScheduleControl)w_Item).RemoveEmployee(w_Choice.GetSelectedIndex());
                w_Item.SetModified(true);
                this.ReloadChildForm((ScheduleControl)w_Item);
                w_Child.Text = w_Item.ToString();
                w_Child.RefreshFormSize();
                UpdateMenuState();
                UpdateLockMenu((ScheduleControl)w_Item);
                if (calendarView != null)
                {
                    calendarView.ReloadData();
                }
                this.Cursor = Cursors.Default;
                this.Focus();
            }
        }
    }

    /// <summary>
    /// Replaces the primary entry chosen in PairPickerDialog with the secondary one in the active
    /// document, passing this form's context to ReplaceEmployee.
    /// </summary>
    private void ChangeDocumentPassword(object sender, EventArgs e)
    {
        this.Cursor = Cursors.WaitCursor;
        ScheduleControl w_Item = GetActiveDocument();
        // Stops when there is no active document, or when its lock user id is 0. The command goes
        // on only with a nonzero lock user id.
        if (w_Item == null || ((ScheduleControl)w_Item).GetLockInfo().GetUserId() == 0)
        {
            this.Cursor = Cursors.Default;
            return;
        }
        string[] w_aNames = w_Item.GetRosterNames();
        PairPickerDialog w_Form = new PairPickerDialog(w_aNames, (short)w_Item.GetYear());
        // The default cursor is restored before the modal picker opens, so the user does not see
        // the wait cursor while choosing.
        this.Cursor = Cursors.Default;
        if (w_Form.ShowDialog() == DialogResult.OK)
        {
            // An empty or null secondary choice shows an information box and leaves the document
            // unchanged.
            if (string.IsNullOrEmpty(w_Form.GetSecondarySelection()))
            {
                MessageBoxHelper.Show(this, FormStartPosition.CenterParent, StringResources.Get(563434176), StringResources.Get(563515308), MessageBoxButtons.OK, MessageBoxIcon.Information);
                this.Focus();
                return;
            }
            this.Cursor = Cursors.WaitCursor;
            // Editing stays locked only for the length of ReplaceEmployee.
            this.SetEditingLocked(true);
            w_Item.ReplaceEmployee(w_Form.GetPrimarySelection(), w_Form.GetSecondarySelection(), this.GetContext());
            this.SetEditingLocked(false);
            if (calendarView != null)
            {
                calendarView.ReloadData();
            }
            this.Cursor = Cursors.Default;
            this.Focus();
        }
    }

    /// <summary>
    /// Runs one month-view action on the active document and returns quietly when no document is
    /// active. NavigateNext and NavigateLast follow the same pattern.
    /// </summary>
    private void NavigateFirst(object sender, EventArgs e)
    {
        ScheduleControl w_Item = GetActiveDocument();
        if (w_Item == null)
        {
            return;
        }
        // Redraw happens only when CreateRecord returns true.
        if (w_Item.GetMonthView().CreateRecord())
        {
            w_Item.Redraw();
        }
    }

    private void NavigateNext(object sender, EventArgs e)
    {
        ScheduleControl w_Item = GetActiveDocument();
        if (w_Item == null)
        {
            return;
        }
        // Redraw happens only when EditRecord returns true.
        if (w_Item.GetMonthView().EditRecord())
        {
            w_Item.Redraw();
        }
    }

    private void NavigateLast(object sender, EventArgs e)
    {
        ScheduleControl w_Item = GetActiveDocument();
        if (w_Item == null)
        {
            return;
        }
        // Redraw happens only when DeleteRecord returns true.
        if (w_Item.GetMonthView().DeleteRecord())
        {
            w_Item.Redraw();
        }
    }

    /// <summary>
    /// A true argument disables the first item and enables the next and last items; false does the
    /// reverse. The first item is therefore never enabled at the same time as the other two.
    /// </summary>
    private void SetNavigationEnabled(bool bLocked)
    {
        if (bLocked)
        {
            navigateFirstItem.Enabled = false;
            navigateNextItem.Enabled = true;
            navigateLastItem.Enabled = true;
        }
        else
        {
            navigateFirstItem.Enabled = true;
            navigateNextItem.Enabled = false;
            navigateLastItem.Enabled = false;
        }
    }

    /// <summary>
    /// Editing stays locked while the active month is exported and its schedule is generated. The
    /// lock and unlock also run when there is no active document.
    /// </summary>
    private void ApplyMonthView(object sender, EventArgs e)
    {
        this.Cursor = Cursors.WaitCursor;
        this.SetEditingLocked(true);
        ScheduleControl w_Item = GetActiveDocument();
        if (w_Item != null)
        {
            // Builds day 1 of the document's month; for example, GetMonth 5 gives the first of
            // month 5 of GetYear. A month outside 1 to 12 makes the DateTime constructor throw
            // ArgumentOutOfRangeException.
            DateTime w_MonthStart = new DateTime(w_Item.GetYear(), w_Item.GetMonth(), 1);
            this.ExportMonth(w_MonthStart, ((ScheduleControl)w_Item).GetName());
            w_Item.GenerateSchedule(this.GetContext());
        }
        this.SetEditingLocked(false);
        this.Cursor = Cursors.Default;
    }

    /// <summary>
    /// Shows ToolWindow modally and disposes it in finally. Its reset event goes to the empty
    /// handler and its apply event goes to OnChildSettingChanged.
    /// </summary>
    private void ShowSettingsDialog(object sender, EventArgs e)
    {
        this.Cursor = Cursors.WaitCursor;
        ToolWindow w_Tool = new ToolWindow();
        try
        {
            w_Tool.AddResetHandler(new DataChangedHandler(this.OnSettingsChangedEmpty));
            w_Tool.AddApplyHandler(new DataChangedHandler(this.OnChildSettingChanged));
            // The closing handler saves the window layout under the wait cursor, and the closed
            // handler restores the default cursor.
            w_Tool.FormClosing += new FormClosingEventHandler(this.OnChildFormClosing);
            w_Tool.FormClosed += new FormClosedEventHandler(this.OnChildFormClosed);
            w_Tool.ShowDialog(this);
        }
        finally
        {
            ((IDisposable)w_Tool).Dispose();
        }
        this.Cursor = Cursors.Default;
    }

    /// <summary>
    /// Sets the wait cursor, which OnChildFormClosed switches back once the window has closed.
    /// </summary>
    private void OnChildFormClosing(object sender, FormClosingEventArgs e)
    {
        this.Cursor = Cursors.WaitCursor;
        shutdownCoordinator.SaveLayout((Form)sender);
    }

    private void OnChildFormClosed(object sender, FormClosedEventArgs e)
    {
        this.Cursor = Cursors.Default;
    }

    /// <summary>
    /// Copies the event data's title into the active document's rule name and its note into the
    /// rule text, then re-renders dataView. Nothing happens if dataView or the active child is
    /// missing.
    /// </summary>
    private void OnChildSettingChanged(object sender, DataEventArgs e)
    {
        if (dataView != null && ActiveMdiChild != null)
        {
            ScheduleControl w_Schedule = GetActiveDocument();
            if (w_Schedule != null)
            {
                w_Schedule.SetRuleName(e.Data().GetTitle());
                w_Schedule.SetRuleText(e.Data().GetNote());
                dataView.Render();
            }
        }
    }

    /// <summary>
    /// Does nothing. It is subscribed where a dialog event has to be handled but must not change
    /// any document.
    /// </summary>
    private void OnSettingsChangedEmpty(object sender, DataEventArgs e)
    {
    }

    private void ShowTemplateDialog(object sender, EventArgs e)
    {
        this.Cursor = Cursors.WaitCursor;
        WorkTemplateForm w_Templates = new WorkTemplateForm();
        try
        {
            // A confirmation from the template dialog goes to OnChildSettingChanged, which copies
            // the event's name and text into the active document. A cancel is routed to the empty
            // handler.
            w_Templates.AddTemplateChanged(new WorkTemplateForm.TemplateChangedHandler(this.OnFilesSelected));
            w_Templates.AddCancelled(new DataChangedHandler(this.OnSettingsChangedEmpty));
            w_Templates.AddConfirmed(new DataChangedHandler(this.OnChildSettingChanged));
            w_Templates.FormClosing += new FormClosingEventHandler(this.OnDialogClosing);
            w_Templates.ShowDialog(this);
        }
        finally
        {
            ((IDisposable)w_Templates).Dispose();
        }
        this.Cursor = Cursors.Default;
    }

    /// <summary>
    /// Saves the closing template dialog's layout.
    /// </summary>
    private void OnDialogClosing(object sender, FormClosingEventArgs e)
    {
        shutdownCoordinator.SaveLayout((Form)sender);
    }

    /// <summary>
    /// Applies template changes to the open windows. For each removed name, every child window
    /// showing that roster is closed and the roster's views are removed. For each renamed entry,
    /// the matching windows take the new name. Each of the two lists is followed by a notification
    /// and a NotifyActiveDocument call.
    /// </summary>
    private void OnFilesSelected(object sender, WorkTemplateForm.TemplateChangesEventArgs e)
    {
        if (e.GetRemovedNames() != null)
        {
            int w_iCount = e.GetRemovedNames().Count;
            for (int i = 0; i < w_iCount; i++)
            {
                // The child count is read again for each name, because closing windows for an
                // earlier name shrinks MdiChildren.
                int w_iChildCount = MdiChildren.Length;
                string w_sName = e.GetRemovedNames()[i];
                // The loop counts down, so disposing child j, which drops it from MdiChildren,
                // does not shift the indices still to be visited.
                for (int j = w_iChildCount - 1; j >= 0; j--)
                {
                    ScheduleControl w_Item = ((MainForm4)MdiChildren[j]).GetDocument();
                    if (((ScheduleControl)w_Item).GetName() == w_sName)
                    {
                        MdiChildren[j].Dispose();
                    }
                }
                // These per-name steps run even when no window matched the name.
                // SetChildrenEnabled gets true once no child windows remain.
                this.AddLeaveToday(w_sName);
                bool w_bNoChildren = MdiChildren.Length == 0;
                SetChildrenEnabled(w_bNoChildren);
                RemoveRosterViews(w_sName);
                RefreshRosterList();
            }
            // One Removed notification with a null sender is raised after all names have been
            // processed, not one per name.
            this.OnCommandRequested(null, new ChangeArgs(ChangeKind.Removed));
            NotifyActiveDocument();
        }
        if (e.GetRenamedEntries() != null)
        {
            int w_iCount = e.GetRenamedEntries().Count;
            for (int i = 0; i < w_iCount; i++)
            {
                string w_sOldName = e.GetRenamedEntries()[i].OldName;
                string w_sNewName = e.GetRenamedEntries()[i].NewName;
                // Every open window is visited for each rename. Only the window whose roster key
                // matches gets the new key, title and path and is announced as renamed; the recent
                // list's entries are renamed by their old label.
                foreach (Form w_Form in MdiChildren)
                {
                    ScheduleControl w_Item = ((MainForm4)w_Form).GetDocument();
                    if (((ScheduleControl)w_Item).GetName() == w_sOldName)
                    {
                        w_Item.SetName(w_sNewName);
                        w_Form.Text = w_Item.ToString();
                        w_Item.GetMonthView().SetFilePath(w_sNewName);
                        this.OnCommandRequested(w_Item, new ChangeArgs(ChangeKind.Renamed));
                    }
                    // This call is inside the window loop, so it runs once per open window for
                    // each rename: 3 open windows give 3 calls, and no open windows give none.
                    this.AddLeaveByLabel(w_sOldName, w_sNewName);
                }
            }
            // After all renames, the active child is refreshed and the active document is
            // announced.
            RefreshActiveChild();
            NotifyActiveDocument();
        }
    }

    /// <summary>
    /// Opens ScheduleForm2 on the active document's schedule date, or on the current date when no
    /// document is active.
    /// </summary>
    private void ShowDateRangeDialog(object sender, EventArgs e)
    {
        this.Cursor = Cursors.WaitCursor;
        ScheduleControl w_Schedule = GetActiveDocument();
        DateTime w_Date = DateTime.Now;
        if (w_Schedule != null)
        {
            w_Date = w_Schedule.GetSchedule().GetDate();
        }
        // The year is narrowed to short and the month to byte to fit the dialog's constructor.
        ScheduleForm2 w_Form = new ScheduleForm2((short)w_Date.Year, (byte)w_Date.Month);
        try
        {
            // The dialog's save request triggers a full refresh, and its delete request is handled
            // by ApplyChildSettings.
            w_Form.AddSaveRequested(new ErrorHandler(this.OnRefreshRequested));
            w_Form.AddDeleteRequested(new ErrorHandler(this.ApplyChildSettings));
            w_Form.FormClosing += new FormClosingEventHandler(this.OnDateDialogClosing);
            w_Form.ShowDialog(this);
        }
        finally
        {
            ((IDisposable)w_Form).Dispose();
        }
        this.Cursor = Cursors.Default;
    }

    private void OnDateDialogClosing(object sender, FormClosingEventArgs e)
    {
        shutdownCoordinator.SaveLayout((Form)sender);
    }

    /// <summary>
    /// Refreshes the months around the event's date only when it carries one. The template list,
    /// roster list, navigation, calendars and status are refreshed in every case.
    /// </summary>
    private void OnRefreshRequested(object sender, ErrorEventArgs e)
    {
        if (e.HasDate())
        {
            this.RefreshMonthsAround(e.GetDate());
        }
        ReloadTemplateList();
        RefreshRosterList();
        RefreshNavigation();
        RefreshCalendars();
        RefreshStatus();
    }

    /// <summary>
    /// Shows OutputWindow modally; the only wiring is layout saving on close.
    /// </summary>
    private void ShowOptionsDialog(object sender, EventArgs e)
    {
        this.Cursor = Cursors.WaitCursor;
        OutputWindow w_Output = new OutputWindow();
        try
        {
            w_Output.FormClosing += new FormClosingEventHandler(this.OnOptionsClosing);
            w_Output.ShowDialog(this);
        }
        finally
        {
            ((IDisposable)w_Output).Dispose();
        }
        this.Cursor = Cursors.Default;
    }

    private void OnOptionsClosing(object sender, FormClosingEventArgs e)
    {
        shutdownCoordinator.SaveLayout((Form)sender);
    }

    /// <summary>
    /// Shows EntryForm modally, saves its layout on close and disposes it afterward.
    /// </summary>
    private void ShowWorkspaceDialog(object sender, EventArgs e)
    {
        this.Cursor = Cursors.WaitCursor;
        EntryForm w_Entry = new EntryForm();
        try
        {
            w_Entry.FormClosing += new FormClosingEventHandler(this.OnWorkspaceClosing);
            w_Entry.ShowDialog(this);
        }
        finally
        {
            ((IDisposable)w_Entry).Dispose();
        }
        this.Cursor = Cursors.Default;
    }

    private void OnWorkspaceClosing(object sender, FormClosingEventArgs e)
    {
        shutdownCoordinator.SaveLayout((Form)sender);
    }

    /// <summary>
    /// Shows the filter form. Its save request reloads only the template list, through
    /// RefreshTemplates.
    /// </summary>
    private void ShowFilterDialog(object sender, EventArgs e)
    {
        this.Cursor = Cursors.WaitCursor;
        MainForm w_Filter = new MainForm();
        try
        {
            w_Filter.AddSaveRequestedHandler(new ErrorHandler(this.RefreshTemplates));
            w_Filter.FormClosing += new FormClosingEventHandler(this.OnFilterClosing);
            w_Filter.ShowDialog(this);
        }
        finally
        {
            ((IDisposable)w_Filter).Dispose();
        }
        this.Cursor = Cursors.Default;
    }

    private void OnFilterClosing(object sender, FormClosingEventArgs e)
    {
        shutdownCoordinator.SaveLayout((Form)sender);
    }

    private void RefreshTemplates(object sender, ErrorEventArgs e)
    {
        ReloadTemplateList();
    }

    /// <summary>
    /// Shows SettingsForm2. A chosen item is handled by ApplyChildSettings with the event's roster
    /// name.
    /// </summary>
    private void ShowPrintSetupDialog(object sender, EventArgs e)
    {
        this.Cursor = Cursors.WaitCursor;
        SettingsForm2 w_Settings = new SettingsForm2();
        try
        {
            w_Settings.AddItemChosen(new ErrorHandler(this.ApplyChildSettings));
            w_Settings.ShowDialog(this);
        }
        finally
        {
            ((IDisposable)w_Settings).Dispose();
        }
        this.Cursor = Cursors.Default;
    }

    /// <summary>
    /// Propagates a change to the roster named in the event through every child window. It then
    /// refreshes that roster in storage, updates the menus and the active child's calendar and lock
    /// menu, closes the report if it shows that roster, and reloads the roster views and the
    /// calendar.
    /// </summary>
    private void ApplyChildSettings(object sender, ErrorEventArgs e)
    {
        this.Cursor = Cursors.WaitCursor;
        foreach (Form w_Form in MdiChildren)
        {
            MainForm4 w_Child = (MainForm4)w_Form;
            ScheduleControl w_Item = w_Child.GetDocument();
            // The modified flag is captured before ActivateNamedTab and restored after it, so
            // switching tabs does not change whether the document counts as modified.
            bool w_bModified = w_Item.IsModified();
            bool w_bHasRoster = w_Item.HasRosterNamed(e.GetRosterName());
            if (w_bHasRoster)
            {
                this.ActivateNamedTab(w_Item, e.GetRosterName());
                w_Item.SetModified(w_bModified);
                w_Child.AddCurrentDocument();
                w_Child.RefreshFormSize();
            }
            // AddEntryText is called for every child, including those whose document has no roster
            // by that name.
            w_Child.AddEntryText(e.GetRosterName());
            if (w_bHasRoster)
            {
                // ReplaceDocument is given a clone, so the window and the current entry do not
                // share one ScheduleControl.
                ScheduleControl w_Copy = (ScheduleControl)w_Child.GetCurrentEntry().GetData().Clone();
                this.ReplaceDocument(w_Child, w_Copy);
            }
        }
        string w_sError = null;
        // The storage refresh runs once, after all windows have been visited. A failure is shown
        // in an error box, and the remaining refresh steps still run.
        if (!EmployeeDataAccess.RefreshRoster(e.GetRosterName(), out w_sError))
        {
            MessageBoxHelper.Show(this, FormStartPosition.CenterParent, w_sError, StringResources.Get(563574217), MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
        UpdateMenuState();
        if (ActiveMdiChild != null)
        {
            MainForm4 w_Active = (MainForm4)ActiveMdiChild;
            ScheduleControl w_ActiveItem = w_Active.GetDocument();
            if (w_ActiveItem != null)
            {
                if (calendarView != null)
                {
                    calendarView.ChangeSchedule(w_ActiveItem);
                }
                UpdateLockMenu((ScheduleControl)w_ActiveItem);
            }
        }
        // The open report is closed only when its title equals the changed roster's name.
        if (currentMonth != null && currentMonth.GetTitle() == e.GetRosterName())
        {
            CloseReport();
        }
        UpdateRosterViews(e.GetRosterName());
        if (calendarView != null)
        {
            calendarView.ReloadData();
        }
        this.Cursor = Cursors.Default;
    }

    /// <summary>
    /// Toggles the grid. The menu item's check state records whether the grid is shown, and each
    /// click flips it and calls the matching show or hide method.
    /// </summary>
    private void ToggleGridLines(object sender, EventArgs e)
    {
        this.Cursor = Cursors.WaitCursor;
        CheckState w_eChecked = gridMenuItem.CheckState;
        if (w_eChecked == CheckState.Checked)
        {
            gridMenuItem.CheckState = CheckState.Unchecked;
            HideGrid();
        }
        else
        {
            gridMenuItem.CheckState = CheckState.Checked;
            ShowGrid();
        }
        this.Focus();
        this.Cursor = Cursors.Default;
    }

    /// <summary>
    /// Opens CountingDialog with this form's context and the active document; without an active
    /// document nothing happens.
    /// </summary>
    private void ShowPropertiesDialog(object sender, EventArgs e)
    {
        ScheduleControl w_Item = GetActiveDocument();
        if (w_Item != null)
        {
            CountingDialog w_Dialog = new CountingDialog(this.GetContext(), w_Item);
            w_Dialog.ShowDialog();
        }
    }

    /// <summary>
    /// Toggles the sidebar, using statusBarMenuItem's check state as the record of whether it is
    /// visible.
    /// </summary>
    private void ToggleSidebar(object sender, EventArgs e)
    {
        this.Cursor = Cursors.WaitCursor;
        CheckState w_eChecked = statusBarMenuItem.CheckState;
        if (w_eChecked == CheckState.Checked)
        {
            statusBarMenuItem.CheckState = CheckState.Unchecked;
            HideSidebar();
        }
        else
        {
            statusBarMenuItem.CheckState = CheckState.Checked;
            ShowSidebar();
        }
        this.Focus();
        this.Cursor = Cursors.Default;
    }

    /// <summary>
    /// Creates a CalendarDialog with its default constructor when there are no child windows, and
    /// otherwise starts it at the active child's schedule date.
    /// </summary>
    private void ShowNewDocumentDialog(object sender, EventArgs e)
    {
        this.Cursor = Cursors.WaitCursor;
        CalendarDialog w_Dialog;
        if (MdiChildren == null || MdiChildren.Length == 0)
            w_Dialog = new CalendarDialog();
        else
        {
            DateTime w_Date = ((MainForm4)ActiveMdiChild).GetDocument().GetSchedule().GetDate();
            w_Dialog = new CalendarDialog(w_Date);
        }
        // When the dialog is not ready, its GetSelectionText is shown as an error instead of
        // the dialog.
        if (w_Dialog.HasSelection())
        {
            w_Dialog.AddDateSelectedHandler(new ChangedHandler(this.HandleDataChanged));
            w_Dialog.ShowDialog(this);
        }
        else
            MessageBoxHelper.Show(this, FormStartPosition.CenterParent, w_Dialog.GetSelectionText(), StringResources.Get(563434112), MessageBoxButtons.OK, MessageBoxIcon.Error);
        this.Cursor = Cursors.Default;
    }

    /// <summary>
    /// Toggles the toolbar, using toolbarMenuItem's check state as the record of whether it is
    /// visible.
    /// </summary>
    private void ToggleToolbar(object sender, EventArgs e)
    {
        this.Cursor = Cursors.WaitCursor;
        CheckState w_eChecked = toolbarMenuItem.CheckState;
        if (w_eChecked == CheckState.Checked)
        {
            toolbarMenuItem.CheckState = CheckState.Unchecked;
            HideToolbar();
        }
        else
        {
            toolbarMenuItem.CheckState = CheckState.Checked;
            ShowToolbar();
        }
        this.Focus();
        this.Cursor = Cursors.Default;
    }

    /// <summary>
    /// Works as a toggle. While the report item is checked, a click unchecks it and closes the
    /// report. Otherwise a roster is chosen and a report is opened for the document's schedule
    /// date, used as both the start and the end of the range.
    /// </summary>
    private void PrintDocument(object sender, EventArgs e)
    {
        CheckState w_eChecked = reportMenuItem.CheckState;
        if (w_eChecked == CheckState.Checked)
        {
            reportMenuItem.CheckState = CheckState.Unchecked;
            CloseReport();
            return;
        }
        ScheduleControl w_Item = GetActiveDocument();
        if (w_Item != null)
        {
            string[] w_aNames = w_Item.GetRosterNames();
            string w_sRoster = null;
            DateTime w_From = w_Item.GetSchedule().GetDate();
            DateTime w_To = w_From;
            // With more than one employee the user chooses in RosterChoiceDialog. With exactly
            // one, the first roster name is used without asking. With zero, w_sRoster stays null.
            if (w_Item.GetEmployeeCount() > 1)
            {
                int w_iIndex = 0;
                // The dialog preselects the calendar's selected index only when calendarView
                // exists and no month report is open; otherwise it preselects index 0.
                if (calendarView != null && currentMonth == null)
                    w_iIndex = calendarView.GetSelectedIndex();

                RosterChoiceDialog w_Choice = new RosterChoiceDialog(w_aNames, w_iIndex, w_Item.GetYear(), w_Item.GetMonth());
                try
                {
                    if (w_Choice.ShowDialog() == DialogResult.OK)
                    {
                        w_sRoster = w_Choice.GetSelectedName();
                    }
                }
                finally
                {
                    ((IDisposable)w_Choice).Dispose();
                }
            }
            else
                if (w_Item.GetEmployeeCount() == 1)
                {
                    w_sRoster = w_Item.GetRosterNames()[0];
                }
            // A null roster, from a cancelled choice or an empty roster, leaves the report closed
            // and the menu item unchecked.
            if (w_sRoster == null)
            {
                return;
            }
            this.Cursor = Cursors.WaitCursor;
            // The check is set before the report opens, so the next click goes to the closing
            // branch above.
            reportMenuItem.CheckState = CheckState.Checked;
            OpenReport(w_sRoster, w_From, w_To);
            this.Focus();
            this.Cursor = Cursors.Default;
            this.Focus();
            this.Cursor = Cursors.Default;
        }
    }

    /// <summary>
    /// Shows OpenDocumentDialog only when it reports ready; otherwise its error text is shown and
    /// no handler is attached.
    /// </summary>
    private void ShowAboutDialog(object sender, EventArgs e)
    {
        OpenDocumentDialog w_Dialog = new OpenDocumentDialog();
        if (!w_Dialog.IsReady())
        {
            MessageBoxHelper.Show(this, FormStartPosition.CenterParent, w_Dialog.GetErrorText(), StringResources.Get(563518192), MessageBoxButtons.OK, MessageBoxIcon.Error);
            return;
        }
        w_Dialog.AddDocumentSelected(new OpenDocumentDialog.DocumentSelectedHandler(this.OpenSelectedDocument));
        w_Dialog.ShowDialog(this);
    }

    /// <summary>
    /// Opens a results panel for the roster and period chosen in the dialog.
    /// </summary>
    private void OpenSelectedDocument(OpenDocumentDialog sender, OpenDocumentDialog.DocumentSelectedEventArgs e)
    {
        ScheduleControl w_Schedule = null;
        this.Cursor = Cursors.WaitCursor;
        // A child window already open for that roster and date supplies the document. Only when
        // there is none is a document looked up by FindDocumentForPeriod.
        Form w_OpenChild = FindOpenChild(sender.GetRosterName(), sender.GetPeriod().GetDate());
        if (w_OpenChild != null)
        {
            w_Schedule = ((MainForm4)w_OpenChild).GetDocument();
        }
        else
        {
            w_Schedule = this.FindDocumentForPeriod(sender.GetRosterName(), sender.GetPeriod());
        }
        // When neither source finds a document, the command ends without creating a panel.
        if (w_Schedule == null)
        {
            this.Cursor = Cursors.Default;
            return;
        }
        ResultsPanel w_Panel = CreateResultsPanel(w_Schedule);
        w_Panel.Show();
        w_Panel.BringToFront();
        Activate();
        // The panel is added to chartViews, which keeps track of the open panels.
        chartViews.Add((CustomPanelBase)w_Panel);
        this.Cursor = Cursors.Default;
        // The dialog that raised the event is disposed here, a step reached only after a panel has
        // been created.
        sender.Dispose();
    }

    /// <summary>
    /// Opens a ReportPanel for the roster and date range chosen in ReportRangeDialog.
    /// </summary>
    private void ShowOpenFileDialog(object sender, EventArgs e)
    {
        string w_sRoster = null;
        DateTime w_From = default(DateTime);
        DateTime w_To = default(DateTime);
        ReportRangeDialog w_Dialog = new ReportRangeDialog();
        try
        {
            // The roster and dates are read inside the try block, before the dialog is disposed in
            // finally.
            if (w_Dialog.ShowDialog() == DialogResult.OK)
            {
                w_sRoster = w_Dialog.GetSelectedName();
                w_From = w_Dialog.GetFromDate();
                w_To = w_Dialog.GetToDate();
            }
        }
        finally
        {
            ((IDisposable)w_Dialog).Dispose();
        }
        // A cancelled dialog leaves the roster null, and an empty name is treated the same way, so
        // no panel is created.
        if (!string.IsNullOrEmpty(w_sRoster))
        {
            this.Cursor = Cursors.WaitCursor;
            ReportPanel w_Panel = CreateReportPanel(w_sRoster, w_From, w_To);
            w_Panel.Show();
            w_Panel.BringToFront();
            Activate();
            // The panel is added to rangeItems, which keeps track of the range panels.
            rangeItems.Add((CustomPanelBase)w_Panel);
            this.Focus();
            this.Cursor = Cursors.Default;
        }
    }

    /// <summary>
    /// Runs ExportPendingChildren first, then shows MainForm5. The dialog's reset, value-changed
    /// and completed events drive progressOverlay through the three progress handlers below.
    /// </summary>
    private void ShowExportDialog(object sender, EventArgs e)
    {
        ExportPendingChildren();
        this.Cursor = Cursors.WaitCursor;
        MainForm5 w_Export = new MainForm5();
        w_Export.AddReset(new MainForm5.ResetHandler(this.ShowProgressBar));
        w_Export.AddValueChanged(new MainForm5.ValueChangedHandler(this.UpdateProgress));
        w_Export.AddCompleted(new MainForm5.CompletedHandler(this.HideProgressBar));
        w_Export.FormClosing += new FormClosingEventHandler(this.OnExportDialogClosing);
        w_Export.ShowDialog(this);
        this.Focus();
        this.Cursor = Cursors.Default;
    }

    private void OnExportDialogClosing(object sender, FormClosingEventArgs e)
    {
        shutdownCoordinator.SaveLayout((Form)sender);
    }

    /// <summary>
    /// Resets the overlay to 0 before making it visible, so it does not briefly show the value from
    /// an earlier run.
    /// </summary>
    private void ShowProgressBar()
    {
        progressOverlay.SetValue(0);
        progressOverlay.Visible = true;
    }

    /// <summary>
    /// Passes the dialog's reported value straight to the overlay.
    /// </summary>
    private void UpdateProgress(MainForm5 sender, int value)
    {
        progressOverlay.SetValue(value);
    }

    private void HideProgressBar()
    {
        progressOverlay.Visible = false;
    }

    /// <summary>
    /// Shows the print form restricted to a single month. Its completion opens OpenImportedFile for
    /// the chosen roster, year and month.
    /// </summary>
    private void ShowImportDialog(object sender, EventArgs e)
    {
        this.Cursor = Cursors.WaitCursor;
        CompactCalendarPrintForm w_Dialog = new CompactCalendarPrintForm();
        try
        {
            w_Dialog.Text = StringResources.Get(563434067);
            w_Dialog.SetStatusText(StringResources.Get(563434010));
            w_Dialog.SelectSingleMonth();
            w_Dialog.AddCompleted(new CalendarPrintForm.CalendarEventHandler(this.OpenImportedFile));
            w_Dialog.ShowDialog(this);
        }
        finally
        {
            ((IDisposable)w_Dialog).Dispose();
        }
        this.Cursor = Cursors.Default;
    }

    private void OpenImportedFile(CalendarPrintForm sender, CalendarPrintForm.CalendarEventArgs e)
    {
        string w_sRoster = e.GetRosterName();
        ushort w_uYear = e.GetYear();
        byte w_bMonth = e.GetMonth();
        // Every document is saved before ProjectWindow opens for the chosen roster, year and
        // month.
        SaveAllClick(null, null);
        ProjectWindow w_Window = new ProjectWindow(w_sRoster, w_uYear, w_bMonth);
        try
        {
            w_Window.FormClosing += new FormClosingEventHandler(this.OnImportClosing);
            // The default cursor is restored before the modal window is shown.
            this.Cursor = Cursors.Default;
            w_Window.ShowDialog(this);
        }
        finally
        {
            ((IDisposable)w_Window).Dispose();
        }
    }

    private void OnImportClosing(object sender, FormClosingEventArgs e)
    {
        shutdownCoordinator.SaveLayout((Form)sender);
    }

    /// <summary>
    /// Shows SecondaryWindow set to select a whole year. Its completion goes to ExportToFile.
    /// </summary>
    private void ShowExportOptions(object sender, EventArgs e)
    {
        this.Cursor = Cursors.WaitCursor;
        SecondaryWindow w_Dialog = new SecondaryWindow();
        try
        {
            w_Dialog.Text = StringResources.Get(563434427);
            w_Dialog.SetStatusText(StringResources.Get(563434375));
            w_Dialog.SelectWholeYear();
            w_Dialog.AddCompleted(new CalendarPrintForm.CalendarEventHandler(this.ExportToFile));
            w_Dialog.ShowDialog(this);
        }
        finally
        {
            ((IDisposable)w_Dialog).Dispose();
        }
        this.Cursor = Cursors.Default;
    }

    private void ExportToFile(CalendarPrintForm sender, CalendarPrintForm.CalendarEventArgs e)
    {
        string w_sRoster = e.GetRosterName();
        ushort w_uYear = e.GetYear();
        // Every document is saved before MainForm2 opens for the chosen roster and year.
        SaveAllClick(null, null);
        this.Cursor = Cursors.WaitCursor;
        MainForm2 w_Window = new MainForm2(w_sRoster, w_uYear);
        try
        {
            w_Window.FormClosing += new FormClosingEventHandler(this.OnExportClosing);
            // The cursor is reset before the modal window opens. The reset after finally also
            // covers the case where ShowDialog throws.
            this.Cursor = Cursors.Default;
            w_Window.ShowDialog(this);
        }
        finally
        {
            ((IDisposable)w_Window).Dispose();
        }
        this.Cursor = Cursors.Default;
    }

    private void OnExportClosing(object sender, FormClosingEventArgs e)
    {
        shutdownCoordinator.SaveLayout((Form)sender);
    }

    /// <summary>
    /// Reads the check state from the clicked item, which must be a ToolStripMenuItem or the cast
    /// throws, but writes the new state to previewMenuItem2. A checked state closes the tile window
    /// and an unchecked one opens it.
    /// </summary>
    private void ToggleTileWindows(object sender, EventArgs e)
    {
        CheckState w_eChecked = ((ToolStripMenuItem)sender).CheckState;
        if (w_eChecked == CheckState.Checked)
        {
            previewMenuItem2.CheckState = CheckState.Unchecked;
            CloseTileWindow();
            return;
        }
        previewMenuItem2.CheckState = CheckState.Checked;
        OpenTileWindow();
    }

    /// <summary>
    /// Lines the children up left to right, each sized to its document's size. Nothing happens when
    /// no child is active.
    /// </summary>
    private void TileHorizontally(object sender, EventArgs e)
    {
        if (ActiveMdiChild != null)
        {
            Point w_pLocation = new Point(0, 0);
            foreach (Form w_Child in MdiChildren)
            {
                // The window state is set to Normal first, so the location and size assigned next
                // apply to a restored window.
                w_Child.WindowState = FormWindowState.Normal;
                w_Child.Location = w_pLocation;
                w_Child.Size = ((MainForm4)w_Child).GetDocument().Size;
                // Each child starts where the previous one ends; with widths 300 and 400 the
                // children sit at x 0, 300 and 700.
                w_pLocation.X += w_Child.Size.Width;
            }
            this.Refresh();
        }
    }

    /// <summary>
    /// Stacks the children top to bottom at their documents' sizes, each placed below the previous
    /// one by its height.
    /// </summary>
    private void TileVertically(object sender, EventArgs e)
    {
        if (ActiveMdiChild != null)
        {
            Point w_pLocation = new Point(0, 0);
            foreach (Form w_Child in MdiChildren)
            {
                w_Child.WindowState = FormWindowState.Normal;
                w_Child.Location = w_pLocation;
                w_Child.Size = ((MainForm4)w_Child).GetDocument().Size;
                w_pLocation.Y += w_Child.Size.Height;
            }
            this.Refresh();
        }
    }

    /// <summary>
    /// Cascades the children from the top-left corner, each restored and sized to its document.
    /// </summary>
    private void CascadeWindows(object sender, EventArgs e)
    {
        if (ActiveMdiChild != null)
        {
            Point w_pLocation = new Point(0, 0);
            foreach (Form w_Child in MdiChildren)
            {
                w_Child.WindowState = FormWindowState.Normal;
                w_Child.Location = w_pLocation;
                w_Child.Size = ((MainForm4)w_Child).GetDocument().Size;
                // Each child is offset by the caption height on both axes; with a caption height
                // of 23 the children sit at 0,0, 23,23 and 46,46.
                w_pLocation.Y += SystemInformation.CaptionHeight;
                w_pLocation.X += SystemInformation.CaptionHeight;
            }
            this.Refresh();
        }
    }

    /// <summary>
    /// Minimizes every child window, but only when a child is active.
    /// </summary>
    private void MinimizeAllChildren(object sender, EventArgs e)
    {
        if (ActiveMdiChild != null)
        {
            foreach (Form w_Child in MdiChildren)
            {
                w_Child.WindowState = FormWindowState.Minimized;
            }
            this.Refresh();
        }
    }

    private void MaximizeActiveChild(object sender, EventArgs e)
    {
        if (ActiveMdiChild != null)
        {
            ActiveMdiChild.WindowState = FormWindowState.Maximized;
        }
    }

    /// <summary>
    /// Runs CascadeWindows with null arguments, which that method does not use.
    /// </summary>
    private void CascadeWindowsClick(object sender, EventArgs e)
    {
        CascadeWindows(null, null);
    }

    /// <summary>
    /// Opens help using the resource string as the help file or location.
    /// </summary>
    private void ShowHelpTopics(object sender, EventArgs e)
    {
        Help.ShowHelp(this, StringResources.Get(563434344));
    }

    /// <summary>
    /// Shows SettingsForm with its settings-changed and report-changed events routed to this form's
    /// handlers.
    /// </summary>
    private void ShowSearchDialog(object sender, EventArgs e)
    {
        SettingsForm w_Settings = new SettingsForm();
        w_Settings.AddSettingsChanged(new SettingsForm.SettingsChangedHandler(this.HandleSettingsChanged));
        w_Settings.AddReportChanged(new SettingsForm.ReportChangedHandler(this.HandleDetailChanged));
        w_Settings.ShowDialog(this);
    }

    /// <summary>
    /// Shows PrintPreviewForm, passing it the current value of SettingsHub.IsEnabledSetting.
    /// </summary>
    private void ShowLicenseDialog(object sender, EventArgs e)
    {
        PrintPreviewForm w_Preview = new PrintPreviewForm(SettingsHub.IsEnabledSetting());
        try
        {
            w_Preview.ShowDialog(this);
        }
        finally
        {
            ((IDisposable)w_Preview).Dispose();
        }
    }

    /// <summary>
    /// Runs RunRegistrationFlow; nothing else happens here.
    /// </summary>
    private void ResetLayout(object sender, EventArgs e)
    {
        RunRegistrationFlow();
    }

    private void ShowAboutProgram(object sender, EventArgs e)
    {
        ProgramInfoDialog w_Info = new ProgramInfoDialog();
        try
        {
            w_Info.ShowDialog(this);
        }
        finally
        {
            ((IDisposable)w_Info).Dispose();
        }
    }

    private void ShowTipsDialog(object sender, EventArgs e)
    {
        AboutDialog w_About = new AboutDialog();
        w_About.ShowDialog();
    }

    /// <summary>
    /// Decides whether a closing window may close, based on the close reason. Reasons other than
    /// MDI closing and user closing leave e.Cancel as it is.
    /// </summary>
    private void OnMainFormClosing(object sender, FormClosingEventArgs e)
    {
        CloseReason ceReason = e.CloseReason;
        switch (ceReason)
        {
            case CloseReason.MdiFormClosing:
                // When HasUnsavedChildren returns true, the close goes ahead with no prompt. The
                // Yes, No and Cancel question is asked only when it returns false.
                if (HasUnsavedChildren())
                {
                    e.Cancel = false;
                }
                else
                {
                    DialogResult w_Msg = MessageBoxHelper.Show(this, FormStartPosition.CenterParent, StringResources.Get(563434311), StringResources.Get(563552177), MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                    if (w_Msg == DialogResult.Yes)
                    {
                        this.SaveAllClick(null, null);
                        e.Cancel = false;
                    }
                    else if (w_Msg == DialogResult.No)
                    {
                        // No discards the changes by clearing the modified flag on each modified
                        // child before the close goes ahead.
                        if (MdiChildren != null)
                        {
                            foreach (Form w_frm in MdiChildren)
                            {
                                if (((MainForm4)w_frm).GetDocument().IsModified())
                                {
                                    ((MainForm4)w_frm).GetDocument().SetModified(false);
                                }
                            }
                        }
                        e.Cancel = false;
                    }
                    else
                    {
                        // Cancel, or closing the message box, stops the close.
                        e.Cancel = true;
                    }
                }
                break;
            case CloseReason.UserClosing:
                // For a user close, the active document decides. A modified document triggers a
                // save question, and a busy document makes the close wait until it is idle.
                ScheduleControl w_Item = GetActiveDocument();
                if (w_Item != null)
                {
                    if (w_Item.IsModified())
                    {
                        DialogResult w_Msg = MessageBoxHelper.Show(this, FormStartPosition.CenterParent, StringResources.Get(563436740), StringResources.Get(563552177), MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                        if (w_Msg == DialogResult.Yes)
                        {
                            // Yes saves the active document and returns without changing e.Cancel.
                            this.SaveActiveClick(null, null);
                            return;
                        }
                        if (w_Msg == DialogResult.No)
                        {
                            bool w_bClosed;
                            string w_sResult = null;
                            // No first asks whether the month is already closed. If that query
                            // succeeds and the month is still open, CloseMonth is called, and a
                            // CloseMonth failure is reported without stopping the close. If the
                            // query itself fails, the error is shown and the close is cancelled.
                            if (EmployeeDataAccess.IsMonthClosed(((ScheduleControl)w_Item).GetName(), (short)w_Item.GetYear(), (byte)w_Item.GetMonth(), out w_bClosed, out w_sResult))
                            {
                                if (!w_bClosed)
                                {
                                    w_sResult = null;
                                    if (!EmployeeDataAccess.CloseMonth(((ScheduleControl)w_Item).GetName(), (short)w_Item.GetYear(), (byte)w_Item.GetMonth(), out w_sResult))
                                    {
                                        MessageBoxHelper.Show(this, FormStartPosition.CenterParent, w_sResult, StringResources.Get(563574217), MessageBoxButtons.OK, MessageBoxIcon.Error);
                                    }
                                }
                            }
                            else
                            {
                                MessageBoxHelper.Show(this, FormStartPosition.CenterParent, w_sResult, StringResources.Get(563574217), MessageBoxButtons.OK, MessageBoxIcon.Error);
                                e.Cancel = true;
                            }
                            // The document is released after either outcome of the month check.
                            ReleaseDocument((ScheduleControl)w_Item);
                            return;
                        }
                        // Any answer other than Yes or No cancels the close.
                        e.Cancel = true;
                        return;
                    }
                    // A busy document cancels the close at first. After an information box, the
                    // handler waits until the busy flag clears.
                    if (w_Item.IsBusyFlag())
                    {
                        e.Cancel = true;
                        MessageBoxHelper.Show(this, FormStartPosition.CenterParent, StringResources.Get(563436635), StringResources.Get(563552177), MessageBoxButtons.OK, MessageBoxIcon.Information);
                        w_Item.SetBusyState(true);
                        // Application.DoEvents keeps processing window messages inside the loop,
                        // so the UI stays responsive and the busy flag can clear.
                        while (w_Item.IsBusyFlag())
                            Application.DoEvents();
                        w_Item.SetBusyState(false);
                        // After waiting, the close is allowed only if the document is no longer
                        // modified.
                        if (w_Item.IsModified())
                        {
                            e.Cancel = true;
                            return;
                        }
                        e.Cancel = false;
                    }
                }
                break;
        }
    }

    /// <summary>
    /// Runs after a child closes. It updates the menu and panel state for the remaining number of
    /// children, stores the closed child's state when its document was modified, and announces the
    /// active document.
    /// </summary>
    private void OnMainFormClosed(object sender, FormClosedEventArgs e)
    {
        bool bChildFormsAreClosed = (MdiChildren.Length == 0);

        SetChildrenEnabled(bChildFormsAreClosed);

        // The sender is treated as the closed MainForm4; any other sender makes the cast throw.
        ScheduleControl w_Schedule = ((MainForm4)sender).GetDocument();

        if (w_Schedule.IsModified())
        {
            ReloadTemplateList();
            StoreChildState((ScheduleControl)((MainForm4)sender).GetDocument());
        }

        NotifyActiveDocument();
    }

    /// <summary>
    /// When there are no children, the menus are updated and the toolbar, report, sidebar and grid
    /// are hidden before the menus are updated again. With children, the menus are updated once.
    /// </summary>
    private void SetChildrenEnabled(bool bNoChildren)
    {
        if (bNoChildren)
        {
            UpdateMenuState();
            HideToolbar();
            CloseReport();
            HideSidebar();
            HideGrid();
        }
        UpdateMenuState();
    }
}
