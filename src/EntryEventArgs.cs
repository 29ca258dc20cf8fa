using System;

/// <summary>
/// A named entry saved by EntryForm: its name, level name and hour values.
/// </summary>
public sealed class EntryEventArgs : EventArgs
{
    private readonly string name;
    private readonly string unitName;
    private readonly short[] values;

    public EntryEventArgs(string name, string unitName, short leftTop, short rightTop, short leftMiddle, short rightMiddle, short leftBottom, short leftUnit, short rightUnit)
    {
        this.name = name;
        this.unitName = unitName;
        values = new short[] { leftTop, rightTop, leftMiddle, rightMiddle, leftBottom, leftUnit, rightUnit };
    }
}

public delegate void EntrySubmittedHandler(object sender, EntryEventArgs e);
