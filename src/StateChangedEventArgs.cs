/*
 * Holds a channel byte plus a start and length as event data; the constructor copies the three
 * values into readonly fields.
 */
using System;

internal sealed class StateChangedEventArgs : EventArgs
{
    // Public Instance Constructors
    public StateChangedEventArgs(Byte channel, Int32 start, Int32 length)
    {
        this.Channel = channel;
        this.Start = start;
        this.Length = length;
    } // constructor

    // Public Instance Fields
    public readonly Byte Channel;
    public readonly Int32 Start;
    public readonly Int32 Length;

} // StateChangedEventArgs
