/*
 * Wraps one ScheduleControl in a DocumentView that fills this control, and forwards the inner
 * panel's key events and its own Load event to subscribers. The constructor runs
 * InitializeComponent first, because both the sizing code and AttachContent use innerPanel. It
 * then limits width and height to the primary monitor, adding the scroll bar width when the height
 * is cut. Subscriber fields change only through compare-exchange loops. On Load, the colors come
 * from settings before the loaded event is raised and the content is focused.
 */
using Grafik.Properties;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;


/// <summary>
/// Hosts one ScheduleControl in a scrolling panel sized at construction to fit the primary monitor.
/// </summary>
internal sealed class ScrollHost : UserControl
{
  #region Variables

  private KeyEventHandler keyDownHandler;
  private KeyEventHandler keyUpHandler;
  private LoadedHandler loadedHandler;
  private ScheduleControl content;
  private int topOffset; // Content panel top offset
  private int bottomOffset; // Content panel bottom offset
  private IContainer components;
  /// <summary>
  /// Created in InitializeComponent; it holds the content and supplies the scroll bar width.
  /// </summary>
  internal DocumentView innerPanel;

  #endregion

  #region Constructor

  public ScrollHost(ScheduleControl uc, int top, int bottom)
  {
    InitializeComponent();

    topOffset = top;
    bottomOffset = bottom;
    content = uc;
    Size screenSize = SystemInformation.PrimaryMonitorSize;
    Size contentSize = content.Size;
    // When the content is wider than the screen, 16 pixels are kept free: content 1300 wide on a
    // 1280 screen gives width 1264. Otherwise the width equals the content width.
    if( contentSize.Width + 16 > screenSize.Width )
      Width = screenSize.Width - 16;
    else
      Width = content.Size.Width;
    Size contentHeightSize = content.Size;
    // When the content plus both offsets is taller than the screen, the height is reduced by the
    // caption, the offsets, 28 pixels and the menu height, and the width grows to fit the vertical
    // scroll bar. Content 900 high with offsets 50 and 30 on a 1024 screen totals 980, so the
    // height stays 900.
    if( contentHeightSize.Height + topOffset + bottomOffset > screenSize.Height )
    {
      Height = screenSize.Height - (SystemInformation.CaptionHeight + topOffset + bottomOffset + 28 + SystemInformation.MenuHeight);
      Width = Width + innerPanel.GetScrollBarWidth();
    }
    else
      Height = content.Size.Height;

    AttachContent();
  }

  #endregion

  #region Events

  /// <summary>
  /// Same lock-free retry loop as the other subscriber methods: the new chain is stored only if the
  /// field is unchanged since it was read.
  /// </summary>
  public void AddKeyDownHandler(KeyEventHandler value)
  {
    KeyEventHandler current = keyDownHandler;
    KeyEventHandler previous;
    do
    {
      previous = current;
      KeyEventHandler combined = (KeyEventHandler)KeyEventHandler.Combine(previous, value);
      current = System.Threading.Interlocked.CompareExchange(ref keyDownHandler, combined, previous);
    } while( current != previous );
  }

  public void RemoveKeyDownHandler(KeyEventHandler value)
  {
    KeyEventHandler current = keyDownHandler;
    KeyEventHandler previous;
    do
    {
      previous = current;
      KeyEventHandler remaining = (KeyEventHandler)KeyEventHandler.Remove(previous, value);
      current = System.Threading.Interlocked.CompareExchange(ref keyDownHandler, remaining, previous);
    } while( current != previous );
  }

  public void AddKeyUpHandler(KeyEventHandler value)
  {
    KeyEventHandler current = keyUpHandler;
    KeyEventHandler previous;
    do
    {
      previous = current;
      KeyEventHandler combined = (KeyEventHandler)KeyEventHandler.Combine(previous, value);
      current = System.Threading.Interlocked.CompareExchange(ref keyUpHandler, combined, previous);
    } while( current != previous );
  }

  public void RemoveKeyUpHandler(KeyEventHandler value)
  {
    KeyEventHandler current = keyUpHandler;
    KeyEventHandler previous;
    do
    {
      previous = current;
      KeyEventHandler remaining = (KeyEventHandler)KeyEventHandler.Remove(previous, value);
      current = System.Threading.Interlocked.CompareExchange(ref keyUpHandler, remaining, previous);
    } while( current != previous );
  }

  /// <summary>
  /// Loaded subscribers are raised on each Load event, after the colors are applied and before the
  /// content is focused.
  /// </summary>
  public void AddLoadedHandler(LoadedHandler value)
  {
    LoadedHandler current = loadedHandler;
    LoadedHandler previous;
    do
    {
      previous = current;
      LoadedHandler combined = (LoadedHandler)LoadedHandler.Combine(previous, value);
      current = System.Threading.Interlocked.CompareExchange(ref loadedHandler, combined, previous);
    } while( current != previous );
  }

  public void RemoveLoadedHandler(LoadedHandler value)
  {
    LoadedHandler current = loadedHandler;
    LoadedHandler previous;
    do
    {
      previous = current;
      LoadedHandler remaining = (LoadedHandler)LoadedHandler.Remove(previous, value);
      current = System.Threading.Interlocked.CompareExchange(ref loadedHandler, remaining, previous);
    } while( current != previous );
  }

  #endregion

  #region Event Forwarding

  private void OnLoad(object sender, EventArgs e)
  {
    // Colors come from settings when the control loads, not at construction.
    BackColor = Settings.Default.BackColor;
    innerPanel.BackColor = Settings.Default.WorkColor;


    if( loadedHandler != null )
      loadedHandler.Invoke(this, new EventArgs());

    // Focus child
    content.Focus();
  }

  private void ForwardKeyUp(object sender, KeyEventArgs e)
  {
    // The original sender, whether the inner panel or this control, is passed through unchanged.
    if( keyUpHandler != null )
      keyUpHandler.Invoke(sender, e);
  }

  private void ForwardKeyDown(object sender, KeyEventArgs e)
  {
    if( keyDownHandler != null )
      keyDownHandler.Invoke(sender, e);
  }

  #endregion

  #region Functions

  private void AttachContent()
  {
    if( content != null )
    {
      // Content already in the inner panel is cleared before the new content is set.
      if( innerPanel.GetContent() != null ) innerPanel.SetContent(null);
      innerPanel.SetContent(this.content);
    }
    else
    {
      // A null content leaves the inner panel empty.
      innerPanel.SetContent(null);
      content = null;
    }
  }

  protected override void Dispose(bool disposing)
  {
    // Only the component container is disposed here; child controls such as innerPanel are
    // disposed by the base class.
    if( disposing && components != null )
      components.Dispose();
    base.Dispose(disposing);
  }

  /// <summary>
  /// Only the host's own KeyUp is forwarded; key-downs reach subscribers only from the inner panel.
  /// </summary>
  private void InitializeComponent()
  {
    this.innerPanel = new DocumentView();
    this.SuspendLayout();

    this.innerPanel.BackColor = SystemColors.Control;
    this.innerPanel.Dock = DockStyle.Fill;
    this.innerPanel.SetContent(null);
    this.innerPanel.Location = new Point(0, 0);
    this.innerPanel.Margin = new Padding(0);
    this.innerPanel.Name = StringResources.esp(563415037);
    this.innerPanel.Size = new Size(266, 237);
    this.innerPanel.TabIndex = 0;
    this.innerPanel.KeyDown += this.ForwardKeyDown;
    this.innerPanel.KeyUp += this.ForwardKeyUp;

    this.AutoScaleDimensions = new SizeF(6f, 13f);
    this.AutoScaleMode = AutoScaleMode.Font;
    this.BackColor = SystemColors.Window;
    this.Controls.Add(this.innerPanel);
    this.DoubleBuffered = true;
    this.Name = StringResources.esp(563458896);
    this.Size = new Size(266, 237);
    this.Load += this.OnLoad;
    this.KeyUp += this.ForwardKeyUp;
    this.ResumeLayout(false);
  }

  #endregion
}
