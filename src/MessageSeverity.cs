/// <summary>
/// Severity of a report or export result message; it picks the message box icon.
/// </summary>
internal enum MessageSeverity
{
    Information,
    Warning,
    Error
}

/// <summary>
/// Receives the result message of an export or print job.
/// </summary>
internal delegate void ErrorHandler2(string message, MessageSeverity severity);
