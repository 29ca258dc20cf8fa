/// <summary>
/// Commands a schedule sheet passes to the window that edits it: a leave kind chosen for the
/// selected days, and requests to clear or delete the selection.
/// </summary>
public delegate void SheetCommandHandler(object sender);

public delegate void LeaveKindHandler(object sender, AbsenceKind kind);
