/// <summary>
/// Marks a class as a source of schedule data that reports its own load status. No member is
/// called through it; the implementers keep their own status methods.
/// </summary>
internal interface DataSourceBase
{
}
