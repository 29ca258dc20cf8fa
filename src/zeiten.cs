/*
 * Formats hour values and time spans as text, and keeps a fixed-size list of shifts whose positive
 * durations can be totalled. The two classes do not use each other.
 */
using System;
using System.Text;

internal sealed class DurationFormatter
{
    public        DurationFormatter()
        {
        }

    /// <summary>
    /// Gives two decimals in the current culture. Negative values are formatted from their absolute
    /// value with a leading minus, so -1.5 gives "-1.50".
    /// </summary>
    public        string FormatNumber(double time_in_hours)
        {
        if (time_in_hours >= 0.0)
            return(String.Format("{0:0.00}", time_in_hours).Trim());
        else
            return("-" + String.Format("{0:0.00}", System.Math.Abs(time_in_hours)).Trim());
        }

    /// <summary>
    /// Zero gives "00:00", and a span of minus 90 minutes gives "-01:30".
    /// </summary>
    public        string     FormatSignedDuration(System.TimeSpan time_span)
        {
            if (time_span.Ticks > 0)
                return(FormatPositiveSpan(time_span));
            else if (time_span.Ticks < 0)
                return("-" + FormatPositiveSpan(time_span));
            return("00:00");
        }

    private       string     FormatPositiveSpan(System.TimeSpan time_span)
        {
            int    hours;
            int    minutes;
            string sh;
            string sm;

            // Whole hours come from the truncated TotalHours, so spans of a day or more keep
            // counting up: 27 h 5 min gives "27:05". Hours are padded to at least two digits and
            // minutes to exactly two.
            hours = System.Math.Abs((int) time_span.TotalHours);
            minutes = System.Math.Abs(time_span.Minutes);

            sh = String.Format("{0:00}", hours).Trim();
            sm = (minutes > 9 ? minutes.ToString() : "0" + minutes.ToString());

            System.Text.StringBuilder sbret = new System.Text.StringBuilder(32);
            sbret.Append(sh);
            sbret.Append(':');
            sbret.Append(sm);

            return(sbret.ToString());
        }
}

internal sealed class TimeEntryList
{
    private Shift2[] sheet;

    /// <summary>
    /// A count of zero or less throws, so the list always has at least one slot.
    /// </summary>
    public TimeEntryList(int cnt)
    {
        if (cnt <= 0)
            throw new IndexOutOfRangeException("Cannot create and handle empty time span sheet");

        sheet = new Shift2[cnt];
    }

    /// <summary>
    /// col is one-based; values outside 1 to the list length are ignored without error.
    /// </summary>
    public void SetShift(Shift2 shift, int col)
    {
        if (col > 0 && col <= sheet.Length)
            sheet[col - 1] = shift;
    }

    /// <summary>
    /// Empty slots and shifts with zero or negative duration are left out of the sum.
    /// </summary>
    public string GetTotalDuration()
    {
        TimeSpan t;
        int cnt;
        int i;

        t = new TimeSpan();

        cnt = sheet.Length;
        for (i = 0; i < cnt; i++)
        {
            Shift2 shift = sheet[i];
            if (shift != null)
                if (shift.GetDuration().Ticks > 0)
                    t += shift.GetDuration();
        }

        return(TimeFormatter.Format(t));
    }

    /// <summary>
    /// Returns the internal array itself, so changes the caller makes affect this list.
    /// </summary>
    public Shift2[] GetShifts()
    {
        return(sheet);
    }
}
