/*
 * Holds process-wide static application settings with change notification. Each setting has a
 * getter, and most have a setter that stores the value only when it differs and then calls every
 * registered ChangeHandler with a SettingKey naming what changed. Handlers are added and removed
 * with a lock-free compare-and-swap loop. GetNightLength derives the night span from the start and
 * end times, wrapping past midnight.
 */
using System;
using System.Threading;

internal sealed class SettingsStore
{
	public SettingsStore()
	{
	}

	//fields
	private static ChangeHandler changeHandlers;
	/// <summary>
	/// Starting values, held until a setter replaces them.
	/// </summary>
	private static byte level = 10;
	private static byte lowLevel = 6;
	private static bool enableAlerts = true;
	private static bool showBanner = true;
	private static bool autoSave = true;
	private static ActivityMode mode = ActivityMode.Simple;
	private static int interval = 2;
	/// <summary>
	/// The default night runs from 22:00 to 06:00, crossing midnight, which GetNightLength turns
	/// into 8 hours.
	/// </summary>
	private static System.TimeSpan nightStart = new System.TimeSpan(22, 0, 0);
	private static System.TimeSpan nightEnd = new System.TimeSpan(6, 0, 0);
	private static int retries = 2;
	private static bool isLocked = false;
	private static bool isVisible = false;
	private static string userName = string.Empty;
	private static bool isEnabled = false;
	private static byte percent = 40;
	private static bool isDirty = false;
	private static bool isActive = false;
	private static bool isAllowed = true;
	private static bool notify = false;
	private static bool compact = false;
	private static string title = string.Empty;
	private static string subtitle = string.Empty;
	private static int port = 3050;
	private static string footer = string.Empty;
	private static string header = string.Empty;
	/// <summary>
	/// These defaults are looked up in StringResources during static initialization, so the first
	/// use of SettingsStore triggers every lookup.
	/// </summary>
	private static string text01 = StringResources.GetString(563437250);
	private static string text02 = StringResources.GetString(563437689);
	private static string text03 = StringResources.GetString(563437729);
	private static string text04 = StringResources.GetString(563437737);
	private static string text05 = StringResources.GetString(563437753);
	private static string text06 = StringResources.GetString(563437705);
	private static string text07 = StringResources.GetString(563437721);
	private static string text08 = StringResources.GetString(563437681);
	private static string text09 = StringResources.GetString(563545331);
	private static string text10 = StringResources.GetString(563570608);
	private static string text11 = StringResources.GetString(563569888);
	private static string text12 = StringResources.GetString(563437697);
	private static string text13 = StringResources.GetString(563437649);
	private static string text14 = StringResources.GetString(563437633);
	private static string text15 = StringResources.GetString(563437673);
	private static string text16 = StringResources.GetString(563437665);
	private static string text17 = StringResources.GetString(563437657);
	private static string text18 = StringResources.GetString(563437713);
	private static string text19 = StringResources.GetString(563588061);
	private static string text20 = StringResources.GetString(563437641);
	private static string text21 = StringResources.GetString(563437616);
	//events
	public static void AddChangeHandler(ChangeHandler handler)
	{
		// Lock-free add: combine with the current list, publish with CompareExchange only if no
		// other thread swapped the field in the meantime, and otherwise retry with the newer list.
		ChangeHandler current = SettingsStore.changeHandlers;
		ChangeHandler previous;
		do
		{
			previous = current;
			ChangeHandler combined = (ChangeHandler)System.Delegate.Combine(previous, handler);
			current = System.Threading.Interlocked.CompareExchange<ChangeHandler>(ref SettingsStore.changeHandlers, combined, previous);
		}
		while ((object)current != (object)previous);
	}

	public static void RemoveChangeHandler(ChangeHandler handler)
	{
		ChangeHandler current = SettingsStore.changeHandlers;
		ChangeHandler previous;
		do
		{
			previous = current;
			// Delegate.Remove takes out the last occurrence of the handler. Removing one that is
			// not registered leaves the list unchanged, and removing the only one sets the field
			// to null.
			ChangeHandler reduced = (ChangeHandler)System.Delegate.Remove(previous, handler);
			current = System.Threading.Interlocked.CompareExchange<ChangeHandler>(ref SettingsStore.changeHandlers, reduced, previous);
		}
		while ((object)current != (object)previous);
	}

	//methods
	public static byte GetLevel()
	{
		return SettingsStore.level;
	}

	public static void SetLevel(byte value)
	{
		// Every setter below follows this pattern: it assigns only on a real change and then
		// notifies, so setting the same value again raises no event.
		if (value != SettingsStore.level)
		{
			SettingsStore.level = value;
			if (SettingsStore.changeHandlers != null)
			{
				// Handlers run synchronously on the caller's thread before the setter returns.
				SettingsStore.changeHandlers(SettingKey.Level);
			}
		}
	}

	public static byte GetLowLevel()
	{
		return SettingsStore.lowLevel;
	}

	public static void SetLowLevel(byte value)
	{
		// Changing the low level raises only SettingKey.LowLevel, so handlers must not expect a
		// Level notification for it.
		if (value != SettingsStore.lowLevel)
		{
			SettingsStore.lowLevel = value;
			if (SettingsStore.changeHandlers != null)
			{
				SettingsStore.changeHandlers(SettingKey.LowLevel);
			}
		}
	}

	public static bool GetEnableAlerts()
	{
		return SettingsStore.enableAlerts;
	}

	public static void SetEnableAlerts(bool value)
	{
		// Bools compare by value, so setting true over true raises nothing.
		if (value != SettingsStore.enableAlerts)
		{
			SettingsStore.enableAlerts = value;
			if (SettingsStore.changeHandlers != null)
			{
				SettingsStore.changeHandlers(SettingKey.EnableAlerts);
			}
		}
	}

	public static bool GetShowBanner()
	{
		return SettingsStore.showBanner;
	}

	public static void SetShowBanner(bool value)
	{
		// Only an actual toggle of the banner notifies with SettingKey.ShowBanner.
		if (value != SettingsStore.showBanner)
		{
			SettingsStore.showBanner = value;
			if (SettingsStore.changeHandlers != null)
			{
				SettingsStore.changeHandlers(SettingKey.ShowBanner);
			}
		}
	}

	public static bool GetAutoSave()
	{
		return SettingsStore.autoSave;
	}

	public static void SetAutoSave(bool value)
	{
		// Only an actual toggle raises SettingKey.AutoSave; handlers see the new value already
		// stored.
		if (value != SettingsStore.autoSave)
		{
			SettingsStore.autoSave = value;
			if (SettingsStore.changeHandlers != null)
			{
				SettingsStore.changeHandlers(SettingKey.AutoSave);
			}
		}
	}

	public static ActivityMode GetMode()
	{
		return SettingsStore.mode;
	}

	public static void SetMode(ActivityMode value)
	{
		// Enums compare by underlying value, and only a different mode raises SettingKey.Mode.
		if (value != SettingsStore.mode)
		{
			SettingsStore.mode = value;
			if (SettingsStore.changeHandlers != null)
			{
				SettingsStore.changeHandlers(SettingKey.Mode);
			}
		}
	}

	public static int GetInterval()
	{
		return SettingsStore.interval;
	}

	public static void SetInterval(int value)
	{
		// Any int is stored and announced, including zero or a negative value.
		if (value != SettingsStore.interval)
		{
			SettingsStore.interval = value;
			if (SettingsStore.changeHandlers != null)
			{
				SettingsStore.changeHandlers(SettingKey.Interval);
			}
		}
	}

	public static System.TimeSpan GetNightStart()
	{
		return SettingsStore.nightStart;
	}

	public static void SetNightStart(System.TimeSpan value)
	{
		// TimeSpan compares by ticks. A new start also changes GetNightLength, yet only
		// SettingKey.NightStart is raised.
		if (value != SettingsStore.nightStart)
		{
			SettingsStore.nightStart = value;
			if (SettingsStore.changeHandlers != null)
			{
				SettingsStore.changeHandlers(SettingKey.NightStart);
			}
		}
	}

	public static System.TimeSpan GetNightEnd()
	{
		return SettingsStore.nightEnd;
	}

	public static void SetNightEnd(System.TimeSpan value)
	{
		// A new end likewise changes the night length but announces only SettingKey.NightEnd.
		if (value != SettingsStore.nightEnd)
		{
			SettingsStore.nightEnd = value;
			if (SettingsStore.changeHandlers != null)
			{
				SettingsStore.changeHandlers(SettingKey.NightEnd);
			}
		}
	}

	public static System.TimeSpan GetNightLength()
	{
		// When the start is before the end, the night stays within one day: 01:00 to 05:00 gives 4
		// hours.
		if (SettingsStore.nightStart < SettingsStore.nightEnd)
		{
			return SettingsStore.nightEnd - SettingsStore.nightStart;
		}
		else
		{
			// Otherwise the night crosses midnight: the start is placed on a fixed day and the end
			// on the next, so 22:00 to 06:00 gives 8 hours, and equal times give a full 24 hours.
			System.DateTime start = new System.DateTime(2000, 1, 1);
			System.DateTime end = start.AddDays(1);

			start = start.AddTicks(SettingsStore.nightStart.Ticks);
			end = end.AddTicks(SettingsStore.nightEnd.Ticks);

			return end - start;
		}
	}

	public static int GetRetries()
	{
		return SettingsStore.retries;
	}

	public static void SetRetries(int value)
	{
		// Any int, including zero or a negative value, is stored and announced with
		// SettingKey.Retries.
		if (value != SettingsStore.retries)
		{
			SettingsStore.retries = value;
			if (SettingsStore.changeHandlers != null)
			{
				SettingsStore.changeHandlers(SettingKey.Retries);
			}
		}
	}

	public static bool GetIsLocked()
	{
		return SettingsStore.isLocked;
	}

	public static void SetIsLocked(bool value)
	{
		// Only an actual change of the lock state raises SettingKey.IsLocked.
		if (value != SettingsStore.isLocked)
		{
			SettingsStore.isLocked = value;
			if (SettingsStore.changeHandlers != null)
			{
				SettingsStore.changeHandlers(SettingKey.IsLocked);
			}
		}
	}

	public static bool GetIsVisible()
	{
		return SettingsStore.isVisible;
	}

	public static void SetIsVisible(bool value)
	{
		// Only an actual change raises SettingKey.IsVisible.
		if (value != SettingsStore.isVisible)
		{
			SettingsStore.isVisible = value;
			if (SettingsStore.changeHandlers != null)
			{
				SettingsStore.changeHandlers(SettingKey.IsVisible);
			}
		}
	}

	public static bool GetIsActive()
	{
		return SettingsStore.isActive;
	}

	public static void SetIsActive(bool value)
	{
		// Only an actual change raises SettingKey.IsActive.
		if (value != SettingsStore.isActive)
		{
			SettingsStore.isActive = value;
			if (SettingsStore.changeHandlers != null)
			{
				SettingsStore.changeHandlers(SettingKey.IsActive);
			}
		}
	}

	public static string GetUserName()
	{
		return SettingsStore.userName;
	}

	public static void SetUserName(string value)
	{
		// The value is trimmed before both the comparison and the store, so " abc " after "abc"
		// raises nothing; a null value throws NullReferenceException.
		if (value.Trim() != SettingsStore.userName)
		{
			SettingsStore.userName = value.Trim();
			if (SettingsStore.changeHandlers != null)
			{
				SettingsStore.changeHandlers(SettingKey.UserName);
			}
		}
	}

	public static bool GetIsEnabled()
	{
		return SettingsStore.isEnabled;
	}

	public static void SetIsEnabled(bool value)
	{
		// Only an actual change raises SettingKey.IsEnabled.
		if (value != SettingsStore.isEnabled)
		{
			SettingsStore.isEnabled = value;
			if (SettingsStore.changeHandlers != null)
			{
				SettingsStore.changeHandlers(SettingKey.IsEnabled);
			}
		}
	}

	/// <summary>
	/// Keeps its starting value of 40 as far as this class goes, because only a getter is provided
	/// here.
	/// </summary>
	public static byte GetPercent()
	{
		return SettingsStore.percent;
	}

	public static bool GetIsDirty()
	{
		return SettingsStore.isDirty;
	}

	public static void SetIsDirty(bool value)
	{
		// Only an actual change raises SettingKey.IsDirty, so a handler can react once per
		// transition.
		if (value != SettingsStore.isDirty)
		{
			SettingsStore.isDirty = value;
			if (SettingsStore.changeHandlers != null)
			{
				SettingsStore.changeHandlers(SettingKey.IsDirty);
			}
		}
	}

	public static bool GetIsAllowed()
	{
		return SettingsStore.isAllowed;
	}

	public static void SetIsAllowed(bool value)
	{
		// Only an actual change raises SettingKey.IsAllowed.
		if (value != SettingsStore.isAllowed)
		{
			SettingsStore.isAllowed = value;
			if (SettingsStore.changeHandlers != null)
			{
				SettingsStore.changeHandlers(SettingKey.IsAllowed);
			}
		}
	}

	public static bool GetNotify()
	{
		return SettingsStore.notify;
	}

	public static void SetNotify(bool value)
	{
		// Raises SettingKey.Notify, the same key that title, subtitle, port, footer, header and
		// text01 use below, so a Notify handler cannot tell which of them changed.
		if (value != SettingsStore.notify)
		{
			SettingsStore.notify = value;
			if (SettingsStore.changeHandlers != null)
			{
				SettingsStore.changeHandlers(SettingKey.Notify);
			}
		}
	}

	public static bool GetCompact()
	{
		return SettingsStore.compact;
	}

	public static void SetCompact(bool value)
	{
		// Only an actual change raises SettingKey.Compact.
		if (value != SettingsStore.compact)
		{
			SettingsStore.compact = value;
			if (SettingsStore.changeHandlers != null)
			{
				SettingsStore.changeHandlers(SettingKey.Compact);
			}
		}
	}

	public static string GetTitle()
	{
		return SettingsStore.title;
	}

	public static void SetTitle(string value)
	{
		// String != compares ordinally by value, so assigning an equal copy raises nothing; this
		// change is announced with SettingKey.Notify.
		if (value != SettingsStore.title)
		{
			SettingsStore.title = value;
			if (SettingsStore.changeHandlers != null)
			{
				SettingsStore.changeHandlers(SettingKey.Notify);
			}
		}
	}

	public static string GetSubtitle()
	{
		return SettingsStore.subtitle;
	}

	public static void SetSubtitle(string value)
	{
		// The subtitle is also announced with SettingKey.Notify.
		if (value != SettingsStore.subtitle)
		{
			SettingsStore.subtitle = value;
			if (SettingsStore.changeHandlers != null)
			{
				SettingsStore.changeHandlers(SettingKey.Notify);
			}
		}
	}

	public static int GetPort()
	{
		return SettingsStore.port;
	}

	public static void SetPort(int value)
	{
		// Any int is stored here without a range check, and handlers get SettingKey.Notify.
		if (value != SettingsStore.port)
		{
			SettingsStore.port = value;
			if (SettingsStore.changeHandlers != null)
			{
				SettingsStore.changeHandlers(SettingKey.Notify);
			}
		}
	}

	public static string GetFooter()
	{
		return SettingsStore.footer;
	}

	public static void SetFooter(string value)
	{
		// Footer changes are announced with SettingKey.Notify as well.
		if (value != SettingsStore.footer)
		{
			SettingsStore.footer = value;
			if (SettingsStore.changeHandlers != null)
			{
				SettingsStore.changeHandlers(SettingKey.Notify);
			}
		}
	}

	public static string GetHeader()
	{
		return SettingsStore.header;
	}

	public static void SetHeader(string value)
	{
		// Header changes are announced with SettingKey.Notify as well.
		if (value != SettingsStore.header)
		{
			SettingsStore.header = value;
			if (SettingsStore.changeHandlers != null)
			{
				SettingsStore.changeHandlers(SettingKey.Notify);
			}
		}
	}

	public static string GetText01()
	{
		return SettingsStore.text01;
	}

	public static void SetText01(string value)
	{
		// text01 is announced with SettingKey.Notify, while text02 to text21 below raise
		// SettingKey.Labels.
		if (value != SettingsStore.text01)
		{
			SettingsStore.text01 = value;
			if (SettingsStore.changeHandlers != null)
			{
				SettingsStore.changeHandlers(SettingKey.Notify);
			}
		}
	}

	public static string GetText02()
	{
		return SettingsStore.text02;
	}

	public static void SetText02(string value)
	{
		// Each text setter from here on raises SettingKey.Labels, so a Labels handler has to
		// reread all of text02 to text21.
		if (value != SettingsStore.text02)
		{
			SettingsStore.text02 = value;
			if (SettingsStore.changeHandlers != null)
			{
				SettingsStore.changeHandlers(SettingKey.Labels);
			}
		}
	}

	public static string GetText03()
	{
		return SettingsStore.text03;
	}

	public static void SetText03(string value)
	{
		if (value != SettingsStore.text03)
		{
			SettingsStore.text03 = value;
			if (SettingsStore.changeHandlers != null)
			{
				SettingsStore.changeHandlers(SettingKey.Labels);
			}
		}
	}

	public static string GetText04()
	{
		return SettingsStore.text04;
	}

	public static void SetText04(string value)
	{
		if (value != SettingsStore.text04)
		{
			SettingsStore.text04 = value;
			if (SettingsStore.changeHandlers != null)
			{
				SettingsStore.changeHandlers(SettingKey.Labels);
			}
		}
	}

	public static string GetText05()
	{
		return SettingsStore.text05;
	}

	public static void SetText05(string value)
	{
		if (value != SettingsStore.text05)
		{
			SettingsStore.text05 = value;
			if (SettingsStore.changeHandlers != null)
			{
				SettingsStore.changeHandlers(SettingKey.Labels);
			}
		}
	}

	public static string GetText06()
	{
		return SettingsStore.text06;
	}

	public static void SetText06(string value)
	{
		if (value != SettingsStore.text06)
		{
			SettingsStore.text06 = value;
			if (SettingsStore.changeHandlers != null)
			{
				SettingsStore.changeHandlers(SettingKey.Labels);
			}
		}
	}

	public static string GetText07()
	{
		return SettingsStore.text07;
	}

	public static void SetText07(string value)
	{
		if (value != SettingsStore.text07)
		{
			SettingsStore.text07 = value;
			if (SettingsStore.changeHandlers != null)
			{
				SettingsStore.changeHandlers(SettingKey.Labels);
			}
		}
	}

	public static string GetText08()
	{
		return SettingsStore.text08;
	}

	/// <summary>
	/// Like the other label texts, this compares ordinally and notifies only when the text actually
	/// differs.
	/// </summary>
	public static void SetText08(string value)
	{
		if (value != SettingsStore.text08)
		{
			SettingsStore.text08 = value;
			if (SettingsStore.changeHandlers != null)
			{
				SettingsStore.changeHandlers(SettingKey.Labels);
			}
		}
	}

	public static string GetText09()
	{
		return SettingsStore.text09;
	}

	public static void SetText09(string value)
	{
		if (value != SettingsStore.text09)
		{
			SettingsStore.text09 = value;
			if (SettingsStore.changeHandlers != null)
			{
				SettingsStore.changeHandlers(SettingKey.Labels);
			}
		}
	}

	public static string GetText10()
	{
		return SettingsStore.text10;
	}

	public static void SetText10(string value)
	{
		if (value != SettingsStore.text10)
		{
			SettingsStore.text10 = value;
			if (SettingsStore.changeHandlers != null)
			{
				SettingsStore.changeHandlers(SettingKey.Labels);
			}
		}
	}

	public static string GetText11()
	{
		return SettingsStore.text11;
	}

	public static void SetText11(string value)
	{
		if (value != SettingsStore.text11)
		{
			SettingsStore.text11 = value;
			if (SettingsStore.changeHandlers != null)
			{
				SettingsStore.changeHandlers(SettingKey.Labels);
			}
		}
	}

	public static string GetText12()
	{
		return SettingsStore.text12;
	}

	public static void SetText12(string value)
	{
		if (value != SettingsStore.text12)
		{
			SettingsStore.text12 = value;
			if (SettingsStore.changeHandlers != null)
			{
				SettingsStore.changeHandlers(SettingKey.Labels);
			}
		}
	}

	public static string GetText13()
	{
		return SettingsStore.text13;
	}

	/// <summary>
	/// A null value differs from the non-null default, so it is stored and announced.
	/// </summary>
	public static void SetText13(string value)
	{
		if (value != SettingsStore.text13)
		{
			SettingsStore.text13 = value;
			if (SettingsStore.changeHandlers != null)
			{
				SettingsStore.changeHandlers(SettingKey.Labels);
			}
		}
	}

	public static string GetText14()
	{
		return SettingsStore.text14;
	}

	public static void SetText14(string value)
	{
		if (value != SettingsStore.text14)
		{
			SettingsStore.text14 = value;
			if (SettingsStore.changeHandlers != null)
			{
				SettingsStore.changeHandlers(SettingKey.Labels);
			}
		}
	}

	public static string GetText15()
	{
		return SettingsStore.text15;
	}

	public static void SetText15(string value)
	{
		if (value != SettingsStore.text15)
		{
			SettingsStore.text15 = value;
			if (SettingsStore.changeHandlers != null)
			{
				SettingsStore.changeHandlers(SettingKey.Labels);
			}
		}
	}

	public static string GetText16()
	{
		return SettingsStore.text16;
	}

	/// <summary>
	/// Handlers get no hint which label changed, only SettingKey.Labels.
	/// </summary>
	public static void SetText16(string value)
	{
		if (value != SettingsStore.text16)
		{
			SettingsStore.text16 = value;
			if (SettingsStore.changeHandlers != null)
			{
				SettingsStore.changeHandlers(SettingKey.Labels);
			}
		}
	}

	public static string GetText17()
	{
		return SettingsStore.text17;
	}

	public static void SetText17(string value)
	{
		if (value != SettingsStore.text17)
		{
			SettingsStore.text17 = value;
			if (SettingsStore.changeHandlers != null)
			{
				SettingsStore.changeHandlers(SettingKey.Labels);
			}
		}
	}

	public static string GetText18()
	{
		return SettingsStore.text18;
	}

	public static void SetText18(string value)
	{
		if (value != SettingsStore.text18)
		{
			SettingsStore.text18 = value;
			if (SettingsStore.changeHandlers != null)
			{
				SettingsStore.changeHandlers(SettingKey.Labels);
			}
		}
	}

	public static string GetText19()
	{
		return SettingsStore.text19;
	}

	/// <summary>
	/// Replacing the StringResources default with equal text raises no event.
	/// </summary>
	public static void SetText19(string value)
	{
		if (value != SettingsStore.text19)
		{
			SettingsStore.text19 = value;
			if (SettingsStore.changeHandlers != null)
			{
				SettingsStore.changeHandlers(SettingKey.Labels);
			}
		}
	}

	public static string GetText20()
	{
		return SettingsStore.text20;
	}

	public static void SetText20(string value)
	{
		if (value != SettingsStore.text20)
		{
			SettingsStore.text20 = value;
			if (SettingsStore.changeHandlers != null)
			{
				SettingsStore.changeHandlers(SettingKey.Labels);
			}
		}
	}

	public static string GetText21()
	{
		return SettingsStore.text21;
	}

	/// <summary>
	/// This is the last label text; it follows the same ordinal compare, then stores and announces
	/// with SettingKey.Labels.
	/// </summary>
	public static void SetText21(string value)
	{
		if (value != SettingsStore.text21)
		{
			SettingsStore.text21 = value;
			if (SettingsStore.changeHandlers != null)
			{
				SettingsStore.changeHandlers(SettingKey.Labels);
			}
		}
	}
}
