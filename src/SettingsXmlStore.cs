/*
 * Persists a fixed set of SettingsStore values as child elements of one named section under the
 * XML document's root element, and reads them back. Construction loads at once: each known child
 * element is parsed and passed to the matching SettingsStore setter. SaveSettings works the other
 * way: it drops any old section, writes an element only for values that differ from the hard-coded
 * defaults it compares against, and then calls TrySave. Element names come from StringResources on
 * both sides, so load and save stay in step only while each setting uses the same resource id in
 * both methods.
 */
using System;
using System.Xml;

/// <summary>
/// Stores application settings in the XML settings document.
/// </summary>
sealed internal class SettingsXmlStore : XmlSettingsStore
{

    /// <summary>
    /// Constructor.
    /// </summary>
    public SettingsXmlStore(bool a)
        : base(a)
    {

        // LoadSettings runs after the base constructor has finished, so it reads whatever document
        // that base leaves in the inherited field, and the SettingsStore values change as soon as
        // an instance is built.
        LoadSettings();
    }

    /// <summary>
    /// Saves the settings that differ from their defaults.
    /// </summary>
    public void SaveSettings()
    {
        // ChildNodes is a live list over the root's direct children, so removing a node from the
        // root shrinks it at once.
        XmlNodeList managerList = document.DocumentElement.ChildNodes;
        // Walking from the end keeps the indices of nodes not yet visited unchanged when one is
        // removed; a forward loop would skip the node that slides into the removed slot. Only
        // direct children of the root are removed here, so a section nested deeper stays in the
        // file.
        for (int i = managerList.Count - 1; i >= 0; i--)
        {
            XmlNode manager = managerList[i];
            // Every old section with this name directly under the root is removed, so after the
            // save at most one such section sits there.
            if (manager.Name == StringResources.Get(563355561))
                document.DocumentElement.RemoveChild(manager);
        }

        // One element variable is reused for every setting written inline below; each pass creates
        // a fresh element before assigning it.
        XmlElement lcdElement;
        // The new section stays detached until the end, so settings are collected first and the
        // root gains it only if something was written.
        XmlNode manager_setting = document.CreateElement(StringResources.Get(563355561));

        // Each test compares a value with the default hard-coded in that test, and only a
        // differing value gets an element; for example a level of 10 writes nothing, while 8
        // writes an element with the text 8.
        if (SettingsStore.GetLevel() != 10)
        {
            lcdElement = document.CreateElement(StringResources.Get(563355527));
            lcdElement.InnerText = SettingsStore.GetLevel().ToString();
            manager_setting.AppendChild(lcdElement);
        }

        // The low level's written default is 6; if LoadSettings later finds no element for it,
        // SetLowLevel is simply not called.
        if (SettingsStore.GetLowLevel() != 6)
        {
            lcdElement = document.CreateElement(StringResources.Get(563355507));
            lcdElement.InnerText = SettingsStore.GetLowLevel().ToString();
            manager_setting.AppendChild(lcdElement);
        }
        // Booleans are written with bool.ToString, giving True or False, which Convert.ToBoolean
        // in LoadSettings accepts back without regard to case.
        if (SettingsStore.GetEnableAlerts() != true)
        {
            lcdElement = document.CreateElement(StringResources.Get(563355500));
            lcdElement.InnerText = SettingsStore.GetEnableAlerts().ToString();
            manager_setting.AppendChild(lcdElement);
        }
        if (SettingsStore.GetShowBanner() != true)
        {
            lcdElement = document.CreateElement(StringResources.Get(563355462));
            lcdElement.InnerText = SettingsStore.GetShowBanner().ToString();
            manager_setting.AppendChild(lcdElement);
        }
        if (SettingsStore.GetAutoSave() != true)
        {
            lcdElement = document.CreateElement(StringResources.Get(563355451));
            lcdElement.InnerText = SettingsStore.GetAutoSave().ToString();
            manager_setting.AppendChild(lcdElement);
        }
        // The mode is stored as its underlying integer, and LoadSettings casts the parsed integer
        // straight back to ActivityMode, so renumbering enum members changes what stored numbers
        // mean.
        if (SettingsStore.GetMode() != ActivityMode.Daily)
        {
            lcdElement = document.CreateElement(StringResources.Get(563355415));
            lcdElement.InnerText = ((int)SettingsStore.GetMode()).ToString();
            manager_setting.AppendChild(lcdElement);
        }
        // Interval and retries share the default 2 but are independent checks, each writing its
        // own element.
        if (SettingsStore.GetInterval() != 2)
        {
            lcdElement = document.CreateElement(StringResources.Get(563355396));
            lcdElement.InnerText = SettingsStore.GetInterval().ToString();
            manager_setting.AppendChild(lcdElement);
        }
        // Only the Hours part of the night start is compared and written; minutes and seconds are
        // dropped. For example 23:45 is written as 23 and loads back as 23:00, and 22:30 writes
        // nothing at all because its Hours equal the default 22.
        if (SettingsStore.GetNightStart().Hours != 22)
        {
            lcdElement = document.CreateElement(StringResources.Get(563353851));
            lcdElement.InnerText = SettingsStore.GetNightStart().Hours.ToString();
            manager_setting.AppendChild(lcdElement);
        }
        // The night end follows the same hour-only rule with a default of 6, so 06:15 produces no
        // element.
        if (SettingsStore.GetNightEnd().Hours != 6)
        {
            lcdElement = document.CreateElement(StringResources.Get(563353832));
            lcdElement.InnerText = SettingsStore.GetNightEnd().Hours.ToString();
            manager_setting.AppendChild(lcdElement);
        }
        // Retries are written as a plain integer and read back with Convert.ToInt32.
        if (SettingsStore.GetRetries() != 2)
        {
            lcdElement = document.CreateElement(StringResources.Get(563353796));
            lcdElement.InnerText = SettingsStore.GetRetries().ToString();
            manager_setting.AppendChild(lcdElement);
        }
        // For these flags the default is false, so an element appears only when the flag is set,
        // and the text written is always True.
        if (SettingsStore.GetIsLocked() != false)
        {
            lcdElement = document.CreateElement(StringResources.Get(563353767));
            lcdElement.InnerText = SettingsStore.GetIsLocked().ToString();
            manager_setting.AppendChild(lcdElement);
        }
        if (SettingsStore.GetIsVisible() != false)
        {
            lcdElement = document.CreateElement(StringResources.Get(563353746));
            lcdElement.InnerText = SettingsStore.GetIsVisible().ToString();
            manager_setting.AppendChild(lcdElement);
        }
        if (SettingsStore.GetIsActive() != false)
        {
            lcdElement = document.CreateElement(StringResources.Get(563353717));
            lcdElement.InnerText = SettingsStore.GetIsActive().ToString();
            manager_setting.AppendChild(lcdElement);
        }
        // The user name is written when it is not the empty string; its text goes into InnerText
        // as is, with no conversion.
        if (SettingsStore.GetUserName() != string.Empty)
        {
            lcdElement = document.CreateElement(StringResources.Get(563353706));
            lcdElement.InnerText = SettingsStore.GetUserName();
            manager_setting.AppendChild(lcdElement);
        }
        if (SettingsStore.GetIsEnabled() != false)
        {
            lcdElement = document.CreateElement(StringResources.Get(563353689));
            lcdElement.InnerText = SettingsStore.GetIsEnabled().ToString();
            manager_setting.AppendChild(lcdElement);
        }
        if (SettingsStore.GetIsDirty() != false)
        {
            lcdElement = document.CreateElement(StringResources.Get(563353661));
            lcdElement.InnerText = SettingsStore.GetIsDirty().ToString();
            manager_setting.AppendChild(lcdElement);
        }
        // From here some settings go through AppendElement, passing the name, the raw value and
        // the section by reference, instead of building the element inline; the value is passed
        // without ToString.
        if (SettingsStore.GetIsAllowed() != true)
        {
            AppendElement(StringResources.Get(563353628), SettingsStore.GetIsAllowed(), ref manager_setting);
        }
        // Notify and Compact are written only when true, matching the false defaults of the flags
        // above.
        if (SettingsStore.GetNotify() != false)
        {
            AppendElement(StringResources.Get(563353614), SettingsStore.GetNotify(), ref manager_setting);
        }
        if (SettingsStore.GetCompact() != false)
        {
            AppendElement(StringResources.Get(563354111), SettingsStore.GetCompact(), ref manager_setting);
        }
        // Title, subtitle, footer and header count as default when they equal the empty string.
        if (SettingsStore.GetTitle() != string.Empty)
        {
            AppendElement(StringResources.Get(563354089), SettingsStore.GetTitle(), ref manager_setting);
        }
        if (SettingsStore.GetSubtitle() != string.Empty)
        {
            AppendElement(StringResources.Get(563354054), SettingsStore.GetSubtitle(), ref manager_setting);
        }
        // The port is compared with a hex literal default and passed to AppendElement as an
        // integer; LoadSettings reads it back with Convert.ToInt32.
        if (SettingsStore.GetPort() != 0x0bea)
        {
            AppendElement(StringResources.Get(563354035), SettingsStore.GetPort(), ref manager_setting);
        }
        if (SettingsStore.GetFooter() != string.Empty)
        {
            AppendElement(StringResources.Get(563354022), SettingsStore.GetFooter(), ref manager_setting);
        }
        if (SettingsStore.GetHeader() != string.Empty)
        {
            AppendElement(StringResources.Get(563354005), SettingsStore.GetHeader(), ref manager_setting);
        }
        // From Text01 on, each default is itself a resource string, so a text equal to that
        // resource is not stored and one that differs is written in full.
        if (SettingsStore.GetText01() != StringResources.Get(563437250))
        {
            AppendElement(StringResources.Get(563353984), SettingsStore.GetText01(), ref manager_setting);
        }
        // The element name id used here for Text02 must match the one LoadSettings checks, or a
        // saved value is written but never read back.
        if (SettingsStore.GetText02() != StringResources.Get(563437689))
        {
            lcdElement = document.CreateElement(StringResources.Get(563443972));
            lcdElement.InnerText = SettingsStore.GetText02().ToString();
            manager_setting.AppendChild(lcdElement);
        }
        if (SettingsStore.GetText03() != StringResources.Get(563437729))
        {
            lcdElement = document.CreateElement(StringResources.Get(563589814));
            lcdElement.InnerText = SettingsStore.GetText03().ToString();
            manager_setting.AppendChild(lcdElement);
        }
        if (SettingsStore.GetText04() != StringResources.Get(563437737))
        {
            lcdElement = document.CreateElement(StringResources.Get(563443976));
            lcdElement.InnerText = SettingsStore.GetText04().ToString();
            manager_setting.AppendChild(lcdElement);
        }
        if (SettingsStore.GetText05() != StringResources.Get(563437753))
        {
            lcdElement = document.CreateElement(StringResources.Get(563444472));
            lcdElement.InnerText = SettingsStore.GetText05().ToString();
            manager_setting.AppendChild(lcdElement);
        }
        if (SettingsStore.GetText06() != StringResources.Get(563437705))
        {
            lcdElement = document.CreateElement(StringResources.Get(563589768));
            lcdElement.InnerText = SettingsStore.GetText06().ToString();
            manager_setting.AppendChild(lcdElement);
        }
        if (SettingsStore.GetText07() != StringResources.Get(563437721))
        {
            lcdElement = document.CreateElement(StringResources.Get(563353983));
            lcdElement.InnerText = SettingsStore.GetText07().ToString();
            manager_setting.AppendChild(lcdElement);
        }
        if (SettingsStore.GetText08() != StringResources.Get(563437681))
        {
            lcdElement = document.CreateElement(StringResources.Get(563589670));
            lcdElement.InnerText = SettingsStore.GetText08().ToString();
            manager_setting.AppendChild(lcdElement);
        }
        if (SettingsStore.GetText09() != StringResources.Get(563545331))
        {
            lcdElement = document.CreateElement(StringResources.Get(563589654));
            lcdElement.InnerText = SettingsStore.GetText09().ToString();
            manager_setting.AppendChild(lcdElement);
        }
        if (SettingsStore.GetText10() != StringResources.Get(563570608))
        {
            lcdElement = document.CreateElement(StringResources.Get(563353965));
            lcdElement.InnerText = SettingsStore.GetText10().ToString();
            manager_setting.AppendChild(lcdElement);
        }
        if (SettingsStore.GetText11() != StringResources.Get(563569888))
        {
            lcdElement = document.CreateElement(StringResources.Get(563353948));
            lcdElement.InnerText = SettingsStore.GetText11().ToString();
            manager_setting.AppendChild(lcdElement);
        }
        if (SettingsStore.GetText12() != StringResources.Get(563437697))
        {
            lcdElement = document.CreateElement(StringResources.Get(563353922));
            lcdElement.InnerText = SettingsStore.GetText12().ToString();
            manager_setting.AppendChild(lcdElement);
        }
        if (SettingsStore.GetText13() != StringResources.Get(563437649))
        {
            lcdElement = document.CreateElement(StringResources.Get(563353903));
            lcdElement.InnerText = SettingsStore.GetText13().ToString();
            manager_setting.AppendChild(lcdElement);
        }
        if (SettingsStore.GetText14() != StringResources.Get(563437633))
        {
            lcdElement = document.CreateElement(StringResources.Get(563353880));
            lcdElement.InnerText = SettingsStore.GetText14().ToString();
            manager_setting.AppendChild(lcdElement);
        }
        if (SettingsStore.GetText15() != StringResources.Get(563437673))
        {
            lcdElement = document.CreateElement(StringResources.Get(563354352));
            lcdElement.InnerText = SettingsStore.GetText15().ToString();
            manager_setting.AppendChild(lcdElement);
        }
        if (SettingsStore.GetText16() != StringResources.Get(563437665))
        {
            lcdElement = document.CreateElement(StringResources.Get(563354327));
            lcdElement.InnerText = SettingsStore.GetText16().ToString();
            manager_setting.AppendChild(lcdElement);
        }
        if (SettingsStore.GetText17() != StringResources.Get(563437657))
        {
            lcdElement = document.CreateElement(StringResources.Get(563354305));
            lcdElement.InnerText = SettingsStore.GetText17().ToString();
            manager_setting.AppendChild(lcdElement);
        }
        if (SettingsStore.GetText18() != StringResources.Get(563437713))
        {
            lcdElement = document.CreateElement(StringResources.Get(563354277));
            lcdElement.InnerText = SettingsStore.GetText18().ToString();
            manager_setting.AppendChild(lcdElement);
        }
        if (SettingsStore.GetText19() != StringResources.Get(563588061))
        {
            lcdElement = document.CreateElement(StringResources.Get(563354281));
            lcdElement.InnerText = SettingsStore.GetText19().ToString();
            manager_setting.AppendChild(lcdElement);
        }
        if (SettingsStore.GetText20() != StringResources.Get(563437641))
        {
            lcdElement = document.CreateElement(StringResources.Get(563354246));
            lcdElement.InnerText = SettingsStore.GetText20();
            manager_setting.AppendChild(lcdElement);
        }
        if (SettingsStore.GetText21() != StringResources.Get(563437616))
        {
            lcdElement = document.CreateElement(StringResources.Get(563354224));
            lcdElement.InnerText = SettingsStore.GetText21();
            manager_setting.AppendChild(lcdElement);
        }

        // HasChildNodes is false when every value equals its default, so no empty section is
        // added; on the next load the search finds nothing and every SettingsStore value stays as
        // it was.
        if (manager_setting.HasChildNodes)
            document.DocumentElement.AppendChild(manager_setting);

        // The save runs after the root has been changed in memory; its bool result is discarded
        // here.
        TrySave();
    }

    /// <summary>
    /// Reads the XML settings and applies them to the current settings.
    /// </summary>
    private void LoadSettings()
    {
        // GetElementsByTagName searches all descendants, not only the root's children, so a
        // section nested anywhere is also read, and several sections are applied in document
        // order.
        XmlNodeList manager_setting_List = document.GetElementsByTagName(StringResources.Get(563355561));
        // When the same setting appears in two sections, the later one wins because its setter
        // runs last; for example levels 5 then 7 leave 7.
        foreach (XmlNode manager_setting in manager_setting_List)
        {
            XmlNodeList initialValueList = manager_setting.ChildNodes;
            // Child nodes whose names match no branch fall through every test and are skipped.
            foreach (XmlNode initialValue in initialValueList)
            {
                // The name is compared with each resource string in turn and the first match
                // decides the setter, so two settings sharing a resource name would leave the
                // later branch unreachable.
                string name = initialValue.Name;
                if (name == StringResources.Get(563355527))
                {
                    // Convert.ToByte throws for text that is not a number or lies outside 0 to
                    // 255, such as 300; the empty catch then leaves the level unchanged since the
                    // setter is never reached.
                    try { SettingsStore.SetLevel(System.Convert.ToByte(initialValue.InnerText)); }
                    catch { }
                }
                else if (name == StringResources.Get(563355507))
                {
                    // The low level uses the same byte conversion, so the same range limits apply.
                    try { SettingsStore.SetLowLevel(System.Convert.ToByte(initialValue.InnerText)); }
                    catch { }
                }
                else if (name == StringResources.Get(563355500))
                {
                    // Convert.ToBoolean accepts True or False in any case; any other text, such as
                    // 1 or yes, throws and is ignored.
                    try { SettingsStore.SetEnableAlerts(System.Convert.ToBoolean(initialValue.InnerText)); }
                    catch { }
                }
                else if (name == StringResources.Get(563355462))
                {
                    try { SettingsStore.SetShowBanner(System.Convert.ToBoolean(initialValue.InnerText)); }
                    catch { }
                }
                else if (name == StringResources.Get(563355451))
                {
                    try { SettingsStore.SetAutoSave(System.Convert.ToBoolean(initialValue.InnerText)); }
                    catch { }
                }
                else if (name == StringResources.Get(563355415))
                {
                    // Any integer parsed here is cast to ActivityMode and passed on, whether or
                    // not it names a member.
                    try { SettingsStore.SetMode((ActivityMode)System.Convert.ToInt32(initialValue.InnerText)); }
                    catch { }
                }
                else if (name == StringResources.Get(563355396))
                {
                    try { SettingsStore.SetInterval(System.Convert.ToInt32(initialValue.InnerText)); }
                    catch { }
                }
                else if (name == StringResources.Get(563353851))
                {
                    // The stored number is used as hours in a new TimeSpan; a value of 25 yields a
                    // span of one day and one hour rather than failing, and a later save then
                    // writes 1, its Hours component.
                    try { SettingsStore.SetNightStart(new TimeSpan(System.Convert.ToInt32(initialValue.InnerText), 0, 0)); }
                    catch { }
                }
                else if (name == StringResources.Get(563353832))
                {
                    // Night end is rebuilt the same way, with minutes and seconds always zero.
                    try { SettingsStore.SetNightEnd(new TimeSpan(System.Convert.ToInt32(initialValue.InnerText), 0, 0)); }
                    catch { }
                }
                else if (name == StringResources.Get(563353796))
                {
                    try { SettingsStore.SetRetries(System.Convert.ToInt32(initialValue.InnerText)); }
                    catch { }
                }
                else if (name == StringResources.Get(563353767))
                {
                    try { SettingsStore.SetIsLocked(System.Convert.ToBoolean(initialValue.InnerText)); }
                    catch { }
                }
                else if (name == StringResources.Get(563353746))
                {
                    try { SettingsStore.SetIsVisible(System.Convert.ToBoolean(initialValue.InnerText)); }
                    catch { }
                }
                else if (name == StringResources.Get(563353717))
                {
                    try { SettingsStore.SetIsActive(System.Convert.ToBoolean(initialValue.InnerText)); }
                    catch { }
                }
                else if (name == StringResources.Get(563353706))
                {
                    // The user name is taken as the raw inner text with no conversion.
                    try { SettingsStore.SetUserName(initialValue.InnerText); }
                    catch { }
                }
                else if (name == StringResources.Get(563353689))
                {
                    try { SettingsStore.SetIsEnabled(System.Convert.ToBoolean(initialValue.InnerText)); }
                    catch { }
                }
                else if (name == StringResources.Get(563353661))
                {
                    try { SettingsStore.SetIsDirty(System.Convert.ToBoolean(initialValue.InnerText)); }
                    catch { }
                }
                else if (name == StringResources.Get(563353628))
                {
                    try { SettingsStore.SetIsAllowed(System.Convert.ToBoolean(initialValue.InnerText)); }
                    catch { }
                }
                else if (name == StringResources.Get(563353614))
                {
                    try { SettingsStore.SetNotify(System.Convert.ToBoolean(initialValue.InnerText)); }
                    catch { }
                }
                else if (name == StringResources.Get(563354111))
                {
                    try { SettingsStore.SetCompact(System.Convert.ToBoolean(initialValue.InnerText)); }
                    catch { }
                }
                else if (name == StringResources.Get(563354089))
                {
                    // Convert.ToString on a string returns it unchanged, so title, subtitle,
                    // footer, header and Text01 are read exactly like the plain text settings
                    // below.
                    try { SettingsStore.SetTitle(System.Convert.ToString(initialValue.InnerText)); }
                    catch { }
                }
                else if (name == StringResources.Get(563354054))
                {
                    try { SettingsStore.SetSubtitle(System.Convert.ToString(initialValue.InnerText)); }
                    catch { }
                }
                else if (name == StringResources.Get(563354035))
                {
                    // The port is parsed as a 32-bit integer; text beyond that range throws and
                    // the current port is kept.
                    try { SettingsStore.SetPort(System.Convert.ToInt32(initialValue.InnerText)); }
                    catch { }
                }
                else if (name == StringResources.Get(563354022))
                {
                    try { SettingsStore.SetFooter(System.Convert.ToString(initialValue.InnerText)); }
                    catch { }
                }
                else if (name == StringResources.Get(563354005))
                {
                    try { SettingsStore.SetHeader(System.Convert.ToString(initialValue.InnerText)); }
                    catch { }
                }
                else if (name == StringResources.Get(563353984))
                {
                    try { SettingsStore.SetText01(System.Convert.ToString(initialValue.InnerText)); }
                    catch { }
                }
                else if (name == StringResources.Get(563443972))
                {
                    // Text02 through Text21 pass the inner text straight to their setters, so an
                    // element written by SaveSettings restores the same string.
                    try { SettingsStore.SetText02(initialValue.InnerText); }
                    catch { }
                }
                else if (name == StringResources.Get(563589814))
                {
                    try { SettingsStore.SetText03(initialValue.InnerText); }
                    catch { }
                }
                else if (name == StringResources.Get(563443976))
                {
                    try { SettingsStore.SetText04(initialValue.InnerText); }
                    catch { }
                }
                else if (name == StringResources.Get(563444472))
                {
                    try { SettingsStore.SetText05(initialValue.InnerText); }
                    catch { }
                }
                else if (name == StringResources.Get(563589768))
                {
                    try { SettingsStore.SetText06(initialValue.InnerText); }
                    catch { }
                }
                else if (name == StringResources.Get(563353983))
                {
                    try { SettingsStore.SetText07(initialValue.InnerText); }
                    catch { }
                }
                else if (name == StringResources.Get(563589670))
                {
                    try { SettingsStore.SetText08(initialValue.InnerText); }
                    catch { }
                }
                else if (name == StringResources.Get(563589654))
                {
                    try { SettingsStore.SetText09(initialValue.InnerText); }
                    catch { }
                }
                else if (name == StringResources.Get(563353965))
                {
                    try { SettingsStore.SetText10(initialValue.InnerText); }
                    catch { }
                }
                else if (name == StringResources.Get(563353948))
                {
                    try { SettingsStore.SetText11(initialValue.InnerText); }
                    catch { }
                }
                else if (name == StringResources.Get(563353922))
                {
                    try { SettingsStore.SetText12(initialValue.InnerText); }
                    catch { }
                }
                else if (name == StringResources.Get(563353903))
                {
                    try { SettingsStore.SetText13(initialValue.InnerText); }
                    catch { }
                }
                else if (name == StringResources.Get(563353880))
                {
                    try { SettingsStore.SetText14(initialValue.InnerText); }
                    catch { }
                }
                else if (name == StringResources.Get(563354352))
                {
                    try { SettingsStore.SetText15(initialValue.InnerText); }
                    catch { }
                }
                else if (name == StringResources.Get(563354327))
                {
                    try { SettingsStore.SetText16(initialValue.InnerText); }
                    catch { }
                }
                else if (name == StringResources.Get(563354305))
                {
                    try { SettingsStore.SetText17(initialValue.InnerText); }
                    catch { }
                }
                else if (name == StringResources.Get(563354277))
                {
                    try { SettingsStore.SetText18(initialValue.InnerText); }
                    catch { }
                }
                else if (name == StringResources.Get(563354281))
                {
                    try { SettingsStore.SetText19(initialValue.InnerText); }
                    catch { }
                }
                else if (name == StringResources.Get(563354246))
                {
                    try { SettingsStore.SetText20(initialValue.InnerText); }
                    catch { }
                }
                else if (name == StringResources.Get(563354224))
                {
                    // Text21 is the last branch; a setting added to SaveSettings needs a matching
                    // branch here under the same resource id, or its saved value is ignored on
                    // load.
                    try { SettingsStore.SetText21(initialValue.InnerText); }
                    catch { }
                }
            }
        }
    }

}
