/// <summary>
/// What the cells of an exported report table hold: Selected is the hours view (TimeSpan cells),
/// All the days view (double cells).
/// </summary>
internal enum ReportContext
{
    Selected,
    All
}
