/*
 * Shows a schedule's intervals in a list with three kinds of row, and turns a double-click on a
 * row into one of three events. SetSchedule must supply the ScheduleControl before the Load event,
 * because OnLoad calls StartLoading, which reads it for the caption and hands it to a loader
 * thread. That thread builds and sorts the intervals with ScheduleBuilder, then posts them to the
 * UI thread, where IntroduceNewItems rebuilds the rows. A double-click parses the row back into
 * absolute times and, by its fourth column, calls HandleFreeSlot, HandleTakenSlot or
 * HandleReservedSlot, which raise the subscribed handlers. Subscribers are kept in delegate fields
 * that are changed only through compare-exchange loops.
 */
using Grafik.Properties;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Grafik;


internal sealed class ScheduleView : CustomPanelBase
{
  #region Variables

  /// <summary>
  /// Subscriber chains for the events this panel raises; each is null until its first handler is
  /// added, so every raise checks for null first.
  /// </summary>
  private FreeSlotHandler freeSlotHandler;
  private TakenSlotHandler takenSlotHandler;
  private ReservedSlotHandler reservedSlotHandler;
  private KeyEventHandler keyDownHandler;
  private KeyEventHandler keyUpHandler;
  private EventHandler clickHandler;
  private ScheduleControl schedule;
  /// <summary>
  /// These lists are built on the loader thread, then replaced wholesale and read on the UI thread.
  /// </summary>
  private volatile List<DateRange2> allIntervals;
  private volatile List<DateRange2> freeIntervals;
  private volatile List<DateRange2> matchedIntervals;
  /// <summary>
  /// Loader thread from the latest StartLoading; an earlier one may still be running after its
  /// token was cancelled.
  /// </summary>
  private Thread loaderThread;
  /// <summary>
  /// Replaced on every StartLoading, so cancelling it stops only the current load; each loader
  /// keeps its own copy of the token.
  /// </summary>
  private CancellationTokenSource cancellationSource;
  private CancellationToken cancellationToken;
  private EntryListView listView;
  private ColumnHeader numberHeader;
  private ColumnHeader startHeader;
  private ColumnHeader endHeader;
  private ColumnHeader typeHeader;
  private BusyIndicator busyIndicator;
  /// <summary>
  /// Caption prefix; StartLoading appends the schedule's names and year to it.
  /// </summary>
  private string baseTitle;

  #endregion

  #region Events

  /// <summary>
  /// Raised by HandleFreeSlot with the day, the chosen shift number and the first roster that can
  /// take the shift.
  /// </summary>
  public delegate void FreeSlotHandler(object sender, ShiftStatusEventArgs e);

  /// <summary>
  /// Raised by HandleTakenSlot with the day, the overlapping entry's weight and its roster index.
  /// </summary>
  public delegate void TakenSlotHandler(object sender, ShiftNumberEventArgs e);

  /// <summary>
  /// Raised by HandleReservedSlot with the same values as the taken-slot event, wrapped in
  /// StateChangedEventArgs.
  /// </summary>
  public delegate void ReservedSlotHandler(object sender, StateChangedEventArgs e);

  /// <summary>
  /// Adds without a lock: the combined chain is stored only if the field still holds the chain it
  /// was built from. Otherwise CompareExchange returns the newer chain and the loop rebuilds from
  /// it, so a concurrent add or remove is never lost.
  /// </summary>
  public void AddFreeSlotHandler(FreeSlotHandler value)
  {
    FreeSlotHandler current = freeSlotHandler;
    FreeSlotHandler previous;
    do
    {
      previous = current;
      FreeSlotHandler combined = (FreeSlotHandler)Delegate.Combine(previous, value);
      current = Interlocked.CompareExchange(ref freeSlotHandler, combined, previous);
    } while( current != previous );
  }

  /// <summary>
  /// Same retry loop as the add; Delegate.Remove takes out the last occurrence of value and leaves
  /// the chain unchanged if value is not in it.
  /// </summary>
  public void RemoveFreeSlotHandler(FreeSlotHandler value)
  {
    FreeSlotHandler current = freeSlotHandler;
    FreeSlotHandler previous;
    do
    {
      previous = current;
      FreeSlotHandler remaining = (FreeSlotHandler)Delegate.Remove(previous, value);
      current = Interlocked.CompareExchange(ref freeSlotHandler, remaining, previous);
    } while( current != previous );
  }

  public void AddTakenSlotHandler(TakenSlotHandler value)
  {
    TakenSlotHandler current = takenSlotHandler;
    TakenSlotHandler previous;
    do
    {
      previous = current;
      TakenSlotHandler combined = (TakenSlotHandler)Delegate.Combine(previous, value);
      current = Interlocked.CompareExchange(ref takenSlotHandler, combined, previous);
    } while( current != previous );
  }

  public void RemoveTakenSlotHandler(TakenSlotHandler value)
  {
    TakenSlotHandler current = takenSlotHandler;
    TakenSlotHandler previous;
    do
    {
      previous = current;
      TakenSlotHandler remaining = (TakenSlotHandler)Delegate.Remove(previous, value);
      current = Interlocked.CompareExchange(ref takenSlotHandler, remaining, previous);
    } while( current != previous );
  }

  public void AddReservedSlotHandler(ReservedSlotHandler value)
  {
    ReservedSlotHandler current = reservedSlotHandler;
    ReservedSlotHandler previous;
    do
    {
      previous = current;
      ReservedSlotHandler combined = (ReservedSlotHandler)Delegate.Combine(previous, value);
      current = Interlocked.CompareExchange(ref reservedSlotHandler, combined, previous);
    } while( current != previous );
  }

  public void RemoveReservedSlotHandler(ReservedSlotHandler value)
  {
    ReservedSlotHandler current = reservedSlotHandler;
    ReservedSlotHandler previous;
    do
    {
      previous = current;
      ReservedSlotHandler remaining = (ReservedSlotHandler)Delegate.Remove(previous, value);
      current = Interlocked.CompareExchange(ref reservedSlotHandler, remaining, previous);
    } while( current != previous );
  }

  /// <summary>
  /// Key-down subscribers receive this panel as sender, while key-up subscribers receive the
  /// original control; see ProcessUIKeyDown and ProcessUIKeyUp.
  /// </summary>
  public void AddKeyDownHandler(KeyEventHandler value)
  {
    KeyEventHandler current = keyDownHandler;
    KeyEventHandler previous;
    do
    {
      previous = current;
      KeyEventHandler combined = (KeyEventHandler)Delegate.Combine(previous, value);
      current = Interlocked.CompareExchange(ref keyDownHandler, combined, previous);
    } while( current != previous );
  }

  public void RemoveKeyDownHandler(KeyEventHandler value)
  {
    KeyEventHandler current = keyDownHandler;
    KeyEventHandler previous;
    do
    {
      previous = current;
      KeyEventHandler remaining = (KeyEventHandler)Delegate.Remove(previous, value);
      current = Interlocked.CompareExchange(ref keyDownHandler, remaining, previous);
    } while( current != previous );
  }

  public void AddKeyUpHandler(KeyEventHandler value)
  {
    KeyEventHandler current = keyUpHandler;
    KeyEventHandler previous;
    do
    {
      previous = current;
      KeyEventHandler combined = (KeyEventHandler)Delegate.Combine(previous, value);
      current = Interlocked.CompareExchange(ref keyUpHandler, combined, previous);
    } while( current != previous );
  }

  public void RemoveKeyUpHandler(KeyEventHandler value)
  {
    KeyEventHandler current = keyUpHandler;
    KeyEventHandler previous;
    do
    {
      previous = current;
      KeyEventHandler remaining = (KeyEventHandler)Delegate.Remove(previous, value);
      current = Interlocked.CompareExchange(ref keyUpHandler, remaining, previous);
    } while( current != previous );
  }

  /// <summary>
  /// Click subscribers are raised for a mouse press on the list, for activation of the panel and
  /// for a press on the busy indicator.
  /// </summary>
  public void AddClickHandler(EventHandler value)
  {
    EventHandler current = clickHandler;
    EventHandler previous;
    do
    {
      previous = current;
      EventHandler combined = (EventHandler)Delegate.Combine(previous, value);
      current = Interlocked.CompareExchange(ref clickHandler, combined, previous);
    } while( current != previous );
  }

  public void RemoveClickHandler(EventHandler value)
  {
    EventHandler current = clickHandler;
    EventHandler previous;
    do
    {
      previous = current;
      EventHandler remaining = (EventHandler)Delegate.Remove(previous, value);
      current = Interlocked.CompareExchange(ref clickHandler, remaining, previous);
    } while( current != previous );
  }

  #endregion

  #region Constructor

  public ScheduleView()
  {
    InitializeComponent();

    // Leaves the caption untouched and gives StartLoading an empty prefix.
    baseTitle = string.Empty;
  }

  /// <summary>
  /// The given caption is kept as baseTitle and shown at once; StartLoading later extends it.
  /// </summary>
  public ScheduleView(string c)
  {
    InitializeComponent();

    SetCaption(baseTitle = c);
  }

  #endregion

  #region Functions

  /// <summary>
  /// Builds the list with four columns (day, start, end, kind) plus a hidden busy indicator at the
  /// header's right edge. Key and mouse events of both children are routed to this panel's
  /// handlers, and the panel's Load event starts the first load.
  /// </summary>
  private void InitializeComponent()
  {
    this.listView = new EntryListView();
    this.numberHeader = new System.Windows.Forms.ColumnHeader();
    this.startHeader = new System.Windows.Forms.ColumnHeader();
    this.endHeader = new System.Windows.Forms.ColumnHeader();
    this.typeHeader = new System.Windows.Forms.ColumnHeader();
    this.busyIndicator = new BusyIndicator();
    this.ContentPanel.SuspendLayout();
    this.SuspendLayout();

    this.ContentPanel.BackColor = System.Drawing.SystemColors.Window;
    this.ContentPanel.Location = new System.Drawing.Point(2, 22);
    this.ContentPanel.Size = new System.Drawing.Size(389, 185);

    this.listView.BackColor = SystemColors.Window;
    this.listView.BorderStyle = BorderStyle.FixedSingle;
    this.listView.Columns.AddRange(new ColumnHeader[] { numberHeader, startHeader, endHeader, typeHeader });
    this.listView.Dock = DockStyle.Fill;
    this.listView.Font = new System.Drawing.Font(StringResources.esp(563569743), 8.25f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
    this.listView.ForeColor = System.Drawing.SystemColors.ControlText;
    this.listView.FullRowSelect = true;
    this.listView.GridLines = true;
    this.listView.HeaderStyle = ColumnHeaderStyle.Nonclickable;
    this.listView.LabelWrap = false;
    this.listView.Location = new Point(0, 0);
    this.listView.MultiSelect = false;
    this.listView.Name = StringResources.esp(563550441);
    this.listView.ShowGroups = false;
    this.listView.Size = new System.Drawing.Size(389, 185);
    this.listView.TabIndex = 2;
    this.listView.TabStop = false;
    this.listView.UseCompatibleStateImageBehavior = false;
    this.listView.View = System.Windows.Forms.View.Details;
    this.listView.DoubleClick += this.ListView_DoubleClick;
    this.listView.KeyDown += this.ProcessUIKeyDown;
    this.listView.KeyUp += this.ProcessUIKeyUp;
    this.listView.MouseDown += this.ListView_MouseDown;

    this.numberHeader.Text = StringResources.esp(563550426);
    this.startHeader.Text = StringResources.esp(563594028);
    this.startHeader.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
    this.startHeader.Width = 90;
    this.endHeader.Text = StringResources.esp(563594013);
    this.endHeader.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
    this.endHeader.Width = 90;
    this.typeHeader.Text = StringResources.esp(563593998);
    this.typeHeader.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
    this.typeHeader.Width = 152;

    this.busyIndicator.Anchor = AnchorStyles.Top | AnchorStyles.Right;
    this.busyIndicator.BackColor = Color.Transparent;
    this.busyIndicator.SetActiveColor(Color.White);
    this.busyIndicator.SetInactiveColor(Color.Gray);
    this.busyIndicator.SetInterval(100);
    this.busyIndicator.Location = new Point(367, 1);
    this.busyIndicator.Name = StringResources.esp(563550352);
    this.busyIndicator.Size = new Size(20, 20);
    this.busyIndicator.TabIndex = 3;
    this.busyIndicator.TabStop = false;
    this.busyIndicator.Visible = false;

    this.busyIndicator.KeyDown += ProcessUIKeyDown;
    this.busyIndicator.KeyUp += ProcessUIKeyUp;
    this.busyIndicator.MouseDown += OnHeaderClick;

    this.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
    SetPanelState(PanelState.Expanded);
    MinimumSize = new System.Drawing.Size(27, 26);
    this.Name = StringResources.esp(563596532);
    SetExpandedSize(new Size(413, 209));
    SetBorderColor(Color.Green);
    SetBorderWidth(2);
    SetHeaderColor(Color.Green);
    SetBodyColor(SystemColors.Window);
    AddCloseRequestHandler(new PanelHandler(OnCloseRequest));
    AddContent(this.busyIndicator);
    AddContent(this.listView);

    #region Event Binding

    this.Load += this.OnLoad;
    this.KeyDown += this.ProcessUIKeyDown;
    this.KeyUp += this.ProcessUIKeyUp;
    AddActivatedHandler(new EventHandler(OnHeaderClick));
    this.ContentPanel.ResumeLayout(false);
    this.ResumeLayout(false);
    this.PerformLayout();

    #endregion
  }

  /// <summary>
  /// Runs on the UI thread through context.Post, and the argument is unused. The list is rebuilt
  /// from scratch, so rows from an earlier load never remain.
  /// </summary>
  private void IntroduceNewItems(object l)
  {
    // FILL LISTVIEW
    if( listView.Items.Count > 0 )
      listView.Items.Clear();

    DateRange2 interval;
    ListViewItem item;
    int allIndex;
    string allDay;
    int freeIndex;
    string freeDay;
    int matchedIndex;
    string matchedDay;

    // Rows are appended in three blocks (all intervals, then free, then matched), each already
    // sorted by start on the loader thread; the kinds are never interleaved.
    for( allIndex = 0; allIndex < allIntervals.Count; allIndex++ )
    {
      interval = allIntervals[allIndex];
      allDay = interval.GetStart().Day.ToString();
      // The day column holds only the day number when the interval starts in the schedule's year
      // and month; otherwise a separator and the month number follow it. ListView_DoubleClick
      // handles only rows whose day text parses as a byte.
      if( interval.GetStart().Year != schedule.GetYear() || interval.GetStart().Month != schedule.GetMonth() )
        allDay = allDay + StringResources.esp(563558335) + interval.GetStart().Month.ToString();
      // Start and end are shown as short time strings, which the double-click parses back. The
      // fourth column's text decides the handler: rows from allIntervals are routed to
      // HandleFreeSlot.
      item = new ListViewItem(new string[] { allDay, interval.GetStart().ToShortTimeString(), interval.GetEnd().ToShortTimeString(), StringResources.esp(563594079) });
      listView.Items.Add(item);
    }

    for( freeIndex = 0; freeIndex < freeIntervals.Count; freeIndex++ )
    {
      interval = freeIntervals[freeIndex];
      freeDay = interval.GetStart().Day.ToString();
      if( interval.GetStart().Year != schedule.GetYear() || interval.GetStart().Month != schedule.GetMonth() )
        freeDay = freeDay + StringResources.esp(563558335) + interval.GetStart().Month.ToString();
      // Rows from freeIntervals carry the kind text that the double-click routes to
      // HandleTakenSlot.
      item = new ListViewItem(new string[] { freeDay, interval.GetStart().ToShortTimeString(), interval.GetEnd().ToShortTimeString(), StringResources.esp(563594062) });
      listView.Items.Add(item);
    }

    for( matchedIndex = 0; matchedIndex < matchedIntervals.Count; matchedIndex++ )
    {
      interval = matchedIntervals[matchedIndex];
      matchedDay = interval.GetStart().Day.ToString();
      if( interval.GetStart().Year != schedule.GetYear() || interval.GetStart().Month != schedule.GetMonth() )
        matchedDay = matchedDay + StringResources.esp(563558335) + interval.GetStart().Month.ToString();
      // Rows from matchedIntervals carry the kind text that the double-click routes to
      // HandleReservedSlot.
      item = new ListViewItem(new string[] { matchedDay, interval.GetStart().ToShortTimeString(), interval.GetEnd().ToShortTimeString(), StringResources.esp(563594045) });
      listView.Items.Add(item);
    }

    // Hides the indicator that StartLoading made visible, now that the rows are in.
    busyIndicator.Visible = false;
  }

  private void HandleFreeSlot(byte day, DateTime start, DateTime end)
  {
    bool found = false;
    string rosterName = string.Empty;
    // Only start's time of day is used for the lookup. For example, start 06:00 and end 14:00 give
    // startTime 06:00 and an 8-hour duration, so FindSlotCode is asked for a 480-minute slot.
    TimeSpan startTime = new TimeSpan(start.Hour, start.Minute, start.Second);
    TimeSpan duration = end - start;

    int shiftNumber = schedule.FindSlotCode(startTime, (int)duration.TotalMinutes);
    // When no slot matches this start and length, the schedule's free-day code is used instead. It
    // is accepted only from 0 to 24; outside that range an error box is shown and no event is
    // raised.
    if( shiftNumber < 0 )
    {
      shiftNumber = schedule.GetFreeDay();
      if( shiftNumber < 0 || shiftNumber > 24 )
      {
        MessageBoxHelper.Show(StringResources.esp(563596525), StringResources.esp(563596428), MessageBoxButtons.OK, MessageBoxIcon.Error);
        return;
      }
    }

    // ParentForm must be a MainForm3; its open documents are passed so that CanAddShift checks the
    // shift against every open schedule.
    ScheduleControl[] schedules = ((MainForm3)ParentForm).GetOpenDocuments();

    // Takes the first roster index, in order, that can take the shift on this day with no absence;
    // later rosters are not tried.
    for( int index = 0; index < schedule.GetRosterCount(); index++ )
      if( schedule.CanAddShift(index, day, (byte)shiftNumber, new TimeSpan(start.Hour, start.Minute, start.Second), duration, new Recurrence(AbsenceKind.None2), schedules) )
      {
        found = true;
        rosterName = schedule.GetEmployeeName(index);
        break;
      }

    if( found )
    {
      // Raised only when a roster was found; otherwise an error box is shown instead of the event.
      if( freeSlotHandler != null ) freeSlotHandler(this, new ShiftStatusEventArgs(day, shiftNumber, rosterName, start, duration, AbsenceKind.None2));
    }
    else
      MessageBoxHelper.Show(StringResources.esp(563596399), StringResources.esp(563596428), MessageBoxButtons.OK, MessageBoxIcon.Error);

  }

  private void HandleTakenSlot(byte day, DateTime start, DateTime end)
  {
    int count = schedule.GetRosterCount();
    DateRange2 selected = new DateRange2(start, end);
    for( int index = 0; index < count; index++ )
    {
      ScheduleEntry2 entry = schedule.GetEntry(index, day);
      if( entry != null )
      {
        // Each roster's entry for the day is rebuilt as an absolute range in the schedule's month.
        // Adding the duration as ticks lets an entry run past midnight: 22:00 plus 8 hours ends at
        // 06:00 the next day.
        DateTime entryStart = new DateTime(schedule.GetYear(), schedule.GetMonth(), (int)day, entry.Start.Hours, entry.Start.Minutes, entry.Start.Seconds);
        DateTime entryEnd = entryStart.AddTicks(entry.Duration.Ticks);
        DateRange2 entryRange = new DateRange2(entryStart, entryEnd);
        // Any non-null intersection counts, however short. The first roster in index order with an
        // overlap wins, and the loop stops after raising the event.
        DateRange2 overlap = TimeFormatter.Intersect(entryRange, selected);
        if( overlap != null )
        {
          if( takenSlotHandler != null ) takenSlotHandler(this, new ShiftNumberEventArgs(day, entry.Weight, index));
          break;
        }
      }
    }
  }

  /// <summary>
  /// Same overlap search as HandleTakenSlot, but it raises the reserved-slot event with the
  /// matching entry's weight and roster index.
  /// </summary>
  private void HandleReservedSlot(byte day, DateTime start, DateTime end)
  {
    int count = schedule.GetRosterCount();
    DateRange2 selected = new DateRange2(start, end);
    for( int index = 0; index < count; index++ )
    {
      ScheduleEntry2 entry = schedule.GetEntry(index, day);
      if( entry != null )
      {
        DateTime entryStart = new DateTime(schedule.GetYear(), schedule.GetMonth(), (int)day, entry.Start.Hours, entry.Start.Minutes, entry.Start.Seconds);
        DateTime entryEnd = entryStart.AddTicks(entry.Duration.Ticks);
        DateRange2 entryRange = new DateRange2(entryStart, entryEnd);
        DateRange2 overlap = TimeFormatter.Intersect(entryRange, selected);
        if( overlap != null )
        {
          if( reservedSlotHandler != null ) reservedSlotHandler(this, new StateChangedEventArgs(day, entry.Weight, index));
          break;
        }
      }
    }
  }

  #endregion

  #region Forwarding

  /// <summary>
  /// Must be called before the panel loads; the loading and handling paths read this control
  /// without a null check.
  /// </summary>
  public void SetSchedule(ScheduleControl value)
  {
    schedule = value;
  }

  /// <summary>
  /// Must run on the UI thread: the current WinForms synchronization context is captured here, and
  /// the loader posts its results to it.
  /// </summary>
  public void StartLoading()
  {
    // Terminate current thread if necessairly
    if( loaderThread != null && loaderThread.IsAlive && cancellationSource != null )
      cancellationSource.Cancel();


    // Start new thread
    if( Disposing ) return;

    // An earlier loader is only signalled, not waited for. Its posted callback checks its own
    // cancelled token and drops its results, so the rows come from the newest load.
    try
    {
      cancellationSource = new CancellationTokenSource();
      cancellationToken = cancellationSource.Token;
      WindowsFormsSynchronizationContext context = SynchronizationContext.Current as WindowsFormsSynchronizationContext;
      SyncState state = new SyncState(context, cancellationToken);
      loaderThread = new Thread(IntroduceItems);
      // The thread is a background thread, so it does not keep the process alive at exit, and it
      // runs at lowest priority so that building intervals yields to the UI.
      loaderThread.IsBackground = true;
      loaderThread.Priority = ThreadPriority.Lowest;
      loaderThread.Start(state);
    }
    catch
    {
      // If the thread cannot be created or started, the indicator and caption are left as they
      // were.
      return;
    }

    busyIndicator.Visible = true;

    // The caption is baseTitle, GetName, the lower-cased GetScheduleName and the year, separated
    // by spaces. For example, prefix Plan, name Ward A and schedule name Night give "Plan Ward A
    // night" followed by the year.
    StringBuilder b = new StringBuilder(256);
    b.Append(baseTitle);
    b.Append(' ');
    b.Append(schedule.GetName());
    b.Append(' ');
    b.Append(schedule.GetScheduleName().ToLower());
    b.Append(' ');
    b.Append(schedule.GetYear().ToString());
    SetCaption(b.ToString());

  }

  #endregion

  #region Event Handling

  private void OnLoad(object sender, EventArgs e)
  {
    // WorkColor is read from settings only at load time; StartLoading here performs the first
    // fill.
    listView.BackColor = Settings.Default.WorkColor;
    StartLoading();
  }

  private void ProcessUIKeyDown(object sender, KeyEventArgs e)
  {
    // Re-raised with this panel as sender, so subscribers see the panel rather than the list or
    // the indicator.
    if( keyDownHandler != null ) keyDownHandler.Invoke(this, e);
  }

  private void ProcessUIKeyUp(object sender, KeyEventArgs e)
  {
    // Re-raised with the original sender; focus then goes back to the parent, so later keys reach
    // it rather than the list.
    if( keyUpHandler != null ) keyUpHandler.Invoke(sender, e);
    if( Parent != null ) Parent.Focus();
  }

  private void ListView_DoubleClick(object sender, EventArgs e)
  {
    ListView.SelectedListViewItemCollection selectedItems = listView.SelectedItems;
    if( selectedItems.Count > 0 )
    {
      Cursor = Cursors.WaitCursor;

      ListViewItem listViewItem = selectedItems[0];
      byte kind;
      // The day column must parse as a byte, so rows whose day text carries an appended month are
      // ignored here.
      if( !byte.TryParse(listViewItem.SubItems[0].Text, out kind) )
      {
        Cursor = Cursors.Default;
        return;
      }
      // DateTime.Parse reads the short time text in the current culture and attaches today's date;
      // only the hour, minute and second are kept below.
      DateTime start = DateTime.Parse(listViewItem.SubItems[1].Text);
      DateTime end = DateTime.Parse(listViewItem.SubItems[2].Text);
      string title = listViewItem.SubItems[3].Text;

      // Transfrom day time to absolute time
      start = new DateTime(schedule.GetYear(), schedule.GetMonth(), (int)kind, start.Hour, start.Minute, start.Second);
      end = new DateTime(schedule.GetYear(), schedule.GetMonth(), (int)kind, end.Hour, end.Minute, end.Second);
      // An end earlier than its start is taken to cross midnight: 22:00 to 06:00 on day 5 becomes
      // day 5 22:00 to day 6 06:00.
      if( end < start ) end = end.AddDays(1);

      // Event depending on absence type
      if( title == StringResources.esp(563594079) )
        HandleFreeSlot(kind, start, end);
      else if( title == StringResources.esp(563594062) )
        HandleTakenSlot(kind, start, end);
      else if( title == StringResources.esp(563594045) )
        HandleReservedSlot(kind, start, end);

      Cursor = Cursors.Default;
    }
  }

  // Stops the loader thread when the form is about to close
  private void OnCloseRequest(object sender, FormCloseRequestArgs e)
  {
    // Cancels the running load, then blocks the closing thread, polling every 500 ms, until the
    // loader has returned. The loader ends only when ScheduleBuilder returns or stops on the
    // token.
    if( loaderThread != null && loaderThread.IsAlive && cancellationSource != null )
      cancellationSource.Cancel();
    while( loaderThread != null && loaderThread.IsAlive ) Thread.Sleep(500);
  }

  private void ListView_MouseDown(object sender, MouseEventArgs e)
  {
    // A mouse press anywhere in the list raises the click event with this panel as sender and the
    // mouse arguments.
    if( clickHandler != null )
      clickHandler.Invoke(this, e);
  }

  private void OnHeaderClick(object sender, EventArgs e)
  {
    // Reached from panel activation and from a mouse press on the busy indicator.
    if( clickHandler != null )
      clickHandler.Invoke(this, e);
  }

  /// <summary>
  /// Loader thread body: it receives the SyncState built in StartLoading and works only on local
  /// lists until it posts. Any exception ends the thread without posting, so the list keeps its
  /// previous rows.
  /// </summary>
  private void IntroduceItems(object l)
  {
    try
    {
      SyncState state = l as SyncState;
      // The token is copied locally, so when a later StartLoading replaces cancellationSource,
      // this thread still checks the token of its own load.
      CancellationToken token = state.Token;
      WindowsFormsSynchronizationContext context = state.Context;

      ScheduleBuilder builder = new ScheduleBuilder(schedule, token);

      // The builder's results are copied into new lists and sorted by start here, off the UI
      // thread.
      List<DateRange2> all = new List<DateRange2>(builder.GetAllIntervals());
      List<DateRange2> free = new List<DateRange2>(builder.GetFreeIntervals());
      List<DateRange2> matched = new List<DateRange2>(builder.GetMatchedIntervals());

      all.Sort(DateRange2.CompareByStart);
      free.Sort(DateRange2.CompareByStart);
      matched.Sort(DateRange2.CompareByStart);

      // Checked before posting to skip the UI round trip, and checked again inside the callback,
      // because a newer StartLoading may cancel this load while the post is queued. Only after
      // both checks are the shared lists swapped and the rows rebuilt.
      if( !token.IsCancellationRequested )
        context.Post(delegate(object o)
        {
          if( token.IsCancellationRequested ) return;
          allIntervals = all;
          freeIntervals = free;
          matchedIntervals = matched;
          IntroduceNewItems(o);
        }, builder);
    }
    catch { }
  }

  #endregion
}
