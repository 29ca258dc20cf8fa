/// <summary>
/// Holds one process-wide float and one flag as static state, starting at DefaultValue and
/// DefaultFlag. DisplaySettings fills them from the XML document on load and reads them back when
/// saving.
/// </summary>
internal sealed class DisplayDefaults
{
	public DisplayDefaults()
	{
	}

	public static float DefaultValue = -1f;

	public static bool DefaultFlag = false;

	/// <summary>
	/// Static initializers run in textual order, so this gets -1 only because DefaultValue is
	/// declared above it; moved higher it would start at 0.
	/// </summary>
	private static float value = DisplayDefaults.DefaultValue;

	private static bool flag = DisplayDefaults.DefaultFlag;

	public static float GetValue()
	{
		return DisplayDefaults.value;
	}

	public static void SetValue(float newValue)
	{
		if (newValue != DisplayDefaults.value)
		{
			DisplayDefaults.value = newValue;
		}
	}

	public static bool GetFlag()
	{
		return DisplayDefaults.flag;
	}

	public static void SetFlag(bool newFlag)
	{
		if (newFlag != DisplayDefaults.flag)
		{
			DisplayDefaults.flag = newFlag;
		}
	}
}
