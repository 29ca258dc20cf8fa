/// <summary>
/// Provides process-wide storage for the primary and secondary profile ids. Both start at -1, which
/// ProfileSettings treats as not set, and each setter writes only when the value changes.
/// </summary>
internal sealed class ProfileIds
{
	public ProfileIds()
	{
	}

	public static int GetPrimaryId()
	{
		return ProfileIds.primaryId;
	}

	public static void SetPrimaryId(int value)
	{
		if (value != ProfileIds.primaryId)
		{
			ProfileIds.primaryId = value;
		}
	}

	public static int GetSecondaryId()
	{
		return ProfileIds.secondaryId;
	}

	public static void SetSecondaryId(int value)
	{
		if (value != ProfileIds.secondaryId)
		{
			ProfileIds.secondaryId = value;
		}
	}

	private static int primaryId = -1;
	private static int secondaryId = -1;
}
