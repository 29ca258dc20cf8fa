using System;

/// <summary>
/// A range of integers between a minimum and a maximum
/// </summary>
internal struct IntRange
{
    // public constructor(s)
    public IntRange(Int32 minimum, Int32 maximum)
    {
        // Equal bounds are allowed, so (5, 5) is a one-value range; only minimum above maximum
        // throws.
        if (minimum > maximum)
        {
            throw new Exception("Element liegt nicht im Suchbereich.");
        }
        this.Minimum = minimum;
        this.Maximum = maximum;
    }
    // public overrides
    public override String ToString()
    {
        return "{ " + this.Minimum + ", " + this.Maximum;
    }

    // public instance fields
    public Int32 Minimum;
    public Int32 Maximum;
}
