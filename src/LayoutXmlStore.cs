/*
 * Persists window positions and sizes for a fixed set of form types in the XML document inherited
 * from XmlSettingsStore. On the first construction in a process, GetFormData looks up one tag per
 * tracked form and pushes each numeric Left, Top, Width and Height child into the static setters
 * of WindowLayouts; later instances skip that step. SaveLayout goes the other way for one form.
 * GetFormNameInTableNameCase turns the form's runtime type into a tag, and RemoveNodes deletes the
 * old elements with that tag under the first Preferences element. CreateNewFormElement then builds
 * a fresh element from the form's current bounds, and TrySave writes the document.
 */
using System;
using System.Xml;
using System.Windows.Forms;

internal sealed class LayoutXmlStore : XmlSettingsStore
{
    /// <summary>
    /// Process-wide flag shared by every instance. The first constructor sets it, so the stored
    /// layout is copied into WindowLayouts only once. Later instances do not overwrite values that
    /// were changed after startup.
    /// </summary>
    private static bool b_isFormActionRunned;

    public LayoutXmlStore(bool Source)
        : base(Source)
    {

        // The flag is set even when GetFormData returned early because the document was null. A
        // later instance whose document is loaded will then not read the layout either.
        if (!b_isFormActionRunned)
        {

            GetFormData();
            b_isFormActionRunned = true;
        }
    }

    /// <summary>
    /// Replaces the stored entry for one form. An unmapped form type yields an empty tag, so
    /// RemoveNodes removes nothing and CreateNewFormElement returns null. The method then returns
    /// before TrySave, and any Preferences element appended just before stays only in memory. The
    /// document needs a root element, because a missing Preferences element is appended to
    /// DocumentElement.
    /// </summary>
    public void SaveLayout(System.Windows.Forms.Form Form)
    {
        // Old entries go first, so after the append the first Preferences element holds one
        // element for this form rather than one more per save.
        RemoveNodes(Form);
        XmlNodeList xnlTarget = document.GetElementsByTagName("Preferences");
        // GetElementsByTagName searches all descendants, so a Preferences element nested anywhere
        // in the document counts as present.
        if (xnlTarget == null || xnlTarget.Count == 0)
        {
            XmlElement xe = document.CreateElement("Preferences");
            document.DocumentElement.AppendChild(xe);
        }
        // Queried again so the list covers the element created just above when none existed
        // before.
        xnlTarget = document.GetElementsByTagName("Preferences");
        XmlElement xeForm = CreateNewFormElement(Form);
        if (xeForm == null)
        {
            return;
        }
        foreach (XmlNode xnTarget in xnlTarget)
        {
            xnTarget.AppendChild(xeForm);
        }
        TrySave();
    }

    /// <summary>
    /// Copies stored bounds into WindowLayouts. Each block looks up one tag, walks the direct
    /// children of every match and dispatches on the child's name to the matching setter. Children
    /// with any other name, including text or whitespace nodes, fall through the switch untouched.
    /// The tags read here must be the same strings GetFormNameInTableNameCase produces when saving,
    /// or a saved layout is never read back.
    /// </summary>
    private void GetFormData()
    {
        // With no document, every WindowLayouts value keeps its field initializer.
        if (document == null)
        {
            return;
        }
        XmlNodeList xnl;
        // AnimatedMainWindow fills the Editor values (MainForm3). If several elements carry this
        // tag, they are read in document order and the last value seen for each child wins.
        XmlNodeList xnlTarget = document.GetElementsByTagName(@"AnimatedMainWindow");
        foreach (XmlNode xn in xnlTarget)
        {
            xnl = xn.ChildNodes;
            foreach (XmlNode xnNode in xnl)
            {
                switch (xnNode.Name)
                {
                    // Convert.ToInt32 throws on text that is empty, not an integer or outside the
                    // int range, and the empty catch leaves just that one value unchanged.
                    // Example: a Left child with text 120 sets EditorLeft to 120, while 12.5 or
                    // 3000000000 is skipped and the previous value stays.
                    case "Left":
                        try
                        {
                            WindowLayouts.EditorLeft(System.Convert.ToInt32(xnNode.InnerText));
                        }
                        catch
                        {
                        }
                        break;
                    case "Top":
                        try
                        {
                            WindowLayouts.EditorTop(System.Convert.ToInt32(xnNode.InnerText));
                        }
                        catch
                        {
                        }
                        break;
                    case "Width":
                        try
                        {
                            WindowLayouts.EditorWidth(System.Convert.ToInt32(xnNode.InnerText));
                        }
                        catch
                        {
                        }
                        break;
                    case "Height":
                        try
                        {
                            WindowLayouts.EditorHeight(System.Convert.ToInt32(xnNode.InnerText));
                        }
                        catch
                        {
                        }
                        break;

                }

            }
        }

        // CalendarSelection fills the Preview values; it is the tag saved for ScheduleForm2.
        xnlTarget = document.GetElementsByTagName(@"CalendarSelection");
        foreach (XmlNode xn in xnlTarget)
        {
            xnl = xn.ChildNodes;
            foreach (XmlNode xnNode in xnl)
            {
                switch (xnNode.Name)
                {
                    case "Left":
                        try
                        {
                            WindowLayouts.PreviewLeft(System.Convert.ToInt32(xnNode.InnerText));
                        }
                        catch
                        {
                        }
                        break;
                    case "Top":
                        try
                        {
                            WindowLayouts.PreviewTop(System.Convert.ToInt32(xnNode.InnerText));
                        }
                        catch
                        {
                        }
                        break;
                    case "Width":
                        try
                        {
                            WindowLayouts.PreviewWidth(System.Convert.ToInt32(xnNode.InnerText));
                        }
                        catch
                        {
                        }
                        break;
                    case "Height":
                        try
                        {
                            WindowLayouts.PreviewHeight(System.Convert.ToInt32(xnNode.InnerText));
                        }
                        catch
                        {
                        }
                        break;

                }

            }
        }

        // ChargeReport fills the Console values; it is the tag saved for WorkTemplateForm.
        xnlTarget = document.GetElementsByTagName(@"ChargeReport");
        foreach (XmlNode xn in xnlTarget)
        {
            xnl = xn.ChildNodes;
            foreach (XmlNode xnNode in xnl)
            {
                switch (xnNode.Name)
                {
                    case "Left":
                        try
                        {
                            WindowLayouts.ConsoleLeft(System.Convert.ToInt32(xnNode.InnerText));
                        }
                        catch
                        {
                        }
                        break;
                    case "Top":
                        try
                        {
                            WindowLayouts.ConsoleTop(System.Convert.ToInt32(xnNode.InnerText));
                        }
                        catch
                        {
                        }
                        break;
                    case "Width":
                        try
                        {
                            WindowLayouts.ConsoleWidth(System.Convert.ToInt32(xnNode.InnerText));
                        }
                        catch
                        {
                        }
                        break;
                    case "Height":
                        try
                        {
                            WindowLayouts.ConsoleHeight(System.Convert.ToInt32(xnNode.InnerText));
                        }
                        catch
                        {
                        }
                        break;

                }

            }
        }

        // CustomerCard fills the Tool values; it is the tag saved for ToolWindow.
        xnlTarget = document.GetElementsByTagName(@"CustomerCard");
        foreach (XmlNode xn in xnlTarget)
        {
            xnl = xn.ChildNodes;
            foreach (XmlNode xnNode in xnl)
            {
                switch (xnNode.Name)
                {
                    case "Left":
                        try
                        {
                            WindowLayouts.ToolLeft(System.Convert.ToInt32(xnNode.InnerText));
                        }
                        catch
                        {
                        }
                        break;
                    case "Top":
                        try
                        {
                            WindowLayouts.ToolTop(System.Convert.ToInt32(xnNode.InnerText));
                        }
                        catch
                        {
                        }
                        break;
                    case "Width":
                        try
                        {
                            WindowLayouts.ToolWidth(System.Convert.ToInt32(xnNode.InnerText));
                        }
                        catch
                        {
                        }
                        break;
                    case "Height":
                        try
                        {
                            WindowLayouts.ToolHeight(System.Convert.ToInt32(xnNode.InnerText));
                        }
                        catch
                        {
                        }
                        break;

                }

            }
        }

        // CustomerProperties fills the Output values; it is the tag saved for OutputWindow.
        xnlTarget = document.GetElementsByTagName(@"CustomerProperties");
        foreach (XmlNode xn in xnlTarget)
        {
            xnl = xn.ChildNodes;
            foreach (XmlNode xnNode in xnl)
            {
                switch (xnNode.Name)
                {
                    case "Left":
                        try
                        {
                            WindowLayouts.OutputLeft(System.Convert.ToInt32(xnNode.InnerText));
                        }
                        catch
                        {
                        }
                        break;
                    case "Top":
                        try
                        {
                            WindowLayouts.OutputTop(System.Convert.ToInt32(xnNode.InnerText));
                        }
                        catch
                        {
                        }
                        break;
                    case "Width":
                        try
                        {
                            WindowLayouts.OutputWidth(System.Convert.ToInt32(xnNode.InnerText));
                        }
                        catch
                        {
                        }
                        break;
                    case "Height":
                        try
                        {
                            WindowLayouts.OutputHeight(System.Convert.ToInt32(xnNode.InnerText));
                        }
                        catch
                        {
                        }
                        break;

                }

            }
        }

        // CustomerPropertiesMdi (LeaveRequestForm2) reads only Left and Top into the position-only
        // Navigator fields. The Width and Height children that SaveLayout writes for it are
        // ignored here.
        xnlTarget = document.GetElementsByTagName(@"CustomerPropertiesMdi");
        foreach (XmlNode xn in xnlTarget)
        {
            xnl = xn.ChildNodes;
            foreach (XmlNode xnNode in xnl)
            {
                switch (xnNode.Name)
                {
                    case "Left":
                        try
                        {
                            WindowLayouts.NavigatorLeft(System.Convert.ToInt32(xnNode.InnerText));
                        }
                        catch
                        {
                        }
                        break;
                    case "Top":
                        try
                        {
                            WindowLayouts.NavigatorTop(System.Convert.ToInt32(xnNode.InnerText));
                        }
                        catch
                        {
                        }
                        break;

                }

            }
        }

        // DebtReport fills the Explorer values; it is the tag saved for MainForm5.
        xnlTarget = document.GetElementsByTagName(@"DebtReport");
        foreach (XmlNode xn in xnlTarget)
        {
            xnl = xn.ChildNodes;
            foreach (XmlNode xnNode in xnl)
            {
                switch (xnNode.Name)
                {
                    case "Left":
                        try
                        {
                            WindowLayouts.ExplorerLeft(System.Convert.ToInt32(xnNode.InnerText));
                        }
                        catch
                        {
                        }
                        break;
                    case "Top":
                        try
                        {
                            WindowLayouts.ExplorerTop(System.Convert.ToInt32(xnNode.InnerText));
                        }
                        catch
                        {
                        }
                        break;
                    case "Width":
                        try
                        {
                            WindowLayouts.ExplorerWidth(System.Convert.ToInt32(xnNode.InnerText));
                        }
                        catch
                        {
                        }
                        break;
                    case "Height":
                        try
                        {
                            WindowLayouts.ExplorerHeight(System.Convert.ToInt32(xnNode.InnerText));
                        }
                        catch
                        {
                        }
                        break;

                }

            }
        }

        // DebtReportLeft fills the Properties values; it is the tag saved for MainForm.
        xnlTarget = document.GetElementsByTagName(@"DebtReportLeft");
        foreach (XmlNode xn in xnlTarget)
        {
            xnl = xn.ChildNodes;
            foreach (XmlNode xnNode in xnl)
            {
                switch (xnNode.Name)
                {
                    case "Left":
                        try
                        {
                            WindowLayouts.PropertiesLeft(System.Convert.ToInt32(xnNode.InnerText));
                        }
                        catch
                        {
                        }
                        break;
                    case "Top":
                        try
                        {
                            WindowLayouts.PropertiesTop(System.Convert.ToInt32(xnNode.InnerText));
                        }
                        catch
                        {
                        }
                        break;
                    case "Width":
                        try
                        {
                            WindowLayouts.PropertiesWidth(System.Convert.ToInt32(xnNode.InnerText));
                        }
                        catch
                        {
                        }
                        break;
                    case "Height":
                        try
                        {
                            WindowLayouts.PropertiesHeight(System.Convert.ToInt32(xnNode.InnerText));
                        }
                        catch
                        {
                        }
                        break;

                }

            }
        }

        // DebtReportRight fills the Project values; it is the tag saved for ProjectWindow.
        xnlTarget = document.GetElementsByTagName(@"DebtReportRight");
        foreach (XmlNode xn in xnlTarget)
        {
            xnl = xn.ChildNodes;
            foreach (XmlNode xnNode in xnl)
            {
                switch (xnNode.Name)
                {
                    case "Left":
                        try
                        {
                            WindowLayouts.ProjectLeft(System.Convert.ToInt32(xnNode.InnerText));
                        }
                        catch
                        {
                        }
                        break;
                    case "Top":
                        try
                        {
                            WindowLayouts.ProjectTop(System.Convert.ToInt32(xnNode.InnerText));
                        }
                        catch
                        {
                        }
                        break;
                    case "Width":
                        try
                        {
                            WindowLayouts.ProjectWidth(System.Convert.ToInt32(xnNode.InnerText));
                        }
                        catch
                        {
                        }
                        break;
                    case "Height":
                        try
                        {
                            WindowLayouts.ProjectHeight(System.Convert.ToInt32(xnNode.InnerText));
                        }
                        catch
                        {
                        }
                        break;

                }

            }
        }

        // DebtReportLeftStart fills the Search values; it is the tag saved for MainForm2.
        xnlTarget = document.GetElementsByTagName(@"DebtReportLeftStart");
        foreach (XmlNode xn in xnlTarget)
        {
            xnl = xn.ChildNodes;
            foreach (XmlNode xnNode in xnl)
            {
                switch (xnNode.Name)
                {
                    case "Left":
                        try
                        {
                            WindowLayouts.SearchLeft(System.Convert.ToInt32(xnNode.InnerText));
                        }
                        catch
                        {
                        }
                        break;
                    case "Top":
                        try
                        {
                            WindowLayouts.SearchTop(System.Convert.ToInt32(xnNode.InnerText));
                        }
                        catch
                        {
                        }
                        break;
                    case "Width":
                        try
                        {
                            WindowLayouts.SearchWidth(System.Convert.ToInt32(xnNode.InnerText));
                        }
                        catch
                        {
                        }
                        break;
                    case "Height":
                        try
                        {
                            WindowLayouts.SearchHeight(System.Convert.ToInt32(xnNode.InnerText));
                        }
                        catch
                        {
                        }
                        break;

                }

            }
        }

        // InvitationEditor (EntryForm) reads only Left and Top into the Shell fields.
        // GetWindowBounds pairs that position with the form's live size.
        xnlTarget = document.GetElementsByTagName(@"InvitationEditor");
        foreach (XmlNode xn in xnlTarget)
        {
            xnl = xn.ChildNodes;
            foreach (XmlNode xnNode in xnl)
            {
                switch (xnNode.Name)
                {
                    case "Left":
                        try
                        {
                            WindowLayouts.ShellLeft(System.Convert.ToInt32(xnNode.InnerText));
                        }
                        catch
                        {
                        }
                        break;
                    case "Top":
                        try
                        {
                            WindowLayouts.ShellTop(System.Convert.ToInt32(xnNode.InnerText));
                        }
                        catch
                        {
                        }
                        break;

                }

            }
        }
    }

    /// <summary>
    /// Deletes every direct child of the first Preferences element whose name equals the form's
    /// tag; further Preferences elements are not touched. It returns without change when there is
    /// no Preferences element or the form type is unmapped.
    /// </summary>
    private void RemoveNodes(Form Form)
    {
        XmlNodeList xnlTarget = document.GetElementsByTagName(@"Preferences");
        if (xnlTarget == null || xnlTarget.Count == 0)
        {
            return;
        }
        string sElement = GetFormNameInTableNameCase(Form);
        if (string.IsNullOrEmpty(sElement))
        {
            return;
        }
        XmlNodeList xnl = xnlTarget[0].ChildNodes;
        // Walks backwards because ChildNodes is live and each removal shifts later indexes.
        // Example: with children CustomerCard, ChargeReport, ChargeReport and tag ChargeReport,
        // i=2 removes one match, i=1 removes the other and i=0 keeps CustomerCard. A forward loop
        // would step past the second match.
        for (int i = xnl.Count - 1; i >= 0; i--)
        {
            if (xnl[i].Name == sElement)
            {
                xnlTarget[0].RemoveChild(xnl[i]);
            }
        }
    }

    /// <summary>
    /// Builds an element named by the form's tag, not yet attached to the tree, or returns null for
    /// an unmapped form. Its four children are taken from the form's current bounds. Example: a
    /// ToolWindow at 40,30 sized 800x600 gives CustomerCard with Left 40, Top 30, Width 800, Height
    /// 600. GetFormData matches children by name, so their order does not matter when reading.
    /// </summary>
    private XmlElement CreateNewFormElement(Form Form)
    {
        string sFormName = GetFormNameInTableNameCase(Form);
        if (string.IsNullOrEmpty(sFormName))
        {
            return null;
        }
        XmlElement xeResult = document.CreateElement(sFormName);
        XmlElement xeForLeft = document.CreateElement(@"Left");
        // int.ToString here and Convert.ToInt32 in GetFormData both use the current culture, so
        // the number written is the one parsed back.
        xeForLeft.InnerText = Form.Left.ToString();
        XmlElement xeForTop = document.CreateElement(@"Top");
        xeForTop.InnerText = Form.Top.ToString();
        XmlElement xeForWidth = document.CreateElement(@"Width");
        xeForWidth.InnerText = Form.Width.ToString();
        XmlElement xeForHeight = document.CreateElement(@"Height");
        xeForHeight.InnerText = Form.Height.ToString();
        xeResult.AppendChild(xeForLeft);
        xeResult.AppendChild(xeForTop);
        xeResult.AppendChild(xeForWidth);
        xeResult.AppendChild(xeForHeight);
        return xeResult;
    }


    /// <summary>
    /// Maps a form's runtime type to its XML tag, used both for removing and for creating entries.
    /// The checks run in order and the first is-match wins, so a form deriving from two listed
    /// types gets the earlier tag. Any other form, or a null one, yields string.Empty, and both
    /// callers treat that as nothing to store.
    /// </summary>
    private string GetFormNameInTableNameCase(Form Form)
    {
        string sResult = string.Empty;
        if (Form is MainForm3)
        {
            sResult = "AnimatedMainWindow";
        }
        else if (Form is ScheduleForm2)
        {
            sResult = "CalendarSelection";
        }
        else if (Form is WorkTemplateForm)
        {
            sResult = "ChargeReport";
        }
        else if (Form is ToolWindow)
        {
            sResult = "CustomerCard";
        }
        else if (Form is OutputWindow)
        {
            sResult = "CustomerProperties";
        }
        else if (Form is LeaveRequestForm2)
        {
            sResult = "CustomerPropertiesMdi";
        }
        else if (Form is MainForm5)
        {
            sResult = "DebtReport";
        }
        else if (Form is MainForm)
        {
            sResult = "DebtReportLeft";
        }
        else if (Form is ProjectWindow)
        {
            sResult = "DebtReportRight";
        }
        else if (Form is MainForm2)
        {
            sResult = "DebtReportLeftStart";
        }
        else if (Form is EntryForm)
        {
            sResult = "InvitationEditor";
        }
        return sResult;
    }
}
