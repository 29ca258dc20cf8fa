/// <summary>
/// A time of day from 00:00:00 up to and including 24:00:00, compared by its seconds.
/// </summary>
internal struct TimeOfDay
{
    private readonly int seconds;

    public TimeOfDay(byte hours, byte minutes, byte seconds)
    {
        // 23:59:59 gives 86399 seconds and 24:00:00 gives 86400; the parts are not checked against
        // their ranges.
        this.seconds = hours * 3600 + minutes * 60 + seconds;
    }

    public static bool operator <(TimeOfDay a, TimeOfDay b) { return a.seconds < b.seconds; }

    public static bool operator >(TimeOfDay a, TimeOfDay b) { return a.seconds > b.seconds; }

    public static bool operator ==(TimeOfDay a, TimeOfDay b) { return a.seconds == b.seconds; }

    public static bool operator !=(TimeOfDay a, TimeOfDay b) { return a.seconds != b.seconds; }

    public override bool Equals(object obj) { return obj is TimeOfDay && (TimeOfDay)obj == this; }

    /// <summary>
    /// The seconds themselves, so values equal under == hash alike.
    /// </summary>
    public override int GetHashCode() { return seconds; }
}
