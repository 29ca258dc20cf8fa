/*
 * Converts between Assignment values, float codes and display text, and turns an assignment into a
 * time span. The six named assignments share six label strings with the codes -1 to -6, and other
 * values are shown as plain numbers. ParseLevel reverses FormatLevel and falls back to
 * ParseNumber. LevelToTimeSpan takes a fraction of the calendar's working hours for the named
 * levels. ResolveLevel and ResolveDuration first fetch the assignment for a code through
 * EmployeeDataAccess.
 */
using System;
using System.Windows.Forms;

internal class LevelFormatter
{
	public LevelFormatter()
	{
	}

	/// <summary>
	/// Holds the same six strings in the same order as the named cases below.
	/// </summary>
	public static string[] Labels = new string[]
	{
		StringResources.GetString(563355185),
		StringResources.GetString(563355175),
		StringResources.GetString(563355181),
		StringResources.GetString(563355155),
		StringResources.GetString(563355161),
		StringResources.GetString(563355151)
	};

	public static string FormatValue(float value)
	{
		string result;

		if (value == -1f)
		{
			result = StringResources.GetString(563355185);

		}
		else if (value == -2f)
		{
			result = StringResources.GetString(563355175);

		}
		else if (value == -3f)
		{
			result = StringResources.GetString(563355181);

		}
		else if (value == -4f)
		{
			result = StringResources.GetString(563355155);

		}
		else if (value == -5f)
		{
			result = StringResources.GetString(563355161);

		}
		else if (value == -6f)
		{
			result = StringResources.GetString(563355151);
		}
		else
		{
			// Any other value is truncated toward zero, so 7.9 shows as 7 and -7.5 as -7.
			result = ((int)value).ToString();
		}

		return result;
	}

	public static string FormatLevel(Assignment assignment)
	{
		string result;

		switch (assignment)
		{
			case Assignment.PELNY_ETAT:

				result = StringResources.GetString(563355185);
				break;

			case Assignment.POL_ETATU:

				result = StringResources.GetString(563355175);
				break;

			case Assignment.CWIERC_ETATU:

				result = StringResources.GetString(563355181);
				break;

			case Assignment.TRZY_CZWARTE_ETATU:

				result = StringResources.GetString(563355155);
				break;

			case Assignment.JEDNA_TRZECIA_ETATU:

				result = StringResources.GetString(563355161);
				break;

			case Assignment.DWIE_TRZECIE_ETATU:

				result = StringResources.GetString(563355151);
				break;

			default:

				// Unnamed assignments print their underlying integer, which ParseNumber turns back
				// into the same value when it is positive.
				result = ((int)assignment).ToString();
				break;
		}

		return result;
	}

	public static Assignment ParseLevel(string value)
	{
		string text;

		if ((text = value) != null)
		{
			if (text == StringResources.GetString(563355185))
			{
				return Assignment.PELNY_ETAT;
			}

			if (text == StringResources.GetString(563355175))
			{
				return Assignment.POL_ETATU;
			}

			if (text == StringResources.GetString(563355181))
			{
				return Assignment.CWIERC_ETATU;
			}

			if (text == StringResources.GetString(563355155))
			{
				return Assignment.TRZY_CZWARTE_ETATU;
			}

			if (text == StringResources.GetString(563355161))
			{
				return Assignment.JEDNA_TRZECIA_ETATU;
			}

			if (text == StringResources.GetString(563355151))
			{
				return Assignment.DWIE_TRZECIE_ETATU;
			}
		}

		// Reached for null and for any text that is not one of the six labels.
		return LevelFormatter.ParseNumber(value);
	}

	private static Assignment ParseNumber(string value)
	{
		// Null, empty, non-numeric, overflowing or non-positive text all fall back to PELNY_ETAT;
		// for example "8" gives (Assignment)8, while "0" and "abc" give PELNY_ETAT.
		if (string.IsNullOrEmpty(value))
		{
			return Assignment.PELNY_ETAT;
		}

		int result = 0;

		try
		{
			result = Convert.ToInt32(value);
		}
		catch
		{
			return Assignment.PELNY_ETAT;
		}

		if (result <= 0)
		{
			return Assignment.PELNY_ETAT;
		}

		return (Assignment)result;
	}

	public static TimeSpan LevelToTimeSpan(Assignment assignment, Calendar calendar)
	{
		// GetWorkingHours is cast to int, dropping any fraction, before it becomes whole hours.
		TimeSpan timeSpan = new TimeSpan((int)calendar.GetWorkingHours(), 0, 0);

		switch (assignment)
		{
			case Assignment.PELNY_ETAT:

				return timeSpan;

			case Assignment.POL_ETATU:

				// Fractions divide ticks; with 160 working hours the cases give 160h, 80h, 40h,
				// 120h, 53h20m and 106h40m in the order listed.
				return new TimeSpan(timeSpan.Ticks / 2L);

			case Assignment.CWIERC_ETATU:

				return new TimeSpan(timeSpan.Ticks / 4L);

			case Assignment.TRZY_CZWARTE_ETATU:

				// Computed as the whole minus a quarter (and below, the whole minus a third), so
				// each pair of complementary parts adds up to the full span exactly.
				return new TimeSpan(timeSpan.Ticks - timeSpan.Ticks / 4L);

			case Assignment.JEDNA_TRZECIA_ETATU:

				return new TimeSpan(timeSpan.Ticks / 3L);

			case Assignment.DWIE_TRZECIE_ETATU:

				return new TimeSpan(timeSpan.Ticks - timeSpan.Ticks / 3L);
		}
		// Any other non-negative value is taken as a literal number of hours, independent of the
		// calendar; a negative unnamed value yields zero.
		if ((int)assignment >= 0)
		{
			return new TimeSpan((int)assignment, 0, 0);
		}

		return default(TimeSpan);
	}

	public static TimeSpan LevelToDuration(Assignment assignment, short year, byte month)
	{
		// Builds the calendar for that month, so the full span follows that month's working hours.
		Calendar calendar = Calendar.Create((ushort)year, month);
		return LevelFormatter.LevelToTimeSpan(assignment, calendar);
	}

	public Assignment ResolveLevel(string code, short year, byte month)
	{
		Assignment result;
		string msg = null;

		// On failure the error is shown, and the value GetAssignment wrote to its out parameter is
		// still returned.
		if (!EmployeeDataAccess.GetAssignment(code, year, month, out result, out msg))
		{
			MessageBoxHelper.Show(msg, StringResources.GetString(563574217), MessageBoxButtons.OK, MessageBoxIcon.Error);
		}

		return result;
	}

	public TimeSpan ResolveDuration(string code, short year, byte month)
	{
		Assignment assignment = this.ResolveLevel(code, year, month);
		return LevelFormatter.LevelToDuration(assignment, year, month);
	}
}
