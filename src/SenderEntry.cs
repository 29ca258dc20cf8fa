/// <summary>
/// The sender entry a LookupResult pairs with its address. No caller reads anything from it.
/// </summary>
internal sealed class SenderEntry
{
}
