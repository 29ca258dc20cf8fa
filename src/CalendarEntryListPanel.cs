/*
 * Shows a framed panel that lists calendar entries for one schedule, loading them on a background
 * thread and filling the list on the UI thread. The Load event calls StartLoading. StartLoading
 * cancels any earlier load, starts a worker thread that runs LoadSched, and sets the caption while
 * the worker runs. When extraction finishes without being cancelled, LoadSched marshals its result
 * to SetSchedList through the captured WinForms synchronization context. SetSchedList rebuilds the
 * rows and hides the busy indicator. The close request cancels the worker and waits for it, and
 * double-click, key and mouse activity are forwarded to subscribers through the lock-free handler
 * lists.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Linq;
using System.Threading;
using System.Data.Common;

internal sealed class CalendarEntryListPanel : CustomPanelBase
{
    public delegate void EntrySelectedHandler(object sender, ScheduleSelectionEventArgs e);

    /// <summary>
    /// Raised from a list double-click with the CalendarEntry stored in the clicked row's Tag.
    /// </summary>
    private EntrySelectedHandler _ItemSelected;

    /// <summary>
    /// Key events from the list view, the busy indicator and the panel itself are all passed on
    /// through these two handler lists.
    /// </summary>
    private KeyEventHandler _KeyDownForwarded;
    private KeyEventHandler _KeyUpForwarded;

    /// <summary>
    /// Raised on a mouse press in the list or on the busy indicator, and when the panel is
    /// activated.
    /// </summary>
    private EventHandler _Refreshed;

    /// <summary>
    /// _Schedule supplies the caption text, and both fields are handed to the DetailWorker. The
    /// worker reads these fields when it starts, not when StartLoading is called.
    /// </summary>
    private ScheduleControl   _Schedule;
    private ScheduleControl[] _Schedules;

    /// <summary>
    /// The thread and the token source are replaced on each StartLoading call. The previous thread
    /// is only told to cancel; it is not joined.
    /// </summary>
    private Thread _LoadSched;
    private CancellationTokenSource _Cancel;

    /// <summary>
    /// Copy of the current source's token. Each worker receives its own token through SyncState, so
    /// cancelling an older source affects only that older worker.
    /// </summary>
    private CancellationToken _Token;

    private EntryListView _Lview;
    private ColumnHeader _LvchSubID;
    private ColumnHeader _LvchName;
    private ColumnHeader _LvchSign;
    private BusyIndicator _Progressbar;

    /// <summary>
    /// Caption prefix. It is empty when the two-argument constructor is used.
    /// </summary>
    private string _Source;

    /// <summary>
    /// With this overload the source is empty, so the caption that StartLoading builds begins with
    /// a single space.
    /// </summary>
    public CalendarEntryListPanel(ScheduleControl[] schedules, ScheduleControl schedule)
    {
        InitializeSchedule();

        _Source = string.Empty;

        _Schedules = schedules;
        _Schedule  = schedule;
    }

    /// <summary>
    /// Stores the source and shows it as the caption at once. StartLoading later replaces that
    /// caption with the longer form.
    /// </summary>
    public CalendarEntryListPanel(ScheduleControl[] schedules, ScheduleControl schedule, string source)
    {
        InitializeSchedule();

        SetCaption(_Source = source);

        _Schedules = schedules;
        _Schedule  = schedule;
    }

    /// <summary>
    /// Lock-free subscription. The loop rebuilds the combined delegate from the value it last read.
    /// CompareExchange publishes the result only if the field still holds that value; otherwise it
    /// retries with the newer value, so a concurrent add or remove is never lost.
    /// </summary>
    public void AddItemSelected(EntrySelectedHandler value)
    {
        EntrySelectedHandler prev;
        EntrySelectedHandler current = _ItemSelected;
        do
        {
            prev = current;
            EntrySelectedHandler next = (EntrySelectedHandler)Delegate.Combine(prev, value);
            current = Interlocked.CompareExchange(ref _ItemSelected, next, prev);
        } while (current != prev);
    }

    /// <summary>
    /// Same compare-and-swap retry as AddItemSelected, but using Delegate.Remove. Removing a
    /// handler that was never added leaves the list unchanged.
    /// </summary>
    public void RemoveItemSelected(EntrySelectedHandler value)
    {
        EntrySelectedHandler prev;
        EntrySelectedHandler current = _ItemSelected;
        do
        {
            prev = current;
            EntrySelectedHandler next = (EntrySelectedHandler)Delegate.Remove(prev, value);
            current = Interlocked.CompareExchange(ref _ItemSelected, next, prev);
        } while (current != prev);
    }

    /// <summary>
    /// Same compare-and-swap pattern, applied to the key-down forwarding list.
    /// </summary>
    public void AddKeyDownForwarded(KeyEventHandler value)
    {
        KeyEventHandler prev;
        KeyEventHandler current = _KeyDownForwarded;
        do
        {
            prev = current;
            KeyEventHandler next = (KeyEventHandler)Delegate.Combine(prev, value);
            current = Interlocked.CompareExchange(ref _KeyDownForwarded, next, prev);
        } while (current != prev);
    }

    /// <summary>
    /// Compare-and-swap removal from the key-down forwarding list.
    /// </summary>
    public void RemoveKeyDownForwarded(KeyEventHandler value)
    {
        KeyEventHandler prev;
        KeyEventHandler current = _KeyDownForwarded;
        do
        {
            prev = current;
            KeyEventHandler next = (KeyEventHandler)Delegate.Remove(prev, value);
            current = Interlocked.CompareExchange(ref _KeyDownForwarded, next, prev);
        } while (current != prev);
    }

    /// <summary>
    /// Compare-and-swap subscription to the key-up forwarding list.
    /// </summary>
    public void AddKeyUpForwarded(KeyEventHandler value)
    {
        KeyEventHandler prev;
        KeyEventHandler current = _KeyUpForwarded;
        do
        {
            prev = current;
            KeyEventHandler next = (KeyEventHandler)Delegate.Combine(prev, value);
            current = Interlocked.CompareExchange(ref _KeyUpForwarded, next, prev);
        } while (current != prev);
    }

    /// <summary>
    /// Compare-and-swap removal from the key-up forwarding list.
    /// </summary>
    public void RemoveKeyUpForwarded(KeyEventHandler value)
    {
        KeyEventHandler prev;
        KeyEventHandler current = _KeyUpForwarded;
        do
        {
            prev = current;
            KeyEventHandler next = (KeyEventHandler)Delegate.Remove(prev, value);
            current = Interlocked.CompareExchange(ref _KeyUpForwarded, next, prev);
        } while (current != prev);
    }

    /// <summary>
    /// Compare-and-swap subscription to the refresh notification list.
    /// </summary>
    public void AddRefreshed(EventHandler value)
    {
        EventHandler prev;
        EventHandler current = _Refreshed;
        do
        {
            prev = current;
            EventHandler next = (EventHandler)Delegate.Combine(prev, value);
            current = Interlocked.CompareExchange(ref _Refreshed, next, prev);
        } while (current != prev);
    }

    /// <summary>
    /// Compare-and-swap removal from the refresh notification list.
    /// </summary>
    public void RemoveRefreshed(EventHandler value)
    {
        EventHandler prev;
        EventHandler current = _Refreshed;
        do
        {
            prev = current;
            EventHandler next = (EventHandler)Delegate.Remove(prev, value);
            current = Interlocked.CompareExchange(ref _Refreshed, next, prev);
        } while (current != prev);
    }

    /// <summary>
    /// Only stores the value. The caption and the entry list change on the next StartLoading.
    /// </summary>
    public void SetSource(ScheduleControl value)
    {
        _Schedule = value;
    }

    public void SetSources(ScheduleControl[] value)
    {
        _Schedules = value;
    }

    /// <summary>
    /// Must run on the UI thread. Because the worker delivers its result with Send to that same
    /// thread, SetSchedList cannot run before this method returns. The list clearing at the end
    /// therefore cannot erase the new results.
    /// </summary>
    public void StartLoading()
    {
        // A load still in progress is signalled to stop. Its own token makes it skip delivering
        // results, so only the newest load fills the list.
        if (_LoadSched != null && _LoadSched.IsAlive)
        {
            if (_Cancel != null)
            {
                _Cancel.Cancel();
            }
        }

        // A panel that is being disposed starts no new load. An earlier load, if any, has already
        // been cancelled above.
        if (Disposing)
            return;

        WindowsFormsSynchronizationContext syncContext;
        SyncState parm;

        try
        {
            _Cancel = new CancellationTokenSource();
            _Token = _Cancel.Token;

            // Is null when the current context is not a WinForms one. That is why this call needs
            // the UI thread.
            syncContext = SynchronizationContext.Current as WindowsFormsSynchronizationContext;

            parm = new SyncState(syncContext, _Token);

            // A background thread does not keep the process alive on exit. Lowest priority keeps
            // extraction from competing with the UI.
            _LoadSched = new Thread(LoadSched);
            _LoadSched.IsBackground = true;
            _LoadSched.Priority = ThreadPriority.Lowest;
            _LoadSched.Start((object)parm);
        }
        catch
        {
            // If creating the token source or the thread fails, the caption, the indicator and the
            // old rows are all left unchanged.
            return;
        }

        _Progressbar.Visible = true;

        // Caption is source, name, lower-cased schedule name and year, separated by spaces. For
        // example, source "Plan", name "North", schedule name "Shift" and year N give "Plan North
        // shift N". _Schedule must not be null here.
        StringBuilder sb = new StringBuilder(256);
        sb.Append(_Source);
        sb.Append(' ');
        sb.Append(_Schedule.GetName());
        sb.Append(' ');
        sb.Append(_Schedule.GetScheduleName().ToLower());
        sb.Append(' ');
        sb.Append(_Schedule.GetYear().ToString());
        SetCaption(sb.ToString());

        if (_Lview.Items.Count > 0)
        {
            _Lview.Items.Clear();
        }
    }

    /// <summary>
    /// The list colour comes from the application settings before the first load starts.
    /// </summary>
    private void Sched_Load(object sender, EventArgs e)
    {
        _Lview.BackColor = Grafik.Properties.Settings.Default.WorkColor;
        // 읽어 들인다
        StartLoading();
    }

    /// <summary>
    /// Forwards with this panel as the sender, whichever control raised the key event.
    /// </summary>
    private void _Lview_KeyDown(object sender, KeyEventArgs e)
    {
        if (_KeyDownForwarded != null)
        {
            _KeyDownForwarded(this, e);
        }
    }

    /// <summary>
    /// Unlike KeyDown, this passes the original sender on. It then moves focus to the parent, so
    /// the list does not keep keyboard focus after a key is released.
    /// </summary>
    private void _Lview_KeyUp(object sender, KeyEventArgs e)
    {
        if (_KeyUpForwarded != null)
        {
            _KeyUpForwarded(sender, e);
        }

        if (this.Parent != null)
        {
            this.Parent.Focus();
        }
    }

    /// <summary>
    /// Only the first selected row is used; MultiSelect is off, so there is at most one. The
    /// subscriber receives the CalendarEntry that SetSchedList stored in the row's Tag.
    /// </summary>
    private void _Lview_DoubleClick(object sender, EventArgs e)
    {
        ListView.SelectedListViewItemCollection collection = _Lview.SelectedItems;
        if (collection.Count > 0)
        {
            ListViewItem lvi = collection[0];

            byte num = byte.Parse(lvi.SubItems[0].Text);
            string name = lvi.SubItems[1].Text;

            if (_ItemSelected != null)
            {
                _ItemSelected(this, new ScheduleSelectionEventArgs((CalendarEntry)lvi.Tag));
            }
        }
    }

    /// <summary>
    /// Runs when closing is requested. It cancels a running load and then blocks until the worker
    /// thread has finished.
    /// </summary>
    private void Sched_FormClosing(object sender, FormCloseRequestArgs e)
    {
        // 읽기 종료를 표시
        if (_LoadSched != null && _LoadSched.IsAlive && _Cancel != null)
        {
            _Cancel.Cancel();
        }

        // The worker's Send waits for the UI thread. DoEvents keeps messages flowing so a pending
        // SetSchedList can run, letting the worker finish instead of both threads waiting on each
        // other. The loop checks every 500 ms.
        while (_LoadSched != null && _LoadSched.IsAlive)
        {
            // 읽기 종료를 기다리고 있다.
            Application.DoEvents();
            Thread.Sleep(500);
        }
    }

    /// <summary>
    /// The mouse event arguments are passed on unchanged as the EventArgs of Refreshed.
    /// </summary>
    private void _Lview_MouseDown(object sender, MouseEventArgs e)
    {
        if (_Refreshed != null)
        {
            _Refreshed(this, e);
        }
    }

    /// <summary>
    /// Also wired to the busy indicator's MouseDown and to panel activation, so all of these raise
    /// Refreshed.
    /// </summary>
    private void Sched_DoubleClick(object sender, EventArgs e)
    {
        if (_Refreshed != null)
        {
            _Refreshed(this, e);
        }
    }

    /// <summary>
    /// Worker thread body. It reads the shared schedule fields, runs the extraction with the token,
    /// and hands the DetailWorker to the UI thread only if this load was not cancelled.
    /// </summary>
    private void LoadSched(object parm)
    {
        try
        {
            SyncState p = parm as SyncState;
            CancellationToken token = p.Token;
            WindowsFormsSynchronizationContext syncContext = p.Context;

            DetailWorker vi = new DetailWorker(_Schedules, _Schedule, token);

            // Runs entirely on this thread and receives the token, so a cancel request can reach
            // it while it runs.
            vi.Extract();

            if (!token.IsCancellationRequested)
            {
                // Send blocks until SetSchedList has finished on the UI thread.
                syncContext.Send(new SendOrPostCallback(SetSchedList), vi);
            }
        }
        catch
        {
            // Any exception ends the thread without updating the list or the busy indicator.
            return;
        }
    }

    /// <summary>
    /// Runs on the UI thread. It turns the twelve entry arrays into rows in fixed group order: all
    /// of the first array, then all of the second, and so on. Each row is day of month, name and a
    /// per-group label, with the entry kept in Tag. Entries of the same day number from different
    /// months therefore show the same first column.
    /// </summary>
    private void SetSchedList(object parm)
    {
        int i;

        DetailWorker vi = parm as DetailWorker;

        CalendarEntry[] cm = vi.GetEntries1();
        CalendarEntry[] dt = vi.GetEntries2();
        CalendarEntry[] ph = vi.GetEntries3();
        CalendarEntry[] pm = vi.GetEntries4();
        CalendarEntry[] pt = vi.GetEntries5();
        CalendarEntry[] at = vi.GetEntries6();
        CalendarEntry[] dy = vi.GetEntries7();
        CalendarEntry[] dp = vi.GetEntries8();
        CalendarEntry[] nm = vi.GetEntries9();
        CalendarEntry[] nt = vi.GetEntries10();
        CalendarEntry[] am = vi.GetEntries11();
        CalendarEntry[] db = vi.GetEntries12();

        // Clears again so the list holds only this result's rows.
        if (_Lview.Items.Count > 0)
        {
            _Lview.Items.Clear();
        }

        // Each of the twelve loops below has the same shape and differs only in its source array
        // and label resource. A new group needs a matching GetEntries call and loop.
        for (i = 0; i < cm.Length; i++)
        {
            CalendarEntry item = cm[i];

            string[] array = new string[3];
            array[0] = item.Date.Day.ToString();
            array[1] = item.Name;
            array[2] = StringResources.GetString(563550330);
            ListViewItem li = new ListViewItem(array);
            li.Tag = item;
            _Lview.Items.Add(li);
        }

        for (i = 0; i < dt.Length; i++)
        {
            CalendarEntry item = dt[i];

            string[] array = new string[3];
            array[0] = item.Date.Day.ToString();
            array[1] = item.Name;
            array[2] = StringResources.GetString(563550292);
            ListViewItem li = new ListViewItem(array);
            li.Tag = item;
            _Lview.Items.Add(li);
        }

        for (i = 0; i < ph.Length; i++)
        {
            CalendarEntry item = ph[i];

            string[] array = new string[3];
            array[0] = item.Date.Day.ToString();
            array[1] = item.Name;
            array[2] = StringResources.GetString(563550267);
            ListViewItem li = new ListViewItem(array);
            li.Tag = item;
            _Lview.Items.Add(li);
        }

        for (i = 0; i < pm.Length; i++)
        {
            CalendarEntry item = pm[i];

            string[] array = new string[3];
            array[0] = item.Date.Day.ToString();
            array[1] = item.Name;
            array[2] = StringResources.GetString(563550248);
            ListViewItem li = new ListViewItem(array);
            li.Tag = item;
            _Lview.Items.Add(li);
        }

        for (i = 0; i < pt.Length; i++)
        {
            CalendarEntry item = pt[i];

            string[] array = new string[3];
            array[0] = item.Date.Day.ToString();
            array[1] = item.Name;
            array[2] = StringResources.GetString(563550219);
            ListViewItem li = new ListViewItem(array);
            li.Tag = item;
            _Lview.Items.Add(li);
        }

        for (i = 0; i < at.Length; i++)
        {
            CalendarEntry item = at[i];

            string[] array = new string[3];
            array[0] = item.Date.Day.ToString();
            array[1] = item.Name;
            array[2] = StringResources.GetString(563550684);
            ListViewItem li = new ListViewItem(array);
            li.Tag = item;
            _Lview.Items.Add(li);
        }

        for (i = 0; i < dy.Length; i++)
        {
            CalendarEntry item = dy[i];

            string[] array = new string[3];
            array[0] = item.Date.Day.ToString();
            array[1] = item.Name;
            array[2] = StringResources.GetString(563550646);
            ListViewItem li = new ListViewItem(array);
            li.Tag = item;
            _Lview.Items.Add(li);
        }

        for (i = 0; i < dp.Length; i++)
        {
            CalendarEntry item = dp[i];

            string[] array = new string[3];
            array[0] = item.Date.Day.ToString();
            array[1] = item.Name;
            array[2] = StringResources.GetString(563550639);
            ListViewItem li = new ListViewItem(array);
            li.Tag = item;
            _Lview.Items.Add(li);
        }

        for (i = 0; i < nm.Length; i++)
        {
            CalendarEntry item = nm[i];

            string[] array = new string[3];
            array[0] = item.Date.Day.ToString();
            array[1] = item.Name;
            array[2] = StringResources.GetString(563550616);
            ListViewItem li = new ListViewItem(array);
            li.Tag = item;
            _Lview.Items.Add(li);
        }

        for (i = 0; i < nt.Length; i++)
        {
            CalendarEntry item = nt[i];

            string[] array = new string[3];
            array[0] = item.Date.Day.ToString();
            array[1] = item.Name;
            array[2] = StringResources.GetString(563550535);
            ListViewItem li = new ListViewItem(array);
            li.Tag = item;
            _Lview.Items.Add(li);
        }

        for (i = 0; i < am.Length; i++)
        {
            CalendarEntry item = am[i];

            string[] array = new string[3];
            array[0] = item.Date.Day.ToString();
            array[1] = item.Name;
            array[2] = StringResources.GetString(563550517);
            ListViewItem li = new ListViewItem(array);
            li.Tag = item;
            _Lview.Items.Add(li);
        }

        for (i = 0; i < db.Length; i++)
        {
            CalendarEntry item = db[i];

            string[] array = new string[3];
            array[0] = item.Date.Day.ToString();
            array[1] = item.Name;
            array[2] = StringResources.GetString(563568837);
            ListViewItem li = new ListViewItem(array);
            li.Tag = item;
            _Lview.Items.Add(li);
        }

        // The indicator turned on by StartLoading is hidden only here, after a delivered result.
        _Progressbar.Visible = false;

    }

    /// <summary>
    /// Builds the list view with three detail columns and the busy indicator, then wires their
    /// events to this panel's handlers. The busy indicator is placed in the header's top-right
    /// corner.
    /// </summary>
    private void InitializeSchedule()
    {
        _Lview = new EntryListView();
        _LvchSubID = new ColumnHeader();
        _LvchName = new ColumnHeader();
        _LvchSign = new ColumnHeader();
        _Progressbar = new BusyIndicator();

        this.ContentPanel.SuspendLayout();
        this.SuspendLayout();

        this.ContentPanel.BackColor = System.Drawing.SystemColors.Window;
        this.ContentPanel.Location = new System.Drawing.Point(2, 22);
        this.ContentPanel.Size = new System.Drawing.Size(504, 185);

        this._Lview.BackColor = System.Drawing.SystemColors.Window;
        this._Lview.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        this._Lview.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
        this._LvchSubID,
        this._LvchName,
        this._LvchSign});
        this._Lview.Dock = System.Windows.Forms.DockStyle.Fill;
        this._Lview.Font = new System.Drawing.Font(StringResources.GetString(563569743), 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
        this._Lview.ForeColor = System.Drawing.SystemColors.ControlText;
        this._Lview.FullRowSelect = true;
        this._Lview.GridLines = true;
        this._Lview.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
        this._Lview.LabelWrap = false;
        this._Lview.Location = new System.Drawing.Point(0, 0);
        this._Lview.MultiSelect = false;
        this._Lview.Name = StringResources.GetString(563550441);
        this._Lview.ShowGroups = false;
        this._Lview.Size = new System.Drawing.Size(504, 185);
        this._Lview.TabIndex = 2;
        this._Lview.TabStop = false;
        this._Lview.UseCompatibleStateImageBehavior = false;
        this._Lview.View = System.Windows.Forms.View.Details;
        // These handlers feed the ItemSelected, key forwarding and Refreshed subscriber lists.
        this._Lview.DoubleClick += new System.EventHandler(this._Lview_DoubleClick);
        this._Lview.KeyDown += new System.Windows.Forms.KeyEventHandler(this._Lview_KeyDown);
        this._Lview.KeyUp += new System.Windows.Forms.KeyEventHandler(this._Lview_KeyUp);
        this._Lview.MouseDown += new System.Windows.Forms.MouseEventHandler(this._Lview_MouseDown);
        // 
        // _LvchSubID
        // 
        this._LvchSubID.Text = StringResources.GetString(563550426);
        // 
        // _LvchName
        // 
        this._LvchName.Text = StringResources.GetString(563550409);
        this._LvchName.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
        this._LvchName.Width = 200;
        // 
        // _LvchSign
        // 
        this._LvchSign.Text = StringResources.GetString(563550393);
        this._LvchSign.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
        this._LvchSign.Width = 245;

        // 
        // _Progressbar
        // 
        this._Progressbar.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
        this._Progressbar.BackColor = System.Drawing.Color.Transparent;
        this._Progressbar.SetActiveColor(System.Drawing.Color.White);
        this._Progressbar.SetInactiveColor(System.Drawing.Color.Gray);
        this._Progressbar.SetInterval(100);
        this._Progressbar.Location = new System.Drawing.Point(470, 1);
        this._Progressbar.Name = StringResources.GetString(563550352);
        this._Progressbar.Size = new System.Drawing.Size(20, 20);
        this._Progressbar.TabIndex = 4;
        this._Progressbar.Visible = false;
        // The busy indicator forwards keys the same way as the list, so key handling still works
        // while it has focus.
        this._Progressbar.KeyDown += new System.Windows.Forms.KeyEventHandler(this._Lview_KeyDown);
        this._Progressbar.KeyUp += new System.Windows.Forms.KeyEventHandler(this._Lview_KeyUp);
        // A mouse press on the indicator raises Refreshed through Sched_DoubleClick.
        this._Progressbar.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Sched_DoubleClick);
        // 
        // Sched
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.SetPanelState(CustomPanelBase.PanelState.Framed);
        this.MinimumSize = new System.Drawing.Size(27, 26);
        this.Name = StringResources.GetString(563550351);
        this.SetExpandedSize(new System.Drawing.Size(516, 209));
        this.SetBorderColor(System.Drawing.Color.Green);
        this.SetBorderWidth(2);
        this.SetHeaderColor(System.Drawing.Color.Green);
        this.SetBodyColor(System.Drawing.SystemColors.Window);
        // The close request handler cancels and waits for a running load before the panel goes
        // away.
        this.AddCloseRequestHandler(new CustomPanelBase.PanelHandler(this.Sched_FormClosing));
        this.AddContent(this._Progressbar);
        this.AddContent(this._Lview);
        // Loading starts when the panel is first loaded, not in the constructor, because
        // StartLoading needs the UI synchronization context.
        this.Load += new System.EventHandler(this.Sched_Load);
        this.KeyDown += new System.Windows.Forms.KeyEventHandler(this._Lview_KeyDown);
        this.KeyUp += new System.Windows.Forms.KeyEventHandler(this._Lview_KeyUp);
        // Activating the panel also raises Refreshed.
        this.AddActivatedHandler(new System.EventHandler(this.Sched_DoubleClick));
        this.ContentPanel.ResumeLayout(false);
        this.ResumeLayout(false);
        this.PerformLayout();
    }
}
