/// <summary>
/// Which kind of stored schedule data the main window loads for a roster page.
/// </summary>
internal enum ScheduleDataKind
{
    Grafik
}
