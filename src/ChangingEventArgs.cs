using System;

/// <summary>
/// Raised before a calendar day changes its kind: the day, its new kind and time span, and the
/// month's norm hours before (total) and after (balance) the change. A handler may cancel it.
/// </summary>
public sealed class ChangingEventArgs : EventArgs
{
    private readonly byte day;
    private readonly PageState value;
    private readonly DateTime start;
    private readonly DateTime end;
    private readonly int total;
    private readonly int balance;
    private bool cancel;

    public ChangingEventArgs(byte day, PageState value, DateTime start, DateTime end, int total, int balance)
    {
        this.day = day;
        this.value = value;
        this.start = start;
        this.end = end;
        this.total = total;
        this.balance = balance;
    }

    public byte GetDay()
    {
        return day;
    }

    public PageState GetValue()
    {
        return value;
    }

    public DateTime GetStart()
    {
        return start;
    }

    public DateTime GetEnd()
    {
        return end;
    }

    public int GetTotal()
    {
        return total;
    }

    public int GetBalance()
    {
        return balance;
    }

    public bool IsCancelled()
    {
        return cancel;
    }

    public void SetCancel(bool value)
    {
        cancel = value;
    }
}

/// <summary>Before a calendar change; setting cancel stops it.</summary>
public delegate void ChangingHandler(object sender, ChangingEventArgs e);

/// <summary>After a calendar change; e is null after an undo.</summary>
public delegate void ChangedHandler(object sender, ChangingEventArgs e);
