/*
 * Saves and restores a set of boolean display options held in SettingsStore2, using an options
 * element in the inherited XML document. The names of that element and of its children come from
 * StringResources.esp. Each construction calls LoadOptions, which copies every recognised child
 * value into SettingsStore2. SaveOptions replaces the options element under the root with one
 * built from the current values and then calls TrySave. Load and save must use the same esp id for
 * each option, or a saved value is not read back.
 */
using System;
using System.Xml;

internal sealed class OptionsXmlStore : XmlSettingsStore
{
    /// <summary>
    /// There is no once-only flag here, unlike LayoutXmlStore. Every new instance re-reads the
    /// options and overwrites SettingsStore2 with what the document holds.
    /// </summary>
    public OptionsXmlStore(bool Source)
        : base(Source)
    {
        LoadOptions();
    }

    public void SaveOptions()
    {
        // Iterates backwards because removing from the live ChildNodes list shifts later indexes.
        // Only direct children of the root are removed, and every copy with the options name goes.
        XmlNodeList xnl = document.DocumentElement.ChildNodes;
        for (int i = xnl.Count - 1; i >= 0; i--)
        {
            XmlNode xn = xnl[i];
            if (xn.Name == StringResources.esp(563405865))
            {
                document.DocumentElement.RemoveChild(xn);
            }
        }
        // The element is built detached and attached only at the end, so an empty one never
        // reaches the document.
        XmlNode xnOptions = document.CreateElement(StringResources.esp(563405865));
        // Only the value each check lets through is written: IntegerValues only when true, every
        // other option only when false. An omitted option is not touched by LoadOptions, so on the
        // next load it keeps whatever SettingsStore2 already holds.
        if (SettingsStore2.IntegerValues())
        {
            AppendElement(StringResources.esp(563405827), SettingsStore2.IntegerValues(), ref xnOptions);
        }
        if (!SettingsStore2.dsr())
        {
            AppendElement(StringResources.esp(563406318), SettingsStore2.dsr(), ref xnOptions);
        }
        if (!SettingsStore2.ListShowsHours())
        {
            AppendElement(StringResources.esp(563406282), SettingsStore2.ListShowsHours(), ref xnOptions);
        }
        // This option is read through GetOvertimeClassicView here and set through
        // SetOvertimeClassicView in LoadOptions, rather than through an overload pair, so both
        // names must change together.
        if (!SettingsStore2.GetOvertimeClassicView())
        {
            AppendElement(StringResources.esp(563406226), SettingsStore2.GetOvertimeClassicView(), ref xnOptions);
        }
        if (!SettingsStore2.GetSummaryClassicView())
        {
            AppendElement(StringResources.esp(563406182), SettingsStore2.GetSummaryClassicView(), ref xnOptions);
        }
        if (!SettingsStore2.TimesheetShowsHours())
        {
            AppendElement(StringResources.esp(563406153), SettingsStore2.TimesheetShowsHours(), ref xnOptions);
        }
        if (!SettingsStore2.ScheduleFormShowsHours())
        {
            AppendElement(StringResources.esp(563406096), SettingsStore2.ScheduleFormShowsHours(), ref xnOptions);
        }
        if (!SettingsStore2.SummaryShowsHours())
        {
            AppendElement(StringResources.esp(563406563), SettingsStore2.SummaryShowsHours(), ref xnOptions);
        }
        if (!SettingsStore2.czy_pokazac_szczegoly_kz())
        {
            AppendElement(StringResources.esp(563406517), SettingsStore2.czy_pokazac_szczegoly_kz(), ref xnOptions);
        }
        if (!SettingsStore2.czy_pokazac_szczegoly_kp())
        {
            AppendElement(StringResources.esp(563406491), SettingsStore2.czy_pokazac_szczegoly_kp(), ref xnOptions);
        }
        if (!SettingsStore2.TableShowsHours())
        {
            AppendElement(StringResources.esp(563406445), SettingsStore2.TableShowsHours(), ref xnOptions);
        }
        if (!SettingsStore2.GetShowHours())
        {
            AppendElement(StringResources.esp(563406398), SettingsStore2.GetShowHours(), ref xnOptions);
        }
        // When every option is at its omitted value the new element has no children and is not
        // appended. Because the old element was already removed, the saved document then holds no
        // options element.
        if (xnOptions.HasChildNodes)
        {
            document.DocumentElement.AppendChild(xnOptions);
        }
        TrySave();
    }

    /// <summary>
    /// Finds every options element anywhere in the document and dispatches each child by name to
    /// the matching SettingsStore2 setter; unknown names are ignored, and with several options
    /// elements the later one wins. Convert.ToBoolean accepts True or False in any letter case,
    /// with surrounding whitespace. Any other text throws, the empty catch skips it, and that
    /// setting keeps its current value. Example: text " true " sets the flag, while "1" leaves it
    /// unchanged.
    /// </summary>
    private void LoadOptions()
    {
        XmlNodeList xnl;
        XmlNodeList xnlTarget = document.GetElementsByTagName(StringResources.esp(563405865));
        foreach (XmlNode xn in xnlTarget)
        {
            xnl = xn.ChildNodes;
            foreach (XmlNode xnNode in xnl)
            {
                string sName = xnNode.Name;
                if (sName == null)
                {
                    continue;
                }
                if (sName == StringResources.esp(563405827))
                {
                    try
                    {
                        SettingsStore2.IntegerValues(System.Convert.ToBoolean(xnNode.InnerText));
                    }
                    catch
                    {
                    }
                }
                else if (sName == StringResources.esp(563406318))
                {
                    try
                    {
                        SettingsStore2.dsr(System.Convert.ToBoolean(xnNode.InnerText));
                    }
                    catch
                    {
                    }
                }
                else if (sName == StringResources.esp(563406282))
                {
                    try
                    {
                        SettingsStore2.ListShowsHours(System.Convert.ToBoolean(xnNode.InnerText));
                    }
                    catch
                    {
                    }
                }
                else if (sName == StringResources.esp(563406226))
                {
                    try
                    {
                        // Paired with GetOvertimeClassicView in SaveOptions; the same applies to
                        // SetSummaryClassicView and SetShowHours below.
                        SettingsStore2.SetOvertimeClassicView(System.Convert.ToBoolean(xnNode.InnerText));
                    }
                    catch
                    {
                    }
                }
                else if (sName == StringResources.esp(563406182))
                {
                    try
                    {
                        SettingsStore2.SetSummaryClassicView(System.Convert.ToBoolean(xnNode.InnerText));
                    }
                    catch
                    {
                    }
                }
                else if (sName == StringResources.esp(563406153))
                {
                    try
                    {
                        SettingsStore2.TimesheetShowsHours(System.Convert.ToBoolean(xnNode.InnerText));
                    }
                    catch
                    {
                    }
                }
                else if (sName == StringResources.esp(563406096))
                {
                    try
                    {
                        SettingsStore2.ScheduleFormShowsHours(System.Convert.ToBoolean(xnNode.InnerText));
                    }
                    catch
                    {
                    }
                }
                else if (sName == StringResources.esp(563406563))
                {
                    try
                    {
                        SettingsStore2.SummaryShowsHours(System.Convert.ToBoolean(xnNode.InnerText));
                    }
                    catch
                    {
                    }
                }
                else if (sName == StringResources.esp(563406517))
                {
                    try
                    {
                        SettingsStore2.czy_pokazac_szczegoly_kz(System.Convert.ToBoolean(xnNode.InnerText));
                    }
                    catch
                    {
                    }
                }
                else if (sName == StringResources.esp(563406491))
                {
                    try
                    {
                        SettingsStore2.czy_pokazac_szczegoly_kp(System.Convert.ToBoolean(xnNode.InnerText));
                    }
                    catch
                    {
                    }
                }
                else if (sName == StringResources.esp(563406445))
                {
                    try
                    {
                        SettingsStore2.TableShowsHours(System.Convert.ToBoolean(xnNode.InnerText));
                    }
                    catch
                    {
                    }
                }
                else if (sName == StringResources.esp(563406398))
                {
                    try
                    {
                        SettingsStore2.SetShowHours(System.Convert.ToBoolean(xnNode.InnerText));
                    }
                    catch
                    {
                    }
                }
            }
        }
    }
}
