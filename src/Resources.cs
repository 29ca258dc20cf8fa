/// <summary>
/// The product's resource strings for the licence configuration. Their text is not part of this
/// source: each returns a placeholder made from its name alone, like StringResources.
/// </summary>
internal static class Resources
{
    public static string EN_DATABASE_CONFIG_OWNER
    {
        get { return "EN_DATABASE_CONFIG_OWNER"; }
    }

    public static string EN_DATABASE_CONFIG_CLIENT
    {
        get { return "EN_DATABASE_CONFIG_CLIENT"; }
    }
}
