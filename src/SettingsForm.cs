/*
 * A settings dialog: on Load it copies stored values from SettingsStore into its controls, and the
 * user can edit them or reset them to defaults. On OK it first rejects duplicate report codes and,
 * for the custom or relay protocol, incomplete server fields. It then compares every control with
 * its stored value and gathers the differences as bit flags in two sets, one for general settings
 * and one for the twenty report codes. Each set is raised through its own event only when it has
 * at least one flag. Nothing in this class writes SettingsStore; the public getters return the
 * current control values, with text trimmed. The protocol radio buttons drive the server panel:
 * none clears and disables it, while custom or relay reload it from the store and enable it.
 */
using Grafik;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Grafik.Properties;

/*-----------------------------------------------------------------------------
 * Ustawienia programu.
 *---------------------------------------------------------------------------*/
internal sealed class SettingsForm : Form
{
	/// <summary>
	/// Holds the open preview window, or null when none is open; ShowCommunicationBuffer_Click sets
	/// it and CommunicationBuffer_FormClosed clears it, so at most one preview exists at a time.
	/// </summary>
	private PreviewForm previewForm;

	private IContainer components = null;
	private Button okButton;
	private Button cancelButton;
	private Label ttlHoursLabel;
	private NumericUpDown ttlHoursUpDown;
	private Button defaultsButton;
	private CheckBox cacheEnabledCheckBox;
	private CheckBox diskCacheCheckBox;
	private CheckBox memoryCacheCheckBox;
	private Button previewButton;
	private Panel separatorPanel;
	private GroupBox cacheModeGroupBox;
	private RadioButton secondaryModeRadioButton;
	private RadioButton primaryModeRadioButton;
	private GroupBox intervalsGroupBox;
	private Label expiryHoursLabel;
	private Label refreshHoursLabel;
	private Label retryCountLabel;
	private NumericUpDown expiryHoursUpDown;
	private NumericUpDown refreshHoursUpDown;
	private NumericUpDown retryCountUpDown;
	private GroupBox lifetimeGroupBox;
	private Label concurrencyLabel;
	private NumericUpDown lifetimeHoursUpDown;
	private Label lifetimeHoursLabel;
	private NumericUpDown concurrencyUpDown;
	private TabControl tabControl;
	private TabPage generalTabPage;
	private TabPage timesTabPage;
	private TabPage logTabPage;
	private CheckBox verboseCheckBox;
	private CheckBox traceCheckBox;
	private TabPage titleTabPage;
	private Label titleLabel;
	private TextBox titleTextBox;
	private TabPage codesTabPage;
	private Label leftCode2Label;
	private TextBox leftCode2TextBox;
	private Label leftCode9Label;
	private TextBox leftCode9TextBox;
	private Label leftCode8Label;
	private TextBox leftCode8TextBox;
	private Label leftCode7Label;
	private TextBox leftCode7TextBox;
	private Label leftCode6Label;
	private TextBox leftCode6TextBox;
	private Label leftCode5Label;
	private TextBox leftCode5TextBox;
	private Label leftCode4Label;
	private TextBox leftCode4TextBox;
	private Label leftCode3Label;
	private TextBox leftCode3TextBox;
	private Label rightCode8Label;
	private TextBox rightCode8TextBox;
	private Label rightCode7Label;
	private TextBox rightCode7TextBox;
	private Label rightCode6Label;
	private TextBox rightCode6TextBox;
	private Label rightCode5Label;
	private TextBox rightCode5TextBox;
	private Label rightCode4Label;
	private TextBox rightCode4TextBox;
	private Label rightCode3Label;
	private TextBox rightCode3TextBox;
	private Label rightCode2Label;
	private TextBox rightCode2TextBox;
	private Label rightCode1Label;
	private TextBox rightCode1TextBox;
	private Label leftCode1Label;
	private TextBox leftCode1TextBox;
	private Label leftCode10Label;
	private TextBox leftCode10TextBox;
	private CheckBox warnCheckBox;
	private Label rightCode10Label;
	private TextBox rightCode10TextBox;
	private Label rightCode9Label;
	private TextBox rightCode9TextBox;
	private CheckBox errorCheckBox;
	private CheckBox debugCheckBox;
	private TabPage connectionTabPage;
	private GroupBox protocolGroupBox;
	private RadioButton customProtocolRadioButton;
	private RadioButton noneProtocolRadioButton;
	/// <summary>
	/// Starts disabled; LoadServerSettings enables it when custom or relay is chosen, and choosing
	/// none disables it again.
	/// </summary>
	private Panel serverPanel;
	private TextBox portTextBox;
	private Label portLabel;
	private TextBox passwordTextBox;
	private Label passwordLabel;
	private TextBox userTextBox;
	private Label userLabel;
	private TextBox hostTextBox;
	private Label hostLabel;
	private TextBox addressTextBox;
	private Label addressLabel;
	private RadioButton relayProtocolRadioButton;

	/// <summary>
	/// Builds and wires the controls only; stored values arrive in Form_Load, so the getters return
	/// the designer defaults until the form has loaded.
	/// </summary>
	public SettingsForm()
	{
		InitializeComponent();
	}

	#region ZDARZENIA

	/// <summary>
	/// Private, so outside code subscribes only through AddSettingsChanged and
	/// RemoveSettingsChanged; OK_Click raises it at most once per click.
	/// </summary>
	private event SettingsChangedHandler SettingsChanged;

	/// <summary>
	/// Subscribed through AddReportChanged and RemoveReportChanged; OK_Click raises it after
	/// SettingsChanged.
	/// </summary>
	private event ReportChangedHandler ReportChanged;

	public void AddSettingsChanged(SettingsChangedHandler handler)
	{
		this.SettingsChanged += handler;
	}

	public void RemoveSettingsChanged(SettingsChangedHandler handler)
	{
		this.SettingsChanged -= handler;
	}

	public void AddReportChanged(ReportChangedHandler handler)
	{
		this.ReportChanged += handler;
	}

	public void RemoveReportChanged(ReportChangedHandler handler)
	{
		this.ReportChanged -= handler;
	}

	/// <summary>
	/// Each member is a distinct power of two, so OK_Click can OR any mix of them into one value;
	/// for example, changing only the TTL and the title gives 1 | 4096 = 4097.
	/// </summary>
	[Flags]
	public enum SettingsChange
	{
		TtlHours = 1,
		LifetimeHours = 2,
		CacheEnabled = 4,
		DiskCache = 8,
		MemoryCache = 16,
		CacheMode = 32,
		RetryCount = 64,
		RefreshInterval = 128,
		ExpiryInterval = 256,
		Concurrency = 512,
		Verbose = 1024,
		Trace = 2048,
		Title = 4096,
		Warn = 8192,
		Error = 16384,
		Debug = 32768,
		NoneProtocol = 65536,
		CustomProtocol = 131072,
		RelayProtocol = 262144
	}

	/// <summary>
	/// Each member is its own bit, but the bit order does not follow the numbers in the names:
	/// LeftCode4 is 2 and LeftCode3 is 4, and LeftCode1 comes after LeftCode10.
	/// </summary>
	[Flags]
	public enum ReportChange
	{
		LeftCode2 = 1,
		LeftCode4 = 2,
		LeftCode3 = 4,
		LeftCode5 = 8,
		LeftCode6 = 16,
		LeftCode7 = 32,
		LeftCode8 = 64,
		LeftCode9 = 128,
		LeftCode10 = 256,
		LeftCode1 = 512,
		RightCode1 = 1024,
		RightCode2 = 2048,
		RightCode3 = 4096,
		RightCode4 = 8192,
		RightCode5 = 16384,
		RightCode6 = 32768,
		RightCode7 = 65536,
		RightCode8 = 131072,
		RightCode9 = 262144,
		RightCode10 = 524288
	}

    /// <summary>
    /// Stores the flags as a plain int, so a receiver must cast the GetChanges result back to
    /// SettingsChange before testing members.
    /// </summary>
    public sealed class SettingsChangedEventArgs : EventArgs
    {
        private int changes;
        public SettingsChangedEventArgs(SettingsForm.SettingsChange a)
        {
            this.changes = (int)a;
        }

        public int GetChanges()
        {
            return changes;
        }
    }
    /// <summary>
    /// Unlike SettingsChangedEventArgs, it keeps the flags typed as ReportChange.
    /// </summary>
    public sealed class ReportChangedEventArgs : EventArgs
    {
        private SettingsForm.ReportChange changes;
        public ReportChangedEventArgs(SettingsForm.ReportChange a)
        {
            this.changes = a;
        }

        public SettingsForm.ReportChange GetChanges()
        {
            return changes;
        }
    }

    /// <summary>
    /// Nested in SettingsForm, so subscribers name them as SettingsForm.SettingsChangedHandler and
    /// SettingsForm.ReportChangedHandler.
    /// </summary>
    public delegate void SettingsChangedHandler(object p0, SettingsForm.SettingsChangedEventArgs p1);
    public delegate void ReportChangedHandler(object p0, SettingsForm.ReportChangedEventArgs p1);
	#endregion

	#region ODCZYT USTAWIEŃ

	public byte GetTtlHours()
	{
		// The box allows 0 to 24 whole values, so the cast to byte cannot overflow.
		return (byte)this.ttlHoursUpDown.Value;
	}

	public byte GetLifetimeHours()
	{
		// The box allows 0 to 23, which fits in a byte.
		return (byte)this.lifetimeHoursUpDown.Value;
	}

	public bool IsCacheEnabled()
	{
		return this.cacheEnabledCheckBox.Checked;
	}

	public bool IsDiskCacheEnabled()
	{
		return this.diskCacheCheckBox.Checked;
	}

	public bool IsMemoryCacheEnabled()
	{
		return this.memoryCacheCheckBox.Checked;
	}

    // Zwraca wybrany tryb.
    public ActivityMode GetCacheMode()
    {
        // Primary is checked first; None comes back only when neither button is checked, which
        // Form_Load and Default_Click both prevent by always checking one.
        if (this.primaryModeRadioButton.Checked)
        {
            return ActivityMode.Primary;
        }
        if (this.secondaryModeRadioButton.Checked)
        {
            return ActivityMode.Secondary;
        }
        return ActivityMode.None;
    }

    public int GetRetryCount()
    {
        // The box keeps this between 1 and 31.
        return (int)this.retryCountUpDown.Value;
    }

    public TimeSpan GetRefreshInterval()
    {
        // The box holds a whole hour from 0 to 23, which becomes a TimeSpan of that many hours;
        // for example, 22 gives 22:00:00.
        return new TimeSpan((int)this.refreshHoursUpDown.Value, 0, 0);
    }

    public TimeSpan GetExpiryInterval()
    {
        return new TimeSpan((int)this.expiryHoursUpDown.Value, 0, 0);
    }

    public int GetConcurrency()
    {
        // The box keeps this between 1 and 6.
        return (int)this.concurrencyUpDown.Value;
    }

    public bool IsVerbose()
    {
        return this.verboseCheckBox.Checked;
    }

    public bool IsTrace()
    {
        return this.traceCheckBox.Checked;
    }

    public bool IsDebug()
    {
        return this.debugCheckBox.Checked;
    }

    // Zwraca zawartość pola wejściowego.
    public string GetTitle()
    {
        // Trimmed, so leading and trailing spaces never reach a caller; OK_Click compares the same
        // trimmed form with the store.
        return this.titleTextBox.Text.Trim();
    }

    public bool IsWarn()
    {
        return this.warnCheckBox.Checked;
    }

    public bool IsError()
    {
        return this.errorCheckBox.Checked;
    }

    public bool IsNoneProtocol()
    {
        // The three protocol buttons share one group box, so at most one of these three getters
        // returns true.
        return this.noneProtocolRadioButton.Checked;
    }

    public bool IsCustomProtocol()
    {
        return this.customProtocolRadioButton.Checked;
    }

    public bool IsRelayProtocol()
    {
        return this.relayProtocolRadioButton.Checked;
    }

    // Zwraca zawartość pola wejściowego.
    public string GetAddress()
    {
        return this.addressTextBox.Text.Trim();
    }

    // Zwraca zawartość pola wejściowego.
    public string GetHost()
    {
        return this.hostTextBox.Text.Trim();
    }

    // Zwraca zawartość pola wejściowego.
    public int GetPort()
    {
        // An empty or unparsable box yields 3050, for example "" and "abc" both give 3050.
        // Convert.ToInt32 throws FormatException or OverflowException, and the catch absorbs
        // either. No range check is made here; ValidateServerData rejects out-of-range values, but
        // only for the custom and relay protocols.
        int desiredPort = 3050;
        string s = this.portTextBox.Text.Trim();

        if (!string.IsNullOrEmpty(s))
        {
            try
            {
                desiredPort = Convert.ToInt32(s);
            }
            catch
            {
                desiredPort = 3050;
            }
        }
        return desiredPort;
    }

    // Zwraca zawartość pola wejściowego.
    public string GetUser()
    {
        return this.userTextBox.Text.Trim();
    }

    // Zwraca zawartość pola wejściowego.
    public string GetPassword()
    {
        return this.passwordTextBox.Text.Trim();
    }

    /// <summary>
    /// Every code getter trims its box, and each box accepts at most two characters.
    /// </summary>
    public string GetLeftCode5()
    {
        return this.leftCode5TextBox.Text.Trim();
    }

    public string GetLeftCode4()
    {
        return this.leftCode4TextBox.Text.Trim();
    }

    public string GetLeftCode3()
    {
        return this.leftCode3TextBox.Text.Trim();
    }

    public string GetRightCode7()
    {
        return this.rightCode7TextBox.Text.Trim();
    }

    public string GetRightCode8()
    {
        return this.rightCode8TextBox.Text.Trim();
    }

    public string GetLeftCode1()
    {
        return this.leftCode1TextBox.Text.Trim();
    }

    public string GetLeftCode7()
    {
        return this.leftCode7TextBox.Text.Trim();
    }

    public string GetRightCode1()
    {
        return this.rightCode1TextBox.Text.Trim();
    }

    public string GetLeftCode10()
    {
        return this.leftCode10TextBox.Text.Trim();
    }

    public string GetLeftCode6()
    {
        return this.leftCode6TextBox.Text.Trim();
    }

    public string GetLeftCode8()
    {
        return this.leftCode8TextBox.Text.Trim();
    }

    public string GetLeftCode2()
    {
        return this.leftCode2TextBox.Text.Trim();
    }

    public string GetRightCode5()
    {
        return this.rightCode5TextBox.Text.Trim();
    }

    public string GetRightCode4()
    {
        return this.rightCode4TextBox.Text.Trim();
    }

    public string GetRightCode2()
    {
        return this.rightCode2TextBox.Text.Trim();
    }

    public string GetRightCode6()
    {
        return this.rightCode6TextBox.Text.Trim();
    }

    public string GetRightCode3()
    {
        return this.rightCode3TextBox.Text.Trim();
    }

    public string GetLeftCode9()
    {
        return this.leftCode9TextBox.Text.Trim();
    }

    public string GetRightCode9()
    {
        return this.rightCode9TextBox.Text.Trim();
    }

    public string GetRightCode10()
    {
        return this.rightCode10TextBox.Text.Trim();
    }

	#endregion

	#region METODY OBSŁUGI ZDARZEŃ

    // Uruchomienie okna.
    private void Form_Load(object a, EventArgs e)
    {
        // Colours come from the application settings and are applied before any values are loaded.
        this.BackColor = Grafik.Properties.Settings.Default.BackColor;
        this.lifetimeHoursUpDown.BackColor = Grafik.Properties.Settings.Default.BackColorControl;
        this.ttlHoursUpDown.BackColor = Grafik.Properties.Settings.Default.BackColorControl;
        this.retryCountUpDown.BackColor = Grafik.Properties.Settings.Default.BackColorControl;
        this.refreshHoursUpDown.BackColor = Grafik.Properties.Settings.Default.BackColorControl;
        this.expiryHoursUpDown.BackColor = Grafik.Properties.Settings.Default.BackColorControl;
        this.concurrencyUpDown.BackColor = Grafik.Properties.Settings.Default.BackColorControl;

        // NumericUpDown throws ArgumentOutOfRangeException when a value falls outside its Minimum
        // and Maximum, so stored values must stay in range; for example, a stored retry count of 0
        // is below the minimum of 1.
        this.ttlHoursUpDown.Value = SettingsStore.GetLevel();
        this.lifetimeHoursUpDown.Value = SettingsStore.GetLowLevel();

        this.cacheEnabledCheckBox.Checked = SettingsStore.GetEnableAlerts();
        this.diskCacheCheckBox.Checked = SettingsStore.GetShowBanner();
        this.memoryCacheCheckBox.Checked = SettingsStore.GetAutoSave();

        this.retryCountUpDown.Value = SettingsStore.GetInterval();
        // Only the Hours part of the stored TimeSpan is shown, so any minutes are dropped from the
        // box.
        this.refreshHoursUpDown.Value = SettingsStore.GetNightStart().Hours;
        this.expiryHoursUpDown.Value = SettingsStore.GetNightEnd().Hours;
        this.concurrencyUpDown.Value = SettingsStore.GetRetries();

        // Each store getter here must be paired with the same control as in OK_Click; otherwise OK
        // would flag a change the user never made.
        this.verboseCheckBox.Checked = SettingsStore.GetIsLocked();
        this.traceCheckBox.Checked = SettingsStore.GetIsVisible();
        this.titleTextBox.Text = SettingsStore.GetUserName();
        this.warnCheckBox.Checked = SettingsStore.GetIsEnabled();
        this.errorCheckBox.Checked = SettingsStore.GetIsDirty();
        this.debugCheckBox.Checked = SettingsStore.GetIsActive();

        // Sposób łączenia z serwerem.
        this.noneProtocolRadioButton.Checked = SettingsStore.GetIsAllowed();
        // Setting custom or relay to true raises its CheckedChanged handler, which runs
        // LoadServerSettings; the none button starts checked in the designer, so setting it to
        // true raises nothing, and the server fields below are filled from the store either way.
        this.customProtocolRadioButton.Checked = SettingsStore.GetNotify();
        this.relayProtocolRadioButton.Checked = SettingsStore.GetCompact();
        this.addressTextBox.Text = SettingsStore.GetTitle();
        this.hostTextBox.Text = SettingsStore.GetSubtitle();
        this.portTextBox.Text = SettingsStore.GetPort().ToString();
        this.userTextBox.Text = SettingsStore.GetFooter();
        this.passwordTextBox.Text = SettingsStore.GetHeader();

        // Kody.
        this.leftCode5TextBox.Text = SettingsStore.GetText05();
        // leftCode4 reads Text03 and leftCode3 reads Text04; OK_Click and CheckUniqueCodes use the
        // same pairing.
        this.leftCode4TextBox.Text = SettingsStore.GetText03();
        this.leftCode3TextBox.Text = SettingsStore.GetText04();
        this.rightCode7TextBox.Text = SettingsStore.GetText18();
        this.rightCode8TextBox.Text = SettingsStore.GetText19();
        this.leftCode1TextBox.Text = SettingsStore.GetText11();
        this.leftCode7TextBox.Text = SettingsStore.GetText07();
        this.rightCode1TextBox.Text = SettingsStore.GetText12();
        this.leftCode10TextBox.Text = SettingsStore.GetText10();
        this.leftCode6TextBox.Text = SettingsStore.GetText06();
        this.leftCode8TextBox.Text = SettingsStore.GetText08();
        this.leftCode2TextBox.Text = SettingsStore.GetText02();
        this.rightCode5TextBox.Text = SettingsStore.GetText16();
        this.rightCode4TextBox.Text = SettingsStore.GetText15();
        this.rightCode2TextBox.Text = SettingsStore.GetText13();
        this.rightCode6TextBox.Text = SettingsStore.GetText17();
        this.rightCode3TextBox.Text = SettingsStore.GetText14();
        this.leftCode9TextBox.Text = SettingsStore.GetText09();
        this.rightCode9TextBox.Text = SettingsStore.GetText20();
        this.rightCode10TextBox.Text = SettingsStore.GetText21();

        // Any stored mode other than Primary or Secondary, None included, falls back to the
        // primary button, so one mode button is always checked after load.
        switch (SettingsStore.GetMode())
        {
            case ActivityMode.Primary: this.primaryModeRadioButton.Checked = true; break;
            case ActivityMode.Secondary: this.secondaryModeRadioButton.Checked = true; break;
            default: this.primaryModeRadioButton.Checked = true; break;
        }
    }

    // Ustawienie wartości domyślnych. 
    private void Default_Click(object a, EventArgs e)
    {
        // The defaults must lie inside each box's range (10 within 0 to 24, 6 and 22 within 0 to
        // 23, 2 within 1 to 31 and 1 to 6), or the Value setter throws. Nothing is stored until
        // OK.
        this.ttlHoursUpDown.Value = new decimal(10);
        this.lifetimeHoursUpDown.Value = new decimal(6);
        
        this.cacheEnabledCheckBox.Checked = true;
        this.diskCacheCheckBox.Checked = true;
        this.memoryCacheCheckBox.Checked = true;
        
        this.primaryModeRadioButton.Checked = true;
        this.retryCountUpDown.Value = new decimal(2);
        this.refreshHoursUpDown.Value = new decimal(22);
        this.expiryHoursUpDown.Value = new decimal(6);
        this.concurrencyUpDown.Value = new decimal(2);
        
        this.verboseCheckBox.Checked = false;
        this.traceCheckBox.Checked = false;
        this.titleTextBox.Text = string.Empty;
        this.warnCheckBox.Checked = false;
        this.errorCheckBox.Checked = false;
        this.debugCheckBox.Checked = false;

        // Serwer.
        this.noneProtocolRadioButton.Checked = true;
        // If none was not already checked, checking it above ran ServerRadioButton_CheckedChanged,
        // which cleared the server boxes, disabled the panel and showed a message box. The port is
        // refilled with 3050 below, and relay unchecks itself because it shares the group box.
        this.customProtocolRadioButton.Checked = false;
        this.addressTextBox.Text = string.Empty;
        this.hostTextBox.Text = string.Empty;
        this.portTextBox.Text = 3050.ToString();
        this.userTextBox.Text = string.Empty;
        this.passwordTextBox.Text = string.Empty;

        // Domyślne kody.
        this.leftCode5TextBox.Text = StringResources.esp(563437753);
        // The default codes come from resource strings; their uniqueness is checked only when OK
        // is pressed.
        this.leftCode4TextBox.Text = StringResources.esp(563437729);
        this.leftCode3TextBox.Text = StringResources.esp(563437737);
        this.rightCode7TextBox.Text = StringResources.esp(563437713);
        this.rightCode8TextBox.Text = StringResources.esp(563588061);
        this.leftCode1TextBox.Text = StringResources.esp(563569888);
        this.leftCode7TextBox.Text = StringResources.esp(563437721);
        this.rightCode1TextBox.Text = StringResources.esp(563437697);
        this.leftCode10TextBox.Text = StringResources.esp(563570608);
        this.leftCode6TextBox.Text = StringResources.esp(563437705);
        this.leftCode8TextBox.Text = StringResources.esp(563437681);
        this.leftCode2TextBox.Text = StringResources.esp(563437689);
        this.rightCode5TextBox.Text = StringResources.esp(563437665);
        this.rightCode4TextBox.Text = StringResources.esp(563437673);
        this.rightCode2TextBox.Text = StringResources.esp(563437649);
        this.rightCode6TextBox.Text = StringResources.esp(563437657);
        this.rightCode3TextBox.Text = StringResources.esp(563437633);
        this.leftCode9TextBox.Text = StringResources.esp(563545331);
        this.rightCode9TextBox.Text = StringResources.esp(563437641);
        this.rightCode10TextBox.Text = StringResources.esp(563437616);
    }

    // Potwierdzenie zmian w ustawieniach.
    private void OK_Click(object a, EventArgs e)
    {
        // The checks run in a fixed order: duplicate codes, then the server fields, and only then
        // the comparison with the store. Setting DialogResult to None on a failure keeps the modal
        // dialog open, because okButton's DialogResult of OK would otherwise close it after the
        // click.
        string errorMessage;
        StringBuilder sb;

        // Wykrywanie powtarzających się kodów.
        if (!this.CheckUniqueCodes(out errorMessage))
        {
            // The message wraps the duplicated code between resource strings and uses the dialog's
            // title resource as its caption.
            sb = new StringBuilder(80);
            sb.Append(StringResources.esp(563437607));
            sb.Append(errorMessage);
            sb.AppendLine(StringResources.esp(563437596));
            sb.AppendLine(StringResources.esp(563438059));
            MessageBoxHelper.Show(this, FormStartPosition.CenterParent, sb.ToString(), StringResources.esp(563437974), MessageBoxButtons.OK, MessageBoxIcon.Error);
            this.DialogResult = System.Windows.Forms.DialogResult.None;
            return;
        }

        // Walidacja danych serwera.
        if ((this.customProtocolRadioButton.Checked || this.relayProtocolRadioButton.Checked) && !this.ValidateServerData())
        {
            this.DialogResult = System.Windows.Forms.DialogResult.None;
            return;
        }

		// The wait cursor covers the comparisons and every event handler they trigger, and it is
		// reset at the end of the method.
		this.Cursor = Cursors.WaitCursor;

		// Starts empty; each differing setting ORs in its own bit.
		SettingsForm.SettingsChange changes = 0;
        if (SettingsStore.GetLevel() != this.ttlHoursUpDown.Value)
        {
            changes |= SettingsChange.TtlHours;
        }
		if (SettingsStore.GetLowLevel() != this.lifetimeHoursUpDown.Value)
        {
			changes |= SettingsChange.LifetimeHours;
		}
        if (SettingsStore.GetEnableAlerts() != this.cacheEnabledCheckBox.Checked)
        {
            changes |= SettingsChange.CacheEnabled;
        }
		if (SettingsStore.GetShowBanner() != this.diskCacheCheckBox.Checked)
		{
			changes |= SettingsChange.DiskCache;
		}
        if (SettingsStore.GetAutoSave() != this.memoryCacheCheckBox.Checked)
        {
            changes |= SettingsChange.MemoryCache;
        }
        // Derived the same way as GetCacheMode, so the comparison matches what a caller of that
        // getter would see.
        ActivityMode mode = ActivityMode.None;
        if (primaryModeRadioButton.Checked) mode = ActivityMode.Primary;
        else if (secondaryModeRadioButton.Checked) mode = ActivityMode.Secondary;
        if (SettingsStore.GetMode() != mode)
        {
            changes |= SettingsChange.CacheMode;
        }
        if (SettingsStore.GetInterval() != retryCountUpDown.Value)
        {
            changes |= SettingsChange.RetryCount;
        }
        // The whole stored TimeSpan is compared with a whole-hour value. For example, a stored
        // 22:30 is shown as 22, then compared as 22:00:00 and flagged as changed even if the user
        // left the box alone.
        if (SettingsStore.GetNightStart() != new TimeSpan((int)refreshHoursUpDown.Value, 0, 0))
        {
            changes |= SettingsChange.RefreshInterval;
        }
        if (SettingsStore.GetNightEnd() != new TimeSpan((int)expiryHoursUpDown.Value, 0, 0))
        {
            changes |= SettingsChange.ExpiryInterval;
        }
        if (SettingsStore.GetRetries() != concurrencyUpDown.Value) changes |= SettingsChange.Concurrency;
        if (SettingsStore.GetIsLocked() != verboseCheckBox.Checked) changes |= SettingsChange.Verbose;
        if (SettingsStore.GetIsVisible() != traceCheckBox.Checked) changes |= SettingsChange.Trace;
        // The title is trimmed before the comparison, so adding only outer spaces is not a change.
        if (SettingsStore.GetUserName() != titleTextBox.Text.Trim()) changes |= SettingsChange.Title;
        if (SettingsStore.GetIsEnabled() != warnCheckBox.Checked) changes |= SettingsChange.Warn;
        if (SettingsStore.GetIsDirty() != errorCheckBox.Checked) changes |= SettingsChange.Error;
        if (SettingsStore.GetIsActive() != debugCheckBox.Checked) changes |= SettingsChange.Debug;
        // Each protocol button is compared on its own, so moving from none to custom sets both the
        // NoneProtocol and CustomProtocol bits.
        if (SettingsStore.GetIsAllowed() != noneProtocolRadioButton.Checked) changes |= SettingsChange.NoneProtocol;
        if (SettingsStore.GetNotify() != customProtocolRadioButton.Checked) changes |= SettingsChange.CustomProtocol;
        if (SettingsStore.GetCompact() != relayProtocolRadioButton.Checked) changes |= SettingsChange.RelayProtocol;

        // Dane serwera.
        if (SettingsStore.GetTitle() != addressTextBox.Text.Trim() || SettingsStore.GetSubtitle() != hostTextBox.Text.Trim() || SettingsStore.GetPort() != this.GetPort() || SettingsStore.GetFooter() != userTextBox.Text.Trim() || SettingsStore.GetHeader() != passwordTextBox.Text.Trim())
        {
            // Edited server fields are flagged under the stored protocol, not the newly chosen
            // one. For example, with custom stored and the port changed from 3050 to 3051,
            // CustomProtocol is set; with none stored, no bit is added. The port goes through
            // GetPort, so an empty box compares as 3050.
            if (SettingsStore.GetNotify())
            {
                changes |= SettingsChange.CustomProtocol;
            }
            else if (SettingsStore.GetCompact())
            {
                changes |= SettingsChange.RelayProtocol;
            }
        }

        // Raised only when there is a subscriber and at least one bit is set, and before the
        // report codes are compared.
        if (this.SettingsChanged != null && changes != 0) this.SettingsChanged(this, new SettingsForm.SettingsChangedEventArgs(changes));

		// Uses the same code-to-store pairing as Form_Load, including leftCode4 with Text03 and
		// leftCode3 with Text04.
		ReportChange reportChanges = 0;
		if (SettingsStore.GetText05() != this.leftCode5TextBox.Text.Trim()) reportChanges |= ReportChange.LeftCode5;
		if (SettingsStore.GetText03() != this.leftCode4TextBox.Text.Trim()) reportChanges |= ReportChange.LeftCode4;
		if (SettingsStore.GetText04() != this.leftCode3TextBox.Text.Trim()) reportChanges |= ReportChange.LeftCode3;
        if (SettingsStore.GetText18() != this.rightCode7TextBox.Text.Trim())
        {
            reportChanges |= ReportChange.RightCode7;
        }
        if (SettingsStore.GetText19() != this.rightCode8TextBox.Text.Trim())
        {
            reportChanges |= ReportChange.RightCode8;
        }
        if (SettingsStore.GetText11() != this.leftCode1TextBox.Text.Trim())
        {
            reportChanges |= ReportChange.LeftCode1;
        }
        if (SettingsStore.GetText07() != this.leftCode7TextBox.Text.Trim())
        {
            reportChanges |= ReportChange.LeftCode7;
        }
        if (SettingsStore.GetText12() != this.rightCode1TextBox.Text.Trim())
        {
            reportChanges |= ReportChange.RightCode1;
        }
        if (SettingsStore.GetText10() != this.leftCode10TextBox.Text.Trim())
        {
            reportChanges |= ReportChange.LeftCode10;
        }
		if (SettingsStore.GetText06() != this.leftCode6TextBox.Text.Trim())
		{
			reportChanges |= ReportChange.LeftCode6;
		}
		if (SettingsStore.GetText08() != this.leftCode8TextBox.Text.Trim())
		{
			reportChanges |= ReportChange.LeftCode8;
		}
		if (SettingsStore.GetText02() != this.leftCode2TextBox.Text.Trim())
		{
			reportChanges |= ReportChange.LeftCode2; 
		}
		if (SettingsStore.GetText16() != this.rightCode5TextBox.Text.Trim())
		{
			reportChanges |= ReportChange.RightCode5;
		}
		if (SettingsStore.GetText15() != this.rightCode4TextBox.Text.Trim())
		{
			reportChanges |= ReportChange.RightCode4;
		}
		if (SettingsStore.GetText13() != this.rightCode2TextBox.Text.Trim())
		{
			reportChanges |= ReportChange.RightCode2;
		}
		if (SettingsStore.GetText17() != this.rightCode6TextBox.Text.Trim())
		{
			reportChanges |= ReportChange.RightCode6;
		}
		if (SettingsStore.GetText14() != this.rightCode3TextBox.Text.Trim())
		{
			reportChanges |= ReportChange.RightCode3;
		}
        if (SettingsStore.GetText09() != this.leftCode9TextBox.Text.Trim())
        {
            reportChanges |= ReportChange.LeftCode9;
        }
        if (SettingsStore.GetText20() != this.rightCode9TextBox.Text.Trim())
        {
            reportChanges |= ReportChange.RightCode9;
        }
        if (SettingsStore.GetText21() != this.rightCode10TextBox.Text.Trim())
        {
            reportChanges |= ReportChange.RightCode10;
        }

        // A settings change and a code change in one click raise both events, settings first.
        if (this.ReportChanged != null && reportChanges != 0) this.ReportChanged(this, new SettingsForm.ReportChangedEventArgs(reportChanges));

		// DialogResult is still OK at this point, so the dialog closes once the handler returns.
		this.Cursor = Cursors.Default;
	}

	// Uruchomienie zależnego okna podglądu.
	private void ShowCommunicationBuffer_Click(object sender, EventArgs e)
	{
		// A second click while the preview is open does nothing; the window is shown owned by this
		// form.
		if (this.previewForm == null)
		{
			this.previewForm = new PreviewForm(this.Text, UiResources.TextResource20(), new Size(400, 300), PreviewForm.PreviewMode.Text);
            this.previewForm.FormClosed += new FormClosedEventHandler(CommunicationBuffer_FormClosed);
            this.previewForm.Show(this);
		}
	}

    // Skasowanie wskaźnika.
    private void CommunicationBuffer_FormClosed(object sender, FormClosedEventArgs e)
    {
        // Clearing the field lets the next click create a fresh preview window.
        this.previewForm = null;
    }

    private void ServerRadioButton_CheckedChanged(object sender, EventArgs e)
    {
        // CheckedChanged fires on both checking and unchecking, so only the none button becoming
        // checked clears the server fields.
        if (((RadioButton)sender).Checked)
        {
            // Wszystkie pola ewentualnie wpisane przez użytkownika się kasuje.
            this.addressTextBox.Text = string.Empty;
            this.hostTextBox.Text = string.Empty;
            this.portTextBox.Text = string.Empty;
            this.userTextBox.Text = string.Empty;
            this.passwordTextBox.Text = string.Empty;
            serverPanel.Enabled = false;

            // The message box appears every time none becomes checked, including when
            // Default_Click checks it.
            string message = StringResources.esp(563437964);
            MessageBoxHelper.Show(this, FormStartPosition.CenterParent, message, StringResources.esp(563437974), MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
    }

    private void CustomProtocol_CheckedChanged(object sender, EventArgs e)
    {
        // Runs only when custom becomes checked; the radio being unchecked also raises this event
        // but does nothing.
        if (((RadioButton)sender).Checked)
        {
            LoadServerSettings();
        }
    }

    private void RelayProtocol_CheckedChanged(object sender, EventArgs e)
    {
        if (((RadioButton)sender).Checked)
        {
            // Reloading from the store also discards any values typed while custom was selected.
            LoadServerSettings();
        }
    }

    // Wykrywanie powtarzających się kodów.
    private bool CheckUniqueCodes(out string duplicatedText)
    {
        duplicatedText = string.Empty;

        // The array order matches the order used in Form_Load and OK_Click, but only the values
        // matter here.
        string[] idtmp = new string[20];
        idtmp[0] = this.leftCode5TextBox.Text.Trim();
        idtmp[1] = this.leftCode4TextBox.Text.Trim();
        idtmp[2] = this.leftCode3TextBox.Text.Trim();
        idtmp[3] = this.rightCode7TextBox.Text.Trim();
        idtmp[4] = this.rightCode8TextBox.Text.Trim();
        idtmp[5] = this.leftCode1TextBox.Text.Trim();
        idtmp[6] = this.leftCode7TextBox.Text.Trim();
        idtmp[7] = this.rightCode1TextBox.Text.Trim();
        idtmp[8] = this.leftCode10TextBox.Text.Trim();
        idtmp[9] = this.leftCode6TextBox.Text.Trim();
        idtmp[10] = this.leftCode8TextBox.Text.Trim();
        idtmp[11] = this.leftCode2TextBox.Text.Trim();
        idtmp[12] = this.rightCode5TextBox.Text.Trim();
        idtmp[13] = this.rightCode4TextBox.Text.Trim();
        idtmp[14] = this.rightCode2TextBox.Text.Trim();
        idtmp[15] = this.rightCode6TextBox.Text.Trim();
        idtmp[16] = this.rightCode3TextBox.Text.Trim();
        idtmp[17] = this.leftCode9TextBox.Text.Trim();
        idtmp[18] = this.rightCode9TextBox.Text.Trim();
        idtmp[19] = this.rightCode10TextBox.Text.Trim();
        // Each value is counted against all twenty, itself included, so a count above one means
        // another box holds the same text. For example, with "AB" in both leftCode5 and
        // rightCode3, i = 0 counts j = 0 and then j = 16 and returns false with "AB". Two empty
        // boxes also count as duplicates, and the first value in array order that repeats is the
        // one reported.
        for (int i = 0; i < idtmp.Length; i++)
        {
            int intcounter = 0;
            string tmp1 = idtmp[i];
            for (int j = 0; j < idtmp.Length; j++)
            {
                string tmp2 = idtmp[j];
                if (tmp1 == tmp2)
                {
                    intcounter++;
                }
                if (intcounter > 1)
                {
                    duplicatedText = tmp1;
                    return false;
                }
            }
        }
        return true;
    }

    // Walidacja danych serwera.
    private bool ValidateServerData()
    {
        // The checks run in box order, and the first failure shows its own message and returns
        // false, so the user sees one message per OK.
        if (string.IsNullOrEmpty(this.addressTextBox.Text.Trim()))
        {
            MessageBoxHelper.Show(this, FormStartPosition.CenterParent, StringResources.esp(563438176), StringResources.esp(563437974), MessageBoxButtons.OK, MessageBoxIcon.Error);
            return false;
        }
        if (string.IsNullOrEmpty(this.hostTextBox.Text.Trim()))
        {
            MessageBoxHelper.Show(this, FormStartPosition.CenterParent, StringResources.esp(563438105), StringResources.esp(563437974), MessageBoxButtons.OK, MessageBoxIcon.Error);
            return false;
        }
        if (string.IsNullOrEmpty(this.portTextBox.Text.Trim()))
        {
            MessageBoxHelper.Show(this, FormStartPosition.CenterParent, StringResources.esp(563438518), StringResources.esp(563437974), MessageBoxButtons.OK, MessageBoxIcon.Error);
            return false;
        }
        // -1 stays when the parse fails, so "abc" and "70000" both get the range message, while
        // "0" and "65535" pass.
        int port = -1;
        try
        {
            port = Convert.ToInt32(this.portTextBox.Text.Trim());
        }
        catch 
        {
        }
        if (port < 0 || port > 65535)
        {
            MessageBoxHelper.Show(this, FormStartPosition.CenterParent, StringResources.esp(563438449), StringResources.esp(563437974), MessageBoxButtons.OK, MessageBoxIcon.Error);
            return false;
        }
        if (string.IsNullOrEmpty(this.userTextBox.Text.Trim()))
        {
            MessageBoxHelper.Show(this, FormStartPosition.CenterParent, StringResources.esp(563438368), StringResources.esp(563437974), MessageBoxButtons.OK, MessageBoxIcon.Error);
            return false;
        }
        if (string.IsNullOrEmpty(this.passwordTextBox.Text.Trim()))
        {
            MessageBoxHelper.Show(this, FormStartPosition.CenterParent, StringResources.esp(563440833), StringResources.esp(563437974), MessageBoxButtons.OK, MessageBoxIcon.Error);
            return false;
        }
        return true;
    }

    // Wczytanie danych. 
    private void LoadServerSettings()
    {
        // Refills the fields from the store, discarding anything typed, then enables the panel and
        // puts focus on the first field.
        this.addressTextBox.Text = SettingsStore.GetTitle();
        this.hostTextBox.Text = SettingsStore.GetSubtitle();
        this.portTextBox.Text = SettingsStore.GetPort().ToString();
        this.userTextBox.Text = SettingsStore.GetFooter();
        this.passwordTextBox.Text = SettingsStore.GetHeader();
        serverPanel.Enabled = true;
        this.addressTextBox.Focus();
    }

	#endregion

	protected override void Dispose(bool disposing)
	{
		if (disposing && this.components != null)
		{
			this.components.Dispose();
		}
		base.Dispose(disposing);
	}

	/// <summary>
	/// Designer layout. It sets the box ranges (TTL 0 to 24; refresh, expiry and lifetime 0 to 23;
	/// retry 1 to 31; concurrency 1 to 6), a two-character limit on the code boxes, 96 characters
	/// for the title, and a masked password. It starts the server panel disabled with none checked
	/// and makes okButton the accept button with DialogResult OK. It wires OK_Click, Default_Click,
	/// the preview button, the three protocol buttons and Form_Load.
	/// </summary>
	private void InitializeComponent()
	{
		this.okButton = new Button();
		this.cancelButton = new Button();
		this.ttlHoursLabel = new Label();
		this.ttlHoursUpDown = new NumericUpDown();
		this.defaultsButton = new Button();
		this.cacheEnabledCheckBox = new CheckBox();
		this.diskCacheCheckBox = new CheckBox();
		this.memoryCacheCheckBox = new CheckBox();
		this.previewButton = new Button();
		this.separatorPanel = new Panel();
		this.cacheModeGroupBox = new GroupBox();
		this.secondaryModeRadioButton = new RadioButton();
		this.primaryModeRadioButton = new RadioButton();
		this.intervalsGroupBox = new GroupBox();
		this.expiryHoursUpDown = new NumericUpDown();
		this.refreshHoursUpDown = new NumericUpDown();
		this.retryCountUpDown = new NumericUpDown();
		this.expiryHoursLabel = new Label();
		this.refreshHoursLabel = new Label();
		this.retryCountLabel = new Label();
		this.lifetimeGroupBox = new GroupBox();
		this.concurrencyUpDown = new NumericUpDown();
		this.concurrencyLabel = new Label();
		this.lifetimeHoursUpDown = new NumericUpDown();
		this.lifetimeHoursLabel = new Label();
		this.tabControl = new TabControl();
		this.generalTabPage = new TabPage();
		this.timesTabPage = new TabPage();
		this.logTabPage = new TabPage();
		this.debugCheckBox = new CheckBox();
		this.errorCheckBox = new CheckBox();
		this.warnCheckBox = new CheckBox();
		this.traceCheckBox = new CheckBox();
		this.verboseCheckBox = new CheckBox();
		this.connectionTabPage = new TabPage();
		this.serverPanel = new Panel();
		this.portTextBox = new TextBox();
		this.portLabel = new Label();
		this.passwordTextBox = new TextBox();
		this.passwordLabel = new Label();
		this.userTextBox = new TextBox();
		this.userLabel = new Label();
		this.hostTextBox = new TextBox();
		this.hostLabel = new Label();
		this.addressTextBox = new TextBox();
		this.addressLabel = new Label();
		this.protocolGroupBox = new GroupBox();
		this.relayProtocolRadioButton = new RadioButton();
		this.customProtocolRadioButton = new RadioButton();
		this.noneProtocolRadioButton = new RadioButton();
		this.titleTabPage = new TabPage();
		this.titleLabel = new Label();
		this.titleTextBox = new TextBox();
		this.codesTabPage = new TabPage();
		this.rightCode10Label = new Label();
		this.rightCode10TextBox = new TextBox();
		this.rightCode9Label = new Label();
		this.rightCode9TextBox = new TextBox();
		this.rightCode8Label = new Label();
		this.rightCode8TextBox = new TextBox();
		this.rightCode7Label = new Label();
		this.rightCode7TextBox = new TextBox();
		this.rightCode6Label = new Label();
		this.rightCode6TextBox = new TextBox();
		this.rightCode5Label = new Label();
		this.rightCode5TextBox = new TextBox();
		this.rightCode4Label = new Label();
		this.rightCode4TextBox = new TextBox();
		this.rightCode3Label = new Label();
		this.rightCode3TextBox = new TextBox();
		this.rightCode2Label = new Label();
		this.rightCode2TextBox = new TextBox();
		this.rightCode1Label = new Label();
		this.rightCode1TextBox = new TextBox();
		this.leftCode1Label = new Label();
		this.leftCode1TextBox = new TextBox();
		this.leftCode10Label = new Label();
		this.leftCode10TextBox = new TextBox();
		this.leftCode9Label = new Label();
		this.leftCode9TextBox = new TextBox();
		this.leftCode8Label = new Label();
		this.leftCode8TextBox = new TextBox();
		this.leftCode7Label = new Label();
		this.leftCode7TextBox = new TextBox();
		this.leftCode6Label = new Label();
		this.leftCode6TextBox = new TextBox();
		this.leftCode5Label = new Label();
		this.leftCode5TextBox = new TextBox();
		this.leftCode4Label = new Label();
		this.leftCode4TextBox = new TextBox();
		this.leftCode3Label = new Label();
		this.leftCode3TextBox = new TextBox();
		this.leftCode2Label = new Label();
		this.leftCode2TextBox = new TextBox();
		((ISupportInitialize)this.ttlHoursUpDown).BeginInit();
		this.cacheModeGroupBox.SuspendLayout();
		this.intervalsGroupBox.SuspendLayout();
		((ISupportInitialize)this.expiryHoursUpDown).BeginInit();
		((ISupportInitialize)this.refreshHoursUpDown).BeginInit();
		((ISupportInitialize)this.retryCountUpDown).BeginInit();
		this.lifetimeGroupBox.SuspendLayout();
		((ISupportInitialize)this.concurrencyUpDown).BeginInit();
		((ISupportInitialize)this.lifetimeHoursUpDown).BeginInit();
		this.tabControl.SuspendLayout();
		this.generalTabPage.SuspendLayout();
		this.timesTabPage.SuspendLayout();
		this.logTabPage.SuspendLayout();
		this.connectionTabPage.SuspendLayout();
		this.serverPanel.SuspendLayout();
		this.protocolGroupBox.SuspendLayout();
		this.titleTabPage.SuspendLayout();
		this.codesTabPage.SuspendLayout();
		this.SuspendLayout();
		// 
		// okButton
		// 
		this.okButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
		this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
		this.okButton.Location = new Point(485, 391);
		this.okButton.Margin = new Padding(4, 4, 4, 4);
		this.okButton.Name = StringResources.esp(563547329);
		this.okButton.Size = new Size(100, 28);
		this.okButton.TabIndex = 1;
		this.okButton.Text = StringResources.esp(563570978);
		this.okButton.UseVisualStyleBackColor = true;
		this.okButton.Click += new EventHandler(this.OK_Click);
		// 
		// cancelButton
		// 
		this.cancelButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
		this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
		this.cancelButton.Location = new Point(593, 391);
		this.cancelButton.Margin = new Padding(4, 4, 4, 4);
		this.cancelButton.Name = StringResources.esp(563570589);
		this.cancelButton.Size = new Size(100, 28);
		this.cancelButton.TabIndex = 0;
		this.cancelButton.Text = StringResources.esp(563570573);
		this.cancelButton.UseVisualStyleBackColor = true;
		// 
		// ttlHoursLabel
		// 
		this.ttlHoursLabel.AutoSize = true;
		this.ttlHoursLabel.Location = new Point(8, 111);
		this.ttlHoursLabel.Margin = new Padding(4, 0, 4, 0);
		this.ttlHoursLabel.Name = StringResources.esp(563570047);
		this.ttlHoursLabel.Size = new Size(441, 17);
		this.ttlHoursLabel.TabIndex = 2;
		this.ttlHoursLabel.Text = StringResources.esp(563440778);
		// 
		// ttlHoursUpDown
		// 
		this.ttlHoursUpDown.Location = new Point(505, 108);
		this.ttlHoursUpDown.Margin = new Padding(4, 4, 4, 4);
		this.ttlHoursUpDown.Maximum = new decimal(new int[] { 24, 0, 0, 0 });
		this.ttlHoursUpDown.Name = StringResources.esp(563441125);
		this.ttlHoursUpDown.Size = new Size(87, 22);
		this.ttlHoursUpDown.TabIndex = 2;
		// 
		// defaultsButton
		// 
		this.defaultsButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
		this.defaultsButton.Location = new Point(161, 391);
		this.defaultsButton.Margin = new Padding(4, 4, 4, 4);
		this.defaultsButton.Name = StringResources.esp(563441117);
		this.defaultsButton.Size = new Size(179, 28);
		this.defaultsButton.TabIndex = 7;
		this.defaultsButton.Text = StringResources.esp(563441102);
		this.defaultsButton.UseVisualStyleBackColor = true;
		this.defaultsButton.Click += new EventHandler(this.Default_Click);
		// 
		// cacheEnabledCheckBox
		// 
		this.cacheEnabledCheckBox.AutoSize = true;
		this.cacheEnabledCheckBox.Checked = true;
		this.cacheEnabledCheckBox.CheckState = CheckState.Checked;
		this.cacheEnabledCheckBox.Enabled = false;
		this.cacheEnabledCheckBox.Location = new Point(12, 143);
		this.cacheEnabledCheckBox.Margin = new Padding(4, 4, 4, 4);
		this.cacheEnabledCheckBox.Name = StringResources.esp(563441041);
		this.cacheEnabledCheckBox.Size = new Size(535, 21);
		this.cacheEnabledCheckBox.TabIndex = 4;
		this.cacheEnabledCheckBox.Text = StringResources.esp(563441014);
		this.cacheEnabledCheckBox.UseVisualStyleBackColor = true;
		// 
		// diskCacheCheckBox
		// 
		this.diskCacheCheckBox.AutoSize = true;
		this.diskCacheCheckBox.Checked = true;
		this.diskCacheCheckBox.CheckState = CheckState.Checked;
		this.diskCacheCheckBox.Location = new Point(12, 171);
		this.diskCacheCheckBox.Margin = new Padding(4, 4, 4, 4);
		this.diskCacheCheckBox.Name = StringResources.esp(563441365);
		this.diskCacheCheckBox.Size = new Size(359, 21);
		this.diskCacheCheckBox.TabIndex = 5;
		this.diskCacheCheckBox.Text = StringResources.esp(563441357);
		this.diskCacheCheckBox.UseVisualStyleBackColor = true;
		// 
		// memoryCacheCheckBox
		// 
		this.memoryCacheCheckBox.AutoSize = true;
		this.memoryCacheCheckBox.Checked = true;
		this.memoryCacheCheckBox.CheckState = CheckState.Checked;
		this.memoryCacheCheckBox.Location = new Point(12, 199);
		this.memoryCacheCheckBox.Margin = new Padding(4, 4, 4, 4);
		this.memoryCacheCheckBox.Name = StringResources.esp(563441234);
		this.memoryCacheCheckBox.Size = new Size(255, 21);
		this.memoryCacheCheckBox.TabIndex = 6;
		this.memoryCacheCheckBox.Text = StringResources.esp(563441216);
		this.memoryCacheCheckBox.UseVisualStyleBackColor = true;
		// 
		// previewButton
		// 
		this.previewButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
		this.previewButton.Location = new Point(20, 384);
		this.previewButton.Margin = new Padding(4, 4, 4, 4);
		this.previewButton.Name = StringResources.esp(563570638);
		this.previewButton.Size = new Size(53, 43);
		this.previewButton.TabIndex = 14;
		this.previewButton.TabStop = false;
		this.previewButton.Text = StringResources.esp(563570608);
		this.previewButton.UseVisualStyleBackColor = true;
		this.previewButton.Click += new EventHandler(this.ShowCommunicationBuffer_Click);
		// 
		// separatorPanel
		// 
		this.separatorPanel.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
		this.separatorPanel.BorderStyle = BorderStyle.Fixed3D;
		this.separatorPanel.Location = new Point(16, 372);
		this.separatorPanel.Margin = new Padding(4, 4, 4, 4);
		this.separatorPanel.Name = StringResources.esp(563511872);
		this.separatorPanel.Size = new Size(676, 4);
		this.separatorPanel.TabIndex = 15;
		// 
		// cacheModeGroupBox
		// 
		this.cacheModeGroupBox.Controls.Add(this.secondaryModeRadioButton);
		this.cacheModeGroupBox.Controls.Add(this.primaryModeRadioButton);
		this.cacheModeGroupBox.Location = new Point(8, 7);
		this.cacheModeGroupBox.Margin = new Padding(4, 4, 4, 4);
		this.cacheModeGroupBox.Name = StringResources.esp(563441651);
		this.cacheModeGroupBox.Padding = new Padding(4, 4, 4, 4);
		this.cacheModeGroupBox.Size = new Size(644, 87);
		this.cacheModeGroupBox.TabIndex = 16;
		this.cacheModeGroupBox.TabStop = false;
		this.cacheModeGroupBox.Text = StringResources.esp(563441641);
		// 
		// secondaryModeRadioButton
		// 
		this.secondaryModeRadioButton.AutoSize = true;
		this.secondaryModeRadioButton.Location = new Point(28, 52);
		this.secondaryModeRadioButton.Margin = new Padding(4, 4, 4, 4);
		this.secondaryModeRadioButton.Name = StringResources.esp(563441609);
		this.secondaryModeRadioButton.Size = new Size(344, 21);
		this.secondaryModeRadioButton.TabIndex = 1;
		this.secondaryModeRadioButton.Text = StringResources.esp(563441574);
		this.secondaryModeRadioButton.UseVisualStyleBackColor = true;
		// 
		// primaryModeRadioButton
		// 
		this.primaryModeRadioButton.AutoSize = true;
		this.primaryModeRadioButton.Checked = true;
		this.primaryModeRadioButton.Location = new Point(28, 23);
		this.primaryModeRadioButton.Margin = new Padding(4, 4, 4, 4);
		this.primaryModeRadioButton.Name = StringResources.esp(563441473);
		this.primaryModeRadioButton.Size = new Size(315, 21);
		this.primaryModeRadioButton.TabIndex = 0;
		this.primaryModeRadioButton.TabStop = true;
		this.primaryModeRadioButton.Text = StringResources.esp(563441469);
		this.primaryModeRadioButton.UseVisualStyleBackColor = true;
		// 
		// intervalsGroupBox
		// 
		this.intervalsGroupBox.Controls.Add(this.expiryHoursUpDown);
		this.intervalsGroupBox.Controls.Add(this.refreshHoursUpDown);
		this.intervalsGroupBox.Controls.Add(this.retryCountUpDown);
		this.intervalsGroupBox.Controls.Add(this.expiryHoursLabel);
		this.intervalsGroupBox.Controls.Add(this.refreshHoursLabel);
		this.intervalsGroupBox.Controls.Add(this.retryCountLabel);
		this.intervalsGroupBox.Location = new Point(8, 123);
		this.intervalsGroupBox.Margin = new Padding(4, 4, 4, 4);
		this.intervalsGroupBox.Name = StringResources.esp(563439824);
		this.intervalsGroupBox.Padding = new Padding(4, 4, 4, 4);
		this.intervalsGroupBox.Size = new Size(644, 137);
		this.intervalsGroupBox.TabIndex = 21;
		this.intervalsGroupBox.TabStop = false;
		this.intervalsGroupBox.Text = StringResources.esp(563439809);
		// 
		// expiryHoursUpDown
		// 
		this.expiryHoursUpDown.Location = new Point(493, 94);
		this.expiryHoursUpDown.Margin = new Padding(4, 4, 4, 4);
		this.expiryHoursUpDown.Maximum = new decimal(new int[] { 23, 0, 0, 0 });
		this.expiryHoursUpDown.Name = StringResources.esp(563439803);
		this.expiryHoursUpDown.Size = new Size(87, 22);
		this.expiryHoursUpDown.TabIndex = 27;
		// 
		// refreshHoursUpDown
		// 
		this.refreshHoursUpDown.Location = new Point(493, 62);
		this.refreshHoursUpDown.Margin = new Padding(4, 4, 4, 4);
		this.refreshHoursUpDown.Maximum = new decimal(new int[] { 23, 0, 0, 0 });
		this.refreshHoursUpDown.Name = StringResources.esp(563439774);
		this.refreshHoursUpDown.Size = new Size(87, 22);
		this.refreshHoursUpDown.TabIndex = 26;
		// 
		// retryCountUpDown
		// 
		this.retryCountUpDown.Location = new Point(493, 30);
		this.retryCountUpDown.Margin = new Padding(4, 4, 4, 4);
		this.retryCountUpDown.Maximum = new decimal(new int[] { 31, 0, 0, 0 });
		this.retryCountUpDown.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
		this.retryCountUpDown.Name = StringResources.esp(563439730);
		this.retryCountUpDown.Size = new Size(87, 22);
		this.retryCountUpDown.TabIndex = 25;
		this.retryCountUpDown.Value = new decimal(new int[] { 1, 0, 0, 0 });
		// 
		// expiryHoursLabel
		// 
		this.expiryHoursLabel.AutoSize = true;
		this.expiryHoursLabel.Location = new Point(19, 96);
		this.expiryHoursLabel.Margin = new Padding(4, 0, 4, 0);
		this.expiryHoursLabel.Name = StringResources.esp(563555306);
		this.expiryHoursLabel.Size = new Size(229, 17);
		this.expiryHoursLabel.TabIndex = 0;
		this.expiryHoursLabel.Text = StringResources.esp(563439696);
		// 
		// refreshHoursLabel
		// 
		this.refreshHoursLabel.AutoSize = true;
		this.refreshHoursLabel.Location = new Point(19, 64);
		this.refreshHoursLabel.Margin = new Padding(4, 0, 4, 0);
		this.refreshHoursLabel.Name = StringResources.esp(563553626);
		this.refreshHoursLabel.Size = new Size(229, 17);
		this.refreshHoursLabel.TabIndex = 0;
		this.refreshHoursLabel.Text = StringResources.esp(563439623);
		// 
		// retryCountLabel
		// 
		this.retryCountLabel.AutoSize = true;
		this.retryCountLabel.Location = new Point(19, 32);
		this.retryCountLabel.Margin = new Padding(4, 0, 4, 0);
		this.retryCountLabel.Name = StringResources.esp(563567562);
		this.retryCountLabel.Size = new Size(271, 17);
		this.retryCountLabel.TabIndex = 0;
		this.retryCountLabel.Text = StringResources.esp(563440078);
		// 
		// lifetimeGroupBox
		// 
		this.lifetimeGroupBox.Controls.Add(this.concurrencyUpDown);
		this.lifetimeGroupBox.Controls.Add(this.concurrencyLabel);
		this.lifetimeGroupBox.Controls.Add(this.lifetimeHoursUpDown);
		this.lifetimeGroupBox.Controls.Add(this.lifetimeHoursLabel);
		this.lifetimeGroupBox.Location = new Point(8, 7);
		this.lifetimeGroupBox.Margin = new Padding(4, 4, 4, 4);
		this.lifetimeGroupBox.Name = StringResources.esp(563439975);
		this.lifetimeGroupBox.Padding = new Padding(4, 4, 4, 4);
		this.lifetimeGroupBox.Size = new Size(648, 108);
		this.lifetimeGroupBox.TabIndex = 20;
		this.lifetimeGroupBox.TabStop = false;
		this.lifetimeGroupBox.Text = StringResources.esp(563439958);
		// 
		// concurrencyUpDown
		// 
		this.concurrencyUpDown.Location = new Point(493, 33);
		this.concurrencyUpDown.Margin = new Padding(4, 4, 4, 4);
		this.concurrencyUpDown.Maximum = new decimal(new int[] { 6, 0, 0, 0 });
		this.concurrencyUpDown.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
		this.concurrencyUpDown.Name = StringResources.esp(563439911);
		this.concurrencyUpDown.Size = new Size(87, 22);
		this.concurrencyUpDown.TabIndex = 23;
		this.concurrencyUpDown.Value = new decimal(new int[] { 1, 0, 0, 0 });
		// 
		// concurrencyLabel
		// 
		this.concurrencyLabel.AutoSize = true;
		this.concurrencyLabel.Location = new Point(19, 36);
		this.concurrencyLabel.Margin = new Padding(4, 0, 4, 0);
		this.concurrencyLabel.Name = StringResources.esp(563555269);
		this.concurrencyLabel.Size = new Size(289, 17);
		this.concurrencyLabel.TabIndex = 0;
		this.concurrencyLabel.Text = StringResources.esp(563439873);
		// 
		// lifetimeHoursUpDown
		// 
		this.lifetimeHoursUpDown.Location = new Point(493, 66);
		this.lifetimeHoursUpDown.Margin = new Padding(4, 4, 4, 4);
		this.lifetimeHoursUpDown.Maximum = new decimal(new int[] { 23, 0, 0, 0 });
		this.lifetimeHoursUpDown.Name = StringResources.esp(563440290);
		this.lifetimeHoursUpDown.Size = new Size(87, 22);
		this.lifetimeHoursUpDown.TabIndex = 24;
		// 
		// lifetimeHoursLabel
		// 
		this.lifetimeHoursLabel.AutoSize = true;
		this.lifetimeHoursLabel.Location = new Point(19, 69);
		this.lifetimeHoursLabel.Margin = new Padding(4, 0, 4, 0);
		this.lifetimeHoursLabel.Name = StringResources.esp(563553658);
		this.lifetimeHoursLabel.Size = new Size(424, 17);
		this.lifetimeHoursLabel.TabIndex = 0;
		this.lifetimeHoursLabel.Text = StringResources.esp(563440247);
		// 
		// tabControl
		// 
		this.tabControl.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
		this.tabControl.Controls.Add(this.generalTabPage);
		this.tabControl.Controls.Add(this.timesTabPage);
		this.tabControl.Controls.Add(this.logTabPage);
		this.tabControl.Controls.Add(this.connectionTabPage);
		this.tabControl.Controls.Add(this.titleTabPage);
		this.tabControl.Controls.Add(this.codesTabPage);
		this.tabControl.Location = new Point(16, 15);
		this.tabControl.Margin = new Padding(4, 4, 4, 4);
		this.tabControl.Name = StringResources.esp(563440626);
		this.tabControl.SelectedIndex = 0;
		this.tabControl.Size = new Size(677, 346);
		this.tabControl.TabIndex = 22;
		// 
		// generalTabPage
		// 
		this.generalTabPage.Controls.Add(this.cacheModeGroupBox);
		this.generalTabPage.Controls.Add(this.ttlHoursLabel);
		this.generalTabPage.Controls.Add(this.ttlHoursUpDown);
		this.generalTabPage.Controls.Add(this.cacheEnabledCheckBox);
		this.generalTabPage.Controls.Add(this.diskCacheCheckBox);
		this.generalTabPage.Controls.Add(this.memoryCacheCheckBox);
		this.generalTabPage.Location = new Point(4, 25);
		this.generalTabPage.Margin = new Padding(4, 4, 4, 4);
		this.generalTabPage.Name = StringResources.esp(563440609);
		this.generalTabPage.Padding = new Padding(4, 4, 4, 4);
		this.generalTabPage.Size = new Size(669, 317);
		this.generalTabPage.TabIndex = 0;
		this.generalTabPage.Text = StringResources.esp(563440594);
		this.generalTabPage.UseVisualStyleBackColor = true;
		// 
		// timesTabPage
		// 
		this.timesTabPage.Controls.Add(this.lifetimeGroupBox);
		this.timesTabPage.Controls.Add(this.intervalsGroupBox);
		this.timesTabPage.Location = new Point(4, 25);
		this.timesTabPage.Margin = new Padding(4, 4, 4, 4);
		this.timesTabPage.Name = StringResources.esp(563440581);
		this.timesTabPage.Padding = new Padding(4, 4, 4, 4);
		this.timesTabPage.Size = new Size(669, 317);
		this.timesTabPage.TabIndex = 1;
		this.timesTabPage.Text = StringResources.esp(563556392);
		this.timesTabPage.UseVisualStyleBackColor = true;
		// 
		// logTabPage
		// 
		this.logTabPage.Controls.Add(this.debugCheckBox);
		this.logTabPage.Controls.Add(this.errorCheckBox);
		this.logTabPage.Controls.Add(this.warnCheckBox);
		this.logTabPage.Controls.Add(this.traceCheckBox);
		this.logTabPage.Controls.Add(this.verboseCheckBox);
		this.logTabPage.Location = new Point(4, 25);
		this.logTabPage.Margin = new Padding(4, 4, 4, 4);
		this.logTabPage.Name = StringResources.esp(563440566);
		this.logTabPage.Padding = new Padding(4, 4, 4, 4);
		this.logTabPage.Size = new Size(669, 317);
		this.logTabPage.TabIndex = 2;
		this.logTabPage.Text = StringResources.esp(563440551);
		this.logTabPage.UseVisualStyleBackColor = true;
		// 
		// debugCheckBox
		// 
		this.debugCheckBox.AutoSize = true;
		this.debugCheckBox.Location = new Point(21, 75);
		this.debugCheckBox.Margin = new Padding(4, 4, 4, 4);
		this.debugCheckBox.Name = StringResources.esp(563440538);
		this.debugCheckBox.Size = new Size(480, 21);
		this.debugCheckBox.TabIndex = 2;
		this.debugCheckBox.Text = StringResources.esp(563440487);
		this.debugCheckBox.UseVisualStyleBackColor = true;
		// 
		// errorCheckBox
		// 
		this.errorCheckBox.AutoSize = true;
		this.errorCheckBox.Location = new Point(21, 132);
		this.errorCheckBox.Margin = new Padding(4, 4, 4, 4);
		this.errorCheckBox.Name = StringResources.esp(563442900);
		this.errorCheckBox.Size = new Size(481, 21);
		this.errorCheckBox.TabIndex = 4;
		this.errorCheckBox.Text = StringResources.esp(563442875);
		this.errorCheckBox.UseVisualStyleBackColor = true;
		// 
		// warnCheckBox
		// 
		this.warnCheckBox.AutoSize = true;
		this.warnCheckBox.Location = new Point(21, 103);
		this.warnCheckBox.Margin = new Padding(4, 4, 4, 4);
		this.warnCheckBox.Name = StringResources.esp(563442734);
		this.warnCheckBox.Size = new Size(490, 21);
		this.warnCheckBox.TabIndex = 3;
		this.warnCheckBox.Text = StringResources.esp(563442701);
		this.warnCheckBox.UseVisualStyleBackColor = true;
		// 
		// traceCheckBox
		// 
		this.traceCheckBox.AutoSize = true;
		this.traceCheckBox.Location = new Point(21, 47);
		this.traceCheckBox.Margin = new Padding(4, 4, 4, 4);
		this.traceCheckBox.Name = StringResources.esp(563443070);
		this.traceCheckBox.Size = new Size(524, 21);
		this.traceCheckBox.TabIndex = 1;
		this.traceCheckBox.Text = StringResources.esp(563443039);
		this.traceCheckBox.UseVisualStyleBackColor = true;
		// 
		// verboseCheckBox
		// 
		this.verboseCheckBox.AutoSize = true;
		this.verboseCheckBox.Location = new Point(21, 18);
		this.verboseCheckBox.Margin = new Padding(4, 4, 4, 4);
		this.verboseCheckBox.Name = StringResources.esp(563443376);
		this.verboseCheckBox.Size = new Size(516, 21);
		this.verboseCheckBox.TabIndex = 0;
		this.verboseCheckBox.Text = StringResources.esp(563443347);
		this.verboseCheckBox.UseVisualStyleBackColor = true;
		// 
		// connectionTabPage
		// 
		this.connectionTabPage.Controls.Add(this.serverPanel);
		this.connectionTabPage.Controls.Add(this.protocolGroupBox);
		this.connectionTabPage.Location = new Point(4, 25);
		this.connectionTabPage.Margin = new Padding(4, 4, 4, 4);
		this.connectionTabPage.Name = StringResources.esp(563443212);
		this.connectionTabPage.Padding = new Padding(4, 4, 4, 4);
		this.connectionTabPage.Size = new Size(669, 317);
		this.connectionTabPage.TabIndex = 5;
		this.connectionTabPage.Text = StringResources.esp(563443709);
		this.connectionTabPage.UseVisualStyleBackColor = true;
		// 
		// serverPanel
		// 
		this.serverPanel.BorderStyle = BorderStyle.FixedSingle;
		this.serverPanel.Controls.Add(this.portTextBox);
		this.serverPanel.Controls.Add(this.portLabel);
		this.serverPanel.Controls.Add(this.passwordTextBox);
		this.serverPanel.Controls.Add(this.passwordLabel);
		this.serverPanel.Controls.Add(this.userTextBox);
		this.serverPanel.Controls.Add(this.userLabel);
		this.serverPanel.Controls.Add(this.hostTextBox);
		this.serverPanel.Controls.Add(this.hostLabel);
		this.serverPanel.Controls.Add(this.addressTextBox);
		this.serverPanel.Controls.Add(this.addressLabel);
		this.serverPanel.Enabled = false;
		this.serverPanel.Location = new Point(8, 123);
		this.serverPanel.Margin = new Padding(4, 4, 4, 4);
		this.serverPanel.Name = StringResources.esp(563443690);
		this.serverPanel.Size = new Size(650, 183);
		this.serverPanel.TabIndex = 4;
		// 
		// portTextBox
		// 
		this.portTextBox.Location = new Point(157, 78);
		this.portTextBox.Margin = new Padding(4, 4, 4, 4);
		this.portTextBox.Name = StringResources.esp(563443654);
		this.portTextBox.Size = new Size(485, 22);
		this.portTextBox.TabIndex = 7;
		// 
		// portLabel
		// 
		this.portLabel.AutoSize = true;
		this.portLabel.Location = new Point(9, 81);
		this.portLabel.Margin = new Padding(4, 0, 4, 0);
		this.portLabel.Name = StringResources.esp(563443636);
		this.portLabel.Size = new Size(38, 17);
		this.portLabel.TabIndex = 22;
		this.portLabel.Text = StringResources.esp(563555916);
		// 
		// passwordTextBox
		// 
		this.passwordTextBox.Location = new Point(157, 142);
		this.passwordTextBox.Margin = new Padding(4, 4, 4, 4);
		this.passwordTextBox.Name = StringResources.esp(563443622);
		this.passwordTextBox.PasswordChar = '*';
		this.passwordTextBox.Size = new Size(485, 22);
		this.passwordTextBox.TabIndex = 9;
		// 
		// passwordLabel
		// 
		this.passwordLabel.AutoSize = true;
		this.passwordLabel.Location = new Point(9, 145);
		this.passwordLabel.Margin = new Padding(4, 0, 4, 0);
		this.passwordLabel.Name = StringResources.esp(563443600);
		this.passwordLabel.Size = new Size(48, 17);
		this.passwordLabel.TabIndex = 24;
		this.passwordLabel.Text = StringResources.esp(563555229);
		// 
		// userTextBox
		// 
		this.userTextBox.Location = new Point(157, 110);
		this.userTextBox.Margin = new Padding(4, 4, 4, 4);
		this.userTextBox.Name = StringResources.esp(563443586);
		this.userTextBox.Size = new Size(485, 22);
		this.userTextBox.TabIndex = 8;
		// 
		// userLabel
		// 
		this.userLabel.AutoSize = true;
		this.userLabel.Location = new Point(9, 113);
		this.userLabel.Margin = new Padding(4, 0, 4, 0);
		this.userLabel.Name = StringResources.esp(563443580);
		this.userLabel.Size = new Size(134, 17);
		this.userLabel.TabIndex = 23;
		this.userLabel.Text = StringResources.esp(563555272);
		// 
		// hostTextBox
		// 
		this.hostTextBox.Location = new Point(157, 46);
		this.hostTextBox.Margin = new Padding(4, 4, 4, 4);
		this.hostTextBox.Name = StringResources.esp(563443566);
		this.hostTextBox.Size = new Size(485, 22);
		this.hostTextBox.TabIndex = 6;
		// 
		// hostLabel
		// 
		this.hostLabel.AutoSize = true;
		this.hostLabel.Location = new Point(9, 49);
		this.hostLabel.Margin = new Padding(4, 0, 4, 0);
		this.hostLabel.Name = StringResources.esp(563443526);
		this.hostLabel.Size = new Size(84, 17);
		this.hostLabel.TabIndex = 21;
		this.hostLabel.Text = StringResources.esp(563443528);
		// 
		// addressTextBox
		// 
		this.addressTextBox.Location = new Point(157, 14);
		this.addressTextBox.Margin = new Padding(4, 4, 4, 4);
		this.addressTextBox.Name = StringResources.esp(563443493);
		this.addressTextBox.Size = new Size(485, 22);
		this.addressTextBox.TabIndex = 5;
		// 
		// addressLabel
		// 
		this.addressLabel.AutoSize = true;
		this.addressLabel.Location = new Point(9, 17);
		this.addressLabel.Margin = new Padding(4, 0, 4, 0);
		this.addressLabel.Name = StringResources.esp(563443485);
		this.addressLabel.Size = new Size(103, 17);
		this.addressLabel.TabIndex = 20;
		this.addressLabel.Text = StringResources.esp(563443471);
		// 
		// protocolGroupBox
		// 
		this.protocolGroupBox.Controls.Add(this.relayProtocolRadioButton);
		this.protocolGroupBox.Controls.Add(this.customProtocolRadioButton);
		this.protocolGroupBox.Controls.Add(this.noneProtocolRadioButton);
		this.protocolGroupBox.Location = new Point(8, 7);
		this.protocolGroupBox.Margin = new Padding(4, 4, 4, 4);
		this.protocolGroupBox.Name = StringResources.esp(563441900);
		this.protocolGroupBox.Padding = new Padding(4, 4, 4, 4);
		this.protocolGroupBox.Size = new Size(651, 108);
		this.protocolGroupBox.TabIndex = 0;
		this.protocolGroupBox.TabStop = false;
		this.protocolGroupBox.Text = StringResources.esp(563441880);
		// 
		// relayProtocolRadioButton
		// 
		this.relayProtocolRadioButton.AutoSize = true;
		this.relayProtocolRadioButton.Location = new Point(15, 80);
		this.relayProtocolRadioButton.Margin = new Padding(4, 4, 4, 4);
		this.relayProtocolRadioButton.Name = StringResources.esp(563441855);
		this.relayProtocolRadioButton.Size = new Size(282, 21);
		this.relayProtocolRadioButton.TabIndex = 3;
		this.relayProtocolRadioButton.TabStop = true;
		this.relayProtocolRadioButton.Text = StringResources.esp(563441812);
		this.relayProtocolRadioButton.UseVisualStyleBackColor = true;
		this.relayProtocolRadioButton.CheckedChanged += new EventHandler(this.RelayProtocol_CheckedChanged);
		// 
		// customProtocolRadioButton
		// 
		this.customProtocolRadioButton.AutoSize = true;
		this.customProtocolRadioButton.Location = new Point(15, 52);
		this.customProtocolRadioButton.Margin = new Padding(4, 4, 4, 4);
		this.customProtocolRadioButton.Name = StringResources.esp(563441741);
		this.customProtocolRadioButton.Size = new Size(315, 21);
		this.customProtocolRadioButton.TabIndex = 2;
		this.customProtocolRadioButton.TabStop = true;
		this.customProtocolRadioButton.Text = StringResources.esp(563441721);
		this.customProtocolRadioButton.UseVisualStyleBackColor = true;
		this.customProtocolRadioButton.CheckedChanged += new EventHandler(this.CustomProtocol_CheckedChanged);
		// 
		// noneProtocolRadioButton
		// 
		this.noneProtocolRadioButton.AutoSize = true;
		this.noneProtocolRadioButton.Checked = true;
		this.noneProtocolRadioButton.Location = new Point(15, 23);
		this.noneProtocolRadioButton.Margin = new Padding(4, 4, 4, 4);
		this.noneProtocolRadioButton.Name = StringResources.esp(563442140);
		this.noneProtocolRadioButton.Size = new Size(317, 21);
		this.noneProtocolRadioButton.TabIndex = 1;
		this.noneProtocolRadioButton.TabStop = true;
		this.noneProtocolRadioButton.Text = StringResources.esp(563442121);
		this.noneProtocolRadioButton.UseVisualStyleBackColor = true;
		this.noneProtocolRadioButton.CheckedChanged += new EventHandler(this.ServerRadioButton_CheckedChanged);
		// 
		// titleTabPage
		// 
		this.titleTabPage.Controls.Add(this.titleLabel);
		this.titleTabPage.Controls.Add(this.titleTextBox);
		this.titleTabPage.Location = new Point(4, 25);
		this.titleTabPage.Margin = new Padding(4, 4, 4, 4);
		this.titleTabPage.Name = StringResources.esp(563442073);
		this.titleTabPage.Padding = new Padding(4, 4, 4, 4);
		this.titleTabPage.Size = new Size(669, 317);
		this.titleTabPage.TabIndex = 3;
		this.titleTabPage.Text = StringResources.esp(563442058);
		this.titleTabPage.UseVisualStyleBackColor = true;
		// 
		// titleLabel
		// 
		this.titleLabel.AutoSize = true;
		this.titleLabel.Location = new Point(8, 11);
		this.titleLabel.Margin = new Padding(4, 0, 4, 0);
		this.titleLabel.Name = StringResources.esp(563567391);
		this.titleLabel.Size = new Size(88, 17);
		this.titleLabel.TabIndex = 1;
		this.titleLabel.Text = StringResources.esp(563442046);
		// 
		// titleTextBox
		// 
		this.titleTextBox.Location = new Point(105, 7);
		this.titleTextBox.Margin = new Padding(4, 4, 4, 4);
		this.titleTextBox.MaxLength = 96;
		this.titleTextBox.Name = StringResources.esp(563442027);
		this.titleTextBox.Size = new Size(552, 22);
		this.titleTextBox.TabIndex = 0;
		// 
		// codesTabPage
		// 
		this.codesTabPage.Controls.Add(this.rightCode10Label);
		this.codesTabPage.Controls.Add(this.rightCode10TextBox);
		this.codesTabPage.Controls.Add(this.rightCode9Label);
		this.codesTabPage.Controls.Add(this.rightCode9TextBox);
		this.codesTabPage.Controls.Add(this.rightCode8Label);
		this.codesTabPage.Controls.Add(this.rightCode8TextBox);
		this.codesTabPage.Controls.Add(this.rightCode7Label);
		this.codesTabPage.Controls.Add(this.rightCode7TextBox);
		this.codesTabPage.Controls.Add(this.rightCode6Label);
		this.codesTabPage.Controls.Add(this.rightCode6TextBox);
		this.codesTabPage.Controls.Add(this.rightCode5Label);
		this.codesTabPage.Controls.Add(this.rightCode5TextBox);
		this.codesTabPage.Controls.Add(this.rightCode4Label);
		this.codesTabPage.Controls.Add(this.rightCode4TextBox);
		this.codesTabPage.Controls.Add(this.rightCode3Label);
		this.codesTabPage.Controls.Add(this.rightCode3TextBox);
		this.codesTabPage.Controls.Add(this.rightCode2Label);
		this.codesTabPage.Controls.Add(this.rightCode2TextBox);
		this.codesTabPage.Controls.Add(this.rightCode1Label);
		this.codesTabPage.Controls.Add(this.rightCode1TextBox);
		this.codesTabPage.Controls.Add(this.leftCode1Label);
		this.codesTabPage.Controls.Add(this.leftCode1TextBox);
		this.codesTabPage.Controls.Add(this.leftCode10Label);
		this.codesTabPage.Controls.Add(this.leftCode10TextBox);
		this.codesTabPage.Controls.Add(this.leftCode9Label);
		this.codesTabPage.Controls.Add(this.leftCode9TextBox);
		this.codesTabPage.Controls.Add(this.leftCode8Label);
		this.codesTabPage.Controls.Add(this.leftCode8TextBox);
		this.codesTabPage.Controls.Add(this.leftCode7Label);
		this.codesTabPage.Controls.Add(this.leftCode7TextBox);
		this.codesTabPage.Controls.Add(this.leftCode6Label);
		this.codesTabPage.Controls.Add(this.leftCode6TextBox);
		this.codesTabPage.Controls.Add(this.leftCode5Label);
		this.codesTabPage.Controls.Add(this.leftCode5TextBox);
		this.codesTabPage.Controls.Add(this.leftCode4Label);
		this.codesTabPage.Controls.Add(this.leftCode4TextBox);
		this.codesTabPage.Controls.Add(this.leftCode3Label);
		this.codesTabPage.Controls.Add(this.leftCode3TextBox);
		this.codesTabPage.Controls.Add(this.leftCode2Label);
		this.codesTabPage.Controls.Add(this.leftCode2TextBox);
		this.codesTabPage.Location = new Point(4, 25);
		this.codesTabPage.Margin = new Padding(4, 4, 4, 4);
		this.codesTabPage.Name = StringResources.esp(563441988);
		this.codesTabPage.Padding = new Padding(4, 4, 4, 4);
		this.codesTabPage.Size = new Size(669, 317);
		this.codesTabPage.TabIndex = 4;
		this.codesTabPage.Text = StringResources.esp(563441973);
		this.codesTabPage.UseVisualStyleBackColor = true;
		// 
		// rightCode10Label
		// 
		this.rightCode10Label.AutoSize = true;
		this.rightCode10Label.Location = new Point(391, 279);
		this.rightCode10Label.Margin = new Padding(4, 0, 4, 0);
		this.rightCode10Label.Name = StringResources.esp(563441959);
		this.rightCode10Label.Size = new Size(127, 17);
		this.rightCode10Label.TabIndex = 39;
		this.rightCode10Label.Text = StringResources.esp(563441961);
		// 
		// rightCode10TextBox
		// 
		this.rightCode10TextBox.BorderStyle = BorderStyle.FixedSingle;
		this.rightCode10TextBox.Location = new Point(345, 277);
		this.rightCode10TextBox.Margin = new Padding(4, 4, 4, 4);
		this.rightCode10TextBox.MaxLength = 2;
		this.rightCode10TextBox.Name = StringResources.esp(563442430);
		this.rightCode10TextBox.Size = new Size(37, 22);
		this.rightCode10TextBox.TabIndex = 38;
		this.rightCode10TextBox.TextAlign = HorizontalAlignment.Center;
		// 
		// rightCode9Label
		// 
		this.rightCode9Label.AutoSize = true;
		this.rightCode9Label.Location = new Point(391, 250);
		this.rightCode9Label.Margin = new Padding(4, 0, 4, 0);
		this.rightCode9Label.Name = StringResources.esp(563442388);
		this.rightCode9Label.Size = new Size(114, 17);
		this.rightCode9Label.TabIndex = 37;
		this.rightCode9Label.Text = StringResources.esp(563442374);
		// 
		// rightCode9TextBox
		// 
		this.rightCode9TextBox.BorderStyle = BorderStyle.FixedSingle;
		this.rightCode9TextBox.Location = new Point(345, 247);
		this.rightCode9TextBox.Margin = new Padding(4, 4, 4, 4);
		this.rightCode9TextBox.MaxLength = 2;
		this.rightCode9TextBox.Name = StringResources.esp(563442337);
		this.rightCode9TextBox.Size = new Size(37, 22);
		this.rightCode9TextBox.TabIndex = 36;
		this.rightCode9TextBox.TextAlign = HorizontalAlignment.Center;
		// 
		// rightCode8Label
		// 
		this.rightCode8Label.AutoSize = true;
		this.rightCode8Label.Location = new Point(391, 220);
		this.rightCode8Label.Margin = new Padding(4, 0, 4, 0);
		this.rightCode8Label.Name = StringResources.esp(563442330);
		this.rightCode8Label.Size = new Size(87, 17);
		this.rightCode8Label.TabIndex = 35;
		this.rightCode8Label.Text = StringResources.esp(563442316);
		// 
		// rightCode8TextBox
		// 
		this.rightCode8TextBox.BorderStyle = BorderStyle.FixedSingle;
		this.rightCode8TextBox.Location = new Point(345, 218);
		this.rightCode8TextBox.Margin = new Padding(4, 4, 4, 4);
		this.rightCode8TextBox.MaxLength = 2;
		this.rightCode8TextBox.Name = StringResources.esp(563442285);
		this.rightCode8TextBox.Size = new Size(37, 22);
		this.rightCode8TextBox.TabIndex = 34;
		this.rightCode8TextBox.TextAlign = HorizontalAlignment.Center;
		// 
		// rightCode7Label
		// 
		this.rightCode7Label.AutoSize = true;
		this.rightCode7Label.Location = new Point(391, 191);
		this.rightCode7Label.Margin = new Padding(4, 0, 4, 0);
		this.rightCode7Label.Name = StringResources.esp(563442264);
		this.rightCode7Label.Size = new Size(45, 17);
		this.rightCode7Label.TabIndex = 33;
		this.rightCode7Label.Text = StringResources.esp(563442250);
		// 
		// rightCode7TextBox
		// 
		this.rightCode7TextBox.BorderStyle = BorderStyle.FixedSingle;
		this.rightCode7TextBox.Location = new Point(345, 188);
		this.rightCode7TextBox.Margin = new Padding(4, 4, 4, 4);
		this.rightCode7TextBox.MaxLength = 2;
		this.rightCode7TextBox.Name = StringResources.esp(563442233);
		this.rightCode7TextBox.Size = new Size(37, 22);
		this.rightCode7TextBox.TabIndex = 32;
		this.rightCode7TextBox.TextAlign = HorizontalAlignment.Center;
		// 
		// rightCode6Label
		// 
		this.rightCode6Label.AutoSize = true;
		this.rightCode6Label.Location = new Point(391, 161);
		this.rightCode6Label.Margin = new Padding(4, 0, 4, 0);
		this.rightCode6Label.Name = StringResources.esp(563442218);
		this.rightCode6Label.Size = new Size(146, 17);
		this.rightCode6Label.TabIndex = 31;
		this.rightCode6Label.Text = StringResources.esp(563442204);
		// 
		// rightCode6TextBox
		// 
		this.rightCode6TextBox.BorderStyle = BorderStyle.FixedSingle;
		this.rightCode6TextBox.Location = new Point(345, 159);
		this.rightCode6TextBox.Margin = new Padding(4, 4, 4, 4);
		this.rightCode6TextBox.MaxLength = 2;
		this.rightCode6TextBox.Name = StringResources.esp(563442672);
		this.rightCode6TextBox.Size = new Size(37, 22);
		this.rightCode6TextBox.TabIndex = 30;
		this.rightCode6TextBox.TextAlign = HorizontalAlignment.Center;
		// 
		// rightCode5Label
		// 
		this.rightCode5Label.AutoSize = true;
		this.rightCode5Label.Location = new Point(391, 130);
		this.rightCode5Label.Margin = new Padding(4, 0, 4, 0);
		this.rightCode5Label.Name = StringResources.esp(563442642);
		this.rightCode5Label.Size = new Size(107, 17);
		this.rightCode5Label.TabIndex = 29;
		this.rightCode5Label.Text = StringResources.esp(563544742);
		// 
		// rightCode5TextBox
		// 
		this.rightCode5TextBox.BorderStyle = BorderStyle.FixedSingle;
		this.rightCode5TextBox.Location = new Point(345, 129);
		this.rightCode5TextBox.Margin = new Padding(4, 4, 4, 4);
		this.rightCode5TextBox.MaxLength = 2;
		this.rightCode5TextBox.Name = StringResources.esp(563442628);
		this.rightCode5TextBox.Size = new Size(37, 22);
		this.rightCode5TextBox.TabIndex = 28;
		this.rightCode5TextBox.TextAlign = HorizontalAlignment.Center;
		// 
		// rightCode4Label
		// 
		this.rightCode4Label.AutoSize = true;
		this.rightCode4Label.Location = new Point(391, 102);
		this.rightCode4Label.Margin = new Padding(4, 0, 4, 0);
		this.rightCode4Label.Name = StringResources.esp(563442620);
		this.rightCode4Label.Size = new Size(127, 17);
		this.rightCode4Label.TabIndex = 27;
		this.rightCode4Label.Text = StringResources.esp(563544809);
		// 
		// rightCode4TextBox
		// 
		this.rightCode4TextBox.BorderStyle = BorderStyle.FixedSingle;
		this.rightCode4TextBox.Location = new Point(345, 100);
		this.rightCode4TextBox.Margin = new Padding(4, 4, 4, 4);
		this.rightCode4TextBox.MaxLength = 2;
		this.rightCode4TextBox.Name = StringResources.esp(563442606);
		this.rightCode4TextBox.Size = new Size(37, 22);
		this.rightCode4TextBox.TabIndex = 26;
		this.rightCode4TextBox.TextAlign = HorizontalAlignment.Center;
		// 
		// rightCode3Label
		// 
		this.rightCode3Label.AutoSize = true;
		this.rightCode3Label.Location = new Point(391, 73);
		this.rightCode3Label.Margin = new Padding(4, 0, 4, 0);
		this.rightCode3Label.Name = StringResources.esp(563442563);
		this.rightCode3Label.Size = new Size(132, 17);
		this.rightCode3Label.TabIndex = 25;
		this.rightCode3Label.Text = StringResources.esp(563544329);
		// 
		// rightCode3TextBox
		// 
		this.rightCode3TextBox.BorderStyle = BorderStyle.FixedSingle;
		this.rightCode3TextBox.Location = new Point(345, 70);
		this.rightCode3TextBox.Margin = new Padding(4, 4, 4, 4);
		this.rightCode3TextBox.MaxLength = 2;
		this.rightCode3TextBox.Name = StringResources.esp(563442549);
		this.rightCode3TextBox.Size = new Size(37, 22);
		this.rightCode3TextBox.TabIndex = 24;
		this.rightCode3TextBox.TextAlign = HorizontalAlignment.Center;
		// 
		// rightCode2Label
		// 
		this.rightCode2Label.AutoSize = true;
		this.rightCode2Label.Location = new Point(391, 43);
		this.rightCode2Label.Margin = new Padding(4, 0, 4, 0);
		this.rightCode2Label.Name = StringResources.esp(563442539);
		this.rightCode2Label.Size = new Size(116, 17);
		this.rightCode2Label.TabIndex = 23;
		this.rightCode2Label.Text = StringResources.esp(563548056);
		// 
		// rightCode2TextBox
		// 
		this.rightCode2TextBox.BorderStyle = BorderStyle.FixedSingle;
		this.rightCode2TextBox.Location = new Point(345, 41);
		this.rightCode2TextBox.Margin = new Padding(4, 4, 4, 4);
		this.rightCode2TextBox.MaxLength = 2;
		this.rightCode2TextBox.Name = StringResources.esp(563442525);
		this.rightCode2TextBox.Size = new Size(37, 22);
		this.rightCode2TextBox.TabIndex = 22;
		this.rightCode2TextBox.TextAlign = HorizontalAlignment.Center;
		// 
		// rightCode1Label
		// 
		this.rightCode1Label.AutoSize = true;
		this.rightCode1Label.Location = new Point(391, 14);
		this.rightCode1Label.Margin = new Padding(4, 0, 4, 0);
		this.rightCode1Label.Name = StringResources.esp(563442485);
		this.rightCode1Label.Size = new Size(200, 17);
		this.rightCode1Label.TabIndex = 21;
		this.rightCode1Label.Text = StringResources.esp(563547725);
		// 
		// rightCode1TextBox
		// 
		this.rightCode1TextBox.BorderStyle = BorderStyle.FixedSingle;
		this.rightCode1TextBox.Location = new Point(345, 11);
		this.rightCode1TextBox.Margin = new Padding(4, 4, 4, 4);
		this.rightCode1TextBox.MaxLength = 2;
		this.rightCode1TextBox.Name = StringResources.esp(563442471);
		this.rightCode1TextBox.Size = new Size(37, 22);
		this.rightCode1TextBox.TabIndex = 20;
		this.rightCode1TextBox.TextAlign = HorizontalAlignment.Center;
		// 
		// leftCode1Label
		// 
		this.leftCode1Label.AutoSize = true;
		this.leftCode1Label.Location = new Point(60, 14);
		this.leftCode1Label.Margin = new Padding(4, 0, 4, 0);
		this.leftCode1Label.Name = StringResources.esp(563442460);
		this.leftCode1Label.Size = new Size(175, 17);
		this.leftCode1Label.TabIndex = 1;
		this.leftCode1Label.Text = StringResources.esp(563442446);
		// 
		// leftCode1TextBox
		// 
		this.leftCode1TextBox.BorderStyle = BorderStyle.FixedSingle;
		this.leftCode1TextBox.Location = new Point(15, 11);
		this.leftCode1TextBox.Margin = new Padding(4, 4, 4, 4);
		this.leftCode1TextBox.MaxLength = 2;
		this.leftCode1TextBox.Name = StringResources.esp(563444975);
		this.leftCode1TextBox.Size = new Size(37, 22);
		this.leftCode1TextBox.TabIndex = 0;
		this.leftCode1TextBox.TextAlign = HorizontalAlignment.Center;
		// 
		// leftCode10Label
		// 
		this.leftCode10Label.AutoSize = true;
		this.leftCode10Label.Location = new Point(60, 279);
		this.leftCode10Label.Margin = new Padding(4, 0, 4, 0);
		this.leftCode10Label.Name = StringResources.esp(563444946);
		this.leftCode10Label.Size = new Size(90, 17);
		this.leftCode10Label.TabIndex = 19;
		this.leftCode10Label.Text = StringResources.esp(563444932);
		// 
		// leftCode10TextBox
		// 
		this.leftCode10TextBox.BorderStyle = BorderStyle.FixedSingle;
		this.leftCode10TextBox.Location = new Point(15, 277);
		this.leftCode10TextBox.Margin = new Padding(4, 4, 4, 4);
		this.leftCode10TextBox.MaxLength = 2;
		this.leftCode10TextBox.Name = StringResources.esp(563444901);
		this.leftCode10TextBox.Size = new Size(37, 22);
		this.leftCode10TextBox.TabIndex = 18;
		this.leftCode10TextBox.TextAlign = HorizontalAlignment.Center;
		// 
		// leftCode9Label
		// 
		this.leftCode9Label.AutoSize = true;
		this.leftCode9Label.Location = new Point(60, 250);
		this.leftCode9Label.Margin = new Padding(4, 0, 4, 0);
		this.leftCode9Label.Name = StringResources.esp(563444895);
		this.leftCode9Label.Size = new Size(43, 17);
		this.leftCode9Label.TabIndex = 17;
		this.leftCode9Label.Text = StringResources.esp(563444865);
		// 
		// leftCode9TextBox
		// 
		this.leftCode9TextBox.BorderStyle = BorderStyle.FixedSingle;
		this.leftCode9TextBox.Location = new Point(15, 247);
		this.leftCode9TextBox.Margin = new Padding(4, 4, 4, 4);
		this.leftCode9TextBox.MaxLength = 2;
		this.leftCode9TextBox.Name = StringResources.esp(563444853);
		this.leftCode9TextBox.Size = new Size(37, 22);
		this.leftCode9TextBox.TabIndex = 16;
		this.leftCode9TextBox.TextAlign = HorizontalAlignment.Center;
		// 
		// leftCode8Label
		// 
		this.leftCode8Label.AutoSize = true;
		this.leftCode8Label.Location = new Point(60, 220);
		this.leftCode8Label.Margin = new Padding(4, 0, 4, 0);
		this.leftCode8Label.Name = StringResources.esp(563557805);
		this.leftCode8Label.Size = new Size(69, 17);
		this.leftCode8Label.TabIndex = 15;
		this.leftCode8Label.Text = StringResources.esp(563547741);
		// 
		// leftCode8TextBox
		// 
		this.leftCode8TextBox.BorderStyle = BorderStyle.FixedSingle;
		this.leftCode8TextBox.Location = new Point(15, 218);
		this.leftCode8TextBox.Margin = new Padding(4, 4, 4, 4);
		this.leftCode8TextBox.MaxLength = 2;
		this.leftCode8TextBox.Name = StringResources.esp(563444838);
		this.leftCode8TextBox.Size = new Size(37, 22);
		this.leftCode8TextBox.TabIndex = 14;
		this.leftCode8TextBox.TextAlign = HorizontalAlignment.Center;
		// 
		// leftCode7Label
		// 
		this.leftCode7Label.AutoSize = true;
		this.leftCode7Label.Location = new Point(60, 191);
		this.leftCode7Label.Margin = new Padding(4, 0, 4, 0);
		this.leftCode7Label.Name = StringResources.esp(563444819);
		this.leftCode7Label.Size = new Size(219, 17);
		this.leftCode7Label.TabIndex = 13;
		this.leftCode7Label.Text = StringResources.esp(563547662);
		// 
		// leftCode7TextBox
		// 
		this.leftCode7TextBox.BorderStyle = BorderStyle.FixedSingle;
		this.leftCode7TextBox.Location = new Point(15, 188);
		this.leftCode7TextBox.Margin = new Padding(4, 4, 4, 4);
		this.leftCode7TextBox.MaxLength = 2;
		this.leftCode7TextBox.Name = StringResources.esp(563444805);
		this.leftCode7TextBox.Size = new Size(37, 22);
		this.leftCode7TextBox.TabIndex = 12;
		this.leftCode7TextBox.TextAlign = HorizontalAlignment.Center;
		// 
		// leftCode6Label
		// 
		this.leftCode6Label.AutoSize = true;
		this.leftCode6Label.Location = new Point(60, 161);
		this.leftCode6Label.Margin = new Padding(4, 0, 4, 0);
		this.leftCode6Label.Name = StringResources.esp(563557754);
		this.leftCode6Label.Size = new Size(53, 17);
		this.leftCode6Label.TabIndex = 11;
		this.leftCode6Label.Text = StringResources.esp(563544675);
		// 
		// leftCode6TextBox
		// 
		this.leftCode6TextBox.BorderStyle = BorderStyle.FixedSingle;
		this.leftCode6TextBox.Location = new Point(15, 159);
		this.leftCode6TextBox.Margin = new Padding(4, 4, 4, 4);
		this.leftCode6TextBox.MaxLength = 2;
		this.leftCode6TextBox.Name = StringResources.esp(563444775);
		this.leftCode6TextBox.Size = new Size(37, 22);
		this.leftCode6TextBox.TabIndex = 10;
		this.leftCode6TextBox.TextAlign = HorizontalAlignment.Center;
		// 
		// leftCode5Label
		// 
		this.leftCode5Label.AutoSize = true;
		this.leftCode5Label.Location = new Point(60, 132);
		this.leftCode5Label.Margin = new Padding(4, 0, 4, 0);
		this.leftCode5Label.Name = StringResources.esp(563557451);
		this.leftCode5Label.Size = new Size(124, 17);
		this.leftCode5Label.TabIndex = 9;
		this.leftCode5Label.Text = StringResources.esp(563521788);
		// 
		// leftCode5TextBox
		// 
		this.leftCode5TextBox.BorderStyle = BorderStyle.FixedSingle;
		this.leftCode5TextBox.Location = new Point(15, 129);
		this.leftCode5TextBox.Margin = new Padding(4, 4, 4, 4);
		this.leftCode5TextBox.MaxLength = 2;
		this.leftCode5TextBox.Name = StringResources.esp(563444759);
		this.leftCode5TextBox.Size = new Size(37, 22);
		this.leftCode5TextBox.TabIndex = 8;
		this.leftCode5TextBox.TextAlign = HorizontalAlignment.Center;
		// 
		// leftCode4Label
		// 
		this.leftCode4Label.AutoSize = true;
		this.leftCode4Label.Location = new Point(60, 102);
		this.leftCode4Label.Margin = new Padding(4, 0, 4, 0);
		this.leftCode4Label.Name = StringResources.esp(563557437);
		this.leftCode4Label.Size = new Size(79, 17);
		this.leftCode4Label.TabIndex = 7;
		this.leftCode4Label.Text = StringResources.esp(563547771);
		// 
		// leftCode4TextBox
		// 
		this.leftCode4TextBox.BorderStyle = BorderStyle.FixedSingle;
		this.leftCode4TextBox.Location = new Point(15, 100);
		this.leftCode4TextBox.Margin = new Padding(4, 4, 4, 4);
		this.leftCode4TextBox.MaxLength = 2;
		this.leftCode4TextBox.Name = StringResources.esp(563444742);
		this.leftCode4TextBox.Size = new Size(37, 22);
		this.leftCode4TextBox.TabIndex = 6;
		this.leftCode4TextBox.TextAlign = HorizontalAlignment.Center;
		// 
		// leftCode3Label
		// 
		this.leftCode3Label.AutoSize = true;
		this.leftCode3Label.Location = new Point(60, 73);
		this.leftCode3Label.Margin = new Padding(4, 0, 4, 0);
		this.leftCode3Label.Name = StringResources.esp(563557464);
		this.leftCode3Label.Size = new Size(113, 17);
		this.leftCode3Label.TabIndex = 5;
		this.leftCode3Label.Text = StringResources.esp(563445235);
		// 
		// leftCode3TextBox
		// 
		this.leftCode3TextBox.BorderStyle = BorderStyle.FixedSingle;
		this.leftCode3TextBox.Location = new Point(15, 70);
		this.leftCode3TextBox.Margin = new Padding(4, 4, 4, 4);
		this.leftCode3TextBox.MaxLength = 2;
		this.leftCode3TextBox.Name = StringResources.esp(563445229);
		this.leftCode3TextBox.Size = new Size(37, 22);
		this.leftCode3TextBox.TabIndex = 4;
		this.leftCode3TextBox.TextAlign = HorizontalAlignment.Center;
		// 
		// leftCode2Label
		// 
		this.leftCode2Label.AutoSize = true;
		this.leftCode2Label.Location = new Point(60, 43);
		this.leftCode2Label.Margin = new Padding(4, 0, 4, 0);
		this.leftCode2Label.Name = StringResources.esp(563553390);
		this.leftCode2Label.Size = new Size(42, 17);
		this.leftCode2Label.TabIndex = 3;
		this.leftCode2Label.Text = StringResources.esp(563525076);
		// 
		// leftCode2TextBox
		// 
		this.leftCode2TextBox.BorderStyle = BorderStyle.FixedSingle;
		this.leftCode2TextBox.Location = new Point(15, 41);
		this.leftCode2TextBox.Margin = new Padding(4, 4, 4, 4);
		this.leftCode2TextBox.MaxLength = 2;
		this.leftCode2TextBox.Name = StringResources.esp(563445211);
		this.leftCode2TextBox.Size = new Size(37, 22);
		this.leftCode2TextBox.TabIndex = 2;
		this.leftCode2TextBox.TextAlign = HorizontalAlignment.Center;
		// 
		// SettingsForm
		// 
		this.AcceptButton = this.okButton;
		this.AutoScaleDimensions = new SizeF(8F, 16F);
		this.AutoScaleMode = AutoScaleMode.Font;
		this.CancelButton = this.cancelButton;
		this.ClientSize = new Size(711, 442);
		this.Controls.Add(this.tabControl);
		this.Controls.Add(this.separatorPanel);
		this.Controls.Add(this.previewButton);
		this.Controls.Add(this.defaultsButton);
		this.Controls.Add(this.cancelButton);
		this.Controls.Add(this.okButton);
		this.FormBorderStyle = FormBorderStyle.FixedDialog;
		this.Margin = new Padding(4, 4, 4, 4);
		this.MaximizeBox = false;
		this.MinimizeBox = false;
		this.Name = StringResources.esp(563445196);
		this.ShowIcon = false;
		this.ShowInTaskbar = false;
		this.StartPosition = FormStartPosition.CenterParent;
		this.Text = StringResources.esp(563437974);
		this.Load += new EventHandler(this.Form_Load);
		((ISupportInitialize)this.ttlHoursUpDown).EndInit();
		this.cacheModeGroupBox.ResumeLayout(false);
		this.cacheModeGroupBox.PerformLayout();
		this.intervalsGroupBox.ResumeLayout(false);
		this.intervalsGroupBox.PerformLayout();
		((ISupportInitialize)this.expiryHoursUpDown).EndInit();
		((ISupportInitialize)this.refreshHoursUpDown).EndInit();
		((ISupportInitialize)this.retryCountUpDown).EndInit();
		this.lifetimeGroupBox.ResumeLayout(false);
		this.lifetimeGroupBox.PerformLayout();
		((ISupportInitialize)this.concurrencyUpDown).EndInit();
		((ISupportInitialize)this.lifetimeHoursUpDown).EndInit();
		this.tabControl.ResumeLayout(false);
		this.generalTabPage.ResumeLayout(false);
		this.generalTabPage.PerformLayout();
		this.timesTabPage.ResumeLayout(false);
		this.logTabPage.ResumeLayout(false);
		this.logTabPage.PerformLayout();
		this.connectionTabPage.ResumeLayout(false);
		this.serverPanel.ResumeLayout(false);
		this.serverPanel.PerformLayout();
		this.protocolGroupBox.ResumeLayout(false);
		this.protocolGroupBox.PerformLayout();
		this.titleTabPage.ResumeLayout(false);
		this.titleTabPage.PerformLayout();
		this.codesTabPage.ResumeLayout(false);
		this.codesTabPage.PerformLayout();
		this.ResumeLayout(false);
	}
}
