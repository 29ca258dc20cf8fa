internal sealed class ColumnOptions {
    public ColumnOptions(bool includeTotals, bool includeOvertime, string label, string tooltip) {
        this.includeTotals = includeTotals;
        this.includeOvertime = includeOvertime;
        this.label = label;
        this.tooltip = tooltip;
    }

    public readonly bool includeTotals;
    public readonly bool includeOvertime;
    public readonly string label;
    public readonly string tooltip;
}
