using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// The month calendar of days off: a grid of the month's days coloured by kind. A click makes an
/// ordinary day free and a free day or holiday ordinary; Changing is asked first and may cancel,
/// Changed follows. Undo gives every changed day its first kind back.
/// </summary>
public sealed class CalendarControl : UserControl, DataSourceBase
{
    private const int HeaderHeight = 24;

    private Calendar calendar;
    private PageState[] original;
    private CalendarView viewMode = CalendarView.Month;
    private CalendarChangedHandler calendarChanged;
    private ChangedHandler changed;
    private ChangingHandler changing;

    public CalendarControl()
    {
        DoubleBuffered = true;
        SetStartDate(DateTime.Now);
    }

    public void AddCalendarChanged(CalendarChangedHandler handler)
    {
        calendarChanged += handler;
    }

    public void AddChanged(ChangedHandler handler)
    {
        changed += handler;
    }

    public void AddChanging(ChangingHandler handler)
    {
        changing += handler;
    }

    /// <summary>
    /// Shows the month of the date, with the days' kinds by the week.
    /// </summary>
    public void SetStartDate(DateTime value)
    {
        calendar = Calendar.Create((ushort)value.Year, (byte)value.Month);
        original = new PageState[calendar.GetDayCount()];
        for (int i = 0; i < original.Length; i++)
            original[i] = calendar.GetDays()[i].State;
        Invalidate();
        if (calendarChanged != null)
            calendarChanged(this);
    }

    public Calendar GetCalendar()
    {
        return calendar;
    }

    public DateTime GetSelectedMonth()
    {
        return calendar.GetMonthStart();
    }

    public CalendarView GetViewMode()
    {
        return viewMode;
    }

    public void SetViewMode(CalendarView value)
    {
        viewMode = value;
        Invalidate();
    }

    public bool IsAvailable()
    {
        return calendar != null;
    }

    public string DisplayText()
    {
        return GetTitle();
    }

    private string GetTitle()
    {
        return calendar.GetKindName() + " " + calendar.GetYear();
    }

    public bool IsChanged()
    {
        for (int i = 0; i < original.Length; i++)
        {
            if (calendar.GetDays()[i].State != original[i])
                return true;
        }
        return false;
    }

    public void Undo()
    {
        for (int i = 0; i < original.Length; i++)
            calendar.GetDays()[i].State = original[i];
        Invalidate();
    }

    /// <summary>The change of the month's norm hours against the first state.</summary>
    public int GetFirstValue()
    {
        return calendar.GetWorkingHours() - 8 * Count(original, PageState.Normal);
    }

    /// <summary>The change in the number of ordinary days.</summary>
    public int GetSecondValue()
    {
        return CountChange(PageState.Normal);
    }

    /// <summary>The change in the number of free days.</summary>
    public int GetThirdValue()
    {
        return CountChange(PageState.Saturday);
    }

    /// <summary>The change in the number of holidays.</summary>
    public int GetFourthValue()
    {
        return CountChange(PageState.Sunday);
    }

    /// <summary>
    /// Makes an ordinary day free and any other day ordinary, unless a Changing handler cancels.
    /// </summary>
    public bool ChangeDay(byte day)
    {
        DayInfo info = calendar.GetDays()[day - 1];
        PageState next = info.State == PageState.Normal ? PageState.Saturday : PageState.Normal;
        int total = calendar.GetWorkingHours();
        int balance = total + (next == PageState.Normal ? 8 : 0) - (info.State == PageState.Normal ? 8 : 0);
        DateTime start = calendar.GetDate().AddDays(day - 1);
        ChangingEventArgs e = new ChangingEventArgs(day, next, start, start.AddDays(1), total, balance);
        if (changing != null)
            changing(this, e);
        if (e.IsCancelled())
            return false;
        info.State = next;
        Invalidate();
        if (changed != null)
            changed(this, e);
        return true;
    }

    private int CountChange(PageState state)
    {
        List<PageState> now = new List<PageState>();
        foreach (DayInfo info in calendar.GetDays())
            now.Add(info.State);
        return Count(now.ToArray(), state) - Count(original, state);
    }

    private static int Count(PageState[] states, PageState state)
    {
        int count = 0;
        foreach (PageState s in states)
        {
            if (s == state)
                count++;
        }
        return count;
    }

    private Rectangle GetDayBounds(int day)
    {
        int column = ((int)calendar.GetDate().DayOfWeek + 6) % 7 + day - 1;
        int width = Math.Max(ClientSize.Width / 7, 1);
        int height = Math.Max((ClientSize.Height - HeaderHeight) / 6, 1);
        return new Rectangle(column % 7 * width, HeaderHeight + column / 7 * height, width - 1, height - 1);
    }

    protected override void OnPaint(PaintEventArgs e)
    {
        base.OnPaint(e);
        TextRenderer.DrawText(e.Graphics, GetTitle(), Font, new Rectangle(0, 0, ClientSize.Width, HeaderHeight), ForeColor);
        for (int day = 1; day <= calendar.GetDayCount(); day++)
        {
            Rectangle bounds = GetDayBounds(day);
            PageState state = calendar.GetDays()[day - 1].State;
            Color back = state == PageState.Normal ? Color.White : state == PageState.Saturday ? Color.LightGreen : Color.LightCoral;
            using (Brush brush = new SolidBrush(back))
                e.Graphics.FillRectangle(brush, bounds);
            e.Graphics.DrawRectangle(Pens.Gray, bounds);
            TextRenderer.DrawText(e.Graphics, day.ToString(), Font, bounds, Color.Black);
        }
    }

    protected override void OnMouseClick(MouseEventArgs e)
    {
        base.OnMouseClick(e);
        for (int day = 1; day <= calendar.GetDayCount(); day++)
        {
            if (GetDayBounds(day).Contains(e.Location))
            {
                ChangeDay((byte)day);
                return;
            }
        }
    }
}

/// <summary>The dates shown by a CalendarControl changed.</summary>
public delegate void CalendarChangedHandler(object sender);
