/*
 * Edits absence, leave and on-call entries for one employee of a schedule grid that belongs to
 * another window. Each edit reads the employee, day, hour or day range from the controls and
 * writes it through the current ScheduleControl. Entries that are cleared before an add are put
 * back if the add fails. The view then highlights the selection and either scrolls the grid panel
 * or moves the owning window so the target cells stay visible. The shared fields layout,
 * employeeIndex and dayType hold the current selection. The created flag stays false until
 * OnFormLoad finishes, and again while SwitchSchedule and SwitchScheduleList rebuild the lists, so
 * the handlers skip highlighting and scrolling during those phases. An AugmentedDaySchedule
 * switches the window into an on-call mode with two entry kinds and no range group; any other
 * schedule gets the full leave list.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Grafik;

/// <summary>
/// Keeps one schedule (layout) and one employee row (employeeIndex) current at a time, and every
/// edit, highlight and scroll works on that pair. The pair is replaced as a whole by
/// SwitchSchedule, and layout is set to null when that control is disposed.
/// </summary>
internal sealed class LeaveRequestForm2 : Form
{
    #region Events

    /// <summary>
    /// Zdarzenie wywoływane, gdy w oknie zostaje naciśnięty klawisz.
    /// </summary>
    private KeyEventHandler keyDownEvent;

    /// <summary>
    /// Zdarzenie wywoływane, gdy w oknie zostaje zwolniony klawisz.
    /// </summary>
    private KeyEventHandler keyUpEvent;

    #endregion


    #region Fields

    /// <summary>
    /// Okno szczegółów.
    /// </summary>
    private PreviewForm detailsDialog;

    /// <summary>
    /// Aktualnie wyświetlany grafik.
    /// </summary>
    private ScheduleControl layout;

    /// <summary>
    /// Dostępne grafiki.
    /// </summary>
    private ScheduleControl[] layouts;

    /// <summary>
    /// Indeks wyświetlanego pracownika.
    /// </summary>
    private int employeeIndex;

    /// <summary>
    /// Informacja o tym, czy okno zostało w pełni utworzone.
    /// </summary>
    private bool created;

    /// <summary>
    /// Rodzaj dyżuru używany przez listę typów.
    /// </summary>
    private ViewMode dayType;

    #endregion


    #region Designer fields

    /// <summary>
    /// Designer container, disposed in Dispose only when it is not null.
    /// </summary>
    private System.ComponentModel.IContainer components = null;
    /// <summary>
    /// Departure reason: the only radio button that enables the hour spinners and sends range edits
    /// through AddTrip with full date-times.
    /// </summary>
    private StyledRadioButton wylotRadioBtn;
    private StyledRadioButton opiekaRadioBtn;
    private StyledRadioButton chorobowyRadioBtn;
    private StyledRadioButton urlopRadioBtn;
    private StyledButton cancelBut;
    private StyledButton blockRangeBtn;
    private Label userLab;
    /// <summary>
    /// Lists employee names in row order from GetEmployeeName, so its SelectedIndex is used
    /// directly as the row index kept in employeeIndex.
    /// </summary>
    private StyledComboBox dayCmb;
    private StyledRadioButton dodUrlopRadioBtn;
    private StyledRadioButton badaniaRadioBtn;
    /// <summary>
    /// Last day of the range. Its minimum is 1 and its maximum is set to the schedule's day count.
    /// OnEndDayChanged keeps it at or above the first day.
    /// </summary>
    private StyledNumericUpDown toChatUpDown;
    /// <summary>
    /// First day of the range, bounded like the last day. OnStartDayChanged keeps the last day from
    /// falling below it.
    /// </summary>
    private StyledNumericUpDown fromChatUpDown;
    /// <summary>
    /// End hour of a departure, 0 to 23 in the designer. OnEndHourChanged raises its minimum to 1
    /// while the range covers a single day.
    /// </summary>
    private StyledNumericUpDown endHourUpDown;
    /// <summary>
    /// Start hour of a departure. OnStartHourChanged lowers its maximum to 22 while the range
    /// covers a single day, which leaves room for a later end hour.
    /// </summary>
    private StyledNumericUpDown startHourUpDown;
    private Label toDayLab;
    private Label fromDayLab;
    private Label endHoursLab;
    private Label startHoursLab;
    private GroupPanel typGroupBox;
    private Label dayLab;
    private Label hoursLab;
    private Label hourLab;
    private Label leaveTypeLab;
    private StyledButton setLeaveBtn;
    private Label startTimeLab;
    private StyledButton resetCellBtn;
    private StyledButton deleteRowBtn;
    private StyledRadioButton macierzynskiRadioBtn;
    private StyledRadioButton bezplatnyRadioBtn;
    private StyledRadioButton wychowawczeRadioBtn;
    /// <summary>
    /// Start time of a single-cell entry. Its date part is kept on the selected day of the
    /// schedule's month, and only its hour and minute reach TryAddLeave.
    /// </summary>
    private StyledDateTimePicker lenghtDayStart;
    /// <summary>
    /// Length in hours of a single-cell entry. It is filled from a slot's length and locked
    /// whenever the chosen hour has a known slot.
    /// </summary>
    private StyledComboBox chatHoursCmb;
    /// <summary>
    /// Hour code of a single-cell entry. OnHourChanged and TryAddLeave parse its text as a number,
    /// and SelectHour maps hours 1 to 24 onto its indexes 0 to 23.
    /// </summary>
    private StyledComboBox chatStartCmb;
    /// <summary>
    /// Day of the month for single-cell edits, with items from 1 to the schedule's day count. Its
    /// item count also serves as the day count in the stepping methods.
    /// </summary>
    private StyledComboBox chatLengthCmb;
    /// <summary>
    /// Holds the BuildDescription text of each schedule in layouts, in the same order. FindSchedule
    /// maps a chosen text back to its schedule.
    /// </summary>
    private StyledComboBox grafikCmb;
    private Label grafikLab;
    private StyledButton previewBtn;
    /// <summary>
    /// Range-edit group holding the reason radios, the day and hour spinners and the block and
    /// apply buttons. It is disabled in on-call mode.
    /// </summary>
    protected GroupPanel groupReasons;
    /// <summary>
    /// Holds LeaveOption items. SelectedItem is cast to LeaveOption wherever the chosen kind is
    /// read.
    /// </summary>
    protected StyledComboBox comboLeaveType;

    #endregion


    #region Constructors

    /// <summary>
    /// Fills the employee and day lists from the given schedule while created is still false, so no
    /// handler highlights or scrolls yet. A ScheduleEntry3 cell preselects its row and day in both
    /// the single-cell and the range controls. Any other cell is matched by its text against the
    /// employee names. The schedule list is filled last.
    /// </summary>
    public LeaveRequestForm2(ScheduleControl l, GridCell d, ScheduleControl[] layouts)
    {
        InitializeComponent();
        this.layout = l;
        // Subscribed so OnLayoutDisposed can clear the field. SwitchSchedule and
        // SwitchScheduleList move this subscription to each new schedule.
        this.layout.Disposed += new EventHandler(this.OnLayoutDisposed);
        this.layouts = layouts;

        int i;

        for (i = 0; i < l.GetEmployeeCount(); i++)
        {
            dayCmb.Items.Add(l.GetEmployeeName(i));
        }

        // The range spinners cannot go past the last day of the month. SwitchSchedule resets this
        // bound for a schedule with another day count.
        toChatUpDown.Maximum = layout.GetSchedule().GetDayCount();
        fromChatUpDown.Maximum = layout.GetSchedule().GetDayCount();

        for (i = 1; i <= layout.GetSchedule().GetDayCount(); i++)
        {
            chatLengthCmb.Items.Add(i);
        }

        // Example: a cell in row 2 on day 14 selects the third employee, sets both range ends to
        // 14 and puts 14 into the day list's text.
        if (d is ScheduleEntry3)
        {
            dayCmb.SelectedIndex = ((ScheduleEntry3)d).GetRow();
            this.employeeIndex = ((ScheduleEntry3)d).GetRow();

            fromChatUpDown.Value = ((ScheduleEntry3)d).GetDay();
            toChatUpDown.Value = ((ScheduleEntry3)d).GetDay();
            chatLengthCmb.Text = ((ScheduleEntry3)d).GetDay().ToString();
        }
        else
        {
            // Selection is by the cell's text. If no name matches, nothing is selected, and
            // employeeIndex takes the resulting -1, which UpdateSelection treats as nothing to
            // highlight.
            dayCmb.SelectedItem = d.GetText();
            this.employeeIndex = dayCmb.SelectedIndex;
            chatLengthCmb.Text = StringResources.Get(563544565);
        }

        if (d is ScheduleEntry3)
        {
            DetectViewMode((ScheduleEntry3)d);
        }

        // SelectedItem is assigned on every pass, but it takes effect only once the current
        // schedule's description is among the items. OnScheduleSelected returns at once here
        // because created is false.
        for (i = 0; i < layouts.Length; i++)
        {
            grafikCmb.Items.Add(layouts[i].BuildDescription());
            grafikCmb.SelectedItem = layout.BuildDescription();
        }
    }

    #endregion


    #region Methods

    /// <summary>
    /// The window forwards key events from itself and its controls through FormKeyDown and
    /// FormKeyUp to handlers added here. They are kept in private delegate fields.
    /// </summary>
    public void AddKeyDownHandler(KeyEventHandler value)
    {
        keyDownEvent += value;
    }

    public void RemoveKeyDownHandler(KeyEventHandler value)
    {
        keyDownEvent -= value;
    }

    public void AddKeyUpHandler(KeyEventHandler value)
    {
        keyUpEvent += value;
    }

    public void RemoveKeyUpHandler(KeyEventHandler value)
    {
        keyUpEvent -= value;
    }

    /// <summary>
    /// Returns the row used for all edits. It is -1 when the roster is empty or when no name
    /// matched.
    /// </summary>
    public int GetSelectedIndex()
    {
        return this.employeeIndex;
    }

    public ScheduleControl GetSchedule()
    {
        return layout;
    }

    /// <summary>
    /// Switches to another schedule and keeps the chosen employee name, day and range as far as the
    /// new schedule allows.
    /// </summary>
    public void ChangeSchedule(ScheduleControl layout)
    {
        SwitchSchedule(layout);
    }

    /// <summary>
    /// Replaces both the schedule and the list offered in the schedule combo. A null schedule or an
    /// empty list disables the window.
    /// </summary>
    public void ChangeScheduleList(ScheduleControl layout, ScheduleControl[] layouts)
    {
        SwitchScheduleList(layout, layouts);
    }

    /// <summary>
    /// Moves the window to a grid cell. A ScheduleEntry3 cell sets the on-call kind first, so the
    /// highlight drawn in SelectCell uses it.
    /// </summary>
    public void ChangeSlot(GridCell d)
    {
        if (d is ScheduleEntry3)
        {
            DetectViewMode((ScheduleEntry3)d);
        }

        SelectCell(d);
    }

    /// <summary>
    /// Like ChangeSlot, but it also presets the hour, start time, length and entry kind.
    /// </summary>
    public void ApplyLeaveDetails(GridCell d, int hour, DateTime start, TimeSpan length, AbsenceKind type)
    {
        if (d is ScheduleEntry3)
        {
            DetectViewMode((ScheduleEntry3)d);
        }

        SelectCell(d, hour, start, length, type);
    }

    /// <summary>
    /// Odświeża dane okna na podstawie bieżącego grafiku.
    /// </summary>
    public void ReloadData()
    {
        RefreshData();
    }

    /// <summary>
    /// Wybiera kolejny dzień.
    /// </summary>
    public void SelectNextDay()
    {
        // Steps the day list forward and wraps around: with 30 days, day 30 becomes 1. The new
        // selection raises OnDayChanged, which moves the highlight.
        int count = chatLengthCmb.Items.Count;
        int day = (int)chatLengthCmb.SelectedItem;
        int next = (day < count) ? (day + 1) : 1;
        chatLengthCmb.SelectedItem = next;
    }

    /// <summary>
    /// Raises the first day of the range (fromChatUpDown) by one and stops at the day count.
    /// OnStartDayChanged then pulls the last day up if needed.
    /// </summary>
    public void IncrementEndDay()
    {
        int count = chatLengthCmb.Items.Count;
        int day = (int)fromChatUpDown.Value;
        if (day < count)
        {
            day++;
        }
        fromChatUpDown.Value = day;
    }

    /// <summary>
    /// Raises the last day of the range (toChatUpDown) by one and stops at the day count taken from
    /// the day list.
    /// </summary>
    public void IncrementStartDay()
    {
        int count = chatLengthCmb.Items.Count;
        int day = (int)toChatUpDown.Value;
        if (day < count)
        {
            day++;
        }
        toChatUpDown.Value = day;
    }

    /// <summary>
    /// Wybiera poprzedni dzień.
    /// </summary>
    public void PositionHorizontal()
    {
        // Steps the day list back and wraps around: day 1 becomes the last day of the month.
        int count = chatLengthCmb.Items.Count;
        int day = (int)chatLengthCmb.SelectedItem;
        int previous = (day > 1) ? (day - 1) : count;
        chatLengthCmb.SelectedItem = previous;
    }

    public void DecrementStartDay()
    {
        // Lowers the first day of the range by one, but not below 1.
        int day = (int)fromChatUpDown.Value;
        if (day > 1)
        {
            day--;
        }
        fromChatUpDown.Value = day;
    }

    public void DecrementEndDay()
    {
        // Lowers the last day of the range by one, but not below 1. OnEndDayChanged pulls the
        // first day down when the last day would pass it.
        int day = (int)toChatUpDown.Value;
        if (day > 1)
        {
            day--;
        }
        toChatUpDown.Value = day;
    }

    /// <summary>
    /// Przesuwa zakres dni o jeden dzień wstecz.
    /// </summary>
    public void DecrementBothDays()
    {
        // The first day moves before the last day. If the last day were lowered first while both
        // are equal, OnEndDayChanged would pull the first day down as well, and the second step
        // would shift it twice. Example: a 5–5 range becomes 4–4. Nothing moves when the range
        // already starts on day 1.
        int day = (int)fromChatUpDown.Value;
        if (day > 1)
        {
            day--;
            fromChatUpDown.Value = day;
            day = (int)toChatUpDown.Value;
            toChatUpDown.Value = day - 1;
        }
    }

    /// <summary>
    /// Przesuwa zakres dni o jeden dzień naprzód.
    /// </summary>
    public void IncrementBothDays()
    {
        // The last day moves first, for the mirror reason. Raising the first day first on a 5–5
        // range would make OnStartDayChanged push the last day to 6 before it is raised again.
        // Nothing moves when the range already ends on the last day.
        int count = chatLengthCmb.Items.Count;
        int day = (int)toChatUpDown.Value;
        if (day < count)
        {
            day++;
            toChatUpDown.Value = day;
            day = (int)fromChatUpDown.Value;
            fromChatUpDown.Value = day + 1;
        }
    }

    /// <summary>
    /// Wybiera kolejnego pracownika.
    /// </summary>
    public void SelectNextEmployee()
    {
        // Works in 1-based positions and wraps around: with 5 names, position 5 goes back to 1.
        // With no selection (index -1) the first name is chosen.
        int count = dayCmb.Items.Count;
        int n = dayCmb.SelectedIndex + 1;
        int k = (n < count) ? (n + 1) : 1;
        dayCmb.SelectedIndex = k - 1;
    }

    /// <summary>
    /// Wybiera poprzedniego pracownika.
    /// </summary>
    public void SelectPreviousEmployee()
    {
        // Wraps the other way: position 1 goes to the last name. With no selection the position is
        // 0, so the last name is chosen as well.
        int count = dayCmb.Items.Count;
        int n = dayCmb.SelectedIndex + 1;
        int k = (n > 1) ? (n - 1) : count;
        dayCmb.SelectedIndex = k - 1;
    }

    public void SelectHour(int hour)
    {
        // Hours outside 1 to 24 are ignored. A valid hour selects item hour − 1, which runs
        // OnHourChanged to load that hour's slot times, and then the entry is written at once.
        if ((hour < 1) || (hour > 24))
        {
            return;
        }

        chatStartCmb.SelectedIndex = hour - 1;
        ApplySelectedLeave();
    }

    public void ApplySelectedLeave()
    {
        // Runs the same code as the set button. The handler does not read the null sender and
        // arguments.
        OnSetLeaveClick(null, null);
    }

    public void ResetSelectedCell()
    {
        // Runs the same code as the reset button, with null sender and arguments.
        OnResetCellClick(null, null);
    }

    public void BlockRange()
    {
        // The spinners hold day numbers from 1 to the day count, which fit in a byte. A reversed
        // range raises an exception with a resource message before anything is removed.
        byte start = (byte)fromChatUpDown.Value;
        byte end = (byte)toChatUpDown.Value;

        if (end < start)
        {
            throw new Exception(StringResources.Get(563413790));
        }

        // Removes the employee's entries from the first to the last day inclusive, then brings the
        // range into view horizontally.
        layout.RemoveDays(employeeIndex, start, end);
        ScrollToSelection(ViewRefreshKind.Range);
        Owner.Activate();
    }

    /// <summary>
    /// Saves and clears the employee's cells in the range so a new absence can be written over
    /// them. Only the day part of first and last is used, so both must lie in the schedule's month.
    /// Empty cells are skipped. Callers put the returned entries back with PutEntry when the add
    /// fails. Example: days 3 to 5 with entries on days 3 and 5 return two entries and clear all
    /// three days.
    /// </summary>
    private List<ScheduleEntry2> TakeEntries(int row, DateTime first, DateTime last)
    {
        byte start = (byte)first.Day;
        byte end = (byte)last.Day;
        List<ScheduleEntry2> ret = new List<ScheduleEntry2>(end - start + 1);

        for (byte day = start; day <= end; day++)
        {
            ScheduleEntry2 cell = layout.GetEntry(row, day);

            if (cell != null)
            {
                ret.Add(cell);
            }
        }

        // Clearing comes after the loop, so every entry is read before the days are emptied.
        layout.ClearDays(row, start, end);

        return ret;
    }

    /// <summary>
    /// Usuwa wszystkie wpisy wybranego pracownika.
    /// </summary>
    public void DeleteSelected()
    {
        // Clears every day of the selected employee. OnHourChanged then reloads the slot times for
        // the chosen hour.
        layout.ClearEmployeeDays(employeeIndex);
        OnHourChanged(null, null);
        Owner.Activate();
    }

    /// <summary>
    /// Wprowadza wybrany typ nieobecności w zakresie dni.
    /// </summary>
    public void ApplyRangeEdit()
    {
        // The busy state and wait cursor stay on until one of the SetListening(false) calls below,
        // which exist on both the early-return path and the normal path.
        SetListening(true);

        // Both ends combine the schedule's year and month with the spinner's day and hour, so the
        // order check below compares the hours as well as the days.
        DateTime start = new DateTime(layout.GetYear(), layout.GetMonth(), (int)fromChatUpDown.Value, (int)startHourUpDown.Value, 0, 0);
        DateTime end = new DateTime(layout.GetYear(), layout.GetMonth(), (int)toChatUpDown.Value, (int)endHourUpDown.Value, 0, 0);

        if (end < start)
        {
            throw new Exception(StringResources.Get(563413790));
        }

        if (wylotRadioBtn.Checked && start == end && endHourUpDown.Value < startHourUpDown.Value)
        {
            endHourUpDown.Value = startHourUpDown.Value;
        }

        // The kind comes from the radio buttons, not from comboLeaveType.
        AbsenceKind type;
        GetLeaveType(out type);
        // The range is emptied before the add, and entries keeps what was there so every failing
        // path can restore it.
        List<ScheduleEntry2> entries = TakeEntries(employeeIndex, start, end);

        // A departure needs a positive span. Equal start and end date-times show a warning,
        // restore the saved entries and stop without calling AddTrip.
        if (wylotRadioBtn.Checked)
        {
            if (start == end && startHourUpDown.Value == endHourUpDown.Value)
            {
                string message = StringResources.Get(563416223);
                MessageBoxHelper.Show(this, FormStartPosition.CenterParent, message, StringResources.Get(563551584), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);

                foreach (ScheduleEntry2 entry in entries)
                {
                    layout.PutEntry(employeeIndex, entry);
                }

                SetListening(false);
                return;
            }

            // Departures use the full start and end with hours. Other types go through AddAbsence
            // with day numbers only and a Recurrence of the radio-selected type.
            if (!layout.AddTrip(employeeIndex, start, end, layouts))
            {
                foreach (ScheduleEntry2 entry in entries)
                {
                    layout.PutEntry(employeeIndex, entry);
                }
            }
        }
        else if (!layout.AddAbsence(employeeIndex, (byte)start.Day, (byte)end.Day, new Recurrence(type), layouts))
        {
            foreach (ScheduleEntry2 entry in entries)
            {
                layout.PutEntry(employeeIndex, entry);
            }
        }

        // Whatever the outcome, the range is brought into view before the busy state ends.
        ScrollToSelection(ViewRefreshKind.Range);
        SetListening(false);
        Owner.Activate();
    }

    public void CloseForm()
    {
        Close();
    }

    /// <summary>
    /// Ustawia listę typów na wskazany typ zmiany.
    /// </summary>
    /// <param name="type">Typ zmiany.</param>
    public void SelectLeaveType(AbsenceKind type)
    {
        // Scans the items in list order and stops at the first LeaveOption of the given category,
        // then sets the combo text to its label. When no option matches, the combo is left as it
        // was.
        LeaveOption option;

        foreach (object o in comboLeaveType.Items)
        {
            if (o != null && o is LeaveOption)
            {
                option = (LeaveOption)o;

                if (option.Category == type)
                {
                    comboLeaveType.Text = option.Label;
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Refills the kind list for the current schedule's mode: two on-call kinds for an
    /// AugmentedDaySchedule, and the full leave list otherwise.
    /// </summary>
    public void OnOwnerSwitch()
    {
        if (layout is AugmentedDaySchedule)
        {
            FillOnCallTypes();
            return;
        }

        FillLeaveTypes();
    }

    /// <summary>
    /// Zaznacza przycisk odpowiadający wskazanemu typowi zmiany.
    /// </summary>
    /// <param name="type">Typ zmiany.</param>
    public void CheckLeaveType(AbsenceKind type)
    {
        // Maps a kind onto its radio button. Kinds without a button, such as the day-off and
        // on-call kinds, fall to the default branch and change no radio.
        switch (type)
        {
            case AbsenceKind.URLOP:
                urlopRadioBtn.Checked = true;
                break;

            case AbsenceKind.DOD_URLOP:
                dodUrlopRadioBtn.Checked = true;
                break;

            case AbsenceKind.BADANIA:
                badaniaRadioBtn.Checked = true;
                break;

            case AbsenceKind.URLOP_MACIERZYŃSKI:
                macierzynskiRadioBtn.Checked = true;
                break;

            case AbsenceKind.URLOP_WYCHOWAWCZY:
                wychowawczeRadioBtn.Checked = true;
                break;

            case AbsenceKind.CHOROBOWE:
                chorobowyRadioBtn.Checked = true;
                break;

            case AbsenceKind.CareLeave:
                opiekaRadioBtn.Checked = true;
                break;

            case AbsenceKind.WYLOT:
                wylotRadioBtn.Checked = true;
                break;

            case AbsenceKind.URLOP_BEZPŁATNY:
                bezplatnyRadioBtn.Checked = true;
                break;

            default:
                break;
        }
    }

    private void OnFormLoad(object sender, EventArgs e)
    {
        // The form and its input controls take their back colors from the application settings
        // each time the window loads.
        BackColor = Grafik.Properties.Settings.Default.BackColor;
        dayCmb.BackColor = Grafik.Properties.Settings.Default.BackColorControl;
        comboLeaveType.BackColor = Grafik.Properties.Settings.Default.BackColorControl;
        toChatUpDown.BackColor = Grafik.Properties.Settings.Default.BackColorControl;
        fromChatUpDown.BackColor = Grafik.Properties.Settings.Default.BackColorControl;
        endHourUpDown.BackColor = Grafik.Properties.Settings.Default.BackColorControl;
        startHourUpDown.BackColor = Grafik.Properties.Settings.Default.BackColorControl;
        chatHoursCmb.BackColor = Grafik.Properties.Settings.Default.BackColorControl;
        chatStartCmb.BackColor = Grafik.Properties.Settings.Default.BackColorControl;
        chatLengthCmb.BackColor = Grafik.Properties.Settings.Default.BackColorControl;
        grafikCmb.BackColor = Grafik.Properties.Settings.Default.BackColorControl;

        // Moves the window to the position saved by FormLocationChanged. Banner placement below
        // may then override it.
        RestoreLocation();

        TimeSlot shift;

        // An empty hour means nothing preset the cell, so the roster's default time slot, if it has
        // one, fills hour, start time and length. The day text must hold a number for Convert.ToInt32.
        if (chatStartCmb.Text == string.Empty)
        {
            shift = layout.GetCalendarData().GetEarliestSlot();
            if (shift != null)
            {
                chatStartCmb.Text = shift.Code.ToString();
                lenghtDayStart.Value = new DateTime(layout.GetYear(), layout.GetMonth(), Convert.ToInt32(chatLengthCmb.Text), shift.Duration.Hours, shift.Duration.Minutes, 0);
                chatHoursCmb.Text = ((int)new TimeSpan(0, shift.Count, 0).TotalHours).ToString();
            }
        }

        // From here on the handlers do their full work. The presets above ran while created was
        // false, so they did not highlight or scroll.
        created = true;
        ScrollToSelection(ViewRefreshKind.Row);

        // With the banner setting on, the window is placed next to the selected row instead of at
        // the saved position.
        if (SettingsStore.GetShowBanner())
        {
            Location_SettingsChanged();
        }

        // The drop-down is widened to the longest schedule description, and is at least 100 pixels
        // wide.
        int max = GetComboWidth();
        grafikCmb.DropDownWidth = max;

        // Under a LeaveRequestForm owner, the schedule cannot be switched from this window.
        if (Owner is LeaveRequestForm)
        {
            grafikCmb.Enabled = false;
        }

        if (layout is AugmentedDaySchedule)
        {
            ShowOnCallMode();
        }
        else
        {
            ShowStandardMode();
        }

        // The starting selection is highlighted after the mode has filled the kind list, because
        // UpdateSelection may change the on-call index.
        UpdateSelection();
        Owner.Activate();
    }

    private void OnFormClosed(object sender, FormClosedEventArgs e)
    {
        // layout is null once the schedule control was disposed. The highlight is cleared only on a
        // live schedule with employees.
        if (layout != null && layout.GetRosterCount() > 0)
        {
            layout.ClearHighlight();
        }
    }

    private void OnCancelClick(object sender, EventArgs e)
    {
        Close();
    }

    /// <summary>
    /// Acts only on a real change after load. Other methods set employeeIndex before
    /// dayCmb.SelectedIndex, so a selection made in code that already matches it skips the refresh
    /// here.
    /// </summary>
    private void OnEmployeeChanged(object sender, EventArgs e)
    {
        if (created && this.employeeIndex != dayCmb.SelectedIndex)
        {
            this.employeeIndex = dayCmb.SelectedIndex;
            UpdateSelection();
            ScrollToSelection(ViewRefreshKind.Row);

            if (SettingsStore.GetShowBanner())
            {
                Location_SettingsChanged();
            }
        }

        // Created is the WinForms flag for an existing window handle and is separate from the
        // created field. Activation waits until the window exists.
        if (this.Created)
        {
            Owner.Activate();
        }
    }

    private void OnDepartureCheckedChanged(object sender, EventArgs e)
    {
        // The hour controls are needed only by departures, which pass full date-times to AddTrip;
        // the other reasons use day numbers alone.
        if (wylotRadioBtn.Checked)
        {
            startHoursLab.Enabled = true;
            endHoursLab.Enabled = true;
            startHourUpDown.Enabled = true;
            endHourUpDown.Enabled = true;
        }
        else
        {
            startHoursLab.Enabled = false;
            endHoursLab.Enabled = false;
            startHourUpDown.Enabled = false;
            endHourUpDown.Enabled = false;
        }

        ScrollToSelection(ViewRefreshKind.Range);
        Owner.Activate();
    }

    /// <summary>
    /// Any change of reason redraws the range view and gives focus back to the owner.
    /// </summary>
    private void OnTypeCheckedChanged(object sender, EventArgs e)
    {
        ScrollToSelection(ViewRefreshKind.Range);
        Owner.Activate();
    }

    /// <summary>
    /// Also wired to the hours combo and the start-time picker. In on-call mode the chosen kind
    /// sets dayType: the paid on-call kind gives PaidBreak and the other gives Break.
    /// UpdateSelection then keeps the combo index in line with dayType. That may call back here
    /// once more, but with matching values.
    /// </summary>
    private void OnLeaveTypeChanged(object sender, EventArgs e)
    {
        if ((layout is AugmentedDaySchedule) && created)
        {
            AbsenceKind type = ((LeaveOption)comboLeaveType.SelectedItem).Category;

            if (type == AbsenceKind.DYZUR_PLATNY)
            {
                dayType = ViewMode.PaidBreak;
            }
            else
            {
                dayType = ViewMode.Break;
            }

            UpdateSelection();
        }

        ScrollToSelection(ViewRefreshKind.Cell);

        if (this.Created)
        {
            Owner.Activate();
        }
    }

    /// <summary>
    /// Keeps the range ordered after the first day moves. Example: raising the first day to 12
    /// while the last day is 11 sets the last day to 12, and the nested OnEndDayChanged then sees
    /// equal days and changes nothing. On a single-day range the end hour is raised to the start
    /// hour.
    /// </summary>
    private void OnStartDayChanged(object sender, EventArgs e)
    {
        if (!created)
        {
            return;
        }

        if (toChatUpDown.Value < fromChatUpDown.Value)
        {
            toChatUpDown.Value = fromChatUpDown.Value;
        }

        if ((toChatUpDown.Value == fromChatUpDown.Value) && (startHourUpDown.Value > endHourUpDown.Value))
        {
            endHourUpDown.Value = startHourUpDown.Value;
        }

        UpdateSelection();
        ScrollToSelection(ViewRefreshKind.Range);
        Owner.Activate();
    }

    /// <summary>
    /// Mirror of OnStartDayChanged. A last day below the first day pulls the first day down, and on
    /// a single-day range a start hour above the end hour is lowered to it.
    /// </summary>
    private void OnEndDayChanged(object sender, EventArgs e)
    {
        if (!created)
        {
            return;
        }

        if (toChatUpDown.Value < fromChatUpDown.Value)
        {
            fromChatUpDown.Value = toChatUpDown.Value;
        }

        if ((toChatUpDown.Value == fromChatUpDown.Value) && (endHourUpDown.Value < startHourUpDown.Value))
        {
            startHourUpDown.Value = endHourUpDown.Value;
        }

        UpdateSelection();
        ScrollToSelection(ViewRefreshKind.Range);
        Owner.Activate();
    }

    /// <summary>
    /// On a single-day range the start hour tops out at 22 and the end hour is kept at least one
    /// hour later. Example: start 15 with end 14 sets end to 16. When the end hour is 23, nothing
    /// is pushed. Across several days the start may go up to 23.
    /// </summary>
    private void OnStartHourChanged(object sender, EventArgs e)
    {
        if (!created)
        {
            return;
        }

        if (fromChatUpDown.Value == toChatUpDown.Value)
        {
            startHourUpDown.Maximum = 22;

            if (((startHourUpDown.Value + 1) > endHourUpDown.Value) && (endHourUpDown.Value < 23))
            {
                endHourUpDown.Value = startHourUpDown.Value + 1;
            }
        }
        else
        {
            startHourUpDown.Maximum = 23;
        }

        UpdateSelection();
        ScrollToSelection(ViewRefreshKind.Range);
        Owner.Activate();
    }

    /// <summary>
    /// Mirror rule for the end hour. On a single-day range it is at least 1, and the start is kept
    /// one hour earlier. Example: end 5 with start 7 sets start to 4. When the start is 0, nothing
    /// is pulled. Across several days the end may be 0.
    /// </summary>
    private void OnEndHourChanged(object sender, EventArgs e)
    {
        if (!created)
        {
            return;
        }

        if (fromChatUpDown.Value == toChatUpDown.Value)
        {
            endHourUpDown.Minimum = 1;

            if (((endHourUpDown.Value - 1) < startHourUpDown.Value) && (startHourUpDown.Value > 0))
            {
                startHourUpDown.Value = endHourUpDown.Value - 1;
            }
        }
        else
        {
            endHourUpDown.Minimum = 0;
        }

        UpdateSelection();
        ScrollToSelection(ViewRefreshKind.Range);
        Owner.Activate();
    }

    /// <summary>
    /// Wired to the day list. After moving the highlight, the start-time picker keeps its clock
    /// time but takes the new day. The day text must parse as a number.
    /// </summary>
    private void OnDayChanged(object sender, EventArgs e)
    {
        if (!created)
        {
            return;
        }

        UpdateSelection();
        ScrollToSelection(ViewRefreshKind.Cell);

        int day = Convert.ToInt32(chatLengthCmb.Text);
        lenghtDayStart.Value = new DateTime(layout.GetYear(), layout.GetMonth(), day, lenghtDayStart.Value.Hour, lenghtDayStart.Value.Minute, 0);

        if (this.Created)
        {
            Owner.Activate();
        }
    }

    /// <summary>
    /// Wired to the hour list, and also called after each edit to reload the times. The hour and
    /// day texts must parse as numbers. When the calendar data has no slot for the hour, the
    /// schedule's own shift slot is tried: if one is found it fills and locks start and length,
    /// otherwise both are unlocked for manual entry.
    /// </summary>
    private void OnHourChanged(object sender, EventArgs e)
    {
        if (!created)
        {
            return;
        }

        int start = Convert.ToInt32(chatStartCmb.Text);
        int day = Convert.ToInt32(chatLengthCmb.Text);

        if (!layout.GetCalendarData().HasSlot(start))
        {
            ShiftSlot slot = layout.FindSlot(start);

            if (slot != null)
            {
                lenghtDayStart.Value = new DateTime(layout.GetYear(), layout.GetMonth(), day, slot.Start.Hours, slot.Start.Minutes, 0);
                lenghtDayStart.Enabled = false;
                chatHoursCmb.Text = ((int)slot.Duration.TotalHours).ToString();
                chatHoursCmb.Enabled = false;
            }
            else
            {
                lenghtDayStart.Enabled = true;
                chatHoursCmb.Enabled = true;
            }
        }
        else
        {
            // For calendar slots, Duration holds the clock time and Count the length in minutes.
            // Example: Count 450 gives 7.5 hours, which is truncated to 7.
            TimeSlot shift = layout.GetCalendarData().FindSlot(start);
            lenghtDayStart.Value = new DateTime(layout.GetYear(), layout.GetMonth(), day, shift.Duration.Hours, shift.Duration.Minutes, 0);
            chatHoursCmb.Text = ((int)new TimeSpan(0, shift.Count, 0).TotalHours).ToString();
            lenghtDayStart.Enabled = false;
            chatHoursCmb.Enabled = false;
        }

        ScrollToSelection(ViewRefreshKind.Cell);

        if (this.Created)
        {
            Owner.Activate();
        }
    }

    private void OnApplyRangeClick(object sender, EventArgs e)
    {
        ApplyRangeEdit();
    }

    private void OnBlockClick(object sender, EventArgs e)
    {
        BlockRange();
    }

    /// <summary>
    /// Writes one entry for the selected employee and day. In on-call mode the cell is replaced by
    /// a newly created on-call or paid on-call entry. In standard mode the current entry is saved
    /// and the day emptied. If the add then fails, the saved or created entry is put back. On
    /// success the day list moves to the next day and wraps at the end of the month.
    /// </summary>
    private void OnSetLeaveClick(object sender, EventArgs e)
    {
        SetListening(true);

        bool added;
        ScheduleEntry2 entry;
        byte day = Convert.ToByte(chatLengthCmb.Text);
        AbsenceKind type = ((LeaveOption)comboLeaveType.SelectedItem).Category;

        if (layout is AugmentedDaySchedule)
        {
            if (type == AbsenceKind.OnCall)
            {
                entry = ((AugmentedDaySchedule)layout).CreateOnCall(employeeIndex, day);
            }
            else
            {
                entry = ((AugmentedDaySchedule)layout).CreatePaidOnCall(employeeIndex, day);
            }
        }
        else
        {
            entry = layout.GetEntry(employeeIndex, day);
        }

        // On-call mode writes the created entry into the day, while standard mode removes the day
        // before the add.
        if (layout is AugmentedDaySchedule)
        {
            layout.SetDay(employeeIndex, day, entry);
        }
        else
        {
            layout.RemoveDay(employeeIndex, day);
        }

        // The two day-off kinds go through AddDayOff with no time. Every other kind, including
        // None2 at index 0, goes through AddShift with the chosen hour and times.
        if (type == AbsenceKind.WOLNE_ZA_SOBOTE || type == AbsenceKind.WOLNE_ZA_NIEDZIELE)
        {
            added = TryAddDayOff(type);
        }
        else
        {
            added = TryAddLeave(type);
        }

        // Only a non-null entry can be put back.
        if (entry != null && !added)
        {
            layout.PutEntry(employeeIndex, entry);
        }

        // Slot times and view are refreshed, and the busy state ends, before the day list
        // advances.
        OnHourChanged(null, null);
        ScrollToSelection(ViewRefreshKind.Cell);
        SetListening(false);

        if (added)
        {
            SelectNextDay();
        }

        Owner.Activate();
    }

    /// <summary>
    /// Resets one cell. In on-call mode the day gets whichever on-call entry CreateOnCallEntry
    /// allows, possibly null. In standard mode the day is removed.
    /// </summary>
    private void OnResetCellClick(object sender, EventArgs e)
    {
        if (layout is AugmentedDaySchedule)
        {
            byte day = Convert.ToByte(chatLengthCmb.Text);
            ScheduleEntry2 entry = CreateOnCallEntry((AugmentedDaySchedule)layout, employeeIndex, day);
            layout.SetDay(employeeIndex, day, entry);
        }
        else
        {
            layout.RemoveDay(employeeIndex, Convert.ToByte(chatLengthCmb.Text));
        }

        OnHourChanged(null, null);
        ScrollToSelection(ViewRefreshKind.Cell);
        Owner.Activate();
    }

    private void OnDeleteClick(object sender, EventArgs e)
    {
        DeleteSelected();
    }

    /// <summary>
    /// Ignores changes during setup and a reselection of the current schedule. A description that
    /// matches no schedule also changes nothing.
    /// </summary>
    private void OnScheduleSelected(object sender, EventArgs e)
    {
        if (!created)
        {
            return;
        }

        if (layout.ToString() == (string)grafikCmb.SelectedItem)
        {
            return;
        }

        string text = (string)grafikCmb.SelectedItem;
        ScheduleControl found = FindSchedule(text);

        if (found == null)
        {
            return;
        }

        SwitchSchedule(found);

        if (this.Created)
        {
            Owner.Activate();
        }
    }

    /// <summary>
    /// Only disposal of the current schedule clears the field. The casts to object make the
    /// comparison one of references.
    /// </summary>
    private void OnLayoutDisposed(object sender, EventArgs e)
    {
        if ((object)layout == sender)
        {
            layout = null;
        }
    }

    /// <summary>
    /// Keeps a single preview window. While it is open, further clicks only reactivate the owner.
    /// </summary>
    private void OnPreviewClick(object sender, EventArgs e)
    {
        if (detailsDialog == null)
        {
            detailsDialog = new PreviewForm(StringResources.Get(563551584), UiResources.TextResource06(), new Size(400, 300), PreviewForm.PreviewMode.Document);
            detailsDialog.FormClosed += new FormClosedEventHandler(this.OnPreviewClosed);
            detailsDialog.Show(this);
        }

        Owner.Activate();
    }

    /// <summary>
    /// Disposes the closed preview and clears the field, so the next click creates a new one.
    /// </summary>
    private void OnPreviewClosed(object sender, FormClosedEventArgs e)
    {
        detailsDialog.Dispose();
        detailsDialog = null;
    }

    /// <summary>
    /// Passes keys from the form and its controls on to the registered handlers, with this form as
    /// the sender.
    /// </summary>
    private void FormKeyDown(object sender, KeyEventArgs e)
    {
        if (keyDownEvent != null)
        {
            keyDownEvent(this, e);
        }
    }

    /// <summary>
    /// After a key is released, focus goes back to the owner when there is one.
    /// </summary>
    private void FormKeyUp(object sender, KeyEventArgs e)
    {
        if (keyUpEvent != null)
        {
            keyUpEvent(this, e);
        }

        if (Owner != null)
        {
            Owner.Activate();
        }
    }

    /// <summary>
    /// Stores each new position through the NavigatorLeft and NavigatorTop setters. RestoreLocation
    /// reads them back on the next load.
    /// </summary>
    private void FormLocationChanged(object sender, EventArgs e)
    {
        Point p = ((Form)sender).Location;
        WindowLayouts.NavigatorLeft(p.X);
        WindowLayouts.NavigatorTop(((Form)sender).Location.Y);
    }

    /// <summary>
    /// Calls must come in pairs: true sets the wait cursor on the owner and the schedule's busy
    /// state, and false resets both.
    /// </summary>
    private void SetListening(bool flag)
    {
        if (flag)
        {
            Owner.Cursor = Cursors.WaitCursor;
            layout.SetBusyState(true);
            return;
        }

        Owner.Cursor = Cursors.Default;
        layout.SetBusyState(false);
    }

    /// <summary>
    /// Ustala położenie okna na ekranie względem wybranego wiersza grafiku.
    /// </summary>
    private void Location_SettingsChanged()
    {
        // The reference form is the owner, or its active MDI child when the owner is a MainForm3.
        // Without a usable form, only the SetLocationOnScreen clamping applies.
        Rectangle display = SystemInformation.WorkingArea;

        if (SettingsStore.GetShowBanner())
        {
            int posX = 0;
            int posY = 0;
            object ctrl = Owner;

            if (ctrl is MainForm3)
            {
                if (((MainForm3)ctrl).ActiveMdiChild != null)
                {
                    ctrl = ((MainForm3)ctrl).ActiveMdiChild;
                }
                else
                {
                    SetLocationOnScreen(display);
                    return;
                }
            }
            else if (ctrl == null)
            {
                SetLocationOnScreen(display);
                return;
            }

            if (!(ctrl is Form))
            {
                SetLocationOnScreen(display);
                return;
            }

            Form form = (Form)ctrl;
            int height;

            // Horizontal rule: an owner partly off the left edge puts the window at 10. An owner
            // near the right edge aligns the window with the right of the work area. Otherwise the
            // window sits 10 pixels right of the schedule's screen position plus the form's left.
            if (form.Left < 0)
            {
                posX = 10;
            }
            else if (form.Left > (display.Right - this.Width - 10))
            {
                posX = display.Right - this.Width;
            }
            else
            {
                Point location = layout.PointToScreen(layout.Location);
                posX = location.X + form.Left + 10;
            }

            // Without a selected employee the whole schedule control is the vertical anchor;
            // otherwise the employee's row cell is.
            if (employeeIndex < 0)
            {
                Point location = layout.PointToScreen(layout.Location);
                posY = location.Y;
                height = layout.Height;
            }
            else
            {
                GridCell d = layout.GetRowCell(employeeIndex);
                posY = layout.PointToScreen(d.GetLocation()).Y;
                height = d.GetHeight();
            }

            // The window goes below the anchor when there is room, else above it. Example: an
            // anchor at 300 with height 20, a 180-pixel window and a work area ending at 1000 give
            // 300+20+180+10 = 510 < 1000, so the window goes to 330. An anchor at 900 puts it at
            // 900 − 190 = 710.
            if (posY + height + this.Height + 10 < display.Bottom)
            {
                posY += height + 10;
            }
            else
            {
                posY -= (this.Height + 10);
            }

            // A final clamp: a position above the top moves to 10, and one past the bottom aligns
            // with the bottom of the work area.
            if (posY < 0)
            {
                posY = 10;
            }
            else if (posY > (display.Bottom - this.Height - 10))
            {
                posY = display.Bottom - this.Height;
            }

            Location = new Point(posX, posY);
            return;
        }

        SetLocationOnScreen(display);
    }

    /// <summary>
    /// Keeps the window's top-left corner inside the work area, and at least 100 pixels of it
    /// visible on the right and at the bottom. Example: a work area right edge of 1920 and Left
    /// 1850 give Left 1820.
    /// </summary>
    private void SetLocationOnScreen(Rectangle display)
    {
        if (Left < display.Left)
        {
            Left = display.Left;
        }

        if (Left + 100 > display.Right)
        {
            Left = display.Right - 100;
        }

        if (Top < display.Top)
        {
            Top = display.Top;
        }

        if (Top + 100 > display.Bottom)
        {
            Top = display.Bottom - 100;
        }
    }

    /// <summary>
    /// Zwraca typ i opis zmiany dla aktualnego stanu kontrolek.
    /// </summary>
    /// <param name="type">Typ zmiany.</param>
    /// <returns>Opis zmiany.</returns>
    private string GetLeaveType(out AbsenceKind type)
    {
        // Starts from the None2 kind and its text. The first checked radio in this order overrides
        // both, and the returned text belongs to that reason.
        type = AbsenceKind.None2;
        string ret = SettingsStore.GetText11();

        if (badaniaRadioBtn.Checked)
        {
            type = AbsenceKind.BADANIA;
            ret = SettingsStore.GetText05();
        }
        else if (chorobowyRadioBtn.Checked)
        {
            type = AbsenceKind.CHOROBOWE;
            ret = SettingsStore.GetText03();
        }
        else if (dodUrlopRadioBtn.Checked)
        {
            type = AbsenceKind.DOD_URLOP;
            ret = SettingsStore.GetText04();
        }
        else if (opiekaRadioBtn.Checked)
        {
            type = AbsenceKind.CareLeave;
            ret = SettingsStore.GetText06();
        }
        else if (urlopRadioBtn.Checked)
        {
            type = AbsenceKind.URLOP;
            ret = SettingsStore.GetText02();
        }
        else if (wylotRadioBtn.Checked)
        {
            type = AbsenceKind.WYLOT;
            ret = SettingsStore.GetText09();
        }
        else if (macierzynskiRadioBtn.Checked)
        {
            type = AbsenceKind.URLOP_MACIERZYŃSKI;
            ret = SettingsStore.GetText15();
        }
        else if (wychowawczeRadioBtn.Checked)
        {
            type = AbsenceKind.URLOP_WYCHOWAWCZY;
            ret = SettingsStore.GetText14();
        }
        else if (bezplatnyRadioBtn.Checked)
        {
            type = AbsenceKind.URLOP_BEZPŁATNY;
            ret = SettingsStore.GetText16();
        }

        return ret;
    }

    /// <summary>
    /// Zaznacza w grafiku wybrany zakres dni.
    /// </summary>
    private void UpdateSelection()
    {
        // Nothing is highlighted without a schedule, or with an employee index outside the roster,
        // including -1.
        if ((layout == null) || (employeeIndex < 0) || (employeeIndex >= layout.GetRosterCount()))
        {
            return;
        }

        int firstDay = (int)fromChatUpDown.Value;
        int lastDay = (int)toChatUpDown.Value;
        int day = 0;

        // An empty day text passes day 0 to the highlight.
        if (!string.IsNullOrEmpty(chatLengthCmb.Text))
        {
            day = Convert.ToInt32(chatLengthCmb.Text);
        }

        // In on-call mode the combo index follows dayType. Index 1 is the paid kind, as filled by
        // FillOnCallTypes, and index 0 is the other. Changing the index raises OnLeaveTypeChanged,
        // which sets the same dayType back.
        if (layout is AugmentedDaySchedule)
        {
            if (dayType == ViewMode.PaidBreak && comboLeaveType.SelectedIndex != 1)
            {
                comboLeaveType.SelectedIndex = 1;
            }
            else if (dayType != ViewMode.PaidBreak && comboLeaveType.SelectedIndex == 1)
            {
                comboLeaveType.SelectedIndex = 0;
            }
        }

        layout.HighlightSelection(employeeIndex, firstDay, lastDay, day, dayType);
    }

    /// <summary>
    /// Ustawia tytuł okna.
    /// </summary>
    private void SetTitle()
    {
        // The title is a resource prefix followed by the schedule's ToString. ShowOnCallMode adds
        // another prefix in front of this.
        Text = StringResources.Get(563416074) + layout.ToString();
    }

    /// <summary>
    /// Returns the first schedule whose BuildDescription equals the text, or null. The descriptions
    /// are the items of grafikCmb.
    /// </summary>
    private ScheduleControl FindSchedule(string text)
    {
        for (int i = 0; i < layouts.Length; i++)
        {
            string t = layouts[i].BuildDescription();

            if (t == text)
            {
                return (ScheduleControl)layouts[i];
            }
        }

        return null;
    }

    /// <summary>
    /// Zmienia bieżący grafik na podany argumentem.
    /// </summary>
    /// <param name="model">Nowy grafik.</param>
    private void SwitchSchedule(ScheduleControl model)
    {
        // The employee name, range and day are read from the controls before those controls are
        // rebuilt, so the same selection can be restored on the new schedule. The day text must be
        // numeric.
        string employee = dayCmb.Text;
        decimal firstDay = fromChatUpDown.Value;
        decimal lastDay = toChatUpDown.Value;
        int day = Convert.ToInt32(chatLengthCmb.Text);

        if (layout != null)
        {
            layout.ClearHighlight();
        }

        // An empty roster gives -1. Otherwise the name is looked up, and the first employee is
        // used when it is not found.
        if (model.GetRosterCount() == 0)
        {
            employeeIndex = -1;
        }
        else
        {
            employeeIndex = 0;

            for (int j = 0; j < model.GetRosterCount(); j++)
            {
                if (model.GetRosterNames()[j] == employee)
                {
                    employeeIndex = j;
                    break;
                }
            }
        }

        // Values past the end of the new month are clamped. Example: day 31 and range 29–31 become
        // day 28 and range 28–28 on a 28-day schedule.
        int dayCount = model.GetSchedule().GetDayCount();
        int newDay = day <= dayCount ? day : dayCount;
        decimal newFirstDay = firstDay <= dayCount ? firstDay : dayCount;
        decimal newLastDay = lastDay <= dayCount ? lastDay : dayCount;

        // The Disposed handler moves from the old schedule to the new one. Removing it before
        // adding keeps it from being attached twice when the same schedule is passed again.
        if (layout != null)
        {
            layout.Disposed -= new EventHandler(this.OnLayoutDisposed);
        }

        layout = model;
        layout.Disposed -= new EventHandler(this.OnLayoutDisposed);
        layout.Disposed += new EventHandler(this.OnLayoutDisposed);
        string description = model.BuildDescription();

        // The list entry with the same description is replaced by the given object, so later
        // FindSchedule lookups return it.
        for (int j = 0; j < layouts.Length; j++)
        {
            if (layouts[j].BuildDescription() == description)
            {
                layouts[j] = model;
                break;
            }
        }

        grafikCmb.Text = layout.BuildDescription();
        // created is false while the lists are rebuilt, so the change events raised by clearing
        // and refilling skip their work.
        created = false;
        dayCmb.Items.Clear();
        dayCmb.Text = string.Empty;

        for (int j = 0; j < layout.GetEmployeeCount(); j++)
        {
            dayCmb.Items.Add(layout.GetEmployeeName(j));
        }

        dayCmb.SelectedIndex = employeeIndex;
        fromChatUpDown.Maximum = dayCount;
        toChatUpDown.Maximum = dayCount;
        chatLengthCmb.Items.Clear();

        for (int j = 1; j <= dayCount; j++)
        {
            chatLengthCmb.Items.Add(j);
        }

        // The employee is selected again after the day list has been refilled.
        dayCmb.SelectedIndex = employeeIndex;
        fromChatUpDown.Value = newFirstDay;
        toChatUpDown.Value = newLastDay;
        chatLengthCmb.Text = newDay.ToString();

        // Sets the single-cell time from the schedule's first slot, which must exist. The start
        // time is midnight of the chosen day plus the slot's Duration, and the length is Count
        // divided by 60, at least 1. Example: Count 30 gives 0, which is raised to 1; Count 480
        // gives 8.
        TimeSlot[] slots = layout.GetAllSlots();
        TimeSlot first = slots[0];
        chatStartCmb.Text = StringResources.Get(563544565);
        lenghtDayStart.Value = new DateTime(layout.GetYear(), layout.GetMonth(), newDay).AddTicks(first.Duration.Ticks);

        int hours = first.Count / 60;

        if (hours < 1)
        {
            hours = 1;
        }

        chatHoursCmb.Text = hours.ToString();
        lenghtDayStart.Enabled = false;
        chatHoursCmb.Enabled = false;
        created = true;

        // Activates the MDI child that shows this schedule. Every child is cast to MainForm4, and
        // its GetDocument result is compared by reference with the schedule.
        Form[] children = Owner.MdiChildren;

        for (int j = 0; j < children.Length; j++)
        {
            if ((object)((MainForm4)children[j]).GetDocument() == (object)layout)
            {
                children[j].Activate();
                break;
            }
        }

        // These run with created true again, so they highlight, scroll and place the window for
        // the new schedule.
        UpdateSelection();
        ScrollToSelection(ViewRefreshKind.Row);
        Location_SettingsChanged();

        // Editing controls are disabled for an empty roster. The mode call that follows then sets
        // the reason group for the schedule type.
        if (layout.GetRosterCount() > 0)
        {
            EnableEditing(true);
        }
        else
        {
            EnableEditing(false);
        }

        if (layout is AugmentedDaySchedule)
        {
            ShowOnCallMode();
            return;
        }

        ShowStandardMode();
    }

    /// <summary>
    /// Standard mode: the reason group is on and the full leave list is shown.
    /// </summary>
    private void ShowStandardMode()
    {
        groupReasons.Enabled = true;
        SetTitle();
        FillLeaveTypes();
    }

    /// <summary>
    /// On-call mode: the reason group is off, the title gets an extra prefix, and the list holds
    /// the two on-call kinds.
    /// </summary>
    private void ShowOnCallMode()
    {
        groupReasons.Enabled = false;
        SetTitle();
        this.Text = StringResources.Get(563416547) + this.Text;
        FillOnCallTypes();
    }

    /// <summary>
    /// Rebuilds the 18 leave options in a fixed order with None2 first, and selects it. Each label
    /// is the setting text, the separator and the WeekdayNames value.
    /// </summary>
    private void FillLeaveTypes()
    {
        comboLeaveType.Items.Clear();
        string separator = StringResources.Get(563570096);
        StringBuilder text = new StringBuilder(128);

        AddLeaveOption(text, SettingsStore.GetText11(), separator, WeekdayNames.None, AbsenceKind.None2);
        AddLeaveOption(text, SettingsStore.GetText03(), separator, WeekdayNames.SickLeave, AbsenceKind.CHOROBOWE);
        AddLeaveOption(text, SettingsStore.GetText05(), separator, WeekdayNames.MedicalCheck, AbsenceKind.BADANIA);
        AddLeaveOption(text, SettingsStore.GetText08(), separator, WeekdayNames.Training, AbsenceKind.SZKOLENIE);
        AddLeaveOption(text, SettingsStore.GetText06(), separator, WeekdayNames.CareLeave, AbsenceKind.CareLeave);
        AddLeaveOption(text, SettingsStore.GetText09(), separator, WeekdayNames.Departure, AbsenceKind.WYLOT);
        AddLeaveOption(text, SettingsStore.GetText10(), separator, WeekdayNames.Query, AbsenceKind.ZAPYTAJNIK);
        AddLeaveOption(text, SettingsStore.GetText07(), separator, WeekdayNames.Absence, AbsenceKind.NIEOBECNOŚĆ);
        AddLeaveOption(text, SettingsStore.GetText12(), separator, WeekdayNames.ExcusedAbsence, AbsenceKind.NIEOBECNOŚĆ_USPRAWIEDLIWIONA);
        AddLeaveOption(text, SettingsStore.GetText02(), separator, WeekdayNames.Vacation, AbsenceKind.URLOP);
        AddLeaveOption(text, SettingsStore.GetText04(), separator, WeekdayNames.ExtraVacation, AbsenceKind.DOD_URLOP);
        AddLeaveOption(text, SettingsStore.GetText13(), separator, WeekdayNames.OnDemandLeave, AbsenceKind.URLOP_NA_ŻĄDANIE);
        AddLeaveOption(text, SettingsStore.GetText17(), separator, WeekdayNames.SpecialLeave, AbsenceKind.URLOP_OKOLICZNOŚCIOWY);
        AddLeaveOption(text, SettingsStore.GetText14(), separator, WeekdayNames.ParentalLeave, AbsenceKind.URLOP_WYCHOWAWCZY);
        AddLeaveOption(text, SettingsStore.GetText15(), separator, WeekdayNames.MaternityLeave, AbsenceKind.URLOP_MACIERZYŃSKI);
        AddLeaveOption(text, SettingsStore.GetText16(), separator, WeekdayNames.UnpaidLeave, AbsenceKind.URLOP_BEZPŁATNY);
        AddLeaveOption(text, SettingsStore.GetText20(), separator, WeekdayNames.SaturdayOff, AbsenceKind.WOLNE_ZA_SOBOTE);
        AddLeaveOption(text, SettingsStore.GetText21(), separator, WeekdayNames.SundayOff, AbsenceKind.WOLNE_ZA_NIEDZIELE);

        comboLeaveType.SelectedIndex = 0;
    }

    /// <summary>
    /// Only two options. Their order matters, because this method and UpdateSelection treat index 1
    /// as the paid kind. The selection follows dayType.
    /// </summary>
    private void FillOnCallTypes()
    {
        comboLeaveType.Items.Clear();
        string separator = StringResources.Get(563570096);
        StringBuilder text = new StringBuilder(128);

        AddLeaveOption(text, SettingsStore.GetText18(), separator, WeekdayNames.OnCall, AbsenceKind.OnCall);
        AddLeaveOption(text, SettingsStore.GetText19(), separator, WeekdayNames.PaidOnCall, AbsenceKind.DYZUR_PLATNY);

        if (dayType == ViewMode.PaidBreak)
        {
            comboLeaveType.SelectedIndex = 1;
            return;
        }

        comboLeaveType.SelectedIndex = 0;
    }

    /// <summary>
    /// The builder is reused across calls and cleared after each label. The shortcut object is
    /// appended as its ToString text.
    /// </summary>
    private void AddLeaveOption(StringBuilder text, string name, string separator, object shortcut, AbsenceKind category)
    {
        text.Append(name);
        text.Append(separator);
        text.Append(shortcut);
        comboLeaveType.Items.Add(new LeaveOption(text.ToString(), category));
        text.Clear();
    }

    /// <summary>
    /// Zmienia bieżący grafik i listę dostępnych grafików.
    /// </summary>
    /// <param name="model">Nowy grafik.</param>
    /// <param name="models">Dostępne grafiki.</param>
    private void SwitchScheduleList(ScheduleControl model, ScheduleControl[] models)
    {
        // The Disposed subscription moves to the new schedule, and is removed first so it is not
        // attached twice.
        if (layout != null)
        {
            layout.Disposed -= new EventHandler(this.OnLayoutDisposed);
        }
        layout = model;
        layouts = models;
        if (model != null)
        {
            model.Disposed -= new EventHandler(this.OnLayoutDisposed);
            model.Disposed += new EventHandler(this.OnLayoutDisposed);
        }

        // layout and layouts have already been replaced at this point, so a null schedule leaves
        // the field null while the window is disabled.
        if ((model == null) || (layouts == null) || (layouts.Length == 0))
        {
            EnableAll(false);
            return;
        }

        // created goes false before the combo is refilled. SwitchSchedule sets it back to true
        // when it finishes.
        created = false;
        grafikCmb.Items.Clear();

        for (int i = 0; i < layouts.Length; i++)
        {
            grafikCmb.Items.Add(layouts[i].BuildDescription());
            grafikCmb.SelectedItem = layout.BuildDescription();
        }

        // Measured after refilling, because GetComboWidth reads one item per schedule.
        int w = GetComboWidth();
        grafikCmb.DropDownWidth = w;

        SwitchSchedule(layout);
        EnableAll(true);
    }

    /// <summary>
    /// Ustawia okno na wskazaną pozycję grafiku.
    /// </summary>
    /// <param name="sch">Pozycja grafiku.</param>
    private void SelectCell(GridCell sch)
    {
        // Returns without change when there is no schedule or no cell. A ScheduleEntry3 or
        // ScheduleLink cell selects its row and day and scrolls to the cell. Any other cell is
        // matched by its text to an employee name, falls back to the first employee, and scrolls
        // to the row.
        if (layout == null || sch == null)
        {
            return;
        }

        int day = 1;

        if ((sch is ScheduleEntry3) || (sch is ScheduleLink))
        {
            // employeeIndex is set before the combo, so OnEmployeeChanged sees no change and does
            // not refresh a second time.
            employeeIndex = ((ScheduleEntry3)sch).GetRow();
            dayCmb.SelectedIndex = employeeIndex;
            day = ((ScheduleEntry3)sch).GetDay();
            chatLengthCmb.Text = day.ToString();
            ScrollToSelection(ViewRefreshKind.Cell);
        }
        else
        {
            employeeIndex = 0;

            for (int j = 0; j < layout.GetRosterCount(); j++)
            {
                if (layout.GetRosterNames()[j] == sch.GetText())
                {
                    employeeIndex = j;
                    break;
                }
            }

            dayCmb.SelectedIndex = employeeIndex;
            ScrollToSelection(ViewRefreshKind.Row);
        }

        UpdateSelection();
        Location_SettingsChanged();
    }

    /// <summary>
    /// Ustawia okno na wskazaną pozycję grafiku wraz z godziną, czasem trwania i typem zmiany.
    /// </summary>
    private void SelectCell(GridCell sch, int hour, DateTime start, TimeSpan length, AbsenceKind type)
    {
        // Selects the cell the same way as the single-argument SelectCell, then presets the
        // single-cell controls from the arguments.
        if (layout == null || sch == null)
        {
            return;
        }

        int day = 1;

        if ((sch is ScheduleEntry3) || (sch is ScheduleLink))
        {
            employeeIndex = ((ScheduleEntry3)sch).GetRow();
            dayCmb.SelectedIndex = employeeIndex;
            day = ((ScheduleEntry3)sch).GetDay();
            chatLengthCmb.Text = day.ToString();
            ScrollToSelection(ViewRefreshKind.Cell);
        }
        else
        {
            employeeIndex = 0;

            for (int j = 0; j < layout.GetRosterCount(); j++)
            {
                if (layout.GetRosterNames()[j] == sch.GetText())
                {
                    employeeIndex = j;
                    break;
                }
            }

            dayCmb.SelectedIndex = employeeIndex;
            ScrollToSelection(ViewRefreshKind.Row);
        }

        // The hour text is set only when the hour lies within the number of hour items. The start
        // time and length set next replace whatever the hour handler loaded.
        if (hour > 0 && hour <= chatStartCmb.Items.Count)
        {
            chatStartCmb.Text = hour.ToString();
        }

        lenghtDayStart.Value = start;

        // Lengths under an hour are shown as 1. Example: 30 minutes gives TotalHours 0.5,
        // truncated to 0 and raised to 1; 7.75 hours gives 7.
        int hours = (int)length.TotalHours;

        if (hours < 1)
        {
            hours = 1;
        }

        chatHoursCmb.Text = hours.ToString();

        SelectLeaveType(type);

        // When there is no shift slot for the hour, start and length are unlocked for editing.
        ShiftSlot defaultShift = layout.FindSlot(hour);

        if (defaultShift == null)
        {
            lenghtDayStart.Enabled = true;
            chatHoursCmb.Enabled = true;
        }

        UpdateSelection();
        Location_SettingsChanged();
    }

    /// <summary>
    /// Reloads after the schedule was changed elsewhere. No schedule disables everything, and an
    /// empty roster clears the employee list and disables editing. Otherwise the employee shown in
    /// the combo is kept if still present, else the first one is used.
    /// </summary>
    private void RefreshData()
    {
        if (layout == null)
        {
            EnableAll(false);
            return;
        }

        if (layout.GetRosterCount() <= 0)
        {
            employeeIndex = -1;
            dayCmb.Items.Clear();
            dayCmb.SelectedIndex = employeeIndex;
            dayCmb.Text = string.Empty;
            EnableEditing(false);
            return;
        }

        int index = 0;

        for (int j = 0; j < layout.GetRosterNames().Length; j++)
        {
            if (layout.GetRosterNames()[j] == dayCmb.Text)
            {
                index = j;
                break;
            }
        }

        employeeIndex = index;
        dayCmb.Items.Clear();

        for (int j = 0; j < layout.GetEmployeeCount(); j++)
        {
            dayCmb.Items.Add(layout.GetEmployeeName(j));
        }

        dayCmb.SelectedIndex = employeeIndex;

        ScrollToSelection(ViewRefreshKind.Row);
        UpdateSelection();
        Location_SettingsChanged();
        EnableEditing(true);
    }

    /// <summary>
    /// Disabling always turns the reason group off, but enabling turns it on only outside on-call
    /// mode.
    /// </summary>
    private void EnableEditing(bool flag)
    {
        dayCmb.Enabled = flag;
        typGroupBox.Enabled = flag;
        deleteRowBtn.Enabled = flag;

        if (!flag)
        {
            groupReasons.Enabled = false;
            return;
        }

        if (!(layout is AugmentedDaySchedule))
        {
            groupReasons.Enabled = true;
        }
    }

    private void EnableAll(bool flag)
    {
        // Also covers the schedule combo, which EnableEditing leaves alone.
        grafikCmb.Enabled = flag;
        EnableEditing(flag);
    }

    /// <summary>
    /// Returns at least 100 pixels, or the width of the widest description. It reads one combo item
    /// per schedule, so the items must already be filled from layouts.
    /// </summary>
    private int GetComboWidth()
    {
        int max = 100;
        Graphics g = grafikCmb.CreateGraphics();

        for (int i = 0; i < layouts.Length; i++)
        {
            int temp = (int)g.MeasureString((string)grafikCmb.Items[i], grafikCmb.Font).Width;

            if (temp > max)
            {
                max = temp;
            }
        }

        g.Dispose();

        return max;
    }

    /// <summary>
    /// Przywraca zapamiętane położenie okna.
    /// </summary>
    private void RestoreLocation()
    {
        // The saved position is skipped when the owner is smaller than its minimum size. Otherwise
        // it is clamped to the work area, and kept below the menu bar height when the owner has a
        // main menu. Example: saved left 2000, work area width 1920 and window width 741 give
        // 1179.
        bool flag = false;
        Form f = Owner;

        if (f != null)
        {
            int width = f.Width;
            int height = f.Height;

            if (width < f.MinimumSize.Width || height < f.MinimumSize.Height)
            {
                flag = true;
            }

            if (!flag)
            {
                int top = WindowLayouts.NavigatorTop();
                int left = WindowLayouts.NavigatorLeft();
                int minLeft = 0;
                int minTop = 0;

                if (f.MainMenuStrip != null)
                {
                    minTop += SystemInformation.MenuHeight + 2 * SystemInformation.Border3DSize.Height;
                }

                int maxLeft = SystemInformation.WorkingArea.Width - this.Width;
                int maxTop = SystemInformation.WorkingArea.Height - this.Height;
                int posX = Math.Min(maxLeft, left);
                int posY = Math.Min(maxTop, top);
                posX = Math.Max(minLeft, posX);
                posY = Math.Max(minTop, posY);
                Location = new Point(posX, posY);
            }
        }
    }

    /// <summary>
    /// Ustala rodzaj dyżuru na podstawie pozycji grafiku.
    /// </summary>
    private void DetectViewMode(ScheduleEntry3 d)
    {
        // Entries with a shift type above 3 count as PaidBreak and all others as Break. The result
        // feeds UpdateSelection and FillOnCallTypes.
        if (d.GetShiftType() > 3)
        {
            dayType = ViewMode.PaidBreak;
            return;
        }

        dayType = ViewMode.Break;
    }

    /// <summary>
    /// Builds the single-cell shift from the controls: start from the picker's hour and minute,
    /// length from the hours combo, and day and hour code from their lists, all parsed from text.
    /// start and length are passed to AddShift by reference.
    /// </summary>
    private bool TryAddLeave(AbsenceKind type)
    {
        TimeSpan start, length;
        Recurrence schema;
        byte day, hour;

        DateTime chatStart = lenghtDayStart.Value;
        start = new TimeSpan(chatStart.Hour, lenghtDayStart.Value.Minute, 0);
        length = new TimeSpan(Convert.ToInt32(chatHoursCmb.Text), 0, 0);
        schema = new Recurrence(type);
        day = Convert.ToByte(chatLengthCmb.Text);
        hour = Convert.ToByte(chatStartCmb.Text);

        return layout.AddShift(employeeIndex, day, hour, ref start, ref length, schema, layouts);
    }

    /// <summary>
    /// Day-off kinds need no time, so start and length are zero and the hour is 0.
    /// </summary>
    private bool TryAddDayOff(AbsenceKind type)
    {
        TimeSpan start = new TimeSpan();
        TimeSpan length = new TimeSpan();
        Recurrence schema = new Recurrence(type);
        byte day = Convert.ToByte(chatLengthCmb.Text);

        return layout.AddDayOff(employeeIndex, day, 0, ref start, ref length, schema, layouts);
    }

    /// <summary>
    /// Przewija widok grafiku i okno główne tak, aby zaznaczenie było widoczne.
    /// </summary>
    /// <param name="kind">Zakres aktualizacji (wiersz, komórka, zakres dni).</param>
    private void ScrollToSelection(ViewRefreshKind kind)
    {
        // Does nothing before load completes, while the lists are rebuilt, or with an empty
        // roster, because the row and cell lookups below need a valid employee.
        if (!created)
        {
            return;
        }

        if (layout.GetRosterCount() < 1)
        {
            return;
        }

        ScrollDocument(kind);
        MoveOwner(kind);
    }

    /// <summary>
    /// Row refreshes scroll both ways, while range and cell refreshes scroll only horizontally.
    /// </summary>
    private void ScrollDocument(ViewRefreshKind kind)
    {
        if (kind == ViewRefreshKind.Row)
        {
            ScrollDocumentVertically();
            ScrollDocumentHorizontally(ViewRefreshKind.Row);
            return;
        }

        if (kind == ViewRefreshKind.Range)
        {
            ScrollDocumentHorizontally(kind);
            return;
        }

        if (kind == ViewRefreshKind.Cell)
        {
            ScrollDocumentHorizontally(kind);
        }
    }

    /// <summary>
    /// Needs an owner and a visible band from GetDocumentVerticalBounds before scrolling the row.
    /// </summary>
    private void ScrollDocumentVertically()
    {
        if (Owner == null)
        {
            return;
        }

        int min = 0;
        int max = 0;

        if (!GetDocumentVerticalBounds(out min, out max))
        {
            return;
        }

        ScrollRowIntoView(min, max);
    }

    private void ScrollDocumentHorizontally(ViewRefreshKind kind)
    {
        if (Owner == null)
        {
            return;
        }

        int min = 0;
        int max = 0;

        if (!GetDocumentHorizontalBounds(out min, out max))
        {
            return;
        }

        ScrollColumnsIntoView(min, max, kind);
    }

    /// <summary>
    /// The visible vertical band is the overlap of the grid panel's viewport with the owner's
    /// client area below its menu (MainForm3) or with the work area (LeaveRequestForm). Other
    /// owners, or a missing panel, give false. Example: a viewport from 150 to 750 inside a client
    /// area from 120 to 900 gives 150 and 750.
    /// </summary>
    private bool GetDocumentVerticalBounds(out int min, out int max)
    {
        DocumentView panel = (DocumentView)layout.Parent;

        if (panel != null)
        {
            Form f = Owner;
            Size size = panel.GetViewportSize();
            Point location = panel.PointToScreen(panel.Location);
            min = max = 0;
            Rectangle rect;
            Point p;

            if (f is MainForm3)
            {
                rect = f.ClientRectangle;
                p = f.PointToScreen(rect.Location);
                rect.Offset(p);
                rect.Y += SystemInformation.MenuHeight;
                rect.Height -= SystemInformation.MenuHeight;
            }
            else if (f is LeaveRequestForm)
            {
                rect = SystemInformation.WorkingArea;
            }
            else
            {
                return false;
            }

            min = (location.Y > rect.Top) ? location.Y : rect.Top;
            max = (location.Y + size.Height > rect.Bottom) ? rect.Bottom : (location.Y + size.Height);
            return true;
        }

        min = 0;
        max = 0;

        return false;
    }

    /// <summary>
    /// Same as the vertical band, on the X axis and without a menu offset.
    /// </summary>
    private bool GetDocumentHorizontalBounds(out int min, out int max)
    {
        DocumentView panel = (DocumentView)layout.Parent;

        if (panel != null)
        {
            Form f = Owner;
            Size size = panel.GetViewportSize();
            Point location = panel.PointToScreen(panel.Location);
            min = max = 0;
            Rectangle rect;
            Point p;

            if (f is MainForm3)
            {
                rect = f.ClientRectangle;
                p = f.PointToScreen(rect.Location);
                rect.Offset(p);
            }
            else if (f is LeaveRequestForm)
            {
                rect = SystemInformation.WorkingArea;
            }
            else
            {
                return false;
            }

            min = (location.X > rect.Left) ? location.X : rect.Left;
            max = (location.X + size.Width > rect.Right) ? rect.Right : (location.X + size.Width);
            return true;
        }

        min = 0;
        max = 0;

        return false;
    }

    /// <summary>
    /// Scrolls the panel so the employee's row lies inside the band. When the band is taller than
    /// the row, it scrolls by the overshoot plus a 4-pixel margin in the same direction: a row top
    /// at 100 with a band top at 150 scrolls by −54. A row taller than the band is aligned to the
    /// panel bottom when the panel ends above the owner, else to the band top.
    /// </summary>
    private void ScrollRowIntoView(int min, int max)
    {
        DocumentView panel = (DocumentView)layout.Parent;
        GridCell rec = layout.GetRowCell(this.employeeIndex);
        Point recLocation = layout.PointToScreen(rec.GetLocation());
        int up = recLocation.Y;
        int down = up + rec.GetHeight();
        Point panelLocation = panel.PointToScreen(panel.Location);
        Size panelSize = panel.GetViewportSize();
        int bottom = panelLocation.Y + panelSize.Height;
        int height = max - min;
        int g = 4;

        if (up < min || down > max)
        {
            int place = 0;

            if (height > rec.GetHeight())
            {
                if (up < min)
                {
                    place = up - min;
                }
                else if (down > max)
                {
                    place = down - max;
                }

                if (place != 0)
                {
                    place += (place < 0) ? -g : g;
                    panel.ScrollVertically(place);
                    return;
                }
            }
            else
            {
                int dispMin = 0;
                int dispMax = 0;

                if (!GetOwnerVerticalBounds(out dispMin, out dispMax))
                {
                    return;
                }

                if (bottom < dispMax)
                {
                    place = up + rec.GetHeight() - bottom;

                    if (place != 0)
                    {
                        place += g;
                        panel.ScrollVertically(place);
                        return;
                    }
                }
                else
                {
                    place = up - min;

                    if (place != 0)
                    {
                        place += -g;
                        panel.ScrollVertically(place);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Picks the target cells: the row cell, the range's first and last cells, or the cell of the
    /// chosen day.
    /// </summary>
    private void ScrollColumnsIntoView(int min, int max, ViewRefreshKind kind)
    {
        if (kind == ViewRefreshKind.Row)
        {
            GridCell rec = layout.GetRowCell(this.employeeIndex);
            ScrollCellIntoView(min, max, rec);
            return;
        }

        if (kind == ViewRefreshKind.Range)
        {
            GridCell[] recs = layout.GetRangeCells(this.employeeIndex, (int)fromChatUpDown.Value, (int)toChatUpDown.Value);

            // GetRangeCells gives the range's first and last cells; a null result scrolls nothing.
            if (recs != null)
            {
                GridCell start = recs[0];
                GridCell end = recs[1];
                ScrollRangeIntoView(min, max, start, end);
            }
        }
        else if (kind == ViewRefreshKind.Cell)
        {
            GridCell rec = layout.GetCell(this.employeeIndex, Convert.ToInt32(chatLengthCmb.Text));
            ScrollCellIntoView(min, max, rec);
        }
    }

    /// <summary>
    /// Horizontal version of ScrollRowIntoView for one cell, with the same 4-pixel margin. Example:
    /// a cell from 900 to 960 with a band ending at 940 scrolls by 20 + 4 = 24.
    /// </summary>
    private void ScrollCellIntoView(int min, int max, GridCell rec)
    {
        DocumentView panel = (DocumentView)layout.Parent;
        Point panelLocation = panel.PointToScreen(panel.Location);
        Size panelSize = panel.GetViewportSize();
        int right = panelLocation.X + panelSize.Width;
        Point recLocation = layout.PointToScreen(rec.GetLocation());
        int posX = recLocation.X;
        int posEnd = posX + rec.GetWidth();
        int space = max - min;
        int g = 4;

        if (posX < min || posEnd > max)
        {
            int place = 0;

            if (space > rec.GetWidth())
            {
                if (posX < min)
                {
                    place = posX - min;
                }
                else if (posEnd > max)
                {
                    place = posEnd - max;
                }

                if (place != 0)
                {
                    place += (place < 0) ? -g : g;
                    panel.ScrollHorizontally(place);
                    return;
                }
            }
            else
            {
                int dispMin = 0;
                int dispMax = 0;

                if (!GetOwnerHorizontalBounds(out dispMin, out dispMax))
                {
                    return;
                }

                if (right < dispMax)
                {
                    place = posX + rec.GetWidth() - right;

                    if (place != 0)
                    {
                        place += g;
                        panel.ScrollHorizontally(place);
                        return;
                    }
                }
                else
                {
                    place = posX - min;

                    if (place != 0)
                    {
                        place += -g;
                        panel.ScrollHorizontally(place);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Like ScrollCellIntoView, but the span runs from the first cell's left edge to the last
    /// cell's right edge, and a range wider than the band is aligned by its right or left end.
    /// </summary>
    private void ScrollRangeIntoView(int min, int max, GridCell rec, GridCell end)
    {
        DocumentView panel = (DocumentView)layout.Parent;
        Point recStart = layout.PointToScreen(rec.GetLocation());
        Point recEnd = layout.PointToScreen(end.GetLocation());
        int posX = recStart.X;
        int posEnd = recEnd.X + end.GetWidth();
        Point panelLocation = panel.PointToScreen(panel.Location);
        Size panelSize = panel.GetViewportSize();
        int right = panelLocation.X + panelSize.Width;
        int space = max - min;
        int g = 4;

        if (posX < min || posEnd > max)
        {
            int place = 0;

            if (space > (posEnd - posX))
            {
                if (posX < min)
                {
                    place = posX - min;
                }
                else if (posEnd > max)
                {
                    place = posEnd - max;
                }

                if (place != 0)
                {
                    place += (place < 0) ? -g : g;
                    panel.ScrollHorizontally(place);
                    return;
                }
            }
            else
            {
                int dispMin = 0;
                int dispMax = 0;

                if (!GetOwnerHorizontalBounds(out dispMin, out dispMax))
                {
                    return;
                }

                if (right < dispMax)
                {
                    place = posEnd - right;

                    if (place != 0)
                    {
                        place += g;
                        panel.ScrollHorizontally(place);
                        return;
                    }
                }
                else
                {
                    place = posX - min;

                    if (place != 0)
                    {
                        place += -g;
                        panel.ScrollHorizontally(place);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Dispatches like ScrollDocument, but moves the window instead of the panel.
    /// </summary>
    private void MoveOwner(ViewRefreshKind kind)
    {
        if (kind == ViewRefreshKind.Row)
        {
            MoveOwnerVertically();
            MoveOwnerHorizontally(ViewRefreshKind.Row);
            return;
        }

        if (kind == ViewRefreshKind.Range)
        {
            MoveOwnerHorizontally(kind);
            return;
        }

        if (kind == ViewRefreshKind.Cell)
        {
            MoveOwnerHorizontally(kind);
        }
    }

    /// <summary>
    /// Przesuwa okno główne programu w pionie.
    /// </summary>
    private void MoveOwnerVertically()
    {
        if (Owner == null)
        {
            return;
        }

        int min = 0;
        int max = 0;

        if (!GetOwnerVerticalBounds(out min, out max))
        {
            return;
        }

        MoveOwnerToRow(min, max);
    }

    /// <summary>
    /// Przesuwa okno główne programu w poziomie.
    /// </summary>
    private void MoveOwnerHorizontally(ViewRefreshKind kind)
    {
        if (Owner == null)
        {
            return;
        }

        int min = 0;
        int max = 0;

        if (!GetOwnerHorizontalBounds(out min, out max))
        {
            return;
        }

        MoveOwnerToColumns(min, max, kind);
    }

    /// <summary>
    /// Gives the owner's band in screen coordinates: the MainForm3 client area below its menu, or
    /// the work area under a LeaveRequestForm. Other owners give false.
    /// </summary>
    private bool GetOwnerVerticalBounds(out int min, out int max)
    {
        Form ctrl = Owner;
        min = max = 0;
        Rectangle rect;
        Point point;

        if (ctrl is MainForm3)
        {
            rect = ctrl.ClientRectangle;
            point = ctrl.PointToScreen(rect.Location);
            rect.Offset(point);
            rect.Y += SystemInformation.MenuHeight;
            rect.Height -= SystemInformation.MenuHeight;
        }
        else if (ctrl is LeaveRequestForm)
        {
            rect = SystemInformation.WorkingArea;
        }
        else
        {
            return false;
        }

        min = rect.Top;
        max = rect.Bottom;

        return true;
    }

    private bool GetOwnerHorizontalBounds(out int min, out int max)
    {
        Form ctrl = Owner;
        min = max = 0;
        Rectangle rect;
        Point point;

        if (ctrl is MainForm3)
        {
            rect = ctrl.ClientRectangle;
            point = ctrl.PointToScreen(rect.Location);
            rect.Offset(point);
        }
        else if (ctrl is LeaveRequestForm)
        {
            rect = SystemInformation.WorkingArea;
        }
        else
        {
            return false;
        }

        min = rect.Left;
        max = rect.Right;

        return true;
    }

    /// <summary>
    /// Moves the active MDI child (under a MainForm3) or the owner itself so the row falls inside
    /// the band. Unlike panel scrolling, the shift is band minus row: a row at 100 with a band top
    /// at 150 moves the window down by 50 + 4 = 54. A row exactly on an edge is nudged 4 pixels
    /// inward. A MainForm3 without an active child is left alone.
    /// </summary>
    private void MoveOwnerToRow(int min, int max)
    {
        Form f = Owner;

        if (f is MainForm3)
        {
            if (f.ActiveMdiChild != null)
            {
                f = f.ActiveMdiChild;
            }
            else
            {
                return;
            }
        }

        GridCell d = layout.GetRowCell(this.employeeIndex);
        Point p = layout.PointToScreen(d.GetLocation());
        int top = p.Y;
        int bottom = top + d.GetHeight();
        int space = max - min;
        int m = 4;

        if (space <= 0)
        {
            return;
        }

        if (top < min || bottom > max)
        {
            int placement = 0;

            if (space > d.GetHeight())
            {
                if (top < min)
                {
                    placement = min - top;
                }
                else if (bottom > max)
                {
                    placement = max - bottom;
                }

                placement += (placement < 0) ? -m : m;
                f.Top += placement;
                return;
            }

            placement = min - top;
            placement += m;
            f.Top += placement;
            return;
        }

        if (top == min)
        {
            f.Top += m;
            return;
        }

        if (bottom == max)
        {
            f.Top -= m;
        }
    }

    private void MoveOwnerToColumns(int min, int max, ViewRefreshKind kind)
    {
        if (kind == ViewRefreshKind.Row)
        {
            GridCell rec = layout.GetRowCell(this.employeeIndex);
            MoveOwnerToCell(min, max, rec);
            return;
        }

        if (kind == ViewRefreshKind.Range)
        {
            GridCell[] dayRecs = layout.GetRangeCells(this.employeeIndex, (int)fromChatUpDown.Value, (int)toChatUpDown.Value);

            if (dayRecs != null)
            {
                GridCell start = dayRecs[0];
                GridCell end = dayRecs[1];
                MoveOwnerToRange(min, max, start, end);
            }
        }
        else if (kind == ViewRefreshKind.Cell)
        {
            GridCell rec = layout.GetCell(this.employeeIndex, Convert.ToInt32(chatLengthCmb.Text));
            MoveOwnerToCell(min, max, rec);
        }
    }

    /// <summary>
    /// Horizontal counterpart of MoveOwnerToRow for one cell, with a 40-pixel margin. Example: a
    /// cell right edge at 1000 with the band ending at 960 moves the window by −40 − 40 = −80.
    /// </summary>
    private void MoveOwnerToCell(int min, int max, GridCell rec)
    {
        Form w = Owner;

        if (w is MainForm3)
        {
            if (w.ActiveMdiChild != null)
            {
                w = w.ActiveMdiChild;
            }
            else
            {
                return;
            }
        }

        Point p = layout.PointToScreen(rec.GetLocation());
        int left = p.X;
        int right = left + rec.GetWidth();
        int space = max - min;
        int m = 40;

        if (space <= 0)
        {
            return;
        }

        if (left < min || right > max)
        {
            int placement = 0;

            if (space > rec.GetWidth())
            {
                if (left < min)
                {
                    placement = min - left;
                }
                else if (right > max)
                {
                    placement = max - right;
                }

                placement += (placement < 0) ? -m : m;
                w.Left += placement;
                return;
            }

            placement = min - left;
            placement += m;
            w.Left += placement;
            return;
        }

        if (left == min)
        {
            w.Left += m;
            return;
        }

        if (right == max)
        {
            w.Left -= m;
        }
    }

    /// <summary>
    /// Same as MoveOwnerToCell, for the span from the first cell's left edge to the last cell's
    /// right edge.
    /// </summary>
    private void MoveOwnerToRange(int min, int max, GridCell first, GridCell last)
    {
        Form w = Owner;

        if (w is MainForm3)
        {
            if (w.ActiveMdiChild != null)
            {
                w = w.ActiveMdiChild;
            }
            else
            {
                return;
            }
        }

        Point recStart = layout.PointToScreen(first.GetLocation());
        Point recEnd = layout.PointToScreen(last.GetLocation());
        int left = recStart.X;
        int right = recEnd.X + last.GetWidth();
        int space = max - min;
        int m = 40;

        if (space <= 0)
        {
            return;
        }

        if (left < min || right > max)
        {
            int placement = 0;

            if (space > (right - left))
            {
                if (left < min)
                {
                    placement = min - left;
                }
                else if (right > max)
                {
                    placement = max - right;
                }

                placement += (placement < 0) ? -m : m;
                w.Left += placement;
                return;
            }

            placement = min - left;
            placement += m;
            w.Left += placement;
            return;
        }

        if (left == min)
        {
            w.Left += m;
            return;
        }

        if (right == max)
        {
            w.Left -= m;
        }
    }

    /// <summary>
    /// Picks the on-call kind for a reset cell. When both kinds are possible, the combo's kind
    /// decides, and any other kind in the combo yields null. When only one kind is possible, that
    /// one is used; when neither is, the result is null.
    /// </summary>
    private ScheduleEntry2 CreateOnCallEntry(AugmentedDaySchedule cashier, int row, byte day)
    {
        bool canPaid = cashier.CanCreatePaidOnCall(row, day);
        bool canUnpaid = cashier.CanCreateOnCall(row, day);

        if (canPaid && canUnpaid)
        {
            AbsenceKind type = ((LeaveOption)comboLeaveType.SelectedItem).Category;

            if (type == AbsenceKind.OnCall)
            {
                return cashier.CreateOnCall(row, day);
            }

            if (type == AbsenceKind.DYZUR_PLATNY)
            {
                return cashier.CreatePaidOnCall(row, day);
            }
        }
        else
        {
            if (canPaid)
            {
                return cashier.CreatePaidOnCall(row, day);
            }

            if (canUnpaid)
            {
                return cashier.CreateOnCall(row, day);
            }
        }

        return null;
    }

    #endregion


    #region Form code

    /// <summary>
    /// Standard form disposal. The designer container is disposed first, then the base form.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (disposing && (this.components != null))
        {
            this.components.Dispose();
        }

        base.Dispose(disposing);
    }

    /// <summary>
    /// Designer layout. Every input control forwards keys to FormKeyDown and FormKeyUp. The hours
    /// combo and the start-time picker share OnLeaveTypeChanged with the kind combo. Both hour
    /// spinners start disabled and read-only, and the hour and hours lists each get 24 resource
    /// strings.
    /// </summary>
    private void InitializeComponent()
    {
        this.groupReasons = new GroupPanel();
        this.bezplatnyRadioBtn = new StyledRadioButton();
        this.wychowawczeRadioBtn = new StyledRadioButton();
        this.macierzynskiRadioBtn = new StyledRadioButton();
        this.endHoursLab = new System.Windows.Forms.Label();
        this.startHoursLab = new System.Windows.Forms.Label();
        this.toDayLab = new System.Windows.Forms.Label();
        this.blockRangeBtn = new StyledButton();
        this.fromDayLab = new System.Windows.Forms.Label();
        this.endHourUpDown = new StyledNumericUpDown();
        this.startHourUpDown = new StyledNumericUpDown();
        this.toChatUpDown = new StyledNumericUpDown();
        this.fromChatUpDown = new StyledNumericUpDown();
        this.badaniaRadioBtn = new StyledRadioButton();
        this.dodUrlopRadioBtn = new StyledRadioButton();
        this.wylotRadioBtn = new StyledRadioButton();
        this.opiekaRadioBtn = new StyledRadioButton();
        this.chorobowyRadioBtn = new StyledRadioButton();
        this.urlopRadioBtn = new StyledRadioButton();
        this.cancelBut = new StyledButton();
        this.userLab = new System.Windows.Forms.Label();
        this.dayCmb = new StyledComboBox();
        this.typGroupBox = new GroupPanel();
        this.previewBtn = new StyledButton();
        this.chatLengthCmb = new StyledComboBox();
        this.chatStartCmb = new StyledComboBox();
        this.chatHoursCmb = new StyledComboBox();
        this.lenghtDayStart = new StyledDateTimePicker();
        this.resetCellBtn = new StyledButton();
        this.startTimeLab = new System.Windows.Forms.Label();
        this.setLeaveBtn = new StyledButton();
        this.comboLeaveType = new StyledComboBox();
        this.leaveTypeLab = new System.Windows.Forms.Label();
        this.hoursLab = new System.Windows.Forms.Label();
        this.hourLab = new System.Windows.Forms.Label();
        this.dayLab = new System.Windows.Forms.Label();
        this.deleteRowBtn = new StyledButton();
        this.grafikCmb = new StyledComboBox();
        this.grafikLab = new System.Windows.Forms.Label();
        StyledButton applyRangeBtn = new StyledButton();
        this.groupReasons.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.endHourUpDown)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.startHourUpDown)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.toChatUpDown)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.fromChatUpDown)).BeginInit();
        this.typGroupBox.SuspendLayout();
        this.SuspendLayout();
        // 
        // applyRangeBtn
        // 
        applyRangeBtn.Location = new System.Drawing.Point(293, 68);
        applyRangeBtn.Name = StringResources.Get(563416538);
        applyRangeBtn.Size = new System.Drawing.Size(75, 23);
        applyRangeBtn.TabIndex = 19;
        applyRangeBtn.Text = StringResources.Get(563416521);
        applyRangeBtn.UseVisualStyleBackColor = true;
        applyRangeBtn.AddKeyUpHandler(new System.Windows.Forms.KeyEventHandler(this.FormKeyUp));
        applyRangeBtn.AddKeyDownHandler(new System.Windows.Forms.KeyEventHandler(this.FormKeyDown));
        applyRangeBtn.Click += new System.EventHandler(this.OnApplyRangeClick);
        // 
        // groupReasons
        // 
        this.groupReasons.Controls.Add(this.bezplatnyRadioBtn);
        this.groupReasons.Controls.Add(this.wychowawczeRadioBtn);
        this.groupReasons.Controls.Add(this.macierzynskiRadioBtn);
        this.groupReasons.Controls.Add(this.endHoursLab);
        this.groupReasons.Controls.Add(this.startHoursLab);
        this.groupReasons.Controls.Add(this.toDayLab);
        this.groupReasons.Controls.Add(this.blockRangeBtn);
        this.groupReasons.Controls.Add(this.fromDayLab);
        this.groupReasons.Controls.Add(applyRangeBtn);
        this.groupReasons.Controls.Add(this.endHourUpDown);
        this.groupReasons.Controls.Add(this.startHourUpDown);
        this.groupReasons.Controls.Add(this.toChatUpDown);
        this.groupReasons.Controls.Add(this.fromChatUpDown);
        this.groupReasons.Controls.Add(this.badaniaRadioBtn);
        this.groupReasons.Controls.Add(this.dodUrlopRadioBtn);
        this.groupReasons.Controls.Add(this.wylotRadioBtn);
        this.groupReasons.Controls.Add(this.opiekaRadioBtn);
        this.groupReasons.Controls.Add(this.chorobowyRadioBtn);
        this.groupReasons.Controls.Add(this.urlopRadioBtn);
        this.groupReasons.SetBorderColor(System.Drawing.Color.White);
        this.groupReasons.Location = new System.Drawing.Point(8, 35);
        this.groupReasons.Name = StringResources.Get(563552193);
        this.groupReasons.Size = new System.Drawing.Size(386, 104);
        this.groupReasons.TabIndex = 0;
        this.groupReasons.TabStop = false;
        this.groupReasons.Text = StringResources.Get(563416482);
        // 
        // bezplatnyRadioBtn
        // 
        this.bezplatnyRadioBtn.AutoSize = true;
        this.bezplatnyRadioBtn.Location = new System.Drawing.Point(108, 66);
        this.bezplatnyRadioBtn.Name = StringResources.Get(563416453);
        this.bezplatnyRadioBtn.Size = new System.Drawing.Size(72, 17);
        this.bezplatnyRadioBtn.TabIndex = 13;
        this.bezplatnyRadioBtn.TabStop = true;
        this.bezplatnyRadioBtn.Text = StringResources.Get(563416420);
        this.bezplatnyRadioBtn.UseVisualStyleBackColor = true;
        this.bezplatnyRadioBtn.CheckedChanged += new System.EventHandler(this.OnTypeCheckedChanged);
        this.bezplatnyRadioBtn.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FormKeyDown);
        this.bezplatnyRadioBtn.KeyUp += new System.Windows.Forms.KeyEventHandler(this.FormKeyUp);
        // 
        // wychowawczeRadioBtn
        // 
        this.wychowawczeRadioBtn.AutoSize = true;
        this.wychowawczeRadioBtn.Location = new System.Drawing.Point(6, 83);
        this.wychowawczeRadioBtn.Name = StringResources.Get(563416411);
        this.wychowawczeRadioBtn.Size = new System.Drawing.Size(94, 17);
        this.wychowawczeRadioBtn.TabIndex = 9;
        this.wychowawczeRadioBtn.TabStop = true;
        this.wychowawczeRadioBtn.Text = StringResources.Get(563416373);
        this.wychowawczeRadioBtn.UseVisualStyleBackColor = true;
        this.wychowawczeRadioBtn.CheckedChanged += new System.EventHandler(this.OnTypeCheckedChanged);
        this.wychowawczeRadioBtn.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FormKeyDown);
        this.wychowawczeRadioBtn.KeyUp += new System.Windows.Forms.KeyEventHandler(this.FormKeyUp);
        // 
        // macierzynskiRadioBtn
        // 
        this.macierzynskiRadioBtn.AutoSize = true;
        this.macierzynskiRadioBtn.Location = new System.Drawing.Point(6, 66);
        this.macierzynskiRadioBtn.Name = StringResources.Get(563416355);
        this.macierzynskiRadioBtn.Size = new System.Drawing.Size(85, 17);
        this.macierzynskiRadioBtn.TabIndex = 8;
        this.macierzynskiRadioBtn.TabStop = true;
        this.macierzynskiRadioBtn.Text = StringResources.Get(563416332);
        this.macierzynskiRadioBtn.UseVisualStyleBackColor = true;
        this.macierzynskiRadioBtn.CheckedChanged += new System.EventHandler(this.OnTypeCheckedChanged);
        this.macierzynskiRadioBtn.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FormKeyDown);
        this.macierzynskiRadioBtn.KeyUp += new System.Windows.Forms.KeyEventHandler(this.FormKeyUp);
        // 
        // endHoursLab
        // 
        this.endHoursLab.AutoSize = true;
        this.endHoursLab.Enabled = false;
        this.endHoursLab.Location = new System.Drawing.Point(278, 44);
        this.endHoursLab.Name = StringResources.Get(563416813);
        this.endHoursLab.Size = new System.Drawing.Size(36, 13);
        this.endHoursLab.TabIndex = 0;
        this.endHoursLab.Text = StringResources.Get(563416797);
        // 
        // startHoursLab
        // 
        this.startHoursLab.AutoSize = true;
        this.startHoursLab.Enabled = false;
        this.startHoursLab.Location = new System.Drawing.Point(278, 21);
        this.startHoursLab.Name = StringResources.Get(563416768);
        this.startHoursLab.Size = new System.Drawing.Size(36, 13);
        this.startHoursLab.TabIndex = 0;
        this.startHoursLab.Text = StringResources.Get(563416797);
        // 
        // toDayLab
        // 
        this.toDayLab.AutoSize = true;
        this.toDayLab.Location = new System.Drawing.Point(193, 44);
        this.toDayLab.Name = StringResources.Get(563567562);
        this.toDayLab.Size = new System.Drawing.Size(25, 13);
        this.toDayLab.TabIndex = 0;
        this.toDayLab.Text = StringResources.Get(563416752);
        // 
        // blockRangeBtn
        // 
        this.blockRangeBtn.Location = new System.Drawing.Point(197, 68);
        this.blockRangeBtn.Name = StringResources.Get(563416741);
        this.blockRangeBtn.Size = new System.Drawing.Size(75, 23);
        this.blockRangeBtn.TabIndex = 18;
        this.blockRangeBtn.Text = StringResources.Get(563416722);
        this.blockRangeBtn.UseVisualStyleBackColor = true;
        this.blockRangeBtn.AddKeyUpHandler(new System.Windows.Forms.KeyEventHandler(this.FormKeyUp));
        this.blockRangeBtn.AddKeyDownHandler(new System.Windows.Forms.KeyEventHandler(this.FormKeyDown));
        this.blockRangeBtn.Click += new System.EventHandler(this.OnBlockClick);
        // 
        // fromDayLab
        // 
        this.fromDayLab.AutoSize = true;
        this.fromDayLab.Location = new System.Drawing.Point(193, 21);
        this.fromDayLab.Name = StringResources.Get(563553658);
        this.fromDayLab.Size = new System.Drawing.Size(25, 13);
        this.fromDayLab.TabIndex = 0;
        this.fromDayLab.Text = StringResources.Get(563416717);
        // 
        // endHourUpDown
        // 
        this.endHourUpDown.Enabled = false;
        this.endHourUpDown.Location = new System.Drawing.Point(320, 42);
        this.endHourUpDown.Maximum = new decimal(new int[] {
        23,
        0,
        0,
        0});
        this.endHourUpDown.Name = StringResources.Get(563416690);
        this.endHourUpDown.ReadOnly = true;
        this.endHourUpDown.Size = new System.Drawing.Size(48, 20);
        this.endHourUpDown.TabIndex = 17;
        this.endHourUpDown.Value = new decimal(new int[] {
        1,
        0,
        0,
        0});
        this.endHourUpDown.ValueChanged += new System.EventHandler(this.OnEndHourChanged);
        this.endHourUpDown.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FormKeyDown);
        this.endHourUpDown.KeyUp += new System.Windows.Forms.KeyEventHandler(this.FormKeyUp);
        // 
        // startHourUpDown
        // 
        this.startHourUpDown.Enabled = false;
        this.startHourUpDown.Location = new System.Drawing.Point(320, 19);
        this.startHourUpDown.Maximum = new decimal(new int[] {
        23,
        0,
        0,
        0});
        this.startHourUpDown.Name = StringResources.Get(563416684);
        this.startHourUpDown.ReadOnly = true;
        this.startHourUpDown.Size = new System.Drawing.Size(48, 20);
        this.startHourUpDown.TabIndex = 16;
        this.startHourUpDown.ValueChanged += new System.EventHandler(this.OnStartHourChanged);
        this.startHourUpDown.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FormKeyDown);
        this.startHourUpDown.KeyUp += new System.Windows.Forms.KeyEventHandler(this.FormKeyUp);
        // 
        // toChatUpDown
        // 
        this.toChatUpDown.Location = new System.Drawing.Point(224, 42);
        this.toChatUpDown.Minimum = new decimal(new int[] {
        1,
        0,
        0,
        0});
        this.toChatUpDown.Name = StringResources.Get(563416646);
        this.toChatUpDown.Size = new System.Drawing.Size(48, 20);
        this.toChatUpDown.TabIndex = 15;
        this.toChatUpDown.Value = new decimal(new int[] {
        1,
        0,
        0,
        0});
        this.toChatUpDown.ValueChanged += new System.EventHandler(this.OnEndDayChanged);
        this.toChatUpDown.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FormKeyDown);
        this.toChatUpDown.KeyUp += new System.Windows.Forms.KeyEventHandler(this.FormKeyUp);
        // 
        // fromChatUpDown
        // 
        this.fromChatUpDown.Location = new System.Drawing.Point(224, 19);
        this.fromChatUpDown.Minimum = new decimal(new int[] {
        1,
        0,
        0,
        0});
        this.fromChatUpDown.Name = StringResources.Get(563416625);
        this.fromChatUpDown.Size = new System.Drawing.Size(48, 20);
        this.fromChatUpDown.TabIndex = 14;
        this.fromChatUpDown.Value = new decimal(new int[] {
        1,
        0,
        0,
        0});
        this.fromChatUpDown.ValueChanged += new System.EventHandler(this.OnStartDayChanged);
        this.fromChatUpDown.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FormKeyDown);
        this.fromChatUpDown.KeyUp += new System.Windows.Forms.KeyEventHandler(this.FormKeyUp);
        // 
        // badaniaRadioBtn
        // 
        this.badaniaRadioBtn.AutoSize = true;
        this.badaniaRadioBtn.Location = new System.Drawing.Point(6, 49);
        this.badaniaRadioBtn.Name = StringResources.Get(563416620);
        this.badaniaRadioBtn.Size = new System.Drawing.Size(95, 17);
        this.badaniaRadioBtn.TabIndex = 7;
        this.badaniaRadioBtn.TabStop = true;
        this.badaniaRadioBtn.Text = StringResources.Get(563416602);
        this.badaniaRadioBtn.UseVisualStyleBackColor = true;
        this.badaniaRadioBtn.CheckedChanged += new System.EventHandler(this.OnTypeCheckedChanged);
        this.badaniaRadioBtn.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FormKeyDown);
        this.badaniaRadioBtn.KeyUp += new System.Windows.Forms.KeyEventHandler(this.FormKeyUp);
        // 
        // dodUrlopRadioBtn
        // 
        this.dodUrlopRadioBtn.AutoSize = true;
        this.dodUrlopRadioBtn.Location = new System.Drawing.Point(6, 32);
        this.dodUrlopRadioBtn.Name = StringResources.Get(563417078);
        this.dodUrlopRadioBtn.Size = new System.Drawing.Size(72, 17);
        this.dodUrlopRadioBtn.TabIndex = 6;
        this.dodUrlopRadioBtn.TabStop = true;
        this.dodUrlopRadioBtn.Text = StringResources.Get(563417059);
        this.dodUrlopRadioBtn.UseVisualStyleBackColor = true;
        this.dodUrlopRadioBtn.CheckedChanged += new System.EventHandler(this.OnTypeCheckedChanged);
        this.dodUrlopRadioBtn.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FormKeyDown);
        this.dodUrlopRadioBtn.KeyUp += new System.Windows.Forms.KeyEventHandler(this.FormKeyUp);
        // 
        // wylotRadioBtn
        // 
        this.wylotRadioBtn.AutoSize = true;
        this.wylotRadioBtn.Location = new System.Drawing.Point(108, 49);
        this.wylotRadioBtn.Name = StringResources.Get(563417042);
        this.wylotRadioBtn.Size = new System.Drawing.Size(49, 17);
        this.wylotRadioBtn.TabIndex = 12;
        this.wylotRadioBtn.TabStop = true;
        this.wylotRadioBtn.Text = StringResources.Get(563589654);
        this.wylotRadioBtn.UseVisualStyleBackColor = true;
        this.wylotRadioBtn.CheckedChanged += new System.EventHandler(this.OnDepartureCheckedChanged);
        this.wylotRadioBtn.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FormKeyDown);
        this.wylotRadioBtn.KeyUp += new System.Windows.Forms.KeyEventHandler(this.FormKeyUp);
        // 
        // opiekaRadioBtn
        // 
        this.opiekaRadioBtn.AutoSize = true;
        this.opiekaRadioBtn.Location = new System.Drawing.Point(108, 32);
        this.opiekaRadioBtn.Name = StringResources.Get(563417026);
        this.opiekaRadioBtn.Size = new System.Drawing.Size(57, 17);
        this.opiekaRadioBtn.TabIndex = 11;
        this.opiekaRadioBtn.TabStop = true;
        this.opiekaRadioBtn.Text = StringResources.Get(563589768);
        this.opiekaRadioBtn.UseVisualStyleBackColor = true;
        this.opiekaRadioBtn.CheckedChanged += new System.EventHandler(this.OnTypeCheckedChanged);
        this.opiekaRadioBtn.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FormKeyDown);
        this.opiekaRadioBtn.KeyUp += new System.Windows.Forms.KeyEventHandler(this.FormKeyUp);
        // 
        // chorobowyRadioBtn
        // 
        this.chorobowyRadioBtn.AutoSize = true;
        this.chorobowyRadioBtn.Location = new System.Drawing.Point(108, 15);
        this.chorobowyRadioBtn.Name = StringResources.Get(563417009);
        this.chorobowyRadioBtn.Size = new System.Drawing.Size(78, 17);
        this.chorobowyRadioBtn.TabIndex = 10;
        this.chorobowyRadioBtn.TabStop = true;
        this.chorobowyRadioBtn.Text = StringResources.Get(563589814);
        this.chorobowyRadioBtn.UseVisualStyleBackColor = true;
        this.chorobowyRadioBtn.CheckedChanged += new System.EventHandler(this.OnTypeCheckedChanged);
        this.chorobowyRadioBtn.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FormKeyDown);
        this.chorobowyRadioBtn.KeyUp += new System.Windows.Forms.KeyEventHandler(this.FormKeyUp);
        // 
        // urlopRadioBtn
        // 
        this.urlopRadioBtn.AutoSize = true;
        this.urlopRadioBtn.Checked = true;
        this.urlopRadioBtn.Location = new System.Drawing.Point(6, 15);
        this.urlopRadioBtn.Name = StringResources.Get(563416992);
        this.urlopRadioBtn.Size = new System.Drawing.Size(48, 17);
        this.urlopRadioBtn.TabIndex = 5;
        this.urlopRadioBtn.TabStop = true;
        this.urlopRadioBtn.Text = StringResources.Get(563443972);
        this.urlopRadioBtn.UseVisualStyleBackColor = true;
        this.urlopRadioBtn.CheckedChanged += new System.EventHandler(this.OnTypeCheckedChanged);
        this.urlopRadioBtn.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FormKeyDown);
        this.urlopRadioBtn.KeyUp += new System.Windows.Forms.KeyEventHandler(this.FormKeyUp);
        // 
        // cancelBut
        // 
        this.cancelBut.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        this.cancelBut.Location = new System.Drawing.Point(648, 6);
        this.cancelBut.Name = StringResources.Get(563552480);
        this.cancelBut.Size = new System.Drawing.Size(75, 23);
        this.cancelBut.TabIndex = 4;
        this.cancelBut.Text = StringResources.Get(563552465);
        this.cancelBut.UseVisualStyleBackColor = true;
        this.cancelBut.AddKeyUpHandler(new System.Windows.Forms.KeyEventHandler(this.FormKeyUp));
        this.cancelBut.AddKeyDownHandler(new System.Windows.Forms.KeyEventHandler(this.FormKeyDown));
        this.cancelBut.Click += new System.EventHandler(this.OnCancelClick);
        // 
        // userLab
        // 
        this.userLab.AutoSize = true;
        this.userLab.Location = new System.Drawing.Point(5, 11);
        this.userLab.Name = StringResources.Get(563570047);
        this.userLab.Size = new System.Drawing.Size(81, 13);
        this.userLab.TabIndex = 0;
        this.userLab.Text = StringResources.Get(563544153);
        // 
        // dayCmb
        // 
        this.dayCmb.FormattingEnabled = true;
        this.dayCmb.Location = new System.Drawing.Point(92, 8);
        this.dayCmb.Name = StringResources.Get(563416976);
        this.dayCmb.Size = new System.Drawing.Size(302, 21);
        this.dayCmb.TabIndex = 1;
        this.dayCmb.SelectedIndexChanged += new System.EventHandler(this.OnEmployeeChanged);
        this.dayCmb.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FormKeyDown);
        this.dayCmb.KeyUp += new System.Windows.Forms.KeyEventHandler(this.FormKeyUp);
        // 
        // typGroupBox
        // 
        this.typGroupBox.Controls.Add(this.previewBtn);
        this.typGroupBox.Controls.Add(this.chatLengthCmb);
        this.typGroupBox.Controls.Add(this.chatStartCmb);
        this.typGroupBox.Controls.Add(this.chatHoursCmb);
        this.typGroupBox.Controls.Add(this.lenghtDayStart);
        this.typGroupBox.Controls.Add(this.resetCellBtn);
        this.typGroupBox.Controls.Add(this.startTimeLab);
        this.typGroupBox.Controls.Add(this.setLeaveBtn);
        this.typGroupBox.Controls.Add(this.comboLeaveType);
        this.typGroupBox.Controls.Add(this.leaveTypeLab);
        this.typGroupBox.Controls.Add(this.hoursLab);
        this.typGroupBox.Controls.Add(this.hourLab);
        this.typGroupBox.Controls.Add(this.dayLab);
        this.typGroupBox.SetBorderColor(System.Drawing.Color.White);
        this.typGroupBox.Location = new System.Drawing.Point(400, 35);
        this.typGroupBox.Name = StringResources.Get(563552024);
        this.typGroupBox.Size = new System.Drawing.Size(327, 104);
        this.typGroupBox.TabIndex = 0;
        this.typGroupBox.TabStop = false;
        this.typGroupBox.Text = StringResources.Get(563416972);
        // 
        // previewBtn
        // 
        this.previewBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
        this.previewBtn.Location = new System.Drawing.Point(281, 64);
        this.previewBtn.Name = StringResources.Get(563570638);
        this.previewBtn.Size = new System.Drawing.Size(40, 35);
        this.previewBtn.TabIndex = 27;
        this.previewBtn.Text = StringResources.Get(563570608);
        this.previewBtn.UseVisualStyleBackColor = true;
        this.previewBtn.AddKeyUpHandler(new System.Windows.Forms.KeyEventHandler(this.FormKeyUp));
        this.previewBtn.AddKeyDownHandler(new System.Windows.Forms.KeyEventHandler(this.FormKeyDown));
        this.previewBtn.Click += new System.EventHandler(this.OnPreviewClick);
        // 
        // chatLengthCmb
        // 
        this.chatLengthCmb.BackColor = System.Drawing.SystemColors.Window;
        this.chatLengthCmb.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        this.chatLengthCmb.FormattingEnabled = true;
        this.chatLengthCmb.Location = new System.Drawing.Point(55, 18);
        this.chatLengthCmb.MaxDropDownItems = 31;
        this.chatLengthCmb.Name = StringResources.Get(563416917);
        this.chatLengthCmb.Size = new System.Drawing.Size(36, 21);
        this.chatLengthCmb.TabIndex = 20;
        this.chatLengthCmb.SelectedIndexChanged += new System.EventHandler(this.OnDayChanged);
        this.chatLengthCmb.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FormKeyDown);
        this.chatLengthCmb.KeyUp += new System.Windows.Forms.KeyEventHandler(this.FormKeyUp);
        // 
        // chatStartCmb
        // 
        this.chatStartCmb.BackColor = System.Drawing.SystemColors.Window;
        this.chatStartCmb.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        this.chatStartCmb.FormattingEnabled = true;
        this.chatStartCmb.Items.AddRange(new object[] {
        StringResources.Get(563544565),
        StringResources.Get(563544369),
        StringResources.Get(563544342),
        StringResources.Get(563544321),
        StringResources.Get(563544801),
        StringResources.Get(563544766),
        StringResources.Get(563544705),
        StringResources.Get(563544699),
        StringResources.Get(563544662),
        StringResources.Get(563544609),
        StringResources.Get(563545061),
        StringResources.Get(563545068),
        StringResources.Get(563545043),
        StringResources.Get(563545050),
        StringResources.Get(563416901),
        StringResources.Get(563416908),
        StringResources.Get(563416883),
        StringResources.Get(563416890),
        StringResources.Get(563416865),
        StringResources.Get(563416872),
        StringResources.Get(563416863),
        StringResources.Get(563416838),
        StringResources.Get(563416845),
        StringResources.Get(563415284)});
        this.chatStartCmb.Location = new System.Drawing.Point(55, 41);
        this.chatStartCmb.MaxDropDownItems = 24;
        this.chatStartCmb.Name = StringResources.Get(563415291);
        this.chatStartCmb.Size = new System.Drawing.Size(36, 21);
        this.chatStartCmb.TabIndex = 21;
        this.chatStartCmb.SelectedIndexChanged += new System.EventHandler(this.OnHourChanged);
        this.chatStartCmb.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FormKeyDown);
        this.chatStartCmb.KeyUp += new System.Windows.Forms.KeyEventHandler(this.FormKeyUp);
        // 
        // chatHoursCmb
        // 
        this.chatHoursCmb.BackColor = System.Drawing.SystemColors.Window;
        this.chatHoursCmb.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        this.chatHoursCmb.Enabled = false;
        this.chatHoursCmb.FormattingEnabled = true;
        this.chatHoursCmb.Items.AddRange(new object[] {
        StringResources.Get(563544565),
        StringResources.Get(563544369),
        StringResources.Get(563544342),
        StringResources.Get(563544321),
        StringResources.Get(563544801),
        StringResources.Get(563544766),
        StringResources.Get(563544705),
        StringResources.Get(563544699),
        StringResources.Get(563544662),
        StringResources.Get(563544609),
        StringResources.Get(563545061),
        StringResources.Get(563545068),
        StringResources.Get(563545043),
        StringResources.Get(563545050),
        StringResources.Get(563416901),
        StringResources.Get(563416908),
        StringResources.Get(563416883),
        StringResources.Get(563416890),
        StringResources.Get(563416865),
        StringResources.Get(563416872),
        StringResources.Get(563416863),
        StringResources.Get(563416838),
        StringResources.Get(563416845),
        StringResources.Get(563415284)});
        this.chatHoursCmb.Location = new System.Drawing.Point(156, 41);
        this.chatHoursCmb.Name = StringResources.Get(563415272);
        this.chatHoursCmb.Size = new System.Drawing.Size(36, 21);
        this.chatHoursCmb.TabIndex = 24;
        this.chatHoursCmb.SelectedIndexChanged += new System.EventHandler(this.OnLeaveTypeChanged);
        this.chatHoursCmb.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FormKeyDown);
        this.chatHoursCmb.KeyUp += new System.Windows.Forms.KeyEventHandler(this.FormKeyUp);
        // 
        // lenghtDayStart
        // 
        this.lenghtDayStart.CustomFormat = StringResources.Get(563415238);
        this.lenghtDayStart.Enabled = false;
        this.lenghtDayStart.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
        this.lenghtDayStart.Location = new System.Drawing.Point(55, 65);
        this.lenghtDayStart.Name = StringResources.Get(563415242);
        this.lenghtDayStart.ShowUpDown = true;
        this.lenghtDayStart.Size = new System.Drawing.Size(50, 20);
        this.lenghtDayStart.TabIndex = 22;
        this.lenghtDayStart.ValueChanged += new System.EventHandler(this.OnLeaveTypeChanged);
        this.lenghtDayStart.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FormKeyDown);
        this.lenghtDayStart.KeyUp += new System.Windows.Forms.KeyEventHandler(this.FormKeyUp);
        // 
        // resetCellBtn
        // 
        this.resetCellBtn.Location = new System.Drawing.Point(200, 73);
        this.resetCellBtn.Name = StringResources.Get(563415206);
        this.resetCellBtn.Size = new System.Drawing.Size(75, 23);
        this.resetCellBtn.TabIndex = 26;
        this.resetCellBtn.Text = StringResources.Get(563416722);
        this.resetCellBtn.UseVisualStyleBackColor = true;
        this.resetCellBtn.AddKeyUpHandler(new System.Windows.Forms.KeyEventHandler(this.FormKeyUp));
        this.resetCellBtn.AddKeyDownHandler(new System.Windows.Forms.KeyEventHandler(this.FormKeyDown));
        this.resetCellBtn.Click += new System.EventHandler(this.OnResetCellClick);
        // 
        // startTimeLab
        // 
        this.startTimeLab.AutoSize = true;
        this.startTimeLab.Location = new System.Drawing.Point(6, 68);
        this.startTimeLab.Name = StringResources.Get(563553626);
        this.startTimeLab.Size = new System.Drawing.Size(48, 13);
        this.startTimeLab.TabIndex = 0;
        this.startTimeLab.Text = StringResources.Get(563415183);
        // 
        // setLeaveBtn
        // 
        this.setLeaveBtn.Location = new System.Drawing.Point(119, 73);
        this.setLeaveBtn.Name = StringResources.Get(563415152);
        this.setLeaveBtn.Size = new System.Drawing.Size(75, 23);
        this.setLeaveBtn.TabIndex = 25;
        this.setLeaveBtn.Text = StringResources.Get(563415133);
        this.setLeaveBtn.UseVisualStyleBackColor = true;
        this.setLeaveBtn.AddKeyUpHandler(new System.Windows.Forms.KeyEventHandler(this.FormKeyUp));
        this.setLeaveBtn.AddKeyDownHandler(new System.Windows.Forms.KeyEventHandler(this.FormKeyDown));
        this.setLeaveBtn.Click += new System.EventHandler(this.OnSetLeaveClick);
        // 
        // comboLeaveType
        // 
        this.comboLeaveType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        this.comboLeaveType.DropDownWidth = 190;
        this.comboLeaveType.FormattingEnabled = true;
        this.comboLeaveType.Location = new System.Drawing.Point(156, 18);
        this.comboLeaveType.MaxDropDownItems = 10;
        this.comboLeaveType.Name = StringResources.Get(563415094);
        this.comboLeaveType.Size = new System.Drawing.Size(165, 21);
        this.comboLeaveType.TabIndex = 23;
        this.comboLeaveType.SelectedIndexChanged += new System.EventHandler(this.OnLeaveTypeChanged);
        this.comboLeaveType.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FormKeyDown);
        this.comboLeaveType.KeyUp += new System.Windows.Forms.KeyEventHandler(this.FormKeyUp);
        // 
        // leaveTypeLab
        // 
        this.leaveTypeLab.AutoSize = true;
        this.leaveTypeLab.Location = new System.Drawing.Point(109, 21);
        this.leaveTypeLab.Name = StringResources.Get(563557464);
        this.leaveTypeLab.Size = new System.Drawing.Size(42, 13);
        this.leaveTypeLab.TabIndex = 0;
        this.leaveTypeLab.Text = StringResources.Get(563415073);
        // 
        // hoursLab
        // 
        this.hoursLab.AutoSize = true;
        this.hoursLab.Location = new System.Drawing.Point(109, 44);
        this.hoursLab.Name = StringResources.Get(563553390);
        this.hoursLab.Size = new System.Drawing.Size(41, 13);
        this.hoursLab.TabIndex = 0;
        this.hoursLab.Text = StringResources.Get(563415059);
        // 
        // hourLab
        // 
        this.hourLab.AutoSize = true;
        this.hourLab.Location = new System.Drawing.Point(6, 44);
        this.hourLab.Name = StringResources.Get(563567391);
        this.hourLab.Size = new System.Drawing.Size(43, 13);
        this.hourLab.TabIndex = 0;
        this.hourLab.Text = StringResources.Get(563415045);
        // 
        // dayLab
        // 
        this.dayLab.AutoSize = true;
        this.dayLab.Location = new System.Drawing.Point(6, 21);
        this.dayLab.Name = StringResources.Get(563555269);
        this.dayLab.Size = new System.Drawing.Size(30, 13);
        this.dayLab.TabIndex = 0;
        this.dayLab.Text = StringResources.Get(563415543);
        // 
        // deleteRowBtn
        // 
        this.deleteRowBtn.Location = new System.Drawing.Point(525, 6);
        this.deleteRowBtn.Name = StringResources.Get(563415547);
        this.deleteRowBtn.Size = new System.Drawing.Size(117, 23);
        this.deleteRowBtn.TabIndex = 3;
        this.deleteRowBtn.Text = StringResources.Get(563415529);
        this.deleteRowBtn.UseVisualStyleBackColor = true;
        this.deleteRowBtn.AddKeyUpHandler(new System.Windows.Forms.KeyEventHandler(this.FormKeyUp));
        this.deleteRowBtn.AddKeyDownHandler(new System.Windows.Forms.KeyEventHandler(this.FormKeyDown));
        this.deleteRowBtn.Click += new System.EventHandler(this.OnDeleteClick);
        // 
        // grafikCmb
        // 
        this.grafikCmb.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        this.grafikCmb.DropDownWidth = 100;
        this.grafikCmb.FormattingEnabled = true;
        this.grafikCmb.Location = new System.Drawing.Point(455, 8);
        this.grafikCmb.MaxDropDownItems = 16;
        this.grafikCmb.Name = StringResources.Get(563415496);
        this.grafikCmb.Size = new System.Drawing.Size(21, 21);
        this.grafikCmb.TabIndex = 2;
        this.grafikCmb.SelectedIndexChanged += new System.EventHandler(this.OnScheduleSelected);
        this.grafikCmb.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FormKeyDown);
        this.grafikCmb.KeyUp += new System.Windows.Forms.KeyEventHandler(this.FormKeyUp);
        // 
        // grafikLab
        // 
        this.grafikLab.AutoSize = true;
        this.grafikLab.Location = new System.Drawing.Point(406, 11);
        this.grafikLab.Name = StringResources.Get(563555306);
        this.grafikLab.Size = new System.Drawing.Size(38, 13);
        this.grafikLab.TabIndex = 0;
        this.grafikLab.Text = StringResources.Get(563415458);
        // 
        // LeaveRequestForm2
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.CancelButton = this.cancelBut;
        this.ClientSize = new System.Drawing.Size(735, 146);
        this.Controls.Add(this.grafikLab);
        this.Controls.Add(this.grafikCmb);
        this.Controls.Add(this.deleteRowBtn);
        this.Controls.Add(this.typGroupBox);
        this.Controls.Add(this.dayCmb);
        this.Controls.Add(this.userLab);
        this.Controls.Add(this.cancelBut);
        this.Controls.Add(this.groupReasons);
        this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.Name = StringResources.Get(563415444);
        this.ShowInTaskbar = false;
        this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
        this.Text = StringResources.Get(563415424);
        this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.OnFormClosed);
        this.Load += new System.EventHandler(this.OnFormLoad);
        this.LocationChanged += new System.EventHandler(this.FormLocationChanged);
        this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FormKeyDown);
        this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.FormKeyUp);
        this.groupReasons.ResumeLayout(false);
        this.groupReasons.PerformLayout();
        ((System.ComponentModel.ISupportInitialize)(this.endHourUpDown)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.startHourUpDown)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.toChatUpDown)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.fromChatUpDown)).EndInit();
        this.typGroupBox.ResumeLayout(false);
        this.typGroupBox.PerformLayout();
        this.ResumeLayout(false);
        this.PerformLayout();
    }

    #endregion


    #region Nested types

    /// <summary>
    /// Combo item that pairs a display label with its AbsenceKind. ToString returns the label,
    /// which the combo shows and SelectLeaveType sets as the combo text.
    /// </summary>
    private sealed class LeaveOption
    {
        public string Label;
        public AbsenceKind Category;

        public LeaveOption(string label, AbsenceKind category)
        {
            this.Label = label;
            this.Category = category;
        }

        public override string ToString()
        {
            return Label;
        }
    }

    #endregion
}
