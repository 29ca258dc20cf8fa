/// <summary>
/// Sealed class with no state and an empty public constructor.
/// </summary>
public sealed class EmptyPlaceholder
{
	public EmptyPlaceholder()
	{
	}
}
