/*
 * Shows a report in an embedded browser, built from the schedule documents of a set of forms, a
 * title and a date range. StartRefreshWorker runs a low-priority background thread that builds the
 * report data and hands the result to the UI thread through the captured WinForms synchronization
 * context. When reloadRequired is set, a source, title or date has changed or the panel has just
 * loaded, and the whole HTML page is rebuilt and written. Otherwise UpdateHtml tries to patch the
 * existing page in place by element id, using the row id tables made during the last full build.
 * It falls back to a full rewrite when the shape of the data no longer matches. One information
 * dialog is shared by all panels, and a shared counter closes it when the last panel closes.
 */
using System;
using System.Windows.Forms;

internal sealed partial class ReportPanel : CustomPanelBase
{
	/// <summary>
	/// Subscribers to key presses in the browser, the busy indicator or the panel. They are changed
	/// only through the Add/Remove methods below.
	/// </summary>
	private KeyEventHandler keyDownHandler;
	private KeyEventHandler keyUpHandler;
	/// <summary>
	/// Raised when the browser gets focus or the panel is activated or clicked, with this panel as
	/// the sender.
	/// </summary>
	private EventHandler refreshedHandler;
	/// <summary>
	/// Static, so at most one information dialog exists across all ReportPanel instances.
	/// OnInfoFormClosed sets it back to null.
	/// </summary>
	private static PreviewForm infoForm;
	/// <summary>
	/// Each instance holds its own wrapper, but the count inside RefreshCounter is static and so
	/// shared by every panel.
	/// </summary>
	private RefreshCounter refreshCounter;
	private BrowserView browser;
	private string title;
	/// <summary>
	/// Schedule documents the report is computed from, one per form passed to SetSources, or null.
	/// </summary>
	private ScheduleControl[] sources;
	/// <summary>
	/// True when the next worker run must rebuild the whole page rather than patch values. The
	/// setters, SetSources and Load set it, and only ShowHtml clears it.
	/// </summary>
	private bool reloadRequired;
	/// <summary>
	/// One row per first-group name and three element ids per row (name, count, time). BuildHtml
	/// writes these ids into the page and UpdateHtml looks them up again, so both must come from
	/// the same table.
	/// </summary>
	private string[,] firstGroupIds;
	/// <summary>
	/// Same layout as firstGroupIds, for the second group's name, checked/issued counts and
	/// checked/issued times.
	/// </summary>
	private string[,] secondGroupIds;
	/// <summary>
	/// The report data last shown. BuildHtml replaces it, and UpdateHtml compares the new data
	/// against it before patching.
	/// </summary>
	private ReportData data;
	private DateTime startDate;
	private DateTime endDate;
	/// <summary>
	/// Shown while a worker run is pending, and hidden again by ShowHtml or ApplyData on the UI
	/// thread.
	/// </summary>
	private BusyIndicator busyIndicator;
	private System.Threading.Thread workerThread;
	/// <summary>
	/// A new source is created for each worker run, so cancelling it affects only the run it was
	/// handed to.
	/// </summary>
	private System.Threading.CancellationTokenSource cancellationSource;
	private System.Threading.CancellationToken cancellationToken;
	/// <summary>
	/// Serializes RefreshWorker runs, so a new worker waits until an older, cancelled one has left
	/// before it reads the shared fields.
	/// </summary>
	private readonly object refreshLock = new object();

	/// <summary>
	/// Leaves startDate and endDate at default(DateTime). ClearDocument must come after
	/// InitializeComponent, because the browser is created there.
	/// </summary>
	public ReportPanel()
	{
		InitializeComponent();
		SetCaption("");
		refreshCounter = new RefreshCounter();
		ClearDocument();
	}

	/// <summary>
	/// Same setup as the parameterless constructor, with the caption and date range supplied. The
	/// report itself is only produced once Load starts the first worker.
	/// </summary>
	public ReportPanel(string caption, DateTime start, DateTime end)
	{
		InitializeComponent();
		SetCaption(caption);
		startDate = start;
		endDate = end;
		refreshCounter = new RefreshCounter();
		ClearDocument();
	}

	/// <summary>
	/// Adds a handler without a lock. It reads the current delegate, builds the combined one, and
	/// installs it with CompareExchange only if the field still holds what was read. Otherwise it
	/// retries with the newer value, so concurrent adds do not lose each other's handlers.
	/// </summary>
	public void AddKeyDownHandler(KeyEventHandler value)
	{
		KeyEventHandler keyEventHandler = keyDownHandler;
		KeyEventHandler keyEventHandler3;
		do
		{
			keyEventHandler3 = keyEventHandler;
			KeyEventHandler value2 = (KeyEventHandler)Delegate.Combine(keyEventHandler3, value);
			keyEventHandler = System.Threading.Interlocked.CompareExchange(ref keyDownHandler, value2, keyEventHandler3);
		}
		while ((object)keyEventHandler != keyEventHandler3);
	}

	/// <summary>
	/// Lock-free removal, using the same compare-and-retry loop as AddKeyDownHandler. Removing a
	/// handler that was never added leaves the list unchanged.
	/// </summary>
	public void RemoveKeyDownHandler(KeyEventHandler value)
	{
		KeyEventHandler keyEventHandler = keyDownHandler;
		KeyEventHandler keyEventHandler3;
		do
		{
			keyEventHandler3 = keyEventHandler;
			KeyEventHandler value2 = (KeyEventHandler)Delegate.Remove(keyEventHandler3, value);
			keyEventHandler = System.Threading.Interlocked.CompareExchange(ref keyDownHandler, value2, keyEventHandler3);
		}
		while ((object)keyEventHandler != keyEventHandler3);
	}

	/// <summary>
	/// Same compare-and-retry pattern as AddKeyDownHandler, applied to keyUpHandler.
	/// </summary>
	public void AddKeyUpHandler(KeyEventHandler value)
	{
		KeyEventHandler keyEventHandler = keyUpHandler;
		KeyEventHandler keyEventHandler3;
		do
		{
			keyEventHandler3 = keyEventHandler;
			KeyEventHandler value2 = (KeyEventHandler)Delegate.Combine(keyEventHandler3, value);
			keyEventHandler = System.Threading.Interlocked.CompareExchange(ref keyUpHandler, value2, keyEventHandler3);
		}
		while ((object)keyEventHandler != keyEventHandler3);
	}

	/// <summary>
	/// Same compare-and-retry pattern as RemoveKeyDownHandler, applied to keyUpHandler.
	/// </summary>
	public void RemoveKeyUpHandler(KeyEventHandler value)
	{
		KeyEventHandler keyEventHandler = keyUpHandler;
		KeyEventHandler keyEventHandler3;
		do
		{
			keyEventHandler3 = keyEventHandler;
			KeyEventHandler value2 = (KeyEventHandler)Delegate.Remove(keyEventHandler3, value);
			keyEventHandler = System.Threading.Interlocked.CompareExchange(ref keyUpHandler, value2, keyEventHandler3);
		}
		while ((object)keyEventHandler != keyEventHandler3);
	}

	/// <summary>
	/// Same compare-and-retry pattern, applied to refreshedHandler.
	/// </summary>
	public void AddRefreshedHandler(EventHandler value)
	{
		EventHandler eventHandler = refreshedHandler;
		EventHandler eventHandler3;
		do
		{
			eventHandler3 = eventHandler;
			EventHandler value2 = (EventHandler)Delegate.Combine(eventHandler3, value);
			eventHandler = System.Threading.Interlocked.CompareExchange(ref refreshedHandler, value2, eventHandler3);
		}
		while ((object)eventHandler != eventHandler3);
	}

	/// <summary>
	/// Same compare-and-retry pattern, removing from refreshedHandler.
	/// </summary>
	public void RemoveRefreshedHandler(EventHandler value)
	{
		EventHandler eventHandler = refreshedHandler;
		EventHandler eventHandler3;
		do
		{
			eventHandler3 = eventHandler;
			EventHandler value2 = (EventHandler)Delegate.Remove(eventHandler3, value);
			eventHandler = System.Threading.Interlocked.CompareExchange(ref refreshedHandler, value2, eventHandler3);
		}
		while ((object)eventHandler != eventHandler3);
	}

	/// <summary>
	/// Replaces the source documents and forces a full rebuild on the next refresh. Passing null
	/// clears the sources.
	/// </summary>
	public void SetSources(Form[] forms)
	{
		if (forms == null)
		{
			sources = null;
		}
		else
		{
			sources = new ScheduleControl[forms.Length];
			for (int i = 0; i < forms.Length; i++)
			{
				// Each entry must be a MainForm4, or the cast throws InvalidCastException and
				// sources is left partly filled.
				sources[i] = ((MainForm4)forms[i]).GetDocument();
			}
		}
		reloadRequired = true;
	}

	public string GetTitle()
	{
		return title;
	}

	/// <summary>
	/// Marks a reload only when the value actually changes, so setting the same title again keeps
	/// the cheaper patch path.
	/// </summary>
	public void SetTitle(string value)
	{
		if (!(value == title))
		{
			title = value;
			reloadRequired = true;
		}
	}

	public DateTime GetStartDate()
	{
		return startDate;
	}

	/// <summary>
	/// As with SetTitle, only a real change marks the page for a full rebuild.
	/// </summary>
	public void SetStartDate(DateTime value)
	{
		if (!(value == startDate))
		{
			startDate = value;
			reloadRequired = true;
		}
	}

	public DateTime GetEndDate()
	{
		return endDate;
	}

	/// <summary>
	/// Only a real change marks a reload. Comparing endDate with startDate also decides whether the
	/// heading shows a single month or a range.
	/// </summary>
	public void SetEndDate(DateTime value)
	{
		if (!(value == endDate))
		{
			endDate = value;
			reloadRequired = true;
		}
	}

	/// <summary>
	/// Must be called on the UI thread. It captures SynchronizationContext.Current there, and the
	/// worker later posts its results to that context.
	/// </summary>
	public void StartRefreshWorker()
	{
		// The previous worker is only signalled to stop, not awaited here; workers run one at a
		// time through refreshLock. It checks its token before each post back, so its late result
		// is dropped rather than overwriting the new one.
		if (workerThread != null && workerThread.IsAlive && cancellationSource != null)
		{
			cancellationSource.Cancel();
		}
		// A panel that is being disposed gets no new worker, and the busy indicator stays as it
		// is.
		if (Disposing)
		{
			return;
		}
		try
		{
			cancellationSource = new System.Threading.CancellationTokenSource();
			cancellationToken = cancellationSource.Token;
			System.Windows.Forms.WindowsFormsSynchronizationContext syncContext = System.Threading.SynchronizationContext.Current as System.Windows.Forms.WindowsFormsSynchronizationContext;
			// Packs the UI context and this run's token together, because a thread start accepts a
			// single state object.
			SyncState state = new SyncState(syncContext, cancellationToken);
			workerThread = new System.Threading.Thread(RefreshWorker);
			workerThread.IsBackground = true;
			// A background thread does not keep the process alive on exit, and the lowest priority
			// keeps report building from competing with the UI.
			workerThread.Priority = System.Threading.ThreadPriority.Lowest;
			workerThread.IsBackground = true;
			workerThread.Start(state);
		}
		catch
		{
			// If creating or starting the thread fails, the method returns before the busy
			// indicator is shown.
			return;
		}
		busyIndicator.Visible = true;
	}

	/// <summary>
	/// Forces a full page build for the first refresh and registers this panel in the shared count
	/// that OnCloseRequested later checks.
	/// </summary>
	private void ReportPanel_Load(object sender, EventArgs e)
	{
		reloadRequired = true;
		SetActive(true);
		StartRefreshWorker();
		refreshCounter.Register();
	}

	/// <summary>
	/// Forwards with this panel as the sender, whichever control raised the key event.
	/// </summary>
	private void OnBrowserKeyDown(object sender, KeyEventArgs e)
	{
		if (keyDownHandler != null)
		{
			keyDownHandler(this, e);
		}
	}

	/// <summary>
	/// Keeps the original sender when forwarding, then hands focus back to the parent so the
	/// browser does not keep the keyboard.
	/// </summary>
	private void OnBrowserKeyUp(object sender, KeyEventArgs e)
	{
		if (keyUpHandler != null)
		{
			keyUpHandler(sender, e);
		}
		if (Parent != null)
		{
			Parent.Focus();
		}
	}

	/// <summary>
	/// Focus entering the browser is reported to subscribers as a refresh notification from this
	/// panel.
	/// </summary>
	private void OnBrowserGotFocus(object sender, EventArgs e)
	{
		if (refreshedHandler != null)
		{
			refreshedHandler(this, e);
		}
	}

	private void OnPanelActivated(object sender, EventArgs e)
	{
		if (refreshedHandler != null)
		{
			refreshedHandler(this, e);
		}
	}

	/// <summary>
	/// Opens the shared dialog only if none is open. A request while one is open, from this panel
	/// or another, does nothing. The dialog is shown modeless with this panel as owner, and focus
	/// goes back to the parent.
	/// </summary>
	private void OnInfoRequested(object sender, EventArgs e)
	{
		if (infoForm == null)
		{
			infoForm = new PreviewForm(StringResources.Get(563596351), Grafik.UiResources.TextResource03(), new System.Drawing.Size(500, 300), PreviewForm.PreviewMode.DialogClose);
			infoForm.FormClosed += OnInfoFormClosed;
			infoForm.AddKeyDownHandler(OnInfoFormKeyDown);
			infoForm.AddKeyUpHandler(OnInfoFormKeyUp);
			infoForm.AddActivatedHandler(OnInfoFormActivated);
			infoForm.Show(this);
			Parent.Focus();
		}
	}

	/// <summary>
	/// Activation of the dialog and key presses in it all return focus to the parent of this panel.
	/// </summary>
	private void OnInfoFormActivated(object sender, EventArgs e)
	{
		if (Parent != null)
		{
			Parent.Focus();
		}
	}

	private void OnInfoFormKeyUp(object sender, KeyEventArgs e)
	{
		if (Parent != null)
		{
			Parent.Focus();
		}
	}

	private void OnInfoFormKeyDown(object sender, KeyEventArgs e)
	{
		if (Parent != null)
		{
			Parent.Focus();
		}
	}

	/// <summary>
	/// Clears the static reference so the next info request creates a new dialog.
	/// </summary>
	private void OnInfoFormClosed(object sender, FormClosedEventArgs e)
	{
		infoForm = null;
	}

	/// <summary>
	/// Waits on the UI thread, polling every 500 ms and processing pending UI messages so the
	/// worker's posts can complete, until the worker has exited after cancellation.
	/// </summary>
	private void OnCloseRequested(object sender, FormCloseRequestArgs e)
	{
		if (workerThread != null && workerThread.IsAlive && cancellationSource != null)
		{
			cancellationSource.Cancel();
		}
		while (workerThread != null && workerThread.IsAlive)
		{
			Application.DoEvents();
			System.Threading.Thread.Sleep(500);
		}
		// Only once the worker has stopped is this panel removed from the shared count. The shared
		// dialog is closed when no other panel remains registered.
		refreshCounter.Unregister();
		if (infoForm != null && refreshCounter.GetCount() == 0)
		{
			infoForm.Close();
		}
	}

	/// <summary>
	/// Creates the browser and busy indicator inside ContentPanel and configures them. It wires the
	/// key, focus and mouse events to this panel's forwarding handlers and registers the Load,
	/// close, activation and info handlers. The browser has navigation and shortcuts disabled and
	/// starts at a fixed absolute address, and the busy indicator is brought to the front over it.
	/// </summary>
	private void InitializeComponent()
	{
		browser = new BrowserView();
		busyIndicator = new BusyIndicator();
		ContentPanel.SuspendLayout();
		SuspendLayout();
		StatusIndicator.BackColor = System.Drawing.Color.Lime;
		ContentPanel.Controls.Add(browser);
		ContentPanel.Controls.Add(busyIndicator);
		browser.AllowNavigation = false;
		browser.Dock = DockStyle.Fill;
		browser.Location = new System.Drawing.Point(0, 0);
		browser.MinimumSize = new System.Drawing.Size(20, 20);
		browser.Name = StringResources.Get(563602670);
		browser.ScriptErrorsSuppressed = true;
		browser.Size = new System.Drawing.Size(275, 213);
		browser.TabIndex = 0;
		browser.TabStop = false;
		browser.Url = new Uri(StringResources.Get(563602653), UriKind.Absolute);
		browser.WebBrowserShortcutsEnabled = false;
		browser.AddKeyDownHandler(OnBrowserKeyDown);
		browser.AddKeyUpHandler(OnBrowserKeyUp);
		browser.GotFocus += OnBrowserGotFocus;
		busyIndicator.Anchor = (System.Windows.Forms.AnchorStyles.Right | System.Windows.Forms.AnchorStyles.Top);
		busyIndicator.BackColor = System.Drawing.Color.FromArgb(245, 245, 220);
		busyIndicator.SetActiveColor(System.Drawing.Color.White);
		busyIndicator.SetInactiveColor(System.Drawing.Color.Gray);
		busyIndicator.SetInterval(100);
		busyIndicator.Location = new System.Drawing.Point(1, 1);
		busyIndicator.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left);
		busyIndicator.Name = StringResources.Get(563550352);
		busyIndicator.Size = new System.Drawing.Size(22, 22);
		busyIndicator.TabIndex = 4;
		busyIndicator.Visible = false;
		busyIndicator.KeyDown += OnBrowserKeyDown;
		busyIndicator.KeyUp += OnBrowserKeyUp;
		busyIndicator.MouseDown += OnPanelActivated;
		AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
		Name = StringResources.Get(563602635);
		SetHeaderColor(System.Drawing.SystemColors.ActiveCaption);
		busyIndicator.BringToFront();
		AddCloseRequestHandler(OnCloseRequested);
		Load += ReportPanel_Load;
		KeyDown += OnBrowserKeyDown;
		KeyUp += OnBrowserKeyUp;
		AddActivatedHandler(OnPanelActivated);
		AddInfoRequestHandler(OnInfoRequested);
		ContentPanel.ResumeLayout(true);
		ResumeLayout(true);
		PerformLayout();
	}

	/// <summary>
	/// Builds the complete report page as one string. With a null source it first computes fresh
	/// data from sources, title and dates, and returns an error page if that data is invalid. A
	/// non-null source is used as given. In both cases the data is stored in the data field, and
	/// both id tables are regenerated, so a later UpdateHtml can find each value by id.
	/// </summary>
	private string BuildHtml(ReportData source)
	{
		if (source == null)
		{
			// The new data is stored in data even when invalid. UpdateHtml checks data.IsValid()
			// and will then choose a full rebuild.
			data = new ReportData(sources, title, startDate, endDate);
			if (!data.IsValid())
			{
				return BuildErrorHtml(data.GetErrorMessage());
			}
		}
		else
		{
			data = source;
		}
		// The initial capacity only reduces reallocation while the page grows. It does not limit
		// the page size.
		System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder(10240);
		stringBuilder.Append(StringResources.Get(563596304));
		// The heading differs for a single period and a range. When endDate is later than
		// startDate the range wording is used and the end month and year are appended further
		// down.
		if (endDate > startDate)
		{
			stringBuilder.Append(title + StringResources.Get(563559633));
		}
		else
		{
			stringBuilder.Append(title + StringResources.Get(563570096));
		}
		// DateTime.Month runs 1 to 12, so subtracting 1 gives an index from 0 to 11 into the month
		// name table.
		stringBuilder.Append(MonthNames.Names[startDate.Month - 1].ToLower() + StringResources.Get(563569888));
		stringBuilder.Append(startDate.Year);
		if (endDate > startDate)
		{
			stringBuilder.Append(StringResources.Get(563557176));
			stringBuilder.Append(MonthNames.Names[endDate.Month - 1].ToLower());
			stringBuilder.Append(' ');
			stringBuilder.Append(endDate.Year.ToString());
		}
		stringBuilder.Append(StringResources.Get(563596999));
		// Total time is written as a plain number of hours. For example, 90 minutes appears as
		// 1.5.
		stringBuilder.Append(data.GetTotalTime().TotalHours);
		stringBuilder.Append(StringResources.Get(563596864));
		stringBuilder.Append(TimeFormatter.Format(data.GetTotalAmount()));
		stringBuilder.Append(StringResources.Get(563597253));
		// Each per-group total becomes a list of hours joined by a separator through FormatHours.
		TimeSpan[] group = data.GetGroupTotals();
		stringBuilder.Append(FormatHours(group));
		stringBuilder.Append(StringResources.Get(563597123));
		TimeSpan[] hour = data.GetGroupAmounts();
		stringBuilder.Append(FormatHours(hour));
		stringBuilder.Append(StringResources.Get(563595481));
		stringBuilder.Append(TimeFormatter.Format(data.GetCityZoneAmount()));
		stringBuilder.Append(StringResources.Get(563595344));
		stringBuilder.Append(TimeFormatter.Format(data.GetCityHotelAmount()));
		stringBuilder.Append(StringResources.Get(563595746));
		stringBuilder.Append(TimeFormatter.Format(data.GetIdsZoneAmount()));
		stringBuilder.Append(StringResources.Get(563595562));
		stringBuilder.Append(TimeFormatter.Format(data.GetIdsHotelAmount()));
		stringBuilder.Append(StringResources.Get(563595948));
		stringBuilder.Append(StringResources.Get(563595928));
		// The ids are created before the rows are written, so row i of the page carries
		// firstGroupIds[i, 0..2], the same ids UpdateHtml later looks up.
		CreateFirstGroupIds();
		if (data.GetFirstGroupNames() != null)
		{
			string[] array = data.GetFirstGroupNames();
			for (int i = 0; i < array.Length; i++)
			{
				// Each row writes three cells: the name, the count and the formatted time. Each
				// cell carries the id from column 0, 1 or 2 of its row.
				stringBuilder.Append(StringResources.Get(563609082));
				stringBuilder.Append(firstGroupIds[i, 0]);
				stringBuilder.Append(StringResources.Get(563608952));
				stringBuilder.Append(array[i]);
				stringBuilder.Append(StringResources.Get(563608972));
				stringBuilder.Append(firstGroupIds[i, 1]);
				stringBuilder.Append(StringResources.Get(563609047));
				stringBuilder.Append(data.GetFirstGroupCount(array[i]));
				stringBuilder.Append(StringResources.Get(563608972));
				stringBuilder.Append(firstGroupIds[i, 2]);
				stringBuilder.Append(StringResources.Get(563609047));
				stringBuilder.Append(TimeFormatter.Format(data.GetFirstGroupTime(array[i])));
				stringBuilder.Append(StringResources.Get(563602271));
			}
		}
		stringBuilder.Append(StringResources.Get(563608863));
		stringBuilder.Append(StringResources.Get(563598509));
		// Same id scheme as the first group, kept in its own table under a different suffix so ids
		// from the two tables never clash.
		CreateSecondGroupIds();
		if (data.GetSecondGroupNames() != null)
		{
			string[] array2 = data.GetSecondGroupNames();
			string empty = string.Empty;
			for (int j = 0; j < array2.Length; j++)
			{
				stringBuilder.Append(StringResources.Get(563609082));
				stringBuilder.Append(secondGroupIds[j, 0]);
				stringBuilder.Append(StringResources.Get(563608952));
				stringBuilder.Append(array2[j]);
				stringBuilder.Append(StringResources.Get(563608972));
				stringBuilder.Append(secondGroupIds[j, 1]);
				stringBuilder.Append(StringResources.Get(563609047));
				// The count cell shows checked and issued counts side by side, separated by a
				// resource string. The time cell shows the two times separated by a slash.
				short num = data.GetCheckedCount(array2[j]);
				empty = num.ToString() + StringResources.Get(563558335) + data.GetIssuedCount(array2[j]).ToString();
				stringBuilder.Append(empty);
				stringBuilder.Append(StringResources.Get(563608972));
				stringBuilder.Append(secondGroupIds[j, 2]);
				stringBuilder.Append(StringResources.Get(563609047));
				TimeSpan time = data.GetCheckedTime(array2[j]);
				TimeSpan time2 = data.GetIssuedTime(array2[j]);
				stringBuilder.Append(TimeFormatter.Format(time));
				stringBuilder.Append('/');
				stringBuilder.Append(TimeFormatter.Format(time2));
				stringBuilder.Append(StringResources.Get(563602271));
			}
		}
		// One numeric format string is used for all eighteen tariff amounts, 0 through 17. The
		// matching times go through TimeFormatter.
		string amountFormat = StringResources.Get(563597316);
		stringBuilder.Append(StringResources.Get(563608863));
		stringBuilder.Append(StringResources.Get(563599012));
		stringBuilder.Append(StringResources.Get(563597489));
		stringBuilder.Append(data.GetTariffAmount0().ToString(amountFormat));
		stringBuilder.Append(StringResources.Get(563597321));
		stringBuilder.Append(TimeFormatter.Format(data.GetTariffTime0()));
		stringBuilder.Append(StringResources.Get(563597694));
		stringBuilder.Append(data.GetTariffAmount1().ToString(amountFormat));
		stringBuilder.Append(StringResources.Get(563598062));
		stringBuilder.Append(TimeFormatter.Format(data.GetTariffTime1()));
		stringBuilder.Append(StringResources.Get(563602271));
		stringBuilder.Append(StringResources.Get(563597917));
		stringBuilder.Append(data.GetTariffAmount2().ToString(amountFormat));
		stringBuilder.Append(StringResources.Get(563598248));
		stringBuilder.Append(TimeFormatter.Format(data.GetTariffTime2()));
		stringBuilder.Append(StringResources.Get(563598106));
		stringBuilder.Append(data.GetTariffAmount3().ToString(amountFormat));
		stringBuilder.Append(StringResources.Get(563600503));
		stringBuilder.Append(TimeFormatter.Format(data.GetTariffTime3()));
		stringBuilder.Append(StringResources.Get(563602271));
		stringBuilder.Append(StringResources.Get(563600867));
		stringBuilder.Append(data.GetTariffAmount4().ToString(amountFormat));
		stringBuilder.Append(StringResources.Get(563600690));
		stringBuilder.Append(TimeFormatter.Format(data.GetTariffTime4()));
		stringBuilder.Append(StringResources.Get(563602271));
		stringBuilder.Append(StringResources.Get(563601062));
		stringBuilder.Append(data.GetTariffAmount5().ToString(amountFormat));
		stringBuilder.Append(StringResources.Get(563600904));
		stringBuilder.Append(TimeFormatter.Format(data.GetTariffTime5()));
		stringBuilder.Append(StringResources.Get(563601276));
		stringBuilder.Append(data.GetTariffAmount6().ToString(amountFormat));
		stringBuilder.Append(StringResources.Get(563599595));
		stringBuilder.Append(TimeFormatter.Format(data.GetTariffTime6()));
		stringBuilder.Append(StringResources.Get(563602271));
		stringBuilder.Append(StringResources.Get(563599449));
		stringBuilder.Append(data.GetTariffAmount7().ToString(amountFormat));
		stringBuilder.Append(StringResources.Get(563599786));
		stringBuilder.Append(TimeFormatter.Format(data.GetTariffTime7()));
		stringBuilder.Append(StringResources.Get(563599645));
		stringBuilder.Append(data.GetTariffAmount8().ToString(amountFormat));
		stringBuilder.Append(StringResources.Get(563600011));
		stringBuilder.Append(TimeFormatter.Format(data.GetTariffTime8()));
		stringBuilder.Append(StringResources.Get(563602271));
		stringBuilder.Append(StringResources.Get(563600376));
		stringBuilder.Append(data.GetTariffAmount9().ToString(amountFormat));
		stringBuilder.Append(StringResources.Get(563600183));
		stringBuilder.Append(TimeFormatter.Format(data.GetTariffTime9()));
		stringBuilder.Append(StringResources.Get(563586232));
		stringBuilder.Append(data.GetTariffAmount10().ToString(amountFormat));
		stringBuilder.Append(StringResources.Get(563586068));
		stringBuilder.Append(TimeFormatter.Format(data.GetTariffTime10()));
		stringBuilder.Append(StringResources.Get(563602271));
		stringBuilder.Append(StringResources.Get(563586447));
		stringBuilder.Append(data.GetTariffAmount11().ToString(amountFormat));
		stringBuilder.Append(StringResources.Get(563586765));
		stringBuilder.Append(TimeFormatter.Format(data.GetTariffTime11()));
		stringBuilder.Append(StringResources.Get(563602271));
		stringBuilder.Append(StringResources.Get(563586598));
		stringBuilder.Append(data.GetTariffAmount12().ToString(amountFormat));
		stringBuilder.Append(StringResources.Get(563586917));
		stringBuilder.Append(TimeFormatter.Format(data.GetTariffTime12()));
		stringBuilder.Append(StringResources.Get(563602271));
		stringBuilder.Append(StringResources.Get(563585246));
		stringBuilder.Append(data.GetTariffAmount13().ToString(amountFormat));
		stringBuilder.Append(StringResources.Get(563585474));
		stringBuilder.Append(TimeFormatter.Format(data.GetTariffTime13()));
		stringBuilder.Append(StringResources.Get(563602271));
		stringBuilder.Append(StringResources.Get(563585342));
		stringBuilder.Append(data.GetTariffAmount14().ToString(amountFormat));
		stringBuilder.Append(StringResources.Get(563585648));
		stringBuilder.Append(TimeFormatter.Format(data.GetTariffTime14()));
		stringBuilder.Append(StringResources.Get(563602271));
		stringBuilder.Append(StringResources.Get(563586026));
		stringBuilder.Append(data.GetTariffAmount15().ToString(amountFormat));
		stringBuilder.Append(StringResources.Get(563585824));
		stringBuilder.Append(TimeFormatter.Format(data.GetTariffTime15()));
		stringBuilder.Append(StringResources.Get(563602271));
		stringBuilder.Append(StringResources.Get(563588254));
		stringBuilder.Append(data.GetTariffAmount16().ToString(amountFormat));
		stringBuilder.Append(StringResources.Get(563588494));
		stringBuilder.Append(TimeFormatter.Format(data.GetTariffTime16()));
		stringBuilder.Append(StringResources.Get(563602271));
		stringBuilder.Append(StringResources.Get(563588858));
		stringBuilder.Append(data.GetTariffAmount17().ToString(amountFormat));
		stringBuilder.Append(StringResources.Get(563588656));
		stringBuilder.Append(TimeFormatter.Format(data.GetTariffTime17()));
		stringBuilder.Append(StringResources.Get(563602271));
		// Closes the page. The fixed sequence of tariff cells above must match the ids that
		// UpdateHtml patches one by one.
		stringBuilder.Append(StringResources.Get(563609426));
		return stringBuilder.ToString();
	}

	/// <summary>
	/// Runs on the UI thread via ApplyData. If the current data is valid and the new source has the
	/// same entry count and group row counts, it patches the existing page by element id and adopts
	/// source as data. Otherwise it rebuilds the whole page from source and writes it into a new
	/// document.
	/// </summary>
	private void UpdateHtml(ReportData source)
	{
		// One builder is reused for the heading and for the second-group time cells, and it is
		// emptied between uses.
		System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder(256);
		// Patching requires the page layout to still fit. For example, a source with five
		// first-group names while firstGroupIds has four rows fails SameRowCounts, and control
		// falls through to the full rebuild.
		if (data.IsValid() && data.GetEntries().Length == source.GetEntries().Length && SameRowCounts(source))
		{
			data = source;
			string amountFormat = StringResources.Get(563597316);
			// Every lookup checks for null, so an element missing from the page is skipped and the
			// remaining values are still updated.
			System.Windows.Forms.HtmlElement htmlElement = browser.Document.GetElementById(StringResources.Get(563550409));
			if (htmlElement != null)
			{
				if (endDate > startDate)
				{
					stringBuilder.Append(title + StringResources.Get(563559633));
				}
				else
				{
					stringBuilder.Append(title + StringResources.Get(563570096));
				}
				stringBuilder.Append(MonthNames.Names[startDate.Month - 1].ToLower() + StringResources.Get(563569888));
				stringBuilder.Append(startDate.Year);
				if (endDate > startDate)
				{
					stringBuilder.Append(StringResources.Get(563557176));
					stringBuilder.Append(MonthNames.Names[endDate.Month - 1].ToLower());
					stringBuilder.Append(' ');
					stringBuilder.Append(endDate.Year.ToString());
				}
				htmlElement.InnerText = stringBuilder.ToString();
				// Empties the builder so later use starts from an empty string.
				stringBuilder.Remove(0, stringBuilder.Length);
			}
			htmlElement = browser.Document.GetElementById(StringResources.Get(563593668));
			if (htmlElement != null)
			{
				htmlElement.InnerText = data.GetTotalTime().TotalHours.ToString();
			}
			htmlElement = browser.Document.GetElementById(StringResources.Get(563589034));
			if (htmlElement != null)
			{
				htmlElement.InnerText = TimeFormatter.Format(data.GetTotalAmount());
			}
			htmlElement = browser.Document.GetElementById(StringResources.Get(563588997));
			if (htmlElement != null)
			{
				htmlElement.InnerText = FormatHours(data.GetGroupTotals());
			}
			htmlElement = browser.Document.GetElementById(StringResources.Get(563588991));
			if (htmlElement != null)
			{
				htmlElement.InnerText = FormatHours(data.GetGroupAmounts());
			}
			htmlElement = browser.Document.GetElementById(StringResources.Get(563588973));
			if (htmlElement != null)
			{
				htmlElement.InnerText = TimeFormatter.Format(data.GetCityZoneAmount());
			}
			htmlElement = browser.Document.GetElementById(StringResources.Get(563588935));
			if (htmlElement != null)
			{
				htmlElement.InnerText = TimeFormatter.Format(data.GetCityHotelAmount());
			}
			htmlElement = browser.Document.GetElementById(StringResources.Get(563588898));
			if (htmlElement != null)
			{
				htmlElement.InnerText = TimeFormatter.Format(data.GetIdsZoneAmount());
			}
			htmlElement = browser.Document.GetElementById(StringResources.Get(563588870));
			if (htmlElement != null)
			{
				htmlElement.InnerText = TimeFormatter.Format(data.GetIdsHotelAmount());
			}
			// Rows are addressed through the ids kept from the last full build. The row counts
			// were confirmed equal in the condition above.
			if (data.GetFirstGroupNames() != null)
			{
				string[] array = data.GetFirstGroupNames();
				int num = array.Length;
				for (int i = 0; i < num; i++)
				{
					htmlElement = browser.Document.GetElementById(firstGroupIds[i, 0]);
					if (htmlElement != null)
					{
						htmlElement.InnerText = array[i];
					}
					htmlElement = browser.Document.GetElementById(firstGroupIds[i, 1]);
					if (htmlElement != null)
					{
						htmlElement.InnerText = data.GetFirstGroupCount(array[i]).ToString();
					}
					htmlElement = browser.Document.GetElementById(firstGroupIds[i, 2]);
					if (htmlElement != null)
					{
						htmlElement.InnerText = TimeFormatter.Format(data.GetFirstGroupTime(array[i]));
					}
				}
			}
			if (data.GetSecondGroupNames() != null)
			{
				string[] array2 = data.GetSecondGroupNames();
				int num2 = array2.Length;
				string text = string.Empty;
				for (int j = 0; j < num2; j++)
				{
					htmlElement = browser.Document.GetElementById(secondGroupIds[j, 0]);
					if (htmlElement != null)
					{
						htmlElement.InnerText = array2[j];
					}
					htmlElement = browser.Document.GetElementById(secondGroupIds[j, 1]);
					if (htmlElement != null)
					{
						// Counts are written in the same checked-separator-issued form that
						// BuildHtml uses, so a patched cell looks like a freshly built one.
						short num3 = data.GetCheckedCount(array2[j]);
						text = num3.ToString() + StringResources.Get(563558335) + data.GetIssuedCount(array2[j]).ToString();
						htmlElement.InnerText = text;
					}
					htmlElement = browser.Document.GetElementById(secondGroupIds[j, 2]);
					if (htmlElement != null)
					{
						TimeSpan time = data.GetCheckedTime(array2[j]);
						TimeSpan time2 = data.GetIssuedTime(array2[j]);
						// Cleared on every row, so one row's times never carry into the next.
						stringBuilder.Clear();
						stringBuilder.Append(TimeFormatter.Format(time));
						stringBuilder.Append('/');
						stringBuilder.Append(TimeFormatter.Format(time2));
						htmlElement.InnerText = stringBuilder.ToString();
					}
				}
			}
			// The tariff cells are looked up by fixed ids, one for each amount and each time from
			// 0 through 17, in the order BuildHtml writes them.
			htmlElement = browser.Document.GetElementById(StringResources.Get(563587327));
			if (htmlElement != null)
			{
				htmlElement.InnerText = data.GetTariffAmount0().ToString(amountFormat);
			}
			htmlElement = browser.Document.GetElementById(StringResources.Get(563587296));
			if (htmlElement != null)
			{
				htmlElement.InnerText = TimeFormatter.Format(data.GetTariffTime0());
			}
			htmlElement = browser.Document.GetElementById(StringResources.Get(563587280));
			if (htmlElement != null)
			{
				htmlElement.InnerText = data.GetTariffAmount1().ToString(amountFormat);
			}
			htmlElement = browser.Document.GetElementById(StringResources.Get(563587275));
			if (htmlElement != null)
			{
				htmlElement.InnerText = TimeFormatter.Format(data.GetTariffTime1());
			}
			htmlElement = browser.Document.GetElementById(StringResources.Get(563587237));
			if (htmlElement != null)
			{
				htmlElement.InnerText = data.GetTariffAmount2().ToString(amountFormat);
			}
			htmlElement = browser.Document.GetElementById(StringResources.Get(563587219));
			if (htmlElement != null)
			{
				htmlElement.InnerText = TimeFormatter.Format(data.GetTariffTime2());
			}
			htmlElement = browser.Document.GetElementById(StringResources.Get(563587200));
			if (htmlElement != null)
			{
				htmlElement.InnerText = data.GetTariffAmount3().ToString(amountFormat);
			}
			htmlElement = browser.Document.GetElementById(StringResources.Get(563587192));
			if (htmlElement != null)
			{
				htmlElement.InnerText = TimeFormatter.Format(data.GetTariffTime3());
			}
			htmlElement = browser.Document.GetElementById(StringResources.Get(563587167));
			if (htmlElement != null)
			{
				htmlElement.InnerText = data.GetTariffAmount4().ToString(amountFormat);
			}
			htmlElement = browser.Document.GetElementById(StringResources.Get(563587151));
			if (htmlElement != null)
			{
				htmlElement.InnerText = TimeFormatter.Format(data.GetTariffTime4());
			}
			htmlElement = browser.Document.GetElementById(StringResources.Get(563587134));
			if (htmlElement != null)
			{
				htmlElement.InnerText = data.GetTariffAmount5().ToString(amountFormat);
			}
			htmlElement = browser.Document.GetElementById(StringResources.Get(563587118));
			if (htmlElement != null)
			{
				htmlElement.InnerText = TimeFormatter.Format(data.GetTariffTime5());
			}
			htmlElement = browser.Document.GetElementById(StringResources.Get(563587101));
			if (htmlElement != null)
			{
				htmlElement.InnerText = data.GetTariffAmount6().ToString(amountFormat);
			}
			htmlElement = browser.Document.GetElementById(StringResources.Get(563587575));
			if (htmlElement != null)
			{
				htmlElement.InnerText = TimeFormatter.Format(data.GetTariffTime6());
			}
			htmlElement = browser.Document.GetElementById(StringResources.Get(563587552));
			if (htmlElement != null)
			{
				htmlElement.InnerText = data.GetTariffAmount7().ToString(amountFormat);
			}
			htmlElement = browser.Document.GetElementById(StringResources.Get(563587551));
			if (htmlElement != null)
			{
				htmlElement.InnerText = TimeFormatter.Format(data.GetTariffTime7());
			}
			htmlElement = browser.Document.GetElementById(StringResources.Get(563587533));
			if (htmlElement != null)
			{
				htmlElement.InnerText = data.GetTariffAmount8().ToString(amountFormat);
			}
			htmlElement = browser.Document.GetElementById(StringResources.Get(563587494));
			if (htmlElement != null)
			{
				htmlElement.InnerText = TimeFormatter.Format(data.GetTariffTime8());
			}
			htmlElement = browser.Document.GetElementById(StringResources.Get(563587486));
			if (htmlElement != null)
			{
				htmlElement.InnerText = data.GetTariffAmount9().ToString(amountFormat);
			}
			htmlElement = browser.Document.GetElementById(StringResources.Get(563587467));
			if (htmlElement != null)
			{
				htmlElement.InnerText = TimeFormatter.Format(data.GetTariffTime9());
			}
			htmlElement = browser.Document.GetElementById(StringResources.Get(563587431));
			if (htmlElement != null)
			{
				htmlElement.InnerText = data.GetTariffAmount10().ToString(amountFormat);
			}
			htmlElement = browser.Document.GetElementById(StringResources.Get(563587422));
			if (htmlElement != null)
			{
				htmlElement.InnerText = TimeFormatter.Format(data.GetTariffTime10());
			}
			htmlElement = browser.Document.GetElementById(StringResources.Get(563587380));
			if (htmlElement != null)
			{
				htmlElement.InnerText = data.GetTariffAmount11().ToString(amountFormat);
			}
			htmlElement = browser.Document.GetElementById(StringResources.Get(563587369));
			if (htmlElement != null)
			{
				htmlElement.InnerText = TimeFormatter.Format(data.GetTariffTime11());
			}
			htmlElement = browser.Document.GetElementById(StringResources.Get(563587341));
			if (htmlElement != null)
			{
				htmlElement.InnerText = data.GetTariffAmount12().ToString(amountFormat);
			}
			htmlElement = browser.Document.GetElementById(StringResources.Get(563587810));
			if (htmlElement != null)
			{
				htmlElement.InnerText = TimeFormatter.Format(data.GetTariffTime12());
			}
			htmlElement = browser.Document.GetElementById(StringResources.Get(563587782));
			if (htmlElement != null)
			{
				htmlElement.InnerText = data.GetTariffAmount13().ToString(amountFormat);
			}
			htmlElement = browser.Document.GetElementById(StringResources.Get(563587774));
			if (htmlElement != null)
			{
				htmlElement.InnerText = TimeFormatter.Format(data.GetTariffTime13());
			}
			htmlElement = browser.Document.GetElementById(StringResources.Get(563587733));
			if (htmlElement != null)
			{
				htmlElement.InnerText = data.GetTariffAmount14().ToString(amountFormat);
			}
			htmlElement = browser.Document.GetElementById(StringResources.Get(563587723));
			if (htmlElement != null)
			{
				htmlElement.InnerText = TimeFormatter.Format(data.GetTariffTime14());
			}
			htmlElement = browser.Document.GetElementById(StringResources.Get(563587680));
			if (htmlElement != null)
			{
				htmlElement.InnerText = data.GetTariffAmount15().ToString(amountFormat);
			}
			htmlElement = browser.Document.GetElementById(StringResources.Get(563587674));
			if (htmlElement != null)
			{
				htmlElement.InnerText = TimeFormatter.Format(data.GetTariffTime15());
			}
			htmlElement = browser.Document.GetElementById(StringResources.Get(563587635));
			if (htmlElement != null)
			{
				htmlElement.InnerText = data.GetTariffAmount16().ToString(amountFormat);
			}
			htmlElement = browser.Document.GetElementById(StringResources.Get(563587627));
			if (htmlElement != null)
			{
				htmlElement.InnerText = TimeFormatter.Format(data.GetTariffTime16());
			}
			htmlElement = browser.Document.GetElementById(StringResources.Get(563587586));
			if (htmlElement != null)
			{
				htmlElement.InnerText = data.GetTariffAmount17().ToString(amountFormat);
			}
			htmlElement = browser.Document.GetElementById(StringResources.Get(563588092));
			if (htmlElement != null)
			{
				htmlElement.InnerText = TimeFormatter.Format(data.GetTariffTime17());
			}
			return;
		}
		// Full rebuild path. BuildHtml with a non-null source does not validate it, and it
		// regenerates both id tables for the new row counts.
		string html = BuildHtml(source);
		System.Windows.Forms.HtmlDocument htmlDocument = browser.Document.OpenNew(replaceInHistory: false);
		htmlDocument.Write(html);
	}

	/// <summary>
	/// Returns true when the new first and second group name lists each fit the current id tables.
	/// A null list always matches, and a non-null list needs an existing table with the same number
	/// of rows.
	/// </summary>
	private bool SameRowCounts(ReportData source)
	{
		string[] first = source.GetFirstGroupNames();
		string[] second = source.GetSecondGroupNames();
		return (first == null || (firstGroupIds != null && first.Length == firstGroupIds.GetLength(0)))
			&& (second == null || (secondGroupIds != null && second.Length == secondGroupIds.GetLength(0)));
	}

	/// <summary>
	/// Builds three ids per first-group row from the row index, the column index and a fixed
	/// suffix. Row 2, column 1 becomes "21" followed by the suffix. Row 12, column 0 becomes "120"
	/// followed by the suffix, so the ids stay distinct.
	/// </summary>
	private void CreateFirstGroupIds()
	{
		int num = data.GetFirstGroupNames().Length;
		firstGroupIds = new string[num, 3];
		for (int i = 0; i < num; i++)
		{
			for (int j = 0; j < 3; j++)
			{
				string str = i.ToString() + j + StringResources.Get(563588053);
				firstGroupIds[i, j] = str;
			}
		}
	}

	/// <summary>
	/// Same scheme as CreateFirstGroupIds, with its own suffix so second-group ids differ from
	/// first-group ids.
	/// </summary>
	private void CreateSecondGroupIds()
	{
		int num = data.GetSecondGroupNames().Length;
		secondGroupIds = new string[num, 3];
		for (int i = 0; i < num; i++)
		{
			for (int j = 0; j < 3; j++)
			{
				string str = i.ToString() + j + StringResources.Get(563588061);
				secondGroupIds[i, j] = str;
			}
		}
	}

	/// <summary>
	/// Thread entry point. Under refreshLock it either builds the whole page, when reloadRequired
	/// is set, or computes fresh data for in-place patching. It delivers the result with a
	/// synchronous Send, skipped once the token is cancelled. Exceptions are caught and not
	/// reported.
	/// </summary>
	private void RefreshWorker(object state)
	{
		bool lockTaken = false;
		try
		{
			// The lockTaken form of Monitor.Enter lets the finally block release the lock only if
			// it was actually acquired.
			System.Threading.Monitor.Enter(refreshLock, ref lockTaken);
			SyncState obj = state as SyncState;
			System.Threading.CancellationToken token = obj.Token;
			System.Windows.Forms.WindowsFormsSynchronizationContext syncCtx = obj.Context;
			if (reloadRequired)
			{
				// The full HTML is built on this worker thread. Only writing it into the browser
				// happens on the UI thread, through ShowHtml.
				string text = BuildHtml(null);
				if (!token.IsCancellationRequested)
				{
					syncCtx.Send(ShowHtml, text);
				}
				return;
			}
			// Builds the data here, off the UI thread. ApplyData then decides on the UI thread
			// whether to patch or rebuild.
			ReportData report = new ReportData(sources, title, startDate, endDate);
			if (report.IsValid())
			{
				if (!token.IsCancellationRequested)
				{
					syncCtx.Send(ApplyData, report);
				}
			}
			else if (!token.IsCancellationRequested)
			{
				// Invalid data replaces the page with an error page. reloadRequired is not cleared
				// here, so the next refresh still does a full rebuild.
				syncCtx.Send(ShowError, report.GetErrorMessage());
			}
		}
		catch
		{
		}
		finally
		{
			if (lockTaken)
			{
				System.Threading.Monitor.Exit(refreshLock);
			}
		}
	}

	/// <summary>
	/// Writes a fixed placeholder page into a new document, so the browser shows something before
	/// the first report arrives.
	/// </summary>
	private void ClearDocument()
	{
		string html = StringResources.Get(563588037);
		System.Windows.Forms.HtmlDocument htmlDocument = browser.Document.OpenNew(replaceInHistory: false);
		htmlDocument.Write(html);
	}

	/// <summary>
	/// Wraps the message between two fixed resource strings to form a complete error page.
	/// </summary>
	private string BuildErrorHtml(string message)
	{
		return StringResources.Get(563590288) + message + StringResources.Get(563590418);
	}

	private void ShowError(object state)
	{
		string text = state as string;
		string html = BuildErrorHtml(text);
		System.Windows.Forms.HtmlDocument htmlDocument = browser.Document.OpenNew(replaceInHistory: false);
		htmlDocument.Write(html);
	}

	/// <summary>
	/// Called on the UI thread. Clearing reloadRequired here means that later refreshes take the
	/// patch path, until a setter or SetSources marks a reload again.
	/// </summary>
	private void ShowHtml(object state)
	{
		string html = state as string;
		System.Windows.Forms.HtmlDocument htmlDocument = browser.Document.OpenNew(replaceInHistory: false);
		htmlDocument.Write(html);
		reloadRequired = false;
		busyIndicator.Visible = false;
	}

	/// <summary>
	/// Called on the UI thread with the freshly computed data. It patches or rebuilds the page,
	/// then hides the busy indicator.
	/// </summary>
	private void ApplyData(object state)
	{
		ReportData htmlObject = state as ReportData;
		UpdateHtml(htmlObject);
		busyIndicator.Visible = false;
	}

	/// <summary>
	/// Joins the TotalHours of each value with a separator. For values of 90 minutes and 2 hours
	/// the result is 1.5, the separator, then 2. A null or empty array gives an empty string.
	/// </summary>
	private string FormatHours(TimeSpan[] values)
	{
		System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder(32);
		if (values != null && values.Length > 0)
		{
			for (int i = 0; i < values.Length; i++)
			{
				if (i > 0)
				{
					stringBuilder.Append(StringResources.Get(563590875));
				}
				stringBuilder.Append(values[i].TotalHours);
			}
		}
		return stringBuilder.ToString();
	}

	private sealed partial class RefreshCounter
	{
		/// <summary>
		/// Static, so it counts registered panels across all instances. Load adds one and
		/// OnCloseRequested removes one.
		/// </summary>
		private static int instanceCount;

		public void Register()
		{
			instanceCount++;
		}

		public void Unregister()
		{
			instanceCount--;
		}

		public int GetCount()
		{
			return instanceCount;
		}
	}
}
