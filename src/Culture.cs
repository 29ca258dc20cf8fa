/*
 * Keeps one process-wide culture and the text provider that matches it, and tells subscribers when
 * the culture changes. The static constructor applies sr before first use. SetCulture compares
 * culture names and lets ApplyCulture pick LocalizedTexts for sr, or DefaultTextProvider for de
 * and any other name; it then raises the change callback. The Text01 to Text88 accessors forward
 * to whichever provider ApplyCulture last stored, so their strings switch with the culture.
 * Subscribers sit in one multicast delegate field that AddCultureChanged and RemoveCultureChanged
 * update with a compare-and-swap loop instead of a lock.
 */
using System;
using System.Globalization;
using System.Threading;

internal static class Culture
{
    /// <summary>
    /// Multicast list of culture-change subscribers; null when there are none. It is written only
    /// through the compare-and-swap loops below, so concurrent add and remove calls do not lose
    /// each other's updates.
    /// </summary>
    private static CultureChangedHandler derManagerCulture;

    /// <summary>
    /// Culture last stored by ApplyCulture, which can differ from the one passed to SetCulture: a
    /// request for fr leaves de here.
    /// </summary>
    private static CultureInfo currentCulture;

    /// <summary>
    /// Provider behind every TextNN accessor; a new instance replaces it on each culture change.
    /// </summary>
    private static ITextProvider textProvider;

    static Culture()
    {
        // Static fields start as null, so this check always passes when the static constructor
        // runs and the class starts in sr.
        if (textProvider == null)
        {
            SetCulture(new CultureInfo("sr"));
        }
    }

    public static void AddCultureChanged(CultureChangedHandler value)
    {
        // Lock-free add: take a snapshot, build the combined delegate, and publish it only if the
        // field still holds the snapshot. CompareExchange returns the value it found, so if
        // another thread changed the field in between, the loop retries from that newer value.
        // Combining with a null list yields value itself.
        CultureChangedHandler obj = derManagerCulture;
        CultureChangedHandler handler;
        do
        {
            handler = obj;
            CultureChangedHandler value2 = (CultureChangedHandler)Delegate.Combine(handler, value);
            obj = Interlocked.CompareExchange(ref derManagerCulture, value2, handler);
        }
        while (obj != handler);
    }

    public static void RemoveCultureChanged(CultureChangedHandler value)
    {
        // Same loop with Delegate.Remove, which drops the last occurrence of value. Removing a
        // handler that is not subscribed leaves the list as it was, and removing the only one
        // leaves null.
        CultureChangedHandler obj = derManagerCulture;
        CultureChangedHandler handler;
        do
        {
            handler = obj;
            CultureChangedHandler value2 = (CultureChangedHandler)Delegate.Remove(handler, value);
            obj = Interlocked.CompareExchange(ref derManagerCulture, value2, handler);
        }
        while (obj != handler);
    }

    public static CultureInfo GetCulture()
    {
        return currentCulture;
    }

    /// <summary>
    /// Re-applies only when the name changes, so repeating the current culture raises no event. Any
    /// name other than sr or de is stored as de, so asking for fr twice runs ApplyCulture and
    /// notifies subscribers both times, because fr never equals the stored de. A null value throws
    /// at value.Name. The event argument is built from value, not from the culture ApplyCulture
    /// stored.
    /// </summary>
    public static void SetCulture(CultureInfo value)
    {
        if (currentCulture == null || value.Name != currentCulture.Name)
        {
            ApplyCulture(value);
            // Subscribers run after the new provider is in place, so a handler that calls a TextNN
            // accessor already gets the new provider's string.
            if (derManagerCulture != null)
            {
                derManagerCulture(new CultureChangedEventArgs(value));
            }
        }
    }

    /// <summary>
    /// Each TextNN accessor calls the member of the same name on the current provider, so the
    /// returned string depends on whether LocalizedTexts or DefaultTextProvider was chosen last.
    /// </summary>
    public static string Text01()
    {
        return textProvider.Text01();
    }

    public static string Text02()
    {
        return textProvider.Text02();
    }

    public static string Text03()
    {
        return textProvider.Text03();
    }

    public static string Text04()
    {
        return textProvider.Text04();
    }

    public static string Text05()
    {
        return textProvider.Text05();
    }

    public static string Text06()
    {
        return textProvider.Text06();
    }

    public static string Text07()
    {
        return textProvider.Text07();
    }

    public static string Text08()
    {
        return textProvider.Text08();
    }

    public static string Text09()
    {
        return textProvider.Text09();
    }

    public static string Text10()
    {
        return textProvider.Text10();
    }

    public static string Text11()
    {
        return textProvider.Text11();
    }

    public static string Text12()
    {
        return textProvider.Text12();
    }

    public static string Text13()
    {
        return textProvider.Text13();
    }

    public static string Text14()
    {
        return textProvider.Text14();
    }

    public static string Text15()
    {
        return textProvider.Text15();
    }

    public static string Text16()
    {
        return textProvider.Text16();
    }

    public static string Text17()
    {
        return textProvider.Text17();
    }

    public static string Text18()
    {
        return textProvider.Text18();
    }

    public static string Text19()
    {
        return textProvider.Text19();
    }

    public static string Text20()
    {
        return textProvider.Text20();
    }

    public static string Text21()
    {
        return textProvider.Text21();
    }

    public static string Text22()
    {
        return textProvider.Text22();
    }

    public static string Text23()
    {
        return textProvider.Text23();
    }

    public static string Text24()
    {
        return textProvider.Text24();
    }

    public static string Text25()
    {
        return textProvider.Text25();
    }

    public static string Text26()
    {
        return textProvider.Text26();
    }

    public static string Text27()
    {
        return textProvider.Text27();
    }

    public static string Text28()
    {
        return textProvider.Text28();
    }

    public static string Text29()
    {
        return textProvider.Text29();
    }

    public static string Text30()
    {
        return textProvider.Text30();
    }

    public static string Text31()
    {
        return textProvider.Text31();
    }

    public static string Text32()
    {
        return textProvider.Text32();
    }

    public static string Text33()
    {
        return textProvider.Text33();
    }

    public static string Text34()
    {
        return textProvider.Text34();
    }

    public static string Text35()
    {
        return textProvider.Text35();
    }

    public static string Text36()
    {
        return textProvider.Text36();
    }

    public static string Text37()
    {
        return textProvider.Text37();
    }

    public static string Text38()
    {
        return textProvider.Text38();
    }

    public static string Text39()
    {
        return textProvider.Text39();
    }

    public static string Text40()
    {
        return textProvider.Text40();
    }

    public static string Text41()
    {
        return textProvider.Text41();
    }

    public static string Text42()
    {
        return textProvider.Text42();
    }

    public static string Text43()
    {
        return textProvider.Text43();
    }

    public static string Text44()
    {
        return textProvider.Text44();
    }

    public static string Text45()
    {
        return textProvider.Text45();
    }

    public static string Text46()
    {
        return textProvider.Text46();
    }

    public static string Text47()
    {
        return textProvider.Text47();
    }

    public static string Text48()
    {
        return textProvider.Text48();
    }

    public static string Text49()
    {
        return textProvider.Text49();
    }

    public static string Text50()
    {
        return textProvider.Text50();
    }

    public static string Text51()
    {
        return textProvider.Text51();
    }

    public static string Text52()
    {
        return textProvider.Text52();
    }

    public static string Text53()
    {
        return textProvider.Text53();
    }

    public static string Text54()
    {
        return textProvider.Text54();
    }

    public static string Text55()
    {
        return textProvider.Text55();
    }

    public static string Text56()
    {
        return textProvider.Text56();
    }

    public static string Text57()
    {
        return textProvider.Text57();
    }

    public static string Text58()
    {
        return textProvider.Text58();
    }

    public static string Text59()
    {
        return textProvider.Text59();
    }

    public static string Text60()
    {
        return textProvider.Text60();
    }

    public static string Text61()
    {
        return textProvider.Text61();
    }

    public static string Text62()
    {
        return textProvider.Text62();
    }

    public static string Text63()
    {
        return textProvider.Text63();
    }

    public static string Text64()
    {
        return textProvider.Text64();
    }

    public static string Text65()
    {
        return textProvider.Text65();
    }

    public static string Text66()
    {
        return textProvider.Text66();
    }

    public static string Text67()
    {
        return textProvider.Text67();
    }

    public static string Text68()
    {
        return textProvider.Text68();
    }

    public static string Text69()
    {
        return textProvider.Text69();
    }

    public static string Text70()
    {
        return textProvider.Text70();
    }

    public static string Text71()
    {
        return textProvider.Text71();
    }

    public static string Text72()
    {
        return textProvider.Text72();
    }

    public static string Text73()
    {
        return textProvider.Text73();
    }

    public static string Text74()
    {
        return textProvider.Text74();
    }

    public static string Text75()
    {
        return textProvider.Text75();
    }

    public static string Text76()
    {
        return textProvider.Text76();
    }

    public static string Text77()
    {
        return textProvider.Text77();
    }

    public static string Text78()
    {
        return textProvider.Text78();
    }

    public static string Text79()
    {
        return textProvider.Text79();
    }

    public static string Text80()
    {
        return textProvider.Text80();
    }

    public static string Text81()
    {
        return textProvider.Text81();
    }

    public static string Text82()
    {
        return textProvider.Text82();
    }

    public static string Text83()
    {
        return textProvider.Text83();
    }

    public static string Text84()
    {
        return textProvider.Text84();
    }

    public static string Text85()
    {
        return textProvider.Text85();
    }

    public static string Text86()
    {
        return textProvider.Text86();
    }

    public static string Text87()
    {
        return textProvider.Text87();
    }

    public static string Text88()
    {
        return textProvider.Text88();
    }

    /// <summary>
    /// Matches culture names by exact string comparison. sr selects LocalizedTexts, de selects
    /// DefaultTextProvider, and every other name, such as sr-Latn or en-US, falls back to a new de
    /// culture with DefaultTextProvider. Each call constructs a fresh provider, and constructing
    /// DefaultTextProvider also switches LocalizedText to de.
    /// </summary>
    private static void ApplyCulture(CultureInfo value)
    {
        if (value.Name == "sr")
        {
            currentCulture = value;
            textProvider = new LocalizedTexts();
            return;
        }
        if (value.Name == "de")
        {
            currentCulture = value;
            textProvider = new DefaultTextProvider();
            return;
        }
        currentCulture = new CultureInfo("de");
        textProvider = new DefaultTextProvider();
    }

    /// <summary>
    /// Signature for culture-change subscribers; the argument wraps the culture passed to
    /// SetCulture.
    /// </summary>
    public delegate void CultureChangedHandler(CultureChangedEventArgs e);
}
