/// <summary>
/// The on-call kind of the leave tool window: unpaid or paid.
/// </summary>
internal enum ViewMode
{
    Break,
    PaidBreak
}
