/// <summary>
/// Process-wide on/off view options, kept by OptionsXmlStore. Each option is read as X() and set
/// as X(value). IntegerValues (whole-number entry in EntryForm) starts off and all the others on.
/// </summary>
internal sealed class SettingsStore2
{
	private static bool[] options = { false, true, true, true, true, true, true, true, true, true, true, true };

	public static bool IntegerValues()
	{
		return options[0];
	}

	public static void IntegerValues(bool value)
	{
		options[0] = value;
	}

	public static bool dsr()
	{
		return options[1];
	}

	public static void dsr(bool value)
	{
		options[1] = value;
	}

	public static bool ListShowsHours()
	{
		return options[2];
	}

	public static void ListShowsHours(bool value)
	{
		options[2] = value;
	}

	public static bool TimesheetShowsHours()
	{
		return options[5];
	}

	public static void TimesheetShowsHours(bool value)
	{
		options[5] = value;
	}

	public static bool ScheduleFormShowsHours()
	{
		return options[6];
	}

	public static void ScheduleFormShowsHours(bool value)
	{
		options[6] = value;
	}

	public static bool SummaryShowsHours()
	{
		return options[7];
	}

	public static void SummaryShowsHours(bool value)
	{
		options[7] = value;
	}

	public static bool TableShowsHours()
	{
		return options[10];
	}

	public static void TableShowsHours(bool value)
	{
		options[10] = value;
	}

	// The report pages' view options, one saved slot per page in MainForm5's page order (slot =
	// page index + 2).
	public static bool GetOvertimeClassicView() { return options[3]; }
	public static void SetOvertimeClassicView(bool value) { options[3] = value; }
	public static bool GetSummaryClassicView() { return options[4]; }
	public static void SetSummaryClassicView(bool value) { options[4] = value; }
	public static bool czy_pokazac_szczegoly_kz() { return options[8]; }
	public static void czy_pokazac_szczegoly_kz(bool value) { options[8] = value; }
	public static bool czy_pokazac_szczegoly_kp() { return options[9]; }
	public static void czy_pokazac_szczegoly_kp(bool value) { options[9] = value; }
	public static bool GetShowHours() { return options[11]; }
	public static void SetShowHours(bool value) { options[11] = value; }
}
