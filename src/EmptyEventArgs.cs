/*
 * Event arguments that carry no data beyond what EventArgs itself has.
 */
using System;

public sealed class EmptyEventArgs : EventArgs
{
    public EmptyEventArgs()
    {
    }
}
