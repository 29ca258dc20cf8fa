using System;

/// <summary>
/// An undo entry holding one value; subclasses say how the value is copied.
/// </summary>
internal abstract class StateItem : ICloneable
{
    private readonly object value;

    protected StateItem(object value)
    {
        this.value = value;
    }

    public object Value
    {
        get { return value; }
    }

    public abstract object Clone();
}
