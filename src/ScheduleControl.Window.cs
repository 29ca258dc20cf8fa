using System;

/// <summary>
/// What the main window asks of a schedule document: its calendar redrawn after a change of day
/// kinds, the user it is bound to, and the handlers of the tool windows' events.
/// </summary>
internal partial class ScheduleControl
{
    private ErrorHandler refreshHandlers;

    private DataChangedHandler settingHandlers;

    /// <summary>
    /// The id of this installation's user, which the documents it opens are bound to (0 when the
    /// installation has none).
    /// </summary>
    public ProfileLock GetLockInfo()
    {
        int id = SettingsStore.GetNotify() || SettingsStore.GetCompact() ? ProfileIds.GetSecondaryId() : ProfileIds.GetPrimaryId();
        return new ProfileLock(Math.Max(id, 0));
    }

    public void AttachHandler(ErrorHandler handler)
    {
        refreshHandlers += handler;
    }

    public void AttachHandler(DataChangedHandler handler)
    {
        settingHandlers += handler;
    }

    public void AttachSecondaryHandler(ErrorHandler handler)
    {
        refreshHandlers += handler;
    }

    public void AttachSecondaryHandler(DataChangedHandler handler)
    {
        settingHandlers += handler;
    }

    /// <summary>
    /// Lays the sheet out again and repaints it.
    /// </summary>
    public void Redraw()
    {
        BuildSheet();
    }

    /// <summary>
    /// The day kinds changed: the times of every employee are worked out again.
    /// </summary>
    public void RefreshCalendar()
    {
        UpdateRoster();
        BuildSheet();
    }

    /// <summary>
    /// The whole month's calendar changed: its days go back to their kinds by the week.
    /// </summary>
    public void ReloadData()
    {
        schedule.SetPeriod(null);
        RefreshCalendar();
    }

    /// <summary>
    /// One day of the month changed its kind.
    /// </summary>
    public void ApplyChange(byte day, PageState value, DateTime start, DateTime end)
    {
        schedule.SetPeriod(new CommandItem(new DateTime(GetCalendarYear(), GetCalendarMonth(), day), value, string.Empty, false));
        RefreshCalendar();
    }

    /// <summary>
    /// The codes the report settings show changed: the cells are written again.
    /// </summary>
    public void ApplyReportSettings()
    {
        BuildSheet();
    }

    public void ResetView()
    {
        selectedDay = -1;
        BuildSheet();
    }
}

/// <summary>
/// The user a schedule document is bound to.
/// </summary>
internal sealed class ProfileLock
{
    private int userId;

    public ProfileLock(int userId)
    {
        this.userId = userId;
    }

    public int GetUserId()
    {
        return userId;
    }
}
