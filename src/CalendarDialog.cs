/*
 * Shows a fixed-size dialog that hosts a ScheduleSettingsPanel in month view, with OK, cancel and
 * help buttons. Its own methods pass the panel's data, availability and display text straight
 * through to callers. Each constructor runs InitializeComponent first, then creates the panel and
 * subscribes to its change notification. It then sets the client width to the panel's width and
 * keeps the designer height. Panel changes are relayed unchanged to the handlers registered
 * through AddDateSelectedHandler, and a help click opens at most one help window at a time.
 */
using Grafik;
using System;
using System.Drawing;
using System.ComponentModel;
using System.Collections.Generic;
using System.Windows.Forms;

public sealed class CalendarDialog : Form, DataSourceBase
{
    #region Delegacja
    /// <summary>
    /// Multicast list of subscribers; it stays null until a handler is added, which is why
    /// OnPanelChanged checks it before invoking.
    /// </summary>
    private ChangedHandler dateSelected;
    #endregion
    private ScheduleSettingsPanel settingsPanel;
    private PreviewForm helpForm;
    private IContainer components;
    public Button OkButton;
    public Button DismissButton;
    private Button helpButton;

    public CalendarDialog()
    {
        InitializeComponent();

        settingsPanel = new ScheduleSettingsPanel();
        settingsPanel.SetViewMode(CalendarView.Month);
        settingsPanel.AddChanged(OnPanelChanged);

        // The width comes from the panel and the height from InitializeComponent, so
        // InitializeComponent must already have run when this line executes.
        this.ClientSize = new Size(settingsPanel.Width, this.ClientSize.Height);
        this.Controls.Add(settingsPanel);
    }

    /// <summary>
    /// Does the same setup as the parameterless constructor, except that the panel is built from
    /// the given date.
    /// </summary>
    public CalendarDialog(DateTime date)
    {
        InitializeComponent();

        this.settingsPanel = new ScheduleSettingsPanel(date);
        settingsPanel.SetViewMode(CalendarView.Month);
        settingsPanel.AddChanged(OnPanelChanged);

        this.ClientSize = new Size(settingsPanel.Width, this.ClientSize.Height);
        this.Controls.Add(settingsPanel);
    }

    /// <summary>
    /// Adds without a lock: it combines the handler with the value it last read and retries through
    /// CompareExchange when another thread replaced the field in between, so a concurrent
    /// subscription is not lost.
    /// </summary>
    public void AddDateSelectedHandler(ChangedHandler handler)
    {
        ChangedHandler current = this.dateSelected;
        ChangedHandler previous;

        do
        {
            previous = current;
            ChangedHandler combined = (ChangedHandler)Delegate.Combine(previous, handler);
            current = System.Threading.Interlocked.CompareExchange(
                ref dateSelected, combined, previous);
        } while (current != previous);
    }

    /// <summary>
    /// Mirrors AddDateSelectedHandler using Delegate.Remove; removing a handler that was never
    /// added leaves the list unchanged.
    /// </summary>
    public void RemoveDateSelectedHandler(ChangedHandler handler)
    {
        ChangedHandler current = this.dateSelected;
        ChangedHandler previous;

        do
        {
            previous = current;
            ChangedHandler combined = (ChangedHandler)Delegate.Remove(previous, handler);
            current = System.Threading.Interlocked.CompareExchange(
                ref dateSelected, combined, previous);
        } while (current != previous);
    }

    public void SetCalendarCaption(string caption)
    {
        settingsPanel.SetTitle(caption);
    }

    public Calendar GetSelectedDate()
    {
        return settingsPanel.GetScheduleData();
    }

    public bool HasSelection()
    {
        return settingsPanel.IsAvailable();
    }

    public string GetSelectionText()
    {
        return settingsPanel.DisplayText();
    }

    /// <summary>
    /// Passes the panel's sender and arguments to the dialog's subscribers as they are; nothing
    /// happens when there are no subscribers.
    /// </summary>
    private void OnPanelChanged(object a, ChangingEventArgs e)
    {
        if (dateSelected != null)
        {
            dateSelected(a, e);
        }
    }
    #region Zdarzenia

    private void OnFormLoad(object a, EventArgs e)
    {
        BackColor = Grafik.Properties.Settings.Default.BackColor;
    }

    private void OnHelpClick(object sender, EventArgs e)
    {
        // While a help window is open, further clicks do nothing, so only one window exists at a
        // time.
        if (helpForm == null)
        {
            helpForm = new PreviewForm(this.Text, UiResources.TextResource07(), new Size(400, 220),
                PreviewForm.PreviewMode.Skieruj);
            // Resetting helpForm when the window closes lets the next click open a fresh window.
            helpForm.FormClosed += OnPreviewClosed;
            helpForm.Show(this);
        }
    }

    private void OnPreviewClosed(object a, FormClosedEventArgs e)
    {
        helpForm = null;
    }
    #endregion
    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }
    private void InitializeComponent()
    {
        this.OkButton = new System.Windows.Forms.Button();
        this.DismissButton = new System.Windows.Forms.Button();
        this.helpButton = new System.Windows.Forms.Button();
        this.SuspendLayout();

        this.OkButton.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
        this.OkButton.DialogResult = System.Windows.Forms.DialogResult.OK;
        this.OkButton.Location = new System.Drawing.Point(420, 437);
        this.OkButton.Name = "button1";
        this.OkButton.Size = new System.Drawing.Size(75, 23);
        this.OkButton.TabIndex = 0;
        this.OkButton.Text = "Zapisz";
        this.OkButton.UseVisualStyleBackColor = true;

        this.DismissButton.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
        this.DismissButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        this.DismissButton.Location = new System.Drawing.Point(501, 437);
        this.DismissButton.Name = "button2";
        this.DismissButton.Size = new System.Drawing.Size(75, 23);
        this.DismissButton.TabIndex = 1;
        this.DismissButton.Text = "Anuluj";
        this.DismissButton.UseVisualStyleBackColor = true;

        this.helpButton.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
        this.helpButton.Location = new System.Drawing.Point(24, 425);
        this.helpButton.Name = "button3";
        this.helpButton.Size = new System.Drawing.Size(40, 35);
        this.helpButton.TabIndex = 5;
        this.helpButton.Text = "?";
        this.helpButton.UseVisualStyleBackColor = true;
        this.helpButton.Click += new System.EventHandler(OnHelpClick);

        this.AcceptButton = this.OkButton;
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.CancelButton = this.DismissButton;
        this.ClientSize = new System.Drawing.Size(628, 472);
        this.Controls.Add(this.helpButton);
        this.Controls.Add(this.DismissButton);
        this.Controls.Add(this.OkButton);
        this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.Name = "NapCalendar";
        this.ShowIcon = false;
        this.ShowInTaskbar = false;
        this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
        this.Text = "Wpis dni wolnych/nieobecności";
        this.Load += new System.EventHandler(OnFormLoad);
        this.ResumeLayout(false);
    }
}
