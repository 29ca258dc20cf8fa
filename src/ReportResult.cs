/// <summary>
/// The outcome of building a report that did not succeed; a successful build returns null.
/// </summary>
internal sealed class ReportResult
{
    public readonly string Message;

    public readonly MessageSeverity Severity;

    public ReportResult(string message, MessageSeverity severity)
    {
        this.Message = message;
        this.Severity = severity;
    }
}
