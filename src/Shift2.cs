using System;

/// <summary>
/// One printed cell of the monthly grid: its text and the time it stands for.
/// </summary>
internal sealed class Shift2
{
    private string text;

    private TimeSpan duration;

    public Shift2(string text, TimeSpan duration)
    {
        this.text = text;
        this.duration = duration;
    }

    public string GetText()
    {
        return text;
    }

    public TimeSpan GetDuration()
    {
        return duration;
    }
}
