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

	public static bool dss()
	{
		return options[2];
	}

	public static void dss(bool value)
	{
		options[2] = value;
	}

	public static bool dst()
	{
		return options[3];
	}

	public static void dst(bool value)
	{
		options[3] = value;
	}

	public static bool dsu()
	{
		return options[4];
	}

	public static void dsu(bool value)
	{
		options[4] = value;
	}

	public static bool dsv()
	{
		return options[5];
	}

	public static void dsv(bool value)
	{
		options[5] = value;
	}

	public static bool dsw()
	{
		return options[6];
	}

	public static void dsw(bool value)
	{
		options[6] = value;
	}

	public static bool dsx()
	{
		return options[7];
	}

	public static void dsx(bool value)
	{
		options[7] = value;
	}

	public static bool dsy()
	{
		return options[8];
	}

	public static void dsy(bool value)
	{
		options[8] = value;
	}

	public static bool dsz()
	{
		return options[9];
	}

	public static void dsz(bool value)
	{
		options[9] = value;
	}

	public static bool dta()
	{
		return options[10];
	}

	public static void dta(bool value)
	{
		options[10] = value;
	}

	public static bool dtb()
	{
		return options[11];
	}

	public static void dtb(bool value)
	{
		options[11] = value;
	}

	// The report pages' view options, one saved slot per page in MainForm5's page order (slot =
	// page index + 2): dsv is the timesheet view's, dsw the schedule form's, dsx the summary view's.
	public static bool GetOvertimeClassicView() { return dst(); }
	public static void SetOvertimeClassicView(bool value) { dst(value); }
	public static bool GetSummaryClassicView() { return dsu(); }
	public static void SetSummaryClassicView(bool value) { dsu(value); }
	public static bool czy_pokazac_szczegoly_kz() { return dsy(); }
	public static void czy_pokazac_szczegoly_kz(bool value) { dsy(value); }
	public static bool czy_pokazac_szczegoly_kp() { return dsz(); }
	public static void czy_pokazac_szczegoly_kp(bool value) { dsz(value); }
	public static bool GetShowHours() { return dtb(); }
	public static void SetShowHours(bool value) { dtb(value); }
}
