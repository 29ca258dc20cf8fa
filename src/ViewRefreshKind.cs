/// <summary>
/// How the leave tool window scrolls the schedule after an edit: a whole row scrolls both ways,
/// a range or a cell only sideways.
/// </summary>
internal enum ViewRefreshKind
{
    Cell,
    Range,
    Row
}
