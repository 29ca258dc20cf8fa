using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

/// <summary>
/// The working calendar of a month: each day with its weekday and kind (working day, Saturday or
/// free day, Sunday or holiday) and the month's full-time norm. The month is chosen above the
/// list and starts at the one given.
/// </summary>
internal sealed class ScheduleForm2 : Form
{
    private DateTimePicker monthPicker = new DateTimePicker();
    private ListView dayList = new ListView();
    private Label normLabel = new Label();
    private ErrorHandler saveRequested;
    private ErrorHandler deleteRequested;

    public ScheduleForm2(short year, byte month)
    {
        Text = "Kalendarz pracy";
        MinimizeBox = ShowInTaskbar = false;
        StartPosition = FormStartPosition.CenterParent;
        ClientSize = new Size(340, 460);
        monthPicker.Format = DateTimePickerFormat.Custom;
        monthPicker.CustomFormat = "MMMM yyyy";
        monthPicker.SetBounds(12, 12, 200, 21);
        // Set before ValueChanged is hooked, so the constructor does not fill the list through the
        // handler.
        monthPicker.Value = new DateTime(year, month, 1);
        monthPicker.ValueChanged += OnMonthChanged;
        dayList.View = View.Details;
        dayList.FullRowSelect = true;
        dayList.SetBounds(12, 42, 316, 340);
        dayList.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
        dayList.Columns.Add("Dzień", 60);
        dayList.Columns.Add("Dzień tygodnia", 120);
        dayList.Columns.Add("Rodzaj", 110);
        normLabel.SetBounds(12, 390, 316, 20);
        normLabel.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
        Button closeButton = new Button();
        closeButton.Text = "Zamknij";
        // Together with CancelButton, Escape closes the form too.
        closeButton.DialogResult = DialogResult.Cancel;
        closeButton.SetBounds(248, 424, 80, 26);
        closeButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
        Button applyButton = new Button();
        applyButton.Text = "Zastosuj";
        applyButton.SetBounds(162, 424, 80, 26);
        applyButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
        applyButton.Click += OnApplyClick;
        Controls.AddRange(new Control[] { monthPicker, dayList, normLabel, applyButton, closeButton });
        CancelButton = closeButton;
        // The first fill is done here because the handler was not yet attached when the month was
        // set.
        ShowMonth();
    }

    private void ShowMonth()
    {
        Calendar calendar = Calendar.ForMonth((short)monthPicker.Value.Year, (byte)monthPicker.Value.Month);
        // Cleared first so that changing the month does not stack rows.
        dayList.Items.Clear();
        DayInfo[] days = calendar.GetDays();
        for (int i = 0; i < days.Length; i++)
        {
            // The i-th DayInfo is shown as the day i after the calendar's date.
            DateTime date = calendar.GetDate().AddDays(i);
            ListViewItem item = new ListViewItem(date.Day.ToString());
            item.SubItems.Add(CultureInfo.CurrentCulture.DateTimeFormat.GetDayName(date.DayOfWeek));
            // Any state other than Normal or Sunday shows as a free day.
            item.SubItems.Add(days[i].State == PageState.Normal ? "roboczy" : days[i].State == PageState.Sunday ? "świąteczny" : "wolny");
            dayList.Items.Add(item);
        }
        normLabel.Text = "Norma czasu pracy: " + calendar.GetWorkingHours() + " h";
    }

    private void OnMonthChanged(object sender, EventArgs e)
    {
        ShowMonth();
    }

    /// <summary>
    /// The open schedules of the chosen month and its neighbours take this calendar.
    /// </summary>
    private void OnApplyClick(object sender, EventArgs e)
    {
        // Without a handler the click does nothing; the event carries only the first day of the
        // chosen month.
        if (saveRequested != null)
            saveRequested(this, new ErrorEventArgs(null, new DateTime(monthPicker.Value.Year, monthPicker.Value.Month, 1), null, null, null));
    }

    public void AddSaveRequested(ErrorHandler handler)
    {
        saveRequested += handler;
    }

    public void AddDeleteRequested(ErrorHandler handler)
    {
        deleteRequested += handler;
    }
}
