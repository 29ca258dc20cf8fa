/// <summary>
/// The background recalculation under the name the windows count running jobs by.
/// </summary>
internal abstract class ParallelProcessor : BackgroundTaskBase
{
}
