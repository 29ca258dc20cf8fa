/*
 * Shows schedule statistics from a ScheduleControl as an HTML page in an embedded browser inside a
 * panel. Render is the single entry point: it refreshes the caption, then either writes a whole
 * new document through BuildHtml or BuildAugmentedHtml, or patches the existing one by element id
 * through UpdateHtml or UpdateAugmentedHtml. It picks the Augmented pair when the source is an
 * AugmentedDaySchedule. The build methods call BuildElementIds, which fills slots, slotCount,
 * rosterCount and elementIds, and the update methods reuse those fields, so a build must run
 * before any update. Source must be set before the Load event, whose handler reads it, and one
 * static preview window is shared by all panels.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Drawing;

internal sealed class ResultsPanel : CustomPanelBase
{
    /// <summary>
    /// Subscribers raised when a key goes down in the panel or its browser; changed only through
    /// AddKeyPressed and RemoveKeyPressed.
    /// </summary>
    private KeyEventHandler keyPressed;
    /// <summary>
    /// Subscribers raised when a key is released in the panel or its browser; changed only through
    /// AddKeyReleased and RemoveKeyReleased.
    /// </summary>
    private KeyEventHandler keyReleased;
    /// <summary>
    /// Raised when the browser gains focus or the panel is activated; changed only through
    /// AddRefreshed and RemoveRefreshed.
    /// </summary>
    private EventHandler refreshed;
    /// <summary>
    /// Static, so one preview window serves every ResultsPanel; null while none is open, and reset
    /// to null by Preview_FormClosed.
    /// </summary>
    private static PreviewForm previewForm;
    /// <summary>
    /// Incremented on Load and decremented on each close request; the shared preview is closed when
    /// it reports zero.
    /// </summary>
    private Counter counter;
    /// <summary>
    /// Hosts the generated page; created, configured and wired to the key and focus handlers in
    /// InitializeComponent.
    /// </summary>
    private BrowserView browser;
    /// <summary>
    /// Schedule the page is built from; Render and the public getters throw when it is null, and
    /// ResultsPanel_Load reads it without a check.
    /// </summary>
    private ScheduleControl source;
    /// <summary>
    /// Set only in ResultsPanel_Load so the first Render always writes a full document; cleared
    /// after each rebuild.
    /// </summary>
    private bool rebuildRequired;
    /// <summary>
    /// Prefix of the caption; Render puts it before the source name, schedule name and year.
    /// </summary>
    private string title;
    /// <summary>
    /// Slot and roster counts of the last built document; Render compares them with the source to
    /// choose between a rebuild and an in-place update, and the update loops use them as bounds.
    /// </summary>
    private int slotCount;
    private int rosterCount;
    /// <summary>
    /// Slot definitions captured at the last build; slot table columns and the codes used to look
    /// up scores come from this array, not from a fresh read of the source.
    /// </summary>
    private TimeSlot[] slots;
    /// <summary>
    /// Ids of the generated cells, indexed [roster, column]: columns 0 to 6 hold the roster summary
    /// cells, 7 the name cell of the slot table and 8 onward one cell per slot.
    /// </summary>
    private string[,] elementIds;

    /// <summary>
    /// InitializeComponent runs first so the browser and event wiring exist before any state is
    /// set; title stays empty, so the caption Render builds starts with a space.
    /// </summary>
    public ResultsPanel()
    {
        InitializeComponent();
        title = string.Empty;
        counter = new Counter();
    }

    /// <summary>
    /// SetCaption shows text until the first Render replaces the caption with one that uses text as
    /// its prefix.
    /// </summary>
    public ResultsPanel(string text)
    {
        InitializeComponent();
        SetCaption(title = text);
        counter = new Counter();
    }

    /// <summary>
    /// Adds a handler without locking: it combines the handler with the list it read and stores the
    /// result only if the field still holds that list; if another thread changed it meanwhile,
    /// CompareExchange returns the newer list and the loop retries with it. A null handler leaves
    /// the list unchanged.
    /// </summary>
    public void AddKeyPressed(KeyEventHandler handler)
    {
        KeyEventHandler current = this.keyPressed;
        KeyEventHandler previous;

        do
        {
            previous = current;
            KeyEventHandler combined = (KeyEventHandler)Delegate.Combine(previous, handler);
            current = System.Threading.Interlocked.CompareExchange(ref this.keyPressed, combined, previous);
        }
        while (current != previous);
    }

    /// <summary>
    /// Same retry loop as AddKeyPressed but with Delegate.Remove; removing a handler that is not in
    /// the list leaves it as it was, and removing the last one sets the field to null.
    /// </summary>
    public void RemoveKeyPressed(KeyEventHandler handler)
    {
        KeyEventHandler current = this.keyPressed;
        KeyEventHandler previous;

        do
        {
            previous = current;
            KeyEventHandler combined = (KeyEventHandler)Delegate.Remove(previous, handler);
            current = System.Threading.Interlocked.CompareExchange(ref this.keyPressed, combined, previous);
        }
        while (current != previous);
    }

    /// <summary>
    /// Lock-free add to keyReleased, using the same compare-and-swap retry as AddKeyPressed.
    /// </summary>
    public void AddKeyReleased(KeyEventHandler handler)
    {
        KeyEventHandler current = this.keyReleased;
        KeyEventHandler previous;

        do
        {
            previous = current;
            KeyEventHandler combined = (KeyEventHandler)Delegate.Combine(previous, handler);
            current = System.Threading.Interlocked.CompareExchange(ref this.keyReleased, combined, previous);
        }
        while (current != previous);
    }

    /// <summary>
    /// Lock-free removal from keyReleased, using the same compare-and-swap retry as
    /// RemoveKeyPressed.
    /// </summary>
    public void RemoveKeyReleased(KeyEventHandler handler)
    {
        KeyEventHandler current = this.keyReleased;
        KeyEventHandler previous;

        do
        {
            previous = current;
            KeyEventHandler combined = (KeyEventHandler)Delegate.Remove(previous, handler);
            current = System.Threading.Interlocked.CompareExchange(ref this.keyReleased, combined, previous);
        }
        while (current != previous);
    }

    /// <summary>
    /// Lock-free add to refreshed; see AddKeyPressed for how the retry loop settles concurrent
    /// changes.
    /// </summary>
    public void AddRefreshed(EventHandler handler)
    {
        EventHandler current = this.refreshed;
        EventHandler previous;

        do
        {
            previous = current;
            EventHandler combined = (EventHandler)Delegate.Combine(previous, handler);
            current = System.Threading.Interlocked.CompareExchange(ref this.refreshed, combined, previous);
        }
        while (current != previous);
    }

    /// <summary>
    /// Lock-free removal from refreshed, mirroring RemoveKeyPressed.
    /// </summary>
    public void RemoveRefreshed(EventHandler handler)
    {
        EventHandler current = this.refreshed;
        EventHandler previous;

        do
        {
            previous = current;
            EventHandler combined = (EventHandler)Delegate.Remove(previous, handler);
            current = System.Threading.Interlocked.CompareExchange(ref this.refreshed, combined, previous);
        }
        while (current != previous);
    }

    /// <summary>
    /// Plain field access; assigning a new source does not set rebuildRequired, so Render decides
    /// between rebuild and update only from the caption, slot count and roster count.
    /// </summary>
    public ScheduleControl Source
    {
        get
        {
            return source;
        }
        set
        {
            source = value;
        }
    }

    /// <summary>
    /// Returns the source's GetYear value; throws with a message from the string resources when no
    /// source is set.
    /// </summary>
    public int GetFirstTotal()
    {
        if (source == null)
        {
            throw new Exception(StringResources.GetString(563550482));
        }
        return source.GetYear();
    }

    /// <summary>
    /// Returns the source's GetMonth value under the same null check as GetFirstTotal.
    /// </summary>
    public int GetSecondTotal()
    {
        if (source == null)
        {
            throw new Exception(StringResources.GetString(563550889));
        }
        return source.GetMonth();
    }

    /// <summary>
    /// Returns the source's GetName value under the same null check as GetFirstTotal.
    /// </summary>
    public string GetSourceName()
    {
        if (source == null)
        {
            throw new Exception(StringResources.GetString(563550766));
        }
        return source.GetName();
    }

    /// <summary>
    /// Throws when no source is set. Otherwise it rewrites the caption, then rebuilds the whole
    /// document when rebuildRequired is set, the caption changed, or the slot or roster count
    /// differs from the last build. In every other case it updates the existing elements in place,
    /// and the element ids from the last build stay in range because both counts still match.
    /// </summary>
    public void Render()
    {
        if (source == null)
        {
            throw new Exception(StringResources.GetString(563551121));
        }
        // The title is read before SetCaption replaces it, so the comparison below detects a change
        // in any of its parts.
        string previousTitle = GetCaption();
        // Caption is title, name, lowercased schedule name and year joined by single spaces, e.g.
        // title "Results", name "North" and schedule "Day" give "Results North day" followed by
        // the year.
        StringBuilder text = new StringBuilder(256);
        text.Append(title);
        text.Append(' ');
        text.Append(source.GetName());
        text.Append(' ');
        text.Append(source.GetScheduleName().ToLower());
        text.Append(' ');
        text.Append(source.GetYear().ToString());
        SetCaption(text.ToString());
        // Counts read now are compared with those stored at the last build.
        int currentSlots = source.GetAllSlots().Length;
        int currentRosters = source.GetRosterCount();
        string html;
        HtmlDocument document;
        // For instance, if a roster was added since the last build, currentRosters exceeds
        // rosterCount and the page is rebuilt, because the stored element ids have no row for the
        // new roster.
        if (rebuildRequired || previousTitle != GetCaption() || currentSlots != slotCount || currentRosters != rosterCount)
        {
            html = string.Empty;

            if (source is AugmentedDaySchedule)
            {
                html = this.BuildAugmentedHtml();
            }
            else
            {
                html = this.BuildHtml();
            }
            // OpenNew discards the browser's current document and Write loads the generated markup
            // into the new one.
            document = browser.Document.OpenNew(false);
            document.Write(html);

            rebuildRequired = false;
            // BuildElementIds already stored these counts; storing them again keeps them equal to
            // the values this call compared.
            slotCount = currentSlots;
            rosterCount = currentRosters;
            return;
        }
        // No structural change: only the text of existing elements is refreshed, by the variant
        // matching the source type.
        if (source is AugmentedDaySchedule)
        {
            this.UpdateAugmentedHtml();
            return;
        }
        this.UpdateHtml();
    }

    /// <summary>
    /// Runs before this panel's first Render: rebuildRequired forces a full build and the counts
    /// are seeded from the source, which must already be set. The counter increment pairs with the
    /// decrement in OnCloseRequested.
    /// </summary>
    private void ResultsPanel_Load(object sender, EventArgs e)
    {
        rebuildRequired = true;
        slotCount = source.GetAllSlots().Length;
        rosterCount = source.GetRosterCount();
        SetActive(true);
        this.Render();
        counter.Increment();
    }

    /// <summary>
    /// Forwards key-down from both the panel and its browser to keyPressed subscribers, always with
    /// this panel as sender.
    /// </summary>
    private void ResultsPanel_KeyDown(object sender, KeyEventArgs e)
    {
        if (keyPressed != null)
        {
            keyPressed(this, e);
        }
    }

    /// <summary>
    /// Unlike key-down, subscribers receive the original sender, which may be the browser rather
    /// than the panel; focus then moves to the parent, if there is one.
    /// </summary>
    private void ResultsPanel_KeyUp(object sender, KeyEventArgs e)
    {
        if (keyReleased != null)
        {
            keyReleased(sender, e);
        }
        if (Parent != null)
        {
            Parent.Focus();
        }
    }

    /// <summary>
    /// Raises refreshed with this panel as sender whenever the browser gains focus.
    /// </summary>
    private void Browser_GotFocus(object sender, EventArgs e)
    {
        if (refreshed != null)
        {
            refreshed(this, e);
        }
    }

    /// <summary>
    /// Hooked to the panel's activated event in InitializeComponent; raises refreshed just as
    /// Browser_GotFocus does.
    /// </summary>
    private void OnChanged(object sender, EventArgs e)
    {
        if (refreshed != null)
        {
            refreshed(this, e);
        }
    }

    /// <summary>
    /// Opens the shared preview only when none is open, so a request from any panel while it is
    /// shown does nothing. The closed, key and activation handlers are attached before Show, and
    /// focus goes back to the parent at once.
    /// </summary>
    private void ShowPreview(object sender, EventArgs e)
    {
        if (previewForm == null)
        {
            previewForm = new PreviewForm(StringResources.GetString(563550986), Grafik.UiResources.TextResource02(), new Size(500, 300), PreviewForm.PreviewMode.Html);
            previewForm.FormClosed += new FormClosedEventHandler(Preview_FormClosed);
            previewForm.AddKeyUpHandler(new KeyEventHandler(Preview_KeyReleased));
            previewForm.AddKeyDownHandler(new KeyEventHandler(Preview_KeyPressed));
            previewForm.AddActivatedHandler(new EventHandler(Preview_Refreshed));
            previewForm.Show(this);
            Parent.Focus();
        }
    }

    /// <summary>
    /// The preview's activation, key-up and key-down handlers all return focus to the parent
    /// control, so the preview does not keep keyboard input.
    /// </summary>
    private void Preview_Refreshed(object sender, EventArgs e)
    {
        if (Parent != null)
        {
            Parent.Focus();
        }
    }

    /// <summary>
    /// Same focus hand-back as Preview_Refreshed, on key release in the preview.
    /// </summary>
    private void Preview_KeyReleased(object sender, KeyEventArgs e)
    {
        if (Parent != null)
        {
            Parent.Focus();
        }
    }

    /// <summary>
    /// Same focus hand-back as Preview_Refreshed, on key press in the preview.
    /// </summary>
    private void Preview_KeyPressed(object sender, KeyEventArgs e)
    {
        if (Parent != null)
        {
            Parent.Focus();
        }
    }

    /// <summary>
    /// Each close request decrements the counter; the shared preview is closed only while it is
    /// open and the count reaches zero. Closing raises FormClosed, which clears previewForm through
    /// Preview_FormClosed.
    /// </summary>
    private void OnCloseRequested(object sender, FormCloseRequestArgs e)
    {
        counter.Decrement();

        if (previewForm != null)
        {
            if (counter.GetCount() == 0)
            {
                previewForm.Close();
            }
        }
    }

    /// <summary>
    /// Clearing the static lets the next ShowPreview create a new window instead of touching the
    /// closed one.
    /// </summary>
    private void Preview_FormClosed(object sender, FormClosedEventArgs e)
    {
        previewForm = null;
    }

    /// <summary>
    /// Creates the browser docked to fill the content panel, with navigation allowed, script errors
    /// suppressed, browser shortcuts disabled and no tab stop, and starts it at a fixed URL from
    /// the string resources. Key handlers go on both the browser and the panel, so keys reach
    /// keyPressed and keyReleased whichever one has focus. Layout stays suspended while controls
    /// are added.
    /// </summary>
    private void InitializeComponent()
    {
        browser = new BrowserView();

        this.ContentPanel.SuspendLayout();
        this.SuspendLayout();

        this.StatusIndicator.BackColor = Color.Lime;

        this.ContentPanel.Controls.Add(this.browser);
        this.browser.AllowNavigation = true;
        this.browser.Dock = DockStyle.Fill;
        this.browser.Location = new Point(0, 0);
        this.browser.MinimumSize = new Size(20, 20);
        this.browser.Name = StringResources.GetString(563602670);
        this.browser.ScriptErrorsSuppressed = true;
        this.browser.Size = new Size(275, 213);
        this.browser.TabIndex = 0;
        this.browser.TabStop = false;
        this.browser.Url = new Uri(StringResources.GetString(563602653), UriKind.Absolute);
        this.browser.WebBrowserShortcutsEnabled = false;
        this.browser.AddKeyDownHandler(new KeyEventHandler(this.ResultsPanel_KeyDown));
        this.browser.AddKeyUpHandler(new KeyEventHandler(this.ResultsPanel_KeyUp));
        this.browser.GotFocus += new EventHandler(this.Browser_GotFocus);

        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.Name = StringResources.GetString(563602635);
        this.SetHeaderColor(SystemColors.ActiveCaption);
        this.AddCloseRequestHandler(new CustomPanelBase.PanelHandler(this.OnCloseRequested));
        this.Load += new System.EventHandler(this.ResultsPanel_Load);
        this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ResultsPanel_KeyDown);
        this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.ResultsPanel_KeyUp);
        this.AddActivatedHandler(new EventHandler(this.OnChanged));
        this.AddInfoRequestHandler(new EventHandler(this.ShowPreview));

        this.ContentPanel.ResumeLayout(true);
        this.ResumeLayout(true);
        this.PerformLayout();
    }

    /// <summary>
    /// Produces the full HTML for a plain schedule in one StringBuilder: a header, one row per slot
    /// definition, summary totals with two status indicators, a roster table and a roster-by-slot
    /// table. Markup fragments come from the string resources, and cells that UpdateHtml later
    /// patches carry ids from elementIds, which this method regenerates partway through.
    /// </summary>
    private string BuildHtml()
    {
        int rulesCount, appliedCount, difference;
        TimeSpan time, delta;
        TimeSpan totalTime = source.GetTotalTime();

        // Initial capacity uses rosterCount as stored before BuildElementIds refreshes it; it only
        // sizes the buffer and does not limit the output.
        System.Text.StringBuilder html = new System.Text.StringBuilder(rosterCount * 3000);
        html.Append(StringResources.GetString(563602616));
        html.Append(source.GetName());
        html.Append(' ');
        html.Append(source.GetScheduleName().ToLower());
        html.Append(' ');
        html.Append(source.GetYear());
        html.Append(StringResources.GetString(563602797));
        html.Append(source.GetCalendarData().GetTitle());
        html.Append(StringResources.GetString(563603175));
        html.Append(source.GetRosterCount());
        html.Append(StringResources.GetString(563602972));
        html.Append(source.GetMonth());
        html.Append(StringResources.GetString(563603356));
        html.Append(StringResources.GetString(563603342));
        html.Append(StringResources.GetString(563603223));
        html.Append(StringResources.GetString(563601576));
        // Every slot definition is listed; null entries are skipped.
        TimeSlot[] definitions = source.GetAllSlots();

        System.DateTime start;
        TimeSpan duration;
        string durationText;
        System.DateTime end;
        foreach (TimeSlot slot in definitions)
        {
            if (slot != null)
            {
                // The slot's Duration span becomes a time of day on DateTime's base date, and
                // Count is taken as minutes. Example: Duration 06:00 with Count 480 gives start
                // 06:00 and end 14:00; with Duration 22:00 the end shows 06:00, since only the
                // time part is printed.
                start = new System.DateTime(slot.Duration.Ticks);
                duration = new TimeSpan(0, slot.Count, 0);
                durationText = TimeFormatter.FormatDuration(duration);
                end = start.AddTicks(duration.Ticks);
                html.Append(StringResources.GetString(563602162));
                html.Append(slot.Code.ToString());
                // A '*' after the code marks a slot that the calendar data does not contain.
                if (!source.GetCalendarData().HasSlot((int)slot.Code))
                {
                    html.Append('*');
                }
                html.Append(StringResources.GetString(563602032));
                // ToShortTimeString follows the current culture, so the time format depends on the
                // user's settings.
                html.Append(start.ToShortTimeString());
                html.Append(StringResources.GetString(563602032));
                html.Append(end.ToShortTimeString());
                html.Append(StringResources.GetString(563602032));
                html.Append(durationText);
                html.Append(StringResources.GetString(563602399));
                html.Append(slot.Level);
                html.Append(StringResources.GetString(563602271));
            }
        }
        html.Append(StringResources.GetString(563602254));
        html.Append(StringResources.GetString(563602233));
        html.Append(StringResources.GetString(563604698));
        html.Append(TimeFormatter.FormatTotal(totalTime));
        html.Append(StringResources.GetString(563604945));
        html.Append(TimeFormatter.FormatTotal(source.GetRequiredTime()));
        html.Append(StringResources.GetString(563605157));
        html.Append(TimeFormatter.FormatTotal(source.GetPlannedTime()));
        html.Append(StringResources.GetString(563605502));
        html.Append(TimeFormatter.FormatTotal(source.GetWorkedTime()));
        html.Append(StringResources.GetString(563603646));
        html.Append(TimeFormatter.FormatTotal(source.GetMonthlyTotal()));
        html.Append(StringResources.GetString(563603847));
        html.Append(TimeFormatter.FormatTotal(source.GetAverageDailyTotal()));
        html.Append(StringResources.GetString(563604037));
        html.Append(TimeFormatter.FormatTotal(source.GetMonthlyTotalAlt()));
        html.Append(StringResources.GetString(563604373));
        html.Append(TimeFormatter.FormatTotal(source.GetAverageMonthlyTotal()));
        html.Append(StringResources.GetString(563606633));
        html.Append(StringResources.GetString(563606602));
        html.Append(StringResources.GetString(563607006));
        html.Append(TimeFormatter.FormatTotal(totalTime));
        html.Append(StringResources.GetString(563607089));
        time = source.GetTotalShiftTime();
        html.Append(TimeFormatter.FormatTotal(time));
        html.Append(StringResources.GetString(563607316));
        // TotalHours is zero only when both spans are equal to the tick, so any difference selects
        // the second indicator fragment.
        delta = totalTime - time;
        if (delta.TotalHours == 0)
        {
            html.Append(StringResources.GetString(563605693));
        }
        else
        {
            html.Append(StringResources.GetString(563605636));
        }
        html.Append(StringResources.GetString(563602271));
        html.Append(StringResources.GetString(563605611));
        rulesCount = source.GetRulesCount();
        html.Append(rulesCount);
        html.Append(StringResources.GetString(563605851));
        appliedCount = source.GetAppliedRulesCount();
        html.Append(appliedCount);
        html.Append(StringResources.GetString(563606167));
        // Three-way indicator: equal counts, more applied than rules (negative difference), or
        // fewer applied than rules. Example: 5 rules and 7 applied give -2 and the middle
        // fragment.
        difference = rulesCount - appliedCount;
        if (difference == 0)
        {
            html.Append(StringResources.GetString(563605693));
        }
        else if (difference < 0)
        {
            html.Append(StringResources.GetString(563606065));
        }
        else
        {
            html.Append(StringResources.GetString(563605636));
        }
        html.Append(StringResources.GetString(563606040));
        html.Append(StringResources.GetString(563606527));
        // Ids are regenerated before the tables are written, because this call also refreshes
        // slots, slotCount and rosterCount, which both loops below use.
        this.BuildElementIds();
        {
            // names is indexed by roster up to rosterCount, so the source has to return at least
            // that many names.
            string[] names = source.GetRosterNames();
            {
                int roster;
                // Each roster row writes seven id-tagged cells in columns 0 to 6: position number
                // with a trailing dot, name, shift code, planned time, shift time, assigned time
                // and proportional norm.
                for (roster = 0; roster < rosterCount; roster++)
                {
                    html.Append(StringResources.GetString(563609082));
                    html.Append(elementIds[roster, 0]);
                    html.Append(StringResources.GetString(563609047));
                    html.Append(roster + 1);
                    html.Append('.');
                    html.Append(StringResources.GetString(563608972));
                    html.Append(elementIds[roster, 1]);
                    html.Append(StringResources.GetString(563608952));
                    html.Append(names[roster]);
                    html.Append(StringResources.GetString(563608972));
                    html.Append(elementIds[roster, 2]);
                    html.Append(StringResources.GetString(563609047));
                    html.Append(source.GetShiftCode(roster));
                    html.Append(StringResources.GetString(563608972));
                    html.Append(elementIds[roster, 3]);
                    html.Append(StringResources.GetString(563609047));
                    time = source.GetPlannedTime(roster);
                    html.Append(TimeFormatter.FormatTotal(time));
                    html.Append(StringResources.GetString(563608972));
                    html.Append(elementIds[roster, 4]);
                    html.Append(StringResources.GetString(563609047));
                    time = source.GetShiftTime(roster);
                    html.Append(TimeFormatter.FormatTotal(time));
                    html.Append(StringResources.GetString(563608972));
                    html.Append(elementIds[roster, 5]);
                    html.Append(StringResources.GetString(563609047));
                    time = source.GetAssignedTime(roster);
                    html.Append(TimeFormatter.FormatTotal(time));
                    html.Append(StringResources.GetString(563608972));
                    html.Append(elementIds[roster, 6]);
                    html.Append(StringResources.GetString(563609047));
                    time = source.GetProportionalNorm(roster);
                    html.Append(TimeFormatter.FormatTotal(time));
                    html.Append(StringResources.GetString(563602271));
                }
                html.Append(StringResources.GetString(563608863));
                html.Append(StringResources.GetString(563608832));
                {
                    int column;
                    // Header cells list slot codes in the order of the slots array, which the body
                    // cells below follow.
                    for (column = 0; column < slotCount; column++)
                    {
                        html.Append(StringResources.GetString(563609537));
                        html.Append(slots[column].Code.ToString());
                        html.Append(StringResources.GetString(563609481));
                    }
                    html.Append(StringResources.GetString(563609469));

                    int row, cell;
                    Score score;
                    for (row = 0; row < rosterCount; row++)
                    {
                        html.Append(StringResources.GetString(563609082));
                        html.Append(elementIds[row, 7]);
                        html.Append(StringResources.GetString(563608952));
                        html.Append(names[row]);
                        html.Append(StringResources.GetString(563609481));
                        // Cell id column is 8 plus the slot index; the text is the score's count,
                        // a slash and its formatted time.
                        for (cell = 0; cell < slotCount; cell++)
                        {
                            html.Append(StringResources.GetString(563609441));
                            html.Append(elementIds[row, 8 + cell]);
                            html.Append(StringResources.GetString(563609047));
                            score = source.GetScore(row, (int)slots[cell].Code);
                            html.Append(score.GetCount().ToString());
                            html.Append('/');
                            html.Append(TimeFormatter.FormatTotal(score.GetTime()));
                            html.Append(StringResources.GetString(563609481));
                        }
                        html.Append(StringResources.GetString(563609469));
                    }
                    html.Append(StringResources.GetString(563609426));
                    return html.ToString();
                }
            }
        }
    }

    /// <summary>
    /// Same page layout as BuildHtml for an AugmentedDaySchedule. The slot rows use different cell
    /// fragments, and the totals block keeps only total and required time. Shift time and applied
    /// rule count come from the augmented getters, and the count, time and slot cells show duty and
    /// paid figures side by side.
    /// </summary>
    private string BuildAugmentedHtml()
    {
        int rulesCount, appliedCount, difference;
        TimeSpan time, delta;
        TimeSpan totalTime = source.GetTotalTime();

        System.Text.StringBuilder html = new System.Text.StringBuilder(rosterCount * 3000);
        html.Append(StringResources.GetString(563602616));
        html.Append(source.GetName());
        html.Append(' ');
        html.Append(source.GetScheduleName().ToLower());
        html.Append(' ');
        html.Append(source.GetYear());
        html.Append(StringResources.GetString(563602797));
        html.Append(source.GetCalendarData().GetTitle());
        html.Append(StringResources.GetString(563603175));
        html.Append(source.GetRosterCount());
        html.Append(StringResources.GetString(563602972));
        html.Append(source.GetMonth());
        html.Append(StringResources.GetString(563603356));
        html.Append(StringResources.GetString(563603342));
        html.Append(StringResources.GetString(563603223));
        html.Append(StringResources.GetString(563609407));
        TimeSlot[] definitions = source.GetAllSlots();

        System.DateTime start;
        TimeSpan duration;
        string durationText;
        System.DateTime end;
        foreach (TimeSlot slot in definitions)
        {
            if (slot != null)
            {
                start = new System.DateTime(slot.Duration.Ticks);
                duration = new TimeSpan(0, slot.Count, 0);
                durationText = TimeFormatter.FormatDuration(duration);
                end = start.AddTicks(duration.Ticks);
                html.Append(StringResources.GetString(563602162));
                html.Append(slot.Code.ToString());
                if (!source.GetCalendarData().HasSlot((int)slot.Code))
                {
                    html.Append('*');
                }
                html.Append(StringResources.GetString(563607939));
                html.Append(start.ToShortTimeString());
                html.Append(StringResources.GetString(563609481));
                html.Append(StringResources.GetString(563608302));
                html.Append(end.ToShortTimeString());
                html.Append(StringResources.GetString(563609481));
                html.Append(StringResources.GetString(563608302));
                html.Append(durationText);
                html.Append(StringResources.GetString(563609481));
                html.Append(StringResources.GetString(563608160));
                html.Append(slot.Level);
                html.Append(StringResources.GetString(563602271));
            }
        }
        html.Append(StringResources.GetString(563602254));
        html.Append(StringResources.GetString(563602233));
        html.Append(StringResources.GetString(563604698));
        html.Append(TimeFormatter.FormatTotal(totalTime));
        html.Append(StringResources.GetString(563604945));
        html.Append(TimeFormatter.FormatTotal(source.GetRequiredTime()));
        html.Append(StringResources.GetString(563606633));
        html.Append(StringResources.GetString(563606602));
        html.Append(StringResources.GetString(563608067));
        html.Append(TimeFormatter.FormatTotal(totalTime));
        html.Append(StringResources.GetString(563607089));
        // The cast relies on Render choosing this method only for an AugmentedDaySchedule; called
        // with a plain schedule it would throw InvalidCastException.
        time = ((AugmentedDaySchedule)source).GetAugmentedShiftTime();
        html.Append(TimeFormatter.FormatTotal(time));
        html.Append(StringResources.GetString(563607316));
        delta = totalTime - time;
        if (delta.TotalHours == 0)
        {
            html.Append(StringResources.GetString(563605693));
        }
        else
        {
            html.Append(StringResources.GetString(563605636));
        }
        html.Append(StringResources.GetString(563602271));
        html.Append(StringResources.GetString(563594361));
        rulesCount = source.GetRulesCount();
        html.Append(rulesCount);
        html.Append(StringResources.GetString(563605851));
        // Applied count comes from GetAugmentedRulesCount, while the rule total is the shared
        // GetRulesCount.
        appliedCount = ((AugmentedDaySchedule)source).GetAugmentedRulesCount();
        html.Append(appliedCount);
        html.Append(StringResources.GetString(563606167));
        difference = rulesCount - appliedCount;
        if (difference == 0)
        {
            html.Append(StringResources.GetString(563605693));
        }
        else if (difference < 0)
        {
            html.Append(StringResources.GetString(563606065));
        }
        else
        {
            html.Append(StringResources.GetString(563605636));
        }
        html.Append(StringResources.GetString(563606040));
        html.Append(StringResources.GetString(563594606));
        this.BuildElementIds();
        {
            string[] names = source.GetRosterNames();
            {
                int roster;
                for (roster = 0; roster < rosterCount; roster++)
                {
                    html.Append(StringResources.GetString(563609082));
                    html.Append(elementIds[roster, 0]);
                    html.Append(StringResources.GetString(563609047));
                    html.Append(roster + 1);
                    html.Append('.');
                    html.Append(StringResources.GetString(563608972));
                    html.Append(elementIds[roster, 1]);
                    html.Append(StringResources.GetString(563608952));
                    html.Append(names[roster]);
                    html.Append(StringResources.GetString(563608972));
                    html.Append(elementIds[roster, 2]);
                    html.Append(StringResources.GetString(563609047));
                    // Column 2 holds the duty count and the paid count separated by a slash
                    // instead of the shift code.
                    html.Append(((AugmentedDaySchedule)source).GetDutyCount(roster).ToString());
                    html.Append('/');
                    html.Append(((AugmentedDaySchedule)source).GetPaidCount(roster).ToString());
                    html.Append(StringResources.GetString(563608972));
                    html.Append(elementIds[roster, 3]);
                    html.Append(StringResources.GetString(563609047));
                    time = ((AugmentedDaySchedule)source).GetDutyTime(roster);
                    html.Append(TimeFormatter.FormatTotal(time));
                    html.Append(StringResources.GetString(563608972));
                    html.Append(elementIds[roster, 4]);
                    html.Append(StringResources.GetString(563609047));
                    time = ((AugmentedDaySchedule)source).GetPaidTime(roster);
                    html.Append(TimeFormatter.FormatTotal(time));
                    html.Append(StringResources.GetString(563608972));
                    html.Append(elementIds[roster, 5]);
                    html.Append(StringResources.GetString(563609047));
                    html.Append(TimeFormatter.FormatTotal(source.GetAssignedTime(roster)));
                    html.Append(StringResources.GetString(563608972));
                    html.Append(elementIds[roster, 6]);
                    html.Append(StringResources.GetString(563609047));
                    html.Append(TimeFormatter.FormatTotal(source.GetProportionalNorm(roster)));
                    html.Append(StringResources.GetString(563602271));
                }
                html.Append(StringResources.GetString(563608863));
                html.Append(StringResources.GetString(563595119));
                {
                    int column;
                    for (column = 0; column < slotCount; column++)
                    {
                        html.Append(StringResources.GetString(563609537));
                        html.Append(slots[column].Code.ToString());
                        html.Append(StringResources.GetString(563609481));
                    }
                    html.Append(StringResources.GetString(563609469));

                    int row, cell;
                    ShiftTotals totals;
                    for (row = 0; row < rosterCount; row++)
                    {
                        html.Append(StringResources.GetString(563609082));
                        html.Append(elementIds[row, 7]);
                        html.Append(StringResources.GetString(563608952));
                        html.Append(names[row]);
                        html.Append(StringResources.GetString(563609481));
                        for (cell = 0; cell < slotCount; cell++)
                        {
                            html.Append(StringResources.GetString(563609441));
                            html.Append(elementIds[row, 8 + cell]);
                            html.Append(StringResources.GetString(563609047));
                            // Each slot cell reads duty count/duty time, a dash, then paid
                            // count/paid time, e.g. 3 duty and 2 paid entries give "3/…-2/…" with
                            // the formatted times in place of the dots.
                            totals = ((AugmentedDaySchedule)source).GetShiftTotals(row, (int)slots[cell].Code);
                            html.Append(totals.GetDutyCount().ToString());
                            html.Append('/');
                            html.Append(TimeFormatter.FormatTotal(totals.GetDutyTime()));
                            html.Append('-');
                            html.Append(totals.GetPaidCount().ToString());
                            html.Append('/');
                            html.Append(TimeFormatter.FormatTotal(totals.GetPaidTime()));
                            html.Append(StringResources.GetString(563609481));
                        }
                        html.Append(StringResources.GetString(563609469));
                    }
                    html.Append(StringResources.GetString(563609426));
                    return html.ToString();
                }
            }
        }
    }

    /// <summary>
    /// Refreshes an already written plain-schedule page without rebuilding it: each value is looked
    /// up by id and written only if that element exists, so missing elements are skipped. Fixed
    /// summary ids come from the string resources; roster and slot cells use elementIds and slots
    /// from the last BuildHtml, whose bounds Render keeps valid by rebuilding whenever the counts
    /// change.
    /// </summary>
    private void UpdateHtml()
    {
        int rulesCount = 0;
        int appliedCount = 0;
        int difference;
        // time, rulesCount and appliedCount start at zero and are read from the source only inside
        // their element checks, so when such an element is absent the later indicator compares
        // against zero. Example: with no shift-time element, delta equals totalTime.
        TimeSpan time = default(TimeSpan);
        TimeSpan delta;
        TimeSpan totalTime = source.GetTotalTime();
        System.Text.StringBuilder text = new System.Text.StringBuilder(256);

        HtmlElement element = browser.Document.GetElementById(StringResources.GetString(563593224));
        if (element != null)
        {
            text.Append(source.GetName());
            text.Append(' ');
            text.Append(source.GetScheduleName().ToLower());
            text.Append(' ');
            text.Append(source.GetYear());
            element.InnerText = text.ToString();
            // Empties the builder so the slot cells below can reuse it.
            text.Remove(0, text.Length);
        }

        element = browser.Document.GetElementById(StringResources.GetString(563593703));
        if (element != null)
        {
            element.InnerText = source.GetCalendarData().GetTitle();
        }

        element = browser.Document.GetElementById(StringResources.GetString(563593684));
        if (element != null)
        {
            element.InnerText = source.GetRosterCount().ToString();
        }

        element = browser.Document.GetElementById(StringResources.GetString(563593668));
        if (element != null)
        {
            element.InnerText = source.GetMonth().ToString();
        }

        element = browser.Document.GetElementById(StringResources.GetString(563593650));
        if (element != null)
        {
            element.InnerText = TimeFormatter.FormatTotal(totalTime);
        }

        element = browser.Document.GetElementById(StringResources.GetString(563593645));
        if (element != null)
        {
            element.InnerText = TimeFormatter.FormatTotal(source.GetRequiredTime());
        }

        element = browser.Document.GetElementById(StringResources.GetString(563593608));
        if (element != null)
        {
            element.InnerText = TimeFormatter.FormatTotal(source.GetPlannedTime());
        }

        element = browser.Document.GetElementById(StringResources.GetString(563593557));
        if (element != null)
        {
            element.InnerText = TimeFormatter.FormatTotal(source.GetWorkedTime());
        }

        element = browser.Document.GetElementById(StringResources.GetString(563593507));
        if (element != null)
        {
            element.InnerText = TimeFormatter.FormatTotal(source.GetMonthlyTotal());
        }

        element = browser.Document.GetElementById(StringResources.GetString(563593473));
        if (element != null)
        {
            element.InnerText = TimeFormatter.FormatTotal(source.GetAverageDailyTotal());
        }

        element = browser.Document.GetElementById(StringResources.GetString(563593936));
        if (element != null)
        {
            element.InnerText = TimeFormatter.FormatTotal(source.GetMonthlyTotalAlt());
        }

        element = browser.Document.GetElementById(StringResources.GetString(563593906));
        if (element != null)
        {
            element.InnerText = TimeFormatter.FormatTotal(source.GetAverageMonthlyTotal());
        }

        element = browser.Document.GetElementById(StringResources.GetString(563593862));
        if (element != null)
        {
            element.InnerText = TimeFormatter.FormatTotal(totalTime);
        }

        element = browser.Document.GetElementById(StringResources.GetString(563593840));
        if (element != null)
        {
            time = source.GetTotalShiftTime();
            element.InnerText = TimeFormatter.FormatTotal(time);
        }

        // Indicators are set through InnerHtml, so their resource fragments are parsed as markup;
        // plain values go through InnerText.
        element = browser.Document.GetElementById(StringResources.GetString(563593801));
        if (element != null)
        {
            delta = totalTime - time;
            if (delta.TotalHours == 0)
            {
                element.InnerHtml = StringResources.GetString(563593774);
            }
            else
            {
                element.InnerHtml = StringResources.GetString(563594227);
            }
        }

        element = browser.Document.GetElementById(StringResources.GetString(563594200));
        if (element != null)
        {
            rulesCount = source.GetRulesCount();
            element.InnerText = rulesCount.ToString();
        }

        element = browser.Document.GetElementById(StringResources.GetString(563594162));
        if (element != null)
        {
            appliedCount = source.GetAppliedRulesCount();
            element.InnerText = appliedCount.ToString();
        }

        // Same three-way choice as in BuildHtml, using its own set of fragments.
        element = browser.Document.GetElementById(StringResources.GetString(563594132));
        if (element != null)
        {
            difference = rulesCount - appliedCount;
            if (difference == 0)
            {
                element.InnerHtml = StringResources.GetString(563593774);
            }
            else if (difference < 0)
            {
                element.InnerHtml = StringResources.GetString(563594122);
            }
            else
            {
                element.InnerHtml = StringResources.GetString(563594227);
            }
        }
        string[] names = source.GetRosterNames();
        int roster;
        // Rewrites the seven summary cells of each roster, columns 0 to 6 of elementIds, in the
        // order BuildHtml wrote them.
        for (roster = 0; roster < rosterCount; roster++)
        {
            element = browser.Document.GetElementById(elementIds[roster, 0]);
            if (element != null)
            {
                element.InnerText = (roster + 1).ToString() + StringResources.GetString(563556520);
            }

            element = browser.Document.GetElementById(elementIds[roster, 1]);
            if (element != null)
            {
                element.InnerText = names[roster];
            }

            element = browser.Document.GetElementById(elementIds[roster, 2]);
            if (element != null)
            {
                element.InnerText = source.GetShiftCode(roster).ToString();
            }

            element = browser.Document.GetElementById(elementIds[roster, 3]);
            if (element != null)
            {
                element.InnerText = TimeFormatter.FormatTotal(source.GetPlannedTime(roster));
            }

            element = browser.Document.GetElementById(elementIds[roster, 4]);
            if (element != null)
            {
                element.InnerText = TimeFormatter.FormatTotal(source.GetShiftTime(roster));
            }

            element = browser.Document.GetElementById(elementIds[roster, 5]);
            if (element != null)
            {
                element.InnerText = TimeFormatter.FormatTotal(source.GetAssignedTime(roster));
            }

            element = browser.Document.GetElementById(elementIds[roster, 6]);
            if (element != null)
            {
                element.InnerText = TimeFormatter.FormatTotal(source.GetProportionalNorm(roster));
            }
        }

        int row, cell;
        Score score;
        // Slot codes come from the slots array kept from the last build, so each score is looked
        // up for the slot its column header shows.
        for (row = 0; row < rosterCount; row++)
        {
            element = browser.Document.GetElementById(elementIds[row, 7]);
            if (element != null)
            {
                element.InnerText = names[row];
            }
            for (cell = 0; cell < slotCount; cell++)
            {
                element = browser.Document.GetElementById(elementIds[row, 8 + cell]);
                if (element != null)
                {
                    score = source.GetScore(row, (int)slots[cell].Code);
                    // Clear empties the builder for each cell so values do not accumulate.
                    text.Clear();
                    text.Append(score.GetCount().ToString());
                    text.Append('/');
                    text.Append(TimeFormatter.FormatTotal(score.GetTime()));
                    element.InnerText = text.ToString();
                }
            }
        }
    }

    /// <summary>
    /// Augmented counterpart of UpdateHtml: it patches only the elements BuildAugmentedHtml writes,
    /// reads duty and paid figures through the AugmentedDaySchedule cast, and likewise skips any id
    /// not found in the page.
    /// </summary>
    private void UpdateAugmentedHtml()
    {
        int rulesCount = 0;
        int appliedCount = 0;
        int difference;
        TimeSpan time = default(TimeSpan);
        TimeSpan delta;
        TimeSpan totalTime = source.GetTotalTime();
        System.Text.StringBuilder text = new System.Text.StringBuilder(256);

        HtmlElement element = browser.Document.GetElementById(StringResources.GetString(563593224));
        if (element != null)
        {
            text.Append(source.GetName());
            text.Append(' ');
            text.Append(source.GetScheduleName().ToLower());
            text.Append(' ');
            text.Append(source.GetYear());
            element.InnerText = text.ToString();
            text.Remove(0, text.Length);
        }

        element = browser.Document.GetElementById(StringResources.GetString(563593703));
        if (element != null)
        {
            element.InnerText = source.GetCalendarData().GetTitle();
        }

        element = browser.Document.GetElementById(StringResources.GetString(563593684));
        if (element != null)
        {
            element.InnerText = source.GetRosterCount().ToString();
        }

        element = browser.Document.GetElementById(StringResources.GetString(563593668));
        if (element != null)
        {
            element.InnerText = source.GetMonth().ToString();
        }

        element = browser.Document.GetElementById(StringResources.GetString(563593650));
        if (element != null)
        {
            element.InnerText = TimeFormatter.FormatTotal(totalTime);
        }

        element = browser.Document.GetElementById(StringResources.GetString(563593645));
        if (element != null)
        {
            element.InnerText = TimeFormatter.FormatTotal(source.GetRequiredTime());
        }

        element = browser.Document.GetElementById(StringResources.GetString(563593862));
        if (element != null)
        {
            element.InnerText = TimeFormatter.FormatTotal(totalTime);
        }

        element = browser.Document.GetElementById(StringResources.GetString(563593840));
        if (element != null)
        {
            // Shift time here and the applied rule count below come from the augmented getters;
            // each stays zero when its element is missing.
            time = ((AugmentedDaySchedule)source).GetAugmentedShiftTime();
            element.InnerText = TimeFormatter.FormatTotal(time);
        }

        element = browser.Document.GetElementById(StringResources.GetString(563593801));
        if (element != null)
        {
            delta = totalTime - time;
            if (delta.TotalHours == 0)
            {
                element.InnerHtml = StringResources.GetString(563593774);
            }
            else
            {
                element.InnerHtml = StringResources.GetString(563594227);
            }
        }

        element = browser.Document.GetElementById(StringResources.GetString(563594200));
        if (element != null)
        {
            rulesCount = source.GetRulesCount();
            element.InnerText = rulesCount.ToString();
        }

        element = browser.Document.GetElementById(StringResources.GetString(563594162));
        if (element != null)
        {
            appliedCount = ((AugmentedDaySchedule)source).GetAugmentedRulesCount();
            element.InnerText = appliedCount.ToString();
        }

        element = browser.Document.GetElementById(StringResources.GetString(563594132));
        if (element != null)
        {
            difference = rulesCount - appliedCount;
            if (difference == 0)
            {
                element.InnerHtml = StringResources.GetString(563593774);
            }
            else if (difference < 0)
            {
                element.InnerHtml = StringResources.GetString(563594122);
            }
            else
            {
                element.InnerHtml = StringResources.GetString(563594227);
            }
        }
        string[] names = source.GetRosterNames();
        int roster;
        for (roster = 0; roster < rosterCount; roster++)
        {
            element = browser.Document.GetElementById(elementIds[roster, 0]);
            if (element != null)
            {
                element.InnerText = (roster + 1).ToString() + StringResources.GetString(563556520);
            }

            element = browser.Document.GetElementById(elementIds[roster, 1]);
            if (element != null)
            {
                element.InnerText = names[roster];
            }

            element = browser.Document.GetElementById(elementIds[roster, 2]);
            if (element != null)
            {
                // Duty count and paid count joined by a separator from the string resources.
                element.InnerText = ((AugmentedDaySchedule)source).GetDutyCount(roster).ToString() + StringResources.GetString(563558335) + ((AugmentedDaySchedule)source).GetPaidCount(roster).ToString();
            }

            element = browser.Document.GetElementById(elementIds[roster, 3]);
            if (element != null)
            {
                element.InnerText = TimeFormatter.FormatTotal(((AugmentedDaySchedule)source).GetDutyTime(roster));
            }

            element = browser.Document.GetElementById(elementIds[roster, 4]);
            if (element != null)
            {
                element.InnerText = TimeFormatter.FormatTotal(((AugmentedDaySchedule)source).GetPaidTime(roster));
            }

            element = browser.Document.GetElementById(elementIds[roster, 5]);
            if (element != null)
            {
                element.InnerText = TimeFormatter.FormatTotal(source.GetAssignedTime(roster));
            }

            element = browser.Document.GetElementById(elementIds[roster, 6]);
            if (element != null)
            {
                element.InnerText = TimeFormatter.FormatTotal(source.GetProportionalNorm(roster));
            }
        }

        int row, cell;
        ShiftTotals totals;
        for (row = 0; row < rosterCount; row++)
        {
            element = browser.Document.GetElementById(elementIds[row, 7]);
            if (element != null)
            {
                element.InnerText = names[row];
            }
            for (cell = 0; cell < slotCount; cell++)
            {
                element = browser.Document.GetElementById(elementIds[row, 8 + cell]);
                if (element != null)
                {
                    // Same duty count/duty time-paid count/paid time text as the cell
                    // BuildAugmentedHtml writes.
                    totals = ((AugmentedDaySchedule)source).GetShiftTotals(row, (int)slots[cell].Code);
                    text.Clear();
                    text.Append(totals.GetDutyCount().ToString());
                    text.Append('/');
                    text.Append(TimeFormatter.FormatTotal(totals.GetDutyTime()));
                    text.Append('-');
                    text.Append(totals.GetPaidCount().ToString());
                    text.Append('/');
                    text.Append(TimeFormatter.FormatTotal(totals.GetPaidTime()));
                    element.InnerText = text.ToString();
                }
            }
        }
    }

    /// <summary>
    /// Captures the current slots and counts from the source and generates one id per cell as row,
    /// underscore, column. Example: 2 rosters and 3 slots give 11 columns and ids from "0_0" to
    /// "1_10", with "1_8" the first slot cell of the second roster. The update methods rely on the
    /// result staying in place until the next build.
    /// </summary>
    private void BuildElementIds()
    {
        slots = source.GetAllSlots();
        slotCount = slots.Length;
        rosterCount = source.GetRosterCount();
        // Eight fixed columns (0 to 6 roster summary, 7 slot-table name) precede one column per
        // slot.
        int columnCount = 8 + slotCount;
        elementIds = new string[rosterCount, columnCount];
        for (int row = 0; row < rosterCount; row++)
        {
            for (int column = 0; column < columnCount; column++)
            {
                string id = row.ToString() + "_" + column.ToString();
                elementIds[row, column] = id;
            }
        }
    }
}
